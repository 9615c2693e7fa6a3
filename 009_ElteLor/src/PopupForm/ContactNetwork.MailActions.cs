/*
 * Mail actions for the contact network window. The participant grid's delete, copy and move
 * requests have handlers here, and thin wrappers pass entry and store IDs to _rdoMailManager for
 * open, reply, forward, mark-read and attachment actions. Bulk delete, copy and move loop over a
 * dictionary that maps each entry ID to its store ID, and they stop early when isCancelMove is
 * set; the delete handler clears that flag at its end. A mail that MAPI reports as not found is
 * dropped from the local related-email store instead of being shown as an error. The file also
 * builds the attachment list with tooltips, keeps a back/forward history of searches, and starts
 * the background workers that load emails, participants and attachments for a new query.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using DevComponents.DotNetBar;

using DevComponents.AdvTree;
using ZenmeNex.GarneVo.Active;
using GarneVo.ControlsLib.GridControls;
using GarneVo.Utils;
using GarneVo.Utils.Form;
using GarneVo.DataSource;
using GarneVo.Business;
using Redemption;
using Microsoft.Win32;
using GarneVo.DataOperator;
using ElteLor.ConversationController;
using System.ComponentModel;
using log4net;
using Attachment = GarneVo.DataSource.Attachment;
using Recipient = GarneVo.DataSource.Recipient;
 

namespace ElteLor.PopupForm
{
    public partial class ContactNetwork : Office2007Form, IConversationView
    {
		/// <summary>
		/// Deletes the related emails sent from the participant's organization, after several
		/// guards: trial expiry, whether any such mail exists, whether the participant has only
		/// public-domain addresses, and user confirmation or address selection. Matching mails are
		/// collected as entry ID to store ID pairs and handed to deleteEmails while a cancellable
		/// progress form is shown. Afterwards the cursor and progress form are reset, empty views
		/// are cleared and the number deleted is reported.
		/// </summary>
		private void relatedParticipantGrid_RequestDeleteEmailsWithDomain(object sender, RequestDeleteEmailsWithDomainEventArgs e)
        {
            bool succ;
            try
            { 
	            // An expired trial blocks the action only when the product is also not activated;
	            // both flags must hold.
	            if (!_isActived && _isTrailExpire)
                {
                    ProjectUtils.OpenTrailExpire();
                    return;
                }
	
	            // Checks up front that the organization has related mails, so the user is not
	            // asked to confirm a delete that would find nothing.
	            succ = _searchEmailBusines.IsExistRelatedEmailsWithParticipantCompany(e.Participant, true, null);
	            
	            if (!succ)
	            {	                
	                MessageBoxEx.Show(ResourceUtils.GetMessage("message032"), ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
	                return;
	            }
            	            
	            // Deleting by domain is refused when the participant's addresses are only public
	            // domains. The message lists those domains, with the configured semicolons turned
	            // into commas.
	            if (HaveOnlyPublicDomainInParticipant(e.Participant.Emails))
	            {
	                string message = ResourceUtils.GetMessage("SelectItems_Delete_Emails").Replace("{0}", ProjectUtils.GetPublicDomain().Replace(";", ","));
	                MessageBoxEx.Show(message, ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
	                return;
	            }
            	
	            Participant participant = e.Participant;
	            ParticipantEmailAddressCollection selectedEmails;
	
	            // With one address the user confirms a delete for its domain; for example, an
	            // address at example.com puts example.com into message030. With several addresses
	            // a selection dialog picks the ones to use, and cancelling it aborts. With zero
	            // addresses neither branch runs and the search goes ahead.
	            if (e.Participant.Emails.Count == 1)
	            {                
					string msg = ResourceUtils.GetMessage("message030");
					msg = string.Format(msg, ProjectUtils.GetEmailAddressDomain(e.Participant.Emails[0].Address));
					DialogResult result = MessageBoxEx.Show(msg, ResourceUtils.GetMessage("question"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
	                if (result == DialogResult.No)
	                    return;
	            }
	            else if (e.Participant.Emails.Count > 1)
	            {                
	                SelectItems select = new SelectItems();
	                if (select.ShowDialog(e.Participant, true, out selectedEmails) != DialogResult.OK)
	                {
	                    return;
	                }
	                // The chosen addresses replace the participant's Emails, so the search below
	                // covers only them.
	                participant.Emails = selectedEmails;            
	            }	                        
	    
	
	            int count = 0;
	            frmPrepareDataProgressbar frmProgressbar = null;
	
	            try
	            {
	                Cursor.Current = Cursors.WaitCursor;
	
	                string message = ResourceUtils.GetMessage("Message_Progressbar_Text_Delete");
	                frmProgressbar = new frmPrepareDataProgressbar(message);
	                // Wires the progress form's cancel request. The delete loop checks
	                // isCancelMove before each mail.
	                frmProgressbar.RequestCancel += new delegateRequestCancel(frmProgressbar_RequestCancel);
	                frmProgressbar.Show();
	                // DoEvents lets the progress form paint before the long search and delete run
	                // on the UI thread.
	                Application.DoEvents();
	
	                Dictionary<string, string> emailIdList = new Dictionary<string, string>();
	                // Passes false as the last argument, where the background load in
	                // bgWorker_DoWork passes true.
	                RelatedEmailCollection emails = SearchRelatedEmails(SearchTypes.FromOrganization, participant, false);
	                // The search can still come back empty after the earlier existence check, so
	                // the progress form is closed before the message is shown.
	                if (emails == null || emails.Count == 0)
	                {
	                    frmProgressbar.Close();
	                    Application.DoEvents();
	                    string msg = ResourceUtils.GetMessage("message032");
	                    MessageBoxEx.Show(msg, ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
	
	                    return;
	                }
	
	                foreach (RelatedEmail email in emails)
	                {
	                    string entryId = email.EntryID;
	                    string storeId = email.StoreID;
	
	                    // Dictionary.Add throws on a repeated entry ID. The outer catch then shows
	                    // the error, and nothing has been deleted yet.
	                    emailIdList.Add(entryId, storeId);
	                }
	
	                // count holds how many mails deleteEmails removed, including ones it counted
	                // as no longer reachable in Outlook.
	                count = deleteEmails(emailIdList);
	            }
	            finally
	            {
	
	                // Each cleanup step has its own empty catch, so a failure in one does not stop
	                // the next or escape the finally block.
	                try
	                {
	                    Cursor.Current = Cursors.Default;
	                }
	                catch { }
	
	                try
	                {
	                    if (frmProgressbar != null)
	                    {
	                        frmProgressbar.Close();
	                        Application.DoEvents();
	                    }
	
	                    // When the email grid is empty after the delete, the participant tab
	                    // caption, participant and attachment grids and the HTML preview are reset
	                    // to their empty state.
	                    if (relatedEmailGrid.Nodes == null || relatedEmailGrid.Nodes.Count == 0)
	                    {
	                        string text = ResourceUtils.GetMessage("ContactNetwork_tabItemParticipant_Text");
	                        tabItemParticipant.Text = text;
	                        relatedParticipantGrid.ClearParticipants();
	                        relatedAttachmentGrid.ClearAttachments();
	                        SetAttachmentTabText();
	                        htmlBrowser.Rest(false);
	                    }
	
	                }
	                catch { }
	            }
	
	            // Nothing is reported when zero mails were deleted, for example when the cancel
	            // came before the first mail.
	            if (count > 0)
	            {
	                string message = string.Format(ResourceUtils.GetMessage("Message_Delete_Emails_Success"), count.ToString());
	                MessageBoxEx.Show(message, ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
	            }
	
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }

            // Clears the cancel flag after the normal path and after a caught error. The early
            // returns inside the try leave the method before this line.
            isCancelMove = false;
        }

        /// <summary>
        /// The copy and move handlers differ only in the search type and the last argument, which
        /// is true for a copy and false for a move; errors surface through Errors.Show.
        /// </summary>
        private void relatedParticipantGrid_RequestCopyEmailsFromAddress(object sender, RequestCopyEmailsWithAddressEventArgs e)
        {
            try
            { 
            	MoveOrCopyEmailList(SearchTypes.FromPerson, e.Participant, true);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        private void relatedParticipantGrid_RequestCopyEmailsFromDomain(object sender, RequestCopyEmailsWithDomainEventArgs e)
        {
            try
            { 
            	MoveOrCopyEmailList(SearchTypes.FromOrganization, e.Participant, true);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        private void relatedParticipantGrid_RequestCopyEmailsToAddress(object sender, RequestCopyEmailsWithAddressEventArgs e)
        {
            try
            { 
            	MoveOrCopyEmailList(SearchTypes.ToPerson, e.Participant, true);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        private void relatedParticipantGrid_RequestCopyEmailsToDomain(object sender, RequestCopyEmailsWithDomainEventArgs e)
        {
            try
            { 
            	MoveOrCopyEmailList(SearchTypes.ToOrganization, e.Participant, true);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        /// <summary>
        /// Move counterparts of the four copy handlers above, each passing false as the last
        /// argument.
        /// </summary>
        private void relatedParticipantGrid_RequestMoveEmailsFromAddress(object sender, RequestMoveEmailsWithAddressEventArgs e)
        {
            try
            { 
            	MoveOrCopyEmailList(SearchTypes.FromPerson, e.Participant, false);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        private void relatedParticipantGrid_RequestMoveEmailsFromDomain(object sender, RequestMoveEmailsWithDomainEventArgs e)
        {
            try
            { 
            	MoveOrCopyEmailList(SearchTypes.FromOrganization, e.Participant, false);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        private void relatedParticipantGrid_RequestMoveEmailsToAddress(object sender, RequestMoveEmailsWithAddressEventArgs e)
        {
            try
            { 
            	MoveOrCopyEmailList(SearchTypes.ToPerson, e.Participant, false);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        private void relatedParticipantGrid_RequestMoveEmailsToDomain(object sender, RequestMoveEmailsWithDomainEventArgs e)
        {
            try
            { 
            	MoveOrCopyEmailList(SearchTypes.ToOrganization, e.Participant, false);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        /// <summary>
        /// Refreshes the participant tab caption each time the participant grid finishes a search.
        /// </summary>
        private void relatedParticipantGrid_AfterSearch(object sender, EventArgs e)
        {
            try
            { 
            	SetParticipantTabText();
            }          
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        /// <summary>
        /// These wrappers do nothing when no mail manager exists. Each mail is addressed by its
        /// entry ID together with its store ID.
        /// </summary>
        private void openEmail(string entryID, string storeID)
        {
            if (_rdoMailManager != null)
            {
                _rdoMailManager.OpenOutlookMail(entryID, storeID);
            }
        }

        /// <summary>
        /// Prints what the preview browser currently shows; the entry and store IDs are not used.
        /// </summary>
        private void printEmail(string entryID, string storeID)
        {
            webBrowserEmailPreview.ShowPrintPreviewDialog();
        }

        private void replyEmail(string entryID, string storeID, bool isReplyAll)
        {
            if (_rdoMailManager != null)
            {
                _rdoMailManager.ReplyMail(entryID, storeID, isReplyAll);
            }
        }

        private void fowardEmail(string entryID, string storeID)
        {
            if (_rdoMailManager != null)
            {
                _rdoMailManager.FowareMail(entryID, storeID);
            }
        }

        /// <summary>
        /// Forwards every mail in the entry ID to store ID map as attachments in one call.
        /// </summary>
        private void fowardEmailAsAttachment(Dictionary<string, string> emails)
        {
            if (_rdoMailManager != null)
            {
                _rdoMailManager.FowareMailAsAttachment(emails);
            }
        }

        /// <summary>
        /// Deletes mails one at a time and returns how many are gone, counting both successes and
        /// mails that hit the MAPI errors handled below. A cancel makes the loop return at once
        /// without calling SetEmailListSelectNode; otherwise that call runs after the loop. A null
        /// or empty map, or no mail manager, returns 0.
        /// </summary>
        private int deleteEmails(Dictionary<string, string> emails)
        {
            int count = 0;
            if (emails == null || emails.Count == 0)
                return count;

            if (_rdoMailManager != null)
            {
                foreach (string entryID in emails.Keys)
                {
                    try
                    {
                        // Cancellation is checked before each mail, so a mail already being
                        // deleted finishes before the loop stops.
                        if (isCancelMove)
                        {
                            return count;
                        }

                        // The row goes first: Outlook's ItemRemove may come while the mail is
                        // deleted, and this window then selects its current row.
                        RelatedEmail deleted = _conversationBusines.EmailBusines.GetRelatedEmail(entryID);
                        relatedEmailGrid.DeleteRelatedEmail("", deleted);
                        _rdoMailManager.DeleteMail(entryID, emails[entryID]);
                        _conversationBusines.EmailBusines.DeleteRelatedEmail(deleted.EntryID);
                        count++;
                        // Keeps the window responsive and lets the progress form handle its cancel
                        // button before the next mail.
                        Application.DoEvents();
                    }
                    catch (Exception eex)
                    {
                        // A not-found or unconfigured MAPI error means the mail cannot be reached,
                        // so it is dropped from the local store and counted as deleted. The grid
                        // row is removed only when the record's EmailID is non-zero. Any other
                        // error is shown, and the loop continues with the next mail.
                        if (eex.Message.Contains("MAPI_E_NOT_FOUND") || eex.Message.Contains("MAPI_E_UNCONFIGURED"))
                        {
                            RelatedEmail mail = _conversationBusines.EmailBusines.GetRelatedEmail(entryID);
                            _conversationBusines.EmailBusines.DeleteRelatedEmail(mail.EntryID);
                            if (mail.EmailID != 0)
                            {
                                relatedEmailGrid.DeleteRelatedEmail("", mail);
                            }

                            count++;
                        }
                        else 
                        {
                            Errors.Show(eex);
                        }

                        
                    }
                }

                SetEmailListSelectNode();

            }

            return count;
        }

        /// <summary>
        /// Copies each mail into folder and returns how many copies succeeded. A null or empty map,
        /// a null folder or no mail manager returns 0.
        /// </summary>
        private int copyEmails(Dictionary<string, string> emails, RDOFolder folder)
        {
            int count = 0;
            if (emails == null || emails.Count == 0)
                return count;

            if (folder == null)
                return count;

            if (_rdoMailManager != null)
            {
                foreach (string entryID in emails.Keys)
                {
                    try
                    {
                        if (isCancelMove)
                        {
                            return count;
                        }

                        _rdoMailManager.CopyMail(entryID, emails[entryID], folder);
                        count++;
                    }
                    catch (Exception eex)
                    {
                        // A mail that no longer exists is removed from the local store but not
                        // counted, unlike in deleteEmails. Other errors are shown, and the loop
                        // continues.
                        if (eex.Message.Contains("MAPI_E_NOT_FOUND")) 
                        {
                            _conversationBusines.EmailBusines.DeleteRelatedEmail(entryID);
                        }
                        else
                        {
                            Errors.Show(eex);
                        }
                        
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// Follows the copyEmails pattern but calls MoveMail. Moved mails are counted, and the
        /// email grid is not changed here.
        /// </summary>
        private int moveEmails(Dictionary<string, string> emails, RDOFolder folder)
        {
            int count = 0;
            if (emails == null || emails.Count == 0)
                return count;

            if (folder == null)
                return count;

            if (_rdoMailManager != null)
            {
                foreach (string entryID in emails.Keys)
                {
                    try
                    {
                        if (isCancelMove)
                        {
                            return count;
                        }

                        _rdoMailManager.MoveMail(entryID, emails[entryID],folder);
                        count++;
                    }
                    catch (Exception eex)
                    {
                        if (eex.Message.Contains("MAPI_E_NOT_FOUND"))
                        {
                            _conversationBusines.EmailBusines.DeleteRelatedEmail(entryID);
                        }
                        else
                        {
                            Errors.Show(eex);
                        }
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// Marks each node's mail as read, taking its entry and store IDs from the grid's ID
        /// columns; false means "not unread". A failure on one node is shown, and the remaining
        /// nodes are still processed.
        /// </summary>
        private void markReadEmail(NodeCollection nodes)
        {
            if (_rdoMailManager == null)
                return;

            if (nodes == null || nodes.Count == 0)            
                return;
            string entryID;
            string storeID;
            foreach (Node node in nodes)
            {
                try
                {
                    entryID = node.Cells[relatedEmailGrid.advTreeColumnEntryIDIndex].Text;
                    storeID = node.Cells[relatedEmailGrid.advTreeColumnStoreIDIndex].Text;
                    _rdoMailManager.SetOutlookMailUnRead(entryID, storeID, false);
                }
                catch (Exception ex)
                {
                    Errors.Show(ex);
                }
            }
        }

        /// <summary>
        /// Mirror of markReadEmail that passes true, which flags each mail as unread.
        /// </summary>
        private void markUnReadEmail(NodeCollection nodes)
        {
            if (_rdoMailManager == null)
                return;

            if (nodes == null || nodes.Count == 0)
                return;
            string entryID;
            string storeID;
            foreach (Node node in nodes)
            {
                try
                {
                    entryID = node.Cells[relatedEmailGrid.advTreeColumnEntryIDIndex].Text;
                    storeID = node.Cells[relatedEmailGrid.advTreeColumnStoreIDIndex].Text;
                    _rdoMailManager.SetOutlookMailUnRead(entryID, storeID, true);
                }
                catch (Exception ex)
                {
                    Errors.Show(ex);
                }
            }
        }

        /// <summary>
        /// Hands the mail's IDs to the conversation control, which loads its conversation.
        /// </summary>
        private void popuOutConverdation(string entryID, string storeID)
        {
            _conversationControl.RequestLoadConversation(entryID, storeID);
        }

        private void popuOutStarterEmail(string entryID, string storeID)
        {
            popuOutStarterEmail(entryID, storeID, false);
        }
        /// <summary>
        /// Loads the small conversation for the mail. Without isOpenForm it is shown in this
        /// window, and _viewConversationWay records the small view. With isOpenForm the
        /// conversation is loaded and, when one is found, opened as a separate message through
        /// _messageManager.
        /// </summary>
        private void popuOutStarterEmail(string entryID, string storeID, bool isOpenForm)
        {
            if (!isOpenForm)
            {
                if (_conversationModel != null)
                {
                    _conversationModel.LoadSmailConversation(entryID, storeID);
                    _viewConversationWay = ViewConversationRelatedEmailWay.Small;
                }                
            }
            else
            {
                if (_messageManager != null)
                {
                    _conversationModel.LoadSmailConversation(entryID, storeID);

                    if (_conversationModel.CurrentConversation != null)
                    {
                        _messageManager.OpenConversationMessage(_conversationModel.CurrentConversation, new CEMCustomMode());
                    }
                }
            }

        }

        private void popuOutSubjectLineEmail(string entryID, string storeID)
        {
            popuOutSubjectLineEmail(entryID, storeID, false);
        }
        /// <summary>
        /// Same flow as the starter variant at the medium level, which is recorded as
        /// ViewConversationRelatedEmailWay.Medium.
        /// </summary>
        private void popuOutSubjectLineEmail(string entryID, string storeID, bool isOpenForm)
        { 
            if (!isOpenForm)
            {
                if (_conversationModel != null)
                {
                    _conversationModel.LoadMediumConversation(entryID, storeID);
                    _viewConversationWay = ViewConversationRelatedEmailWay.Medium;
                }
            }
            else
            {
                if (_messageManager != null)
                {
                    _conversationModel.LoadMediumConversation(entryID, storeID);
                    if (_conversationModel.CurrentConversation != null)
                    {
                        _messageManager.OpenConversationMessage(_conversationModel.CurrentConversation, new CEMCustomMode());
                    }
                }
            }
        }

        private void popuOutStarterOrSubjectEmail(string entryID, string storeID)
        {
            popuOutStarterOrSubjectEmail(entryID, storeID, false);
        }
        /// <summary>
        /// The largest of the three levels, recorded as ViewConversationRelatedEmailWay.Largel.
        /// </summary>
        private void popuOutStarterOrSubjectEmail(string entryID, string storeID, bool isOpenForm)
        {
            if (!isOpenForm)
            {
                if (_conversationModel != null)
                {
                    _conversationModel.LoadLargeConversation(entryID, storeID);
                    _viewConversationWay = ViewConversationRelatedEmailWay.Largel;
                }
            }
            else
            {
                if (_messageManager != null)
                {
                    _conversationModel.LoadLargeConversation(entryID, storeID);
                    if (_conversationModel.CurrentConversation != null)
                    {
                        _messageManager.OpenConversationMessage(_conversationModel.CurrentConversation, new CEMCustomMode());
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the attachment tree from scratch. The attachment panel is expanded only when
        /// there is at least one attachment, and collapsed for null or empty input.
        /// </summary>
        private void fillConversationAttachments(AttachmentCollection attachments)
        { 
            advTreeAttachments.Nodes.Clear();
            if (advTreeAttachments.SelectedNodes != null)
            {
                advTreeAttachments.SelectedNodes.Clear();
            }

            if (attachments != null && attachments.Count > 0)
            {
                splitContainer3.Panel2Collapsed = false;

                try
                {
                    // BeginUpdate batches the node additions into one repaint. EndUpdate in
                    // finally keeps the tree from staying frozen if building a node throws.
                    advTreeAttachments.BeginUpdate();

                    Node attachmentNode;                    
                    foreach (Attachment attachment in attachments)
                    {
                        attachmentNode = createAttachmentNode(attachment);
                        advTreeAttachments.Nodes.Add(attachmentNode);
                    }
                }
                finally
                {
                    advTreeAttachments.EndUpdate();
                }
            }
            else
            {
                splitContainer3.Panel2Collapsed = true;
            }
        }

        /// <summary>
        /// Builds a tree node for one attachment. Its extra cells must stay in the order of the
        /// column constants named in the trailing comments, and the attachment itself goes in Tag.
        /// The node gets a tooltip listing the sender, the To and Cc addresses, the size and the
        /// creation time.
        /// </summary>
        private Node createAttachmentNode(Attachment attachmentSample)
        { 
            Node node = new Node();
            node.Text = attachmentSample.FileName;
            node.ImageIndex = _iconListManager.AddFileIcon(attachmentSample.FileName);
            // Sizes above 1024*1024 bytes are shown in MB, and others in KB. For example, 5242880
            // bytes gives 5MB and 2048 bytes gives 2KB.
            string strAttachmentSize = attachmentSample.FileSize > 1024 * 1024 ? (attachmentSample.FileSize / 1024 / 1024).ToString() + "MB" : (attachmentSample.FileSize / 1024).ToString() + "KB";
            string strMD5 = attachmentSample.FileMD5;
            node.Cells.Add(new Cell(attachmentSample.parentRelatedEmail.ReceivedTime.ToString())); //GridConversationAttachmentColumnReceiveTime
            node.Cells.Add(new Cell(strAttachmentSize)); //GridConversationAttachmentColumnSize
            node.Cells.Add(new Cell(strMD5)); //GridConversationAttachmentColumnMD5
            node.Cells.Add(new Cell(attachmentSample.FileName)); //GridConversationAttachmentColumnFileName
            node.Cells.Add(new Cell(attachmentSample.FileSize.ToString())); //GridConversationAttachmentColumnFileSize
            node.Cells.Add(new Cell(attachmentSample.parentRelatedEmail.EntryID)); //GridConversationAttachmentColumnEntryID
            node.Tag = attachmentSample;
                
            string strSubject = string.Empty;
            string strSendFrom = string.Empty;
            StringBuilder sbRecipientsTo = new StringBuilder();
            StringBuilder sbRecipientsCc = new StringBuilder();
            StringBuilder sbLeft = new StringBuilder();
            // Tooltip details are built only when the parent mail has an entry ID; otherwise the
            // tooltip body stays empty.
            if(!string.IsNullOrEmpty(attachmentSample.parentRelatedEmail.EntryID))
            {                         
                strSubject = string.IsNullOrEmpty(attachmentSample.parentRelatedEmail.Subject) ? string.Empty : attachmentSample.parentRelatedEmail.Subject;
                if (attachmentSample.parentRelatedEmail.Recipents != null && attachmentSample.parentRelatedEmail.Recipents.Count > 0)
                {
                    foreach (Recipient exRecipient in attachmentSample.parentRelatedEmail.Recipents)
                    {
                        // Every recipient whose type is not To is grouped under Cc.
                        if (exRecipient.RpType == Recipient.RecipientTypes.To)
                        {
                            if (sbRecipientsTo.Length > 0)
                            {
                                // Later addresses are indented by the width of the title, so they
                                // line up under the first; AppendLine ends each address with a
                                // line break.
                                sbRecipientsTo.Append(" ".PadLeft(ProjectUtils.FromTitleName().Length, ' '));
                            }

                            sbRecipientsTo.AppendLine(exRecipient.EmailAddress);
                        }
                        else 
                        {
                            if (sbRecipientsCc.Length > 0)
                            {
                                sbRecipientsCc.Append(" ".PadLeft(ProjectUtils.CcTitleName().Length, ' '));//"Cc:".Length
                            }

                            sbRecipientsCc.AppendLine(exRecipient.EmailAddress);
                        }                        
                    }
                }
                strSubject = attachmentSample.parentRelatedEmail.Subject;
                strSendFrom = string.IsNullOrEmpty(attachmentSample.parentRelatedEmail.SendEmailAddress) ? string.Empty : attachmentSample.parentRelatedEmail.SendEmailAddress;

                try
                {                    
                    // Title lines are added only for groups that have content. The To and Cc
                    // builders already end in line breaks, so Append is enough for them.
                    if (!string.IsNullOrEmpty(strSendFrom))
                    {
                        sbLeft.AppendLine(ProjectUtils.FromTitleName() + strSendFrom);
                    }

                    if (sbRecipientsTo.Length > 0)
                    {
                        sbLeft.Append(ProjectUtils.ToTitleName() + sbRecipientsTo.ToString());
                    }
                    if (sbRecipientsCc.Length > 0)
                    {
                        sbLeft.Append(ProjectUtils.CcTitleName() + sbRecipientsCc.ToString());
                    }                    
                }
                catch { }
                // The size line and the creation time are added even if building the address lines
                // failed.
                sbLeft.AppendLine(ProjectUtils.AttachmentCountTitleName() + strAttachmentSize);
                sbLeft.Append(ProjectUtils.CreateTimeTitleName() + attachmentSample.FileCreatedTime.ToString());
            }
            
            superTooltipAttachmentWithLink.TooltipDuration = 3;            
            // The tooltip uses the file name as its header, the built text as its body and the
            // third image of imageList1.
            superTooltipAttachmentWithLink.SetSuperTooltip(node, new SuperTooltipInfo(attachmentSample.FileName, string.Empty, sbLeft.ToString(), null, imageList1.Images[2], eTooltipColor.Lemon, true, true, new System.Drawing.Size(250, 0)));

		    return node;		    
        }

        /// <summary>
        /// Opens the attachment using its parent mail's IDs plus the file's MD5 and name. If that
        /// throws, it falls back to opening the parent mail, and only a failure there is shown.
        /// </summary>
        private void openAttachment(Attachment attachment)
        {
            try
            {
                if (_rdoMailManager != null)
                {
                    _rdoMailManager.OpenAttachment(attachment.parentRelatedEmail.EntryID, attachment.parentRelatedEmail.StoreID, attachment.FileMD5, attachment.FileName);
                }                               
            }
            catch 
            {
                try
                {
                    string entryID = attachment.parentRelatedEmail.EntryID;
                    string storeID  = attachment.parentRelatedEmail.StoreID;
                    _rdoMailManager.OpenRdoMail(entryID, storeID);
                }
                catch (Exception ex)
                {
                    Errors.Show(ex);
                }
            }
        }

        /// <summary>
        /// Forwards the given attachments in one call; null or empty input does nothing.
        /// </summary>
        private void forwardAttachments(AttachmentCollection attachments) 
        {
            if (attachments == null || attachments.Count == 0)
                return;

            if (_rdoMailManager != null)
            {
                _rdoMailManager.FowareAttachments(attachments);
            }
        }

        private void saveAsAttachment(Attachment attachment)
        {
            if (_rdoMailManager != null)
            {
                _rdoMailManager.SaveAsAttachment(attachment.parentRelatedEmail, attachment.FileMD5, string.Empty);
            }            
        }

        /// <summary>
        /// Several attachments go to the bulk save. Exactly one goes through the single save with
        /// its parent mail and MD5, as in the overload above.
        /// </summary>
        private void saveAsAttachment(AttachmentCollection attachments)
        {
            try
            {
                if (attachments == null || attachments.Count == 0)
                {
                    return;
                }
                   
                if (attachments.Count > 1)
                {
                    if (_rdoMailManager != null)
                    {
                        _rdoMailManager.SaveAsAttachment(attachments);
                    }    
                }
                else
                {
                    if (_rdoMailManager != null)
                    {
                        _rdoMailManager.SaveAsAttachment(attachments[0].parentRelatedEmail, attachments[0].FileMD5, string.Empty);
                    }   
                }
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
            
        }

        private void openAttachmentEmail(Attachment attachment)
        {
            openEmail(attachment.parentRelatedEmail.EntryID, attachment.parentRelatedEmail.StoreID);
        }

        /// <summary>
        /// Records the current participant and search type as a history entry. Any entries after
        /// the current index are discarded first. For example, with entries A, B, C and index 1,
        /// RemoveRange(2, 1) drops C, the new entry D is appended and the index becomes 2.
        /// </summary>
        private void SaveRestorePoint()
        {
            RestorePoint restorePoint = new RestorePoint();
            restorePoint.Participant = _participant;
            restorePoint.SearchType = _searchType;

            _RestorePointQueue.RemoveRange(_RestorePointIndex + 1, _RestorePointQueue.Count - _RestorePointIndex - 1);
            _RestorePointQueue.Add(restorePoint);

            _RestorePointIndex++;

            SetRestorePointButtonEnabled();
        }

        /// <summary>
        /// Steps back one entry and reloads its search; does nothing when the index is 0 or below.
        /// </summary>
        private void BackRestorePoint()
        {
            if (_RestorePointIndex <= 0)
                return;

            _RestorePointIndex--;

            RestorePoint restorePoint = _RestorePointQueue[_RestorePointIndex];

            LoadData(restorePoint.Participant, restorePoint.SearchType);
        }

        /// <summary>
        /// Steps forward one entry and reloads its search; does nothing when already at the last
        /// entry.
        /// </summary>
        private void ForwardRestorePoint()
        {
            if (_RestorePointIndex >= _RestorePointQueue.Count - 1)
                return;

            _RestorePointIndex++;

            RestorePoint restorePoint = _RestorePointQueue[_RestorePointIndex];
            LoadData(restorePoint.Participant, restorePoint.SearchType);
        }

        /// <summary>
        /// Starts the email-and-participant load and the attachment load on two separate background
        /// workers, both using the same query.
        /// </summary>
        private void StartAsyncLoadData(QueryArgument args)
        {
            StartListEmailAndParticipantWork(args);
            StartListAttachmentWork(args);
        }

        private void StartListEmailAndParticipantWork(QueryArgument args)
        {
            _log.Info("startListEmailAndParticipant");

            // CancelAsync only sets a request. The old worker stops at its next
            // CancellationPending check, while the field is pointed at a new worker below.
            if (_bgWorker != null)
            {
                _log.Info("CancelListEmailAndParticipant");
                _bgWorker.CancelAsync();        
            }
            
            _log.Info("ClearRelatedEmailGridData");
            // The grids, attachment tree, preview and header labels are cleared before the worker
            // starts, so results from the previous query are not shown while the grids report
            // busy.
            relatedEmailGrid.ClearRelatedEmails();
            relatedEmailGrid.SetGridWorkBusyState(true);
            _log.Info("SetRelatedEmailGridBusyState");

            relatedParticipantGrid.ClearParticipants();
            relatedParticipantGrid.SetGridWorkBusyState(true);

            advTreeAttachments.Nodes.Clear();
            if (advTreeAttachments.SelectedNodes != null)
            {
                advTreeAttachments.SelectedNodes.Clear();
            }
            webBrowserEmailPreview.Navigate("about:blank");
            htmlBrowser.Rest(false);
            labelSubject.Text = string.Empty;
            labelSendOnTime.Text = string.Empty;
            labelSenderAddress.Text = string.Empty;

            _log.Info("StartRunWorkAsync");
            // A new worker is created for every query rather than reusing the old one, which may
            // still be running.
            _bgWorker = new BackgroundWorker();
            _bgWorker.WorkerSupportsCancellation = true;
            _bgWorker.DoWork += new DoWorkEventHandler(bgWorker_DoWork);
            _bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorker_RunWorkerCompleted);
            _bgWorker.RunWorkerAsync(args);

            _log.Info("EndListEmailAndParticipant");
        }

        private void StartListAttachmentWork(QueryArgument args)
        {
            // The attachment worker uses the same cancel-and-replace pattern.
            if (_bgWorkerAttachment != null)
            {
                _bgWorkerAttachment.CancelAsync();
            }

            relatedAttachmentGrid.ClearAttachments();
            relatedAttachmentGrid.SetGridWorkBusyState(true);

            _bgWorkerAttachment = new BackgroundWorker();
            _bgWorkerAttachment.WorkerSupportsCancellation = true;
            _bgWorkerAttachment.DoWork += new DoWorkEventHandler(bgWorkerAttachment_DoWork);
            _bgWorkerAttachment.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorkerAttachment_RunWorkerCompleted);
            _bgWorkerAttachment.RunWorkerAsync(args);
        }

        /// <summary>
        /// Runs on the worker thread. It searches the related emails, derives the participants from
        /// them and returns both in a QueryResult through e.Result to bgWorker_RunWorkerCompleted.
        /// Cancellation is checked before the search and again after it; a cancelled run leaves
        /// e.Result unset. Exceptions go to Errors.Show and also leave e.Result unset.
        /// </summary>
        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {                
                BackgroundWorker bgWorker = (BackgroundWorker)sender;

                if (bgWorker.CancellationPending || e.Cancel)
                    return;

                QueryArgument queryArgument = (QueryArgument)e.Argument;
                RelatedEmailCollection emails = SearchRelatedEmails(queryArgument.QueryType, queryArgument.QueryParticipant, true);

                // The participants are computed from the emails just found, so both lists describe
                // the same result set.
                ParticipantCollection participants = SearchRelatedParticipants(queryArgument.QueryType, emails);

                if (bgWorker.CancellationPending)
                    return;

                QueryResult result = new QueryResult();
                result.Emails = emails;
                result.Participants = participants;

                e.Result = result;
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }
    }
}
