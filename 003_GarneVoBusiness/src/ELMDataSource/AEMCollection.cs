/*
 * Holds AEM entries and finds them by sender name or sender addresses, by membership in an entry's
 * comma-separated aemlist text, or by AemIndex. Each public Find method first stores its search
 * key in an instance field, then hands a predicate method to List.FindIndex or FindAll, and that
 * predicate reads the field. The key must therefore be stored before the predicate runs. The
 * predicates are public, and a direct call to one uses whatever key the last Find call left
 * behind. Clone copies the list element by element through AEM.Clone.
 */
using System;
using System.Collections.Generic;

namespace GarneVo.Business.ELMDataSource
{
    [Serializable]
    public class AEMCollection : List<AEM>, ICloneable
    {
        #region ICloneable 成员
        /// <summary>
        /// Builds a new collection in the same order and adds each element's own Clone result, not
        /// the stored reference.
        /// </summary>
        public object Clone()
        {
            AEMCollection otherAEMs = new AEMCollection();
            foreach (AEM aem in this)
            {
                otherAEMs.Add((AEM)aem.Clone());
            }
            return otherAEMs;
        }
        #endregion

        #region module Find AEM with btw sendName and senderEmailAddress
        /// <summary>
        /// Search keys for matchincludeAEM, written by both sender-based Find methods right before
        /// the list is scanned.
        /// </summary>
        private string name = null;
        private ParticipantEmailAddressCollection emails = null;
        /// <summary>
        /// Turns a surname-first name into given-name-first form. It does this when the first token
        /// is followed by a comma, or when the first token is all upper case. For example "Doe,
        /// Jane" gives "Jane Doe" and "DOE Jane" gives "Jane DOE". "Doe Jane" is returned unchanged
        /// because its first token has lower-case letters.
        /// </summary>
        private string getPersonName(string personName)
        {
            string findName = personName;
            // Group 1 is the leading run of characters other than space and comma. Group 2 is an
            // optional comma with tabs or spaces around it. Group 3 is the rest of the text.
            string aimstring = "([^ ,]+)[ \\t]*(,)?[ \\t]*(.*)";
            try
            {
                System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(aimstring);
                System.Text.RegularExpressions.MatchCollection matchs = regex.Matches(personName);
                if (matchs == null || matchs.Count == 0)
                {
                    return findName;
                }
                System.Text.RegularExpressions.GroupCollection groups = matchs[0].Groups;
                if (groups == null || groups.Count < 4)
                {
                    return findName;
                }
                string designString = groups[2].Value.Trim();
                if (designString.Equals(","))
                {
                    // When nothing follows the comma, the result starts with a space, as in "Doe,"
                    // giving " Doe". The caller trims the result before comparing.
                    findName = groups[3].Value + " " + groups[1].Value;
                }
                else
                {
                    char[] words = groups[1].Value.ToCharArray();
                    bool isUpperCase = true;
                    foreach (char c in words)
                    {
                        // Digits and punctuation fail char.IsUpper, so a token such as "A1" does
                        // not count as upper case.
                        if (!char.IsUpper(c))
                        {
                            isUpperCase = false;
                            break;
                        }
                    }
                    if (isUpperCase)
                    {
                        findName = groups[3].Value + " " + groups[1].Value;
                    }
                }
            }
            catch
            {
            }
            // Any exception is swallowed here, and the input is then returned as it came in.
            return findName;
        }
        /// <summary>
        ///  find AEM with btw sendName and senderEmailAddress
        /// </summary>
        /// <param name="sendName"></param>
        /// <param name="senderEmails"></param>
        /// <returns></returns>
        public int FindAemWithEmailAddressAndSendName(string sendName, ParticipantEmailAddressCollection senderEmails)
        {
            // Gives -1 only when both keys are missing. A name with a null address list still runs
            // the search, using the name check alone.
            if (string.IsNullOrEmpty(sendName) &&
                senderEmails == null)
            {
                return -1;
            }
            name = sendName;
            emails = senderEmails;
            // FindIndex returns the position of the first match, or -1 when nothing matches.
            return this.FindIndex(matchincludeAEM);
        }
        /// <summary>
        /// Matches an entry if, for any address in emails, the entry's sendEmailAddress equals it,
        /// or the entry's reordered sendName equals that address text. Otherwise the entry matches
        /// if name equals sendName. All comparisons trim both sides and ignore case.
        /// </summary>
        public bool matchincludeAEM(AEM aem)
        {
            if (emails != null)
            {
                foreach (ParticipantEmailAddress email in emails)
                {
                    if (!string.IsNullOrEmpty(aem.sendEmailAddress) && 
                        !string.IsNullOrEmpty(email.Address))
                    {
                        if (aem.sendEmailAddress.Trim().ToLower().Equals(email.Address.Trim().ToLower()))
                        {
                            return true;
                        }
                    }
                    if(!string.IsNullOrEmpty(aem.sendName) && 
                        !string.IsNullOrEmpty(email.Address))
                    {
                        // The reorder step means a stored sendName of "Doe, Jane" is compared as
                        // "Jane Doe".
                        string findName= getPersonName(aem.sendName.Trim());
                        if (findName.Trim().ToLower().Equals(email.Address.Trim().ToLower()))
                        {
                            return true;
                        }
                    }
                }
            }

            // The name check is exact apart from case and surrounding whitespace, with no
            // reordering.
            if(!string.IsNullOrEmpty(name) &&
                !string.IsNullOrEmpty(aem.sendName) )
            {
                if(name.Trim().ToLower().Equals(aem.sendName.Trim().ToLower()))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        ///  find AEM with btw sendName and senderEmailAddress
        /// </summary>
        /// <param name="sendName"></param>
        /// <param name="senderEmails"></param>
        /// <returns></returns>
        public AEMCollection FindAemsWithEmailAddressAndSendName(string sendName, ParticipantEmailAddressCollection senderEmails)
        {
            // Unlike the single-result method, a null address list returns null even when a name
            // is given.
            if (senderEmails == null)
            {
                return null;
            }
            name = sendName;
            emails = senderEmails;
            List<AEM> findAems = this.FindAll(matchincludeAEM);
            if (findAems == null)
            {
                return null;
            }
            // The returned collection holds the same AEM instances as this list, not clones. It is
            // empty, not null, when nothing matched.
            AEMCollection newAems = new AEMCollection();
            foreach(AEM aem in findAems)
            {
                newAems.Add(aem);
            }
            return newAems;
        }

        #endregion

        #region module match with aemlist
        /// <summary>
        /// Key for matchincludeAEMWithAemlist, set by FindAemWithAemlist before the scan.
        /// </summary>
        private string aemlistContent = null;
        public int FindAemWithAemlist(string aemlist)
        {
            if (string.IsNullOrEmpty(aemlist))
            {
                return -1;
            }
            aemlistContent = aemlist;
            return this.FindIndex(matchincludeAEMWithAemlist);
        }
        /// <summary>
        /// Splits the entry's aemlist on commas and matches when one piece equals the key, ignoring
        /// case with the invariant culture. For example "x,y" matches the key "Y". Only the whole
        /// string is trimmed, not each piece, so "x, y" produces " y", which does not equal "y".
        /// </summary>
        public bool matchincludeAEMWithAemlist(AEM aem)
        {
            if (string.IsNullOrEmpty(aemlistContent))
            {
                return false;
            }

            if (string.IsNullOrEmpty(aem.aemlist))
            {
                return false;
            }
            string aimString = aem.aemlist.Trim();
            string[] findString = aimString.Split(new char[] { ',' });
            if (findString == null || findString.Length == 0)
            {
                return false;
            }
            for (int i = 0; i < findString.Length; i++)
            {
                if (findString[i].Equals(aemlistContent, StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region module match with aem index
        /// <summary>
        /// Key for matchAemWithAemIndex. Its starting value of 0 is what a direct predicate call
        /// uses before any Find call.
        /// </summary>
        private int aemIndex = 0;
        /// <summary>
        /// Returns the position of the first entry whose AemIndex equals index, or -1 if there is
        /// none.
        /// </summary>
        public int FindAemWithAemIndex(int index)
        {
            aemIndex = index;
            return this.FindIndex(matchAemWithAemIndex);
        }
        public bool matchAemWithAemIndex(AEM aem)
        {
            if(aem.AemIndex==aemIndex)
            {
                return true;
            }
            return false;
        }
        #endregion 
    }
}
