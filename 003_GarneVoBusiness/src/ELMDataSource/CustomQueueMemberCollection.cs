/*
 * Typed view over ConversationDataCollection, which stores CustomQueueMember values boxed in its
 * List. The indexer casts each entry back, so reading a non-member object added through AddSample
 * throws InvalidCastException.
 */
using System;
using System.Collections.Generic;

namespace GarneVo.Business.ELMDataSource
{
    public class CustomQueueMemberCollection 
        : ConversationDataCollection
        , ICloneable
    {
        #region 成员方法
        public override int AddSample(object dataValue)
        {
            return base.AddSample(dataValue);
        }
        /// <summary>
        /// Uses Equals on the stored objects; for a boxed struct that compares field values rather
        /// than identity.
        /// </summary>
        public bool Contains(object dataValue)
        {
            return this.List.Contains(dataValue);
        }


        public CustomQueueMember this[int index]
        {
            get { return (CustomQueueMember)List[index]; }
            set { List[index] = value; }
        }

        #endregion
        #region ICloneable 成员

        /// <summary>
        /// Each member is copied with MemberwiseClone, so its ParentQueue struct is copied but its
        /// QueueNmbers collection reference is shared with the original.
        /// </summary>
        public object Clone()
        {
            CustomQueueMemberCollection newList = new CustomQueueMemberCollection();
            foreach (CustomQueueMember member in this.List)
            {
                newList.AddSample(member.Clone());
            }
            return newList;
        }

        #endregion
    }
}
