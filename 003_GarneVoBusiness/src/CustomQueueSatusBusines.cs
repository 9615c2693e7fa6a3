/*
 * Maps the CustomQueue and CustomQueueMember rows of the ELM database to data objects and adjusts
 * their stored counters. The member lookups share getQueueMembers, which adds a WHERE body to one
 * fixed SELECT and orders the rows by MemberOrder. It also fills each member's ParentQueue with a
 * further GetQueue query. A lookup that finds nothing gives a default object or an empty
 * collection, not null.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using GarneVo.DataOperator;
using GarneVo.DataSource;

namespace GarneVo.Business
{
    /// <summary>
    /// Reads queues and queue members as data objects and keeps their mail counts up to date while
    /// new mails are analysed.
    /// </summary>
    public class CustomQueueSatusBusines
    {
        /// <summary>
        /// Raised with the EmailID of a mail whose replied state changed.
        /// </summary>
        public static EmailRepliedChanged DelegateEmailReplied;

        private IDataBaseOperator _iELMDBOperator;

        public CustomQueueSatusBusines(IDataBaseOperator iELMDBOperator)
        {
            _iELMDBOperator = iELMDBOperator;
        }

        /// <summary>
        /// A missing QueueID leaves the returned CustomQueue at its defaults. Only the first row is
        /// read; QueueType is cast from the stored integer, and RetentPeriod fills
        /// RetentPerionDays.
        /// </summary>
        public CustomQueue GetQueue(int queueID)
        {
            CustomQueue queue = new CustomQueue();
            DataTable dt = _iELMDBOperator.GetDataTable("SELECT QueueID, QueueName, QueueType, QueueOrder, EmailsCount, UnRepliedCount, UnReadCount, RetentPeriod FROM CustomQueue WHERE QueueID = @QueueID",
                new DbParameter[] { SqlLiteDataOperator.MakeSQLiteParameter("@QueueID", DbType.Int32, queueID) });
            if (dt != null && dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];
                queue.QueueID = row["QueueID"].TransformDBValueToIntger();
                queue.QueueName = row["QueueName"].TransformDBValueToString();
                queue.QueueType = (CustomQueue.QueueTypes)row["QueueType"].TransformDBValueToIntger();
                queue.QueueOrder = row["QueueOrder"].TransformDBValueToIntger();
                queue.EmailsCount = row["EmailsCount"].TransformDBValueToIntger();
                queue.UnRepliedCount = row["UnRepliedCount"].TransformDBValueToIntger();
                queue.UnReadCount = row["UnReadCount"].TransformDBValueToIntger();
                queue.RetentPerionDays = row["RetentPeriod"].TransformDBValueToIntger();
            }
            return queue;
        }

        public CustomQueueMember GetQueueMember(int memberID)
        {
            CustomQueueMemberCollection members = getQueueMembers("MemberID = @MemberID",
                SqlLiteDataOperator.MakeSQLiteParameter("@MemberID", DbType.Int32, memberID));
            // With no match, the caller gets a fresh CustomQueueMember whose fields keep their
            // defaults.
            return members.Count > 0 ? members[0] : new CustomQueueMember();
        }

        /// <summary>
        /// The members whose text is the address itself or the address's domain.
        /// </summary>
        public CustomQueueMemberCollection GetQueueMembers(string emailAddress)
        {
            string address = emailAddress.Trim().ToLower();
            string domain = address.Substring(address.IndexOf('@') + 1);
            return getQueueMembers("lower(MemberText) IN (@Address, @Domain)",
                SqlLiteDataOperator.MakeSQLiteParameter("@Address", DbType.String, address),
                SqlLiteDataOperator.MakeSQLiteParameter("@Domain", DbType.String, domain));
        }

        /// <summary>
        /// Adds the given numbers to the mail and unread counts of the queue and of the member.
        /// </summary>
        public void UpdateQueueAndQueueMemberState(int queueID, int memberID, int incEmailCount, int incUnreadCount)
        {
            // Both statements go to ExecuteTransactions together, and since they touch different
            // tables their order in the Hashtable does not matter. Each key is the SQL text, and
            // Hashtable.Add throws on a duplicate key, so the two statements must stay distinct.
            Hashtable sqls = new Hashtable();
            // IFNull counts a NULL counter as 0, so a first increment of 1 turns NULL into 1
            // instead of leaving NULL. A negative increment lowers the counters. UnRepliedCount is
            // not changed here.
            sqls.Add("UPDATE CustomQueue SET EmailsCount = IFNull(EmailsCount,0) + @EmailsCount, UnReadCount = IFNull(UnReadCount,0) + @UnreadCount WHERE QueueID = @QueueID",
                new DbParameter[] {
                    SqlLiteDataOperator.MakeSQLiteParameter("@EmailsCount", DbType.Int32, incEmailCount),
                    SqlLiteDataOperator.MakeSQLiteParameter("@UnreadCount", DbType.Int32, incUnreadCount),
                    SqlLiteDataOperator.MakeSQLiteParameter("@QueueID", DbType.Int32, queueID) });
            sqls.Add("UPDATE CustomQueueMember SET EmailsCount = IFNull(EmailsCount,0) + @EmailsCount, UnreadCount = IFNull(UnreadCount,0) + @UnreadCount WHERE MemberID = @MemberID",
                new DbParameter[] {
                    SqlLiteDataOperator.MakeSQLiteParameter("@EmailsCount", DbType.Int32, incEmailCount),
                    SqlLiteDataOperator.MakeSQLiteParameter("@UnreadCount", DbType.Int32, incUnreadCount),
                    SqlLiteDataOperator.MakeSQLiteParameter("@MemberID", DbType.Int32, memberID) });
            _iELMDBOperator.ExecuteTransactions(sqls);
        }

        private CustomQueueMemberCollection getQueueMembers(string condition, params DbParameter[] paras)
        {
            CustomQueueMemberCollection members = new CustomQueueMemberCollection();
            // condition is the WHERE body written by the public lookups, and the values it names
            // arrive through paras.
            DataTable dt = _iELMDBOperator.GetDataTable("SELECT MemberID, QueueID, MemberText, MemberType, EmailsCount, UnrepliedCount, UnreadCount FROM CustomQueueMember WHERE " + condition + " ORDER BY MemberOrder", paras);
            foreach (DataRow row in dt.Rows)
            {
                CustomQueueMember member = new CustomQueueMember();
                member.MemberID = row["MemberID"].TransformDBValueToIntger();
                member.QueueID = row["QueueID"].TransformDBValueToIntger();
                member.MemberText = row["MemberText"].TransformDBValueToString();
                member.MemberType = (CustomQueueMember.MemberTypes)row["MemberType"].TransformDBValueToIntger();
                member.EmailsCount = row["EmailsCount"].TransformDBValueToIntger();
                member.UnrpliedCount = row["UnrepliedCount"].TransformDBValueToIntger();
                member.UnreadCount = row["UnreadCount"].TransformDBValueToIntger();
                // This runs one extra GetQueue query per member. A member whose queue is missing
                // gets a default CustomQueue.
                member.ParentQueue = GetQueue(member.QueueID);
                members.AddSample(member);
            }
            return members;
        }
    }
}
