/*
 * Adds a mail header line to the HTML and text conversation browsers. Each browser keeps one
 * BrowserHeader, made on first use of any of its four header properties; it docks a label on the
 * browser and rebuilds the label's text on every set. The text browser can also load an RTF file,
 * and CustomeRichTextBox prints its text one page per call.
 */
using System.IO;
using System.Windows.Forms;

namespace GarneVo.ControlsLib.ConversationBrowser
{
    /// <summary>
    /// The header of the shown mail (from, to, sent, subject) on a conversation browser: a line above the content,
    /// hidden while all four are empty.
    /// </summary>
    internal sealed class BrowserHeader
    {
        /// <summary>
        /// Starts hidden with a fixed two-line height; Show makes it visible once any part is
        /// non-empty.
        /// </summary>
        private readonly Label label = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 32, Visible = false };
        private string fromName = "", toName = "", sendName = "", subject = "";

        internal BrowserHeader(Control owner)
        {
            owner.Controls.Add(label);
        }

        /// <summary>
        /// A null value is stored as an empty string, so Show can join and measure the parts
        /// without null checks; every set redraws at once.
        /// </summary>
        internal string FromName { get { return fromName; } set { fromName = value ?? ""; Show(); } }
        internal string ToName { get { return toName; } set { toName = value ?? ""; Show(); } }
        internal string SendName { get { return sendName; } set { sendName = value ?? ""; Show(); } }
        internal string Subject { get { return subject; } set { subject = value ?? ""; Show(); } }

        private void Show()
        {
            // For example, "Ann", "Bob", "Mon 9:00" and "Hi" give "Ann  Bob  Mon 9:00" on the
            // first line and "Hi" on the second.
            label.Text = fromName + "  " + toName + "  " + sendName + "\r\n" + subject;
            label.Visible = (fromName + toName + sendName + subject).Length > 0;
        }
    }

    public partial class ConversationHtmlBrowser
    {
        private BrowserHeader header;

        private BrowserHeader Header
        {
            // Made lazily, so the label joins the browser's controls on the first get or set of
            // any header property, even a read.
            get { return header ?? (header = new BrowserHeader(this)); }
        }

        public EmailImageTypes EmailImageType { get; set; }
        public string FromName { get { return Header.FromName; } set { Header.FromName = value; } }
        public string ToName { get { return Header.ToName; } set { Header.ToName = value; } }
        public string SendName { get { return Header.SendName; } set { Header.SendName = value; } }
        public string Subject { get { return Header.Subject; } set { Header.Subject = value; } }
    }

    public partial class ConversationTextBrowser
    {
        private BrowserHeader header;

        private BrowserHeader Header
        {
            get { return header ?? (header = new BrowserHeader(this)); }
        }

        public EmailImageTypes EmailImageType { get; set; }
        public string FromName { get { return Header.FromName; } set { Header.FromName = value; } }
        public string ToName { get { return Header.ToName; } set { Header.ToName = value; } }
        public string SendName { get { return Header.SendName; } set { Header.SendName = value; } }
        public string Subject { get { return Header.Subject; } set { Header.Subject = value; } }

        /// <summary>Shows an RTF file (such as the "no content" page) in the text view.</summary>
        public void LoadFTFFile(string path)
        {
            // A missing path is ignored and the current content stays.
            if (File.Exists(path))
            {
                richTextBoxMailTextBody.LoadFile(path);
            }
        }
    }

    /// <summary>The text view's box; Print draws one page of its text and returns the index after the last character drawn.</summary>
    public class CustomeRichTextBox : RichTextBox
    {
        public int Print(int charFrom, int charTo, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // charFrom and charTo must lie within Text, with charTo not below charFrom, or
            // Substring throws.
            string text = Text.Substring(charFrom, charTo - charFrom);
            int chars, lines;
            // MeasureString reports how many characters fit in the margin rectangle, and only
            // those are drawn. The return value lets the next page start there: with a range of 0
            // to 5000 and 1800 characters fitting, the next call starts at 1800.
            e.Graphics.MeasureString(text, Font, e.MarginBounds.Size, System.Drawing.StringFormat.GenericTypographic, out chars, out lines);
            e.Graphics.DrawString(text.Substring(0, chars), Font, System.Drawing.Brushes.Black, e.MarginBounds, System.Drawing.StringFormat.GenericTypographic);
            return charFrom + chars;
        }
    }
}
