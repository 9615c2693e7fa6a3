/*
 * Keeps a static in-memory DataTable of email IDs, types and conversation indexes, loaded from the
 * email table, so that reply lookups run against memory. InitConversationIndexDictionary must run
 * first. Until then, adds and deletes do nothing and the lookups return -1 or an empty list.
 * Callers keep the table current with AddConversationIndex and DelConversationIndex.
 * GetReplyEmailIDWithConversationIndex finds a type-0 parent by trimming a reply's index, and
 * GetRepliedEmailIDWithConversationIndex finds type-1 rows whose index starts with a given one.
 */
using GarneVo.DataOperator;
using GarneVo.DataSource;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace EvveNex.AnalyzeService
{
    /// <summary>
    /// 用于辅助存储邮件关联性的字典类
    /// 1、分析会话索引辅助，扫描单个邮件切片了
    /// 关键词：AnalyzeRecordService
    /// </summary>
    public static class EmailAssociativeDictionary
    {
        /// <summary>
        /// 用于分析回复与退件的初始化字典
        /// 只存储顶级邮件E-Mail与引用邮件S_Mail正文邮件的会话索引
        /// 1、初始化查询条件email表的字段 emailType为0或1，只初始化EmailID，EmailType，和ConversationIndex
        /// 2、添加 远程事件EventScanEmailFinish() 会话索引 
        /// </summary>
        public static DataTable ConversationIndexDictionary;

        #region 会话索引字典

        /// <summary>
        /// 会话索引字典 EmailView.cs
        /// </summary>
        public static void InitConversationIndexDictionary(IDataBaseOperator iDBOperator)
        {
            ConversationIndexDictionary = new DataTable("ConversationIndexDic");
            // Declare DataColumn 
            DataColumn dtColumn = new DataColumn("EmailID");
            dtColumn.DataType = Type.GetType("System.Int32");

            DataColumn dtColumnEmailType = new DataColumn("EmailType");
            dtColumnEmailType.DataType = Type.GetType("System.Int32");

            DataColumn dtColumnConversationIndex = new DataColumn("ConversationIndex");
            dtColumnConversationIndex.DataType = Type.GetType("System.String");

            //  Add  columns to   DataTabl
            ConversationIndexDictionary.Columns.Add(dtColumn);
            ConversationIndexDictionary.Columns.Add(dtColumnConversationIndex);
            ConversationIndexDictionary.Columns.Add(dtColumnEmailType);

            string strQuery = "select emailID,emailType,ConversationIndex from email where emailType ='1' or emailType ='0'";
            // The table that stays in use is the one the query returns, so its columns are
            // emailID, emailType and ConversationIndex. DataTable matches column names without
            // regard to case when they are unique, so "EmailID" elsewhere finds emailID.
            ConversationIndexDictionary = iDBOperator.GetDataTable(strQuery);
        }

        /// <summary>
        /// 1、scan扫描邮件之后向会话索引字典添加会话索引，但是之前是无效邮件的跳过
        /// </summary>
        /// <param name="emailID"></param>
        /// <param name="emailType"></param>
        /// <param name="conversationIndex"></param>
        public static void AddConversationIndex(int emailID, int emailType, string conversationIndex)
        {
            // Before initialization the call is a no-op. No duplicate check is made, so adding the
            // same email twice leaves two rows.
            if (ConversationIndexDictionary != null)
            {
                DataRow row = ConversationIndexDictionary.NewRow();
                row["EmailID"] = emailID;
                row["ConversationIndex"] = conversationIndex;
                row["EmailType"] = emailType;
                ConversationIndexDictionary.Rows.Add(row);
            }
        }


        /// <summary>
        /// 从会话价所见字典移除一封邮件原来以前的信息
        /// </summary>
        /// <param name="emailID"></param>
        /// <returns></returns>
        public static void DelConversationIndex(int emailID)
        {
            if (ConversationIndexDictionary != null)
            {
                // The filter compares numbers, for example "EmailID = 12". Every matching row is
                // removed, including duplicates left by repeated adds.
                DataRow[] foundRows = ConversationIndexDictionary.Select("EmailID = " + emailID + "");
                if (foundRows != null && foundRows.Length > 0)
                {
                    for (int i = 0; i < foundRows.Length; i++)
                    {
                        ConversationIndexDictionary.Rows.Remove(foundRows[i]);
                    }
                }
            }
        }

        /// <summary>
        /// 根据邮件的会话索引匹配得到回复邮件的ID
        /// 根据会话索引的长度得到索引标记，因为发送者会在发送者19位索引后面添加五组索引，共计5*2=10位
        /// 所以，我们先把10位是后缀裁剪掉，然后进行匹配
        /// </summary>
        /// <param name="conversationIndex"></param>
        /// <returns></returns>
        public static int GetReplyEmailIDWithConversationIndex(string conversationIndex)
        {
            var replyEmailID = -1;
            if (ConversationIndexDictionary != null)
            {
                // Only indexes longer than 44 characters are trimmed and matched, and the
                // 10-character suffix is cut off first. For example, a 54-character index is
                // compared by its first 44 characters against type-0 rows. A shorter index, or no
                // match, returns -1, and when several rows match, the first row's ID wins.
                // conversationIndex must not be null, because its Length is read.
                if (conversationIndex.Length > 44)
                {
                    string cutStr = conversationIndex.Substring(0, conversationIndex.Length - 10);
                    DataRow[] dataRows = ConversationIndexDictionary.Select("ConversationIndex = '" + EscapeFilterValue(cutStr) + "' and emailType=0");
                    if (dataRows != null && dataRows.Length > 0)
                    {
                        replyEmailID = Convert.ToInt32(dataRows[0]["EmailID"]);
                    }
                }
            }
            return replyEmailID;
        }


        /// <summary>
        /// 获取会话字典下当前邮件的后记邮件
        /// 就是根据当前邮件会话，模糊查询SMail邮件类型其他的切片
        /// </summary>
        /// <param name="conversationIndex"></param>
        /// <returns></returns>
        public static List<int> GetRepliedEmailIDWithConversationIndex(string conversationIndex)
        {
            List<int> EmailOfConversationIndexDictionarys = new List<int>();
            if (ConversationIndexDictionary != null)
            {
                // The LIKE filter with a trailing % matches every type-1 row whose index begins
                // with the given one, the given index included. The result is an empty list when
                // nothing matches.
                DataRow[] dataRows = ConversationIndexDictionary.Select("ConversationIndex like '" + EscapeFilterValue(conversationIndex) + "%' and emailType=1");
                if (dataRows != null && dataRows.Length > 0)
                {
                    foreach (DataRow itemRow in dataRows)
                    {
                        EmailOfConversationIndexDictionarys.Add(Convert.ToInt32(itemRow["EmailID"]));
                    }
                }
            }
            return EmailOfConversationIndexDictionarys;
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted DataTable filter literal, and
        /// passes null through unchanged.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion
    }
}
