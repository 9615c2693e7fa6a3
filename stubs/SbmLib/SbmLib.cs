// Stand-in for SbmLib (Interop.SbmLib), the older mail-analysis engine (a COM library that can't be
// had here): the engine CSbmApi / CSbmApiClass, the contact book CAddressBookClass, and the
// rosters and contact items it hands back. Only the members the product calls; the work is done
// by the engine core shared with the CeMLib stand-in.
using System.Collections.Generic;
using ElmEngineCore;

namespace SbmLib
{
    /// <summary>
    /// Imitates the mail-analysis engine's COM surface over the shared engine core. A mail is built
    /// up in steps: the Envelope fields, ImageInfo and the SbmApi_set* recipient and attachment
    /// calls fill a pending mail. SbmApi_AnalyCem then copies the envelope into it and passes it
    /// with the HTML to Engine.Analyze. It also resets the pending mail, the envelope and the info
    /// strings for the next mail. The retrieval, roster and contact-book calls read back through
    /// the same Engine and ContactBook, and hand out contacts through cursor-based first/next
    /// pairs.
    /// </summary>
    public enum INFOR_TYPE
    {
        IT_ADDPHONE = 1, IT_MOBILE, IT_OFFICEPHONE, IT_OFFICEFAX, IT_OTHERPHONE, IT_PAGER, IT_USEDPHONE
    }

    public interface IContactItem
    {
        int GetId();
        string GetName();
        /// <summary>All addresses, comma separated.</summary>
        string GetEmail();
        /// <summary>First phone (type IT_USEDPHONE); returns 0 when there is none.</summary>
        int GetFirstInfor(out int type, out string infor);
        int GetNextInfor(out int type, out string infor);
    }

    public interface IRoster
    {
        IContactItem GetFirstRsItem(out int count);
        IContactItem GetNextRsItem(out int count);
    }

    public class SbmOptions
    {
        public string DbPath3_2 { get; set; }
        public string DbPathContent { get; set; }
        public string DbPathContact { get; set; }
        public short Rebuild { get; set; }
        public short DeleteRegister { get; set; }
    }

    public class Envelope
    {
        public string storeID, From, SenderName, ConverIndex, StrSent, strReceive, To, CC, Subject, Mso;
        public long sendTime, receiveTime;
        public int IsUnread, EmailType, EmailSize;
    }

    public interface CSbmApi
    {
        CAddressBookClass contactBook { get; set; }
        SbmOptions Options { get; }
        Envelope Envelope { get; }
        /// <summary>"md5|name|md5|name..." of the mail's attachments (their details come by SbmApi_setAttachment).</summary>
        string AttachmentInfo { get; set; }
        /// <summary>"name@key|md5|name@key|md5..." of the mail's embedded images.</summary>
        string ImageInfo { get; set; }
        void SbmApi_OpenDB();
        void StartParse(string workingFolder);
        void EndParse();
        void SbmApi_setToNameEmail(string name, string email);
        void SbmApi_setCCNameEmail(string name, string email);
        void SbmApi_setSCNameEmail(string name, string email);
        void SbmApi_setAttachment(int index, string name, int size, string md5, int created, int modified);
        void SbmApi_StartBuildSBM();
        /// <summary>Analyses the mail set up so far; recode is 1 when it was stored.</summary>
        void SbmApi_AnalyCem(string html, out int emailID, out int recode);
        void SbmApi_EndBuildSBM();
    }

    /// <summary>The engine: opens the databases named in Options, analyses mails and reads conversations back.</summary>
    public class CSbmApiClass : CSbmApi
    {
        internal readonly Engine Engine = new Engine();
        private MailInput _mail = new MailInput();

        public CSbmApiClass() { Options = new SbmOptions(); Envelope = new Envelope(); }

        public CAddressBookClass contactBook { get; set; }
        public SbmOptions Options { get; private set; }
        public Envelope Envelope { get; private set; }
        public string AttachmentInfo { get; set; }
        public string ImageInfo { get; set; }

        public void SbmApi_OpenDB()
        {
            Engine.DbPath3_2 = Options.DbPath3_2;
            Engine.DbPathContent = Options.DbPathContent;
            Engine.DbPathContact = Options.DbPathContact;
            Engine.OpenDB();
        }

        public void StartParse(string workingFolder) { Engine.WorkingFolder = workingFolder; }
        public void EndParse() { }
        public void SbmApi_setToNameEmail(string name, string email) { _mail.Recipients.Add(new[] { name, email, "0" }); }
        public void SbmApi_setCCNameEmail(string name, string email) { _mail.Recipients.Add(new[] { name, email, "1" }); }
        public void SbmApi_setSCNameEmail(string name, string email) { _mail.Recipients.Add(new[] { name, email, "2" }); }
        public void SbmApi_setAttachment(int index, string name, int size, string md5, int created, int modified) { _mail.Attachments.Add(new object[] { name, size, md5, created, modified }); }
        public void SbmApi_StartBuildSBM() { }
        public void SbmApi_EndBuildSBM() { }

        public void SbmApi_AnalyCem(string html, out int emailID, out int recode)
        {
            Envelope e = Envelope;
            MailInput mail = _mail;
            mail.StoreID = e.storeID; mail.EntryID = e.Mso; mail.From = e.From; mail.SenderName = e.SenderName; mail.ConverIndex = e.ConverIndex;
            mail.StrSent = e.StrSent; mail.StrReceive = e.strReceive; mail.To = e.To; mail.CC = e.CC; mail.Subject = e.Subject;
            mail.SendTime = e.sendTime; mail.ReceiveTime = e.receiveTime; mail.IsUnread = e.IsUnread; mail.EmailType = e.EmailType; mail.EmailSize = e.EmailSize;
            string[] images = (ImageInfo ?? "").Split('|');
            for (int i = 0; i + 1 < images.Length; i += 2)
            {
                int at = images[i].IndexOf('@');
                mail.Images.Add(at < 0 ? new[] { images[i], "", images[i + 1] } : new[] { images[i].Substring(0, at), images[i].Substring(at + 1), images[i + 1] });
            }
            _mail = new MailInput();
            Envelope = new Envelope();
            AttachmentInfo = ImageInfo = null;
            // The engine's failures reach its callers as COM errors, as from the COM library.
            try { emailID = Engine.Analyze(mail, html, false); }
            catch (System.Exception ex) when (!(ex is System.Runtime.InteropServices.COMException)) { throw new System.Runtime.InteropServices.COMException(ex.Message); }
            recode = emailID > 0 ? 1 : 0;
        }

        public bool AnylyRoserWhenRetriveAem { set { Engine.RosterWhenRetrieve = value; } }

        /// <summary>Opens the retrieval of the conversation of entryID (see Engine.StartRetrieve for condition and type).</summary>
        public void SbmApi_StartRetrive(string entryID, string condition, int type, out string cc, out string aemEmailAddress, out string aemEmailName,
            out string aemIndexList, out string aemInfo, out int aemIndex, out int aemCount, out int emailID)
        {
            emailID = Engine.StartRetrieve(entryID, condition, type);
            aemCount = Engine.AemCount;
            cc = Engine.CurrentCC;
            Aem mail = Engine.CurrentMail;
            aemEmailAddress = aemEmailName = mail == null ? string.Empty : mail.Sender;
            aemIndex = mail == null ? 0 : mail.AemID;
            aemIndexList = aemIndex.ToString();
            aemInfo = mail == null ? string.Empty : mail.Subject;
        }

        public void SbmApi_EndRetrive() { Engine.EndRetrieve(); }

        public string SbmApi_GetConversationHead(int emailID) { return Engine.ConversationHead(emailID); }

        /// <summary>Message index (0 = newest) of the open retrieval; entryID is empty past the last one.</summary>
        public void SbmApi_Get_AEM(int index, bool reserved, out int aemIndex, out string aemList, out string entryID, out string from, out string sendTime,
            out string receivedTime, out string to, out string cc, out string subject, out string html, out int length, out bool isAvailable, out int headLength, out int sendSeconds)
        {
            Aem aem = Engine.GetAem(index, out html, out headLength);
            aemIndex = aem == null ? 0 : aem.AemID;
            aemList = aemIndex.ToString();
            entryID = aem == null ? string.Empty : aem.EntryID;
            from = aem == null ? string.Empty : aem.Sender;
            sendTime = aem == null ? string.Empty : Engine.SentText(aem);
            receivedTime = aem == null ? string.Empty : aem.Received;
            to = aem == null ? string.Empty : aem.To;
            cc = aem == null ? string.Empty : aem.Cc;
            subject = aem == null ? string.Empty : aem.Subject;
            length = aem == null ? 0 : html.Length - headLength;
            isAvailable = false;
            sendSeconds = aem == null ? 0 : (int)aem.Sent;
        }

        public IRoster GetRoster() { return new Roster(Engine.Roster()); }

        public IRoster GetCemRoseter(int emailID) { return new Roster(Engine.MailRoster(emailID)); }
    }

    /// <summary>The contact book: persons by name and address, in the database given to Open.</summary>
    public class CAddressBookClass
    {
        private readonly ContactBook _book = new ContactBook();
        private string[] _pending;
        private Cursor _found = new Cursor(new List<Person>());

        public void Open(string dbPath) { _book.Open(dbPath); }
        public void Save() { }

        /// <summary>Names a person (id "-1" for one not known yet); UpdateToBook writes it.</summary>
        public void SetNameEmail(string name, string id, string email) { _pending = new[] { name, email }; }
        public void UpdateToBook()
        {
            if (_pending != null) _book.PersonFor(_pending[0], _pending[1]);
            _pending = null;
        }

        public IContactItem SelectPerson2(string email, string name)
        {
            return ContactItem.Of(_book.Select(email, name));
        }

        public void FindPsnByNameEmail(string keyword) { _found = new Cursor(_book.Search(keyword)); }
        public IContactItem GetFirstFindRsItem(out int count) { return ContactItem.Of(_found.First(out count)); }
        public IContactItem GetNextFindRsItem(out int count) { return ContactItem.Of(_found.Next(out count)); }
    }

    internal class Roster : IRoster
    {
        private readonly Cursor _cursor;
        public Roster(List<Person> persons) { _cursor = new Cursor(persons); }
        public IContactItem GetFirstRsItem(out int count) { return ContactItem.Of(_cursor.First(out count)); }
        public IContactItem GetNextRsItem(out int count) { return ContactItem.Of(_cursor.Next(out count)); }
    }

    internal class ContactItem : IContactItem
    {
        private readonly Person _person;
        private int _infor;
        public ContactItem(Person person) { _person = person; }
        public static IContactItem Of(Person person) { return person == null ? null : new ContactItem(person); }

        public int GetId() { return _person.Id; }
        public string GetName() { return _person.Name; }
        public string GetEmail() { return string.Join(",", _person.Emails); }
        public int GetFirstInfor(out int type, out string infor) { _infor = 0; return GetNextInfor(out type, out infor); }
        public int GetNextInfor(out int type, out string infor)
        {
            type = (int)INFOR_TYPE.IT_USEDPHONE;
            infor = _infor < _person.Tels.Count ? _person.Tels[_infor] : null;
            return _infor < _person.Tels.Count ? ++_infor : 0;
        }
    }
}
