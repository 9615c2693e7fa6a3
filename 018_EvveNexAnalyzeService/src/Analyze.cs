/*
 * Drives mail analysis for the service. It pulls messages out of Outlook stores through a
 * Redemption RDO session and hands each one to RdoMailSynthesizer.AnalyzeBuild with the ELM
 * engine. It then reacts to the synthesizer's completion and error events by scoring the built
 * mail and reporting progress. The constructors either take ready-made database operators, engine
 * and session, or build all of them in initAnalyze. The public entry points pick which mails to
 * analyze and funnel into analyzeRecordSet, AnalyzeFolders and the analyzeEmail overloads. When a
 * BackgroundWorker is present, progress goes out through AnalyzeBackgroundWorker.DealCommand
 * codes, cancellation releases the COM objects, and the static SuspensionPending flag pauses the
 * loops.
 */
using ADODB;
using CeMLib;
using GarneVo.Business;
using GarneVo.ComLib;
using GarneVo.DataOperator;
using GarneVo.DataSource;
using GarneVo.Utils;
using Redemption;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using EvveNex.ServiceCommand;
using EvveNex.AnalyzeMail;


namespace EvveNex.AnalyzeService
{
    public partial class Analyze
    {
        /// <summary>
        /// Static, so it is shared by every instance; each constructor reassigns it to the logger
        /// named after the executing assembly before doing anything else.
        /// </summary>
        private static log4net.ILog _log = null;
        
        /// <summary>
        /// Null unless the BackgroundWorker constructor was used; progress commands are sent only
        /// when it is set, and the analysis loops read CancellationPending from it.
        /// </summary>
        private BackgroundWorker _backgroundWorker = null;
        /// <summary>
        /// The DoWork arguments of that worker: analysis summaries are written to its Result,
        /// cancellation sets its Cancel, and the build-completed handler reads the analysis type
        /// from its Argument.
        /// </summary>
        private DoWorkEventArgs _doWorkArgs = null;
        /// <summary>
        /// Contact book handed to the engine and the synthesizer; the cancellation paths save it
        /// before releasing it.
        /// </summary>
        private CAddressBookClass _elmEngineContactBook = null;
        private CCeMApi _elmEngine = null;
        /// <summary>
        /// Operator for the main working database; the content database has its own operator below,
        /// and the business objects receive both.
        /// </summary>
        private IDataBaseOperator _iElmDBOperator;
        private IDataBaseOperator _iContentDBOperator;

        /// <summary>
        /// Row limit for the inbox query in both SimpleAnalyze overloads; it is pasted into the SQL
        /// as SELECT Top N, so with 100 only the 100 most recently received inbox items are read.
        /// </summary>
        public static int InBoxMaxEmails = 100;
        /// <summary>
        /// Row limit for the sent-items query in the parameterless SimpleAnalyze; a value of 0 or
        /// less means the sent folder is never queried.
        /// </summary>
        public static int SendBoxMaxEmails = 50;
        /// <summary>
        /// CPU usage percentage at or above which AnalyzeFolders yields its time slice before
        /// taking the next mail.
        /// </summary>
        public static float cpuWarningBenchmark = 90;
        

        /// <summary>
        /// Logged-on Redemption session that every mail and folder read goes through; the
        /// cancellation paths release it with disposeObject.
        /// </summary>
        private RDOSession _rdoSession = null;
        private GarneVo.ComLib.RdoMailManager _rdoMailManager;
        /// <summary>
        /// Runs the per-mail build and raises the completed and error events handled near the end
        /// of this class.
        /// </summary>
        private RdoMailSynthesizer _rdoMailSynthesizer;
        private ScoringStatistician _scoringStatistcian;
        /// <summary>
        /// Updates queue and queue-member state for each built mail, called from the
        /// build-completed handler after scoring.
        /// </summary>
        private QueueStateMaintain _queueStateMaintain;
        private ScoringRulesBusiness _scoringRulesBusiness;
        private RelatedEmailBusines _relatedEmailBusiness;
        /// <summary>
        /// Timer shared by whichever public method is running; the methods restart it only when
        /// debug logging is on, yet the summaries written to the DoWork result read its elapsed
        /// time either way.
        /// </summary>
        private Stopwatch _stopwatch = new Stopwatch();

        /// <summary>
        /// The BackgroundWorker and command-line constructors create this; AnalyzeFolders reads it
        /// for every message.
        /// </summary>
        private PerformanceMonitors _monitors = null;
        
        /// <summary>
        /// Passed as the last argument of every AnalyzeBuild call in this class.
        /// </summary>
        private bool _isSimpleAnalyzeCem = true;
        
        #region 创建分析器
        //批量分析
        public Analyze(IDataBaseOperator iElmDBOperator, IDataBaseOperator iContentDBOperator,
            CCeMApi elmEngine,CAddressBookClass elmEngineContactBook,RDOSession rdoSession, bool isSimpleAnalyzeCem)
        {
            // This constructor leaves the BackgroundWorker fields null, so an instance built here
            // sends no progress commands and never sees a cancellation request.
            _log = log4net.LogManager.GetLogger(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name);
            _isSimpleAnalyzeCem = isSimpleAnalyzeCem;

            try
            {
                if (_log.IsDebugEnabled)
                {
                    _stopwatch = new Stopwatch();
                    _stopwatch.Reset();
                    _stopwatch.Start();
                    _log.Debug("strart initAnalyze");
                }

                _iElmDBOperator = iElmDBOperator;
                _iContentDBOperator = iContentDBOperator;
                _log.Debug("create database link");
                _rdoSession = rdoSession;
                _log.Info("Logon RdoSession");
                // Stored in a static on ProjectUtils, so the account list read here is shared by
                // everything that reads that property, and each construction replaces it.
                ProjectUtils.OEAccounts = getCurrentOEAccounts();
                _log.Info("Read OutlookAccounts");
                _log.Info("Create elmEngine");
                _elmEngine = elmEngine;
                _elmEngineContactBook = elmEngineContactBook;
                
                _log.Info("Create RdoMailManager");
                // The manager and synthesizer take the session and engine assigned just above, so
                // these lines have to stay after those assignments.
                _rdoMailManager = new RdoMailManager(_rdoSession);
                _log.Info("Create RdoMailSynthesizer");
                _rdoMailSynthesizer = new RdoMailSynthesizer(_elmEngine ,_elmEngineContactBook );
                _log.Info("Create Business");
                _scoringRulesBusiness = new ScoringRulesBusiness(_iElmDBOperator);
                _relatedEmailBusiness = new RelatedEmailBusines(_iElmDBOperator, _iContentDBOperator);
                // The scoring rules go into a static on ScoringRulesBusiness, so all instances
                // share one rule set and building another Analyze reloads it.
                ScoringRulesBusiness.EmailsPointRules = _scoringRulesBusiness.GetScoringRules();
                _scoringStatistcian = new ScoringStatistician(_iElmDBOperator, _iContentDBOperator);
                _queueStateMaintain = new QueueStateMaintain(_iElmDBOperator);

                //ElmEngine事件
                _rdoMailSynthesizer.ElmEngineBuildCompleted += new RdoMailSynthesizer.EventElmEngineBuildCompleted(_rdoMailSynthesizer_ElmEngineBuildCompleted);
                // These subscriptions are what turn a finished build into scoring and an RP05
                // report; an instance whose constructor failed before this point still builds
                // mails but scores none of them.
                _rdoMailSynthesizer.ElmEngineAnalyzingError += new RdoMailSynthesizer.EventElmEngineAnalyzingError(_rdoMailSynthesizer_ElmEngineAnalyzingError);
                _rdoMailSynthesizer.ElmEngineBuildingError += new RdoMailSynthesizer.EventElmEngineBuildingError(_rdoMailSynthesizer_ElmEngineBuildingError);
            }
            catch (Exception ex)
            {
                // The failure is only logged, so the caller still receives an object whose later
                // fields may be null.
                _log.Error(ex);
            }
            finally
            {
                if (_log.IsDebugEnabled)
                {
                    _stopwatch.Stop();
                    _log.Debug("initAnalyze tack time " + _stopwatch.ElapsedMilliseconds.ToString());
                    _log.Debug("end initAnalyze");
                }
            }
        }
        //批量后台线程
        public Analyze(BackgroundWorker sender, DoWorkEventArgs e ,bool isSimpleAnalyzeCem)
        {
            _log = log4net.LogManager.GetLogger(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name);
            // Keeping the worker and its DoWork arguments lets the loops poll CancellationPending
            // and write their summary into e.Result.
            _backgroundWorker = sender;
            _doWorkArgs = e;
            _log.Info("isSimpleAnalyzeCem is " + isSimpleAnalyzeCem);
            _isSimpleAnalyzeCem = isSimpleAnalyzeCem;
            _monitors = new PerformanceMonitors();

            // Unlike the first constructor, this one builds the databases, Outlook session, ELM
            // engine and business objects itself.
            initAnalyze();

        }

        //单个邮件分析
        public Analyze(bool isSimpleAnalyzeCem)
        {
            _log = log4net.LogManager.GetLogger(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name);
            _isSimpleAnalyzeCem = isSimpleAnalyzeCem;
            _monitors = new PerformanceMonitors();

            // Builds everything itself but, with no worker, sends no progress commands and cannot
            // be cancelled.
            initAnalyze();
        }

        /// <summary>
        /// Builds the dependencies in order: the two SQLite operators and their files, the
        /// logged-on RDO session, the ELM engine with its contact book pointed at the working
        /// databases, then the mail manager, synthesizer and business objects, and finally the
        /// event handlers. Each step relies on fields set by the steps before it. An exception is
        /// logged and stops the sequence at that point, leaving the remaining fields null.
        /// </summary>
        private void initAnalyze()
        {

            try
            {
                if (_log.IsDebugEnabled)
                {
                    _stopwatch = new Stopwatch();
                    _stopwatch.Reset();
                    _stopwatch.Start();
                    _log.Debug("strart initAnalyze");
                }

                //初始化数据库连接
               _iElmDBOperator = new SqlLiteDataOperator();
               _iContentDBOperator = new SqlLiteDataOperator();
               
               // The same RegisterUtils paths are read again below for the engine options, so the
               // engine and the SQLite operators open the same two files.
               string elmDbPath = RegisterUtils.GetWorkingDBPath();
               string elmContentDbPath = RegisterUtils.GetWorkingContentDBPath();
               // Makes both database files with their tables when they do not exist yet.
               _iElmDBOperator.CreateDB(elmDbPath, elmContentDbPath);
               // For a path a.db the string becomes data source= a.db;useutf16encoding=True; the
               // content database gets its own string built the same way.
               string connectionStr = "data source= " + elmDbPath + ";useutf16encoding=True";
                 _iElmDBOperator.ConnectDB(connectionStr);
                 connectionStr = "data source= " + elmContentDbPath + ";useutf16encoding=True";
                 _iContentDBOperator.ConnectDB(connectionStr);
               _log.Info("Connect DataBase");

                //初始化OL
                
                _rdoSession = new RDOSessionClass();
                // Logs on with empty strings for the first two arguments and false for the flags;
                // the session is logged on before the account list and the default store are read.
                _rdoSession.Logon("", "", false, false, null, false);
                _log.Info("Logon RdoSession");
                ProjectUtils.OEAccounts = getCurrentOEAccounts();
                _log.Info("Read OutlookAccounts");
                
                #region 加载elmEngin

                _log.Info("Create elmEngine");
                _elmEngine = new CCeMApiClass();
                _elmEngineContactBook = new CAddressBookClass();
                // The engine receives the contact book before any of its databases are opened
                // below.
                _elmEngine.ContactBook = _elmEngineContactBook;
                
                // The working folder itself is not needed here; the call still saves the default
                // folder and creates it when missing.
                RegisterUtils.GetWorkingFolder(false);
                string dbPath = RegisterUtils.GetWorkingDBPath();//数据库文件
                string dbContenPath = RegisterUtils.GetWorkingContentDBPath();
               

                //elm 读取CEM配置信息

                _elmEngine.CeMAnysis.Options.DbPath3_2 = dbPath;
                _elmEngine.CeMAnysis.Options.DbPathContent = dbContenPath;
                // Contacts share the main database file with DbPath3_2; only DbPathContent points
                // at the second file.
                _elmEngine.CeMAnysis.Options.DbPathContact = dbPath;
                // All option paths are assigned before SbmApi_OpenDB is called, and the contact
                // book is opened on the main database file only after that.
                _elmEngine.SbmApi_OpenDB();
                _elmEngineContactBook.Open(dbPath);
                // After this the engine starts parsing in the working folder. The cancellation
                // paths close that parse with EndParse after saving the contact book.
                _elmEngine.ContactBook.Open(dbPath);

                //elm 初始化解析
                _elmEngine.CeMAnysis.StartParse(RegisterUtils.GetWorkingFolder(false));
                #endregion

               
                //分析类初始化
                _log.Info("Create RdoMailManager");
                // From here on the setup matches the first constructor, except that every input
                // was created above instead of passed in.
                _rdoMailManager = new RdoMailManager(_rdoSession);
                _log.Info("Create RdoMailSynthesizer");
                _rdoMailSynthesizer = new RdoMailSynthesizer(_elmEngine, _elmEngineContactBook);
                _log.Info("Create Business");
                _scoringRulesBusiness = new ScoringRulesBusiness(_iElmDBOperator);
                _relatedEmailBusiness = new RelatedEmailBusines(_iElmDBOperator, _iContentDBOperator);
                ScoringRulesBusiness.EmailsPointRules = _scoringRulesBusiness.GetScoringRules();
                _scoringStatistcian = new ScoringStatistician(_iElmDBOperator, _iContentDBOperator);
                _queueStateMaintain = new QueueStateMaintain(_iElmDBOperator);

                //ElmEngine事件
                _rdoMailSynthesizer.ElmEngineBuildCompleted += new RdoMailSynthesizer.EventElmEngineBuildCompleted(_rdoMailSynthesizer_ElmEngineBuildCompleted);
                _rdoMailSynthesizer.ElmEngineAnalyzingError += new RdoMailSynthesizer.EventElmEngineAnalyzingError(_rdoMailSynthesizer_ElmEngineAnalyzingError);
                _rdoMailSynthesizer.ElmEngineBuildingError += new RdoMailSynthesizer.EventElmEngineBuildingError(_rdoMailSynthesizer_ElmEngineBuildingError);
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
            finally
            {
                if (_log.IsDebugEnabled)
                {
                    _stopwatch.Stop();
                    _log.Debug("initAnalyze tack time " + _stopwatch.ElapsedMilliseconds.ToString());
                    _log.Debug("end initAnalyze");
                }
            }

        }
        #endregion

        #region 简单分析 SimpleAnalyze
        /// <summary>
        /// 进行简单分析
        /// </summary>
        public void SimpleAnalyze()
        {
            // Running count across both folders: the inbox pass returns its count and the
            // sent-items pass continues from it, so the finally block reports their sum.
            int numberEmail = 0;
            try
            {
                _log.Info("Start Simple Analyze");
                #region 读取数据
                if (_log.IsDebugEnabled)
                {
                    _stopwatch = new Stopwatch();
                    _stopwatch.Reset();
                    _stopwatch.Start();
                }

                // The default store's EntryID is passed down with every mail EntryID to
                // ReadRdoMail, because both passes read only from that store.
                string storeEntryID = _rdoSession.Stores.DefaultStore.EntryID;

                if (_log.IsDebugEnabled)
                {
                    _log.Info("Read default store entryID ");
                }

                RDOItems itemsInBox = _rdoSession.Stores.DefaultStore.GetDefaultFolder(rdoDefaultFolders.olFolderInbox).Items;
                if (_log.IsDebugEnabled)
                {
                    _log.Info("Read default store InBox Items ");
                }

                MAPITable inboxMapiTable = itemsInBox.MAPITable;
                // Redemption's MAPITable.ExecSQL returns an ADO Recordset; this query fetches only
                // EntryID and Subject for the InBoxMaxEmails most recently received items, newest
                // first.
                object objInBox = inboxMapiTable.ExecSQL("SELECT Top " + InBoxMaxEmails.ToString() + " EntryID,Subject from Folder  order by ReceivedTime desc");

                if (_log.IsDebugEnabled)
                {
                    _log.Info("Search InBox Items  ");
                }

                // The as-cast gives null if ExecSQL returns anything other than a Recordset;
                // RecordCount then throws, and the catch below ends the run.
                Recordset inboxEmails = objInBox as Recordset;
                int countInBox = inboxEmails.RecordCount;

                Recordset sendBoxEmails = null;

                if (SendBoxMaxEmails > 0)
                {
                    RDOItems itemsSendBox = _rdoSession.Stores.DefaultStore.GetDefaultFolder(rdoDefaultFolders.olFolderSentMail).Items;
                    MAPITable sendBoxMapiTable = itemsSendBox.MAPITable;
                    // Sent items are also ordered by ReceivedTime, so with 50 the 50 entries with
                    // the latest values of that property are taken.
                    object objSendBox = sendBoxMapiTable.ExecSQL("Select Top " + SendBoxMaxEmails.ToString() + " EntryID,Subject from Folder   order by ReceivedTime desc");
                    sendBoxEmails = objSendBox as Recordset;
                    int countSendBox = sendBoxEmails.RecordCount;

                    if (_log.IsDebugEnabled)
                    {
                        _log.Info("Read SendBox Items and Search SendBox Items ");
                    }
                }

                if (_log.IsDebugEnabled)
                {
                    _log.Debug("Need analyze inbox emails = " + countInBox.ToString());
                }

                #region  //向界面服务器发送邮件总数
                if (_backgroundWorker != null)
                {
                    // RP01 announces a total to the UI side, but only the inbox count is sent;
                    // sent items analyzed afterwards are not included in it.
                    AnalyzeBackgroundWorker.DealCommand("RP01", countInBox);
                    _log.Info("Service SendCommand RP01 " + countInBox.ToString());
                }
                #endregion

                #endregion

                #region 邮件循序分析
                if (_log.IsDebugEnabled)
                {
                    _log.Info("Start analyze InBox Recordset ");
                }

                //邮件开始分析
                analyzeRecordSet(inboxEmails, storeEntryID, numberEmail, out numberEmail);


                if (_log.IsDebugEnabled)
                {
                    _log.Info("End analyze InBox Recordset ");
                    _log.Info("Start analyze SebdBox Recordset ");
                }

                // The sent-items pass continues the numbering from the inbox count. Example: 100
                // inbox entries and 50 sent entries with EntryIDs end with numberEmail at 150.
                if (sendBoxEmails != null)
                {
                    analyzeRecordSet(sendBoxEmails, storeEntryID, numberEmail, out numberEmail);
                }

                if (_log.IsDebugEnabled)
                {
                    _log.Info("End analyze SebdBox Recordset ");
                }


                #endregion
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
            finally
            {
                if (_log.IsDebugEnabled)
                {
                    _stopwatch.Stop();
                    _log.Debug("SimpleAnalyze Total: " + numberEmail.ToString());
                    _log.Debug("SimpleAnalyze tack time:  " + _stopwatch.ElapsedMilliseconds.ToString());
                }

                //将结果返回给后台进程
                if (_doWorkArgs != null)
                {
                    // This replaces any Result that a cancelled pass stored already, using
                    // numberEmail as returned by the passes.
                    StructAnalyzesResult analyzesResult = new StructAnalyzesResult();
                    analyzesResult.TotalEmails = numberEmail;
                    analyzesResult.TotalTimeConsuming = (int)(_stopwatch.ElapsedMilliseconds / 1000);
                    // Seconds and speed both use whole-second integer division. Example: 25 mails
                    // in 2500 ms give TotalTimeConsuming 2 and AnalysisSpeed 25 / 2 = 12. Under
                    // one second the speed is 0, which also avoids dividing by zero.
                    double speed = _stopwatch.ElapsedMilliseconds >= 1000 ? numberEmail / (_stopwatch.ElapsedMilliseconds / 1000) : 0;
                    analyzesResult.AnalysisSpeed = speed;

                    _doWorkArgs.Result = analyzesResult;
                }
                _log.Info("End Simple Analyze");
                
            }

        }
        #endregion

        #region 分块分析 SimpleAnalyze
        /// <summary>
        /// Analyzes a numbered slice of the newest inbox items. Entries with a non-empty EntryID
        /// are numbered from 1 in recordset order, and only those from start to end inclusive are
        /// processed, so consecutive ranges cover the fetched inbox without overlap. Sent items are
        /// not read here.
        /// </summary>
        public void SimpleAnalyze(int start, int end)
        {
           
            int numberEmail = 0;
            try
            {
                #region 读取数据
                if (_log.IsDebugEnabled)
                {
                    _stopwatch = new Stopwatch();
                    _stopwatch.Reset();
                    _stopwatch.Start();
                    _log.Debug("Strart SimpleAnalyze");
                }

                // Only the default store is used, as in the parameterless overload.
                string storeEntryID = _rdoSession.Stores.DefaultStore.EntryID;
                if (_log.IsInfoEnabled)
                {
                    _log.Info("Default Store ID: " + storeEntryID);
                }


                RDOItems itemsInBox = _rdoSession.Stores.DefaultStore.GetDefaultFolder(rdoDefaultFolders.olFolderInbox).Items;

                MAPITable inboxMapiTable = itemsInBox.MAPITable;
                object objInBox = inboxMapiTable.ExecSQL("SELECT Top " + InBoxMaxEmails.ToString() + " EntryID,Subject from Folder  order by ReceivedTime desc");
                Recordset inboxEmails = objInBox as Recordset;
                int countInBox = inboxEmails.RecordCount;

                if (_log.IsInfoEnabled)
                {
                    _log.Info("need analyzed : " + countInBox.ToString());
                }

                #region  //向界面服务器发送邮件总数 并进行时间估计
                if (_backgroundWorker != null)
                {
                    // This still sends the full inbox count, not the size of the requested slice.
                    AnalyzeBackgroundWorker.DealCommand("RP01", countInBox);
                }
                #endregion

                #endregion

                #region 邮件循序分析


                // Unlike the other recordset pass, the count returned here covers only entries
                // inside the range that were reached, so numberEmail ends as the slice size
                // handled rather than a running total.
                analyzeRecordSet(inboxEmails, storeEntryID, start, end, numberEmail, out numberEmail);

                #endregion
                
            }
            catch (Exception e)
            {
                _log.Error(e);
            }
            finally
            {
                if (_log.IsDebugEnabled)
                {
                    _stopwatch.Stop();
                    _log.Debug("SimpleAnalyze Total: " + numberEmail.ToString() + "封");
                    _log.Debug("SimpleAnalyze tack time:  " + _stopwatch.ElapsedMilliseconds.ToString() + "毫秒");
                    _log.Debug("End SimpleAnalyze");
                }

                //将结果返回给后台进程
                if (_doWorkArgs != null)
                {
                    StructAnalyzesResult analyzesResult = new StructAnalyzesResult();
                    analyzesResult.TotalEmails = numberEmail;
                    analyzesResult.TotalTimeConsuming = (int)(_stopwatch.ElapsedMilliseconds / 1000);
                    // Same arithmetic as the parameterless overload: 7 mails in 999 ms give time 0
                    // and speed 0, and 30 mails in 4200 ms give time 4 and speed 7.
                    double speed = _stopwatch.ElapsedMilliseconds >= 1000 ? numberEmail / (_stopwatch.ElapsedMilliseconds / 1000) : 0;
                    analyzesResult.AnalysisSpeed = speed;
                    _doWorkArgs.Result = analyzesResult;

                }

              
            }

        }
        #endregion 

        #region 完全分析 FullAnalyze
        /// <summary>
        /// 进行完全分析
        /// </summary>
        public void FullAnalyze()
        {
            try
            {
                #region 读取数据
                if (_log.IsDebugEnabled)
                {
                    _stopwatch = new Stopwatch();
                    _stopwatch.Reset();
                    _stopwatch.Start();
                    _log.Debug("Strart FullAnalyze");
                }

                // With no stores there is nothing to walk, and the method returns before any
                // progress command is sent.
                RDOStores stores = _rdoSession.Stores;
                if (stores == null || stores.Count == 0)
                {
                    return;
                }

                List<RDOFolder> analyzeFolderCollection = new List<RDOFolder>();

                foreach (RDOStore storeInstance in stores)
                {
                    // Public folder stores are left out; every other store contributes all folders
                    // that ReadFoldersOfStore returns for it.
                    if (storeInstance.StoreKind == TxStoreKind.skPublicFolders)
                    {
                        continue;
                    }

                    List<RDOFolder> folders = _rdoMailManager.ReadFoldersOfStore(storeInstance);
                    
                    #region 将文件夹的数据传到后面

                    if (folders != null)
                    {
                        foreach (RDOFolder folder in folders)
                        {
                            // RPF0101 describes one folder as store EntryID, folder EntryID and
                            // folder name, and every folder is sent before any mail is analyzed.
                            string[] folderList = { storeInstance.EntryID, folder.EntryID, folder.Name };
                            if (_backgroundWorker != null) AnalyzeBackgroundWorker.DealCommand("RPF0101" ,folderList);
                        }
                    }
                    #endregion

                    // A store whose folder list is null makes AddRange throw; the catch below then
                    // logs it, and no folder from any store is analyzed.
                    analyzeFolderCollection.AddRange(folders);
                }

                //通知上层的包含了那些文件夹
                if (analyzeFolderCollection != null && analyzeFolderCollection.Count > 0)
                {
                    // RPF0102 carries only the number of collected folders, as a one-element
                    // string array.
                    string[] folderList = { analyzeFolderCollection.Count.ToString() };
                    if (_backgroundWorker != null) AnalyzeBackgroundWorker.DealCommand("RPF0102", folderList);
                
                }

                // Passing true makes AnalyzeFolders also send the overall item total and the
                // start, size and end commands for each folder.
                AnalyzeFolders(analyzeFolderCollection ,true);
                #endregion
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
            finally
            {
                if (_log.IsDebugEnabled)
                {
                    _stopwatch.Stop();
                    _log.Debug("FullAnalyze tack time " + _stopwatch.ElapsedMilliseconds.ToString());
                    _log.Debug("End FullAnalyze");
                }
            }
        }

        public void AnalyzeDefaultStoreFolders()
        {
            try
            {
                #region 读取数据
                if (_log.IsDebugEnabled)
                {
                    _stopwatch = new Stopwatch();
                    _stopwatch.Reset();
                    _stopwatch.Start();
                    _log.Debug("Strart AnalyzeDefaultStoreFolders");
                }

                RDOStore defaultStore = _rdoSession.Stores.DefaultStore;
                // Only the default store is read, and passing false below suppresses the total and
                // per-folder commands; per-mail progress, suspension and cancellation still apply.
                List<RDOFolder> analyzeFolderCollection = _rdoMailManager.ReadFoldersOfStore(defaultStore);
                AnalyzeFolders(analyzeFolderCollection , false); 

                #endregion
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
            finally
            {
                // Stop and both debug calls run without an IsDebugEnabled guard; log4net drops
                // Debug output itself when that level is off.
                _stopwatch.Stop();
                _log.Debug("AnalyzeDefaultStoreFolders tack time " + _stopwatch.ElapsedMilliseconds.ToString());
                _log.Debug("End AnalyzeDefaultStoreFolders");
            }
        }
        #endregion

        #region 单个邮件分析
        public void OnlyOneAnalyzeEmail(string entryID, string storeID)
        {
            try
            {
                if (_log.IsDebugEnabled)
                {
                    _stopwatch = new Stopwatch();
                    _stopwatch.Reset();
                    _stopwatch.Start();
                    _log.Debug("Strart OnlyOneAnalyzeEmail");
                }
                int markRecall = 0;
                // GetEmailID also reports a recall mark. A stored mail (ID above -1) marked 1 is
                // skipped, while a stored mail with any other mark is analyzed again under its
                // existing ID. Example: ID 42 with mark 0 calls analyzeEmail with 42, and ID -1 is
                // analyzed whatever the mark.
                int emailID = _relatedEmailBusiness.GetEmailID(entryID, out markRecall);
                if (emailID > -1 && markRecall == 1)
                {
                    return;
                }
                analyzeEmail(entryID, storeID, emailID);

            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
            finally
            {
                if (_log.IsDebugEnabled)
                {
                    _stopwatch.Stop();
                    _log.Debug("OnlyOneAnalyzeEmail tack time " + _stopwatch.ElapsedMilliseconds.ToString());
                    _log.Debug("End OnlyOneAnalyzeEmail");
                }
            }
        }
        #endregion

        #region 自动邮件接收分析
        public void AnalyzeAutoReceived()
        {
            try
            {
                if (_log.IsDebugEnabled)
                {
                    _stopwatch = new Stopwatch();
                    _stopwatch.Reset();
                    _stopwatch.Start();

                    _log.Debug("Strart AnalyzeAutoReceived");
                }

                //获取需要分析的邮件
                Dictionary<string, string> newEmails = ProjectUtils.ReadNewEmails();
                //遍历 
                if (newEmails != null && newEmails.Count > 0)
                {
                    // The dictionary maps each pending mail EntryID to its store ID; i numbers the
                    // entries from 1 for the log and the build, counting skipped ones too.
                    int i = 0;
                    foreach (string entryId in newEmails.Keys)
                    {
                        i++;
                        try
                        {
                            string storeId = newEmails[entryId];
                            //加载邮件
                            RDOMail analyzeMail = _rdoMailManager.ReadRdoMail(entryId, storeId);

                            // A mail that cannot be loaded is not removed from the pending list,
                            // and neither is one whose load or analysis throws.
                            if (analyzeMail != null)
                            {
                                if (_log.IsDebugEnabled)
                                {
                                    _log.Debug("Start Analyze " + i.ToString() + " Email ***************************************************** \n");
                                }

                                string subject = string.IsNullOrEmpty(analyzeMail.Subject) ? "Empty" : analyzeMail.Subject;
                                //判断需要分析
                                int emailID = _relatedEmailBusiness.GetEmailID(entryId);
                                //如果库中存在返回实例ID 
                                if (emailID > 0)
                                {
                                    // Here only an ID above 0 counts as already stored; such mails
                                    // are just dropped from the pending list without analysis.
                                    ProjectUtils.DelNewEmailFromNewEmailList(entryId);
                                    continue;
                                }

                                //调用分析函数
                                analyzeEmail(analyzeMail, emailID, i);
                                // Removal comes only after analyzeEmail returns, so an exception
                                // from it skips this line and the entry stays pending.
                                ProjectUtils.DelNewEmailFromNewEmailList(entryId);
                                
                                
                            }
                        }
                        catch (Exception ex)
                        {
                            _log.Error(ex);
                            if (_log.IsDebugEnabled)
                            {
                                _log.Debug("Error Remove EntryID");
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
            finally
            {
                // With debug off the stopwatch was not restarted by this method, so the logged
                // time belongs to an earlier run.
                _stopwatch.Stop();
                _log.Debug("AnalyzeAutoReceived tack time " + _stopwatch.ElapsedMilliseconds.ToString());
                _log.Debug("End AnalyzeAutoReceived");
            }
        }

        #endregion

        #region 文件夹分析处理

        /// <summary>
        /// 文件夹的邮件分析 第一步进行统计 第二步进行分析
        /// </summary>
        /// <param name="folders"></param>
        private void AnalyzeFolders(List<RDOFolder> folders ,bool isWindows)
        {
            // Works in two passes over the folders. With isWindows set, the first pass only sums
            // item counts for RP01. The second pass analyzes each item in place, reporting
            // per-folder and per-mail progress. An empty or null list returns before anything is
            // sent.
            if (folders == null || folders.Count <= 0)
            {
                return;
            }

            int numberEmail = 0;

            if (isWindows)
            {
                #region 获取文件夹数目
                //简单统计
                int allFoldersEmailsCount = 0;
                foreach (RDOFolder folderTemp in folders)
                {
                    RDOFolder folder = folderTemp;
                    // Example: folders with 120 and 30 items send RP01 with 150. Items.Count is
                    // read again for RPF03 in the second pass.
                    allFoldersEmailsCount += folder.Items.Count;
                }
                if (_backgroundWorker != null)
                {

                    AnalyzeBackgroundWorker.DealCommand("RP01", allFoldersEmailsCount);

                }
                #endregion
            }

            int allEmailshasAnalyzed = 0;

            // Created only under debug logging; every use of it below sits behind the same
            // IsDebugEnabled check.
            Stopwatch stopwatch = null;
            if (_log.IsDebugEnabled)
            {
                stopwatch = new Stopwatch();
            }

            //遍历列表进行分析
            foreach (RDOFolder folderTemp in folders)
            {
                RDOFolder folder = folderTemp;
                //向界面服务器返回分析结果
                if (isWindows)
                {
                    #region 向界面服务器返回分析结果
                    // For each folder, RPF01 names it by EntryID and RPF03 gives its item count
                    // before its first mail is handled.
                    if (_backgroundWorker != null)
                    {
                        //通知上层当前正在分析哪个文件夹
                        AnalyzeBackgroundWorker.DealCommand("RPF01", folder.EntryID);
                        //通知上层正在分析文件夹
                        AnalyzeBackgroundWorker.DealCommand("RPF03", folder.Items.Count);
                    }

                    #endregion
                }

                // j is the position inside the current folder and is sent as RPF04 j + 1. It
                // advances only at the bottom of the loop, so mails that leave through the
                // continue below do not move it.
                int j = 0;
                //遍历进行分析
                foreach (RDOMail mailData in folder.Items)
                {

                    if (_log.IsDebugEnabled)
                    {
                        stopwatch.Reset();
                        stopwatch.Start();
                        _log.Debug("Start Analyze " + j.ToString() + " Email ***************************************************** \n");
                    }

                    #region 在分析过程中可以暂停取消分析
                    // A pending cancellation saves the contact book, ends engine parsing, and
                    // releases the session, engine and contact book before returning, so any later
                    // use of them on this instance fails.
                    if (_backgroundWorker != null)
                    {
                        if (_backgroundWorker.CancellationPending)
                        {
                            _elmEngineContactBook.Save();
                            _elmEngine.CeMAnysis.EndParse();
                            disposeObject(_rdoSession);
                            disposeObject(_elmEngine);
                            disposeObject(_elmEngineContactBook);

                            _log.Info("ELmService Dispose Object");
                            // Setting Cancel marks the DoWork run as cancelled; no summary Result
                            // is written on this path.
                            if (_doWorkArgs != null) _doWorkArgs.Cancel = true;
                            if (_log.IsDebugEnabled)
                            {
                                _log.Debug("backgroundWorker CancellationPending");
                            }
                            return;
                        }
                    }

                    // SuspensionPending is a static flag on AnalyzeBackgroundWorker. While it is
                    // set, the loop polls every 50 ms and still honours cancellation. Without a
                    // worker, it simply waits until the flag clears.
                    while (AnalyzeBackgroundWorker.SuspensionPending)
                    {
                        if (_backgroundWorker != null)
                        {
                            if (_backgroundWorker.CancellationPending)
                            {
                                _elmEngineContactBook.Save();
                                _elmEngine.CeMAnysis.EndParse();
                                disposeObject(_rdoSession);
                                disposeObject(_elmEngine);
                                disposeObject(_elmEngineContactBook);

                                _log.Info("ELmService Dispose Object");
                                if (_doWorkArgs != null) _doWorkArgs.Cancel = true;
                                return;
                            }
                        }

                        Thread.Sleep(50);

                        if (_log.IsDebugEnabled)
                        {
                            _log.Debug("backgroundWorker SuspensionPending");
                        }
                     }
                    #endregion

                    #region 在过程中防止CPU负荷过载
                    float cpuRate = _monitors.GetCurrentCpuUsage();

                    // At or above the threshold the loop only calls Thread.Sleep(0), which gives
                    // up the rest of the time slice to other ready threads and returns at once; it
                    // does not wait for the load to drop. Example: 93.5 triggers it, 89.9 does
                    // not.
                    if (cpuRate >= cpuWarningBenchmark)
                    {
                        if (_log.IsDebugEnabled)
                        {
                            _log.Debug("CpuRate  "+cpuRate.ToString());

                        }

                        Thread.Sleep(0);
                    }
                    #endregion

                    // numberEmail counts every item reached, including already stored and failing
                    // ones, and is what RP02 reports.
                    numberEmail++;

                    #region record日志
                    if (_log.IsDebugEnabled)
                    {
                        _log.Debug("init Analyze Tack time " + stopwatch.ElapsedMilliseconds.ToString());
                    }
                    #endregion

                    // Defaults for when reading the item throws: the catch then reports progress
                    // with an empty subject and emailID -1.
                    string mailEntryID = string.Empty;
                    string mailSubject = string.Empty;
                    int emailID = -1;
                    //分析之前邮件信息
                    try
                    {
                        #region read folder EntryID and Subject
                        if (_log.IsDebugEnabled)
                        {
                            _log.Debug("start Read folder EntryID and Subject  ");
                        }
                        mailEntryID = mailData.EntryID;
                        // A null or empty subject is reported as Empty in RP03.
                        mailSubject = string.IsNullOrEmpty(mailData.Subject) ? "Empty" : mailData.Subject;
                        if (_log.IsDebugEnabled)
                        {
                            _log.Debug("end  Read folder EntryID and Subject  " + stopwatch.ElapsedMilliseconds.ToString());
                        }
                        #endregion
                        #region 并且看看改邮件是否已经发送过ID
                        emailID = _relatedEmailBusiness.GetEmailID(mailEntryID);
                        if (_log.IsDebugEnabled)
                        {
                            _log.Debug("Check EmailID  Tack time " + stopwatch.ElapsedMilliseconds.ToString());
                        }
                        #endregion

                        // Here an ID above 0 means the mail is already stored; it is reported as
                        // done with RP05 and that ID instead of being analyzed again.
                        if (emailID > 0)
                        {
                            if (_backgroundWorker != null)
                            {
                                //进度条进行
                                AnalyzeBackgroundWorker.DealCommand("RPF04", j + 1);
                                AnalyzeBackgroundWorker.DealCommand("RP02", numberEmail);
                                AnalyzeBackgroundWorker.DealCommand("RP03", mailSubject);
                                AnalyzeBackgroundWorker.DealCommand("RP05", emailID);
                            }
                            // The 30 ms pause that follows applies to each stored mail, so a
                            // folder of 1000 already stored mails takes at least 30 seconds to
                            // pass.
                            allEmailshasAnalyzed++;

                            if (_log.IsDebugEnabled)
                            {
                                _log.Debug("email analyzed Deal Command   Tack time " + stopwatch.ElapsedMilliseconds.ToString());
                            }

                            //加载界面需要的时间
                            Thread.Sleep(30);
                            continue;

                        }

                        //调用分析函数
                        analyzeEmail(mailData, emailID, numberEmail);
                    }
                    catch (Exception e)
                    {
                        //统计出错的邮件
                        _log.Error(e);

                        // After the catch the loop falls through to the RPF04 and the count below,
                        // so a failing mail sends RPF04 twice and still counts toward
                        // allEmailshasAnalyzed.
                        if (_backgroundWorker != null)
                        {
                            //进度条进行
                            AnalyzeBackgroundWorker.DealCommand("RPF04", j + 1);
                            AnalyzeBackgroundWorker.DealCommand("RP02", numberEmail);
                            AnalyzeBackgroundWorker.DealCommand("RP03", mailSubject);
                            AnalyzeBackgroundWorker.DealCommand("RP05", emailID);
                        }

                    }

                    if (_backgroundWorker != null)
                    {
                        //进度条进行
                        AnalyzeBackgroundWorker.DealCommand("RPF04", j + 1);

                    }

                    allEmailshasAnalyzed++;

                    if (_log.IsDebugEnabled)
                    {
                        _log.Debug("End Analyze " + j.ToString() + " Email ================================================ \n");
                    }
                    j++;

                }

                // RPF02 marks the end of the folder with its EntryID once all its items have been
                // walked, or skipped past.
                if (isWindows)
                {
                    if (_backgroundWorker != null)
                    {
                        //通知上层分析这个文件夹通知上层当前正在分析哪个文件夹
                        AnalyzeBackgroundWorker.DealCommand("RPF02", folder.EntryID);
                    }
                    
                }
                
            }

        }

        #endregion

        #region 邮件数据分析

        /// <summary>
        /// 从recordset读取数据进行分析
        /// </summary>
        /// <param name="folderEntryID"></param>
        /// <param name="folderStoreID"></param>
        /// <param name="recordSet"></param>
        private void analyzeRecordSet(Recordset recordSet, string storeID, int start, int end, int currentNo, out int no)
        {
            // Numbering starts from currentNo and counts only records with a non-empty EntryID.
            // Example: start 11, end 20, currentNo 0: records 1 to 10 are skipped, 11 to 20 are
            // handled, and the record numbered 21 ends the loop, so no is at most 10.
            recordSet.MoveFirst();
            int number = currentNo;
            int realNumber = 0;

            while (!recordSet.EOF)
            {
                #region 响应主界面的取消和暂停命令
                if (_backgroundWorker != null)
                {
                    if (_backgroundWorker.CancellationPending)
                    {
                        // The cancellation summary uses number, which also counts the records
                        // skipped before start; the COM objects are released, and breaking lets
                        // the method return normally.
                        _stopwatch.Stop();

                        _elmEngineContactBook.Save();
                        _elmEngine.CeMAnysis.EndParse();
                        disposeObject(_rdoSession);
                        disposeObject(_elmEngine);
                        disposeObject(_elmEngineContactBook);
                        _log.Info("ELmService Dispose Object");
                        if (_doWorkArgs != null)
                        {
                            StructAnalyzesResult analyzesResult = new StructAnalyzesResult();
                            analyzesResult.TotalEmails = number;
                            analyzesResult.TotalTimeConsuming = (int)(_stopwatch.ElapsedMilliseconds / 1000);
                            double speed = _stopwatch.ElapsedMilliseconds >= 1000 ? number / (_stopwatch.ElapsedMilliseconds / 1000) : 0;
                            analyzesResult.AnalysisSpeed = speed;

                            _doWorkArgs.Result = analyzesResult;
                        }
                        break;
                    }
                }

                #endregion

                #region read mail Subject and IncludeID
                string mailEntryID = recordSet.Fields["EntryID"].Value == null ? string.Empty : recordSet.Fields["EntryID"].Value.ToString();
                string mailSubject = recordSet.Fields["Subject"].Value == null ? string.Empty : recordSet.Fields["Subject"].Value.ToString();
                #endregion


                // MoveNext has to run before every continue, or the loop would read the same
                // record forever; a record with an empty EntryID is passed over without being
                // numbered.
                if (string.IsNullOrEmpty(mailEntryID))
                {
                    recordSet.MoveNext();
                    continue;
                }
                // The cursor advances right away, so the range checks and the stored-mail branch
                // below can continue without a MoveNext of their own.
                recordSet.MoveNext();
                number++;

                bool isExit = false;


                #region 消息分块处理
                if (number < start)
                {
                    continue;
                }

                if (number > end)
                {
                    break;
                }

                #endregion

                realNumber++;

                //第二步 分析邮件
                int markRecall = 0;
                int emailID = _relatedEmailBusiness.GetEmailID(mailEntryID, out markRecall);

                // Here any ID above -1 counts as stored, so an ID of 0 is reported rather than
                // analyzed, unlike the loops that test for above 0.
                if (emailID > -1)
                {
                    if (_backgroundWorker != null)
                    {
                        AnalyzeBackgroundWorker.DealCommand("RP02", number);
                        AnalyzeBackgroundWorker.DealCommand("RP03", mailSubject);
                        AnalyzeBackgroundWorker.DealCommand("RP05", emailID);

                    }
                    continue;

                }

                // isExit comes back true only when a cancellation was seen during a suspension
                // inside analyzeEmail.
                analyzeEmail(mailEntryID, storeID, emailID, number, out isExit);

                if (isExit)
                {
                    break;
                }

            }

            no = realNumber;

        }


        /// <summary>
        /// Walks the whole recordset from its first row. It numbers non-empty EntryIDs onward from
        /// currentNo and analyzes each one not yet stored. no returns the final number, so
        /// successive calls build a running total.
        /// </summary>
        private void analyzeRecordSet(Recordset recordSet, string storeID, int currentNo, out int no)
        {

            recordSet.MoveFirst();

            if (_log.IsDebugEnabled)
            {
                _log.Info("recordSet move First ");
            }


            int number = currentNo;

            //分析邮件
            while (!recordSet.EOF)
            {

                if (_log.IsDebugEnabled)
                {
                    _log.Debug("Start Analyze " + (number + 1).ToString() + " Email ***************************************************** \n");
                }

                #region 响应主界面的取消和暂停命令
                // TotalEmails here is number, which starts from currentNo; a cancellation during
                // the sent-items pass therefore reports the inbox and sent counts combined.
                if (_backgroundWorker != null)
                {
                    if (_backgroundWorker.CancellationPending)
                    {
                        _stopwatch.Stop();

                        _elmEngineContactBook.Save();
                        _elmEngine.CeMAnysis.EndParse();
                        disposeObject(_rdoSession);
                        disposeObject(_elmEngine);
                        disposeObject(_elmEngineContactBook);
                        
                        _log.Info("ELmService Dispose Object");
                        if (_doWorkArgs != null)
                        {
                            StructAnalyzesResult analyzesResult = new StructAnalyzesResult();
                            analyzesResult.TotalEmails = number;
                            analyzesResult.TotalTimeConsuming = (int)(_stopwatch.ElapsedMilliseconds / 1000);
                            double speed = _stopwatch.ElapsedMilliseconds >= 1000 ? number / (_stopwatch.ElapsedMilliseconds / 1000) : 0;
                            analyzesResult.AnalysisSpeed = speed;

                            _doWorkArgs.Result = analyzesResult;
                        }
                        break;
                    }
                }

                if (_log.IsDebugEnabled)
                {
                    _log.Info("backgroundWorker CancellationPending");
                }
                #endregion 

                #region read mail Subject and IncludeID
                // Null field values become empty strings; an empty EntryID is then skipped without
                // being counted.
                string mailEntryID = recordSet.Fields["EntryID"].Value == null ? string.Empty : recordSet.Fields["EntryID"].Value.ToString();
                string mailSubject = recordSet.Fields["Subject"].Value == null ? string.Empty : recordSet.Fields["Subject"].Value.ToString();
                #endregion

                if (_log.IsDebugEnabled)
                {
                    _log.Info("Read mail EntryID and Subject");
                }
            
                if (string.IsNullOrEmpty(mailEntryID))
                {
                    recordSet.MoveNext();
                    continue;
                }

                recordSet.MoveNext();
                if (_log.IsDebugEnabled)
                {
                    _log.Info("recordSet.MoveNext");
                }
            
                number++;

                bool isExit=false;
                //第二步 分析邮件
                int emailID = _relatedEmailBusiness.GetEmailID(mailEntryID);
                if (_log.IsDebugEnabled)
                {
                    _log.Info("check EmailID ");
                }
                // As in AnalyzeFolders, an ID above 0 means stored: the mail is reported with
                // RP02, RP03 and RP05 and not analyzed.
                if (emailID > 0)
                {
                    if (_backgroundWorker != null)
                    {
                        AnalyzeBackgroundWorker.DealCommand("RP02", number);
                        AnalyzeBackgroundWorker.DealCommand("RP03", mailSubject);
                        AnalyzeBackgroundWorker.DealCommand("RP05", emailID);
                                    
                    }
                    if (_log.IsDebugEnabled)
                    {
                        _log.Info("the email is analyzed ");
                    }
                    continue;
                }

                analyzeEmail(mailEntryID, storeID, emailID, number, out isExit);
                if (_log.IsDebugEnabled)
                {
                    _log.Debug("End Analyze " + number.ToString() + " Email ================================================ \n");
                }
                if (isExit)
                {
                    break;
                }

            }

            no = number;

        }

        /// <summary>
        /// Anlayze
        /// </summary>
        /// <param name="mailEntryID"></param>
        /// <param name="storeID"></param>
        /// <param name="emailID"></param>
        private void analyzeEmail(string entryID, string storeID, int emailID)
        {
            // Used for single mails: there is no suspension wait and no RP02 or RP03 from here,
            // only load and build, and a mail that cannot be read is ignored.
            RDOMail analyzeMail = _rdoMailManager.ReadRdoMail(entryID, storeID);
            if (analyzeMail == null)
            {
                return;
            }

            string subject = analyzeMail.Subject == null ? "[empty]" : analyzeMail.Subject;
            // The build raises the synthesizer events, so scoring and any RP05 report happen in
            // the handlers below, not here.
            _rdoMailSynthesizer.AnalyzeBuild(analyzeMail, emailID, true, false, _isSimpleAnalyzeCem);
        }

        #region  分析邮件 供第二版使用
        /// <summary>
        /// Waits out a suspension, then loads the mail, reports its number and subject, and builds
        /// it. isExit is set only on a cancellation during that wait. That path saves the contact
        /// book and ends parsing but, unlike the loop callers, does not release the COM objects.
        /// </summary>
        private void analyzeEmail(string entryID, string storeID, int emailID, int number, out bool isExit)
        {
            Stopwatch stopwatch = null;
            if (_log.IsDebugEnabled)
            {
                stopwatch = new Stopwatch();
                stopwatch.Start();
            }

            #region 响应主界面的取消和暂停命令
            isExit =false ;           

            while (AnalyzeBackgroundWorker. SuspensionPending)
            {
               
                if (_backgroundWorker.CancellationPending)
                {
                    _stopwatch.Stop();

                    _elmEngineContactBook.Save();
                    _elmEngine.CeMAnysis.EndParse();
                    if (_doWorkArgs != null)
                    {
                        StructAnalyzesResult analyzesResult = new StructAnalyzesResult();
                        analyzesResult.TotalEmails = number;
                        analyzesResult.TotalTimeConsuming = (int)(_stopwatch.ElapsedMilliseconds / 1000);
                        double speed = _stopwatch.ElapsedMilliseconds >= 1000 ? number / (_stopwatch.ElapsedMilliseconds / 1000) : 0;
                        analyzesResult.AnalysisSpeed = speed;

                        _doWorkArgs.Result = analyzesResult;
                    }
                    isExit = true;
                  
                    if (_log.IsDebugEnabled)
                    {
                        _log.Debug("AnalyzeBackgroundWorker SuspensionPending");
                    }
                    return ;
                }

                // Polls every 50 ms; here cancellation is noticed only while suspended, since the
                // callers check it themselves before each record.
                Thread.Sleep(50);
            }
            #endregion

            if (_log.IsDebugEnabled)
            {
                _log.Info("sart read mail");
            }
            RDOMail analyzeMail = _rdoMailManager.ReadRdoMail(entryID, storeID);
            if (_log.IsDebugEnabled)
            {
                _log.Info("end read mail tack time" + stopwatch.ElapsedMilliseconds.ToString());
            }

            // A mail that cannot be read returns without any progress report, although the caller
            // has already numbered it.
            if (analyzeMail == null)
            {
                return;
            }

            string subject = analyzeMail.Subject == null ? "[emapty]" : analyzeMail.Subject;
           
            
            //回调函数
            if (_backgroundWorker != null)
            {
                // A failure while sending progress is logged and does not stop the build below.
                try
                {
                     AnalyzeBackgroundWorker.DealCommand("RP02", number);
                     AnalyzeBackgroundWorker.DealCommand("RP03", subject);
                }
                catch (System.Exception ex)
                {
                    _log.Error(ex);
                }

            }
            if (_log.IsDebugEnabled)
            {
                _log.Debug("DealCommand Tack time " + stopwatch.ElapsedMilliseconds.ToString());
            }
            _rdoMailSynthesizer.AnalyzeBuild(analyzeMail, emailID, true, false, _isSimpleAnalyzeCem);
        }

        /// <summary>
        /// Takes an already loaded mail, as AnalyzeFolders and AnalyzeAutoReceived pass it. Its
        /// suspension loop has no cancellation check, so it returns only once the static flag
        /// clears.
        /// </summary>
        private void analyzeEmail(RDOMail mail, int emailID, int number)
        {

            Stopwatch stopwatch = null;
            if (_log.IsDebugEnabled)
            {
                stopwatch = new Stopwatch();
                stopwatch.Start();
            }
            while (AnalyzeBackgroundWorker.SuspensionPending)
            {

                Thread.Sleep(50);

                if (_log.IsDebugEnabled)
                {
                    _log.Debug("AnalyzeBackgroundWorker SuspensionPending");
                }
            }

            if (mail == null)
            {
                return;
            }

            // Only the debug log and RP03 use the subject; null shows as [empty].
            string subject = mail.Subject == null ? "[empty]" : mail.Subject;

            if (_log.IsDebugEnabled)
            {
                _log.Debug(number.ToString() + "   Subject: " + subject);
            }

            //回调函数
            if (_backgroundWorker != null)
            {
                try
                {
                    AnalyzeBackgroundWorker.DealCommand("RP02", number);
                    AnalyzeBackgroundWorker.DealCommand("RP03", subject);
                }
                catch (System.Exception ex)
                {
                    _log.Error(ex);
                }
            }

            if (_log.IsDebugEnabled)
            {
                _log.Debug("DealCommand Tack time " + stopwatch.ElapsedMilliseconds.ToString());
            }

            // isSimpleAnalyCem is passed by name; the other arguments match the other overloads.
            _rdoMailSynthesizer.AnalyzeBuild(mail, emailID, true, false, isSimpleAnalyCem: _isSimpleAnalyzeCem);
        }

        #endregion

        #region 处理分析异常
        /// <summary>
        /// Build failures are logged, then RP04 carries the exception message and RP05 is sent with
        /// -1 in place of a stored email ID.
        /// </summary>
        void _rdoMailSynthesizer_ElmEngineBuildingError(string rdoMailSubject, string rdoMailEntryID, Exception exBuild)
        {
            _log.Error(exBuild);
            if (_backgroundWorker != null)
            {
                //通知ELM分析
                AnalyzeBackgroundWorker.DealCommand("RP04", exBuild.Message);

                if (_log.IsDebugEnabled)
                {
                    _log.Debug("Service Send Command OneEmailAnalyzeComplated");
                }
                AnalyzeBackgroundWorker.DealCommand("RP05", -1);
            }
        }

        /// <summary>
        /// Same reporting as the building-error handler, for failures raised while the engine
        /// analyzes.
        /// </summary>
        void _rdoMailSynthesizer_ElmEngineAnalyzingError(Exception exAnalyze)
        {
            _log.Error(exAnalyze);
            if (_backgroundWorker != null)
            {
                //通知ELM分析
                AnalyzeBackgroundWorker.DealCommand("RP04", exAnalyze.Message);

                if (_log.IsDebugEnabled)
                {
                    _log.Debug("Service Send Command OneEmailAnalyzeComplated");
                }
                AnalyzeBackgroundWorker.DealCommand("RP05", -1);
            }
        }
        #endregion

        #region 邮件分析完成 高级统计和关系邮件统计
        ///// <summary>
        ///// 邮件算法分析完成
        ///// </summary>
        ///// <param name="relatedEmail"></param>
        void _rdoMailSynthesizer_ElmEngineBuildCompleted(RelatedEmail relatedEmail)
        {
            Stopwatch stopwatch = new Stopwatch();
            try
            {
                if (_log.IsDebugEnabled)
                {
                    stopwatch.Reset();
                    stopwatch.Start();
                    _log.Debug("Strart ScoreingEmail");
                }
                // Mails of the local kind are first scored as sent items. Every built mail then
                // gets reply/forward scoring and a queue state update, in that order, before any
                // progress is sent.
                if (relatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.local)
                {
                    _scoringStatistcian.ScoreingEmailSendBox(relatedEmail);
                }
                _scoringStatistcian.ScoreingReplyForwardEmail(relatedEmail);
                _queueStateMaintain.UpdateQueueAndQueueMemberState(relatedEmail);

                if (_backgroundWorker != null)
                {
                    if (_doWorkArgs != null)
                    {
                        // The DoWork Argument must be a StructAnalyzes.AnalyzeType; anything else
                        // makes this cast throw, and the catch logs it after scoring is done.
                        // Automatic receive and send runs get RP0500 with the email ID and
                        // EntryID; all other runs get RP05 with the ID.
                        StructAnalyzes.AnalyzeType analyzeType = (StructAnalyzes.AnalyzeType)_doWorkArgs.Argument;
                        if (analyzeType.Type == EnumAnalyzes.AnalyzeType.AutoReceived || analyzeType.Type == EnumAnalyzes.AnalyzeType.AutoSend)
                        {

                            string[] spliteEmailIDEntryID = { relatedEmail.EmailID.ToString(), relatedEmail.EntryID };
                            AnalyzeBackgroundWorker.DealCommand("RP0500", spliteEmailIDEntryID);
                        }
                        else
                        {
                            if (_log.IsDebugEnabled)
                            {
                                _log.Debug("Service Send Command OneEmailAnalyzeComplated");
                            }
                            AnalyzeBackgroundWorker.DealCommand("RP05", relatedEmail.EmailID);
                        }

                    }

                }

            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
            finally
            {
                if (_log.IsDebugEnabled)
                {
                    stopwatch.Stop();
                    _log.Debug("ScoreingEmail tack time " + stopwatch.ElapsedMilliseconds.ToString());
                    _log.Debug("End ScoreingEmail");
                }
            }
        }
        #endregion

        #endregion

        #region 释放单个DLL

        #region 强制释放COM对象
        /// <summary>
        /// ReleaseComObject returns the remaining reference count, so the loop repeats until it
        /// reaches 0 and the wrapper lets go of the COM object fully; a count of 3 takes three
        /// calls. Null and non-COM objects are ignored. Setting obj to null clears only the
        /// parameter, so the caller's field still refers to the released wrapper.
        /// </summary>
        private void disposeObject(object obj)
        {
            try
            {
                //强制释放对象
                if (obj == null || !Marshal.IsComObject(obj))
                    return;
                int count;
                for (count = Marshal.ReleaseComObject(obj);
                count > 0;
                count = Marshal.ReleaseComObject(obj))
                { /*这是必须的，详细请参考微软技术支持文章：Office 多线程应用程序开发问题*/
                }
            }
            catch
            {
                // Exceptions from the release are rethrown to the caller unchanged.
                throw;
            }
            finally
            {
                obj = null;
            }

        }
        #endregion

        #region 测试程序
        private void GetCup()
        {
            // The counter is the total processor time on the local machine; the first NextValue on
            // such a rate counter returns 0 because it has no earlier sample to compare with.
            PerformanceCounter processorCounter = new PerformanceCounter("Processor", "% Processor Time", "_Total");
            processorCounter.MachineName = ".";
            processorCounter.NextValue();
            

                
        }
        #endregion
        #endregion


    }
  
}
