/*
 * Keeps CEM custom modes in a list and finds them by mode ID, by entry ID, or by a mail subject
 * matched against each mode's wildcard condition. Each Find method stores its key in a private
 * field and then runs a List predicate that reads that field. The key fields are therefore shared
 * state, and one search must finish before another starts on the same instance. Subject matching
 * turns a condition with * wildcards into an anchored regular expression and tests it after reply
 * and forward prefixes are stripped.
 */
using System;
using System.Collections.Generic;
namespace GarneVo.DataSource
{
    public class CEMCustomModeCollection : List<CEMCustomMode>, ICloneable
    {
        #region 查找私有成员
        private string compareEntryID;

        private string compareCondition;

        private int compareModeID;
        #endregion

        #region 私有方法
        /// <summary>
        /// 根据条件查找CEM信报模式
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public CEMCustomModeCollection FindShardCEMCustomModes(string condition)
        {
            // An empty collection returns null, but a non-empty one with no matching mode returns
            // an empty collection.
            if (Count > 0)
            {
                compareCondition = condition;
                // MatchCondition treats the passed condition as the subject to test and each
                // mode's Condition as the pattern.
                List<CEMCustomMode> cemCustomModeCollectiones = FindAll(MatchCondition);
                if (cemCustomModeCollectiones == null)
                    return null;
                CEMCustomModeCollection customModeCollection = new CEMCustomModeCollection();
                customModeCollection.AddRange(cemCustomModeCollectiones);
                return customModeCollection;
            }
            return null;
        }

        public CEMCustomMode FindCEMCustomModeWithCustomModelID(int modeID)
        {
            Int32 findIndex;
            if (Count > 0)
            {
                compareModeID = modeID;
                findIndex = FindIndex(MatchCustomModelID);
                // A missing ID yields a new CEMCustomMode rather than null, so a caller tells
                // not-found apart only by that instance's fields.
                if (findIndex < 0)
                    return new CEMCustomMode();
                return this[findIndex];
            }
            return new CEMCustomMode();
        }

        public CEMCustomMode FindCEMCustomModeWithEntryID(string entryID)
        {
            Int32 findIndex;
            if (Count > 0)
            {
                compareEntryID = entryID;
                findIndex = FindIndex(MatchEntryID);
                if (findIndex < 0)
                    return new CEMCustomMode();
                return this[findIndex];
            }
            return new CEMCustomMode();
        }


        /// <summary>
        /// 匹配EntryID
        /// </summary>
        /// <param name="otherCemCustomMode"></param>
        /// <returns></returns>
        private Boolean MatchEntryID(CEMCustomMode otherCemCustomMode)
        {
            if (string.IsNullOrEmpty(compareEntryID))
                return false;
            if (string.IsNullOrEmpty(otherCemCustomMode.EntryID))
                return false;
            // Compares trimmed, lower-cased entry IDs; an empty search key or an empty EntryID on
            // the mode never matches.
            if (this.compareEntryID.ToLower().Trim().Equals(otherCemCustomMode.EntryID.ToLower().Trim()))
                return true;
            return false;
        }

        private Boolean MatchCondition(CEMCustomMode otherCemCustomMode)
        {
            if (string.IsNullOrEmpty(compareCondition)) {
                return false;
            }
            if (string.IsNullOrEmpty(otherCemCustomMode.Condition)) { return false; }
            return this.isMatchCustomModeCondition(compareCondition, otherCemCustomMode.Condition);
        }

        /// <summary>
        /// 表达式匹配值
        /// </summary>
        /// <param name="value">需要匹配的值</param>
        /// <param name="condition">条件表达式</param>
        /// <returns></returns>
        public Boolean isMatchCustomModeCondition(string value, string condition)
        {

            String regexStr = transformConditionToRegexCondition(condition);
            if (string.IsNullOrEmpty(regexStr))
                return false;
            // 字符串数据类型预处理
            // 去除不需要的大小写
            // 去除不需匹配的字符串
            string tempSubjectValue = value.ToLower().Replace("re:", "")
                .Replace("fw:", "")
                .Replace("答复:", "")
                .TrimStart();
            // 正则实例化
            var tempRegex = new System.Text.RegularExpressions.Regex(regexStr, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // 如果不匹配返回false
            if (!tempRegex.IsMatch(tempSubjectValue))
            {
                return false;
            }

            // 表达式匹配返回true
            return true;
        }
        public string transformConditionToRegexCondition(string expression)
        {
            // 字符串预处理扩展摆脱正则的限制

            // 较为特殊字符的预处理
            string tempRtn = expression.Replace("\\", "\\u005C").Replace(".", "\\u002E");
            tempRtn = tempRtn.Replace("$", "\\u0024");
            tempRtn = tempRtn.Replace("^", "\\u005E");
            tempRtn = tempRtn.Replace("{", "\\u007B");
            tempRtn = tempRtn.Replace("[", "\\u005B");
            tempRtn = tempRtn.Replace("(", "\\u0028");
            tempRtn = tempRtn.Replace("|", "\\u007C");
            tempRtn = tempRtn.Replace(")", "\\u0029");
            tempRtn = tempRtn.Replace("+", "\\u002B");
            tempRtn = tempRtn.Replace("?", "\\u003F");


            // 将*通配符替换为.*? 进行非贪婪匹配
            tempRtn = tempRtn.Replace("*", ".*?");
            // 匹配的表达式开头不是*通配符时
            // 在开头补充^
            if (tempRtn.Substring(0, 1).Equals("."))
            {
            }
            else
            {
                // A converted pattern can begin with . only from a leading *, because a literal
                // dot was already escaped; any other start gets ^. The expression must be
                // non-empty for Substring, which MatchCondition ensures.
                tempRtn = "^" + tempRtn;
            }
            // 表达式末尾的字符不为?则补充$
            if (tempRtn.Substring(tempRtn.Length - 1, 1).Equals("?"))
            {
            }
            else
            {
                // Likewise only a trailing * leaves a final ?, so other patterns get $. Example:
                // "Invoice*" becomes "^Invoice.*?" and "*report" becomes ".*?report$".
                tempRtn += "$";
            }
            return tempRtn;
        }

        #endregion

        private Boolean MatchCustomModelID(CEMCustomMode otherCemCustomMode)
        {
            // Plain integer equality between the stored key and CustomModelID.
            if (compareModeID.Equals(otherCemCustomMode.CustomModelID))
                return true;
            return false;
        }

        public Object Clone()
        {
            CEMCustomModeCollection cemCustomModeCollectionClone = new CEMCustomModeCollection();
            foreach (CEMCustomMode cemCustomMode in this)
            {
                // Each mode goes through CEMCustomMode.Clone before it is added to the new
                // collection.
                cemCustomModeCollectionClone.Add((CEMCustomMode)cemCustomMode.Clone());
            }
            return cemCustomModeCollectionClone;
        }

    }
}
