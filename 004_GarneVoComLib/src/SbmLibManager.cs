/*
 * Wraps an SbmLib engine and its address book to turn one retrieved conversation into an
 * SbmLibOutParaments result, and to build participant lists from several sources.
 * ReadAEMsAndParticipants opens a retrieval on the engine and passes the AEM count and email ID to
 * ReadSbmLibOutParaments. That method walks the AEMs in one of two directions, builds an HTML
 * body, a plain-text body with per-AEM headers, an AEM list and an address map, reads two rosters,
 * and then the retrieval is closed. Roster, address-book, business-layer and related-email
 * participants are each passed through verifyParticipantWithOutlook to merge Outlook contact data.
 * They are merged with compareParticipantEmails when a matching participant was already collected.
 * RdoContactItemManager must be assigned before any of those participant paths run.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;

using GarneVo.Utils;
using SbmLib;
using GarneVo.Business;
using GarneVo.DataSource;
using static GarneVo.DataSource.Conversation;

namespace GarneVo.ComLib
{
    /// <summary>
    /// Holds one engine and one address book for its lifetime; the retrieval methods use the
    /// engine's session state, so a retrieval started in ReadAEMsAndParticipants must finish before
    /// another one starts on the same engine.
    /// </summary>
    public class SbmLibManager
    {
        #region Variables
        /// <summary>
        /// Read by verifyParticipantWithOutlook on every participant path; it is only set through
        /// the property, so it is null until a caller assigns it.
        /// </summary>
        private RdoContactItemManager _rdoContactItemManager;
        private OutlookContactsManager _outlookContactItemManager;

        /// <summary>
        /// Date pattern captured once in the constructor and used to format each AEM's send date.
        /// </summary>
        private string _localDateTimeLongFormat;
        private SbmLib.CSbmApiClass _elmEngine;
        private SbmLib.CAddressBookClass _elmEngineContactbook;

        /// <summary>
        /// Budget compared against the running total of the engine's startLocation values when not
        /// all AEMs are requested; 10000 after construction.
        /// </summary>
        private int _aemMaxSize;
        private int _aemMaxSynopsis;

        #endregion
        #region Properties
        /// <summary>
        /// Must be set before SearchAllParticipants, SearchParticipantsByEmails,
        /// FindContactByNameEmail, readParticipantsFromRelatedEmail or ReadAEMsAndParticipants,
        /// since all of them reach verifyParticipantWithOutlook.
        /// </summary>
        public RdoContactItemManager RdoContactItemManager
        {
            get { return _rdoContactItemManager; }
            set { _rdoContactItemManager = value; }
        }
        public OutlookContactsManager OutlookContactItemManager
        {
            get { return _outlookContactItemManager; }
            set { _outlookContactItemManager = value; }
        }
        /// <summary>
        /// Replacing the engine while a retrieval is open would make SbmApi_EndRetrive run on a
        /// different object than SbmApi_StartRetrive.
        /// </summary>
        public SbmLib.CSbmApiClass ElmEngine
        {
            get { return _elmEngine; }
            set { _elmEngine = value; }
        }

        /// <summary>
        /// Address book searched by FindContactByNameEmail; FindEngineContactBook instead goes
        /// through the engine's own contactBook member.
        /// </summary>
        public SbmLib.CAddressBookClass ElmEngineContactbook
        {
            get { return _elmEngineContactbook; }
            set { _elmEngineContactbook = value; }
        }
        #endregion
        
        /// <summary>
        /// SbmLibManager Constructor
        /// </summary>
        /// <param name="elmEngine">SbmLib.CSbmApiClass</param>
        /// <param name="elmEngineContactbook">SbmLib.CAddressBookClass</param>
        public SbmLibManager(SbmLib.CSbmApiClass elmEngine, SbmLib.CAddressBookClass elmEngineContactbook)
        {
            // Fixed limits; callers cannot pass them in, so changing the reading budget means
            // changing this value.
            _aemMaxSize = 10000;
            _aemMaxSynopsis = 500;
            _elmEngine = elmEngine;
            _elmEngineContactbook = elmEngineContactbook;

            // A system date-time format change after construction is not picked up by this
            // instance.
            this._localDateTimeLongFormat = ProjectUtils.GetSystemDateTimePattern();
        }


        /// <summary>
        /// Retrieve the conversation's AEMs and participants from the engine
        /// </summary>
        /// <returns></returns>
        public SbmLibOutParaments ReadAEMsAndParticipants(string entryID, string condition, int type, bool readAllAEM,
            AEMSortWay readAemSortWay, bool isAnalyParticipants)
        {
            // Tracks whether the engine has an open retrieval, so the catch block ends it only
            // when StartRetrive succeeded and the normal EndRetrive has not yet been reached.
            bool retrieving = false;
            try
            {
                int aemIndex;
                int AEM_count;
                int emailID;
                string sCC;
                string aemEmailAddress;
                string aemEmailName;
                string aemIndexList;
                string aemInfo;
                SbmLibOutParaments ret = null;
                // The engine must be released with SbmApi_EndRetrive after StartRetrive. If
                // reading throws, the catch block calls EndRetrive and returns null.
                _elmEngine.SbmApi_StartRetrive(entryID, condition, type, out sCC, out aemEmailAddress, out aemEmailName, out aemIndexList, out aemInfo, out aemIndex, out AEM_count, out emailID);
                // Set only after StartRetrive returns; if StartRetrive itself throws, no
                // EndRetrive is issued.
                retrieving = true;
                // With zero AEMs the retrieval is still closed and null is returned, the same
                // value the error path gives.
                if (AEM_count > 0)
                {
                    ret = ReadSbmLibOutParaments(AEM_count, emailID, readAllAEM, readAemSortWay, isAnalyParticipants);
                }

                // Cleared before EndRetrive so that, if EndRetrive throws, the catch block does
                // not call it a second time.
                retrieving = false;
                _elmEngine.SbmApi_EndRetrive();
                return ret;
            }
            catch (Exception e)
            {
                // Any failure in reading, including a Substring or Split on a null engine value
                // inside ReadSbmLibOutParaments, ends here, is shown to the user and turns into a
                // null result.
                if (retrieving)
                {
                    _elmEngine.SbmApi_EndRetrive();
                }
                Errors.Show(e);
                return null;
            }
        }

        #region  Private Methods

        /// <summary>
        /// Reads the AEMs of the open retrieval, so it may only run between SbmApi_StartRetrive and
        /// SbmApi_EndRetrive. When readAllAEM is false the loop stops once the summed startLocation
        /// values exceed _aemMaxSize. The check runs before each AEM, so the AEM that crosses the
        /// limit is still included; for example 6000 + 5000 gives 11000 and the loop ends after the
        /// second AEM.
        /// </summary>
        private SbmLibOutParaments ReadSbmLibOutParaments(int aemCount, int emailID, bool readAllAEM, AEMSortWay readAemSortWay, bool isAnalyParticipants)
        {
            int countReaded = 0;
            StringBuilder htmlContantSB = new StringBuilder();
            StringBuilder textContantSB = new StringBuilder();

            int startLocation, endLocation;
            string content = "", headBody, AemEntryID, from, to, cc, subject, recivedTime, sendTime, aemList;
            int aemIndex, sendID;
            #region Headers

            string head = _elmEngine.SbmApi_GetConversationHead(emailID);
            // Set before any AEM is fetched so the engine applies it to every SbmApi_Get_AEM call
            // below and to the rosters read at the end.
            _elmEngine.AnylyRoserWhenRetriveAem = isAnalyParticipants;
            SbmLibOutParaments ret = new SbmLibOutParaments();
            ret.AEMCount = aemCount;

            ret.AEMs = new AEMCollection();
            ret.ConversationAddressList = new Dictionary<string, string>();

            // The conversation head always opens the HTML body, even when every AEM is skipped.
            htmlContantSB.Append(head);

            #endregion

            #region Read AEMs
            // DESC walks engine indices from 0 upward; the other branch walks from aemCount - 1
            // down to 0. The two branches differ in sender handling and in when countReaded is
            // updated.
            if (readAemSortWay == AEMSortWay.DESC)
            {
                #region DESC, Reverse Order
                int readedAems = 0;
                int i;
                // Both loops test the budget with the total from earlier AEMs only.
                for (i = 0; i < aemCount && (readAllAEM || (countReaded <= this._aemMaxSize)); i++)
                {
                    startLocation = 0;
                    endLocation = 0;
                    AemEntryID = string.Empty;
                    #region  Find Next Available AEM
                    bool isAvailable = false;

                    #endregion
                    aemIndex = 0;
                    #region  Read AEM Basic Info From Engine's API
                    AemEntryID = "";
                    isAvailable = false;
                    aemIndex = 0;
                    aemList = string.Empty;
                    _elmEngine.SbmApi_Get_AEM(i, false, out aemIndex, out aemList, out AemEntryID, out from, out sendTime, out recivedTime, out to, out cc, out subject, out content,
                        out startLocation, out isAvailable, out endLocation, out sendID);

                    // An AEM without entry ID or content is skipped entirely: nothing goes into
                    // either body, the list or the address map, and countReaded does not grow, but
                    // i still advances.
                    if (string.IsNullOrEmpty(AemEntryID))
                    {
                        continue;
                    }
                    if (string.IsNullOrEmpty(content))
                    {
                        continue;
                    }
                    #endregion
                    // Text after endLocation is what counts as the AEM's own notes; Substring
                    // throws if endLocation is past the end of content, which aborts the whole
                    // read.
                    string realNotes = ProjectUtils.StripHTML(content.Substring(endLocation));
                    htmlContantSB.Append("<div  id=AEM_" + aemIndex + ">");
                    // A rule goes before every AEM except the one at index 0 when the engine
                    // reports isAvailable false; the wrapping div id uses the engine's aemIndex,
                    // not the loop counter.
                    if (i > 0 && !isAvailable)
                    {
                        htmlContantSB.Append("<hr size=2 width=\"100%\" align=center tabindex=-1>");
                    }

                    htmlContantSB.Append(content);
                    htmlContantSB.Append("</div>");
                    #region  Compose AEM Header
                    // Index 0 is the first AEM in this direction and gets a header without leading
                    // blank lines; noBody is taken before any separator is appended to realNotes.
                    if (i == 0)
                    {
                        headBody = composeAEMHeader(sendTime, recivedTime, from, to, cc, subject, realNotes.Length == 0, true);
                    }
                    else
                    {
                        headBody = composeAEMHeader(sendTime, recivedTime, from, to, cc, subject, realNotes.Length == 0, false);
                    }

                    #endregion
                    #region  Compose AEM
                    AEM aem = new AEM();
                    aem.RelatedEmailEntryID = AemEntryID;

                    // In this branch the sender address is normalised through
                    // ProjectUtils.emailAddress and the same value serves as the name; the ASC
                    // branch stores the raw from string in both.
                    aem.sendEmailAddress = ProjectUtils.emailAddress(from);
                    aem.sendName = aem.sendEmailAddress;
                    // The send date comes from sendID as seconds, not from the sendTime string
                    // used in the text header.
                    DateTime mailTime = ProjectUtils.SecondsToDateTime(sendID);
                    aem.sendEmailDate = mailTime.ToString(this._localDateTimeLongFormat);
                    aem.aemlist = aemList.Trim(); ;

                    if (!ret.ConversationAddressList.ContainsKey(from.Trim().ToLower()))
                    {
                        ret.ConversationAddressList.Add(from.Trim().ToLower(), from);
                    }

                    // Split always returns at least one element, so a Recipients collection is
                    // created even when to is empty; an empty or trailing segment such as "a;"
                    // yields "" and is stored under the empty key too.
                    string[] tos = to.Split(';');
                    if (tos != null && tos.Length > 0)
                    {
                        aem.Recipients = new RecipentCollection();
                        foreach (string t in tos)
                        {
                            Recipient r = new Recipient();
                            // The raw, untrimmed segment is used as both name and address.
                            r.RpName = t;
                            r.EmailAddress = t;
                            if (!aem.Recipients.Contains(r))
                            {
                                aem.Recipients.AddSample(r);
                            }

                            if (!ret.ConversationAddressList.ContainsKey(t.Trim().ToLower()))
                            {
                                ret.ConversationAddressList.Add(t.Trim().ToLower(), t);
                            }
                        }
                    }
                    #endregion

                    // CC addresses feed only the conversation address map, not the AEM's
                    // Recipients.
                    string[] ccs = cc.Split(';');
                    if (ccs != null && ccs.Length > 0)
                    {
                        foreach (string t in ccs)
                        {
                            if (!ret.ConversationAddressList.ContainsKey(t.Trim().ToLower()))
                            {
                                ret.ConversationAddressList.Add(t.Trim().ToLower(), t);
                            }
                        }
                    }

                    #region Read Content

                    // The synopsis is the trimmed stripped notes in full; no length cap is applied
                    // here.
                    if (string.IsNullOrEmpty(realNotes.Trim()))
                    {
                        aem.ContentSynopsis = string.Empty;
                    }
                    else
                    {
                        aem.ContentSynopsis = realNotes.Trim();
                    }
                    #endregion
                    aem.AemIndex = aemIndex;
                    ret.AEMs.Add(aem);
                    readedAems++;
                    // A separator line is appended only when another AEM may follow; here
                    // countReaded has not yet been increased by the current AEM, so the test can
                    // pass even when the next loop check fails.
                    if (i < aemCount - 1 && (readAllAEM || (countReaded <= this._aemMaxSize)))
                    {
                        realNotes += "\r_____________________________________\r";
                    }
                    // Only AEMs that passed the skip checks add to the budget total.
                    countReaded += startLocation;
                    textContantSB.Append(headBody + realNotes);
                }
                // True only when the loop ran past the last index, including when the final
                // indices were skipped; false means the budget stopped reading early.
                if (i >= aemCount)
                {
                    ret.IsAllReaded = true;
                }
                else
                {
                    ret.IsAllReaded = false;
                }
                #endregion
            }
            else
            {
                #region  ASC, Correct Order

                int readedAems = 0;
                int i;
                // Starts at the highest engine index, so index aemCount - 1 is treated as the
                // first AEM for header and separator purposes.
                for (i = aemCount - 1; i >= 0 && (readAllAEM || (countReaded <= this._aemMaxSize)); i--)
                {
                    startLocation = 0;
                    endLocation = 0;
                    AemEntryID = string.Empty;
                    #region  Find Next Available AEM
                    bool isAvailable = false;

                    #endregion
                    aemIndex = 0;

                    #region  Read AEM Basic Info From Engine's API
                    AemEntryID = "";
                    isAvailable = false;
                    aemIndex = 0;
                    aemList = string.Empty;
                    _elmEngine.SbmApi_Get_AEM(i, false, out aemIndex, out aemList, out AemEntryID, out from, out sendTime, out recivedTime, out to, out cc, out subject, out content,
                        out startLocation, out isAvailable, out endLocation, out sendID);

                    if (string.IsNullOrEmpty(AemEntryID))
                    {
                        continue;
                    }
                    if (string.IsNullOrEmpty(content))
                    {
                        continue;
                    }
                    #endregion
                    // Same notes extraction as the DESC branch, with the same Substring
                    // precondition on endLocation.
                    string realNotes = ProjectUtils.StripHTML(content.Substring(endLocation));
                    htmlContantSB.Append("<div  id=AEM_" + aemIndex + ">");
                    // The rule is left out for the first AEM read here, which is index aemCount -
                    // 1.
                    if (i < aemCount - 1 && !isAvailable)
                    {
                        htmlContantSB.Append("<hr size=2 width=\"100%\" align=center tabindex=-1>");
                    }

                    htmlContantSB.Append(content);
                    htmlContantSB.Append("</div>");
                    #region  Compose AEM Header
                    // Worked case: with aemCount 3, index 2 gets the first-AEM header and indices
                    // 1 and 0 get headers preceded by two blank lines.
                    if (i == aemCount - 1)
                    {
                        headBody = composeAEMHeader(sendTime, recivedTime, from, to, cc, subject, realNotes.Length == 0, true);
                    }
                    else
                    {
                        headBody = composeAEMHeader(sendTime, recivedTime, from, to, cc, subject, realNotes.Length == 0, false);
                    }

                    #endregion
                    #region  Compose AEM
                    AEM aem = new AEM();
                    aem.RelatedEmailEntryID = AemEntryID;

                    // Sender name and address are the unmodified from string in this branch.
                    aem.sendEmailAddress = from;
                    aem.sendName = from;
                    aem.sendEmailDate = ProjectUtils.SecondsToDateTime(sendID).ToString(this._localDateTimeLongFormat);
                    aem.aemlist = aemList.Trim(); ;

                    if (!ret.ConversationAddressList.ContainsKey(from.Trim().ToLower()))
                    {
                        ret.ConversationAddressList.Add(from.Trim().ToLower(), from);
                    }

                    string[] tos = to.Split(';');
                    if (tos != null && tos.Length > 0)
                    {
                        aem.Recipients = new RecipentCollection();
                        foreach (string t in tos)
                        {
                            Recipient r = new Recipient();
                            r.RpName = t;
                            r.EmailAddress = t;
                            if (!aem.Recipients.Contains(r))
                            {
                                aem.Recipients.AddSample(r);
                            }

                            if (!ret.ConversationAddressList.ContainsKey(t.Trim().ToLower()))
                            {
                                ret.ConversationAddressList.Add(t.Trim().ToLower(), t);
                            }
                        }
                    }
                    #endregion

                    string[] ccs = cc.Split(';');
                    if (ccs != null && ccs.Length > 0)
                    {
                        foreach (string t in ccs)
                        {
                            if (!ret.ConversationAddressList.ContainsKey(t.Trim().ToLower()))
                            {
                                ret.ConversationAddressList.Add(t.Trim().ToLower(), t);
                            }
                        }
                    }

                    #region Read Content

                    if (string.IsNullOrEmpty(realNotes.Trim()))
                    {
                        aem.ContentSynopsis = string.Empty;
                    }
                    else
                    {
                        aem.ContentSynopsis = realNotes.Trim();
                    }
                    #endregion
                    aem.AemIndex = aemIndex;
                    ret.AEMs.Add(aem);
                    // Unlike the DESC branch, the budget total already includes this AEM when the
                    // separator test below runs.
                    countReaded += startLocation;
                    readedAems++;
                    // No separator after index 0, the last AEM in this direction.
                    if (i > 0 && (readAllAEM || (countReaded <= this._aemMaxSize)))
                    {
                        realNotes += "\r_____________________________________\r";
                    }
                    textContantSB.Append(headBody + realNotes);
                }
                // The loop ends with i at -1 only when every index was visited.
                if (i < 0)
                {
                    ret.IsAllReaded = true;
                }
                else
                {
                    ret.IsAllReaded = false;
                }
                #endregion
            }


            ret.HtmlBody = htmlContantSB.ToString();
            ret.TextBody = textContantSB.ToString();

            #endregion

            #region Read All Participants
            // Rosters are read after all AEMs so the engine has processed every AEM first; the
            // first covers the whole retrieval, the second only the given email.
            IRoster rs = _elmEngine.GetRoster();
            ret.Participants = readParticipantsFromIRoster(rs);

            // Both rosters go through readParticipantsFromIRoster, which drops items without ID or
            // name and returns an empty collection for a null roster.
            IRoster Cemrs = _elmEngine.GetCemRoseter(emailID);
            ret.CurrentEmailParticipants = readParticipantsFromIRoster(Cemrs);

            return ret;
            #endregion
        }

        /// <summary>
        /// Tries each address in order against the engine's contact book and stops at the first
        /// contact found. If that contact has an empty ID or name, an empty Participant is returned
        /// without trying the remaining addresses. Null emails or no match also give an empty
        /// Participant. No Outlook merge is done and ParticipantType is not assigned here.
        /// </summary>
        public Participant FindEngineContactBook(string name, ParticipantEmailAddressCollection emails)
        {
            Participant participant = new Participant();
            if (emails != null)
            {
                foreach (ParticipantEmailAddress email in emails)
                {
                    // The name is passed with every address, so the lookup is per address but
                    // always uses the same name.
                    SbmLib.IContactItem itemContact = _elmEngine.contactBook.SelectPerson2(email.Address, name);
                    if (itemContact != null)
                    {
                        string id = itemContact.GetId().ToString();
                        if (string.IsNullOrEmpty(id)) { return participant; }

                        string buddyName = string.IsNullOrEmpty(itemContact.GetName()) ? string.Empty : itemContact.GetName();
                        if (string.IsNullOrEmpty(buddyName)) { return participant; }
                        string displayName = buddyName;

                        ParticipantEmailAddressCollection buddyEmails = readSbmLibIContactItemEmails(itemContact);
                        ParticipantTelCollection buddyTels = readSbmLibIContactItemTels(itemContact);
                        participant.ID = id;
                        participant.Name = buddyName;
                        participant.DisplayName = displayName;
                        participant.Emails = buddyEmails;
                        participant.Telephones = buddyTels;
                        break;
                    }
                }
            }
            return participant;
        }

        public ParticipantCollection FindContactByNameEmail(string searchKeyword)
        {
            // The search fills the address book's find result set, which must happen before
            // readParticipantsFromCAddressBook walks it with GetFirstFindRsItem.
            this._elmEngineContactbook.FindPsnByNameEmail(searchKeyword);

            return readParticipantsFromCAddressBook(this._elmEngineContactbook);
        }

        /// <summary>
        /// Each participant from the business layer is enriched with Outlook data and then either
        /// added or merged into an already collected match. verifyParticipantWithOutlook returns
        /// the same object it is given, so p and p1 refer to one participant.
        /// </summary>
        public ParticipantCollection SearchAllParticipants()
        {
            ParticipantBusiness pb = new ParticipantBusiness();

            ParticipantCollection ret = new ParticipantCollection();
            ParticipantCollection pcl = pb.SearchAllParticipants();
            if (pcl != null && pcl.Count > 0)
            {
                foreach (Participant p in pcl)
                {
                    Participant p1 = verifyParticipantWithOutlook(p);

                    // On a match only email addresses are merged into the stored participant;
                    // telephones and names of the later duplicate are dropped.
                    if (ret.Contains(p))
                    {
                        int pIndex = ret.FindParticipantIndex(p);
                        Participant pSample = ret[pIndex];

                        ret[pIndex] = compareParticipantEmails(pSample, p);
                    }
                    else
                    {
                        ret.Add(p1);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Same enrich-and-merge pass as SearchAllParticipants, over the participants the business
        /// layer finds for the given related emails.
        /// </summary>
        public ParticipantCollection SearchParticipantsByEmails(RelatedEmailCollection emails)
        {
            ParticipantBusiness pb = new ParticipantBusiness();

            ParticipantCollection ret = new ParticipantCollection();
            ParticipantCollection pcl = pb.SearchParticipantsWithEmails(emails);
            if (pcl != null && pcl.Count > 0)
            {
                foreach (Participant p in pcl)
                {
                    Participant p1 = verifyParticipantWithOutlook(p);

                    if (ret.Contains(p))
                    {
                        int pIndex = ret.FindParticipantIndex(p);
                        Participant pSample = ret[pIndex];

                        ret[pIndex] = compareParticipantEmails(pSample, p);
                    }
                    else
                    {
                        ret.Add(p1);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Walks the current find result set of the address book. Items without ID or name are
        /// skipped. Any exception is shown, and the participants collected so far are returned.
        /// </summary>
        private ParticipantCollection readParticipantsFromCAddressBook(CAddressBookClass contactBook)
        {
            ParticipantCollection ret = new ParticipantCollection();
            try
            {
                if (contactBook == null)
                {
                    return ret;
                }

                int itemcount;
                // The count output is not used; the loop runs until the cursor returns null.
                SbmLib.IContactItem itemContact = contactBook.GetFirstFindRsItem(out itemcount);
                while (itemContact != null)
                {
                    Participant p = transformSbmLibIContactItemToParticipant(itemContact);
                    // transformSbmLibIContactItemToParticipant returns a blank participant when ID
                    // or name is missing, which this test filters out.
                    if (!string.IsNullOrEmpty(p.ID) && !string.IsNullOrEmpty(p.Name))
                    {
                        p = verifyParticipantWithOutlook(p);

                        if (ret.Contains(p))
                        {
                            int pIndex = ret.FindParticipantIndex(p);
                            Participant pSample = ret[pIndex];

                            ret[pIndex] = compareParticipantEmails(pSample, p);
                        }
                        else
                        {
                            ret.Add(p);
                        }
                    }
                    // Advancing the cursor is the loop's only exit path besides an exception, so
                    // it must stay after the processing even when an item is skipped.
                    itemContact = contactBook.GetNextFindRsItem(out itemcount); ;
                }
            }
            catch (Exception e)
            {
                Errors.Show(e);
            }
            return ret;
        }

        /// <summary>
        /// Tranform SbmLib.IRoster to ParticipantCollection
        /// </summary>
        /// <param name="rs">SbmLib.IRoster</param>
        /// <returns>ParticipantCollection</returns>
        private ParticipantCollection readParticipantsFromIRoster(SbmLib.IRoster rs)
        {
            // Same cursor walk as readParticipantsFromCAddressBook but over a roster's items via
            // GetFirstRsItem/GetNextRsItem; a null roster gives an empty collection.
            ParticipantCollection ret = new ParticipantCollection();
            try
            {
                if (rs == null)
                {
                    return ret;
                }

                int itemcount;
                // Errors from the roster are shown and the partial collection is returned, so a
                // roster failure does not abort ReadSbmLibOutParaments.
                SbmLib.IContactItem itemContact = rs.GetFirstRsItem(out itemcount);
                while (itemContact != null)
                {
                    Participant p = transformSbmLibIContactItemToParticipant(itemContact);
                    if (!string.IsNullOrEmpty(p.ID) && !string.IsNullOrEmpty(p.Name))
                    {
                        p = verifyParticipantWithOutlook(p);

                        if (ret.Contains(p))
                        {
                            int pIndex = ret.FindParticipantIndex(p);
                            Participant pSample = ret[pIndex];

                            ret[pIndex] = compareParticipantEmails(pSample, p);
                        }
                        else
                        {
                            ret.Add(p);
                        }
                    }
                    itemContact = rs.GetNextRsItem(out itemcount); ;
                }
            }
            catch (Exception e)
            {
                Errors.Show(e);
            }
            return ret;
        }

        /// <summary>
        /// Builds System-type participants from the sender and recipients of a related email;
        /// normalRelatedEmail must not be null. A party is created when it has a name or an
        /// address, and a missing name leaves Name and DisplayName unset. The sender is added first
        /// without a duplicate check; later recipients merge into any matching entry.
        /// </summary>
        public ParticipantCollection readParticipantsFromRelatedEmail(RelatedEmail normalRelatedEmail)
        {
            ParticipantCollection ret = new ParticipantCollection();

            string sendName;
            string sendAddress;
            // Either value is enough; for example an address with no name still produces a
            // participant with one System email.
            if (!string.IsNullOrEmpty(normalRelatedEmail.SendName) || !string.IsNullOrEmpty(normalRelatedEmail.SendEmailAddress))
            {
                sendName = string.IsNullOrEmpty(normalRelatedEmail.SendName) ? string.Empty : normalRelatedEmail.SendName;
                sendAddress = string.IsNullOrEmpty(normalRelatedEmail.SendEmailAddress) ? string.Empty : normalRelatedEmail.SendEmailAddress;

                Participant p = new Participant();
                if (!string.IsNullOrEmpty(sendName))
                {
                    p.Name = p.DisplayName = sendName;
                }
                p.Emails = new ParticipantEmailAddressCollection();
                if (!string.IsNullOrEmpty(sendAddress))
                {
                    ParticipantEmailAddress pe = new ParticipantEmailAddress();
                    pe.Address = sendAddress;
                    pe.AddressType = ParticipantEmailAddress.ParticipantEmailAddressTypes.System;
                    p.Emails.AddSample(pe);
                }
                // The type may change to Both in verifyParticipantWithOutlook when Outlook has a
                // matching contact.
                p.ParticipantType = Participant.ParticipantTypes.System;
                p.Telephones = new ParticipantTelCollection();

                p = verifyParticipantWithOutlook(p);

                ret.Add(p);
            }

            // A null recipient list is treated the same as an empty one.
            if (normalRelatedEmail.Recipents != null && normalRelatedEmail.Recipents.Count > 0)
            {
                foreach (Recipient r in normalRelatedEmail.Recipents)
                {
                    string recName = string.IsNullOrEmpty(r.RpName) ? string.Empty : r.RpName;
                    string recAddress = string.IsNullOrEmpty(r.EmailAddress) ? string.Empty : r.EmailAddress;

                    if (!string.IsNullOrEmpty(recName) || !string.IsNullOrEmpty(recAddress))
                    {
                        Participant p = new Participant();
                        if (!string.IsNullOrEmpty(recName))
                        {
                            p.Name = p.DisplayName = recName;
                        }
                        p.Emails = new ParticipantEmailAddressCollection();
                        if (!string.IsNullOrEmpty(recAddress))
                        {
                            ParticipantEmailAddress pe = new ParticipantEmailAddress();
                            pe.Address = recAddress;
                            pe.AddressType = ParticipantEmailAddress.ParticipantEmailAddressTypes.System;
                            p.Emails.AddSample(pe);
                        }
                        p.ParticipantType = Participant.ParticipantTypes.System;
                        p.Telephones = new ParticipantTelCollection();

                        p = verifyParticipantWithOutlook(p);

                        // A recipient matching the sender or an earlier recipient only contributes
                        // its email addresses to the existing entry.
                        if (ret.Contains(p))
                        {
                            int pIndex = ret.FindParticipantIndex(p);
                            Participant pSample = ret[pIndex];

                            ret[pIndex] = compareParticipantEmails(pSample, p);
                        }
                        else
                        {
                            ret.Add(p);
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns a blank Participant when the ID string or the name is empty, which callers use
        /// as the skip signal. Otherwise emails and telephones are read from the item, and the
        /// display name starts out equal to the name.
        /// </summary>
        private Participant transformSbmLibIContactItemToParticipant(SbmLib.IContactItem elmIContactItem)
        {
            Participant p = new Participant();
            string id = elmIContactItem.GetId().ToString();
            // A blank return here leaves Emails and Telephones null.
            if (string.IsNullOrEmpty(id))
            {
                return p;
            }
            string name = string.IsNullOrEmpty(elmIContactItem.GetName()) ? string.Empty : elmIContactItem.GetName();
            if (string.IsNullOrEmpty(name)) { return p; }

            string displayName = name;

            p.ID = id;
            p.Name = name;
            p.DisplayName = displayName;
            p.Emails = readSbmLibIContactItemEmails(elmIContactItem);
            p.Telephones = readSbmLibIContactItemTels(elmIContactItem);
            p.ParticipantType = Participant.ParticipantTypes.System;

            return p;
        }

        /// <summary>
        /// This changes the participant passed in and returns the same object. When Outlook
        /// contacts match, the Outlook telephones are merged into the participant's own, and the type
        /// becomes Both.
        /// </summary>
        private Participant verifyParticipantWithOutlook(Participant participant)
        {
            // Works on the caller's object directly; ret is the same reference as participant.
            Participant ret = participant;
            // Matching Outlook contacts are looked up by the participant's name and email
            // collection, either of which may be null.
            List<Redemption.RDOContactItem> outlookPcs = this._rdoContactItemManager.GetContactItemsWithEmailsOrName(ret.Name, ret.Emails);
            string displayName = string.Empty;
            if (outlookPcs != null && outlookPcs.Count > 0)
            {
                // The telephone list starts with the participant's own telephones. A telephone
                // found on both sides moves from System to Both.
                ParticipantTelCollection teleCollection = participant.Telephones ?? new ParticipantTelCollection();
                ParticipantEmailAddressCollection emailAddressCollection = participant.Emails;
                if (emailAddressCollection == null)
                {
                    emailAddressCollection = new ParticipantEmailAddressCollection();
                }

                // Every matched contact is merged in turn; a telephone or email first added from
                // one contact and found again in a later one keeps its cloned type unless that
                // type is System.
                foreach (Redemption.RDOContactItem contactItem in outlookPcs)
                {
                    ParticipantTelCollection tels = RdoContactItemManager.ReadContactItemTels(contactItem);
                    ParticipantEmailAddressCollection emialList = RdoContactItemManager.ReadContactItemEmails(contactItem);

                    // Outlook telephones missing from the list are cloned before being added so
                    // the participant does not share objects with the contact manager's results.
                    foreach (ParticipantTel tel in tels)
                    {
                        int teleIndex = teleCollection.Find(tel);
                        if (teleIndex == -1)
                        {
                            ParticipantTel tel1 = (ParticipantTel)tel.Clone();
                            teleCollection.AddSample(tel1);
                        }
                        else
                        {
                            ParticipantTel p1 = teleCollection[teleIndex];
                            if (p1.TelType == ParticipantTel.ParticipantTelTypes.System)
                            {
                                p1.SetTelType(ParticipantTel.ParticipantTelTypes.Both); teleCollection[teleIndex] = p1;
                            }
                        }
                    }

                    // Emails follow the same rule: clone new addresses, and upgrade an existing
                    // System address to Both.
                    foreach (ParticipantEmailAddress emailAddress in emialList)
                    {
                        int emailIndex = emailAddressCollection.Find(emailAddress);
                        if (emailIndex == -1)
                        {
                            ParticipantEmailAddress emailAddress1 = (ParticipantEmailAddress)emailAddress.Clone();
                            emailAddressCollection.AddSample(emailAddress1);
                        }
                        else
                        {
                            if (emailAddressCollection[emailIndex].AddressType == ParticipantEmailAddress.ParticipantEmailAddressTypes.System)
                            {
                                ParticipantEmailAddress ea = emailAddressCollection[emailIndex];
                                ea.AddressType = ParticipantEmailAddress.ParticipantEmailAddressTypes.Both;
                                emailAddressCollection[emailIndex] = ea;
                            }
                        }
                    }
                    // Overwritten on each contact, so the last matched contact decides: its
                    // FullName when non-empty, otherwise the participant's current display name.
                    // For contacts "Ann B" then one with no FullName, the result is the original
                    // display name.
                    displayName = string.IsNullOrEmpty(contactItem.FullName) ? ret.DisplayName : contactItem.FullName;
                }

                // Applied only after all contacts are merged; a participant with at least one
                // Outlook match is always marked Both.
                ret.DisplayName = displayName;
                ret.Telephones = teleCollection;
                ret.Emails = emailAddressCollection;
                ret.ParticipantType = Participant.ParticipantTypes.Both;
            }
            else
            {
                ret.ParticipantType = Participant.ParticipantTypes.System;
            }
            return ret;
        }

        /// <summary>
        /// Merges B's email addresses into A and returns A, which is changed in place. Addresses
        /// only in B are cloned into A. A shared address ends as Both when A has System and B has
        /// Common or Both, or A has Common and B has System or Both; in other cases A's type is
        /// kept.
        /// </summary>
        private Participant compareParticipantEmails(Participant participantASample, Participant participantBSample)
        {
            if (participantASample.Emails != null)
            {
                // A null email collection on B is read as empty, so nothing is merged.
                foreach (ParticipantEmailAddress emailSample in participantBSample.Emails ?? new ParticipantEmailAddressCollection())
                {
                    int sampleIndex = participantASample.Emails.Find(emailSample);
                    if (sampleIndex < 0)
                    {
                        ParticipantEmailAddress emailSample1 = (ParticipantEmailAddress)emailSample.Clone();

                        participantASample.Emails.AddSample(emailSample1);
                    }
                    else
                    {
                        // For example A System with B Common becomes Both, while A System with B
                        // System stays System.
                        switch (participantASample.Emails[sampleIndex].AddressType)
                        {
                            case ParticipantEmailAddress.ParticipantEmailAddressTypes.Both:
                                {
                                    continue;
                                }
                            // Both qualifying types of B produce the same upgrade.
                            case ParticipantEmailAddress.ParticipantEmailAddressTypes.System:
                                {
                                    if (emailSample.AddressType == ParticipantEmailAddress.ParticipantEmailAddressTypes.Common)
                                    {
                                        ParticipantEmailAddress pe = participantASample.Emails[sampleIndex];
                                        pe.SetEmailAddressType(ParticipantEmailAddress.ParticipantEmailAddressTypes.Both); participantASample.Emails[sampleIndex] = pe;
                                        continue;
                                    }
                                    if (emailSample.AddressType == ParticipantEmailAddress.ParticipantEmailAddressTypes.Both)
                                    {
                                        ParticipantEmailAddress pe = participantASample.Emails[sampleIndex];
                                        pe.SetEmailAddressType(ParticipantEmailAddress.ParticipantEmailAddressTypes.Both); participantASample.Emails[sampleIndex] = pe;
                                        continue;
                                    }
                                    continue;
                                }
                            // A Common with B Common stays Common.
                            case ParticipantEmailAddress.ParticipantEmailAddressTypes.Common:
                                {
                                    if (emailSample.AddressType == ParticipantEmailAddress.ParticipantEmailAddressTypes.System)
                                    {
                                        ParticipantEmailAddress pe = participantASample.Emails[sampleIndex];
                                        pe.SetEmailAddressType(ParticipantEmailAddress.ParticipantEmailAddressTypes.Both); participantASample.Emails[sampleIndex] = pe;
                                    }
                                    else if (emailSample.AddressType == ParticipantEmailAddress.ParticipantEmailAddressTypes.Both)
                                    {
                                        ParticipantEmailAddress pe = participantASample.Emails[sampleIndex]; pe.SetEmailAddressType(ParticipantEmailAddress.ParticipantEmailAddressTypes.Both); participantASample.Emails[sampleIndex] = pe;
                                    }
                                    continue;
                                }
                        }
                    }
                }
            }
            else
            {
                // When A has no emails it takes B's collection object itself rather than a copy,
                // so later changes to one are seen through the other.
                participantASample.Emails = participantBSample.Emails;
            }

            return participantASample;
        }

        /// <summary>
        /// Returns A unchanged; telephone data of B is not merged.
        /// </summary>
        private Participant compareParticipantTels(Participant participantASample, Participant participantBSample)
        {
            return participantASample;
        }

        /// <summary>
        /// Read emails from SbmLib.IContactItem
        /// </summary>
        /// <param name="elmIContactItem">SbmLib.IContactItem</param>
        /// <returns>ParticipantEmailAddressCollection</returns>
        private ParticipantEmailAddressCollection readSbmLibIContactItemEmails(SbmLib.IContactItem elmIContactItem)
        {
            // An empty email string returns null rather than an empty collection, so
            // Participant.Emails can be null downstream.
            string emailContent = elmIContactItem.GetEmail();
            if (string.IsNullOrEmpty(emailContent))
            {
                return null;
            }

            string[] tempEmails = null;
            tempEmails = emailContent.Trim().Split(',');
            ParticipantEmailAddressCollection ret = new ParticipantEmailAddressCollection();
            if (tempEmails != null && tempEmails.Length > 0)
            {
                foreach (string email in tempEmails)
                {
                    // Duplicates are checked both by the raw string and by the built address
                    // object before adding.
                    if (!string.IsNullOrEmpty(email.Trim()) && !ret.Contains(email))
                    {
                        ParticipantEmailAddress emailAddress = new ParticipantEmailAddress();
                        emailAddress.Address = email.Trim();
                        emailAddress.AddressType = ParticipantEmailAddress.ParticipantEmailAddressTypes.System;
                        if (!ret.Contains(emailAddress))
                        {
                            ret.AddSample(emailAddress);
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Read tels from SbmLib.IContactItem
        /// </summary>
        /// <param name="elmIContactItem">SbmLib.IContactItem</param>
        /// <returns>ParticipantTelCollection</returns>
        private ParticipantTelCollection readSbmLibIContactItemTels(SbmLib.IContactItem elmIContactItem)
        {
            string sInfor;
            int infortype;
            int ret = 0;
            ParticipantTelCollection telCollection = new ParticipantTelCollection();
            // The info cursor returns 0 when there are no more entries, which ends the loop; other
            // info types are passed over.
            ret = elmIContactItem.GetFirstInfor(out infortype, out sInfor);
            while (ret != 0)
            {
                // Only these seven phone-like info types become telephones.
                if (infortype == Convert.ToInt16(INFOR_TYPE.IT_ADDPHONE)
                    || infortype == Convert.ToInt16(INFOR_TYPE.IT_MOBILE)
                    || infortype == Convert.ToInt16(INFOR_TYPE.IT_OFFICEPHONE)
                    || infortype == Convert.ToInt16(INFOR_TYPE.IT_OFFICEFAX)
                    || infortype == Convert.ToInt16(INFOR_TYPE.IT_OTHERPHONE)
                    || infortype == Convert.ToInt16(INFOR_TYPE.IT_PAGER)
                    || infortype == Convert.ToInt16(INFOR_TYPE.IT_USEDPHONE))
                {
                    ParticipantTel tel = new ParticipantTel();
                    // The key comes from the filtered number, while TelNumber keeps the text
                    // exactly as stored; duplicates are judged by the collection's Contains.
                    tel.Key = ProjectUtils.FilterPhoneNumber(sInfor);
                    tel.TelNumber = sInfor;
                    tel.TelType = ParticipantTel.ParticipantTelTypes.System;
                    tel.TelStatus = ParticipantTel.ParticipantStatus.Normal;
                    tel.TelClass = ParticipantTel.ParticipantTelClass.Other;
                    if (!telCollection.Contains(tel))
                    {
                        telCollection.AddSample(tel);
                    }
                }
                ret = elmIContactItem.GetNextInfor(out infortype, out sInfor);
            }
            return telCollection;
        }

        /// <summary>
        /// Compose AEM Content Header
        /// </summary>
        /// <param name="sentDate"></param>
        /// <param name="recivedDate"></param>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <param name="cc"></param>
        /// <param name="subject"></param>
        /// <param name="noBody"></param>
        /// <param name="isFirstAem"></param>
        /// <returns></returns>
        private string composeAEMHeader(string sentDate, string recivedDate, string from, string to, string cc, string subject, bool noBody, bool isFirstAem)
        {
            // Produces one plain-text header block for an AEM. Dates are reformatted with the
            // current culture's "f" pattern, and the subject has a few escaped sequences restored.
            // The first AEM starts without leading blank lines. noBody drops the two trailing line
            // breaks that separate the header from the notes.
            try
            {
                DateTime tempDateTime;
                try
                {
                    // A sent date that cannot be parsed jumps to the catch below, which sets both
                    // dates to the localized "None" text, even a received date that was valid.
                    tempDateTime = Convert.ToDateTime(sentDate);

                    // Dates in year 4500 or later are shown as "None" instead of a formatted
                    // value.
                    if (tempDateTime.Year < 4500)
                    {
                        sentDate = tempDateTime.ToString(("f"));
                    }
                    else
                    {
                        sentDate = ResourceUtils.GetMessage("None");
                    }

                    // An empty received date is left empty, and the Receive line then has nothing
                    // after the label.
                    if (!string.IsNullOrEmpty(recivedDate))
                    {
                        tempDateTime = Convert.ToDateTime(recivedDate);
                        if (tempDateTime.Year < 4500)
                        {
                            recivedDate = tempDateTime.ToString(("f"));
                        }
                        else
                        {
                            recivedDate = ResourceUtils.GetMessage("None");
                        }
                    }
                }
                catch
                {
                    // Also reached when the received date alone fails to parse, replacing an
                    // already formatted sent date.
                    sentDate = ResourceUtils.GetMessage("None");
                    recivedDate = ResourceUtils.GetMessage("None");
                }

                if (subject != null)
                {
                    // Replacements run left to right on the whole subject, each on the result of
                    // the previous one.
                    subject = subject.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&124;", "%").Replace("&123;", "#");
                }

                // Later AEMs are preceded by two line breaks so each header stands apart from the
                // previous AEM's notes in the text body.
                if (!isFirstAem)
                {
                    return
                        Environment.NewLine +
                        Environment.NewLine + ">>  From: " +
                        from + Environment.NewLine +
                        ">>  To: " + to +
                        Environment.NewLine +
                        (string.IsNullOrEmpty(cc) ? string.Empty : ">>  Cc: " + cc + Environment.NewLine) +
                        ">>  SentDate: " + sentDate +
                        Environment.NewLine +
                        ">>  Receive: " + (string.IsNullOrEmpty(recivedDate) ? string.Empty : recivedDate) +
                        Environment.NewLine +
                        ">>  Subject: " + (subject == null ? "" : subject.Trim()) +
                        (noBody ? "" : Environment.NewLine + Environment.NewLine);
                }
                else
                {
                    return
                        ">>  From: " +
                        from + Environment.NewLine +
                        ">>  To: " + to +
                        Environment.NewLine +
                        (string.IsNullOrEmpty(cc) ? string.Empty : ">>  Cc: " + cc + Environment.NewLine) +
                        ">>  SentDate: " + sentDate +
                        Environment.NewLine +
                        ">>  Receive: " + (string.IsNullOrEmpty(recivedDate) ? string.Empty : recivedDate) +
                        Environment.NewLine +
                        ">>  Subject: " + (subject == null ? "" : subject.Trim()) +
                        (noBody ? "" : Environment.NewLine + Environment.NewLine);
                }
            }
            catch
            {
                // Exceptions reach the caller unchanged; inside ReadAEMsAndParticipants they end
                // in its catch block.
                throw;
            }
        }
        #endregion

    }
}
