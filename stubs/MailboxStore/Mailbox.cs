// Stand-in support, no outside product of its own: the one mailbox that the Outlook and Redemption
// stand-ins read and write. A folder (MAILBOX_DIR, default "mailbox" in the working folder): each
// subfolder a mail folder (Inbox, Sent Items, ...), each .eml file a mail (parsed with MimeKit).
// EntryIDs are the hex of the path relative to the mailbox (folders end with "/"), so they stay the
// same from one process to the next; the StoreID is the hex of the mailbox's full path. Outlook
// categories (names, colours, shortcut keys) are kept in categories.txt in the mailbox.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace MailboxStore
{
    public sealed class Mailbox
    {
        public const string NotFound = "MAPI_E_NOT_FOUND";
        /// <summary>Raised in this process when a mail is saved new into, moved into or copied into a folder.</summary>
        public static event Action<MailFolder, StoredMail> ItemAdded;
        /// <summary>Raised when a saved mail is saved again.</summary>
        public static event Action<MailFolder, StoredMail> ItemChanged;
        /// <summary>Raised when a mail leaves a folder (moved or deleted).</summary>
        public static event Action<MailFolder> ItemRemoved;

        public string Root { get; }
        public string StoreID { get; }
        public string Name => Path.GetFileName(Root);
        public string CategoriesFile => Path.Combine(Root, "categories.txt");

        public Mailbox(string root)
        {
            Root = Path.GetFullPath(root).TrimEnd('/', '\\');
            StoreID = Hex(Root);
        }

        /// <summary>The mailbox that MAILBOX_DIR names, or "mailbox" in the working folder.</summary>
        public static Mailbox Open()
        {
            string dir = Environment.GetEnvironmentVariable("MAILBOX_DIR");
            return new Mailbox(string.IsNullOrEmpty(dir) ? "mailbox" : dir);
        }

        public MailFolder RootFolder => new MailFolder(this, "");
        public MailFolder GetFolder(string rel) => new MailFolder(this, rel.Trim('/'));

        /// <summary>Folder names of Outlook's default folders (OlDefaultFolders / rdoDefaultFolders values).</summary>
        public static readonly Dictionary<int, string> DefaultFolderNames = new Dictionary<int, string> {
            { 3, "Deleted Items" }, { 4, "Outbox" }, { 5, "Sent Items" }, { 6, "Inbox" }, { 9, "Calendar" },
            { 10, "Contacts" }, { 11, "Journal" }, { 12, "Notes" }, { 13, "Tasks" }, { 16, "Drafts" },
            { 19, "Conflicts" }, { 20, "Sync Issues" }, { 21, "Local Failures" }, { 22, "Server Failures" },
            { 23, "Junk E-mail" }, { 25, "RSS Feeds" }, { 28, "To-Do List" }, { 29, "Managed Folders" },
            { 30, "Suggested Contacts" }, { 31, "Search Folders" } };

        public MailFolder GetDefaultFolder(int kind)
        {
            string name;
            if (!DefaultFolderNames.TryGetValue(kind, out name)) throw new COMException(NotFound);
            return GetFolder(name);
        }

        public static string Hex(string s) => BitConverter.ToString(Encoding.UTF8.GetBytes(s)).Replace("-", "");

        static string Unhex(string hex)
        {
            try
            {
                byte[] b = new byte[hex.Length / 2];
                for (int i = 0; i < b.Length; i++) b[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
                if (hex.Length % 2 == 0 && b.Length > 0) return Encoding.UTF8.GetString(b);
            }
            catch (FormatException) { }
            throw new COMException(NotFound);
        }

        void CheckStore(string storeID)
        {
            if (!string.IsNullOrEmpty(storeID) && storeID != StoreID) throw new COMException(NotFound);
        }

        public MailFolder FolderFromID(string entryID, string storeID)
        {
            CheckStore(storeID);
            string rel = Unhex(entryID ?? "");
            MailFolder f = GetFolder(rel);
            if (!rel.EndsWith("/") || !Directory.Exists(f.Path)) throw new COMException(NotFound);
            return f;
        }

        public StoredMail ItemFromID(string entryID, string storeID)
        {
            CheckStore(storeID);
            string rel = Unhex(entryID ?? "");
            string path = Path.Combine(Root, rel.Replace('/', Path.DirectorySeparatorChar));
            if (rel.EndsWith("/") || !File.Exists(path)) throw new COMException(NotFound);
            int slash = rel.LastIndexOf('/');
            return new StoredMail(GetFolder(slash < 0 ? "" : rel.Substring(0, slash)), path);
        }

        internal string IdOf(string fullPath) => Hex(fullPath.Substring(Root.Length + 1).Replace(Path.DirectorySeparatorChar, '/'));

        public List<CategoryEntry> LoadCategories()
        {
            var list = new List<CategoryEntry>();
            if (!File.Exists(CategoriesFile)) return list;
            foreach (string line in File.ReadAllLines(CategoriesFile, Encoding.UTF8))
            {
                string[] p = line.Split('\t');
                if (p[0].Length == 0) continue;
                list.Add(new CategoryEntry {
                    Name = p[0],
                    Color = p.Length > 1 ? int.Parse(p[1]) : 0,
                    ShortcutKey = p.Length > 2 ? int.Parse(p[2]) : 0 });
            }
            return list;
        }

        public void SaveCategories(List<CategoryEntry> list)
        {
            Directory.CreateDirectory(Root);
            File.WriteAllLines(CategoriesFile, list.Select(c => c.Name + "\t" + c.Color + "\t" + c.ShortcutKey), new UTF8Encoding(false));
        }

        internal static void RaiseAdded(MailFolder f, StoredMail m) => ItemAdded?.Invoke(f, m);
        internal static void RaiseChanged(MailFolder f, StoredMail m) => ItemChanged?.Invoke(f, m);
        internal static void RaiseRemoved(MailFolder f) => ItemRemoved?.Invoke(f);
    }

    /// <summary>One line of categories.txt: name, colour and shortcut key (OlCategoryColor / OlCategoryShortcutKey values).</summary>
    public sealed class CategoryEntry
    {
        public string Name;
        public int Color;
        public int ShortcutKey;
    }

    public sealed class MailFolder
    {
        public Mailbox Mailbox { get; }
        /// <summary>Path relative to the mailbox, "/"-separated; "" for the root (top of the store).</summary>
        public string Rel { get; }

        internal MailFolder(Mailbox mailbox, string rel) { Mailbox = mailbox; Rel = rel; }

        public string Path => Rel.Length == 0 ? Mailbox.Root : System.IO.Path.Combine(Mailbox.Root, Rel.Replace('/', System.IO.Path.DirectorySeparatorChar));
        public string Name => Rel.Length == 0 ? Mailbox.Name : Rel.Substring(Rel.LastIndexOf('/') + 1);
        public string EntryID => Mailbox.Hex(Rel + "/");
        public MailFolder Parent => Rel.Length == 0 ? null : Mailbox.GetFolder(Rel.Contains("/") ? Rel.Substring(0, Rel.LastIndexOf('/')) : "");
        public string FullFolderPath => "\\\\" + Mailbox.Name + (Rel.Length == 0 ? "" : "\\" + Rel.Replace('/', '\\'));
        public bool Same(MailFolder other) => other != null && other.Mailbox.Root == Mailbox.Root && other.Rel == Rel;

        /// <summary>OlItemType of what the folder holds: by the name of its top-level folder.</summary>
        public int DefaultItemType
        {
            get
            {
                switch (Rel.Split('/')[0])
                {
                    case "Calendar": return 1;
                    case "Contacts": case "Suggested Contacts": return 2;
                    case "Tasks": case "To-Do List": return 3;
                    case "Journal": return 4;
                    case "Notes": return 5;
                    default: return 0;
                }
            }
        }

        public List<MailFolder> Folders => !Directory.Exists(Path) ? new List<MailFolder>() :
            Directory.GetDirectories(Path).Select(System.IO.Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal)
                .Select(n => Mailbox.GetFolder(Rel.Length == 0 ? n : Rel + "/" + n)).ToList();

        public List<StoredMail> Items => !Directory.Exists(Path) ? new List<StoredMail>() :
            Directory.GetFiles(Path, "*.eml").OrderBy(p => p, StringComparer.Ordinal).Select(p => new StoredMail(this, p)).ToList();

        public MailFolder AddFolder(string name)
        {
            MailFolder f = Mailbox.GetFolder(Rel.Length == 0 ? name : Rel + "/" + name);
            Directory.CreateDirectory(f.Path);
            return f;
        }

        public void Delete() => Directory.Delete(Path, true);

        /// <summary>A new, not yet saved item of this folder (message class IPM.Note, IPM.Contact, ...).</summary>
        public StoredMail NewItem(string messageClass) => new StoredMail(this, path: null, messageClass: messageClass);

        /// <summary>A free file name in this folder: the given one, or one made from the time.</summary>
        internal string NewPath(string name)
        {
            Directory.CreateDirectory(Path);
            string stem = name == null ? DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") : System.IO.Path.GetFileNameWithoutExtension(name);
            string path = System.IO.Path.Combine(Path, stem + ".eml");
            for (int i = 2; File.Exists(path); i++) path = System.IO.Path.Combine(Path, stem + "-" + i + ".eml");
            return path;
        }

        /// <summary>Outlook/Redemption Find filters: [Property] = 'value' (or &lt;&gt;), joined by "and"/"or".</summary>
        public static bool Matches(StoredMail mail, string filter)
        {
            bool result = false, group = true;
            int pos = 0;
            var token = new System.Text.RegularExpressions.Regex(@"\s*(?:\[(\w+)\]\s*(=|<>)\s*'((?:[^']|'')*)'|(and|or)\b)\s*",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            for (var m = token.Match(filter); m.Success && m.Index == pos; m = m.NextMatch())
            {
                pos = m.Index + m.Length;
                if (m.Groups[4].Success)
                {
                    if (m.Groups[4].Value.ToLowerInvariant() == "or") { result |= group; group = true; }
                    continue;
                }
                object v = mail.GetProperty(m.Groups[1].Value);
                bool eq = string.Equals(Convert.ToString(v), m.Groups[3].Value.Replace("''", "'"), StringComparison.OrdinalIgnoreCase);
                group &= m.Groups[2].Value == "=" ? eq : !eq;
            }
            if (filter.Substring(pos).Trim().Length != 0) throw new ArgumentException("Cannot parse filter: " + filter);
            return result | group;
        }
    }
}
