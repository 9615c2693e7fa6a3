using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Reflection;
using EasyMailTrimmerOLAddin.Common;

namespace EasyMailTrimmerOLAddin.UI
{
    /// <summary>
    /// View program's license.
    /// </summary>
    internal class frmLicense : System.Windows.Forms.Form
    {

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox LcienseTextBox;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button PrintButton;
        private System.Windows.Forms.PrintDialog PrintDialog;
        public System.Drawing.Printing.PrintDocument PrintDocument;
        /// <summary>
        /// This is the index of the next licence line to print. It is kept across PrintPage calls
        /// so each page continues where the previous one stopped.
        /// </summary>
        private int linesPrinted = 0;
        /// <summary>
        /// Constructer
        /// </summary>
        public frmLicense()
        {
            InitializeComponent();
            // This must follow InitializeComponent, which creates OKButton. Pressing Enter then
            // triggers it and closes the dialog with OK.
            AcceptButton = OKButton;
            AcceptButton.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Page_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmLicense_Load(object sender, System.EventArgs e)
        {
            try
            {
                //Set focuse to [OK] button
                OKButton.Select();
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        ///  [Print] button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PrintButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (PrintDialog.ShowDialog() == DialogResult.OK)
                {
                    // This raises PrintPage once per page, using the printer chosen in the dialog,
                    // since PrintDialog.Document is this PrintDocument.
                    PrintDocument.Print();
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// Print data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PrintDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            try
            {
                Graphics g = e.Graphics;
                // Printing.
                float lineHeight = LcienseTextBox.Font.GetHeight(g);
                // Only whole lines fit; the fraction is dropped. For example, a margin height of
                // 900 with a line height of 16.5 gives 54 lines per page.
                int linesPerPage = (int)((float)e.MarginBounds.Height / lineHeight);
                // The loop stops at the page's capacity or at the last line, whichever comes
                // first. With no text, the single page is left blank and printing ends.
                for (int linesOnPage = 0; linesOnPage < linesPerPage && linesPrinted < LcienseTextBox.Lines.Length;
                    linesOnPage++, linesPrinted++)
                    g.DrawString(LcienseTextBox.Lines[linesPrinted], LcienseTextBox.Font, Brushes.Black,
                        (float)e.MarginBounds.X, (float)(e.MarginBounds.Y + lineHeight * linesOnPage));
                // Setting HasMorePages makes PrintDocument raise PrintPage again for the next
                // page.
                if (linesPrinted < LcienseTextBox.Lines.Length)
                    e.HasMorePages = true;
                else
                {
                    // Finish printing.
                    e.HasMorePages = false;
                    // The index is reset so that a later print of the same document starts again
                    // from the first line.
                    linesPrinted = 0;
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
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
            GarneVo.Utils.ComponentResourceManager resources = new GarneVo.Utils.ComponentResourceManager(typeof(frmLicense));

            this.LcienseTextBox = new System.Windows.Forms.TextBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.PrintButton = new System.Windows.Forms.Button();
            this.PrintDialog = new System.Windows.Forms.PrintDialog();
            this.PrintDocument = new System.Drawing.Printing.PrintDocument(); this.SuspendLayout();
            // 
            // LcienseTextBox
            // 
            this.LcienseTextBox.AccessibleDescription = null;
            this.LcienseTextBox.AccessibleName = null;
            resources.ApplyResources(this.LcienseTextBox, "LcienseTextBox");
            this.LcienseTextBox.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.LcienseTextBox.BackgroundImage = null;
            this.LcienseTextBox.Font = null;
            this.LcienseTextBox.Name = "LcienseTextBox";
            this.LcienseTextBox.ReadOnly = true;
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
            // PrintButton
            // 
            this.PrintButton.AccessibleDescription = null;
            this.PrintButton.AccessibleName = null;
            resources.ApplyResources(this.PrintButton, "PrintButton");
            this.PrintButton.BackgroundImage = null;
            this.PrintButton.Font = null;
            this.PrintButton.Name = "PrintButton";
            this.PrintButton.UseVisualStyleBackColor = true;
            this.PrintButton.Click += new System.EventHandler(this.PrintButton_Click);
            // 
            // PrintDialog
            // 
            this.PrintDialog.Document = this.PrintDocument;
            this.PrintDialog.UseEXDialog = true;
            // 
            // PrintDocument
            // 
            this.PrintDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.PrintDocument_PrintPage);
            // 
            // frmLicense
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.PrintButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.LcienseTextBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLicense";
            this.Load += new System.EventHandler(this.frmLicense_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
