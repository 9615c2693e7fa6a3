// Stand-in for DevComponents.DotNetBar2: Bar (a strip that lays its items out from left to right; Stretch items
// share the room left), BaseItem, its item collection, TextBoxItem (a text box with custom buttons) and ButtonItem
// (a flat button; its sub-items drop down as a menu). Each item shows through a Windows Forms control on the bar.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;

namespace DevComponents.DotNetBar
{
    public enum eDotNetBarStyle { OfficeXP, Office2003, VS2005, Office2007 }

    public enum eBarType { Toolbar, MenuBar, StatusBar, DockWindow }

    public class SubItemsCollection : Collection<BaseItem>
    {
        private readonly Action changed;

        internal SubItemsCollection(Action changed)
        {
            this.changed = changed;
        }

        /// <summary>The item whose sub-items these are (null for a bar's items).</summary>
        internal BaseItem OwnerItem { get; set; }

        public void AddRange(BaseItem[] items)
        {
            foreach (BaseItem item in items)
            {
                Add(item);
            }
        }

        protected override void InsertItem(int index, BaseItem item)
        {
            base.InsertItem(index, item);
            item.ParentItem = OwnerItem;
            changed();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            changed();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            changed();
        }
    }

    public class BaseItem : Component
    {
        private string text = "";
        private bool visible = true;
        private bool enabled = true;

        public BaseItem()
        {
            SubItems = new SubItemsCollection(() => { }) { OwnerItem = this };
        }

        internal BaseItem ParentItem { get; set; }
        public AccessibleRole AccessibleRole { get; set; }
        public Cursor Cursor { get; set; }
        public bool GlobalItem { get; set; }
        public eItemAlignment ItemAlignment { get; set; }

        public string Name { get; set; }
        public object Tag { get; set; }
        /// <summary>
        /// Tooltip is only stored and nothing here shows it when the pointer rests on the item,
        /// unlike the library, where hovering over the item shows it as a tooltip.
        /// </summary>
        public string Tooltip { get; set; }
        public bool Stretch { get; set; }
        public bool BeginGroup { get; set; }
        public SubItemsCollection SubItems { get; }
        internal Bar Owner { get; set; }

        /// <summary>The control that shows the item on its bar.</summary>
        internal virtual Control HostControl
        {
            get { return null; }
        }

        public event EventHandler Click;

        public virtual string Text
        {
            get { return text; }
            set { text = value ?? ""; Owner?.PerformLayout(); }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; Owner?.PerformLayout(); }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; if (HostControl != null) HostControl.Enabled = value; }
        }

        protected virtual void OnClick(EventArgs e)
        {
            Click?.Invoke(this, e);
            Owner?.OnItemClick(this);
        }

        /// <summary>Clicks the item as the user would.</summary>
        public void RaiseClick()
        {
            OnClick(EventArgs.Empty);
        }
    }

    public class TextBoxItem : BaseItem
    {
        private readonly TextBoxX textBox = new TextBoxX();

        public TextBoxItem()
        {
            textBox.ButtonCustomClick += (s, e) => ButtonCustomClick?.Invoke(this, e);
            textBox.ButtonCustom2Click += (s, e) => ButtonCustom2Click?.Invoke(this, e);
            textBox.GotFocus += (s, e) => GotFocus?.Invoke(this, e);
            textBox.LostFocus += (s, e) => LostFocus?.Invoke(this, e);
        }

        public TextBox TextBox
        {
            get { return textBox; }
        }

        public InputButtonSettings ButtonCustom
        {
            get { return textBox.ButtonCustom; }
        }

        public InputButtonSettings ButtonCustom2
        {
            get { return textBox.ButtonCustom2; }
        }

        public int MaxLength
        {
            get { return textBox.MaxLength; }
            set { textBox.MaxLength = value; }
        }

        /// <summary>
        /// TextBoxWidth is stored but never applied: the bar sizes the text box by its preferred
        /// width. In the library, this value sets the width of the item's text box.
        /// </summary>
        public int TextBoxWidth { get; set; } = 64;
        /// <summary>
        /// WatermarkColor, WatermarkFont and WatermarkText are only stored and never reach the text
        /// box, so no watermark appears, unlike the library's TextBoxItem, which shows the
        /// watermark text while the box is empty.
        /// </summary>
        public Color WatermarkColor { get; set; } = SystemColors.GrayText;
        public Font WatermarkFont { get; set; }
        public string WatermarkText { get; set; }

        internal override Control HostControl
        {
            get { return textBox; }
        }

        public event EventHandler ButtonCustomClick;
        public event EventHandler ButtonCustom2Click;
        public event EventHandler GotFocus;
        public event EventHandler LostFocus;

        public void Focus()
        {
            textBox.Focus();
        }
    }

    public class ButtonItem : BaseItem
    {
        private readonly Button button = new Button
        {
            AutoSize = true, FlatStyle = FlatStyle.Flat, TextImageRelation = TextImageRelation.ImageBeforeText, TabStop = false
        };
        private bool isChecked;

        public ButtonItem()
        {
            button.FlatAppearance.BorderSize = 0;
            button.Click += (s, e) =>
            {
                if (SubItems.Count > 0)
                {
                    DropDownSubItems();
                }
                OnClick(e);
            };
        }

        public ButtonItem(string name, string text) : this()
        {
            Name = name;
            Text = text;
        }

        private ContextMenuStrip popup;
        private Color foreColor = Color.Empty;

        public bool AutoExpandOnClick { get; set; }
        public eButtonStyle ButtonStyle { get; set; }
        public bool ClickAutoRepeat { get; set; }
        public Size FixedSize { get; set; }
        /// <summary>
        /// FontBold, FontItalic and FontUnderline are only stored and leave the button's font as it
        /// is, whereas the library draws the item's text bold, italic or underlined when they are
        /// set.
        /// </summary>
        public bool FontBold { get; set; }
        public bool FontItalic { get; set; }
        public bool FontUnderline { get; set; }
        public eHotTrackingStyle HotTrackingStyle { get; set; }
        public Size ImageFixedSize { get; set; }
        public int ImagePaddingHorizontal { get; set; }
        public int ImagePaddingVertical { get; set; }
        public eImagePosition ImagePosition { get; set; }
        public ePopupAnimation PopupAnimation { get; set; }
        public ShapeDescriptor Shape { get; set; }
        public bool ShowSubItems { get; set; } = true;
        public int SubItemsExpandWidth { get; set; }

        /// <summary>Items of one option group (under one parent) act as radio buttons: a click checks the item.</summary>
        public string OptionGroup { get; set; } = "";

        public Color ForeColor
        {
            get { return foreColor; }
            set { foreColor = value; button.ForeColor = value.IsEmpty ? SystemColors.ControlText : value; }
        }

        /// <summary>The window the sub-items drop down in while they are shown.</summary>
        public Control PopupControl
        {
            get { return popup; }
        }

        public object ContainerControl
        {
            get { return (object)Owner ?? ParentItem; }
        }

        /// <summary>Whether the sub-items are dropped down; false closes them.</summary>
        public bool Expanded
        {
            get { return popup != null && popup.Visible; }
            // Setting true is ignored and only false closes an open drop-down; in the library,
            // setting Expanded to true opens the item's sub-items.
            set { if (!value && popup != null) popup.Close(); }
        }

        /// <summary>A new item with this item's name, texts, tag, image and state (no handlers, no sub-items).</summary>
        public object Clone()
        {
            return new ButtonItem(Name, Text)
            {
                Tag = Tag, Tooltip = Tooltip, Image = Image, OptionGroup = OptionGroup, BeginGroup = BeginGroup,
                ForeColor = ForeColor, ImageFixedSize = ImageFixedSize, Enabled = Enabled, Visible = Visible, isChecked = isChecked
            };
        }

        protected override void OnClick(EventArgs e)
        {
            if (!string.IsNullOrEmpty(OptionGroup))
            {
                Checked = true;
            }
            base.OnClick(e);
        }

        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; button.Text = base.Text; }
        }

        public Image Image
        {
            get { return button.Image; }
            set { button.Image = value; }
        }

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (value && !string.IsNullOrEmpty(OptionGroup) && ParentItem != null)
                {
                    foreach (BaseItem sibling in ParentItem.SubItems)
                    {
                        var other = sibling as ButtonItem;
                        if (other != null && other != this && other.OptionGroup == OptionGroup && other.Checked)
                        {
                            other.Checked = false;
                        }
                    }
                }
                isChecked = value;
                button.BackColor = value ? SystemColors.GradientActiveCaption : Color.Transparent;
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal override Control HostControl
        {
            get { return button; }
        }

        public event EventHandler CheckedChanged;

        private void DropDownSubItems()
        {
            if (!ShowSubItems)
            {
                return;
            }
            var menu = new ContextMenuStrip();
            popup = menu;
            foreach (BaseItem item in SubItems)
            {
                if (!item.Visible)
                {
                    continue;
                }
                BaseItem sub = item;
                menu.Items.Add(new ToolStripMenuItem(sub.Text, null, (s, e) => sub.RaiseClick())
                {
                    Enabled = sub.Enabled, Checked = (sub as ButtonItem)?.Checked == true
                });
            }
            menu.Show(button, new Point(0, button.Height));
        }
    }

    public class Bar : Control, ISupportInitialize
    {
        public Bar()
        {
            Items = new SubItemsCollection(ItemsChanged);
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
        }

        public SubItemsCollection Items { get; }
        public int PaddingBottom { get; set; }
        public int PaddingLeft { get; set; }
        public int PaddingRight { get; set; }
        public int PaddingTop { get; set; }
        public bool RoundCorners { get; set; }
        public bool Stretch { get; set; }
        public bool CanHide { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public eBarType BarType { get; set; }
        public int AutoHideAnimationTime { get; set; }
        public ColorScheme ColorScheme { get; } = new ColorScheme();
        public eDockSide DockSide { get; set; }
        public Color SingleLineColor { get; set; }

        /// <summary>Raised after any item of the bar was clicked; sender is the item.</summary>
        public event EventHandler ItemClick;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            PerformLayout();
        }

        internal void OnItemClick(BaseItem item)
        {
            ItemClick?.Invoke(item, EventArgs.Empty);
        }

        private void ItemsChanged()
        {
            foreach (BaseItem item in Items)
            {
                item.Owner = this;
                Control host = item.HostControl;
                if (host != null && host.Parent != this)
                {
                    Controls.Add(host);
                }
            }
            foreach (Control control in new System.Collections.ArrayList(Controls))
            {
                bool used = false;
                foreach (BaseItem item in Items)
                {
                    used |= item.HostControl == control;
                }
                if (!used)
                {
                    Controls.Remove(control);
                }
            }
            PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int height = Math.Max(0, ClientSize.Height - PaddingTop - PaddingBottom - 2);
            int fixedWidth = 0;
            int stretchCount = 0;
            foreach (BaseItem item in Items)
            {
                if (item.HostControl == null || !item.Visible)
                {
                    continue;
                }
                if (item.Stretch)
                {
                    stretchCount++;
                }
                else
                {
                    fixedWidth += item.HostControl.GetPreferredSize(Size.Empty).Width + 2;
                }
            }
            int room = ClientSize.Width - PaddingLeft - PaddingRight - fixedWidth - 2;
            int x = PaddingLeft + 1;
            foreach (BaseItem item in Items)
            {
                Control host = item.HostControl;
                if (host == null)
                {
                    continue;
                }
                host.Visible = item.Visible;
                if (!item.Visible)
                {
                    continue;
                }
                int width = item.Stretch ? Math.Max(20, room / Math.Max(1, stretchCount) - 2)
                    : host.GetPreferredSize(Size.Empty).Width;
                host.SetBounds(x, PaddingTop + 1, width, height);
                x += width + 2;
            }
        }
    }

    /// <summary>The colours of a bar and its items and menus (kept; the bar paints with its BackColor).</summary>
    public class ColorScheme
    {
        /// <summary>
        /// Every colour here starts as Color.Empty and nothing in the bar or its items reads them,
        /// unlike the library's ColorScheme, which is filled with colours for the chosen style and
        /// used to paint the bar, its items and menus.
        /// </summary>
        public Color BarBackground { get; set; }
        public Color BarBackground2 { get; set; }
        public Color BarDockedBorder { get; set; }
        public Color BarFloatingBorder { get; set; }
        public Color CustomizeText { get; set; }
        public Color ItemCheckedBackground { get; set; }
        public Color ItemCheckedBackground2 { get; set; }
        public Color ItemCheckedBorder { get; set; }
        public Color ItemCheckedText { get; set; }
        public Color ItemExpandedBackground { get; set; }
        public Color ItemExpandedBackground2 { get; set; }
        public Color ItemExpandedBorder { get; set; }
        public Color ItemExpandedShadow { get; set; }
        public Color ItemExpandedText { get; set; }
        public Color ItemHotBackground { get; set; }
        public Color ItemHotBackground2 { get; set; }
        public Color ItemHotBorder { get; set; }
        public Color ItemHotText { get; set; }
        public Color ItemPressedBackground { get; set; }
        public Color ItemPressedBackground2 { get; set; }
        public Color ItemPressedBorder { get; set; }
        public Color ItemPressedText { get; set; }
        public Color ItemSeparator { get; set; }
        public Color ItemText { get; set; }
        public Color MenuBackground { get; set; }
        public Color MenuBackground2 { get; set; }
        public Color MenuBorder { get; set; }
        public Color MenuSide { get; set; }
        public Color MenuSide2 { get; set; }
    }
}
