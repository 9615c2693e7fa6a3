// Stand-in for the Outlook primary interop assembly: the Application (interface with its coclass
// ApplicationClass, so that "new Application()" works as with the real one), its explorers and
// inspectors (windows) and their events. The session is the mailbox folder (stubs/MailboxStore).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MailboxStore;

namespace Microsoft.Office.Interop.Outlook
{
    public delegate void ApplicationEvents_11_ItemSendEventHandler(object Item, ref bool Cancel);
    public delegate void ApplicationEvents_11_NewMailEventHandler();
    public delegate void ApplicationEvents_11_NewMailExEventHandler(string EntryIDCollection);
    public delegate void ApplicationEvents_11_StartupEventHandler();
    public delegate void ApplicationEvents_11_QuitEventHandler();
    public delegate void ExplorerEvents_10_SelectionChangeEventHandler();
    public delegate void ExplorerEvents_10_FolderSwitchEventHandler();
    public delegate void ExplorerEvents_10_CloseEventHandler();
    public delegate void ExplorerEvents_CloseEventHandler();
    public delegate void InspectorEvents_10_CloseEventHandler();
    public delegate void InspectorEvents_CloseEventHandler();
    public delegate void InspectorsEvents_NewInspectorEventHandler(Inspector Inspector);
    public delegate void ExplorersEvents_NewExplorerEventHandler(Explorer Explorer);

    public interface _Application
    {
        Application Application { get; }
        NameSpace Session { get; }
        string Name { get; }
        string Version { get; }
        Explorers Explorers { get; }
        Inspectors Inspectors { get; }
        NameSpace GetNamespace(string Type);
        object CreateItem(OlItemType ItemType);
        Explorer ActiveExplorer();
        Inspector ActiveInspector();
        void Quit();
    }

    public interface ApplicationEvents_11_Event
    {
        event ApplicationEvents_11_ItemSendEventHandler ItemSend;
        event ApplicationEvents_11_NewMailEventHandler NewMail;
        event ApplicationEvents_11_NewMailExEventHandler NewMailEx;
        event ApplicationEvents_11_StartupEventHandler Startup;
        event ApplicationEvents_11_QuitEventHandler Quit;
    }

    [ComImport, Guid("00063001-0000-0000-C000-000000000046"), CoClass(typeof(ApplicationClass))]
    public interface Application : _Application, ApplicationEvents_11_Event { }

    /// <summary>
    /// Outlook over the mailbox folder. The version is OUTLOOK_VERSION, default 12 (Outlook 2007).
    /// Outlook runs once: an Application made while one runs on the same mailbox (not quit) is that
    /// Outlook, with its session and its windows (the explorer's selection, the open mails).
    /// </summary>
    public class ApplicationClass : Application
    {
        static ApplicationClass running;
        readonly NameSpace session;
        ApplicationEvents_11_QuitEventHandler quit;

        public ApplicationClass()
        {
            Mailbox = MailboxStore.Mailbox.Open();
            if (running != null && running.Mailbox.Root == Mailbox.Root)
            {
                session = running.session;
                Inspectors = running.Inspectors;
                Explorers = running.Explorers;
                return;
            }
            running = this;
            session = new NameSpace(this);
            Inspectors = new Inspectors(this);
            Explorers = new Explorers(this);
            Explorers.Add(session.GetDefaultFolder(OlDefaultFolders.olFolderInbox));
            MailboxStore.Mailbox.ItemAdded += (folder, mail) =>
            {
                if (folder.Same(Mailbox.GetDefaultFolder(6)) && mail.Sent)
                {
                    NewMail?.Invoke();
                    NewMailEx?.Invoke(mail.EntryID);
                }
            };
        }

        internal Mailbox Mailbox { get; }
        public Application Application => this;
        public NameSpace Session => session;
        public string Name => "Outlook";
        /// <summary>
        /// Outlook reports the version of the installed program; this stub reads the
        /// OUTLOOK_VERSION environment variable and falls back to a fixed "12.0.0.6680" when it is
        /// unset.
        /// </summary>
        public string Version => Environment.GetEnvironmentVariable("OUTLOOK_VERSION") ?? "12.0.0.6680";
        public Explorers Explorers { get; }
        public Inspectors Inspectors { get; }

        public event ApplicationEvents_11_ItemSendEventHandler ItemSend;
        public event ApplicationEvents_11_NewMailEventHandler NewMail;
        public event ApplicationEvents_11_NewMailExEventHandler NewMailEx;
        public event ApplicationEvents_11_StartupEventHandler Startup;
        public event ApplicationEvents_11_QuitEventHandler ApplicationEvents_11_Event_Quit { add => quit += value; remove => quit -= value; }
        event ApplicationEvents_11_QuitEventHandler ApplicationEvents_11_Event.Quit { add => quit += value; remove => quit -= value; }

        /// <summary>
        /// The Type argument is ignored and the one shared session is always returned, whereas
        /// Outlook supports only "MAPI" as a name space type.
        /// </summary>
        public NameSpace GetNamespace(string Type) => session;

        /// <summary>
        /// Only olContactItem gives a contact, made in the Contacts folder; every other item type,
        /// appointments and tasks included, gives a mail made in Drafts, unlike Outlook, which
        /// returns an item of the requested type.
        /// </summary>
        public object CreateItem(OlItemType ItemType) =>
            OutlookItem.Wrap(this, Mailbox.GetDefaultFolder(ItemType == OlItemType.olContactItem ? 10 : 16)
                .NewItem(ItemType == OlItemType.olContactItem ? "IPM.Contact" : "IPM.Note"));

        /// <summary>
        /// The active explorer here is simply the one added last (Count used as the 1-based index),
        /// not the window that has focus as in Outlook; ActiveInspector below works the same way.
        /// </summary>
        public Explorer ActiveExplorer() => Explorers.Count > 0 ? Explorers[Explorers.Count] : null;
        public Inspector ActiveInspector() => Inspectors.Count > 0 ? Inspectors[Inspectors.Count] : null;

        /// <summary>Closes every window and raises Quit.</summary>
        public void Quit()
        {
            foreach (_Inspector i in Inspectors.Cast<_Inspector>().ToList()) i.Close(OlInspectorClose.olDiscard);
            foreach (_Explorer e in Explorers.Cast<_Explorer>().ToList()) e.Close();
            running = null;
            quit?.Invoke();
        }

        /// <summary>What the host does once it has started: raises Startup.</summary>
        public void RaiseStartup() => Startup?.Invoke();

        internal bool OnItemSend(object item)
        {
            bool cancel = false;
            ItemSend?.Invoke(item, ref cancel);
            return !cancel;
        }
    }

    public interface _Explorer
    {
        Application Application { get; }
        NameSpace Session { get; }
        MAPIFolder CurrentFolder { get; set; }
        Selection Selection { get; }
        Microsoft.Office.Core.CommandBars CommandBars { get; }
        string Caption { get; }
        void Activate();
        void Close();
        void Display();
        void AddToSelection(object Item);
        void RemoveFromSelection(object Item);
        void ClearSelection();
    }

    public interface ExplorerEvents_10_Event
    {
        event ExplorerEvents_10_SelectionChangeEventHandler SelectionChange;
        event ExplorerEvents_10_FolderSwitchEventHandler FolderSwitch;
        event ExplorerEvents_10_CloseEventHandler Close;
    }

    public interface Explorer : _Explorer, ExplorerEvents_10_Event { }

    /// <summary>The main window: a current folder and the items selected in it.</summary>
    public class ExplorerClass : Explorer
    {
        readonly ApplicationClass app;
        readonly List<object> selection = new List<object>();
        MAPIFolder folder;
        ExplorerEvents_10_CloseEventHandler close10;

        internal ExplorerClass(ApplicationClass app, MAPIFolder folder)
        {
            this.app = app;
            this.folder = folder;
            CommandBars = new Microsoft.Office.Core.CommandBars();
            // As in Outlook, a mail deleted or moved out of the folder leaves the selection.
            Mailbox.ItemRemoved += f => selection.RemoveAll(o => o is OutlookItem i && (i.Stored.FilePath == null || !File.Exists(i.Stored.FilePath) || !i.Stored.Folder.Same(this.folder.folder)));
        }

        public Application Application => app;
        public NameSpace Session => app.Session;
        public Microsoft.Office.Core.CommandBars CommandBars { get; }
        public string Caption => folder.Name + " - Microsoft Outlook";
        public Selection Selection => new Selection(app, selection);

        public MAPIFolder CurrentFolder
        {
            get => folder;
            set { folder = value; selection.Clear(); FolderSwitch?.Invoke(); SelectionChange?.Invoke(); }
        }

        public event ExplorerEvents_10_SelectionChangeEventHandler SelectionChange;
        public event ExplorerEvents_10_FolderSwitchEventHandler FolderSwitch;
        public event ExplorerEvents_10_CloseEventHandler ExplorerEvents_10_Event_Close { add => close10 += value; remove => close10 -= value; }
        public event ExplorerEvents_CloseEventHandler ExplorerEvents_Event_Close;
        event ExplorerEvents_10_CloseEventHandler ExplorerEvents_10_Event.Close { add => close10 += value; remove => close10 -= value; }

        /// <summary>
        /// Both bodies are empty in this stub: unlike Outlook, which brings the explorer window to
        /// the front or shows it, nothing is displayed and no event is raised.
        /// </summary>
        public void Activate() { }
        public void Display() { }

        public void Close()
        {
            app.Explorers.Remove(this);
            ExplorerEvents_Event_Close?.Invoke();
            close10?.Invoke();
        }

        public void AddToSelection(object Item) { selection.Add(Item); SelectionChange?.Invoke(); }
        public void RemoveFromSelection(object Item)
        {
            selection.RemoveAll(o => (o as OutlookItem)?.EntryID == (Item as OutlookItem)?.EntryID);
            SelectionChange?.Invoke();
        }
        public void ClearSelection() { selection.Clear(); SelectionChange?.Invoke(); }
        /// <summary>The user's click in the message list (for the host stand-in): the item alone is selected, one SelectionChange.</summary>
        public void Click(object Item) { selection.Clear(); AddToSelection(Item); }
    }

    public interface _Inspector
    {
        Application Application { get; }
        NameSpace Session { get; }
        object CurrentItem { get; }
        Microsoft.Office.Core.CommandBars CommandBars { get; }
        string Caption { get; }
        void Activate();
        void Close(OlInspectorClose SaveMode);
        void Display(object Modal);
    }

    public interface InspectorEvents_10_Event
    {
        event InspectorEvents_10_CloseEventHandler Close;
    }

    public interface Inspector : _Inspector, InspectorEvents_10_Event { }

    /// <summary>The window of one item; Display shows it as a plain form.</summary>
    public class InspectorClass : Inspector
    {
        readonly ApplicationClass app;
        readonly OutlookItem item;
        Form form;
        InspectorEvents_10_CloseEventHandler close10;

        internal InspectorClass(ApplicationClass app, OutlookItem item)
        {
            this.app = app;
            this.item = item;
            CommandBars = new Microsoft.Office.Core.CommandBars();
        }

        public Application Application => app;
        public NameSpace Session => app.Session;
        public object CurrentItem => item;
        public Microsoft.Office.Core.CommandBars CommandBars { get; }
        public string Caption => item.Subject + " - Message";

        public event InspectorEvents_10_CloseEventHandler InspectorEvents_10_Event_Close { add => close10 += value; remove => close10 -= value; }
        public event InspectorEvents_CloseEventHandler InspectorEvents_Event_Close;
        event InspectorEvents_10_CloseEventHandler InspectorEvents_10_Event.Close { add => close10 += value; remove => close10 -= value; }

        public void Display(object Modal = null)
        {
            if (form == null)
            {
                form = Views.MailForm(item.Stored);
                form.FormClosed += (s, e) => { form = null; Closed(); };
            }
            if (Modal is bool modal && modal) form.ShowDialog(); else { form.Show(); form.Activate(); }
        }

        public void Activate()
        {
            if (form == null) Display(false); else form.Activate();
        }

        public void Close(OlInspectorClose SaveMode)
        {
            if (SaveMode == OlInspectorClose.olSave) item.Save();
            if (form != null) form.Close(); else Closed();
        }

        void Closed()
        {
            if (!app.Inspectors.Remove(this)) return;
            InspectorEvents_Event_Close?.Invoke();
            close10?.Invoke();
        }
    }

    public class Inspectors : IEnumerable
    {
        readonly ApplicationClass app;
        readonly List<Inspector> list = new List<Inspector>();

        internal Inspectors(ApplicationClass app) { this.app = app; }

        public Application Application => app;
        public int Count => list.Count;
        public Inspector this[object Index] => list[Convert.ToInt32(Index) - 1];
        public event InspectorsEvents_NewInspectorEventHandler NewInspector;

        /// <summary>Opens a window for the item (an item has one window at a time) and raises NewInspector.</summary>
        public Inspector Add(object Item)
        {
            var item = (OutlookItem)Item;
            Inspector found = list.FirstOrDefault(i => i.CurrentItem == Item || (item.EntryID.Length > 0 && ((OutlookItem)i.CurrentItem).EntryID == item.EntryID));
            if (found != null) return found;
            var inspector = new InspectorClass(app, item);
            list.Add(inspector);
            NewInspector?.Invoke(inspector);
            return inspector;
        }

        internal bool Remove(Inspector i) => list.Remove(i);
        public IEnumerator GetEnumerator() => list.ToList().GetEnumerator();
    }

    public class Explorers : IEnumerable
    {
        readonly ApplicationClass app;
        readonly List<Explorer> list = new List<Explorer>();

        internal Explorers(ApplicationClass app) { this.app = app; }

        public Application Application => app;
        public int Count => list.Count;
        public Explorer this[object Index] => list[Convert.ToInt32(Index) - 1];
        public event ExplorersEvents_NewExplorerEventHandler NewExplorer;

        public Explorer Add(object Folder, object DisplayMode = null)
        {
            // The DisplayMode argument is ignored, whereas Outlook uses it to choose how the new
            // explorer window is shown.
            var e = new ExplorerClass(app, (MAPIFolder)Folder);
            list.Add(e);
            NewExplorer?.Invoke(e);
            return e;
        }

        internal void Remove(Explorer e) => list.Remove(e);
        public IEnumerator GetEnumerator() => list.ToList().GetEnumerator();
    }

    /// <summary>The items selected in an explorer, 1-based.</summary>
    public class Selection : IEnumerable
    {
        readonly List<object> items;

        internal Selection(ApplicationClass app, List<object> items) { Application = app; this.items = items.ToList(); }

        public Application Application { get; }
        public int Count => items.Count;
        public object this[object Index] => items[Convert.ToInt32(Index) - 1];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }
}
