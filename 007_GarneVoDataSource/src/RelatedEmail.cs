using System;

namespace GarneVo.DataSource
{
    /// <summary>
    /// 定义邮件与邮件箱关系
    /// </summary>
    public struct RelatedEmail : IComparable<RelatedEmail>, System.ICloneable
    {
        /// <summary>
        /// 邮箱类型
        /// </summary>
        public enum EmailStoreTypes
        {
            InBox,   // 收件箱 
            SentBox, // 发件箱 
            Drafts,  //草稿文件夹 
            Other,    //其他
            // Email.EmailType in the database: 0 received, 1 sent.
            AccountReceive = InBox,
            AccountSend = SentBox,
            Unkown = 4,
            // 014's and 018's names; a mail sent from here is local.
            Inbox = InBox,
            SendBox = SentBox,
            local = SentBox,
        }

        /// <summary>
        /// 邮件与当前账户的关系
        /// </summary>
        public enum EmailStatus
        {
            Originality = 0,    //原邮件
            BeReply,           //回信邮件
            BeFoward,           //转发邮件
            // Email.isReplied in the database: 0 not replied, 1 replied, 2 no need to reply.
            NoReplied = 0,
            Replied = 1,
            NoNeedToReply = 2,
            // 014: a mail sent from Outlook counts as read.
            Readed = 3,
            // 009's name for a mail not replied (IsReplied 0).
            Unreaded = NoReplied,
        }

        public int EmailID; //邮件ID
        public string EntryID;  //全局标识
        public string StoreID;  //邮箱ID
        public EmailStoreTypes relatedEmailType;  //邮件类型

        public string Subject; //标题
        public string SendName; //发件人名称
        public string SendEmailAddress; //发件地址
        public string ContentSynopsis; //内容摘要
        public DateTime SendOnTime; //发件时间
        public DateTime ReceivedTime; //收件时间
        public RecipentCollection Recipents; //收件人 
        public AttachmentCollection Attachments; //附件
        public EmbedlmageCollection EmbedImages; //邮件内嵌图像

        public bool IsUnRead; //是否已读
        public bool IsReplied; //是否已回复
        public EmailStatus Status; //邮件类型
        public string ConversationIndex;//标识消息主题 

        public int Size; //邮件大小

        /// <summary>
        /// 重写相等比较规则
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (obj is RelatedEmail)
            {
                if (string.IsNullOrEmpty(this.EntryID)) return false;
                if (this.EntryID.Equals(((RelatedEmail)obj).EntryID)) return true;
            }
            return false;            
        }

        /// <summary>
        /// The hash comes from the default struct hash over all fields, so two emails that are
        /// Equals by EntryID can still hash differently.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// 定义排序规则
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(RelatedEmail other)
        {
            return this.ReceivedTime.CompareTo(other.ReceivedTime);
        }

        /// <summary>
        /// Value fields are copied directly. The three collections are cloned so the copy does not
        /// share lists; a null collection stays null.
        /// </summary>
        public object Clone()
        {
            RelatedEmail copy = new RelatedEmail();
            copy.EmailID = this.EmailID;
            copy.EntryID = this.EntryID;
            copy.StoreID  = this.StoreID;
            copy.relatedEmailType = this.relatedEmailType;
            copy.Subject = this.Subject;
            copy.SendName = this.SendName;
            copy.SendEmailAddress = this.SendEmailAddress;
            copy.SendOnTime = this.SendOnTime;
            copy.ReceivedTime = this.ReceivedTime;
            copy.ContentSynopsis = this.ContentSynopsis;
            copy.Size = this.Size;
            copy.IsUnRead = this.IsUnRead;
            copy.IsReplied = this.IsReplied;
            copy.Status = this.Status;
            copy.ConversationIndex = this.ConversationIndex;
            if (this.Recipents != null)
            {
                copy.Recipents = (RecipentCollection)this.Recipents.Clone();
            }
            if (this.Attachments != null)
            {
                copy.Attachments = (AttachmentCollection)this.Attachments.Clone();
            }

            if (this.EmbedImages != null)
            {
                copy.EmbedImages = (EmbedlmageCollection)this.EmbedImages.Clone();
            }
            return copy;
        }
    }
}
