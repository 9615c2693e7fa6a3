/*
 * Shows a modal about dialog. Show stores the version string and then opens the form with
 * ShowDialog; its Load handler builds the version text from that stored value and fills in the
 * user and company. The license link opens a second modal dialog. Errors in either handler go to
 * ShowError instead of propagating.
 */
using EasyMailTrimmerOLAddin.Common;
using System;
using System.Windows.Forms;

namespace EasyMailTrimmerOLAddin.UI
{
    internal class frmAbout : Form
    {
        private System.ComponentModel.IContainer components;
        private PictureBox GarneVoPictureBox;
        private Label InfomationLabel;
        private Label BelongToLabel;
        private TextBox BelongToTextBox;
        private LinkLabel LicenseLinkLabel;
        private Label label4;
        private Label ContainAttachmentsLineLabel;
        private Label Waringlabel;
        private Button OKButton;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if ((components != null))
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
		
		
		private void InitializeComponent()
		{
            GarneVo.Utils.ComponentResourceManager resources = new GarneVo.Utils.ComponentResourceManager(typeof(frmAbout));
            this.GarneVoPictureBox = new System.Windows.Forms.PictureBox();
            this.InfomationLabel = new System.Windows.Forms.Label();
            this.BelongToLabel = new System.Windows.Forms.Label();
            this.BelongToTextBox = new System.Windows.Forms.TextBox();
            this.LicenseLinkLabel = new System.Windows.Forms.LinkLabel();
            this.label4 = new System.Windows.Forms.Label();
            this.ContainAttachmentsLineLabel = new System.Windows.Forms.Label();
            this.Waringlabel = new System.Windows.Forms.Label();
            this.OKButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.GarneVoPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // GarneVoPictureBox
            // 
            resources.ApplyResources(this.GarneVoPictureBox, "GarneVoPictureBox");
            this.GarneVoPictureBox.Image = global::EasyMailTrimmerOLAddin.Properties.Resources.EMT_Icon_48;
            this.GarneVoPictureBox.Name = "GarneVoPictureBox";
            this.GarneVoPictureBox.TabStop = false;
            // 
            // InfomationLabel
            // 
            resources.ApplyResources(this.InfomationLabel, "InfomationLabel");
            this.InfomationLabel.Name = "InfomationLabel";
            // 
            // BelongToLabel
            // 
            resources.ApplyResources(this.BelongToLabel, "BelongToLabel");
            this.BelongToLabel.Name = "BelongToLabel";
            // 
            // BelongToTextBox
            // 
            this.BelongToTextBox.BackColor = System.Drawing.SystemColors.ButtonFace;
            resources.ApplyResources(this.BelongToTextBox, "BelongToTextBox");
            this.BelongToTextBox.Name = "BelongToTextBox";
            this.BelongToTextBox.ReadOnly = true;
            // 
            // LicenseLinkLabel
            // 
            resources.ApplyResources(this.LicenseLinkLabel, "LicenseLinkLabel");
            this.LicenseLinkLabel.Name = "LicenseLinkLabel";
            this.LicenseLinkLabel.TabStop = true;
            this.LicenseLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LicenseLinkLabel_LinkClicked);
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.SystemColors.HighlightText;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // ContainAttachmentsLineLabel
            // 
            this.ContainAttachmentsLineLabel.BackColor = System.Drawing.SystemColors.InactiveBorder;
            resources.ApplyResources(this.ContainAttachmentsLineLabel, "ContainAttachmentsLineLabel");
            this.ContainAttachmentsLineLabel.Name = "ContainAttachmentsLineLabel";
            // 
            // Waringlabel
            // 
            resources.ApplyResources(this.Waringlabel, "Waringlabel");
            this.Waringlabel.Name = "Waringlabel";
            // 
            // OKButton
            // 
            resources.ApplyResources(this.OKButton, "OKButton");
            this.OKButton.Name = "OKButton";
            this.OKButton.UseVisualStyleBackColor = true;
            // 
            // frmAbout
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.Waringlabel);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.ContainAttachmentsLineLabel);
            this.Controls.Add(this.LicenseLinkLabel);
            this.Controls.Add(this.BelongToTextBox);
            this.Controls.Add(this.BelongToLabel);
            this.Controls.Add(this.InfomationLabel);
            this.Controls.Add(this.GarneVoPictureBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAbout";
            this.Load += new System.EventHandler(this.frmAbout_Load);
            ((System.ComponentModel.ISupportInitialize)(this.GarneVoPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		private string mVersion;
		
		public frmAbout()
		{
			InitializeComponent();
			// Giving the OK button a DialogResult lets a click on it, or Enter through
			// AcceptButton, close the modal dialog with OK.
			AcceptButton = OKButton;
			AcceptButton.DialogResult = DialogResult.OK;
		}
		
		public void Show(bool IsOutlook, string version)
		{
			// mVersion must be set before ShowDialog, because frmAbout_Load reads it while the
			// form loads.
			mVersion = version;
			ShowDialog();
		}
		
		private void frmAbout_Load(object sender, EventArgs e)
		{
			try
			{
				InfomationLabel.Text = "EasyMailTrimmer " + EasyMailTrimmerOLAddin.Common.Utils.GetMessage("Message_00001") + " " + mVersion + System.Environment.NewLine + EasyMailTrimmerOLAddin.Common.Utils.GetMessage("Message_00002");
				BelongToTextBox.Text = EasyMailTrimmerOLAddin.Common.Utils.GetUserNameAndCompany();
                // Focusing OK lets a single keypress dismiss the dialog.
                OKButton.Select();
			}
			catch (Exception ex)
			{
				EasyMailTrimmerOLAddin.Common.Utils.ShowError(ex);
			}
		}
		
		private void LicenseLinkLabel_LinkClicked(System.Object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				frmLicense showlic = new frmLicense();
				showlic.ShowDialog();
			}
			catch (Exception ex)
			{
				EasyMailTrimmerOLAddin.Common.Utils.ShowError(ex);
			}
		}

	}
}
