// Stand-in for DevComponents.DotNetBar2: DevComponents.DotNetBar.Controls.ComboBoxEx (draws its own items
// when DrawMode is owner-draw), DevComponents.DotNetBar.ComboBoxItem (an item with Text and Tag),
// DevComponents.Editors.ComboItem (an item with Text) and DevComponents.DotNetBar.Controls.CheckBoxX.
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Controls
{
    public class ComboBoxEx : ComboBox
    {
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font, e.Bounds, e.ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }

    /// <summary>A check box; CheckValue is the value of the checked state ("Y").</summary>
    public class CheckBoxX : CheckBox
    {
        public object CheckValue { get; set; }
    }
}

namespace DevComponents.DotNetBar
{
    public class ComboBoxItem
    {
        public string Text { get; set; } = "";
        public object Tag { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}

namespace DevComponents.Editors
{
    public class ComboItem
    {
        public string Text { get; set; } = "";

        public override string ToString()
        {
            return Text;
        }
    }
}
