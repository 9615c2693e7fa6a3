/*
 * Runs the COM-library layer end to end. Each test writes .eml mails into a temporary mailbox,
 * reads them through a Redemption session, feeds them to the CeM engine and reads back
 * conversations, participants and Outlook items. The constructor points the working folder at a
 * temp work folder, creates and opens the ELM and Content databases, logs the session on, gives
 * the engine the same files and the address book, starts parsing, then builds the managers on the
 * shared session and Outlook instance. Mail writes a message and returns the EntryID it will have;
 * Analyze replays the analysis service's steps for one EntryID. Dispose undoes the setup in
 * reverse: it quits Outlook, releases the database, restores the working folder and deletes the
 * mailbox.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text;
using CeMLib;
using GarneVo.Business;
using GarneVo.ComLib;
using GarneVo.DataOperator;
using GarneVo.DataSource;
using GarneVo.Utils;
using MimeKit;
using Redemption;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Tests
{
    /// <summary>004 over a mailbox and a database made here, the engine opened as the analysis service opens it.</summary>
    [Collection("Mailbox")]
    public class ComLibTests : IDisposable
    {
        /// <summary>
        /// Field initialisers run before the constructor body, so _box.Dir already exists when the
        /// work folder is built inside it; _box is disposed last.
        /// </summary>
        private readonly TestMailbox _box = new TestMailbox();
        private readonly string _work, _oldWorking;
        private readonly SqlLiteDataOperator _elm = new SqlLiteDataOperator();
        private readonly RDOSession _session = new RDOSessionClass();
        private readonly Outlook.ApplicationClass _outlook = new Outlook.ApplicationClass();
        private readonly CCeMApiClass _engine = new CCeMApiClass();
        private readonly CAddressBookClass _book = new CAddressBookClass();
        private readonly CeMLibManager _manager;
        private readonly RdoMailManager _mails;

        public ComLibTests()
        {
            // The trailing "/" matters because the file paths below are built by plain
            // concatenation, as in _work + "ELM3.2.db3".
            _work = Path.Combine(_box.Dir, "work") + "/";
            Directory.CreateDirectory(_work);
            // The previous working folder is kept and put back in Dispose, so this test's folder
            // does not outlive it.
            _oldWorking = RegisterUtils.GetWorkingFolder(true);
            RegisterUtils.SetWorkingFolder(_work);
            string elm = _work + "ELM3.2.db3";
            // CreateDB creates both database files; _elm connects to the ELM file for the
            // business-layer calls the tests make.
            _elm.CreateDB(elm, _work + "Content.db3");
            _elm.ConnectDB("data source= " + elm + ";useutf16encoding=True");
            _session.Logon("", "", false, false, null, false);
            _engine.ContactBook = _book;
            // The chained assignment points both DbPath3_2 and DbPathContact at the same ELM file.
            _engine.CeMAnysis.Options.DbPath3_2 = _engine.CeMAnysis.Options.DbPathContact = elm;
            _engine.CeMAnysis.Options.DbPathContent = _work + "Content.db3";
            // All three paths are set before SbmApi_OpenDB so the engine opens the files just
            // created; the address book then opens the same ELM file.
            _engine.SbmApi_OpenDB();
            _book.Open(elm);
            // Parsing starts in the work folder, and embedded images later land in its Images
            // subfolder.
            _engine.CeMAnysis.StartParse(_work);
            // As the add-in's Connect will: the managers share one session and RdoContactItemManager is handed on.
            _manager = new CeMLibManager(_engine, _book, new SearchParticipantBusines(_elm)) { RdoContactItemManager = new RdoContactItemManager(_outlook, _session) };
            _mails = new RdoMailManager(_session, _outlook);
        }

        public void Dispose()
        {
            // After Outlook quits and the connection closes, ClearAllPools releases pooled SQLite
            // handles so that _box.Dispose can delete the database files.
            _outlook.Quit();
            _elm.CloseDB();
            SQLiteConnection.ClearAllPools();
            RegisterUtils.SetWorkingFolder(_oldWorking);
            _box.Dispose();
        }

        /// <summary>
        /// This is the default store's EntryID, passed with every mail EntryID to the managers.
        /// </summary>
        private string Store { get { return _session.Stores.DefaultStore.EntryID; } }

        /// <summary>Writes folder/name.eml; refs are the Message-IDs it answers, oldest first. Returns its EntryID.</summary>
        private string Mail(string folder, string name, string from, string to, string cc, string subject, string refs, string html, int minute, params string[] files)
        {
            var message = new MimeMessage { Subject = subject, Date = new DateTimeOffset(2026, 6, 1, 10, minute, 0, TimeSpan.Zero), MessageId = name + "@mail.example" };
            message.From.Add(MailboxAddress.Parse(from));
            message.To.Add(MailboxAddress.Parse(to));
            if (cc != null) message.Cc.Add(MailboxAddress.Parse(cc));
            foreach (string id in (refs ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) message.References.Add(id + "@mail.example");
            if (refs != null) message.InReplyTo = message.References.Last();
            var body = new BodyBuilder { HtmlBody = html };
            foreach (string file in files) body.Attachments.Add(file, Encoding.UTF8.GetBytes("content of " + file));
            // A linked resource with Content-ID logo@x is added only when the HTML refers to
            // cid:logo@x; the images test reads these four bytes back.
            if (html.Contains("cid:logo@x")) body.LinkedResources.Add("logo.png", new byte[] { 137, 80, 78, 71 }).ContentId = "logo@x";
            message.Body = body.ToMessageBody();
            Directory.CreateDirectory(Path.Combine(_box.Dir, folder));
            message.WriteTo(Path.Combine(_box.Dir, folder, name + ".eml"));
            // The EntryID is derived from the folder-relative file path, so the test knows it
            // without asking the mailbox.
            return MailboxStore.Mailbox.Hex(folder + "/" + name + ".eml");
        }

        /// <summary>Feeds one mail to the engine as the analysis service's RdoMailSynthesizer (014) does; returns its EmailID.</summary>
        private int Analyze(string entryID)
        {
            // The mail is read through Redemption, converted and its sender put into the address
            // book. The envelope, recipients and attachments are then filled before the build
            // calls.
            RDOMail rdoMail = _mails.ReadRdoMail(entryID, Store);
            RelatedEmail mail = RdoMailManager.TransformRdoMailToRelatedEmail(rdoMail);
            _book.SetNameEmail(mail.SendName, "-1", mail.SendEmailAddress);
            _book.UpdateToBook();
            Envelope envelope = _engine.CeMAnysis.Envelope;
            envelope.StoreID = mail.StoreID;
            envelope.Mso = mail.EntryID;
            envelope.From = mail.SendEmailAddress;
            envelope.SenderName = mail.SendName;
            envelope.Subject = mail.Subject;
            // Both times are converted to UTC seconds, the unit of the database date columns.
            envelope.SendTime = ProjectUtils.CalculateUTCSeconds(mail.SendOnTime);
            envelope.ReceiveTime = ProjectUtils.CalculateUTCSeconds(mail.ReceivedTime);
            envelope.EmailType = (int)mail.relatedEmailType;
            foreach (Recipient r in mail.Recipents)
            {
                // Every recipient that is not To goes in as CC.
                if (r.RpType == Recipient.RecipientTypes.to) envelope.AddToNameEmail(r.RpName, r.EmailAddress); else envelope.AddCCNameEmail(r.RpName, r.EmailAddress);
            }
            for (int i = 0; i < mail.Attachments.Count; i++)
                _engine.CeMAnysis.AddAttachment(i, mail.Attachments[i].FileName, (int)mail.Attachments[i].FileSize, mail.Attachments[i].FileMD5, 0, 0);
            // The engine writes the new EmailID into emailID through the ref argument; the tests
            // expect a positive value.
            int emailID = 0, rebuild = 1;
            // SbmApi_AnalyCem runs between the start and end build calls, with the envelope and
            // attachments already set.
            _engine.CeMAnysis.SbmApi_StartBuildSBM();
            _engine.CeMAnysis.SbmApi_AnalyCem(rdoMail.HTMLBody, ref emailID, ref rebuild);
            _engine.CeMAnysis.SbmApi_EndBuildSBM();
            return emailID;
        }

        private string[] Thread()
        {
            // a is Ann's question with plan.txt. b is my answer to a, with Bob in CC and
            // plan-v2.txt attached, quoting a. c is Bob's answer referencing a and b, quoting b.
            // Minutes 0, 10 and 20 set their order.
            return new[] {
                Mail("Inbox", "a", "Ann <ann@client.example>", "Me <me@vendor.example>", null, "Budget", null, "<html><body><p>Is the plan ready?</p></body></html>", 0, "plan.txt"),
                Mail("Sent Items", "b", "Me <me@vendor.example>", "Ann <ann@client.example>", "Bob <bob@client.example>", "RE: Budget", "a",
                    "<p>Yes, attached.</p><blockquote><p>Is the plan ready?</p></blockquote>", 10, "plan-v2.txt"),
                Mail("Inbox", "c", "Bob <bob@client.example>", "Me <me@vendor.example>", "Ann <ann@client.example>", "Re: Budget", "a b",
                    "<p>Agreed.</p><blockquote>Yes, attached.</blockquote>", 20) };
        }

        [Fact]
        public void ThreeMailsOfOneThreadReadBackAsOneConversation()
        {
            string[] thread = Thread();
            string lunch = Mail("Inbox", "d", "Bob <bob@client.example>", "Me <me@vendor.example>", null, "Lunch", null, "<p>Lunch?</p>", 30);
            // The mails are analysed out of order and mixed with an unrelated Lunch mail, so the
            // conversation cannot rest on analysis order.
            foreach (string entryID in new[] { thread[2], lunch, thread[0], thread[1] }) Assert.True(Analyze(entryID) > 0);

            // As the conversation panel does: the business layer finds the mails, the engine reads them as one conversation.
            RelatedEmailCollection related = new ConversationBusiness(_elm, null).LoadLargeRelatedEmails(thread[1]);
            // -300 is the large scope, and the condition is the comma-joined EmailIDs the business
            // layer found, so the engine reads exactly those mails.
            CeMLibOutParaments conversation = _manager.ReadAEMsAndParticipants(thread[1], string.Join(",", related.Select(r => r.EmailID)), -300, true, Conversation.AEMSortWay.BreathFirst, true);

            // Breadth-first order yields c, b, a (newest first), and each synopsis is the mail's
            // own text without its quoted blockquote.
            Assert.Equal(Enumerable.Reverse(thread), conversation.AEMs.Select(aem => aem.RelatedEmailEntryID));
            Assert.Equal(new[] { "Agreed.", "Yes, attached.", "Is the plan ready?" }, conversation.AEMs.Select(aem => aem.ContentSynopsis));
            Assert.True(conversation.IsAllReaded);
            Assert.Equal(new[] { "Ann", "Bob", "Me" }, conversation.Participants.Select(p => p.Name).OrderBy(n => n));
            Assert.Equal(new[] { "Ann", "Bob", "Me" }, conversation.CurrentEmailParticipants.Select(p => p.Name).OrderBy(n => n));
            var emails = new RelatedEmailBusines(_elm, null);
            // a carries plan.txt, b carries plan-v2.txt and c carries none, read in thread order.
            Assert.Equal(new[] { "plan.txt", "plan-v2.txt" }, thread.SelectMany(e => emails.GetAttachments(emails.GetEmailID(e), emails.GetRelatedEmail(e)).Select(a => a.FileName)));
        }

        [Fact]
        public void ScopeAndEmailIDsChooseTheMessagesOfTheConversation()
        {
            string[] thread = Thread();
            // Of the same subject, but it answers a mail that is not analysed: not of the thread.
            string other = Mail("Inbox", "d", "Carol <carol@client.example>", "Me <me@vendor.example>", null, "Budget", "z", "<p>Another budget.</p>", 30);
            // ids are in the order thread[0], thread[1], thread[2], other.
            int[] ids = thread.Concat(new[] { other }).Select(Analyze).ToArray();
            Func<string, string, int, string[]> read = (entryID, condition, type) =>
                _manager.ReadAEMsAndParticipants(entryID, condition, type, true, Conversation.AEMSortWay.ASC, false).AEMs.Select(aem => aem.RelatedEmailEntryID).ToArray();

            // -100 small: the thread by its headers; -200 medium: the mails of its subject; -300 large: both; an ID list: those mails.
            Assert.Equal(thread, read(thread[1], "", -100));
            // other answers an unanalysed mail, so the header-based small scope finds only itself.
            Assert.Equal(new[] { other }, read(other, "", -100));
            Assert.Equal(thread.Concat(new[] { other }), read(thread[1], "", -200));
            Assert.Equal(thread.Concat(new[] { other }), read(other, "", -300));
            // An ID list selects just those mails, returned in ascending order even though ids[2]
            // is listed first.
            Assert.Equal(new[] { thread[0], thread[2] }, read(thread[1], ids[2] + "," + ids[0], -300));
            // The business layer's small load from the last mail finds the same three mails of the
            // thread.
            Assert.Equal(thread.OrderBy(e => e), new ConversationBusiness(_elm, null).LoadSmailRelatedEmails(thread[2]).Select(r => r.EntryID).OrderBy(e => e));
            // A mail that was never analysed yields null in place of a conversation.
            Assert.Null(_manager.ReadAEMsAndParticipants(Mail("Inbox", "e", "Ann <ann@client.example>", "Me <me@vendor.example>", null, "New", null, "<p>x</p>", 40), "", -300, true, Conversation.AEMSortWay.ASC, true));
        }

        [Fact]
        public void AnOutlookMailBecomesARelatedEmailWithItsAttachmentsAndImages()
        {
            string entryID = Mail("Inbox", "a", "Ann <ann@client.example>", "Me <me@vendor.example>", "Bob <bob@client.example>", "Budget", null,
                "<p>Plan <img src=\"cid:logo@x\"></p>", 0, "plan.txt");

            // The mail is only read and converted here; it is never analysed.
            RelatedEmail mail = RdoMailManager.TransformRdoMailToRelatedEmail(_mails.ReadRdoMail(entryID, Store));

            Assert.Equal(new[] { "Ann", "ann@client.example", entryID, "Budget" }, new[] { mail.SendName, mail.SendEmailAddress, mail.EntryID, mail.Subject });
            Assert.Equal(RelatedEmail.EmailStoreTypes.InBox, mail.relatedEmailType);
            // Recipients keep their header order: the To recipient, then the CC.
            Assert.Equal(new[] { "Me " + Recipient.RecipientTypes.to, "Bob " + Recipient.RecipientTypes.cc }, mail.Recipents.Cast<Recipient>().Select(r => r.RpName + " " + r.RpType));
            // The attachment's FileMD5 is the MD5 of its bytes as computed by
            // ProjectUtils.GetMD5FromArray.
            Assert.Equal(ProjectUtils.GetMD5FromArray(Encoding.UTF8.GetBytes("content of plan.txt")), mail.Attachments.Single().FileMD5);
            EmbedImage image = mail.EmbedImages.Cast<EmbedImage>().Single();
            // The Content-ID logo@x gives the name "logo" and the key "x".
            Assert.Equal(new[] { "logo", "x" }, new[] { image.ImageName, image.ImageKey });
            // The image bytes are saved under the work folder's Images subfolder, named by their
            // MD5.
            Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(Path.Combine(_work, "Images", image.ImageMD5)));
        }

        [Fact]
        public void MailsAndAttachmentsAreSavedRepliedForwardedMovedAndDeletedThroughTheMailbox()
        {
            string entryID = Mail("Inbox", "a", "Ann <ann@client.example>", "Me <me@vendor.example>", null, "Budget", null, "<html><body><p>Plan?</p></body></html>", 0, "plan.txt");
            RelatedEmail mail = RdoMailManager.TransformRdoMailToRelatedEmail(_mails.ReadRdoMail(entryID, Store));
            string saved = Path.Combine(_work, "saved.txt");

            // The steps run in order: save the attachment, send a reply, open a forward, then move
            // the original into a new Archive folder.
            _mails.SaveAsAttachment(mail, mail.Attachments.Single().FileMD5, saved);
            _mails.ReplyOutlookMail(entryID, Store, null, false, "Ready soon.", true);
            _mails.FowareMailAsAttachment(new Dictionary<string, string> { { entryID, Store } });
            _mails.MoveMail(entryID, Store, _session.Stores.DefaultStore.IPMRootFolder.Folders.Add("Archive"));

            Assert.Equal("content of plan.txt", File.ReadAllText(saved));
            // Outlook's default folder numbers are used: 5 is Sent Mail, 6 is Inbox and 3 is
            // Deleted Items.
            var sent = _box.Mailbox.GetDefaultFolder(5).Items.Single();
            Assert.Equal("RE: Budget", sent.Subject);
            Assert.Contains("Ready soon.", sent.HTMLBody);
            // The forward is a new mail on screen, not saved yet.
            System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Single(f => f.Text == "Untitled - Message").Close();
            string moved = _box.Mailbox.GetFolder("Archive").Items.Single().EntryID;
            // The move leaves the Inbox empty.
            Assert.Empty(_box.Mailbox.GetDefaultFolder(6).Items);
            _mails.DeleteMail(moved, Store);
            // DeleteMail moves the mail to Deleted Items, where it can still be read.
            Assert.Equal("Budget", _box.Mailbox.GetDefaultFolder(3).Items.Single().Subject);
        }

        [Fact]
        public void ContactsAreAddedFoundShownAndMergedWithTheEngineParticipants()
        {
            // Analysing the thread makes the engine know Ann, Bob and Me as participants.
            foreach (string entryID in Thread()) Analyze(entryID);
            var contacts = _manager.RdoContactItemManager;
            var tels = new ParticipantTelCollection();
            tels.AddSample(new ParticipantTel { TelNumber = "+1 555 0100" });
            var emails = new ParticipantEmailAddressCollection();
            emails.AddSample(new ParticipantEmailAddress { Address = "ann@client.example" });
            // The contact is saved so that the lookups below can find it.
            contacts.AddContactItem(Store, "Ann Lee", emails, tels).Save();

            Assert.Equal("Ann Lee", contacts.GetContactItemWithEmailsOrName("Ann", emails).FullName);
            // The engine's Ann is the Outlook contact: one participant with the contact's name and phone, her address from both.
            Participant ann = _manager.FindContactByNameEmail("ann").Single();
            Assert.Equal(new[] { "Ann Lee", "+1 555 0100" }, new[] { ann.DisplayName, ann.Telephones[0].TelNumber });
            Assert.Equal(Participant.ParticipantTypes.Outlook, ann.ParticipantType);
            Assert.Equal(ParticipantEmailAddress.ParticipantEmailAddressTypes.OutlookAndElmEngine, ann.Emails[0].AddressType);
            // Ann appears once, under her Outlook name, beside the engine-only Bob and Me.
            Participant[] all = _manager.SearchAllParticipants().OrderBy(p => p.Name).ToArray();
            Assert.Equal(new[] { "Ann Lee", "Bob", "Me" }, all.Select(p => p.DisplayName));

            // An explorer on the Inbox is opened first; the opened contact then shows as the
            // current item of the active inspector.
            _outlook.Explorers.Add(_outlook.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox));
            new OutlookContactsManager(_outlook, _session).OpenCurrentStoreContactItem("Bob", all[1].Emails, all[1].Telephones);
            Assert.Equal("Bob", ((Outlook.ContactItem)_outlook.ActiveInspector().CurrentItem).FullName);
        }

        [Fact]
        public void AnEngineParticipantKeepsItsOwnPhonesBesideTheOutlookContactsPhones()
        {
            foreach (string entryID in Thread()) Analyze(entryID);
            _elm.ExecuteSql("INSERT INTO ContactTel (personid, phoneNum) SELECT personId, '+1 555 0199' FROM ContactEmail WHERE email = 'ann@client.example'");
            var tels = new ParticipantTelCollection();
            tels.AddSample(new ParticipantTel { TelNumber = "+1 555 0100" });
            var emails = new ParticipantEmailAddressCollection();
            emails.AddSample(new ParticipantEmailAddress { Address = "ann@client.example" });
            _manager.RdoContactItemManager.AddContactItem(Store, "Ann Lee", emails, tels).Save();

            Participant ann = _manager.FindContactByNameEmail("ann").Single();
            // The merged participant keeps both phones, sorted here for comparison.
            Assert.Equal(new[] { "+1 555 0100", "+1 555 0199" }, ann.Telephones.Cast<ParticipantTel>().Select(t => t.TelNumber).OrderBy(t => t));
        }
    }
}
