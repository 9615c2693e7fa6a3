using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EasyMailTrimmer.BLL;
using EasyMailTrimmerOLAddin;
using Microsoft.Win32;
using OutlookHost;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Tests
{
    /// <summary>The EasyMailTrimmer add-in as the Outlook host loads it, on a mailbox with one thread of three mails.</summary>
    [Collection("Mailbox")]
    public class EasyMailTrimmerTests : IDisposable
    {
        const string Root = @"Software\ZenmeNex\EasyMailTrimmer";
        const string AddinKey = @"Software\Microsoft\Office\Outlook\Addins\EasyMailTrimmerOLAddin.Connect";
        readonly TestMailbox box = new TestMailbox();
        readonly string ask, answer, reply;
        /// <summary>Windows that nobody expected: closed, and shown here.</summary>
        readonly List<string> unexpected = new List<string>();
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        readonly HashSet<Form> seen = new HashSet<Form>();
        Action<Form> onDialog;
        Host host;

        public EasyMailTrimmerTests()
        {
            Clean();
            onDialog = Unexpected;
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f.Modal && f.Visible && seen.Add(f)) onDialog(f);
            };
            timer.Start();
            ask = Mail("Inbox", "ask", "Budget", "10:00", "Please send the budget.\r\nThanks, Ann");
            answer = Mail("Sent Items", "answer", "RE: Budget", "11:00", "Here it is.\r\n\r\n> Please send the budget.\r\n> Thanks, Ann");
            reply = Mail("Inbox", "reply", "RE: Budget", "12:00", "Got it.\r\n\r\n> Here it is.\r\n>\r\n> > Please send the\r\n> > budget. Thanks, Ann");
            Mail("Inbox", "lunch", "Lunch", "13:00", "Lunch at noon?");
        }

        public void Dispose()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Close();
            host?.Stop();
            timer.Dispose();
            Clean();
            box.Dispose();
            Assert.Empty(unexpected);
        }

        static void Clean()
        {
            Registry.CurrentUser.DeleteSubKeyTree(Root, false);
            Registry.CurrentUser.DeleteSubKeyTree(AddinKey, false);
        }

        string Mail(string folder, string name, string subject, string time, string body)
        {
            Directory.CreateDirectory(Path.Combine(box.Dir, folder));
            File.WriteAllText(Path.Combine(box.Dir, folder, name + ".eml"), "From: " + name + " <" + name + "@example.com>\r\nTo: me@example.com\r\nSubject: " + subject +
                "\r\nDate: Mon, 1 Jun 2026 " + time + ":00 +0000\r\n\r\n" + body + "\r\n");
            return MailboxStore.Mailbox.Hex(folder + "/" + name + ".eml");
        }

        /// <summary>Outlook starts with the add-in; the handler gets each modal window that opens meanwhile.</summary>
        void Start(Action<Form> dialogs = null) =>
            WithDialogs(dialogs ?? Unexpected, () => { host = new Host(typeof(Connect).Assembly.Location, "EasyMailTrimmerOLAddin.Connect"); host.Start(); });

        void Unexpected(Form f)
        {
            unexpected.Add(f.Text + ": " + string.Join(" / ", f.Controls.Cast<Control>().Select(c => c.Text)));
            f.Close();
        }

        /// <summary>Runs the action with the handler getting each modal window that opens meanwhile.</summary>
        void WithDialogs(Action<Form> handler, Action action)
        {
            onDialog = handler;
            try { action(); } finally { onDialog = Unexpected; }
        }

        static Form Window(string title) => Application.OpenForms.Cast<Form>().Last(f => f.Text == title);

        static string[] Rows(Form f) =>
            ((ListView)f.Controls.Find("lvEmails", true).Single()).Items.Cast<ListViewItem>().Select(i => i.Text + " | " + i.SubItems[1].Text + " | " + i.SubItems[3].Text.Split(',')[0]).OrderBy(r => r).ToArray();

        static void Pump(Func<bool> done)
        {
            for (int i = 0; i < 400 && !done(); i++) { Application.DoEvents(); Thread.Sleep(25); }
            Assert.True(done());
        }

        void Trim(string caption = "Mail Trimmer")
        {
            host.Run("click=" + caption);
            Pump(() => EmailsTrimmer.end);
            Application.DoEvents();
        }

        string Categories(string entryID) => box.Mailbox.ItemFromID(entryID, null).Categories;

        /// <summary>A program at path that writes how it was called to a marker file; returns the marker.</summary>
        string Launcher(string path)
        {
            string marker = Path.Combine(box.Dir, "opened.txt");
            File.WriteAllText(path, "#!/bin/sh\necho \"$0\" > '" + marker + "'\n");
            Process.Start("chmod", "+x '" + path + "'").WaitForExit();
            return marker;
        }

        static string WaitFor(string file)
        {
            for (int i = 0; i < 100 && !File.Exists(file); i++) Thread.Sleep(50);
            return File.ReadAllText(file).Trim();
        }

        [Fact]
        public void TrimMarksTheQuotedMailsOfAThreadAndTheCleanerUndoesIt()
        {
            Start();
            Trim();
            Assert.Equal("Redundant Email", Categories(ask));
            Assert.Equal("Redundant Email", Categories(answer));
            Assert.Equal("Retained Email", Categories(reply));
            Assert.Equal("", box.Categories("Inbox", "Lunch"));
            using (RegistryKey list = Registry.CurrentUser.OpenSubKey(Root + @"\TrimmedEmails"))
            {
                // Registry key names may come back in lower case (Mono).
                Assert.Equal(new[] { answer, ask, reply }.OrderBy(x => x), list.GetSubKeyNames().Select(x => x.ToUpperInvariant()).OrderBy(x => x));
                Assert.Equal(box.Mailbox.StoreID, list.OpenSubKey(ask).GetValue("StoreID"));
                Assert.Equal(reply, list.OpenSubKey(ask).GetValue("RetainedEntryID"));
            }
            Assert.Equal("", Registry.CurrentUser.OpenSubKey(Root).GetValue("CrashedEmailEntryID"));

            TestMailbox.RunMain("EasyMailTrimmerCategoryClean");
            Assert.Null(Registry.CurrentUser.OpenSubKey(Root + @"\TrimmedEmails"));
            Assert.All(new[] { ask, answer, reply }, id => Assert.Equal("", Categories(id)));
        }

        [Fact]
        public void TheViewerListsAllTrimmedMailsThoseOfTheSelectionAndThoseOfTheOpenMail()
        {
            Start();
            Trim();
            string[] both = { "Budget | ask | reply", "RE: Budget | answer | reply" };

            host.Run("click=All Trimmed Emails");
            Assert.Equal(both, Rows(Window("Trimmed Emails")));
            Window("Trimmed Emails").Close();

            host.Run("select=RE: Budget");
            host.Run("click=Trimmed Emails of the Selected Emails");
            Assert.Equal(both, Rows(Window("Trimmed Emails")));
            Window("Trimmed Emails").Close();

            host.Run("open=Budget");
            host.Run("ribbon=View Trimmed Emails");
            Assert.Equal(new[] { "Budget | ask | reply" }, Rows(Window("Trimmed Emails")));
            Window("Trimmed Emails").Close();
            host.Run("close");

            // A mail that was not trimmed: a message box (Message_00003) instead.
            string shown = null;
            host.Run("open=Lunch");
            WithDialogs(f => { shown = f.Text; f.Close(); }, () => host.Run("ribbon=View Trimmed Emails"));
            Assert.Equal("EasyMailTrimmer", shown);
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f.Text == "Trimmed Emails");
        }

        [Fact]
        public void OptionsChangeTheLanguageOfMenusAndCategoriesAndCanSwitchTheAddinOff()
        {
            Start();
            WithDialogs(f =>
            {
                ((ComboBox)f.Controls.Find("cobLanguage", true).Single()).SelectedIndex = 1;
                ((Button)f.Controls.Find("OKButton", true).Single()).PerformClick();
            }, () => host.Run("click=Options..."));
            Assert.Equal("zh-CN", Registry.CurrentUser.OpenSubKey(Root).GetValue("Language"));
            Trim("邮件精简(T)");
            Assert.Equal("重复邮件", Categories(ask));
            Assert.Equal("保留邮件", Categories(reply));

            WithDialogs(f =>
            {
                ((CheckBox)f.Controls.Find("chkEnabledAddin", true).Single()).Checked = false;
                ((Button)f.Controls.Find("OKButton", true).Single()).PerformClick();
            }, () => host.Run("click=选项(O)..."));
            Assert.Equal(2, Registry.CurrentUser.OpenSubKey(AddinKey).GetValue("LoadBehavior"));
            Assert.False(host.AddInInstance.Connect);
            Assert.Throws<ArgumentException>(() => host.FindButton("邮件精简(T)"));
        }

        [Fact]
        public void TellAFriendOpensANewMail()
        {
            Start();
            host.Run("click=Tell a Friend");
            var mail = (Outlook.MailItem)host.Outlook.ActiveInspector().CurrentItem;
            Assert.Equal("Try EasyMailTrimmer", mail.Subject);
            Assert.Contains("EasyMailTrimmer, an Outlook add-in", mail.HTMLBody);
        }

        [Fact]
        public void BuyAndHelpOpenTheirPages()
        {
            Start();
            string page = Path.Combine(box.Dir, "buy.sh");
            string marker = Launcher(page);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Root)) key.SetValue("BuyURL", page);
            host.Run("click=Buy Now");
            Assert.Equal(page, WaitFor(marker));

            // The help address is a setting; here it names a local program.
            var settings = (ApplicationSettingsBase)typeof(Connect).Assembly.GetType("EasyMailTrimmerOLAddin.Properties.Settings").GetProperty("Default").GetValue(null);
            string help = Path.Combine(box.Dir, "help.sh"), address = (string)settings["helpAddress"];
            File.Delete(Launcher(help));
            settings["helpAddress"] = help;
            try
            {
                host.Run("click=Help");
                Assert.Equal(help, WaitFor(marker));
            }
            finally
            {
                settings["helpAddress"] = address;
            }
        }

        [Fact]
        public void ActivationIsRefusedAndBuyAndActivateStay()
        {
            Start();
            string wizard = null;
            WithDialogs(f => { wizard = f.GetType().FullName; f.Close(); }, () => host.Run("click=Activate Product..."));
            Assert.Equal("ZenmeNex.GarneVo.Active.frmActiveMain", wizard);
            Assert.Null(Registry.CurrentUser.OpenSubKey(Root)?.GetValue("Code"));
            Assert.True(host.FindButton("Buy Now").Visible);
            Assert.True(host.FindButton("Activate Product...").Visible);
        }

        [Fact]
        public void AboutShowsTheVersionAndTheLicence()
        {
            Start();
            var texts = new List<string>();
            WithDialogs(f =>
            {
                texts.Add(f.Text + ": " + string.Join(" / ", f.Controls.Cast<Control>().Select(c => c.Text)));
                if (f.Text == "About EasyMailTrimmer")
                    f.GetType().GetMethod("LicenseLinkLabel_LinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { null, null });
                f.Close();
            }, () => host.Run("click=About EasyMailTrimmer"));
            Assert.StartsWith("About EasyMailTrimmer: ", texts[0]);
            Assert.Contains("EasyMailTrimmer Version " + typeof(Connect).Assembly.GetName().Version, texts[0]);
            Assert.Contains(Environment.UserName, texts[0]);
            Assert.Contains("END-USER LICENCE AGREEMENT FOR EASYMAILTRIMMER", texts[1]);
        }

        [Fact]
        public void AMailThatCrashedTheTrimIsReportedAtTheNextStart()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Root)) key.SetValue("CrashedEmailEntryID", answer);
            Start(f => f.DialogResult = DialogResult.Yes);
            var report = (Outlook.MailItem)host.Outlook.ActiveInspector().CurrentItem;
            Assert.Equal("EasyMailTrimmer error report", report.Subject);
            Assert.Equal("techsupport@vendor.example", report.To);
            Assert.Equal(1, report.Attachments.Count);
            Assert.Equal("", Registry.CurrentUser.OpenSubKey(Root).GetValue("CrashedEmailEntryID"));
            Assert.Equal(new[] { answer }, Registry.CurrentUser.OpenSubKey(Root + @"\CrashEmailList").GetValueNames().Select(x => x.ToUpperInvariant()));

            // The reported mail is left out of later trims.
            Trim();
            Assert.Equal("", Categories(answer));
            Assert.Equal("Redundant Email", Categories(ask));
        }
    }
}
