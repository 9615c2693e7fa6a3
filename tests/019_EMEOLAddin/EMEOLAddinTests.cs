/*
 * Drives the exporter add-in through a Host that loads it as the mail client does, over a
 * TestMailbox whose folders are directories of .eml files. The constructor writes the mails,
 * clears the add-in's two registry keys, and points SaveExcelFolder at a workbooks directory. It
 * then resets Utils.outlookExit and starts the host. Tests send host.Run commands such as folder=,
 * click=, open=, ribbon=, close and unload. They then read the saved tab-separated workbook
 * through Rows, answer modal forms through ModalDialogs.Answer, or read registry values. Dispose
 * closes open forms, stops the host, restores the thread cultures, clears the keys and deletes the
 * mailbox.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EMEClassLibrary;
using MailItem = Microsoft.Office.Interop.Outlook.MailItem;
using Microsoft.Win32;
using OutlookHost;
using Xunit;

namespace Tests
{
    /// <summary>The exporter add-in (019) as Outlook loads it, over a mailbox of three mails in Inbox and one in Archive.</summary>
    [Collection("Mailbox")]
    public class EMEOLAddinTests : IDisposable
    {
        /// <summary>
        /// Created in a field initializer, so box.Dir exists before the constructor writes mails
        /// into it.
        /// </summary>
        private readonly TestMailbox box = new TestMailbox();
        private readonly string saveDir;
        /// <summary>
        /// Both cultures are captured at construction so that Dispose can undo a language switch
        /// such as the Options test's.
        /// </summary>
        private readonly CultureInfo culture = Thread.CurrentThread.CurrentCulture, uiCulture = Thread.CurrentThread.CurrentUICulture;
        private readonly Host host;

        public EMEOLAddinTests()
        {
            for (int i = 1; i <= 3; i++)
                Mail("Inbox", "Mail " + i, "Sender " + i + " <s" + i + "@example.com>", "Line one of " + i + "\nline two");
            Mail("Archive", "Old mail", "Old <old@example.com>", "Old text");
            saveDir = Path.Combine(box.Dir, "workbooks");
            // The false argument means a missing key raises no error, and clearing both keys means
            // no setting carries over from an earlier test.
            Registry.CurrentUser.DeleteSubKeyTree(Utils.RegKey, false);
            Registry.CurrentUser.DeleteSubKeyTree(Utils.CombineMailRegKey, false);
            Utils.SetRegValue(Utils.RegKey, "SaveExcelFolder", saveDir);
            // Each test is a new Outlook: the last one's exit (a static of the engine) is past.
            Utils.outlookExit = false;
            // The add-in is loaded from its installed path rather than from a possible shadow
            // copy.
            host = new Host(Installed(typeof(EMEOLAddin.Connect)), "EMEOLAddin.Connect");
            host.Start();
        }

        /// <summary>Where the test run installed the assembly (Location may be a shadow copy).</summary>
        private static string Installed(Type type) => new Uri(type.Assembly.CodeBase).LocalPath;

        public void Dispose()
        {
            // OpenForms is copied with ToList first, because closing a form removes it from that
            // collection while it is being enumerated.
            foreach (Form f in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList()) f.Close();
            host.Stop();
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = uiCulture;
            Registry.CurrentUser.DeleteSubKeyTree(Utils.RegKey, false);
            Registry.CurrentUser.DeleteSubKeyTree(Utils.CombineMailRegKey, false);
            box.Dispose();
        }

        /// <summary>
        /// Writes one message file with CRLF line ends; read adds a "Status: RO" header, which the
        /// Combined-folder test uses to tell read mail from unread.
        /// </summary>
        private void Mail(string folder, string subject, string from, string body, bool read = true)
        {
            Directory.CreateDirectory(Path.Combine(box.Dir, folder));
            File.WriteAllText(Path.Combine(box.Dir, folder, subject + ".eml"), "From: " + from + "\r\nTo: Me <me@example.com>, Ann <ann@example.com>\r\n" +
                "Subject: " + subject + "\r\nDate: Tue, 2 Jun 2026 09:30:00 +0000\r\n" + (read ? "Status: RO\r\n" : "") + "\r\n" + body.Replace("\n", "\r\n") + "\r\n");
        }

        /// <summary>The saved workbook's data rows, cells unescaped, header row first.</summary>
        private static string[][] Rows(string file)
        {
            // Lines starting with "#", such as "#Comments\tManual,1", are metadata and are
            // dropped. Each remaining line is split on tabs, and the escaped "\n" and "\r"
            // sequences become real line breaks again.
            return File.ReadAllLines(file).Where(l => !l.StartsWith("#"))
                .Select(l => l.Split('\t').Select(c => c.Replace("\\n", "\n").Replace("\\r", "\r")).ToArray()).ToArray();
        }

        private string Workbook(string name) => Path.Combine(saveDir, name + ".xls");

        [Fact]
        public void ExportToExcelWritesTheFoldersMailsToANewWorkbookOneRowPerMail()
        {
            host.Run("folder=Inbox");
            host.Run("click=Export to Excel");

            string[][] rows = Rows(Workbook("Inbox"));
            // Row 0 is the header; in the data rows, column 0 is the sender, 1 the recipients, 3
            // the subject, 4 the date and 5 the body.
            Assert.Equal(Export.Columns, rows[0]);
            Assert.Equal(new[] { "Mail 1", "Mail 2", "Mail 3" }, rows.Skip(1).Select(r => r[3]).OrderBy(s => s));
            string[] first = rows.Single(r => r[3] == "Mail 1");
            Assert.Equal("Sender 1 <s1@example.com>", first[0]);
            // The To header "Me <me@…>, Ann <ann@…>" is exported as the display names joined by ";
            // ".
            Assert.Equal("Me; Ann", first[1]);
            // The expected value is the header's UTC time converted to local time, so the check
            // holds in any time zone.
            Assert.Equal(new DateTime(2026, 6, 2, 9, 30, 0, DateTimeKind.Utc).ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"), first[4]);
            // The body was written with CRLF and a trailing line break, so it is normalised and
            // trimmed before comparison.
            Assert.Equal("Line one of 1\nline two", first[5].Replace("\r\n", "\n").TrimEnd());
            Assert.Contains("#Comments\tManual,1", File.ReadAllLines(Workbook("Inbox")));
            // The export-running flag must be clear again once the click has returned.
            Assert.False(Utils.ExportRunning);

            host.Run("click=Export to Excel");
            // A second export does not overwrite "Inbox": it writes "Inbox (2)", with a header
            // plus three rows, which is 4.
            Assert.Equal(4, Rows(Workbook("Inbox (2)")).Length);
        }

        [Fact]
        public void AppendToExcelAddsAFoldersMailsToTheExistingWorkbook()
        {
            host.Run("folder=Inbox");
            host.Run("click=Export to Excel");
            host.Run("folder=Archive");
            host.Run("click=Append to Excel");

            string[][] rows = Rows(Workbook("Inbox"));
            // The Inbox workbook holds a header, three Inbox rows and the one appended Archive
            // row, so rows.Length is 5 and rows[4] is the Archive mail.
            Assert.Equal(5, rows.Length);
            Assert.Equal("Old mail", rows[4][3]);
            Assert.Equal("Old <old@example.com>", rows[4][0]);
            // Append adds to the existing workbook and creates none for Archive.
            Assert.False(File.Exists(Workbook("Archive")));
        }

        [Fact]
        public void TheCombinedConversationsFolderExportsItsReadMailsOnly()
        {
            Mail("Combined", "Read one", "A <a@example.com>", "x");
            Mail("Combined", "Unread one", "B <b@example.com>", "y", read: false);
            // The WorkingFolder value, built from the mailbox directory's name and "Combined",
            // marks that folder as the combined-conversations folder.
            Utils.SetRegValue(Utils.CombineMailRegKey, "WorkingFolder", "\\\\" + Path.GetFileName(box.Dir) + "\\Combined");
            host.Run("folder=Combined");
            host.Run("click=Export to Excel");

            // Only "Read one" carries the Status: RO header, so it is the only row exported.
            Assert.Equal(new[] { "Read one" }, Rows(Workbook("Combined")).Skip(1).Select(r => r[3]));
        }

        [Fact]
        public void AnOpenMailIsExportedAndAppendedFromItsWindowsToolbarAndRibbon()
        {
            host.Run("folder=Inbox");
            // The export and the append come from opened mail windows: first the toolbar for Mail
            // 2, then the ribbon button for Mail 3. Both land in the Inbox workbook in that order.
            host.Run("open=Mail 2");
            host.Run("click=Export to Excel");
            host.Run("close");
            host.Run("open=Mail 3");
            host.Run("ribbon=customButtonAppendExcel");

            Assert.Equal(new[] { "Mail 2", "Mail 3" }, Rows(Workbook("Inbox")).Skip(1).Select(r => r[3]));
        }

        [Fact]
        public void OptionsSaveTheFolderAndLanguageAndTheMenusFollowTheLanguage()
        {
            string other = Path.Combine(box.Dir, "other");
            ModalDialogs.Answer(() => host.Run("click=Options..."), f =>
            {
                // The handler fills the Options dialog as a user would and confirms with OK.
                ModalDialogs.Find<ComboBox>(f, "cboLanguage").SelectedItem = "zh-cn";
                ModalDialogs.Find<TextBox>(f, "txtSaveFolder").Text = other;
                ModalDialogs.Find<Button>(f, "btnOK").PerformClick();
            });

            Assert.Equal("zh-cn", Utils.GetCurrentCultureLanguage());
            host.Run("folder=Inbox");
            // The button is found by its Chinese caption, so the menus follow the saved language,
            // and the export lands in the newly saved folder.
            host.Run("click=导出到 Excel");
            Assert.True(File.Exists(Path.Combine(other, "Inbox.xls")));
        }

        [Fact]
        public void TellAFriendOpensANewMailWithTheLink()
        {
            host.Run("click=Tell a Friend...");

            // The new mail opens in the active inspector, and its HTML body must link to the
            // configured tell-a-friend URL.
            MailItem mail = (MailItem)host.Outlook.ActiveInspector().CurrentItem;
            Assert.Equal("Have a look at EasyMail Exporter Pro", mail.Subject);
            Assert.Contains("href=\"" + Utils.GetTellaFriendURL() + "\"", mail.HTMLBody);
            host.Run("close");
        }

        /// <summary>A program at path that writes its arguments to a marker file; returns the marker.</summary>
        private string Launcher(string path)
        {
            // The script writes $0, its own path as invoked, into the marker. chmod makes it
            // executable, so opening that path runs it.
            string marker = Path.Combine(box.Dir, "opened.txt");
            File.WriteAllText(path, "#!/bin/sh\necho \"$0\" > '" + marker + "'\n");
            Process.Start("chmod", "+x '" + path + "'").WaitForExit();
            return marker;
        }

        private static string WaitFor(string file)
        {
            // Polls every 50 ms, up to 100 times (about 5 seconds), until the marker exists and is
            // non-empty.
            for (int i = 0; i < 100 && (!File.Exists(file) || new FileInfo(file).Length == 0); i++) Thread.Sleep(50);
            return File.ReadAllText(file).Trim();
        }

        [Fact]
        public void BuyOpensTheBuyLinkThatTheRegistryNames()
        {
            string page = Path.Combine(box.Dir, "buy.sh");
            string marker = Launcher(page);
            // BuyURL names the script itself, so opening the link runs it and the marker receives
            // the path that was opened.
            Utils.SetRegValue(Utils.RegKey, "BuyURL", page);
            host.Run("click=Buy Now");
            Assert.Equal(page, WaitFor(marker));
        }

        [Fact]
        public void HelpOpensTheHelpFileBesideTheAddin()
        {
            string help = Utils.GetApplicationPath() + "EasyMailExporterPro.htm";
            // The shipped help text is kept because Launcher overwrites the file; finally writes
            // it back.
            string shipped = File.ReadAllText(help);
            Assert.Contains("Export to Excel", shipped);
            try
            {
                string marker = Launcher(help);
                host.Run("click=Help");
                Assert.Equal(help, WaitFor(marker));
            }
            finally
            {
                File.WriteAllText(help, shipped);
            }
        }

        [Fact]
        public void ActivateRunsTheWizardWhichTheServerRefusesSoBuyAndActivateStay()
        {
            var shown = new System.Collections.Generic.List<string>();
            // Forms that carry a message text are recorded and closed. Otherwise the form is the
            // wizard: it gets "ABCDE" in all five serial boxes, then Next, then Cancel.
            ModalDialogs.Answer(() => host.Run("click=Activate..."), f =>
            {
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

            string refused = new System.Resources.ResourceManager("ZenmeNex.GarneVo.Active.Resources.Message", typeof(ZenmeNex.GarneVo.Active.ActiveClass).Assembly).GetString("60073");
            // Exactly one message box must appear during activation, and its text must be resource
            // 60073.
            Assert.Equal(new[] { refused }, shown);
            Assert.False(Utils.CheckIsActived());
            // Activation failed, so the Buy Now and Activate buttons remain visible.
            Assert.True(host.FindButton("Buy Now").Visible);
            Assert.True(host.FindButton("Activate...").Visible);
        }

        [Fact]
        public void AboutShowsTheProductAndLicenseeAndTheLicenceTextPrints()
        {
            string info = null, licensee = null, licence = null;
            int lines = 0, pages = 0;
            ModalDialogs.Answer(() => host.Run("click=About..."), f =>
            {
                // The handler runs first for frmAbout; the simulated link click then opens the
                // licence form, which takes the else branch.
                if (f.Name == "frmAbout")
                {
                    info = ModalDialogs.Find<Label>(f, "InfomationLabel").Text;
                    licensee = ModalDialogs.Find<TextBox>(f, "BelongToTextBox").Text;
                    var link = ModalDialogs.Find<LinkLabel>(f, "LicenseLinkLabel");
                    // OnLinkClicked is protected, so it is invoked through reflection to simulate
                    // a click on the first link.
                    typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
                    f.Close();
                }
                else
                {
                    licence = ModalDialogs.Find<TextBox>(f, "LcienseTextBox").Text;
                    lines = ModalDialogs.Find<TextBox>(f, "LcienseTextBox").Lines.Length;
                    // No printer here: the document's pages are drawn as a printer would ask for them, on short pages.
                    var doc = (PrintDocument)f.GetType().GetField("PrintDocument").GetValue(f);
                    MethodInfo printPage = typeof(PrintDocument).GetMethod("OnPrintPage", BindingFlags.NonPublic | BindingFlags.Instance);
                    using (var bitmap = new Bitmap(850, 1100))
                    using (Graphics g = Graphics.FromImage(bitmap))
                    {
                        PrintPageEventArgs e;
                        do
                        {
                            // Margins of 750×200 on an 850×1100 page make each page short, so the
                            // text must span several pages. The loop stops when HasMorePages is
                            // false or after 100 pages.
                            e = new PrintPageEventArgs(g, new Rectangle(50, 50, 750, 200), new Rectangle(0, 0, 850, 1100), null);
                            printPage.Invoke(doc, new object[] { e });
                            pages++;
                        } while (e.HasMorePages && pages < 100);
                    }
                    f.Close();
                }
            });

            Assert.StartsWith("EasyMail Exporter Pro Version", info);
            Assert.Equal(Utils.GetUserNameAndCompany(), licensee);
            Assert.StartsWith("END-USER LICENCE AGREEMENT", licence);
            // The licence must need at least two pages and at most lines − 1 pages. For a 60-line
            // text, that is 2 to 59.
            Assert.InRange(pages, 2, lines - 1);
        }

        /// <summary>That the unload switches the Excel add-in off over IPC is tested with that add-in (022) loaded in Excel.</summary>
        [Fact]
        public void UnloadingTheAddinRemovesItsMenus()
        {
            host.Run("unload");
            // After unload, looking up the export button throws ArgumentException because the
            // button is gone.
            Assert.Throws<ArgumentException>(() => host.FindButton("Export to Excel"));
            // The spreadsheet add-in's LoadBehavior value must read "3" after the unload.
            Assert.Equal("3", Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\Excel\Addins\ReplyEmailsExcelAddin.Connect").GetValue("LoadBehavior").ToString());
        }
    }
}
