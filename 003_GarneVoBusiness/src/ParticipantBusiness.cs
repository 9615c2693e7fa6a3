/*
 * Builds participant records (name, e-mail addresses and telephone numbers) from a SQLite contact
 * store. SearchAllParticipants and SearchParticipantsWithEmails first query distinct personid
 * values from aem_contact. They then pass each id to GetParticipantWithPersonID, which calls the
 * private lookups in order: full name, nickname as a fallback, then e-mails and telephones. The
 * search methods always query through the instance's own SQLiteConnection, which is created from
 * the settings connection string and opened on first use. The per-person lookups send their SQL to
 * the injected database operator instead whenever one was given.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using GarneVo.DataSource;
using GarneVo.Utils;
using System.Data.SQLite;
using System.Data.Common;
using GarneVo.DataOperator;

namespace GarneVo.Business
{
    public class ParticipantBusiness
    {
        public ParticipantBusiness()
        {
        }

        /// <summary>
        /// Reads through the given database operator instead of its own connection.
        /// </summary>
        public ParticipantBusiness(IDataBaseOperator iELMDBOperator)
        {
            _iELMDBOperator = iELMDBOperator;
        }

        /// <summary>
        /// When set, the four private lookups run their SQL through this operator, and
        /// GetParticipantWithPersonID neither creates nor opens connSqlLite.
        /// </summary>
        private IDataBaseOperator _iELMDBOperator;

        /// <summary>
        /// 获取全部联系人
        /// </summary>
        /// <returns></returns>
        public ParticipantCollection SearchAllParticipants()
        {
            ParticipantCollection returnValue = new ParticipantCollection();
            // The connection is created once per instance and reused by later calls, and it is
            // opened only when not already open, so repeated searches do not reconnect.
            if (connSqlLite == null)
            {
                connSqlLite = new SQLiteConnection(connectString);
            }
            if (connSqlLite.State != ConnectionState.Open)
            {
                connSqlLite.Open();
            }
            string cmdStr = @"SELECT distinct personid FROM aem_contact";
            SQLiteCommand dbCommand = new SQLiteCommand();
            dbCommand.Connection = connSqlLite;
            dbCommand.CommandText = cmdStr;
            dbCommand.Parameters.Clear();
            SQLiteDataAdapter dbAdapter = new SQLiteDataAdapter(dbCommand);

            DataTable dt = new DataTable();
            try
            {
                // Each distinct personid leads to its own GetParticipantWithPersonID call. N ids
                // therefore cost N name lookups plus the e-mail and telephone reads for each named
                // person.
                dbAdapter.Fill(dt);
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        // A personid value that cannot convert to an int throws here and lands in
                        // the catch below.
                        int id = Convert.ToInt32(dr["personid"]);
                        GarneVo.DataSource.Participant p = GetParticipantWithPersonID(id);

                        // 没有姓名和邮件地址就过滤掉
                        if (!string.IsNullOrEmpty(p.Name) || p.Emails != null)
                        {
                            returnValue.Add(p);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown rather than thrown, and the caller still gets every participant
                // added before the failure.
                Errors.Show(ex);
                return returnValue;
            }

            return returnValue;
        }

        /// <summary>
        /// 根据 毗邻邮件，查找联系人
        /// </summary>
        /// <param name="emails"></param>
        /// <returns></returns>
        public ParticipantCollection SearchParticipantsWithEmails(RelatedEmailCollection emails)
        {
            ParticipantCollection returnValue = new ParticipantCollection();
            if (connSqlLite == null)
            {
                connSqlLite = new SQLiteConnection(connectString);
            }
            if (connSqlLite.State != ConnectionState.Open)
            {
                connSqlLite.Open();
            }
            // The subquery's IN list is appended as literal ids. For example, e-mails with EmailID
            // 3 and 7 yield "... WHERE emailid IN (3,7))".
            string cmdStr = @"SELECT distinct  personid FROM   aem_contact WHERE  aemid IN  ( SELECT aemId  FROM AEMEntity WHERE emailid IN ";
            string cmdStrTemp = "(";
            // For a null or empty collection no ids are written and the list text is just "()".
            if (emails != null && emails.Count > 0)
            {
                foreach (RelatedEmail e in emails)
                {
                    cmdStrTemp += e.EmailID + ",";
                }
                // Drops the comma left after the last id, turning "(3,7," into "(3,7".
                cmdStrTemp = cmdStrTemp.Remove(cmdStrTemp.Length - 1, 1);
            }
            cmdStrTemp += ")";
            cmdStr += cmdStrTemp + ")";
            // The command and adapter are disposed when the using blocks exit, which also happens
            // after the return below.
            using (SQLiteCommand dbCommand = new SQLiteCommand())
            {
                dbCommand.Connection = connSqlLite;
                dbCommand.CommandText = cmdStr;
                dbCommand.Parameters.Clear();
                using (SQLiteDataAdapter dbAdapter = new SQLiteDataAdapter(dbCommand))
                {
                    DataTable dt = new DataTable();
                    try
                    {
                        dbAdapter.Fill(dt);
                        // 有找到任何毗邻的邮件才开始查找联系人
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            // 与邮件相关联的联系人
                            foreach (DataRow dr in dt.Rows)
                            {
                                int contactID = Convert.ToInt32(dr["personid"]);
                                GarneVo.DataSource.Participant p = GetParticipantWithPersonID(contactID);
                                if (!string.IsNullOrEmpty(p.Name) || p.Emails != null)
                                {
                                    returnValue.Add(p);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Unlike SearchAllParticipants, failures here propagate to the caller
                        // instead of being shown and swallowed.
                        throw ex;
                    }
                    return returnValue;
                }
            }
        }

        /// <summary>
        /// Builds one Participant from several single-table queries keyed by personID. If neither a
        /// full name nor a nickname is found, it returns a fresh Participant without setting ID,
        /// Name, e-mails or telephones.
        /// </summary>
        public GarneVo.DataSource.Participant GetParticipantWithPersonID(int personID)
        {
            GarneVo.DataSource.Participant returnValue = new GarneVo.DataSource.Participant();
            // The connection is created and opened only in connection mode. With an operator the
            // helpers still build SQLiteCommand objects on connSqlLite, but they never execute
            // them.
            if (connSqlLite == null && _iELMDBOperator == null)
            {
                connSqlLite = new SQLiteConnection(connectString);
            }
            if (_iELMDBOperator == null && connSqlLite.State != ConnectionState.Open)
            {
                connSqlLite.Open();
            }

            // 查找联系人姓名
            string pFullName = this.getParticipantFullName(personID);
            // The helpers return string.Empty rather than null when nothing is found, so the Trim
            // calls below cannot hit a null.
            if (string.IsNullOrEmpty(pFullName))
            {
                // 如果没有查找到全名，则寻找昵称
                pFullName = this.getParticipantNickName(personID);
                if (string.IsNullOrEmpty(pFullName.Trim()))
                {
                    pFullName = this.getParticipantNickName(personID);
                }
                if (string.IsNullOrEmpty(pFullName.Trim()))
                {
                    // 没有找到任何姓名，也就没有意义了，不返回任何信息
                    return returnValue;
                }
            }

            // 查找联系人邮件
            returnValue.ID = personID.ToString();
            // Name and DisplayName both receive whichever of full name or nickname was found.
            returnValue.Name = pFullName;
            returnValue.DisplayName = pFullName;
            // E-mails and telephones are read only once a name exists, so a nameless person costs
            // at most three queries.
            returnValue.Emails = this.getParticipantEmailAddress(personID);
            returnValue.Telephones = this.getParticipantTels(personID);
            returnValue.ParticipantType = GarneVo.DataSource.Participant.ParticipantTypes.ElmEngine;
            return returnValue;
        }

        private string getParticipantFullName(int personID)
        {
            // ExecuteScalar yields the first column of the first row. It gives null when the
            // person has no contact row and DBNull when fullName is NULL, and both become
            // string.Empty below.
            string rawSQL = @"Select fullName from contact where personId = " + personID;
            SQLiteCommand dbCommand = new SQLiteCommand(rawSQL, connSqlLite);
            object fullName = _iELMDBOperator != null ? _iELMDBOperator.GetSingleValue(rawSQL) : dbCommand.ExecuteScalar();
            dbCommand.Dispose();
            if (object.Equals(fullName, null) || object.Equals(fullName, DBNull.Value))
            {
                return string.Empty;
            }
            return Convert.ToString(fullName);
        }

        private string getParticipantNickName(int personID)
        {
            // Picks the nickname whose probability equals this person's maximum. For example, with
            // rows (0.2, "A") and (0.9, "B") it returns "B". On a tie, only the first returned row
            // is used.
            string rawSQL = @"Select nickName from ContactNickName where " +
        " probability = (Select max( probability) from ContactNickName Where " +
        " personId = " + personID + ") and personid= " + personID;
            SQLiteCommand dbCommand = new SQLiteCommand(rawSQL, connSqlLite);
            // short name for the participant
            object fullName = _iELMDBOperator != null ? _iELMDBOperator.GetSingleValue(rawSQL) : dbCommand.ExecuteScalar();
            dbCommand.Dispose();
            if (object.Equals(fullName, null) || object.Equals(fullName, DBNull.Value))
            {
                return string.Empty;
            }
            return Convert.ToString(fullName);
        }

        private ParticipantEmailAddressCollection getParticipantEmailAddress(int personID)
        {
            ParticipantEmailAddressCollection returnValue = new ParticipantEmailAddressCollection();
            // Only rows flagged isshow = 1 are read.
            string rawSQL = @"Select email from ContactEmail Where personId = " + personID + " and isshow = 1";
            SQLiteCommand dbCommand = new SQLiteCommand(rawSQL, connSqlLite);
            // A null reader from the operator leaves the collection empty rather than failing.
            DbDataReader dataReader = _iELMDBOperator != null ? _iELMDBOperator.GetDataReader(rawSQL) : dbCommand.ExecuteReader();
            if (dataReader != null)
            {
                while (dataReader.Read())
                {
                    // Column 0 is read as text, NULL as empty; the IsNullOrEmpty check below skips
                    // empty values.
                    string email = dataReader.IsDBNull(0) ? string.Empty : dataReader.GetString(0);
                    if (!string.IsNullOrEmpty(email))
                    {
                        GarneVo.DataSource.ParticipantEmailAddress address = new ParticipantEmailAddress();
                        address.Address = email;
                        address.AddressType = GarneVo.DataSource.ParticipantEmailAddress.ParticipantEmailAddressTypes.ELMEngine;
                        returnValue.AddSample(address);
                    }
                }
                // Closing here releases the reader before the next lookup issues its own command
                // on the same connection.
                dataReader.Close();
            }
            return returnValue;
        }

        private ParticipantTelCollection getParticipantTels(int personID)
        {
            ParticipantTelCollection tels = new ParticipantTelCollection();
            // Only numbers whose noBelong flag is 0 are read.
            string rawSQL = @"Select phoneNum From contactTel Where personid = " + personID +
                @"  and noBelong = 0";
            SQLiteCommand dbCommand = new SQLiteCommand(rawSQL, connSqlLite);
            DbDataReader dataReader = _iELMDBOperator != null ? _iELMDBOperator.GetDataReader(rawSQL) : dbCommand.ExecuteReader();
            if (dataReader != null)
            {
                while (dataReader.Read())
                {
                    // As with the e-mails, a NULL or empty phoneNum row is skipped.
                    string tel = dataReader.IsDBNull(0) ? string.Empty : dataReader.GetString(0);
                    if (!string.IsNullOrEmpty(tel))
                    {
                        ParticipantTel participantTel = new ParticipantTel();
                        participantTel.TelNumber = tel;
                        // The stored rows carry no class or status, so every number is labelled
                        // Other, Enable and ELMEngine.
                        participantTel.TelClass = ParticipantTel.ParticipantTelClass.Other;
                        participantTel.TelStatus = ParticipantTel.ParticipantStatus.Enable;
                        participantTel.TelType = ParticipantTel.ParticipantTelTypes.ELMEngine;
                        tels.AddSample(participantTel);
                    }
                }
                dataReader.Close();
            }
            return tels;
        }


        /// <summary>
        /// 默认的连字符串
        /// </summary>
        private string connectString { get { return GarneVo.Business.Properties.Settings.Default.ELMConnectionString; } }

        /// <summary>
        /// Shared by every method of one instance and created lazily from connectString. In
        /// operator mode it may stay null, since the helpers only execute commands on it when no
        /// operator is set.
        /// </summary>
        private SQLiteConnection connSqlLite;

    }
}
