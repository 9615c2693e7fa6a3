/*
 * Manages user-defined mail queues and their members, which are email addresses or domains, in the
 * CustomQueue and CustomQueueMember tables, all through ELMDataAccess. Readers return DataTables
 * straight from SQL, while writers run parameterised statements through the ELM engine and then
 * raise the matching static delegate so subscribers can mirror the change. Each queue and each
 * member caches three counts; these are computed by matching Email rows on sender address or
 * domain and stored back by the Update…EmailsCount methods. A retention period in days, with 0
 * meaning no limit, narrows counting to mail received within that many days. The same class also
 * keeps the power-queue scoring: point rules per event, contact scores summed from those rules,
 * and a top-ten list of scored contacts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using GarneVo.Utils;
using System.Data.SQLite;
using System.Linq;
using SbmLib;

namespace GarneVo.Business
{
    public class CustomQueueBusiness
    {
        /// <summary>
        /// Static delegates that subscribers set to hear about changes; each one is null-checked
        /// and fired only after its write has run without throwing, so a failed write raises
        /// nothing.
        /// </summary>
        public static QueueAdded DelegateQueueAdded;
        public static QueueReName DelegateQueueReName;
        public static QueueRetentPeriodChanged DelegateRetentPeriodChanged;
        public static QueueMoved DelegateQueueMoved;
        public static QueueDeleted DelegateQueueDeleted;
        /// <summary>
        /// Fired only by UpdateQueueEmailsCount; refreshing a single member's counts does not raise
        /// it.
        /// </summary>
        public static QueueEmailCountUpdated DelegateQueueEmailCountUpdated;
        /// <summary>
        /// Receives the queue id and the new member id; the member's text and counts are not passed
        /// and must be read back if needed.
        /// </summary>
        public static QueueMemberAdded DelegateQueueMemberAdded;
        public static QueueMemberDeleted DelegateQueueMemberDeleted;
        /// <summary>
        /// Get Queues List From DB
        /// </summary>
        public static DataTable GetQueueList()
        {
            // The three count columns are wrapped in IFNull, so a queue whose counts were never
            // computed shows 0 rather than DBNull; rows come back sorted by the display order.
            string query = "SELECT QueueId, QueueName, QueueType, QueueOrder, IFNull(EmailsCount,0) As EmailsCount, IFNull(UnrepliedCount,0) As UnrepliedCount, IFNull(UnreadCount,0) As UnreadCount, RetentPeriod FROM CustomQueue ORDER BY QueueOrder";
            return ELMDataAccess.Query(query);
        }
        /// <summary>
        /// Get Queue item By Id From DB
        /// </summary>
        /// <param name="queueID">queue Id</param>
        public static DataTable GetQueue(int queueID)
        {
            // Same columns as GetQueueList, filtered to one QueueID, so the table has no rows when
            // the id does not exist.
            string query = "SELECT QueueId, QueueName, QueueType, QueueOrder, IFNull(EmailsCount,0) As EmailsCount, IFNull(UnrepliedCount,0) As UnrepliedCount, IFNull(UnreadCount,0) As UnreadCount, RetentPeriod FROM CustomQueue where QueueID=" + queueID + " ORDER BY QueueOrder";
            return ELMDataAccess.Query(query);
        }

        /// <summary>
        /// Returns up to ten ContactEmail addresses by descending score, leaving out the user's own
        /// mail accounts taken from ProjectUtils.OEAccounts.
        /// </summary>
        public static DataTable GetPowerQueueItems()
        {
            string emails = string.Empty;
            foreach (string item in ProjectUtils.OEAccounts.Keys)
            {
                emails += "'" + item.Replace("'", "''") + "',";
            }
            if (!string.IsNullOrEmpty(emails))
            {
                emails = emails.Remove(emails.Length - 1);
            }
            // NULL scores are read as 0, and "Limit 0,10" keeps only the first ten rows after
            // sorting.
            string query = "SELECT email, IFNull(score,0) As score FROM ContactEmail Where email not in(" + emails + ") ORDER BY score desc Limit 0,10";
            return ELMDataAccess.Query(query);
        }
        /// <summary>
        /// Get Queue members List from DB
        /// </summary>
        /// <param name="queueID">queue Id</param>
        public static DataTable GetCustomQueueMembers(int queueID)
        {
            string query = "SELECT MemberId, MemberText, MemberType, IFNull(EmailsCount,0) As EmailsCount, IFNull(UnrepliedCount,0) As UnrepliedCount, IFNull(UnreadCount,0) As UnreadCount FROM CustomQueueMember where QueueID=" + queueID + " ORDER BY MemberOrder";
            return ELMDataAccess.Query(query);
        }
        /// <summary>
        ///  Add New CustomQueue into DB
        /// </summary>
        /// <param name="queueName">Queue Name</param>
        /// <param name="retentPeriod">Retent Period</param>
        /// <param name="elmEngine">ELMEngine</param>
        /// <returns>int -- New Queue Id</returns>
        public static int AddQueue(string queueName, int retentPeriod, CSbmApiClass elmEngine)
        {
            try
            {
                // The new queue goes to the end of the display order: with existing orders 1, 2
                // and 3 it gets 4, and with an empty table IfNull gives 0 + 1 = 1.
                int maxQueueOrder = Convert.ToInt32(ELMDataAccess.GetSingle("Select (IfNull(MAX(QueueOrder), 0) + 1) As NewQueueOrder from CustomQueue"));
                // QueueType is written as the literal 1, and the same 1 is passed to
                // DelegateQueueAdded below so subscribers see the stored type.
                string Newquery = "INSERT INTO CustomQueue(QueueName, QueueType, QueueOrder, RetentPeriod) VALUES   (@QueueName, 1, @QueueOrder, @RetentPeriod)";
                SQLiteParameter[] NewParameters = new SQLiteParameter[]{
                            ELMDataAccess.MakeSQLiteParameter("@QueueName", DbType.String, queueName),
                           ELMDataAccess.MakeSQLiteParameter("@QueueOrder", DbType.Int32, maxQueueOrder),
                           ELMDataAccess.MakeSQLiteParameter("@RetentPeriod", DbType.Int32, retentPeriod)
                        };
                ELMDataAccess.Execute(Newquery, NewParameters, elmEngine);
                // The new id is taken as the largest QueueID after the insert rather than returned
                // by the insert itself.
                int newQueueID = Convert.ToInt32(ELMDataAccess.GetSingle("Select MAX(QueueID) from CustomQueue"));
                if (DelegateQueueAdded != null)
                {
                    DelegateQueueAdded(newQueueID, queueName, maxQueueOrder, 1, retentPeriod);
                }
                return newQueueID;
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Check the CustomQueue is Existed
        /// </summary>
        /// <param name="oldQueueID">old queueId</param>
        /// <param name="queueName">Queue Name</param>
        public static bool CheckQueueExisted(int oldQueueID, string queueName)
        {
            // Single quotes are doubled because the name is concatenated into a quoted SQL
            // literal.
            queueName = queueName.Replace("'", "''");
            // Rows with oldQueueID are excluded, so renaming a queue to its current name does not
            // count as a clash; when adding a new queue, pass an id that no row has.
            int result = Convert.ToInt32(ELMDataAccess.GetSingle("Select Count(*) from CustomQueue Where QueueID!=" + oldQueueID + " and QueueName='" + queueName + "'"));
            return result > 0;
        }

        /// <summary>
        /// Add New QueueMember
        /// </summary>
        /// <param name="queueID">queue ID</param>
        /// <param name="retentPeriod">Retent Period</param>
        /// <param name="memberText">Member email or domain</param>
        /// <param name="memberType">memeber type(Email is 1,Domain is 2)</param>
        /// <param name="emailsCountString">Email, Unreped and Unread Counts</param>
        /// <param name="elmEngine">ELMEngine</param>
        /// <returns>int -- New Member Id</returns>
        public static int AddQueueMember(int queueID, int retentPeriod, string memberText, int memberType, ref string emailsCountString, CSbmApiClass elmEngine)
        {
            // Returns -1 when the queue already holds this member text, 0 on any exception, and
            // otherwise the new MemberID; emailsCountString is only assigned on success.
            try
            {
                string escapedText = memberText.Replace("'", "''");
                // Duplicate check is an exact text match within the same queue, so the same
                // address may belong to several queues.
                int result = Convert.ToInt32(ELMDataAccess.GetSingle("Select Count(*) from CustomQueueMember Where QueueID='" + queueID + "' and MemberText='" + escapedText + "'"));
                if (result > 0)
                {
                    return -1;
                }

                // Counts incoming mail (EmailType 0) whose sender address or domain equals the
                // member text; these two counts have no date filter, unlike the unread count
                // below.
                int emailsCount = Convert.ToInt32(ELMDataAccess.GetSingle("Select Count(*) from Email Where EmailType=0 and (FromAddress='" + escapedText + "' or Domain='" + escapedText + "')"));
                int unrepledCount = Convert.ToInt32(ELMDataAccess.GetSingle("Select Count(*) from Email Where EmailType=0 and IsReplied=1 and (FromAddress='" + escapedText + "' or Domain='" + escapedText + "')"));
                // A periodSeconds of 0 means "since the epoch", so with retentPeriod 0 every
                // received email qualifies for the unread count.
                long periodSeconds = 0;
                if (retentPeriod != 0)
                {
                    long curSeconds = ProjectUtils.CalculateUTCSeconds(DateTime.Now);
                    // Subtracts the retention window in seconds from the current UTC seconds; a
                    // 7-day period removes 7 × 86400 = 604800 seconds.
                    periodSeconds = curSeconds - 60 * 60 * 24 * retentPeriod;
                }
                // Passes the unescaped text; GetQueueMemberUnReadCount does its own lower-casing
                // and quote doubling.
                int unreadCount = GetQueueMemberUnReadCount(memberText, periodSeconds, elmEngine);

                string newQuery = "INSERT INTO CustomQueueMember(QueueID, MemberText, MemberType, EmailsCount, UnrepliedCount, UnreadCount) VALUES(@QueueID, @MemberText, @MemberType, @EmailsCount, @UnrepliedCount, @UnreadCount)";
                SQLiteParameter[] NewParameters = new SQLiteParameter[]{
                    ELMDataAccess.MakeSQLiteParameter("@QueueID", DbType.Int32, queueID),
                    ELMDataAccess.MakeSQLiteParameter("@MemberText", DbType.String, memberText),
                    ELMDataAccess.MakeSQLiteParameter("@MemberType", DbType.Int32, memberType),
                    ELMDataAccess.MakeSQLiteParameter("@EmailsCount", DbType.Int32, emailsCount),
                    ELMDataAccess.MakeSQLiteParameter("@UnrepliedCount", DbType.Int32, unrepledCount),
                    ELMDataAccess.MakeSQLiteParameter("@UnreadCount", DbType.Int32, unreadCount)
                };
                ELMDataAccess.Execute(newQuery, NewParameters, elmEngine);
                // The new member id is taken as the largest MemberID after the insert; MemberOrder
                // is not set here and stays at its column default until ReorderQueueMember is
                // called.
                int newMemberID = Convert.ToInt32(ELMDataAccess.GetSingle("Select MAX(MemberID) from CustomQueueMember"));
                // Produces "emails|unreplied|unread", for example "12|3|5", in the same layout
                // that the Update…EmailsCount methods return.
                emailsCountString = emailsCount + "|" + unrepledCount + "|" + unreadCount;
                if (DelegateQueueMemberAdded != null)
                {
                    DelegateQueueMemberAdded(queueID, newMemberID);
                }
                return newMemberID;
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Check the Queue member has existed
        /// </summary>
        /// <param name="queueID">queue ID</param>
        /// <param name="memberText">Member Email or Domain</param>
        public static bool CheckQueueMemberExisted(int queueID, string memberText)
        {
            // Same exact-text check that AddQueueMember runs before inserting, offered separately
            // so a caller can test before adding.
            memberText = memberText.Replace("'", "''");
            int result = Convert.ToInt32(ELMDataAccess.GetSingle("Select Count(*) from CustomQueueMember Where QueueID='" + queueID + "' and MemberText='" + memberText + "'"));
            return result > 0;
        }
        /// <summary>
        /// Update one queue
        /// </summary>
        public static int UpdateQueue(int queueID, string queueName, int retentPeriod, bool isRetentPeriodChange, CSbmApiClass elmEngine)
        {
            try
            {
                string query = "UPDATE CustomQueue SET QueueName = @QueueName, RetentPeriod=@RetentPeriod WHERE (QueueId = @QueueId)";
                SQLiteParameter[] parameters = new SQLiteParameter[]{
                    ELMDataAccess.MakeSQLiteParameter("@QueueName",DbType.String,queueName),
                    ELMDataAccess.MakeSQLiteParameter("@RetentPeriod",DbType.Int32,retentPeriod),
                    ELMDataAccess.MakeSQLiteParameter("@QueueID",DbType.Int32,queueID)
                };
                ELMDataAccess.Execute(query, parameters, elmEngine);
                // The rename delegate fires after every successful update, even when the name is
                // unchanged, because the method has no way to know the previous name.
                if (DelegateQueueReName != null)
                {
                    DelegateQueueReName(queueID, queueName);
                }
                // The retention delegate depends on the caller's flag, since the method does not
                // compare against the stored period.
                if (isRetentPeriodChange && DelegateRetentPeriodChanged != null)
                {
                    DelegateRetentPeriodChanged(queueID, retentPeriod);
                }
                return 1;
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Set the order of a queue
        /// </summary>
        public static bool ReorderQueue(int newOrder, int queueID, CSbmApiClass elmEngine)
        {
            try
            {
                string query = "UPDATE  CustomQueue SET QueueOrder = @NewOrder WHERE QueueID=@QueueID";
                SQLiteParameter[] parameters = new SQLiteParameter[]{
                        ELMDataAccess.MakeSQLiteParameter("@NewOrder",DbType.Int32,newOrder),ELMDataAccess.MakeSQLiteParameter("@QueueID",DbType.Int32,queueID)
                    };
                ELMDataAccess.Execute(query, parameters, elmEngine);

                if (DelegateQueueMoved != null)
                {
                    DelegateQueueMoved(queueID, newOrder);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Set the order of a queue member
        /// </summary>
        public static bool ReorderQueueMember(int newOrder, int memberID, CSbmApiClass elmEngine)
        {
            try
            {
                string query = "UPDATE  CustomQueueMember SET MemberOrder = @NewOrder WHERE MemberID=@MemberID";
                SQLiteParameter[] parameters = new SQLiteParameter[]{
                        ELMDataAccess.MakeSQLiteParameter("@NewOrder",DbType.Int32,newOrder),ELMDataAccess.MakeSQLiteParameter("@MemberID",DbType.Int32,memberID)
                    };
                ELMDataAccess.Execute(query, parameters, elmEngine);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Update the emails count by queueID
        /// </summary>
        /// <returns>emails count, replied mails count, unread mails count seperated by '|'</returns>
        public static string UpdateQueueEmailsCount(int queueID, CSbmApiClass elmEngine)
        {
            try
            {
                // The retention period is read from the queue row, so the window reflects the
                // stored value rather than any value pending in the UI.
                int retentPeriod = Convert.ToInt32(ELMDataAccess.GetSingle("Select RetentPeriod from CustomQueue Where QueueID=" + queueID));
                long curSeconds = ProjectUtils.CalculateUTCSeconds(DateTime.Now);
                long periodSeconds = curSeconds - 60 * 60 * 24 * retentPeriod;

                string querySQL;
                int emailsCount;
                int unreadCount;
                int urepliCout;
                // Both branches count incoming mail whose sender address or domain matches any
                // member text of the queue; the else branch also requires ReceivedDateTime to be
                // within the retention window.
                if (retentPeriod == 0)
                {
                    querySQL = "Select count(*) from email Where EmailType=0 and (fromaddress in (select membertext from customqueuemember where queueid=" + queueID + ") or domain in (select membertext from customqueuemember where queueid=" + queueID + "))";
                    emailsCount = Convert.ToInt32(ELMDataAccess.GetSingle(querySQL));

                    querySQL = "Select count(*) from email Where EmailType=0 and IsReplied=1 and (fromaddress in (select membertext from customqueuemember where queueid=" + queueID + ") or domain in (select membertext from customqueuemember where queueid=" + queueID + "))";
                    urepliCout = Convert.ToInt32(ELMDataAccess.GetSingle(querySQL));

                    // The unread count comes from GetQueueUnReadCount, which reads the retention
                    // period again and applies it itself, so both branches make the same call.
                    unreadCount = GetQueueUnReadCount(queueID, elmEngine);
                }
                else
                {
                    querySQL = "Select count(*) from email Where EmailType=0 and ReceivedDateTime>=" + periodSeconds + " and (fromaddress in (select membertext from customqueuemember where queueid=" + queueID + ") or domain in (select membertext from customqueuemember where queueid=" + queueID + "))";
                    emailsCount = Convert.ToInt32(ELMDataAccess.GetSingle(querySQL));

                    querySQL = "Select count(*) from email Where EmailType=0 and ReceivedDateTime>=" + periodSeconds + " and IsReplied=1 and (fromaddress in (select membertext from customqueuemember where queueid=" + queueID + ") or domain in (select membertext from customqueuemember where queueid=" + queueID + "))";
                    urepliCout = Convert.ToInt32(ELMDataAccess.GetSingle(querySQL));

                    unreadCount = GetQueueUnReadCount(queueID, elmEngine);
                }

                // Stores the freshly computed counts on the queue row so GetQueueList can show
                // them without recounting.
                string updateQuery = "UPDATE CustomQueue SET EmailsCount = @EmailsCount, UnrepliedCount=@UnrepliedCount, UnreadCount=@UnreadCount WHERE QueueId = @QueueId";
                SQLiteParameter[] parameters = new SQLiteParameter[]{
                        ELMDataAccess.MakeSQLiteParameter("@EmailsCount",DbType.Int32,emailsCount),
                        ELMDataAccess.MakeSQLiteParameter("@UnrepliedCount",DbType.Int32,urepliCout),
                        ELMDataAccess.MakeSQLiteParameter("@UnreadCount",DbType.Int32,unreadCount),
                        ELMDataAccess.MakeSQLiteParameter("@QueueID",DbType.Int32,queueID)
                    };
                ELMDataAccess.Execute(updateQuery, parameters, elmEngine);

                if (DelegateQueueEmailCountUpdated != null)
                {
                    DelegateQueueEmailCountUpdated(queueID, emailsCount, urepliCout, unreadCount);
                }
                // The return string has the same "emails|unreplied|unread" layout as the delegate
                // arguments; an empty string signals that an exception occurred.
                return emailsCount + "|" + urepliCout + "|" + unreadCount;
            }
            catch
            {
                return "";
            }

        }

        /// <summary>
        /// Update Queue Member Emails Count
        /// </summary>
        /// <returns>emails count, replied mails count, unread mails count seperated by '|'</returns>
        public static string UpdateQueueMemberEmailsCount(int memberID, string memberText, int retentPeriod, CSbmApiClass elmEngine)
        {
            try
            {
                long curSeconds = ProjectUtils.CalculateUTCSeconds(DateTime.Now);
                // For retentPeriod 0 this equals the current time, but that branch does not use it
                // and passes 0 for the unread window instead.
                long periodSeconds = curSeconds - 60 * 60 * 24 * retentPeriod;

                int emailsCount;
                int unrepliedCount;
                int unreadCount;
                string escapedText = memberText.Replace("'", "''");

                // Counts use exact equality on fromaddress or domain, so a member written as a
                // domain matches by domain and one written as an address matches by sender.
                if (retentPeriod == 0)
                {
                    emailsCount = Convert.ToInt32(ELMDataAccess.GetSingle("Select count(*) from email Where EmailType=0 and (fromaddress = '" + escapedText + "' or domain = '" + escapedText + "')"));

                    unrepliedCount = Convert.ToInt32(ELMDataAccess.GetSingle("Select count(*) from email Where EmailType=0 and IsReplied=1 and (fromaddress = '" + escapedText + "' or domain = '" + escapedText + "')"));

                    unreadCount = GetQueueMemberUnReadCount(memberText, 0, elmEngine);
                }
                else
                {
                    emailsCount = Convert.ToInt32(ELMDataAccess.GetSingle("Select count(*) from email Where EmailType=0 and ReceivedDateTime>=" + periodSeconds + " and (fromaddress = '" + escapedText + "' or domain = '" + escapedText + "')"));

                    unrepliedCount = Convert.ToInt32(ELMDataAccess.GetSingle("Select count(*) from email Where EmailType=0 and ReceivedDateTime>=" + periodSeconds + " and IsReplied=1 and (fromaddress = '" + escapedText + "' or domain = '" + escapedText + "')"));

                    unreadCount = GetQueueMemberUnReadCount(memberText, periodSeconds, elmEngine);
                }

                string updateQuery = "UPDATE CustomQueueMember SET EmailsCount = @EmailsCount, UnrepliedCount=@UnrepliedCount, UnreadCount=@UnreadCount WHERE (MemberId = @MemberId)";
                SQLiteParameter[] parameters = new SQLiteParameter[]{
                        ELMDataAccess.MakeSQLiteParameter("@EmailsCount",DbType.Int32,emailsCount),
                        ELMDataAccess.MakeSQLiteParameter("@UnrepliedCount",DbType.Int32,unrepliedCount),
                        ELMDataAccess.MakeSQLiteParameter("@UnreadCount",DbType.Int32,unreadCount),
                        ELMDataAccess.MakeSQLiteParameter("@MemberID",DbType.Int32,memberID)
                    };
                ELMDataAccess.Execute(updateQuery, parameters, elmEngine);

                return emailsCount + "|" + unrepliedCount + "|" + unreadCount;
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Get the Queue unread count
        /// </summary>
        public static int GetQueueUnReadCount(int queueID, CSbmApiClass elmEngine)
        {
            int unreadCount = 0;
            string queueQuery = "select MemberText from CustomQueueMember Where queueID = '" + queueID.ToString() + "'";
            DataTable members = ELMDataAccess.Query(queueQuery);
            // A queue with no members has nothing to match, so it returns 0 without reading the
            // queue's retention period.
            if (members == null || members.Rows.Count == 0)
            {
                return unreadCount;
            }
            int retentPeriod = Convert.ToInt32(ELMDataAccess.GetSingle("Select RetentPeriod from CustomQueue Where QueueID=" + queueID));
            long curSeconds = ProjectUtils.CalculateUTCSeconds(DateTime.Now);
            long periodSeconds = 0;
            // A zero or negative retention period leaves periodSeconds at 0, which counts all
            // mail.
            if (retentPeriod > 0)
            {
                periodSeconds = curSeconds - 60 * 60 * 24 * retentPeriod;
            }

            string memberText;
            string querySQL = string.Empty;
            int tempcount;
            object tempResult;

            foreach (DataRow dr in members.Rows)
            {
                memberText = dr["MemberText"] == null ? string.Empty : dr["MemberText"].ToString();
                if (!string.IsNullOrEmpty(memberText))
                {
                    memberText = memberText.Replace("'", "''");
                    // Text containing '@' is treated as an email address; anything else is treated
                    // as a domain.
                    if (memberText.Contains("@"))
                    {
                        // Counts unread mail received in the window that was either sent from this
                        // address or, for outgoing mail (EmailType 1), has this address among its
                        // recipients; the EmailType filter applies only to the recipient half of
                        // the union.
                        querySQL = "Select count(0) from email Where ReceivedDateTime >= " + periodSeconds + " and Isunread=1 and EmailID in (  select emailID from  email Where fromaddress ='" + memberText + "'"
                                                + "  union  select emailID from  email Where  emailid in (  select emailID from  Recipient where emailAddress = '" + memberText + "')"
                                                + "  And EmailType =1   )";
                    }
                    else
                    {
                        querySQL = "Select count(*) from email Where ReceivedDateTime >= " + periodSeconds + " and Isunread=1 and EmailID in  (  select emailID from  email Where domain ='" + memberText + "'"
                                                + " union select emailID from  email Where  emailid in ( select emailID from  Recipient where domain ='" + memberText + "')"
                                                + "   And EmailType =1 )";
                    }
                    tempcount = 0;
                    tempResult = ELMDataAccess.GetSingle(querySQL);
                    // A null scalar is read as 0, so a member whose query returns nothing adds
                    // nothing to the total.
                    if (tempResult != null)
                    {
                        tempcount = Convert.ToInt32(tempResult);
                    }
                    unreadCount = unreadCount + tempcount;
                }
            }
            return unreadCount;

        }
        /// <summary>
        /// Get Queue Member UnRead Count
        /// </summary>
        /// <param name="memberText">Member email or domain</param>
        /// <param name="periodSeconds">earliest received time counted</param>
        /// <param name="elmEngine">ELMEngine</param>
        public static int GetQueueMemberUnReadCount(string memberText, long periodSeconds, CSbmApiClass elmEngine)
        {
            string querySQL = string.Empty;
            string lowerText = memberText.ToLower().Replace("'", "''");
            // Address branch: the stored fromaddress and recipient emailAddress are compared as
            // stored against the lowered text, while the domain branch below also lowers the
            // stored domain values.
            if (memberText.Contains("@"))
            {
                // Same union as in GetQueueUnReadCount: unread mail from the address plus outgoing
                // mail (EmailType 1) addressed to it, received on or after periodSeconds.
                querySQL = "Select count(0) from email Where ReceivedDateTime >= " + periodSeconds + " and Isunread=1 and EmailID in (  select emailID from  email Where fromaddress ='" + lowerText + "'"
                                        + "  union  select emailID from  email Where  emailid in (  select emailID from  Recipient where emailAddress = '" + lowerText + "')"
                                        + "  And EmailType =1  )";
            }
            else
            {
                querySQL = "Select count(0) from email Where ReceivedDateTime >= " + periodSeconds + " and Isunread=1 and EmailID in  (  select emailID from  email Where lower(domain) ='" + lowerText + "'"
                                        + " union select emailID from  email Where  emailid in ( select emailID from  Recipient where lower(domain) ='" + lowerText + "')"
                                        + "  And EmailType =1 )";
            }
            int count = 0;
            object result = ELMDataAccess.GetSingle(querySQL);
            if (result != null)
            {
                count = Convert.ToInt32(result);
            }
            return count;
        }
        /// <summary>
        /// Delete Custom Queue By QueueID
        /// </summary>
        public static bool DeleteQueue(int queueID, CSbmApiClass elmEngine)
        {
            try
            {
                string query = "Delete From CustomQueue WHERE (QueueId = @QueueId)";
                SQLiteParameter[] parameters = new SQLiteParameter[]{
                        ELMDataAccess.MakeSQLiteParameter("@QueueID", DbType.Int32, queueID)
                    };
                ELMDataAccess.Execute(query, parameters, elmEngine);

                query = "Delete From CustomQueueMember WHERE (QueueId = @QueueId)";
                parameters = new SQLiteParameter[]{
                        ELMDataAccess.MakeSQLiteParameter("@QueueID", DbType.Int32, queueID)
                    };
                ELMDataAccess.Execute(query, parameters, elmEngine);

                if (DelegateQueueDeleted != null)
                {
                    DelegateQueueDeleted(queueID);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Delete queue members by queue member id
        /// </summary>
        public static bool DeleteQueueMember(int memberID, CSbmApiClass elmEngine)
        {
            try
            {
                // The owning queue id must be read before the delete, because the member row no
                // longer exists afterwards.
                string query = "select QueueID From CustomQueueMember WHERE (MemberId = " + memberID.ToString() + ")";
                DataTable dt = ELMDataAccess.Query(query);
                int queueID = 0;
                if (dt != null && dt.Rows.Count > 0)
                {
                    // A missing row or a NULL QueueID leaves queueID at 0, which suppresses the
                    // delegate below while the delete still runs.
                    queueID = dt.Rows[0]["QueueID"] == DBNull.Value ? 0 : Convert.ToInt32(dt.Rows[0]["QueueID"]);
                }
                query = "Delete From CustomQueueMember WHERE (MemberId = @MemberId)";
                SQLiteParameter[] parameters = new SQLiteParameter[]{
                        ELMDataAccess.MakeSQLiteParameter("@MemberId", DbType.Int32, memberID)
                    };
                ELMDataAccess.Execute(query, parameters, elmEngine);

                if (queueID != 0 && DelegateQueueMemberDeleted != null)
                {
                    DelegateQueueMemberDeleted(queueID, memberID);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns every column of EmailAddrPointDef, the point value defined for each scoring
        /// event.
        /// </summary>
        public static DataTable GetPowerQueueScoringRules()
        {
            string query = "SELECT * FROM EmailAddrPointDef";
            return ELMDataAccess.Query(query);
        }

        /// <summary>
        /// Changes the point value of one scoring event; existing contact scores only reflect it
        /// after UpdateContactItemScore runs again.
        /// </summary>
        public static bool UpdatePowerQueueScoringRule(int eventID, int point, CSbmApiClass elmEngine)
        {
            try
            {
                string query = "Update EmailAddrPointDef Set point=@Point WHERE (EventId = @EventId)";
                SQLiteParameter[] parameters = new SQLiteParameter[]{
                    ELMDataAccess.MakeSQLiteParameter("@Point", DbType.Int32, point),
                    ELMDataAccess.MakeSQLiteParameter("@EventId", DbType.Int32, eventID)
                };
                ELMDataAccess.Execute(query, parameters, elmEngine);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Update ContactEmail score from the EmailAddrPoint events
        /// </summary>
       public static void UpdateContactItemScore(CSbmApiClass elmEngine)
        {
            try
            {
                // Joins each recorded event to its point definition and sums per contact; for
                // example, contact 5 with events worth 10 and 3 gets 13.
                string query = "select ContactEmailID,sum(B.Point) score from EmailAddrPoint A ,EmailAddrPointDef B on A.EventId = B.EventId group by ContactEmailID";
                DataTable dt = ELMDataAccess.Query(query);
                if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
                {
                    // All scores are reset to 0 first, so contacts with no recorded events end at
                    // 0; this reset only happens when the sum query returned at least one row.
                    query = "update ContactEmail set score=@score";
                    SQLiteParameter[] parameters = new SQLiteParameter[]{
                    ELMDataAccess.MakeSQLiteParameter("@score", DbType.Int32, 0)
                    };
                    ELMDataAccess.Execute(query, parameters, elmEngine);
                    int contentmailID;
                    int score;
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Rows with a NULL or 0 ContactEmailID are skipped, and a NULL sum is
                        // written as 0.
                        contentmailID = dr["ContactEmailID"] == DBNull.Value ? 0 : Convert.ToInt32(dr["ContactEmailID"]);
                        score = dr["score"] == DBNull.Value ? 0 : Convert.ToInt32(dr["score"]);
                        if (contentmailID != 0)
                        {
                            query = "update ContactEmail set score= @score where ContactEmailID= @ContactEmailID";
                            parameters = new SQLiteParameter[] { 
                             ELMDataAccess.MakeSQLiteParameter("@score", DbType.Int32, score),
                             ELMDataAccess.MakeSQLiteParameter("@ContactEmailID", DbType.Int32, contentmailID)
                            };

                            ELMDataAccess.Execute(query, parameters, elmEngine);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
         /// <summary>
         /// Search By Domain
         /// </summary>
         /// <param name="searchKeyword"></param>
        public static DataTable SearchDomain(string searchKeyword)
        {
            // A null keyword becomes empty, so the pattern '%%' matches every non-null domain;
            // quotes are doubled because the keyword is placed inside a quoted LIKE literal.
            searchKeyword = (searchKeyword ?? string.Empty).Replace("'", "''");
            // DISTINCT collapses contacts that share a domain into a single row.
            string query = "SELECT distinct domain FROM ContactEmail where domain like '%" + searchKeyword + "%'";
            return ELMDataAccess.Query(query);
        }
    }
}
