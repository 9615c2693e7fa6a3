using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using EasyMailTrimmer.Common;
using Microsoft.Win32;
using Redemption;

namespace EasyMailTrimmer.UI
{
    /// <summary>
    /// Lists the redundant mails that the trimmer recorded under TrimmedEmails: all of them, those
    /// among the selected mails or quoted in them, or those of one mail. A double click opens the
    /// mail.
    /// </summary>
    public class frmTrimmedEmails : Form
    {
        public enum ViewMode
        {
            isAll = 0,
            isSelectedMails = 1,
            isThisMail = 2
        }

        private readonly ViewMode mode;
        private readonly ArrayList entryIDs;
        private ListView lvEmails;

        public frmTrimmedEmails() : this(new ArrayList(), ViewMode.isAll)
        {
        }

        public frmTrimmedEmails(ArrayList entryIDs) : this(entryIDs, ViewMode.isSelectedMails)
        {
        }

        public frmTrimmedEmails(string entryID, ViewMode mode) : this(new ArrayList { entryID }, mode)
        {
        }

        private frmTrimmedEmails(ArrayList entryIDs, ViewMode mode)
        {
            this.mode = mode;
            this.entryIDs = entryIDs;
            lvEmails = new ListView { Name = "lvEmails", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false };
            foreach (string column in new[] { "colSubject", "colFrom", "colSentOn", "colRetainedIn" })
                lvEmails.Columns.Add(PublicClass.GetMessage(column), column == "colSubject" ? 240 : 140);
            lvEmails.DoubleClick += new EventHandler(lvEmails_DoubleClick);
            Controls.Add(lvEmails);
            Text = PublicClass.GetMessage("frmTrimmedEmails");
            ClientSize = new Size(680, 360);
            StartPosition = FormStartPosition.CenterScreen;
            Load += new EventHandler(frmTrimmedEmails_Load);
        }

        private void frmTrimmedEmails_Load(object sender, EventArgs e)
        {
            try
            {
                using (RegistryKey root = Registry.CurrentUser.OpenSubKey(PublicClass.TrimmedEmailsKey))
                {
                    if (root == null)
                        return;
                    RDOSession session = new RDOSessionClass();
                    session.Logon("", "", false, true, null, false);
                    foreach (string entryID in root.GetSubKeyNames())
                    {
                        using (RegistryKey key = root.OpenSubKey(entryID))
                        {
                            string storeID = key.GetValue(PublicClass.Item_StoreID, "").ToString();
                            string retainedID = key.GetValue(PublicClass.Item_RetainedEntryID, "").ToString();
                            // Only redundant mails name the mail that quotes them.
                            if (retainedID.Length == 0
                                || (mode != ViewMode.isAll && !Listed(entryID) && !Listed(retainedID)))
                                continue;
                            RDOMail mail, retained;
                            try
                            {
                                mail = session.GetMessageFromID(entryID, storeID);
                                retained = session.GetMessageFromID(retainedID, storeID);
                            }
                            catch
                            {
                                // Deleted or moved since the trim.
                                continue;
                            }
                            ListViewItem item = new ListViewItem(new[] { mail.Subject, mail.SenderName, mail.SentOn.ToString(), retained.SenderName + ", " + retained.SentOn });
                            item.Tag = mail;
                            lvEmails.Items.Add(item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EasyMailTrimmerOLAddin.Common.Utils.ShowError(ex);
            }
        }

        /// <summary>EntryIDs are hex: the registry may hand key names back in another case.</summary>
        private bool Listed(string entryID)
        {
            foreach (string id in entryIDs)
            {
                if (string.Equals(id, entryID, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        private void lvEmails_DoubleClick(object sender, EventArgs e)
        {
            if (lvEmails.SelectedItems.Count > 0)
                ((RDOMail)lvEmails.SelectedItems[0].Tag).Display(false);
        }
    }
}
