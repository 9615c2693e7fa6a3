/*
 * Holds attachments and searches them by file name, by sender, by MD5 or by how recent their
 * parent email is. Each search first stores its criterion in a field, some of them static and so
 * shared by every instance, then runs FindAll or FindIndex with a predicate that reads that field.
 * Searches that return collections give null when this collection is empty. Otherwise they return
 * a new collection of cloned matches, which may be empty, so changes to the results do not reach
 * the stored attachments. The MD5 lookup instead returns the stored attachment itself.
 */
using System;
using System.Collections.Generic;

namespace GarneVo.DataSource
{
    /// <summary>
    /// 附件集合
    /// </summary>
    public class AttachmentCollection : List<Attachment>, System.ICloneable
    {
        /// <summary>
        /// Each attachment is cloned into the new collection, so the copy holds separate Attachment
        /// objects.
        /// </summary>
        public object Clone()
        {
            AttachmentCollection result = new AttachmentCollection();
            foreach (var item in this)
            {
                result.Add((Attachment)item.Clone());
            }
            return result;
        }

        private string compareFileName;
        /// <summary>
        /// Substring search that ignores case and outer spaces, so "report" matches "Q1_Report.pdf
        /// ".
        /// </summary>
        public AttachmentCollection FuzzyFindAttachmentsWithFileName(string fileName)
        {
            compareFileName = fileName;
            AttachmentCollection results = null;
            if (this.Count > 0)
            {
                var finds = this.FindAll(this.FuzzyMatchFileName);
                if (finds != null)
                {
                    results = new AttachmentCollection();
                    foreach (var item in finds)
                    {
                        var imitation = (Attachment)item.Clone();
                        results.Add(imitation);
                    }
                }
            }
            return results;
        }

        private bool FuzzyMatchFileName(Attachment otherAttachment)
        {
            // A null or empty search string matches nothing, whereas Contains with an empty string
            // would match every name.
            if (string.IsNullOrEmpty(compareFileName)) return false;
            if (string.IsNullOrEmpty(otherAttachment.FileName)) return false;
            if (otherAttachment.FileName.ToLower().Trim().Contains(compareFileName.ToLower().Trim())) return true;

            return false;
        }


        /// <summary>
        /// Static, so every AttachmentCollection shares this value, and the static FuzzyMatchSender
        /// reads it.
        /// </summary>
        private static string compareSender;
        public AttachmentCollection FuzzyFindAttachmentsWithSender(string sender)
        {
            AttachmentCollection results = null;
            if (this.Count > 0)
            {
                // The search value is stored only when the collection has items. On an empty
                // collection the previous value stays.
                compareSender = sender;
                var finds = this.FindAll(FuzzyMatchSender);
                if (finds != null)
                {
                    results = new AttachmentCollection();
                    foreach (var item in finds)
                    {
                        var imitation = (Attachment)item.Clone();
                        results.Add(imitation);
                    }
                }
            }
            return results;
        }

        private static bool FuzzyMatchSender(Attachment otherAttachment)
        {
            if (string.IsNullOrEmpty(compareSender)) return false;
            // Trim is called before the emptiness test, so the parent email's SendEmailAddress and
            // SendName must both be non-null here.
            if (string.IsNullOrEmpty(otherAttachment.parentRelatedEmail.SendEmailAddress.Trim()) &&
                      string.IsNullOrEmpty(otherAttachment.parentRelatedEmail.SendName.Trim())) return false;

            if (otherAttachment.parentRelatedEmail.SendEmailAddress.Trim().ToLower().Contains(compareSender.Trim().ToLower()))
            {
                return true;
            }
            else if (otherAttachment.parentRelatedEmail.SendName.Trim().ToLower().Contains(compareSender.Trim().ToLower()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Static like compareSender, while MatchMD5 is an instance method that reads it.
        /// </summary>
        private static string compareMd5;
        /// <summary>
        /// Returns the first attachment whose FileMD5 matches, the stored object rather than a
        /// clone. It returns default(Attachment) when the collection is empty or nothing matches.
        /// </summary>
        public Attachment FindAttachmentWithMd5(string md5)
        {
            compareMd5 = md5;
            if (this.Count > 0)
            {
                int index = this.FindIndex(MatchMD5);
                if (index >= 0)
                {
                    return this[index];
                }
            }
            return default(Attachment);
        }

        private bool MatchMD5(Attachment otherAttachment)
        {
            // Exact, case-sensitive comparison. FileMD5 must be non-null on each attachment
            // checked before a match is found.
            if (otherAttachment.FileMD5.Equals(compareMd5)) return true;
            return false;
        }

        /// <summary>
        /// 查找最近一周内的邮件
        /// </summary>
        public AttachmentCollection FindAttachmentsOfLastOneWeek()
        {
            // Follows the same pattern as the other searches: null for an empty collection,
            // otherwise cloned matches, possibly none.
            AttachmentCollection results = null;
            if (this.Count > 0)
            {
                var finds = this.FindAll(MatchReceivedLastOneWeek);
                if (finds != null)
                {
                    results = new AttachmentCollection();
                    foreach (var item in finds)
                    {
                        var imitation = (Attachment)item.Clone();
                        results.Add(imitation);
                    }
                }
            }
            return results;
        }

        private static bool MatchReceivedLastOneWeek(Attachment otherAttachment)
        {
            // The window includes both ends. With Now at noon, mail from noon seven days earlier
            // up to Now matches, and a timestamp later than Now does not. Sent mail is dated by
            // SendOnTime and inbox and draft mail by ReceivedTime; any other store type never
            // matches.
            DateTime lastOneWeek = DateTime.Now.AddDays(-7);
            if (otherAttachment.parentRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.SentBox)
            {
                if (otherAttachment.parentRelatedEmail.SendOnTime >= lastOneWeek &&
                    otherAttachment.parentRelatedEmail.SendOnTime <= DateTime.Now)
                {
                    return true;
                }
            }
            else if (otherAttachment.parentRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.InBox)
            {
                if (otherAttachment.parentRelatedEmail.ReceivedTime >= lastOneWeek &&
                    otherAttachment.parentRelatedEmail.ReceivedTime <= DateTime.Now)
                {
                    return true;
                }
            }
            else if (otherAttachment.parentRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.Drafts)
            {
                // Drafts are checked against ReceivedTime, the same field as inbox mail, not
                // SendOnTime.
                if (otherAttachment.parentRelatedEmail.ReceivedTime >= lastOneWeek &&
                    otherAttachment.parentRelatedEmail.ReceivedTime <= DateTime.Now)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 查找最近两周内的邮件
        /// </summary>
        public AttachmentCollection FindAttachmentsOfLastTwoWeek()
        {
            // Same result rules as the one-week search, with its own predicate.
            AttachmentCollection results = null;
            if (this.Count > 0)
            {
                var finds = this.FindAll(MatchReceivedLastTwoWeek);
                if (finds != null)
                {
                    results = new AttachmentCollection();
                    foreach (var item in finds)
                    {
                        var imitation = (Attachment)item.Clone();
                        results.Add(imitation);
                    }
                }
            }
            return results;
        }

        private static bool MatchReceivedLastTwoWeek(Attachment otherAttachment)
        {
            // Same rule as the one-week check, with a 14-day cutoff.
            DateTime lastTwoWeek = DateTime.Now.AddDays(-14);
            if (otherAttachment.parentRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.SentBox)
            {
                if (otherAttachment.parentRelatedEmail.SendOnTime >= lastTwoWeek &&
                    otherAttachment.parentRelatedEmail.SendOnTime <= DateTime.Now)
                {
                    return true;
                }
            }
            else if (otherAttachment.parentRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.InBox)
            {
                if (otherAttachment.parentRelatedEmail.ReceivedTime >= lastTwoWeek &&
                    otherAttachment.parentRelatedEmail.ReceivedTime <= DateTime.Now)
                {
                    return true;
                }
            }
            else if (otherAttachment.parentRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.Drafts)
            {
                if (otherAttachment.parentRelatedEmail.ReceivedTime >= lastTwoWeek &&
                    otherAttachment.parentRelatedEmail.ReceivedTime <= DateTime.Now)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 查找最近一月内的邮件
        /// </summary>
        public AttachmentCollection FindAttachmentOfLastOneMonth()
        {
            AttachmentCollection results = null;
            if (this.Count > 0)
            {
                var finds = this.FindAll(MatchReceivedLastOneMonth);
                if (finds != null)
                {
                    results = new AttachmentCollection();
                    foreach (var item in finds)
                    {
                        var imitation = (Attachment)item.Clone();
                        results.Add(imitation);
                    }
                }
            }
            return results;
        }

        private static bool MatchReceivedLastOneMonth(Attachment otherAttachment)
        {
            // A month here is a fixed 30 days, not a calendar month. With Now on day 100 of the
            // year, the cutoff is day 70 at the same time of day.
            DateTime lastOneMonth = DateTime.Now.AddDays(-30);
            if (otherAttachment.parentRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.SentBox)
            {
                if (otherAttachment.parentRelatedEmail.SendOnTime >= lastOneMonth &&
                    otherAttachment.parentRelatedEmail.SendOnTime <= DateTime.Now)
                {
                    return true;
                }
            }
            else if (otherAttachment.parentRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.InBox)
            {
                if (otherAttachment.parentRelatedEmail.ReceivedTime >= lastOneMonth &&
                    otherAttachment.parentRelatedEmail.ReceivedTime <= DateTime.Now)
                {
                    return true;
                }
            }
            else if (otherAttachment.parentRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.Drafts)
            {
                if (otherAttachment.parentRelatedEmail.ReceivedTime >= lastOneMonth &&
                    otherAttachment.parentRelatedEmail.ReceivedTime <= DateTime.Now)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 查找最近三月内的邮件
        /// </summary>
        public AttachmentCollection FindAttachmentsOfLastThreeMonth()
        {
            AttachmentCollection results = null;
            if (this.Count > 0)
            {
                var finds = this.FindAll(MatchReceivedLastThreeMonth);
                if (finds != null)
                {
                    results = new AttachmentCollection();
                    foreach (var item in finds)
                    {
                        var imitation = (Attachment)item.Clone();
                        results.Add(imitation);
                    }
                }
            }
            return results;
        }

        private static bool MatchReceivedLastThreeMonth(Attachment otherAttachment)
        {
            // Three months is a fixed 90 days, with the same per-store-type dating as the shorter
            // windows.
            DateTime lastThreeMonth = DateTime.Now.AddDays(-90);
            if (otherAttachment.parentRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.SentBox)
            {
                if (otherAttachment.parentRelatedEmail.SendOnTime >= lastThreeMonth &&
                    otherAttachment.parentRelatedEmail.SendOnTime <= DateTime.Now)
                {
                    return true;
                }
            }
            else if (otherAttachment.parentRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.InBox)
            {
                if (otherAttachment.parentRelatedEmail.ReceivedTime >= lastThreeMonth &&
                    otherAttachment.parentRelatedEmail.ReceivedTime <= DateTime.Now)
                {
                    return true;
                }
            }
            else if (otherAttachment.parentRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.Drafts)
            {
                if (otherAttachment.parentRelatedEmail.ReceivedTime >= lastThreeMonth &&
                    otherAttachment.parentRelatedEmail.ReceivedTime <= DateTime.Now)
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// 查找最近一年内的邮件
        /// </summary>
        public AttachmentCollection FindAttachmentsOfLastYear()
        {
            AttachmentCollection results = null;
            if (this.Count > 0)
            {
                var finds = this.FindAll(MatchReceivedLastYear);
                if (finds != null)
                {
                    results = new AttachmentCollection();
                    foreach (var item in finds)
                    {
                        var imitation = (Attachment)item.Clone();
                        results.Add(imitation);
                    }
                }
            }
            return results;
        }

        private static bool MatchReceivedLastYear(Attachment otherAttachment)
        {
            // A year is a fixed 365 days, so when a leap day falls inside the window, the cutoff
            // lands one calendar day later than the same date a year back.
            DateTime lastYear = DateTime.Now.AddDays(-365);
            if (otherAttachment.parentRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.SentBox)
            {
                if (otherAttachment.parentRelatedEmail.SendOnTime >= lastYear &&
                    otherAttachment.parentRelatedEmail.SendOnTime <= DateTime.Now)
                {
                    return true;
                }
            }
            else if (otherAttachment.parentRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.InBox)
            {
                if (otherAttachment.parentRelatedEmail.ReceivedTime >= lastYear &&
                    otherAttachment.parentRelatedEmail.ReceivedTime <= DateTime.Now)
                {
                    return true;
                }
            }
            else if (otherAttachment.parentRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.Drafts)
            {
                if (otherAttachment.parentRelatedEmail.ReceivedTime >= lastYear &&
                    otherAttachment.parentRelatedEmail.ReceivedTime <= DateTime.Now)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
