namespace GarneVo.ControlsLib.GridControls
{
    partial class ParticipantAdvTreeGrid
    {
        private System.ComponentModel.IContainer components;

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParticipantAdvTreeGrid));
            this.labelParticipantLoading = new System.Windows.Forms.Label();
            this.advTreeColumnRpcName = new DevComponents.AdvTree.ColumnHeader();
            this.advTreeColumnRpcSayText = new DevComponents.AdvTree.ColumnHeader();
            this.superTooltipParticipantsWithLink = new DevComponents.DotNetBar.SuperTooltip();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStripParticipant = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemViewProfile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemLatesEmailInConversation = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSendEmail = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemCopyEmailAddress = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemCopyPhoneNumber = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemAddBlacklist = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemRemoveBlacklist = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSpate_01 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemShowFrom = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSearchEmailsWithAddress = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSearchEmailsWithDomain = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemShowTo = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSearchToEmailsWithAddress = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSearchToEmailsWithDomain = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSpate_02 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemDelFrom = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDelEmailsFromThisPerson = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDelEmailsFromThisOrganization = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemCopyFrom = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemCopyFromPerson = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemCopyFromOrganization = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemCopyTo = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemCopyToPerson = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemCopyToOrganization = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemMoveFrom = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemMoveFromPerson = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemMoveFromOrganization = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemMoveTo = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemMoveToPerson = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemMoveToOrganization = new System.Windows.Forms.ToolStripMenuItem();
            this.barSearchParticipant = new DevComponents.DotNetBar.Bar();
            this.txtParticipantSearchKeyword = new DevComponents.DotNetBar.TextBoxItem();
            this.RowNormalStyle = new DevComponents.DotNetBar.ElementStyle();
            ((System.ComponentModel.ISupportInitialize)(this.advTreeGridControl)).BeginInit();
            this.advTreeGridControl.SuspendLayout();
            this.contextMenuStripParticipant.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barSearchParticipant)).BeginInit();
            this.SuspendLayout();
            // 
            // advTreeGridControl
            // 
            this.advTreeGridControl.BackgroundStyle.Class = "TreeBorderKey";
            this.advTreeGridControl.Columns.Add(this.advTreeColumnRpcName);
            this.advTreeGridControl.Columns.Add(this.advTreeColumnRpcSayText);
            this.advTreeGridControl.ContextMenuStrip = this.contextMenuStripParticipant;
            this.advTreeGridControl.Controls.Add(this.labelParticipantLoading);
            this.advTreeGridControl.DragDropEnabled = false;
            this.advTreeGridControl.ExpandWidth = 0;
            this.advTreeGridControl.GridColumnLines = false;
            this.advTreeGridControl.HideSelection = true;
            this.advTreeGridControl.ImageList = this.imageList1;
            this.advTreeGridControl.Location = new System.Drawing.Point(0, 23);
            this.advTreeGridControl.MultiSelect = true;
            this.advTreeGridControl.NodeSpacing = 0;
            this.advTreeGridControl.Size = new System.Drawing.Size(446, 130);
            this.advTreeGridControl.Styles.Add(this.RowNormalStyle);
            this.advTreeGridControl.NodeDoubleClick += new DevComponents.AdvTree.TreeNodeMouseEventHandler(this.advTreeGridControl_NodeDoubleClick);
            this.advTreeGridControl.AfterNodeSelect += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.advTreeGridControl_AfterNodeSelect);
            this.advTreeGridControl.Resize += new System.EventHandler(this.advTreeGridControl_Resize);
            this.advTreeGridControl.NodeClick += new DevComponents.AdvTree.TreeNodeMouseEventHandler(this.advTreeGridControl_NodeClick);
            // 
            // labelParticipantLoading
            // 
            this.labelParticipantLoading.AutoEllipsis = true;
            this.labelParticipantLoading.BackColor = System.Drawing.Color.Transparent;
            this.labelParticipantLoading.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Bold);
            this.labelParticipantLoading.ForeColor = System.Drawing.Color.FromArgb(0, 64, 0);
            this.labelParticipantLoading.Image = GarneVo.ControlsLib.Properties.Resources.loading;
            this.labelParticipantLoading.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelParticipantLoading.Location = new System.Drawing.Point(179, 30);
            this.labelParticipantLoading.Name = "labelParticipantLoading";
            this.labelParticipantLoading.Size = new System.Drawing.Size(88, 93);
            this.labelParticipantLoading.TabIndex = 3;
            this.labelParticipantLoading.Text = "\r\n\r\n\r\n\r\nLoading...";
            this.labelParticipantLoading.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // advTreeColumnRpcName
            // 
            this.advTreeColumnRpcName.Name = "advTreeColumnRpcName";
            this.advTreeColumnRpcName.Text = "Name";
            this.advTreeColumnRpcName.Width.Absolute = 150;
            // 
            // advTreeColumnRpcSayText
            // 
            this.advTreeColumnRpcSayText.Name = "advTreeColumnRpcSayText";
            this.advTreeColumnRpcSayText.Text = "Synopsis";
            this.advTreeColumnRpcSayText.Width.Absolute = 150;
            // 
            // superTooltipParticipantsWithLink
            // 
            this.superTooltipParticipantsWithLink.PositionBelowControl = false;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "user.png");
            this.imageList1.Images.SetKeyName(1, "userError.png");
            this.imageList1.Images.SetKeyName(2, "laseEmail.png");
            // 
            // contextMenuStripParticipant
            // 
            this.contextMenuStripParticipant.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemViewProfile,
            this.menuItemLatesEmailInConversation,
            this.menuItemSendEmail,
            this.menuItemCopyEmailAddress,
            this.menuItemCopyPhoneNumber,
            this.toolStripSeparator1,
            this.menuItemAddBlacklist,
            this.menuItemRemoveBlacklist,
            this.menuItemSpate_01,
            this.menuItemShowFrom,
            this.menuItemShowTo,
            this.menuItemSpate_02,
            this.menuItemDelFrom,
            this.toolStripSeparator2,
            this.menuItemCopyFrom,
            this.menuItemCopyTo,
            this.toolStripSeparator3,
            this.menuItemMoveFrom,
            this.menuItemMoveTo});
            this.contextMenuStripParticipant.Name = "contextMenuStripParticipant";
            this.contextMenuStripParticipant.Size = new System.Drawing.Size(257, 342);
            this.contextMenuStripParticipant.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripParticipant_Opening);
            // 
            // menuItemViewProfile
            // 
            this.menuItemViewProfile.Name = "menuItemViewProfile";
            this.menuItemViewProfile.Size = new System.Drawing.Size(256, 22);
            this.menuItemViewProfile.Text = "View Contact";
            this.menuItemViewProfile.Click += new System.EventHandler(this.menuItemViewProfile_Click);
            // 
            // menuItemLatesEmailInConversation
            // 
            this.menuItemLatesEmailInConversation.Name = "menuItemLatesEmailInConversation";
            this.menuItemLatesEmailInConversation.Size = new System.Drawing.Size(256, 22);
            this.menuItemLatesEmailInConversation.Text = "Latest Email in Conversation";
            this.menuItemLatesEmailInConversation.Click += new System.EventHandler(this.menuItemLatesEmailInConversation_Click);
            // 
            // menuItemSendEmail
            // 
            this.menuItemSendEmail.Name = "menuItemSendEmail";
            this.menuItemSendEmail.Size = new System.Drawing.Size(256, 22);
            this.menuItemSendEmail.Text = "&Send Email";
            this.menuItemSendEmail.Click += new System.EventHandler(this.menuItemSendEmail_Click);
            // 
            // menuItemCopyEmailAddress
            // 
            this.menuItemCopyEmailAddress.Name = "menuItemCopyEmailAddress";
            this.menuItemCopyEmailAddress.Size = new System.Drawing.Size(256, 22);
            this.menuItemCopyEmailAddress.Text = "&Copy Email Address";
            this.menuItemCopyEmailAddress.Click += new System.EventHandler(this.menuItemCopyEmailAddress_Click);
            // 
            // menuItemCopyPhoneNumber
            // 
            this.menuItemCopyPhoneNumber.Name = "menuItemCopyPhoneNumber";
            this.menuItemCopyPhoneNumber.Size = new System.Drawing.Size(256, 22);
            this.menuItemCopyPhoneNumber.Text = "&Copy Phone Numbers";
            this.menuItemCopyPhoneNumber.Click += new System.EventHandler(this.menuItemCopyPhoneNumber_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(253, 6);
            // 
            // menuItemAddBlacklist
            // 
            this.menuItemAddBlacklist.Name = "menuItemAddBlacklist";
            this.menuItemAddBlacklist.Size = new System.Drawing.Size(256, 22);
            this.menuItemAddBlacklist.Text = "AddBlacklist";
            this.menuItemAddBlacklist.Visible = false;
            this.menuItemAddBlacklist.Click += new System.EventHandler(this.menuItemAddBlacklist_Click);
            // 
            // menuItemRemoveBlacklist
            // 
            this.menuItemRemoveBlacklist.Name = "menuItemRemoveBlacklist";
            this.menuItemRemoveBlacklist.Size = new System.Drawing.Size(256, 22);
            this.menuItemRemoveBlacklist.Text = "RemoveBlacklist";
            this.menuItemRemoveBlacklist.Visible = false;
            this.menuItemRemoveBlacklist.Click += new System.EventHandler(this.menuItemRemoveBlacklist_Click);
            // 
            // menuItemSpate_01
            // 
            this.menuItemSpate_01.Name = "menuItemSpate_01";
            this.menuItemSpate_01.Size = new System.Drawing.Size(253, 6);
            this.menuItemSpate_01.Visible = false;
            // 
            // menuItemShowFrom
            // 
            this.menuItemShowFrom.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemSearchEmailsWithAddress,
            this.menuItemSearchEmailsWithDomain});
            this.menuItemShowFrom.Name = "menuItemShowFrom";
            this.menuItemShowFrom.Size = new System.Drawing.Size(256, 22);
            this.menuItemShowFrom.Text = "Show Emails && Attachment from";
            // 
            // menuItemSearchEmailsWithAddress
            // 
            this.menuItemSearchEmailsWithAddress.Name = "menuItemSearchEmailsWithAddress";
            this.menuItemSearchEmailsWithAddress.Size = new System.Drawing.Size(172, 22);
            this.menuItemSearchEmailsWithAddress.Text = "this Person";
            this.menuItemSearchEmailsWithAddress.Click += new System.EventHandler(this.menuItemSearchEmailsWithAddress_Click);
            // 
            // menuItemSearchEmailsWithDomain
            // 
            this.menuItemSearchEmailsWithDomain.Name = "menuItemSearchEmailsWithDomain";
            this.menuItemSearchEmailsWithDomain.Size = new System.Drawing.Size(172, 22);
            this.menuItemSearchEmailsWithDomain.Text = "this Organization";
            this.menuItemSearchEmailsWithDomain.Click += new System.EventHandler(this.menuItemSearchEmailsWithDomain_Click);
            // 
            // menuItemShowTo
            // 
            this.menuItemShowTo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemSearchToEmailsWithAddress,
            this.menuItemSearchToEmailsWithDomain});
            this.menuItemShowTo.Name = "menuItemShowTo";
            this.menuItemShowTo.Size = new System.Drawing.Size(256, 22);
            this.menuItemShowTo.Text = "Show Emails && Attachment to";
            // 
            // menuItemSearchToEmailsWithAddress
            // 
            this.menuItemSearchToEmailsWithAddress.Name = "menuItemSearchToEmailsWithAddress";
            this.menuItemSearchToEmailsWithAddress.Size = new System.Drawing.Size(172, 22);
            this.menuItemSearchToEmailsWithAddress.Text = "this Person";
            this.menuItemSearchToEmailsWithAddress.Click += new System.EventHandler(this.menuItemSearchToEmailsWithAddress_Click);
            // 
            // menuItemSearchToEmailsWithDomain
            // 
            this.menuItemSearchToEmailsWithDomain.Name = "menuItemSearchToEmailsWithDomain";
            this.menuItemSearchToEmailsWithDomain.Size = new System.Drawing.Size(172, 22);
            this.menuItemSearchToEmailsWithDomain.Text = "this Organization";
            this.menuItemSearchToEmailsWithDomain.Click += new System.EventHandler(this.menuItemSearchToEmailsWithDomain_Click);
            // 
            // menuItemSpate_02
            // 
            this.menuItemSpate_02.Name = "menuItemSpate_02";
            this.menuItemSpate_02.Size = new System.Drawing.Size(253, 6);
            // 
            // menuItemDelFrom
            // 
            this.menuItemDelFrom.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemDelEmailsFromThisPerson,
            this.menuItemDelEmailsFromThisOrganization});
            this.menuItemDelFrom.Name = "menuItemDelFrom";
            this.menuItemDelFrom.Size = new System.Drawing.Size(256, 22);
            this.menuItemDelFrom.Text = "Delete Emails && Attachment from";
            // 
            // menuItemDelEmailsFromThisPerson
            // 
            this.menuItemDelEmailsFromThisPerson.Name = "menuItemDelEmailsFromThisPerson";
            this.menuItemDelEmailsFromThisPerson.Size = new System.Drawing.Size(172, 22);
            this.menuItemDelEmailsFromThisPerson.Text = "this Person";
            this.menuItemDelEmailsFromThisPerson.Click += new System.EventHandler(this.menuItemDelEmailsFromThisPerson_Click);
            // 
            // menuItemDelEmailsFromThisOrganization
            // 
            this.menuItemDelEmailsFromThisOrganization.Name = "menuItemDelEmailsFromThisOrganization";
            this.menuItemDelEmailsFromThisOrganization.Size = new System.Drawing.Size(172, 22);
            this.menuItemDelEmailsFromThisOrganization.Text = "this Organization";
            this.menuItemDelEmailsFromThisOrganization.Click += new System.EventHandler(this.menuItemDelEmailsFromThisOrganization_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(253, 6);
            // 
            // menuItemCopyFrom
            // 
            this.menuItemCopyFrom.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemCopyFromPerson,
            this.menuItemCopyFromOrganization});
            this.menuItemCopyFrom.Name = "menuItemCopyFrom";
            this.menuItemCopyFrom.Size = new System.Drawing.Size(256, 22);
            this.menuItemCopyFrom.Text = "Copy to Folder - Emails from ";
            // 
            // menuItemCopyFromPerson
            // 
            this.menuItemCopyFromPerson.Name = "menuItemCopyFromPerson";
            this.menuItemCopyFromPerson.Size = new System.Drawing.Size(172, 22);
            this.menuItemCopyFromPerson.Text = "this Person";
            this.menuItemCopyFromPerson.Click += new System.EventHandler(this.menuItemCopyFromPerson_Click);
            // 
            // menuItemCopyFromOrganization
            // 
            this.menuItemCopyFromOrganization.Name = "menuItemCopyFromOrganization";
            this.menuItemCopyFromOrganization.Size = new System.Drawing.Size(172, 22);
            this.menuItemCopyFromOrganization.Text = "this Organization";
            this.menuItemCopyFromOrganization.Click += new System.EventHandler(this.menuItemCopyFromOrganization_Click);
            // 
            // menuItemCopyTo
            // 
            this.menuItemCopyTo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemCopyToPerson,
            this.menuItemCopyToOrganization});
            this.menuItemCopyTo.Name = "menuItemCopyTo";
            this.menuItemCopyTo.Size = new System.Drawing.Size(256, 22);
            this.menuItemCopyTo.Text = "Copy to Folder - Emails to";
            // 
            // menuItemCopyToPerson
            // 
            this.menuItemCopyToPerson.Name = "menuItemCopyToPerson";
            this.menuItemCopyToPerson.Size = new System.Drawing.Size(172, 22);
            this.menuItemCopyToPerson.Text = "this Person";
            this.menuItemCopyToPerson.Click += new System.EventHandler(this.menuItemCopyToPerson_Click);
            // 
            // menuItemCopyToOrganization
            // 
            this.menuItemCopyToOrganization.Name = "menuItemCopyToOrganization";
            this.menuItemCopyToOrganization.Size = new System.Drawing.Size(172, 22);
            this.menuItemCopyToOrganization.Text = "this Organization";
            this.menuItemCopyToOrganization.Click += new System.EventHandler(this.menuItemCopyToOrganization_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(253, 6);
            // 
            // menuItemMoveFrom
            // 
            this.menuItemMoveFrom.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemMoveFromPerson,
            this.menuItemMoveFromOrganization});
            this.menuItemMoveFrom.Name = "menuItemMoveFrom";
            this.menuItemMoveFrom.Size = new System.Drawing.Size(256, 22);
            this.menuItemMoveFrom.Text = "Move to Folder - Emails from";
            // 
            // menuItemMoveFromPerson
            // 
            this.menuItemMoveFromPerson.Name = "menuItemMoveFromPerson";
            this.menuItemMoveFromPerson.Size = new System.Drawing.Size(172, 22);
            this.menuItemMoveFromPerson.Text = "this Person";
            this.menuItemMoveFromPerson.Click += new System.EventHandler(this.menuItemMoveFromPerson_Click);
            // 
            // menuItemMoveFromOrganization
            // 
            this.menuItemMoveFromOrganization.Name = "menuItemMoveFromOrganization";
            this.menuItemMoveFromOrganization.Size = new System.Drawing.Size(172, 22);
            this.menuItemMoveFromOrganization.Text = "this Organization";
            this.menuItemMoveFromOrganization.Click += new System.EventHandler(this.menuItemMoveFromOrganization_Click);
            // 
            // menuItemMoveTo
            // 
            this.menuItemMoveTo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemMoveToPerson,
            this.menuItemMoveToOrganization});
            this.menuItemMoveTo.Name = "menuItemMoveTo";
            this.menuItemMoveTo.Size = new System.Drawing.Size(256, 22);
            this.menuItemMoveTo.Text = "Move to Folder Emails to";
            // 
            // menuItemMoveToPerson
            // 
            this.menuItemMoveToPerson.Name = "menuItemMoveToPerson";
            this.menuItemMoveToPerson.Size = new System.Drawing.Size(172, 22);
            this.menuItemMoveToPerson.Text = "this Person";
            this.menuItemMoveToPerson.Click += new System.EventHandler(this.menuItemMoveToPerson_Click);
            // 
            // menuItemMoveToOrganization
            // 
            this.menuItemMoveToOrganization.Name = "menuItemMoveToOrganization";
            this.menuItemMoveToOrganization.Size = new System.Drawing.Size(172, 22);
            this.menuItemMoveToOrganization.Text = "this Organization";
            this.menuItemMoveToOrganization.Click += new System.EventHandler(this.menuItemMoveToOrganization_Click);
            // 
            // barSearchParticipant
            // 
            this.barSearchParticipant.Dock = System.Windows.Forms.DockStyle.Top;
            this.barSearchParticipant.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.barSearchParticipant.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.txtParticipantSearchKeyword});
            this.barSearchParticipant.Location = new System.Drawing.Point(0, 0);
            this.barSearchParticipant.Name = "barSearchParticipant";
            this.barSearchParticipant.PaddingBottom = 0;
            this.barSearchParticipant.PaddingLeft = 0;
            this.barSearchParticipant.PaddingRight = 0;
            this.barSearchParticipant.PaddingTop = 0;
            this.barSearchParticipant.RoundCorners = false;
            this.barSearchParticipant.Size = new System.Drawing.Size(446, 23);
            this.barSearchParticipant.Stretch = true;
            this.barSearchParticipant.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.barSearchParticipant.TabIndex = 62;
            this.barSearchParticipant.TabStop = false;
            this.barSearchParticipant.Text = "bar4";
            this.barSearchParticipant.Visible = false;
            // 
            // txtParticipantSearchKeyword
            // 
            this.txtParticipantSearchKeyword.ButtonCustom.Image = GarneVo.ControlsLib.Properties.Resources.search;
            this.txtParticipantSearchKeyword.ButtonCustom.Visible = true;
            this.txtParticipantSearchKeyword.ButtonCustom2.Image = GarneVo.ControlsLib.Properties.Resources.cross;
            this.txtParticipantSearchKeyword.MaxLength = 20;
            this.txtParticipantSearchKeyword.Name = "txtParticipantSearchKeyword";
            this.txtParticipantSearchKeyword.Stretch = true;
            this.txtParticipantSearchKeyword.WatermarkColor = System.Drawing.SystemColors.GrayText;
            this.txtParticipantSearchKeyword.WatermarkFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic);
            this.txtParticipantSearchKeyword.WatermarkText = "Input Search Text";
            this.txtParticipantSearchKeyword.ButtonCustomClick += new System.EventHandler(this.txtParticipantSearchKeyword_ButtonCustomClick);
            this.txtParticipantSearchKeyword.LostFocus += new System.EventHandler(this.txtParticipantSearchKeyword_LostFocus);
            this.txtParticipantSearchKeyword.GotFocus += new System.EventHandler(this.txtParticipantSearchKeyword_GotFocus);
            this.txtParticipantSearchKeyword.ButtonCustom2Click += new System.EventHandler(this.txtParticipantSearchKeyword_ButtonCustom2Click);
            // 
            // RowNormalStyle
            // 
            this.RowNormalStyle.Font = new System.Drawing.Font("Microsoft YaHei", 8.25F);
            this.RowNormalStyle.Name = "RowNormalStyle";
            this.RowNormalStyle.PaddingBottom = 1;
            this.RowNormalStyle.PaddingLeft = 1;
            this.RowNormalStyle.PaddingRight = 1;
            this.RowNormalStyle.PaddingTop = 1;
            // 
            // ParticipantAdvTreeGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.barSearchParticipant);
            this.Name = "ParticipantAdvTreeGrid";
            this.Size = new System.Drawing.Size(446, 153);
            this.SizeChanged += new System.EventHandler(this.ParticipantAdvTreeGrid_SizeChanged);
            this.Controls.SetChildIndex(this.barSearchParticipant, 0);
            this.Controls.SetChildIndex(this.advTreeGridControl, 0);
            ((System.ComponentModel.ISupportInitialize)(this.advTreeGridControl)).EndInit();
            this.advTreeGridControl.ResumeLayout(false);
            this.contextMenuStripParticipant.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barSearchParticipant)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.Label labelParticipantLoading;
        private DevComponents.AdvTree.ColumnHeader advTreeColumnRpcName;
        private DevComponents.AdvTree.ColumnHeader advTreeColumnRpcSayText;
        private DevComponents.DotNetBar.SuperTooltip superTooltipParticipantsWithLink;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripParticipant;
        private System.Windows.Forms.ToolStripMenuItem menuItemViewProfile;
        private System.Windows.Forms.ToolStripMenuItem menuItemLatesEmailInConversation;
        private System.Windows.Forms.ToolStripMenuItem menuItemSendEmail;
        private System.Windows.Forms.ToolStripMenuItem menuItemCopyEmailAddress;
        private System.Windows.Forms.ToolStripMenuItem menuItemCopyPhoneNumber;
        private System.Windows.Forms.ToolStripSeparator menuItemSpate_01;
        private System.Windows.Forms.ToolStripSeparator menuItemSpate_02;
        private System.Windows.Forms.ToolStripMenuItem menuItemShowFrom;
        private System.Windows.Forms.ToolStripMenuItem menuItemSearchEmailsWithAddress;
        private System.Windows.Forms.ToolStripMenuItem menuItemSearchEmailsWithDomain;
        private System.Windows.Forms.ToolStripMenuItem menuItemShowTo;
        private System.Windows.Forms.ToolStripMenuItem menuItemSearchToEmailsWithAddress;
        private System.Windows.Forms.ToolStripMenuItem menuItemSearchToEmailsWithDomain;
        private System.Windows.Forms.ToolStripMenuItem menuItemDelFrom;
        private System.Windows.Forms.ToolStripMenuItem menuItemDelEmailsFromThisPerson;
        private System.Windows.Forms.ToolStripMenuItem menuItemDelEmailsFromThisOrganization;
        private DevComponents.DotNetBar.Bar barSearchParticipant;
        private DevComponents.DotNetBar.TextBoxItem txtParticipantSearchKeyword;
        private DevComponents.DotNetBar.ElementStyle RowNormalStyle;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem menuItemAddBlacklist;
        private System.Windows.Forms.ToolStripMenuItem menuItemRemoveBlacklist;
        private System.Windows.Forms.ToolStripMenuItem menuItemCopyFrom;
        private System.Windows.Forms.ToolStripMenuItem menuItemCopyFromPerson;
        private System.Windows.Forms.ToolStripMenuItem menuItemCopyFromOrganization;
        private System.Windows.Forms.ToolStripMenuItem menuItemCopyTo;
        private System.Windows.Forms.ToolStripMenuItem menuItemCopyToPerson;
        private System.Windows.Forms.ToolStripMenuItem menuItemCopyToOrganization;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem menuItemMoveFrom;
        private System.Windows.Forms.ToolStripMenuItem menuItemMoveTo;
        private System.Windows.Forms.ToolStripMenuItem menuItemMoveFromPerson;
        private System.Windows.Forms.ToolStripMenuItem menuItemMoveFromOrganization;
        private System.Windows.Forms.ToolStripMenuItem menuItemMoveToPerson;
        private System.Windows.Forms.ToolStripMenuItem menuItemMoveToOrganization;
    }
}
