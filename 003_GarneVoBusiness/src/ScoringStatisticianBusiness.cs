/*
 * Adds extra real-time points to contact email addresses and logs each award so the same event
 * does not score twice. Each Do method first checks a log table (EmailAddrPoint or emailReplyLog)
 * and then looks up the contact's ContactEmailID. It then passes the score update and its log rows
 * together to ExecuteTransactions. An address with no ContactEmail row is skipped without any
 * error. Two further queries compare ConversationIndex strings: one looks up a type-0 email from a
 * shortened index, and the other collects type-1 emails whose index extends the given one.
 */
using GarneVo.DataOperator;
using GarneVo.DataSource;
using GarneVo.Utils;
using log4net;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace GarneVo.Business
{
    public class ScoringStatisticianBusiness
    {
        private IDataBaseOperator _iDBOperator;

        /// <summary>
        /// Shared by all calls on this instance to time the transaction in
        /// DoExtraPointsOfEmailAddress; it is reset before each use.
        /// </summary>
        private Stopwatch _stopwatch = new Stopwatch();

        /// <summary>
        /// Static, but every constructor call sets it again to the logger named after this
        /// assembly.
        /// </summary>
        private static ILog _log = null;

        public ScoringStatisticianBusiness(IDataBaseOperator iDBOperator)
        {
            _iDBOperator = iDBOperator;
            _log = LogManager.GetLogger(Assembly.GetExecutingAssembly().GetName().Name);
        }

        /// <summary>
        /// 更新emailaddr的额外实时打分
        /// </summary>
        public void DoExtraPointsOfEmailAddress(int emailID, string emailAddress, PointRules pointRules)
        {
            // Addresses in ProjectUtils.OEAccounts, compared after trimming and lower-casing,
            // never score, and a null emailAddress throws here. The ContactEmail lookup below uses
            // the address exactly as passed, without trimming.
            if (ProjectUtils.OEAccounts.ContainsKey(emailAddress.Trim().ToLower()))
            {
                return;
            }
            int contactEmailID = GetContactAddrID(emailAddress);
            if (contactEmailID == -1)
                return;

            // Each (contact, email, rule) combination scores once: an existing EmailAddrPoint row
            // for it stops the award.
            if (!isAllowExtraPoints(contactEmailID, emailID, pointRules.RulesID))
            {
                return;
            }
            //没有直接关联时，插入一条数据到emailAddrPoint，并且增加分数到contactEmail
            Hashtable transactionInfo = new Hashtable();

            // Adds pointRules.Scorel to the running score, so a negative Scorel lowers it.
            string strSQL = @"update ContactEmail Set score = score + @Score
                                             where ContactEmailID = @ContactEmailID";

            DbParameter[] dbparasSQL = new DbParameter[]
			{
				SqlLiteDataOperator.MakeSQLiteParameter("@Score", DbType.Int32, pointRules.Scorel),
				SqlLiteDataOperator.MakeSQLiteParameter("@ContactEmailID",DbType.Int32, contactEmailID),
			};

            // isAllowExtraPoints finds this log row on the next call, which blocks a repeat award.
            // SQLite's datetime() stamps the current UTC time.
            string strSQL1 = @"insert into EmailAddrPoint(emailID,EventID,ContactEmailID,upddate)
                                           values(@EmailID,@RoulesID,@ContactEmailID,datetime())";

            DbParameter[] dbparasSQL1 = new DbParameter[]
			{
				SqlLiteDataOperator.MakeSQLiteParameter("@EmailID", DbType.Int32, emailID),
				SqlLiteDataOperator.MakeSQLiteParameter("@RoulesID",DbType.Int32, pointRules.RulesID),
				SqlLiteDataOperator.MakeSQLiteParameter("@ContactEmailID", DbType.Int32, contactEmailID)
			};

            // Statements are keyed by their SQL text, so each must be distinct. A Hashtable keeps
            // no insertion order of its own.
            transactionInfo.Add(strSQL, dbparasSQL);
            transactionInfo.Add(strSQL1, dbparasSQL1);

            // Only the transaction is timed, and the elapsed milliseconds are logged at Debug
            // level.
            _stopwatch.Reset();
            _stopwatch.Start();
            _iDBOperator.ExecuteTransactions(transactionInfo);
            _stopwatch.Stop();

            _log.Debug("update contactEmail consume " + _stopwatch.ElapsedMilliseconds.ToString());
        }

        /// <summary>
        /// 更新转发和回复email的额外实时打分
        /// </summary>
        public void DoExtraPointsOfReplyOrFowarEmail(string emailAddress, int receivedEmailID, int repliedEmailID, PointRules pointRules)
        {
            // Unlike the address method, this one does not check OEAccounts; it only returns early
            // on a null or empty address.
            if (string.IsNullOrEmpty(emailAddress))
            {
                return;
            }
            // A reply-log row for the same received and replied pair blocks the award, so each
            // pair scores once whatever the rule. This check runs before the contact lookup.
            if (!isAllowFowarOrReplyExtraPoints(receivedEmailID, repliedEmailID))
            {
                return;
            }
            int contactEmailID = GetContactAddrID(emailAddress);
            if (contactEmailID == -1)
                return;

            Hashtable transactionInfo = new Hashtable();

            string strSQL = @"update ContactEmail Set score =score + @Score 
                              where ContactEmailID = @ContactEmailID";

            DbParameter[] dbparasSQL = new DbParameter[]
			{
				SqlLiteDataOperator.MakeSQLiteParameter("@Score", DbType.Int32, pointRules.Scorel),
				SqlLiteDataOperator.MakeSQLiteParameter("@ContactEmailID",DbType.Int32, contactEmailID),
			};

            // Here the log row stores the replied email ID, not the received one.
            string strSQL1 = @"insert into EmailAddrPoint(EventID,ContactEmailID,emailID,upddate)
                                           values(@RoulesID,@ContactEmailID,@RepliedEmailID,datetime())";

            DbParameter[] dbparasSQL1 = new DbParameter[]
			{
				SqlLiteDataOperator.MakeSQLiteParameter("@RoulesID", DbType.Int32, pointRules.RulesID),
				SqlLiteDataOperator.MakeSQLiteParameter("@ContactEmailID",DbType.Int32, contactEmailID),
                SqlLiteDataOperator.MakeSQLiteParameter("@RepliedEmailID",DbType.Int32, repliedEmailID)
			};


            // isAllowFowarOrReplyExtraPoints checks for this row next time. Point stores the same
            // Scorel that is added to the contact.
            string strSQL2 = @"insert into emailReplyLog(ReceivedEmailID,Point,RepliedEmailID,Tag) 
		        				Values (@ReceivedEmailID,@Score,@RepliedEmailID,@Tag)";

            // Tag is set from IsEmailFowardedExtra, which is not among the three types tested
            // below, so a rule of that type logs Tag 1 but leaves IsReplied unchanged.
            DbParameter[] dbparasSQL2 = new DbParameter[]
		    {
		        SqlLiteDataOperator.MakeSQLiteParameter("@ReceivedEmailID",DbType.Int32,receivedEmailID),
		        SqlLiteDataOperator.MakeSQLiteParameter("@Score",DbType.Int32,pointRules.Scorel),
		        SqlLiteDataOperator.MakeSQLiteParameter("@RepliedEmailID",DbType.Int32,repliedEmailID),
                SqlLiteDataOperator.MakeSQLiteParameter("@Tag", DbType.Int32, pointRules.PointRulesType == PointRules.PointRulesTypes.IsEmailFowardedExtra ? 1 : 0),//tag是回复为0，否则是转发为1
		    };

            transactionInfo.Add(strSQL, dbparasSQL);
            transactionInfo.Add(strSQL1, dbparasSQL1);
            transactionInfo.Add(strSQL2, dbparasSQL2);

            // Only these three rule types mark the received email as replied, in the same
            // transaction.
            if (pointRules.PointRulesType == PointRules.PointRulesTypes.IsEmailFowardExtra ||
                pointRules.PointRulesType == PointRules.PointRulesTypes.IsEmailRepliedExtra ||
                pointRules.PointRulesType == PointRules.PointRulesTypes.NonDRTEmailFowardedExtra)
            {
                //修改email的isreplied=1
                string strSqlX = @"Update email set IsReplied =1 where emailid= @ReceivedEmailID";
                DbParameter[] dbParams1 = new DbParameter[]{
		            SqlLiteDataOperator.MakeSQLiteParameter("@ReceivedEmailID",DbType.Int32,receivedEmailID)
		        };
                transactionInfo.Add(strSqlX, dbParams1);
            }
            _iDBOperator.ExecuteTransactions(transactionInfo);
        }

        /// <summary>
        /// Returns the ContactEmailID for an exact email match, or -1 when GetSingleValue returns
        /// null.
        /// </summary>
        private int GetContactAddrID(string emailAddress)
        {
            string strSql = "select ContactEmailID from ContactEmail where email = @emailAddress";
            DbParameter dbparamsql = SqlLiteDataOperator.MakeSQLiteParameter("@emailAddress", DbType.String, emailAddress);
            object obj = _iDBOperator.GetSingleValue(strSql, new[] { dbparamsql });
            if (obj == null)
                return -1;
            else
            {
                int result = Convert.ToInt32(obj);

                return result;
            }
        }

        /// <summary>
        /// Returns true only when the lookup returns null, meaning no EmailAddrPoint row exists for
        /// this contact, email and rule. Convert.ToInt32(null) is 0, so the second test holds
        /// whenever the first does, and any found row gives false.
        /// </summary>
        private bool isAllowExtraPoints(int contactEmailID, int emailID, int rulesID)
        {
            string strsql = @"Select emailID from emailAddrPoint where contactEmailID =  @ContactEmailID
									and emailID = @EmailID and EventID = @EventID";
            DbParameter[] dbparams = new DbParameter[]{
					SqlLiteDataOperator.MakeSQLiteParameter("@ContactEmailID",DbType.Int32,contactEmailID),
					SqlLiteDataOperator.MakeSQLiteParameter("@EmailID",DbType.Int32,emailID),
					SqlLiteDataOperator.MakeSQLiteParameter("@EventID",DbType.Int32,rulesID)
			};
            object objEmailID = _iDBOperator.GetSingleValue(strsql, dbparams);
            if (objEmailID == null && Convert.ToInt32(objEmailID) <= 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Works like isAllowExtraPoints but reads emailReplyLog: it returns true only when no row
        /// links this received email to this replied email.
        /// </summary>
        private bool isAllowFowarOrReplyExtraPoints(int emailID, int repliedEmailID)
        {
            string strsql = @"select receivedEmailID FROM emailReplyLog WHERE  receivedEmailID= @receivedEmailID and RepliedEmailid =@RepliedEmaild;";
            DbParameter[] dbparams = new DbParameter[]{
            	SqlLiteDataOperator.MakeSQLiteParameter("@receivedEmailID",DbType.Int32,emailID),
				SqlLiteDataOperator.MakeSQLiteParameter("@RepliedEmaild",DbType.Int32,repliedEmailID),
			};
            object objEmailID = _iDBOperator.GetSingleValue(strsql, dbparams);
            if (objEmailID == null && Convert.ToInt32(objEmailID) <= 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns -1 without a query when the operator is null or the index is 44 characters or
        /// fewer; a null index throws. Otherwise it drops the last 10 characters and looks for a
        /// type-0 email with exactly that index. For example, a 54-character index is cut to its
        /// first 44 characters.
        /// </summary>
        public int GetReplyEmailIDWithConversationIndex(string conversationIndex)
        {
            int EmailID = -1;
            if (_iDBOperator != null)
            {
                if (conversationIndex.Length > 44)
                {
                    string strConversationIndex = conversationIndex.Substring(0, (conversationIndex.Length - 10));

                    string strSql = " select EmailID from Email Where ConversationIndex = @ConversationIndex and emailType=0";
                    DbParameter dbparamsql = SqlLiteDataOperator.MakeSQLiteParameter("@ConversationIndex", DbType.String, strConversationIndex);

                    object obj = _iDBOperator.GetSingleValue(strSql, new[] { dbparamsql });
                    // A null result, meaning no match, leaves EmailID at -1.
                    if (obj != null)
                    { EmailID = DataUtils.TransformDBValueToIntger(obj); }
                    return EmailID;
                }
            }
            return EmailID;
        }

        /// <summary>
        /// Collects type-1 emails whose ConversationIndex lies in the half-open range [index, index
        /// + "H"). That covers the index itself and longer ones that start with it and whose next
        /// character sorts before "H". For "ABC", both "ABC" and "ABC1" match but "ABCZ" does not.
        /// Returns an empty list when the operator is null or nothing matches.
        /// </summary>
        public List<int> GetRepliedEmailIDWithConversationIndex(string conversationIndex)
        {
            List<int> Ids = new List<int>();
            if (_iDBOperator != null)
            {
                string strEndConversationIndex = conversationIndex + "H";//conversationIndex比回复的email多一个字符，这里增加一个字符是匹配上时间戳相当的

                string strSql = @"select EmailID from Email Where ConversationIndex >= @StartConversationIndex and ConversationIndex< @EndConversationIndex and emailType=1";
                DbParameter[] dbparams = new DbParameter[]{
                    SqlLiteDataOperator.MakeSQLiteParameter("@StartConversationIndex", DbType.String, conversationIndex),
                    SqlLiteDataOperator.MakeSQLiteParameter("@EndConversationIndex", DbType.String, strEndConversationIndex),
                };

                DataTable dt = _iDBOperator.GetDataTable(strSql, dbparams);
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        Ids.Add(DataUtils.TransformDBValueToIntger(dr["EmailID"]));
                    }
                }
            }
            return Ids;
        }
    }
}
