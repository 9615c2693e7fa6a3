/*
 * Looks up, creates and reads Outlook contacts through a Redemption RDO session and converts
 * between contact items and the application's Participant objects. Lookups open a store's default
 * Contacts folder and run Items.Find restrictions, trying the three email slots first and then an
 * exact FullName match, with single quotes escaped by escapeFilterValue. ModiContactItem and
 * AddContactItem each locate or create an item, pass it to modiContactItem to write its name,
 * email and phone fields, and then raise their completion events. The reading side walks the
 * Contacts folder of each store and turns each contact into a Participant through
 * TransformContacItemToParticipant, ReadContactItemTels and ReadContactItemEmails. Entries the
 * ParticipantCollection reports as already present are merged. Most public methods catch
 * exceptions and report failure as null or an empty result.
 */
using Microsoft.Office.Interop.Outlook;
using Redemption;
using System;
using System.Collections.Generic;
using GarneVo.Business;
using GarneVo.Utils;
using GarneVo.DataSource;

namespace GarneVo.ComLib
{
    /// <summary>
    /// Keeps only the two references handed to the constructor. Each lookup works against the
    /// stores the session holds at call time, so results follow any change in those stores.
    /// </summary>
    public class RdoContactItemManager
    {
        /// <summary>
        ///修改联系人事件委托
        /// </summary>
        /// <param name="contactItem"></param>
        public delegate void EventModiContactItemComplated(object contactItem);
        /// <summary>
        /// Raised by ModiContactItem after every lookup that does not throw, including when no
        /// matching contact was found, so handlers can receive null.
        /// </summary>
        public event EventModiContactItemComplated ModiContactItemComplated;

        /// <summary>
        ///增加联系人事件委托
        /// </summary>
        /// <param name="contactItem"></param>
        public delegate void EventAddContactItemComplated(object contactItem);
        /// <summary>
        /// Raised by AddContactItem only when a new item was created, after modiContactItem has
        /// written its fields.
        /// </summary>
        public event EventAddContactItemComplated AddContactItemComplated;


        /// <summary>
        /// Session used for every store lookup and Find; it is supplied by the caller and is
        /// neither created nor released in this class.
        /// </summary>
        private RDOSession _rdoSession;
        private Microsoft.Office.Interop.Outlook.Application _outlookApplication;

        /// <summary>
        /// Both arguments are stored as given, with no null check.
        /// </summary>
        public RdoContactItemManager(Microsoft.Office.Interop.Outlook.Application outlookApplication, RDOSession rdoSession)
        {
            _outlookApplication = outlookApplication;
            _rdoSession = rdoSession;
        }


        /// <summary>
        /// 得到联系人本
        /// </summary>
        /// <returns></returns>
        public List<RDOItems> GetContactItems()
        {
            // Collects the Items collection of each store's default Contacts folder. A store is
            // skipped when its folder is null, empty or throws on access, so the list holds at
            // most one entry per store and may be empty.
            List<RDOItems> items = new List<RDOItems>();
            foreach (RDOStore store in _rdoSession.Stores)
            {
                RDOFolder defaultItemFolder;

                // The per-store try keeps one failing store from aborting the whole scan.
                try
                {
                    defaultItemFolder = store.GetDefaultFolder(rdoDefaultFolders.olFolderContacts);
                    if (defaultItemFolder != null &&
                        defaultItemFolder.Items.Count > 0)
                        items.Add(defaultItemFolder.Items);
                }
                catch { }
            }
            return items;
        }


        /// <summary>
        /// 从联系人数据库中查找并修改符合条件的数据信息
        /// </summary>
        /// <param name="currentStoreID">存储配置数据StoreID</param>
        /// <param name="participant">参与者联系信息</param>
        public RDOContactItem ModiContactItem(string currentStoreID, Participant participant)
        {
            // Unpacks the participant's name, emails and telephones; a null participant throws
            // here, before the overload's try block can catch it.
            return ModiContactItem(currentStoreID, participant.Name, participant.Emails, participant.Telephones);
        }


        /// <summary>
        ///  从联系人数据库中查找并修改符合条件的数据信息
        /// </summary>
        /// <param name="currentStoreID">存储配置数据StoreID</param>
        /// <param name="contactItemName">联系人姓名</param>
        /// <param name="contactItemEmails">联系人email</param>
        /// <param name="ContactItemTels">联系人电话</param>
        /// <returns></returns>
        public RDOContactItem ModiContactItem(string currentStoreID, string contactItemName, ParticipantEmailAddressCollection contactItemEmails, ParticipantTelCollection ContactItemTels)
        {
            try
            {
                // The lookup returns null for an empty store ID or name. Otherwise it searches
                // only that store, or the session's default Contacts folder when the store is
                // reported as not found.
                RDOContactItem container = GetContactItemOfCurrentStoreWithEmailsOrName(currentStoreID, contactItemName, contactItemEmails);

                if (container != null)
                {
                    // Emails overwrite slots 1 to 3 of the found contact. Phone numbers are
                    // written only into empty slots, so numbers the contact already holds are
                    // kept.
                    modiContactItem(container, contactItemName, contactItemEmails, ContactItemTels);
                }

                // The event fires even when container is null, so handlers must accept a null
                // argument.
                if (ModiContactItemComplated != null)
                    ModiContactItemComplated(container);

                return container;
            }
            catch (System.Exception ex)
            {
                // Any exception, including one from modiContactItem or an event handler, is
                // reported as null; by then the item may already be partly modified.
                return null;
            }
        }


        /// <summary>
        /// 向联系人数据库中添加符合条件的数据信息
        /// </summary>
        /// <param name="currentStoreID">存储配置数据StoreID</param>
        /// <param name="participant">参与者联系信息</param>
        public RDOContactItem AddContactItem(string currentStoreID, Participant participant)
        {
            // Unpacks the participant as the ModiContactItem overload does; a null participant
            // throws here, outside the try block.
            return AddContactItem(currentStoreID,participant.Name,participant.Emails,participant.Telephones);
        }


        /// <summary>
        /// 向联系人数据库中添加符合条件的数据信息
        /// </summary>
        /// <param name="currentStoreID">存储配置数据StoreID</param>
        /// <param name="contactItemName">联系人姓名</param>
        /// <param name="contactItemEmails">联系人email</param>
        /// <param name="ContactItemTels">联系人电话</param>
        /// <returns></returns>
        public RDOContactItem AddContactItem(string currentStoreID, string contactItemName, ParticipantEmailAddressCollection contactItemEmails, ParticipantTelCollection ContactItemTels)
        {
            try
            {
                RDOStore store = null;
                RDOFolder containerItems = null;
                RDOContactItem container = null;

                // Unlike the lookup method, this one treats any failure opening the store or its
                // Contacts folder the same way: it falls back to the session's default Contacts
                // folder. A stale or empty store ID therefore still places the contact in some
                // folder.
                try
                {
                    store = _rdoSession.GetStoreFromID(currentStoreID, 16);
                    containerItems = store.GetDefaultFolder(rdoDefaultFolders.olFolderContacts);
                }
                catch
                {
                    containerItems = _rdoSession.GetDefaultFolder(rdoDefaultFolders.olFolderContacts);
                }

                if (containerItems != null)
                {
                    // Creates a new item of message class IPM.Contact in the chosen folder and
                    // casts it to RDOContactItem.
                    container = (RDOContactItem)containerItems.Items.Add("IPM.Contact");

                    if (container != null)
                    {
                        // A null name throws at Split inside modiContactItem; the outer catch
                        // turns that into a null return, and the event is not raised.
                        modiContactItem(container, contactItemName, contactItemEmails, ContactItemTels);

                        // New contact added call event
                        if (AddContactItemComplated != null)
                            AddContactItemComplated(container);
                    }
                }
                return container;
            }
            catch (System.Exception ex)
            {
                return null;
            }
        }




        //---------------------------------------------------------------------
        //列举联系人扫描的方法
        //---------------------------------------------------------------------
        /// <summary>
        /// 根据store id 和email列表查找联系人
        /// </summary>
        /// <param name="name"></param>
        /// <param name="emalls"></param>
        /// <returns></returns>
        public RDOContactItem GetContactItemOfCurrentStoreWithEmailsOrName(string currentStoreID, string name, ParticipantEmailAddressCollection emalls)
        {
            // Both the store ID and the name are required, even when emails alone could identify
            // the contact; either one missing returns null before any store is touched.
            if (string.IsNullOrEmpty(currentStoreID))
                return null;

            if (string.IsNullOrEmpty(name)) return null;


            try
            {
                

                RDOStore store = null;
                RDOFolder defaultItemFolder = null;
                // Only a COMException whose message contains MAPI_E_NOT_FOUND switches to the
                // session's default Contacts folder. Any other COM error leaves the folder null,
                // so the method returns null, and non-COM errors reach the outer catch.
                try
                {
                    store = _rdoSession.GetStoreFromID(currentStoreID, 16);
                    defaultItemFolder = store.GetDefaultFolder(rdoDefaultFolders.olFolderContacts);
                }
                catch (System.Runtime.InteropServices.COMException ex)
                {
                    if (ex.Message.Contains("MAPI_E_NOT_FOUND"))
                    {
                        defaultItemFolder = _rdoSession.GetDefaultFolder(rdoDefaultFolders.olFolderContacts);
                    }
                }

                if ((defaultItemFolder == null) || (defaultItemFolder.Items == null))
                    return null;

                RDOItems items = defaultItemFolder.Items;
                if (items == null) return null;

                RDOContactItem container = null;
                try
                {
                    // Emails are tried in collection order and the first address that finds a
                    // contact wins. Blank addresses are skipped, and each address is trimmed and
                    // quote-escaped before being matched against all three email slots.
                    if (emalls != null)
                    {
                        foreach (ParticipantEmailAddress address in emalls)
                        {
                            if (!string.IsNullOrEmpty(address.Address))
                            {
                                string filterAddress = escapeFilterValue(address.Address.Trim());
                                container = (RDOContactItem)items.Find(
                                string.Format("[Email1Address]='{0}' or [Email2Address]='{1}' or [Email3Address]='{2}'  ",
                                filterAddress, filterAddress, filterAddress));
                                if (container != null)
                                    break;
                            }
                        }

                    }


                    // The name search runs only when no email matched, and it needs FullName to
                    // equal the given name as the Find filter compares it.
                    if (container == null)
                        container = (RDOContactItem)items.Find(
                            string.Format("[FullName]='{0}'  ",
                            escapeFilterValue(name)));
                }
                catch
                { }


                // A Find failure inside the inner try is swallowed, so container keeps whatever
                // was found before the failure, possibly null.
                return container;
            }
            catch
            {
                return null;
            }
        }






        /// <summary>
        /// 移除了对store id的检查，查找所有邮箱store的contact
        /// </summary>
        /// <param name="name"></param>
        /// <param name="emalls"></param>
        /// <returns></returns>
        public RDOContactItem GetContactItemWithEmailsOrName(string name, ParticipantEmailAddressCollection emalls)
        {
            RDOContactItem container = null;
            try
            {

                // Needs no store ID and does no name check. It gathers the non-empty Contacts
                // folder of each store the same way GetContactItems does, and the first contact
                // found in any store wins.
                List<RDOItems> cons = new List<RDOItems>();
                foreach (RDOStore store in _rdoSession.Stores)
                {
                    RDOFolder defaultItemFolder;

                    try
                    {
                        defaultItemFolder = store.GetDefaultFolder(rdoDefaultFolders.olFolderContacts);
                        if (defaultItemFolder != null &&
                            defaultItemFolder.Items.Count > 0)
                            cons.Add(defaultItemFolder.Items);
                    }
                    catch { }
                }
                if (cons.Count > 0)
                {
                    // Stores are searched one at a time. Within a store the emails are tried first
                    // and a hit ends the whole search; otherwise the FullName search runs for that
                    // store. A null name becomes an empty filter value, because escapeFilterValue
                    // returns null unchanged and string.Format prints it as empty.
                    foreach (RDOItems items in cons)
                    {
                        if (emalls != null)
                        {
                            foreach (ParticipantEmailAddress address in emalls)
                            {
                                if (!string.IsNullOrEmpty(address.Address))
                                {
                                    string filterAddress = escapeFilterValue(address.Address.Trim());
                                    container = (RDOContactItem)items.Find(
                                    string.Format("[Email1Address]='{0}' or [Email2Address]='{1}' or [Email3Address]='{2}'  ",
                                    filterAddress, filterAddress, filterAddress));
                                    if (container != null)
                                        break;
                                }
                            }
                            // This break leaves the store loop too, so the name search is skipped
                            // once an email matched.
                            if (container != null)
                                break;
                        }
                        //如果用邮件找不到，就按姓名再找一遍
                        container = (RDOContactItem)items.Find(
                              string.Format("[FullName]='{0}'  ",
                              escapeFilterValue(name)));

                        if (container != null)
                            break;

                    }

                }
            }
            catch
            { }

            // An exception ends the search and returns whatever was found so far, possibly null.
            return container;
        }


        /// <summary>
        /// 移除了对store id的检查，查找所有邮箱store的contact
        /// </summary>
        /// <param name="name"></param>
        /// <param name="emalls"></param>
        /// <returns></returns>
        public List<RDOContactItem> GetContactItemsWithEmailsOrName(string name, ParticipantEmailAddressCollection emalls)
        {
            // Collects at most one contact per store, so a person stored in several stores is
            // returned several times. The list is empty, never null, when nothing matches or an
            // exception occurs.
            List<RDOContactItem> containers = new List<RDOContactItem>();
            try
            {

                List<RDOItems> cons = new List<RDOItems>();
                foreach (RDOStore store in _rdoSession.Stores)
                {
                    RDOFolder defaultItemFolder;

                    try
                    {
                        defaultItemFolder = store.GetDefaultFolder(rdoDefaultFolders.olFolderContacts);
                        if (defaultItemFolder != null &&
                            defaultItemFolder.Items.Count > 0)
                            cons.Add(defaultItemFolder.Items);
                    }
                    catch { }
                }
                RDOContactItem container;
                if (cons.Count > 0)
                {
                    foreach (RDOItems items in cons)
                    {
                        // Reset for each store so that a hit in an earlier store does not suppress
                        // the name search here.
                        container = null;
                        if (emalls != null)
                        {
                            foreach (ParticipantEmailAddress address in emalls)
                            {
                                if (!string.IsNullOrEmpty(address.Address))
                                {
                                    string filterAddress = escapeFilterValue(address.Address.Trim());
                                    container = (RDOContactItem)items.Find(
                                    string.Format("[Email1Address]='{0}' or [Email2Address]='{1}' or [Email3Address]='{2}'  ",
                                    filterAddress, filterAddress, filterAddress));
                                    if (container != null)
                                    {
                                        containers.Add(container);
                                        break;
                                    }
                                }
                            }


                        }
                        //如果用邮件找不到，就按姓名再找一遍
                        if (container == null)
                        {
                            container = (RDOContactItem)items.Find(
                              string.Format("[FullName]='{0}'  ",
                              escapeFilterValue(name)));
                            if (container != null)
                                containers.Add(container);


                        }

                    }

                }
            }
            catch
            { }

            // An exception stops the scan but keeps the contacts collected before the failure.
            return containers;
        }


        /// <summary>
        /// 查找联系人工具方法扫描联系人返回与参与者的列表
        /// </summary>
        /// <returns></returns>
        public ParticipantCollection FindOutlookContactItemToParticipants()
        {
            return null;
        }


        /// <summary>
        /// 列举所有联系人工具方法扫描联系人返回与参与者的列表
        /// </summary>
        /// <returns></returns>
        public ParticipantCollection ReadOutlookAllContactItemToParticipants()
        {
            ParticipantCollection participants = new ParticipantCollection();
            // Reads every contact in the default Contacts folder of each store, so the cost grows
            // with the total number of contacts.
            List<RDOItems> containers = GetContactItems();

            if (containers != null && containers.Count > 0)
            {
                foreach (RDOItems items in containers)
                {
                    if (items != null && items.Count > 0)
                    {
                        foreach (object contactItem in items)
                        {
                            RDOContactItem container = null;
                            // Items that cannot be cast to RDOContactItem are skipped.
                            try
                            {
                                container = (RDOContactItem)contactItem;
                            }
                            catch { continue; }

                            if (container != null)
                            {
                                Participant participant = TransformContacItemToParticipant(container);
                                // Contacts whose full name is empty or only whitespace are
                                // dropped. Name is never null here because the transform
                                // substitutes an empty string.
                                if (!string.IsNullOrEmpty(participant.Name.Trim()))
                                {
                                    // When the collection already holds a matching participant, by
                                    // whatever equality Contains uses, only the emails that entry
                                    // lacks are cloned into it. This merges duplicate contacts
                                    // into one participant; their phones are not merged.
                                    if (participants.Contains(participant))
                                    {
                                        int index = participants.FindParticipantIndex(participant);
                                        if ((index >= 0) && (participants[index].Emails != null) && (participant.Emails != null) &&
                                            (participant.Emails.Count > 0))
                                        {
                                            foreach (ParticipantEmailAddress email in participant.Emails)
                                            {
                                                if (!participants[index].Emails.Contains(email))
                                                    participants[index].Emails.AddSample(email.Clone());
                                            }
                                        }
                                    }
                                    else
                                    {
                                        participants.Add(participant);
                                    }
                                }
                            }
                        }

                    }
                }
            }
            return participants;
        }


        #region  转换方法
        /// <summary>
        /// 转换联系人工具方法：联系人到参与者
        /// </summary>
        /// <param name="contactItem"></param>
        public static Participant TransformContacItemToParticipant(RDOContactItem contactItem)
        {
            // DisplayName and Name both take FullName, ID is left empty and the type is Other.
            // FullName is read directly, so a null contactItem throws here even though the two
            // helpers accept null.
            Participant participant = new Participant();

            participant.DisplayName = participant.Name =
               string.IsNullOrEmpty(contactItem.FullName) ? string.Empty : contactItem.FullName;

            participant.ID = string.Empty;

            participant.Telephones =
                ReadContactItemTels(contactItem);

            participant.Emails =
                ReadContactItemEmails(contactItem);

            participant.ParticipantType = Participant.ParticipantTypes.Other;

            return participant;
        }


        /// <summary>
        /// 转换工具方法：联系人到参与者  电话
        /// </summary>
        /// <returns></returns>
        public static ParticipantTelCollection ReadContactItemTels(RDOContactItem contactItem)
        {
            ParticipantTelCollection tels = new ParticipantTelCollection();
            if (contactItem == null)
                return tels;

            // Reads Business, Business2, BusinessFax, Home, Mobile and Callback numbers in that
            // fixed order through the switch on i, tagging them Work, Work, Fax, Private, Mobile
            // and Call.
            for (int i = 0; i <= 5; i++)
            {
                string[] phones = null;
                ParticipantTel.ParticipantTelClass tClass = ParticipantTel.ParticipantTelClass.Work;
                switch (i)
                {
                    case 0:
                        if (!string.IsNullOrEmpty(contactItem.BusinessTelephoneNumber))
                        {
                            // A field may hold several numbers separated by ';'. Only the whole
                            // field is trimmed, so the parts keep their own spaces; for example "
                            // 123; 456 " splits into "123" and " 456".
                            phones = contactItem.BusinessTelephoneNumber.Trim().Split(';');
                            tClass = ParticipantTel.ParticipantTelClass.Work;
                        }
                        break;
                    case 1:
                        if (!string.IsNullOrEmpty(contactItem.Business2TelephoneNumber))
                        {
                            phones = contactItem.Business2TelephoneNumber.Trim().Split(';');
                            tClass = ParticipantTel.ParticipantTelClass.Work;
                        }
                        break;
                    case 2:
                        if (!string.IsNullOrEmpty(contactItem.BusinessFaxNumber))
                        {
                            phones = contactItem.BusinessFaxNumber.Trim().Split(';');
                            tClass = ParticipantTel.ParticipantTelClass.Fax;
                        }
                        break;
                    case 3:
                        if (!string.IsNullOrEmpty(contactItem.HomeTelephoneNumber))
                        {
                            phones = contactItem.HomeTelephoneNumber.Trim().Split(';');
                            tClass = ParticipantTel.ParticipantTelClass.Private;
                        }
                        break;
                    case 4:
                        if (!string.IsNullOrEmpty(contactItem.MobileTelephoneNumber))
                        {
                            phones = contactItem.MobileTelephoneNumber.Trim().Split(';');
                            tClass = ParticipantTel.ParticipantTelClass.Mobile;
                        }
                        break;
                    case 5:
                        if (!string.IsNullOrEmpty(contactItem.CallbackTelephoneNumber))
                        {
                            phones = contactItem.CallbackTelephoneNumber.Trim().Split(';');
                            tClass = ParticipantTel.ParticipantTelClass.Call;
                        }
                        break;

                    default:
                        phones = null;
                        break;
                }

                if (phones != null)
                {
                    foreach (string phone in phones)
                    {
                        // Every number is typed Phone and marked Offline. Key comes from
                        // ProjectUtils.FilterPhoneNumber, while TelNumber keeps the raw part.
                        ParticipantTel tel = new ParticipantTel();

                        tel.Key = ProjectUtils.FilterPhoneNumber(phone);
                        tel.TelNumber = phone;
                        tel.TelType =
                            ParticipantTel.ParticipantTelTypes.Phone;
                        tel.TelStatus =
                            ParticipantTel.ParticipantStatus.Offline;

                        tel.TelClass = tClass;
                        // Entries that the collection's Contains reports as present are skipped,
                        // so repeats are dropped according to that collection's equality.
                        if (!tels.Contains(tel))
                            tels.AddSample(tel);
                    }
                }
            }

            return tels;
        }


        /// <summary>
        /// 转换工具方法：联系人到参与者 Email
        /// </summary>
        /// <param name="contactItem"></param>
        public static ParticipantEmailAddressCollection ReadContactItemEmails(RDOContactItem contactItem)
        {
            // Copies Email1 to Email3 in order, skipping empty slots, and types every address
            // EmailTypePrivate. Unlike the phone reader, no Contains check is made before
            // AddSample.
            ParticipantEmailAddressCollection emails = new ParticipantEmailAddressCollection();
            if (contactItem == null)
                return emails;

            ParticipantEmailAddress email;

            if (!string.IsNullOrEmpty(contactItem.Email1Address))
            {
                email = new ParticipantEmailAddress();
                email.AddressType = ParticipantEmailAddress.ParticipantEmailAddressTypes.EmailTypePrivate;
                email.Address = contactItem.Email1Address;
                emails.AddSample(email);
            }

            if (!string.IsNullOrEmpty(contactItem.Email2Address))
            {
                email = new ParticipantEmailAddress();
                email.AddressType = ParticipantEmailAddress.ParticipantEmailAddressTypes.EmailTypePrivate;
                email.Address = contactItem.Email2Address;
                emails.AddSample(email);
            }
            if (!string.IsNullOrEmpty(contactItem.Email3Address))
            {
                email = new ParticipantEmailAddress();
                email.AddressType = ParticipantEmailAddress.ParticipantEmailAddressTypes.EmailTypePrivate;
                email.Address = contactItem.Email3Address;
                emails.AddSample(email);
            }
            return emails;
        }
        #endregion




        #region 私有方法
        /// <summary>
        /// 设置contact属性
        /// </summary>
        /// <param name="rdoContactItem"></param>
        /// <param name="contactItemName"></param>
        /// <param name="contactItemEmails"></param>
        /// <param name="contactItemTels"></param>
        private void modiContactItem(RDOContactItem rdoContactItem, string contactItemName, ParticipantEmailAddressCollection contactItemEmails, ParticipantTelCollection contactItemTels)
        {
            // A null item is ignored; a null name throws at Split, and both public callers catch
            // that.
            if (rdoContactItem != null)
            {
                //姓名的合理化
                string[] names = contactItemName.Split(' ');
                // The name is split on single spaces. Three or more parts fill First, Middle and
                // Last, and any further parts appear only in FullName. Two parts fill First and
                // Last, and one part fills FirstName only. FileAs is set only for two or more
                // parts, for example "Ann Lee" gives FileAs "Ann Lee". Consecutive spaces produce
                // empty parts that still count toward the length.
                if (names.Length >= 3)
                {
                    rdoContactItem.FirstName = names[0];
                    rdoContactItem.MiddleName = names[1];
                    rdoContactItem.LastName = names[2];

                    rdoContactItem.FileAs =
                        names[0] + " " + names[1] + " " + names[2];
                }
                else if (names.Length == 2)
                {
                    rdoContactItem.FirstName = names[0];
                    rdoContactItem.LastName = names[1];

                    rdoContactItem.FileAs =
                       names[0] + " " + names[1];
                }
                else if (names.Length == 1)
                {
                    rdoContactItem.FirstName = names[0];
                }


                // FullName receives the unsplit name whatever the part count.
                rdoContactItem.FullName = contactItemName;


                // The first three emails overwrite slots 1 to 3 in order. Slots beyond the list's
                // count keep their previous values, so an existing contact can keep old addresses
                // in its later slots.
                if (contactItemEmails != null && contactItemEmails.Count > 0)
                {
                    if (contactItemEmails.Count >= 3)
                    {
                        rdoContactItem.Email1Address = contactItemEmails[0].Address;
                        rdoContactItem.Email2Address = contactItemEmails[1].Address;
                        rdoContactItem.Email3Address = contactItemEmails[2].Address;
                    }
                    else if (contactItemEmails.Count == 2)
                    {
                        rdoContactItem.Email1Address = contactItemEmails[0].Address;
                        rdoContactItem.Email2Address = contactItemEmails[1].Address;
                    }
                    else if (contactItemEmails.Count == 1)
                    {
                        rdoContactItem.Email1Address = contactItemEmails[0].Address;
                    }

                }

                if (contactItemTels != null && contactItemTels.Count > 0)
                {
                    // i is incremented before the check, so the loop writes at most four numbers.
                    // Each goes into the first empty slot among Business, Home, BusinessFax and
                    // Mobile, and a number is dropped when all four are filled. CR and LF are
                    // removed and the value is trimmed.
                    int i = 0;
                    foreach (ParticipantTel phone in contactItemTels)
                    {
                        i++;
                        if (i >= 5)
                            break;
                        if (string.IsNullOrEmpty(rdoContactItem.BusinessTelephoneNumber))
                            rdoContactItem.BusinessTelephoneNumber = phone.TelNumber.Replace("\r","").Replace("\n","").Trim();
                        else if (string.IsNullOrEmpty(rdoContactItem.HomeTelephoneNumber))
                            rdoContactItem.HomeTelephoneNumber = phone.TelNumber.Replace("\r","").Replace("\n","").Trim();
                        else if (string.IsNullOrEmpty(rdoContactItem.BusinessFaxNumber))
                            rdoContactItem.BusinessFaxNumber = phone.TelNumber.Replace("\r","").Replace("\n","").Trim();
                        else if (string.IsNullOrEmpty(rdoContactItem.MobileTelephoneNumber))
                            rdoContactItem.MobileTelephoneNumber = phone.TelNumber.Replace("\r","").Replace("\n","").Trim();
                    }

                    // Phones from the fifth one on go into Body, which is replaced rather than
                    // appended to. With six phones the loop stops at the fifth with i = 5, and j
                    // covers indexes 4 and 5, giving "E ; F ; ". Cutting at the last ';' leaves "E
                    // ; F ", which is appended to the otherPhones resource text. Exactly four
                    // phones leave i at 4 and Body untouched.
                    if (i >= 5 && contactItemTels.Count >= i)
                    {
                        string otherPhones = string.Empty;
                        for (int j = (i - 1); j < contactItemTels.Count; j++)
                        {
                            otherPhones += contactItemTels[j].TelNumber.Replace("\r","").Replace("\n","").Trim() + " ; ";
                        }
                        if (!string.IsNullOrEmpty(otherPhones))
                        {
                            otherPhones = otherPhones.Remove(otherPhones.LastIndexOf(";"));
                            rdoContactItem.Body = ResourceUtils.GetMessage("otherPhones") + otherPhones;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 转义查找条件中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string escapeFilterValue(string value)
        {
            // Doubles each single quote so the value can sit inside the quoted literal of a Find
            // restriction; for example a'b becomes a''b.
            if (value == null)
                return value;
            return value.Replace("'", "''");
        }
        #endregion      
        /// <summary>
        /// Splits emails on CR and LF and compares each non-blank entry, lowercased and trimmed,
        /// with Email1, Email2 and Email3 normalized the same way. It returns the contact's
        /// FullName, or empty, for the first match, and an empty string when nothing matches. For
        /// example "Line1\r\nLine2" splits into "Line1", "" and "Line2", and the empty entry is
        /// skipped.
        /// </summary>
        string getContainerItemFullNameWithEmails(RDOContactItem contactItem, string emails)
        {
            string fullNameWithEmail = string.Empty;
            char[] seprator = new char[] { '\r', '\n' };
            string[] emailArray = emails.Split(seprator);
            if ((emailArray != null) && (emailArray.Length > 0))
            {
                foreach (string email in emailArray)
                {
                    string filteredEmail = email.Trim().ToLower().Replace("\r", "").Replace("\n", "");
                    if (!string.IsNullOrEmpty(filteredEmail))
                    {
                        string containerEmail = string.IsNullOrEmpty(contactItem.Email1Address) ? string.Empty : contactItem.Email1Address;

                        if (!string.IsNullOrEmpty(containerEmail))
                        {
                            containerEmail = containerEmail.ToLower().Trim().Replace("\r", "").Replace("\n", "");
                            // Each break leaves the loop over entries at the first match, so later
                            // entries are not compared.
                            if (filteredEmail.Equals(containerEmail))
                            {
                                fullNameWithEmail = string.IsNullOrEmpty(contactItem.FullName) ? string.Empty : contactItem.FullName;
                                break;
                            }
                        }

                        containerEmail = string.IsNullOrEmpty(contactItem.Email2Address) ? string.Empty : contactItem.Email2Address;
                        if (!string.IsNullOrEmpty(containerEmail))
                        {
                            containerEmail = containerEmail.ToLower().Trim().Replace("\r", "").Replace("\n", ""); ;
                            if (filteredEmail.Equals(containerEmail))
                            {
                                fullNameWithEmail = string.IsNullOrEmpty(contactItem.FullName) ? string.Empty : contactItem.FullName;
                                break;
                            }
                        }

                        containerEmail = string.IsNullOrEmpty(contactItem.Email3Address) ? string.Empty : contactItem.Email3Address;

                        if (!string.IsNullOrEmpty(containerEmail))
                        {
                            containerEmail = containerEmail.ToLower().Trim().Replace("\r", "").Replace("\n", ""); ;

                            if (filteredEmail.Equals(containerEmail))
                            {
                                fullNameWithEmail = string.IsNullOrEmpty(contactItem.FullName) ? string.Empty : contactItem.FullName;
                                break;
                            }
                        }
                    }
                }
            }
            return fullNameWithEmail;
        }


    }
}
