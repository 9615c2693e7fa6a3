/*
 * Turns rows of an exported mail sheet into Outlook replies. Show maps header names to column
 * numbers and picks the rows. It then fills the list and builds one participants document, which
 * the recipient editor and the send step both read. All later cell reads go through Cell and that
 * column map. The recipient window calls back either to rewrite changed addresses into the sheet
 * or to send. SendReplies walks the rows in order, resolves each row's checked participants to To
 * and CC, finds the stored mail by its EntryID, replies, and reports progress and a final count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;
using System.Windows.Forms;
using System.Xml;
using Excel = Microsoft.Office.Interop.Excel;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace ReplyEmailsExcelAddin
{
    /// <summary>
    /// The reply window over a workbook that EasyMail Exporter Pro wrote (a header row From, To, CC, Subject,
    /// Received, ..., EntryID, then a row per mail): it lists the mails of the rows (all, or the selected ones) and
    /// takes the reply text. Their participants (the addresses of From, To and CC) are edited in frmRecipients: a
    /// checked participant gets the reply of each of those mails in which it stands (senders are checked at first);
    /// a changed address is written into the rows. Send answers each mail through Outlook (its Reply).
    /// </summary>
    public class frmReply : Form
    {
        /// <summary>
        /// Header names read for participants; their order is also the order in which GetRecipients
        /// adds recipients, so From entries are met before To and CC ones.
        /// </summary>
        private static readonly string[] Roles = { "From", "To", "CC" };

        private readonly ListView lvEmails = new ListView();
        private readonly TextBox txtReply = new TextBox();
        private readonly Label lblReply = new Label();
        private readonly Label lblStatus = new Label();
        private readonly ProgressBar pbSend = new ProgressBar();
        private readonly Button btnRecipients = new Button();
        private readonly Button btnSend = new Button();
        private readonly Button btnCancel = new Button();

        private Excel.Worksheet sheet;
        /// <summary>
        /// Sheet row numbers of the mails, ascending and without duplicates; the list view, the
        /// participants document and the send loop all follow this order.
        /// </summary>
        private readonly List<int> rows = new List<int>();
        /// <summary>
        /// Header text to 1-based column number, matched ignoring case; a header missing here makes
        /// Cell return an empty string.
        /// </summary>
        private readonly Dictionary<string, int> columns = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Built in Show; GetRecipients reads Status, Address and the aliases from it at send time,
        /// not at build time.
        /// </summary>
        private XmlDocument participants;
        /// <summary>
        /// Joined to the file name by plain concatenation, so it has to end with a path separator
        /// for Participants.xml to land inside the folder.
        /// </summary>
        private string attachmentsFolder;

        public frmReply()
        {
            Text = Utils.GetMessage("frmReply");
            Name = "frmReply";
            ClientSize = new System.Drawing.Size(560, 400);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            lvEmails.SetBounds(12, 12, 536, 140);
            lvEmails.View = View.Details;
            lvEmails.FullRowSelect = true;
            lvEmails.Columns.Add(Utils.GetMessage("colSubject"), 220);
            lvEmails.Columns.Add(Utils.GetMessage("colFrom"), 180);
            lvEmails.Columns.Add(Utils.GetMessage("colReceived"), 130);
            lblReply.SetBounds(12, 160, 536, 16);
            lblReply.Text = Utils.GetMessage("lblReply");
            txtReply.SetBounds(12, 178, 536, 140);
            txtReply.Multiline = true;
            txtReply.ScrollBars = ScrollBars.Vertical;
            lblStatus.SetBounds(12, 324, 536, 16);
            pbSend.SetBounds(12, 342, 536, 12);
            btnRecipients.SetBounds(12, 365, 100, 23);
            btnSend.SetBounds(392, 365, 75, 23);
            btnCancel.SetBounds(473, 365, 75, 23);
            btnRecipients.Text = Utils.GetMessage("btnRecipients");
            btnSend.Text = Utils.GetMessage("btnSend");
            btnCancel.Text = Utils.GetMessage("btnCancel");
            btnCancel.DialogResult = DialogResult.Cancel;
            // Escape presses the same Cancel button, which closes the dialog with
            // DialogResult.Cancel.
            CancelButton = btnCancel;
            lvEmails.Name = "lvEmails";
            txtReply.Name = "txtReply";
            btnRecipients.Name = "btnRecipients";
            btnSend.Name = "btnSend";
            btnCancel.Name = "btnCancel";
            btnRecipients.Click += new EventHandler(btnRecipients_Click);
            btnSend.Click += new EventHandler(btnSend_Click);
            Controls.AddRange(new Control[] { lvEmails, lblReply, txtReply, lblStatus, pbSend, btnRecipients, btnSend, btnCancel });
        }

        /// <summary>
        /// Opens the window over the active sheet's rows: every mail row, or those of the selection. The
        /// participants are kept in "Participants.xml" of the workbook's attachments folder when sent.
        /// </summary>
        public DialogResult Show(Excel.Application application, string attachmentsFolder, Utils.ReplyType replyType)
        {
            this.attachmentsFolder = attachmentsFolder;
            sheet = (Excel.Worksheet)application.ActiveWorkbook.ActiveSheet;
            // The header scan stops at the first empty cell of row 1, so a column after a gap is
            // never mapped; Text gives each cell's displayed string.
            for (int c = 1; Convert.ToString(((Excel.Range)sheet.Cells[1, c]).Text).Length > 0; c++)
            {
                // A repeated header name keeps the later column.
                columns[Convert.ToString(((Excel.Range)sheet.Cells[1, c]).Text)] = c;
            }
            if (replyType == Utils.ReplyType.All)
            {
                // UsedRange.Rows.Count is taken as the last row number; e.g. a header plus 30
                // mails gives rows 2 to 31.
                for (int r = 2; r <= sheet.UsedRange.Rows.Count; r++)
                {
                    rows.Add(r);
                }
            }
            else
            {
                Excel.Range selection = (Excel.Range)application.Selection;
                // A multi-area selection is read area by area; a row touched by several areas or
                // cells is kept once, and sorting restores sheet order.
                for (int i = 1; i <= selection.Areas.Count; i++)
                {
                    foreach (Excel.Range oneRow in selection.Areas[i].Rows)
                    {
                        if (!rows.Contains(oneRow.Row))
                        {
                            rows.Add(oneRow.Row);
                        }
                    }
                }
                rows.Sort();
            }
            ShowRows();
            participants = BuildParticipants();
            // Blocks until a finished send sets OK or Cancel closes the window, and returns that
            // result.
            return ShowDialog();
        }

        /// <summary>
        /// Displayed text of a cell by header name; an unknown header gives an empty string rather
        /// than an error.
        /// </summary>
        private string Cell(int row, string column)
        {
            int c;
            return columns.TryGetValue(column, out c) ? Convert.ToString(((Excel.Range)sheet.Cells[row, c]).Text) : "";
        }

        private void ShowRows()
        {
            // Rebuilt from the sheet each time, so addresses rewritten into cells appear after an
            // update event calls this.
            lvEmails.Items.Clear();
            foreach (int row in rows)
            {
                lvEmails.Items.Add(new ListViewItem(new[] { Cell(row, "Subject"), Cell(row, "From"), Cell(row, "Received") }));
            }
        }

        /// <summary>The people of a From, To or CC cell ("Name &lt;address&gt;; ..."), as { name, address }; address "" when only a name stands.</summary>
        private static List<string[]> Entries(string cell)
        {
            List<string[]> list = new List<string[]>();
            foreach (string entry in cell.Split(';'))
            {
                if (entry.Trim().Length == 0)
                {
                    continue;
                }
                try
                {
                    // A bare address yields an empty DisplayName, so the entry is { "", address }.
                    MailAddress address = new MailAddress(entry.Trim());
                    list.Add(new[] { address.DisplayName, address.Address });
                }
                catch (FormatException)
                {
                    // Text MailAddress cannot parse is kept whole as a name with no address, so
                    // later it can be matched only by name.
                    list.Add(new[] { entry.Trim(), "" });
                }
            }
            return list;
        }

        /// <summary>The participant element of an entry: by address, or by name when it has none.</summary>
        private XmlElement FindParticipant(XmlDocument doc, string[] entry)
        {
            // ChildNodes[1] is the Participants root because BuildParticipants appends the XML
            // declaration first; the document must keep that declaration as its first child.
            foreach (XmlElement element in doc.ChildNodes[1].ChildNodes)
            {
                string address = element.GetAttribute("Address");
                // An entry with an address matches any element with that address ignoring case,
                // whatever its alias. A name-only entry matches only an element that also lacks an
                // address and has exactly the same alias.
                if (entry[1].Length > 0 ? string.Equals(address, entry[1], StringComparison.OrdinalIgnoreCase)
                    : address.Length == 0 && element.GetAttribute("Alias") == entry[0])
                {
                    return element;
                }
            }
            return null;
        }

        /// <summary>
        /// The participants list that frmRecipients edits: the declaration, then a root whose elements carry From, To,
        /// CC (the roles it has in these mails), Address, Status ("1": gets the replies), Alias and NewAlias.
        /// </summary>
        private XmlDocument BuildParticipants()
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlElement root = doc.CreateElement("Participants");
            doc.AppendChild(root);
            foreach (int row in rows)
            {
                foreach (string role in Roles)
                {
                    foreach (string[] entry in Entries(Cell(row, role)))
                    {
                        // Each distinct participant gets one element; meeting it again in another
                        // row or role only sets that role to True, so one element can hold several
                        // roles.
                        XmlElement element = FindParticipant(doc, entry);
                        if (element == null)
                        {
                            // New elements start with every role False and Status 0. Alias is the
                            // display name from the first sighting; a later, different name for
                            // the same address is ignored.
                            element = doc.CreateElement("Participant");
                            foreach (string name in Roles)
                            {
                                element.SetAttribute(name, "False");
                            }
                            element.SetAttribute("Address", entry[1]);
                            element.SetAttribute("Status", "0");
                            element.SetAttribute("Alias", entry[0]);
                            element.SetAttribute("NewAlias", "");
                            root.AppendChild(element);
                        }
                        element.SetAttribute(role, "True");
                        // Senders are pre-checked: a participant seen in From in any row gets
                        // Status 1, even if it was first met in To or CC.
                        if (role == "From")
                        {
                            element.SetAttribute("Status", "1");
                        }
                    }
                }
            }
            return doc;
        }

        private void btnRecipients_Click(object sender, EventArgs e)
        {
            try
            {
                // Creates the folder before frmRecipients gets the Participants.xml path inside
                // it; CreateDirectory does nothing when the folder exists.
                Directory.CreateDirectory(attachmentsFolder);
                frmRecipients recipients = new frmRecipients();
                // frmRecipients answers through these events: an address change rewrites cells,
                // and a send request runs SendReplies.
                recipients.UpdateExcelEventHandler += new EventHandler<UpdateExcelEventArgs>(recipients_UpdateExcelEventHandler);
                recipients.SendEmailEventHandler += new EventHandler<EventArgs>(recipients_SendEmailEventHandler);
                recipients.Show(participants, attachmentsFolder + "Participants.xml");
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        /// <summary>A participant's address changed: the rows take the new address (the element still holds the old one).</summary>
        private void recipients_UpdateExcelEventHandler(object sender, UpdateExcelEventArgs e)
        {
            // When the event reports success, the cells are only re-read into the list. Otherwise
            // the element still carries the old address, which is compared and replaced below.
            if (e.Successful)
            {
                ShowRows();
                return;
            }
            string oldAddress = e.Participant.GetAttribute("Address");
            // A change of letter case alone counts as no change, and no cell is written.
            if (string.Equals(oldAddress, e.NewAddress, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            foreach (int row in rows)
            {
                foreach (string role in Roles)
                {
                    List<string[]> entries = Entries(Cell(row, role));
                    List<string> texts = new List<string>();
                    bool changed = false;
                    foreach (string[] entry in entries)
                    {
                        // Only entries with an address are matched, ignoring case; name-only
                        // entries never change.
                        if (entry[1].Length > 0 && string.Equals(entry[1], oldAddress, StringComparison.OrdinalIgnoreCase))
                        {
                            entry[1] = e.NewAddress;
                            changed = true;
                        }
                        texts.Add(entry[0].Length == 0 ? entry[1] : entry[1].Length == 0 ? entry[0] : entry[0] + " <" + entry[1] + ">");
                    }
                    // Only cells that held the old address are rewritten, with the joined text set
                    // through Value2.
                    if (changed)
                    {
                        ((Excel.Range)sheet.Cells[row, columns[role]]).Value2 = string.Join("; ", texts.ToArray());
                    }
                }
            }
        }

        private void recipients_SendEmailEventHandler(object sender, EventArgs e)
        {
            // Sending from the recipient window uses the same SendReplies as the Send button.
            // Afterwards the sender form's DialogResult is set to OK, which closes it when it is
            // shown as a dialog.
            SendReplies();
            ((Form)sender).DialogResult = DialogResult.OK;
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            try
            {
                SendReplies();
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        /// <summary>The checked participants of a row: From and To ones go to To, CC ones to CC; names are their aliases.</summary>
        private void GetRecipients(int row, List<string> to, List<string> cc, List<string> names)
        {
            // Roles run From, To, CC, so a person already added from an earlier role is skipped
            // when met again as CC.
            foreach (string role in Roles)
            {
                foreach (string[] entry in Entries(Cell(row, role)))
                {
                    XmlElement element = FindParticipant(participants, entry);
                    string address = element == null ? "" : element.GetAttribute("Address");
                    // An entry is used only when its participant exists, is checked (Status "1")
                    // and has an address; name-only participants are never sent to.
                    if (element == null || element.GetAttribute("Status") != "1" || address.Length == 0)
                    {
                        continue;
                    }
                    string alias = element.GetAttribute("NewAlias");
                    if (alias.Length == 0)
                    {
                        alias = Utils.GetEmailHeader(element.GetAttribute("Alias").Length > 0 ? element.GetAttribute("Alias") : address.Split('@')[0]);
                    }
                    string recipient = "\"" + alias.Replace("\"", "") + "\" <" + address + ">";
                    // Duplicates are judged by the full recipient text, so one address under one
                    // alias is added once per reply, in the role where it was first met.
                    if (to.Contains(recipient) || cc.Contains(recipient))
                    {
                        continue;
                    }
                    if (role == "CC")
                    {
                        cc.Add(recipient);
                    }
                    else
                    {
                        to.Add(recipient);
                        // Only To recipients are named in the greeting; CC ones are not.
                        names.Add(alias);
                    }
                }
            }
        }

        /// <summary>One reply per row to its checked participants, opened with their names and the reply text.</summary>
        private void SendReplies()
        {
            // One Outlook instance is created per send run and used for every row.
            Outlook.Application outlook = new Outlook.Application();
            int successful = 0, failed = 0;
            // The first event has no subject and only sizes the progress bar to the row count.
            OnSendEmail(new SendEmailEventArgs(rows.Count));
            for (int i = 0; i < rows.Count; i++)
            {
                OnSendEmail(new SendEmailEventArgs(Cell(rows[i], "Subject"), i + 1, rows.Count));
                try
                {
                    List<string> to = new List<string>(), cc = new List<string>(), names = new List<string>();
                    GetRecipients(rows[i], to, cc, names);
                    // A row with no checked recipient is counted as failed without touching
                    // Outlook.
                    if (to.Count + cc.Count == 0)
                    {
                        failed++;
                        continue;
                    }
                    // The mail is looked up through the session by the row's EntryID cell; a
                    // failed lookup lands in the catch below and counts as failed.
                    Outlook.MailItem mail = (Outlook.MailItem)outlook.Session.GetItemFromID(Cell(rows[i], "EntryID"), Type.Missing);
                    Outlook.MailItem reply = mail.Reply();
                    // The computed lists replace the addressing that Reply filled in.
                    reply.To = string.Join("; ", to.ToArray());
                    reply.CC = string.Join("; ", cc.ToArray());
                    // The body is the greeting, then the typed text, then the reply's own body.
                    // E.g. names Ann and Bob give "Ann, Bob," and a blank line before the text;
                    // nothing is inserted between the typed text and the quoted part.
                    reply.Body = (names.Count > 0 ? string.Join(", ", names.ToArray()) + ",\r\n\r\n" : "") + txtReply.Text + reply.Body;
                    reply.Send();
                    successful++;
                }
                catch (Exception)
                {
                    // Any exception counts the row as failed, and the loop goes on with the next
                    // row.
                    failed++;
                }
            }
            // The summary is shown once after all rows.
            OnSendEmailComplete(new SendEmailCompleteEventArgs(failed, successful));
        }

        private void OnSendEmail(SendEmailEventArgs e)
        {
            // A null Subject marks the start event; Maximum is at least 1, so an empty run still
            // sets a valid bar.
            if (e.Subject == null)
            {
                pbSend.Maximum = Math.Max(1, e.Count);
                pbSend.Value = 0;
                return;
            }
            // Index is 1-based and clamped to Maximum, so the bar is full when the last row
            // starts.
            pbSend.Value = Math.Min(e.Index, pbSend.Maximum);
            lblStatus.Text = string.Format(Utils.GetMessage("Sending"), e.Index, e.Count, e.Subject);
            // Refresh repaints the label at once, because the send loop runs on the UI thread
            // without yielding.
            lblStatus.Refresh();
        }

        private void OnSendEmailComplete(SendEmailCompleteEventArgs e)
        {
            // SendComplete receives the success count first, then the failed count.
            MessageBox.Show(string.Format(Utils.GetMessage("SendComplete"), e.SuccessfullTotal, e.FailedTotal),
                Utils.GetMessage("Infomation"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Setting DialogResult on the modal form ends ShowDialog in Show, which then returns
            // OK.
            DialogResult = DialogResult.OK;
        }
    }
}
