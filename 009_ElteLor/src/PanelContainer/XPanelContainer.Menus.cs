/*
 * Connects this conversation view to its loading, quick-reply and menu events. When the
 * conversation HTML finishes loading in conversation mode, it finds the AEM tied to the activity's
 * related email and refills the HTML for that AEM index. Starting a load disables the has-more-AEM
 * state and shows a loading panel, and ending a load hides it. Menu clicks open dialogs, bring up
 * a single priority queue window, and show or hide the queue panel, whose manager is created
 * lazily and kept for later toggles. The IsLoad flag lets code set the menu's checked state
 * without running the show and hide logic.
 */
using System;
using System.Data;
using System.Windows.Forms;
using mshtml;

using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.AdvTree;
using DevComponents.Editors;

using ElteLor.ConversationController;

using GarneVo.DataSource;
using GarneVo.Business;
using GarneVo.ComLib;
using GarneVo.ControlsLib;
using GarneVo.Utils;
using Helper = GarneVo.Utils.Helper;

using Outlook = Microsoft.Office.Interop.Outlook;
using log4net;

namespace ElteLor.PanelContainer
{
    internal partial class XPanelContainer : System.Windows.Forms.UserControl, ElteLor.ConversationController.IConversationView
    {
        private static ILog _log = null;

        #region Enum_RefreshConversationType

        public enum RefreshConversationTypes
        {
            SwitchOutlookEmailType = 0,
            NewEmailAnalyzedType = 1,
            ViewMoreContentAndParticipantsType = 2,
            DeletedRelatedEmailType = 3,
            ComplatedCustomModeSetType = 4,
            DeletedCustomModeType = 5
        }

        #endregion

        private enum SearchTypes
        {
            FromPerson = 0,
            FromOrganization = 1,
            ToPerson = 2,
            ToOrganization = 3,
            ShowAll = 4
        }

        #region Override Events

        /// <summary>
        /// Acts only in conversation display mode. A positive AEM index for the related email is
        /// first looked up directly among the conversation's AEMs; if that fails,
        /// FindAemWithAemlist is searched with the index as text. Example: index 12 with no AEM of
        /// its own but matched by the list search at an AEM whose AemIndex is 9 calls
        /// fillConversationHtml("9"). If both lookups fail, nothing is refilled.
        /// </summary>
        private void conversationHtml_LoadConversationComplated(object sender)
        {
            if (this._displayWay == ViewDisplayWay.Conversation)
            {
                // CurrentConversation and its ActivitesRelatedEmail are used without null checks,
                // so both must be set here; only the entry ID is checked for null or empty.
                string entryid = this._conversationModel.CurrentConversation.ActivitesRelatedEmail.EntryID;
                if (!string.IsNullOrEmpty(entryid))
                {
                    int relatedAEMIndex = this._conversationBusines.EmailBusines.GetRelatedEmailAemxID(entryid);
                    // An index of zero or below is treated as no related AEM.
                    if (relatedAEMIndex > 0)
                    {
                        if (this._conversationModel.CurrentConversation.AEMs != null && this._conversationModel.CurrentConversation.AEMs.Count > 0)
                        {
                            int relateAemPos = this._conversationModel.CurrentConversation.AEMs.FindAemWithAemIndex(relatedAEMIndex);
                            // A negative position means the direct index lookup found nothing.
                            if (relateAemPos < 0)
                            {
                                relateAemPos = this._conversationModel.CurrentConversation.AEMs.FindAemWithAemlist(relatedAEMIndex.ToString());
                                if (relateAemPos >= 0)
                                {
                                    AEM curAem = this._conversationModel.CurrentConversation.AEMs[relateAemPos];
                                    fillConversationHtml(curAem.AemIndex.ToString());
                                }
                            }
                            else
                            {
                                fillConversationHtml(relatedAEMIndex.ToString());
                            }
                        }
                    }
                }
            }
        }

        public void OnQuickReplyCompleted()
        {
            this.textBoxQuickReplayContent.Text = string.Empty;

            // The stored value defaults to 0 when absent, so the prompt shows until the value
            // becomes nonzero; the dialog receives the same key name.
            if (Convert.ToInt16(Helper.CurrentUser.GetValue(GarneVo.Utils.Properties.Settings.Default.regrootkey, "DoNotShowPrompt_SendCompleteInfo", 0)) == 0)
            {
                GarneVo.Utils.Form.frmCustomMessagebox frm = new GarneVo.Utils.Form.frmCustomMessagebox(ResourceUtils.GetMessage("message010"), ResourceUtils.GetMessage("prompt"), "DoNotShowPrompt_SendCompleteInfo");
                frm.ShowDialog();
            }
        }

        public void OnQuickReplyError()
        {
            DevComponents.DotNetBar.MessageBoxEx.Show(ResourceUtils.GetMessage("message011"), ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        /// <summary>
        /// Refresh forces an immediate repaint, so the loading panel is drawn before the load keeps
        /// the UI thread busy.
        /// </summary>
        public void OnStartLoadConversation()
        {
            DisableHasMoreAEM();

            this.panelLoading.Show();
            this.labelLoading.Show();
            this.panelLoading.BringToFront();
            this.panelLoading.Refresh();
            this.labelLoading.Refresh();
        }
        /// <summary>
        /// Only the panel is hidden; the label shown at load start is not hidden here.
        /// </summary>
        public void OnEndLoadConversation()
        {
            this.panelLoading.Hide();
        }
        /// <summary>
        /// The panel and its splitter are always shown or hidden together.
        /// </summary>
        public void SetViewQuickReplyState(bool value)
        {
            this.QuickReplypanelEx.Visible = value;
            this.QuickReplayexpandableSplitter.Visible = value;
            this.QuickReplypanelEx.SendToBack();
        }
        #endregion


        #region DotNetBar Menu Event

        private void menuContactManager_Click(object sender, EventArgs e)
        {
            ElteLor.PopupForm.ContactBlockedList frmContact = new ElteLor.PopupForm.ContactBlockedList();
            frmContact.ShowDialog();
        }

        /// <summary>
        /// Keeps a single window through the static ActiveInstanceHandle. A zero handle means none
        /// is recorded, so a new form is built. Otherwise a minimized window is shown again with
        /// ShowWindow command 1, and a visible one is brought to the foreground.
        /// </summary>
        private void menuPriorityQueueManager_Click(object sender, EventArgs e)
        {
            if (PopupForm.PriorityQueueManage.ActiveInstanceHandle != IntPtr.Zero)
            {
                if (SafeNativeMethods.IsIconic(PopupForm.PriorityQueueManage.ActiveInstanceHandle))
                {
                    SafeNativeMethods.ShowWindow(PopupForm.PriorityQueueManage.ActiveInstanceHandle, 1);
                }
                else
                {
                    SafeNativeMethods.SetForegroundWindow(PopupForm.PriorityQueueManage.ActiveInstanceHandle);
                }
            }
            else
            {
                PopupForm.PriorityQueueManage frmPriorityQueueManage = new PopupForm.PriorityQueueManage(_rdoMailComManager, _CeMLibManager,
                    _conversationBusines, _participantBusines, _priorityQueueBusiness, _queueStatusBusines, _queueBusines, _scoringRulesBusiness, 1);

                // The handle is stored before Show, so a click that arrives while the window is
                // open finds it and does not build a second one.
                PopupForm.PriorityQueueManage.ActiveInstanceHandle = frmPriorityQueueManage.Handle;
                frmPriorityQueueManage.Show();
            }
        }

        /// <summary>
        /// Sends a mail with the localized subject and body; any exception is shown to the user and
        /// goes no further.
        /// </summary>
        private void labelX1_MarkupLinkClick(object sender, MarkupLinkClickEventArgs e)
        {
            try
            {
                string body = ResourceUtils.GetMessage("tellAFriend");
                string subject = ResourceUtils.GetMessage("tellFriendSubject");
                _rdoMailComManager.SendOutlookMail(subject, body);
            }
            catch (Exception ex)
            {
                GarneVo.Utils.Errors.Show(ex);
            }
        }

        /// <summary>
        /// Only flips the checked state; the CheckedChanged handler shows or hides the panel.
        /// </summary>
        private void menuDisplayQueuePanel_Click(object sender, EventArgs e)
        {
            this.menuDisplayQueuePanel.Checked = !this.menuDisplayQueuePanel.Checked;
        }


        /// <summary>
        /// Returns early while IsLoad is set, so the menu can mirror the panel state without acting
        /// on it. When checked, an existing manager is shown again and its container gets its
        /// back-references to this view and the manager; with no manager, one is created. When
        /// unchecked, the panel is hidden, and the manager is kept for the next show.
        /// </summary>
        private void menuDisplayQueuePanel_CheckedChanged(object sender, EventArgs e)
        {
            if (IsLoad)
            {
                return;
            }
            if (this.menuDisplayQueuePanel.Checked)
            {
                if (_queuePanelManager != null)
                {
                    _queuePanelManager.ShowQueuePanel(_rdoMailComManager, _CeMLibManager);
                    if (_queuePanelManager.QueuePanelContainer != null)
                    {
                        _queuePanelManager.QueuePanelContainer.ConversationPanelContainer = this;
                        _queuePanelManager.QueuePanelContainer.QueuePanelManager = _queuePanelManager;
                    }
                }
                else
                {
                    runStartQueuePanel();
                }
            }
            else
            {
                if (_queuePanelManager != null)
                {
                    _queuePanelManager.HideQueuePanel(false);
                }
            }
        }

        /// <summary>
        /// Sets the check mark under IsLoad, so the menu matches a panel shown elsewhere without
        /// calling ShowQueuePanel again.
        /// </summary>
        private void showQueuePanel()
        {
            IsLoad = true;
            this.menuDisplayQueuePanel.Checked = true;
            IsLoad = false;
        }

        /// <summary>
        /// Clears the check mark under IsLoad, so the menu matches a closed panel without calling
        /// HideQueuePanel.
        /// </summary>
        private void closeQueuePanel()
        {
            IsLoad = true;
            this.menuDisplayQueuePanel.Checked = false;
            IsLoad = false;
        }

        private void runStartQueuePanel()
        {
            try
            {
                string className2 = "AfxWndW";
                string caption1 = "";
                // In Outlook's window the queue panel is built only when a child window of class
                // "AfxWndW" with an empty caption exists under it; if none is found, nothing is
                // created and _queuePanelManager stays null, so the next check tries again.
                // Without an Outlook window the queue panel shows in a window of its own.
                IntPtr parentHandle1 = SafeNativeMethods.FindWindowEx(_conversationPanelManager.ParentWindow, IntPtr.Zero, className2, caption1);
                if (parentHandle1 == IntPtr.Zero && _conversationPanelManager.ParentWindow != IntPtr.Zero)
                {
                    return;
                }

                // parentHandle1 is zero when there is no Outlook parent window, and the manager
                // gets it along with the parent and sibling windows.
                _queuePanelManager = new VIPQueuePanelManager(_conversationPanelManager.OutlookApp, _conversationPanelManager.RdoSession, _iELMDBOperator, _iContentDBOperator, _conversationPanelManager.ParentWindow, _conversationPanelManager.SiblingWindow, parentHandle1);
                _queuePanelManager.ShowQueuePanel(_rdoMailComManager, _CeMLibManager);
                if (_queuePanelManager.QueuePanelContainer != null)
                {
                    // Here the container points to the conversation manager's container rather
                    // than to this instance.
                    _queuePanelManager.QueuePanelContainer.ConversationPanelContainer = _conversationPanelManager.ConversationPanelContainer;
                    _queuePanelManager.QueuePanelContainer.QueuePanelManager = _queuePanelManager;
                }

                // Storing the manager on the conversation container lets later menu toggles reuse
                // it instead of building another.
                _conversationPanelManager.ConversationPanelContainer.QueuePanelManager = _queuePanelManager;
            }
            catch (Exception ex)
            {
                // Errors from window lookup or panel creation are shown and not rethrown, so the
                // menu stays checked even if no panel appeared.
                GarneVo.Utils.Errors.Show(ex);
            }
        }

        #endregion

        private void btnTestForm_Click(object sender, EventArgs e)
        {

        }

        private void webBrowserAD_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {

        }

        private void barMenu_ItemClick(object sender, EventArgs e)
        {

        }

        private void bar2_ItemClick(object sender, EventArgs e)
        {

        }
    }
}
