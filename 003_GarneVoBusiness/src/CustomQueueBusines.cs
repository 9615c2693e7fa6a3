using System;
using System.Data;
using System.Collections;
using GarneVo.Utils;
using GarneVo.DataOperator;
namespace GarneVo.Business
{
    public class CustomQueueBusines
    {
          /// <summary>
          /// These are shared, static notification hooks: every instance raises the same delegates,
          /// and each call site checks for null before invoking.
          /// </summary>
          public static QueueAdded DelegateQueueAdded;
          public static QueueReName DelegateQueueReName;
          public static QueueRetentPeriodChanged DelegateRetentPeriodChanged;
          public static QueueMoved DelegateQueueMoved;
          public static QueueDeleted DelegateQueueDeleted;
          public static QueueEmailCountUpdated DelegateQueueEmailCountUpdated;
          public static QueueMemberAdded DelegateQueueMemberAdded;
          public static QueueMemberDeleted DelegateQueueMemberDeleted;
         private IDataBaseOperator _iELMDBOperator = null;
         public CustomQueueBusines(IDataBaseOperator iELMDBOperator)
         {
             this._iELMDBOperator = iELMDBOperator;
         }
        /// <summary>
        /// Get queue list
        /// </summary>
         public DataTable GetQueueList()
         {
             string selectSql = "SELECT QueueId, QueueName, QueueType, QueueOrder, IFNull(EmailsCount,0) As EmailsCount, IFNull(UnrepliedCount,0) As UnrepliedCount, IFNull(UnreadCount,0) As UnreadCount, RetentPeriod FROM CustomQueue ORDER BY QueueOrder";
             return this._iELMDBOperator.GetDataTable(selectSql);
         }

        /// <summary>
        /// Returns at most one row, because QueueID identifies a single queue. Null counts are
        /// reported as 0.
        /// </summary>
        public DataTable GetQueue(int queueID)
         {
             string selectSql = "SELECT QueueId, QueueName, QueueType, QueueOrder, IFNull(EmailsCount,0) As EmailsCount, IFNull(UnrepliedCount,0) As UnrepliedCount, IFNull(UnreadCount,0) As UnreadCount, RetentPeriod FROM CustomQueue where QueueID=" + queueID + " ORDER BY QueueOrder";
             return this._iELMDBOperator.GetDataTable(selectSql);
         }

         public DataTable GetPowerQueueItems()
         {
             string ownAddressList = string.Empty;
             foreach (string str in ProjectUtils.OEAccounts.Keys)
             {
                 // Each account key is single-quoted, with embedded quotes doubled, and joined by
                 // commas to build the NOT IN list. The trailing comma is trimmed below.
                 ownAddressList = ownAddressList + "'" + str.Replace("'", "''") + "',";
             }
             if (!string.IsNullOrEmpty(ownAddressList))
             {
                 ownAddressList = ownAddressList.Remove(ownAddressList.Length - 1);
             }
             // Returns at most the 10 highest-scoring contact addresses and leaves out the user's
             // own account addresses. A null score sorts as 0.
             string selectSql = "SELECT email, IFNull(score,0) As score FROM ContactEmail Where email not in(" + ownAddressList + ") ORDER BY score desc Limit 0,10";
             return this._iELMDBOperator.GetDataTable(selectSql);
         }
         /// <summary>
         /// get custom queue member
         /// </summary>
         public DataTable GetCustomQueueMembers(int queueID)
         {
            // Members are returned in their stored MemberOrder, with null counts reported as 0.
            string selectSql = "SELECT MemberId, MemberText, MemberType, IFNull(EmailsCount,0) As EmailsCount, IFNull(UnrepliedCount,0) As UnrepliedCount, IFNull(UnreadCount,0) As UnreadCount FROM CustomQueueMember where QueueID=" + queueID + " ORDER BY MemberOrder";
            return this._iELMDBOperator.GetDataTable(selectSql);
         }


         /// <summary>
         /// add a custom queue
         /// </summary>
         /// <returns>return the maximum queueID value</returns>
         public int AddQueue(string queueName,int retentPeriod)
         {
             try
             {
                
                 // New queues go to the end of the list: the order is one more than the current
                 // maximum, or 1 when the table is empty.
                 int queueOrder = DataUtils.TransformDBValueToIntger(this._iELMDBOperator.GetSingleValue("Select (IfNull(MAX(QueueOrder), 0) + 1) As NewQueueOrder from CustomQueue"));
                 string strSql = "INSERT INTO CustomQueue(QueueName, QueueType, QueueOrder, RetentPeriod) VALUES   (@QueueName, 1, @QueueOrder, @RetentPeriod)";
                 System.Data.Common.DbParameter[] paras = { 
                                                              SqlLiteDataOperator.MakeSQLiteParameter("@QueueName", DbType.String,queueName),
                                                              SqlLiteDataOperator.MakeSQLiteParameter("@QueueOrder", DbType.Int32,queueOrder),
                                                              SqlLiteDataOperator.MakeSQLiteParameter("@RetentPeriod", DbType.Int32,retentPeriod)
                                                        };
                 this._iELMDBOperator.ExecuteSql(strSql, paras);
                 // The new queue's ID is read back as the highest QueueID right after the insert.
                 // This relies on the same increasing-ID assumption as the member insert.
                 string getMaxIDSql = "Select MAX(QueueID) from CustomQueue";
                 int queueID=DataUtils.TransformDBValueToIntger(this._iELMDBOperator.GetSingleValue(getMaxIDSql));
                 if (DelegateQueueAdded != null)
                 {
                     DelegateQueueAdded(queueID, queueName, queueOrder, 1,retentPeriod);
                 }
                 return queueID;
             }
             catch
             {
                 // Any failure returns 0 and raises no notification, so 0 means the queue was not
                 // added.
                 return 0;
             }
         }

         /// <summary>
         /// check queue name existed
         /// </summary>
         public bool CheckQueueExisted(int oldQueueID,string queueName)
         {
             string queueTextReplace = queueName.Replace("'", "''");
             // The queue being renamed is excluded by its ID, so keeping its own name does not
             // count as a clash. Pass an ID that matches no queue when checking a brand-new name.
             string strSql = "Select Count(*) from CustomQueue Where QueueID!=" + oldQueueID + " and QueueName='" + queueTextReplace + "'";
             object countResult = this._iELMDBOperator.GetSingleValue(strSql);
             // A null result is treated as "no duplicate" rather than being converted.
             if (countResult == null)
             {
                 return false;
             }
             else
             {
                 int count = DataUtils.TransformDBValueToIntger(countResult);
                 return count >0;
             }
         }

         /// <summary>
         /// add custom queue member
         /// </summary>
         public int AddQueueMember(int queueID, int retentPeriod, string memberText,int memberType,ref string emailsCountString)
         {
             try
             {
                 string queueTextReplace = memberText.Replace("'", "''");
                 // A duplicate member text within the same queue returns -1 before anything is
                 // counted or inserted, so callers can tell a duplicate (-1) from a failure (0).
                 string strCheckSql = "Select Count(*) from CustomQueueMember  Where QueueID='" + queueID + "' and MemberText='" + queueTextReplace + "'";
                 object countResult = this._iELMDBOperator.GetSingleValue(strCheckSql);
                 int count = DataUtils.TransformDBValueToIntger(countResult);
                 if(count >0)
                     return -1;
                 // A member matches a message whether it is stored as a full sender address or as
                 // a domain, so one member text is tested against both columns. Only EmailType 0
                 // messages are counted here.
                 string strEmailCountSql = "Select Count(*) from Email  Where EmailType=0 and  (FromAddress='" + queueTextReplace + "' or Domain='" + queueTextReplace + "')";
                 string strUnrepliedCountSql = "Select Count(*) from Email Where EmailType=0 and IsReplied=1 and (FromAddress='" + queueTextReplace + "' or Domain='" + queueTextReplace + "')";
                 int emailsCount = DataUtils.TransformDBValueToIntger(this._iELMDBOperator.GetSingleValue(strEmailCountSql));
                 int unrepliedCount = DataUtils.TransformDBValueToIntger(this._iELMDBOperator.GetSingleValue(strUnrepliedCountSql));
                 long periodSeconds = 0;
                 if (retentPeriod != 0)
                 {
                     long currentSeconds = ProjectUtils.CalculateUTCSeconds(DateTime.Now);
                     // Cutoff in UTC seconds for the retention window: 86400 seconds per day, so a
                     // 7-day period gives now minus 604800. A period of 0 leaves the cutoff at 0,
                     // which counts every message regardless of age.
                     periodSeconds = currentSeconds - 86400 * retentPeriod;
                 }
                  // The unread count is passed the raw member text, not the quote-escaped copy,
                  // because the called method does its own lowercasing and escaping.
                  int unreadCount = GetQueueMemberUnReadCount(memberText, periodSeconds);
                  string strSql = "INSERT INTO CustomQueueMember(QueueID, MemberText, MemberType, EmailsCount, UnrepliedCount, UnreadCount) VALUES(@QueueID, @MemberText, @MemberType, @EmailsCount, @UnrepliedCount, @UnreadCount)";
                 System.Data.Common.DbParameter[] paras = { 
                                                              SqlLiteDataOperator.MakeSQLiteParameter("@QueueID", DbType.Int32,queueID),
                                                              SqlLiteDataOperator.MakeSQLiteParameter("@MemberText", DbType.String,memberText),
                                                              SqlLiteDataOperator.MakeSQLiteParameter("@MemberType", DbType.Int32,memberType),
                                                              SqlLiteDataOperator.MakeSQLiteParameter("@EmailsCount", DbType.Int32,emailsCount),
                                                              SqlLiteDataOperator.MakeSQLiteParameter("@UnrepliedCount", DbType.Int32,unrepliedCount),
                                                              SqlLiteDataOperator.MakeSQLiteParameter("@UnreadCount", DbType.Int32,unreadCount)
                                                        };
                 this._iELMDBOperator.ExecuteSql(strSql, paras);
                 // The new member's ID is taken as the highest MemberID after the insert. This
                 // assumes IDs increase and that no other insert runs between the two statements.
                 string getMaxIDSql = "Select MAX(MemberID) from CustomQueueMember";
                 int memberID = DataUtils.TransformDBValueToIntger(this._iELMDBOperator.GetSingleValue(getMaxIDSql));
                 // The out string has the format "total|replied|unread", for example "12|3|5". It
                 // is the same format that the count update methods return.
                 emailsCountString=emailsCount.ToString() + "|" + unrepliedCount.ToString()+"|"+unreadCount.ToString();
                 if(DelegateQueueMemberAdded!=null)
                 {
                     DelegateQueueMemberAdded(queueID, memberID);
                 }
                 return memberID;
             }
             catch
             {
                 return 0;
             }


         }
         public bool CheckQueueMemberExisted(int queueID,string memberText)
         {
             string queueTextReplace = memberText.Replace("'","''");
             string strSql = "Select Count(*) from CustomQueueMember Where QueueID='" + queueID + "' and MemberText='" + queueTextReplace + "'";
             object countResult = this._iELMDBOperator.GetSingleValue(strSql);
             int count = DataUtils.TransformDBValueToIntger(countResult);
             return count > 0;
         }
         /// <summary>
        /// update Queue
        /// </summary>
        public int UpdateQueue(int queueID, string queueName, int retentPeriod,bool isRetentPeriodChange)
        {
            try
            {
                string strSql = "UPDATE CustomQueue SET QueueName = @QueueName, RetentPeriod=@RetentPeriod WHERE QueueId = @QueueId";
                System.Data.Common.DbParameter[] paras = { SqlLiteDataOperator.MakeSQLiteParameter("@QueueID", DbType.Int32,queueID),
                                                           SqlLiteDataOperator.MakeSQLiteParameter("@QueueName", DbType.String, queueName),
                                                          SqlLiteDataOperator.MakeSQLiteParameter("@RetentPeriod" ,DbType.Int32,retentPeriod)
                                                           };
                this._iELMDBOperator.ExecuteSql(strSql, paras);
                if(DelegateQueueReName!=null)
                {
                    DelegateQueueReName(queueID, queueName);
                }
                // The rename notification always fires after a successful update. The retention
                // notification fires only when the caller says the period changed, because the
                // statement writes both fields every time.
                if(isRetentPeriodChange)
                {
                    if(DelegateRetentPeriodChanged!=null)
                    {
                        DelegateRetentPeriodChanged(queueID,retentPeriod);
                    }
                }
                // Returns 1 on success and 0 on any failure; an exception never propagates.
                return 1;
            }
            catch
            {
                return 0;
            }
        }
        //reorder the queue
        public bool ReorderQueue(int newOrder, int queueID)
        {
            try
            {
                // Only this queue's order value is written. Other queues are not shifted, so the
                // caller must assign orders that keep the list consistent.
                string strSql = "UPDATE  CustomQueue SET QueueOrder = @NewOrder WHERE QueueID=@QueueID";
                System.Data.Common.DbParameter[] paras = { 
                                                              SqlLiteDataOperator.MakeSQLiteParameter("@QueueID", DbType.Int32,queueID),
                                                              SqlLiteDataOperator.MakeSQLiteParameter("@NewOrder", DbType.Int32,newOrder)
                                                         };
                this._iELMDBOperator.ExecuteSql(strSql, paras);
                if (DelegateQueueMoved != null)
                {
                    DelegateQueueMoved(queueID, newOrder);
                }
            }
            catch
            {
                return false;
            }
            return true;

        }

        public bool ReorderQueueMember(int newOrder, int memberID)
        {
            try
            {
                // Sets a single member's order value. No notification is raised for member moves.
                string strSql = "UPDATE  CustomQueueMember SET MemberOrder = @NewOrder WHERE MemberID=@MemberID";
                System.Data.Common.DbParameter[] paras = { 
                                                              SqlLiteDataOperator.MakeSQLiteParameter("@MemberID", DbType.Int32,memberID),
                                                              SqlLiteDataOperator.MakeSQLiteParameter("@NewOrder", DbType.Int32,newOrder)
                                                         };
                this._iELMDBOperator.ExecuteSql(strSql, paras);
            }
            catch
            {
                return false;
            }
            return true;
        }
        public  string UpdateQueueEmailsCount(int queueID)
        {
            try
            {
              
                string getRetentPeriodSql = "Select RetentPeriod from CustomQueue Where QueueID=" + queueID;
                int retentPeriod = DataUtils.TransformDBValueToIntger(this._iELMDBOperator.GetSingleValue(getRetentPeriodSql));
           
                 long currentSeconds=ProjectUtils.CalculateUTCSeconds(DateTime.Now);
                 // The cutoff is computed on every call but is only applied when the retention
                 // period is non-zero.
                 long periodSeconds = currentSeconds - 86400 * retentPeriod;

                 string getEmailsCountSql, getUnrepliedCountSql;
                int emailsCount, unrepliedCount,unreadCount;
                // A retention period of 0 means no age limit, so the counting queries leave out
                // the ReceivedDateTime filter.
                if (retentPeriod == 0)
                {
                    // Queue totals cover every message whose sender address or domain matches any
                    // member text of this queue.
                    getEmailsCountSql = "Select count(*) from email Where EmailType=0 and (fromaddress in (select membertext from customqueuemember where queueid=" + queueID + ") or domain in (select membertext from customqueuemember where queueid=" + queueID + "))";
                    emailsCount = DataUtils.TransformDBValueToIntger(this._iELMDBOperator.GetSingleValue(getEmailsCountSql));
                    getUnrepliedCountSql = "Select count(*) from email Where EmailType=0 and IsReplied=1 and (fromaddress in (select membertext from customqueuemember where queueid=" + queueID + ") or domain in (select membertext from customqueuemember where queueid=" + queueID + "))";
                    unrepliedCount = DataUtils.TransformDBValueToIntger(this._iELMDBOperator.GetSingleValue(getUnrepliedCountSql));
                    // The unread total comes from a per-member sum, which reads the retention
                    // period again and applies it itself.
                    unreadCount = GetQueueUnReadCount(queueID);

                }
                else
                {
                    getEmailsCountSql = "Select count(*) from email Where EmailType=0 and ReceivedDateTime>=" + periodSeconds + " and (fromaddress in (select membertext from customqueuemember where queueid=" + queueID + ") or domain in (select membertext from customqueuemember where queueid=" + queueID + "))";
                    emailsCount = DataUtils.TransformDBValueToIntger(this._iELMDBOperator.GetSingleValue(getEmailsCountSql));
                    getUnrepliedCountSql = "Select count(*) from email Where EmailType=0 and ReceivedDateTime>=" + periodSeconds + " and IsReplied=1 and (fromaddress in (select membertext from customqueuemember where queueid=" + queueID + ") or domain in (select membertext from customqueuemember where queueid=" + queueID + "))";
                    unrepliedCount = DataUtils.TransformDBValueToIntger(this._iELMDBOperator.GetSingleValue(getUnrepliedCountSql));
                    unreadCount = GetQueueUnReadCount(queueID);
                }
                string strSql = "UPDATE CustomQueue SET EmailsCount = @EmailsCount, UnrepliedCount=@UnrepliedCount, UnreadCount=@UnreadCount WHERE QueueId = @QueueId";
                System.Data.Common.DbParameter[] paras = { 
                                                              SqlLiteDataOperator.MakeSQLiteParameter("@EmailsCount", DbType.Int32,emailsCount),
                                                              SqlLiteDataOperator.MakeSQLiteParameter("@UnrepliedCount", DbType.Int32,unrepliedCount),
                                                              SqlLiteDataOperator.MakeSQLiteParameter("@UnreadCount", DbType.Int32,unreadCount),
                                                              SqlLiteDataOperator.MakeSQLiteParameter("@QueueID", DbType.Int32,queueID)
                                                         };
                this._iELMDBOperator.ExecuteSql(strSql,paras);
                // Listeners are notified only after the stored counts have been written, so a
                // handler that reads the table sees the new values.
                if(DelegateQueueEmailCountUpdated!=null)
                {
                    DelegateQueueEmailCountUpdated(queueID, emailsCount, unrepliedCount, unreadCount);
                }
               
                return emailsCount.ToString() + "|" + unrepliedCount.ToString()+"|"+unreadCount.ToString();
                
            }
            catch (Exception ex)
            {
                // Unlike the other methods here, failures are rethrown to the caller instead of
                // turning into a return code.
                throw ex;
            }
         
        }

        public string UpdateQueueMemberEmailsCount(int memberID, string memberText, int retentPeriod)
        {
            try
            {
                int emailsCount, unrepliedCount, unreadCount;
                string memberTextReplace = memberText.Replace("'", "''");
                long currentSeconds = ProjectUtils.CalculateUTCSeconds(DateTime.Now);
                long periodSeconds = currentSeconds - 86400 * retentPeriod;
                if (retentPeriod == 0)
                {
                    emailsCount = DataUtils.TransformDBValueToIntger(this._iELMDBOperator.GetSingleValue("Select count(*) from email Where EmailType=0 and (fromaddress = '" + memberTextReplace + "' or domain = '" + memberTextReplace + "')"));
                    unrepliedCount = DataUtils.TransformDBValueToIntger(this._iELMDBOperator.GetSingleValue("Select count(*) from email Where EmailType=0 and IsReplied=1 and (fromaddress = '" + memberTextReplace + "' or domain = '" + memberTextReplace + "')"));
                    // Passing a cutoff of 0 disables the age filter for the unread count, which
                    // matches the unlimited branch above.
                    unreadCount = GetQueueMemberUnReadCount(memberText, 0);
                  
                }
                else
                {
                    emailsCount = DataUtils.TransformDBValueToIntger(this._iELMDBOperator.GetSingleValue("Select count(*) from email Where EmailType=0 and ReceivedDateTime>=" + periodSeconds + " and (fromaddress = '" + memberTextReplace + "' or domain = '" + memberTextReplace + "')"));
                    unrepliedCount = DataUtils.TransformDBValueToIntger(this._iELMDBOperator.GetSingleValue("Select count(*) from email Where EmailType=0 and ReceivedDateTime>=" + periodSeconds + " and IsReplied=1 and (fromaddress = '" + memberTextReplace + "' or domain = '" + memberTextReplace + "')"));
                    unreadCount = GetQueueMemberUnReadCount(memberText, periodSeconds);
                 

                }
                string strSql = "UPDATE CustomQueueMember SET EmailsCount = @EmailsCount, UnrepliedCount=@UnrepliedCount, UnreadCount=@UnreadCount WHERE MemberId = @MemberId";
                System.Data.Common.DbParameter[] paras = { 
                                                              SqlLiteDataOperator.MakeSQLiteParameter("@EmailsCount", DbType.Int32,emailsCount),
                                                              SqlLiteDataOperator.MakeSQLiteParameter("@UnrepliedCount", DbType.Int32,unrepliedCount),
                                                              SqlLiteDataOperator.MakeSQLiteParameter("@UnreadCount", DbType.Int32,unreadCount),
                                                              SqlLiteDataOperator.MakeSQLiteParameter("@MemberID", DbType.Int32,memberID)
                                                         };
                this._iELMDBOperator.ExecuteSql(strSql, paras);

                return emailsCount.ToString() + "|" + unrepliedCount.ToString() + "|" + unreadCount.ToString(); 
            }
            catch
            {
                // An empty string signals failure, since a success result always contains two "|"
                // separators.
                return "";
            }
        }
        public int GetQueueUnReadCount(int queueID)
        {
            int unreadCount = 0;
            string querySql = "select MemberText from CustomQueueMember Where queueID = '" + queueID.ToString() + "'";
            DataTable memberTable = this._iELMDBOperator.GetDataTable(querySql);
            // A queue with no members has an unread count of 0, and the retention lookup is
            // skipped.
            if (memberTable == null || memberTable.Rows.Count == 0)
            {
                return unreadCount;
            }
            //get queue retent period
            querySql = "Select RetentPeriod from CustomQueue Where QueueID=" + queueID;
            int retentPeriod = DataUtils.TransformDBValueToIntger(this._iELMDBOperator.GetSingleValue(querySql));

            long currentSeconds = ProjectUtils.CalculateUTCSeconds(DateTime.Now);
            long periodSeconds = 0;
            // Only a positive retention period narrows the window. A zero or negative value keeps
            // the cutoff at 0.
            if (retentPeriod > 0)
            {
                periodSeconds = currentSeconds - 86400 * retentPeriod;
            }
            foreach (DataRow row in memberTable.Rows)
            {
                string strMemberText = (row["MemberText"] == null)?  string.Empty: row["MemberText"].ToString();
                // Blank member texts are skipped so they do not match messages that have an empty
                // address or domain.
                if (string.IsNullOrEmpty(strMemberText))
                {
                    continue;
                }
                string memberTextReplace = strMemberText.Replace("'", "''");
                // A member text containing "@" is treated as a single address; anything else is
                // treated as a domain.
                if (strMemberText.Contains("@"))
                {
                    // Unread messages count if they came from the address, or if they were sent to
                    // it as a recipient on an EmailType 1 message. The UNION removes duplicate
                    // IDs, so a message that matches both ways is counted once.
                    querySql = "Select count(0) from email Where ReceivedDateTime >= " + periodSeconds + " and Isunread=1 and EmailID in (" + 
                                " select emailID from " +
                                " email Where fromaddress ='" + memberTextReplace + "' " + 
                                " union " + 
                                " select emailID from " +
                                " email Where " +" emailid in ( select emailID from " +
                                " Recipient where emailAddress = '" + memberTextReplace + "')"+
                                " And EmailType =1 " +
                                " )";
                }
                else  //domain
                {
                    querySql = "Select count(*) from email Where ReceivedDateTime >= " + periodSeconds + " and Isunread=1 and EmailID in ( select emailID from " +
                                " email Where domain ='" + memberTextReplace + "'" +
                                " union select emailID from " +
                                " email Where" + " emailid in ( select emailID from " +
                                " Recipient where domain ='" + memberTextReplace + "')" +
                                " And EmailType =1" +
                                " )";

                }

                int tempCount = 0;
                object amountOfEmails = this._iELMDBOperator.GetSingleValue(querySql);
                if (amountOfEmails != null)
                {
                    tempCount = DataUtils.TransformDBValueToIntger(amountOfEmails);
                }
                // Counts are summed per member, so a message that matches two members of the same
                // queue is counted twice.
                unreadCount += tempCount;
            }
            return unreadCount;
        }
        public int GetQueueMemberUnReadCount(string memberText, long periodSeconds)
        {
            string querySql = string.Empty;
            // The text is lowercased before escaping. The domain query compares it against
            // lower(domain), but the address query compares against the stored values unchanged.
            string memberTextReplace = memberText.ToLower().Replace("'", "''");
            if (memberText.Contains("@"))
            {
                querySql = "Select count(0) from email Where ReceivedDateTime >= " + periodSeconds + " and Isunread=1 and EmailID in (" +
                            " select emailID from " +
                            " email Where fromaddress ='" + memberTextReplace + "' " +
                            " union " +
                            " select emailID from " +
                            " email Where " + " emailid in ( select emailID from " +
                            " Recipient where emailAddress = '" + memberTextReplace + "')" +
                            " And EmailType =1 " +
                            " )";
            }
            else  //domain
            {
                querySql = "Select count(0) from email Where ReceivedDateTime >= " + periodSeconds + " and Isunread=1 and EmailID in ( select emailID from " +
                            " email Where lower(domain) ='" + memberTextReplace + "'" +
                            " union select emailID from " +
                            " email Where" + " emailid in ( select emailID from " +
                            " Recipient where lower(domain) ='" + memberTextReplace + "')" +
                            " And EmailType =1" +
                            " )";

            }
            int tempCount = 0;
            // A null result from the query counts as 0.
            object amountOfEmails = this._iELMDBOperator.GetSingleValue(querySql);
            if (amountOfEmails != null)
            {
                tempCount = DataUtils.TransformDBValueToIntger(amountOfEmails);
            }
            return tempCount;
        }
        /// <summary>
        /// delete custom queue
        /// </summary>
         public bool DeleteQueue(int queueID)
         {
             try
             {
                 string strSql = "Delete From CustomQueue WHERE QueueId = @QueueId";
                 string strSqlMember = "Delete From CustomQueueMember WHERE QueueId = @QueueId";
                 Hashtable ht = new Hashtable();
                 System.Data.Common.DbParameter[] paras1 = { SqlLiteDataOperator.MakeSQLiteParameter("@QueueID", DbType.Int32,queueID) };
                 System.Data.Common.DbParameter[] paras2 = { SqlLiteDataOperator.MakeSQLiteParameter("@QueueID", DbType.Int32,queueID) };
                 // Both deletes are handed over as one batch so the queue row and its members are
                 // removed together. The two parameter arrays are kept separate so each statement
                 // has its own parameter objects.
                 ht.Add(strSql, paras1);
                 ht.Add(strSqlMember, paras2);
                 this._iELMDBOperator.ExecuteTransactions(ht);
                 // The deletion notification fires only when the batch finished without an
                 // exception.
                 if(DelegateQueueDeleted!=null)
                 {
                     DelegateQueueDeleted(queueID);
                 }
             }
             catch
             {
                 return false;
             }
             return true;
         }
               /// <summary>
        /// delete custom queue member
        /// </summary>
        public bool DeleteQueueMember(int memberID)
        {
            try
            {
                // The owning queue is looked up before the delete, because once the row is gone
                // that information is lost.
                string queryStr = "select  QueueID From CustomQueueMember WHERE (MemberId = " + memberID.ToString() + ")";
                DataTable chkDataTable = this._iELMDBOperator.GetDataTable(queryStr);
                int queueID = 0;
                if (chkDataTable != null && chkDataTable.Rows.Count > 0)
                {
                    queueID = (chkDataTable.Rows[0]["QueueID"] == DBNull.Value) ? 0 : Convert.ToInt32(chkDataTable.Rows[0]["QueueID"]);
                }
                string strSql = "Delete From CustomQueueMember WHERE (MemberId = @MemberId)";
                System.Data.Common.DbParameter[] paras1 = { SqlLiteDataOperator.MakeSQLiteParameter("@MemberId", DbType.Int32,memberID) };
                this._iELMDBOperator.ExecuteSql(strSql, paras1);
                // A member that was not found, or that had no queue, is still deleted but no
                // notification is raised. The method then still returns true.
                if (queueID != 0)
                {
                    if (DelegateQueueMemberDeleted != null)
                    {
                        DelegateQueueMemberDeleted(queueID, memberID);
                    }
                }
                return true;

            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// search the names similar to search keyword
        /// </summary>
        public DataTable SearchDomain(string searchKeyword)
        {
            // A null keyword is treated as empty, so the pattern becomes '%%' and every distinct
            // domain is returned. Quotes are doubled before the value is embedded.
            string strSql = "SELECT distinct domain FROM ContactEmail where domain like '%" + (searchKeyword ?? string.Empty).Replace("'", "''") + "%'";
            return this._iELMDBOperator.GetDataTable(strSql);
        }
    }
}
