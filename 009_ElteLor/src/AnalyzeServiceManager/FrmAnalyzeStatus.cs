using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using ElteLor.Resources;

namespace ElteLor.AnalyzeServiceManager
{
    /// <summary>
    /// The analysis service's status window: the stores and folders to analyse (a folder's node turns
    /// bold while it is analysed and is checked when done), the mail being analysed, the progress of the
    /// whole run and of the folder, and the buttons that start, pause/continue and cancel the run.
    /// </summary>
    public class FrmAnalyzeStatus : Office2007Form
    {
        public enum FolderNodeStaus { Analyzing, AnalyzeComplated }

        private AnalyzeServiceManager _analyzeServiceManager;
        private TreeView treeFolders;
        private Label labelSubject;
        private ProgressBar progressBarEmails;
        private ProgressBar progressBarFolder;
        private ButtonX btnAnalyze;
        private ButtonX btnPause;
        private ButtonX btnCancel;
        private ButtonX btnDone;
        private int _needAnalyzeFolderCount;
        private int _analyzedFolderCount;
        private bool _isClosing;

        public FrmAnalyzeStatus(AnalyzeServiceManager analyzeServiceManager)
        {
            _analyzeServiceManager = analyzeServiceManager;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.treeFolders = new TreeView();
            this.labelSubject = new Label();
            this.progressBarEmails = new ProgressBar();
            this.progressBarFolder = new ProgressBar();
            this.btnAnalyze = new ButtonX();
            this.btnPause = new ButtonX();
            this.btnCancel = new ButtonX();
            this.btnDone = new ButtonX();
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            this.SuspendLayout();
            this.treeFolders.Dock = DockStyle.Fill;
            this.treeFolders.CheckBoxes = true;
            this.labelSubject.Dock = DockStyle.Bottom;
            this.labelSubject.AutoEllipsis = true;
            this.progressBarFolder.Dock = DockStyle.Bottom;
            this.progressBarEmails.Dock = DockStyle.Bottom;
            this.btnAnalyze.Click += new EventHandler(btnAnalyze_Click);
            this.btnPause.Click += new EventHandler(btnPause_Click);
            this.btnCancel.Click += new EventHandler(btnCancel_Click);
            this.btnDone.Click += new EventHandler(btnDone_Click);
            buttons.Dock = DockStyle.Bottom;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Height = 32;
            buttons.Controls.AddRange(new Control[] { this.btnDone, this.btnCancel, this.btnPause, this.btnAnalyze });
            this.Controls.Add(this.treeFolders);
            this.Controls.Add(this.labelSubject);
            this.Controls.Add(this.progressBarFolder);
            this.Controls.Add(this.progressBarEmails);
            this.Controls.Add(buttons);
            this.ClientSize = new Size(420, 360);
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = Resource.SimpleAnalyzePbTitle;
            this.btnAnalyze.Text = Resource.ButtonAnalyze;
            this.btnPause.Text = Resource.ButtonPauseAnalyze;
            this.btnCancel.Text = Resource.ButtonCancelAnalyze;
            this.btnDone.Text = Resource.ButtonDone;
            this.FormClosing += new FormClosingEventHandler(FrmAnalyzeStatus_FormClosing);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Closes the window for good when isClose, else only hides it (as the window's own close box does).
        /// </summary>
        public void Close(bool isClose)
        {
            if (isClose)
            {
                _isClosing = true;
                this.Close();
            }
            else
            {
                this.Hide();
            }
        }

        private void FrmAnalyzeStatus_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!_isClosing && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        public void Init()
        {
            this.treeFolders.Nodes.Clear();
            this.labelSubject.Text = string.Empty;
            this.progressBarEmails.Value = 0;
            this.progressBarFolder.Value = 0;
            _needAnalyzeFolderCount = 0;
            _analyzedFolderCount = 0;
        }

        public void BeginAddNode()
        {
            this.treeFolders.BeginUpdate();
        }

        public void EndAddNode()
        {
            this.treeFolders.EndUpdate();
        }

        public void AddStore(string name, string value)
        {
            if (!this.treeFolders.Nodes.ContainsKey(value))
            {
                this.treeFolders.Nodes.Add(value, name);
            }
        }

        public void AddFolder(string storeID, string folderID, string folderName)
        {
            TreeNode[] stores = this.treeFolders.Nodes.Find(storeID, false);
            TreeNodeCollection parent = stores.Length > 0 ? stores[0].Nodes : this.treeFolders.Nodes;
            if (!parent.ContainsKey(folderID))
            {
                parent.Add(folderID, folderName).EnsureVisible();
            }
        }

        public void UpdateToolStatus()
        {
            AnalyzeServiceManager.ElmAnalyzeServiceStatus state = _analyzeServiceManager.ServiceState;
            this.btnAnalyze.Enabled = state == AnalyzeServiceManager.ElmAnalyzeServiceStatus.Idle;
            this.btnAnalyze.Text = state == AnalyzeServiceManager.ElmAnalyzeServiceStatus.Idle ? Resource.ButtonAnalyze : Resource.ButtonAnalyzing;
            this.btnPause.Enabled = state != AnalyzeServiceManager.ElmAnalyzeServiceStatus.Idle;
            this.btnPause.Text = state == AnalyzeServiceManager.ElmAnalyzeServiceStatus.Pause ? Resource.ButtonContinueAnalyze : Resource.ButtonPauseAnalyze;
            this.btnCancel.Enabled = state != AnalyzeServiceManager.ElmAnalyzeServiceStatus.Idle;
        }

        public void UpdateServiceStatus(AnalyzeServiceManager.ElmAnalyzeServiceStatus status)
        {
            UpdateToolStatus();
        }

        public void SetProgressBarMaxValue(int value)
        {
            this.progressBarEmails.Value = 0;
            this.progressBarEmails.Maximum = Math.Max(value, 0);
        }

        public void UpdateProgressBarValue(int value)
        {
            this.progressBarEmails.Value = Math.Max(0, Math.Min(value, this.progressBarEmails.Maximum));
        }

        public void ChangeSubject(string subject)
        {
            this.labelSubject.Text = subject;
        }

        public void UpdateUI()
        {
            this.Refresh();
        }

        public void InitNeedAnalyzeFolderCount(int count)
        {
            _needAnalyzeFolderCount = count;
            _analyzedFolderCount = 0;
        }

        public void UpdateNodeFolderStatus(string folderID, FolderNodeStaus status)
        {
            TreeNode[] nodes = this.treeFolders.Nodes.Find(folderID, true);
            if (nodes.Length == 0) return;
            if (status == FolderNodeStaus.Analyzing)
            {
                nodes[0].NodeFont = new Font(this.treeFolders.Font, FontStyle.Bold);
                nodes[0].EnsureVisible();
            }
            else
            {
                nodes[0].NodeFont = this.treeFolders.Font;
                nodes[0].Checked = true;
                _analyzedFolderCount++;
                this.labelSubject.Text = _analyzedFolderCount + "/" + _needAnalyzeFolderCount;
            }
        }

        public void SetFolderProgressBarMaxValue(int value)
        {
            this.progressBarFolder.Value = 0;
            this.progressBarFolder.Maximum = Math.Max(value, 0);
        }

        public void UpdateFolderProgressBarValue(int value)
        {
            this.progressBarFolder.Value = Math.Max(0, Math.Min(value, this.progressBarFolder.Maximum));
        }

        private void btnAnalyze_Click(object sender, EventArgs e)
        {
            _analyzeServiceManager.RequestRunAnalyze(AnalyzeServiceManager.AnalyzeTypes.FullAnalyze, null);
        }

        private void btnPause_Click(object sender, EventArgs e)
        {
            _analyzeServiceManager.RequestPauseOrContinueAnalyze(_analyzeServiceManager.ServiceState != AnalyzeServiceManager.ElmAnalyzeServiceStatus.Pause);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            _analyzeServiceManager.RequestStopAnalyze();
        }

        private void btnDone_Click(object sender, EventArgs e)
        {
            this.Hide();
        }
    }
}
