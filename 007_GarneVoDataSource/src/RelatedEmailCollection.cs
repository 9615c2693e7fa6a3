///日期：2011/5/8 11:06:55
///文件名：RelatedEmailCollection.cs
///描述：相关邮件组 

using System;
using System.Collections.Generic;

namespace GarneVo.DataSource
{
    /// <summary>
    /// A list of RelatedEmail with lookups by EntryID or EmailID, substring searches on sender and
    /// subject, and filters by date window. All searches run through List&lt;T&gt;.FindIndex or
    /// FindAll with static predicates. Those predicates read their search value from static fields,
    /// not parameters, so each public method stores the value first and only then searches.
    /// </summary>
    public class RelatedEmailCollection : List<RelatedEmail>, ICloneable
    {
        /// <summary>
        /// 根据EntryID查找相对应的RelatedEmail信息
        /// </summary>
        /// <param name="entryID"></param>
        /// <returns></returns>
        public RelatedEmail FindRelatedEmailWithEntryID(string entryID)
        {      
            // Returns default(RelatedEmail) both for an empty collection and for no match, and the first match wins
            // when EntryIDs repeat.
            if (this.Count > 0)
            {
                // Must be set before FindIndex, because MatchEntryID reads this static field and
                // not a parameter.
                compareEntryID = entryID;

                int index = this.FindIndex(MatchEntryID);

                if (index < 0)
                    return default(RelatedEmail);

                return this[index];

            }

            return default(RelatedEmail);
        }

        /// <summary>
        /// 根据EntryID在列表中的位置
        /// </summary>
        /// <param name="entryID"></param>
        /// <returns></returns>
        public int FindRelatedEmailIndex(string entryID)
        {
            // An empty list returns -1 without touching compareEntryID. Otherwise the result is
            // FindIndex's: the first matching position, or -1 when nothing matches, including when
            // entryID is null or empty.
            if (this.Count > 0)
            {
                compareEntryID = entryID;

                int index = this.FindIndex(MatchEntryID);

                return index;
            }
 
            return -1;
        }

        /// <summary>
        /// These fields are static and so shared by every RelatedEmailCollection instance. Each one
        /// holds the last value a Find method stored and stays set after the search ends.
        /// </summary>
        static string compareEntryID;
        static int compareEmailID;
        static string compareSender;
        static string compareSubject;
        /// <summary>
        /// Both sides are compared after Trim and ToLower, so " AB12 " matches "ab12". A null or
        /// empty value on either side never matches. ToLower uses the current culture.
        /// </summary>
        static bool MatchEntryID(RelatedEmail otherRelatedEmail)
        {
            if (string.IsNullOrEmpty(compareEntryID))
                return false;

            if (string.IsNullOrEmpty(otherRelatedEmail.EntryID))
                return false;

            if (compareEntryID.ToLower().Trim().Equals(otherRelatedEmail.EntryID.ToLower().Trim()))
                return true;

            return false;
        }

        /// <summary>
        /// Zero is treated as no ID: a search for 0, or a mail whose EmailID is 0, never matches.
        /// </summary>
        static bool MatchEmailID(RelatedEmail otherRelatedEmail)
        {
            if (compareEmailID == 0)
                return false;

            if (otherRelatedEmail.EmailID == 0)
                return false;

            if (compareEmailID.Equals(otherRelatedEmail.EmailID))
                return true;

            return false;
        }
        /// <summary>
        /// 查找邮件ID找相应邮件
        /// </summary>
        /// <param name="emailID"></param>
        /// <returns></returns>
        public RelatedEmail FindRelatedEmailWithEmailID(int emailID)
        {
            // Returns default(RelatedEmail) for an empty list or no match. When EmailIDs repeat,
            // the first in list order wins, and a search for 0 always gives the default.
            if (this.Count > 0)
            {
                compareEmailID = emailID;

                int index = this.FindIndex(MatchEmailID);

                if (index < 0)
                    return default(RelatedEmail);

                return this[index];

            }

            return default(RelatedEmail);
        }

        /// <summary>
        /// 近似匹配发件人、发件人地址
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public RelatedEmailCollection FuzzyFindRelatedEmailsWithSender(string sender)
        {
            // Stays null only when the list is empty.
            RelatedEmailCollection findRelatedEmails = null;
            if (this.Count > 0)
            {               
                compareSender = sender;

                // FindAll returns an empty list, not null, when nothing matches, so a non-empty
                // source gives an empty collection rather than null.
                List<RelatedEmail> findEmails = this.FindAll(FuzzyMatchSender);

                if (findEmails != null)
                {
                    findRelatedEmails = new RelatedEmailCollection();
                    foreach (RelatedEmail findEmail in findEmails)
                    {
                        // Each match is passed through Clone, so adding to or removing from the
                        // returned collection does not change this one.
                        RelatedEmail cloneEmail = (RelatedEmail)findEmail.Clone();
                        findRelatedEmails.Add(cloneEmail);
                    }
                }
            }

            return findRelatedEmails;

        }

        /// <summary>
        /// Matches when the trimmed, lowercased search text occurs anywhere in SendName or
        /// SendEmailAddress; for example "bill" matches a SendName of " Billing Team ". An empty
        /// search text never matches, and neither does a mail with both fields blank after
        /// trimming.
        /// </summary>
        static bool FuzzyMatchSender(RelatedEmail otherRelatedEmail)
        {
            if (string.IsNullOrEmpty(compareSender))
                return false;

            if (string.IsNullOrEmpty(otherRelatedEmail.SendEmailAddress.Trim()) &&
                string.IsNullOrEmpty(otherRelatedEmail.SendName.Trim()))
                return false;

            // The name is tested first; the address is checked only when the name does not contain
            // the text.
            if (otherRelatedEmail.SendName.Trim().ToLower().Contains(compareSender.Trim().ToLower()))
            {
                return true;
            }

            if (otherRelatedEmail.SendEmailAddress.Trim().ToLower().Contains(compareSender.Trim().ToLower()))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 近似匹配主题
        /// </summary>
        /// <param name="subject"></param>
        /// <returns></returns>
        public RelatedEmailCollection FuzzyMatchFindRelatedEmailsWithSubject(string subject)
        {
            // Null for an empty list; otherwise a collection of clones of every mail whose subject
            // contains the text, which may be empty.
            RelatedEmailCollection findRelatedEmails = null;
            if (this.Count > 0)
            {              
                compareSubject = subject;

                List<RelatedEmail> findEmails = this.FindAll(FuzzyMatchSubject);

                if (findEmails != null)
                {
                   findRelatedEmails = new RelatedEmailCollection();
                    foreach (RelatedEmail findEmail in findEmails)
                    {
                        RelatedEmail cloneEmail = (RelatedEmail)findEmail.Clone();
                        findRelatedEmails.Add(cloneEmail);
                    }
                }
            }

            return findRelatedEmails;

        }

        /// <summary>
        /// A case-insensitive substring test on the trimmed subject, so "report" matches "Weekly
        /// Report ". A null or empty search text, or a subject that is blank after trimming, never
        /// matches.
        /// </summary>
        static bool FuzzyMatchSubject(RelatedEmail otherRelatedEmail)
        {
            if (string.IsNullOrEmpty(compareSubject))
                return false;

            if (string.IsNullOrEmpty(otherRelatedEmail.Subject.Trim()))
                return false;

            if (otherRelatedEmail.Subject.Trim().ToLower().Contains(compareSubject.Trim().ToLower()))
            {
                return true;
            }

            return false;
        }
#region 精确匹配时间
        /// <summary>
        /// 查找最近一周的与会话相关的邮件
        /// </summary>
        /// <returns></returns>
        public RelatedEmailCollection FindRelatedEmailsOfLastOneWeek()
        {
            // As with the other date filters, the result is null for an empty list. Otherwise it
            // holds clones of every match in list order, possibly none.
            RelatedEmailCollection findRelatedEmails = null;
            if (this.Count > 0)
            {
                List<RelatedEmail> findEmails = this.FindAll(MatchReceivedLastOneWeek);

                if (findEmails != null)
                {
                    findRelatedEmails = new RelatedEmailCollection();
                    foreach (RelatedEmail findEmail in findEmails)
                    {
                        RelatedEmail cloneEmail = (RelatedEmail)findEmail.Clone();
                        findRelatedEmails.Add(cloneEmail);
                    }
                }
            }

            return findRelatedEmails;

        }

        /// <summary>
        /// The timestamp is chosen by store type: SentBox mails use SendOnTime, InBox and Drafts
        /// use ReceivedTime, and any other store type never matches. The window runs from seven
        /// days before now up to now, both ends inclusive, so future-dated mails are left out.
        /// DateTime.Now is read again for each mail, so the cutoff moves slightly during a long
        /// search.
        /// </summary>
        static bool MatchReceivedLastOneWeek(RelatedEmail otherRelatedEmail)
        {
            DateTime dateFilter = DateTime.Now.AddDays(-7);

            if (otherRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.SentBox)
            {
                if (otherRelatedEmail.SendOnTime >= dateFilter && otherRelatedEmail.SendOnTime <= DateTime.Now)
                {
                    return true;
                }

            }
            else if (otherRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.InBox)
            {
                if (otherRelatedEmail.ReceivedTime >= dateFilter && otherRelatedEmail.ReceivedTime <= DateTime.Now)
                {
                    return true;
                }
            }
            else if (otherRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.Drafts)
            {
                if (otherRelatedEmail.ReceivedTime >= dateFilter && otherRelatedEmail.ReceivedTime <= DateTime.Now)
                {
                    return true;
                }
            }            
        
            return false;
        }

        /// <summary>
        /// 查找近两周的相关邮件
        /// </summary>
        /// <returns></returns>
        public RelatedEmailCollection FindRelatedEmailsOfLastTwoWeek()
        {
            RelatedEmailCollection findRelatedEmails = null;
            if (this.Count > 0)
            {
                List<RelatedEmail> findEmails = this.FindAll(MatchReceivedLastTwoWeek);

                if (findEmails != null)
                {
                    findRelatedEmails = new RelatedEmailCollection();
                    foreach (RelatedEmail findEmail in findEmails)
                    {
                        RelatedEmail cloneEmail = (RelatedEmail)findEmail.Clone();
                        findRelatedEmails.Add(cloneEmail);
                    }
                }
            }

            return findRelatedEmails;

        }

        /// <summary>
        /// The same rule with a 14-day window, but here the lower end is exclusive (&gt;), unlike
        /// the other filters. An InBox mail received 10 days ago passes this filter but not the
        /// one-week filter.
        /// </summary>
        static bool MatchReceivedLastTwoWeek(RelatedEmail otherRelatedEmail)
        {
            DateTime dateFilter = DateTime.Now.AddDays(-14);

            if (otherRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.SentBox)
            {
                if (otherRelatedEmail.SendOnTime > dateFilter && otherRelatedEmail.SendOnTime <= DateTime.Now)
                {
                    return true;
                }

            }
            else if (otherRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.InBox)
            {
                if (otherRelatedEmail.ReceivedTime > dateFilter && otherRelatedEmail.ReceivedTime <= DateTime.Now)
                {
                    return true;
                }
            }
            else if (otherRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.Drafts)
            {
                if (otherRelatedEmail.ReceivedTime > dateFilter && otherRelatedEmail.ReceivedTime <= DateTime.Now)
                {
                    return true;
                }
            }            
            return false;
        }

        /// <summary>
        /// 在RelatedEmailCollection查找最近一月邮件
        /// </summary>
        /// <returns></returns>
        public RelatedEmailCollection FindRelatedEmailsOfLastOneMonth()
        {
            RelatedEmailCollection findRelatedEmails = null;
            if (this.Count > 0)
            {
                List<RelatedEmail> findEmails = this.FindAll(MatchReceivedLastOneMonth);

                if (findEmails != null)
                {
                    findRelatedEmails = new RelatedEmailCollection();
                    foreach (RelatedEmail findEmail in findEmails)
                    {
                        RelatedEmail cloneEmail = (RelatedEmail)findEmail.Clone();
                        findRelatedEmails.Add(cloneEmail);
                    }
                }
            }

            return findRelatedEmails;

        }

        /// <summary>
        /// Counts 30 fixed days, not a calendar month. If now is noon on the 31st, a mail from noon
        /// on the 1st of that month sits right at the cutoff and is still included, because the
        /// bound is inclusive.
        /// </summary>
        static bool MatchReceivedLastOneMonth(RelatedEmail otherRelatedEmail)
        {           
            DateTime dateFilter = DateTime.Now.AddDays(-30);

            if (otherRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.SentBox)
            {
                if (otherRelatedEmail.SendOnTime >= dateFilter && otherRelatedEmail.SendOnTime <= DateTime.Now)
                {
                    return true;
                }

            }
            else if (otherRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.InBox)
            {
                if (otherRelatedEmail.ReceivedTime >= dateFilter && otherRelatedEmail.ReceivedTime <= DateTime.Now)
                {
                    return true;
                }
            }
            else if (otherRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.Drafts)
            {
                if (otherRelatedEmail.ReceivedTime >= dateFilter && otherRelatedEmail.ReceivedTime <= DateTime.Now)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 查找最近三个月的相关邮件
        /// </summary>
        /// <returns></returns>
        public RelatedEmailCollection FindRelatedEmailsOfLastThreeMonth()
        {
            RelatedEmailCollection findRelatedEmails = null;
            if (this.Count > 0)
            {
                List<RelatedEmail> findEmails = this.FindAll(MatchReceivedLastThreeMonth);

                if (findEmails != null)
                {
                    findRelatedEmails = new RelatedEmailCollection();
                    foreach (RelatedEmail findEmail in findEmails)
                    {
                        RelatedEmail cloneEmail = (RelatedEmail)findEmail.Clone();
                        findRelatedEmails.Add(cloneEmail);
                    }
                }
            }

            return findRelatedEmails;

        }

        /// <summary>
        /// Counts 90 fixed days, inclusive at both ends, with the same choice of timestamp per
        /// store type.
        /// </summary>
        static bool MatchReceivedLastThreeMonth(RelatedEmail otherRelatedEmail)
        {          
            DateTime dateFilter = DateTime.Now.AddDays(-90);

            if (otherRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.SentBox)
            {
                if (otherRelatedEmail.SendOnTime >= dateFilter && otherRelatedEmail.SendOnTime <= DateTime.Now)
                {
                    return true;
                }

            }

            else if (otherRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.InBox)
            {
                if (otherRelatedEmail.ReceivedTime >= dateFilter && otherRelatedEmail.ReceivedTime <= DateTime.Now)
                {
                    return true;
                }
            }
            else if (otherRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.Drafts)
            {
                if (otherRelatedEmail.ReceivedTime >= dateFilter && otherRelatedEmail.ReceivedTime <= DateTime.Now)
                {
                    return true;
                }
            }            
            return false;
        }

        /// <summary>
        /// 查找最近一个年的相关邮件
        /// </summary>
        /// <returns></returns>
        public RelatedEmailCollection FindRelatedEmailsOfLastYear()
        {
            RelatedEmailCollection findRelatedEmails = null;
            if (this.Count > 0)
            {
                List<RelatedEmail> findEmails = this.FindAll(MatchReceivedLastYear);

                if (findEmails != null)
                {
                    findRelatedEmails = new RelatedEmailCollection();
                    foreach (RelatedEmail findEmail in findEmails)
                    {
                        RelatedEmail cloneEmail = (RelatedEmail)findEmail.Clone();
                        findRelatedEmails.Add(cloneEmail);
                    }
                }
            }

            return findRelatedEmails;

        }

        /// <summary>
        /// Counts 365 fixed days, so when the span crosses a February 29 the window ends one
        /// calendar day short of a full year.
        /// </summary>
        static bool MatchReceivedLastYear(RelatedEmail otherRelatedEmail)
        {          
            DateTime dateFilter = DateTime.Now.AddDays(-365);

            if (otherRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.SentBox)
            {
                if (otherRelatedEmail.SendOnTime >= dateFilter && otherRelatedEmail.SendOnTime <= DateTime.Now)
                {
                    return true;
                }
            }
            else if (otherRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.InBox)
            {
                if (otherRelatedEmail.ReceivedTime >= dateFilter && otherRelatedEmail.ReceivedTime <= DateTime.Now)
                {
                    return true;
                }
            }
            else if (otherRelatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.Drafts)
            {
                if (otherRelatedEmail.ReceivedTime >= dateFilter && otherRelatedEmail.ReceivedTime <= DateTime.Now)
                {
                    return true;
                }
            }            
            return false;
        }
#endregion
        /// <summary>
        /// Builds a new collection and adds a Clone of each mail in the same order, so the copy's
        /// list can change without affecting this one. How deep each mail is copied depends on
        /// RelatedEmail.Clone.
        /// </summary>
        public object Clone()
        {
            RelatedEmailCollection relatedEmails = new RelatedEmailCollection();

            foreach (RelatedEmail email in this)
            {
                relatedEmails.Add((RelatedEmail)email.Clone());
            }

            return relatedEmails;
        }
    }
}
