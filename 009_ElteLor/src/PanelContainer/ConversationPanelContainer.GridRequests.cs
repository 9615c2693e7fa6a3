/*
 * Handles the requests raised by this panel's participant, related-email and attachment grids, and
 * switches the quick-reply area and the more-items panel on or off. All eight participant
 * copy/move requests go to MoveOrCopyEmailList. That method asks the user for a target folder
 * through the Redemption session and shows a progress form that can be cancelled. It then collects
 * entry/store ID pairs from SearchRelatedEmails and passes them to copyEmails or moveEmails. The
 * isCancelMove field is shared state: the progress form's cancel event sets it, every collection
 * and transfer loop checks it, and the finally block of MoveOrCopyEmailList clears it.
 * Related-email and attachment grid events hand their IDs or selections to helper methods that
 * view, open, reply, forward, delete or save.
 */
namespace ElteLor.PanelContainer
{
    using DevComponents.DotNetBar;
    using DevComponents.DotNetBar.Controls;
    using GarneVo.Business;
    using GarneVo.DataSource;
    using GarneVo.ComLib;
    using GarneVo.ControlsLib.GridControls;
    using GarneVo.Utils;
    using GarneVo.Utils.Comparer;
    using GarneVo.Utils.Form;
    using Outlook = Microsoft.Office.Interop.Outlook;
    using Redemption;
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Windows.Forms;

    internal partial class ConversationPanelContainer : UserControl, ConversationController.IConversationView
    {
        /// <summary>
        /// Copies every email sent from the participant's address. This handler and the seven below
        /// it only choose a search type and the copy/move flag. They show any exception through
        /// Errors.Show, so a failure never escapes into the grid's event dispatch.
        /// </summary>
        private void advTreeGridParticipant_RequestCopyEmailsFromAddress(object sender, RequestCopyEmailsWithAddressEventArgs e)
        {
            try
            {
                this.MoveOrCopyEmailList(SearchTypes.FromPerson, e.Participant, true);
            }
            catch (Exception exception)
            {
                Errors.Show(exception);
            }
        }

        private void advTreeGridParticipant_RequestCopyEmailsFromDomain(object sender, RequestCopyEmailsWithDomainEventArgs e)
        {
            try
            {
                this.MoveOrCopyEmailList(SearchTypes.FromOrganization, e.Participant, true);
            }
            catch (Exception exception)
            {
                Errors.Show(exception);
            }
        }

        private void advTreeGridParticipant_RequestCopyEmailsToAddress(object sender, RequestCopyEmailsWithAddressEventArgs e)
        {
            try
            {
                this.MoveOrCopyEmailList(SearchTypes.ToPerson, e.Participant, true);
            }
            catch (Exception exception)
            {
                Errors.Show(exception);
            }
        }

        private void advTreeGridParticipant_RequestCopyEmailsToDomain(object sender, RequestCopyEmailsWithDomainEventArgs e)
        {
            try
            {
                this.MoveOrCopyEmailList(SearchTypes.ToOrganization, e.Participant, true);
            }
            catch (Exception exception)
            {
                Errors.Show(exception);
            }
        }

        /// <summary>
        /// The move handlers use the same four search types as the copy handlers and pass false for
        /// isCopy.
        /// </summary>
        private void advTreeGridParticipant_RequestMoveEmailsFromAddress(object sender, RequestMoveEmailsWithAddressEventArgs e)
        {
            try
            {
                this.MoveOrCopyEmailList(SearchTypes.FromPerson, e.Participant, false);
            }
            catch (Exception exception)
            {
                Errors.Show(exception);
            }
        }

        private void advTreeGridParticipant_RequestMoveEmailsFromDomain(object sender, RequestMoveEmailsWithDomainEventArgs e)
        {
            try
            {
                this.MoveOrCopyEmailList(SearchTypes.FromOrganization, e.Participant, false);
            }
            catch (Exception exception)
            {
                Errors.Show(exception);
            }
        }

        private void advTreeGridParticipant_RequestMoveEmailsToAddress(object sender, RequestMoveEmailsWithAddressEventArgs e)
        {
            try
            {
                this.MoveOrCopyEmailList(SearchTypes.ToPerson, e.Participant, false);
            }
            catch (Exception exception)
            {
                Errors.Show(exception);
            }
        }

        private void advTreeGridParticipant_RequestMoveEmailsToDomain(object sender, RequestMoveEmailsWithDomainEventArgs e)
        {
            try
            {
                this.MoveOrCopyEmailList(SearchTypes.ToOrganization, e.Participant, false);
            }
            catch (Exception exception)
            {
                Errors.Show(exception);
            }
        }

        /// <summary>
        /// Any return inside the try still runs the finally cleanup but skips the result message at
        /// the end. A cancel, a dismissed folder dialog or a thrown exception therefore ends
        /// silently, or ends with the handler's error dialog. A cancel during the transfer itself
        /// is different: the helper returns its partial count and the message is still shown.
        /// </summary>
        private void MoveOrCopyEmailList(SearchTypes searchType, Participant participant, bool isCopy)
        {
            // This check runs before the try, so there is no cursor or progress form to clean up
            // when the trial has expired.
            if (!_isActived && _isTrailExpire)
            {
                ProjectUtils.OpenTrailExpire();
                return;
            }

            // Holds the number of emails transferred. It stays 0 unless copyEmails or moveEmails
            // finishes and returns a count.
            int num = 0;
            frmPrepareDataProgressbar frmPrepareDataProgressbar = null;
            try
            {
                string caption = "";
                string text = "";
                if (isCopy)
                {
                    caption = ResourceUtils.GetMessage("Message_SelectFolder_Caption_Copy");
                    text = ResourceUtils.GetMessage("Message_Progressbar_Text_Copy");
                }
                else
                {
                    caption = ResourceUtils.GetMessage("Message_SelectFolder_Caption_Move");
                    text = ResourceUtils.GetMessage("Message_Progressbar_Text_Move");
                }
                // A null folder means the user dismissed the picker. Returning here runs the
                // finally block, which resets the cursor and clears isCancelMove; the progress
                // form is still null at this point.
                RDOFolder rDOFolder = this._rdoMailComManager.RdoSession.PickFolder(null, caption, null, 8, rdoItemType.olMailItem);
                if (rDOFolder == null)
                {
                    return;
                }
                Cursor.Current = Cursors.WaitCursor;
                frmPrepareDataProgressbar = new frmPrepareDataProgressbar(text);
                // The cancel handler is attached before Show. DoEvents then lets the form paint
                // and take clicks, so a cancel during the search can set isCancelMove.
                frmPrepareDataProgressbar.RequestCancel += new delegateRequestCancel(this.frmProgressbar_RequestCancel);
                frmPrepareDataProgressbar.Show();
                Application.DoEvents();
                // Maps entry ID to store ID. Add throws on a duplicate entry ID, and that
                // exception aborts the whole operation through the handler's catch.
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                if (this.isCancelMove)
                {
                    return;
                }
                // For a search type with no matching case this returns null, and the foreach would
                // then throw. All four participant handlers pass types that do have cases.
                RelatedEmailCollection relatedEmailCollection = this.SearchRelatedEmails(searchType, participant);
                foreach (RelatedEmail current in relatedEmailCollection)
                {
                    string entryID = current.EntryID;
                    string storeID = current.StoreID;
                    if (this.isCancelMove)
                    {
                        return;
                    }
                    dictionary.Add(entryID, storeID);
                }
                if (this.isCancelMove)
                {
                    return;
                }
                // num receives the helper's count. If the user cancelled midway, it is the count
                // reached so far.
                if (isCopy)
                {
                    num = this.copyEmails(dictionary, rDOFolder);
                }
                else
                {
                    num = this.moveEmails(dictionary, rDOFolder);
                }
            }
            finally
            {
                // Each cleanup step has its own empty catch, so a failure while resetting the
                // cursor cannot stop the form from closing or the flag from being cleared.
                try
                {
                    Cursor.Current = Cursors.Default;
                }
                catch
                {
                }
                try
                {
                    if (frmPrepareDataProgressbar != null)
                    {
                        frmPrepareDataProgressbar.Close();
                        Application.DoEvents();
                    }
                }
                catch
                {
                }
                // Clearing the flag here means each run starts uncancelled, so a cancel from an
                // earlier run cannot stop the next one.
                this.isCancelMove = false;
            }
            // This point is reached only when the try block finished normally. For example, 5
            // copied emails give the copy success message formatted with "5". A count of 0 gives
            // the no-emails message, which also happens when every item was missing from its
            // store.
            string text2;
            if (isCopy)
            {
                if (num > 0)
                {
                    text2 = string.Format(ResourceUtils.GetMessage("Message_Copy_Emails_Success"), num.ToString());
                }
                else
                {
                    text2 = ResourceUtils.GetMessage("Message_MoveCopy_NoEmails");
                }
                MessageBoxEx.Show(text2, ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (num > 0)
            {
                text2 = string.Format(ResourceUtils.GetMessage("Message_Move_Emails_Success"), num.ToString());
            }
            else
            {
                text2 = ResourceUtils.GetMessage("Message_MoveCopy_NoEmails");
            }
            MessageBoxEx.Show(text2, ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// The progress form raises this event. It only sets the flag; the loops stop at their next
        /// check.
        /// </summary>
        private void frmProgressbar_RequestCancel()
        {
            this.isCancelMove = true;
        }

        /// <summary>
        /// Every participant search is called with true and its out value is ignored. ShowAll
        /// ignores the participant entirely, and an unlisted search type returns null.
        /// </summary>
        private RelatedEmailCollection SearchRelatedEmails(SearchTypes searchType, Participant participant)
        {
            bool flag = true;
            bool flag2 = false;
            RelatedEmailCollection relatedEmailCollection = null;
            switch (searchType)
            {
                case SearchTypes.FromPerson:
                    relatedEmailCollection = this._conversationBusines.SearchRelatedEmailsWithParticipant(participant, flag, out flag2);
                    break;

                case SearchTypes.FromOrganization:
                    relatedEmailCollection = this._conversationBusines.SearchRelatedEmailsWithParticipantCompany(participant, flag, out flag2);
                    break;

                case SearchTypes.ToPerson:
                    relatedEmailCollection = this._conversationBusines.SearchRelatedEmailsWithToParticipant(participant, flag, out flag2);
                    break;

                case SearchTypes.ToOrganization:
                    relatedEmailCollection = this._conversationBusines.SearchRelatedEmailsWithToParticipantCompany(participant, flag, out flag2);
                    break;

                case SearchTypes.ShowAll:
                    relatedEmailCollection = this._conversationBusines.SearchAllRelatedEmails();
                    break;
            }
            return relatedEmailCollection;
        }

        /// <summary>
        /// Returns 0 for an empty or null map, a null folder or no mail manager. Each email's
        /// exception is caught, so one failure does not stop the rest. A MAPI_E_NOT_FOUND message
        /// means the item no longer exists, so its related-email record is deleted and it is not
        /// counted. Any other error is shown and the loop goes on. Example: three IDs where the
        /// second is not found returns 2.
        /// </summary>
        private int copyEmails(Dictionary<string, string> emails, RDOFolder folder)
        {
            int num = 0;
            if (emails == null || emails.Count == 0)
            {
                return num;
            }
            if (folder == null)
            {
                return num;
            }
            if (this._rdoMailComManager == null)
            {
                return num;
            }
            foreach (string current in emails.Keys)
            {
                try
                {
                    // A cancel stops before the next item and returns the count so far. Items
                    // already copied stay in the target folder.
                    if (this.isCancelMove)
                    {
                        return num;
                    }
                    this._rdoMailComManager.CopyMail(current, emails[current], folder);
                    // DoEvents keeps the progress form responsive, so a cancel click can set
                    // isCancelMove before the next iteration.
                    Application.DoEvents();
                    num++;
                }
                catch (Exception ex)
                {
                    if (ex.Message.Contains("MAPI_E_NOT_FOUND"))
                    {
                        this._conversationBusines.DeleteRelatedEmail(current);
                    }
                    else
                    {
                        Errors.Show(ex);
                    }
                }
            }
            return num;
        }

        /// <summary>
        /// Works like copyEmails, with the same guards, cancel check and not-found cleanup, but
        /// moves each item out of its current folder instead of copying it.
        /// </summary>
        private int moveEmails(Dictionary<string, string> emails, RDOFolder folder)
        {
            int num = 0;
            if (emails == null || emails.Count == 0)
            {
                return num;
            }
            if (folder == null)
            {
                return num;
            }
            if (this._rdoMailComManager == null)
            {
                return num;
            }
            foreach (string current in emails.Keys)
            {
                try
                {
                    if (this.isCancelMove)
                    {
                        return num;
                    }
                    this._rdoMailComManager.MoveMail(current, emails[current], folder);
                    num++;
                    Application.DoEvents();
                }
                catch (Exception ex)
                {
                    if (ex.Message.Contains("MAPI_E_NOT_FOUND"))
                    {
                        this._conversationBusines.DeleteRelatedEmail(current);
                    }
                    else
                    {
                        Errors.Show(ex);
                    }
                }
            }
            return num;
        }


        /// <summary>
        /// A single click shows the email in the panel; a double click or an Open request opens it
        /// through Redemption.
        /// </summary>
        private void advTreeGridRelatedEmail_RelatedEmailRowSingleClick(object sender, SingleClickRelatedEmailGridRowEventArgs e)
        {
            viewRelatedEmail(e.EntryID,e.StoreID);
        }

        private void advTreeGridRelatedEmail_RelatedEmailRowDoubleClick(object sender, DoubleClickRelatedEmailGridRowEventArgs e)
        {
            openRelatedEmailWithRdo(e.EntryID, e.StoreID);
        }

        private void advTreeGridRelatedEmail_RequestOpen(object sender, RequestOpenRelatedEmailEventArgs e)
        {
            openRelatedEmailWithRdo(e.EntryID, e.StoreID);
        }

        private void advTreeGridRelatedEmail_RequestReply(object sender, RequestReplyRelatedEmailEventArgs e)
        {
            replyOutlookEmail(e.EntryID, e.StoreID, e.IsReplyAll);
        }

        private void advTreeGridRelatedEmail_RequestForward(object sender, RequestForwardRelatedEmailEventArgs e)
        {
            fowardEmail(e.EntryID, e.StoreID);
        }

        /// <summary>
        /// Forward-as-attachment and delete receive the grid's CurrentDictionary, which can hold
        /// several selected emails, instead of one entry/store pair.
        /// </summary>
        private void advTreeGridRelatedEmail_RequestForwardAsAttachment(object sender, RequestForwardEmailAsAttachmentEventArgs e)
        {
            fowardEmailAsAttachment(e.CurrentDictionary);
        }

        private void advTreeGridRelatedEmail_RequestDel(object sender, RequestDelRelatedEmailEventArgs e)
        {
            deleteRelatedEmails(e.CurrentDictionary);

        }

        /// <summary>
        /// Runs only after the user confirms. It deletes every related email of the current
        /// conversation and then rebuilds the panel from whatever Outlook now has selected.
        /// </summary>
        private void advTreeGridRelatedEmail_RequestDelAll(object sender, RequestDelAllRelatedEmailEventArgs e)
        {
            DialogResult dialogResult = MessageBoxEx.Show(ResourceUtils.GetMessage("message021"), ResourceUtils.GetMessage("question"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dialogResult == DialogResult.Yes)
            {
                try
                {
                    foreach (RelatedEmail current in _conversationModel.CurrentConversation.RelatedEmails)
                    {
                        string entryID = current.EntryID;
                        string storeID = current.StoreID;
                        // Not-found errors skip to the next item. Other errors are also swallowed,
                        // because the catch does not rethrow, so the loop goes on for every item.
                        try
                        {
                            _rdoMailComManager.DeleteMail(entryID, storeID);
                            Application.DoEvents();
                        }
                        catch (Exception ex)
                        {
                            if (ex.Message.Contains("MAPI_E_NOT_FOUND"))
                            {
                                continue;
                            }
                        }
                    }
                    // After the deletes, the panel follows Outlook's selection. With no selection
                    // the panel is reset. A mail item refreshes the conversation from its entry ID
                    // and store. Any other item type leaves the panel as it is, and any error here
                    // resets the panel.
                    try
                    {
                        var item = this._rdoMailComManager.GetCurrentOutlookSelectItem();
                        if (item == null)
                        {
                            this.ResetXPanel();
                            return;
                        }
                        if (item is Outlook.MailItem)
                        {
                            Outlook.MailItem emailItem = item as Outlook.MailItem;
                            if (emailItem != null)
                            {
                                var entryID = emailItem.EntryID;
                                // The store ID comes from the mail item's parent folder.
                                var Folder = emailItem.Parent as Outlook.MAPIFolder;
                                string storeID = Folder.StoreID;

                                RefreshConversation(RefreshConversationTypes.SwitchOutlookEmailType, entryID, storeID);
                            }
                        }
                    }
                    catch
                    {
                        this.ResetXPanel();
                    }
                }
                catch (Exception ex)
                {
                    Errors.Show(ex);
                }
            }
        }

        /// <summary>
        /// A double click and an Open request on the attachment grid both open the single
        /// attachment. Forward and Save As receive the whole selected collection.
        /// </summary>
        private void advTreeGridAttachment_AttachmentRowDoubleClick(object sender, DoubleClickAttachmentGridRowEventArgs e)
        {
            openAttachment(e.Attachment);
        }

        private void advTreeGridAttachment_RequestOpenAttachment(object sender, RequestOpenAttachmentEventArgs e)
        {
            openAttachment(e.Attachment);
        }

        private void advTreeGridAttachment_RequestOpenEmail(object sender, RequestOpenEmailEventArgs e)
        {
            openRelatedEmailWithRdo(e.EntryID, e.StoreID);
        }

        private void advTreeGridAttachment_RequestForwardAttachment(object sender, RequestForwardAttachmentEventArgs e)
        {
            forwardAttachments(e.Attachments);
        }

        private void advTreeGridAttachment_RequestSaveAsAttachment(object sender, RequestSaveAsAttachmentEventArgs e)
        {
            saveAsAttachment(e.Attachments);
        }

        /// <summary>
        /// Reads NeedQuickReplyRelatedEmail of the current conversation, so that email must not be
        /// null here. Each party is shown by email address, or by name when the address is empty.
        /// Parties whose lowercased text is a key in OEAccounts are left out. btnSend's tooltip
        /// lists only the sender. The Reply All tooltip lists the sender plus the To recipients,
        /// followed by the Cc recipients.
        /// </summary>
        public void EnableQuickReply()
        {
            StringBuilder sendEmailAddress = new StringBuilder();
            StringBuilder fromInfo = new StringBuilder();
            StringBuilder to = new StringBuilder();
            StringBuilder cc = new StringBuilder();

            var sendInfo = string.IsNullOrEmpty(_conversationModel.CurrentConversation.NeedQuickReplyRelatedEmail.SendEmailAddress) ? _conversationModel.CurrentConversation.NeedQuickReplyRelatedEmail.SendName : _conversationModel.CurrentConversation.NeedQuickReplyRelatedEmail.SendEmailAddress;
            // The sender's text is lowercased before the lookup. For recipients only the address
            // is lowercased; the name fallback is checked as it stands.
            if (!ProjectUtils.OEAccounts.ContainsKey(sendInfo.ToLower()))
            {
                sendEmailAddress.AppendLine(sendInfo);
                to.AppendLine(sendInfo);
            }
            btnSend.Tooltip = ProjectUtils.ToTitleName() + " " + sendEmailAddress.ToString();

            if (_conversationModel.CurrentConversation.NeedQuickReplyRelatedEmail.Recipents != null)
            {
                foreach (Recipient item in _conversationModel.CurrentConversation.NeedQuickReplyRelatedEmail.Recipents)
                {
                    var tempInfo = string.IsNullOrEmpty(item.EmailAddress) ? item.RpName : item.EmailAddress.ToLower();
                    if (!ProjectUtils.OEAccounts.ContainsKey(tempInfo))
                    {
                        // Every recipient type other than RpTo goes to the cc list.
                        if (item.RpType == Recipient.RecipientTypes.RpTo)
                        {
                            if (to.Length > 0)
                            {
                                // " ".PadLeft(n) gives n spaces when n is at least 1. This indents
                                // each later line by the width of the title, so names line up
                                // under the first one. Example: n = 4 gives four spaces.
                                to.Append(" ".PadLeft(ProjectUtils.ToTitleNameLength(), ' '));
                            }

                            to.AppendLine(string.IsNullOrEmpty(item.EmailAddress) ? item.RpName : item.EmailAddress);
                        }
                        else
                        {
                            if (cc.Length > 0)
                            {
                                cc.Append(" ".PadLeft(ProjectUtils.CcTitleNameLength(), ' '));
                            }

                            cc.AppendLine(string.IsNullOrEmpty(item.EmailAddress) ? item.RpName : item.EmailAddress);
                        }
                    }
                }
            }

            // The result is the To title, a space and the To lines, followed by the Cc title, a
            // space and the Cc lines. An empty section adds nothing.
            if (to.Length > 0)
            {
                fromInfo.Append(ProjectUtils.ToTitleName() + " " + to);
            }

            if (cc.Length > 0)
            {
                fromInfo.Append(ProjectUtils.CcTitleName() + " " + cc);
            }
            var temp = fromInfo.ToString();
            // On Windows, AppendLine ends each line with "\r\n". "\n\r" therefore appears only
            // where one line end runs into another, for example after an empty entry. In that case
            // everything from the last such point is cut off; text ending in a single newline is
            // kept whole.
            if (temp.LastIndexOf("\n\r") > 0)
            {
                temp = temp.Remove(temp.LastIndexOf("\n\r"));
            }
            buttonItem_ReplyAll.Tooltip = temp;

            // The reply box is cleared and enabled for new text each time a conversation needs a
            // quick reply.
            textBoxQuickReplayContent.Text = string.Empty;
            textBoxQuickReplayContent.Enabled = true;
            btnSend.Enabled = true;
        }


        /// <summary>
        /// Undoes EnableQuickReply: it clears both tooltips and the reply text and disables
        /// sending.
        /// </summary>
        public void DisableQuickReply()
        {
            btnSend.Tooltip = string.Empty;
            buttonItem_ReplyAll.Tooltip = string.Empty;
            textBoxQuickReplayContent.Text = string.Empty;
            textBoxQuickReplayContent.Enabled = false;
            btnSend.Enabled = false;
        }
        /// <summary>
        /// Shows or hides panelMoreAEM; nothing else changes.
        /// </summary>
        public void EnableHasMoreAEM()
        {
            panelMoreAEM.Show();
        }

        public void DisableHasMoreAEM()
        {
            panelMoreAEM.Hide();
        }
    }
}
