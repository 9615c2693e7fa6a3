/*
 * Builds SQL queries that find attachments and turns each returned row into an Attachment linked
 * to its related email. The queries match either all emails fitting the filter conditions, or
 * emails by sender address, recipient address, sender domain or recipient domain. Each participant
 * search has a wrapper taking a Participant that forwards its addresses to the overload doing the
 * work. That overload gets a quoted, comma-separated IN list from one of two private helpers and
 * runs the query through the injected database operator. When isAll is false, the query asks for
 * one row more than the cap, and that extra row sets isComplated to false; when isAll is true, the
 * filter conditions are appended instead and no limit applies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using GarneVo.DataOperator;
using GarneVo.DataSource;
using GarneVo.Utils;


namespace GarneVo.Business
{
    public class SearchAttachmentBusiness : SearchBusiness
    {
        /// <summary>
        /// Cap on attachments returned by a participant search when isAll is false; those queries
        /// ask for nMaxRecount+1 rows, so a 41st row tells the caller the list was cut at 40.
        /// </summary>
        private const int nMaxRecount = 40;

        /// <summary>
        /// Database operator that runs every query in this class; the same instance is also handed
        /// to RelatedEmailBusines.
        /// </summary>
        IDataBaseOperator _iELMDBOperator = null;

        /// <summary>
        /// Looks up the email an attachment belongs to and turns a result row into an Attachment;
        /// every search method uses this one instance for both steps.
        /// </summary>
        private RelatedEmailBusines _relatedEmailBusines;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="iELMDBOperator"></param>
        /// <param name="iContentDBOperator"></param>
        public SearchAttachmentBusiness(IDataBaseOperator iELMDBOperator, IDataBaseOperator iContentDBOperator)
        {
            _iELMDBOperator = iELMDBOperator;
            // The field is assigned first so the helper shares the same operator that this class
            // queries with.
            _relatedEmailBusines = new RelatedEmailBusines(_iELMDBOperator, iContentDBOperator);
        }

        /// <summary>
        /// 根据条件查询所有的附件
        /// </summary>
        /// <param name="conditions"></param>
        /// <returns></returns>
        public AttachmentCollection SearchAllAttachments(List<SearchBusiness.FilterCondition> conditions)
        {
            string strWhere = string.Empty;
            string strOrderby = string.Empty;
            string strTopSql = string.Empty;
            AttachmentCollection aResult = new AttachmentCollection();

            string sql = string.Empty;
            DataTable dataTableResult = new DataTable();

            // The returned text is placed directly after "From Email", so when it is not empty it
            // has to begin with its own WHERE for the SQL to be valid; the participant searches
            // pass false and put the text after their own where clause instead.
            string strCondition = MakeConditions(conditions, true);

            // The inner query groups the attachments of matching emails by FileMD5 and keeps one
            // attachid per group, so a file with the same content attached to many emails appears
            // once; which attachid survives a group is left to the database.
            sql = @"Select AttachID, FileMD5, FileName, FileSize, CreateDateTime, ModifiedDateTime, EmailID, aemID " +
                    "FROM Attachment "
                    +" where attachid in (select attachid from attachment Where emailID in ( select emailID From Email "+strCondition+" ) group by FileMD5) ";

            // A failed query is shown through Errors.Show and yields an empty collection instead
            // of an exception reaching the caller.
            try
            {
                dataTableResult = this._iELMDBOperator.GetDataTable(sql);
            }
            catch(Exception ex)
            {
                Errors.Show(ex);
                return aResult;
            }

            // A null or empty table skips the loop and returns the empty collection.
            if (dataTableResult != null && dataTableResult.Rows.Count > 0)
            {

                foreach (DataRow dataRow in dataTableResult.Rows)
                {
                    int iEmailId = DataUtils.TransformDBValueToIntger(dataRow["EmailID"]);
                    // Rows whose EmailID converts to 0 or less are dropped before any
                    // related-email lookup is made for them.
                    if (iEmailId <= 0) { continue; }

                    // One lookup is made per row, so a result of n rows costs n calls on top of
                    // the main query.
                    RelatedEmail relatedEmail = _relatedEmailBusines.GetRelatedEmail(iEmailId);

                    Attachment attachment = _relatedEmailBusines.TransformDataRowToAttachment(dataRow, relatedEmail);
                    // A second guard against repeats on top of the FileMD5 grouping; what counts
                    // as equal is decided by AttachmentCollection.Contains.
                    if (aResult.Contains(attachment)) { continue; }

                    aResult.Add(attachment);
                }
            }

            return aResult;
        }

        /// <summary>
        /// 通过参与者查询附件
        /// </summary>
        /// <param name="participant"></param>
        /// <param name="isAll"></param>
        /// <param name="conditions"></param>
        /// <returns></returns>
        public AttachmentCollection SearchAttachmentsWithParticipant(Participant participant, bool isAll, List<SearchBusiness.FilterCondition> conditions, out bool isComplated)
        {
            // Only the participant's Name and Emails are passed on; the overload builds its IN
            // list from Emails alone.
            AttachmentCollection aResult = SearchAttachmentsWithParticipant(participant.Name, participant.Emails, isAll, conditions, out isComplated);

            return aResult;
        }

        /// <summary>
        /// 通过参与者查询附件
        /// </summary>
        /// <param name="name"></param>
        /// <param name="participantEmails"></param>
        /// <param name="isAll"></param>
        /// <param name="conditions"></param>
        /// <returns></returns>
        public AttachmentCollection SearchAttachmentsWithParticipant(string name, ParticipantEmailAddressCollection participantEmails, bool isAll, List<SearchBusiness.FilterCondition> conditions, out bool isComplated)
        {
            string strWhere = string.Empty;

            // Sender addresses become the quoted list that replaces {0} in the FromAddress IN
            // clause.
            string strParticipantCompare = compareParticipantEmail(participantEmails);

            AttachmentCollection aResult = new AttachmentCollection();
            string sql = string.Empty;
            DataTable dataTableResult = new DataTable();

            if (isAll)
            {
                // In this branch the conditions follow the IN list inside the same where clause,
                // so when not empty they have to start with a connector such as AND.
                string strCondition = MakeConditions(conditions, false);
                sql = "Select AttachID, FileMD5, FileName, FileSize, CreateDateTime, ModifiedDateTime, EmailID, aemID " +
                    "FROM Attachment " +
                    "where attachid in (select attachid from attachment Where emailID in ( select emailID From Email where FromAddress in ({0})" + strCondition + ") group by FileMD5 )";
            }
            else
            {
                // No filter conditions apply here; the query is capped at "limit 0,41" so an
                // overflow can be detected below.
                sql = "Select AttachID, FileMD5, FileName, FileSize, CreateDateTime, ModifiedDateTime, EmailID, aemID " +
                    "FROM Attachment " +
                    "where attachid in (select attachid from attachment  Where emailID in ( select emailID From Email where FromAddress in ({0})) group by FileMD5 ) " +
                    "limit 0," + (nMaxRecount+1).ToString();
            }

            sql = string.Format(sql, strParticipantCompare);

            try
            {
                dataTableResult = this._iELMDBOperator.GetDataTable(sql);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
                // The out parameter must be set on every path before returning; a failed query is
                // reported as complete with an empty result.
                isComplated = true;
                return aResult;
            }

            if (dataTableResult != null)
            {
                if (!isAll)
                {
                    // Worked case: 41 rows come back, the last is removed so 40 remain, and
                    // isComplated is false; 40 or fewer rows mean everything was returned.
                    if (dataTableResult.Rows.Count >= (nMaxRecount + 1))
                    {
                        dataTableResult.Rows.Remove(dataTableResult.Rows[dataTableResult.Rows.Count - 1]);
                        isComplated = false;
                    }
                    else
                    {
                        isComplated = true;
                    }
                }
                else
                {
                    // Without a limit the result is always whole, so isComplated is true.
                    isComplated = true;
                }

                foreach (DataRow dataRow in dataTableResult.Rows)
                {
                    int iEmailId = DataUtils.TransformDBValueToIntger(dataRow["EmailID"]);
                    // Same row handling as SearchAllAttachments: skip rows without a positive
                    // EmailID, attach the related email, drop repeats.
                    if (iEmailId <= 0) { continue; }

                    RelatedEmail relatedEmail = _relatedEmailBusines.GetRelatedEmail(iEmailId);

                    Attachment attachment = _relatedEmailBusines.TransformDataRowToAttachment(dataRow, relatedEmail);
                    if (aResult.Contains(attachment)) { continue; }

                    aResult.Add(attachment);
                }
            }
            else
            {
                // A null table is treated as a finished search with nothing found.
                isComplated = true;
            }
            

            return aResult;
        }

        /// <summary>
        /// 通过收件人查询附件
        /// </summary>
        /// <param name="participant"></param>
        /// <param name="isAll"></param>
        /// <param name="conditions"></param>
        /// <returns></returns>
        public AttachmentCollection SearchAttachmentsWithToParticipant(Participant participant, bool isAll, List<SearchBusiness.FilterCondition> conditions, out bool isComplated)
        {

            // Forwards to the address overload below, which searches by recipient rather than
            // sender.
            AttachmentCollection aResult = SearchAttachmentsWithToParticipant(participant.Name, participant.Emails, isAll, conditions, out isComplated);

            return aResult;
        }

        /// <summary>
        /// 通过收件人查询附件
        /// </summary>
        /// <param name="name"></param>
        /// <param name="participantEmails"></param>
        /// <param name="isAll"></param>
        /// <param name="conditions"></param>
        /// <returns></returns>
        public AttachmentCollection SearchAttachmentsWithToParticipant(string name, ParticipantEmailAddressCollection participantEmails, bool isAll, List<SearchBusiness.FilterCondition> conditions, out bool isComplated)
        {
            string strWhere = string.Empty;

            // Recipient addresses are matched against the Recipient table rather than the email's
            // FromAddress.
            string strParticipantCompare = compareParticipantEmail(participantEmails);

            AttachmentCollection aResult = new AttachmentCollection();
            string sql = string.Empty;
            DataTable dataTableResult = new DataTable();

            if (isAll)
            {
                string strCondition = MakeConditions(conditions, false);
                // An email matches when any of its Recipient rows has one of the addresses and its
                // emailType is 1; the filter conditions are appended after that test.
                sql = "Select AttachID, FileMD5, FileName, FileSize, CreateDateTime, ModifiedDateTime, EmailID, aemID " +
                    "FROM Attachment " +
                    "where attachid in (select attachid from attachment Where emailID in ( Select EmailID From email where EmailID in (Select EmailID From Recipient WHERE EmailAddress in ({0}))  And emailType =1" +
                    strCondition + ") group by FileMD5)";
            }
            else
            {
                // Same recipient test without filter conditions, capped at nMaxRecount+1 rows.
                sql = "Select AttachID, FileMD5, FileName, FileSize, CreateDateTime, ModifiedDateTime, EmailID, aemID " +
                    "FROM Attachment " +
                    "where attachid in (select attachid from attachment Where emailID in ( Select EmailID From email where EmailID in (Select EmailID From Recipient WHERE EmailAddress in ({0}))   And emailType =1 ) group by FileMD5) " +
                    "limit 0," + (nMaxRecount+1).ToString();
            }

            sql = string.Format(sql, strParticipantCompare);
            
            try
            {
                dataTableResult = this._iELMDBOperator.GetDataTable(sql);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
                isComplated = true;
                return aResult;
            }

            if (dataTableResult != null)
            {
                if (!isAll)
                {
                    // Same overflow rule as the sender search: a 41st row is removed and marks the
                    // list as incomplete.
                    if (dataTableResult.Rows.Count >= (nMaxRecount+1))
                    {
                        dataTableResult.Rows.Remove(dataTableResult.Rows[dataTableResult.Rows.Count - 1]);
                        isComplated = false;
                    }
                    else
                    {
                        isComplated = true;
                    }
                }
                else
                {
                    isComplated = true;
                }

                foreach (DataRow dataRow in dataTableResult.Rows)
                {
                    // Rows are handled exactly as in the other searches; the order of the loop
                    // keeps the database's row order minus skipped and repeated rows.
                    int iEmailId = DataUtils.TransformDBValueToIntger(dataRow["EmailID"]);
                    if (iEmailId <= 0) { continue; }
                    RelatedEmail relatedEmail = _relatedEmailBusines.GetRelatedEmail(iEmailId);

                    Attachment attachment = _relatedEmailBusines.TransformDataRowToAttachment(dataRow, relatedEmail);
                    if (aResult.Contains(attachment)) { continue; }

                    aResult.Add(attachment);
                }
            }
            else
            {
                isComplated = true;
            }

            return aResult;

        }

        /// <summary>
        /// 通过参与者单位查询附件
        /// </summary>
        /// <param name="participant"></param>
        /// <param name="isAll"></param>
        /// <param name="conditions"></param>
        /// <returns></returns>
        public AttachmentCollection SearchAttachmentsWithParticipantCompany(Participant participant, bool isAll, List<SearchBusiness.FilterCondition> conditions, out bool isComplated)
        {
            // Only the addresses are forwarded, since the domain search does not use the
            // participant's name.
            AttachmentCollection aResult = SearchAttachmentsWithParticipantCompany(participant.Emails, isAll, conditions, out isComplated);

            return aResult;
        }

        /// <summary>
        /// 通过参与者单位查询附件
        /// </summary>
        /// <param name="participantEmails"></param>
        /// <param name="isAll"></param>
        /// <param name="conditions"></param>
        /// <returns></returns>
        public AttachmentCollection SearchAttachmentsWithParticipantCompany(ParticipantEmailAddressCollection participantEmails, bool isAll, List<SearchBusiness.FilterCondition> conditions, out bool isComplated)
        {
            string strWhere = string.Empty;

            // Domains, not full addresses, are compared here; repeated domains are collapsed into
            // one entry.
            string strParticipantCompare = compareParticipantDomain(participantEmails);

            AttachmentCollection aResult = new AttachmentCollection();
            string sql = string.Empty;
            DataTable dataTableResult = new DataTable();

            if (isAll)
            {
                string strCondition = MakeConditions(conditions, false);

                // Emails are matched on their domain column against the domain list, with the
                // filter conditions appended after the IN clause.
                sql = "Select AttachID, FileMD5, FileName, FileSize, CreateDateTime, ModifiedDateTime, EmailID, aemID " +
                    "FROM Attachment " +
                    "where attachid in (select attachid from attachment Where emailID in ( Select EmailID From email where domain in ({0})" + strCondition + ") group by FileMD5)";
            }
            else
            {
                sql = "Select AttachID, FileMD5, FileName, FileSize, CreateDateTime, ModifiedDateTime, EmailID, aemID " +
                    "FROM Attachment " +
                    "where attachid in (select attachid from attachment Where emailID in ( Select EmailID From email where domain in ({0})) group by FileMD5) " +
                    "limit 0," + (nMaxRecount+1).ToString();
            }

            // {0} receives the domain list, for example 'ex.com','y.org'.
            sql = string.Format(sql, strParticipantCompare, strWhere);

            try
            {
                dataTableResult = this._iELMDBOperator.GetDataTable(sql);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
                isComplated = true;
                return aResult;
            }

            if (dataTableResult != null)
            {
                if (!isAll)
                {
                    // A full page of 41 rows loses its last row and sets isComplated to false, as
                    // in the other capped searches.
                    if (dataTableResult.Rows.Count >= (nMaxRecount+1))
                    {
                        dataTableResult.Rows.Remove(dataTableResult.Rows[dataTableResult.Rows.Count - 1]);
                        isComplated = false;
                    }
                    else
                    {
                        isComplated = true;
                    }
                }
                else
                {
                    isComplated = true;
                }

                foreach (DataRow dataRow in dataTableResult.Rows)
                {
                    int iEmailId = DataUtils.TransformDBValueToIntger(dataRow["EmailID"]);
                    if (iEmailId <= 0) { continue; }

                    RelatedEmail relatedEmail = _relatedEmailBusines.GetRelatedEmail(iEmailId);

                    Attachment attachment = _relatedEmailBusines.TransformDataRowToAttachment(dataRow, relatedEmail);
                    if (aResult.Contains(attachment)) { continue; }

                    aResult.Add(attachment);
                }
            }
            else
            {
                isComplated = true;
            }
            

            return aResult;
        }

        /// <summary>
        /// 通过收件人单位查询附件
        /// </summary>
        /// <param name="participant"></param>
        /// <param name="isAll"></param>
        /// <param name="conditions"></param>
        /// <returns></returns>
        public AttachmentCollection SearchAttachmentsWithToParticipantCompany(Participant participant, bool isAll, List<SearchBusiness.FilterCondition> conditions, out bool isComplated)
        {
            AttachmentCollection aResult = SearchAttachmentsWithToParticipantCompany(participant.Emails, isAll, conditions, out isComplated);

            return aResult;
        }

        /// <summary>
        /// 通过收件人单位查询附件
        /// </summary>
        /// <param name="participantEmails"></param>
        /// <param name="isAll"></param>
        /// <param name="conditions"></param>
        /// <returns></returns>
        public AttachmentCollection SearchAttachmentsWithToParticipantCompany(ParticipantEmailAddressCollection participantEmails, bool isAll, List<SearchBusiness.FilterCondition> conditions, out bool isComplated)
        {
            string strWhere = string.Empty;

            // Recipient domains come from the same helper as sender domains.
            string strParticipantCompare = compareParticipantDomain(participantEmails);

            AttachmentCollection aResult = new AttachmentCollection();
            string sql = string.Empty;
            DataTable dataTableResult = new DataTable();

            if (isAll)
            {
                string strCondition = MakeConditions(conditions, false);
                // An email matches when any of its Recipient rows has one of the domains and its
                // emailType is 1.
                sql = "Select AttachID, FileMD5, FileName, FileSize, CreateDateTime, ModifiedDateTime, EmailID, aemID " +
                    "FROM Attachment " +
                    "where attachid in (select attachid from attachment  Where emailID in ( Select EmailID From email where  EmailID in (Select EmailID From Recipient WHERE Domain in ({0})) And emailType =1" +
                    strCondition + ")  group by FileMD5)";
            }
            else
            {
                // Capped form of the same query, fetching at most nMaxRecount+1 rows.
                sql = "Select AttachID, FileMD5, FileName, FileSize, CreateDateTime, ModifiedDateTime, EmailID, aemID " +
                    "FROM Attachment " +
                    "where attachid in (select attachid from attachment  Where emailID in ( Select EmailID From email where  EmailID in (Select EmailID From Recipient WHERE Domain in ({0}))    And emailType =1 ) " +
                    "  group by FileMD5) " +
                    "limit 0," + (nMaxRecount+1).ToString();
            }

            sql = string.Format(sql, strParticipantCompare);

            try
            {
                dataTableResult = this._iELMDBOperator.GetDataTable(sql);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
                isComplated = true;
                return aResult;
            }

            if (dataTableResult != null)
            {
                if (!isAll)
                {
                    // Overflow rule again: 41 rows mean more exist, so the extra row is removed
                    // and isComplated is false.
                    if (dataTableResult.Rows.Count >= (nMaxRecount+1))
                    {
                        dataTableResult.Rows.Remove(dataTableResult.Rows[dataTableResult.Rows.Count - 1]);
                        isComplated = false;
                    }
                    else
                    {
                        isComplated = true;
                    }
                }
                else
                {
                    isComplated = true;
                }

                foreach (DataRow dataRow in dataTableResult.Rows)
                {
                    int iEmailId = DataUtils.TransformDBValueToIntger(dataRow["EmailID"]);
                    if (iEmailId <= 0) { continue; }

                    RelatedEmail relatedEmail = _relatedEmailBusines.GetRelatedEmail(iEmailId);

                    Attachment attachment = _relatedEmailBusines.TransformDataRowToAttachment(dataRow, relatedEmail);
                    if (aResult.Contains(attachment)) { continue; }

                    aResult.Add(attachment);
                }
            }
            else
            {
                isComplated = true;
            }

            return aResult;
        }

        /// <summary>
        /// 拼接字符串
        /// </summary>
        /// <param name="participantEmails"></param>
        /// <returns></returns>
        private string compareParticipantEmail(ParticipantEmailAddressCollection participantEmails)
        {
            // Builds the IN list for address searches; a null collection or one with no usable
            // address gives an empty string. Repeated addresses are not removed here.
            string strResult = string.Empty;
            if (participantEmails != null)
            {
                foreach (ParticipantEmailAddress participantEmail in participantEmails)
                {
                    if (string.IsNullOrEmpty(participantEmail.Address)) { continue; }
                    // The double negation reads as: skip when the trimmed address is empty, so
                    // addresses made only of spaces are dropped as well.
                    if (!string.IsNullOrEmpty(participantEmail.Address.Trim()) == false) continue;

                    strResult += "'" + participantEmail.Address.Replace("'", string.Empty).Trim().ToLower() + "',";
                }

                if (!string.IsNullOrEmpty(strResult))
                {
                    // Removes the comma left after the last entry.
                    strResult = strResult.Remove(strResult.Length - 1);
                }
            }

            return strResult;
        }

        /// <summary>
        /// 拼接字符串
        /// </summary>
        /// <param name="participantEmails"></param>
        /// <returns></returns>
        private string compareParticipantDomain(ParticipantEmailAddressCollection participantEmails)
        {
            // Builds the IN list for domain searches from the part after '@'; a null collection or
            // no usable domain gives an empty string.
            string strResult = string.Empty;
            if (participantEmails != null)
            {
                foreach (ParticipantEmailAddress participantEmail in participantEmails)
                {
                    if (!string.IsNullOrEmpty(participantEmail.Address))
                    {
                        // Quotes are stripped before splitting, so a quote cannot end up inside a
                        // domain entry.
                        string[] arrEmail = participantEmail.Address.Replace("'", string.Empty).Trim().Split(new char[] { '@' });
                        // Only addresses with exactly one '@' are used; "bad" or "a@b@c" split
                        // into 1 or 3 parts and are skipped.
                        if (arrEmail.Length == 2)
                        {
                            // Skips addresses with nothing after the '@', such as "user@".
                            if (!string.IsNullOrEmpty(arrEmail[1].Trim()) == false) continue;
                            if (strResult.Contains("'" + arrEmail[1].ToLower().Trim() + "'")) { continue; }
                            strResult += "'" + arrEmail[1].ToLower().Trim() + "',";
                        }
                    }
                }

                if (!string.IsNullOrEmpty(strResult))
                {
                    // Removes the comma left after the last domain.
                    strResult = strResult.Remove(strResult.Length - 1);
                }
            }

            return strResult;
        }
    }
}
