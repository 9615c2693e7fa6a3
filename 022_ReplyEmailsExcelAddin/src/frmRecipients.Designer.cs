namespace ReplyEmailsExcelAddin
{
    partial class frmRecipients
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRecipients));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnSend = new System.Windows.Forms.Button();
            this.atRecipients = new DevComponents.AdvTree.AdvTree();
            this.chCheck = new DevComponents.AdvTree.ColumnHeader();
            this.chIsVaildRecipient = new DevComponents.AdvTree.ColumnHeader();
            this.chAddress = new DevComponents.AdvTree.ColumnHeader();
            this.chAlias = new DevComponents.AdvTree.ColumnHeader();
            this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            this.btnApply = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.atRecipients)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnSend
            // 
            resources.ApplyResources(this.btnSend, "btnSend");
            this.btnSend.Name = "btnSend";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // atRecipients
            // 
            this.atRecipients.AccessibleRole = System.Windows.Forms.AccessibleRole.SpinButton;
            this.atRecipients.AllowDrop = true;
            this.atRecipients.AllowUserToResizeColumns = false;
            this.atRecipients.BackColor = System.Drawing.SystemColors.Window;
            // 
            // 
            // 
            this.atRecipients.BackgroundStyle.Class = "TreeBorderKey";
            this.atRecipients.Columns.Add(this.chCheck);
            this.atRecipients.Columns.Add(this.chIsVaildRecipient);
            this.atRecipients.Columns.Add(this.chAddress);
            this.atRecipients.Columns.Add(this.chAlias);
            this.atRecipients.ExpandWidth = 4;
            this.atRecipients.GridColumnLines = false;
            resources.ApplyResources(this.atRecipients, "atRecipients");
            this.atRecipients.Name = "atRecipients";
            this.atRecipients.NodesConnector = this.nodeConnector1;
            this.atRecipients.NodeStyle = this.elementStyle1;
            this.atRecipients.PathSeparator = ";";
            this.atRecipients.Styles.Add(this.elementStyle1);
            this.atRecipients.AfterCellEditComplete += new DevComponents.AdvTree.CellEditEventHandler(this.atRecipients_AfterCellEditComplete);
            this.atRecipients.BeforeNodeSelect += new DevComponents.AdvTree.AdvTreeNodeCancelEventHandler(this.atRecipients_BeforeNodeSelect);
            this.atRecipients.BeforeCellEdit += new DevComponents.AdvTree.CellEditEventHandler(this.atRecipients_BeforeCellEdit);
            this.atRecipients.NodeClick += new DevComponents.AdvTree.TreeNodeMouseEventHandler(this.atRecipients_NodeClick);
            this.atRecipients.AfterCheck += new DevComponents.AdvTree.AdvTreeCellEventHandler(this.atRecipients_AfterCheck);
            // 
            // chCheck
            // 
            this.chCheck.ColumnName = "0";
            this.chCheck.Name = "chCheck";
            this.chCheck.Width.Absolute = 20;
            // 
            // chIsVaildRecipient
            // 
            this.chIsVaildRecipient.ColumnName = "1";
            this.chIsVaildRecipient.Image = global::ReplyEmailsExcelAddin.Properties.Resources.SortIco;
            this.chIsVaildRecipient.Name = "chIsVaildRecipient";
            this.chIsVaildRecipient.Width.Absolute = 18;
            // 
            // chAddress
            // 
            this.chAddress.ColumnName = "2";
            this.chAddress.ImageAlignment = DevComponents.AdvTree.eColumnImageAlignment.Right;
            this.chAddress.Name = "chAddress";
            this.chAddress.Text = "Address";
            this.chAddress.Width.Absolute = 200;
            // 
            // chAlias
            // 
            this.chAlias.ColumnName = "3";
            this.chAlias.Name = "chAlias";
            this.chAlias.Text = "Alias";
            this.chAlias.Width.Absolute = 100;
            // 
            // nodeConnector1
            // 
            this.nodeConnector1.LineColor = System.Drawing.SystemColors.ControlText;
            // 
            // elementStyle1
            // 
            this.elementStyle1.Name = "elementStyle1";
            this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // btnApply
            // 
            resources.ApplyResources(this.btnApply, "btnApply");
            this.btnApply.Name = "btnApply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // frmRecipients
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.atRecipients);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRecipients";
            this.ShowIcon = false;
            this.Shown += new System.EventHandler(this.frmRecipients_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.atRecipients)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnSend;
        private DevComponents.AdvTree.AdvTree atRecipients;
        private DevComponents.AdvTree.NodeConnector nodeConnector1;
        private DevComponents.DotNetBar.ElementStyle elementStyle1;
        private System.Windows.Forms.Button btnApply;
        private DevComponents.AdvTree.ColumnHeader chCheck;
        private DevComponents.AdvTree.ColumnHeader chIsVaildRecipient;
        private DevComponents.AdvTree.ColumnHeader chAddress;
        private DevComponents.AdvTree.ColumnHeader chAlias;
        private System.Windows.Forms.Label label1;
    }
}
