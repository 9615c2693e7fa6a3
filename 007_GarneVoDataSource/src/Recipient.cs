using System;

namespace GarneVo.DataSource {
    /// <summary>
    /// Recipients are equal by email address ignoring case; an empty address never equals anything,
    /// even itself.
    /// </summary>
    public struct Recipient : IComparable<Recipient>, System.ICloneable {

        public enum RecipientTypes {
            to, cc, mc,
            // 004's names.
            MailTo = to, MailCc = cc,
            // 014's names.
            toRp = to, ccRp = cc, scRp = mc,
            // 009's names.
            To = to, recipientTo = to
        }

        public string RpName;
        public string EmailAddress;
        public RecipientTypes RpType;

        public override bool Equals(object obj) {
            if (obj == null) {
                return false;
            }
            if (obj is Recipient) {

                if (string.IsNullOrEmpty(EmailAddress)) return false;

                if (string.IsNullOrEmpty(((Recipient)(obj)).EmailAddress)) return false;

                if (EmailAddress.ToLower().Equals(((Recipient)(obj)).EmailAddress.ToLower())) return true;

            }
            return false;
        }

        /// <summary>
        /// Orders by RpName; a null RpName on this side throws.
        /// </summary>
        public int CompareTo(Recipient other) {
            return this.RpName.CompareTo(other.RpName);
        }

        public object Clone() {
            Recipient cloneRecipient = new Recipient() {
                RpName = this.RpName,
                EmailAddress = this.EmailAddress,
                RpType = this.RpType
            };
            return cloneRecipient;
        }

    }
}
