/*
 * Holds AEM records and looks them up by sender address or name, by aemlist entry, or by AemIndex.
 * Each public Find method first stores its arguments in the name, emails, aemlistContent or
 * aemIndex fields. It then passes a predicate to List.FindIndex or FindAll, and the predicates
 * read only those fields, so they match against whatever the last Find call stored. Sender-name
 * comparison goes through getPersonName, which rewrites a "Last, First" or all-capitals surname
 * form as "First Last".
 */
using System;
using System.Collections.Generic;

namespace GarneVo.DataSource
{
    /// <summary>
    /// Author and message link base:AEM
    /// </summary>
    public class AEMCollection : List<AEM>,System.ICloneable
    {
        /// <summary>
        /// Builds a new collection filled with each item's Clone result, so adding to or removing
        /// from the copy leaves this list as it was.
        /// </summary>
        public object Clone()
        {
            AEMCollection result = new AEMCollection();
            foreach (var item in this)
            {
                result.Add((AEM)item.Clone());
            }
            return result;
        }

        private string name;
        private ParticipantEmailAddressCollection emails;

        /// <summary>
        /// 获取邮件发件人名称
        /// </summary>
        /// <param name="personName"></param>
        /// <returns></returns>
        private string getPersonName(string personName)
        {
            string name = personName;
            // Group 1 is the first token up to a space or comma, group 2 an optional comma, and
            // group 3 the rest. "Smith, John" becomes "John Smith". "SMITH John" becomes "John
            // SMITH" because the first token is all capitals. "John Smith" is returned unchanged.
            string patternString = "([^ ,]+)[ \t]*(,)?[ \t]*(.*)";
            try
            {
                System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(patternString);
                var matchs = regex.Matches(personName);
                if (null == matchs || matchs.Count == 0) return name;
                var m = matchs[0].Groups;
                if (null == m || m.Count < 4) return name;
                string comma = m[2].Value.Trim();            
                if (comma.Equals(","))
                {
                    name = m[3].Value + " " + m[1].Value;
                }
                else
                {
                    char[] upper = m[1].Value.ToCharArray();
                    bool isUpper = true;
                    foreach (var ch in upper)
                    {
                        if (!char.IsUpper(ch))
                        {
                            isUpper = false;
                            break;
                        }
                    }
                    if (isUpper)
                    {
                        // With nothing after the token, "SMITH" gives " SMITH" with a leading
                        // space, which the caller trims away before comparing.
                        name = m[3].Value + " " + m[1].Value;
                    }
                }                
            }
            catch { }
            // Any regex failure is caught above and ends here with name still equal to the input.
            return name;
        }

        /// <summary>
        /// 根据发件人或发件名称查找地址信息
        /// </summary>
        /// <param name="sendName"></param>
        /// <param name="senderEmails"></param>
        /// <returns></returns>
        public int FindAemWithEmailAddressAndSendName(string sendName,ParticipantEmailAddressCollection senderEmails)
        {
            // Returns -1 only when both criteria are missing. Otherwise the fields are
            // overwritten, and a null senderEmails skips the address checks so the record matches
            // by name alone.
            if (string.IsNullOrEmpty(sendName) && senderEmails == null) return -1;
            name = sendName;
            emails = senderEmails;
            return this.FindIndex(this.matchincludeAEM);
        }

        /// <summary>
        /// Returns true on the first hit, in this order: the record's sendEmailAddress equals one
        /// of the stored addresses; the record's sendName, after getPersonName, equals one of those
        /// addresses; or the stored name equals the record's raw sendName. Every comparison trims
        /// and ignores case.
        /// </summary>
        public bool matchincludeAEM(AEM aem)
        {
            if (emails != null)
            {
                foreach (ParticipantEmailAddress item in emails)
                {
                    if (!string.IsNullOrEmpty(aem.sendEmailAddress) && !string.IsNullOrEmpty(item.Address))
                    {
                        if (aem.sendEmailAddress.Trim().ToLower().Equals(item.Address.Trim().ToLower())) return true;
                    }
            
                    if (!string.IsNullOrEmpty(aem.sendName) && !string.IsNullOrEmpty(item.Address))
                    {
                        string sendName = getPersonName(aem.sendName.Trim());
                        if (sendName.Trim().ToLower().Equals(item.Address.Trim().ToLower())) return true;
                    }
                }
            }
            if (!string.IsNullOrEmpty(name))
            {
                if (!string.IsNullOrEmpty(aem.sendName))
                {
                    if (name.Trim().ToLower().Equals(aem.sendName.Trim().ToLower()))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 根据发件人或发件名称查找地址信息
        /// </summary>
        /// <param name="sendName"></param>
        /// <param name="senderEmails"></param>
        /// <returns></returns>
        public AEMCollection FindAemsWithEmailAddressAndSendName(string sendName, ParticipantEmailAddressCollection senderEmails)
        {
            // Unlike the single-result search, a null senderEmails returns null even when a name
            // is given.
            if (senderEmails == null) return null;
            name = sendName;
            emails = senderEmails;
            // FindAll gives an empty list when nothing matches, so the result is then an empty
            // collection. Items are added without calling Clone.
            var find = this.FindAll(this.matchincludeAEM);
            if (find == null) return null;
            AEMCollection collection = new AEMCollection();
            foreach (var item in find)
            {
                collection.Add(item);
            }
            return collection;
        }
        private string aemlistContent;
        /// <summary>
        /// 本地是否已经存在相应的Author and Message Link
        /// </summary>
        /// <param name="aemlist"></param>
        /// <returns></returns>
        public int FindAemWithAemlist(string aemlist)
        {
            if (string.IsNullOrEmpty(aemlist)) return -1;
            aemlistContent = aemlist;
            return this.FindIndex(this.matchincludeAEMWithAemlist);
        }


        public bool matchincludeAEMWithAemlist(AEM aem)
        {
            if (string.IsNullOrEmpty(aemlistContent)) return false;
            if (string.IsNullOrEmpty(aem.aemlist)) return false;

            // Only the whole list is trimmed, so each entry keeps its own spaces. For "A1, B2" the
            // entries are "A1" and " B2", so a search for "A1" matches and a search for "B2" does
            // not.
            var array = aem.aemlist.Trim().Split(',');
            if (array == null || array.Length == 0) return false;
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i].Equals(aemlistContent, StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        private int aemIndex;
        /// <summary>
        /// 根据索引查找地址信息
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public int FindAemWithAemIndex(int index)
        {
            // Returns -1 when no record has this AemIndex. With duplicates, the first in list
            // order wins.
            aemIndex = index;
            return this.FindIndex(matchAemWithAemIndex);
        }

        public bool matchAemWithAemIndex(AEM aem)
        {
            if (aem.AemIndex == aemIndex) return true;
            return false;
        }


    }
}
