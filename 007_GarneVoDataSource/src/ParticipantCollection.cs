/*
 * Holds participants and finds them by equality, by exact name or address, or by substring. Each
 * search stores its criteria in the compareParticipant, compareName or compareEmailAddress fields,
 * then hands a predicate that reads them to FindIndex or FindAll. Exact lookups return the stored
 * participant, while the fuzzy search returns clones.
 */
using System;
using System.Collections.Generic;

namespace GarneVo.DataSource
{
    public class ParticipantCollection : List<Participant>, System.ICloneable
    {
        private string compareName;
        private string compareEmailAddress;

        private Participant compareParticipant;

        /// <summary>
        /// 返回在列表中搜索到相同联系人的Index
        /// </summary>
        /// <param name="participant"></param>
        /// <returns></returns>
        public int FindParticipantIndex(Participant participant)
        {
            // compareParticipant is set only when the list has items. Participant.Equals decides
            // what counts as the same contact.
            if (this.Count > 0)
            {
                compareParticipant = participant;
                return this.FindIndex(this.MatchParticipant);
            }
            return -1;
        }

        /// <summary>
        /// 根据联系人或联系人邮件地址末找参与者简明信息
        /// </summary>
        /// <param name="address"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public Participant FindParticipantWithNameOrAddress(string name, string address)
        {
            // Returns the first match in list order, or default(Participant) when the list is
            // empty or nothing matches.
            if (this.Count > 0)
            {
                compareName = name;
                compareEmailAddress = address;
                var index = this.FindIndex(this.MatchNameOrAddress);
                if (index >= 0)
                {
                    return this[index];
                }
            }
            return default(Participant);
        }

        private bool MatchParticipant(Participant otherParticipant)
        {
            if (compareParticipant.Equals(otherParticipant)) return true;
            return false;
        }

        private bool MatchNameOrAddress(Participant otherParticipant)
        {
            // With both criteria empty nothing matches. The name is checked before the address,
            // against Name and then DisplayName.
            if (string.IsNullOrEmpty(compareName) && string.IsNullOrEmpty(compareEmailAddress)) return false;
            if (!string.IsNullOrEmpty(compareName))
            {

                // Exact match after trimming and lower-casing, so " Ann " equals "ann". Name and
                // DisplayName must be non-null whenever a name is searched.
                if (compareName.ToLower().Trim().Equals(otherParticipant.Name.ToLower().Trim())) return true;
                if (compareName.ToLower().Trim().Equals(otherParticipant.DisplayName.ToLower().Trim())) return true;
            }
            if (!string.IsNullOrEmpty(compareEmailAddress))
            {
                if (otherParticipant.Emails != null)
                {
                    foreach (ParticipantEmailAddress item in otherParticipant.Emails)
                    {
                        // Any one address among the participant's Emails is enough, and each
                        // Address must be non-null.
                        if (compareEmailAddress.ToLower().Trim().Equals(item.Address.ToLower().Trim())) return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 模糊搜索
        /// </summary>
        /// <param name="name"></param>
        /// <param name="address"></param>
        /// <returns></returns>
        public ParticipantCollection FuzzyFindParticipantsWithNameOrAddress(string name, string address)
        {
            // Returns null for an empty list. Otherwise it returns a new collection of cloned
            // matches, possibly empty.
            ParticipantCollection results = null;
            if (this.Count > 0)
            {
                compareName = name;
                compareEmailAddress = address;
                var finds = this.FindAll(this.FuzzyMatchNameOrAddress);
                if (finds != null)
                {
                    results = new ParticipantCollection();
                    foreach (var item in finds)
                    {
                        var imitation = (Participant)item.Clone();
                        results.Add(imitation);
                    }
                }
            }
            return results;
        }

        private bool FuzzyMatchNameOrAddress(Participant otherParticipant)
        {
            if (string.IsNullOrEmpty(compareName) && string.IsNullOrEmpty(compareEmailAddress)) return false;
            if (!string.IsNullOrEmpty(compareName))
            {
                // The stored text must contain the search text: "ann" matches "Joanna" and "ANN
                // LEE".
                if (otherParticipant.Name.ToLower().Trim().Contains(compareName.ToLower().Trim())) return true;
                if (otherParticipant.DisplayName.ToLower().Trim().Contains(compareName.ToLower().Trim())) return true;
            }
            if (!string.IsNullOrEmpty(compareEmailAddress))
            {
                if (otherParticipant.Emails != null)
                {
                    foreach (ParticipantEmailAddress email in otherParticipant.Emails)
                    {
                        if (email.Address.ToLower().Trim().Contains(compareEmailAddress.ToLower().Trim())) return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Each participant is cloned, so the copy's items are separate from this list's.
        /// </summary>
        public object Clone()
        {
            ParticipantCollection result = new ParticipantCollection();
            foreach (var item in this)
            {
                result.Add((Participant)item.Clone());
            }
            return result;
        }
    }
}
