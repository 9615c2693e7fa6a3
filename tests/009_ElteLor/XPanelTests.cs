/*
 * Builds the conversation panel from real parts and checks what it shows. The constructor creates
 * both databases in a fresh working folder, logs a Redemption session on, and opens the parse
 * engine and address book over the same files. Dispose undoes this and restores the working folder
 * and first-run flag saved at the start. A test writes .eml mails with Mail, analyses them one at
 * a time, and then calls ShowPanel, which creates XPanelContainer by reflection and docks it in a
 * shown window. Assertions find the panel's inner controls by name, and each test sets the
 * first-run flag before the panel is made.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CeMLib;
using ElteLor.MessageManager;
using GarneVo.Business;
using GarneVo.ComLib;
using GarneVo.ControlsLib.GridControls;
using GarneVo.DataOperator;
using GarneVo.Utils;
using MimeKit;
using Redemption;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Tests
{
    /// <summary>
    /// The conversation panel made as its manager makes it: the two databases made by CreateDB and filled by the
    /// analysis (018's Analyze with the CeMLib stand-in, as the add-in's message manager runs it), the 004 managers
    /// over a mailbox written here; the panel shown in a window.
    /// </summary>
    [Collection("Mailbox")]
    public class XPanelTests : IDisposable
    {
        private readonly TestMailbox _box = new TestMailbox();
        private readonly string _work, _oldWorking;
        /// <summary>
        /// Read when the fixture is built, before any test changes the flag, so that Dispose can
        /// put it back.
        /// </summary>
        private readonly bool _oldFirstRun = RegisterUtils.GetFirstRunStatus();
        private readonly SqlLiteDataOperator _elm = new SqlLiteDataOperator(), _content = new SqlLiteDataOperator();
        private readonly RDOSession _session = new RDOSessionClass();
        private readonly Outlook.ApplicationClass _outlook = new Outlook.ApplicationClass();
        private readonly CCeMApiClass _engine = new CCeMApiClass();
        private readonly CAddressBookClass _book = new CAddressBookClass();
        /// <summary>
        /// The window hosting the panel, whose constructor is given 720 and 400 as its height and
        /// width.
        /// </summary>
        private readonly Form _window = new Form { Width = 420, Height = 760 };

        public XPanelTests()
        {
            _work = Path.Combine(_box.Dir, "work") + "/";
            Directory.CreateDirectory(_work);
            // Saved before the next line overwrites it, so Dispose can restore the user's working
            // folder.
            _oldWorking = RegisterUtils.GetWorkingFolder(true);
            RegisterUtils.SetWorkingFolder(_work);
            string elm = _work + "ELM3.2.db3", content = _work + "Content.db3";
            // CreateDB makes both files, ELM3.2.db3 and Content.db3, before the two operators
            // connect to them.
            _elm.CreateDB(elm, content);
            _elm.ConnectDB("data source= " + elm + ";useutf16encoding=True");
            _content.ConnectDB("data source= " + content + ";useutf16encoding=True");
            File.WriteAllText(Path.Combine(_box.Dir, "accounts.txt"), "Me <me@vendor.example>\n");
            _session.Logon("", "", false, false, null, false);
            _engine.ContactBook = _book;
            // The engine's 3.2 and contact paths both point at the ELM file and its content path
            // at Content.db3, the same files that the operators hold open.
            _engine.CeMAnysis.Options.DbPath3_2 = _engine.CeMAnysis.Options.DbPathContact = elm;
            _engine.CeMAnysis.Options.DbPathContent = content;
            _engine.SbmApi_OpenDB();
            _book.Open(elm);
            _engine.CeMAnysis.StartParse(_work);
        }

        /// <summary>
        /// Order matters here: the connections are closed and the SQLite pools cleared before the
        /// mailbox is disposed last, so no pooled connection still holds the database files inside
        /// its directory.
        /// </summary>
        public void Dispose()
        {
            _window.Dispose();
            _outlook.Quit();
            _elm.CloseDB();
            _content.CloseDB();
            SQLiteConnection.ClearAllPools();
            RegisterUtils.SetWorkingFolder(_oldWorking);
            RegisterUtils.SetFirstRunStatus(_oldFirstRun);
            _box.Dispose();
        }

        /// <summary>
        /// Writes folder/name.eml at the given minute of one fixed hour, so the mails of a thread
        /// sort in minute order. refs names earlier mails, and each name becomes a References id.
        /// Returns the EntryID that the mailbox derives from the relative path.
        /// </summary>
        private string Mail(string folder, string name, string from, string to, string subject, string refs, int minute)
        {
            var message = new MimeMessage { Subject = subject, Date = new DateTimeOffset(2026, 6, 1, 10, minute, 0, TimeSpan.Zero), MessageId = name + "@mail.example" };
            message.From.Add(MailboxAddress.Parse(from));
            message.To.Add(MailboxAddress.Parse(to));
            foreach (string id in (refs ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) message.References.Add(id + "@mail.example");
            // In-Reply-To is set only when refs is given, and for "a b" it is b's id, the last one
            // listed.
            if (refs != null) message.InReplyTo = message.References.Last();
            message.Body = new BodyBuilder { HtmlBody = "<p>Text of " + name + ".</p>" }.ToMessageBody();
            Directory.CreateDirectory(Path.Combine(_box.Dir, folder));
            message.WriteTo(Path.Combine(_box.Dir, folder, name + ".eml"));
            return MailboxStore.Mailbox.Hex(folder + "/" + name + ".eml");
        }

        /// <summary>new XPanelContainer(elm, content, managers, height, width), docked in a shown window.</summary>
        private Control ShowPanel()
        {
            // cem gets rdoContacts, and the message manager wraps mails, cem and a conversation
            // business over the same two databases the panel receives.
            var rdoContacts = new RdoContactItemManager(_outlook, _session);
            var cem = new CeMLibManager(_engine, _book, new SearchParticipantBusines(_elm)) { RdoContactItemManager = rdoContacts };
            var mails = new RdoMailManager(_session, _outlook);
            var messages = new ConversationMessageManager(mails, cem, new ConversationBusiness(_elm, _content));
            // The panel type is looked up by its name in the assembly and created with Activator,
            // with its arguments in constructor order.
            Type panelType = typeof(ConversationMessageManager).Assembly.GetType("ElteLor.PanelContainer.XPanelContainer");
            var panel = (Control)Activator.CreateInstance(panelType, new object[] {
                _elm, _content, mails, rdoContacts, new OutlookContactsManager(_outlook, _session), cem, messages, 720, 400 });
            panel.Dock = DockStyle.Fill;
            _window.Controls.Add(panel);
            _window.Show();
            // One DoEvents pass lets the shown window handle its pending layout before the test
            // reads the panel's controls.
            Application.DoEvents();
            return panel;
        }

        [Fact]
        public void SelectingAMailOfAThreadShowsTheThreadsMailsInTheRelatedMailGrid()
        {
            RegisterUtils.SetFirstRunStatus(false);
            string[] thread = {
                Mail("Inbox", "a", "Ann <ann@client.example>", "Me <me@vendor.example>", "Budget", null, 0),
                Mail("Sent Items", "b", "Me <me@vendor.example>", "Ann <ann@client.example>", "RE: Budget", "a", 10),
                Mail("Inbox", "c", "Ann <ann@client.example>", "Me <me@vendor.example>", "Re: Budget", "a b", 20) };
            // lunch is outside the thread, so it must not appear in the grid.
            string lunch = Mail("Inbox", "d", "Bob <bob@partner.example>", "Me <me@vendor.example>", "Lunch", null, 30);
            string store = _session.Stores.DefaultStore.EntryID;
            // Analyze shares the fixture's operators, engine, book and session, so what it records
            // lands in the databases the panel reads.
            var analyze = new EvveNex.AnalyzeService.Analyze(_elm, _content, _engine, _book, _session, false);
            foreach (string entryID in thread.Concat(new[] { lunch })) analyze.OnlyOneAnalyzeEmail(entryID, store);

            Control panel = ShowPanel();
            Type types = panel.GetType().GetNestedType("RefreshConversationTypes");
            // The nested enum's SwitchOutlookEmailType value is passed with the middle mail b,
            // which answers a and is answered by c, so the grid must reach in both directions to
            // list all three.
            panel.GetType().GetMethod("RefreshConversation").Invoke(panel, new[] { Enum.Parse(types, "SwitchOutlookEmailType"), thread[1], store });
            Application.DoEvents();

            var grid = (RelatedEmailAdvTreeGrid)panel.Controls.Find("advTreeGridRelatedEmail", true).Single();
            Assert.True(grid.Visible);
            // Both sides are sorted because only the set of mails is checked, not the grid's
            // order; d must be absent.
            Assert.Equal(thread.OrderBy(e => e), grid.RealRelatedEmails.Cast<GarneVo.DataSource.RelatedEmail>().Select(r => r.EntryID).OrderBy(e => e));
        }

        [Fact]
        public void AttachmentsClosedBeforeShowAgainWhenTheViewIsSwitchedBackOn()
        {
            RegisterUtils.SetFirstRunStatus(false);
            // The attachments setting lives outside the test mailbox, so it is saved here and
            // restored in finally.
            bool oldView = RegisterUtils.GetViewAttachments();
            RegisterUtils.SetViewAttachments(true);
            try
            {
                Control panel = ShowPanel();
                Control attachments = panel.Controls.Find("AttachmentsPanelContainer", true).Single();
                ((DevComponents.DotNetBar.ButtonX)panel.Controls.Find("btnAttachmentClose", true).Single()).PerformClick();
                Assert.False(attachments.Visible);

                // As the Options dialog would: the view is switched on again, and the panel lays out again.
                RegisterUtils.SetViewAttachments(true);
                // Two clicks leave the zoom as it started, and the layout they cause in between is
                // what should bring the attachments back.
                var zoom = (DevComponents.DotNetBar.ButtonX)panel.Controls.Find("btnParticipantZoom", true).Single();
                zoom.PerformClick();
                zoom.PerformClick();
                Application.DoEvents();
                Assert.True(attachments.Visible);
            }
            finally
            {
                RegisterUtils.SetViewAttachments(oldView);
            }
        }

        [Fact]
        public void OnTheFirstRunThePanelShowsTheFirstRunPageWithItsStartButtons()
        {
            // With the first-run flag set, the panel must open on its first-run page instead of a
            // conversation.
            RegisterUtils.SetFirstRunStatus(true);

            Control panel = ShowPanel();

            var browser = (E2future.Windows.E2WebBrowser)panel.Controls.Find("webBrowserAD", true).Single();
            Assert.True(browser.Parent.Visible);
            // The page is a local file, and its path has backslashes turned into slashes so that
            // File.ReadAllText can open it where / is the separator.
            string page = File.ReadAllText(browser.Url.LocalPath.Replace('\\', '/'));
            Assert.Contains("id=\"StartButton\"", page);
            Assert.Contains("id=\"StartButton2\"", page);
        }
    }
}
