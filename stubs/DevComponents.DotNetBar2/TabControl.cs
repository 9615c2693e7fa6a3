// Stand-in for DevComponents.DotNetBar2: TabControl, TabItem, TabControlPanel and the tab colour scheme.
// The tab strip is painted along the top; clicking a tab shows its panel and hides the others.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public enum eTabStripStyle
    {
        Office2007Document,
        Full
    }

    public enum eTabLayoutType
    {
        FixedWithNavigationBox
    }

    public class BackgroundColorBlend
    {
        public BackgroundColorBlend(Color color, float position)
        {
            Color = color;
            Position = position;
        }

        public Color Color { get; set; }
        public float Position { get; set; }
    }

    public class BackgroundColorBlendCollection : Collection<BackgroundColorBlend>
    {
        public void AddRange(BackgroundColorBlend[] blends)
        {
            foreach (BackgroundColorBlend blend in blends)
            {
                Add(blend);
            }
        }
    }

    public class TabColorScheme
    {
        public Color TabBackground { get; set; } = SystemColors.Control;
        public Color TabBackground2 { get; set; } = SystemColors.Control;
        public int TabBackgroundGradientAngle { get; set; }
        public BackgroundColorBlendCollection TabItemBackgroundColorBlend { get; } = new BackgroundColorBlendCollection();
        public BackgroundColorBlendCollection TabItemHotBackgroundColorBlend { get; } = new BackgroundColorBlendCollection();
        public BackgroundColorBlendCollection TabItemSelectedBackgroundColorBlend { get; } = new BackgroundColorBlendCollection();
        public Color TabBorder { get; set; }
        public Color TabItemBackground { get; set; }
        public Color TabItemBackground2 { get; set; }
        public Color TabItemBorder { get; set; }
        public Color TabItemBorderDark { get; set; }
        public Color TabItemHotBorder { get; set; }
        public Color TabItemHotBorderDark { get; set; }
        public Color TabItemHotBorderLight { get; set; }
        public Color TabItemSelectedBackground { get; set; }
        public Color TabItemSelectedBackground2 { get; set; }
        public Color TabItemSelectedBorder { get; set; }
        public Color TabPanelBackground { get; set; }
        public Color TabPanelBackground2 { get; set; }
        public Color TabPanelBorder { get; set; }
    }

    public class TabItem : Component
    {
        private string text = "";
        private bool visible = true;

        public TabItem()
        {
        }

        public TabItem(IContainer container)
        {
            container?.Add(this);
        }

        internal TabControl Owner { get; set; }
        public Control AttachedControl { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Image and Tooltip are only stored, so a tab shows just its text and no tip, unlike
        /// DotNetBar, which draws the image on the tab and shows the tip on hover.
        /// </summary>
        public Image Image { get; set; }
        public string Tooltip { get; set; }

        public string Text
        {
            get { return text; }
            set { text = value ?? ""; Owner?.Invalidate(); }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; Owner?.UpdatePanels(); }
        }
    }

    public class TabsCollection : Collection<TabItem>
    {
        private readonly TabControl owner;

        internal TabsCollection(TabControl owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, TabItem item)
        {
            base.InsertItem(index, item);
            item.Owner = owner;
            owner.UpdatePanels();
        }
    }

    public class TabStripTabChangedEventArgs : EventArgs
    {
        public TabStripTabChangedEventArgs(TabItem oldTab, TabItem newTab)
        {
            OldTab = oldTab;
            NewTab = newTab;
        }

        public TabItem OldTab { get; }
        public TabItem NewTab { get; }
    }

    public delegate void TabStripTabChangedEventHandler(object sender, TabStripTabChangedEventArgs e);

    public class TabControl : Control, ISupportInitialize
    {
        private const int StripHeight = 24;
        private int selectedTabIndex = -1;

        public TabControl()
        {
            Tabs = new TabsCollection(this);
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw | ControlStyles.UserPaint
                | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public TabsCollection Tabs { get; }
        public TabColorScheme ColorScheme { get; } = new TabColorScheme();
        /// <summary>
        /// CanReorderTabs, Style, TabLayoutType, CloseButtonVisible and TabAlignment are only
        /// stored. The strip is always painted along the top in one look, with no dragging of tabs,
        /// no close buttons and no navigation box, unlike DotNetBar's TabControl.
        /// </summary>
        public bool CanReorderTabs { get; set; }
        public Font SelectedTabFont { get; set; }
        public eTabStripStyle Style { get; set; }
        public eTabLayoutType TabLayoutType { get; set; }

        public bool CloseButtonVisible { get; set; }
        public eTabStripAlignment TabAlignment { get; set; }

        public event TabStripTabChangedEventHandler SelectedTabChanged;

        public int SelectedTabIndex
        {
            get { return selectedTabIndex; }
            set
            {
                TabItem old = SelectedTab;
                selectedTabIndex = value;
                UpdatePanels();
                if (old != SelectedTab)
                {
                    SelectedTabChanged?.Invoke(this, new TabStripTabChangedEventArgs(old, SelectedTab));
                }
            }
        }

        public TabItem SelectedTab
        {
            get { return selectedTabIndex >= 0 && selectedTabIndex < Tabs.Count ? Tabs[selectedTabIndex] : null; }
            set { SelectedTabIndex = Tabs.IndexOf(value); }
        }

        /// <summary>The panels fill the area below the tab strip.</summary>
        public override Rectangle DisplayRectangle
        {
            get
            {
                Rectangle r = ClientRectangle;
                return new Rectangle(r.X, r.Y + StripHeight, r.Width, Math.Max(0, r.Height - StripHeight));
            }
        }

        public void BeginInit()
        {
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            PerformLayout();
        }

        public void EndInit()
        {
            UpdatePanels();
        }

        internal void UpdatePanels()
        {
            for (int i = 0; i < Tabs.Count; i++)
            {
                if (Tabs[i].AttachedControl != null)
                {
                    Tabs[i].AttachedControl.Visible = i == selectedTabIndex && Tabs[i].Visible;
                }
            }
            Invalidate();
        }

        /// <summary>The header rectangle of every visible tab, keyed by its index in Tabs.</summary>
        private List<KeyValuePair<int, Rectangle>> HeaderBounds()
        {
            var result = new List<KeyValuePair<int, Rectangle>>();
            int x = 2;
            for (int i = 0; i < Tabs.Count; i++)
            {
                if (!Tabs[i].Visible)
                {
                    continue;
                }
                Font font = i == selectedTabIndex && SelectedTabFont != null ? SelectedTabFont : Font;
                int width = TextRenderer.MeasureText(Tabs[i].Text, font).Width + 16;
                result.Add(new KeyValuePair<int, Rectangle>(i, new Rectangle(x, 2, width, StripHeight - 2)));
                x += width + 2;
            }
            return result;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (KeyValuePair<int, Rectangle> header in HeaderBounds())
            {
                bool selected = header.Key == selectedTabIndex;
                // Only the first and last colours of the blend are drawn, as a plain vertical
                // gradient; the hot blend and the other ColorScheme colours are never read.
                // DotNetBar paints the whole blend at its positions.
                BackgroundColorBlendCollection blend = selected ? ColorScheme.TabItemSelectedBackgroundColorBlend : ColorScheme.TabItemBackgroundColorBlend;
                Color top = blend.Count > 0 ? blend[0].Color : SystemColors.ControlLightLight;
                Color bottom = blend.Count > 0 ? blend[blend.Count - 1].Color : SystemColors.Control;
                using (var brush = new LinearGradientBrush(header.Value, top, bottom, 90f))
                {
                    e.Graphics.FillRectangle(brush, header.Value);
                }
                e.Graphics.DrawRectangle(SystemPens.ControlDark, header.Value);
                Font font = selected && SelectedTabFont != null ? SelectedTabFont : Font;
                TextRenderer.DrawText(e.Graphics, Tabs[header.Key].Text, font, header.Value, ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            foreach (KeyValuePair<int, Rectangle> header in HeaderBounds())
            {
                if (header.Value.Contains(e.Location))
                {
                    SelectedTabIndex = header.Key;
                    return;
                }
            }
        }
    }

    public class TabControlPanel : Panel
    {
        public TabControlPanel()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
        }

        public ItemStyle Style { get; } = new ItemStyle();
        public TabItem TabItem { get; set; }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Rectangle r = ClientRectangle;
            if (r.Width <= 0 || r.Height <= 0 || Style.BackColor1.Color.IsEmpty)
            {
                base.OnPaintBackground(e);
                return;
            }
            Color second = Style.BackColor2.Color.IsEmpty ? Style.BackColor1.Color : Style.BackColor2.Color;
            using (var brush = new LinearGradientBrush(r, Style.BackColor1.Color, second, Style.GradientAngle))
            {
                e.Graphics.FillRectangle(brush, r);
            }
            if (Style.Border == eBorderType.SingleLine)
            {
                // The pen is always one pixel wide, and BorderWidth, Alignment and ForeColor are
                // not read here, whereas DotNetBar draws the border BorderWidth wide.
                using (var pen = new Pen(Style.BorderColor.Color.IsEmpty ? SystemColors.ControlDark : Style.BorderColor.Color))
                {
                    if ((Style.BorderSide & eBorderSide.Left) != 0) e.Graphics.DrawLine(pen, 0, 0, 0, r.Bottom - 1);
                    if ((Style.BorderSide & eBorderSide.Right) != 0) e.Graphics.DrawLine(pen, r.Right - 1, 0, r.Right - 1, r.Bottom - 1);
                    if ((Style.BorderSide & eBorderSide.Top) != 0) e.Graphics.DrawLine(pen, 0, 0, r.Right - 1, 0);
                    if ((Style.BorderSide & eBorderSide.Bottom) != 0) e.Graphics.DrawLine(pen, 0, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
                }
            }
        }
    }
}
