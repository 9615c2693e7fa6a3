using System;
using GarneVo.Business.ELMDataSource;

namespace GarneVo.ControlsLib.ConversationBrowser
{
    #region AttachmentClickEventArgs
    /// <summary>
    /// Holds the owning AEM with the clicked attachment, so a handler need not look up which email
    /// it came from.
    /// </summary>
    public class AttachmentClickEventArgs : EventArgs
    {
        public readonly GarneVo.Business.ELMDataSource.AEM Aem;
        public readonly GarneVo.Business.ELMDataSource.EmailAttachment EmailAttachment;
        public readonly CustomBrowser.ActionID ActionId;
        public AttachmentClickEventArgs(GarneVo.Business.ELMDataSource.AEM aem, GarneVo.Business.ELMDataSource.EmailAttachment emailAttachment, CustomBrowser.ActionID actionId)
        {
            this.Aem = aem;
            this.EmailAttachment = emailAttachment;
            this.ActionId = actionId;
        }
    }
    #endregion
    public delegate void EventAttachmentClick(object sender, AttachmentClickEventArgs e);
}
