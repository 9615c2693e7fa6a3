/*
 * Runs the mail analysis through AnalyzeBackgroundWorker against .eml files in a temporary mailbox
 * and fresh SQLite databases in a temporary working folder. It then checks stored subjects, the
 * progress window and contact scores. The constructor points the working folder there, creates and
 * connects the databases and writes two received mails and their replies; Dispose restores the old
 * working folder and removes everything. Run starts the worker inside ModalDialogs.Answer and
 * pumps messages until the completion delegate fires or 60 seconds pass, handing each dialog to a
 * callback. The selection tests open the Outlook application and add mails to its explorer's
 * selection so only those are analysed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GarneVo.AnalyzeMail;
using GarneVo.AnalyzeMail.Form;
using GarneVo.DataOperator;
using GarneVo.Utils;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Tests
{
    /// <summary>
    /// 002 run by its driver AnalyzeBackgroundWorker, as the README's example runs it, on a mailbox
    /// and databases made here (the working folder points at them); results read from the database.
    /// </summary>
    [Collection("Mailbox")]
    public class AnalyzeMailTests : IDisposable
    {
        private readonly TestMailbox _box = new TestMailbox();
        /// <summary>
        /// Ends in a slash because the paths below are built by plain concatenation, as in _work +
        /// "ELM3.2.db3".
        /// </summary>
        private readonly string _work = Path.Combine(Path.GetTempPath(), "elm002-" + Guid.NewGuid().ToString("N")) + "/";
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the folder from before
        /// the test and Dispose can put it back.
        /// </summary>
        private readonly string _oldWorking = RegisterUtils.GetWorkingFolder(true);
        private readonly SqlLiteDataOperator _elm = new SqlLiteDataOperator();
        /// <summary>
        /// Subjects reported through the per-mail completion hook, in the order they finish.
        /// </summary>
        private readonly List<string> _done = new List<string>();

        public AnalyzeMailTests()
        {
            Directory.CreateDirectory(_work);
            // Set before the databases are made, so the code under test looks for them in this
            // folder.
            RegisterUtils.SetWorkingFolder(_work);
            _elm.CreateDB(_work + "ELM3.2.db3", _work + "Content.db3");
            _elm.ConnectDB("data source= " + _work + "ELM3.2.db3;useutf16encoding=True");
            // Alice's mail is answered 6 hours later, Bob's within the hour (a reply's Thread-Index is
            // the 22 bytes of its thread's and 5 more).
            Mail("Inbox", "a1", "Alice <alice@client.example>", "Me <me@home.example>", "Budget plan", "09:00", "AQIDBAUGBwgJCgsMDQ4PEBESExQVFg==");
            Mail("Sent Items", "s1", "Me <me@home.example>", "Alice <alice@client.example>", "RE: Budget plan", "15:00", "AQIDBAUGBwgJCgsMDQ4PEBESExQVFhcYGRob");
            Mail("Inbox", "b1", "Bob <bob@partner.example>", "Me <me@home.example>", "Meeting Friday", "09:00", "AgIDBAUGBwgJCgsMDQ4PEBESExQVFg==");
            Mail("Sent Items", "t1", "Me <me@home.example>", "Bob <bob@partner.example>", "RE: Meeting Friday", "09:40", "AgIDBAUGBwgJCgsMDQ4PEBESExQVFhcYGRob");
            // A static hook, so Dispose must clear it, or a later test would keep adding to this
            // instance's list.
            Analyze.OnlyAnalyzeEmailComplated = mail => _done.Add(mail.Subject);
        }

        public void Dispose()
        {
            Analyze.OnlyAnalyzeEmailComplated = null;
            // Closes every open form, including the progress window that stays open after a run.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Close();
            _elm.CloseDB();
            // Pooled SQLite connections can keep the database files open; clearing the pools lets
            // the folder be deleted.
            SQLiteConnection.ClearAllPools();
            RegisterUtils.SetWorkingFolder(_oldWorking);
            _box.Dispose();
            // A file still in use makes the delete fail; that is ignored so cleanup never fails a
            // test.
            try { Directory.Delete(_work, true); } catch (IOException) { }
        }

        /// <summary>
        /// Writes a minimal .eml. Only the day and the hour vary between mails, and the
        /// Thread-Index header ties each reply to its mail.
        /// </summary>
        private void Mail(string folder, string name, string from, string to, string subject, string time, string threadIndex, string day = "Mon, 1")
        {
            Directory.CreateDirectory(Path.Combine(_box.Dir, folder));
            File.WriteAllText(Path.Combine(_box.Dir, folder, name + ".eml"), "From: " + from + "\r\nTo: " + to + "\r\nSubject: " + subject +
                "\r\nDate: " + day + " Jun 2026 " + time + ":00 +0000\r\nThread-Index: " + threadIndex + "\r\n\r\nText of " + name + ".\r\n");
        }

        /// <summary>Starts a run and keeps the message loop going until it has ended; dialogs go to answer.</summary>
        private void Run(EnumAnalyzes.AnalyzeType type, Action<Form> answer)
        {
            var worker = new AnalyzeBackgroundWorker();
            bool ended = false;
            // A static delegate; the lambda captures ended, so the wait loop below sees it turn
            // true.
            AnalyzeBackgroundWorker.DelegateAnalyCompleted = t => ended = true;
            // A sixty-second limit, so a run that never completes ends the loop and fails the
            // Assert instead of hanging.
            DateTime deadline = DateTime.Now.AddSeconds(60);
            // The start and the wait both run inside Answer, so any dialog the run opens meanwhile
            // reaches the answer callback.
            ModalDialogs.Answer(() =>
            {
                worker.Analyze(new StructAnalyzes.AnalyzeType { Type = type });
                while (!ended && DateTime.Now < deadline)
                {
                    // Keeps this thread's messages flowing while waiting, since this thread also
                    // shows the run's forms; Sleep keeps the loop from spinning.
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }
            }, answer);
            Assert.True(ended, "the analysis did not end");
        }

        /// <summary>The wizard as the user fills it: the folders of these names ticked, then Continue.</summary>
        private static void Choose(Form wizard, params string[] folders)
        {
            // Every top-level node is set, so folders not named are unticked; child nodes are left
            // as they are.
            foreach (TreeNode node in ModalDialogs.Find<TreeView>(wizard, "tvFolders").Nodes)
                node.Checked = folders.Contains(node.Text);
            ModalDialogs.Find<Button>(wizard, "btnContinue").PerformClick();
        }

        private string[] Stored()
        {
            // Sorted, so assertions do not depend on the order in which mails were stored.
            return _elm.GetDataTable("SELECT Subject FROM Email ORDER BY Subject").Rows.Cast<DataRow>().Select(r => (string)r[0]).ToArray();
        }

        private static frmProgressBar Progress()
        {
            // Single fails unless exactly one progress window is open.
            return Application.OpenForms.OfType<frmProgressBar>().Single();
        }

        [Fact]
        public void WizardAnalysesTheChosenFoldersAndShowsTheProgress()
        {
            Run(EnumAnalyzes.AnalyzeType.SelectedAnalyze, wizard => Choose(wizard, "Inbox"));

            // Only Inbox was ticked, so the two received mails are stored and neither reply is.
            Assert.Equal(new[] { "Budget plan", "Meeting Friday" }, Stored());
            frmProgressBar progress = Progress();
            Assert.Equal(100, progress.Value);
            Assert.Equal("Analysis complete.  2 e-mails analyzed.", progress.Title);
            Assert.Equal("Progress: 2/2", progress.Progress);
            Assert.Equal("Close", progress.CancelButtonText);
            // A finished run is expected to clear the first-run flag.
            Assert.False(RegisterUtils.GetFirstRunStatus());
        }

        [Fact]
        public void CancelAsksFirstAndNoGoesOnWhileYesStopsTheAnalysis()
        {
            var asked = new List<string>();
            // Each analysed mail clicks Cancel in the progress window, so a stop question follows
            // every mail.
            Analyze.OnlyAnalyzeEmailComplated = mail =>
            {
                _done.Add(mail.Subject);
                ModalDialogs.Find<Button>(Progress(), "btnCancel").PerformClick();
            };
            Run(EnumAnalyzes.AnalyzeType.SelectedAnalyze, form =>
            {
                if (form is frmAnalyzeWizard)
                {
                    Choose(form, "Inbox", "Sent Items");
                    return;
                }
                asked.Add(ModalDialogs.MessageText(form));
                // The first question is answered No and the second Yes. The run goes on after mail
                // one and stops after mail two, hence two done and two stored out of the four
                // chosen.
                form.DialogResult = asked.Count == 1 ? DialogResult.No : DialogResult.Yes;
            });

            Assert.Equal(new[] { "Do you want to stop the analysis?", "Do you want to stop the analysis?" }, asked);
            Assert.Equal(2, _done.Count);
            Assert.Equal(2, Stored().Length);
            // Stopping also closes the progress window.
            Assert.Empty(Application.OpenForms.OfType<frmProgressBar>());
        }

        [Fact]
        public void MailsTheEngineFailsOnAreListedAndCanBeOpened()
        {
            // The trigger aborts only the insert of "Meeting Friday" with the message "disk full",
            // so one Inbox mail fails while the other is stored.
            _elm.ExecuteSql("CREATE TRIGGER broken BEFORE INSERT ON Email WHEN NEW.Subject = 'Meeting Friday' BEGIN SELECT RAISE(ABORT, 'disk full'); END");
            // The Outlook application object is quit in finally, whatever the outcome.
            var outlook = new Outlook.ApplicationClass();
            try
            {
                Run(EnumAnalyzes.AnalyzeType.SelectedAnalyze, wizard => Choose(wizard, "Inbox"));

                Assert.Equal(new[] { "Budget plan" }, Stored());
                frmProgressBar progress = Progress();
                Assert.Equal("1 e-mail(s) could not be analyzed", ModalDialogs.Find<Label>(progress, "lblErrorCount").Text);
                ListView errors = ModalDialogs.Find<ListView>(progress, "lvErrorList");
                ListViewItem error = errors.Items.Cast<ListViewItem>().Single();
                Assert.Contains("disk full", error.Text);
                Assert.Equal("Meeting Friday", error.SubItems[1].Text);
                // The user opens the list (the Details link), picks the mail and opens it.
                LinkLabel details = ModalDialogs.Find<LinkLabel>(progress, "lnbErrorDetail");
                // LinkLabel has no public way to click a link, so its protected OnLinkClicked is
                // invoked by reflection with the first link.
                typeof(LinkLabel).GetMethod("OnLinkClicked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(details, new object[] { new LinkLabelLinkClickedEventArgs(details.Links[0]) });
                // The error row is selected first, since the Open button acts on the selected row.
                error.Selected = true;
                ModalDialogs.Find<Button>(progress, "btnOpenErrorEmail").PerformClick();
                // The opened mail is read back from the active inspector's current item.
                Assert.Equal("Meeting Friday", ((Outlook.MailItem)outlook.ActiveInspector().CurrentItem).Subject);
            }
            finally
            {
                outlook.Quit();
            }
        }

        [Fact]
        public void SelectedMailsAreAnalysed()
        {
            var outlook = new Outlook.ApplicationClass();
            try
            {
                Outlook.Explorer explorer = outlook.ActiveExplorer();
                // Only the "Meeting Friday" mail of the explorer's current folder is selected.
                foreach (object mail in explorer.CurrentFolder.Items)
                    if (((Outlook.MailItem)mail).Subject == "Meeting Friday") explorer.AddToSelection(mail);
                // The answer callback does nothing with any dialog that appears.
                Run(EnumAnalyzes.AnalyzeType.ProcessSelectedEmails, form => { });

                Assert.Equal(new[] { "Meeting Friday" }, Stored());
                // A selection run's title carries no e-mail count, unlike the wizard run's.
                Assert.Equal("Analysis complete.", Progress().Title);
            }
            finally
            {
                outlook.Quit();
            }
        }

        [Fact]
        public void RepliesScoreTheSenderByTheirDelayWhicheverMailIsAnalysedFirst()
        {
            var outlook = new Outlook.ApplicationClass();
            try
            {
                // Alice's reply before her mail, Bob's mail before its reply.
                Outlook.Explorer explorer = outlook.ActiveExplorer();
                // Each item is fetched by the ID that MailboxStore.Mailbox.Hex gives for its path
                // inside the mailbox, and added to the selection in this order.
                foreach (string path in new[] { "Sent Items/s1.eml", "Inbox/a1.eml", "Inbox/b1.eml", "Sent Items/t1.eml" })
                    explorer.AddToSelection(outlook.Session.GetItemFromID(MailboxStore.Mailbox.Hex(path)));
                Run(EnumAnalyzes.AnalyzeType.ProcessSelectedEmails, form => { });
            }
            finally
            {
                outlook.Quit();
            }

            // Rule 4 (within 8 hours, 4 points) for Alice, rule 3 (within 4 hours, 5 points, replied) for Bob;
            // every sent mail gives its recipients 3 points (rule 2).
            Assert.Equal(new object[] { "Budget plan|4|0", "Meeting Friday|5|1" }, _elm.GetDataTable(
                "SELECT e.Subject || '|' || l.Point || '|' || e.isReplied FROM EmailReplyLog l JOIN Email e ON e.EmailID = l.ReceivedEmailID ORDER BY e.Subject")
                .Rows.Cast<DataRow>().Select(r => r[0]));
            // Alice gets 3 as recipient of the sent reply plus 4 for a reply after 6 hours, so 7;
            // Bob gets 3 plus 5 for a reply after 40 minutes, so 8.
            Assert.Equal(7L, _elm.GetSingleValue("SELECT score FROM ContactEmail WHERE Email = 'alice@client.example'"));
            Assert.Equal(8L, _elm.GetSingleValue("SELECT score FROM ContactEmail WHERE Email = 'bob@partner.example'"));
        }

        [Fact]
        public void LaterRepliesScoreAlikeWhetherTheyOrTheirMailAreAnalysedFirst()
        {
            // Helen's and Ivan's mails are each answered after 12 hours, 30 hours (in no band) and 2 hours.
            foreach (string[] t in new[] { new[] { "Helen", "AwIDBAUGBwgJCgsMDQ4PEBESExQVF" }, new[] { "Ivan", "BAIDBAUGBwgJCgsMDQ4PEBESExQVF" } })
            {
                string from = t[0] + " <" + t[0].ToLower() + "@client.example>", me = "Me <me@home.example>";
                // All four mails of one person share the Thread-Index prefix t[1], and each
                // reply's ending differs.
                Mail("Inbox", t[0], from, me, "Order", "09:00", t[1] + "g==");
                Mail("Sent Items", t[0] + "12h", me, from, "RE: Order", "21:00", t[1] + "hcYGRob");
                // Sent on day 2 at 15:00, 30 hours after the mail sent on day 1 at 09:00.
                Mail("Sent Items", t[0] + "30h", me, from, "RE: Order", "15:00", t[1] + "icYGRob", "Tue, 2");
                Mail("Sent Items", t[0] + "2h", me, from, "RE: Order", "11:00", t[1] + "jcYGRob");
            }
            var outlook = new Outlook.ApplicationClass();
            try
            {
                // Helen's replies before her mail, Ivan's mail before its replies.
                Outlook.Explorer explorer = outlook.ActiveExplorer();
                foreach (string path in new[] { "Sent Items/Helen12h", "Sent Items/Helen30h", "Sent Items/Helen2h", "Inbox/Helen",
                    "Inbox/Ivan", "Sent Items/Ivan12h", "Sent Items/Ivan30h", "Sent Items/Ivan2h" })
                    explorer.AddToSelection(outlook.Session.GetItemFromID(MailboxStore.Mailbox.Hex(path + ".eml")));
                Run(EnumAnalyzes.AnalyzeType.ProcessSelectedEmails, form => { });
            }
            finally
            {
                outlook.Quit();
            }

            // Each: three sent mails of rule 2 (3 points each), the 12-hour reply rule 5 (3), the 2-hour reply rule 3 (5).
            Assert.Equal(17L, _elm.GetSingleValue("SELECT score FROM ContactEmail WHERE Email = 'helen@client.example'"));
            Assert.Equal(17L, _elm.GetSingleValue("SELECT score FROM ContactEmail WHERE Email = 'ivan@client.example'"));
        }
    }
}
