///日期：2011/5/11 9:03:36
///文件名：CustomQueueMember.cs
///描述：邮箱中自定义队列内容结构体（邮箱中自定义的收件人队列）

using System;

namespace GarneVo.DataSource
{
    /// <summary>
    /// A queue member record linking an address or domain to its queue and holding per-member
    /// counts. Clone copies every field one by one, which matches plain struct assignment.
    /// ParentQueue and QueueNmbers are assigned as they are, not cloned.
    /// </summary>
    public struct CustomQueueMember : ICloneable
    {
        public int MemberID;            //队列成员序号
        public int QueueID;             //队列序号
        public string MemberText;       //队列成员内容（邮件地址/域名）
        public CustomQueue ParentQueue; //Parent队列

        /// <summary>
        /// 队列成员类型
        /// </summary>
        public enum MemberTypes
        {
            EmailAddressType = 0,
            DomainType = 1
        }
        /// <summary>
        /// Defaults to EmailAddressType (0) for a new member.
        /// </summary>
        public MemberTypes MemberType;  //队列成员内容类型

        public int EmailsCount;
        public int UnrpliedCount;
        public int UnreadCount;
        public CustomQueueMemberCollection QueueNmbers;

        public object Clone()
        {
            return new CustomQueueMember
            {
                MemberID = this.MemberID,
                QueueID = this.QueueID,
                MemberText = this.MemberText,
                ParentQueue = this.ParentQueue,
                MemberType = this.MemberType,
                EmailsCount = this.EmailsCount,
                UnrpliedCount = this.UnrpliedCount,
                UnreadCount = this.UnreadCount,
                QueueNmbers = this.QueueNmbers
            };
        }
    }
}
