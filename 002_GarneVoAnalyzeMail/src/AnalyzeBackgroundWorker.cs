using System;
using System.ComponentModel;
using System.Windows.Forms;

using GarneVo.AnalyzeMail.Form;
using GarneVo.DataSource;
using GarneVo.Utils;

namespace GarneVo.AnalyzeMail
{
    /// <summary>
    /// Told, through ProjectUtils.InvokeMethod, of each mail the analysis has built and scored.
    /// </summary>
    public delegate void DelegateOnlyAnalyzeEmailComplated(RelatedEmail relatedEmail);

    /// <summary>
    /// Runs an analysis on a BackgroundWorker and shows it. Make it on the UI thread: it makes
    /// ProjectUtils.InvokeMethod a control of that thread, through which Analyze opens the wizard
    /// (ShowAnalyzeWizard) and the progress window (ShowProgress) there; the worker's progress
    /// reports (StructAnalyzes.ProgressStatus) fill the progress window. The pause is shared:
    /// Analyze waits at its next progress report while SuspensionPending is set.
    /// </summary>
    public class AnalyzeBackgroundWorker
    {
        public delegate void AnalyCompleted(StructAnalyzes.AnalyzeType analyzeType);

        /// <summary>Told on the UI thread when a run has ended, cancelled or not.</summary>
        public static AnalyCompleted DelegateAnalyCompleted;

        public delegate DialogResult DelegateShowAnalyzeWizard(ref StructAnalyzes.AnalyzeMailOptions analyzeMailOptions);

        /// <summary>Opens the progress window of the running analysis (no arguments).</summary>
        public static Delegate ShowProgress;

        /// <summary>Opens the wizard; its one argument, the options, comes back as the user chose them.</summary>
        public static Delegate ShowAnalyzeWizard;

        /// <summary>Whether the run analysed anything: false when the user cancelled the wizard.</summary>
        public static bool IsRefresh { get; set; }

        private static bool _suspensionPending;

        public static bool SuspensionPending
        {
            get { return _suspensionPending; }
        }

        public static void SuspendAsync()
        {
            _suspensionPending = true;
        }

        public static void CancelSuspendAsync()
        {
            _suspensionPending = false;
        }

        /// <summary>Shows a message to the user on the UI thread.</summary>
        public static void DisplayInformation(string information)
        {
            ProjectUtils.InvokeMethod.Invoke(new MethodInvoker(() => DevComponents.DotNetBar.MessageBoxEx.Show(information,
                ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Information)));
        }

        private BackgroundWorker backgroundWorker;
        private frmProgressBar progressBar;
        private StructAnalyzes.AnalyzeType currentAnalyzeType;

        public BackgroundWorker BackgroundWorker
        {
            get { return backgroundWorker; }
        }

        public AnalyzeBackgroundWorker()
        {
            ProjectUtils.InvokeMethod = new Control();
            ProjectUtils.InvokeMethod.CreateControl();
            ShowProgress = new MethodInvoker(showProgress);
            ShowAnalyzeWizard = new DelegateShowAnalyzeWizard(showAnalyzeWizard);
        }

        /// <summary>
        /// Starts a run: ProcessSelectedEmails analyses the mails selected in Outlook, any other
        /// type opens the wizard and analyses the folders chosen there.
        /// </summary>
        public void Analyze(StructAnalyzes.AnalyzeType analyzeType)
        {
            _suspensionPending = false;
            IsRefresh = true;
            currentAnalyzeType = analyzeType;
            backgroundWorker = new BackgroundWorker();
            backgroundWorker.WorkerReportsProgress = true;
            backgroundWorker.WorkerSupportsCancellation = true;
            backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
            backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
            backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
            backgroundWorker.RunWorkerAsync(analyzeType);
        }

        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            Analyze analyze = new Analyze((BackgroundWorker)sender, e);
            if (((StructAnalyzes.AnalyzeType)e.Argument).Type == EnumAnalyzes.AnalyzeType.ProcessSelectedEmails)
            {
                analyze.AnalyzeSelectedEmails(EnumAnalyzes.ProcessingOption.RebuildAllEmails);
            }
            else
            {
                analyze.AnalyzeFolders();
            }
        }

        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (progressBar == null || progressBar.IsDisposed)
            {
                return;
            }
            StructAnalyzes.ProgressStatus progressStatus = (StructAnalyzes.ProgressStatus)e.UserState;
            if (progressStatus.AnalyzeState == EnumAnalyzes.AnalyzeStates.Error)
            {
                progressBar.AppendError(progressStatus.ErrorDescription, progressStatus.ErrorMailEntryID, progressStatus.Subject);
                return;
            }
            progressBar.Value = e.ProgressPercentage;
            progressBar.Title = progressStatus.Subject;
            progressBar.Progress = progressStatus.Progress;
            // The window closes on this text instead of asking whether to cancel.
            if (progressStatus.AnalyzeState == EnumAnalyzes.AnalyzeStates.Finished)
            {
                progressBar.CancelButtonText = AnalyzeMailResourceManage.GetMessage("m008");
            }
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (DelegateAnalyCompleted != null)
            {
                DelegateAnalyCompleted(currentAnalyzeType);
            }
        }

        private void showProgress()
        {
            progressBar = new frmProgressBar(backgroundWorker);
            // Closing the window pauses the run and asks it to cancel; Analyze sees the cancel only
            // when it goes on, so the pause ends once the window has gone.
            progressBar.FormClosed += delegate { CancelSuspendAsync(); };
            progressBar.Show();
        }

        private DialogResult showAnalyzeWizard(ref StructAnalyzes.AnalyzeMailOptions analyzeMailOptions)
        {
            using (frmAnalyzeWizard wizard = new frmAnalyzeWizard())
            {
                return wizard.Show(null, true, ref analyzeMailOptions);
            }
        }
    }
}
