/*
 * Reads and writes the add-in's per-user settings and email bookkeeping. Most values live under
 * the registry root key named in the application settings, and the rest live in INI files.
 * Registry reads go through Helper.CurrentUser.GetValue with a fallback argument, and INI access
 * goes through WinIniFileHelper with "" as the read fallback. Thread-to-mail maps are strings of
 * "entryID:storeID" pairs joined by semicolons, and the get methods return them unparsed.
 * GetWorkingFolder is the base of every working path: on first use it computes a default folder,
 * saves it and creates it, and the subfolder and database getters append fixed names to its
 * result. Many methods catch exceptions, report them through Errors.Show and return "", 0 or false
 * instead of throwing.
 */
using System;
using Microsoft.Win32;
using System.IO;
using System.Globalization;
using DevComponents.DotNetBar;
using System.Windows.Forms;
using GarneVo.Utils.Helper;

namespace GarneVo.Utils
{
    /// <summary>
    /// Holds only static members and constants, so every call reads or writes the stored value
    /// again and nothing is cached between calls.
    /// </summary>
    public class RegisterUtils
    {
        /// <summary>
        /// Names without a leading backslash are value names directly under the root key.
        /// </summary>
        private const string Item_Language = "Language";
        /// <summary>
        /// Names that start with a backslash are appended to the root key to form a subkey; the
        /// methods below name the values inside it by thread, folder or attachment IDs.
        /// </summary>
        private const string Item_ThreadMailMap = @"\ThreadMailMap";
        private const string Item_ProcessedEmails = @"\ProcessedEmails";
         private const string Item_LatestEmails = @"\LatestEmails";
        private const string Item_AttachmentMailMap = @"\AttachmentMailMap";
        private const string Item_Folders = @"\Folders";
        /// <summary>
        /// Used as a key inside the ThreadMap section of the application-folder INI file, not as a
        /// registry value.
        /// </summary>
        private const string Item_NewMail = @"NewMailsEntryID";
        private const string Item_OnlyOneMail = @"OnlyOneMailEntryID";
        /// <summary>
        /// Stored as an Int16 0 or 1; on reading, any non-zero value means true.
        /// </summary>
        private const string Item_FirstRun = "FirstRun";
        private const string Item_AEMSortWay = "AEM Sort Direction";
        private const string Item_AutoReceiveEmail = "ProcessIncomingEmail";
        private const string Item_ContainAttachments = "ProcessAttachmentsDuringAnalysis";
        private const string Item_QuickReplyEnabled = "QuickReplyEnabled";
        private const string Item_ShowSentCompletePromptEnabled = "DoNotShowPrompt_SendCompleteInfo";
        private const string Item_SetEmailStatus = "SetEmailStatus";
        private const string Item_DisplayThreadByComposedSingleEmail = "CreateThreadOnlyOne";
        private const string Item_RemoveRelatedEmail = "RemoveRelatedEmails";
        /// <summary>
        /// Holds the full working-folder path that GetWorkingFolder returns and that the database
        /// and subfolder paths are built from.
        /// </summary>
        private const string Item_WorkingDirectory = "WorkingFolder";
        private const string Item_LargeWorkingDirectory = "LargeWorkingFolder";
        private const string Item_MediumWorkingDirectory = "MediumWorkingFolder";
        private const string Item_SmailWorkingDirectory = "SmailWorkingFolder";
        private const string Item_AttachmentWorkingDirectory = "Attachments";
        private const string Item_DisplyQueuePanel = "ViewQueuePanel";
        private const string Item_VipPanelRetentPeriodType = "RetentPeriodType";
        private const string Item_NetworkRetentPeriod = "NetWorkRetentPeriod";

        private const string Item_HelpVIPQueue = "Help_VIPQueues";
        private const string Item_ViewXPanelMode = "ViewXPanelMode";
        private const string Item_ViewConversationWay = "ViewConversationWay";
        private const string Item_ViewContainerModel = "ViewContainerModel";
        private const string Item_ViewParticipants = "ViewParticipants";
        private const string Item_ViewRelatedEmails = "ViewRelatedEmails";
        private const string Item_ViewAttachments = "ViewAttachments";
        private const string Item_ViewParticipantPanelHeight = "ViewParticipantPanelHeight";
        private const string Item_ViewRelatedEmailsPanelHeight = "ViewRelatedEmailsPanelHeight";
        private const string Item_ViewAttachmentsPanelHeight = "ViewAttachmentsPanelHeight";
        private const string Item_ViewPocketSizePanelHeight = "ViewPocketSizePanelHeight";
        private const string Item_XPanelExpanded = "Expanded";
        private const string Item_ElmAnalyzingStop = "ElmAnalyzingStop";
        private const string Item_AnalyzeInBoxMaxEmails = "AnalyzeInBoxMaxEmails";
        private const string Item_AnalyzeSendBoxMaxEmails = "AnalyzeSendBoxMaxEmails";
        private const string Item_CpuWarningBenchmark = "CpuWarningBenchmark";

        /// <summary>
        /// Folder name placed under the application data folder when no working folder is stored
        /// yet.
        /// </summary>
        private const string elmTemp = "GarneVo";
        /// <summary>
        /// Relative subpaths under the working folder. Each getter below adds a trailing backslash,
        /// and Directory.CreateDirectory also creates the shared Html parent when it is missing.
        /// </summary>
        private const string elmLargeTemp = @"Html\EngineLarge";
        private const string elmMediumTemp = @"Html\EngineMedium";
        private const string elmSmallTemp = @"Html\EngineSmall";
        private const string elmUILargeTemp = @"Html\UILarge";
        private const string elmUIMediumTemp = @"Html\UIMedium";
        private const string elmUISmallTemp = @"Html\UISmall";
        private const string elmUIOriginal = @"Html\UIOriginal";
        private const string elmMessageTemp = @"Message";
        /// <summary>
        /// File names appended directly to the working folder with no separator, so that folder
        /// must end in a backslash.
        /// </summary>
        private const string elmDBName = @"ELM3.2.db3";
        private const string elmContentDBName = @"Content.db3";

        /// <summary>
        /// Appended without a trailing backslash, and GetImagesPath does not create this folder.
        /// </summary>
        private const string ImageDirectoryName = "Images";

        /// <summary>
        /// The registry value is unboxed with a cast, so it must be stored as a 32-bit integer, as
        /// SetVipPanelRetentPeriodType does. Any other stored type throws InvalidCastException and
        /// the method returns 0. The fallback passed to the read is 30, but a failure yields 0.
        /// </summary>
        public static int GetVipPanelRetentPeriodType()
        {
            try
            {
                return (int)Helper.CurrentUser.GetValue(Properties.Settings.Default.regrootkey, Item_VipPanelRetentPeriodType,30) ;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static void SetVipPanelRetentPeriodType(int value)
        {
            Helper.CurrentUser.SetValue(Properties.Settings.Default.regrootkey, Item_VipPanelRetentPeriodType, value);
        }


        /// <summary>
        /// Follows the same pattern as GetVipPanelRetentPeriodType: 30 is the fallback passed to
        /// the read, and a failed cast or read returns 0.
        /// </summary>
        public static int GetNetWorkRetentPeriod()
        {
            try
            {
                return (int)Helper.CurrentUser.GetValue(Properties.Settings.Default.regrootkey, Item_NetworkRetentPeriod, 30);
            }
            catch (Exception)
            {
                return 0;
            }
        }
        public static void SetNetWorkRetentPeriod(int value)
        {
            Helper.CurrentUser.SetValue(Properties.Settings.Default.regrootkey, Item_NetworkRetentPeriod, value);
        }

        /// <summary>
        /// Converts the stored value to Int16 and then to bool, so any non-zero number means true.
        /// The fallback argument 1 converts to true, and exceptions are rethrown to the caller
        /// unchanged.
        /// </summary>
        public static bool GetFirstRunStatus()
        {
            try
            {
                return Convert.ToBoolean(Convert.ToInt16(Helper.CurrentUser.GetValue(Properties.Settings.Default.regrootkey, Item_FirstRun, 1)));
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes true as 1 and false as 0 (Int16), matching the conversion in GetFirstRunStatus;
        /// exceptions pass to the caller.
        /// </summary>
        public static void SetFirstRunStatus(bool value)
        {
             try
            {
                Helper.CurrentUser.SetValue(Properties.Settings.Default.regrootkey , Item_FirstRun, Convert.ToInt16(value));
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// An absolute key path, not under the settings root key; both add-in methods use it with
        /// the LoadBehavior value name.
        /// </summary>
        private const string Key_OlAddin = @"SOFTWARE\Microsoft\Office\Outlook\Addins\ElteLor.Connect";

        private const string Item_OlAddin = "LoadBehavior";
        /// <summary>
        /// Writes 3 when enabled and 2 when disabled. It returns true whenever SetValue does not
        /// throw, ignoring what SetValue returns, and any exception is rethrown.
        /// </summary>
        internal static bool SetAddinStatus(bool enabled)
        {
            try
            {
                int status = enabled ? 3 : 2;

                Helper.CurrentUser.SetValue(Key_OlAddin, Item_OlAddin, status);

                return true;
            }
            catch
            {
                throw;
            }
        }

        //return true when connected and return false when disconnected
        public static bool GetAddinStatus()
        {
            try
            {
                // Compares the value's text with "3", so only 3 counts as connected; 2, 0 or any
                // other number gives false. The fallback passed for the read is also 3.
                string status = Helper.CurrentUser.GetValue(Key_OlAddin, Item_OlAddin, 3).ToString();

                return (status=="3");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Builds the culture from the stored language name. A name the runtime does not recognize
        /// makes the CultureInfo constructor throw, and nothing here catches it.
        /// </summary>
        public static CultureInfo GetCulture()
        {
            return new CultureInfo(GetCurrentCultureLanguage());
        }

        public static string GetCurrentCultureLanguage()
        {
            // The configuration's "currentcultureinfo" setting is tried first, and "en-us" is used
            // when that setting is null or empty. The chosen name becomes the fallback for the
            // registry read.
            string defaultValue = Helper.ConfigHelper.GetApplicationSetting("currentcultureinfo");

            if (string.IsNullOrEmpty(defaultValue))
            {
                defaultValue = "en-us";
            }

            return Helper.CurrentUser.GetValue(Properties.Settings.Default.regrootkey, Item_Language, defaultValue).ToString();
        }

        public static bool SetCurrentCultureLanguage(string value)
        {
            // A null or empty name is refused without writing anything; otherwise the result is
            // whatever SetValue returns.
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }

            return Helper.CurrentUser.SetValue(Properties.Settings.Default.regrootkey, Item_Language, value);
        }

        #region EmailMap

        /// <summary>
        /// Returns the thread's list as stored, in the form "entry:store;entry:store", or the ""
        /// fallback passed to the read.
        /// </summary>
        internal static string GetProcessedEmails(string threadID)
        {
            return Helper.CurrentUser.GetValue(Properties.Settings.Default.regrootkey + Item_ProcessedEmails, threadID, "").ToString();
        }

        internal static void SetProcessedEmails(string threadID,string mailEntryID, string mailStoreID)
        {
            // An empty thread ID would name no usable value, so nothing is written.
            if (string.IsNullOrEmpty(threadID))
            {
                return;
            }

            string value = Helper.CurrentUser.GetValue(Properties.Settings.Default.regrootkey + Item_ProcessedEmails, threadID, "").ToString();

            // The duplicate check is a substring test on the entry ID alone, so an entry already
            // listed with any store ID is not added again. A null mailEntryID makes Contains throw
            // ArgumentNullException, and this method does not catch it. Example: "A:S1" plus B and
            // S2 becomes "A:S1;B:S2".
            if (!value.Contains(mailEntryID))
            {
                // The first pair is written without a leading semicolon, so the list never starts
                // with an empty item.
                if (string.IsNullOrEmpty(value))
                {
                    value = mailEntryID + ":" + mailStoreID;
                }
                else
                {
                    value = value + ";" + mailEntryID + ":" + mailStoreID;
                }

                Helper.CurrentUser.SetValue(Properties.Settings.Default.regrootkey + Item_ProcessedEmails, threadID, value);
            }
        }

        /// <summary>
        /// Values in the Folders subkey are named by the personal entry ID and hold a folder entry
        /// ID. SetProcessedEmailsFolderEntryID overwrites any earlier value for the same name.
        /// </summary>
        internal static string GetProcessedEmailsFolderEntryID(string personalEntryID)
        {
            return Helper.CurrentUser.GetValue(Properties.Settings.Default.regrootkey + Item_Folders, personalEntryID,"").ToString();
        }

        internal static void SetProcessedEmailsFolderEntryID(string personalEntryID, string folderEntryID)
        {
            Helper.CurrentUser.SetValue(Properties.Settings.Default.regrootkey + Item_Folders, personalEntryID, folderEntryID);
        }

        /// <summary>
        /// Deletes the thread's key from the ThreadMap section of UnAnalyMail.ini in the
        /// application folder. Empty thread IDs and every exception are ignored without any report.
        /// </summary>
        public static void RemoveNewUnAnalyMail(string threadID)
        {
            try
            {
                if (string.IsNullOrEmpty(threadID))
                {
                    return;
                }

                string applicationPath = ConfigHelper.GetApplicationPath();
                string filename = Path.Combine(applicationPath, "UnAnalyMail.ini");
                WinIniFileHelper ini = new WinIniFileHelper(filename, "ThreadMap");
          
                ini.DeleteKey("ThreadMap", threadID);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads the same INI key that RemoveNewUnAnalyMail deletes. It returns "" for an empty
        /// thread ID, a missing key or any failure.
        /// </summary>
        public static string GetNewUnAnalyMail(string threadID)
        {
            try
            {
                if (string.IsNullOrEmpty(threadID))
                {
                    return "";
                }

                string applicationPath = ConfigHelper.GetApplicationPath();
                string filename = Path.Combine(applicationPath, "UnAnalyMail.ini");
                WinIniFileHelper ini = new WinIniFileHelper(filename, "ThreadMap");

                return ini.ReadString("ThreadMap", threadID, "").ToString();
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Keeps one "entry:store" pair per thread in UnAnalyMail.ini, and the new pair overwrites
        /// whatever was stored. Only an empty mailEntryID is skipped; failures go to Errors.Show.
        /// </summary>
        public static void AddNewUnAnalyMail(string threadID, string mailEntryID, string mailStoreID)
        {
            try
            {
                if (string.IsNullOrEmpty(mailEntryID))
                {
                    return;
                }

                string applicationPath = ConfigHelper.GetApplicationPath();
                string filename = Path.Combine(applicationPath,"UnAnalyMail.ini");
                WinIniFileHelper ini = new WinIniFileHelper(filename, "ThreadMap");
                string value = ini.ReadString("ThreadMap", threadID, "").ToString();

                value = mailEntryID + ":" + mailStoreID;

                ini.WriteString("ThreadMap", threadID, value);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        /// <summary>
        /// thread and mail map
        /// </summary>
        public static string GetMailAndThreadMap(string threadID)
        {
            // Reads ThreadMap.ini in the working folder, so each call resolves GetWorkingFolder,
            // which may save and create the default folder on first use. It returns "" for empty
            // thread IDs or failures.
            try
            {
                if (string.IsNullOrEmpty(threadID))
                {
                    return "";
                } 
                // If GetWorkingFolder returns "", Path.Combine yields the bare file name, which
                // resolves against the current directory.
                string workingPath = RegisterUtils.GetWorkingFolder(false); 
                string filename = Path.Combine(workingPath, "ThreadMap.ini");
                WinIniFileHelper ini = new WinIniFileHelper(filename, "ThreadMap");

                return ini.ReadString("ThreadMap", threadID, "").ToString();
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// thread and mail map
        /// </summary>
        internal static void SetMailAndThreadMap(string threadID, string mailEntryID, string mailStoreID)
        {
            // Appends to the thread's list in the working-folder ThreadMap.ini, using the same
            // rules as SetProcessedEmails. A substring match on the entry ID skips the write, and
            // the first pair gets no leading semicolon.
            try
            {
                if (string.IsNullOrEmpty(threadID))
                {
                    return;
                }
                string workingPath = RegisterUtils.GetWorkingFolder(false);
                string filename = Path.Combine(workingPath, "ThreadMap.ini");
                WinIniFileHelper ini = new WinIniFileHelper(filename, "ThreadMap");

                string value = ini.ReadString("ThreadMap", threadID, "").ToString();

                if (!value.Contains(mailEntryID))
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        value = mailEntryID + ":" + mailStoreID;
                    }
                    else
                    {
                        value = value + ";" + mailEntryID + ":" + mailStoreID;
                    }
                    ini.WriteString("ThreadMap", threadID, value);
                }
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }
        /// <summary>
        /// thread and mail map
        /// </summary>
        internal static void ReplaceMailAndThreadMap(string threadID, string sourceEntryID, string replaceEntryID)
        {
            try
            {
                if (string.IsNullOrEmpty(threadID))
                {
                    return;
                }

                string workingPath = RegisterUtils.GetWorkingFolder(false);
                string filename = Path.Combine(workingPath, "ThreadMap.ini");
                WinIniFileHelper ini = new WinIniFileHelper(filename, "ThreadMap");

                string value = ini.ReadString("ThreadMap", threadID, "").ToString();

                // String.Replace swaps every occurrence of sourceEntryID anywhere in the list and
                // leaves store IDs untouched. Example: "A:S1;B:S2" with A replaced by C becomes
                // "C:S1;B:S2". When the source ID is absent, nothing is written.
                if (value.Contains(sourceEntryID))
                {
                    value = value.Replace(sourceEntryID, replaceEntryID);

                    ini.WriteString("ThreadMap", threadID, value);
                }
            }
            catch(Exception ex)
            {
                Errors.Show(ex);
            }
        }
        /// <summary>
        /// the new email without  thread ID
        /// </summary>
        public static void AddNewMail(string mailEntryID, string mailStoreID)
        {
            // Pending new mails are listed under the NewMailsEntryID key of ThreadMap.ini in the
            // application folder. That is a different file from the working-folder ThreadMap.ini
            // used by the thread-map methods. This method has no try/catch, so INI failures reach
            // the caller.
            if (string.IsNullOrEmpty(mailEntryID))
            {
                return;
            }

            string applicationPath = ConfigHelper.GetApplicationPath();
            string filename = Path.Combine(applicationPath, "ThreadMap.ini");
            WinIniFileHelper ini = new WinIniFileHelper(filename, "ThreadMap");
            string value = ini.ReadString("ThreadMap", Item_NewMail, "").ToString();

            // The list uses the same "entry:store;entry:store" format, and a substring match on
            // the entry ID skips an already listed mail.
            if (!value.Contains(mailEntryID))
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = mailEntryID + ":" + mailStoreID;
                }
                else
                {
                    value = value + ";" + mailEntryID + ":" + mailStoreID;
                }

                ini.WriteString("ThreadMap", Item_NewMail, value);
            }
        }

        /// <summary>
        /// the new email without  thread ID
        /// </summary>
        internal static void RemoveNewMail(string mailEntryID, string mailStoreID)
        {
            // Like AddNewMail, this has no try/catch, so INI failures reach the caller.
            if (string.IsNullOrEmpty(mailEntryID))
            {
                return;
            }

            string applicationPath = ConfigHelper.GetApplicationPath();
            string filename = Path.Combine(applicationPath, "ThreadMap.ini");
            WinIniFileHelper ini = new WinIniFileHelper(filename, "ThreadMap");
            string value = ini.ReadString("ThreadMap", Item_NewMail, "").ToString();

            // Removes the exact "entry:store" pair, together with its following semicolon when
            // there is one, so the remaining pairs keep one separator each. Example: "A:S1;B:S2"
            // minus A,S1 becomes "B:S2", and "B:S2" minus B,S2 becomes "". A pair with a different
            // store ID is left in place.
            if (value.Contains(mailEntryID + ":" + mailStoreID))
            {
                if (value.Contains(mailEntryID + ":" + mailStoreID+";"))
                {
                    value = value.Replace(mailEntryID + ":" + mailStoreID+";", "");
                }
                else
                {
                    value=value.Replace(mailEntryID + ":" + mailStoreID, "");
                }

                ini.WriteString("ThreadMap", Item_NewMail, value);
            }
        }
        /// <summary>
        /// the new email without  thread ID
        /// </summary>
        internal static string GetAllNewMail()
        {
            // Returns the whole pending list as stored, with "" as the read's fallback.
            string applicationPath = ConfigHelper.GetApplicationPath();
            string filename = Path.Combine(applicationPath, "ThreadMap.ini");
            WinIniFileHelper ini = new WinIniFileHelper(filename, "ThreadMap");
            string value = ini.ReadString("ThreadMap", Item_NewMail, "").ToString();

            return value;
        }

        /// <summary>
        /// Keeps, per thread, only the newest mail as "entry:store:date". The date is receivedTime
        /// converted to an OLE Automation number, counted in days.
        /// </summary>
        internal static void SetLatestEmailsMap( string threadID, string mailEntryID, string mailStoreID,DateTime receivedTime)
        {
            try
            {
                if (string.IsNullOrEmpty(threadID))
                {
                    return;
                }

                string currentMap = Helper.CurrentUser.GetValue(Properties.Settings.Default.regrootkey + Item_LatestEmails, threadID, "").ToString();

                if (!string.IsNullOrEmpty(currentMap))
                {
                    if (receivedTime.ToOADate() < Convert.ToDouble(currentMap.Split(':')[2]))
                    {
                        return;
                    }
                }
                Helper.CurrentUser.SetValue(Properties.Settings.Default.regrootkey + Item_LatestEmails, threadID,  mailEntryID + ":" + mailStoreID +":"+ receivedTime.ToOADate().ToString());
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        /// <summary>
        /// Returns the thread's "entry:store:date" string as stored, or "" for an empty thread ID
        /// or a failure.
        /// </summary>
        internal static string GetLatestEmailsMap(string threadID)
        {
            try
            {
                if (string.IsNullOrEmpty(threadID))
                {
                    return "";
                }

                return Helper.CurrentUser.GetValue(Properties.Settings.Default.regrootkey + Item_LatestEmails, threadID, "").ToString();
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
                return "";
            }
        }

        /// <summary>
        /// attachment and mail map 
        /// </summary>
        internal static void SetAttachmentAndMailMap(string threadID,string AttachmentMD5,string mailEntryID, string mailStoreID)
        {
            try
            {
                if (string.IsNullOrEmpty(threadID))
                {
                    return;
                }

                // The value name is the thread ID and the MD5 text joined with no separator. One
                // "entry:store" pair is kept per thread and attachment, and later calls overwrite
                // it.
                Helper.CurrentUser.SetValue(Properties.Settings.Default.regrootkey + Item_AttachmentMailMap,threadID+ AttachmentMD5, mailEntryID+":"+mailStoreID);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        /// <summary>
        /// Unlike the setter, this does not refuse an empty thread ID; the lookup name is then the
        /// MD5 text alone.
        /// </summary>
        public static string GetAttachmentAndMailMap(string threadID, string AttachmentMD5)
        {
            try
            {
                return Helper.CurrentUser.GetValue(Properties.Settings.Default.regrootkey + Item_AttachmentMailMap, threadID+AttachmentMD5,"").ToString();
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
                return "";
            }

        }

        #endregion

        #region Options
        /// <summary>
        /// The option flags below are written as Int32 0 or 1 by their setters and read with
        /// Convert.ToBoolean, so any non-zero number is true. Most pass 1 (on) as the read
        /// fallback. A failure shows the error and returns false.
        /// </summary>
        public static bool IsAutoAnalyzeMails()
        {
            try
            {
                return Convert.ToBoolean(Helper.CurrentUser.GetValue(Properties.Settings.Default.regrootkey, Item_AutoReceiveEmail, 1));
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
                return false;
            }
        }

        /// <summary>
        /// Convert.ToInt32 turns true into 1 and false into 0, the form the matching getter reads
        /// back.
        /// </summary>
        public static void SetAutoAnalyzeMails(bool value)
        {
            try
            {
                Helper.CurrentUser.SetValue(Properties.Settings.Default.regrootkey, Item_AutoReceiveEmail, Convert.ToInt32(value));
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        public static bool IsIncludeAttachment()
        {
            try
            {
                return Convert.ToBoolean(Helper.CurrentUser.GetValue(Properties.Settings.Default.regrootkey, Item_ContainAttachments, 1));
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
                return false;
            }
        }

        public static void SetIncludeAttachment(bool value)
        {
            try
            {
                Helper.CurrentUser.SetValue(Properties.Settings.Default.regrootkey, Item_ContainAttachments, Convert.ToInt32(value));
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }
        public static bool IsEmailStatus()
        {
            try
            {
                return Convert.ToBoolean(Helper.CurrentUser.GetValue(Properties.Settings.Default.regrootkey, Item_SetEmailStatus, 1));
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
                return false;
            }
        }

        public static void SetEmailStatus(bool value)
        {
            try
            {
                Helper.CurrentUser.SetValue(Properties.Settings.Default.regrootkey, Item_SetEmailStatus, Convert.ToInt32(value));
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }
        public static bool IsQuickReplyEnabled()
        {
            try
            {
                return Convert.ToBoolean(Helper.CurrentUser.GetValue(Properties.Settings.Default.regrootkey, Item_QuickReplyEnabled, 1));
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
                return false;
            }
        }

        public static void SetQuickReplyEnabled(bool value)
        {
            try
            {
                Helper.CurrentUser.SetValue(Properties.Settings.Default.regrootkey, Item_QuickReplyEnabled, Convert.ToInt32(value));
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        public static bool ViewQueuePanel()
        {
            try
            {
                return Convert.ToBoolean(Helper.CurrentUser.GetValue(Properties.Settings.Default.regrootkey, Item_DisplyQueuePanel, 1));
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
                return false;
            }
        }

        public static void SetViewQueuePanel(bool value)
        {
            try
            {
                Helper.CurrentUser.SetValue(Properties.Settings.Default.regrootkey, Item_DisplyQueuePanel, Convert.ToInt32(value));
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        /// <summary>
        /// This flag passes 0 (off) as its fallback, unlike most options here, and the getter and
        /// setter share the same value name.
        /// </summary>
        public static bool IsShowCompletePromptEnabled()
        {
            try
            {
                return Convert.ToBoolean(Helper.CurrentUser.GetValue(Properties.Settings.Default.regrootkey, Item_ShowSentCompletePromptEnabled, 0));
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
                return false;
            }
        }

        public static void SetShowCompletePromptEnabled(bool value)
        {
            try
            {
                Helper.CurrentUser.SetValue(Properties.Settings.Default.regrootkey, Item_ShowSentCompletePromptEnabled, Convert.ToInt32(value));
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        public static bool IsCreateThreadSingleEmail()
        {
            try
            {
                return Convert.ToBoolean(Helper.CurrentUser.GetValue(Properties.Settings.Default.regrootkey, Item_DisplayThreadByComposedSingleEmail, 1));
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
                return false;
            }
        }

        public static void SetCreateThreadSingleEmail(bool value)
        {
            try
            {
                Helper.CurrentUser.SetValue(Properties.Settings.Default.regrootkey, Item_DisplayThreadByComposedSingleEmail, Convert.ToInt32(value));
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        public static bool IsRemoveRelatedEmails()
        {
            try
            {
                // This flag also passes 0 (off) as its fallback.
                return Convert.ToBoolean(Helper.CurrentUser.GetValue(Properties.Settings.Default.regrootkey, Item_RemoveRelatedEmail, 0));
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
                return false;
            }
        }

        public static void SetRemoveRelatedEmails(bool value)
        {
            try
            {
                Helper.CurrentUser.SetValue(Properties.Settings.Default.regrootkey, Item_RemoveRelatedEmail, Convert.ToInt32(value));
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        public static int GetAEMSortWay()
        {
            try
            {
                // Convert.ToInt32 accepts a stored integer or numeric string. The fallback is 1,
                // and any failure returns 0.
                return Convert.ToInt32(Helper.CurrentUser.GetValue(Properties.Settings.Default.regrootkey, Item_AEMSortWay, 1));
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
                return 0;
            }
        }

        public static void SetAEMSortWay(int value)
        {
            try
            {
                Helper.CurrentUser.SetValue(Properties.Settings.Default.regrootkey, Item_AEMSortWay, Convert.ToInt32(value));
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        /// <summary>
        /// With onlyFromRegister true, returns the stored path as is, possibly "", and never
        /// creates a directory. With false, an empty stored path is replaced by a default that is
        /// saved for later calls, and the directory is created if it is missing.
        /// </summary>
        public static string GetWorkingFolder(bool onlyFromRegister)
        {
            try
            {
                string path = Helper.CurrentUser.GetValue(Properties.Settings.Default.regrootkey, Item_WorkingDirectory, "").ToString();
                if (!onlyFromRegister)
                {
                    if (string.IsNullOrEmpty(path))
                    {
                        // The default path ends with a backslash. Callers append file and
                        // subfolder names directly, for example "...\GarneVo\" +
                        // "ELM3.2.db3".
                        path = ConfigHelper.GetApplicationDataFolder() + @"\" + elmTemp + @"\";

                        Helper.CurrentUser.SetValue(Properties.Settings.Default.regrootkey, Item_WorkingDirectory, path);
                    }
                    try
                    {

                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                    }
                    catch (UnauthorizedAccessException )
                    {
                        // The message005 text has its "{0}" replaced with the path in square
                        // brackets. The method then returns "" instead of a folder it cannot
                        // create.
                        MessageBoxEx.Show(ResourceUtils.GetMessage("message005").Replace("{0}","[" + path + "]"), ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return "";
                    }
                }
                return path;
            }
            catch (Exception ex)
            {
                // Any other failure, such as a registry error or an invalid path, is reported and
                // turned into "".
                Errors.Show(ex);
                return "";
            }
        }

        /// <summary>
        /// Stores the value unchanged. The path getters concatenate names directly, so the value
        /// needs a trailing backslash: "D:\Work" would give "D:\WorkELM3.2.db3".
        /// </summary>
        public static void SetWorkingFolder(string value)
        {
            try
            {
                Helper.CurrentUser.SetValue(Properties.Settings.Default.regrootkey, Item_WorkingDirectory, value);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        /// <summary>
        /// Appends the database file name to the working folder. When the folder lookup returns "",
        /// the result is the bare file name.
        /// </summary>
        public static string GetWorkingDBPath()
        {
            try
            {
                string dbPath = GetWorkingFolder(false);

                string path = dbPath + elmDBName;

                return path;
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
                return "";
            }
        }
        /// <summary>
        /// Builds the content database path the same way as GetWorkingDBPath.
        /// </summary>
        public static string GetWorkingContentDBPath()
        {
            try
            {
                string dbPath = GetWorkingFolder(false);

                string path = dbPath + elmContentDBName;

                return path;
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
                return "";
            }
        }
        /// <summary>
        /// Returns the Images path without a trailing backslash and without creating it, unlike the
        /// subfolder getters below.
        /// </summary>
        public static string GetImagesPath()
        {
            try
            {
                string dbPath = GetWorkingFolder(false);

                string path = dbPath + ImageDirectoryName;

                return path;
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
                return "";
            }
        }
        /// <summary>
        /// Appends Html\EngineLarge\ to the working folder and creates it, along with the Html
        /// parent, if missing. A permission error shows the same warning as GetWorkingFolder and
        /// returns "". If the working folder came back as "", the path is relative.
        /// </summary>
        public static string GetLargeWorkingFolder()
        {
            try
            {
                string parentPath = GetWorkingFolder(false);

                string path = parentPath + elmLargeTemp + @"\";

                try
                {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                }
                catch (UnauthorizedAccessException )
                {
                    MessageBoxEx.Show(ResourceUtils.GetMessage("message005").Replace("{0}","[" + path + "]"), ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return "";
                }
                return path;
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
                return "";
            }
        }

        /// <summary>
        /// Same steps as GetLargeWorkingFolder, for Html\UILarge\.
        /// </summary>
        public static string GetUILargeWorkingFolder()
        {
            try
            {
                string parentPath = GetWorkingFolder(false);

                string path = parentPath + elmUILargeTemp + @"\";

                try
                {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                }
                catch (UnauthorizedAccessException )
                {
                    MessageBoxEx.Show(ResourceUtils.GetMessage("message005").Replace("{0}","[" + path + "]"), ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return "";
                }

                return path;
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
                return "";
            }
        }

        /// <summary>
        /// Same steps as GetLargeWorkingFolder, for Html\EngineMedium\.
        /// </summary>
        public static string GetMediumWorkingFolder()
        {
            try
            {
                string parentPath = GetWorkingFolder(false);
                string path = parentPath + elmMediumTemp + @"\";

                try
                {

                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                }
                catch (UnauthorizedAccessException )
                {
                    MessageBoxEx.Show(ResourceUtils.GetMessage("message005").Replace("{0}","[" + path + "]"), ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return "";
                }
                return path;
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
                return "";
            }
        }

        /// <summary>
        /// Same steps as GetLargeWorkingFolder, for Html\UIMedium\.
        /// </summary>
        public static string GetUIMediumWorkingFolder()
        {
            try
            {
                string parentPath = GetWorkingFolder(false);
                string path = parentPath + elmUIMediumTemp + @"\";

                try
                {

                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                }
                catch (UnauthorizedAccessException )
                {
                    MessageBoxEx.Show(ResourceUtils.GetMessage("message005").Replace("{0}","[" + path + "]"), ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return "";
                }

                return path;
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
                return "";
            }
        }

        /// <summary>
        /// Same steps as GetLargeWorkingFolder, for Html\EngineSmall\.
        /// </summary>
        public static string GetSmailWorkingFolder()
        {
            try
            {
                string parentPath = GetWorkingFolder(false);
                string path = parentPath + elmSmallTemp + @"\";
                try
                {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                }
                catch (UnauthorizedAccessException )
                {
                    MessageBoxEx.Show(ResourceUtils.GetMessage("message005").Replace("{0}","[" + path + "]"), ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return "";
                }

                return path;
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
                return "";
            }
        }

        /// <summary>
        /// Same steps as GetLargeWorkingFolder, for Html\UISmall\.
        /// </summary>
        public static string GetUISmailWorkingFolder()
        {
            try
            {
                string parentPath = GetWorkingFolder(false);
                string path = parentPath + elmUISmallTemp + @"\";
                try
                {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                }
                catch (UnauthorizedAccessException )
                {
                    MessageBoxEx.Show(ResourceUtils.GetMessage("message005").Replace("{0}","[" + path + "]"), ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return "";
                }

                return path;
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
                return "";
            }
        }

        /// <summary>
        /// Same steps as GetLargeWorkingFolder, for Html\UIOriginal\.
        /// </summary>
        public static string GetUIOriginalWorkingFolder()
        {
            try
            {
                string parentPath = GetWorkingFolder(false);
                string path = parentPath + elmUIOriginal + @"\";
                try
                {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                }
                catch (UnauthorizedAccessException )
                {
                    MessageBoxEx.Show(ResourceUtils.GetMessage("message005").Replace("{0}","[" + path + "]"), ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return "";
                }
                return path;
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
                return "";
            }
        }

        /// <summary>
        /// Creates the Attachments subfolder directly under the working folder, not under Html.
        /// </summary>
        public static string GetAttachmentWorkingFolder()
        {
            try
            {
                string parentPath = GetWorkingFolder(false);
                string path = parentPath + Item_AttachmentWorkingDirectory + @"\";

                try
                {

                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                }
                catch (UnauthorizedAccessException )
                {
                    MessageBoxEx.Show(ResourceUtils.GetMessage("message005").Replace("{0}","[" + path + "]"), ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return "";
                }

                return path;
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
                return "";
            }
        }

        /// <summary>
        /// Creates the Message subfolder directly under the working folder, using the same warning
        /// and "" return on a permission error.
        /// </summary>
        public static string GetMessageWorkingFolder()
        {
            try
            {
                string parentPath = GetWorkingFolder(false);
                string path = parentPath + elmMessageTemp + @"\";

                try
                {

                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                }
                catch (UnauthorizedAccessException )
                {
                    MessageBoxEx.Show(ResourceUtils.GetMessage("message005").Replace("{0}","[" + path + "]"), ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return "";
                }

                return path;
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
                return "";
            }
        }


        /// <summary>
        /// The built-in help address is only the fallback passed to the read. This method has no
        /// try/catch, so registry failures reach the caller.
        /// </summary>
        public static string GetVIPQueueHelp()
        {
            return Helper.CurrentUser.GetValue(Properties.Settings.Default.regrootkey, Item_HelpVIPQueue, "http://www.help.example/support/elmp_how_to/08_ELM_VIP_Queues.htm").ToString();
        }
        #endregion

        #region View and analysis settings
        // The conversation panel's view (009) and the analysis service's limits (018). Heights of 0
        // mean "not saved yet"; the callers then choose a height themselves.

        private static int GetInt(string name, int defaultValue)
        {
            // Convert.ToInt32 accepts a stored integer or numeric string. Any failure is shown and
            // the given default returned, whereas the getters above return 0 on failure.
            try
            {
                return Convert.ToInt32(Helper.CurrentUser.GetValue(Properties.Settings.Default.regrootkey, name, defaultValue));
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
                return defaultValue;
            }
        }

        private static void SetInt(string name, int value)
        {
            // Writes the number as given. The bool setters below pass it through Convert.ToInt32
            // first, so they store 0 or 1.
            try
            {
                Helper.CurrentUser.SetValue(Properties.Settings.Default.regrootkey, name, value);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        public static int GetViewXPanelMode() { return GetInt(Item_ViewXPanelMode, 0); }
        public static void SetViewXPanelMode(int value) { SetInt(Item_ViewXPanelMode, value); }
        public static int GetViewConversationWay() { return GetInt(Item_ViewConversationWay, 0); }
        public static void SetViewConversationWay(int value) { SetInt(Item_ViewConversationWay, value); }
        /// <summary>
        /// The bool getters here treat any non-zero stored number as true. Participants, related
        /// emails, attachments and the expanded state fall back to 1, and the container model falls
        /// back to 0.
        /// </summary>
        public static bool GetViewContainerModel() { return GetInt(Item_ViewContainerModel, 0) != 0; }
        public static void SetViewContainerModel(bool value) { SetInt(Item_ViewContainerModel, Convert.ToInt32(value)); }
        public static bool GetViewParticipants() { return GetInt(Item_ViewParticipants, 1) != 0; }
        public static bool GetViewRelatedEmails() { return GetInt(Item_ViewRelatedEmails, 1) != 0; }
        public static bool GetViewAttachments() { return GetInt(Item_ViewAttachments, 1) != 0; }
        public static int GetViewParticipantPanelHeight() { return GetInt(Item_ViewParticipantPanelHeight, 0); }
        public static int GetViewRelatedEmailsPanelHeight() { return GetInt(Item_ViewRelatedEmailsPanelHeight, 0); }
        public static int GetViewAttachmentsPanelHeight() { return GetInt(Item_ViewAttachmentsPanelHeight, 0); }
        public static void SetViewParticipants(bool value) { SetInt(Item_ViewParticipants, Convert.ToInt32(value)); }
        public static void SetViewRelatedEmails(bool value) { SetInt(Item_ViewRelatedEmails, Convert.ToInt32(value)); }
        public static void SetViewAttachments(bool value) { SetInt(Item_ViewAttachments, Convert.ToInt32(value)); }
        public static void SetViewParticipantPanelHeight(int value) { SetInt(Item_ViewParticipantPanelHeight, value); }
        public static void SetViewRelatedEmailsPanelHeight(int value) { SetInt(Item_ViewRelatedEmailsPanelHeight, value); }
        public static void SetViewAttachmentsPanelHeight(int value) { SetInt(Item_ViewAttachmentsPanelHeight, value); }
        /// <summary>
        /// Uses the same 0 fallback as the other panel heights.
        /// </summary>
        public static int GetViewPockPocketSizePanelHeight() { return GetInt(Item_ViewPocketSizePanelHeight, 0); }
        public static void SetViewPockPocketSizePanelHeight(int value) { SetInt(Item_ViewPocketSizePanelHeight, value); }
        public static bool GetXPanelExpanded() { return GetInt(Item_XPanelExpanded, 1) != 0; }
        public static void SetXPanelExpanded(bool value) { SetInt(Item_XPanelExpanded, Convert.ToInt32(value)); }
        public static void SetElmAnalyzingStop(bool value) { SetInt(Item_ElmAnalyzingStop, Convert.ToInt32(value)); }
        /// <summary>
        /// The read limits fall back to 100 for the inbox and 50 for the sent box.
        /// </summary>
        public static int GetAnalyzeInBoxMaxEmails() { return GetInt(Item_AnalyzeInBoxMaxEmails, 100); }
        public static void SetAnalyzeInBoxMaxEmails(int value) { SetInt(Item_AnalyzeInBoxMaxEmails, value); }
        public static int GetAnalyzeSendBoxMaxEmails() { return GetInt(Item_AnalyzeSendBoxMaxEmails, 50); }
        public static void SetAnalyzeSendBoxMaxEmails(int value) { SetInt(Item_AnalyzeSendBoxMaxEmails, value); }

        public static float GetCpuWarningBenchmark()
        {
            try
            {
                // Stored as invariant-culture text, so the decimal separator is always '.'
                // whatever the user's locale. Example: 85.5 is saved as "85.5" and parsed back as
                // 85.5. The fallback is the string "90", and a failure returns 90.
                return Convert.ToSingle(Helper.CurrentUser.GetValue(Properties.Settings.Default.regrootkey, Item_CpuWarningBenchmark, "90"), CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
                return 90;
            }
        }

        public static void SetCpuWarningBenchmark(float value)
        {
            try
            {
                // Formats with the invariant culture so that the parse in GetCpuWarningBenchmark
                // reads the same number back.
                Helper.CurrentUser.SetValue(Properties.Settings.Default.regrootkey, Item_CpuWarningBenchmark, value.ToString(CultureInfo.InvariantCulture));
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }
        #endregion
    }
}
