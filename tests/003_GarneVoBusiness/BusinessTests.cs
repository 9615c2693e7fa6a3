/*
 * Exercises the business layer against a fresh BusinessDb per test: custom queues and their counts
 * and events, the VIP (power) queue, scoring rules and statistics, searches over mails,
 * attachments and participants, related-email loading and deletion, custom subject modes,
 * retention windows and subject-mask matching. Every test seeds rows through BusinessDb.Mail and
 * Insert, calls the business classes on db.Elm and db.Content, and checks the results with plain
 * SQL counts or returned objects. Counts strings returned by the queue methods read as
 * all|replied|unread. The constructor resets the static ProjectUtils.OEAccounts before each test,
 * and the collection attribute keeps the tests that share that static from running in parallel.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GarneVo.Business;
using GarneVo.DataSource;
using GarneVo.Utils;
using Xunit;

namespace Tests
{
    /// <summary>
    /// xUnit runs tests of one collection one at a time, so the static OEAccounts and the static
    /// queue events are never changed by a parallel test in the same collection.
    /// </summary>
    [Collection("ProjectUtils.OEAccounts")]
    public class BusinessTests
    {
        public BusinessTests()
        {
            ProjectUtils.OEAccounts = new Dictionary<string, string> { { "me@home.example", "me" } };
        }

        static Participant Person(string name, params string[] addresses)
        {
            var p = new Participant { Name = name, Emails = new ParticipantEmailAddressCollection() };
            foreach (string a in addresses) p.Emails.AddSample(new ParticipantEmailAddress { Address = a });
            return p;
        }

        [Fact]
        public void CustomQueue_AddRenameMoveMembersCountsDelete()
        {
            using (var db = new BusinessDb())
            {
                // Two mails come from acme.example: ann's is 1 day old and unread, bob's is 40
                // days old and replied. zed's mail is from another domain and must never be
                // counted.
                db.Mail("a1", "ann@acme.example", 0, 1, unread: 1);
                db.Mail("a2", "bob@acme.example", 0, 40, replied: 1);
                db.Mail("z1", "zed@other.example", 0, 1);
                var queues = new CustomQueueBusines(db.Elm);
                var heard = new List<string>();
                // heard collects one string per raised event, so the last assertion can check
                // which events fired and in what order.
                QueueAdded added = (q, name, order, type, period) => heard.Add("added " + name);
                QueueReName renamed = (q, name) => heard.Add("renamed " + name);
                QueueRetentPeriodChanged period = (q, days) => heard.Add("period " + days);
                QueueEmailCountUpdated counted = (q, all, replied, unread) => heard.Add("counts " + all + "|" + replied + "|" + unread);
                QueueDeleted deleted = q => heard.Add("deleted");
                // The events are static, so the handlers are removed in finally; otherwise they
                // would outlive this test and record events from later ones.
                CustomQueueBusines.DelegateQueueAdded += added; CustomQueueBusines.DelegateQueueReName += renamed;
                CustomQueueBusines.DelegateRetentPeriodChanged += period; CustomQueueBusines.DelegateQueueEmailCountUpdated += counted;
                CustomQueueBusines.DelegateQueueDeleted += deleted;
                try
                {
                    int id = queues.AddQueue("Clients", 0);
                    Assert.True(queues.CheckQueueExisted(0, "Clients"));
                    string counts = null;
                    // A domain member (type 1) with retention 0 counts both acme mails: 2 in all,
                    // 1 replied (bob), 1 unread (ann), giving "2|1|1".
                    int member = queues.AddQueueMember(id, 0, "acme.example", 1, ref counts);
                    Assert.Equal("2|1|1", counts);
                    // Adding the same domain to the same queue again is refused with -1.
                    Assert.Equal(-1, queues.AddQueueMember(id, 0, "acme.example", 1, ref counts));
                    Assert.Equal(1, queues.UpdateQueue(id, "Key clients", 30, true));
                    // The 30-day retention set just above drops bob's 40-day-old mail, leaving 1
                    // mail, 0 replied and 1 unread, so "1|0|1".
                    Assert.Equal("1|0|1", queues.UpdateQueueEmailsCount(id));
                    // Order 9 is past the number of queues, yet the move succeeds; the next line
                    // reads the queue back as the last row of GetQueueList.
                    Assert.True(queues.ReorderQueue(9, id));
                    DataRow row = queues.GetQueueList().Rows.Cast<DataRow>().Last();
                    // SQLite integer columns come back as Int64, hence 1L and 30L. EmailsCount
                    // holds the recount from UpdateQueueEmailsCount.
                    Assert.Equal(new object[] { "Key clients", 1L, 30L }, new[] { row["QueueName"], row["EmailsCount"], row["RetentPeriod"] });
                    // With a 30-day lower bound, only ann's mail belongs to the queue.
                    Assert.Single(new PriorityQueueBusines(db.Elm, db.Content).GetRelatedEmailsWithQueueID(id, BusinessDb.Seconds(30)));

                    var status = new CustomQueueSatusBusines(db.Elm);
                    // The member is found from the sender address despite the different case, and
                    // its ParentQueue carries the 30-day retention set earlier.
                    CustomQueueMember m = status.GetQueueMembers("Ann@Acme.example")[0];
                    Assert.Equal(new object[] { member, 30 }, new object[] { m.MemberID, m.ParentQueue.RetentPerionDays });
                    // After this call both the queue and the member report 2 unread, one more than
                    // the recount's 1.
                    status.UpdateQueueAndQueueMemberState(id, member, 1, 1);
                    Assert.Equal(2, status.GetQueue(id).UnReadCount);
                    Assert.Equal(2, status.GetQueueMember(member).UnreadCount);

                    Assert.True(queues.DeleteQueueMember(member));
                    Assert.Equal(0, queues.GetCustomQueueMembers(id).Rows.Count);
                    // A second member is added only so that DeleteQueue is seen to remove members
                    // together with the queue, which leaves the CustomQueueMember table empty.
                    queues.AddQueueMember(id, 30, "zed@other.example", 0, ref counts);
                    Assert.True(queues.DeleteQueue(id));
                    Assert.Equal(0, db.Count("CustomQueueMember"));
                    // Exactly one entry per event kind is expected. The counts entry matches the
                    // 30-day recount, and the member additions and deletions add no entry.
                    Assert.Equal(new[] { "added Clients", "renamed Key clients", "period 30", "counts 1|0|1", "deleted" }, heard);
                }
                finally
                {
                    CustomQueueBusines.DelegateQueueAdded -= added; CustomQueueBusines.DelegateQueueReName -= renamed;
                    CustomQueueBusines.DelegateRetentPeriodChanged -= period; CustomQueueBusines.DelegateQueueEmailCountUpdated -= counted;
                    CustomQueueBusines.DelegateQueueDeleted -= deleted;
                }
            }
        }

        [Fact]
        public void VipQueue_TopContactsAndTheirMails()
        {
            using (var db = new BusinessDb())
            {
                db.Insert("ContactEmail", "email", "me@home.example", "domain", "home.example", "score", 99);
                db.Insert("ContactEmail", "email", "vip@acme.example", "domain", "acme.example", "score", 50);
                db.Mail("v1", "vip@acme.example", 0, 2, "Offer");
                // A sent mail (type 1) from me to vip, 1 day old; o1 comes from an address with no
                // contact score.
                db.Mail("s1", "me@home.example", 1, 1, "Re: Offer", 0, 0, "vip@acme.example");
                db.Mail("o1", "other@x.example", 0, 1);
                DataTable top = new CustomQueueBusines(db.Elm).GetPowerQueueItems();
                Assert.Equal("vip@acme.example", Assert.Single(top.Rows.Cast<DataRow>())["email"]);
                // Within 7 days, both the mail from vip and the mail sent to vip count as
                // power-queue mails, while o1 does not.
                var mails = new PriorityQueueBusines(db.Elm, db.Content).GetRelatedEmailsWithPowerQueue(BusinessDb.Seconds(7));
                Assert.Equal(new[] { "s1", "v1" }, mails.Select(e => e.EntryID).OrderBy(s => s));
                // Moving s1's ReceivedDateTime to 0 leaves the result unchanged, so for this sent
                // mail the recent SentDateTime is what keeps it inside the 7-day bound.
                db.Elm.ExecuteSql("UPDATE Email SET ReceivedDateTime = 0 WHERE EntryID = 's1'");
                Assert.Equal(new[] { "s1", "v1" }, new PriorityQueueBusines(db.Elm, db.Content).GetRelatedEmailsWithPowerQueue(BusinessDb.Seconds(7)).Select(e => e.EntryID).OrderBy(s => s));
                // The overload with a leading 0 argument must return the same two mails.
                Assert.Equal(new[] { "s1", "v1" }, new PriorityQueueBusines(db.Elm, db.Content).GetRelatedEmailsWithPowerQueue(0, BusinessDb.Seconds(7)).Select(e => e.EntryID).OrderBy(s => s));
            }
        }

        [Fact]
        public void ScoringRules_ReadEditAndRecomputeScores()
        {
            using (var db = new BusinessDb())
            {
                var rules = new ScoringRulesBusiness(db.Elm);
                // The seed rows written by CreateDB give ten rules, and the send rule starts at 3
                // points.
                PointRulesCollection all = rules.GetScoringRules();
                Assert.Equal(10, all.Count);
                Assert.Equal(3, all.GetPointRules(PointRules.PointRulesTypes.SendRules).Scorel);
                // Rule id 2 is the one read back as SendRules, so editing id 2 to 7 shows up in
                // the next read.
                Assert.True(rules.UpdatePowerQueueScoringRule(2, 7));
                Assert.Equal(7, rules.GetScoringRules().GetPointRules(PointRules.PointRulesTypes.SendRules).Scorel);
                int contact = db.Insert("ContactEmail", "email", "a@x.example", "score", 0);
                // Two point events for the same contact, with event IDs 2 and 3; the emailID
                // values are not backed by Email rows.
                db.Insert("EmailAddrPoint", "emailID", 1, "EventID", 2, "ContactEmailID", contact);
                db.Insert("EmailAddrPoint", "emailID", 2, "EventID", 3, "ContactEmailID", contact);
                // The recompute sums the rule points of the contact's events, giving 12: 7 for
                // event 2 after the edit, plus 5 for event 3.
                rules.UpdateContactItemScore();
                Assert.Equal(12L, db.Elm.GetSingleValue("SELECT score FROM ContactEmail"));
            }
        }

        [Fact]
        public void ScoringStatistics_ScoresOnceLogsRepliesAndForwards()
        {
            using (var db = new BusinessDb())
            {
                // EmailsPointRules is static and is read by the statistician, so it is loaded from
                // this fresh database's seed rules before any scoring.
                ScoringRulesBusiness.EmailsPointRules = new ScoringRulesBusiness(db.Elm).GetScoringRules();
                var stats = new ScoringStatisticianBusiness(db.Elm);
                int contact = db.Insert("ContactEmail", "email", "ann@acme.example", "score", 0);
                int received = db.Mail("r1", "ann@acme.example", 0, 1);
                int reply = db.Mail("s1", "me@home.example", 1, 1, "Re: Subject", 0, 0, "ann@acme.example");
                int forward = db.Mail("s2", "me@home.example", 1, 1, "Fw: Subject", 0, 0, "bob@b.example");
                PointRules receive = ScoringRulesBusiness.EmailsPointRules.GetPointRules(PointRules.PointRulesTypes.ReceivedRules);
                stats.DoExtraPointsOfEmailAddress(received, "ann@acme.example", ScoringRulesBusiness.EmailsPointRules.GetPointRules(PointRules.PointRulesTypes.SendRules));
                stats.DoExtraPointsOfEmailAddress(received, "ann@acme.example", ScoringRulesBusiness.EmailsPointRules.GetPointRules(PointRules.PointRulesTypes.SendRules));
                stats.DoExtraPointsOfEmailAddress(received, "me@home.example", receive);
                Assert.Equal(3L, db.Elm.GetSingleValue("SELECT score FROM ContactEmail WHERE ContactEmailID=" + contact));

                // The reply and forward calls raise ann's score from 3 to 10, 7 points in all, and
                // mark the received mail as replied.
                stats.DoExtraPointsOfReplyOrFowarEmail("ann@acme.example", received, reply, ScoringRulesBusiness.EmailsPointRules.GetPointRules(PointRules.PointRulesTypes.FourHourReplyRules));
                stats.DoExtraPointsOfReplyOrFowarEmail("ann@acme.example", received, forward, ScoringRulesBusiness.EmailsPointRules.GetPointRules(PointRules.PointRulesTypes.ForwardingEmail));
                Assert.Equal(10L, db.Elm.GetSingleValue("SELECT score FROM ContactEmail WHERE ContactEmailID=" + contact));
                Assert.Equal(1L, db.Elm.GetSingleValue("SELECT isReplied FROM Email WHERE EmailID=" + received));

                var conversations = new ConversationBusiness(db.Elm, db.Content);
                // A tag of 0 marks the reply, 1 marks the forward and -1 marks a mail that is
                // neither.
                Assert.Equal(new[] { 0, 1, -1 }, new[] { reply, forward, received }.Select(conversations.GetRepliedRelatedEmailTag));
                Assert.Equal(new[] { reply, forward }, conversations.GetRepliedRelatedEmails(received).Select(e => e.EmailID).OrderBy(i => i));

                // The received mail gets a 44-character conversation index. A 54-character index
                // (those 44 plus 10 more) resolves to it, while the bare 44-character index has no
                // parent and gives -1.
                db.Elm.ExecuteSql("UPDATE Email SET ConversationIndex='" + new string('A', 44) + "' WHERE EmailID=" + received);
                Assert.Equal(received, stats.GetReplyEmailIDWithConversationIndex(new string('A', 44) + "BBBBBBBBBB"));
                Assert.Equal(-1, stats.GetReplyEmailIDWithConversationIndex(new string('A', 44)));
            }
        }

        [Fact]
        public void Search_PersonAndCompanyMailsAttachmentsAndParticipants()
        {
            using (var db = new BusinessDb())
            {
                // a1 is from ann, b1 from bob at the same domain, s1 is sent to ann, and o1 is
                // from another domain.
                int fromAnn = db.Mail("a1", "ann@acme.example", 0, 1);
                db.Mail("b1", "bob@acme.example", 0, 2);
                int toAnn = db.Mail("s1", "me@home.example", 1, 1, "Hello", 0, 0, "ann@acme.example");
                db.Mail("o1", "zed@other.example", 0, 1);
                // The same MD5 m1 is attached to both a1 and s1; the attachment searches below
                // list plan.pdf only once, so rows are merged by file MD5.
                db.Insert("Attachment", "EmailID", fromAnn, "FileMD5", "m1", "FileName", "plan.pdf", "FileSize", 10);
                db.Insert("Attachment", "EmailID", toAnn, "FileMD5", "m1", "FileName", "plan.pdf", "FileSize", 10);
                db.Insert("Attachment", "EmailID", toAnn, "FileMD5", "m2", "FileName", "notes.txt", "FileSize", 5);
                // The contact, its shown email and the AEM_Contact link are what make Ann appear
                // in the participant searches.
                int person = db.Insert("Contact", "fullName", "Ann Smith");
                db.Insert("ContactEmail", "personId", person, "email", "ann@acme.example", "isshow", 1);
                db.Insert("AEM_Contact", "aemid", 1, "personid", person);
                Participant ann = Person("Ann", "Ann@Acme.example");
                var search = new SearchEmailBusiness(db.Elm, db.Content);
                bool done;

                // The search with false finds only mail sent by Ann, and done reports that the
                // search finished.
                Assert.Equal(new[] { "a1" }, search.SearchRelatedEmailsWithParticipant(ann, false, out done).Select(e => e.EntryID));
                Assert.True(done);
                // The company search widens by the domain acme.example, adding bob's b1 but not
                // zed's o1.
                Assert.Equal(new[] { "a1", "b1" }, search.SearchRelatedEmailsWithParticipantCompany(ann, true, out done).Select(e => e.EntryID).OrderBy(s => s));
                // The to-participant search returns s1, whose first recipient is Ann.
                RelatedEmail sent = Assert.Single(search.SearchRelatedEmailsWithToParticipant(ann, true, out done));
                Assert.Equal("ann@acme.example", ((Recipient)sent.Recipents[0]).EmailAddress);
                Assert.Single(search.SearchRelatedEmailsWithToParticipantCompany(ann, true, out done));
                // The existence check is run with both flag values, for a known and an unknown
                // participant.
                Assert.True(search.IsExistRelatedEmailsWithParticipant(ann, true));
                Assert.False(search.IsExistRelatedEmailsWithParticipant(Person("Nobody", "no@none.example"), true));
                Assert.True(search.IsExistRelatedEmailsWithParticipant(ann, false));
                Assert.False(search.IsExistRelatedEmailsWithParticipant(Person("Nobody", "no@none.example"), false));
                Assert.Equal(4, search.SearchAllRelatedEmails().Count);

                var attachments = new SearchAttachmentBusiness(db.Elm, db.Content);
                Assert.Equal(new[] { "plan.pdf" }, attachments.SearchAttachmentsWithParticipant(ann, true, null, out done).Select(a => a.FileName));
                Assert.Equal(new[] { "notes.txt", "plan.pdf" }, attachments.SearchAllAttachments(null).Select(a => a.FileName).OrderBy(s => s));

                // A second ContactEmail row has no address and one ContactTel row has no number;
                // GetParticipantWithPersonID still counts 1 email and 1 phone, so rows with empty
                // values are left out.
                db.Insert("ContactEmail", "personId", person, "isshow", 1);
                db.Insert("ContactTel", "personid", person);
                db.Insert("ContactTel", "personid", person, "phoneNum", "555-0100");
                Participant byId = new ParticipantBusiness(db.Elm).GetParticipantWithPersonID(person);
                Assert.Equal(new object[] { 1, 1 }, new object[] { byId.Emails.Count, byId.Telephones.Count });
                var participants = new SearchParticipantBusines(db.Elm);
                Participant found = Assert.Single(participants.SearchAllParticipants());
                Assert.Equal(new object[] { "Ann Smith", "ann@acme.example" }, new object[] { found.Name, ((ParticipantEmailAddress)found.Emails[0]).Address });
                // The participants of s1 are its sender (me) and its recipient (ann).
                Assert.Equal(new[] { "ann@acme.example", "me@home.example" },
                    participants.SearchParticipantsWithEmail(toAnn).Select(p => ((ParticipantEmailAddress)p.Emails[0]).Address).OrderBy(s => s));
            }
        }

        [Fact]
        public void RelatedEmail_ReadConversationAndDeleteWithEveryDependentRow()
        {
            using (var db = new BusinessDb())
            {
                // e1 is unread and sent to me. e2 has the same subject behind "RE:", and e3 has a
                // different subject and domain.
                int id = db.Mail("e1", "ann@acme.example", 0, 1, "Plan", 1, 0, "me@home.example");
                db.Mail("e2", "bob@acme.example", 0, 1, "RE: Plan");
                int other = db.Mail("e3", "zed@other.example", 0, 1, "Different");
                // Both AEMEntity rows share substanceMD5 "X", the only thing e3 has in common with
                // e1. The small load below returns e1 and e3 and the medium load returns e1 and
                // e2.
                int aem = db.Insert("AEMEntity", "EmailID", id, "EntryID", "e1", "substanceMD5", "X", "aemType", 0, "aemx", 1);
                db.Insert("AEMEntity", "EmailID", other, "EntryID", "e3", "substanceMD5", "X", "aemType", 0);
                db.Insert("AEM_Contact", "aemid", aem, "personid", 1);
                db.Insert("Attachment", "EmailID", id, "FileMD5", "m", "FileName", "a.txt");
                db.Insert("EmbedImage", "EmailID", id, "ImageMD5", "i", "ImageName", "logo.png");
                db.Insert("CemCustMode", "EmailID", id, "CemCondition", "plan");
                // Rows for the content database go through the static Insert overload on
                // db.Content.
                BusinessDb.Insert(db.Content, "AemHtmContent", "EmailID", id, "HtmContent", "<p/>");
                BusinessDb.Insert(db.Content, "CEMStyle", "EmailID", id);

                var conversations = new ConversationBusiness(db.Elm, db.Content);
                RelatedEmail mail = conversations.EmailBusines.GetRelatedEmail("e1");
                // EmailType 0 reads back as AccountReceive and isUnRead 1 reads back as true;
                // recipients, attachments and embedded images are filled from their tables.
                Assert.Equal(new object[] { id, "Plan", true, "me@home.example", "a.txt", "logo.png", RelatedEmail.EmailStoreTypes.AccountReceive },
                    new object[] { mail.EmailID, mail.Subject, mail.IsUnRead, ((Recipient)mail.Recipents[0]).EmailAddress, mail.Attachments[0].FileName, ((EmbedImage)mail.EmbedImages[0]).ImageName, mail.relatedEmailType });
                // The AEMX id is the rowid of e1's AEMEntity row.
                Assert.Equal(aem, conversations.EmailBusines.GetRelatedEmailAemxID("e1"));
                Assert.Equal(new[] { "e1", "e2", "e3" }, conversations.LoadLargeRelatedEmails("e1").Select(e => e.EntryID));
                Assert.Equal(new[] { "e1", "e2" }, conversations.LoadMediumRelatedEmails("e1").Select(e => e.EntryID));
                Assert.Equal(new[] { "e1", "e3" }, conversations.LoadSmailRelatedEmails("e1").Select(e => e.EntryID));

                // Deleting e1 must clear its dependent rows in both databases while leaving the
                // other two mails in place.
                conversations.EmailBusines.DeleteRelatedEmail("e1");
                Assert.False(conversations.EmailBusines.IsExist("e1"));
                // The AEMEntity count is limited to e1's EmailID because e3's entity row must
                // survive.
                foreach (string table in new[] { "AEM_Contact", "Attachment", "EmbedImage", "CemCustMode", "AEMEntity WHERE EmailID=" + id })
                    Assert.Equal(0, db.Count(table));
                Assert.Equal(0L, db.Content.GetSingleValue("SELECT count(*) FROM AemHtmContent"));
                Assert.Equal(2, db.Count("Email"));
            }
        }

        [Fact]
        public void CustomModes_SavedEditedMatchedAndLoaded()
        {
            using (var db = new BusinessDb())
            {
                int id = db.Mail("w1", "ann@acme.example", 0, 3, "Weekly report 12");
                db.Mail("w2", "ann@acme.example", 0, 2, "RE: Weekly report 13");
                db.Mail("x1", "ann@acme.example", 0, 1, "Monthly report");
                var modes = new CEMCustomModeBusines(db.Elm, db.Content);
                // The SQL and regex forms of the condition are computed by ProjectUtils and stored
                // with the mode before the insert.
                var mode = new CEMCustomMode { EmailID = id, Condition = "Weekly report *" };
                mode.ConditionSql = ProjectUtils.TransformConditionToSqlCondition(mode.Condition);
                mode.ConditionRegex = ProjectUtils.TransformConditionToRegexCondition(mode.Condition);
                Assert.True(modes.InsertCEMCustomMode(mode));
                CEMCustomMode saved = modes.GetCustomRelatedMode("w1");
                Assert.Equal(new object[] { "Weekly report *", "Weekly report 12", "w1" }, new object[] { saved.Condition, saved.EmailSubject, saved.EntryID });

                CEMCustomModeCollection all = modes.GetCustomRelatedModes();
                // "RE: weekly report 99" matches "Weekly report *" despite the reply prefix and
                // the case; "Monthly report" matches no mode.
                Assert.Single(all.FindShardCEMCustomModes("RE: weekly report 99"));
                Assert.Empty(all.FindShardCEMCustomModes("Monthly report"));
                // The mode's related mails are w1 and w2; x1 is from the same sender but has a
                // subject outside the mask.
                Assert.Equal(new[] { "w1", "w2" }, new ConversationBusiness(db.Elm, db.Content).LoadCustomRelatedEmails(saved).Select(e => e.EntryID));

                // The condition is edited, looked up by its new text, then deleted by id, after
                // which no modes remain.
                saved.Condition = "*report";
                Assert.True(modes.UpdateCEMCustomMode(saved));
                Assert.Equal("*report", modes.GetCustomRelatedModeWithCondition("*report").Condition);
                Assert.True(modes.DelCEMCustomMode(saved.CustomModelID));
                Assert.Empty(modes.GetCustomRelatedModes());
            }
        }

        [Fact]
        public void RetentionPeriod_LimitsMemberAndQueueCountsToItsDays()
        {
            using (var db = new BusinessDb())
            {
                // n is unread and 2 days old, o is unread and 20 days old, and s is sent to ann 3
                // days ago, also unread.
                db.Mail("n", "ann@acme.example", 0, 2, unread: 1);
                db.Mail("o", "ann@acme.example", 0, 20, unread: 1);
                db.Mail("s", "me@home.example", 1, 3, "To Ann", 1, 0, "ann@acme.example");
                var queues = new CustomQueueBusines(db.Elm);
                int queue = queues.AddQueue("Q", 7);
                string counts = null;
                int member = queues.AddQueueMember(queue, 7, "ann@acme.example", 0, ref counts);
                // Adding the member with a 7-day retention gives 2 mails, 0 replied and 2 unread.
                Assert.Equal("2|0|2", counts);
                Assert.Equal("1|0|2", queues.UpdateQueueMemberEmailsCount(member, "ann@acme.example", 7));
                // Recounting with 0 in place of 7 raises the counts from "1|0|2" to "2|0|3", with
                // o's unread now counted.
                Assert.Equal("2|0|3", queues.UpdateQueueMemberEmailsCount(member, "ann@acme.example", 0));
                Assert.Equal("1|0|2", queues.UpdateQueueEmailsCount(queue));
                Assert.Equal(2, queues.GetQueueUnReadCount(queue));
            }
        }

        [Fact]
        public void ScoringRuleTypes_FollowTheEventIDsOfTheSeedRows()
        {
            using (var db = new BusinessDb())
            {
                PointRulesCollection rules = new ScoringRulesBusiness(db.Elm).GetScoringRules();
                // Each PointRulesTypes value finds its seed row by event ID, which is checked here
                // through the rule names; MoveToJunk is the negative rule at -5.
                Assert.Equal("Receive Email", rules.GetPointRules(PointRules.PointRulesTypes.ReceivedRules).RulesName);
                Assert.Equal("Reply Within 4 Hours", rules.GetPointRules(PointRules.PointRulesTypes.IsEmailRepliedExtra).RulesName);
                Assert.Equal("Forward Email", rules.GetPointRules(PointRules.PointRulesTypes.IsEmailFowardedExtra).RulesName);
                Assert.Equal(-5, rules.GetPointRules(PointRules.PointRulesTypes.MoveToJunk).Scorel);
            }
        }

        /// <summary>
        /// '*' is a wildcard, the mask is anchored at the subject's start, and reply or forward
        /// prefixes and case are ignored. Regex metacharacters such as ( ) $ ? . and a backslash
        /// stay literal, so "a.b" does not match "axb".
        /// </summary>
        [Theory]
        [InlineData("Weekly report *", "RE: Weekly Report 5", true)]
        [InlineData("Weekly report *", "Monthly weekly report 5", false)]
        [InlineData("*report", "fw: the report", true)]
        [InlineData("Price (USD) $5?", "price (usd) $5?", true)]
        [InlineData("Price (USD) $5?", "price usd 5", false)]
        [InlineData("a.b", "axb", false)]
        [InlineData(@"*C:\temp*", @"Saved to C:\temp", true)]
        public void SubjectMask_MatchesWildcardsLiteralsAndIgnoresReplyPrefixes(string mask, string subject, bool match)
        {
            // The subject is passed first and the mask second.
            Assert.Equal(match, ProjectUtils.IsMatchCustomModeCondition(subject, mask));
        }
    }
}
