/*
 * Holds mail data as value types: a related email with its recipients, attachments and embedded
 * images, and a participant with telephone numbers and email addresses. Each type defines its own
 * equality. Attachments and embedded images match by their MD5 strings, emails by EntryID,
 * telephones by a normalized Key, addresses by a normalized Address, and participants by ID,
 * display name or a shared address. Attachments sort by file name, emails by received time and
 * participants by display name. Clone builds a new struct field by field and asks any non-null
 * nested collection to clone itself.
 */
using System;

namespace GarneVo.Business.ELMDataSource
{
    /// <summary>
    /// Attachment identity is its FileMD5 alone. Two attachments with different names but the same
    /// MD5 are equal, which lets hash-based lookups merge them.
    /// </summary>
    public struct Attachment : IComparable<Attachment>,ICloneable
    {
        public int EmailID;
        public string EntryID;
        public string FileMD5;
        /// <summary>
        /// 附件文件名
        /// </summary>
        public string FileName;
        /// <summary>
        /// 附件文件大小
        /// </summary>
        public long FileSize;
        /// <summary>
        /// 附件创建时间
        /// </summary>
        public DateTime FileCreatedTime;
        /// <summary>
        /// 附件修改时间
        /// </summary>
        public DateTime FileModifiedTime;
        /// <summary>
        /// RelatedEmail is a struct, so this field holds its own copy of the email's fields. Its
        /// collection fields still refer to the same collection objects.
        /// </summary>
        public RelatedEmail parentRelatedEmail;
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (obj is Attachment)
            {
                // A null MD5 on either side makes the attachments unequal. So two attachments with
                // no MD5 never match, and an attachment with no MD5 is not even equal to itself.
                if (((Attachment)obj).FileMD5 == null) return false;
                if (this.FileMD5 == null) return false;
                if (this.FileMD5.Equals(((Attachment)obj).FileMD5))
                {
                    return true;
                }
            }
            return false;
        }
        public override int GetHashCode()
        {
            // This hashes the same field Equals compares, so equal attachments share a hash; a
            // null MD5 hashes to 0.
            return this.FileMD5 == null ? 0 : this.FileMD5.GetHashCode();
        }
        #region IComparable<Attachment> 成员
        /// <summary>
        /// 比较附件文件名
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(Attachment other)
        {
            // This orders attachments by file name with the culture-sensitive string comparison. A
            // null FileName on this instance throws, while a null on the other side sorts before
            // any name.
            return this.FileName.CompareTo(other.FileName);
        }

        #endregion

        #region ICloneable 成员

        public object Clone()
        {
            // Building a fresh struct and assigning each field gives the same result as a plain
            // struct copy. String fields and the nested email's collections are still shared with
            // the source.
            Attachment attachment = new Attachment();
            attachment.EmailID = this.EmailID;
            attachment.EntryID = this.EntryID;
            attachment.FileMD5 = this.FileMD5;
            attachment.FileName = this.FileName;
            attachment.FileSize = this.FileSize;
            attachment.FileCreatedTime = this.FileCreatedTime;
            attachment.FileModifiedTime = this.FileModifiedTime;
            attachment.parentRelatedEmail = this.parentRelatedEmail;
            return attachment;
        }

        #endregion
    }
    public struct EmbedImage:ICloneable
    {
        public int EmailID;
        public string EntryID;
        public string ImageMD5;
        public string ImageName;
        public string ImageKey;
        public RelatedEmail parentRelatedEmail;
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            // Equality uses ImageMD5 only. If this image's MD5 is null the result is false,
            // whatever the other image holds.
            if (obj is EmbedImage && this.ImageMD5 != null && this.ImageMD5.Equals(((EmbedImage)obj).ImageMD5))
            {
                return true;
            }
            return false;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #region ICloneable 成员

        public object Clone()
        {
            // Each of the six fields is copied by assignment. There is no nested collection here
            // to clone.
            EmbedImage embedImage = new EmbedImage();
            embedImage.EmailID = this.EmailID;
            embedImage.EntryID = this.EntryID;
            embedImage.ImageMD5 = this.ImageMD5;
            embedImage.ImageName = this.ImageName;
            embedImage.ImageKey = this.ImageKey;
            embedImage.parentRelatedEmail = this.parentRelatedEmail;
            return embedImage;
        }

        #endregion
    }
    
    public struct RelatedEmail:IComparable<RelatedEmail>,ICloneable
    {
        public enum EmailStoreTypes
        {
            /// <summary>
            /// 收件箱
            /// </summary>
            InBox,
            /// <summary>
            /// 已发送邮件
            /// </summary>
            SentBox,
            /// <summary>
            /// 草稿
            /// </summary>
            Drafts,
            /// <summary>
            /// 其他
            /// </summary>
            Other
        }
        public int EmailID;
        public string EntryID;
        public string StoreID;
        public EmailStoreTypes relatedEmailType;
        public string Subject;
        public string SendName;
        public string SendEmailAddress;
        public DateTime SendOnTime;
        public DateTime ReceivedTime;
        /// <summary>
        /// 邮件内容前512个字符
        /// </summary>
        public string ContentSynopsis;
        /// <summary>
        /// These three collections may be null. Clone checks each one before cloning it.
        /// </summary>
        public RecipentCollection Recipents;
        public AttachmentCollection Attachments;
        public EmbedlmageCollection EmbedImages;
        /// <summary>
        /// 是否是未读邮件
        /// </summary>
        public bool IsUnRead;
        /// <summary>
        /// 是否已经回复
        /// </summary>
        public bool IsReplied;
        /// <summary>
        /// 这封邮件的ConversationIndex
        /// </summary>
        public string ConversationIndex;
        /// <summary>
        /// 这封邮件的大小
        /// </summary>
        public int Size;
        /// <summary>
        /// Email identity is EntryID, compared with an ordinal, case-sensitive string comparison.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (obj is RelatedEmail)
            {
                // A null or empty EntryID on this email makes it unequal to everything, itself
                // included. Emails without an EntryID therefore never merge.
                if (string.IsNullOrEmpty(this.EntryID))
                {
                    return false;
                }
                if (this.EntryID.Equals(((RelatedEmail)obj).EntryID))
                {
                    return true;
                }
            }
            return false;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #region IComparable<RelatedEmail> 成员
        /// <summary>
        ///  排序
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(RelatedEmail other)
        {
            // Emails sort by ReceivedTime, oldest first under ascending sorts. Two emails received
            // at the same instant compare as 0, whatever their other fields.
            return this.ReceivedTime.CompareTo(other.ReceivedTime);
        }

        #endregion

        #region ICloneable 成员

        public object Clone()
        {
            // Scalar and string fields are assigned directly. The three collections are handled
            // below.
            RelatedEmail relatedEmail = new RelatedEmail();
            relatedEmail.EmailID = this.EmailID;
            relatedEmail.EntryID =this.EntryID;
            relatedEmail.StoreID = this.StoreID;
            relatedEmail.relatedEmailType = this.relatedEmailType;
            relatedEmail.Subject = this.Subject;
            relatedEmail.SendName = this.SendName;
            relatedEmail.SendEmailAddress = this.SendEmailAddress;
            relatedEmail.SendOnTime = this.SendOnTime;
            relatedEmail.ReceivedTime = this.ReceivedTime;
            relatedEmail.ContentSynopsis = this.ContentSynopsis;
            relatedEmail.Size = this.Size;
            relatedEmail.IsUnRead = this.IsUnRead;
            relatedEmail.IsReplied = this.IsReplied;
            relatedEmail.ConversationIndex = this.ConversationIndex;
            // Each collection is cloned through its own Clone and cast back. A null collection
            // stays null in the copy instead of being shared.
            if (this.Recipents != null)
            {
                relatedEmail.Recipents = (RecipentCollection)this.Recipents.Clone();
            }
            if (this.Attachments != null)
            {
                relatedEmail.Attachments = (AttachmentCollection)this.Attachments.Clone();
            }
            if (this.EmbedImages != null)
            {
                relatedEmail.EmbedImages = (EmbedlmageCollection)this.EmbedImages.Clone();
            }
            return relatedEmail;
        }

        #endregion
    }
    public struct ParticipantTel:ICloneable
    {
        public enum ParticipantTelClass
        {
            /// <summary>
            /// 商务地址
            /// </summary>
            Bussiness,
            /// <summary>
            /// 住宅
            /// </summary>
            Home,
            /// <summary>
            /// 传真
            /// </summary>
            Fax,
            /// <summary>
            /// 手机
            /// </summary>
            Mobile,
            /// <summary>
            /// 其他
            /// </summary>
            Other
        }
        public enum ParticipantTelTypes
        {
            /// <summary>
            /// 来自于Outlook联系人
            /// </summary>
            OutlookTel,
            /// <summary>
            /// 来自于ElmEngine
            /// </summary>
            ELMEngine,
            /// <summary>
            /// outlook andd  engine 都有的Telephone
            /// </summary>
            OutlookAndElmEngine
        }
        public enum ParticipantStatus
        {
            /// <summary>
            /// 有效
            /// </summary>
            Enable,
            /// <summary>
            /// 无效
            /// </summary>
            Disable
        }

        /// <summary>
        /// This backing field is written both by the TelType setter and by SetTelType. The two
        /// paths have the same effect.
        /// </summary>
        private ParticipantTelTypes _telType;
        /// <summary>
        /// 联系人的电话号码类型
        /// </summary>
        public ParticipantTelClass TelClass;
        /// <summary>
        /// 是否有效
        /// </summary>
        public ParticipantStatus TelStatus;
        public ParticipantTelTypes TelType
        {
            get
            {
                    return this._telType;
            }
            set
            {
                this._telType = value;
            }
        }
        /// <summary>
        /// This gives the same result as assigning TelType.
        /// </summary>
        public void SetTelType(ParticipantTelTypes type)
        {
            this._telType = type;
        }
        /// <summary>
        /// Key must be non-null on both sides, because both keys are trimmed and lowercased before
        /// they are compared. For example, " Home1 " and "home1" match.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            // Only this instance's TelStatus is checked. A Disable telephone equals nothing, even
            // itself, while an Enable one can equal a Disable one, so the result depends on which
            // side calls Equals.
            if (obj is ParticipantTel && this.Key.Trim().ToLower().Equals(((ParticipantTel)obj).Key.Trim().ToLower()) && this.TelStatus == ParticipantStatus.Enable)
            {
                return true;
            }
            return false;
        }
        public override int GetHashCode()
        {
            // The key is normalized here as it is in Equals, so keys that differ only in case or
            // surrounding spaces hash alike; a null Key hashes to 0.
            return this.Key == null ? 0 : this.Key.Trim().ToLower().GetHashCode();
        }
        public string Key;
        /// <summary>
        /// 联系人电话号码
        /// </summary>
        public string TelNumber;
        #region ICloneable 成员

        /// <summary>
        /// MemberwiseClone returns a boxed copy of every field, including the private _telType.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
    public struct ParticipantEmailAddress:ICloneable
    {
        public enum ParticipantEmailAddressTypes
        {
            /// <summary>
            /// 来自于Outlook联系人
            /// </summary>
            Outlook,
            /// <summary>
            /// 来自于ElmEngine
            /// </summary>
            ELMEngine,
            /// <summary>
            /// outlook andd  engine 都有的Email
            /// </summary>
            OutlookAndElmEngine
        }
        /// <summary>
        /// 电子邮件地址类型
        /// </summary>
        public ParticipantEmailAddressTypes AddressType;
        /// <summary>
        /// This gives the same result as assigning AddressType directly.
        /// </summary>
        public void SetEmailAddressType(ParticipantEmailAddressTypes type) {
            this.AddressType = type;
        }
        /// <summary>
        /// The address type is ignored. Two entries with the same address, one from each source,
        /// are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (obj is ParticipantEmailAddress && this.Address.Trim().ToLower().Equals(((ParticipantEmailAddress)obj).Address.Trim().ToLower()))
            {
                return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// 电子邮件地址
        /// </summary>
        public string Address;
        #region ICloneable 成员

        public object Clone()
        {
            // Only the two fields of this struct are copied.
            ParticipantEmailAddress emailAddress = new ParticipantEmailAddress();
            emailAddress.AddressType = this.AddressType;
            emailAddress.Address = this.Address;
            return emailAddress;
        }

        #endregion
    }
    public struct Participant:IComparable<Participant>,ICloneable
    {
        /// <summary>
        /// The operators compare ID only, with string.Equals. Two participants whose IDs are both
        /// null are ==, yet Equals does not match them by ID.
        /// </summary>
        public static bool operator ==(Participant xParticipant, Participant yParticipant)
        {
            if (string.Equals(xParticipant.ID, yParticipant.ID))
            {
                return true;
            }
            return false;
        }
        public static bool operator !=(Participant xParticipant, Participant yParticipant)
        {
            if (string.Equals(xParticipant.ID, yParticipant.ID))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Equals tries three tests in order and returns true on the first match. The tests are a
        /// non-empty equal ID, then the display name, then a shared email address.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (obj is Participant)
            {
                //首先判断id
                if (!string.IsNullOrEmpty(this.ID) && !string.IsNullOrEmpty(((Participant)obj).ID) && this.ID.Equals(((Participant)obj).ID))
                {
                    return true;
                }
                //如果不同，接着判断 显示名称
                if (this.DisplayName != null && ((Participant)obj).DisplayName != null && this.DisplayName.Trim().ToLower().Equals(((Participant)obj).DisplayName.Trim().ToLower()))
                {
                    return true;
                }
                // This stage only runs when both Emails collections are set. If either is null the
                // result is false once the ID and name tests fail.
                if (this.Emails != null && ((Participant)obj).Emails != null)
                {
                    bool isEquas = false;
                    ParticipantEmailAddressCollection xcollection = ((Participant)obj).Emails;
                    ParticipantEmailAddressCollection ycollection = this.Emails;
                    // This first pass looks for any of the other participant's addresses inside
                    // this one's collection, and stops at the first hit.
                    foreach (ParticipantEmailAddress xemail in xcollection)
                    {
                        if (ycollection.Contains(xemail))
                        {
                            isEquas = true;
                            break;
                        }
                    }
                    // The reverse pass runs only when the first pass found nothing. It lets the
                    // match work whichever way each collection's Contains treats its arguments.
                    if (!isEquas)
                    {
                        foreach (ParticipantEmailAddress yemail in ycollection)
                        {
                            if (xcollection.Contains(yemail))
                            {
                                isEquas = true;
                                break;
                            }
                        }

                    }
                    // When both collections exist this is the final answer. Two empty collections
                    // give false.
                    return isEquas;
                }

            }
            return false;
        }
        public override int GetHashCode()
        {
            // Equals can match by ID, display name or any shared address, so only a constant
            // hash stays consistent with it.
            return 0;
        }
        public enum ParticipantTypes
        {
            /// <summary>
            /// Outlook联系人
            /// </summary>
            Outlook,
            /// <summary>
            /// elmEngine中的联系人
            /// </summary>
            ElmEngine,
            /// <summary>
            /// outlook andelmEngine中的联系人
            /// </summary>
            OutlookAndElmEngine
        }
        public string ID;
        public string Name;
        public string DisplayName;
        public ParticipantTelCollection Telephones;
        public ParticipantEmailAddressCollection Emails;
        /// <summary>
        /// 知识库内部的邮件地址
        /// </summary>
        public ParticipantEmailAddressCollection ElmEngineEmails;
        /// <summary>
        /// ParticipantType is copied by Clone but is not used in Equals or in the operators.
        /// </summary>
        public ParticipantTypes ParticipantType;
        #region IComparable<Participant> 成员

        public int CompareTo(Participant other)
        {
            // This sorts by DisplayName with the culture-sensitive comparison. A null DisplayName
            // on this instance throws, while a null on the other side sorts first.
            return this.DisplayName.CompareTo(other.DisplayName);
        }

        #endregion

        #region ICloneable 成员

        public object Clone()
        {
            Participant participant = new Participant();
            participant.ID = this.ID;
            participant.Name = this.Name;
            participant.DisplayName = this.DisplayName;
            // Telephones, Emails and ElmEngineEmails are each cloned through their own Clone only
            // when non-null. That keeps the copy's collections separate from the source's.
            if (this.Telephones != null)
            {
                participant.Telephones = (ParticipantTelCollection)this.Telephones.Clone();
            }
            if (this.Emails != null)
            {
                participant.Emails = (ParticipantEmailAddressCollection)this.Emails.Clone();
            }
            if (this.ElmEngineEmails != null)
            {
                participant.ElmEngineEmails = (ParticipantEmailAddressCollection)this.ElmEngineEmails.Clone();
            }
            participant.ParticipantType = this.ParticipantType;
            return participant;
        }

        #endregion     
    }
}
