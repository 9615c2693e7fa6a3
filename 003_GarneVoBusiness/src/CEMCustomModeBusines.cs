/*
 * Reads and writes per-email custom condition rows in the CemCustMode table, through the first
 * operator passed to the constructor. Each lookup joins CemCustMode to Email, so a returned
 * CEMCustomMode also carries the email's store ID, entry ID and subject. The three lookups share
 * one column list and one row-to-object mapping. The entry-ID overload asks RelatedEmailBusines,
 * built from both operators, for an email ID and then reuses the email-ID lookup. The write
 * methods return a bool taken from ExecuteSql's result.
 */
using GarneVo.DataOperator;
using GarneVo.DataSource;
using log4net;
using System;
using System.Data;
using System.Data.Common;

namespace GarneVo.Business
{
    public class CEMCustomModeBusines
    {
        /// <summary>
        /// Operator for the database that holds CemCustMode and Email; every query in this class
        /// runs through it.
        /// </summary>
        private IDataBaseOperator _iELMDBOperator;

        /// <summary>
        /// Used only to turn an entry ID into an email ID; it gets both constructor operators.
        /// </summary>
        private RelatedEmailBusines _relatedEmailBusines;

        public CEMCustomModeBusines(IDataBaseOperator iELMDBOperator, IDataBaseOperator iContentDBOperator)
        {
            _iELMDBOperator = iELMDBOperator;
            _relatedEmailBusines = new RelatedEmailBusines(_iELMDBOperator, iContentDBOperator);
        }

        /// <summary>
        /// Deletes by primary key. Returns false only when ExecuteSql returns 0 and true for any
        /// other value, negative ones included.
        /// </summary>
        public bool DelCEMCustomMode(int cemCustomModeID)
        {
            string sql = @"Delete FROM CemCustMode Where CemCustModeID = @CemCustModeID";
            DbParameter[] paras = new DbParameter[]
            {
                SqlLiteDataOperator.MakeSQLiteParameter("@CemCustModeID", DbType.Int32, cemCustomModeID),
            };
            int r = _iELMDBOperator.ExecuteSql(sql, paras);

            return r == 0 ? false : true;
        }

        /// <summary>
        /// Overwrites the condition text, SQL and regex of the row whose ID is mode.CustomModelID.
        /// EmailID and the email fields on mode are not written. A result of 0 gives false, as in
        /// the delete.
        /// </summary>
        public bool UpdateCEMCustomMode(CEMCustomMode mode)
        {
            string sql = @"UPDATE CemCustMode SET CemCondition = @Condition, CemSql = @cemSql, CemRegex = @cemRegex 
WHERE CemCustModeId = @CemCustModeID ";
            DbParameter[] paras = new DbParameter[]
                    {
                        SqlLiteDataOperator.MakeSQLiteParameter("@Condition", DbType.String, mode.Condition),
                        SqlLiteDataOperator.MakeSQLiteParameter("@cemSql", DbType.String, mode.ConditionSql),
                        SqlLiteDataOperator.MakeSQLiteParameter("@cemRegex", DbType.String, mode.ConditionRegex),
                        SqlLiteDataOperator.MakeSQLiteParameter("@CemCustModeID", DbType.Int32, mode.CustomModelID),
                    };

            int res = _iELMDBOperator.ExecuteSql(sql, paras);

            return res == 0 ? false : true;
        }

        /// <summary>
        /// Adds a row for mode.EmailID. mode.CustomModelID is not written, so the database picks
        /// the new row's ID, and that ID is not read back into mode.
        /// </summary>
        public bool InsertCEMCustomMode(CEMCustomMode mode)
        {
            #region 
            //添加个性化邮件的状态到本地数据库里面去

            string sql = @"INSERT INTO CemCustMode (EmailID, CemCondition, CemSql, CemRegex) VALUES(@EmailID, @Condition, @CemSql, @CemRegex)";
            // SQLite named parameters are matched by name, so their order here need not follow the
            // column list.
            DbParameter[] paras = new DbParameter[]
                    {
                        SqlLiteDataOperator.MakeSQLiteParameter("@Condition", DbType.String, mode.Condition),
                        SqlLiteDataOperator.MakeSQLiteParameter("@cemSql", DbType.String, mode.ConditionSql),
                        SqlLiteDataOperator.MakeSQLiteParameter("@cemRegex", DbType.String, mode.ConditionRegex),
                        SqlLiteDataOperator.MakeSQLiteParameter("@EmailID", DbType.Int32, mode.EmailID),
                    };

            int res = _iELMDBOperator.ExecuteSql(sql, paras);
            #endregion
            return res == 0 ? false : true;
        }

        /// <summary>
        /// Builds the mode from the first joined row for the email. If nothing matches it returns a
        /// blank mode whose only set field is EmailID. That includes a CemCustMode row with no
        /// Email row, which the INNER JOIN drops.
        /// </summary>
        public CEMCustomMode GetCustomRelatedMode(int emailID)
        {
            CEMCustomMode mode = new CEMCustomMode();

            string sql = @"SELECT CemCustMode.CemCustModeId, CemCustMode.EmailID as EmailID, Email.StoreID as StoreID, 
Email.EntryID as EntryID, Email.Subject as Subject, CemCustMode.CemCondition, CemCustMode.CemSql, 
CemCustMode.CemRegex 
FROM CemCustMode 
INNER JOIN Email 
ON CemCustMode.EmailID = Email.EmailID
WHERE CemCustMode.EmailID = @EmailID";

            DbParameter[] paras = new DbParameter[]
            {
                SqlLiteDataOperator.MakeSQLiteParameter("@EmailID", DbType.Int32, emailID)
            };

            DataTable dt = _iELMDBOperator.GetDataTable(sql, paras);

            if ((dt != null) && (dt.Rows.Count > 0))
            {
                // Any further rows for the same email are ignored.
                DataRow dr = dt.Rows[0];

                mode.CustomModelID = DataUtils.TransformDBValueToIntger(dr["CemCustModeId"]);
                mode.EntryID = DataUtils.TransformDBValueToString(dr["EntryID"]);
                mode.StoreID = DataUtils.TransformDBValueToString(dr["StoreID"]);
                mode.EmailID = DataUtils.TransformDBValueToIntger(dr["EmailID"]);
                mode.EmailSubject = DataUtils.TransformDBValueToString(dr["Subject"]);

                mode.Condition = DataUtils.TransformDBValueToString(dr["CemCondition"]);
                mode.ConditionSql = DataUtils.TransformDBValueToString(dr["CemSql"]);
                mode.ConditionRegex = DataUtils.TransformDBValueToString(dr["CemRegex"]);
            }
            else
            {
                mode.EmailID = emailID;
            }

            return mode;
        }

        /// <summary>
        /// Turns the entry ID into an email ID and then delegates. When GetEmailID returns 0 or
        /// less, no query runs and the returned mode holds only that value as its EmailID.
        /// </summary>
        public CEMCustomMode GetCustomRelatedMode(string entryID)
        {
            CEMCustomMode mode = new CEMCustomMode();

            int emailID = _relatedEmailBusines.GetEmailID(entryID);

            if ( emailID > 0 )
            {
                mode = GetCustomRelatedMode(emailID);
            }
            else
            {
                mode.EmailID = emailID;
            }

            return mode;
        }

        /// <summary>
        /// Finds a mode by its exact CemCondition text, and only the first matching row is used.
        /// Unlike the email-ID lookup, a miss returns a mode with no field set, not even EmailID.
        /// </summary>
        public CEMCustomMode GetCustomRelatedModeWithCondition(string condition)
        {
            CEMCustomMode mode = new CEMCustomMode();

            string sql = @"SELECT CemCustMode.CemCustModeId, CemCustMode.EmailID as EmailID, Email.StoreID as StoreID, 
Email.EntryID as EntryID, Email.Subject as Subject, CemCustMode.CemCondition, CemCustMode.CemSql, 
CemCustMode.CemRegex 
FROM CemCustMode 
INNER JOIN Email 
ON CemCustMode.EmailID = Email.EmailID
WHERE CemCustMode.CemCondition = @CemCondition";

            DbParameter[] paras = new DbParameter[]
            {
                SqlLiteDataOperator.MakeSQLiteParameter("@CemCondition", DbType.String, condition)
            };

            DataTable dt = _iELMDBOperator.GetDataTable(sql, paras);

            if ((dt != null) && (dt.Rows.Count > 0))
            {
                DataRow dr = dt.Rows[0];

                mode.CustomModelID = DataUtils.TransformDBValueToIntger(dr["CemCustModeId"]);
                mode.EntryID = DataUtils.TransformDBValueToString(dr["EntryID"]);
                mode.StoreID = DataUtils.TransformDBValueToString(dr["StoreID"]);
                mode.EmailID = DataUtils.TransformDBValueToIntger(dr["EmailID"]);
                mode.EmailSubject = DataUtils.TransformDBValueToString(dr["Subject"]);

                mode.Condition = DataUtils.TransformDBValueToString(dr["CemCondition"]);
                mode.ConditionSql = DataUtils.TransformDBValueToString(dr["CemSql"]);
                mode.ConditionRegex = DataUtils.TransformDBValueToString(dr["CemRegex"]);
            }

            return mode;
        }

        /// <summary>
        /// Loads every mode that has a matching Email row; the INNER JOIN leaves out modes whose
        /// email row is missing. When nothing matches it returns an empty collection rather than
        /// null.
        /// </summary>
        public CEMCustomModeCollection GetCustomRelatedModes()
        {
            CEMCustomModeCollection modes = new CEMCustomModeCollection();

            string sql = @"SELECT CemCustMode.CemCustModeId, CemCustMode.EmailID as EmailID, Email.StoreID as StoreID, 
Email.EntryID as EntryID, Email.Subject as Subject, CemCustMode.CemCondition, CemCustMode.CemSql, 
CemCustMode.CemRegex 
FROM CemCustMode 
INNER JOIN Email 
ON CemCustMode.EmailID = Email.EmailID ";

            DataTable dt = _iELMDBOperator.GetDataTable(sql);

            if ((dt != null) && (dt.Rows.Count > 0))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    CEMCustomMode mode = new CEMCustomMode();

                    mode.CustomModelID = DataUtils.TransformDBValueToIntger(dr["CemCustModeId"]);
                    mode.EntryID = DataUtils.TransformDBValueToString(dr["EntryID"]);
                    mode.StoreID = DataUtils.TransformDBValueToString(dr["StoreID"]);
                    mode.EmailID = DataUtils.TransformDBValueToIntger(dr["EmailID"]);
                    mode.EmailSubject = DataUtils.TransformDBValueToString(dr["Subject"]);

                    mode.Condition = DataUtils.TransformDBValueToString(dr["CemCondition"]);
                    mode.ConditionSql = DataUtils.TransformDBValueToString(dr["CemSql"]);
                    mode.ConditionRegex = DataUtils.TransformDBValueToString(dr["CemRegex"]);

                    modes.Add(mode);
                }
            }

            return modes;
        }
    }
}
