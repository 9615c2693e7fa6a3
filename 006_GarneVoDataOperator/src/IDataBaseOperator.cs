using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using log4net;

namespace GarneVo.DataOperator {
    /// <summary>
    /// Contract for the local mail database, covering connection, creation of the two stores (mail
    /// and content, given by separate paths), closing, compacting and query execution. Each query
    /// method has an overload taking DbParameter[], so values can be bound instead of spliced into
    /// the SQL text. ExecuteTransactions takes a Hashtable, and Hashtable enumeration order is not
    /// insertion order, so callers cannot rely on statements running in the order they were added.
    /// A DbDataReader from GetDataReader keeps its connection busy until the caller closes or
    /// disposes it. GetSingleValue returns object, so callers must cast; with System.Data.SQLite an
    /// integer result such as COUNT arrives as a long, not an int.
    /// </summary>
    public interface IDataBaseOperator
    {
        /// <summary>
        /// 连接数据库
        /// </summary>
        /// <param name="connectionString"></param>
        void ConnectDB(string connectionString);
        /// <summary>
        /// 创建数据库
        /// </summary>
        /// <param name="elmDBPath"></param>
        /// <param name="contentDBPath"></param>
        void CreateDB(string elmDBPath, string contentDBPath);
        /// <summary>
        /// 关闭数据库
        /// </summary>
        void CloseDB();
        /// <summary>
        /// 压缩数据库
        /// </summary>
        void CompressDB();
        /// <summary>
        /// 执行sql
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        int ExecuteCommand(string sql);
        /// <summary>
        /// 执行sql
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="paras"></param>
        /// <returns></returns>
        int ExecuteCommand(string sql, DbParameter[] paras);
        /// <summary>
        /// 执行sql
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        int ExecuteSql(string sql);
        /// <summary>
        /// 执行sql
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="paras"></param>
        /// <returns></returns>
        int ExecuteSql(string sql, DbParameter[] paras);
        /// <summary>
        /// 事务执行sql
        /// </summary>
        /// <param name="sqlArrayList"></param>
        void ExecuteTransactions(Hashtable sqlArrayList);
        /// <summary>
        /// 获取datareader
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        DbDataReader GetDataReader(string sql);
        /// <summary>
        /// 获取datareader
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="paras"></param>
        /// <returns></returns>
        DbDataReader GetDataReader(string sql, DbParameter[] paras);
        /// <summary>
        /// 获取datatable
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        DataTable GetDataTable(string sql);
        /// <summary>
        /// 获取datatable
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="paras"></param>
        /// <returns></returns>
        DataTable GetDataTable(string sql, DbParameter[] paras);
        /// <summary>
        /// 获取dataset
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        DataSet GetDataSet(string sql);
        /// <summary>
        /// 获取dataset
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="paras"></param>
        /// <returns></returns>
        DataSet GetDataSet(string sql, DbParameter[] paras);
        /// <summary>
        /// 获取表数据行数
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        object GetSingleValue(string sql);
        /// <summary>
        /// 获取表数据行数
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="paras"></param>
        /// <returns></returns>
        object GetSingleValue(string sql, DbParameter[] paras);

    }
}
