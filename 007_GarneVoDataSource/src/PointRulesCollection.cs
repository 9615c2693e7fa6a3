/*
 * Holds point rules and returns the rule for a given type. GetPointRules stores the type in a
 * field that the predicate reads, then takes the last matching rule, so with duplicates the later
 * entry wins. It returns default(PointRules), whose RulesID and type are 0, when none matches.
 */
using System;
using System.Collections.Generic;

namespace GarneVo.DataSource
{
    public class PointRulesCollection : List<PointRules>, System.ICloneable
    {
        private PointRules.PointRulesTypes comparePointRulesType;
        /// <summary>
        /// 根据规则查找对应规则对象
        /// </summary>
        /// <param name="pointRulesType"></param>
        /// <returns></returns>
        public PointRules GetPointRules(PointRules.PointRulesTypes pointRulesType)
        {
            if (this.Count > 0)
            {
                comparePointRulesType = pointRulesType;
                return this.FindLast(this.MatchPointRulesType);
            }
            return default(PointRules);
        }

        private bool MatchPointRulesType(PointRules pointRules)
        {
            return pointRules.PointRulesType == comparePointRulesType;
        }

        public object Clone()
        {
            PointRulesCollection result = new PointRulesCollection();
            foreach (var item in this)
            {
                result.Add((PointRules)item.Clone());
            }
            return result;
        }
    }
}
