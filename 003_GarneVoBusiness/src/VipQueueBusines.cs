/*
 * Finds emails from "VIP" senders in two database round trips. The first batch reads member texts:
 * the ten highest-scored contact addresses that are not one of the configured OE accounts, plus
 * every distinct custom queue member. Those texts are then matched against both the sender address
 * and the domain of Email rows received on or after a start date. Each row is turned into a
 * RelatedEmail by the shared RelatedEmailBusines instance. The constructor must run first, because
 * it sets the data operator, the logger and that helper that every query method depends on.
 */
using System;
using System.Collections.Generic;
using GarneVo.Utils;
using System.Data;
using System.Data.Common;
using GarneVo.DataOperator;
using GarneVo.DataSource;
using System.Reflection;
using log4net;
namespace GarneVo.Business
{
    public class VipQueueBusines
    {
        /// <summary>
        /// Static, so every instance shares one logger, and each constructor call reassigns it with
        /// the executing assembly's name.
        /// </summary>
        private static ILog _log = null;
        private IDataBaseOperator _iELMDBOperator;
        private RelatedEmailBusines _relatedEmailBusines;

        public RelatedEmailBusines EmailBusines
        {
            get { return _relatedEmailBusines; }
            set { _relatedEmailBusines = value; }
        }
        public VipQueueBusines(IDataBaseOperator iELMDBOperator, IDataBaseOperator iContentDBOperator)
        {
            _iELMDBOperator = iELMDBOperator;
            _log =
                LogManager.GetLogger(Assembly.GetExecutingAssembly().GetName().Name);
            // The helper gets the same ELM operator used for queries here, plus the content
            // operator, which this class does not keep itself.
            _relatedEmailBusines = new RelatedEmailBusines(_iELMDBOperator, iContentDBOperator);
        }

        /// <summary>
        /// Get the emails from VIP,unreaded.
        /// </summary>
        /// <param name="isUnRead"></param>
        /// <param name="startDate"></param>
        /// <returns></returns>
        public RelatedEmailCollection GetRelatedEmailsFromVip(int isUnRead, long startDate)
        {
            RelatedEmailCollection relatedEmails = new RelatedEmailCollection();
            string strOeMail = string.Empty;
            foreach (string each in ProjectUtils.OEAccounts.Keys)
            {
                strOeMail += "'" + each.Replace("'", "''") + "',";
            }
            if (!string.IsNullOrEmpty(strOeMail))
                strOeMail = strOeMail.Remove(strOeMail.Length - 1);
            // Two statements in one batch yield a DataSet with two tables; both expose a column
            // named MemberText, so the loop below can read either table the same way. "Limit 0,10"
            // keeps the first ten rows by descending score.
            string strSql =
            "SELECT Email as MemberText FROM ContactEmail as PowerMemberText  " +
            "Where email not in(" + strOeMail + ")  " +
                "ORDER BY score desc Limit 0,10;" +
            "select Distinct MemberText  from customQueueMember as CustomMemberText";
            try
            {
                DataSet dsMembers = new DataSet();
                // The DataSet created on the previous line is replaced by the one the operator
                // returns.
                dsMembers = _iELMDBOperator.GetDataSet(strSql);
                string strMembertexts = string.Empty;
                foreach (DataTable dt in dsMembers.Tables)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        string memberText = dr["MemberText"].ToString();
                        if (!string.IsNullOrEmpty(memberText))
                        {
                            // Values found in both tables are added twice here; an IN list gives
                            // the same result with duplicates.
                            strMembertexts += "'" + memberText.Replace("'", "''") + "'" + ",";
                        }
                    }
                }
                // With no member texts, the email query is skipped and the empty collection is
                // returned.
                if (!string.IsNullOrEmpty(strMembertexts))
                {
                    strMembertexts = strMembertexts.Remove(strMembertexts.Length - 1);//Delete the last character
                    // The UNION matches a member text either as a full sender address or as a
                    // domain value, so both forms work as VIP entries, and rows matching both ways
                    // collapse to one. startDate and isUnRead are inserted as plain numbers.
                    strSql =
                        "SELECT  " + RelatedEmailBusines.SqlRelatedEmailFildeString() + " FROM Email where FromAddress in  ("
                        + strMembertexts + ")" +
                        " AND ReceivedDateTime >= " + startDate + "  AND isUnRead = " + isUnRead.ToString() +
                        " And EmailType =0 "
                        + "Union SELECT " + RelatedEmailBusines.SqlRelatedEmailFildeString() + " FROM Email where domain in  ("
                        + strMembertexts + ")" + " AND ReceivedDateTime >= " + startDate + "  AND isUnRead = " + isUnRead.ToString() +
                        " And EmailType =0";
                    relatedEmails = getRelatedEmails(strSql);
                }
            }
            catch (Exception ex)
            {
                // Any failure in either query is passed to Errors.Show rather than thrown, and the
                // caller gets whatever collection existed at that point, usually empty.
                Errors.Show(ex);
            }
            return relatedEmails;
        }


        /// <summary>
        /// Get the emails from VIP,unreaded,because async need the member text.
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="memberTexts"></param>
        /// <returns></returns>
        public RelatedEmailCollection GetRelatedEmailsFromVip(long startDate, out List<string> memberTexts)
        {
            // Same lookup as the overload above, but without a read-state filter, and it also
            // returns the member texts it found.
            RelatedEmailCollection relatedEmails = new RelatedEmailCollection();
            string strOeMail = string.Empty;
            foreach (string each in ProjectUtils.OEAccounts.Keys)
            {
                strOeMail += "'" + each.Replace("'", "''") + "',";
            }
            if (!string.IsNullOrEmpty(strOeMail))
                strOeMail = strOeMail.Remove(strOeMail.Length - 1);
            string strSql =
            "SELECT Email as MemberText FROM ContactEmail as PowerMemberText  " + 
            "Where email not in(" + strOeMail + ")  " +
                "ORDER BY score desc Limit 0,10;" +
            "select Distinct MemberText  from customQueueMember as CustomMemberText";
            // Assigned before the try so the out parameter is always set, even when the query
            // throws; callers get an empty list on failure.
            memberTexts = new List<string>();
            try
            {
                DataSet dsMembers = new DataSet();
                _log.Info("begin GetRelatedEmailsFromVip GetDataSet()");
                dsMembers = _iELMDBOperator.GetDataSet(strSql);
                _log.Info("end GetRelatedEmailsFromVip GetDataSet()");
                string strMembertexts = string.Empty;
                foreach (DataTable dt in dsMembers.Tables)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        string memberText = dr["MemberText"].ToString();

                        if (!string.IsNullOrEmpty(memberText))
                        {
                            if(!memberTexts.Contains(memberText.Trim().ToLower()))
                            {
                                memberTexts.Add(memberText.Trim().ToLower());
                            }
                            strMembertexts += "'" + memberText.Replace("'", "''") + "'" + ",";
                        }
                    }
                }

                _log.Info("create strMembertexts");
                if (!string.IsNullOrEmpty(strMembertexts))
                {
                    strMembertexts = strMembertexts.Remove(strMembertexts.Length - 1);//Delete the last character
                    // Same union of sender-address and domain matches as the unread variant,
                    // limited only by date and EmailType 0.
                    strSql =
                        "SELECT  " + RelatedEmailBusines.SqlRelatedEmailFildeString() + " FROM Email where FromAddress in  ("
                        + strMembertexts + ")" +
                        " AND ReceivedDateTime >= " + startDate + " And EmailType =0 "
                        + "Union SELECT  " + RelatedEmailBusines.SqlRelatedEmailFildeString() + " FROM Email where domain in  ("
                        + strMembertexts + ")" + " AND ReceivedDateTime >= " + startDate +
                        " And EmailType =0";
                    // Logs the complete generated SQL, including every member text, at Info level.
                    _log.Info(strSql);
                    _log.Info("begin GetRelatedEmailsFromVip getRelatedEmails()");
                    relatedEmails = getRelatedEmails(strSql);
                    _log.Info("end GetRelatedEmailsFromVip getRelatedEmails()");
                }
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
            return relatedEmails;
        }

        /// <summary>
        /// Get the emails from VIP,replied.
        /// </summary>
        /// <param name="isReplied">1:replied;0:unreplied</param>
        /// <param name="startDate"></param>
        /// <returns></returns>
        public RelatedEmailCollection GetRelatedEmailsFromVipReplied(int isReplied, long startDate)
        {
            RelatedEmailCollection relatedEmails = new RelatedEmailCollection();
            string strOeMail = string.Empty;
            foreach (string each in ProjectUtils.OEAccounts.Keys)
            {
                strOeMail += "'" + each.Replace("'", "''") + "',";
            }
            if (!string.IsNullOrEmpty(strOeMail))
                strOeMail = strOeMail.Remove(strOeMail.Length - 1);
            // Member list and quoting are the same as in the unread lookups; only the email filter
            // below differs.
            string strSql =
            "SELECT Email as MemberText FROM ContactEmail as PowerMemberText  " +
                "Where email not in(" + strOeMail + ")  " +
                "ORDER BY score desc Limit 0,10;" +
            "select Distinct MemberText  from customQueueMember as CustomMemberText";
            try
            {
                DataSet dsMembers = new DataSet();
                dsMembers = _iELMDBOperator.GetDataSet(strSql);
                string strMembertexts = string.Empty;
                foreach (DataTable dt in dsMembers.Tables)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        string memberText = dr["MemberText"].ToString();
                        if (!string.IsNullOrEmpty(memberText))
                        {
                            strMembertexts += "'" + memberText.Replace("'", "''") + "'" + ",";
                        }
                    }
                }

                if (!string.IsNullOrEmpty(strMembertexts))
                {
                    strMembertexts = strMembertexts.Remove(strMembertexts.Length - 1);//Delete the last character
                    // Filters on isReplied instead of isUnRead; the rest of the union matches the
                    // other lookups.
                    strSql =
                        "SELECT  " + RelatedEmailBusines.SqlRelatedEmailFildeString() + " FROM Email Where FromAddress in  ("
                        + strMembertexts + ")" +
                        " AND ReceivedDateTime >= " + startDate + "  AND isReplied = " + isReplied.ToString() +
                        " And EmailType=0 "
                        + "Union SELECT  " + RelatedEmailBusines.SqlRelatedEmailFildeString() + " FROM Email Where domain in  ("
                        + strMembertexts + ")" + " AND ReceivedDateTime >= " + startDate + "  AND isReplied = " + isReplied.ToString() +
                        " And EmailType=0";
                    relatedEmails = getRelatedEmails(strSql);
                }
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
            return relatedEmails;
        }

        /// <summary>
        /// Parameterised form of the row-to-email conversion: the parameters go with the SQL to
        /// GetDataTable, and the rows are converted and filtered the same way as in the overload
        /// below.
        /// </summary>
        private RelatedEmailCollection getRelatedEmails(string sql, DbParameter[] sqlParas)
        {
            RelatedEmailCollection relatedEmails = new RelatedEmailCollection();
            DataTable dt = _iELMDBOperator.GetDataTable(sql, sqlParas);
            // A null table and an empty table both produce an empty collection.
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    RelatedEmail re = _relatedEmailBusines.TransformDataRowToRelatedEmail(dr);
                    // Rows whose converted EmailID is zero or negative are left out of the result.
                    if (re.EmailID > 0)
                    {
                        relatedEmails.Add(re);
                    }
                }
            }
            return relatedEmails;
        }

        /// <summary>
        /// Get the emails with sql.
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        private RelatedEmailCollection getRelatedEmails(string sql)
        {
            RelatedEmailCollection relatedEmails = new RelatedEmailCollection();
            // These log messages name GetRelatedEmailsFromVip even when the call comes from the
            // replied lookup.
            _log.Info("begin GetRelatedEmailsFromVip GetDataTable()");
            DataTable dt = _iELMDBOperator.GetDataTable(sql);
            _log.Info("end GetRelatedEmailsFromVip GetDataTable()");
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // Each row is converted by RelatedEmailBusines, so the column layout has to
                    // match what SqlRelatedEmailFildeString selects.
                    RelatedEmail re = _relatedEmailBusines.TransformDataRowToRelatedEmail(dr);
                    if (re.EmailID > 0)
                    {
                        relatedEmails.Add(re);
                    }
                }
            }
            return relatedEmails;
        }
    }
}
