/*
 * These tests drive the reply add-in inside a hosted Excel, against a workbook that the
 * constructor makes by running the exporter add-in in a hosted Outlook over a three-mail Inbox. A
 * test starts Excel with StartExcel and runs a command through Reply, which hands each modal
 * window to a callback. It then reads the replies back from the temporary mailbox's Sent Items
 * with SentItems. The registry key is cleared in both the constructor and Dispose, so each test
 * starts from default settings. The workbook folder under Documents and the environment variables
 * are shared by the whole process, hence the serial "Mailbox" collection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevComponents.AdvTree;
using Microsoft.Win32;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
    /// <summary>
    /// The reply add-in (022) as Excel loads it (ExcelHost), on the workbook that the exporter (019) writes in the
    /// test from an Inbox of three mails, its save folder never set (the default one); the replies are read back from the mailbox's Sent Items.
    /// </summary>
    [Collection("Mailbox")]
    public class ReplyEmailsExcelAddinTests : IDisposable
    {
        /// <summary>
        /// Both StartExcel and ExcelDomain load the add-in under this ProgId.
        /// </summary>
        private const string ProgId = "ReplyEmailsExcelAddin.Connect";
        /// <summary>
        /// A field initializer runs before the constructor body, so MAILBOX_DIR already names this
        /// mailbox when the exporter runs.
        /// </summary>
        private readonly TestMailbox box = new TestMailbox();
        private readonly string saveDir, workbook;
        /// <summary>
        /// Stays null until StartExcel runs, which is why Dispose stops it with ?.
        /// </summary>
        private ExcelHost.Host excel;

        public ReplyEmailsExcelAddinTests()
        {
            // Each mail i comes from "Sender i" and goes to me@ and ann@; ann@ shows up later as
            // an unchecked row in the recipients tree.
            Directory.CreateDirectory(Path.Combine(box.Dir, "Inbox"));
            for (int i = 1; i <= 3; i++)
                File.WriteAllText(Path.Combine(box.Dir, "Inbox", "Mail " + i + ".eml"), "From: Sender " + i + " <s" + i + "@example.com>\r\n" +
                    "To: me@example.com, ann@example.com\r\nSubject: Mail " + i + "\r\nDate: Tue, 2 Jun 2026 09:3" + i + ":00 +0000\r\n\r\nText " + i + "\r\n");
            // With the registry key deleted just below, the exporter saves here, to its default
            // folder, as Inbox.xls plus an Inbox folder.
            saveDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "EasyMail Exporter Pro");
            workbook = Path.Combine(saveDir, "Inbox.xls");
            // Passing false means a key that is not there is no error.
            Registry.CurrentUser.DeleteSubKeyTree(EMEClassLibrary.Utils.RegKey, false);
            EMEClassLibrary.Utils.outlookExit = false;
            // The exporter runs in a hosted Outlook: it opens the Inbox, exports it to the
            // workbook and stops before any test body runs.
            var outlook = new OutlookHost.Host(Installed(typeof(EMEOLAddin.Connect)), "EMEOLAddin.Connect");
            outlook.Start();
            outlook.Run("folder=Inbox");
            outlook.Run("click=Export to Excel");
            outlook.Stop();
        }

        /// <summary>
        /// CodeBase is a file URI, so it is turned into a local path for the hosts to load the
        /// add-in from.
        /// </summary>
        private static string Installed(Type type) => new Uri(type.Assembly.CodeBase).LocalPath;

        /// <summary>Excel (version 14 unless given) with the add-in loaded and the exported workbook open.</summary>
        private ExcelHost.Host StartExcel(string version = null)
        {
            // A null version removes the variable, so the host falls back to its default version.
            Environment.SetEnvironmentVariable("EXCEL_VERSION", version);
            excel = new ExcelHost.Host(Installed(typeof(ReplyEmailsExcelAddin.Connect)), ProgId);
            excel.Start();
            excel.Run("open=" + workbook);
            return excel;
        }

        public void Dispose()
        {
            // The open forms are copied to a list first, because closing a form changes
            // Application.OpenForms.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Close();
            excel?.Stop();
            Environment.SetEnvironmentVariable("EXCEL_VERSION", null);
            Registry.CurrentUser.DeleteSubKeyTree(EMEClassLibrary.Utils.RegKey, false);
            File.Delete(workbook);
            // This is the folder that the exporter writes beside the workbook, holding
            // Participants.xml and any attachments.
            if (Directory.Exists(Path.Combine(saveDir, "Inbox"))) Directory.Delete(Path.Combine(saveDir, "Inbox"), true);
            box.Dispose();
        }

        /// <summary>Runs a command whose windows are answered: the reply window by reply, message boxes are noted and closed.</summary>
        private List<string> Reply(string command, Action<Form> reply, Action<Form> recipients = null)
        {
            var messages = new List<string>();
            ModalDialogs.Answer(() => excel.Run(command), f =>
            {
                // A window counts as a message box when MessageText returns non-null; its text is
                // kept and the box closed. frmReply goes to reply, and any other window goes to
                // recipients, which is null unless a test passes it.
                if (ModalDialogs.MessageText(f) != null) { messages.Add(ModalDialogs.MessageText(f)); f.Close(); }
                else if (f.Name == "frmReply") reply(f);
                else recipients(f);
            });
            return messages;
        }

        private static void Send(Form reply)
        {
            // Send types the text into the reply form, clicks Send, then closes the form.
            ModalDialogs.Find<TextBox>(reply, "txtReply").Text = "Thank you.";
            ModalDialogs.Find<Button>(reply, "btnSend").PerformClick();
            reply.Close();
        }

        /// <summary>The sent replies by subject: the To and CC addresses and the text.</summary>
        private Dictionary<string, Tuple<string[], string[], string>> SentItems() =>
            box.Mailbox.GetFolder("Sent Items").Items.ToDictionary(m => m.Subject, m => Tuple.Create(
                m.Recipients.Where(r => r.Item3 == 1).Select(r => r.Item2).ToArray(), m.Recipients.Where(r => r.Item3 == 2).Select(r => r.Item2).ToArray(), m.Body));

        [Fact]
        public void ReplyToAllEmailsFromTheToolbarAnswersEveryRowsSender()
        {
            // With version 11.0 the command is a toolbar click ("click="); the other tests use the
            // default version and go through "ribbon=".
            StartExcel("11.0");
            List<string> messages = Reply("click=Reply to All Emails", Send);

            Assert.Equal(new[] { "3 replies sent, 0 failed." }, messages);
            var sent = SentItems();
            Assert.Equal(new[] { "RE: Mail 1", "RE: Mail 2", "RE: Mail 3" }, sent.Keys.OrderBy(s => s));
            // Only the sender is answered, even though each mail also went to two To addresses,
            // and the CC list stays empty.
            Assert.Equal(new[] { "s2@example.com" }, sent["RE: Mail 2"].Item1);
            Assert.Empty(sent["RE: Mail 2"].Item2);
            // Line endings are normalised first, so the greeting with the sender's name and the
            // typed text match on any platform.
            Assert.StartsWith("Sender 2,\n\nThank you.", sent["RE: Mail 2"].Item3.Replace("\r\n", "\n"));
            Assert.Contains("Text 2", sent["RE: Mail 2"].Item3);
        }

        [Fact]
        public void ReplyToSelectedEmailsAnswersTheSelectedRowsOnly()
        {
            StartExcel();
            // Row 1 is the header, and the asserts expect rows 3 and 4 to hold Mail 2 and Mail 3.
            excel.Run("select=3:4");
            Reply("ribbon=Reply to Selected Emails", Send);

            var sent = SentItems();
            Assert.Equal(new[] { "RE: Mail 2", "RE: Mail 3" }, sent.Keys.OrderBy(s => s));
            Assert.Equal(new[] { "s3@example.com" }, sent["RE: Mail 3"].Item1);

            // A selection of only the header row is refused with a message, and the count of sent
            // replies stays at two.
            excel.Run("select=1");
            Assert.Equal(new[] { "Select rows of e-mails only: not the header row, nor rows below the e-mails." },
                Reply("ribbon=Reply to Selected Emails", f => f.Close()));
            Assert.Equal(2, SentItems().Count);
        }

        /// <summary>Commits a new text into a cell through the tree's in-place editor (Enter).</summary>
        private static void Edit(Node node, int column, string text)
        {
            // BeginEdit places a TextBox editor in the tree control, and Single expects exactly
            // one of them.
            node.BeginEdit(column);
            TextBox editor = node.TreeControl.Controls.OfType<TextBox>().Single();
            editor.Text = text;
            // OnKeyDown is protected, so it is called through reflection; Enter commits the edit
            // the way a key press would.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { new KeyEventArgs(Keys.Enter) });
        }

        [Fact]
        public void EditedRecipientsGetTheRepliesAndTheRowsTakeTheNewAddress()
        {
            StartExcel();
            var listed = new List<string>();
            // The reply form's callback opens the recipients window, which ModalDialogs hands to
            // the second callback, and then closes the reply form.
            Reply("ribbon=tlbRibbonReplyAll", f => { ModalDialogs.Find<Button>(f, "btnRecipients").PerformClick(); f.Close(); }, f =>
            {
                var tree = ModalDialogs.Find<AdvTree>(f, "atRecipients");
                while (tree.Nodes.Count == 0) Application.DoEvents();
                Node Row(string address) => tree.Nodes.Cast<Node>().Single(n => n.Cells[2].Text == address);
                // A "+" marks a checked row; the assert below expects the senders checked and the
                // two To addresses unchecked.
                listed.AddRange(tree.Nodes.Cast<Node>().Select(n => n.Cells[2].Text + (n.Checked ? "+" : "")));
                // Ann is added and Sender 3 dropped, Sender 1's address (column 2) is changed, and
                // Sender 2's name (column 3) becomes Sue.
                Row("ann@example.com").Checked = true;
                Row("s3@example.com").Checked = false;
                Edit(Row("s1@example.com"), 2, "sam@example.com");
                Edit(Row("s2@example.com"), 3, "Sue");
                ModalDialogs.Find<Button>(f, "btnSend").PerformClick();
                f.Close();
            });

            Assert.Equal(new[] { "ann@example.com", "me@example.com", "s1@example.com+", "s2@example.com+", "s3@example.com+" }, listed.OrderBy(s => s));
            var sent = SentItems();
            // Mail 1 goes to the edited address plus Ann, and Mail 3 only to Ann, because its
            // sender was unchecked.
            Assert.Equal(new[] { "sam@example.com", "ann@example.com" }, sent["RE: Mail 1"].Item1);
            Assert.Equal(new[] { "s2@example.com", "ann@example.com" }, sent["RE: Mail 2"].Item1);
            Assert.StartsWith("Sue, Ann,", sent["RE: Mail 2"].Item3);
            Assert.Equal(new[] { "ann@example.com" }, sent["RE: Mail 3"].Item1);
            var sheet = (Excel.Worksheet)excel.Excel.ActiveWorkbook.ActiveSheet;
            // Searches rows 2 to 4 for Mail 1 in the subject column instead of assuming the row
            // order.
            int row = Enumerable.Range(2, 3).Single(r => ((Excel.Range)sheet.Cells[r, 4]).Text == "Mail 1");
            Assert.Equal("Sender 1 <sam@example.com>", ((Excel.Range)sheet.Cells[row, 1]).Text);
            // The edited address also reaches Participants.xml in the exported folder.
            Assert.Contains("Address=\"sam@example.com\"", File.ReadAllText(Path.Combine(saveDir, "Inbox", "Participants.xml")));
        }

        [Fact]
        public void ARejectedAddressIsNotWrittenWhenItsRowChangesOtherwise()
        {
            StartExcel();
            List<string> messages = Reply("ribbon=tlbRibbonReplyAll", f => { ModalDialogs.Find<Button>(f, "btnRecipients").PerformClick(); f.Close(); }, f =>
            {
                var tree = ModalDialogs.Find<AdvTree>(f, "atRecipients");
                while (tree.Nodes.Count == 0) Application.DoEvents();
                Node row = tree.Nodes.Cast<Node>().Single(n => n.Cells[2].Text == "s1@example.com");
                // Committing an invalid address brings up the message box asserted below, and the
                // editor stays open, so Escape is then sent to cancel it.
                Edit(row, 2, "not an address");
                TextBox editor = row.TreeControl.Controls.OfType<TextBox>().Single();
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { new KeyEventArgs(Keys.Escape) });
                // Unchecking and rechecking changes the row in another way; the asserts check that
                // the rejected text still reaches neither the reply nor the XML.
                row.Checked = false;
                row.Checked = true;
                ModalDialogs.Find<Button>(f, "btnSend").PerformClick();
                f.Close();
            });

            Assert.Contains("This is not a valid e-mail address.", messages);
            Assert.Equal(new[] { "s1@example.com" }, SentItems()["RE: Mail 1"].Item1);
            string xml = File.ReadAllText(Path.Combine(saveDir, "Inbox", "Participants.xml"));
            Assert.Contains("Address=\"s1@example.com\"", xml);
            Assert.DoesNotContain("not an address", xml);
        }

        [Fact]
        public void OnlyTheExportersWorkbooksAreRepliedTo()
        {
            // The workbook is read here as text lines, and dropping the lines that start with
            // "#Comments" is enough for the add-in to refuse it.
            File.WriteAllLines(workbook, File.ReadAllLines(workbook).Where(l => !l.StartsWith("#Comments")));
            StartExcel();
            Assert.Equal(new[] { "Only workbooks exported by EasyMail Exporter Pro can be replied to or sent." },
                Reply("ribbon=Reply to All Emails", f => f.Close()));
            Assert.Empty(SentItems());
        }

        [Fact]
        public void SendToCopiesTheWorkbookAndItsAttachmentsFolderAndShowsTheFolder()
        {
            Directory.CreateDirectory(Path.Combine(saveDir, "Inbox", "Mail 1"));
            File.WriteAllText(Path.Combine(saveDir, "Inbox", "Mail 1", "a.txt"), "attachment");
            string dest = Path.Combine(box.Dir, "sent to"), bin = Path.Combine(box.Dir, "bin"), marker = Path.Combine(box.Dir, "explorer.txt");
            Directory.CreateDirectory(dest);
            Directory.CreateDirectory(bin);
            // This fake explorer.exe is a shell script that writes its first argument to the
            // marker file; with the ":" separator and chmod, the test assumes a Unix host.
            File.WriteAllText(Path.Combine(bin, "explorer.exe"), "#!/bin/sh\necho \"$1\" > '" + marker + "'\n");
            Process.Start("chmod", "+x '" + Path.Combine(bin, "explorer.exe") + "'").WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // The fake bin folder comes first on PATH, so it is found before any real explorer.
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                StartExcel();
                ModalDialogs.Answer(() => excel.Run("ribbon=SendToOffice2007"), f =>
                {
                    // The modal form shown is not the FolderBrowserDialog itself; the dialog is
                    // reached through the form's private "owner" field, and its private OK button
                    // is clicked.
                    var dialog = (FolderBrowserDialog)f.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                    dialog.SelectedPath = dest;
                    ((Button)typeof(FolderBrowserDialog).GetField("okButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).PerformClick();
                });
                // Polls at most 100 × 50 ms = 5 s for the marker to be written.
                for (int i = 0; i < 100 && (!File.Exists(marker) || new FileInfo(marker).Length == 0); i++) Thread.Sleep(50);
            }
            finally
            {
                // PATH is put back even when the test fails.
                Environment.SetEnvironmentVariable("PATH", path);
            }

            // The copy sits under dest/Inbox, with the attachments folder nested as
            // Inbox/Inbox/Mail 1, and the chosen folder is remembered as SendToFolder.
            Assert.Equal(File.ReadAllText(workbook), File.ReadAllText(Path.Combine(dest, "Inbox", "Inbox.xls")));
            Assert.Equal("attachment", File.ReadAllText(Path.Combine(dest, "Inbox", "Inbox", "Mail 1", "a.txt")));
            Assert.Equal(dest, File.ReadAllText(marker).Trim());
            Assert.Equal(dest, ReplyEmailsExcelAddin.Utils.GetRegVal(EMEClassLibrary.Utils.RegKey, "SendToFolder", ""));
        }

        [Fact]
        public void HelpOnTheToolbarOpensTheHelpPageBesideTheAddin()
        {
            string help = Path.Combine(Path.GetDirectoryName(Installed(typeof(ReplyEmailsExcelAddin.Connect))), "ReplyEmailsExcelAddin.htm");
            string shipped = File.ReadAllText(help), marker = Path.Combine(box.Dir, "opened.txt");
            Assert.Contains("Reply to Selected Emails", shipped);
            try
            {
                // The help page is overwritten with an executable script that records $0, so
                // opening the page records the path it was opened from; finally puts the shipped
                // page back.
                File.WriteAllText(help, "#!/bin/sh\necho \"$0\" > '" + marker + "'\n");
                Process.Start("chmod", "+x '" + help + "'").WaitForExit();
                StartExcel("11.0").Run("click=Help");
                for (int i = 0; i < 100 && (!File.Exists(marker) || new FileInfo(marker).Length == 0); i++) Thread.Sleep(50);
                Assert.Equal(help, File.ReadAllText(marker).Trim());
            }
            finally
            {
                File.WriteAllText(help, shipped);
            }
        }

        /// <summary>Excel in an application domain of its own: this process's exporter add-in registered RemoteObject as a client type.</summary>
        public class ExcelDomain : MarshalByRefObject
        {
            /// <summary>
            /// The host lives in the other application domain, and the test reaches it through the
            /// MarshalByRefObject proxy.
            /// </summary>
            private ExcelHost.Host host;

            public void Start(string addin, string file)
            {
                host = new ExcelHost.Host(addin, ProgId);
                host.Start();
                host.Run("open=" + file);
            }

            /// <summary>True once the add-in has switched itself off and Excel has unloaded it.</summary>
            public bool SwitchedOff()
            {
                // Waits up to 200 × 100 ms = 20 s for the add-in to clear Connect. It then runs
                // "wait" so Excel handles the unload before Connected is read.
                for (int i = 0; i < 200 && host.AddInInstance.Connect; i++) Thread.Sleep(100);
                if (!host.AddInInstance.Connect) host.Run("wait");
                return !host.Connected;
            }
        }

        [Fact]
        public void UnloadingTheExporterSwitchesTheAddinOffOverIpc()
        {
            // A separate domain with the same setup gets its own static state, including the
            // client-type registration.
            AppDomain domain = AppDomain.CreateDomain("excel", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                var excelDomain = (ExcelDomain)domain.CreateInstanceAndUnwrap(typeof(ExcelDomain).Assembly.FullName, typeof(ExcelDomain).FullName);
                excelDomain.Start(Installed(typeof(ReplyEmailsExcelAddin.Connect)), workbook);
                // Outlook is another process: the exporter is unloaded there by the user.
                var start = new ProcessStartInfo("mono", "\"" + Installed(typeof(OutlookHost.Host)) + "\" \"" + Installed(typeof(EMEOLAddin.Connect)) + "\" EMEOLAddin.Connect unload") { UseShellExecute = false };
                using (Process outlook = Process.Start(start)) Assert.True(outlook.WaitForExit(60000));
                Assert.True(excelDomain.SwitchedOff());
            }
            finally
            {
                // The domain, and Excel with it, is unloaded even when an assertion fails.
                AppDomain.Unload(domain);
            }
        }
    }
}
