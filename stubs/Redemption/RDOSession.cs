// Stand-in for Interop.Redemption: the session (interface with its coclass RDOSessionClass, so that
// "new RDOSession()" works as with the real one), its one store, folders, item collections and the
// MAPI table queries; all over the mailbox folder (stubs/MailboxStore).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using MailboxStore;

namespace Redemption
{
    /// <summary>
    /// Maps the Redemption session, store, folder, item and table calls onto the local mailbox
    /// folder classes. RDOSessionClass holds the opened Mailbox, and every store, folder and item
    /// wrapper keeps the session and reaches the mailbox through it, so calls made before Logon or
    /// after Logoff throw a COMException. A new wrapper is made on each property read. Only
    /// RDOItems keeps state of its own: its Find/GetNext position and its event hooks.
    /// </summary>
    public delegate void IRDOItemsEvents_ItemAddEventHandler(RDOMail Item);
    public delegate void IRDOItemsEvents_ItemChangeEventHandler(RDOMail Item);
    public delegate void IRDOItemsEvents_ItemRemoveEventHandler(object InstanceKey);

    public interface IRDOSession
    {
        bool LoggedOn { get; }
        object MAPIOBJECT { get; set; }
        RDOStores Stores { get; }
        RDOAccounts Accounts { get; }
        rdoExchangeConnectionMode ExchangeConnectionMode { get; }
        void Logon(object ProfileName = null, object Password = null, object ShowDialog = null, object NewSession = null, object ParentWindowHandle = null, object NoMailbox = null);
        void Logoff();
        RDOFolder GetDefaultFolder(rdoDefaultFolders FolderType);
        RDOMail GetMessageFromID(string EntryID, object EntryIDStore = null, object Flags = null);
        RDOFolder GetFolderFromID(string EntryID, object EntryIDStore = null, object Flags = null);
        RDOStore GetStoreFromID(string EntryID, object Flags = null);
        RDOFolder PickFolder(object ParentWnd = null, object Caption = null, object DefaultFolder = null, object Flags = null, object ItemType = null);
    }

    [ComImport, Guid("29AB7A12-B531-450E-8F7A-EA94C2F3C05F"), CoClass(typeof(RDOSessionClass))]
    public interface RDOSession : IRDOSession { }

    /// <summary>A MAPI session whose one store is the mailbox folder; Logon opens it.</summary>
    public class RDOSessionClass : RDOSession
    {
        Mailbox mailbox;

        internal Mailbox Mailbox => mailbox ?? throw new COMException("MAPI_E_NOT_INITIALIZED: call Logon first");
        public bool LoggedOn => mailbox != null;
        public RDOStores Stores => new RDOStores(this);
        public RDOAccounts Accounts => new RDOAccounts(Mailbox);
        /// <summary>
        /// This is always olNoExchange here, whereas Redemption reports the profile's actual
        /// connection mode.
        /// </summary>
        public rdoExchangeConnectionMode ExchangeConnectionMode => rdoExchangeConnectionMode.olNoExchange;

        /// <summary>
        /// Every argument is ignored, so no profile is chosen and no dialog is shown; Redemption
        /// logs on to the named or default profile.
        /// </summary>
        public void Logon(object ProfileName = null, object Password = null, object ShowDialog = null, object NewSession = null, object ParentWindowHandle = null, object NoMailbox = null) =>
            mailbox = Mailbox.Open();

        public void Logoff() => mailbox = null;

        /// <summary>Set to Outlook's NameSpace.MAPIOBJECT: the session then works on Outlook's mailbox (logged on).</summary>
        public object MAPIOBJECT { get => mailbox; set => mailbox = (Mailbox)value; }

        public RDOFolder GetDefaultFolder(rdoDefaultFolders FolderType) => new RDOFolder(this, Mailbox.GetDefaultFolder((int)FolderType));
        public RDOMail GetMessageFromID(string EntryID, object EntryIDStore = null, object Flags = null) => RDOMail.Wrap(this, Mailbox.ItemFromID(EntryID, EntryIDStore as string));
        public RDOFolder GetFolderFromID(string EntryID, object EntryIDStore = null, object Flags = null) => new RDOFolder(this, Mailbox.FolderFromID(EntryID, EntryIDStore as string));

        public RDOStore GetStoreFromID(string EntryID, object Flags = null)
        {
            if (EntryID != Mailbox.StoreID) throw new COMException(Mailbox.NotFound);
            return new RDOStore(this);
        }

        /// <summary>Lets the user choose a folder; null when cancelled.</summary>
        public RDOFolder PickFolder(object ParentWnd = null, object Caption = null, object DefaultFolder = null, object Flags = null, object ItemType = null)
        {
            MailFolder f = Views.PickFolder(Mailbox, Caption as string);
            return f == null ? null : new RDOFolder(this, f);
        }
    }

    public class RDOStores : IEnumerable
    {
        readonly RDOSessionClass session;

        internal RDOStores(RDOSessionClass session) { this.session = session; }

        /// <summary>
        /// The count is fixed at one store, where Redemption lists every store in the profile.
        /// </summary>
        public int Count => 1;
        public RDOStore DefaultStore => new RDOStore(session);
        public RDOStore this[object Index] => Index is int i && i != 1 ? throw new COMException(Mailbox.NotFound) : DefaultStore;
        public IEnumerator GetEnumerator() => new[] { DefaultStore }.GetEnumerator();
    }

    /// <summary>The mailbox folder, a local (PST-like) store.</summary>
    public class RDOStore
    {
        readonly RDOSessionClass session;

        internal RDOStore(RDOSessionClass session) { this.session = session; }

        public string EntryID => session.Mailbox.StoreID;
        public string Name => session.Mailbox.Name;
        /// <summary>
        /// This is always a Unicode PST and always the default store, whatever the mailbox;
        /// Redemption reports the store's real kind and default flag.
        /// </summary>
        public TxStoreKind StoreKind => TxStoreKind.skPstUnicode;
        public bool Default => true;
        public RDOFolder IPMRootFolder => new RDOFolder(session, session.Mailbox.RootFolder);
        public RDOFolder RootFolder => IPMRootFolder;
        public RDOAccount StoreAccount => new RDOAccount(Name);
        public RDOFolder GetDefaultFolder(rdoDefaultFolders FolderType) => session.GetDefaultFolder(FolderType);
    }

    public class RDOAccount
    {
        internal RDOAccount(string name) { Name = name; }

        public string Name { get; }
        /// <summary>
        /// This is always atPOP3 here, while Redemption returns each account's real type.
        /// </summary>
        public rdoAccountType AccountType => rdoAccountType.atPOP3;
    }

    /// <summary>The profile's mail accounts: one POP3 account per line "Name &lt;address&gt;" of accounts.txt in the mailbox.</summary>
    public class RDOAccounts : IEnumerable
    {
        readonly List<RDOAccount> accounts = new List<RDOAccount>();

        internal RDOAccounts(Mailbox mailbox)
        {
            string file = System.IO.Path.Combine(mailbox.Root, "accounts.txt");
            if (!System.IO.File.Exists(file)) return;
            foreach (string line in System.IO.File.ReadAllLines(file).Where(l => l.Trim().Length > 0))
            {
                Match m = Regex.Match(line, @"^\s*(.*?)\s*<(.+)>\s*$");
                accounts.Add(m.Success ? new RDOPOP3Account(m.Groups[1].Value, m.Groups[2].Value) : new RDOPOP3Account(line.Trim(), line.Trim()));
            }
        }

        public int Count => accounts.Count;
        public IEnumerator GetEnumerator() => accounts.GetEnumerator();
    }

    public class RDOPOP3Account : RDOAccount
    {
        internal RDOPOP3Account(string name, string address) : base(name) { SMTPAddress = address; }

        public string SMTPAddress { get; }
    }

    public class RDOFolder
    {
        internal readonly RDOSessionClass session;
        internal readonly MailFolder folder;

        internal RDOFolder(RDOSessionClass session, MailFolder folder) { this.session = session; this.folder = folder; }

        public string EntryID => folder.EntryID;
        public string Name => folder.Name;
        public string StoreID => folder.Mailbox.StoreID;
        public RDOStore Store => new RDOStore(session);
        public string FolderPath => folder.FullFolderPath;
        /// <summary>The parent folder; null above the top of the store.</summary>
        public object Parent => folder.Parent == null ? null : new RDOFolder(session, folder.Parent);
        public int DefaultItemType => folder.DefaultItemType;
        public rdoFolderKind FolderKind => folder.Rel.Length == 0 ? rdoFolderKind.fkRoot : rdoFolderKind.fkGeneric;
        public int UnreadCount => folder.Items.Count(m => m.UnRead);
        public RDOItems Items => new RDOItems(session, folder);
        public RDOFolders Folders => new RDOFolders(session, folder);

        public void Delete() => folder.Delete();
    }

    public class RDOFolders : IEnumerable
    {
        readonly RDOSessionClass session;
        readonly MailFolder parent;

        internal RDOFolders(RDOSessionClass session, MailFolder parent) { this.session = session; this.parent = parent; }

        public int Count => parent.Folders.Count;

        /// <summary>By 1-based index or by name.</summary>
        public RDOFolder this[object Index]
        {
            get
            {
                MailFolder f = Index is int i ? parent.Folders[i - 1] : parent.Folders.FirstOrDefault(x => x.Name == Convert.ToString(Index));
                if (f == null) throw new COMException(Mailbox.NotFound);
                return new RDOFolder(session, f);
            }
        }

        public RDOFolder Add(string Name, object FolderType = null) => new RDOFolder(session, parent.AddFolder(Name));
        public IEnumerator GetEnumerator() => parent.Folders.Select(f => new RDOFolder(session, f)).ToList().GetEnumerator();
    }

    /// <summary>The items of a folder, read from the folder each time; 1-based.</summary>
    public class RDOItems : IEnumerable
    {
        readonly RDOSessionClass session;
        readonly MailFolder folder;
        int position;
        string findFilter;
        IRDOItemsEvents_ItemAddEventHandler itemAdd;
        IRDOItemsEvents_ItemChangeEventHandler itemChange;
        IRDOItemsEvents_ItemRemoveEventHandler itemRemove;
        bool hooked;

        internal RDOItems(RDOSessionClass session, MailFolder folder) { this.session = session; this.folder = folder; }

        public int Count => folder.Items.Count;
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public RDOMail this[object Index] => Item(Index);
        public RDOMail Item(object Index) => RDOMail.Wrap(session, folder.Items[Convert.ToInt32(Index) - 1]);
        public MAPITable MAPITable => new MAPITable(this, folder);

        /// <summary>A new unsaved item: a mail, or a contact for olContactItem / "IPM.Contact".</summary>
        public RDOMail Add(object Type = null)
        {
            bool contact = Type is string s ? s.StartsWith("IPM.Contact") : Type == null ? folder.DefaultItemType == 2 : Convert.ToInt32(Type) == 2;
            return RDOMail.Wrap(session, folder.NewItem(contact ? "IPM.Contact" : Type as string ?? "IPM.Note"));
        }

        public RDOMail Find(string Filter) { findFilter = Filter; position = 0; return FindNext(); }

        public RDOMail FindNext()
        {
            var list = folder.Items;
            while (position < list.Count)
                if (MailFolder.Matches(list[position++], findFilter)) return RDOMail.Wrap(session, list[position - 1]);
            return null;
        }

        public RDOMail GetFirst() { position = 0; return GetNext(); }
        public RDOMail GetNext() { var l = folder.Items; return position < l.Count ? RDOMail.Wrap(session, l[position++]) : null; }
        public RDOMail GetLast() { var l = folder.Items; position = l.Count; return l.Count > 0 ? RDOMail.Wrap(session, l[l.Count - 1]) : null; }
        public void Remove(int Index) => folder.Items[Index - 1].Delete(true);
        public IEnumerator GetEnumerator() => folder.Items.Select(m => RDOMail.Wrap(session, m)).ToList().GetEnumerator();

        // The events follow what this process does to the folder's files.
        void Hook()
        {
            if (hooked) return;
            hooked = true;
            Mailbox.ItemAdded += (f, m) => { if (f.Same(folder)) itemAdd?.Invoke(RDOMail.Wrap(session, m)); };
            Mailbox.ItemChanged += (f, m) => { if (f.Same(folder)) itemChange?.Invoke(RDOMail.Wrap(session, m)); };
            // This passes null where Redemption passes the removed item's instance key.
            Mailbox.ItemRemoved += f => { if (f.Same(folder)) itemRemove?.Invoke(null); };
        }

        public event IRDOItemsEvents_ItemAddEventHandler ItemAdd { add { Hook(); itemAdd += value; } remove => itemAdd -= value; }
        public event IRDOItemsEvents_ItemChangeEventHandler ItemChange { add { Hook(); itemChange += value; } remove => itemChange -= value; }
        public event IRDOItemsEvents_ItemRemoveEventHandler ItemRemove { add { Hook(); itemRemove += value; } remove => itemRemove -= value; }
    }

    /// <summary>A folder's contents table; ExecSQL runs "SELECT [TOP n] columns FROM Folder [WHERE ...] [ORDER BY column [ASC|DESC]]".</summary>
    public class MAPITable
    {
        readonly MailFolder folder;

        internal MAPITable(RDOItems items, MailFolder folder) { this.folder = folder; }

        public object ExecSQL(string SQL)
        {
            Match m = Regex.Match(SQL, @"^\s*select\s+(?:top\s+(\d+)\s+)?(.+?)\s+from\s+folder\s*(?:where\s+(.+?))?\s*(?:order\s+by\s+(\w+)(?:\s+(asc|desc))?)?\s*$",
                RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!m.Success) throw new COMException("Cannot parse SQL: " + SQL);
            string[] columns = m.Groups[2].Value.Split(',').Select(c => c.Trim()).ToArray();
            IEnumerable<StoredMail> rows = folder.Items;
            if (m.Groups[3].Success) rows = rows.Where(x => MailFolder.Matches(x, Regex.Replace(m.Groups[3].Value, @"\b(\w+)\s*(=|<>)", "[$1] $2")));
            if (m.Groups[4].Success)
                rows = m.Groups[5].Value.ToLowerInvariant() == "desc" ? rows.OrderByDescending(x => x.GetProperty(m.Groups[4].Value)) : rows.OrderBy(x => x.GetProperty(m.Groups[4].Value));
            if (m.Groups[1].Success) rows = rows.Take(int.Parse(m.Groups[1].Value));
            return new ADODB.Recordset(columns, rows.Select(x => columns.Select(x.GetProperty).ToArray()).ToList());
        }
    }
}
