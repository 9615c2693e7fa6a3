/*
 * Runs a mail analysis service that takes request codes from a command listener, starts the
 * matching analysis on one of two background workers, and reports state and results back through a
 * command transmitter. Each analysis class is built from an AnalyzeType value that travels from
 * the request handler through AnalyzeBackgroundWorker.Analyze into the BackgroundWorker's DoWork,
 * and comes back in the completion events. Changing ServiceWorkState writes a registry stop flag
 * and sends RP10, RP11 or RP12, so state changes double as client notifications. Pausing only sets
 * a static flag shared by every worker instance. A sixty-second timer starts automatic
 * received-mail runs when both workers are idle. PerformanceMonitors samples CPU use on a UI timer
 * and raises a warning event.
 */
using System;

using System.Threading;
using System.ComponentModel;
using System.Data;
using EvveNex.ServiceCommand;
using GarneVo.DataOperator;
using GarneVo.Utils;
using log4net;
using System.Reflection;
using System.IO;
using System.Diagnostics;

namespace EvveNex.AnalyzeService
{
    /// <summary>
    /// 邮件分析服务
    /// </summary>
    public class AnalyzeService
    {
        /// <summary>
        /// Static, yet reassigned by every AnalyzeService constructor; all instances log through
        /// the last logger created.
        /// </summary>
        private static ILog _log = null;
        //信息发送
        private ServiceCommandTransmitter _commandTransmitter = null;
        //信息监听
        private ServiceCommandListener _commandListener = null;
        //分析周期定时器
        private System.Threading.Timer _autoReceivedAnalyzeTimer = null;
        /// <summary>
        /// Holds the delegate handed to the timer in StartService; the timer keeps its own
        /// reference to it.
        /// </summary>
        private TimerCallback _autoReceivedAnalyzeTimerCallBack = null;
        //简要分析线程对象 Simple：简要
        private AnalyzeBackgroundWorker _analyzeBackGroundWorker = null;
        /// <summary>
        /// Manual runs (simple, full, default store) use _analyzeBackGroundWorker, while
        /// single-mail, monitor and timer runs use this worker, so a manual run and an automatic
        /// run can be active at the same time.
        /// </summary>
        private AnalyzeBackgroundWorker _autoAnalyzeBackGroundWorker = null;
        //工作状态 
        private AnalyzeServiceWorkState _serviceWorkState;

        /// <summary>
        /// 分析邮件状态
        /// </summary>
        public AnalyzeServiceWorkState ServiceWorkState
        {
            get
            {
                return _serviceWorkState;
            }
            // Every assignment, even of the value already held, writes the registry flag and sends
            // a command; code that only wants to read or seed the state uses _serviceWorkState
            // directly.
            set
            {
                _serviceWorkState = value;
                //当修改工作状态后发送统一命令
                switch (_serviceWorkState)
                {
                    case AnalyzeServiceWorkState.Free:
                        // A free service has nothing paused, so a run that a pause caught goes on.
                        AnalyzeBackgroundWorker.CancelSuspendAsync();
                        // Clears the registry stop flag so nothing outside the worker still treats
                        // the service as stopped.
                        RegisterUtils.SetElmAnalyzingStop(false);
                        _log.Info(@"Sevice Send Command RP10 Service State Free");
                        _commandTransmitter.SendCommand("RP10", null);
                        break;
                    case AnalyzeServiceWorkState.Analyzing:
                        RegisterUtils.SetElmAnalyzingStop(false);
                        _log.Info(@"Sevice Send Command RP11 Service State Analyzing ");
                        _commandTransmitter.SendCommand("RP11", null);
                        break;
                    case AnalyzeServiceWorkState.Pasue:
                        // Free and Analyzing clear the registry stop flag and only Pasue sets it.
                        RegisterUtils.SetElmAnalyzingStop(true);
                        _log.Info(@"Sevice Send Command RP12 Service State Pasue ");
                        _commandTransmitter.SendCommand("RP12", null);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 60 * 1000 = 60000 ms, used in StartService as both the first delay and the repeat period
        /// of the auto-analysis timer.
        /// </summary>
        private int _defatulAutoReceivedTime = 60 * 1000; //60秒
        
        /// <summary>
        /// 构造方法
        /// </summary>
        public AnalyzeService()
        {
            // 使用完整的资料
            string fullClassName = MethodBase.GetCurrentMethod().DeclaringType.FullName;          
            // The logger is named after the full type name of AnalyzeService, taken by reflection.
            _log = LogManager.GetLogger(fullClassName);

            _analyzeBackGroundWorker = new AnalyzeBackgroundWorker();
            _autoAnalyzeBackGroundWorker = new AnalyzeBackgroundWorker();
            // Both workers feed this one completion handler, so it must tell runs apart by
            // analyzeType.Type instead of by sender.
            _analyzeBackGroundWorker.AnalyCompleted += new AnalyzeBackgroundWorker.DelegateAnalyCompleted(analyzeBackGroundWorker_AnalyCompleted);
            // Only the manual worker has AnalyBlocked wired, so a cancelled automatic run raises
            // no event here and sends nothing to the client.
            _analyzeBackGroundWorker.AnalyBlocked += new AnalyzeBackgroundWorker.DelegateAnalyBlocked(_analyzeBackGroundWorker_AnalyBlocked);

            _autoAnalyzeBackGroundWorker.AnalyCompleted += new AnalyzeBackgroundWorker.DelegateAnalyCompleted(analyzeBackGroundWorker_AnalyCompleted);
            
            _commandListener = new ServiceCommandListener();
            _commandListener.CommandReceived += new ServiceCommandListener.EventCommandReceived(_commandListener_CommandReceived);

            _commandTransmitter = new ServiceCommandTransmitter();
            _commandTransmitter.SendCommandCompleted += new ServiceCommandTransmitter.EventSendCommandCompleted(_commandTransmitter_SendCommandCompleted);

            // Seeds the field and not the property, so building the service sends no RP10 and
            // leaves the registry flag untouched.
            _serviceWorkState = AnalyzeServiceWorkState.Free;



        }

        /// <summary>
        /// Just For Test
        /// </summary>
        private void TestData()
        {
            // Runs only when the working database file named in the registry exists; otherwise it
            // does nothing.
            string dbPath = GarneVo.Utils.RegisterUtils.GetWorkingDBPath();
            if (System.IO.File.Exists(dbPath))
            {
                IDataBaseOperator dataBaseOperator = new SqlLiteDataOperator();
                _log.Info("begin read test data");
                // Opens the database as SQLite, with UTF-16 string encoding turned on in the
                // connection string.
                string connectString = "data source= " + dbPath + ";useutf16encoding=True";
                dataBaseOperator.ConnectDB(connectString);


                //读取数据
                string sql = @"SELECT Email as MemberText FROM ContactEmail as PowerMemberText  Where email not in('staff01@vendor.example') " +
                                         " ORDER BY score desc Limit 0,10;" +
                                        "select Distinct MemberText  from customQueueMember as CustomMemberText";

                try
                {
                    DataSet ds = new DataSet();


                    // The query string holds two statements, so the DataSet gets two tables; both
                    // expose a column named MemberText, which lets the loop below read either
                    // table the same way.
                    ds = dataBaseOperator.GetDataSet(sql);



                    string memberText = string.Empty;
                    string email = string.Empty;
                    foreach (DataTable dt in ds.Tables)
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                           email = dr["MemberText"].ToString();
                           if (!string.IsNullOrEmpty(email))
                           {
                               // Builds a quoted, comma-terminated list; for rows "a@x" and "b@y"
                               // the result is "'a@x','b@y',". Null or empty addresses are
                               // skipped.
                               memberText = memberText + "'" + email + "',";
                           }                            
                        }
                        
                    }
                    if (!string.IsNullOrEmpty(memberText))
                    {
                    sql = @"SELECT   EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead,isReplied, Size  " +
                            "FROM Email where FromAddress in " + " (" +
                            " 'contact01@client.example'," +
                            "'contact02@client.example'," +
                            "'contact03@partner.example'," +
                            "'contact04@client.example'," +
                            "'contact05@client.example'," +
                            "'staff02@vendor.example'," +
                            "'contact06@client.example'," +
                            "'contact07@client.example'," +
                            "'contact08@dealer.example'," +
                            "'contact09@client.example') " +
                            " AND ReceivedDateTime >= 0 And EmailType =0 ";

                    // Second query: mails with EmailType 0 from a fixed set of sender addresses.
                    DataTable dtTest = dataBaseOperator.GetDataTable(sql);
                    }
                   
                    _log.Info("end read test data");
                }
                catch (Exception ex)
                {
                    // Any database failure is logged and not rethrown, so the caller cannot see
                    // it.
                    _log.Error(ex);
                }
               
            }


        }

        #region 服务启动，停止等方法
        /// <summary>
        /// 启动分析服务
        /// </summary> 
        public void StartService()
        {
            // Registry limits are loaded into Analyze's static settings before the timer exists,
            // so even the first automatic run uses them.
            initService();
            //创建分析周期计时对象触发分析线程
            _autoReceivedAnalyzeTimerCallBack = new TimerCallback(AutoAnalyze);
            // The first tick comes 60000 ms after start and then every 60000 ms. Callbacks run on
            // thread-pool threads, so AutoAnalyze can run at the same time as command handling.
            _autoReceivedAnalyzeTimer = new System.Threading.Timer(_autoReceivedAnalyzeTimerCallBack, null, _defatulAutoReceivedTime, _defatulAutoReceivedTime);
            //创建监听命令对象
            _commandListener.StartListener();
        }

        /// <summary>
        /// 结束分析服务
        /// </summary>
        public void EndService()
        {
            //结束分析
            StopAnalyze();
            //销毁监听命令对象
            _autoReceivedAnalyzeTimerCallBack -= new TimerCallback(AutoAnalyze);
            // The timer callback is removed from the delegate field, but the Timer object keeps
            // its own reference: the process ends itself.
            _commandListener.TurnOffListener();
            // Terminates the whole process, so this is the last step of EndService; nothing after
            // it would run.
            killOneself();
        }

        /// <summary>
        /// 暂停分析
        /// </summary>
        public void PauseAnalyze()
        {
            // Pausing is only valid while Analyzing; in any other state the request is ignored and
            // nothing is sent. The flag is set before the state change so the client hears RP12
            // after the pause is in effect.
            if (_serviceWorkState == AnalyzeServiceWorkState.Analyzing)
            {
                AnalyzeBackgroundWorker.SuspendAsync();
                ServiceWorkState = AnalyzeServiceWorkState.Pasue;
            }
        }

        /// <summary>
        /// 继续分析
        /// </summary>
        public void ContinueAnalyze()
        {
            if (_serviceWorkState == AnalyzeServiceWorkState.Pasue)
            {
                // Clears the shared pause flag and then broadcasts RP11; a request that comes when
                // the service is not paused does nothing.
                AnalyzeBackgroundWorker.CancelSuspendAsync();
                ServiceWorkState = AnalyzeServiceWorkState.Analyzing;
            }
        }

        /// <summary>
        /// 停止分析
        /// </summary>
        public void StopAnalyze()
        {
            // CancelAsync only raises the workers' cancellation request, and a run stops only when
            // its analysis code notices it. State is not changed here. A manual run that ends as
            // cancelled is reported through AnalyBlocked, which sets Free.
            if (_analyzeBackGroundWorker.BackgroundWorker != null)
            {
                if (_analyzeBackGroundWorker.BackgroundWorker.IsBusy)
                {

                    _analyzeBackGroundWorker.BackgroundWorker.CancelAsync();
                     
                }
            }

            if (_autoAnalyzeBackGroundWorker.BackgroundWorker != null)
            {
                if (_autoAnalyzeBackGroundWorker.BackgroundWorker.IsBusy)
                {
                    _autoAnalyzeBackGroundWorker.BackgroundWorker.CancelAsync();
                }
            }
                         
        }

        #endregion

        #region 消息事件
        /// <summary>
        /// 接收到消息事件
        /// </summary>
        /// <param name="receivedCommand"></param>
        private void _commandListener_CommandReceived(EvveNex.Command.CommondStructure receivedCommand)
        {
            // Handles request codes from the listener on the listener's callback. Long work is
            // pushed to the workers, so this returns quickly.
            switch (receivedCommand.Code)
            {
                //RQ01 收集分析简要信息
                case "RQ01":
                    _log.Info(@"Clent Request Simple Analyze");
                    SimpleAnalyze();
                    break;
                //RQ02 分析默认存储信息
                case "RQ02":
                    _log.Info(@"Clent Request Analyze Default Store");
                    AnalyzeDefaultStore();
                    break;
                //RQ03 全部分析
                case "RQ03":
                    _log.Info(@"Clent Request Full Analyze");
                    FullAnalyze();
                    break;
                //RQ04 分析选定文件夹（从list对象中获取邮箱信息）
                case "RQ04":
                    _log.Info(@"Clent Request Choose Analyze");
                    // RQ04 is logged but starts nothing.
                    break;
                //RQ05 分析单独一封邮件
                case "RQ05":
                    // RQ05 parameters must be a string array holding the entry id at index 0 and
                    // the store id at index 1; any other shape throws from here into the listener.
                    string[] r05 = (string[])receivedCommand.CommondParas;
                    string oneEmailEntryId = r05[0];
                    string oneEmailStoreId = r05[1];
                    _log.Info(@"Clent Request Only One Analyze");
                    OnlyOneAnalyze(oneEmailEntryId,oneEmailStoreId);
                    break;
                //RQ0500 实时监控 邮件接收分析
                case "RQ0500":
                    string[] r0500 = (string[])receivedCommand.CommondParas;
                    string autoReceivedEntryId = r0500[0];
                    string autoReceivedStoreId = r0500[1];
                    // The monitor requests go to the automatic worker without any busy check, so
                    // they queue behind a running automatic run instead of being refused.
                    AutoReceived(autoReceivedEntryId, autoReceivedStoreId);
                    _log.Info(@"Clent Request Auto Received Analyze");
                    break;

                //RQ0501 实时监控 邮件发送分析
                case "RQ0501":
                    string[] r0501 = (string[])receivedCommand.CommondParas;
                    string autoSendEntryId = r0501[0];
                    string autoSendStoreId = r0501[1];
                    AutoSend(autoSendEntryId, autoSendStoreId);
                    _log.Info(@"Clent Request Auto Send Analyze");
                    break;
                //RQ06 暂停分析
                case "RQ06":
                    _log.Info(@"Clent Request Pause Analyze");
                    PauseAnalyze();
                    break;
                //RQ07 继续分析
                case "RQ07":
                    _log.Info(@"Clent Request Continue Analyze");
                    ContinueAnalyze();
                    break;
                //RQ08 停止分析
                case "RQ08":
                    _log.Info(@"Clent Request Stop Analyze");
                    StopAnalyze();
                    break;
                //RQ09 获取服务分析进度
                case "RQ09":
                  // RQ09 is only logged; no progress reply is sent.
                  _log.Info(@"Clent Request Disply Service Progress");
                    break;
                //结束程序
                case "RQ10":
                    _log.Info(@"Clent Request Close ElmService");
                    // Ends the service, and its process, from inside the listener's own callback.
                    EndService();
                    break;
                default:
                    // Unknown codes are logged as warnings and otherwise ignored.
                    _log.Warn(@"Clent Request " + receivedCommand.Code);
                    break;
            }
        }

        /// <summary>
        /// 发送命令完毕
        /// </summary>
        /// <param name="command"></param>
        private void _commandTransmitter_SendCommandCompleted(string command)
        {
        }
        #endregion

        #region 分析完成
        /// <summary>
        /// For SimpleAnalyze, FullAnalyze and AnalyzeDefaultStoreFolders it sends RP06 with the
        /// statistics and then sets Free, which sends RP10. AutoReceived and AutoSend send RP06 but
        /// leave the state alone. OnlyOneEmail matches no branch and gets only the closing RP07.
        /// </summary>
        private void analyzeBackGroundWorker_AnalyCompleted(StructAnalyzes.AnalyzeType analyzeType, int totalTimeConsuming, int totalEmails, double analysisSpeed)
        {
            _log.Info(@"Service Send Command RP06");
            string serviceCompTypeDesc = string.Empty;
            if (analyzeType.Type == EnumAnalyzes.AnalyzeType.SimpleAnalyze)
            {
                //简要分析
                serviceCompTypeDesc = "SimpleAnalyze";
                // Payload order is type name, time, mail count, speed; for a 120 / 300 / 2.5
                // result it is {"SimpleAnalyze","120","300","2.5"}. The double is formatted with
                // the current culture.
                string[] resultValueCollection6 = new string[] { serviceCompTypeDesc, totalTimeConsuming.ToString(), totalEmails.ToString(), analysisSpeed.ToString() };
                //发送服务分析完毕命令给客户端 并带上统计结果
                _commandTransmitter.SendCommand("RP06", resultValueCollection6);
                _log.Info(@"Service send Command SimpleAnalyze ServiceComlated");
                ServiceWorkState = AnalyzeServiceWorkState.Free;
            }
            else if (analyzeType.Type == EnumAnalyzes.AnalyzeType.FullAnalyze)
            {
                //全文分析
                serviceCompTypeDesc = "FullAnalyze";
                string[] resultValueCollection6 = new string[] { serviceCompTypeDesc, totalTimeConsuming.ToString(), totalEmails.ToString(), analysisSpeed.ToString() };
                //发送服务分析完毕命令给客户端 并带上统计结果
                _commandTransmitter.SendCommand("RP06", resultValueCollection6);
                _log.Info(@"Service send Command FullAnalyze ServiceComlated");
                ServiceWorkState = AnalyzeServiceWorkState.Free;
            }
            else if (analyzeType.Type == EnumAnalyzes.AnalyzeType.AnalyzeDefaultStoreFolders)
            {
                serviceCompTypeDesc = "AnalyzeDefaultStoreFolders";
                string[] resultValueCollection6 = new string[] { serviceCompTypeDesc, totalTimeConsuming.ToString(), totalEmails.ToString(), analysisSpeed.ToString() };
                //发送服务分析完毕命令给客户端 并带上统计结果
                _commandTransmitter.SendCommand("RP06", resultValueCollection6);
                _log.Info(@"Service send Command AnalyzeDefaultStoreFolders ServiceComlated");
                ServiceWorkState = AnalyzeServiceWorkState.Free;
                
            }
            else if (analyzeType.Type == EnumAnalyzes.AnalyzeType.AutoReceived)
            {
                serviceCompTypeDesc = "AutoReceived";
                string[] resultValueCollection6 = new string[] { serviceCompTypeDesc, totalTimeConsuming.ToString(), totalEmails.ToString(), analysisSpeed.ToString() };
                //发送服务分析完毕命令给客户端 并带上统计结果
                _commandTransmitter.SendCommand("RP06", resultValueCollection6);
                _log.Info(@"Service send Command AutoSendReceived ServiceComlated");
                
            }
            else if (analyzeType.Type == EnumAnalyzes.AnalyzeType.AutoSend)
            {
                serviceCompTypeDesc = "AutoSend";
                string[] resultValueCollection6 = new string[] { serviceCompTypeDesc, totalTimeConsuming.ToString(), totalEmails.ToString(), analysisSpeed.ToString() };
                //发送服务分析完毕命令给客户端 并带上统计结果
                _commandTransmitter.SendCommand("RP06", resultValueCollection6);
                _log.Info(@"Service send Command AutoSendReceived ServiceComlated");
               
            }
            // Sent after every completed run with an empty string, and also used by isCanAnalyze
            // with a text message.
            _commandTransmitter.SendCommand("RP07", string.Empty);
        }
        /// <summary>
        /// 分析过程中由于某些问题 被拦截的线程，将退出分析 并通知客户端
        /// </summary>
        /// <param name="analyzeType"></param>
        private void _analyzeBackGroundWorker_AnalyBlocked(StructAnalyzes.AnalyzeType analyzeType)
        {
            // A cancelled manual run sends RP0600, then becomes Free (RP10), then sends RP07, so
            // the client sees the same closing RP07 as after a normal finish.
            _log.Info(@"Service Send Command RP0600");
            string serviceCompTypeDesc = string.Empty;
            _commandTransmitter.SendCommand("RP0600",null);
            ServiceWorkState = AnalyzeServiceWorkState.Free;
            _commandTransmitter.SendCommand("RP07",string.Empty);
        }
        #endregion

        #region 系统监控线程
        private void _monitorsBackGroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
        }
        private void _monitorsBackGroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Writes only to debug output and has no effect on the service.
            Debug.Print(@"End Monitors");
        }

        private void _monitors_CpuWarning(float cpuRate)
        {
            // Its signature matches PerformanceMonitors.delegateCpuWarning, so it could be
            // attached to CpuWarning; it only prints the rate.
            Debug.Print(cpuRate.ToString());
        }
 
        #endregion

        #region 分析相关方法
        /// <summary>
        /// 简单分析 简要分析
        /// </summary>
        public void SimpleAnalyze()
        {
            // If the manual worker is busy, isCanAnalyze has already sent RP07 and nothing
            // changes. Otherwise the state moves to Analyzing (RP11) before the run is queued, so
            // the client hears Analyzing first.
            if (isCanAnalyze())
            {
                StructAnalyzes.AnalyzeType analyzeType = new StructAnalyzes.AnalyzeType();
                analyzeType.Type = EnumAnalyzes.AnalyzeType.SimpleAnalyze;
                analyzeType.isSimpleAnalyzeCem = true;
                ServiceWorkState = AnalyzeServiceWorkState.Analyzing;
                _analyzeBackGroundWorker.Analyze(analyzeType);
                
            }
            
       }

        /// <summary>
        /// 全文分析
        /// </summary>
        public void FullAnalyze()
        {
            if (isCanAnalyze())
            {
                StructAnalyzes.AnalyzeType analyzeType = new StructAnalyzes.AnalyzeType();
                analyzeType.Type = EnumAnalyzes.AnalyzeType.FullAnalyze;
                // Every request type built in this class sets isSimpleAnalyzeCem to true.
                analyzeType.isSimpleAnalyzeCem = true;
                ServiceWorkState = AnalyzeServiceWorkState.Analyzing;
                _analyzeBackGroundWorker.Analyze(analyzeType);
               
            }
        }

        /// <summary>
        /// 分析默认存储
        /// </summary>
        public void AnalyzeDefaultStore()
        {
            if (isCanAnalyze())
            {
                StructAnalyzes.AnalyzeType analyzeType = new StructAnalyzes.AnalyzeType();
                analyzeType.Type = EnumAnalyzes.AnalyzeType.AnalyzeDefaultStoreFolders;
                analyzeType.isSimpleAnalyzeCem = true;
                ServiceWorkState = AnalyzeServiceWorkState.Analyzing;
                _analyzeBackGroundWorker.Analyze(analyzeType);
            }
        }


        /// <summary>
        /// 分析单独一封邮件
        /// </summary>
        public void OnlyOneAnalyze(string entryID, string storeID)
        {
            // Does not check isCanAnalyze and does not change ServiceWorkState; it goes to the
            // automatic worker, which queues it if a run is already going on there.
            StructAnalyzes.AnalyzeType analyzeType = new StructAnalyzes.AnalyzeType();
            analyzeType.Type = EnumAnalyzes.AnalyzeType.OnlyOneEmail;
            analyzeType.isSimpleAnalyzeCem = true;
            string[] arg_entryAndStoreId = new string[] { entryID, storeID };
            analyzeType.Argument = arg_entryAndStoreId;
            _autoAnalyzeBackGroundWorker.Analyze(analyzeType);
        }

        /// <summary>
        /// 邮件接收自动监听分析
        /// </summary>
        public void AutoReceived(string entryID,string storeID)
        {
            StructAnalyzes.AnalyzeType analyzeType = new StructAnalyzes.AnalyzeType();
            analyzeType.Type = EnumAnalyzes.AnalyzeType.AutoReceived;
            analyzeType.isSimpleAnalyzeCem = true;
            // Packs entry id then store id, the order the DoWork handler reads back for its
            // string-array branch.
            string[] arg_entryAndStoreId = new string[] { entryID, storeID };
            analyzeType.Argument = arg_entryAndStoreId;
            _autoAnalyzeBackGroundWorker.Analyze(analyzeType);
        }
        /// <summary>
        /// 邮件发送监听线程
        /// </summary>
        public void AutoSend(string entryID, string storeID)
        {
            StructAnalyzes.AnalyzeType analyzeType = new StructAnalyzes.AnalyzeType();
            analyzeType.Type = EnumAnalyzes.AnalyzeType.AutoSend;
            analyzeType.isSimpleAnalyzeCem = true;
            string[] arg_entryAndStoreId = new string[] { entryID, storeID };
            analyzeType.Argument = arg_entryAndStoreId;
            _autoAnalyzeBackGroundWorker.Analyze(analyzeType);
        }

        /// <summary>
        /// 自动分析,由定时器触发，会判重 避免分析间隔内忙碌没有分析完造成耗时过长
        /// </summary>
        /// <param name="value"></param>
        private void AutoAnalyze(object value)
        {
            // Skips the tick if either worker is busy, so a slow run is not stacked with timer
            // requests; one tick with both idle starts one run.
            if (_autoAnalyzeBackGroundWorker != null && _autoAnalyzeBackGroundWorker.BackgroundWorker != null)
            {
                if (_autoAnalyzeBackGroundWorker.BackgroundWorker.IsBusy)
                {
                    return;
                }
            }

            if (_analyzeBackGroundWorker != null && _analyzeBackGroundWorker.BackgroundWorker != null)
            {
                if (_analyzeBackGroundWorker.BackgroundWorker.IsBusy)
                {
                    return;
                }
            }
            StructAnalyzes.AnalyzeType analyzeType = new StructAnalyzes.AnalyzeType();
            // No Argument is set, so this run has no entry or store id, and ServiceWorkState stays
            // as it is.
            analyzeType.Type = EnumAnalyzes.AnalyzeType.AutoReceived;
            analyzeType.isSimpleAnalyzeCem = true;
            _autoAnalyzeBackGroundWorker.Analyze(analyzeType);
        }

        #endregion

        #region 公共辅助方法
        /// <summary>
        /// 判断是否可以分析,分析时不可再分析
        /// </summary>
        /// <returns></returns>
        private bool isCanAnalyze()
        {
            // Only the manual worker is checked; a worker that has never run (null) counts as
            // idle.
            if (_analyzeBackGroundWorker.BackgroundWorker != null)
            {
                if (_analyzeBackGroundWorker.BackgroundWorker.IsBusy)
                {
                    // The refusal goes out as RP07 carrying a text message instead of an empty
                    // string.
                    _commandTransmitter.SendCommand("RP07", @"正在分析,请等待结束后再进行分析.");
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Process.Kill ends this process at once, so no code after the call in EndService and no
        /// cleanup of the listener or timer runs. Failures to get or kill the process are only
        /// logged.
        /// </summary>
        private void killOneself()
        {
            
            try
            {
                Process p = Process.GetCurrentProcess();
                if (p != null)
                {
                    p.Kill();
                }
            }
            catch (Exception ke)
            {

                _log.Error(ke);
            }
           

        }

        #endregion

        /// <summary>
        /// 从注册表中获取配置
        /// </summary>
        private void initService()
        {
            //Simple Analyze Max Count
            Analyze.InBoxMaxEmails = GarneVo.Utils.RegisterUtils.GetAnalyzeInBoxMaxEmails();
            // The value just read is written straight back, so the registry afterwards holds
            // whatever the getter returned for each setting.
            GarneVo.Utils.RegisterUtils.SetAnalyzeInBoxMaxEmails(Analyze.InBoxMaxEmails);
            _log.Info(@"Set and Get Simple Analyze InBox Max Emails");
            //每次分析邮件最大数量
            Analyze.SendBoxMaxEmails = GarneVo.Utils.RegisterUtils.GetAnalyzeSendBoxMaxEmails();
            GarneVo.Utils.RegisterUtils.SetAnalyzeSendBoxMaxEmails(Analyze.SendBoxMaxEmails);
            _log.Info(@"Set and Get Simple Analyze SendBox Max Emails");
            //Cpu的使用率警告值
            Analyze.cpuWarningBenchmark = GarneVo.Utils.RegisterUtils.GetCpuWarningBenchmark();
            GarneVo.Utils.RegisterUtils.SetCpuWarningBenchmark(Analyze.cpuWarningBenchmark);
            _log.Info(@"Set and Get Cpu Warning Benchmark");
        }



    }
    /// <summary>
    /// 分析方式
    /// </summary>
    public class EnumAnalyzes
    {
        /// <summary>
        /// Declaration order gives FullAnalyze 0 through AutoSend 5; code in this class compares
        /// names, not numbers.
        /// </summary>
        public enum AnalyzeType
        {
            /// <summary>
            /// 全部分析 收发箱 及 非默认Store 首先分析默认存储
            /// </summary>
            FullAnalyze,

            /// <summary>
            /// 分析默认存储中的文件夹
            /// </summary>
            AnalyzeDefaultStoreFolders,

            /// <summary>
            /// 简单分析 只分析默认存储口令 及 一些特别文件夹 收件箱
            /// </summary>
            SimpleAnalyze,

            /// <summary>
            /// 分析单独一封邮件
            /// </summary>
            OnlyOneEmail,

            /// <summary>
            /// 自动监听的邮件接收分析
            /// </summary>
            AutoReceived,
            /// <summary>
            /// 自动监听的邮箱发送分析
            /// </summary>
            AutoSend
        }
    }

    /// <summary>
    /// 分析结构体
    /// </summary>
    public class StructAnalyzes
    {
        /// <summary>
        /// 枚举与参数
        /// </summary>
        public struct AnalyzeType
        {

            /// <summary>
            /// 分析的枚举
            /// </summary>
            public EnumAnalyzes.AnalyzeType Type;

            /// <summary>
            /// 是否针对简单分析的情况
            /// </summary>
            public bool isSimpleAnalyzeCem;

            /// <summary>
            /// 分析参数（EntryID 与 StoreID）
            /// </summary>
            public object Argument;

        }

        /// <summary>
        /// 进度状态信息 
        /// </summary>
        public struct ProgressStatus
        {
            /// <summary>
            /// Plain string fields with no logic here; they start as null in a default struct.
            /// </summary>
            public string Subject;
            public string Progress;
            public string ErrorDescription;
            public string ErrorMailEntryID;
        }

    }

    /// <summary>
    /// 用户返回结果统计
    /// </summary>
    public class StructAnalyzesResult
    {
        /// <summary>
        /// 总分析时间
        /// </summary>
        public int TotalTimeConsuming = 0;
        /// <summary>
        /// 总邮件数
        /// </summary>
        public int TotalEmails = 0;
        /// <summary>
        /// 分析速度
        /// </summary>
        public double AnalysisSpeed = 0;
    }
    
   

    /// <summary>
    /// 分析线程
    /// </summary>
    public class AnalyzeBackgroundWorker
    {
        #region 分析完毕处理
        /// <summary>
        /// Completion reports the run's own AnalyzeType with the three statistics from
        /// StructAnalyzesResult, or zeros when there is no result.
        /// </summary>
        public delegate void DelegateAnalyCompleted(StructAnalyzes.AnalyzeType analyzeType,int totalTimeConsuming, int totalEmails, double analysisSpeed);
        public event DelegateAnalyCompleted AnalyCompleted;

        public delegate void DelegateAnalyBlocked(StructAnalyzes.AnalyzeType analyzeType);
        /// <summary>
        /// Raised instead of AnalyCompleted when a run ends as cancelled.
        /// </summary>
        public event DelegateAnalyBlocked AnalyBlocked;
        

        internal delegate void delegateDealCommand(string commandName, object value);
        /// <summary>
        /// Static and reassigned by every AnalyzeBackgroundWorker constructor, so calls through it
        /// use the transmitter of the most recently built worker.
        /// </summary>
        internal static delegateDealCommand DealCommand;
        /// <summary>
        /// 异步完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Nothing is raised unless AnalyCompleted has a subscriber; in that case even a
            // cancelled run does not reach AnalyBlocked.
            _log.Info(@"End BackgroundWorker");
            if (AnalyCompleted != null)
            {
                StructAnalyzesResult analyzesResult = null;
                int totalTimeConsuming = 0;
                int totalEmails = 0;
                double analysisSpeed = 0;
                if (!e.Cancelled)
                {
                    // A null or missing result leaves the three values at 0, and a run with no
                    // result still reports completion.
                    analyzesResult = (StructAnalyzesResult)e.Result;
                    if (analyzesResult != null)
                    {
                        totalTimeConsuming = analyzesResult.TotalTimeConsuming;
                        totalEmails = analyzesResult.TotalEmails;
                        analysisSpeed = analyzesResult.AnalysisSpeed;
                    }
                    // currentAnalyzeType still belongs to the run that just ended, because a
                    // request that comes during a run is queued and only replaces the value after
                    // this handler returns.
                    AnalyCompleted(currentAnalyzeType, totalTimeConsuming, totalEmails, analysisSpeed);
                }
                else
                {
                    if (AnalyBlocked != null)
                    {
                        AnalyBlocked(currentAnalyzeType);
                    }
                    
                }
            }
        }
        #endregion

        #region 暂停分析

        //异步暂停标记
        private static bool _suspensionPending;

        /// <summary>
        /// 异步标记 是否异步暂停
        /// </summary>
        public static bool SuspensionPending
        {
            get
            {
                // Static, so every worker instance shares one pause state; pausing the manual run
                // also affects the automatic worker.
                return _suspensionPending;
            }
        }
        #endregion

        /// <summary>
        /// 定义线程对象
        /// </summary>
        private BackgroundWorker backgroundWorker = null;
        /// <summary>
        /// Null until the first Analyze call, then the most recent BackgroundWorker; callers check
        /// null before IsBusy.
        /// </summary>
        public BackgroundWorker BackgroundWorker
        {
            get
            {
                return backgroundWorker;
            }
            set
            {
                backgroundWorker = value;
            }
        }

        private static ILog _log = null;
        private StructAnalyzes.AnalyzeType currentAnalyzeType;
        /// <summary>
        /// 分析
        /// </summary>
        /// <param name="analyzeType"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void Analyze(StructAnalyzes.AnalyzeType analyzeType)
        {
            
            // The Synchronized attribute on Analyze locks this instance, so a timer tick and a
            // listener request cannot both see the worker idle and start two runs at once.
            try
            {
                // A request that comes while this worker's run is going on starts when that run
                // completes, so the run keeps its worker and reports its own type.
                if (backgroundWorker != null && backgroundWorker.IsBusy)
                {
                    // This handler is added after the completion handler, so the finished run is
                    // reported before the queued one starts. If several requests queue, the first
                    // builds a new worker and the rest find it busy and queue again on that
                    // worker.
                    backgroundWorker.RunWorkerCompleted += delegate { Analyze(analyzeType); };
                    return;
                }
                // A fresh BackgroundWorker is created per run and replaces the finished one's
                // reference.
                backgroundWorker = new BackgroundWorker();
                backgroundWorker.WorkerReportsProgress = true;
                // Cancellation support lets StopAnalyze call CancelAsync; BackgroundWorker throws
                // from CancelAsync when this is false.
                backgroundWorker.WorkerSupportsCancellation = true;
                //开始异步
                backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
                //异步过程处理
                backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
                //异步结束处理
                backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
                backgroundWorker.Disposed += new EventHandler(backgroundWorker_Disposed);
                // Set before RunWorkerAsync so the completion handler can read the type of this
                // run.
                currentAnalyzeType = analyzeType;
                // The struct is boxed into DoWorkEventArgs.Argument, so later changes to the
                // caller's copy do not reach the running analysis.
                backgroundWorker.RunWorkerAsync(analyzeType);//启动线程
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
            
        }
        /// <summary>
        /// 构造方法
        /// </summary>
        public AnalyzeBackgroundWorker()
        {
            //初始化线程同步变量
            _suspensionPending = false;
            // This logger is named after the assembly, unlike the service's class-named logger.
            _log = LogManager.GetLogger(Assembly.GetExecutingAssembly().GetName().Name);


            _commandTransmitter = new ServiceCommandTransmitter();
            // Each new worker points the static delegate at its own dealCommand.
            DealCommand = new delegateDealCommand(dealCommand);
        }

        /// <summary>
        /// 设置暂停标记 异步
        /// </summary>
        public static void SuspendAsync()
        {
            // Only sets the flag; a running analysis pauses only if it checks SuspensionPending.
            _suspensionPending = true;
        }

        /// <summary>
        /// 设置异步取消
        /// </summary>
        public static void CancelSuspendAsync()
        {
            _suspensionPending = false;
        }
        private void backgroundWorker_Disposed(object sender, EventArgs e)
        {

        }

        
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                _log.Info(@"Start BackgroundWorker");
                // Unboxes the copy of the AnalyzeType passed to RunWorkerAsync.
                StructAnalyzes.AnalyzeType analyzeType = (StructAnalyzes.AnalyzeType)e.Argument;

                //初始化线程同步标记 分析开始时 肯定是不能中断的
                // Monitor and single-mail runs leave the shared flag, so one that starts while a
                // manual analysis is paused does not resume it.
                if (analyzeType.Type != EnumAnalyzes.AnalyzeType.AutoReceived && analyzeType.Type != EnumAnalyzes.AnalyzeType.AutoSend && analyzeType.Type != EnumAnalyzes.AnalyzeType.OnlyOneEmail)
                {
                    _suspensionPending = false;
                }

                if (analyzeType.Type == EnumAnalyzes.AnalyzeType.SimpleAnalyze)
                {
                    // Each branch builds a fresh Analyze with this worker and the event args, so
                    // the analysis code can read cancellation and set the run's outcome through
                    // them.
                    new Analyze(backgroundWorker, e, analyzeType.isSimpleAnalyzeCem).SimpleAnalyze();
                }
                else if (analyzeType.Type == EnumAnalyzes.AnalyzeType.AnalyzeDefaultStoreFolders)
                {
                    new Analyze(backgroundWorker, e, analyzeType.isSimpleAnalyzeCem).AnalyzeDefaultStoreFolders();
                }
                else if (analyzeType.Type == EnumAnalyzes.AnalyzeType.FullAnalyze)
                {
                    new Analyze(backgroundWorker, e, analyzeType.isSimpleAnalyzeCem).FullAnalyze();
                }
                else if (analyzeType.Type == EnumAnalyzes.AnalyzeType.AutoReceived)
                {
                    // This branch does not read Argument, so it runs the same way whether the
                    // request came from RQ0500 with ids or from the timer without them.
                    new Analyze(backgroundWorker, e, analyzeType.isSimpleAnalyzeCem).AnalyzeAutoReceived();
                }
                else if (analyzeType.Type == EnumAnalyzes.AnalyzeType.AutoSend || analyzeType.Type == EnumAnalyzes.AnalyzeType.OnlyOneEmail)
                {
                    // AutoSend and OnlyOneEmail expect entry id then store id in Argument. With no
                    // argument the run does nothing and finishes with an empty result.
                    string[] entryAndStoreId = (string[])analyzeType.Argument;
                    if (entryAndStoreId != null)
                    {
                        // Index 0 is the entry id and index 1 the store id, matching the arrays
                        // built by OnlyOneAnalyze and AutoSend.
                        string entryId = entryAndStoreId[0];
                        string storeId = entryAndStoreId[1];
                        new Analyze(backgroundWorker, e, analyzeType.isSimpleAnalyzeCem).OnlyOneAnalyzeEmail(entryId, storeId);
                    }
                }
                
              
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so the completion handler sees no error and
                // reports the run as finished, using whatever e.Result holds or zeros if it is
                // null.
                _log.Error(ex);
            }
            
           
 
        }
        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        private ServiceCommandTransmitter _commandTransmitter = null;
        /// <summary>
        /// 委托类 发送命令
        /// </summary>
        /// <param name="commandName"></param>
        /// <param name="value"></param>
        private void dealCommand(string commandName, object value)
        {
            // Sends on this instance's own transmitter, separate from the service's transmitter.
            _commandTransmitter.SendCommand(commandName, value);
        }

    }

    /// <summary>
    /// 系统监控
    /// </summary>
    public class PerformanceMonitors
    {
        #region 系统监控
        //cpu使用量
        private const float cpuWarningBenchmark = 5;
        //事件声明
        public delegate void delegateCpuWarning(float cpuRate);
 
        //cpu使用量异常处理
        public event delegateCpuWarning CpuWarning;

        //cup 使用计数器
        protected PerformanceCounter cpuCounter;
        //内存 使用计数器
        protected PerformanceCounter ramCounter;
        /// <summary>
        /// A Windows Forms timer raises Tick through a message loop on the thread that started it,
        /// so monitoring needs such a loop to run.
        /// </summary>
        private System.Windows.Forms.Timer _timerMonitors = null;
        public PerformanceMonitors()
        {
            cpuCounter = new PerformanceCounter();
            cpuCounter.CategoryName = "Processor";
            cpuCounter.CounterName = "% Processor Time";
            // The _Total instance of Processor / % Processor Time gives the combined use of all
            // processors.
            cpuCounter.InstanceName = "_Total";

            // Reports free physical memory in megabytes.
            ramCounter = new PerformanceCounter("Memory", "Available MBytes");
        }
        /// <summary>
        /// 启动系统监控
        /// </summary>
        public void StartMonitors()
        {

            _timerMonitors = new  System.Windows.Forms.Timer();
            // Samples every 500 ms; setting Enabled already starts the timer, and Start below does
            // the same again.
            _timerMonitors.Interval = 500;
            _timerMonitors.Enabled = true;
            _timerMonitors.Tick += new EventHandler(_timerMonitors_Tick);
            _timerMonitors.Start();

        }
		/// <summary>
        /// 结束系统监控
        /// </summary>
        public void EndMonitors()
        {
            // Requires StartMonitors to have run first, since the timer is only created there.
            _timerMonitors.Stop();
        }

        private void _timerMonitors_Tick(object sender, EventArgs e)
        {
            float cpuRate = GetCurrentCpuUsage();
			System.Diagnostics.Debug.Print(cpuRate.ToString());
            //cpu 使用量异常处理
            if (cpuRate >= cpuWarningBenchmark)
            {
                if (CpuWarning != null)
                {
                    CpuWarning(cpuRate);
                }
            }
        }

        /// <summary>
        /// 获取CPU使用率
        /// </summary>
        /// <returns></returns>
        public float GetCurrentCpuUsage()
        {
            // Rate counters need two samples, so the first NextValue after construction returns 0.
            float cpuRate = cpuCounter.NextValue();
            return cpuRate;
        }
        /// <summary>
        /// 获取可用RAM
        /// </summary>
        /// <returns></returns>
        public float GetAvailableRAM()
        {
            return ramCounter.NextValue();
        }
 
 
        #endregion
    }

    /// <summary>
    /// 分析服务工作状态
    /// </summary>
    public enum AnalyzeServiceWorkState
    {
        /// <summary>
        /// Free is the starting state; Analyzing and Pasue are set only through the property, which
        /// broadcasts each change.
        /// </summary>
        Free,
        Analyzing,
        Pasue
    }
}
