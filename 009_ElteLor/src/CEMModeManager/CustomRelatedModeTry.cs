using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using GarneVo.ComLib;
using GarneVo.DataSource;

namespace ElteLor.CEMModeManager
{
    /// <summary>
    /// The mails a subject mask would gather (its test): subject, sender and time of each; a double click
    /// opens the mail.
    /// </summary>
    public class CustomRelatedModeTry : Office2007Form
    {
        private readonly RdoMailManager _rdoMailManager;
        private readonly ListView listViewEmails;

        public CustomRelatedModeTry(RdoMailManager rdoMailManager, RelatedEmailCollection relatedEmails)
        {
            _rdoMailManager = rdoMailManager;
            listViewEmails = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            listViewEmails.Columns.Add("Subject", 260);
            listViewEmails.Columns.Add("From", 160);
            listViewEmails.Columns.Add("Received", 130);
            if (relatedEmails != null)
            {
                foreach (RelatedEmail email in relatedEmails)
                {
                    ListViewItem item = new ListViewItem(new string[] { email.Subject, email.SendName, email.ReceivedTime.ToString() });
                    item.Tag = email;
                    listViewEmails.Items.Add(item);
                }
            }
            listViewEmails.DoubleClick += new EventHandler(listViewEmails_DoubleClick);
            Controls.Add(listViewEmails);
            Text = "Subject Mask Test (" + listViewEmails.Items.Count + ")";
            ClientSize = new Size(580, 300);
            StartPosition = FormStartPosition.CenterScreen;
        }

        private void listViewEmails_DoubleClick(object sender, EventArgs e)
        {
            if (listViewEmails.SelectedItems.Count == 0) return;
            RelatedEmail email = (RelatedEmail)listViewEmails.SelectedItems[0].Tag;
            _rdoMailManager.OpenRdoMail(email.EntryID, email.StoreID);
        }
    }
}
