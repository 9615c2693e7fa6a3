// Stand-in for DevComponents.DotNetBar2: the style objects (ItemStyle, ElementStyle, ColorEx) and their enums.
using System;
using System.ComponentModel;
using System.Drawing;

namespace DevComponents.DotNetBar
{
    public enum eBorderType
    {
        None,
        SingleLine
    }

    [Flags]
    public enum eBorderSide
    {
        None = 0,
        Left = 1,
        Right = 2,
        Top = 4,
        Bottom = 8
    }

    /// <summary>
    /// Alpha and ColorSchemePart are only stored, so Color alone gives the colour. In DotNetBar a
    /// set scheme part supplies the colour and Alpha its transparency.
    /// </summary>
    public class ColorEx
    {
        public Color Color { get; set; } = Color.Empty;
        public byte Alpha { get; set; } = 255;
        public eColorSchemePart ColorSchemePart { get; set; }
    }

    /// <summary>Background and border of a panel: a gradient from BackColor1 to BackColor2.</summary>
    public class ItemStyle
    {
        public ColorEx BackColor1 { get; } = new ColorEx();
        public ColorEx BackColor2 { get; } = new ColorEx();
        public eBorderType Border { get; set; }
        public ColorEx BorderColor { get; } = new ColorEx();
        public eBorderSide BorderSide { get; set; }
        public int GradientAngle { get; set; }
        public StringAlignment Alignment { get; set; }
        public int BorderWidth { get; set; } = 1;
        public ColorEx ForeColor { get; } = new ColorEx();
    }

    /// <summary>Look of a tree, node or text: text colour, font, padding, background and border colours.</summary>
    public class ElementStyle : Component
    {
        public string Class { get; set; } = "";
        public string Name { get; set; }
        public string Description { get; set; }
        public Color TextColor { get; set; } = Color.Empty;
        public Color BackColor { get; set; } = Color.Empty;
        public Color BackColor2 { get; set; } = Color.Empty;
        public Color BorderColor { get; set; } = Color.Empty;
        public Color BorderColor2 { get; set; } = Color.Empty;
        public int BackColorGradientAngle { get; set; }
        public eStyleBorderType BorderBottom { get; set; }
        public eStyleBorderType BorderLeft { get; set; }
        public eStyleBorderType BorderRight { get; set; }
        public eStyleBorderType BorderTop { get; set; }
        public int BorderBottomWidth { get; set; }
        public int BorderLeftWidth { get; set; }
        public int BorderRightWidth { get; set; }
        public int BorderTopWidth { get; set; }
        public int CornerDiameter { get; set; }
        public Font Font { get; set; }
        public int PaddingBottom { get; set; }
        public int PaddingLeft { get; set; }
        public int PaddingRight { get; set; }
        public int PaddingTop { get; set; }

        public ElementStyle Copy()
        {
            var copy = (ElementStyle)MemberwiseClone();
            return copy;
        }
    }
}
