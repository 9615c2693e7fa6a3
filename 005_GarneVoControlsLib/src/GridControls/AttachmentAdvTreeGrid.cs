/*
 * Shows a list of attachments as a four-column grid and turns clicks, menu picks and search text
 * into events for the host, which does the opening, saving and searching itself. LoadAttachments
 * rebuilds the rows from a collection and then sorts them; AttachmentLoading can change or drop a
 * row before it is added. MarkActiveAttachment restyles the rows afterwards. Each row holds its
 * Attachment in Tag, and Row and With turn a node into event arguments. The search bar and the
 * filter object both work on the inherited advTreeGridControl.
 */
using System;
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
    /// The attachments of a conversation or a participant: one row per attachment (file name, sender, received
    /// date, size in KB), the row's Tag the Attachment. Active attachments show in bold. Typing in the search bar
    /// filters by file name; the menu asks the host to open, save, forward an attachment or open its mail.
    /// </summary>
    [DefaultEvent("AttachmentRowDoubleClick")]
    [ToolboxItem(true)]
    public class AttachmentAdvTreeGrid : AdvTreeGrid
    {
        public enum GridAttachmentsTypes
        {
            ViewAll,
            ViewFromParticipant,
            ViewToParticipant
        }

        /// <summary>
        /// Puts its bar above the grid and its loading label inside the grid; its Search event
        /// drives _filter.
        /// </summary>
        private readonly GridSearchBar _searchBar;
        private readonly AttachmentAdvTreeGridFilter _filter;
        private readonly ContextMenuStrip _menu = new ContextMenuStrip();
        /// <summary>
        /// Bold style for active rows; its font is set in the constructor from the grid's font.
        /// </summary>
        private readonly ElementStyle _activeStyle = new ElementStyle { Name = "RowActive" };
        /// <summary>
        /// Used only as the source for the parameterless LoadAttachments and as the test for
        /// whether there is anything to search. LoadAttachments with an argument does not change
        /// it.
        /// </summary>
        private AttachmentCollection _realAttachments;
        private AttachmentCollection _activeAttachments;
        /// <summary>
        /// The last row selected. AfterNodeSelect ignores a null node, so this keeps the old row
        /// when the selection is cleared and the menu can still act on it.
        /// </summary>
        private Node _currentAttachmentNode;

        public AttachmentAdvTreeGrid()
        {
            _filter = new AttachmentAdvTreeGridFilter(this);
            _searchBar = new GridSearchBar(this, advTreeGridControl);
            _searchBar.Search += text =>
            {
                // With nothing in RealAttachments the keyword is ignored and AfterSearch is not
                // raised.
                if (_realAttachments == null || _realAttachments.Count == 0)
                {
                    return;
                }
                _filter.Filter(AttachmentAdvTreeGridFilter.FilterTypes.FileName, text);
                AfterSearch?.Invoke(this, EventArgs.Empty);
            };
            // The column order fixes the indexes that InitAdvTreeColumnText, SetAdvTreeColumnSize
            // and the date sort use: 0 name, 1 sender, 2 received date, 3 size.
            foreach (string name in new[] { "Name", "From", "ReceiveDate", "Size" })
            {
                advTreeGridControl.Columns.Add(new DevComponents.AdvTree.ColumnHeader(name) { Name = "advTreeColumn" + name });
            }
            advTreeGridControl.ExpandWidth = 0;
            advTreeGridControl.MultiSelect = true;
            advTreeGridControl.Styles.Add(_activeStyle);
            _activeStyle.Font = new Font(advTreeGridControl.Font, FontStyle.Bold);
            // A click on a node whose Tag is not an Attachment raises nothing.
            advTreeGridControl.NodeClick += (s, e) => { if (Row(e.Node, out Attachment a)) AttachmentRowSingleClick?.Invoke(this, With(new SingleClickAttachmentGridRowEventArgs(a), e.Node)); };
            advTreeGridControl.NodeDoubleClick += (s, e) => { if (Row(e.Node, out Attachment a)) AttachmentRowDoubleClick?.Invoke(this, With(new DoubleClickAttachmentGridRowEventArgs(a), e.Node)); };
            advTreeGridControl.AfterNodeSelect += (s, e) => { if (e.Node != null) _currentAttachmentNode = e.Node; };
            AddMenu("&Open Attachment", () => { if (Row(CurrentAttachmentNode, out Attachment a)) RequestOpenAttachment?.Invoke(this, With(new RequestOpenAttachmentEventArgs(a), CurrentAttachmentNode)); });
            AddMenu("Open &Email", () =>
            {
                if (Row(CurrentAttachmentNode, out Attachment attachment))
                {
                    RequestOpenEmail?.Invoke(this, new RequestOpenEmailEventArgs(attachment.parentRelatedEmail.EntryID, attachment.parentRelatedEmail.StoreID));
                }
            });
            // Save and forward take every selected attachment and raise nothing when no selected
            // row holds one. The tag true marks them for the Opening handler.
            AddMenu("&Save As...", () => { AttachmentCollection list = Selected(); if (list.Count > 0) RequestSaveAsAttachment?.Invoke(this, new RequestSaveAsAttachmentEventArgs(list)); }, true);
            AddMenu("&Forward", () => { AttachmentCollection list = Selected(); if (list.Count > 0) RequestForwardAttachment?.Invoke(this, new RequestForwardAttachmentEventArgs(list)); }, true);
            _menu.Items.Add(new ToolStripSeparator());
            // These four requests carry only the row's attachment; which address or organization
            // is searched is up to the host's handler.
            AddMenu("Show Attachments from this Person", () => { if (Row(CurrentAttachmentNode, out Attachment a)) RequestSearchAttachmentWithAddress?.Invoke(this, With(new RequestSearchAttachmentWithAddressEventArgs(a), CurrentAttachmentNode)); });
            AddMenu("Show Attachments from this Organization", () => { if (Row(CurrentAttachmentNode, out Attachment a)) RequestSearchAttachmentWithOrganization?.Invoke(this, With(new RequestSearchAttachmentWithOrganizationEventArgs(a), CurrentAttachmentNode)); });
            AddMenu("Show Attachments to this Person", () => { if (Row(CurrentAttachmentNode, out Attachment a)) RequestSearchToAttachmentWithAddress?.Invoke(this, With(new RequestSearchToAttachmentWithAddressEventArgs(a), CurrentAttachmentNode)); });
            AddMenu("Show Attachments to this Organization", () => { if (Row(CurrentAttachmentNode, out Attachment a)) RequestSearchToAttachmentWithOrganization?.Invoke(this, With(new RequestSearchToAttachmentWithOrganizationEventArgs(a), CurrentAttachmentNode)); });
            _menu.Opening += (s, e) =>
            {
                int count = advTreeGridControl.SelectedNodes.Count;
                // With no row selected the menu does not open at all.
                e.Cancel = count == 0;
                // Items tagged true (save, forward) take every selected row; the others one.
                foreach (ToolStripItem item in _menu.Items)
                {
                    // With two rows selected, for example, only Save As and Forward are enabled;
                    // with exactly one row, every item is.
                    item.Enabled = count == 1 || Equals(item.Tag, true);
                }
            };
            advTreeGridControl.ContextMenuStrip = _menu;
            // Must run after the columns are added, since it sets the text of columns 0 to 3 by
            // index.
            InitAdvTreeColumnText();
        }

        #region Events

        public event EventAttachmentRowSingleClick AttachmentRowSingleClick;
        public event EventAttachmentRowDoubleClick AttachmentRowDoubleClick;
        public event EventAttachmentLoading AttachmentLoading;
        public event EventRequestOpenEmail RequestOpenEmail;
        public event EventRequestOpenAttachment RequestOpenAttachment;
        public event EventRequestForwardAttachment RequestForwardAttachment;
        public event EventRequestSaveAsAttachment RequestSaveAsAttachment;
        public event EventRequestSearchAttachmentWithAddress RequestSearchAttachmentWithAddress;
        public event EventRequestSearchAttachmentWithOrganization RequestSearchAttachmentWithOrganization;
        public event EventRequestSearchToAttachmentWithAddress RequestSearchToAttachmentWithAddress;
        public event EventRequestSearchToAttachmentWithOrganization RequestSearchToAttachmentWithOrganization;
        public event EventHandler AfterSearch;

        #endregion

        #region Properties

        [Browsable(false)]
        public AttachmentCollection RealAttachments
        {
            get { return _realAttachments; }
            set { _realAttachments = value; }
        }

        [Browsable(false)]
        public AttachmentCollection ActiveAttachments
        {
            get { return _activeAttachments; }
            set { _activeAttachments = value; }
        }

        [DefaultValue(GridAttachmentsTypes.ViewAll)]
        public GridAttachmentsTypes GridAttachmentsType { get; set; }

        [Browsable(false)]
        public NodeCollection Nodes
        {
            get { return advTreeGridControl.Nodes; }
        }

        [Browsable(false)]
        public NodeCollection AttachmentNodes
        {
            get { return advTreeGridControl.Nodes; }
        }

        /// <summary>The selected row, or the one selected last when nothing is selected now.</summary>
        [Browsable(false)]
        public Node CurrentAttachmentNode
        {
            // The current selection comes first; _currentAttachmentNode is used only while nothing
            // is selected, and the setter changes only that fallback.
            get { return advTreeGridControl.SelectedNode ?? _currentAttachmentNode; }
            set { _currentAttachmentNode = value; }
        }

        [Browsable(false)]
        public NodeCollection CurrentAttachmentNodes
        {
            get { return advTreeGridControl.SelectedNodes; }
        }

        [DefaultValue(false)]
        public bool SearchToolsBarVisible
        {
            get { return _searchBar.Visible; }
            set { _searchBar.Visible = value; }
        }

        [DefaultValue(true)]
        public bool MultiSelect
        {
            get { return advTreeGridControl.MultiSelect; }
            set { advTreeGridControl.MultiSelect = value; }
        }

        #endregion

        #region Methods

        /// <summary>Shows all of RealAttachments.</summary>
        public void LoadAttachments()
        {
            LoadAttachments(_realAttachments);
        }

        /// <summary>Shows the given attachments, newest first; AttachmentLoading may keep one out.</summary>
        public void LoadAttachments(AttachmentCollection attachments)
        {
            // Clearing comes first, so a null collection leaves the grid empty rather than
            // unchanged.
            ClearAttachments();
            if (attachments == null)
            {
                return;
            }
            // BeginUpdate holds redrawing while rows are added and sorted. EndUpdate runs in
            // finally, so a throwing AttachmentLoading handler cannot leave the grid frozen.
            advTreeGridControl.BeginUpdate();
            try
            {
                foreach (Attachment attachment in attachments)
                {
                    // The node is named by the file's MD5, which is what SelectNode looks rows up
                    // by.
                    Node node = new Node { Name = attachment.FileMD5, Tag = attachment, Text = attachment.FileName };
                    RelatedEmail mail = attachment.parentRelatedEmail;
                    // The sender column falls back to the address when the mail has no display
                    // name.
                    node.Cells.Add(new Cell(string.IsNullOrEmpty(mail.SendName) ? mail.SendEmailAddress : mail.SendName));
                    node.Cells.Add(new Cell(mail.ReceivedTime.ToString("yyyy-MM-dd HH:mm")));
                    // Adding 1023 before dividing by 1024 rounds integer sizes up to whole
                    // kilobytes: 1 byte gives 1, 1024 gives 1, 1025 gives 2, and 0 stays 0.
                    node.Cells.Add(new Cell(((attachment.FileSize + 1023) / 1024).ToString()));
                    LoadingAttachmentEventArgs e = new LoadingAttachmentEventArgs(attachment) { CurrentNode = node };
                    // The handler sees the finished node before it joins the grid, so it can edit
                    // the node or set Cancel to drop it.
                    AttachmentLoading?.Invoke(this, e);
                    if (!e.Cancel)
                    {
                        advTreeGridControl.Nodes.Add(node);
                    }
                }
                // Sorts on column 2, the received date, read as dates in descending order, so the
                // newest mail's attachments come first whatever order the collection had.
                var sorter = new AdvTreeColumnSorter { SortColumn = 2, Order = SortOrder.Descending, ColumnDataType = AdvTreeColumnSorter.ColumnType.DateTime };
                advTreeGridControl.Nodes.Sort(sorter);
            }
            finally
            {
                advTreeGridControl.EndUpdate();
            }
        }

        public void ClearAttachments()
        {
            advTreeGridControl.Nodes.Clear();
            advTreeGridControl.SelectedNodes.Clear();
        }

        /// <summary>Shows the rows of the given attachments in bold, the others plain.</summary>
        public void MarkActiveAttachment(AttachmentCollection attachments)
        {
            // A null collection is stored too, and then every row below becomes plain.
            _activeAttachments = attachments;
            foreach (Node node in advTreeGridControl.Nodes)
            {
                // A row whose Tag is not an Attachment gets no style.
                node.Style = attachments != null && node.Tag is Attachment attachment && attachments.Contains(attachment) ? _activeStyle : null;
            }
        }

        /// <summary>Selects the row named like node; raises AttachmentRowSingleClick when raiseEvents.</summary>
        public void SelectNode(Node node, bool raiseEvents)
        {
            // Matching is by name (the attachment's FileMD5), so a node from another grid or an
            // earlier load finds this grid's row for the same file. With no match nothing is
            // selected and no event is raised.
            Node found = node == null ? null : advTreeGridControl.FindNodeByName(node.Name);
            if (found == null)
            {
                return;
            }
            advTreeGridControl.SelectedNode = found;
            if (raiseEvents)
            {
                if (Row(found, out Attachment a))
                {
                    AttachmentRowSingleClick?.Invoke(this, With(new SingleClickAttachmentGridRowEventArgs(a), found));
                }
            }
        }

        public void SetGridWorkBusyState(bool state)
        {
            // Shows or hides the loading label that the search bar keeps centred on the grid.
            _searchBar.Loading.Visible = state;
        }

        /// <summary>Clears the search keyword without reloading.</summary>
        public void RestFilterConditions()
        {
            _searchBar.Rest();
        }

        public int KeyboardProc(bool isShift, bool isCtrl, int nCode, int wParam, int lParam)
        {
            return _searchBar.KeyboardProc(isShift, isCtrl, nCode, wParam, lParam);
        }

        /// <summary>The mouse hook's button-up: a click elsewhere closes the grid's open menu.</summary>
        public int MouseClickProc(int nCode, int wParam, int lParam)
        {
            // Closes the menu only when it is open and the pointer is outside it; the return value
            // is always 0.
            if (_menu.Visible && !_menu.Bounds.Contains(Control.MousePosition))
            {
                _menu.Close();
            }
            return 0;
        }

        public override void SetAdvTreeColumnSize()
        {
            // 37 pixels are held back, and the rest is shared out as 40, 25, 23 and 12 per cent,
            // with each column at least 20 wide. A 537-pixel grid gives 500, so the columns get
            // 200, 125, 115 and 60.
            int width = Math.Max(0, advTreeGridControl.Width - 37);
            double[] shares = { 0.4, 0.25, 0.23, 0.12 };
            for (int i = 0; i < shares.Length; i++)
            {
                advTreeGridControl.Columns[i].Width.Absolute = Math.Max(20, (int)(width * shares[i]));
            }
        }

        public override void InitAdvTreeColumnText()
        {
            advTreeGridControl.Columns[0].Text = ResourceUtils.GetMessage("AttachmentColumnFileName");
            advTreeGridControl.Columns[1].Text = ResourceUtils.GetMessage("RelatedEmailColumnFrom");
            advTreeGridControl.Columns[2].Text = ResourceUtils.GetMessage("AttachmentColumnReceiveDate");
            advTreeGridControl.Columns[3].Text = ResourceUtils.GetMessage("AttachmentColumnSize");
        }

        #endregion

        private void AddMenu(string text, Action click, bool forSeveral = false)
        {
            // The Tag records whether the item works on several selected rows; the Opening handler
            // reads it to enable items.
            _menu.Items.Add(new ToolStripMenuItem(text, null, (s, e) => click()) { Tag = forSeveral });
        }

        private static bool Row(Node node, out Attachment attachment)
        {
            // A null node or a Tag of another type gives false and a default attachment; callers
            // act only on true.
            attachment = node?.Tag is Attachment a ? a : default(Attachment);
            return node?.Tag is Attachment;
        }

        /// <summary>
        /// Fills the row fields shared by single-attachment events. node must not be null, and a
        /// true result from Row already ensures that; RowIndex is the node's position among its
        /// siblings.
        /// </summary>
        private static T With<T>(T args, Node node) where T : AdvTreeGridSingleAttachmentEventArgs
        {
            args.CurrentNode = node;
            args.RowIndex = node.Index;
            return args;
        }

        private AttachmentCollection Selected()
        {
            // Builds a new collection in the order SelectedNodes gives and skips selected rows
            // that hold no attachment; the callers raise nothing when it comes back empty.
            var attachments = new AttachmentCollection();
            foreach (Node node in advTreeGridControl.SelectedNodes)
            {
                if (Row(node, out Attachment attachment))
                {
                    attachments.Add(attachment);
                }
            }
            return attachments;
        }
    }
}
