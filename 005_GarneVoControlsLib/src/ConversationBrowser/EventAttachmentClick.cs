/*
 * Defines the argument object and delegate for an attachment click, pairing the clicked attachment
 * with its AEM and the action ID.
 */
using System;
using GarneVo.DataSource;

namespace GarneVo.ControlsLib.ConversationBrowser
{
    #region AttachmentClickEventArgs
    public class AttachmentClickEventArgs : EventArgs
    {
        /// <summary>
        /// All three fields are readonly, so a handler sees the values the constructor set and
        /// cannot replace them.
        /// </summary>
        public readonly GarneVo.DataSource.AEM Aem;
        public readonly GarneVo.DataSource.EmailAttachment EmailAttachment;
        public readonly CustomBrowser.ActionID ActionId;
        public AttachmentClickEventArgs(GarneVo.DataSource.AEM aem, GarneVo.DataSource.EmailAttachment emailAttachment, CustomBrowser.ActionID actionId)
        {
            this.Aem = aem;
            this.EmailAttachment = emailAttachment;
            this.ActionId = actionId;
        }
    }
    #endregion
    public delegate void EventAttachmentClick(object sender, AttachmentClickEventArgs e);
}
