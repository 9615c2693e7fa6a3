/*
 * Builds lists of related mails from the ELM database by running one parameterised query and
 * turning each row into a RelatedEmail through the shared RelatedEmailBusines. Each public loader
 * passes its SQL, one parameter name and its value to getRelatedEmails, which picks the parameter
 * type from the value. The conversation loaders key on an Outlook EntryID, and the reply-log
 * methods key on an EmailID. The content database is never queried in this class; it only reaches
 * RelatedEmailBusines.
 */
using System.Data;
using System.Data.Common;
using GarneVo.DataOperator;
using GarneVo.DataSource;
using GarneVo.Utils;

namespace GarneVo.Business
{
    /// <summary>
    /// Loads the mails of a conversation (large: same subject or same content; medium: same
    /// subject; small: same content; custom: subject mask) and the replies logged for a mail. The
    /// conversation queries are those of the older RelatedEmailsTableAdapter.
    /// </summary>
    public class ConversationBusiness
    {
        /// <summary>
        /// Every query in this class runs on this operator.
        /// </summary>
        private IDataBaseOperator _iELMDBOperator;

        /// <summary>
        /// The same converter instance is handed out through EmailBusines.
        /// </summary>
        private RelatedEmailBusines _relatedEmailBusines;

        public RelatedEmailBusines EmailBusines { get { return _relatedEmailBusines; } }

        /// <summary>On the working databases (as the older analysis, 002, makes it).</summary>
        public ConversationBusiness()
            : this(Properties.Settings.Default.ELMDBOperator, Properties.Settings.Default.ContentDBOperator)
        {
        }

        /// <summary>
        /// Both operators go to RelatedEmailBusines; only the ELM one is kept for this class's own
        /// queries.
        /// </summary>
        public ConversationBusiness(IDataBaseOperator iELMDBOperator, IDataBaseOperator iContentDBOperator)
        {
            _iELMDBOperator = iELMDBOperator;
            _relatedEmailBusines = new RelatedEmailBusines(iELMDBOperator, iContentDBOperator);
        }

        /// <summary>
        /// Unites three sets: mails with the same trimmed subject, the mail itself, and mails whose
        /// aemType 0 entity has the same substanceMD5 as the mail's own. UNION drops duplicate
        /// rows, so a mail that matches by both subject and content appears once. Subjects trimmed
        /// to '' or 'EMPTY' never match, so mails without a real subject do not all form one
        /// conversation. The mail itself is selected separately, so it still comes back in that
        /// case. With an unknown entryID each subquery gives NULL, nothing compares equal, and the
        /// result is empty.
        /// </summary>
        public RelatedEmailCollection LoadLargeRelatedEmails(string entryID)
        {
            return getRelatedEmails(@"SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, 
      EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, 
      isReplied, Size
FROM Email
WHERE (SubjectTrim <> 'EMPTY') AND (SubjectTrim <> '') AND (SubjectTrim =
          (SELECT SubjectTrim
         FROM Email Email_4
         WHERE (EntryID = @entryID)))
UNION
SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, 
      EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, 
      isReplied, Size
FROM Email Email_3
WHERE (EntryID = @entryID)
UNION
SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, 
      EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, 
      isReplied, Size
FROM Email Email_2
WHERE (EmailID IN
          (SELECT EmailID
         FROM AEMEntity N
         WHERE (aemType = 0) AND 
               (N.substanceMD5 <> 'D41D8CD98F00B204E9800998ECF8427E') AND 
               (N.substanceMD5 =
                   (SELECT B.substanceMD5
                  FROM Email A INNER JOIN
                        AEMEntity B ON A.EmailID = B.EmailID
                  WHERE (A.EntryID = @entryID) AND (B.aemType = 0)))
         UNION
         SELECT EmailID
         FROM Email Email_1
         WHERE (EntryID = @entryID)))", "@entryID", entryID);
        }

        /// <summary>
        /// This is the large query without its content branch: the mail plus the mails that share
        /// its trimmed subject, with the same '' and 'EMPTY' exclusion.
        /// </summary>
        public RelatedEmailCollection LoadMediumRelatedEmails(string entryID)
        {
            return getRelatedEmails(@"SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, 
      EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, 
      isReplied, Size
FROM Email
WHERE (SubjectTrim <> 'EMPTY') AND (SubjectTrim <> '') AND (SubjectTrim =
          (SELECT SubjectTrim
         FROM Email Email_2
         WHERE (EntryID = @entryID)))
UNION
SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, 
      EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, 
      isReplied, Size
FROM Email Email_1
WHERE (EntryID = @entryID)", "@entryID", entryID);
        }

        /// <summary>
        /// This is the content branch alone, with one fixed hash value excluded. The mail's own
        /// EmailID sits in the inner UNION, so the mail is returned even when it has no aemType 0
        /// entity.
        /// </summary>
        public RelatedEmailCollection LoadSmailRelatedEmails(string entryID)
        {
            return getRelatedEmails(@"SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, 
      EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, 
      isReplied, Size
FROM Email Email_3
WHERE (EntryID = @entryID)
UNION
SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, 
      emailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, 
      isReplied, Size
FROM Email Email_2
WHERE (EmailID IN
          (SELECT EmailID
         FROM AEMEntity N
         WHERE (aemType = 0) AND 
               (N.substanceMD5 <> 'D41D8CD98F00B204E9800998ECF8427E') AND 
               (N.substanceMD5 =
                   (SELECT B.substanceMD5
                  FROM Email A INNER JOIN
                        AEMEntity B ON A.EmailID = B.EmailID
                  WHERE (A.EntryID = @entryID) AND (B.aemType = 0)))
         UNION
         SELECT EmailID
         FROM Email Email_1
         WHERE (EntryID = @entryID)))", "@entryID", entryID);
        }

        /// <summary>
        /// The mails whose trimmed subject fits the mode's subject mask.
        /// </summary>
        public RelatedEmailCollection LoadCustomRelatedEmails(CEMCustomMode customMode)
        {
            // The mode's condition goes through ProjectUtils.TransformConditionToSqlCondition and
            // is bound as a string parameter. No starting mail is involved, so the result holds
            // only the mask matches.
            return getRelatedEmails("SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, " +
                "\r\n      EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, \r\n    " +
                "  isReplied,Size FROM Email WHERE (SubjectTrim LIKE @Condition)", "@Condition",
                ProjectUtils.TransformConditionToSqlCondition(customMode.Condition));
        }

        /// <summary>
        /// The Tag logged for a reply or forward (0 reply, 1 forward), or -1 when the mail is
        /// neither.
        /// </summary>
        public int GetRepliedRelatedEmailTag(int emailID)
        {
            object tag = _iELMDBOperator.GetSingleValue("SELECT Tag FROM EmailReplyLog WHERE RepliedEmailID = @EmailID",
                new DbParameter[] { SqlLiteDataOperator.MakeSQLiteParameter("@EmailID", DbType.Int32, emailID) });
            // A null from GetSingleValue becomes -1; any other value is converted to an int.
            return tag == null ? -1 : tag.TransformDBValueToIntger();
        }

        /// <summary>
        /// The mails logged as replies or forwards of the given mail, newest first.
        /// </summary>
        public RelatedEmailCollection GetRepliedRelatedEmails(int emailID)
        {
            // Reads EmailReplyLog from the received side: each row whose ReceivedEmailID is the
            // given mail yields its RepliedEmailID. The column list comes from
            // RelatedEmailBusines, so the rows fit TransformDataRowToRelatedEmail.
            return getRelatedEmails("SELECT " + RelatedEmailBusines.SqlRelatedEmailFildeString() +
                " FROM Email WHERE EmailID IN (SELECT RepliedEmailID FROM EmailReplyLog WHERE ReceivedEmailID = @EmailID) ORDER BY SentDateTime DESC",
                "@EmailID", emailID);
        }

        private RelatedEmailCollection getRelatedEmails(string sql, string paraName, object value)
        {
            RelatedEmailCollection relatedEmails = new RelatedEmailCollection();
            // The parameter type follows the value. A boxed int, as from the EmailID methods,
            // binds as Int32. Anything else, null included, binds as String, which covers the
            // EntryID and the LIKE mask.
            DataTable dt = _iELMDBOperator.GetDataTable(sql, new DbParameter[] {
                SqlLiteDataOperator.MakeSQLiteParameter(paraName, value is int ? DbType.Int32 : DbType.String, value) });
            // Rows are added in the order the query returns them, so the ORDER BY of
            // GetRepliedRelatedEmails carries into the collection.
            foreach (DataRow row in dt.Rows)
            {
                relatedEmails.Add(_relatedEmailBusines.TransformDataRowToRelatedEmail(row));
            }
            return relatedEmails;
        }
    }
}
