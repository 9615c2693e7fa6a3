/*
 * Describes one mail queue, system or custom, with its display order, day limit and counts of all,
 * unreplied and unread mails; Clone returns a boxed field-by-field copy.
 */
namespace GarneVo.DataSource {
    public struct CustomQueue : System.ICloneable {

        public enum QueueTypes {
            SystemQueue,
            CustomQueue
        }

        public int QueueID;
        public string QueueName;
        public QueueTypes QueueType;
        // 表示留存时间或逾期时间。
        public int RetentPerionDays;
        public int QueueOrder;
        public int EmailsCount;
        public int UnRepliedCount;

        public int UnReadCount;

        public object Clone() {
            return this.MemberwiseClone();
        }
    }
} 
