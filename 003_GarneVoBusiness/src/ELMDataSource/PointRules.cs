using System;

namespace GarneVo.Business.ELMDataSource
{
    /// <summary>
    /// A value type, so assignment already copies every field. Equality is by RulesID alone.
    /// </summary>
    public struct PointRules:ICloneable
    {
        /// <summary>积分规则类型</summary>
        public enum PointRulesTypes
        { 
            /// <summary>
            /// 收邮件
            /// </summary>
            ReceivedRules = 0,
            /// <summary>
            /// 发邮件
            /// </summary>
            SendRules = 1,
            /// <summary>
            /// 四小时24小时内回复
            /// </summary>
            FourHourReplyRules = 2,
            /// <summary>
            /// 八小时24小时内回复
            /// </summary>
            EightHourReplyRules = 3,
            /// <summary>
            /// 一天24小时内回复
            /// </summary>
            OneDayReplyRules = 4,
            /// <summary>
            /// 转发
            /// </summary>
            ForwardingEmail = 5,
            /// <summary>
            /// 普通删除
            /// </summary>
            NormalDeleted = 6,
            /// <summary>
            /// 彻底删除
            /// </summary>
            CompletelyDeleted = 7,
            /// <summary>
            /// 阅读收邮件
            /// </summary>
            ReadEmail = 8,
            /// <summary>
            /// 移到垃圾箱
            /// </summary>
            MoveToJunk  =9
        }
        /// <summary>规则ID</summary>
        public int RulesID;
        /// <summary>积分规则名称</summary>
        public string RulesName;
        /// <summary>描述</summary>
        public string Desc;
        /// <summary>分数</summary>
        public int Scorel;
        /// <summary>积分点类型</summary>
        public PointRulesTypes PointRulesType;

        #region Equals 重载

        /// <summary>
        /// 重写 Equals方法，提供值相等比较
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            if (null == obj)
            {
                return false;
            }

            // Any other type, including a boxed int holding the same ID, is never equal.
            if (obj is PointRules)
            {
                // Only the ID is compared, so two rules with different names, scores or types
                // still count as equal when their IDs match.
                if (this.RulesID.Equals(((PointRules)obj).RulesID))
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// 重写 GetHashCode
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion
        #region ICloneable 成员

        public object Clone()
        {
            // Returns a boxed copy that callers must unbox with (PointRules). The string fields
            // are shared with the source, which is harmless because strings are immutable.
            return this.MemberwiseClone();
        }

        #endregion
    }
}
