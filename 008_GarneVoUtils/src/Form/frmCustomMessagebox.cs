using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarneVo.Utils.Form
{
    /// <summary>
    /// A message with OK and a "Do not show this again" box: when it is checked, OK writes 1 under the
    /// value name given (per user, under the settings key), which the caller reads before showing it again.
    /// </summary>
    public class frmCustomMessagebox : System.Windows.Forms.Form
    {
        private readonly string _valueName;
        private readonly CheckBox chkDoNotShow;

        public frmCustomMessagebox(string message, string caption, string valueName)
        {
            _valueName = valueName;
            Label lblMessage = new Label { Text = message, Location = new Point(12, 12), Size = new Size(320, 48) };
            chkDoNotShow = new CheckBox { Text = "Do not show this again", Location = new Point(12, 66), Size = new Size(230, 20) };
            Button btnOK = new Button { Text = "OK", Location = new Point(257, 64), Size = new Size(75, 23), DialogResult = DialogResult.OK };
            btnOK.Click += (s, e) =>
            {
                if (chkDoNotShow.Checked)
                {
                    Helper.CurrentUser.SetValue(Properties.Settings.Default.regrootkey, _valueName, 1);
                }
                Close();
            };
            Controls.AddRange(new Control[] { lblMessage, chkDoNotShow, btnOK });
            AcceptButton = btnOK;
            Text = caption;
            ClientSize = new Size(344, 98);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
