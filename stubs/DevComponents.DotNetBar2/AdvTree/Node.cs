// Stand-in for DevComponents.DotNetBar2: DevComponents.AdvTree.Node, Cell, ColumnHeader, their collections,
// the node events and enums. Cells[0] is the node's own cell (Node.Text); added cells come after it. A node may
// show a check box (AfterCheck) and a cell may be edited in place (BeforeCellEdit, AfterCellEditComplete).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace DevComponents.AdvTree
{
    public enum eSelectionStyle { HighlightCells, FullRowSelect, NodeMarker, None }

    public enum eNodeExpandVisibility { Auto, Visible, Hidden }

    public enum eTreeAction { Code, Mouse, Keyboard, Expand, Collapse }

    public class NodeConnector
    {
        public Color LineColor { get; set; } = SystemColors.ControlText;
    }

    public class AdvTreeNodeEventArgs : EventArgs
    {
        public AdvTreeNodeEventArgs(eTreeAction action, Node node)
        {
            Action = action;
            Node = node;
        }

        public eTreeAction Action { get; }
        public Node Node { get; }
    }

    public class AdvTreeNodeCancelEventArgs : AdvTreeNodeEventArgs
    {
        public AdvTreeNodeCancelEventArgs(eTreeAction action, Node node) : base(action, node)
        {
        }

        public bool Cancel { get; set; }
    }

    public delegate void AdvTreeNodeEventHandler(object sender, AdvTreeNodeEventArgs e);

    public delegate void AdvTreeNodeCancelEventHandler(object sender, AdvTreeNodeCancelEventArgs e);

    public class AdvTreeCellEventArgs : EventArgs
    {
        public AdvTreeCellEventArgs(eTreeAction action, Cell cell)
        {
            Action = action;
            Cell = cell;
        }

        public eTreeAction Action { get; }
        public Cell Cell { get; }
    }

    public delegate void AdvTreeCellEventHandler(object sender, AdvTreeCellEventArgs e);

    /// <summary>While a node is dragged: where it would go (ParentNode null = top level, before InsertPosition).</summary>
    public class TreeDragFeedbackEventArgs : EventArgs
    {
        public TreeDragFeedbackEventArgs(Node dragNode, Node parentNode, int insertPosition)
        {
            DragNode = dragNode;
            ParentNode = parentNode;
            InsertPosition = insertPosition;
        }

        public Node DragNode { get; }
        public Node ParentNode { get; }
        public int InsertPosition { get; }
        public bool AllowDrop { get; set; } = true;
    }

    public delegate void TreeDragFeedbackHandler(object sender, TreeDragFeedbackEventArgs e);

    public class TreeDragDropEventArgs : EventArgs
    {
        public TreeDragDropEventArgs(Node node, Node oldParentNode, Node newParentNode)
        {
            Node = node;
            OldParentNode = oldParentNode;
            NewParentNode = newParentNode;
        }

        public Node Node { get; }
        public Node OldParentNode { get; }
        public Node NewParentNode { get; }
        public bool Cancel { get; set; }
    }

    public delegate void TreeDragDropEventHandler(object sender, TreeDragDropEventArgs e);

    public class TreeNodeMouseEventArgs : EventArgs
    {
        public TreeNodeMouseEventArgs(Node node, MouseButtons button, int clicks, int delta, int x, int y)
        {
            Node = node;
            Button = button;
            Clicks = clicks;
            Delta = delta;
            X = x;
            Y = y;
        }

        public Node Node { get; }
        public MouseButtons Button { get; }
        public int Clicks { get; }
        public int Delta { get; }
        public int X { get; }
        public int Y { get; }
    }

    public delegate void TreeNodeMouseEventHandler(object sender, TreeNodeMouseEventArgs e);

    public enum eColumnImageAlignment { Default, Left, Right }

    public class CellEditEventArgs : EventArgs
    {
        public CellEditEventArgs(Cell cell, eTreeAction action, string newText)
        {
            Cell = cell;
            Action = action;
            NewText = newText;
        }

        public Cell Cell { get; }
        public eTreeAction Action { get; }
        public string NewText { get; set; }
        public bool Cancel { get; set; }
    }

    public delegate void CellEditEventHandler(object sender, CellEditEventArgs e);

    public class CellImages
    {
        private readonly Cell owner;
        private Image image;

        internal CellImages(Cell owner)
        {
            this.owner = owner;
        }

        public Image Image
        {
            get { return image; }
            set { image = value; owner.Parent?.Changed(); }
        }
    }

    public class Cell
    {
        private string text = "";
        private Control hostedControl;

        public Cell()
        {
            Images = new CellImages(this);
        }

        public Cell(string text) : this()
        {
            this.text = text ?? "";
        }

        public Node Parent { get; internal set; }
        public object Tag { get; set; }
        public string TagString { get; set; }
        public CellImages Images { get; }

        public string Text
        {
            get { return text; }
            set { text = value ?? ""; Parent?.Changed(); }
        }

        /// <summary>A control shown over the cell; the tree places it and shows it while the row is shown.</summary>
        public Control HostedControl
        {
            get { return hostedControl; }
            set { hostedControl = value; Parent?.Changed(); }
        }
    }

    public class CellCollection : Collection<Cell>
    {
        private readonly Node owner;

        internal CellCollection(Node owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, Cell item)
        {
            base.InsertItem(index, item);
            item.Parent = owner;
            owner.Changed();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            owner.Changed();
        }
    }

    public class Node
    {
        private bool visible = true;
        private bool expanded;
        private int imageIndex = -1;
        private ElementStyle style;
        private bool checkBoxVisible;
        private bool isChecked;

        public Node()
        {
            Cells = new CellCollection(this);
            Cells.Add(new Cell());
            Nodes = new NodeCollection { ParentNode = this };
        }

        public Node(string text) : this()
        {
            Text = text;
        }

        private System.Drawing.Image image;

        public string Name { get; set; }
        public object Tag { get; set; }
        public object DataKey { get; set; }
        public eNodeExpandVisibility ExpandVisibility { get; set; }
        public CellCollection Cells { get; }
        public NodeCollection Nodes { get; }
        public Node Parent { get; internal set; }
        internal NodeCollection Owner { get; set; }
        internal SuperTooltip TooltipOwner { get; set; }

        public string Text
        {
            get { return Cells[0].Text; }
            set { Cells[0].Text = value; }
        }


        public System.Drawing.Image Image
        {
            get { return image; }
            set { image = value; Changed(); }
        }

        /// <summary>0 for a top-level node, 1 for its children, ...</summary>
        public int Level
        {
            get { return Parent == null ? 0 : Parent.Level + 1; }
        }

        public bool HasChildNodes
        {
            get { return Nodes.Count > 0; }
        }

        /// <summary>Takes the node out of the tree or node that holds it.</summary>
        public void Remove()
        {
            Owner?.Remove(this);
        }

        public int ImageIndex
        {
            get { return imageIndex; }
            set { imageIndex = value; Changed(); }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; Changed(); }
        }

        public bool CheckBoxVisible
        {
            get { return checkBoxVisible; }
            set { checkBoxVisible = value; Changed(); }
        }

        /// <summary>The check box's state; a change raises the tree's AfterCheck.</summary>
        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value)
                {
                    return;
                }
                isChecked = value;
                Changed();
                TreeControl?.OnAfterCheck(this);
            }
        }

        public bool IsEditing
        {
            get { return TreeControl != null && TreeControl.IsEditing(this); }
        }

        /// <summary>Opens the in-place editor on the cell of that column.</summary>
        public void BeginEdit(int columnIndex)
        {
            TreeControl?.BeginEdit(Cells[columnIndex]);
        }

        /// <summary>
        /// Setting this only stores the state and redraws. This stub raises no BeforeExpand or
        /// AfterExpand, unlike AdvTree, which raises them when a node is expanded or collapsed.
        /// </summary>
        public bool Expanded
        {
            get { return expanded; }
            set { expanded = value; Changed(); }
        }

        public ElementStyle Style
        {
            get { return style; }
            set { style = value; Changed(); }
        }

        /// <summary>The position among its siblings, -1 when the node is in no tree collection.</summary>
        public int Index
        {
            get { return Owner == null ? -1 : Owner.IndexOf(this); }
        }

        public AdvTree TreeControl
        {
            get { return Owner?.Tree ?? Parent?.TreeControl; }
        }

        public void Expand()
        {
            Expanded = true;
        }

        public void Collapse()
        {
            Expanded = false;
        }

        /// <summary>A new node with this node's name, texts, tags, image and style, without child nodes.</summary>
        public Node Copy()
        {
            var copy = new Node { Name = Name, Tag = Tag, DataKey = DataKey, ImageIndex = ImageIndex, Style = Style,
                ExpandVisibility = ExpandVisibility, Visible = Visible };
            copy.Cells[0].Text = Cells[0].Text;
            copy.Cells[0].Tag = Cells[0].Tag;
            for (int i = 1; i < Cells.Count; i++)
            {
                copy.Cells.Add(new Cell(Cells[i].Text) { Tag = Cells[i].Tag });
            }
            return copy;
        }

        internal void Changed()
        {
            TreeControl?.NodesChanged();
        }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>Nodes of a tree or of a node. A collection made with new NodeCollection() only lists nodes.</summary>
    public class NodeCollection : IEnumerable
    {
        private readonly List<Node> list = new List<Node>();

        public NodeCollection()
        {
        }

        internal Node ParentNode { get; set; }
        internal AdvTree Tree { get; set; }
        internal Action ChangedCallback { get; set; }

        private bool Owning
        {
            get { return ParentNode != null || Tree != null; }
        }

        public int Count
        {
            get { return list.Count; }
        }

        public Node this[int index]
        {
            get { return list[index]; }
        }

        public int Add(Node node)
        {
            Insert(list.Count, node);
            return list.Count - 1;
        }

        public void AddRange(Node[] nodes)
        {
            foreach (Node node in nodes)
            {
                Add(node);
            }
        }

        public void Insert(int index, Node node)
        {
            list.Insert(index, node);
            if (Owning)
            {
                node.Owner = this;
                node.Parent = ParentNode;
            }
            Changed();
        }

        public void Remove(Node node)
        {
            int index = list.IndexOf(node);
            if (index >= 0)
            {
                RemoveAt(index);
            }
        }

        public void RemoveAt(int index)
        {
            Node node = list[index];
            list.RemoveAt(index);
            Detach(node);
            Changed();
        }

        public void Clear()
        {
            if (list.Count == 0)
            {
                return;
            }
            Node[] removed = list.ToArray();
            list.Clear();
            foreach (Node node in removed)
            {
                Detach(node);
            }
            Changed();
        }

        public bool Contains(Node node)
        {
            return list.Contains(node);
        }

        public int IndexOf(Node node)
        {
            return list.IndexOf(node);
        }

        /// <summary>Sorts by the nodes' text.</summary>
        public void Sort()
        {
            list.Sort((x, y) => string.Compare(x.Text, y.Text, StringComparison.CurrentCulture));
            Changed();
        }

        public void Sort(IComparer comparer)
        {
            list.Sort((x, y) => comparer.Compare(x, y));
            Changed();
        }

        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }

        private void Detach(Node node)
        {
            if (Owning && node.Owner == this)
            {
                node.Owner = null;
                node.Parent = null;
            }
        }

        private void Changed()
        {
            ChangedCallback?.Invoke();
            (Tree ?? ParentNode?.TreeControl)?.NodesChanged();
        }
    }

    public class ColumnWidth
    {
        private int absolute;
        private bool autoSize;

        internal Action ChangedCallback { get; set; }

        public int Absolute
        {
            get { return absolute; }
            set { absolute = value; ChangedCallback?.Invoke(); }
        }

        public bool AutoSize
        {
            get { return autoSize; }
            set { autoSize = value; ChangedCallback?.Invoke(); }
        }
    }

    public class ColumnHeader
    {
        private string text = "";
        private bool visible = true;
        private Image image;

        public ColumnHeader()
        {
            Width.ChangedCallback = () => Tree?.NodesChanged();
        }

        public ColumnHeader(string text) : this()
        {
            Text = text;
        }

        internal AdvTree Tree { get; set; }
        public string Name { get; set; }
        public string ColumnName { get; set; }
        public eColumnImageAlignment ImageAlignment { get; set; }
        public object Tag { get; set; }
        public ColumnWidth Width { get; } = new ColumnWidth();
        public bool SortingEnabled { get; set; } = true;

        /// <summary>Raised when the header is clicked.</summary>
        public event EventHandler Click;

        /// <summary>Raised when a mouse button goes down on the header.</summary>
        public event MouseEventHandler MouseDown;

        public string Text
        {
            get { return text; }
            set { text = value ?? ""; Tree?.Invalidate(); }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; Tree?.NodesChanged(); }
        }

        public Image Image
        {
            get { return image; }
            set { image = value; Tree?.Invalidate(); }
        }

        internal void OnClick(MouseEventArgs e)
        {
            MouseDown?.Invoke(this, e);
            Click?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ColumnHeaderCollection : Collection<ColumnHeader>
    {
        private readonly AdvTree owner;

        internal ColumnHeaderCollection(AdvTree owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, ColumnHeader item)
        {
            base.InsertItem(index, item);
            item.Tree = owner;
            owner.NodesChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Tree = null;
            base.RemoveItem(index);
            owner.NodesChanged();
        }
    }

    public class ElementStyleCollection : Collection<ElementStyle>
    {
        public ElementStyle this[string name]
        {
            get
            {
                foreach (ElementStyle style in this)
                {
                    if (style.Name == name)
                    {
                        return style;
                    }
                }
                return null;
            }
        }
    }
}
