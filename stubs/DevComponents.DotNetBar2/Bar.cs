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
            SubItems = new SubItemsCollection(() => { });
        }

        public string Name { get; set; }
        public object Tag { get; set; }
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

        public int TextBoxWidth { get; set; } = 64;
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
                    ShowSubItems();
                }
                OnClick(e);
            };
        }

        public ButtonItem(string name, string text) : this()
        {
            Name = name;
            Text = text;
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

        private void ShowSubItems()
        {
            var menu = new ContextMenuStrip();
            foreach (BaseItem item in SubItems)
            {
                if (!item.Visible)
                {
                    continue;
                }
                BaseItem sub = item;
                menu.Items.Add(new ToolStripMenuItem(sub.Text, null, (s, e) => sub.RaiseClick()) { Enabled = sub.Enabled });
            }
            menu.Show(button, new Point(0, button.Height));
        }
    }

    public class Bar : Control, ISupportInitialize
    {
        public Bar()
        {
            Items = new SubItemsCollection(ItemsChanged);
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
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
}
