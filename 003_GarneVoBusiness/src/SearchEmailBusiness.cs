/*
 * Builds SQLite query text to find emails linked to a participant, matched either by exact address
 * or by the domain of their addresses, and either as sender (email table columns) or as recipient
 * (Recipient table with emailType 1). SearchBusiness turns a list of FilterCondition values into a
 * SQL fragment, and SearchEmailBusiness appends that fragment to its own queries. Each overload
 * chain hands a Participant's address collection down to one worker method, which turns the
 * addresses into a quoted, comma-separated IN list. The IsExist methods run a Limit 1 query and
 * report whether any row came back. The Search methods load rows into a RelatedEmailCollection
 * and, in recent mode, fetch one row more than the 40 they keep so that isComplated can tell
 * whether more exist.
 */
using System;
using GarneVo.DataOperator;
using GarneVo.DataSource;
using GarneVo.Utils;
using System.Data;
using System.Data.SQLite;
using System.Text;

namespace GarneVo.Business
{
    /// <summary>
    /// Holds the filter types and the methods that turn a filter list into SQL text; it keeps no
    /// state, so its methods depend only on their arguments and the current clock.
    /// </summary>
    public class SearchBusiness
    {
        /// <summary>
        /// 过滤条件
        /// </summary>
        public struct FilterCondition
        {
            /// <summary>
            /// Name selects the column through GetConditionName, and Operator selects the
            /// comparison through GetConditionOperator. What Value means depends on Name: for
            /// ReceivedTime it must be a boxed int number of days, because MakeCondition unboxes it
            /// with an (int) cast and that cast throws for any other boxed type.
            /// </summary>
            public ConditionName Name; // 字段
            public ConditionOperator Operator; // 运算符
            public object Value; // 字段值

            /// <summary>
            /// Stores the three parts as given, with no checks; a mismatched Value only fails
            /// later, when MakeCondition formats it.
            /// </summary>
            public FilterCondition(ConditionName fField, ConditionOperator fOperator, object fValue)
            {
                Name = fField;
                Operator = fOperator;
                Value = fValue;
            }
        }
        /// <summary>
        /// Has a single member, so every defined name maps to the ReceivedDateTime column in
        /// GetConditionName and takes the days-to-seconds path in MakeCondition.
        /// </summary>
        public enum ConditionName
        {
            /// <summary>
            /// 时间从今天开始到之前的多少天，如果条件为3天 就是 3天前到当前时间所有（不包括当前时间往前3天）
            /// </summary>
            ReceivedTime
        }

        /// <summary>
        /// Has a single member, which GetConditionOperator renders as "&gt;=", so every condition
        /// built here reads "column &gt;= value".
        /// </summary>
        public enum ConditionOperator
        {
            /// <summary>
            /// 大于等于
            /// </summary>
            GreaterThanEquel
        }


        /// <summary>
        /// Joins the conditions with " and ". With needWhereOperator true, the result opens with "
        /// where ", so it can follow a bare "From email". With false, it opens with " and ", so it
        /// can be appended after a where clause the caller has already written. A null or empty
        /// list yields just " ", so callers can concatenate the result unconditionally. Example:
        /// one 3-day ReceivedTime condition with false gives " and ReceivedDateTime &gt;= N  ",
        /// where N is now minus 259200.
        /// </summary>
        public string MakeConditions(System.Collections.Generic.List<FilterCondition> conditions,bool needWhereOperator)
        {
            StringBuilder combineCondition = new StringBuilder();
            if (conditions != null && conditions.Count > 0)
            {
                if (needWhereOperator)
                {
                    combineCondition.Append(" where ");
                }
                // Counts the conditions so that the first one gets no leading " and " when " where
                // " was just written; every later condition is always preceded by " and ".
                int index = 0;
                foreach (FilterCondition condition in conditions)
                {
                    index++;
                    if (index == 1)
                    {
                        if (!needWhereOperator)
                        {
                            combineCondition.Append(" and ");
                        }
                    }
                    else
                    {
                        combineCondition.Append(" and ");
                    }
                    combineCondition.Append(MakeCondition(condition));
                }
            }
            // The extra trailing space keeps the fragment separate from whatever the caller
            // appends next, such as "Limit 1".
            return combineCondition.ToString() + " ";
           
        }

        /// <summary>
        /// Produces "column operator value " with a trailing space. For ReceivedTime, it first
        /// converts the day count into an absolute start time, so the comparison selects emails
        /// received at or after that moment.
        /// </summary>
        public string MakeCondition(FilterCondition condition)
        {
            StringBuilder conditon = new StringBuilder();
            string conditionName = GetConditionName(condition.Name);
            string conditionOper = GetConditionOperator(condition.Operator);
            object conditionValue;
            if (condition.Name == ConditionName.ReceivedTime)//过滤
            {
                // Takes the start point from ProjectUtils.CalculateUTCSeconds on the local clock.
                // ReceivedDateTime is compared with this long value, so the column is expected to
                // hold numbers on the same scale.
                long now = ProjectUtils.CalculateUTCSeconds(DateTime.Now); //获取当前utc值
                // Subtracts whole days of 86400 seconds: Value 3 gives now minus 259200. The
                // product is computed in int arithmetic, so it stays in range only up to 24855
                // days.
                long startTime = now - 24 * 60 * 60 * (int)condition.Value; //当前时间往前数的时间；
                conditionValue = startTime;
            }
            else
            {
                conditionValue = condition.Value;
            }

            conditon.Append(conditionName + " ");
            conditon.Append(conditionOper + " ");
            // The value is appended through its ToString without quotes, so it fits directly only
            // when it is numeric, as the ReceivedTime start time is.
            conditon.Append(conditionValue + " ");
            return conditon.ToString();
        }

        /// <summary>
        /// Maps a ConditionName to its database column; a value outside the enum returns an empty
        /// string, which would leave the condition without a column.
        /// </summary>
        public string GetConditionName(ConditionName name)
        {
            string conditionName =string.Empty;
            if (name == ConditionName.ReceivedTime)
            {
                conditionName = "ReceivedDateTime";
            }
            return conditionName;
        }

        /// <summary>
        /// Maps a ConditionOperator to its SQL text; a value outside the enum returns an empty
        /// string.
        /// </summary>
        public string GetConditionOperator(ConditionOperator oper)
        {
            string conditionOper = string.Empty;
            if (oper == ConditionOperator.GreaterThanEquel)
            {
                conditionOper = ">=";
            }
            return conditionOper;
        }
    }
}

namespace GarneVo.Business
{
    /// <summary>
    /// Adds participant-based existence checks and searches on top of the filter helpers it
    /// inherits. Every query runs through the ELM operator given to the constructor.
    /// </summary>
    public class SearchEmailBusiness : SearchBusiness
    {
        /// <summary>
        /// Operator for the database holding the email and Recipient tables; each IsExist query and
        /// each row load in getRelatedEmails goes through it.
        /// </summary>
        private IDataBaseOperator _iELMDBOperator;

        /// <summary>
        /// The cap for recent searches. Those searches ask for nMaxRecount + 1 rows, 41 in all, and
        /// the extra row only signals that more emails exist.
        /// </summary>
        private const int nMaxRecount = 40;

        /// <summary>
        /// Turns the DataRows fetched by getRelatedEmails into RelatedEmail objects. Its field
        /// list, from SqlRelatedEmailFildeString, forms the select list of every Search query, so
        /// the rows match what it expects.
        /// </summary>
        private RelatedEmailBusines _relatedEmailBusines;

        /// <summary>
        /// The content database operator is only passed on to RelatedEmailBusines; no query in this
        /// class uses it directly.
        /// </summary>
        public SearchEmailBusiness(IDataBaseOperator iELMDBOperator, IDataBaseOperator iContentDBOperator)
        {
            _iELMDBOperator = iELMDBOperator;
            _relatedEmailBusines = new RelatedEmailBusines(_iELMDBOperator, iContentDBOperator);
        }

        #region IsExist

        /// <summary>
        /// Shortcut that passes no conditions, so the check runs without any time filter.
        /// </summary>
        public bool IsExistRelatedEmailsWithToParticipant(Participant participant,bool isAll)
        {
            return IsExistRelatedEmailsWithToParticipant(participant, isAll, null);
        }

        public bool IsExistRelatedEmailsWithToParticipant(Participant participant, bool isAll,System.Collections.Generic.List<FilterCondition> conditions)
        {
            return IsExistRelatedEmailsWithToParticipant(participant.Name,participant.Emails, isAll, conditions);
        }

        /// <summary>
        /// Checks whether any received email (emailType 1) lists one of the participant's exact
        /// addresses in the Recipient table. With isAll true, conditionStr begins with " and ", so
        /// it extends the existing where clause, and its trailing space separates it from "Limit
        /// 1".
        /// </summary>
        public bool IsExistRelatedEmailsWithToParticipant(string name,ParticipantEmailAddressCollection participantEmails, bool isAll, System.Collections.Generic.List<FilterCondition> conditions)
        {
            bool result = false;
            string Sql = string.Empty;
            // Built before the try. An empty address collection yields an empty string, giving "in
            // ()" in the query.
            string participantEmailWhereIn = compareParticipantEmail(participantEmails);
            SQLiteDataReader reader = null;
            try
            {
                string sql = string.Empty;
                // Recent mode (isAll false) checks without the conditions, as the recent searches do.
                string conditionStr = MakeConditions(isAll ? conditions : null, false);
                // Selects the constant 0 because only the existence of a row matters, and Limit 1
                // lets the query stop at the first match.
                sql = "Select 0 From email where EmailID in (Select EmailID From Recipient WHERE EmailAddress in ({0}))   And emailType =1" + conditionStr + "Limit 1"; //  And emailType =1表示该邮件为收件邮件
                sql = string.Format(sql, participantEmailWhereIn);
                reader = (SQLiteDataReader)_iELMDBOperator.GetDataReader(sql);
                // HasRows reflects whether the query produced any row, which is all this method
                // reports.
                result = reader.HasRows;
            }
            finally
            {
                // The reader is closed in finally so that it is released whether or not reading
                // the result succeeds.
                reader.Close();
            }
            return result;
        }

        public bool IsExistRelatedEmailsWithToParticipantCompany(Participant participant, bool isAll)
        {
            return IsExistRelatedEmailsWithToParticipantCompany(participant, isAll, null);
        }

        public bool IsExistRelatedEmailsWithToParticipantCompany(Participant participant, bool isAll, System.Collections.Generic.List<FilterCondition> conditions)
        {
            return IsExistRelatedEmailsWithToParticipantCompany(participant.Emails, isAll, conditions);
        }

        /// <summary>
        /// Same check as the recipient-address version, but it matches Recipient.Domain against the
        /// distinct domains taken from the participant's addresses, so it finds received mail sent
        /// to anyone at the same domains.
        /// </summary>
        public bool IsExistRelatedEmailsWithToParticipantCompany(ParticipantEmailAddressCollection participantEmails, bool isAll, System.Collections.Generic.List<FilterCondition> conditions)
        {
            bool result = false;
            // Yields a list such as 'mail.com','x.org', with each domain lowercased and taken from
            // addresses containing exactly one '@'.
            string participantEmailWhereIn = compareParticipantDomain(participantEmails);
            RelatedEmailCollection relatedEmailCollection = new RelatedEmailCollection();
            
            SQLiteDataReader reader = null;
            try
            {
                string sql = string.Empty;
                // Recent mode (isAll false) checks without the conditions, as the recent searches do.
                string conditionStr = MakeConditions(isAll ? conditions : null, false);
                sql = "Select 0 From email where EmailID in (Select EmailID From Recipient WHERE Domain in ({0}))   And emailType =1" + conditionStr + "Limit 1";
                sql = string.Format(sql, participantEmailWhereIn);
                reader = (SQLiteDataReader)_iELMDBOperator.GetDataReader(sql);
                result = reader.HasRows;
            }
            finally
            {
                reader.Close();
            }
            return result;
        }

        public bool IsExistRelatedEmailsWithParticipant(Participant participant,bool isAll)
        {
            return IsExistRelatedEmailsWithParticipant(participant, isAll, null);
        }

        public bool IsExistRelatedEmailsWithParticipant(Participant participant, bool isAll, System.Collections.Generic.List<FilterCondition> conditions)
        {
            return IsExistRelatedEmailsWithParticipant(participant.Name, participant.Emails, isAll, conditions);
        }

        /// <summary>
        /// Checks whether any email has one of the participant's addresses in FromAddress; unlike
        /// the recipient check, it applies no emailType filter.
        /// </summary>
        public bool IsExistRelatedEmailsWithParticipant(string name,ParticipantEmailAddressCollection participantEmails, bool isAll, System.Collections.Generic.List<FilterCondition> conditions)
        {
            bool result = false;

            string participantEmailWhereIn = compareParticipantEmail(participantEmails);

            SQLiteDataReader reader = null;
            try
            {
                string sql = string.Empty;
                // Recent mode (isAll false) checks without the conditions, as the recent searches do.
                string conditionStr = MakeConditions(isAll ? conditions : null, false);
                sql = "Select 0 From email where FromAddress in ({0})" + conditionStr + "Limit 1";
                sql = string.Format(sql, participantEmailWhereIn);
                reader = (SQLiteDataReader)_iELMDBOperator.GetDataReader(sql);
                result = reader.HasRows;
            }
            finally
            {
                reader.Close();
            }
            return result;
        }

        public bool IsExistRelatedEmailsWithParticipantCompany(Participant participant, bool isAll)
        {
            return IsExistRelatedEmailsWithParticipantCompany(participant, isAll, null);
        }

        public bool IsExistRelatedEmailsWithParticipantCompany(Participant participant, bool isAll, System.Collections.Generic.List<FilterCondition> conditions)
        {
            return IsExistRelatedEmailsWithParticipantCompany(participant.Emails, isAll, conditions);
        }


        /// <summary>
        /// Checks whether any email's domain column matches one of the participant's domains, with
        /// no emailType filter.
        /// </summary>
        public bool IsExistRelatedEmailsWithParticipantCompany(ParticipantEmailAddressCollection participantEmails, bool isAll, System.Collections.Generic.List<FilterCondition> conditions)
        {
            bool result;

            string participantEmailWhereIn = compareParticipantDomain(participantEmails);

            SQLiteDataReader reader = null;
            try
            {
                string sql = string.Empty;
                // Recent mode (isAll false) checks without the conditions, as the recent searches do.
                string conditionStr = MakeConditions(isAll ? conditions : null, false);
                // The domain list compared here is lowercased, so matches depend on the stored
                // domain values also being lowercase.
                sql = "Select 0 From email where domain in ({0})" + conditionStr + "Limit 1";
                sql = string.Format(sql, participantEmailWhereIn);
                reader = (SQLiteDataReader)_iELMDBOperator.GetDataReader(sql);
                result = reader.HasRows;
            }
            finally
            {
                reader.Close();
            }
            return result;
        }

        public bool IsExistAllRelatedEmails()
        {
            return IsExistAllRelatedEmails(null);
        }

        /// <summary>
        /// Checks whether the email table has any row at all that passes the conditions, with no
        /// participant filter.
        /// </summary>
        public bool IsExistAllRelatedEmails(System.Collections.Generic.List<FilterCondition> conditions)
        {
            bool result = false;
            SQLiteDataReader reader = null;
            try
            {
                // Uses needWhereOperator true because the query has no where clause of its own;
                // with null conditions, the SQL becomes "Select * From email Limit 1".
                string conditionStr = MakeConditions(conditions,true);
                string sql = "Select * From email" + conditionStr + "Limit 1";
                reader = (SQLiteDataReader)_iELMDBOperator.GetDataReader(sql);
                result = reader.HasRows;
            }
            finally
            {
                reader.Close();
            }
            return result;
        }
        #endregion


        #region SearchAllRelatedEmails SearchRelatedEmailsWithParticipant SearchRelatedEmailsWithParticipantCompany
        public RelatedEmailCollection SearchAllRelatedEmails()
        {
            return SearchAllRelatedEmails(null);
        }
        /// <summary>
        /// Loads every email that passes the conditions, with no row limit and no isComplated flag,
        /// since the result is never cut short here.
        /// </summary>
        public RelatedEmailCollection SearchAllRelatedEmails(System.Collections.Generic.List<FilterCondition> conditions)
        {
            string conditionStr = MakeConditions(conditions, true);
            string Sql = "Select " + RelatedEmailBusines.SqlRelatedEmailFildeString() + " From email" + conditionStr;
            RelatedEmailCollection relatedEmailCollection = getRelatedEmails(Sql);
            return relatedEmailCollection;
        }

        public RelatedEmailCollection SearchRelatedEmailsWithParticipant(Participant participant, bool isAll, out bool isComplated)
        {
            return SearchRelatedEmailsWithParticipant(participant, isAll, null, out isComplated);
        }

        public RelatedEmailCollection SearchRelatedEmailsWithParticipant(Participant participant,bool isAll,System.Collections.Generic.List<FilterCondition> conditions,out bool isComplated)
        {
            RelatedEmailCollection relatedEmailCollection = SearchRelatedEmailsWithParticipant(participant.Name, participant.Emails, isAll, conditions, out isComplated);
            return relatedEmailCollection;
        }

        /// <summary>
        /// Finds emails sent from one of the participant's exact addresses. With isAll true, it
        /// applies the conditions and returns every match. With isAll false, it ignores the
        /// conditions and takes the newest 41 rows, then trims them to 40 and uses isComplated to
        /// say whether any older ones were left out.
        /// </summary>
        public RelatedEmailCollection SearchRelatedEmailsWithParticipant(string name, ParticipantEmailAddressCollection participantEmails, bool isAll, System.Collections.Generic.List<FilterCondition> conditions, out bool isComplated)
        {
            string participantEmailWhereIn = compareParticipantEmail(participantEmails);
            RelatedEmailCollection relatedEmailCollection = new RelatedEmailCollection();
            string Sql = string.Empty;

            if (isAll)//所有
            {
                string conditionStr = MakeConditions(conditions, false);
                Sql = "Select " + RelatedEmailBusines.SqlRelatedEmailFildeString() + " From email where FromAddress in ({0})" + conditionStr;
            }
            else//最近
            {
                // "limit 0,41" means offset 0 and 41 rows; because of the descending order on
                // ReceivedDateTime, these are the most recent emails.
                Sql = "Select " + RelatedEmailBusines.SqlRelatedEmailFildeString() + " From email   where ( FromAddress in ({0})) order by ReceivedDateTime Desc limit 0," + (nMaxRecount + 1).ToString();
            }
            Sql = string.Format(Sql, participantEmailWhereIn);
            try
            {
                // When getRelatedEmails throws, the assignment does not happen, so the catch
                // returns the empty collection created above.
                relatedEmailCollection = getRelatedEmails(Sql);
            }
            catch (Exception err)
            {
                // The error is shown through Errors.Show instead of being rethrown. isComplated is
                // set to true so that callers do not ask for more after a failure.
                Errors.Show(err);
                isComplated = true;
                return relatedEmailCollection;
            }

            // Decides isComplated. In recent mode, 41 rows mean more exist: the last row is
            // dropped and the flag is false. 12 rows mean everything was fetched, so the flag is
            // true. In all mode, or when nothing was found, the flag is always true.
            if (relatedEmailCollection != null && relatedEmailCollection.Count > 0)
            {
                if (!isAll)
                {
                    if (relatedEmailCollection.Count >= nMaxRecount + 1)
                    {
                        // The last row is the oldest, because of the descending order, so dropping
                        // it keeps the 40 newest emails.
                        relatedEmailCollection.RemoveAt(relatedEmailCollection.Count - 1);
                        isComplated = false;
                    }
                    else
                    {
                        isComplated = true;
                    }
                }
                else
                {
                    isComplated = true;
                }
            }
            else
            {
                isComplated = true;
            }

            return relatedEmailCollection;
        }

        /// <summary>
        /// 查找收件邮件
        /// </summary>
        /// <param name="participant"></param>
        /// <param name="isAll"></param>
        /// <param name="isComplated"></param>
        /// <returns></returns>
        public RelatedEmailCollection SearchRelatedEmailsWithToParticipant(Participant participant, bool isAll, out bool isComplated)
        {
            return SearchRelatedEmailsWithToParticipant(participant, isAll, null, out isComplated);
        }

        public RelatedEmailCollection SearchRelatedEmailsWithToParticipant(Participant participant, bool isAll, System.Collections.Generic.List<FilterCondition> conditions, out bool isComplated)
        {
            RelatedEmailCollection relatedEmailCollection = SearchRelatedEmailsWithToParticipant(participant.Name, participant.Emails, isAll, conditions, out isComplated);
            return relatedEmailCollection;
        }

        /// <summary>
        /// Finds received emails (emailType 1) whose Recipient rows contain one of the
        /// participant's exact addresses. It follows the same all/recent split, 41-row fetch and
        /// isComplated rules as the sender search.
        /// </summary>
        public RelatedEmailCollection SearchRelatedEmailsWithToParticipant(string name,ParticipantEmailAddressCollection participantEmails, bool isAll,System.Collections.Generic.List<FilterCondition> conditions, out bool isComplated)
        {
            string Sql=string.Empty;
            string participantEmailWhereIn = compareParticipantEmail(participantEmails);
            RelatedEmailCollection relatedEmailCollection = new RelatedEmailCollection();

            if (isAll)//所有
            {
                string conditionStr = MakeConditions(conditions, false);
                Sql = "Select  " + RelatedEmailBusines.SqlRelatedEmailFildeString() + " From email where EmailID in (Select EmailID From Recipient WHERE EmailAddress in ({0})) And emailType =1 " + conditionStr;  //  And emailType =1表示该邮件为收件邮件
            }
            else//最近
            {
                //发送邮件给XX
                Sql = "Select  " + RelatedEmailBusines.SqlRelatedEmailFildeString() + " From email where EmailID in (Select EmailID From Recipient WHERE EmailAddress in ({0}))  And emailType =1  order by ReceivedDateTime Desc limit 0," + (nMaxRecount + 1).ToString() + "";  //  And emailType =1表示该邮件为收件邮件
            }
            // Fills {0} with the address list in whichever query text the branch chose, so both
            // branches share one formatting step.
            Sql = string.Format(Sql, participantEmailWhereIn);
            try
            {

                relatedEmailCollection = getRelatedEmails(Sql);
            }
            catch (Exception err)
            {
                Errors.Show(err);
                isComplated = true;
                return relatedEmailCollection;
            }

            if (relatedEmailCollection != null && relatedEmailCollection.Count > 0)
            {
                if (!isAll)
                {
                    if (relatedEmailCollection.Count >= nMaxRecount + 1)
                    {
                        relatedEmailCollection.RemoveAt(relatedEmailCollection.Count - 1);
                        isComplated = false;
                    }
                    else
                    {
                        isComplated = true;
                    }
                }
                else
                {
                    isComplated = true;
                }
            }
            else
            {
                isComplated = true;
            }

            return relatedEmailCollection;
        }


        /// <summary>
        /// 查找某联系人相关的邮件 from 联系人或他（她）的邮箱
        /// </summary>
        /// <param name="participant">联系人</param>
        /// <param name="isAll">查找全部联系人还是查找最近的几封联系人</param>
        /// <returns></returns>
        public RelatedEmailCollection SearchRelatedEmailsWithParticipantCompany(Participant participant,bool isAll, out bool isComplated)
        {
            return SearchRelatedEmailsWithParticipantCompany(participant, isAll, null, out isComplated);
        }

        public RelatedEmailCollection SearchRelatedEmailsWithParticipantCompany(Participant participant, bool isAll, System.Collections.Generic.List<FilterCondition> conditions, out bool isComplated)
        {
            RelatedEmailCollection relatedEmailCollection = SearchRelatedEmailsWithParticipantCompany(participant.Emails, isAll, conditions, out isComplated);
            return relatedEmailCollection;


        }

        /// <summary>
        /// Finds emails whose domain column matches one of the participant's domains, so it returns
        /// mail from anyone at the same organisation. It follows the same all/recent rules as the
        /// exact-address searches.
        /// </summary>
        public RelatedEmailCollection SearchRelatedEmailsWithParticipantCompany(ParticipantEmailAddressCollection participantEmails,bool isAll,System.Collections.Generic.List<FilterCondition> conditions,out bool isComplated)
        {
            string Sql;
            string participantEmailWhereIn = compareParticipantDomain(participantEmails);
            RelatedEmailCollection relatedEmailCollection = new RelatedEmailCollection();

            if (isAll)//所有
            {
                string conditionStr = MakeConditions(conditions, false);
                Sql = "Select " + RelatedEmailBusines.SqlRelatedEmailFildeString() + " From email  where domain in ({0})" + conditionStr;
            }
            else//最近
            {
                Sql = "Select " + RelatedEmailBusines.SqlRelatedEmailFildeString() + " From email  where domain in ({0})  order by ReceivedDateTime Desc limit 0," + (nMaxRecount + 1).ToString() + "";
            }
            // An empty domain list, for example when no address contains an '@', leaves the IN
            // list empty.
            Sql = string.Format(Sql, participantEmailWhereIn);
            try
            {
                relatedEmailCollection = getRelatedEmails(Sql);
            }
            catch (Exception err)
            {
                Errors.Show(err);
                isComplated = true;
                return relatedEmailCollection;
            }

            if (relatedEmailCollection != null && relatedEmailCollection.Count > 0)
            {
                if (!isAll)
                {
                    if (relatedEmailCollection.Count >= nMaxRecount + 1)
                    {
                        relatedEmailCollection.RemoveAt(relatedEmailCollection.Count - 1);
                        isComplated = false;
                    }
                    else
                    {
                        isComplated = true;
                    }
                }
                else
                {
                    isComplated = true;
                }
            }
            else
            {
                isComplated = true;
            }

            return relatedEmailCollection;
        }


        public RelatedEmailCollection SearchRelatedEmailsWithToParticipantCompany(Participant participant, bool isAll, out bool isComplated)
        {
            return SearchRelatedEmailsWithToParticipantCompany(participant, isAll, null, out isComplated);
        }

        public RelatedEmailCollection SearchRelatedEmailsWithToParticipantCompany(Participant participant, bool isAll, System.Collections.Generic.List<FilterCondition> conditions, out bool isComplated)
        {
            RelatedEmailCollection relatedEmailCollection = SearchRelatedEmailsWithToParticipantCompany(participant.Emails, isAll, conditions, out isComplated);
            return relatedEmailCollection;
        }


        /// <summary>
        /// Finds received emails (emailType 1) whose Recipient rows carry one of the participant's
        /// domains. In recent mode, it keeps the newest 40 and sets isComplated to false when a
        /// 41st existed.
        /// </summary>
        public RelatedEmailCollection SearchRelatedEmailsWithToParticipantCompany(ParticipantEmailAddressCollection participantEmails, bool isAll, System.Collections.Generic.List<FilterCondition> conditions, out bool isComplated)
        {
            string Sql;
            string participantEmailWhereIn = compareParticipantDomain(participantEmails);
            RelatedEmailCollection relatedEmailCollection = new RelatedEmailCollection();

            if (isAll)//所有
            {
                string conditionStr = MakeConditions(conditions, false);
                Sql = "Select " + RelatedEmailBusines.SqlRelatedEmailFildeString() + " From email where EmailID in (Select EmailID From Recipient WHERE Domain in ({0}))  And emailType =1 " + conditionStr;
            }
            else//最近
            {
                Sql = "Select  " + RelatedEmailBusines.SqlRelatedEmailFildeString() + " From email  where EmailID in (Select EmailID From Recipient WHERE Domain in ({0}))  And emailType =1  order by ReceivedDateTime Desc limit 0," + (nMaxRecount + 1).ToString() + "";  //  And emailType =1表示该邮件为收件邮件
            }
            // The same format step serves both branches. The conditions were only joined into the
            // all-mode text, so the recent query stays unfiltered.
            Sql = string.Format(Sql, participantEmailWhereIn);
            try
            {
                relatedEmailCollection = getRelatedEmails(Sql);
            }
            catch (Exception err)
            {
                Errors.Show(err);
                isComplated = true;
                return relatedEmailCollection;
            }

            if (relatedEmailCollection != null && relatedEmailCollection.Count > 0)
            {
                if (!isAll)
                {
                    if (relatedEmailCollection.Count >= nMaxRecount + 1)
                    {
                        relatedEmailCollection.RemoveAt(relatedEmailCollection.Count - 1);
                        isComplated = false;
                    }
                    else
                    {
                        isComplated = true;
                    }
                }
                else
                {
                    isComplated = true;
                }
            }
            else
            {
                isComplated = true;
            }

            return relatedEmailCollection;
        }



        #endregion

        #region private

        private string compareParticipantEmail(ParticipantEmailAddressCollection participantEmails)
        {
            string participantEmailWhereIn = string.Empty;
            if (participantEmails != null)
            {
                foreach (ParticipantEmailAddress participantEmail in participantEmails)
                {
                    if (string.IsNullOrEmpty(participantEmail.Address))
                    {
                        continue;
                    }
                    if (string.IsNullOrEmpty(participantEmail.Address.Trim()))
                    {
                        continue;
                    }
                    // Removing single quotes keeps each address from ending its own quoted literal
                    // early.
                    participantEmailWhereIn = participantEmailWhereIn + "'" + participantEmail.Address.Replace("'",string.Empty).Trim().ToLower() + "',";
                }

                // 去除所有索引条件末尾的，
                if (!string.IsNullOrEmpty(participantEmailWhereIn))
                {
                    // Every entry is appended with a trailing comma, so the last character is
                    // always a comma and is cut off here.
                    participantEmailWhereIn = participantEmailWhereIn.Remove(participantEmailWhereIn.Length - 1);
                }
            }
            
            return participantEmailWhereIn; 
            
        }

        private string compareParticipantDomain(ParticipantEmailAddressCollection participantEmails)
        {
            string participantEmailWhereIn = string.Empty;
            if (participantEmails != null)
            {
                foreach (ParticipantEmailAddress participantEmail in participantEmails)
                {
                    if (!string.IsNullOrEmpty(participantEmail.Address))
                    {
                        // Quotes are removed and the address trimmed before splitting, so the
                        // domain part cannot carry a quote or outer spaces into the literal.
                        string[] receiverUrlDoaminUnSplited = participantEmail.Address.Replace("'", string.Empty).Trim().Split('@');
                        if (receiverUrlDoaminUnSplited.Length == 2)
                        {
                            if (string.IsNullOrEmpty(receiverUrlDoaminUnSplited[1].Trim())) continue;
                            // The duplicate test is a substring check on the list built so far, so
                            // a domain is skipped whenever its text already appears there; for
                            // example, x.com is skipped after mail.x.com.
                            if (participantEmailWhereIn.Contains(receiverUrlDoaminUnSplited[1].ToLower().Trim())) continue;
                            participantEmailWhereIn = participantEmailWhereIn + "'" + receiverUrlDoaminUnSplited[1].ToLower().Trim() + "',";
                        }
                    }
                }

                // 去除所有索引条件末尾的，
                if (!string.IsNullOrEmpty(participantEmailWhereIn))
                {
                    // Every entry ends with a comma, so the last character is dropped to leave a
                    // valid list.
                    participantEmailWhereIn = participantEmailWhereIn.Remove(participantEmailWhereIn.Length - 1);
                }
            }

            return participantEmailWhereIn;

        }

        #endregion


        /// <summary>
        /// Runs the query through GetDataTable and converts each row with RelatedEmailBusines. It
        /// returns an empty collection rather than null when the table is null or has no rows.
        /// </summary>
        private RelatedEmailCollection getRelatedEmails(string sql)
        {
            RelatedEmailCollection relatedEmailCollection = new RelatedEmailCollection();

            DataTable dt = _iELMDBOperator.GetDataTable(sql);
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    RelatedEmail re = _relatedEmailBusines.TransformDataRowToRelatedEmail(dr);
                    // Rows whose converted EmailID is not positive are left out, so the collection
                    // can hold fewer items than the query returned.
                    if (re.EmailID > 0)
                    {
                        relatedEmailCollection.Add(re);
                    }
                }
            }
            return relatedEmailCollection;
        }
    }
    
}
