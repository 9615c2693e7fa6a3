/*
 * Models a contact or mail party with its phones and two address lists, along with the typed
 * collections that hold them. Addresses compare by trimmed, lower-cased text, and the address
 * collections' Contains and Find rely on that comparison through the underlying list.
 * Participant.Equals builds on this: it tries the ID, then the display name, then any address the
 * two Emails lists share. Two entries from different sources can therefore count as one person.
 * Each collection's Clone walks its elements and clones every one.
 */
using System;
using System.Collections.Generic;


namespace GarneVo.DataSource {
    public class ParticipantTelCollection : ELMDataCollection, ICloneable {
        public override int AddSample(object dataValue) {
            return base.AddSample(dataValue);
        }

        public Boolean Contains(object dataValue) {
            return List.Contains(dataValue);
        }

        public int Find(object dataValue) {
            // Returns the position of the first element equal to dataValue under ParticipantTel's
            // Equals, or -1 when none is.
            return List.IndexOf(dataValue);
        }

        public ParticipantTel this[int index] {
            get { return ((ParticipantTel)(List[index])); }
            set { List[index] = value; }
        }

        public object Clone() {
            ParticipantTelCollection cloneParticipantTelCollection = new ParticipantTelCollection();
            foreach (ParticipantTel sample in this.List) {
                // Each phone goes through its own Clone before it is added to the new collection.
                cloneParticipantTelCollection.AddSample(sample.Clone());
            }
            return cloneParticipantTelCollection;
        }
    }

    public struct ParticipantEmailAddress : ICloneable {

        /// <summary>
        /// The source the address belongs to; SetEmailAddressType writes this same field.
        /// </summary>
        public ParticipantEmailAddressTypes AddressType;

        public string Address;

        public void SetEmailAddressType(ParticipantEmailAddressTypes type) {
            AddressType = type;
        }

        public enum ParticipantEmailAddressTypes {
            Outlook,
            ELMEngine,
            OutlookAndElmEngine,
            // An address read from a mail's sender or recipients.
            SMTP = Outlook,
            Email = Outlook,
            // 004's names: Day/System an address of the engine, Office/Common/EmailTypePrivate one of
            // Outlook, Office_Outlook/Both one of both.
            Day = ELMEngine, System = ELMEngine,
            Office = Outlook, Common = Outlook, EmailTypePrivate = Outlook,
            Office_Outlook = OutlookAndElmEngine, Both = OutlookAndElmEngine,
            // 009's names for an address of a contact (the engine's contact book, or both).
            Personal = ELMEngine, CompanyEmail = OutlookAndElmEngine
        }

        public override bool Equals(object obj) {
            if (obj == null) return false;
            if (obj is ParticipantEmailAddress) {
                // Trims and lower-cases both sides, so " Box" equals "box"; AddressType is
                // ignored, and a null Address on either side throws NullReferenceException.
                if (this.Address.Trim().ToLower().Equals(((ParticipantEmailAddress)(obj)).Address.Trim().ToLower())) {
                    return true;
                }
            }
            return false;
        }
        public override int GetHashCode() {
            return base.GetHashCode();
        }

        public object Clone() {
            ParticipantEmailAddress emailAddress = new ParticipantEmailAddress() {
                AddressType = this.AddressType,
                Address = this.Address
            };
            return emailAddress;
        }
    }

    public class ParticipantEmailAddressCollection : ELMDataCollection, ICloneable {
        public override int AddSample(object dataValue) {
            return base.AddSample(dataValue);

        }

        public Boolean Contains(object dataValue) {
            // List.Contains calls ParticipantEmailAddress.Equals, so the check ignores case,
            // surrounding spaces and the address type.
            return List.Contains(dataValue);
        }


        public ParticipantEmailAddress this[int index] {
            get { return ((ParticipantEmailAddress)(List[index])); }
            set { List[index] = value; }
        }

        /// <summary>
        /// Collects the Address texts in stored order, leaving out null or empty ones; duplicates
        /// are kept.
        /// </summary>
        public List<string> EmailsToList() {
            if (List == null)
                return null;
            List<string> addresss = new List<string>();
            for (int i = 0; i <= List.Count - 1; i++) {
                ParticipantEmailAddress address = this[i];
                if (!string.IsNullOrEmpty(address.Address)) {
                    addresss.Add(address.Address);
                }
            }
            return addresss;
        }

        public int Find(object value) {
            // Index of the first address equal under the trimmed, case-insensitive rule, or -1.
            return List.IndexOf(value);
        }

        public object Clone() {
            ParticipantEmailAddressCollection cloneParticipantEmailAddressCollection = new ParticipantEmailAddressCollection();
            foreach (ParticipantEmailAddress address in this.List) {
                // Each address is cloned, so the new collection holds its own copies of type and
                // text.
                cloneParticipantEmailAddressCollection.AddSample(address.Clone());
            }
            return cloneParticipantEmailAddressCollection;
        }

    }

    public struct Participant : IComparable<Participant>, ICloneable {
        /// <summary>
        /// 联系人的唯一标识，如EnterpriseEntryID
        /// </summary>
        public string ID;
        public string Name;
        public string DisplayName;
        public ParticipantTelCollection Telephones;
        public ParticipantEmailAddressCollection Emails;
        /// <summary>
        /// Only Emails takes part in Equals; this list plays no part in equality.
        /// </summary>
        public ParticipantEmailAddressCollection ElmEngineEmails;
        public ParticipantTypes ParticipantType;

        /// <summary>
        /// == and != compare ID only, case-sensitively; Equals uses looser rules.
        /// </summary>
        public static bool operator ==(Participant xParticipant, Participant yParticipant) {
            bool isenable = true == true;

            // The static string.Equals compares ordinally and treats two null IDs as equal, so two
            // participants with no ID compare ==.
            isenable = string.Equals(xParticipant.ID, yParticipant.ID);
            if (isenable) return true;

            return false;

        }

        public static bool operator !=(Participant xParticipant, Participant yParticipant) {
            bool isenable = true == true;

            isenable = string.Equals(xParticipant.ID, yParticipant.ID);
            // Mirror of ==, returning false exactly when the IDs are equal.
            if (isenable) return false;

            return true;

        }

        public enum ParticipantTypes {
            Outlook,
            ElmEngine,
            OutlookAndElmEngine,
            // A sender or recipient of a mail, not from a contact book.
            Outer,
            // 004's names: Engine/System from the engine, Both from both, Other an Outlook contact.
            Engine = ElmEngine, System = ElmEngine, Both = OutlookAndElmEngine, Other = Outlook,
            // 005's kinds: a person or a group not known from a contact book (nothing sets them yet).
            UnknownPerson = 10, UnknownGroup = 11
        }

        public override bool Equals(object obj) {
            if (obj == null) return false;
            if (obj is Participant) {
                // Both IDs must be non-empty to decide by ID, and a mismatch does not return false
                // but falls through to the name and address tests.
                if (!String.IsNullOrEmpty(this.ID) && !String.IsNullOrEmpty(((Participant)(obj)).ID)) {
                    if (this.ID.Equals(((Participant)(obj)).ID)) return true;
                }


                // Display names match after trimming and lower-casing, for example "Sales Team "
                // and "sales team".
                if (DisplayName != null && ((Participant)(obj)).DisplayName != null && DisplayName.Trim().ToLower().Equals(((Participant)(obj)).DisplayName.Trim().ToLower())) return true;

                // Reached only when IDs and names did not decide. If either Emails list is null
                // the result is false; otherwise it is true when any address of one list is found
                // in the other.
                if ((this.Emails != null) && (((Participant)(obj)).Emails != null)) {
                    Boolean hasMatch = false;
                    foreach (ParticipantEmailAddress address in ((Participant)(obj)).Emails) {
                        if (this.Emails.Contains(address)) {
                            hasMatch = true;
                            break;
                        }
                    }
                    if (!hasMatch) {
                        // Checks the other direction too, looking up this participant's addresses
                        // in obj's list.
                        foreach (ParticipantEmailAddress address in this.Emails) {
                            if (((Participant)(obj)).Emails.Contains(address)) {
                                hasMatch = true;
                                break;
                            }
                        }
                    }
                    return hasMatch;
                }

            }
            return false;

        }
        public override int GetHashCode() {
            // Equals can match by ID, display name or any shared address, so only a constant
            // hash stays consistent with it.
            return 0;
        }

        public int CompareTo(Participant other) {
            // Orders by DisplayName with culture-aware comparison; a null DisplayName on this
            // instance throws.
            return DisplayName.CompareTo(other.DisplayName);
        }

        /// <summary>
        /// Telephones, Emails and ElmEngineEmails are deep-copied.
        /// </summary>
        public object Clone() {
            Participant cloneParticipant = new Participant();
            cloneParticipant.ID = ID;
            cloneParticipant.Name = Name;
            cloneParticipant.DisplayName = DisplayName;
            if (Telephones != null) {
                cloneParticipant.Telephones = (ParticipantTelCollection)Telephones.Clone();
            }
            if (Emails != null) {
                cloneParticipant.Emails = (ParticipantEmailAddressCollection)Emails.Clone();
            }
            if (ElmEngineEmails != null) {
                cloneParticipant.ElmEngineEmails = (ParticipantEmailAddressCollection)ElmEngineEmails.Clone();
            }
            cloneParticipant.ParticipantType = ParticipantType;
            return cloneParticipant;
        }
    }
}
