/*
 * Holds one mail entry's sender, date, recipients and synopsis as a value type. It can be sorted
 * by date, compared for equality on three fields, and copied with its own recipient list.
 */
using System;

namespace GarneVo.DataSource {
    public struct AEM : IComparable<AEM>, ICloneable {
        public string sendName;
        public string sendEmailAddress;
        public string sendEmailDate;
        public RecipentCollection Recipients;
        public string ContentSynopsis;
        public string RelatedEmailEntryID;
        public int AemIndex;
        public string aemlist;

        public int CompareTo(AEM other) {
            // Sorts by the text of sendEmailDate with culture-aware string comparison, not by a
            // parsed date; a null date on this instance throws.
            return this.sendEmailDate.CompareTo(other.sendEmailDate);
        }

        public override bool Equals(object obj) {
            if (obj == null) return false;
            if (obj is AEM) {
                // Equal only when date, sender address and synopsis all match case-sensitively;
                // the other fields are ignored, and a null in one of these three fields on this
                // side throws.
                if (sendEmailDate.Equals(((AEM)(obj)).sendEmailDate) && sendEmailAddress.Equals(((AEM)(obj)).sendEmailAddress) && ContentSynopsis.Equals(((AEM)(obj)).ContentSynopsis)) {
                    return true;
                }
            }
            return false;

        }

        public object Clone() {
            AEM cloneAEM = new AEM();
            cloneAEM.sendName = this.sendName;
            cloneAEM.sendEmailAddress = this.sendEmailAddress;
            cloneAEM.sendEmailDate = this.sendEmailDate;
            if (this.Recipients != null) {
                // The recipient list is copied through its own Clone so the copy does not share
                // it; a null list stays null.
                cloneAEM.Recipients = (RecipentCollection)this.Recipients.Clone();
            }
            cloneAEM.ContentSynopsis = this.ContentSynopsis;
            cloneAEM.RelatedEmailEntryID = RelatedEmailEntryID;
            cloneAEM.AemIndex = AemIndex;
            return cloneAEM;
        }
    }
} 
