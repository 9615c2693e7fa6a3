/*
 * Holds RelatedEmail objects and looks them up in several ways: by EntryID text, by numeric
 * EmailID, by a fragment of the sender or subject, or by how recent they are. Every search key is
 * a static field, so the key is shared by all instances. Each public method writes its key and
 * then runs a static predicate through FindIndex or FindAll. The ID lookups return the stored
 * object or null. The fragment and date searches return clones in a new collection, or null when
 * this list is empty. In the date windows, SentBox mail is judged by SendOnTime, Inbox and Drafts
 * by ReceivedTime, and any other store type never matches.
 */
using System;
using System.Collections.Generic;

namespace GarneVo.Business.ELMDataSource
{
    [Serializable]
    public class RelatedEmailCollection : List<RelatedEmail>,ICloneable
    {
        #region module find RelatedEmail with entryID

        /// <summary>
        /// 根据传入的entryID查找该存储集合中相匹配的RelatedEmail对象
        /// </summary>
        /// <param name="entryID"></param>
        /// <returns></returns>
        static private string compareEntryID = null;
        public RelatedEmail FindRelatedEmailWithEntryID(string entryID)
        {
            if (this.Count > 0)
            {
                // The key is only written for a non-empty list. An empty list returns null
                // straight away.
                compareEntryID = entryID;
                int findIndex = this.FindIndex(MathEntryID);
                if (findIndex < 0)
                {
                    return default(RelatedEmail);
                }
                return this[findIndex];
            }
            return default(RelatedEmail);
        }
        /// <summary>
        /// 根据传入的entryID查找该存储集合中相匹配的RelatedEmail序号
        /// </summary>
        /// <param name="entryID"></param>
        /// <returns></returns>
        public int FindRelatedEmailIndex(string entryID)
        {
            // Shares MathEntryID and its static key with FindRelatedEmailWithEntryID, but returns
            // the position instead of the object, or -1.
            if (this.Count > 0)
            {
                compareEntryID = entryID;
                int findIndex = this.FindIndex(MathEntryID);
                return findIndex;
            }
            return -1;
        }
        /// <summary>
        /// Compares ignoring case after trimming both sides, so " ABC01" matches "abc01". An empty
        /// key or an empty EntryID never matches.
        /// </summary>
        private static bool MathEntryID(RelatedEmail otherRelatedEmail)
        {
            if (string.IsNullOrEmpty(compareEntryID))
            {
                return false;
            }
            if (string.IsNullOrEmpty(otherRelatedEmail.EntryID)) 
            {
                return false;
            }

            if (compareEntryID.ToLower().Trim().Equals(otherRelatedEmail.EntryID.ToLower().Trim()))
            {
                return true;
            }

            return false;
        }
        #endregion

        #region module find RelatedEmail with EmailID

        /// <summary>
        /// Zero serves as "no key", and the predicate rejects it.
        /// </summary>
        static private int compareEmailID = 0;
        /// <summary>
        /// 根据传入的EmailID查找该存储集合中相匹配的RelatedEmail对象
        /// </summary>
        /// <param name="emailID"></param>
        /// <returns></returns>
        public RelatedEmail FindRelatedEmailWithEmailID(int emailID)
        {
            // Returns the stored instance for the first equal EmailID, or null when there is none
            // or the list is empty.
            if (this.Count > 0)
            {
                compareEmailID = emailID;
                int findIndex = this.FindIndex(MathEmailID);
                if (findIndex < 0)
                {
                    return default(RelatedEmail);
                }
                return this[findIndex];
            }
            return default(RelatedEmail);
        }

        private static bool MathEmailID(RelatedEmail otherRelatedEmail)
        {
            // Because zero never matches on either side, an email whose EmailID is 0 can never be
            // found by this lookup.
            if (compareEmailID == 0)
            {
                return false;
            }
            if (otherRelatedEmail.EmailID == 0)
            {
                return false;
            }

            if (compareEmailID.Equals(otherRelatedEmail.EmailID))
            {
                return true;
            }

            return false;
        }
        #endregion

        #region module email list fuzzy find with send name or send email address

        /// <summary>
        /// module email list fuzzy find with send name or send email address
        /// </summary>
        static private string compareSender = null;
        public RelatedEmailCollection FuzzyFindRelatedEmailsWithSender(string sender)
        {
            RelatedEmailCollection fuzzyFindRelatedEmailCollection = null;
            if (this.Count > 0)
            {
                // The key is only written for a non-empty list. On an empty list the shared static
                // keeps its earlier value.
                compareSender = sender;
                List<RelatedEmail> fuzzyMatchRelatedEmails = this.FindAll(FuzzyMatchSender);
                if (fuzzyMatchRelatedEmails != null)
                {
                    fuzzyFindRelatedEmailCollection = new RelatedEmailCollection();
                    foreach (RelatedEmail relatedEmail in fuzzyMatchRelatedEmails)
                    {
                        RelatedEmail newRelatedEmail = (RelatedEmail)relatedEmail.Clone();
                        fuzzyFindRelatedEmailCollection.Add(newRelatedEmail);
                    }
                }
            }
            return fuzzyFindRelatedEmailCollection;
        }
        /// <summary>
        /// Matches when the sender name or sender address contains the key, ignoring case after
        /// trimming. The name is tested before the address.
        /// </summary>
        static private bool FuzzyMatchSender(RelatedEmail otherRelatedEmail)
        {
            if (string.IsNullOrEmpty(compareSender))
            {
                return false;
            }

            // SendEmailAddress and SendName are trimmed before the emptiness test, so both must be
            // non-null on every email scanned.
            if (string.IsNullOrEmpty(otherRelatedEmail.SendEmailAddress.Trim()) &&
                string.IsNullOrEmpty(otherRelatedEmail.SendName.Trim()))
            {
                return false;
            }
            if ((otherRelatedEmail.SendName.Trim().ToLower()).Contains(compareSender.Trim().ToLower()))
            {
                return true;
            }
            if ((otherRelatedEmail.SendEmailAddress.Trim().ToLower()).Contains(compareSender.Trim().ToLower()))
            {
                return true;
            }

            return false;
        }

        #endregion

        #region module email list fuzzy find with subject

        /// <summary>
        /// module email list fuzzy find with subject
        /// </summary>
        static private string compareSubject = null;
        public RelatedEmailCollection FuzzyMatchFindRelatedEmailsWithSubject(string subject)
        {
            RelatedEmailCollection fuzzyFindRelatedEmailCollection = null;
            if (this.Count > 0)
            {
                // Stores the subject key in the shared static field before FindAll runs.
                compareSubject = subject;
                List<RelatedEmail> fuzzyMatchRelatedEmails = this.FindAll(FuzzyMatchSubject);
                if (fuzzyMatchRelatedEmails != null)
                {
                    fuzzyFindRelatedEmailCollection = new RelatedEmailCollection();
                    foreach (RelatedEmail relatedEmail in fuzzyMatchRelatedEmails)
                    {
                        RelatedEmail newRelatedEmail = (RelatedEmail)relatedEmail.Clone();
                        fuzzyFindRelatedEmailCollection.Add(newRelatedEmail);
                    }
                }
            }
            return fuzzyFindRelatedEmailCollection;
        }
        /// <summary>
        /// The subject must contain the key, ignoring case and outer whitespace. For example
        /// "invoice" matches "RE: Invoice 42". An empty key or a blank subject never matches.
        /// </summary>
        static private bool FuzzyMatchSubject(RelatedEmail otherRelatedEmail)
        {
            if (string.IsNullOrEmpty(compareSubject))
            {
                return false;
            }

            // Subject must be non-null, because Trim runs before the emptiness test.
            if (string.IsNullOrEmpty(otherRelatedEmail.Subject.Trim()))
            {
                return false;
            }
            if ((otherRelatedEmail.Subject.Trim().ToLower()).Contains(compareSubject.Trim().ToLower()))
            {
                return true;
            }

            return false;
        }

        #endregion

        //module relatedEmailDetailSearchByDate
        #region module find related emails of last week
        /// <summary>
        /// 取得上周同期的邮件
        /// </summary>
        /// <returns></returns>
        public RelatedEmailCollection FindRelatedEmailsOfLastOneWeek()
        {
            // Returns null for an empty list, otherwise clones of the emails from the last seven
            // days.
            RelatedEmailCollection lastWeekCollection = null;
            if (this.Count > 0)
            {
                List<RelatedEmail> list = this.FindAll(MatchReceivedLastOneWeek);
                if (list != null)
                {
                    lastWeekCollection = new RelatedEmailCollection();
                    foreach (RelatedEmail tempRelatedEmail in list)
                    {
                        RelatedEmail newRelatedEmail = (RelatedEmail)tempRelatedEmail.Clone();
                        lastWeekCollection.Add(newRelatedEmail);
                    }
                }
            }
            return lastWeekCollection;
        }
        static private bool MatchReceivedLastOneWeek(RelatedEmail thisRelatedEmail)
        {
            // The range from now minus 7 days to now is inclusive at both ends, and future
            // timestamps fall outside it.
            DateTime lastWeek = System.DateTime.Now.AddDays(-7);

            if (thisRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.SentBox)
            {
                if (thisRelatedEmail.SendOnTime >= lastWeek &&
                    thisRelatedEmail.SendOnTime <= System.DateTime.Now)
                {
                    return true;
                }
            }
            else if (thisRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.Inbox)
            {
                if (thisRelatedEmail.ReceivedTime >= lastWeek &&
                    thisRelatedEmail.ReceivedTime <= System.DateTime.Now)
                {
                    return true;
                }
            }
            else if (thisRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.Drafts)
            {
                if (thisRelatedEmail.ReceivedTime >= lastWeek &&
                    thisRelatedEmail.ReceivedTime <= System.DateTime.Now)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion

        #region module find related emails of last two week
        /// <summary>
        /// 取得过去两周同期的邮件
        /// </summary>
        /// <returns></returns>
        public RelatedEmailCollection FindRelatedEmailsOfLastTwoWeek()
        {
            // Returns null for an empty list, otherwise clones of the emails from the last 14
            // days.
            RelatedEmailCollection lastWeekCollection = null;
            if (this.Count > 0)
            {
                List<RelatedEmail> list = this.FindAll(MatchReceivedLastTwoWeek);
                if (list != null)
                {
                    lastWeekCollection = new RelatedEmailCollection();
                    foreach (RelatedEmail tempRelatedEmail in list)
                    {
                        RelatedEmail newRelatedEmail = (RelatedEmail)tempRelatedEmail.Clone();
                        lastWeekCollection.Add(newRelatedEmail);
                    }
                }
            }
            return lastWeekCollection;
        }
        static private bool MatchReceivedLastTwoWeek(RelatedEmail thisRelatedEmail)
        {
            DateTime lastWeek = System.DateTime.Now.AddDays(-14);
            if (thisRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.SentBox)
            {
                // Unlike the other windows, the lower bound here is exclusive. An email stamped
                // exactly 14 days before now is left out, while one a moment later is kept.
                if (thisRelatedEmail.SendOnTime > lastWeek &&
                    thisRelatedEmail.SendOnTime <= System.DateTime.Now)
                {
                    return true;
                }
            }
            else if (thisRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.Inbox)
            {
                if (thisRelatedEmail.ReceivedTime > lastWeek &&
                    thisRelatedEmail.ReceivedTime <= System.DateTime.Now)
                {
                    return true;
                }
            }
            else if (thisRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.Drafts)
            {
                if (thisRelatedEmail.ReceivedTime > lastWeek &&
                    thisRelatedEmail.ReceivedTime <= System.DateTime.Now)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion

        #region module find relatedEmails of last one month

        /// <summary>
        /// 取得上个月同期的邮件
        /// </summary>
        /// <returns></returns>
        public RelatedEmailCollection FindRelatedEmailsOfLastOneMonth()
        {
            // Returns null for an empty list, otherwise clones of the emails from the last 30
            // days.
            RelatedEmailCollection lastMonthCollection = null;
            if (this.Count > 0)
            {
                List<RelatedEmail> list = this.FindAll(MatchReceivedLastOneMonth);
                if (list != null)
                {
                    lastMonthCollection = new RelatedEmailCollection();
                    foreach (RelatedEmail tempRelatedEmail in list)
                    {
                        RelatedEmail newRelatedEmail = (RelatedEmail)tempRelatedEmail.Clone();
                        lastMonthCollection.Add(newRelatedEmail);
                    }
                }
            }
            return lastMonthCollection;
        }
        static private bool MatchReceivedLastOneMonth(RelatedEmail thisRelatedEmail)
        {
            // A month is a fixed 30 days rather than a calendar month, with both ends inclusive.
            DateTime lastMonth = System.DateTime.Now.AddDays(-30);

            if (thisRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.SentBox)
            {
                if (thisRelatedEmail.SendOnTime >= lastMonth &&
                    thisRelatedEmail.SendOnTime <= System.DateTime.Now)
                {
                    return true;
                }
            }
            else if (thisRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.Inbox)
            {
                if (thisRelatedEmail.ReceivedTime >= lastMonth &&
                    thisRelatedEmail.ReceivedTime <= System.DateTime.Now)
                {
                    return true;
                }
            }
            else if (thisRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.Drafts)
            {
                if (thisRelatedEmail.ReceivedTime >= lastMonth &&
                    thisRelatedEmail.ReceivedTime <= System.DateTime.Now)
                {
                    return true;
                }
            }

            return false;
        }
        #endregion

        #region module find relatedEmails of last three month

        /// <summary>
        /// 取得过去三个月的邮件
        /// </summary>
        /// <returns></returns>
        public RelatedEmailCollection FindRelatedEmailsOfLastThreeMonth()
        {
            // Returns null for an empty list, otherwise clones of the emails from the last 90
            // days.
            RelatedEmailCollection lastMonthCollection = null;
            if (this.Count > 0)
            {
                List<RelatedEmail> list = this.FindAll(MatchReceivedLastThreeMonth);
                if (list != null)
                {
                    lastMonthCollection = new RelatedEmailCollection();
                    foreach (RelatedEmail tempRelatedEmail in list)
                    {
                        RelatedEmail newRelatedEmail = (RelatedEmail)tempRelatedEmail.Clone();
                        lastMonthCollection.Add(newRelatedEmail);
                    }
                }
            }
            return lastMonthCollection;
        }
        static private bool MatchReceivedLastThreeMonth(RelatedEmail thisRelatedEmail)
        {
            // Three months is a fixed 90 days, with both ends inclusive.
            DateTime lastMonth = System.DateTime.Now.AddDays(-90);

            if (thisRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.SentBox)
            {
                if (thisRelatedEmail.SendOnTime >= lastMonth &&
                    thisRelatedEmail.SendOnTime <= System.DateTime.Now)
                {
                    return true;
                }
            }
            else if (thisRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.Inbox)
            {
                if (thisRelatedEmail.ReceivedTime >= lastMonth &&
                    thisRelatedEmail.ReceivedTime <= System.DateTime.Now)
                {
                    return true;
                }
            }
            else if (thisRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.Drafts)
            {
                if (thisRelatedEmail.ReceivedTime >= lastMonth &&
                    thisRelatedEmail.ReceivedTime <= System.DateTime.Now)
                {
                    return true;
                }
            }

            return false;
        }
        #endregion

        #region module find relatedEmails of last year 

        /// <summary>
        /// 取得过去一年的邮件
        /// </summary>
        /// <returns></returns>
        public RelatedEmailCollection FindRelatedEmailsOfLastYear()
        {
            // Returns null for an empty list, otherwise clones of the emails from the last 365
            // days.
            RelatedEmailCollection lastMonthCollection = null;
            if (this.Count > 0)
            {
                List<RelatedEmail> list = this.FindAll(MatchReceivedLastYear);
                if (list != null)
                {
                    lastMonthCollection = new RelatedEmailCollection();
                    foreach (RelatedEmail tempRelatedEmail in list)
                    {
                        RelatedEmail newRelatedEmail = (RelatedEmail)tempRelatedEmail.Clone();
                        lastMonthCollection.Add(newRelatedEmail);
                    }
                }
            }
            return lastMonthCollection;
        }
        static private bool MatchReceivedLastYear(RelatedEmail thisRelatedEmail)
        {
            // A fixed 365 days, so a window that spans a 29 February starts one day after the same
            // calendar date of the previous year.
            DateTime lastMonth = System.DateTime.Now.AddDays(-365);

            if (thisRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.SentBox)
            {
                if (thisRelatedEmail.SendOnTime >= lastMonth &&
                    thisRelatedEmail.SendOnTime <= System.DateTime.Now)
                {
                    return true;
                }
            }
            else if (thisRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.Inbox)
            {
                if (thisRelatedEmail.ReceivedTime >= lastMonth &&
                    thisRelatedEmail.ReceivedTime <= System.DateTime.Now)
                {
                    return true;
                }
            }
            else if (thisRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.Drafts)
            {
                if (thisRelatedEmail.ReceivedTime >= lastMonth &&
                    thisRelatedEmail.ReceivedTime <= System.DateTime.Now)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region ICloneable 成员

        /// <summary>
        /// Copies element by element through RelatedEmail.Clone, keeping the order.
        /// </summary>
        public object Clone()
        {
            RelatedEmailCollection otherRelatedEmails = new RelatedEmailCollection();
            foreach (RelatedEmail relatedEmail in this)
            {
                otherRelatedEmails.Add((RelatedEmail)relatedEmail.Clone());
            }
            return otherRelatedEmails;
        }

        #endregion
    }
}
