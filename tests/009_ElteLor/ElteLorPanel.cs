using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CeMLib;
using ElteLor.MessageManager;
using GarneVo.Business;
using GarneVo.ComLib;
using GarneVo.DataOperator;
using GarneVo.Utils;
using MimeKit;
using Redemption;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Tests
{
    /// <summary>
    /// ElteLor's panel as the add-in's Connect makes it (its databases and managers, then XPanelManager, which
    /// shows the panel in a window of its own here), without Connect itself, which would start ELMService.exe.
    /// The mailbox: a thread of three mails (Ann asks with plan.txt, Me answers Ann and Bob with plan-v2.txt,
    /// Bob agrees), an older mail of Ann's and Bob's lunch, analysed as the analysis service does.
    /// </summary>
    public sealed class ElteLorPanel : IDisposable
    {
        public readonly TestMailbox Box = new TestMailbox();
        public readonly string Work;
        public readonly Outlook.Application Outlook;
        public readonly RDOSession Session = new RDOSessionClass();
        public readonly SqlLiteDataOperator Elm = new SqlLiteDataOperator(), Content = new SqlLiteDataOperator();
        public readonly RdoMailManager Mails;
        public readonly CeMLibManager Cem;
        public readonly OutlookContactsManager Contacts;
        public readonly ConversationBusiness Conversations;
        public readonly object Manager;
        public readonly UserControl Panel;
        public readonly string Ask, Answer, Agree, Old, Lunch;
        private readonly List<string> unexpected = new List<string>();
        private readonly string oldWorking = RegisterUtils.GetWorkingFolder(true);
        private readonly bool oldFirstRun = RegisterUtils.GetFirstRunStatus();

        /// <summary>What the windows log as errors (Errors.Show shows a message only within a message loop).</summary>
        public readonly log4net.Appender.MemoryAppender Log = new log4net.Appender.MemoryAppender { Threshold = log4net.Core.Level.Error };

        public ElteLorPanel()
        {
            log4net.Config.BasicConfigurator.Configure(Log);
            Work = Path.Combine(Box.Dir, "work") + "/";
            Directory.CreateDirectory(Work);
            RegisterUtils.SetWorkingFolder(Work);
            RegisterUtils.SetFirstRunStatus(false);
            RegisterUtils.SetNetWorkRetentPeriod(30);
            RegisterUtils.SetViewConversationWay(0);
            RegisterUtils.SetAEMSortWay(1);
            RegisterUtils.SetViewParticipants(true);
            RegisterUtils.SetViewQueuePanel(true);
            File.WriteAllText(Path.Combine(Box.Dir, "accounts.txt"), "Me <me@vendor.example>\n");
            Ask = Mail("Inbox", "ask", "Ann <ann@client.example>", "Me <me@vendor.example>", null, "Budget", null, "<p>Is the plan ready?</p>", 3, "plan.txt");
            Answer = Mail("Sent Items", "answer", "Me <me@vendor.example>", "Ann <ann@client.example>", "Bob <bob@client.example>", "RE: Budget", "ask",
                "<p>Yes, attached.</p><blockquote><p>Is the plan ready?</p></blockquote>", 2, "plan-v2.txt");
            Agree = Mail("Inbox", "agree", "Bob <bob@client.example>", "Me <me@vendor.example>", "Ann <ann@client.example>", "Re: Budget", "ask answer",
                "<p>Agreed.</p><blockquote>Yes, attached.</blockquote>", 1);
            Old = Mail("Inbox", "old", "Ann <ann@client.example>", "Me <me@vendor.example>", null, "Old news", null, "<p>Long ago.</p>", 40);
            Lunch = Mail("Inbox", "lunch", "Bob <bob@partner.example>", "Me <me@vendor.example>", null, "Lunch", null, "<p>Lunch?</p>", 0);
            foreach (string entryID in new[] { Ask, Answer, Agree, Old, Lunch }) Analysed(entryID);

            // As Connect's OnStartupComplete.
            Control invoker = new Control();
            invoker.CreateControl();
            ProjectUtils.InvokeMethod = invoker;
            Outlook = new Outlook.Application();
            Session.MAPIOBJECT = Outlook.Session.MAPIOBJECT;
            string elm = RegisterUtils.GetWorkingDBPath();
            Elm.ConnectDB("data source= " + elm + ";useutf16encoding=True");
            Content.ConnectDB("data source= " + RegisterUtils.GetWorkingContentDBPath() + ";useutf16encoding=True");
            var engine = new CCeMApiClass();
            var book = new CAddressBookClass();
            engine.ContactBook = book;
            engine.CeMAnysis.Options.DbPath3_2 = engine.CeMAnysis.Options.DbPathContact = elm;
            engine.CeMAnysis.Options.DbPathContent = RegisterUtils.GetWorkingContentDBPath();
            engine.SbmApi_OpenDB();
            book.Open(elm);
            engine.CeMAnysis.StartParse(Work);
            Mails = new RdoMailManager(Session, Outlook);
            var rdoContacts = new RdoContactItemManager(Outlook, Session);
            Contacts = new OutlookContactsManager(Outlook, Session);
            Cem = new CeMLibManager(engine, book, new SearchParticipantBusines(Elm)) { RdoContactItemManager = rdoContacts };
            Conversations = new ConversationBusiness(Elm, Content);
            Type manager = typeof(ElteLor.Connect).Assembly.GetType("ElteLor.PanelContainer.XPanelManager");
            object made = null;
            ModalDialogs.Answer(() => made = Activator.CreateInstance(manager, Outlook.ActiveExplorer(), Session, Elm, Content, Mails, rdoContacts, Contacts, Cem,
                new ConversationMessageManager(Mails, Cem, Conversations)), Unexpected);
            Manager = made;
            Panel = Get<UserControl>(Manager, "ConversationPanelContainer");
        }

        public string Store { get { return Box.Mailbox.StoreID; } }

        /// <summary>The mail analysed as the analysis service does (018's Analyze over the working databases); returns it.</summary>
        public string Analysed(string entryID)
        {
            (analyze ?? (analyze = new EvveNex.AnalyzeService.Analyze(false))).OnlyOneAnalyzeEmail(entryID, Store);
            return entryID;
        }
        private EvveNex.AnalyzeService.Analyze analyze;

        /// <summary>Writes folder/name.eml, days old; refs are the names of the mails it answers. Returns its EntryID.</summary>
        public string Mail(string folder, string name, string from, string to, string cc, string subject, string refs, string html, int days, params string[] files)
        {
            var message = new MimeMessage { Subject = subject, Date = DateTimeOffset.Now.AddDays(-days), MessageId = name + "@mail.example" };
            message.From.Add(MailboxAddress.Parse(from));
            message.To.Add(MailboxAddress.Parse(to));
            if (cc != null) message.Cc.Add(MailboxAddress.Parse(cc));
            foreach (string id in (refs ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) message.References.Add(id + "@mail.example");
            if (refs != null) message.InReplyTo = message.References.Last();
            if (folder == "Sent Items") message.Headers.Add("Status", "R");
            var body = new BodyBuilder { HtmlBody = "<html><body>" + html + "</body></html>" };
            foreach (string file in files) body.Attachments.Add(file, Encoding.UTF8.GetBytes("content of " + file));
            message.Body = body.ToMessageBody();
            Directory.CreateDirectory(Path.Combine(Box.Dir, folder));
            message.WriteTo(Path.Combine(Box.Dir, folder, name + ".eml"));
            return MailboxStore.Mailbox.Hex(folder + "/" + name + ".eml");
        }

        /// <summary>The panel shows this mail, as on Outlook's selection change.</summary>
        public void Show(string entryID) => Run(() => Call(Manager, "ShowMail", entryID, Store));

        /// <summary>Runs an action of the user's; each modal window it opens goes to answer (else it is unexpected).</summary>
        public void Run(Action action, Action<Form> answer = null) => ModalDialogs.Answer(() => { action(); Pump(); }, answer ?? Unexpected);

        public void Unexpected(Form f)
        {
            unexpected.Add(f.Text + ": " + (ModalDialogs.MessageText(f) ?? string.Join(" / ", f.Controls.Cast<Control>().Select(c => c.Text))));
            f.Close();
        }

        /// <summary>Answers a message box (its text is kept in texts) with Yes, OK or Enter.</summary>
        public static Action<Form> Say(List<string> texts) => f => { texts.Add(ModalDialogs.MessageText(f)); f.DialogResult = DialogResult.Yes; f.Close(); };

        /// <summary>Answers the folder picker (Redemption's PickFolder) with this folder of the mailbox.</summary>
        public static Action<Form> Pick(string folder) => f =>
        {
            TreeView tree = f.Controls.OfType<TreeView>().Single();
            tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == folder);
            f.DialogResult = DialogResult.OK;
        };

        /// <summary>Lets the message loop run (background loads of the windows end in it).</summary>
        public static void Pump(int ms = 300)
        {
            for (int i = 0; i < ms / 20; i++) { Application.DoEvents(); Thread.Sleep(20); }
        }

        /// <summary>Lets the message loop run until the condition holds (background loads end in the loop).</summary>
        public static void Until(Func<bool> done)
        {
            for (int i = 0; i < 500 && !done(); i++) { Application.DoEvents(); Thread.Sleep(20); }
            Assert.True(done());
            Pump(100);
        }

        /// <summary>The panel's own managers and business objects, by their field names (the windows it opens get them).</summary>
        public object[] PanelFields(params string[] names) => names.Select(n => Get<object>(Panel, n)).ToArray();

        /// <summary>The controls of this type in the control, at any depth.</summary>
        public static IEnumerable<T> All<T>(Control c) => c.Controls.Cast<Control>().SelectMany(x => (x is T ? new[] { (T)(object)x } : new T[0]).Concat(All<T>(x)));

        public static Form Window(string title) => Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Text.StartsWith(title));

        public static T Get<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
                FieldInfo f = t.GetField(name, all);
                if (f != null) return (T)f.GetValue(o);
                PropertyInfo p = t.GetProperty(name, all);
                if (p != null) return (T)p.GetValue(o);
            }
            throw new MissingMemberException(o.GetType().Name, name);
        }

        /// <summary>Calls a method of the object (a handler as its control calls it).</summary>
        public static object Call(object o, string name, params object[] args) =>
            o.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Single(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(o, args);

        public string[] Subjects(string folder) => Box.Mailbox.GetFolder(folder).Items.Select(m => m.Subject).OrderBy(s => s).ToArray();

        public void Dispose()
        {
            Call(Manager, "Dispose");
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) { f.Close(); f.Dispose(); }
            Outlook.Quit();
            Elm.CloseDB();
            Content.CloseDB();
            SQLiteConnection.ClearAllPools();
            RegisterUtils.SetWorkingFolder(oldWorking);
            RegisterUtils.SetFirstRunStatus(oldFirstRun);
            Box.Dispose();
            Assert.Empty(unexpected);
            Assert.Empty(Log.GetEvents().Select(e => e.RenderedMessage + " " + e.ExceptionObject));
        }
    }
}
