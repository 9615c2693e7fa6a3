/*
 * List of CustomQueue values whose Clone unboxes each item's Clone into a new list; the copy is
 * fully independent because the items are structs.
 */
using System;
using System.Collections.Generic;

namespace GarneVo.Business.ELMDataSource
{
    public class CustomQueueCollection 
        : List<CustomQueue>
        , ICloneable
    {
        #region ICloneable 成员

        public object Clone()
        {
            CustomQueueCollection newList = new CustomQueueCollection();
            foreach (CustomQueue item in this)
            {
                newList.Add((CustomQueue)item.Clone());
            }
            return newList;
        }

        #endregion
    }
}
