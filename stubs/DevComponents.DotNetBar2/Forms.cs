// Stand-in for DevComponents.DotNetBar2: Office2007Form, MessageBoxEx and ButtonX over Windows Forms.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class Office2007Form : Form
    {
    }

    public static class MessageBoxEx
    {
        public static DialogResult Show(string text)
        {
            return MessageBox.Show(text);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }
    }

    public enum eButtonColor
    {
        BlueWithBackground, OrangeWithBackground, Flat, Magenta
    }

    /// <summary>A button; with sub-items a click drops them down as a menu, Tooltip shows on hover.</summary>
    public class ButtonX : Button
    {
        private readonly ToolTip toolTip = new ToolTip();
        private string tooltip;
        private bool isChecked;

        public ButtonX()
        {
            SubItems = new SubItemsCollection(() => { });
        }

        public eButtonColor ColorTable { get; set; }
        public bool DisabledImagesGrayScale { get; set; }
        public bool Expanded { get; set; }
        public bool FadeEffect { get; set; }
        public bool FocusCuesEnabled { get; set; }
        public eHotTrackingStyle HotTrackingStyle { get; set; }
        public Size ImageFixedSize { get; set; }
        public eImagePosition ImagePosition { get; set; }
        public ePopupSide PopupSide { get; set; }
        public int PulseSpeed { get; set; }
        public ShapeDescriptor Shape { get; set; }
        public SubItemsCollection SubItems { get; }
        public int SubItemsExpandWidth { get; set; }

        public bool Checked
        {
            get { return isChecked; }
            set { isChecked = value; BackColor = value ? SystemColors.GradientActiveCaption : SystemColors.Control; }
        }

        public eButtonTextAlignment TextAlignment
        {
            get { return TextAlign == ContentAlignment.MiddleLeft ? eButtonTextAlignment.Left : TextAlign == ContentAlignment.MiddleRight ? eButtonTextAlignment.Right : eButtonTextAlignment.Center; }
            set { TextAlign = value == eButtonTextAlignment.Left ? ContentAlignment.MiddleLeft : value == eButtonTextAlignment.Right ? ContentAlignment.MiddleRight : ContentAlignment.MiddleCenter; }
        }

        public string Tooltip
        {
            get { return tooltip; }
            set { tooltip = value; toolTip.SetToolTip(this, value); }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (SubItems.Count == 0)
            {
                return;
            }
            var menu = new ContextMenuStrip();
            foreach (BaseItem item in SubItems)
            {
                BaseItem sub = item;
                if (sub.Visible)
                {
                    menu.Items.Add(new ToolStripMenuItem(sub.Text, null, (s, a) => sub.RaiseClick())
                    {
                        Enabled = sub.Enabled, Checked = (sub as ButtonItem)?.Checked == true
                    });
                }
            }
            menu.Show(this, new Point(0, Height));
        }
    }

}
