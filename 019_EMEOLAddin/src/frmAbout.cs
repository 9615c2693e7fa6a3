/*
 * An About dialog that, on load, fills a label with the product name setting, a message text, the
 * version and a second message, and a read-only box with the user name and company from
 * EMEClassLibrary.Utils. Its link opens frmLicense as a modal dialog. Each handler logs any
 * exception through log4net and then shows it with Utils.ShowError, so the form stays open after a
 * failure. The OK button doubles as the accept button, closing the dialog with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Reflection;
using log4net;

namespace EMEOLAddin
{
    /// <summary>
    /// product's infomation.
    /// </summary>
    internal class frmAbout : System.Windows.Forms.Form
    {

        /// <summary>
        /// One logger per class, named after the declaring type and shared by all instances; it is
        /// only written to from the catch blocks.
        /// </summary>
        private static ILog mlogger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox GarneVoPictureBox;
        private System.Windows.Forms.Label InfomationLabel;
        private System.Windows.Forms.Label BelongToLabel;
        private System.Windows.Forms.TextBox BelongToTextBox;
        private System.Windows.Forms.LinkLabel LicenseLinkLabel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label ContainAttachmentsLineLabel;
        private System.Windows.Forms.Label Waringlabel;
        private System.Windows.Forms.Button OKButton;

        /// <summary>
        /// Constructer
        /// </summary>
        public frmAbout()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Making OK the AcceptButton lets the Enter key press it.
            AcceptButton = OKButton;
            // Giving the button DialogResult.OK makes a click close the dialog and return OK from
            // ShowDialog, with no click handler needed.
            AcceptButton.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Page_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmAbout_Load(object sender, System.EventArgs e)
        {
            // If a lookup fails part way, any text already assigned stays on the form and the rest
            // is left as the designer set it.
            try
            {
                //hold infomation
                InfomationLabel.Text = EMEClassLibrary.Utils.GetApplicationSetting("productName") + " " + PublicFunction.GetMessage("message001") + " " + PublicFunction.GetVersion() + System.Environment.NewLine + PublicFunction.GetMessage("message002");
                
                //get licensee's brieftype 
                BelongToTextBox.Text = EMEClassLibrary.Utils.GetUserNameAndCompany();

                //Set focuse to [OK] button
                OKButton.Select();
            }
            catch (Exception ex)
            {
                mlogger.Error(ex.Message, ex);
                // The error is logged first, so it is recorded even while the error message is
                // still on screen.
                EMEClassLibrary.Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// show License View.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LicenseLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                //Show License View.
                frmLicense frmLincense = new frmLicense();
                // ShowDialog blocks here until the license form is closed, keeping the About form
                // inactive meanwhile.
                frmLincense.ShowDialog();
            }
            catch (Exception ex)
            {
                mlogger.Error(ex.Message, ex);
                EMEClassLibrary.Utils.ShowError(ex);
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child components are released only on an explicit Dispose, not when called from the
            // finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region "Windows Form Designer generated code"
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAbout));

            this.GarneVoPictureBox = new System.Windows.Forms.PictureBox();
            this.InfomationLabel = new System.Windows.Forms.Label();
            this.BelongToLabel = new System.Windows.Forms.Label();
            this.BelongToTextBox = new System.Windows.Forms.TextBox();
            this.LicenseLinkLabel = new System.Windows.Forms.LinkLabel();
            this.label4 = new System.Windows.Forms.Label();
            this.ContainAttachmentsLineLabel = new System.Windows.Forms.Label();
            this.Waringlabel = new System.Windows.Forms.Label();
            this.OKButton = new System.Windows.Forms.Button(); ((System.ComponentModel.ISupportInitialize)(this.GarneVoPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // GarneVoPictureBox
            // 
            this.GarneVoPictureBox.AccessibleDescription = null;
            this.GarneVoPictureBox.AccessibleName = null;
            resources.ApplyResources(this.GarneVoPictureBox, "GarneVoPictureBox");
            this.GarneVoPictureBox.BackgroundImage = null;
            this.GarneVoPictureBox.Font = null;
            this.GarneVoPictureBox.Image = EMEOLAddin.Properties.Resources.EEM;
            this.GarneVoPictureBox.ImageLocation = null;
            this.GarneVoPictureBox.Name = "GarneVoPictureBox";
            this.GarneVoPictureBox.TabStop = false;
            // 
            // InfomationLabel
            // 
            this.InfomationLabel.AccessibleDescription = null;
            this.InfomationLabel.AccessibleName = null;
            resources.ApplyResources(this.InfomationLabel, "InfomationLabel");
            this.InfomationLabel.Font = null;
            this.InfomationLabel.Name = "InfomationLabel";
            // 
            // BelongToLabel
            // 
            this.BelongToLabel.AccessibleDescription = null;
            this.BelongToLabel.AccessibleName = null;
            resources.ApplyResources(this.BelongToLabel, "BelongToLabel");
            this.BelongToLabel.Font = null;
            this.BelongToLabel.Name = "BelongToLabel";
            // 
            // BelongToTextBox
            // 
            this.BelongToTextBox.AccessibleDescription = null;
            this.BelongToTextBox.AccessibleName = null;
            resources.ApplyResources(this.BelongToTextBox, "BelongToTextBox");
            this.BelongToTextBox.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.BelongToTextBox.BackgroundImage = null;
            this.BelongToTextBox.Font = null;
            this.BelongToTextBox.Name = "BelongToTextBox";
            this.BelongToTextBox.ReadOnly = true;
            // 
            // LicenseLinkLabel
            // 
            this.LicenseLinkLabel.AccessibleDescription = null;
            this.LicenseLinkLabel.AccessibleName = null;
            resources.ApplyResources(this.LicenseLinkLabel, "LicenseLinkLabel");
            this.LicenseLinkLabel.Font = null;
            this.LicenseLinkLabel.Name = "LicenseLinkLabel";
            this.LicenseLinkLabel.TabStop = true;
            this.LicenseLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LicenseLinkLabel_LinkClicked);
            // 
            // label4
            // 
            this.label4.AccessibleDescription = null;
            this.label4.AccessibleName = null;
            resources.ApplyResources(this.label4, "label4");
            this.label4.BackColor = System.Drawing.SystemColors.HighlightText;
            this.label4.Font = null;
            this.label4.Name = "label4";
            // 
            // ContainAttachmentsLineLabel
            // 
            this.ContainAttachmentsLineLabel.AccessibleDescription = null;
            this.ContainAttachmentsLineLabel.AccessibleName = null;
            resources.ApplyResources(this.ContainAttachmentsLineLabel, "ContainAttachmentsLineLabel");
            this.ContainAttachmentsLineLabel.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.ContainAttachmentsLineLabel.Font = null;
            this.ContainAttachmentsLineLabel.Name = "ContainAttachmentsLineLabel";
            // 
            // Waringlabel
            // 
            this.Waringlabel.AccessibleDescription = null;
            this.Waringlabel.AccessibleName = null;
            resources.ApplyResources(this.Waringlabel, "Waringlabel");
            this.Waringlabel.Font = null;
            this.Waringlabel.Name = "Waringlabel";
            // 
            // OKButton
            // 
            this.OKButton.AccessibleDescription = null;
            this.OKButton.AccessibleName = null;
            resources.ApplyResources(this.OKButton, "OKButton");
            this.OKButton.BackgroundImage = null;
            this.OKButton.Font = null;
            this.OKButton.Name = "OKButton";
            this.OKButton.UseVisualStyleBackColor = true;
            // 
            // frmAbout
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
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
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAbout";
            this.Load += new System.EventHandler(this.frmAbout_Load);
            ((System.ComponentModel.ISupportInitialize)(this.GarneVoPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
