/*
 * Builds SQLite queries that pick emails for a sender or recipient address, a domain, a queue of
 * top-scored contacts, or a custom queue's members. Each query is limited to a start timestamp,
 * and some variants also filter on an unread or replied flag. Every public method assembles the
 * SQL text and any @-parameters, then hands them to one of the two getRelatedEmails overloads.
 * Those overloads run the query on the shared database operator and map each row through the
 * related-email helper. The constructor creates that helper from the same operator, so both work
 * on one database.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Runtime.InteropServices;
using GarneVo.DataOperator;
using GarneVo.DataSource;
using GarneVo.Utils;

namespace GarneVo.Business
{
    /// <summary>
    /// Priority Queue (power queue) is a special custom queue
    /// </summary>
    public class PriorityQueueBusines
    {
        /// <summary>
        /// Operator for the database holding the Email, Recipient, ContactEmail and
        /// CustomQueueMember tables; every query in this class runs through it.
        /// </summary>
        private IDataBaseOperator _iELMDBOperator;

        private RelatedEmailBusines _relatedEmailBusines;
        /// <summary>
        /// Exposes the helper that turns result rows into RelatedEmail objects; assigning a new one
        /// changes how every later query here maps its rows.
        /// </summary>
        public RelatedEmailBusines EmailBusines
        {
            get { return _relatedEmailBusines; }
            set { _relatedEmailBusines = value; }
        }

        /// <summary>
        /// The first operator is kept for the queries in this class and is also passed to the
        /// helper; the second operator goes only to the helper.
        /// </summary>
        public PriorityQueueBusines(IDataBaseOperator iELMDBOperator, IDataBaseOperator iContentDBOperator)
        {
            this._iELMDBOperator = iELMDBOperator;
            this._relatedEmailBusines = new RelatedEmailBusines(this._iELMDBOperator, iContentDBOperator);
        }

        #region Only For Email
        /// <summary>
        /// Selects mail sent from the address and received since startDate, united with EmailType 1
        /// mail that lists the address as a recipient and was sent since startDate. UNION drops
        /// rows that come out identical from both branches, so an email matched by both is returned
        /// once.
        /// </summary>
        public RelatedEmailCollection GetRelatedEmailsWithEmailAddress(string emailAddress, long startDate)
        {
            // Both SELECT branches use the same column list from the helper, which UNION needs
            // because the branches must return matching column counts.
            string sql = "SELECT " + RelatedEmailBusines.SqlRelatedEmailFildeString() + " FROM Email WHERE FromAddress = @EmailAddress"
                        + " AND ReceivedDateTime >= " + startDate
                        + " UNION "
                        + " SELECT " + RelatedEmailBusines.SqlRelatedEmailFildeString() + " FROM Email WHERE  EmailID IN "
                        + " ( SELECT EmailID FROM Recipient WHERE EmailAddress =  @EmailAddress)"
                        + " AND SentDateTime >= " + startDate + " And EmailType = 1 ";
            // The address is bound by name as a parameter; a null address becomes an empty string,
            // so the query still runs and matches only rows whose address is empty.
            DbParameter[] sqlParas ={
                              SqlLiteDataOperator.MakeSQLiteParameter("@EmailAddress",DbType.String,emailAddress ?? string.Empty)
                };

            return getRelatedEmails(sql, sqlParas);
        }

        /// <summary>
        /// Same two-branch selection as the overload above, with both branches also requiring
        /// isUnRead to equal the given value, which is written into the SQL text as a number.
        /// </summary>
        public RelatedEmailCollection GetRelatedEmailsWithEmailAddress(string emailAddress, int isUnRead, long startDate)
        {
            string sql = "SELECT " + RelatedEmailBusines.SqlRelatedEmailFildeString() + " FROM Email WHERE FromAddress = @EmailAddress"
                        + " AND ReceivedDateTime >= " + startDate
                        + "  AND isUnRead = " + isUnRead.ToString()
                        + " UNION "
                        + " SELECT " + RelatedEmailBusines.SqlRelatedEmailFildeString() + " FROM Email WHERE EmailID IN "
                        + " ( SELECT EmailID FROM Recipient WHERE EmailAddress =  @EmailAddress) AND SentDateTime >= " + startDate
                        + " And EmailType = 1 AND isUnRead = " + isUnRead.ToString();
            DbParameter[] sqlParas ={
                              SqlLiteDataOperator.MakeSQLiteParameter("@EmailAddress",DbType.String,emailAddress ?? string.Empty)
                };

            return getRelatedEmails(sql, sqlParas);
        }

        /// <summary>
        /// Only the inbound branch is used here: mail from the address with EmailType 0, received
        /// since startDate, whose isReplied column equals the given value. Recipient matches are
        /// not included.
        /// </summary>
        public RelatedEmailCollection GetRelatedEmailsWithEmailAddressReplied(string emailAddress, int isReplied, long startDate)
        {
            string sql = "SELECT " + RelatedEmailBusines.SqlRelatedEmailFildeString() + " FROM Email WHERE FromAddress = @EmailAddress"
                        + " AND ReceivedDateTime >= " + startDate
                        + "  AND isReplied = " + isReplied.ToString()
                        + " AND EmailType = 0 ";
            DbParameter[] sqlParas ={
                              SqlLiteDataOperator.MakeSQLiteParameter("@EmailAddress",DbType.String,emailAddress ?? string.Empty)
                };

            return getRelatedEmails(sql, sqlParas);
        }

        /// <summary>
        /// Domain counterpart of the address query: it matches the Email row's own Domain for
        /// received mail and the Recipient table's Domain for EmailType 1 mail sent since
        /// startDate.
        /// </summary>
        public RelatedEmailCollection GetRelatedEmailsWithDomain(string domain, long startDate)
        {
            string sql = "SELECT " + RelatedEmailBusines.SqlRelatedEmailFildeString() +" FROM Email WHERE Domain = @Domain"
                        + " AND ReceivedDateTime >= " + startDate
                        + "  UNION "
                        + " SELECT " + RelatedEmailBusines.SqlRelatedEmailFildeString() + " FROM Email WHERE EmailID IN "
                        + " (SELECT EmailID FROM Recipient WHERE Domain  =  @Domain) "
                        + " AND SentDateTime >= " + startDate + " And EmailType = 1 ";
            DbParameter[] sqlParas ={
                              SqlLiteDataOperator.MakeSQLiteParameter("@Domain",DbType.String,domain ?? string.Empty)
                };

            return getRelatedEmails(sql, sqlParas);
        }

        /// <summary>
        /// Adds the same isUnRead filter to both branches of the domain query, so a domain match
        /// with the other flag value is excluded from either side.
        /// </summary>
        public RelatedEmailCollection GetRelatedEmailsWithDomain(string domain, int isUnRead, long startDate)
        {
            string sql = "SELECT " + RelatedEmailBusines.SqlRelatedEmailFildeString() + " FROM Email WHERE Domain = @Domain"
                        + " AND ReceivedDateTime >= " + startDate
                        + " AND isUnRead = " + isUnRead.ToString()
                        + " UNION "
                        + " SELECT " + RelatedEmailBusines.SqlRelatedEmailFildeString() + " FROM Email WHERE EmailID IN "
                        + " (SELECT EmailID FROM Recipient WHERE Domain =  @Domain) "
                        + "  AND SentDateTime >= " + startDate + " And EmailType = 1  AND isUnRead = " + isUnRead.ToString() + " ";
            DbParameter[] sqlParas ={
                              SqlLiteDataOperator.MakeSQLiteParameter("@Domain",DbType.String,domain ?? string.Empty)
                };

            return getRelatedEmails(sql, sqlParas);
        }

        /// <summary>
        /// Domain match on received EmailType 0 mail with the given isReplied value; recipient
        /// domains are not searched.
        /// </summary>
        public RelatedEmailCollection GetRelatedEmailsWithDomainReplied(string domain, int isReplied, long startDate)
        {
            string sql = "SELECT " + RelatedEmailBusines.SqlRelatedEmailFildeString() + " FROM Email WHERE Domain = @Domain"
                        + " AND ReceivedDateTime >= " + startDate
                        + "  AND isReplied = " + isReplied.ToString()
                        + " AND EmailType = 0  ";
            DbParameter[] sqlParas ={
                              SqlLiteDataOperator.MakeSQLiteParameter("@Domain",DbType.String,domain ?? string.Empty)
                };

            return getRelatedEmails(sql, sqlParas);
        }

        /// <summary>
        /// Selects mail exchanged with the ten highest-scored ContactEmail addresses, leaving out
        /// the addresses listed as account keys. It returns received mail from them since startDate
        /// plus EmailType 1 mail sent to them since startDate.
        /// </summary>
        public RelatedEmailCollection GetRelatedEmailsWithPowerQueue(long startDate)
        {
            string addrs = string.Empty;
            List<DbParameter> sqlParas = new List<DbParameter>();
            // One placeholder is generated per account key, numbered by the list size before the
            // add. For example, two accounts give "@Account0,@Account1," and the bound values line
            // up with those names.
            foreach (var item in ProjectUtils.OEAccounts.Keys)
            {
                string paraName = "@Account" + sqlParas.Count.ToString();
                addrs = addrs + paraName + ",";
                sqlParas.Add(SqlLiteDataOperator.MakeSQLiteParameter(paraName, DbType.String, item));
            }
            // Drops the trailing comma; with no accounts the placeholder list stays empty.
            if (!string.IsNullOrEmpty(addrs))
            {
                addrs = addrs.Remove(addrs.Length - 1);
            }
            // In SQLite, LIMIT 0, 10 means offset 0 and at most 10 rows, so after sorting by Score
            // descending each subquery yields the top ten contacts. The same placeholder list
            // appears in both subqueries, which works because the parameters are bound by name.
            string sql = "SELECT " + RelatedEmailBusines.SqlRelatedEmailFildeString() +
                         " FROM Email WHERE FromAddress IN (SELECT email FROM ContactEmail where email not in(" + addrs + ")  ORDER BY Score DESC Limit 0, 10) AND ReceivedDateTime >= " + startDate +
                         " UNION " +
                         "SELECT " + RelatedEmailBusines.SqlRelatedEmailFildeString() +
                         " FROM Email WHERE  EmailID IN " +
                         " (SELECT EmailID FROM Recipient WHERE EmailAddress IN " +
                         " (SELECT email FROM ContactEmail  Where email not in(" + addrs + ")  ORDER BY Score DESC Limit 0, 10) ) " +
                         " AND SentDateTime >= " + startDate + "  And EmailType = 1 ";
            return getRelatedEmails(sql, sqlParas.ToArray());
        }

        /// <summary>
        /// Same top-ten contact selection, with both branches restricted to the given isUnRead
        /// value.
        /// </summary>
        public RelatedEmailCollection GetRelatedEmailsWithPowerQueue(int isUnRead, long startDate)
        {
            string addrs = string.Empty;
            List<DbParameter> sqlParas = new List<DbParameter>();
            foreach (var item in ProjectUtils.OEAccounts.Keys)
            {
                // Placeholders are built exactly as in the overload above; the three copies must
                // stay in step if the naming changes.
                string paraName = "@Account" + sqlParas.Count.ToString();
                addrs = addrs + paraName + ",";
                sqlParas.Add(SqlLiteDataOperator.MakeSQLiteParameter(paraName, DbType.String, item));
            }
            if (!string.IsNullOrEmpty(addrs))
            {
                addrs = addrs.Remove(addrs.Length - 1);
            }
            string sql = "SELECT " + RelatedEmailBusines.SqlRelatedEmailFildeString() +
                " FROM Email WHERE FromAddress IN (SELECT email FROM ContactEmail where email not in(" + addrs + ")  ORDER BY Score DESC Limit 0, 10) AND ReceivedDateTime >= " + startDate +
                " AND isUnRead = " + isUnRead.ToString() +
                " UNION " +
                "SELECT " + RelatedEmailBusines.SqlRelatedEmailFildeString() +
                " FROM Email WHERE  EmailID IN " +
                " (SELECT EmailID FROM Recipient WHERE EmailAddress IN " +
                " (SELECT email FROM ContactEmail  Where email not in(" + addrs + ")  ORDER BY Score DESC Limit 0, 10) ) " +
                " AND SentDateTime >= " + startDate + " AND isUnRead = " + isUnRead.ToString() + "  And EmailType = 1 ";
            return getRelatedEmails(sql, sqlParas.ToArray());
        }

        /// <summary>
        /// Received EmailType 0 mail from the top-ten contacts with the given isReplied value; sent
        /// mail is not included.
        /// </summary>
        public RelatedEmailCollection GetRelatedEmailsWithPowerQueueReplied(int isReplied, long startDate)
        {
            string addrs = string.Empty;
            List<DbParameter> sqlParas = new List<DbParameter>();
            foreach (var item in ProjectUtils.OEAccounts.Keys)
            {
                string paraName = "@Account" + sqlParas.Count.ToString();
                addrs = addrs + paraName + ",";
                sqlParas.Add(SqlLiteDataOperator.MakeSQLiteParameter(paraName, DbType.String, item));
            }
            if (!string.IsNullOrEmpty(addrs))
            {
                addrs = addrs.Remove(addrs.Length - 1);
            }
            string sql = "SELECT " + RelatedEmailBusines.SqlRelatedEmailFildeString() +
                " FROM Email WHERE FromAddress IN (SELECT email FROM ContactEmail where email not in(" + addrs + ")  ORDER BY Score DESC Limit 0, 10) AND ReceivedDateTime >= " + startDate +
                "  AND isReplied = " + isReplied.ToString() +
                " AND EmailType = 0 ";
            return getRelatedEmails(sql, sqlParas.ToArray());
        }

        /// <summary>
        /// Selects mail tied to a custom queue's members, where each MemberText is compared both as
        /// an address and as a domain. It returns received mail whose sender address or sender
        /// domain is a member, plus EmailType 1 mail sent since startDate whose recipient address
        /// or recipient domain is a member.
        /// </summary>
        public RelatedEmailCollection GetRelatedEmailsWithQueueID(int queueID, long startDate)
        {
            // queueID and startDate are numbers written straight into the text, so this query
            // carries no parameters and uses the overload without them.
            string sql = "SELECT " + RelatedEmailBusines.SqlRelatedEmailFildeString() +
                         " FROM Email WHERE  " +
                         "FromAddress IN (SELECT MemberText FROM CustomQueueMember  WHERE QueueID =  " + queueID.ToString() + " ) " +
                         "AND ReceivedDateTime >= " + startDate +
                         " UNION " +
                         " SELECT " + RelatedEmailBusines.SqlRelatedEmailFildeString() +
                         " FROM Email WHERE Domain IN " +
                         "(SELECT MemberText FROM CustomQueueMember CustomQueueMember_1 WHERE QueueID =  " + queueID.ToString() + " ) " +
                         "AND ReceivedDateTime >= " + startDate +
                         " UNION " +
                         "SELECT " + RelatedEmailBusines.SqlRelatedEmailFildeString() +
                         " FROM Email WHERE " +
                         "EmailID IN ( SELECT EmailID FROM  Recipient WHERE EmailAddress IN " +
                         "(Select MemberText FROM CustomQueueMember CustomQueueMember_2  WHERE QueueID = " + queueID.ToString() + " ) " +
                         "UNION Select EmailID From Recipient Where Domain In (Select MemberText FROM CustomQueueMember CustomQueueMember_2  WHERE QueueID = " + queueID.ToString() + " ) ) " +
                         "AND SentDateTime >= " + startDate.ToString() + " AND  EmailType =1";

            // The inner UNION merges recipient matches by address and by domain into one EmailID
            // set before the outer filter on sent date and EmailType.
            return getRelatedEmails(sql);
        }

        /// <summary>
        /// Custom-queue selection with the given isUnRead value applied to all three branches.
        /// </summary>
        public RelatedEmailCollection GetRelatedEmailsWithQueueID(int queueID, long startDate, int isUnRead)
        {
            string sql = "SELECT " + RelatedEmailBusines.SqlRelatedEmailFildeString() +
                         " FROM Email WHERE  " +
                         "FromAddress IN (SELECT MemberText FROM CustomQueueMember  WHERE QueueID =  " + queueID.ToString() + " ) " +
                         "AND ReceivedDateTime >= " + startDate +
                         "  AND isUnRead = " + isUnRead.ToString() +
                         " UNION " +
                         " SELECT " + RelatedEmailBusines.SqlRelatedEmailFildeString() +
                         " FROM Email WHERE Domain IN " +
                         "(SELECT MemberText FROM CustomQueueMember CustomQueueMember_1 WHERE QueueID =  " + queueID.ToString() + " ) " +
                         "AND ReceivedDateTime >= " + startDate +
                         "  AND isUnRead = " + isUnRead.ToString() +
                         " UNION " +
                         "SELECT " + RelatedEmailBusines.SqlRelatedEmailFildeString() +
                         " FROM Email WHERE " +
                         "EmailID IN ( SELECT EmailID FROM  Recipient WHERE EmailAddress IN " +
                         "(Select MemberText FROM CustomQueueMember CustomQueueMember_2  WHERE QueueID = " + queueID.ToString() + " ) " +
                         "UNION Select EmailID From Recipient Where Domain In (Select MemberText FROM CustomQueueMember CustomQueueMember_2  WHERE QueueID = " + queueID.ToString() + " ) ) " +
                         "AND SentDateTime >= " + startDate.ToString() + " AND  EmailType =1  AND isUnRead = " + isUnRead.ToString() + " ";

            return getRelatedEmails(sql);
        }

        /// <summary>
        /// Received EmailType 0 mail from member addresses or member domains with the given
        /// isReplied value; the recipient branch is left out.
        /// </summary>
        public RelatedEmailCollection GetRelatedEmailsWithQueueIDReplied(int queueID, long startDate, int isReplied)
        {
            string sql = "SELECT " + RelatedEmailBusines.SqlRelatedEmailFildeString() +
                         " FROM Email WHERE  " +
                         "FromAddress IN (SELECT MemberText FROM CustomQueueMember  WHERE QueueID =  " + queueID.ToString() + " ) " +
                         "AND ReceivedDateTime >= " + startDate +
                         "  AND isReplied = " + isReplied.ToString() +
                         " AND EmailType = 0 " +
                         " UNION " +
                         " SELECT " + RelatedEmailBusines.SqlRelatedEmailFildeString() +
                         " FROM Email WHERE Domain IN " +
                         "(SELECT MemberText FROM CustomQueueMember CustomQueueMember_1 WHERE QueueID =  " + queueID.ToString() + " ) " +
                         "AND ReceivedDateTime >= " + startDate +
                         "  AND isReplied = " + isReplied.ToString() +
                         " AND EmailType = 0 ";

            return getRelatedEmails(sql);
        }
        #endregion

        /// <summary>
        /// Runs the parameterised query and converts each row with the helper. A null or empty
        /// table yields an empty collection rather than null, so callers can iterate the result
        /// directly.
        /// </summary>
        private RelatedEmailCollection getRelatedEmails(string sql, DbParameter[] sqlParas)
        {
            RelatedEmailCollection relatedEmails = new RelatedEmailCollection();
            DataTable dt = this._iELMDBOperator.GetDataTable(sql, sqlParas);
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    RelatedEmail relatedEmail = this._relatedEmailBusines.TransformDataRowToRelatedEmail(row);
                    // Only emails with a positive id are added; a row mapped to EmailID 0 or below
                    // is skipped.
                    if (relatedEmail.EmailID > 0)
                    {
                        relatedEmails.Add(relatedEmail);
                    }
                }
            }
            return relatedEmails;
        }

        /// <summary>
        /// Parameterless twin of the overload above, used by the custom-queue queries whose SQL
        /// carries its values inline; the filtering and empty-result rules are the same.
        /// </summary>
        private RelatedEmailCollection getRelatedEmails(string sql)
        {
            RelatedEmailCollection relatedEmails = new RelatedEmailCollection();
            DataTable dt = this._iELMDBOperator.GetDataTable(sql);
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    RelatedEmail relatedEmail = this._relatedEmailBusines.TransformDataRowToRelatedEmail(row);
                    if (relatedEmail.EmailID > 0)
                    {
                        relatedEmails.Add(relatedEmail);
                    }
                }
            }
            return relatedEmails;
        }
    }
}
