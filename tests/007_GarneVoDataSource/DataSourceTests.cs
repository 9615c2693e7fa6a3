/*
 * Checks the lookup rules of the participant and related-mail collections. A participant is found
 * by any shared address, ignoring case and surrounding spaces, even when the names differ or are
 * null. A related mail is found by entry ID in the same way, and a miss gives an empty object
 * rather than null.
 */
using GarneVo.DataSource;
using Xunit;

namespace Tests
{
    public class DataSourceTests
    {
        /// <summary>
        /// Builds a participant whose display name equals its name and whose email collection holds
        /// one entry per given address.
        /// </summary>
        private static Participant Person(string id, string name, params string[] addresses)
        {
            var emails = new ParticipantEmailAddressCollection();
            foreach (string a in addresses) emails.AddSample(new ParticipantEmailAddress { Address = a });
            return new Participant { ID = id, Name = name, DisplayName = name, Emails = emails };
        }

        [Fact]
        public void ParticipantsAreFoundByASharedAddressWhateverItsCase()
        {
            var people = new ParticipantCollection { Person("1", "Ann", "ann@a.com"), Person("2", "Bob", "bob@b.com", "boss@b.com") };

            // Index 1 comes from Bob's second address, matched despite the leading space and the
            // upper case.
            Assert.Equal(1, people.FindParticipantIndex(Person("", "Robert", " BOSS@b.com")));
            Assert.Equal(-1, people.FindParticipantIndex(Person("", "Carl", "carl@c.com")));
        }

        [Fact]
        public void AParticipantWithoutADisplayNameIsFoundByItsAddress()
        {
            var people = new ParticipantCollection { Person("1", "Ann", "ann@a.com"), Person("2", null, "bob@b.com") };

            Assert.Equal(0, people.FindParticipantIndex(Person("", null, "ANN@a.com")));
            Assert.Equal(1, people.FindParticipantIndex(Person("", "Bob", "bob@b.com")));
        }

        [Fact]
        public void FindingAMailByEntryIdGivesAnEmptyMailWhenNoneMatches()
        {
            var mails = new RelatedEmailCollection { new RelatedEmail { EmailID = 5, EntryID = "AbC" } };

            Assert.Equal(5, mails.FindRelatedEmailWithEntryID(" abc ").EmailID);
            Assert.Null(mails.FindRelatedEmailWithEntryID("xyz").EntryID);
            // EmailID 6 is absent, so the empty result carries EmailID 0.
            Assert.Equal(0, mails.FindRelatedEmailWithEmailID(6).EmailID);
        }
    }
}
