///文件名：CEMCustomMode.cs
///描述：用户自定义邮件分析规则结构

using System;

namespace GarneVo.DataSource
{
    /// <summary>
    /// 自定义邮件分析模式ConversationType = 4(CustomConversation)
    /// </summary>
    public struct CEMCustomMode : IComparable<CEMCustomMode>,ICloneable
    {
        /// <summary>
        /// 邮件标识，字段CLASS_MODEL 对应的值
        /// </summary>
        public int EmailID;

        /// <summary>
        /// 会话栏邮件对应 条件表 CLASS_MODEL 的 ENTRYID 值
        /// </summary>
        public string EntryID;

        /// <summary>
        /// 会话栏邮件对应 条件表 CLASS_MODEL 的 STOREID 值
        /// </summary>
        public string StoreID;

        /// <summary>
        /// 被分析的邮件主题
        /// </summary>
        public string EmailSubject;

        /// <summary>
        /// 条件分析模式，条件表 CLASS_MODEL的 MODEL_ID 值
        /// </summary>
        public int CustomModelID;

        /// <summary>
        /// 分析条件，字段 CLASSIFYING_CONDITION的值
        /// </summary>
        public string Condition;

        /// <summary>
        /// SQL条件语句
        /// </summary>
        public string ConditionSql;

        /// <summary>
        /// 匹配正则表达式
        /// </summary>
        public string ConditionRegex;

        /// <summary>
        /// Equality compares only CustomModelID, so two rules for different emails with the same
        /// model count as equal. GetHashCode is not overridden to match.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (obj is CEMCustomMode)
            {
                if (this.CustomModelID.Equals(((CEMCustomMode)obj).CustomModelID))
                    return true;
            }

            return false;
        }
        /// <summary>
        /// 实现排序接口，根据 EmailSubject
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(CEMCustomMode other)
        {
            // Ordering goes by EmailSubject with culture-sensitive string.Compare, and a null
            // subject sorts before any other. This ordering does not agree with Equals.
            return string.Compare(this.EmailSubject, other.EmailSubject);
        }

        /// <summary>
        /// A plain member-wise copy, since every field is a value or a string.
        /// </summary>
        public object Clone()
        {
            return new CEMCustomMode
            {
                EmailID = this.EmailID,
                EntryID = this.EntryID,
                StoreID = this.StoreID,
                EmailSubject = this.EmailSubject,
                CustomModelID = this.CustomModelID,
                Condition = this.Condition,
                ConditionSql = this.ConditionSql,
                ConditionRegex = this.ConditionRegex
            };
        }
    }
}
