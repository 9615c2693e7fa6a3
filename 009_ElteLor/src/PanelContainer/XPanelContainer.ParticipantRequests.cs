/*
 * Handles the conversation panel's user requests: deleting mail, opening, forwarding and saving
 * attachments, opening the current conversation or message, toggling search bars and zoom layouts,
 * and opening participant contacts. Mail-store actions go through _rdoMailComManager. When a
 * delete reports MAPI_E_NOT_FOUND, the matching local record is removed through
 * _conversationBusines.EmailBusines instead. The delete-by-address and delete-by-domain handlers
 * share one sequence: trial check, existence check, confirmation or address picker, progress form,
 * search, and then deleteRelatedEmails over the results. The deletion loops share the isCancelMove
 * field, check it before each delete, reset it to false afterwards, and call Application.DoEvents
 * between deletes.
 */
using System;
using GarneVo.Utils;
using GarneVo.Business;
using System.Windows.Forms;
using GarneVo.DataSource;
using GarneVo.DataOperator;
using GarneVo.ComLib;
using System.Collections.Generic;
using GarneVo.ControlsLib;
using DevComponents.Editors;
using ElteLor.PopupForm;
using GarneVo.Utils.Form;
using DevComponents.DotNetBar;
using System.Runtime.InteropServices.ComTypes;
using GarneVo.ControlsLib.ConversationBrowser;
using GarneVo.ControlsLib.GridControls;
using System.Runtime.Remoting.Contexts;
using ElteLor.ConversationController;

namespace ElteLor.PanelContainer
{
    internal partial class XPanelContainer : UserControl, IConversationView
    {
        /// <summary>
        /// Deletes each email in the collection from the mail store and returns how many deletes
        /// succeeded; a null collection returns 0 without changing the cursor. The count feeds the
        /// success message in the bulk-delete handlers. Example: with five emails, where the second
        /// throws MAPI_E_NOT_FOUND and the rest delete, the result is 4.
        /// </summary>
        private int deleteRelatedEmails(RelatedEmailCollection relatedEmails)
        {
            int result = 0;

            string entryId;
            string storeId;
            Exception exc;
            try
            {
                if (relatedEmails == null)
                    return result;

                // The wait cursor stays on for the whole loop. Both the normal path and the outer
                // error path restore the default cursor, and the bulk-delete callers also restore
                // it in their finally blocks.
                Cursor.Current = Cursors.WaitCursor;

                foreach (RelatedEmail email in relatedEmails)
                {
                    entryId = email.EntryID;
                    storeId = email.StoreID;

                    try
                    {
                        // Checked before each delete, so a cancel stops after the current email
                        // and returns the count reached so far. This early return skips the reset
                        // at the end of the method, and the calling handlers clear isCancelMove
                        // themselves afterwards.
                        if (isCancelMove)
                            return result;

                        _rdoMailComManager.DeleteMail(entryId, storeId);

                        // Incremented only after DeleteMail returns without throwing, so failed or
                        // already-missing emails are not counted.
                        result++;

                        // Pumps pending window messages between deletions so the progress form can
                        // repaint and a cancel request can be handled before the next isCancelMove
                        // check.
                        Application.DoEvents();
                    }
                    catch (Exception exp)
                    {
                        exc = exp;
                        // An email already missing from the store only has its local record
                        // removed by entry ID. Any other exception is swallowed, and the loop
                        // moves on to the next email.
                        if (exc.Message.Contains("MAPI_E_NOT_FOUND"))
                        {
                            _conversationBusines.EmailBusines.DeleteRelatedEmail(entryId);
                            continue;
                        }
                    }
                }

                Cursor.Current = Cursors.Default;
            }
            catch (Exception exc2)
            {
                // Reached only by failures outside the per-email try, such as enumerating the
                // collection; it restores the cursor and reports the error.
                exc = exc2;
                Cursor.Current = Cursors.Default;
                Errors.Show(exc);
            }
            isCancelMove = false;
            return result;
        }

        /// <summary>
        /// Overload taking entry ID to store ID pairs. It asks once with message020, then deletes
        /// each pair and refreshes the conversation after every successful delete. It does nothing
        /// when the dictionary is null or empty, when the answer is No, or when _rdoMailComManager
        /// is null.
        /// </summary>
        private void deleteRelatedEmails(Dictionary<string, string> emails)
        {
            if (emails == null || emails.Count == 0)
                return;

            DialogResult result = MessageBoxEx.Show(ResourceUtils.GetMessage("message020"), ResourceUtils.GetMessage("question"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.No)
            {
                return;
            }


            if (_rdoMailComManager != null)
            {
                foreach (string entryid in emails.Keys)
                {
                    try
                    {
                        // A cancel leaves the loop, so the reset below clears isCancelMove.
                        if (isCancelMove)
                            break;

                        _rdoMailComManager.DeleteMail(entryid, emails[entryid]);
                        Application.DoEvents();

                        // Runs after each single delete, so the displayed conversation follows
                        // every removal. The arguments are the panel's own _entryID and _storeID,
                        // not those of the deleted email.
                        RefreshConversation(RefreshConversationTypes.DeletedRelatedEmailType, _entryID, _storeID);
                    }
                    catch (Exception exc)
                    {
                        // On a store miss, the local record is looked up by entry ID and deleted
                        // through its own EntryID. Other exceptions are ignored, and the loop
                        // continues with the next key.
                        if (exc.Message.Contains("MAPI_E_NOT_FOUND"))
                        {
                            RelatedEmail relatedEmail = _conversationBusines.EmailBusines.GetRelatedEmail(entryid);
                            _conversationBusines.EmailBusines.DeleteRelatedEmail(relatedEmail.EntryID);

                            if (relatedEmail.EmailID != 0)
                                continue;
                        }
                    }
                }
                isCancelMove = false;

            }

        }

        /// <summary>
        /// Opens an attachment of the current conversation found by its MD5 hash, as raised by a
        /// click in the HTML view. The Equals check confirms that the found attachment's FileMD5
        /// matches before opening, and nothing happens when _conversationModel is null.
        /// </summary>
        private void openAttachemnt(string md5)
        {
            if (_conversationModel != null)
            {
                Attachment attachment = _conversationModel.CurrentConversation.Attachments.FindAttachmentWithMd5(md5);
                if (attachment.FileMD5.Equals(md5))
                {
                    openAttachment(attachment);
                }
            }
        }

        /// <summary>
        /// Asks the store to open the attachment using its parent email's entry and store IDs plus
        /// the MD5 and file name. If that throws, it falls back to opening the parent email itself,
        /// and only a failure of the fallback is shown to the user.
        /// </summary>
        private void openAttachment(Attachment attachment)
        {
            try
            {
                // With a null _rdoMailComManager nothing opens and the fallback does not run,
                // because no exception is thrown.
                if (_rdoMailComManager != null)
                {
                    _rdoMailComManager.OpenAttachment(attachment.parentRelatedEmail.EntryID, attachment.parentRelatedEmail.StoreID, attachment.FileMD5,
                        attachment.FileName);
                }
            }
            catch
            {
                try
                {
                    string entryID = attachment.parentRelatedEmail.EntryID;
                    string storeID = attachment.parentRelatedEmail.StoreID;
                    _rdoMailComManager.OpenRdoMail(entryID, storeID);
                }
                catch (Exception exc)
                {
                    Errors.Show(exc);
                }
            }
        }

        /// <summary>
        /// Hands the whole collection to the manager's forward call. Null or empty collections and
        /// a null manager do nothing, and errors are shown.
        /// </summary>
        private void forwardAttachments(AttachmentCollection attachments)
        {
            if (attachments == null || attachments.Count == 0)
                return;

            try
            {
                if (_rdoMailComManager != null)
                {
                    _rdoMailComManager.FowareAttachments(attachments);
                }
            }
            catch (Exception exc)
            {
                Errors.Show(exc);
            }
        }

        /// <summary>
        /// Saves the chosen attachments, picking the save call by how many there are; null or empty
        /// input returns at once, and any error is shown.
        /// </summary>
        private void saveAsAttachment(AttachmentCollection attachments)
        {
            try
            {
                if (attachments == null || attachments.Count == 0)
                    return;

                // Example: a two-item selection goes to the collection overload. A one-item
                // selection is saved through its parent email and MD5, with an empty string as the
                // third argument.
                if (attachments.Count > 1)
                {
                    if (_rdoMailComManager != null)
                    {
                        _rdoMailComManager.SaveAsAttachment(attachments);
                    }
                }
                else
                {
                    if (_rdoMailComManager != null)
                    {
                        _rdoMailComManager.SaveAsAttachment(attachments[0].parentRelatedEmail, attachments[0].FileMD5, string.Empty);
                    }
                }

            }
            catch (Exception exc)
            {
                Errors.Show(exc);
            }
        }

        /// <summary>
        /// Opens the item behind the current view, chosen by _displayWay. Conversation mode opens
        /// the whole conversation through _messageManager with the custom mode. Participant or
        /// related-email selections open the conversation's activity email. Normal modes open the
        /// email identified by _entryID and _storeID. Initialization and any unlisted value open
        /// nothing.
        /// </summary>
        private void openConversationMessage()
        {
            try
            {
                if (_displayWay == ViewDisplayWay.Initialization)
                    return;

                switch (_displayWay)
                {
                    case ViewDisplayWay.Conversation:
                        if (_conversationModel.CurrentConversation != null)
                        {
                            _messageManager.OpenConversationMessage(_conversationModel.CurrentConversation, _choosedCEMCustomMode);
                        }
                        break;
                    case ViewDisplayWay.ParticipantSelected:
                    case ViewDisplayWay.RelatedEmailsSelected:
                        _rdoMailComManager.OpenOutlookMail(_conversationModel.CurrentConversation.ActivitesRelatedEmail.EntryID,
                            _conversationModel.CurrentConversation.ActivitesRelatedEmail.StoreID);
                        break;
                    case ViewDisplayWay.Normal:
                    case ViewDisplayWay.CustomModeNormal:
                        _rdoMailComManager.OpenOutlookMail(_entryID, _storeID);
                        break;
                }

            }
            catch (Exception exc)
            {
                // Errors are always logged, but the dialog appears only when debug logging is
                // enabled, so a failed open normally shows no message.
                _log.Error(exc);
                if (_log.IsDebugEnabled)
                {
                    Errors.Show(exc);
                }

            }
        }

        #region event handle

        private void priorityQueueBar1_Load(object sender, EventArgs e)
        {

        }

        private void queueBar_QueueItemClick(object sender, EventQueueItemClickArgs e)
        {

        }

        /// <summary>
        /// If the product is not activated and the trial has expired, the trial-expiry screen opens
        /// instead. A nonzero static ActiveInstanceHandle marks an open manager, which is found in
        /// Application.OpenForms by the name "PriorityQueueManage" and given ActiveForm(1, "Auto
        /// Queue"). Otherwise a new form is built from the business objects, and its handle is
        /// stored before Show.
        /// </summary>
        private void btnShowVipQueues_Click(object sender, EventArgs e)
        {
            if (!this._isActived && this._isTrailExpire)
            {
                ProjectUtils.OpenTrailExpire();
                return;
            }
            else
            {
                PriorityQueueManage priorityQueueManage;

                if (PriorityQueueManage.ActiveInstanceHandle != IntPtr.Zero)
                {
                    priorityQueueManage = (PriorityQueueManage)Application.OpenForms["PriorityQueueManage"];
                    if (priorityQueueManage != null)
                    {
                        priorityQueueManage.ActiveForm(1, "Auto Queue");
                    }
                }
                else
                {
                    priorityQueueManage = new PriorityQueueManage(_rdoMailComManager, _CeMLibManager, _conversationBusines, _participantBusines, _priorityQueueBusiness, _queueStatusBusines, _queueBusines, _scoringRulesBusiness, 1);
                    // Storing the handle right after creation lets a later click find and reuse
                    // this window instead of building another.
                    PriorityQueueManage.ActiveInstanceHandle = priorityQueueManage.Handle;
                    priorityQueueManage.Show();

                }
            }

        }


        /// <summary>
        /// The button's Tag string picks the direction: "ZoomOut" expands the participant grid to
        /// full screen, and "ZoomIn" returns to the standard layout. Any other Tag does nothing.
        /// _panelDisplyModeChanging is true while switchXpanelDisplayWay runs and is cleared
        /// afterwards.
        /// </summary>
        private void btn_ParticipantZoomOut_Click(object sender, EventArgs e)
        {
            if (btnParticipantZoom.Tag.ToString().Equals("ZoomOut"))
            {
                _panelDisplyModeChanging = true;
                _xPanelDisplayWay = ViewXPanelDisplayWay.ParticipantFullScreen;
                switchXpanelDisplayWay(ViewXPanelDisplayWay.ParticipantFullScreen, Height);
                _panelDisplyModeChanging = false;
            }
            else if (btnParticipantZoom.Tag.ToString().Equals("ZoomIn"))
            {
                _panelDisplyModeChanging = true;
                _xPanelDisplayWay = ViewXPanelDisplayWay.Standard;
                switchXpanelDisplayWay(ViewXPanelDisplayWay.Standard, Height);
                _panelDisplyModeChanging = false;
            }
        }

        /// <summary>
        /// Same Tag-driven toggle as the participant zoom, for the related-email grid: "ZoomOut"
        /// selects RelatedEmailFullScreen and "ZoomIn" restores Standard.
        /// </summary>
        private void btn_RelatedEmailZoomOut_Click(object sender, EventArgs e)
        {
            if (btnRelatedEmailZoom.Tag.ToString().Equals("ZoomOut"))
            {
                _panelDisplyModeChanging = true;
                _xPanelDisplayWay = ViewXPanelDisplayWay.RelatedEmailFullScreen;
                switchXpanelDisplayWay(ViewXPanelDisplayWay.RelatedEmailFullScreen, Height);
                _panelDisplyModeChanging = false;
            }
            else if (btnRelatedEmailZoom.Tag.ToString().Equals("ZoomIn"))
            {
                _panelDisplyModeChanging = true;
                _xPanelDisplayWay = ViewXPanelDisplayWay.Standard;
                switchXpanelDisplayWay(ViewXPanelDisplayWay.Standard, Height);
                _panelDisplyModeChanging = false;
                if (_displayWay == ViewDisplayWay.Initialization)
                    return;
            }
        }

        /// <summary>
        /// Same Tag-driven toggle for the attachment grid: "ZoomOut" selects AttachmentFullScreen
        /// and "ZoomIn" restores Standard.
        /// </summary>
        private void btn_AttachmentZoomOut_Click(object sender, EventArgs e)
        {
            if (btnAttachmentZoom.Tag.ToString().Equals("ZoomOut"))
            {
                _xPanelDisplayWay = ViewXPanelDisplayWay.AttachmentFullScreen;
                switchXpanelDisplayWay(ViewXPanelDisplayWay.AttachmentFullScreen, Height);
                _panelDisplyModeChanging = false;
            }
            else if (btnAttachmentZoom.Tag.ToString().Equals("ZoomIn"))
            {
                _panelDisplyModeChanging = true;
                _xPanelDisplayWay = ViewXPanelDisplayWay.Standard;
                _panelDisplyModeChanging = false;

                switchXpanelDisplayWay(ViewXPanelDisplayWay.Standard, Height);
                if (_displayWay == ViewDisplayWay.Initialization)
                    return;
            }
        }

        private void btnReplyItemZoom_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Each search button toggles one viewer's or grid's search tool bar, so a second click
        /// hides what the first showed.
        /// </summary>
        private void btnSearchContentTxt_Click(object sender, EventArgs e)
        {
            conversationText.SearchToolsBarVisible = !conversationText.SearchToolsBarVisible;
        }

        /// <summary>
        /// The bar toggled depends on the active content mode: the HTML viewer's in Html mode and
        /// the text viewer's in Text mode. Any other mode does nothing.
        /// </summary>
        private void btnSearchContentHtml_Click(object sender, EventArgs e)
        {
            switch (_contentContentDisplayWay)
            {
                case ViewContentDisplayWay.Html:
                    conversationHtml.SearchToolsBarVisible = !conversationHtml.SearchToolsBarVisible;
                    break;
                case ViewContentDisplayWay.Text:
                    conversationText.SearchToolsBarVisible = !conversationText.SearchToolsBarVisible;
                    break;
            }
        }

        private void btnQueryAttachments_Click(object sender, EventArgs e)
        {
            advTreeGridAttachment.SearchToolsBarVisible = !advTreeGridAttachment.SearchToolsBarVisible;
        }

        private void btnQueryParticipants_Click(object sender, EventArgs e)
        {
            advTreeGridParticipant.SearchToolsBarVisible = !advTreeGridParticipant.SearchToolsBarVisible;
        }

        private void btnQueryRelatedEmail_Click(object sender, EventArgs e)
        {
            advTreeGridRelatedEmail.SearchToolsBarVisible = !advTreeGridRelatedEmail.SearchToolsBarVisible;
        }

        private void btnQueryReplyItems_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Requests from the text viewer go through openConversationMessage, so the item opened
        /// follows the current _displayWay.
        /// </summary>
        void conversationText_RequestOpenConversation(object sender)
        {
            openConversationMessage();
        }

        /// <summary>
        /// After a Yes to message021, it tries to delete every related email of the current
        /// conversation from the store. A MAPI_E_NOT_FOUND error skips that email, and other
        /// per-email errors are also passed over. Only errors raised outside the inner try reach
        /// Errors.Show. This loop removes no local records and has no cancel check.
        /// </summary>
        void conversationText_RequestDelConversation(object sender)
        {
            DialogResult result = MessageBoxEx.Show(ResourceUtils.GetMessage("message021"), ResourceUtils.GetMessage("question"),
                      MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                string entryId;
                string storeId;

                Exception exc;

                try
                {
                    foreach (RelatedEmail email in _conversationModel.CurrentConversation.RelatedEmails)
                    {
                        entryId = email.EntryID;
                        storeId = email.StoreID;

                        try
                        {
                            _rdoMailComManager.DeleteMail(entryId, storeId);
                        }
                        catch (Exception exp)
                        {
                            exc = exp;
                            if (exc.Message.Contains("MAPI_E_NOT_FOUND"))
                            {
                                continue;
                            }

                        }
                    }
                }
                catch (Exception exc2)
                {
                    exc = exc2;
                    Errors.Show(exc);
                }
            }
        }


        /// <summary>
        /// A subject click in the HTML view opens the referenced email by its entry and store IDs.
        /// </summary>
        void conversationHtml_AemSubjectClick(object sender, AemSubjectClickEventArgs e)
        {
            openRelatedEmailWithOutlook(e.EntryID, e.StoreID);
        }

        /// <summary>
        /// An attachment click carries only the MD5, which openAttachemnt resolves against the
        /// current conversation.
        /// </summary>
        void conversationHtml_AttachmentClick(object sender, AttachmentClickEventArgs e)
        {
            openAttachemnt(e.Md5);
        }


        private void advTreeGridReplyItems_RelatedEmailRowDoubleClick(object sender, DoubleClickRelatedEmailGridRowEventArgs e)
        {

        }

        /// <summary>
        /// A single click on a reply row shows that related email through viewRelatedEmail.
        /// </summary>
        void advTreeGridReplyItems_RelatedEmailRowSingleClick(object sender, SingleClickRelatedEmailGridRowEventArgs e)
        {
            viewRelatedEmail(e.EntryID, e.StoreID);
        }

        /// <summary>
        /// Only the first participant in the request is passed to AddParticipantToBlocked.
        /// </summary>
        private void advTreeGridParticipant_RequestAddBlacklist(object sender, RequestAddBlacklistArgs e)
        {
            _outLookContactManager.AddParticipantToBlocked(e.Participants[0]);
        }

        private void advTreeGridParticipant_RequestRemoveBlacklist(object sender, RequestRemoveBlacklistArgs e)
        {

        }

        /// <summary>
        /// Checks menuHtmlMode when the content is not already in Html mode, then fills the HTML
        /// view with e.AemIndex as a string.
        /// </summary>
        private void advTreeGridParticipant_GotoAEMClick(object sender, ClickGotoAemEventArgs e)
        {
            if (!(_contentContentDisplayWay == ViewContentDisplayWay.Html))
            {
                menuHtmlMode.Checked = true;
            }
            fillConversationHtml(e.AemIndex.ToString());
        }

        private void advTreeGridParticipant_RequestLatesEmailInConversation(
                object sender,
                RequestLatesEmailInConversationEventArgs e)
        {
            // A null or empty entry ID ends the request. Otherwise the email is looked up in the
            // current conversation so its store ID can be passed along with the entry ID.
            if (string.IsNullOrEmpty(e.EntryID))
                return;
            RelatedEmail email = _conversationModel.CurrentConversation.RelatedEmails.FindRelatedEmailWithEntryID(e.EntryID);
            viewRelatedEmail(email.EntryID, email.StoreID);
        }


        /// <summary>
        /// Returns when the participant has neither a name nor any email address. Otherwise it
        /// opens the matching contact item from the name, emails and telephones, and shows any
        /// error.
        /// </summary>
        private void advTreeGridParticipant_RequestViewProfile(object sender, RequestViewProfileEventArgs e)
        {
            if (
                string.IsNullOrEmpty(e.Participant.Name) &&
                (e.Participant.Emails == null || e.Participant.Emails.Count == 0)
                )
                return;

            try
            {
                _outLookContactManager.OpenCurrentStoreContactItem(e.Participant.Name, e.Participant.Emails, e.Participant.Telephones);
            }
            catch (Exception exc)
            {
                Errors.Show(exc);
            }
        }

        /// <summary>
        /// A participant double-click uses the same check and the same contact call as the
        /// view-profile request.
        /// </summary>
        private void advTreeGridParticipant_ParticipantDoubleClick(object sender, DoubleClickParticipantEventArgs e)
        {
            if (string.IsNullOrEmpty(e.Participant.Name)
                && (e.Participant.Emails == null || e.Participant.Emails.Count == 0))
                return;

            try
            {
                _outLookContactManager.OpenCurrentStoreContactItem(e.Participant.Name, e.Participant.Emails,
                    e.Participant.Telephones);
            }
            catch (Exception exc)
            {
                Errors.Show(exc);
            }

        }

        /// <summary>
        /// Builds a send address from the selected participants and the current conversation and,
        /// when one is found, opens a new mail to it. When none is found, all the participants'
        /// addresses are collected and narrowed to those that isAddressInCurrentCovnersation finds
        /// in the current conversation.
        /// </summary>
        private void advTreeGridParticipant_RequestSendEmai(object sender, RequestSendEmailEventArgs e)
        {

            try
            {
                if (e.Participants == null)
                {
                    return;
                }

                string sendAddress = _messageManager.GetFowaredOrSendEmailAddress(e.Participants, _conversationModel.CurrentConversation);
                if (!string.IsNullOrEmpty(sendAddress))
                {
                    _rdoMailComManager.SendOutlookMail(sendAddress);
                }
                else
                {
                    ParticipantEmailAddressCollection array = new ParticipantEmailAddressCollection();
                    foreach (Participant participant in e.Participants)
                    {
                        foreach (ParticipantEmailAddress address in participant.Emails)
                        {
                            array.AddSample(address);
                        }
                    }

                    ParticipantEmailAddressCollection choosedArray = new ParticipantEmailAddressCollection();
                    foreach (ParticipantEmailAddress address in array)
                    {
                        if (isAddressInCurrentCovnersation(address.Address))
                            choosedArray.AddSample(address);
                    }
                }
            }
            catch (Exception exc)
            {
                Errors.Show(exc);
            }
        }

        /// <summary>
        /// Bulk delete of the emails linked to one participant's addresses. The steps run in order:
        /// trial check, quick existence check, confirmation for one address or an address picker
        /// for several, then the progress form, the full search and deleteRelatedEmails. The count
        /// is reported only when above zero. isCancelMove is reset after the outer try.
        /// </summary>
        private void advTreeGridParticipant_RequestDeleteEmailsWithAddress(
                object sender, RequestDeleteEmailsWithAddressEventArgs e)
        {
            try
            {
                if (!_isActived && _isTrailExpire)
                {
                    ProjectUtils.OpenTrailExpire();
                    return;
                }

                // The existence check runs before any dialog, so message032 tells the user at once
                // when there is nothing to delete.
                bool isExistRelatedEmails = _searchEmailBusines.IsExistRelatedEmailsWithParticipant(e.Participant, true);

                if (!isExistRelatedEmails)
                {
                    MessageBoxEx.Show(ResourceUtils.GetMessage("message032"), ResourceUtils.GetMessage("prompt"),
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                Participant newParticipant = e.Participant;

                // With exactly one address, the user confirms message029 formatted with the
                // participant's name. With several, SelectItems lets the user choose addresses,
                // with false as its second argument. With zero addresses, both steps are skipped
                // and the search runs directly.
                if (e.Participant.Emails.Count == 1)
                {
                    string msg = ResourceUtils.GetMessage("message029");
                    msg = string.Format(msg, e.Participant.Name);
                    DialogResult mResult = MessageBoxEx.Show(msg,
                        ResourceUtils.GetMessage("question"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (mResult == DialogResult.No)
                        return;
                }
                else if (e.Participant.Emails.Count > 1)
                {
                    ParticipantEmailAddressCollection newEmails;
                    SelectItems si = new SelectItems();
                    if (si.ShowDialog(e.Participant, false, out newEmails) != DialogResult.OK)
                    {
                        return;
                    }
                    newParticipant.Emails = newEmails;
                }

                int count = 0;
                frmPrepareDataProgressbar frmProgressbar = null;
                try
                {
                    Cursor.Current = Cursors.WaitCursor;



                    string message = ResourceUtils.GetMessage("Message_Progressbar_Text_Delete");
                    frmProgressbar = new frmPrepareDataProgressbar(message);
                    // The cancel event is wired to frmProgressbar_RequestCancel before Show, and
                    // DoEvents lets the form paint before the search runs on this thread.
                    frmProgressbar.RequestCancel += new delegateRequestCancel(frmProgressbar_RequestCancel);
                    frmProgressbar.Show();

                    Application.DoEvents();

                    bool isMoreThanMax = false;
                    // The search runs on the possibly narrowed address list, so an empty result is
                    // still handled below even after the existence check passed.
                    RelatedEmailCollection relatedEmails = _searchEmailBusines.SearchRelatedEmailsWithParticipant(newParticipant, true, out isMoreThanMax);

                    if (relatedEmails == null || relatedEmails.Count == 0)
                    {
                        // On an empty result, the progress form is closed first and message032 is
                        // shown afterwards.
                        frmProgressbar.Close();
                        Application.DoEvents();

                        string tmpMsg = ResourceUtils.GetMessage("message032");
                        MessageBoxEx.Show(tmpMsg, ResourceUtils.GetMessage("prompt"),
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    count = deleteRelatedEmails(relatedEmails);
                }
                finally
                {
                    // Each cleanup step has its own empty catch, so a failure restoring the cursor
                    // cannot stop the form from closing, and neither step can replace an exception
                    // already in flight.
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
                }

                // Example: if deleteRelatedEmails returns 12, Message_Delete_Emails_Success is
                // formatted with "12"; a count of 0 shows no message.
                if (count > 0)
                {
                    string tmpMsg = string.Format(ResourceUtils.GetMessage("Message_Delete_Emails_Success"), count.ToString());

                    MessageBoxEx.Show(tmpMsg, ResourceUtils.GetMessage("prompt"),
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception exc)
            {

                Errors.Show(exc);
            }
            isCancelMove = false;

        }

        /// <summary>
        /// Same flow as the delete-by-address handler, but keyed on the participant's company
        /// domain. The existence check and the search use the company variants, and the picker is
        /// opened with true. One extra step refuses the request when
        /// HaveOnlyPublicDomainInParticipant reports only public domains.
        /// </summary>
        private void advTreeGridParticipant_RequestDeleteEmailsWithDomain(
                object sender, RequestDeleteEmailsWithDomainEventArgs e)
        {
            try
            {
                if (!_isActived && _isTrailExpire)
                {
                    ProjectUtils.OpenTrailExpire();
                    return;
                }

                bool isExistRelatedEmails = _searchEmailBusines.IsExistRelatedEmailsWithParticipantCompany(e.Participant, true);

                if (!isExistRelatedEmails)
                {
                    MessageBoxEx.Show(ResourceUtils.GetMessage("message032"), ResourceUtils.GetMessage("prompt"),
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                if (HaveOnlyPublicDomainInParticipant(e.Participant.Emails))
                {
                    // The text is built by replacing "{0}" rather than with string.Format, and the
                    // public domain list has its semicolons turned into commas. Example: "a;b" is
                    // shown as "a,b".
                    string tmpMsg = ResourceUtils.GetMessage("SelectItems_Delete_Emails").Replace("{0}", ProjectUtils.GetPublicDomain().Replace(";", ","));
                    MessageBoxEx.Show(tmpMsg, ResourceUtils.GetMessage("prompt"),
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }


                Participant newParticipant = e.Participant;

                if (e.Participant.Emails.Count == 1)
                {
                    string msg = ResourceUtils.GetMessage("message030");
                    // With one address, the confirmation names that address's domain, taken by
                    // GetEmailAddressDomain from the first email.
                    msg = string.Format(msg, ProjectUtils.GetEmailAddressDomain(e.Participant.Emails[0].Address));
                    DialogResult mResult = MessageBoxEx.Show(msg,
                        ResourceUtils.GetMessage("question"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (mResult == DialogResult.No)
                        return;
                }
                else if (e.Participant.Emails.Count > 1)
                {
                    ParticipantEmailAddressCollection newEmails;
                    SelectItems si = new SelectItems();
                    if (si.ShowDialog(e.Participant, true, out newEmails) != DialogResult.OK)
                    {
                        return;
                    }
                    newParticipant.Emails = newEmails;
                }

                int count = 0;
                frmPrepareDataProgressbar frmProgressbar = null;
                try
                {
                    Cursor.Current = Cursors.WaitCursor;



                    string message = ResourceUtils.GetMessage("Message_Progressbar_Text_Delete");
                    frmProgressbar = new frmPrepareDataProgressbar(message);
                    frmProgressbar.RequestCancel += new delegateRequestCancel(frmProgressbar_RequestCancel);
                    frmProgressbar.Show();

                    Application.DoEvents();

                    bool isMoreThanMax = false;
                    // The company search uses the possibly narrowed address list from the picker,
                    // and its empty result is handled the same way as in the address handler.
                    RelatedEmailCollection relatedEmails = _searchEmailBusines.SearchRelatedEmailsWithParticipantCompany(newParticipant, true, out isMoreThanMax);

                    if (relatedEmails == null || relatedEmails.Count == 0)
                    {
                        frmProgressbar.Close();
                        Application.DoEvents();
                        string tmpMsg = ResourceUtils.GetMessage("message032");
                        MessageBoxEx.Show(tmpMsg, ResourceUtils.GetMessage("prompt"),
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    count = deleteRelatedEmails(relatedEmails);
                }
                finally
                {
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
                }

                if (count > 0)
                {
                    string tmpMsg = string.Format(ResourceUtils.GetMessage("Message_Delete_Emails_Success"), count.ToString());

                    MessageBoxEx.Show(tmpMsg, ResourceUtils.GetMessage("prompt"),
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception exc)
            {

                Errors.Show(exc);
            }
            isCancelMove = false;
        }
        #endregion

    }
}
