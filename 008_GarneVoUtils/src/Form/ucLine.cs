using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace GarneVo.Utils.Form
{
    /// <summary>
    /// This User Control class represents a Divider Control, with an Text Label 
    /// </summary>
    public class ucLine : UserControl
    {
        /// <summary>
        /// Components container.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The Control that represents the line
        /// </summary>
        private Panel Linepanel;
        /// <summary>
        /// Title Label
        /// </summary>
        private Label lblTitle;

        /// <summary>
        /// Constructor
        /// </summary>
        public ucLine()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Method that is called every time the 'Title' label is resized, so it can resize 
        /// the 'Line' around it as necessary.
        /// </summary>
        /// <param name="sender">The triggering object.</param>
        /// <param name="e">An EventArgs.</param>
        private void lblTitle_Resize(object sender, EventArgs e)
        {
            // Any exception during layout is discarded, and the line keeps its previous bounds.
            try
            {
                // The control's height always follows the label's height. Assigning it raises
                // Resize again only when it changes, and that second pass finds it equal, so it
                // stops there.
                this.Height = lblTitle.Height;
                // The line starts 3 pixels to the right of the label, e.g. a label 29 wide at Left
                // 0 puts the line at 32.
                this.Linepanel.Left = this.lblTitle.Left + this.lblTitle.Width + 3;
                this.Linepanel.Width = this.Width - this.lblTitle.Width;
                // This centres the line vertically with integer division, e.g. (13 - 1) / 2 = 6.
                this.Linepanel.Top = (this.Height - this.Linepanel.Height) / 2;
            }
            catch
            { }
        }

        /// <summary>
        /// Method that is called every time the 'Control' is resized, so it can resize 
        /// the 'Line' around it as necessary.
        /// </summary>
        /// <param name="sender">The triggering object.</param>
        /// <param name="e">An EventArgs.</param>
        private void ucLine_Resize(object sender, EventArgs e)
        {
            // Same layout as lblTitle_Resize, so a width change from the parent also stretches the
            // line.
            try
            {
                this.Height = this.lblTitle.Height;
                this.Linepanel.Left = this.lblTitle.Left + this.lblTitle.Width + 3;
                this.Linepanel.Width = this.Width - this.lblTitle.Width;
                this.Linepanel.Top = (this.Height - this.Linepanel.Height) / 2;
            }
            catch
            { }
        }

        /// <summary>
        /// Method that is called every time the 'Control' is painted, so it can place 
        /// the 'Line' beside the "Title" label.
        /// </summary>
        /// <param name="sender">The triggering object.</param>
        /// <param name="e">A PaintEventArgs.</param>
        private void ucLine_Paint(object sender, PaintEventArgs e)
        {
            // Every paint repeats the same layout, so the line is placed beside the label even
            // before either Resize event has run.
            try
            {
                this.Height = lblTitle.Height;
                this.Linepanel.Left = this.lblTitle.Left + this.lblTitle.Width + 3;
                this.Linepanel.Width = this.Width - this.lblTitle.Width;
                this.Linepanel.Top = (this.Height - this.Linepanel.Height) / 2;
            }
            catch
            { }
        }

        /// <summary>
        /// Caption property.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string Caption
        {
            get
            {
                // The caption lives only in the label. Setting it resizes the auto-sized label,
                // which re-runs the line layout.
                return lblTitle.Text;
            }
            set
            {
                lblTitle.Text = value;
            }
        }

        /// <summary>
        /// Caption font style property.
        /// </summary>
        public bool CaptionBold
        {
            get
            {
                return this.Font.Bold;
            }
            set
            {
                // This replaces the whole Font with Tahoma 8, so any other family or size set
                // earlier is lost. The label inherits this font because it sets none of its own.
                if (value)
                {
                    this.Font = new Font("Tahoma", 8, FontStyle.Bold);
                }
                else
                {
                    this.Font = new Font("Tahoma", 8, FontStyle.Regular);
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">Boolean that holds the disposing resource.</param>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit dispose, never from the finalizer
            // path.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region " Component Designer generated code "

        /// <summary>
        /// Required method for Designer support - do not modify the contents of this method with
        /// the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Linepanel = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Linepanel
            // 
            this.Linepanel.BackColor = System.Drawing.Color.DarkGray;
            this.Linepanel.Location = new System.Drawing.Point(41, 7);
            this.Linepanel.Name = "Linepanel";
            this.Linepanel.Size = new System.Drawing.Size(112, 1);
            this.Linepanel.TabIndex = 0;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(29, 13);
            this.lblTitle.TabIndex = 1;
            this.lblTitle.Text = "label";
            this.lblTitle.Resize += new System.EventHandler(this.lblTitle_Resize);
            // 
            // ucLine
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.Linepanel);
            this.Font = new System.Drawing.Font("Tahoma", 8F);
            this.Name = "ucLine";
            this.Size = new System.Drawing.Size(436, 15);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ucLine_Paint);
            this.Resize += new System.EventHandler(this.ucLine_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
