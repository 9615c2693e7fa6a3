/*
 * Keeps a list of CEMCustomMode entries and looks them up by condition, by CustomModelID or by
 * EntryID. Each public finder first stores its search key in a private field and then hands an
 * instance predicate (MathCondition, MathCustomModelID or MathEntryID) to List.FindAll or
 * FindIndex, which reads that field for every item. Because the key is shared instance state, two
 * searches running at the same time on one collection can overwrite each other's key. Clone builds
 * a new collection from each entry's own Clone.
 */
using System;
using System.Collections.Generic;
using GarneVo.Utils;
namespace GarneVo.Business.ELMDataSource
{
    public class CEMCustomModeCollection : List<CEMCustomMode> , ICloneable
    {
        /// <summary>
        /// 定义查找时的反射对象
        /// </summary>
        private string compareEntryID;
        /// <summary>
        /// 定义分离关系列表时的反射对象
        /// </summary>
        private string compareCondition;
        /// <summary>
        /// Search key written by FindCEMCustomModeWithCustomModelID and read by MathCustomModelID;
        /// the two string fields above work the same way for their finders.
        /// </summary>
        private int compareModeID;
         
        /// <summary>
        /// 返回分离的CEM关系列表的共享列表
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public CEMCustomModeCollection FindShardCEMCustomModes(string condition)
        {
            // An empty collection gives null, while a non-empty collection with no matching entry
            // gives an empty collection from FindAll.
            if (Count > 0)
            {
                // This must be set before FindAll runs, because MathCondition reads the key from
                // this field rather than from a parameter.
                this.compareCondition = condition;
                List<CEMCustomMode> list = this.FindAll(this.MathCondition);
                if (list == null)
                {
                    return null;
                }
                // The matches are the same CEMCustomMode instances as in this list, not clones;
                // they are wrapped so the caller can use this class's finders on the result.
                CEMCustomModeCollection lists = new CEMCustomModeCollection();
                lists.AddRange(list.ToArray());
                return lists;
            }
            return null;
        }


        /// <summary>
        /// 返回根据CustomModelID查找的CEMCustomMode
        /// </summary>
        /// <param name="modeID"></param>
        /// <returns></returns>
        public CEMCustomMode FindCEMCustomModeWithCustomModelID(int modeID)
        {
            // A missing entry, including any search on an empty list, returns a fresh default
            // CEMCustomMode instead of null, so a null check cannot detect "not found".
            if (Count > 0)
            {
                this.compareModeID = modeID;
                int index = this.FindIndex(this.MathCustomModelID);
                if (index < 0)
                {
                    return new CEMCustomMode();
                }
                return this[index];
            }
            return new CEMCustomMode();
        }

        /// <summary>
        /// 返回根据CEMCustomMode Guid查找的CEMCustommode
        /// </summary>
        /// <param name="entryID"></param>
        /// <returns></returns>
        public CEMCustomMode FindCEMCustomModeWithEntryID(string entryID)
        {
            if (Count > 0)
            {
                this.compareEntryID = entryID;
                int index = this.FindIndex(this.MathEntryID);
                if (index < 0)
                {
                    return new CEMCustomMode();
                }
                return this[index];
            }
            return new CEMCustomMode();
        }

        /// <summary>
        /// 判断所选CEMCustomMode为反射的CEMCustomMode
        /// </summary>
        /// <param name="otherCemCustomMode"></param>
        /// <returns></returns>
        private bool MathEntryID(CEMCustomMode otherCemCustomMode)
        {
            // An empty or null search key never matches, so FindCEMCustomModeWithEntryID("")
            // always returns the default instance.
            if (String.IsNullOrEmpty(this.compareEntryID))
            {
                return false;
            }
            if (String.IsNullOrEmpty(otherCemCustomMode.EntryID))
            {
                return false;
            }
            // The comparison ignores case and surrounding spaces, so " ABC " matches "abc".
            if (this.compareEntryID.ToLower().Trim().Equals(otherCemCustomMode.EntryID.ToLower().Trim()))
            {
                return true;
            }
            return false;
        }
        private bool MathCondition(CEMCustomMode otherCemCustomMode)
        {
            // Empty conditions on either side never match; otherwise the matching rule is decided
            // by ProjectUtils.IsMatchCustomModeCondition, with the search condition as the first
            // argument.
            if (String.IsNullOrEmpty(this.compareCondition))
            {
                return false;
            }
            if (String.IsNullOrEmpty(otherCemCustomMode.Condition))
            {
                return false;
            }
            return ProjectUtils.IsMatchCustomModeCondition(this.compareCondition,otherCemCustomMode.Condition);
        }

        /// <summary>
        /// 判断所选CEMCustomMode为反射的CEMCustomMode
        /// </summary>
        /// <param name="otherCemCustomMode"></param>
        /// <returns></returns>
        private bool MathCustomModelID(CEMCustomMode otherCemCustomMode)
        {
            // Plain integer equality: searching for 0 finds the first entry whose CustomModelID is
            // 0.
            if (this.compareModeID.Equals(otherCemCustomMode.CustomModelID))
            {
                return true;
            }
            return false;
        }

        
        #region ICloneable 成员

        /// <summary>
        /// The copy holds clones of each entry, as deep as CEMCustomMode.Clone makes them; the
        /// stored search keys are not carried over.
        /// </summary>
        public object Clone()
        {
            CEMCustomModeCollection newList = new CEMCustomModeCollection();
            foreach (CEMCustomMode customMode in this)
            {
                newList.Add((CEMCustomMode)customMode.Clone());
            }
            return newList;
        }
        #endregion
    }
}
