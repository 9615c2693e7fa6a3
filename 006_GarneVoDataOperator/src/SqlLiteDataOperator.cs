/*
 * Wraps one System.Data.SQLite connection behind IDataBaseOperator. CreateDB builds the main and
 * content database files, running CREATE statements held as strings in the assembly's resources
 * and seeding a few rows. ConnectDB opens the shared connection that every query method then uses,
 * so it has to be called before any of them. Each query method builds a short-lived command on
 * that connection. The parameterized overloads first pass their parameters through
 * matchParameterNames, which rewrites each name to the spelling its placeholder has in the SQL,
 * and then bind them. ExecuteTransactions runs several parameterized statements in one
 * transaction, preparing each with PrepareCommand.
 */
using GarneVo.DataOperator.Properties;
using log4net;
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;

namespace GarneVo.DataOperator
{
    /// <summary>
    /// Holds a single connection in _dbConnection for its lifetime. CloseDB closes it without
    /// discarding the object, so ConnectDB can open the same connection again.
    /// </summary>
    public class SqlLiteDataOperator : IDataBaseOperator
    {
        private string _dbConnectionString = null;

        /// <summary>
        /// Created by the first ConnectDB call and reused by every query method; it stays null
        /// until then.
        /// </summary>
        private SQLiteConnection _dbConnection = null;

        private static ILog _log = null;

        private SQLiteCommand sqliteCmd = new SQLiteCommand();

        public SqlLiteDataOperator()
        {
            // The logger is named after this assembly. The field is static, so all instances share
            // it and each constructor assigns it again.
            _log = LogManager.GetLogger(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name);
        }

        /// <summary>
        /// 连接SqlLite数据库
        /// </summary>
        /// <param name="connectionString"></param>
        public void ConnectDB(string connectionString)
        {
            _dbConnectionString = connectionString;
            // The connection object is built on the first call only. Later calls store the new
            // string in _dbConnectionString but reopen the connection built from the first one.
            if (_dbConnection == null)
            {
                _dbConnection = new SQLiteConnection(_dbConnectionString);
            }
            if (_dbConnection.State == ConnectionState.Closed || _dbConnection.State == ConnectionState.Broken)
            {
                _dbConnection.Open();
            }
            // DefaultTimeout is in seconds and applies to commands created on this connection from
            // now on.
            _dbConnection.DefaultTimeout = 50;//延长默认超时时间以适应批量操作

            using (SQLiteCommand sqlCmd = new SQLiteCommand(_dbConnection))
            {
                sqlCmd.CommandText = "PRAGMA cache_size = 8000";
                sqlCmd.ExecuteNonQuery();
                sqlCmd.CommandText = "pragma synchronous = OFF";
                sqlCmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 创建数据库和数据库表
        /// </summary>
        /// <param name="elmDBPath"></param>
        /// <param name="contentDBPath"></param>
        public void CreateDB(string elmDBPath, string contentDBPath)
        {
            using (SQLiteConnection sqliteConn = new SQLiteConnection())
            {
                using (SQLiteCommand cmd = sqliteConn.CreateCommand())
                {
                    // The main database is set up only when its file is absent. An existing file,
                    // even one without tables, is left untouched and nothing in this block runs.
                    if (!File.Exists(elmDBPath))
                    {
                        SQLiteConnection.CreateFile(elmDBPath);

                        // useutf16encoding=True opens the connection through SQLite's UTF-16
                        // interface, which gives a newly created database UTF-16 text encoding.
                        sqliteConn.ConnectionString = "data source= " + elmDBPath + ";useutf16encoding=True";
                        sqliteConn.Open();

                        // page_size takes effect only on a database with no content yet, so it has
                        // to run before the first CREATE TABLE below.
                        cmd.CommandText = "PRAGMA page_size = 8000";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "pragma synchronous = OFF";
                        cmd.ExecuteNonQuery();

                        //创建联系人表
                        cmd.CommandText = Resources.T_AEM_Contact;
                        // Each table's CREATE statement comes from the resource string of the same
                        // name. The one command object is reused by swapping its CommandText
                        // before each run.
                        cmd.ExecuteNonQuery();

                        //AemContactLog表
                        cmd.CommandText = Resources.T_AemContactLog;
                        cmd.ExecuteNonQuery();

                        //AEMEntity
                        cmd.CommandText = Resources.T_AEMEntity;
                        cmd.ExecuteNonQuery();

                        //Attachment
                        cmd.CommandText = Resources.T_Attachment;
                        cmd.ExecuteNonQuery();

                        //CemCustMode
                        cmd.CommandText = Resources.T_CemCustMode;
                        cmd.ExecuteNonQuery();

                        //Contact
                        cmd.CommandText = Resources.T_Contact;
                        cmd.ExecuteNonQuery();

                        //ContactAddr
                        cmd.CommandText = Resources.T_ContactAddr;
                        cmd.ExecuteNonQuery();

                        //ContactBlack
                        cmd.CommandText = Resources.T_ContactBlack;
                        cmd.ExecuteNonQuery();

                        //ContactEmail
                        cmd.CommandText = Resources.T_ContactEmail;
                        cmd.ExecuteNonQuery();

                        //ContactNickName
                        cmd.CommandText = Resources.T_ContactNickName;
                        cmd.ExecuteNonQuery();

                        //ContactTel
                        cmd.CommandText = Resources.T_ContactTel;
                        cmd.ExecuteNonQuery();

                        //CustomQueue
                        cmd.CommandText = Resources.T_CustomQueue;
                        cmd.ExecuteNonQuery();

                        //CustomQueueMember
                        cmd.CommandText = Resources.T_CustomQueueMember;
                        cmd.ExecuteNonQuery();

                        //Email
                        cmd.CommandText = Resources.T_Email;
                        cmd.ExecuteNonQuery();

                        //EmailAddrPoint
                        cmd.CommandText = Resources.T_EmailAddrPoint;
                        cmd.ExecuteNonQuery();

                        //EmailAddrPointDef
                        cmd.CommandText = Resources.T_EmailAddrPointDef;
                        cmd.ExecuteNonQuery();

                        //EmailReplyLog
                        cmd.CommandText = Resources.T_EmailReplyLog;
                        cmd.ExecuteNonQuery();

                        //T_EmailRepliedDictionary
                        cmd.CommandText = Resources.T_EmailRepliedDictionary;
                        cmd.ExecuteNonQuery();

                        //EmbedImage
                        cmd.CommandText = Resources.T_EmbedImage;
                        cmd.ExecuteNonQuery();

                        //Recipient
                        cmd.CommandText = Resources.T_Recipient;
                        cmd.ExecuteNonQuery();

                        //EmailTemp
                        cmd.CommandText = Resources.T_EmailTemp;
                        cmd.ExecuteNonQuery();

                        //插入自动归档文件夹数据
                        var strSql = @"insert into customQueue(queueid,queueName,queueType,queueOrder,EmailsCount,unRepliedCount,UnReadCount,RetentPeriod) values(1,'Auto Queue',0,0,0,0,0,30)";
                        // The seed rows come after the tables because they fill customQueue and
                        // EmailAddrPointDef. Queue 1 is 'Auto Queue', with RetentPeriod 30 and
                        // every counter at 0.
                        cmd.CommandText = strSql;
                        cmd.ExecuteNonQuery();

                        //插入EmailAddrPointDef数据
                        strSql = @"insert into EmailAddrPointDef(EventID,EventName,EventDesc,EventDesc_CHS,EventDesc_CHT,Point) values(1,'Receive Email', 'Receive email from sender, add score to sender.','收到发件人邮件，发件人加分。','收到發件人郵件，發件人加分。',0)";
                        // Each EmailAddrPointDef row pairs an event with a Point value and
                        // descriptions in three languages. IDs 1 to 7 hold 0, 3, 5, 4, 3, 2 and 1,
                        // and IDs 8 to 10 hold -2, -3 and -5. So a reply within 4 hours (ID 3) is
                        // worth 5, and a move to Junk (ID 10) is worth -5.
                        cmd.CommandText = strSql;
                        cmd.ExecuteNonQuery();

                        strSql = @"insert into EmailAddrPointDef(EventID,EventName,EventDesc,EventDesc_CHS,EventDesc_CHT,Point) values(2,'Send Email', 'Send email to receiver(s), add score to receiver(s).','发送邮件给收件人，所有收件人加分。','發送郵件給收件人，所有收件人加分。',3)";
                        cmd.CommandText = strSql;
                        cmd.ExecuteNonQuery();

                        strSql = @"insert into EmailAddrPointDef(EventID,EventName,EventDesc,EventDesc_CHS,EventDesc_CHT,Point) values(3,'Reply Within 4 Hours', 'Reply to sender within 4 hours, add score to sender.','4小时内回复发件人邮件，发件人加分。','4小時內回復發件人郵件，發件人加分。',5)";
                        cmd.CommandText = strSql;
                        cmd.ExecuteNonQuery();

                        strSql = @"insert into EmailAddrPointDef(EventID,EventName,EventDesc,EventDesc_CHS,EventDesc_CHT,Point) values(4,'Reply Within 8 Hours', 'Reply to sender within 8 hours, add score to sender.','8小时内回复发件人邮件，发件人加分。','8小時內回復發件人郵件，發件人加分。',4)";
                        cmd.CommandText = strSql;
                        cmd.ExecuteNonQuery();

                        strSql = @"insert into EmailAddrPointDef(EventID,EventName,EventDesc,EventDesc_CHS,EventDesc_CHT,Point) values(5,'Reply Within 24 Hours', 'Reply to sender within 24 hours, add score to sender.','24小时内回复发件人邮件，发件人加分。','24小時內回復發件人郵件，發件人加分。',3) ";
                        cmd.CommandText = strSql;
                        cmd.ExecuteNonQuery();

                        strSql = @"insert into EmailAddrPointDef(EventID,EventName,EventDesc,EventDesc_CHS,EventDesc_CHT,Point) values(6,'Forward Email', 'Forward sender’s email, add score to sender.','转发发件人的邮件给别人，发件人加分。','轉發發件人的郵件給別人，發件人加分。',2) ";
                        cmd.CommandText = strSql;
                        cmd.ExecuteNonQuery();

                        strSql = @"insert into EmailAddrPointDef(EventID,EventName,EventDesc,EventDesc_CHS,EventDesc_CHT,Point) values(7,'Read Email', 'Read Email, add score to sender.','阅读邮件，发件人加分。','閱讀郵件，發件人加分。',1) ";
                        cmd.CommandText = strSql;
                        cmd.ExecuteNonQuery();

                        strSql = @"insert into EmailAddrPointDef(EventID,EventName,EventDesc,EventDesc_CHS,EventDesc_CHT,Point) values(8,'Delete Email', 'Send email to Deleted Items, reduce score from sender.','删除发件人邮件到已删除邮件，发件人减分。','刪除發件人郵件到已刪除郵件，發件人減分。',-2)";
                        cmd.CommandText = strSql;
                        cmd.ExecuteNonQuery();

                        strSql = @"insert into EmailAddrPointDef(EventID,EventName,EventDesc,EventDesc_CHS,EventDesc_CHT,Point) values(9,'Delete Permanently', 'Delete email permanently, reduce score from sender.','永久删除邮件，发件人减分。','永久刪除郵件，發件人減分。',-3)";
                        cmd.CommandText = strSql;
                        cmd.ExecuteNonQuery();

                        strSql = @"insert into EmailAddrPointDef(EventID,EventName,EventDesc,EventDesc_CHS,EventDesc_CHT,Point) values(10,'Move To Junk', 'Move email to Junk, reduce score from sender.','将发件人邮件移动到垃圾箱，发件人减分。','將發件人郵件移動到垃圾箱，發件人減分。',-5) ";
                        cmd.CommandText = strSql;
                        cmd.ExecuteNonQuery();

                        // The close is inside the if. When the file already existed the connection
                        // was never opened, and the using blocks dispose both objects either way.
                        sqliteConn.Close();
                    }
                }
            }

            //创建邮件正文数据库表;
            if (!File.Exists(contentDBPath))
            {
                // The content database is checked on its own. A missing content file is created
                // even when the main file exists, and the other way round.
                SQLiteConnection.CreateFile(contentDBPath);
                using (SQLiteConnection sqliteConn = new SQLiteConnection())
                {
                    sqliteConn.ConnectionString = "data source= " + contentDBPath + ";useutf16encoding=True";
                    sqliteConn.Open();

                    using (SQLiteCommand cmd = sqliteConn.CreateCommand())
                    {
                        //AEM HTML content
                        cmd.CommandText = Resources.T_Content_AemHtmContent;
                        cmd.ExecuteNonQuery();

                        //CEMStyle
                        cmd.CommandText = Resources.T_Content_CEMStyle;
                        cmd.ExecuteNonQuery();

                        sqliteConn.Close();
                    }
                }
            }
        }

        /// <summary>
        /// 关闭SqlLite数据库
        /// </summary>
        public void CloseDB()
        {
            // Closes without disposing and keeps _dbConnection, so a later ConnectDB reopens the
            // same object. Calling CloseDB before ConnectDB, or twice, does nothing.
            if (_dbConnection != null && _dbConnection.State != ConnectionState.Closed)
            {
                _dbConnection.Close();
            }
        }

        /// <summary>
        /// 压缩数据库
        /// </summary>
        public void CompressDB()
        {
            // VACUUM rebuilds the whole file to drop free pages. SQLite refuses it while a
            // transaction is open on the connection.
            using (var sqlCmd = new SQLiteCommand("VACUUM", _dbConnection))
            {
                sqlCmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 执行SQL
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public int ExecuteSql(string sql)
        {
            // Builds a throwaway command on the shared connection and returns the affected-row
            // count reported by ExecuteNonQuery.
            using (var sqliteCmd = new SQLiteCommand(sql, _dbConnection))
            {
                int count = sqliteCmd.ExecuteNonQuery();
                return count;
            }
        }

        public int ExecuteSql(string sql, DbParameter[] paras)
        {
            using (var sqliteCmd = new SQLiteCommand(sql, _dbConnection))
            {
                sqliteCmd.CommandType = CommandType.Text;
                // Renaming runs before binding and changes ParameterName on the caller's own
                // DbParameter objects. An array reused with other SQL therefore carries the names
                // taken from the earlier text.
                matchParameterNames(sql, paras);
                // A null or empty array runs the SQL with no bound parameters.
                if (paras != null && paras.Length > 0)
                {
                    for (int i = 0; i < paras.Length; i++)
                    {
                        sqliteCmd.Parameters.Add(paras[i]);
                    }
                }
                int count = sqliteCmd.ExecuteNonQuery();
                return count;
            }
        }

        /// <summary>
        /// 执行SQL (the interface's other name for ExecuteSql)
        /// </summary>
        public int ExecuteCommand(string sql) { return ExecuteSql(sql); }

        /// <summary>
        /// Same as ExecuteSql(sql, paras), including the parameter renaming.
        /// </summary>
        public int ExecuteCommand(string sql, DbParameter[] paras) { return ExecuteSql(sql, paras); }

        /// <summary>
        /// 在一个事务中带参数执行多条SQL
        /// </summary>
        /// <param name="sqlArrayList"></param>
        public void ExecuteTransactions(Hashtable sqlArrayList)
        {
            // Every statement runs in one transaction on the shared connection. Either all of them
            // commit, or on a SQLiteException none does.
            using (var sqliteTranse = _dbConnection.BeginTransaction(false))
            {
                using (var cmd = new SQLiteCommand())
                {
                    try
                    {
                        // Each key is the SQL text and each value its DbParameter[] (null is
                        // allowed). Hashtable keys are unique and come back in no set order. The
                        // statements can't rely on running in the order they were added, and the
                        // same SQL text can appear only once.
                        foreach (DictionaryEntry de in sqlArrayList)
                        {
                            string commandText = de.Key.ToString();
                            DbParameter[] cmdParms = (DbParameter[])de.Value;
                            // PrepareCommand points the one reused command at this statement,
                            // attaches the transaction and binds the parameters.
                            PrepareCommand(cmd, _dbConnection, sqliteTranse, commandText, cmdParms);
                            int val = cmd.ExecuteNonQuery();
                            // Clearing stops one statement's parameters carrying over to the next.
                            cmd.Parameters.Clear();
                        }
                        sqliteTranse.Commit();
                    }
                    catch (SQLiteException)
                    {
                        // Only SQLiteException is caught here. It undoes every statement run so
                        // far and is then rethrown unchanged to the caller.
                        sqliteTranse.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// 执行SQL，返回执行后的单个值
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public object GetSingleValue(string sql)
        {
            using (var sqliteCommand = new SQLiteCommand(sql, _dbConnection))
            {
                sqliteCommand.CommandType = CommandType.Text;
                sqliteCommand.CommandText = sql;
                // ExecuteScalar returns the first column of the first row. It gives null when
                // there are no rows, and DBNull when that value is NULL, which the DataUtils
                // converters map to a default.
                object obj = sqliteCommand.ExecuteScalar();
                return obj;
            }
        }

        /// <summary>
        /// 执行SQL，返回执行后的单个值
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="paras"></param>
        /// <returns></returns>
        public object GetSingleValue(string sql, DbParameter[] paras)
        {
            using (var sqliteCmd = new SQLiteCommand(sql, _dbConnection))
            {
                sqliteCmd.CommandText = sql;
                matchParameterNames(sql, paras);
                if (paras != null && paras.Length > 0)
                {
                    for (int i = 0; i < paras.Length; i++)
                    {
                        sqliteCmd.Parameters.Add(paras[i]);
                    }
                }
                object obj = sqliteCmd.ExecuteScalar();
                return obj;
            }
        }

        /// <summary>
        /// 执行SQL,返回一个结果集的游标
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public DbDataReader GetDataReader(string sql)
        {
            using (var sqliteCmd = new SQLiteCommand(sql, _dbConnection))
            {
                sqliteCmd.CommandType = CommandType.Text;
                // The reader is handed to the caller, who must read and close it. The connection
                // stays shared with every other method while the reader is open.
                SQLiteDataReader returnReader = sqliteCmd.ExecuteReader();
                return returnReader;
            }
        }

        /// <summary>
        /// 执行SQL,返回一个结果集的游标
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="paras"></param>
        /// <returns></returns>
        public DbDataReader GetDataReader(string sql, DbParameter[] paras)
        {
            using (var sqliteCmd = new SQLiteCommand(sql, _dbConnection))
            {
                sqliteCmd.CommandType = CommandType.Text;
                matchParameterNames(sql, paras);
                if (paras != null && paras.Length > 0)
                {
                    for (int i = 0; i < paras.Length; i++)
                    {
                        sqliteCmd.Parameters.Add(paras[i]);
                    }
                }
                SQLiteDataReader returnReader = sqliteCmd.ExecuteReader();
                return returnReader;
            }
        }

        /// <summary>
        /// 执行SQL,返回一个结果集
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public DataTable GetDataTable(string sql)
        {
            DataTable dt = new DataTable();
            using (SQLiteCommand sqliteCmd = new SQLiteCommand(sql, _dbConnection))
            {
                sqliteCmd.CommandType = CommandType.Text;
                using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(sqliteCmd))
                {
                    // Fill creates columns from the first result set and adds one row per record.
                    // An empty result gives a table with columns and no rows.
                    adapter.Fill(dt);
                    return dt;
                }
            }
        }

        /// <summary>
        /// 执行SQL,返回一个结果集
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="paras"></param>
        /// <returns></returns>
        public DataTable GetDataTable(string sql, DbParameter[] paras)
        {
            DataTable dt = new DataTable();
            using (SQLiteCommand sqliteCmd = new SQLiteCommand(sql, _dbConnection))
            {
                sqliteCmd.CommandType = CommandType.Text;
                matchParameterNames(sql, paras);
                if (paras != null && paras.Length > 0)
                {
                    for (int i = 0; i < paras.Length; i++)
                    {
                        sqliteCmd.Parameters.Add(paras[i]);
                    }
                }
                using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(sqliteCmd))
                {
                    adapter.Fill(dt);
                    return dt;
                }
            }
        }

        /// <summary>
        /// 执行SQL,返回一个数据集
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public DataSet GetDataSet(string sql)
        {
            DataSet ds = new DataSet();
            using (SQLiteCommand sqliteCmd = new SQLiteCommand(sql, _dbConnection))
            {
                sqliteCmd.CommandType = CommandType.Text;
                using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(sqliteCmd))
                {
                    // Filling a DataSet adds one table per result set, named Table, Table1 and so
                    // on, so SQL with several SELECTs yields several tables.
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// 执行SQL,返回一个数据集
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="paras"></param>
        /// <returns></returns>
        public DataSet GetDataSet(string sql, DbParameter[] paras)
        {
            DataSet ds = new DataSet();
            using (SQLiteCommand sqliteCmd = new SQLiteCommand(sql, _dbConnection))
            {
                sqliteCmd.CommandType = CommandType.Text;
                matchParameterNames(sql, paras);
                if (paras != null && paras.Length > 0)
                {
                    for (int i = 0; i < paras.Length; i++)
                    {
                        sqliteCmd.Parameters.Add(paras[i]);
                    }
                }
                using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(sqliteCmd))
                {
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// 生成生成SQLiteParameter
        /// </summary>
        /// <param name="name"></param>
        /// <param name="dbType"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static SQLiteParameter MakeSQLiteParameter(string name, DbType dbType, object value)
        {
            // The name must carry the same prefix as its SQL placeholder (for example @EmailID);
            // matchParameterNames later corrects only its letter case.
            SQLiteParameter para = new SQLiteParameter(name, dbType);
            para.Value = value;
            return para;
        }

        /// <summary>
        /// The callers name a parameter in any case ("@emailID" for "@EmailID"), as the SQLite
        /// provider they were written for allowed; System.Data.SQLite 2 binds names case-sensitively,
        /// so each parameter takes the spelling its placeholder has in the SQL.
        /// </summary>
        private static void matchParameterNames(string sql, DbParameter[] paras)
        {
            if (paras == null) return;
            foreach (DbParameter para in paras)
            {
                // Regex.Escape makes the name match literally, IgnoreCase lets a differently cased
                // name find its placeholder, and (?!\w) rejects a hit that runs on into a longer
                // word. For "@ID" against "where ID_x=@ID_x or ID=@Id", "@ID_x" is skipped and
                // "@Id" matches.
                Match placeholder = Regex.Match(sql, Regex.Escape(para.ParameterName) + @"(?!\w)", RegexOptions.IgnoreCase);
                // Only the first matching spelling is used, and a name with no placeholder in the
                // SQL keeps the name it had.
                if (placeholder.Success) para.ParameterName = placeholder.Value;
            }
        }

        public static void PrepareCommand(SQLiteCommand cmd, SQLiteConnection conn, SQLiteTransaction trans, string cmdText, DbParameter[] cmdParms)
        {
            // Opens the given connection when it isn't already open, so the command can run
            // straight away.
            if (conn.State != System.Data.ConnectionState.Open)
                conn.Open();

            cmd.Connection = conn;
            cmd.CommandText = cmdText;

            // A null transaction leaves cmd.Transaction as it was, so a reused command keeps any
            // transaction set on it earlier.
            if (trans != null)
                cmd.Transaction = trans;

            cmd.CommandType = CommandType.Text;

            matchParameterNames(cmdText, cmdParms);
            if (cmdParms != null)
            {
                foreach (DbParameter parm in cmdParms)
                {
                    // An input parameter with a null Value is set to DBNull.Value, which ADO.NET
                    // uses for SQL NULL. Output and ReturnValue parameters keep their value.
                    if ((parm.Direction == ParameterDirection.InputOutput || parm.Direction == ParameterDirection.Input) &&
                        (parm.Value == null))
                    {
                        parm.Value = DBNull.Value;
                    }
                    cmd.Parameters.Add(parm);
                }
            }
        }
    }
}
