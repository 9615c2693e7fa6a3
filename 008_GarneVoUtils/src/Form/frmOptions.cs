/*
 * Implements an options dialog that loads stored settings into its controls, tracks which ones the
 * user edits, and writes back only those edits. When the dialog is first shown, InitOption fills
 * the controls from RegisterUtils while mIsLoad makes most change handlers return early, and the
 * Apply button is then disabled. Each later edit sets that setting's flag and enables Apply.
 * SaveOption validates the working folder and writes each flagged setting through RegisterUtils.
 * SaveLanguage stores the chosen culture and, on Apply, ReloadResources redraws the dialog's text.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using DevComponents.DotNetBar;
using System.ComponentModel;

namespace GarneVo.Utils.Form
{
    /// <summary>
    /// The Apply button's Enabled state is the only record of unsaved edits that OKButton_Click
    /// checks, so every change handler must enable it and every successful Apply must disable it.
    /// </summary>
    public class frmOptions : Office2007Form
    {
        /// <summary>
        /// The flags from here through enabledVipPanelChanged mark settings edited since the last
        /// save. Change handlers set them. SaveOption writes a setting only when its flag is true
        /// and then clears that flag. SaveLanguage reads mChangedLanguage.
        /// </summary>
        private bool mChangedLanguage = false;
        private bool mProcessIncomingEmailChanged = false;
        private bool mIncludeAttachmentsChanged = false;
        private bool mSetEmailStatusChanged = false;
        private bool mQuickReplyEnabledChanged = false;
        private bool mAEMSortWayChanged = false;
        private bool mShowSentCompletePromet = false;
        private bool mCreateThreadThatHasOneEmailChanged = false;
        private bool mMoveAllEmailsChanged = false;
        private bool mWorkingFolderChanged = false;
        /// <summary>
        /// True while controls are being filled in code, so guarded handlers skip marking the
        /// programmatic changes as user edits.
        /// </summary>
        private bool mIsLoad = false;
        private bool enabledAddinChanged = false;
        private bool enabledVipPanelChanged = false;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox AnalyzeEmail;
        private System.Windows.Forms.Label WorkFolderLabel;
        private DevComponents.DotNetBar.ButtonX CancelFormButton;
        private DevComponents.DotNetBar.ButtonX OKButton;
        private DevComponents.DotNetBar.ButtonX ApplyButton;
        /// <summary>
        /// The browse button on txtWorkingFolder reuses this dialog, refilling its path and
        /// description on each open.
        /// </summary>
        private System.Windows.Forms.FolderBrowserDialog FolderBrowserDialog;

        /// <summary>
        /// Constructor
        /// </summary>
        public frmOptions()
        {
            // This builds the controls with designer defaults only. The stored settings are loaded
            // later, in frmOptionsForm_Shown.
            InitializeComponent();
        }

        /// <summary>
        /// Init option
        /// </summary>
        private void InitOption()
        {
            // Runs with mIsLoad already true (set by frmOptionsForm_Shown), so the guarded
            // checkbox handlers ignore these assignments.
            try
            {
                // general

                this.txtWorkingFolder.Text = RegisterUtils.GetWorkingFolder(false);
                // AnalyzeEmail, DisplayThreadCheckBox and RemoveRelatedEmailscheckBox get fixed
                // values here instead of stored ones.
                this.AnalyzeEmail.Checked = true;
                this.ContainAttachmentsCheckBox.Checked = RegisterUtils.IsIncludeAttachment();
                EnableQuickReplyCheckbox.Checked = RegisterUtils.IsQuickReplyEnabled();
                setEmailStatusCheckBox.Checked = RegisterUtils.IsEmailStatus();
                // The box shows the inverse of the stored flag. A stored false appears checked,
                // and SaveOption negates it again when writing.
                EnableShowSentPromptCheckBox.Checked = !RegisterUtils.IsShowCompletePromptEnabled();
                // The sort way is saved as 1 for checked and 0 for unchecked, which converts back
                // to true and false here.
                chkAEMSortAsc.Checked = Convert.ToBoolean(RegisterUtils.GetAEMSortWay());
                DisplayThreadCheckBox.Checked = true ;
                RemoveRelatedEmailscheckBox.Checked = false ;
                enableVipPanelcheckBox.Checked = RegisterUtils.ViewQueuePanel();
                // Calling the handler directly sets enabledVipPanelChanged and enables Apply even
                // though nothing was edited. The later SetApplyButtonStatus(false) in
                // frmOptionsForm_Shown hides that, but the flag stays set until a save writes the
                // value back.
                enableVipPanelcheckBox_CheckedChanged(new object(), new EventArgs());
                // chkEnabledAddin's handler has no mIsLoad check. If the stored status differs
                // from the designer default (checked), this assignment raises CheckedChanged and
                // marks enabledAddinChanged.
                chkEnabledAddin.Checked = RegisterUtils.GetAddinStatus();

                // languages
                InitLanguages();
            }
            catch
            { throw; }
        }

        /// <summary>
        /// Stores the selected language only when the combo box was changed. Any exception, such as
        /// a null SelectedItem when no entry matched the stored culture, is swallowed and reported
        /// as false. The callers here do not inspect the result.
        /// </summary>
        private bool SaveLanguage(bool refreshResource)
        {
            try
            {
                if (mChangedLanguage)
                {
                    DevComponents.DotNetBar.ComboBoxItem item = this.cobLanguage.SelectedItem as DevComponents.DotNetBar.ComboBoxItem;
                    // Tag holds the part after the colon from InitLanguages, which is the key
                    // compared with GetCurrentCultureLanguage.
                    RegisterUtils.SetCurrentCultureLanguage(item.Tag.ToString());
                    // OKButton_Click passes false because the form is closing. ApplyButton_Click
                    // passes true so the open dialog redraws in the new language.
                    if (refreshResource)
                    {
                        ReloadResources();
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Save option; false when the working folder is empty or missing and nothing was saved.
        /// </summary>
        private bool SaveOption()
        {
            // Exceptions other than the ones handled inside are rethrown to the button handlers,
            // which report them through Errors.Show.
            try
            {
                // Both checks return false before anything is saved, so the callers keep the
                // dialog open with its edits pending.
                if (this.txtWorkingFolder.Text.Trim().Length == 0)
                {
                    MessageBoxEx.Show(ResourceUtils.GetMessage("optionMessage001"), ResourceUtils.GetMessage("warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.txtWorkingFolder.Focus();
                    return false;
                }

                // The existence check runs on the text as typed, before the trim below.
                if (!Directory.Exists(this.txtWorkingFolder.Text))
                {
                    MessageBoxEx.Show(ResourceUtils.GetMessage("optionMessage002"), ResourceUtils.GetMessage("warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.txtWorkingFolder.Focus();
                    return false;
                }

                // The empty check above guarantees at least one character, so Substring(Length -
                // 1, 1) is safe here. For example, "D:\\Work" becomes "D:\\Work\\". Writing the
                // Text raises txtWorkingFolder_TextChanged with mIsLoad false, which sets
                // mWorkingFolderChanged, so a normalized path is always saved.
                string tmpPath = this.txtWorkingFolder.Text.Trim();
                if (!tmpPath.Substring(tmpPath.Length - 1, 1).Equals("\\"))
                {
                    this.txtWorkingFolder.Text = tmpPath + "\\";
                }

                // Set Working Folder
                if (mWorkingFolderChanged)
                {
                    // On UnauthorizedAccessException, "{0}" in the message is replaced with the
                    // bracketed folder path before the warning is shown.
                    try
                    {
                        if (!Directory.Exists(this.txtWorkingFolder.Text))
                        {
                            Directory.CreateDirectory(this.txtWorkingFolder.Text);
                        }
                    }
                    catch (UnauthorizedAccessException)
                    {
                        MessageBoxEx.Show(ResourceUtils.GetMessage("message005").Replace("{0}", "[" + this.txtWorkingFolder.Text + "]"), ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        this.Dispose();
                    }
                    // Stores the trimmed path, which by now ends with a backslash.
                    RegisterUtils.SetWorkingFolder(this.txtWorkingFolder.Text.Trim());
                    mWorkingFolderChanged = false;
                }

                // Each block below writes one setting only if its flag is set, then clears the
                // flag so a later Apply does not write it again.
                if (mProcessIncomingEmailChanged)
                {
                    RegisterUtils.SetAutoAnalyzeMails(true);
                    mProcessIncomingEmailChanged = false;
                }
                if (mIncludeAttachmentsChanged)
                {
                    RegisterUtils.SetIncludeAttachment(this.ContainAttachmentsCheckBox.Checked);
                    mIncludeAttachmentsChanged = false;
                }
                if (mQuickReplyEnabledChanged)
                {
                    RegisterUtils.SetQuickReplyEnabled(this.EnableQuickReplyCheckbox.Checked);
                    mQuickReplyEnabledChanged = false;
                }
                if (mSetEmailStatusChanged)
                {
                    RegisterUtils.SetEmailStatus(this.setEmailStatusCheckBox.Checked);
                    mSetEmailStatusChanged = false;
                }
                if (mAEMSortWayChanged)
                {
                    // Stored as an integer, 1 for ascending (checked) and 0 otherwise, matching
                    // the Convert.ToBoolean read in InitOption.
                    RegisterUtils.SetAEMSortWay(this.chkAEMSortAsc.Checked ? 1 : 0);
                    mAEMSortWayChanged = false;
                }
                if (mShowSentCompletePromet)
                {
                    // Negated to mirror the inverted display set up in InitOption.
                    RegisterUtils.SetShowCompletePromptEnabled(!this.EnableShowSentPromptCheckBox.Checked);
                    mShowSentCompletePromet = false;
                }
                if (mCreateThreadThatHasOneEmailChanged)
                {
                    RegisterUtils.SetCreateThreadSingleEmail(true);
                    mCreateThreadThatHasOneEmailChanged = false;
                }
                if (mMoveAllEmailsChanged)
                {
                    RegisterUtils.SetRemoveRelatedEmails(false);
                    mMoveAllEmailsChanged = false;
                }
                if (enabledAddinChanged)
                {
                    RegisterUtils.SetAddinStatus(this.chkEnabledAddin.Checked);
                    enabledAddinChanged = false;
                }
                if (enabledVipPanelChanged)
                {
                    RegisterUtils.SetViewQueuePanel(this.enableVipPanelcheckBox.Checked);
                    enabledVipPanelChanged = false;
                }
                return true;
            }
            catch
            { throw; }
        }

        /// <summary>
        /// Init Languages
        /// </summary>
        private void InitLanguages()
        {
            try
            {
                // The finally block clears mIsLoad even when parsing throws. Because InitOption
                // calls this last, this also ends the guard that frmOptionsForm_Shown set, so
                // nothing may follow this call in InitOption.
                mIsLoad = true;
                // The message is a list of "Text:Key" pairs separated by semicolons.
                string languageKeys = ResourceUtils.GetMessage("optionLanguages");

                string[] availableLanguages = languageKeys.Split(';');
                // Cleared first because ReloadResources calls this again on every Apply, and the
                // items would otherwise duplicate.
                this.cobLanguage.Items.Clear();

                // Used to pre-select the entry whose key equals the stored culture. If no key
                // matches, nothing is selected.
                string languageKey = RegisterUtils.GetCurrentCultureLanguage();
                foreach (string lang in availableLanguages)
                {
                    DevComponents.DotNetBar.ComboBoxItem item = new ComboBoxItem();
                    // For example, the entry "A:x" gives an item with Text "A" and Tag "x". An
                    // entry without a colon makes index [1] throw, and that exception propagates
                    // to the caller.
                    item.Text = lang.Split(':')[0];
                    item.Tag = lang.Split(':')[1];
                    this.cobLanguage.Items.Add(item);

                    if (lang.Split(':')[1] == languageKey)
                    {
                        // Selecting an item raises cobLanguage_SelectedIndexChanged, which has no
                        // mIsLoad check and sets mChangedLanguage and enables Apply. Both callers
                        // disable Apply afterwards.
                        this.cobLanguage.SelectedItem = item;
                    }
                }
            }
            catch
            { throw; }
            finally
            { mIsLoad = false; }
        }

        /// <summary>
        /// 設置移除按鈕的的狀態
        /// </summary>
        /// <param name="separtorListBox">待設置狀態的ListBox</param>
        /// <param name="separatorRemoveButton">移除按鈕</param>
        private void SetButtonStatus(ListBox separtorListBox, Button separatorRemoveButton)
        {
            // The remove button is enabled only when the list has at least one item, so an empty
            // list disables it.
            try
            {
                //listbox裡有separator才進行狀態設置
                separatorRemoveButton.Enabled = separtorListBox.Items.Count > 0 ? true : false; ;
            }
            catch
            { throw; }
        }

        /// <summary>
        /// Empty. Settings are loaded in frmOptionsForm_Shown instead, after the form is visible.
        /// </summary>
        private void frmOptionsForm_Load(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Set ApplyButton status
        /// </summary>
        /// <param name="status">status</param>
        private void SetApplyButtonStatus(bool status)
        {
            try
            {
                // Apply enabled means there are edits not yet saved. OKButton_Click relies on this
                // to decide whether to save.
                this.ApplyButton.Enabled = status;
            }
            catch
            { throw; }
        }

        private void OKButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                // With Apply disabled there is nothing pending, so the dialog closes without
                // touching storage.
                if (this.ApplyButton.Enabled)
                {
                    // SaveOption runs first. A failed folder check returns here, leaving the
                    // dialog open and the language unsaved.
                    if (!SaveOption()) return;
                    SaveLanguage(false);
                }
                this.Close();
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        private void ApplyButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                // On a failed folder check, Apply stays enabled so the edits remain pending.
                if (!SaveOption()) return;
                // Reloading the resources repopulates the language list, which re-enables Apply
                // through the combo box handler. The next line therefore has to run after it.
                SaveLanguage(true);
                SetApplyButtonStatus(false);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        private void ContainAttachmentsCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                // The guarded checkbox handlers share this pattern: ignore changes made in code
                // while loading, otherwise enable Apply and flag the one setting the box controls.
                if (mIsLoad)
                {
                    return;
                }
                SetApplyButtonStatus(true);
                mIncludeAttachmentsChanged = true;
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        private void AnalyzeEmail_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (mIsLoad)
                {
                    return;
                }
                SetApplyButtonStatus(true);
                mProcessIncomingEmailChanged = true;
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        private void txtWorkingFolder_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (mIsLoad)
                {
                    return;
                }
                SetApplyButtonStatus(true);
                // Also raised when SaveOption or the browse button appends a trailing backslash,
                // so both of those count as a folder edit.
                mWorkingFolderChanged = true;
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        private void CancelFormButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                // CancelFormButton is the form's CancelButton with DialogResult Cancel. Closing
                // discards all flagged edits, because nothing is written here.
                this.Close();
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        private void DisplayThreadCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (mIsLoad)
                {
                    return;
                }
                SetApplyButtonStatus(true);
                mCreateThreadThatHasOneEmailChanged = true;
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        private void RemoveRelatedEmailscheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (mIsLoad)
                {
                    return;
                }
                SetApplyButtonStatus(true);
                mMoveAllEmailsChanged = true;
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        /// <summary>
        /// Event handler - Report errors to EVDEVAN button is clicked
        /// </summary>
        private void ReportErrorsToEVDEVANButton_Click(object sender, EventArgs e)
        {
        }

        private void LogButton_Click(object sender, System.EventArgs e)
        {
        }

        private void ClearLogButton_Click(object sender, System.EventArgs e)
        {
        }

        private void ResetButton_Click(object sender, System.EventArgs e)
        {
        }

        private void frmOptionsForm_Shown(object sender, EventArgs e)
        {
            try
            {
                // mIsLoad is set around InitOption so that the stored values do not count as
                // edits. Apply is disabled afterwards to cancel the unguarded handlers (language,
                // add-in, VIP panel) that fired during loading.
                mIsLoad = true;
                InitOption();
                SetApplyButtonStatus(false);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
            finally
            {
                // InitLanguages has normally cleared mIsLoad already. This finally covers an
                // exception thrown before InitLanguages ran.
                mIsLoad = false;
            }
        }

        private void txtWorkingFolder_ButtonCustomClick(object sender, EventArgs e)
        {
            try
            {
                // The dialog opens at the current text, and a cancelled browse leaves the text
                // unchanged.
                FolderBrowserDialog.SelectedPath = this.txtWorkingFolder.Text;
                FolderBrowserDialog.ShowNewFolderButton = true;
                FolderBrowserDialog.Description = ResourceUtils.GetMessage("optionMessage003");
                if (FolderBrowserDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // Appends a backslash only when missing, so a drive root such as "C:\\" keeps its
                // single backslash. Either assignment raises TextChanged and flags the folder as
                // edited.
                if (!FolderBrowserDialog.SelectedPath.Substring(FolderBrowserDialog.SelectedPath.Length - 1, 1).Equals("\\"))
                {
                    this.txtWorkingFolder.Text = FolderBrowserDialog.SelectedPath + "\\";
                }
                else
                {
                    this.txtWorkingFolder.Text = FolderBrowserDialog.SelectedPath;
                }
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        private void cobLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Unlike the checkbox handlers, there is no mIsLoad check here, so programmatic
                // selection in InitLanguages also sets the flag.
                mChangedLanguage = true;
                SetApplyButtonStatus(true);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        private void chkEnabledAddin_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // No mIsLoad check here either, so the programmatic assignment in InitOption can
                // also set this flag.
                enabledAddinChanged = true;
                SetApplyButtonStatus(true);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        private void ReloadResources()
        {
            // ApplyResources with no culture argument reads the resources for the current UI
            // culture. The new language shows only if that culture has changed by the time this
            // runs.
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmOptions));

            resources.ApplyResources(this.RemoveRelatedEmailscheckBox, "RemoveRelatedEmailscheckBox");
            resources.ApplyResources(this.DisplayThreadCheckBox, "DisplayThreadCheckBox");
            resources.ApplyResources(this.ContainAttachmentsCheckBox, "ContainAttachmentsCheckBox");
            resources.ApplyResources(this.EnableQuickReplyCheckbox, "EnableQuickReplyCheckbox");
            resources.ApplyResources(this.EnableShowSentPromptCheckBox, "EnableShowSentPromptCheckBox");
            resources.ApplyResources(this.chkAEMSortAsc, "chkAEMSortAsc");
            resources.ApplyResources(this.WorkFolderLabel, "WorkFolderLabel");
            resources.ApplyResources(this.AnalyzeEmail, "AnalyzeEmail");
            resources.ApplyResources(this.ReportEmailsLabel, "ReportEmailsLabel");
            resources.ApplyResources(this.ReportErrorsToEVDEVANButton, "ReportErrorsToEVDEVANButton");
            resources.ApplyResources(this.ResetButton, "ResetButton");
            resources.ApplyResources(this.ResetLabel, "ResetLabel");
            resources.ApplyResources(this.ClearLogButton, "ClearLogButton");
            resources.ApplyResources(this.LogButton, "LogButton");
            resources.ApplyResources(this.LogLabel, "LogLabel");
            resources.ApplyResources(this.CancelFormButton, "CancelFormButton");
            resources.ApplyResources(this.OKButton, "OKButton");
            resources.ApplyResources(this.ApplyButton, "ApplyButton");
            resources.ApplyResources(this.FolderBrowserDialog, "FolderBrowserDialog");
            resources.ApplyResources(this.tabControl1, "tabControl1");
            resources.ApplyResources(this.tabControlPanel1, "tabControlPanel1");
            resources.ApplyResources(this.ucLine3, "ucLine3");
            // This caption is fixed text, set after ApplyResources, so it does not change with the
            // language.
            this.ucLine3.Caption = "Add-in";
            resources.ApplyResources(this.chkEnabledAddin, "chkEnabledAddin");
            resources.ApplyResources(this.cobLanguage, "cobLanguage");
            resources.ApplyResources(this.ucLine2, "ucLine2");
            // ucLine captions and the TextBoxX custom button texts are set through GetString with
            // their own keys, in addition to ApplyResources.
            this.ucLine2.Caption = resources.GetString("ucLine2.Caption");
            resources.ApplyResources(this.txtWorkingFolder, "txtWorkingFolder");
            this.txtWorkingFolder.ButtonCustom.Text = resources.GetString("txtWorkingFolder.ButtonCustom.Text");
            this.txtWorkingFolder.ButtonCustom2.Text = resources.GetString("txtWorkingFolder.ButtonCustom2.Text");
            resources.ApplyResources(this.ucLine1, "ucLine1");
            this.ucLine1.Caption = resources.GetString("ucLine1.Caption");
            resources.ApplyResources(this.tabItem1, "tabItem1");
            resources.ApplyResources(this.tabControlPanel2, "tabControlPanel2");
            resources.ApplyResources(this.tabControlPanel3, "tabControlPanel3");
            resources.ApplyResources(this.tabItem3, "tabItem3");
            resources.ApplyResources(this.setEmailStatusCheckBox, "setEmailStatusCheckBox");
            resources.ApplyResources(this.enableVipPanelcheckBox, "enableVipPanelcheckBox");
            resources.ApplyResources(this.labelRetentionPeriod, "labelRetentionPeriod");
            

            // Rebuilds the language list so the entry names come from the newly loaded messages
            // and the stored culture is selected again.
            InitLanguages();
        }

        private void txtWorkingFolder_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+A selects the whole path in the folder box.
            if (e.KeyCode == Keys.A && e.Control)
            {
                this.txtWorkingFolder.SelectAll();
            }
        }
        private void EnableQuickReplyCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (mIsLoad)
                {
                    return;
                }
                SetApplyButtonStatus(true);
                mQuickReplyEnabledChanged = true;
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }
        private void EnableShowSentPromptCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (mIsLoad)
                {
                    return;
                }
                SetApplyButtonStatus(true);
                mShowSentCompletePromet = true;
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        private void chkAEMSortAsc_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (mIsLoad)
                {
                    return;
                }
                SetApplyButtonStatus(true);
                mAEMSortWayChanged = true;
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        private void setEmailStatusCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (mIsLoad)
                {
                    return;
                }
                SetApplyButtonStatus(true);
                mSetEmailStatusChanged = true;
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        /// <summary>
        /// There is no mIsLoad check, and InitOption also calls this directly, so the flag can be
        /// set without a user edit.
        /// </summary>
        private void enableVipPanelcheckBox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                enabledVipPanelChanged = true;
                SetApplyButtonStatus(true);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        private void comboBoxPetentionPeriod_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void labelRetentionPeriod_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds the designer-created components (the tab items are built with it),
            // so they are released along with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmOptions));
            this.RemoveRelatedEmailscheckBox = new System.Windows.Forms.CheckBox();
            this.DisplayThreadCheckBox = new System.Windows.Forms.CheckBox();
            this.ContainAttachmentsCheckBox = new System.Windows.Forms.CheckBox();
            this.WorkFolderLabel = new System.Windows.Forms.Label();
            this.AnalyzeEmail = new System.Windows.Forms.CheckBox();
            this.ReportEmailsLabel = new System.Windows.Forms.Label();
            this.ReportErrorsToEVDEVANButton = new DevComponents.DotNetBar.ButtonX();
            this.ResetButton = new DevComponents.DotNetBar.ButtonX();
            this.ResetLabel = new System.Windows.Forms.Label();
            this.ClearLogButton = new DevComponents.DotNetBar.ButtonX();
            this.LogButton = new DevComponents.DotNetBar.ButtonX();
            this.LogLabel = new System.Windows.Forms.Label();
            this.CancelFormButton = new DevComponents.DotNetBar.ButtonX();
            this.OKButton = new DevComponents.DotNetBar.ButtonX();
            this.ApplyButton = new DevComponents.DotNetBar.ButtonX();
            this.tabControl1 = new DevComponents.DotNetBar.TabControl();
            this.tabControlPanel1 = new DevComponents.DotNetBar.TabControlPanel();
            this.comboBoxPetentionPeriod = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.labelRetentionPeriod = new System.Windows.Forms.Label();
            this.enableVipPanelcheckBox = new System.Windows.Forms.CheckBox();
            this.setEmailStatusCheckBox = new System.Windows.Forms.CheckBox();
            this.chkAEMSortAsc = new System.Windows.Forms.CheckBox();
            this.EnableShowSentPromptCheckBox = new System.Windows.Forms.CheckBox();
            this.EnableQuickReplyCheckbox = new System.Windows.Forms.CheckBox();
            this.txtWorkingFolder = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.ucLine1 = new GarneVo.Utils.Form.ucLine();
            this.tabItem1 = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel3 = new DevComponents.DotNetBar.TabControlPanel();
            this.ucLine2 = new GarneVo.Utils.Form.ucLine();
            this.ucLine3 = new GarneVo.Utils.Form.ucLine();
            this.cobLanguage = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.chkEnabledAddin = new System.Windows.Forms.CheckBox();
            this.tabItem3 = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel2 = new DevComponents.DotNetBar.TabControlPanel();
            this.tabItem2 = new DevComponents.DotNetBar.TabItem(this.components);
            this.FolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabControlPanel1.SuspendLayout();
            this.tabControlPanel3.SuspendLayout();
            this.tabControlPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // RemoveRelatedEmailscheckBox
            // 
            resources.ApplyResources(this.RemoveRelatedEmailscheckBox, "RemoveRelatedEmailscheckBox");
            this.RemoveRelatedEmailscheckBox.BackColor = System.Drawing.Color.Transparent;
            this.RemoveRelatedEmailscheckBox.Name = "RemoveRelatedEmailscheckBox";
            this.RemoveRelatedEmailscheckBox.UseVisualStyleBackColor = false;
            this.RemoveRelatedEmailscheckBox.CheckedChanged += new System.EventHandler(this.RemoveRelatedEmailscheckBox_CheckedChanged);
            // 
            // DisplayThreadCheckBox
            // 
            resources.ApplyResources(this.DisplayThreadCheckBox, "DisplayThreadCheckBox");
            this.DisplayThreadCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.DisplayThreadCheckBox.Name = "DisplayThreadCheckBox";
            this.DisplayThreadCheckBox.UseVisualStyleBackColor = false;
            this.DisplayThreadCheckBox.CheckedChanged += new System.EventHandler(this.DisplayThreadCheckBox_CheckedChanged);
            // 
            // ContainAttachmentsCheckBox
            // 
            resources.ApplyResources(this.ContainAttachmentsCheckBox, "ContainAttachmentsCheckBox");
            this.ContainAttachmentsCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.ContainAttachmentsCheckBox.Name = "ContainAttachmentsCheckBox";
            this.ContainAttachmentsCheckBox.UseVisualStyleBackColor = false;
            this.ContainAttachmentsCheckBox.CheckedChanged += new System.EventHandler(this.ContainAttachmentsCheckBox_CheckedChanged);
            // 
            // WorkFolderLabel
            // 
            resources.ApplyResources(this.WorkFolderLabel, "WorkFolderLabel");
            this.WorkFolderLabel.BackColor = System.Drawing.Color.Transparent;
            this.WorkFolderLabel.Name = "WorkFolderLabel";
            // 
            // AnalyzeEmail
            // 
            resources.ApplyResources(this.AnalyzeEmail, "AnalyzeEmail");
            this.AnalyzeEmail.BackColor = System.Drawing.Color.Transparent;
            this.AnalyzeEmail.Checked = true;
            this.AnalyzeEmail.CheckState = System.Windows.Forms.CheckState.Checked;
            this.AnalyzeEmail.Name = "AnalyzeEmail";
            this.AnalyzeEmail.UseVisualStyleBackColor = false;
            this.AnalyzeEmail.CheckedChanged += new System.EventHandler(this.AnalyzeEmail_CheckedChanged);
            // 
            // ReportEmailsLabel
            // 
            this.ReportEmailsLabel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.ReportEmailsLabel, "ReportEmailsLabel");
            this.ReportEmailsLabel.Name = "ReportEmailsLabel";
            // 
            // ReportErrorsToEVDEVANButton
            // 
            this.ReportErrorsToEVDEVANButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.ReportErrorsToEVDEVANButton.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            resources.ApplyResources(this.ReportErrorsToEVDEVANButton, "ReportErrorsToEVDEVANButton");
            this.ReportErrorsToEVDEVANButton.Name = "ReportErrorsToEVDEVANButton";
            this.ReportErrorsToEVDEVANButton.Click += new System.EventHandler(this.ReportErrorsToEVDEVANButton_Click);
            // 
            // ResetButton
            // 
            this.ResetButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.ResetButton.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            resources.ApplyResources(this.ResetButton, "ResetButton");
            this.ResetButton.Name = "ResetButton";
            this.ResetButton.Click += new System.EventHandler(this.ResetButton_Click);
            // 
            // ResetLabel
            // 
            this.ResetLabel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.ResetLabel, "ResetLabel");
            this.ResetLabel.Name = "ResetLabel";
            // 
            // ClearLogButton
            // 
            this.ClearLogButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.ClearLogButton.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            resources.ApplyResources(this.ClearLogButton, "ClearLogButton");
            this.ClearLogButton.Name = "ClearLogButton";
            this.ClearLogButton.Click += new System.EventHandler(this.ClearLogButton_Click);
            // 
            // LogButton
            // 
            this.LogButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.LogButton.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            resources.ApplyResources(this.LogButton, "LogButton");
            this.LogButton.Name = "LogButton";
            this.LogButton.Click += new System.EventHandler(this.LogButton_Click);
            // 
            // LogLabel
            // 
            this.LogLabel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.LogLabel, "LogLabel");
            this.LogLabel.Name = "LogLabel";
            // 
            // CancelFormButton
            // 
            this.CancelFormButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.CancelFormButton, "CancelFormButton");
            this.CancelFormButton.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.CancelFormButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelFormButton.Name = "CancelFormButton";
            this.CancelFormButton.Click += new System.EventHandler(this.CancelFormButton_Click);
            // 
            // OKButton
            // 
            this.OKButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.OKButton, "OKButton");
            this.OKButton.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.OKButton.Name = "OKButton";
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // ApplyButton
            // 
            this.ApplyButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.ApplyButton, "ApplyButton");
            this.ApplyButton.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.BackColor = System.Drawing.Color.Transparent;
            this.tabControl1.CanReorderTabs = true;
            this.tabControl1.ColorScheme.TabBackground = System.Drawing.Color.Transparent;
            this.tabControl1.ColorScheme.TabBackground2 = System.Drawing.Color.Transparent;
            this.tabControl1.ColorScheme.TabBackgroundGradientAngle = 0;
            this.tabControl1.ColorScheme.TabItemBackgroundColorBlend.AddRange(new DevComponents.DotNetBar.BackgroundColorBlend[] {
            new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(230)))), ((int)(((byte)(249))))), 0F),
            new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(220)))), ((int)(((byte)(248))))), 0.45F),
            new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(((int)(((byte)(179)))), ((int)(((byte)(208)))), ((int)(((byte)(245))))), 0.45F),
            new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(229)))), ((int)(((byte)(247))))), 1F)});
            this.tabControl1.ColorScheme.TabItemHotBackgroundColorBlend.AddRange(new DevComponents.DotNetBar.BackgroundColorBlend[] {
            new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(253)))), ((int)(((byte)(235))))), 0F),
            new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(236)))), ((int)(((byte)(168))))), 0.45F),
            new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(218)))), ((int)(((byte)(89))))), 0.45F),
            new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(230)))), ((int)(((byte)(141))))), 1F)});
            this.tabControl1.ColorScheme.TabItemSelectedBackgroundColorBlend.AddRange(new DevComponents.DotNetBar.BackgroundColorBlend[] {
            new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.White, 0F),
            new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(253)))), ((int)(((byte)(254))))), 0.45F),
            new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(253)))), ((int)(((byte)(254))))), 0.45F),
            new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(253)))), ((int)(((byte)(254))))), 1F)});
            this.tabControl1.Controls.Add(this.tabControlPanel1);
            this.tabControl1.Controls.Add(this.tabControlPanel3);
            this.tabControl1.Controls.Add(this.tabControlPanel2);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedTabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.tabControl1.SelectedTabIndex = 0;
            this.tabControl1.Style = DevComponents.DotNetBar.eTabStripStyle.Office2007Document;
            this.tabControl1.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
            this.tabControl1.Tabs.Add(this.tabItem1);
            this.tabControl1.Tabs.Add(this.tabItem2);
            this.tabControl1.Tabs.Add(this.tabItem3);
            // 
            // tabControlPanel1
            // 
            this.tabControlPanel1.Controls.Add(this.comboBoxPetentionPeriod);
            this.tabControlPanel1.Controls.Add(this.labelRetentionPeriod);
            this.tabControlPanel1.Controls.Add(this.enableVipPanelcheckBox);
            this.tabControlPanel1.Controls.Add(this.setEmailStatusCheckBox);
            this.tabControlPanel1.Controls.Add(this.chkAEMSortAsc);
            this.tabControlPanel1.Controls.Add(this.EnableShowSentPromptCheckBox);
            this.tabControlPanel1.Controls.Add(this.EnableQuickReplyCheckbox);
            this.tabControlPanel1.Controls.Add(this.WorkFolderLabel);
            this.tabControlPanel1.Controls.Add(this.txtWorkingFolder);
            this.tabControlPanel1.Controls.Add(this.AnalyzeEmail);
            this.tabControlPanel1.Controls.Add(this.RemoveRelatedEmailscheckBox);
            this.tabControlPanel1.Controls.Add(this.DisplayThreadCheckBox);
            this.tabControlPanel1.Controls.Add(this.ucLine1);
            resources.ApplyResources(this.tabControlPanel1, "tabControlPanel1");
            this.tabControlPanel1.Name = "tabControlPanel1";
            this.tabControlPanel1.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(253)))), ((int)(((byte)(254)))));
            this.tabControlPanel1.Style.BackColor2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(188)))), ((int)(((byte)(227)))));
            this.tabControlPanel1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel1.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(165)))), ((int)(((byte)(199)))));
            this.tabControlPanel1.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel1.Style.GradientAngle = 90;
            this.tabControlPanel1.TabItem = this.tabItem1;
            // 
            // comboBoxPetentionPeriod
            // 
            resources.ApplyResources(this.comboBoxPetentionPeriod, "comboBoxPetentionPeriod");
            this.comboBoxPetentionPeriod.DisplayMember = "Text";
            this.comboBoxPetentionPeriod.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxPetentionPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPetentionPeriod.FormattingEnabled = true;
            this.comboBoxPetentionPeriod.Name = "comboBoxPetentionPeriod";
            this.comboBoxPetentionPeriod.SelectedIndexChanged += new System.EventHandler(this.comboBoxPetentionPeriod_SelectedIndexChanged);
            // 
            // labelRetentionPeriod
            // 
            resources.ApplyResources(this.labelRetentionPeriod, "labelRetentionPeriod");
            this.labelRetentionPeriod.BackColor = System.Drawing.Color.Transparent;
            this.labelRetentionPeriod.Name = "labelRetentionPeriod";
            this.labelRetentionPeriod.Click += new System.EventHandler(this.labelRetentionPeriod_Click);
            // 
            // enableVipPanelcheckBox
            // 
            resources.ApplyResources(this.enableVipPanelcheckBox, "enableVipPanelcheckBox");
            this.enableVipPanelcheckBox.BackColor = System.Drawing.Color.Transparent;
            this.enableVipPanelcheckBox.Name = "enableVipPanelcheckBox";
            this.enableVipPanelcheckBox.UseVisualStyleBackColor = false;
            this.enableVipPanelcheckBox.CheckedChanged += new System.EventHandler(this.enableVipPanelcheckBox_CheckedChanged);
            // 
            // setEmailStatusCheckBox
            // 
            resources.ApplyResources(this.setEmailStatusCheckBox, "setEmailStatusCheckBox");
            this.setEmailStatusCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.setEmailStatusCheckBox.Name = "setEmailStatusCheckBox";
            this.setEmailStatusCheckBox.UseVisualStyleBackColor = false;
            this.setEmailStatusCheckBox.CheckedChanged += new System.EventHandler(this.setEmailStatusCheckBox_CheckedChanged);
            // 
            // chkAEMSortAsc
            // 
            resources.ApplyResources(this.chkAEMSortAsc, "chkAEMSortAsc");
            this.chkAEMSortAsc.BackColor = System.Drawing.Color.Transparent;
            this.chkAEMSortAsc.Name = "chkAEMSortAsc";
            this.chkAEMSortAsc.UseVisualStyleBackColor = false;
            this.chkAEMSortAsc.CheckedChanged += new System.EventHandler(this.chkAEMSortAsc_CheckedChanged);
            // 
            // EnableShowSentPromptCheckBox
            // 
            resources.ApplyResources(this.EnableShowSentPromptCheckBox, "EnableShowSentPromptCheckBox");
            this.EnableShowSentPromptCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.EnableShowSentPromptCheckBox.Name = "EnableShowSentPromptCheckBox";
            this.EnableShowSentPromptCheckBox.UseVisualStyleBackColor = false;
            this.EnableShowSentPromptCheckBox.CheckedChanged += new System.EventHandler(this.EnableShowSentPromptCheckBox_CheckedChanged);
            // 
            // EnableQuickReplyCheckbox
            // 
            resources.ApplyResources(this.EnableQuickReplyCheckbox, "EnableQuickReplyCheckbox");
            this.EnableQuickReplyCheckbox.BackColor = System.Drawing.Color.Transparent;
            this.EnableQuickReplyCheckbox.Name = "EnableQuickReplyCheckbox";
            this.EnableQuickReplyCheckbox.UseVisualStyleBackColor = false;
            this.EnableQuickReplyCheckbox.CheckedChanged += new System.EventHandler(this.EnableQuickReplyCheckbox_CheckedChanged);
            // 
            // txtWorkingFolder
            // 
            this.txtWorkingFolder.Border.Class = "TextBoxBorder";
            this.txtWorkingFolder.ButtonCustom.Visible = true;
            resources.ApplyResources(this.txtWorkingFolder, "txtWorkingFolder");
            this.txtWorkingFolder.Name = "txtWorkingFolder";
            this.txtWorkingFolder.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtWorkingFolder_KeyDown);
            this.txtWorkingFolder.ButtonCustomClick += new System.EventHandler(this.txtWorkingFolder_ButtonCustomClick);
            this.txtWorkingFolder.TextChanged += new System.EventHandler(this.txtWorkingFolder_TextChanged);
            // 
            // ucLine1
            // 
            this.ucLine1.BackColor = System.Drawing.Color.Transparent;
            this.ucLine1.Caption = "Advanced Options";
            this.ucLine1.CaptionBold = false;
            resources.ApplyResources(this.ucLine1, "ucLine1");
            this.ucLine1.Name = "ucLine1";
            // 
            // tabItem1
            // 
            this.tabItem1.AttachedControl = this.tabControlPanel1;
            this.tabItem1.Name = "tabItem1";
            resources.ApplyResources(this.tabItem1, "tabItem1");
            // 
            // tabControlPanel3
            // 
            this.tabControlPanel3.Controls.Add(this.ucLine2);
            this.tabControlPanel3.Controls.Add(this.ucLine3);
            this.tabControlPanel3.Controls.Add(this.cobLanguage);
            this.tabControlPanel3.Controls.Add(this.chkEnabledAddin);
            resources.ApplyResources(this.tabControlPanel3, "tabControlPanel3");
            this.tabControlPanel3.Name = "tabControlPanel3";
            this.tabControlPanel3.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(253)))), ((int)(((byte)(254)))));
            this.tabControlPanel3.Style.BackColor2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(188)))), ((int)(((byte)(227)))));
            this.tabControlPanel3.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel3.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(165)))), ((int)(((byte)(199)))));
            this.tabControlPanel3.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel3.Style.GradientAngle = 90;
            this.tabControlPanel3.TabItem = this.tabItem3;
            // 
            // ucLine2
            // 
            this.ucLine2.BackColor = System.Drawing.Color.Transparent;
            this.ucLine2.Caption = "Language";
            this.ucLine2.CaptionBold = false;
            resources.ApplyResources(this.ucLine2, "ucLine2");
            this.ucLine2.Name = "ucLine2";
            // 
            // ucLine3
            // 
            this.ucLine3.BackColor = System.Drawing.Color.Transparent;
            this.ucLine3.Caption = "Add-in";
            this.ucLine3.CaptionBold = false;
            resources.ApplyResources(this.ucLine3, "ucLine3");
            this.ucLine3.Name = "ucLine3";
            // 
            // cobLanguage
            // 
            this.cobLanguage.DisplayMember = "Text";
            this.cobLanguage.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cobLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobLanguage.FormattingEnabled = true;
            resources.ApplyResources(this.cobLanguage, "cobLanguage");
            this.cobLanguage.Name = "cobLanguage";
            this.cobLanguage.SelectedIndexChanged += new System.EventHandler(this.cobLanguage_SelectedIndexChanged);
            // 
            // chkEnabledAddin
            // 
            resources.ApplyResources(this.chkEnabledAddin, "chkEnabledAddin");
            this.chkEnabledAddin.BackColor = System.Drawing.Color.Transparent;
            this.chkEnabledAddin.Checked = true;
            this.chkEnabledAddin.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkEnabledAddin.Name = "chkEnabledAddin";
            this.chkEnabledAddin.UseVisualStyleBackColor = false;
            this.chkEnabledAddin.CheckedChanged += new System.EventHandler(this.chkEnabledAddin_CheckedChanged);
            // 
            // tabItem3
            // 
            this.tabItem3.AttachedControl = this.tabControlPanel3;
            this.tabItem3.Name = "tabItem3";
            resources.ApplyResources(this.tabItem3, "tabItem3");
            // 
            // tabControlPanel2
            // 
            this.tabControlPanel2.Controls.Add(this.LogLabel);
            this.tabControlPanel2.Controls.Add(this.LogButton);
            this.tabControlPanel2.Controls.Add(this.ReportEmailsLabel);
            this.tabControlPanel2.Controls.Add(this.ClearLogButton);
            this.tabControlPanel2.Controls.Add(this.ReportErrorsToEVDEVANButton);
            this.tabControlPanel2.Controls.Add(this.ResetLabel);
            this.tabControlPanel2.Controls.Add(this.ResetButton);
            resources.ApplyResources(this.tabControlPanel2, "tabControlPanel2");
            this.tabControlPanel2.Name = "tabControlPanel2";
            this.tabControlPanel2.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(253)))), ((int)(((byte)(254)))));
            this.tabControlPanel2.Style.BackColor2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(188)))), ((int)(((byte)(227)))));
            this.tabControlPanel2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel2.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(165)))), ((int)(((byte)(199)))));
            this.tabControlPanel2.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel2.Style.GradientAngle = 90;
            this.tabControlPanel2.TabItem = this.tabItem2;
            // 
            // tabItem2
            // 
            this.tabItem2.AttachedControl = this.tabControlPanel2;
            this.tabItem2.Name = "tabItem2";
            resources.ApplyResources(this.tabItem2, "tabItem2");
            this.tabItem2.Visible = false;
            // 
            // frmOptions
            // 
            this.AcceptButton = this.OKButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelFormButton;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.ApplyButton);
            this.Controls.Add(this.CancelFormButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.ContainAttachmentsCheckBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmOptions";
            this.Opacity = 0.95D;
            this.Load += new System.EventHandler(this.frmOptionsForm_Load);
            this.Shown += new System.EventHandler(this.frmOptionsForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabControlPanel1.ResumeLayout(false);
            this.tabControlPanel1.PerformLayout();
            this.tabControlPanel3.ResumeLayout(false);
            this.tabControlPanel3.PerformLayout();
            this.tabControlPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        /// <summary>
        /// Created and placed by InitializeComponent. tabItem2, which holds the log, reset and
        /// report controls, is set invisible there, so those controls are not shown to the user.
        /// </summary>
        private System.Windows.Forms.CheckBox RemoveRelatedEmailscheckBox;
        private System.Windows.Forms.CheckBox DisplayThreadCheckBox;
        private System.Windows.Forms.CheckBox ContainAttachmentsCheckBox;
        private System.Windows.Forms.Label LogLabel;
        private DevComponents.DotNetBar.ButtonX LogButton;
        private DevComponents.DotNetBar.ButtonX ClearLogButton;
        private DevComponents.DotNetBar.ButtonX ResetButton;
        private System.Windows.Forms.Label ResetLabel;
        private DevComponents.DotNetBar.ButtonX ReportErrorsToEVDEVANButton;
        private System.Windows.Forms.Label ReportEmailsLabel;
        private DevComponents.DotNetBar.TabControl tabControl1;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel1;
        private DevComponents.DotNetBar.TabItem tabItem1;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel2;
        private DevComponents.DotNetBar.TabItem tabItem2;
        private DevComponents.DotNetBar.Controls.TextBoxX txtWorkingFolder;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cobLanguage;
        private ucLine ucLine3;
        private System.Windows.Forms.CheckBox chkEnabledAddin;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel3;
        private DevComponents.DotNetBar.TabItem tabItem3;
        private ucLine ucLine2;
        private ucLine ucLine1;
        private System.Windows.Forms.CheckBox EnableQuickReplyCheckbox;
        private System.Windows.Forms.CheckBox EnableShowSentPromptCheckBox;
        private System.Windows.Forms.CheckBox chkAEMSortAsc;
        private System.Windows.Forms.CheckBox setEmailStatusCheckBox;
        private System.Windows.Forms.CheckBox enableVipPanelcheckBox;
        private System.Windows.Forms.Label labelRetentionPeriod;
        private DevComponents.DotNetBar.Controls.ComboBoxEx comboBoxPetentionPeriod;
    }
}
