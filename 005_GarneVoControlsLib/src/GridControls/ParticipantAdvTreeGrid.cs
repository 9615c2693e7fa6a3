/*
 * Shows participants (contacts) as rows in a two-column tree grid, Name and Synopsis, that can be
 * loaded with or without AEM synopsis links, and turns clicks, selection and context-menu choices
 * into the control's public request events. Callers set RealParticipants, RealAems and, through
 * MarkActiveParticipants, the active set; LoadParticipants then rebuilds the rows in order: rows
 * with a synopsis first, then active participants, then the rest sorted. Each row comes from
 * createParticipantNode. It holds the Participant in Tag, the latest AEM in the second cell's Tag,
 * and a hidden child node whose cells carry ID, name, emails, phones and type text for the menu
 * and clipboard handlers. The search box either reloads the full list from RealParticipants or
 * passes its text to ParticipantAdvTreeGridFilter, then raises AfterSearch; RestFilterConditions
 * clears it without a reload.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using GarneVo.Utils;
using GarneVo.DataSource;
namespace GarneVo.ControlsLib.GridControls
{
    #region Class AemAdvTreeGrid

    /// <summary>
    /// 描述: 联系人表格
    /// 日期: 2007-09-21
    /// </summary>
    [DefaultEvent("RequestViewProfile")]
    [Description("联系人表格控件")]
    [ToolboxBitmap(typeof(ParticipantAdvTreeGrid), "Resources.advTreeGrid.bmp")]
    [ToolboxItem(true)]
    [DefaultProperty("CurrentParticipantNode")]
    public partial class ParticipantAdvTreeGrid : AdvTreeGrid
    {

        #region 构造函数

        /// <summary>
        /// 描述: 初始化
        /// 日期: 2007-09-24
        /// </summary>
        public ParticipantAdvTreeGrid()
        {
            // The designer code must run first, because every statement below touches controls it
            // creates, such as the loading label and the search text box.
            InitializeComponent();

            // The activation flag, the trial-expiry flag and the remaining-day count are read once
            // here and kept in fields; the code shown never reads them again.
            _isActived = ProjectUtils.IsActived();
            _isTrailExpire = ProjectUtils.IsTrailExpire(out _remainDays);

            // The loading label is kept hidden until SetGridWorkBusyState(true) shows it;
            // ParticipantAdvTreeGrid_SizeChanged keeps it centred over the grid.
            labelParticipantLoading.Visible = false;


            // The filter gets a reference to this grid; both the search button and a non-empty
            // text change call its FilterWithName with the box text.
            this._advTreeGridFilter = new ParticipantAdvTreeGridFilter(this);

            // These handlers attach to the inner TextBox, not to the DotNetBar item. TextChanged
            // is what reloads or filters the list, so any code that assigns TextBox.Text also
            // starts a reload unless _isRestConditions is set.
            this.txtParticipantSearchKeyword.TextBox.TabStop = true;
            this.txtParticipantSearchKeyword.TextBox.Text = string.Empty;
            this.txtParticipantSearchKeyword.TextBox.TextChanged += new EventHandler(TextBoxParticipant_TextChanged);
            this.txtParticipantSearchKeyword.TextBox.KeyDown += new KeyEventHandler(TextBoxParticipant_KeyDown);

            // The same LostFocus handler is also attached by the designer code; it only clears
            // _isControlGotFocus, so running it twice does no harm.
            this.txtParticipantSearchKeyword.LostFocus += new EventHandler(txtParticipantSearchKeyword_LostFocus);
        }

        #endregion

        #region 事件
        /// <summary>
        /// 描述: 正在加载联系人时发生该事件
        /// 日期: 2007-09-21
        /// </summary>
        [Description("正在加载联系人时发生该事件")]
        [Category("AdvTreeGridEvent")]
        public event EventParticipantLoading ParticipantLoading;
        /// <summary>
        /// 描述: 当查看某个联系人详细事件发生该事件
        /// 日期: 2007-09-21
        /// </summary>
        [Category("AdvTreeGridEvent")]
        [Description("请求打开或向Outlook增加该联系人")]
        public event EventRequestViewProfile RequestViewProfile;
        /// <summary>
        /// 描述: 当搜索某个联系人在某个Conversation中的最后一次发言时发生该事件
        /// 日期: 2007-09-24
        /// </summary>
        [Category("AdvTreeGridEvent")]
        [Description("请求打开该人在某个Conversation中的最后一次发言的邮件")]
        public event EventRequestLatesEmailInConversation RequestLatesEmailInConversation;
        /// <summary>
        /// 描述: 添加到黑名单时触发该事件
        /// 日期: 2007-09-21
        /// </summary>
        [Description("请求添加到黑名单时发生该事件")]
        [Category("AdvTreeGridEvent")]
        public event EventRequestAddBlacklist RequestAddBlacklist;

        /// <summary>
        /// 描述: 从黑名单中删除时触发该事件
        /// 日期: 2007-09-21
        /// </summary>
        [Category("AdvTreeGridEvent")]
        [Description("请求从黑名单中解除该人时发生该事件")]
        public event EventRequestRemoveBlacklist RequestRemoveBlacklist;

        // Events

        /// <summary>
        /// 描述: 发送邮件时触发该事件
        /// 日期: 2007-09-21
        /// </summary>
        [Category("AdvTreeGridEvent")]
        [Description("请求为该人发送邮件")]
        public event EventRequestSendEmail RequestSendEmai;
        #region 搜索或删除来自该人的邮件或附件事件
        /// <summary>
        /// 描述: 搜索来自该人的邮件
        /// 日期: 2007-09-21
        /// </summary>
        [Category("AdvTreeGridEvent")]
        [Description("请求搜索来自该人的邮件")]
        public event EventRequestSearchEmailsWithAddress RequestSearchEmailsWithAddress;
        /// <summary>
        /// 描述: 搜索来自该人的邮件或附件
        /// 日期: 2007-09-21
        /// </summary>
        [Category("AdvTreeGridEvent")]
        [Description("请求搜索来自该人地址所在域的邮件和附件")]
        public event EventRequestSearchEmailsWithDomain RequestSearchEmailsWithDomain;


        /// <summary>
        /// 描述: 搜索发给该人的邮件
        /// 日期: 2007-09-21
        /// </summary>
        [Category("AdvTreeGridEvent")]
        [Description("请求搜索发给该人的邮件和附件和附件")]
        public event EventRequestSearchToEmailsWithAddress RequestSearchToEmailsWithAddress;
        /// <summary>
        /// 描述: 搜索发给该人的邮件或附件
        /// 日期: 2007-09-21
        /// </summary>
        [Description("请求搜索发给该人地址所在域的邮件和附件")]
        [Category("AdvTreeGridEvent")]
        public event EventRequestSearchToEmailsWithDomain RequestSearchToEmailsWithDomain;

        /// <summary>
        /// 描述: 删除来自该人的邮件
        /// 日期: 2007-09-21
        /// </summary>
        [Category("AdvTreeGridEvent")]
        [Description("请求删除来自该人的邮件")]
        public event EventRequestDeleteEmailsWithAddress RequestDeleteEmailsWithAddress;
        /// <summary>
        /// 描述: 删除来自该人的邮件或附件
        /// 日期: 2007-09-21
        /// </summary>
        [Description("请求删除来自该人地址所在域的邮件")]
        [Category("AdvTreeGridEvent")]
        public event EventRequestDeleteEmailsWithDomain RequestDeleteEmailsWithDomain;

        #endregion
        #region 复制或移动该人邮件或附件 事件
        /// <summary>
        /// 描述: 复制来自该人的邮件
        /// 日期: 2007-09-21
        /// </summary>
        [Category("AdvTreeGridEvent")]
        [Description("请求复制来自该人的邮件")]
        public event EventRequestCopyEmailsWithAddress RequestCopyEmailsFromAddress;
        /// <summary>
        /// 描述: 复制来自该人的邮件或附件
        /// 日期: 2007-09-21
        /// </summary>
        [Category("AdvTreeGridEvent")]
        [Description("请求复制来自该人地址所在域的邮件")]
        public event EventRequestCopyEmailsWithDomain RequestCopyEmailsFromDomain;


        /// <summary>
        /// 描述: 复制发送给该人的邮件
        /// 日期: 2007-09-21
        /// </summary>
        [Category("AdvTreeGridEvent")]
        [Description("请求复制发送给该人的邮件")]
        public event EventRequestCopyEmailsWithAddress RequestCopyEmailsToAddress;
        /// <summary>
        /// 描述: 复制发送给该人的邮件或附件
        /// 日期: 2007-09-21
        /// </summary>
        [Category("AdvTreeGridEvent")]
        [Description("请求复制发送给该人地址所在域的邮件")]

        public event EventRequestCopyEmailsWithDomain RequestCopyEmailsToDomain;


        /// <summary>
        /// 描述: 移动来自该人的邮件
        /// 日期: 2007-09-21
        /// </summary>
        [Description("请求移动来自该人的邮件")]
        [Category("AdvTreeGridEvent")]
        public event EventRequestMoveEmailsWithAddress RequestMoveEmailsFromAddress;
        /// <summary>
        /// 描述: 移动来自该人的邮件或附件
        /// 日期: 2007-09-21
        /// </summary>
        [Description("请求移动来自该人地址所在域的邮件")]
        [Category("AdvTreeGridEvent")]
        public event EventRequestMoveEmailsWithDomain RequestMoveEmailsFromDomain;


        /// <summary>
        /// 描述: 移动发送给该人的邮件
        /// 日期: 2007-09-21
        /// </summary>
        [Category("AdvTreeGridEvent")]
        [Description("请求移动发送给该人的邮件")]
        public event EventRequestMoveEmailsWithAddress RequestMoveEmailsToAddress;
        /// <summary>
        /// 描述: 移动发送给该人的邮件或附件
        /// 日期: 2007-09-21
        /// </summary>
        [Description("请求移动发送给该人地址所在域的邮件")]
        [Category("AdvTreeGridEvent")]
        public event EventRequestMoveEmailsWithDomain RequestMoveEmailsToDomain;

        #endregion
        /// <summary>
        /// 描述: 单击某个联系人时发生的事件
        /// 日期: 2007-09-21
        /// </summary>
        [Category("AdvTreeGridEvent")]
        [Description("单击某个联系人触发该事件")]
        public event EventParticipantClick ParticipantClick;
        /// <summary>
        ///  描述: 双击某个联系人时发生的事件
        /// 日期: 2007-09-21
        /// </summary>
        [Description("双击某个联系人触发该事件")]
        [Category("AdvTreeGridEvent")]
        public event EventParticipantDoubleClick ParticipantDoubleClick;
        /// <summary>
        /// 描述: 选择某个联系人时发生的事件
        /// 日期: 2007-09-21
        /// </summary>
        [Category("AdvTreeGridEvent")]
        [Description("选择了某个联系人触发该事件")]
        public event EventParticipantAfter ParticipantAfter;
        /// <summary>
        /// 描述: 该人的某个AEM解释被单击时发生的事件
        /// 日期: 2007-09-21
        /// </summary>
        [Category("AdvTreeGridEvent")]
        [Description("请求定位AEM")]
        public event EventGotoAEMClick GotoAEMClick;

        /// <summary>
        /// 描述: 当查询结束时发生的事件
        /// 日期: 2008-06-04
        /// </summary>
        [Category("AdvTreeGridEvent")]
        [Description("当查询结束时触发该事件")]
        public event EventHandler AfterSearch;
        #endregion

        #region 属性


        /// <summary>
        /// 描述: 获取或设置Participants集合
        /// 日期: 2007-08-09
        /// </summary>
        [Browsable(false)]
        public ParticipantCollection RealParticipants
        {
            // This is the full, unfiltered list: LoadParticipants() and an emptied search box
            // reload from it, and TextChanged does nothing when it is null or empty.
            get { return _realParticipants; }
            // Setting this does not redraw the grid; a later LoadParticipants call or search text
            // change uses the new value.
            set { _realParticipants = value; }
        }

        /// <summary>
        /// 描述: 获取或设置Aems集合
        /// 日期: 2007-08-09
        /// </summary>
        [Browsable(false)]
        public AEMCollection RealAems
        {
            // When this is null, LoadAemParticipantNode adds no synopsis rows, and
            // LoadParticipants() passes null AEMs whenever AemSynopsisVisible is false.
            get { return _realAems; }
            set { _realAems = value; }
        }

        /// <summary>
        /// 描述: 获取或设置Active Participants集合
        /// 日期: 2007-08-09
        /// </summary>
        [Browsable(false)]
        public ParticipantCollection ActiveParticipants
        {
            // The same field is read by createParticipantNode to pick the icon and by
            // OnLoadParticipants to list active participants before the rest.
            get { return _activeParticipants; }
            // Unlike MarkActiveParticipants, assigning here does not change the icons of rows
            // already in the grid or re-sort them.
            set { _activeParticipants = value; }
        }
        /// <summary>
        /// 描述: 当前选择的联系人节点
        /// 日期: 2007-09-20
        /// </summary>
        [Browsable(false)]
        public NodeCollection CurrentSelectParticipantNodes
        {
            get
            {
                // Each read builds a fresh collection, so the result is never null; it is empty
                // when nothing is selected.
                _currentSelectParticipantNodes = new NodeCollection();

                if (advTreeGridControl.SelectedNodes != null && advTreeGridControl.SelectedNodes.Count > 0)
                {
                    _currentSelectParticipantNodes = new NodeCollection();
                    foreach (Node node in advTreeGridControl.SelectedNodes)
                    {
                        // The collection holds the result of Node.Copy for each selected node
                        // rather than the grid's own node objects, so callers that need the live
                        // rows should use ParticipantNodes instead.
                        _currentSelectParticipantNodes.Add(node.Copy());
                    }
                }

                // Reading this property overwrites _currentSelectParticipantNodes; nothing else in
                // the class reads that field.
                return _currentSelectParticipantNodes;
            }
        }
        /// <summary>
        /// 描述: 当前选择的联系人节点
        /// 日期: 2007-09-20
        /// </summary>
        [Browsable(false)]
        public Node CurrentSelectParticipantNode
        {
            get
            {
                // With a live selection the cached field is refreshed to it. With none, the getter
                // returns whatever node was stored last, by this getter or by AfterNodeSelect,
                // which may be a row no longer in the grid, or null if no row was ever selected.
                if (advTreeGridControl.SelectedNode != null)
                {
                    _currentSelectParticipantNode = advTreeGridControl.SelectedNode;
                }
                return _currentSelectParticipantNode;
            }
        }

        /// <summary>
        /// 描述: 联系人表格节点集合
        /// 日期: 2007-09-20
        /// </summary>
        [Browsable(false)]
        public NodeCollection ParticipantNodes
        {
            // Returns the grid's own root collection, the same object as Nodes below, so adding or
            // removing here changes the displayed rows directly.
            get { return advTreeGridControl.Nodes; }
        }
        /// <summary>
        /// 描述: 表格根节点
        /// 日期: 2007-09-20
        /// </summary>
        [Browsable(false)]
        public NodeCollection Nodes
        {
            // Root rows are the participant nodes; each row has one hidden child that stores its
            // copy data.
            get { return advTreeGridControl.Nodes; }
        }

        /// <summary>
        /// 描述:是否显示筛选条件
        /// 日期: 2007-09-20
        /// </summary>
        [DefaultValue(false)]
        [Category("AdvTreeGridProperty")]
        [Description("显示搜索条件")]
        public bool SearchToolsBarVisible
        {
            get { return _SearchToolsBarVisible; }
            set
            {
                // Hiding a bar that is showing first empties the search box. That fires
                // TextChanged, which reloads the full participant list (unless RealParticipants is
                // empty), so no filtered view is left once the bar is gone.
                if (value == false && this.barSearchParticipant.Visible == true)
                {
                    this.txtParticipantSearchKeyword.TextBox.Text = string.Empty;
                }
                // The field and the bar's Visible flag are kept equal by one chained assignment.
                this.barSearchParticipant.Visible
                    = _SearchToolsBarVisible = value;
            }
        }
        /// <summary>
        /// 描述: 是否开启aem简介(该人在某个Conversation中说了那句话
        /// 日期: 2007-09-20
        /// </summary>
        [Category("AdvTreeGridProperty")]

        [Description("是否开启aem简介(该人在某个Conversation中说了那句话")]
        [DefaultValue(true)]
        public bool AemSynopsisVisible
        {
            // Changing this does not reload or resize. It takes effect on the next
            // LoadParticipants(), emptied search box or SetAdvTreeColumnSize call, where true
            // loads with RealAems and gives the Synopsis column 70 percent of the width.
            get { return _aemSynopsisVisible; }
            set { _aemSynopsisVisible = value; }
        }

        /// <summary>
        /// This defaults to true, matching the DefaultValue attribute, so a fresh control loads
        /// synopsis rows when RealAems is set.
        /// </summary>
        private bool _aemSynopsisVisible = true;
        /// <summary>
        /// 描述: 菜单View Profile是否显示开关
        /// 日期: 2007-12-21
        /// </summary>
        [Description("菜单View Profile显示开关")]
        [Category("AdvTreeGridProperty")]
        [DefaultValue(true)]
        public bool MenuViewProfileVisible
        {
            get { return _menuViewProfileVisible; }
            // Each Menu...Visible setter updates its backing field and its menu item together. The
            // fields matter beyond the item itself because contextMenuStripParticipant_Opening
            // reads them to decide whether the parent submenus are shown.
            set { this.menuItemViewProfile.Visible = _menuViewProfileVisible = value; }
        }
        /// <summary>
        /// 描述: 菜单Lates Email in Conversation是否显示开关
        /// 日期: 2007-12-21
        /// </summary>
        [DefaultValue(true)]
        [Category("AdvTreeGridProperty")]
        [Description("菜单Lates Email in Conversation显示开关")]
        public bool MenuLatesEmailInConversationVisible
        {
            get { return _menuLatesEmailInConversationVisible; }
            // Only the item's visibility changes; whether it is enabled is still set each time the
            // menu opens by SetMenuEnable.
            set { this.menuItemLatesEmailInConversation.Visible = _menuLatesEmailInConversationVisible = value; }
        }
        /// <summary>
        /// 描述: 菜单Send Email是否显示开关
        /// 日期: 2007-12-21
        /// </summary>
        [DefaultValue(true)]
        [Category("AdvTreeGridProperty")]
        [Description("菜单Send Email显示开关")]
        public bool MenuSendEmailVisible
        {
            get { return _menuSendEmailVisible; }
            // Send Email is the one per-participant action that SetMenuEnable leaves enabled when
            // several rows are selected.
            set { this.menuItemSendEmail.Visible = _menuSendEmailVisible = value; }
        }
        /// <summary>
        /// 描述: 菜单Copy Email Address是否显示开关
        /// 日期: 2007-12-21
        /// </summary>
        [Category("AdvTreeGridProperty")]
        [DefaultValue(true)]
        [Description("菜单Copy Email Address显示开关")]
        public bool MenuCopyEmailAddressVisible
        {
            get { return _menuCopyEmailAddressVisible; }
            // Whether this item is enabled is still decided on each opening by
            // IsExistEmailnParticipant.
            set { this.menuItemCopyEmailAddress.Visible = _menuCopyEmailAddressVisible = value; }
        }
        /// <summary>
        /// 描述: 菜单Copy Phone Number是否显示开关
        /// 日期: 2007-12-21
        /// </summary>
        [DefaultValue(true)]
        [Description("菜单Copy Phone Number显示开关")]
        [Category("AdvTreeGridProperty")]
        public bool MenuCopyPhoneNumberVisible
        {
            get { return _menuCopyPhoneNumberVisible; }
            // Whether this item is enabled is still decided on each opening by
            // IsExistTelephoneInParticipant.
            set { this.menuItemCopyPhoneNumber.Visible = _menuCopyPhoneNumberVisible = value; }
        }
        /// <summary>
        /// 描述: 菜单Show Emails and Attachments From This Person是否显示开关
        /// 日期: 2007-12-21
        /// </summary>
        [Category("AdvTreeGridProperty")]
        [DefaultValue(true)]
        [Description("菜单Show Emails and Attachments From This Person显示开关")]
        public bool MenuShowEmailsFromThisPersonVisible
        {
            get { return _menuShowEmailsFromThisPersonVisible; }
            // This item sits under "Show Emails && Attachment from"; when both it and the
            // organization item are hidden, the opening handler hides that parent as well.
            set { this.menuItemSearchEmailsWithAddress.Visible = _menuShowEmailsFromThisPersonVisible = value; }
        }
        /// <summary>
        /// 描述: 菜单Show Emails and Attachments from this Organization是否显示开关
        /// 日期: 2007-12-21
        /// </summary>
        [Description("菜单Show Emails and Attachments from this Organization显示开关")]
        [DefaultValue(true)]
        [Category("AdvTreeGridProperty")]
        public bool MenuShowEmailsFromThisOrganizationVisible
        {
            get { return _menuShowEmailsFromThisOrganizationVisible; }
            // Together with MenuShowEmailsFromThisPersonVisible this decides whether the "from"
            // parent submenu appears at all.
            set { this.menuItemSearchEmailsWithDomain.Visible = _menuShowEmailsFromThisOrganizationVisible = value; }
        }

        /// <summary>
        /// 描述: 菜单Show Emails and Attachments to this Person是否显示开关
        /// 日期: 2007-12-21
        /// </summary>
        [Description("菜单Show Emails and Attachments to this Person显示开关")]
        [DefaultValue(true)]
        [Category("AdvTreeGridProperty")]
        public bool MenuShowEmailstothisPersonVisible
        {
            get { return _menuShowEmailstothisPersonVisible; }
            // This item sits under "Show Emails && Attachment to"; the parent is shown if either
            // this flag or the organization flag is true.
            set { this.menuItemSearchToEmailsWithAddress.Visible = _menuShowEmailstothisPersonVisible = value; }
        }
        /// <summary>
        /// 描述: 菜单Show Emails and Attachments to  this Organization是否显示开关
        /// 日期: 2007-12-21
        /// </summary>
        [DefaultValue(true)]
        [Category("AdvTreeGridProperty")]

        [Description("菜单Show Emails and Attachments to  this Organization显示开关")]
        public bool MenuShowEmailstothisOrganizationVisible
        {
            get { return _menuShowEmailstothisOrganizationVisible; }
            // Together with MenuShowEmailstothisPersonVisible this decides whether the "to" parent
            // submenu appears.
            set { this.menuItemSearchToEmailsWithDomain.Visible = _menuShowEmailstothisOrganizationVisible = value; }
        }
        /// <summary>
        /// 描述: 菜单Delete All Emails From This Person是否显示开关
        /// 日期: 2007-12-21
        /// </summary>
        [DefaultValue(true)]
        [Category("AdvTreeGridProperty")]
        [Description("菜单Delete All Emails From This Person显示开关")]
        public bool MenuDeleteAllEmailsFromThisPersonVisible
        {
            get { return _menuDeleteAllEmailsFromThisPersonVisible; }
            // This flag and the organization flag also drive the separator above the delete
            // submenu, so hiding both removes the separator too.
            set { this.menuItemDelEmailsFromThisPerson.Visible = _menuDeleteAllEmailsFromThisPersonVisible = value; }
        }
        /// <summary>
        /// 描述: 菜单Delete All Emails From This Organization是否显示开关
        /// 日期: 2007-12-21
        /// </summary>
        [Category("AdvTreeGridProperty")]
        [Description("菜单Delete All Emails From This Organization显示开关")]
        [DefaultValue(true)]
        public bool MenuDeleteAllEmailsFromThisOrganizationVisible
        {
            get { return _menuDeleteAllEmailsFromThisOrganizationVisible; }
            // Hiding both delete items hides the "Delete Emails" parent and menuItemSpate_02 when
            // the menu next opens.
            set { this.menuItemDelEmailsFromThisOrganization.Visible = _menuDeleteAllEmailsFromThisOrganizationVisible = value; }
        }


        /// <summary>
        /// 描述: 表格是否允许多选
        /// 日期: 2007-09-20
        /// </summary>
        [Category("AdvTreeGridProperty")]
        [Description("设置或获取表格是否允许多选")]
        [DefaultValue(true)]
        public bool MultiSelect
        {
            get
            {
                // This passes straight through to the grid; the designer code sets it to true,
                // matching DefaultValue.
                return this.advTreeGridControl.MultiSelect;
            }
            set
            {
                // SetMenuEnable relies on the number of selected nodes, so turning this off also
                // stops the multi-selection menu state from ever being reached.
                this.advTreeGridControl.MultiSelect = value;
            }
        }
        #endregion

        #region 变量
        // Variable
        private bool _menuViewProfileVisible = true;
        /// <summary>
        /// Every flag starts true, matching each property's DefaultValue, so all these menu items
        /// are shown until a caller turns one off.
        /// </summary>
        private bool _menuLatesEmailInConversationVisible = true;
        private bool _menuSendEmailVisible = true;
        private bool _menuCopyEmailAddressVisible = true;
        private bool _menuCopyPhoneNumberVisible = true;
        /// <summary>
        /// The four "show" flags and the two "delete" flags below are read on every menu opening,
        /// not only when their setters run.
        /// </summary>
        private bool _menuShowEmailsFromThisPersonVisible = true;
        private bool _menuShowEmailsFromThisOrganizationVisible = true;
        private bool _menuShowEmailstothisPersonVisible = true;
        private bool _menuShowEmailstothisOrganizationVisible = true;
        private bool _menuDeleteAllEmailsFromThisPersonVisible = true;
        private bool _menuDeleteAllEmailsFromThisOrganizationVisible = true;

        #endregion

        #region 公用方法

        /// <summary>
        /// 键盘事件
        /// </summary>
        /// <param name="nCode"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <returns></returns>
        public int KeyboardProc(Boolean isShift, Boolean isCtrl,  int nCode, Int32 wParam, Int32 lParam)
        {
            // Keys are handled only while the search box has focus (tracked by its GotFocus and
            // LostFocus handlers) and nCode is not negative; otherwise 0 is returned and the key
            // is left alone. The isShift and isCtrl arguments are not consulted.
            if (nCode >= 0 && _isControlGotFocus==true)
            {
                // Only the Back key has a case; every other wParam falls through to return 0.
                switch (wParam)
                { 
                    case (int)Keys.Back:
                        // The forwarding happens only when nCode is exactly 0; positive codes pass
                        // through.
                        if (nCode == 0)
                        {
                            // Convert.ToInt32 with base 16 accepts the 0x prefix, so each string
                            // becomes a fixed int; the key is forwarded only when lParam equals
                            // one of the two values.
                            if ((lParam == Convert.ToInt32("0x000E0001", 16))
                                || (lParam == Convert.ToInt32("0x400E0001", 16)))
                            {
                                // The same wParam and lParam are posted to the search text box as
                                // WM_CHAR, so the box receives the backspace character directly.
                                SafeNativeMethods.SendMessage(
                                    this.txtParticipantSearchKeyword.TextBox.Handle, Win32Hook.WM_CHAR,
                                      new IntPtr(wParam), new IntPtr(lParam));

                                return 1;// no more processing, eat it
                            }
                            
                        }
                        break;
                }
            }

            // Returning 0 tells the caller that the key was not consumed here.
            return 0;
        }
        /// <summary>
        /// 描述: 使加载提示居中显示
        /// 日期: 2007-12-21
        /// </summary>
        private void ParticipantAdvTreeGrid_SizeChanged(object sender, EventArgs e)
        {
            // The subtraction and division are both integer, so odd gaps are truncated. With the
            // designer sizes, a grid of 446 by 130 and a label of 88 by 93, this gives x = 179 and
            // y = 18.
            int wide = Convert.ToInt32((this.advTreeGridControl.Width - this.labelParticipantLoading.Width) / 2);
            int height = Convert.ToInt32((this.advTreeGridControl.Height - this.labelParticipantLoading.Height) / 2);
            Point p = new Point(wide, height);

            // The label is a child of advTreeGridControl, so this point is measured from the
            // grid's corner, not from this control's.
            this.labelParticipantLoading.Location = p;
        }

        /// <summary>
        /// 描述: 清空联系人表格
        /// 日期: 2007-09-21
        /// </summary>
        public void ClearParticipants()
        {
            // Clearing the roots also removes each row's hidden child node and hosted synopsis
            // label.
            this.advTreeGridControl.Nodes.Clear();
            // SelectedNodes is cleared separately so that no selected node remains after the rows
            // are gone.
            if (this.advTreeGridControl.SelectedNodes != null)
            {
                this.advTreeGridControl.SelectedNodes.Clear();
            }
        }
        /// <summary>
        /// 描述: 设置表格工作是否忙碌
        /// 日期: 2007-09-26
        /// </summary>
        /// <param name="state"></param>
        public void SetGridWorkBusyState(bool state)
        {
            // Only the loading label is toggled; the grid itself stays enabled and responds to
            // input while busy.
            if (state == true)
            {
                this.labelParticipantLoading.Visible = true;
            }
            else
            {
                this.labelParticipantLoading.Visible = false;
            }
        }


        private void LoadAemParticipantNode(ref ParticipantCollection participants)
        {
            // When RealAems is null the method does nothing and leaves participants unchanged, so
            // the caller adds every participant as a plain row.
            if (RealAems != null)
            {
                // Participants with no matching AEM are collected here; at the end they replace
                // the caller's collection, ready to be added as plain rows.
                ParticipantCollection norParticipants = new ParticipantCollection();
                // The loop always works on the front element and removes it, so the collection
                // object the caller passed in is empty when the loop ends.
                while (participants.Count > 0)
                {
                    // The index stays 0 on every pass because each branch removes the element it
                    // handled before looping again.
                    int i = 0;
                    //跳过不需要加载的联系人 即既没有Name， 也没有Email
                    if (string.IsNullOrEmpty(participants[i].Name) == true &&
                        (participants[i].Emails == null || participants[i].Emails.Count == 0))
                    {
                        // Nameless participants with no email are dropped completely: they are
                        // neither shown with a synopsis nor passed on as plain rows.
                        participants.RemoveAt(i);
                        continue;
                    }
                    //加载 某个联系人的节点
                    int index = RealAems.FindAemWithEmailAddressAndSendName(participants[i].Name, participants[i].Emails);
                    // A negative index means RealAems has no AEM for this name and email set; such
                    // participants go to norParticipants.
                    if (index >= 0)
                    {
                        // The full list of matching AEMs feeds the tooltip, while the single AEM
                        // at index supplies the visible synopsis link.
                        AEMCollection aems = RealAems.FindAemsWithEmailAddressAndSendName(participants[i].Name, participants[i].Emails);
                        // This is the AEM whose synopsis and AemIndex become the second cell's
                        // link and Tag.
                        AEM aem = RealAems[index];

                        //设置联系人的简明的名称
                        Node participantNode = createParticipantNode(participants[i], aem, aems);
                        if (participantNode != null)
                        {
                            LoadingParticipantEventArgs e = new LoadingParticipantEventArgs(participants[i]);

                            //添加到列表节点，添加到联系人表格
                            e.HasSynopsis = true;
                            e.Aem = aem;
                            OnLoadingParticipants(e);
                            // A handler that cancels removes the participant here; because it
                            // never reaches norParticipants it is not offered again as a plain
                            // row.
                            if (e.Cancel == true)
                            {
                                participants.RemoveAt(i);
                                continue;
                            }
                            // Rows with a synopsis are added in input order, before the sorted
                            // plain rows that LoadFilterParticipants adds afterwards.
                            this.advTreeGridControl.Nodes.Add(participantNode);
                        }
                    }
                    else
                    {
                        // The participant is kept for the plain-row pass; the RemoveAt below still
                        // takes it out of the input.
                        norParticipants.Add(participants[i]);
                    }
                    // This removal also runs after a successful add, so each participant leaves
                    // the input exactly once per pass.
                    participants.RemoveAt(i);
                }

                // Because the parameter is passed by ref, the caller's variable now points at the
                // collection of participants that had no AEM.
                participants = norParticipants;
            }
        }
        /// <summary>
        /// 描述: 设置联系人列表，必须先设置联系人，再设置aem集合
        /// 日期: 2007-09-21
        /// </summary>
        /// <param name="participants"></param>
        public void LoadFilterParticipants(ParticipantCollection participants)
        {
            // The grid is emptied before the null check, so passing null or an empty list clears
            // the grid.
            this.advTreeGridControl.Nodes.Clear();
            if (this.advTreeGridControl.SelectedNodes != null)
            {
                this.advTreeGridControl.SelectedNodes.Clear();
            }
            // With nothing to load the method returns without calling BeginUpdate, so the finally
            // block's EndUpdate is not reached either.
            if (participants == null || participants.Count == 0)
            {
                return;
            }

            try
            {
                // BeginUpdate holds back redrawing while rows are added; the finally block always
                // ends it, even after an exception.
                this.advTreeGridControl.BeginUpdate();
                // After this call participants holds only the participants with no AEM, as a new
                // collection; the collection originally passed in has been emptied.
                LoadAemParticipantNode(ref participants);

                //排序
                participants.Sort();
                // This check matters when LoadAemParticipantNode consumed everyone: participants
                // is then an empty collection and no plain rows are added.
                if (participants != null && participants.Count > 0)
                {
                    foreach (Participant participant in participants)
                    {
                        //添加到列表节点，添加到联系人表格
                        Node participantNode = createParticipantNode(participant);
                        if (participantNode != null)
                        {
                            // Plain rows are offered to ParticipantLoading with HasSynopsis false
                            // and no Aem, and a cancelling handler keeps them out of the grid.
                            LoadingParticipantEventArgs e = new LoadingParticipantEventArgs(participant);
                            e.HasSynopsis = false;
                            e.Aem = null;
                            OnLoadingParticipants(e);
                            if (e.Cancel == true)
                            {
                                continue;
                            }
                            this.advTreeGridControl.Nodes.Add(participantNode);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are reported through Errors.Show rather than rethrown, so a failure
                // leaves a partly filled grid.
                Errors.Show(ex);
            }
            finally
            {
                // Runs on every path after BeginUpdate, so the grid always resumes drawing.
                this.advTreeGridControl.EndUpdate();
            }
        }
        /// <summary>
        /// 描述: 设置联系人列表，包括AEM简介
        /// 日期: 2007-09-21
        /// </summary>
        /// <param name="participants"></param>
        public void LoadParticipants(ParticipantCollection participants, AEMCollection aems)
        {
            // When aems is non-null, OnLoadParticipants shows synopsis rows first, then active
            // participants, then the rest; this overload does not re-sort afterwards, so that
            // order is kept.
            LoadParticipantsEventArgs e = new LoadParticipantsEventArgs(participants, aems);
            OnLoadParticipants(e);
        }
        /// <summary>
        /// 描述: 设置联系人列表，必须先设置联系人，再设置aem集合
        /// 日期: 2007-09-21
        /// </summary>
        /// <param name="participants"></param>
        public void LoadParticipants(ParticipantCollection participants)
        {
            // With null AEMs, OnLoadParticipants sorts the caller's collection in place before
            // adding rows.
            LoadParticipantsEventArgs e = new LoadParticipantsEventArgs(participants, null);
            OnLoadParticipants(e);
            // A second sort runs over the grid rows with ParticipantAdvTreeGridComparer, so the
            // final order is the comparer's, not the collection's.
            sortParticipantNode(); // 排序
        }
        /// <summary>
        /// 描述: 设置联系人列表
        /// 日期: 2007-10-4
        /// </summary>
        public void LoadParticipants()
        {
            // The choice depends on AemSynopsisVisible, so the same stored RealParticipants can be
            // shown with or without synopsis links.
            if (_aemSynopsisVisible)
            {
                LoadParticipants(this.RealParticipants, this.RealAems);
            }
            else
            {
                LoadParticipants(this.RealParticipants);
            }
        }


        /// <summary>
        /// 描述: 设置当前联系人节点,参与活动节点以粗体字显示，不活动的节点则显示正常字体
        /// 日期: 2007-09-21
        /// </summary>
        /// <param name="participants"></param>
        public void MarkActiveParticipants(ParticipantCollection participants)
        {
            //标记文字颜色
            markActiveSateParticipantNode(participants);
            //排序，有起作用
            sortParticipantNode();

            // The field is replaced only after marking, because markActiveSateParticipantNode
            // reads the old set from it to reset those rows first.
            this._activeParticipants = participants;
        }
        /// <summary>
        /// 描述: 按名称选择节点
        /// 日期: 2007-12-21
        /// </summary>
        /// <param name="node"></param>
        /// <param name="isChanged">是否激发单击与之相关的事件，当激活程序时，不用触发</param>
        public void SelectNode(Node node, bool isChanged)
        {
            if (node != null)
            {
                // Rows are named with the participant's ID string, so this finds the grid's own
                // row that matches the given node by ID even when the argument is a copy, such as
                // one from CurrentSelectParticipantNodes.
                Node selectNode = advTreeGridControl.FindNodeByName(node.Name);
                if (selectNode != null)
                {
                    // When no row has that name, nothing is selected and no event is raised.
                    advTreeGridControl.SelectedNode = selectNode;
                    // ParticipantClick is raised only when isChanged is true and someone
                    // subscribed; false selects the row without notifying anyone.
                    if (isChanged && ParticipantClick != null)
                    {
                        // The event data comes from _currentSelectParticipantNode, the node last
                        // stored by AfterNodeSelect or by CurrentSelectParticipantNode, not from
                        // selectNode directly.
                        if (_currentSelectParticipantNode != null && _currentSelectParticipantNode.Tag != null)
                        {
                            Participant participant = (Participant)_currentSelectParticipantNode.Tag;

                            ClickParticipantEventArgs myEventArgs = new ClickParticipantEventArgs(participant);
                            myEventArgs.CurrentNode = this._currentSelectParticipantNode;
                            myEventArgs.RowIndex = this._currentSelectParticipantNode.Index;
                            ParticipantClick(this, myEventArgs);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 描述: 
        ///  1:按(文本框)输入的文字进行查询；
        ///  2:查询条件清空;
        ///  但不显示结果。
        /// 日期: 2007-12-21
        /// </summary>
        public void RestFilterConditions()
        {

            // The flag makes TextChanged update the buttons and then return early, so clearing the
            // text here neither reloads nor filters the grid and AfterSearch is not raised.
            this._isRestConditions = true;
            this.txtParticipantSearchKeyword.TextBox.Text = string.Empty;
            // The flag is reset right after the assignment; TextChanged runs synchronously during
            // it, so later edits behave normally.
            this._isRestConditions = false;
        }
        #endregion

        #region 事件处理函数
        /// <summary>
        /// 描述: 联系人事件
        /// 日期: 2007-09-21
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnLoadParticipants(LoadParticipantsEventArgs e)
        {
            // The grid is cleared before validation, so an empty participant list leaves an empty
            // grid.
            this.advTreeGridControl.Nodes.Clear();
            if (this.advTreeGridControl.SelectedNodes != null)
            {
                this.advTreeGridControl.SelectedNodes.Clear();
            }
            // A null or empty list returns before BeginUpdate, so the catch block's EndUpdate is
            // never needed here.
            if (e.Participants == null || e.Participants.Count == 0)
            {
                return;
            }
            try
            {
                // The path depends on whether the event carries AEMs, not on AemSynopsisVisible.
                if (e.AllAems != null)
                {
                    // Removals below apply to the collection returned by Clone, so e.Participants
                    // keeps its members.
                    ParticipantCollection participants = (ParticipantCollection)e.Participants.Clone();
                    this.advTreeGridControl.BeginUpdate();

                    // This records who got a synopsis row, so those participants are not listed a
                    // second time as plain rows.
                    ParticipantCollection participantsWithSynopsis = new ParticipantCollection();

                    //先列出有AEM简介的联系人
                    foreach (Participant participant in participants)
                    {
                        // Nameless participants with no email get no synopsis here, but unlike in
                        // LoadAemParticipantNode they stay in participants and still get a plain
                        // row later.
                        if (string.IsNullOrEmpty(participant.Name) == true && (participant.Emails == null || participant.Emails.Count == 0))
                        {
                            continue;
                        }
                        // A negative index means no AEM matches this participant's name and
                        // emails; the participant then stays for the later passes.
                        int index = e.AllAems.FindAemWithEmailAddressAndSendName(participant.Name, participant.Emails);
                        if (index >= 0)
                        {
                            // All matching AEMs are passed for the tooltip list, while the AEM at
                            // index becomes the visible link.
                            AEMCollection aems = e.AllAems.FindAemsWithEmailAddressAndSendName(participant.Name, participant.Emails);
                            AEM aem = e.AllAems[index];

                            //设置联系人的简明的名称
                            //设置联系人的相关Email地址
                            Node participantNode = createParticipantNode(participant, aem, aems);
                            if (participantNode != null)
                            {
                                LoadingParticipantEventArgs args = new LoadingParticipantEventArgs(participant);

                                //添加到列表节点，添加到联系人表格
                                args.HasSynopsis = true;
                                args.Aem = aem;
                                OnLoadingParticipants(args);
                                // A cancelled synopsis row is not recorded in
                                // participantsWithSynopsis. The same participant is therefore
                                // offered again below as a plain row with HasSynopsis false.
                                if (args.Cancel == true)
                                {
                                    continue;
                                }
                                // Synopsis rows go in the clone's original order; no sort is
                                // applied to this first group.
                                this.advTreeGridControl.Nodes.Add(participantNode);
                                // The Contains guard stops a participant listed twice in the input
                                // from being recorded twice.
                                if (!participantsWithSynopsis.Contains(participant))
                                {
                                    participantsWithSynopsis.Add(participant);
                                }
                            }
                        }
                    }
                    //跳过已经加载了简明信息的联系人
                    foreach (Participant participant in participantsWithSynopsis)
                    {
                        // Removing after the loop keeps the foreach above from changing the
                        // collection it enumerates.
                        participants.Remove(participant);
                    }
                    //先列出活动的联系人
                    if (this._activeParticipants != null)
                    {
                        // Active participants are taken out of the remaining list so they are not
                        // added again in the final pass.
                        foreach (Participant participant in this._activeParticipants)
                        {
                            participants.Remove(participant);
                        }

                        // This sorts the shared _activeParticipants collection in place, so the
                        // ActiveParticipants property sees the new order too.
                        this._activeParticipants.Sort();
                        foreach (Participant participant in this._activeParticipants)
                        {
                            // Rows here come from _activeParticipants itself, so every active
                            // participant without a synopsis row gets a row, whether or not it was
                            // in e.Participants.
                            if (!participantsWithSynopsis.Contains(participant))
                            {
                                //添加到列表节点，添加到联系人表格
                                Node participantNode = createParticipantNode(participant);
                                if (participantNode != null)
                                {
                                    LoadingParticipantEventArgs args = new LoadingParticipantEventArgs(participant);
                                    args.HasSynopsis = false;
                                    args.Aem = null;
                                    OnLoadingParticipants(args);

                                    if (args.Cancel == true)
                                    {
                                        continue;
                                    }

                                    // Active rows follow the synopsis rows and come before all
                                    // inactive rows.
                                    this.advTreeGridControl.Nodes.Add(participantNode);
                                }
                            }
                        }
                    }

                    // Only the inactive remainder is sorted here; the two earlier groups keep
                    // their own order.
                    participants.Sort();
                    //再列出不活动的联系人
                    foreach (Participant participant in participants)
                    {
                        //添加到列表节点，添加到联系人表格
                        Node participantNode = createParticipantNode(participant);
                        if (participantNode != null)
                        {
                            LoadingParticipantEventArgs args = new LoadingParticipantEventArgs(participant);
                            args.HasSynopsis = false;
                            args.Aem = null;
                            OnLoadingParticipants(args);
                            if (args.Cancel == true)
                            {
                                continue;
                            }
                            this.advTreeGridControl.Nodes.Add(participantNode);
                        }
                    }
                    // EndUpdate is inside try on this path; the catch below calls it when an
                    // exception skips this line.
                    this.advTreeGridControl.EndUpdate();
                }
                else
                {
                    // Without AEMs every row is plain, so a single sorted pass is enough.
                    this.advTreeGridControl.BeginUpdate();
                    // This sorts the caller's collection in place, which changes the order
                    // RealParticipants shows when it was passed in.
                    e.Participants.Sort();
                    foreach (Participant participant in e.Participants)
                    {
                        //添加到列表节点，添加到联系人表格
                        Node participantNode = createParticipantNode(participant);
                        if (participantNode != null)
                        {
                            LoadingParticipantEventArgs args = new LoadingParticipantEventArgs(participant);

                            args.HasSynopsis = false;
                            args.Aem = null;
                            OnLoadingParticipants(args);
                            if (args.Cancel == true)
                            {
                                continue;
                            }
                            this.advTreeGridControl.Nodes.Add(participantNode);
                        }
                    }
                    // Ends the update batch started at the top of this branch.
                    this.advTreeGridControl.EndUpdate();
                }
            }
            catch (Exception ex)
            {
                // Drawing is resumed before the error is shown, so the grid displays whatever rows
                // were added before the failure.
                this.advTreeGridControl.EndUpdate();
                Errors.Show(ex);
            }
        }
        /// <summary>
        /// 描述: 正在加载时
        /// 日期: 2007-09-21
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnLoadingParticipants(LoadingParticipantEventArgs e)
        {
            // Handlers can set Cancel to keep a participant out of the grid. HasSynopsis and Aem tell
            // them whether the row carries a synopsis.
            if (ParticipantLoading != null)
            {
                // The handler runs once per row, before the row is added, so it can inspect or
                // cancel each one.
                ParticipantLoading(this, e);
            }
        }
        /// <summary>
        ///  描述: 当查询按钮点击后，或按Enter，且查询结束后，触发该事件
        /// 日期: 2008-06-04
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnAfterSearch(EventArgs e)
        {
            // This is raised after every TextChanged that reloads or filters, and after a
            // search-button filter, but not for an empty-box click or a RestFilterConditions
            // reset.
            if (AfterSearch != null)
            {
                AfterSearch(this, e);
            }
        }
        #endregion

        #region 重写函数
        /// <summary>
        /// 描述: 设置列表头所有的列实际的宽度
        /// 日期: 2007-09-21
        /// </summary>
        public override void SetAdvTreeColumnSize()
        {
            try
            {
                #region 计算列宽

                // Auto-size is turned off on both columns before absolute widths are set; the null
                // checks let this run even when a column is missing.
                if (advTreeColumnRpcSayText != null)
                {
                    advTreeColumnRpcSayText.Width.AutoSize = false;
                }
                if (advTreeColumnRpcName != null)
                {
                    advTreeColumnRpcName.Width.AutoSize = false;
                }

                // The split follows AemSynopsisVisible at the time of the call; changing the flag
                // later does not resize until this runs again.
                if (_aemSynopsisVisible)
                {
                    if (advTreeColumnRpcSayText != null)
                    {
                        advTreeColumnRpcSayText.Visible = true;
                        // With the designer width of 446, this is (446 - 37) * 0.7 = 286.3,
                        // rounded to 286.
                        advTreeColumnRpcSayText.Width.Absolute = getColumnWidth(70.00 / 100);
                    }

                    if (advTreeColumnRpcName != null)
                    {
                        // Same base width: 409 * 0.3 = 122.7, rounded to 123, so the two columns
                        // together fill the 409 pixels.
                        advTreeColumnRpcName.Width.Absolute = getColumnWidth(30.00 / 100);
                    }
                }
                else
                {
                    if (advTreeColumnRpcSayText != null)
                    {
                        // The synopsis column is hidden and given zero width, so the hosted link
                        // labels take no room.
                        advTreeColumnRpcSayText.Visible = false;
                        advTreeColumnRpcSayText.Width.Absolute = 0;
                    }

                    if (advTreeColumnRpcName != null)
                    {
                        advTreeColumnRpcName.Width.AutoSize = false;
                        // The name column gets 90 percent when alone, for example 409 * 0.9 =
                        // 368.1, rounded to 368.
                        advTreeColumnRpcName.Width.Absolute = getColumnWidth(90.00 / 100);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }
        /// <summary>
        /// 描述: 从资源中加载列表头显示的文字
        /// 日期: 2007-09-21
        /// </summary>
        public override void InitAdvTreeColumnText()
        {
            // The base class sets its own texts first; the two assignments below then take the
            // Name and Synopsis headers from resources.
            base.InitAdvTreeColumnText();

            try
            {
                // Index 0 is the Name column and 1 the Synopsis column, following the order the
                // designer code adds them.
                advTreeGridControl.Columns[0].Text
                    = ResourceUtils.GetMessage("ParticipantColumnName");
                advTreeGridControl.Columns[1].Text
                    = ResourceUtils.GetMessage("ParticipantColumnSynopsis");
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(ex.Message);
            }
        }
        #endregion

        #region 内部方法

        /// <summary>
        /// 描述: 获取列宽度
        /// 日期: 2007-09-21
        /// </summary>
        /// <param name="scaleWidth"></param>
        /// <returns></returns>
        private int getColumnWidth(double scaleWidth)
        {
            // 37 pixels are set aside from the grid width before scaling, and Convert.ToInt32
            // rounds the double to the nearest integer with halves going to even.
            int width = Convert.ToInt32((this.advTreeGridControl.Width - 37) * scaleWidth);
            // A negative width happens when the grid is narrower than 37 pixels; a fixed 50 is
            // used then. A grid exactly 37 wide gives 0, which is kept.
            if (width < 0)
            {
                width = 50;
            }
            return width;
        }
        /// <summary>
        /// 描述: 创建 节点右键弹出提示文本信息
        /// 日期:2007-08-24
        /// </summary>
        /// <param name="participantSample"></param>
        /// <param name="telNumber"></param>
        /// <returns></returns>
        private string createParticipantTelNumberToolsTipText(Participant participantSample, out string telNumber)
        {
            // This builder collects every active number, one per line, for the telNumber output
            // that the hidden child cell stores and the copy-phone menu puts on the clipboard.
            System.Text.StringBuilder tipTelNumberSb = new StringBuilder();

            // The counter goes up for every telephone, active or not, so the 20-item limit counts
            // inactive entries too.
            int n = 0;
            string tempToolsTipText = string.Empty;
            System.Text.StringBuilder businessTelToolsTipText = new System.Text.StringBuilder();
            System.Text.StringBuilder faxTelToolsTipText = new System.Text.StringBuilder();
            System.Text.StringBuilder homeTelToolsTipText = new System.Text.StringBuilder();
            System.Text.StringBuilder mobileTelToolsTipText = new System.Text.StringBuilder();
            System.Text.StringBuilder otherTelToolsTipText = new System.Text.StringBuilder();

            // With no telephones both outputs are empty strings.
            if (participantSample.Telephones != null
                && participantSample.Telephones.Count > 0)
            {
                // Set once the limit is reached; from then on no more numbers go into the tooltip
                // groups, though the clipboard list still grows.
                bool flagTimeoutTelToolTip = false;
                foreach (ParticipantTel participantTel in participantSample.Telephones)
                {
                    //改善性能，防止大量占用内存
                    if (n >= 20)
                    {
                        // At this point the group text is still empty (it is only joined after the
                        // loop), so the closing "..." is in practice added by the n > 20 check
                        // below.
                        if (flagTimeoutTelToolTip == false)
                        {
                            if (tempToolsTipText != string.Empty)
                            {
                                tempToolsTipText
                                    += "...";
                            }
                            flagTimeoutTelToolTip = true;
                        }
                    }
                    else
                    {
                        // Telephones 0 to 19 are sorted into their class groups; only active ones
                        // are shown.
                        if (flagTimeoutTelToolTip == false)
                        {
                            //分类
                            if (participantTel.TelStatus == ParticipantTel.ParticipantStatus.Active)
                            {
                                // Each group gets its own builder, so the tooltip shows all
                                // business numbers together, then fax, home, mobile and other,
                                // whatever the input order. A class not listed here adds no
                                // tooltip line.
                                switch (participantTel.TelClass)
                                {
                                    case ParticipantTel.ParticipantTelClass.Business:

                                        // The first number in a group is prefixed with the group's
                                        // label; later numbers are indented instead, so the label
                                        // appears once per group.
                                        if (businessTelToolsTipText.Length > 0)
                                        {
                                            // PadLeft on a single space gives a run of spaces as
                                            // wide as the ProjectUtils length value (one space if
                                            // that value is 1 or less), followed by one more space
                                            // before the number.
                                            businessTelToolsTipText.Append(
                                                " ".PadLeft(ProjectUtils.BussinessTelLength, ' '));
                                            businessTelToolsTipText.Append(" ");
                                            businessTelToolsTipText.AppendLine(participantTel.TelNumber);
                                        }
                                        else
                                        {
                                            // The first business number starts the group with its
                                            // label, one space and the number.
                                            businessTelToolsTipText.Append(ProjectUtils.BussinessTelName);
                                            businessTelToolsTipText.Append(" ");
                                            businessTelToolsTipText.AppendLine(participantTel.TelNumber);
                                        }
                                        break;
                                    case ParticipantTel.ParticipantTelClass.Fax:

                                        if (faxTelToolsTipText.Length > 0)
                                        {
                                            faxTelToolsTipText.Append(
                                                " ".PadLeft(ProjectUtils.FaxTelLength, ' '));
                                            faxTelToolsTipText.Append(" ");
                                            faxTelToolsTipText.AppendLine(participantTel.TelNumber);
                                        }
                                        else
                                        {
                                            faxTelToolsTipText.Append(ProjectUtils.FaxTelName);
                                            faxTelToolsTipText.Append(" ");
                                            faxTelToolsTipText.AppendLine(participantTel.TelNumber);
                                        }
                                        break;
                                    case ParticipantTel.ParticipantTelClass.Home:

                                        if (homeTelToolsTipText.Length > 0)
                                        {
                                            homeTelToolsTipText.Append(
                                                " ".PadLeft(ProjectUtils.HomeTelLength, ' '));
                                            homeTelToolsTipText.Append(" ");
                                            homeTelToolsTipText.AppendLine(participantTel.TelNumber);
                                        }
                                        else
                                        {
                                            homeTelToolsTipText.Append(ProjectUtils.HomeTelName);
                                            homeTelToolsTipText.Append(" ");
                                            homeTelToolsTipText.AppendLine(participantTel.TelNumber);
                                        }
                                        break;
                                    case ParticipantTel.ParticipantTelClass.Mobile:

                                        if (mobileTelToolsTipText.Length > 0)
                                        {
                                            mobileTelToolsTipText.Append(
                                                " ".PadLeft(ProjectUtils.MobileTelLength, ' '));
                                            mobileTelToolsTipText.Append(" ");
                                            mobileTelToolsTipText.AppendLine(participantTel.TelNumber);
                                        }
                                        else
                                        {
                                            mobileTelToolsTipText.Append(ProjectUtils.MobileTelName);
                                            mobileTelToolsTipText.Append(" ");
                                            mobileTelToolsTipText.AppendLine(participantTel.TelNumber);
                                        }
                                        break;
                                    case ParticipantTel.ParticipantTelClass.Other:
                                        if (otherTelToolsTipText.Length > 0)
                                        {
                                            otherTelToolsTipText.Append(
                                                " ".PadLeft(ProjectUtils.OtherTelLength, ' '));
                                            otherTelToolsTipText.Append(" ");
                                            otherTelToolsTipText.AppendLine(participantTel.TelNumber);
                                        }
                                        else
                                        {
                                            otherTelToolsTipText.Append(ProjectUtils.OtherTelName);
                                            otherTelToolsTipText.Append(" ");
                                            otherTelToolsTipText.AppendLine(participantTel.TelNumber);
                                        }
                                        break;
                                }
                            }
                        }
                    }

                    //复制所有的电话号码到剪贴板
                    if (participantTel.TelStatus == ParticipantTel.ParticipantStatus.Active)
                    {
                        // Active numbers are collected here for the clipboard regardless of the
                        // 20-item tooltip limit.
                        tipTelNumberSb.AppendLine(participantTel.TelNumber);
                    }
                    // The count includes inactive telephones, so the "..." check below can be
                    // triggered by them too.
                    n++;
                }
            }

            // Each active number ends with a newline, so appending these strings for several rows
            // keeps one number per line.
            telNumber = tipTelNumberSb.ToString();

            // Groups are joined in a fixed order: business, fax, home, mobile, other.
            if (businessTelToolsTipText.Length > 0)
            {
                tempToolsTipText += businessTelToolsTipText.ToString();
            }
            if (faxTelToolsTipText.Length > 0)
            {
                tempToolsTipText += faxTelToolsTipText.ToString();
            }
            if (homeTelToolsTipText.Length > 0)
            {
                tempToolsTipText += homeTelToolsTipText.ToString();
            }
            if (mobileTelToolsTipText.Length > 0)
            {
                tempToolsTipText += mobileTelToolsTipText.ToString();
            }
            if (otherTelToolsTipText.Length > 0)
            {
                tempToolsTipText += otherTelToolsTipText.ToString();
            }

            // Only more than 20 telephones get the ellipsis; exactly 20 are all considered and
            // none is added. With 25 telephones, the first 20 are grouped and "..." is appended
            // once.
            if (n > 20)
            {
                tempToolsTipText
                    += "...";
            }
            return tempToolsTipText.ToString();
        }
        /// <summary>
        /// 描述: 创建Email提示文本
        /// 日期: 2007-08-24
        /// </summary>
        /// <param name="participantSample"></param>
        /// <param name="emails"></param>
        /// <returns></returns>
        private string createParticipantEmailsToolsTipText(
            Participant participantSample, out string emails)
        {
            // Every address that passes the filters below goes in here, one per line, with no
            // limit; it becomes the emails output stored in the hidden child cell.
            System.Text.StringBuilder tipsbEmails = new System.Text.StringBuilder();
            System.Text.StringBuilder tipsbEmailsToolTipText
                = new System.Text.StringBuilder();

            // A participant with no emails yields two empty strings, so the tooltip shows no email
            // section.
            if (participantSample.Emails != null
                && participantSample.Emails.Count > 0)
            {
                // Counts only addresses that survive the filters, so skipped SMTP addresses do not
                // use up the 20-line tooltip limit.
                int numberEmail = 0;
                bool flagTimeout = false;
                foreach (ParticipantEmailAddress email in participantSample.Emails)
                {
                    // Empty addresses are ignored completely: not shown, not copied and not
                    // counted.
                    if (string.IsNullOrEmpty(email.Address) == false)
                    {
                        // For unknown persons and groups, SMTP addresses are skipped from both the
                        // tooltip and the clipboard list; other address types are still kept.
                        if ((participantSample.ParticipantType ==
                                Participant.ParticipantTypes.UnknownGroup
                            ||
                            participantSample.ParticipantType ==
                                Participant.ParticipantTypes.UnknownPerson)
                            &&
                            email.AddressType
                                == ParticipantEmailAddress.ParticipantEmailAddressTypes.SMTP)
                        {
                            continue;
                        }

                        //改善性能，防止大量占用内存
                        if (numberEmail >= 20)
                        {
                            // Only the first address past the limit adds the "..." line; later
                            // ones add nothing to the tooltip.
                            if (flagTimeout == false)
                            {
                                // AppendLine after "...\r" gives an extra carriage return before
                                // the newline.
                                tipsbEmailsToolTipText.AppendLine("...\r");
                                flagTimeout = true;
                            }
                        }
                        else
                        {
                            if (flagTimeout == false)
                            {
                                // Addresses are trimmed, so leading or trailing spaces do not show
                                // in the tooltip.
                                tipsbEmailsToolTipText.AppendLine(email.Address.Trim());
                            }
                        }
                        //复制所有的Email地址到剪贴板
                        tipsbEmails.AppendLine(email.Address.Trim());
                        // The counter rises for every address kept, so the 21st such address is
                        // the first to add "..." instead of itself.
                        numberEmail++;
                    }
                }
            }
            // Each address ends with a newline, so the copy-email menu can join rows without
            // adding separators.
            emails = tipsbEmails.ToString();
            return tipsbEmailsToolTipText.ToString();
        }
        /// <summary>
        /// 描述: 导入提示文本
        /// 日期: 2007-08-24
        /// </summary>
        /// <param name="phoneNumberToolTip"></param>
        /// <param name="toolTip"></param>
        private void importTooltip(System.Text.StringBuilder phoneNumberToolTip,
            System.Text.StringBuilder toolTip)
        {
            // Newlines are removed first, so each "\r\n" pair turns into a single "\r" that the
            // split below treats as one break.
            string newTipText = toolTip.ToString().Replace("\n", "");
            // Splitting on carriage return gives one line per piece. For "a\r\nb\r\n" the pieces
            // are "a", "b" and an empty one, so three lines are appended with the last one blank.
            foreach (string line in newTipText.Split('\r'))
            {
                phoneNumberToolTip.AppendLine(line);
            }
        }

        /// <summary>
        /// AEM简介
        /// </summary>
        /// <param name="contentSynopsis"></param>
        /// <returns></returns>
        private LinkLabel createContentSynopsis(string contentSynopsis,
            string linkData)
        {
            // A newline becomes one space and a carriage return two, so "\r\n" turns into three
            // spaces and the synopsis stays on one line.
            contentSynopsis = contentSynopsis.Replace("\n", " ");
            contentSynopsis = contentSynopsis.Replace("\r", "  ");
            contentSynopsis = contentSynopsis.Replace("\t", " ");

            // The click handler reads the link data set below and raises GotoAEMClick with it as
            // an AEM index.
            LinkLabel linkLabel = new LinkLabel();
            linkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkLastEmail_LinkClicked);
            linkLabel.AutoSize = false;

            // The fixed height of 17 and the smaller 8-point font keep the label inside a single
            // grid row.
            linkLabel.Height = 17;
            linkLabel.Font = new Font(this.advTreeGridControl.Font.FontFamily, 8f);
            linkLabel.BackColor = Color.Transparent;
            linkLabel.AutoEllipsis = true;
            // Index 2 of imageList1 is the image keyed "laseEmail.png" by the designer code; the
            // 18-pixel left padding below leaves room for it.
            linkLabel.ImageList = imageList1;

            linkLabel.ImageIndex = 2;
            linkLabel.ImageAlign = ContentAlignment.TopLeft;
            // A synopsis that is blank after trimming shows "..." so the link still has clickable
            // text.
            if (string.IsNullOrEmpty(contentSynopsis.Trim()))
            {
                linkLabel.Text = "...";
            }
            else
            {
                linkLabel.Text = contentSynopsis.Trim();
            }
            linkLabel.TextAlign = ContentAlignment.TopLeft;

            linkLabel.LinkBehavior = LinkBehavior.HoverUnderline;
            // The left padding of 18 keeps the text clear of the image drawn at the top left.
            linkLabel.Padding = new Padding(18, 0, 3, 3);
            // The whole text is one link, and its data is the AEM index passed in as a string,
            // which lnkLastEmail_LinkClicked parses back to an int.
            linkLabel.Links.Add(0, linkLabel.Text.Length, linkData);

            return linkLabel;
        }

        /// <summary>
        /// 描述: 单击AEM简介时请求定位该AEM
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lnkLastEmail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Link data is always a string here, because createContentSynopsis stores
            // AemIndex.ToString().
            string linkData = (string)e.Link.LinkData;
            if (string.IsNullOrEmpty(linkData))
            {
                return;
            }
            // Convert.ToInt32 throws on text that is not a number; the data comes from
            // AemIndex.ToString(), so it is always numeric here.
            int aemIndex = Convert.ToInt32(linkData);
            ClickGotoAemEventArgs eventArgs = new ClickGotoAemEventArgs(aemIndex);
            // The index is wrapped in ClickGotoAemEventArgs; if nobody listens the click does
            // nothing.
            if (this.GotoAEMClick != null)
            {
                GotoAEMClick(this, eventArgs);
            }
        }

        /// <summary>
        /// 描述: 创建节点
        /// 日期: 2007-10-31
        /// </summary>
        /// <param name="participant">联系人对象</param>
        /// <param name="lastAem">联系人在某个会话中回复的邮件的AEM对象</param>
        /// <param name="aems">联系人从最关的会话中回复的AEM集合</param>
        /// <returns>节点对象</returns>
        private Node createParticipantNode(Participant participant, AEM lastAem, AEMCollection aems)
        {
            // This overload builds rows that have a synopsis; the one-argument overload below
            // builds plain rows.
            Node participantNode = new Node();
            // The ID string is the row's name, which SelectNode and markActiveSateParticipantNode
            // use with FindNodeByName to find a participant's row again.
            participantNode.Name = participant.ID.ToString();
            participantNode.ExpandVisibility = eNodeExpandVisibility.Visible;
            // The Participant in Tag is what every menu and click handler casts back, so rows must
            // keep a Participant here.
            participantNode.Tag = participant;

            participantNode.Text = participant.DisplayName;

            #region 节点第一列

            // 联系人图标
            if (_activeParticipants != null)
            {
                // Active participants get image 1 (keyed "userError.png") and others image 0
                // (keyed "user.png"); when no active set is stored, every row gets image 0.
                if (_activeParticipants.Contains(participant))
                {
                    participantNode.ImageIndex = 1;
                }
                else
                {
                    participantNode.ImageIndex = 0;
                }
            }
            else
            {
                participantNode.ImageIndex = 0;
            }

            #endregion

            //文本提示信息初始化
            string textTooltip = string.Empty;

            #region 节点第二列

            //最后一个AEM简介信息
            participantNode.Cells.Add(new Cell());
            // A non-negative AemIndex gets a hosted link label; otherwise the second cell is left
            // empty with -1 in its Tag.
            if (lastAem.AemIndex >= 0)
            {
                LinkLabel aemSynopsisLinkLabel = createContentSynopsis(
                    lastAem.ContentSynopsis, lastAem.AemIndex.ToString());
                // The link label is hosted inside the cell, so its click raises GotoAEMClick
                // without going through the grid's NodeClick.
                participantNode.Cells[1].HostedControl = aemSynopsisLinkLabel;
                // menuItemLatesEmailInConversation_Click reads this Tag back and uses its
                // RelatedEmailEntryID.
                participantNode.Cells[1].Tag = lastAem;

                // With a null list the row still gets its link, but the tooltip has no AEM
                // history.
                if (aems != null)
                {
                    //以提示方式列出与该人相关的信息
                    int j = 0;
                    // Each AEM adds a date line and a synopsis line to an HTML-like tooltip body.
                    foreach (AEM aem in aems)
                    {
                        // A failing entry, such as one with a null synopsis, is skipped silently
                        // and does not advance the counter j.
                        try
                        {
                            // Carriage returns become two spaces while newlines and tabs are
                            // removed, so the history line stays on one line.
                            string lastContentSynopsis
                                = aem.ContentSynopsis.Trim().Replace("\r", "  ").
                                    Replace("\n", "").
                                    Replace("\t", "");
                            // Text longer than 40 characters is cut to its first 39 plus "...", so
                            // a 50-character synopsis becomes 42 characters.
                            if (lastContentSynopsis.Length > 40)
                            {
                                lastContentSynopsis
                                    = lastContentSynopsis.Substring(0, 39) + "..."; ;
                            }
                            // StripText runs after the cut, so the shown length can differ from
                            // 42.
                            lastContentSynopsis = ProjectUtils.StripText(lastContentSynopsis);

                            // Each entry starts with the send date in grey, followed by a line
                            // break.
                            textTooltip += "<font size='8' color= '#505050'>" + aem.sendEmailDate + "" +
                                "</font>&nbsp;&nbsp;<br></br>";

                            if (string.IsNullOrEmpty(lastContentSynopsis))
                            {
                                textTooltip += "<font size='8' color = '#08088A'>&nbsp;&nbsp;..."
                                           + "</font> <br></br>";
                            }
                            else
                            {
                                textTooltip += "<font size='8' color = '#08088A'>&nbsp;&nbsp;" + lastContentSynopsis + "" +
                               "</font> <br></br>";
                            }



                            // The check comes after the entry is added, so entries with j from 0
                            // to 10, eleven in all, are listed before "..." ends the list. With
                            // exactly eleven AEMs the "..." is still added.
                            if (j == 10)
                            {
                                textTooltip += "<font size='8' color = '#08088A'>&nbsp;&nbsp;..."
                                           + "</font> <br></br>";
                                break;
                            }
                            // Only successful entries reach this increment.
                            j++;
                        }
                        catch
                        {

                        }
                    }
                }
            }
            else
            {
                // The -1 is a boxed int, so the "is AEM" test in
                // menuItemLatesEmailInConversation_Click fails and that menu item does nothing for
                // this row.
                participantNode.Cells[1].Tag = -1;
            }


            #endregion

            #region 节点第四列

            // The email and phone helpers return tooltip text and also fill the strings that go
            // into the hidden child cells.
            string emails = string.Empty;
            string textEmailTooltip = createParticipantEmailsToolsTipText(participant, out emails);

            #endregion

            #region 节点第五列

            string telNumber = string.Empty;
            // telNumber collects every active number, without the 20-item tooltip limit.
            string textTelTooltip = createParticipantTelNumberToolsTipText(participant, out telNumber);

            #endregion

            #region 节点子级

            {
                // The hidden child node is the row's data store: its cells 1 to 5 hold ID, name,
                // emails, phones and type, after the node's own first cell. The menu handlers read
                // cells 3, 4 and 5 by index, so the add order must not change.
                participantNode.Nodes.Add(new Node());
                // The child is hidden, so it never shows as a visible row under the participant.
                participantNode.Nodes[0].Visible = false;
                // Cell 1 holds the ID; the cells after it follow in the fixed order the menu code
                // depends on.
                participantNode.Nodes[0].Cells.Add(new Cell(participant.ID));
                participantNode.Nodes[0].Cells.Add(new Cell(participant.Name));
                participantNode.Nodes[0].Cells.Add(new Cell(emails.ToString()));
                participantNode.Nodes[0].Cells.Add(new Cell(telNumber.ToString()));
                participantNode.Nodes[0].Cells.Add(new Cell(participant.ParticipantType.ToString()));
                Image img = GarneVo.ControlsLib.Properties.Resources.no_contact_pic2;
                // The tooltip has the display name as its header, the AEM history, and the email
                // list, with the phone list after a line break when there are phones.
                SuperTooltipInfo superTooltipInfo = new SuperTooltipInfo(participant.DisplayName, textTooltip, (textEmailTooltip.ToString() == "" ? "" : textEmailTooltip.ToString()) + (textTelTooltip.ToString() != "" ? "\r\n" + textTelTooltip.ToString() : "")
        , null, null,
                    eTooltipColor.Office2003, true, true, new System.Drawing.Size(285, 0));

                // The tooltip is attached to the node through the shared SuperTooltip component,
                // so hovering a row shows it.
                superTooltipParticipantsWithLink.SetSuperTooltip(participantNode, superTooltipInfo);

                #endregion

                return participantNode;
            }
        }


        /// <summary>
        /// 描述: 创建联系人列表节点
        /// 日期: 2007-10-31
        /// </summary>
        /// <param name="participant">联系人对象</param>
        /// <returns>节点对象</returns>
        private Node createParticipantNode(Participant participant)
        {
            // Plain rows have no hosted control and no AEM history in their tooltip.
            Node participantNode = new Node();
            // A null ID leaves the row unnamed, so FindNodeByName cannot find it by ID;
            // ParticipantType.ToString() below still runs.
            if (participant.ID != null)
            {
                participantNode.Name = participant.ID.ToString();
            }
            participantNode.Tag = participant;
            participantNode.ExpandVisibility = eNodeExpandVisibility.Visible;

            participantNode.Text = participant.DisplayName;
            #region 节点第一列

            // 联系人图标
            if (_activeParticipants != null)
            {
                if (_activeParticipants.Contains(participant))
                {
                    participantNode.ImageIndex = 1;
                }
                else
                {
                    participantNode.ImageIndex = 0;
                }
            }
            else
            {
                participantNode.ImageIndex = 0;
            }

            #endregion

            #region 节点第二列

            participantNode.Cells.Add(new Cell());
            // A null Tag fails the AEM test, so Latest Email in Conversation does nothing for
            // plain rows.
            participantNode.Cells[1].Tag = null;

            #endregion

            #region 节点第四列

            string emails = string.Empty;
            string textEmailTooltip = createParticipantEmailsToolsTipText(participant, out emails);
            #endregion

            #region 节点第五列

            string telNumber = string.Empty;
            string textTelTooltip = createParticipantTelNumberToolsTipText(participant, out telNumber);
            #endregion

            #region 节点子级

            {
                // The same five hidden cells are written here as in the synopsis overload, so the
                // menu code can read any row the same way.
                participantNode.Nodes.Add(new Node());
                participantNode.Nodes[0].Visible = false;
                participantNode.Nodes[0].Cells.Add(new Cell(participant.ID));
                participantNode.Nodes[0].Cells.Add(new Cell(participant.Name));
                participantNode.Nodes[0].Cells.Add(new Cell(emails.ToString()));
                participantNode.Nodes[0].Cells.Add(new Cell(telNumber.ToString()));
                participantNode.Nodes[0].Cells.Add(new Cell(participant.ParticipantType.ToString()));

                // 创建超级提示信息
                SuperTooltipInfo superTooltipInfo = new SuperTooltipInfo(participant.DisplayName, null,
                    (textEmailTooltip.ToString() == "" ? "" : textEmailTooltip.ToString()) +
                    (textTelTooltip.ToString() != "" ? "\r\n" + textTelTooltip.ToString() : "")
                    , null, null,
                    eTooltipColor.Office2003, true, true, new System.Drawing.Size(285, 0));

                // The style is looked up by its name in the grid's Styles, where the designer code
                // added RowNormalStyle.
                participantNode.Style = this.advTreeGridControl.Styles["RowNormalStyle"];

                // The tooltip for a plain row carries only emails and phones, with no AEM history.
                superTooltipParticipantsWithLink.SetSuperTooltip(participantNode, superTooltipInfo);

                #endregion

                return participantNode;
            }
        }

        /// <summary>
        /// 描述: 标记活动的节点
        /// 日期: 2007-10-31
        /// </summary>
        /// <param name="participants"></param>
        private void markActiveSateParticipantNode(ParticipantCollection participants)
        {

            #region 加粗字体
            // Rows of the previously stored active set go back to the normal icon first, so a
            // participant that dropped out of the set loses its marker.
            if (this._activeParticipants != null)
            {
                // Participants with a null ID are skipped here, since their rows have no name to
                // find.
                foreach (Participant participant in this._activeParticipants)
                {
                    if (participant.ID != null)
                    {
                        // Rows are found by the ID string set as their Name when the row was
                        // created.
                        Node node = this.advTreeGridControl.FindNodeByName(participant.ID.ToString());
                        if (node != null)
                        {
                            updateChildNodeNotActiveFontStyle(node);
                        }
                    }
                }
            }
            // The new set is applied second, so a participant in both sets ends up with the active
            // icon.
            if (participants != null)
            {
                foreach (Participant participant in participants)
                {
                    if (participant.ID != null)
                    {
                        Node node = this.advTreeGridControl.FindNodeByName(participant.ID.ToString());
                        if (node != null)
                        {
                            updateChildNodeActiveFontStyle(node);
                        }
                    }
                }
            }

            #endregion
        }
        /// <summary>
        /// 描述: 排序节点
        /// 日期: 2007-10-31
        /// </summary>
        private void sortParticipantNode()
        {
            // Only the root rows are re-sorted; the order depends on
            // ParticipantAdvTreeGridComparer.
            ParticipantAdvTreeGridComparer aemAdvTreeComparer = new ParticipantAdvTreeGridComparer();
            this.advTreeGridControl.Nodes.Sort(aemAdvTreeComparer);
        }
        #region 创建节点


        /// <summary>
        /// 描述: 更新激活的状态(对则以加粗的方式显示)
        /// 日期: 2007-10-31
        /// </summary>
        /// <param name="childNode"></param>
        private void updateChildNodeActiveFontStyle(Node childNode)
        {
            // Only the icon changes: image 1 marks an active participant.
            childNode.ImageIndex = 1;
        }
        /// <summary>
        /// 描述: 更新激活的状态(则以正常的方式显示)
        /// 日期: 2007-10-31
        /// </summary>
        /// <param name="childNode"></param>
        private void updateChildNodeNotActiveFontStyle(Node childNode)
        {
            // Image 0 is the normal participant icon.
            childNode.ImageIndex = 0;
        }
        #endregion
        #endregion
        #region 菜单事件处理
        /// <summary>
        /// 描述: 菜单打开事件
        /// 日期: 2007-09-21
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuStripParticipant_Opening(object sender, CancelEventArgs e)
        {
            // With no selected row the menu is cancelled, so none of the click handlers below run
            // without a selection.
            if (this.advTreeGridControl.SelectedNode == null)
            {
                e.Cancel = true;
                return;
            }

            // Cell 5 of the hidden child holds the ParticipantType name written by
            // createParticipantNode.
            string participantKind = this.advTreeGridControl.SelectedNode.Nodes[0].Cells[5].Text;
            // Enum.Parse throws on text that is not an enum member name; the text always comes
            // from ParticipantType.ToString(), so it parses back.
            Participant.ParticipantTypes participantType = (Participant.ParticipantTypes)
                Enum.Parse(typeof(Participant.ParticipantTypes), participantKind);
            // Unknown persons and groups get the "ParticipantView" label from resources; all other
            // types get "ParticipantAdd".
            if (participantType == Participant.ParticipantTypes.UnknownPerson
                || participantType == Participant.ParticipantTypes.UnknownGroup)
            {
                this.menuItemViewProfile.Text = ResourceUtils.GetMessage("ParticipantView");
            }
            else
            {
                this.menuItemViewProfile.Text = ResourceUtils.GetMessage("ParticipantAdd");
            }

            // 显示菜单分隔符
            this.menuItemShowFrom.Visible = this._menuShowEmailsFromThisPersonVisible || this._menuShowEmailsFromThisOrganizationVisible;
            // A parent submenu is shown when at least one of its two children is enabled by its
            // flag.
            this.menuItemShowTo.Visible = this._menuShowEmailstothisPersonVisible || this._menuShowEmailstothisOrganizationVisible;
            this.menuItemDelFrom.Visible = this._menuDeleteAllEmailsFromThisPersonVisible || this._menuDeleteAllEmailsFromThisOrganizationVisible;
            // The separator before the delete submenu is shown or hidden with that submenu.
            this.menuItemSpate_02.Visible = this._menuDeleteAllEmailsFromThisPersonVisible || this._menuDeleteAllEmailsFromThisOrganizationVisible;


            // Enabling is recomputed on every opening because it depends on how many rows are
            // selected.
            SetMenuEnable();


        }

        private void SetMenuEnable()
        {
            // With no rows selected neither branch below runs and the items keep their previous
            // Enabled state; the Opening handler cancels that case anyway.
            NodeCollection selectedNodes = advTreeGridControl.SelectedNodes;

            // With more than one row, the actions that work on a single participant are disabled
            // and only Send Email and the two copy items can be used.
            if (selectedNodes != null && selectedNodes.Count > 1)
            {
                menuItemViewProfile.Enabled =
                    menuItemLatesEmailInConversation.Enabled =
                    menuItemShowFrom.Enabled =
                        menuItemShowTo.Enabled =
                            menuItemDelFrom.Enabled =
                                menuItemCopyFrom.Enabled =
                                    menuItemCopyTo.Enabled =
                                        menuItemMoveFrom.Enabled =
                                            menuItemMoveTo.Enabled = false;

                // Send Email accepts a collection, so it stays enabled for a multi-selection.
                menuItemSendEmail.Enabled = true;
                // Both copy items are enabled according to whether the participant on the grid's
                // SelectedNode has emails or telephones.
                menuItemCopyEmailAddress.Enabled = IsExistEmailnParticipant(selectedNodes[0]);
                menuItemCopyPhoneNumber.Enabled = IsExistTelephoneInParticipant(selectedNodes[0]);
            }
            else if (selectedNodes.Count == 1)
            {
                // With exactly one row selected every action is enabled, and the copy items again
                // depend on the participant's data.
                menuItemViewProfile.Enabled =
                    menuItemLatesEmailInConversation.Enabled =
                    menuItemSendEmail.Enabled =
                        menuItemShowFrom.Enabled =
                            menuItemShowTo.Enabled =
                                menuItemDelFrom.Enabled =
                                    menuItemCopyFrom.Enabled =
                                        menuItemCopyTo.Enabled =
                                            menuItemMoveFrom.Enabled =
                                                menuItemMoveTo.Enabled = true;

                menuItemCopyEmailAddress.Enabled = IsExistEmailnParticipant(selectedNodes[0]);
                menuItemCopyPhoneNumber.Enabled = IsExistTelephoneInParticipant(selectedNodes[0]);



            }

        }

        /// <summary>
        /// 判断选择节点中的联系人是否有Email信息
        /// </summary>
        /// <param name="selectedNode">节点</param>
        /// <returns></returns>
        private bool IsExistEmailnParticipant(Node selectedNode)
        {
            // Any exception, such as a Tag that is not a Participant, leaves the result false and
            // disables the copy item.
            bool result = false;
            try
            {
                // The participant is read from the grid's SelectedNode; true means it has at least
                // one email entry.
                Participant participant = (Participant)advTreeGridControl.SelectedNode.Tag;
                result = participant.Emails != null && participant.Emails.Count > 0 ? true : false;
            }
            catch
            {
            }

            return result;
        }
        /// <summary>
        /// 判断选择节点中的联系人是否有Phone信息
        /// </summary>
        /// <param name="selectedNode">节点</param>
        /// <returns></returns>
        private bool IsExistTelephoneInParticipant(Node selectedNode)
        {
            // Failures are swallowed and the result stays false.
            bool result = false;
            try
            {
                // The participant comes from the grid's SelectedNode; true means at least one
                // telephone entry, active or not.
                Participant participant = (Participant)advTreeGridControl.SelectedNode.Tag;
                result = participant.Telephones != null && participant.Telephones.Count > 0 ? true : false;
            }
            catch
            {
            }

            return result;
        }

            /// <summary>
            /// 联系人
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
        private void menuItemViewProfile_Click(object sender, EventArgs e)
        {
            // The same null guard appears in every single-participant menu handler below.
            if (this.advTreeGridControl.SelectedNode == null)
            {
                return;
            }
            Participant participant = (Participant)this.advTreeGridControl.SelectedNode.Tag;

            // The participant type is parsed from the hidden cell rather than from the Participant
            // object.
            string participantKind = this.advTreeGridControl.SelectedNode.Nodes[0].Cells[5].Text;
            Participant.ParticipantTypes participantType = (Participant.ParticipantTypes)
                Enum.Parse(typeof(Participant.ParticipantTypes), participantKind);
            RequestViewProfileEventArgs eventArgs = new RequestViewProfileEventArgs(participant);
            // Only UnknownPerson asks for View; every other type, UnknownGroup included, asks for
            // Add.
            if (participantType == Participant.ParticipantTypes.UnknownPerson)
            {
                eventArgs.ViewParticipantType = ViewProfileTypes.View;
            }
            else
            {
                eventArgs.ViewParticipantType = ViewProfileTypes.Add;
            }
            // Without a subscriber the click has no effect.
            if (this.RequestViewProfile != null)
            {
                RequestViewProfile(this, eventArgs);
            }
        }
        /// <summary>
        /// 描述: 联系人某次回复的AEM
        /// 日期: 2007-09-21
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemLatesEmailInConversation_Click(object sender, EventArgs e)
        {
            // Without a selected row there is nothing to open.
            if (this.advTreeGridControl.SelectedNode == null)
            {
                return;
            }
            string linkData = string.Empty;
            // Only synopsis rows store an AEM in this Tag; plain rows hold null and unmatched
            // synopsis rows hold -1.
            if (this.advTreeGridControl.SelectedNode.Cells[1].Tag is AEM)
            {
                // The event carries the AEM's RelatedEmailEntryID, not its AemIndex.
                linkData = ((AEM)this.advTreeGridControl.SelectedNode.Cells[1].Tag).RelatedEmailEntryID;
            }
            // An empty entry ID stops here, so no event is raised without an email to open.
            if (string.IsNullOrEmpty(linkData))
            {
                return;
            }

            RequestLatesEmailInConversationEventArgs eventArgs =
                new RequestLatesEmailInConversationEventArgs(linkData);
            if (this.RequestLatesEmailInConversation != null)
            {
                RequestLatesEmailInConversation(this, eventArgs);
            }
        }
        /// <summary>
        /// 描述: 向FROM发送邮件
        /// 日期: 2007-09-21
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemSendEmail_Click(object sender, EventArgs e)
        {
            // This handler works on all selected rows, unlike the single-row handlers.
            if (this.advTreeGridControl.SelectedNodes == null || this.advTreeGridControl.SelectedNodes.Count == 0)
            {
                return;
            }
            ParticipantCollection participants = new ParticipantCollection();
            foreach (Node selectedNode in this.advTreeGridControl.SelectedNodes)
            {
                // Rows whose Tag is not a Participant are skipped instead of being cast.
                if (selectedNode.Tag is Participant)
                {
                    Participant participant = (Participant)selectedNode.Tag;
                    participants.Add(participant);
                }
            }
            // The event is raised only when at least one participant was collected.
            if (participants.Count > 0)
            {
                RequestSendEmailEventArgs eventArgs = new RequestSendEmailEventArgs(participants);
                if (this.RequestSendEmai != null)
                {
                    RequestSendEmai(this, eventArgs);
                }
            }
        }

        /// <summary>
        /// 描述: 复制所有的Email地址到剪贴板
        /// 日期: 2007-09-21
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemCopyEmailAddress_Click(object sender, EventArgs e)
        {
            // Addresses from every selected row are joined, so a multi-selection copies all of
            // them at once.
            string emails = CollectEmailAddressInSelectedParticipant();

            // An empty string is still placed on the clipboard when no address was found.
            Clipboard.SetDataObject(emails);
        }
        /// <summary>
        /// 描述: 复制所有的电话号码到剪贴板
        /// 日期: 2007-09-21
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemCopyPhoneNumber_Click(object sender, EventArgs e)
        {
            // Numbers from every selected row are copied, one per line.
            string telNumber = CollectTelephoneInSelectedParticipant();

            Clipboard.SetDataObject(telNumber);
        }

        private string CollectEmailAddressInSelectedParticipant()
        {
            // The selection collection is enumerated directly, so the rows are read in selection
            // order.
            NodeCollection selectedNodes = advTreeGridControl.SelectedNodes;

            StringBuilder emails = new System.Text.StringBuilder();
            foreach (Node node in selectedNodes)
            {
                // Cell 3 of the hidden child holds the newline-terminated address list. Two rows
                // holding "a@x\r\n" and "b@y\r\n" give "a@x\r\nb@y\r\n".
                emails.Append(node.Nodes[0].Cells[3].Text);


            }
            return emails.ToString();
        }
        private string CollectTelephoneInSelectedParticipant()
        {
            
            NodeCollection selectedNodes = advTreeGridControl.SelectedNodes;

            StringBuilder telphone = new System.Text.StringBuilder();
            foreach (Node node in selectedNodes)
            {
                // Cell 4 holds the active numbers, each ending with a newline, so joining them
                // keeps one number per line.
                telphone.Append(node.Nodes[0].Cells[4].Text);


            }
            return telphone.ToString();
        }
        /// <summary>
        /// 描述: 添加到黑名单
        /// 日期: 2007-10-24
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemAddBlacklist_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// 描述: 从黑名单中删除
        /// 日期: 2007-10-24
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemRemoveBlacklist_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// 描述: 搜索来自该人的邮件
        /// 日期: 2007-09-21
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemSearchEmailsWithAddress_Click(object sender, EventArgs e)
        {
            // Search, delete, copy and move handlers all take the single SelectedNode's
            // Participant, wrap it in the matching event args and raise the event only if
            // subscribed.
            if (this.advTreeGridControl.SelectedNode == null)
            {
                return;
            }
            // A row whose Tag is not a Participant would make this cast throw; every row built by
            // createParticipantNode stores one.
            Participant participant = (Participant)this.advTreeGridControl.SelectedNode.Tag;
            RequestSearchEmailsWithAddressEventArgs eventArgs =
                new RequestSearchEmailsWithAddressEventArgs(participant);
            if (this.RequestSearchEmailsWithAddress != null)
            {
                RequestSearchEmailsWithAddress(this, eventArgs);
            }
        }
        /// <summary>
        /// 描述: 搜索来自该人的(邮件或附件)
        /// 日期: 2007-09-21
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemSearchEmailsWithDomain_Click(object sender, EventArgs e)
        {
            // The domain variant passes the same Participant; working out the domain is left to
            // the subscriber.
            if (this.advTreeGridControl.SelectedNode == null)
            {
                return;
            }

            Participant participant = (Participant)this.advTreeGridControl.SelectedNode.Tag;
            RequestSearchEmailsWithDomainEventArgs eventArgs =
                new RequestSearchEmailsWithDomainEventArgs(participant);
            if (this.RequestSearchEmailsWithDomain != null)
            {
                RequestSearchEmailsWithDomain(this, eventArgs);
            }
        }

        /// <summary>
        /// 描述: 搜索发给该人的邮件
        /// 日期: 2007-09-21
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemSearchToEmailsWithAddress_Click(object sender, EventArgs e)
        {
            // "To" searches use their own event and args, separate from the "from" searches above.
            if (this.advTreeGridControl.SelectedNode == null)
            {
                return;
            }
            Participant participant = (Participant)this.advTreeGridControl.SelectedNode.Tag;
            RequestSearchToEmailsWithAddressEventArgs eventArgs =
                new RequestSearchToEmailsWithAddressEventArgs(participant);
            if (this.RequestSearchToEmailsWithAddress != null)
            {
                RequestSearchToEmailsWithAddress(this, eventArgs);
            }
        }
        /// <summary>
        /// 描述: 搜索发给该人的(邮件或附件)
        /// 日期: 2007-09-21
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemSearchToEmailsWithDomain_Click(object sender, EventArgs e)
        {
            if (this.advTreeGridControl.SelectedNode == null)
            {
                return;
            }
            Participant participant = (Participant)this.advTreeGridControl.SelectedNode.Tag;
            RequestSearchToEmailsWithDomainEventArgs eventArgs =
                new RequestSearchToEmailsWithDomainEventArgs(participant);
            if (this.RequestSearchToEmailsWithDomain != null)
            {
                RequestSearchToEmailsWithDomain(this, eventArgs);
            }
        }
        /// <summary>
        /// 描述: 删除来自该人的邮件
        /// 日期: 2007-09-21
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemDelEmailsFromThisPerson_Click(object sender, EventArgs e)
        {
            // The delete handlers only raise request events; nothing is removed from the grid
            // here.
            if (this.advTreeGridControl.SelectedNode == null)
            {
                return;
            }
            Participant participant = (Participant)this.advTreeGridControl.SelectedNode.Tag;
            RequestDeleteEmailsWithAddressEventArgs eventArgs =
                new RequestDeleteEmailsWithAddressEventArgs(participant);
            if (this.RequestDeleteEmailsWithAddress != null)
            {
                RequestDeleteEmailsWithAddress(this, eventArgs);
            }
        }
        /// <summary>
        /// 描述: 删除来自该人的(邮件或附件)
        /// 日期: 2007-09-21
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemDelEmailsFromThisOrganization_Click(object sender, EventArgs e)
        {
            // Same pattern for the organization-wide delete request.
            if (this.advTreeGridControl.SelectedNode == null)
            {
                return;
            }
            Participant participant = (Participant)this.advTreeGridControl.SelectedNode.Tag;
            RequestDeleteEmailsWithDomainEventArgs eventArgs =
                new RequestDeleteEmailsWithDomainEventArgs(participant);
            if (this.RequestDeleteEmailsWithDomain != null)
            {
                RequestDeleteEmailsWithDomain(this, eventArgs);
            }
        }
        /// <summary>
        /// 描述: 复制来自该人的邮件
        /// 日期: 2007-09-21
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemCopyFromPerson_Click(object sender, EventArgs e)
        {
            // The copy handlers raise request events; choosing a folder and copying are left to
            // the subscriber.
            if (this.advTreeGridControl.SelectedNode == null)
            {
                return;
            }
            Participant participant = (Participant)this.advTreeGridControl.SelectedNode.Tag;
            RequestCopyEmailsWithAddressEventArgs eventArgs =
                new RequestCopyEmailsWithAddressEventArgs(participant);
            // Copy-from and copy-to share the same args type but raise different events, so the
            // subscriber learns the direction from which event fired.
            if (this.RequestCopyEmailsFromAddress != null)
            {
                RequestCopyEmailsFromAddress(this, eventArgs);
            }
        }
        /// <summary>
        /// 描述: 复制来自该人的(邮件或附件)
        /// 日期: 2007-09-21
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemCopyFromOrganization_Click(object sender, EventArgs e)
        {
            // Organization-wide copy-from request, built from the same selected participant.
            if (this.advTreeGridControl.SelectedNode == null)
            {
                return;
            }
            Participant participant = (Participant)this.advTreeGridControl.SelectedNode.Tag;
            RequestCopyEmailsWithDomainEventArgs eventArgs =
                new RequestCopyEmailsWithDomainEventArgs(participant);
            if (this.RequestCopyEmailsFromDomain != null)
            {
                RequestCopyEmailsFromDomain(this, eventArgs);
            }
        }
        /// <summary>
        /// 描述: 复制发送给该人的邮件
        /// 日期: 2007-09-21
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemCopyToPerson_Click(object sender, EventArgs e)
        {
            // Copy-to uses the person-level args type, like copy-from.
            if (this.advTreeGridControl.SelectedNode == null)
            {
                return;
            }
            Participant participant = (Participant)this.advTreeGridControl.SelectedNode.Tag;
            RequestCopyEmailsWithAddressEventArgs eventArgs =
                new RequestCopyEmailsWithAddressEventArgs(participant);
            // This is the "to" counterpart of RequestCopyEmailsFromAddress.
            if (this.RequestCopyEmailsToAddress != null)
            {
                RequestCopyEmailsToAddress(this, eventArgs);
            }
        }
        /// <summary>
        /// 描述: 复制发送给该人的(邮件或附件)
        /// 日期: 2007-09-21
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemCopyToOrganization_Click(object sender, EventArgs e)
        {
            if (this.advTreeGridControl.SelectedNode == null)
            {
                return;
            }
            Participant participant = (Participant)this.advTreeGridControl.SelectedNode.Tag;
            RequestCopyEmailsWithDomainEventArgs eventArgs =
                new RequestCopyEmailsWithDomainEventArgs(participant);
            if (this.RequestCopyEmailsToDomain != null)
            {
                RequestCopyEmailsToDomain(this, eventArgs);
            }
        }
        /// <summary>
        /// 描述: 移动来自该人的邮件
        /// 日期: 2007-09-21
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemMoveFromPerson_Click(object sender, EventArgs e)
        {
            // The move handlers mirror the copy handlers, using the move event args types.
            if (this.advTreeGridControl.SelectedNode == null)
            {
                return;
            }
            Participant participant = (Participant)this.advTreeGridControl.SelectedNode.Tag;
            RequestMoveEmailsWithAddressEventArgs eventArgs =
                new RequestMoveEmailsWithAddressEventArgs(participant);
            if (this.RequestMoveEmailsFromAddress != null)
            {
                RequestMoveEmailsFromAddress(this, eventArgs);
            }
        }
        /// <summary>
        /// 描述: 移动来自该人的(邮件或附件)
        /// 日期: 2007-09-21
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemMoveFromOrganization_Click(object sender, EventArgs e)
        {
            // Organization-wide move of emails from the participant.
            if (this.advTreeGridControl.SelectedNode == null)
            {
                return;
            }
            Participant participant = (Participant)this.advTreeGridControl.SelectedNode.Tag;
            RequestMoveEmailsWithDomainEventArgs eventArgs =
                new RequestMoveEmailsWithDomainEventArgs(participant);
            if (this.RequestMoveEmailsFromDomain != null)
            {
                RequestMoveEmailsFromDomain(this, eventArgs);
            }
        }
        /// <summary>
        /// 描述: 移动发送给该人的邮件
        /// 日期: 2007-09-21
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemMoveToPerson_Click(object sender, EventArgs e)
        {
            // Person-level move of emails sent to the participant.
            if (this.advTreeGridControl.SelectedNode == null)
            {
                return;
            }
            Participant participant = (Participant)this.advTreeGridControl.SelectedNode.Tag;
            RequestMoveEmailsWithAddressEventArgs eventArgs =
                new RequestMoveEmailsWithAddressEventArgs(participant);
            if (this.RequestMoveEmailsToAddress != null)
            {
                RequestMoveEmailsToAddress(this, eventArgs);
            }
        }
        /// <summary>
        /// 描述: 移动发送给该人的(邮件或附件)
        /// 日期: 2007-09-21
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemMoveToOrganization_Click(object sender, EventArgs e)
        {
            // Organization-wide move of emails sent to the participant.
            if (this.advTreeGridControl.SelectedNode == null)
            {
                return;
            }
            Participant participant = (Participant)this.advTreeGridControl.SelectedNode.Tag;
            RequestMoveEmailsWithDomainEventArgs eventArgs =
                new RequestMoveEmailsWithDomainEventArgs(participant);
            if (this.RequestMoveEmailsToDomain != null)
            {
                RequestMoveEmailsToDomain(this, eventArgs);
            }
        }
        /// <summary>
        /// 描述: 根据选择的节点中获取Email集合
        /// 日期: 2007-10-31
        /// </summary>
        /// <returns></returns>
        private List<string> getSelectParticipantDomain()
        {
            // The selected row's Participant supplies the addresses.
            ParticipantEmailAddressCollection emails = ((Participant)this.advTreeGridControl.SelectedNode.Tag).Emails;
            // A participant with no emails gives null rather than an empty list.
            if (emails == null || emails.Count == 0)
            {
                return null;
            }
            // The list keeps duplicates, so two addresses at one domain add that domain twice.
            List<string> sourceEmailDomains = new List<string>();
            string domain;
            foreach (ParticipantEmailAddress email in emails)
            {
                // ProjectUtils.GetEmailAddressDomain takes the domain from each address.
                domain = ProjectUtils.GetEmailAddressDomain(email.Address);
                // Addresses with no domain are left out, so the list can be empty even when emails
                // exist.
                if (string.IsNullOrEmpty(domain) == false)
                {
                    sourceEmailDomains.Add(domain);
                }
            }
            return sourceEmailDomains;
        }
        #endregion

        #region 控件事件处理
        /// <summary>
        /// 描述: 单击某个节点时发生的事件
        /// 日期: 2007-09-21
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void advTreeGridControl_AfterNodeSelect(object sender, AdvTreeNodeEventArgs e)
        {
            // This handler updates the cached node that CurrentSelectParticipantNode and
            // SelectNode fall back on.
            if (e.Node != null)
            {
                // The cache is set before the event is raised, so subscribers reading
                // CurrentSelectParticipantNode see this node.
                _currentSelectParticipantNode = e.Node;

                // A null Tag casts to null, so subscribers can receive a null participant.
                Participant participant = (Participant)e.Node.Tag;
                if (ParticipantAfter != null)
                {
                    AfterParticipantEventArgs myEventArgs = new AfterParticipantEventArgs(participant);
                    myEventArgs.CurrentNode = e.Node;
                    // RowIndex is the node's index among its siblings, which for participant rows
                    // is the root position after loading or sorting.
                    myEventArgs.RowIndex = e.Node.Index;
                    ParticipantAfter(this, myEventArgs);
                }
            }
        }
        /// <summary>
        /// 描述: 单击某个节点时发生的事件
        /// 日期: 2007-10-29
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void advTreeGridControl_NodeClick(object sender, TreeNodeMouseEventArgs e)
        {
            // Clicks are passed on with the clicked node and its index; the selection cache is not
            // touched here.
            if (e.Node != null)
            {
                Participant participant = (Participant)e.Node.Tag;
                if (ParticipantClick != null)
                {
                    ClickParticipantEventArgs myEventArgs = new ClickParticipantEventArgs(participant);
                    myEventArgs.CurrentNode = e.Node;
                    myEventArgs.RowIndex = e.Node.Index;
                    ParticipantClick(this, myEventArgs);
                }
            }
        }
        /// <summary>
        /// 描述: 双击某个节点时发生的事
        /// 日期: 2007-09-21
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void advTreeGridControl_NodeDoubleClick(object sender, TreeNodeMouseEventArgs e)
        {
            // Double-clicks are passed on the same way, with DoubleClickParticipantEventArgs.
            if (e.Node != null)
            {
                Participant participant = (Participant)e.Node.Tag;
                if (ParticipantDoubleClick != null)
                {
                    DoubleClickParticipantEventArgs myEventArgs = new DoubleClickParticipantEventArgs(participant);
                    myEventArgs.CurrentNode = e.Node;
                    myEventArgs.RowIndex = e.Node.Index;
                    ParticipantDoubleClick(this, myEventArgs);
                }
            }
        }

        /// <summary>
        /// 描述: AEM大小改变时候
        /// 日期: 2007-09-21 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void advTreeGridControl_Resize(object sender, EventArgs e)
        {

        }
        #endregion

        #region 筛选功能模块
        // Methods
        /// <summary>
        /// 
        /// 描述: 当联系人列表中的查询关键字进行改变时
        /// 日期: 2008-01-07 
        /// </summary>

        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBoxParticipant_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.txtParticipantSearchKeyword.TextBox.Text) == true)
            {
                this.txtParticipantSearchKeyword.ButtonCustom2.Visible = false;
                this.txtParticipantSearchKeyword.ButtonCustom.Visible = true;
            }
            else
            {
                this.txtParticipantSearchKeyword.ButtonCustom2.Visible = true;
                this.txtParticipantSearchKeyword.ButtonCustom.Visible = false;
            }

            // 没有加载联系人
            if (this._realParticipants == null
                || this._realParticipants.Count == 0)
            {
                // Before any participants have been stored, typing only toggles the buttons.
                return;
            }

            // 是否重置了过滤条件
            if (this._isRestConditions == true)
            {
                // During RestFilterConditions the method stops here, so neither a reload nor
                // AfterSearch happens.
                return;
            }


            //从其内部初始化 AEM集不能为空
            if (this.txtParticipantSearchKeyword.TextBox.Text == string.Empty)
            {
                // An emptied box restores the full list in the mode AemSynopsisVisible chooses,
                // which also clears any previous filter.
                if (AemSynopsisVisible)
                {
                    LoadParticipants(this.RealParticipants, this.RealAems);
                }
                else
                {
                    LoadParticipants(this.RealParticipants);
                }
            }
            else
            {
                // Non-empty text filters by name through ParticipantAdvTreeGridFilter; the box
                // keeps at most 20 characters, the designer's MaxLength.
                this._advTreeGridFilter.FilterWithName(this.txtParticipantSearchKeyword.TextBox.Text);
            }

            // AfterSearch follows both the reload and the filter.
            OnAfterSearch(new EventArgs());
        }
        /// <summary>
        /// 描述: 当敲击键盘时
        /// 日期: 2008-01-07
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBoxParticipant_KeyDown(object sender, KeyEventArgs e)
        {



        }

        /// <summary>
        /// 描述: 清空搜索内容
        /// 日期: 2008-02-16
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtParticipantSearchKeyword_ButtonCustom2Click(object sender, EventArgs e)
        {


            // Emptying the text fires TextChanged, which reloads the full list and raises
            // AfterSearch when participants are loaded.
            this.txtParticipantSearchKeyword.TextBox.Text = string.Empty;
            this.txtParticipantSearchKeyword.ButtonCustom2.Visible = false;
            this.txtParticipantSearchKeyword.ButtonCustom.Visible = true;
            // Focus moves to the grid, so the box loses focus and its LostFocus handler stops
            // KeyboardProc forwarding backspaces.
            this.advTreeGridControl.Focus();
        }
        /// <summary>
        /// 描述: 按索查

        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtParticipantSearchKeyword_ButtonCustomClick(object sender, EventArgs e)
        {
            // An empty box shows a prompt instead of filtering, so the full list is only restored
            // by clearing the text.
            if (string.IsNullOrEmpty(this.txtParticipantSearchKeyword.TextBox.Text) == true)
            {
                MessageBoxEx.Show(ResourceUtils.GetMessage("message025"), ResourceUtils.GetMessage("prompt"),
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                return;
            }

            // Filtering from the button does the same as a non-empty text change, then raises
            // AfterSearch.
            this._advTreeGridFilter.FilterWithName(this.txtParticipantSearchKeyword.TextBox.Text);

            OnAfterSearch(new EventArgs());
        }

        private void txtParticipantSearchKeyword_GotFocus(object sender, EventArgs e)
        {
            // KeyboardProc acts only while this flag is true.
            this._isControlGotFocus = true;
        }

        private void txtParticipantSearchKeyword_LostFocus(object sender, EventArgs e)
        {
            // Also attached a second time in the constructor; both runs simply clear the flag.
            this._isControlGotFocus = false;
        }

        #endregion
        // Fields

        private ParticipantAdvTreeGridFilter _advTreeGridFilter;
        /// <summary>
        /// Full participant list, shared by LoadParticipants() and the search box reload.
        /// </summary>
        private ParticipantCollection _realParticipants;
        /// <summary>
        /// AEMs used for synopsis rows by LoadAemParticipantNode and LoadParticipants().
        /// </summary>
        private AEMCollection _realAems;
        /// <summary>
        /// Current active set: it picks row icons, orders the active group in OnLoadParticipants,
        /// and tells MarkActiveParticipants which rows to reset.
        /// </summary>
        private ParticipantCollection _activeParticipants;
        /// <summary>
        /// Rebuilt on each read of CurrentSelectParticipantNodes.
        /// </summary>
        private NodeCollection _currentSelectParticipantNodes;
        /// <summary>
        /// Last known selected row, set by AfterNodeSelect and by the CurrentSelectParticipantNode
        /// getter; it can outlive the row it points to.
        /// </summary>
        private Node _currentSelectParticipantNode;
        /// <summary>
        /// Mirrors barSearchParticipant.Visible through SearchToolsBarVisible.
        /// </summary>
        private bool _SearchToolsBarVisible;
        /// <summary>
        /// These three license values are filled in the constructor from ProjectUtils.
        /// </summary>
        private bool _isActived = false;
        private bool _isTrailExpire = false;
        private int _remainDays = 0;
        /// <summary>
        /// True only while the search box has focus; it gates KeyboardProc.
        /// </summary>
        private bool _isControlGotFocus = false;
        /// <summary>
        /// Set only for the duration of RestFilterConditions so that TextChanged skips reloading.
        /// </summary>
        private bool _isRestConditions = false;  //是否重置了查询条件

        #region  IDisposable 成员

        protected override void Dispose(bool disposing)
        {
            // components owns the image list and the context menu, which the designer code created
            // with it, so disposing it frees both.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            // The base class disposal runs last, whether or not this call is disposing managed
            // resources.
            base.Dispose(disposing);
        }


        #endregion


       
    }
    #endregion
}
