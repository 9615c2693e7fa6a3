/*
 * Switches the conversation side panel between layouts, reacts to low-level keyboard and mouse
 * hook callbacks, and reloads the conversation when the selected mail or its custom modes change.
 * switchXpanelDisplayMode moves the participant, related-email and attachment panels between
 * topPanelEx, where they are docked to the bottom, and the pocket-size tab pages.
 * switchXpanelDisplayWay moves one inner panel into backPanelEx for full screen or returns all of
 * them, and when it returns them in pocket-size mode it calls switchXpanelDisplayMode again.
 * RefreshConversation chooses the related-email way, either a custom mode found by loadCustomModes
 * or a registry value, then asks _conversationControl to load. The fields _xPanelDisplayMode,
 * _xPanelDisplayWay, _panelStarted and _panelDisplyModeChanging are shared across these methods
 * and decide which layout steps run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Redemption;
using GarneVo.ComLib;
using System.Runtime.InteropServices;
using DevComponents.DotNetBar;
using GarneVo.Utils;
using System.Diagnostics;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using GarneVo.Business;
using GarneVo.ControlsLib;
using GarneVo.DataSource;
using System.Security;
using GarneVo.DataOperator;
using ElteLor.ConversationController;
using ElteLor.Properties;
using DevComponents.AdvTree;
using log4net;

namespace ElteLor.PanelContainer
{
    internal partial class XPanelContainer : System.Windows.Forms.UserControl, IConversationView
    {
        /// <summary>
        /// Rebuilds the panel layout for the requested mode by moving controls between containers
        /// and resetting their Dock, visibility and z-order; every branch ends by sending
        /// BannerPanel to the back and bringing the panel for that mode to the front.
        /// </summary>
        private void switchXpanelDisplayMode(ViewXPanelDisplayMode panelDisplayMode, int parentHeight)
        {
            // Tooltips are reset on every call whatever the mode, so a zoom button that showed the
            // ZoomOut text in full screen shows ZoomIn again once the layout is rebuilt.
            btnParticipantZoom.Tooltip = ResourceUtils.GetMessage("ZoomIn");
            btnRelatedEmailZoom.Tooltip = ResourceUtils.GetMessage("ZoomIn");
            btnAttachmentZoom.Tooltip = ResourceUtils.GetMessage("ZoomIn");
            btnSearchContentHtml.Tooltip = ResourceUtils.GetMessage("Search");
            btnSearchContentTxt.Tooltip = ResourceUtils.GetMessage("Search");
            btnSearchParticipants.Tooltip = ResourceUtils.GetMessage("Search");
            btnSearchRelatedEmail.Tooltip = ResourceUtils.GetMessage("Search");
            btnSearchAttachments.Tooltip = ResourceUtils.GetMessage("Search");

            switch (panelDisplayMode)
            {
                case ViewXPanelDisplayMode.StandardMode:

                    // Controls.Add on a control that already has a parent moves it out of that
                    // parent, so this pulls the panels back from the pocket-size tab pages; the
                    // add order and the BringToFront calls set the z-order that WinForms docking
                    // uses to stack the bottom-docked panels and splitters.
                    topPanelEx.Controls.Add(ParticipantexpandableSplitter);
                    topPanelEx.Controls.Add(ParticipantpanelEx);
                    this.ParticipantexpandableSplitter.BringToFront();

                    ADPanelEx.Hide();
                    // In standard mode the content panel that goes in front depends on the display
                    // way: backPanelEx for HTML and topPanelEx for plain text.
                    if (_contentContentDisplayWay == ViewContentDisplayWay.Html)
                    {
                        backPanelEx.BringToFront();
                    }
                    else
                    {
                        topPanelEx.BringToFront();
                    }

                    topPanelEx.Controls.Add(AttachmentexpandableSplitter);
                    topPanelEx.Controls.Add(AttachmentsPanelEx);
                    topPanelEx.Controls.Add(RelatedEmailsexpandableSplitter);
                    topPanelEx.Controls.Add(RelatedEmailsPanelEx);                 

                    topPanelEx.Controls.Add(QuickReplayexpandableSplitter);
                    topPanelEx.Controls.Add(QuickReplypanelEx);                 

                    // The pocket panel height is written to the registry before it is set to zero
                    // further down, and only after start-up or during a mode change, so the first
                    // layout pass does not overwrite the stored height with the designer value.
                    if (_panelStarted || _panelDisplyModeChanging)
                    {
                        RegisterUtils.SetViewPockPocketSizePanelHeight(this.PockedSizeModePanelEx.Height);
                    }

                    // Docking all four panels to the bottom stacks them under the conversation
                    // content, each with its own splitter.
                    ParticipantpanelEx.Dock = DockStyle.Bottom;
                    RelatedEmailsPanelEx.Dock = DockStyle.Bottom;
                    AttachmentsPanelEx.Dock = DockStyle.Bottom;
                    QuickReplypanelEx.Dock = DockStyle.Bottom;

                    this.btnParticipantClose.Visible = true;
                    this.btnRelatedEmailsClose.Visible = true;
                    this.btnAttachmentClose.Visible = true;

                    RelatedEmailsexpandableSplitter.Visible = true;
                    ParticipantexpandableSplitter.Visible = true;
                    AttachmentexpandableSplitter.Visible = true;

                    // Runs under the same guard as the registry write, so the size and state
                    // helpers are not called during the first layout.
                    if (_panelStarted || _panelDisplyModeChanging)
                    {
                        setViewPanelSize();
                        setViewPanelState();
                    }

                    // The pocket-size host is collapsed to zero height and hidden because standard
                    // mode shows the panels directly in topPanelEx.
                    PockedSizeModePanelEx.Height = 0;
                    PockedSizeModeExpandableSplitter.Visible = false;
                    PockedSizeModePanelEx.Visible = false;

                    this.BannerPanel.SendToBack();
                    topPanelEx.BringToFront();

                    break;
                // Pocket-size mode hides the per-panel splitters and close buttons and shows the
                // three panels as tab pages under one pocket-size splitter.
                case ViewXPanelDisplayMode.PocketSize:
                    ADPanelEx.Hide();

                    // Sizes are applied only after start-up or during a mode change, as in the
                    // standard branch; the pocket height is not saved here.
                    if (_panelStarted || _panelDisplyModeChanging)
                    {
                        setViewPanelSize();
                    }

                    // Close buttons are hidden because each panel now lives in a tab page and
                    // cannot be closed on its own.
                    this.btnParticipantClose.Visible = false;
                    this.btnRelatedEmailsClose.Visible = false;                    
                    this.btnAttachmentClose.Visible = false;

                    PockedSizeModeExpandableSplitter.Visible = true;
                    PockedSizeModePanelEx.Visible = true;
                    this.PockedSizeModeExpandableSplitter.BringToFront();

                    ParticipantexpandableSplitter.Visible = false;
                    RelatedEmailsexpandableSplitter.Visible = false;
                    AttachmentexpandableSplitter.Visible = false;

                    // Each panel is made visible and set to fill before it is moved, so it fills
                    // its tab page whatever Dock it had in standard mode.
                    ParticipantpanelEx.Visible = true;
                    ParticipantpanelEx.Dock = DockStyle.Fill;
                    ParticipantPanelContainer.Visible = true;
                    RelatedEmailsPanelEx.Visible = true;
                    RelatedEmailsPanelEx.Dock = DockStyle.Fill;
                    RelatedEmailsPanelContainer.Visible = true;
                    AttachmentsPanelEx.Visible = true;
                    AttachmentsPanelEx.Dock = DockStyle.Fill;
                    AttachmentsPanelContainer.Visible = true;

                    // Adding each panel to its tab page moves it out of topPanelEx; the
                    // quick-reply panel is not moved here, and its state is taken from the
                    // registry instead.
                    TabControlPanel_Participant.Controls.Add(ParticipantpanelEx);
                    tabControlPanel_Emails.Controls.Add(RelatedEmailsPanelEx);
                    tabControlPanel_Attachments.Controls.Add(AttachmentsPanelEx);

                    bool isQuickReplyEnabled = RegisterUtils.IsQuickReplyEnabled();
                    SetViewQuickReplyState(isQuickReplyEnabled);

                    this.BannerPanel.SendToBack();
                    backPanelEx.BringToFront();
                    break;
                // AD mode only changes z-order and leaves the other panels where the previous mode
                // put them.
                case ViewXPanelDisplayMode.AD:
                    this.BannerPanel.SendToBack();
                    ADPanelEx.BringToFront();
                    break;
            } // end switch  
        }

        /// <summary>
        /// Switches between the normal layout and a full-screen view of one panel by moving the
        /// inner panel into backPanelEx; parentHeight is used only to work out a default
        /// pocket-size height.
        /// </summary>
        private void switchXpanelDisplayWay(ViewXPanelDisplayWay panelDisplayWay, int parentHeight)
        {
            switch (panelDisplayWay)
            {
                case ViewXPanelDisplayWay.Standard:

                    topPanelEx.Visible = true;

                    // Puts the inner panels back into their Ex hosts, which undoes the move into
                    // backPanelEx made by the full-screen branches.
                    ParticipantpanelEx.Controls.Add(this.ParticipantPanel);
                    RelatedEmailsPanelEx.Controls.Add(this.RelatedEmailsPanel);
                    AttachmentsPanelEx.Controls.Add(this.AttachmentsPanel);

                    backPanelEx.Visible = false;

                    // The Tag and the image of each zoom button change together: the standard way
                    // stores ZoomOut with the zoom_in image, and each full-screen branch stores
                    // ZoomIn with the closeOver image on its own button.
                    btnParticipantZoom.Tag = "ZoomOut";
                    btnRelatedEmailZoom.Tag = "ZoomOut";
                    btnAttachmentZoom.Tag = "ZoomOut";
                    this.btnParticipantZoom.Image = Properties.Resources.zoom_in;
                    this.btnRelatedEmailZoom.Image = Properties.Resources.zoom_in;
                    this.btnAttachmentZoom.Image = Properties.Resources.zoom_in;

                    btnParticipantZoom.Tooltip = ResourceUtils.GetMessage("ZoomIn");
                    btnRelatedEmailZoom.Tooltip = ResourceUtils.GetMessage("ZoomIn");
                    btnAttachmentZoom.Tooltip = ResourceUtils.GetMessage("ZoomIn");

                    // The rest of the return depends on the current mode field rather than a
                    // parameter; for AD mode nothing more runs.
                    switch (_xPanelDisplayMode)
                    {
                        case ViewXPanelDisplayMode.StandardMode:
                            this.btnParticipantClose.Visible = true;
                            this.btnRelatedEmailsClose.Visible = true;
                            this.btnAttachmentClose.Visible = true;

                            // Standard mode keeps the pocket host at zero height, as
                            // switchXpanelDisplayMode does.
                            PockedSizeModePanelEx.Height = 0;
                            setViewPanelState();
                            break;
                        case ViewXPanelDisplayMode.PocketSize:

                            // A stored value of zero means no height was saved, so one eighth of
                            // the parent is used; for example, a parentHeight of 800 gives a
                            // pocket panel 100 pixels high.
                            int pocketSizeHeight = RegisterUtils.GetViewPockPocketSizePanelHeight();
                            if (pocketSizeHeight == 0)
                            {
                                PockedSizeModePanelEx.Height = parentHeight / 8;
                            }
                            else
                            {
                                PockedSizeModePanelEx.Height = pocketSizeHeight;
                            }

                            this.btnParticipantClose.Visible = false;
                            this.btnRelatedEmailsClose.Visible = false;
                            this.btnAttachmentClose.Visible = false;

                            // Runs the full pocket-size layout again so the panels that were just
                            // put back into their Ex hosts return to the tab pages; it passes
                            // this.Height, not parentHeight.
                            switchXpanelDisplayMode(ViewXPanelDisplayMode.PocketSize, this.Height);
                            break;
                    }

                    break;
                case ViewXPanelDisplayWay.ParticipantFullScreen:

                    // Full screen hides topPanelEx and moves the participant panel into
                    // backPanelEx, which also removes it from ParticipantpanelEx.
                    topPanelEx.Visible = false;
                    backPanelEx.Visible = true;
                    backPanelEx.Controls.Add(this.ParticipantPanel);
                    backPanelEx.BringToFront();

                    // The container is shown even if the user had closed the panel, so the
                    // full-screen view is never empty.
                    if (!ParticipantPanelContainer.Visible)
                    {
                        ParticipantPanelContainer.Visible = true;
                    }
                    this.ParticipantPanel.BringToFront();

                    // Tag, image and tooltip now mark this button as the way back out of full
                    // screen, and the close button is hidden while the panel is zoomed.
                    btnParticipantZoom.Tag = "ZoomIn";

                    this.btnParticipantClose.Visible = false;
                    this.btnParticipantZoom.Image = Properties.Resources.closeOver;
                    btnParticipantZoom.Tooltip = ResourceUtils.GetMessage("ZoomOut");

                    break;
                case ViewXPanelDisplayWay.RelatedEmailFullScreen:

                    topPanelEx.Visible = false;
                    backPanelEx.Visible = true;
                    // Same steps as the participant branch, for the related-email panel.
                    backPanelEx.Controls.Add(this.RelatedEmailsPanel);
                    backPanelEx.BringToFront();

                    if (!RelatedEmailsPanelContainer.Visible)
                    {
                        RelatedEmailsPanelContainer.Visible = true;
                    }
                    this.RelatedEmailsPanel.BringToFront();

                    btnRelatedEmailZoom.Tag = "ZoomIn";
                    this.btnRelatedEmailsClose.Visible = false;
                    this.btnRelatedEmailZoom.Image = Properties.Resources.closeOver;
                    btnRelatedEmailZoom.Tooltip = ResourceUtils.GetMessage("ZoomOut");

                    break;
                case ViewXPanelDisplayWay.AttachmentFullScreen:
                    topPanelEx.Visible = false;
                    backPanelEx.Visible = true;
                    // Same steps as the participant branch, but the Tag is set before the panel is
                    // brought forward, and AttachmentsPanel itself is not brought to the front
                    // inside backPanelEx.
                    backPanelEx.Controls.Add(this.AttachmentsPanel);
                    btnAttachmentZoom.Tag = "ZoomIn";
                    this.btnAttachmentClose.Visible = false;

                    backPanelEx.BringToFront();

                    if (!AttachmentsPanelContainer.Visible)
                    {
                        AttachmentsPanelContainer.Visible = true;
                    }

                    this.btnAttachmentZoom.Image = Properties.Resources.closeOver;
                    btnAttachmentZoom.Tooltip = ResourceUtils.GetMessage("ZoomOut");

                    break;
                // Reply full screen moves no panel; backPanelEx is shown with whatever children it
                // already holds.
                case ViewXPanelDisplayWay.ReplyItemFullScreen:

                    topPanelEx.Visible = false;
                    backPanelEx.Visible = true;
                    backPanelEx.BringToFront();

                    break;
            }
        }

        #region keyboard

        /// <summary>
        /// Hook callback that returns 1 to mark a key as handled and 0 to let it pass; negative
        /// nCode values and a null ActiveControl are passed on without any handling.
        /// </summary>
        private int KeyboardProc(bool isShift, bool isCtrl, int nCode, int wParam, int lParam)
        {
            if (nCode >= 0)
            {
                if (this.ActiveControl == null)
                {
                    return 0;
                }

                switch (wParam)
                {
                    // Backspace is handled only when nCode is 0 and lParam matches one of two
                    // fixed values; any other case returns 0.
                    case (int)Win32Hook.Keys.BACK:
                        if (nCode == 0)
                        {
                            if ((917505 == lParam)
                                || (1074659329 == lParam))
                            {
                                // When the quick-reply box has focus, the key is sent to it as
                                // WM_CHAR and marked as handled, so none of the child controls
                                // below sees it.
                                if (this.ActiveControl.Handle == textBoxQuickReplayContent.Handle)
                                {
                                    SafeNativeMethods.SendMessage(this.ActiveControl.Handle, Win32Hook.WM_CHAR, (IntPtr)wParam, (IntPtr)lParam);
                                    return 1;
                                }

                                // Otherwise the key is offered to each child in turn: HTML view,
                                // text view, related-email grid, attachment grid, then participant
                                // grid; the first one that returns 1 ends the search.
                                if (conversationHtml.KeyboardProc(isShift, isCtrl, nCode, wParam, lParam) == 1)
                                {
                                    return 1;
                                }
                                if (conversationText.KeyboardProc(isShift, isCtrl, nCode, wParam, lParam) == 1)
                                {
                                    return 1;
                                }
                                if (advTreeGridRelatedEmail.KeyboardProc(isShift, isCtrl, nCode, wParam, lParam) == 1)
                                {
                                    return 1;
                                }
                                if (advTreeGridAttachment.KeyboardProc(isShift, isCtrl, nCode, wParam, lParam) == 1)
                                {
                                    return 1;
                                }
                                if (advTreeGridParticipant.KeyboardProc(isShift, isCtrl, nCode, wParam, lParam) == 1)
                                {
                                    return 1;
                                }
                            }
                        }
                        return 0;
                    case (int)Win32Hook.Keys.RETURN:
                        // While Ctrl is held, Enter is always reported as handled, even when
                        // lParam does not match or the quick-reply box has no focus; Enter without
                        // Ctrl falls through and returns 0.
                        if (isCtrl)
                        {
                            if (-1071906815 == lParam)
                            {
                                if (this.ActiveControl.Handle == textBoxQuickReplayContent.Handle)
                                {
                                    // isSendMessage lets only one WM_KEYDOWN through to the
                                    // quick-reply box; while the flag stays true, later Ctrl+Enter
                                    // presses only set isKeyDownEnter.
                                    isKeyDownEnter = true;
                                    if (!isSendMessage)
                                    {
                                        isSendMessage = true;
                                        SafeNativeMethods.SendMessage(textBoxQuickReplayContent.Handle, Win32Hook.WM_KEYDOWN, (IntPtr)wParam, (IntPtr)lParam);
                                    }
                                }
                            }
                            return 1;
                        }

                        break;
                }
            }
            return 0;
        }

        /// <summary>
        /// Runs on each left or right button release: it passes the click to the two grids, then
        /// collapses the open drop-down menus unless the click landed inside one of their popups;
        /// it always returns 0 so the click is never swallowed.
        /// </summary>
        private int MouseClickProc(int nCode, int wParam, int lParam)
        {
            if ((wParam == Win32Hook.WM_LBUTTONUP) || (wParam == Win32Hook.WM_RBUTTONUP))
            {
                advTreeGridRelatedEmail.MouseClickProc(nCode, wParam, lParam);
                advTreeGridAttachment.MouseClickProc(nCode, wParam, lParam);

                // lParam points to a MouseHookStruct; its hwnd is compared, as an int, with each
                // popup handle to find the window that was clicked.
                IntPtr lParam1 = new IntPtr(lParam);
                Win32Hook.MouseHookStruct MyMouseHookStruct = (Win32Hook.MouseHookStruct)
                   Marshal.PtrToStructure(lParam1, typeof(Win32Hook.MouseHookStruct));
                // A click inside any of these open popups returns early, so the menu stays open
                // while the user picks an item.
                if (mainMenuButtons.PopupControl != null)
                {
                    if (mainMenuButtons.PopupControl.Handle.ToInt32() == MyMouseHookStruct.hwnd)
                    {
                        return 0;
                    }
                }
                if (menuTopRelatedEmailMode.PopupControl != null)
                {
                    if (menuTopRelatedEmailMode.PopupControl.Handle.ToInt32() == MyMouseHookStruct.hwnd)
                    {
                        return 0;
                    }
                }
                if (menuConversationDisplayFormat.PopupControl != null)
                {
                    if (menuConversationDisplayFormat.PopupControl.Handle.ToInt32() == MyMouseHookStruct.hwnd)
                    {
                        return 0;
                    }
                }
                if (menuPanelDisplayMode.PopupControl != null)
                {
                    if (menuPanelDisplayMode.PopupControl.Handle.ToInt32() == MyMouseHookStruct.hwnd)
                    {
                        return 0;
                    }
                }
                if (menuRelatedEmailMode.PopupControl != null)
                {
                    if (menuRelatedEmailMode.PopupControl.Handle.ToInt32() == MyMouseHookStruct.hwnd)
                    {
                        return 0;
                    }
                }
                if (menuRelatedEmailsConditionsType.PopupControl != null)
                {
                    if (menuRelatedEmailsConditionsType.PopupControl.Handle.ToInt32() == MyMouseHookStruct.hwnd)
                    {
                        return 0;
                    }
                }
                // A click on the send button collapses the other three menus but leaves btnSend
                // expanded.
                if (btnSend.Handle.ToInt32() == MyMouseHookStruct.hwnd)
                {
                    mainMenuButtons.Expanded = false;
                    menuRelatedEmailMode.Expanded = false;
                    menuRelatedEmailsConditionsType.Expanded = false;
                    return 0;
                }
                // The display-view item counts only when its container is a MenuPanel; other
                // container types fall through and cause a collapse.
                if (this.buttonItem_DisplayView.ContainerControl != null)
                {
                    if (this.buttonItem_DisplayView.ContainerControl is MenuPanel)
                    {
                        if (((MenuPanel)this.buttonItem_DisplayView.ContainerControl).Handle.ToInt32() == MyMouseHookStruct.hwnd)
                        {
                            return 0;
                        }
                    }
                }
                
                // A click anywhere else closes all four menus.
                mainMenuButtons.Expanded = false;
                menuRelatedEmailMode.Expanded = false;
                menuRelatedEmailsConditionsType.Expanded = false;
                btnSend.Expanded = false;
            }
            return 0;
        }

        /// <summary>
        /// Clicking the button toggles its drop-down menu; the mouse hook above closes it again
        /// when the user clicks outside.
        /// </summary>
        private void mainMenuButtons_Click(object sender, EventArgs e)
        {
            this.mainMenuButtons.Expanded = !this.mainMenuButtons.Expanded;
        }

        private void menuRelatedEmailMode_Click(object sender, EventArgs e)
        {
            this.menuRelatedEmailMode.Expanded = !this.menuRelatedEmailMode.Expanded;
        }

        #endregion

        #region Outlook Event

        /// <summary>
        /// Handles items added to the watched folder; an item that is not a contact throws on the
        /// cast and is ignored without logging.
        /// </summary>
        private void containerItems_ItemAdd(RDOMail Item)
        {
            RDOContactItem contactItem = null;
            try
            {
                contactItem = (RDOContactItem)Item;
            }
            catch
            {
                return;
            }
            updateParticiptNode(contactItem);
        }

        /// <summary>
        /// Same cast-and-ignore step as ItemAdd, for items that changed.
        /// </summary>
        private void containerItems_ItemChange(RDOMail Item)
        {
            RDOContactItem contactItem = null;
            try
            {
                contactItem = (RDOContactItem)Item;
            }
            catch
            {
                return;
            }
            updateParticiptNode(contactItem);
        }

        private void updateParticiptNode(RDOContactItem contactItem)
        {
            if (contactItem != null)
            {
            }
        }
        #endregion

        #region Load

        /// <summary>
        /// Reloads the conversation in the way the refresh type asks for; every exception is
        /// logged, and it is shown in a dialog only when debug logging is on.
        /// </summary>
        public void RefreshConversation(RefreshConversationTypes refreshConversationType, string entryID, string storeID)
        {
            try
            {
                switch (refreshConversationType)
                {
                    case RefreshConversationTypes.SwitchOutlookEmailType:
                        {
                            // Entry and store IDs are kept in fields because the other refresh
                            // types reuse them rather than their own parameters.
                            _entryID = entryID;
                            _storeID = storeID;
                            _showAEMWay = ViewShowAEMWay.ShowPartAEM;
                            if (_log.IsDebugEnabled)
                            {
                                _log.Debug("read  Show AEM Way");
                            }
                            // The related email found by entry ID supplies the subject that
                            // loadCustomModes uses to find shared modes.
                            this._currentRelatedEmailOfOutlook = this._conversationBusines.EmailBusines.GetRelatedEmail(entryID);
                            if (_log.IsDebugEnabled)
                            {
                                _log.Debug("get Related Email WIth EntryID");
                            }
                            if (string.IsNullOrEmpty(_currentRelatedEmailOfOutlook.EntryID))
                            {
                            }
                            loadCustomModes(entryID,_currentRelatedEmailOfOutlook.Subject);
                            if (_log.IsDebugEnabled)
                            {
                                _log.Debug("load Custom Modes");
                            }

                            // Custom mode order: the mode tied to this entry ID, then the first
                            // shared mode with the same subject, otherwise the new default object;
                            // a non-empty EntryID on the result selects CustomMode.
                            _choosedCEMCustomMode = new CEMCustomMode();
                            if (!string.IsNullOrEmpty(_majorCEMCustomMode.EntryID))
                            {
                                _choosedCEMCustomMode = _majorCEMCustomMode;
                            }
                            else if ((this._sharedCEMCustomModes != null) && (this._sharedCEMCustomModes.Count > 0))
                            {
                                _choosedCEMCustomMode = this._sharedCEMCustomModes[0];
                            }

                            if (!string.IsNullOrEmpty(_choosedCEMCustomMode.EntryID))
                            {
                                _conversationWay = ViewConversationRelatedEmailWay.CustomMode;
                            }
                            else
                            {
                                // Registry values 0, 1 and 2 select Largel, Medium and Small; any
                                // other value leaves _conversationWay as the previous refresh set
                                // it.
                                int regConversationWayValue = RegisterUtils.GetViewConversationWay();
                                if (regConversationWayValue == 0)
                                {
                                    _conversationWay = ViewConversationRelatedEmailWay.Largel;
                                }
                                else if (regConversationWayValue == 1)
                                {
                                    _conversationWay = ViewConversationRelatedEmailWay.Medium;
                                }
                                else if (regConversationWayValue == 2)
                                {
                                    _conversationWay = ViewConversationRelatedEmailWay.Small;
                                }
                            }
                            if (_log.IsDebugEnabled)
                            {
                                _log.Debug("SET conversationWay=" + _conversationWay);
                            }

                            // A full-screen view is reset to standard before loading; the changing
                            // flag is set around the call so the size-saving steps inside it run,
                            // and DoEvents lets the new layout paint before the load starts.
                            if (_xPanelDisplayWay != ViewXPanelDisplayWay.Standard)
                            {
                                this._panelDisplyModeChanging = true;
                                _xPanelDisplayWay = ViewXPanelDisplayWay.Standard;
                                switchXpanelDisplayWay(ViewXPanelDisplayWay.Standard, this.Height);
                                this._panelDisplyModeChanging = false;
                                if (_log.IsDebugEnabled)
                                {
                                    _log.Debug("SET View XPanel DisplayWay");
                                }
                                System.Windows.Forms.Application.DoEvents();
                            }


                            if (this._conversationControl != null)
                            {
                                // isUpdateHtml is set to true before the load request here; the
                                // deleted-related-email refresh sets it to false instead.
                                isUpdateHtml = true;
                                if (_log.IsDebugEnabled)
                                {
                                    _log.Debug("StartLoad ReplyEmail");
                                }
                                this._conversationControl.RequestLoadReplyEmail(_entryID, _storeID);
                                if (_log.IsDebugEnabled)
                                {
                                    _log.Debug("end Load ReplyEmail");
                                }
                                System.Windows.Forms.Application.DoEvents();
                            }
                            // _currentPanelEntryID is updated only after the load has been
                            // requested.
                            _currentPanelEntryID = entryID;
                            break;
                        }
                    // Reloads with the stored IDs; the entryID and storeID passed in are not used.
                    case RefreshConversationTypes.NewEmailAnalyzedType:
                        if (this._conversationControl != null)
                        {
                            this._conversationControl.RequestLoadReplyEmail(_entryID, _storeID);
                        }
                        break;
                    case RefreshConversationTypes.ViewMoreContentAndParticipantsType:
                        // Shows every item instead of part of them, then refreshes the container
                        // text between the start and end load hooks.
                        this._showAEMWay = ViewShowAEMWay.ShowAllAEM;
                        OnStartLoadConversation();

                        this._conversationControl.RequestRefreshCoversationContainerText();

                        OnEndLoadConversation();
                        break;
                    case RefreshConversationTypes.ComplatedCustomModeSetType:
                        {
                            // After a custom mode is saved, the mode lists are reloaded and
                            // CustomMode is forced without checking _choosedCEMCustomMode.
                            loadCustomModes(entryID,_currentRelatedEmailOfOutlook.Subject);
                            _conversationWay = ViewConversationRelatedEmailWay.CustomMode;
                            if (this._conversationControl != null)
                            {
                                this.isUpdateHtml = true;
                                this._conversationControl.RequestLoadReplyEmail(_entryID, _storeID);
                            }
                        }
                        break;
                    case RefreshConversationTypes.DeletedCustomModeType:
                        {
                            // Only the mode lists are refreshed; the chosen mode and the
                            // conversation way stay as they were.
                            loadCustomModes(entryID,_currentRelatedEmailOfOutlook.Subject);
                        }
                        break;
                    case RefreshConversationTypes.DeletedRelatedEmailType:
                        {
                            loadCustomModes(entryID, _currentRelatedEmailOfOutlook.Subject);

                            // The chosen mode is kept if it still has an EntryID; otherwise it is
                            // picked again with the same order and registry fallback as when
                            // switching emails.
                            if (string.IsNullOrEmpty(_choosedCEMCustomMode.EntryID))
                            {
                                if (!string.IsNullOrEmpty(_majorCEMCustomMode.EntryID))
                                {
                                    _choosedCEMCustomMode = _majorCEMCustomMode;
                                }
                                else if ((this._sharedCEMCustomModes != null) && (this._sharedCEMCustomModes.Count > 0))
                                {
                                    _choosedCEMCustomMode = this._sharedCEMCustomModes[0];
                                }

                                if (!string.IsNullOrEmpty(_choosedCEMCustomMode.EntryID))
                                {
                                    _conversationWay = ViewConversationRelatedEmailWay.CustomMode;
                                }
                                else
                                {
                                    int regConversationWayValue = RegisterUtils.GetViewConversationWay();
                                    if (regConversationWayValue == 0)
                                    {
                                        _conversationWay = ViewConversationRelatedEmailWay.Largel;
                                    }
                                    else if (regConversationWayValue == 1)
                                    {
                                        _conversationWay = ViewConversationRelatedEmailWay.Medium;
                                    }
                                    else if (regConversationWayValue == 2)
                                    {
                                        _conversationWay = ViewConversationRelatedEmailWay.Small;
                                    }
                                }
                            }
                            else
                            {
                                _conversationWay = ViewConversationRelatedEmailWay.CustomMode;
                            }
                            if (this._conversationControl != null)
                            {
                                // Reloads with isUpdateHtml set to false, unlike the other reload
                                // paths in this method.
                                this.isUpdateHtml = false;
                                this._conversationControl.RequestLoadReplyEmail(_entryID, _storeID);
                            }

                        }

                        break;
                }
            }
            catch (System.Exception ex)
            {
                // The error is always logged; it is shown to the user only when debug logging is
                // on.
                _log.Error(ex);
                if (_log.IsDebugEnabled)
                {
                    Errors.Show(ex);
                }
            }
        }

        /// <summary>
        /// Fills _majorCEMCustomMode, the mode matched by entry ID, and _sharedCEMCustomModes, the
        /// modes matched by subject, from the full list of custom modes.
        /// </summary>
        private void loadCustomModes(string entryID,string subject)
        {
            CEMCustomModeCollection _cemCustomModes = this._cemCustomModeBusines.GetCustomRelatedModes();
            if ((_cemCustomModes != null) && (_cemCustomModes.Count > 0))
            {
                this._majorCEMCustomMode = _cemCustomModes.FindCEMCustomModeWithEntryID(entryID);
                this._sharedCEMCustomModes = _cemCustomModes.FindShardCEMCustomModes(subject);
                if (this._sharedCEMCustomModes != null)
                {
                    // The entry-ID mode is removed from the shared list so it is not counted twice
                    // when the first shared mode is used as a fallback.
                    this._sharedCEMCustomModes.Remove(this._majorCEMCustomMode);
                }
            }
            else
            {
                // With no stored modes, the major mode becomes a new object and the shared list
                // becomes null; the callers check both before they use them.
                _majorCEMCustomMode = new CEMCustomMode();
                this._sharedCEMCustomModes = null;
            }
        }

        #endregion

        #region paint

        /// <summary>
        /// Invalidate requests a repaint after each resize so the control is redrawn at its new
        /// size.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            this.Invalidate();
        }

        private void ExpandedFacepanelEx_MouseEnter(object sender, EventArgs e)
        {
            // Hovering lightens the expand strip from green 128 to green 192 and shows a hand
            // cursor; leaving puts both colours back.
            this.ExpandedFacepanelEx.Style.BackColor1.Color = Color.FromArgb(0, 192, 0);
            this.ExpandedFacepanelEx.Style.BackColor2.Color = Color.FromArgb(0, 192, 0);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
        }

        private void ExpandedFacepanelEx_MouseLeave(object sender, EventArgs e)
        {
            this.ExpandedFacepanelEx.Style.BackColor1.Color = Color.FromArgb(0, 128, 0);
            this.ExpandedFacepanelEx.Style.BackColor2.Color = Color.FromArgb(0, 128, 0);
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Expands the panel through the manager, brings the right child to the front, and saves
        /// the expanded state to the registry.
        /// </summary>
        private void ExpandedFacepanelEx_Click(object sender, EventArgs e)
        {
            this._conversationPanelManager.ExpandXPanel();
            this.ExpandedELMPanel(true);
            RegisterUtils.SetXPanelExpanded(true);
        }

        /// <summary>
        /// Picks which child panel to bring to the front: ADPanelEx in AD mode, otherwise
        /// topPanelEx for the standard way and backPanelEx for any full-screen way.
        /// </summary>
        public void ExpandedELMPanel(bool value)
        {
            if (_xPanelDisplayMode == ViewXPanelDisplayMode.AD)
            {
                this.ADPanelEx.BringToFront();
            }
            else
            {
                if (this._xPanelDisplayWay == ViewXPanelDisplayWay.Standard)
                {
                    this.topPanelEx.BringToFront();
                }
                else
                {
                    this.backPanelEx.BringToFront();
                }
            }
        }

        /// <summary>
        /// Collapses the panel through the manager and saves the collapsed state to the registry.
        /// </summary>
        private void btnTopCollapse_Click(object sender, EventArgs e)
        {
            this._conversationPanelManager.CollapseXPanel();
            RegisterUtils.SetXPanelExpanded(false);
        }

        /// <summary>
        /// Hides the panel through the manager; unlike collapse, nothing is written to the registry
        /// here.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this._conversationPanelManager.SetPanelVisible(false);
        }
        #endregion
    }
}
