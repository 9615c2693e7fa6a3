/*
 * Shows the stored subject-mask modes and lets the user edit, test or delete a mode's wildcard
 * condition, or open the email the mode belongs to. The form does not store anything itself. Save
 * and delete raise events, the handler reports back through a success flag in the args object, and
 * the list changes only when that flag is true. Each list item's Tag holds its CEMCustomMode.
 * Selecting an item or clicking Reset copies that mode into the text box's Tag, which Test reads
 * to get the email subject. The window position is restored on Load and saved on FormClosing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using GarneVo.ComLib;
using GarneVo.DataSource;
using GarneVo.Utils;
using GarneVo.Utils.Form;

namespace ElteLor.CEMModeManager
{
    public partial class CustomRelatedModeManage : Office2007Form
    {
        #region 事件定义

        /// <summary>
        /// Raised by Save with a cloned, edited mode; the handler must set IsModiSuccess to true
        /// for the list text to change.
        /// </summary>
        public delegate void EventModiCEMCustomModeRequested(object sender, EventModiCemCustomModeArgs e);
        public event EventModiCEMCustomModeRequested ModiCEMCustomModeRequested;

        /// <summary>
        /// Raised after the user confirms a delete; the row is removed only if the handler sets
        /// IsDelSuccess to true.
        /// </summary>
        public delegate void EventDelCEMCustomModeRequested(object sender, EventDelCemCustomModeArgs e);
        public event EventDelCEMCustomModeRequested DelCEMCustomModeRequested;

        /// <summary>
        /// Carries only the wildcard-wrapped condition string, with no sender and no result, so the
        /// form cannot tell whether the test succeeded.
        /// </summary>
        public delegate void EventTryCEMCustomModeRequested(string Condition);
        public event EventTryCEMCustomModeRequested TryCEMCustomModeRequested;
        #endregion

        #region 事件参数列表

        /// <summary>
        /// Used both ways: the form fills in the mode and a false flag, and the handler writes the
        /// outcome back into the same instance.
        /// </summary>
        public class EventModiCemCustomModeArgs
        {
            public CEMCustomMode cemCustomMode;
            public bool IsModiSuccess;
        }

        public class EventTryCemCustomModeArgs
        {
            public CEMCustomMode cemCustomMode;
        }

        public class EventDelCemCustomModeArgs
        {
            /// <summary>
            /// Filled from the selected mode's CustomModelID.
            /// </summary>
            public int ModeID;
            public bool IsDelSuccess;
        }

        #endregion

        #region 私有变量定义

        private CEMCustomModeCollection _cemCustomModes;
        private RdoMailManager _rdoMailManager;
        /// <summary>
        /// The mode passed in as current; the constructor gives the matching row image 0 from
        /// imageList1.
        /// </summary>
        private CEMCustomMode _majorCEMCustomMode;

        #endregion

        #region 公共变量定义

        public CEMCustomModeCollection CEMCustomModes
        {
            get
            {
                return this._cemCustomModes;
            }
            set
            {
                this._cemCustomModes = value;
            }
        }

        public CEMCustomMode MajorCEMCustomMode
        {
            get
            {
                return this._majorCEMCustomMode;
            }
            set
            {
                this._majorCEMCustomMode = value;
            }
        }
        #endregion

        /// <summary>
        /// Column widths are split 40/60 of the list width. With the designer width of 369, that
        /// gives (int)147.6 = 147 and (int)221.4 = 221.
        /// </summary>
        public CustomRelatedModeManage(RdoMailManager rdoMailManager, CEMCustomMode currentCustomMode, CEMCustomModeCollection cemCustomModes)
        {
            InitializeComponent();

            this.listViewExCustomMode.Columns[0].Width = (int)(this.listViewExCustomMode.Width * 0.4);
            this.listViewExCustomMode.Columns[1].Width = (int)(this.listViewExCustomMode.Width * 0.6);

            this._rdoMailManager = rdoMailManager;
            this._cemCustomModes = cemCustomModes;
            this._majorCEMCustomMode = currentCustomMode;

            this.listViewExCustomMode.Items.Clear();
            if (this._cemCustomModes != null && this._cemCustomModes.Count > 0)
            {
                string conditionStr = string.Empty;
                foreach (CEMCustomMode mode in this._cemCustomModes)
                {
                    // Shows the condition after ProjectUtils processing. Save and Test add a '*'
                    // at each end of the edited text before using it.
                    conditionStr = ProjectUtils.RemoveWildcardCharactorInCustomizeSubjectConditionStartEnd(mode.Condition);
                    ListViewItem listViewItem = this.listViewExCustomMode.Items.Add(conditionStr);
                    listViewItem.SubItems.Add(mode.EmailSubject);
                    // Equals decides which row is the current mode; that row gets the image and is
                    // selected first.
                    if (mode.Equals(this._majorCEMCustomMode))
                    {
                        listViewItem.ImageIndex = 0;
                        listViewItem.EnsureVisible();
                        listViewItem.Focused = true;
                        listViewItem.Selected = true;
                    }
                    else
                    {
                        listViewItem.Focused = false;
                    }
                    listViewItem.Tag = mode;
                }
                // The last row is then selected as well. Because the designer sets MultiSelect to
                // false, this replaces the earlier selection, so the current mode keeps only its
                // image.
                if (this.listViewExCustomMode.Items != null && this.listViewExCustomMode.Items.Count > 0)
                {
                    this.listViewExCustomMode.Items[this.listViewExCustomMode.Items.Count - 1].Selected = true;
                    this.listViewExCustomMode.Items[this.listViewExCustomMode.Items.Count - 1].EnsureVisible();
                }
            }

            this.listViewExCustomMode.Focus();
            this.listViewExCustomMode.Select();
            // Buttons are enabled to match whatever selection the constructor left.
            this.SetButtonEnable();
        }

        /// <summary>
        /// Copies the selected row's text and mode into the edit box. When the selection is
        /// cleared, the box keeps its old contents, but Save and Delete are disabled.
        /// </summary>
        private void listViewExCustomMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.listViewExCustomMode.SelectedItems != null && this.listViewExCustomMode.SelectedItems.Count > 0)
            {
                this.txtConditionString.Text = this.listViewExCustomMode.SelectedItems[0].Text;
                this.txtConditionString.Tag = this.listViewExCustomMode.SelectedItems[0].Tag;
            }

            this.SetButtonEnable();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Wraps the trimmed input in '*', e.g. "Status Report" becomes "*Status Report*", and
            // empty input becomes "**".
            string newCondition = "*" + this.txtConditionString.Text.Trim() + "*";

            if (this.ModiCEMCustomModeRequested != null)
            {
                if (this.listViewExCustomMode.SelectedItems != null && this.listViewExCustomMode.SelectedItems.Count > 0)
                {
                    //不允许修改为同样的Condition值

                    if (this.listViewExCustomMode.SelectedItems[0].Text.Equals(newCondition))
                        return;


                    // Edits go on a clone, so the mode in the row's Tag is not changed before the
                    // handler decides.
                    CEMCustomMode cemCustom = (CEMCustomMode)((CEMCustomMode)this.listViewExCustomMode.SelectedItems[0].Tag).Clone();
                    // The subject from the second column is the one the new condition must still
                    // match.
                    string emailSubjectStr = this.listViewExCustomMode.SelectedItems[0].SubItems[1].Text;

                    //本地判断，如果修改为*Text*的不允许修改
                    if (string.Equals(newCondition, "**"))
                    {
                        // Rejects an empty condition ("**").
                        MessageBoxEx.Show(ResourceUtils.GetMessage("message016"), ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        this.txtConditionString.Focus();
                        return;
                    }

                    //如果该模式条件不含通配符
                    if (!newCondition.Contains("*"))
                    {
                        MessageBoxEx.Show(ResourceUtils.GetMessage("message024"), ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        this.txtConditionString.Focus();
                        return;
                    }

                    //如果输入的条件不匹配邮件的主题
                    if (!ProjectUtils.IsMatchCustomModeCondition(emailSubjectStr, newCondition))
                    {
                        // The condition does not match its own email subject; the text is selected
                        // so the user can retype it.
                        MessageBoxEx.Show(ResourceUtils.GetMessage("message019"), ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        this.txtConditionString.Focus();
                        this.txtConditionString.SelectAll();
                        return;
                    }

                    //保存用
                    EventModiCemCustomModeArgs _args = new EventModiCemCustomModeArgs();

                    // The SQL and regex forms are derived from the same wildcard string, so all
                    // three stay in step.
                    cemCustom.Condition = newCondition;
                    cemCustom.ConditionSql = ProjectUtils.TransformConditionToSqlCondition(newCondition);
                    cemCustom.ConditionRegex = ProjectUtils.TransformConditionToRegexCondition(newCondition);
                    _args.cemCustomMode = cemCustom;
                    _args.IsModiSuccess = false;

                    // The handler runs synchronously, so IsModiSuccess can be read right after the
                    // call returns.
                    this.ModiCEMCustomModeRequested.Invoke(this, _args);

                    if (_args.IsModiSuccess)
                    {
                        // Shows the trimmed input without the added '*' characters.
                        this.listViewExCustomMode.SelectedItems[0].Text = this.txtConditionString.Text.Trim();
                    }

                }
            }
        }

        /// <summary>
        /// Relies on a selected row. The context menu's Opening handler cancels the menu when there
        /// is none, and any failure is reported through Errors.Show.
        /// </summary>
        private void openOwnerEmailToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                CEMCustomMode cemCustomMode = (CEMCustomMode)this.listViewExCustomMode.SelectedItems[0].Tag;
                this._rdoMailManager.OpenRdoMail(cemCustomMode.EntryID, cemCustomMode.StoreID);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            this.removeCemCustomMode();
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.removeCemCustomMode();
        }

        /// <summary>
        /// Shared by the Delete button and the Delete menu item. Nothing happens without a
        /// subscriber or a selection, and the user must answer Yes before the event is raised.
        /// </summary>
        private void removeCemCustomMode()
        {
            if (this.DelCEMCustomModeRequested != null)
            {
                if (this.listViewExCustomMode.SelectedItems != null && this.listViewExCustomMode.SelectedItems.Count > 0)
                {
                    DialogResult dialogResult = MessageBoxEx.Show(ResourceUtils.GetMessage("message018"), ResourceUtils.GetMessage("question"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dialogResult == DialogResult.Yes)
                    {
                        //赋值给参数
                        EventDelCemCustomModeArgs _args = new EventDelCemCustomModeArgs();
                        _args.ModeID = ((CEMCustomMode)this.listViewExCustomMode.SelectedItems[0].Tag).CustomModelID;

                        _args.IsDelSuccess = false;

                        this.DelCEMCustomModeRequested.Invoke(this, _args);

                        if (_args.IsDelSuccess)
                        {
                            // On success the row is removed and the edit box is cleared, so Test
                            // no longer uses the deleted mode's subject.
                            this.listViewExCustomMode.Items.Remove(this.listViewExCustomMode.SelectedItems[0]);
                            this.txtConditionString.Text = string.Empty;
                            this.txtConditionString.Tag = null;
                        }
                    }
                }
            }
        }

        private void tryToSearchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.tryCondition();
        }

        private void btnTryCondition_Click(object sender, EventArgs e)
        {
            this.tryCondition();
        }

        /// <summary>
        /// Unlike Save, this works without a selected row. The subject comes from the text box Tag,
        /// and it is an empty string when the Tag is null.
        /// </summary>
        private void tryCondition()
        {
            string tryCondition = "*" + this.txtConditionString.Text.Trim() + "*";

            // Same empty-input check as Save: blank text becomes "**" and is refused.
            if (string.Equals(tryCondition, "**"))
            {
                MessageBoxEx.Show(ResourceUtils.GetMessage("message016"), ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.txtConditionString.Focus();
                return;
            }

            string emailSubjectStr = string.Empty;
            if (this.txtConditionString.Tag != null)
            {
                emailSubjectStr = ((CEMCustomMode)(this.txtConditionString.Tag)).EmailSubject;
            }

            // The test is raised only when the wrapped condition matches the source mode's
            // subject.
            if (!ProjectUtils.IsMatchCustomModeCondition(emailSubjectStr, tryCondition))
            {
                MessageBoxEx.Show(ResourceUtils.GetMessage("message019"), ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.txtConditionString.Focus();
                this.txtConditionString.SelectAll();
                return;
            }

            if (this.TryCEMCustomModeRequested != null)
            {
                this.TryCEMCustomModeRequested.Invoke(tryCondition);
            }
        }

        /// <summary>
        /// Stops the menu from opening when no row is selected, so its handlers can index
        /// SelectedItems[0].
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.listViewExCustomMode.Items == null || this.listViewExCustomMode.Items.Count == 0 ||
                this.listViewExCustomMode.SelectedItems == null || this.listViewExCustomMode.SelectedItems.Count == 0)
            {
                e.Cancel = true;
            }
        }

        private void listViewExCustomMode_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Redraws the list on every selection change.
            listViewExCustomMode.Refresh();
        }

        /// <summary>
        /// Discards unsaved edits by reloading the text and mode from the selected row.
        /// </summary>
        private void lklReset_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (this.listViewExCustomMode.SelectedItems != null && this.listViewExCustomMode.SelectedItems.Count > 0)
            {
                this.txtConditionString.Text = this.listViewExCustomMode.SelectedItems[0].Text;
                this.txtConditionString.Tag = this.listViewExCustomMode.SelectedItems[0].Tag;
            }
        }

        /// <summary>
        /// Save and Delete need a selected row; the Test button is left enabled either way.
        /// </summary>
        private void SetButtonEnable()
        {
            if (this.listViewExCustomMode.SelectedItems == null || this.listViewExCustomMode.SelectedItems.Count == 0)
            {
                this.btnSave.Enabled = false;
                this.btnDel.Enabled = false;
            }
            else
            {
                this.btnSave.Enabled = true;
                this.btnDel.Enabled = true;
            }
        }

        private void lblSetConditionString_Click(object sender, EventArgs e)
        {
        }

        private void CustomRelatedModeManage_Load(object sender, EventArgs e)
        {
            try
            {
                // Errors are shown rather than rethrown, so the form still opens at its default
                // position.
                ProjectUtils.LoadFormPosition(this);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        private void CustomRelatedModeManage_FormClosing(object sender, FormClosingEventArgs e)
        {

            try
            {

                // e.Cancel is never set, so the form closes even if saving the position fails.
                ProjectUtils.SaveFormPosition(this);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
            
        }
    }
}
