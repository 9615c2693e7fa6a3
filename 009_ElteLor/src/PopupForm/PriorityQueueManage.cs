/*
 * Declares the fields of a partial form derived from Office2007Form: AdvTree controls, toolbar
 * buttons, context menus, split containers, a WebBrowser and labels, together with several
 * business and manager objects. It also holds per-form state (an active queue ID, a moving flag,
 * an insert position and a day count) and two public static members that every instance of the
 * form shares. The Dispose override releases the components container before handing off to the
 * base form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using GarneVo.Business;
using GarneVo.ComLib;
using GarneVo.Utils;
using ElteLor.Properties;
using log4net;
using System.Reflection.Emit;
using System.Net.Sockets;
using ElteLor.MessageManager;
using ElteLor.ConversationController;
namespace ElteLor.PopupForm
{
    public partial class PriorityQueueManage : Office2007Form
    #region ReSharper Declaration

// ReSharper disable CSharpWarnings::CS1591
#pragma warning disable 1591
// ReSharper disable InconsistentNaming
// ReSharper disable SuggestUseVarKeywordEverywhere
#pragma warning restore 1591
// ReSharper restore CSharpWarnings::CS1591

#endregion
    {
        /// <summary>
        /// Fixed column indices 4 and 5, named for an email grid's entry and store IDs. As
        /// constants, their values are compiled directly into any code that reads them.
        /// </summary>
        private const int EMAIL_COLUMN_ENTRYID = 4;
        private const int EMAIL_COLUMN_STOREID = 5;
        private Cell cell1;
        private Cell cell2;
        private Cell cell3;
        private Cell cell5;
        private Cell cell8;
        private Cell cell13;
        private Cell cell14;
        private AdvTree advTreeQueue;
        private NodeConnector nodeConnector3;
        private ElementStyle QueueUnRead;
        private Cell cell4;
        private Cell cell6;
        private Cell cell7;
        private Cell cell9;
        private Bar barQueue;
        private ButtonItem btnAddQueue;
        private ButtonItem btnAddMember;
        private ButtonItem btnDelete;
        private ButtonItem btnRenameQueue;
        private RdoMailManager _rdoMailManager;
        private ContextMenuStrip contextMenuQueue;
        private ToolStripMenuItem addQueueToolStripMenuItem;
        private ToolStripMenuItem renameQueueToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem addQueueMemberToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ButtonItem btnConfig;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        private PanelEx panelEx1;
        private LabelX labelSubject;
        private LabelX labelSenderAddress;
        private LabelX labelSendOnTime;
        private SplitContainer splitContainer3;
        private WebBrowser webBrowserEmailPreview;
        private GarneVo.ControlsLib.GridControls.RelatedEmailAdvTreeGrid relatedEmailGrid;
        private AdvTree advTreeAttachments;
        private DevComponents.AdvTree.ColumnHeader advTreeColumnDisplyName;
        private DevComponents.AdvTree.ColumnHeader advTreeColumnRecipDate;
        private DevComponents.AdvTree.ColumnHeader advTreeColumnFileSizeString;
        private DevComponents.AdvTree.ColumnHeader advTreeColumnMd5;
        private DevComponents.AdvTree.ColumnHeader advTreeColumnFileName;
        private DevComponents.AdvTree.ColumnHeader advTreeColumnFileSize;
        private DevComponents.AdvTree.ColumnHeader advTreeColumnFileEntryID;
        private NodeConnector nodeConnector1;
        private ElementStyle elementStyle1;
        private ElementStyle elementStyle5;
        private ElementStyle elementStyle6;
        private ElementStyle elementStyle4;
        private ElementStyle elementStyle7;
        private ElementStyle elementStyle11;
        private DevComponents.DotNetBar.SuperTooltip superTooltipAttachmentWithLink;
        private System.Windows.Forms.ImageList imageList1;
        private ContextMenuStrip contextMenuStripAttachment;
        private ToolStripMenuItem menuOpenAttachment;
        private ToolStripMenuItem menuSaveAsAttachment;
        private ButtonItem btnMoveUp;
        private ButtonItem btnMoveDown;
        private ToolStripMenuItem moveUpToolStripMenuItem;
        private ToolStripMenuItem moveDownToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem3;
        private ButtonItem buttonItem3;
        private DevComponents.AdvTree.ColumnHeader columnHeader1;
        private DevComponents.AdvTree.ColumnHeader columnHeader2;
        private DevComponents.AdvTree.ColumnHeader columnHeader3;
        private ButtonItem btnRefreshQueue;
        private ToolStripSeparator toolStripMenuItem4;
        private ToolStripMenuItem refreshToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem5;
        private ToolStripMenuItem expandAllToolStripMenuItem;
        private ToolStripMenuItem collapseAllToolStripMenuItem;
        private CeMLibManager _CeMLibManager;
        private ElementStyle QueueRead;
        private Bar bar1;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cboRetentionPeriod;
        private ButtonItem btnOpen;
        private ButtonItem btnReply;
        private ButtonItem btnReplyAll;
        private ButtonItem btnForward;
        private ButtonItem btnForwardAsAttachment;
        private ButtonItem btnPrint;
        private ButtonItem btnDeleteEmail;
        private ButtonItem btnPopoutConversation;
        private ConversationMessageManager _messageManager;
        private ConversationModel _conversationModel;
        private ButtonItem btnStarterEmail;
        private ConversationBusiness _conversationBusines;
        private LabelItem lblListEmailsInLast;
        private ControlContainerItem controlContainerItem1;
        private PriorityQueueBusines _priorityQueueBusines;
        private ButtonItem btnStarterEmailOrSubject;
        private ParticipantBusiness _participantBusines;
        private ButtonItem btnSubjectLine;
        private ButtonItem btnRefresh;
        private CustomQueueSatusBusines _queueSatusBusines;
        private CustomQueueBusines _queueBusines;
        private IconListManager _iconListManager;
        private ButtonItem btnHelp;
        private ButtonItem btnShowEmailTypes;
        private ButtonItem btnShowAllEmails;
        private ButtonItem btnShowUnReplied;
        private ButtonItem btnShowUnRead;
        /// <summary>
        /// This is an int field, so it stays 0 until some code assigns it. Code that reads it
        /// cannot tell an unset value from a real ID of 0.
        /// </summary>
        private int _activeQueueID;
        /// <summary>
        /// A bool field, so it starts as false for each new instance of the form.
        /// </summary>
        private bool _IsMoving;
        /// <summary>
        /// Because this field is static, every instance of the form and all other code share the
        /// same delegate. Assigning it from one place replaces whatever another place stored.
        /// </summary>
        public static DelegateQueueManageDelRelatedEmailComplated QueueManageDelRelatedEmailComplated;
        private DelegateQuestActiveForm _questActiveForm;
        /// <summary>
        /// Static, so one value is shared by every open instance. Each write overwrites the handle
        /// stored by any other instance, and the field holds IntPtr.Zero until something assigns
        /// it.
        /// </summary>
        public static IntPtr ActiveInstanceHandle;
        /// <summary>
        /// A BackgroundWorker runs its DoWork handler on a thread-pool thread. Its progress and
        /// completion events are raised on the thread that called RunWorkerAsync when that thread
        /// has a WinForms synchronization context.
        /// </summary>
        private BackgroundWorker bgWorker;
        /// <summary>
        /// An int that defaults to 0, so before any assignment it refers to the first position.
        /// </summary>
        private int _insertPos;
        private ScoringRulesBusiness _scoringRulesBusiness;
        /// <summary>
        /// An int that defaults to 0 until it is assigned.
        /// </summary>
        private int _currentDays;
        /// <summary>
        /// Container for designer-created components such as the ImageList, tooltip and context
        /// menus. It can still be null, which is why Dispose checks it before use.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Standard dispose pattern: disposing is true when called through Dispose() and false when
        /// called from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, because during
            // finalization they may already have been collected. The null check skips the call
            // when no container was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Always runs, whether disposing is true or false, so the base form still releases its
            // window handle and its own resources.
            base.Dispose(disposing);
        }
    }
}
