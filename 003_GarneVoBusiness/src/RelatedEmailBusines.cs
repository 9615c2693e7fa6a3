/*
 * Reads and maintains email records in two databases: the ELM database holds Email, Recipient,
 * Attachment, EmbedImage, aementity and related tables, and the content database holds per-email
 * HTML content and styles. Most lookups are keyed either by the integer EmailID or by the string
 * EntryID, and return a sentinel instead of throwing when no row matches: -1 for ids, an empty
 * string, DateTime.MinValue, false, or a freshly constructed object. Parameterized queries that
 * need only one value go through the private GetSingleValue helper, which reads the first cell of
 * a DataTable. Loading a full RelatedEmail issues one query for the Email row and three more for
 * its recipients, attachments and embedded images. Deletion clears the content database first,
 * then the ELM child tables, then the Email row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using GarneVo.DataOperator;
using GarneVo.DataSource;
using GarneVo.Utils;
using System.Data.Common;
namespace GarneVo.Business
{
    /// <summary>
    /// Holds no state besides the two database operators passed to the constructor, so every call
    /// goes straight to the database and nothing is cached between calls.
    /// </summary>
    public class RelatedEmailBusines
    {
        #region properties 

        /// <summary>
        /// Operator for the email metadata database; every query in this class except the first
        /// delete batch in DeleteRelatedEmail goes through it.
        /// </summary>
        IDataBaseOperator _iELMDBOperator;
        /// <summary>
        /// Operator for the content database; only DeleteRelatedEmail uses it, to remove
        /// AemHtmContent and CEMStyle rows.
        /// </summary>
        IDataBaseOperator _iContentDBOperator;
        public IDataBaseOperator IELMDBOperator { get { return _iELMDBOperator; } }
        public IDataBaseOperator IContentDBOperator { get { return _iContentDBOperator; } }

        #endregion

        #region constructors
        public RelatedEmailBusines(IDataBaseOperator iELMDBOperator, IDataBaseOperator iContentDBOperator)
        {
            _iELMDBOperator = iELMDBOperator;
            _iContentDBOperator = iContentDBOperator;
        }

        #endregion
        #region public methods

        /// <summary>
        /// Column list with a leading and a trailing space, so "Select " + list + " From" joins
        /// without extra spacing; it must name every column that TransformDataRowToRelatedEmail
        /// reads, or that method fails on the missing column.
        /// </summary>
        public static string SqlRelatedEmailFildeString()
        {
            return " EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead,isReplied, Size ";
        }
        /// <summary>
        /// 获取发件人邮箱
        /// </summary>
        public string GetSendEmailAddress(int emailID)
        {
            // emailID is an int, so concatenating it into the SQL text cannot change the
            // statement's shape; the method returns an empty string when no Email row matches.
            string selectSenderSQL = "Select fromAddress from email Where emailID = " + emailID;
            object senderEmailAddressObj = _iELMDBOperator.GetSingleValue(selectSenderSQL);
            string SenderEmailAddress = string.Empty;
            if (senderEmailAddressObj != null)
            {
                SenderEmailAddress = senderEmailAddressObj.TransformDBValueToString();
            }
            return SenderEmailAddress;
        }

        /// <summary>
        /// 根据 entryid 获取emailid
        /// </summary>
        public int GetEmailID(string entryID)
        {
            string selectEmailIDSQL = "Select EmailID From Email Where EntryID = @EntryID";
            DbParameter[] parameters = new DbParameter[]{
            SqlLiteDataOperator.MakeSQLiteParameter("@EntryID", DbType.String, entryID)
            };
            // GetSingleValue returns null when the query yields no rows, which leaves the -1
            // sentinel in place; DeleteRelatedEmail relies on that sentinel to return early.
            object emailIDObj = GetSingleValue(selectEmailIDSQL, parameters);
            int emailID = -1;
            if (emailIDObj != null)
            {
                emailID = emailIDObj.TransformDBValueToIntger();
            }
            return emailID;

        }
        /// <summary>
        /// 根据 entryid 获取emailid
        /// </summary>
        /// <param name="isSplitAem">是否拆分成aem的标识</param>
        /// <returns>返回emailid</returns>
        public int GetEmailID(string entryID,out int isSplitAem)
        {
            int emailID = -1;
            isSplitAem = 0;
            string selectEmailIDSQL = "select emailID,IsSplitAem from email where entryID = @EntryID";
            DbParameter[] parameters = new DbParameter[]{
            SqlLiteDataOperator.MakeSQLiteParameter("@EntryID", DbType.String, entryID)
            };
            DataTable table = _iELMDBOperator.GetDataTable(selectEmailIDSQL, parameters);
            if (table!=null&&table.Rows.Count>0)
            {
                // Only the first row is used; if several Email rows share an EntryID, the rest are
                // ignored.
                emailID = table.Rows[0]["emailID"].TransformDBValueToIntger();
                isSplitAem=table.Rows[0]["IsSplitAem"].TransformDBValueToIntger();
            }
            return emailID;

        }

        /// <summary>
        /// 获取StoreID
        /// </summary>
        public string GetStoreID(string entryID)
        {
            string selectStoreIDSQL = "Select StoreID From Email Where EntryID = @EntryID";
            DbParameter[] parameters = new DbParameter[]{
            SqlLiteDataOperator.MakeSQLiteParameter("@EntryID", DbType.String, entryID)
            };
            // Returns an empty string when no Email row has this EntryID.
            object storeIDObj = GetSingleValue(selectStoreIDSQL, parameters);
            string storeID = string.Empty;
            if (storeIDObj != null)
            {
                storeID = storeIDObj.TransformDBValueToString();
            }
            return storeID;

        }
        /// <summary>
        /// 根据邮件id获取subject
        /// </summary>
        public string GetEmailSubject(int emailID)
        {
            string sql = "select subject from email where emailID = " + emailID;
            object emailSubjectOjb = _iELMDBOperator.GetSingleValue(sql);
            if (emailSubjectOjb == null)
            {
                return string.Empty;
            }
            else
            {
                // Convert.ToString turns a DBNull subject into an empty string, so a missing row
                // and a null column both yield "".
                return Convert.ToString(emailSubjectOjb);
            }
        }
        /// <summary>
        /// Looks up the aementity row for this EntryID whose aemx flag is 1, and returns -1 when
        /// none exists.
        /// </summary>
        public int GetRelatedEmailAemxID(string entryID)
        { 
           // If several rows match, GetSingleValue takes the first one the database returns.
           string sql="select aemid from aementity where entryID = @EntryID and aemx=1";
            DbParameter[] parameters = new DbParameter[]{
            SqlLiteDataOperator.MakeSQLiteParameter("@EntryID", DbType.String, entryID)
            };
            int aemxID=-1;
            object aemIDValue = GetSingleValue(sql, parameters);
            if (aemIDValue != null)
            {
                aemxID=aemIDValue.TransformDBValueToIntger();
            }
            return aemxID;
        }
        /// <summary>
        /// 获取邮件发送人及邮件地址
        /// </summary>
        public Recipient GetRelatedEmailSender(int emailID)
        {
            // A new Recipient is returned even when no Email row matches, so callers get an object
            // with unset name and address rather than null.
            Recipient sender = new Recipient();
            string selectSql = "Select FromName,FromAddress from email where emailID =" + emailID;
            DataTable dt = _iELMDBOperator.GetDataTable(selectSql);
            if (dt != null && dt.Rows.Count > 0)
            {
                sender.RpName = dt.Rows[0]["FromName"].TransformDBValueToString();
                sender.EmailAddress = dt.Rows[0]["FromAddress"].TransformDBValueToString();
            }

            return sender;

        }
        /// <summary>
        /// 获取邮件发送时间
        /// </summary>
        public DateTime GetRelatedEmailSendOn(int emailID)
        {
            // sentDateTime is stored as a count of seconds, and ProjectUtils.SecondsToDateTime
            // converts it; DateTime.MinValue marks a missing email.
            string sql = "select sentDateTime from email where emailid= " + emailID;
            object sendOnObj = _iELMDBOperator.GetSingleValue(sql);
            if (sendOnObj == null)
            {
                return DateTime.MinValue;
            }
            long second = Convert.ToInt64(sendOnObj);
            DateTime sendOn = ProjectUtils.SecondsToDateTime(second);
            return sendOn;

        }
        /// <summary>
        /// 根据邮件id 获取发件人及发送时间
        /// </summary>
        public Recipient GetRelatedEmailSender(int emailID, out DateTime SendOn)
        {
            Recipient sender = new Recipient();
            SendOn = DateTime.MinValue;
            string selectSql = "Select FromName,FromAddress,sentDateTime from email where emailID =" + emailID;
            DataTable dt = _iELMDBOperator.GetDataTable(selectSql);
            if (dt != null && dt.Rows.Count > 0)
            {
                sender.RpName = dt.Rows[0]["FromName"].TransformDBValueToString();
                sender.EmailAddress = dt.Rows[0]["FromAddress"].TransformDBValueToString();
                long second = Convert.ToInt64(dt.Rows[0]["sentDateTime"]);

                SendOn = ProjectUtils.SecondsToDateTime(second);
            }

            return sender;

        }
        /// <summary>
        /// 根据邮件id获取相关参与人
        /// </summary>
        public ParticipantCollection GetParticipantsWithEmailID(int emailID)
        {
            // With UNION, the result columns take their names from the first SELECT, so recipient
            // rows also appear under FromName and FromAddress, which is why the loop below reads
            // only those names. UNION also drops duplicate name/address pairs: a sender who is
            // also a recipient with the same name and address appears once.
            string sql = "select FromName,FromAddress from email where emailid= " + emailID.ToString() + " union select RpName,EmailAddress from Recipient where emailid="+emailID.ToString();
            DataTable dt= _iELMDBOperator.GetDataTable(sql);
            ParticipantCollection results = new ParticipantCollection();
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    // Each row becomes a separate Participant with a single SMTP address, so one
                    // person listed under two addresses becomes two participants.
                    Participant participant = new Participant();
                    participant.Name = row["FromName"].TransformDBValueToString();
                    participant.Emails = new ParticipantEmailAddressCollection();
                    ParticipantEmailAddress email = new ParticipantEmailAddress();
                    email.Address = row["FromAddress"].TransformDBValueToString();
                    email.AddressType = ParticipantEmailAddress.ParticipantEmailAddressTypes.SMTP;
                    participant.Emails.AddSample(email);
                    results.Add(participant);

                }
            }
            return results;

        }
        /// <summary>
        /// 判断邮件是否存在
        /// </summary>
        public bool IsExist(string entryID)
        {
            // Only existence matters, so it returns true as soon as any Email row carries this
            // EntryID, whatever the row's contents.
            string sql = "select EmailID From Email Where  entryID = @EntryID";
            DbParameter[] parameters = new DbParameter[]{
            SqlLiteDataOperator.MakeSQLiteParameter("@EntryID", DbType.String, entryID)
            };
            object idObj = GetSingleValue(sql, parameters);
            if (idObj == null)
            {
                return false;
            }
            else
            { return true; }
        }
        /// <summary>
        /// 判断邮件是否已分析
        /// </summary>
        public bool IsAnalyzed(string entryID)
        {
            // Analysis is treated as equivalent to the email having a row in the Email table, so
            // the two checks cannot disagree.
            return IsExist(entryID);
        }

        /// <summary>
        /// 是否拆分成aem
        /// </summary>
        public bool IsSplitAem(int emailID)
        {
            bool splited = false;
            string sql = "select IsSplitAem from email where emailID = " + emailID;
            object obj = _iELMDBOperator.GetSingleValue(sql);
            if (obj == null)
            {
                return false;
            }
            else
            {
                int splitValue = obj.TransformDBValueToIntger();
                splited = splitValue == 1 ? true : false;
                return splited;
            }
        }

        /// <summary>
        /// 判断一封未回复的邮件是否已回复
        /// </summary>
        public bool IsReplied(string entryID)
        {
            bool isReplied = false;
            string sql = "select IsReplied from Email where EntryID = @EntryID";
            DbParameter[] parameters = new DbParameter[]{
            SqlLiteDataOperator.MakeSQLiteParameter("@EntryID", DbType.String, entryID)
            };
            object obj = GetSingleValue(sql, parameters);
            if (obj == null)
            {
                return false;
            }
            else
            {
                int isRepliedValue = obj.TransformDBValueToIntger();
                isReplied = isRepliedValue == 1 ? true : false;
                return isReplied;
            }
        }

        /// <summary>
        /// 判断发件箱邮件是不是已回复的邮件
        /// </summary>
        public bool IsRepliedEmail(int sendEmailID, string emailAddress, string name)
        {
            string sql = "select RpID from recipient Where emailid = " + sendEmailID+" and (rpname = @RpName or emailAddress = @EmailAddress)";
            DbParameter[] parameters = new DbParameter[]{
            SqlLiteDataOperator.MakeSQLiteParameter("@RpName", DbType.String, name ?? string.Empty),
            SqlLiteDataOperator.MakeSQLiteParameter("@EmailAddress", DbType.String, emailAddress ?? string.Empty)
            };
            object obj = GetSingleValue(sql, parameters);
            if (obj == null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Records a pair in EmailRepliedDictionary linking an inbox email to the email that
        /// replied to it; the column for the inbox email is named Email.
        /// </summary>
        public void InsertRepliedEmailID(int inBoxEmailID, int repliedEmailID)
        {
            string strSQL = "INSERT INTO EmailRepliedDictionary (Email, RepliedEmailID) VALUES(@EmailID, @RepliedEmailID)";
            DbParameter[] parameters = new DbParameter[]{
            SqlLiteDataOperator.MakeSQLiteParameter("@EmailID", DbType.Int32, inBoxEmailID),
            SqlLiteDataOperator.MakeSQLiteParameter("@RepliedEmailID", DbType.Int32, repliedEmailID)
            };

            // The affected-row count is not checked, so the caller gets no signal when the insert
            // affects no rows.
            int ret = _iELMDBOperator.ExecuteSql(strSQL, parameters);
        }

        /// <summary>
        /// Stores the enum's integer value in isReplied; TransformDataRowToRelatedEmail maps it
        /// back to a status, and IsReplied treats only 1 as replied.
        /// </summary>
        public void UpdateEmailReplied(int emailID, RelatedEmail.EmailStatus status)
        {
            string strSQL = "Update Email set isReplied =@isReplied where EmailID = @EmailID";
            DbParameter[] parameters = new DbParameter[]{
            SqlLiteDataOperator.MakeSQLiteParameter("@EmailID", DbType.Int32, emailID),
            SqlLiteDataOperator.MakeSQLiteParameter("@isReplied", DbType.Int32, (int)status)
            };

            int ret = _iELMDBOperator.ExecuteSql(strSQL, parameters);
        }

        /// <summary>
        /// 临时邮件信息
        /// </summary>
        public void InsertTempRelatedEmail(string entryID, string storeID)
        {
            string strSQL = "Insert into EmailTemp(EntryID,StoreID) Values(@EntryID, @StoreID)";
            DbParameter[] parameters = new DbParameter[]{
            SqlLiteDataOperator.MakeSQLiteParameter("@EntryID", DbType.String, entryID),
            SqlLiteDataOperator.MakeSQLiteParameter("@StoreID", DbType.String, storeID)
            };

            int ret = _iELMDBOperator.ExecuteSql(strSQL, parameters);

        }
        /// <summary>
        /// 根据entryID 删除临时邮件
        /// </summary>
        public void DeleteTempRelatedEmail(string entryID)
        {
            // Removes every EmailTemp row with this EntryID, so duplicates added by repeated
            // inserts all go at once.
            string strSQL = "Delete From EmailTemp WHERE EntryID = @EntryID";

            DbParameter[] parameters = new DbParameter[]{
            SqlLiteDataOperator.MakeSQLiteParameter("@EntryID", DbType.String, entryID)
            };

            int ret = _iELMDBOperator.ExecuteSql(strSQL, parameters);

        }

        /// <summary>
        /// 获取邮件 emailid,entryid,storeid
        /// </summary>
        public RelatedEmail GetRelatedEmail(string entryID)
        {
            RelatedEmail relatedEmail = new RelatedEmail();
            string strSql = "Select " + SqlRelatedEmailFildeString() + " From Email Where EntryID = @EntryID";
            DbParameter[] parameters = new DbParameter[] { 
             SqlLiteDataOperator.MakeSQLiteParameter("@EntryID", DbType.String, entryID)
            };

            DataTable dt = _iELMDBOperator.GetDataTable(strSql, parameters);
            if (dt != null && dt.Rows.Count > 0)
            {
                // Converting the row also loads recipients, attachments and embedded images, so
                // this call costs four queries in total.
                relatedEmail = TransformDataRowToRelatedEmail(dt.Rows[0]);

            }

            return relatedEmail;
        }

        /// <summary>
        /// Same as the EntryID overload but keyed by EmailID, with the same empty-object result
        /// when nothing matches.
        /// </summary>
        public RelatedEmail GetRelatedEmail(int emailID)
        {
            RelatedEmail relatedEmail = new RelatedEmail();
            string strSql = "Select " + SqlRelatedEmailFildeString() + " From Email Where EmailID = @EmailID";
            DbParameter[] parameters = new DbParameter[] { 
             SqlLiteDataOperator.MakeSQLiteParameter("@EmailID", DbType.Int32, emailID)
            };

            DataTable dt = _iELMDBOperator.GetDataTable(strSql, parameters);
            if (dt != null && dt.Rows.Count > 0)
            {
                relatedEmail = TransformDataRowToRelatedEmail(dt.Rows[0]);

            }

            return relatedEmail;
        }

        /// <summary>
        /// 获取某邮件的所有收件人
        /// </summary>
        public RecipentCollection GetRecipents(int emailID)
        {
            RecipentCollection recipents = new RecipentCollection();
            string strSql = "Select EmailID,RpID,RpName,EmailAddress,RpType From Recipient Where Emailid=@emailID";
            DbParameter[] parameters = new DbParameter[] { 
             SqlLiteDataOperator.MakeSQLiteParameter("@emailID", DbType.Int32, emailID)
            };

            DataTable dt = _iELMDBOperator.GetDataTable(strSql, parameters);
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    Recipient recipent = TransformDataRowToRecipent(row);
                    // Recipients with an empty or null name are left out, so one listed only by
                    // address does not appear in the collection.
                    if (string.IsNullOrEmpty(recipent.RpName))
                    {
                        continue;
                    }
                    recipents.AddSample(recipent);
                }

            }
            return recipents;
        }
        /// <summary>
        /// 获取邮件的附件
        /// </summary>
        public AttachmentCollection GetAttachments(int emailID, RelatedEmail parentRelatedEmail)
        {
            AttachmentCollection attachments = new AttachmentCollection();
            string strSql = "Select AttachID, CreateDateTime, EmailID, FileMD5, FileName, FileSize, ModifiedDateTime, aemId From Attachment Where EmailID = @emailID";
            DbParameter[] parameters = new DbParameter[] { 
             SqlLiteDataOperator.MakeSQLiteParameter("@emailID", DbType.Int32, emailID)
            };

            DataTable dt = _iELMDBOperator.GetDataTable(strSql, parameters);
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    Attachment attach = TransformDataRowToAttachment(row, parentRelatedEmail);
                    // TransformDataRowToAttachment copies EntryID from the parent email, so when
                    // the parent's EntryID is empty every attachment is skipped and the collection
                    // comes back empty.
                    if (string.IsNullOrEmpty(attach.EntryID))
                    {
                        continue;
                    }
                    attachments.Add(attach);


                }

            }

            return attachments;
        }

        /// <summary>
        /// 获取一封邮件的所有嵌入图片
        /// </summary>
        public EmbedlmageCollection GetEmbedImages(int emailID, RelatedEmail parentRelatedEmail)
        {
            EmbedlmageCollection embedImages = new EmbedlmageCollection();
            string strSql = "Select EmailID, ImageID, ImageKey, ImageMD5, ImageName, aemId FROM EmbedImage WHERE EmailID = @EmailID";
            DbParameter[] parameters = new DbParameter[] { 
             SqlLiteDataOperator.MakeSQLiteParameter("@emailID", DbType.Int32, emailID)
            };

            DataTable dt = _iELMDBOperator.GetDataTable(strSql, parameters);
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    // As with attachments, EntryID comes from parentRelatedEmail, so a parent
                    // without an EntryID makes this return an empty collection.
                    EmbedImage embedlImage = TransformDataRowToEmbedImage(row, parentRelatedEmail);
                    if (string.IsNullOrEmpty(embedlImage.EntryID))
                    {
                        continue;
                    }
                    embedImages.AddSample(embedlImage);


                }

            }
            return embedImages;

        }
        /// <summary>
        /// 获取一批邮件的所有内嵌图片
        /// </summary>
        public EmbedlmageCollection GetEmbedImages(int[] emailIDs)
        {
            EmbedlmageCollection entryList = new EmbedlmageCollection();
            string ids = string.Empty;
            // The loop variable holds email IDs despite its name; the IDs are ints, so they are
            // concatenated straight into the IN list.
            foreach (int entryID in emailIDs)
            {
                ids += entryID + ",";
            }
            bool idsIsNullOrEmpty = string.IsNullOrEmpty(ids);
            if (!idsIsNullOrEmpty)
            {
                // Drops the trailing comma: for { 3, 7 } the loop builds "3,7," and this leaves
                // "3,7".
                ids = ids.Remove(ids.Length - 1);
            }

            string sql = "Select EmailID, ImageID, ImageKey, ImageMD5, ImageName, aemId FROM EmbedImage WHERE EmailID in ( " + ids + ")";
            DataTable dt = _iELMDBOperator.GetDataTable(sql);
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    EmbedImage embedImage = TransformDataRowToEmbedImage(row, new RelatedEmail());
                    entryList.AddSample(embedImage);
                }
            }
            return entryList;
        }

        /// <summary>
        /// 删除一封邮件
        /// </summary>
        public void DeleteRelatedEmail(string entryID)
        {
            // GetEmailID returns -1 when the EntryID is unknown, and the method then stops without
            // touching either database.
            int emailID = GetEmailID(entryID);
            if (emailID <= 0) { return; }            
            string strSQL = "Delete From AemHtmContent Where EmailID = @emailID";
            DbParameter[] parameters = new DbParameter[] { 
            SqlLiteDataOperator.MakeSQLiteParameter("@emailID", DbType.Int32, emailID)};
            string strSQL1 = "Delete From CEMStyle WHERE EmailID = @emailID";
            DbParameter[] parameters1 = new DbParameter[] { 
            SqlLiteDataOperator.MakeSQLiteParameter("@emailID", DbType.Int32, emailID)};
            // The content-database deletes only need EmailID, so they run as their own batch on
            // the other operator before anything in the ELM database is removed.
            var transactionDic = new System.Collections.Hashtable();
            // Hashtable.Add throws on a duplicate key, and the SQL text is the key, so each
            // statement in a batch must be distinct text.
            transactionDic.Add(strSQL, parameters);
            transactionDic.Add(strSQL1, parameters1);
            _iContentDBOperator.ExecuteTransactions(transactionDic);

            var deleteDic = new System.Collections.Hashtable();
            // aem_Contact rows are found through aementity, so this must run before aementity is
            // deleted or they could no longer be reached.
            string sqlAem_Contact = @"Delete from aem_Contact where aemid in ( select aemid from aemEntity where emailid in (select emailID from email  where entryID=@entryid))";
            DbParameter[] parameterAemContact = new DbParameter[] { 
            SqlLiteDataOperator.MakeSQLiteParameter("@entryid", DbType.String, entryID)};
            deleteDic.Add(sqlAem_Contact, parameterAemContact);
            // A Hashtable runs its statements in hash order, so the steps that depend on each
            // other go in separate batches: aem_Contact (found through aemEntity), then the rows
            // found through Email, then the Email row itself.
            _iELMDBOperator.ExecuteTransactions(deleteDic);
            deleteDic = new System.Collections.Hashtable();

            // This batch and the ones below find their rows through the Email table by EntryID, so
            // they must run while the Email row still exists.
            string sqlAemEntityInfo = @"Delete from aementity  where emailid in  (select emailID from email  where entryID=@entryID)";
            DbParameter[] parameterAemEntityInfo = new DbParameter[] { 
            SqlLiteDataOperator.MakeSQLiteParameter("@entryid", DbType.String, entryID)};
            deleteDic.Add(sqlAemEntityInfo, parameterAemEntityInfo);

            string deleteAttachmentSQL = @"Delete from attachment  where emailid in (select emailID from email  where entryID=@entryID)";
            DbParameter[] deleteAttachmentParam = new DbParameter[] { 
            SqlLiteDataOperator.MakeSQLiteParameter("@entryid", DbType.String, entryID)};
            deleteDic.Add(deleteAttachmentSQL, deleteAttachmentParam);

            string deleteEmbedImageSQL = @"Delete from EmbedImage  where emailid in (select emailID from email  where entryID=@entryID)";
            DbParameter[] deleteEmbedImageParam = new DbParameter[] { 
            SqlLiteDataOperator.MakeSQLiteParameter("@entryid", DbType.String, entryID)};
            deleteDic.Add(deleteEmbedImageSQL, deleteEmbedImageParam);
            string deleteCemCustModeSql = @"Delete from CemCustMode where emailid in (select emailID from email  where entryID=@entryID)";
            DbParameter[] deleteCemCustModeParam = new DbParameter[] { 
            SqlLiteDataOperator.MakeSQLiteParameter("@entryid", DbType.String, entryID)};
            deleteDic.Add(deleteCemCustModeSql, deleteCemCustModeParam);
            _iELMDBOperator.ExecuteTransactions(deleteDic);
            deleteDic = new System.Collections.Hashtable();
            // The Email row goes last, by EmailID, after every table whose subqueries look it up
            // through Email has been cleared.
            string deleteEmailSQL = "Delete From Email Where EmailID = @EmailID";
            DbParameter[] deleteEmailParam = new DbParameter[] { 
            SqlLiteDataOperator.MakeSQLiteParameter("@emailID", DbType.Int32, emailID)
            };
            deleteDic.Add(deleteEmailSQL, deleteEmailParam);

            _iELMDBOperator.ExecuteTransactions(deleteDic);
        }
        /// <summary>
        /// 数据库行转换成相关邮件
        /// </summary>
        public RelatedEmail TransformDataRowToRelatedEmail(DataRow row)
        {

            RelatedEmail relatedEmail = new RelatedEmail();
            relatedEmail.EmailID = row["EmailID"].TransformDBValueToIntger();            
            relatedEmail.EntryID = row["EntryID"].TransformDBValueToString();
            relatedEmail.StoreID = row["StoreID"].TransformDBValueToString();            
            string subject = row["Subject"].TransformDBValueToString();
            // Swaps the placeholders "&124;" and "&123;" in the stored subject back to "%" and
            // "#".
            subject = subject.Replace("&124;", "%");
            subject = subject.Replace("&123;", "#");
            relatedEmail.Subject = subject;
            relatedEmail.SendEmailAddress = row["FromAddress"].TransformDBValueToString();
            relatedEmail.SendName = row["FromName"].TransformDBValueToString();
            // SentDateTime and ReceivedDateTime are stored as seconds and converted with the
            // SecondsToDateTime extension.
            relatedEmail.SendOnTime = row["SentDateTime"].TransformDBValueToLong().SecondsToDateTime();
            relatedEmail.ReceivedTime = row["ReceivedDateTime"].TransformDBValueToLong().SecondsToDateTime();
            relatedEmail.ContentSynopsis = row["ContentSynopsis"].TransformDBValueToString();
            // Any non-zero stored value counts as unread.
            relatedEmail.IsUnRead = row["isUnRead"].TransformDBValueToIntger() == 0 ? false : true;
            int isRepliedValue = row["isReplied"].TransformDBValueToIntger();
            // IsReplied is true for any non-zero value, while Status keeps the exact enum; an
            // unrecognized non-zero value therefore gives IsReplied true but Status NoReplied.
            relatedEmail.IsReplied = isRepliedValue == 0 ? false : true;
            switch (isRepliedValue)
            {
                case (int)RelatedEmail.EmailStatus.NoReplied:
                    relatedEmail.Status=RelatedEmail.EmailStatus.NoReplied;
                    break;
                case (int)RelatedEmail.EmailStatus.Replied:
                    relatedEmail.Status=RelatedEmail.EmailStatus.Replied;
                    break;
                case (int)RelatedEmail.EmailStatus.NoNeedToReply:
                    relatedEmail.Status=RelatedEmail.EmailStatus.NoNeedToReply;
                    break;
                default:
                    relatedEmail.Status=RelatedEmail.EmailStatus.NoReplied;
                    break;
            }
            relatedEmail.Size = row["Size"].TransformDBValueToIntger();

            // Integers that match no EmailStoreTypes case become Unkown rather than raising an
            // error.
            switch (row["EmailType"].TransformDBValueToIntger())
            {
                case (int)RelatedEmail.EmailStoreTypes.AccountReceive:
                    relatedEmail.relatedEmailType = RelatedEmail.EmailStoreTypes.AccountReceive;
                    break;
                case (int)RelatedEmail.EmailStoreTypes.AccountSend:
                    relatedEmail.relatedEmailType = RelatedEmail.EmailStoreTypes.AccountSend;
                    break;
                case (int)RelatedEmail.EmailStoreTypes.Other:
                    relatedEmail.relatedEmailType = RelatedEmail.EmailStoreTypes.Other;
                    break;
                default:
                    relatedEmail.relatedEmailType = RelatedEmail.EmailStoreTypes.Unkown;
                    break;
            }
            // These calls need EmailID and EntryID already set above; attachments and images take
            // their EntryID from this object.
            relatedEmail.Recipents = GetRecipents(relatedEmail.EmailID);
            relatedEmail.Attachments = GetAttachments(relatedEmail.EmailID, relatedEmail);
            relatedEmail.EmbedImages = GetEmbedImages(relatedEmail.EmailID, relatedEmail);
            return relatedEmail;


        }
        /// <summary>
        /// 数据库行转换为收件人数据对象
        /// </summary>
        public Recipient TransformDataRowToRecipent(DataRow row)
        {
            Recipient recipent = new Recipient();
            recipent.RpName = row["RpName"].TransformDBValueToString();
            recipent.EmailAddress = row["EmailAddress"].TransformDBValueToString();
            int rpType = row["RpType"].TransformDBValueToIntger();
            // Enum.ToObject does not validate, so a stored RpType that matches no RecipientTypes
            // member becomes an unnamed enum value instead of throwing.
            recipent.RpType = (Recipient.RecipientTypes)Enum.ToObject(typeof(Recipient.RecipientTypes), rpType);
            return recipent;
        }
        /// <summary>
        /// 数据库行转换位附件数据对象
        /// </summary>
        public Attachment TransformDataRowToAttachment(DataRow row, RelatedEmail parentRelatedEmail)
        {
            // aemId and AttachID are selected by GetAttachments but not read here; EntryID is
            // taken from the parent email, not from the attachment row.
            Attachment attach = new Attachment
            {
                FileMD5 = row["FileMD5"].TransformDBValueToString(),
                EmailID = row["EmailID"].TransformDBValueToIntger(),
                FileName = row["FileName"].TransformDBValueToString(),
                FileSize = row["FileSize"].TransformDBValueToIntger(),
                FileCreatedTime = row["CreateDateTime"].TransformDBValueToLong().SecondsToDateTime(),
                FileModifiedTime = row["ModifiedDateTime"].TransformDBValueToLong().SecondsToDateTime(),
                parentRelatedEmail = parentRelatedEmail,
                EntryID = parentRelatedEmail.EntryID
            };
            return attach;
        }
        /// <summary>
        /// 数据库行转换为内嵌图片数据对象
        /// </summary>
        public EmbedImage TransformDataRowToEmbedImage(DataRow row, RelatedEmail parentRelatedEmail)
        {
            // ImageID and aemId are selected but not mapped; EntryID comes from the parent, so
            // images loaded with a blank parent carry whatever EntryID a new RelatedEmail has.
            EmbedImage embedImage = new EmbedImage
            {
                EmailID = row["EmailID"].TransformDBValueToIntger(),
                ImageMD5 = row["ImageMD5"].TransformDBValueToString(),
                ImageName = row["ImageName"].TransformDBValueToString(),
                ImageKey = row["ImageKey"].TransformDBValueToString(),
                parentRelatedEmail = parentRelatedEmail,
                EntryID = parentRelatedEmail.EntryID
            };
            return embedImage;

        }
        #endregion

        /// <summary>
        /// Returns the first column of the first row, or null when the table is null, has no rows
        /// or has no columns. A DBNull cell is returned as DBNull.Value, not null.
        /// </summary>
        private object GetSingleValue(string sql, DbParameter[] parameters)
        {
            DataTable dt = _iELMDBOperator.GetDataTable(sql, parameters);
            if (dt != null && dt.Rows.Count > 0 && dt.Columns.Count > 0)
            {
                return dt.Rows[0][0];
            }
            return null;
        }

    }
}
