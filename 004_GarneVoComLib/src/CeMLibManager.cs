/*
 * Turns a conversation's mails, read through the CeMLib COM engine (CCeMApiClass with its
 * CAddressBookClass), into HTML and plain-text bodies, per-mail AEM records, an address list and
 * participant collections. ReadAEMsAndParticipants opens a retrieval session with
 * SbmApi_StartRetrive, lets ReadCeMLibOutParaments pull each mail with SbmApi_Get_AEM, and then
 * closes the session with SbmApi_EndRetrive. The reading walks either forward or backward and
 * stops at a length cap unless every mail is requested. Participants come from engine rosters, the
 * engine contact book, a search business object or related-email records, and most paths pass each
 * one through verifyParticipantWithOutlook, which adds data from Outlook contacts. Duplicates are
 * folded together by compareParticipantEmails. The constructor does not set the RDO manager, so it
 * has to be assigned through its property before any method that reaches
 * verifyParticipantWithOutlook runs.
 */
using System;
using System.Collections.Generic;
using System.Text;

using CeMLib;
using GarneVo.Business;
using GarneVo.DataSource;
using static GarneVo.DataSource.Conversation;
using GarneVo.Utils;


namespace GarneVo.ComLib
{
    /// <summary>
    /// Holds the engine, its contact book and the search business object given at construction,
    /// plus the two contact managers assigned later through properties. All members share the
    /// engine's single retrieval session and its single find result set.
    /// </summary>
    public class CeMLibManager
    {
        /// <summary>
        /// Static, so every construction replaces the logger that all instances share.
        /// </summary>
        private static log4net.ILog _log = null;

        /// <summary>
        /// Used by verifyParticipantWithOutlook to look up Outlook contacts; it stays null until
        /// the property below is set.
        /// </summary>
        private RdoContactItemManager _rdoContactItemManager;

        public RdoContactItemManager RdoContactItemManager
        {
            get { return _rdoContactItemManager; }
            set { _rdoContactItemManager = value; }
        }

        /// <summary>
        /// Not set by the constructor; it is only stored and exposed here.
        /// </summary>
        private OutlookContactsManager _outlookContactItemManager;

        public OutlookContactsManager OutlookContactItemManager
        {
            get { return _outlookContactItemManager; }
            set { _outlookContactItemManager = value; }
        }

        /// <summary>
        /// Date/time pattern taken once from the system at construction and used to format every
        /// AEM send date.
        /// </summary>
        private string _localDateTimeLongFormat;

        private CCeMApiClass _elmEngine;

        private CAddressBookClass _elmEngineContactBook;


        /// <summary>
        /// Supplies participants from stored related emails for the ReadParticipantsFrom* and
        /// Search* methods.
        /// </summary>
        private SearchParticipantBusines _searchParticipantBusines;

        public CCeMApiClass ElmEngine
        {
            get { return _elmEngine; }
            set { _elmEngine = value; }
        }

        public CAddressBookClass ElmEngineContactBook
        {
            get { return _elmEngineContactBook; }
            set { _elmEngineContactBook = value; }
        }

        /// <summary>
        /// Sets the length cap, stores the engine objects and captures the system date pattern;
        /// neither contact manager is assigned here.
        /// </summary>
        public CeMLibManager(
            CCeMApiClass elmEngine,
            CAddressBookClass elmEngineContactBook,
            SearchParticipantBusines searchParticipantBusines
            )
        {
            // Cap on the summed per-mail lengths reported by the engine; once the running total
            // passes it, reading stops unless readAllAEM is set.
            _aemMaxSize = 10000;
            _aemMaxSynopsis = 500;


            _elmEngine = elmEngine;
            _elmEngineContactBook = elmEngineContactBook;
            _searchParticipantBusines = searchParticipantBusines;

            _localDateTimeLongFormat = ProjectUtils.GetSystemDateTimePattern();

            // The logger is named after the executing assembly, so all instances log under the
            // same name.
            _log = log4net.LogManager.GetLogger(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name);
        }

        /// <summary>
        /// Runs one full retrieval session for the mail identified by entryID and returns the
        /// collected mails and participants, or null when the engine reports no mails. The
        /// condition and type arguments go straight to the engine; the condition, sender and
        /// recipient strings it returns are not used further here.
        /// </summary>
        public CeMLibOutParaments ReadAEMsAndParticipants( 
            string entryID, 
            string condition, 
            int type, 
            bool readAllAEM ,
            AEMSortWay readAemSortWay,
            bool isAnalyParticipants )
        {
            int tempAemCount=0;
            int aemCount = 0;

            string retCondition = "";
            string retSender = "";
            string retRecipents = "";
            string retCCRecipents = "";
            string contentcondition = "";

            int realRetlen = 0;
            CeMLibOutParaments elmEngineOutParaments = null;

            // Starts the engine session; aemCount receives the number of mails available and
            // realRetlen a value passed on below, and both must be read before any SbmApi_Get_AEM
            // call.
            _elmEngine.SbmApi_StartRetrive(entryID,condition, type ,
                ref retCondition, 
                ref retSender, 
                ref retRecipents, 
                ref retCCRecipents, 
                ref contentcondition, 
                ref tempAemCount, 
                ref aemCount, 
                ref realRetlen
            );


            // With zero or a negative count nothing is read and the method returns null, so
            // callers must allow for a null result.
            if (aemCount > 0)
            {
                // The realRetlen value from the start call is passed as the emailID argument,
                // which later selects the conversation head and the current-email roster.
                elmEngineOutParaments = ReadCeMLibOutParaments( aemCount ,realRetlen, readAllAEM, readAemSortWay,isAnalyParticipants);
            }

            string ccString = _elmEngine.CC;
            // Closes the session only after ReadCeMLibOutParaments has finished, because that
            // method reads mails and rosters from the open session.
            _elmEngine.SbmApi_EndRetrive();

            return elmEngineOutParaments;
        }

        /// <summary>
        /// Builds a participant list from stored related emails without an Outlook check and merges
        /// duplicates into one entry per participant.
        /// </summary>
        public ParticipantCollection ReadParticipantsFromRelatedEmails(RelatedEmailCollection emails)
        {
            ParticipantCollection elmEngineParticipants = new ParticipantCollection();

            ParticipantCollection searchedParticipants = _searchParticipantBusines.SearchParticipantsWithEmails(emails);

            if (searchedParticipants != null && searchedParticipants.Count > 0)
            {
                // Each pass takes the last searched participant. When an equal one is already in
                // the result, its emails are merged into the stored entry and the stored entry is
                // removed from the searched list; otherwise the participant is appended and the
                // searched list is left unchanged. The loop stops only when the searched list is
                // empty.
                do
                {
                    Participant searchedLastParticipant = searchedParticipants[searchedParticipants.Count - 1];

                    if (elmEngineParticipants.Contains(searchedLastParticipant))
                    {
                        int index = elmEngineParticipants.FindParticipantIndex(searchedLastParticipant);
                        Participant refParticipant = elmEngineParticipants[index];

                        // compare email address
                        elmEngineParticipants[index] = compareParticipantEmails(refParticipant,searchedLastParticipant);

                        searchedParticipants.Remove(refParticipant);
                    }
                    else
                    {
                        elmEngineParticipants.Add(searchedLastParticipant);
                    }

                } while (searchedParticipants.Count > 0);
            }

            return elmEngineParticipants;
        }

        /// <summary>
        /// Does the same as ReadParticipantsFromRelatedEmails for a list of numeric email IDs, but
        /// also passes each participant through verifyParticipantWithOutlook before merging.
        /// </summary>
        public ParticipantCollection ReadParticipantsFromEmailIDs(System.Collections.Generic.List<int> emailIDs)
        {
            ParticipantCollection elmEngineParticipants = new ParticipantCollection();

            ParticipantCollection searchedParticipants = _searchParticipantBusines.SearchParticipantsWithEmails(emailIDs);

            if (searchedParticipants != null && searchedParticipants.Count > 0)
            {
                do
                {
                    Participant searchedLastParticipant = searchedParticipants[searchedParticipants.Count - 1];
                    // Verification changes the participant in place and may fill its ID from the
                    // engine contact book, which can change how Contains and FindParticipantIndex
                    // match it.
                    searchedLastParticipant = verifyParticipantWithOutlook(searchedLastParticipant);

                    if (elmEngineParticipants.Contains(searchedLastParticipant))
                    {
                        int index = elmEngineParticipants.FindParticipantIndex(searchedLastParticipant);
                        Participant refParticipant = elmEngineParticipants[index];

                        // compare email address
                        elmEngineParticipants[index] = compareParticipantEmails(refParticipant, searchedLastParticipant);

                        // This removal is the only step that shrinks the searched list, so the
                        // loop relies on it to end.
                        searchedParticipants.Remove(refParticipant);
                    }
                    else
                    {
                        elmEngineParticipants.Add(searchedLastParticipant);
                    }

                } while (searchedParticipants.Count > 0);
            }

            return elmEngineParticipants;
        }


        /// <summary>
        /// 通过对象库、返回搜参与人、内容
        /// </summary>
        /// <param name="aemCount">需要查询的对像数</param>
        /// <param name="emailID">当前会话邮件的ID</param>
        /// <returns></returns>
        private CeMLibOutParaments ReadCeMLibOutParaments(int aemCount, int emailID, bool readAllAEM ,
            AEMSortWay readAemSortWay , bool isAnalyParticipants)
        {
            // Fields reused for every mail; each SbmApi_Get_AEM call overwrites them through ref
            // parameters.
            string retSenderName = null;
            string retSentDate = null;
            string retReceivedDate = null;
            string retAemTo = null;
            string retAemCC = null;
            string retSubject = null;

            string retConditionStr;
            int retTotalLen = 0;
            int aemReadLength=0;
            string retResultStr;
            // htmlBuilder collects the conversation head plus one div for each mail, and
            // textBuilder collects a plain-text header and body for each mail.
            System.Text.StringBuilder htmlBuilder = new StringBuilder();
            System.Text.StringBuilder textBuilder = new StringBuilder();
           
            int retAemIndex;
            string retAemlist;
            string retAemHtmlResult = null;

            int starterPosition;
            string conversationHead;


            // The conversation head goes at the top of the HTML body, before any mail div.
            conversationHead = _elmEngine.SbmApi_GetConversationHead(emailID);
            // Set before any mail is read, so the flag is in effect for every SbmApi_Get_AEM call
            // below.
            _elmEngine.AnylyRoserWhenRetriveAem = isAnalyParticipants;

            
                 
            CeMLibOutParaments elmEngineOutParaments = new CeMLibOutParaments();
            elmEngineOutParaments.AEMCount = aemCount;
            elmEngineOutParaments.AEMs = new AEMCollection();
            // Keys are trimmed, lower-cased addresses and values keep the first spelling seen, so
            // an address that appears with different case or spacing is stored once.
            elmEngineOutParaments.ConversationAddressList = new Dictionary<string, string>();

            htmlBuilder.Append(conversationHead);

            // BreathFirst reads positions 0 upward; any other value reads from aemCount-1
            // downward. Both branches build the same outputs and differ only in order and in how
            // the sender address is stored.
            if (readAemSortWay == AEMSortWay.BreathFirst)
            {
                int i = 0;
                int j = 0;
                // The length test runs before each read, so the mail that pushes the total over
                // the cap is still included. Example with three mails of length 6000 and a cap of
                // 10000: the first is read at total 0, the second at 6000, the total becomes
                // 12000, the third is skipped and IsAllReaded ends false.
                while (i < aemCount && (readAllAEM || aemReadLength <= _aemMaxSize))
                {
                    int tempLength = 0;
                    int retHeadLength = 0;

                    string aemEntryID = "";
                    bool isNewLen = false;
                    int retAemIndex1 = 0;
                    string retAemlist1 = string.Empty;

                    // Fills the sender, dates, To, CC, subject and HTML for position i. tempLength
                    // is what counts toward the cap, isNewLen suppresses the separator rule,
                    // retHeadLength is the offset in the HTML where the body text starts, and
                    // retTotalLen is a seconds value later turned into the send date.
                    _elmEngine.SbmApi_Get_AEM(i, false, ref retAemIndex1, ref retAemlist1, ref aemEntryID, ref retSenderName, ref retSentDate, ref retReceivedDate, ref retAemTo, ref retAemCC, ref retSubject, ref retAemHtmlResult, ref tempLength, ref isNewLen, ref retHeadLength, ref retTotalLen);

                    // A position with no entry ID or no HTML is skipped without output and does
                    // not count as read, but i still advances, so the loop cannot stall on it.
                    if (string.IsNullOrEmpty(aemEntryID) )
                    {
                        ++i;
                        continue;
                    }

                    if (string.IsNullOrEmpty(retAemHtmlResult))
                    {
                        ++i;
                        continue;
                    }

                    // The plain-text body is the HTML after the header offset with its tags
                    // stripped; it becomes both the synopsis and the text body.
                    retResultStr = ProjectUtils.StripHTML(retAemHtmlResult.Substring(retHeadLength));
                    // Each mail gets its own div whose id carries the engine's index for that
                    // mail, so the HTML can be matched to the AEM records.
                    htmlBuilder.Append("<div  id=AEM_" + retAemIndex1 + ">");
                    // No rule goes before the first position. Later mails get a rule unless the
                    // engine marked them with isNewLen.
                    if (i > 0)
                    {
                        if (!isNewLen)
                            htmlBuilder.Append("<hr size=2 width=\"100%\" align=center tabindex=-1>");
                    }
                    htmlBuilder.Append(retAemHtmlResult);
                    htmlBuilder.Append("</div>");

                    // Only position 0 gets the header without leading blank lines; if position 0
                    // was skipped, every header written starts with blank lines.
                    if (i == 0)
                        retConditionStr = composeAEMHeader(retSentDate, retReceivedDate, retSenderName, retAemTo, retAemCC, retSubject, retResultStr.Length == 0, true);
                    else
                        retConditionStr = composeAEMHeader(retSentDate, retReceivedDate, retSenderName, retAemTo, retAemCC, retSubject, retResultStr.Length == 0, false);


                    AEM elmEngineAem = new AEM();
                    elmEngineAem.RelatedEmailEntryID = aemEntryID;
                    // In this branch the sender goes through ProjectUtils.emailAddress and the
                    // result is used as both address and name; the reverse branch stores the raw
                    // sender string instead.
                    elmEngineAem.sendEmailAddress = ProjectUtils.emailAddress(retSenderName);
                    elmEngineAem.sendName = elmEngineAem.sendEmailAddress;
                    // The date comes from the seconds value retTotalLen and is formatted with the
                    // system long pattern captured in the constructor.
                    elmEngineAem.sendEmailDate = ProjectUtils.SecondsToDateTime(retTotalLen).ToString(_localDateTimeLongFormat);
                    elmEngineAem.aemlist = retAemlist1.Trim();

                    if (!elmEngineOutParaments.ConversationAddressList.ContainsKey(retSenderName.Trim().ToLower()))
                    {
                        elmEngineOutParaments.ConversationAddressList.Add(retSenderName.Trim().ToLower(), retSenderName);
                    }
                    // String.Split always returns at least one element, so this test only rules
                    // out null. An empty or ';'-terminated To string produces an empty entry,
                    // which is added like any other.
                    if ((retAemTo != null) && (retAemTo.Split(';').Length > 0) )
                    {
                        // Only To entries become Recipient objects, each using the same text for
                        // name and address; CC entries below feed only the conversation address
                        // list.
                        elmEngineAem.Recipients = new RecipentCollection();

                        string[] recipents = retAemTo.Split(';');
                        foreach (string rp in recipents)
                        {
                            Recipient elmEngineRp = new Recipient();
                            elmEngineRp.RpName = rp;
                            elmEngineRp.EmailAddress = rp;

                            if (!elmEngineAem.Recipients.Contains(elmEngineRp))
                            {
                                elmEngineAem.Recipients.AddSample(elmEngineRp);
                            }
                            if (!elmEngineOutParaments.ConversationAddressList.ContainsKey(rp.Trim().ToLower()))
                            {
                                elmEngineOutParaments.ConversationAddressList.Add(rp.Trim().ToLower(), rp);
                            }
                        }
                    }

                    if ((retAemCC != null) && (retAemCC.Split(';').Length > 0))
                    {
                        string[] recipents = retAemCC.Split(';');
                        foreach (string rp in recipents)
                        {
                            if (!elmEngineOutParaments.ConversationAddressList.ContainsKey(rp.Trim().ToLower()))
                            {
                                elmEngineOutParaments.ConversationAddressList.Add(rp.Trim().ToLower(), rp);
                            }
                        }
                    }

                    // The synopsis is set before the separator line is appended below, so it never
                    // contains that line.
                    if ( string.IsNullOrEmpty( retResultStr.Trim() ) )
                    {
                        elmEngineAem.ContentSynopsis = string.Empty;
                    }
                    else
                    {
                        elmEngineAem.ContentSynopsis = retResultStr.Trim();
                    }

                    elmEngineAem.AemIndex = retAemIndex1;

                    elmEngineOutParaments.AEMs.Add(elmEngineAem);

                    ++j;
                    ++i;
                    // The separator is added only when another read will follow, but the running
                    // total it checks has not yet been increased by this mail's length.
                    if (i < aemCount && (readAllAEM || aemReadLength <= _aemMaxSize))
                    {
                        retResultStr += "\r_____________________________________\r";
                    }

                    aemReadLength += tempLength;

                    // The text body takes the header followed by the stripped body (and separator)
                    // for each mail, in reading order.
                    textBuilder.Append(retConditionStr + retResultStr);

                }

                // IsAllReaded is true only when the loop got past every position; skipped
                // positions still count as passed.
                if (i < aemCount)
                    elmEngineOutParaments.IsAllReaded = false;
                else
                    elmEngineOutParaments.IsAllReaded = true;
            }
            else
            {
                // The reverse walk starts at the last position and runs down to 0 under the same
                // cap rule.
                starterPosition = aemCount - 1;
                int j = 0;
                while (starterPosition >= 0 && (readAllAEM || aemReadLength <= _aemMaxSize))
                {
                    int tempLength = 0;
                    int retBeginIndex = 0;

                    bool isNewLength = false;
                    string aemEntryID = "";
                    retAemIndex = 0;
                    retAemlist = string.Empty;
                    _elmEngine.SbmApi_Get_AEM(starterPosition, false, ref retAemIndex, ref retAemlist, ref aemEntryID, ref retSenderName, ref retSentDate, ref retReceivedDate, ref retAemTo, ref retAemCC, ref retSubject, ref retAemHtmlResult, ref tempLength, ref isNewLength, ref retBeginIndex, ref retTotalLen);

                    // Same skip rule as the forward walk: a missing entry ID or missing HTML moves
                    // to the next lower position without output.
                    if (string.IsNullOrEmpty(aemEntryID) )
                    {
                        --starterPosition;
                        continue;
                    }

                    if (string.IsNullOrEmpty(retAemHtmlResult))
                    {
                        --starterPosition;
                        continue;
                    }
                    retResultStr = ProjectUtils.StripHTML(retAemHtmlResult.Substring(retBeginIndex));

                    htmlBuilder.Append("<div  id=AEM_" + retAemIndex + ">");
                    // Only the last position, read first here, lacks a separator rule.
                    if (starterPosition < aemCount - 1)
                    {
                        if (!isNewLength)
                            htmlBuilder.Append("<hr size=2 width=\"100%\" align=center tabindex=-1>");
                    }
                    htmlBuilder.Append(retAemHtmlResult);
                    htmlBuilder.Append("</div>");


                    // The last position gets the header without leading blank lines because it is
                    // read first in this order.
                    if (starterPosition == aemCount - 1)
                        retConditionStr = composeAEMHeader(retSentDate, retReceivedDate, retSenderName, retAemTo, retAemCC, retSubject, retResultStr.Length == 0, true);
                    else
                        retConditionStr = composeAEMHeader(retSentDate, retReceivedDate, retSenderName, retAemTo, retAemCC, retSubject, retResultStr.Length == 0, false);


                    AEM elmEngineAem = new AEM();
                    elmEngineAem.RelatedEmailEntryID = aemEntryID;
                    // Unlike the forward branch, the raw sender string is stored as both address
                    // and name.
                    elmEngineAem.sendEmailAddress = retSenderName;
                    elmEngineAem.sendName = retSenderName;
                    elmEngineAem.sendEmailDate = ProjectUtils.SecondsToDateTime(retTotalLen).ToString(_localDateTimeLongFormat);
                    elmEngineAem.aemlist = retAemlist.Trim();

                    if (!elmEngineOutParaments.ConversationAddressList.ContainsKey(retSenderName.Trim().ToLower()))
                    {
                        elmEngineOutParaments.ConversationAddressList.Add(retSenderName.Trim().ToLower(), retSenderName);
                    }
                    if ((retAemTo != null) && (retAemTo.Split(';').Length > 0))
                    {
                        elmEngineAem.Recipients = new RecipentCollection();

                        string[] recipents = retAemTo.Split(';');
                        foreach (string rp in recipents)
                        {
                            Recipient elmEngineRp = new Recipient();
                            elmEngineRp.RpName = rp;
                            elmEngineRp.EmailAddress = rp;

                            if (!elmEngineAem.Recipients.Contains(elmEngineRp))
                            {
                                elmEngineAem.Recipients.AddSample(elmEngineRp);
                            }
                            if (!elmEngineOutParaments.ConversationAddressList.ContainsKey(rp.Trim().ToLower()))
                            {
                                elmEngineOutParaments.ConversationAddressList.Add(rp.Trim().ToLower(), rp);
                            }
                        }
                    }
                    if ((retAemCC != null) && (retAemCC.Split(';').Length > 0))
                    {
                        string[] recipents = retAemCC.Split(';');
                        foreach (string rp in recipents)
                        {
                            if (!elmEngineOutParaments.ConversationAddressList.ContainsKey(rp.Trim().ToLower()))
                            {
                                elmEngineOutParaments.ConversationAddressList.Add(rp.Trim().ToLower(), rp);
                            }
                        }
                    }

                    if ( string.IsNullOrEmpty( retResultStr.Trim() ) )
                    {
                        elmEngineAem.ContentSynopsis = string.Empty;
                    }
                    else
                    {
                        elmEngineAem.ContentSynopsis = retResultStr.Trim();
                    }

                    elmEngineAem.AemIndex = retAemIndex;
                    elmEngineOutParaments.AEMs.Add(elmEngineAem);

                    // Here the total is updated before the separator check, so the check already
                    // includes this mail's length.
                    aemReadLength += tempLength;

                    ++j;
                    --starterPosition;
                    if (starterPosition >= 0 && (readAllAEM || aemReadLength <= _aemMaxSize))
                    {
                        retResultStr += "\r_____________________________________\r";
                    }
                    textBuilder.Append(retConditionStr + retResultStr);
                }

                // A position still at 0 or above means the cap stopped the walk before every mail
                // was reached.
                if (starterPosition >= 0)
                    elmEngineOutParaments.IsAllReaded = false;
                else
                    elmEngineOutParaments.IsAllReaded = true;
            }

            elmEngineOutParaments.HtmlBody = htmlBuilder.ToString();
            elmEngineOutParaments.TextBody = textBuilder.ToString();
            
            // The conversation roster becomes Participants and the roster for emailID becomes
            // CurrentEmailParticipants; both go through readParticipantsFromIRoster, which removes
            // duplicates and checks each participant against Outlook.
            IRoster roster = _elmEngine.GetRoster();
            elmEngineOutParaments.Participants = readParticipantsFromIRoster(roster);
            IRoster curEmailRoster = _elmEngine.GetCemRoseter(emailID);
            elmEngineOutParaments.CurrentEmailParticipants = readParticipantsFromIRoster(curEmailRoster);
            string ccString = _elmEngine.CC;
            return elmEngineOutParaments;
        }


        /// <summary>
        /// Looks up each of the given emails together with the name in the engine contact book and
        /// fills a participant from the first contact found. It returns an empty Participant, with
        /// ID unset, when emails is null, nothing matches, or the match has no ID or name.
        /// </summary>
        public Participant FindEngineContactBook(string name, ParticipantEmailAddressCollection emails)
        {

            Participant participantSample = new Participant();

            

            if (emails != null)
            {

                foreach (ParticipantEmailAddress email in emails)
                {
                    // Stops at the first email that yields a contact, so later emails are never
                    // tried once one matches.
                    IContactItem person = _elmEngine.ContactBook.SelectPerson2(email.Address, name);

                    if (person != null)
                    {
                        String id = person.GetId().ToString();

                        // An ID or name that is empty ends the search right away with the empty
                        // participant; the remaining emails are not tried.
                        if (string.IsNullOrEmpty(id)) return participantSample;

                        String PersonName = string.IsNullOrEmpty(person.GetName()) ? string.Empty : person.GetName();

                        if (string.IsNullOrEmpty(PersonName)) return participantSample;

                        String DisplayName = PersonName;
                        ParticipantEmailAddressCollection Emails = readCeMLibIContactItemEmails(person);
                        ParticipantTelCollection Telephones = readCeMLibIContactItemTels(person);


                        participantSample.ID = id;
                        participantSample.Name = PersonName;
                        participantSample.DisplayName = DisplayName;
                        participantSample.Emails = Emails;
                        participantSample.Telephones = Telephones;

                        // Break leaves the loop once the first usable contact has been copied in.
                        break;
                    }
                }

            }

            return participantSample;
        }

        /// <summary>
        /// Find And Show find all items whose name or emailaddress contain searchKeyword.
        /// When you call this method, you call foun recordset.count first. and then get items or modify it if needed.
        /// 
        /// Please don't use the inner record from CeMMain to find other records,
        /// which will cause recordset uncorrupt, because  CeMMain just has one
        /// recordset inner. 
        /// </summary>
        /// <param name="searchKeyword"></param>
        /// <returns></returns>
        public ParticipantCollection FindContactByNameEmail(string searchKeyword)
        {

            // Runs the search on the contact book's single internal result set; the read below
            // walks that same set, so no other find may run on the book in between.
            _elmEngineContactBook.FindPsnByNameEmail(searchKeyword);

            ParticipantCollection resultParticipants = readParticipantsFromCAddressBook(_elmEngineContactBook);

            return resultParticipants;
        }


        /// <summary>
        /// Loads every stored participant, checks each against Outlook and merges duplicates by
        /// email.
        /// </summary>
        public ParticipantCollection SearchAllParticipants()
        {
            ParticipantCollection allParticipants = new ParticipantCollection();

            ParticipantCollection participants = _searchParticipantBusines.SearchAllParticipants();

            if (participants != null && participants.Count > 0)
            {
                foreach (Participant psc in participants)
                {
                    // verifyParticipantWithOutlook changes and returns the same object, so psp and
                    // psc refer to one participant and the Contains test sees the verified state.
                    Participant psp = verifyParticipantWithOutlook(psc);

                    if (allParticipants.Contains(psc))
                    {
                        int index = allParticipants.FindParticipantIndex(psc);
                        Participant allPsc = allParticipants[index];
                        // The stored entry absorbs the newcomer's emails; the newcomer itself is
                        // dropped.
                        allParticipants[index] = compareParticipantEmails(allPsc, psc);
                    }
                    else
                        allParticipants.Add(psp);

                }
            }

            return allParticipants;
        }

        /// <summary>
        /// Same merge as SearchAllParticipants, but only for participants linked to the given
        /// related emails.
        /// </summary>
        public DataSource.ParticipantCollection SearchParticipantsByEmails(RelatedEmailCollection emails)
        {
            DataSource.ParticipantCollection allParticipants = new DataSource.ParticipantCollection();

            DataSource.ParticipantCollection participants = _searchParticipantBusines.SearchParticipantsWithEmails(emails);

            if (participants != null && participants.Count > 0)
            {
                foreach (DataSource.Participant psc in participants)
                {
                    DataSource.Participant psp = verifyParticipantWithOutlook(psc);

                    if (allParticipants.Contains(psc))
                    {
                        int index = allParticipants.FindParticipantIndex(psc);
                        DataSource.Participant allPsc = allParticipants[index];
                        allParticipants[index] = compareParticipantEmails(allPsc, psc);
                    }
                    else
                        allParticipants.Add(psp);

                }
            }

            return allParticipants;
        }


        /// <summary>
        /// Walks the contact book's current find result set with GetFirstFindRsItem and
        /// GetNextFindRsItem until a null item comes back. Items without ID or name are skipped,
        /// the rest are checked against Outlook and merged by email.
        /// </summary>
        private ParticipantCollection readParticipantsFromCAddressBook(CAddressBookClass contactBook)
        {
            int count = 0;

            ParticipantCollection participants = new ParticipantCollection();
            // Any exception is shown through Errors.Show and the participants collected so far are
            // returned, so a failure part-way through gives a partial list, not an exception.
            try
            {
                if (contactBook == null) return participants;

                IContactItem person = contactBook.GetFirstFindRsItem(ref count);


                while (null != person)
                {
                    Participant participant = transformCeMLibIContactItemToParticipant(person);

                    // transformCeMLibIContactItemToParticipant leaves the ID or name empty for
                    // contacts it could not use, which is what these two checks catch.
                    if (string.IsNullOrEmpty(participant.ID)) 
                    {
                        // The cursor must advance before continue, or the loop would read the same
                        // item again.
                        person = contactBook.GetNextFindRsItem(ref count);
                        continue; 
                    }
                    if (string.IsNullOrEmpty(participant.Name)) 
                    {
                        person = contactBook.GetNextFindRsItem(ref count);
                        continue; 
                    }

                    participant = verifyParticipantWithOutlook(participant);

                    if (participants.Contains(participant))
                    {
                        int index = participants.FindParticipantIndex(participant);
                        Participant allPsc = participants[index];
                        participants[index] = compareParticipantEmails(allPsc, participant);
                    }
                    else
                        participants.Add(participant);

                    person = contactBook.GetNextFindRsItem(ref count);
                }
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }

            return participants;
        }


        /// <summary>
        /// Same walk and merge as readParticipantsFromCAddressBook, but over a roster cursor; a
        /// null roster gives an empty collection.
        /// </summary>
        private ParticipantCollection readParticipantsFromIRoster(IRoster rs)
        {
            int count = 0;

            ParticipantCollection participants = new ParticipantCollection();

            try
            {
                if (rs == null) return participants;
                // The ref count is handed to the engine on every cursor call and its value is not
                // used here.
                IContactItem person = rs.GetFirstRsItem(ref count);

                while (null != person)
                {
                    Participant participant = transformCeMLibIContactItemToParticipant(person);

                    if (string.IsNullOrEmpty(participant.ID)) 
                    {
                        person = rs.GetNextRsItem(ref count);
                        continue; 
                    }
                    if (string.IsNullOrEmpty(participant.Name)) 
                    {
                        person = rs.GetNextRsItem(ref count);
                        continue; 
                    }

                    participant = verifyParticipantWithOutlook(participant);

                    if (participants.Contains(participant))
                    {
                        int index = participants.FindParticipantIndex(participant);
                        Participant allPsc = participants[index];
                        participants[index] = compareParticipantEmails(allPsc, participant);
                    }else
                        participants.Add(participant);

                    person = rs.GetNextRsItem(ref count);
                }
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }

            return participants;
        }


        /// <summary>
        /// Turns a related email's sender and recipients into Engine participants, each with at
        /// most one Day-type email and an empty phone list, then checks each against Outlook.
        /// </summary>
        public ParticipantCollection readParticipantsFromRelatedEmail(RelatedEmail normalRelatedEmail)
        {
            ParticipantCollection participants = new ParticipantCollection();
            

            // The sender is used if either its name or address is present; a missing name leaves
            // Name and DisplayName unset.
            if (!string.IsNullOrEmpty(normalRelatedEmail.SendName) ||
                !string.IsNullOrEmpty(normalRelatedEmail.SendEmailAddress))
            {
                string PersonName = string.IsNullOrEmpty(normalRelatedEmail.SendName) ? string.Empty : normalRelatedEmail.SendName;
                string SendEmailAddress = string.IsNullOrEmpty(normalRelatedEmail.SendEmailAddress) ? string.Empty : normalRelatedEmail.SendEmailAddress;

                Participant participant = new Participant();

                if (!string.IsNullOrEmpty(PersonName))
                {
                    participant.DisplayName = participant.Name = PersonName;
                }

                participant.Emails = new ParticipantEmailAddressCollection();

                if (!string.IsNullOrEmpty(SendEmailAddress))
                {
                    ParticipantEmailAddress email = new ParticipantEmailAddress();
                    email.Address = SendEmailAddress;
                    email.AddressType = ParticipantEmailAddress.ParticipantEmailAddressTypes.Day;

                    participant.Emails.AddSample(email);
                }

                participant.ParticipantType = Participant.ParticipantTypes.Engine;

                participant.Telephones = new ParticipantTelCollection();

                // With no ID set, verification first asks the engine contact book for one using
                // the name and email.
                participant = verifyParticipantWithOutlook(participant);

                // The sender is added without a duplicate check; recipients below are merged
                // against it and against each other.
                participants.Add(participant);

            }

            if ( normalRelatedEmail.Recipents != null && normalRelatedEmail.Recipents.Count > 0 )
            {

                foreach (Recipient recipent in normalRelatedEmail.Recipents)
                {
                    string recipentName = string.IsNullOrEmpty(recipent.RpName)?string.Empty : recipent.RpName;
                    string recipentEmailAddress = string.IsNullOrEmpty(recipent.EmailAddress)? string.Empty : recipent.EmailAddress;

                    // A recipient with neither name nor address is ignored.
                    if(string.IsNullOrEmpty(recipentName) && string.IsNullOrEmpty(recipentEmailAddress) ) 
                        continue;

                    Participant participant = new Participant();

                    if (!string.IsNullOrEmpty(recipentName))
                    {
                        participant.DisplayName = participant.Name = recipentName;
                    }

                    participant.Emails = new ParticipantEmailAddressCollection();
                    if (!string.IsNullOrEmpty(recipentEmailAddress))
                    {
                        ParticipantEmailAddress email = new ParticipantEmailAddress();
                        email.Address = recipentEmailAddress;
                        email.AddressType = ParticipantEmailAddress.ParticipantEmailAddressTypes.Day;

                        participant.Emails.AddSample(email);
                    }

                    participant.ParticipantType = Participant.ParticipantTypes.Engine;

                    participant.Telephones = new ParticipantTelCollection();

                    participant = verifyParticipantWithOutlook(participant);

                    // A recipient equal to one already collected only adds its emails to the
                    // stored entry.
                    if (participants.Contains(participant))
                    {
                        int index = participants.FindParticipantIndex(participant);
                        Participant refParticipant = participants[index];

                        participants[index] = compareParticipantEmails(refParticipant,participant);
                    }
                    else
                        participants.Add(participant);

                }
            }


            return participants;
        }

        /// <summary>
        /// Builds an Engine participant from a contact item with its ID, name (also used as display
        /// name), emails and phones. Returns a blank Participant when the ID or name is empty, and
        /// callers treat an empty ID as "skip".
        /// </summary>
        private Participant transformCeMLibIContactItemToParticipant(IContactItem elmIContactItem)
        {
            Participant participantSample = new Participant();

            String id = elmIContactItem.GetId().ToString();

            if( string.IsNullOrEmpty(id) ) return participantSample;

            String name = string.IsNullOrEmpty( elmIContactItem.GetName() )? string.Empty: elmIContactItem.GetName();

            if ( string.IsNullOrEmpty(name) ) return participantSample;

            String displayName = name;
            // Emails may come back null when the contact has no email string, so the participant's
            // Emails can be null.
            ParticipantEmailAddressCollection emails = readCeMLibIContactItemEmails(elmIContactItem);
            ParticipantTelCollection tels = readCeMLibIContactItemTels(elmIContactItem);

            participantSample.ID = id;
            participantSample.Name = name;
            participantSample.DisplayName = displayName;
            participantSample.Emails = emails;
            participantSample.Telephones = tels;
            participantSample.ParticipantType = Participant.ParticipantTypes.Engine;

            return participantSample;
        }


        /// <summary>
        /// Looks up Outlook contacts by name or emails and merges their phones and addresses into
        /// participant, changing it in place. The type becomes Outlook on a match and Engine
        /// otherwise. A participant read from mails gets its ID in the engine's contact book.
        /// </summary>
        private Participant verifyParticipantWithOutlook(Participant participant)
        {
            // The contact book lookup may also find nothing, in which case the ID is set to the
            // lookup's empty value.
            if (string.IsNullOrEmpty(participant.ID))
                participant.ID = FindEngineContactBook(participant.Name, participant.Emails).ID;
            Participant searchParticipant = participant;
            // The lookup uses the participant's current name and emails, which may be null for
            // participants built from mails.
            List<Redemption.RDOContactItem> contactItems  = _rdoContactItemManager.GetContactItemsWithEmailsOrName(searchParticipant.Name, searchParticipant.Emails);

            if (contactItems != null && contactItems.Count > 0)
            {
                string displayName = string.Empty;

                // Phones start with the participant's own, so a phone also found in Outlook moves
                // from My_Office to My_Office_Outlook.
                ParticipantTelCollection tels = participant.Telephones ?? new ParticipantTelCollection();
                ParticipantEmailAddressCollection emails = participant.Emails;
                if (emails == null)
                {
                    emails = new ParticipantEmailAddressCollection();
                }

                foreach (Redemption.RDOContactItem item in contactItems)
                {
                    ParticipantTelCollection searchedTels = RdoContactItemManager.ReadContactItemTels(item);
                    ParticipantEmailAddressCollection searchedEmails = RdoContactItemManager.ReadContactItemEmails(item);

                    foreach (ParticipantTel tel in searchedTels)
                    {
                        // A phone not already held is cloned in, so later changes do not reach the
                        // Outlook-side object; a held phone is only retyped.
                        int index = tels.Find(tel);
                        if (index == -1)
                        {
                            tels.AddSample((ParticipantTel)tel.Clone());
                        }
                        else
                        {
                            // Only My_Office phones are promoted; phones of any other type keep
                            // their type when found again.
                            if (tels[index].TelType == ParticipantTel.ParticipantTelTypes.My_Office )
                            {
                                ParticipantTel refTel = tels[index]; refTel.SetTelType(ParticipantTel.ParticipantTelTypes.My_Office_Outlook); tels[index] = refTel;
                            }
                        }
                    }

                    foreach (ParticipantEmailAddress email in searchedEmails)
                    {
                        int index = emails.Find(email);
                        if (index == -1)
                        {
                            emails.AddSample((ParticipantEmailAddress)email.Clone());
                        }
                        else
                        {
                            // The same promotion for emails: a Day address also found in Outlook
                            // becomes Office_Outlook, and other types stay as they are.
                            if (emails[index].AddressType == ParticipantEmailAddress.ParticipantEmailAddressTypes.Day)
                            {
                                ParticipantEmailAddress refEmail = emails[index];
                                refEmail.AddressType = ParticipantEmailAddress.ParticipantEmailAddressTypes.Office_Outlook;
                                emails[index] = refEmail;
                            }
                        }
                    }

                    // With several matching contacts, the last one wins; a contact without
                    // FullName falls back to the participant's current display name.
                    displayName = string.IsNullOrEmpty(item.FullName) ? participant.DisplayName : item.FullName;
                }

                participant.DisplayName = displayName;
                participant.Telephones = tels;
                participant.Emails = emails;

                participant.ParticipantType = Participant.ParticipantTypes.Outlook;
            }
            else
            {
                participant.ParticipantType = Participant.ParticipantTypes.Engine;
            }
   
            return participant;
        }

        /// <summary>
        /// Merges B's emails into A and returns A, changed in place. An address missing from A is
        /// cloned in. An address on both sides becomes Office_Outlook when one side is Office and
        /// the other Day, or when B's copy is Office_Outlook. Example: A holds an address as Office
        /// and B holds it as Day, so A's copy ends up Office_Outlook. Matching types stay
        /// unchanged.
        /// </summary>
        private Participant compareParticipantEmails(Participant participantASample, Participant participantBSample)
        {

            if (participantASample.Emails != null)
            {
                foreach (ParticipantEmailAddress email in participantBSample.Emails)
                {
                    int index = participantASample.Emails.Find(email);
                    if (index < 0)
                    {
                        participantASample.Emails.AddSample((ParticipantEmailAddress)email.Clone());
                    }
                    else
                    {
                        switch (participantASample.Emails[index].AddressType)
                        {
                            case ParticipantEmailAddress.ParticipantEmailAddressTypes.Office:
                                if (email.AddressType == ParticipantEmailAddress.ParticipantEmailAddressTypes.Day)
                                {
                                    ParticipantEmailAddress refEmail = participantASample.Emails[index]; refEmail.SetEmailAddressType(ParticipantEmailAddress.ParticipantEmailAddressTypes.Office_Outlook); participantASample.Emails[index] = refEmail;
                                }
                                else if (email.AddressType == ParticipantEmailAddress.ParticipantEmailAddressTypes.Office_Outlook)
                                {
                                    ParticipantEmailAddress refEmail = participantASample.Emails[index]; refEmail.SetEmailAddressType(ParticipantEmailAddress.ParticipantEmailAddressTypes.Office_Outlook); participantASample.Emails[index] = refEmail;
                                }
                                break;
                            case ParticipantEmailAddress.ParticipantEmailAddressTypes.Day:
                                if (email.AddressType == ParticipantEmailAddress.ParticipantEmailAddressTypes.Office)
                                {
                                    ParticipantEmailAddress refEmail = participantASample.Emails[index]; refEmail.SetEmailAddressType(ParticipantEmailAddress.ParticipantEmailAddressTypes.Office_Outlook); participantASample.Emails[index] = refEmail;
                                }
                                else if (email.AddressType == ParticipantEmailAddress.ParticipantEmailAddressTypes.Office_Outlook)
                                {
                                    ParticipantEmailAddress refEmail = participantASample.Emails[index]; refEmail.SetEmailAddressType(ParticipantEmailAddress.ParticipantEmailAddressTypes.Office_Outlook); participantASample.Emails[index] = refEmail;
                                }
                                break;
                            case ParticipantEmailAddress.ParticipantEmailAddressTypes.Office_Outlook:

                                break;
                        } 
                    }
                }
            }
            else
            {
                // When A has no email collection it takes B's collection object itself, so both
                // participants then share it.
                participantASample.Emails = participantBSample.Emails;
            }

            return participantASample;
        }

        /// <summary>
        /// Returns the first participant as given; phone numbers are not merged here.
        /// </summary>
        private Participant compareParticipantTels(Participant participantASample, Participant participantBSample)
        {  
            return participantASample;
        }


        private ParticipantEmailAddressCollection readCeMLibIContactItemEmails(IContactItem elmIContactItem)
        {
            string email = elmIContactItem.GetEmail();
            if (string.IsNullOrEmpty(email))
            {
                return null;
            } 


            string[] emails = null; 
            emails = email.Trim().Split(new char[] { ',' });
            ParticipantEmailAddressCollection emailAddresses = new ParticipantEmailAddressCollection();

            if (emails != null && emails.Length > 0)
            {
                foreach (string temp in emails)
                {
                    if(string.IsNullOrEmpty(temp.Trim()) ) continue;

                    // Duplicates are checked twice, first against the raw text and then against
                    // the built address object; either match skips the entry.
                    if (emailAddresses.Contains(temp)) continue;

                    ParticipantEmailAddress address = new ParticipantEmailAddress();
                    address.Address = temp.Trim();
                    address.AddressType = ParticipantEmailAddress.ParticipantEmailAddressTypes.Day;

                    if (emailAddresses.Contains(address)) continue;

                    emailAddresses.AddSample(address);
                }
            }

            return emailAddresses;
        }

        /// <summary>
        /// Walks the contact's info entries with GetFirstInfor and GetNextInfor until the index is
        /// 0 and keeps only the seven phone-type entries. Each becomes a My_Office, Normal,
        /// DailyUse phone whose Key is the filtered number and whose TelNumber is the raw text.
        /// </summary>
        private ParticipantTelCollection readCeMLibIContactItemTels(IContactItem elmIContactItem)
        {
           
            String retInfor = null;
            int type = 0;
            int retIndex = 0;
            ParticipantTelCollection elmTelCollection = new ParticipantTelCollection();

            retIndex = elmIContactItem.GetFirstInfor(ref type, ref retInfor);
            while (retIndex != 0)
            {
                // The engine reports the type as an int, so each INFOR_TYPE value is converted
                // before it is compared.
                if (type == System.Convert.ToInt16(INFOR_TYPE.InforTypeTEL) ||
                    type == System.Convert.ToInt16(INFOR_TYPE.InforTypeTELFLEX1) ||
                    type == System.Convert.ToInt16(INFOR_TYPE.InforTypeTELFLEX2) ||
                    type == System.Convert.ToInt16(INFOR_TYPE.InforTypeTELFLEX3) ||
                    type == System.Convert.ToInt16(INFOR_TYPE.InforTypeTELFLEX4) ||
                    type == System.Convert.ToInt16(INFOR_TYPE.InforTypeSMSTEL) ||
                    type == System.Convert.ToInt16(INFOR_TYPE.InforTypeSMSTEL2)
                    )
                {
                    ParticipantTel participantTel = new ParticipantTel();
                    participantTel.Key = ProjectUtils.FilterPhoneNumber(retInfor);
                    participantTel.TelNumber = retInfor;
                    participantTel.TelType = ParticipantTel.ParticipantTelTypes.My_Office;
                    participantTel.TelStatus = ParticipantTel.ParticipantStatus.Normal;
                    participantTel.TelClass = ParticipantTel.ParticipantTelClass.DailyUse;

                    // Phones equal to one already collected are skipped, so a number stored under
                    // two phone types appears once.
                    if (!elmTelCollection.Contains(participantTel))
                        elmTelCollection.AddSample(participantTel);
                }
                retIndex = elmIContactItem.GetNextInfor(ref type, ref retInfor); 
            }

            return elmTelCollection;
        }

        /// <summary>
        /// Builds the plain-text "&gt;&gt;  From/To/Cc/SentDate/Receive/Subject" block placed
        /// before each mail's body. The Cc line is left out when cc is empty, a header that is not
        /// the first starts with two blank lines, and noBody drops the blank line that would
        /// separate the header from the body.
        /// </summary>
        private string composeAEMHeader(string sentDate, string recivedDate, string from, string to, string cc, string subject,bool noBody,bool isFirstAem)
        {
            try
            {
                DateTime vaildDate;

                try
                {
                    // Dates that parse with a year below 4500 are shown in the "f" format (full
                    // date, short time); a year of 4500 or later is shown as the localized "None"
                    // text.
                    vaildDate = System.Convert.ToDateTime(sentDate);
                    if (vaildDate.Year < 4500)
                    {
                        sentDate = vaildDate.ToString("f");
                    }
                    else
                    {
                        sentDate = ResourceUtils.GetMessage("None");
                    }

                    // An empty received date is left empty and prints as a bare "Receive:" line.
                    if (!string.IsNullOrEmpty(recivedDate))
                    {
                        vaildDate = System.Convert.ToDateTime(recivedDate);
                        if (vaildDate.Year < 4500)
                        {
                            recivedDate = vaildDate.ToString("f");
                        }
                        else
                        {
                            recivedDate = ResourceUtils.GetMessage("None");
                        }
                    }
                }
                catch
                {
                    sentDate = ResourceUtils.GetMessage("None");
                    recivedDate = ResourceUtils.GetMessage("None");
                }

                if (subject != null)
                {
                    // Turns the listed entity sequences in the subject back into their characters
                    // before it is printed.
                    subject = subject.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&124;", "%").Replace("&123;", "#");
                }

                if (!isFirstAem)
                    return Environment.NewLine + Environment.NewLine + ">>  From: " + from + Environment.NewLine +
                            ">>  To: " + to + Environment.NewLine +
                            (string.IsNullOrEmpty(cc) ? string.Empty : ">>  Cc: " + cc + Environment.NewLine) +
                            ">>  SentDate: " + sentDate + Environment.NewLine +
                            ">>  Receive: " + (string.IsNullOrEmpty(recivedDate) ? string.Empty : recivedDate) + Environment.NewLine +
                            ">>  Subject: " + (subject == null ? "" : subject.Trim()) +
                            (noBody ? "" : Environment.NewLine + Environment.NewLine);
                else
                    return ">>  From: " + from + Environment.NewLine +
                        ">>  To: " + to + Environment.NewLine +
                        (string.IsNullOrEmpty(cc) ? string.Empty : ">>  Cc: " + cc + Environment.NewLine) +
                        ">>  SentDate: " + sentDate + Environment.NewLine +
                        ">>  Receive: " + (string.IsNullOrEmpty(recivedDate) ? string.Empty : recivedDate) + Environment.NewLine +
                        ">>  Subject: " + (subject == null ? "" : subject.Trim()) +
                        (noBody ? "" : Environment.NewLine + Environment.NewLine);
            }
            catch
            {
                throw;
            }
        }



        /// <summary>
        /// Assigned once in the constructor (10000) and read by both reading loops in
        /// ReadCeMLibOutParaments.
        /// </summary>
        private readonly int _aemMaxSize;

        /// <summary>
        /// Assigned 500 in the constructor.
        /// </summary>
        private readonly int _aemMaxSynopsis;


    }
}
