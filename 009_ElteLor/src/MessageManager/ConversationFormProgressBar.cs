using System.Drawing;
using System.Windows.Forms;

namespace ElteLor.MessageManager
{
    /// <summary>
    /// The small window that shows how many mails of a conversation have been analysed before the
    /// conversation window opens.
    /// </summary>
    public class ConversationFormProgressBar : DevComponents.DotNetBar.Office2007Form
    {
        private readonly ProgressBar progressBar;

        public ConversationFormProgressBar()
        {
            progressBar = new ProgressBar { Location = new Point(12, 12), Size = new Size(300, 18) };
            Controls.Add(progressBar);
            Text = "Conversation";
            ClientSize = new Size(324, 42);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
        }

        public int Maximum
        {
            get { return progressBar.Maximum; }
            set { progressBar.Maximum = value; }
        }

        /// <summary>Sets the bar and lets it repaint (the analysis runs on the window's thread).</summary>
        public int Value
        {
            get { return progressBar.Value; }
            set { progressBar.Value = value; progressBar.Refresh(); }
        }
    }
}
