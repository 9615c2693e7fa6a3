/*
 * Builds collections of participants for search. One method turns each distinct person id in
 * aem_contact into a full participant through ParticipantBusiness. The other three read sender and
 * recipient names and addresses for one or more email ids straight from the email and Recipient
 * tables. All queries go through the database operator passed to the constructor, which is also
 * shared with the ParticipantBusiness it creates. The email-based methods build one Outer
 * participant per result row, holding that row's address, and every method catches and rethrows
 * exceptions, so a failure returns no partial collection.
 */
namespace GarneVo.Business
{
    using GarneVo.DataOperator;
    using GarneVo.DataSource;
    using System;
    using System.Collections.Generic;
    using System.Data;

    public class SearchParticipantBusines : SearchBusiness
    {
        private const int nMaxRecount = 40;
        private IDataBaseOperator _iELMDBOperator;
        /// <summary>
        /// Created from the same operator in the constructor, so per-person lookups run against the
        /// same database as the searches here.
        /// </summary>
        private ParticipantBusiness _participantBusiness;

        public SearchParticipantBusines(IDataBaseOperator iELMDBOperator)
        {
            this._iELMDBOperator = iELMDBOperator;
            this._participantBusiness = new ParticipantBusiness(iELMDBOperator);
        }

        public ParticipantCollection SearchAllParticipants()
        {
            ParticipantCollection participants = new ParticipantCollection();
            // DISTINCT means a person with several contact rows is looked up only once.
            string sql = "SELECT distinct personid FROM aem_contact";
            DataTable table = new DataTable();
            try
            {
                table = this._iELMDBOperator.GetDataTable(sql);
                if ((table != null) && (table.Rows.Count > 0))
                {
                    foreach (DataRow row in table.Rows)
                    {
                        // Convert.ToInt32 throws on a DBNull personid, which the catch below
                        // rethrows, ending the whole search.
                        int iPersonId = Convert.ToInt32(row["personid"]);
                        // One extra lookup per distinct person, so the cost grows with the number
                        // of people in aem_contact.
                        Participant participant = this._participantBusiness.GetParticipantWithPersonID(iPersonId);
                        // Keeps a participant that has a name or any email collection at all, even
                        // an empty one; only participants with neither are dropped.
                        if (!string.IsNullOrEmpty(participant.Name) || (participant.Emails != null))
                        {
                            participants.Add(participant);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Rethrows, so the caller never receives a partially filled collection.
                throw exception;
            }
            return participants;
        }

        public ParticipantCollection SearchParticipantsWithEmail(int emailID)
        {
            ParticipantCollection participants = new ParticipantCollection();
            try
            {
                // UNION joins the sender of the email with each of its recipients and removes
                // duplicate rows, so a sender who is also a recipient under the same name and
                // address appears once.
                string sql = "Select FromName as Name,FromAddress as EmailAddress from email Where emailID = " + emailID + " Union Select RpName as Name,EmailAddress as EmailAddress from Recipient Where emailID = " + emailID + "";
                DataTable dt = this._iELMDBOperator.GetDataTable(sql);
                if ((dt != null) && (dt.Rows.Count > 0))
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        // Each row becomes its own participant, so one name with two different
                        // addresses gives two separate participants.
                        Participant participant = new Participant {
                            Name = DataUtils.TransformDBValueToString(row["Name"]),
                            Emails = new ParticipantEmailAddressCollection()
                        };
                        ParticipantEmailAddress emailAddress = new ParticipantEmailAddress {
                            Address = DataUtils.TransformDBValueToString(row["EmailAddress"]),
                            AddressType = ParticipantEmailAddress.ParticipantEmailAddressTypes.Email
                        };
                        participant.Emails.AddSample(emailAddress);
                        // DisplayName simply mirrors Name, and every participant built here is
                        // marked Outer.
                        participant.DisplayName = participant.Name;
                        participant.ParticipantType = Participant.ParticipantTypes.Outer;
                        // A row is dropped only when its name is empty and its email collection
                        // holds no address.
                        if (!string.IsNullOrEmpty(participant.Name) || ((participant.Emails != null) && (participant.Emails.Count != 0)))
                        {
                            participants.Add(participant);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
            return participants;
        }

        public ParticipantCollection SearchParticipantsWithEmails(RelatedEmailCollection emails)
        {
            ParticipantCollection participants = new ParticipantCollection();
            try
            {
                // Builds an IN list from the email ids: for ids 5 and 9 the text goes from '(5,9,'
                // to '(5,9' once the trailing comma is removed, then to '(5,9)'.
                string sqlCondition = "(";
                if ((emails != null) && (emails.Count > 0))
                {
                    foreach (RelatedEmail email in emails)
                    {
                        sqlCondition = sqlCondition + email.EmailID.ToString() + ",";
                    }
                    // Runs only after at least one id was appended, so the removed character is
                    // the trailing comma and never the opening parenthesis.
                    sqlCondition = sqlCondition.Remove(sqlCondition.Length - 1, 1);
                }
                // With a null or empty collection the condition stays '()' and is still sent to
                // the database.
                sqlCondition = sqlCondition + ")";
                // The same condition is used for both halves of the UNION, so senders and
                // recipients come from the same set of emails.
                string sql = "Select FromName as Name,FromAddress as EmailAddress from email Where emailID in " + sqlCondition + "Union Select RpName as Name,EmailAddress as EmailAddress from Recipient Where emailID in " + sqlCondition + "";
                DataTable dt = this._iELMDBOperator.GetDataTable(sql);
                if ((dt != null) && (dt.Rows.Count > 0))
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        Participant participant = new Participant {
                            Name = DataUtils.TransformDBValueToString(row["Name"]),
                            Emails = new ParticipantEmailAddressCollection()
                        };
                        ParticipantEmailAddress emailAddress = new ParticipantEmailAddress {
                            Address = DataUtils.TransformDBValueToString(row["EmailAddress"]),
                            AddressType = ParticipantEmailAddress.ParticipantEmailAddressTypes.Email
                        };
                        participant.Emails.AddSample(emailAddress);
                        participant.DisplayName = participant.Name;
                        participant.ParticipantType = Participant.ParticipantTypes.Outer;
                        if (!string.IsNullOrEmpty(participant.Name) || ((participant.Emails != null) && (participant.Emails.Count != 0)))
                        {
                            participants.Add(participant);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
            return participants;
        }

        /// <summary>
        /// Same as the RelatedEmail overload but takes the ids directly; a repeated id only repeats
        /// inside the IN list and does not change which rows match.
        /// </summary>
        public ParticipantCollection SearchParticipantsWithEmails(List<int> emailIDs)
        {
            ParticipantCollection participants = new ParticipantCollection();
            try
            {
                string sqlCondition = "(";
                if ((emailIDs != null) && (emailIDs.Count > 0))
                {
                    foreach (int id in emailIDs)
                    {
                        sqlCondition = sqlCondition + id.ToString() + ",";
                    }
                    // Safe only because the guard above ensures a comma was appended before
                    // removal.
                    sqlCondition = sqlCondition.Remove(sqlCondition.Length - 1, 1);
                }
                sqlCondition = sqlCondition + ")";
                string sql = "Select FromName as Name,FromAddress as EmailAddress from email Where emailID in " + sqlCondition + "Union Select RpName as Name,EmailAddress as EmailAddress from Recipient Where emailID in " + sqlCondition + "";
                DataTable dt = this._iELMDBOperator.GetDataTable(sql);
                if ((dt != null) && (dt.Rows.Count > 0))
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        Participant participant = new Participant {
                            Name = DataUtils.TransformDBValueToString(row["Name"]),
                            Emails = new ParticipantEmailAddressCollection()
                        };
                        ParticipantEmailAddress emailAddress = new ParticipantEmailAddress {
                            Address = DataUtils.TransformDBValueToString(row["EmailAddress"]),
                            AddressType = ParticipantEmailAddress.ParticipantEmailAddressTypes.Email
                        };
                        participant.Emails.AddSample(emailAddress);
                        participant.DisplayName = participant.Name;
                        participant.ParticipantType = Participant.ParticipantTypes.Outer;
                        if (!string.IsNullOrEmpty(participant.Name) || ((participant.Emails != null) && (participant.Emails.Count != 0)))
                        {
                            participants.Add(participant);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Any failure in building the query, running it or reading rows reaches the caller
                // from here.
                throw exception;
            }
            return participants;
        }
    }
}
