// Stand-in for DevComponents.DotNetBar2: the panels and labels of the side panel (PanelEx, LabelX, ExpandableSplitter,
// RibbonClientPanel, ControlContainerItem, LabelItem, shape descriptors) and the colour-scheme enums, over Windows Forms.
// PanelEx paints its style's gradient and border; LabelX is a label (its markup drawn without the tags, a click on
// it is a click on its link); ExpandableSplitter is a splitter bar that resizes the control docked before it and
// collapses it on click when Expandable.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// Only Windows Forms drawing stands behind these types, so apart from eCheckBoxStyle, which
    /// CheckBoxX reads, the enums and shape descriptors here merely hold values and change no
    /// drawing, unlike DotNetBar, which paints with its scheme parts and shapes.
    /// </summary>
    public enum eColorSchemePart
    {
        None, BarBackground, BarBackground2, BarDockedBorder, ButtonMouseOverBorder, ButtonMouseOverShadow,
        ButtonPressedBorder, CommandBarBackground, ItemHotBorder, ItemHotText, ItemPressedBackground,
        ItemPressedBackground2, ItemPressedBorder, ItemPressedText, ItemText, PanelBackground, PanelBackground2,
        PanelBorder, PanelText
    }

    public enum eSplitterStyle { Office2007, Mozilla }
    public enum eStyleBorderType { None, Solid }
    public enum eImagePosition { Left, Right, Top, Bottom }
    public enum eItemAlignment { Near, Center, Far }
    public enum eMenuVisibility { VisibleAlways, VisibleIfRecentlyUsed }
    public enum eDockSide { None, Left, Right, Top, Bottom, Document }
    public enum eCheckBoxStyle { CheckBox, RadioButton }
    public enum eButtonStyle { Default, ImageAndText, TextOnlyAlways }
    public enum eButtonTextAlignment { Center, Left, Right }
    public enum eHotTrackingStyle { Default, None, Image, Underline }
    public enum ePopupAnimation { ManagerControlled, None, Slide, Unfold, Fade }
    public enum ePopupSide { Default, Left, Right, Top, Bottom }
    public enum eTabStripAlignment { Top, Bottom, Left, Right }

    /// <summary>The window a ButtonItem's sub-items drop down in.</summary>
    public class MenuPanel : Control
    {
    }

    public abstract class ShapeDescriptor
    {
    }

    public class RoundRectangleShapeDescriptor : ShapeDescriptor
    {
        public RoundRectangleShapeDescriptor() : this(2)
        {
        }

        public RoundRectangleShapeDescriptor(int cornerSize)
        {
            CornerSize = cornerSize;
        }

        public int CornerSize { get; set; }
    }

    public class EllipticalShapeDescriptor : ShapeDescriptor
    {
    }

    /// <summary>A panel filled with its Style (gradient BackColor1 to BackColor2 at GradientAngle) and bordered.</summary>
    public class PanelEx : Panel
    {
        public PanelEx()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public Color CanvasColor { get; set; } = SystemColors.Control;
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public ItemStyle Style { get; } = new ItemStyle();
        public ItemStyle StyleMouseDown { get; } = new ItemStyle();
        public ItemStyle StyleMouseOver { get; } = new ItemStyle();

        /// <summary>
        /// Only Style's gradient and solid border are painted; ColorSchemeStyle, StyleMouseOver and
        /// StyleMouseDown are stored but never read, whereas DotNetBar's PanelEx repaints with its
        /// mouse-over and mouse-down styles.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Color c1 = Style.BackColor1.Color.IsEmpty ? CanvasColor : Style.BackColor1.Color;
            Color c2 = Style.BackColor2.Color.IsEmpty ? c1 : Style.BackColor2.Color;
            if (ClientRectangle.Width <= 0 || ClientRectangle.Height <= 0)
            {
                return;
            }
            using (var brush = new LinearGradientBrush(ClientRectangle, c1, c2, Style.GradientAngle))
            {
                e.Graphics.FillRectangle(brush, ClientRectangle);
            }
            if (Style.Border != eBorderType.None && !Style.BorderColor.Color.IsEmpty)
            {
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, Style.BorderColor.Color, ButtonBorderStyle.Solid);
            }
        }
    }

    /// <summary>A label with the padding, image and markup-link members of DotNetBar's LabelX.</summary>
    public class LabelX : Label
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public int PaddingLeft { get { return Padding.Left; } set { Padding = new Padding(value, Padding.Top, Padding.Right, Padding.Bottom); } }
        public int PaddingRight { get { return Padding.Right; } set { Padding = new Padding(Padding.Left, Padding.Top, value, Padding.Bottom); } }
        public eImagePosition ImagePosition { get; set; }
        public StringAlignment TextLineAlignment { get; set; }
        public bool WordWrap { get; set; }

        /// <summary>Raised when the label's markup link (&lt;a href="..."&gt;, here the whole label) is clicked.</summary>
        public event MarkupLinkClickEventHandler MarkupLinkClick;

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // In this stub a click anywhere on the label reports the first href in Text, with an
            // empty Name; DotNetBar's LabelX raises MarkupLinkClick only for a click on the link
            // itself.
            Match link = Regex.Match(Text, "<a\\s[^>]*href=\"([^\"]*)\"");
            if (link.Success) MarkupLinkClick?.Invoke(this, new MarkupLinkClickEventArgs("", link.Groups[1].Value));
        }

        /// <summary>Text with markup is drawn without its tags.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (!Text.Contains("<")) { base.OnPaint(e); return; }
            // Tags are dropped rather than rendered, so bold, colour and other markup formatting
            // are lost, and TextAlign, WordWrap and ImagePosition do not apply on this path;
            // DotNetBar's LabelX renders the markup's formatting.
            TextRenderer.DrawText(e.Graphics, Regex.Replace(Text, "<[^>]*>", ""), Font, new Rectangle(Padding.Left, Padding.Top, Width - Padding.Horizontal, Height - Padding.Vertical), ForeColor, TextFormatFlags.VerticalCenter);
        }
    }

    public delegate void MarkupLinkClickEventHandler(object sender, MarkupLinkClickEventArgs e);

    public class MarkupLinkClickEventArgs : EventArgs
    {
        public MarkupLinkClickEventArgs(string name, string href)
        {
            Name = name;
            HRef = href;
        }

        public string Name { get; }
        public string HRef { get; }
    }

    /// <summary>
    /// A splitter bar: dragging it resizes the control it is docked against; when Expandable a click collapses
    /// or expands that control.
    /// </summary>
    public class ExpandableSplitter : Splitter
    {
        private bool expanded = true;
        private Point downAt;

        public bool Expandable { get; set; }

        public bool Expanded
        {
            get { return expanded; }
            set
            {
                expanded = value;
                Control target = Target();
                if (target != null)
                {
                    target.Visible = value;
                }
            }
        }

        /// <summary>
        /// The style and colour properties from here down are only stored; nothing paints with
        /// them, so the bar looks like a plain Windows Forms Splitter rather than DotNetBar's
        /// gradient splitter with grip and expand marks.
        /// </summary>
        public eSplitterStyle Style { get; set; }
        public Color BackColor2 { get; set; }
        public eColorSchemePart BackColorSchemePart { get; set; }
        public eColorSchemePart BackColor2SchemePart { get; set; }
        public Color ExpandFillColor { get; set; }
        public eColorSchemePart ExpandFillColorSchemePart { get; set; }
        public Color ExpandLineColor { get; set; }
        public eColorSchemePart ExpandLineColorSchemePart { get; set; }
        public Color GripDarkColor { get; set; }
        public eColorSchemePart GripDarkColorSchemePart { get; set; }
        public Color GripLightColor { get; set; }
        public eColorSchemePart GripLightColorSchemePart { get; set; }
        public Color HotBackColor { get; set; }
        public Color HotBackColor2 { get; set; }
        public eColorSchemePart HotBackColorSchemePart { get; set; }
        public eColorSchemePart HotBackColor2SchemePart { get; set; }
        public Color HotExpandFillColor { get; set; }
        public eColorSchemePart HotExpandFillColorSchemePart { get; set; }
        public Color HotExpandLineColor { get; set; }
        public eColorSchemePart HotExpandLineColorSchemePart { get; set; }
        public Color HotGripDarkColor { get; set; }
        public eColorSchemePart HotGripDarkColorSchemePart { get; set; }
        public Color HotGripLightColor { get; set; }
        public eColorSchemePart HotGripLightColorSchemePart { get; set; }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            downAt = e.Location;
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (Expandable && e.Location == downAt)
            {
                Expanded = !Expanded;
            }
        }

        /// <summary>The control before the splitter on its docked side (the one it resizes).</summary>
        private Control Target()
        {
            if (Parent == null)
            {
                return null;
            }
            int index = Parent.Controls.GetChildIndex(this);
            for (int i = index + 1; i < Parent.Controls.Count; i++)
            {
                if (Parent.Controls[i].Dock == Dock)
                {
                    return Parent.Controls[i];
                }
            }
            return null;
        }
    }

    /// <summary>Places a control in a bar or menu.</summary>
    public class ControlContainerItem : BaseItem
    {
        public bool AllowItemResize { get; set; }
        public eMenuVisibility MenuVisibility { get; set; }
        public Control Control { get; set; }

        internal override Control HostControl
        {
            get { return Control; }
        }
    }

    /// <summary>A text item of a bar.</summary>
    public class LabelItem : BaseItem
    {
        private readonly Label label = new Label { AutoSize = true, TextAlign = ContentAlignment.MiddleLeft };

        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; label.Text = base.Text; }
        }

        internal override Control HostControl
        {
            get { return label; }
        }
    }
}

namespace DevComponents.DotNetBar.Ribbon
{
    /// <summary>A panel of the ribbon's client area: a PanelEx-like filled panel.</summary>
    public class RibbonClientPanel : Panel
    {
        public Color CanvasColor { get; set; }
        public ElementStyle Style { get; } = new ElementStyle();

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (Style.BackColor.IsEmpty || ClientRectangle.Width <= 0 || ClientRectangle.Height <= 0)
            {
                base.OnPaintBackground(e);
                return;
            }
            Color c2 = Style.BackColor2.IsEmpty ? Style.BackColor : Style.BackColor2;
            using (var brush = new LinearGradientBrush(ClientRectangle, Style.BackColor, c2, 90))
            {
                e.Graphics.FillRectangle(brush, ClientRectangle);
            }
        }
    }
}

namespace DevComponents.DotNetBar.Controls
{
    /// <summary>A picture (the reflection is not drawn).</summary>
    public class ReflectionImage : PictureBox
    {
        public ReflectionImage()
        {
            SizeMode = PictureBoxSizeMode.CenterImage;
        }

        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public bool ReflectionEnabled { get; set; }
    }

    /// <summary>A check box, or a radio button when CheckBoxStyle is RadioButton (then the checked one unchecks its
    /// radio siblings).</summary>
    public class CheckBoxX : CheckBox
    {
        public eCheckBoxStyle CheckBoxStyle { get; set; }
        public Color TextColor { get { return ForeColor; } set { ForeColor = value; } }
        public object CheckValue { get { return Checked ? "Y" : "N"; } set { Checked = "Y".Equals(value); } }

        protected override void OnCheckedChanged(EventArgs e)
        {
            if (Checked && CheckBoxStyle == eCheckBoxStyle.RadioButton && Parent != null)
            {
                foreach (Control sibling in Parent.Controls)
                {
                    var other = sibling as CheckBoxX;
                    if (other != null && other != this && other.CheckBoxStyle == eCheckBoxStyle.RadioButton)
                    {
                        other.Checked = false;
                    }
                }
            }
            base.OnCheckedChanged(e);
        }
    }
}
