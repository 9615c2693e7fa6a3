/*
 * Holds Participant objects and finds them in three ways: by object equality, by exact name or
 * address, or by name or address fragment. Each public method first stores its keys in instance
 * fields and then runs a private predicate through FindIndex or FindAll. The name and address
 * conditions are joined by OR, and an empty key turns that condition off. The exact search returns
 * the stored object, while the fragment search returns clones in a new collection. Clone copies
 * every element through Participant.Clone.
 */
using System;
using System.Collections.Generic;

namespace GarneVo.Business.ELMDataSource
{
    [Serializable]
    public class ParticipantCollection : List<Participant>, ICloneable
    {
        #region commonly methods for participant list
        /// <summary>
        /// Key for MathParticipant, written only by FindParticipantIndex.
        /// </summary>
        private Participant compareParticipant = null;
        /// <summary>
        /// 根据传入的参与者对象查找该存储集合中相匹配的Participant序号
        /// </summary>
        /// <param name="participant"></param>
        /// <returns></returns>
        public int FindParticipantIndex(Participant participant)
        {
            // An empty list returns -1 at once and leaves the stored key unchanged.
            if (this.Count > 0)
            {
                compareParticipant = participant;
                int findIndex = this.FindIndex(MathParticipant);
                return findIndex;
            }
            return -1;
        }
        #endregion

        #region module detail search

        //module find parcipants with name dispalyname and address
        //方便模糊查询的功能
        private string compareName = null;
        /// <summary>
        /// Address key shared by the exact and fragment searches. Each of those searches overwrites
        /// it before scanning.
        /// </summary>
        private string compareEmailAddress = null;

        /// <summary>
        /// find participant with name or address
        /// method name is misleading cause find participant as long as your name or email address match
        /// and , both conditions obey the OR rule, not AND rule
        /// </summary>
        /// <param name="name"></param>
        /// <param name="address"></param>
        /// <returns></returns>
        public Participant FindParticipantWithNameOrAddress(string name, string address)
        {
            if (this.Count > 0)
            {
                compareName = name;
                compareEmailAddress = address;
                // Only the first participant that passes either condition is returned.
                int findIndex = this.FindIndex(MathNameOrAddress);
                if (findIndex >= 0)
                {
                    return this[findIndex];
                }
            }
            // Participant is a reference type here, so this yields null when nothing matches or
            // the list is empty.
            return default(Participant);
        }
        
        //执行Find的方法
        private bool MathParticipant(Participant otherParticipant)
        {
            // Relies on Participant.Equals, called on the passed-in object, so a null argument
            // throws from inside FindIndex.
            if (compareParticipant.Equals(otherParticipant))
            {
                return true;
            }
            return false;
        }

        //执行Find的方法
        private bool MathNameOrAddress(Participant otherParticipant)
        {
            // With both keys empty nothing matches, which stops an empty search from matching
            // everyone.
            if (string.IsNullOrEmpty(compareName) &&
                string.IsNullOrEmpty(compareEmailAddress))
            {
                return false;
            }

            if (!string.IsNullOrEmpty(compareName))
            {
                // Name and DisplayName must be non-null when a name key is given. The key "ann "
                // matches a Name of "Ann" but not one of "Joanna".
                if (compareName.ToLower().Trim().Equals(otherParticipant.Name.ToLower().Trim()))
                {
                    return true;
                }
                if (compareName.ToLower().Trim().Equals(otherParticipant.DisplayName.ToLower().Trim()))
                {
                    return true;
                }
            }
            if (!string.IsNullOrEmpty(compareEmailAddress))
            {
                if (otherParticipant.Emails != null)
                {
                    foreach (ParticipantEmailAddress email in otherParticipant.Emails)
                    {
                        // Each address is compared whole, ignoring case after trimming, and each
                        // address in Emails must be non-null.
                        if (compareEmailAddress.ToLower().Trim().Equals(email.Address.ToLower().Trim()))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        #endregion

        #region module detail search 

        /// <summary>
        /// find participants with fuzzy method
        /// 模糊查询参与人的相关的对象
        /// </summary>
        /// <param name="name"></param>
        /// <param name="address"></param>
        /// <returns></returns>
        public ParticipantCollection FuzzyFindParticipantsWithNameOrAddress(string name, string address)
        {
            // Returns null for an empty list, otherwise clones of the matches, which may be an
            // empty collection.
            ParticipantCollection fuzzyFindParticipantCollection = null;
            if (this.Count > 0)
            {
                compareName = name;
                compareEmailAddress = address;
                List<Participant> fuzzyMatchParticipants = this.FindAll(FuzzyMatchNameOrAddress);
                if (fuzzyMatchParticipants != null)
                {
                    fuzzyFindParticipantCollection = new ParticipantCollection();
                    foreach (Participant participant in fuzzyMatchParticipants)
                    {
                        Participant newParticipant = (Participant)participant.Clone();
                        fuzzyFindParticipantCollection.Add(newParticipant);
                    }
                }
            }
            return fuzzyFindParticipantCollection;
        }

        //执行Find的方法
        private bool FuzzyMatchNameOrAddress(Participant otherParticipant)
        {
            if (string.IsNullOrEmpty(compareName) &&
                string.IsNullOrEmpty(compareEmailAddress))
            {
                return false;
            }

            if (!string.IsNullOrEmpty(compareName))
            {
                // The participant's field must contain the key, so the key "ann" matches a Name of
                // "Joanna".
                if (otherParticipant.Name.ToLower().Trim().Contains(compareName.ToLower().Trim()))
                {
                    return true;
                }
                if (otherParticipant.DisplayName.ToLower().Trim().Contains(compareName.ToLower().Trim()))
                {
                    return true;
                }
            }
            if (!string.IsNullOrEmpty(compareEmailAddress))
            {
                if (otherParticipant.Emails != null)
                {
                    foreach (ParticipantEmailAddress email in otherParticipant.Emails)
                    {
                        // Containment on the address, so a domain fragment such as "example.com"
                        // matches every address at that domain.
                        if (email.Address.ToLower().Trim().Contains(compareEmailAddress.ToLower().Trim()))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        #endregion

        #region ICloneable 成员

        /// <summary>
        /// Copies element by element through Participant.Clone, keeping the order.
        /// </summary>
        public object Clone()
        {
            ParticipantCollection otherParticipants = new ParticipantCollection();
            foreach (Participant participant in this)
            {
                otherParticipants.Add((Participant)participant.Clone());
            }
            return otherParticipants;
        }

        #endregion
    }
}
