// Stand-in for the Outlook primary interop assembly: mail and contact items, their attachments and
// recipients. Each item is an .eml file of the mailbox (stubs/MailboxStore); Save(), Move(),
// Delete() and Send() change the files. (Attachment and Recipient objects are not declared by name:
// the project's own model has types of those names beside "using Microsoft.Office.Interop.Outlook".)
using System;
using System.Collections;
using System.IO;
using System.Linq;
using MailboxStore;

namespace Microsoft.Office.Interop.Outlook
{
    /// <summary>What mail and contact items share.</summary>
    public abstract class OutlookItem
    {
        internal readonly ApplicationClass app;
        internal readonly StoredMail Stored;
        bool dirty;

        internal OutlookItem(ApplicationClass app, StoredMail stored) { this.app = app; Stored = stored; dirty = stored.FilePath == null; }

        internal static OutlookItem Wrap(ApplicationClass app, StoredMail m) => m.IsContact ? (OutlookItem)new ContactItem(app, m) : new MailItem(app, m);

        protected void Touch() => dirty = true;

        public Application Application => app;
        public NameSpace Session => app.Session;
        public object Parent => new Folder(app, Stored.Folder);
        public string EntryID => Stored.EntryID;
        public string MessageClass { get => Stored.MessageClass; set { Stored.MessageClass = value; Touch(); } }
        public virtual string Subject { get => Stored.Subject; set { Stored.Subject = value; Touch(); } }
        public string Body { get => Stored.Body; set { Stored.Body = value; Touch(); } }
        public string Categories { get => Stored.Categories; set { Stored.Categories = value; Touch(); } }
        /// <summary>As in Outlook, the read state of a stored item changes at once (no Save needed).</summary>
        public bool UnRead { get => Stored.UnRead; set { Stored.UnRead = value; if (Stored.FilePath == null) Touch(); else Stored.Save(); } }
        public OlImportance Importance { get => (OlImportance)Stored.Importance; set { Stored.Importance = (int)value; Touch(); } }
        public DateTime CreationTime => Stored.CreationTime;
        public DateTime LastModificationTime => Stored.LastModificationTime;
        public int Size => Stored.Size;
        public bool Saved => !dirty;
        public Attachments Attachments => new Attachments(this);

        /// <summary>The item's window (made on first use, shown by Display or Activate).</summary>
        public Inspector GetInspector => app.Inspectors.Add(this);

        public void Save() { Stored.Save(); dirty = false; }
        public void Delete() => Stored.Delete(false);
        public object Move(MAPIFolder DestFldr) { Stored.Move(DestFldr.folder); return this; }
        public object Copy() => Wrap(app, Stored.CopyTo(Stored.Folder));
        public void Display(object Modal = null) => GetInspector.Display(Modal);

        public void Close(OlInspectorClose SaveMode)
        {
            Inspector i = app.Inspectors.Cast<Inspector>().FirstOrDefault(x => x.CurrentItem == this);
            if (i != null) ((_Inspector)i).Close(SaveMode); else if (SaveMode == OlInspectorClose.olSave) Save();
        }
    }

    public class MailItem : OutlookItem
    {
        internal MailItem(ApplicationClass app, StoredMail stored) : base(app, stored) { }

        public OlObjectClass Class => OlObjectClass.olMail;
        public string HTMLBody { get => Stored.HTMLBody; set { Stored.HTMLBody = value; Touch(); } }
        public OlBodyFormat BodyFormat { get => (OlBodyFormat)Stored.BodyFormat; set { Stored.BodyFormat = (int)value; Touch(); } }
        public string To { get => Stored.To; set { Stored.To = value; Touch(); } }
        public string CC { get => Stored.CC; set { Stored.CC = value; Touch(); } }
        public string BCC { get => Stored.BCC; set { Stored.BCC = value; Touch(); } }
        public string SenderName => Stored.SenderName;
        public string SenderEmailAddress => Stored.SenderEmailAddress;
        public DateTime SentOn => Stored.SentOn;
        public DateTime ReceivedTime => Stored.ReceivedTime;
        public bool Sent => Stored.Sent;
        public string ConversationIndex => Stored.ConversationIndex;
        public string ConversationTopic => Stored.ConversationTopic;
        public Recipients Recipients => new Recipients(this);
        public OlFlagStatus FlagStatus { get => (OlFlagStatus)(int.TryParse(Stored.Get("FlagStatus"), out int f) ? f : 0); set { Stored.Set("FlagStatus", ((int)value).ToString()); Touch(); } }
        public string FlagRequest { get => Stored.Header("X-Message-Flag") ?? ""; set { Stored.SetHeader("X-Message-Flag", value); Touch(); } }

        /// <summary>Raises the application's ItemSend; unless cancelled the mail goes to Sent Items.</summary>
        public void Send()
        {
            if (app.OnItemSend(this)) Stored.Send();
            Close(OlInspectorClose.olDiscard);
        }

        public MailItem Reply() => new MailItem(app, Stored.Respond(false, false));
        public MailItem ReplyAll() => new MailItem(app, Stored.Respond(false, true));
        public MailItem Forward() => new MailItem(app, Stored.Respond(true, false));
    }

    public class ContactItem : OutlookItem
    {
        internal ContactItem(ApplicationClass app, StoredMail stored) : base(app, stored) { }

        string P(string name) => Stored.Get(name);
        void P(string name, string value) { Stored.Set(name, value); Touch(); }

        public OlObjectClass Class => OlObjectClass.olContact;
        public override string Subject { get => FullName; set => FullName = value; }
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

    /// <summary>An item's attachments, 1-based; Add takes a file path or another item (attached as a message).</summary>
    public class Attachments : IEnumerable
    {
        readonly OutlookItem item;

        internal Attachments(OutlookItem item) { this.item = item; }

        public int Count => item.Stored.Attachments.Count;

        /// <summary>The attachment's file name by 1-based index.</summary>
        public object this[object Index] => item.Stored.Attachments[Convert.ToInt32(Index) - 1].FileName;

        /// <summary>
        /// Type and Position are ignored, and the result is the attachment's file name rather than
        /// the Attachment object Outlook returns.
        /// </summary>
        public object Add(object Source, object Type = null, object Position = null, object DisplayName = null)
        {
            MailAttachment a = Source is OutlookItem other
                ? item.Stored.AddMessage(other.Stored, DisplayName as string)
                : item.Stored.AddAttachment((string)Source, File.ReadAllBytes((string)Source), DisplayName as string);
            return a.FileName;
        }

        public void Remove(int Index) => item.Stored.Attachments[Index - 1].Delete();
        public IEnumerator GetEnumerator() => item.Stored.Attachments.Select(a => a.FileName).ToList().GetEnumerator();
    }

    /// <summary>A mail's recipients (To, CC, BCC), 1-based; items are their display names.</summary>
    public class Recipients : IEnumerable
    {
        readonly OutlookItem item;

        internal Recipients(OutlookItem item) { this.item = item; }

        public int Count => item.Stored.Recipients.Count;
        public object this[object Index] => item.Stored.Recipients[Convert.ToInt32(Index) - 1].Item1;
        /// <summary>
        /// Every name is added with type 1 and the name itself is returned, where Outlook returns a
        /// Recipient object.
        /// </summary>
        public object Add(string Name) { item.Stored.AddRecipient(Name, 1); return Name; }
        public void Remove(int Index) => item.Stored.RemoveRecipient(Index - 1);
        /// <summary>
        /// Outlook resolves each recipient against its address books; this stub returns true only
        /// when the second element of every recipient tuple contains "@", and also returns true
        /// when there are no recipients.
        /// </summary>
        public bool ResolveAll() => item.Stored.Recipients.All(r => r.Item2.Contains("@"));
        public IEnumerator GetEnumerator() => item.Stored.Recipients.Select(r => r.Item1).ToList().GetEnumerator();
    }
}
