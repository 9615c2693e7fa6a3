using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarneVo.Utils.Form
{
    /// <summary>
    /// A small modeless window with a caption and a running progress bar, shown while a long
    /// operation prepares or moves data. Cancel raises RequestCancel; the owner of the operation
    /// closes the window when it ends.
    /// </summary>
    public class frmPrepareDataProgressbar : System.Windows.Forms.Form
    {
        private Label lblCaption;
        private ProgressBar progressBar;
        private Button btnCancel;

        public event delegateRequestCancel RequestCancel;

        public frmPrepareDataProgressbar() : this("Preparing data, please wait...")
        {
        }

        public frmPrepareDataProgressbar(string caption)
        {
            lblCaption = new Label { Text = caption, Location = new Point(12, 12), Size = new Size(320, 20) };
            progressBar = new ProgressBar { Style = ProgressBarStyle.Marquee, Location = new Point(12, 38), Size = new Size(320, 18) };
            btnCancel = new Button { Text = "Cancel", Location = new Point(257, 66), Size = new Size(75, 23) };
            btnCancel.Click += (s, e) => RequestCancel?.Invoke();
            Controls.AddRange(new Control[] { lblCaption, progressBar, btnCancel });
            Text = caption;
            ClientSize = new Size(344, 100);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
        }
    }
}
