using System;

namespace GarneVo.Business.ELMDataSource
{
    /// <summary>
    /// 用于记录自定义队列的每个成员
    /// </summary>
    public struct CustomQueueMember :ICloneable
    {
        #region 成员变量
        /// <summary>
        /// 成员所属队列id
        /// </summary>
        public int MemberID;
        /// <summary>
        /// 队列成员所属的队列id
        /// </summary>
        public int QueueID;
        /// <summary>
        /// 成员文本：如果是邮件地址：user@example.com
        /// 如果是域名：example.com
        /// </summary>
        public String MemberText;
        /// <summary>
        /// 成员所属队列
        /// </summary>
        public CustomQueue ParentQueue;
        /// <summary>
        /// 成员类型,如：邮件地址或者域名类型
        /// </summary>
        public MemberTypes MemberType;
        /// <summary>
        /// 与该邮件有关的邮件总数
        /// </summary>
        public int EmailsCount;
        /// <summary>
        /// 与该邮件有关的未回复邮件总数
        /// </summary>
        public int UnrpliedCount;
        /// <summary>
        /// 与该邮件有关的未读邮件总数
        /// </summary>
        public int UnreadCount;
        /// <summary>
        /// 邮件地址数目
        /// </summary>
        public CustomQueueMemberCollection QueueNmbers;
        #endregion


        #region CustomQueueMember定义的枚举类型
        /// <summary>
        /// 队列成员的类型：分为地址和域名
        /// </summary>
        public enum MemberTypes
        {
            /// <summary>
            /// 完整的邮件地址类型（如：user@example.com）
            /// </summary>
            EmailAddressType = 0,
            /// <summary>
            /// 域名类型（如：example.com）
            /// </summary>
            DomainType = 1
        }
        #endregion

        #region ICloneable 成员

        /// <summary>
        /// The copy shares the QueueNmbers collection with the original, because MemberwiseClone
        /// copies the reference, not the collection. ParentQueue is copied by value as part of the
        /// struct.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}
