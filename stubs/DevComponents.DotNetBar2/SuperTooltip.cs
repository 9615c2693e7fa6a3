// Stand-in for DevComponents.DotNetBar2: SuperTooltip and SuperTooltipInfo. A tip set on a control shows when the mouse
// rests on it; a tip set on an AdvTree node shows while the mouse is over the node's row. The tip shows the header,
// body and footer as plain text: the DotNetBar markup (<font>, <br></br>, &nbsp;) is taken out.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevComponents.AdvTree;

namespace DevComponents.DotNetBar
{
    public enum eTooltipColor { Default, Blue, Yellow, Green, Red, Magenta, BlackBlue, Gray, Office2003, Lemon, Silver, System }

    public class SuperTooltipInfo
    {
        public SuperTooltipInfo()
        {
        }

        public SuperTooltipInfo(string headerText, string footerText, string bodyText, Image bodyImage, Image footerImage,
            eTooltipColor color, bool headerVisible, bool footerVisible, Size customSize)
        {
            HeaderText = headerText;
            FooterText = footerText;
            BodyText = bodyText;
            BodyImage = bodyImage;
            FooterImage = footerImage;
            Color = color;
            HeaderVisible = headerVisible;
            FooterVisible = footerVisible;
            CustomSize = customSize;
        }

        public string HeaderText { get; set; }
        public string FooterText { get; set; }
        public string BodyText { get; set; }
        /// <summary>
        /// BodyImage, FooterImage, Color and CustomSize are only stored, and the tip shows none of
        /// them. DotNetBar's SuperTooltip draws the images and uses the colour and size.
        /// </summary>
        public Image BodyImage { get; set; }
        public Image FooterImage { get; set; }
        public eTooltipColor Color { get; set; }
        public bool HeaderVisible { get; set; } = true;
        public bool FooterVisible { get; set; } = true;
        public Size CustomSize { get; set; }

        /// <summary>The text the tip shows: header, body and footer without markup, one part a paragraph.</summary>
        public string PlainText
        {
            get
            {
                var parts = new List<string>();
                foreach (string part in new[] { HeaderVisible ? HeaderText : null, BodyText, FooterVisible ? FooterText : null })
                {
                    string text = Strip(part);
                    if (text.Length > 0)
                    {
                        parts.Add(text);
                    }
                }
                return string.Join(Environment.NewLine + Environment.NewLine, parts);
            }
        }

        private static string Strip(string markup)
        {
            if (string.IsNullOrEmpty(markup))
            {
                return "";
            }
            string text = Regex.Replace(markup, @"<br\s*/?>(\s*</br>)?", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]*>", "");
            text = WebUtility.HtmlDecode(text).Replace('\u00A0', ' ');
            var lines = new List<string>();
            foreach (string line in text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n'))
            {
                if (line.Trim().Length > 0)
                {
                    lines.Add(line.TrimEnd());
                }
            }
            return string.Join(Environment.NewLine, lines);
        }
    }

    public class SuperTooltip : Component
    {
        /// <summary>Seconds a tip stays up (kept).</summary>
        public int TooltipDuration { get; set; }

        private readonly ToolTip toolTip = new ToolTip { ShowAlways = true };
        private readonly Dictionary<object, SuperTooltipInfo> tips = new Dictionary<object, SuperTooltipInfo>();

        public SuperTooltip()
        {
        }

        public SuperTooltip(IContainer container) : this()
        {
            container?.Add(this);
        }

        /// <summary>
        /// Only stored: for a control the tip appears wherever ToolTip puts it, whereas DotNetBar
        /// opens it below the control when this is set.
        /// </summary>
        public bool PositionBelowControl { get; set; } = true;

        public void SetSuperTooltip(object item, SuperTooltipInfo info)
        {
            if (info == null)
            {
                tips.Remove(item);
            }
            else
            {
                tips[item] = info;
            }
            if (item is Node node)
            {
                node.TooltipOwner = info == null ? null : this;
            }
            else if (item is Control control)
            {
                toolTip.SetToolTip(control, info?.PlainText);
            }
        }

        public SuperTooltipInfo GetSuperTooltip(object item)
        {
            SuperTooltipInfo info;
            return tips.TryGetValue(item, out info) ? info : null;
        }

        internal void ShowTip(Control control, Node node, Point location)
        {
            SuperTooltipInfo info = GetSuperTooltip(node);
            if (info != null)
            {
                toolTip.Show(info.PlainText, control, location);
            }
        }

        internal void HideTip(Control control)
        {
            toolTip.Hide(control);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
