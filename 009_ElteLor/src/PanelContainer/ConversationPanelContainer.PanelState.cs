/*
 * Part of the conversation panel control. It keeps the queue bar in step with queue events and
 * email events raised by other classes, and it lays out the participant, related-email and
 * attachment sections in one of two display modes. Queue add, delete, move, rename, retention and
 * count events map directly onto queueBar calls. Related-email inserts, deletes and edits refresh
 * the power queue entry only when an address matches a cached power queue member, and that member
 * list is reloaded after analysis completes. Layout changes flow from the menu handlers through
 * switchXpanelDisplayMode into setViewPanelSize and setViewPanelState, guarded by _panelStarted
 * and _panelDisplyModeChanging.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ElteLor.ConversationController;
using ElteLor.ControlContainer;

namespace ElteLor.PanelContainer
{
    /// <summary>
    /// This is the Panel that is used to show the panel of the conversation view.
    /// </summary>
    internal partial class ConversationPanelContainer : UserControl, IConversationView
    {
        #region Public methods
        /// <summary>
        /// Detaches every handler this control attached to the queue, analysis and email events,
        /// which are reached through type names rather than instances. Removal works because a new
        /// delegate built from the same target and method compares equal to the one that was added.
        /// Once this has run, no further callbacks reach this instance.
        /// </summary>
        public void UnBindingMessage()
        {
            //Remove the queue change event.
            GarneVo.Business.CustomQueueBusiness.DelegateQueueAdded -= new GarneVo.Business.QueueAdded(this.addQueueDelegateMethod);
            GarneVo.Business.CustomQueueBusiness.DelegateQueueDeleted -= new GarneVo.Business.QueueDeleted(this.delQueueDelegateMethod);
            GarneVo.Business.CustomQueueBusiness.DelegateQueueMoved -= new GarneVo.Business.QueueMoved(this.movedQueueDelegateMethod);
            GarneVo.Business.CustomQueueBusiness.DelegateQueueReName -= new GarneVo.Business.QueueReName(this.reNameDelegateMethod);
            GarneVo.Business.CustomQueueBusiness.DelegateRetentPeriodChanged -= new GarneVo.Business.QueueRetentPeriodChanged(retentPeriodChanged);
            // updateQueueDelegateMethod is attached to count events from two sources, so it is
            // removed here and again from QueueBusiness below.
            GarneVo.Business.CustomQueueBusiness.DelegateQueueEmailCountUpdated -= new GarneVo.Business.QueueEmailCountUpdated(updateQueueDelegateMethod);

            //Remove the queue count change event.
            GarneVo.Business.QueueBusiness.DelegateQueueEmailCountUpdated -= new GarneVo.Business.QueueEmailCountUpdated(updateQueueDelegateMethod);

            //Remove the related email change event.
            GarneVo.AnalyzeMail.AnalyzeBackgroundWorker.DelegateAnalyCompleted -= new GarneVo.AnalyzeMail.AnalyzeBackgroundWorker.AnalyCompleted(adnalyCompletedDelegateMethod);
            // insertRelatedEmailDelegateMethod listens to two events, this one and OnAnaliedEmail,
            // and is removed from both.
            GarneVo.AnalyzeMail.Analyze.OnlyAnalyzeEmailComplated -= new GarneVo.AnalyzeMail.DelegateOnlyAnalyzeEmailComplated(insertRelatedEmailDelegateMethod);
            ConversationPanelContainer.OnAnaliedEmail -= new AnaliedEmail(this.insertRelatedEmailDelegateMethod);
            Connect.OnOutlookEmailDeleted -= new DelegateOutlookEmailDeleted(deleteRelatedEmailDelegateMethod);
            Connect.OnOutlookEmailModified -= new DelegateOutlookEmailModified(modifiedRelatedEmailDelegateMethod);
        }

        /// <summary>
        /// Rebuilds the queue bar from scratch. The bar is cleared first so that it holds no
        /// duplicates. If _queueBusines is null, the bar is left empty.
        /// </summary>
        public void UpdateQueueBarState()
        {
            this.queueBar.ClearQueueBarItem();
            if (_queueBusines != null)
            {
                GarneVo.DataSource.CustomQueueCollection queue = _queueBusines.GetAllQueues();
                this.queueBar.LoadQueue(queue);
            }
        }
        #endregion

        #region Delegate methods
        /// <summary>
        /// Adds one bar item for a newly created queue. Only the ID is used; the bar item is built
        /// from the queue read back through QueueBusiness.GetQueue.
        /// </summary>
        private void addQueueDelegateMethod(int queueID, string queueName, int queueOrder, int queueType, int queueRetentPeriod)
        {
            // A queue ID of 0 is ignored and adds nothing to the bar.
            if (queueID == 0)
            {
                return;
            }
            GarneVo.DataSource.CustomQueue queue = GarneVo.Business.QueueBusiness.GetQueue(queueID);
            // The item is added only when the looked-up queue carries the requested ID, so a
            // lookup that returns some other queue adds nothing.
            if (queue.QueueID.Equals(queueID))
            {
                this.queueBar.AddQueueBarItem(queue);
            }
        }

        /// <summary>
        /// Removes the bar item for a deleted queue; an ID of 0 is ignored, as in the add handler.
        /// </summary>
        private void delQueueDelegateMethod(int queueID)
        {
            if (queueID == 0)
            {
                return;
            }
            this.queueBar.RemoveQueueBarItem(queueID);
        }

        /// <summary>
        /// Moves a queue's item to a new order position. Any failure is shown through Errors.Show
        /// instead of being thrown back into the code that raised the event.
        /// </summary>
        private void movedQueueDelegateMethod(int queueID, int orderID)
        {
            try
            {
                this.queueBar.MoveQueueBarItem(queueID, orderID);
            }
            catch (Exception e)
            {
                GarneVo.Utils.Errors.Show(e);
            }
        }

        /// <summary>
        /// Renames the bar item for the queue. Unlike the move handler, any exception here is
        /// discarded without being shown.
        /// </summary>
        private void reNameDelegateMethod(int queueID, string name)
        {
            try
            {
                this.queueBar.ReNameQueueBarItem(queueID, name);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Applies a queue's new retention period to its bar item.
        /// </summary>
        private void retentPeriodChanged(int queueID, int retentPeriod)
        {
            try
            {
                // For queue ID 1, the power queue is re-read and its item text refreshed with the
                // current total and unread counts before the period is applied.
                if (queueID == 1)
                {
                    GarneVo.DataSource.CustomQueue powerQueue = _queueBusines.GetPowerQueue();
                    this.queueBar.UpdateQueueBarItemText(powerQueue.QueueID, powerQueue.EmailsCount, powerQueue.UnReadCount);
                }
                this.queueBar.ChangeRetentPeriod(queueID, retentPeriod);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Redraws a queue's item text from the counts carried by the event; the replied count is
        /// not passed on to the bar.
        /// </summary>
        private void updateQueueDelegateMethod(int queueID, int emailCount, int repliedCount, int unReadCount)
        {
            try
            {
                this.queueBar.UpdateQueueBarItemText(queueID, emailCount, unReadCount);
            }
            catch (Exception e)
            {
                GarneVo.Utils.Errors.Show(e);
            }
        }
        /// <summary>
        /// Refreshes the power queue's counts after a related email is added, but only when
        /// isPowerRelatedEmail matches one of its addresses.
        /// </summary>
        private void insertRelatedEmailDelegateMethod(GarneVo.DataSource.RelatedEmail relatedEmail)
        {
            try
            {
                if (isPowerRelatedEmail(relatedEmail))
                {
                    GarneVo.DataSource.CustomQueue powerQueue = _queueBusines.GetPowerQueue();
                    // A power queue ID of 0 is treated as having no power queue, so nothing is
                    // updated.
                    if (powerQueue.QueueID == 0)
                    {
                        return;
                    }
                    this.queueBar.UpdateQueueBarItemText(powerQueue.QueueID, powerQueue.EmailsCount, powerQueue.UnReadCount);
                }
            }
            catch (Exception e)
            {
                GarneVo.Utils.Errors.Show(e);
            }
        }
        /// <summary>
        /// Same refresh as the insert handler, run when a related email is deleted in the mail
        /// client.
        /// </summary>
        private void deleteRelatedEmailDelegateMethod(GarneVo.DataSource.RelatedEmail relatedEmail)
        {
            try
            {
                if (isPowerRelatedEmail(relatedEmail))
                {
                    GarneVo.DataSource.CustomQueue powerQueue = _queueBusines.GetPowerQueue();
                    if (powerQueue.QueueID == 0)
                    {
                        return;
                    }
                    this.queueBar.UpdateQueueBarItemText(powerQueue.QueueID, powerQueue.EmailsCount, powerQueue.UnReadCount);
                }
            }
            catch (Exception e)
            {
                GarneVo.Utils.Errors.Show(e);
            }
        }
        /// <summary>
        /// Same refresh again, run when a related email is modified.
        /// </summary>
        private void modifiedRelatedEmailDelegateMethod(GarneVo.DataSource.RelatedEmail relatedEmail)
        {
            try
            {
                if (isPowerRelatedEmail(relatedEmail))
                {
                    GarneVo.DataSource.CustomQueue powerQueue = _queueBusines.GetPowerQueue();
                    if (powerQueue.QueueID == 0)
                    {
                        return;
                    }
                    this.queueBar.UpdateQueueBarItemText(powerQueue.QueueID, powerQueue.EmailsCount, powerQueue.UnReadCount);
                }
            }
            catch (Exception e)
            {
                GarneVo.Utils.Errors.Show(e);
            }
        }

        /// <summary>
        /// Decides whether an email involves a power queue member by comparing addresses against
        /// the cached _powerQueueMembers list. With no cached members, the answer is always false.
        /// </summary>
        private bool isPowerRelatedEmail(GarneVo.DataSource.RelatedEmail relatedEmail)
        {
            try
            {
                if ((_powerQueueMembers == null) || (_powerQueueMembers.Count == 0))
                {
                    return false;
                }
                //from me
                string sendEmailAddress;
                // For a sent email, only the sender address is checked.
                if (relatedEmail.relatedEmailType == GarneVo.DataSource.RelatedEmail.EmailStoreTypes.SendEmail)
                {
                    if (string.IsNullOrEmpty(relatedEmail.SendEmailAddress))
                    {
                        return false;
                    }
                    sendEmailAddress = relatedEmail.SendEmailAddress.Trim();
                    if (string.IsNullOrEmpty(sendEmailAddress))
                    {
                        return false;
                    }
                    foreach (GarneVo.DataSource.CustomQueueMember member in _powerQueueMembers)
                    {
                        // Both sides are lowercased and trimmed before comparing. For example, a
                        // sender ' Abc ' matches member text 'abc'. Members with empty text are
                        // skipped.
                        if ((!string.IsNullOrEmpty(member.MemberText)) && (member.MemberText.ToLower().Trim().Equals(sendEmailAddress.ToLower().Trim())))
                        {
                            return true;
                        }
                    }
                }
                else if (relatedEmail.relatedEmailType == GarneVo.DataSource.RelatedEmail.EmailStoreTypes.ReceiveEmail)//from inbox
                {
                    // For a received email, every recipient is checked against every member, and
                    // the first match returns true. Recipients with no address are skipped, and a
                    // null recipient list gives false.
                    if (relatedEmail.Recipents != null)
                    {
                        foreach (GarneVo.DataSource.Recipient recipient in relatedEmail.Recipents)
                        {
                            if (string.IsNullOrEmpty(recipient.EmailAddress))
                            {
                                continue;
                            }
                            string receiveEmailAddress = recipient.EmailAddress.Trim();
                            foreach (GarneVo.DataSource.CustomQueueMember member in _powerQueueMembers)
                            {
                                if ((!string.IsNullOrEmpty(member.MemberText)) && (member.MemberText.ToLower().Trim().Equals(receiveEmailAddress.ToLower().Trim())))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }                
            }
            catch (Exception e)
            {
                // An exception is shown and the method falls through to return false.
                GarneVo.Utils.Errors.Show(e);
            }
            //for process other type emails, we retun false.
            return false;
        }
        
        /// <summary>
        /// Runs when background analysis finishes. Only normal and email-only analysis results are
        /// handled; other analysis types change nothing.
        /// </summary>
        private void adnalyCompletedDelegateMethod(GarneVo.AnalyzeMail.StructAnalyzes.AnalyzeType analyzeType)
        {
            if ((analyzeType.Type == GarneVo.AnalyzeMail.EnumAnalyzes.AnalyzeType.AnalysisType_Normal) ||
                (analyzeType.Type == GarneVo.AnalyzeMail.EnumAnalyzes.AnalyzeType.AnalysisType_OnlyAnalyzeEmail))
            {
                //up date the power queue and power queue member.
                _powerQueueMembers = _queueBusines.GetPowerQueueMembers();
                // The member list has already been reloaded, so the address checks above use fresh
                // membership even when this returns early for a power queue ID of 0.
                GarneVo.DataSource.CustomQueue powerQueue = _queueBusines.GetPowerQueue();
                if (powerQueue.QueueID == 0)
                {
                    return;
                }
                this.queueBar.UpdateQueueBarItemText(powerQueue.QueueID, powerQueue.EmailsCount, powerQueue.UnReadCount);
            }
        }
        #endregion

        #region Implement IConversationView
        /// <summary>
        /// Satisfies IConversationView but performs no work; handler removal is done by
        /// UnBindingMessage.
        /// </summary>
        public void OnDispose()
        {
        }
        #endregion

        /// <summary>
        /// Fully releases a COM object's runtime wrapper. The call is repeated until it reports a
        /// reference count of 0, because each call removes only one reference. A null argument
        /// returns immediately. An object that is not a COM object makes ReleaseComObject throw,
        /// and the exception propagates.
        /// </summary>
        internal static void DisposeObject(object obj)
        {
            try
            {
                if (obj == null)
                {
                    return;
                }
                int refs;
                do
                {
                    refs = System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
                } while (refs > 0);
            }
            finally
            {
                obj = null;
            }
        }
        #region Event handle

        /// <summary>
        /// Switches to standard mode when its menu item becomes checked; the uncheck event is
        /// ignored. Nothing happens before the panel has started.
        /// </summary>
        private void menuStartedMode_CheckedChanged(object sender, EventArgs e)
        {
            if (_panelStarted == false)
            {
                return;
            }
            if (menuStartedMode.Checked == true)
            {
                // The mode field and the stored setting are updated before switching, because
                // setViewPanelSize reads _xPanelDisplayMode rather than the argument.
                _xPanelDisplayMode = ViewXPanelDisplayMode.StandardMode;
                GarneVo.Utils.ProjectUtils.SetViewXPanelMode((int)_xPanelDisplayMode);
                // The layout is rebuilt only in the own-window display way; otherwise only the
                // setting changes.
                if (_xPanelDisplayWay == ViewXPanelDisplayWay.OwnWindow)
                {
                    // The flag is raised only while switchXpanelDisplayMode runs, enabling its
                    // save-and-resize steps, and is cleared right after.
                    _panelDisplyModeChanging = true;
                    switchXpanelDisplayMode(ViewXPanelDisplayMode.StandardMode, this.Height);
                    _panelDisplyModeChanging = false;
                }
            }
        }

        /// <summary>
        /// Pocket-size counterpart of the standard-mode handler, with the same started guard,
        /// checked-only reaction, persistence and own-window condition.
        /// </summary>
        private void menuPockedSizeMode_CheckedChanged(object sender, EventArgs e)
        {
            if (_panelStarted == false)
            {
                return;
            }
            if (menuPockedSizeMode.Checked == true)
            {
                _xPanelDisplayMode = ViewXPanelDisplayMode.PocketSize;
                GarneVo.Utils.ProjectUtils.SetViewXPanelMode((int)_xPanelDisplayMode);
                if (_xPanelDisplayWay == ViewXPanelDisplayWay.OwnWindow)
                {
                    _panelDisplyModeChanging = true;
                    switchXpanelDisplayMode(ViewXPanelDisplayMode.PocketSize, this.Height);
                    _panelDisplyModeChanging = false;
                }
            }
        }

        /// <summary>
        /// Sets section heights for the current _xPanelDisplayMode using stored settings. The
        /// available height is computed first, but it is used only for the pocket-size default.
        /// </summary>
        private void setViewPanelSize()
        {

            #region Get the total size
            int totalHeight = this.topPanelEx.Height;
            totalHeight -= this.TopBannerPanelEx.Height;
            // The bottom bar and quick reply panel are subtracted only when visible. For example,
            // a top panel of 600, a banner of 40 and a visible bar of 30 with quick reply hidden
            // leaves 530.
            if (this.barBottom.Visible == true) totalHeight -= this.barBottom.Height;
            if (this.QuickReplypanelEx.Visible == true) totalHeight -= this.QuickReplypanelEx.Height;
            #endregion

            #region Get the Panels' Height
            if (_xPanelDisplayMode == ViewXPanelDisplayMode.StandardMode)
            {
                bool viewParticipant = GarneVo.Utils.ProjectUtils.GetViewParticipants();
                bool viewRelatedEmails = GarneVo.Utils.ProjectUtils.GetViewRelatedEmails();
                bool viewAttachment = GarneVo.Utils.ProjectUtils.GetViewAttachments();
                // In standard mode, each section the settings show gets its stored height, and a
                // stored 0 falls back to 80.
                if (viewParticipant == true)
                {
                    int height = GarneVo.Utils.ProjectUtils.GetViewParticipantPanelHeight();
                    if (height == 0)
                    {
                        this.ParticipantpanelEx.Height = 80;
                    }
                    else
                    {
                        this.ParticipantpanelEx.Height = height;
                    }
                }
                else
                {
                    // A section the settings hide is collapsed to its title bar height, its body
                    // is hidden, and its close button is switched to the expand image and tooltip.
                    this.ParticipantPanelContainer.Hide();
                    this.ParticipantpanelEx.Height = this.ParticipantPanelTitle.Height;
                    this.btnParticipantClose.Image = ElteLor.Properties.Resources.ku_up;
                    this.btnParticipantClose.Tooltip = "Expand";
                }
                if (viewRelatedEmails == true)
                {
                    int height = GarneVo.Utils.ProjectUtils.GetViewRelatedEmailsPanelHeight();
                    if (height == 0)
                    {
                        this.RelatedEmailsPanelEx.Height = 80;
                    }
                    else
                    {
                        this.RelatedEmailsPanelEx.Height = height;
                    }
                }
                else
                {
                    this.RelatedEmailsPanelContainer.Hide();
                    this.RelatedEmailsPanelEx.Height = this.RelatedEmailsPanelTitle.Height;
                    this.btnRelatedEmailsClose.Image = ElteLor.Properties.Resources.ku_up;
                    this.btnRelatedEmailsClose.Tooltip = "Expand";
                }
                if (viewAttachment == true)
                {
                    int height = GarneVo.Utils.ProjectUtils.GetViewAttachmentsPanelHeight();
                    if (height == 0)
                    {
                        this.AttachmentsPanelEx.Height = 80;
                    }
                    else
                    {
                        this.AttachmentsPanelEx.Height = height;
                    }
                }
                else
                {
                    this.AttachmentsPanelContainer.Hide();
                    this.AttachmentsPanelEx.Height = this.AttachmentsPanelTitle.Height;
                    this.btnAttachmentClose.Image = ElteLor.Properties.Resources.ku_up;
                    this.btnAttachmentClose.Tooltip = "Expand";
                }
            }
            else
            {
                int height = GarneVo.Utils.ProjectUtils.GetViewPockPocketSizePanelHeight();
                if (height == 0)
                {
                    // With no stored pocket height, the default is an eighth of the available
                    // height using integer division, so 530 gives 66.
                    this.PockedSizeModePanelEx.Height = totalHeight / 8;
                }
                else
                {
                    this.PockedSizeModePanelEx.Height = height;
                }
            }
            #endregion
        }

        /// <summary>
        /// Reapplies the show or hide settings for the three sections, and their heights, once the
        /// panel has started.
        /// </summary>
        private void setViewPanelState()
        {
            if (_panelStarted == true)
            {

                bool viewParticipant = GarneVo.Utils.ProjectUtils.GetViewParticipants();
                bool viewRelatedEmails = GarneVo.Utils.ProjectUtils.GetViewRelatedEmails();
                bool viewAttachment = GarneVo.Utils.ProjectUtils.GetViewAttachments();
                if (viewParticipant == true)
                {
                    int height = GarneVo.Utils.ProjectUtils.GetViewParticipantPanelHeight();
                    if (height == 0)
                    {
                        this.ParticipantpanelEx.Height = 80;
                    }
                    else
                    {
                        this.ParticipantpanelEx.Height = height;
                    }
                    // Unlike setViewPanelSize, this also shows the section body again, so a
                    // section collapsed earlier can be reopened.
                    this.ParticipantPanelContainer.Show();
                }
                else
                {
                    this.ParticipantpanelEx.Height = this.ParticipantPanelTitle.Height;
                    this.ParticipantPanelContainer.Hide();
                }
                if (viewRelatedEmails == true)
                {
                    int height = GarneVo.Utils.ProjectUtils.GetViewRelatedEmailsPanelHeight();
                    if (height == 0)
                    {
                        this.RelatedEmailsPanelEx.Height = 80;
                    }
                    else
                    {
                        this.RelatedEmailsPanelEx.Height = height;
                    }
                    this.RelatedEmailsPanelContainer.Show();
                }
                else
                {
                    this.RelatedEmailsPanelEx.Height = this.RelatedEmailsPanelTitle.Height;
                    this.RelatedEmailsPanelContainer.Hide();
                }
                if (viewAttachment == true)
                {
                    int height = GarneVo.Utils.ProjectUtils.GetViewAttachmentsPanelHeight();
                    if (height == 0)
                    {
                        this.AttachmentsPanelEx.Height = 80;
                    }
                    else
                    {
                        this.AttachmentsPanelEx.Height = height;
                    }
                    this.AttachmentsPanelContainer.Show();
                }
                else
                {
                    this.AttachmentsPanelEx.Height = this.AttachmentsPanelTitle.Height;
                    this.AttachmentsPanelContainer.Hide();
                }
                // An open button is visible exactly when its section is hidden.
                this.btnParticipantOpen.Visible = !viewParticipant;
                this.btnRelatedEmailsOpen.Visible = !viewRelatedEmails;
                this.btnAttachmentOpen.Visible = !viewAttachment;
            }
            // Quick reply state is applied even before the panel has started, outside the
            // _panelStarted check.
            bool viewQuickReply = GarneVo.Utils.RegisterUtils.IsQuickReplyEnabled();
            SetViewQuickReplyState(viewQuickReply);
        }
        #endregion

        #region Common methods
        /// <summary>
        /// Switch the XPanel view mode.
        /// </summary>
        private void switchXpanelDisplayMode(ViewXPanelDisplayMode panelDisplayMode, int parentHeight)
        {
            //set the tooltip message
            this.btnParticipantZoom.Tooltip = GarneVo.Utils.ResourceUtils.GetMessage("ZoomIn");
            this.btnRelatedEmailZoom.Tooltip = GarneVo.Utils.ResourceUtils.GetMessage("ZoomIn");
            this.btnAttachmentZoom.Tooltip = GarneVo.Utils.ResourceUtils.GetMessage("ZoomIn");
            this.btnSearchContentHtml.Tooltip = GarneVo.Utils.ResourceUtils.GetMessage("Search");
            this.btnSearchContentTxt.Tooltip = GarneVo.Utils.ResourceUtils.GetMessage("Search");
            this.btnSearchParticipants.Tooltip = GarneVo.Utils.ResourceUtils.GetMessage("Search");
            this.btnSearchRelatedEmail.Tooltip = GarneVo.Utils.ResourceUtils.GetMessage("Search");
            this.btnSearchAttachments.Tooltip = GarneVo.Utils.ResourceUtils.GetMessage("Search");
            //end:

            switch (panelDisplayMode)
            {
            case ViewXPanelDisplayMode.StandardMode:
                // Adding a control to topPanelEx takes it out of its current parent, such as a tab
                // page from pocket-size mode. The order of these Add calls and the BringToFront
                // calls sets the z-order that docking follows.
                this.topPanelEx.Controls.Add(this.ParticipantexpandableSplitter);
                this.topPanelEx.Controls.Add(this.ParticipantpanelEx);
                this.ParticipantexpandableSplitter.BringToFront();
                this.panelMoreAEM.BringToFront();
                // Which panel is brought to the front depends on whether content is shown as HTML
                // or as text.
                if (this._contentContentDisplayWay == ViewContentDisplayWay.Html)
                {
                    this.backPanelEx.BringToFront();
                }
                else
                {
                    this.topPanelEx.BringToFront();
                }
                this.topPanelEx.Controls.Add(this.RelatedEmailsexpandableSplitter);
                this.topPanelEx.Controls.Add(this.RelatedEmailsPanelEx);
                this.topPanelEx.Controls.Add(this.AttachmentexpandableSplitter);
                this.topPanelEx.Controls.Add(this.AttachmentsPanelEx);
                this.topPanelEx.Controls.Add(this.QuickReplayexpandableSplitter);
                this.topPanelEx.Controls.Add(this.QuickReplypanelEx);
                // The pocket panel's current height is saved here, before it is set to 0 further
                // down; saving it later would store 0.
                if (_panelStarted == true || _panelDisplyModeChanging == true)
                {
                    GarneVo.Utils.ProjectUtils.SetViewPockPocketSizePanelHeight(PockedSizeModePanelEx.Height);
                }
                //modify the dock style
                this.ParticipantpanelEx.Dock = DockStyle.Bottom;
                this.RelatedEmailsPanelEx.Dock = DockStyle.Bottom;
                this.AttachmentsPanelEx.Dock = DockStyle.Bottom;
                this.QuickReplypanelEx.Dock = DockStyle.Bottom;
                // end modify
                this.btnParticipantClose.Visible = true;
                this.btnRelatedEmailsClose.Visible = true;
                this.btnAttachmentClose.Visible = true;
                this.RelatedEmailsexpandableSplitter.Visible = true;
                this.ParticipantexpandableSplitter.Visible = true;
                this.AttachmentexpandableSplitter.Visible = true;
                // Sizes and visibility are restored from settings only once started or during a
                // menu-driven switch; on an earlier call only the docking and controls are
                // prepared.
                if (_panelStarted == true || _panelDisplyModeChanging == true)
                {
                    setViewPanelSize();
                    setViewPanelState();
                }
                // The pocket container is collapsed and hidden because its sections now live in
                // topPanelEx.
                this.PockedSizeModePanelEx.Height = 0;
                this.PockedSizeModeExpandableSplitter.Visible = false;
                this.PockedSizeModePanelEx.Visible = false;
                break;
            case ViewXPanelDisplayMode.PocketSize:
                // setViewPanelSize takes its else branch here only if _xPanelDisplayMode is
                // already PocketSize, which the menu handler ensures before calling.
                if (_panelStarted == true || _panelDisplyModeChanging == true)
                {
                    setViewPanelSize();
                }
                // Close buttons and the per-section splitters are hidden, since each section fills
                // its own tab page in this mode.
                this.btnParticipantClose.Visible = false;
                this.btnRelatedEmailsClose.Visible = false;
                this.btnAttachmentClose.Visible = false;
                this.PockedSizeModeExpandableSplitter.Visible = true;
                this.PockedSizeModePanelEx.Visible = true;
                this.ParticipantexpandableSplitter.Visible = false;
                this.RelatedEmailsexpandableSplitter.Visible = false;
                this.AttachmentexpandableSplitter.Visible = false;

                this.ParticipantpanelEx.Visible = true;
                this.ParticipantpanelEx.Dock = DockStyle.Fill;
                this.ParticipantPanelContainer.Visible = true;
                this.RelatedEmailsPanelEx.Visible = true;
                this.RelatedEmailsPanelEx.Dock = DockStyle.Fill;
                this.RelatedEmailsPanelContainer.Visible = true;
                this.AttachmentsPanelEx.Visible = true;
                this.AttachmentsPanelEx.Dock = DockStyle.Fill;
                this.AttachmentsPanelContainer.Visible = true;
                // Each section is moved into its tab page, which removes it from topPanelEx, and
                // fills that page.
                this.TabControlPanel_Participant.Controls.Add(this.ParticipantpanelEx);
                this.tabControlPanel_RelatedEmails.Controls.Add(this.RelatedEmailsPanelEx);
                this.tabControlPanel_Attachments.Controls.Add(this.AttachmentsPanelEx);
                // Quick reply state is reapplied directly because setViewPanelState is not called
                // in this branch.
                bool viewQuickReply = GarneVo.Utils.RegisterUtils.IsQuickReplyEnabled();
                SetViewQuickReplyState(viewQuickReply);
                break;
            // Any other mode leaves the layout unchanged apart from the tooltips set above.
            default:
                break;
            }
        }
        #endregion
    }
}
