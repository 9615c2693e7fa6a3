/*
 * Builds a grid of mail rows from a RelatedEmailCollection and turns clicks, selections and menu
 * choices into events that carry the EntryID and StoreID read from each row's hidden cells. The
 * full list stays in RealRelatedEmails while the search bar reloads filtered subsets of it through
 * LoadRelatedEmails. Read, unread and replied changes go through UpdateNode, which rewrites both
 * the row and the matching list entry, so a later reload still shows them. The sort state is
 * shared between header clicks and SortRows: it is _sortColumn plus the direction kept in the
 * column header's Tag. The _isQuiet flag silences AfterNodeSelect while the code sets the
 * selection itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using GarneVo.DataSource;
using GarneVo.Utils;

namespace GarneVo.ControlsLib.GridControls
{
    /// <summary>
    /// The related e-mails of a conversation, participant or queue: one row per mail (subject, sender, received
    /// date, size in KB, replied mark, then the hidden EntryID and StoreID cells), the row's Name its EntryID and
    /// its Tag the RelatedEmail; unread mails in bold. With a GroupCollection the mails sit below one node per
    /// group. A header click sorts by that column; the search bar filters by subject or sender; the menu asks the
    /// host to open, reply, forward, print, mark, delete or pop out the selected mails.
    /// </summary>
    [DefaultEvent("RelatedEmailRowDoubleClick")]
    [ToolboxItem(true)]
    public class RelatedEmailAdvTreeGrid : AdvTreeGrid
    {
        public enum GridRelatedEmailsTypes
        {
            ViewAll,
            ConversationText,
            ViewFromParticipant,
            ViewToParticipant
        }

        public enum OperationErrorTypes
        {
            LoadError,
            DeleteError
        }

        /// <summary>A group of the grid: mails whose sender address matches Key (a "*" matches any text) sit below it.</summary>
        public class RelatedEmailGridGroup
        {
            /// <summary>
            /// Name and Text become the group node's Name and Text. The node's Tag holds the group
            /// itself, which is how the code tells group rows from mail rows.
            /// </summary>
            public string Name { get; set; }
            /// <summary>
            /// Compared without regard to case against the whole address, then against its domain,
            /// and as a pattern only when it contains "*".
            /// </summary>
            public string Key { get; set; }
            public string Text { get; set; }
        }

        public class RelatedEmailGridGroups : List<RelatedEmailGridGroup>
        {
            public void AddGroup(RelatedEmailGridGroup group)
            {
                Add(group);
            }
        }

        /// <summary>
        /// Holds one entry for each visible column 0 to 4. The hidden EntryID and StoreID columns
        /// get no header sort, so _sortColumn stays within 0 to 4.
        /// </summary>
        private static readonly AdvTreeColumnSorter.ColumnType[] ColumnTypes =
        {
            AdvTreeColumnSorter.ColumnType.String, AdvTreeColumnSorter.ColumnType.String, AdvTreeColumnSorter.ColumnType.DateTime,
            AdvTreeColumnSorter.ColumnType.Int, AdvTreeColumnSorter.ColumnType.String
        };

        /// <summary>
        /// These indexes match CreateNode's cell order: the node's own text is cell 0, then From,
        /// date, size, replied, EntryID and StoreID are cells 1 to 6. Change the column list and
        /// that order together.
        /// </summary>
        public readonly int advTreeColumnEntryIDIndex = 5;
        public readonly int advTreeColumnStoreIDIndex = 6;

        private readonly GridSearchBar _searchBar;
        private readonly ContextMenuStrip _menu = new ContextMenuStrip();
        private readonly ElementStyle _unReadStyle = new ElementStyle { Name = "RowUnRead" };
        private readonly ElementStyle _groupStyle = new ElementStyle { Name = "RowGroup" };
        /// <summary>
        /// The full mail list. A filter loads a subset but never replaces this list.
        /// </summary>
        private RelatedEmailCollection _realRelatedEmails;
        /// <summary>
        /// The last selected mail row. It survives a cleared selection and is reset only by
        /// ClearRelatedEmails.
        /// </summary>
        private Node _currentRelatedEmailNode;
        /// <summary>
        /// Column 2 is ReceiveDate, which matches the Descending direction set on that header in
        /// the constructor.
        /// </summary>
        private int _sortColumn = 2;
        /// <summary>
        /// True only while the code sets SelectedNode itself, so AfterNodeSelect neither raises
        /// events nor changes the remembered row.
        /// </summary>
        private bool _isQuiet;

        public RelatedEmailAdvTreeGrid()
        {
            _searchBar = new GridSearchBar(this, advTreeGridControl);
            _searchBar.Search += Filter;
            foreach (string name in new[] { "Subject", "From", "ReceiveDate", "Size", "Replied", "EntryID", "StoreID" })
            {
                // For example, "Subject" gives a column named "advTreeColumnSubject".
                advTreeGridControl.Columns.Add(new DevComponents.AdvTree.ColumnHeader(name) { Name = "advTreeColumn" + name });
            }
            advTreeGridControl.Columns[advTreeColumnEntryIDIndex].Visible = false;
            advTreeGridControl.Columns[advTreeColumnStoreIDIndex].Visible = false;
            for (int i = 0; i < ColumnTypes.Length; i++)
            {
                // The loop variable is shared by every lambda and would end at 5 (out of range).
                // Copying it gives each header its own index.
                int column = i;
                // A header click passes true for isChangeDirection, whereas reloads go through
                // SortRows with false and keep the current direction.
                advTreeGridControl.Columns[i].Click += (s, e) => { _sortColumn = column; DoColumnSort(column, ColumnTypes[column], true); };
            }
            // Newest first until a header is clicked.
            advTreeGridControl.Columns[2].Tag = SortOrder.Descending;
            advTreeGridControl.ExpandWidth = 0;
            advTreeGridControl.MultiSelect = true;
            advTreeGridControl.Styles.Add(_unReadStyle);
            advTreeGridControl.Styles.Add(_groupStyle);
            // Both styles are bold copies of the grid's current font, and the group style is also
            // coloured.
            _unReadStyle.Font = new Font(advTreeGridControl.Font, FontStyle.Bold);
            _groupStyle.Font = new Font(advTreeGridControl.Font, FontStyle.Bold);
            _groupStyle.TextColor = Color.SteelBlue;
            // Group rows have no RelatedEmail Tag, so Ids fails and clicking or double-clicking
            // them raises nothing.
            advTreeGridControl.NodeClick += (s, e) => { if (Ids(e.Node, out string id, out string store)) RelatedEmailRowSingleClick?.Invoke(this, new SingleClickRelatedEmailGridRowEventArgs(id, store) { CurrentNode = e.Node, RowIndex = e.Node.Index }); };
            advTreeGridControl.NodeDoubleClick += (s, e) => { if (Ids(e.Node, out string id, out string store)) RelatedEmailRowDoubleClick?.Invoke(this, new DoubleClickRelatedEmailGridRowEventArgs(id, store) { CurrentNode = e.Node, RowIndex = e.Node.Index }); };
            advTreeGridControl.AfterNodeSelect += AfterNodeSelect;
            // Items built with Single act on CurrentRelatedEmailNode. Items whose last argument is
            // true act on all selected mails instead.
            AddMenu("&Open", () => Single((id, store) => RequestOpen?.Invoke(this, new RequestOpenRelatedEmailEventArgs(id, store))));
            AddMenu("&Reply", () => Single((id, store) => RequestReply?.Invoke(this, new RequestReplyRelatedEmailEventArgs(id, store))));
            AddMenu("Reply &All", () => Single((id, store) => RequestReply?.Invoke(this, new RequestReplyRelatedEmailEventArgs(id, store) { IsReplyAll = true })));
            AddMenu("&Forward", () => Single((id, store) => RequestForward?.Invoke(this, new RequestForwardRelatedEmailEventArgs(id, store))));
            // Passes an EntryID to StoreID map of every selected mail row.
            AddMenu("Forward as A&ttachment", () => RequestForwardAsAttachment?.Invoke(this, new RequestForwardEmailAsAttachmentEventArgs(SelectedMails())), true);
            AddMenu("&Print", () => Single((id, store) => RequestPrint?.Invoke(this, new RequestPrintRelatedEmailEventArgs(id, store))));
            _menu.Items.Add(new ToolStripSeparator());
            AddMenu("Mark as Rea&d", MarkSelectedRead, true);
            AddMenu("Mark as U&nread", MarkSelectedUnRead, true);
            _menu.Items.Add(new ToolStripSeparator());
            AddMenu("Pop out the Starter's E-mails", () => Single((id, store) => RequestPopuOutStarterEmail?.Invoke(this, new RequestPopuOutStarterRelatedEmailEventArgs(id, store))));
            AddMenu("Pop out the Subject's E-mails", () => Single((id, store) => RequestPopuOutSubjectLineEmail?.Invoke(this, new RequestPopuOutSubjectLineRelatedEmailEventArgs(id, store))));
            AddMenu("Pop out the Starter's or Subject's E-mails", () => Single((id, store) => RequestPopuOutStarterOrSubjectLineEmail?.Invoke(this, new RequestPopuOutStarterOrSubjectLineRelatedEmailEventArgs(id, store))));
            _menu.Items.Add(new ToolStripSeparator());
            // Only asks the host. The grid removes no row here, and the host is expected to call
            // DeleteRelatedEmail.
            AddMenu("D&elete", () => RequestDel?.Invoke(this, new RequestDelRelatedEmailEventArgs(SelectedMails()) { IsPrompt = true, FirstNode = CurrentRelatedEmailNode }), true);
            AddMenu("Delete A&ll", () => RequestDelAll?.Invoke(this, new RequestDelAllRelatedEmailEventArgs()), true);
            AddMenu("Re&fresh", () => RequestRefresh?.Invoke(this, new RequestRefreshEventArgs()), true);
            // With no mail rows selected the menu does not open, for example on a group row. With
            // 3 mails selected, only items tagged true stay enabled: Forward as Attachment, the
            // two Mark items, Delete, Delete All and Refresh.
            _menu.Opening += (s, e) =>
            {
                int count = SelectedMails().Count;
                e.Cancel = count == 0;
                // Items tagged true take every selected mail; the others one.
                foreach (ToolStripItem item in _menu.Items)
                {
                    item.Enabled = count == 1 || Equals(item.Tag, true);
                }
            };
            // Attaches _menu as the grid's context menu.
            GirdRightMenuEnable = true;
            InitAdvTreeColumnText();
        }

        #region Events

        /// <summary>
        /// Row events carry the EntryID and StoreID read from the hidden cells, along with the node
        /// and its index.
        /// </summary>
        public event EventRelatedEmailRowSingleClick RelatedEmailRowSingleClick;
        public event EventRelatedEmailRowDoubleClick RelatedEmailRowDoubleClick;
        public event EventRelatedEmailAfterSelected RelatedEmailAfterSelected;
        public event EventRelatedEmailLoading RelatedEmailLoading;
        public event EventRelatedEmailLoad RelatedEmailLoad;
        public event EventRelatedEmailInserted RelatedEmailInserted;
        public event EventRelatedEmailDelComplated RelatedEmailDelComplated;
        public event EventOnError OnError;
        public event EventGroupNodeAfterSelected GroupNodeSelected;
        public event EventRequestOpen RequestOpen;
        public event EventRequestReply RequestReply;
        public event EventRequestForward RequestForward;
        public event EventRequestForwardAsAttachment RequestForwardAsAttachment;
        public event EventRequestDel RequestDel;
        public event EventRequestDelAll RequestDelAll;
        public event EventRequestMarkRead RequestMarkRead;
        public event EventRequestMarkUnRead RequestMarkUnRead;
        public event EventRequestPrint RequestPrint;
        public event EventRequestRefresh RequestRefresh;
        public event EventRequestPopuOutStarterEmail RequestPopuOutStarterEmail;
        public event EventRequestPopuOutSubjectLineEmail RequestPopuOutSubjectLineEmail;
        public event EventRequestPopuOutStarterOrSubjectLineEmail RequestPopuOutStarterOrSubjectLineEmail;
        public event EventHandler AfterSearch;

        #endregion

        #region Properties

        [DefaultValue(GridRelatedEmailsTypes.ViewAll)]
        public GridRelatedEmailsTypes GridRelatedEmailType { get; set; }

        /// <summary>
        /// When this is set before loading, rows nest under one node per group. A mail that matches
        /// no group is not shown, though it stays in the collection.
        /// </summary>
        [Browsable(false)]
        public RelatedEmailGridGroups GroupCollection { get; set; }

        [Browsable(false)]
        public RelatedEmailCollection RealRelatedEmails
        {
            get { return _realRelatedEmails; }
            set { _realRelatedEmails = value; }
        }

        /// <summary>
        /// Set by MarkActiveRelatedEmail, and selected again after every filter reload.
        /// </summary>
        [Browsable(false)]
        public RelatedEmail ActiveRelatedEmail { get; set; }

        /// <summary>The selected mail row, or the one selected last when nothing is selected now.</summary>
        [Browsable(false)]
        public Node CurrentRelatedEmailNode
        {
            get { return advTreeGridControl.SelectedNode ?? _currentRelatedEmailNode; }
            set { _currentRelatedEmailNode = value; }
        }

        [Browsable(false)]
        public NodeCollection CurrentRelatedEmailNodes
        {
            // This is the raw selection, which can include group rows. SelectedMails and
            // SelectedMailNodes filter those out.
            get { return advTreeGridControl.SelectedNodes; }
        }

        [Browsable(false)]
        public Node CurrentNode
        {
            get { return advTreeGridControl.SelectedNode; }
        }

        [Browsable(false)]
        public NodeCollection CurrentNodes
        {
            get { return advTreeGridControl.SelectedNodes; }
        }

        [Browsable(false)]
        public NodeCollection Nodes
        {
            get { return advTreeGridControl.Nodes; }
        }

        [DefaultValue(true)]
        public bool DistinctionClick { get; set; } = true;

        /// <summary>Whether the right-click menu opens on the grid.</summary>
        [DefaultValue(true)]
        public bool GirdRightMenuEnable
        {
            get { return advTreeGridControl.ContextMenuStrip != null; }
            set { advTreeGridControl.ContextMenuStrip = value ? _menu : null; }
        }

        [DefaultValue(false)]
        public bool SearchToolsBarVisible
        {
            get { return _searchBar.Visible; }
            set { _searchBar.Visible = value; }
        }

        #endregion

        #region Methods

        /// <summary>Shows all of RealRelatedEmails.</summary>
        public void LoadRelatedEmails()
        {
            LoadRelatedEmails(_realRelatedEmails);
        }

        /// <summary>Shows the given mails (below their groups when GroupCollection is set), sorted as the grid is sorted.</summary>
        public void LoadRelatedEmails(RelatedEmailCollection relatedEmails)
        {
            // Clearing comes first, so a null collection leaves the grid empty and raises no
            // RelatedEmailLoad.
            ClearRelatedEmails();
            if (relatedEmails == null)
            {
                return;
            }
            // EndUpdate sits in finally so an exception from a Loading handler does not leave the
            // grid's drawing suspended.
            advTreeGridControl.BeginUpdate();
            try
            {
                var groups = new List<Node>();
                if (GroupCollection != null)
                {
                    foreach (RelatedEmailGridGroup group in GroupCollection)
                    {
                        // Expanded so the mails below a group show without a click.
                        Node groupNode = new Node { Name = group.Name, Text = group.Text, Tag = group, Expanded = true, Style = _groupStyle };
                        groups.Add(groupNode);
                        advTreeGridControl.Nodes.Add(groupNode);
                    }
                }
                foreach (RelatedEmail mail in relatedEmails)
                {
                    Node node = CreateNode(mail);
                    LoadingRelatedEmailEventArgs e = new LoadingRelatedEmailEventArgs(mail) { CurrentNode = node };
                    // The handler gets each row before it is added, so it can change the row's
                    // cells or style.
                    RelatedEmailLoading?.Invoke(this, e);
                    if (GroupCollection == null)
                    {
                        advTreeGridControl.Nodes.Add(node);
                    }
                    else
                    {
                        // Find returns the first matching group in GroupCollection order, so a
                        // mail that fits two groups lands only under the first. With no match the
                        // null check drops the row.
                        Node groupNode = groups.Find(g => IsInGroup(mail, (RelatedEmailGridGroup)g.Tag));
                        groupNode?.Nodes.Add(node);
                    }
                }
                // False keeps the direction already stored on the sort column.
                SortRows(false);
            }
            finally
            {
                advTreeGridControl.EndUpdate();
            }
            // Raised with the collection that was shown, which after a filter is the filtered
            // subset.
            RelatedEmailLoad?.Invoke(this, new LoadRelatedEmailsEventArgs(relatedEmails));
        }

        public void ClearRelatedEmails()
        {
            advTreeGridControl.Nodes.Clear();
            advTreeGridControl.SelectedNodes.Clear();
            // Forgets the remembered row so CurrentRelatedEmailNode cannot return a row that was
            // just removed.
            _currentRelatedEmailNode = null;
        }

        /// <summary>Selects the row of the mail shown in the conversation, without raising row events.</summary>
        public void MarkActiveRelatedEmail(RelatedEmail relatedEmail)
        {
            ActiveRelatedEmail = relatedEmail;
            // Rows are found by Name, which CreateNode sets to the EntryID. An empty EntryID or a
            // missing row clears the selection.
            Node node = string.IsNullOrEmpty(relatedEmail.EntryID) ? null : advTreeGridControl.FindNodeByName(relatedEmail.EntryID);
            // While quiet, AfterNodeSelect raises nothing and leaves the remembered row as it was.
            _isQuiet = true;
            advTreeGridControl.SelectedNode = node;
            _isQuiet = false;
        }

        public void MarkNodeRead(string nodeName, RelatedEmail relatedEmail)
        {
            // Passing null for isReplied leaves the replied mark as it was; only the read state
            // changes.
            UpdateNode(nodeName, relatedEmail, false, null);
        }

        public void MarkNodeUnRead(string nodeName, RelatedEmail relatedEmail)
        {
            UpdateNode(nodeName, relatedEmail, true, null);
        }

        public void MarkNodeReplied(string nodeName, RelatedEmail relatedEmail, bool isReplied)
        {
            UpdateNode(nodeName, relatedEmail, null, isReplied);
        }

        /// <summary>Takes the mail's row (named nodeName, or its EntryID when empty) and the mail out of the grid.</summary>
        public void DeleteRelatedEmail(string nodeName, RelatedEmail relatedEmail)
        {
            Node node = advTreeGridControl.FindNodeByName(string.IsNullOrEmpty(nodeName) ? relatedEmail.EntryID : nodeName);
            // Only mail rows are removed. A row nested under a group is removed from its parent's
            // Nodes, not the grid's.
            if (node != null && node.Tag is RelatedEmail)
            {
                (node.Parent == null ? advTreeGridControl.Nodes : node.Parent.Nodes).Remove(node);
            }
            if (_realRelatedEmails != null)
            {
                // Removes every entry with that EntryID, so a later filter or reload cannot bring
                // the mail back.
                _realRelatedEmails.RemoveAll(mail => mail.EntryID == relatedEmail.EntryID);
            }
            // Raised even when no row was found.
            RelatedEmailDelComplated?.Invoke(this, new DelComplatedRelatedEmailEventArgs());
        }

        /// <summary>Selects the row named like node; raises RelatedEmailRowSingleClick when raiseEvents.</summary>
        public void SelectNode(Node node, bool raiseEvents)
        {
            // Found by Name, so a node from an earlier load still reaches the row that now has the
            // same EntryID.
            Node found = node == null ? null : advTreeGridControl.FindNodeByName(node.Name);
            if (found == null)
            {
                return;
            }
            // With raiseEvents true, AfterNodeSelect runs normally before the single-click event
            // below, so handlers of both events fire.
            _isQuiet = !raiseEvents;
            advTreeGridControl.SelectedNode = found;
            _isQuiet = false;
            if (raiseEvents)
            {
                // A group row fails Ids, so it raises GroupNodeSelected through AfterNodeSelect
                // but no click event.
                if (Ids(found, out string id, out string store))
                {
                    RelatedEmailRowSingleClick?.Invoke(this, new SingleClickRelatedEmailGridRowEventArgs(id, store) { CurrentNode = found, RowIndex = found.Index });
                }
            }
        }

        public void SetGridWorkBusyState(bool state)
        {
            // Shows or hides the search bar's loading indicator.
            _searchBar.Loading.Visible = state;
        }

        /// <summary>Clears the search keyword without reloading.</summary>
        public void RestFilterConditions()
        {
            _searchBar.Rest();
        }

        /// <summary>Sorts the rows again by the column and direction they were sorted by last.</summary>
        public void SetAdvTreeColumnOrder()
        {
            SortRows(false);
        }

        public int KeyboardProc(bool isShift, bool isCtrl, int nCode, int wParam, int lParam)
        {
            return _searchBar.KeyboardProc(isShift, isCtrl, nCode, wParam, lParam);
        }

        /// <summary>The mouse hook's button-up: a click elsewhere closes the grid's open menu.</summary>
        public int MouseClickProc(int nCode, int wParam, int lParam)
        {
            // A button-up whose position lies outside the open menu's bounds closes it. The method
            // returns 0 in every case.
            if (_menu.Visible && !_menu.Bounds.Contains(Control.MousePosition))
            {
                _menu.Close();
            }
            return 0;
        }

        public override void SetAdvTreeColumnSize()
        {
            // Example: a grid 537 wide leaves 500, giving columns of 210, 110, 100, 40 and 40.
            // When width is 0, each column falls back to the 20 minimum.
            int width = Math.Max(0, advTreeGridControl.Width - 37);
            double[] shares = { 0.42, 0.22, 0.2, 0.08, 0.08 };
            for (int i = 0; i < shares.Length; i++)
            {
                advTreeGridControl.Columns[i].Width.Absolute = Math.Max(20, (int)(width * shares[i]));
            }
        }

        public override void InitAdvTreeColumnText()
        {
            // The keys follow the column order 0 to 4. The hidden columns keep their names as
            // text.
            string[] keys = { "RelatedEmailColumnSubject", "RelatedEmailColumnFrom", "RelatedEmailColumnReceiveDate", "RelatedEmailColumnSize", "RelatedEmailColumnReplied" };
            for (int i = 0; i < keys.Length; i++)
            {
                advTreeGridControl.Columns[i].Text = ResourceUtils.GetMessage(keys[i]);
            }
        }

        #endregion

        private Node CreateNode(RelatedEmail mail)
        {
            // Name is the EntryID so FindNodeByName can find a row by EntryID. Text fills cell 0.
            Node node = new Node { Name = mail.EntryID, Text = mail.Subject };
            // Falls back to the sender's address when there is no sender name.
            node.Cells.Add(new Cell(string.IsNullOrEmpty(mail.SendName) ? mail.SendEmailAddress : mail.SendName));
            node.Cells.Add(new Cell(mail.ReceivedTime.ToString("yyyy-MM-dd HH:mm")));
            // Rounds bytes up to whole KB: 0 gives 0, 1 and 1024 give 1, and 1025 gives 2.
            node.Cells.Add(new Cell(((mail.Size + 1023) / 1024).ToString()));
            // The replied cell is filled in by ShowState.
            node.Cells.Add(new Cell());
            node.Cells.Add(new Cell(mail.EntryID));
            node.Cells.Add(new Cell(mail.StoreID));
            ShowState(node, mail);
            return node;
        }

        private void ShowState(Node node, RelatedEmail mail)
        {
            node.Tag = mail;
            // A null style puts the row back on the grid's default look.
            node.Style = mail.IsUnRead ? _unReadStyle : null;
            node.Cells[4].Text = mail.IsReplied ? "\u2713" : "";
        }

        /// <summary>A group's Key is an address (or "*" pattern) or a domain: it takes the mails from it, and the sent mails to it.</summary>
        private static bool IsInGroup(RelatedEmail mail, RelatedEmailGridGroup group)
        {
            // A null sender address is compared as an empty string.
            if (IsKeyOf(mail.SendEmailAddress ?? "", group.Key))
            {
                return true;
            }
            // Recipients count only for mails of the AccountSend type, so a received mail joins a
            // group only through its sender.
            if (mail.relatedEmailType != RelatedEmail.EmailStoreTypes.AccountSend || mail.Recipents == null)
            {
                return false;
            }
            foreach (Recipient recipient in mail.Recipents)
            {
                if (IsKeyOf(recipient.EmailAddress ?? "", group.Key))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool IsKeyOf(string address, string key)
        {
            // The domain is the one that ProjectUtils extracts from the address. The "*" pattern
            // is tried only when the key is not empty and contains a "*".
            return string.Equals(address, key, StringComparison.OrdinalIgnoreCase)
                || string.Equals(ProjectUtils.GetEmailAddressDomain(address), key, StringComparison.OrdinalIgnoreCase)
                || (!string.IsNullOrEmpty(key) && key.Contains("*") && ProjectUtils.IsMatchCustomModeCondition(address, key));
        }

        /// <summary>Shows the mail's row (named nodeName, or its EntryID when empty) read/unread and replied as given, and keeps that state in RealRelatedEmails.</summary>
        private void UpdateNode(string nodeName, RelatedEmail relatedEmail, bool? isUnRead, bool? isReplied)
        {
            Node node = advTreeGridControl.FindNodeByName(string.IsNullOrEmpty(nodeName) ? relatedEmail.EntryID : nodeName);
            if (node == null || !(node.Tag is RelatedEmail))
            {
                return;
            }
            // The row's Tag object is changed in place, and a null argument keeps that flag's
            // current value.
            RelatedEmail mail = (RelatedEmail)node.Tag;
            mail.IsUnRead = isUnRead ?? mail.IsUnRead;
            mail.IsReplied = isReplied ?? mail.IsReplied;
            ShowState(node, mail);
            // The list entry with the same EntryID is set to the row's object, so a later reload
            // from RealRelatedEmails shows the new state.
            int index = _realRelatedEmails == null ? -1 : _realRelatedEmails.FindIndex(m => m.EntryID == mail.EntryID);
            if (index >= 0)
            {
                _realRelatedEmails[index] = mail;
            }
        }

        private void SortRows(bool isChangeDirection)
        {
            if (GroupCollection == null)
            {
                // Without groups, the base sort handles the top-level rows and may flip the
                // direction.
                DoColumnSort(_sortColumn, ColumnTypes[_sortColumn], isChangeDirection);
                return;
            }
            // With groups, the direction comes from the header's Tag, and Ascending is used when
            // no direction is stored there.
            var order = advTreeGridControl.Columns[_sortColumn].Tag as SortOrder? ?? SortOrder.Ascending;
            var sorter = new AdvTreeColumnSorter { SortColumn = _sortColumn, Order = order, ColumnDataType = ColumnTypes[_sortColumn] };
            // In grouped mode every top-level row is a group, so only the mails inside each group
            // are sorted and the groups keep GroupCollection order.
            foreach (Node group in advTreeGridControl.Nodes)
            {
                group.Nodes.Sort(sorter);
            }
        }

        private void Filter(string keyword)
        {
            // With no full list there is nothing to filter, so the grid is left as it is.
            if (_realRelatedEmails == null || _realRelatedEmails.Count == 0)
            {
                return;
            }
            if (string.IsNullOrEmpty(keyword))
            {
                // An empty keyword shows the whole list again.
                LoadRelatedEmails();
            }
            else
            {
                // Subject matches come first, then sender matches not already found, so a mail
                // matching both appears once.
                RelatedEmailCollection found = _realRelatedEmails.FuzzyMatchFindRelatedEmailsWithSubject(keyword);
                foreach (RelatedEmail mail in _realRelatedEmails.FuzzyFindRelatedEmailsWithSender(keyword))
                {
                    if (!found.Contains(mail))
                    {
                        found.Add(mail);
                    }
                }
                LoadRelatedEmails(found);
            }
            // The reload cleared the selection, so the active mail is selected again quietly.
            MarkActiveRelatedEmail(ActiveRelatedEmail);
            AfterSearch?.Invoke(this, EventArgs.Empty);
        }

        private void AfterNodeSelect(object sender, AdvTreeNodeEventArgs e)
        {
            if (e.Node == null || _isQuiet)
            {
                return;
            }
            // Group rows raise only GroupNodeSelected and do not replace the remembered mail row.
            if (e.Node.Tag is RelatedEmailGridGroup group)
            {
                GroupNodeSelected?.Invoke(this, new SelectedGroupNodeEventArgs { Group = group });
                return;
            }
            // Remembered so Single still has a row to act on after the selection empties.
            _currentRelatedEmailNode = e.Node;
            if (Ids(e.Node, out string id, out string store))
            {
                RelatedEmailAfterSelected?.Invoke(this, new AfterSelectedRelatedEmailEventArgs(id, store) { CurrentNode = e.Node, RowIndex = e.Node.Index });
            }
        }

        private bool Ids(Node node, out string entryID, out string storeID)
        {
            // The IDs are read from the hidden cells rather than from the Tag's properties.
            bool isMail = node != null && node.Tag is RelatedEmail;
            entryID = isMail ? node.Cells[advTreeColumnEntryIDIndex].Text : null;
            storeID = isMail ? node.Cells[advTreeColumnStoreIDIndex].Text : null;
            return isMail;
        }

        private void Single(Action<string, string> request)
        {
            // Acts on the selected row, or on the remembered one when nothing is selected. Group
            // rows do nothing.
            if (Ids(CurrentRelatedEmailNode, out string entryID, out string storeID))
            {
                request(entryID, storeID);
            }
        }

        /// <summary>EntryID → StoreID of every selected mail row.</summary>
        private Dictionary<string, string> SelectedMails()
        {
            // Keyed by EntryID, so rows sharing an EntryID count once; the menu's Opening check
            // relies on this count.
            var mails = new Dictionary<string, string>();
            foreach (Node node in advTreeGridControl.SelectedNodes)
            {
                if (node.Tag is RelatedEmail)
                {
                    mails[node.Cells[advTreeColumnEntryIDIndex].Text] = node.Cells[advTreeColumnStoreIDIndex].Text;
                }
            }
            return mails;
        }

        private NodeCollection SelectedMailNodes()
        {
            var nodes = new NodeCollection();
            foreach (Node node in advTreeGridControl.SelectedNodes)
            {
                if (node.Tag is RelatedEmail)
                {
                    nodes.Add(node);
                }
            }
            return nodes;
        }

        /// <summary>Asks the host to mark the selected mails read; unless it cancels, their rows show read.</summary>
        private void MarkSelectedRead()
        {
            var e = new RequestMarkReadRelatedEmailEventArgs(SelectedMailNodes());
            RequestMarkRead?.Invoke(this, e);
            if (!e.Cancel)
            {
                // The rows updated are those in e.Nodes as it stands after the handlers ran.
                foreach (Node node in e.Nodes)
                {
                    MarkNodeRead(node.Name, (RelatedEmail)node.Tag);
                }
            }
        }

        private void MarkSelectedUnRead()
        {
            var e = new RequestMarkUnReadRelatedEmailEventArgs(SelectedMailNodes());
            RequestMarkUnRead?.Invoke(this, e);
            if (!e.Cancel)
            {
                foreach (Node node in e.Nodes)
                {
                    MarkNodeUnRead(node.Name, (RelatedEmail)node.Tag);
                }
            }
        }

        private void AddMenu(string text, Action click, bool forSeveral = false)
        {
            // The boxed bool in Tag is what Opening checks. Separators have a null Tag and so
            // count as single-mail items.
            _menu.Items.Add(new ToolStripMenuItem(text, null, (s, e) => click()) { Tag = forSeveral });
        }
    }
}
