/*
 * Handles the conversation panel's user events: resizing and collapsing the participant,
 * related-email and attachment sections, the quick-reply box, switching between content text and
 * HTML, and the menus that pick a conversation way or a custom mode. The section handlers share
 * the _panelStarted and _panelDisplyModeChanging guards and the display mode and way fields. They
 * record heights and visibility through ProjectUtils so that a collapsed section can be restored
 * to its earlier height. Menu handlers keep two menus, menuRelatedEmailMode and
 * menuTopRelatedEmailMode, in step: checking a local item checks the matching top item, and the
 * top item's handler changes _conversationWay or _choosedCEMCustomMode and requests a reload
 * through _conversationControl. Callbacks from the custom mode manager edit both menus at the same
 * index, then refresh the conversation with a refresh type that depends on whether the affected
 * mode is the chosen one.
 */
using System;
using System.Drawing;
using System.Security.Permissions;
using System.Windows.Forms;

using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using GarneVo.Business;
using GarneVo.Utils;
using GarneVo.Utils.AdvTreeGrid;
using ElteLor.CEMModeManager.CustomRelatedModeManage;
using ElteLor.ConversationController;
using ElteLor.ControlManager;
using ElteLor.Designer;
using ElteLor.ELExplorer;
using ElteLor.PluginHelper.RDOAttachmentManager;
using ElteLor.PluginHelper.RDOMail;
using ElteLor.PluginHelper.RDOMailItemActions;
using Microsoft.Win32;

using ElteLor.Properties;
using GarneVo.DataSource;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar.Rendering;
using System.Net.Mail;
using GarneVo.Utils.HtmlAgilityPack;
using DevComponents.DotNetBar.Layout;

namespace ElteLor.PanelContainer
{
    /// <summary>
    /// Conversation panel container for display conversation panel
    /// </summary>
    internal partial class ConversationPanelContainer : UserControl, IConversationView
    {        
        #region ------ Property Define ------
      

        #endregion

        #region ▇ Function ▇

        #region ----- Sets items to view -----

        /// <summary>
        /// Keeps the participant section's title and body consistent when its height changes, but
        /// only in Normal mode with RelatedEmailFullScreen. It does nothing before the panel has
        /// started or while the display mode is being switched, so resizing during those phases
        /// never overwrites the saved height or visibility.
        /// </summary>
        private void ParticipantpanelEx_SizeChanged(object sender, EventArgs e)
        {
            if (!_panelStarted)
            {
                return;
            }
            if (_panelDisplyModeChanging)
            {
                return;
            }

            if (_xPanelDisplayMode == ViewXPanelDisplayMode.Normal && _xPanelDisplayWay == ViewXPanelDisplayWay.RelatedEmailFullScreen)
            {
                // The body gets whatever height the title leaves; for example, a panel of 60 with
                // a title of 24 gives a body of 36.
                ParticipantPanelContainer.Height = ParticipantpanelEx.Height - ParticipantPanelTitle.Height;

                // A body at least as tall as the title counts as expanded. With a title of 24, a
                // panel of 60 gives a body of 36, stays open and saves 60 as the restore height,
                // while a panel of 40 gives a body of 16 and collapses.
                if (ParticipantPanelContainer.Height >= ParticipantPanelTitle.Height)
                {
                    ProjectUtils.SetViewParticipantPanelHeight(ParticipantpanelEx.Height);
                    ParticipantPanelContainer.Dock = DockStyle.Fill;
                    ParticipantPanelContainer.Show();

                    this.btnParticipantClose.Image = Resources.ku_down;
                    this.btnParticipantClose.Tooltip = "Collapse";
                }
                else
                {
                    ParticipantPanelContainer.Hide();
                    // Snapping the panel to the title height raises SizeChanged again. When the
                    // title has a positive height, the nested call computes a body of zero, lands
                    // in this branch again and sets the same height, so the recursion stops there.
                    ParticipantpanelEx.Height = ParticipantPanelTitle.Height;

                    this.btnParticipantClose.Image = Resources.ku_up;
                    this.btnParticipantClose.Tooltip = "Expand";
                }

                // Visibility is recorded after either branch, so the flag that
                // btnParticipantClose_Click reads matches what is on screen.
                ProjectUtils.SetViewParticipants(ParticipantPanelContainer.Visible);
            }
        }

        /// <summary>
        /// Toggles the participant section from the stored visibility flag rather than from the
        /// control itself, and saves the open height before collapsing so the next expand can
        /// restore it. The button image and tooltip are not set here; the height change raises
        /// ParticipantpanelEx_SizeChanged, which updates them only in Normal mode with
        /// RelatedEmailFullScreen.
        /// </summary>
        private void btnParticipantClose_Click(object sender, EventArgs e)
        {
            bool viewStat = ProjectUtils.GetViewParticipants();
            if (viewStat)
            {
                ProjectUtils.SetViewParticipantPanelHeight(ParticipantpanelEx.Height);
                ParticipantpanelEx.Height = ParticipantPanelTitle.Height;
                ParticipantPanelContainer.Hide();
            }
            else
            {
                // Restoring the saved height re-enters the SizeChanged handler, which in the
                // matching mode collapses the section again if that height leaves a body shorter
                // than the title.
                ParticipantpanelEx.Height = ProjectUtils.GetViewParticipantPanelHeight();
                ParticipantPanelContainer.Dock = DockStyle.Fill;
                ParticipantPanelContainer.Show();
            }

            ProjectUtils.SetViewParticipants(ParticipantPanelContainer.Visible);
        }

        /// <summary>
        /// Applies the same expand-or-collapse rule as ParticipantpanelEx_SizeChanged to the
        /// related-emails section, with its own saved height, visibility flag and button.
        /// </summary>
        private void RelatedEmailspanelEx_SizeChanged(object sender, EventArgs e)
        {

            if (!_panelStarted)
            {
                return;
            }
            if (_panelDisplyModeChanging)
            {
                return;
            }

            if (_xPanelDisplayMode == ViewXPanelDisplayMode.Normal && _xPanelDisplayWay == ViewXPanelDisplayWay.RelatedEmailFullScreen)
            {
                RelatedEmailsPanelContainer.Height = RelatedEmailsPanelEx.Height - RelatedEmailsPanelTitle.Height;

                // With a title of 24, a panel of 50 leaves a body of 26 and stays open, while a
                // panel of 45 leaves 21 and collapses to 24.
                if (RelatedEmailsPanelContainer.Height >= RelatedEmailsPanelTitle.Height)
                {
                    ProjectUtils.SetViewRelatedEmailsPanelHeight(RelatedEmailsPanelEx.Height);
                    RelatedEmailsPanelContainer.Dock = DockStyle.Fill;
                    RelatedEmailsPanelContainer.Show();

                    this.btnRelatedEmailsClose.Image = Resources.ku_down;
                    this.btnRelatedEmailsClose.Tooltip = "Collapse";
                }
                else
                {
                    RelatedEmailsPanelContainer.Hide();
                    RelatedEmailsPanelEx.Height = RelatedEmailsPanelTitle.Height;

                    this.btnRelatedEmailsClose.Image = Resources.ku_up;
                    this.btnRelatedEmailsClose.Tooltip = "Expand";
                }

                ProjectUtils.SetViewRelatedEmails(RelatedEmailsPanelContainer.Visible);
            }
        }

        /// <summary>
        /// The same toggle as btnParticipantClose_Click for the related-emails section; the height
        /// saved on collapse is the one restored on the next expand.
        /// </summary>
        private void btnRelatedEmailsClose_Click(object sender, EventArgs e)
        {
            bool viewStat = ProjectUtils.GetViewRelatedEmails();
            if (viewStat)
            {
                ProjectUtils.SetViewRelatedEmailsPanelHeight(RelatedEmailsPanelEx.Height);
                RelatedEmailsPanelEx.Height = RelatedEmailsPanelTitle.Height;
                RelatedEmailsPanelContainer.Hide();
            }
            else
            {
                RelatedEmailsPanelEx.Height = ProjectUtils.GetViewRelatedEmailsPanelHeight();
                RelatedEmailsPanelContainer.Dock = DockStyle.Fill;
                RelatedEmailsPanelContainer.Show();
            }

            ProjectUtils.SetViewRelatedEmails(RelatedEmailsPanelContainer.Visible);
        }

        /// <summary>
        /// Applies the same expand-or-collapse rule as the other section handlers to the
        /// attachments section, using the attachments height and visibility keys.
        /// </summary>
        private void AttachmentspanelEx_SizeChanged(object sender, EventArgs e)
        {

            if (!_panelStarted)
            {
                return;
            }
            if (_panelDisplyModeChanging)
            {
                return;
            }

            if (_xPanelDisplayMode == ViewXPanelDisplayMode.Normal && _xPanelDisplayWay == ViewXPanelDisplayWay.RelatedEmailFullScreen)
            {
                AttachmentsPanelContainer.Height = AttachmentsPanelEx.Height - AttachmentsPanelTitle.Height;

                if (AttachmentsPanelContainer.Height >= AttachmentsPanelTitle.Height)
                {
                    ProjectUtils.SetViewAttachmentsPanelHeight(AttachmentsPanelEx.Height);
                    AttachmentsPanelContainer.Dock = DockStyle.Fill;
                    AttachmentsPanelContainer.Show();

                    this.btnAttachmentClose.Image = Resources.ku_down;
                    this.btnAttachmentClose.Tooltip = "Collapse";
                }
                else
                {
                    AttachmentsPanelContainer.Hide();
                    AttachmentsPanelEx.Height = AttachmentsPanelTitle.Height;

                    this.btnAttachmentClose.Image = Resources.ku_up;
                    this.btnAttachmentClose.Tooltip = "Expand";
                }

                ProjectUtils.SetViewAttachments(AttachmentsPanelContainer.Visible);
            }
        }

        /// <summary>
        /// The same toggle as btnParticipantClose_Click for the attachments section, driven by the
        /// stored attachments visibility flag.
        /// </summary>
        private void btnAttachmentClose_Click(object sender, EventArgs e)
        {
            bool viewStat = ProjectUtils.GetViewAttachments();
            if (viewStat)
            {
                ProjectUtils.SetViewAttachmentsPanelHeight(AttachmentsPanelEx.Height);
                AttachmentsPanelEx.Height = AttachmentsPanelTitle.Height;
                AttachmentsPanelContainer.Hide();
            }
            else
            {
                AttachmentsPanelEx.Height =ProjectUtils.GetViewAttachmentsPanelHeight();
                AttachmentsPanelContainer.Dock = DockStyle.Fill;
                AttachmentsPanelContainer.Show();
            }

            ProjectUtils.SetViewAttachments(AttachmentsPanelContainer.Visible);
        }

        /// <summary>
        /// Records the pocket-size panel height only in PocketSize mode with
        /// RelatedEmailFullScreen. Unlike the section handlers it has no started or mode-changing
        /// guard, so resizes made during setup are recorded too.
        /// </summary>
        private void PockedSizeModePanelEx_SizeChanged(object sender, EventArgs e)
        {
            if (_xPanelDisplayMode == ViewXPanelDisplayMode.PocketSize && _xPanelDisplayWay == ViewXPanelDisplayWay.RelatedEmailFullScreen)
            {
                ProjectUtils.SetViewPockPocketSizePanelHeight(PockedSizeModePanelEx.Height);
            }
        }
        #endregion

        #region QuickReplyPanel Methods
        /// <summary>
        /// Both the HTML and text content titles open the conversation message, so either label
        /// works as the same link.
        /// </summary>
        private void lblContentHtmlTitle_Click(object sender, EventArgs e)
        {
            openConversationMessage();
        }

        private void lblContentTextTitle_Click(object sender, EventArgs e)
        {
            openConversationMessage();
        }

         /// <summary>
         /// Ctrl+A is handled first and returns, so it never reaches the Enter branch. Enter sends
         /// a reply to the sender only while isKeyDownEnter is true.
         /// </summary>
         private void textBoxQuickReplayContent_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+A For Select All Text
            if (e.KeyCode == Keys.A && e.Control)
            {
                this.textBoxQuickReplayContent.SelectAll();
                return;
            }

            if (e.KeyValue == (int)Keys.Enter && isKeyDownEnter)
            {
                QuickReply(QuickReplayMethods.ReplaySender,
                    this.textBoxQuickReplayContent.Text,
                    this.buttonItem_DisplayView.Checked);

                // Both flags are cleared after the reply, so another Enter press does not send
                // again until isKeyDownEnter is set once more.
                this.isKeyDownEnter = false;
                this.isSendMessage = false;
            }
        }

        private void textBoxQuickReplayContent_MouseLeave(object sender, EventArgs e)
        {           
            // 主要是為了設定在鼠標浮動上去時，不要顯示WATERMARK，但是當鼠標移開時，便需要顯示WATERMARK
           this.textBoxQuickReplayContent.WatermarkEnabled = true;
            return; 
        }

        private void textBoxQuickReplayContent_MouseDown(object sender, MouseEventArgs e)
        {
            // 主要是為了設定在可以編輯時，不顯示WATERMARK
            this.textBoxQuickReplayContent.WatermarkEnabled = false;
            return;
        }

        /// <summary>
        /// Send always replies to the sender only; reply-all goes through
        /// buttonItem_ReplayAll_Click. Both pass the DisplayView check state as the choice between
        /// showing the reply and sending it.
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e)
        {            
            QuickReply(QuickReplayMethods.ReplaySender,
                      this.textBoxQuickReplayContent.Text,
                      this.buttonItem_DisplayView.Checked);
        }

        private void buttonItem_ReplayAll_Click(object sender, EventArgs e)
        {
            QuickReply(QuickReplayMethods.ReplayAll, 
                       this.textBoxQuickReplayContent.Text,
                       this.buttonItem_DisplayView.Checked);
        }

        /// <summary>
        /// The check state is flipped by hand on each click; QuickReply reads it to decide between
        /// opening the reply for editing and sending it at once.
        /// </summary>
        private void buttonItem_DisplayView_Click(object sender, EventArgs e)
        {
            this.buttonItem_DisplayView.Checked = !this.buttonItem_DisplayView.Checked;
        }

        /// <summary>
        /// Reads the email that needs a reply from the current conversation and passes the reply
        /// options to _rdoMailComManager.ReplyOutlookMail. For example, text "Thanks" with a sender
        /// address present and isDisplayReplyEmail false gives needSendMessage true and an empty
        /// receiver. The same input with isDisplayReplyEmail true gives needSendMessage false and
        /// the sender address as receiver.
        /// </summary>
        public void QuickReply(QuickReplayMethods replayMethod,
                               string replyContent,
                               bool isDisplayReplyEmail)
        {
            // With no entry ID there is no email to reply to, so the call does nothing.
            if (String.IsNullOrEmpty(_conversationModel.CurrentConversation.NeedQuickReplyRelatedEmail.EntryID))
            {
                return;
            }

            // A null sender address becomes an empty string, so the later checks and the receiver
            // argument never carry null.
            string receiveEmail = String.IsNullOrEmpty(_conversationModel.CurrentConversation.NeedQuickReplyRelatedEmail.SendEmailAddress) ?
                string.Empty : _conversationModel.CurrentConversation.NeedQuickReplyRelatedEmail.SendEmailAddress;
            try
            {

                string entryId = _conversationModel.CurrentConversation.NeedQuickReplyRelatedEmail.EntryID;
                string storeId = _conversationModel.CurrentConversation.NeedQuickReplyRelatedEmail.StoreID;

                // If no mail manager is set, the method does nothing and shows no message.
                if (_rdoMailComManager != null)
                {
                    string receiver = string.Empty;
                    bool needSendMessage = false;
                    // Sending directly requires text that is not blank after trimming, a known
                    // sender address, and the display option turned off; whitespace-only text
                    // counts as blank.
                    if (!String.IsNullOrEmpty(replyContent.Trim()) &&
                        !String.IsNullOrEmpty(receiveEmail) &&
                        isDisplayReplyEmail == false)
                    {
                        needSendMessage = true;
                    }

                    // The receiver is filled in only when the reply is to be displayed; in the
                    // send case it stays empty.
                    if (isDisplayReplyEmail == true)
                    {
                        receiver = receiveEmail;
                    }

                    // Only ReplayAll maps to true; ReplaySender and any other value reply to the
                    // sender alone.
                    bool replyAll = replayMethod == QuickReplayMethods.ReplayAll;

                    _rdoMailComManager.ReplyOutlookMail(entryId,
                                                        storeId,
                                                        receiver,
                                                        replyAll,
                                                        replyContent,
                                                        needSendMessage);
                }
            }
            catch (System.Exception error)
            {
                Errors.Show(error);
            }
        }
        #endregion

        #region Click methods

        #region Content text
        /// <summary>
        /// View with content text mode
        /// </summary>
        private void btnContentText_Click(object sender, EventArgs e)
        {
            // Checking menuHtmlMode runs menuHtmlMode_CheckedChanged, which calls
            // ContentTextWayToContentHtmlWay.
            menuHtmlMode.Checked = true;
        }

        private void btnContentHtml_Click(object sender, EventArgs e)
        {
            // Normal and Conversation display switch through menuTextMode. The selected views pick
            // the conversation way again and reload the conversation. Any other display way is
            // ignored.
            switch (_displayWay)
            {
                case ViewDisplayWay.Normal:
                case ViewDisplayWay.Conversation:
                    menuTextMode.Checked = true;
                    break;

                case ViewDisplayWay.ParticipantSelected:
                case ViewDisplayWay.RelatedEmailsSelected:
                case ViewDisplayWay.ViewAttachment:
                    {
                        // An ID of 0 takes the built-in way from the stored setting: 0 maps to
                        // Largel, 1 to Medium and 2 to Small, the same values the
                        // menuTopConversation handlers store. Any other stored number leaves
                        // _conversationWay unchanged, and any nonzero ID selects CustomMode.
                        if ((_choosedCEMCustomMode.CustomModelID).Equals(0))
                        {
                            int conversationWay =ProjectUtils.GetViewConversationWay();
                            if (conversationWay == 0)
                            {
                                _conversationWay = ViewConversationWay.Largel;
                            }
                            else if (conversationWay == 1)
                            {
                                _conversationWay = ViewConversationWay.Medium;
                            }
                            else if(conversationWay == 2)
                            {
                                _conversationWay = ViewConversationWay.Small;
                            }
                        }
                        else
                        {                               
                            _conversationWay = ViewConversationWay.CustomMode;                            
                        }


                        // A cached conversation and its data type are restored without a new
                        // request and the cache is then cleared, so the next call falls through to
                        // RequestLoadConversation.
                        if (_cacheConversation != null)
                        {
                            _conversationModel.CurrentConversation = _cacheConversation;
                            _conversationModel.CurrentModelDataType = _cacheModeDateType;
                            _cacheConversation = null;

                            UpdateConversation(_conversationModel);
                            _conversationControl.SetViewState();
                        }
                        else
                        {
                            _conversationControl.RequestLoadConversation(_entryID, _storeID);
                        }


                        // Runs switchXpanelDisplayWay again with the current control height, so
                        // the full-screen layout is rebuilt after the reload.
                        if (_xPanelDisplayWay == ViewXPanelDisplayWay.RelatedEmailFullScreen)
                        {                            
                            _xPanelDisplayWay = ViewXPanelDisplayWay.RelatedEmailFullScreen;
                            switchXpanelDisplayWay(ViewXPanelDisplayWay.RelatedEmailFullScreen, this.Height);                            
                        }
                    }
                    break;

            }
        }

        private void btnMoreAEM_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The participant tree is cleared before more content and participants are
                // requested. If either step throws, OnEndLoadConversation runs before the error is
                // shown.
                advTreeGridParticipant.ClearParticipants();
                RefreshConversation(RefreshConversationTypes.ViewMoreContentAndParticipantsType, _entryID, _storeID);
            }
            catch (Exception error)
            {
                OnEndLoadConversation();
                Errors.Show(error);
            }

        }
        #endregion

        #region Relate Email

        /// <summary>
        /// View with relate email mode
        /// </summary>
        private void RelatedEmailslabel_Click(object sender, EventArgs e)
        {
            // Cycles the conversation way by checking a top menu item: Small goes to Large, Medium
            // goes to Small, and anything else (Largel or CustomMode) goes to Medium. The checked
            // item's CheckedChanged handler does the reload. Normal and the other display ways are
            // ignored.
            switch (_displayWay)
            {
                case ViewDisplayWay.Conversation:
                case ViewDisplayWay.ParticipantSelected:
                case ViewDisplayWay.RelatedEmailsSelected:
                    {
                        if (_conversationWay == ViewConversationWay.Small)
                        {
                            this.menuTopConversationLargeMode.Checked = true;
                        }
                        else if (_conversationWay == ViewConversationWay.Medium)
                        {
                            this.menuTopConversationSmailMode.Checked = true;
                        }
                        else
                        {
                            this.menuTopConversationMediumMode.Checked = true;
                        }
                    }
                    break;
            }
        }
        #endregion

        private void menuHtmlMode_CheckedChanged(object sender, EventArgs e)
        {
            // Acts only when the item becomes checked; unchecking it does nothing.
            if (this.menuHtmlMode.Checked)
            {
                ContentTextWayToContentHtmlWay();
            }
        }

        private void menuTextMode_CheckedChanged(object sender, EventArgs e)
        {
            // Acts only when the item becomes checked; unchecking it does nothing.
            if (this.menuTextMode.Checked)
            {
                ContentHtmlWayToContentTextWay();                
            }
        }
        #endregion

        #region menu Item define

        

        private void menuAEMOrder_Click(object sender, EventArgs e)
        {
            // The check state is flipped by hand: checked means DESC and unchecked means ASC.
            this.menuAEMOrder.Checked = !this.menuAEMOrder.Checked;

            if (this.menuAEMOrder.Checked)
            {
                _aemSortWay = ViewAEMSortWay.DESC;
            }
            else
            {
                _aemSortWay = ViewAEMSortWay.ASC;
            }

            // The order is always kept in _aemSortWay, but it is applied through SetAEMSortWay
            // only in Conversation display.
            if (_displayWay == ViewDisplayWay.Conversation)
            {
                SetAEMSortWay(_aemSortWay);
            }
        }

        private void menuCollapsePanel_Click(object sender, EventArgs e)
        {
            // Reuses the button handlers with a placeholder sender and arguments, so those
            // handlers must not depend on the sender's type or on the event data.
            this.btnTopCollapse_Click(new object(), new EventArgs());
        }

        private void menuHidePanel_Click(object sender, EventArgs e)
        {
            this.btnClose_Click(new object(), new EventArgs());
        }

        #region Choose Conversation Way Menu
        private void menuTopConversationSmallMode_CheckedChanged(object sender, EventArgs e)
        {

            // Applies the Small way: the chosen custom mode is replaced with a fresh
            // CEMCustomMode, and 2 is stored as the way setting, which btnContentHtml_Click reads
            // back as Small. In Normal display only the local menu text and item change. In the
            // loaded displays the conversation is reloaded between OnStartLoadConversation and
            // OnEndLoadConversation.
            if (this.menuTopConversationSmailMode.Checked)
            {
                this._conversationWay = ViewConversationWay.Small;
                _choosedCEMCustomMode = new CEMCustomMode();

                ProjectUtils.SetViewConversationWay(2);

                if (_displayWay == ViewDisplayWay.Normal)
                {
                    this.menuRelatedEmailMode.Text = ResourceUtils.GetMessage("RelatedStarter");
                    // Checking the local item runs menuConversationSmailMode_CheckedChanged. That
                    // handler finds the top item already checked and stops, so the two handlers do
                    // not call each other in a loop.
                    this.menuConversationSmailMode.Checked = true;
                }
                else if (_displayWay == ViewDisplayWay.Conversation ||
                         _displayWay == ViewDisplayWay.RelatedEmailsSelected ||
                         _displayWay == ViewDisplayWay.ParticipantSelected ||
                         _displayWay == ViewDisplayWay.CustomModeNormal)
                {
                    OnStartLoadConversation();
                    _conversationControl.RequestLoadConversation(_entryID, _storeID);
                    OnEndLoadConversation();
                }
            }
        }

        private void menuTopConversationLargeMode_CheckedChanged(object sender, EventArgs e)
        {
            // Same steps as the Small handler for the Large way, stored as 0, with the
            // RelatedStarterOrSubject menu text.
            if (this.menuTopConversationLargeMode.Checked)
            {
                this._conversationWay = ViewConversationWay.Largel;
                _choosedCEMCustomMode = new CEMCustomMode();

                ProjectUtils.SetViewConversationWay(0);

                if (_displayWay == ViewDisplayWay.Normal)
                {
                    this.menuRelatedEmailMode.Text = ResourceUtils.GetMessage("RelatedStarterOrSubject");
                    this.menuConversationLargeMode.Checked = true;
                }
                else if (_displayWay == ViewDisplayWay.Conversation ||
                         _displayWay == ViewDisplayWay.RelatedEmailsSelected ||
                         _displayWay == ViewDisplayWay.ParticipantSelected ||
                         _displayWay == ViewDisplayWay.CustomModeNormal)
                {
                    OnStartLoadConversation();
                    _conversationControl.RequestLoadConversation(_entryID, _storeID);
                    OnEndLoadConversation();
                }
            }
        }

        private void menuTopConversationMediumMode_CheckedChanged(object sender, EventArgs e)
        {
            // Same steps as the Small handler for the Medium way, stored as 1, with the
            // RelatedStarterSubject menu text.
            if (this.menuTopConversationMediumMode.Checked)
            {
                this._conversationWay = ViewConversationWay.Medium;
                _choosedCEMCustomMode = new CEMCustomMode();

                ProjectUtils.SetViewConversationWay(1);

                if (_displayWay == ViewDisplayWay.Normal)
                {
                    this.menuRelatedEmailMode.Text = ResourceUtils.GetMessage("RelatedStarterSubject");
                    this.menuConversationMediumMode.Checked = true;
                }
                else if (_displayWay == ViewDisplayWay.Conversation ||
                         _displayWay == ViewDisplayWay.RelatedEmailsSelected ||
                         _displayWay == ViewDisplayWay.ParticipantSelected ||
                         _displayWay == ViewDisplayWay.CustomModeNormal)
                {
                    OnStartLoadConversation();
                    _conversationControl.RequestLoadConversation(_entryID, _storeID);
                    OnEndLoadConversation();
                }
            }
        }

        private void menuTopCEMCustomMode_CheckedChanged(object sender, EventArgs e)
        {
            // The item's Tag must hold the mode's int ID, since it is unboxed with (int). Choosing
            // the ID that is already chosen returns without a reload.
            ButtonItem menuItem = sender as ButtonItem;
            if (menuItem != null && menuItem.Checked)
            {
                if (_choosedCEMCustomMode.CustomModelID == (int)menuItem.Tag)
                {
                    return;
                }

                // The ID is matched against the major mode first, then looked up in the shared
                // modes.
                if ((_majorCEMCustomMode.CustomModelID).Equals((int)menuItem.Tag))
                {
                    _choosedCEMCustomMode = _majorCEMCustomMode;
                }
                else
                {
                    _choosedCEMCustomMode = _sharedCEMCustomModes.FindCEMCustomModeWithCustomModelID((int)menuItem.Tag);
                }

                // An empty Condition returns before _conversationWay changes or a reload starts.
                // By then _choosedCEMCustomMode already holds the mode that was looked up.
                if (string.IsNullOrEmpty(_choosedCEMCustomMode.Condition))
                {
                    return;
                }

                _conversationWay = ViewConversationWay.CustomMode;

                _conversationControl.RequestLoadConversation(_entryID, _storeID);
            }

        }
        #endregion

        private void menuConversationSmailMode_CheckedChanged(object sender, EventArgs e)
        {
            // Pushes a local check to the matching top item only when that item is not yet
            // checked; the top item's handler does the actual work.
            if (this.menuConversationSmailMode.Checked && !menuTopConversationSmailMode.Checked)
            {
                this.menuTopConversationSmailMode.Checked = true;
            }
        }

        private void menuConversationMedumMode_CheckedChanged(object sender, EventArgs e)
        {
            if (this.menuConversationMediumMode.Checked && !menuTopConversationMediumMode.Checked)
            {
                this.menuTopConversationMediumMode.Checked = true;
            }
        }

        private void menuConversationLargeMode_CheckedChanged(object sender, EventArgs e)
        {
            if (this.menuConversationLargeMode.Checked && !menuTopConversationLargeMode.Checked)
            {
                this.menuTopConversationLargeMode.Checked = true;
            }
        }

        private void menuConversationSetMode_Click(object sender, EventArgs e)
        {
            // Opens the custom mode editor for the current conversation's ActivitesRelatedEmail.
            this._customModeManager.SetCustomMode(this._conversationModel.CurrentConversation.ActivitesRelatedEmail);
        }

        private void menuTopCustomModeManager_Click(object sender, EventArgs e)
        {
            this._customModeManager.ViewCustomModes(new CEMCustomMode());
        }

        private void menuCEMCustomMode_CheckedChanged(object sender, EventArgs e)
        {
            ButtonItem menuItem = sender as ButtonItem;
            // Mirrors a local custom mode check onto the top item with the same Tag. Equals on
            // boxed int tags compares values, so matching IDs are found. Only the first match is
            // checked, and its handler, menuTopCEMCustomMode_CheckedChanged, starts the load.
            if (menuItem != null && menuItem.Checked)
            {
                switch (_displayWay)
                {
                    case ViewDisplayWay.Normal:
                    case ViewDisplayWay.CustomModeNormal:
                    case ViewDisplayWay.Conversation:
                    case ViewDisplayWay.ParticipantSelected:
                    case ViewDisplayWay.RelatedEmailsSelected:
                        foreach (ButtonItem topMenuItem in this.menuTopRelatedEmailMode.SubItems)
                        {
                            if ((topMenuItem.Tag).Equals(menuItem.Tag))
                            {
                                topMenuItem.Checked = true;
                                break;
                            }
                        }

                        break;
                }
            }
        }

        private void _customModeManager_ModiCEMCustomModeComplated(object sender, EventModiCemCustomModeArgs e)
        {
            // After a successful edit, the matching item in both menus is renamed to the new
            // Condition. This relies on both menus holding the same mode at the same index; items
            // whose Tag text is empty are skipped.
            if (e.IsModiSuccess)
            {
                for (int i = 0; i < this.menuRelatedEmailMode.SubItems.Count; i++)
                {
                    if (!string.IsNullOrEmpty(this.menuRelatedEmailMode.SubItems[i].Tag.ToString()))
                    {
                        int cemCustomModeMenuTagID = Convert.ToInt32(this.menuRelatedEmailMode.SubItems[i].Tag);
                        if (e.cemCustomMode.CustomModelID == cemCustomModeMenuTagID)
                        {
                            this.menuTopRelatedEmailMode.SubItems[i].Text =
                            this.menuRelatedEmailMode.SubItems[i].Text = e.cemCustomMode.Condition;
                            break;
                        }
                    }
                }

                // If the edited mode is the chosen one, the stored copy is replaced first, so
                // _choosedCEMCustomMode carries the edited Condition when the refresh runs.
                if (this._choosedCEMCustomMode.CustomModelID.Equals(e.cemCustomMode.CustomModelID))
                {
                    _choosedCEMCustomMode = e.cemCustomMode;
                    RefreshConversation(RefreshConversationTypes.ComplatedCustomModeSetType, _entryID, _storeID);
                }
                else
                {
                    RefreshConversation(RefreshConversationTypes.DeletedCustomModeType, _entryID, _storeID); 
                }
            }
        }

        private void _customModeManager_DelCEMCustomModeComplated(object sender, EventDelCemCustomModeArgs e)
        {
            // After a successful delete, the item at the matching index is removed from both
            // menus, so the two menus stay aligned by index.
            if (e.IsDelSuccess)
            {
                for (int i = 0; i < this.menuRelatedEmailMode.SubItems.Count; i++)
                {
                    if (!string.IsNullOrEmpty(this.menuRelatedEmailMode.SubItems[i].Tag.ToString()))
                    {
                        int cemCustomModeMenuTagID = Convert.ToInt32(this.menuRelatedEmailMode.SubItems[i].Tag);
                        if (e.ModeID == cemCustomModeMenuTagID)
                        {
                            this.menuTopRelatedEmailMode.SubItems.RemoveAt(i);
                            this.menuRelatedEmailMode.SubItems.RemoveAt(i);                           
                            break;
                        }
                    }
                }

                // Deleting the chosen mode refreshes with SwitchOutlookEmailType, and any other
                // deletion uses DeletedCustomModeType. _choosedCEMCustomMode itself is not reset
                // here.
                if (this._choosedCEMCustomMode.CustomModelID.Equals(e.ModeID))
                {
                    RefreshConversation(RefreshConversationTypes.SwitchOutlookEmailType, _entryID, _storeID);
                }
                else
                {
                    RefreshConversation(RefreshConversationTypes.DeletedCustomModeType, _entryID, _storeID); 
                }
            }
        }

        private void _customModeManager_SetCEMCustomModeComplated(object sender, CEMCustomMode newCEMCustomMode)
        {
            // A mode whose ID already has a menu item is only renamed in both menus; otherwise a
            // new pair of items is built.
            bool isNewMode = true;
            for (int i = 0; i < this.menuRelatedEmailMode.SubItems.Count; i++)
            {
                if (!string.IsNullOrEmpty(this.menuRelatedEmailMode.SubItems[i].Tag.ToString()))
                {
                    int cemCustomModeMenuTagID = Convert.ToInt32(this.menuRelatedEmailMode.SubItems[i].Tag);
                    if (newCEMCustomMode.CustomModelID == cemCustomModeMenuTagID)
                    {
                        this.menuTopRelatedEmailMode.SubItems[i].Text =
                        this.menuRelatedEmailMode.SubItems[i].Text = newCEMCustomMode.Condition;
                        isNewMode = false;
                        break;
                    }
                }
            }

            if(isNewMode)
            {            
                
                ButtonItem newLocalMenuItem = new ButtonItem();

                newLocalMenuItem.Text = newCEMCustomMode.Condition;
                // Items sharing the "ViewMode" OptionGroup behave like radio buttons, so checking
                // this one unchecks the others in the group. BeginGroup draws a separator before
                // it.
                newLocalMenuItem.OptionGroup = "ViewMode";
                newLocalMenuItem.BeginGroup = true;

                // The Tag stores the int ID that the checked-change handlers later unbox with
                // (int) and compare with Equals.
                newLocalMenuItem.Tag = newCEMCustomMode.CustomModelID;

                newLocalMenuItem.ForeColor = Color.LightGoldenrodYellow;
                newLocalMenuItem.Image = Resources.redflag;
                newLocalMenuItem.ImageFixedSize = new Size(16, 16);

                // The top copy is cloned from the local item so both share text, tag, group and
                // image. Handlers are attached after cloning, and each item gets its own.
                ButtonItem newTopMenuItem = newLocalMenuItem.Clone() as ButtonItem;

                // Inserting at index 3 in both menus keeps their indices aligned, which the rename
                // and delete handlers rely on.
                this.menuRelatedEmailMode.SubItems.Insert(3,newLocalMenuItem);
                this.menuTopRelatedEmailMode.SubItems.Insert(3,newTopMenuItem);

                newLocalMenuItem.CheckedChanged += new EventHandler(menuCEMCustomMode_CheckedChanged);
                newTopMenuItem.CheckedChanged += new EventHandler(menuTopCEMCustomMode_CheckedChanged);
            }

            // In both cases the new or edited mode becomes the chosen one and the conversation is
            // refreshed; the menus' check states are not changed here.
            _choosedCEMCustomMode = newCEMCustomMode;
            RefreshConversation(RefreshConversationTypes.ComplatedCustomModeSetType, _entryID, _storeID);            
        }
        #endregion

        #endregion
    }
}
