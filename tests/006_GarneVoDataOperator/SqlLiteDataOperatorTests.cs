/*
 * Runs the SQLite data operator end to end on a database file of its own. Each test instance makes
 * a temp folder, connects to a database file there that does not exist yet, and creates a queue
 * table. The tests then insert rows through parameters and read them back through the scalar,
 * table and reader helpers and the DataUtils conversions. Dispose closes the connection and clears
 * the pools before deleting the folder, so nothing holds the file when the delete runs.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using GarneVo.DataOperator;
using Xunit;

namespace Tests
{
    public class SqlLiteDataOperatorTests : IDisposable
    {
        /// <summary>
        /// A GUID-named folder per instance keeps repeated or parallel runs from sharing one
        /// database file.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "elm-op-" + Guid.NewGuid().ToString("N"));
        private readonly SqlLiteDataOperator _op = new SqlLiteDataOperator();

        public SqlLiteDataOperatorTests()
        {
            Directory.CreateDirectory(_dir);
            // The connection string as 018 Analyze builds it, on a file that does not exist yet.
            _op.ConnectDB("data source= " + Path.Combine(_dir, "ELM3.2.db3") + ";useutf16encoding=True");
            _op.ExecuteSql("create table CustomQueue(QueueID integer primary key autoincrement, QueueName text, RetentPeriod integer)");
        }

        public void Dispose()
        {
            _op.CloseDB();
            // Pooled connections can keep the file open after CloseDB, so they are cleared first.
            // A leftover IOException is swallowed so that cleanup cannot fail a test.
            SQLiteConnection.ClearAllPools();
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// Inserts one queue row through named parameters and returns the row count ExecuteSql
        /// reports, which is 1 on success. Pass DBNull.Value as period to store a null.
        /// </summary>
        private int Insert(string name, object period)
        {
            return _op.ExecuteSql("insert into CustomQueue(QueueName, RetentPeriod) values(@QueueName, @RetentPeriod)", new DbParameter[] {
                SqlLiteDataOperator.MakeSQLiteParameter("@QueueName", DbType.String, name),
                SqlLiteDataOperator.MakeSQLiteParameter("@RetentPeriod", DbType.Int32, period) });
        }

        [Fact]
        public void RowsInsertedWithParametersComeBackThroughTheQueryHelpers()
        {
            Assert.Equal(1, Insert("Boss", 30));
            // The name holds both kinds of quote, which survive unchanged because they travel as a
            // parameter value and never appear in the SQL text.
            Assert.Equal(1, Insert("Clients ' \"quoted\"", DBNull.Value));

            var byName = new DbParameter[] { SqlLiteDataOperator.MakeSQLiteParameter("@Name", DbType.String, "Boss") };
            Assert.Equal(30, DataUtils.TransformDBValueToIntger(_op.GetSingleValue("select RetentPeriod from CustomQueue where QueueName = @Name", byName)));

            DataTable table = _op.GetDataTable("select * from CustomQueue order by QueueID");
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal("Clients ' \"quoted\"", table.Rows[1]["QueueName"].TransformDBValueToString());
            // The stored null comes back through the integer conversion as 0.
            Assert.Equal(0, table.Rows[1]["RetentPeriod"].TransformDBValueToIntger());
            Assert.Equal(2L, _op.GetSingleValue("select max(QueueID) from CustomQueue").TransformDBValueToLong());

            using (DbDataReader reader = _op.GetDataReader("select QueueName from CustomQueue where RetentPeriod is null"))
            {
                Assert.True(reader.Read());
                Assert.StartsWith("Clients", reader.GetString(0));
                Assert.False(reader.Read());
            }
        }

        [Fact]
        public void AFailingStatementRollsTheWholeTransactionBack()
        {
            Insert("Auto Queue", 30);
            var batch = new Hashtable {
                { "update CustomQueue set RetentPeriod = @p", new DbParameter[] { SqlLiteDataOperator.MakeSQLiteParameter("@p", DbType.Int32, 7) } },
                { "insert into NoSuchTable values(1)", null } };

            Assert.Throws<SQLiteException>(() => _op.ExecuteTransactions(batch));
            // The batch's update would have set 7. Reading 30 shows that the failing insert rolled
            // the update back with it.
            Assert.Equal(30, DataUtils.TransformDBValueToIntger(_op.GetSingleValue("select RetentPeriod from CustomQueue")));
        }
    }
}
