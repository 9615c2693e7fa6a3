/*
 * A Windows Forms popup window built on the DotNetBar Office2007Form base class that also
 * implements IConversationView. This part declares its state: toolbar buttons, tab pages, trees
 * and grids for related emails, attachments and participants, a web browser and HTML browser for
 * previews, and the data, business and messaging objects the form works with. It also declares two
 * background workers and counters for days. The form's own Dispose override is the only method
 * here; it releases the components container before the base class tears down the window and its
 * child controls.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using ElteLor.ConversationController;
using ElteLor.MessageManager;
using GarneVo.Utils;
using GarneVo.DataSource;
using GarneVo.Business;
using GarneVo.ComLib;
using GarneVo.ControlsLib;
using GarneVo.ControlsLib.GridControls;
using GarneVo.ControlsLib.ConversationBrowser;
using EvveNex.Command;
using EvveNex.ClientCommand;
using System.Drawing.Imaging;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Core;


namespace ElteLor.PopupForm
{
    public partial class ContactNetwork : DevComponents.DotNetBar.Office2007Form, IConversationView
    {
        /// <summary>
        /// Both constants are compile-time values, 4 and 5, so any code that reads them has the
        /// numbers built in; changing one changes every place that uses it after a rebuild.
        /// </summary>
        private const int EMAIL_COLUMN_ENTRYID = 4;
        private const int EMAIL_COLUMN_STOREID = 5;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        private GarneVo.ControlsLib.GridControls.RelatedEmailAdvTreeGrid relatedEmailGrid;
        private Bar bar2;
        private ButtonItem btnOpen;
        private ButtonItem btnReply;
        private ButtonItem btnReplyAll;
        private ButtonItem btnForward;
        private ButtonItem btnForwardAsAttachment;
        private ButtonItem btnPrint;
        private ButtonItem btnDeleteEmail;
        private PanelEx panelEx1;
        private SplitContainer splitContainer3;
        private WebBrowser webBrowserEmailPreview;
        private DevComponents.AdvTree.AdvTree advTreeAttachments;
        private DevComponents.AdvTree.ColumnHeader advTreeColumnDisplyName;
        private DevComponents.AdvTree.ColumnHeader advTreeColumnRecipDate;
        private DevComponents.AdvTree.ColumnHeader advTreeColumnFileSizeString;
        private DevComponents.AdvTree.ColumnHeader advTreeColumnMd5;
        private DevComponents.AdvTree.ColumnHeader advTreeColumnFileName;
        private DevComponents.AdvTree.ColumnHeader advTreeColumnFileSize;
        private DevComponents.AdvTree.ColumnHeader advTreeColumnFileEntryID;
        private DevComponents.AdvTree.NodeConnector nodeConnector1;
        private DevComponents.DotNetBar.ElementStyle elementStyle1;
        private DevComponents.DotNetBar.ElementStyle elementStyle5;
        private DevComponents.DotNetBar.ElementStyle elementStyle6;
        private DevComponents.DotNetBar.ElementStyle elementStyle4;
        private DevComponents.DotNetBar.ElementStyle elementStyle7;
        private DevComponents.DotNetBar.ElementStyle elementStyle11;
        private DevComponents.DotNetBar.LabelX labelSubject;
        private DevComponents.DotNetBar.LabelX labelSenderAddress;
        private DevComponents.DotNetBar.LabelX labelSendOnTime;
        private DevComponents.DotNetBar.TabControl tabControl2;
        private TabControlPanel tabControlPanel2;
        private DevComponents.DotNetBar.TabItem tabItemEmail;
        private TabControlPanel tabControlPanel4;
        private DevComponents.DotNetBar.TabItem tabItemAttachment;
        private DevComponents.DotNetBar.Bar bar1;
        private DevComponents.DotNetBar.ButtonItem btnShow;
        private ButtonItem btnShowToPerson;
        private ButtonItem btnShowFromOrg;
        private ButtonItem btnShowToOrg;
        private DevComponents.DotNetBar.TabControl tabControl1;
        private TabControlPanel tabControlPanel1;
        private TabItem tabItemParticipant;
        private Bar bar3;
        private ButtonItem btnAttachmentOpen;
        private ButtonItem btnAttachmentSaveAs;
        private ButtonItem btnAttachmentForward;
        private ButtonItem btnAttachmentOpenEmail;
        private ButtonItem btnRefresh;
        private ButtonItem btnBack;
        private ButtonItem btnShowFromPerson;
        private ParticipantAdvTreeGrid relatedParticipantGrid;
        private PanelEx panelEx2;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripAttachment;
        private System.Windows.Forms.ToolStripMenuItem menuOpenAttachment;
        private System.Windows.Forms.ToolStripMenuItem menuSaveAsAttachment;
        private DevComponents.DotNetBar.ButtonItem btnShowAll;
        private GarneVo.ControlsLib.GridControls.AttachmentAdvTreeGrid relatedAttachmentGrid;
        private DevComponents.DotNetBar.SuperTooltip superTooltipAttachmentWithLink;
        private ImageList imageList1;

        /// <summary>
        /// As a private field it starts at the zero value of SearchTypes until something assigns
        /// it, so code that reads it before then sees that default member.
        /// </summary>
        private SearchTypes _searchType;
        
        private DevComponents.DotNetBar.ButtonItem btnEmailSearch;
        private DevComponents.DotNetBar.ButtonItem btnAttachmentSearch;
        private Bar bar4;
        private ButtonItem btnParticipantSearch;

        /// <summary>
        /// Holds one Participant reference at a time and is null until assigned, so readers must
        /// allow for it being empty.
        /// </summary>
        private Participant _participant;
        
        /// <summary>
        /// The mail, library and contacts manager references all start null and stay null until
        /// code assigns them.
        /// </summary>
        private RdoMailManager _rdoMailManager;
        private CeMLibManager _CeMLibManager;
        private OutlookContactsManager _outlookContactsManager;

        /// <summary>
        /// The message manager is held in a field, so every method of the form shares the same
        /// instance.
        /// </summary>
        private ConversationMessageManager _messageManager;


        /// <summary>
        /// The conversation model, control and business objects are held side by side in fields, so
        /// all methods of the form share one instance of each rather than creating new ones per
        /// call.
        /// </summary>
        private ConversationModel _conversationModel;
        private ConversationControl _conversationControl;
        private ConversationBusiness _conversationBusines;
        private ParticipantBusiness _participantBusines;
        private SearchEmailBusiness _searchEmailBusines;
        private SearchAttachmentBusiness _searchAttachmentBusines;
        private IconListManager _iconListManager;


        private ButtonItem buttonItemForward;

        private DevComponents.DotNetBar.TabControl tabControl3;
        private TabControlPanel tabControlPanel3;
        private Bar bar5;
        private ButtonItem btnConversationSearch;
        private ButtonItem btnViewConversation;
        private ButtonItem btnStarterEmail;
        private ButtonItem btnSubjectLine;
        private ButtonItem btnStarterEmailOrSubject;
        private TabItem tabItem2;
        private SplitContainer splitContainer4;
        private TabItem tabItem1;
        private ButtonItem buttonItem1;
        private ToolStripMenuItem mPopOutConversationMenu;

        /// <summary>
        /// These three fields start as false, false and 0, because the runtime zeroes private
        /// fields; any code that checks them before they are set sees those defaults.
        /// </summary>
        private bool _isActived;
        private bool _isTrailExpire;
        private int _remainDays;

        private ConversationHtmlBrowser htmlBrowser;
        private PanelEx panelMoreAEM;
        private LinkLabel btnMoreAEM;
        private ButtonItem btnClose;
        /// <summary>
        /// This worker is separate from the attachment worker below, so each one can run while the
        /// other is busy; a single BackgroundWorker throws if RunWorkerAsync is called while its
        /// IsBusy is true.
        /// </summary>
        private BackgroundWorker _bgWorker;
        private ButtonItem biPopoutConversation;
        private BackgroundWorker _bgWorkerAttachment;

        /// <summary>
        /// These two enum fields hold their types' zero values until assigned.
        /// </summary>
        private ViewConversationRelatedEmailWay _viewConversationWay;
        private ViewShowAEMWay _viewShowAemWay;
        private ButtonItem btnSameStarterEmail;
        private ButtonItem btnSameSubjectLine;
        private ButtonItem biSameStarterEmailSubject;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cboRetentionPeriod;
        private LabelItem lblListEmailsInLast;
        private ControlContainerItem controlContainerItem1;
        /// <summary>
        /// Starts at 0 until assigned.
        /// </summary>
        private int _currentDays;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The check on disposing means managed objects are released only on an explicit
            // Dispose call, not from the finalizer path where other objects may already be gone;
            // the null check covers a form with no components container.
            if (disposing && (components != null))
            {
                // Disposing the container also disposes every component added to it.
                components.Dispose();
            }
            // The base call must run in both paths, whether disposing is true or false, so the
            // form releases its own window handle and child controls.
            base.Dispose(disposing);
        }

    }
}
