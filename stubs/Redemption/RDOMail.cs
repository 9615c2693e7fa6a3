// Stand-in for Interop.Redemption: messages (RDOMail; RDOContactItem is one), their sender,
// recipients, attachments and MAPI properties. Each message is an .eml file of the mailbox
// (stubs/MailboxStore); Save(), Move(), Delete() and Send() change the files.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using MailboxStore;

namespace Redemption
{
    public class RDOMail
    {
        internal readonly RDOSessionClass session;
        internal readonly StoredMail Stored;

        internal RDOMail(RDOSessionClass session, StoredMail stored) { this.session = session; Stored = stored; }

        internal static RDOMail Wrap(RDOSessionClass session, StoredMail m) => m.IsContact ? new RDOContactItem(session, m) : new RDOMail(session, m);

        public string EntryID => Stored.EntryID;
        public string MessageClass { get => Stored.MessageClass; set => Stored.MessageClass = value; }
        public string Subject { get => Stored.Subject; set => Stored.Subject = value; }
        public string Body { get => Stored.Body; set => Stored.Body = value; }
        public string HTMLBody { get => Stored.HTMLBody; set => Stored.HTMLBody = value; }
        /// <summary>1 plain, 2 HTML (rdoBodyFormat).</summary>
        public int BodyFormat { get => Stored.BodyFormat; set => Stored.BodyFormat = value; }
        public int InternetCodepage { get => int.TryParse(Stored.Get("InternetCodepage"), out int c) ? c : 65001; set => Stored.Set("InternetCodepage", value.ToString()); }
        public string To { get => Stored.To; set => Stored.To = value; }
        public string CC { get => Stored.CC; set => Stored.CC = value; }
        public string BCC { get => Stored.BCC; set => Stored.BCC = value; }
        public string SenderName => Stored.SenderName;
        public string SenderEmailAddress => Stored.SenderEmailAddress;
        /// <summary>
        /// Always "SMTP" in this stub, as is RDOAddressEntry.Type. Redemption reports "EX" for a
        /// sender held as an Exchange address.
        /// </summary>
        public string SenderEmailType => "SMTP";
        public RDOAddressEntry Sender => Stored.SenderEmailAddress.Length == 0 ? null : new RDOAddressEntry(Stored.SenderName, Stored.SenderEmailAddress);
        public DateTime SentOn => Stored.SentOn;
        public DateTime ReceivedTime => Stored.ReceivedTime;
        public DateTime CreationTime => Stored.CreationTime;
        public DateTime LastModificationTime => Stored.LastModificationTime;
        public bool UnRead { get => Stored.UnRead; set => Stored.UnRead = value; }
        public bool Sent => Stored.Sent;
        public int Size => Stored.Size;
        public int Importance { get => Stored.Importance; set => Stored.Importance = value; }
        public string Categories { get => Stored.Categories; set => Stored.Categories = value; }
        public string ConversationIndex { get => Stored.ConversationIndex; set => Stored.ConversationIndex = value; }
        public string ConversationTopic => Stored.ConversationTopic;
        public object Parent => new RDOFolder(session, Stored.Folder);
        public RDOStore Store => new RDOStore(session);
        public RDORecipients Recipients => new RDORecipients(Stored);
        public RDOAttachments Attachments => new RDOAttachments(this);

        /// <summary>MAPI properties by tag: PR_ICON_INDEX is worked out from the mail; others are kept as X-Prop-0x... headers.</summary>
        public RDOFields Fields => new RDOFields(tag =>
        {
            // PR_ICON_INDEX is worked out on every read. Unsent mail, or mail in Sent Items (5) or
            // Outbox (4), gives -1; a received unread mail gives 257; a read one gives 256. A
            // value written to this tag goes into a header that this branch never reads.
            if (tag == 0x10800003)
                return !Stored.Sent || Stored.Folder.Same(Stored.Mailbox.GetDefaultFolder(5)) || Stored.Folder.Same(Stored.Mailbox.GetDefaultFolder(4)) ? -1 : Stored.UnRead ? 257 : 256;
            // Every other tag comes back as the header's string, or null when the header is
            // absent, whatever type the tag names. Redemption gives typed values, such as an int
            // for a tag ending in 0003.
            string v = Stored.Header("X-Prop-0x" + tag.ToString("X8"));
            return v;
        }, (tag, value) => Stored.SetHeader("X-Prop-0x" + tag.ToString("X8"), Convert.ToString(value)));

        public void Save() => Stored.Save();

        /// <summary>Flags (redDeleteFlags): 1 moves to Deleted Items, 0 and 2 delete the file.</summary>
        public void Delete(object DeleteFlags = null) => Stored.Delete(DeleteFlags == null || Convert.ToInt32(DeleteFlags) != 1);

        public RDOMail Move(RDOFolder DestFolder) { Stored.Move(DestFolder.folder); return this; }
        public RDOMail CopyTo(object DestFolder) => Wrap(session, Stored.CopyTo(((RDOFolder)DestFolder).folder));
        public void Send() => Stored.Send();
        public RDOMail Reply() => new RDOMail(session, Stored.Respond(false, false));
        public RDOMail ReplyAll() => new RDOMail(session, Stored.Respond(false, true));
        public RDOMail Forward() => new RDOMail(session, Stored.Respond(true, false));

        /// <summary>Shows the message in a window (modal when asked).</summary>
        public void Display(object Modal = null, object ParentWnd = null)
        {
            // ParentWnd is ignored in this stub, unlike Redemption, which uses it as the window's
            // parent.
            var form = Views.MailForm(Stored);
            if (Modal is bool modal && modal) form.ShowDialog(); else form.Show();
        }
    }

    public class RDOContactItem : RDOMail
    {
        internal RDOContactItem(RDOSessionClass session, StoredMail stored) : base(session, stored) { }

        string P(string name) => Stored.Get(name);
        void P(string name, string value) => Stored.Set(name, value);

        public string FullName { get => P("FullName"); set { P("FullName", value); Stored.Subject = value; } }
        public string FirstName { get => P("FirstName"); set => P("FirstName", value); }
        public string MiddleName { get => P("MiddleName"); set => P("MiddleName", value); }
        public string LastName { get => P("LastName"); set => P("LastName", value); }
        public string FileAs { get => P("FileAs"); set => P("FileAs", value); }
        public string CompanyName { get => P("CompanyName"); set => P("CompanyName", value); }
        public string JobTitle { get => P("JobTitle"); set => P("JobTitle", value); }
        public string Email1Address { get => P("Email1Address"); set => P("Email1Address", value); }
        public string Email2Address { get => P("Email2Address"); set => P("Email2Address", value); }
        public string Email3Address { get => P("Email3Address"); set => P("Email3Address", value); }
        public string BusinessTelephoneNumber { get => P("BusinessTelephoneNumber"); set => P("BusinessTelephoneNumber", value); }
        public string Business2TelephoneNumber { get => P("Business2TelephoneNumber"); set => P("Business2TelephoneNumber", value); }
        public string BusinessFaxNumber { get => P("BusinessFaxNumber"); set => P("BusinessFaxNumber", value); }
        public string HomeTelephoneNumber { get => P("HomeTelephoneNumber"); set => P("HomeTelephoneNumber", value); }
        public string Home2TelephoneNumber { get => P("Home2TelephoneNumber"); set => P("Home2TelephoneNumber", value); }
        public string HomeFaxNumber { get => P("HomeFaxNumber"); set => P("HomeFaxNumber", value); }
        public string MobileTelephoneNumber { get => P("MobileTelephoneNumber"); set => P("MobileTelephoneNumber", value); }
        public string CallbackTelephoneNumber { get => P("CallbackTelephoneNumber"); set => P("CallbackTelephoneNumber", value); }
        public string OtherTelephoneNumber { get => P("OtherTelephoneNumber"); set => P("OtherTelephoneNumber", value); }
        public string PagerNumber { get => P("PagerNumber"); set => P("PagerNumber", value); }
    }

    /// <summary>MAPI properties by tag (C# has no indexed properties: Fields[tag] goes through this).</summary>
    public class RDOFields
    {
        readonly Func<int, object> get;
        readonly Action<int, object> set;

        internal RDOFields(Func<int, object> get, Action<int, object> set) { this.get = get; this.set = set; }

        public object this[object PropTag] { get => get(Convert.ToInt32(PropTag)); set => set(Convert.ToInt32(PropTag), value); }
    }

    public class RDOAddressEntry
    {
        internal RDOAddressEntry(string name, string address) { Name = name; Address = address; }

        public string Name { get; }
        public string Address { get; }
        public string SMTPAddress => Address;
        public string Type => "SMTP";
    }

    public class RDORecipient
    {
        internal RDORecipient(string name, string address, int type) { Name = name; Address = address; Type = type; }

        public string Name { get; }
        public string Address { get; }
        /// <summary>1 To, 2 CC, 3 BCC.</summary>
        public int Type { get; }
        public RDOAddressEntry AddressEntry => new RDOAddressEntry(Name, Address);
    }

    public class RDORecipients : IEnumerable
    {
        readonly StoredMail mail;

        internal RDORecipients(StoredMail mail) { this.mail = mail; }

        public int Count => mail.Recipients.Count;
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public RDORecipient this[object Index] => Item(Index);
        public RDORecipient Item(object Index) { var r = mail.Recipients[Convert.ToInt32(Index) - 1]; return new RDORecipient(r.Item1, r.Item2, r.Item3); }
        public RDORecipient Add(string Name) { mail.AddRecipient(Name, 1); return Item(Count); }
        public void Remove(int Index) => mail.RemoveRecipient(Index - 1);
        /// <summary>
        /// Resolving here only checks that each address contains "@". Nothing is looked up in an
        /// address book as Redemption does, and names and addresses stay as given.
        /// </summary>
        public bool ResolveAll() => mail.Recipients.All(r => r.Item2.Contains("@"));
        public IEnumerator GetEnumerator() => mail.Recipients.Select(r => new RDORecipient(r.Item1, r.Item2, r.Item3)).ToList().GetEnumerator();
    }

    public class RDOAttachments : IEnumerable
    {
        readonly RDOMail mail;

        internal RDOAttachments(RDOMail mail) { this.mail = mail; }

        public int Count => mail.Stored.Attachments.Count;
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public RDOAttachment this[object Index] => Item(Index);
        public RDOAttachment Item(object Index) => new RDOAttachment(mail, mail.Stored.Attachments[Convert.ToInt32(Index) - 1]);

        /// <summary>Source: a file path, another message (attached as a message) or another message's attachment (copied).</summary>
        public RDOAttachment Add(object Source, object Type = null, object Position = null, object DisplayName = null)
        {
            // Type and Position are ignored in this stub, so a file is always attached by value,
            // never by reference or as an OLE object.
            string name = DisplayName as string;
            MailAttachment a = Source is RDOMail m ? mail.Stored.AddMessage(m.Stored, name)
                : Source is RDOAttachment other ? (other.Attachment.IsMessage ? mail.Stored.AddMessage(other.Attachment.EmbeddedMessage, name) : mail.Stored.AddAttachment(other.FileName, other.Attachment.Data, name))
                : mail.Stored.AddAttachment((string)Source, File.ReadAllBytes((string)Source), name);
            return new RDOAttachment(mail, a);
        }

        public IEnumerator GetEnumerator() => mail.Stored.Attachments.Select(a => new RDOAttachment(mail, a)).ToList().GetEnumerator();
    }

    public class RDOAttachment
    {
        readonly RDOMail mail;
        internal readonly MailAttachment Attachment;

        internal RDOAttachment(RDOMail mail, MailAttachment attachment) { this.mail = mail; Attachment = attachment; }

        /// <summary>
        /// Only olEmbeddeditem or olByValue come back here; olByReference and olOLE never do.
        /// </summary>
        public rdoAttachmentType Type => Attachment.IsMessage ? rdoAttachmentType.olEmbeddeditem : rdoAttachmentType.olByValue;
        public string FileName => Attachment.FileName;
        public string DisplayName => Attachment.DisplayName;
        public int FileSize => Attachment.Size;
        public bool Hidden { get => Attachment.Hidden; set => Attachment.Hidden = value; }
        public DateTime CreationTime => Attachment.CreationTime;
        public DateTime LastModificationTime => Attachment.LastModificationTime;
        /// <summary>The content as byte[].</summary>
        public object AsArray => Attachment.Data;
        public RDOMail EmbeddedMsg => Attachment.IsMessage ? new RDOMail(mail.session, Attachment.EmbeddedMessage) : null;

        /// <summary>PR_ATTACH_CONTENT_ID (0x3712001E), PR_ATTACH_CONTENT_LOCATION (0x3713001E), PR_ATTACH_MIME_TAG (0x370E001E).</summary>
        public RDOFields Fields => new RDOFields(tag =>
            tag == 0x3712001E ? Attachment.ContentId : tag == 0x3713001E ? Attachment.ContentLocation : tag == 0x370E001E ? (object)Attachment.Part.ContentType.MimeType : null,
            (tag, value) => set_Fields(tag, value));

        /// <summary>
        /// Only PR_ATTACH_CONTENT_ID and PR_ATTACH_CONTENT_LOCATION can be written in this stub,
        /// and any other tag throws. Tags beyond the three listed read as null, whereas Redemption
        /// reads and writes most properties of an attachment.
        /// </summary>
        public void set_Fields(object PropTag, object Value)
        {
            int tag = Convert.ToInt32(PropTag);
            if (tag == 0x3712001E) Attachment.ContentId = Convert.ToString(Value);
            else if (tag == 0x3713001E) Attachment.ContentLocation = Convert.ToString(Value);
            else throw new NotSupportedException("Property tag 0x" + tag.ToString("X8") + " of an attachment is not kept.");
        }

        public void SaveAsFile(string Path) => Attachment.SaveAsFile(Path);
        /// <summary>Changes of an attachment are held in its message at once; the message's Save writes them.</summary>
        public void Save() { }
        public void Delete() => Attachment.Delete();
    }
}
