namespace ElteLor.PanelContainer
{
    partial class XPanelContainer
    {
        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            GarneVo.Utils.ComponentResourceManager resources = new GarneVo.Utils.ComponentResourceManager(typeof(XPanelContainer));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.TopBannerPanelEx = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.btnShowVipQueues = new DevComponents.DotNetBar.ButtonX();
            this.panel1 = new System.Windows.Forms.Panel();
            this.barMenu = new DevComponents.DotNetBar.Bar();
            this.mainMenuButtons = new DevComponents.DotNetBar.ButtonItem();
            this.menuTopRelatedEmailMode = new DevComponents.DotNetBar.ButtonItem();
            this.menuTopConversationSmailMode = new DevComponents.DotNetBar.ButtonItem();
            this.menuTopConversationMediumMode = new DevComponents.DotNetBar.ButtonItem();
            this.menuTopConversationLargeMode = new DevComponents.DotNetBar.ButtonItem();
            this.menuTopConversationSetMode = new DevComponents.DotNetBar.ButtonItem();
            this.menuConversationDisplayFormat = new DevComponents.DotNetBar.ButtonItem();
            this.menuTextMode = new DevComponents.DotNetBar.ButtonItem();
            this.menuHtmlMode = new DevComponents.DotNetBar.ButtonItem();
            this.menuPanelDisplayMode = new DevComponents.DotNetBar.ButtonItem();
            this.menuStartedMode = new DevComponents.DotNetBar.ButtonItem();
            this.menuPockedSizeMode = new DevComponents.DotNetBar.ButtonItem();
            this.menuAEMOrder = new DevComponents.DotNetBar.ButtonItem();
            this.menuDisplayQueuePanel = new DevComponents.DotNetBar.ButtonItem();
            this.menuContactManager = new DevComponents.DotNetBar.ButtonItem();
            this.menuTomCustomModeManager = new DevComponents.DotNetBar.ButtonItem();
            this.menuPriorityQueueManager = new DevComponents.DotNetBar.ButtonItem();
            this.panel5 = new System.Windows.Forms.Panel();
            this.btnAnalyzeComplated = new DevComponents.DotNetBar.ButtonX();
            this.btnAnalyzing = new DevComponents.DotNetBar.ButtonX();
            this.pictureBoxAnalyzeGif = new System.Windows.Forms.PictureBox();
            this.btnCollapsePanel = new DevComponents.DotNetBar.ButtonX();
            this.btnHidePanel = new DevComponents.DotNetBar.ButtonX();
            this.contextMenuStripContent = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.replyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.replyAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.copySelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.delConversationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.node1 = new DevComponents.AdvTree.Node();
            this.ExpandedFacepanelEx = new DevComponents.DotNetBar.PanelEx();
            this.reflectionImage5 = new DevComponents.DotNetBar.Controls.ReflectionImage();
            this.reflectionImage4 = new DevComponents.DotNetBar.Controls.ReflectionImage();
            this.reflectionImage3 = new DevComponents.DotNetBar.Controls.ReflectionImage();
            this.reflectionImage2 = new DevComponents.DotNetBar.Controls.ReflectionImage();
            this.reflectionImage1 = new DevComponents.DotNetBar.Controls.ReflectionImage();
            this.backPanelEx = new DevComponents.DotNetBar.PanelEx();
            this.topPanelEx = new DevComponents.DotNetBar.PanelEx();
            this.ribbonClientPanel1 = new DevComponents.DotNetBar.Ribbon.RibbonClientPanel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.btnPopuOutConversation = new DevComponents.DotNetBar.LabelX();
            this.btnSearchContentHtml = new DevComponents.DotNetBar.ButtonX();
            this.btnContentHtml = new DevComponents.DotNetBar.ButtonX();
            this.advTreeGridReplyItems = new GarneVo.ControlsLib.GridControls.RelatedEmailAdvTreeGrid();
            this.ContentTitlepanelEx = new DevComponents.DotNetBar.PanelEx();
            this.replIteeLable2 = new DevComponents.DotNetBar.LabelX();
            this.btnSearchContentTxt = new DevComponents.DotNetBar.ButtonX();
            this.imageContentTextTitle = new DevComponents.DotNetBar.Controls.ReflectionImage();
            this.btnContentText = new DevComponents.DotNetBar.ButtonX();
            this.BackContentTitlepanelEx = new DevComponents.DotNetBar.PanelEx();
            this.ReplyItemslabel = new DevComponents.DotNetBar.LabelX();
            this.imageContentHtmlTitle = new DevComponents.DotNetBar.Controls.ReflectionImage();
            this.ParticipantexpandableSplitter = new DevComponents.DotNetBar.ExpandableSplitter();
            this.ParticipantpanelEx = new DevComponents.DotNetBar.PanelEx();
            this.ParticipantPanel = new DevComponents.DotNetBar.PanelEx();
            this.ParticipantPanelContainer = new DevComponents.DotNetBar.PanelEx();
            this.advTreeGridParticipant = new GarneVo.ControlsLib.GridControls.ParticipantAdvTreeGrid();
            this.ParticipantPanelTitle = new DevComponents.DotNetBar.PanelEx();
            this.Participantlabel = new DevComponents.DotNetBar.LabelX();
            this.ParticipantreflectionImage = new DevComponents.DotNetBar.Controls.ReflectionImage();
            this.btnSearchParticipants = new DevComponents.DotNetBar.ButtonX();
            this.btnParticipantZoom = new DevComponents.DotNetBar.ButtonX();
            this.btnParticipantClose = new DevComponents.DotNetBar.ButtonX();
            this.panelLoading = new System.Windows.Forms.Panel();
            this.labelLoading = new System.Windows.Forms.Label();
            this.TopContentPanelEx = new DevComponents.DotNetBar.PanelEx();
            this.ContentpanelEx = new System.Windows.Forms.Panel();
            this.conversationText = new GarneVo.ControlsLib.ConversationBrowser.ConversationTextBrowser();
            this.BackContentpanelEx = new DevComponents.DotNetBar.PanelEx();
            this.panel3 = new System.Windows.Forms.Panel();
            this.conversationHtml = new GarneVo.ControlsLib.ConversationBrowser.ConversationHtmlBrowser();
            this.RelatedEmailsexpandableSplitter = new DevComponents.DotNetBar.ExpandableSplitter();
            this.RelatedEmailsPanelEx = new DevComponents.DotNetBar.PanelEx();
            this.RelatedEmailsPanel = new DevComponents.DotNetBar.PanelEx();
            this.RelatedEmailsPanelContainer = new DevComponents.DotNetBar.PanelEx();
            this.advTreeGridRelatedEmail = new GarneVo.ControlsLib.GridControls.RelatedEmailAdvTreeGrid();
            this.RelatedEmailsPanelTitle = new DevComponents.DotNetBar.PanelEx();
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.menuRelatedEmailMode = new DevComponents.DotNetBar.ButtonItem();
            this.menuConversationSmailMode = new DevComponents.DotNetBar.ButtonItem();
            this.menuConversationMediumMode = new DevComponents.DotNetBar.ButtonItem();
            this.menuConversationLargeMode = new DevComponents.DotNetBar.ButtonItem();
            this.menuConversationSetMode = new DevComponents.DotNetBar.ButtonItem();
            this.btnSearchRelatedEmail = new DevComponents.DotNetBar.ButtonX();
            this.RelatedEmailsreflectionImage = new DevComponents.DotNetBar.Controls.ReflectionImage();
            this.btnRelatedEmailZoom = new DevComponents.DotNetBar.ButtonX();
            this.btnRelatedEmailsClose = new DevComponents.DotNetBar.ButtonX();
            this.AttachmentexpandableSplitter = new DevComponents.DotNetBar.ExpandableSplitter();
            this.AttachmentsPanelEx = new DevComponents.DotNetBar.PanelEx();
            this.AttachmentsPanel = new DevComponents.DotNetBar.PanelEx();
            this.AttachmentsPanelContainer = new DevComponents.DotNetBar.PanelEx();
            this.advTreeGridAttachment = new GarneVo.ControlsLib.GridControls.AttachmentAdvTreeGrid();
            this.AttachmentsPanelTitle = new DevComponents.DotNetBar.PanelEx();
            this.Attachmentslabel = new DevComponents.DotNetBar.LabelX();
            this.AttachmentsreflectionImage = new DevComponents.DotNetBar.Controls.ReflectionImage();
            this.btnSearchAttachments = new DevComponents.DotNetBar.ButtonX();
            this.btnAttachmentZoom = new DevComponents.DotNetBar.ButtonX();
            this.btnAttachmentClose = new DevComponents.DotNetBar.ButtonX();
            this.PockedSizeModeExpandableSplitter = new DevComponents.DotNetBar.ExpandableSplitter();
            this.PockedSizeModePanelEx = new DevComponents.DotNetBar.PanelEx();
            this.PockedSizeModeTabControl = new DevComponents.DotNetBar.TabControl();
            this.TabControlPanel_Participant = new DevComponents.DotNetBar.TabControlPanel();
            this.tabItemParticipant = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel_Emails = new DevComponents.DotNetBar.TabControlPanel();
            this.tabItemEmails = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel_Attachments = new DevComponents.DotNetBar.TabControlPanel();
            this.tabItemAttachments = new DevComponents.DotNetBar.TabItem(this.components);
            this.QuickReplayexpandableSplitter = new DevComponents.DotNetBar.ExpandableSplitter();
            this.QuickReplypanelEx = new DevComponents.DotNetBar.PanelEx();
            this.textBoxQuickReplayContent = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.btnSend = new DevComponents.DotNetBar.ButtonX();
            this.buttonItem_Reply = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem_ReplyAll = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem_DisplayView = new DevComponents.DotNetBar.ButtonItem();
            this.bar2 = new DevComponents.DotNetBar.Bar();
            this.btnPopOutFullConversation = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem1 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem3 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem2 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem4 = new DevComponents.DotNetBar.ButtonItem();
            this.BannerPanel = new System.Windows.Forms.Panel();
            this.menuRelatedEmailsConditionsType = new DevComponents.DotNetBar.ButtonItem();
            this.menuRelatedEmailConditionType_Received = new DevComponents.DotNetBar.ButtonItem();
            this.menuRelatedEmailConditionType_Subject = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem21 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem22 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem23 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem24 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem25 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem26 = new DevComponents.DotNetBar.ButtonItem();
            this.btnAnalyzeEmail = new DevComponents.DotNetBar.ButtonItem();
            this.TopClosebuttonItem = new DevComponents.DotNetBar.ButtonItem();
            this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.node2 = new DevComponents.AdvTree.Node();
            this.MainexpandablePanel = new DevComponents.DotNetBar.PanelEx();
            this.ADPanelEx = new DevComponents.DotNetBar.PanelEx();
            this.webBrowserAD = new E2future.Windows.E2WebBrowser();
            this.comboItem13 = new DevComponents.Editors.ComboItem();
            this.comboItem14 = new DevComponents.Editors.ComboItem();
            this.comboItem15 = new DevComponents.Editors.ComboItem();
            this.comboItem16 = new DevComponents.Editors.ComboItem();
            this.comboItem17 = new DevComponents.Editors.ComboItem();
            this.comboItem18 = new DevComponents.Editors.ComboItem();
            this.comboItem1 = new DevComponents.Editors.ComboItem();
            this.comboItem2 = new DevComponents.Editors.ComboItem();
            this.comboItem3 = new DevComponents.Editors.ComboItem();
            this.comboItem4 = new DevComponents.Editors.ComboItem();
            this.comboItem5 = new DevComponents.Editors.ComboItem();
            this.comboItem6 = new DevComponents.Editors.ComboItem();
            this.comboItem7 = new DevComponents.Editors.ComboItem();
            this.comboItem8 = new DevComponents.Editors.ComboItem();
            this.comboItem9 = new DevComponents.Editors.ComboItem();
            this.comboItem10 = new DevComponents.Editors.ComboItem();
            this.comboItem11 = new DevComponents.Editors.ComboItem();
            this.comboItem12 = new DevComponents.Editors.ComboItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.superTooltipRelatedEmailWithLink = new DevComponents.DotNetBar.SuperTooltip();
            this.controlContainerItem1 = new DevComponents.DotNetBar.ControlContainerItem();
            this.elementStyle3 = new DevComponents.DotNetBar.ElementStyle();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            this.superTooltipAttachmentWithLink = new DevComponents.DotNetBar.SuperTooltip();
            this.superTooltipParticipantsWithLink = new DevComponents.DotNetBar.SuperTooltip();
            this.elementStyle10 = new DevComponents.DotNetBar.ElementStyle();
            this.elementStyle9 = new DevComponents.DotNetBar.ElementStyle();
            this.elementStyle8 = new DevComponents.DotNetBar.ElementStyle();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.pageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();
            this.advTreeColumnFileEntryID = new DevComponents.AdvTree.ColumnHeader();
            this.advTreeColumnFileSize = new DevComponents.AdvTree.ColumnHeader();
            this.advTreeColumnFileName = new DevComponents.AdvTree.ColumnHeader();
            this.advTreeColumnMd5 = new DevComponents.AdvTree.ColumnHeader();
            this.advTreeColumnFileSizeString = new DevComponents.AdvTree.ColumnHeader();
            this.advTreeColumnRecipDate = new DevComponents.AdvTree.ColumnHeader();
            this.advTreeColumnDisplyName = new DevComponents.AdvTree.ColumnHeader();
            this.elementStyle11 = new DevComponents.DotNetBar.ElementStyle();
            this.elementStyle7 = new DevComponents.DotNetBar.ElementStyle();
            this.elementStyle4 = new DevComponents.DotNetBar.ElementStyle();
            this.elementStyle6 = new DevComponents.DotNetBar.ElementStyle();
            this.elementStyle5 = new DevComponents.DotNetBar.ElementStyle();
            this.superTooltippictureBoxAnalyzeGif = new DevComponents.DotNetBar.SuperTooltip();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.TopBannerPanelEx.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barMenu)).BeginInit();
            this.btnAnalyzing.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAnalyzeGif)).BeginInit();
            this.contextMenuStripContent.SuspendLayout();
            this.ExpandedFacepanelEx.SuspendLayout();
            this.topPanelEx.SuspendLayout();
            this.ribbonClientPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.ContentTitlepanelEx.SuspendLayout();
            this.BackContentTitlepanelEx.SuspendLayout();
            this.ParticipantpanelEx.SuspendLayout();
            this.ParticipantPanel.SuspendLayout();
            this.ParticipantPanelContainer.SuspendLayout();
            this.ParticipantPanelTitle.SuspendLayout();
            this.panelLoading.SuspendLayout();
            this.TopContentPanelEx.SuspendLayout();
            this.ContentpanelEx.SuspendLayout();
            this.BackContentpanelEx.SuspendLayout();
            this.panel3.SuspendLayout();
            this.RelatedEmailsPanelEx.SuspendLayout();
            this.RelatedEmailsPanel.SuspendLayout();
            this.RelatedEmailsPanelContainer.SuspendLayout();
            this.RelatedEmailsPanelTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            this.AttachmentsPanelEx.SuspendLayout();
            this.AttachmentsPanel.SuspendLayout();
            this.AttachmentsPanelContainer.SuspendLayout();
            this.AttachmentsPanelTitle.SuspendLayout();
            this.PockedSizeModePanelEx.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PockedSizeModeTabControl)).BeginInit();
            this.PockedSizeModeTabControl.SuspendLayout();
            this.QuickReplypanelEx.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bar2)).BeginInit();
            this.BannerPanel.SuspendLayout();
            this.MainexpandablePanel.SuspendLayout();
            this.ADPanelEx.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.BackColor = System.Drawing.Color.Black;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.Color.Black;
            this.splitContainer1.Panel1.Controls.Add(this.labelX1);
            this.splitContainer1.Panel1.Controls.Add(this.pictureBox1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.TopBannerPanelEx);
            // 
            // labelX1
            // 
            this.labelX1.BackColor = System.Drawing.Color.Black;
            // 
            // 
            // 
            this.labelX1.BackgroundStyle.BackColor = System.Drawing.Color.Transparent;
            this.labelX1.BackgroundStyle.BackColor2 = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelX1, "labelX1");
            this.labelX1.ForeColor = System.Drawing.Color.White;
            this.labelX1.Name = "labelX1";
            this.labelX1.PaddingLeft = 33;
            this.labelX1.MarkupLinkClick += new DevComponents.DotNetBar.MarkupLinkClickEventHandler(this.labelX1_MarkupLinkClick);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Image = global::ElteLor.Properties.Resources.GarneVo_0210;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // TopBannerPanelEx
            // 
            this.TopBannerPanelEx.BackColor = System.Drawing.Color.Black;
            this.TopBannerPanelEx.Controls.Add(this.panel6);
            this.TopBannerPanelEx.Controls.Add(this.panel1);
            this.TopBannerPanelEx.Controls.Add(this.btnAnalyzeComplated);
            this.TopBannerPanelEx.Controls.Add(this.btnAnalyzing);
            this.TopBannerPanelEx.Controls.Add(this.btnCollapsePanel);
            this.TopBannerPanelEx.Controls.Add(this.btnHidePanel);
            resources.ApplyResources(this.TopBannerPanelEx, "TopBannerPanelEx");
            this.TopBannerPanelEx.Name = "TopBannerPanelEx";
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.Color.Black;
            this.panel6.Controls.Add(this.btnShowVipQueues);
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Name = "panel6";
            // 
            // btnShowVipQueues
            // 
            this.btnShowVipQueues.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnShowVipQueues.BackColor = System.Drawing.Color.Black;
            this.btnShowVipQueues.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.btnShowVipQueues.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.btnShowVipQueues, "btnShowVipQueues");
            this.btnShowVipQueues.FocusCuesEnabled = false;
            this.btnShowVipQueues.ForeColor = System.Drawing.Color.White;
            this.btnShowVipQueues.HotTrackingStyle = DevComponents.DotNetBar.eHotTrackingStyle.Image;
            this.btnShowVipQueues.Image = global::ElteLor.Properties.Resources.award_star_gold_1;
            this.btnShowVipQueues.ImageFixedSize = new System.Drawing.Size(12, 12);
            this.btnShowVipQueues.Name = "btnShowVipQueues";
            this.btnShowVipQueues.PulseSpeed = 2;
            this.btnShowVipQueues.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(5);
            this.btnShowVipQueues.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Right;
            this.btnShowVipQueues.Click += new System.EventHandler(this.btnShowVipQueues_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.barMenu);
            this.panel1.Controls.Add(this.panel5);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.ForeColor = System.Drawing.Color.White;
            this.panel1.Name = "panel1";
            // 
            // barMenu
            // 
            resources.ApplyResources(this.barMenu, "barMenu");
            this.barMenu.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.barMenu.AutoHideAnimationTime = 0;
            this.barMenu.BarType = DevComponents.DotNetBar.eBarType.MenuBar;
            this.barMenu.CanHide = true;
            // 
            // 
            // 
            this.barMenu.ColorScheme.BarBackground = System.Drawing.Color.FromArgb(0, 0, 0);
            this.barMenu.ColorScheme.BarBackground2 = System.Drawing.Color.FromArgb(0, 0, 0);
            this.barMenu.ColorScheme.BarDockedBorder = System.Drawing.Color.FromArgb(0, 0, 0);
            this.barMenu.ColorScheme.BarFloatingBorder = System.Drawing.Color.FromArgb(0, 0, 0);
            this.barMenu.ColorScheme.ItemCheckedBackground = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.barMenu.ColorScheme.ItemCheckedBackground2 = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.barMenu.ColorScheme.ItemCheckedBorder = System.Drawing.Color.FromArgb(0, 0, 0);
            this.barMenu.ColorScheme.ItemCheckedText = System.Drawing.Color.FromArgb(255, 255, 255);
            this.barMenu.ColorScheme.ItemExpandedBackground = System.Drawing.Color.FromArgb(0, 0, 0);
            this.barMenu.ColorScheme.ItemExpandedBackground2 = System.Drawing.Color.FromArgb(0, 0, 0);
            this.barMenu.ColorScheme.ItemExpandedShadow = System.Drawing.Color.FromArgb(0, 0, 0);
            this.barMenu.ColorScheme.ItemExpandedText = System.Drawing.Color.FromArgb(255, 255, 255);
            this.barMenu.ColorScheme.ItemHotBackground = System.Drawing.Color.FromArgb(192, 255, 192);
            this.barMenu.ColorScheme.ItemHotBackground2 = System.Drawing.Color.FromArgb(0, 100, 0);
            this.barMenu.ColorScheme.ItemHotBorder = System.Drawing.Color.FromArgb(0, 0, 0);
            this.barMenu.ColorScheme.ItemHotText = System.Drawing.Color.FromArgb(255, 255, 255);
            this.barMenu.ColorScheme.ItemPressedText = System.Drawing.Color.FromArgb(255, 255, 255);
            this.barMenu.ColorScheme.ItemSeparator = System.Drawing.Color.FromArgb(128, 128, 128);
            this.barMenu.ColorScheme.ItemText = System.Drawing.SystemColors.Control;
            this.barMenu.ColorScheme.MenuBackground = System.Drawing.Color.FromArgb(0, 0, 0);
            this.barMenu.ColorScheme.MenuBorder = System.Drawing.Color.FromArgb(0, 0, 0);
            this.barMenu.ColorScheme.MenuSide = System.Drawing.Color.FromArgb(120, 120, 120);
            this.barMenu.ColorScheme.MenuSide2 = System.Drawing.Color.FromArgb(0, 0, 0);
            this.barMenu.DockSide = DevComponents.DotNetBar.eDockSide.Left;
            this.barMenu.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.mainMenuButtons});
            this.barMenu.Name = "barMenu";
            this.barMenu.PaddingBottom = 0;
            this.barMenu.PaddingLeft = 0;
            this.barMenu.PaddingRight = 0;
            this.barMenu.PaddingTop = 3;
            this.barMenu.Stretch = true;
            this.barMenu.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
            this.barMenu.TabStop = false;
            this.barMenu.ItemClick += new System.EventHandler(this.barMenu_ItemClick);
            // 
            // mainMenuButtons
            // 
            this.mainMenuButtons.FixedSize = new System.Drawing.Size(45, 15);
            this.mainMenuButtons.FontBold = true;
            this.mainMenuButtons.HotTrackingStyle = DevComponents.DotNetBar.eHotTrackingStyle.Image;
            this.mainMenuButtons.Image = global::ElteLor.Properties.Resources.menu3;
            this.mainMenuButtons.ImagePaddingHorizontal = 0;
            this.mainMenuButtons.ImagePaddingVertical = 0;
            this.mainMenuButtons.Name = "mainMenuButtons";
            this.mainMenuButtons.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.mainMenuButtons.ShowSubItems = false;
            this.mainMenuButtons.Stretch = true;
            this.mainMenuButtons.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.menuTopRelatedEmailMode,
            this.menuConversationDisplayFormat,
            this.menuPanelDisplayMode,
            this.menuAEMOrder,
            this.menuDisplayQueuePanel,
            this.menuContactManager,
            this.menuTomCustomModeManager,
            this.menuPriorityQueueManager});
            this.mainMenuButtons.SubItemsExpandWidth = 10;
            resources.ApplyResources(this.mainMenuButtons, "mainMenuButtons");
            this.mainMenuButtons.Click += new System.EventHandler(this.mainMenuButtons_Click);
            // 
            // menuTopRelatedEmailMode
            // 
            this.menuTopRelatedEmailMode.ImagePaddingHorizontal = 8;
            this.menuTopRelatedEmailMode.Name = "menuTopRelatedEmailMode";
            this.menuTopRelatedEmailMode.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.menuTopConversationSmailMode,
            this.menuTopConversationMediumMode,
            this.menuTopConversationLargeMode,
            this.menuTopConversationSetMode});
            resources.ApplyResources(this.menuTopRelatedEmailMode, "menuTopRelatedEmailMode");
            // 
            // menuTopConversationSmailMode
            // 
            this.menuTopConversationSmailMode.ImagePaddingHorizontal = 8;
            this.menuTopConversationSmailMode.Name = "menuTopConversationSmailMode";
            this.menuTopConversationSmailMode.OptionGroup = "ViewMode";
            resources.ApplyResources(this.menuTopConversationSmailMode, "menuTopConversationSmailMode");
            this.menuTopConversationSmailMode.CheckedChanged += new System.EventHandler(this.menuTopConversationSmallMode_CheckedChanged);
            // 
            // menuTopConversationMediumMode
            // 
            this.menuTopConversationMediumMode.ImagePaddingHorizontal = 8;
            this.menuTopConversationMediumMode.Name = "menuTopConversationMediumMode";
            this.menuTopConversationMediumMode.OptionGroup = "ViewMode";
            resources.ApplyResources(this.menuTopConversationMediumMode, "menuTopConversationMediumMode");
            this.menuTopConversationMediumMode.CheckedChanged += new System.EventHandler(this.menuTopConversationMediumMode_CheckedChanged);
            // 
            // menuTopConversationLargeMode
            // 
            this.menuTopConversationLargeMode.ImagePaddingHorizontal = 8;
            this.menuTopConversationLargeMode.Name = "menuTopConversationLargeMode";
            this.menuTopConversationLargeMode.OptionGroup = "ViewMode";
            resources.ApplyResources(this.menuTopConversationLargeMode, "menuTopConversationLargeMode");
            this.menuTopConversationLargeMode.CheckedChanged += new System.EventHandler(this.menuTopConversationLargeMode_CheckedChanged);
            // 
            // menuTopConversationSetMode
            // 
            this.menuTopConversationSetMode.BeginGroup = true;
            this.menuTopConversationSetMode.ImagePaddingHorizontal = 8;
            this.menuTopConversationSetMode.Name = "menuTopConversationSetMode";
            resources.ApplyResources(this.menuTopConversationSetMode, "menuTopConversationSetMode");
            this.menuTopConversationSetMode.Click += new System.EventHandler(this.menuConversationSetMode_Click);
            // 
            // menuConversationDisplayFormat
            // 
            this.menuConversationDisplayFormat.ImagePaddingHorizontal = 8;
            this.menuConversationDisplayFormat.Name = "menuConversationDisplayFormat";
            this.menuConversationDisplayFormat.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.menuTextMode,
            this.menuHtmlMode});
            resources.ApplyResources(this.menuConversationDisplayFormat, "menuConversationDisplayFormat");
            // 
            // menuTextMode
            // 
            this.menuTextMode.ImagePaddingHorizontal = 8;
            this.menuTextMode.Name = "menuTextMode";
            this.menuTextMode.OptionGroup = "DisplayMode";
            resources.ApplyResources(this.menuTextMode, "menuTextMode");
            this.menuTextMode.CheckedChanged += new System.EventHandler(this.menuTextMode_CheckedChanged);
            // 
            // menuHtmlMode
            // 
            this.menuHtmlMode.ImagePaddingHorizontal = 8;
            this.menuHtmlMode.Name = "menuHtmlMode";
            this.menuHtmlMode.OptionGroup = "DisplayMode";
            resources.ApplyResources(this.menuHtmlMode, "menuHtmlMode");
            this.menuHtmlMode.CheckedChanged += new System.EventHandler(this.menuHtmlMode_CheckedChanged);
            // 
            // menuPanelDisplayMode
            // 
            this.menuPanelDisplayMode.ImagePaddingHorizontal = 8;
            this.menuPanelDisplayMode.Name = "menuPanelDisplayMode";
            this.menuPanelDisplayMode.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.menuStartedMode,
            this.menuPockedSizeMode});
            resources.ApplyResources(this.menuPanelDisplayMode, "menuPanelDisplayMode");
            // 
            // menuStartedMode
            // 
            this.menuStartedMode.Checked = true;
            this.menuStartedMode.ImagePaddingHorizontal = 8;
            this.menuStartedMode.Name = "menuStartedMode";
            this.menuStartedMode.OptionGroup = "DisplyMode";
            resources.ApplyResources(this.menuStartedMode, "menuStartedMode");
            this.menuStartedMode.CheckedChanged += new System.EventHandler(this.menuStartedMode_CheckedChanged);
            // 
            // menuPockedSizeMode
            // 
            this.menuPockedSizeMode.ImagePaddingHorizontal = 8;
            this.menuPockedSizeMode.Name = "menuPockedSizeMode";
            this.menuPockedSizeMode.OptionGroup = "DisplyMode";
            resources.ApplyResources(this.menuPockedSizeMode, "menuPockedSizeMode");
            this.menuPockedSizeMode.CheckedChanged += new System.EventHandler(this.menuPockedSizeMode_CheckedChanged);
            // 
            // menuAEMOrder
            // 
            this.menuAEMOrder.BeginGroup = true;
            this.menuAEMOrder.ImagePaddingHorizontal = 8;
            this.menuAEMOrder.Name = "menuAEMOrder";
            resources.ApplyResources(this.menuAEMOrder, "menuAEMOrder");
            this.menuAEMOrder.Click += new System.EventHandler(this.menuAEMOrder_Click);
            // 
            // menuDisplayQueuePanel
            // 
            this.menuDisplayQueuePanel.ImagePaddingHorizontal = 8;
            this.menuDisplayQueuePanel.Name = "menuDisplayQueuePanel";
            resources.ApplyResources(this.menuDisplayQueuePanel, "menuDisplayQueuePanel");
            this.menuDisplayQueuePanel.CheckedChanged += new System.EventHandler(this.menuDisplayQueuePanel_CheckedChanged);
            this.menuDisplayQueuePanel.Click += new System.EventHandler(this.menuDisplayQueuePanel_Click);
            // 
            // menuContactManager
            // 
            this.menuContactManager.BeginGroup = true;
            this.menuContactManager.Enabled = false;
            this.menuContactManager.ImagePaddingHorizontal = 8;
            this.menuContactManager.Name = "menuContactManager";
            resources.ApplyResources(this.menuContactManager, "menuContactManager");
            this.menuContactManager.Visible = false;
            this.menuContactManager.Click += new System.EventHandler(this.menuContactManager_Click);
            // 
            // menuTomCustomModeManager
            // 
            this.menuTomCustomModeManager.BeginGroup = true;
            this.menuTomCustomModeManager.ImagePaddingHorizontal = 8;
            this.menuTomCustomModeManager.Name = "menuTomCustomModeManager";
            resources.ApplyResources(this.menuTomCustomModeManager, "menuTomCustomModeManager");
            this.menuTomCustomModeManager.Click += new System.EventHandler(this.menuTopCustomModeManager_Click);
            // 
            // menuPriorityQueueManager
            // 
            this.menuPriorityQueueManager.ImagePaddingHorizontal = 8;
            this.menuPriorityQueueManager.Name = "menuPriorityQueueManager";
            resources.ApplyResources(this.menuPriorityQueueManager, "menuPriorityQueueManager");
            this.menuPriorityQueueManager.Click += new System.EventHandler(this.menuPriorityQueueManager_Click);
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // btnAnalyzeComplated
            // 
            this.btnAnalyzeComplated.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnAnalyzeComplated.BackColor = System.Drawing.Color.Black;
            this.btnAnalyzeComplated.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            resources.ApplyResources(this.btnAnalyzeComplated, "btnAnalyzeComplated");
            this.btnAnalyzeComplated.FocusCuesEnabled = false;
            this.btnAnalyzeComplated.ForeColor = System.Drawing.Color.Orange;
            this.btnAnalyzeComplated.Image = global::ElteLor.Properties.Resources.Complated;
            this.btnAnalyzeComplated.ImageFixedSize = new System.Drawing.Size(18, 18);
            this.btnAnalyzeComplated.ImagePosition = DevComponents.DotNetBar.eImagePosition.Left;
            this.btnAnalyzeComplated.Name = "btnAnalyzeComplated";
            this.btnAnalyzeComplated.Shape = new DevComponents.DotNetBar.EllipticalShapeDescriptor();
            this.btnAnalyzeComplated.Click += new System.EventHandler(this.btnAnalyzeComplated_Click);
            // 
            // btnAnalyzing
            // 
            this.btnAnalyzing.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnAnalyzing.BackColor = System.Drawing.Color.Black;
            this.btnAnalyzing.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.btnAnalyzing.Controls.Add(this.pictureBoxAnalyzeGif);
            resources.ApplyResources(this.btnAnalyzing, "btnAnalyzing");
            this.btnAnalyzing.FocusCuesEnabled = false;
            this.btnAnalyzing.ForeColor = System.Drawing.Color.Orange;
            this.btnAnalyzing.ImageFixedSize = new System.Drawing.Size(18, 18);
            this.btnAnalyzing.ImagePosition = DevComponents.DotNetBar.eImagePosition.Right;
            this.btnAnalyzing.Name = "btnAnalyzing";
            this.btnAnalyzing.Shape = new DevComponents.DotNetBar.EllipticalShapeDescriptor();
            this.btnAnalyzing.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Right;
            this.btnAnalyzing.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnAnalyzing_MouseMove);
            this.btnAnalyzing.Click += new System.EventHandler(this.btnAnalyzing_Click);
            // 
            // pictureBoxAnalyzeGif
            // 
            resources.ApplyResources(this.pictureBoxAnalyzeGif, "pictureBoxAnalyzeGif");
            this.pictureBoxAnalyzeGif.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxAnalyzeGif.Image = global::ElteLor.Properties.Resources._035;
            this.pictureBoxAnalyzeGif.Name = "pictureBoxAnalyzeGif";
            this.pictureBoxAnalyzeGif.TabStop = false;
            this.pictureBoxAnalyzeGif.MouseLeave += new System.EventHandler(this.pictureBoxAnalyzeGif_MouseLeave);
            this.pictureBoxAnalyzeGif.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBoxAnalyzeGif_MouseMove);
            this.pictureBoxAnalyzeGif.Click += new System.EventHandler(this.pictureBoxAnalyzeGif_Click);
            // 
            // btnCollapsePanel
            // 
            this.btnCollapsePanel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCollapsePanel.BackColor = System.Drawing.Color.Black;
            this.btnCollapsePanel.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            resources.ApplyResources(this.btnCollapsePanel, "btnCollapsePanel");
            this.btnCollapsePanel.FocusCuesEnabled = false;
            this.btnCollapsePanel.ForeColor = System.Drawing.Color.Orange;
            this.btnCollapsePanel.Image = global::ElteLor.Properties.Resources.BtnHide;
            this.btnCollapsePanel.ImageFixedSize = new System.Drawing.Size(18, 18);
            this.btnCollapsePanel.ImagePosition = DevComponents.DotNetBar.eImagePosition.Left;
            this.btnCollapsePanel.Name = "btnCollapsePanel";
            this.btnCollapsePanel.Shape = new DevComponents.DotNetBar.EllipticalShapeDescriptor();
            this.btnCollapsePanel.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Right;
            this.btnCollapsePanel.Click += new System.EventHandler(this.btnTopCollapse_Click);
            // 
            // btnHidePanel
            // 
            this.btnHidePanel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnHidePanel.BackColor = System.Drawing.Color.Black;
            this.btnHidePanel.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            resources.ApplyResources(this.btnHidePanel, "btnHidePanel");
            this.btnHidePanel.FocusCuesEnabled = false;
            this.btnHidePanel.ForeColor = System.Drawing.Color.Orange;
            this.btnHidePanel.Image = global::ElteLor.Properties.Resources.BtnClose;
            this.btnHidePanel.ImageFixedSize = new System.Drawing.Size(18, 18);
            this.btnHidePanel.ImagePosition = DevComponents.DotNetBar.eImagePosition.Left;
            this.btnHidePanel.Name = "btnHidePanel";
            this.btnHidePanel.Shape = new DevComponents.DotNetBar.EllipticalShapeDescriptor();
            this.btnHidePanel.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            this.btnHidePanel.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // contextMenuStripContent
            // 
            resources.ApplyResources(this.contextMenuStripContent, "contextMenuStripContent");
            this.contextMenuStripContent.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.replyToolStripMenuItem,
            this.replyAllToolStripMenuItem,
            this.toolStripMenuItem1,
            this.copySelectionToolStripMenuItem,
            this.printToolStripMenuItem,
            this.delConversationToolStripMenuItem});
            this.contextMenuStripContent.Name = "contextMenuStripContent";
            // 
            // openToolStripMenuItem
            // 
            resources.ApplyResources(this.openToolStripMenuItem, "openToolStripMenuItem");
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            // 
            // replyToolStripMenuItem
            // 
            resources.ApplyResources(this.replyToolStripMenuItem, "replyToolStripMenuItem");
            this.replyToolStripMenuItem.Name = "replyToolStripMenuItem";
            // 
            // replyAllToolStripMenuItem
            // 
            resources.ApplyResources(this.replyAllToolStripMenuItem, "replyAllToolStripMenuItem");
            this.replyAllToolStripMenuItem.Name = "replyAllToolStripMenuItem";
            // 
            // toolStripMenuItem1
            // 
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            // 
            // copySelectionToolStripMenuItem
            // 
            resources.ApplyResources(this.copySelectionToolStripMenuItem, "copySelectionToolStripMenuItem");
            this.copySelectionToolStripMenuItem.Name = "copySelectionToolStripMenuItem";
            // 
            // printToolStripMenuItem
            // 
            resources.ApplyResources(this.printToolStripMenuItem, "printToolStripMenuItem");
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            // 
            // delConversationToolStripMenuItem
            // 
            resources.ApplyResources(this.delConversationToolStripMenuItem, "delConversationToolStripMenuItem");
            this.delConversationToolStripMenuItem.Name = "delConversationToolStripMenuItem";
            // 
            // node1
            // 
            resources.ApplyResources(this.node1, "node1");
            this.node1.Name = "node1";
            // 
            // ExpandedFacepanelEx
            // 
            resources.ApplyResources(this.ExpandedFacepanelEx, "ExpandedFacepanelEx");
            // 
            // 
            // 
            this.ExpandedFacepanelEx.CanvasColor = System.Drawing.SystemColors.Control;
            this.ExpandedFacepanelEx.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.ExpandedFacepanelEx.Controls.Add(this.reflectionImage5);
            this.ExpandedFacepanelEx.Controls.Add(this.reflectionImage4);
            this.ExpandedFacepanelEx.Controls.Add(this.reflectionImage3);
            this.ExpandedFacepanelEx.Controls.Add(this.reflectionImage2);
            this.ExpandedFacepanelEx.Controls.Add(this.reflectionImage1);
            this.ExpandedFacepanelEx.Name = "ExpandedFacepanelEx";
            this.ExpandedFacepanelEx.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.ExpandedFacepanelEx.Style.BackColor1.Alpha = ((byte)(220));
            this.ExpandedFacepanelEx.Style.BackColor1.Color = System.Drawing.Color.Green;
            this.ExpandedFacepanelEx.Style.BackColor2.Color = System.Drawing.Color.Green;
            this.ExpandedFacepanelEx.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.ExpandedFacepanelEx.Style.BorderColor.Color = System.Drawing.Color.Green;
            this.ExpandedFacepanelEx.Style.BorderSide = DevComponents.DotNetBar.eBorderSide.None;
            this.ExpandedFacepanelEx.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.ExpandedFacepanelEx.Style.GradientAngle = 90;
            this.ExpandedFacepanelEx.StyleMouseDown.Alignment = System.Drawing.StringAlignment.Center;
            this.ExpandedFacepanelEx.StyleMouseDown.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBorder;
            this.ExpandedFacepanelEx.StyleMouseDown.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedText;
            this.ExpandedFacepanelEx.StyleMouseOver.Alignment = System.Drawing.StringAlignment.Center;
            this.ExpandedFacepanelEx.StyleMouseOver.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemHotBorder;
            this.ExpandedFacepanelEx.StyleMouseOver.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemHotText;
            this.ExpandedFacepanelEx.Click += new System.EventHandler(this.ExpandedFacepanelEx_Click);
            this.ExpandedFacepanelEx.MouseEnter += new System.EventHandler(this.ExpandedFacepanelEx_MouseEnter);
            this.ExpandedFacepanelEx.MouseLeave += new System.EventHandler(this.ExpandedFacepanelEx_MouseLeave);
            // 
            // reflectionImage5
            // 
            resources.ApplyResources(this.reflectionImage5, "reflectionImage5");
            // 
            // 
            // 
            this.reflectionImage5.BackgroundStyle.PaddingLeft = 8;
            this.reflectionImage5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.reflectionImage5.Image = global::ElteLor.Properties.Resources.attachment;
            this.reflectionImage5.Name = "reflectionImage5";
            this.reflectionImage5.Click += new System.EventHandler(this.ExpandedFacepanelEx_Click);
            // 
            // reflectionImage4
            // 
            resources.ApplyResources(this.reflectionImage4, "reflectionImage4");
            // 
            // 
            // 
            this.reflectionImage4.BackgroundStyle.PaddingLeft = 8;
            this.reflectionImage4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.reflectionImage4.Image = global::ElteLor.Properties.Resources.comments;
            this.reflectionImage4.Name = "reflectionImage4";
            this.reflectionImage4.Click += new System.EventHandler(this.ExpandedFacepanelEx_Click);
            // 
            // reflectionImage3
            // 
            resources.ApplyResources(this.reflectionImage3, "reflectionImage3");
            // 
            // 
            // 
            this.reflectionImage3.BackgroundStyle.PaddingLeft = 8;
            this.reflectionImage3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.reflectionImage3.Image = global::ElteLor.Properties.Resources.users;
            this.reflectionImage3.Name = "reflectionImage3";
            this.reflectionImage3.Click += new System.EventHandler(this.ExpandedFacepanelEx_Click);
            // 
            // reflectionImage2
            // 
            resources.ApplyResources(this.reflectionImage2, "reflectionImage2");
            // 
            // 
            // 
            this.reflectionImage2.BackgroundStyle.PaddingLeft = 8;
            this.reflectionImage2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.reflectionImage2.Image = global::ElteLor.Properties.Resources.comment;
            this.reflectionImage2.Name = "reflectionImage2";
            this.reflectionImage2.Click += new System.EventHandler(this.ExpandedFacepanelEx_Click);
            this.reflectionImage2.MouseEnter += new System.EventHandler(this.ExpandedFacepanelEx_MouseEnter);
            this.reflectionImage2.MouseLeave += new System.EventHandler(this.ExpandedFacepanelEx_MouseLeave);
            // 
            // reflectionImage1
            // 
            resources.ApplyResources(this.reflectionImage1, "reflectionImage1");
            this.reflectionImage1.Image = ((System.Drawing.Image)(resources.GetObject("reflectionImage1.Image")));
            this.reflectionImage1.Name = "reflectionImage1";
            this.reflectionImage1.Click += new System.EventHandler(this.ExpandedFacepanelEx_Click);
            this.reflectionImage1.MouseEnter += new System.EventHandler(this.ExpandedFacepanelEx_MouseEnter);
            this.reflectionImage1.MouseLeave += new System.EventHandler(this.ExpandedFacepanelEx_MouseLeave);
            // 
            // backPanelEx
            // 
            resources.ApplyResources(this.backPanelEx, "backPanelEx");
            // 
            // 
            // 
            this.backPanelEx.CanvasColor = System.Drawing.SystemColors.Control;
            this.backPanelEx.Name = "backPanelEx";
            this.backPanelEx.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.backPanelEx.Style.BackColor1.Color = System.Drawing.Color.White;
            this.backPanelEx.Style.BackColor2.Color = System.Drawing.Color.White;
            this.backPanelEx.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.backPanelEx.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.backPanelEx.Style.GradientAngle = 90;
            // 
            // topPanelEx
            // 
            resources.ApplyResources(this.topPanelEx, "topPanelEx");
            // 
            // 
            // 
            this.topPanelEx.CanvasColor = System.Drawing.Color.Gainsboro;
            this.topPanelEx.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.topPanelEx.Controls.Add(this.ribbonClientPanel1);
            this.topPanelEx.Controls.Add(this.advTreeGridReplyItems);
            this.topPanelEx.Controls.Add(this.ContentTitlepanelEx);
            this.topPanelEx.Controls.Add(this.BackContentTitlepanelEx);
            this.topPanelEx.Controls.Add(this.ParticipantexpandableSplitter);
            this.topPanelEx.Controls.Add(this.ParticipantpanelEx);
            this.topPanelEx.Controls.Add(this.panelLoading);
            this.topPanelEx.Controls.Add(this.TopContentPanelEx);
            this.topPanelEx.Controls.Add(this.BackContentpanelEx);
            this.topPanelEx.Controls.Add(this.RelatedEmailsexpandableSplitter);
            this.topPanelEx.Controls.Add(this.RelatedEmailsPanelEx);
            this.topPanelEx.Controls.Add(this.AttachmentexpandableSplitter);
            this.topPanelEx.Controls.Add(this.AttachmentsPanelEx);
            this.topPanelEx.Controls.Add(this.PockedSizeModeExpandableSplitter);
            this.topPanelEx.Controls.Add(this.PockedSizeModePanelEx);
            this.topPanelEx.Controls.Add(this.QuickReplayexpandableSplitter);
            this.topPanelEx.Controls.Add(this.QuickReplypanelEx);
            this.topPanelEx.Name = "topPanelEx";
            this.topPanelEx.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.topPanelEx.Style.BackColor1.Alpha = ((byte)(180));
            this.topPanelEx.Style.BackColor1.Color = System.Drawing.Color.Black;
            this.topPanelEx.Style.BackColor2.Color = System.Drawing.Color.Black;
            this.topPanelEx.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.topPanelEx.Style.BorderColor.Color = System.Drawing.Color.Black;
            this.topPanelEx.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.topPanelEx.Style.GradientAngle = 90;
            // 
            // ribbonClientPanel1
            // 
            resources.ApplyResources(this.ribbonClientPanel1, "ribbonClientPanel1");
            this.ribbonClientPanel1.CanvasColor = System.Drawing.SystemColors.Control;
            this.ribbonClientPanel1.Controls.Add(this.pictureBox2);
            this.ribbonClientPanel1.Controls.Add(this.btnPopuOutConversation);
            this.ribbonClientPanel1.Controls.Add(this.btnSearchContentHtml);
            this.ribbonClientPanel1.Controls.Add(this.btnContentHtml);
            this.ribbonClientPanel1.Name = "ribbonClientPanel1";
            // 
            // 
            // 
            this.ribbonClientPanel1.Style.BackColor = System.Drawing.Color.FromArgb(198, 255, 198);
            this.ribbonClientPanel1.Style.BackColor2 = System.Drawing.Color.FromArgb(0, 130, 0);
            this.ribbonClientPanel1.Style.Class = "RibbonClientPanel";
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Image = global::ElteLor.Properties.Resources.comments;
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // btnPopuOutConversation
            // 
            resources.ApplyResources(this.btnPopuOutConversation, "btnPopuOutConversation");
            this.btnPopuOutConversation.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPopuOutConversation.ForeColor = System.Drawing.Color.White;
            this.btnPopuOutConversation.Name = "btnPopuOutConversation";
            this.btnPopuOutConversation.Click += new System.EventHandler(this.btnPopuOutConversation_Click);
            // 
            // btnSearchContentHtml
            // 
            this.btnSearchContentHtml.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.btnSearchContentHtml, "btnSearchContentHtml");
            this.btnSearchContentHtml.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.btnSearchContentHtml.FocusCuesEnabled = false;
            this.btnSearchContentHtml.ForeColor = System.Drawing.Color.LightGray;
            this.btnSearchContentHtml.Image = global::ElteLor.Properties.Resources.search;
            this.btnSearchContentHtml.ImageFixedSize = new System.Drawing.Size(18, 18);
            this.btnSearchContentHtml.Name = "btnSearchContentHtml";
            this.btnSearchContentHtml.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            this.btnSearchContentHtml.Click += new System.EventHandler(this.btnSearchContentHtml_Click);
            // 
            // btnContentHtml
            // 
            this.btnContentHtml.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.btnContentHtml, "btnContentHtml");
            this.btnContentHtml.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.btnContentHtml.FadeEffect = false;
            this.btnContentHtml.FocusCuesEnabled = false;
            this.btnContentHtml.ForeColor = System.Drawing.Color.White;
            this.btnContentHtml.Image = global::ElteLor.Properties.Resources.txt;
            this.btnContentHtml.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.btnContentHtml.ImagePosition = DevComponents.DotNetBar.eImagePosition.Left;
            this.btnContentHtml.Name = "btnContentHtml";
            this.btnContentHtml.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Right;
            this.btnContentHtml.Click += new System.EventHandler(this.btnContentHtml_Click);
            // 
            // advTreeGridReplyItems
            // 
            this.advTreeGridReplyItems.CurrentRelatedEmailNode = null;
            this.advTreeGridReplyItems.DistinctionClick = true;
            resources.ApplyResources(this.advTreeGridReplyItems, "advTreeGridReplyItems");
            this.advTreeGridReplyItems.GirdRightMenuEnable = false;
            this.advTreeGridReplyItems.GridColumnLineVisible = false;
            this.advTreeGridReplyItems.GridRelatedEmailType = GarneVo.ControlsLib.GridControls.RelatedEmailAdvTreeGrid.GridRelatedEmailsTypes.ConversationText;
            this.advTreeGridReplyItems.GridRowLineVisible = false;
            this.advTreeGridReplyItems.GroupCollection = null;
            this.advTreeGridReplyItems.Name = "advTreeGridReplyItems";
            this.advTreeGridReplyItems.RealRelatedEmails = null;
            this.advTreeGridReplyItems.TabStop = false;
            // 
            // ContentTitlepanelEx
            // 
            resources.ApplyResources(this.ContentTitlepanelEx, "ContentTitlepanelEx");
            // 
            // 
            // 
            this.ContentTitlepanelEx.CanvasColor = System.Drawing.SystemColors.Control;
            this.ContentTitlepanelEx.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.ContentTitlepanelEx.Controls.Add(this.replIteeLable2);
            this.ContentTitlepanelEx.Controls.Add(this.btnSearchContentTxt);
            this.ContentTitlepanelEx.Controls.Add(this.imageContentTextTitle);
            this.ContentTitlepanelEx.Controls.Add(this.btnContentText);
            this.ContentTitlepanelEx.Name = "ContentTitlepanelEx";
            this.ContentTitlepanelEx.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.ContentTitlepanelEx.Style.BackColor1.Color = System.Drawing.Color.Green;
            this.ContentTitlepanelEx.Style.BackColor2.Color = System.Drawing.Color.Green;
            this.ContentTitlepanelEx.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.ContentTitlepanelEx.Style.BorderColor.Color = System.Drawing.Color.Green;
            this.ContentTitlepanelEx.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.ContentTitlepanelEx.Style.GradientAngle = 90;
            // 
            // replIteeLable2
            // 
            resources.ApplyResources(this.replIteeLable2, "replIteeLable2");
            this.replIteeLable2.ForeColor = System.Drawing.Color.White;
            this.replIteeLable2.Name = "replIteeLable2";
            this.replIteeLable2.PaddingLeft = 2;
            this.replIteeLable2.PaddingRight = 2;
            // 
            // btnSearchContentTxt
            // 
            this.btnSearchContentTxt.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnSearchContentTxt.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            resources.ApplyResources(this.btnSearchContentTxt, "btnSearchContentTxt");
            this.btnSearchContentTxt.FocusCuesEnabled = false;
            this.btnSearchContentTxt.ForeColor = System.Drawing.Color.LightGray;
            this.btnSearchContentTxt.Image = global::ElteLor.Properties.Resources.search;
            this.btnSearchContentTxt.ImageFixedSize = new System.Drawing.Size(18, 18);
            this.btnSearchContentTxt.Name = "btnSearchContentTxt";
            this.btnSearchContentTxt.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            this.btnSearchContentTxt.Click += new System.EventHandler(this.btnSearchContentTxt_Click);
            // 
            // imageContentTextTitle
            // 
            resources.ApplyResources(this.imageContentTextTitle, "imageContentTextTitle");
            this.imageContentTextTitle.Image = global::ElteLor.Properties.Resources.comment;
            this.imageContentTextTitle.Name = "imageContentTextTitle";
            // 
            // btnContentText
            // 
            this.btnContentText.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.btnContentText, "btnContentText");
            this.btnContentText.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.btnContentText.FadeEffect = false;
            this.btnContentText.FocusCuesEnabled = false;
            this.btnContentText.ForeColor = System.Drawing.Color.LightGray;
            this.btnContentText.Image = global::ElteLor.Properties.Resources.html1;
            this.btnContentText.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.btnContentText.ImagePosition = DevComponents.DotNetBar.eImagePosition.Left;
            this.btnContentText.Name = "btnContentText";
            this.btnContentText.SubItemsExpandWidth = 15;
            this.btnContentText.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Right;
            this.btnContentText.Click += new System.EventHandler(this.btnContentText_Click);
            // 
            // BackContentTitlepanelEx
            // 
            resources.ApplyResources(this.BackContentTitlepanelEx, "BackContentTitlepanelEx");
            // 
            // 
            // 
            this.BackContentTitlepanelEx.CanvasColor = System.Drawing.SystemColors.Control;
            this.BackContentTitlepanelEx.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.BackContentTitlepanelEx.Controls.Add(this.ReplyItemslabel);
            this.BackContentTitlepanelEx.Controls.Add(this.imageContentHtmlTitle);
            this.BackContentTitlepanelEx.Name = "BackContentTitlepanelEx";
            this.BackContentTitlepanelEx.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackContentTitlepanelEx.Style.BackColor1.Color = System.Drawing.Color.Green;
            this.BackContentTitlepanelEx.Style.BackColor2.Color = System.Drawing.Color.Green;
            this.BackContentTitlepanelEx.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.BackContentTitlepanelEx.Style.BorderColor.Color = System.Drawing.Color.Green;
            this.BackContentTitlepanelEx.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.BackContentTitlepanelEx.Style.GradientAngle = 90;
            // 
            // ReplyItemslabel
            // 
            resources.ApplyResources(this.ReplyItemslabel, "ReplyItemslabel");
            this.ReplyItemslabel.ForeColor = System.Drawing.Color.White;
            this.ReplyItemslabel.Name = "ReplyItemslabel";
            this.ReplyItemslabel.PaddingLeft = 2;
            this.ReplyItemslabel.PaddingRight = 2;
            // 
            // imageContentHtmlTitle
            // 
            resources.ApplyResources(this.imageContentHtmlTitle, "imageContentHtmlTitle");
            this.imageContentHtmlTitle.Image = ((System.Drawing.Image)(resources.GetObject("imageContentHtmlTitle.Image")));
            this.imageContentHtmlTitle.Name = "imageContentHtmlTitle";
            this.imageContentHtmlTitle.ReflectionEnabled = false;
            // 
            // ParticipantexpandableSplitter
            // 
            resources.ApplyResources(this.ParticipantexpandableSplitter, "ParticipantexpandableSplitter");
            this.ParticipantexpandableSplitter.BackColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.ParticipantexpandableSplitter.BackColor2 = System.Drawing.Color.FromArgb(101, 147, 207);
            this.ParticipantexpandableSplitter.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.ParticipantexpandableSplitter.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.ParticipantexpandableSplitter.Expandable = false;
            this.ParticipantexpandableSplitter.ExpandFillColor = System.Drawing.Color.FromArgb(101, 147, 207);
            this.ParticipantexpandableSplitter.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.ParticipantexpandableSplitter.ExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.ParticipantexpandableSplitter.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.ParticipantexpandableSplitter.GripDarkColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.ParticipantexpandableSplitter.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.ParticipantexpandableSplitter.GripLightColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.ParticipantexpandableSplitter.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.ParticipantexpandableSplitter.HotBackColor = System.Drawing.Color.FromArgb(252, 151, 61);
            this.ParticipantexpandableSplitter.HotBackColor2 = System.Drawing.Color.FromArgb(255, 184, 94);
            this.ParticipantexpandableSplitter.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.ParticipantexpandableSplitter.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.ParticipantexpandableSplitter.HotExpandFillColor = System.Drawing.Color.FromArgb(101, 147, 207);
            this.ParticipantexpandableSplitter.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.ParticipantexpandableSplitter.HotExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.ParticipantexpandableSplitter.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.ParticipantexpandableSplitter.HotGripDarkColor = System.Drawing.Color.FromArgb(101, 147, 207);
            this.ParticipantexpandableSplitter.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.ParticipantexpandableSplitter.HotGripLightColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.ParticipantexpandableSplitter.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.ParticipantexpandableSplitter.Name = "ParticipantexpandableSplitter";
            this.ParticipantexpandableSplitter.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
            this.ParticipantexpandableSplitter.TabStop = false;
            // 
            // ParticipantpanelEx
            // 
            resources.ApplyResources(this.ParticipantpanelEx, "ParticipantpanelEx");
            // 
            // 
            // 
            this.ParticipantpanelEx.CanvasColor = System.Drawing.SystemColors.Control;
            this.ParticipantpanelEx.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.ParticipantpanelEx.Controls.Add(this.ParticipantPanel);
            this.ParticipantpanelEx.Name = "ParticipantpanelEx";
            this.ParticipantpanelEx.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.ParticipantpanelEx.Style.BackColor1.Color = System.Drawing.Color.FromArgb(238, 238, 238);
            this.ParticipantpanelEx.Style.BackColor2.Color = System.Drawing.Color.FromArgb(238, 238, 238);
            this.ParticipantpanelEx.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.ParticipantpanelEx.Style.BorderColor.Color = System.Drawing.Color.FromArgb(238, 238, 238);
            this.ParticipantpanelEx.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.ParticipantpanelEx.Style.GradientAngle = 90;
            this.ParticipantpanelEx.SizeChanged += new System.EventHandler(this.ParticipantpanelEx_SizeChanged);
            // 
            // ParticipantPanel
            // 
            resources.ApplyResources(this.ParticipantPanel, "ParticipantPanel");
            // 
            // 
            // 
            this.ParticipantPanel.CanvasColor = System.Drawing.SystemColors.Control;
            this.ParticipantPanel.Controls.Add(this.ParticipantPanelContainer);
            this.ParticipantPanel.Controls.Add(this.ParticipantPanelTitle);
            this.ParticipantPanel.Name = "ParticipantPanel";
            this.ParticipantPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.ParticipantPanel.Style.BackColor1.Color = System.Drawing.Color.FromArgb(224, 224, 224);
            this.ParticipantPanel.Style.BackColor2.Color = System.Drawing.Color.FromArgb(224, 224, 224);
            this.ParticipantPanel.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.ParticipantPanel.Style.BorderColor.Color = System.Drawing.Color.Transparent;
            this.ParticipantPanel.Style.BorderWidth = 0;
            this.ParticipantPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.ParticipantPanel.Style.GradientAngle = 90;
            // 
            // ParticipantPanelContainer
            // 
            resources.ApplyResources(this.ParticipantPanelContainer, "ParticipantPanelContainer");
            // 
            // 
            // 
            this.ParticipantPanelContainer.CanvasColor = System.Drawing.SystemColors.Control;
            this.ParticipantPanelContainer.Controls.Add(this.advTreeGridParticipant);
            this.ParticipantPanelContainer.Name = "ParticipantPanelContainer";
            this.ParticipantPanelContainer.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.ParticipantPanelContainer.Style.BackColor1.Color = System.Drawing.Color.White;
            this.ParticipantPanelContainer.Style.BackColor2.Color = System.Drawing.Color.White;
            this.ParticipantPanelContainer.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.ParticipantPanelContainer.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.ParticipantPanelContainer.Style.GradientAngle = 90;
            // 
            // advTreeGridParticipant
            // 
            this.advTreeGridParticipant.ActiveParticipants = null;
            this.advTreeGridParticipant.ColumnsVisible = false;
            resources.ApplyResources(this.advTreeGridParticipant, "advTreeGridParticipant");
            this.advTreeGridParticipant.Name = "advTreeGridParticipant";
            this.advTreeGridParticipant.RealAems = null;
            this.advTreeGridParticipant.RealParticipants = null;
            this.advTreeGridParticipant.TabStop = false;
            this.advTreeGridParticipant.ParticipantDoubleClick += new GarneVo.ControlsLib.GridControls.EventParticipantDoubleClick(this.advTreeGridParticipant_ParticipantDoubleClick);
            this.advTreeGridParticipant.RequestAddBlacklist += new GarneVo.ControlsLib.GridControls.EventRequestAddBlacklist(this.advTreeGridParticipant_RequestAddBlacklist);
            this.advTreeGridParticipant.RequestMoveEmailsFromAddress += new GarneVo.ControlsLib.GridControls.EventRequestMoveEmailsWithAddress(this.advTreeGridParticipant_RequestMoveEmailsFromAddress);
            this.advTreeGridParticipant.RequestMoveEmailsToDomain += new GarneVo.ControlsLib.GridControls.EventRequestMoveEmailsWithDomain(this.advTreeGridParticipant_RequestMoveEmailsToDomain);
            this.advTreeGridParticipant.RequestSearchToEmailsWithDomain += new GarneVo.ControlsLib.GridControls.EventRequestSearchToEmailsWithDomain(this.advTreeGridParticipant_RequestSearchToEmailsWithDomain);
            this.advTreeGridParticipant.RequestSearchEmailsWithAddress += new GarneVo.ControlsLib.GridControls.EventRequestSearchEmailsWithAddress(this.advTreeGridParticipant_RequestSearchEmailsWithAddress);
            this.advTreeGridParticipant.RequestDeleteEmailsWithAddress += new GarneVo.ControlsLib.GridControls.EventRequestDeleteEmailsWithAddress(this.advTreeGridParticipant_RequestDeleteEmailsWithAddress);
            this.advTreeGridParticipant.RequestDeleteEmailsWithDomain += new GarneVo.ControlsLib.GridControls.EventRequestDeleteEmailsWithDomain(this.advTreeGridParticipant_RequestDeleteEmailsWithDomain);
            this.advTreeGridParticipant.RequestRemoveBlacklist += new GarneVo.ControlsLib.GridControls.EventRequestRemoveBlacklist(this.advTreeGridParticipant_RequestRemoveBlacklist);
            this.advTreeGridParticipant.RequestMoveEmailsToAddress += new GarneVo.ControlsLib.GridControls.EventRequestMoveEmailsWithAddress(this.advTreeGridParticipant_RequestMoveEmailsToAddress);
            this.advTreeGridParticipant.RequestCopyEmailsFromAddress += new GarneVo.ControlsLib.GridControls.EventRequestCopyEmailsWithAddress(this.advTreeGridParticipant_RequestCopyEmailsFromAddress);
            this.advTreeGridParticipant.RequestCopyEmailsFromDomain += new GarneVo.ControlsLib.GridControls.EventRequestCopyEmailsWithDomain(this.advTreeGridParticipant_RequestCopyEmailsFromDomain);
            this.advTreeGridParticipant.RequestSendEmai += new GarneVo.ControlsLib.GridControls.EventRequestSendEmail(this.advTreeGridParticipant_RequestSendEmai);
            this.advTreeGridParticipant.RequestSearchToEmailsWithAddress += new GarneVo.ControlsLib.GridControls.EventRequestSearchToEmailsWithAddress(this.advTreeGridParticipant_RequestSearchToEmailsWithAddress);
            this.advTreeGridParticipant.RequestSearchEmailsWithDomain += new GarneVo.ControlsLib.GridControls.EventRequestSearchEmailsWithDomain(this.advTreeGridParticipant_RequestSearchEmailsWithDomain);
            this.advTreeGridParticipant.RequestMoveEmailsFromDomain += new GarneVo.ControlsLib.GridControls.EventRequestMoveEmailsWithDomain(this.advTreeGridParticipant_RequestMoveEmailsFromDomain);
            this.advTreeGridParticipant.RequestCopyEmailsToDomain += new GarneVo.ControlsLib.GridControls.EventRequestCopyEmailsWithDomain(this.advTreeGridParticipant_RequestCopyEmailsToDomain);
            this.advTreeGridParticipant.RequestCopyEmailsToAddress += new GarneVo.ControlsLib.GridControls.EventRequestCopyEmailsWithAddress(this.advTreeGridParticipant_RequestCopyEmailsToAddress);
            this.advTreeGridParticipant.RequestViewProfile += new GarneVo.ControlsLib.GridControls.EventRequestViewProfile(this.advTreeGridParticipant_RequestViewProfile);
            this.advTreeGridParticipant.RequestLatesEmailInConversation += new GarneVo.ControlsLib.GridControls.EventRequestLatesEmailInConversation(this.advTreeGridParticipant_RequestLatesEmailInConversation);
            this.advTreeGridParticipant.GotoAEMClick += new GarneVo.ControlsLib.GridControls.EventGotoAEMClick(this.advTreeGridParticipant_GotoAEMClick);
            // 
            // ParticipantPanelTitle
            // 
            resources.ApplyResources(this.ParticipantPanelTitle, "ParticipantPanelTitle");
            // 
            // 
            // 
            this.ParticipantPanelTitle.CanvasColor = System.Drawing.SystemColors.Control;
            this.ParticipantPanelTitle.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.ParticipantPanelTitle.Controls.Add(this.Participantlabel);
            this.ParticipantPanelTitle.Controls.Add(this.ParticipantreflectionImage);
            this.ParticipantPanelTitle.Controls.Add(this.btnSearchParticipants);
            this.ParticipantPanelTitle.Controls.Add(this.btnParticipantZoom);
            this.ParticipantPanelTitle.Controls.Add(this.btnParticipantClose);
            this.ParticipantPanelTitle.Name = "ParticipantPanelTitle";
            this.ParticipantPanelTitle.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.ParticipantPanelTitle.Style.BackColor1.Color = System.Drawing.Color.Green;
            this.ParticipantPanelTitle.Style.BackColor2.Alpha = ((byte)(200));
            this.ParticipantPanelTitle.Style.BackColor2.Color = System.Drawing.Color.Green;
            this.ParticipantPanelTitle.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.ParticipantPanelTitle.Style.BorderColor.Color = System.Drawing.Color.Green;
            this.ParticipantPanelTitle.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.ParticipantPanelTitle.Style.GradientAngle = 90;
            // 
            // Participantlabel
            // 
            resources.ApplyResources(this.Participantlabel, "Participantlabel");
            this.Participantlabel.ForeColor = System.Drawing.Color.White;
            this.Participantlabel.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.Participantlabel.Name = "Participantlabel";
            this.Participantlabel.PaddingLeft = 2;
            this.Participantlabel.PaddingRight = 2;
            // 
            // ParticipantreflectionImage
            // 
            resources.ApplyResources(this.ParticipantreflectionImage, "ParticipantreflectionImage");
            this.ParticipantreflectionImage.Image = ((System.Drawing.Image)(resources.GetObject("ParticipantreflectionImage.Image")));
            this.ParticipantreflectionImage.Name = "ParticipantreflectionImage";
            this.ParticipantreflectionImage.ReflectionEnabled = false;
            // 
            // btnSearchParticipants
            // 
            this.btnSearchParticipants.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnSearchParticipants.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            resources.ApplyResources(this.btnSearchParticipants, "btnSearchParticipants");
            this.btnSearchParticipants.FocusCuesEnabled = false;
            this.btnSearchParticipants.ForeColor = System.Drawing.Color.LightGray;
            this.btnSearchParticipants.Image = global::ElteLor.Properties.Resources.search;
            this.btnSearchParticipants.ImageFixedSize = new System.Drawing.Size(18, 18);
            this.btnSearchParticipants.Name = "btnSearchParticipants";
            this.btnSearchParticipants.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            this.btnSearchParticipants.Click += new System.EventHandler(this.btnQueryParticipants_Click);
            // 
            // btnParticipantZoom
            // 
            this.btnParticipantZoom.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnParticipantZoom.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            resources.ApplyResources(this.btnParticipantZoom, "btnParticipantZoom");
            this.btnParticipantZoom.FocusCuesEnabled = false;
            this.btnParticipantZoom.ForeColor = System.Drawing.Color.LightGray;
            this.btnParticipantZoom.Image = global::ElteLor.Properties.Resources.zoom_in;
            this.btnParticipantZoom.ImageFixedSize = new System.Drawing.Size(18, 18);
            this.btnParticipantZoom.Name = "btnParticipantZoom";
            this.btnParticipantZoom.Tag = "ZoomOut";
            this.btnParticipantZoom.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            this.btnParticipantZoom.Click += new System.EventHandler(this.btn_ParticipantZoomOut_Click);
            // 
            // btnParticipantClose
            // 
            this.btnParticipantClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnParticipantClose.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            resources.ApplyResources(this.btnParticipantClose, "btnParticipantClose");
            this.btnParticipantClose.FocusCuesEnabled = false;
            this.btnParticipantClose.ForeColor = System.Drawing.Color.LightGray;
            this.btnParticipantClose.HotTrackingStyle = DevComponents.DotNetBar.eHotTrackingStyle.Underline;
            this.btnParticipantClose.Image = ((System.Drawing.Image)(resources.GetObject("btnParticipantClose.Image")));
            this.btnParticipantClose.Name = "btnParticipantClose";
            this.btnParticipantClose.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            this.btnParticipantClose.Click += new System.EventHandler(this.btnParticipantClose_Click);
            this.btnParticipantClose.MouseEnter += new System.EventHandler(this.btnParticipantClose_MouseEnter);
            this.btnParticipantClose.MouseLeave += new System.EventHandler(this.btnParticipantClose_MouseLeave);
            // 
            // panelLoading
            // 
            this.panelLoading.BackColor = System.Drawing.Color.White;
            this.panelLoading.Controls.Add(this.labelLoading);
            resources.ApplyResources(this.panelLoading, "panelLoading");
            this.panelLoading.Name = "panelLoading";
            // 
            // labelLoading
            // 
            this.labelLoading.AutoEllipsis = true;
            resources.ApplyResources(this.labelLoading, "labelLoading");
            this.labelLoading.ForeColor = System.Drawing.Color.FromArgb(0, 64, 0);
            this.labelLoading.Image = global::ElteLor.Properties.Resources.loading;
            this.labelLoading.Name = "labelLoading";
            // 
            // TopContentPanelEx
            // 
            resources.ApplyResources(this.TopContentPanelEx, "TopContentPanelEx");
            // 
            // 
            // 
            this.TopContentPanelEx.CanvasColor = System.Drawing.SystemColors.Control;
            this.TopContentPanelEx.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.TopContentPanelEx.Controls.Add(this.ContentpanelEx);
            this.TopContentPanelEx.Name = "TopContentPanelEx";
            this.TopContentPanelEx.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.TopContentPanelEx.Style.BackColor1.Color = System.Drawing.Color.FromArgb(238, 238, 238);
            this.TopContentPanelEx.Style.BackColor2.Color = System.Drawing.Color.FromArgb(238, 238, 238);
            this.TopContentPanelEx.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.TopContentPanelEx.Style.BorderColor.Color = System.Drawing.Color.Gray;
            this.TopContentPanelEx.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.TopContentPanelEx.Style.GradientAngle = 90;
            // 
            // ContentpanelEx
            // 
            this.ContentpanelEx.Controls.Add(this.conversationText);
            resources.ApplyResources(this.ContentpanelEx, "ContentpanelEx");
            this.ContentpanelEx.Name = "ContentpanelEx";
            // 
            // conversationText
            // 
            this.conversationText.EmailImageType = GarneVo.ControlsLib.ConversationBrowser.EmailImageTypes.None;
            this.conversationText.FromName = "";
            this.conversationText.IsConversation = false;
            resources.ApplyResources(this.conversationText, "conversationText");
            this.conversationText.Name = "conversationText";
            this.conversationText.SearchToolsBarVisible = false;
            this.conversationText.SendName = "";
            this.conversationText.Subject = "";
            this.conversationText.ToName = "";
            this.conversationText.RequestDelConversation += new GarneVo.ControlsLib.ConversationBrowser.EventRequestDelConversation(this.conversationText_RequestDelConversation);
            this.conversationText.RequestOpenConversation += new GarneVo.ControlsLib.ConversationBrowser.EventRequestOpenConversation(this.conversationText_RequestOpenConversation);
            // 
            // BackContentpanelEx
            // 
            resources.ApplyResources(this.BackContentpanelEx, "BackContentpanelEx");
            // 
            // 
            // 
            this.BackContentpanelEx.CanvasColor = System.Drawing.SystemColors.Control;
            this.BackContentpanelEx.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.BackContentpanelEx.Controls.Add(this.panel3);
            this.BackContentpanelEx.Name = "BackContentpanelEx";
            this.BackContentpanelEx.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackContentpanelEx.Style.BackColor1.Color = System.Drawing.Color.FromArgb(238, 238, 238);
            this.BackContentpanelEx.Style.BackColor2.Color = System.Drawing.Color.FromArgb(238, 238, 238);
            this.BackContentpanelEx.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.BackContentpanelEx.Style.BorderColor.Color = System.Drawing.Color.FromArgb(238, 238, 238);
            this.BackContentpanelEx.Style.ForeColor.Color = System.Drawing.Color.FromArgb(8, 55, 114);
            this.BackContentpanelEx.Style.GradientAngle = 90;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.conversationHtml);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // conversationHtml
            // 
            this.conversationHtml.EmailImageType = GarneVo.ControlsLib.ConversationBrowser.EmailImageTypes.None;
            this.conversationHtml.FromName = "";
            resources.ApplyResources(this.conversationHtml, "conversationHtml");
            this.conversationHtml.Name = "conversationHtml";
            this.conversationHtml.SendName = "";
            this.conversationHtml.Subject = "";
            this.conversationHtml.ToName = "";
            this.conversationHtml.LoadConversationComplated += new GarneVo.ControlsLib.ConversationBrowser.EventLoadConversationComplated(this.conversationHtml_LoadConversationComplated);
            this.conversationHtml.AttachmentClick += new GarneVo.ControlsLib.ConversationBrowser.EventAttachmentClick(this.conversationHtml_AttachmentClick);
            this.conversationHtml.AemSubjectClick += new GarneVo.ControlsLib.ConversationBrowser.EventAemSubjectClick(this.conversationHtml_AemSubjectClick);
            // 
            // RelatedEmailsexpandableSplitter
            // 
            resources.ApplyResources(this.RelatedEmailsexpandableSplitter, "RelatedEmailsexpandableSplitter");
            this.RelatedEmailsexpandableSplitter.BackColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.RelatedEmailsexpandableSplitter.BackColor2 = System.Drawing.Color.FromArgb(101, 147, 207);
            this.RelatedEmailsexpandableSplitter.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.RelatedEmailsexpandableSplitter.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.RelatedEmailsexpandableSplitter.Expandable = false;
            this.RelatedEmailsexpandableSplitter.ExpandFillColor = System.Drawing.Color.FromArgb(101, 147, 207);
            this.RelatedEmailsexpandableSplitter.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.RelatedEmailsexpandableSplitter.ExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.RelatedEmailsexpandableSplitter.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.RelatedEmailsexpandableSplitter.GripDarkColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.RelatedEmailsexpandableSplitter.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.RelatedEmailsexpandableSplitter.GripLightColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.RelatedEmailsexpandableSplitter.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.RelatedEmailsexpandableSplitter.HotBackColor = System.Drawing.Color.FromArgb(252, 151, 61);
            this.RelatedEmailsexpandableSplitter.HotBackColor2 = System.Drawing.Color.FromArgb(255, 184, 94);
            this.RelatedEmailsexpandableSplitter.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.RelatedEmailsexpandableSplitter.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.RelatedEmailsexpandableSplitter.HotExpandFillColor = System.Drawing.Color.FromArgb(101, 147, 207);
            this.RelatedEmailsexpandableSplitter.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.RelatedEmailsexpandableSplitter.HotExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.RelatedEmailsexpandableSplitter.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.RelatedEmailsexpandableSplitter.HotGripDarkColor = System.Drawing.Color.FromArgb(101, 147, 207);
            this.RelatedEmailsexpandableSplitter.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.RelatedEmailsexpandableSplitter.HotGripLightColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.RelatedEmailsexpandableSplitter.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.RelatedEmailsexpandableSplitter.Name = "RelatedEmailsexpandableSplitter";
            this.RelatedEmailsexpandableSplitter.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
            this.RelatedEmailsexpandableSplitter.TabStop = false;
            // 
            // RelatedEmailsPanelEx
            // 
            resources.ApplyResources(this.RelatedEmailsPanelEx, "RelatedEmailsPanelEx");
            // 
            // 
            // 
            this.RelatedEmailsPanelEx.CanvasColor = System.Drawing.Color.Silver;
            this.RelatedEmailsPanelEx.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.RelatedEmailsPanelEx.Controls.Add(this.RelatedEmailsPanel);
            this.RelatedEmailsPanelEx.Name = "RelatedEmailsPanelEx";
            this.RelatedEmailsPanelEx.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.RelatedEmailsPanelEx.Style.BackColor1.Color = System.Drawing.Color.FromArgb(238, 238, 238);
            this.RelatedEmailsPanelEx.Style.BackColor2.Color = System.Drawing.Color.FromArgb(238, 238, 238);
            this.RelatedEmailsPanelEx.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.RelatedEmailsPanelEx.Style.BorderColor.Color = System.Drawing.Color.FromArgb(238, 238, 238);
            this.RelatedEmailsPanelEx.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.RelatedEmailsPanelEx.Style.GradientAngle = 90;
            this.RelatedEmailsPanelEx.SizeChanged += new System.EventHandler(this.RelatedEmailspanelEx_SizeChanged);
            // 
            // RelatedEmailsPanel
            // 
            resources.ApplyResources(this.RelatedEmailsPanel, "RelatedEmailsPanel");
            // 
            // 
            // 
            this.RelatedEmailsPanel.CanvasColor = System.Drawing.SystemColors.Control;
            this.RelatedEmailsPanel.Controls.Add(this.RelatedEmailsPanelContainer);
            this.RelatedEmailsPanel.Controls.Add(this.RelatedEmailsPanelTitle);
            this.RelatedEmailsPanel.Name = "RelatedEmailsPanel";
            this.RelatedEmailsPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.RelatedEmailsPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.RelatedEmailsPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.RelatedEmailsPanel.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.RelatedEmailsPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.RelatedEmailsPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.RelatedEmailsPanel.Style.GradientAngle = 90;
            // 
            // RelatedEmailsPanelContainer
            // 
            resources.ApplyResources(this.RelatedEmailsPanelContainer, "RelatedEmailsPanelContainer");
            // 
            // 
            // 
            this.RelatedEmailsPanelContainer.CanvasColor = System.Drawing.SystemColors.Control;
            this.RelatedEmailsPanelContainer.Controls.Add(this.advTreeGridRelatedEmail);
            this.RelatedEmailsPanelContainer.Name = "RelatedEmailsPanelContainer";
            this.RelatedEmailsPanelContainer.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.RelatedEmailsPanelContainer.Style.BackColor1.Color = System.Drawing.Color.White;
            this.RelatedEmailsPanelContainer.Style.BackColor2.Color = System.Drawing.Color.White;
            this.RelatedEmailsPanelContainer.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.RelatedEmailsPanelContainer.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.RelatedEmailsPanelContainer.Style.GradientAngle = 90;
            // 
            // advTreeGridRelatedEmail
            // 
            this.advTreeGridRelatedEmail.CurrentRelatedEmailNode = null;
            this.advTreeGridRelatedEmail.DistinctionClick = true;
            resources.ApplyResources(this.advTreeGridRelatedEmail, "advTreeGridRelatedEmail");
            this.advTreeGridRelatedEmail.GridColumnLineVisible = false;
            this.advTreeGridRelatedEmail.GridRowLineVisible = false;
            this.advTreeGridRelatedEmail.GroupCollection = null;
            this.advTreeGridRelatedEmail.Name = "advTreeGridRelatedEmail";
            this.advTreeGridRelatedEmail.RealRelatedEmails = null;
            this.advTreeGridRelatedEmail.TabStop = false;
            this.advTreeGridRelatedEmail.RequestDelAll += new GarneVo.ControlsLib.GridControls.EventRequestDelAll(this.advTreeGridRelatedEmail_RequestDelAll);
            this.advTreeGridRelatedEmail.RequestDel += new GarneVo.ControlsLib.GridControls.EventRequestDel(this.advTreeGridRelatedEmail_RequestDel);
            this.advTreeGridRelatedEmail.RequestOpen += new GarneVo.ControlsLib.GridControls.EventRequestOpen(this.advTreeGridRelatedEmail_RequestOpen);
            this.advTreeGridRelatedEmail.RequestReply += new GarneVo.ControlsLib.GridControls.EventRequestReply(this.advTreeGridRelatedEmail_RequestReply);
            this.advTreeGridRelatedEmail.RelatedEmailRowDoubleClick += new GarneVo.ControlsLib.GridControls.EventRelatedEmailRowDoubleClick(this.advTreeGridRelatedEmail_RelatedEmailRowDoubleClick);
            this.advTreeGridRelatedEmail.RelatedEmailRowSingleClick += new GarneVo.ControlsLib.GridControls.EventRelatedEmailRowSingleClick(this.advTreeGridRelatedEmail_RelatedEmailRowSingleClick);
            this.advTreeGridRelatedEmail.RequestForward += new GarneVo.ControlsLib.GridControls.EventRequestForward(this.advTreeGridRelatedEmail_RequestForward);
            this.advTreeGridRelatedEmail.RequestForwardAsAttachment += new GarneVo.ControlsLib.GridControls.EventRequestForwardAsAttachment(this.advTreeGridRelatedEmail_RequestForwardAsAttachment);
            this.advTreeGridRelatedEmail.RequestMarkRead += new GarneVo.ControlsLib.GridControls.EventRequestMarkRead(this.advTreeGridRelatedEmail_RequestMarkRead);
            this.advTreeGridRelatedEmail.RequestMarkUnRead += new GarneVo.ControlsLib.GridControls.EventRequestMarkUnRead(this.advTreeGridRelatedEmail_RequestMarkUnRead);
            // 
            // RelatedEmailsPanelTitle
            // 
            resources.ApplyResources(this.RelatedEmailsPanelTitle, "RelatedEmailsPanelTitle");
            // 
            // 
            // 
            this.RelatedEmailsPanelTitle.CanvasColor = System.Drawing.SystemColors.Control;
            this.RelatedEmailsPanelTitle.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.RelatedEmailsPanelTitle.Controls.Add(this.bar1);
            this.RelatedEmailsPanelTitle.Controls.Add(this.btnSearchRelatedEmail);
            this.RelatedEmailsPanelTitle.Controls.Add(this.RelatedEmailsreflectionImage);
            this.RelatedEmailsPanelTitle.Controls.Add(this.btnRelatedEmailZoom);
            this.RelatedEmailsPanelTitle.Controls.Add(this.btnRelatedEmailsClose);
            this.RelatedEmailsPanelTitle.Name = "RelatedEmailsPanelTitle";
            this.RelatedEmailsPanelTitle.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.RelatedEmailsPanelTitle.Style.BackColor1.Color = System.Drawing.Color.Green;
            this.RelatedEmailsPanelTitle.Style.BackColor2.Alpha = ((byte)(200));
            this.RelatedEmailsPanelTitle.Style.BackColor2.Color = System.Drawing.Color.Green;
            this.RelatedEmailsPanelTitle.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.RelatedEmailsPanelTitle.Style.BorderColor.Color = System.Drawing.Color.Green;
            this.RelatedEmailsPanelTitle.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.RelatedEmailsPanelTitle.Style.GradientAngle = 90;
            // 
            // bar1
            // 
            resources.ApplyResources(this.bar1, "bar1");
            this.bar1.AccessibleRole = System.Windows.Forms.AccessibleRole.TitleBar;
            this.bar1.AutoHideAnimationTime = 0;
            this.bar1.BackColor = System.Drawing.Color.Transparent;
            this.bar1.BarType = DevComponents.DotNetBar.eBarType.MenuBar;
            this.bar1.CanHide = true;
            // 
            // 
            // 
            this.bar1.ColorScheme.BarBackground = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.bar1.ColorScheme.BarBackground2 = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.bar1.ColorScheme.BarDockedBorder = System.Drawing.Color.FromArgb(0, 0, 0);
            this.bar1.ColorScheme.BarFloatingBorder = System.Drawing.Color.FromArgb(0, 0, 0);
            this.bar1.ColorScheme.CustomizeText = System.Drawing.Color.FromArgb(255, 255, 255);
            this.bar1.ColorScheme.ItemCheckedBackground = System.Drawing.Color.FromArgb(0, 128, 128);
            this.bar1.ColorScheme.ItemCheckedBackground2 = System.Drawing.Color.FromArgb(64, 64, 0);
            this.bar1.ColorScheme.ItemCheckedBorder = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.bar1.ColorScheme.ItemCheckedText = System.Drawing.Color.FromArgb(255, 255, 255);
            this.bar1.ColorScheme.ItemExpandedBackground = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.bar1.ColorScheme.ItemExpandedBackground2 = System.Drawing.Color.Transparent;
            this.bar1.ColorScheme.ItemExpandedBorder = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.bar1.ColorScheme.ItemExpandedShadow = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.bar1.ColorScheme.ItemExpandedText = System.Drawing.Color.FromArgb(255, 255, 255);
            this.bar1.ColorScheme.ItemHotBackground = System.Drawing.Color.FromArgb(255, 165, 0);
            this.bar1.ColorScheme.ItemHotBackground2 = System.Drawing.Color.FromArgb(218, 165, 32);
            this.bar1.ColorScheme.ItemHotBorder = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.bar1.ColorScheme.ItemHotText = System.Drawing.Color.FromArgb(255, 255, 255);
            this.bar1.ColorScheme.ItemPressedBackground = System.Drawing.Color.FromArgb(0, 128, 0);
            this.bar1.ColorScheme.ItemPressedBackground2 = System.Drawing.Color.FromArgb(0, 128, 0);
            this.bar1.ColorScheme.ItemPressedBorder = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.bar1.ColorScheme.ItemPressedText = System.Drawing.Color.FromArgb(255, 255, 255);
            this.bar1.ColorScheme.ItemSeparator = System.Drawing.Color.FromArgb(128, 128, 128);
            this.bar1.ColorScheme.ItemText = System.Drawing.Color.FromArgb(255, 255, 255);
            this.bar1.ColorScheme.MenuBackground = System.Drawing.Color.FromArgb(0, 128, 0);
            this.bar1.ColorScheme.MenuBackground2 = System.Drawing.Color.FromArgb(0, 64, 0);
            this.bar1.ColorScheme.MenuBorder = System.Drawing.Color.FromArgb(0, 128, 0);
            this.bar1.ColorScheme.MenuSide = System.Drawing.Color.FromArgb(0, 128, 0);
            this.bar1.ColorScheme.MenuSide2 = System.Drawing.Color.Green;
            this.bar1.DockSide = DevComponents.DotNetBar.eDockSide.Right;
            this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.menuRelatedEmailMode});
            this.bar1.Name = "bar1";
            this.bar1.PaddingBottom = 0;
            this.bar1.PaddingLeft = -3;
            this.bar1.PaddingRight = 0;
            this.bar1.PaddingTop = 0;
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
            this.bar1.TabStop = false;
            // 
            // menuRelatedEmailMode
            // 
            this.menuRelatedEmailMode.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.TextOnlyAlways;
            this.menuRelatedEmailMode.ClickAutoRepeat = true;
            this.menuRelatedEmailMode.ImagePaddingHorizontal = 0;
            this.menuRelatedEmailMode.ImagePaddingVertical = 0;
            this.menuRelatedEmailMode.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.menuRelatedEmailMode.Name = "menuRelatedEmailMode";
            this.menuRelatedEmailMode.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.Slide;
            this.menuRelatedEmailMode.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor();
            this.menuRelatedEmailMode.ShowSubItems = false;
            this.menuRelatedEmailMode.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.menuConversationSmailMode,
            this.menuConversationMediumMode,
            this.menuConversationLargeMode,
            this.menuConversationSetMode});
            this.menuRelatedEmailMode.SubItemsExpandWidth = 20;
            resources.ApplyResources(this.menuRelatedEmailMode, "menuRelatedEmailMode");
            this.menuRelatedEmailMode.Click += new System.EventHandler(this.menuRelatedEmailMode_Click);
            // 
            // menuConversationSmailMode
            // 
            this.menuConversationSmailMode.ImagePaddingHorizontal = 8;
            this.menuConversationSmailMode.Name = "menuConversationSmailMode";
            this.menuConversationSmailMode.OptionGroup = "ViewMode";
            resources.ApplyResources(this.menuConversationSmailMode, "menuConversationSmailMode");
            this.menuConversationSmailMode.CheckedChanged += new System.EventHandler(this.menuConversationSmailMode_CheckedChanged);
            // 
            // menuConversationMediumMode
            // 
            this.menuConversationMediumMode.ImagePaddingHorizontal = 8;
            this.menuConversationMediumMode.Name = "menuConversationMediumMode";
            this.menuConversationMediumMode.OptionGroup = "ViewMode";
            resources.ApplyResources(this.menuConversationMediumMode, "menuConversationMediumMode");
            this.menuConversationMediumMode.CheckedChanged += new System.EventHandler(this.menuConversationMedumMode_CheckedChanged);
            // 
            // menuConversationLargeMode
            // 
            this.menuConversationLargeMode.ImagePaddingHorizontal = 8;
            this.menuConversationLargeMode.Name = "menuConversationLargeMode";
            this.menuConversationLargeMode.OptionGroup = "ViewMode";
            resources.ApplyResources(this.menuConversationLargeMode, "menuConversationLargeMode");
            this.menuConversationLargeMode.CheckedChanged += new System.EventHandler(this.menuConversationLargeMode_CheckedChanged);
            // 
            // menuConversationSetMode
            // 
            this.menuConversationSetMode.BeginGroup = true;
            this.menuConversationSetMode.ImagePaddingHorizontal = 8;
            this.menuConversationSetMode.Name = "menuConversationSetMode";
            resources.ApplyResources(this.menuConversationSetMode, "menuConversationSetMode");
            this.menuConversationSetMode.Click += new System.EventHandler(this.menuConversationSetMode_Click);
            // 
            // btnSearchRelatedEmail
            // 
            this.btnSearchRelatedEmail.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnSearchRelatedEmail.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            resources.ApplyResources(this.btnSearchRelatedEmail, "btnSearchRelatedEmail");
            this.btnSearchRelatedEmail.FocusCuesEnabled = false;
            this.btnSearchRelatedEmail.ForeColor = System.Drawing.Color.LightGray;
            this.btnSearchRelatedEmail.Image = global::ElteLor.Properties.Resources.search;
            this.btnSearchRelatedEmail.ImageFixedSize = new System.Drawing.Size(18, 18);
            this.btnSearchRelatedEmail.Name = "btnSearchRelatedEmail";
            this.btnSearchRelatedEmail.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            this.btnSearchRelatedEmail.Click += new System.EventHandler(this.btnQueryRelatedEmail_Click);
            // 
            // RelatedEmailsreflectionImage
            // 
            resources.ApplyResources(this.RelatedEmailsreflectionImage, "RelatedEmailsreflectionImage");
            this.RelatedEmailsreflectionImage.Image = ((System.Drawing.Image)(resources.GetObject("RelatedEmailsreflectionImage.Image")));
            this.RelatedEmailsreflectionImage.Name = "RelatedEmailsreflectionImage";
            this.RelatedEmailsreflectionImage.ReflectionEnabled = false;
            // 
            // btnRelatedEmailZoom
            // 
            this.btnRelatedEmailZoom.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnRelatedEmailZoom.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            resources.ApplyResources(this.btnRelatedEmailZoom, "btnRelatedEmailZoom");
            this.btnRelatedEmailZoom.FocusCuesEnabled = false;
            this.btnRelatedEmailZoom.ForeColor = System.Drawing.Color.LightGray;
            this.btnRelatedEmailZoom.Image = global::ElteLor.Properties.Resources.zoom_in;
            this.btnRelatedEmailZoom.ImageFixedSize = new System.Drawing.Size(18, 18);
            this.btnRelatedEmailZoom.Name = "btnRelatedEmailZoom";
            this.btnRelatedEmailZoom.Tag = "ZoomOut";
            this.btnRelatedEmailZoom.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            this.btnRelatedEmailZoom.Click += new System.EventHandler(this.btn_RelatedEmailZoomOut_Click);
            // 
            // btnRelatedEmailsClose
            // 
            this.btnRelatedEmailsClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnRelatedEmailsClose.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            resources.ApplyResources(this.btnRelatedEmailsClose, "btnRelatedEmailsClose");
            this.btnRelatedEmailsClose.FocusCuesEnabled = false;
            this.btnRelatedEmailsClose.ForeColor = System.Drawing.Color.LightGray;
            this.btnRelatedEmailsClose.Image = ((System.Drawing.Image)(resources.GetObject("btnRelatedEmailsClose.Image")));
            this.btnRelatedEmailsClose.Name = "btnRelatedEmailsClose";
            this.btnRelatedEmailsClose.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            this.btnRelatedEmailsClose.Click += new System.EventHandler(this.btnRelatedEmailsClose_Click);
            this.btnRelatedEmailsClose.MouseEnter += new System.EventHandler(this.btnRelatedEmailsClose_MouseEnter);
            this.btnRelatedEmailsClose.MouseLeave += new System.EventHandler(this.btnRelatedEmailsClose_MouseLeave);
            // 
            // AttachmentexpandableSplitter
            // 
            this.AttachmentexpandableSplitter.BackColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.AttachmentexpandableSplitter.BackColor2 = System.Drawing.Color.FromArgb(101, 147, 207);
            this.AttachmentexpandableSplitter.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.AttachmentexpandableSplitter.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.AttachmentexpandableSplitter.Expandable = false;
            this.AttachmentexpandableSplitter.ExpandFillColor = System.Drawing.Color.FromArgb(101, 147, 207);
            this.AttachmentexpandableSplitter.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.AttachmentexpandableSplitter.ExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.AttachmentexpandableSplitter.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.AttachmentexpandableSplitter.GripDarkColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.AttachmentexpandableSplitter.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.AttachmentexpandableSplitter.GripLightColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.AttachmentexpandableSplitter.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.AttachmentexpandableSplitter.HotBackColor = System.Drawing.Color.FromArgb(252, 151, 61);
            this.AttachmentexpandableSplitter.HotBackColor2 = System.Drawing.Color.FromArgb(255, 184, 94);
            this.AttachmentexpandableSplitter.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.AttachmentexpandableSplitter.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.AttachmentexpandableSplitter.HotExpandFillColor = System.Drawing.Color.FromArgb(101, 147, 207);
            this.AttachmentexpandableSplitter.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.AttachmentexpandableSplitter.HotExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.AttachmentexpandableSplitter.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.AttachmentexpandableSplitter.HotGripDarkColor = System.Drawing.Color.FromArgb(101, 147, 207);
            this.AttachmentexpandableSplitter.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.AttachmentexpandableSplitter.HotGripLightColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.AttachmentexpandableSplitter.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            resources.ApplyResources(this.AttachmentexpandableSplitter, "AttachmentexpandableSplitter");
            this.AttachmentexpandableSplitter.Name = "AttachmentexpandableSplitter";
            this.AttachmentexpandableSplitter.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
            this.AttachmentexpandableSplitter.TabStop = false;
            // 
            // AttachmentsPanelEx
            // 
            resources.ApplyResources(this.AttachmentsPanelEx, "AttachmentsPanelEx");
            // 
            // 
            // 
            this.AttachmentsPanelEx.CanvasColor = System.Drawing.SystemColors.Control;
            this.AttachmentsPanelEx.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.AttachmentsPanelEx.Controls.Add(this.AttachmentsPanel);
            this.AttachmentsPanelEx.Name = "AttachmentsPanelEx";
            this.AttachmentsPanelEx.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.AttachmentsPanelEx.Style.BackColor1.Color = System.Drawing.Color.FromArgb(238, 238, 238);
            this.AttachmentsPanelEx.Style.BackColor2.Color = System.Drawing.Color.FromArgb(238, 238, 238);
            this.AttachmentsPanelEx.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.AttachmentsPanelEx.Style.BorderColor.Color = System.Drawing.Color.FromArgb(238, 238, 238);
            this.AttachmentsPanelEx.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.AttachmentsPanelEx.Style.GradientAngle = 90;
            this.AttachmentsPanelEx.SizeChanged += new System.EventHandler(this.AttachmentspanelEx_SizeChanged);
            // 
            // AttachmentsPanel
            // 
            resources.ApplyResources(this.AttachmentsPanel, "AttachmentsPanel");
            // 
            // 
            // 
            this.AttachmentsPanel.CanvasColor = System.Drawing.SystemColors.Control;
            this.AttachmentsPanel.Controls.Add(this.AttachmentsPanelContainer);
            this.AttachmentsPanel.Controls.Add(this.AttachmentsPanelTitle);
            this.AttachmentsPanel.Name = "AttachmentsPanel";
            this.AttachmentsPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.AttachmentsPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.AttachmentsPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.AttachmentsPanel.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.AttachmentsPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.AttachmentsPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.AttachmentsPanel.Style.GradientAngle = 90;
            // 
            // AttachmentsPanelContainer
            // 
            resources.ApplyResources(this.AttachmentsPanelContainer, "AttachmentsPanelContainer");
            // 
            // 
            // 
            this.AttachmentsPanelContainer.CanvasColor = System.Drawing.SystemColors.Control;
            this.AttachmentsPanelContainer.Controls.Add(this.advTreeGridAttachment);
            this.AttachmentsPanelContainer.Name = "AttachmentsPanelContainer";
            this.AttachmentsPanelContainer.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.AttachmentsPanelContainer.Style.BackColor1.Color = System.Drawing.Color.White;
            this.AttachmentsPanelContainer.Style.BackColor2.Color = System.Drawing.Color.White;
            this.AttachmentsPanelContainer.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.AttachmentsPanelContainer.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.AttachmentsPanelContainer.Style.GradientAngle = 90;
            // 
            // advTreeGridAttachment
            // 
            this.advTreeGridAttachment.ActiveAttachments = null;
            resources.ApplyResources(this.advTreeGridAttachment, "advTreeGridAttachment");
            this.advTreeGridAttachment.GridColumnLineVisible = false;
            this.advTreeGridAttachment.GridRowLineVisible = false;
            this.advTreeGridAttachment.MultiSelect = true;
            this.advTreeGridAttachment.Name = "advTreeGridAttachment";
            this.advTreeGridAttachment.RealAttachments = null;
            this.advTreeGridAttachment.TabStop = false;
            this.advTreeGridAttachment.RequestOpenEmail += new GarneVo.ControlsLib.GridControls.EventRequestOpenEmail(this.advTreeGridAttachment_RequestOpenEmail);
            this.advTreeGridAttachment.RequestOpenAttachment += new GarneVo.ControlsLib.GridControls.EventRequestOpenAttachment(this.advTreeGridAttachment_RequestOpenAttachment);
            this.advTreeGridAttachment.AttachmentRowDoubleClick += new GarneVo.ControlsLib.GridControls.EventAttachmentRowDoubleClick(this.advTreeGridAttachment_AttachmentRowDoubleClick);
            this.advTreeGridAttachment.RequestForwardAttachment += new GarneVo.ControlsLib.GridControls.EventRequestForwardAttachment(this.advTreeGridAttachment_RequestForwardAttachment);
            this.advTreeGridAttachment.RequestSaveAsAttachment += new GarneVo.ControlsLib.GridControls.EventRequestSaveAsAttachment(this.advTreeGridAttachment_RequestSaveAsAttachment);
            // 
            // AttachmentsPanelTitle
            // 
            resources.ApplyResources(this.AttachmentsPanelTitle, "AttachmentsPanelTitle");
            // 
            // 
            // 
            this.AttachmentsPanelTitle.CanvasColor = System.Drawing.SystemColors.Control;
            this.AttachmentsPanelTitle.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.AttachmentsPanelTitle.Controls.Add(this.Attachmentslabel);
            this.AttachmentsPanelTitle.Controls.Add(this.AttachmentsreflectionImage);
            this.AttachmentsPanelTitle.Controls.Add(this.btnSearchAttachments);
            this.AttachmentsPanelTitle.Controls.Add(this.btnAttachmentZoom);
            this.AttachmentsPanelTitle.Controls.Add(this.btnAttachmentClose);
            this.AttachmentsPanelTitle.Name = "AttachmentsPanelTitle";
            this.AttachmentsPanelTitle.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.AttachmentsPanelTitle.Style.BackColor1.Color = System.Drawing.Color.Green;
            this.AttachmentsPanelTitle.Style.BackColor2.Alpha = ((byte)(200));
            this.AttachmentsPanelTitle.Style.BackColor2.Color = System.Drawing.Color.Green;
            this.AttachmentsPanelTitle.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.AttachmentsPanelTitle.Style.BorderColor.Color = System.Drawing.Color.Green;
            this.AttachmentsPanelTitle.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.AttachmentsPanelTitle.Style.GradientAngle = 90;
            // 
            // Attachmentslabel
            // 
            resources.ApplyResources(this.Attachmentslabel, "Attachmentslabel");
            this.Attachmentslabel.ForeColor = System.Drawing.Color.White;
            this.Attachmentslabel.Name = "Attachmentslabel";
            this.Attachmentslabel.PaddingLeft = 2;
            this.Attachmentslabel.PaddingRight = 2;
            // 
            // AttachmentsreflectionImage
            // 
            resources.ApplyResources(this.AttachmentsreflectionImage, "AttachmentsreflectionImage");
            this.AttachmentsreflectionImage.Image = ((System.Drawing.Image)(resources.GetObject("AttachmentsreflectionImage.Image")));
            this.AttachmentsreflectionImage.Name = "AttachmentsreflectionImage";
            this.AttachmentsreflectionImage.ReflectionEnabled = false;
            // 
            // btnSearchAttachments
            // 
            this.btnSearchAttachments.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnSearchAttachments.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            resources.ApplyResources(this.btnSearchAttachments, "btnSearchAttachments");
            this.btnSearchAttachments.FocusCuesEnabled = false;
            this.btnSearchAttachments.ForeColor = System.Drawing.Color.LightGray;
            this.btnSearchAttachments.Image = global::ElteLor.Properties.Resources.search;
            this.btnSearchAttachments.ImageFixedSize = new System.Drawing.Size(18, 18);
            this.btnSearchAttachments.Name = "btnSearchAttachments";
            this.btnSearchAttachments.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            this.btnSearchAttachments.Click += new System.EventHandler(this.btnQueryAttachments_Click);
            // 
            // btnAttachmentZoom
            // 
            this.btnAttachmentZoom.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnAttachmentZoom.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            resources.ApplyResources(this.btnAttachmentZoom, "btnAttachmentZoom");
            this.btnAttachmentZoom.FocusCuesEnabled = false;
            this.btnAttachmentZoom.ForeColor = System.Drawing.Color.LightGray;
            this.btnAttachmentZoom.Image = global::ElteLor.Properties.Resources.zoom_in;
            this.btnAttachmentZoom.ImageFixedSize = new System.Drawing.Size(18, 18);
            this.btnAttachmentZoom.Name = "btnAttachmentZoom";
            this.btnAttachmentZoom.Tag = "ZoomOut";
            this.btnAttachmentZoom.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            this.btnAttachmentZoom.Click += new System.EventHandler(this.btn_AttachmentZoomOut_Click);
            // 
            // btnAttachmentClose
            // 
            this.btnAttachmentClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnAttachmentClose.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            resources.ApplyResources(this.btnAttachmentClose, "btnAttachmentClose");
            this.btnAttachmentClose.FocusCuesEnabled = false;
            this.btnAttachmentClose.ForeColor = System.Drawing.Color.LightGray;
            this.btnAttachmentClose.Image = ((System.Drawing.Image)(resources.GetObject("btnAttachmentClose.Image")));
            this.btnAttachmentClose.Name = "btnAttachmentClose";
            this.btnAttachmentClose.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            this.btnAttachmentClose.Click += new System.EventHandler(this.btnAttachmentClose_Click);
            this.btnAttachmentClose.MouseEnter += new System.EventHandler(this.btnAttachmentClose_MouseEnter);
            this.btnAttachmentClose.MouseLeave += new System.EventHandler(this.btnAttachmentClose_MouseLeave);
            // 
            // PockedSizeModeExpandableSplitter
            // 
            this.PockedSizeModeExpandableSplitter.BackColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.PockedSizeModeExpandableSplitter.BackColor2 = System.Drawing.Color.FromArgb(101, 147, 207);
            this.PockedSizeModeExpandableSplitter.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.PockedSizeModeExpandableSplitter.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            resources.ApplyResources(this.PockedSizeModeExpandableSplitter, "PockedSizeModeExpandableSplitter");
            this.PockedSizeModeExpandableSplitter.Expandable = false;
            this.PockedSizeModeExpandableSplitter.ExpandFillColor = System.Drawing.Color.FromArgb(101, 147, 207);
            this.PockedSizeModeExpandableSplitter.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.PockedSizeModeExpandableSplitter.ExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.PockedSizeModeExpandableSplitter.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.PockedSizeModeExpandableSplitter.GripDarkColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.PockedSizeModeExpandableSplitter.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.PockedSizeModeExpandableSplitter.GripLightColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.PockedSizeModeExpandableSplitter.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.PockedSizeModeExpandableSplitter.HotBackColor = System.Drawing.Color.FromArgb(252, 151, 61);
            this.PockedSizeModeExpandableSplitter.HotBackColor2 = System.Drawing.Color.FromArgb(255, 184, 94);
            this.PockedSizeModeExpandableSplitter.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.PockedSizeModeExpandableSplitter.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.PockedSizeModeExpandableSplitter.HotExpandFillColor = System.Drawing.Color.FromArgb(101, 147, 207);
            this.PockedSizeModeExpandableSplitter.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.PockedSizeModeExpandableSplitter.HotExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.PockedSizeModeExpandableSplitter.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.PockedSizeModeExpandableSplitter.HotGripDarkColor = System.Drawing.Color.FromArgb(101, 147, 207);
            this.PockedSizeModeExpandableSplitter.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.PockedSizeModeExpandableSplitter.HotGripLightColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.PockedSizeModeExpandableSplitter.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.PockedSizeModeExpandableSplitter.Name = "PockedSizeModeExpandableSplitter";
            this.PockedSizeModeExpandableSplitter.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
            this.PockedSizeModeExpandableSplitter.TabStop = false;
            // 
            // PockedSizeModePanelEx
            // 
            resources.ApplyResources(this.PockedSizeModePanelEx, "PockedSizeModePanelEx");
            // 
            // 
            // 
            this.PockedSizeModePanelEx.CanvasColor = System.Drawing.SystemColors.Control;
            this.PockedSizeModePanelEx.Controls.Add(this.PockedSizeModeTabControl);
            this.PockedSizeModePanelEx.Name = "PockedSizeModePanelEx";
            this.PockedSizeModePanelEx.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.PockedSizeModePanelEx.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.PockedSizeModePanelEx.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.PockedSizeModePanelEx.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.PockedSizeModePanelEx.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.PockedSizeModePanelEx.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.PockedSizeModePanelEx.Style.GradientAngle = 90;
            this.PockedSizeModePanelEx.SizeChanged += new System.EventHandler(this.PockedSizeModePanelEx_SizeChanged);
            // 
            // PockedSizeModeTabControl
            // 
            resources.ApplyResources(this.PockedSizeModeTabControl, "PockedSizeModeTabControl");
            this.PockedSizeModeTabControl.BackColor = System.Drawing.Color.Transparent;
            this.PockedSizeModeTabControl.CanReorderTabs = false;
            this.PockedSizeModeTabControl.CloseButtonVisible = true;
            // 
            // 
            // 
            // 
            // 
            // 
            this.PockedSizeModeTabControl.ColorScheme.TabBackground = System.Drawing.Color.FromArgb(192, 255, 192);
            this.PockedSizeModeTabControl.ColorScheme.TabBackground2 = System.Drawing.Color.Green;
            this.PockedSizeModeTabControl.ColorScheme.TabBorder = System.Drawing.Color.Transparent;
            this.PockedSizeModeTabControl.ColorScheme.TabItemBackground = System.Drawing.Color.Green;
            this.PockedSizeModeTabControl.ColorScheme.TabItemBackground2 = System.Drawing.Color.FromArgb(192, 255, 192);
            this.PockedSizeModeTabControl.ColorScheme.TabItemBorder = System.Drawing.Color.Transparent;
            this.PockedSizeModeTabControl.ColorScheme.TabItemBorderDark = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.PockedSizeModeTabControl.ColorScheme.TabItemHotBackgroundColorBlend.AddRange(new DevComponents.DotNetBar.BackgroundColorBlend[] {
            new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(255, 253, 235), 0F),
            new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(255, 236, 168), 0.45F),
            new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(255, 218, 89), 0.45F),
            new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(255, 230, 141), 1F)});
            this.PockedSizeModeTabControl.ColorScheme.TabItemHotBorder = System.Drawing.Color.FromArgb(192, 255, 192);
            this.PockedSizeModeTabControl.ColorScheme.TabItemHotBorderDark = System.Drawing.Color.FromArgb(128, 255, 128);
            this.PockedSizeModeTabControl.ColorScheme.TabItemHotBorderLight = System.Drawing.Color.White;
            this.PockedSizeModeTabControl.ColorScheme.TabItemSelectedBackground = System.Drawing.Color.Green;
            this.PockedSizeModeTabControl.ColorScheme.TabItemSelectedBackground2 = System.Drawing.Color.FromArgb(192, 255, 192);
            // 
            // 
            // 
            this.PockedSizeModeTabControl.ColorScheme.TabItemSelectedBackgroundColorBlend.AddRange(new DevComponents.DotNetBar.BackgroundColorBlend[] {
            new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.White, 0F),
            new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(253, 253, 254), 0.45F),
            new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(253, 253, 254), 0.45F),
            new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(253, 253, 254), 1F)});
            this.PockedSizeModeTabControl.ColorScheme.TabItemSelectedBorder = System.Drawing.Color.White;
            this.PockedSizeModeTabControl.ColorScheme.TabPanelBackground = System.Drawing.Color.FromArgb(192, 255, 192);
            this.PockedSizeModeTabControl.ColorScheme.TabPanelBackground2 = System.Drawing.Color.White;
            this.PockedSizeModeTabControl.ColorScheme.TabPanelBorder = System.Drawing.Color.FromArgb(0, 192, 0);
            this.PockedSizeModeTabControl.Controls.Add(this.TabControlPanel_Participant);
            this.PockedSizeModeTabControl.Controls.Add(this.tabControlPanel_Emails);
            this.PockedSizeModeTabControl.Controls.Add(this.tabControlPanel_Attachments);
            this.PockedSizeModeTabControl.Name = "PockedSizeModeTabControl";
            this.PockedSizeModeTabControl.SelectedTabFont = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Bold);
            this.PockedSizeModeTabControl.SelectedTabIndex = 0;
            this.PockedSizeModeTabControl.Style = DevComponents.DotNetBar.eTabStripStyle.Full;
            this.PockedSizeModeTabControl.TabAlignment = DevComponents.DotNetBar.eTabStripAlignment.Bottom;
            this.PockedSizeModeTabControl.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
            this.PockedSizeModeTabControl.Tabs.Add(this.tabItemParticipant);
            this.PockedSizeModeTabControl.Tabs.Add(this.tabItemAttachments);
            this.PockedSizeModeTabControl.Tabs.Add(this.tabItemEmails);
            // 
            // TabControlPanel_Participant
            // 
            this.TabControlPanel_Participant.Style.BackColor1.Color = System.Drawing.Color.FromArgb(192, 255, 192);
            this.TabControlPanel_Participant.Style.BackColor2.Color = System.Drawing.Color.White;
            this.TabControlPanel_Participant.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.TabControlPanel_Participant.Style.BorderColor.Color = System.Drawing.Color.FromArgb(0, 192, 0);
            this.TabControlPanel_Participant.Style.BorderSide = DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right | DevComponents.DotNetBar.eBorderSide.Top;
            this.TabControlPanel_Participant.Style.BorderWidth = 0;
            this.TabControlPanel_Participant.Style.GradientAngle = -90;
            resources.ApplyResources(this.TabControlPanel_Participant, "TabControlPanel_Participant");
            this.TabControlPanel_Participant.Name = "TabControlPanel_Participant";
            this.TabControlPanel_Participant.TabItem = this.tabItemParticipant;
            // 
            // tabItemParticipant
            // 
            this.tabItemParticipant.AttachedControl = this.TabControlPanel_Participant;
            this.tabItemParticipant.Image = global::ElteLor.Properties.Resources.users;
            this.tabItemParticipant.Name = "tabItemParticipant";
            resources.ApplyResources(this.tabItemParticipant, "tabItemParticipant");
            // 
            // tabControlPanel_Emails
            // 
            this.tabControlPanel_Emails.Style.BackColor1.Color = System.Drawing.Color.FromArgb(192, 255, 192);
            this.tabControlPanel_Emails.Style.BackColor2.Color = System.Drawing.Color.White;
            this.tabControlPanel_Emails.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel_Emails.Style.BorderColor.Color = System.Drawing.Color.FromArgb(0, 192, 0);
            this.tabControlPanel_Emails.Style.BorderSide = DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right | DevComponents.DotNetBar.eBorderSide.Top;
            this.tabControlPanel_Emails.Style.GradientAngle = -90;
            resources.ApplyResources(this.tabControlPanel_Emails, "tabControlPanel_Emails");
            this.tabControlPanel_Emails.Name = "tabControlPanel_Emails";
            this.tabControlPanel_Emails.TabItem = this.tabItemEmails;
            // 
            // tabItemEmails
            // 
            this.tabItemEmails.AttachedControl = this.tabControlPanel_Emails;
            this.tabItemEmails.Image = global::ElteLor.Properties.Resources.comments;
            this.tabItemEmails.Name = "tabItemEmails";
            resources.ApplyResources(this.tabItemEmails, "tabItemEmails");
            // 
            // tabControlPanel_Attachments
            // 
            this.tabControlPanel_Attachments.Style.BackColor1.Color = System.Drawing.Color.FromArgb(192, 255, 192);
            this.tabControlPanel_Attachments.Style.BackColor2.Color = System.Drawing.Color.White;
            this.tabControlPanel_Attachments.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel_Attachments.Style.BorderColor.Color = System.Drawing.Color.FromArgb(0, 192, 0);
            this.tabControlPanel_Attachments.Style.BorderSide = DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right | DevComponents.DotNetBar.eBorderSide.Top;
            this.tabControlPanel_Attachments.Style.GradientAngle = -90;
            resources.ApplyResources(this.tabControlPanel_Attachments, "tabControlPanel_Attachments");
            this.tabControlPanel_Attachments.Name = "tabControlPanel_Attachments";
            this.tabControlPanel_Attachments.TabItem = this.tabItemAttachments;
            // 
            // tabItemAttachments
            // 
            this.tabItemAttachments.AttachedControl = this.tabControlPanel_Attachments;
            this.tabItemAttachments.Image = global::ElteLor.Properties.Resources.AttachmentHS;
            this.tabItemAttachments.Name = "tabItemAttachments";
            resources.ApplyResources(this.tabItemAttachments, "tabItemAttachments");
            // 
            // QuickReplayexpandableSplitter
            // 
            this.QuickReplayexpandableSplitter.BackColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.QuickReplayexpandableSplitter.BackColor2 = System.Drawing.Color.FromArgb(101, 147, 207);
            this.QuickReplayexpandableSplitter.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.QuickReplayexpandableSplitter.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            resources.ApplyResources(this.QuickReplayexpandableSplitter, "QuickReplayexpandableSplitter");
            this.QuickReplayexpandableSplitter.Expandable = false;
            this.QuickReplayexpandableSplitter.ExpandFillColor = System.Drawing.Color.FromArgb(101, 147, 207);
            this.QuickReplayexpandableSplitter.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.QuickReplayexpandableSplitter.ExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.QuickReplayexpandableSplitter.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.QuickReplayexpandableSplitter.GripDarkColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.QuickReplayexpandableSplitter.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.QuickReplayexpandableSplitter.GripLightColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.QuickReplayexpandableSplitter.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.QuickReplayexpandableSplitter.HotBackColor = System.Drawing.Color.FromArgb(252, 151, 61);
            this.QuickReplayexpandableSplitter.HotBackColor2 = System.Drawing.Color.FromArgb(255, 184, 94);
            this.QuickReplayexpandableSplitter.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.QuickReplayexpandableSplitter.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.QuickReplayexpandableSplitter.HotExpandFillColor = System.Drawing.Color.FromArgb(101, 147, 207);
            this.QuickReplayexpandableSplitter.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.QuickReplayexpandableSplitter.HotExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.QuickReplayexpandableSplitter.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.QuickReplayexpandableSplitter.HotGripDarkColor = System.Drawing.Color.FromArgb(101, 147, 207);
            this.QuickReplayexpandableSplitter.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.QuickReplayexpandableSplitter.HotGripLightColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.QuickReplayexpandableSplitter.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.QuickReplayexpandableSplitter.Name = "QuickReplayexpandableSplitter";
            this.QuickReplayexpandableSplitter.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
            this.QuickReplayexpandableSplitter.TabStop = false;
            // 
            // QuickReplypanelEx
            // 
            resources.ApplyResources(this.QuickReplypanelEx, "QuickReplypanelEx");
            // 
            // 
            // 
            this.QuickReplypanelEx.CanvasColor = System.Drawing.SystemColors.Control;
            this.QuickReplypanelEx.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.QuickReplypanelEx.Controls.Add(this.textBoxQuickReplayContent);
            this.QuickReplypanelEx.Controls.Add(this.btnSend);
            this.QuickReplypanelEx.MinimumSize = new System.Drawing.Size(0, 30);
            this.QuickReplypanelEx.Name = "QuickReplypanelEx";
            this.QuickReplypanelEx.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.QuickReplypanelEx.Style.BackColor1.Color = System.Drawing.Color.Silver;
            this.QuickReplypanelEx.Style.BackColor2.Color = System.Drawing.Color.White;
            this.QuickReplypanelEx.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.QuickReplypanelEx.Style.BorderColor.Color = System.Drawing.Color.FromArgb(238, 238, 238);
            this.QuickReplypanelEx.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.QuickReplypanelEx.Style.GradientAngle = 90;
            // 
            // textBoxQuickReplayContent
            // 
            // 
            // 
            // 
            this.textBoxQuickReplayContent.Border.Class = "TextBoxBorder";
            resources.ApplyResources(this.textBoxQuickReplayContent, "textBoxQuickReplayContent");
            this.textBoxQuickReplayContent.MinimumSize = new System.Drawing.Size(0, 26);
            this.textBoxQuickReplayContent.Name = "textBoxQuickReplayContent";
            this.textBoxQuickReplayContent.WatermarkFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic);
            this.textBoxQuickReplayContent.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxQuickReplayContent_KeyDown);
            this.textBoxQuickReplayContent.MouseDown += new System.Windows.Forms.MouseEventHandler(this.textBoxQuickReplayContent_MouseDown);
            this.textBoxQuickReplayContent.MouseLeave += new System.EventHandler(this.textBoxQuickReplayContent_MouseLeave);
            // 
            // btnSend
            // 
            this.btnSend.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnSend.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            this.btnSend.CausesValidation = false;
            this.btnSend.ColorTable = DevComponents.DotNetBar.eButtonColor.Magenta;
            this.btnSend.DisabledImagesGrayScale = false;
            this.btnSend.FadeEffect = false;
            this.btnSend.ForeColor = System.Drawing.Color.Maroon;
            this.btnSend.HotTrackingStyle = DevComponents.DotNetBar.eHotTrackingStyle.Underline;
            resources.ApplyResources(this.btnSend, "btnSend");
            this.btnSend.Name = "btnSend";
            this.btnSend.PopupSide = DevComponents.DotNetBar.ePopupSide.Top;
            this.btnSend.PulseSpeed = 10;
            this.btnSend.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem_Reply,
            this.buttonItem_ReplyAll,
            this.buttonItem_DisplayView});
            this.btnSend.SubItemsExpandWidth = 15;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // buttonItem_Reply
            // 
            this.buttonItem_Reply.ImagePaddingHorizontal = 8;
            this.buttonItem_Reply.Name = "buttonItem_Reply";
            this.buttonItem_Reply.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.Unfold;
            resources.ApplyResources(this.buttonItem_Reply, "buttonItem_Reply");
            this.buttonItem_Reply.Visible = false;
            // 
            // buttonItem_ReplyAll
            // 
            this.buttonItem_ReplyAll.ImagePaddingHorizontal = 8;
            this.buttonItem_ReplyAll.Name = "buttonItem_ReplyAll";
            resources.ApplyResources(this.buttonItem_ReplyAll, "buttonItem_ReplyAll");
            this.buttonItem_ReplyAll.Click += new System.EventHandler(this.buttonItem_ReplayAll_Click);
            // 
            // buttonItem_DisplayView
            // 
            this.buttonItem_DisplayView.BeginGroup = true;
            this.buttonItem_DisplayView.GlobalItem = false;
            this.buttonItem_DisplayView.ImagePaddingHorizontal = 8;
            this.buttonItem_DisplayView.Name = "buttonItem_DisplayView";
            resources.ApplyResources(this.buttonItem_DisplayView, "buttonItem_DisplayView");
            this.buttonItem_DisplayView.Click += new System.EventHandler(this.buttonItem_DisplayView_Click);
            // 
            // bar2
            // 
            this.bar2.BarType = DevComponents.DotNetBar.eBarType.StatusBar;
            // 
            // 
            // 
            this.bar2.ColorScheme.BarBackground = System.Drawing.Color.FromArgb(192, 255, 192);
            this.bar2.ColorScheme.BarBackground2 = System.Drawing.Color.FromArgb(0, 128, 0);
            this.bar2.ColorScheme.ItemCheckedBorder = System.Drawing.Color.Transparent;
            this.bar2.ColorScheme.ItemCheckedText = System.Drawing.Color.White;
            this.bar2.ColorScheme.ItemHotBackground = System.Drawing.Color.FromArgb(192, 255, 192);
            this.bar2.ColorScheme.ItemHotBackground2 = System.Drawing.Color.FromArgb(0, 128, 0);
            this.bar2.ColorScheme.ItemHotBorder = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.bar2.ColorScheme.ItemPressedBackground = System.Drawing.Color.Transparent;
            this.bar2.ColorScheme.ItemPressedBackground2 = System.Drawing.Color.Transparent;
            this.bar2.ColorScheme.ItemPressedBorder = System.Drawing.Color.Transparent;
            this.bar2.ColorScheme.ItemText = System.Drawing.Color.FromArgb(255, 255, 255);
            this.bar2.DockSide = DevComponents.DotNetBar.eDockSide.Bottom;
            resources.ApplyResources(this.bar2, "bar2");
            this.bar2.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnPopOutFullConversation,
            this.buttonItem1,
            this.buttonItem3,
            this.buttonItem2,
            this.buttonItem4});
            this.bar2.Name = "bar2";
            this.bar2.Stretch = true;
            this.bar2.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeXP;
            this.bar2.TabStop = false;
            this.bar2.ItemClick += new System.EventHandler(this.bar2_ItemClick);
            // 
            // btnPopOutFullConversation
            // 
            this.btnPopOutFullConversation.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnPopOutFullConversation.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPopOutFullConversation.FixedSize = new System.Drawing.Size(200, 17);
            this.btnPopOutFullConversation.FontBold = true;
            this.btnPopOutFullConversation.FontItalic = true;
            this.btnPopOutFullConversation.FontUnderline = true;
            this.btnPopOutFullConversation.Image = global::ElteLor.Properties.Resources.comments;
            this.btnPopOutFullConversation.ImageFixedSize = new System.Drawing.Size(18, 18);
            this.btnPopOutFullConversation.ImagePaddingHorizontal = 8;
            this.btnPopOutFullConversation.Name = "btnPopOutFullConversation";
            resources.ApplyResources(this.btnPopOutFullConversation, "btnPopOutFullConversation");
            this.btnPopOutFullConversation.Click += new System.EventHandler(this.btnPopOutFullConversation_Click);
            // 
            // buttonItem1
            // 
            this.buttonItem1.FixedSize = new System.Drawing.Size(18, 18);
            this.buttonItem1.Image = global::ElteLor.Properties.Resources.search;
            this.buttonItem1.ImageFixedSize = new System.Drawing.Size(18, 18);
            this.buttonItem1.ImagePaddingHorizontal = 8;
            this.buttonItem1.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.buttonItem1.Name = "buttonItem1";
            resources.ApplyResources(this.buttonItem1, "buttonItem1");
            // 
            // buttonItem3
            // 
            this.buttonItem3.Enabled = false;
            this.buttonItem3.FixedSize = new System.Drawing.Size(10, 16);
            this.buttonItem3.ImagePaddingHorizontal = 8;
            this.buttonItem3.Name = "buttonItem3";
            resources.ApplyResources(this.buttonItem3, "buttonItem3");
            // 
            // buttonItem2
            // 
            this.buttonItem2.FixedSize = new System.Drawing.Size(16, 16);
            this.buttonItem2.FontUnderline = true;
            this.buttonItem2.Image = global::ElteLor.Properties.Resources.txt;
            this.buttonItem2.ImagePaddingHorizontal = 8;
            this.buttonItem2.Name = "buttonItem2";
            resources.ApplyResources(this.buttonItem2, "buttonItem2");
            // 
            // buttonItem4
            // 
            this.buttonItem4.Enabled = false;
            this.buttonItem4.FixedSize = new System.Drawing.Size(12, 16);
            this.buttonItem4.ImagePaddingHorizontal = 8;
            this.buttonItem4.Name = "buttonItem4";
            resources.ApplyResources(this.buttonItem4, "buttonItem4");
            // 
            // BannerPanel
            // 
            resources.ApplyResources(this.BannerPanel, "BannerPanel");
            this.BannerPanel.BackColor = System.Drawing.Color.Transparent;
            this.BannerPanel.Controls.Add(this.splitContainer1);
            this.BannerPanel.Name = "BannerPanel";
            // 
            // menuRelatedEmailsConditionsType
            // 
            this.menuRelatedEmailsConditionsType.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.menuRelatedEmailsConditionsType.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.menuRelatedEmailsConditionsType.Image = global::ElteLor.Properties.Resources.bullet_arrow_down;
            this.menuRelatedEmailsConditionsType.ImagePaddingHorizontal = 8;
            this.menuRelatedEmailsConditionsType.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.menuRelatedEmailsConditionsType.Name = "menuRelatedEmailsConditionsType";
            this.menuRelatedEmailsConditionsType.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor();
            this.menuRelatedEmailsConditionsType.ShowSubItems = false;
            this.menuRelatedEmailsConditionsType.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.menuRelatedEmailConditionType_Received,
            this.menuRelatedEmailConditionType_Subject});
            resources.ApplyResources(this.menuRelatedEmailsConditionsType, "menuRelatedEmailsConditionsType");
            // 
            // menuRelatedEmailConditionType_Received
            // 
            this.menuRelatedEmailConditionType_Received.ImagePaddingHorizontal = 8;
            this.menuRelatedEmailConditionType_Received.Name = "menuRelatedEmailConditionType_Received";
            this.menuRelatedEmailConditionType_Received.OptionGroup = "ConditionsType";
            resources.ApplyResources(this.menuRelatedEmailConditionType_Received, "menuRelatedEmailConditionType_Received");
            // 
            // menuRelatedEmailConditionType_Subject
            // 
            this.menuRelatedEmailConditionType_Subject.ImagePaddingHorizontal = 8;
            this.menuRelatedEmailConditionType_Subject.Name = "menuRelatedEmailConditionType_Subject";
            this.menuRelatedEmailConditionType_Subject.OptionGroup = "ConditionsType";
            resources.ApplyResources(this.menuRelatedEmailConditionType_Subject, "menuRelatedEmailConditionType_Subject");
            // 
            // buttonItem21
            // 
            this.buttonItem21.AutoExpandOnClick = true;
            this.buttonItem21.ImagePaddingHorizontal = 8;
            this.buttonItem21.ImagePaddingVertical = 2;
            this.buttonItem21.Name = "buttonItem21";
            this.buttonItem21.Shape = new DevComponents.DotNetBar.EllipticalShapeDescriptor();
            this.buttonItem21.ShowSubItems = false;
            this.buttonItem21.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem22,
            this.buttonItem23,
            this.buttonItem24,
            this.buttonItem25,
            this.buttonItem26});
            this.buttonItem21.SubItemsExpandWidth = 10;
            resources.ApplyResources(this.buttonItem21, "buttonItem21");
            // 
            // buttonItem22
            // 
            this.buttonItem22.ForeColor = System.Drawing.Color.Black;
            this.buttonItem22.ImagePaddingHorizontal = 8;
            this.buttonItem22.Name = "buttonItem22";
            this.buttonItem22.OptionGroup = "ViewMode";
            resources.ApplyResources(this.buttonItem22, "buttonItem22");
            // 
            // buttonItem23
            // 
            this.buttonItem23.ForeColor = System.Drawing.Color.Black;
            this.buttonItem23.ImagePaddingHorizontal = 8;
            this.buttonItem23.Name = "buttonItem23";
            this.buttonItem23.OptionGroup = "ViewMode";
            resources.ApplyResources(this.buttonItem23, "buttonItem23");
            // 
            // buttonItem24
            // 
            this.buttonItem24.ForeColor = System.Drawing.Color.Black;
            this.buttonItem24.ImagePaddingHorizontal = 8;
            this.buttonItem24.Name = "buttonItem24";
            this.buttonItem24.OptionGroup = "ViewMode";
            resources.ApplyResources(this.buttonItem24, "buttonItem24");
            // 
            // buttonItem25
            // 
            this.buttonItem25.BeginGroup = true;
            this.buttonItem25.ForeColor = System.Drawing.Color.Black;
            this.buttonItem25.ImagePaddingHorizontal = 8;
            this.buttonItem25.Name = "buttonItem25";
            this.buttonItem25.OptionGroup = "ViewMode";
            resources.ApplyResources(this.buttonItem25, "buttonItem25");
            // 
            // buttonItem26
            // 
            this.buttonItem26.BeginGroup = true;
            this.buttonItem26.ForeColor = System.Drawing.Color.Black;
            this.buttonItem26.ImagePaddingHorizontal = 8;
            this.buttonItem26.Name = "buttonItem26";
            resources.ApplyResources(this.buttonItem26, "buttonItem26");
            // 
            // btnAnalyzeEmail
            // 
            this.btnAnalyzeEmail.BeginGroup = true;
            this.btnAnalyzeEmail.Image = ((System.Drawing.Image)(resources.GetObject("btnAnalyzeEmail.Image")));
            this.btnAnalyzeEmail.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.btnAnalyzeEmail.ImagePaddingHorizontal = 8;
            this.btnAnalyzeEmail.Name = "btnAnalyzeEmail";
            resources.ApplyResources(this.btnAnalyzeEmail, "btnAnalyzeEmail");
            // 
            // TopClosebuttonItem
            // 
            this.TopClosebuttonItem.Image = ((System.Drawing.Image)(resources.GetObject("TopClosebuttonItem.Image")));
            this.TopClosebuttonItem.ImagePaddingHorizontal = 20;
            this.TopClosebuttonItem.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.TopClosebuttonItem.Name = "TopClosebuttonItem";
            resources.ApplyResources(this.TopClosebuttonItem, "TopClosebuttonItem");
            // 
            // printPreviewDialog1
            // 
            resources.ApplyResources(this.printPreviewDialog1, "printPreviewDialog1");
            this.printPreviewDialog1.Document = this.printDocument1;
            this.printPreviewDialog1.Name = "printPreviewDialog1";
            // 
            // node2
            // 
            this.node2.Expanded = true;
            this.node2.Name = "node2";
            resources.ApplyResources(this.node2, "node2");
            // 
            // MainexpandablePanel
            // 
            // 
            // 
            // 
            this.MainexpandablePanel.CanvasColor = System.Drawing.SystemColors.Control;
            this.MainexpandablePanel.Controls.Add(this.ADPanelEx);
            this.MainexpandablePanel.Controls.Add(this.BannerPanel);
            this.MainexpandablePanel.Controls.Add(this.bar2);
            this.MainexpandablePanel.Controls.Add(this.backPanelEx);
            this.MainexpandablePanel.Controls.Add(this.topPanelEx);
            resources.ApplyResources(this.MainexpandablePanel, "MainexpandablePanel");
            this.MainexpandablePanel.Name = "MainexpandablePanel";
            this.MainexpandablePanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.MainexpandablePanel.Style.BackColor1.Color = System.Drawing.Color.Gray;
            this.MainexpandablePanel.Style.BackColor2.Color = System.Drawing.Color.Black;
            this.MainexpandablePanel.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.MainexpandablePanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.MainexpandablePanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.MainexpandablePanel.Style.GradientAngle = 90;
            // 
            // ADPanelEx
            // 
            resources.ApplyResources(this.ADPanelEx, "ADPanelEx");
            // 
            // 
            // 
            this.ADPanelEx.CanvasColor = System.Drawing.SystemColors.Control;
            this.ADPanelEx.Controls.Add(this.webBrowserAD);
            this.ADPanelEx.Name = "ADPanelEx";
            this.ADPanelEx.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.ADPanelEx.Style.BackColor1.Color = System.Drawing.Color.Black;
            this.ADPanelEx.Style.BackColor2.Color = System.Drawing.Color.Black;
            this.ADPanelEx.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.ADPanelEx.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.ADPanelEx.Style.GradientAngle = 90;
            // 
            // webBrowserAD
            // 
            resources.ApplyResources(this.webBrowserAD, "webBrowserAD");
            this.webBrowserAD.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowserAD.Name = "webBrowserAD";
            this.webBrowserAD.ScrollBarsEnabled = false;
            this.webBrowserAD.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowserAD_DocumentCompleted);
            // 
            // comboItem13
            // 
            resources.ApplyResources(this.comboItem13, "comboItem13");
            // 
            // comboItem14
            // 
            resources.ApplyResources(this.comboItem14, "comboItem14");
            // 
            // comboItem15
            // 
            resources.ApplyResources(this.comboItem15, "comboItem15");
            // 
            // comboItem16
            // 
            resources.ApplyResources(this.comboItem16, "comboItem16");
            // 
            // comboItem17
            // 
            resources.ApplyResources(this.comboItem17, "comboItem17");
            // 
            // comboItem18
            // 
            resources.ApplyResources(this.comboItem18, "comboItem18");
            // 
            // comboItem1
            // 
            resources.ApplyResources(this.comboItem1, "comboItem1");
            // 
            // comboItem2
            // 
            resources.ApplyResources(this.comboItem2, "comboItem2");
            // 
            // comboItem3
            // 
            resources.ApplyResources(this.comboItem3, "comboItem3");
            // 
            // comboItem4
            // 
            resources.ApplyResources(this.comboItem4, "comboItem4");
            // 
            // comboItem5
            // 
            resources.ApplyResources(this.comboItem5, "comboItem5");
            // 
            // comboItem6
            // 
            resources.ApplyResources(this.comboItem6, "comboItem6");
            // 
            // comboItem7
            // 
            resources.ApplyResources(this.comboItem7, "comboItem7");
            // 
            // comboItem8
            // 
            resources.ApplyResources(this.comboItem8, "comboItem8");
            // 
            // comboItem9
            // 
            resources.ApplyResources(this.comboItem9, "comboItem9");
            // 
            // comboItem10
            // 
            resources.ApplyResources(this.comboItem10, "comboItem10");
            // 
            // comboItem11
            // 
            resources.ApplyResources(this.comboItem11, "comboItem11");
            // 
            // comboItem12
            // 
            resources.ApplyResources(this.comboItem12, "comboItem12");
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "user.png");
            this.imageList1.Images.SetKeyName(1, "userError.png");
            this.imageList1.Images.SetKeyName(2, "e_in.png");
            this.imageList1.Images.SetKeyName(3, "emailAtt.png");
            this.imageList1.Images.SetKeyName(4, "email_in.png");
            this.imageList1.Images.SetKeyName(5, "emailAtt_in.png");
            this.imageList1.Images.SetKeyName(6, "email_out.png");
            this.imageList1.Images.SetKeyName(7, "emailAtt_Out.png");
            this.imageList1.Images.SetKeyName(8, "bullet_arrow_up.png");
            this.imageList1.Images.SetKeyName(9, "bullet_arrow_down.png");
            this.imageList1.Images.SetKeyName(10, "laseEmail.png");
            this.imageList1.Images.SetKeyName(11, "AttachmentHS.png");
            // 
            // superTooltipRelatedEmailWithLink
            // 
            this.superTooltipRelatedEmailWithLink.PositionBelowControl = false;
            // 
            // controlContainerItem1
            // 
            this.controlContainerItem1.AllowItemResize = false;
            this.controlContainerItem1.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.controlContainerItem1.Name = "controlContainerItem1";
            // 
            // elementStyle3
            // 
            this.elementStyle3.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle3.BorderBottomWidth = 1;
            this.elementStyle3.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle3.BorderLeftWidth = 1;
            this.elementStyle3.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle3.BorderRightWidth = 1;
            this.elementStyle3.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle3.BorderTopWidth = 1;
            this.elementStyle3.Font = new System.Drawing.Font("Arial", 9F);
            this.elementStyle3.Name = "elementStyle3";
            this.elementStyle3.TextColor = System.Drawing.Color.FromArgb(0, 0, 0);
            // 
            // elementStyle1
            // 
            this.elementStyle1.Name = "elementStyle1";
            this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // superTooltipAttachmentWithLink
            // 
            this.superTooltipAttachmentWithLink.PositionBelowControl = false;
            // 
            // superTooltipParticipantsWithLink
            // 
            this.superTooltipParticipantsWithLink.PositionBelowControl = false;
            // 
            // elementStyle10
            // 
            this.elementStyle10.BackColor = System.Drawing.Color.FromArgb(221, 230, 247);
            this.elementStyle10.BackColor2 = System.Drawing.Color.FromArgb(138, 168, 228);
            this.elementStyle10.BackColorGradientAngle = 90;
            this.elementStyle10.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle10.BorderBottomWidth = 1;
            this.elementStyle10.BorderColor = System.Drawing.Color.DarkGray;
            this.elementStyle10.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle10.BorderLeftWidth = 1;
            this.elementStyle10.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle10.BorderRightWidth = 1;
            this.elementStyle10.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle10.BorderTopWidth = 1;
            this.elementStyle10.CornerDiameter = 4;
            this.elementStyle10.Description = "Blue";
            this.elementStyle10.Name = "elementStyle10";
            this.elementStyle10.PaddingBottom = 1;
            this.elementStyle10.PaddingLeft = 1;
            this.elementStyle10.PaddingRight = 1;
            this.elementStyle10.PaddingTop = 1;
            this.elementStyle10.TextColor = System.Drawing.Color.Black;
            // 
            // elementStyle9
            // 
            this.elementStyle9.BackColor = System.Drawing.Color.FromArgb(77, 108, 152);
            this.elementStyle9.BackColor2 = System.Drawing.Color.Navy;
            this.elementStyle9.BackColorGradientAngle = 90;
            this.elementStyle9.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle9.BorderBottomWidth = 1;
            this.elementStyle9.BorderColor = System.Drawing.Color.Navy;
            this.elementStyle9.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle9.BorderLeftWidth = 1;
            this.elementStyle9.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle9.BorderRightWidth = 1;
            this.elementStyle9.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle9.BorderTopWidth = 1;
            this.elementStyle9.CornerDiameter = 4;
            this.elementStyle9.Description = "BlueNight";
            this.elementStyle9.Name = "elementStyle9";
            this.elementStyle9.PaddingBottom = 1;
            this.elementStyle9.PaddingLeft = 1;
            this.elementStyle9.PaddingRight = 1;
            this.elementStyle9.PaddingTop = 1;
            this.elementStyle9.TextColor = System.Drawing.Color.White;
            // 
            // elementStyle8
            // 
            this.elementStyle8.BackColor = System.Drawing.Color.FromArgb(255, 244, 213);
            this.elementStyle8.BackColor2 = System.Drawing.Color.FromArgb(255, 216, 105);
            this.elementStyle8.BackColorGradientAngle = 90;
            this.elementStyle8.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle8.BorderBottomWidth = 1;
            this.elementStyle8.BorderColor = System.Drawing.Color.DarkGray;
            this.elementStyle8.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle8.BorderLeftWidth = 1;
            this.elementStyle8.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle8.BorderRightWidth = 1;
            this.elementStyle8.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle8.BorderTopWidth = 1;
            this.elementStyle8.CornerDiameter = 4;
            this.elementStyle8.Description = "Yellow";
            this.elementStyle8.Name = "elementStyle8";
            this.elementStyle8.PaddingBottom = 1;
            this.elementStyle8.PaddingLeft = 1;
            this.elementStyle8.PaddingRight = 1;
            this.elementStyle8.PaddingTop = 1;
            this.elementStyle8.TextColor = System.Drawing.Color.Black;
            // 
            // printDialog1
            // 
            this.printDialog1.AllowCurrentPage = true;
            this.printDialog1.Document = this.printDocument1;
            this.printDialog1.UseEXDialog = true;
            // 
            // pageSetupDialog1
            // 
            this.pageSetupDialog1.Document = this.printDocument1;
            // 
            // advTreeColumnFileEntryID
            // 
            this.advTreeColumnFileEntryID.Name = "advTreeColumnFileEntryID";
            this.advTreeColumnFileEntryID.Text = "Column";
            this.advTreeColumnFileEntryID.Visible = false;
            // 
            // advTreeColumnFileSize
            // 
            this.advTreeColumnFileSize.Name = "advTreeColumnFileSize";
            this.advTreeColumnFileSize.Text = "Column";
            this.advTreeColumnFileSize.Visible = false;
            // 
            // advTreeColumnFileName
            // 
            this.advTreeColumnFileName.Name = "advTreeColumnFileName";
            this.advTreeColumnFileName.Text = "Column";
            this.advTreeColumnFileName.Visible = false;
            // 
            // advTreeColumnMd5
            // 
            this.advTreeColumnMd5.Name = "advTreeColumnMd5";
            this.advTreeColumnMd5.Text = "Column";
            this.advTreeColumnMd5.Visible = false;
            // 
            // advTreeColumnFileSizeString
            // 
            this.advTreeColumnFileSizeString.Name = "advTreeColumnFileSizeString";
            this.advTreeColumnFileSizeString.Width.Absolute = 50;
            // 
            // advTreeColumnRecipDate
            // 
            this.advTreeColumnRecipDate.Name = "advTreeColumnRecipDate";
            this.advTreeColumnRecipDate.Text = "Column";
            this.advTreeColumnRecipDate.Width.Absolute = 120;
            // 
            // advTreeColumnDisplyName
            // 
            this.advTreeColumnDisplyName.Name = "advTreeColumnDisplyName";
            // 
            // elementStyle11
            // 
            this.elementStyle11.BackColor = System.Drawing.Color.FromArgb(255, 244, 213);
            this.elementStyle11.BackColor2 = System.Drawing.Color.FromArgb(255, 255, 0);
            this.elementStyle11.BackColorGradientAngle = 90;
            this.elementStyle11.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle11.BorderBottomWidth = 1;
            this.elementStyle11.BorderColor = System.Drawing.Color.DarkGray;
            this.elementStyle11.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle11.BorderLeftWidth = 1;
            this.elementStyle11.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle11.BorderRightWidth = 1;
            this.elementStyle11.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle11.BorderTopWidth = 1;
            this.elementStyle11.CornerDiameter = 4;
            this.elementStyle11.Description = "Yellow";
            this.elementStyle11.Name = "elementStyle11";
            this.elementStyle11.PaddingBottom = 1;
            this.elementStyle11.PaddingLeft = 1;
            this.elementStyle11.PaddingRight = 1;
            this.elementStyle11.PaddingTop = 1;
            this.elementStyle11.TextColor = System.Drawing.Color.Black;
            // 
            // elementStyle7
            // 
            this.elementStyle7.Font = new System.Drawing.Font("Trebuchet MS", 9F);
            this.elementStyle7.Name = "elementStyle7";
            this.elementStyle7.TextColor = System.Drawing.Color.Black;
            // 
            // elementStyle4
            // 
            this.elementStyle4.BackColor = System.Drawing.Color.FromArgb(221, 230, 247);
            this.elementStyle4.BackColor2 = System.Drawing.Color.FromArgb(138, 168, 228);
            this.elementStyle4.BackColorGradientAngle = 90;
            this.elementStyle4.BorderColor = System.Drawing.Color.DarkGray;
            this.elementStyle4.CornerDiameter = 4;
            this.elementStyle4.Description = "Blue";
            this.elementStyle4.Name = "elementStyle4";
            this.elementStyle4.PaddingBottom = 1;
            this.elementStyle4.PaddingLeft = 1;
            this.elementStyle4.PaddingRight = 1;
            this.elementStyle4.PaddingTop = 1;
            this.elementStyle4.TextColor = System.Drawing.Color.Black;
            // 
            // elementStyle6
            // 
            this.elementStyle6.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.elementStyle6.BackColor2 = System.Drawing.Color.FromArgb(210, 224, 252);
            this.elementStyle6.BackColorGradientAngle = 90;
            this.elementStyle6.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle6.BorderBottomWidth = 1;
            this.elementStyle6.BorderColor = System.Drawing.Color.DarkGray;
            this.elementStyle6.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle6.BorderLeftWidth = 1;
            this.elementStyle6.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle6.BorderRightWidth = 1;
            this.elementStyle6.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle6.BorderTopWidth = 1;
            this.elementStyle6.CornerDiameter = 4;
            this.elementStyle6.Description = "BlueLight";
            this.elementStyle6.Name = "elementStyle6";
            this.elementStyle6.PaddingBottom = 1;
            this.elementStyle6.PaddingLeft = 1;
            this.elementStyle6.PaddingRight = 1;
            this.elementStyle6.PaddingTop = 1;
            this.elementStyle6.TextColor = System.Drawing.Color.FromArgb(69, 84, 115);
            // 
            // elementStyle5
            // 
            this.elementStyle5.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.elementStyle5.BackColor2 = System.Drawing.Color.FromArgb(210, 224, 252);
            this.elementStyle5.BackColorGradientAngle = 90;
            this.elementStyle5.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle5.BorderBottomWidth = 1;
            this.elementStyle5.BorderColor = System.Drawing.Color.DarkGray;
            this.elementStyle5.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle5.BorderLeftWidth = 1;
            this.elementStyle5.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle5.BorderRightWidth = 1;
            this.elementStyle5.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle5.BorderTopWidth = 1;
            this.elementStyle5.CornerDiameter = 4;
            this.elementStyle5.Description = "BlueLight";
            this.elementStyle5.Name = "elementStyle5";
            this.elementStyle5.PaddingBottom = 1;
            this.elementStyle5.PaddingLeft = 1;
            this.elementStyle5.PaddingRight = 1;
            this.elementStyle5.PaddingTop = 1;
            this.elementStyle5.TextColor = System.Drawing.Color.FromArgb(69, 84, 115);
            // 
            // XPanelContainer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.Silver;
            this.Controls.Add(this.MainexpandablePanel);
            this.Controls.Add(this.ExpandedFacepanelEx);
            this.DoubleBuffered = true;
            this.Name = "XPanelContainer";
            this.SizeChanged += new System.EventHandler(this.ConversationPanelContainer_SizeChanged);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.TopBannerPanelEx.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barMenu)).EndInit();
            this.btnAnalyzing.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAnalyzeGif)).EndInit();
            this.contextMenuStripContent.ResumeLayout(false);
            this.ExpandedFacepanelEx.ResumeLayout(false);
            this.topPanelEx.ResumeLayout(false);
            this.ribbonClientPanel1.ResumeLayout(false);
            this.ribbonClientPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ContentTitlepanelEx.ResumeLayout(false);
            this.BackContentTitlepanelEx.ResumeLayout(false);
            this.ParticipantpanelEx.ResumeLayout(false);
            this.ParticipantPanel.ResumeLayout(false);
            this.ParticipantPanelContainer.ResumeLayout(false);
            this.ParticipantPanelTitle.ResumeLayout(false);
            this.ParticipantPanelTitle.PerformLayout();
            this.panelLoading.ResumeLayout(false);
            this.TopContentPanelEx.ResumeLayout(false);
            this.ContentpanelEx.ResumeLayout(false);
            this.BackContentpanelEx.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.RelatedEmailsPanelEx.ResumeLayout(false);
            this.RelatedEmailsPanel.ResumeLayout(false);
            this.RelatedEmailsPanelContainer.ResumeLayout(false);
            this.RelatedEmailsPanelTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            this.AttachmentsPanelEx.ResumeLayout(false);
            this.AttachmentsPanel.ResumeLayout(false);
            this.AttachmentsPanelContainer.ResumeLayout(false);
            this.AttachmentsPanelTitle.ResumeLayout(false);
            this.AttachmentsPanelTitle.PerformLayout();
            this.PockedSizeModePanelEx.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PockedSizeModeTabControl)).EndInit();
            this.PockedSizeModeTabControl.ResumeLayout(false);
            this.QuickReplypanelEx.ResumeLayout(false);
            this.QuickReplypanelEx.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bar2)).EndInit();
            this.BannerPanel.ResumeLayout(false);
            this.MainexpandablePanel.ResumeLayout(false);
            this.ADPanelEx.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
