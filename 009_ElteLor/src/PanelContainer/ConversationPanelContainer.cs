/*
 * A Windows Forms user control that acts as the view for a conversation model (it implements
 * IConversationView). It shows conversation content with its participant, related-email and
 * attachment panels. The constructor reads stored settings to choose the panel display mode,
 * conversation size, text or HTML content, and e-mail sort order. It then checks the matching menu
 * items. After that it builds the business objects, the conversation model, the custom-mode
 * manager and the controller, in that order. It registers itself with the model and subscribes to
 * static events from Connect, the queue and analysis classes, and itself. Those handlers keep the
 * panel in step with Outlook and background analysis after construction.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using GarneVo.Business;
using GarneVo.Business.ELMDataSetTableAdapters;
using GarneVo.ComLib;
using ElteLor.ConversationController;
using ElteLor.CEMModeManager;
using GarneVo.ControlsLib.GridControls;
using GarneVo.Utils;
using ElteLor.ConversationController.Model;
using GarneVo.AnalyzeMail;
using ElteLor.MessageManager;
using ElteLor.MailManager;
using log4net;
namespace ElteLor.PanelContainer
{
    internal partial class ConversationPanelContainer : System.Windows.Forms.UserControl, IConversationView
    {
        #region 声明变量
       
        private const string Item_Width = "Width";
        /// <summary>
        /// Starts as null and is only changed through CurrentPanelEntryID, whose setter stores any
        /// value, null included, without checks.
        /// </summary>
        private string _currentPanelEntryID = null;

        public string CurrentPanelEntryID
        {
            get { return _currentPanelEntryID; }
            set { _currentPanelEntryID = value; }
        }

        private CustomModeManager _customModeManager;
        private IConversationModel _conversationModel = null;
        private IConversationControl _conversationControl = null;
        /// <summary>
        /// Holds one of only two values after construction: StandardMode when the stored mode
        /// equals StandardMode, and PocketSize for any other stored number.
        /// </summary>
        private ViewXPanelDisplayMode _xPanelDisplayMode;
        private ViewXPanelDisplayWay _xPanelDisplayWay;

        /// <summary>
        /// The constructor always resets this to Standard, whatever it held before.
        /// </summary>
        public ViewXPanelDisplayWay XPanelDisplayWay
        {
            get { return _xPanelDisplayWay; }
            set { _xPanelDisplayWay = value; }
        }

        /// <summary>
        /// Set only when the stored conversation way matches Largel, Medium or Small. For any other
        /// stored number it keeps the enum's default value, and none of the size menu items ends up
        /// checked.
        /// </summary>
        private ViewConversationWay _conversationWay;
        /// <summary>
        /// Text when the stored container model flag is true, otherwise Html.
        /// </summary>
        private ViewContentDisplayWay _contentContentDisplayWay;
        private ViewDisplayWay _displayWay;
        private ViewShowAEMWay _showAEMWay;
        /// <summary>
        /// ASC only when the stored sort way equals AEMSortWayModes.ASC; every other stored value
        /// gives DESC.
        /// </summary>
        private ViewAEMSortWay _aemSortWay;

        

        private GarneVo.DataSource.CEMCustomMode _choosedCEMCustomMode = null;
        private GarneVo.DataSource.CEMCustomMode _majorCEMCustomMode = null;
        private GarneVo.DataSource.CEMCustomModeCollection _sharedCEMCustomModes = null;

        /// <summary>
        /// These three business objects are created in the constructor. The conversation business
        /// instance is also handed to the mail operator and to the conversation model.
        /// </summary>
        private ParticipantBusiness _participantBusines = null;
        private ConversationBusiness _conversationBusines = null;
        private QueueBusiness _queueBusines = null;

        /// <summary>
        /// Assigned from the constructor arguments only after SwitchDisplayWay and
        /// switchXpanelDisplayMode have run, so those two calls see these fields as null.
        /// </summary>
        private RdoContactItemManager _rdoContactManager = null;
        private OutlookContactsManager _outLookContactManager = null;
        private  SbmLibManager _sbmLibManager = null;
        private RdoMailManager _rdoMailComManager = null;

        private ConversationMessageManager _messageManager = null;

        private ConversationMailOperator _mailOperator = null;

        RefreshConversationTypes _refreshConversationType;

        public RefreshConversationTypes RefreshConversationType
        {
            get { return _refreshConversationType; }
            set { _refreshConversationType = value; }
        }

        private string _entryID = null;
        private string _storeID = null;

        /// <summary>
        /// Becomes true only as one of the last constructor steps, after the initial display
        /// switches and before setViewPanelState. Code that reads it can tell start-up calls from
        /// later user-driven ones.
        /// </summary>
        private bool _panelStarted = false;
        private bool _panelDisplyModeChanging = false;
        private GarneVo.DataSource.Conversation _cacheConversation = null;
        private ConversationModeDataTypes _cacheModeDateType;
        private GarneVo.DataSource.RelatedEmail _currentRelatedEmailOfOutlook = null;

        private ConversationPanelManager _conversationPanelManager = null;

        public ConversationPanelManager ConversationPanelManager
        {
            get { return _conversationPanelManager; }
            set { _conversationPanelManager = value; }
        }

        private QueuePanelManager _queuePanelManager = null;

        public QueuePanelManager QueuePanelManager
        {
            get { return _queuePanelManager; }
            set { _queuePanelManager = value; }
        }

        /// <summary>
        /// Filled once at the end of the constructor from the queue business and not refreshed in
        /// the shown code.
        /// </summary>
        private GarneVo.DataSource.CustomQueueMemberCollection _powerQueueMembers = null;
        /// <summary>
        /// Licence state, read once in the constructor. _remainDays is filled through the out
        /// parameter of the trial-expiry check.
        /// </summary>
        private bool _isActived = false;
        private bool _isTrailExpire = false;
        private int _remainDays = 0;

        /// <summary>
        /// A public static delegate field, so it is shared by every instance and can be invoked or
        /// replaced from anywhere. BindingMessage adds each instance's
        /// insertRelatedEmailDelegateMethod to it, so one invocation reaches every panel that has
        /// run BindingMessage.
        /// </summary>
        public static AnaliedEmail OnAnaliedEmail;

        private bool delEmailChanged = false;
        private bool isKeyDownEnter = false;
        private bool isSendMessage = false;
        private bool isCancelMove = false;
        private bool IsLoad = false;

        /// <summary>
        /// Panel titles loaded from resources in the constructor.
        /// </summary>
        private string _participantLabelTitleName;
        private string _relatedEmailLabelTitleName;
        private string _AttachmentsLabelTitleName;
        #endregion

        #region 控件
        private System.ComponentModel.IContainer components;
        private ButtonItem TopClosebuttonItem;
        private ButtonItem btnAnalyzeEmail;
        private ReflectionImage reflectionImage1;
        private ReflectionImage reflectionImage2;
        private ImageList imageList1;
        private ContextMenuStrip contextMenuStripContent;
        private ToolStripMenuItem replyToolStripMenuItem;
        private ToolStripMenuItem replyAllToolStripMenuItem;
        private ToolStripMenuItem openToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem copySelectionToolStripMenuItem;
        private SuperTooltip superTooltipRelatedEmailWithLink;
        private SuperTooltip superTooltipAttachmentWithLink;
        private ReflectionImage reflectionImage5;
        private ReflectionImage reflectionImage4;
        private ReflectionImage reflectionImage3;
        private ButtonItem btnParticipantOpen;
        private ButtonItem btnRelatedEmailsOpen;
        private ButtonItem btnAttachmentOpen;
        private DevComponents.AdvTree.Node node1;
        internal PanelEx topPanelEx;
        private System.Windows.Forms.Panel ContentpanelEx;
        private PanelEx ContentTitlepanelEx;
        internal LabelX lblContentTextTitle;
        private ReflectionImage imageContentTextTitle;
        private ButtonX btnContentText;
        private PanelEx ParticipantpanelEx;
        private PanelEx RelatedEmailsPanelEx;
        private PanelEx RelatedEmailsPanelTitle;
        private ButtonX btnRelatedEmailsClose;
        private ReflectionImage RelatedEmailsreflectionImage;
        private PanelEx BackContentTitlepanelEx;
        private ButtonX btnContentHtml;
        internal LabelX lblContentHtmlTitle;
        private ReflectionImage imageContentHtmlTitle;
        private PanelEx AttachmentsPanelEx;
        private PanelEx AttachmentsPanelTitle;
        private LabelX Attachmentslabel;
        private ButtonX btnAttachmentClose;
        private ReflectionImage AttachmentsreflectionImage;
        private PanelEx QuickReplypanelEx;
        private ButtonItem buttonItem_Reply;
        private ButtonItem buttonItem_ReplyAll;
        private Bar barBottom;
        private TextBoxX textBoxQuickReplayContent;
        private ButtonItem buttonItem_DisplayView;
        protected ButtonX btnSend;
        public System.Windows.Forms.Panel panelLoading;
        public System.Windows.Forms.Label labelLoading;
        public PanelEx TopContentPanelEx;
        public PanelEx BackContentpanelEx;
        private SuperTooltip superTooltipParticipantsWithLink;
        private PanelEx panelMoreAEM;
        private LinkLabel btnMoreAEM;
        private System.Windows.Forms.Panel TopBannerPanelEx;
        private PictureBox pictureBox1;
        private ButtonX btnCollapsePanel;
        private ButtonX btnHidePanel;
        private PanelEx ParticipantPanelTitle;
        private LabelX Participantlabel;
        private ButtonX btnParticipantClose;
        private ReflectionImage ParticipantreflectionImage;
        private DevComponents.DotNetBar.ElementStyle elementStyle1;
        private DevComponents.DotNetBar.ElementStyle elementStyle10;
        private DevComponents.DotNetBar.ElementStyle elementStyle9;
        private DevComponents.DotNetBar.ElementStyle elementStyle8;
        private Bar barMenu;
        private ButtonItem mainMenuButtons;
        private ButtonItem menuTopConversationSmailMode;
        private ButtonItem menuTopConversationLargeMode;
        private ButtonItem menuHtmlMode;
        private ButtonItem menuTextMode;
        private ButtonItem menuAEMOrder;
        private System.Windows.Forms.Panel panel1;
        private ButtonItem menuTopConversationMediumMode;
        private ButtonX btnSearchRelatedEmail;
        private System.Windows.Forms.Panel panel3;
        private ButtonX btnSearchParticipants;
        private ButtonX btnSearchAttachments;
        private ButtonX btnParticipantZoom;
        private ButtonX btnRelatedEmailZoom;
        private ButtonX btnAttachmentZoom;
        private Bar bar1;
        private ButtonItem menuRelatedEmailMode;
        private ButtonItem menuConversationSmailMode;
        private ButtonItem menuConversationMediumMode;
        private ButtonItem menuConversationLargeMode;
        private ButtonItem menuConversationSetMode;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel BannerPanel;
        private ButtonItem menuStartedMode;
        private ButtonItem menuPockedSizeMode;
        private DevComponents.DotNetBar.TabControl PockedSizeModeTabControl;
        private TabControlPanel tabControlPanel_Attachments;
        private TabItem tabItemAttachments;
        private TabControlPanel TabControlPanel_Participant;
        private TabItem tabItemParticipant;
        private TabControlPanel tabControlPanel_RelatedEmails;
        private TabItem tabItemRelatedEmails;
        private ButtonItem buttonItem21;
        private ButtonItem buttonItem22;
        private ButtonItem buttonItem23;
        private ButtonItem buttonItem24;
        private ButtonItem buttonItem25;
        private ButtonItem buttonItem26;
        private ButtonX btnSearchContentHtml;
        private ButtonX btnSearchContentTxt;
        private ExpandableSplitter QuickReplayexpandableSplitter;
        private ExpandableSplitter PockedSizeModeExpandableSplitter;
        private ExpandableSplitter AttachmentexpandableSplitter;
        private ExpandableSplitter RelatedEmailsexpandableSplitter;
        private PanelEx ParticipantPanelContainer;
        private PanelEx RelatedEmailsPanelContainer;
        private PanelEx AttachmentsPanelContainer;
        private PanelEx PockedSizeModePanelEx;
        private ControlContainerItem controlContainerItem1;
        private ExpandableSplitter ParticipantexpandableSplitter;
        private DevComponents.Editors.ComboItem comboItem1;
        private DevComponents.Editors.ComboItem comboItem2;
        private DevComponents.Editors.ComboItem comboItem3;
        private DevComponents.Editors.ComboItem comboItem4;
        private DevComponents.Editors.ComboItem comboItem5;
        private DevComponents.Editors.ComboItem comboItem6;
        private DevComponents.Editors.ComboItem comboItem7;
        private DevComponents.Editors.ComboItem comboItem8;
        private DevComponents.Editors.ComboItem comboItem9;
        private DevComponents.Editors.ComboItem comboItem10;
        private DevComponents.Editors.ComboItem comboItem11;
        private DevComponents.Editors.ComboItem comboItem12;
        private ButtonItem menuRelatedEmailsConditionsType;
        private ButtonItem menuRelatedEmailConditionType_Subject;
        private ButtonItem menuRelatedEmailConditionType_Sender;
        private ButtonItem menuRelatedEmailConditionType_Received;
        private DevComponents.Editors.ComboItem comboItem13;
        private DevComponents.Editors.ComboItem comboItem14;
        private DevComponents.Editors.ComboItem comboItem15;
        private DevComponents.Editors.ComboItem comboItem16;
        private DevComponents.Editors.ComboItem comboItem17;
        private DevComponents.Editors.ComboItem comboItem18;
        private ButtonItem menuTopRelatedEmailMode;
        private ButtonItem menuConversationDisplayFormat;
        private ButtonItem menuPanelDisplayMode;
        private ButtonItem menuContactManager;
        private ButtonItem menuTomCustomModeManager;
        private ButtonItem menuPriorityQueueManager;
        private ButtonItem menuTopConversationSetMode;
        private ToolStripMenuItem printToolStripMenuItem;
        private PrintDialog printDialog1;
        private System.Drawing.Printing.PrintDocument printDocument1;
        private PrintPreviewDialog printPreviewDialog1;
        private PageSetupDialog pageSetupDialog1;
        private System.Windows.Forms.Panel panel2;
        private LabelX labelX1;
        private ToolStripMenuItem delConversationToolStripMenuItem;
        private PanelEx backPanelEx;
        private PanelEx ParticipantPanel;
        private PanelEx RelatedEmailsPanel;
        private PanelEx AttachmentsPanel;
        private PanelEx panelMoveSearchResult;
        private LinkLabel btnMoveRelatedEmails;
        private ContactTableAdapter contactTableAdapter1;
        private ButtonItem menuDisplayQueuePanel;
        private ParticipantAdvTreeGrid advTreeGridParticipant;
        private DevComponents.AdvTree.Node node2;
        private RelatedEmailAdvTreeGrid advTreeGridRelatedEmail;
        private AttachmentAdvTreeGrid advTreeGridAttachment;
        private DevComponents.DotNetBar.ElementStyle elementStyle3;
        private DevComponents.AdvTree.ColumnHeader advTreeColumnFileEntryID;
        private DevComponents.AdvTree.ColumnHeader advTreeColumnFileSize;
        private DevComponents.AdvTree.ColumnHeader advTreeColumnFileName;
        private DevComponents.AdvTree.ColumnHeader advTreeColumnMd5;
        private DevComponents.AdvTree.ColumnHeader advTreeColumnFileSizeString;
        private DevComponents.AdvTree.ColumnHeader advTreeColumnRecipDate;
        private DevComponents.AdvTree.ColumnHeader advTreeColumnDisplyName;
        private DevComponents.DotNetBar.ElementStyle elementStyle11;
        private DevComponents.DotNetBar.ElementStyle elementStyle7;
        private DevComponents.DotNetBar.ElementStyle elementStyle4;
        private DevComponents.DotNetBar.ElementStyle elementStyle6;
        private DevComponents.DotNetBar.ElementStyle elementStyle5;
        public GarneVo.ControlsLib.PriorityQueueBar queueBar;
        internal PanelEx ExpandedFacepanelEx;
        internal PanelEx MainexpandablePanel;
        private GarneVo.ControlsLib.ConversationBrowser.ConversationHtmlBrowser conversationHtml;
        private GarneVo.ControlsLib.ConversationBrowser.ConversationTextBrowser conversationText;
        #endregion

        #region 构造函数及初始化
        /// <summary>
        /// parentHeight decides the display mode on first run and is passed on to
        /// switchXpanelDisplayMode. The manager arguments are stored and shared with the model,
        /// mail operator and custom-mode manager.
        /// </summary>
        public ConversationPanelContainer(RdoMailManager rdoMailManager, RdoContactItemManager rdoContactManager, OutlookContactsManager outlookContactManager, SbmLibManager sbmLibManager,
          ConversationMessageManager messageManager, int parentHeight, int parentWidth)
        {
            // Must come first, because every later step reads or changes designer-created
            // controls.
            InitializeComponent();

            _isActived = ProjectUtils.IsActived();
            _isTrailExpire = ProjectUtils.IsTrailExpire(out _remainDays);

            // Looked up by resource key once, so a change of resources takes effect only for
            // panels built afterwards.
            _participantLabelTitleName = ResourceUtils.GetMessage("ParticipantLabelTitle");
            _relatedEmailLabelTitleName = ResourceUtils.GetMessage("RelatedEmailLabelTitle");
            _AttachmentsLabelTitleName = ResourceUtils.GetMessage("AttachmentsLabelTitle");

            // Each BringToFront moves a control to the top of its parent's z-order. Where these
            // share a parent, the later calls leave TopContentPanelEx above BackContentpanelEx,
            // which is above panelLoading.
            panelLoading.BringToFront();
            BackContentpanelEx.BringToFront();
            TopContentPanelEx.BringToFront();

            panelLoading.Dock = System.Windows.Forms.DockStyle.Fill;
            BackContentpanelEx.Dock = System.Windows.Forms.DockStyle.Fill;
            TopContentPanelEx.Dock = System.Windows.Forms.DockStyle.Fill;
            topPanelEx.Dock = System.Windows.Forms.DockStyle.Fill;

            // The back panel fills the control but stays hidden until other code shows it.
            backPanelEx.Dock = DockStyle.Fill;
            backPanelEx.Visible = false;

            // UserPaint, AllPaintingInWmPaint and DoubleBuffer together make the control paint
            // through an off-screen buffer, which reduces flicker on resize and redraw.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);

            // The stored panel mode number; on first run the block below overrides it.
            int displayMode = ProjectUtils.GetViewXPanelMode();

            // On first run the mode follows the parent height, and the choice is written back so
            // later runs read it from storage. For example, a height of 500 gives PocketSize and
            // 501 gives StandardMode.
            if (RegisterUtils.GetFirstRunStatus())
            {

                if (parentHeight <= 500)
                {
                    displayMode = (int)ViewXPanelDisplayMode.PocketSize;
                    ProjectUtils.SetViewXPanelMode((int)ViewXPanelDisplayMode.PocketSize);
                }
                else
                {
                    displayMode = (int)ViewXPanelDisplayMode.StandardMode;
                    ProjectUtils.SetViewXPanelMode((int)ViewXPanelDisplayMode.StandardMode);
                }
            }

            // Both branches bring topPanelEx to the front; only the recorded mode differs.
            if (displayMode == (int)ViewXPanelDisplayMode.StandardMode)
            {
                _xPanelDisplayMode = ElteLor.ConversationController.ViewXPanelDisplayMode.StandardMode;
                topPanelEx.BringToFront();
            }
            else
            {
                _xPanelDisplayMode = ElteLor.ConversationController.ViewXPanelDisplayMode.PocketSize;
                topPanelEx.BringToFront();
            }

            _xPanelDisplayWay = ViewXPanelDisplayWay.Standard;

            // Maps the stored number onto the view enum. An unmatched number leaves
            // _conversationWay unchanged.
            int modes = ProjectUtils.GetViewConversationWay();
            if (modes == (int)ConversationWayModes.Largel)
            {
                _conversationWay = ViewConversationWay.Largel;
            }
            else if(modes == (int)ConversationWayModes.Medium)
            {
                _conversationWay = ViewConversationWay.Medium;
            }
            else if(modes == (int)ConversationWayModes.Small)
            {
                _conversationWay = ViewConversationWay.Small;
            }

            if (ProjectUtils.GetViewContainerModel())
            {
                _contentContentDisplayWay = ViewContentDisplayWay.Text;
            }
            else
            {
                _contentContentDisplayWay = ViewContentDisplayWay.Html;
            }
            
            //初始化内容显示方式
            SwitchDisplayWay(ViewDisplayWay.Initialization);
            //初始化Panel界面显示方式
            if ((int)_xPanelDisplayMode == (int)ViewXPanelDisplayMode.StandardMode)
            {
                // The menu check is set before the switch call, so the menu already shows the
                // active mode while the switch runs.
                menuStartedMode.Checked = true;
                switchXpanelDisplayMode(ViewXPanelDisplayMode.StandardMode, parentHeight);
            }
            else
            {
                menuPockedSizeMode.Checked = true;
                switchXpanelDisplayMode(ViewXPanelDisplayMode.PocketSize, parentHeight);
            }

            _rdoContactManager = rdoContactManager;
            _outLookContactManager = outlookContactManager;
            _sbmLibManager = sbmLibManager;
            _rdoMailComManager = rdoMailManager;
            // Any stored sort value other than ASC falls through to DESC.
            int aemSortModes = RegisterUtils.GetAEMSortWay();
            _aemSortWay = aemSortModes == (int)AEMSortWayModes.ASC ? ViewAEMSortWay.ASC : ViewAEMSortWay.DESC;
            _conversationBusines = new ConversationBusiness();
            _participantBusines = new ParticipantBusiness();
            _queueBusines = new QueueBusiness();
            _messageManager = messageManager;

            // The mail operator shares the same mail manager and conversation business instance as
            // the model created below.
            _mailOperator = new ConversationMailOperator(_rdoMailComManager, _conversationBusines);

            // Each chained assignment sets the top menu item and the context menu item to the same
            // state. When _conversationWay matches, exactly one of the three pairs is checked.
            menuTopConversationLargeMode.Checked =
                menuConversationLargeMode.Checked = (_conversationWay == ViewConversationWay.Largel ? true : false);
            menuTopConversationMediumMode.Checked =
                menuConversationMediumMode.Checked = (_conversationWay == ViewConversationWay.Medium ? true : false);
            menuTopConversationSmailMode.Checked =
                menuConversationSmailMode.Checked = (_conversationWay == ViewConversationWay.Small ? true : false);


            //内容显示模式，默认HTML
            menuHtmlMode.Checked = (_contentContentDisplayWay == ViewContentDisplayWay.Html ? true : false);
            // The text item is always the inverse of the HTML item, so exactly one content mode
            // appears checked.
            menuTextMode.Checked = !menuHtmlMode.Checked;

            //邮件排序方式，默认最新排在前面
            menuAEMOrder.Checked = (_aemSortWay == ViewAEMSortWay.DESC ? true : false);

            // Wires the queue panel show and close notifications to this panel's handlers before
            // the model and controller exist.
            QueuePanelManager.QueuePanelShow += new QueuePanelManager.OnShowQueuePanel(showQueuePanel);
            QueuePanelManager.QueuePanelClose += new QueuePanelManager.OnCloseQueuePanel(closeQueuePanel);

            // The model gets its failure event hooked at once, so a load that fails during later
            // set-up still reaches this panel.
            _conversationModel = new ConversationModel(_sbmLibManager, _rdoMailComManager, _conversationBusines, _participantBusines);
            _conversationModel.LoadConversationDefeated += new EventLoadConversationDefeated(_conversationModel_LoadConversationDefeated);

            //initial custom model
            _customModeManager = new CustomModeManager(_rdoMailComManager, new ConversationBusiness());
            _customModeManager.SetCEMCustomModeComplated += new CustomModeManager.EventSetCEMCustomModeComplated(_customModeManager_SetCEMCustomModeComplated);
            _customModeManager.DelCEMCustomModeComplated += new CustomModeManager.EventDelCEMCustomModeComplated(_customModeManager_DelCEMCustomModeComplated);
            _customModeManager.ModiCEMCustomModeComplated += new CustomModeManager.EventModiCEMCustomModeComplated(_customModeManager_ModiCEMCustomModeComplated);

            // The view is registered with the model before the controller is built from that same
            // model and view.
            _conversationModel.AddConversationView(this);
            _conversationControl = new ConversationControl(_conversationModel, this);
            // These are static events. Each subscription keeps a reference to this instance for as
            // long as it stays attached, and no detaching appears here.
            Connect.OnOutlookEmailModified += new DelegateOutlookEmailModified(connect_OutlookEmailModified);
            Connect.OnMouseHookSendMessage += new DelegateMouseHookSendMessage(MouseClickProc);
            Connect.OnKeyboardHookSendMessage += new DelegateKeyboardHookSendMessage(KeyboardProc);

            // Adds the newer optimized double-buffer style on top of the flags set earlier.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true); 
          
            _panelStarted = true;

            // Runs after _panelStarted is true, unlike the earlier display switches.
            setViewPanelState();
            _powerQueueMembers = _queueBusines.GetPowerQueueMembers();


            // Sets the attachment grid's column captions once the grid exists.
            this.advTreeGridAttachment.InitAdvTreeColumnText();

            // The remaining static events are hooked last, after the model, controller and queue
            // members are ready.
            BindingMessage();
        }

        #endregion
        /// <summary>
        /// Any resize of the container recalculates the related-email grid's column sizes, so the
        /// columns follow the new width.
        /// </summary>
        private void ConversationPanelContainer_SizeChanged(object sender, EventArgs e)
        {
            advTreeGridRelatedEmail.SetAdvTreeColumnSize();
        }
        /// <summary>
        /// Public, and every call adds another copy of each handler to the multicast events.
        /// Calling it again would make each handler run once more per event.
        /// </summary>
        public void BindingMessage()
        {
            // The custom queue and queue business both report e-mail count updates to the same
            // handler, so either source updates this panel.
            CustomQueueBusiness.DelegateRetentPeriodChanged += new QueueRetentPeriodChanged(retentPeriodChanged);
            CustomQueueBusiness.DelegateQueueEmailCountUpdated += new QueueEmailCountUpdated(updateQueueDelegateMethod);
            QueueBusiness.DelegateQueueEmailCountUpdated += new QueueEmailCountUpdated(updateQueueDelegateMethod);

            // Completed background analysis and single-e-mail analysis each notify this panel. The
            // single-e-mail case shares its handler with OnAnaliedEmail below.
            AnalyzeBackgroundWorker.DelegateAnalyCompleted += new AnalyzeBackgroundWorker.AnalyCompleted(adnalyCompletedDelegateMethod);
            Analyze.OnlyAnalyzeEmailComplated += new DelegateOnlyAnalyzeEmailComplated(insertRelatedEmailDelegateMethod);
          
            // Attaches to the static delegate field declared above, so every instance built adds
            // its own handler to the shared list.
            ConversationPanelContainer.OnAnaliedEmail += new ConversationPanelContainer.AnaliedEmail(insertRelatedEmailDelegateMethod);

            // OnOutlookEmailModified already has connect_OutlookEmailModified from the
            // constructor. After this line, one Outlook modification runs both that handler and
            // modifiedRelatedEmailDelegateMethod.
            Connect.OnOutlookEmailDeleted += new DelegateOutlookEmailDeleted(deleteRelatedEmailDelegateMethod);
            Connect.OnOutlookEmailModified += new DelegateOutlookEmailModified(modifiedRelatedEmailDelegateMethod);
        }
    }
}
