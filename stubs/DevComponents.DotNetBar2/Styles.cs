// Stand-in for DevComponents.DotNetBar2: the style objects (ItemStyle, ElementStyle, ColorEx) and their enums.
using System;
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

    public class ColorEx
    {
        public Color Color { get; set; } = Color.Empty;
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
    }

    public class ElementStyle
    {
        public string Class { get; set; } = "";
    }
}
