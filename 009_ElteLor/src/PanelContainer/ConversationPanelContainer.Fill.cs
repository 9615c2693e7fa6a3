/*
 * Builds and fills a conversation panel from the current conversation, and runs the mail and
 * attachment actions started from it. analyzeEmail reads the mail named by _entryID and _storeID,
 * builds and scores it with the shared parse engine, records its conversation index and hands the
 * result to OnAnaliedEmail subscribers. ReloadResource reapplies localized resources, and the fill
 * methods push the collections of _conversationModel.CurrentConversation into the participant,
 * related-email and attachment grids and the custom-mode menus. Mail actions go through
 * _rdoMailComManager. When a call fails with MAPI_E_NOT_FOUND, the stored record is deleted
 * through _conversationBusines and the conversation is refreshed, while the isCancelMove field can
 * stop a running delete loop.
 */
#region Using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using ZenmeNex.GarneVo;
using ElteLor.Properties;
using SbmLib;
using ElteLor.ConversationController;
using ElteLor.GarneVoRule;
using Redemption;

#endregion
namespace ElteLor.PanelContainer
{
    /// <summary>
    /// 会话面板布局类
    /// </summary>
    internal partial class ConversationPanelContainer : UserControl, IConversationView
    {
        #region AnalyzeEmail

        /// <summary>
        /// Analyzes the mail named by _entryID and _storeID on the calling thread and passes the
        /// resulting related-email record to OnAnaliedEmail. The steps run in a fixed order: read
        /// the mail, build it with the synthesizer, read the stored record back, score it, then
        /// register its conversation index. Any exception ends the method at the catch, so the
        /// event is not raised for a mail that failed part way.
        /// </summary>
        private void analyzeEmail()
        {
            try
            {
                // Returns early when the entry ID is already listed in the shared
                // AnalyzingEmailEntrys collection, so the same mail is not built a second time
                // while it is listed there.
                if (GarneVo.AnalyzeMail.RdoMailSynthesizer.AnalyzingEmailEntrys.Contains(_entryID))
                {
                    return;
                }

                // A null result from the reader ends the method quietly, with no error shown and
                // no event raised.
                RDOMail rdoMail = _rdoMailComManager.ReadRdoMail(_entryID, _storeID);

                if (rdoMail == null) return;
                // Stops when the folder check on the mail's parent returns true, so mails in those
                // folders are never built or scored.
                if (GarneVo.ComLib.RdoMailManager.IsExistDeletedOrJunkFolders(rdoMail.Parent)) return;

                GarneVo.AnalyzeMail.RdoMailSynthesizer rdoMailSynthesizer =
                    new GarneVo.AnalyzeMail.RdoMailSynthesizer((CSbmApi) _sbmLibManager.ElmEngine,
                                                                    _sbmLibManager.ElmEngineContactbook);
                string workingFolder = GarneVo.Utils.RegisterUtils.GetWorkingFolder(false);
                // The parse is started on the working folder before AnalyzeBuild runs, and the
                // synthesizer was given the same engine, so the build works inside this parse.
                _sbmLibManager.ElmEngine.StartParse(workingFolder);
                rdoMailSynthesizer.AnalyzeBuild(rdoMail, true, false);

                // The record is read back by entry ID only after the build step, so scoring and
                // the index lookup work on what the business layer holds at that point.
                GarneVo.DataSource.RelatedEmail relatedEmail =
                    _conversationBusines.GetRelatedEmail(_entryID);

                GarneVo.AnalyzeMail.RdoMailPointsStatistics rdoMailPointsStatistics =
                    new GarneVo.AnalyzeMail.RdoMailPointsStatistics((CSbmApi) _sbmLibManager.ElmEngine);
                // Queue work is switched to non-async before scoring, so both scoring calls are
                // issued on this thread ahead of the index lookup and the event below.
                rdoMailPointsStatistics.SetQueueBusinessIsAsync(false);
                rdoMailPointsStatistics.ScoreingEmail(relatedEmail);
                rdoMailPointsStatistics.ScoreingReplyForwardEmail(relatedEmail);

                relatedEmail.ConversationIndex =
                    _conversationBusines.GetConversationIndex(relatedEmail.EmailID);
                // The index is registered only when it is non-empty, and only for Inbox (slot 0)
                // and SentItems (slot 1); any other store type is skipped. For example, an Inbox
                // mail whose index is "X" leads to AddConversationIndex(EmailID, 0, "X").
                if (!string.IsNullOrEmpty(relatedEmail.ConversationIndex))
                {
                    switch (relatedEmail.relatedEmailType)
                    {
                        case GarneVo.DataSource.RelatedEmail.EmailStoreTypes.Inbox:
                            GarneVo.Business.EmailAssociativeDictionary.AddConversationIndex(
                                relatedEmail.EmailID, 0, relatedEmail.ConversationIndex);
                            break;
                        case GarneVo.DataSource.RelatedEmail.EmailStoreTypes.SentItems:
                            GarneVo.Business.EmailAssociativeDictionary.AddConversationIndex(
                                relatedEmail.EmailID, 1, relatedEmail.ConversationIndex);
                            break;
                    }
                }

                // The null check keeps the call from throwing when nobody has subscribed to the
                // event.
                if (OnAnaliedEmail != null)
                {
                    OnAnaliedEmail(relatedEmail);
                }
            }
            catch (Exception e)
            {
                // Failures are shown to the user through Errors.Show rather than rethrown, so a
                // caller such as the load-failure handler below keeps running.
                GarneVo.Utils.Errors.Show(e);
            }
        }

        /// <summary>
        /// When loading the conversation fails, the mail is analyzed directly, so OnAnaliedEmail
        /// listeners still receive a record for it.
        /// </summary>
        private void _conversationModel_LoadConversationDefeated(object sender, EventArgs e)
        {
            analyzeEmail();
        }

        #endregion

        /// <summary>
        /// AnlyzeEmail Delayed Completed  
        /// </summary>
        /// <param name="analyzeType"></param>
        private void analyzeBackgroundWorker_OnAnalyCompleted(GarneVo.AnalyzeMail.StructAnalyzes.AnalyzeType analyzeType)
        {
        }

        #region ReloadResource

        /// <summary>
        /// Reapplies localized text and layout from the control's resource set to each widget, then
        /// reloads the three title names and the subject label from message resources. Resource
        /// keys do not always match field names, for example lblContentTextTitle uses
        /// "threadCaption" and btnContentHtml uses "btnBack", so renaming a control means checking
        /// its key here.
        /// </summary>
        public void ReloadResource()
        {
            try
            {
                GarneVo.Utils.ComponentResourceManager resources = new GarneVo.Utils.ComponentResourceManager(typeof(ConversationPanelContainer));
                resources.ApplyResources(this.contextMenuStripContent, "contextMenuStripContent");
                resources.ApplyResources(this.openToolStripMenuItem, "openToolStripMenuItem");
                resources.ApplyResources(this.replyToolStripMenuItem, "replyToolStripMenuItem");
                resources.ApplyResources(this.replyAllToolStripMenuItem, "replyAllToolStripMenuItem");
                resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
                resources.ApplyResources(this.copySelectionToolStripMenuItem, "copySelectionToolStripMenuItem");
                resources.ApplyResources(this.ExpandedFacepanelEx, "ExpandedFacepanelEx");
                resources.ApplyResources(this.reflectionImage5, "reflectionImage5");
                resources.ApplyResources(this.reflectionImage4, "reflectionImage4");
                resources.ApplyResources(this.reflectionImage3, "reflectionImage3");
                resources.ApplyResources(this.reflectionImage2, "reflectionImage2");
                resources.ApplyResources(this.reflectionImage1, "reflectionImage1");
                resources.ApplyResources(this.MainexpandablePanel, "MainexpandablePanel");
                resources.ApplyResources(this.topPanelEx, "ToppanelEx");
                resources.ApplyResources(this.ContentpanelEx, "ContentpanelEx");
                resources.ApplyResources(this.ContentTitlepanelEx, "ContentTitlepanelEx");
                resources.ApplyResources(this.lblContentTextTitle, "threadCaption");

                resources.ApplyResources(this.btnContentText, "btnContentNext");
                resources.ApplyResources(this.imageContentTextTitle, "ContentreflectionImage");
                resources.ApplyResources(this.ParticipantexpandableSplitter, "ParticipantexpandableSplitter");
                resources.ApplyResources(this.ParticipantPanelTitle, "ParticipantPanelTitle");
                resources.ApplyResources(this.Participantlabel, "Participantlabel");
                resources.ApplyResources(this.btnParticipantClose, "btnParticipantClose");
                resources.ApplyResources(this.ParticipantreflectionImage, "ParticipantreflectionImage");
                resources.ApplyResources(this.RelatedEmailsexpandableSplitter, "RelatedEmailsexpandableSplitter");
                resources.ApplyResources(this.RelatedEmailsPanelTitle, "RelatedEmailsPanelTitle");
                resources.ApplyResources(this.btnRelatedEmailsClose, "btnRelatedEmailsClose");
                resources.ApplyResources(this.RelatedEmailsreflectionImage, "RelatedEmailsreflectionImage");
                resources.ApplyResources(this.AttachmentexpandableSplitter, "AttachmentexpandableSplitter");
                resources.ApplyResources(this.AttachmentsPanelTitle, "AttachmentsTitlepanelEx");
                resources.ApplyResources(this.Attachmentslabel, "Attachmentslabel");
                resources.ApplyResources(this.btnAttachmentClose, "btnAttachmentClose");
                resources.ApplyResources(this.AttachmentsreflectionImage, "AttachmentsreflectionImage");
                resources.ApplyResources(this.TopClosebuttonItem, "TopClosebuttonItem");
                resources.ApplyResources(this.barBottom, "barBottom");
                resources.ApplyResources(this.btnParticipantOpen, "btnParticipantOpen");
                resources.ApplyResources(this.btnRelatedEmailsOpen, "btnRelatedEmailsOpen");
                resources.ApplyResources(this.btnAttachmentOpen, "btnAttachmentOpen");
                resources.ApplyResources(this.BackContentpanelEx, "BackContentpanelEx");
                resources.ApplyResources(this.BackContentTitlepanelEx, "BackContentTitlepanelEx");
                resources.ApplyResources(this.lblContentHtmlTitle, "BackContentlabel");
                resources.ApplyResources(this.btnContentHtml, "btnBack");
                resources.ApplyResources(this.imageContentHtmlTitle, "BackTitlereflectionImage");

                resources.ApplyResources(this.btnSend, "btnSend");
                resources.ApplyResources(this.textBoxQuickReplayContent, "textBoxQuickReplayContent");

                resources.ApplyResources(this.buttonItem_Reply, "buttonItem_Replay");
                resources.ApplyResources(this.buttonItem_ReplyAll, "buttonItem_ReplyAll");


                resources.ApplyResources(this.buttonItem_DisplayView, "buttonItem_DisplayView");
                resources.ApplyResources(this.lblContentHtmlTitle, "BackContentlabel");
                resources.ApplyResources(this.labelLoading, "labelLoading");

                resources.ApplyResources(this.btnMoreAEM, "btnMoreAEM");
                resources.ApplyResources(this.mainMenuButtons, "mainMenuButtons");
                resources.ApplyResources(this.menuTopConversationSmailMode, "menuSmallMode");
                resources.ApplyResources(this.menuTopConversationMediumMode, "menuMediumMode");
                resources.ApplyResources(this.menuTopConversationLargeMode, "menuLargeMode");
                resources.ApplyResources(this.menuHtmlMode, "menuHtmlMode");
                resources.ApplyResources(this.menuTextMode, "menuTextMode");
                resources.ApplyResources(this.menuAEMOrder, "menuAEMOrder");
              
                resources.ApplyResources(this.btnCollapsePanel, "btnCollapsePanel");
                resources.ApplyResources(this.btnHidePanel, "btnHidePanel");
                // The control's own "$this" resources are applied after all child widgets.
                resources.ApplyResources(this, "$this");
                // The title names are kept in fields; they are read from messages, not from the
                // resource set applied above.
                this._participantLabelTitleName = GarneVo.Utils.ResourceUtils.GetMessage("ParticipantLabelTitle");
                this._relatedEmailLabelTitleName = GarneVo.Utils.ResourceUtils.GetMessage("RelatedEmailLabelTitle");
                this._AttachmentsLabelTitleName = GarneVo.Utils.ResourceUtils.GetMessage("AttachmentsLabelTitle");

                // This assignment comes after the "threadCaption" resources were applied at the
                // top, so the "ContentSubject" message replaces that label text.
                this.lblContentTextTitle.Text = GarneVo.Utils.ResourceUtils.GetMessage("ContentSubject");
                // Only in the new display way is a license file path built: Licensing.rtf in the
                // application path by default, or Licensed.rtf once the activation check returns
                // true.
                if (this._displayWay == ConversationDisplayWays.NewDisplayWay)
                {
                    String applicationpath =GarneVo.Utils.Helper.ConfigHelper.GetApplicationPath();
                    String licensePath = Path.Combine(applicationpath, "Licensing.rtf");
                    if (GarneVo.Utils.ProjectUtils.IsActived())
                    {
                        licensePath = Path.Combine(applicationpath, "Licensed.rtf");
                    }
                  
                    File.Exists(licensePath);
                }
            }
            catch (Exception e)
            {
                // A failure part way leaves the remaining widgets with their previous resources
                // and is only shown, not rethrown.
                GarneVo.Utils.Errors.Show(e);
            }
        }

        #endregion

        #region Load Conversation

        /// <summary>
        /// Load Text of Conversation
        /// </summary>
        private void fillConversationText()
        {
            // The flag is set before Load, so it is already in place when the conversation text is
            // loaded.
            conversationText.IsConversation = true;
            conversationText.Load(_conversationModel.CurrentConversation.ConversationTextContent);
        }        

        /// <summary>
        /// Load Html of Conversation
        /// </summary>
        private void fillConversationHtml()
        {     
            conversationHtml.Load(_conversationModel.CurrentConversation.ConversationHtmlFilePath);
        }

        /// <summary>
        /// Load Html of Conversation
        /// </summary>
        private void fillConversationHtml(string aemPosition)
        {
            // Same as the overload above, but passes aemPosition through to the loader together
            // with the HTML file path.
            conversationHtml.Load(_conversationModel.CurrentConversation.ConversationHtmlFilePath, aemPosition);
        }

        /// <summary>
        /// Load Participants
        /// </summary>
        private void fillConversationParticipants()
        {
            try
            {
                // A null or empty participant list leaves the grid without a reload, so it keeps
                // whatever it showed before.
                if (_conversationModel.CurrentConversation.Participants != null &&
                    _conversationModel.CurrentConversation.Participants.Count > 0)
                {
                    // All three grid inputs are cast to their concrete collection types and
                    // assigned before LoadParticipants, which is called last.
                    advTreeGridParticipant.RealParticipants = (GarneVo.DataSource.ParticipantCollection)
                                                              _conversationModel.CurrentConversation.Participants;
                    advTreeGridParticipant.RealAems =
                        (GarneVo.DataSource.AEMCollection) _conversationModel.CurrentConversation.AEMs;
                    advTreeGridParticipant.ActiveParticipants =
                        (GarneVo.DataSource.ActivitesParticipant)
                        _conversationModel.CurrentConversation.ActivitesParticipants;
                    advTreeGridParticipant.LoadParticipants();
                }
            }
            catch (Exception e)
            {
                GarneVo.Utils.Errors.Show(e);
            }
        }

        /// <summary>
        /// Load RelatedEmails
        /// </summary>
        private void fillConversationRelatedEmails()
        {
            try
            {
                if (_conversationModel.CurrentConversation.RelatedEmails != null &&
                    _conversationModel.CurrentConversation.RelatedEmails.Count > 0)
                {
                    // Filter conditions are reset before the new collection is assigned and
                    // loaded, so filters from a previous conversation do not carry over.
                    advTreeGridRelatedEmail.RestFilterConditions();

                    advTreeGridRelatedEmail.RealRelatedEmails = (GarneVo.DataSource.RelatedEmailCollection 
                        ) _conversationModel.CurrentConversation.RelatedEmails;
                    advTreeGridRelatedEmail.LoadRelatedEmails();
                    // The active email is marked after LoadRelatedEmails, so the marking works on
                    // the freshly loaded nodes.
                    advTreeGridRelatedEmail.MarkActiveRelatedEmail((GarneVo.DataSource.ActivitesRelatedEmail)_conversationModel.CurrentConversation.
                                                                       ActivitesRelatedEmail);
                }
            }
            catch (Exception e)
            {
                GarneVo.Utils.Errors.Show(e);
            }
        }

        /// <summary>
        /// Load Attachments
        /// </summary>
        private void fillConversationAttachments()
        {
            try
            {
                // As with the other grids, a null or empty attachment list skips the reload
                // entirely.
                if (_conversationModel.CurrentConversation.Attachments != null &&
                    _conversationModel.CurrentConversation.Attachments.Count > 0)
                {
                    advTreeGridAttachment.RealAttachments = (GarneVo.DataSource.AttachmentCollection
                        ) _conversationModel.CurrentConversation.Attachments;
                    advTreeGridAttachment.LoadAttachments();
                    // The attachments to mark as active come from the Attachments of the
                    // conversation's active related email, not from the full attachment list.
                    advTreeGridAttachment.MarkActiveAttachment(((GarneVo.DataSource.ActivitesRelatedEmail)
                                                               _conversationModel.CurrentConversation.
                                                                   ActivitesRelatedEmail).Attachments);
                }
            }
            catch (Exception e)
            {
                GarneVo.Utils.Errors.Show(e);
            }
        }

        /// <summary>
        /// Resume Load CustomModes
        /// </summary>
        private void fillCustomModes()
        {
            try
            {
                // Walks the sub-items from last to first, so removing an item does not shift the
                // positions still to be visited. Every item whose Tag converts to a non-empty
                // string is removed, and the items added below carry a CustomModelID as their Tag.
                // The same index i is used for both menus, so both hold their items in the same
                // order.
                for (int i = menuRelatedEmailMode.SubItems.Count - 1; i >= 0; i--)
                {
                    if (!string.IsNullOrEmpty(menuRelatedEmailMode.SubItems[i].Tag.ToString()))
                    {
                        menuRelatedEmailMode.SubItems.Remove(menuRelatedEmailMode.SubItems[i]);
                    }
                    if (!string.IsNullOrEmpty(menuTopRelatedEmailMode.SubItems[i].Tag.ToString()))
                    {
                        menuTopRelatedEmailMode.SubItems.Remove(menuTopRelatedEmailMode.SubItems[i]);
                    }
                }
                // Nothing is inserted when _sharedCEMCustomModes is null, even if the major mode
                // has a condition, because only the shared list is tested here.
                if (_sharedCEMCustomModes != null)
                {
                    // Custom items are inserted from position 3 onward, and index moves forward by
                    // one per inserted item, so they keep their insertion order.
                    int index = 3;
                    // The major mode, when its condition is non-empty, goes first as its own
                    // group, with a red flag image and a highlighted text colour.
                    if (!string.IsNullOrEmpty(_majorCEMCustomMode.Condition))
                    {
                        ButtonItem item = new ButtonItem();
                        item.Text = _majorCEMCustomMode.Condition;
                        item.OptionGroup = "ViewMode";
                        item.BeginGroup = true;
                        item.Tag = _majorCEMCustomMode.CustomModelID;
                        item.ForeColor = Color.LightGoldenrodYellow;
                        item.Image = Resources.redflag;
                        item.ImageFixedSize = new Size(16, 16);
                        this.menuRelatedEmailMode.SubItems.Insert(index, item);
                        // Each menu gets its own cloned instance, and each instance is wired to
                        // the handler for its own menu.
                        ButtonItem itemTop = item.Clone() as ButtonItem;
                        this.menuTopRelatedEmailMode.SubItems.Insert(index, itemTop);
                        item.CheckedChanged += menuCEMCustomMode_CheckedChanged;
                        itemTop.CheckedChanged += menuTopCEMCustomMode_CheckedChanged;
                        index++;
                    }
                    foreach (GarneVo.DataSource.CEMCustomMode model in _sharedCEMCustomModes)
                    {
                        ButtonItem item = new ButtonItem();
                        item.Text = model.Condition;
                        item.OptionGroup = "ViewMode";
                        // Only the first shared item starts a group, and only when no major item
                        // was inserted. For example, with a major item index is already 4 here, so
                        // no shared item gets BeginGroup.
                        if (index == 3)
                            item.BeginGroup = true;
                        item.Tag = model.CustomModelID;
                        this.menuRelatedEmailMode.SubItems.Insert(index, item);
                        ButtonItem itemTop = item.Clone() as ButtonItem;
                        this.menuTopRelatedEmailMode.SubItems.Insert(index, itemTop);
                        item.CheckedChanged += menuCEMCustomMode_CheckedChanged;
                        itemTop.CheckedChanged += menuTopCEMCustomMode_CheckedChanged;
                        index++;
                    }
                }
            }
            catch (Exception e)
            {
                GarneVo.Utils.Errors.Show(e);
            }
        }

        #endregion

        #region CurrentConversationMethod

        /// <summary>
        /// Verify that the e-mail is your current conversation address
        /// </summary>
        /// <param name="emailAddress">e-mail addresss</param>
        /// <returns>
        /// true:address is an email address of a conversation
        /// false:address not of a contact's email address
        /// </returns>
        private bool isAddressInCurrentCovnersation(string emailAddress)
        {
            // Compares the address against the sender and every recipient of each AEM in the
            // current conversation, trimmed and lower-cased, and stops at the first match. It
            // returns false when there is no current conversation or it has no AEMs.
            bool isAddressInCurrentCovnersation = false;
            emailAddress = emailAddress.Replace("\r", "").Replace(";", "");
            if (_conversationModel.CurrentConversation != null &&
                _conversationModel.CurrentConversation.AEMs != null)
            {
                foreach (GarneVo.DataSource.AEM model in _conversationModel.CurrentConversation.AEMs)
                {
                    if (!string.IsNullOrEmpty(model.sendEmailAddress) &&
                        model.sendEmailAddress.ToLower().Trim().Equals(emailAddress.ToLower().Trim()))
                    {
                        isAddressInCurrentCovnersation = true;
                        break;
                    }
                    if (model.Recipients != null && model.Recipients.Count > 0)
                    {
                        foreach (GarneVo.DataSource.Recipient recipient in model.Recipients)
                        {
                            if (!string.IsNullOrEmpty(recipient.EmailAddress) &&
                                recipient.EmailAddress.ToLower().Trim().Equals(emailAddress.ToLower().Trim()))
                            {
                                isAddressInCurrentCovnersation = true;
                                // This break only leaves the recipient loop; the check below then
                                // leaves the AEM loop as well.
                                break;
                            }
                        }
                        if (isAddressInCurrentCovnersation) break;
                    }
                }
            }
            return isAddressInCurrentCovnersation;
        }

        /// <summary>
        /// Set Change of an email BG
        /// </summary>
        /// <param name="relatedEmail">RelatedEmail</param>
        private void connect_OutlookEmailModified(GarneVo.DataSource.RelatedEmail relatedEmail)
        {
            // Updates the read state of the changed email in the grid and then stores the new
            // record in both the current conversation and the cached conversation, so the two
            // copies stay in step with the mail.
            try
            {
                if (relatedEmail.IsUnRead)
                {
                    advTreeGridRelatedEmail.MarkNodeUnRead("", relatedEmail);
                }
                else
                {
                    advTreeGridRelatedEmail.MarkNodeRead("", relatedEmail);
                }
                // The grid's active email is marked again after its read-state change.
                advTreeGridRelatedEmail.MarkActiveRelatedEmail(advTreeGridRelatedEmail.ActiveRelatedEmail);
                if(_conversationModel.CurrentConversation!=null&&_conversationModel.CurrentConversation.RelatedEmails!=null)
                {
                    // An index of -1 means the email is not in that collection, and then nothing
                    // is replaced there; the cached copy below is handled the same way.
                    int currentIndex=_conversationModel.CurrentConversation.RelatedEmails.FindRelatedEmailIndex(relatedEmail.EntryID);
                    if(currentIndex>-1)
                        _conversationModel.CurrentConversation.RelatedEmails[currentIndex] = relatedEmail;
                }
                if (_cacheConversation != null && _cacheConversation.RelatedEmails !=null)
                {
                    int cacheIndex=_cacheConversation.RelatedEmails.FindRelatedEmailIndex(relatedEmail.EntryID);
                    if(cacheIndex>-1)
                        _cacheConversation.RelatedEmails[cacheIndex] = relatedEmail;
                }
            }
            catch (Exception e)
            {
                GarneVo.Utils.Errors.Show(e);
            }
        }

        #endregion

        #region OutlookMethod

        #region Email

        /// <summary>
        /// Locate specific mail in Outlook, and display
        /// </summary>
        /// <param name="entryID">entryID of Outlook Mail</param>
        /// <param name="storeID">storeID of Outlook Mail</param>
        private void viewRelatedEmail(string entryID, string storeID)
        {
            // Switches the panel to show the conversation of the given mail. Empty IDs end the
            // call with nothing changed. On MAPI_E_NOT_FOUND it tells the user and removes stale
            // records; any other exception only resets StopOutlookSelect and is not shown.
            try
            {
                if (string.IsNullOrEmpty(entryID) || string.IsNullOrEmpty(storeID))
                {
                    return;
                }
                // The current conversation and its model data type are copied into the cache only
                // when leaving another view. When the view is already NormalEmail the cache is
                // left as is, so it keeps the state from before the first switch.
                if (_conversationWay != ViewConversationWay.NormalEmail)
                {
                    this._cacheConversation = (GarneVo.DataSource.Conversation) _conversationModel.CurrentConversation.Clone();
                    this._cacheModeDateType = _conversationModel.CurrentModelDataType;
                }
                _conversationWay = ViewConversationWay.NormalEmail;
                _conversationControl.RequestLoadConversation(entryID, storeID);
                // StopOutlookSelect is set after the load request, and the catch sets it back to
                // false when any step fails.
                Connect.StopOutlookSelect = true;
                _rdoMailComManager.SetOutlookMailUnRead(entryID, storeID, false);
            }
            catch (Exception e)
            {
                Connect.StopOutlookSelect = false;
                // After the prompt, the missing mail's record is deleted, then every other related
                // email is read once to probe for it, and each one that is also not found is
                // deleted. Deletions go through the business layer, not the collection being
                // iterated.
                if (e.Message.Contains("MAPI_E_NOT_FOUND"))
                {
                    MessageBoxEx.Show(GarneVo.Utils.ResourceUtils.GetMessage("message012"),GarneVo.Utils.ResourceUtils.GetMessage("prompt"),
                                      MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    try
                    {
                        this._conversationBusines.DeleteRelatedEmail(entryID);
                        foreach (GarneVo.DataSource.RelatedEmail model in _conversationModel.CurrentConversation.RelatedEmails)
                        {
                            try
                            {
                                this._rdoMailComManager.ReadRdoMail(model.EntryID, model.StoreID);
                            }
                            catch (Exception e1)
                            {
                                if (e1.Message.Contains("MAPI_E_NOT_FOUND"))
                                {
                                    this._conversationBusines.DeleteRelatedEmail(model.EntryID);
                                }
                            }
                        }
                        // A refresh is requested only when the missing mail is not the one this
                        // panel was built from; for that mail no refresh follows.
                        if (!entryID.Equals(_entryID))
                        {
                            this.RefreshConversation(RefreshConversationTypes.SwitchOutlookEmailType, _entryID,
                                                     _storeID);
                        }
                    }
                    catch (Exception ee)
                    {
                        GarneVo.Utils.Errors.Show(ee);
                    }
                }
            }
        }

        /// <summary>
        /// Open Outlook Inbox Email
        /// </summary>
        /// <param name="mailEntryID">Mail EntryID</param>
        /// <param name="mailStoreID">Mail StoreID</param>
        private void openRelatedEmailWithOutlook(string mailEntryID, string mailStoreID)
        {
            // Opens the mail through the manager. On MAPI_E_NOT_FOUND the user is told, the record
            // is deleted, and the panel is refreshed unless the missing mail is its own; any other
            // exception is dropped without a message.
            try
            {
                _rdoMailComManager.OpenOutlookMail(mailEntryID, mailStoreID);
            }
            catch (Exception e)
            {
                if (e.Message.Contains("MAPI_E_NOT_FOUND"))
                {
                    MessageBoxEx.Show(GarneVo.Utils.ResourceUtils.GetMessage("message012"),GarneVo.Utils.ResourceUtils.GetMessage("prompt"),
                                      MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    try
                    {
                        this._conversationBusines.DeleteRelatedEmail(mailEntryID);
                        if (!mailEntryID.Equals(_entryID))
                        {
                            this.RefreshConversation(RefreshConversationTypes.SwitchOutlookEmailType, _entryID,
                                                     _storeID);
                        }
                    }
                    catch (Exception ee)
                    {
                        GarneVo.Utils.Errors.Show(ee);
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as openRelatedEmailWithOutlook, but opens the mail through the RDO call; only
        /// MAPI_E_NOT_FOUND is handled and any other exception is dropped without a message.
        /// </summary>
        private void openRelatedEmailWithRdo(string mailEntryID, string mailStoreID)
        {
            try
            {
                _rdoMailComManager.OpenRdoMail(mailEntryID, mailStoreID);
            }
            catch (Exception e)
            {
                if (e.Message.Contains("MAPI_E_NOT_FOUND"))
                {
                    MessageBoxEx.Show(GarneVo.Utils.ResourceUtils.GetMessage("message012"),GarneVo.Utils.ResourceUtils.GetMessage("prompt"),
                                      MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    try
                    {
                        this._conversationBusines.DeleteRelatedEmail(mailEntryID);
                        if (!mailEntryID.Equals(_entryID))
                        {
                            this.RefreshConversation(RefreshConversationTypes.SwitchOutlookEmailType, _entryID,
                                                     _storeID);
                        }
                    }
                    catch (Exception ee)
                    {
                        GarneVo.Utils.Errors.Show(ee);
                    }
                }
            }
        }

        /// <summary>
        /// Reply  Mail
        /// </summary>
        /// <param name="mailEntryID">Mail EntryID</param>
        /// <param name="mailStoreID">Mail StoreID</param>
        /// <param name="isReplyAll">bool,True:Reply All,False:Only reply sender address</param>
        private void replyOutlookEmail(string mailEntryID, string mailStoreID, bool isReplyAll)
        {
            // A COMException from the reply call gets the same not-found prompt, and any other
            // exception goes to Errors.Show. The COMException clause has to stay first, since C#
            // rejects a specific catch placed after a general one.
            try
            {
                _rdoMailComManager.ReplyMail(mailEntryID, mailStoreID, isReplyAll);
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                MessageBoxEx.Show(GarneVo.Utils.ResourceUtils.GetMessage("message012"), GarneVo.Utils.ResourceUtils.GetMessage("prompt"),
                                      MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception e)
            {
                GarneVo.Utils.Errors.Show(e);
            }
        }

        /// <summary>
        /// Forward an email，rdo support HTML mode
        /// </summary>
        /// <param name="entryID">entryID of email</param>
        /// <param name="storeID">storeID of email</param>
        private void fowardEmail(string entryID, string storeID)
        {
            // With a null manager nothing happens. Unlike fowardOutlookEmail, every failure, COM
            // errors included, goes to Errors.Show.
            if (_rdoMailComManager != null)
            {
                try
                {
                    _rdoMailComManager.FowareMail(entryID, storeID);
                }
                catch (Exception exception)
                {
                    GarneVo.Utils.Errors.Show(exception);
                }
            }
        }

        /// <summary>
        /// The dictionary maps entry IDs to store IDs and is passed whole to the manager in a
        /// single call.
        /// </summary>
        private void fowardEmailAsAttachment(Dictionary<string, string> emails)
        {
            if (_rdoMailComManager != null)
            {
                try
                {
                    _rdoMailComManager.FowareMailAsAttachment(emails);
                }
                catch (Exception exception)
                {
                    GarneVo.Utils.Errors.Show(exception);
                }
            }
        }

        /// <summary>
        /// Forward Mail
        /// </summary>
        /// <param name="mailEntryID">Mail EntryID</param>
        /// <param name="mailStoreID">Mail StoreID</param>
        private void fowardOutlookEmail(string mailEntryID, string mailStoreID)
        {
            try
            {
                // Like replyOutlookEmail, COM failures get the not-found prompt and all others are
                // shown through Errors.Show.
                _rdoMailComManager.FowareMail(mailEntryID, mailStoreID);
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                MessageBoxEx.Show(GarneVo.Utils.ResourceUtils.GetMessage("message012"),GarneVo.Utils.ResourceUtils.GetMessage("prompt"),
                                      MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception e)
            {
                GarneVo.Utils.Errors.Show(e);
            }
        }


        /// <summary>
        /// Delete Emails
        /// </summary>
        /// <param name="relatedEmails"></param>
        private int deleteRelatedEmails(GarneVo.DataSource.RelatedEmailCollection relatedEmails)
        {
            // Deletes each mail in turn and returns how many deletions went through. For example,
            // with three mails where the second is not found, its record is removed, it is not
            // counted, and the result is 2.
            int num = 0;
            try
            {
                if (relatedEmails == null)
                    return num;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                foreach (GarneVo.DataSource.RelatedEmail relatedEmail in relatedEmails)
                {
                    string entryID = relatedEmail.EntryID;
                    string storeID = relatedEmail.StoreID;
                    try
                    {
                        // Cancelling returns the count deleted so far. On this path isCancelMove
                        // and the cursor are reset here, as the code below is skipped.
                        if (isCancelMove)
                        {
                            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                            this.isCancelMove = false;
                            return num;
                        }
                        _rdoMailComManager.DeleteMail(entryID, storeID);
                        num++;
                        // DoEvents lets pending window messages run between deletions, and the
                        // loop checks isCancelMove before each one.
                        System.Windows.Forms.Application.DoEvents();
                    }
                    catch (Exception exception1)
                    {
                        // A mail already gone from the store only has its stored record removed;
                        // any other per-mail failure is skipped and the loop moves on.
                        if (exception1.Message.Contains("MAPI_E_NOT_FOUND"))
                        {
                            this._conversationBusines.DeleteRelatedEmail(entryID);
                        }
                    }
                }
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            catch (Exception exception)
            {
                // On an outer failure the cursor is restored, and the count deleted so far is
                // still returned.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                GarneVo.Utils.Errors.Show(exception);
            }
            // The cancel flag is cleared on the normal path, so the next delete starts
            // uncancelled.
            this.isCancelMove = false;
            return num;
        }

        /// <summary>
        /// Asks for confirmation, then deletes each entry-ID/store-ID pair and refreshes the
        /// conversation after every deletion. An empty or null dictionary and a No answer both
        /// return without deleting anything.
        /// </summary>
        private void deleteRelatedEmails(Dictionary<string, string> emails)
        {
            if (emails == null || emails.Count == 0)
                return;
            DialogResult ret = MessageBoxEx.Show(
                GarneVo.Utils.ResourceUtils.GetMessage("message020"),GarneVo.Utils.ResourceUtils.GetMessage("question"),
                MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (ret == DialogResult.No)
            {
                return;
            }
            if (_rdoMailComManager != null)
            {
                foreach (string str in emails.Keys)
                {
                    try
                    {
                        // A cancel stops before the next deletion; the remaining pairs are left in
                        // place and the flag is cleared.
                        if (isCancelMove)
                        {
                            this.isCancelMove = false;
                            return;
                        }
                        _rdoMailComManager.DeleteMail(str, emails[str]);
                        Application.DoEvents();
                        this.RefreshConversation(RefreshConversationTypes.DeletedRelatedEmailType,
                                                 _entryID, _storeID);
                    }
                    catch (Exception e)
                    {
                        // For a mail already gone, a new ConversationBusiness looks up the stored
                        // record by entry ID and deletes it by that record's EntryID.
                        if (e.Message.Contains("MAPI_E_NOT_FOUND"))
                        {
                            GarneVo.Business.ConversationBusiness conversationBusiness =
                                new GarneVo.Business.ConversationBusiness();
                            GarneVo.DataSource.RelatedEmail relatedEmail =
                                conversationBusiness.GetRelatedEmail(str);
                            conversationBusiness.DeleteRelatedEmail(relatedEmail.EntryID);
                        }
                    }
                }
                // The flag is cleared after the loop; with a null manager both the loop and this
                // reset are skipped.
                this.isCancelMove = false;
            }
        }

        #endregion

        #region Attachment

        /// <summary>
        /// Looks up the attachment by MD5 in the current conversation and opens it only when the
        /// found attachment's FileMD5 equals the given string exactly, which is a case-sensitive
        /// comparison.
        /// </summary>
        private void openAttachemnt(string md5)
        {
            if (_conversationModel !=null)
            {
                GarneVo.DataSource.Attachment attachment =
                    _conversationModel.CurrentConversation.Attachments.FindAttachmentWithMd5(md5);
                if (attachment.FileMD5.Equals(md5))
                {
                    openAttachment(attachment);
                }
            }
        }

        /// <summary>
        /// Open attachment of rdo mail，take rdo mail as a Container
        /// </summary>
        /// <param name="attachment">attachment</param>
        private void openAttachment(GarneVo.DataSource.Attachment attachment)
        {
            // First tries to open the attachment itself from its parent mail; on any failure it
            // falls back to opening that whole mail through RDO. A null manager skips the first
            // attempt without any fallback.
            try
            {
                if (_rdoMailComManager != null)
                {
                    _rdoMailComManager.OpenAttachment(attachment.parentRelatedEmail.EntryID,
                                                      attachment.parentRelatedEmail.StoreID, attachment.FileMD5,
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
                catch (Exception ee)
                {
                    GarneVo.Utils.Errors.Show(ee);
                }
            }
        }

        /// <summary>
        /// A null or empty collection returns before the manager is used; otherwise the whole
        /// collection is forwarded in one call.
        /// </summary>
        private void forwardAttachments(GarneVo.DataSource.AttachmentCollection attachments)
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
            catch (Exception e)
            {
                GarneVo.Utils.Errors.Show(e);
            }
        }

        /// <summary>
        /// Save As
        /// </summary>
        /// <param name="attachments">attachment collection</param>
        private void saveAsAttachment(GarneVo.DataSource.AttachmentCollection attachments)
        {
            // More than one attachment goes to the collection overload. Exactly one goes to the
            // overload that takes its parent email and MD5, with string.Empty as the third
            // argument. For example, a single-item list calls
            // SaveAsAttachment(attachments[0].parentRelatedEmail, attachments[0].FileMD5,
            // string.Empty).
            try
            {
                if (attachments == null || attachments.Count == 0)
                    return;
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
                        _rdoMailComManager.SaveAsAttachment(attachments[0].parentRelatedEmail,
                                                            attachments[0].FileMD5, string.Empty);
                    }
                }
            }
            catch (Exception e)
            {
                GarneVo.Utils.Errors.Show(e);
            }
        }
        #endregion
        #endregion
    }
}
