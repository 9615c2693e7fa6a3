/*
 * Looks up, creates, fills and reads Outlook contacts for Participant records, using the Outlook
 * object model plus a Redemption session to locate a store's contacts folder.
 * OpenCurrentStoreContactItem ties the flow together: it resolves the contacts folder of the
 * active explorer's store and searches it with GetContactItemOfCurrentStoreWithEmailsOrName. When
 * no contact is found, it creates one through AddContactItem, which fills the name, email and
 * phone fields via modiContactItem. UpdateContactItem merges a participant into an existing
 * contact, using VerifyEmailAddress and VerifyTelNumber so that values already present are not
 * written again, and puts numbers that find no free field into the body.
 * TransformContactItemToParticipant goes the other way, building a Participant from a contact's
 * name, phone and email fields. None of the methods here save a contact they change.
 */
namespace GarneVo.ComLib
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Redemption;
    using Microsoft.Office.Interop.Outlook;
    using System.Windows.Forms;
    using GarneVo.DataSource;
    using GarneVo.Utils;

    /// <summary>
    /// Instances need the Outlook application and a Redemption session from the constructor; the
    /// static members work only on the ContactItem passed to them and use neither.
    /// </summary>
    public class OutlookContactsManager
    {
        /// <summary>
        /// Outlook application used to create items, to resolve folders and items through the MAPI
        /// namespace and its session, and to read the active explorer's current folder.
        /// </summary>
        private Microsoft.Office.Interop.Outlook.Application _outlookApplication;
        /// <summary>
        /// Redemption session, used only in OpenCurrentStoreContactItem to find the contacts folder
        /// of the current store, or the session's default contacts folder.
        /// </summary>
        private Redemption.RDOSession _rdoSession;

        /// <summary>
        /// 检查联系人是否已经拥有邮箱地址
        /// </summary>
        /// <param name="emailAddress"></param>
        /// <param name="contactItem"></param>
        /// <returns></returns>
        public static bool VerifyEmailAddress(string emailAddress, ContactItem contactItem)
        {
            if (!string.IsNullOrEmpty(contactItem.Email1Address)
                && contactItem.Email1Address.Trim().ToLower().Equals(emailAddress.Trim().ToLower()))
            {
                return true;
            }

            if (!string.IsNullOrEmpty(contactItem.Email2Address)
                && contactItem.Email2Address.Trim().ToLower().Equals(emailAddress.Trim().ToLower()))
            {
                return true;
            }

            if (!string.IsNullOrEmpty(contactItem.Email3Address)
                && contactItem.Email3Address.Trim().ToLower().Equals(emailAddress.Trim().ToLower()))
            {
                return true;
            }

            // None of Email1Address, Email2Address or Email3Address held the address.
            return false;
        }

        /// <summary>
        /// 检查联系人是否已经拥有某个电话或传真
        /// </summary>
        /// <param name="telPhoneNumber"></param>
        /// <param name="contactltem"></param>
        /// <returns></returns>
        public static bool VerifyTelNumber(string telPhoneNumber, ContactItem contactltem)
        {
            // The input and every stored number go through the same three steps before they are
            // compared: remove each match of the pattern below, strip every non-digit, then drop
            // one leading '0'.
            string exceptDigitalExpression = @"\D";
            // Matches an optional '(', up to two '0' characters, one of 86, 44 or 82, and an
            // optional ')'. Replace removes every match, including the same digit pairs inside a
            // number, but both sides lose them alike.
            string exceptNationNumberExpression = @"\(?0?0?(86|44|82)\)?";
            System.Text.RegularExpressions.Regex regexExceptDigital = new System.Text.RegularExpressions.Regex(exceptDigitalExpression, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            System.Text.RegularExpressions.Regex regexExceptNationNumber = new System.Text.RegularExpressions.Regex(exceptNationNumberExpression, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // exclude nation number
            string formattingTelNumber = regexExceptNationNumber.Replace(telPhoneNumber, string.Empty);
            // replace all invalid char in the phone number
            formattingTelNumber = regexExceptDigital.Replace(formattingTelNumber, string.Empty);
            // exclude char '0'
            if (formattingTelNumber.StartsWith("0"))
            {
                // Only one leading zero is removed. Worked example: input '+86 (010) 1234-5678'
                // loses '86', giving '+ (010) 1234-5678'. The digit filter turns it into
                // '01012345678', and dropping the zero gives '1012345678'. A stored '010-12345678'
                // reduces to the same value and matches.
                formattingTelNumber = formattingTelNumber.Substring(1, formattingTelNumber.Length - 1);
            }
            // Fields are checked in the order business phone, business fax, home phone, mobile,
            // the same four fields that UpdateContactItem and modiContactItem fill; Business2 and
            // callback numbers are not compared. A field may hold several numbers separated by
            // ';', and each is compared on its own.
            if (!string.IsNullOrEmpty(contactltem.BusinessTelephoneNumber))
            {
                // A trailing ';' yields an empty piece that reduces to an empty string, which
                // equals an input that also reduced to empty.
                string[] bussinessTelephones = contactltem.BusinessTelephoneNumber.Trim().Split(';');
                if (bussinessTelephones != null)
                {
                    foreach (string telephone in bussinessTelephones)
                    {
                        string currentTelephone = regexExceptNationNumber.Replace(telephone, string.Empty);
                        currentTelephone = regexExceptDigital.Replace(currentTelephone, string.Empty);
                        // exclude char '0'
                        if (currentTelephone.StartsWith("0"))
                        {
                            currentTelephone = currentTelephone.Substring(1, currentTelephone.Length - 1);
                        }

                        if (formattingTelNumber.Equals(currentTelephone))
                        {
                            return true;
                        }
                    }
                }
            }

            if (!string.IsNullOrEmpty(contactltem.BusinessFaxNumber))
            {
                string[] businessFaxNumbers = contactltem.BusinessFaxNumber.Trim().Split(';');
                if (businessFaxNumbers != null)
                {
                    foreach (string faxNumber in businessFaxNumbers)
                    {
                        string currentFaxNumber = regexExceptNationNumber.Replace(faxNumber, string.Empty);
                        currentFaxNumber = regexExceptDigital.Replace(currentFaxNumber, string.Empty);
                        // exclude char '0'
                        if (currentFaxNumber.StartsWith("0"))
                        {
                            currentFaxNumber = currentFaxNumber.Substring(1, currentFaxNumber.Length - 1);
                        }

                        if (formattingTelNumber.Equals(currentFaxNumber))
                        {
                            return true;
                        }
                    }
                }
            }

            if (!string.IsNullOrEmpty(contactltem.HomeTelephoneNumber))
            {
                string[] homeTelephoneNumbers = contactltem.HomeTelephoneNumber.Trim().Split(';');
                if (homeTelephoneNumbers != null)
                {
                    foreach (string telephone in homeTelephoneNumbers)
                    {
                        string currentTelephone = regexExceptNationNumber.Replace(telephone, string.Empty);
                        currentTelephone = regexExceptDigital.Replace(currentTelephone, string.Empty);
                        // exclude char '0'
                        if (currentTelephone.StartsWith("0"))
                        {
                            currentTelephone = currentTelephone.Substring(1, currentTelephone.Length - 1);
                        }

                        if (formattingTelNumber.Equals(currentTelephone))
                        {
                            return true;
                        }
                    }
                }
            }

            if (!string.IsNullOrEmpty(contactltem.MobileTelephoneNumber))
            {
                string[] mobileTelephones = contactltem.MobileTelephoneNumber.Trim().Split(';');
                if (mobileTelephones != null)
                {
                    foreach (string mobileTelephone in mobileTelephones)
                    {
                        string currentTelephone = regexExceptNationNumber.Replace(mobileTelephone, string.Empty);
                        currentTelephone = regexExceptDigital.Replace(currentTelephone, string.Empty);
                        // exclude char '0'
                        if (currentTelephone.StartsWith("0"))
                        {
                            currentTelephone = currentTelephone.Substring(1, currentTelephone.Length - 1);
                        }

                        if (formattingTelNumber.Equals(currentTelephone))
                        {
                            return true;
                        }
                    }
                }
            }

            // No stored number in the four fields reduced to the same digits as the input.
            return false;
        }

        /// <summary>
        /// Create a new MailItem
        /// </summary>
        /// <returns></returns>
        public MailItem CreateOutlookMail()
        {
            MailItem newItem = _outlookApplication.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olMailItem) as MailItem;
            // The new mail is saved before it is returned, so it is already stored when the caller
            // receives it.
            newItem.Save();
            
            return newItem;
        }

        /// <summary>
        /// Read Mails in Outlook
        /// </summary>
        /// <param name="mailEntryID"></param>
        /// <param name="mailStoreID"></param>
        /// <returns></returns>
        public MailItem ReadOutlookMail(string mailEntryID, string mailStoreID)
        {
            // Looks the item up by entry ID and store ID through the session. An item that is not
            // a MailItem gives null through the 'as' cast, while failures of GetItemFromID itself
            // are not caught here.
            MailItem foundItem = _outlookApplication.Session.GetItemFromID(mailEntryID, mailStoreID) as MailItem;

            return foundItem;
        }

        /// <summary>
        /// Keeps both references as given, without null checks.
        /// </summary>
        public OutlookContactsManager(Microsoft.Office.Interop.Outlook.Application outlookApplication, Redemption.RDOSession rdoSession)
        {
            _outlookApplication = outlookApplication;
            _rdoSession = rdoSession;
        }

        /// <summary>
        /// Modi a existed ContactItem
        /// </summary>
        /// <param name="participant"></param>
        /// <returns></returns>
        public ContactItem ModiContactItem(string currentStoreID, Participant participant)
        {
            return this.ModiContactItem(currentStoreID, participant.Name, participant.Emails, participant.Telephones);
        }

        /// <summary>
        /// Modi a existed ContactItem
        /// </summary>
        /// <param name="contactItemName"></param>
        /// <param name="contactItemEmails"></param>
        /// <param name="ContactItemTels"></param>
        /// <returns></returns>
        public ContactItem ModiContactItem(string currentStoreID, string contactItemName, ParticipantEmailAddressCollection contactItemEmails, ParticipantTelCollection ContactItemTels)
        {
            return null;
        }

        /// <summary>
        /// Add ContactItem
        /// </summary>
        /// <param name="participant"></param>
        public ContactItem AddContactItem(string currentStoreID, string currentFolderID, Participant participant)
        {
            // Forwards the participant's name, email collection and telephone collection;
            // participant itself must not be null, since it is read here outside any try.
            return this.AddContactItem(currentStoreID, currentFolderID, participant.Name, participant.Emails, participant.Telephones);
        }

        /// <summary>
        /// Add ContactItem
        /// </summary>
        public ContactItem AddContactItem(string currentStoreID, string currentFolderID, string contactItemName, ParticipantEmailAddressCollection contactItemEmails, ParticipantTelCollection ContactItemTels)
        {
            // Any exception from the folder lookup, item creation or filling is swallowed and
            // returned as null. For example, a null contactItemName makes modiContactItem fail on
            // Split, and null comes back.
            try
            {
                Microsoft.Office.Interop.Outlook.MAPIFolder destFolder = null;
                ContactItem newContact = null;
                try
                {
                    Microsoft.Office.Interop.Outlook.NameSpace ns = _outlookApplication.GetNamespace("MAPI");
                    // Folder and store IDs are resolved through the MAPI namespace. If that
                    // throws, the namespace's default contacts folder is used instead, so the
                    // contact may be created in a folder other than the one requested.
                    destFolder = ns.GetFolderFromID(currentFolderID, currentStoreID);
                }
                catch
                {
                    Microsoft.Office.Interop.Outlook.NameSpace ns = _outlookApplication.GetNamespace("MAPI");
                    destFolder = ns.GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderContacts);
                }

                if (destFolder != null)
                {
                    // Items.Add creates the contact inside the chosen folder; it is filled by
                    // modiContactItem and returned without being saved.
                    newContact = destFolder.Items.Add(Microsoft.Office.Interop.Outlook.OlItemType.olContactItem) as ContactItem;
                    if (newContact != null)
                    {
                        this.modiContactItem(newContact, contactItemName, contactItemEmails, ContactItemTels);
                    }
                }

                return newContact;
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Get contactItem with emails
        /// </summary>
        /// <returns></returns>
        public ContactItem GetContactItemOfCurrentStoreWithEmailsOrName(string currentStoreID, string currentFolderID, string name, ParticipantEmailAddressCollection emalls)
        {
            // An empty store ID or name returns null before Outlook is touched. An empty folder ID
            // is left to GetFolderFromID, and a failure there is caught by the outer catch, which
            // returns null.
            if (string.IsNullOrEmpty(currentStoreID))
            {
                return null;
            }

            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            try
            {
                Microsoft.Office.Interop.Outlook.NameSpace ns = _outlookApplication.GetNamespace("MAPI");
                Microsoft.Office.Interop.Outlook.MAPIFolder destFolder = ns.GetFolderFromID(currentFolderID, currentStoreID);
                // Find searches only this folder's Items collection.
                Microsoft.Office.Interop.Outlook.Items items = destFolder.Items;
                if (items == null)
                {
                    return null;
                }

                // The email search comes first, and the name is used only when no address matched.
                ContactItem findContact = null;
                try
                {
                    // Addresses are tried in collection order, and the first one with a match
                    // wins. For example, with addresses a and b where only b is on a contact, b's
                    // contact is returned and the name is never searched.
                    if (emalls != null)
                    {
                        foreach (ParticipantEmailAddress mail in emalls)
                        {
                            if (!string.IsNullOrEmpty(mail.Address))
                            {
                                string escapedAddress = mail.Address.Trim().Replace("'", "''");
                                // Find returns the first item in the folder matching any of the
                                // three email properties, or null; the cast to ContactItem throws
                                // if that first item is not a ContactItem.
                                findContact = (ContactItem)items.Find(string.Format("[Email1Address]='{0}' or [Email2Address]='{1}' or [Email3Address]='{2}'  ",
                                                                      escapedAddress,
                                                                      escapedAddress,
                                                                      escapedAddress));
                                if (findContact != null)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    if (findContact == null)
                    {
                        // Exact match on FullName, with quotes doubled as for the addresses.
                        findContact = (ContactItem)items.Find(string.Format("[FullName]='{0}'  ", name.Replace("'", "''")));
                    }
                }
                catch
                {
                }

                // An exception in the inner search can only happen before any Find succeeded, so
                // it skips the remaining addresses and the name search and null is returned.
                return findContact;
            }
            catch
            {
                return null;
            }
        }

        // Display contactItem of the specially stores with name
        /// <summary>
        /// Display contactItem of the specially stores with
        /// </summary>
        /// <param name="name"></param>
        public void OpenCurrentStoreContactItem(string name, ParticipantEmailAddressCollection emalls, ParticipantTelCollection tels)
        {
            // The store comes from the folder shown in the active explorer; this line is outside
            // any try, so it throws when there is no active explorer.
            string currentStoreID = _outlookApplication.ActiveExplorer().CurrentFolder.StoreID;
            string currentFolderID = string.Empty;

            Redemption.RDOStore redempStore = null;
            Redemption.RDOFolder redempFolder = null;
            try
            {
                // Redemption opens the store by its ID and takes that store's default contacts
                // folder; on any failure the session's default contacts folder is used instead.
                redempStore = this._rdoSession.GetStoreFromID(currentStoreID, 16);
                redempFolder = redempStore.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderContacts);
            }
            catch
            {
                redempFolder = this._rdoSession.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderContacts);
            }

            // The Redemption folder's entry ID is what the later Outlook calls use to open the
            // folder by ID for searching and creating.
            currentFolderID = redempFolder.EntryID;
            // Returns without showing anything when either ID is empty.
            if (string.IsNullOrEmpty(currentStoreID) ||
                 string.IsNullOrEmpty(currentFolderID))
            {
                return;
            }

            // Firstly find the exist contactItem.
            ContactItem existContactItem = this.GetContactItemOfCurrentStoreWithEmailsOrName(currentStoreID, currentFolderID, name, emalls);
            // An existing contact found by email or name is opened instead of a new one being
            // created; Display(false) shows it without waiting modally.
            if (existContactItem != null)
            {
                existContactItem.Display(false);
                return;
            }

            // Create the contactItem.
            ContactItem newContactItem = this.AddContactItem(currentStoreID, currentFolderID, name, emalls, tels);
            // AddContactItem returns null on any error, and in that case nothing is shown.
            if (newContactItem != null)
            {
                newContactItem.Display(false);
            }
        }

        /// <summary>
        /// Add Participant To Blocked
        /// </summary>
        /// <param name="participant"></param>
        public void AddParticipantToBlocked(Participant participant)
        { 
        }

        /// <summary>
        /// Remove Participant From Blocked
        /// </summary>
        /// <param name="participant"></param>
        public void RemoveParticipantFromBlocked(Participant participant)
        {
        }

        /// <summary>
        /// Merges a participant's emails and telephones into an existing contact and reports the
        /// written values through the out lists. updatedEmails lists addresses placed in a slot,
        /// and updatedTels lists every new number, whether it went to a field or to the body. The
        /// contact is changed in memory only.
        /// </summary>
        public static void UpdateContactItem(ContactItem contactItem, Participant participant, out List<string> updatedTels, out List<string> updatedEmails)
        {
            // Created before any check, so the list is empty, not null, when Emails is null or
            // empty.
            updatedEmails = new List<string>();
            // Update contactItem's emailaddress
            if (participant.Emails != null)
            {
                // Only the first three addresses are considered. Each address that
                // VerifyEmailAddress does not find in any slot goes into the slot with its own
                // index, replacing what was there. For example, a contact with Email1 a and
                // participant addresses a and c keeps a, sets Email2 to c, and reports only c.
                if (participant.Emails.Count >= 3)
                {
                    if (!OutlookContactsManager.VerifyEmailAddress(participant.Emails[0].Address, contactItem))
                    {
                        contactItem.Email1Address = participant.Emails[0].Address;
                        updatedEmails.Add(participant.Emails[0].Address);
                    }

                    if (!OutlookContactsManager.VerifyEmailAddress(participant.Emails[1].Address, contactItem))
                    {
                        contactItem.Email2Address = participant.Emails[1].Address;
                        updatedEmails.Add(participant.Emails[1].Address);
                    }

                    if (!OutlookContactsManager.VerifyEmailAddress(participant.Emails[2].Address, contactItem))
                    {
                        contactItem.Email3Address = participant.Emails[2].Address;
                        updatedEmails.Add(participant.Emails[2].Address);
                    }
                }
                else if (participant.Emails.Count == 2)
                {
                    if (!OutlookContactsManager.VerifyEmailAddress(participant.Emails[0].Address, contactItem))
                    {
                        contactItem.Email1Address = participant.Emails[0].Address;
                        updatedEmails.Add(participant.Emails[0].Address);
                    }

                    if (!OutlookContactsManager.VerifyEmailAddress(participant.Emails[1].Address, contactItem))
                    {
                        contactItem.Email2Address = participant.Emails[1].Address;
                        updatedEmails.Add(participant.Emails[1].Address);
                    }
                }
                else if (participant.Emails.Count == 1)
                {
                    if (!OutlookContactsManager.VerifyEmailAddress(participant.Emails[0].Address, contactItem))
                    {
                        contactItem.Email1Address = participant.Emails[0].Address;
                        updatedEmails.Add(participant.Emails[0].Address);
                    }
                }
            }

            // Update contactItem's tel address
            updatedTels = new List<string>();
            // With no telephones, updatedTels stays empty and the contact's phone fields and body
            // are left as they are.
            if (participant.Telephones != null)
            {
                // Counts the participant's numbers that end up on the contact, whether they were
                // found there already or placed in a field here; it caps further placement at
                // four.
                int contactTelCounts = 0;
                // Localized label written before the numbers that are appended to the body.
                string remarkName = ResourceUtils.GetMessage("otherPhones");
                // Set to false once a new number finds all four fields occupied. From then on,
                // every later new number goes straight to the body, even if the count is still
                // below four.
                bool keepOnFlag = true;
                // New numbers that get no field, kept in input order for the body.
                List<ParticipantTel> remarkTels = new List<ParticipantTel>();
                foreach (ParticipantTel participantTel in participant.Telephones)
                {
                    // Blank numbers are skipped and not counted; TelNumber must not be null, since
                    // it is trimmed here.
                    if (!string.IsNullOrEmpty(participantTel.TelNumber.Trim()))
                    {
                        // A number already on the contact, after the normalization in
                        // VerifyTelNumber, is counted but not written again.
                        if (OutlookContactsManager.VerifyTelNumber(participantTel.TelNumber.Trim(), contactItem))
                        {
                            contactTelCounts++;  // else do nothing
                        }
                        else
                        {
                            if (!keepOnFlag)
                            {
                                remarkTels.Add(participantTel);
                                continue;
                            }

                            // At most four numbers are counted as on the contact. Once four are
                            // reached, or no field is free, further new numbers are kept for the body.
                            if (contactTelCounts >= 4)
                            {
                                remarkTels.Add(participantTel);
                                continue;
                            }

                            // A new number takes the first empty field in the order business
                            // phone, home phone, business fax, mobile, with CR and LF removed and
                            // the value trimmed. Example: two participant numbers match the
                            // contact's business and home numbers, then three new ones follow. The
                            // count reaches 2, the next two new numbers fill fax and mobile to
                            // reach 4, and the third goes to the body.
                            if (string.IsNullOrEmpty(contactItem.BusinessTelephoneNumber))
                            {
                                contactItem.BusinessTelephoneNumber = participantTel.TelNumber.Replace("\r", "").Replace("\n", "").Trim();
                                updatedTels.Add(participantTel.TelNumber.Replace("\r", "").Replace("\n", "").Trim());
                                contactTelCounts++;
                                continue;
                            }

                            if (string.IsNullOrEmpty(contactItem.HomeTelephoneNumber))
                            {
                                contactItem.HomeTelephoneNumber = participantTel.TelNumber.Replace("\r", "").Replace("\n", "").Trim();
                                updatedTels.Add(participantTel.TelNumber.Replace("\r", "").Replace("\n", "").Trim());
                                contactTelCounts++;
                                continue;
                            }

                            if (string.IsNullOrEmpty(contactItem.BusinessFaxNumber))
                            {
                                contactItem.BusinessFaxNumber = participantTel.TelNumber.Replace("\r", "").Replace("\n", "").Trim();
                                updatedTels.Add(participantTel.TelNumber.Replace("\r", "").Replace("\n", "").Trim());
                                contactTelCounts++;
                                continue;
                            }

                            if (string.IsNullOrEmpty(contactItem.MobileTelephoneNumber))
                            {
                                contactItem.MobileTelephoneNumber = participantTel.TelNumber.Replace("\r", "").Replace("\n", "").Trim();
                                updatedTels.Add(participantTel.TelNumber.Replace("\r", "").Replace("\n", "").Trim());
                                contactTelCounts++;
                                continue;
                            }

                            // Every field is full. This number and any later new numbers go to
                            // the body.
                            remarkTels.Add(participantTel);
                            keepOnFlag = false;     // Enough, the follow Tels will be added to remark.
                        }
                    }
                }

                // New numbers that were not placed in a field are appended to the existing body
                // after the localized "otherPhones" label. For example, with 6 new numbers of which 4
                // were placed, the other 2 are added as "a ; b ". Removing from the last ';'
                // drops only the final separator.
                if (participant.Telephones.Count >= contactTelCounts)
                {
                    // Builds 'n1 ; n2 ; ' from the unplaced numbers, which are also reported in
                    // updatedTels.
                    string telInRemark = string.Empty;
                    for (int i = 0; i < remarkTels.Count; i++)
                    {
                        telInRemark += remarkTels[i].TelNumber.Replace("\r", "").Replace("\n", "").Trim() + " ; ";
                        updatedTels.Add(remarkTels[i].TelNumber.Replace("\r", "").Replace("\n", "").Trim());
                    }

                    if (!string.IsNullOrEmpty(telInRemark))
                    {
                        telInRemark = telInRemark.Remove(telInRemark.LastIndexOf(";"));
                        // Appended on a new line after the current body, so earlier body text is
                        // kept; a null body concatenates as empty.
                        contactItem.Body = contactItem.Body + "\r\n" + remarkName + telInRemark;
                    }
                }
            }
        }

        public static Participant TransformContactItemToParticipant(ContactItem contactItem)
        {
            Participant result = new Participant();
            // Name and DisplayName both take FullName, or an empty string when FullName is empty.
            // contactItem must not be null here, even though the two readers below accept null.
            result.DisplayName = result.Name = string.IsNullOrEmpty(contactItem.FullName) ? string.Empty : contactItem.FullName;
            result.ID = string.Empty;
            result.Telephones = ReadContactItemTels(contactItem);
            result.Emails = ReadContactItemEmails(contactItem);
            
            return result;
        }

        public static ParticipantTelCollection ReadContactItemTels(ContactItem contactItem)
        {
            // Always returns a collection, which is empty for a null contact.
            ParticipantTelCollection result = new ParticipantTelCollection();
            if (contactItem == null)
            {
                return result;
            }

            string displayName = contactItem.FullName;

            // Six fields are read in a fixed order: business, business 2, business fax, home,
            // mobile, callback. Each pass of the index picks one field and its class through the
            // switch.
            for (int i = 0; i <= 5; i++)
            {
                string[] tempTels = null;
                // Default class. It matters only when tempTels is set, and every case that sets
                // tempTels also sets the class.
                ParticipantTel.ParticipantTelClass tempTelClass = ParticipantTel.ParticipantTelClass.BusinessCompany;

                switch (i)
                {
                    case 0:
                        if (!string.IsNullOrEmpty(contactItem.BusinessTelephoneNumber))
                        {
                            // The whole field is trimmed before it is split on ';', but the pieces
                            // are not, so 'a ; b' yields 'a ' and ' b' as TelNumber values.
                            tempTels = contactItem.BusinessTelephoneNumber.Trim().Split(';');
                            tempTelClass = ParticipantTel.ParticipantTelClass.BusinessCompany;
                        }

                        break;
                    case 1:
                        if (!string.IsNullOrEmpty(contactItem.Business2TelephoneNumber))
                        {
                            tempTels = contactItem.Business2TelephoneNumber.Trim().Split(';');
                            tempTelClass = ParticipantTel.ParticipantTelClass.BusinessCompany;
                        }

                        break;
                    case 2:
                        if (!string.IsNullOrEmpty(contactItem.BusinessFaxNumber))
                        {
                            tempTels = contactItem.BusinessFaxNumber.Trim().Split(';');
                            tempTelClass = ParticipantTel.ParticipantTelClass.BusinessFax;
                        }

                        break;
                    case 3:
                        if (!string.IsNullOrEmpty(contactItem.HomeTelephoneNumber))
                        {
                            tempTels = contactItem.HomeTelephoneNumber.Trim().Split(';');
                            tempTelClass = ParticipantTel.ParticipantTelClass.HomeTel;
                        }

                        break;
                    case 4:
                        if (!string.IsNullOrEmpty(contactItem.MobileTelephoneNumber))
                        {
                            tempTels = contactItem.MobileTelephoneNumber.Trim().Split(';');
                            tempTelClass = ParticipantTel.ParticipantTelClass.CellPhone;
                        }

                        break;
                    case 5:
                        if (!string.IsNullOrEmpty(contactItem.CallbackTelephoneNumber))
                        {
                            tempTels = contactItem.CallbackTelephoneNumber.Trim().Split(';');
                            tempTelClass = ParticipantTel.ParticipantTelClass.CallBackTel;
                        }

                        break;
                    default:
                        tempTels = null;
                        break;
                }

                if (tempTels != null)
                {
                    foreach (string currentTempTel in tempTels)
                    {
                        ParticipantTel newTel = new ParticipantTel();
                        // Key comes from ProjectUtils.FilterPhoneNumber applied to the piece,
                        // while TelNumber keeps the piece as read. Every entry gets type Phone,
                        // status Normal and the class of its field.
                        newTel.Key = ProjectUtils.FilterPhoneNumber(currentTempTel);
                        newTel.TelNumber = currentTempTel;
                        newTel.TelType = ParticipantTel.ParticipantTelTypes.Phone;
                        newTel.TelStatus = ParticipantTel.ParticipantStatus.Normal; ;
                        newTel.TelClass = tempTelClass;
                        // When Contains reports the tel as present, by ParticipantTel's own
                        // equality, the entry from the earlier field is kept and this one is
                        // skipped.
                        if (!result.Contains(newTel))
                        {
                            result.AddSample(newTel);
                        }
                    }
                }
            }

            return result;
        }

        public static ParticipantEmailAddressCollection ReadContactItemEmails(ContactItem contactItem)
        {
            // Returns an empty collection for a null contact. Otherwise it holds one entry per
            // filled slot in Email1, Email2, Email3 order, each tagged SMTP, with no duplicate
            // check.
            ParticipantEmailAddressCollection result = new ParticipantEmailAddressCollection();
            if (contactItem == null)
            {
                return result;
            }

            if (!string.IsNullOrEmpty(contactItem.Email1Address))
            {
                ParticipantEmailAddress newEmail = new ParticipantEmailAddress();
                newEmail.AddressType = ParticipantEmailAddress.ParticipantEmailAddressTypes.SMTP;
                newEmail.Address = contactItem.Email1Address;
                result.AddSample(newEmail);
            }

            if (!string.IsNullOrEmpty(contactItem.Email2Address))
            {
                ParticipantEmailAddress newEmail = new ParticipantEmailAddress();
                newEmail.AddressType = ParticipantEmailAddress.ParticipantEmailAddressTypes.SMTP;
                newEmail.Address = contactItem.Email2Address;
                result.AddSample(newEmail);
            }

            if (!string.IsNullOrEmpty(contactItem.Email3Address))
            {
                ParticipantEmailAddress newEmail = new ParticipantEmailAddress();
                newEmail.AddressType = ParticipantEmailAddress.ParticipantEmailAddressTypes.SMTP;
                newEmail.Address = contactItem.Email3Address;
                result.AddSample(newEmail);
            }

            return result;
        }

        /// <summary>
        /// Get current store entryID
        /// </summary>
        /// <returns></returns>
        public string GetCurrentStoreEntryID()
        {
            // Returns the store ID of the folder shown in the active explorer, or an empty string
            // when that lookup throws, for example when no explorer is open.
            try
            {
                string storeID = _outlookApplication.ActiveExplorer().CurrentFolder.StoreID;
                return storeID;
            }
            catch
            {
                return string.Empty;
            }
        }

        #region private method

        /// <summary>
        /// Fills a contact created by AddContactItem. It splits the name into parts, copies up to
        /// three addresses and up to four numbers into fields, and writes the fifth and later
        /// numbers to the body. contactItemName must not be null.
        /// </summary>
        private void modiContactItem(ContactItem outlookContactItem, string contactItemName, ParticipantEmailAddressCollection contactItemEmails, ParticipantTelCollection contactItemTels)
        {
            if (outlookContactItem != null)
            {
                // Set name
                string[] splitName = contactItemName.Split(' ');
                // The name is split on single spaces, so two spaces in a row make an empty part;
                // 'Ann  Lee' gives an empty middle name. With three or more parts, the first three
                // become first, middle and last name and FileAs, and any later parts remain only
                // in FullName. An empty name splits into one empty part, so FirstName becomes
                // empty.
                if (splitName.Length >= 3)
                {
                    outlookContactItem.FirstName = splitName[0];
                    outlookContactItem.MiddleName = splitName[1];
                    outlookContactItem.LastName = splitName[2];
                    outlookContactItem.FileAs = splitName[0] + " " + splitName[1] + " " + splitName[2];
                }
                else if (splitName.Length == 2)
                {
                    outlookContactItem.FirstName = splitName[0];
                    outlookContactItem.LastName = splitName[1];
                    outlookContactItem.FileAs = splitName[0] + " " + splitName[1];
                }
                else if (splitName.Length == 1)
                {
                    outlookContactItem.FirstName = splitName[0];
                }

                // FullName is set after the parts, to the unsplit name.
                outlookContactItem.FullName = contactItemName;

                // Set email address
                if (contactItemEmails != null && contactItemEmails.Count > 0)
                {
                    // Addresses map by position to the three slots; any beyond the third are
                    // dropped.
                    if (contactItemEmails.Count >= 3)
                    {
                        outlookContactItem.Email1Address = contactItemEmails[0].Address;
                        outlookContactItem.Email2Address = contactItemEmails[1].Address;
                        outlookContactItem.Email3Address = contactItemEmails[2].Address;
                    }
                    else if (contactItemEmails.Count == 2)
                    {
                        outlookContactItem.Email1Address = contactItemEmails[0].Address;
                        outlookContactItem.Email2Address = contactItemEmails[1].Address;
                    }
                    else if (contactItemEmails.Count == 1)
                    {
                        outlookContactItem.Email1Address = contactItemEmails[0].Address;
                    }
                }

                // Set Tel or fax number
                if (contactItemTels != null && contactItemTels.Count > 0)
                {
                    int telCounts = 0;
                    foreach (ParticipantTel tel in contactItemTels)
                    {
                        // The counter rises before the check, so the break on the fifth number
                        // leaves at most four numbers for the field assignments.
                        telCounts++;

                        if (telCounts >= 5)
                        {
                            break;
                        }

                        // Each handled number takes the first empty field in the order business
                        // phone, home phone, business fax, mobile. On a freshly added contact, the
                        // first four numbers fill these fields in that order.
                        if (string.IsNullOrEmpty(outlookContactItem.BusinessTelephoneNumber))
                        {
                            outlookContactItem.BusinessTelephoneNumber = tel.TelNumber.Replace("\r", "").Replace("\n", "").Trim();
                            continue;
                        }

                        if (string.IsNullOrEmpty(outlookContactItem.HomeTelephoneNumber))
                        {
                            outlookContactItem.HomeTelephoneNumber = tel.TelNumber.Replace("\r", "").Replace("\n", "").Trim();
                            continue;
                        }

                        if (string.IsNullOrEmpty(outlookContactItem.BusinessFaxNumber))
                        {
                            outlookContactItem.BusinessFaxNumber = tel.TelNumber.Replace("\r", "").Replace("\n", "").Trim();
                            continue;
                        }

                        if (string.IsNullOrEmpty(outlookContactItem.MobileTelephoneNumber))
                        {
                            outlookContactItem.MobileTelephoneNumber = tel.TelNumber.Replace("\r", "").Replace("\n", "").Trim();
                            continue;
                        }
                    }

                    // Runs only when the loop broke at the fifth number. The body loop then starts
                    // at index telCounts - 1, which is 4, so numbers five onward are joined; six
                    // numbers e and f in fifth and sixth place give the label followed by 'e ; f
                    // '.
                    if (telCounts >= 5 && contactItemTels.Count >= telCounts)
                    {
                        string telInRemark = string.Empty;
                        for (int i = telCounts - 1; i < contactItemTels.Count; i++)
                        {
                            telInRemark = telInRemark + contactItemTels[i].TelNumber.Replace("\r", "").Replace("\n", "").Trim() + " ; ";
                        }

                        if (!string.IsNullOrEmpty(telInRemark))
                        {
                            telInRemark = telInRemark.Remove(telInRemark.LastIndexOf(";"));
                            // Unlike UpdateContactItem, this replaces the body rather than
                            // appending to it, and no line break comes before the label.
                            outlookContactItem.Body = ResourceUtils.GetMessage("otherPhones") + telInRemark;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Performs the same normalization and comparison as VerifyTelNumber, over the same four
        /// fields in the same order, as an instance method.
        /// </summary>
        private bool verifyTelNumber(string telPhoneNumber, ContactItem contactltem)
        {
            string exceptDigitalExpression = @"\D";
            string exceptNationNumberExpression = @"\(?0?0?(86|44|82)\)?";
            System.Text.RegularExpressions.Regex regexExceptDigital = new System.Text.RegularExpressions.Regex(exceptDigitalExpression, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            System.Text.RegularExpressions.Regex regexExceptNationNumber = new System.Text.RegularExpressions.Regex(exceptNationNumberExpression, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // exclude nation number
            string formattingTelNumber = regexExceptNationNumber.Replace(telPhoneNumber, string.Empty);
            // replace all invalid char in the phone number
            formattingTelNumber = regexExceptDigital.Replace(formattingTelNumber, string.Empty);
            // exclude char '0'
            if (formattingTelNumber.StartsWith("0"))
            {
                formattingTelNumber = formattingTelNumber.Substring(1, formattingTelNumber.Length - 1);
            }

            if (!string.IsNullOrEmpty(contactltem.BusinessTelephoneNumber))
            {
                string[] bussinessTelephones = contactltem.BusinessTelephoneNumber.Trim().Split(';');
                if (bussinessTelephones != null)
                {
                    foreach (string telephone in bussinessTelephones)
                    {
                        string currentTelephone = regexExceptNationNumber.Replace(telephone, string.Empty);
                        currentTelephone = regexExceptDigital.Replace(currentTelephone, string.Empty);
                        // exclude char '0'
                        if (currentTelephone.StartsWith("0"))
                        {
                            currentTelephone = currentTelephone.Substring(1, currentTelephone.Length - 1);
                        }

                        if (formattingTelNumber.Equals(currentTelephone))
                        {
                            return true;
                        }
                    }
                }
            }

            if (!string.IsNullOrEmpty(contactltem.BusinessFaxNumber))
            {
                string[] businessFaxNumbers = contactltem.BusinessFaxNumber.Trim().Split(';');
                if (businessFaxNumbers != null)
                {
                    foreach (string faxNumber in businessFaxNumbers)
                    {
                        string currentFaxNumber = regexExceptNationNumber.Replace(faxNumber, string.Empty);
                        currentFaxNumber = regexExceptDigital.Replace(currentFaxNumber, string.Empty);
                        // exclude char '0'
                        if (currentFaxNumber.StartsWith("0"))
                        {
                            currentFaxNumber = currentFaxNumber.Substring(1, currentFaxNumber.Length - 1);
                        }

                        if (formattingTelNumber.Equals(currentFaxNumber))
                        {
                            return true;
                        }
                    }
                }
            }

            if (!string.IsNullOrEmpty(contactltem.HomeTelephoneNumber))
            {
                string[] homeTelephoneNumbers = contactltem.HomeTelephoneNumber.Trim().Split(';');
                if (homeTelephoneNumbers != null)
                {
                    foreach (string telephone in homeTelephoneNumbers)
                    {
                        string currentTelephone = regexExceptNationNumber.Replace(telephone, string.Empty);
                        currentTelephone = regexExceptDigital.Replace(currentTelephone, string.Empty);
                        // exclude char '0'
                        if (currentTelephone.StartsWith("0"))
                        {
                            currentTelephone = currentTelephone.Substring(1, currentTelephone.Length - 1);
                        }

                        if (formattingTelNumber.Equals(currentTelephone))
                        {
                            return true;
                        }
                    }
                }
            }

            if (!string.IsNullOrEmpty(contactltem.MobileTelephoneNumber))
            {
                string[] mobileTelephones = contactltem.MobileTelephoneNumber.Trim().Split(';');
                if (mobileTelephones != null)
                {
                    foreach (string mobileTelephone in mobileTelephones)
                    {
                        string currentTelephone = regexExceptNationNumber.Replace(mobileTelephone, string.Empty);
                        currentTelephone = regexExceptDigital.Replace(currentTelephone, string.Empty);
                        // exclude char '0'
                        if (currentTelephone.StartsWith("0"))
                        {
                            currentTelephone = currentTelephone.Substring(1, currentTelephone.Length - 1);
                        }

                        if (formattingTelNumber.Equals(currentTelephone))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }
        #endregion private method
    }
}
