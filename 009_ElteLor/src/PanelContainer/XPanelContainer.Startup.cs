/*
 * Builds and starts the conversation side panel, and relays its buttons and menus to the rest of
 * the add-in. The constructor runs in a fixed order. It reads licence state and stored view
 * settings, then picks a display mode (on first run by the parent's height) and lays out the
 * panels. It then creates the business objects and conversation model over the two shared database
 * operators and attaches handlers to static events. Buttons and the first-run HTML page raise the
 * analyze request events. Sub-panel heights come from stored settings, defaulting to 80 pixels,
 * and _panelStarted gates the menu handlers and setViewPanelState until construction is done.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ElteLor.ConversationController;
using System.Runtime.InteropServices;
using ElteLor.MessageManager;
using System.IO;
using log4net;
using GarneVo.ComLib;
using GarneVo.Business;
using GarneVo.Utils;
using GarneVo.Utils.Helper;
using GarneVo.DataOperator;
using GarneVo.DataSource;
using GarneVo.ControlsLib.GridControls;
using DevComponents.DotNetBar;
using System.Reflection;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace ElteLor.PanelContainer
{
    #region Delegate Define

    public delegate void DelegateRequesSimpleAnalyze();
    public delegate void DelegateRequesFullAnalyze();
    public delegate void DeleagteRequesShowAnalyzeProgress();
    public delegate void DelegateADLoadComplated();
    public delegate void AnaliedEmail(int emailID);
    #endregion

    internal partial class XPanelContainer : UserControl, IConversationView
    {
        #region Fileds Define

        //panel
        bool _panelStarted = false;
        /// <summary>
        /// Raised only for the duration of a menu-driven switchXpanelDisplayMode call, so code
        /// reached from that switch can tell it apart from other layout changes.
        /// </summary>
        bool _panelDisplyModeChanging = false;
        #endregion
        #region Common Fileds

        Conversation _cacheConversation = null;
        #endregion
        #region Panel Manager

        XPanelManager _conversationPanelManager = null;

        #endregion

        private bool delEmailChanged = false;     //the mod on outlook text
        private bool isUpdateHtml = false;
        private bool isKeyDownEnter = false;          //Used to judgement if send new email,if true,insert email height to zhis conversation
        private bool isSendMessage = false;
        private bool isCancelMove = false;
        private bool IsLoad = false;//if loaded,do not load again

        #region Delegate Events

        /// <summary>
        /// Raised by the start button and by the first-run page's start buttons, both of which ask
        /// for a simple analysis.
        /// </summary>
        public event DelegateRequesSimpleAnalyze RequesSimpleAnalyze = null;
        /// <summary>
        /// Raised when the user clicks the analyze-completed button.
        /// </summary>
        public event DelegateRequesFullAnalyze RequesFullAnalyze = null;
        /// <summary>
        /// Raised from both the analyzing button and its animated picture box, so either one opens
        /// the progress view.
        /// </summary>
        public event DeleagteRequesShowAnalyzeProgress RequesShowAnalyzeProgress = null;
        /// <summary>
        /// Raised every time the first-run browser finishes loading a document.
        /// </summary>
        public event DelegateADLoadComplated ADLoadComplated = null;
        #endregion

        #region Constructor

        /// <summary>
        /// Steps run in order: logging, designer controls, stored view settings, display mode
        /// layout, business objects, the model and controller, event hookups, and finally the panel
        /// state. parentHeight decides the first-run mode because this control's own size is not
        /// yet final.
        /// </summary>
        public XPanelContainer(
            IDataBaseOperator iElmDBOperator,
            IDataBaseOperator iContentDBOperator,
            RdoMailManager rdoMailManager,
            RdoContactItemManager rdoContactManager,
            OutlookContactsManager outlookContactManager,
            CeMLibManager CeMLibManager,
            ConversationMessageManager messageManager,
            int parentHeight,
            int parentWidth
            )
        {
            string strClassName = MethodBase.GetCurrentMethod().DeclaringType.FullName;
            _log = LogManager.GetLogger(strClassName);
            _log.Info("Create XPanelContainer Log");
            _log.Info("Start instantiate XPanelContainer");

            // Must run before any control field below is touched, because the designer code
            // creates them.
            InitializeComponent();
            _log.Info("InitializeComponent");

            // Activation and trial-expiry state are read once here. IsTrailExpire also returns the
            // remaining trial days through _remainDays.
            _isActived = ProjectUtils.IsActived();
            _log.Info("Read isActived");
            _isTrailExpire = ProjectUtils.IsTrailExpire(out _remainDays);
            _log.Info("Read TrailExpire");
            //Initialize Panel Title Name
            _participantLabelTitleName = ResourceUtils.GetMessage("ParticipantLabelTitle");
            _relatedEmailLabelTitleName = ResourceUtils.GetMessage("RelatedEmailLabelTitle");
            _AttachmentsLabelTitleName = ResourceUtils.GetMessage("AttachmentsLabelTitle");

            _log.Info("Read Title Name");

            //PanelCOntentLoad
            panelLoading.BringToFront();
            // The three content panels are stacked in the same area with Fill docking. Because
            // TopContentPanelEx is brought to front last, it ends up on top until StartUse shows
            // one and hides the other.
            this.BackContentpanelEx.BringToFront();
            this.TopContentPanelEx.BringToFront();            
            this.panelLoading.Dock = DockStyle.Fill;
            this.BackContentpanelEx.Dock = DockStyle.Fill;
            this.TopContentPanelEx.Dock = DockStyle.Fill;
            _log.Info("Set Content Panel Location abd Size");

            //PanelBack
            this.topPanelEx.Dock = DockStyle.Fill;
            this.backPanelEx.Dock = DockStyle.Fill;
            this.ADPanelEx.Dock = DockStyle.Fill;
            // The back panel starts hidden, so only the top panel or the first-run page can be
            // visible at startup.
            this.backPanelEx.Visible = false;
            _log.Info("Set topPanelEx Or BackPanelEx Or ADPanelEx");

            // User painting inside WM_PAINT with double buffering draws the control from an
            // off-screen buffer, which cuts flicker while the many nested panels repaint.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            _log.Info("Set Xpanel Style ");




            string templatePath = ConfigHelper.GetApplicationPath();
            string adPath = System.IO.Path.Combine(templatePath, @"HTMLResource\FirstRun_en.html");
            // If the first-run HTML file is absent, the browser is given no URL and keeps its
            // designer state.
            if (File.Exists(adPath))
            {
                this.webBrowserAD.Url = new Uri(adPath, UriKind.Absolute);
            }

            _log.Info("init WebBrowserAD");

            // Stored mode 0 means StandardMode; any other stored value falls through to
            // PocketSize.
            int iMode = RegisterUtils.GetViewXPanelMode();

            //We need to check if the email is expanded or not to call AutoStart
            if (RegisterUtils.GetFirstRunStatus())
            {
                // On first run the mode is chosen by height and written back. For example, a
                // parent height of 600 gives mode 0 (Standard), while 500 or less gives mode 1
                // (PocketSize). The panel itself still opens in AD mode to show the first-run
                // page.
                if (parentHeight > 500)
                {
                    iMode = 0;
                    RegisterUtils.SetViewXPanelMode(0);
                }
                else
                {
                    iMode = 1;
                    RegisterUtils.SetViewXPanelMode(1);
                }
                _xPanelDisplayMode = ViewXPanelDisplayMode.AD;
            }
            else
            {
                if (iMode == 0)
                {
                    _xPanelDisplayMode = ViewXPanelDisplayMode.StandardMode;
                }
                else
                {
                    _xPanelDisplayMode = ViewXPanelDisplayMode.PocketSize;
                }
                // Only on later runs is topPanelEx raised. On first run the AD panel keeps its
                // place so the first-run page shows.
                this.topPanelEx.BringToFront();
            }
            _log.Info("Read XpanelDisplayMode=" + _xPanelDisplayMode.ToString());
            _xPanelDisplayWay = ViewXPanelDisplayWay.Standard;
            _log.Info("Read XpanelDisplayWay = Standard");


            //read conversationWay （Large or Medium or Small）
            int conversationWay = RegisterUtils.GetViewConversationWay();
            // Stored values 0, 1 and 2 map to Largel, Medium and Small. Any other value leaves
            // _conversationWay unchanged.
            if (conversationWay == 0)
            {
                _conversationWay = ViewConversationRelatedEmailWay.Largel;
            }
            else if (conversationWay == 1)
            {
                _conversationWay = ViewConversationRelatedEmailWay.Medium;
            }
            else if (conversationWay == 2)
            {
                _conversationWay = ViewConversationRelatedEmailWay.Small;
            }
            _log.Info("Read ConversationRelatedEmailWay= " + _conversationWay.ToString());

            //read conversationContentWay （HTML or Text）
            if (RegisterUtils.GetViewContainerModel())
            {
                // A true container-model setting means plain-text content. StartUse uses the same
                // setting to show TopContentPanelEx instead of BackContentpanelEx.
                _contentContentDisplayWay = ViewContentDisplayWay.Text;
            }
            else
            {
                _contentContentDisplayWay = ViewContentDisplayWay.Html;
            }
            _log.Info("Read ContentContentDisplayWay = " + _contentContentDisplayWay.ToString());

            //set xpanel workspace  and mode （Standard or PocketSize）
            SwitchDisplayWay(ViewDisplayWay.Initialization);
            _log.Info("Set Xpanel Initialization");
            // The menu Checked flags are set here, before _panelStarted becomes true. If the
            // CheckedChanged handlers fire, they return at once, so startup neither writes the
            // mode back nor switches twice.
            if (_xPanelDisplayMode == ViewXPanelDisplayMode.StandardMode)
            {
                menuStartedMode.Checked = true;
                switchXpanelDisplayMode(ViewXPanelDisplayMode.StandardMode, parentHeight);
                _log.Info("switch Xpanel DisplayMode To StandardMode");
            }
            else if (_xPanelDisplayMode == ViewXPanelDisplayMode.PocketSize)
            {
                menuPockedSizeMode.Checked = true;
                switchXpanelDisplayMode(ViewXPanelDisplayMode.PocketSize, parentHeight);
                _log.Info("switch Xpanel DisplayMode To PocketSize");
            }
            else if (_xPanelDisplayMode == ViewXPanelDisplayMode.AD)
            {
                // The AD branch checks no mode menu, because neither Standard nor PocketSize is in
                // effect while the first-run page shows.
                switchXpanelDisplayMode(ViewXPanelDisplayMode.AD, parentHeight);
                _log.Info("switch Xpanel DisplayMode To AD");
            }



            _rdoContactManager = rdoContactManager;
            _outLookContactManager = outlookContactManager;
            _CeMLibManager = CeMLibManager;
            _rdoMailComManager = rdoMailManager;
            _messageManager = messageManager;

            _log.Info("Create Com Class Manager");

            //Read Aem Sort Way
            _aemSortWay = (ViewAEMSortWay)(RegisterUtils.GetAEMSortWay() == 1 ? 1 : 0);
            _log.Info("Read Aem Sort Way = " + _aemSortWay.ToString());

            _iELMDBOperator = iElmDBOperator;
            _iContentDBOperator = iContentDBOperator;

            // All business objects share the same two database operators passed in. Those taking
            // one operator use only the first.
            _conversationBusines = new ConversationBusiness(iElmDBOperator, iContentDBOperator);
            _participantBusines = new ParticipantBusiness(iElmDBOperator);
            _queueBusines = new CustomQueueBusines(iElmDBOperator);
            _queueStatusBusines = new CustomQueueSatusBusines(iElmDBOperator);
            _cemCustomModeBusines = new CEMCustomModeBusines(iElmDBOperator, iContentDBOperator);
            _searchEmailBusines = new SearchEmailBusiness(iElmDBOperator, iContentDBOperator);
            _searchAttachmentBusiness = new SearchAttachmentBusiness(iElmDBOperator, iContentDBOperator);
            _priorityQueueBusiness = new PriorityQueueBusines(iElmDBOperator, iContentDBOperator);
            _scoringRulesBusiness = new ScoringRulesBusiness(iElmDBOperator);
            _log.Info("Create Busines");


            #region Set Menu Status
            // Each conversation size has a side-menu item and a top-menu item that are checked
            // together. With _conversationWay set to one of the three sizes, exactly one pair ends
            // up checked.
            ButtonItem largeMenu = this.menuConversationLargeMode;
            ButtonItem largeTopMenu = this.menuTopConversationLargeMode;
            bool isChecked = _conversationWay == ViewConversationRelatedEmailWay.Largel ? true : false;
            largeMenu.Checked = largeTopMenu.Checked = isChecked;

            ButtonItem mediumMenu = this.menuConversationMediumMode;
            ButtonItem medumTopMenu = this.menuTopConversationMediumMode;
            isChecked = _conversationWay == ViewConversationRelatedEmailWay.Medium ? true : false;
            mediumMenu.Checked = medumTopMenu.Checked = isChecked;
            ButtonItem smailMenu = this.menuConversationSmailMode;
            ButtonItem smailTopMenu = this.menuTopConversationSmailMode;
            isChecked = _conversationWay == ViewConversationRelatedEmailWay.Small ? true : false;
            smailMenu.Checked = smailTopMenu.Checked = isChecked;

            // The HTML and text items are mutually exclusive because _contentContentDisplayWay
            // holds exactly one of the two values.
            this.menuHtmlMode.Checked = _contentContentDisplayWay == ViewContentDisplayWay.Html ? true : false;
            this.menuTextMode.Checked = _contentContentDisplayWay == ViewContentDisplayWay.Text ? true : false;
            this.menuAEMOrder.Checked = _aemSortWay == ViewAEMSortWay.DESC ? true : false;
            _log.Info("Set Menu Status");



            // These are static events, so the handlers stay attached to this instance until
            // removed.
            VIPQueuePanelManager.QueuePanelShow += new VIPQueuePanelManager.OnShowQueuePanel(showQueuePanel);
            VIPQueuePanelManager.QueuePanelClose += new VIPQueuePanelManager.OnCloseQueuePanel(closeQueuePanel);

            _log.Info("Set Menu Status");

            _conversationModel = new ConversationModel(_CeMLibManager, _rdoMailComManager, _conversationBusines, _participantBusines);
            // The model reports a failed conversation load through this event, which is handled in
            // another part of the class.
            _conversationModel.LoadConversationDefeated += new EventLoadConversationDefeated(_conversationModel_LoadConversationDefeated);
            _log.Info("Set ConversationModel");

            _customModeManager = new ElteLor.CEMModeManager.CustomModeManager(_rdoMailComManager, _cemCustomModeBusines, _conversationBusines);
            // Set, delete and modify completions of a custom mode come back through these three
            // events to handlers on this panel.
            _customModeManager.SetCEMCustomModeComplated += new ElteLor.CEMModeManager.CustomModeManager.EventSetCEMCustomModeComplated(_customModeManager_SetCEMCustomModeComplated);
            _customModeManager.DelCEMCustomModeComplated += new ElteLor.CEMModeManager.CustomModeManager.EventDelCEMCustomModeComplated(_customModeManager_DelCEMCustomModeComplated);
            _customModeManager.ModiCEMCustomModeComplated += new ElteLor.CEMModeManager.CustomModeManager.EventModiCEMCustomModeComplated(_customModeManager_ModiCEMCustomModeComplated);
            _log.Info("Set CustomModeManager");

            // The panel is registered as a view of the model and also handed to the controller, so
            // the model can update it and the controller can drive it.
            _conversationModel.AddConversationView(this);
            _conversationControl = new ConversationControl(_conversationModel, this);
            _log.Info("Set ConversationView");

            // Static hooks route Outlook item changes and low-level mouse and keyboard messages to
            // handlers in this panel. These hold the instance in the same way as the queue panel
            // events above.
            Connect.OnOutlookEmailModified += new DelegateOutlookEmailModified(connect_OutlookEmailModified);
            Connect.OnMouseHookSendMessage += new DelegateMouseHookSendMessage(MouseClickProc);
            Connect.OnKeyboardHookSendMessage += new DelegateKeyboardHookSendMessage(KeyboardProc);
            _log.Info("Set Text Event");
            #endregion

            // _panelStarted must be true before setViewPanelState runs. Otherwise that method
            // skips the participant, related-email and attachment sections and only applies the
            // quick-reply state.
            _panelStarted = true;
            setViewPanelState();
            _log.Info("Set Panel State");

            // Column headers of the attachment and reply grids get their text once the grids
            // exist.
            this.advTreeGridAttachment.InitAdvTreeColumnText();
            _log.Info("Init Attachment Column Text");
            this.advTreeGridReplyItems.InitAdvTreeColumnText();
            _log.Info("Init ReplyItems Column Text");
            _log.Info("End instantiate XPanelContainer");
        }

        #endregion

        #region Common Event

        /// <summary>
        /// On every resize both grids re-apply column order, size and header text, in that order.
        /// </summary>
        private void ConversationPanelContainer_SizeChanged(object sender, EventArgs e)
        {
            this.advTreeGridRelatedEmail.SetAdvTreeColumnOrder();
            this.advTreeGridRelatedEmail.SetAdvTreeColumnSize();
            this.advTreeGridRelatedEmail.InitAdvTreeColumnText();

            this.advTreeGridReplyItems.SetAdvTreeColumnOrder();
            this.advTreeGridReplyItems.SetAdvTreeColumnSize();
            this.advTreeGridReplyItems.InitAdvTreeColumnText();
        }

        private void webBrowserAD_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Only the presence of StartButton is checked; both it and StartButton2 are then wired
            // to the same click handler.
            if (this.webBrowserAD.Document.All["StartButton"] != null)
            {
                this.webBrowserAD.Document.All["StartButton"].Click += new HtmlElementEventHandler(ConversationPanelContainer_Click);
                this.webBrowserAD.Document.All["StartButton2"].Click += new HtmlElementEventHandler(ConversationPanelContainer_Click);
            }

            // Raised after wiring the buttons, so listeners see a page whose start buttons already
            // respond.
            if (this.ADLoadComplated != null)
            {
                this.ADLoadComplated();
            }
        }

        /// <summary>
        /// A click on either first-run page button raises the same simple-analysis request as
        /// BtnStartAnalyze.
        /// </summary>
        private void ConversationPanelContainer_Click(object sender, HtmlElementEventArgs e)
        {
            if (this.RequesSimpleAnalyze != null)
            {
                this.RequesSimpleAnalyze();
            }
        }

        #endregion

        #region IConversationView Interface Implement

        public string CurrentPanelEntryID
        {
            get
            {
                return _currentPanelEntryID;
            }
            set
            {
                _currentPanelEntryID = value;
            }
        }
        public ViewXPanelDisplayWay XPanelDisplayWay
        {
            get
            {
                return _xPanelDisplayWay;
            }
            set { _xPanelDisplayWay = value; }
        }
        public RefreshConversationTypes RefreshConversationType
        {
            get
            {
                return _refreshConversationType;
            }
            set
            {
                _refreshConversationType = value;
            }
        }
        public XPanelManager ConversationPanelManager
        {
            get
            {
                return _conversationPanelManager;
            }
            set
            {
                _conversationPanelManager = value;
            }
        }
        public VIPQueuePanelManager QueuePanelManager
        {
            get
            {
                return _queuePanelManager;
            }
            set
            {
                _queuePanelManager = value;
            }
        }
        /// <summary>
        /// Has no body, so maximum progress counts sent through the view interface have no effect
        /// on this control.
        /// </summary>
        public void SetPbStateMaxCount(int count)
        {
        }

        /// <summary>
        /// Swaps which of the two status buttons is visible, so only one shows at a time.
        /// </summary>
        public void SetAnalyzeComplated()
        {
            this.btnAnalyzeComplated.Visible = true;
            this.btnAnalyzing.Visible = false;
        }

        /// <summary>
        /// Shows the analyzing button and sets its tooltip from resources. SetAnalyzingPause and
        /// SetAnalyzingContinue later change that tooltip.
        /// </summary>
        public void SetAnalyzing()
        {
            this.btnAnalyzeComplated.Visible = false;
            this.btnAnalyzing.Visible = true;

            string message = ResourceUtils.GetMessage("ButtonAnalyzing");
            this.btnAnalyzing.Tooltip = message;
        }

        /// <summary>
        /// Disabling the picture box freezes its animation, and the tooltip switches to the pause
        /// text. SetAnalyzingContinue reverses both.
        /// </summary>
        public void SetAnalyzingPause()
        {
            this.pictureBoxAnalyzeGif.Enabled = false;

            string message = ResourceUtils.GetMessage("ButtonPauseAnalyze");
            this.btnAnalyzing.Tooltip = message;
        }

        public void SetAnalyzingContinue()
        {
            this.pictureBoxAnalyzeGif.Enabled = true;

            String message = ResourceUtils.GetMessage("ButtonAnalyzing");
            this.btnAnalyzing.Tooltip = message;
        }

        /// <summary>
        /// Calls the StartAd script function in the loaded page. If no document is loaded yet, the
        /// call is skipped.
        /// </summary>
        public void StartADPlay()
        {
            if (this.webBrowserAD.Document != null)
            {
                this.webBrowserAD.Document.InvokeScript("StartAd");
            }
        }
        #endregion

        #region IPanelView Interface Implement

        /// <summary>
        /// Has no body, so progress values sent through the view interface have no effect on this
        /// control.
        /// </summary>
        public void SetPbStateValue(int value)
        {
        }

        /// <summary>
        /// Has no body, so progress completion sent through the view interface has no effect on
        /// this control.
        /// </summary>
        public void SetPbStateComplated()
        {
        }

        #endregion

        /// <summary>
        /// Re-applies content and display mode using this control's current Height rather than a
        /// parent height. Unlike the constructor, it only ever selects Standard or PocketSize, so
        /// it moves the panel out of AD mode.
        /// </summary>
        public void StartUse()
        {
            // True selects the text layout on TopContentPanelEx; false selects the HTML layout on
            // BackContentpanelEx. The panel that is not used is hidden.
            if (RegisterUtils.GetViewContainerModel())
            {
                this.BackContentpanelEx.Hide();
                this.TopContentPanelEx.Show();
                this.TopContentPanelEx.Refresh();
            }
            else
            {
                this.TopContentPanelEx.Hide();
                this.BackContentpanelEx.Show();
                this.BackContentpanelEx.Refresh();
            }


            int iMode = RegisterUtils.GetViewXPanelMode();

            //We need to check if the email is expanded or not to call AutoStart
            if (RegisterUtils.GetFirstRunStatus())
            {
                if (this.Height > 500)
                {
                    iMode = 0;
                    RegisterUtils.SetViewXPanelMode(0);
                }
                else
                {
                    iMode = 1;
                    RegisterUtils.SetViewXPanelMode(1);
                }
            }

            if (iMode == 0)
            {
                _xPanelDisplayMode = ViewXPanelDisplayMode.StandardMode;
            }
            else
            {
                _xPanelDisplayMode = ViewXPanelDisplayMode.PocketSize;
            }
            switchXpanelDisplayMode(_xPanelDisplayMode, this.Height);
        }

        #region Control Event

        /// <summary>
        /// Raises the simple-analysis request. Nothing happens when no listener is attached.
        /// </summary>
        private void BtnStartAnalyze_Click(object sender, EventArgs e)
        {
            if (this.RequesSimpleAnalyze != null)
            {
                this.RequesSimpleAnalyze();
            }
        }

        private void btnAnalyzeComplated_Click(object sender, EventArgs e)
        {
            if (this.RequesFullAnalyze != null)
            {
                this.RequesFullAnalyze();
            }
        }

        /// <summary>
        /// Raises the progress-view request. Nothing happens when no listener is attached.
        /// </summary>
        private void btnAnalyzing_Click(object sender, EventArgs e)
        {
            if (this.RequesShowAnalyzeProgress != null)
            {
                this.RequesShowAnalyzeProgress();
            }
        }

        private void btnAnalyzing_MouseMove(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Checking the analyzing button while the mouse is over the picture box makes the two look
        /// like one highlighted control. MouseLeave clears it.
        /// </summary>
        private void pictureBoxAnalyzeGif_MouseMove(object sender, MouseEventArgs e)
        {
            this.btnAnalyzing.Checked = true;
        }

        private void pictureBoxAnalyzeGif_MouseLeave(object sender, EventArgs e)
        {
            this.btnAnalyzing.Checked = false;
        }

        private void pictureBoxAnalyzeGif_Click(object sender, EventArgs e)
        {
            if (this.RequesShowAnalyzeProgress != null)
            {
                this.RequesShowAnalyzeProgress();
            }
        }
        #endregion

        #region release Resource

        public void OnDispose()
        {
        }

        /// <summary>
        /// Calls ReleaseComObject until the reference count reaches zero, so every reference this
        /// process holds on the COM object is dropped at once. Any exception, such as passing a
        /// non-COM object, is rethrown to the caller.
        /// </summary>
        internal static void DisposeObject(object obj)
        {
            try
            {
                if (obj != null)
                {
                    while (Marshal.ReleaseComObject(obj) > 0)
                    {
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                obj = null;
            }
        }

        #endregion

        #region Menu CheckedChanged event

        /// <summary>
        /// Returns early during construction. Otherwise a checked Standard item is written back as
        /// mode 0 before the first-run check.
        /// </summary>
        private void menuStartedMode_CheckedChanged(object sender, EventArgs e)
        {
            if (!_panelStarted)
                return;

            if (menuStartedMode.Checked)
            {

                _xPanelDisplayMode = ViewXPanelDisplayMode.StandardMode;
                RegisterUtils.SetViewXPanelMode(0);

                //When set Standard mode, the window size changed, then will call AutoRun
                //we need to add judgement here
                if (RegisterUtils.GetFirstRunStatus())
                {
                    return;
                }

                // The layout is switched only when the display way is Standard. In any other way,
                // only the stored mode changes.
                if (_xPanelDisplayWay == ViewXPanelDisplayWay.Standard)
                {
                    _panelDisplyModeChanging = true;
                    switchXpanelDisplayMode(ViewXPanelDisplayMode.StandardMode, this.Height);
                    _panelDisplyModeChanging = false;
                }
            }
        }

        /// <summary>
        /// Mirrors menuStartedMode_CheckedChanged for PocketSize, writing back mode 1. Unchecking
        /// either item does nothing here, because only the checked item acts.
        /// </summary>
        private void menuPockedSizeMode_CheckedChanged(object sender, EventArgs e)
        {
            if (!_panelStarted)
                return;

            if (menuPockedSizeMode.Checked)
            {
                _xPanelDisplayMode = ViewXPanelDisplayMode.PocketSize;
                RegisterUtils.SetViewXPanelMode(1);

                //When set PocketSize mode, the window size changed, then will call AutoRun
                //we need to add judgement here
                if (RegisterUtils.GetFirstRunStatus())
                {
                    return;
                }

                if (_xPanelDisplayWay == ViewXPanelDisplayWay.Standard)
                {
                    _panelDisplyModeChanging = true;
                    switchXpanelDisplayMode(ViewXPanelDisplayMode.PocketSize, this.Height);
                    _panelDisplyModeChanging = false;
                }
            }
        }

        /// <summary>
        /// totalHeight is the top panel's height minus the banner, and minus the quick-reply panel
        /// when visible. It is used only for the pocket-size default. For example, 800 − 40 − 120 =
        /// 640, so an unset stored height gives 640 / 8 = 80 by integer division.
        /// </summary>
        private void setViewPanelSize()
        {
            int totalHeight = this.topPanelEx.Height;
            totalHeight -= this.TopBannerPanelEx.Height;

            if (this.QuickReplypanelEx.Visible)
                totalHeight -= this.QuickReplypanelEx.Height;

            if (_xPanelDisplayMode == ViewXPanelDisplayMode.StandardMode)
            {
                bool hasParticipants = RegisterUtils.GetViewParticipants();
                bool hasRelatedEmails = RegisterUtils.GetViewRelatedEmails();
                bool hasAttachments = RegisterUtils.GetViewAttachments();

                // A stored height of 0 means no height was saved, and the section gets 80 pixels.
                if (hasParticipants)
                {
                    int viewParticipantPanelHeight = RegisterUtils.GetViewParticipantPanelHeight();
                    if (viewParticipantPanelHeight == 0)
                    {
                        this.ParticipantpanelEx.Height = 80;
                    }
                    else
                    {
                        this.ParticipantpanelEx.Height = viewParticipantPanelHeight;
                    }
                }
                else
                {
                    // A hidden section shrinks to its title bar, and its button switches to the
                    // expand image and tooltip. Unlike setViewPanelState, this method never shows
                    // a container.
                    this.ParticipantPanelContainer.Hide();

                    this.ParticipantpanelEx.Height = this.ParticipantPanelTitle.Height;

                    btnParticipantClose.Image = global::ElteLor.Properties.Resources.ku_up;
                    btnParticipantClose.Tooltip = "Expand";
                }

                //relatedemailspanel

                if (hasRelatedEmails)
                {
                    int viewRelatedEmailsPanelHeight = RegisterUtils.GetViewRelatedEmailsPanelHeight();
                    if (viewRelatedEmailsPanelHeight == 0)
                    {
                        this.RelatedEmailsPanelEx.Height = 80;
                    }
                    else
                    {
                        this.RelatedEmailsPanelEx.Height = viewRelatedEmailsPanelHeight;
                    }
                }
                else
                {
                    this.RelatedEmailsPanelContainer.Hide();
                    this.RelatedEmailsPanelEx.Height = this.RelatedEmailsPanelTitle.Height;

                    btnRelatedEmailsClose.Image = global::ElteLor.Properties.Resources.ku_up;
                    btnRelatedEmailsClose.Tooltip = "Expand";
                }
                if (hasAttachments)
                {
                    int viewAttachmentsPanelHeight = RegisterUtils.GetViewAttachmentsPanelHeight();
                    if (viewAttachmentsPanelHeight == 0)
                    {
                        this.AttachmentsPanelEx.Height = 80;
                    }
                    else
                    {
                        this.AttachmentsPanelEx.Height = viewAttachmentsPanelHeight;
                    }
                }
                else
                {
                    this.AttachmentsPanelContainer.Hide();
                    this.AttachmentsPanelEx.Height = this.AttachmentsPanelTitle.Height;

                    btnAttachmentClose.Image = global::ElteLor.Properties.Resources.ku_up;
                    btnAttachmentClose.Tooltip = "Expand";
                }
            }
            else
            {
                // Outside Standard mode only the pocket-size panel is sized. A stored height of 0
                // falls back to one eighth of the free height.
                int viewPocketSizePanelHeight = RegisterUtils.GetViewPockPocketSizePanelHeight();
                if (viewPocketSizePanelHeight == 0)
                {
                    this.PockedSizeModePanelEx.Height = totalHeight / 8;
                }
                else
                {
                    this.PockedSizeModePanelEx.Height = viewPocketSizePanelHeight;
                }
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// The section part runs only once _panelStarted is true. The quick-reply state at the end
        /// is applied on every call.
        /// </summary>
        private void setViewPanelState()
        {
            if (_panelStarted)
            {

                bool hasParticipants = RegisterUtils.GetViewParticipants();
                bool hasRelatedEmails = RegisterUtils.GetViewRelatedEmails();
                bool hasAttachments = RegisterUtils.GetViewAttachments();

                // Each section is sized the same way: stored height, or 80 when 0 is stored, then
                // shown. A section switched off collapses to its title height and hides its
                // container, but its button image is left as it is.
                if (hasParticipants)
                {
                    int viewParticipantPanelHeight = RegisterUtils.GetViewParticipantPanelHeight();
                    if (viewParticipantPanelHeight == 0)
                    {
                        this.ParticipantpanelEx.Height = 80;
                    }
                    else
                    {
                        this.ParticipantpanelEx.Height = viewParticipantPanelHeight;
                    }
                    this.ParticipantPanelContainer.Show();
                }
                else
                {
                    this.ParticipantpanelEx.Height = this.ParticipantPanelTitle.Height;
                    this.ParticipantPanelContainer.Hide();
                }

                //relatedemailspanel

                if (hasRelatedEmails)
                {
                    int viewRelatedEmailsPanelHeight = RegisterUtils.GetViewRelatedEmailsPanelHeight();
                    if (viewRelatedEmailsPanelHeight == 0)
                    {
                        this.RelatedEmailsPanelEx.Height = 80;
                    }
                    else
                    {
                        this.RelatedEmailsPanelEx.Height = viewRelatedEmailsPanelHeight;
                    }
                    this.RelatedEmailsPanelContainer.Show();
                }
                else
                {
                    this.RelatedEmailsPanelEx.Height = this.RelatedEmailsPanelTitle.Height;
                    this.RelatedEmailsPanelContainer.Hide();
                }

                if (hasAttachments)
                {
                    int viewAttachmentsPanelHeight = RegisterUtils.GetViewAttachmentsPanelHeight();
                    if (viewAttachmentsPanelHeight == 0)
                    {
                        this.AttachmentsPanelEx.Height = 80;
                    }
                    else
                    {
                        this.AttachmentsPanelEx.Height = viewAttachmentsPanelHeight;
                    }
                    this.AttachmentsPanelContainer.Show();
                }
                else
                {
                    this.AttachmentsPanelEx.Height = this.AttachmentsPanelTitle.Height;
                    this.AttachmentsPanelContainer.Hide();
                }
            }

            // The quick-reply setting is read again on each call, so a change to it takes effect
            // the next time this runs.
            bool is_showing = RegisterUtils.IsQuickReplyEnabled();

            this.SetViewQuickReplyState(is_showing);

        }

        #endregion
    }
}
