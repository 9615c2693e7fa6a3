// Shared work of the stand-ins for the mail-analysis engines SbmLib and CeMLib (outside COM
// libraries that can't be had here); compiled into both. It takes one mail at a time (envelope,
// recipients, attachments, images, body), threads it into its conversation by the mail's
// Message-ID / In-Reply-To / References (read from the mailbox), else by normalized subject, and
// writes the rows the business layer reads: Email, Recipient, Attachment, EmbedImage, AEMEntity,
// aem_contact and the contact book (contact, ContactNickName, ContactEmail, contactTel). Its own
// thread index is the table EngineThread. Reading back gives the conversation of a mail, newest
// first, and its roster of persons.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace ElmEngineCore
{
    /// <summary>One mail as the caller hands it over, before the analysis.</summary>
    internal class MailInput
    {
        public string StoreID, EntryID, From, SenderName, ConverIndex, StrSent, StrReceive, To, CC, Subject;
        public long SendTime, ReceiveTime;
        public int IsUnread, EmailType, EmailSize;
        public readonly List<string[]> Recipients = new List<string[]>();   // name, address, type (0 to, 1 cc, 2 bcc)
        public readonly List<object[]> Attachments = new List<object[]>();  // name, size, md5, created, modified
        public readonly List<string[]> Images = new List<string[]>();       // name, key, md5
    }

    internal class Person
    {
        public int Id;
        public string Name = "";
        public List<string> Emails = new List<string>();
        public List<string> Tels = new List<string>();
    }

    /// <summary>One message of a conversation as the engine hands it back.</summary>
    internal class Aem
    {
        public int AemID, EmailID;
        public long Sent;
        public string EntryID, Sender, To, Cc, Subject, Html, Received;
    }

    /// <summary>The database the engine was given; inserts only the columns the table has.</summary>
    internal class Db
    {
        readonly SQLiteConnection _conn;
        readonly Dictionary<string, HashSet<string>> _columns = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);

        public Db(string path)
        {
            _conn = new SQLiteConnection("data source=" + path + ";useutf16encoding=True;Default Timeout=30");
            _conn.Open();
        }

        SQLiteCommand Command(string sql, object[] args)
        {
            var cmd = new SQLiteCommand(sql, _conn);
            for (int i = 0; i + 1 < args.Length; i += 2)
                cmd.Parameters.AddWithValue((string)args[i], args[i + 1] ?? DBNull.Value);
            return cmd;
        }

        public DataTable Query(string sql, params object[] args)
        {
            var table = new DataTable();
            using (var cmd = Command(sql, args))
            using (var adapter = new SQLiteDataAdapter(cmd))
                adapter.Fill(table);
            return table;
        }

        public object Scalar(string sql, params object[] args)
        {
            using (var cmd = Command(sql, args))
            {
                object value = cmd.ExecuteScalar();
                return value == DBNull.Value ? null : value;
            }
        }

        public void Exec(string sql, params object[] args)
        {
            using (var cmd = Command(sql, args)) cmd.ExecuteNonQuery();
        }

        /// <summary>Inserts the given name/value pairs that are columns of table; returns the new rowid (0 without such table).</summary>
        public long Insert(string table, params object[] pairs)
        {
            if (!_columns.TryGetValue(table, out var columns))
            {
                columns = new HashSet<string>(Query("PRAGMA table_info(" + table + ")").Rows.Cast<DataRow>().Select(r => (string)r["name"]), StringComparer.OrdinalIgnoreCase);
                _columns[table] = columns;
            }
            var names = new List<string>();
            var args = new List<object>();
            for (int i = 0; i + 1 < pairs.Length; i += 2)
            {
                if (!columns.Contains((string)pairs[i])) continue;
                names.Add((string)pairs[i]);
                args.Add("@p" + names.Count);
                args.Add(pairs[i + 1]);
            }
            if (names.Count == 0) return 0;
            Exec("INSERT INTO " + table + " (" + string.Join(",", names) + ") VALUES (" + string.Join(",", names.Select((n, i) => "@p" + (i + 1))) + ")", args.ToArray());
            return Convert.ToInt64(Scalar("SELECT last_insert_rowid()"));
        }

        public void Close() { _conn.Close(); }
    }

    /// <summary>Persons of the contact book: one per address, named by the names seen with it.</summary>
    internal class ContactBook
    {
        public Db Db;

        public void Open(string path) { Db = new Db(path); }

        /// <summary>The person with this address (or, without one, this name); added when new; 0 for neither.</summary>
        public int PersonFor(string name, string email)
        {
            name = (name ?? "").Trim().Trim('\'', '"');
            email = (email ?? "").Trim().ToLowerInvariant();
            if (name.Length == 0 && email.Length == 0) return 0;
            int id = Find(email, name);
            if (id == 0)
            {
                id = (int)Db.Insert("contact", "fullName", name);
                if (email.Length > 0)
                    Db.Insert("ContactEmail", "personId", id, "email", email, "isshow", 1, "score", 0, "domain", Domain(email));
            }
            if (name.Length > 0 && name != email)
            {
                if (Db.Scalar("SELECT fullName FROM contact WHERE personId=@id", "@id", id) as string == "")
                    Db.Exec("UPDATE contact SET fullName=@n WHERE personId=@id", "@n", name, "@id", id);
                if (Db.Scalar("SELECT count(*) FROM ContactNickName WHERE personId=@id AND nickName=@n", "@id", id, "@n", name) is long n && n > 0)
                    Db.Exec("UPDATE ContactNickName SET probability=probability+1 WHERE personId=@id AND nickName=@n", "@id", id, "@n", name);
                else
                    Db.Insert("ContactNickName", "personId", id, "nickName", name, "probability", 1);
            }
            return id;
        }

        /// <summary>Person id by address, else by name; 0 when unknown.</summary>
        public int Find(string email, string name)
        {
            object id = null;
            if (!string.IsNullOrEmpty(email))
                id = Db.Scalar("SELECT personId FROM ContactEmail WHERE lower(email)=lower(@e)", "@e", email.Trim());
            else if (!string.IsNullOrEmpty(name))
                id = Db.Scalar("SELECT personId FROM contact WHERE fullName=@n", "@n", name.Trim());
            return id == null ? 0 : Convert.ToInt32(id);
        }

        /// <summary>The person with this address, else with this name; null when none.</summary>
        public Person Select(string email, string name)
        {
            int id = Find(email, null);
            if (id == 0) id = Find(null, name);
            return id == 0 ? null : Get(id);
        }

        public Person Get(int id)
        {
            var person = new Person { Id = id, Name = Db.Scalar("SELECT fullName FROM contact WHERE personId=@id", "@id", id) as string ?? "" };
            if (person.Name.Length == 0)
                person.Name = Db.Scalar("SELECT nickName FROM ContactNickName WHERE personId=@id ORDER BY probability DESC", "@id", id) as string ?? "";
            person.Emails = Db.Query("SELECT email FROM ContactEmail WHERE personId=@id", "@id", id).Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToList();
            person.Tels = Db.Query("SELECT phoneNum FROM contactTel WHERE personId=@id", "@id", id).Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToList();
            if (person.Name.Length == 0 && person.Emails.Count > 0) person.Name = person.Emails[0];
            return person;
        }

        /// <summary>Persons whose name, nickname or address contains the keyword.</summary>
        public List<Person> Search(string keyword)
        {
            string like = "%" + (keyword ?? "").Trim() + "%";
            return Db.Query("SELECT personId FROM contact WHERE fullName LIKE @k UNION SELECT personId FROM ContactNickName WHERE nickName LIKE @k " +
                            "UNION SELECT personId FROM ContactEmail WHERE email LIKE @k ORDER BY 1", "@k", like)
                .Rows.Cast<DataRow>().Select(r => Get(Convert.ToInt32(r[0]))).ToList();
        }

        public static string Domain(string email)
        {
            int at = (email ?? "").IndexOf('@');
            return at < 0 ? "" : email.Substring(at + 1).ToLowerInvariant();
        }
    }

    /// <summary>The engine: analysis of one mail and retrieval of a conversation.</summary>
    internal class Engine
    {
        public string DbPath3_2, DbPathContent, DbPathContact, WorkingFolder;
        public ContactBook Book = new ContactBook();
        Db _db;
        List<Aem> _aems = new List<Aem>();
        readonly HashSet<int> _roster = new HashSet<int>();
        public string CurrentCC = "";
        public Aem CurrentMail;
        public bool RosterWhenRetrieve;

        public void OpenDB()
        {
            _db = new Db(DbPath3_2);
            Book.Db = _db;
            _db.Exec("CREATE TABLE IF NOT EXISTS EngineThread (EmailID INTEGER PRIMARY KEY, AemID INTEGER, ThreadID INTEGER, MessageID TEXT, " +
                     "ParentID TEXT, Refs TEXT, SubjectKey TEXT, EntryID TEXT, Sender TEXT, ToText TEXT, CcText TEXT, Subject TEXT, Sent INTEGER, Received TEXT, Html TEXT)");
        }

        /// <summary>Analyses one mail and returns its new EmailID; what an earlier analysis of the mail wrote is replaced.</summary>
        public int Analyze(MailInput mail, string body, bool isText)
        {
            var old = _db.Scalar("SELECT EmailID FROM Email WHERE EntryID=@e", "@e", mail.EntryID);
            if (old != null) Forget(Convert.ToInt32(old));

            string html = isText ? "<p>" + WebUtility.HtmlEncode(body ?? "").Replace("\r\n", "\n").Replace("\n", "<br>") + "</p>" : BodyOf(body ?? "");
            string own = OwnPart(html);
            foreach (var image in mail.Images)
            {
                if (!string.IsNullOrEmpty(image[1])) own = own.Replace("cid:" + image[0] + "@" + image[1], "cid:" + image[2]);
                own = own.Replace("cid:" + image[0], "cid:" + image[2]);
            }
            string text = StripHtml(own);
            string address = mail.From != null && mail.From.Contains("@") ? mail.From : "";
            string to = Join(mail.Recipients, 0), cc = Join(mail.Recipients, 1);

            string subjectKey = SubjectKey(mail.Subject);
            int emailID = (int)_db.Insert("Email", "EntryID", mail.EntryID, "StoreID", mail.StoreID, "Subject", mail.Subject, "SubjectTrim", subjectKey, "FromName", mail.SenderName,
                "FromAddress", address, "toText", mail.To, "ccText", mail.CC, "EmailType", mail.EmailType, "ContentSynopsis", Left(text, 500),
                "SentDateTime", mail.SendTime, "ReceivedDateTime", mail.ReceiveTime, "isUnRead", mail.IsUnread, "isReplied", 0, "Size", mail.EmailSize,
                "ConversationIndex", mail.ConverIndex, "Domain", ContactBook.Domain(address), "IsSplitAem", 1, "AttachNum", mail.Attachments.Count,
                "aemCount", 2, "analyTime", (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds);
            // Two messages per mail: its own text (aemx 1) and the origin of its thread (aemType 0), whose
            // substance is the thread's, so that mails of one thread share it.
            int aemID = (int)_db.Insert("AEMEntity", "EmailID", emailID, "entryID", mail.EntryID, "aemx", 1, "aemType", 1, "Subject", mail.Subject, "subjectTrim", subjectKey,
                "substanceMD5", Md5(text), "substanceNoimgMD5", Md5(StripHtml(Regex.Replace(own, "<img[^>]*>", "", RegexOptions.IgnoreCase))));
            _db.Insert("AEMEntity", "EmailID", emailID, "entryID", mail.EntryID, "aemx", 0, "aemType", 0, "Subject", mail.Subject, "subjectTrim", subjectKey);

            var persons = new List<int> { Book.PersonFor(mail.SenderName, address) };
            foreach (var r in mail.Recipients)
            {
                _db.Insert("Recipient", "EmailID", emailID, "RpName", r[0], "EmailAddress", r[1], "RpType", int.Parse(r[2]), "Domain", ContactBook.Domain(r[1]));
                persons.Add(Book.PersonFor(r[0], r[1]));
            }
            foreach (int person in persons.Where(p => p > 0).Distinct())
                _db.Insert("aem_contact", "aemid", aemID, "personid", person);
            foreach (var a in mail.Attachments)
                _db.Insert("Attachment", "EmailID", emailID, "aemID", aemID, "FileName", a[0], "FileSize", a[1], "FileMD5", a[2], "CreateDateTime", a[3], "ModifiedDateTime", a[4]);
            foreach (var image in mail.Images)
                _db.Insert("EmbedImage", "EmailID", emailID, "aemId", aemID, "ImageName", image[0], "ImageKey", image[1], "ImageMD5", image[2]);

            string[] headers = MailHeaders.Read(mail.EntryID, mail.StoreID);
            string refs = headers[2] ?? "";
            string parent = !string.IsNullOrEmpty(headers[1]) ? headers[1] : refs.Split(' ').LastOrDefault(x => x.Length > 0);
            _db.Insert("EngineThread", "EmailID", emailID, "AemID", aemID, "ThreadID", emailID, "MessageID", headers[0], "ParentID", parent, "Refs", refs,
                "SubjectKey", subjectKey, "EntryID", mail.EntryID, "Sender", string.IsNullOrEmpty(mail.SenderName) ? address : address.Length == 0 ? mail.SenderName : mail.SenderName + " <" + address + ">",
                "ToText", to, "CcText", cc, "Subject", mail.Subject, "Sent", mail.SendTime, "Received", mail.StrReceive, "Html", own);
            Thread(emailID, headers[0], refs + " " + parent, subjectKey);
            return emailID;
        }

        /// <summary>
        /// Joins the mail to the threads its headers link it with (either way); a mail that names
        /// none and that none names joins the thread of its subject. Then the origin messages of the
        /// thread get the thread's substance.
        /// </summary>
        void Thread(int emailID, string messageID, string refs, string subjectKey)
        {
            var ids = refs.Split(' ').Where(x => x.Length > 0).Distinct().ToList();
            var threads = new HashSet<long>();
            foreach (string id in ids)
                foreach (DataRow row in _db.Query("SELECT ThreadID FROM EngineThread WHERE MessageID=@m", "@m", id).Rows) threads.Add((long)row[0]);
            if (!string.IsNullOrEmpty(messageID))
                foreach (DataRow row in _db.Query("SELECT ThreadID FROM EngineThread WHERE ParentID=@m OR (' '||Refs||' ') LIKE @r", "@m", messageID, "@r", "% " + messageID + " %").Rows)
                    threads.Add((long)row[0]);
            threads.Remove(emailID);
            if (threads.Count == 0 && ids.Count == 0 && HasSubject(subjectKey))
            {
                var same = _db.Scalar("SELECT min(ThreadID) FROM EngineThread WHERE SubjectKey=@s AND EmailID<>@id", "@s", subjectKey, "@id", emailID);
                if (same != null) threads.Add((long)same);
            }
            threads.Add(emailID);
            long target = threads.Min();
            foreach (long t in threads)
                _db.Exec("UPDATE EngineThread SET ThreadID=@t WHERE ThreadID=@o", "@t", target, "@o", t);
            _db.Exec("UPDATE AEMEntity SET substanceMD5=@m, substanceNoimgMD5=@m WHERE aemType=0 AND EmailID IN (SELECT EmailID FROM EngineThread WHERE ThreadID=@t)",
                "@m", Md5("thread " + target), "@t", target);
        }

        static bool HasSubject(string subjectKey) { return subjectKey.Length > 0 && subjectKey != "EMPTY"; }

        /// <summary>Removes what an earlier analysis of the mail wrote, so that it is written anew.</summary>
        void Forget(int emailID)
        {
            _db.Exec("DELETE FROM aem_contact WHERE aemid IN (SELECT aemid FROM AEMEntity WHERE EmailID=@id)", "@id", emailID);
            foreach (string table in new[] { "AEMEntity", "Recipient", "Attachment", "EmbedImage", "EngineThread", "Email" })
                _db.Exec("DELETE FROM " + table + " WHERE EmailID=@id", "@id", emailID);
        }

        /// <summary>
        /// Opens a retrieval of the conversation of entryID. condition is a list of EmailIDs
        /// ("3,7,9") that takes those mails; else type chooses them: -100 (small) the mail's thread,
        /// -200 (medium) the mails of its subject, any other (large) both. Returns the EmailID of the
        /// mail (0 when not analysed); messages are kept newest first.
        /// </summary>
        public int StartRetrieve(string entryID, string condition, int type)
        {
            _aems = new List<Aem>();
            _roster.Clear();
            CurrentCC = "";
            CurrentMail = null;
            var row = _db.Query("SELECT * FROM EngineThread WHERE EntryID=@e", "@e", entryID ?? "").Rows.Cast<DataRow>().FirstOrDefault();
            if (row == null) return 0;
            CurrentCC = row["CcText"] as string ?? "";
            string subjectKey = row["SubjectKey"] as string ?? "";
            var all = _db.Query("SELECT * FROM EngineThread WHERE (ThreadID=@t AND @type<>-200) OR EmailID=@id OR (SubjectKey=@s AND @s<>'' AND @s<>'EMPTY' AND @type<>-100)",
                "@t", row["ThreadID"], "@id", row["EmailID"], "@s", subjectKey, "@type", type).Rows.Cast<DataRow>().ToList();
            var listed = (condition ?? "").Split(',').Select(x => int.TryParse(x.Trim(), out int n) ? n : -1).ToList();
            if (!string.IsNullOrWhiteSpace(condition) && listed.All(n => n >= 0))
                all = listed.Distinct().Select(n => _db.Query("SELECT * FROM EngineThread WHERE EmailID=@id", "@id", n).Rows.Cast<DataRow>().FirstOrDefault()).Where(r => r != null).ToList();
            CurrentMail = ToAem(row);
            _aems = all.Select(ToAem).OrderByDescending(a => a.Sent).ThenByDescending(a => a.EmailID).ToList();
            return Convert.ToInt32(row["EmailID"]);
        }

        static Aem ToAem(DataRow r)
        {
            return new Aem
            {
                AemID = Convert.ToInt32(r["AemID"]), EmailID = Convert.ToInt32(r["EmailID"]), EntryID = (string)r["EntryID"], Sender = r["Sender"] as string ?? "",
                To = r["ToText"] as string ?? "", Cc = r["CcText"] as string ?? "", Subject = r["Subject"] as string ?? "", Html = r["Html"] as string ?? "",
                Sent = Convert.ToInt64(r["Sent"]), Received = r["Received"] as string ?? ""
            };
        }

        public int AemCount { get { return _aems.Count; } }

        /// <summary>The index-th message (0 = newest): its html is a header block of headLength characters, then the message's own text.</summary>
        public Aem GetAem(int index, out string html, out int headLength)
        {
            html = null;
            headLength = 0;
            if (index < 0 || index >= _aems.Count) return null;
            Aem aem = _aems[index];
            string head = "<div class=AemHead><b>From:</b> " + WebUtility.HtmlEncode(aem.Sender) + "<br><b>Sent:</b> " + SentText(aem) +
                          "<br><b>To:</b> " + WebUtility.HtmlEncode(aem.To) + (aem.Cc.Length > 0 ? "<br><b>Cc:</b> " + WebUtility.HtmlEncode(aem.Cc) : "") +
                          "<br><b>Subject:</b> " + WebUtility.HtmlEncode(aem.Subject) + "</div>";
            html = head + aem.Html;
            headLength = head.Length;
            if (RosterWhenRetrieve)
                foreach (var person in PersonsOfAem(aem.AemID)) _roster.Add(person);
            return aem;
        }

        public static string SentText(Aem aem) { return new DateTime(1970, 1, 1).AddSeconds(aem.Sent).ToString("yyyy-MM-dd HH:mm:ss"); }

        public string ConversationHead(int emailID)
        {
            string subject = _db.Scalar("SELECT Subject FROM EngineThread WHERE EmailID=@id", "@id", emailID) as string ?? "";
            return "<div id=ConversationHead><b>" + WebUtility.HtmlEncode(subject) + "</b> (" + _aems.Count + ")</div>";
        }

        IEnumerable<int> PersonsOfAem(int aemID)
        {
            return _db.Query("SELECT personid FROM aem_contact WHERE aemid=@a", "@a", aemID).Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[0]));
        }

        /// <summary>Persons met in the messages read since StartRetrieve.</summary>
        public List<Person> Roster() { return _roster.Select(Book.Get).ToList(); }

        /// <summary>Persons of one mail (sender and recipients).</summary>
        public List<Person> MailRoster(int emailID)
        {
            return _db.Query("SELECT DISTINCT personid FROM aem_contact WHERE aemid IN (SELECT aemid FROM AEMEntity WHERE EmailID=@id)", "@id", emailID)
                .Rows.Cast<DataRow>().Select(r => Book.Get(Convert.ToInt32(r[0]))).ToList();
        }

        public void EndRetrieve() { _aems = new List<Aem>(); }

        static string Join(List<string[]> recipients, int type)
        {
            return string.Join(";", recipients.Where(r => r[2] == type.ToString()).Select(r => string.IsNullOrEmpty(r[1]) ? r[0] : r[1]));
        }

        /// <summary>Subject without reply/forward prefixes, upper case: "RE: Fw: Budget" gives "BUDGET".</summary>
        public static string SubjectKey(string subject)
        {
            return Regex.Replace(subject ?? "", @"^(\s*(re|fw|fwd|aw|wg|sv|vs|答复|回复|转发)\s*(\[\d+\])?\s*[:：])+", "", RegexOptions.IgnoreCase).Trim().ToUpperInvariant();
        }

        static string BodyOf(string html)
        {
            var m = Regex.Match(html, @"<body[^>]*>(.*?)(</body>|$)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            return m.Success ? m.Groups[1].Value : html;
        }

        /// <summary>The mail's own text: what comes before the quoted earlier mail, if that leaves anything.</summary>
        static string OwnPart(string html)
        {
            var m = Regex.Match(html, @"<blockquote|-----\s*Original Message\s*-----|<div[^>]*(gmail_quote|OutlookMessageHeader|divRplyFwdMsg)|(<br>|<p>|\n)\s*On [^<>]{1,300}wrote:|(<br>|\n)&gt;", RegexOptions.IgnoreCase);
            return m.Success && StripHtml(html.Substring(0, m.Index)).Trim().Length > 0 ? html.Substring(0, m.Index) : html;
        }

        public static string StripHtml(string html)
        {
            string text = Regex.Replace(html ?? "", @"<(style|script)[^>]*>.*?</\1>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            text = Regex.Replace(text, @"<br\s*/?>|</p>|</div>", "\n", RegexOptions.IgnoreCase);
            return WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", "")).Trim();
        }

        static string Left(string s, int n) { return s.Length <= n ? s : s.Substring(0, n); }

        static string Md5(string s)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(s)).Select(b => b.ToString("X2")));
        }
    }

    /// <summary>Reads a list of persons one at a time, as the engine's record sets do.</summary>
    internal class Cursor
    {
        readonly List<Person> _items;
        int _next;
        public Cursor(List<Person> items) { _items = items; }
        public Person First(out int count) { _next = 0; return Next(out count); }
        public Person Next(out int count)
        {
            count = _items.Count;
            return _next < _items.Count ? _items[_next++] : null;
        }
    }

    /// <summary>Message-ID, In-Reply-To and References of a mail in the mailbox (nulls for a mail not in it).</summary>
    internal static class MailHeaders
    {
        public static string[] Read(string entryID, string storeID)
        {
            try
            {
                MimeKit.MimeMessage message = MailboxStore.Mailbox.Open().ItemFromID(entryID, storeID).Message;
                return new[] { message.MessageId, message.InReplyTo, string.Join(" ", message.References) };
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                return new string[3];
            }
        }
    }
}
