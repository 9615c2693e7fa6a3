using System;
using System.Windows.Forms;
using EasyMailTrimmer.UI;
using EasyMailTrimmerOLAddin.Common;
using Microsoft.Win32;
using Office = Microsoft.Office.Core;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace EasyMailTrimmerOLAddin
{
    /// <summary>
    /// Wraps one Outlook mail window. Before Outlook 2007 (no ribbon) it carries a toolbar with
    /// the "view trimmed mails of this mail" button; it raises CloseInspectorEventHandler with its
    /// id when the window closes.
    /// </summary>
    class NewInspector
    {
        private Outlook.Inspector m_inspector;
        private Office.CommandBar mailToolbar = null;
        private Office.CommandBarButton mailToolbarViewTrimmedEmails = null;
        private string id;

        public event EventHandler<CloseInspectorEventArg> CloseInspectorEventHandler;

        public NewInspector(Outlook.Inspector inspector)
        {
            m_inspector = inspector;
            id = Guid.NewGuid().ToString();
            ((Outlook.InspectorEvents_10_Event)inspector).Close += new Outlook.InspectorEvents_10_CloseEventHandler(olInspector_InspectorEvents_Event_Close);
        }

        public Outlook.Inspector Inspector
        {
            get { return m_inspector; }
        }

        public string ID
        {
            get { return id; }
        }

        void olInspector_InspectorEvents_Event_Close()
        {
            EventHandler<CloseInspectorEventArg> handler = CloseInspectorEventHandler;
            if (handler != null)
                handler(this, new CloseInspectorEventArg(id));
        }

        /// <summary>
        /// Adds the toolbar to the window; false when the window has no command bars to add to.
        /// </summary>
        public bool AddToolbar()
        {
            try
            {
                mailToolbar = m_inspector.CommandBars.Add(Utils.GetMessage("toolBar"), Office.MsoBarPosition.msoBarTop, false, true);
                mailToolbarViewTrimmedEmails = (Office.CommandBarButton)mailToolbar.Controls.Add(Office.MsoControlType.msoControlButton, Temporary: true);
                mailToolbarViewTrimmedEmails.Style = Office.MsoButtonStyle.msoButtonCaption;
                mailToolbarViewTrimmedEmails.Caption = Utils.GetMessage("menuViewTrimmedEmailsInMail");
                mailToolbarViewTrimmedEmails.TooltipText = Utils.GetMessage("menuViewTrimmedEmailsInMail");
                mailToolbarViewTrimmedEmails.Click += new Office._CommandBarButtonEvents_ClickEventHandler(mailToolbarViewTrimmedEmails_Click);
                mailToolbar.Visible = true;
                return true;
            }
            catch
            {
                return false;
            }
        }

        public void RemoveToolbar()
        {
            try
            {
                if (mailToolbar != null)
                    mailToolbar.Delete();
                mailToolbar = null;
            }
            catch { }
        }

        /// <summary>
        /// The toolbar twin of Connect.mailToolbarViewTrimmedEmails_Click (the ribbon button).
        /// </summary>
        private void mailToolbarViewTrimmedEmails_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                Outlook.MailItem mailToView = m_inspector.CurrentItem as Outlook.MailItem;
                if (mailToView == null || string.IsNullOrEmpty(mailToView.EntryID)
                    || Registry.CurrentUser.OpenSubKey(@"Software\ZenmeNex\EasyMailTrimmer\TrimmedEmails\" + mailToView.EntryID) == null)
                {
                    MessageBox.Show(Utils.GetMessage("Message_00003"), "EasyMailTrimmer", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    new frmTrimmedEmails(mailToView.EntryID, frmTrimmedEmails.ViewMode.isThisMail).Show();
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }
    }
}
