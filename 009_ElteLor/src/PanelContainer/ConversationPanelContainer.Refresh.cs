/*
 * Handles the conversation panel's runtime behaviour: switching the participant, related-email and
 * attachment panels between their docked layout and a full-screen host, filtering hooked keyboard
 * and mouse messages for child controls, and reloading the conversation when asked from outside.
 * RefreshConversation is the main entry point; its SwitchOutlookEmailType case fills _entryID,
 * _storeID and _currentRelatedEmailOfOutlook, and the later cases reuse those fields instead of
 * their own parameters. loadCustomModes fills _majorCEMCustomMode and _sharedCEMCustomModes, and
 * these must be current before _choosedCEMCustomMode and _conversationWay are chosen. The
 * remaining handlers show, hide, expand and collapse parts of the panel, and ResetXPanel clears
 * every child view back to its initial state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ElteLor.ConversationController;
using ZenmeNex.GarneVo.DataBase.Query;
using ZenmeNex.GarneVo.DataBase;
using Outlook = Microsoft.Office.Interop.Outlook;
using Redemption;
using ZenmeNex.GarneVo.DataBase.Model;
using GarneVo.EWS;
using GarneVo.ComLib.Globalization;
using DevComponents.DotNetBar;
using System.Drawing;
using GarneVo.Business;
using GarneVo.Business.Conversation;
using GarneVo.ControlsLib.Conversation;
using System.ComponentModel;
using GarneVo.Business.SmartConversation;
using GarneVo.ControlsLib.Managers;
using GarneVo.Utils;
using System.Runtime.InteropServices;
using ElteLor.ControlsLib;
using Exception = System.Exception;
using ElteLor.AddIn.EventSinks;
using ElteLor.EWS;
using GarneVo.ControlsLib.Messages;
using ElteLor.AddIn.Ribbon;
using ZenmeNex.GarneVo.DataBase.Model.Conversations;
using GarneVo.DataSource;
using GarneVo.AnalyzeMail.Articuno;
using ZenmeNex.GarneVo.Active;

namespace ElteLor.PanelContainer
{
    internal partial class ConversationPanelContainer : UserControl, IConversationView
    {
        #region 处理扩大和缩小的功能
        /// <summary>
        /// Moves the three content panels between their own docked hosts and backPanelEx.
        /// Controls.Add on a new parent takes a control out of its old parent, so adding a panel
        /// back to its host also removes it from backPanelEx. Each zoom button's Tag records its
        /// current state, and its image and tooltip are set to match that state.
        /// </summary>
        private void switchXpanelDisplayWay(ViewXPanelDisplayWay panelDisplayWay, int parentHeight)
        {
            switch (panelDisplayWay)
            {
                case ViewXPanelDisplayWay.Standard:
                    topPanelEx.Visible = true;
                    ParticipantpanelEx.Controls.Add(this.ParticipantPanel);
                    RelatedEmailsPanelEx.Controls.Add(this.RelatedEmailsPanel);
                    AttachmentsPanelEx.Controls.Add(this.AttachmentsPanel);
                    backPanelEx.Visible = false;
                    btnParticipantZoom.Tag = "ZoomOut";
                    btnRelatedEmailZoom.Tag = "ZoomOut";
                    btnAttachmentZoom.Tag = "ZoomOut";
                    btnParticipantZoom.Image = Properties.Resources.zoom_in;
                    btnRelatedEmailZoom.Image = Properties.Resources.zoom_in;
                    btnAttachmentZoom.Image = Properties.Resources.zoom_in;
                    btnParticipantZoom.Tooltip = ResourceUtils.GetMessage("ZoomIn");
                    btnRelatedEmailZoom.Tooltip = ResourceUtils.GetMessage("ZoomIn");
                    btnAttachmentZoom.Tooltip = ResourceUtils.GetMessage("ZoomIn");
                    // The Standard layout still depends on the display mode, which decides whether
                    // the close buttons show and how tall the pocket-size strip is.
                    switch (_xPanelDisplayMode)
                    {
                        case ViewXPanelDisplayMode.StandardMode:
                            btnParticipantClose.Visible = true;
                            btnRelatedEmailsClose.Visible = true;
                            btnAttachmentClose.Visible = true;
                            // A height of zero removes the pocket-size strip from the standard
                            // layout.
                            PockedSizeModePanelEx.Height = 0;
                            setViewPanelState();
                            break;
                        case ViewXPanelDisplayMode.PocketSize:
                            // A stored height of 0 means no saved value, so the strip takes one
                            // eighth of the parent's height. For example, a parentHeight of 800
                            // gives 100. Integer division gives 0 for any parent shorter than 8.
                            int panelHeight = ProjectUtils.GetViewPockPocketSizePanelHeight();
                            if (panelHeight == 0)
                            {
                                PockedSizeModePanelEx.Height = parentHeight / 8;
                            }
                            else
                            {
                                PockedSizeModePanelEx.Height = panelHeight;
                            }
                            btnParticipantClose.Visible = false;
                            btnRelatedEmailsClose.Visible = false;
                            btnAttachmentClose.Visible = false;
                            // Runs the pocket-size layout again with the control's current height,
                            // now that the panels are back in their hosts.
                            this.switchXpanelDisplayMode(ViewXPanelDisplayMode.PocketSize, this.Height);
                            break;
                        default:
                            break;
                    }
                    break;
                // Full screen hides the docked area and moves the participant panel into
                // backPanelEx. BringToFront puts backPanelEx above its siblings so it covers the
                // standard layout.
                case ViewXPanelDisplayWay.ParticipantFullScreen:
                    topPanelEx.Visible = false;
                    backPanelEx.Visible = true;
                    backPanelEx.Controls.Add(this.ParticipantPanel);
                    backPanelEx.BringToFront();
                    // Makes the container visible, so a panel that was closed before still appears
                    // in full screen.
                    if (!ParticipantPanelContainer.Visible)
                    {
                        ParticipantPanelContainer.Visible = true;
                    }
                    ParticipantPanel.BringToFront();
                    // The "ZoomIn" tag and the close image turn the zoom button into the way back
                    // to Standard. The panel's own close button is hidden while it is full screen.
                    btnParticipantZoom.Tag = "ZoomIn";
                    btnParticipantClose.Visible = false;
                    btnParticipantZoom.Image = Properties.Resources.closeOver;
                    btnParticipantZoom.Tooltip = ResourceUtils.GetMessage("ZoomOut");
                    break;
                // Same steps as the participant case, applied to the related-emails panel and its
                // buttons.
                case ViewXPanelDisplayWay.RelatedEmailFullScreen:
                    topPanelEx.Visible = false;
                    backPanelEx.Visible = true;
                    backPanelEx.Controls.Add(this.RelatedEmailsPanel);
                    backPanelEx.BringToFront();

                    if (!RelatedEmailsPanelContainer.Visible)
                    {
                        RelatedEmailsPanelContainer.Visible = true;
                    }
                    RelatedEmailsPanel.BringToFront();

                    btnRelatedEmailZoom.Tag = "ZoomIn";
                    btnRelatedEmailsClose.Visible = false;
                    btnRelatedEmailZoom.Image = Properties.Resources.closeOver;
                    btnRelatedEmailZoom.Tooltip = ResourceUtils.GetMessage("ZoomOut");
                    break;
                // Same steps for the attachments panel. Here the close button is hidden before
                // backPanelEx is brought to the front, and the attachments panel itself is not
                // brought to the front.
                case ViewXPanelDisplayWay.AttachmentFullScreen:
                    topPanelEx.Visible = false;
                    backPanelEx.Visible = true;
                    backPanelEx.Controls.Add(this.AttachmentsPanel);
                    btnAttachmentZoom.Tag = "ZoomIn";
                    btnAttachmentClose.Visible = false;
                    backPanelEx.BringToFront();

                    if (!AttachmentsPanelContainer.Visible)
                    {
                        AttachmentsPanelContainer.Visible = true;
                    }

                    btnAttachmentZoom.Image = Properties.Resources.closeOver;
                    btnAttachmentZoom.Tooltip = ResourceUtils.GetMessage("ZoomOut");
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region Keyboard+ MouseClick Handle
        /// <summary>
        /// Caution: Only handle the children in this control!!
        /// </summary>
        int KeyboardProc(bool isShift, bool isCtrl, int nCode, int wParam, int lParam)
        {
            // Returning 1 tells the hook that the key was handled, and 0 lets it go on. Negative
            // nCode values, and times when no child has focus, are always passed on.
            if (nCode >= 0 && this.ActiveControl != null)
            {
                switch (wParam)
                {
                    case Win32Hook.VK_BACK:
                        // Backspace is handled only when nCode is 0, and only for the two lParam
                        // values tested on the next line. Any other backspace message falls
                        // through to the final return 0.
                        if (nCode == 0)
                        {
                            if ((lParam == 917505 || lParam == 1074659329))
                            {
                                // When the quick-reply box has focus, the key is posted to it as
                                // WM_CHAR with the same wParam and lParam. Returning 1 stops any
                                // further handling of the hooked message.
                                if (this.ActiveControl.Handle == textBoxQuickReplayContent.Handle)
                                {
                                    //this translate the back key to the normal input box keypress 
                                    SafeNativeMethods.SendMessage(this.ActiveControl.Handle, Win32Hook.WM_CHAR, new IntPtr(wParam), new IntPtr(lParam));
                                    return 1;
                                }
                                else
                                {
                                    //filter
                                    if (this.conversationHtml.KeyboardProc(isShift, isCtrl, nCode, wParam, lParam) == 1)
                                    {
                                        return 1;
                                    }
                                    if (this.conversationText.KeyboardProc(isShift, isCtrl, nCode, wParam, lParam) == 1)
                                    {
                                        return 1;
                                    }
                                    if (this.advTreeGridRelatedEmail.KeyboardProc(isShift, isCtrl, nCode, wParam, lParam) == 1)
                                    {
                                        return 1;
                                    }
                                    if (this.advTreeGridAttachment.KeyboardProc(isShift, isCtrl, nCode, wParam, lParam) == 1)
                                    {
                                        return 1;
                                    }
                                    if (this.advTreeGridParticipant.KeyboardProc(isShift, isCtrl, nCode, wParam, lParam) == 1)
                                    {
                                        return 1;
                                    }
                                }
                            }
                        }
                        break;
                    case Win32Hook.VK_ENTER:
                        // While Ctrl is held, Enter is always swallowed here. It is passed to the
                        // quick-reply box only for the tested lParam and only when that box has
                        // focus.
                        if (isCtrl)
                        {
                            if (((lParam == -1071906815)) && this.ActiveControl.Handle == textBoxQuickReplayContent.Handle)
                            {
                                isKeyDownEnter = true;
                                // isSendMessage lets just one WM_KEYDOWN reach the quick-reply box
                                // while the flag stays set. isKeyDownEnter records that Ctrl+Enter
                                // was seen.
                                if (!isSendMessage)
                                {
                                    isSendMessage = true;
                                    int h = SafeNativeMethods.SendMessage(textBoxQuickReplayContent.Handle, Win32Hook.WM_KEYDOWN, new IntPtr(wParam), new IntPtr(lParam));
                                }
                            }
                            return 1;
                        }
                        break;
                    default:
                        break;
                }
            }
            return 0;
        }

        /// <summary>
        ///  Caution: Just need to handle the child control's behavior
        /// </summary>
        int MouseClickProc(int nCode, int wParam, int lParam)
        {
            // Acts only on left or right button-up messages. Every path returns 0, so mouse
            // messages are never swallowed; this method only closes menus.
            if (wParam == Win32Hook.WM_LBUTTONUP || wParam == Win32Hook.WM_RBUTTONUP)
            {
                // Both tree grids see every button-up before the popup checks below, even when the
                // click lands inside a popup.
                this.advTreeGridRelatedEmail.MouseClickProc(nCode, wParam, lParam);
                this.advTreeGridAttachment.MouseClickProc(nCode, wParam, lParam);

                // lParam is read as a pointer to the hook's mouse structure, and the hwnd it holds
                // is the window that was clicked.
                var mouseHookStruct = (Win32Hook.MouseHookStruct)Marshal.PtrToStructure(new IntPtr(lParam), typeof(Win32Hook.MouseHookStruct));
                IntPtr popUpPanelHandle;
                // A click inside the open dropdown of any of these menus returns early, so
                // clicking an item does not collapse the dropdown. Each check is skipped when that
                // menu has no popup open.
                if (mainMenuButtons.PopupControl != null)
                {
                    popUpPanelHandle = mainMenuButtons.PopupControl.Handle;
                    if (popUpPanelHandle.ToInt32() == mouseHookStruct.hwnd)
                    {
                        return 0;
                    }
                }
                if (menuTopRelatedEmailMode.PopupControl != null)
                {
                    popUpPanelHandle = menuTopRelatedEmailMode.PopupControl.Handle;
                    if (popUpPanelHandle.ToInt32() == mouseHookStruct.hwnd)
                    {
                        return 0;
                    }
                }
                if (menuConversationDisplayFormat.PopupControl != null)
                {
                    popUpPanelHandle = menuConversationDisplayFormat.PopupControl.Handle;
                    if (popUpPanelHandle.ToInt32() == mouseHookStruct.hwnd)
                    {
                        return 0;
                    }
                }
                if (menuPanelDisplayMode.PopupControl != null)
                {
                    popUpPanelHandle = menuPanelDisplayMode.PopupControl.Handle;
                    if (popUpPanelHandle.ToInt32() == mouseHookStruct.hwnd)
                    {
                        return 0;
                    }
                }
                if (menuRelatedEmailMode.PopupControl != null)
                {
                    popUpPanelHandle = menuRelatedEmailMode.PopupControl.Handle;
                    if (popUpPanelHandle.ToInt32() == mouseHookStruct.hwnd)
                    {
                        return 0;
                    }
                }
                if (menuRelatedEmailsConditionsType.PopupControl != null)
                {
                    popUpPanelHandle = menuRelatedEmailsConditionsType.PopupControl.Handle;
                    if (popUpPanelHandle.ToInt32() == mouseHookStruct.hwnd)
                    {
                        return 0;
                    }
                }
                // A click on the send button collapses the other three menus but leaves btnSend's
                // own Expanded state alone, so its dropdown can still open.
                IntPtr h = btnSend.Handle;
                if (h.ToInt32() == mouseHookStruct.hwnd)
                {
                    mainMenuButtons.Expanded = false;
                    menuRelatedEmailMode.Expanded = false;
                    menuRelatedEmailsConditionsType.Expanded = false;
                    return 0;
                }
                // The display-view item's menu panel is checked only when its container really is
                // a MenuPanel. Clicks inside it keep every menu as it is.
                if (buttonItem_DisplayView.ContainerControl != null)
                {
                    if (buttonItem_DisplayView.ContainerControl is MenuPanel)
                    {
                        if (((MenuPanel)buttonItem_DisplayView.ContainerControl).Handle.ToInt32() == mouseHookStruct.hwnd)
                        {
                            return 0;
                        }
                    }
                }

                // Any other click in the hooked range closes all four menus, including the send
                // button's dropdown.
                mainMenuButtons.Expanded = false;
                menuRelatedEmailMode.Expanded = false;
                menuRelatedEmailsConditionsType.Expanded = false;
                btnSend.Expanded = false;
            }

            return 0;
        }

        private void mainMenuButtons_Click(object sender, EventArgs e)
        {
            // Toggles the dropdown, so a second click on the same button closes it.
            mainMenuButtons.Expanded = !mainMenuButtons.Expanded;
        }

        private void menuRelatedEmailMode_Click(object sender, EventArgs e)
        {
            menuRelatedEmailMode.Expanded = !menuRelatedEmailMode.Expanded;
        }

        #endregion Keyboard+ MouseClick Handle End

        #region View Handle


        /// <summary>
        /// Only contact items go on to updateParticiptNode. A cast that fails for any other item
        /// type throws, and the catch drops the event quietly.
        /// </summary>
        private void containerItems_ItemAdd(RDOMail Item)
        {
            RDOContactItem index = null;
            try
            {
                index = (RDOContactItem)Item;
            }
            catch
            {
                return;
            }
            this.updateParticiptNode(index);
        }

        /// <summary>
        /// Same filter as ItemAdd, used for changed items.
        /// </summary>
        private void containerItems_ItemChange(RDOMail Item)
        {
            RDOContactItem index = null;
            try
            {
                index = (RDOContactItem)Item;
            }
            catch
            {
                return;
            }
            this.updateParticiptNode(index);
        }

        private void updateParticiptNode(RDOContactItem contactItem)
        {
        }
        #endregion

        #region  对外暴露的方法
        /// <summary>
        /// Handles each refresh request by its type. Any exception in any case is caught and shown
        /// through Errors.Show, so nothing is thrown back to the caller.
        /// </summary>
        public void RefreshConversation(RefreshConversationTypes refreshConversationType, string entryID, string storeID)
        {
            try
            {
                switch (refreshConversationType)
                {
                    // A new Outlook selection stores its IDs and resets to showing part of the AEM
                    // content.
                    case RefreshConversationTypes.SwitchOutlookEmailType:
                        _entryID = entryID;
                        _storeID = storeID;
                        _showAEMWay = ViewShowAEMWay.ShowPartAEM;
                        _currentRelatedEmailOfOutlook = _conversationBusines.GetRelatedEmail(entryID);
                        // An empty EntryID means there is no related-email record for this message
                        // yet. The message is analyzed, and the lookup runs once more.
                        if (string.IsNullOrEmpty(_currentRelatedEmailOfOutlook.EntryID))
                        {
                            analyzeEmail();
                            _currentRelatedEmailOfOutlook = _conversationBusines.GetRelatedEmail(entryID);
                        }

                        // Picks the custom mode. A major mode matched by entry ID wins, then the
                        // first shared mode matched by subject, then none. For example, with no
                        // major mode and shared modes [A, B], A is chosen.
                        loadCustomModes(entryID, _currentRelatedEmailOfOutlook.Subject);
                        _choosedCEMCustomMode = new CEMCustomMode();
                        if (!string.IsNullOrEmpty(_majorCEMCustomMode.EntryID))
                        {
                            _choosedCEMCustomMode = _majorCEMCustomMode;
                        }
                        else if (_sharedCEMCustomModes != null && _sharedCEMCustomModes.Count > 0)
                        {
                            _choosedCEMCustomMode = _sharedCEMCustomModes[0];
                        }
                        // A chosen mode with an EntryID means CustomMode. Otherwise the saved
                        // preference maps 0, 1 and 2 to Largel, Medium and Small; any other value
                        // leaves _conversationWay as it was.
                        if (!string.IsNullOrEmpty(_choosedCEMCustomMode.EntryID))
                        {
                            _conversationWay = ViewConversationWay.CustomMode;
                        }
                        else
                        {
                            int viewModeWay = ProjectUtils.GetViewConversationWay();
                            if (viewModeWay == 0)
                            {
                                _conversationWay = ViewConversationWay.Largel;
                            }
                            else if (viewModeWay == 1)
                            {
                                _conversationWay = ViewConversationWay.Medium;
                            }
                            else if (viewModeWay == 2)
                            {
                                _conversationWay = ViewConversationWay.Small;
                            }
                        }
                        // A panel left in full screen is first returned to Standard.
                        // _panelDisplyModeChanging stays true only for the length of that switch.
                        // DoEvents lets pending layout and paint messages run before the load
                        // starts.
                        if (_xPanelDisplayWay != ViewXPanelDisplayWay.Standard)
                        {
                            _panelDisplyModeChanging = true;
                            _xPanelDisplayWay = ViewXPanelDisplayWay.Standard;
                            switchXpanelDisplayWay(ViewXPanelDisplayWay.Standard, this.Height);
                            _panelDisplyModeChanging = false;
                            Application.DoEvents();
                        }
                        // The load always uses the IDs stored just above. _currentPanelEntryID is
                        // set only after the load has been requested.
                        if (_conversationControl != null)
                        {
                            _conversationControl.RequestLoadConversation(_entryID, _storeID);
                            Application.DoEvents();
                        }
                        _currentPanelEntryID = entryID;

                        break;
                    // Reloads with the stored IDs; the entryID and storeID arguments are not used
                    // in this case.
                    case RefreshConversationTypes.NewEmailAnalyzedType:
                        if (_conversationControl != null)
                        {
                            _conversationControl.RequestLoadConversation(_entryID, _storeID);
                        }
                        break;
                    // Switches to showing all AEM content and refreshes only the text view. The
                    // refresh is placed between the start and end load notifications.
                    case RefreshConversationTypes.ViewMoreContentAndParticipantsType:
                        _showAEMWay = ViewShowAEMWay.ShowAllAEM;
                        OnStartLoadConversation();
                        this._conversationControl.RequestRefreshCoversationContainerText();
                        OnEndLoadConversation();
                        break;
                    //Custommode
                    case RefreshConversationTypes.ComplatedCustomModeSetType:
                        loadCustomModes(entryID, _currentRelatedEmailOfOutlook.Subject);
                        _conversationWay = ViewConversationWay.CustomMode;
                        if (_conversationControl != null)
                        {
                            _conversationControl.RequestLoadConversation(_entryID, _storeID);
                        }
                        break;
                    // Only rebuilds the mode lists. The chosen mode, _conversationWay and the
                    // displayed conversation stay unchanged.
                    case RefreshConversationTypes.DeletedCustomModeType:
                        loadCustomModes(entryID, _currentRelatedEmailOfOutlook.Subject);
                        break;
                    case RefreshConversationTypes.DeletedRelatedEmailType:
                        loadCustomModes(entryID, _currentRelatedEmailOfOutlook.Subject);
                        // A new mode is chosen only when none is current, using the same priority
                        // and preference mapping as SwitchOutlookEmailType. An existing choice is
                        // kept as it is and simply put back into CustomMode.
                        if (string.IsNullOrEmpty(_choosedCEMCustomMode.EntryID))
                        {
                            if (!string.IsNullOrEmpty(_majorCEMCustomMode.EntryID))
                            {
                                _choosedCEMCustomMode = _majorCEMCustomMode;
                            }
                            else if (_sharedCEMCustomModes != null && _sharedCEMCustomModes.Count > 0)
                            {
                                _choosedCEMCustomMode = _sharedCEMCustomModes[0];
                            }
                            if (!string.IsNullOrEmpty(_choosedCEMCustomMode.EntryID))
                            {
                                _conversationWay = ViewConversationWay.CustomMode;
                            }
                            else
                            {
                                var viewModeWay = ProjectUtils.GetViewConversationWay();
                                if (viewModeWay == 0)
                                {
                                    _conversationWay = ViewConversationWay.Largel;
                                }
                                else if (viewModeWay == 1)
                                {
                                    _conversationWay = ViewConversationWay.Medium;
                                }
                                else if (viewModeWay == 2)
                                {
                                    _conversationWay = ViewConversationWay.Small;
                                }
                            }
                        }
                        else
                        {
                            _conversationWay = ViewConversationWay.CustomMode;
                        }
                        if (_conversationControl != null)
                        {
                            _conversationControl.RequestLoadConversation(_entryID, _storeID);
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (System.Exception ex)
            {

                Errors.Show(ex);
            }
        }
        private void loadCustomModes(string entryID, string subject)
        {
            // Takes every custom related mode. The major mode is matched by entry ID, and the
            // shared ones by subject.
            CEMCustomModeCollection collection = _conversationBusines.GetCustomRelatedModes();
            if (collection != null)
            {
                _majorCEMCustomMode = collection.FindCEMCustomModeWithEntryID(entryID);
                _sharedCEMCustomModes = collection.FindShardCEMCustomModes(subject);
                //去除是Major的
                _sharedCEMCustomModes.Remove(_majorCEMCustomMode);
            }
            else
            {
                // With no collection, the major mode is a blank object, which the EntryID checks
                // in RefreshConversation treat as no mode. The shared list is null, which is why
                // callers test for null before reading Count.
                _majorCEMCustomMode = new CEMCustomMode();
                _sharedCEMCustomModes = null;
            }
        }



        #endregion

        #region  panel改变大小后做相应处理
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Forces a full repaint after a resize, so areas exposed by the new size are redrawn.
            this.Invalidate();
        }
        #endregion

        /// <summary>
        /// 改变提示ELM的判断
        /// </summary>
        #region ELM提示标题改变
        private void ExpandedFacepanelEx_MouseEnter(object sender, EventArgs e)
        {
            // A lighter green and a hand cursor on hover mark the face panel as clickable.
            // MouseLeave puts back the darker green and the default cursor.
            ExpandedFacepanelEx.Style.BackColor1.Color = Color.FromArgb(0, 192, 0);
            ExpandedFacepanelEx.Style.BackColor2.Color = Color.FromArgb(0, 192, 0);
            this.Cursor = Cursors.Hand;
        }

        private void ExpandedFacepanelEx_MouseLeave(object sender, EventArgs e)
        {
            ExpandedFacepanelEx.Style.BackColor1.Color = Color.FromArgb(0, 128, 0);
            ExpandedFacepanelEx.Style.BackColor2.Color = Color.FromArgb(0, 128, 0);
            this.Cursor = Cursors.Default;
        }
        private void ExpandedFacepanelEx_Click(object sender, EventArgs e)
        {
            // Expands through the panel manager, brings the active host to the front, and stores
            // Expanded = true under the configured root key, so the choice is kept.
            this._conversationPanelManager.ExpandXPanel();
            this.ExpandedELMPanel(true);
            GarneVo.Utils.Helper.CurrentUser.SetValue(GarneVo.Utils.Properties.Settings.Default.regrootkey, "Expanded", true);
        }
        public void ExpandedELMPanel(bool value)
        {
            // Brings forward whichever host is active for the current display way: topPanelEx in
            // Standard, backPanelEx in any full-screen way.
            if (_xPanelDisplayWay == ViewXPanelDisplayWay.Standard)
            {
                this.topPanelEx.BringToFront();
            }
            else
            {
                this.backPanelEx.BringToFront();
            }

        }
        #endregion
        private void btnTopCollapse_Click(object sender, EventArgs e)
        {
            // The reverse of the face-panel click: it collapses the panel and stores Expanded =
            // false.
            this._conversationPanelManager.CollapseXPanel();
            GarneVo.Utils.Helper.CurrentUser.SetValue(GarneVo.Utils.Properties.Settings.Default.regrootkey, "Expanded", false);
        }
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Hides the whole conversation panel through the manager rather than one child panel.
            _conversationPanelManager.SetPanelVisible(false);
        }
        public void ResetXPanel()
        {
            // Empties every child view and disables quick reply and send until content is loaded
            // again. The two captions are restored from this control's resources.
            GarneVo.Utils.ComponentResourceManager resources = new GarneVo.Utils.ComponentResourceManager(typeof(ConversationPanelContainer));
            conversationHtml.Rest(true);
            conversationText.Rest();
            advTreeGridParticipant.ClearParticipants();
            advTreeGridRelatedEmail.ClearRelatedEmails();
            advTreeGridAttachment.ClearAttachments();
            textBoxQuickReplayContent.Clear();
            btnSend.Tooltip = string.Empty;
            textBoxQuickReplayContent.Enabled = false;
            btnSend.Enabled = false;
            buttonItem_ReplyAll.Tooltip = string.Empty;
            resources.ApplyResources(lblContentTextTitle, "threadCaption");
            resources.ApplyResources(lblContentHtmlTitle, "BackContentlabel");
            //清空相关邮件里面的自定义的	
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
            // Puts the display way back to Initialization before the menu state below is adjusted.
            SwitchDisplayWay(ViewDisplayWay.Initialization);
            // In CustomMode, the menu checks the saved preference and sets the matching
            // related-mode text. For example, 1 selects Medium with the starter-and-subject text.
            // Any other value leaves the menu as it is, and _conversationWay itself is not
            // changed.
            if (_conversationWay == ViewConversationWay.CustomMode)
            {
                int conversationMode = ProjectUtils.GetViewConversationWay();
                if (conversationMode == 0)
                {
                    menuConversationLargeMode.Checked = true;
                    menuRelatedEmailMode.Text = ResourceUtils.GetMessage("RelatedStarterOrSubject");
                }
                else if (conversationMode == 1)
                {
                    menuConversationMediumMode.Checked = true;
                    menuRelatedEmailMode.Text = ResourceUtils.GetMessage("RelatedStarterSubject");
                }
                else if (conversationMode == 2)
                {
                    menuConversationSmailMode.Checked = true;
                    menuRelatedEmailMode.Text = ResourceUtils.GetMessage("RelatedStarter");
                }
            }
        }

        #region 标题缩放鼠标MouseEnter和MouseLeave事件
        /// <summary>
        /// The close labels are black while hovered and light gray otherwise. The related-emails
        /// and attachment pairs work the same way.
        /// </summary>
        private void btnParticipantClose_MouseEnter(object sender, EventArgs e)
        {
            btnParticipantClose.ForeColor = Color.Black;
        }

        private void btnParticipantClose_MouseLeave(object sender, EventArgs e)
        {
            btnParticipantClose.ForeColor = Color.LightGray;
        }

        private void btnRelatedEmailsClose_MouseEnter(object sender, EventArgs e)
        {
            btnRelatedEmailsClose.ForeColor = Color.Black;
        }

        private void btnRelatedEmailsClose_MouseLeave(object sender, EventArgs e)
        {
            btnRelatedEmailsClose.ForeColor = Color.LightGray;
        }
        private void btnAttachmentClose_MouseLeave(object sender, EventArgs e)
        {
            btnAttachmentClose.ForeColor = Color.LightGray;
        }

        private void btnAttachmentClose_MouseEnter(object sender, EventArgs e)
        {
            btnAttachmentClose.ForeColor = Color.Black;
        }
        #endregion

        #region 打开关闭
        /// <summary>
        /// Shows the participant splitter and panel again. The SendToBack calls run in a fixed
        /// order because WinForms docks controls from the back of the z-order: barBottom, sent back
        /// last, is docked first on the outside, then quick reply, then the reopened panel.
        /// </summary>
        private void btnParticipantOpen_Click(object sender, EventArgs e)
        {
            this.ParticipantexpandableSplitter.Visible = true;
            this.ParticipantpanelEx.Visible = true;
            this.ParticipantexpandableSplitter.SendToBack();
            this.ParticipantpanelEx.SendToBack();
            this.QuickReplayexpandableSplitter.SendToBack();
            this.QuickReplypanelEx.SendToBack();
            this.barBottom.SendToBack();
            this.btnParticipantOpen.Visible = false;
            this.btnParticipantOpen.Refresh();
            // The bottom bar stays visible while any open button is still showing. For example,
            // reopening participants while related emails is still closed leaves the bar visible.
            this.barBottom.Visible = this.btnParticipantOpen.Visible || this.btnRelatedEmailsOpen.Visible || this.btnAttachmentOpen.Visible;
            this.barBottom.Refresh();
        }

        /// <summary>
        /// Same reopening steps for the related-emails panel, with the same docking order.
        /// </summary>
        private void btnRelatedEmailsOpen_Click(object sender, EventArgs e)
        {
            this.RelatedEmailsexpandableSplitter.Visible = true;
            this.RelatedEmailsPanelEx.Visible = true;
            this.RelatedEmailsexpandableSplitter.SendToBack();
            this.RelatedEmailsPanelEx.SendToBack();
            this.QuickReplayexpandableSplitter.SendToBack();
            this.QuickReplypanelEx.SendToBack();
            this.barBottom.SendToBack();
            this.btnRelatedEmailsOpen.Visible = false;
            this.btnRelatedEmailsOpen.Refresh();
            this.barBottom.Visible = this.btnParticipantOpen.Visible || this.btnRelatedEmailsOpen.Visible || this.btnAttachmentOpen.Visible;
            this.barBottom.Refresh();
        }

        /// <summary>
        /// Same reopening steps for the attachments panel, with the same docking order.
        /// </summary>
        private void btnAttachmentOpen_Click(object sender, EventArgs e)
        {
            this.AttachmentexpandableSplitter.Visible = true;
            this.AttachmentsPanelEx.Visible = true;
            this.AttachmentexpandableSplitter.SendToBack();
            this.AttachmentsPanelEx.SendToBack();
            this.QuickReplayexpandableSplitter.SendToBack();
            this.QuickReplypanelEx.SendToBack();
            this.barBottom.SendToBack();
            this.btnAttachmentOpen.Visible = false;
            this.btnAttachmentOpen.Refresh();
            this.barBottom.Visible = this.btnParticipantOpen.Visible || this.btnRelatedEmailsOpen.Visible || this.btnAttachmentOpen.Visible;
            this.barBottom.Refresh();
        }
        #endregion
    }
}
