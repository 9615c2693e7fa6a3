/*
 * Holds Attachment objects and filters them in several ways. It can match a file-name fragment or
 * a fragment of the sender's address or name. It can find an exact MD5 value, or keep items whose
 * parent email falls in the last 7, 14, 30, 90 or 365 days. Each public method stores its key in a
 * field and passes a predicate to FindAll or FindIndex. The list-returning methods give a new
 * AttachmentCollection of clones, or null when this list is empty. The sender and MD5 keys are
 * static, so every instance shares them, while the file-name key belongs to each instance. In the
 * date filters, SentBox emails are judged by SendOnTime, Inbox and Drafts emails by ReceivedTime,
 * and any other store type never matches.
 */
using System;
using System.Collections.Generic;

namespace GarneVo.Business.ELMDataSource
{
    [Serializable]
    public class AttachmentCollection : List<Attachment>, ICloneable
    {
        #region ICloneable 成员

        /// <summary>
        /// Copies element by element through Attachment.Clone, keeping the order.
        /// </summary>
        public object Clone()
        {
            AttachmentCollection otherAttachmentCollection = new AttachmentCollection();
            foreach (Attachment attachment in this)
            {
                otherAttachmentCollection.Add((Attachment)attachment.Clone());
            }
            return otherAttachmentCollection;
        }

        #endregion

        #region module fuzzy find attachments with file name

        /// <summary>
        /// Per-instance key for FuzzyMatchFileName.
        /// </summary>
        private string compareFileName = null;

        /// <summary>
        /// 模糊匹配查找附件中包含某些关键字的附件集合 
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public AttachmentCollection FuzzyFindAttachmentsWithFileName(string fileName)
        {
            // The key is stored even when the list is empty, so it stays in place for later direct
            // predicate use.
            compareFileName = fileName;
            AttachmentCollection fuzzyMatchAttachments = null;
            // An empty list yields null rather than an empty collection. A non-empty list with no
            // matches yields an empty collection, so callers must handle both cases.
            if (this.Count > 0)
            {
                List<Attachment> attachs = this.FindAll(FuzzyMatchFileName);
                if (attachs != null)
                {
                    fuzzyMatchAttachments = new AttachmentCollection();
                    foreach (Attachment attach in attachs)
                    {
                        // Results are clones, so the returned items are separate objects from the
                        // ones stored here.
                        Attachment newAttachment = (Attachment)attach.Clone();
                        fuzzyMatchAttachments.Add(newAttachment);
                    }
                }
            }
            return fuzzyMatchAttachments;
        }
        /// <summary>
        /// Case-insensitive containment with both sides trimmed. For example the key "Report "
        /// matches the file name "q1_report.pdf". An empty key or a missing file name never
        /// matches.
        /// </summary>
        private bool FuzzyMatchFileName(Attachment otherAttachment)
        {
            if (string.IsNullOrEmpty(compareFileName))
            {
                return false;
            }
            if (string.IsNullOrEmpty(otherAttachment.FileName))
            {
                return false;
            }
            if ((otherAttachment.FileName.ToLower().Trim()).Contains(compareFileName.ToLower().Trim()))
            {
                return true;
            }
            return false;
        }

        #endregion

        #region module fuzzy find attachment with sender

        /// <summary>
        /// Static, so this key is shared by every AttachmentCollection and keeps its value after
        /// the call returns.
        /// </summary>
        private static string compareSender = null;

        /// <summary>
        /// fuzzy find attachments with send name or send email address
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public AttachmentCollection FuzzyFindAttachmentsWithSender(string sender)
        {
            AttachmentCollection fuzzyFindAttachmentCollection = null;
            if (this.Count > 0)
            {
                // The key is only written when the list has items, so on an empty list the
                // previous value remains.
                compareSender = sender;
                List<Attachment> fuzzyMatchAttachments = this.FindAll(FuzzyMatchSender);
                if (fuzzyMatchAttachments != null)
                {
                    fuzzyFindAttachmentCollection = new AttachmentCollection();
                    foreach (Attachment attachment in fuzzyMatchAttachments)
                    {
                        Attachment newAttachment = (Attachment)attachment.Clone();
                        fuzzyFindAttachmentCollection.Add(newAttachment);
                    }
                }
            }
            return fuzzyFindAttachmentCollection;
        }
        /// <summary>
        /// Matches when the parent email's sender address or sender name contains the key, ignoring
        /// case and outer whitespace. The address is tested first, and either one is enough.
        /// </summary>
        static private bool FuzzyMatchSender(Attachment otherAttachment)
        {
            if (string.IsNullOrEmpty(compareSender))
            {
                return false;
            }

            // Trim is called before the emptiness test, so parentRelatedEmail, SendEmailAddress
            // and SendName must all be non-null. Otherwise the NullReferenceException passes out
            // of FindAll.
            if (string.IsNullOrEmpty(otherAttachment.parentRelatedEmail.SendEmailAddress.Trim()) &&
                string.IsNullOrEmpty(otherAttachment.parentRelatedEmail.SendName.Trim()))
            {
                return false;
            }
            if ((otherAttachment.parentRelatedEmail.SendEmailAddress.Trim().ToLower()).Contains(compareSender.Trim().ToLower()))
            {
                return true;
            }
            if ((otherAttachment.parentRelatedEmail.SendName.Trim().ToLower()).Contains(compareSender.Trim().ToLower()))
            {
                return true;
            }

            return false;
        }

        #endregion

        //find attachment with md5
        #region module find attachment with md5

        private static string compareMd5 = null;
        /// <summary>
        /// find attachment with md5
        /// </summary>
        /// <param name="md5"></param>
        /// <returns></returns>
        public Attachment FindAttachmentWithMd5(string md5)
        {
            // Stores the key in the shared static field before the scan.
            compareMd5 = md5;
            if (this.Count > 0)
            {
                // Returns the stored instance itself, not a clone, unlike the list-returning
                // filters. It returns null when nothing matches.
                int findIndex = this.FindIndex(MatchMD5);
                if (findIndex >= 0)
                {
                    return this[findIndex];
                }
            }
            return null;
        }
        /// <summary>
        /// string.Equals is case-sensitive and ordinal, so "AB12" does not match "ab12". FileMD5
        /// must be non-null on every item scanned.
        /// </summary>
        private bool MatchMD5(Attachment otherAttachment)
        {
            if (otherAttachment.FileMD5.Equals(compareMd5))
            {
                return true;
            }
            return false;
        }


        #endregion

        //find attachments of last week
        #region module find last week attachments

        public AttachmentCollection FindAttachmentsOfLastOneWeek()
        {
            // Follows the same pattern as the other filters: null for an empty list, otherwise a
            // collection of clones that may be empty.
            AttachmentCollection lastWeekAttachments = null;
            if (this.Count > 0)
            {
                List<Attachment> attachs = this.FindAll(MatchReceivedLastOneWeek);
                if (attachs != null)
                {
                    lastWeekAttachments = new AttachmentCollection();
                    foreach (Attachment tempAttachment in attachs)
                    {
                        Attachment newAttachment = (Attachment)tempAttachment.Clone();
                        lastWeekAttachments.Add(newAttachment);
                    }
                }
            }
            return lastWeekAttachments;
        }
        /// <summary>
        /// Keeps items whose relevant timestamp lies in the closed range from now minus 7 days to
        /// now. With now at day 10 12:00, the lower bound is day 3 12:00. So an email stamped day 3
        /// 11:59 is excluded, and so is any future timestamp.
        /// </summary>
        static private bool MatchReceivedLastOneWeek(Attachment otherAttachment)
        {
            DateTime lastWeek = System.DateTime.Now.AddDays(-7);
            // The date used depends on where the parent email is stored. Sent mail uses
            // SendOnTime, while Inbox and Drafts use ReceivedTime.
            if (otherAttachment.parentRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.SentBox)
            {
                if (otherAttachment.parentRelatedEmail.SendOnTime >= lastWeek &&
                    otherAttachment.parentRelatedEmail.SendOnTime <= System.DateTime.Now)
                {
                    return true;
                }
            }
            else if (otherAttachment.parentRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.Inbox)
            {
                if (otherAttachment.parentRelatedEmail.ReceivedTime >= lastWeek &&
                    otherAttachment.parentRelatedEmail.ReceivedTime <= System.DateTime.Now)
                {
                    return true;
                }
            }
            else if (otherAttachment.parentRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.Drafts)
            {
                if (otherAttachment.parentRelatedEmail.ReceivedTime >= lastWeek &&
                    otherAttachment.parentRelatedEmail.ReceivedTime <= System.DateTime.Now)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        //find attachments of last two week
        #region module find last two week attachments

        public AttachmentCollection FindAttachmentsOfLastTwoWeek()
        {
            AttachmentCollection lastWeekAttachments = null;
            if (this.Count > 0)
            {
                List<Attachment> attachs = this.FindAll(MatchReceivedLastTwoWeek);
                if (attachs != null)
                {
                    lastWeekAttachments = new AttachmentCollection();
                    foreach (Attachment tempAttachment in attachs)
                    {
                        Attachment newAttachment = (Attachment)tempAttachment.Clone();
                        lastWeekAttachments.Add(newAttachment);
                    }
                }
            }
            return lastWeekAttachments;
        }
        static private bool MatchReceivedLastTwoWeek(Attachment otherAttachment)
        {
            // Same closed window as the one-week filter, widened to 14 days.
            DateTime lastWeek = System.DateTime.Now.AddDays(-14);
            if (otherAttachment.parentRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.SentBox)
            {
                if (otherAttachment.parentRelatedEmail.SendOnTime >= lastWeek &&
                    otherAttachment.parentRelatedEmail.SendOnTime <= System.DateTime.Now)
                {
                    return true;
                }
            }
            else if (otherAttachment.parentRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.Inbox)
            {
                if (otherAttachment.parentRelatedEmail.ReceivedTime >= lastWeek &&
                    otherAttachment.parentRelatedEmail.ReceivedTime <= System.DateTime.Now)
                {
                    return true;
                }
            }
            else if (otherAttachment.parentRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.Drafts)
            {
                if (otherAttachment.parentRelatedEmail.ReceivedTime >= lastWeek &&
                    otherAttachment.parentRelatedEmail.ReceivedTime <= System.DateTime.Now)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        //attachment detail search
        #region module find attachment of last one month

        /// <summary>
        /// 取得上个月同期的邮件附件
        /// </summary>
        /// <returns></returns>
        public AttachmentCollection FindAttachmentOfLastOneMonth()
        {
            // Returns null for an empty list, otherwise clones of the items from the last 30 days.
            AttachmentCollection lastMonthCollection = null;
            if (this.Count > 0)
            {
                List<Attachment> list = this.FindAll(MatchReceivedLastOneMonth);
                if (list != null)
                {
                    lastMonthCollection = new AttachmentCollection();
                    foreach (Attachment tempAttachment in list)
                    {
                        Attachment newAttachment = (Attachment)tempAttachment.Clone();
                        lastMonthCollection.Add(newAttachment);
                    }
                }
            }
            return lastMonthCollection;
        }
        static private bool MatchReceivedLastOneMonth(Attachment thisAttachment)
        {
            // A month is taken as a fixed 30 days, not a calendar month, so the window length does
            // not change with the month.
            DateTime lastMonth = System.DateTime.Now.AddDays(-30);

            if (thisAttachment.parentRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.SentBox)
            {
                if (thisAttachment.parentRelatedEmail.SendOnTime >= lastMonth &&
                    thisAttachment.parentRelatedEmail.SendOnTime <= System.DateTime.Now)
                {
                    return true;
                }
            }
            else if (thisAttachment.parentRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.Inbox)
            {
                if (thisAttachment.parentRelatedEmail.ReceivedTime >= lastMonth &&
                    thisAttachment.parentRelatedEmail.ReceivedTime <= System.DateTime.Now)
                {
                    return true;
                }
            }
            else if (thisAttachment.parentRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.Drafts)
            {
                if (thisAttachment.parentRelatedEmail.ReceivedTime >= lastMonth &&
                    thisAttachment.parentRelatedEmail.ReceivedTime <= System.DateTime.Now)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion

        #region module find attachment of last three month

        /// <summary>
        /// 取得过去三个月的邮件附件
        /// </summary>
        /// <returns></returns>
        public AttachmentCollection FindAttachmentsOfLastThreeMonth()
        {
            // Returns null for an empty list, otherwise clones of the items from the last 90 days.
            AttachmentCollection lastMonthCollection = null;
            if (this.Count > 0)
            {
                List<Attachment> list = this.FindAll(MatchReceivedLastThreeMonth);
                if (list != null)
                {
                    lastMonthCollection = new AttachmentCollection();
                    foreach (Attachment tempAttachment in list)
                    {
                        Attachment newAttachment = (Attachment)tempAttachment.Clone();
                        lastMonthCollection.Add(newAttachment);
                    }
                }
            }
            return lastMonthCollection;
        }
        static private bool MatchReceivedLastThreeMonth(Attachment thisAttachment)
        {
            // Three months is a fixed 90 days, with both ends of the range inclusive.
            DateTime lastMonth = System.DateTime.Now.AddDays(-90);

            if (thisAttachment.parentRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.SentBox)
            {
                if (thisAttachment.parentRelatedEmail.SendOnTime >= lastMonth &&
                    thisAttachment.parentRelatedEmail.SendOnTime <= System.DateTime.Now)
                {
                    return true;
                }
            }
            else if (thisAttachment.parentRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.Inbox)
            {
                if (thisAttachment.parentRelatedEmail.ReceivedTime >= lastMonth &&
                    thisAttachment.parentRelatedEmail.ReceivedTime <= System.DateTime.Now)
                {
                    return true;
                }
            }
            else if (thisAttachment.parentRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.Drafts)
            {
                if (thisAttachment.parentRelatedEmail.ReceivedTime >= lastMonth &&
                    thisAttachment.parentRelatedEmail.ReceivedTime <= System.DateTime.Now)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion

        #region module find attachment of last year 

        /// <summary>
        /// 取得过去一年的邮件附件
        /// </summary>
        /// <returns></returns>
        public AttachmentCollection FindAttachmentsOfLastYear()
        {
            // Returns null for an empty list, otherwise clones of the items from the last 365
            // days.
            AttachmentCollection lastMonthCollection = null;
            if (this.Count > 0)
            {
                List<Attachment> list = this.FindAll(MatchReceivedLastYear);
                if (list != null)
                {
                    lastMonthCollection = new AttachmentCollection();
                    foreach (Attachment tempAttachment in list)
                    {
                        Attachment newAttachment = (Attachment)tempAttachment.Clone();
                        lastMonthCollection.Add(newAttachment);
                    }
                }
            }
            return lastMonthCollection;
        }
        static private bool MatchReceivedLastYear(Attachment thisAttachment)
        {
            // A year is a fixed 365 days, so a window that spans a 29 February begins one day
            // after the same calendar date of the previous year.
            DateTime lastMonth = System.DateTime.Now.AddDays(-365);

            if (thisAttachment.parentRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.SentBox)
            {
                if (thisAttachment.parentRelatedEmail.SendOnTime >= lastMonth &&
                    thisAttachment.parentRelatedEmail.SendOnTime <= System.DateTime.Now)
                {
                    return true;
                }
            }
            else if (thisAttachment.parentRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.Inbox)
            {
                if (thisAttachment.parentRelatedEmail.ReceivedTime >= lastMonth &&
                    thisAttachment.parentRelatedEmail.ReceivedTime <= System.DateTime.Now)
                {
                    return true;
                }
            }
            else if (thisAttachment.parentRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.Drafts)
            {
                if (thisAttachment.parentRelatedEmail.ReceivedTime >= lastMonth &&
                    thisAttachment.parentRelatedEmail.ReceivedTime <= System.DateTime.Now)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
    }
}
