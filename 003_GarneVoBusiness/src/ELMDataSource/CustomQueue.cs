/*
 * Value type describing one mail queue: its id, name, system or custom kind, retention days,
 * display order and counts of all, unreplied and unread emails. It is copied by value on
 * assignment, and Clone returns such a copy boxed as object.
 */
using System;

namespace GarneVo.Business.ELMDataSource
{
    public struct CustomQueue : ICloneable
    {
        public int QueueID;
        public String QueueName;

        public QueueTypes QueueType;
        public int RetentPerionDays;
        public int QueueOrder;

        /// <summary>
        /// 该队列中包含的邮件数量
        /// </summary>
        public int EmailsCount;
        /// <summary>
        /// 该队列中未回复的邮件数量
        /// </summary>
        public int UnRepliedCount;
        /// <summary>
        /// 该队列中未读的邮件数量
        /// </summary>
        public int UnReadCount;

        #region ICloneable 成员


        /// <summary>
        /// The boxed copy has its own copies of every field, since they are all value types or
        /// strings.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
            
        }

        #endregion


        #region CustomQueue 定义的枚举类型
        /// <summary>
        /// SystemQueue is 0, so a default CustomQueue is a system queue.
        /// </summary>
        public enum QueueTypes
        {
            SystemQueue = 0,
            CustomQueue = 1
        }
        #endregion
    }
}
