using System.Drawing;
using System.Windows.Forms;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using GarneVo.ControlsLib.ConversationBrowser;
using GarneVo.ControlsLib.GridControls;

namespace ElteLor.PopupForm
{
    partial class ContactNetwork
    {
        /// <summary>
        /// The window's controls: on top the history and view bar (back, forward, refresh, from/to person or
        /// organisation, retention period, close); on the left the tabs of mails and attachments, each with its
        /// toolbar; on the right the conversation (and the previewed mail) over the participants.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.bar1 = new Bar();
            this.btnBack = new ButtonItem();
            this.buttonItemForward = new ButtonItem();
            this.btnRefresh = new ButtonItem();
            this.btnShow = new ButtonItem();
            this.btnShowFromPerson = new ButtonItem();
            this.btnShowToPerson = new ButtonItem();
            this.btnShowFromOrg = new ButtonItem();
            this.btnShowToOrg = new ButtonItem();
            this.btnShowAll = new ButtonItem();
            this.lblListEmailsInLast = new LabelItem();
            this.controlContainerItem1 = new ControlContainerItem();
            this.cboRetentionPeriod = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.btnClose = new ButtonItem();
            this.splitContainer1 = new SplitContainer();
            this.splitContainer4 = new SplitContainer();
            this.tabControl2 = new DevComponents.DotNetBar.TabControl();
            this.tabControlPanel2 = new TabControlPanel();
            this.tabItemEmail = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel4 = new TabControlPanel();
            this.tabItemAttachment = new DevComponents.DotNetBar.TabItem(this.components);
            this.bar2 = new Bar();
            this.btnOpen = new ButtonItem();
            this.btnReply = new ButtonItem();
            this.btnReplyAll = new ButtonItem();
            this.btnForward = new ButtonItem();
            this.btnForwardAsAttachment = new ButtonItem();
            this.btnPrint = new ButtonItem();
            this.btnDeleteEmail = new ButtonItem();
            this.biPopoutConversation = new ButtonItem();
            this.btnSameStarterEmail = new ButtonItem();
            this.btnSameSubjectLine = new ButtonItem();
            this.biSameStarterEmailSubject = new ButtonItem();
            this.btnEmailSearch = new ButtonItem();
            this.relatedEmailGrid = new RelatedEmailAdvTreeGrid();
            this.bar3 = new Bar();
            this.btnAttachmentOpen = new ButtonItem();
            this.btnAttachmentSaveAs = new ButtonItem();
            this.btnAttachmentForward = new ButtonItem();
            this.btnAttachmentOpenEmail = new ButtonItem();
            this.btnAttachmentSearch = new ButtonItem();
            this.relatedAttachmentGrid = new AttachmentAdvTreeGrid();
            this.tabControl3 = new DevComponents.DotNetBar.TabControl();
            this.tabControlPanel3 = new TabControlPanel();
            this.tabItem1 = new DevComponents.DotNetBar.TabItem(this.components);
            this.splitContainer2 = new SplitContainer();
            this.tabItem2 = new DevComponents.DotNetBar.TabItem(this.components);
            this.bar5 = new Bar();
            this.btnViewConversation = new ButtonItem();
            this.btnStarterEmail = new ButtonItem();
            this.btnSubjectLine = new ButtonItem();
            this.btnStarterEmailOrSubject = new ButtonItem();
            this.btnConversationSearch = new ButtonItem();
            this.htmlBrowser = new ConversationHtmlBrowser();
            this.panelMoreAEM = new PanelEx();
            this.btnMoreAEM = new LinkLabel();
            this.panelEx1 = new PanelEx();
            this.labelSubject = new LabelX();
            this.labelSenderAddress = new LabelX();
            this.labelSendOnTime = new LabelX();
            this.splitContainer3 = new SplitContainer();
            this.webBrowserEmailPreview = new WebBrowser();
            this.advTreeAttachments = new AdvTree();
            this.advTreeColumnDisplyName = new DevComponents.AdvTree.ColumnHeader();
            this.advTreeColumnRecipDate = new DevComponents.AdvTree.ColumnHeader();
            this.advTreeColumnFileSizeString = new DevComponents.AdvTree.ColumnHeader();
            this.advTreeColumnMd5 = new DevComponents.AdvTree.ColumnHeader();
            this.advTreeColumnFileName = new DevComponents.AdvTree.ColumnHeader();
            this.advTreeColumnFileSize = new DevComponents.AdvTree.ColumnHeader();
            this.advTreeColumnFileEntryID = new DevComponents.AdvTree.ColumnHeader();
            this.contextMenuStripAttachment = new ContextMenuStrip(this.components);
            this.menuOpenAttachment = new ToolStripMenuItem();
            this.menuSaveAsAttachment = new ToolStripMenuItem();
            this.tabControl1 = new DevComponents.DotNetBar.TabControl();
            this.tabControlPanel1 = new TabControlPanel();
            this.tabItemParticipant = new DevComponents.DotNetBar.TabItem(this.components);
            this.bar4 = new Bar();
            this.btnParticipantSearch = new ButtonItem();
            this.relatedParticipantGrid = new ParticipantAdvTreeGrid();
            this.superTooltipAttachmentWithLink = new SuperTooltip();
            this.imageList1 = new ImageList(this.components);
            this.splitContainer2.Panel2.SuspendLayout();
            this.SuspendLayout();
            //
            // bar1: history, view and retention period
            //
            this.bar1.Dock = DockStyle.Top;
            this.bar1.Height = 26;
            this.bar1.Style = eDotNetBarStyle.Office2007;
            this.controlContainerItem1.Control = this.cboRetentionPeriod;
            this.bar1.Items.AddRange(new BaseItem[] {
                this.btnBack, this.buttonItemForward, this.btnRefresh, this.btnShow, this.lblListEmailsInLast, this.controlContainerItem1, this.btnClose });
            this.btnBack.Text = "Back";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            this.buttonItemForward.Text = "Forward";
            this.buttonItemForward.Click += new System.EventHandler(this.buttonItemForward_Click);
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            this.btnShow.SubItems.AddRange(new BaseItem[] { this.btnShowFromPerson, this.btnShowToPerson, this.btnShowFromOrg, this.btnShowToOrg, this.btnShowAll });
            this.btnShowFromPerson.Click += new System.EventHandler(this.btnShowFromPerson_Click);
            this.btnShowToPerson.Click += new System.EventHandler(this.btnShowToPerson_Click);
            this.btnShowFromOrg.Click += new System.EventHandler(this.btnShowFromOrg_Click);
            this.btnShowToOrg.Click += new System.EventHandler(this.btnShowToOrg_Click);
            this.btnShowAll.Click += new System.EventHandler(this.btnShowAll_Click);
            this.lblListEmailsInLast.Text = "List emails in:";
            this.lblListEmailsInLast.Click += new System.EventHandler(this.lblListEmailsInLast_Click);
            this.cboRetentionPeriod.Width = 110;
            this.cboRetentionPeriod.SelectedIndexChanged += new System.EventHandler(this.cboRetentionPeriod_SelectedIndexChanged);
            this.cboRetentionPeriod.KeyDown += new KeyEventHandler(this.cboRetentionPeriod_KeyDown);
            this.cboRetentionPeriod.KeyPress += new KeyPressEventHandler(this.cboRetentionPeriod_KeyPress);
            this.cboRetentionPeriod.Leave += new System.EventHandler(this.cboRetentionPeriod_Leave);
            this.btnClose.Image = Properties.Resources.pcCloseButton;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            //
            // bar2 and relatedEmailGrid: the mails
            //
            this.bar2.Dock = DockStyle.Top;
            this.bar2.Height = 26;
            this.bar2.Style = eDotNetBarStyle.Office2007;
            this.bar2.Items.AddRange(new BaseItem[] {
                this.btnOpen, this.btnReply, this.btnReplyAll, this.btnForward, this.btnForwardAsAttachment, this.btnPrint,
                this.btnDeleteEmail, this.biPopoutConversation, this.btnEmailSearch });
            this.btnOpen.Text = "Open";
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            this.btnReply.Text = "Reply";
            this.btnReply.Click += new System.EventHandler(this.btnReply_Click);
            this.btnReplyAll.Text = "Reply All";
            this.btnReplyAll.Click += new System.EventHandler(this.btnReplyAll_Click);
            this.btnForward.Text = "Forward";
            this.btnForward.Click += new System.EventHandler(this.btnForward_Click);
            this.btnForwardAsAttachment.Text = "Forward as Attachment";
            this.btnForwardAsAttachment.Click += new System.EventHandler(this.btnForwardAsAttachment_Click);
            this.btnPrint.Image = Properties.Resources.printer;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            this.btnDeleteEmail.Image = Properties.Resources.cross;
            this.btnDeleteEmail.Click += new System.EventHandler(this.btnDeleteEmail_Click);
            this.biPopoutConversation.Image = Properties.Resources.comments;
            this.biPopoutConversation.SubItems.AddRange(new BaseItem[] { this.btnSameStarterEmail, this.btnSameSubjectLine, this.biSameStarterEmailSubject });
            this.biPopoutConversation.Click += new System.EventHandler(this.btnPopoutConversation_Click);
            this.btnSameStarterEmail.Text = "Same Starter";
            this.btnSameStarterEmail.Click += new System.EventHandler(this.btnSameStarterEmail_Click);
            this.btnSameSubjectLine.Text = "Same Subject";
            this.btnSameSubjectLine.Click += new System.EventHandler(this.btnSameSubjectLine_Click);
            this.biSameStarterEmailSubject.Text = "Same Starter or Subject";
            this.biSameStarterEmailSubject.Click += new System.EventHandler(this.biSameStarterEmailSubject_Click);
            this.btnEmailSearch.Image = Properties.Resources.search;
            this.btnEmailSearch.Click += new System.EventHandler(this.btnEmailSearch_Click);
            this.relatedEmailGrid.Dock = DockStyle.Fill;
            this.relatedEmailGrid.RelatedEmailRowSingleClick += this.relatedEmailGrid_RelatedEmailRowSingleClick;
            this.relatedEmailGrid.RequestOpen += this.relatedEmailGrid_RequestOpen;
            this.relatedEmailGrid.RequestPrint += this.relatedEmailGrid_RequestPrint;
            this.relatedEmailGrid.RequestReply += this.relatedEmailGrid_RequestReply;
            this.relatedEmailGrid.RequestForward += this.relatedEmailGrid_RequestForward;
            this.relatedEmailGrid.RequestForwardAsAttachment += this.relatedEmailGrid_RequestForwardAsAttachment;
            this.relatedEmailGrid.RequestDel += this.relatedEmailGrid_RequestDel;
            this.relatedEmailGrid.RequestPopuOutStarterEmail += this.relatedEmailGrid_RequestPopuOutStarterEmail;
            this.relatedEmailGrid.RequestPopuOutSubjectLineEmail += this.relatedEmailGrid_RequestPopuOutSubjectLineEmail;
            this.relatedEmailGrid.RequestPopuOutStarterOrSubjectLineEmail += this.relatedEmailGrid_RequestPopuOutStarterOrSubjectLineEmail;
            this.relatedEmailGrid.RequestMarkRead += this.relatedEmailGrid_RequestMarkRead;
            this.relatedEmailGrid.RequestMarkUnRead += this.relatedEmailGrid_RequestMarkUnRead;
            this.relatedEmailGrid.RequestRefresh += this.relatedEmailGrid_RequestRefresh;
            this.relatedEmailGrid.AfterSearch += new System.EventHandler(this.relatedEmailGrid_AfterSearch);
            this.relatedEmailGrid.SizeChanged += new System.EventHandler(this.relatedEmailGrid_SizeChanged);
            this.tabControlPanel2.Dock = DockStyle.Fill;
            this.tabControlPanel2.TabItem = this.tabItemEmail;
            this.tabControlPanel2.Controls.Add(this.relatedEmailGrid);
            this.tabControlPanel2.Controls.Add(this.bar2);
            this.tabItemEmail.AttachedControl = this.tabControlPanel2;
            this.tabItemEmail.Name = "tabItemEmail";
            //
            // bar3 and relatedAttachmentGrid: the attachments
            //
            this.bar3.Dock = DockStyle.Top;
            this.bar3.Height = 26;
            this.bar3.Style = eDotNetBarStyle.Office2007;
            this.bar3.Items.AddRange(new BaseItem[] {
                this.btnAttachmentOpen, this.btnAttachmentSaveAs, this.btnAttachmentForward, this.btnAttachmentOpenEmail, this.btnAttachmentSearch });
            this.btnAttachmentOpen.Text = "Open";
            this.btnAttachmentOpen.Click += new System.EventHandler(this.btnAttachmentOpen_Click);
            this.btnAttachmentSaveAs.Image = Properties.Resources.page_save;
            this.btnAttachmentSaveAs.Click += new System.EventHandler(this.btnAttachmentSaveAs_Click);
            this.btnAttachmentForward.Text = "Forward";
            this.btnAttachmentForward.Click += new System.EventHandler(this.btnAttachmentForward_Click);
            this.btnAttachmentOpenEmail.Image = Properties.Resources.email_go;
            this.btnAttachmentOpenEmail.Click += new System.EventHandler(this.btnAttachmentOpenEmail_Click);
            this.btnAttachmentSearch.Image = Properties.Resources.search;
            this.btnAttachmentSearch.Click += new System.EventHandler(this.btnAttachmentSearch_Click);
            this.relatedAttachmentGrid.Dock = DockStyle.Fill;
            this.relatedAttachmentGrid.AttachmentRowSingleClick += this.relatedAttachmentGrid_AttachmentRowSingleClick;
            this.relatedAttachmentGrid.AttachmentRowDoubleClick += this.relatedAttachmentGrid_AttachmentRowDoubleClick;
            this.relatedAttachmentGrid.RequestForwardAttachment += this.relatedAttachmentGrid_RequestForwardAttachment;
            this.relatedAttachmentGrid.RequestOpenAttachment += this.relatedAttachmentGrid_RequestOpenAttachment;
            this.relatedAttachmentGrid.RequestOpenEmail += this.relatedAttachmentGrid_RequestOpenEmail;
            this.relatedAttachmentGrid.RequestSaveAsAttachment += this.relatedAttachmentGrid_RequestSaveAsAttachment;
            this.relatedAttachmentGrid.AfterSearch += new System.EventHandler(this.relatedAttachmentGrid_AfterSearch);
            this.relatedAttachmentGrid.SizeChanged += new System.EventHandler(this.relatedAttachmentGrid_SizeChanged);
            this.tabControlPanel4.Dock = DockStyle.Fill;
            this.tabControlPanel4.TabItem = this.tabItemAttachment;
            this.tabControlPanel4.Controls.Add(this.relatedAttachmentGrid);
            this.tabControlPanel4.Controls.Add(this.bar3);
            this.tabItemAttachment.AttachedControl = this.tabControlPanel4;
            this.tabItemAttachment.Name = "tabItemAttachment";
            this.tabControl2.Dock = DockStyle.Fill;
            this.tabControl2.Controls.Add(this.tabControlPanel2);
            this.tabControl2.Controls.Add(this.tabControlPanel4);
            this.tabControl2.Tabs.Add(this.tabItemEmail);
            this.tabControl2.Tabs.Add(this.tabItemAttachment);
            this.tabControl2.SelectedTabIndex = 0;
            this.tabControl2.SelectedTabChanged += new TabStripTabChangedEventHandler(this.tabControl2_SelectedTabChanged);
            //
            // tabControl3: the conversation (bar5, htmlBrowser, "more" link) and the previewed mail
            //
            this.bar5.Dock = DockStyle.Top;
            this.bar5.Height = 26;
            this.bar5.Style = eDotNetBarStyle.Office2007;
            this.bar5.Items.AddRange(new BaseItem[] { this.btnViewConversation, this.btnConversationSearch });
            this.btnViewConversation.Image = Properties.Resources.comments;
            this.btnViewConversation.SubItems.AddRange(new BaseItem[] { this.btnStarterEmail, this.btnSubjectLine, this.btnStarterEmailOrSubject });
            this.btnViewConversation.Click += new System.EventHandler(this.btnPopoutConversation_PopupShowing);
            this.btnStarterEmail.Text = "Same Starter";
            this.btnStarterEmail.Click += new System.EventHandler(this.btnStarterEmail_Click);
            this.btnSubjectLine.Text = "Same Subject";
            this.btnSubjectLine.Click += new System.EventHandler(this.btnSubjectLine_Click);
            this.btnStarterEmailOrSubject.Text = "Same Starter or Subject";
            this.btnStarterEmailOrSubject.Click += new System.EventHandler(this.btnStarterEmailOrSubject_Click);
            this.btnConversationSearch.Image = Properties.Resources.search;
            this.btnConversationSearch.Click += new System.EventHandler(this.btnConversationSearch_Click);
            this.htmlBrowser.Dock = DockStyle.Fill;
            this.htmlBrowser.AemSubjectClick += this.htmlBrowser_AemSubjectClick;
            this.htmlBrowser.AttachmentClick += this.htmlBrowser_AttachmentClick;
            this.btnMoreAEM.Dock = DockStyle.Fill;
            this.btnMoreAEM.Text = "More...";
            this.btnMoreAEM.LinkClicked += new LinkLabelLinkClickedEventHandler(this.btnMoreAEM_LinkClicked);
            this.panelMoreAEM.Dock = DockStyle.Bottom;
            this.panelMoreAEM.Height = 20;
            this.panelMoreAEM.Visible = false;
            this.panelMoreAEM.Controls.Add(this.btnMoreAEM);
            this.tabControlPanel3.Dock = DockStyle.Fill;
            this.tabControlPanel3.TabItem = this.tabItem1;
            this.tabControlPanel3.Controls.Add(this.htmlBrowser);
            this.tabControlPanel3.Controls.Add(this.panelMoreAEM);
            this.tabControlPanel3.Controls.Add(this.bar5);
            this.tabItem1.AttachedControl = this.tabControlPanel3;
            this.tabItem1.Text = "Conversation";
            this.labelSubject.Dock = DockStyle.Top;
            this.labelSubject.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            this.labelSenderAddress.Dock = DockStyle.Top;
            this.labelSendOnTime.Dock = DockStyle.Top;
            this.panelEx1.Dock = DockStyle.Top;
            this.panelEx1.Height = 54;
            this.panelEx1.Controls.Add(this.labelSendOnTime);
            this.panelEx1.Controls.Add(this.labelSenderAddress);
            this.panelEx1.Controls.Add(this.labelSubject);
            this.advTreeColumnDisplyName.Text = "Attachment";
            this.advTreeColumnDisplyName.Width.Absolute = 110;
            this.advTreeColumnRecipDate.Visible = false;
            this.advTreeColumnFileSizeString.Visible = false;
            this.advTreeColumnMd5.Visible = false;
            this.advTreeColumnFileName.Visible = false;
            this.advTreeColumnFileSize.Visible = false;
            this.advTreeColumnFileEntryID.Visible = false;
            this.advTreeAttachments.Columns.Add(this.advTreeColumnDisplyName);
            this.advTreeAttachments.Columns.Add(this.advTreeColumnRecipDate);
            this.advTreeAttachments.Columns.Add(this.advTreeColumnFileSizeString);
            this.advTreeAttachments.Columns.Add(this.advTreeColumnMd5);
            this.advTreeAttachments.Columns.Add(this.advTreeColumnFileName);
            this.advTreeAttachments.Columns.Add(this.advTreeColumnFileSize);
            this.advTreeAttachments.Columns.Add(this.advTreeColumnFileEntryID);
            this.advTreeAttachments.Dock = DockStyle.Fill;
            this.advTreeAttachments.ContextMenuStrip = this.contextMenuStripAttachment;
            this.advTreeAttachments.NodeDoubleClick += new TreeNodeMouseEventHandler(this.advTreeAttachments_NodeDoubleClick);
            this.contextMenuStripAttachment.Items.AddRange(new ToolStripItem[] { this.menuOpenAttachment, this.menuSaveAsAttachment });
            this.contextMenuStripAttachment.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripAttachment_Opening);
            this.menuOpenAttachment.Text = "Open";
            this.menuOpenAttachment.Click += new System.EventHandler(this.menuOpenAttachment_Click);
            this.menuSaveAsAttachment.Text = "Save As...";
            this.menuSaveAsAttachment.Click += new System.EventHandler(this.menuSaveAsAttachment_Click);
            this.webBrowserEmailPreview.Dock = DockStyle.Fill;
            this.splitContainer3.Dock = DockStyle.Fill;
            this.splitContainer3.Size = new Size(496, 300);
            this.splitContainer3.Panel1.Controls.Add(this.webBrowserEmailPreview);
            this.splitContainer3.Panel2.Controls.Add(this.advTreeAttachments);
            this.splitContainer2.Dock = DockStyle.Fill;
            this.splitContainer2.Orientation = Orientation.Horizontal;
            this.splitContainer2.Panel1.Controls.Add(this.panelEx1);
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer3);
            this.splitContainer2.Panel1MinSize = 54;
            this.tabItem2.AttachedControl = this.splitContainer2;
            this.tabItem2.Text = "Email";
            this.tabControl3.Dock = DockStyle.Fill;
            this.tabControl3.Controls.Add(this.tabControlPanel3);
            this.tabControl3.Controls.Add(this.splitContainer2);
            this.tabControl3.Tabs.Add(this.tabItem1);
            this.tabControl3.Tabs.Add(this.tabItem2);
            this.tabControl3.SelectedTabIndex = 0;
            //
            // tabControl1: the participants
            //
            this.bar4.Dock = DockStyle.Top;
            this.bar4.Height = 26;
            this.bar4.Style = eDotNetBarStyle.Office2007;
            this.bar4.Items.AddRange(new BaseItem[] { this.btnParticipantSearch });
            this.btnParticipantSearch.Image = Properties.Resources.search;
            this.btnParticipantSearch.Click += new System.EventHandler(this.btnParticipantSearch_Click);
            this.relatedParticipantGrid.Dock = DockStyle.Fill;
            this.relatedParticipantGrid.ParticipantDoubleClick += this.relatedParticipantGrid_ParticipantDoubleClick;
            this.relatedParticipantGrid.RequestSendEmai += this.relatedParticipantGrid_RequestSendEmai;
            this.relatedParticipantGrid.RequestViewProfile += this.relatedParticipantGrid_RequestViewProfile;
            this.relatedParticipantGrid.RequestSearchEmailsWithAddress += this.relatedParticipantGrid_RequestSearchEmailsWithAddress;
            this.relatedParticipantGrid.RequestSearchEmailsWithDomain += this.relatedParticipantGrid_RequestSearchEmailsWithDomain;
            this.relatedParticipantGrid.RequestSearchToEmailsWithAddress += this.relatedParticipantGrid_RequestSearchToEmailsWithAddress;
            this.relatedParticipantGrid.RequestSearchToEmailsWithDomain += this.relatedParticipantGrid_RequestSearchToEmailsWithDomain;
            this.relatedParticipantGrid.RequestDeleteEmailsWithAddress += this.relatedParticipantGrid_RequestDeleteEmailsWithAddress;
            this.relatedParticipantGrid.RequestDeleteEmailsWithDomain += this.relatedParticipantGrid_RequestDeleteEmailsWithDomain;
            this.relatedParticipantGrid.RequestCopyEmailsFromAddress += this.relatedParticipantGrid_RequestCopyEmailsFromAddress;
            this.relatedParticipantGrid.RequestCopyEmailsFromDomain += this.relatedParticipantGrid_RequestCopyEmailsFromDomain;
            this.relatedParticipantGrid.RequestCopyEmailsToAddress += this.relatedParticipantGrid_RequestCopyEmailsToAddress;
            this.relatedParticipantGrid.RequestCopyEmailsToDomain += this.relatedParticipantGrid_RequestCopyEmailsToDomain;
            this.relatedParticipantGrid.RequestMoveEmailsFromAddress += this.relatedParticipantGrid_RequestMoveEmailsFromAddress;
            this.relatedParticipantGrid.RequestMoveEmailsFromDomain += this.relatedParticipantGrid_RequestMoveEmailsFromDomain;
            this.relatedParticipantGrid.RequestMoveEmailsToAddress += this.relatedParticipantGrid_RequestMoveEmailsToAddress;
            this.relatedParticipantGrid.RequestMoveEmailsToDomain += this.relatedParticipantGrid_RequestMoveEmailsToDomain;
            this.relatedParticipantGrid.AfterSearch += new System.EventHandler(this.relatedParticipantGrid_AfterSearch);
            this.tabControlPanel1.Dock = DockStyle.Fill;
            this.tabControlPanel1.TabItem = this.tabItemParticipant;
            this.tabControlPanel1.Controls.Add(this.relatedParticipantGrid);
            this.tabControlPanel1.Controls.Add(this.bar4);
            this.tabItemParticipant.AttachedControl = this.tabControlPanel1;
            this.tabItemParticipant.Name = "tabItemParticipant";
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Controls.Add(this.tabControlPanel1);
            this.tabControl1.Tabs.Add(this.tabItemParticipant);
            this.tabControl1.SelectedTabIndex = 0;
            //
            // layout: mails | (conversation / participants)
            //
            this.splitContainer4.Dock = DockStyle.Fill;
            this.splitContainer4.Orientation = Orientation.Horizontal;
            this.splitContainer4.Panel1.Controls.Add(this.tabControl3);
            this.splitContainer4.Panel2.Controls.Add(this.tabControl1);
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Panel1.Controls.Add(this.tabControl2);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer4);
            this.imageList1.ColorDepth = ColorDepth.Depth32Bit;
            this.imageList1.Images.Add(Properties.Resources.email_go);
            this.imageList1.Images.Add(Properties.Resources.page_save);
            this.imageList1.Images.Add(Properties.Resources.search);
            //
            // ContactNetwork
            //
            this.ClientSize = new Size(1000, 650);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.bar1);
            this.Name = "ContactNetwork";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.ContactNetwork_Load);
            this.FormClosing += new FormClosingEventHandler(this.ContactNetwork_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.ContactNetwork_FormClosed);
            this.SizeChanged += new System.EventHandler(this.ContactNetwork_SizeChanged);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
