// Stand-in for CeMLib (Interop.CeMLib), the current mail-analysis engine (a COM library that can't
// be had here): the engine CCeMApi / CCeMApiClass with its analysis part CeMAnysis, the contact
// book CAddressBookClass, and the rosters and contact items it hands back. Only the members the
// product calls; the work is done by the engine core shared with the SbmLib stand-in.
using System.Collections.Generic;
using System.Linq;
using ElmEngineCore;

namespace CeMLib
{
    public enum INFOR_TYPE
    {
        InforTypeTEL = 1, InforTypeTELFLEX1, InforTypeTELFLEX2, InforTypeTELFLEX3, InforTypeTELFLEX4, InforTypeSMSTEL, InforTypeSMSTEL2
    }

    public interface IContactItem
    {
        int GetId();
        string GetName();
        /// <summary>All addresses, comma separated.</summary>
        string GetEmail();
        /// <summary>First phone (type InforTypeTEL); returns 0 when there is none.</summary>
        int GetFirstInfor(ref int type, ref string infor);
        int GetNextInfor(ref int type, ref string infor);
    }

    public interface IRoster
    {
        /// <summary>First person (null when none); count is the number of persons.</summary>
        IContactItem GetFirstRsItem(ref int count);
        IContactItem GetNextRsItem(ref int count);
    }

    public interface CCeMApi
    {
        CAddressBookClass ContactBook { get; set; }
        CeMAnysis CeMAnysis { get; }
        void SbmApi_OpenDB();
    }

    /// <summary>The engine: opens the databases named in CeMAnysis.Options, analyses mails through CeMAnysis and reads conversations back.</summary>
    public class CCeMApiClass : CCeMApi
    {
        internal readonly Engine Engine = new Engine();
        private readonly CeMAnysis _anysis;

        public CCeMApiClass() { _anysis = new CeMAnysis(Engine); }

        public CAddressBookClass ContactBook { get; set; }
        public CeMAnysis CeMAnysis { get { return _anysis; } }

        public void SbmApi_OpenDB()
        {
            Engine.DbPath3_2 = _anysis.Options.DbPath3_2;
            Engine.DbPathContent = _anysis.Options.DbPathContent;
            Engine.DbPathContact = _anysis.Options.DbPathContact;
            Engine.OpenDB();
        }

        /// <summary>Whether the roster (GetRoster) gathers the persons of the messages read by SbmApi_Get_AEM.</summary>
        public bool AnylyRoserWhenRetriveAem { set { Engine.RosterWhenRetrieve = value; } }

        /// <summary>Cc of the mail of the open retrieval.</summary>
        public string CC { get { return Engine.CurrentCC; } }

        /// <summary>Opens the retrieval of the conversation of entryID (see Engine.StartRetrieve for condition and type).</summary>
        public void SbmApi_StartRetrive(string entryID, string condition, int type, ref string retCondition, ref string retSender, ref string retRecipents,
            ref string retCCRecipents, ref string contentcondition, ref int tempAemCount, ref int aemCount, ref int emailID)
        {
            emailID = Engine.StartRetrieve(entryID, condition, type);
            aemCount = tempAemCount = Engine.AemCount;
            retCondition = condition;
            contentcondition = string.Empty;
            Aem mail = Engine.CurrentMail;
            retSender = mail == null ? string.Empty : mail.Sender;
            retRecipents = mail == null ? string.Empty : mail.To;
            retCCRecipents = Engine.CurrentCC;
        }

        public void SbmApi_EndRetrive() { Engine.EndRetrieve(); }

        public string SbmApi_GetConversationHead(int emailID) { return Engine.ConversationHead(emailID); }

        /// <summary>Message index (0 = newest) of the open retrieval; entryID stays empty past the last one.</summary>
        public void SbmApi_Get_AEM(int index, bool reserved, ref int aemIndex, ref string aemList, ref string entryID, ref string sender, ref string sentDate,
            ref string receivedDate, ref string to, ref string cc, ref string subject, ref string html, ref int length, ref bool isNewLen, ref int headLength, ref int seconds)
        {
            Aem aem = Engine.GetAem(index, out html, out headLength);
            if (aem == null) { entryID = string.Empty; return; }
            aemIndex = aem.AemID;
            aemList = aem.AemID.ToString();
            entryID = aem.EntryID;
            sender = aem.Sender;
            sentDate = Engine.SentText(aem);
            receivedDate = aem.Received;
            to = aem.To;
            cc = aem.Cc;
            subject = aem.Subject;
            length = html.Length - headLength;
            isNewLen = false;
            seconds = (int)aem.Sent;
        }

        public IRoster GetRoster() { return new Roster(Engine.Roster()); }

        public IRoster GetCemRoseter(int emailID) { return new Roster(Engine.MailRoster(emailID)); }
    }

    public class AnysisOptions
    {
        public string DbPath3_2 { get; set; }
        public string DbPathContent { get; set; }
        public string DbPathContact { get; set; }
    }

    /// <summary>The envelope of the mail being analysed; cleared after each analysis.</summary>
    public class Envelope
    {
        public string StoreID, From, SenderName, ConverIndex, StrSent, StrReceive, To, CC, Subject, Mso;
        public long SendTime, ReceiveTime;
        public int IsUnread, EmailType, EmailSize, ReplyOrFw;
        internal readonly List<string[]> Recipients = new List<string[]>();

        public void AddToNameEmail(string name, string email) { Recipients.Add(new[] { name, email, "0" }); }
        public void AddCCNameEmail(string name, string email) { Recipients.Add(new[] { name, email, "1" }); }
        public void AddSCNameEmail(string name, string email) { Recipients.Add(new[] { name, email, "2" }); }
    }

    /// <summary>The analysis part: set Envelope, attachments and images, then SbmApi_AnalyCem (html) or SbmApi_TxtAnalyCem (text).</summary>
    public class CeMAnysis
    {
        private readonly Engine _engine;
        private readonly List<object[]> _attachments = new List<object[]>();
        private readonly List<string[]> _images = new List<string[]>();

        internal CeMAnysis(Engine engine) { _engine = engine; Options = new AnysisOptions(); Envelope = new Envelope(); }

        public AnysisOptions Options { get; private set; }
        public Envelope Envelope { get; private set; }

        public void StartParse(string workingFolder) { _engine.WorkingFolder = workingFolder; }
        public void EndParse() { }
        public void SbmApi_StartBuildSBM() { }
        public void SbmApi_EndBuildSBM() { }

        public void AddAttachment(int index, string name, int size, string md5, int created, int modified) { _attachments.Add(new object[] { name, size, md5, created, modified }); }
        public void AddImage(int index, string name, string key, string md5) { _images.Add(new[] { name, key, md5 }); }

        public void SbmApi_AnalyCem(string html, ref int emailID, ref int rebuild) { emailID = Analyze(html, false); }
        public void SbmApi_TxtAnalyCem(string text, ref int emailID, ref int rebuild) { emailID = Analyze(text, true); }

        private int Analyze(string body, bool isText)
        {
            Envelope e = Envelope;
            var mail = new MailInput
            {
                StoreID = e.StoreID, EntryID = e.Mso, From = e.From, SenderName = e.SenderName, ConverIndex = e.ConverIndex, StrSent = e.StrSent, StrReceive = e.StrReceive,
                To = e.To, CC = e.CC, Subject = e.Subject, SendTime = e.SendTime, ReceiveTime = e.ReceiveTime, IsUnread = e.IsUnread, EmailType = e.EmailType, EmailSize = e.EmailSize
            };
            mail.Recipients.AddRange(e.Recipients);
            mail.Attachments.AddRange(_attachments);
            mail.Images.AddRange(_images);
            Envelope = new Envelope();
            _attachments.Clear();
            _images.Clear();
            return _engine.Analyze(mail, body, isText);
        }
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

        /// <summary>The person with this address, else with this name; null when none.</summary>
        public IContactItem SelectPerson2(string email, string name)
        {
            return ContactItem.Of(_book.Select(email, name));
        }

        /// <summary>Finds the persons whose name or address contains keyword; read them with GetFirstFindRsItem / GetNextFindRsItem.</summary>
        public void FindPsnByNameEmail(string keyword) { _found = new Cursor(_book.Search(keyword)); }
        public IContactItem GetFirstFindRsItem(ref int count) { return ContactItem.Of(_found.First(out count)); }
        public IContactItem GetNextFindRsItem(ref int count) { return ContactItem.Of(_found.Next(out count)); }
    }

    internal class Roster : IRoster
    {
        private readonly Cursor _cursor;
        public Roster(List<Person> persons) { _cursor = new Cursor(persons); }
        public IContactItem GetFirstRsItem(ref int count) { return ContactItem.Of(_cursor.First(out count)); }
        public IContactItem GetNextRsItem(ref int count) { return ContactItem.Of(_cursor.Next(out count)); }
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
        public int GetFirstInfor(ref int type, ref string infor) { _infor = 0; return GetNextInfor(ref type, ref infor); }
        public int GetNextInfor(ref int type, ref string infor)
        {
            if (_infor >= _person.Tels.Count) return 0;
            type = (int)INFOR_TYPE.InforTypeTEL;
            infor = _person.Tels[_infor++];
            return _infor;
        }
    }
}
