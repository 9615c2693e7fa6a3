/*
 * List of PointRules with a lookup by rule type and a cloning copy. GetPointRules stores the
 * wanted type in a field that MathPointRulesType then reads during FindLast, so the field must be
 * set before the search.
 */
using System;
using System.Collections.Generic;

namespace GarneVo.Business.ELMDataSource
{
    public class PointRulesCollection : List<PointRules>, ICloneable
    {
        #region 成员方法

        /// <summary>
        /// 定义查找时的反射对象
        /// </summary>
        private PointRules.PointRulesTypes comparePointRulesType;

        /// <summary>
        /// 返回一个PointRules
        /// </summary>
        /// <param name="pointRulesType"></param>
        /// <returns></returns>
        public PointRules GetPointRules(PointRules.PointRulesTypes pointRulesType)
        {
            // An empty list returns a new PointRules. A non-empty list with no rule of that type
            // returns whatever FindLast yields for no match, which is default(PointRules).
            if (this.Count > 0)
            {
                this.comparePointRulesType = pointRulesType;
                // FindLast means that when several rules share a type, the one added last wins.
                PointRules pointRules = this.FindLast(this.MathPointRulesType);
                return pointRules;
            }
            return new PointRules();
        }


        /// <summary>
        /// 判断所选的rule是否是反射中的想要的PointRule
        /// </summary>
        /// <param name="pointRules"></param>
        /// <returns></returns>
        private bool MathPointRulesType(PointRules pointRules)
        {
            // Plain enum equality against the type stored by GetPointRules.
            return pointRules.PointRulesType == comparePointRulesType;
        }


        #endregion

        #region ICloneable 成员

        /// <summary>
        /// Builds a new list from each rule's Clone, preserving order, so FindLast still picks the
        /// same rule in the copy.
        /// </summary>
        public object Clone()
        {
            PointRulesCollection newPointRulesCollection = new PointRulesCollection();
            foreach (PointRules pr in this)
            {
                newPointRulesCollection.Add((PointRules)pr.Clone());
            }
            return newPointRulesCollection;
        }


        #endregion
    }
}
