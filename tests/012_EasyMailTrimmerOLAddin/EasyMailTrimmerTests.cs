/*
 * Loads the trimmer add-in into an Outlook host over a test mailbox holding a three-mail thread
 * and one unrelated mail, then drives it through host commands and its windows. The constructor
 * clears the add-in's registry keys and writes the mails. Each test calls Start, then Run or Trim,
 * and every modal window that opens meanwhile goes to a handler, with Unexpected recording any
 * window no test expected. Dispose closes the open forms, stops the host, clears the registry
 * again and fails if an unexpected window was recorded. Assertions read mail categories, registry
 * values and the rows of the viewer window.
 */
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
        /// <summary>
        /// Holds the add-in's settings and the TrimmedEmails and CrashEmailList subkeys that the
        /// tests read.
        /// </summary>
        const string Root = @"Software\ZenmeNex\EasyMailTrimmer";
        /// <summary>
        /// The add-in's registration, whose LoadBehavior the options test checks.
        /// </summary>
        const string AddinKey = @"Software\Microsoft\Office\Outlook\Addins\EasyMailTrimmerOLAddin.Connect";
        readonly TestMailbox box = new TestMailbox();
        readonly string ask, answer, reply;
        /// <summary>Windows that nobody expected: closed, and shown here.</summary>
        readonly List<string> unexpected = new List<string>();
        /// <summary>
        /// Set by Start, and left null in any test that never starts it, hence the host?.Stop in
        /// Dispose.
        /// </summary>
        Host host;

        public EasyMailTrimmerTests()
        {
            // Registry values left by an earlier run are removed before the mails are written, so
            // they cannot change this run.
            Clean();
            ask = Mail("Inbox", "ask", "Budget", "10:00", "Please send the budget.\r\nThanks, Ann");
            answer = Mail("Sent Items", "answer", "RE: Budget", "11:00", "Here it is.\r\n\r\n> Please send the budget.\r\n> Thanks, Ann");
            // reply quotes answer, which itself quotes ask, with ask's words wrapped onto
            // different lines than in the original.
            reply = Mail("Inbox", "reply", "RE: Budget", "12:00", "Got it.\r\n\r\n> Here it is.\r\n>\r\n> > Please send the\r\n> > budget. Thanks, Ann");
            Mail("Inbox", "lunch", "Lunch", "13:00", "Lunch at noon?");
        }

        public void Dispose()
        {
            // Forms a test left open are closed first, and any window that Stop opens is recorded
            // as unexpected.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Close();
            ModalDialogs.Answer(() => host?.Stop(), Unexpected);
            Clean();
            box.Dispose();
            // Asserted only after all cleanup, so a recorded window fails the test without leaving
            // registry keys or the mailbox behind.
            Assert.Empty(unexpected);
        }

        static void Clean()
        {
            // With false, a key that does not exist is passed over instead of throwing.
            Registry.CurrentUser.DeleteSubKeyTree(Root, false);
            Registry.CurrentUser.DeleteSubKeyTree(AddinKey, false);
        }

        string Mail(string folder, string name, string subject, string time, string body)
        {
            Directory.CreateDirectory(Path.Combine(box.Dir, folder));
            // The text is raw headers (From, To, Subject, Date at the given time), then a blank
            // line and the body; no Message-ID or References header is written.
            File.WriteAllText(Path.Combine(box.Dir, folder, name + ".eml"), "From: " + name + " <" + name + "@example.com>\r\nTo: me@example.com\r\nSubject: " + subject +
                "\r\nDate: Mon, 1 Jun 2026 " + time + ":00 +0000\r\n\r\n" + body + "\r\n");
            return MailboxStore.Mailbox.Hex(folder + "/" + name + ".eml");
        }

        /// <summary>Outlook starts with the add-in; answer gets each modal window that opens meanwhile.</summary>
        void Start(Action<Form> answer = null) =>
            ModalDialogs.Answer(() => { host = new Host(typeof(Connect).Assembly.Location, "EasyMailTrimmerOLAddin.Connect"); host.Start(); }, answer ?? Unexpected);

        /// <summary>A host command (click=caption, select=subject, ...); answer gets each modal window it opens.</summary>
        void Run(string command, Action<Form> answer = null) => ModalDialogs.Answer(() => host.Run(command), answer ?? Unexpected);

        void Unexpected(Form f)
        {
            // A message box is recorded by its text; any other form is recorded by the texts of
            // its top-level controls. Closing the form lets the blocked call continue.
            unexpected.Add(f.Text + ": " + (ModalDialogs.MessageText(f) ?? string.Join(" / ", f.Controls.Cast<Control>().Select(c => c.Text))));
            f.Close();
        }

        /// <summary>
        /// Takes the newest window with exactly this title, and throws if there is none.
        /// </summary>
        static Form Window(string title) => Application.OpenForms.Cast<Form>().Last(f => f.Text == title);

        static string[] Rows(Form f) =>
            ((ListView)f.Controls.Find("lvEmails", true).Single()).Items.Cast<ListViewItem>().Select(i => i.Text + " | " + i.SubItems[1].Text + " | " + i.SubItems[3].Text.Split(',')[0]).OrderBy(r => r).ToArray();

        static void Pump(Func<bool> done)
        {
            // Up to 400 passes of 25 ms, about 10 seconds, before the assertion fails.
            for (int i = 0; i < 400 && !done(); i++) { Application.DoEvents(); Thread.Sleep(25); }
            Assert.True(done());
        }

        void Trim(string caption = "Mail Trimmer") =>
            ModalDialogs.Answer(() => { host.Run("click=" + caption); Pump(() => EmailsTrimmer.end); Application.DoEvents(); }, Unexpected);

        string Categories(string entryID) => box.Mailbox.ItemFromID(entryID, null).Categories;

        /// <summary>A program at path that writes how it was called to a marker file; returns the marker.</summary>
        string Launcher(string path)
        {
            string marker = Path.Combine(box.Dir, "opened.txt");
            // The script writes $0, the path it was started by, into the marker, so the marker's
            // content shows which program the add-in launched.
            File.WriteAllText(path, "#!/bin/sh\necho \"$0\" > '" + marker + "'\n");
            Process.Start("chmod", "+x '" + path + "'").WaitForExit();
            return marker;
        }

        static string WaitFor(string file)
        {
            // Waits up to 100 × 50 ms for a non-empty marker; the read afterwards throws if the
            // file never appeared.
            for (int i = 0; i < 100 && (!File.Exists(file) || new FileInfo(file).Length == 0); i++) Thread.Sleep(50);
            return File.ReadAllText(file).Trim();
        }

        [Fact]
        public void TrimMarksTheQuotedMailsOfAThreadAndTheCleanerUndoesIt()
        {
            Start();
            Trim();
            // ask and answer are both quoted whole by a later mail, so both are labelled
            // redundant, while reply, the last mail, holds their text and is retained.
            Assert.Equal("Redundant Email", Categories(ask));
            Assert.Equal("Redundant Email", Categories(answer));
            Assert.Equal("Retained Email", Categories(reply));
            Assert.Equal("", box.Categories("Inbox", "Lunch"));
            using (RegistryKey list = Registry.CurrentUser.OpenSubKey(Root + @"\TrimmedEmails"))
            {
                // Registry key names may come back in lower case (Mono).
                Assert.Equal(new[] { answer, ask, reply }.OrderBy(x => x), list.GetSubKeyNames().Select(x => x.ToUpperInvariant()).OrderBy(x => x));
                Assert.Equal(box.Mailbox.StoreID, list.OpenSubKey(ask).GetValue("StoreID"));
                // Each redundant mail's subkey records reply as the mail that keeps its text.
                Assert.Equal(reply, list.OpenSubKey(ask).GetValue("RetainedEntryID"));
            }
            // After a trim that finishes, the crash marker is left as an empty string.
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

            Run("click=All Trimmed Emails");
            Assert.Equal(both, Rows(Window("Trimmed Emails")));
            Window("Trimmed Emails").Close();

            // The mail is selected by its subject, and the list for that selection still holds
            // both trimmed mails.
            Run("select=RE: Budget");
            Run("click=Trimmed Emails of the Selected Emails");
            Assert.Equal(both, Rows(Window("Trimmed Emails")));
            Window("Trimmed Emails").Close();

            Run("open=Budget");
            Run("ribbon=View Trimmed Emails");
            // With ask open in an inspector, only ask's own row is listed.
            Assert.Equal(new[] { "Budget | ask | reply" }, Rows(Window("Trimmed Emails")));
            Window("Trimmed Emails").Close();
            // The inspector is closed so that the next open starts from the explorer.
            Run("close");

            // A mail that was not trimmed: a message box (Message_00003) instead.
            string shown = null;
            Run("open=Lunch");
            Run("ribbon=View Trimmed Emails", f => { shown = ModalDialogs.MessageText(f); f.Close(); });
            Assert.Equal("This mail has no trimmed mails.", shown);
            // The message box replaces the viewer, so no Trimmed Emails window may be open.
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f.Text == "Trimmed Emails");
        }

        [Fact]
        public void OptionsChangeTheLanguageOfMenusAndCategoriesAndCanSwitchTheAddinOff()
        {
            Start();
            Run("click=Options...", f =>
            {
                // The next assertion shows that index 1 selects zh-CN.
                ModalDialogs.Find<ComboBox>(f, "cobLanguage").SelectedIndex = 1;
                ModalDialogs.Find<Button>(f, "OKButton").PerformClick();
            });
            Assert.Equal("zh-CN", Registry.CurrentUser.OpenSubKey(Root).GetValue("Language"));
            Trim("邮件精简(T)");
            Assert.Equal("重复邮件", Categories(ask));
            Assert.Equal("保留邮件", Categories(reply));

            Run("click=选项(O)...", f =>
            {
                ModalDialogs.Find<CheckBox>(f, "chkEnabledAddin").Checked = false;
                ModalDialogs.Find<Button>(f, "OKButton").PerformClick();
            });
            // After the box is unticked, LoadBehavior is 2 and the add-in is disconnected, so its
            // translated button is gone and FindButton throws.
            Assert.Equal(2, Registry.CurrentUser.OpenSubKey(AddinKey).GetValue("LoadBehavior"));
            Assert.False(host.AddInInstance.Connect);
            Assert.Throws<ArgumentException>(() => host.FindButton("邮件精简(T)"));
        }

        [Fact]
        public void TellAFriendOpensANewMail()
        {
            Start();
            Run("click=Tell a Friend");
            // The new mail opens in an inspector, whose current item is the mail under test.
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
            // BuyURL names the script, so when the add-in starts what it names, the script writes
            // its own path into the marker.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Root)) key.SetValue("BuyURL", page);
            Run("click=Buy Now");
            Assert.Equal(page, WaitFor(marker));

            // The help address is a setting; here it names a local program.
            var settings = (ApplicationSettingsBase)typeof(Connect).Assembly.GetType("EasyMailTrimmerOLAddin.Properties.Settings").GetProperty("Default").GetValue(null);
            string help = Path.Combine(box.Dir, "help.sh"), address = (string)settings["helpAddress"];
            // Launcher returns the same marker path, so the marker left by the Buy click is
            // deleted, and WaitFor sees only what the Help click writes.
            File.Delete(Launcher(help));
            // The setting is changed in memory only and restored in finally.
            settings["helpAddress"] = help;
            try
            {
                Run("click=Help");
                Assert.Equal(help, WaitFor(marker));
            }
            finally
            {
                settings["helpAddress"] = address;
            }
        }

        [Fact]
        public void ActivationIsRefusedByTheLicenceServerAndBuyAndActivateStay()
        {
            Start();
            var shown = new List<string>();
            Run("click=Activate Product...", f =>
            {
                // The handler receives both the activation form and message boxes; any form with
                // message text is taken as the refusal message.
                if (ModalDialogs.MessageText(f) != null)
                {
                    shown.Add(ModalDialogs.MessageText(f));
                    f.Close();
                    return;
                }
                // Fills the five serial boxes with ABCDE, then clicks Next, then Cancel on the
                // form.
                for (int i = 1; i <= 5; i++) ModalDialogs.Find<TextBox>(f, "txtSerialNo" + i).Text = "ABCDE";
                ModalDialogs.Find<Button>(f, "btnNext").PerformClick();
                ModalDialogs.Find<Button>(f, "CancelFormButton").PerformClick();
            });
            // The expected text is read from the add-in's message resources under key 60073.
            string refused = new System.Resources.ResourceManager("ZenmeNex.GarneVo.Active.Resources.Message", typeof(ZenmeNex.GarneVo.Active.ActiveClass).Assembly).GetString("60073");
            Assert.Equal(new[] { refused }, shown);
            // No Code value may be stored, and ?. covers a Root key that does not exist.
            Assert.Null(Registry.CurrentUser.OpenSubKey(Root)?.GetValue("Code"));
            Assert.True(host.FindButton("Buy Now").Visible);
            Assert.True(host.FindButton("Activate Product...").Visible);
        }

        [Fact]
        public void AboutShowsTheVersionAndTheLicence()
        {
            Start();
            var texts = new List<string>();
            Run("click=About EasyMailTrimmer", f =>
            {
                texts.Add(f.Text + ": " + string.Join(" / ", f.Controls.Cast<Control>().Select(c => c.Text)));
                // Only the About form calls the licence link handler, with null arguments, and the
                // form that this opens is recorded second in texts.
                if (f.Text == "About EasyMailTrimmer")
                    f.GetType().GetMethod("LicenseLinkLabel_LinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { null, null });
                f.Close();
            });
            Assert.StartsWith("About EasyMailTrimmer: ", texts[0]);
            Assert.Contains("EasyMailTrimmer Version " + typeof(Connect).Assembly.GetName().Version, texts[0]);
            Assert.Contains(Environment.UserName, texts[0]);
            Assert.Contains("END-USER LICENCE AGREEMENT FOR EASYMAILTRIMMER", texts[1]);
        }

        [Fact]
        public void AMailThatCrashedTheTrimIsReportedAtTheNextStart()
        {
            // The crash marker is seeded before Start, and Start's handler answers Yes to the
            // prompt so that the report mail opens.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Root)) key.SetValue("CrashedEmailEntryID", answer);
            Start(f => f.DialogResult = DialogResult.Yes);
            var report = (Outlook.MailItem)host.Outlook.ActiveInspector().CurrentItem;
            Assert.Equal("EasyMailTrimmer error report", report.Subject);
            Assert.Equal("techsupport@vendor.example", report.To);
            Assert.Equal(1, report.Attachments.Count);
            Assert.Equal("", Registry.CurrentUser.OpenSubKey(Root).GetValue("CrashedEmailEntryID"));
            // The crashed id moves into the value names of CrashEmailList, upper-cased as in the
            // trim test.
            Assert.Equal(new[] { answer }, Registry.CurrentUser.OpenSubKey(Root + @"\CrashEmailList").GetValueNames().Select(x => x.ToUpperInvariant()));

            // The reported mail is left out of later trims.
            Trim();
            // answer is skipped by the trim, so its categories stay empty while ask is still
            // labelled.
            Assert.Equal("", Categories(answer));
            Assert.Equal("Redundant Email", Categories(ask));
        }
    }
}
