/*
 * Builds the command bar Excel shows when it has no ribbon. A temporary top toolbar holds a popup
 * with the two reply commands, followed by Send To and Help buttons directly on the bar. AddButton
 * creates every button as temporary and caption-only, with the caption read from the messages by
 * key and repeated as the tooltip.
 */
using System;
using Office = Microsoft.Office.Core;

namespace ReplyEmailsExcelAddin
{
    public partial class Connect
    {
        private Microsoft.Office.Core.CommandBarButton tlbHelp = null;

        /// <summary>
        /// Excel before 2007 has no ribbon: a toolbar with the popup of the two replies (all rows, the selected
        /// rows), Send To and Help, captioned from the messages.
        /// </summary>
        private void CreateToolbar()
        {
            // The bar and its popup use the same "tlbRibbonReply" caption.
            replyEmailsBar = excelApplication.CommandBars.Add(Utils.GetMessage("tlbRibbonReply"), Office.MsoBarPosition.msoBarTop, Temporary: true);
            tlbReplyEmails = (Office.CommandBarPopup)replyEmailsBar.Controls.Add(Office.MsoControlType.msoControlPopup, Temporary: true);
            tlbReplyEmails.Caption = Utils.GetMessage("tlbRibbonReply");
            tlbReplyEmailsReplyAll = AddButton(tlbReplyEmails.Controls, "tlbRibbonReplyAll", tlbReplyEmailsReplyAll_Click);
            tlbReplyEmailsReplySelected = AddButton(tlbReplyEmails.Controls, "tlbRibbonReplySelected", tlbReplyEmailsReplySelected_Click);
            // Send To and Help go on the bar itself, not in the popup.
            tlbSendTo = AddButton(replyEmailsBar.Controls, "SendToOffice2007", tlbSendTo_Click);
            tlbHelp = AddButton(replyEmailsBar.Controls, "tlbHelp", tlbHelp_Click);
            // A new command bar stays hidden until Visible is set.
            replyEmailsBar.Visible = true;
        }

        private static Office.CommandBarButton AddButton(Office.CommandBarControls controls, string captionKey, Office._CommandBarButtonEvents_ClickEventHandler click)
        {
            Office.CommandBarButton button = (Office.CommandBarButton)controls.Add(Office.MsoControlType.msoControlButton, Temporary: true);
            button.Caption = Utils.GetMessage(captionKey);
            button.TooltipText = button.Caption;
            // No icons are passed here, so every button shows its caption only.
            button.Style = Office.MsoButtonStyle.msoButtonCaption;
            button.Click += click;
            return button;
        }
    }
}
