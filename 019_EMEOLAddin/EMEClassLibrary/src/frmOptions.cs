/*
 * Builds the options dialog in code. The user picks the add-in's language from two culture names
 * and the folder that workbooks are saved in. On Load the form preselects the current language and
 * fills in the folder from Utils; Browse replaces the folder text only when the folder picker
 * returns OK. OK saves the language, saves the trimmed folder as "SaveExcelFolder" under
 * Utils.RegKey, applies the thread culture again and only then closes. Cancel closes through its
 * DialogResult without saving anything.
 */
using System;
using System.Windows.Forms;

namespace EMEClassLibrary
{
    /// <summary>Options: the add-in's language and the folder the workbooks are saved in.</summary>
    public class frmOptions : Form
    {
        private readonly ComboBox cboLanguage = new ComboBox();
        private readonly TextBox txtSaveFolder = new TextBox();
        private readonly Button btnBrowse = new Button();
        private readonly Button btnOK = new Button();
        private readonly Button btnCancel = new Button();

        public frmOptions()
        {
            Text = Utils.GetApplicationSetting("productName") + " - Options";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(420, 130);
            Controls.Add(new Label { Text = "Language:", Left = 12, Top = 15, Width = 110 });
            cboLanguage.Name = "cboLanguage";
            cboLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
            cboLanguage.SetBounds(125, 12, 150, 21);
            // With the DropDownList style the user cannot type, so SelectedItem is always one of
            // these two strings once Load has set an index.
            cboLanguage.Items.AddRange(new object[] { "en-us", "zh-cn" });
            Controls.Add(new Label { Text = "Save workbooks in:", Left = 12, Top = 48, Width = 110 });
            txtSaveFolder.Name = "txtSaveFolder";
            txtSaveFolder.SetBounds(125, 45, 200, 21);
            btnBrowse.Text = "...";
            btnBrowse.SetBounds(332, 44, 30, 23);
            btnBrowse.Click += btnBrowse_Click;
            btnOK.Name = "btnOK";
            btnOK.Text = "OK";
            btnOK.SetBounds(245, 92, 75, 25);
            btnOK.Click += btnOK_Click;
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(330, 92, 75, 25);
            Controls.AddRange(new Control[] { cboLanguage, txtSaveFolder, btnBrowse, btnOK, btnCancel });
            // Enter runs btnOK_Click; btnOK has no DialogResult of its own, so the form closes
            // only when that handler sets one.
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            // The values are read each time the form loads rather than when it is constructed.
            Load += frmOptions_Load;
        }

        private void frmOptions_Load(object sender, EventArgs e)
        {
            string language = Utils.GetCurrentCultureLanguage().ToLowerInvariant();
            // IndexOf gives -1 for a language that is not listed, for example "fr-fr", and
            // Math.Max turns that into 0, which is "en-us"; ToLowerInvariant lets "zh-CN" match
            // "zh-cn".
            cboLanguage.SelectedIndex = Math.Max(0, cboLanguage.Items.IndexOf(language));
            txtSaveFolder.Text = Utils.GetSaveExcelFolder();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = txtSaveFolder.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    txtSaveFolder.Text = dialog.SelectedPath;
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Each step runs in this order, and DialogResult is set last, so an exception at
                // any step shows the error and keeps the dialog open; writes that already
                // succeeded are not undone.
                Utils.SetCurrentCultureLanguage((string)cboLanguage.SelectedItem);
                Utils.SetRegValue(Utils.RegKey, "SaveExcelFolder", txtSaveFolder.Text.Trim());
                Utils.SetCurrnetThreadCulture();
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }
    }
}
