/*
 * Handles the queue tree's add-queue, rename and add-member commands, plus the small dialog that
 * asks for a queue name. Adding and renaming both call PriorityQueueAddRename.AskName, which
 * returns the trimmed name, or null on cancel. The tree changes only after the business call
 * succeeds. In each queue node, DataKey holds the queue ID and Tag holds the value passed on to
 * UpdateQueue and AddQueueMember.
 */
using System;
using System.Windows.Forms;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using GarneVo.Business;
using GarneVo.Utils;

namespace ElteLor.PopupForm
{
    /// <summary>The queue tree's toolbar and menu: add and rename a queue, add members to a queue.</summary>
    public partial class PriorityQueueManage
    {
        /// <summary>A new custom queue (no retention period) at the end of the tree, selected.</summary>
        private void btnAddQueue_Click(object sender, EventArgs e)
        {
            // A new queue has no ID yet, so 0 is passed as the queue to check names against, and
            // the box starts empty.
            string name = PriorityQueueAddRename.AskName(0, string.Empty, _queueBusines);
            if (name == null) return;
            int queueID = _queueBusines.AddQueue(name, 0);
            // AddQueue returning 0 counts as failure, and the tree is left unchanged.
            if (queueID == 0) return;
            Node queueNode = new Node();
            queueNode.Name = name;
            queueNode.DataKey = queueID;
            // 0 matches the 0 given to AddQueue, and later calls read it back from Tag.
            queueNode.Tag = 0;
            queueNode.Image = Properties.Resources.flag_blue;
            setCountText(queueNode, name, 0);
            advTreeQueue.Nodes.Add(queueNode);
            advTreeQueue.SelectedNode = queueNode;
        }

        private void btnRenameQueue_Click(object sender, EventArgs e)
        {
            Node queueNode = GetQueueNode();
            string name = PriorityQueueAddRename.AskName(Convert.ToInt32(queueNode.DataKey), queueNode.Name, _queueBusines);
            // Cancelling the dialog or an update that returns 0 leaves the node's name as it was.
            if (name == null || _queueBusines.UpdateQueue(Convert.ToInt32(queueNode.DataKey), name, Convert.ToInt32(queueNode.Tag), false) == 0) return;
            queueNode.Name = name;
            UpdateQueueEmailsCount(queueNode);
        }

        /// <summary>The members chosen in PriorityQueueItemAdd join the selected queue ("Save &amp; New" asks again).</summary>
        private void btnAddMember_Click(object sender, EventArgs e)
        {
            Node queueNode = GetQueueNode();
            int queueID = Convert.ToInt32(queueNode.DataKey);
            using (PriorityQueueItemAdd itemAdd = new PriorityQueueItemAdd(_CeMLibManager, _queueBusines))
            {
                itemAdd.QueueID = queueID;
                DialogResult result;
                do
                {
                    // Cleared before each showing so a "Save & New" round adds only what was
                    // picked in that round, not the earlier members again.
                    itemAdd.QueueMembers.Clear();
                    result = itemAdd.ShowDialog(this);
                    // Cancel ends the loop at once; any result other than Yes adds the chosen
                    // members and then ends it.
                    if (result == DialogResult.Cancel) break;
                    foreach (string member in itemAdd.QueueMembers)
                    {
                        string counts = string.Empty;
                        // A member containing "@" passes 0, any other passes 1. counts comes back
                        // as a '|'-separated string whose third field becomes the node's count,
                        // e.g. "4|2|7" gives 7.
                        int memberID = _queueBusines.AddQueueMember(queueID, Convert.ToInt32(queueNode.Tag), member, member.Contains("@") ? 0 : 1, ref counts);
                        // A non-positive ID means the member was not added, so no node is made.
                        if (memberID > 0)
                            queueNode.Nodes.Add(memberNode(memberID, member, Convert.ToInt32(counts.Split('|')[2])));
                    }
                } while (result == DialogResult.Yes);
            }
            // Runs even after Cancel, so the queue is expanded, recounted and reordered whether or
            // not members were added.
            queueNode.Expanded = true;
            UpdateQueueEmailsCount(queueNode);
            ReorderMembers(queueNode.Nodes);
        }
    }

    /// <summary>Asks a queue's name: not empty, and no other queue's.</summary>
    internal class PriorityQueueAddRename : Office2007Form
    {
        private readonly TextBox txtQueueName = new TextBox { Name = "txtQueueName", Dock = DockStyle.Top };
        private readonly int _queueID;
        private readonly CustomQueueBusines _queueBusines;

        private PriorityQueueAddRename(int queueID, string name, CustomQueueBusines queueBusines)
        {
            _queueID = queueID;
            _queueBusines = queueBusines;
            Text = "Queue";
            ClientSize = new System.Drawing.Size(260, 60);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            txtQueueName.Text = name;
            Button btnOK = new Button { Name = "btnOK", Text = "OK", Dock = DockStyle.Bottom };
            btnOK.Click += btnOK_Click;
            Controls.Add(btnOK);
            Controls.Add(txtQueueName);
            // Enter presses OK; closing the window gives a non-OK result, which AskName turns into
            // null.
            AcceptButton = btnOK;
        }

        /// <summary>The name given, or null when the dialog was cancelled.</summary>
        public static string AskName(int queueID, string name, CustomQueueBusines queueBusines)
        {
            // The text is read inside the using block, before the dialog is disposed.
            using (PriorityQueueAddRename dialog = new PriorityQueueAddRename(queueID, name, queueBusines))
                return dialog.ShowDialog() == DialogResult.OK ? dialog.txtQueueName.Text.Trim() : null;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string name = txtQueueName.Text.Trim();
            // The blank check comes first, so CheckQueueExisted is only asked about a non-empty
            // name; both messages are resource keys.
            string message = name.Length == 0 ? "PriorityQueueAddRename_InputName"
                : _queueBusines.CheckQueueExisted(_queueID, name) ? "PriorityQueueAddRename_NameExist" : null;
            if (message != null)
            {
                MessageBoxEx.Show(ResourceUtils.GetMessage(message), ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Returning without setting DialogResult keeps the dialog open so the name can be
                // corrected.
                return;
            }
            // Setting DialogResult closes the modal dialog, and ShowDialog returns OK.
            DialogResult = DialogResult.OK;
        }
    }
}
