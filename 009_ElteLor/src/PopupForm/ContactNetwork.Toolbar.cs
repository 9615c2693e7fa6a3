/*
 * This partial class is the contact-network popup form: it lists emails related to a participant
 * or organisation in a grid, previews the selected email, and runs Outlook actions on the selected
 * rows. The constructor wires in the mail managers and business objects, builds the conversation
 * model and controller with this form as their view, and subscribes to static deletion,
 * modification and reply events. FormClosed removes those subscriptions and clears the static
 * Instance. Each Show method and search button sets a search type, reloads, and saves a restore
 * point that the Back and Forward buttons move between. Row actions read the EntryID and StoreID
 * cells of the selected nodes and pass them to the open, reply, forward, print and delete helpers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;
using log4net;
using DevComponents.AdvTree;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar;
using GarneVo;
using GarneVo.ComLib;
using GarneVo.ControlsLib.GridControls;
using GarneVo.DataSource;
using GarneVo.DataOperator;
using GarneVo.Business;
using GarneVo.Utils;
using GarneVo.Utils.Form;

using ElteLor.PanelContainer;
using ElteLor.ConversationController;
using ElteLor.MessageManager;
using EvveNex.ClientCommand;


namespace ElteLor.PopupForm
{
    public partial class ContactNetwork : Office2007Form, IConversationView
    {
        #region Private Properties

        /// <summary>
        /// Shared image list: the IconListManager built in the constructor fills it, and the
        /// attachment tree uses the same instance, so icons added by the manager show in that tree.
        /// </summary>
        private ImageList _smallImageList = new ImageList();
        private IContainer components = null;
        private Stopwatch _stopwatchSearchEmail = new Stopwatch();
        /// <summary>
        /// History of saved views for Back and Forward; it starts empty, which is why the index
        /// below starts at -1, before any entry exists.
        /// </summary>
        private List<RestorePoint> _RestorePointQueue = new List<RestorePoint>();
        private int _RestorePointIndex = -1;
        /// <summary>
        /// Reset to false at the end of btnDeleteEmail_Click after a delete runs, whether the
        /// delete succeeded or threw; the early returns there, on a No answer or an empty
        /// selection, skip the reset.
        /// </summary>
        private bool isCancelMove = false;
        /// <summary>
        /// Set to true by ShowFromOrganization, ShowToPerson, ShowToOrganization and ShowAll, but
        /// not by ShowFromPerson.
        /// </summary>
        private bool blnRelatedEmailGirdSizeChanged = false;
        private bool blnAttachmentGirdSizeChanged = false;
        private bool isInitComboxRetentionPeriod = false;
        #endregion

        #region Public Properties

        /// <summary>
        /// Returns the form that was most recently constructed, and null once FormClosed has run
        /// for it.
        /// </summary>
        public static ContactNetwork Instance
        {
            get { return _instance; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Dependencies are stored first, then the model and controller are built from them. The
        /// static event subscriptions made here must be matched by the removals in
        /// ContactNetwork_FormClosed, because a static event keeps a reference to this form and
        /// would go on calling its handlers.
        /// </summary>
        public ContactNetwork(RdoMailManager rdoMailManager, CeMLibManager CeMLibManager, OutlookContactsManager outlookContactsManager,
            ConversationBusiness conversationBusines, ParticipantBusiness participantBusines, SearchEmailBusiness searchEmailBusiness, SearchAttachmentBusiness searchAttachmentBusines)
        {
            InitializeComponent();
            // This has to run after InitializeComponent, which creates splitContainer3; it leaves
            // 120 pixels for the right-hand pane, so a container 800 pixels wide gets a splitter
            // distance of 680.
            this.splitContainer3.SplitterDistance = this.splitContainer3.Width - 120;
            this._isActived = ProjectUtils.IsActived();
            this._isTrailExpire = ProjectUtils.IsTrailExpire(out this._remainDays);
            this._rdoMailManager = rdoMailManager;
            this._CeMLibManager = CeMLibManager;
            this._outlookContactsManager = outlookContactsManager;
            // The message manager shares the same RDO and CeMLib managers and the same
            // conversation business object as the rest of the form.
            this._messageManager = new ConversationMessageManager(this._rdoMailManager, this._CeMLibManager, conversationBusines);
            this._conversationBusines = conversationBusines;
            this._participantBusines = participantBusines;
            this._searchEmailBusines = searchEmailBusiness;
            this._searchAttachmentBusines = searchAttachmentBusines;

            _conversationModel = new ConversationModel(_CeMLibManager, _rdoMailManager, _conversationBusines, _participantBusines);
            // The model registers this form as a view before the controller is created over the
            // same model and view.
            _conversationModel.AddConversationView(this);
            _conversationControl = new ConversationControl(_conversationModel, this);

            // Small icons go into _smallImageList, which is handed to advTreeAttachments on the
            // next line.
            _iconListManager = new IconListManager(_smallImageList, GarneVo.Utils.Helper.IconReader.IconSize.Small);
            this.advTreeAttachments.ImageList = this._smallImageList;

            // These five handlers are on static events, so they fire for whatever this form is
            // showing until FormClosed detaches them.
            Connect.OnOutlookEmailDeleted += new DelegateOutlookEmailDeleted(Connet_OutlookEmailDeleted);
            Connect.OnOutlookEmailDeleteComplated += new DelegateOutlookEmailDeleteComplated(Connect_OutlookEmailDeleteCompleted);
            Connect.OnOutlookEmailModified += new DelegateOutlookEmailModified(Connect_OutlookEmailModified);
            VIPQueuePanelContainer.QueuePanelDelRelatedEmailComplated += new DelegateQueuePanelDelRelatedEmailComplated(QueuePanelContainer_RelatedEmailDeleteCompleted);
            CustomQueueSatusBusines.DelegateEmailReplied += new EmailRepliedChanged(QueueBusiness_EmailReplied);
            // _instance is set only after the subscriptions are in place, and the default view
            // mode is chosen next.
            _instance = this;
            _viewShowAemWay = ViewShowAEMWay.ShowPartAEM;
            // The stored integer is matched against the three enum values; for example, a stored
            // value equal to (int)Medium selects Medium. A value matching none of them leaves
            // _viewConversationWay unchanged.
            int viewConversationWay = RegisterUtils.GetViewConversationWay();
            if (viewConversationWay == (int)ViewConversationRelatedEmailWay.Largel)
            {
                _viewConversationWay = ViewConversationRelatedEmailWay.Largel;
            }
            else if (viewConversationWay == (int)ViewConversationRelatedEmailWay.Medium)
            {
                _viewConversationWay = ViewConversationRelatedEmailWay.Medium;
            }
            else if (viewConversationWay == (int)ViewConversationRelatedEmailWay.Small)
            {
                _viewConversationWay = ViewConversationRelatedEmailWay.Small;
            }
            // The stored retention period in days is logged and then used to initialise the
            // retention combobox.
            _currentDays = RegisterUtils.GetNetWorkRetentPeriod();
            _log.Info("Event-LoadContactNetWork-_currentDays" + _currentDays.ToString());
            _log.Info("initComboboxRetentionPeriod");
            this.initComboboxRetentionPeriod(_currentDays);
            _log.Info("initComboboxRetentionPeriodComplated - _currentDays" + _currentDays.ToString());
        }
        #endregion

        /// <summary>
        /// Runs when Outlook reports a deleted email: the row is removed, the participant list is
        /// cleared once no rows remain, and the tab text is updated. The toolbar state is refreshed
        /// in finally even after an error, and the empty catch there keeps a failure from escaping
        /// the event handler.
        /// </summary>
        void Connet_OutlookEmailDeleted(RelatedEmail relatedEmail)
        {
            try
            {
                this.relatedEmailGrid.DeleteRelatedEmail(string.Empty, relatedEmail);
                if (this.relatedEmailGrid.Nodes == null || this.relatedEmailGrid.Nodes.Count == 0)
                {
                    this.relatedParticipantGrid.ClearParticipants();
                }
                this.SetEmailTabText();
            }
            catch (Exception ex)
            {
                GarneVo.Utils.Errors.Show(ex);
            }
            finally
            {
                try
                {
                    SetEmailToolBarEnabled();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Runs after a batch of Outlook deletions. It reselects a row; when the grid is empty, it
        /// also resets the participant tab caption to its resource text and clears the
        /// participants.
        /// </summary>
        void Connect_OutlookEmailDeleteCompleted()
        {
            try
            {
                this.SetEmailListSelectNode();

                if (this.relatedEmailGrid.Nodes == null || this.relatedEmailGrid.Nodes.Count == 0)
                {
                    string noPerson = ResourceUtils.GetMessage("ContactNetwork_tabItemParticipant_Text");
                    this.tabItemParticipant.Text = noPerson;
                    this.relatedParticipantGrid.ClearParticipants();
                }
                this.SetEmailTabText();
            }
            catch (System.Exception ex)
            {
                GarneVo.Utils.Errors.Show(ex);
            }
            finally
            {
                try
                {
                    SetEmailToolBarEnabled();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Copies the read or unread state of the modified email onto its grid row. Any other
        /// change to the email does not update the grid here.
        /// </summary>
        void Connect_OutlookEmailModified(RelatedEmail relatedEmail)
        {
            try
            {
                if (relatedEmail.IsUnRead)
                {
                    this.relatedEmailGrid.MarkNodeUnRead(string.Empty, relatedEmail);
                }
                else
                {
                    this.relatedEmailGrid.MarkNodeRead(string.Empty, relatedEmail);
                }
            }
            catch (System.Exception ex)
            {
                GarneVo.Utils.Errors.Show(ex);
            }
        }
        /// <summary>
        /// The queue ID is not used; the handler only reselects a row in the grid and refreshes the
        /// toolbar.
        /// </summary>
        void QueuePanelContainer_RelatedEmailDeleteCompleted(int queueID)
        {
            try
            {
                SetEmailListSelectNode();
            }
            catch (System.Exception ex)
            {
                GarneVo.Utils.Errors.Show(ex);
            }
            finally
            {
                try
                {
                    SetEmailToolBarEnabled();
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// An emailID of 0 is ignored. A looked-up record is used only when its EmailID equals the
        /// requested ID, and any other result counts as not found. The handler can only set the
        /// replied mark on a row and never clears it.
        /// </summary>
        void QueueBusiness_EmailReplied(int emailID)
        {
            try
            {
                if (emailID == 0)
                {
                    return;
                }
                RelatedEmail email = _conversationBusines.EmailBusines.GetRelatedEmail(emailID);
                if (email.EmailID != emailID)
                {
                    return;
                }
                if (email.IsReplied)
                {
                    this.relatedEmailGrid.MarkNodeReplied(string.Empty, email, true);
                }

            }
            catch (Exception ex)
            {
                GarneVo.Utils.Errors.Show(ex);
            }
        }

        #region Public Functions

        /// <summary>
        /// Stores the search type and participant, shows the form and brings it to the front, loads
        /// the data, and records a restore point. Unlike the other Show methods, it logs its start
        /// and end and does not set blnRelatedEmailGirdSizeChanged.
        /// </summary>
        public void ShowFromPerson(Participant participant)
        {
            _log.Info("StartShowFromPerson");
            this._searchType = SearchTypes.FromPerson;
            this._participant = participant;
            this.Show();
            this.BringFormToFront();
            this.LoadData();
            this.SaveRestorePoint();
            _log.Info("EndShowFromPerson");
        }

        /// <summary>
        /// Same sequence as ShowFromPerson with the FromOrganization search type, and it also sets
        /// the related-email grid size flag before saving the restore point.
        /// </summary>
        public void ShowFromOrganization(Participant participant)
        {
            this._searchType = SearchTypes.FromOrganization;
            this._participant = participant;
            this.Show();
            this.BringFormToFront();
            this.LoadData();
            this.blnRelatedEmailGirdSizeChanged = true;
            this.SaveRestorePoint();
        }

        public void ShowToPerson(Participant participant)
        {
            this._searchType = SearchTypes.ToPerson;
            this._participant = participant;
            this.Show();
            this.BringFormToFront();
            this.LoadData();
            this.blnRelatedEmailGirdSizeChanged = true;
            this.SaveRestorePoint();
        }

        public void ShowToOrganization(Participant participant)
        {
            this._searchType = SearchTypes.ToOrganization;
            this._participant = participant;
            this.Show();
            this.BringFormToFront();
            this.LoadData();
            this.blnRelatedEmailGirdSizeChanged = true;
            this.SaveRestorePoint();
        }

        /// <summary>
        /// ShowAll changes only the search type, so _participant keeps whatever an earlier Show
        /// call stored.
        /// </summary>
        public void ShowAll()
        {
            this._searchType = SearchTypes.ShowAll;
            this.Show();
            this.BringFormToFront();
            this.LoadData();
            blnRelatedEmailGirdSizeChanged = true;
            this.SaveRestorePoint();
        }
        #endregion

        #region Events

        /// <summary>
        /// Restores the saved window position. A failure is shown to the user but does not stop the
        /// form from loading.
        /// </summary>
        private void ContactNetwork_Load(object sender, EventArgs e)
        {
            try
            {
                ProjectUtils.LoadFormPosition(this);
            }
            catch (Exception ex)
            {
                GarneVo.Utils.Errors.Show(ex);
            }
        }

        /// <summary>
        /// The position is saved before the busy check, so it is stored even when closing is
        /// refused. While either background worker is busy, the close is cancelled and the user has
        /// to close the form again later.
        /// </summary>
        private void ContactNetwork_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                ProjectUtils.SaveFormPosition(this);
                if (this._bgWorker.IsBusy || this._bgWorkerAttachment.IsBusy)
                {
                    e.Cancel = true;
                }
                else
                {
                    if (this._bgWorker != null)
                    {
                        this._bgWorker.CancelAsync();
                    }
                    if (this._bgWorkerAttachment != null)
                    {
                        this._bgWorkerAttachment.CancelAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                GarneVo.Utils.Errors.Show(ex);
            }
        }

        /// <summary>
        /// A delegate removes a subscription when it has the same target and method, so the new
        /// delegates built here detach the ones added in the constructor. Clearing _instance makes
        /// Instance return null for a closed form.
        /// </summary>
        private void ContactNetwork_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                Connect.OnOutlookEmailDeleted -= new DelegateOutlookEmailDeleted(Connet_OutlookEmailDeleted);
                Connect.OnOutlookEmailDeleteComplated -= new DelegateOutlookEmailDeleteComplated(Connect_OutlookEmailDeleteCompleted);
                Connect.OnOutlookEmailModified -= new DelegateOutlookEmailModified(Connect_OutlookEmailModified);
                VIPQueuePanelContainer.QueuePanelDelRelatedEmailComplated -= new DelegateQueuePanelDelRelatedEmailComplated(QueuePanelContainer_RelatedEmailDeleteCompleted);
                CustomQueueSatusBusines.DelegateEmailReplied -= new EmailRepliedChanged(QueueBusiness_EmailReplied);
                _instance = null;
            }
            catch (Exception ex)
            {
                GarneVo.Utils.Errors.Show(ex);
            }

        }

        /// <summary>
        /// Back and Forward both refresh the two button states in finally, so the buttons match the
        /// history even when the move failed.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            try
            {
                this.BackRestorePoint();
            }
            catch (Exception ex)
            {
                GarneVo.Utils.Errors.Show(ex);
            }
            finally
            {
                try
                {
                    SetRestorePointButtonEnabled();
                }
                catch
                {
                }
            }
        }

        private void buttonItemForward_Click(object sender, EventArgs e)
        {
            try
            {
                this.ForwardRestorePoint();
            }
            catch (Exception ex)
            {
                GarneVo.Utils.Errors.Show(ex);
            }
            finally
            {
                try
                {
                    SetRestorePointButtonEnabled();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Refresh reloads the current search without calling SaveRestorePoint, so it adds no
        /// history entry.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                this.LoadData();
            }
            catch (Exception ex)
            {
                GarneVo.Utils.Errors.Show(ex);
            }
        }

        /// <summary>
        /// The search buttons switch the search type for the participant already loaded and record
        /// a restore point. They do not show the form or change _participant.
        /// </summary>
        private void btnShowFromPerson_Click(object sender, EventArgs e)
        {
            try
            {
                this.LoadData(SearchTypes.FromPerson);
                this.SaveRestorePoint();
            }
            catch (Exception ex)
            {
                GarneVo.Utils.Errors.Show(ex);
            }
        }

        private void btnShowToPerson_Click(object sender, EventArgs e)
        {
            try
            {
                this.LoadData(SearchTypes.ToPerson);
                this.SaveRestorePoint();
            }
            catch (Exception ex)
            {
                GarneVo.Utils.Errors.Show(ex);
            }
        }

        private void btnShowFromOrg_Click(object sender, EventArgs e)
        {
            try
            {
                this.LoadData(SearchTypes.FromOrganization);
                this.SaveRestorePoint();
            }
            catch (Exception ex)
            {
                GarneVo.Utils.Errors.Show(ex);
            }
        }

        private void btnShowToOrg_Click(object sender, EventArgs e)
        {
            try
            {
                this.LoadData(SearchTypes.ToOrganization);
                this.SaveRestorePoint();
            }
            catch (Exception ex)
            {
                GarneVo.Utils.Errors.Show(ex);
            }
        }

        private void btnShowAll_Click(object sender, EventArgs e)
        {
            try
            {
                this.LoadData(SearchTypes.ShowAll);
                this.SaveRestorePoint();
            }
            catch (Exception ex)
            {
                GarneVo.Utils.Errors.Show(ex);
            }
        }

        #region Grid relatedEmailGrid Multiple Row Right Click

        /// <summary>
        /// The toolbar row actions read the EntryID and StoreID cells of the current node. Unlike
        /// the grid's own request handlers further down, they only log errors and show nothing to
        /// the user.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.relatedEmailGrid.CurrentRelatedEmailNode != null)
                {
                    string entryID = this.relatedEmailGrid.CurrentRelatedEmailNode.Cells[this.relatedEmailGrid.advTreeColumnEntryIDIndex].Text;
                    string storeID = this.relatedEmailGrid.CurrentRelatedEmailNode.Cells[this.relatedEmailGrid.advTreeColumnStoreIDIndex].Text;

                    this.openEmail(entryID, storeID);
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

        private void btnReply_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.relatedEmailGrid.CurrentRelatedEmailNode != null)
                {
                    string entryID = this.relatedEmailGrid.CurrentRelatedEmailNode.Cells[this.relatedEmailGrid.advTreeColumnEntryIDIndex].Text;
                    string storeID = this.relatedEmailGrid.CurrentRelatedEmailNode.Cells[this.relatedEmailGrid.advTreeColumnStoreIDIndex].Text;

                    this.replyEmail(entryID, storeID, false);
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

        private void btnReplyAll_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.relatedEmailGrid.CurrentRelatedEmailNode != null)
                {
                    string entryID = this.relatedEmailGrid.CurrentRelatedEmailNode.Cells[this.relatedEmailGrid.advTreeColumnEntryIDIndex].Text;
                    string storeID = this.relatedEmailGrid.CurrentRelatedEmailNode.Cells[this.relatedEmailGrid.advTreeColumnStoreIDIndex].Text;

                    this.replyEmail(entryID, storeID, true);
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

        private void btnForward_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.relatedEmailGrid.CurrentRelatedEmailNode != null)
                {
                    string entryID = this.relatedEmailGrid.CurrentRelatedEmailNode.Cells[this.relatedEmailGrid.advTreeColumnEntryIDIndex].Text;
                    string storeID = this.relatedEmailGrid.CurrentRelatedEmailNode.Cells[this.relatedEmailGrid.advTreeColumnStoreIDIndex].Text;

                    this.fowardEmail(entryID, storeID);
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

        /// <summary>
        /// Collects every selected row into an EntryID-to-StoreID map. Dictionary.Add throws on a
        /// repeated EntryID; that exception is logged and nothing is forwarded.
        /// </summary>
        private void btnForwardAsAttachment_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.relatedEmailGrid.CurrentRelatedEmailNodes != null && this.relatedEmailGrid.CurrentRelatedEmailNodes.Count > 0)
                {
                    Dictionary<string, string> dicEmails = new Dictionary<string, string>();
                    string entryID;
                    string storeID;
                    foreach (Node node in this.relatedEmailGrid.CurrentRelatedEmailNodes)
                    {
                        entryID = node.Cells[this.relatedEmailGrid.advTreeColumnEntryIDIndex].Text;
                        storeID = node.Cells[this.relatedEmailGrid.advTreeColumnStoreIDIndex].Text;
                        dicEmails.Add(entryID, storeID);
                    }
                    fowardEmailAsAttachment(dicEmails);
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.relatedEmailGrid.CurrentRelatedEmailNode != null)
                {
                    string entryID = this.relatedEmailGrid.CurrentRelatedEmailNode.Cells[this.relatedEmailGrid.advTreeColumnEntryIDIndex].Text;
                    string storeID = this.relatedEmailGrid.CurrentRelatedEmailNode.Cells[this.relatedEmailGrid.advTreeColumnStoreIDIndex].Text;

                    this.printEmail(entryID, storeID);
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

        /// <summary>
        /// Asks for confirmation first and checks the selection only after a Yes. It then shows a
        /// progress form, deletes the selected emails, and reports how many were removed. If
        /// deleteEmails throws, the error is shown and the success message is skipped.
        /// </summary>
        private void btnDeleteEmail_Click(object sender, EventArgs e)
        {
            try
            {
                int rowCount = 0;
                DialogResult dlgResult = DevComponents.DotNetBar.MessageBoxEx.Show(ResourceUtils.GetMessage("message020"), ResourceUtils.GetMessage("question"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dlgResult == DialogResult.No) return;
                if (this.relatedEmailGrid.CurrentRelatedEmailNodes == null || this.relatedEmailGrid.CurrentRelatedEmailNodes.Count == 0) return;
                frmPrepareDataProgressbar frmProgressbar = null;
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    string message = ResourceUtils.GetMessage("Message_Progressbar_Text_Delete");
                    frmProgressbar = new frmPrepareDataProgressbar(message);
                    frmProgressbar.RequestCancel += new delegateRequestCancel(frmProgressbar_RequestCancel);
                    frmProgressbar.Show();
                    // DoEvents lets the progress form paint before the deletion blocks the UI
                    // thread.
                    System.Windows.Forms.Application.DoEvents();

                    Dictionary<string, string> dicEmails = new Dictionary<string, string>();
                    string entryID;
                    string storeID;
                    foreach (Node node in this.relatedEmailGrid.CurrentRelatedEmailNodes)
                    {
                        entryID = node.Cells[this.relatedEmailGrid.advTreeColumnEntryIDIndex].Text;
                        storeID = node.Cells[this.relatedEmailGrid.advTreeColumnStoreIDIndex].Text;

                        dicEmails.Add(entryID, storeID);
                    }
                    // rowCount keeps its starting value of 0 if deleteEmails throws, but the
                    // success message is not reached in that case.
                    rowCount = this.deleteEmails(dicEmails);
                }
                finally
                {
                    // Each cleanup step has its own try block, so a failure while restoring the
                    // cursor still lets the progress form close.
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
                            System.Windows.Forms.Application.DoEvents();
                        }
                    }
                    catch
                    {
                    }
                }
                // The deleted count is substituted into the resource format string; for example, 3
                // deleted rows puts "3" into the message.
                string messageInfo = string.Format(ResourceUtils.GetMessage("Message_Delete_Emails_Success"), rowCount.ToString());
                DevComponents.DotNetBar.MessageBoxEx.Show(messageInfo, ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                GarneVo.Utils.Errors.Show(ex);
            }
            this.isCancelMove = false;
        }

        /// <summary>
        /// The three pop-out buttons first set the right panel's pop-out menu state, to Small,
        /// Medium or Largel, and then pop out the selected email in the matching way.
        /// </summary>
        private void btnStarterEmail_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.relatedEmailGrid.CurrentRelatedEmailNode != null)
                {
                    SetRightPanelPopOutConversationMenuStatus(ViewConversationRelatedEmailWay.Small);
                    string entryID = this.relatedEmailGrid.CurrentRelatedEmailNode.Cells[this.relatedEmailGrid.advTreeColumnEntryIDIndex].Text;
                    string storeID = this.relatedEmailGrid.CurrentRelatedEmailNode.Cells[this.relatedEmailGrid.advTreeColumnStoreIDIndex].Text;

                    this.popuOutStarterEmail(entryID, storeID);
                }
            }
            catch (System.Exception ex)
            {
                GarneVo.Utils.Errors.Show(ex);
            }
        }

        private void btnSubjectLine_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.relatedEmailGrid.CurrentRelatedEmailNode != null)
                {
                    SetRightPanelPopOutConversationMenuStatus(ViewConversationRelatedEmailWay.Medium);
                    string entryID = this.relatedEmailGrid.CurrentRelatedEmailNode.Cells[this.relatedEmailGrid.advTreeColumnEntryIDIndex].Text;
                    string storeID = this.relatedEmailGrid.CurrentRelatedEmailNode.Cells[this.relatedEmailGrid.advTreeColumnStoreIDIndex].Text;

                    this.popuOutSubjectLineEmail(entryID, storeID);
                }
            }
            catch (System.Exception ex)
            {
                GarneVo.Utils.Errors.Show(ex);
            }
        }
        private void btnStarterEmailOrSubject_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.relatedEmailGrid.CurrentRelatedEmailNode != null)
                {
                    SetRightPanelPopOutConversationMenuStatus(ViewConversationRelatedEmailWay.Largel);
                    string entryID = this.relatedEmailGrid.CurrentRelatedEmailNode.Cells[this.relatedEmailGrid.advTreeColumnEntryIDIndex].Text;
                    string storeID = this.relatedEmailGrid.CurrentRelatedEmailNode.Cells[this.relatedEmailGrid.advTreeColumnStoreIDIndex].Text;

                    this.popuOutStarterOrSubjectEmail(entryID, storeID);
                }
            }
            catch (System.Exception ex)
            {
                GarneVo.Utils.Errors.Show(ex);
            }
        }
        /// <summary>
        /// Each click flips the grid's search toolbar between shown and hidden.
        /// </summary>
        private void btnEmailSearch_Click(object sender, EventArgs e)
        {
            try
            {
                this.relatedEmailGrid.SearchToolsBarVisible = !this.relatedEmailGrid.SearchToolsBarVisible;
            }
            catch (Exception ex)
            {
                GarneVo.Utils.Errors.Show(ex);
            }
        }
        #endregion

        /// <summary>
        /// A single click fills the preview. The email is read through the RDO manager, the header
        /// labels and the attachment list are filled, and the participants of the stored record are
        /// highlighted. The HTML body is then shown, the email is marked as read in Outlook, and
        /// the conversation pops out. Rows with an empty EntryID are ignored.
        /// </summary>
        private void relatedEmailGrid_RelatedEmailRowSingleClick(object sender, SingleClickRelatedEmailGridRowEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(e.EntryID)) return;
                string entryID = e.EntryID;
                string storeID = e.StoreID;

                string bodyText = string.Empty;
                string hmtlBodyText = string.Empty;

                RelatedEmail relmail = this._rdoMailManager.ReadRdoMailToRelatedEmail(entryID, storeID, out bodyText, out hmtlBodyText);

                this.labelSubject.Text = relmail.Subject;
                this.labelSendOnTime.Text = relmail.SendOnTime.ToString();
                // The address is added in brackets only when it is not blank: a sender name N with
                // address A gives "N[A]", while a blank address gives just "N".
                this.labelSenderAddress.Text = relmail.SendName + (string.IsNullOrEmpty(relmail.SendEmailAddress.Trim()) ? string.Empty : "[" + relmail.SendEmailAddress + "]");
                this.fillConversationAttachments(relmail.Attachments);

                // The stored record for this EntryID is wrapped in a one-item collection so CeMLib
                // can look up its participants for highlighting.
                RelatedEmailCollection reCollections = new RelatedEmailCollection();
                reCollections.Add(this._conversationBusines.EmailBusines.GetRelatedEmail(entryID));
                this.relatedParticipantGrid.MarkActiveParticipants(this._CeMLibManager.SearchParticipantsByEmails(reCollections));
                // When the email has no HTML body, the preview pane is cleared so that it does
                // not keep showing the previous email.
                if (!string.IsNullOrEmpty(hmtlBodyText))
                {
                    // Each preview overwrites one fixed file in the working folder and is written
                    // as Unicode. A new GUID in the query string makes every URL different, so the
                    // browser does not reuse a cached copy of the previous email.
                    string folderPath = RegisterUtils.GetWorkingFolder(false);
                    string filePath = folderPath + "tempOriginal.html";
                    hmtlBodyText = ConversationModel.TransformHtmlBody(hmtlBodyText, relmail);
                    File.WriteAllText(filePath, hmtlBodyText, Encoding.Unicode);
                    if (File.Exists(filePath))
                    {
                        this.webBrowserEmailPreview.Navigate("file:///" + filePath + "?" + Guid.NewGuid().ToString());
                    }
                    else
                    {
                        this.webBrowserEmailPreview.Navigate("about:blank");
                    }
                }
                else
                {
                    this.webBrowserEmailPreview.Navigate("about:blank");
                }
                // The email is marked as read only after the preview has been built, so an error
                // earlier in this method leaves it unread.
                this._rdoMailManager.SetOutlookMailUnRead(e.EntryID, e.StoreID, false);
                this.popuOutConverdation(e.EntryID, e.StoreID);
            }
            catch (System.Exception ex)
            {
                // An error text containing MAPI_E_NOT_FOUND or MAPI_E_UNCONFIGURED is treated as
                // the email being gone from Outlook. The user is told, the stored record is
                // deleted, and the grid row is removed when the record had a nonzero ID. Failures
                // during this cleanup are swallowed, and all other errors are shown.
                if (ex.Message.Contains("MAPI_E_NOT_FOUND") || ex.Message.Contains("MAPI_E_UNCONFIGURED"))
                {
                    try
                    {
                        MessageBoxEx.Show(ResourceUtils.GetMessage("message012"), ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        RelatedEmail email = this._conversationBusines.EmailBusines.GetRelatedEmail(e.EntryID);
                        this._conversationBusines.EmailBusines.DeleteRelatedEmail(email.EntryID);
                        if (email.EmailID != 0)
                        {
                            this.relatedEmailGrid.DeleteRelatedEmail(string.Empty, email);
                        }
                    }
                    catch { }
                }
                else
                {
                    GarneVo.Utils.Errors.Show(ex);
                }
            }
            finally
            {
                try
                {
                    SetEmailToolBarEnabled();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// A double-click opens the email in Outlook; rows with an empty EntryID are ignored.
        /// </summary>
        private void relatedEmailGrid_RelatedEmailRowDoubleClick(object send, DoubleClickRelatedEmailGridRowEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(e.EntryID)) return;
                string entryID = e.EntryID;
                string storeID = e.StoreID;
                this.openEmail(entryID, storeID);
            }
            catch (System.Exception ex)
            {
                GarneVo.Utils.Errors.Show(ex);
            }
        }

        /// <summary>
        /// The grid's context requests call the same helpers as the toolbar buttons, but these
        /// handlers show errors to the user instead of only logging them.
        /// </summary>
        private void relatedEmailGrid_RequestOpen(object sender, RequestOpenRelatedEmailEventArgs e)
        {
            try
            {
                this.openEmail(e.EntryID, e.StoreID);
            }
            catch (Exception ex)
            {
                GarneVo.Utils.Errors.Show(ex);
            }
        }

        private void relatedEmailGrid_RequestPrint(object sender, RequestPrintRelatedEmailEventArgs e)
        {
            try
            {
                this.printEmail(e.EntryID, e.StoreID);
            }
            catch (Exception ex)
            {
                GarneVo.Utils.Errors.Show(ex);
            }
        }

        private void relatedEmailGrid_RequestReply(object sender, RequestReplyRelatedEmailEventArgs e)
        {
            try
            {
                this.replyEmail(e.EntryID, e.StoreID, e.IsReplyAll);
            }
            catch (Exception ex)
            {
                GarneVo.Utils.Errors.Show(ex);
            }
        }

        private void relatedEmailGrid_RequestForward(object sender, RequestForwardRelatedEmailEventArgs e)
        {
            try
            {
                this.fowardEmail(e.EntryID, e.StoreID);
            }
            catch (Exception ex)
            {
                GarneVo.Utils.Errors.Show(ex);
            }
        }

        /// <summary>
        /// The grid supplies its own EntryID-to-StoreID map of the selected rows, so no dictionary
        /// is built here.
        /// </summary>
        private void relatedEmailGrid_RequestForwardAsAttachment(object sender, RequestForwardEmailAsAttachmentEventArgs e)
        {
            try
            {
                this.fowardEmailAsAttachment(e.CurrentDictionary);
            }
            catch (Exception ex)
            {
                GarneVo.Utils.Errors.Show(ex);
            }
        }
        #endregion

    }
}
