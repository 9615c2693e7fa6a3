/*
 * Handles the panel's link, menu and button events, and its disposal. The tell-a-friend link sends
 * an Outlook mail with subject and body from resources. The Display menu flips its own Checked
 * state, and the CheckedChanged handler then shows or hides the queue panel through
 * _queuePanelManager, creating that manager on first use from a window found under the parent
 * window. Code that only needs to sync the check mark sets IsLoad around the change so the handler
 * skips its show or hide work.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using GarneVo.ComLib;
using GarneVo.Utils;
using ElteLor.ConversationController;
using ElteLor.PopupForm;

namespace ElteLor.PanelContainer
{
    internal partial class ConversationPanelContainer : UserControl, IConversationView
    {
        #region Event Methods
        #region Label Event Methods
        private void labelX1_MarkupLinkClick(object sender, MarkupLinkClickEventArgs e)
        {
            try
            {
                // Both texts come from resources, so the mail can be changed without touching this
                // handler.
                String tellFriendBody = ResourceUtils.GetMessage("tellAFriend");
                String tellFriendSubject = ResourceUtils.GetMessage("tellFriendSubject");

                _rdoMailComManager.SendOutlookMail(tellFriendSubject, tellFriendBody);
            }
            catch (Exception ex)
            {
                // Failures here are caught and passed to Errors.Show instead of leaving the click
                // handler.
                Errors.Show(ex);
            }
        }
        #endregion
        #region Menu Event Methods
        #region Display Menu
        private void menuDisplayQueuePanel_Click(object sender, EventArgs e)
        {
            // Only the check state is flipped here; the show or hide work runs in
            // menuDisplayQueuePanel_CheckedChanged, which this change triggers.
            this.menuDisplayQueuePanel.Checked = !this.menuDisplayQueuePanel.Checked;
        }

        #endregion
        private void menuDisplayQueuePanel_CheckedChanged(object sender, EventArgs e)
        {
            // IsLoad is true while showQueuePanel or closeQueuePanel set the check mark, so their
            // changes skip the work below.
            if (IsLoad)
            {
                return;
            }
            if (this.menuDisplayQueuePanel.Checked)
            {
                if (this._queuePanelManager!=null)
                {
                    this._queuePanelManager.ShowQueuePanel(this._rdoMailComManager, this._sbmLibManager);
                    if (this._queuePanelManager.QueuePanelContainer != null)
                    {
                        this._queuePanelManager.QueuePanelContainer.ConversationPanelContainer = this;
                        this._queuePanelManager.QueuePanelContainer.QueuePanelManager = this._queuePanelManager;
                    }
                }
                else
                {   
                   // With no manager yet, one is created and the panel shown in the same call.
                   this.runStartQueuePanel();
                }
            }
            else
            {
                if (this._queuePanelManager != null)
                {
                    // The manager is kept after hiding, so checking the menu again reuses it.
                    this._queuePanelManager.HideQueuePanel(false);
                }
            }
        }
        private void showQueuePanel()
        {
            // Setting IsLoad before Checked keeps the CheckedChanged handler from showing the
            // panel again; it is reset right after.
            this.IsLoad = true;
            this.menuDisplayQueuePanel.Checked = true;
            this.IsLoad = false;
        }
        private void closeQueuePanel()
        {
            this.IsLoad = true;
            this.menuDisplayQueuePanel.Checked = false;
            this.IsLoad = false;
        }
	
        private void runStartQueuePanel()
        {
            try
            {
                String queuePanelClassName = "AfxWndW";
                
                // Searches the parent window's children from the first one for a window of this
                // class.
                IntPtr queuePanelHandle = SafeNativeMethods.FindWindowEx(this._conversationPanelManager.ParentWindow,
                    IntPtr.Zero, queuePanelClassName, "");

                if (queuePanelHandle == IntPtr.Zero)
                {
                    // If no window is found, _queuePanelManager stays null, so the next check of
                    // the menu searches again.
                    return;
                }
                else
                {
                    this._queuePanelManager = new QueuePanelManager(
                        this._conversationPanelManager.OutlookApp,
                        this._conversationPanelManager.RdoSession,
                        this._conversationPanelManager.ParentWindow,
                        this._conversationPanelManager.SiblingWindow,
                        queuePanelHandle);
                    this._queuePanelManager.ShowQueuePanel(this._rdoMailComManager, this._sbmLibManager);
                    
                    if (this._queuePanelManager.QueuePanelContainer != null)
                    {
                        // Both containers are linked so the queue panel can reach the conversation
                        // panel and its own manager.
                        this._queuePanelManager.QueuePanelContainer.ConversationPanelContainer = this._conversationPanelManager.ConversationPanelContainer;
                        this._queuePanelManager.QueuePanelContainer.QueuePanelManager = this._queuePanelManager;
                    }

                    // Storing the manager on the container makes later menu toggles take the
                    // branch that reuses it.
                    this._conversationPanelManager.ConversationPanelContainer.QueuePanelManager = this._queuePanelManager;
                }
            }
            catch (Exception e)
            {
                Errors.Show(e);
            }
        }

        #endregion

        private void btnTestForm_Click(object sender, EventArgs e)
        {
            // Each click opens a new, modeless frmTest window.
            frmTest test = new frmTest();
            test.Show();
        }
        
        #endregion

        #region Dispose Method
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose call; base.Dispose runs in every
            // case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
