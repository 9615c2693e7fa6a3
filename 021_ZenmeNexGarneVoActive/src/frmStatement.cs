/*
 * A read-only statement dialog whose text, title and button caption come from the messages; its
 * single button both accepts and cancels the dialog.
 */
using System.Windows.Forms;

namespace ZenmeNex.GarneVo.Active
{
    /// <summary>
    /// The privacy statement that step 3 of the wizard links to.
    /// </summary>
    public partial class frmStatement : Form
    {
        public frmStatement()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.txtStatement = new TextBox();
            this.btnOK = new Button();
            this.SuspendLayout();
            this.txtStatement.Location = new System.Drawing.Point(12, 12);
            this.txtStatement.Size = new System.Drawing.Size(410, 250);
            this.txtStatement.Multiline = true;
            this.txtStatement.ReadOnly = true;
            this.txtStatement.ScrollBars = ScrollBars.Vertical;
            this.txtStatement.Text = Utils.GetMessage("StatementText");
            this.btnOK.Location = new System.Drawing.Point(347, 272);
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = Utils.GetMessage("60011");
            this.btnOK.DialogResult = DialogResult.OK;
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(434, 307);
            this.Controls.Add(this.txtStatement);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Utils.GetMessage("StatementTitle");
            this.ResumeLayout(false);
        }

        private TextBox txtStatement;
        private Button btnOK;
    }
}
