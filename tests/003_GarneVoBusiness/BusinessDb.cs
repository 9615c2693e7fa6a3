/*
 * Builds a throwaway pair of SQLite databases for business-layer tests. The constructor creates a
 * unique temp folder, has CreateDB lay down both schemas there, then connects one operator to each
 * file. Insert composes a parameterised INSERT from alternating column/value arguments and reads
 * back the new rowid, and Mail builds on it to add an Email row plus one Recipient row per
 * address. Dispose closes both connections before deleting the folder, so it must run once the
 * databases are no longer used.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using GarneVo.DataOperator;
using GarneVo.Utils;

namespace Tests
{
    /// <summary>
    /// The ELM and Content databases made from scratch by SqlLiteDataOperator.CreateDB in a temp
    /// folder and opened as the service opens them; rows are added with plain INSERTs.
    /// </summary>
    public sealed class BusinessDb : IDisposable
    {
        /// <summary>
        /// Only Elm runs CreateDB and then serves the ELM file; Content just connects to the
        /// content file that CreateDB made.
        /// </summary>
        public readonly SqlLiteDataOperator Elm = new SqlLiteDataOperator(), Content = new SqlLiteDataOperator();
        /// <summary>
        /// The GUID in "N" format is 32 hex digits with no dashes, so each instance gets its own
        /// folder and parallel instances never share files.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "elm-" + Guid.NewGuid().ToString("N"));

        public BusinessDb()
        {
            Directory.CreateDirectory(Dir);
            string elm = Path.Combine(Dir, "ELM3.2.db3"), content = Path.Combine(Dir, "Content.db3");
            // CreateDB is given both paths and is called once on Elm, so the content file also
            // exists before either connection is opened below.
            Elm.CreateDB(elm, content);
            Elm.ConnectDB("data source= " + elm + ";useutf16encoding=True");
            Content.ConnectDB("data source= " + content + ";useutf16encoding=True");
        }

        /// <summary>
        /// Turns "daysAgo days before now" into UTC seconds, the unit Mail writes into the Email
        /// date columns and the tests pass as lower bounds; Seconds(0) is the present moment.
        /// </summary>
        public static long Seconds(int daysAgo) { return ProjectUtils.CalculateUTCSeconds(DateTime.Now.AddDays(-daysAgo)); }

        /// <summary>Inserts one row from name/value pairs and returns its rowid.</summary>
        public int Insert(string table, params object[] pairs) { return Insert(Elm, table, pairs); }

        public static int Insert(SqlLiteDataOperator db, string table, params object[] pairs)
        {
            // pairs alternates name, value, name, value, and the even slots become the column
            // names; integer division drops an odd trailing element, so 5 elements give 2 columns.
            var names = Enumerable.Range(0, pairs.Length / 2).Select(i => (string)pairs[2 * i]).ToArray();
            // Table and column names are spliced into the SQL text and only the values travel as
            // @name parameters. For example, ("Email", "EntryID", "a1", "EmailType", 0) runs
            // INSERT INTO Email (EntryID,EmailType) VALUES (@EntryID,@EmailType).
            db.ExecuteSql("INSERT INTO " + table + " (" + string.Join(",", names) + ") VALUES (" + string.Join(",", names.Select(n => "@" + n)) + ")",
                names.Select((n, i) => (DbParameter)SqlLiteDataOperator.MakeSQLiteParameter("@" + n, DbType.Object, pairs[2 * i + 1])).ToArray());
            // last_insert_rowid is per connection, so it reports the row just added through db;
            // Convert.ToInt32 throws OverflowException above int.MaxValue.
            return Convert.ToInt32(db.GetSingleValue("SELECT last_insert_rowid()"));
        }

        /// <summary>A mail (type 0 received, 1 sent) with its recipients; returns the EmailID.</summary>
        public int Mail(string entryID, string from, int type, int daysAgo, string subject = "Subject", int unread = 0, int replied = 0, params string[] to)
        {
            // Each address is split at '@' to get its name and domain, so from and every to
            // address need an '@' or index [1] throws. SubjectTrim lower-cases the subject and
            // strips every "re:", so "Re: Offer" becomes "offer". Sent and received time are set
            // to the same moment.
            int id = Insert("Email", "EntryID", entryID, "StoreID", "store", "Subject", subject, "SubjectTrim", subject.ToLower().Replace("re:", "").Trim(),
                "FromName", from.Split('@')[0], "FromAddress", from, "Domain", from.Split('@')[1], "EmailType", type,
                "SentDateTime", Seconds(daysAgo), "ReceivedDateTime", Seconds(daysAgo), "isUnRead", unread, "isReplied", replied);
            // Each address becomes a Recipient row with RpType 0 that is linked to the new
            // EmailID; an empty to list adds none.
            foreach (string rp in to)
                Insert("Recipient", "EmailID", id, "RpName", rp.Split('@')[0], "EmailAddress", rp, "RpType", 0, "Domain", rp.Split('@')[1]);
            return id;
        }

        public long Count(string sql) { return Convert.ToInt64(Elm.GetSingleValue("SELECT count(*) FROM " + sql)); }

        public void Dispose()
        {
            Elm.CloseDB();
            Content.CloseDB();
            // An IOException, for example from a still-locked file, is swallowed so cleanup never
            // fails a test; any other exception still propagates.
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }
}
