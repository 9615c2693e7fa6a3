namespace GarneVo.AnalyzeMail.Form
{
    partial class frmAnalyzeWizard
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；
        ///     否则为 false。</param>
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            GarneVo.Utils.ComponentResourceManager resources = new GarneVo.Utils.ComponentResourceManager(typeof(frmAnalyzeWizard));
            this.cobPersonalFolders = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.tvFolders = new System.Windows.Forms.TreeView();
            this.btnHelp = new DevComponents.DotNetBar.ButtonX();
            this.label1 = new System.Windows.Forms.Label();
            this.btnContinue = new DevComponents.DotNetBar.ButtonX();
            this.btnCancel = new DevComponents.DotNetBar.ButtonX();
            this.comboBoxEx_RecivedInOption = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.comboItem_30days = new DevComponents.Editors.ComboItem();
            this.comboItem_60days = new DevComponents.Editors.ComboItem();
            this.comboItem_All = new DevComponents.Editors.ComboItem();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.loadingPanel = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.loadingPicture = new System.Windows.Forms.PictureBox();
            this.loadingPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.loadingPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // cobPersonalFolders
            // 
            resources.ApplyResources(this.cobPersonalFolders, "cobPersonalFolders");
            this.cobPersonalFolders.DisplayMember = "Text";
            this.cobPersonalFolders.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cobPersonalFolders.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobPersonalFolders.FormattingEnabled = true;
            this.cobPersonalFolders.Name = "cobPersonalFolders";
            this.cobPersonalFolders.SelectedIndexChanged += new System.EventHandler(this.cobPersonalFolders_SelectedIndexChanged);
            // 
            // tvFolders
            // 
            resources.ApplyResources(this.tvFolders, "tvFolders");
            this.tvFolders.CheckBoxes = true;
            this.tvFolders.Cursor = System.Windows.Forms.Cursors.Default;
            this.tvFolders.Name = "tvFolders";
            this.tvFolders.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvFolders_AfterCheck);
            this.tvFolders.SizeChanged += new System.EventHandler(this.tvFolders_SizeChanged);
            // 
            // btnHelp
            // 
            this.btnHelp.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // btnContinue
            // 
            this.btnContinue.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.btnContinue, "btnContinue");
            this.btnContinue.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // comboBoxEx_RecivedInOption
            // 
            resources.ApplyResources(this.comboBoxEx_RecivedInOption, "comboBoxEx_RecivedInOption");
            this.comboBoxEx_RecivedInOption.DisplayMember = "Text";
            this.comboBoxEx_RecivedInOption.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxEx_RecivedInOption.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEx_RecivedInOption.FormattingEnabled = true;
            this.comboBoxEx_RecivedInOption.Items.AddRange(new object[] {
            this.comboItem_30days,
            this.comboItem_60days,
            this.comboItem_All});
            this.comboBoxEx_RecivedInOption.Name = "comboBoxEx_RecivedInOption";
            // 
            // comboItem_30days
            // 
            resources.ApplyResources(this.comboItem_30days, "comboItem_30days");
            // 
            // comboItem_60days
            // 
            resources.ApplyResources(this.comboItem_60days, "comboItem_60days");
            // 
            // comboItem_All
            // 
            resources.ApplyResources(this.comboItem_All, "comboItem_All");
            // 
            // labelX1
            // 
            resources.ApplyResources(this.labelX1, "labelX1");
            this.labelX1.Name = "labelX1";
            // 
            // loadingPanel
            // 
            resources.ApplyResources(this.loadingPanel, "loadingPanel");
            this.loadingPanel.BackColor = System.Drawing.Color.White;
            this.loadingPanel.Controls.Add(this.panel1);
            this.loadingPanel.Name = "loadingPanel";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.loadingPicture);
            this.panel1.Name = "panel1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // loadingPicture
            // 
            resources.ApplyResources(this.loadingPicture, "loadingPicture");
            this.loadingPicture.BackColor = System.Drawing.Color.White;
            this.loadingPicture.Image = global::GarneVo.AnalyzeMail.Properties.Resources.loading;
            this.loadingPicture.Name = "loadingPicture";
            this.loadingPicture.TabStop = false;
            // 
            // frmAnalyzeWizard
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.loadingPanel);
            this.Controls.Add(this.labelX1);
            this.Controls.Add(this.comboBoxEx_RecivedInOption);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnContinue);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tvFolders);
            this.Controls.Add(this.cobPersonalFolders);
            this.Controls.Add(this.btnHelp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "frmAnalyzeWizard";
            this.Load += new System.EventHandler(this.frmAnalyzeWizard_Load);
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.frmAnalyzeWizard_HelpButtonClicked);
            this.Shown += new System.EventHandler(this.frmAnalyzeWizard_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmAnalyzeWizard_FormClosed);
            this.loadingPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.loadingPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TreeView tvFolders;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cobPersonalFolders;
        private DevComponents.DotNetBar.ButtonX btnHelp;
        private System.Windows.Forms.Label label1;
        private DevComponents.DotNetBar.ButtonX btnContinue;
        private DevComponents.DotNetBar.ButtonX btnCancel;
        private DevComponents.DotNetBar.Controls.ComboBoxEx comboBoxEx_RecivedInOption;
        private DevComponents.Editors.ComboItem comboItem_30days;
        private DevComponents.Editors.ComboItem comboItem_60days;
        private DevComponents.Editors.ComboItem comboItem_All;
        private DevComponents.DotNetBar.LabelX labelX1;
        private System.Windows.Forms.Panel loadingPanel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox loadingPicture;
    }
}
