/*
 * A WinForms user control that shows a conversation as HTML in an embedded WebBrowser, with an
 * optional keyword search bar above it. Load and Rest set _webBrowserNavigating before they
 * navigate, so that the Navigating handler lets their navigation through, and DocumentCompleted
 * clears the flag again. From then on, every navigation the page itself starts is cancelled and
 * routed by URL scheme. cid links raise AttachmentClick, outlook links raise AemSubjectClick,
 * http, https and mailto links go to the system's default program, and the purchase scheme opens a
 * purchase page. Search walks MSHTML text ranges from the current selection and wraps to the top
 * once a keyword has been found at least once. KeyboardProc is driven from outside and acts only
 * while the search box has focus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using DevComponents.DotNetBar;
using mshtml;
using GarneVo.Utils;
using BuyNow;

namespace GarneVo.ControlsLib.ConversationBrowser
{
    [ToolboxBitmap(typeof(ConversationHtmlBrowser), "Resources.advTreeGrid.bmp")]
    [Description("Conversation HTML 格式浏览器")]
    [ToolboxItem(true)]
    public partial class ConversationHtmlBrowser : UserControl
    {
        /// <summary>
        /// 加载显示HTML内容标记
        /// </summary>
        bool _webBrowserNavigating = false;
        /// <summary>
        /// 显示搜索条件
        /// </summary>
        bool _searchToolsBarVisible = false;
        /// <summary>
        /// 显示搜索条件
        /// </summary>
        [Description("显示搜索条件")]
        [Category("ConverstionBrowserProperty")]
        [DefaultValue(false)]
        public bool SearchToolsBarVisible
        {
            get
            {
                return _searchToolsBarVisible;
            }
            set
            {
                // Hiding a visible bar clears the keyword. Through the TextChanged handler, this
                // also resets the found counter and hides the clear button.
                if (!value && barSearchHtmlContent.Visible) {
                    txtContentHtmlSearchKeyword.TextBox.Text = string.Empty;
                }
                // The field and the bar's visibility are assigned together, so the getter returns
                // whatever was last set.
                barSearchHtmlContent.Visible = _searchToolsBarVisible = value;
            }
        }
        /// <summary>
        /// 改变ScrollBar的颜色
        /// </summary>
        public void ChangeWebBrowserScrollGreen() {
            try
            {
                // With no page loaded yet, the method returns without doing anything. Any
                // exception from the DOM calls below is swallowed by the empty catch, so a failure
                // just leaves the scrollbar unchanged.
                if (this.webBrowserMailHtmlBody.Document == null || this.webBrowserMailHtmlBody.Document.DomDocument == null) {
                    return;
                }
                IHTMLDocument2 htmldocument = this.webBrowserMailHtmlBody.Document.DomDocument as IHTMLDocument2;
                // IHTMLStyle3 exposes the scrollbar colour properties of the MSHTML engine. If the
                // body style does not support it, the cast throws and the catch absorbs it.
                IHTMLStyle3 style3 = (IHTMLStyle3)htmldocument.body.style;
                style3.scrollbarArrowColor = "#000000";
                style3.scrollbar3dLightColor = "#FFFFFF";
                style3.scrollbarDarkShadowColor = "#FFFFFF";
                style3.scrollbarFaceColor = "#006400";
                style3.scrollbarHighlightColor = "#FFFFFF";
                style3.scrollbarShadowColor = "#32CD32";
                style3.scrollbarTrackColor = "#FFFFFF";
            }
            catch
            {
            }
        }
        /// <summary>
        /// 改变ScrollBar的颜色
        /// </summary>
        public void ChangeWebBrowserScrollBlue()
        {
            try
            {
                if (this.webBrowserMailHtmlBody.Document == null || this.webBrowserMailHtmlBody.Document.DomDocument == null)
                {
                    return;
                }
                // These are the same steps as the green variant; only the colour values differ.
                IHTMLDocument2 htmldocument = this.webBrowserMailHtmlBody.Document.DomDocument as IHTMLDocument2;
                IHTMLStyle3 style3 = (IHTMLStyle3)htmldocument.body.style;
                style3.scrollbarArrowColor = "#0099FF";
                style3.scrollbar3dLightColor = "#FFFFFF";
                style3.scrollbarDarkShadowColor = "#0099FF";
                style3.scrollbarFaceColor = "#99CCFF";
                style3.scrollbarHighlightColor = "#0099FF";
                style3.scrollbarShadowColor = "#0099FF";
                style3.scrollbarTrackColor = "#FFFFFF";
            }
            catch
            {
            }
        }
        /// <summary>
        /// 当前搜索到的内容段位置
        /// </summary>
        private IHTMLTxtRange searchRange;
        /// <summary>
        /// 当前ConversationControl是否获取焦点，不通过DotNetBar的焦点相关事件会冲突
        /// </summary>
        bool _isControlGotFocus = false;

        /// <summary>
        /// Only Load(string) sets this flag, and it is cleared when DocumentCompleted raises
        /// LoadConversationComplated. Navigations from the anchor overload or from Rest do not
        /// raise that event on their own.
        /// </summary>
        bool blnFirstLoad;

        /// <summary>
        /// Counts the successful finds for the current keyword and goes back to 0 on every edit of
        /// the search text. queryHtml reads 0 as "never found", which shows the not-found message,
        /// and any other value as "reached the end", which wraps to the top.
        /// </summary>
        int nfindedHtmlTime = 0;
        int nfindedTextTime = 0;
        int nfindedPostion = 0;

        private System.ComponentModel.IContainer components = null;
        private DevComponents.DotNetBar.Bar barSearchHtmlContent;
        private DevComponents.DotNetBar.TextBoxItem txtContentHtmlSearchKeyword;
        internal System.Windows.Forms.WebBrowser webBrowserMailHtmlBody;

        /// <summary>
        /// 当有Aem信息点击时触发
        /// </summary>
        public event EventAemSubjectClick AemSubjectClick;
        /// <summary>
        /// 当有邮件附件点击时触发
        /// </summary>
        public event EventAttachmentClick AttachmentClick;
        /// <summary>
        /// 当会话关联的邮件信息全部加载完成时触发
        /// </summary>
        public event EventLoadConversationComplated LoadConversationComplated;

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public ConversationHtmlBrowser()
        {
            // The designer setup must run first, so that the text box item exists before its inner
            // TextBox gets handlers.
            InitializeComponent();

            // The handlers go on the inner WinForms TextBox, not on the DotNetBar item. Enter
            // starts a search, and every edit resets the find counter.
            txtContentHtmlSearchKeyword.TextBox.KeyPress += new KeyPressEventHandler(txtContentHtmlSearchKeyword_KeyPress);
            txtContentHtmlSearchKeyword.TextBox.TextChanged += new EventHandler(TextContentHtml_TextChanged);
        }
        private void txtContentHtmlSearchKeyword_GotFocus(object sender, EventArgs e)
        {
            // KeyboardProc handles keys only while this flag is true, and LostFocus clears it
            // again.
            _isControlGotFocus = true;
        }
        private void txtContentHtmlSearchKeyword_LostFocus(object sender, EventArgs e)
        {
            _isControlGotFocus = false;
        }
        /// <summary>
        /// Returns 1 only when it has forwarded a Backspace to the search box. Every other case
        /// returns 0, including a negative nCode or a search box without focus.
        /// </summary>
        public int KeyboardProc(bool isShift, bool isCtrl, int nCode, int wParam, int lParam)
        {
            if (nCode >= 0 && _isControlGotFocus)
            {
                int tempKeyCode = wParam;
                switch (tempKeyCode)
                {
                    case 8: // Backspace key.
                        // Only a Backspace with nCode 0 and one of these two lParam values is
                        // forwarded. Any other Backspace falls through to return 0.
                        if (nCode != 0 || (lParam != 917505 && lParam != 1074659329))
                        {
                            break;
                        }
                        // The key is sent to the search box as WM_CHAR with the original wParam
                        // and lParam, so the TextBox handles it as a typed Backspace.
                        SafeNativeMethods.SendMessage(this.txtContentHtmlSearchKeyword.TextBox.Handle, Win32Hook.WM_CHAR, new IntPtr(wParam), new IntPtr(lParam));
                        return 1;
                    case 13: // Enter key.
                        // Enter only moves focus to the search box and still returns 0.
                        this.txtContentHtmlSearchKeyword.Focus();
                        break;
                }
            }
            return 0;
        }
        #endregion 构造函数

        public void Load(string value)
        {
            // The flag must be set before Navigate, or the Navigating handler would cancel this
            // navigation; DocumentCompleted clears it.
            this._webBrowserNavigating = true;
            // For a null or empty path the browser shows a blank page, and blnFirstLoad and the
            // search text are left as they were.
            if (string.IsNullOrEmpty(value))
            {
                this.webBrowserMailHtmlBody.Navigate("about:blank");
                return;
            }
            blnFirstLoad = true;

            this.webBrowserMailHtmlBody.Navigate("file:///" + value + "?" + Guid.NewGuid().ToString());
            // A newly loaded conversation starts with an empty search, which also resets the found
            // counter.
            this.txtContentHtmlSearchKeyword.TextBox.Text = string.Empty;
        }

        public void Load(string value, string aemPosition)
        {
            this._webBrowserNavigating = true;
            if (string.IsNullOrEmpty(value))
            {
                this.webBrowserMailHtmlBody.Navigate("about:blank");
                return;
            }

            this.webBrowserMailHtmlBody.Navigate("file:///" + value + "#AEM_" + aemPosition);
        }

        public void Print()
        {
            this.webBrowserMailHtmlBody.ShowPrintPreviewDialog();
        }

        #region WebControl事件处理

        /// <summary>
        /// WebControl Document加载完毕后处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void webBrowserMailHtmlBody_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // This runs after every completed load, about:blank included, and sets a small base
            // font on the body.
            webBrowserMailHtmlBody.Document.Body.Style = "font-size:x-small;";

            // Once the flag is cleared, any later navigation, such as the user clicking a link, is
            // intercepted by the Navigating handler.
            this._webBrowserNavigating = false;
            // The event is raised only when a subscriber exists; otherwise blnFirstLoad stays true
            // until the next completed load that has one.
            if (LoadConversationComplated != null && blnFirstLoad)
            {
                blnFirstLoad = false;
                LoadConversationComplated(this);
            }
        }

        /// <summary>
        /// WebControl打开URL事件处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void webBrowserMailHtmlBody_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            // Navigations the control started itself pass through unchanged. Only navigations
            // started by the page are routed below.
            if (this._webBrowserNavigating == true)
            {
                return;
            }

            try
            {
                //购买链接处理
                if (string.Equals(e.Url.Scheme, "ElmBuyNowAddress", StringComparison.CurrentCultureIgnoreCase))
                {
                    // A purchase link is cancelled and opened through the purchase helper, which
                    // gets the product name setting as both of its arguments.
                    e.Cancel = true;
                    string elm_BuyNowId = GarneVo.ControlsLib.Properties.Settings.Default.productNewName;
                    BuyNow.BuyNow buyNow = new BuyNow.BuyNow(elm_BuyNowId, elm_BuyNowId);
                    buyNow.OpenURL();
                    return;
                }

                //邮件附件/inline图片点击打开处理
                if (string.Equals(e.Url.Scheme, "cid", StringComparison.CurrentCultureIgnoreCase))
                {
                    // The wait cursor is shown while subscribers run. The finally block resets it,
                    // even when there is no subscriber or a subscriber throws.
                    Hourglass(true);
                    e.Cancel = true;

                    if (AttachmentClick != null)
                    {
                        // For a cid: URL, AbsolutePath is the part after the scheme, and it is
                        // passed on as the attachment identifier.
                        AttachmentClickEventArgs attachmentClickEventArgs = new AttachmentClickEventArgs(e.Url.AbsolutePath);
                        AttachmentClick(sender, attachmentClickEventArgs);
                    }
                }
                //AEM附件点击打开处理
                else if (string.Equals(e.Url.Scheme, "outlook", StringComparison.CurrentCultureIgnoreCase))
                {
                    Hourglass(true);
                    e.Cancel = true;

                    if (AemSubjectClick != null)
                    {
                        // The path after "outlook:" is passed as the first argument, and the
                        // second argument is null.
                        AemSubjectClickEventArgs aemSubjectClickEventArgs = new AemSubjectClickEventArgs(e.Url.AbsolutePath, null);
                        AemSubjectClick(sender, aemSubjectClickEventArgs);
                    }
                }
                //打开URL链接
                else
                {
                    // Every other link is cancelled, so the loaded page is never replaced. Only
                    // http, https and mailto links are handed to the shell, and all other schemes
                    // are dropped.
                    e.Cancel = true;
                    //打开浏览器
                    if (IsWebLink(e.Url))
                    {
                        System.Diagnostics.Process.Start(e.Url.AbsoluteUri);
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Any exception in the routing above is swallowed, and the cursor is reset in
                // every case.
                Hourglass(false);
            }
        }

        /// <summary>
        /// 是否为可交给默认浏览器/邮件程序打开的链接
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private static bool IsWebLink(Uri url)
        {
            // Null and relative URIs are rejected, and the scheme comparison ignores case.
            return url != null && url.IsAbsoluteUri
                && (string.Equals(url.Scheme, Uri.UriSchemeHttp, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(url.Scheme, Uri.UriSchemeHttps, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(url.Scheme, Uri.UriSchemeMailto, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// 按键预处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void webBrowserMailHtmlBody_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Only the key code is checked, not Ctrl. C runs the document's Copy command and A
            // runs SelectAll; all other keys are left to the browser.
            if (e.KeyCode == Keys.C)
            {
                webBrowserMailHtmlBody.Document.ExecCommand("Copy", false, null);
            }
            else if (e.KeyCode == Keys.A)
            {
                webBrowserMailHtmlBody.Document.ExecCommand("SelectAll", false, null);
            }
        }

        /// <summary>
        /// 设置窗体的鼠标图标等待状态
        /// </summary>
        /// <param name="show"></param>
        private void Hourglass(bool show)
        {
            // Cursor.Current changes the cursor for the application, not only for this control,
            // and any exception is ignored.
            try
            {
                if (show)
                {
                    Cursor.Current = Cursors.WaitCursor;
                }
                else
                {
                    Cursor.Current = Cursors.Default;
                }
            }
            catch
            {
            }
        }
        #endregion WebControl事件处理


        #region 搜索按钮处理
        private void TextContentHtml_TextChanged(object sender, EventArgs e)
        {
            // Any edit restarts the "found at least once" tracking, so the next miss shows the
            // not-found message instead of wrapping.
            nfindedHtmlTime = 0;

            // The clear button (ButtonCustom2) is visible only while the box contains text.
            if (string.IsNullOrEmpty(this.txtContentHtmlSearchKeyword.TextBox.Text))
            {
                this.txtContentHtmlSearchKeyword.ButtonCustom2.Visible = false;
            }
            else
            {
                this.txtContentHtmlSearchKeyword.ButtonCustom2.Visible = true;
            }
        }

        private void txtContentHtmlSearchKeyword_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Pressing Enter repeatedly steps through the matches, because each search starts from
            // the current selection.
            if (e.KeyChar == '\r')
            {
                queryHtml();
            }
        }

        private void txtContentHtmlSearchKeyword_ButtonCustomClick(object sender, EventArgs e)
        {
            queryHtml();
        }


        private void txtContentHtmlSearchKeyword_ButtonCustom2Click(object sender, EventArgs e)
        {
            // Clearing the text also resets the find counter and hides this button, through
            // TextChanged.
            this.txtContentHtmlSearchKeyword.TextBox.Text = string.Empty;

            IHTMLDocument2 doc = (IHTMLDocument2)this.webBrowserMailHtmlBody.Document.DomDocument;

            IHTMLBodyElement body = (IHTMLBodyElement)doc.body;
            // The range is reset to the whole body and the selection is emptied, so the next
            // search starts from the top.
            searchRange = body.createTextRange();

            //清除当前选择，否则无法看清当前的搜索内容位置
            doc.selection.empty();

            //文本框失去焦点，否则无法看清当前的搜索内容位置
            this.webBrowserMailHtmlBody.Focus();
        }

        /// <summary>
        /// Finds the next match of the trimmed keyword and selects it. Example with two matches:
        /// the first Enter selects match one and the second selects match two. The third Enter
        /// finds nothing; because the counter is 2, the range restarts at the top and is not
        /// selected. The fourth Enter therefore starts from the top again and selects match one.
        /// </summary>
        private void queryHtml()
        {
            //文档为空
            if (string.IsNullOrEmpty(webBrowserMailHtmlBody.DocumentText)) return;

            IHTMLDocument2 doc = (IHTMLDocument2)webBrowserMailHtmlBody.Document.DomDocument;
            string keyword = txtContentHtmlSearchKeyword.TextBox.Text;

            //关键词为空
            if (string.IsNullOrEmpty(keyword)) return;

            //去掉前后空格
            keyword = keyword.Trim();

            //从选中位置开始搜索
            if (doc.selection.type.ToLower() != "none")
            {
                //焦点，即当前搜索到的文本的最后信息
                searchRange = (IHTMLTxtRange)doc.selection.createRange();
                //向后移一个字符
                searchRange.collapse(true);
                // Collapsing the range to the start of the selection and moving one character
                // forward keeps findText from matching the current hit again.
                searchRange.moveStart("character", 1);
            }
            else
            {
                IHTMLBodyElement body = (IHTMLBodyElement)doc.body;
                // When nothing is selected, the search covers the whole body from the top.
                searchRange = body.createTextRange();
            }

            //寻找正确的搜索结果
            if (searchRange.findText(keyword, 1, 0))
            {
                // Selecting the match makes it the starting point of the next call.
                searchRange.select();
                nfindedHtmlTime++;
            }
            else
            {
                // The keyword was never found since the last edit, so the not-found message is
                // shown and the selection is cleared.
                if (nfindedHtmlTime == 0)
                {
                    MessageBoxEx.Show(string.Format(ResourceUtils.GetMessage("message027"), txtContentHtmlSearchKeyword.TextBox.Text), ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    doc.selection.empty();
                }
                else
                {
                    // The keyword was found before, so the end has been reached. The range moves
                    // to the first match but is not selected, which leaves the selection empty for
                    // the next call.
                    searchRange = null;
                    doc.selection.empty();
                    IHTMLBodyElement body = (IHTMLBodyElement)doc.body;
                    searchRange = body.createTextRange();
                    searchRange.findText(keyword, 1, 0);
                }
            }

            // Focus goes back to the search box so that Enter can repeat the search.
            txtContentHtmlSearchKeyword.Focus();
        }
        #endregion 搜索按钮处理


        #region 搜索功能--for HTML
        /// <summary>
        /// Walks the DOM recursively and replaces every text node (nodeType 3) that contains the
        /// keyword with its pieces, wrapping each occurrence in a black-on-yellow SPAN. The match
        /// is case-sensitive. Example: "a-key-b-key" splits into "a-", "-b-" and "", giving "a-",
        /// span, "-b-", span; the empty last piece adds no node.
        /// </summary>
        private void HilightText(HTMLDocument document, IHTMLDOMNode node, string keyword)
        {
            if (node.nodeType == 3)
            {
                string content = node.nodeValue.ToString();
                if (content.Contains(keyword))
                {
                    IHTMLDOMNode parent = node.parentNode;
                    string[] splits = content.Split(new string[] { keyword }, StringSplitOptions.None);

                    for (int i = 0; i < splits.Length - 1; i++)
                    {
                        if (splits[i] != "")
                        {
                            IHTMLDOMNode temp = (IHTMLDOMNode)document.createTextNode(splits[i]);
                            parent.insertBefore(temp, node);
                        }

                        IHTMLDOMNode text = (IHTMLDOMNode)document.createTextNode((keyword));

                        IHTMLDOMNode span = (IHTMLDOMNode)document.createElement("SPAN");
                        IHTMLStyle style = ((IHTMLElement)span).style;
                        style.color = "black";
                        style.backgroundColor = "yellow";
                        span.appendChild(text);
                        parent.insertBefore(span, node);
                    }

                    if (splits[splits.Length - 1] != "")
                    {
                        IHTMLDOMNode temp = (IHTMLDOMNode)document.createTextNode(splits[splits.Length - 1]);
                        parent.insertBefore(temp, node);
                    }

                    // The original text node is removed only after all its pieces have been
                    // inserted in front of it, so the order is kept.
                    parent.removeChild(node);
                }
            }
            else
            {
                // Any node that is not text is searched through its children.
                IHTMLDOMChildrenCollection collNodes = node.childNodes as IHTMLDOMChildrenCollection;
                foreach (IHTMLDOMNode nodeTemp in collNodes)
                {
                    HilightText(document, nodeTemp, keyword);
                }
            }
        }
        #endregion 搜索功能--for HTML


        #region 授权功能
        /// <summary>
        /// With true, shows Licensed.htm from the application folder when ProjectUtils.IsActived()
        /// returns true, and Licensing.htm otherwise. Nothing is navigated if the chosen file is
        /// missing. With false, a blank page is shown.
        /// </summary>
        public void Rest(bool isLoadLicens)
        {
            string webPath = GarneVo.Utils.Helper.ConfigHelper.GetApplicationPath();
            FileInfo fileInfo = new FileInfo(Path.Combine(webPath, "Licensing.htm"));

            if (isLoadLicens)
            {
                if (ProjectUtils.IsActived())
                {
                    fileInfo = new FileInfo(Path.Combine(webPath, "Licensed.htm"));
                }
                _webBrowserNavigating = true;
                if (fileInfo != null && fileInfo.Exists)
                {
                    this.webBrowserMailHtmlBody.Navigate("file:///" + fileInfo.FullName);
                }
            }
            else
            {
                _webBrowserNavigating = true;
                this.webBrowserMailHtmlBody.Navigate("about:blank");
            }
        }
        #endregion 授权功能

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The child controls added in InitializeComponent are disposed by base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        /// <summary>
        /// Builds a search bar docked at the top and hidden by default, with a 20-character keyword
        /// box whose search and clear buttons are wired to the handlers above. The browser is
        /// docked to fill the rest of the control.
        /// </summary>
        private void InitializeComponent()
        {
            this.barSearchHtmlContent = new DevComponents.DotNetBar.Bar();
            this.txtContentHtmlSearchKeyword = new DevComponents.DotNetBar.TextBoxItem();
            this.webBrowserMailHtmlBody = new System.Windows.Forms.WebBrowser();
            ((System.ComponentModel.ISupportInitialize)(this.barSearchHtmlContent)).BeginInit();
            this.SuspendLayout();
            // 
            // barSearchHtmlContent
            // 
            this.barSearchHtmlContent.Dock = System.Windows.Forms.DockStyle.Top;
            this.barSearchHtmlContent.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.barSearchHtmlContent.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.txtContentHtmlSearchKeyword});
            this.barSearchHtmlContent.Location = new System.Drawing.Point(0, 0);
            this.barSearchHtmlContent.Name = "barSearchHtmlContent";
            this.barSearchHtmlContent.PaddingBottom = 0;
            this.barSearchHtmlContent.PaddingLeft = 0;
            this.barSearchHtmlContent.PaddingRight = 0;
            this.barSearchHtmlContent.PaddingTop = 0;
            this.barSearchHtmlContent.RoundCorners = false;
            this.barSearchHtmlContent.Size = new System.Drawing.Size(259, 23);
            this.barSearchHtmlContent.Stretch = true;
            this.barSearchHtmlContent.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.barSearchHtmlContent.TabIndex = 63;
            this.barSearchHtmlContent.TabStop = false;
            this.barSearchHtmlContent.Text = "bar4";
            this.barSearchHtmlContent.Visible = false;
            // 
            // txtContentHtmlSearchKeyword
            // 
            this.txtContentHtmlSearchKeyword.ButtonCustom.Image = global::GarneVo.ControlsLib.Properties.Resources.search;
            this.txtContentHtmlSearchKeyword.ButtonCustom.Visible = true;
            this.txtContentHtmlSearchKeyword.ButtonCustom2.Image = global::GarneVo.ControlsLib.Properties.Resources.cross;
            this.txtContentHtmlSearchKeyword.MaxLength = 20;
            this.txtContentHtmlSearchKeyword.Name = "txtContentHtmlSearchKeyword";
            this.txtContentHtmlSearchKeyword.Stretch = true;
            this.txtContentHtmlSearchKeyword.WatermarkColor = System.Drawing.SystemColors.GrayText;
            this.txtContentHtmlSearchKeyword.WatermarkFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic);
            this.txtContentHtmlSearchKeyword.WatermarkText = "Input Search Text";
            this.txtContentHtmlSearchKeyword.ButtonCustomClick += new System.EventHandler(this.txtContentHtmlSearchKeyword_ButtonCustomClick);
            this.txtContentHtmlSearchKeyword.LostFocus += new System.EventHandler(this.txtContentHtmlSearchKeyword_LostFocus);
            this.txtContentHtmlSearchKeyword.GotFocus += new System.EventHandler(this.txtContentHtmlSearchKeyword_GotFocus);
            this.txtContentHtmlSearchKeyword.ButtonCustom2Click += new System.EventHandler(this.txtContentHtmlSearchKeyword_ButtonCustom2Click);
            // 
            // webBrowserMailHtmlBody
            // 
            this.webBrowserMailHtmlBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowserMailHtmlBody.Location = new System.Drawing.Point(0, 23);
            this.webBrowserMailHtmlBody.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowserMailHtmlBody.Name = "webBrowserMailHtmlBody";
            this.webBrowserMailHtmlBody.Size = new System.Drawing.Size(259, 99);
            this.webBrowserMailHtmlBody.TabIndex = 64;
            this.webBrowserMailHtmlBody.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowserMailHtmlBody_Navigating);
            this.webBrowserMailHtmlBody.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.webBrowserMailHtmlBody_PreviewKeyDown);
            this.webBrowserMailHtmlBody.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowserMailHtmlBody_DocumentCompleted);
            // 
            // ConversationHtmlBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.webBrowserMailHtmlBody);
            this.Controls.Add(this.barSearchHtmlContent);
            this.Name = "ConversationHtmlBrowser";
            this.Size = new System.Drawing.Size(259, 122);
            ((System.ComponentModel.ISupportInitialize)(this.barSearchHtmlContent)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
