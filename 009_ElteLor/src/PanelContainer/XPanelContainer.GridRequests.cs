/*
 * Handles requests from the panel's participant, related-email and attachment grids, and drives
 * the quick-reply controls. Participant requests do one of two things: they open the shared
 * contact-network popup once matching mails are found to exist, or they pick a target folder and
 * copy or move every matching mail through the RDO mail manager while a cancellable progress form
 * is shown. The isCancelMove field links that progress form to the copy and move loops: the cancel
 * handler sets it, the loops check it between mails, and a finally block clears it. Most
 * related-email and attachment events pass their entry and store IDs on to helpers.
 * EnableQuickReply builds the recipient tooltips from the conversation's quick-reply mail, and
 * DisableQuickReply clears them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

using Redemption;
using Microsoft.Office.Interop.Outlook;

using GarneVo.Business;
using GarneVo.ComLib;
using GarneVo.ControlsLib.GridControls;
using GarneVo.DataSource;
using GarneVo.Utils;
using ElteLor.ConversationController;

using Application = System.Windows.Forms.Application;
using Exception = System.Exception;
using Recipient = GarneVo.DataSource.Recipient;
using MailItem = Microsoft.Office.Interop.Outlook.MailItem;
using MAPIFolder = Microsoft.Office.Interop.Outlook.MAPIFolder;

namespace ElteLor.PanelContainer
{
    internal partial class XPanelContainer : UserControl, IConversationView
    {
        #region Property

        /// <summary>
        /// Returns false as soon as one address fails ProjectUtils.isContainsPublicAddress, and
        /// true otherwise. A null or empty collection also yields true, because nothing in it can
        /// set the result to false.
        /// </summary>
        public bool HaveOnlyPublicDomainInParticipant(ParticipantEmailAddressCollection participantEmails)
        {
            bool result = true;
            if (participantEmails != null)
            {
                foreach (ParticipantEmailAddress participantEmailAddress in participantEmails)
                {
                    if (!ProjectUtils.isContainsPublicAddress(participantEmailAddress.Address))
                    {
                        result = false;
                        break;
                    }
                }
            }
            return result;
        }
        #endregion Property

        #region Events like

        /// <summary>
        /// Searches for mails from the participant's own address. The existence check runs before
        /// any window is opened, so the popup appears only when something matches; otherwise the
        /// user sees the message032 prompt.
        /// </summary>
        private void advTreeGridParticipant_RequestSearchEmailsWithAddress(object sender, RequestSearchEmailsWithAddressEventArgs e)
        {
            //如果没有Actived又过试用期
            if (!_isActived && _isTrailExpire) { ProjectUtils.OpenTrailExpire(); return; }
            bool isExist = _searchEmailBusines.IsExistRelatedEmailsWithParticipant(e.Participant, true);
            if (isExist)
            {
                // ContactNetwork.Instance is reused when it is set. A new popup is built from this
                // panel's managers and business objects only when it is null.
                ElteLor.PopupForm.ContactNetwork popupContractNetwork = ElteLor.PopupForm.ContactNetwork.Instance;
                if (popupContractNetwork == null)
                {
                    popupContractNetwork = new ElteLor.PopupForm.ContactNetwork(_rdoMailComManager, _CeMLibManager, _outLookContactManager,
                        _conversationBusines, _participantBusines, _searchEmailBusines, _searchAttachmentBusiness);
                }

                popupContractNetwork.ShowFromPerson(e.Participant);
            }
            else
            {
                MessageBoxEx.Show(ResourceUtils.GetMessage("message032"), ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Same flow as the address search, but both the existence check and the popup view work on
        /// the participant's organization instead of the single address.
        /// </summary>
        private void advTreeGridParticipant_RequestSearchEmailsWithDomain(object sender, RequestSearchEmailsWithDomainEventArgs e)
        {
            //如果没有Actived又过试用期
            if (!_isActived && _isTrailExpire) { ProjectUtils.OpenTrailExpire(); return; }
            bool isExist = _searchEmailBusines.IsExistRelatedEmailsWithParticipantCompany(e.Participant, true);
            if (isExist)
            {
                ElteLor.PopupForm.ContactNetwork popupContractNetwork = ElteLor.PopupForm.ContactNetwork.Instance;
                if (popupContractNetwork == null)
                {
                    popupContractNetwork = new ElteLor.PopupForm.ContactNetwork(_rdoMailComManager, _CeMLibManager,
                        _outLookContactManager, _conversationBusines, _participantBusines, _searchEmailBusines, _searchAttachmentBusiness);
                }
                popupContractNetwork.ShowFromOrganization(e.Participant);
            }
            else
            {
                MessageBoxEx.Show(ResourceUtils.GetMessage("message032"), ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Same flow again, but it looks for mails sent to the participant's address and shows them
        /// with ShowToPerson.
        /// </summary>
        private void advTreeGridParticipant_RequestSearchToEmailsWithAddress(object sender, RequestSearchToEmailsWithAddressEventArgs e)
        {
            //如果没有Actived又过试用期
            if (!_isActived && _isTrailExpire) { ProjectUtils.OpenTrailExpire(); return; }
            bool isExist = _searchEmailBusines.IsExistRelatedEmailsWithToParticipant(e.Participant, true);
            if (isExist)
            {
                ElteLor.PopupForm.ContactNetwork popupContractNetwork = ElteLor.PopupForm.ContactNetwork.Instance;
                if (popupContractNetwork == null)
                {
                    popupContractNetwork = new ElteLor.PopupForm.ContactNetwork(_rdoMailComManager, _CeMLibManager, _outLookContactManager,
                        _conversationBusines, _participantBusines, _searchEmailBusines, _searchAttachmentBusiness);
                }

                popupContractNetwork.ShowToPerson(e.Participant);
            }
            else
            {
                MessageBoxEx.Show(ResourceUtils.GetMessage("message032"), ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Recipient-side version of the organization search; the popup is shown with
        /// ShowToOrganization.
        /// </summary>
        private void advTreeGridParticipant_RequestSearchToEmailsWithDomain(object sender, RequestSearchToEmailsWithDomainEventArgs e)
        {
            //如果没有Actived又过试用期
            if (!_isActived && _isTrailExpire) { ProjectUtils.OpenTrailExpire(); return; }
            bool isExist = _searchEmailBusines.IsExistRelatedEmailsWithToParticipantCompany(e.Participant, true);
            if (isExist)
            {
                ElteLor.PopupForm.ContactNetwork popupContractNetwork = ElteLor.PopupForm.ContactNetwork.Instance;
                if (popupContractNetwork == null)
                {
                    popupContractNetwork = new ElteLor.PopupForm.ContactNetwork(_rdoMailComManager, _CeMLibManager,
                        _outLookContactManager, _conversationBusines, _participantBusines, _searchEmailBusines, _searchAttachmentBusiness);
                }

                popupContractNetwork.ShowToOrganization(e.Participant);
            }
            else
            {
                MessageBoxEx.Show(ResourceUtils.GetMessage("message032"), ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }


        /// <summary>
        /// Each copy and move handler fixes one SearchTypes value and the copy flag, then passes
        /// the participant to MoveOrCopyEmailList. Any exception that escapes that call is shown
        /// through Errors.Show and does not reach the grid.
        /// </summary>
        private void advTreeGridParticipant_RequestCopyEmailsFromAddress(object sender, RequestCopyEmailsWithAddressEventArgs e)
        {
            try
            {
                MoveOrCopyEmailList(SearchTypes.FromPerson, e.Participant, true);
            }
            catch (System.Exception exc)
            {
                GarneVo.Utils.Errors.Show(exc);
            }
        }

        private void advTreeGridParticipant_RequestCopyEmailsFromDomain(object sender, RequestCopyEmailsWithDomainEventArgs e)
        {
            try
            {
                MoveOrCopyEmailList(SearchTypes.FromOrganization, e.Participant, true);
            }
            catch (System.Exception exc)
            {
                GarneVo.Utils.Errors.Show(exc);
            }
        }

        private void advTreeGridParticipant_RequestCopyEmailsToAddress(object sender, RequestCopyEmailsWithAddressEventArgs e)
        {
            try
            {
                MoveOrCopyEmailList(SearchTypes.ToPerson, e.Participant, true);
            }
            catch (System.Exception exc)
            {
                GarneVo.Utils.Errors.Show(exc);
            }
        }

        private void advTreeGridParticipant_RequestCopyEmailsToDomain(object sender, RequestCopyEmailsWithDomainEventArgs e)
        {
            try
            {
                MoveOrCopyEmailList(SearchTypes.ToOrganization, e.Participant, true);
            }
            catch (System.Exception exc)
            {
                GarneVo.Utils.Errors.Show(exc);
            }
        }

        /// <summary>
        /// The move handlers differ from the copy handlers only by passing false, so the mails go
        /// through moveEmails instead of copyEmails.
        /// </summary>
        private void advTreeGridParticipant_RequestMoveEmailsFromAddress(object sender, RequestMoveEmailsWithAddressEventArgs e)
        {
            try
            {
                MoveOrCopyEmailList(SearchTypes.FromPerson, e.Participant, false);
            }
            catch (System.Exception exc)
            {
                GarneVo.Utils.Errors.Show(exc);
            }
        }

        private void advTreeGridParticipant_RequestMoveEmailsFromDomain(object sender, RequestMoveEmailsWithDomainEventArgs e)
        {
            try
            {
                MoveOrCopyEmailList(SearchTypes.FromOrganization, e.Participant, false);
            }
            catch (System.Exception exc)
            {
                GarneVo.Utils.Errors.Show(exc);
            }
        }

        private void advTreeGridParticipant_RequestMoveEmailsToAddress(object sender, RequestMoveEmailsWithAddressEventArgs e)
        {
            try
            {
                MoveOrCopyEmailList(SearchTypes.ToPerson, e.Participant, false);
            }
            catch (System.Exception exc)
            {
                GarneVo.Utils.Errors.Show(exc);
            }
        }

        private void advTreeGridParticipant_RequestMoveEmailsToDomain(object sender, RequestMoveEmailsWithDomainEventArgs e)
        {
            try
            {
                MoveOrCopyEmailList(SearchTypes.ToOrganization, e.Participant, false);
            }
            catch (System.Exception exc)
            {
                GarneVo.Utils.Errors.Show(exc);
            }
        }

        /// <summary>
        /// Picks a target folder and collects the entry and store IDs of every mail found by
        /// SearchRelatedEmails. It then hands them to copyEmails or moveEmails and reports the
        /// count. Leaving early, because no folder was picked or because cancel was seen here,
        /// still runs the finally block but shows no count message. A cancel seen inside copyEmails
        /// or moveEmails returns the partial count instead, and that count is reported.
        /// </summary>
        private void MoveOrCopyEmailList(SearchTypes searchType, Participant participant, bool isCopy)
        {
            //如果没有Actived又过试用期
            if (!_isActived && _isTrailExpire) { ProjectUtils.OpenTrailExpire(); return; }
            int count = 0;
            GarneVo.Utils.Form.frmPrepareDataProgressbar frmProgressbar = null;
            try
            {
                string caption = "";
                string strMsg = "";
                if (isCopy)
                {
                    caption = ResourceUtils.GetMessage("Message_SelectFolder_Caption_Copy");
                    strMsg = ResourceUtils.GetMessage("Message_Progressbar_Text_Copy");
                }
                else
                {
                    caption = ResourceUtils.GetMessage("Message_SelectFolder_Caption_Move");
                    strMsg = ResourceUtils.GetMessage("Message_Progressbar_Text_Move");
                }
                // A null result means no folder was chosen, so nothing is searched and no progress
                // form is created.
                RDOFolder folder = _rdoMailComManager.RdoSession.PickFolder(null, caption, null, 8, rdoItemType.olMailItem) as RDOFolder;
                if (folder == null)
                {
                    return;
                }
                Cursor.Current = Cursors.WaitCursor;

                frmProgressbar = new GarneVo.Utils.Form.frmPrepareDataProgressbar(strMsg);
                // The progress form's cancel event only sets isCancelMove; the work below notices
                // it at its next check.
                frmProgressbar.RequestCancel += new GarneVo.Utils.Form.delegateRequestCancel(frmProgressbar_RequestCancel);
                frmProgressbar.Show();
                // DoEvents gives the progress form a chance to paint before the search starts.
                Application.DoEvents();

                // Keys are entry IDs and values are their store IDs. Dictionary.Add throws on a
                // repeated entry ID; that exception passes through the finally block to the
                // calling handler, which shows it, and no count message follows.
                Dictionary<string, string> emails = new Dictionary<string, string>();
                if (isCancelMove) return;
                RelatedEmailCollection emailList = SearchRelatedEmails(searchType, participant);
                foreach (RelatedEmail email in emailList)
                {
                    string entryID = email.EntryID;
                    string storeID = email.StoreID;
                    if (isCancelMove) return;
                    emails.Add(entryID, storeID);
                }
                if (isCancelMove) return;
                if (isCopy)
                {
                    count = copyEmails(emails, folder);
                }
                else
                {
                    count = moveEmails(emails, folder);
                }
            }
            finally
            {
                // Each cleanup step has its own empty catch, so a failure while restoring the
                // cursor still lets the progress form close and isCancelMove reset.
                try
                {
                    Cursor.Current = Cursors.Default;
                }
                catch
                {
                }
                try
                {
                    if (frmProgressbar != null)
                    {
                        frmProgressbar.Close();
                        Application.DoEvents();
                    }
                }
                catch
                {
                }
                // Without this reset, a cancel from this run would stop the next copy or move at
                // its first check.
                isCancelMove = false;
            }
            // Example: copying 5 found mails when one no longer exists in its store gives a count
            // of 4, and the copy success text is formatted with "4". A count of 0 shows the same
            // no-emails message for both copy and move.
            string strMessage;
            if (isCopy)
            {
                if (count > 0)
                {
                    strMessage = string.Format(ResourceUtils.GetMessage("Message_Copy_Emails_Success"), count.ToString());
                }
                else
                {
                    strMessage = ResourceUtils.GetMessage("Message_MoveCopy_NoEmails");
                }
                MessageBoxEx.Show(strMessage, ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                if (count > 0)
                {
                    strMessage = string.Format(ResourceUtils.GetMessage("Message_Move_Emails_Success"), count.ToString());
                }
                else
                {
                    strMessage = ResourceUtils.GetMessage("Message_MoveCopy_NoEmails");
                }
                MessageBoxEx.Show(strMessage, ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Only sets the shared flag. MoveOrCopyEmailList and both loops check it between steps and
        /// return early once it is true.
        /// </summary>
        void frmProgressbar_RequestCancel()
        {
            isCancelMove = true;
        }
        /// <summary>
        /// 根据查询类型查找邮件
        /// </summary>
        /// <param name="searchType"></param>
        /// <returns></returns>
        private RelatedEmailCollection SearchRelatedEmails(SearchTypes searchType, Participant participant)
        {
            bool needRefreshRelatedEmails = true;
            bool existNewEmail = false;
            RelatedEmailCollection emails = null;
            // Each From/To and person/organization value maps to its own business search, called
            // with the refresh flag set to true. ShowAll returns every related mail, and any other
            // value returns null.
            switch (searchType)
            {
                case SearchTypes.FromPerson:
                    emails = _searchEmailBusines.SearchRelatedEmailsWithParticipant(participant, needRefreshRelatedEmails, out existNewEmail);
                    break;
                case SearchTypes.FromOrganization:
                    emails = _searchEmailBusines.SearchRelatedEmailsWithParticipantCompany(participant, needRefreshRelatedEmails, out existNewEmail);
                    break;
                case SearchTypes.ToPerson:
                    emails = _searchEmailBusines.SearchRelatedEmailsWithToParticipant(participant, needRefreshRelatedEmails, out existNewEmail);
                    break;
                case SearchTypes.ToOrganization:
                    emails = _searchEmailBusines.SearchRelatedEmailsWithToParticipantCompany(participant, needRefreshRelatedEmails, out existNewEmail);
                    break;
                case SearchTypes.ShowAll:
                    emails = _searchEmailBusines.SearchAllRelatedEmails();
                    break;
            }
            return emails;
        }
        /// <summary>
        /// 将邮件复制到指定的文件夹
        /// </summary>
        private int copyEmails(Dictionary<string, string> emails, RDOFolder folder)
        {
            // Returns the number of mails copied. A null or empty dictionary, a null folder or a
            // null mail manager returns 0 before any mail is touched.
            int copyCount = 0;
            if ((emails == null) || (emails.Count == 0))
            {
                return copyCount;
            }
            if (folder == null) return copyCount;
            if (_rdoMailComManager != null)
            {
                foreach (string entryID in emails.Keys)
                {
                    try
                    {
                        // Checked before each mail, so a cancel stops before the next copy and
                        // returns the count reached so far.
                        if (isCancelMove) return copyCount;
                        _rdoMailComManager.CopyMail(entryID, emails[entryID], folder);
                        Application.DoEvents();
                        copyCount++;
                    }
                    catch (Exception exc)
                    {
                        // A message containing MAPI_E_NOT_FOUND means the mail is gone from its
                        // store. Its related-email record is then deleted by entry ID and the mail
                        // is not counted. Any other error is shown, and the loop goes on with the
                        // next mail.
                        if (exc.Message.Contains("MAPI_E_NOT_FOUND"))
                        {
                            _conversationBusines.EmailBusines.DeleteRelatedEmail(entryID);
                        }
                        else
                        {
                            GarneVo.Utils.Errors.Show(exc);
                        }
                    }
                }
            }
            return copyCount;
        }

        /// <summary>
        /// 将邮件移动到指定的文件夹
        /// </summary>
        private int moveEmails(Dictionary<string, string> emails, RDOFolder folder)
        {
            // Mirrors copyEmails but uses MoveMail. It keeps the same zero-count early returns,
            // the per-mail cancel check and the handling of missing mails; here the count is
            // raised before DoEvents instead of after it.
            int moveCount = 0;
            if ((emails == null) || (emails.Count == 0))
            {
                return moveCount;
            }
            if (folder == null) return moveCount;
            if (_rdoMailComManager != null)
            {
                foreach (string entryID in emails.Keys)
                {
                    try
                    {
                        if (isCancelMove) return moveCount;
                        _rdoMailComManager.MoveMail(entryID, emails[entryID], folder);
                        moveCount++;
                        Application.DoEvents();
                    }
                    catch (Exception exc)
                    {
                        if (exc.Message.Contains("MAPI_E_NOT_FOUND"))
                        {
                            _conversationBusines.EmailBusines.DeleteRelatedEmail(entryID);
                        }
                        else
                        {
                            GarneVo.Utils.Errors.Show(exc);
                        }
                    }
                }
            }
            return moveCount;
        }


        /// <summary>
        /// A single click passes the row's IDs to viewRelatedEmail, while a double click or the
        /// Open request passes them to openRelatedEmailWithOutlook.
        /// </summary>
        private void advTreeGridRelatedEmail_RelatedEmailRowSingleClick(object sender, SingleClickRelatedEmailGridRowEventArgs e)
        {
            viewRelatedEmail(e.EntryID, e.StoreID);
        }

        private void advTreeGridRelatedEmail_RelatedEmailRowDoubleClick(object sender, DoubleClickRelatedEmailGridRowEventArgs e)
        {
            openRelatedEmailWithOutlook(e.EntryID, e.StoreID);
        }

        private void advTreeGridRelatedEmail_RequestOpen(object sender, RequestOpenRelatedEmailEventArgs e)
        {
            openRelatedEmailWithOutlook(e.EntryID, e.StoreID);
        }

        /// <summary>
        /// The request's IsReplyAll value is passed to replyOutlookEmail unchanged.
        /// </summary>
        private void advTreeGridRelatedEmail_RequestReply(object sender, RequestReplyRelatedEmailEventArgs e)
        {
            replyOutlookEmail(e.EntryID, e.StoreID, e.IsReplyAll);
        }

        private void advTreeGridRelatedEmail_RequestForward(object sender, RequestForwardRelatedEmailEventArgs e)
        {
            fowardEmail(e.EntryID, e.StoreID);
        }

        /// <summary>
        /// Forward-as-attachment and delete pass the request's CurrentDictionary instead of one
        /// pair of entry and store IDs.
        /// </summary>
        private void advTreeGridRelatedEmail_RequestForwardAsAttachment(object sender, RequestForwardEmailAsAttachmentEventArgs e)
        {
            fowardEmailAsAttachment(e.CurrentDictionary);
        }

        /// <summary>
        /// Mark read passes false and mark unread passes true, because markEmails takes an unread
        /// flag.
        /// </summary>
        private void advTreeGridRelatedEmail_RequestMarkRead(object sender, RequestMarkReadRelatedEmailEventArgs e)
        {
            markEmails(e.Nodes, false);
        }

        private void advTreeGridRelatedEmail_RequestMarkUnRead(object sender, RequestMarkUnReadRelatedEmailEventArgs e)
        {
            markEmails(e.Nodes, true);
        }

        /// <summary>
        /// Marks the mails of the grid's rows read or unread in Outlook (the grid shows the rows so).
        /// </summary>
        private void markEmails(DevComponents.AdvTree.NodeCollection nodes, bool isUnRead)
        {
            // The entry and store IDs come from the cells at the grid's entry-ID and store-ID
            // column indexes, so those cells must hold the IDs for every node passed in.
            foreach (DevComponents.AdvTree.Node node in nodes)
            {
                _rdoMailComManager.SetOutlookMailUnRead(node.Cells[advTreeGridRelatedEmail.advTreeColumnEntryIDIndex].Text,
                    node.Cells[advTreeGridRelatedEmail.advTreeColumnStoreIDIndex].Text, isUnRead);
            }
        }

        private void advTreeGridRelatedEmail_RequestDel(object sender, RequestDelRelatedEmailEventArgs e)
        {
            deleteRelatedEmails(e.CurrentDictionary);
        }

        /// <summary>
        /// After the user answers Yes, deletes every mail of the current conversation and then
        /// rebuilds the panel from Outlook's current selection.
        /// </summary>
        private void advTreeGridRelatedEmail_RequestDelAll(object sender, RequestDelAllRelatedEmailEventArgs e)
        {
            DialogResult result = MessageBoxEx.Show(ResourceUtils.GetMessage("message021"), ResourceUtils.GetMessage("question"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                try
                {
                    foreach (RelatedEmail email in _conversationModel.CurrentConversation.RelatedEmails)
                    {
                        string entryID = email.EntryID;
                        string storeID = email.StoreID;
                        // Each mail has its own try, so a failed delete does not stop the
                        // remaining ones.
                        try
                        {
                            _rdoMailComManager.DeleteMail(entryID, storeID);
                            Application.DoEvents();
                        }
                        catch (Exception exc)
                        {
                            if (exc.Message.Contains("MAPI_E_NOT_FOUND"))
                            {
                                continue;
                            }
                        }
                    }
                    //优先判断当前OE选中的为已回复的邮件
                    try
                    {
                        // A null selection resets the panel. A MailItem refreshes the conversation
                        // using its entry ID and the store ID of its parent folder. Any other item
                        // type leaves the panel unchanged, and an exception while reading the
                        // selection also resets it.
                        object objReplyToItem = _rdoMailComManager.GetCurrentOutlookSelectItem();
                        if (objReplyToItem == null)
                        {
                            ResetXPanel();
                        }
                        else if (objReplyToItem is MailItem)
                        {
                            MailItem repliedEmailItem = objReplyToItem as MailItem;
                            if (repliedEmailItem != null)
                            {
                                string repliedEntryID = repliedEmailItem.EntryID;
                                MAPIFolder folder = repliedEmailItem.Parent as MAPIFolder;
                                string repliedStoreID = folder.StoreID;
                                RefreshConversation(RefreshConversationTypes.SwitchOutlookEmailType, repliedEntryID, repliedStoreID);
                            }
                        }
                    }
                    catch
                    {
                        ResetXPanel();
                    }
                }
                catch (Exception exc)
                {
                    // Errors outside the per-mail deletes, such as ones from the selection refresh
                    // being skipped or from enumerating the conversation, are shown to the user.
                    GarneVo.Utils.Errors.Show(exc);
                }
            }
        }

        /// <summary>
        /// A double click and the Open Attachment request both go to openAttachment, while Open
        /// Email opens the mail by its entry and store IDs.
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
            openRelatedEmailWithOutlook(e.EntryID, e.StoreID);
        }

        /// <summary>
        /// Forward and Save As receive every attachment listed in the request.
        /// </summary>
        private void advTreeGridAttachment_RequestForwardAttachment(object sender, RequestForwardAttachmentEventArgs e)
        {
            forwardAttachments(e.Attachments);
        }

        private void advTreeGridAttachment_RequestSaveAsAttachment(object sender, RequestSaveAsAttachmentEventArgs e)
        {
            saveAsAttachment(e.Attachments);
        }

        #endregion Events like

        #region Other Methods

        #region Quick Reply

        /// <summary>
        /// 让Email Summary可以快速回复邮件
        /// </summary>
        public void EnableQuickReply()
        {
            // toNames holds only the sender, for the Send button tooltip. allToCaptionPadLeft
            // collects the sender and the To recipients, and ccAll collects the Cc recipients.
            // toAll joins both lists under their titles for the Reply All tooltip.
            StringBuilder toNames = new StringBuilder();
            StringBuilder allToCaptionPadLeft = new StringBuilder();
            StringBuilder toAll = new StringBuilder();
            StringBuilder ccAll = new StringBuilder();

            // Uses the sender's email address when present, otherwise the sender's name.
            // OEAccounts keys are looked up in lower case, so a sender that is one of the user's
            // own accounts appears in neither tooltip.
            string sendAddress = string.IsNullOrEmpty(_conversationModel.CurrentConversation.NeedQuickReplyRelatedEmail.SendEmailAddress)
                ? _conversationModel.CurrentConversation.NeedQuickReplyRelatedEmail.SendName : _conversationModel.CurrentConversation.NeedQuickReplyRelatedEmail.SendEmailAddress;
            if (!ProjectUtils.OEAccounts.ContainsKey(sendAddress.ToLower()))
            {
                toNames.AppendLine(sendAddress);
                allToCaptionPadLeft.AppendLine(sendAddress);
            }
            btnSend.Tooltip = ProjectUtils.ToTitleName() + " " + toNames.ToString();

            if (_conversationModel.CurrentConversation.NeedQuickReplyRelatedEmail.Recipents != null)
            {
                foreach (Recipient recipient in _conversationModel.CurrentConversation.NeedQuickReplyRelatedEmail.Recipents)
                {
                    // Own accounts are skipped the same way, but the lookup uses RpName unchanged
                    // when the email address is empty.
                    if (ProjectUtils.OEAccounts.ContainsKey(string.IsNullOrEmpty(recipient.EmailAddress) ? recipient.RpName : recipient.EmailAddress.ToLower()))
                    {
                        continue;
                    }
                    // Every recipient type other than To is listed under the Cc title.
                    if (recipient.RpType == Recipient.RecipientTypes.To)
                    {
                        if (allToCaptionPadLeft.Length > 0)
                        {
                            allToCaptionPadLeft.Append(" ".PadLeft(ProjectUtils.ToTitleNameLength(), ' '));
                        }
                        allToCaptionPadLeft.AppendLine(string.IsNullOrEmpty(recipient.EmailAddress) ? recipient.RpName : recipient.EmailAddress);
                    }
                    else
                    {
                        if (ccAll.Length > 0)
                        {
                            ccAll.Append(" ".PadLeft(ProjectUtils.CcTitleNameLength(), ' '));
                        }
                        ccAll.AppendLine(string.IsNullOrEmpty(recipient.EmailAddress) ? recipient.RpName : recipient.EmailAddress);
                    }
                }
            }
            // The To block comes before the Cc block, each prefixed by its title and a space. An
            // empty list leaves its title out.
            if (allToCaptionPadLeft.Length > 0)
            {
                toAll.Append(ProjectUtils.ToTitleName() + " " + allToCaptionPadLeft);
            }
            if (ccAll.Length > 0)
            {
                toAll.Append(ProjectUtils.CcTitleName() + " " + ccAll);
            }

            string tooltipText = toAll.ToString();
            // When the text contains "\n\r" after its first character, everything from the last
            // such sequence onward is dropped.
            if (tooltipText.LastIndexOf("\n\r") > 0) tooltipText = tooltipText.Remove(tooltipText.LastIndexOf("\n\r"));
            buttonItem_ReplyAll.Tooltip = tooltipText;
            // Clears any earlier draft and enables the reply box and the Send button;
            // DisableQuickReply undoes exactly these settings.
            textBoxQuickReplayContent.Text = string.Empty;
            textBoxQuickReplayContent.Enabled = true;
            btnSend.Enabled = true;
        }

        /// <summary>
        /// 让Email Summary不可以快速回复邮件
        /// </summary>
        public void DisableQuickReply()
        {
            // Empties both tooltips and the draft and disables input, so no quick reply can be
            // typed or sent until EnableQuickReply runs again.
            btnSend.Tooltip = string.Empty;
            buttonItem_ReplyAll.Tooltip = string.Empty;
            textBoxQuickReplayContent.Text = string.Empty;
            textBoxQuickReplayContent.Enabled = false;
            btnSend.Enabled = false;
        }
        #endregion Quick Reply

        #region Show More or Close AEM Bar

        /// <summary>
        /// 让Email Summary可以展示更多的相关邮件
        /// </summary>
        public void EnableHasMoreAEM()
        {
        }

        /// <summary>
        /// 让Email Summary不能展示更多相关邮件
        /// </summary>
        public void DisableHasMoreAEM()
        {
        }

        #endregion Show More or Close AEM Bar


        #endregion Other Methods

    }
}
