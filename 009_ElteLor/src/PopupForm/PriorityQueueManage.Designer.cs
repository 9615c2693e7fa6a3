using System.Drawing;
using System.Windows.Forms;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;

namespace ElteLor.PopupForm
{
    partial class PriorityQueueManage
    {
        /// <summary>
        /// The window's controls: the queue tree with its toolbar and menu on the left; on the right the mail
        /// toolbar (mail filter, retention period, mail actions), the mail grid, the preview and the attachments.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new SplitContainer();
            this.splitContainer2 = new SplitContainer();
            this.splitContainer3 = new SplitContainer();
            this.barQueue = new Bar();
            this.btnAddQueue = new ButtonItem();
            this.btnAddMember = new ButtonItem();
            this.btnRenameQueue = new ButtonItem();
            this.btnDelete = new ButtonItem();
            this.btnMoveUp = new ButtonItem();
            this.btnMoveDown = new ButtonItem();
            this.btnRefreshQueue = new ButtonItem();
            this.btnConfig = new ButtonItem();
            this.btnHelp = new ButtonItem();
            this.advTreeQueue = new AdvTree();
            this.QueueRead = new ElementStyle();
            this.QueueUnRead = new ElementStyle();
            this.contextMenuQueue = new ContextMenuStrip(this.components);
            this.addQueueToolStripMenuItem = new ToolStripMenuItem();
            this.renameQueueToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem1 = new ToolStripSeparator();
            this.addQueueMemberToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem2 = new ToolStripSeparator();
            this.deleteToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem3 = new ToolStripSeparator();
            this.moveUpToolStripMenuItem = new ToolStripMenuItem();
            this.moveDownToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem4 = new ToolStripSeparator();
            this.refreshToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem5 = new ToolStripSeparator();
            this.expandAllToolStripMenuItem = new ToolStripMenuItem();
            this.collapseAllToolStripMenuItem = new ToolStripMenuItem();
            this.bar1 = new Bar();
            this.btnShowEmailTypes = new ButtonItem();
            this.btnShowUnRead = new ButtonItem();
            this.btnShowUnReplied = new ButtonItem();
            this.btnShowAllEmails = new ButtonItem();
            this.lblListEmailsInLast = new LabelItem();
            this.controlContainerItem1 = new ControlContainerItem();
            this.cboRetentionPeriod = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.btnRefresh = new ButtonItem();
            this.btnOpen = new ButtonItem();
            this.btnReply = new ButtonItem();
            this.btnReplyAll = new ButtonItem();
            this.btnForward = new ButtonItem();
            this.btnForwardAsAttachment = new ButtonItem();
            this.btnPrint = new ButtonItem();
            this.btnDeleteEmail = new ButtonItem();
            this.btnPopoutConversation = new ButtonItem();
            this.btnStarterEmail = new ButtonItem();
            this.btnSubjectLine = new ButtonItem();
            this.btnStarterEmailOrSubject = new ButtonItem();
            this.relatedEmailGrid = new GarneVo.ControlsLib.GridControls.RelatedEmailAdvTreeGrid();
            this.panelEx1 = new PanelEx();
            this.labelSubject = new LabelX();
            this.labelSenderAddress = new LabelX();
            this.labelSendOnTime = new LabelX();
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
            this.superTooltipAttachmentWithLink = new SuperTooltip();
            this.imageList1 = new ImageList(this.components);
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            //
            // barQueue
            //
            this.barQueue.Dock = DockStyle.Top;
            this.barQueue.Height = 26;
            this.barQueue.Style = eDotNetBarStyle.Office2007;
            this.barQueue.Items.AddRange(new BaseItem[] {
                this.btnAddQueue, this.btnAddMember, this.btnRenameQueue, this.btnDelete, this.btnMoveUp, this.btnMoveDown,
                this.btnRefreshQueue, this.btnConfig, this.btnHelp });
            this.btnAddQueue.Text = "Add Queue";
            this.btnAddQueue.Click += new System.EventHandler(this.btnAddQueue_Click);
            this.btnAddMember.Text = "Add Member";
            this.btnAddMember.Click += new System.EventHandler(this.btnAddMember_Click);
            this.btnRenameQueue.Text = "Rename";
            this.btnRenameQueue.Click += new System.EventHandler(this.btnRenameQueue_Click);
            this.btnConfig.Text = "Config";
            this.btnConfig.Visible = false;
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new System.EventHandler((s, e) => this.DeleteQueueOrMember());
            this.btnMoveUp.Text = "Up";
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            this.btnMoveDown.Text = "Down";
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
            this.btnRefreshQueue.Text = "Refresh";
            this.btnRefreshQueue.Click += new System.EventHandler(this.btnRefreshQueue_Click);
            this.btnHelp.Image = Properties.Resources.help1;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            //
            // advTreeQueue
            //
            this.QueueRead.Name = "QueueRead";
            this.QueueUnRead.Name = "QueueUnRead";
            this.QueueUnRead.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            this.advTreeQueue.Styles.Add(this.QueueRead);
            this.advTreeQueue.Styles.Add(this.QueueUnRead);
            this.advTreeQueue.Dock = DockStyle.Fill;
            this.advTreeQueue.ColumnsVisible = false;
            this.advTreeQueue.DragDropEnabled = true;
            this.advTreeQueue.ContextMenuStrip = this.contextMenuQueue;
            this.advTreeQueue.AfterNodeSelect += new AdvTreeNodeEventHandler(this.advTreeQueue_AfterNodeSelect);
            this.advTreeQueue.KeyDown += new KeyEventHandler(this.advTreeQueue_KeyDown);
            this.advTreeQueue.NodeDragFeedback += new TreeDragFeedbackHandler(this.advTreeQueue_NodeDragFeedback);
            this.advTreeQueue.BeforeNodeDrop += new TreeDragDropEventHandler(this.advTreeQueue_BeforeNodeDrop);
            this.advTreeQueue.AfterNodeDrop += new TreeDragDropEventHandler(this.advTreeQueue_AfterNodeDrop);
            this.contextMenuQueue.Items.AddRange(new ToolStripItem[] {
                this.addQueueToolStripMenuItem, this.renameQueueToolStripMenuItem, this.toolStripMenuItem1,
                this.addQueueMemberToolStripMenuItem, this.toolStripMenuItem2, this.deleteToolStripMenuItem, this.toolStripMenuItem3,
                this.moveUpToolStripMenuItem, this.moveDownToolStripMenuItem, this.toolStripMenuItem4, this.refreshToolStripMenuItem,
                this.toolStripMenuItem5, this.expandAllToolStripMenuItem, this.collapseAllToolStripMenuItem });
            this.addQueueToolStripMenuItem.Text = "Add Queue";
            this.addQueueToolStripMenuItem.Click += new System.EventHandler(this.btnAddQueue_Click);
            this.renameQueueToolStripMenuItem.Text = "Rename Queue";
            this.renameQueueToolStripMenuItem.Click += new System.EventHandler(this.btnRenameQueue_Click);
            this.addQueueMemberToolStripMenuItem.Text = "Add Queue Member";
            this.addQueueMemberToolStripMenuItem.Click += new System.EventHandler(this.btnAddMember_Click);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler((s, e) => this.DeleteQueueOrMember());
            this.moveUpToolStripMenuItem.Text = "Move Up";
            this.moveUpToolStripMenuItem.Click += new System.EventHandler(this.moveUpToolStripMenuItem_Click);
            this.moveDownToolStripMenuItem.Text = "Move Down";
            this.moveDownToolStripMenuItem.Click += new System.EventHandler(this.moveDownToolStripMenuItem_Click);
            this.refreshToolStripMenuItem.Text = "Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            this.expandAllToolStripMenuItem.Text = "Expand All";
            this.expandAllToolStripMenuItem.Click += new System.EventHandler(this.expandAllToolStripMenuItem_Click);
            this.collapseAllToolStripMenuItem.Text = "Collapse All";
            this.collapseAllToolStripMenuItem.Click += new System.EventHandler(this.collapseAllToolStripMenuItem_Click);
            //
            // bar1: the mail toolbar
            //
            this.bar1.Dock = DockStyle.Top;
            this.bar1.Height = 26;
            this.bar1.Style = eDotNetBarStyle.Office2007;
            this.controlContainerItem1.Control = this.cboRetentionPeriod;
            this.bar1.Items.AddRange(new BaseItem[] {
                this.btnShowEmailTypes, this.lblListEmailsInLast, this.controlContainerItem1, this.btnRefresh, this.btnOpen, this.btnReply,
                this.btnReplyAll, this.btnForward, this.btnForwardAsAttachment, this.btnPrint, this.btnDeleteEmail, this.btnPopoutConversation });
            this.btnShowEmailTypes.SubItems.AddRange(new BaseItem[] { this.btnShowUnRead, this.btnShowUnReplied, this.btnShowAllEmails });
            this.btnShowUnRead.Text = "Unread";
            this.btnShowUnRead.Click += new System.EventHandler(this.emailType_Click);
            this.btnShowUnRead.CheckedChanged += new System.EventHandler(this.btnShowUnRead_CheckedChanged);
            this.btnShowUnReplied.Text = "Unreplied";
            this.btnShowUnReplied.Click += new System.EventHandler(this.emailType_Click);
            this.btnShowUnReplied.CheckedChanged += new System.EventHandler(this.btnShowUnReplied_CheckedChanged);
            this.btnShowAllEmails.Text = "All";
            this.btnShowAllEmails.Click += new System.EventHandler(this.emailType_Click);
            this.btnShowAllEmails.CheckedChanged += new System.EventHandler(this.btnShowAllEmails_CheckedChanged);
            this.btnShowEmailTypes.Text = this.btnShowAllEmails.Text;
            this.btnShowAllEmails.Checked = true;
            this.lblListEmailsInLast.Text = "List emails in:";
            this.cboRetentionPeriod.Width = 110;
            this.cboRetentionPeriod.SelectedIndexChanged += new System.EventHandler(this.cboRetentionPeriod_SelectedIndexChanged);
            this.cboRetentionPeriod.KeyDown += new KeyEventHandler(this.cboRetentionPeriod_KeyDown);
            this.cboRetentionPeriod.KeyPress += new KeyPressEventHandler(this.cboRetentionPeriod_KeyPress);
            this.cboRetentionPeriod.Leave += new System.EventHandler(this.cboRetentionPeriod_Leave);
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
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
            this.btnPopoutConversation.Image = Properties.Resources.comments;
            this.btnPopoutConversation.SubItems.AddRange(new BaseItem[] { this.btnStarterEmail, this.btnSubjectLine, this.btnStarterEmailOrSubject });
            this.btnStarterEmail.Text = "Same Starter";
            this.btnStarterEmail.Click += new System.EventHandler(this.btnStarterEmail_Click);
            this.btnSubjectLine.Text = "Same Subject";
            this.btnSubjectLine.Click += new System.EventHandler(this.btnSubjectLine_Click);
            this.btnStarterEmailOrSubject.Text = "Same Starter or Subject";
            this.btnStarterEmailOrSubject.Click += new System.EventHandler(this.btnStarterEmailOrSubject_Click);
            //
            // relatedEmailGrid
            //
            this.relatedEmailGrid.Dock = DockStyle.Fill;
            this.relatedEmailGrid.RelatedEmailRowSingleClick += this.relatedEmailGrid_RelatedEmailRowSingleClick;
            this.relatedEmailGrid.RelatedEmailLoading += this.relatedEmailGrid_RelatedEmailLoading;
            this.relatedEmailGrid.RelatedEmailAfterSelected += this.relatedEmailGrid_RelatedEmailAfterSelected;
            this.relatedEmailGrid.RequestOpen += this.relatedEmailGrid_RequestOpen;
            this.relatedEmailGrid.RequestPrint += this.relatedEmailGrid_RequestPrint;
            this.relatedEmailGrid.RequestReply += this.relatedEmailGrid_RequestReply;
            this.relatedEmailGrid.RequestForward += this.relatedEmailGrid_RequestForward;
            this.relatedEmailGrid.RequestForwardAsAttachment += this.relatedEmailGrid_RequestForwardAsAttachment;
            this.relatedEmailGrid.RequestDel += this.relatedEmailGrid_RequestDel;
            this.relatedEmailGrid.RequestDelAll += this.relatedEmailGrid_RequestDelAll;
            this.relatedEmailGrid.RequestPopuOutStarterEmail += this.relatedEmailGrid_RequestPopuOutStarterEmail;
            this.relatedEmailGrid.RequestPopuOutSubjectLineEmail += this.relatedEmailGrid_RequestPopuOutSubjectLineEmail;
            this.relatedEmailGrid.RequestPopuOutStarterOrSubjectLineEmail += this.relatedEmailGrid_RequestPopuOutStarterOrSubjectLineEmail;
            this.relatedEmailGrid.RequestMarkRead += this.relatedEmailGrid_RequestMarkRead;
            this.relatedEmailGrid.RequestMarkUnRead += this.relatedEmailGrid_RequestMarkUnRead;
            this.relatedEmailGrid.RequestRefresh += this.relatedEmailGrid_RequestRefresh;
            //
            // panelEx1: the previewed mail's subject, sender and time
            //
            this.panelEx1.Dock = DockStyle.Top;
            this.panelEx1.Height = 54;
            this.labelSubject.Dock = DockStyle.Top;
            this.labelSubject.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            this.labelSenderAddress.Dock = DockStyle.Top;
            this.labelSendOnTime.Dock = DockStyle.Top;
            this.panelEx1.Controls.Add(this.labelSendOnTime);
            this.panelEx1.Controls.Add(this.labelSenderAddress);
            this.panelEx1.Controls.Add(this.labelSubject);
            //
            // advTreeAttachments: cells 1-6 are time, size, MD5, file name, byte size, entry ID
            //
            this.advTreeColumnDisplyName.Text = "Attachment";
            this.advTreeColumnDisplyName.Width.Absolute = 200;
            this.advTreeColumnRecipDate.Text = "Received";
            this.advTreeColumnRecipDate.Width.Absolute = 120;
            this.advTreeColumnFileSizeString.Text = "Size";
            this.advTreeColumnFileSizeString.Width.Absolute = 60;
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
            this.menuSaveAsAttachment.Image = Properties.Resources.page_save;
            this.menuSaveAsAttachment.Click += new System.EventHandler(this.menuSaveAsAttachment_Click);
            this.imageList1.ColorDepth = ColorDepth.Depth32Bit;
            this.imageList1.Images.Add(Properties.Resources.email_go);
            this.imageList1.Images.Add(Properties.Resources.page_save);
            this.imageList1.Images.Add(Properties.Resources.search);
            //
            // layout: queue tree | (mails / (header, preview | attachments))
            //
            this.splitContainer3.Dock = DockStyle.Fill;
            this.splitContainer3.Orientation = Orientation.Horizontal;
            this.splitContainer3.Panel1.Controls.Add(this.webBrowserEmailPreview);
            this.splitContainer3.Panel2.Controls.Add(this.advTreeAttachments);
            this.webBrowserEmailPreview.Dock = DockStyle.Fill;
            this.splitContainer2.Dock = DockStyle.Fill;
            this.splitContainer2.Orientation = Orientation.Horizontal;
            this.splitContainer2.Panel1.Controls.Add(this.relatedEmailGrid);
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer3);
            this.splitContainer2.Panel2.Controls.Add(this.panelEx1);
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Panel1.Controls.Add(this.advTreeQueue);
            this.splitContainer1.Panel1.Controls.Add(this.barQueue);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Panel2.Controls.Add(this.bar1);
            this.splitContainer1.SplitterDistance = 220;
            //
            // PriorityQueueManage
            //
            this.ClientSize = new Size(900, 600);
            this.Controls.Add(this.splitContainer1);
            this.Name = "PriorityQueueManage";
            this.Text = "VIP Queues";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>The mail filter's items act as one option group: the one clicked is checked.</summary>
        private void emailType_Click(object sender, System.EventArgs e)
        {
            this.btnShowUnRead.Checked = sender == this.btnShowUnRead;
            this.btnShowUnReplied.Checked = sender == this.btnShowUnReplied;
            this.btnShowAllEmails.Checked = sender == this.btnShowAllEmails;
        }
    }
}
