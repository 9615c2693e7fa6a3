/*
 * Analyzes Outlook mails with an external analysis engine and scores each one once it is built.
 * Mails are found by entry ID and store ID through an RDO session and passed to
 * RdoMailSynthesizer.AnalyzeBuild. The scoring runs in the handler for the synthesizer's
 * build-completed event. Mails can come from the current Outlook selection, from folders picked in
 * a wizard, or one at a time by ID when a mail is received, sent or selected. A full run sets the
 * engine's database paths, loads the conversation index dictionary, opens the databases, calls
 * StartParse, analyzes, then saves the contact book and calls EndParse, whether the run ends
 * normally, by cancellation or by error. The ID of the mail being built is recorded through
 * ProjectUtils.SetCrashEmailEntryIDAndStoreID and cleared at the end, and the batch loops skip
 * mails already listed in ProjectUtils.CrashEmailList.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;

using ErrorUtils = GarneVo.Utils.Errors;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Diagnostics;

using Redemption;
using SbmLib;
using Microsoft.Office.Interop.Outlook;

using GarneVo.Business;
using GarneVo.ComLib;
using GarneVo.DataOperator;
using EvveNex.AnalyzeService;


using log4net;
using log4net.Config;

using OutLookApp = Microsoft.Office.Interop.Outlook;
using Microsoft.CSharp;
using Outlook = Microsoft.Office.Interop.Outlook;
using GarneVo.Utils;


namespace GarneVo.AnalyzeMail
{
    public class Analyze
    {

        /// <summary>
        /// One logger shared by all instances, named after the executing assembly.
        /// </summary>
        private static ILog _log = LogManager.GetLogger(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name);

        /// <summary>
        /// Used to resolve mails and folders from an entry ID plus a store ID. The worker
        /// constructor creates its own session and logs on; the other constructor takes the
        /// caller's session.
        /// </summary>
        private RDOSession _rdoSession;
        /// <summary>
        /// Set only by the worker constructor. The other constructor leaves it null, which is why
        /// the build-error handler tests it before reporting.
        /// </summary>
        private BackgroundWorker _backgroundWorker;
        /// <summary>
        /// Its Cancel flag is set to true when a batch run is cancelled or fails.
        /// </summary>
        private DoWorkEventArgs _doWorkArgs;
        /// <summary>
        /// Attached to the engine as its contact book, opened on the working database at the start
        /// of a run and saved at every exit.
        /// </summary>
        private CAddressBookClass _elmEngineContactbook;
        private CSbmApi _elmEngine;
        /// <summary>
        /// Builds each mail and raises the three events wired in both constructors. Build-completed
        /// is what starts the scoring.
        /// </summary>
        private RdoMailSynthesizer _rdoMailSynthesizer;
        private RdoMailPointsStatistics _rdoMailPointsStatistics;
        /// <summary>
        /// Shared timer reused for several timings: folder reading, engine setup, and each scoring
        /// step inside the completed handler.
        /// </summary>
        Stopwatch _stopwatch = new Stopwatch();
        /// <summary>
        /// Per-mail timer. The folder loop starts it just before AnalyzeBuild, and the completed or
        /// error handlers stop it.
        /// </summary>
        Stopwatch _stopwatchAnalyEmail = new Stopwatch();
        Stopwatch _stopwatchAnalyFolder = new Stopwatch();
        Stopwatch _stopwatchScoreingEmail = new Stopwatch();

        /// <summary>
        /// Static, so one flag covers every instance. When true, both batch loops stop before their
        /// next mail, the same way a cancellation does.
        /// </summary>
        public static bool outlookExit = false;

        /// <summary>
        /// Constructor for a BackgroundWorker run. It keeps the worker and its DoWork arguments so
        /// progress and cancellation can flow back, then builds the engine, the contact book and
        /// the synthesizer.
        /// </summary>
        public Analyze(BackgroundWorker sender, DoWorkEventArgs e)
        {
            _backgroundWorker = sender;
            _doWorkArgs = e;

            _rdoSession = new RDOSessionClass();
            _rdoSession.Logon("", "", false, false, null, false);

            try
            {
                //在已经安装clientone的环境上使用
                _elmEngine = new CSbmApiClass();
            }
            catch (Exception ex)
            {
            }

            _elmEngineContactbook = new CAddressBookClass();
            // The contact book must be attached before the synthesizer and the statistics object
            // are built on this engine.
            _elmEngine.contactBook = _elmEngineContactbook;

            _rdoMailSynthesizer = new RdoMailSynthesizer(_elmEngine, _elmEngineContactbook);
            _rdoMailPointsStatistics = new RdoMailPointsStatistics(_elmEngine);
            // Build-completed drives scoring and conversation indexing. Both error events stop the
            // per-mail timer and log.
            _rdoMailSynthesizer.ElmEngineBuildCompleted += new RdoMailSynthesizer.EventElmEngineBuildCompleted(_rdoMailSynthesizer_ElmEngineBuildCompleted);
            _rdoMailSynthesizer.ElmEngineAnalyzingError += new RdoMailSynthesizer.EventElmEngineAnalyzingError(_rdoMailSynthesizer_ElmEngineAnalyzingError);
            _rdoMailSynthesizer.ElmEngineBuildingError += new RdoMailSynthesizer.EventElmEngineBuildingError(_rdoMailSynthesizer_ElmEngineBuildingError);
        }

        /// <summary>
        /// Constructor for callers that already hold a session and an engine. No worker is stored,
        /// so _backgroundWorker and _doWorkArgs stay null.
        /// </summary>
        public Analyze(RDOSession rdoSession, OutLookApp.Application outlookApp, CSbmApi elmEngine, CAddressBookClass elmEngineContactbook)
        {
            _elmEngine = elmEngine;
            _elmEngineContactbook = elmEngineContactbook;
            _rdoSession = rdoSession;

            _elmEngine.contactBook = _elmEngineContactbook;

            _rdoMailSynthesizer = new RdoMailSynthesizer(_elmEngine, _elmEngineContactbook);
            _rdoMailPointsStatistics = new RdoMailPointsStatistics(_elmEngine);
            _rdoMailSynthesizer.ElmEngineBuildCompleted += new RdoMailSynthesizer.EventElmEngineBuildCompleted(_rdoMailSynthesizer_ElmEngineBuildCompleted);
            _rdoMailSynthesizer.ElmEngineAnalyzingError += new RdoMailSynthesizer.EventElmEngineAnalyzingError(_rdoMailSynthesizer_ElmEngineAnalyzingError);
            _rdoMailSynthesizer.ElmEngineBuildingError += new RdoMailSynthesizer.EventElmEngineBuildingError(_rdoMailSynthesizer_ElmEngineBuildingError);
        }
        /// <summary>
        /// Analyzes the mails selected in the active Outlook explorer. It returns silently if the
        /// selection cannot be read, and shows message m014 if nothing is selected. Otherwise it
        /// sets up the engine once and builds each selected mail in turn.
        /// </summary>
        public void AnalyzeSelectedEmails(EnumAnalyzes.ProcessingOption processingOption)
        {
            OutLookApp.Application App=new Microsoft.Office.Interop.Outlook.Application();

             Microsoft.Office.Interop.Outlook.Selection mapiSelection = null;

            try
            {
                 mapiSelection = App.ActiveExplorer().Selection;
            }
            catch 
            {
                return;  
            }
          
            // Reached only when the selection was read, so mapiSelection is not null here.
            if (mapiSelection.Count <= 0)
            {
                AnalyzeBackgroundWorker.DisplayInformation(AnalyzeMailResourceManage.GetMessage("m014"));
                return;
             }

            Outlook.MAPIFolder parentFolder = null;
            MailItem mailItem = null;
            string txt = "";
            // Kept as float so the percentage division below keeps its fraction.
            float readMailNumbers = 0;
            float percentage = 0;
            string txtProgress = AnalyzeMailResourceManage.GetMessage("m003") + " ";
            string strFinished = AnalyzeMailResourceManage.GetMessage("m011");
            // The progress display is shown before the first ReportProgress call.
            ProjectUtils.InvokeMethod.Invoke(AnalyzeBackgroundWorker.ShowProgress, new object[0]);
            try
            {
                ReportProgress(0, txt, string.Empty, EnumAnalyzes.AnalyzeStates.ReadyAnalyze);
                string workingFolder = RegisterUtils.GetWorkingFolder(false);

                string dbPath = RegisterUtils.GetWorkingDBPath();
                string contentDBPath = RegisterUtils.GetWorkingContentDBPath();

                // The main path and the contact path both point at the same working database;
                // content goes to its own file.
                _elmEngine.Options.DbPath3_2 = dbPath;
                _elmEngine.Options.DbPathContent = contentDBPath;
                _elmEngine.Options.DbPathContact = dbPath;

                initConversationIndexDictionary(dbPath);
                _elmEngine.SbmApi_OpenDB();
                _elmEngineContactbook.Open(dbPath);
                _elmEngine.contactBook.Open(dbPath);

                // Starts the parse session. Every exit below (cancel, normal end, exception) saves
                // the contact book and calls EndParse.
                _elmEngine.StartParse(workingFolder);
                foreach (object obj in mapiSelection)
                {
                    // Checked before each item. On cancellation or Outlook exit it cleans up,
                    // marks the worker's result as cancelled and returns without a Finished
                    // report.
                    if (_backgroundWorker.CancellationPending || outlookExit==true)
                    {
                        _elmEngineContactbook.Save();
                        _elmEngine.EndParse();
                        if (_doWorkArgs != null)
                        {
                            _doWorkArgs.Cancel = true;
                        }
                        ProjectUtils.SetCrashEmailEntryIDAndStoreID(string.Empty, string.Empty);

                        return;
                    }

                    // Items in the selection that are not MailItem become null and are skipped.
                    if (obj is MailItem)
                    {
                        mailItem = obj as MailItem;
                    }
                    else
                    {
                        mailItem = null;
                    }


                    if (mailItem != null)
                    {
                        // Only the first mail's folder is taken. Its StoreID is then used to
                        // resolve every later selected mail.
                        if (parentFolder == null)
                        {
                            parentFolder = mailItem.Parent as Outlook.MAPIFolder;
                        }


                        RDOMail rdoMail = null;
                        try
                        {
                            // If the lookup throws, the item is skipped without being counted.
                            rdoMail = _rdoSession.GetMessageFromID(mailItem.EntryID, parentFolder.StoreID, 0x10);
                        }
                        catch 
                        {
                            continue;
                        }

                        // Mails inside deleted or junk folders are skipped and do not advance
                        // readMailNumbers.
                        if (rdoMail != null && RdoMailManager.IsExistDeletedOrJunkFolders(rdoMail.Parent) == false)
                        {
                            readMailNumbers++;
                            // The count covers only mails that got this far. Example: with 3 items
                            // selected, the second counted mail gives 2 / 3 * 100 = 66.67, which
                            // Convert.ToInt16 rounds to 67. If some items are skipped, the bar can
                            // stay below 100 until the finish report.
                            percentage = readMailNumbers / mapiSelection.Count * 100;
                            txt = AnalyzeMailResourceManage.GetMessage("m012") + "\n\n";
                            if (!string.IsNullOrEmpty(rdoMail.Subject))
                                txt += rdoMail.Subject;
                            else txt += "[Empty]";
                          
                            // When true, mails already analyzed are built again rather than kept.
                            bool rebuild = (processingOption == EnumAnalyzes.ProcessingOption.RebuildAllEmails);

                            ReportProgress(System.Convert.ToInt16(percentage), txt, txtProgress + readMailNumbers + "/" + mapiSelection.Count, EnumAnalyzes.AnalyzeStates.BuildingHtml);


                            // Mails listed in CrashEmailList are not built. For the others, the
                            // mail's IDs are recorded before AnalyzeBuild and overwritten by the
                            // next mail, and are cleared only after the loop.
                            if (!ProjectUtils.CrashEmailList.ContainsKey(rdoMail.EntryID))
                            {
                                ProjectUtils.SetCrashEmailEntryIDAndStoreID(rdoMail.EntryID, rdoMail.Store.EntryID);
                                _rdoMailSynthesizer.AnalyzeBuild(rdoMail, rebuild, false);
                            }


                        }
                    }
                }

                // Normal end: clear the recorded mail, save, end parsing, then report Finished
                // with the counted mails over the selection size.
                ProjectUtils.SetCrashEmailEntryIDAndStoreID(string.Empty, string.Empty);
                _elmEngineContactbook.Save();
                _elmEngine.EndParse();
                ReportProgress(100, strFinished, txtProgress + readMailNumbers + "/" + mapiSelection.Count, EnumAnalyzes.AnalyzeStates.Finished);
            }
            catch (Exception ex)
            {
                // Any exception gets the same cleanup and a Finished report first. The error is
                // then shown and the worker's result is marked as cancelled.
                _elmEngineContactbook.Save();
                _elmEngine.EndParse();
                ProjectUtils.SetCrashEmailEntryIDAndStoreID(string.Empty, string.Empty);
                ReportProgress(100, strFinished, txtProgress + readMailNumbers + "/" + mapiSelection.Count, EnumAnalyzes.AnalyzeStates.Finished);
                ErrorUtils.Show(ex);

                if (_doWorkArgs != null)
                {
                    _doWorkArgs.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Runs in two passes. The first resolves each folder ID in the given store and sums the
        /// item counts of the non-empty folders. The second opens the engine and walks every item,
        /// applies the timeframe filter, and builds each mail that passes.
        /// </summary>
        private void AnalyzeSelectedFolders(string folderStoreID, List<string> foldersEntryID, EnumAnalyzes.ProcessingOption processingOption, EnumAnalyzes.AnalyzeTimeframe analyzeTimeframe)
        {
            List<RDOFolder> rdoFolderTempList = new List<RDOFolder>();
            string txtProgress = AnalyzeMailResourceManage.GetMessage("m003") + " ";
            string strAnalyzing = AnalyzeMailResourceManage.GetMessage("m012") + " \n\n";
            string strFinished = AnalyzeMailResourceManage.GetMessage("m011");
            string analyzeEmailsCount = "  " + AnalyzeMailResourceManage.GetMessage("RealAnalyzeCount");
            string notSearChildStrFinished = "  " + AnalyzeMailResourceManage.GetMessage("RealAnalyzeAllCount");
            string txt = "";

            int rdoFolderEmailCounts = 0;
            int realAnalyzeEmailsCount = 0;
            float readMailNumbers = 0;//当前运行的邮件封数
            float percentage = 0;
            ProjectUtils.InvokeMethod.Invoke(AnalyzeBackgroundWorker.ShowProgress, new object[0]);
            try
            {
                txt = strAnalyzing;
                ReportProgress(0, txt, string.Empty, EnumAnalyzes.AnalyzeStates.ReadyAnalyze);
                _log.Debug("start AnalyzeSelectedFolders");
                _log.Debug("Strart read Folders");
                _stopwatchAnalyFolder.Reset();
                _stopwatchAnalyFolder.Start();
                _stopwatch.Reset();
                _stopwatch.Start();

                foreach (var v in foldersEntryID)
                {
                    if (string.IsNullOrEmpty(v)) continue;
                    RDOFolder folder = null;

                    try
                    {
                        // A failed folder lookup is logged; a folder that is null or has no items
                        // is skipped.
                        folder = _rdoSession.GetFolderFromID(v, folderStoreID, 0x10);
                    }
                    catch (Exception ef) { _log.Error(ef); }

                    if (folder == null) continue;

                    if (folder.Items == null || folder.Items.Count == 0)
                    {
                        _log.Info("Not items");
                        continue;
                    }
                    rdoFolderTempList.Add(folder);
                    // The total counts every item, including mails the timeframe filter drops
                    // later, so percentages run over all items.
                    rdoFolderEmailCounts = rdoFolderEmailCounts + folder.Items.Count;
                }

                _stopwatch.Stop();
                _log.Debug("Read the needs of the folder Time-consuming \t" + _stopwatch.ElapsedMilliseconds); 
                _log.Debug("End read Folders");
                // With nothing to analyze it reports Finished and returns before the engine is
                // opened, so no Save or EndParse is needed.
                if (rdoFolderEmailCounts == 0)
                {
                    ReportProgress(100, txt, txtProgress + readMailNumbers + "/" + rdoFolderEmailCounts, EnumAnalyzes.AnalyzeStates.Finished);
                    return;
                }

                _log.Debug("==========================================================================");
                _log.Debug("init ElmEngine");
                _stopwatch.Reset();
                _stopwatch.Start();
                string workingFolder = RegisterUtils.GetWorkingFolder(false);
                string dbPath = RegisterUtils.GetWorkingDBPath();
                string contentDBPath = RegisterUtils.GetWorkingContentDBPath();

                _elmEngine.Options.DbPath3_2 = dbPath;
                _elmEngine.Options.DbPathContent = contentDBPath;
                _elmEngine.Options.DbPathContact = dbPath;
                initConversationIndexDictionary(dbPath);
                _elmEngine.SbmApi_OpenDB();
                _elmEngineContactbook.Open(dbPath);
                _elmEngine.contactBook.Open(dbPath);

                _elmEngine.StartParse(RegisterUtils.GetWorkingFolder(false));
                _stopwatch.Stop();
                _log.Debug("init ElmEngine Time-consuming \t" + _stopwatch.ElapsedMilliseconds); 
                _log.Debug("Completed init ElmEngine");
                _log.Debug("==========================================================================");
                _log.Info("Start Analyze folder");
                foreach (var tempFolder in rdoFolderTempList)
                {
                    // Every item in the folder is taken as an RDOMail.
                    foreach (RDOMail rdoMail in tempFolder.Items)
                    {
                        // Incremented for every item, filtered or not, before the cancellation
                        // check. Example: the 50th item of 200 gives 25 percent.
                        readMailNumbers++;
                        percentage = readMailNumbers / rdoFolderEmailCounts * 100;


                        // The same cancellation cleanup as in AnalyzeSelectedEmails: save,
                        // EndParse, mark cancelled, clear the recorded mail, return.
                        if (_backgroundWorker.CancellationPending || outlookExit==true)
                        {
                            _elmEngineContactbook.Save();
                            _elmEngine.EndParse();

                            if (_doWorkArgs != null)
                            {
                                _doWorkArgs.Cancel = true;
                            }
                            ProjectUtils.SetCrashEmailEntryIDAndStoreID(string.Empty, string.Empty);
                           
                            return;
                        }

                       
                        txt = strAnalyzing;
                        if (!string.IsNullOrEmpty(rdoMail.Subject))
                            txt += rdoMail.Subject;
                        else txt += "[Empty]";

                        try
                        {
                            // Days is the whole-day part of the age. Example: a mail received 30
                            // days and 23 hours ago has Days = 30, which is not greater than 30,
                            // so it is analyzed under Last30Days; at 31 days it is skipped.
                            // AllEmails matches no case and keeps analyzeEmail true.
                            TimeSpan timespan = System.DateTime.Now - rdoMail.ReceivedTime;
                            int days = timespan.Days;
                            bool analyzeEmail = true;
                            switch (analyzeTimeframe)
                            {
                                case EnumAnalyzes.AnalyzeTimeframe.Last30Days:
                                    if (days > 30)
                                        analyzeEmail = false;
                                    else analyzeEmail = true;
                                    break;
                                case EnumAnalyzes.AnalyzeTimeframe.Last60Days:
                                    if (days > 60)
                                        analyzeEmail = false;
                                    else analyzeEmail = true;
                                    break;
                            }
                            if (!analyzeEmail)
                            {
                                // Skipped mails still report progress so the bar keeps moving.
                                ReportProgress(System.Convert.ToInt16(percentage), txt, txtProgress + readMailNumbers + "/" + rdoFolderEmailCounts, EnumAnalyzes.AnalyzeStates.BuildingHtml);
                                continue;
                            }
                        }
                        catch { }


                        ReportProgress(System.Convert.ToInt16(percentage), txt, txtProgress + readMailNumbers + "/" + rdoFolderEmailCounts, EnumAnalyzes.AnalyzeStates.BuildingHtml);
                        bool rebuild = (processingOption == EnumAnalyzes.ProcessingOption.RebuildAllEmails);
                        // Counts every mail that passes the timeframe filter, including mails
                        // later skipped because they are in CrashEmailList.
                        realAnalyzeEmailsCount += 1;


                        if (!ProjectUtils.CrashEmailList.ContainsKey(rdoMail.EntryID))
                        {

                            ProjectUtils.SetCrashEmailEntryIDAndStoreID(rdoMail.EntryID, rdoMail.Store.EntryID);
                           
                            _log.Debug("Strart AnalyzeBuild No" + readMailNumbers);
                            _log.Debug("Subject: " + txt);
                            // Started here and stopped by whichever synthesizer handler fires for
                            // this mail.
                            _stopwatchAnalyEmail.Reset();
                            _stopwatchAnalyEmail.Start();
                            _rdoMailSynthesizer.AnalyzeBuild(rdoMail, rebuild, false);
                           
                        }


                    }
                }

                _stopwatchAnalyFolder.Stop();
                _log.Debug("Analyze complated Folder time-consuming  \t" + _stopwatchAnalyFolder.ElapsedMilliseconds);
                _log.Info("End Analyze folder");
                ProjectUtils.SetCrashEmailEntryIDAndStoreID(string.Empty, string.Empty);
                _elmEngineContactbook.Save();
                _elmEngine.EndParse();

                // The two format arguments swap order by culture. For en-us, {0} is the count and
                // {1} the days; otherwise the order is reversed. Example: 12 mails within 30 days
                // in en-us gives Format(template, "12", "30").
                if (analyzeTimeframe == EnumAnalyzes.AnalyzeTimeframe.Last30Days)
                {
                    if (RegisterUtils.GetCurrentCultureLanguage().Equals("en-us"))
                        analyzeEmailsCount = string.Format(analyzeEmailsCount, realAnalyzeEmailsCount + "", "30");
                    else analyzeEmailsCount = string.Format(analyzeEmailsCount, "30", realAnalyzeEmailsCount + "");
                }
                else if (analyzeTimeframe == EnumAnalyzes.AnalyzeTimeframe.Last60Days)
                {
                    if (RegisterUtils.GetCurrentCultureLanguage().Equals("en-us"))
                        analyzeEmailsCount = string.Format(analyzeEmailsCount, realAnalyzeEmailsCount + "", "60");
                    else analyzeEmailsCount = string.Format(analyzeEmailsCount, "60", realAnalyzeEmailsCount + "");
                }
                else if (analyzeTimeframe == EnumAnalyzes.AnalyzeTimeframe.AllEmails)
                {
                    // AllEmails uses a different template that takes only the count.
                    analyzeEmailsCount = string.Format(notSearChildStrFinished, realAnalyzeEmailsCount + "");
                }


                // For AllEmails the progress text shows analyzed/analyzed; otherwise it shows
                // analyzed over all items read.
                if (analyzeTimeframe == EnumAnalyzes.AnalyzeTimeframe.AllEmails)
                {
                    ReportProgress(100, strFinished + analyzeEmailsCount, txtProgress + realAnalyzeEmailsCount + "/" + realAnalyzeEmailsCount, EnumAnalyzes.AnalyzeStates.Finished);
                }
                else
                {
                    ReportProgress(100, strFinished + analyzeEmailsCount, txtProgress + realAnalyzeEmailsCount + "/" + rdoFolderEmailCounts, EnumAnalyzes.AnalyzeStates.Finished);
            }
                
            }
            catch (Exception ex)
            {
                // On error it logs, cleans up the engine, reports Finished with the full item
                // count, marks the result as cancelled and clears the recorded mail.
                _log.Error(ex);
                _elmEngineContactbook.Save();
                _elmEngine.EndParse();
                ReportProgress(100, string.Empty, txtProgress + rdoFolderEmailCounts + "/" + rdoFolderEmailCounts + "()", EnumAnalyzes.AnalyzeStates.Finished);
                if (_doWorkArgs != null)
                {
                    _doWorkArgs.Cancel = true;
                }
                ProjectUtils.SetCrashEmailEntryIDAndStoreID(string.Empty, string.Empty);
             
            }
            _stopwatchAnalyFolder.Stop();
            
        }

        /// <summary>
        /// Shows the analyze wizard, then runs either the folder analysis or the selection
        /// analysis, depending on what was chosen. Cancelling the wizard clears
        /// AnalyzeBackgroundWorker.IsRefresh and does nothing else. A SelectType other than Folders
        /// or Selection runs nothing.
        /// </summary>
        public void AnalyzeFolders()
        {
            try
            {

                StructAnalyzes.AnalyzeMailOptions EntryIDS = new StructAnalyzes.AnalyzeMailOptions();

                // The options are passed inside an object array so the wizard can hand its choices
                // back through that slot.
                object[] obArguments = new object[] { EntryIDS };

                if ((DialogResult)ProjectUtils.InvokeMethod.Invoke(AnalyzeBackgroundWorker.ShowAnalyzeWizard, obArguments) == DialogResult.Cancel)
                {
                    AnalyzeBackgroundWorker.IsRefresh = false;
                    return;
                }

                // Reached only when the wizard was not cancelled.
                RegisterUtils.SetFirstRunStatus(false);

                // The wizard's choices are read back from the array slot that was passed to it.
                EntryIDS = (StructAnalyzes.AnalyzeMailOptions)obArguments[0];
                

                if (EntryIDS.SelectType == EnumAnalyzes.SelectType.Folders)
                {
                    AnalyzeSelectedFolders(EntryIDS.FolderStoreID, EntryIDS.FoldersEntryID, EntryIDS.ProcessingOption, EntryIDS.AnalyzeTimeframe);
                }
                else if (EntryIDS.SelectType == EnumAnalyzes.SelectType.Selection)
                {
                    AnalyzeSelectedEmails(EntryIDS.ProcessingOption);
                }
                // Forces a collection after the run.
                System.GC.Collect();

            }
            catch (Exception ex)
            {
                ErrorUtils.Show(ex);
            }
           
        }


        /// <summary>
        /// Builds one received mail when the automatic-analysis setting is on. It always rebuilds.
        /// It returns quietly if the mail cannot be found.
        /// </summary>
        public void AutoReceivedEmail(string entryID, string storeID)
        {
            try
            {
                if (RegisterUtils.IsAutoAnalyzeMails())
                {

                    RDOMail rdoMail = null;
                    try
                    {
                        // A failed or null lookup returns at once. The finally block still runs
                        // then, and also when the setting is off, so Save and EndParse are called
                        // in those cases too.
                        rdoMail = this._rdoSession.GetMessageFromID(entryID, storeID, 0x10);
                    }
                    catch
                    {
                        return;
                    }
                    if (rdoMail == null)
                        return;
                    string workingFolder = RegisterUtils.GetWorkingFolder(false);
                    string dbPath = RegisterUtils.GetWorkingDBPath();
                    string contentDBPath = RegisterUtils.GetWorkingContentDBPath();

                    this._elmEngine.Options.DbPath3_2 = dbPath;
                    this._elmEngine.Options.DbPathContent = contentDBPath;
                    this._elmEngine.Options.DbPathContact = dbPath;

                    // The same engine setup a batch run does, repeated for this one mail.
                    initConversationIndexDictionary(dbPath);
                    this._elmEngine.SbmApi_OpenDB();
                    this._elmEngineContactbook.Open(dbPath);
                    this._elmEngine.contactBook.Open(dbPath);

                    _elmEngine.StartParse(workingFolder);

                    // The mail's IDs are recorded only for the length of the build.
                    GarneVo.Utils.ProjectUtils.SetCrashEmailEntryIDAndStoreID(rdoMail.EntryID, rdoMail.Store.EntryID);
                    _rdoMailSynthesizer.AnalyzeBuild(rdoMail, true, false);
                    GarneVo.Utils.ProjectUtils.SetCrashEmailEntryIDAndStoreID(string.Empty, string.Empty);
                }
            }
            catch (Exception e)
            {
                ErrorUtils.Show(e);
            }
            finally
            {
                _elmEngineContactbook.Save();
                _elmEngine.EndParse();
            }
        }

        /// <summary>
        /// Builds one sent mail, with the same steps as AutoReceivedEmail but without checking the
        /// automatic-analysis setting.
        /// </summary>
        public void AutoSendEmail(string entryID, string storeID)
        {
            try
            {
                RDOMail rdoMail = null;
                try
                {
                    // A failed or null lookup returns at once; the finally block still saves and
                    // calls EndParse.
                    rdoMail = this._rdoSession.GetMessageFromID(entryID, storeID, 0x10);
                }
                catch
                {
                    return;
                }
                if (rdoMail == null)
                    return;
                string workingFolder = RegisterUtils.GetWorkingFolder(false);
                string dbPath = RegisterUtils.GetWorkingDBPath();
                string contentDBPath = RegisterUtils.GetWorkingContentDBPath();

                this._elmEngine.Options.DbPath3_2 = dbPath;
                this._elmEngine.Options.DbPathContent = contentDBPath;
                this._elmEngine.Options.DbPathContact = dbPath;

                initConversationIndexDictionary(dbPath);
                this._elmEngine.SbmApi_OpenDB();
                this._elmEngineContactbook.Open(dbPath);
                this._elmEngine.contactBook.Open(dbPath);

                _elmEngine.StartParse(workingFolder);

                GarneVo.Utils.ProjectUtils.SetCrashEmailEntryIDAndStoreID(rdoMail.EntryID, rdoMail.Store.EntryID);
                _rdoMailSynthesizer.AnalyzeBuild(rdoMail, true, false);
                GarneVo.Utils.ProjectUtils.SetCrashEmailEntryIDAndStoreID(string.Empty, string.Empty);
            }
            catch (Exception e)
            {
                ErrorUtils.Show(e);
            }
            finally
            {
                _elmEngineContactbook.Save();
                _elmEngine.EndParse();
            }
        }

        /// <summary>
        /// Builds one mail by ID without setting database paths or calling StartParse, so it uses
        /// the engine in whatever state it is already in. The finally block still saves the contact
        /// book and calls EndParse on every exit.
        /// </summary>
        public void AnalySelectedEmail(string entryID, string storeID)
        {
            try
            {
                RDOMail rdoMail = null;
                try
                {
                    rdoMail = this._rdoSession.GetMessageFromID(entryID, storeID, 0x10);
                }
                catch
                {
                    return;
                }
                if (rdoMail == null)
                    return;
                GarneVo.Utils.ProjectUtils.SetCrashEmailEntryIDAndStoreID(rdoMail.EntryID, rdoMail.Store.EntryID);
                _rdoMailSynthesizer.AnalyzeBuild(rdoMail, true, false);
                GarneVo.Utils.ProjectUtils.SetCrashEmailEntryIDAndStoreID(string.Empty, string.Empty);
            }
            catch (Exception e)
            {
                ErrorUtils.Show(e);
            }
            finally
            {
                _elmEngineContactbook.Save();
                _elmEngine.EndParse();
            }
        }

        public void StatisticsPoints()
        {
        }

        public void ProcessNewEmails()
        {

        }

        public void MoveProcessEmails()
        {

        }

        /// <summary>
        /// A build error goes to the progress window's error list (when a worker runs this), stops
        /// the per-mail timer and is logged. The loop that called AnalyzeBuild carries on with the
        /// next mail.
        /// </summary>
        void _rdoMailSynthesizer_ElmEngineBuildingError(string rdoMailSubject, string rdoMailEntryID, Exception exBuild)
        {
            if (_backgroundWorker != null)
            {
                ReportProgressError(rdoMailSubject, exBuild.Message, rdoMailEntryID);
            }
            _log.Error(exBuild);
            _stopwatchAnalyEmail.Stop();
            _log.Debug("Total time-consuming  \t" + _stopwatchAnalyEmail.ElapsedMilliseconds);
            _log.Debug("xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx");
        }

        /// <summary>
        /// An analyzing error carries no mail details, so it is only logged and the per-mail timer
        /// stopped. Nothing goes to the progress window.
        /// </summary>
        void _rdoMailSynthesizer_ElmEngineAnalyzingError(Exception exAnalyze)
        {
            _log.Error(exAnalyze);
            _stopwatchAnalyEmail.Stop();
            _log.Debug("Total time-consuming  \t" + _stopwatchAnalyEmail.ElapsedMilliseconds);
            _log.Debug("xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx");
        }

        /// <summary>
        /// Static, so a handler set here is seen by every instance. When it is set, it gets the
        /// RelatedEmail after that mail has been scored.
        /// </summary>
        public static DelegateOnlyAnalyzeEmailComplated OnlyAnalyzeEmailComplated;

        /// <summary>
        /// Runs once for each mail the synthesizer finishes building. The mail is scored first,
        /// then its reply and forward links. Its conversation index is then added to the shared
        /// dictionary so later mails in the same run can be related to it, and finally the optional
        /// completion delegate is notified.
        /// </summary>
        void _rdoMailSynthesizer_ElmEngineBuildCompleted(GarneVo.DataSource.RelatedEmail relatedEmail)
        {
            try
            {
                //评分和统计必须要放到这里执行
                _stopwatchScoreingEmail.Reset();
                _stopwatchScoreingEmail.Start();

                _stopwatch.Reset();
                _stopwatch.Start();
                _rdoMailPointsStatistics.ScoreingEmail(relatedEmail);
                _stopwatch.Stop();
                _log.Debug("ScoreingEmail Time-consuming \t" + _stopwatch.ElapsedMilliseconds);


                _stopwatch.Reset();
                _stopwatch.Start();
                _rdoMailPointsStatistics.ScoreingReplyForwardEmail(relatedEmail);
                _stopwatch.Stop();
                _log.Debug("ScoreingReplyForwardEmail Time-consuming \t" + _stopwatch.ElapsedMilliseconds);

                

                // Only sent and received mails with a non-empty conversation index are added.
                // Other store types are left out.
                if (!string.IsNullOrEmpty(relatedEmail.ConversationIndex))
                {
                    if (relatedEmail.relatedEmailType == GarneVo.DataSource.RelatedEmail.EmailStoreTypes.SendMail)
                    {
                        EmailAssociativeDictionary.AddConversationIndex(relatedEmail.EmailID, (int)GarneVo.DataSource.RelatedEmail.EmailStoreTypes.SendMail, relatedEmail.ConversationIndex);
                    }
                    else if (relatedEmail.relatedEmailType == GarneVo.DataSource.RelatedEmail.EmailStoreTypes.RecivedMail)
                    {
                        EmailAssociativeDictionary.AddConversationIndex(relatedEmail.EmailID, (int)GarneVo.DataSource.RelatedEmail.EmailStoreTypes.RecivedMail, relatedEmail.ConversationIndex);

                    }
                }




                if (OnlyAnalyzeEmailComplated != null)
                {
                    _stopwatch.Reset();
                    _stopwatch.Start();
                    object[] objs = { relatedEmail };
                    _stopwatch.Stop();
                    _log.Debug("OnlyAnalyzeEmailComplated Time-consuming \t" + _stopwatch.ElapsedMilliseconds);
                    // Called through ProjectUtils.InvokeMethod with the mail as its only argument.
                    ProjectUtils.InvokeMethod.Invoke(OnlyAnalyzeEmailComplated, objs);
                }

                _stopwatchScoreingEmail.Stop();
                _log.Debug("ScoreingEmail Time-consuming \t" + _stopwatchScoreingEmail.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _stopwatchScoreingEmail.Stop();
                _log.Debug("ScoreingEmail Time-consuming \t" + _stopwatchScoreingEmail.ElapsedMilliseconds);
                // Scoring errors are shown. Afterwards the per-mail timer is still stopped and its
                // total logged.
                ErrorUtils.Show(ex);
            }

            _stopwatchAnalyEmail.Stop();
            _log.Debug("Total time-consuming  \t" + _stopwatchAnalyEmail.ElapsedMilliseconds);
            
            _log.Debug("**************************************************************");
        }

        /// <summary>
        /// Calls Marshal.ReleaseComObject repeatedly until the returned reference count reaches
        /// zero, so the runtime wrapper drops every reference it holds. A null argument is ignored,
        /// and errors are rethrown.
        /// </summary>
        private void DisposeObject(object obj)
        {
            try
            {
                if (obj == null) return;
                int i = Marshal.ReleaseComObject(obj);
                while (i > 0)
                    i = Marshal.ReleaseComObject(obj);
            }
            catch
            {
                throw;
            }
            finally
            {
                obj = null;
            }
        }

        /// <summary>
        /// Loads the conversation indexes of the stored mails, which the reply scoring looks up.
        /// </summary>
        private void initConversationIndexDictionary(string dbPath)
        {
            SqlLiteDataOperator elmDBOperator = new SqlLiteDataOperator();
            // Opens the SQLite database with UTF-16 encoding, fills the shared dictionary, and
            // closes the connection before the engine opens the same file.
            elmDBOperator.ConnectDB("data source= " + dbPath + ";useutf16encoding=True");
            EmailAssociativeDictionary.InitConversationIndexDictionary(elmDBOperator);
            elmDBOperator.CloseDB();
        }

        /// <summary>
        /// Sends a normal progress update with empty error fields. While
        /// AnalyzeBackgroundWorker.SuspensionPending is true it polls every 50 ms, so the analysis
        /// pauses at its next progress report until the suspension ends.
        /// </summary>
        private void ReportProgress(Int32 percent, string subject, string progress, EnumAnalyzes.AnalyzeStates analyzeState)
        {
            while (AnalyzeBackgroundWorker.SuspensionPending)
            {
                System.Threading.Thread.Sleep(50);
            }

            StructAnalyzes.ProgressStatus progressStatus;
            progressStatus.Subject = subject;
            progressStatus.Progress = progress;
            progressStatus.ErrorDescription = ""; ;
            progressStatus.ErrorMailEntryID = ""; ;
            progressStatus.AnalyzeState = analyzeState;

            _backgroundWorker.ReportProgress(percent, progressStatus);
        }

        /// <summary>
        /// Error updates always carry 0 percent and the Error state, and do not wait on the
        /// suspension flag.
        /// </summary>
        private void ReportProgressError(string subject, string errorDescription, string errorMailEntryID)
        {
            StructAnalyzes.ProgressStatus progressStatus;
            progressStatus.Subject = subject;
            progressStatus.Progress = "";
            progressStatus.ErrorDescription = errorDescription;
            progressStatus.ErrorMailEntryID = errorMailEntryID;
            progressStatus.AnalyzeState = EnumAnalyzes.AnalyzeStates.Error;

            _backgroundWorker.ReportProgress(0, progressStatus);

        }
    }
}
