/*
 * Loads the add-in into an Outlook host built on a file mailbox, and checks it through host
 * commands, reflected private fields and the registry. The constructor clears the settings and
 * add-in keys, removes any stale pipe file and sets the working folder. It then writes four mails
 * in two threads, each known by the hex form of its relative path. Tests either analyse the
 * mailbox first with the service executable or let the add-in start the service. Unanswered modal
 * windows are recorded and closed. After stopping the host and waiting for the service, Dispose
 * fails the test if any were recorded.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GarneVo.ControlsLib.GridControls;
using GarneVo.Utils;
using Microsoft.Win32;
using OutlookHost;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Tests
{
    /// <summary>
    /// The ElteLor add-in as the Outlook host loads it, on a mailbox of two threads (Budget plan: two
    /// mails in Inbox and the reply in Sent Items; Meeting Friday), its databases in a folder of the test.
    /// </summary>
    [Collection("Mailbox")]
    public class ConnectTests : IDisposable
    {
        const string Root = @"Software\ZenmeNex\GarneVo", AddinKey = @"SOFTWARE\Microsoft\Office\Outlook\Addins\ElteLor.Connect";
        readonly TestMailbox box = new TestMailbox();
        /// <summary>
        /// A GUID-named folder per instance keeps each test's databases apart.
        /// </summary>
        readonly string work = Path.Combine(Path.GetTempPath(), "elteLor-" + Guid.NewGuid().ToString("N")) + "/";
        /// <summary>
        /// Entry IDs of the four mails, taken as each file is written.
        /// </summary>
        readonly string a1, s1, a3, a2;
        /// <summary>Windows that nobody expected: closed, and shown here.</summary>
        readonly List<string> unexpected = new List<string>();
        /// <summary>
        /// Stays null until Start runs, which is why Dispose calls Stop through ?.
        /// </summary>
        Host host;

        public ConnectTests()
        {
            Registry.CurrentUser.DeleteSubKeyTree(Root, false);
            Registry.CurrentUser.DeleteSubKeyTree(AddinKey, false);
            TestClient.UsePipeDir();
            // A pipe file left by an earlier service would let WaitForService return before the
            // new service is listening.
            File.Delete(Path.Combine(TestClient.PipeDir, "pipe.AddInPipe"));
            RegisterUtils.SetWorkingFolder(work);
            RegisterUtils.SetFirstRunStatus(false);
            // The In-Reply-To chain a1, s1, a3 makes up the Budget plan thread, and a2 stands
            // alone. The panel asserts expect exactly these groups.
            a1 = Mail("Inbox", "a1", "Alice <alice@client.example>", "Budget plan", "09:00", null);
            s1 = Mail("Sent Items", "s1", "Me <me@home.example>", "RE: Budget plan", "10:00", "a1");
            a3 = Mail("Inbox", "a3", "Alice <alice@client.example>", "RE: Budget plan", "12:00", "s1");
            a2 = Mail("Inbox", "a2", "Bob <bob@partner.example>", "Meeting Friday", "11:00", null);
            // Names the mailbox owner, who is the sender of s1 in Sent Items.
            File.WriteAllText(Path.Combine(box.Dir, "accounts.txt"), "Me <me@home.example>\n");
        }

        public void Dispose()
        {
            // Forms are closed from a copied list, because closing one changes
            // Application.OpenForms while it is being enumerated.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Close();
            // Windows opened while stopping also count as unexpected.
            ModalDialogs.Answer(() => host?.Stop(), Unexpected);
            // Waits up to 30 seconds, so a service that is still ending cannot write values after
            // the keys are deleted.
            WaitFor(() => !ServiceRunning(), 30);
            Registry.CurrentUser.DeleteSubKeyTree(Root, false);
            Registry.CurrentUser.DeleteSubKeyTree(AddinKey, false);
            box.Dispose();
            try { Directory.Delete(work, true); } catch (IOException) { }
            // Asserted last so that every cleanup step runs even when unexpected windows appeared.
            Assert.Empty(unexpected);
        }

        string Mail(string folder, string name, string from, string subject, string time, string inReplyTo)
        {
            Directory.CreateDirectory(Path.Combine(box.Dir, folder));
            File.WriteAllText(Path.Combine(box.Dir, folder, name + ".eml"), "From: " + from + "\r\nTo: " + (from.Contains("Me") ? "Alice <alice@client.example>" : "Me <me@home.example>") +
                "\r\nSubject: " + subject + "\r\nDate: Mon, 1 Jun 2026 " + time + ":00 +0000\r\nMessage-ID: <" + name + "@x.example>\r\n" +
                (inReplyTo == null ? "" : "In-Reply-To: <" + inReplyTo + "@x.example>\r\n") + "\r\nText of " + name + " about " + subject + ".\r\n");
            return MailboxStore.Mailbox.Hex(folder + "/" + name + ".eml");
        }

        /// <summary>The mailbox analysed first, by ELMService.exe on its command line.</summary>
        static void Analyse()
        {
            // Flushing writes the values set in the constructor to the store before the separate
            // process reads them.
            Registry.CurrentUser.OpenSubKey(Root).Flush();
            var start = new ProcessStartInfo("mono", "ELMService.exe /FullAnalyze") { UseShellExecute = false, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory };
            // The full analysis gets 60 seconds; a timeout fails the test.
            using (Process service = Process.Start(start)) Assert.True(service.WaitForExit(60000));
        }

        /// <summary>Outlook starts with the add-in; answer gets each modal window that opens meanwhile.</summary>
        void Start() => ModalDialogs.Answer(() => { host = new Host(new Uri(typeof(ElteLor.Connect).Assembly.CodeBase).LocalPath, "ElteLor.Connect"); host.Start(); }, Unexpected);

        /// <summary>A host command (click=caption, select=subject, ...); answer gets each modal window it opens.</summary>
        void Run(string command, Action<Form> answer = null) => ModalDialogs.Answer(() => host.Run(command), answer ?? Unexpected);

        void Unexpected(Form f)
        {
            // For a message box, records the caption with its message text; otherwise records the
            // texts of the window's top-level controls joined by slashes. It then closes the
            // window so the blocked call returns.
            unexpected.Add(f.Text + ": " + (ModalDialogs.MessageText(f) ?? string.Join(" / ", f.Controls.Cast<Control>().Select(c => c.Text))));
            f.Close();
        }

        /// <summary>
        /// Reads a private instance field by name. An unknown name gives a null FieldInfo, so the
        /// call throws and the test fails.
        /// </summary>
        static object Field(object o, string name) => o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        /// <summary>
        /// Yields every descendant depth first, each control before its own children.
        /// </summary>
        static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        UserControl Panel => (UserControl)Field(Field(host.AddIn, "xPanelManager"), "_panel");

        /// <summary>
        /// Entry IDs of the mails the grid now lists, sorted so they can be compared with an
        /// expected array in any order.
        /// </summary>
        string[] Related() => ((RelatedEmailAdvTreeGrid)Field(Panel, "advTreeGridRelatedEmail")).RealRelatedEmails.Select(m => m.EntryID).OrderBy(e => e).ToArray();

        [Fact]
        public void SelectingAnAnalysedMailShowsItsConversationInThePanel()
        {
            Analyse();
            Start();
            Run("select=Budget plan");

            Assert.True(Panel.FindForm().Visible);
            // All three Budget plan mails appear, from Inbox and Sent Items, and a2 of the other
            // thread does not.
            Assert.Equal(new[] { a1, a3, s1 }.OrderBy(e => e), Related());
        }
        /// <summary>Pumps the window messages until done (the service's answers are invoked on this thread).</summary>
        static void WaitFor(Func<bool> done, int seconds = 60)
        {
            // The deadline is checked before each pump. A condition that is already true returns
            // at once; a false one fails the test once the seconds have passed.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>An ELMService.exe that this process started still runs (it writes the registry until it ends).</summary>
        static bool ServiceRunning() => Directory.GetDirectories("/proc").Any(d =>
        {
            // Looks for a process whose command line names the service and whose parent, the
            // fourth field of its stat line, is this process. Entries without a cmdline, or
            // processes that end mid-read, throw IOException and count as not running.
            try { return File.ReadAllText(d + "/cmdline").Contains("ELMService.exe") && File.ReadAllText(d + "/stat").Split(' ')[3] == Process.GetCurrentProcess().Id.ToString(); }
            catch (IOException) { return false; }
        });

        /// <summary>The add-in started ELMService.exe beside it: it listens on its pipe.</summary>
        static void WaitForService() => WaitFor(() => File.Exists(Path.Combine(TestClient.PipeDir, "pipe.AddInPipe")));

        Outlook.MailItem Item(string entryID) => (Outlook.MailItem)host.Outlook.Session.GetItemFromID(entryID);

        [Fact]
        public void AChangedMailIsMarkedInThePanelAndADeletedOneIsReported()
        {
            Analyse();
            Start();
            Run("select=Budget plan");
            var deleted = new List<string>();
            // Collects the entry IDs the add-in reports through its static deletion event.
            ElteLor.DelegateOutlookEmailDeleted onDeleted = m => deleted.Add(m.EntryID);
            ElteLor.Connect.OnOutlookEmailDeleted += onDeleted;

            var grid = (RelatedEmailAdvTreeGrid)Field(Panel, "advTreeGridRelatedEmail");
            Assert.True(grid.RealRelatedEmails.Single(m => m.EntryID == a3).IsUnRead);
            Outlook.MailItem mail = Item(a3);
            // After a3 is marked read and saved, the grid's copy turns read without another
            // select.
            mail.UnRead = false;
            mail.Save();
            Assert.False(grid.RealRelatedEmails.Single(m => m.EntryID == a3).IsUnRead);

            Run("remove=Budget plan");
            // Only a1, the one mail whose subject is exactly Budget plan, is reported as deleted.
            Assert.Equal(new[] { a1 }, deleted);
        }

        [Fact]
        public void ANewMailGoesToTheServicesListOfNewMails()
        {
            Start();
            Run("folder=Inbox");
            Run("add=Lunch");

            Outlook.MailItem mail = host.Outlook.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox).Items.Cast<Outlook.MailItem>().Single(m => m.Subject == "Lunch");
            // The new-mail list maps entry IDs to store IDs. The entry is removed in finally so
            // that later tests do not see it.
            try { Assert.Equal(host.Outlook.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox).StoreID, ProjectUtils.ReadNewEmails()[mail.EntryID]); }
            finally { ProjectUtils.DelNewEmailFromNewEmailList(mail.EntryID); }
        }

        [Fact]
        public void TheAnalysisFromTheMenuRunsInTheServiceAndItsProgressAndEndShowInTheAddin()
        {
            Start();
            // The menu analysis goes through the service, so the test first waits for its pipe.
            WaitForService();
            Run("click=Analyze E-mails");
            // Single fails if the menu opened no status form, or more than one.
            Form status = Application.OpenForms.OfType<ElteLor.AnalyzeServiceManager.FrmAnalyzeStatus>().Single();
            Control analyzing = (Control)Field(Panel, "btnAnalyzing"), done = (Control)Field(Panel, "btnAnalyzeComplated");
            bool wasAnalyzing = false;
            // btnAnalyzing may show and hide between pumps, so any moment it was visible is
            // latched into wasAnalyzing.
            analyzing.VisibleChanged += (s, e) => wasAnalyzing |= analyzing.Visible;
            Assert.True(status.Visible);
            All(status).OfType<DevComponents.DotNetBar.ButtonX>().First(b => b.Text == "Analyze").PerformClick();

            TreeView folders = status.Controls.OfType<TreeView>().Single();
            // Counts checked nodes one level below the roots. Two matches the two folders holding
            // mails, Inbox and Sent Items.
            WaitFor(() => folders.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Count(n => n.Checked) == 2);
            WaitFor(() => wasAnalyzing && done.Visible);
            // The status form is hidden first, so the assert below shows that the finished button
            // brings it back.
            status.Hide();
            ((Button)done).PerformClick();
            Assert.True(status.Visible);
            Run("select=Budget plan");
            // The thread appears from the service's own analysis, with no Analyse call beforehand.
            Assert.Equal(new[] { a1, a3, s1 }.OrderBy(e => e), Related());
        }

        [Fact]
        public void AfterAMailOfAnotherFolderIsClickedInThePanelOutlooksNextSelectionShows()
        {
            Analyse();
            Start();
            Run("select=Budget plan");
            var grid = (RelatedEmailAdvTreeGrid)Field(Panel, "advTreeGridRelatedEmail");
            // Selecting s1 in the grid is a mail of another folder than the one shown. Any window
            // this opens counts as unexpected.
            ModalDialogs.Answer(() => grid.SelectNode(new DevComponents.AdvTree.Node { Name = s1 }, true), Unexpected);

            Run("select=Meeting Friday");
            // Seeing only a2 shows that the panel took Outlook's next selection.
            Assert.Equal(new[] { a2 }, Related());
        }

        [Fact]
        public void TheQueuesMenuTogglesTheOneQueuesWindowWhichShowsTheStrip()
        {
            Start();
            Func<Form[]> windows = () => Application.OpenForms.Cast<Form>().Where(f => f.Text == "Queues").ToArray();
            // One Queues window is already open at start, so the first click closes it and the
            // second opens it again.
            Assert.Contains("Auto Queue (0/0)", All(windows().Single()).Where(c => c.Visible).Select(c => c.Text));
            Run("click=Queues");
            Assert.Empty(windows());
            Run("click=Queues");
            Assert.True(windows().Single().Visible);
            Run("unload");
            Assert.Empty(windows());
        }

        [Fact]
        public void AMenusErrorShowsEachTime()
        {
            Start();
            var shown = new List<string>();
            // The same click runs twice, and each run must raise its own message window.
            for (int i = 0; i < 2; i++) Run("click=Help", f => { shown.Add(ModalDialogs.MessageText(f)); f.Close(); });
            Assert.Equal(2, shown.Count);
        }

        [Fact]
        public void OptionsWriteTheSettingAndThePanelFollows()
        {
            Start();
            Assert.True(((Control)Field(Panel, "QuickReplypanelEx")).Visible);
            // The answer unchecks quick reply in the modal Options dialog and presses OK, which
            // closes the dialog and lets Run return.
            Run("click=Options...", f =>
            {
                ModalDialogs.Find<CheckBox>(f, "EnableQuickReplyCheckbox").Checked = false;
                ModalDialogs.Find<Button>(f, "OKButton").PerformClick();
            });

            Assert.False(RegisterUtils.IsQuickReplyEnabled());
            // The panel hides its quick-reply part at once, following the saved setting.
            Assert.False(((Control)Field(Panel, "QuickReplypanelEx")).Visible);
        }

        [Fact]
        public void ThePanelsWindowsFromTheMenuStayBehindTheTrial()
        {
            Start();
            string expired = ResourceUtils.GetMessage("trailExpire");
            // With a cleared settings key the trial counts as expired, so each entry must show
            // that single message and nothing else.
            foreach (string caption in new[] { "VIP Queues", "Show All E-mails", "E-mails From a Participant...", "E-mails To a Participant..." })
            {
                var shown = new List<string>();
                Run("click=" + caption, f => { shown.Add(ModalDialogs.MessageText(f)); f.Close(); });
                Assert.Equal(new[] { expired }, shown);
            }
        }

        [Fact]
        public void SubjectMasksSideBarAndTellAFriendOpenTheirWindows()
        {
            Start();
            var shown = new List<string>();
            // This answer records the window's type rather than its text.
            Run("click=Setup Subject Masks...", f => { shown.Add(f.GetType().Name); f.Close(); });
            Assert.Equal(new[] { "CustomRelatedModeManage" }, shown);

            ((Button)Field(Panel, "btnHidePanel")).PerformClick();
            // The panel is hidden through its own button first, so that Side Bar has to show it
            // again.
            Assert.False(Panel.FindForm().Visible);
            Run("click=Side Bar");
            Assert.True(Panel.FindForm().Visible);

            Run("click=Tell a Friend");
            // Tell a Friend opens a compose inspector whose subject comes from the resources.
            Outlook.MailItem mail = (Outlook.MailItem)host.Outlook.ActiveInspector().CurrentItem;
            Assert.Equal(ResourceUtils.GetMessage("tellFriendSubject"), mail.Subject);
            Run("close");
        }

        [Fact]
        public void ActivateRunsTheWizardWhichTheServerRefusesSoBuyAndActivateStay()
        {
            Start();
            var shown = new List<string>();
            Run("click=Activate...", f =>
            {
                // A window with message text is recorded and closed. Any other window is filled in
                // as the wizard: five serial boxes, then Next, then Cancel.
                if (ModalDialogs.MessageText(f) != null)
                {
                    shown.Add(ModalDialogs.MessageText(f));
                    f.Close();
                    return;
                }
                for (int i = 1; i <= 5; i++) ModalDialogs.Find<TextBox>(f, "txtSerialNo" + i).Text = "ABCDE";
                ModalDialogs.Find<Button>(f, "btnNext").PerformClick();
                ModalDialogs.Find<Button>(f, "CancelFormButton").PerformClick();
            });

            // The expected refusal is read by its key from the activation assembly's resources, so
            // the test follows the resource text.
            string refused = new System.Resources.ResourceManager("ZenmeNex.GarneVo.Active.Resources.Message", typeof(ZenmeNex.GarneVo.Active.ActiveClass).Assembly).GetString("60073");
            Assert.Equal(new[] { refused }, shown);
            Assert.False(ProjectUtils.IsActived());
            Assert.True(host.FindButton("Buy Now").Visible);
            Assert.True(host.FindButton("Activate...").Visible);
        }

        /// <summary>A program at path that writes its name to a marker file; returns the marker.</summary>
        string Launcher(string path)
        {
            // Every launcher writes the same marker, so a later run replaces an earlier run's
            // output.
            string marker = Path.Combine(work, "opened.txt");
            Directory.CreateDirectory(work);
            // The script echoes $0, its own path, so the marker shows which program ran.
            File.WriteAllText(path, "#!/bin/sh\necho \"$0\" > '" + marker + "'\n");
            Process.Start("chmod", "+x '" + path + "'").WaitForExit();
            return marker;
        }

        static string Marker(string file)
        {
            // Waits for non-empty content, because the file may exist before echo has written to
            // it. Gives up after 10 seconds.
            WaitFor(() => File.Exists(file) && File.ReadAllText(file).Length > 0, 10);
            return File.ReadAllText(file).Trim();
        }

        [Fact]
        public void BuyAndHelpOpenTheirAddresses()
        {
            string buy = Path.Combine(work, "buy.sh"), marker = Launcher(buy);
            // BuyURL points Buy Now at the script instead of a web address.
            Registry.CurrentUser.CreateSubKey(Root).SetValue("BuyURL", buy);
            Start();
            Run("click=Buy Now");
            Assert.Equal(buy, Marker(marker));

            string config = Path.Combine(ProjectUtils.GetProgramRunPath(), "GarneVo.Utils.dll.config"), shipped = File.ReadAllText(config);
            string help = Path.Combine(work, "help.sh");
            // Deleting the shared marker here means the output left by Buy Now cannot satisfy the
            // Help check.
            File.Delete(Launcher(help));
            try
            {
                // Swaps the configured help address for the script path; the finally block
                // restores the file text.
                File.WriteAllText(config, shipped.Replace(GarneVo.Utils.Helper.ConfigHelper.GetApplicationSetting("helpAddress"), help));
                Run("click=Help");
                Assert.Equal(help, Marker(marker));
            }
            finally { File.WriteAllText(config, shipped); }
        }

        [Fact]
        public void AContactsWindowGetsTheContactSynchronizationToolbar()
        {
            Start();
            ((Outlook.ContactItem)host.Outlook.CreateItem(Outlook.OlItemType.olContactItem)).Display(false);
            // Displaying a contact inspector adds the toolbar together with its update button.
            Assert.Equal("Contact Synchronization", host.Outlook.ActiveInspector().CommandBars["ContactSynchronization"].NameLocal);
            Assert.True(host.FindButton("Update to ELM").Visible);
            Run("close");
        }

        [Fact]
        public void UnloadingRemovesTheMenuThePanelAndTheService()
        {
            Start();
            WaitForService();
            Form window = Panel.FindForm();
            var service = (Process)Field(Field(host.AddIn, "analyzeServiceManager"), "_analyzeServiceProcess");

            Run("unload");
            // FindButton throws for a caption that is gone, which shows the menu entry was
            // removed.
            Assert.Throws<ArgumentException>(() => host.FindButton("Side Bar"));
            Assert.True(window.IsDisposed);
            // The service process the add-in started must end within 10 seconds of unload.
            Assert.True(service.WaitForExit(10000));
        }
    }
}
