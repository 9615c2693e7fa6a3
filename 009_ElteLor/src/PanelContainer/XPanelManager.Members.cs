using System;
using Redemption;

namespace ElteLor.PanelContainer
{
    /// <summary>
    /// The members of the panel's manager that the panel and the VIP queue use: the Outlook windows the panel
    /// lives in and the panel itself. The manager (it docks the panel into Outlook's explorer) is issue 16's;
    /// until then these act on the panel alone.
    /// </summary>
    internal partial class XPanelManager
    {
        /// <summary>Set while a window is moved by code, so that the size handlers leave it alone.</summary>
        public static bool IsMouseUping;

        public IntPtr ParentWindow { get; set; }
        public IntPtr SiblingWindow { get; set; }
        public Microsoft.Office.Interop.Outlook.Application OutlookApp { get; set; }
        public RDOSession RdoSession { get; set; }
        public XPanelContainer ConversationPanelContainer { get; set; }

        public void ExpandXPanel()
        {
            ConversationPanelContainer.ExpandedFacepanelEx.SendToBack();
        }

        public void CollapseXPanel()
        {
            ConversationPanelContainer.ExpandedFacepanelEx.BringToFront();
        }

        public void SetPanelVisible(bool value)
        {
            ConversationPanelContainer.Visible = value;
        }
    }
}
