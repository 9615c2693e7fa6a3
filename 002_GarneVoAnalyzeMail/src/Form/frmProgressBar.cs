/*
 * Shows the progress of a mail analysis run and collects the emails that failed along the way. The
 * caller sets Title, Progress and Value and calls AppendError for each failure; each error row
 * keeps the failing mail's entry ID in its Tag. The open and report buttons use that ID to fetch
 * the mail through Outlook. Closing the form, or confirming the cancel prompt, first calls
 * AnalyzeBackgroundWorker.SuspendAsync and then CancelAsync on the BackgroundWorker given to the
 * constructor. Declining the prompt resumes the run through CancelSuspendAsync.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Office.Interop.Outlook;

namespace GarneVo.AnalyzeMail.Form
{
    /// <summary>
    /// analyze ProgressBar
    /// </summary>
    public class frmProgressBar : DevComponents.DotNetBar.Office2007Form
    {
        #region Public Fields

        /// <summary>
        /// Pause the queue, if it is true, the anlyze is pause. 
        /// </summary>
        public bool pause = false;

        #endregion

        #region Private Fields

        /// <summary>
        /// the error count
        /// </summary>
        private int errorCount = 0;

        /// <summary>
        /// the worker running the analyze
        /// </summary>
        private BackgroundWorker backgroundWorker;

        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the BackgroundWorker passed to the
            // constructor is not.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            GarneVo.Utils.ComponentResourceManager resources = new GarneVo.Utils.ComponentResourceManager(typeof(frmProgressBar));
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnCancel = new DevComponents.DotNetBar.ButtonX();
            this.lblProgress = new System.Windows.Forms.Label();
            this.pnlError = new System.Windows.Forms.Panel();
            this.lnbErrorDetail = new System.Windows.Forms.LinkLabel();
            this.lblErrorCount = new System.Windows.Forms.Label();
            this.lvErrorList = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.btnSendError = new DevComponents.DotNetBar.ButtonX();
            this.btnOpenErrorEmail = new DevComponents.DotNetBar.ButtonX();
            this.cbIncludeErrorEmail = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.pnlError.SuspendLayout();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            // 
            // lblTitle
            // 
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.Name = "lblTitle";
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueOrb;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblProgress
            // 
            resources.ApplyResources(this.lblProgress, "lblProgress");
            this.lblProgress.Name = "lblProgress";
            // 
            // pnlError
            // 
            this.pnlError.Controls.Add(this.lnbErrorDetail);
            this.pnlError.Controls.Add(this.lblErrorCount);
            resources.ApplyResources(this.pnlError, "pnlError");
            this.pnlError.Name = "pnlError";
            // 
            // lnbErrorDetail
            // 
            resources.ApplyResources(this.lnbErrorDetail, "lnbErrorDetail");
            this.lnbErrorDetail.Name = "lnbErrorDetail";
            this.lnbErrorDetail.TabStop = true;
            this.lnbErrorDetail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnbErrorDetail_LinkClicked);
            // 
            // lblErrorCount
            // 
            resources.ApplyResources(this.lblErrorCount, "lblErrorCount");
            this.lblErrorCount.Name = "lblErrorCount";
            // 
            // lvErrorList
            // 
            this.lvErrorList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lvErrorList.FullRowSelect = true;
            this.lvErrorList.HideSelection = false;
            resources.ApplyResources(this.lvErrorList, "lvErrorList");
            this.lvErrorList.Name = "lvErrorList";
            this.lvErrorList.UseCompatibleStateImageBehavior = false;
            this.lvErrorList.View = System.Windows.Forms.View.Details;
            this.lvErrorList.DoubleClick += new System.EventHandler(this.lvErrorList_DoubleClick);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // btnSendError
            // 
            this.btnSendError.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnSendError.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueOrb;
            this.btnSendError.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnSendError, "btnSendError");
            this.btnSendError.Name = "btnSendError";
            this.btnSendError.Click += new System.EventHandler(this.btnSendError_Click);
            // 
            // btnOpenErrorEmail
            // 
            this.btnOpenErrorEmail.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOpenErrorEmail.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueOrb;
            this.btnOpenErrorEmail.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnOpenErrorEmail, "btnOpenErrorEmail");
            this.btnOpenErrorEmail.Name = "btnOpenErrorEmail";
            this.btnOpenErrorEmail.Click += new System.EventHandler(this.btnOpenErrorEmail_Click);
            // 
            // cbIncludeErrorEmail
            // 
            this.cbIncludeErrorEmail.Checked = true;
            this.cbIncludeErrorEmail.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbIncludeErrorEmail.CheckValue = "Y";
            resources.ApplyResources(this.cbIncludeErrorEmail, "cbIncludeErrorEmail");
            this.cbIncludeErrorEmail.Name = "cbIncludeErrorEmail";
            // 
            // frmProgressBar
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.cbIncludeErrorEmail);
            this.Controls.Add(this.btnOpenErrorEmail);
            this.Controls.Add(this.btnSendError);
            this.Controls.Add(this.lvErrorList);
            this.Controls.Add(this.pnlError);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmProgressBar";
            this.Opacity = 0.95;
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.frmProgressBar_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmProgressBar_FormClosing);
            this.pnlError.ResumeLayout(false);
            this.pnlError.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label lblTitle;
        private DevComponents.DotNetBar.ButtonX btnCancel;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.Panel pnlError;
        private System.Windows.Forms.LinkLabel lnbErrorDetail;
        private System.Windows.Forms.Label lblErrorCount;
        /// <summary>
        /// Each row holds the error description in its first column and the mail subject in the
        /// second, and its Tag holds the mail entry ID set by AppendError.
        /// </summary>
        private System.Windows.Forms.ListView lvErrorList;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private DevComponents.DotNetBar.ButtonX btnSendError;
        private DevComponents.DotNetBar.ButtonX btnOpenErrorEmail;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbIncludeErrorEmail;

        #endregion

        /// <summary>
        /// With this constructor backgroundWorker stays null, so closing the form neither suspends
        /// nor cancels anything.
        /// </summary>
        public frmProgressBar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The worker is kept only so frmProgressBar_FormClosing can check IsBusy and call
        /// CancelAsync on it.
        /// </summary>
        public frmProgressBar(BackgroundWorker exportBackgroundWorker)
        {
            InitializeComponent();
            backgroundWorker = exportBackgroundWorker;
        }
        #region Public Properties

        /// <summary>
        /// Gets or sets the Value of the ProgressBar. must be used background thread
        /// </summary>
        public int Value
        {
            get
            {
                return this.progressBar.Value;
            }
            set
            {
                // Only the upper bound is clamped, so 130 is shown as 100; ProgressBar still
                // throws ArgumentOutOfRangeException for a value below its Minimum.
                if (value > 100) value = 100;

                this.progressBar.Value = value;

                Cursor.Current = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Gets or sets the Title(the top title) of the ProgressBar.
        /// </summary>
        public string Title
        {
            get
            {
                return this.lblTitle.Text;
            }
            set
            {
                this.lblTitle.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the Progress(the bottom title) of the ProgressBar. 
        /// </summary>
        public string Progress
        {
            get
            {
                return this.lblProgress.Text;
            }
            set
            {
                this.lblProgress.Text = value;
            }
        }

        /// <summary>
        /// cancel button text
        /// </summary>
        public string CancelButtonText
        {
            get
            {
                return this.btnCancel.Text;
            }
            set
            {
                this.btnCancel.Text = value;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// append error and error count
        /// </summary>
        /// <param name="ErrorDescription"></param>
        public void AppendError(string ErrorDescription, string MailEntryID, string MailSubject)
        {
            // The count only ever grows; nothing in this form resets it or clears the list.
            this.errorCount++;

            // After the third error, for example, the label reads "3 " followed by the m009
            // message.
            this.lblErrorCount.Text = this.errorCount + " " + AnalyzeMailResourceManage.GetMessage("m009");
            // The error panel is hidden until the first error arrives, and this makes it visible.
            this.pnlError.Visible = true;

            ListViewItem listViewItem = new ListViewItem(ErrorDescription);
            // OpenSelectedErrorEmail and btnSendError_Click read this Tag back with ToString to
            // look the mail up by entry ID.
            listViewItem.Tag = MailEntryID;
            listViewItem.SubItems.Add(MailSubject);

            // Inserting at index 0 keeps the newest error at the top of the list.
            this.lvErrorList.Items.Insert(0, listViewItem);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// on analyze form closing stop the queue
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmProgressBar_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The empty catch swallows any exception here, so a failure to suspend or cancel never
            // blocks the form from closing.
            try
            {
                if (backgroundWorker != null)
                {
                    // Suspends the run before cancelling. CancelAsync only sets
                    // CancellationPending, so the worker stops only when its own loop checks that
                    // flag.
                    AnalyzeBackgroundWorker.SuspendAsync();
                    if (backgroundWorker.IsBusy)
                    {
                        backgroundWorker.CancelAsync();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// the cancel button 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Once the button shows the m008 message, a click just closes the form, with no prompt
            // and no suspend.
            try
            {
                //if the finish, close the progressbar
                if (this.btnCancel.Text == AnalyzeMailResourceManage.GetMessage("m008"))
                {
                    this.Close();
                    return;
                }

                // Pauses the run while the confirmation box is open, so no further mails are
                // processed before the user answers.
                AnalyzeBackgroundWorker.SuspendAsync();

                //if not the finish, ask the user whether to cancel
                String promptString = AnalyzeMailResourceManage.GetMessage("m016");
                DialogResult cancelAnswer = DevComponents.DotNetBar.MessageBoxEx.Show(promptString, GarneVo.Utils.ResourceUtils.GetMessage("prompt"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                // Closing runs frmProgressBar_FormClosing, which suspends and cancels the worker.
                if (cancelAnswer == DialogResult.Yes)
                {
                    this.Close();
                }
                else
                {
                    // Answering No resumes the paused run, and the form stays open.
                    AnalyzeBackgroundWorker.CancelSuspendAsync();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// when user click the show error hide error
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lnbErrorDetail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (!this.lvErrorList.Visible)
                {
                    this.lvErrorList.Visible = true;
                    // 310 makes room for the error list, and 135 goes back to the same collapsed
                    // height set in frmProgressBar_Load.
                    this.Height = 310;
                }
                else
                {
                    this.lvErrorList.Visible = false;
                    this.Height = 135;
                }

            }
            catch (System.Exception err)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show(err.Message + "\r\n" + err.StackTrace, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// on form load set the form height
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmProgressBar_Load(object sender, EventArgs e)
        {
            // Starts at the collapsed height, so the error list area stays off screen until the
            // detail link is clicked.
            this.Height = 135;
        }

        /// <summary>
        /// on error list double click open error email
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvErrorList_DoubleClick(object sender, EventArgs e)
        {
            OpenSelectedErrorEmail();
        }

        /// <summary>
        /// button click open error email
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOpenErrorEmail_Click(object sender, EventArgs e)
        {
            OpenSelectedErrorEmail();
        }

        /// <summary>
        /// open select error email
        /// </summary>
        private void OpenSelectedErrorEmail()
        {
            // Only the first selected row is used. With nothing selected the method does nothing.
            if (lvErrorList.SelectedItems.Count <= 0)
                return;

            string EntryID = lvErrorList.SelectedItems[0].Tag.ToString();
            ApplicationClass outlookApp = new ApplicationClass();
            // The entry ID stored in the row's Tag is resolved through the Outlook session, and
            // the result is cast to MailItem.
            MailItem mailItem = (MailItem)outlookApp.Session.GetItemFromID(EntryID, "");
            // Passing false opens the inspector without blocking, so the progress form stays
            // usable.
            mailItem.Display(false);
        }

        /// <summary>
        /// button click then send error mail to
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSendError_Click(object sender, EventArgs e)
        {
            // Acts on the first selected row only, like OpenSelectedErrorEmail.
            if (lvErrorList.SelectedItems.Count <= 0)
                return;

            string EntryID = lvErrorList.SelectedItems[0].Tag.ToString();
            ApplicationClass outlookApp = new ApplicationClass();
            MailItem errorMailItem = (MailItem)outlookApp.Session.GetItemFromID(EntryID, "");

            //创建一个邮件
            MailItem sendErrorMail = (MailItem)outlookApp.CreateItem(OlItemType.olMailItem);
            //设置邮件的主题
            sendErrorMail.Subject = AnalyzeMailResourceManage.GetMessage("m005");
            //设置邮件接受者
            sendErrorMail.To = AnalyzeMailResourceManage.GetMessage("m006");
            //设置邮件内容
            sendErrorMail.Body = lvErrorList.SelectedItems[0].SubItems[0].Text + "\n" + 
                AnalyzeMailResourceManage.GetMessage("m007");

            if(cbIncludeErrorEmail.Checked)
            {
                // The checkbox is checked by default in InitializeComponent. The failing mail goes
                // in by value at position 1, and its subject is used as the attachment's display
                // name.
                sendErrorMail.Attachments.Add(errorMailItem, OlAttachmentType.olByValue, 1, errorMailItem.Subject);   
            }

            //显示邮件
            sendErrorMail.Display(false);
        }
        #endregion
    }
}
