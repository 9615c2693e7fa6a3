/*
 * Builds the conversation data a conversation view shows for a selected mail, which is identified
 * by entry ID and store ID. The public load methods ask ConversationBusiness for related emails
 * under type L, M, S or a custom mode. When some are found, a private packaging method creates a
 * fresh Conversation, reads the active mail through RdoMailManager and participants or AEMs
 * through CeMLibManager, rewrites embedded image references in the HTML body, saves that body to a
 * file in the working folder and notifies the attached view. When none are found,
 * LoadNormalEmailConversation builds a single-email conversation instead. Each load replaces the
 * shared _currentConversation and sets _currentModelDataType, and a view has to be attached
 * through AddConversationView beforehand if it is to hear of the result.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GarneVo.DataSource;
using GarneVo.ComLib;
using GarneVo.Utils;
using GarneVo.Business;
using System.IO;
using Redemption;
using System.Text.RegularExpressions;

namespace ElteLor.ConversationController
{
    /// <summary>
    /// Holds one current conversation and at most one view. The view receives the model itself
    /// through UpdateConversation and reads CurrentConversation and CurrentModelDataType from it.
    /// </summary>
    public class ConversationModel : IConversationModel
    {
        /// <summary>
        /// The single attached view, or null. Most paths check for null before notifying it.
        /// RefreshCoversationContainerText and the U branch of packagingConversation use it without
        /// a check, so they need a view attached.
        /// </summary>
        private IConversationView _conversationView;
        /// <summary>
        /// CEM Manger
        /// </summary>
        private CeMLibManager _CeMLibManager;

        public CeMLibManager CeMLibManager
        {
            get { return _CeMLibManager; }
            set { _CeMLibManager = value; }
        }
        /// <summary>
        /// Rdo mail manage
        /// </summary>
        private RdoMailManager _rdoMailManager;

        /// <summary>
        /// CEM Conversation object.Current conversation object.
        /// </summary>
        private Conversation _currentConversation;



        /// <summary>
        /// the model current data type
        /// </summary>
        private ConversationModeDataTypes _currentModelDataType;

        /// <summary>
        /// Conversation Busines
        /// </summary>
        private ConversationBusiness _conversationBusines;

        /// <summary>
        /// _searchParticipantsBusines
        /// </summary>
        private SearchParticipantBusines _searchParticipantsBusines;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="CeMLibManager">Cem lib manager</param>
        /// <param name="rdoMailManager">rdo mail manager</param>
        /// <param name="conversationBussines">converstion busines</param>
        /// <param name="contactsBussines">participant business</param>
        public ConversationModel(CeMLibManager CeMLibManager, RdoMailManager rdoMailManager, ConversationBusiness conversationBussines, ParticipantBusiness contactsBussines)
        {
            this._CeMLibManager = CeMLibManager;

            this._rdoMailManager = rdoMailManager;
            this._conversationBusines = conversationBussines;
            this._contactsBusines = contactsBussines;
            // conversationBussines must not be null, because its EmailBusines supplies the
            // database operator for the participant search business. The same EmailBusines is used
            // again by the custom-mode fallback.
            this._searchParticipantsBusines = new SearchParticipantBusines(conversationBussines.EmailBusines.IELMDBOperator);

            // Folder paths are read once here and stay fixed for the model's lifetime. Load
            // methods append file names such as Temp_L.html directly to _workingFolderPath, so
            // whatever GetWorkingFolder returns is used as a plain string prefix.
            this._workingFolderPath = RegisterUtils.GetWorkingFolder(false);
            this._largeConversationUIWorkingFolder = RegisterUtils.GetUILargeWorkingFolder();
            this._smailConversationUIWorkingFolder = RegisterUtils.GetUISmailWorkingFolder();
            this._mediumConversationUIWorkingFolder = RegisterUtils.GetUIMediumWorkingFolder();
            this._originalUIWorkingFolder = RegisterUtils.GetUIOriginalWorkingFolder();
        }
        /// <summary>
        /// CEM Conversation object
        /// </summary>
        public Conversation CurrentConversation
        {
            // Returns the object built by the most recent load. Most loads replace it with a new
            // instance, so a reference taken earlier may no longer be the current conversation.
            get { return _currentConversation; }
            set { _currentConversation = value; }
        }
        /// <summary>
        /// Current model data type
        /// </summary>
        public ConversationModeDataTypes CurrentModelDataType
        {
            // Set by the load paths. It becomes Conversation after a packaging method, and
            // NormalEmail, CustomModeNormalEmail or LastEmailOfConversation after
            // LoadNormalEmailConversation. The custom-mode fallback and
            // RefreshCoversationContainerText leave it unchanged.
            get { return _currentModelDataType; }
            set { _currentModelDataType = value; }
        }

        /// <summary>
        /// related email Deleted event
        /// </summary>
        public event EventReleatedEmailDeleted RelatedEmailDeleted;
        /// <summary>
        /// Occurs when conversation not found
        /// </summary>
        public event EventLoadConversationDefeated LoadConversationDefeated;

        /// <summary>
        /// the large conversation UI working folder
        /// </summary>
        private string _largeConversationUIWorkingFolder = string.Empty;

        /// <summary>
        /// the smail conversation UI working folder
        /// </summary>
        private string _smailConversationUIWorkingFolder = string.Empty;

        /// <summary>
        /// the medium conversation UI working folder
        /// </summary>
        private string _mediumConversationUIWorkingFolder = string.Empty;

        /// <summary>
        /// the original UI working folder
        /// </summary>
        private string _originalUIWorkingFolder = string.Empty;

        /// <summary>
        /// current application working folder path
        /// </summary>
        private string _workingFolderPath = string.Empty;

        /// <summary>
        /// participant business
        /// </summary>
        private ParticipantBusiness _contactsBusines;


        #region Conversation Loading Methods

        /// <summary>
        /// Loads the large conversation.
        /// </summary>
        /// <param name="entryID">The entry ID.</param>
        /// <param name="storeID">The store ID.</param>
        public void LoadLargeConversation(string entryID, string storeID)
        {
            // Two-attempt load. The related emails for type L are queried first; on success the
            // conversation is built from the active mail.
            RelatedEmailCollection relatedEmails = this._conversationBusines.LoadLargeRelatedEmails(entryID);
            if (relatedEmails != null && relatedEmails.Count > 0)
            {
                // newPackagingConversation notifies the view itself, so nothing more is needed
                // after it returns.
                newPackagingConversation(entryID, storeID, relatedEmails, this._workingFolderPath, Conversation.ConversationTypes.L);
            }
            else
            {
                // Nothing found on the first try: LoadConversationDefeated handlers run
                // synchronously, and only after they return is the same query repeated.
                if (this.LoadConversationDefeated != null)
                {
                    this.LoadConversationDefeated(this, new System.EventArgs());
                }
                relatedEmails = this._conversationBusines.LoadLargeRelatedEmails(entryID);
                if (relatedEmails != null && relatedEmails.Count > 0)
                {
                    newPackagingConversation(entryID, storeID, relatedEmails, this._workingFolderPath, Conversation.ConversationTypes.L);
                }
                else
                {
                    // Both attempts were empty, so the method falls back to a single-email view of
                    // the selected mail. isLastEmail is false there, so a new Conversation
                    // replaces the current one.
                    LoadNormalEmailConversation(entryID, storeID, false, Conversation.ConversationTypes.L);
                }
            }
        }

        /// <summary>
        /// Loads the medium conversation.
        /// </summary>
        /// <param name="entryID">The entry ID.</param>
        /// <param name="storeID">The store ID.</param>
        public void LoadMediumConversation(string entryID, string storeID)
        {
            // Same two-attempt pattern as LoadLargeConversation, using the M query and type M.
            RelatedEmailCollection relatedEmails = this._conversationBusines.LoadMediumRelatedEmails(entryID);

            if (relatedEmails != null && relatedEmails.Count > 0)
            {
                newPackagingConversation(entryID, storeID, relatedEmails, this._workingFolderPath, Conversation.ConversationTypes.M);
            }
            else
            {
                // Subscribers run before the retry, exactly as in the large variant.
                if (this.LoadConversationDefeated != null)
                {
                    this.LoadConversationDefeated(this, new System.EventArgs());
                }
                relatedEmails = this._conversationBusines.LoadMediumRelatedEmails(entryID);

                if (relatedEmails != null && relatedEmails.Count > 0)
                {
                    newPackagingConversation(entryID, storeID, relatedEmails, this._workingFolderPath, Conversation.ConversationTypes.M);
                }
                else
                {
                    // Both M queries were empty, so the method falls back to the single selected
                    // mail.
                    LoadNormalEmailConversation(entryID, storeID, false, Conversation.ConversationTypes.M);
                }
            }
        }

        /// <summary>
        /// Loads the smail conversation.
        /// </summary>
        /// <param name="entryID">The entry ID.</param>
        /// <param name="storeID">The store ID.</param>
        public void LoadSmailConversation(string entryID, string storeID)
        {
            // Same two-attempt pattern, using the Smail query and type S.
            RelatedEmailCollection relatedEmails = this._conversationBusines.LoadSmailRelatedEmails(entryID);
            if (relatedEmails != null && relatedEmails.Count > 0)
            {
                newPackagingConversation(entryID, storeID, relatedEmails, this._workingFolderPath, Conversation.ConversationTypes.S);
            }
            else
            {
                if (this.LoadConversationDefeated != null)
                {
                    this.LoadConversationDefeated(this, new System.EventArgs());
                }
                // The retry repeats the identical Smail query after the event handlers have run.
                relatedEmails = this._conversationBusines.LoadSmailRelatedEmails(entryID);
                if (relatedEmails != null && relatedEmails.Count > 0)
                {
                    newPackagingConversation(entryID, storeID, relatedEmails, this._workingFolderPath, Conversation.ConversationTypes.S);
                }
                else
                {
                    LoadNormalEmailConversation(entryID, storeID, false, Conversation.ConversationTypes.S);
                }
            }
        }

        /// <summary>
        /// Loads the custom mode conversation.
        /// </summary>
        /// <param name="entryID">The entry ID.</param>
        /// <param name="storeID">The store ID.</param>
        /// <param name="customMode">The custom mode.</param>
        public void LoadCustomModeConversation(string entryID, string storeID, CEMCustomMode customMode)
        {
            // A custom mode without a Condition returns at once. No conversation is built, the
            // view is not notified and the current conversation stays as it was.
            if (string.IsNullOrEmpty(customMode.Condition)) return;
            // Related emails come from the custom mode alone. entryID is used only to pick and
            // read the active mail afterwards.
            RelatedEmailCollection relatedEmails = this._conversationBusines.LoadCustomRelatedEmails(customMode);
            if (relatedEmails != null && relatedEmails.Count > 0)
            {
                newPackagingConversation(entryID, storeID, relatedEmails, this._workingFolderPath, Conversation.ConversationTypes.U);
            }
            else
            {
                // Unlike the fixed modes, there is no retry and no LoadConversationDefeated event
                // here. The fallback builds a bare Conversation holding only the active related
                // email, and only when a view is attached; without a view nothing changes.
                // _currentModelDataType is not updated on this path.
                if (this._conversationView != null)
                {
                    this._currentConversation = new Conversation();
                    this._currentConversation.ActivitesRelatedEmail = this._conversationBusines.EmailBusines.GetRelatedEmail(entryID);
                    this._conversationView.UpdateConversation(this);
                }
            }
        }
        #endregion

        /// <summary>
        /// Loads the normal email conversation.
        /// </summary>
        /// <param name="entryID">The entry ID.</param>
        /// <param name="storeID">The store ID.</param>
        /// <param name="isLastEmail">if set to <c>true</c> [is last email].</param>
        /// <param name="conversationType">Type of the conversation.</param>
        public void LoadNormalEmailConversation(string entryID, string storeID, bool isLastEmail, Conversation.ConversationTypes conversationType)
        {
            // Every call overwrites the same NormalEmail.html in the working folder.
            string tempFilePath = this._workingFolderPath + "NormalEmail.html";
            string bodyText = string.Empty;
            string bodyHtml = string.Empty;
            // Reads subject, sender, embedded images and bodies straight from the mail store. The
            // plain and HTML bodies come back through the out parameters.
            RelatedEmail rEmail = this._rdoMailManager.ReadRdoMailToRelatedEmail(entryID, storeID, out bodyText, out bodyHtml);
            // With isLastEmail false, a new one-email conversation is started. With isLastEmail
            // true, the existing conversation and its RelatedEmails are kept and only the
            // active-email fields below are refreshed; a new Conversation is still created if none
            // exists yet.
            if (!isLastEmail)
            {
                this._currentConversation = new Conversation();
                this._currentConversation.RelatedEmails = new RelatedEmailCollection();
                this._currentConversation.RelatedEmails.Add(rEmail);

            }
            RelatedEmailCollection re = new RelatedEmailCollection();
            re.Add(rEmail);
            if (this._currentConversation == null)
            {
                this._currentConversation = new Conversation();
            }
            // ConversationType is always N here, whatever conversationType was passed; that
            // argument only decides the model data type at the end. AEMs is reset to an empty
            // collection with AEMCount 1.
            _currentConversation.ConversationType = Conversation.ConversationTypes.N;
            _currentConversation.ActivitesRelatedEmail = rEmail;
            _currentConversation.ReplyRelatedEmails = new RelatedEmailCollection();
            // Participants and ActivitesParticipants end up as the same collection object, read
            // from this one mail.
            _currentConversation.ActivitesParticipants = this._CeMLibManager.readParticipantsFromRelatedEmail(rEmail);
            _currentConversation.Participants = _currentConversation.ActivitesParticipants;
            _currentConversation.AEMCount = 1;
            _currentConversation.AEMs = new AEMCollection();
            _currentConversation.ConversationSubject = rEmail.Subject;
            // A null body text is normalised to an empty string, so later readers need no null
            // check.
            _currentConversation.ConversationTextContent = string.IsNullOrEmpty(bodyText) ? string.Empty : bodyText;
            if (!string.IsNullOrEmpty(bodyHtml))
            {
                // The RelatedEmail overload is used because the image names and keys come from the
                // mail that was just read from the store.
                _currentConversation.ConversationHtmlContent = TransformHtmlBody(bodyHtml, rEmail);
            }
            else
            {
                _currentConversation.ConversationHtmlContent = string.Empty;
            }
            // Write failures are swallowed. ConversationHtmlFilePath is set either way, so the
            // file may be missing or left over from an earlier call.
            try
            {
                File.WriteAllText(tempFilePath, _currentConversation.ConversationHtmlContent, Encoding.Unicode);
            }
            catch { }
            _currentConversation.ConversationHtmlFilePath = tempFilePath;
            _currentConversation.HasMoreAEM = false;

            // Only this one mail is tested for quick reply. IsNeedReply and
            // NeedQuickReplyRelatedEmail are only ever set here, never reset.
            if (isNeedQuickReply(rEmail))
            {
                _currentConversation.IsNeedReply = true;
                _currentConversation.NeedQuickReplyRelatedEmail = rEmail;
            }
            // A new conversation triggers a full UpdateConversation. Refreshing the last email
            // only pushes the single RelatedEmail through UpdateRelatedEmailOfConversation.
            if (this._conversationView != null)
            {
                if (!isLastEmail)
                {
                    this._conversationView.UpdateConversation(this);
                }
                else
                {
                    this._conversationView.UpdateRelatedEmailOfConversation(rEmail);
                }


            }

            // The order of checks matters: isLastEmail takes priority over a U conversationType.
            if (isLastEmail)
            {
                this._currentModelDataType = ConversationModeDataTypes.LastEmailOfConversation;
            }
            else if (conversationType == Conversation.ConversationTypes.U)
            {
                this._currentModelDataType = ConversationModeDataTypes.CustomModeNormalEmail;
            }
            else
            {
                this._currentModelDataType = ConversationModeDataTypes.NormalEmail;
            }
        }

        #region QuickReply 预加载内容

        /// <summary>
        /// Loads the type L related emails and, when some are found, builds reply-panel content
        /// through packagingPanelContent. Unlike LoadLargeConversation there is no retry and no
        /// LoadConversationDefeated event; an empty result goes straight to the single-email
        /// fallback.
        /// </summary>
        public void LoadLargeSendReplyContent(string entryID, string storeID)
        {
            RelatedEmailCollection relatedEmails = this._conversationBusines.LoadLargeRelatedEmails(entryID);
            if (relatedEmails != null && relatedEmails.Count > 0)
            {
                packagingPanelContent(entryID, storeID, relatedEmails, this._workingFolderPath, Conversation.ConversationTypes.L);
            }
            else
            {
                LoadNormalEmailConversation(entryID, storeID, false, Conversation.ConversationTypes.L);
            }
        }

        /// <summary>
        /// Same flow as LoadLargeSendReplyContent, but using the M query and the M panel type.
        /// </summary>
        public void LoadMediumSendReplyContent(string entryID, string storeID)
        {
            RelatedEmailCollection relatedEmails = this._conversationBusines.LoadMediumRelatedEmails(entryID);

            if (relatedEmails != null && relatedEmails.Count > 0)
            {
                packagingPanelContent(entryID, storeID, relatedEmails, this._workingFolderPath, Conversation.ConversationTypes.M);
            }
            else
            {
                LoadNormalEmailConversation(entryID, storeID, false, Conversation.ConversationTypes.L);
            }
        }

        /// <summary>
        /// Same flow, using the Smail query and the S panel type.
        /// </summary>
        public void LoadSmailSendReplyContent(string entryID, string storeID)
        {
            RelatedEmailCollection relatedEmails = this._conversationBusines.LoadSmailRelatedEmails(entryID);
            if (relatedEmails != null && relatedEmails.Count > 0)
            {
                packagingPanelContent(entryID, storeID, relatedEmails, this._workingFolderPath, Conversation.ConversationTypes.S);
            }
            else
            {
                LoadNormalEmailConversation(entryID, storeID, false, Conversation.ConversationTypes.L);
            }
        }

        /// <summary>
        /// Custom-mode variant. It does not test customMode.Condition first, so an empty condition
        /// still reaches LoadCustomRelatedEmails.
        /// </summary>
        public void LoadCustomModeSendReplyContent(string entryID, string storeID, CEMCustomMode customMode)
        {
            RelatedEmailCollection relatedEmails = this._conversationBusines.LoadCustomRelatedEmails(customMode);
            if (relatedEmails != null && relatedEmails.Count > 0)
            {
                packagingPanelContent(entryID, storeID, relatedEmails, this._workingFolderPath, Conversation.ConversationTypes.U);
            }
            else
            {
                LoadNormalEmailConversation(entryID, storeID, false, Conversation.ConversationTypes.L);
            }
        }
        #endregion

        /// <summary>
        /// Refreshes the conversation content
        /// </summary>
        public void RefreshCoversationContainerText()
        {
            // Rebuilds AEMs, participants and HTML for the conversation already loaded, using the
            // view's current sort order. A view must be attached, and _currentConversation and its
            // ActivitesRelatedEmail must be non-null, since all three are used without checks.
            string currentConversationWorkFolder = RegisterUtils.GetWorkingFolder(false);
            string conversationPath = string.Empty;
            // Only DESC in the view maps to DESC; any other view value gives ASC.
            Conversation.AEMSortWay sortWay = (_conversationView.GetAEMSortWay() == ViewAEMSortWay.DESC) ? Conversation.AEMSortWay.DESC : Conversation.AEMSortWay.ASC;

            CeMLibOutParaments outParaments = null;
            // The refresh is keyed on the active email's EntryID, passes an empty ID list and
            // always shows all AEMs. The packaging path instead passes the comma-joined EmailIDs
            // and the view's show setting.
            string entryID = this._currentConversation.ActivitesRelatedEmail.EntryID;
            this._currentConversation.AemSortType = sortWay;
            // Each fixed type has its own temp file and type value: L uses -300, M uses -200 and S
            // uses -100. U takes both the condition SQL and the ID from the custom mode currently
            // chosen in the view. An N conversation falls to default, so nothing is reread and
            // outParaments stays null.
            switch (this._currentConversation.ConversationType)
            {
                case Conversation.ConversationTypes.L:
                    conversationPath = currentConversationWorkFolder + "Temp_L.html";
                    _currentConversation.ConversationTypeValue = -300;
                    outParaments = this._CeMLibManager.ReadAEMsAndParticipants(entryID, string.Empty, -300, true, sortWay, true);
                    break;
                case Conversation.ConversationTypes.M:
                    conversationPath = currentConversationWorkFolder + "Temp_M.html";
                    _currentConversation.ConversationTypeValue = -200;
                    outParaments = this._CeMLibManager.ReadAEMsAndParticipants(entryID, string.Empty, -200, true, sortWay, true);
                    break;
                case Conversation.ConversationTypes.S:
                    conversationPath = currentConversationWorkFolder + "Temp_S.html";
                    _currentConversation.ConversationTypeValue = -100;
                    outParaments = this._CeMLibManager.ReadAEMsAndParticipants(entryID, string.Empty, -100, true, sortWay, true);
                    break;
                case Conversation.ConversationTypes.U:
                    conversationPath = currentConversationWorkFolder + "Temp_Custom.html";
                    CEMCustomMode currentCustomModel = this._conversationView.GetChoosedCEMCustomMode();
                    _currentConversation.ConversationTypeValue = currentCustomModel.CustomModelID;
                    outParaments = this._CeMLibManager.ReadAEMsAndParticipants(entryID, currentCustomModel.ConditionSql, currentCustomModel.CustomModelID, true, sortWay, true);
                    break;
                default:
                    break;
            }
            // When outParaments is null, participants, AEMs, HTML and file path keep their
            // previous values and only the title below is rebuilt.
            if (outParaments != null)
            {
                this._currentConversation.Participants = outParaments.Participants;
                this._currentConversation.AEMCount = outParaments.AEMCount;
                this._currentConversation.AEMs = outParaments.AEMs;
                this._currentConversation.ConversationTextContent = outParaments.TextBody;
                // The Conversation overload resolves images by ImageMD5. The HTML is written only
                // when the body is non-empty, and a failed write is ignored.
                if (!string.IsNullOrEmpty(outParaments.HtmlBody))
                {
                    _currentConversation.ConversationHtmlContent = TransformHtmlBody(outParaments.HtmlBody, _currentConversation);
                }
                else
                {
                    _currentConversation.ConversationHtmlContent = string.Empty;
                }
                if (!string.IsNullOrEmpty(outParaments.HtmlBody))
                {
                    try
                    {
                        File.WriteAllText(conversationPath, _currentConversation.ConversationHtmlContent, Encoding.Unicode);
                    }
                    catch { }
                }
                this._currentConversation.ConversationHtmlFilePath = conversationPath;
                // IsAllReaded false means more AEMs remain, so HasMoreAEM is its negation.
                this._currentConversation.HasMoreAEM = !outParaments.IsAllReaded;
            }
            // The title is "[Conversation] " + filtered subject + " (" + AEM count + ")". With
            // three AEMs it ends in " (3)". A null or empty subject with a null AEMs collection
            // gives "[Conversation] Empty (0)".
            string subject = this._currentConversation.ActivitesRelatedEmail.Subject;
            if (string.IsNullOrEmpty(subject))
            {
                subject = "Empty";
            }
            else
            {
                subject = ProjectUtils.FilterConversationSubject(subject);
            }
            this._currentConversation.ConversationSubject = "[Conversation] " + subject + " (" + ((this._currentConversation.AEMs == null) ? "0" : this._currentConversation.AEMs.Count.ToString()) + ")";
            // The view is told only to redraw its container text; it is not handed the model
            // through UpdateConversation.
            this._conversationView.UpdateConversationContainerText();
        }


        /// <summary>
        /// Adds the conversation view.
        /// </summary>
        /// <param name="conversationView">The conversation view.</param>
        public void AddConversationView(IConversationView conversationView)
        {
            // The model keeps only one view, so adding a view replaces any earlier one.
            this._conversationView = conversationView;
        }

        /// <summary>
        /// Removes the conversation view.
        /// </summary>
        /// <param name="conversationView">The conversation view.</param>
        public void RemoveConversationView(IConversationView conversationView)
        {
            // Clears the single view whatever argument is passed.
            this._conversationView = null;
        }

        /// <summary>
        /// Joins the EmailIDs with commas for ReadAEMsAndParticipants. For example, IDs 12, 7 and
        /// 30 give "12,7,30". The trailing comma is removed, and an empty collection gives an empty
        /// string.
        /// </summary>
        private string packagingEmails(RelatedEmailCollection relatedEmails)
        {
            StringBuilder entryIDSql = new StringBuilder();
            foreach (RelatedEmail RE in relatedEmails)
            {
                entryIDSql.Append(RE.EmailID.ToString());
                entryIDSql.Append(",");
            }
            string result = entryIDSql.ToString();
            if (!string.IsNullOrEmpty(result))
            {
                result = result.Remove(result.Length - 1);
            }
            return result;
        }

        /// <summary>
        /// Packagings the conversation.
        /// </summary>
        /// <param name="activeEntryID">The active entry ID.</param>
        /// <param name="activeStoreID">The active store ID.</param>
        /// <param name="relatedEmails">The related emails.</param>
        /// <param name="conversationWorkPath">The conversation work path.</param>
        /// <param name="conversationType">Type of the conversation.</param>
        private void packagingConversation(string activeEntryID, string activeStoreID, RelatedEmailCollection relatedEmails, string conversationWorkPath, Conversation.ConversationTypes conversationType)
        {
            // Builds a full conversation: the active email plus AEMs, participants and HTML read
            // through CeMLibManager for the comma-joined EmailIDs of the related emails. Only L,
            // M, S and U build anything. N and other values skip straight to the view
            // notification, which then reports whatever conversation was current before.
            string tempFilePath = string.Empty;
            switch (conversationType)
            {
                case Conversation.ConversationTypes.L:
                case Conversation.ConversationTypes.M:
                case Conversation.ConversationTypes.S:
                case Conversation.ConversationTypes.U:
                    this._currentConversation = new Conversation();
                    this._currentConversation.ConversationType = conversationType;
                    this._currentConversation.RelatedEmails = relatedEmails;
                    this._currentConversation.ActivitesRelatedEmail = relatedEmails.FindRelatedEmailWithEntryID(activeEntryID);
                    // When the related email found by EntryID has an empty EntryID, the active
                    // mail is read straight from the store instead.
                    if (string.IsNullOrEmpty(_currentConversation.ActivitesRelatedEmail.EntryID))
                    {
                        string body_text_3, body_html_3;
                        body_text_3 = string.Empty;
                        body_html_3 = string.Empty;
                        _currentConversation.ActivitesRelatedEmail = this._rdoMailManager.ReadRdoMailToRelatedEmail(activeEntryID, activeStoreID, out body_text_3, out body_html_3);
                    }
                    this._currentConversation.ActivitesParticipants = new ParticipantCollection();
                    // Without a view, the defaults are to show all AEMs in latestLast order. With
                    // a view, its show and sort settings are used.
                    bool isShowAll = true;
                    if (this._conversationView != null)
                    {
                        isShowAll = this._conversationView.GetViewShowAEMWay() == ViewShowAEMWay.ShowAllAEM;
                    }
                    Conversation.AEMSortWay sortWay = Conversation.AEMSortWay.latestLast;
                    if (this._conversationView != null)
                    {
                        sortWay = (_conversationView.GetAEMSortWay() == ViewAEMSortWay.DESC) ? Conversation.AEMSortWay.DESC : Conversation.AEMSortWay.ASC;
                    }
                    this._currentConversation.AemSortType = sortWay;
                    CeMLibOutParaments outParaments = null;
                    string entryIDs = packagingEmails(relatedEmails);
                    // Each type chooses its temp file and its type value. U asks the view for the
                    // chosen custom mode and uses that mode's ID as the type value.
                    if (conversationType == Conversation.ConversationTypes.L)
                    {
                        tempFilePath = conversationWorkPath + "Temp_L.html";
                        this._currentConversation.ConversationTypeValue = -300;
                        // Passes the active EntryID, the comma-joined EmailIDs and the type value.
                        // The last argument is true on every call in this model.
                        outParaments = this._CeMLibManager.ReadAEMsAndParticipants(activeEntryID, entryIDs, -300, isShowAll, sortWay, true);
                    }
                    else if (conversationType == Conversation.ConversationTypes.M)
                    {
                        tempFilePath = conversationWorkPath + "Temp_M.html";
                        this._currentConversation.ConversationTypeValue = -200;
                        outParaments = this._CeMLibManager.ReadAEMsAndParticipants(activeEntryID, entryIDs, -200, isShowAll, sortWay, true);
                    }
                    else if (conversationType == Conversation.ConversationTypes.S)
                    {
                        tempFilePath = conversationWorkPath + "Temp_S.html";
                        this._currentConversation.ConversationTypeValue = -100;
                        outParaments = this._CeMLibManager.ReadAEMsAndParticipants(activeEntryID, entryIDs, -100, isShowAll, sortWay, true);
                    }
                    else if (conversationType == Conversation.ConversationTypes.U)
                    {
                        tempFilePath = conversationWorkPath + "Temp_Custom.html";
                        CEMCustomMode currentCustomModel = this._conversationView.GetChoosedCEMCustomMode();
                        this._currentConversation.ConversationTypeValue = currentCustomModel.CustomModelID;
                        outParaments = this._CeMLibManager.ReadAEMsAndParticipants(activeEntryID, entryIDs, currentCustomModel.CustomModelID, isShowAll, sortWay, true);
                    }
                    if (outParaments != null)
                    {
                        this._currentConversation.Participants = outParaments.Participants;
                        // ActivitesParticipants was reset to an empty collection above and is
                        // replaced here only when CeMLibManager returns a result.
                        this._currentConversation.ActivitesParticipants = outParaments.CurrentEmailParticipants;
                        this._currentConversation.AEMCount = outParaments.AEMCount;
                        this._currentConversation.AEMs = outParaments.AEMs;
                        this._currentConversation.ConversationTextContent = outParaments.TextBody;
                        this._currentConversation.ParticipantAddressList = outParaments.ConversationAddressList;
                        if (!string.IsNullOrEmpty(outParaments.HtmlBody))
                        {
                            _currentConversation.ConversationHtmlContent = TransformHtmlBody(outParaments.HtmlBody, _currentConversation);
                        }
                        else
                        {
                            _currentConversation.ConversationHtmlContent = string.Empty;
                        }
                        if (!string.IsNullOrEmpty(outParaments.HtmlBody))
                        {
                            try
                            {
                                File.WriteAllText(tempFilePath, _currentConversation.ConversationHtmlContent, Encoding.Unicode);
                            }
                            catch { }
                        }
                        this._currentConversation.ConversationHtmlFilePath = tempFilePath;
                        this._currentConversation.HasMoreAEM = !outParaments.IsAllReaded;
                    }
                    // Same title format as RefreshCoversationContainerText, including the AEM
                    // count in parentheses.
                    string subject = this._currentConversation.ActivitesRelatedEmail.Subject;
                    if (string.IsNullOrEmpty(subject))
                    {
                        subject = "Empty";
                    }
                    else
                    {
                        subject = ProjectUtils.FilterConversationSubject(subject);
                    }
                    this._currentConversation.ConversationSubject = "[Conversation] " + subject + " (" + ((this._currentConversation.AEMs == null) ? "0" : this._currentConversation.AEMs.Count.ToString()) + ")";
                    // Every related email is tested, and the last one that needs a quick reply
                    // becomes NeedQuickReplyRelatedEmail.
                    foreach (RelatedEmail re in relatedEmails)
                    {
                        if (isNeedQuickReply(re))
                        {
                            _currentConversation.IsNeedReply = true;
                            _currentConversation.NeedQuickReplyRelatedEmail = re;
                        }
                    }

                    // Marks the model as holding a packaged conversation, which the view reads
                    // after UpdateConversation.
                    this._currentModelDataType = ConversationModeDataTypes.Conversation;
                    break;
                case Conversation.ConversationTypes.N:
                default:
                    break;
            }

            if (this._conversationView != null)
            {
                this._conversationView.UpdateConversation(this);
            }
        }

        private void newPackagingConversation(string activeEntryID, string activeStoreID, RelatedEmailCollection relatedEmails, string conversationWorkPath, Conversation.ConversationTypes conversationType)
        {
            // Builds a conversation from the active mail alone. Unlike packagingConversation it
            // calls no ReadAEMsAndParticipants, so participants and HTML come only from the active
            // mail and HasMoreAEM is false. The related email list is still stored on the
            // conversation.
            string tempFilePath = string.Empty;
            switch (conversationType)
            {
                case Conversation.ConversationTypes.L:
                case Conversation.ConversationTypes.M:
                case Conversation.ConversationTypes.S:
                case Conversation.ConversationTypes.U:
                    this._currentConversation = new Conversation();
                    this._currentConversation.ConversationType = conversationType;
                    this._currentConversation.RelatedEmails = relatedEmails;
                    this._currentConversation.ActivitesRelatedEmail = relatedEmails.FindRelatedEmailWithEntryID(activeEntryID);
                    string body_text_3, body_html_3;
                    body_text_3 = string.Empty;
                    body_html_3 = string.Empty;
                    // The store read supplies subject, sender, images and bodies. EmailID is then
                    // copied from the related-email record found by EntryID.
                    RelatedEmail activeEmail = this._rdoMailManager.ReadRdoMailToRelatedEmail(activeEntryID, activeStoreID, out body_text_3, out body_html_3);
                    activeEmail.EmailID = _currentConversation.ActivitesRelatedEmail.EmailID;
                    _currentConversation.ActivitesRelatedEmail = activeEmail;
                    this._currentConversation.ActivitesParticipants = new ParticipantCollection();
                    Conversation.AEMSortWay sortWay = Conversation.AEMSortWay.latestLast;
                    if (this._conversationView != null)
                    {
                        sortWay = (_conversationView.GetAEMSortWay() == ViewAEMSortWay.DESC) ? Conversation.AEMSortWay.DESC : Conversation.AEMSortWay.ASC;
                    }
                    this._currentConversation.AemSortType = sortWay;
                    // The fixed types share Temp_Normal.html, while U writes Temp_Custom.html
                    // instead.
                    tempFilePath = conversationWorkPath + "Temp_Normal.html";
                    if (conversationType == Conversation.ConversationTypes.L)
                    {
                        this._currentConversation.ConversationTypeValue = -300;
                    }
                    else if (conversationType == Conversation.ConversationTypes.M)
                    {
                        this._currentConversation.ConversationTypeValue = -200;
                    }
                    else if (conversationType == Conversation.ConversationTypes.S)
                    {
                        this._currentConversation.ConversationTypeValue = -100;
                    }
                    else if (conversationType == Conversation.ConversationTypes.U)
                    {
                        tempFilePath = conversationWorkPath + "Temp_Custom.html";
                    }
                    // Participants and ActivitesParticipants are the same collection, read from
                    // the active mail.
                    this._currentConversation.Participants = this._CeMLibManager.readParticipantsFromRelatedEmail(_currentConversation.ActivitesRelatedEmail);
                    this._currentConversation.ActivitesParticipants = this._currentConversation.Participants;
                    this._currentConversation.ConversationTextContent = body_text_3;
                    if (!string.IsNullOrEmpty(body_html_3))
                    {
                        // The RelatedEmail overload resolves images by name and key, because this
                        // body comes straight from the store read.
                        _currentConversation.ConversationHtmlContent = TransformHtmlBody(body_html_3, _currentConversation.ActivitesRelatedEmail);
                    }
                    else
                    {
                        _currentConversation.ConversationHtmlContent = string.Empty;
                    }
                    if (!string.IsNullOrEmpty(body_html_3))
                    {
                        try
                        {
                            File.WriteAllText(tempFilePath, _currentConversation.ConversationHtmlContent, Encoding.Unicode);
                        }
                        catch { }
                    }
                    this._currentConversation.ConversationHtmlFilePath = tempFilePath;
                    this._currentConversation.HasMoreAEM = false;
                    string subject = this._currentConversation.ActivitesRelatedEmail.Subject;
                    if (string.IsNullOrEmpty(subject))
                    {
                        subject = "Empty";
                    }
                    else
                    {
                        subject = ProjectUtils.FilterConversationSubject(subject);
                    }
                    // AEMs is not assigned on this path, so the count shown is whatever a new
                    // Conversation holds, or "0" when that is null.
                    this._currentConversation.ConversationSubject = "[Conversation] " + subject + " (" + ((this._currentConversation.AEMs == null) ? "0" : this._currentConversation.AEMs.Count.ToString()) + ")";
                    // Only the active mail decides IsNeedReply here, unlike packagingConversation,
                    // which tests every related email.
                    if (isNeedQuickReply(this._currentConversation.ActivitesRelatedEmail))
                    {
                        _currentConversation.IsNeedReply = true;
                        _currentConversation.NeedQuickReplyRelatedEmail = this._currentConversation.ActivitesRelatedEmail;
                    }
                    this._currentModelDataType = ConversationModeDataTypes.Conversation;
                    break;
                case Conversation.ConversationTypes.N:
                default:
                    break;
            }

            // The view is notified even for N and other types, in which case the conversation is
            // unchanged.
            if (this._conversationView != null)
            {
                this._conversationView.UpdateConversation(this);
            }
        }


        #region 加载邮件发送Replay 需要的内容。

        /// <summary>
        /// Finds the last one reply related email.
        /// </summary>
        /// <param name="activeRelatedEmail">The active related email.</param>
        /// <param name="relatedEmails">The related emails.</param>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        private int FindLastOneReplyRelatedEmail(RelatedEmail activeRelatedEmail, RelatedEmailCollection relatedEmails, out Conversation.ConversationContentTypes type)
        {
            // Picks which reply to show, and the content type, from the active email's status; it
            // returns -1 when no reply is chosen. A null or empty list gives N and -1. Unreaded
            // gives N and -1, and Readed gives index 0 and E. For Replied, the first reply whose
            // tag from GetRepliedRelatedEmailTag is 0 gives E with its index, so tags 3, 0, 0 give
            // index 1. With no zero tag the result is F and -1, and other statuses give N and -1.
            int result = -1;
            if (relatedEmails != null && relatedEmails.Count > 0)
            {
                switch (activeRelatedEmail.Status)
                {
                    case RelatedEmail.EmailStatus.Unreaded:
                        type = Conversation.ConversationContentTypes.N;
                        break;
                    case RelatedEmail.EmailStatus.Replied:
                        bool includesTag0 = false;
                        for (int i = 0; i < relatedEmails.Count; i++)
                        {
                            // Makes one database tag lookup per reply until the first zero, so the
                            // cost grows with the number of replies.
                            int tag = this._conversationBusines.GetRepliedRelatedEmailTag(relatedEmails[i].EmailID);
                            if (tag == 0)
                            {
                                result = i;
                                includesTag0 = true;
                                break;
                            }
                        }
                        if (includesTag0)
                        {
                            type = Conversation.ConversationContentTypes.E;
                        }
                        else
                        {
                            type = Conversation.ConversationContentTypes.F;
                        }
                        break;
                    case RelatedEmail.EmailStatus.Readed:
                        result = 0;
                        type = Conversation.ConversationContentTypes.E;
                        break;
                    default:
                        type = Conversation.ConversationContentTypes.N;
                        break;
                }
            }
            else
            {
                type = Conversation.ConversationContentTypes.N;
            }
            return result;
        }


        private void packagingPanelContent(string activeEntryID, string activeStoreID, RelatedEmailCollection relatedEmails, string conversationWorkPath, Conversation.ConversationTypes conversationType)
        {
            // Builds reply-panel content: the active email, the replies recorded for it in the
            // database, participants from all their EmailIDs, and the HTML of one chosen reply, or
            // of the active mail when there are no replies. No AEMs are read, and HasMoreAEM is
            // always false.
            string tempFilePath = string.Empty;
            switch (conversationType)
            {
                case Conversation.ConversationTypes.L:
                case Conversation.ConversationTypes.M:
                case Conversation.ConversationTypes.S:
                case Conversation.ConversationTypes.U:
                    this._currentConversation = new Conversation();
                    this._currentConversation.ConversationType = conversationType;
                    this._currentConversation.RelatedEmails = relatedEmails;
                    // The active email is taken from the related list by EntryID, and its EmailID
                    // is used without a check to fetch the replies. The list must therefore
                    // contain the selected mail.
                    this._currentConversation.ActivitesRelatedEmail = relatedEmails.FindRelatedEmailWithEntryID(activeEntryID);
                    Conversation.AEMSortWay sortWay = Conversation.AEMSortWay.latestLast;
                    if (this._conversationView != null)
                    {
                        sortWay = (_conversationView.GetAEMSortWay() == ViewAEMSortWay.DESC) ? Conversation.AEMSortWay.DESC : Conversation.AEMSortWay.ASC;
                    }
                    this._currentConversation.AemSortType = sortWay;
                    this._currentConversation.ReplyRelatedEmails = this._conversationBusines.GetRepliedRelatedEmails(this._currentConversation.ActivitesRelatedEmail.EmailID);
                    if (conversationType == Conversation.ConversationTypes.L)
                    {
                        this._currentConversation.ConversationTypeValue = -300;
                    }
                    else if (conversationType == Conversation.ConversationTypes.M)
                    {
                        this._currentConversation.ConversationTypeValue = -200;
                    }
                    else if (conversationType == Conversation.ConversationTypes.S)
                    {
                        this._currentConversation.ConversationTypeValue = -100;
                    }
                    else if (conversationType == Conversation.ConversationTypes.U)
                    {
                        tempFilePath = conversationWorkPath + "Temp_Custom.html";
                    }
                    // Only positive EmailIDs go into the participant lookup. If none qualify,
                    // Participants keeps the value a new Conversation starts with.
                    List<int> participantMails = new List<int>();
                    tempFilePath = conversationWorkPath + "Temp_L.html";
                    string body_text = string.Empty;
                    string body_html = string.Empty;

                    if (this._currentConversation.ActivitesRelatedEmail.EmailID > 0)
                    {
                        participantMails.Add(this._currentConversation.ActivitesRelatedEmail.EmailID);
                    }
                    if (this._currentConversation.ReplyRelatedEmails != null && this._currentConversation.ReplyRelatedEmails.Count > 0)
                    {
                        foreach (RelatedEmail re in this._currentConversation.ReplyRelatedEmails)
                        {
                            if (re.EmailID > 0)
                            {
                                participantMails.Add(re.EmailID);
                            }
                        }
                    }
                    if (participantMails != null && participantMails.Count > 0)
                    {
                        this._currentConversation.Participants = this._CeMLibManager.ReadParticipantsFromEmailIDs(participantMails);
                    }
                    // ActivitesParticipants covers the active email alone, while Participants
                    // spans the active email and its replies.
                    this._currentConversation.ActivitesParticipants = this._CeMLibManager.readParticipantsFromRelatedEmail(this._currentConversation.ActivitesRelatedEmail);
                    string subject = this._currentConversation.ActivitesRelatedEmail.Subject;
                    if (this._currentConversation.ReplyRelatedEmails != null && this._currentConversation.ReplyRelatedEmails.Count > 0)
                    {
                        Conversation.ConversationContentTypes currentContentTyepe = Conversation.ConversationContentTypes.N;
                        // A -1 result falls back to the first reply, while ConversationContentType
                        // keeps the type that was returned.
                        int lastReplyIndex = this.FindLastOneReplyRelatedEmail(this._currentConversation.ActivitesRelatedEmail, this._currentConversation.ReplyRelatedEmails, out currentContentTyepe);
                        if (lastReplyIndex == -1)
                        {
                            lastReplyIndex = 0;
                        }
                        this._currentConversation.ConversationContentType = currentContentTyepe;
                        // The chosen reply is reread from the store and replaces its own entry in
                        // ReplyRelatedEmails. That entry now carries full store data and becomes
                        // ActivitesReplyRelatedEmail.
                        this._currentConversation.ReplyRelatedEmails[lastReplyIndex] = this._rdoMailManager.ReadRdoMailToRelatedEmail(this._currentConversation.ReplyRelatedEmails[lastReplyIndex].EntryID, this._currentConversation.ReplyRelatedEmails[lastReplyIndex].StoreID, out body_text, out body_html);
                        this._currentConversation.ActivitesReplyRelatedEmail = this._currentConversation.ReplyRelatedEmails[lastReplyIndex];
                        // The title uses the first reply's subject. It is read after the
                        // replacement above, so when index 0 was chosen it is the subject from the
                        // store.
                        subject = this._currentConversation.ReplyRelatedEmails[0].Subject;
                        // ConversationHtmlContent and ConversationTextContent are set only when
                        // the reply has an HTML body, and the file is written only when the
                        // content is non-empty.
                        if (!string.IsNullOrEmpty(body_html))
                        {
                            this._currentConversation.ConversationHtmlContent = TransformHtmlBody(body_html, this._currentConversation.ReplyRelatedEmails[lastReplyIndex]);
                            this._currentConversation.ConversationTextContent = body_text;
                        }
                        if (!string.IsNullOrEmpty(this._currentConversation.ConversationHtmlContent))
                        {
                            try
                            {
                                File.WriteAllText(tempFilePath, _currentConversation.ConversationHtmlContent, Encoding.Unicode);
                            }
                            catch { }
                        }
                        this._currentConversation.ConversationHtmlFilePath = tempFilePath;
                    }
                    else
                    {
                        // No replies: the active mail is read from the store and its transformed
                        // HTML is written to the file. ConversationHtmlContent stays empty and the
                        // content type is N, so the body is available only through
                        // ConversationHtmlFilePath.
                        this._currentConversation.ActivitesReplyRelatedEmail = new RelatedEmail();
                        this._currentConversation.ConversationHtmlContent = string.Empty;
                        this._currentConversation.ConversationContentType = Conversation.ConversationContentTypes.N;
                        RelatedEmail ActiveRelatedEmail = this._rdoMailManager.ReadRdoMailToRelatedEmail(activeEntryID, activeStoreID, out body_text, out body_html);
                        if (!string.IsNullOrEmpty(body_html))
                        {
                            body_html = TransformHtmlBody(body_html, ActiveRelatedEmail);
                        }
                        try
                        {
                            File.WriteAllText(tempFilePath, body_html, Encoding.Unicode);
                        }
                        catch { }
                        this._currentConversation.ConversationTextContent = body_text;
                        this._currentConversation.ConversationHtmlFilePath = tempFilePath;
                    }
                    if (string.IsNullOrEmpty(subject))
                    {
                        subject = "Empty";
                    }
                    else
                    {
                        subject = ProjectUtils.FilterConversationSubject(subject);
                    }
                    // Unlike the other builders, this title carries no AEM count.
                    this._currentConversation.ConversationSubject = "[Conversation] " + subject;
                    this._currentConversation.HasMoreAEM = false;
                    // Quick reply is judged on the active email only, not on the replies.
                    if (isNeedQuickReply(this._currentConversation.ActivitesRelatedEmail))
                    {
                        _currentConversation.IsNeedReply = true;
                        _currentConversation.NeedQuickReplyRelatedEmail = this._currentConversation.ActivitesRelatedEmail;
                    }
                    this._currentModelDataType = ConversationModeDataTypes.Conversation;
                    break;
                case Conversation.ConversationTypes.N:
                default:
                    break;
            }

            if (this._conversationView != null)
            {
                this._conversationView.UpdateConversation(this);
            }
        }

        private string createRepliedHtmlConten(RelatedEmailCollection relatedEmails)
        {
            if (relatedEmails != null && relatedEmails.Count > 0)
            {
                // Sort reorders the caller's collection in place, so the caller sees the new
                // order.
                relatedEmails.Sort();
                if (relatedEmails.Count == 1)
                {
                    string bodyText, bodyHtml;
                    this._rdoMailManager.ReadRelatedEmailContent(relatedEmails[0].EntryID, relatedEmails[0].StoreID, out bodyText, out bodyHtml);
                }
                else
                {
                    foreach (RelatedEmail re in relatedEmails)
                    {
                        string bodyText1, bodyHtml1;
                        this._rdoMailManager.ReadRelatedEmailContent(re.EntryID, re.StoreID, out bodyText1, out bodyHtml1);
                    }
                }
            }
            return string.Empty;
        }

        #endregion

        /// <summary>
        /// Determines whether [is need quick reply] [the specified related email].
        /// </summary>
        /// <param name="relatedEmail">The related email.</param>
        /// <returns>
        /// 	<c>true</c> if [is need quick reply] [the specified related email]; otherwise, <c>false</c>.
        /// </returns>
        private bool isNeedQuickReply(RelatedEmail relatedEmail)
        {
            if (string.IsNullOrEmpty(relatedEmail.EntryID)) return false;
            if (string.IsNullOrEmpty(relatedEmail.SendEmailAddress)) return false;
            if (
                 (ProjectUtils.OEAccounts != null)
                 &&
                 (!ProjectUtils.OEAccounts.ContainsKey(relatedEmail.SendEmailAddress.ToLower()))
                )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Points the cid: image references of a store-read mail at cached image files. Each
        /// image's reference is its ImageName, or ImageName@ImageKey when both are set, and it is
        /// replaced by the images folder, a backslash and the ImageMD5. For example, name
        /// "logo.png" with key "k1" turns "cid:logo.png@k1" into "&lt;images
        /// folder&gt;\&lt;ImageMD5&gt;". The result then passes through
        /// ProjectUtils.FilterHtmlBody, but empty input returns an empty string without filtering.
        /// </summary>
        public static string TransformHtmlBody(string rdoMailHtmlBody, RelatedEmail relatedEmail)
        {
            if (string.IsNullOrEmpty(rdoMailHtmlBody)) return string.Empty;
            if (relatedEmail.EmbedImages != null && relatedEmail.EmbedImages.Count > 0)
            {
                String CurImagesFolder = RegisterUtils.GetImagesPath();
                String ImageNamePath = string.Empty;
                foreach (EmbedImage EImage in relatedEmail.EmbedImages)
                {
                    ImageNamePath = string.Empty;
                    if (!string.IsNullOrEmpty(EImage.ImageName) && !string.IsNullOrEmpty(EImage.ImageKey))
                    {
                        ImageNamePath = EImage.ImageName + "@" + EImage.ImageKey;
                    }
                    else
                    {
                        ImageNamePath = EImage.ImageName;
                    }
                    // Replace changes every occurrence, and the match is case-sensitive.
                    rdoMailHtmlBody = rdoMailHtmlBody.Replace("cid:" + ImageNamePath, CurImagesFolder + "\\" + EImage.ImageMD5);
                }
            }
            return ProjectUtils.FilterHtmlBody(rdoMailHtmlBody);
        }

        /// <summary>
        /// This overload looks for cid: followed by the ImageMD5, not by the image name, so only
        /// the folder is prefixed: "cid:&lt;md5&gt;" becomes "&lt;images folder&gt;\&lt;md5&gt;".
        /// Empty input again returns an empty string without filtering.
        /// </summary>
        public static string TransformHtmlBody(string conversationHtmlBody, Conversation conversation)
        {
            if (string.IsNullOrEmpty(conversationHtmlBody)) return string.Empty;
            EmbedlmageCollection emImages = conversation.EmbedImages;
            if (emImages != null && emImages.Count > 0)
            {
                string CurImagesFolder = RegisterUtils.GetImagesPath();
                foreach (EmbedImage emImage in conversation.EmbedImages)
                {
                    conversationHtmlBody = conversationHtmlBody.Replace("cid:" + emImage.ImageMD5, CurImagesFolder + "\\" + emImage.ImageMD5);
                }
            }
            return ProjectUtils.FilterHtmlBody(conversationHtmlBody);
        }

        /// <summary>
        /// Inserts text just after the opening body tag of an HTML string. If there is none, it
        /// inserts after the first table, p or center opening tag that has whitespace and further
        /// characters before its closing bracket. With neither, the HTML comes back unchanged.
        /// </summary>
        private string mergerReplayContent(string insertText, string htmlText)
        {
            string outValue = htmlText;

            // Only CRLF pairs become <br>, while a lone LF or CR stays as it is. For example,
            // "Hi\r\nBob" becomes "Hi<br>Bob".
            insertText = insertText.Replace("\r\n", "<br>");
            // The match ignores case, so <BODY> and <Body bgcolor=x> are found as well.
            Regex regex = new Regex("<body[ \t]*[^>]*>", RegexOptions.IgnoreCase);
            Match m = null;
            // The search starts at index 1, so a tag at the very start of htmlText is not matched.
            if (regex.IsMatch(htmlText, 1))
            {
                m = regex.Match(htmlText, 1);
            }
            else
            {
                regex = new Regex("(<table [ \t]+[^>]+>)|(<p [ \t]+[^>]+>)|(<center [ \t]+[^>]+>)", RegexOptions.IgnoreCase);
                if (regex.IsMatch(htmlText, 1))
                    m = regex.Match(htmlText, 1);
            }
            if (m != null)
            {
                // The text goes right after the matched tag. In "<html><body class=x>text" the
                // body tag starts at 6 and is 14 characters long, so the text lands at index 20,
                // just before "text".
                Int32 index = m.Index + m.Length;
                if (index > 0)
                    outValue = outValue.Insert(index, insertText);
            }
            return outValue;
        }
    }
}
