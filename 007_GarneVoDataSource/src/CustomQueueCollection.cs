/*
 * Holds CustomQueue items. Clone builds a new collection filled with each item's own Clone result.
 */
using System;
using System.Collections.Generic;

namespace GarneVo.DataSource
{
    public class CustomQueueCollection : List<CustomQueue>, System.ICloneable
    {
        public object Clone()
        {
            CustomQueueCollection result = new CustomQueueCollection();
            foreach (var item in this)
            {
                result.Add((CustomQueue)item.Clone());
            }
            return result;
        }
    }
}
