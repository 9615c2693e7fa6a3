namespace ElteLor.CEMModeManager
{
    partial class CustomRelatedModeManage
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomRelatedModeManage));
            this.listViewExCustomMode = new DevComponents.DotNetBar.Controls.ListViewEx();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.openOwnerEmailToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tryToSearchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnTryCondition = new DevComponents.DotNetBar.ButtonX();
            this.txtConditionString = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.btnSave = new DevComponents.DotNetBar.ButtonX();
            this.btnDel = new DevComponents.DotNetBar.ButtonX();
            this.btnClose = new DevComponents.DotNetBar.ButtonX();
            this.lblSetConditionString = new DevComponents.DotNetBar.LabelX();
            this.ucLine1 = new GarneVo.Utils.Form.ucLine();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.lklReset = new System.Windows.Forms.LinkLabel();
            this.labelX2 = new DevComponents.DotNetBar.LabelX();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewExCustomMode
            // 
            this.listViewExCustomMode.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // 
            // 
            this.listViewExCustomMode.Border.Class = "ListViewBorder";
            this.listViewExCustomMode.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listViewExCustomMode.ContextMenuStrip = this.contextMenuStrip1;
            this.listViewExCustomMode.FullRowSelect = true;
            this.listViewExCustomMode.Location = new System.Drawing.Point(8, 25);
            this.listViewExCustomMode.MultiSelect = false;
            this.listViewExCustomMode.Name = "listViewExCustomMode";
            this.listViewExCustomMode.ShowGroups = false;
            this.listViewExCustomMode.Size = new System.Drawing.Size(369, 195);
            this.listViewExCustomMode.SmallImageList = this.imageList1;
            this.listViewExCustomMode.TabIndex = 1;
            this.listViewExCustomMode.UseCompatibleStateImageBehavior = false;
            this.listViewExCustomMode.View = System.Windows.Forms.View.Details;
            this.listViewExCustomMode.SelectedIndexChanged += new System.EventHandler(this.listViewExCustomMode_SelectedIndexChanged);
            this.listViewExCustomMode.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listViewExCustomMode_ItemSelectionChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Condition";
            this.columnHeader1.Width = 180;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Subjects";
            this.columnHeader2.Width = 175;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openOwnerEmailToolStripMenuItem,
            this.tryToSearchToolStripMenuItem,
            this.deleteToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(167, 70);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // openOwnerEmailToolStripMenuItem
            // 
            this.openOwnerEmailToolStripMenuItem.Name = "openOwnerEmailToolStripMenuItem";
            this.openOwnerEmailToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.openOwnerEmailToolStripMenuItem.Text = "Open Owner Email";
            this.openOwnerEmailToolStripMenuItem.Click += new System.EventHandler(this.openOwnerEmailToolStripMenuItem_Click);
            // 
            // tryToSearchToolStripMenuItem
            // 
            this.tryToSearchToolStripMenuItem.Name = "tryToSearchToolStripMenuItem";
            this.tryToSearchToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.tryToSearchToolStripMenuItem.Text = "Test";
            this.tryToSearchToolStripMenuItem.Click += new System.EventHandler(this.tryToSearchToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "redflag.png");
            // 
            // btnTryCondition
            // 
            this.btnTryCondition.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTryCondition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTryCondition.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnTryCondition.Location = new System.Drawing.Point(386, 258);
            this.btnTryCondition.Name = "btnTryCondition";
            this.btnTryCondition.Size = new System.Drawing.Size(75, 23);
            this.btnTryCondition.TabIndex = 8;
            this.btnTryCondition.Text = "Test";
            this.btnTryCondition.Click += new System.EventHandler(this.btnTryCondition_Click);
            // 
            // txtConditionString
            // 
            this.txtConditionString.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // 
            // 
            this.txtConditionString.Border.Class = "TextBoxBorder";
            this.txtConditionString.Location = new System.Drawing.Point(8, 258);
            this.txtConditionString.MaxLength = 100;
            this.txtConditionString.Name = "txtConditionString";
            this.txtConditionString.Size = new System.Drawing.Size(369, 21);
            this.txtConditionString.TabIndex = 7;
            // 
            // btnSave
            // 
            this.btnSave.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnSave.Location = new System.Drawing.Point(386, 289);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 10;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnDel
            // 
            this.btnDel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDel.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnDel.Location = new System.Drawing.Point(386, 25);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(75, 23);
            this.btnDel.TabIndex = 2;
            this.btnDel.Text = "Delete";
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // btnClose
            // 
            this.btnClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(386, 56);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close";
            // 
            // lblSetConditionString
            // 
            this.lblSetConditionString.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblSetConditionString.AutoSize = true;
            this.lblSetConditionString.Location = new System.Drawing.Point(8, 281);
            this.lblSetConditionString.Name = "lblSetConditionString";
            this.lblSetConditionString.Size = new System.Drawing.Size(163, 16);
            this.lblSetConditionString.TabIndex = 9;
            this.lblSetConditionString.Text = "<i>For example: Project Status Report</i>";
            this.lblSetConditionString.Click += new System.EventHandler(this.lblSetConditionString_Click);
            // 
            // ucLine1
            // 
            this.ucLine1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ucLine1.BackColor = System.Drawing.Color.Transparent;
            this.ucLine1.Caption = "";
            this.ucLine1.CaptionBold = false;
            this.ucLine1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.ucLine1.ForeColor = System.Drawing.Color.MidnightBlue;
            this.ucLine1.Location = new System.Drawing.Point(3, 226);
            this.ucLine1.Name = "ucLine1";
            this.ucLine1.Size = new System.Drawing.Size(458, 13);
            this.ucLine1.TabIndex = 4;
            this.ucLine1.TabStop = false;
            // 
            // labelX1
            // 
            this.labelX1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelX1.AutoSize = true;
            this.labelX1.Location = new System.Drawing.Point(8, 240);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(188, 17);
            this.labelX1.TabIndex = 5;
            this.labelX1.Text = "Modify condition string for searching";
            // 
            // lklReset
            // 
            this.lklReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lklReset.AutoSize = true;
            this.lklReset.Location = new System.Drawing.Point(341, 240);
            this.lklReset.Name = "lklReset";
            this.lklReset.Size = new System.Drawing.Size(35, 13);
            this.lklReset.TabIndex = 6;
            this.lklReset.TabStop = true;
            this.lklReset.Text = "Reset";
            this.lklReset.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lklReset_LinkClicked);
            // 
            // labelX2
            // 
            this.labelX2.AutoSize = true;
            this.labelX2.Location = new System.Drawing.Point(7, 6);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new System.Drawing.Size(93, 17);
            this.labelX2.TabIndex = 0;
            this.labelX2.Text = "Subject Mask List";
            // 
            // CustomRelatedModeManage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(468, 322);
            this.Controls.Add(this.labelX2);
            this.Controls.Add(this.lklReset);
            this.Controls.Add(this.labelX1);
            this.Controls.Add(this.ucLine1);
            this.Controls.Add(this.lblSetConditionString);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnDel);
            this.Controls.Add(this.txtConditionString);
            this.Controls.Add(this.btnTryCondition);
            this.Controls.Add(this.listViewExCustomMode);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.MinimumSize = new System.Drawing.Size(474, 347);
            this.Name = "CustomRelatedModeManage";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Setup Subject Mask";
            this.Load += new System.EventHandler(this.CustomRelatedModeManage_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CustomRelatedModeManage_FormClosing);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevComponents.DotNetBar.Controls.ListViewEx listViewExCustomMode;
        private DevComponents.DotNetBar.ButtonX btnTryCondition;
        private DevComponents.DotNetBar.Controls.TextBoxX txtConditionString;
        private DevComponents.DotNetBar.ButtonX btnSave;
        private DevComponents.DotNetBar.ButtonX btnDel;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem openOwnerEmailToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tryToSearchToolStripMenuItem;
        private System.Windows.Forms.ImageList imageList1;
        private DevComponents.DotNetBar.ButtonX btnClose;
        private DevComponents.DotNetBar.LabelX lblSetConditionString;
        private GarneVo.Utils.Form.ucLine ucLine1;
        private DevComponents.DotNetBar.LabelX labelX1;
        private System.Windows.Forms.LinkLabel lklReset;
        private DevComponents.DotNetBar.LabelX labelX2;

    }
}
