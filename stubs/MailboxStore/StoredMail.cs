// Stand-in support, no outside product of its own: one item (.eml file) of the mailbox behind the
// Outlook and Redemption stand-ins. What MIME has no header for is kept in headers: categories in
// "Keywords", read state in "Status" (R = read), unsent in "X-Unsent", the message class in
// "X-Message-Class", the conversation index in "Thread-Index", other Outlook properties (contact
// fields, flags, ...) in "X-Prop-<Name>". Every change is written back to the file by Save().
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using MimeKit;
using MimeKit.Utils;

namespace MailboxStore
{
    public sealed class StoredMail
    {
        /// <summary>Outlook's "no date" (1 January 4501).</summary>
        public static readonly DateTime NoDate = new DateTime(4501, 1, 1);

        MimeMessage msg;
        string text, html;
        List<MimeEntity> parts;
        bool bodyDirty;

        public MailFolder Folder { get; private set; }
        /// <summary>The .eml file; null until the item is first saved.</summary>
        public string FilePath { get; private set; }
        public Mailbox Mailbox => Folder.Mailbox;

        internal StoredMail(MailFolder folder, string path, string messageClass = null)
        {
            Folder = folder;
            FilePath = path;
            if (path == null)
            {
                msg = new MimeMessage();
                msg.Headers["X-Unsent"] = "1";
                msg.Headers["Status"] = "RO";
                if (messageClass != null && messageClass != "IPM.Note") msg.Headers["X-Message-Class"] = messageClass;
                parts = new List<MimeEntity>();
            }
        }

        /// <summary>A read-only mail carried inside another one (an attached message).</summary>
        internal StoredMail(MailFolder folder, MimeMessage embedded) : this(folder, (string)null) { Take(embedded); }

        void Take(MimeMessage m)
        {
            msg = m;
            text = m.TextBody;
            html = m.HtmlBody;
            parts = m.BodyParts.Where(p => !(p is TextPart t && !t.IsAttachment && t.FileName == null && (t.IsPlain || t.IsHtml))).ToList();
        }

        public MimeMessage Message { get { if (msg == null) Take(MimeMessage.Load(FilePath)); return msg; } }

        public string EntryID => FilePath == null ? "" : Mailbox.IdOf(FilePath);
        public bool Exists => FilePath != null && File.Exists(FilePath);

        public string Header(string name) => Message.Headers[name];
        public void SetHeader(string name, string value)
        {
            if (string.IsNullOrEmpty(value)) Message.Headers.RemoveAll(name);
            else Message.Headers[name] = value;
        }

        /// <summary>A property kept as an X-Prop header (contact fields and the like).</summary>
        public string Get(string name) => Header("X-Prop-" + name) ?? "";
        public void Set(string name, string value) => SetHeader("X-Prop-" + name, value);

        public string MessageClass { get => Header("X-Message-Class") ?? "IPM.Note"; set => SetHeader("X-Message-Class", value); }
        public bool IsContact => MessageClass.StartsWith("IPM.Contact", StringComparison.OrdinalIgnoreCase);
        public string Subject { get => Message.Subject ?? ""; set => Message.Subject = value ?? ""; }

        public string Body
        {
            // The HTML is stripped of its tags without turning <br> or <p> into line breaks, so
            // lines run together, where Outlook's plain text keeps those breaks.
            get { var _ = Message; return !string.IsNullOrEmpty(text) ? text : html == null ? "" : WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(html, "(?is)<(script|style|head).*?</\\1>", ""), "<[^>]*>", "")).Trim(); }
            set { var _ = Message; text = value; bodyDirty = true; }
        }

        public string HTMLBody
        {
            get { var _ = Message; return html ?? "<html><body><pre>" + WebUtility.HtmlEncode(text ?? "") + "</pre></body></html>"; }
            set { var _ = Message; html = value; bodyDirty = true; }
        }

        /// <summary>OlBodyFormat: 1 plain, 2 HTML.</summary>
        public int BodyFormat
        {
            get { var _ = Message; return html != null ? 2 : 1; }
            // Values other than 1 and 2, such as 3 for rich text, are ignored, where Outlook
            // accepts rich text as a body format.
            set { if (value == 2 && BodyFormat != 2) HTMLBody = HTMLBody; else if (value == 1 && html != null) { text = Body; html = null; bodyDirty = true; } }
        }

        static string Names(InternetAddressList list) =>
            string.Join("; ", list.Mailboxes.Select(m => string.IsNullOrEmpty(m.Name) ? m.Address : m.Name));

        static void SetList(InternetAddressList list, string value)
        {
            list.Clear();
            InternetAddressList parsed;
            if (!string.IsNullOrWhiteSpace(value) && InternetAddressList.TryParse(value.Replace(';', ','), out parsed)) list.AddRange(parsed);
        }

        public string To { get => Names(Message.To); set => SetList(Message.To, value); }
        public string CC { get => Names(Message.Cc); set => SetList(Message.Cc, value); }
        public string BCC { get => Names(Message.Bcc); set => SetList(Message.Bcc, value); }

        MailboxAddress From => Message.From.Mailboxes.FirstOrDefault();
        public string SenderName => From == null ? "" : string.IsNullOrEmpty(From.Name) ? From.Address : From.Name;
        public string SenderEmailAddress => From == null ? "" : From.Address;
        public void SetSender(string name, string address) { Message.From.Clear(); Message.From.Add(new MailboxAddress(name, address)); }

        /// <summary>Recipients as (name, address, type): type 1 To, 2 CC, 3 BCC.</summary>
        public List<Tuple<string, string, int>> Recipients =>
            new[] { Message.To, Message.Cc, Message.Bcc }.SelectMany((l, i) => l.Mailboxes.Select(m => Tuple.Create(string.IsNullOrEmpty(m.Name) ? m.Address : m.Name, m.Address, i + 1))).ToList();

        public void AddRecipient(string nameOrAddress, int type)
        {
            InternetAddressList list = type == 2 ? Message.Cc : type == 3 ? Message.Bcc : Message.To;
            InternetAddressList parsed;
            if (InternetAddressList.TryParse(nameOrAddress, out parsed)) list.AddRange(parsed);
            else list.Add(new MailboxAddress(nameOrAddress, nameOrAddress));
        }

        public void RemoveRecipient(int index)
        {
            var r = Recipients[index];
            foreach (var l in new[] { Message.To, Message.Cc, Message.Bcc })
            {
                var m = l.Mailboxes.FirstOrDefault(x => x.Address == r.Item2);
                if (m != null) { l.Remove(m); return; }
            }
        }

        public DateTime SentOn
        {
            get => Message.Headers.Contains(HeaderId.Date) ? Message.Date.LocalDateTime : NoDate;
            set => Message.Date = value;
        }

        /// <summary>From the newest Received header, else the sent date, else the file's time.</summary>
        public DateTime ReceivedTime
        {
            get
            {
                string received = Header("Received");
                DateTimeOffset d;
                if (received != null && received.Contains(";") && DateUtils.TryParse(received.Substring(received.LastIndexOf(';') + 1), out d)) return d.LocalDateTime;
                if (Message.Headers.Contains(HeaderId.Date)) return Message.Date.LocalDateTime;
                return FilePath == null ? NoDate : File.GetLastWriteTime(FilePath);
            }
        }

        public DateTime CreationTime => FilePath == null ? DateTime.Now : File.GetCreationTime(FilePath);
        public DateTime LastModificationTime => FilePath == null ? DateTime.Now : File.GetLastWriteTime(FilePath);
        public int Size => FilePath == null ? 0 : (int)new FileInfo(FilePath).Length;

        public bool UnRead
        {
            get => !(Header("Status") ?? "").Contains("R");
            set => SetHeader("Status", value ? "O" : "RO");
        }

        public bool Sent => Header("X-Unsent") == null;

        /// <summary>Outlook's form: names separated by ", "; written to the Keywords header.</summary>
        public string Categories
        {
            get => string.Join(", ", SplitCategories(Header("Keywords")));
            set => SetHeader("Keywords", string.Join(", ", SplitCategories(value)));
        }

        public static IEnumerable<string> SplitCategories(string s) =>
            (s ?? "").Split(',', ';').Select(c => c.Trim()).Where(c => c.Length > 0).Distinct();

        /// <summary>OlImportance: 0 low, 1 normal, 2 high.</summary>
        public int Importance
        {
            get { string v = (Header("Importance") ?? "").ToLowerInvariant(); return v == "low" ? 0 : v == "high" ? 2 : 1; }
            set => SetHeader("Importance", value == 0 ? "low" : value == 2 ? "high" : "normal");
        }

        /// <summary>Hex of the Thread-Index header, as Outlook shows it.</summary>
        public string ConversationIndex
        {
            get
            {
                try { return BitConverter.ToString(Convert.FromBase64String(Header("Thread-Index") ?? "")).Replace("-", ""); }
                catch (FormatException) { return ""; }
            }
            set => SetHeader("Thread-Index", string.IsNullOrEmpty(value) ? null :
                Convert.ToBase64String(Enumerable.Range(0, value.Length / 2).Select(i => Convert.ToByte(value.Substring(2 * i, 2), 16)).ToArray()));
        }

        public string ConversationTopic => Header("Thread-Topic") ?? Regex.Replace(Subject, @"^((RE|FW|FWD|AW|WG)\s*:\s*)+", "", RegexOptions.IgnoreCase);

        /// <summary>A property by its Outlook name, for Find filters and table queries.</summary>
        public object GetProperty(string name)
        {
            switch (name)
            {
                case "EntryID": return EntryID;
                case "Subject": return Subject;
                case "Body": return Body;
                case "HTMLBody": return HTMLBody;
                case "To": return To;
                case "CC": return CC;
                case "BCC": return BCC;
                case "SenderName": return SenderName;
                case "SenderEmailAddress": return SenderEmailAddress;
                case "Categories": return Categories;
                case "MessageClass": return MessageClass;
                case "UnRead": return UnRead;
                case "SentOn": return SentOn;
                case "ReceivedTime": return ReceivedTime;
                case "CreationTime": return CreationTime;
                case "LastModificationTime": return LastModificationTime;
                case "Size": return Size;
                case "Importance": return Importance;
                case "ConversationIndex": return ConversationIndex;
                case "ConversationTopic": return ConversationTopic;
                default: return Get(name);
            }
        }

        public List<MailAttachment> Attachments { get { var _ = Message; return parts.Select(p => new MailAttachment(this, p)).ToList(); } }

        public MailAttachment AddAttachment(string fileName, byte[] data, string displayName)
        {
            var _ = Message;
            var part = new MimePart(MimeTypes.GetMimeType(fileName)) {
                Content = new MimeContent(new MemoryStream(data)),
                ContentDisposition = new ContentDisposition(ContentDisposition.Attachment),
                ContentTransferEncoding = ContentEncoding.Base64,
                FileName = Path.GetFileName(fileName) };
            if (!string.IsNullOrEmpty(displayName) && displayName != part.FileName) part.ContentDescription = displayName;
            parts.Add(part);
            bodyDirty = true;
            return new MailAttachment(this, part);
        }

        /// <summary>Attaches another mail as a message/rfc822 part.</summary>
        public MailAttachment AddMessage(StoredMail mail, string displayName)
        {
            var _ = Message;
            var part = new MessagePart { Message = mail.Message, ContentDisposition = new ContentDisposition(ContentDisposition.Attachment) };
            part.ContentDisposition.FileName = (string.IsNullOrEmpty(displayName) ? mail.Subject : displayName) + ".eml";
            parts.Add(part);
            bodyDirty = true;
            return new MailAttachment(this, part);
        }

        internal void RemovePart(MimeEntity part) { var _ = Message; parts.Remove(part); bodyDirty = true; }
        internal void PartChanged() => bodyDirty = true;

        /// <summary>Writes the item to its file (a new file in its folder the first time).</summary>
        public void Save()
        {
            var m = Message;
            if (bodyDirty)
            {
                var b = new BodyBuilder { TextBody = text, HtmlBody = html };
                foreach (var p in parts)
                    if (p.ContentId != null && !p.IsAttachment) b.LinkedResources.Add(p); else b.Attachments.Add(p);
                m.Body = b.ToMessageBody();
                bodyDirty = false;
            }
            bool added = FilePath == null;
            if (added) FilePath = Folder.NewPath(null);
            m.WriteTo(FilePath);
            if (added) Mailbox.RaiseAdded(Folder, this); else Mailbox.RaiseChanged(Folder, this);
        }

        /// <summary>Moves the item's file into another folder; the item (and its EntryID) follows it.</summary>
        public StoredMail Move(MailFolder dest)
        {
            if (FilePath == null) { Folder = dest; Save(); return this; }
            if (dest.Same(Folder)) return this;
            MailFolder old = Folder;
            string path = dest.NewPath(Path.GetFileName(FilePath));
            File.Move(FilePath, path);
            FilePath = path;
            Folder = dest;
            Mailbox.RaiseRemoved(old);
            Mailbox.RaiseAdded(dest, this);
            return this;
        }

        public StoredMail CopyTo(MailFolder dest)
        {
            if (FilePath == null) Save();
            string path = dest.NewPath(Path.GetFileName(FilePath));
            File.Copy(FilePath, path);
            var copy = new StoredMail(dest, path);
            Mailbox.RaiseAdded(dest, copy);
            return copy;
        }

        /// <summary>Moves the item to Deleted Items, or removes its file when it is there already or when asked to.</summary>
        public void Delete(bool permanently)
        {
            MailFolder deleted = Mailbox.GetDefaultFolder(3);
            if (!permanently && !Folder.Same(deleted)) { Move(deleted); return; }
            if (FilePath == null) return;
            File.Delete(FilePath);
            FilePath = null;
            Mailbox.RaiseRemoved(Folder);
        }

        /// <summary>Sends the mail: it gets its date and message id and is kept in Sent Items (no delivery here).</summary>
        public void Send()
        {
            var m = Message;
            m.Headers.RemoveAll("X-Unsent");
            m.Date = DateTimeOffset.Now;
            if (m.MessageId == null) m.MessageId = MimeUtils.GenerateMessageId();
            UnRead = false;
            if (FilePath == null) Folder = Mailbox.GetDefaultFolder(5);
            Save();
            // The item goes straight to Sent Items and stays usable, where Outlook passes it
            // through the Outbox and the object can no longer be used after Send.
            Move(Mailbox.GetDefaultFolder(5));
        }

        /// <summary>A new unsaved reply (to the sender, or to everyone) or forward in Drafts, quoting this mail.</summary>
        public StoredMail Respond(bool forward, bool all)
        {
            var r = Mailbox.GetDefaultFolder(16).NewItem("IPM.Note");
            var m = Message;
            r.Subject = (forward ? "FW: " : "RE: ") + ConversationTopic;
            if (!forward)
            {
                r.Message.To.AddRange(m.ReplyTo.Count > 0 ? m.ReplyTo : m.From);
                if (all)
                {
                    // As Outlook: the profile's own addresses (accounts.txt of the mailbox) stay out of To.
                    string accounts = Path.Combine(Mailbox.Root, "accounts.txt"), own = File.Exists(accounts) ? File.ReadAllText(accounts) : "";
                    r.Message.To.AddRange(m.To.Mailboxes.Where(x => !r.Message.To.Mailboxes.Any(y => y.Address == x.Address)
                        && !Regex.IsMatch(own, @"(^|[\s<])" + Regex.Escape(x.Address) + @"($|[\s>])", RegexOptions.IgnoreCase | RegexOptions.Multiline)));
                    r.Message.Cc.AddRange(m.Cc);
                }
                if (m.MessageId != null) { r.Message.InReplyTo = m.MessageId; r.Message.References.Add(m.MessageId); }
            }
            else foreach (var p in parts) { r.parts.Add(p); r.bodyDirty = true; }
            r.SetHeader("Thread-Topic", ConversationTopic);
            // The child block is the leading 10 hex digits of the current UTC ticks, where Outlook
            // builds its 5 bytes from the time since the parent's header plus random bits.
            if (ConversationIndex.Length > 0) r.ConversationIndex = ConversationIndex + DateTime.UtcNow.Ticks.ToString("X10").Substring(0, 10);
            string head = "From: " + SenderName + "\r\nSent: " + SentOn + "\r\nTo: " + To + "\r\nSubject: " + Subject;
            r.Body = "\r\n\r\n-----Original Message-----\r\n" + head + "\r\n\r\n" + Body;
            if (BodyFormat == 2) r.HTMLBody = "<html><body><br><hr><p>" + WebUtility.HtmlEncode(head).Replace("\r\n", "<br>") + "</p>" + HTMLBody + "</body></html>";
            return r;
        }
    }

    /// <summary>One attachment of a stored mail (a MIME part, or an attached message).</summary>
    public sealed class MailAttachment
    {
        public StoredMail Mail { get; }
        public MimeEntity Part { get; }

        internal MailAttachment(StoredMail mail, MimeEntity part) { Mail = mail; Part = part; }

        public bool IsMessage => Part is MessagePart;
        public string FileName => Part is MimePart p ? p.FileName ?? "" : Part.ContentDisposition?.FileName ?? ((MessagePart)Part).Message.Subject + ".eml";
        public string DisplayName => (Part as MimePart)?.ContentDescription ?? (IsMessage ? ((MessagePart)Part).Message.Subject : FileName);
        public string ContentId { get => Part.ContentId; set { Part.ContentId = value; Mail.PartChanged(); } }
        public string ContentLocation { get => Part.ContentLocation?.ToString(); set { Part.ContentLocation = value == null ? null : new Uri(value, UriKind.RelativeOrAbsolute); Mail.PartChanged(); } }
        /// <summary>Inline parts (pictures of the HTML body) are hidden in Outlook's attachment list.</summary>
        public bool Hidden
        {
            get => Part.ContentDisposition == null ? Part.ContentId != null : Part.ContentDisposition.Disposition == ContentDisposition.Inline;
            set
            {
                string name = Part.ContentDisposition?.FileName;
                Part.ContentDisposition = new ContentDisposition(value ? ContentDisposition.Inline : ContentDisposition.Attachment) { FileName = name };
                Mail.PartChanged();
            }
        }
        public DateTime CreationTime => Part.ContentDisposition?.CreationDate?.LocalDateTime ?? Mail.CreationTime;
        public DateTime LastModificationTime => Part.ContentDisposition?.ModificationDate?.LocalDateTime ?? Mail.LastModificationTime;

        public byte[] Data
        {
            get
            {
                var s = new MemoryStream();
                if (Part is MessagePart mp) mp.Message.WriteTo(s); else ((MimePart)Part).Content?.DecodeTo(s);
                return s.ToArray();
            }
        }

        public int Size => Data.Length;
        public StoredMail EmbeddedMessage => Part is MessagePart mp ? new StoredMail(Mail.Folder, mp.Message) : null;
        public void SaveAsFile(string path) => File.WriteAllBytes(path, Data);
        public void Delete() => Mail.RemovePart(Part);
    }
}
