namespace ElteLor.PopupForm
{
    partial class SearchParticipant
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
            this.pnlSearch = new System.Windows.Forms.Panel();
            this.txtSearchMember = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.advTreeSearchResult = new DevComponents.AdvTree.AdvTree();
            this.labelLoading = new System.Windows.Forms.Label();
            this.nodeConnector3 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle3 = new DevComponents.DotNetBar.ElementStyle();
            this.btnSearchEmail = new DevComponents.DotNetBar.ButtonX();
            this.btnCancel = new DevComponents.DotNetBar.ButtonX();
            this.btnOK = new DevComponents.DotNetBar.ButtonX();
            this.pnlSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.advTreeSearchResult)).BeginInit();
            this.advTreeSearchResult.SuspendLayout();
            this.SuspendLayout();
            //
            // pnlSearch
            //
            this.pnlSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSearch.Controls.Add(this.txtSearchMember);
            this.pnlSearch.Controls.Add(this.advTreeSearchResult);
            this.pnlSearch.Location = new System.Drawing.Point(4, 2);
            this.pnlSearch.Name = "pnlSearch";
            this.pnlSearch.Size = new System.Drawing.Size(346, 350);
            this.pnlSearch.TabIndex = 4;
            //
            // txtSearchMember
            //
            this.txtSearchMember.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // 
            // 
            this.txtSearchMember.Border.Class = "TextBoxBorder";
            this.txtSearchMember.ButtonCustom.Image = global::ElteLor.Properties.Resources.search;
            this.txtSearchMember.ButtonCustom.Visible = true;
            this.txtSearchMember.ButtonCustom2.Image = global::ElteLor.Properties.Resources.cross;
            this.txtSearchMember.Location = new System.Drawing.Point(4, 6);
            this.txtSearchMember.MaxLength = 100;
            this.txtSearchMember.Name = "txtSearchMember";
            this.txtSearchMember.Size = new System.Drawing.Size(339, 22);
            this.txtSearchMember.TabIndex = 7;
            // 
            // 
            // 
            this.txtSearchMember.WatermarkFont = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtSearchMember.WatermarkText = "Input email address or domain";
            this.txtSearchMember.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSearchMember_KeyDown);
            this.txtSearchMember.ButtonCustom2Click += new System.EventHandler(this.txtSearchMember_ButtonCustom2Click);
            this.txtSearchMember.ButtonCustomClick += new System.EventHandler(this.txtSearchMember_ButtonCustomClick);
            this.txtSearchMember.TextChanged += new System.EventHandler(this.txtSearchMember_TextChanged);
            //
            // advTreeSearchResult
            //
            this.advTreeSearchResult.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
            this.advTreeSearchResult.AllowDrop = true;
            this.advTreeSearchResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.advTreeSearchResult.BackColor = System.Drawing.SystemColors.Window;
            // 
            // 
            // 
            this.advTreeSearchResult.BackgroundStyle.Class = "TreeBorderKey";
            this.advTreeSearchResult.Controls.Add(this.labelLoading);
            this.advTreeSearchResult.DragDropEnabled = false;
            this.advTreeSearchResult.Location = new System.Drawing.Point(3, 32);
            this.advTreeSearchResult.Name = "advTreeSearchResult";
            this.advTreeSearchResult.NodesConnector = this.nodeConnector3;
            this.advTreeSearchResult.NodeStyle = this.elementStyle3;
            this.advTreeSearchResult.PathSeparator = ";";
            this.advTreeSearchResult.Size = new System.Drawing.Size(340, 316);
            this.advTreeSearchResult.Styles.Add(this.elementStyle3);
            this.advTreeSearchResult.TabIndex = 3;
            this.advTreeSearchResult.Text = "advTree3";
            this.advTreeSearchResult.NodeDoubleClick += new DevComponents.AdvTree.TreeNodeMouseEventHandler(this.advTreeSearchResult_NodeDoubleClick);
            this.advTreeSearchResult.AfterCheck += new DevComponents.AdvTree.AdvTreeCellEventHandler(this.advTreeSearchResult_AfterCheck);
            //
            // labelLoading
            //
            this.labelLoading.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelLoading.AutoEllipsis = true;
            this.labelLoading.BackColor = System.Drawing.Color.Transparent;
            this.labelLoading.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Bold);
            this.labelLoading.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.labelLoading.Image = global::ElteLor.Properties.Resources.loading;
            this.labelLoading.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelLoading.Location = new System.Drawing.Point(90, 58);
            this.labelLoading.Name = "labelLoading";
            this.labelLoading.Size = new System.Drawing.Size(149, 148);
            this.labelLoading.TabIndex = 4;
            this.labelLoading.Text = "\r\n\r\n\r\n\r\nLoading...";
            this.labelLoading.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelLoading.Visible = false;
            //
            // nodeConnector3
            //
            this.nodeConnector3.LineColor = System.Drawing.SystemColors.ControlText;
            //
            // elementStyle3
            //
            this.elementStyle3.Name = "elementStyle3";
            this.elementStyle3.TextColor = System.Drawing.SystemColors.ControlText;
            //
            // btnSearchEmail
            //
            this.btnSearchEmail.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnSearchEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearchEmail.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnSearchEmail.Location = new System.Drawing.Point(109, 360);
            this.btnSearchEmail.Name = "btnSearchEmail";
            this.btnSearchEmail.Size = new System.Drawing.Size(75, 25);
            this.btnSearchEmail.TabIndex = 1;
            this.btnSearchEmail.Text = "Search";
            this.btnSearchEmail.Visible = false;
            this.btnSearchEmail.Click += new System.EventHandler(this.btnSearchEmail_Click);
            //
            // btnCancel
            //
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(271, 360);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            //
            // btnOK
            //
            this.btnOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(190, 360);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "Continue";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            //
            // SearchParticipant
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(354, 396);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSearchEmail);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.pnlSearch);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.MinimumSize = new System.Drawing.Size(362, 423);
            this.Name = "SearchParticipant";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Search Participant";
            this.Load += new System.EventHandler(this.SearchParticipant_Load);
            this.Shown += new System.EventHandler(this.SearchParticipant_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SearchParticipant_FormClosing);
            this.ResizeEnd += new System.EventHandler(this.SearchParticipant_ResizeEnd);
            this.pnlSearch.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.advTreeSearchResult)).EndInit();
            this.advTreeSearchResult.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.Panel pnlSearch;
        private DevComponents.DotNetBar.Controls.TextBoxX txtSearchMember;
        private DevComponents.DotNetBar.ButtonX btnSearchEmail;
        private DevComponents.AdvTree.AdvTree advTreeSearchResult;
        public System.Windows.Forms.Label labelLoading;
        private DevComponents.AdvTree.NodeConnector nodeConnector3;
        private DevComponents.DotNetBar.ElementStyle elementStyle3;
        private DevComponents.DotNetBar.ButtonX btnCancel;
        private DevComponents.DotNetBar.ButtonX btnOK;
    }
}
