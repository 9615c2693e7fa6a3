/*
 * Backs the queue-management window's mail pane and the drag-and-drop editing of its queue tree.
 * Selecting a tree node builds a QueryArgument describing the auto queue, a custom queue or one
 * member address or domain, together with its retention period and the chosen read filter. That
 * argument goes to a BackgroundWorker, which runs the matching business query off the UI thread
 * and returns the argument with its Emails filled in. The completion handler then rebuilds the
 * related-email grid, one group per queue member. Tree drops add, copy or move members through the
 * queue business object and then store the new order. Toolbar handlers act on the grid's selected
 * email rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using DevComponents.AdvTree;
using DevComponents.DotNetBar;

using GarneVo.ControlsLib.GridControls;
using GarneVo.Business;
using GarneVo.ComLib;
using GarneVo.DataSource;
using GarneVo.DataOperator;
using GarneVo.Utils;
using GarneVo.Utils.Form;

namespace ElteLor.PopupForm {
    public partial class PriorityQueueManage : Office2007Form {

        #region QueueMemberGot

        /// <summary>
        /// Returns the unread count for one member address within a retention window. When
        /// PerionDays is 7, the period passed on is GetLastDays(-7). When PerionDays is 0 or
        /// negative, period stays 0 and is passed unchanged to GetQueueMemberUnReadCount.
        /// </summary>
        private int getPowerQueueMemberUnReadCount(int PerionDays, string email) {
            long period = 0;
            if (PerionDays > 0) {
                period = GarneVo.Utils.ProjectUtils.GetLastDays(-PerionDays);
            }
            int count = _queueBusines.GetQueueMemberUnReadCount(email, period);
            return count;
        }

        #endregion

        #region AdvTree Event

        /// <summary>
        /// Turns a queue-tree node into a QueryArgument, records the queue it belongs to in
        /// _activeQueueID, and starts the background load. Toolbar state is refreshed before the
        /// null check, so it is updated even when no node is given. Exceptions are shown to the
        /// user rather than rethrown.
        /// </summary>
        private void LoadQueueEmails(Node node) {
            try {
                SetToolbarButtonStatus();
                if (node == null) { return; }
                QueryArgument queryArgument = new QueryArgument();

                // A node counts as a member when it has no child collection, or when it has no
                // children and has a parent. A top-level queue with no members therefore still
                // takes the queue branch, with an empty member list.
                if (node.Nodes == null || (node.Nodes.Count == 0 && node.Parent != null)) {
                    queryArgument.QueryType = QueryArgument.QueryTypes.QueryEmailAddress;
                    queryArgument.QueueMemberItems = new List<string>();
                    queryArgument.QueueMemberItems.Add(node.Name);

                    // The member row is looked up by the node's DataKey. The node's Name becomes
                    // the query argument, and queryQueueMemberMails later reads it back as a
                    // string and checks it for '@'.
                    CustomQueueMember member = _queueSatusBusines.GetQueueMember(Convert.ToInt32(node.DataKey));
                    queryArgument.Argument = node.Name;
                    // A member with text takes its retention days and active queue from its parent
                    // queue. Otherwise the lookup falls back to queue 1.
                    if (!string.IsNullOrEmpty(member.MemberText)) {
                        queryArgument.PeriodPeridoDays = member.ParentQueue.RetentPerionDays;
                        _activeQueueID = member.ParentQueue.QueueID;
                    }
                    else {
                        // Queue ID 1 is the queue this code treats as the auto queue. Its
                        // retention days apply to members that had no member text.
                        CustomQueue queue = _queueSatusBusines.GetQueue(1);
                        queryArgument.PeriodPeridoDays = queue.RetentPerionDays;
                        _activeQueueID = 1;
                    }
                }
                else {

                    // The auto queue is recognised here by its node name, while the drag handlers
                    // recognise it by DataKey 1. Its member list only labels the grid groups,
                    // because the power-queue query in queryQueueMemberMails does not read the
                    // member names.
                    if (node.Name.Equals("Auto Queue")) {
                        queryArgument.QueryType = QueryArgument.QueryTypes.QueryPowerQueue;
                        queryArgument.QueueMemberItems = new List<string>();
                        CustomQueue queue = _queueSatusBusines.GetQueue(1);
                        queryArgument.PeriodPeridoDays = queue.RetentPerionDays;
                        foreach (Node child in node.Nodes) {
                            queryArgument.QueueMemberItems.Add(child.Name);
                        }
                        _activeQueueID = 1;
                    } else {

                        // For a custom queue, Argument carries the queue ID as an int, and
                        // queryQueueMemberMails casts it back to int. Each child name becomes a
                        // grid group.
                        queryArgument.QueryType = QueryArgument.QueryTypes.QueryCustomQueue;
                        queryArgument.QueueMemberItems = new List<string>();
                        queryArgument.Argument = Convert.ToInt32(node.DataKey);
                        CustomQueue queue = _queueSatusBusines.GetQueue(Convert.ToInt32(node.DataKey));
                        queryArgument.PeriodPeridoDays = queue.RetentPerionDays;
                        foreach (Node child in node.Nodes) {
                            queryArgument.QueueMemberItems.Add(child.Name);
                        }
                        _activeQueueID = queue.QueueID;
                    }

                    
                }

                
                // The three filter buttons are checked in order, so the first checked one wins. If
                // none is checked, QueryEmailType keeps its default value 0, which is UnRead.
                if (btnShowUnRead.Checked) {
                    queryArgument.QueryEmailType = QueryArgument.QueryEmailTypes.UnRead;
                }
                else if (btnShowUnReplied.Checked) {
                    queryArgument.QueryEmailType = QueryArgument.QueryEmailTypes.UnReplied;
                }
                else if (btnShowAllEmails.Checked) {
                    queryArgument.QueryEmailType = QueryArgument.QueryEmailTypes.ShowAll;
                }
                
                loadQueueMemberCallback(queryArgument);
            }
            catch (System.Exception err) {
                GarneVo.Utils.Errors.Show(err);
            }
        }

        /// <summary>
        /// Starts a fresh worker for each query. The previous worker is only asked to cancel. Its
        /// queryQueueMemberMails then returns null at the next check, so its completion handler has
        /// no result to load. The preview pane, subject, send time, sender and attachment tree are
        /// blanked, and the grid is marked busy until loadQueueMemberMails clears that state.
        /// </summary>
        private void loadQueueMemberCallback(QueryArgument queryArgument) {
            if (bgWorker != null) {
                bgWorker.CancelAsync();
            }
            relatedEmailGrid.ClearRelatedEmails();
            relatedEmailGrid.SetGridWorkBusyState(true);
            advTreeAttachments.Nodes.Clear();
            if (advTreeAttachments.SelectedNodes != null) advTreeAttachments.SelectedNodes.Clear();

            webBrowserEmailPreview.Navigate("about:blank");
            labelSubject.Text = string.Empty;
            labelSendOnTime.Text = string.Empty;
            labelSenderAddress.Text = string.Empty;
            bgWorker = new BackgroundWorker();
            bgWorker.WorkerSupportsCancellation = true;
            bgWorker.DoWork += new DoWorkEventHandler(bgWorker_DoWork);
            bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorker_RunWorkerCompleted);
            bgWorker.RunWorkerAsync(queryArgument);
        }

        /// <summary>
        /// Runs on the worker thread. Whatever queryQueueMemberMails returns, including null,
        /// becomes e.Result for the completion handler.
        /// </summary>
        private void bgWorker_DoWork(object sender, DoWorkEventArgs e) {
            BackgroundWorker worker = (BackgroundWorker)sender;
            e.Result = queryQueueMemberMails(worker, e);
        }

        /// <summary>
        /// e.Cancel is never set in DoWork, so a cancelled load arrives here as not cancelled but
        /// with a null Result. The type check then skips it. Only a completed QueryArgument reaches
        /// loadQueueMemberMails.
        /// </summary>
        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            if (e.Cancelled) {
            }
            else {
                if (e.Result != null && e.Result is QueryArgument) {
                    QueryArgument queryArgument = (QueryArgument)e.Result;
                    loadQueueMemberMails(queryArgument);
                }
            }
        }

        /// <summary>
        /// Runs the query on the worker thread. It chooses one business call by QueryType and then
        /// by QueryEmailType. CancellationPending is checked before and after each step, so a
        /// superseded load returns null instead of a result. On an exception the error is shown and
        /// null is returned, which the completion handler ignores.
        /// </summary>
        private QueryArgument queryQueueMemberMails(BackgroundWorker bgWorker, DoWorkEventArgs e) {
            try {
                if (bgWorker.CancellationPending) { return null; }
                QueryArgument queryArgument = (QueryArgument)e.Argument;
                RelatedEmailCollection items = null;
                long period = 0;
                // A positive retention count becomes a cutoff through GetLastDays(-days). For
                // example, 30 days gives GetLastDays(-30). A count of 0 or below leaves period at
                // 0, and that 0 is what the business calls receive.
                if (queryArgument.PeriodPeridoDays > 0) {
                    period = GarneVo.Utils.ProjectUtils.GetLastDays(-queryArgument.PeriodPeridoDays);
                }

                switch (queryArgument.QueryType) {
                    // The power-queue calls take only the flag and the period. Unread passes 1,
                    // unreplied passes 0 to the Replied variant, and ShowAll uses the overload
                    // without a flag.
                    case QueryArgument.QueryTypes.QueryPowerQueue:
                        if (bgWorker.CancellationPending) { return null; }
                        switch (queryArgument.QueryEmailType) {
                            case QueryArgument.QueryEmailTypes.UnRead:
                                if (bgWorker.CancellationPending) { return null; }
                                items = _priorityQueueBusines.GetRelatedEmailsWithPowerQueue( 1, period);
                                break;
                            case QueryArgument.QueryEmailTypes.UnReplied:
                                if (bgWorker.CancellationPending) { return null; }
                                items = _priorityQueueBusines.GetRelatedEmailsWithPowerQueueReplied(0, period);
                                break;
                            case QueryArgument.QueryEmailTypes.ShowAll:
                                if (bgWorker.CancellationPending) { return null; }
                                items = _priorityQueueBusines.GetRelatedEmailsWithPowerQueue( period);
                                break;
                        }
                        break;
                    case QueryArgument.QueryTypes.QueryCustomQueue:

                        // The cast holds because LoadQueueEmails stores the queue ID as an int for
                        // custom queues. The same 1 and 0 flag pattern applies, here after the
                        // period argument.
                        int queueID = (int)queryArgument.Argument;
                        if (bgWorker.CancellationPending) { return null; }
                        switch (queryArgument.QueryEmailType) {
                            case QueryArgument.QueryEmailTypes.UnRead:
                                if (bgWorker.CancellationPending) { return null; }
                                items = _priorityQueueBusines.GetRelatedEmailsWithQueueID(queueID, period, 1);
                                break;
                            case QueryArgument.QueryEmailTypes.UnReplied:
                                if (bgWorker.CancellationPending) { return null; }
                                items = _priorityQueueBusines.GetRelatedEmailsWithQueueIDReplied(queueID, period, 0);
                                break;
                            case QueryArgument.QueryEmailTypes.ShowAll:
                                if (bgWorker.CancellationPending) { return null; }
                                items = _priorityQueueBusines.GetRelatedEmailsWithQueueID(queueID, period);
                                break;
                        }
                        break;
                    case QueryArgument.QueryTypes.QueryEmailAddress:

                        string email = (string)queryArgument.Argument;
                        if (!email.Contains("@")) {
                            if (bgWorker.CancellationPending) { return null; }
                            switch (queryArgument.QueryEmailType) {
                                case QueryArgument.QueryEmailTypes.UnRead:
                                    if (bgWorker.CancellationPending) { return null; }
                                    items = _priorityQueueBusines.GetRelatedEmailsWithDomain(email, 1, period);
                                    break;
                                case QueryArgument.QueryEmailTypes.UnReplied:
                                    if (bgWorker.CancellationPending) { return null; }
                                    items = _priorityQueueBusines.GetRelatedEmailsWithDomainReplied(email, 0, period);
                                    break;
                                case QueryArgument.QueryEmailTypes.ShowAll:
                                    if (bgWorker.CancellationPending) { return null; }
                                    items = _priorityQueueBusines.GetRelatedEmailsWithDomain(email, period);
                                    break;
                            }
                        }
                        else {
                            if (bgWorker.CancellationPending) { return null; }
                            switch (queryArgument.QueryEmailType) {
                                case QueryArgument.QueryEmailTypes.UnRead:
                                    if (bgWorker.CancellationPending) { return null; }
                                    items = _priorityQueueBusines.GetRelatedEmailsWithEmailAddress(email, 1, period);
                                    break;
                                case QueryArgument.QueryEmailTypes.UnReplied:
                                    if (bgWorker.CancellationPending) { return null; }
                                    items = _priorityQueueBusines.GetRelatedEmailsWithEmailAddressReplied(email, 0, period);
                                    break;
                                case QueryArgument.QueryEmailTypes.ShowAll:
                                    if (bgWorker.CancellationPending) { return null; }
                                    items = _priorityQueueBusines.GetRelatedEmailsWithEmailAddress(email, period);
                                    break;
                            }
                        }
                        break;
                }
                if (bgWorker.CancellationPending) { return null; }

                // The same QueryArgument object travels back to the UI thread with Emails
                // attached. Emails stays null if no inner case matched.
                queryArgument.Emails = items;
                return queryArgument;
            }
            catch (System.Exception err) {
                GarneVo.Utils.Errors.Show(err);
                return null;
            }
        }

        /// <summary>
        /// Runs on the UI thread after a load finishes. It rebuilds the grid groups from the member
        /// names: member x gets the name member_x, and x as key and text. It then loads the emails
        /// and selects the first email under the first group. The toolbar is enabled only when that
        /// first group has at least one row. The busy state is cleared again at the end, so the
        /// empty-result paths also leave the grid usable.
        /// </summary>
        private void loadQueueMemberMails(QueryArgument queryArgument) {
            try {

               relatedEmailGrid.ClearRelatedEmails();

               relatedEmailGrid.GroupCollection = new RelatedEmailAdvTreeGrid.RelatedEmailGridGroups();
                // The null test guards only the grouping. Emails is read on the next step without
                // that guard, but the completion handler passes only non-null arguments.
                if (queryArgument != null && queryArgument.QueueMemberItems.Count > 0) {
                    foreach (string memberItem in queryArgument.QueueMemberItems) {
                        RelatedEmailAdvTreeGrid.RelatedEmailGridGroup group = new RelatedEmailAdvTreeGrid.RelatedEmailGridGroup();
                        group.Name = "member_" + memberItem;
                        group.Key = memberItem;
                        group.Text = memberItem;
                        relatedEmailGrid.GroupCollection.AddGroup(group);
                    }
                }
                
                if (queryArgument.Emails != null) {
                    relatedEmailGrid.LoadRelatedEmails(queryArgument.Emails);
                    relatedEmailGrid.SetGridWorkBusyState(false);
                    relatedEmailGrid.Refresh();

                    // Only the first group is checked for rows. When it is empty, the toolbar is
                    // disabled even if later groups hold emails.
                    if (relatedEmailGrid.Nodes != null && relatedEmailGrid.Nodes.Count > 0) {
                        Node groupNode = relatedEmailGrid.Nodes[0];
                        if (groupNode.Nodes != null && groupNode.Nodes.Count > 0) {
                            relatedEmailGrid.SelectNode(groupNode.Nodes[0], true);
                            enabledToolBar(true);
                        }
                        else {
                            enabledToolBar(false);
                        }
                    }
                    else {
                        enabledToolBar(false);
                    }
                }
                else {
                    enabledToolBar(false);
                }

                relatedEmailGrid.SetGridWorkBusyState(false);
                relatedEmailGrid.Refresh();
            }
            catch (System.Exception err) {
                GarneVo.Utils.Errors.Show(err);
            }
        }


        #endregion

        #region AdvTree Event

        private void advTreeQueue_KeyDown(object sender, KeyEventArgs e) {
            // The Delete key removes the selected queue or member through DeleteQueueOrMember.
            if (e.KeyValue == (int)Keys.Delete) { //Delete Queue or Member
                DeleteQueueOrMember();
            }
        }

        /// <summary>
        /// Top-level queue nodes may only be dropped at the root. Member nodes may only be dropped
        /// under a top-level queue whose DataKey is not 1, so nothing can be added to the auto
        /// queue by dragging. The insert position recorded here is used by the copy path in
        /// advTreeQueue_BeforeNodeDrop.
        /// </summary>
        private void advTreeQueue_NodeDragFeedback(object sender, TreeDragFeedbackEventArgs e) {
            if (e.DragNode.Parent == null) {
                e.AllowDrop = (e.ParentNode == null);
            }
            else {
                e.AllowDrop = (e.ParentNode != null && e.ParentNode.Parent == null && Convert.ToInt32(e.ParentNode.DataKey) != 1);
                _insertPos = e.InsertPosition;
            }
        }

        /// <summary>
        /// Acts only when a member changes parent. AddQueueMember returns -1 for a duplicate, which
        /// cancels the drop after a message. It returns 0 to leave the tree drop unchanged. Any
        /// other value is the new member ID. A drag out of queue 1 becomes a copy: a new node is
        /// built and inserted, and the original drop is cancelled. A drag from any other queue
        /// becomes a move: the old member row is deleted and the node takes the new ID.
        /// </summary>
        private void advTreeQueue_BeforeNodeDrop(object sender, TreeDragDropEventArgs e) {
            if (e.OldParentNode != null && e.OldParentNode != e.NewParentNode) {
                try {
                    int parentQueueID = Convert.ToInt32(e.NewParentNode.DataKey);
                    int queueMemberTypeID = Convert.ToInt32(e.NewParentNode.Tag);
                    string queueMemberText = e.Node.Name;
                    string queueMemberTextResult = "";
                    int result = _queueBusines.AddQueueMember(parentQueueID, queueMemberTypeID, queueMemberText, 1, ref queueMemberTextResult);
                    if (result == -1) {
                        MessageBoxEx.Show("The same queue member already existed in this queue.",
                             "Prompt", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        e.Cancel = true;
                        return;
                    }
                    else if (result == 0) {
                        return;
                    }

                    if (Convert.ToInt32(e.OldParentNode.DataKey) == 1) {
                        //Add custom new queue member to custom queue, refresh UI;
                        Node node = new Node();
                        // The third '|' field of the returned text is read as the member's unread
                        // count. For example, a result of x|y|5 gives a count of 5, a node text of
                        // name (5) and the QueueUnRead style. A count of 0 gives the plain name
                        // and the QueueRead style.
                        int UnreadCount = Convert.ToInt32(queueMemberTextResult.Split('|')[2]);
                        if (UnreadCount > 0) { 
                            node.Text = queueMemberText + " (" + queueMemberTextResult.Split('|')[2].ToString() + ")";
                            // Each node gets a copy of the shared tree style, so later style
                            // changes on one node do not affect the others.
                            node.Style = advTreeQueue.Styles["QueueUnRead"].Copy();
                        }
                        else {
                            node.Text = queueMemberText;
                            node.Style = advTreeQueue.Styles["QueueRead"].Copy();
                        }
                        node.Name = queueMemberText;
                        node.DataKey = result;
                        // The copy goes just after the position recorded in the last drag
                        // feedback. The queue's counts and member order are then stored. The drop
                        // is cancelled, so the dragged node stays in queue 1.
                        e.NewParentNode.Nodes.Insert(_insertPos + 1, node);
                        e.NewParentNode.Expanded = true;

                        UpdateQueueEmailsCount(e.NewParentNode);
                        ReorderMembers(e.NewParentNode.Nodes);

                        e.Cancel = true;
                    }
                    else {
                        //Move queue member to new queue
                        _queueBusines.DeleteQueueMember(Convert.ToInt32(e.Node.DataKey));
                        e.Node.DataKey = result;
                    }
                }
                catch (System.Exception err) {
                    GarneVo.Utils.Errors.Show(err);
                }
            }

        }

        /// <summary>
        /// Stores the new order after a completed drop. Moving a queue renumbers every top-level
        /// queue. A member copied out of queue 1 was already handled in BeforeNodeDrop, where the
        /// drop was cancelled, so this handler returns early. A move within one queue renumbers
        /// that queue. A move between queues renumbers both queues and refreshes both counts.
        /// </summary>
        private void advTreeQueue_AfterNodeDrop(object sender, TreeDragDropEventArgs e) {
            try {
                //Reorder queues if Queues changed
                if (e.OldParentNode == null) {
                    ReorderQueues(advTreeQueue.Nodes);
                }
                else {
                    if (Convert.ToInt32(e.OldParentNode.DataKey) == 1) {
                        return;
                    }
                    //Reorder queues if MemberItems changed
                    if (e.OldParentNode == e.NewParentNode) {
                        //Reorder queues MemberItems
                        ReorderMembers(e.OldParentNode.Nodes);
                    }
                    else {
                        //Reorder queues MemberItems
                        ReorderMembers(e.OldParentNode.Nodes);
                        //Update Queue UnRead Count
                        UpdateQueueEmailsCount(e.OldParentNode);

                        //Reorder queues MemberItems
                        ReorderMembers(e.NewParentNode.Nodes);
                        //Update Queue UnRead Count
                        UpdateQueueEmailsCount(e.NewParentNode);
                    }
                }
            }
            catch (System.Exception err) {
                GarneVo.Utils.Errors.Show(err);
            }
        }

        /// <summary>
        /// Saves each queue's current tree index as its order, keyed by the DataKey that holds its
        /// ID. An error stops the loop and is shown, so queues later in the list keep their old
        /// order.
        /// </summary>
        private void ReorderQueues(NodeCollection childNodes) {
            try {
                foreach (Node node in childNodes) {
                    _queueBusines.ReorderQueue(node.Index, Convert.ToInt32(node.DataKey));
                }
            }
            catch (System.Exception err) {
                GarneVo.Utils.Errors.Show(err);
            }
        }

        /// <summary>
        /// Saves member order the same way as ReorderQueues, passing each node's index and its
        /// DataKey as the member ID.
        /// </summary>
        private void ReorderMembers(NodeCollection childNodes) {
            try {

                foreach (Node node in childNodes) {
                    _queueBusines.ReorderQueueMember(node.Index, Convert.ToInt32(node.DataKey));
                }

            }
            catch (System.Exception err) {
                GarneVo.Utils.Errors.Show(err);
            }
        }

        #endregion
       
        #region buttonItem event

        /// <summary>
        /// Passing false disables the open, reply, forward, print, delete and pop-out buttons.
        /// Passing true re-enables open, reply, forward, print and delete, but leaves pop-out
        /// conversation as it was.
        /// </summary>
        private void enabledToolBar(bool value) {
            bool dataExisted = true;
            bool dataNotExisted = false;
            if (value == dataNotExisted) {
                btnOpen.Enabled = false;
                btnReply.Enabled = false;
                btnForward.Enabled = false;
                btnPrint.Enabled = false;
                btnDeleteEmail.Enabled = false;
                btnPopoutConversation.Enabled = false;
                
            }
            else if(value == dataExisted) {
                btnOpen.Enabled = true;
                btnReply.Enabled = true;
                btnForward.Enabled = true;
                btnPrint.Enabled = true;
                btnDeleteEmail.Enabled = true;
                
            }
        }

        /// <summary>
        /// Open, reply, reply-all and print act on the current email row. They read its entry ID
        /// and store ID from the grid's column indexes.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e) {
            if (relatedEmailGrid.CurrentRelatedEmailNode != null) {
                string entryID = relatedEmailGrid.CurrentRelatedEmailNode.Cells[relatedEmailGrid.advTreeColumnEntryIDIndex].Text;
                string storeID = relatedEmailGrid.CurrentRelatedEmailNode.Cells[relatedEmailGrid.advTreeColumnStoreIDIndex].Text;
                openEmail(entryID, storeID);
            }
        }

        private void btnReply_Click(object sender, EventArgs e) {
            if (relatedEmailGrid.CurrentRelatedEmailNode != null) {
                string entryID = relatedEmailGrid.CurrentRelatedEmailNode.Cells[relatedEmailGrid.advTreeColumnEntryIDIndex].Text;
                string storeID = relatedEmailGrid.CurrentRelatedEmailNode.Cells[relatedEmailGrid.advTreeColumnStoreIDIndex].Text;
                replyEmail(entryID, storeID, false);
            }
        }

        private void btnReplyAll_Click(object sender, EventArgs e) {
            if (relatedEmailGrid.CurrentRelatedEmailNode != null) {
                string entryID = relatedEmailGrid.CurrentRelatedEmailNode.Cells[relatedEmailGrid.advTreeColumnEntryIDIndex].Text;
                string storeID = relatedEmailGrid.CurrentRelatedEmailNode.Cells[relatedEmailGrid.advTreeColumnStoreIDIndex].Text;
                replyEmail(entryID, storeID, true);
            }
        }

        /// <summary>
        /// With more than one row selected, the click toggles the button's expanded state instead
        /// of forwarding. With one row selected, that row is forwarded directly.
        /// </summary>
        private void btnForward_Click(object sender, EventArgs e) {
            if (relatedEmailGrid.CurrentRelatedEmailNode != null) {
                if (relatedEmailGrid.CurrentNodes.Count > 1) {
                    btnForward.Expanded = !btnForward.Expanded;
                }
                else {
                    string entryID = relatedEmailGrid.CurrentRelatedEmailNode.Cells[relatedEmailGrid.advTreeColumnEntryIDIndex].Text;
                    string storeID = relatedEmailGrid.CurrentRelatedEmailNode.Cells[relatedEmailGrid.advTreeColumnStoreIDIndex].Text;
                    fowardEmail(entryID, storeID);
                }
                
            }
        }

        /// <summary>
        /// Collects every selected row into a map from entry ID to store ID. Entry IDs are
        /// dictionary keys, so a repeated entry ID makes Add throw. This handler does not catch
        /// that exception.
        /// </summary>
        private void btnForwardAsAttachment_Click(object sender, EventArgs e) {
            if (relatedEmailGrid.CurrentRelatedEmailNodes != null && relatedEmailGrid.CurrentRelatedEmailNodes.Count > 0) {
                Dictionary<string, string> nodes = new Dictionary<string, string>();
                string entryID, storeID;
                foreach (Node node in relatedEmailGrid.CurrentRelatedEmailNodes) {
                    entryID = node.Cells[relatedEmailGrid.advTreeColumnEntryIDIndex].Text;
                    storeID = node.Cells[relatedEmailGrid.advTreeColumnStoreIDIndex].Text;
                    nodes.Add(entryID, storeID);
                }
                fowardEmailAsAttachment(nodes);
            }
        }

        private void btnPrint_Click(object sender, EventArgs e) {
            if (relatedEmailGrid.CurrentRelatedEmailNode != null) {
                string entryID = relatedEmailGrid.CurrentRelatedEmailNode.Cells[relatedEmailGrid.advTreeColumnEntryIDIndex].Text;
                string storeID = relatedEmailGrid.CurrentRelatedEmailNode.Cells[relatedEmailGrid.advTreeColumnStoreIDIndex].Text;
                printEmail(entryID, storeID);
            }
        }

        /// <summary>
        /// Asks for confirmation, and returns on No or when nothing is selected. It shows a
        /// progress form, with a cancel hook, while delEmail removes the selected emails. The
        /// finally block restores the cursor and closes the form, each in its own try so that one
        /// failing does not skip the other. isCancelMove is reset only after the code gets past
        /// those early returns.
        /// </summary>
        private void btnDeleteEmail_Click(object sender, EventArgs e) {
            try {
                int deletedCount = 0;
                DialogResult dr = MessageBoxEx.Show(ResourceUtils.GetMessage("message020"), ResourceUtils.GetMessage("question"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dr == DialogResult.No) { return; }

                if (relatedEmailGrid.CurrentRelatedEmailNodes == null || relatedEmailGrid.CurrentRelatedEmailNodes.Count == 0) return;

                frmPrepareDataProgressbar frmProgressbar = null;
                try {
                    Cursor.Current = Cursors.WaitCursor;


                    string message = ResourceUtils.GetMessage("Message_Progressbar_Text_Delete");
                    frmProgressbar = new frmPrepareDataProgressbar(message);
                    frmProgressbar.RequestCancel += new delegateRequestCancel(frmProgressbar_RequestCancel);
                    frmProgressbar.Show();
                    // DoEvents lets the progress form paint before the delete loop runs on the UI
                    // thread.
                    System.Windows.Forms.Application.DoEvents();

                    Dictionary<string, string> nodes = new Dictionary<string, string>();
                    string entryID, storeID;
                    foreach (Node node in relatedEmailGrid.CurrentRelatedEmailNodes) {
                        entryID = node.Cells[relatedEmailGrid.advTreeColumnEntryIDIndex].Text;
                        storeID = node.Cells[relatedEmailGrid.advTreeColumnStoreIDIndex].Text;
                        nodes.Add(entryID, storeID);
                    }
                    deletedCount = delEmail(nodes);


                }
                finally {
                    try { Cursor.Current = Cursors.Default; }
                    catch { }

                    try {
                        if (frmProgressbar != null) {
                            frmProgressbar.Close();
                            System.Windows.Forms.Application.DoEvents();
                        }

                    }
                    catch {
                    }
                }


                
            }
            catch (System.Exception err) {
                GarneVo.Utils.Errors.Show(err);
            }
            isCancelMove = false;
           
        }

        /// <summary>
        /// The starter-email, subject-line and starter-or-subject buttons pass the current row's
        /// IDs to their pop-out routines. Their errors are shown to the user rather than rethrown.
        /// </summary>
        private void btnStarterEmail_Click(object sender, EventArgs e) {
            try {
                if (relatedEmailGrid.CurrentRelatedEmailNode != null) {
                    string entryID = relatedEmailGrid.CurrentRelatedEmailNode.Cells[relatedEmailGrid.advTreeColumnEntryIDIndex].Text;
                    string storeID = relatedEmailGrid.CurrentRelatedEmailNode.Cells[relatedEmailGrid.advTreeColumnStoreIDIndex].Text;
                    popuOutStarterEmail(entryID, storeID);
                }
            }
            catch (System.Exception err) {
                GarneVo.Utils.Errors.Show(err);
            }
        }

        private void btnSubjectLine_Click(object sender, EventArgs e) {
            try {
                if (relatedEmailGrid.CurrentRelatedEmailNode != null) {
                    string entryID = relatedEmailGrid.CurrentRelatedEmailNode.Cells[relatedEmailGrid.advTreeColumnEntryIDIndex].Text;
                    string storeID = relatedEmailGrid.CurrentRelatedEmailNode.Cells[relatedEmailGrid.advTreeColumnStoreIDIndex].Text;
                    popuOutSubjectLineEmail(entryID, storeID);
                }
            }
            catch (System.Exception err) {
                GarneVo.Utils.Errors.Show(err);
            }
        }
        private void btnStarterEmailOrSubject_Click(object sender, EventArgs e) {
            try {
                if (relatedEmailGrid.CurrentRelatedEmailNode != null) {
                    string entryID = relatedEmailGrid.CurrentRelatedEmailNode.Cells[relatedEmailGrid.advTreeColumnEntryIDIndex].Text;
                    string storeID = relatedEmailGrid.CurrentRelatedEmailNode.Cells[relatedEmailGrid.advTreeColumnStoreIDIndex].Text;
                    popuOutStarterOrSubjectEmail(entryID, storeID);
                }
            }
            catch (System.Exception err) {
                GarneVo.Utils.Errors.Show(err);
            }
        }

        /// <summary>
        /// The three filter handlers act only when their button becomes checked, so the uncheck
        /// event from the previous choice is ignored. Each copies its button text onto the dropdown
        /// caption. It then replays a mouse selection of the current node, so the list reloads
        /// under the new filter.
        /// </summary>
        private void btnShowUnRead_CheckedChanged(object sender, EventArgs e) {
            if (btnShowUnRead.Checked) {
                btnShowEmailTypes.Text = btnShowUnRead.Text;
                if (advTreeQueue.SelectedNode != null) {
                    AdvTreeNodeEventArgs ea = new AdvTreeNodeEventArgs(eTreeAction.Mouse, advTreeQueue.SelectedNode);
                    advTreeQueue_AfterNodeSelect(new object(), ea);
                }
            }
        }

        private void btnShowUnReplied_CheckedChanged(object sender, EventArgs e) {
            if (btnShowUnReplied.Checked) {
                btnShowEmailTypes.Text = btnShowUnReplied.Text;
                if (advTreeQueue.SelectedNode != null) {
                    AdvTreeNodeEventArgs ea = new AdvTreeNodeEventArgs(eTreeAction.Mouse, advTreeQueue.SelectedNode);
                    advTreeQueue_AfterNodeSelect(new object(), ea);
                }
            }
        }

        private void btnShowAllEmails_CheckedChanged(object sender, EventArgs e) {
            if (btnShowAllEmails.Checked) {
                btnShowEmailTypes.Text = btnShowAllEmails.Text;
                if (advTreeQueue.SelectedNode != null) {
                    AdvTreeNodeEventArgs ea = new AdvTreeNodeEventArgs(eTreeAction.Mouse, advTreeQueue.SelectedNode);
                    advTreeQueue_AfterNodeSelect(new object(), ea);
                }
            }
        }

        /// <summary>
        /// A refresh is ignored while a load is still running. Otherwise the selected node is
        /// reloaded with the current filter.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e) {
            if (bgWorker != null) {
                if (bgWorker.IsBusy) {
                    return;
                }
            }
            if (advTreeQueue.SelectedNode != null) {
                LoadQueueEmails(advTreeQueue.SelectedNode);
            }
        }

        #endregion

        /// <summary>
        /// Carries one query from the UI thread to the worker and back. Argument holds an int queue
        /// ID for custom queues and the member text for address queries, and stays unset for the
        /// auto queue. PeriodPeridoDays holds the retention days that the worker turns into a
        /// period. QueueMemberItems names the grid groups, and Emails receives the worker's result.
        /// </summary>
        internal class QueryArgument {

            #region Properties
            public enum QueryTypes {
                QueryPowerQueue = 0,
                QueryCustomQueue = 1,
                QueryEmailAddress = 2

            }
            public QueryTypes QueryType { get; set; }

            public enum QueryEmailTypes {
                UnRead = 0,
                UnReplied = 1,
                ShowAll = 2
            }
            public QueryEmailTypes QueryEmailType { get; set; }

            public List<string> QueueMemberItems { get; set; }

            public object Argument { get; set; }

            public int PeriodPeridoDays { get; set; }

            public RelatedEmailCollection Emails { get; set; }
            #endregion

        }
    }
}
