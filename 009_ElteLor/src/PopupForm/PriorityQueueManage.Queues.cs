/*
 * Builds the priority-queue window's queue tree and keeps its counts and toolbar state current.
 * LoadQueueData turns each queue row into a top-level node with its members as children, then
 * selects the queue held in _activeQueueID. That selection raises advTreeQueue_AfterNodeSelect,
 * which sets the retention combo from the queue's Tag and loads the mail list. Unread counts are
 * drawn by setCountText and recomputed after deletes: the power queue per member from its
 * retention days, other queues through the business layer. _activeQueueID is shared by the
 * constructor, ActiveForm, selectActiveQueue and the post-delete refresh.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using GarneVo.Business;
using GarneVo.ComLib;
using GarneVo.DataSource;
using GarneVo.Utils;
using GarneVo.Utils.Helper;
using ElteLor.ConversationController;
using ElteLor.MessageManager;

namespace ElteLor.PopupForm
{
    public delegate void DelegateQueueManageDelRelatedEmailComplated(int queueID);
    public delegate void DelegateQuestActiveForm(int queueID, string queueName);

    /// <summary>The queue whose ID is 1 ("Auto Queue") is the power queue: its members are the best-scored contacts.</summary>
    internal enum QueueType
    {
        PowerQueue = 1
    }

    /// <summary>
    /// The priority-queue window: the queue tree (a queue node: Name the queue's name, DataKey its ID, Tag its
    /// retention days; a member node: Name the address or domain, DataKey the member's ID), the mails of the
    /// selected queue or member, their preview and attachments.
    /// </summary>
    public partial class PriorityQueueManage
    {
        private bool isCancelMove;
        private bool isInitComboxRetentionPeriod;

        /// <summary>
        /// Only stores the services and builds helpers; the tree is filled later, when Load fires.
        /// </summary>
        public PriorityQueueManage(RdoMailManager rdoMailManager, CeMLibManager CeMLibManager, ConversationBusiness conversationBusiness,
            ParticipantBusiness participantBusiness, PriorityQueueBusines priorityQueueBusines, CustomQueueSatusBusines queueSatusBusines,
            CustomQueueBusines queueBusines, ScoringRulesBusiness scoringRulesBusiness, int activeQueueID)
        {
            InitializeComponent();
            _rdoMailManager = rdoMailManager;
            _CeMLibManager = CeMLibManager;
            _conversationBusines = conversationBusiness;
            _participantBusines = participantBusiness;
            _priorityQueueBusines = priorityQueueBusines;
            _queueSatusBusines = queueSatusBusines;
            _queueBusines = queueBusines;
            _scoringRulesBusiness = scoringRulesBusiness;
            _activeQueueID = activeQueueID;
            // The message manager and the conversation model are built over the same manager and
            // business objects passed in, so they work on the same store.
            _messageManager = new ConversationMessageManager(rdoMailManager, CeMLibManager, conversationBusiness);
            _conversationModel = new ConversationModel(CeMLibManager, rdoMailManager, conversationBusiness, participantBusiness);
            // imageList1 is shared with the attachment tree, so icons the icon manager adds to it
            // can be shown by attachment nodes.
            _iconListManager = new IconListManager(this.imageList1, IconReader.IconSize.Small);
            this.advTreeAttachments.ImageList = this.imageList1;
            this.Load += new EventHandler(PriorityQueueManage_Load);
            this.FormClosed += new FormClosedEventHandler(PriorityQueueManage_FormClosed);
        }

        private void PriorityQueueManage_Load(object sender, EventArgs e)
        {
            LoadQueueData();
        }

        /// <summary>The window is gone: the next request makes a new one.</summary>
        private void PriorityQueueManage_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Cancelling asks the background worker to stop; any further work is left to the
            // worker itself.
            ActiveInstanceHandle = IntPtr.Zero;
            if (bgWorker != null)
            {
                bgWorker.CancelAsync();
            }
        }

        /// <summary>Brings the window to the front with the queue of that ID selected.</summary>
        public void ActiveForm(int queueID, string queueName)
        {
            // Set before selectActiveQueue, which looks up this ID among the top-level nodes.
            _activeQueueID = queueID;
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.WindowState = FormWindowState.Normal;
            }
            selectActiveQueue();
            this.Activate();
        }

        /// <summary>Fills the queue tree from the database: the queues in their order, each with its members.</summary>
        private void LoadQueueData()
        {
            // BeginUpdate/EndUpdate in try/finally keeps the tree from redrawing for each added
            // node and ensures drawing resumes even if a row fails to convert.
            advTreeQueue.BeginUpdate();
            try
            {
                advTreeQueue.Nodes.Clear();
                DataTable queues = _queueBusines.GetQueueList();
                // With no queue table the tree stays empty and nothing is selected.
                if (queues == null) return;
                foreach (DataRow row in queues.Rows)
                {
                    int queueID = Convert.ToInt32(row["QueueId"]);
                    // A null retention period counts as 0 days, e.g. DBNull → 0, which also picks
                    // the flag_blue icon below.
                    int days = Convert.ToInt32(row["RetentPeriod"] == DBNull.Value ? 0 : row["RetentPeriod"]);
                    Node queueNode = new Node();
                    queueNode.Name = row["QueueName"].ToString();
                    queueNode.DataKey = queueID;
                    queueNode.Tag = days;
                    // The power queue node gets no icon; other queues get flag_blue with 0
                    // retention days, queue_filter otherwise.
                    if (queueID != (int)QueueType.PowerQueue)
                    {
                        queueNode.Image = days == 0 ? Properties.Resources.flag_blue : Properties.Resources.queue_filter;
                    }
                    setCountText(queueNode, queueNode.Name, Convert.ToInt32(row["UnreadCount"]));
                    if (queueID == (int)QueueType.PowerQueue)
                    {
                        // Power-queue members come from a separate query, each with member ID 0
                        // and unread 0; their real unread counts are filled in right after.
                        DataTable items = _queueBusines.GetPowerQueueItems();
                        foreach (DataRow item in items.Rows)
                        {
                            queueNode.Nodes.Add(memberNode(0, item["email"].ToString(), 0));
                        }
                        UpdatePowerQueueMemberUnReadCount(queueNode);
                    }
                    else
                    {
                        // Custom-queue members carry their own ID and unread count straight from
                        // the row.
                        DataTable members = _queueBusines.GetCustomQueueMembers(queueID);
                        foreach (DataRow member in members.Rows)
                        {
                            queueNode.Nodes.Add(memberNode(Convert.ToInt32(member["MemberId"]), member["MemberText"].ToString(), Convert.ToInt32(member["UnreadCount"])));
                        }
                    }
                    queueNode.Expanded = true;
                    advTreeQueue.Nodes.Add(queueNode);
                }
            }
            finally
            {
                advTreeQueue.EndUpdate();
            }
            // Runs after EndUpdate, so the selection event fires on a complete tree and loads the
            // mails of that queue.
            selectActiveQueue();
        }

        private Node memberNode(int memberID, string memberText, int unreadCount)
        {
            Node node = new Node();
            node.Name = memberText;
            node.DataKey = memberID;
            setCountText(node, memberText, unreadCount);
            return node;
        }

        /// <summary>"Name (unread)" in the unread style, or the plain name.</summary>
        private void setCountText(Node node, string name, int unreadCount)
        {
            // E.g. name "Sales" with 3 unread shows "Sales (3)"; 0 or fewer shows just "Sales".
            node.Text = unreadCount > 0 ? name + " (" + unreadCount + ")" : name;
            // Each node gets its own copy of the read or unread style instead of sharing the
            // form's style object.
            node.Style = (unreadCount > 0 ? this.QueueUnRead : this.QueueRead).Copy();
        }

        private void selectActiveQueue()
        {
            // Only top-level (queue) nodes are searched; if no ID matches, the selection is left
            // as it was.
            foreach (Node node in advTreeQueue.Nodes)
            {
                if (Convert.ToInt32(node.DataKey) == _activeQueueID)
                {
                    advTreeQueue.SelectedNode = node;
                    return;
                }
            }
        }

        private void advTreeQueue_AfterNodeSelect(object sender, AdvTreeNodeEventArgs e)
        {
            // Selection changes made while _IsMoving is set do not reload anything.
            if (_IsMoving || e.Node == null) return;
            // A queue node's own Tag holds the retention days; for a member node the parent
            // queue's Tag is used.
            initComboboxRetentionPeriod(Convert.ToInt32(e.Node.Level == 0 ? e.Node.Tag : e.Node.Parent.Tag));
            LoadQueueEmails(e.Node);
        }

        /// <summary>Moving up/down, deleting and renaming fit the selected node; the power queue is fixed.</summary>
        private void SetToolbarButtonStatus()
        {
            Node node = advTreeQueue.SelectedNode;
            bool isQueue = node != null && node.Level == 0;
            bool inPowerQueue = node != null && Convert.ToInt32((isQueue ? node : node.Parent).DataKey) == (int)QueueType.PowerQueue;
            // A queue at index 0 or 1 cannot move up, a member only at index 0; nothing in the
            // power queue moves.
            btnMoveUp.Enabled = node != null && !inPowerQueue && node.Index > (isQueue ? 1 : 0);
            // Down is allowed until the last index, counted among top-level queues for a queue
            // node and among the parent's children for a member.
            btnMoveDown.Enabled = node != null && !inPowerQueue && node.Index < (isQueue ? advTreeQueue.Nodes.Count : node.Parent.Nodes.Count) - 1;
            btnDelete.Enabled = node != null && !inPowerQueue;
            btnRenameQueue.Enabled = isQueue && !inPowerQueue;
            btnAddMember.Enabled = node != null && !inPowerQueue;
            moveUpToolStripMenuItem.Enabled = btnMoveUp.Enabled;
            moveDownToolStripMenuItem.Enabled = btnMoveDown.Enabled;
            deleteToolStripMenuItem.Enabled = btnDelete.Enabled;
            renameQueueToolStripMenuItem.Enabled = btnRenameQueue.Enabled;
            addQueueMemberToolStripMenuItem.Enabled = btnAddMember.Enabled;
        }

        /// <summary>Deletes the selected queue or member (after asking); the power queue is not deleted.</summary>
        private void DeleteQueueOrMember()
        {
            Node node = advTreeQueue.SelectedNode;
            // Checking btnDelete.Enabled makes a call with the power queue or its members selected
            // do nothing.
            if (node == null || !btnDelete.Enabled) return;
            string question = node.Level == 0 ? string.Format(ResourceUtils.GetMessage("PriorityQueueManage_DeleteQueue"), node.Name)
                : string.Format(ResourceUtils.GetMessage("PriorityQueueManage_DeleteMember"), node.Name, node.Parent.Name);
            if (MessageBoxEx.Show(question, ResourceUtils.GetMessage("question"),
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            if (node.Level == 0)
            {
                _queueBusines.DeleteQueue(Convert.ToInt32(node.DataKey));
                node.Remove();
            }
            else
            {
                // The parent is kept before Remove detaches the member, so the queue's count can
                // still be refreshed.
                Node queueNode = node.Parent;
                _queueBusines.DeleteQueueMember(Convert.ToInt32(node.DataKey));
                node.Remove();
                UpdateQueueEmailsCount(queueNode);
            }
            // The tree has changed, so the buttons are re-evaluated for the new selection and
            // indices.
            SetToolbarButtonStatus();
        }

        /// <summary>Counts the queue's mails again (stored, and raised to the queue strip) and shows its unread count.</summary>
        private void UpdateQueueEmailsCount(Node queueNode)
        {
            string counts = _queueBusines.UpdateQueueEmailsCount(Convert.ToInt32(queueNode.DataKey));
            // The result is split on '|' and its third field shown as unread; e.g. "10|4|2" shows
            // 2.
            setCountText(queueNode, queueNode.Name, Convert.ToInt32(counts.Split('|')[2]));
        }

        private void UpdateQueueMemberEmailsCount(Node queueNode)
        {
            foreach (Node member in queueNode.Nodes)
            {
                string counts = _queueBusines.UpdateQueueMemberEmailsCount(Convert.ToInt32(member.DataKey), member.Name, Convert.ToInt32(queueNode.Tag));
                // A member with an empty result keeps the text it already shows.
                if (!string.IsNullOrEmpty(counts))
                {
                    setCountText(member, member.Name, Convert.ToInt32(counts.Split('|')[2]));
                }
            }
        }

        private void UpdatePowerQueueMemberUnReadCount(Node queueNode)
        {
            foreach (Node member in queueNode.Nodes)
            {
                // Unread is counted from the member's name and the power queue's retention days in
                // its Tag.
                setCountText(member, member.Name, getPowerQueueMemberUnReadCount(Convert.ToInt32(queueNode.Tag), member.Name));
            }
        }

        /// <summary>A mail of the list is gone (deleted here, or no longer in the store).</summary>
        private void deleteRelatedEmailDelegateMethod(RelatedEmail relatedEmail)
        {
            relatedEmailGrid.DeleteRelatedEmail(string.Empty, relatedEmail);
        }

        /// <summary>After a delete: the counts of the queue shown are counted again.</summary>
        private void deleteRelatedEmailComplatedDelegateMethod()
        {
            // Every top-level node is checked against _activeQueueID; for the power queue only
            // member counts are redone, for others the queue and each member.
            foreach (Node node in advTreeQueue.Nodes)
            {
                if (Convert.ToInt32(node.DataKey) == _activeQueueID)
                {
                    if (_activeQueueID == (int)QueueType.PowerQueue)
                    {
                        UpdatePowerQueueMemberUnReadCount(node);
                    }
                    else
                    {
                        UpdateQueueEmailsCount(node);
                        UpdateQueueMemberEmailsCount(node);
                    }
                }
            }
            // The mail toolbar stays enabled only while the grid still has a current mail node.
            enabledToolBar(relatedEmailGrid.CurrentRelatedEmailNode != null);
        }
    }
}
