/*
 * Handles the queue tree and the retention-period combobox of the queue management window. Move
 * commands take the selected node out of its sibling collection, reinsert it one place away and
 * call the matching reorder routine, depending on whether the node is a queue at the root or a
 * member under one. The combobox is filled with preset day counts and also accepts a typed
 * positive number. The chosen value goes to ModifyQueueLastDays, which stores it on the queue
 * node, saves it and refreshes counts and emails. A shared flag keeps the combobox from reacting
 * to its own programmatic changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using GarneVo.Business;
using DevComponents.AdvTree;
using log4net;
using System.Reflection;
using GarneVo.Utils;
using ElteLor.Properties;
using System.Drawing;
using DevComponents.DotNetBar.Controls;
using GarneVo.DataSource;

namespace ElteLor.PopupForm
{
    public partial class PriorityQueueManage : Office2007Form
    {
        #region Fields
        /// <summary>
        /// Logger named after the executing assembly's name, shared by every instance of the form.
        /// </summary>
        static ILog _log = LogManager.GetLogger(Assembly.GetExecutingAssembly().GetName().Name);
        #endregion

        /// <summary>
        ///向上移动
        /// </summary>
        private void DoMoveUp()
        {
            // _IsMoving stays true for the whole move and is cleared in finally, so it is reset
            // even when a step throws.
            try
            {
                _IsMoving = true; // 开启移动
                Node selectedNode = advTreeQueue.SelectedNodes[0];
                Node parentNode = selectedNode.Parent;
                // Root nodes are queues held by the tree itself, and child nodes are members held
                // by their queue.
                NodeCollection destCollection = null;
                if (parentNode == null)
                    destCollection = selectedNode.TreeControl.Nodes;
                else
                    destCollection = selectedNode.Parent.Nodes;
                // The index is read before Remove, while the node still sits at its old position;
                // reinserting at old index minus one swaps it with the sibling above.
                int upIndex = selectedNode.Index - 1;

                selectedNode.Remove();
                destCollection.Insert(upIndex, selectedNode);
                advTreeQueue.SelectedNode = selectedNode;
                SetToolbarButtonStatus();
                // Only the collection that changed is renumbered: queue order for root nodes,
                // member order within one queue otherwise.
                if (parentNode == null)
                {
                    ReorderQueues(destCollection);
                }
                else
                {
                    ReorderMembers(destCollection);
                }
            }
            finally
            {
                _IsMoving = false;
            }
        }
        /// <summary>
        /// 向下移动
        /// </summary>
        private void DoMoveDown()
        {
            try
            {
                _IsMoving = true; // 开启移动
                Node selectedNode = advTreeQueue.SelectedNodes[0];
                Node parentNode = selectedNode.Parent;
                NodeCollection destCollection = null;
                if (parentNode == null)
                    destCollection = selectedNode.TreeControl.Nodes;
                else
                    destCollection = selectedNode.Parent.Nodes;
                // The target index is taken before removal, so inserting at old index plus one,
                // into the list now one shorter, places the node after the sibling that was below
                // it.
                int upIndex = selectedNode.Index + 1;
                selectedNode.Remove();
                destCollection.Insert(upIndex, selectedNode);
                advTreeQueue.SelectedNode = selectedNode;
                SetToolbarButtonStatus();
                if (parentNode == null)
                {
                    ReorderQueues(destCollection);
                }
                else
                {
                    ReorderMembers(destCollection);
                }
            }
            finally
            {
                _IsMoving = false;
            }
        }

        private void moveUpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DoMoveUp();
        }

        private void moveDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DoMoveDown();
        }


        #region Event Handles 
        private void btnRefreshQueue_Click(object sender, EventArgs e)
        {
            LoadQueueData();
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LoadQueueData();
        }

        private void expandAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            advTreeQueue.ExpandAll();
        }

        private void collapseAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            advTreeQueue.CollapseAll();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            string url = GarneVo.Utils.RegisterUtils.GetVIPQueueHelp();
            Help.ShowHelp(null, url);
        }

        /// <summary>
        /// Skipped while the items are being filled or selected in code, so building the list
        /// doesn't save a retention period.
        /// </summary>
        private void cboRetentionPeriod_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isInitComboxRetentionPeriod == true)
            {
                return;
            }
            if (cboRetentionPeriod.SelectedItem != null)
            {
                // Items are DictionaryEntry values whose Key is the day count, for example 60 for
                // "Last 60 Days".
                DictionaryEntry item = (DictionaryEntry)cboRetentionPeriod.SelectedItem;
                int days = Convert.ToInt32(item.Key);
                _currentDays = days;
                ModifyQueueLastDays(days);
            }
        }
        #endregion

        /// <summary>
        /// 初始化Combobox
        /// </summary>
        private void initComboboxRetentionPeriod(int currentDays)
        {
            try
            {
                // Stays -1 when currentDays matches no preset, such as 45.
                int seletedIndex = -1;
                isInitComboxRetentionPeriod = true;
                ArrayList datasource = new ArrayList();
                // A key of 0 means no time limit ("All").
                datasource.Add(new DictionaryEntry(0, "All"));
                if (currentDays == 0) seletedIndex = 0;
                datasource.Add(new DictionaryEntry(30, "Last 30 Days"));
                if (currentDays == 30) seletedIndex = 1;
                datasource.Add(new DictionaryEntry(60, "Last 60 Days"));
                if (currentDays == 60) seletedIndex = 2;
                datasource.Add(new DictionaryEntry(90, "Last 90 Days"));
                if (currentDays == 90) seletedIndex = 3;
                datasource.Add(new DictionaryEntry(180, "Last 180 Days"));
                if (currentDays == 180) seletedIndex = 4;
                cboRetentionPeriod.DataSource = datasource;
                cboRetentionPeriod.DisplayMember = "Value";
                cboRetentionPeriod.ValueMember = "Key";
                if (seletedIndex != -1)
                {
                    cboRetentionPeriod.SelectedIndex = seletedIndex;
                }
                else
                {
                    // A value with no preset is shown as free text, e.g. 45 gives "Last 45 Days".
                    cboRetentionPeriod.Text = "Last " + currentDays + " Days";
                }
            }
            finally
            {
                // Always cleared and the current value recorded, even if binding throws, so later
                // user changes are still handled.
                isInitComboxRetentionPeriod = false;
                _currentDays = currentDays;
            }
        }

        /// <summary>
        /// 当发邮件的时候，改变Retention period combobox中的值
        /// </summary>
        private void chooseComboboxRetentionPeriod(int days)
        {
            try
            {
                int selectedIndex = -1;
                isInitComboxRetentionPeriod = true;

                // Keys are compared as strings; if several keys matched, the last one would win.
                for (int i = 0; i <= cboRetentionPeriod.Items.Count - 1; i++)
                {
                    if (((DictionaryEntry)(cboRetentionPeriod.Items[i])).Key.ToString().Equals(days.ToString()))
                    {
                        selectedIndex = i;
                    }
                }

                if (selectedIndex != -1)
                {
                    cboRetentionPeriod.SelectedIndex = selectedIndex;
                }
                else
                {
                    // Like the initial fill, a day count without a preset is shown as text rather
                    // than as a selected item.
                    cboRetentionPeriod.Text = "Last " + days + " Days";
                }
            }
            finally
            {
                isInitComboxRetentionPeriod = false;
            }
        }

        /// <summary>
        /// Returns the queue for the selected node: the node itself at level 0, otherwise its
        /// parent, so member nodes map to their queue.
        /// </summary>
        private Node GetQueueNode()
        {
            Node queueNode;
            Node selectedNode = advTreeQueue.SelectedNodes[0];
            if (selectedNode.Level == 0)
            {
                queueNode = selectedNode;
            }
            else
            {
                queueNode = selectedNode.Parent;
            }
            return queueNode;
        }
        /// <summary>
        /// 更新Queue统计时长
        /// </summary>
        private void ModifyQueueLastDays(int days)
        {
            Node queueNode = GetQueueNode();
            string queueName = queueNode.Name;
            // DataKey holds the queue's numeric type and id used here, and Tag holds its current
            // retention days.
            int queueType = Convert.ToInt32(queueNode.DataKey);
            int oldDays = Convert.ToInt32(queueNode.Tag);

            // Re-choosing the current value saves nothing, and the new value is stored on the node
            // before the update call.
            if (days == oldDays)
                return;
            else
                queueNode.Tag = days;
            
            int result = _queueBusines.UpdateQueue(
                Convert.ToInt32(queueNode.DataKey), queueName, days, !(days == oldDays));

            // Regular queues get an icon showing whether a filter is set (flag for 0 days, filter
            // icon otherwise) and have their email counts recounted; power queues only have their
            // members' unread counts refreshed.
            if (days != oldDays)
            {
                if (queueType != (int)QueueType.PowerQueue)
                {
                    if (days == 0)
                        queueNode.Image = Properties.Resources.flag_blue;
                    else
                        queueNode.Image = Properties.Resources.queue_filter;
                    UpdateQueueEmailsCount(queueNode);
                    UpdateQueueMemberEmailsCount(queueNode);
                }
                else
                {
                    UpdatePowerQueueMemberUnReadCount(queueNode);
                }

                // Reloads the email list of the selected node so it reflects the new period.
                if (advTreeQueue.SelectedNode != null)
                {
                    LoadQueueEmails(advTreeQueue.SelectedNode);
                }
            }
        }

        private void cboRetentionPeriod_KeyDown(object sender, KeyEventArgs e)
        {
            int custom = 30;
            if (e.KeyValue == (int)Keys.Enter)
            {
                // On Enter the raw text must parse as a whole number; text like "Last 30 Days"
                // fails and shows message034.
                if (!int.TryParse(cboRetentionPeriod.Text, out custom))
                {
                    MessageBoxEx.Show(ResourceUtils.GetMessage("message034"), ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    cboRetentionPeriod.Focus();
                    return;
                }

                if (custom <= 0)
                {
                    MessageBoxEx.Show(ResourceUtils.GetMessage("message034"), ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    cboRetentionPeriod.Focus();
                    return;
                }
                // A valid entry such as 45 is rewritten as "Last 45 Days", remembered in
                // _currentDays and saved.
                cboRetentionPeriod.Text = "Last " + custom + " Days";
                _currentDays = custom;
                ModifyQueueLastDays(custom);
            }
        }

        private void cboRetentionPeriod_Leave(object sender, EventArgs e)
        {
            int custom = 30;

            // Formatted text no longer parses, so leaving after an entry rebuilds the list from
            // _currentDays. With 45 this shows "Last 45 Days" again instead of saving.
            if (!int.TryParse(cboRetentionPeriod.Text, out custom))
            {
                initComboboxRetentionPeriod(_currentDays);
                return;
            }

            if (custom <= 0)
            {
                initComboboxRetentionPeriod(_currentDays);
                return;
            }
            // A bare number typed and then left without Enter is saved the same way as with Enter.
            cboRetentionPeriod.Text = "Last " + custom + " Days";
            _currentDays = custom;
            ModifyQueueLastDays(custom); 
        }

        private void cboRetentionPeriod_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits and backspace (character 8) reach the box, so typed text is always a
            // number or empty.
            if ((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != 8)
            {
                e.Handled = true;
            }
        }
    }
}
