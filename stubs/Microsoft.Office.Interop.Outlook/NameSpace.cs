// Stand-in for the Outlook primary interop assembly: the MAPI namespace (the session), folders,
// item collections with their ItemAdd/ItemChange/ItemRemove events, and the master category list;
// all over the mailbox folder (stubs/MailboxStore).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using MailboxStore;

namespace Microsoft.Office.Interop.Outlook
{
    public delegate void ItemsEvents_ItemAddEventHandler(object Item);
    public delegate void ItemsEvents_ItemChangeEventHandler(object Item);
    public delegate void ItemsEvents_ItemRemoveEventHandler();

    public class NameSpace
    {
        readonly ApplicationClass app;

        internal NameSpace(ApplicationClass app) { this.app = app; }

        public Application Application => app;
        public NameSpace Session => this;
        public object Parent => app;
        public string Type => "MAPI";
        public string CurrentProfileName => app.Mailbox.Name;
        /// <summary>The session's MAPI object, which Redemption's RDOSession.MAPIOBJECT takes over: here the mailbox.</summary>
        public object MAPIOBJECT => app.Mailbox;
        public Folders Folders => new Folders(app, null, new List<MailFolder> { app.Mailbox.RootFolder });
        public Categories Categories => new Categories(app);

        /// <summary>
        /// Logon and Logoff do nothing in this stub, and every argument is ignored. Outlook's Logon
        /// opens the given or default MAPI profile, while this session is bound to the mailbox from
        /// the start.
        /// </summary>
        public void Logon(object Profile = null, object Password = null, object ShowDialog = null, object NewSession = null) { }
        public void Logoff() { }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType) => new Folder(app, app.Mailbox.GetDefaultFolder((int)FolderType));
        public MAPIFolder GetFolderFromID(string EntryIDFolder, object EntryIDStore = null) => new Folder(app, app.Mailbox.FolderFromID(EntryIDFolder, EntryIDStore as string));
        public object GetItemFromID(string EntryIDItem, object EntryIDStore = null) => OutlookItem.Wrap(app, app.Mailbox.ItemFromID(EntryIDItem, EntryIDStore as string));

        /// <summary>Lets the user choose a folder; null when cancelled.</summary>
        public MAPIFolder PickFolder()
        {
            MailFolder f = Views.PickFolder(app.Mailbox, null);
            return f == null ? null : new Folder(app, f);
        }
    }

    public class MAPIFolder
    {
        internal readonly ApplicationClass app;
        internal readonly MailFolder folder;

        internal MAPIFolder(ApplicationClass app, MailFolder folder) { this.app = app; this.folder = folder; }

        public Application Application => app;
        public NameSpace Session => app.Session;
        /// <summary>The parent folder; the namespace for the top of the store.</summary>
        public object Parent => folder.Parent == null ? (object)app.Session : new Folder(app, folder.Parent);
        public string Name => folder.Name;
        public string EntryID => folder.EntryID;
        public string StoreID => folder.Mailbox.StoreID;
        public string FolderPath => folder.FullFolderPath;
        public string FullFolderPath => folder.FullFolderPath;
        public OlItemType DefaultItemType => (OlItemType)folder.DefaultItemType;
        /// <summary>
        /// Only "IPM.Contact" or "IPM.Note" can come back here, so a calendar or tasks folder also
        /// answers "IPM.Note". Outlook gives "IPM.Appointment" or "IPM.Task" for those folders.
        /// </summary>
        public string DefaultMessageClass => folder.DefaultItemType == 2 ? "IPM.Contact" : "IPM.Note";
        public Items Items => new Items(app, folder);
        public Folders Folders => new Folders(app, folder, folder.Folders);
        public int UnReadItemCount => folder.Items.Count(m => m.UnRead);

        public void Delete() => folder.Delete();
        public void Display() => app.Explorers.Add(this);
    }

    /// <summary>Outlook 2007's name for a folder; every folder of the stand-in is one.</summary>
    public class Folder : MAPIFolder
    {
        internal Folder(ApplicationClass app, MailFolder folder) : base(app, folder) { }
    }

    public class Folders : IEnumerable
    {
        readonly ApplicationClass app;
        readonly MailFolder parent;
        readonly List<MailFolder> list;

        internal Folders(ApplicationClass app, MailFolder parent, List<MailFolder> list) { this.app = app; this.parent = parent; this.list = list; }

        public Application Application => app;
        public int Count => list.Count;

        /// <summary>By 1-based index or by name.</summary>
        public MAPIFolder this[object Index]
        {
            get
            {
                MailFolder f = Index is int i ? list[i - 1] : list.FirstOrDefault(x => x.Name == Convert.ToString(Index));
                if (f == null) throw new COMException(Mailbox.NotFound);
                return new Folder(app, f);
            }
        }

        public MAPIFolder Add(string Name, object Type = null)
        {
            // The Type argument is ignored in this stub, so the new folder always takes the
            // mailbox's default kind. Outlook makes a calendar, contacts or tasks folder when Type
            // names one.
            MailFolder f = (parent ?? app.Mailbox.RootFolder).AddFolder(Name);
            list.Add(f);
            return new Folder(app, f);
        }

        public void Remove(int Index) { list[Index - 1].Delete(); list.RemoveAt(Index - 1); }
        public IEnumerator GetEnumerator() => list.Select(f => (MAPIFolder)new Folder(app, f)).ToList().GetEnumerator();
    }

    /// <summary>The items of a folder, read from the folder each time; 1-based.</summary>
    public class Items : IEnumerable
    {
        readonly ApplicationClass app;
        readonly MailFolder folder;
        readonly string restriction;
        string sortBy;
        bool descending;
        int position;
        string findFilter;
        ItemsEvents_ItemAddEventHandler itemAdd;
        ItemsEvents_ItemChangeEventHandler itemChange;
        ItemsEvents_ItemRemoveEventHandler itemRemove;
        bool hooked;

        internal Items(ApplicationClass app, MailFolder folder, string restriction = null) { this.app = app; this.folder = folder; this.restriction = restriction; }

        List<StoredMail> List()
        {
            IEnumerable<StoredMail> all = folder.Items;
            if (restriction != null) all = all.Where(m => MailFolder.Matches(m, restriction));
            if (sortBy != null) all = descending ? all.OrderByDescending(m => m.GetProperty(sortBy)) : all.OrderBy(m => m.GetProperty(sortBy));
            return all.ToList();
        }

        public Application Application => app;
        public object Parent => new Folder(app, folder);
        public int Count => List().Count;
        /// <summary>
        /// Only stored here and read by nothing, so recurring appointments are never expanded into
        /// their occurrences. Outlook does expand them when this is true and the items are sorted
        /// by Start.
        /// </summary>
        public bool IncludeRecurrences { get; set; }
        public object this[object Index] => OutlookItem.Wrap(app, Index is int i ? List()[i - 1] : List().First(m => m.Subject == Convert.ToString(Index)));

        /// <summary>A new unsaved item of this folder (mail, or contact in a contacts folder).</summary>
        public object Add(object Type = null)
        {
            // Any type other than 2, or a class name not starting with "IPM.Contact", gives a mail
            // in this stub. Outlook creates an appointment for 1, a task for 3 and so on.
            int type = Type == null ? folder.DefaultItemType : Type is string s ? (s.StartsWith("IPM.Contact") ? 2 : 0) : Convert.ToInt32(Type);
            return OutlookItem.Wrap(app, folder.NewItem(type == 2 ? "IPM.Contact" : "IPM.Note"));
        }

        public object Find(string Filter) { findFilter = Filter; position = 0; return FindNext(); }

        public object FindNext()
        {
            var list = List();
            while (position < list.Count)
                if (MailFolder.Matches(list[position++], findFilter)) return OutlookItem.Wrap(app, list[position - 1]);
            return null;
        }

        /// <summary>
        /// The new collection keeps only the given filter. Restricting an already restricted or
        /// sorted collection drops the earlier restriction and the sort here, whereas Outlook
        /// filters the items of the collection it is called on.
        /// </summary>
        public Items Restrict(string Filter) => new Items(app, folder, Filter);
        public void Sort(string Property, object Descending = null) { sortBy = Property.Trim('[', ']'); descending = Descending is bool d && d; }
        public object GetFirst() { position = 0; return GetNext(); }
        public object GetNext() { var l = List(); return position < l.Count ? OutlookItem.Wrap(app, l[position++]) : null; }
        public object GetLast() { var l = List(); position = l.Count; return l.Count > 0 ? OutlookItem.Wrap(app, l[l.Count - 1]) : null; }
        public object GetPrevious() { var l = List(); position -= 2; return position >= 0 && position < l.Count ? OutlookItem.Wrap(app, l[position++]) : null; }
        public void Remove(int Index) => List()[Index - 1].Delete(true);
        public IEnumerator GetEnumerator() => List().Select(m => OutlookItem.Wrap(app, m)).ToList().GetEnumerator();

        // The events follow what this process does to the folder's files.
        void Hook()
        {
            if (hooked) return;
            hooked = true;
            // The handlers are attached to static mailbox events and capture this collection, so
            // it keeps raising events even when the add-in holds no reference to it. In Outlook,
            // an Items object that is not held is collected and its events stop, so code that
            // works here can go silent there.
            Mailbox.ItemAdded += (f, m) => { if (f.Same(folder)) itemAdd?.Invoke(OutlookItem.Wrap(app, m)); };
            Mailbox.ItemChanged += (f, m) => { if (f.Same(folder)) itemChange?.Invoke(OutlookItem.Wrap(app, m)); };
            Mailbox.ItemRemoved += f => { if (f.Same(folder)) itemRemove?.Invoke(); };
        }

        public event ItemsEvents_ItemAddEventHandler ItemAdd { add { Hook(); itemAdd += value; } remove => itemAdd -= value; }
        public event ItemsEvents_ItemChangeEventHandler ItemChange { add { Hook(); itemChange += value; } remove => itemChange -= value; }
        public event ItemsEvents_ItemRemoveEventHandler ItemRemove { add { Hook(); itemRemove += value; } remove => itemRemove -= value; }
    }

    /// <summary>The master category list of the mailbox (categories.txt).</summary>
    public class Categories : IEnumerable
    {
        readonly ApplicationClass app;

        internal Categories(ApplicationClass app) { this.app = app; }

        public Application Application => app;
        public int Count => app.Mailbox.LoadCategories().Count;

        /// <summary>By 1-based index, or by name: null when no category has that name.</summary>
        public Category this[object Index]
        {
            get
            {
                var list = app.Mailbox.LoadCategories();
                CategoryEntry c = Index is int i ? list[i - 1] : list.FirstOrDefault(x => x.Name == Convert.ToString(Index));
                return c == null ? null : new Category(app, c.Name);
            }
        }

        public Category Add(string Name, object Color = null, object ShortcutKey = null)
        {
            var list = app.Mailbox.LoadCategories();
            if (list.Any(c => c.Name == Name)) throw new COMException("A category named " + Name + " exists already.");
            list.Add(new CategoryEntry { Name = Name, Color = Color == null ? 0 : Convert.ToInt32(Color), ShortcutKey = ShortcutKey == null ? 0 : Convert.ToInt32(ShortcutKey) });
            app.Mailbox.SaveCategories(list);
            return new Category(app, Name);
        }

        public void Remove(object Index)
        {
            var list = app.Mailbox.LoadCategories();
            list.RemoveAll(c => Index is int i ? list.IndexOf(c) == i - 1 : c.Name == Convert.ToString(Index));
            app.Mailbox.SaveCategories(list);
        }

        public IEnumerator GetEnumerator() => app.Mailbox.LoadCategories().Select(c => new Category(app, c.Name)).ToList().GetEnumerator();
    }

    public class Category
    {
        readonly ApplicationClass app;
        string name;

        internal Category(ApplicationClass app, string name) { this.app = app; this.name = name; }

        void Change(Action<CategoryEntry> change)
        {
            var list = app.Mailbox.LoadCategories();
            change(list.First(c => c.Name == name));
            app.Mailbox.SaveCategories(list);
        }

        CategoryEntry Entry => app.Mailbox.LoadCategories().First(c => c.Name == name);

        public Application Application => app;
        /// <summary>
        /// The ID is derived from the name in this stub, so renaming a category changes its
        /// CategoryID. Outlook gives each category a GUID that stays the same across renames.
        /// </summary>
        public string CategoryID => "{" + Mailbox.Hex(name) + "}";
        public string Name { get => name; set { Change(c => c.Name = value); name = value; } }
        public OlCategoryColor Color { get => (OlCategoryColor)Entry.Color; set => Change(c => c.Color = (int)value); }
        public OlCategoryShortcutKey ShortcutKey { get => (OlCategoryShortcutKey)Entry.ShortcutKey; set => Change(c => c.ShortcutKey = (int)value); }
    }
}
