/*
 * Checks the queue and contact-network queries against a database that BusinessDb builds for each
 * test. Each test inserts mails with given ages and flags, builds the business objects over db.Elm
 * and db.Content, and compares the EntryIDs they return. The queue test makes one queue with an
 * exact-address member and a domain member, then queries it by period, unread flag and reply flag.
 * The network test runs a participant's received, sent and attachment searches with and without a
 * 30-day received-time filter.
 */
using System.Collections.Generic;
using System.Linq;
using GarneVo.Business;
using GarneVo.DataSource;
using Xunit;

namespace Tests
{
    /// <summary>The rules ElteLor's queue window and contact network rest on, on a database made here.</summary>
    public class QueueRulesTests
    {
        /// <summary>
        /// Sorting the EntryIDs lets each assertion hold whatever order the query returns its rows
        /// in.
        /// </summary>
        static string[] Ids(IEnumerable<RelatedEmail> mails) => mails.Select(m => m.EntryID).OrderBy(x => x).ToArray();

        [Fact]
        public void AQueueListsItsMembersMailsReceivedAndSentInItsPeriodAllUnreadOrUnreplied()
        {
            using (var db = new BusinessDb())
            {
                db.Mail("ann", "ann@acme.example", 0, 2, unread: 1);
                db.Mail("bob", "bob@acme.example", 0, 3, replied: 1);
                db.Mail("sent", "me@home.example", 1, 1, "To Ann", 0, 0, "ann@acme.example");
                // old is 40 days back, outside the queue's 30 days, so it shows only when the
                // period is 0 and in the query by address.
                db.Mail("old", "ann@acme.example", 0, 40, unread: 1);
                // zed matches neither member, so it stays out of every queue list even though it
                // is recent and unread.
                db.Mail("zed", "zed@other.example", 0, 1, unread: 1);
                var queues = new CustomQueueBusines(db.Elm);
                int queue = queues.AddQueue("Clients", 30);
                string counts = null;
                queues.AddQueueMember(queue, 30, "ann@acme.example", 0, ref counts);
                // This member is the bare domain with type 1, and the assertions below show that
                // it brings bob, at the same domain, into the queue beside ann's exact address.
                queues.AddQueueMember(queue, 30, "acme.example", 1, ref counts);
                var lists = new PriorityQueueBusines(db.Elm, db.Content);
                // The queue's 30 days expressed in seconds, the unit the list queries take.
                long period = BusinessDb.Seconds(30);

                // The window's three lists: all, unread (flag 1), unreplied (flag 0, received mails only).
                Assert.Equal(new[] { "ann", "bob", "sent" }, Ids(lists.GetRelatedEmailsWithQueueID(queue, period)));
                Assert.Equal(new[] { "ann" }, Ids(lists.GetRelatedEmailsWithQueueID(queue, period, 1)));
                // bob is marked replied and sent is outgoing, so only ann is left as unreplied.
                Assert.Equal(new[] { "ann" }, Ids(lists.GetRelatedEmailsWithQueueIDReplied(queue, period, 0)));
                // A period of 0 removes the time limit, so old, 40 days back, joins the three
                // recent mails.
                Assert.Equal(new[] { "ann", "bob", "old", "sent" }, Ids(lists.GetRelatedEmailsWithQueueID(queue, 0)));
                // Queried by address alone with flag 1, ann's two unread mails come back whatever
                // their age, and the mail sent to her is not among them.
                Assert.Equal(new[] { "ann", "old" }, Ids(lists.GetRelatedEmailsWithEmailAddress("ann@acme.example", 1, 0)));
            }
        }

        [Fact]
        public void TheContactNetworksDateFilterKeepsTheMailsAndAttachmentsReceivedInItsDays()
        {
            using (var db = new BusinessDb())
            {
                int recent = db.Mail("recent", "ann@acme.example", 0, 2);
                int old = db.Mail("old", "ann@acme.example", 0, 40);
                // Both sent mails are addressed to ann, so they feed only the To search, where the
                // 30-day filter keeps sent (5 days) and drops sentOld (50 days).
                db.Mail("sent", "me@home.example", 1, 5, "To Ann", 0, 0, "ann@acme.example");
                db.Mail("sentOld", "me@home.example", 1, 50, "To Ann", 0, 0, "ann@acme.example");
                // Each attachment is tied to its mail by the integer id that db.Mail returned, so
                // the mails' dates decide which file names survive the filter.
                db.Insert("Attachment", "EmailID", recent, "FileMD5", "m1", "FileName", "new.pdf", "FileSize", 1);
                db.Insert("Attachment", "EmailID", old, "FileMD5", "m2", "FileName", "old.pdf", "FileSize", 1);
                var ann = new Participant { Name = "Ann", Emails = new ParticipantEmailAddressCollection() };
                ann.Emails.AddSample(new ParticipantEmailAddress { Address = "ann@acme.example" });
                // As the window makes it for "Last 30 Days".
                var days = new List<SearchBusiness.FilterCondition> {
                    new SearchBusiness.FilterCondition(SearchBusiness.ConditionName.ReceivedTime, SearchBusiness.ConditionOperator.GreaterThanEquel, 30) };
                var search = new SearchEmailBusiness(db.Elm, db.Content);
                bool deleted;

                Assert.Equal(new[] { "recent" }, Ids(search.SearchRelatedEmailsWithParticipant(ann, true, days, out deleted).Cast<RelatedEmail>()));
                Assert.Equal(new[] { "sent" }, Ids(search.SearchRelatedEmailsWithToParticipant(ann, true, days, out deleted).Cast<RelatedEmail>()));
                Assert.Equal(new[] { "new.pdf" }, new SearchAttachmentBusiness(db.Elm, db.Content).SearchAttachmentsWithParticipant(ann, true, days, out deleted).Select(a => a.FileName));
                // An empty condition list applies no date filter, so both of ann's received mails
                // return.
                Assert.Equal(new[] { "old", "recent" }, Ids(search.SearchRelatedEmailsWithParticipant(ann, true, new List<SearchBusiness.FilterCondition>(), out deleted).Cast<RelatedEmail>()));
            }
        }
    }
}
