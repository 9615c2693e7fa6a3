/*
 * Declares the fields and the Dispose override of XPanelContainer, a partial WinForms UserControl
 * that also implements IConversationView. The first region holds the panel's working state as
 * private instance fields: view settings, custom-mode data, two database operators, business and
 * manager objects, item identifiers, flags and four handler-like references. It also holds one
 * public static field shared across all instances. The remaining fields reference the controls,
 * menus, grids, splitters, tabs and print components that make up the panel. Dispose releases the
 * designer container first and then hands off to the base UserControl, which also disposes the
 * child controls in its Controls collection.
 */
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.AdvTree;
using GarneVo.DataSource;
using GarneVo.Business;
using GarneVo.ComLib;
using GarneVo.Utils;
using ElteLor.CEMModeManager;
using ElteLor.MessageManager;
using Microsoft.Office.Interop.Outlook;
using System.ComponentModel;
using System.Windows.Forms;
using GarneVo.DataOperator;
using ElteLor.ConversationController;
using SysTask = System.Threading.Tasks.Task;
using log4net;
using System.Web;
using System.Threading.Tasks;
using EvveNex.ClientCommand;
using ZenmeNex.GarneVo.Active;


namespace ElteLor.PanelContainer
{
    internal partial class XPanelContainer : System.Windows.Forms.UserControl, IConversationView
    {
        #region local varies

        /// <summary>
        /// Starts as null until assigned, like every other string field here without an initializer
        /// (_entryID, _storeID and the three label titles), so any reader must allow for null.
        /// </summary>
        private string _currentPanelEntryID;
        /// <summary>
        /// Typed by interface, so this class can use only the members IConversationModel and
        /// IConversationControl declare; it is itself the IConversationView side of that trio.
        /// </summary>
        private CustomModeManager _customModeManager;
        private IConversationModel _conversationModel;
        private IConversationControl _conversationControl;
        /// <summary>
        /// Seven view-setting fields of distinct types; each holds its type's default value until
        /// assigned, so code that reads them before setup sees that default rather than a chosen
        /// setting.
        /// </summary>
        private ViewXPanelDisplayMode _xPanelDisplayMode;
        private ViewXPanelDisplayWay _xPanelDisplayWay;
        private ViewConversationRelatedEmailWay _conversationWay;
        private ViewContentDisplayWay _contentContentDisplayWay;
        private ViewDisplayWay _displayWay;
        private ViewShowAEMWay _showAEMWay;
        private ViewAEMSortWay _aemSortWay;
        /// <summary>
        /// Two references of the same custom-mode type plus a collection; they may point to one
        /// object or to different ones, and nothing in these fields keeps them in step.
        /// </summary>
        private GarneVo.DataSource.CEMCustomMode _choosedCEMCustomMode;
        private GarneVo.DataSource.CEMCustomMode _majorCEMCustomMode;
        private GarneVo.DataSource.CEMCustomModeCollection _sharedCEMCustomModes;
        /// <summary>
        /// Two fields of one interface type, so the same or different implementations can sit
        /// behind each one.
        /// </summary>
        private IDataBaseOperator _iELMDBOperator;
        private IDataBaseOperator _iContentDBOperator;
        /// <summary>
        /// Business-layer objects, one field each; the Dispose method below does not release them,
        /// since it releases only the components container and defers the rest to the base class.
        /// </summary>
        private ParticipantBusiness _participantBusines;
        private ConversationBusiness _conversationBusines;
        private CustomQueueBusines _queueBusines;
        private CustomQueueSatusBusines _queueStatusBusines;
        private CEMCustomModeBusines _cemCustomModeBusines;
        private SearchEmailBusiness _searchEmailBusines;
        private SearchAttachmentBusiness _searchAttachmentBusiness;
        private PriorityQueueBusines _priorityQueueBusiness;
        private ScoringRulesBusiness _scoringRulesBusiness;
        private RdoContactItemManager _rdoContactManager;
        private OutlookContactsManager _outLookContactManager;
        private CeMLibManager _CeMLibManager;
        private RdoMailManager _rdoMailComManager;
        private ConversationMessageManager _messageManager;
        /// <summary>
        /// Qualified with the class name even though the type is nested in XPanelContainer itself.
        /// </summary>
        private XPanelContainer.RefreshConversationTypes _refreshConversationType;
        private string _entryID;
        private string _storeID;
        private string _participantLabelTitleName;
        private string _relatedEmailLabelTitleName;
        private string _AttachmentsLabelTitleName;
        private ConversationModeDataTypes _cacheModeDateType;
        private GarneVo.DataSource.RelatedEmail _currentRelatedEmailOfOutlook;
        private VIPQueuePanelManager _queuePanelManager;

        /// <summary>
        /// An explicit false matches the bool default; field initializers run before any
        /// constructor body, so these three values are in place from the start of construction.
        /// </summary>
        private bool _isActived = false;

        private bool _isTrailExpire = false;

        private int _remainDays = 0;

        /// <summary>
        /// Compile-time constant: its value is copied into each place that uses it and cannot
        /// change at run time.
        /// </summary>
        private const string Item_Width = "Width";
        /// <summary>
        /// Public static, so one value is shared by every instance and can be read or replaced by
        /// any code in the assembly that sees this internal class; it outlives any single panel,
        /// and Dispose leaves it untouched.
        /// </summary>
        public static AnaliedEmail OnAnaliedEmail;

        /// <summary>
        /// Four instance fields that are null until assigned, so code that uses them must expect
        /// null.
        /// </summary>
        private DelegateRequesSimpleAnalyze _requestSimpleAnalyze;
        private DelegateRequesFullAnalyze _requestFullAnalyze;
        private DeleagteRequesShowAnalyzeProgress _requestShowAnalyzeProgress;
        private DelegateADLoadComplated _adLoadComplated;
        /// <summary>
        /// Starts at zero, the int default.
        /// </summary>
        private int nStateValue;

        #endregion

        /// <summary>
        /// Designer container for components that are not controls; it stays null if nothing is
        /// registered in it, which is why Dispose checks it before use.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Called with disposing true from Dispose() and with false from a finalizer; only in the
        /// first case are the managed components released, and the base call runs in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Skipped during finalization, where other managed objects may already be gone, and
            // when no container was ever created.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Kept outside the if, so the base UserControl always does its own cleanup, including
            // disposing the child controls in its Controls collection and releasing its window
            // handle.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-managed fields for child controls and components; each stays null until created
        /// and assigned.
        /// </summary>
        private DevComponents.DotNetBar.ButtonItem TopClosebuttonItem;
        private DevComponents.DotNetBar.ButtonItem btnAnalyzeEmail;
        private DevComponents.DotNetBar.Controls.ReflectionImage reflectionImage1;
        private DevComponents.DotNetBar.Controls.ReflectionImage reflectionImage2;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripContent;
        private System.Windows.Forms.ToolStripMenuItem replyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem replyAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem copySelectionToolStripMenuItem;
        private DevComponents.DotNetBar.SuperTooltip superTooltipRelatedEmailWithLink;
        private DevComponents.DotNetBar.SuperTooltip superTooltipAttachmentWithLink;
        private DevComponents.DotNetBar.Controls.ReflectionImage reflectionImage5;
        private DevComponents.DotNetBar.Controls.ReflectionImage reflectionImage4;
        private DevComponents.DotNetBar.Controls.ReflectionImage reflectionImage3;
        private DevComponents.AdvTree.Node node1;
        /// <summary>
        /// Internal rather than private, so other classes in the same assembly can reach this panel
        /// directly.
        /// </summary>
        internal DevComponents.DotNetBar.PanelEx topPanelEx;
        private System.Windows.Forms.Panel ContentpanelEx;
        private DevComponents.DotNetBar.PanelEx ContentTitlepanelEx;
        private DevComponents.DotNetBar.Controls.ReflectionImage imageContentTextTitle;
        private DevComponents.DotNetBar.ButtonX btnContentText;
        private DevComponents.DotNetBar.PanelEx ParticipantpanelEx;
        private DevComponents.DotNetBar.PanelEx RelatedEmailsPanelEx;
        private DevComponents.DotNetBar.PanelEx RelatedEmailsPanelTitle;
        private DevComponents.DotNetBar.ButtonX btnRelatedEmailsClose;
        private DevComponents.DotNetBar.Controls.ReflectionImage RelatedEmailsreflectionImage;
        private DevComponents.DotNetBar.PanelEx BackContentTitlepanelEx;
        private DevComponents.DotNetBar.ButtonX btnContentHtml;
        private DevComponents.DotNetBar.Controls.ReflectionImage imageContentHtmlTitle;
        private DevComponents.DotNetBar.PanelEx AttachmentsPanelEx;
        private DevComponents.DotNetBar.PanelEx AttachmentsPanelTitle;
        private DevComponents.DotNetBar.LabelX Attachmentslabel;
        private DevComponents.DotNetBar.ButtonX btnAttachmentClose;
        private DevComponents.DotNetBar.Controls.ReflectionImage AttachmentsreflectionImage;
        private DevComponents.DotNetBar.PanelEx QuickReplypanelEx;
        private DevComponents.DotNetBar.ButtonItem buttonItem_Reply;
        private DevComponents.DotNetBar.ButtonItem buttonItem_ReplyAll;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxQuickReplayContent;
        private DevComponents.DotNetBar.ButtonItem buttonItem_DisplayView;
        /// <summary>
        /// Protected, so classes that derive from XPanelContainer can reach the send button.
        /// </summary>
        protected DevComponents.DotNetBar.ButtonX btnSend;
        /// <summary>
        /// Public fields: the loading panel, its label and the two content panels can be changed
        /// from outside the class, and such changes bypass every method of this class.
        /// </summary>
        public System.Windows.Forms.Panel panelLoading;
        public System.Windows.Forms.Label labelLoading;
        public DevComponents.DotNetBar.PanelEx TopContentPanelEx;
        public DevComponents.DotNetBar.PanelEx BackContentpanelEx;
        private DevComponents.DotNetBar.SuperTooltip superTooltipParticipantsWithLink;
        private System.Windows.Forms.Panel TopBannerPanelEx;
        private System.Windows.Forms.PictureBox pictureBox1;
        private DevComponents.DotNetBar.ButtonX btnCollapsePanel;
        private DevComponents.DotNetBar.ButtonX btnHidePanel;
        private DevComponents.DotNetBar.PanelEx ParticipantPanelTitle;
        private DevComponents.DotNetBar.LabelX Participantlabel;
        private DevComponents.DotNetBar.ButtonX btnParticipantClose;
        private DevComponents.DotNetBar.Controls.ReflectionImage ParticipantreflectionImage;
        private DevComponents.DotNetBar.ElementStyle elementStyle1;
        private DevComponents.DotNetBar.ElementStyle elementStyle10;
        private DevComponents.DotNetBar.ElementStyle elementStyle9;
        private DevComponents.DotNetBar.ElementStyle elementStyle8;
        private DevComponents.DotNetBar.Bar barMenu;
        private DevComponents.DotNetBar.ButtonItem mainMenuButtons;
        private DevComponents.DotNetBar.ButtonItem menuTopConversationSmailMode;
        private DevComponents.DotNetBar.ButtonItem menuTopConversationLargeMode;
        private DevComponents.DotNetBar.ButtonItem menuHtmlMode;
        private DevComponents.DotNetBar.ButtonItem menuTextMode;
        private DevComponents.DotNetBar.ButtonItem menuAEMOrder;
        private System.Windows.Forms.Panel panel1;
        private DevComponents.DotNetBar.ButtonItem menuTopConversationMediumMode;
        private DevComponents.DotNetBar.ButtonX btnSearchRelatedEmail;
        private System.Windows.Forms.Panel panel3;
        private DevComponents.DotNetBar.ButtonX btnSearchParticipants;
        private DevComponents.DotNetBar.ButtonX btnSearchAttachments;
        private DevComponents.DotNetBar.ButtonX btnParticipantZoom;
        private DevComponents.DotNetBar.ButtonX btnRelatedEmailZoom;
        private DevComponents.DotNetBar.ButtonX btnAttachmentZoom;
        private DevComponents.DotNetBar.Bar bar1;
        private DevComponents.DotNetBar.ButtonItem menuRelatedEmailMode;
        private DevComponents.DotNetBar.ButtonItem menuConversationSmailMode;
        private DevComponents.DotNetBar.ButtonItem menuConversationMediumMode;
        private DevComponents.DotNetBar.ButtonItem menuConversationLargeMode;
        private DevComponents.DotNetBar.ButtonItem menuConversationSetMode;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel BannerPanel;
        private DevComponents.DotNetBar.ButtonItem menuStartedMode;
        private DevComponents.DotNetBar.ButtonItem menuPockedSizeMode;
        private DevComponents.DotNetBar.TabControl PockedSizeModeTabControl;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel_Attachments;
        private DevComponents.DotNetBar.TabItem tabItemAttachments;
        private DevComponents.DotNetBar.TabControlPanel TabControlPanel_Participant;
        private DevComponents.DotNetBar.TabItem tabItemParticipant;
        private DevComponents.DotNetBar.ButtonItem buttonItem21;
        private DevComponents.DotNetBar.ButtonItem buttonItem22;
        private DevComponents.DotNetBar.ButtonItem buttonItem23;
        private DevComponents.DotNetBar.ButtonItem buttonItem24;
        private DevComponents.DotNetBar.ButtonItem buttonItem25;
        private DevComponents.DotNetBar.ButtonItem buttonItem26;
        private DevComponents.DotNetBar.ButtonX btnSearchContentHtml;
        private DevComponents.DotNetBar.ButtonX btnSearchContentTxt;
        private DevComponents.DotNetBar.ExpandableSplitter QuickReplayexpandableSplitter;
        private DevComponents.DotNetBar.ExpandableSplitter PockedSizeModeExpandableSplitter;
        private DevComponents.DotNetBar.ExpandableSplitter AttachmentexpandableSplitter;
        private DevComponents.DotNetBar.ExpandableSplitter RelatedEmailsexpandableSplitter;
        private DevComponents.DotNetBar.PanelEx ParticipantPanelContainer;
        private DevComponents.DotNetBar.PanelEx RelatedEmailsPanelContainer;
        private DevComponents.DotNetBar.PanelEx AttachmentsPanelContainer;
        private DevComponents.DotNetBar.PanelEx PockedSizeModePanelEx;
        private DevComponents.DotNetBar.ControlContainerItem controlContainerItem1;
        private DevComponents.DotNetBar.ExpandableSplitter ParticipantexpandableSplitter;
        /// <summary>
        /// Eighteen ComboItem fields in two runs, 1 to 12 here and 13 to 18 further down.
        /// </summary>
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
        private DevComponents.DotNetBar.ButtonItem menuRelatedEmailsConditionsType;
        private DevComponents.DotNetBar.ButtonItem menuRelatedEmailConditionType_Subject;
        private DevComponents.DotNetBar.ButtonItem menuRelatedEmailConditionType_Sender;
        private DevComponents.DotNetBar.ButtonItem menuRelatedEmailConditionType_Received;
        private DevComponents.Editors.ComboItem comboItem13;
        private DevComponents.Editors.ComboItem comboItem14;
        private DevComponents.Editors.ComboItem comboItem15;
        private DevComponents.Editors.ComboItem comboItem16;
        private DevComponents.Editors.ComboItem comboItem17;
        private DevComponents.Editors.ComboItem comboItem18;
        private DevComponents.DotNetBar.ButtonItem menuTopRelatedEmailMode;
        private DevComponents.DotNetBar.ButtonItem menuConversationDisplayFormat;
        private DevComponents.DotNetBar.ButtonItem menuPanelDisplayMode;
        private DevComponents.DotNetBar.ButtonItem menuContactManager;
        private DevComponents.DotNetBar.ButtonItem menuTomCustomModeManager;
        private DevComponents.DotNetBar.ButtonItem menuPriorityQueueManager;
        private DevComponents.DotNetBar.ButtonItem menuTopConversationSetMode;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        /// <summary>
        /// Standard WinForms printing pieces: PrintDocument raises PrintPage to draw each page, and
        /// the print, preview and page-setup dialogs act on whatever PrintDocument is given to them
        /// through their Document property.
        /// </summary>
        private System.Windows.Forms.PrintDialog printDialog1;
        private System.Drawing.Printing.PrintDocument printDocument1;
        private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
        private System.Windows.Forms.PageSetupDialog pageSetupDialog1;
        private DevComponents.DotNetBar.LabelX labelX1;
        private System.Windows.Forms.ToolStripMenuItem delConversationToolStripMenuItem;
        private DevComponents.DotNetBar.PanelEx backPanelEx;
        private DevComponents.DotNetBar.PanelEx ParticipantPanel;
        private DevComponents.DotNetBar.PanelEx RelatedEmailsPanel;
        private DevComponents.DotNetBar.PanelEx AttachmentsPanel;
        private DevComponents.DotNetBar.ButtonItem menuDisplayQueuePanel;
        /// <summary>
        /// Grids from the GarneVo control library built on AdvTree; advTreeGridReplyItems further
        /// down reuses the RelatedEmailAdvTreeGrid type.
        /// </summary>
        private GarneVo.ControlsLib.GridControls.ParticipantAdvTreeGrid advTreeGridParticipant;
        private DevComponents.AdvTree.Node node2;
        private GarneVo.ControlsLib.GridControls.RelatedEmailAdvTreeGrid advTreeGridRelatedEmail;
        private GarneVo.ControlsLib.GridControls.AttachmentAdvTreeGrid advTreeGridAttachment;
        private DevComponents.DotNetBar.ElementStyle elementStyle3;
        /// <summary>
        /// Seven AdvTree column headers; each one describes a column of whatever tree it is added
        /// to.
        /// </summary>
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
        /// <summary>
        /// Internal, like topPanelEx, so other classes in the same assembly can reach these two
        /// panels.
        /// </summary>
        internal DevComponents.DotNetBar.PanelEx ExpandedFacepanelEx;
        internal DevComponents.DotNetBar.PanelEx MainexpandablePanel;
        /// <summary>
        /// Two separate browser controls of different types, one for HTML content and one for text.
        /// </summary>
        private GarneVo.ControlsLib.ConversationBrowser.ConversationHtmlBrowser conversationHtml;
        private GarneVo.ControlsLib.ConversationBrowser.ConversationTextBrowser conversationText;
        private DevComponents.DotNetBar.ButtonX btnAnalyzeComplated;
        private DevComponents.DotNetBar.ButtonX btnAnalyzing;
        private System.Windows.Forms.PictureBox pictureBoxAnalyzeGif;
        private DevComponents.DotNetBar.PanelEx ADPanelEx;
        private E2future.Windows.E2WebBrowser webBrowserAD;
        private DevComponents.DotNetBar.SuperTooltip superTooltippictureBoxAnalyzeGif;
        private GarneVo.ControlsLib.GridControls.RelatedEmailAdvTreeGrid advTreeGridReplyItems;
        private DevComponents.DotNetBar.LabelX ReplyItemslabel;
        private DevComponents.DotNetBar.ButtonX btnShowVipQueues;
        /// <summary>
        /// Standard SplitContainer: two panels separated by a movable splitter.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitContainer1;
        private DevComponents.DotNetBar.Bar bar2;
        private DevComponents.DotNetBar.ButtonItem btnPopOutFullConversation;
        private DevComponents.DotNetBar.LabelX replIteeLable2;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel_Emails;
        private DevComponents.DotNetBar.TabItem tabItemEmails;
        private DevComponents.DotNetBar.ButtonItem buttonItem1;
        private DevComponents.DotNetBar.ButtonItem buttonItem3;
        private DevComponents.DotNetBar.ButtonItem buttonItem2;
        private DevComponents.DotNetBar.ButtonItem buttonItem4;
        private DevComponents.DotNetBar.Ribbon.RibbonClientPanel ribbonClientPanel1;
        private System.Windows.Forms.PictureBox pictureBox2;
        /// <summary>
        /// This is a LabelX despite its btn prefix; go by the type when wiring events or setting
        /// properties.
        /// </summary>
        private DevComponents.DotNetBar.LabelX btnPopuOutConversation;
    }
}
