/*
 * Runs the contact-network window's searches for emails, attachments and participants linked to
 * one participant or to all mail, and shows the results in three grids. The _searchType and
 * _participant fields decide the search. LoadData sets them, and the window title, tab captions
 * and reload paths read them later. The attachment search runs on a BackgroundWorker whose DoWork
 * wraps its result in a QueryResult. Completion handlers then fill the grids, and in every case
 * they clear the busy state and re-evaluate the toolbars. The search methods map each SearchTypes
 * value to a matching business call and add a received-time filter when _currentDays is positive,
 * and the form can also move or copy every matching email to a folder the user picks.
 */
using System;
using System.Collections.Generic;

using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;

using DevComponents.DotNetBar;
using DevComponents.Editors;
using DevComponents.AdvTree;

using CeMLib;
using Redemption;
using Extensibility;

using GarneVo;
using GarneVo.Utils;
using GarneVo.ComLib;
using GarneVo.Business;
using GarneVo.DataSource;

using ElteLor.ConversationController;

using GarneVo.DataOperator;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace ElteLor.PopupForm
{
    /// <summary>
    /// Show Contact Network
    /// </summary>
    public partial class ContactNetwork : Office2007Form, IConversationView
    {
        /// <summary>
        /// Runs on the worker thread: it reads the QueryArgument passed as e.Argument, searches
        /// attachments for its type and participant, and stores them in a new QueryResult as
        /// e.Result. If the method returns early or catches an exception, e.Result stays null, and
        /// the completed handler's null check then treats the run as having nothing to display.
        /// </summary>
        private void bgWorkerAttachment_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                BackgroundWorker bgWorker = (BackgroundWorker)sender;
                if (bgWorker.CancellationPending || e.Cancel)
                {
                    return;
                }
                // The cast throws if the worker was started with anything other than a
                // QueryArgument, and the catch below reports that error.
                QueryArgument queryArgument = (QueryArgument)e.Argument;
                AttachmentCollection attachments = SearchRelatedAttachments(queryArgument.QueryType, queryArgument.QueryParticipant);
                // Cancellation is checked a second time after the search, so a cancel requested
                // while the search ran drops the result instead of passing it on.
                if (bgWorker.CancellationPending || e.Cancel)
                {
                    return;
                }
                QueryResult qResult = new QueryResult();
                qResult.Attachments = attachments;
                e.Result = qResult;
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        /// <summary>
        /// Thread Work Completed
        /// </summary>
        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Handles completion of the worker whose result carries participants and emails, and
            // shows participants before emails. A cancelled run returns at once, but the finally
            // block still runs, so both grids leave the busy state and the email toolbar is
            // re-evaluated on every path.
            try
            {
                if (e.Cancelled)
                {
                    return;
                }
                _log.Info("EndRunWorkAsync");
                // The type check also rejects a null result, so a worker that returned early or
                // failed leaves the grids as they were.
                if (e.Result != null && e.Result is QueryResult)
                {
                    _log.Info("StartDisplayEmailList");
                    QueryResult qResult = (QueryResult)e.Result;
                    DisplayParticipantList(qResult);
                    DisplayEmailList(qResult);
                    _log.Info("EndDisplayEmailList");
                }
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
            finally
            {
                // Each cleanup step has its own empty catch, so a failure in one grid does not
                // stop the other grid or the toolbar from being reset.
                try
                {
                    relatedEmailGrid.SetGridWorkBusyState(false);
                    relatedEmailGrid.Refresh();
                }
                catch
                {
                }

                try
                {
                    relatedParticipantGrid.SetGridWorkBusyState(false);
                    relatedParticipantGrid.Refresh();
                }
                catch
                {
                }

                try
                {
                    // The email toolbar is enabled or disabled by whether the email grid has a
                    // current node after loading.
                    SetEmailToolBarEnabled();
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Follows the same pattern for the attachment worker: a QueryResult from a run that was
        /// not cancelled is displayed, and the finally block always clears the attachment grid's
        /// busy state and recomputes the attachment toolbar.
        /// </summary>
        private void bgWorkerAttachment_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (e.Cancelled)
                {
                    return;
                }
                if (e.Result != null && e.Result is QueryResult)
                {
                    QueryResult qResult = (QueryResult)e.Result;
                    DisplayAttachmentList(qResult);
                }
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
            finally
            {
                try
                {
                    relatedAttachmentGrid.SetGridWorkBusyState(false);
                    relatedAttachmentGrid.Refresh();
                }
                catch
                {
                }
                try
                {
                    SetAttachmentToolBarEnabled();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Get EmailList by different search type
        /// </summary>
        private RelatedEmailCollection SearchRelatedEmails(SearchTypes searchType, Participant participant,bool isFilterDate)
        {
            // Both search helpers always search received and sent mail.
            bool isSearchReceivedSentEmail = true;
            bool isSearchDeletedEmail = false;
            RelatedEmailCollection emails = null;
            // Without date filtering the business calls get an empty condition list.
            // MoveOrCopyEmailList passes false, so it acts on every matching email whatever the
            // day range.
            List<SearchBusiness.FilterCondition> filterConditions = new List<SearchBusiness.FilterCondition>();
            if (isFilterDate)
            {
                filterConditions = MakeFilterConditions();
            }
            // FromPerson and ToPerson search by the participant, FromOrganization and
            // ToOrganization by the participant's company, and ShowAll takes only the filter
            // conditions. Any value not listed here leaves the result null.
            switch (searchType)
            {
                case SearchTypes.FromPerson:
                    emails = _searchEmailBusines.SearchRelatedEmailsWithParticipant(participant, isSearchReceivedSentEmail, filterConditions, out isSearchDeletedEmail);
                    break;
                case SearchTypes.FromOrganization:
                    emails = _searchEmailBusines.SearchRelatedEmailsWithParticipantCompany(participant, isSearchReceivedSentEmail, filterConditions, out isSearchDeletedEmail);
                    break;
                case SearchTypes.ToPerson:
                    emails = _searchEmailBusines.SearchRelatedEmailsWithToParticipant(participant, isSearchReceivedSentEmail, filterConditions, out isSearchDeletedEmail);
                    break;
                case SearchTypes.ToOrganization:
                    emails = _searchEmailBusines.SearchRelatedEmailsWithToParticipantCompany(participant, isSearchReceivedSentEmail, filterConditions, out isSearchDeletedEmail);
                    break;
                case SearchTypes.ShowAll:
                    emails = _searchEmailBusines.SearchAllRelatedEmails(filterConditions);
                    break;
            }
            return emails;
        }

        /// <summary>
        /// Builds the date filter from _currentDays. A positive count yields exactly one
        /// ReceivedTime condition, and zero or a negative count yields an empty list, so no date
        /// condition is passed on.
        /// </summary>
        private List<SearchBusiness.FilterCondition> MakeFilterConditions()
        {
            _log.Info("StartMakeFilterConditions");
            List<SearchBusiness.FilterCondition> conditions = new List<SearchBusiness.FilterCondition>();
            _log.Info("_currentDays- " + this._currentDays.ToString());
            if (_currentDays > 0)
            {
                SearchBusiness.FilterCondition fc = new SearchBusiness.FilterCondition();
                // With _currentDays = 30 this adds one condition, ReceivedTime >= 30 days ago
                // (SearchBusiness turns the day count into a time).
                fc = new SearchBusiness.FilterCondition(SearchBusiness.ConditionName.ReceivedTime, SearchBusiness.ConditionOperator.GreaterThanEquel, _currentDays);
                conditions.Add(fc);
            }
            _log.Info("EndMakeFilterConditions");
            return conditions;
        }

        /// <summary>
        /// Search Related Attachments
        /// </summary>
        private AttachmentCollection SearchRelatedAttachments(SearchTypes searchType, Participant participant)
        {
            bool isSearchReceivedSentEmail = true;
            bool isSearchDeletedEmail = false;
            AttachmentCollection attachments = null;
            // Unlike SearchRelatedEmails, the attachment search always applies
            // MakeFilterConditions, so the _currentDays range limits attachments whenever it is
            // positive.
            List<SearchBusiness.FilterCondition> filterConditions = MakeFilterConditions();
            // Each search type maps to the attachment call for the same scope as in
            // SearchRelatedEmails. An unlisted type returns null, which DisplayAttachmentList
            // skips through its null check.
            switch (searchType)
            {
                case SearchTypes.FromPerson:
                    attachments = _searchAttachmentBusines.SearchAttachmentsWithParticipant
                        (participant, isSearchReceivedSentEmail, filterConditions, out isSearchDeletedEmail);
                    break;
                case SearchTypes.FromOrganization:
                    attachments = _searchAttachmentBusines.SearchAttachmentsWithParticipantCompany
                        (participant, isSearchReceivedSentEmail, filterConditions, out isSearchDeletedEmail);
                    break;
                case SearchTypes.ToPerson:
                    attachments = _searchAttachmentBusines.SearchAttachmentsWithToParticipant
                        (participant, isSearchReceivedSentEmail, filterConditions, out isSearchDeletedEmail);
                    break;
                case SearchTypes.ToOrganization:
                    attachments = _searchAttachmentBusines.SearchAttachmentsWithToParticipantCompany
                        (participant, isSearchReceivedSentEmail, filterConditions, out isSearchDeletedEmail);
                    break;
                case SearchTypes.ShowAll:
                    attachments = _searchAttachmentBusines.SearchAllAttachments(filterConditions);
                    break;
            }
            return attachments;
        }

        /// <summary>
        /// Search Related Participants
        /// </summary>
        private ParticipantCollection SearchRelatedParticipants(SearchTypes searchType, RelatedEmailCollection emails)
        {
            // The participant list is derived through _CeMLibManager from an email collection that
            // has already been found.
            ParticipantCollection participants = null;
            participants = this._CeMLibManager.SearchParticipantsByEmails(emails);
            return participants;
        }

        #region Display Methods

        /// <summary>
        /// Fills the email grid from a QueryResult. The grid is cleared and its filter conditions
        /// are reset before loading. When rows exist, the count is added to the tab caption and the
        /// first row is selected.
        /// </summary>
        private void DisplayEmailList(QueryResult result)
        {
            try
            {                
                relatedEmailGrid.ClearRelatedEmails();
                relatedEmailGrid.RestFilterConditions();
                if (result.Emails != null)
                {                    
                    relatedEmailGrid.RealRelatedEmails = result.Emails;
                    relatedEmailGrid.LoadRelatedEmails();
                    if (relatedEmailGrid.Nodes != null && relatedEmailGrid.Nodes.Count > 0)
                    {
                        // The count is appended to the current caption, so this depends on
                        // SetFormWhenSearchChanged having reset the caption in LoadData. For
                        // example, with 12 nodes a caption T becomes T (12).
                        tabItemEmail.Text = tabItemEmail.Text + " (" + relatedEmailGrid.Nodes.Count + ")";
                        relatedEmailGrid.SelectNode(relatedEmailGrid.Nodes[0], true);
                    }
                }
            }
            finally 
            {
                // The busy state is cleared here as well as in the completed handler, so the grid
                // is usable even if loading throws. The exception itself still reaches the caller
                // once this finally block has run.
                try
                {
                    relatedEmailGrid.SetGridWorkBusyState(false);
                    relatedEmailGrid.Refresh();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Applies the same steps as DisplayEmailList to the participant grid, using
        /// result.Participants and the participant tab caption.
        /// </summary>
        private void DisplayParticipantList(QueryResult result)
        {
            try
            {
                
                relatedParticipantGrid.ClearParticipants();
                relatedParticipantGrid.RestFilterConditions();
                if (result.Participants != null)
                {
                    relatedParticipantGrid.RealParticipants = result.Participants;
                    relatedParticipantGrid.LoadParticipants();
                    if (relatedParticipantGrid.Nodes != null && relatedParticipantGrid.Nodes.Count > 0)
                    {
                        // As with the email tab, the count is appended to the existing caption,
                        // which SetFormWhenSearchChanged resets to the plain participant text.
                        tabItemParticipant.Text = tabItemParticipant.Text + " (" + relatedParticipantGrid.Nodes.Count + ")";
                        relatedParticipantGrid.SelectNode(relatedParticipantGrid.Nodes[0], true);
                    }
                }
            }
            finally
            { 
                try
                {
                    relatedParticipantGrid.SetGridWorkBusyState(false);
                    relatedParticipantGrid.Refresh();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// This is the attachment counterpart of DisplayEmailList. Instead of appending to the
        /// caption, it rebuilds it with SetAttachmentTabText after loading.
        /// </summary>
        private void DisplayAttachmentList(QueryResult result)
        {
            try
            {

                 
                relatedAttachmentGrid.ClearAttachments();
                relatedAttachmentGrid.RestFilterConditions();
                if (result.Attachments != null)
                {
                    relatedAttachmentGrid.RealAttachments = result.Attachments;
                    relatedAttachmentGrid.LoadAttachments();
                    if (relatedAttachmentGrid.Nodes != null && relatedAttachmentGrid.Nodes.Count > 0)
                    {
                        relatedAttachmentGrid.SelectNode(relatedAttachmentGrid.Nodes[0], true);
                    }
                    // This is called after LoadAttachments so that Nodes.Count reflects the new
                    // list. It runs only when Attachments is not null, so a null result keeps the
                    // caption that SetFormWhenSearchChanged set.
                    SetAttachmentTabText();
                }
            }
            finally
            {
                try
                {
                    relatedAttachmentGrid.SetGridWorkBusyState(false);
                    relatedAttachmentGrid.Refresh();
                }
                catch
                {
                }
            }
        }


        #endregion

        /// <summary>
        /// Marks which conversation view is active. Every submenu of btnViewConversation is
        /// unchecked first; then Largel checks btnStarterEmailOrSubject, Medium checks
        /// btnSubjectLine and Small checks btnStarterEmail. Any other value leaves all of them
        /// unchecked.
        /// </summary>
        private void SetRightPanelPopOutConversationMenuStatus(ViewConversationRelatedEmailWay way)
        {
            ClearRightPanelMenusCheckedStauts();
            if (way == ViewConversationRelatedEmailWay.Largel)
            {
                this.btnStarterEmailOrSubject.Checked = true;
            }
            else if(way == ViewConversationRelatedEmailWay.Medium)
            {
                this.btnSubjectLine.Checked = true;
            }
            else if (way == ViewConversationRelatedEmailWay.Small)
            {
                this.btnStarterEmail.Checked = true;
            }
        }

        /// <summary>
        /// The foreach casts each sub item to ButtonItem, so a sub item of any other type would
        /// throw an InvalidCastException.
        /// </summary>
        private void ClearRightPanelMenusCheckedStauts()
        {
            foreach(ButtonItem menuItem in this.btnViewConversation.SubItems)
            {
                menuItem.Checked = false;
            }
        }

        /// <summary>
        /// Starts a full reload for the current _searchType and _participant. The form text, tabs
        /// and grid types are set synchronously first, and then a QueryArgument with the same two
        /// values goes to StartAsyncLoadData. The captions and the query are therefore built from
        /// the same field values in one call.
        /// </summary>
        private void LoadData()
        {
            SetFormWhenSearchChanged();
            QueryArgument queryArgument = new QueryArgument();
            queryArgument.QueryType = _searchType;
            queryArgument.QueryParticipant = _participant;
            StartAsyncLoadData(queryArgument);
        }

        /// <summary>
        /// Load Thread Data
        /// </summary>
        private void LoadData(Participant participant, SearchTypes searchType)
        {
            // Both fields are assigned before LoadData, because SetFormWhenSearchChanged reads
            // them to build the title and captions.
            _participant = participant;
            _searchType = searchType;
            LoadData();
        }
        /// <summary>
        /// Load Thread Data
        /// </summary>
        private void LoadData(SearchTypes searchType)
        {
            // Keeps the current _participant and changes only the scope, for example switching
            // from FromPerson to ToOrganization for the same person.
            _searchType = searchType;
            LoadData();
        }

        /// <summary>
        /// Set Email List Select Node
        /// </summary>
        private void SetEmailListSelectNode()
        {
            // If the email grid still has a current node, that node is selected again and nothing
            // else changes. Otherwise the preview is emptied: the attachment tree and its
            // selection are cleared, the browser shows about:blank, the subject, time and sender
            // labels are blanked, and an empty collection is passed to MarkActiveParticipants.
            if (this.relatedEmailGrid.Nodes != null && this.relatedEmailGrid.Nodes.Count > 0)
            {
                if (this.relatedEmailGrid.CurrentRelatedEmailNode != null)
                {
                    relatedEmailGrid.SelectNode(relatedEmailGrid.CurrentRelatedEmailNode, true);
                    return;
                }
            }
            this.advTreeAttachments.Nodes.Clear();
            if(this.advTreeAttachments.SelectedNodes != null)
            {
                this.advTreeAttachments.SelectedNodes.Clear();
            }
            
            webBrowserEmailPreview.Navigate("about:blank");
            labelSubject.Text = String.Empty;
            labelSendOnTime.Text = String.Empty;
            labelSenderAddress.Text = String.Empty;
            this.relatedParticipantGrid.MarkActiveParticipants(new ParticipantCollection());
        }

        /// <summary>
        /// Set Email ToolBar IsEnabled
        /// </summary>
        private void SetEmailToolBarEnabled()
        {
            // All seven email actions share one rule: they are enabled only while the grid has a
            // current related email node.
            bool isEnabled = this.relatedEmailGrid.CurrentRelatedEmailNode != null;

            this.btnOpen.Enabled = isEnabled;
            this.btnReply.Enabled = isEnabled;
            this.btnForward.Enabled = isEnabled;
            this.btnPrint.Enabled = isEnabled;
            this.btnDeleteEmail.Enabled = isEnabled;
            this.btnViewConversation.Enabled = isEnabled;
            this.biPopoutConversation.Enabled = isEnabled;
        }

        /// <summary>
        /// Set Attachment ToolBar IsEnabled
        /// </summary>
        private void SetAttachmentToolBarEnabled()
        {
            // The attachment actions are enabled when at least one attachment node is current;
            // with zero nodes they are all disabled.
            bool isEnabled = this.relatedAttachmentGrid.CurrentAttachmentNodes.Count != 0;
            this.btnAttachmentOpen.Enabled = isEnabled;
            this.btnAttachmentSaveAs.Enabled = isEnabled;
            this.btnAttachmentForward.Enabled = isEnabled;
            this.btnAttachmentOpenEmail.Enabled = isEnabled;
        }

        /// <summary>
        /// Set Restore Point Button IsEnabled
        /// </summary>
        private void SetRestorePointButtonEnabled()
        {
            // For example, with three restore points, index 0 disables Back and enables Forward,
            // while index 2 enables Back and disables Forward because 2 < 3 - 1 is false. With
            // index 0 and an empty queue both are disabled, since 0 > 0 and 0 < -1 are both false.
            this.btnBack.Enabled = _RestorePointIndex > 0;
            this.buttonItemForward.Enabled = _RestorePointIndex < _RestorePointQueue.Count - 1;
        }

        /// <summary>
        /// Set Contact Network Form text 
        /// </summary>
        private void SetFormWhenSearchChanged()
        {
            // Refreshes every caption that depends on the search. An empty DisplayName is treated
            // as the show-all participant: the name stays empty and the four person and
            // organization buttons are hidden.
            string name = "";
            bool isCurrentParticipantIsGetAll = string.IsNullOrEmpty(_participant.DisplayName);
            if (!isCurrentParticipantIsGetAll)
            {
                name = _participant.DisplayName;
            }
            // ShowAll uses its own title message without the name, and every other type formats
            // the name into the general title.
            if (_searchType == SearchTypes.ShowAll)
            {
                this.Text = ResourceUtils.GetMessage("ContactNetwork_Text_ShowAll");
            }
            else
            {
                this.Text = string.Format(ResourceUtils.GetMessage("ContactNetwork_Text"), name);
            }

            // Toolbar
            bool toolbarVisible = !isCurrentParticipantIsGetAll;

            this.btnShowFromPerson.Visible = toolbarVisible;
            this.btnShowToPerson.Visible = toolbarVisible;
            this.btnShowFromOrg.Visible = toolbarVisible;
            this.btnShowToOrg.Visible = toolbarVisible;
            if (toolbarVisible)
            {
                this.btnShowFromPerson.Text = string.Format(ResourceUtils.GetMessage("ContactNetwork_btnShowFromPerson_Text"), name);
                this.btnShowToPerson.Text = string.Format(ResourceUtils.GetMessage("ContactNetwork_btnShowToPerson_Text"), name);
                this.btnShowFromOrg.Text = string.Format(ResourceUtils.GetMessage("ContactNetwork_btnShowFromOrg_Text"), name);
                this.btnShowToOrg.Text = string.Format(ResourceUtils.GetMessage("ContactNetwork_btnShowToOrg_Text"), name);
            }

            // Other
            string email = "";
            string attachment = "";
            string participant = ResourceUtils.GetMessage("ContactNetwork_tabItemParticipant_Text");
            string condition = "";
            // Each search type sets the email and attachment tab captions, the text for btnShow
            // and the two grid types. Both From types use ViewFromParticipant and both To types
            // use ViewToParticipant, so person and organization searches share a grid layout. An
            // unlisted type leaves the captions empty and the grid types unchanged.
            switch (_searchType)
            {
                case SearchTypes.FromPerson:
                    email = string.Format(ResourceUtils.GetMessage("ContactNetwork_tabItemEmail_Text_FromPerson"), name);
                    attachment = string.Format(ResourceUtils.GetMessage("ContactNetwork_tabItemAttachment_Text_FromPerson"), name);
                    condition = this.btnShowFromPerson.Text;
                    relatedEmailGrid.GridRelatedEmailType = GarneVo.ControlsLib.GridControls.RelatedEmailAdvTreeGrid.GridRelatedEmailsTypes.ViewFromParticipant;
                    relatedAttachmentGrid.GridAttachmentsType = GarneVo.ControlsLib.GridControls.AttachmentAdvTreeGrid.GridAttachmentsTypes.ViewFromParticipant;
                    break;
                case SearchTypes.FromOrganization:
                    email = string.Format(ResourceUtils.GetMessage("ContactNetwork_tabItemEmail_Text_FromOrg"), name);
                    attachment = string.Format(ResourceUtils.GetMessage("ContactNetwork_tabItemAttachment_Text_FromOrg"), name);
                    condition = this.btnShowFromOrg.Text;
                    relatedEmailGrid.GridRelatedEmailType = GarneVo.ControlsLib.GridControls.RelatedEmailAdvTreeGrid.GridRelatedEmailsTypes.ViewFromParticipant;
                    relatedAttachmentGrid.GridAttachmentsType = GarneVo.ControlsLib.GridControls.AttachmentAdvTreeGrid.GridAttachmentsTypes.ViewFromParticipant;
                    break;
                case SearchTypes.ToPerson:
                    email = string.Format(ResourceUtils.GetMessage("ContactNetwork_tabItemEmail_Text_ToPerson"), name);
                    attachment = string.Format(ResourceUtils.GetMessage("ContactNetwork_tabItemAttachment_Text_ToPerson"), name);
                    condition = this.btnShowToPerson.Text;
                    relatedEmailGrid.GridRelatedEmailType = GarneVo.ControlsLib.GridControls.RelatedEmailAdvTreeGrid.GridRelatedEmailsTypes.ViewToParticipant;
                    relatedAttachmentGrid.GridAttachmentsType = GarneVo.ControlsLib.GridControls.AttachmentAdvTreeGrid.GridAttachmentsTypes.ViewToParticipant;
                    break;
                case SearchTypes.ToOrganization:
                    email = string.Format(ResourceUtils.GetMessage("ContactNetwork_tabItemEmail_Text_ToOrg"), name);
                    attachment = string.Format(ResourceUtils.GetMessage("ContactNetwork_tabItemAttachment_Text_ToOrg"), name);
                    condition = this.btnShowToOrg.Text;
                    relatedEmailGrid.GridRelatedEmailType = GarneVo.ControlsLib.GridControls.RelatedEmailAdvTreeGrid.GridRelatedEmailsTypes.ViewToParticipant;
                    relatedAttachmentGrid.GridAttachmentsType = GarneVo.ControlsLib.GridControls.AttachmentAdvTreeGrid.GridAttachmentsTypes.ViewToParticipant;
                    break;
                case SearchTypes.ShowAll:
                    email = string.Format(ResourceUtils.GetMessage("ContactNetwork_tabItemEmail_Text_ShowAll"), name);
                    attachment = string.Format(ResourceUtils.GetMessage("ContactNetwork_tabItemAttachment_Text_ShowAll"), name);
                    condition = this.btnShowAll.Text;
                    relatedEmailGrid.GridRelatedEmailType = GarneVo.ControlsLib.GridControls.RelatedEmailAdvTreeGrid.GridRelatedEmailsTypes.ViewAll;
                    relatedAttachmentGrid.GridAttachmentsType = GarneVo.ControlsLib.GridControls.AttachmentAdvTreeGrid.GridAttachmentsTypes.ViewAll;
                    break;
            }
            tabItemEmail.Text = email;
            tabItemAttachment.Text = attachment;
            // The participant tab is reset to its plain text here; DisplayParticipantList appends
            // the count after loading.
            tabItemParticipant.Text = participant;

            // Column captions are initialised only after both grid types have been assigned above.
            relatedEmailGrid.InitAdvTreeColumnText();
            relatedAttachmentGrid.InitAdvTreeColumnText();

            // At most one of the five filter buttons ends up checked, the one matching
            // _searchType, and btnShow shows that option's text.
            this.btnShowFromPerson.Checked = (_searchType == SearchTypes.FromPerson);
            this.btnShowFromOrg.Checked = (_searchType == SearchTypes.FromOrganization);
            this.btnShowToPerson.Checked = (_searchType == SearchTypes.ToPerson);
            this.btnShowToOrg.Checked = (_searchType == SearchTypes.ToOrganization);
            this.btnShowAll.Checked = (_searchType == SearchTypes.ShowAll);
            this.btnShow.Text = condition;
        }

        /// <summary>
        /// Moves or copies every email found for the given search type and participant into a
        /// folder the user picks. When the product is not activated and the trial has expired, it
        /// only opens the trial notice.
        /// </summary>
        private void MoveOrCopyEmailList(SearchTypes searchType, Participant participant, bool isCopy)
        {
            if (!_isActived && _isTrailExpire)
            {
                ProjectUtils.OpenTrailExpire();
                return;
            }
            GarneVo.Utils.Form.frmPrepareDataProgressbar frmProgressbar = null;
            
            int movedCount = 0;
            try
            {
                string captionSelectFolder = "";
                string captionProgressbar = "";
                if (isCopy)
                {
                    captionSelectFolder = ResourceUtils.GetMessage("Message_SelectFolder_Caption_Copy");
                    captionProgressbar =  ResourceUtils.GetMessage("Message_Progressbar_Text_Copy");
                }
                else
                {
                    captionSelectFolder =  ResourceUtils.GetMessage("Message_SelectFolder_Caption_Move");
                    captionProgressbar =  ResourceUtils.GetMessage("Message_Progressbar_Text_Move");
                }
                // PickFolder returns null when no folder is chosen. Returning then, or when
                // cancelled below, goes through the finally block but skips the result message,
                // which comes after that block.
                RDOFolder fromFolder = _rdoMailManager.RdoSession.PickFolder
                    (null, captionSelectFolder, null,
                    8, rdoItemType.olMailItem);
                if (fromFolder == null)
                {
                    return;
                }
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                frmProgressbar = new GarneVo.Utils.Form.frmPrepareDataProgressbar(captionProgressbar);
                frmProgressbar.RequestCancel += new GarneVo.Utils.Form.delegateRequestCancel(frmProgressbar_RequestCancel);
                frmProgressbar.Show();
                // DoEvents lets the progress form paint and deliver a cancel click before the
                // search starts; that click sets isCancelMove through
                // frmProgressbar_RequestCancel.
                Application.DoEvents();
                Dictionary<string, string> emailIDStoreIDDictionary = new Dictionary<string, string>();
                if (isCancelMove)
                {
                    return;
                }
                // Passing false turns off the date filter, so every matching email is moved or
                // copied whatever _currentDays holds.
                RelatedEmailCollection collection = this.SearchRelatedEmails(searchType, participant, false);
                foreach (RelatedEmail item in collection)
                {
                    string entryID = item.EntryID;
                    string storeID = item.StoreID;
                    // The keys are EntryIDs, and Dictionary.Add throws on a repeated key, which
                    // would end the operation through the finally block without a message.
                    emailIDStoreIDDictionary.Add(entryID, storeID);
                }
                // copyEmails and moveEmails return the count used for the message below. If either
                // throws, the exception leaves the method after the finally block and no message
                // is shown.
                if (isCopy)
                {
                    movedCount = copyEmails(emailIDStoreIDDictionary, fromFolder); 
                }
                else
                {
                    movedCount = moveEmails(emailIDStoreIDDictionary, fromFolder);
                }
            }
            finally
            { 
                // Each cleanup step is guarded separately, so the cursor is reset and the progress
                // form is closed even if the other step fails, including when the search or
                // transfer threw.
                try
                {
                    System.Windows.Forms.Cursor.Current = Cursors.Default;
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
                catch { }
            }
            // A count above zero formats the success text with that count, so 25 moved emails give
            // the move success message with 25; a count of zero gives the shared no-emails
            // message.
            string message;
            if (isCopy)
            {
                if (movedCount > 0)
                {
                    message = string.Format(ResourceUtils.GetMessage("Message_Copy_Emails_Success"), movedCount.ToString());
                }
                else
                {
                    message = ResourceUtils.GetMessage("Message_MoveCopy_NoEmails");
                }
                DevComponents.DotNetBar.MessageBoxEx.Show(message, 
                    ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                if (movedCount > 0)
                {
                    message = string.Format(ResourceUtils.GetMessage("Message_Move_Emails_Success"), movedCount.ToString());
                }
                else
                {
                    message = ResourceUtils.GetMessage("Message_MoveCopy_NoEmails");
                }
                DevComponents.DotNetBar.MessageBoxEx.Show(message, 
                    ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            // The cancel flag is reset here, after the message box has been closed.
            isCancelMove = false;
        }
        /// <summary>
        /// This is the progress form's cancel handler. It only sets isCancelMove, which
        /// MoveOrCopyEmailList checks before starting the search.
        /// </summary>
        private void frmProgressbar_RequestCancel()
        {
            isCancelMove = true;
        }

        /// <summary>
        /// Restores a minimized form before raising it, since BringToFront changes the z-order but
        /// does not restore a minimized window.
        /// </summary>
        private void BringFormToFront()
        {
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.WindowState = FormWindowState.Normal;
            }
            this.BringToFront();
        }

        /// <summary>
        /// Rebuilds the email tab caption from scratch for the current search and appends the
        /// grid's node count, such as (5), when there are rows. Unlike SetFormWhenSearchChanged,
        /// this method detects the show-all case by an empty participant ID instead of an empty
        /// DisplayName.
        /// </summary>
        private void SetEmailTabText()
        {
            string name = "";
            bool isCurrentParticipantIsGetAll = string.IsNullOrEmpty(_participant.ID);
            if (!isCurrentParticipantIsGetAll)
            {
                name = _participant.DisplayName;
            }
            string email = "";
            switch (_searchType)
            {
                case SearchTypes.FromPerson:
                    email = string.Format(ResourceUtils.GetMessage("ContactNetwork_tabItemEmail_Text_FromPerson"), name);
                    break;
                case SearchTypes.FromOrganization:
                    email = string.Format(ResourceUtils.GetMessage("ContactNetwork_tabItemEmail_Text_FromOrg"), name);
                    break;
                case SearchTypes.ToPerson:
                    email = string.Format(ResourceUtils.GetMessage("ContactNetwork_tabItemEmail_Text_ToPerson"), name);
                    break;
                case SearchTypes.ToOrganization:
                    email = string.Format(ResourceUtils.GetMessage("ContactNetwork_tabItemEmail_Text_ToOrg"), name);
                    break;
                case SearchTypes.ShowAll:
                    email = string.Format(ResourceUtils.GetMessage("ContactNetwork_tabItemEmail_Text_ShowAll"), name);
                    break;
            }
            if (relatedEmailGrid.Nodes.Count > 0)
            {
                email = email + " (" + relatedEmailGrid.Nodes.Count + ")";
            }
            tabItemEmail.Text = email;
        }

        /// <summary>
        /// This is the attachment version of SetEmailTabText, with the same ID test and count
        /// suffix. An unlisted search type gives an empty caption before any count.
        /// </summary>
        private void SetAttachmentTabText()
        {
            string name = "";
            bool isCurrentParticipantIsGetAll = string.IsNullOrEmpty(_participant.ID);
            if (!isCurrentParticipantIsGetAll)
            {
                name = _participant.DisplayName;
            }
            string attachment = "";
            switch (_searchType)
            {
                case SearchTypes.FromPerson:
                    attachment = string.Format(ResourceUtils.GetMessage("ContactNetwork_tabItemAttachment_Text_FromPerson"), name);
                    break;
                case SearchTypes.FromOrganization:
                    attachment = string.Format(ResourceUtils.GetMessage("ContactNetwork_tabItemAttachment_Text_FromOrg"), name);
                    break;
                case SearchTypes.ToPerson:
                    attachment = string.Format(ResourceUtils.GetMessage("ContactNetwork_tabItemAttachment_Text_ToPerson"), name);
                    break;
                case SearchTypes.ToOrganization:
                    attachment = string.Format(ResourceUtils.GetMessage("ContactNetwork_tabItemAttachment_Text_ToOrg"), name);
                    break;
                case SearchTypes.ShowAll:
                    attachment = string.Format(ResourceUtils.GetMessage("ContactNetwork_tabItemAttachment_Text_ShowAll"), name);
                    break;
            }
            if (relatedAttachmentGrid.Nodes.Count > 0)
            {
                attachment = attachment + " (" + relatedAttachmentGrid.Nodes.Count + ")";
            }
            tabItemAttachment.Text = attachment;
        }

        /// <summary>
        /// The participant caption never depends on the search type, and only the count suffix
        /// changes: 8 rows give the plain text followed by (8).
        /// </summary>
        private void SetParticipantTabText()
        {
            string participant = ResourceUtils.GetMessage("ContactNetwork_tabItemParticipant_Text");
            if (relatedParticipantGrid.Nodes.Count > 0)
            {
                participant = participant + " (" + relatedParticipantGrid.Nodes.Count + ")";
            }
            tabItemParticipant.Text = participant;
        }

        /// <summary>
        /// Reloads only the attachment list. It builds a QueryArgument from the current _searchType
        /// and _participant and passes it to StartListAttachmentWork without calling
        /// SetFormWhenSearchChanged.
        /// </summary>
        private void ReloadAttachments()
        {
            QueryArgument queryArgument = new QueryArgument();
            queryArgument.QueryType = _searchType;
            queryArgument.QueryParticipant = _participant;
            this.StartListAttachmentWork(queryArgument);
        }

        /// <summary>
        /// When the lower tab changes, this finds the email behind the current selection and passes
        /// its entry and store IDs to popuOutConverdation. With no rows or no current node it calls
        /// htmlBrowser.Rest(false) and stops. Any tab other than the two named ones passes two
        /// empty IDs.
        /// </summary>
        private void tabControl2_SelectedTabChanged(object sender, DevComponents.DotNetBar.TabStripTabChangedEventArgs e)
        {
            string entryid = string.Empty;
            string storeid = string.Empty;
            if (e.NewTab.Name.Equals("tabItemEmail", StringComparison.CurrentCultureIgnoreCase))
            {
                if (relatedEmailGrid.Nodes == null || relatedEmailGrid.Nodes.Count == 0 || relatedEmailGrid.CurrentNode == null)
                {
                    this.htmlBrowser.Rest(false);
                    return;
                }
                // The IDs are read as cell text at the grid's EntryID and StoreID column indexes
                // of the current node.
                entryid = relatedEmailGrid.CurrentNode.Cells[relatedEmailGrid.advTreeColumnEntryIDIndex].Text;
                storeid = relatedEmailGrid.CurrentNode.Cells[relatedEmailGrid.advTreeColumnStoreIDIndex].Text;
            }
            else if (e.NewTab.Name.Equals("tabItemAttachment", StringComparison.CurrentCultureIgnoreCase))
            {
                if (relatedAttachmentGrid.Nodes == null || relatedAttachmentGrid.Nodes.Count == 0 || relatedAttachmentGrid.CurrentAttachmentNode == null)
                {
                    this.htmlBrowser.Rest(false);
                    return;
                }
                // An attachment node's Tag holds an Attachment, whose parentRelatedEmail supplies
                // the IDs of the email that carries it. A Tag of another type would make the cast
                // throw.
                GarneVo.DataSource.RelatedEmail email = ((GarneVo.DataSource.Attachment)relatedAttachmentGrid.CurrentAttachmentNode.Tag).parentRelatedEmail;
                entryid = email.EntryID;
                storeid = email.StoreID;
            }
            popuOutConverdation(entryid, storeid);
        }

        /// <summary>
        /// Toggle the conversation search toolbar
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnConversationSearch_Click(object sender, EventArgs e)
        {
            htmlBrowser.SearchToolsBarVisible = !htmlBrowser.SearchToolsBarVisible;
        }

        /// <summary>
        /// Sets _viewShowAemWay to ShowAllAEM before asking the conversation control to refresh its
        /// container text, so the new setting is already in place when the request is made.
        /// </summary>
        private void btnMoreAEM_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this._viewShowAemWay = ViewShowAEMWay.ShowAllAEM;
            this._conversationControl.RequestRefreshCoversationContainerText();
        }
    }
}
