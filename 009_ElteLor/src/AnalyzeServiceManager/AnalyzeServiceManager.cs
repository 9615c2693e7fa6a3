/*
 * Runs an external analysis program and talks to it through short text command codes. The Request
 * methods send RQ codes through a ClientCommandTransmitter, and a ClientCommandListener, started
 * on a BackgroundWorker, receives RP codes back. commondListener_CommandReceived parses each
 * received code and hands its arguments to one of the static delegates bound in the constructor.
 * Those delegates forward to the injected IDealCommand or to the FrmAnalyzeStatus window. The
 * analysis type recorded by RequestRunAnalyze decides where progress goes: simple analysis reports
 * to IDealCommand, full analysis to the status window, and other types get no count,
 * serial-number, subject or folder progress. StartAnalyzeService must run before any reply can
 * arrive, and StopAnalyzeService asks the program to quit, kills it and turns the listener off.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.ComponentModel;
using Microsoft.Win32;
using System.Security.Principal;

using EvveNex.ClientCommand;
using EvveNex.Command;

using GarneVo.Business;
using GarneVo.DataOperator;
using GarneVo.Utils;
using GarneVo.DataSource;
using GarneVo.ComLib;
using Outlook = Microsoft.Office.Interop.Outlook;
namespace ElteLor.AnalyzeServiceManager
{
    /// <summary>
    /// One instance owns the service process, the transmitter, the listener and the status window.
    /// The constructor rebinds the shared static delegates and the static log, so the most recently
    /// constructed instance is the one whose handlers receive every reply.
    /// </summary>
    public class AnalyzeServiceManager
    {
        /// <summary>
        /// Selected by RequestRunAnalyze. SimapleAnalyze, AnalyzeDefaultStore and FullAnalyze send
        /// RQ01, RQ02 and RQ03. OnlyOneEmail, AutoReceived and AutoSend send RQ05, RQ0500 and
        /// RQ0501 with a two-string parameter. OutlookSelection has no case there and sends
        /// nothing.
        /// </summary>
        public enum AnalyzeTypes { SimapleAnalyze, AnalyzeDefaultStore, FullAnalyze, OnlyOneEmail, AutoReceived, AutoSend, OutlookSelection};
        /// <summary>
        /// Chooses the window style of the started process: NoForm keeps the default Hidden, and
        /// Form switches to Normal.
        /// </summary>
        public enum StartServiceFormTypes { NoForm,Form };
        /// <summary>
        /// The static delegates below connect the listener's command handler to this instance. Each
        /// is bound to a private deal method in the constructor and called through
        /// ProjectUtils.InvokeMethod.Invoke with an object array whose length and element types
        /// match the delegate's parameters.
        /// </summary>
        internal delegate void delegateDealSeviceStateChanged(string state);
        internal static delegateDealSeviceStateChanged DealSeviceStateChanged;

        internal delegate void delegateDealAnalyzeEmailsCount(int count);
        internal static delegateDealAnalyzeEmailsCount DealAnalyzeEmailsCount;

        internal delegate void delegateDealAnalyzeSerialnumber(int value);
        internal static delegateDealAnalyzeSerialnumber DealAnalyzeSerialnumber;

        internal delegate void delegateDealErrorInformation(string errorText);
        internal static delegateDealErrorInformation DealErrorInformation;

        internal delegate void delegateDealDebugInformation(string debugText);
        internal static delegateDealDebugInformation DealDebugInformation;

        internal delegate void delegateDealPromptMessage(string message);
        internal static delegateDealPromptMessage DealPromptMessage;

        internal delegate void delegateDealEmailSubject(string subject);
        internal static delegateDealEmailSubject DealEmailSubject;
        
        internal delegate void delegateDealOneEmailAnalyzeComplated(int emailID);
        internal static delegateDealOneEmailAnalyzeComplated DealOneEmailAnalyzeComplated;
        
        internal delegate void delegateDealOneEmailToDBComplated(int emailID,string entryID);
        internal static delegateDealOneEmailToDBComplated DealOneEmailToDBComplated;

        /// <summary>
        /// RP06 supplies these four arguments as one object array, so its elements must arrive in
        /// the order string, int, int, double, for example {type, 30, 600, 20.0}.
        /// </summary>
        internal delegate void delegateDealAnalyzeComplated(string analyzeType,int totalTimeConsuming, int totalEmails, double analysisSpeed);
        internal static delegateDealAnalyzeComplated DealAnalyzeComplated;

        internal delegate void delegateDealAnalyzeBlocked();
        internal static delegateDealAnalyzeBlocked DealAnalyzeBlocked;

        /// <summary>
        /// Filled from RPF0101, whose string array is passed straight through, so it must hold
        /// exactly storeID, folderID and folderName in that order.
        /// </summary>
        internal delegate void delegateDealNeedAnalyzeFolder(string storeID,string folderID,string folderName);
        internal static delegateDealNeedAnalyzeFolder DealNeedAnalyzeFolder;

        internal delegate void delegateDealNeedAnalyzeFolderCount(int folderCount);
        internal static delegateDealNeedAnalyzeFolderCount DealNeedAnalyzeFolderCount;

        internal delegate void delegateDealStartAnalyzeFolder(string folderID);
        internal static delegateDealStartAnalyzeFolder DealStartAnalyzeFolder;

        internal delegate void delegateDealEndAnalyzeFolder(string folderID);
        internal static delegateDealEndAnalyzeFolder DealEndAnalyzeFolder;

        internal delegate void delegateDealAnalyzeFolderEmailsCount(int count);
        internal static delegateDealAnalyzeFolderEmailsCount DealAnalyzeFolderEmailsCount;

        internal delegate void delegateDealAnalyzeFolderSerialnumber(int value);
        internal static delegateDealAnalyzeFolderSerialnumber DealAnalyzeFolderSerialnumber;

        /// <summary>
        /// Receives RP codes from the service process. It is started inside worker_DoWork and
        /// turned off by StopAnalyzeService.
        /// </summary>
        private ClientCommandListener _commondListener;
        /// <summary>
        /// Sends RQ codes. It is created once in the constructor and reused for every request,
        /// including the quit request.
        /// </summary>
        private ClientCommandTransmitter _commandTransmitter;
        /// <summary>
        /// Set only by startServiceProcess and killed by closeServiceProcess. It is null until a
        /// start gets past the old-process check, and stopping before then returns false.
        /// </summary>
        private Process _analyzeServiceProcess;
        /// <summary>
        /// Supplies the Outlook store list that fills the status window in
        /// InitAnalyzeStatusWindows.
        /// </summary>
        private GarneVo.ComLib.RdoMailManager _rdoMailManager;

        /// <summary>
        /// Runs worker_DoWork to start the listener off the calling thread. Its progress and
        /// completion handlers are empty.
        /// </summary>
        private BackgroundWorker _commondListenerBackgroundworker;
        /// <summary>
        /// Receives most forwarded replies and is never replaced after construction.
        /// </summary>
        private IDealCommand _dealCommand;

        /// <summary>
        /// Replaced by a fresh instance whenever RequestCloseAnalyzeProgress closes the old one.
        /// </summary>
        private FrmAnalyzeStatus frmAnalyzeStatus;
        /// <summary>
        /// Recorded by RequestRunAnalyze before the request is sent, and read by the deal handlers
        /// to route progress. It starts as SimapleAnalyze, so count, serial-number and subject
        /// replies that arrive before any request go to IDealCommand.
        /// </summary>
        private AnalyzeTypes _analyzeType = AnalyzeTypes.SimapleAnalyze;
        #region Properyt
        /// <summary>
        /// Updated from the state text of RP10, RP11 and RP12 by dealSeviceStateChanged. The public
        /// setter can also change it without the service being told.
        /// </summary>
        private ElmAnalyzeServiceStatus _serviceState;
        public enum ElmAnalyzeServiceStatus {
            Idle,
            Pause,
            Analyzing
        };
        /// <summary>
        /// Reflects the last state text recognised by dealSeviceStateChanged; text it does not
        /// recognise leaves the value as it was.
        /// </summary>
        public ElmAnalyzeServiceStatus ServiceState
        {
            get { return _serviceState; }
            set { _serviceState = value; }
        }
        #endregion
        
        /// <summary>
        /// 分析服务管理
        /// </summary>
        /// <param name="dealCommand"></param>
        /// <param name="rdoMailManager"></param>
        public AnalyzeServiceManager(IDealCommand dealCommand,GarneVo.ComLib.RdoMailManager rdoMailManager)
        {
            // The logger is named after the executing assembly and stored in the static _log, so
            // all instances share it and each constructor assigns it again.
            _log = log4net.LogManager.GetLogger(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name);
            _log.Info("创建Log");
            _dealCommand = dealCommand;
            _rdoMailManager = rdoMailManager;
            _serviceState=ElmAnalyzeServiceStatus.Idle;
            // Creating the transmitter and listener starts nothing; the listener begins only when
            // StartAnalyzeService runs the worker.
            _commandTransmitter = new ClientCommandTransmitter();
            _commondListener = new ClientCommandListener();

            _commondListenerBackgroundworker = new BackgroundWorker();
            _commondListenerBackgroundworker.WorkerReportsProgress = true;
            // Without WorkerSupportsCancellation, the CancelAsync call in StopAnalyzeService would
            // throw InvalidOperationException.
            _commondListenerBackgroundworker.WorkerSupportsCancellation = true;
            _commondListenerBackgroundworker.DoWork +=new DoWorkEventHandler(worker_DoWork);
            _commondListenerBackgroundworker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
            _commondListenerBackgroundworker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            _log.Info("创建 _commondListener");
            // The status window is built here, so each construction reads the Outlook store list
            // through _rdoMailManager before returning.
            createAnalyzeStatusWindows();
            _log.Info("createAnalyzeStatusWindows");
            // Binding replaces any delegates bound by an earlier instance. From here on, every
            // reply from any listener reaches this instance's handlers.
            DealSeviceStateChanged = new delegateDealSeviceStateChanged(dealSeviceStateChanged);
            DealAnalyzeEmailsCount = new delegateDealAnalyzeEmailsCount(dealAnalyzeEmailsCount);
            DealAnalyzeSerialnumber = new delegateDealAnalyzeSerialnumber(dealAnalyzeSerialnumber);
            DealErrorInformation = new delegateDealErrorInformation(dealErrorInformation);
            DealDebugInformation = new delegateDealDebugInformation(dealDebugInformation);
            DealPromptMessage = new delegateDealPromptMessage(dealPromptMessage);
            DealEmailSubject = new delegateDealEmailSubject(dealEmailSubject);
            DealOneEmailAnalyzeComplated = new delegateDealOneEmailAnalyzeComplated(dealOneEmailAnalyzeComplated);
            DealOneEmailToDBComplated = new delegateDealOneEmailToDBComplated(dealOneEmailToDBComplated);
            DealAnalyzeComplated = new delegateDealAnalyzeComplated(dealAnalyzeComplated);
            DealAnalyzeBlocked = new delegateDealAnalyzeBlocked(dealAnalyzeBlocked);
            DealStartAnalyzeFolder = new delegateDealStartAnalyzeFolder(dealStartAnalyzeFolder);
            DealNeedAnalyzeFolder = new delegateDealNeedAnalyzeFolder(dealNeedAnalyzeFolder);
            DealEndAnalyzeFolder = new delegateDealEndAnalyzeFolder(dealEndAnalyzeFolder);
            DealAnalyzeFolderEmailsCount = new delegateDealAnalyzeFolderEmailsCount(dealAnalyzeFolderEmailsCount);
            // DealAnalyzeFolderSerialnumber is bound to dealAnalyzeFoderSerialnumber, spelled as
            // it stands further down.
            DealAnalyzeFolderSerialnumber = new delegateDealAnalyzeFolderSerialnumber(dealAnalyzeFoderSerialnumber);
            DealNeedAnalyzeFolderCount = new delegateDealNeedAnalyzeFolderCount(dealNeedAnalyzeFolderCount);
            _log.Info("bing delegate");
        }

        /// <summary>
        /// 启动分析服务
        /// </summary>
        /// <returns></returns>
        public bool StartAnalyzeService(StartServiceFormTypes serviceFormType)
        {
            // Starts the service process and then, only if that start succeeded, the listener
            // worker. The return value reports only the process start, not whether the listener is
            // ready.
            _log.Info("Begin Start Analyze Service");
            // Hidden unless the caller asks for a form, in which case Normal.
            ProcessWindowStyle _processWindowStyle=ProcessWindowStyle.Hidden;
            if (serviceFormType == StartServiceFormTypes.Form)
            {
                _processWindowStyle = ProcessWindowStyle.Normal;
            }
            // The folder without the trailing backslash of GetProgramRunPath, and the program by its full
            // path: Mono neither maps that backslash in a working folder nor looks for the program there.
            string programPath = System.IO.Path.GetDirectoryName(GarneVo.Utils.ProjectUtils.GetProgramRunPath());
            _log.Info("Read ServiceProgram Path  "+programPath);
            // startServiceProcess kills the first running ELMService process it finds before
            // starting a new one. The empty string means no command-line arguments.
            bool _isSuccess = startServiceProcess(System.IO.Path.Combine(programPath, "ELMService.exe"), programPath, string.Empty, _processWindowStyle);
            _log.Info("start Service Process complated");
            if (_isSuccess)
            {
                // RunWorkerAsync throws InvalidOperationException while the worker is busy, so a
                // repeat start skips it and keeps the listener that is already running.
                if(!_commondListenerBackgroundworker.IsBusy)
                {
                    _commondListenerBackgroundworker.RunWorkerAsync();
                    _log.Info("start CommondListener");
                }
            }
            _log.Info("End Start Analyze Service = "+_isSuccess.ToString());
            return _isSuccess;
        }

        /// <summary>
        /// 停止分析服务
        /// </summary>
        /// <returns></returns>
        public bool StopAnalyzeService()
        {
            // The quit request RQ10 goes out before the kill that follows, and the process is
            // killed whether or not it obeys.
            if (_commandTransmitter != null)
            {//请求进程退出
                _commandTransmitter.SendCommand("RQ10", null);
            }
            if (frmAnalyzeStatus != null)
            {
                // Close(true) is called only when the window's handle exists, so a window whose
                // handle was never created is left as it is.
                if (frmAnalyzeStatus.IsHandleCreated)
                {
                    frmAnalyzeStatus.Close(true);
                }
            }

            // Listener shutdown depends on the kill. When no process was started, or Kill throws,
            // the worker and listener stay as they are and false is returned.
            bool _isSucces= closeServiceProcess();
            if (_isSucces)
            {
                if (_commondListenerBackgroundworker != null)
                {
                    // CancelAsync only flags cancellation, and worker_DoWork never reads it;
                    // TurnOffListener is what stops incoming commands.
                    _commondListenerBackgroundworker.CancelAsync();
                    _commondListener.TurnOffListener(); 
                }
            }
            return _isSucces;
        }

        /// <summary>
        /// 请求分析append+filter新邮件
        /// </summary>
        public void RequestRunAnalyze(AnalyzeTypes type, object Para)
        {
            // Any exception, such as a failed cast of Para or a send error, is logged and
            // swallowed, so the caller gets no sign that a request was not sent.
            try
            {
                // The type is stored before the switch, so a type with no case, such as
                // OutlookSelection, still changes how later replies are routed.
                _analyzeType = type;
                switch (type)
                {
                    case AnalyzeTypes.SimapleAnalyze:
                        _commandTransmitter.SendCommand("RQ01", null);
                        break;
                    case AnalyzeTypes.AnalyzeDefaultStore:
                        _commandTransmitter.SendCommand("RQ02", null);
                        break;
                    case AnalyzeTypes.FullAnalyze:
                        _commandTransmitter.SendCommand("RQ03", null);
                        break;
                    case AnalyzeTypes.OnlyOneEmail:
                        // Para must be a string[]. Any other object throws InvalidCastException
                        // into the catch, while a null array or one whose length is not two sends
                        // nothing.
                        string[] para = (string[])Para;
                        if (para != null && para.Length == 2)
                        {
                            _commandTransmitter.SendCommand("RQ05", para);
                        }
                        break;
                    case AnalyzeTypes.AutoReceived:
                        // AutoReceived and AutoSend apply the same two-element rule but send
                        // RQ0500 and RQ0501.
                        string[] paras = (string[])Para;
                        if (paras != null && paras.Length == 2)
                        {
                            _commandTransmitter.SendCommand("RQ0500", paras);
                        }
                        break;
                    case AnalyzeTypes.AutoSend:
                        string[] paras2 = (string[])Para;
                        if (paras2 != null && paras2.Length == 2)
                        {
                            _commandTransmitter.SendCommand("RQ0501", paras2);
                        }
                        break;
                    
                }
            }
            catch (Exception exp)
            {
                _log.Error(exp);
            }
        }

        /// <summary>
        /// 暂停或者继续分析
        /// </summary>
        /// <param name="isPause"></param>
        public void RequestPauseOrContinueAnalyze(bool isPause)
        {
            try
            {
                // true sends RQ06 and false sends RQ07. ServiceState is not changed here; it
                // changes only when the service answers with a state text.
                if (isPause)
                {
                    _commandTransmitter.SendCommand("RQ06", null);
                }
                else
                {
                    _commandTransmitter.SendCommand("RQ07", null);
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }
        /// <summary>
        /// 请求停止分析
        /// </summary>
        public void RequestStopAnalyze()
        {
            try
            {
               // This only sends RQ08. ServiceState changes only if the service later sends a
               // state reply.
               _commandTransmitter.SendCommand("RQ08", null); 
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

        private void createAnalyzeStatusWindows()
        {
            // The window keeps a reference to this manager, and WindowState Normal is set before
            // it is ever shown.
            frmAnalyzeStatus = new FrmAnalyzeStatus(this);
            frmAnalyzeStatus.WindowState = FormWindowState.Normal;
            InitAnalyzeStatusWindows();
        }
        /// <summary>
        /// 初始化分析状态窗口
        /// </summary>
        public void InitAnalyzeStatusWindows()
        {
            if (frmAnalyzeStatus != null)
            {
                // Init resets the window. BeginAddNode and EndAddNode bracket the node additions,
                // as dealNeedAnalyzeFolder also does for each folder.
                frmAnalyzeStatus.Init();
                frmAnalyzeStatus.BeginAddNode();
                _log.Info("Begin Read Outlook all Store");
                // Each key is passed as the store name and its value as the second AddStore
                // argument. A null or empty dictionary adds no store nodes but still ends the node
                // batch and refreshes the tools.
                Dictionary<string, string> _outlookAllStore = _rdoMailManager.GetOutlookAllStore();
                _log.Info("End Read Outlook all Store");
                _log.Info("Begin add Store Node");
                if (_outlookAllStore != null && _outlookAllStore.Count > 0)
                {
                    foreach (string storeName in _outlookAllStore.Keys)
                    {
                        
                        frmAnalyzeStatus.AddStore(storeName,_outlookAllStore[storeName]);
                    }
                }
                _log.Info("End add Store Node");
                frmAnalyzeStatus.EndAddNode();
                // UpdateToolStatus runs after every fill and again after each finished folder in
                // dealEndAnalyzeFolder.
                frmAnalyzeStatus.UpdateToolStatus();
            }
        }

        /// <summary>
        /// Closes the current window and builds a new one, which reruns InitAnalyzeStatusWindows
        /// and so rereads the store list. Nothing happens if there is no window.
        /// </summary>
        public void RequestCloseAnalyzeProgress()
        {
            if (frmAnalyzeStatus != null)
            {
                frmAnalyzeStatus.Close(true);
                createAnalyzeStatusWindows();
            }
        }

        private void DisplyAnalyzeStatusWindows()
        {
            if (frmAnalyzeStatus != null)
            {
                // A visible window is left alone, so repeated display requests do not call Show
                // again.
                if (frmAnalyzeStatus.Visible) return;
                // The current process's main window, if there is one, becomes the owner of the
                // status window.
                IntPtr mainWindowHandle = Process.GetCurrentProcess().MainWindowHandle;
                if (mainWindowHandle == IntPtr.Zero)
                {
                    // No main window is known (under Mono never): the window is shown without an owner.
                    frmAnalyzeStatus.Show();
                    return;
                }
                // NativeWindow wraps the raw handle as an IWin32Window so it can be passed to Show
                // as the owner. The handle is only assigned; no new window is created.
                NativeWindow mainWindow = new NativeWindow();
                mainWindow.AssignHandle(mainWindowHandle);
                frmAnalyzeStatus.Show(mainWindow);
            }
        }
        /// <summary>
        /// 显示分析状态窗口
        /// </summary>
        public void RequestDisplyAnalyzeProgress()
        {
            // Exceptions from showing the window are logged rather than passed to the caller.
            try
            {
                DisplyAnalyzeStatusWindows();
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }
        #region 服务分析程序进程管理
        private bool startServiceProcess(string fileName, string workdirectory, string args, ProcessWindowStyle style)
        {
            try
            {
                // Only the first process named ELMService is killed; any others found by the same
                // lookup keep running.
                Process[] _oldElmServiceProcess= Process.GetProcessesByName("ELMService");
                if (_oldElmServiceProcess != null && _oldElmServiceProcess.Length > 0)
                {
                    _oldElmServiceProcess[0].Kill();
                }
                // The field is replaced before the start, so it refers to the new Process object
                // even if Start then throws.
                _analyzeServiceProcess = new Process();
                ProcessStartInfo startinfo = new ProcessStartInfo(fileName, args);
                // Because UseShellExecute is set to true on this same StartInfo, CreateNoWindow
                // has no effect, and the window style decides how the program appears.
                startinfo.CreateNoWindow = true;
                startinfo.WindowStyle = style;
                startinfo.WorkingDirectory = workdirectory;
               
                _analyzeServiceProcess.StartInfo = startinfo;
                 _analyzeServiceProcess.StartInfo.UseShellExecute = true;

                _analyzeServiceProcess.Start();
                // DoEvents lets pending window messages run once after launch. true is returned
                // without waiting for the service to be ready to take commands.
                Application.DoEvents();
                return true;
            }
            catch (Exception ex)
            {
                // A failure to kill the old process or to start the new one is logged and reported
                // as false.
                _log.Error(ex);
            }
            return false;
        }

        private bool closeServiceProcess()
        {
            // Returns true only when a process object exists and Kill did not throw.
            if (_analyzeServiceProcess != null)
            {
                try
                {
                    _analyzeServiceProcess.Kill();
                    return true;
                }
                catch (Exception exp)
                {
                    _log.Error(exp);
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Nothing runs when the worker finishes; StopAnalyzeService handles listener shutdown
        /// itself.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

        }

        /// <summary>
        /// Never raised, because worker_DoWork makes no ReportProgress call.
        /// </summary>
        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The handler is attached each time DoWork runs. The IsBusy check in
            // StartAnalyzeService stops a second worker while one is running. After a stop and
            // restart, the earlier subscription is removed first so each command is handled once.
            _commondListener.CommandReceived -= new ClientCommandListener.EventCommandReceived(commondListener_CommandReceived);
            _commondListener.CommandReceived += new ClientCommandListener.EventCommandReceived(commondListener_CommandReceived);
            // StartListener runs on the worker thread, and IsBusy in StartAnalyzeService stays
            // true until it returns.
            _commondListener.StartListener();
        }
        /// <summary>
        /// Dispatches each RP code from the service. Each case checks the parameter, converts it to
        /// the delegate's argument type and calls the delegate through
        /// ProjectUtils.InvokeMethod.Invoke. Codes with no case are ignored, and an exception such
        /// as a failed cast is logged.
        /// </summary>
        private void commondListener_CommandReceived(CommondStructure receivedCommand)
        {
            try
            {
                int count;
                object[] sendDelegateParas;
                int serialNumber;
                string paraText;
                int emailID;
                string entryID;
                string[] emailAndEntryID;
                switch (receivedCommand.Code)
                {
                    // RP01 carries the total email count as text; for example, "120" becomes 120
                    // for DealAnalyzeEmailsCount. Text that does not parse is dropped without a
                    // log entry.
                    case "RP01":
                        if (receivedCommand.CommondParas != null)
                        {
                            if (int.TryParse(receivedCommand.CommondParas.ToString(), out count))
                            {
                                sendDelegateParas=new object[]{count};
                                ProjectUtils.InvokeMethod.Invoke(DealAnalyzeEmailsCount, sendDelegateParas);
                            }
                        }
                        break;
                    // RP02 is the running serial number, parsed the same way. In FullAnalyze it
                    // moves the progress bar whose maximum RP01 set.
                    case "RP02":
                        if (receivedCommand.CommondParas != null)
                        {
                            if (int.TryParse(receivedCommand.CommondParas.ToString(), out serialNumber))
                            {
                                sendDelegateParas=new object[]{serialNumber};
                                ProjectUtils.InvokeMethod.Invoke(DealAnalyzeSerialnumber, sendDelegateParas);
                            }
                        }
                        break;
                    // RP03 passes a non-empty subject; empty strings are skipped.
                    case "RP03":
                        if (receivedCommand.CommondParas != null)
                        {
                            paraText = receivedCommand.CommondParas.ToString();
                            if (!string.IsNullOrEmpty(paraText))
                            {
                                sendDelegateParas=new object[]{paraText};
                                ProjectUtils.InvokeMethod.Invoke(DealEmailSubject, sendDelegateParas);
                            }
                        }
                        break;
                    // RP04 and RP09 both end in DealErrorInformation.
                    case "RP04":
                        if (receivedCommand.CommondParas != null)
                        {
                            paraText = receivedCommand.CommondParas.ToString();
                            if (!string.IsNullOrEmpty(paraText))
                            {
                                sendDelegateParas=new object[]{paraText};
                                ProjectUtils.InvokeMethod.Invoke(DealErrorInformation, sendDelegateParas);
                            }
                        }
                        break;
                    case "RP05":
                        // Only a positive parsed ID is forwarded. For example, "42" reaches
                        // DealOneEmailAnalyzeComplated as 42, while "0" is ignored.
                        if (int.TryParse(receivedCommand.CommondParas.ToString(), out emailID))
                        {
                            if (emailID > 0)
                            {
                                ProjectUtils.InvokeMethod.Invoke(DealOneEmailAnalyzeComplated, new object[] { emailID });
                            }
                        }
                        break;
                    case "RP0500":
                        // RP0500 expects a string array holding the email ID and then the entry
                        // ID. The ID must parse to a positive int before both are forwarded to
                        // DealOneEmailToDBComplated.
                        emailAndEntryID = (string[])receivedCommand.CommondParas;
                        if (int.TryParse(emailAndEntryID[0].ToString(), out emailID))
                        {
                            if (emailID > 0)
                            {
                                entryID = emailAndEntryID[1];
                                sendDelegateParas=new object[]{emailID,entryID};
                                ProjectUtils.InvokeMethod.Invoke(DealOneEmailToDBComplated, sendDelegateParas);
                            }
                        }
                        break;
                    case "RP06":
                        if (receivedCommand.CommondParas != null)
                        {
                            // The reply's object array is used as the argument list itself, so it
                            // must already hold the analyze type, total time, total emails and
                            // speed as string, int, int, double.
                            sendDelegateParas=(object[])(receivedCommand.CommondParas);
                            ProjectUtils.InvokeMethod.Invoke(DealAnalyzeComplated, sendDelegateParas);
                        }
                        break;
                    case "RP07":
                        if (receivedCommand.CommondParas != null)
                        {
                            paraText = receivedCommand.CommondParas.ToString();
                            if (!string.IsNullOrEmpty(paraText))
                            {
                                sendDelegateParas=new object[]{paraText};
                                ProjectUtils.InvokeMethod.Invoke(DealPromptMessage, sendDelegateParas);
                            }
                        }
                        break;
                    case "RP08":
                        if (receivedCommand.CommondParas != null)
                        {
                            paraText = receivedCommand.CommondParas.ToString();
                            if (!string.IsNullOrEmpty(paraText))
                            {
                                sendDelegateParas=new object[]{paraText};
                                ProjectUtils.InvokeMethod.Invoke(DealDebugInformation, sendDelegateParas);
                            }
                        }
                        break;
                    case "RP09":
                        if (receivedCommand.CommondParas != null)
                        {
                            paraText = receivedCommand.CommondParas.ToString();
                            if (!string.IsNullOrEmpty(paraText))
                            {
                                sendDelegateParas=new object[]{paraText};
                                ProjectUtils.InvokeMethod.Invoke(DealErrorInformation, sendDelegateParas);
                            }
                        }
                        break;
                    case "RP0600":
                        // RP0600 carries no arguments, so a null argument array is passed for the
                        // parameterless DealAnalyzeBlocked.
                        sendDelegateParas=null;
                        ProjectUtils.InvokeMethod.Invoke(DealAnalyzeBlocked, sendDelegateParas);
                        break;
                    // RP10, RP11 and RP12 share one path: each forwards its state text to
                    // DealSeviceStateChanged, which decides from the text alone.
                    case "RP10":
                        if (receivedCommand.CommondParas != null)
                        {
                            paraText = receivedCommand.CommondParas.ToString();
                            if (!string.IsNullOrEmpty(paraText))
                            {
                                sendDelegateParas=new object[]{paraText};
                                ProjectUtils.InvokeMethod.Invoke(DealSeviceStateChanged, sendDelegateParas);
                            }
                        }
                        break;
                    case "RP11":
                        if (receivedCommand.CommondParas != null)
                        {
                            paraText = receivedCommand.CommondParas.ToString();
                            if (!string.IsNullOrEmpty(paraText))
                            {
                                sendDelegateParas=new object[]{paraText};
                                ProjectUtils.InvokeMethod.Invoke(DealSeviceStateChanged, sendDelegateParas);
                            }
                        }
                        break;
                    case "RP12":
                        if (receivedCommand.CommondParas != null)
                        {
                            paraText = receivedCommand.CommondParas.ToString();
                            if (!string.IsNullOrEmpty(paraText))
                            {
                                sendDelegateParas=new object[]{paraText};
                                ProjectUtils.InvokeMethod.Invoke(DealSeviceStateChanged, sendDelegateParas);
                            }
                        }
                        break;
                    // RPF01 and RPF02 mark a folder, given by its ID, as started or finished in
                    // the status window.
                    case "RPF01":
                        if (receivedCommand.CommondParas != null)
                        {
                            paraText = receivedCommand.CommondParas.ToString();
                            if (!string.IsNullOrEmpty(paraText))
                            {
                                sendDelegateParas=new object[]{paraText};
                                ProjectUtils.InvokeMethod.Invoke(DealStartAnalyzeFolder, sendDelegateParas);
                            }
                        }
                        break;
                    case "RPF02":
                        if (receivedCommand.CommondParas != null)
                        {
                            paraText = receivedCommand.CommondParas.ToString();
                            if (!string.IsNullOrEmpty(paraText))
                            {
                                sendDelegateParas=new object[]{paraText};
                                ProjectUtils.InvokeMethod.Invoke(DealEndAnalyzeFolder, sendDelegateParas);
                            }
                        }
                        break;
                    case "RPF0101":
                        if (receivedCommand.CommondParas != null)
                        {
                            // The string array becomes the argument list unchanged, so it must
                            // have exactly three elements for DealNeedAnalyzeFolder.
                            string[] para = (string[])(receivedCommand.CommondParas);
                            ProjectUtils.InvokeMethod.Invoke(DealNeedAnalyzeFolder, para);
                        }
                        break;
                    // RPF0102 sends the folder count as the first element of a string array, not
                    // as plain text like RP01.
                    case "RPF0102":
                        if (receivedCommand.CommondParas != null)
                        {
                            string[] paras = (string[])(receivedCommand.CommondParas);
                            if (int.TryParse(paras[0], out count))
                            {
                                sendDelegateParas=new object[]{count};
                                ProjectUtils.InvokeMethod.Invoke(DealNeedAnalyzeFolderCount, sendDelegateParas);
                            }
                        }
                        break;
                    // RPF03 and RPF04 follow the RP01 and RP02 pattern for the current folder's
                    // own progress bar.
                    case "RPF03":
                        if (receivedCommand.CommondParas != null)
                        {
                            if (int.TryParse(receivedCommand.CommondParas.ToString(), out count))
                            {
                                sendDelegateParas=new object[]{count};
                                ProjectUtils.InvokeMethod.Invoke(DealAnalyzeFolderEmailsCount, sendDelegateParas);
                            }
                        }
                        break;
                    case "RPF04":
                        if (receivedCommand.CommondParas != null)
                        {
                            if (int.TryParse(receivedCommand.CommondParas.ToString(), out serialNumber))
                            {
                               sendDelegateParas=new object[]{serialNumber};
                                ProjectUtils.InvokeMethod.Invoke(DealAnalyzeFolderSerialnumber, sendDelegateParas);
                            }
                        }
                        break;
                    default: break;
                }
            }
            catch (System.Exception ex)
            {
                _log.Error(ex);
            }
        }

        /// <summary>
        /// Error text from both RP04 and RP09 is forwarded unchanged, whatever the analysis type.
        /// </summary>
        private void dealErrorInformation(string errorText)
        {
            _log.Info("dealErrorInformation");
            _dealCommand.DealErrorInformation(errorText);
        }

        private void dealDebugInformation(string debugText)
        {
            _log.Info("dealDebugInformation");
            _dealCommand.DealDebugInformation(debugText);
        }

        /// <summary>
        /// Maps the service's state text onto ServiceState: "Free" gives Idle, "Analyzing" gives
        /// Analyzing and "Pasue" gives Pause. Matching is exact and case-sensitive. Any other text
        /// keeps the previous state but is still forwarded to IDealCommand.
        /// </summary>
        private void dealSeviceStateChanged(string state)
        {
            _log.Info("dealSeviceStateChanged");
            try
            {
                switch (state)
                {
                    case "Free":
                        _serviceState =ElmAnalyzeServiceStatus.Idle;
                        break;
                    case "Analyzing":
                        _serviceState=ElmAnalyzeServiceStatus.Analyzing;
                        break;
                    case "Pasue":
                        _serviceState = ElmAnalyzeServiceStatus.Pause;
                        break;
                }
                _dealCommand.DealServiceStateChanged(state);
                // The status window shows the new state only during FullAnalyze.
                if (_analyzeType == AnalyzeTypes.FullAnalyze)
                {
                    if (frmAnalyzeStatus != null)
                    {
                        frmAnalyzeStatus.UpdateServiceStatus(_serviceState);
                    }
                }
               
               
            }
            catch (Exception exp)
            {
                _log.Error(exp);
            }
        }

        /// <summary>
        /// The count is routed by type. In SimapleAnalyze it goes to IDealCommand, in FullAnalyze
        /// it becomes the window's progress bar maximum, and in other types it is dropped.
        /// </summary>
        private void dealAnalyzeEmailsCount(int count)
        {
            _log.Info("dealAnalyzeEmailsCount");
            try
            {
                if (_analyzeType == AnalyzeTypes.SimapleAnalyze)
                {
                    _dealCommand.DealAnalyzeEmailsCount(count);
                }
                else if(_analyzeType== AnalyzeTypes.FullAnalyze)
                {
                    if (frmAnalyzeStatus != null)
                    {
                        frmAnalyzeStatus.SetProgressBarMaxValue(count);
                    }
                }
                
            }
            catch (Exception exp)
            {
                _log.Error(exp);
            }
        }

        /// <summary>
        /// Paired with dealAnalyzeEmailsCount. With a maximum of 120 and a value of 30, FullAnalyze
        /// passes 30 to UpdateProgressBarValue, while SimapleAnalyze hands 30 to IDealCommand.
        /// </summary>
        private void dealAnalyzeSerialnumber(int value)
        {
            _log.Info("dealAnalyzeSerialnumber");
            try
            {
                if (_analyzeType == AnalyzeTypes.SimapleAnalyze)
                {
                    _dealCommand.DealAnalyzeSerialnumber(value);
                }
                else if (_analyzeType == AnalyzeTypes.FullAnalyze)
                {
                    if (frmAnalyzeStatus != null)
                    {
                        frmAnalyzeStatus.UpdateProgressBarValue(value);
                    }
                }
            }
            catch (Exception exp)
            {
                _log.Error(exp);
            }
        }

        /// <summary>
        /// Prompts are forwarded for every analysis type.
        /// </summary>
        private void dealPromptMessage(string message)
        {
            _log.Info("dealPromptMessage");
            _dealCommand.DealPromptMessage(message);
        }

        /// <summary>
        /// Subjects follow the same routing as the count handlers, and other types drop them.
        /// </summary>
        private void dealEmailSubject(string subject)
        {
            _log.Info("dealEmailSubject");
            if (_analyzeType == AnalyzeTypes.SimapleAnalyze)
            {
                _dealCommand.DealEmailSubject(subject);
            }
            else if (_analyzeType == AnalyzeTypes.FullAnalyze)
            {
                if (frmAnalyzeStatus != null)
                {
                    frmAnalyzeStatus.ChangeSubject(subject);
                }
            }
        }

        /// <summary>
        /// Forwards the ID to IDealCommand for every type and then refreshes the status window.
        /// </summary>
        private void dealOneEmailAnalyzeComplated(int emailID)
        {
            _log.Info("dealOneEmailAnalyzeComplated");
            _dealCommand.DealOneEmailAnalyzeComplated(emailID);
            frmAnalyzeStatus.UpdateUI();
        }
        
        /// <summary>
        /// Receives the positive email ID and the entry ID accepted by the RP0500 case.
        /// </summary>
        private void dealOneEmailToDBComplated(int emailID,string entryID)
        {
            _log.Info("dealOneEmailToDBComplated");
            _dealCommand.DealOneEmailToDBComplated(emailID,entryID);
        }

        /// <summary>
        /// The arguments arrive in the order of the RP06 array.
        /// </summary>
        private void dealAnalyzeComplated(string analyzeType,int totalTimeConsuming,int totalEmails,double analysisSpeed)
        {
            _log.Info("dealAnalyzeComplated");
            _dealCommand.DealAnalyzeComplated(analyzeType, totalTimeConsuming,totalEmails,analysisSpeed);
        }
        
        private void dealAnalyzeBlocked()
        {
            _log.Info("dealAnalyzeBlocked");
            _dealCommand.DealAnalyzeBlocked();
        }

        /// <summary>
        /// Each folder is added in its own BeginAddNode and EndAddNode batch, using the storeID it
        /// came with. Only FullAnalyze shows folders.
        /// </summary>
        private void dealNeedAnalyzeFolder(string storeID,string folderID, string folderName)
        {
            try
            {
                if (_analyzeType == AnalyzeTypes.FullAnalyze)
                {
                    if (frmAnalyzeStatus != null)
                    {
                        frmAnalyzeStatus.BeginAddNode();
                        frmAnalyzeStatus.AddFolder(storeID,folderID, folderName);
                        frmAnalyzeStatus.EndAddNode();
                    }
                }
            }
            catch (Exception exp)
            {
                _log.Error(exp);
            }
        }

        /// <summary>
        /// Gives the status window the number of folders to expect, taken from RPF0102.
        /// </summary>
        private void dealNeedAnalyzeFolderCount(int folderCount)
        {
            try
            {
                if (_analyzeType == AnalyzeTypes.FullAnalyze)
                {
                    if (frmAnalyzeStatus != null)
                    {
                        frmAnalyzeStatus.InitNeedAnalyzeFolderCount(folderCount);
                    }
                }
            }
            catch (Exception exp)
            {
                _log.Error(exp);
            }
        }

        /// <summary>
        /// The start and end handlers mark the node for folderID as Analyzing or AnalyzeComplated;
        /// the end handler also refreshes the tool state.
        /// </summary>
        private void dealStartAnalyzeFolder(string folderID)
        {
            try
            {
                if (_analyzeType == AnalyzeTypes.FullAnalyze)
                {
                    if (frmAnalyzeStatus != null)
                    {
                        frmAnalyzeStatus.UpdateNodeFolderStatus(folderID,FrmAnalyzeStatus.FolderNodeStaus.Analyzing);
                    }
                }
            }
            catch (Exception exp)
            {
                _log.Error(exp);
            }
        }

        private void dealEndAnalyzeFolder(string folderID)
        {
            try
            {
                if (_analyzeType == AnalyzeTypes.FullAnalyze)
                {
                    if (frmAnalyzeStatus != null)
                    {
                        frmAnalyzeStatus.UpdateNodeFolderStatus(folderID,FrmAnalyzeStatus.FolderNodeStaus.AnalyzeComplated);
                        frmAnalyzeStatus.UpdateToolStatus();
                    }
                }
            }
            catch (Exception exp)
            {
                _log.Error(exp);
            }
        }

        /// <summary>
        /// Sets the folder bar's maximum; this is the per-folder counterpart of
        /// dealAnalyzeEmailsCount.
        /// </summary>
        private void dealAnalyzeFolderEmailsCount(int count)
        {
            try
            {
                if (_analyzeType == AnalyzeTypes.FullAnalyze)
                {
                    if (frmAnalyzeStatus != null)
                    {
                        frmAnalyzeStatus.SetFolderProgressBarMaxValue(count);
                    }
                }
            }
            catch (Exception exp)
            {
                _log.Error(exp);
            }
        }

        /// <summary>
        /// Moves the folder bar; it is bound to DealAnalyzeFolderSerialnumber despite the shorter
        /// name.
        /// </summary>
        private void dealAnalyzeFoderSerialnumber(int value)
        {
            try
            {
                if (_analyzeType == AnalyzeTypes.FullAnalyze)
                {
                    if (frmAnalyzeStatus != null)
                    {
                        frmAnalyzeStatus.UpdateFolderProgressBarValue(value);
                    }
                }
            }
            catch (Exception exp)
            {
                _log.Error(exp);
            }
        }

        /// <summary>
        /// Static and reassigned by every constructor; it stays null until the first instance is
        /// built.
        /// </summary>
        private static log4net.ILog _log = null;
    }
    
}
