/*
 * Shows one conversation as read-only text in a rich text box, with an optional keyword search
 * bar, link opening, copy, print preview and a context menu. Hosts learn of open and delete
 * requests through two events, which are raised by a double-click and by menu clicks. Hosts fill
 * the view through Load or reset it through Rest. Search state lives in two counters shared by the
 * text-change, key, button and query handlers, so each new keyword restarts the scan from the top.
 * Search and the context menu work only while IsConversation is true, and Rest sets it back to
 * false.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.ComponentModel;
using System.Drawing.Design;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Drawing.Printing;
using System.IO;

using GarneVo.Utils;
using GarneVo.Utils.Helper;


namespace GarneVo.ControlsLib.ConversationBrowser
{
    /// <summary>
    /// 一个会话文本浏览器
    /// 主要是用来显示会话内容
    /// </summary>
    [Description("Conversation Text 格式浏览器")]
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(ConversationHtmlBrowser), "Resources.advTreeGrid.bmp")]
    public partial class ConversationTextBrowser : UserControl
    {
        private IContainer components;
        /// <summary>
        /// Internal rather than private, so other types in the same assembly can reach the text box
        /// directly.
        /// </summary>
        internal CustomeRichTextBox richTextBoxMailTextBody;
        private Label label1;
        private DevComponents.DotNetBar.Bar barSearchTextContent;
        private DevComponents.DotNetBar.TextBoxItem txtContentTextSearchKeyword;
        private PrintPreviewDialog printPreviewDialog1;
        private PrintDocument printDocument1;
        private PageSetupDialog pageSetupDialog1;
        private PrintDialog printDialog1;
        private ContextMenuStrip contextMenuStripContent;
        private ToolStripMenuItem openToolStripMenuItem;
        private ToolStripMenuItem replyToolStripMenuItem;
        private ToolStripMenuItem replyAllToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem copySelectionToolStripMenuItem;
        private ToolStripMenuItem printToolStripMenuItem;
        private ToolStripMenuItem delConversationToolStripMenuItem;

        /// <summary>
        /// Dispose
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Initialize


        /// <summary>
        /// InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConversationTextBrowser));
            this.richTextBoxMailTextBody = new GarneVo.ControlsLib.ConversationBrowser.CustomeRichTextBox();
            this.contextMenuStripContent = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.replyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.replyAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.copySelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.delConversationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.barSearchTextContent = new DevComponents.DotNetBar.Bar();
            this.txtContentTextSearchKeyword = new DevComponents.DotNetBar.TextBoxItem();
            this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.pageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.contextMenuStripContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barSearchTextContent)).BeginInit();
            this.SuspendLayout();
            // 
            // richTextBoxMailTextBody
            // 
            this.richTextBoxMailTextBody.AutoWordSelection = true;
            this.richTextBoxMailTextBody.BackColor = System.Drawing.Color.White;
            this.richTextBoxMailTextBody.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBoxMailTextBody.ContextMenuStrip = this.contextMenuStripContent;
            this.richTextBoxMailTextBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBoxMailTextBody.Location = new System.Drawing.Point(7, 23);
            this.richTextBoxMailTextBody.Name = "richTextBoxMailTextBody";
            this.richTextBoxMailTextBody.ReadOnly = true;
            this.richTextBoxMailTextBody.Size = new System.Drawing.Size(437, 119);
            this.richTextBoxMailTextBody.TabIndex = 65;
            this.richTextBoxMailTextBody.Text = "Search Completed.  There are no results to display.";
            this.richTextBoxMailTextBody.KeyDown += new System.Windows.Forms.KeyEventHandler(this.richTextBoxMailTextBody_KeyDown);
            this.richTextBoxMailTextBody.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.richTextBoxMailTextBody_LinkClicked);
            this.richTextBoxMailTextBody.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.richTextBoxMailTextBody_MouseDoubleClick);
            // 
            // contextMenuStripContent
            // 
            this.contextMenuStripContent.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.replyToolStripMenuItem,
            this.replyAllToolStripMenuItem,
            this.toolStripMenuItem1,
            this.copySelectionToolStripMenuItem,
            this.printToolStripMenuItem,
            this.delConversationToolStripMenuItem});
            this.contextMenuStripContent.Name = "contextMenuStripContent";
            this.contextMenuStripContent.Size = new System.Drawing.Size(185, 142);
            this.contextMenuStripContent.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripContent_Opening);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.openToolStripMenuItem.Text = "&Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // replyToolStripMenuItem
            // 
            this.replyToolStripMenuItem.Name = "replyToolStripMenuItem";
            this.replyToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.replyToolStripMenuItem.Text = "&Reply";
            this.replyToolStripMenuItem.Visible = false;
            // 
            // replyAllToolStripMenuItem
            // 
            this.replyAllToolStripMenuItem.Name = "replyAllToolStripMenuItem";
            this.replyAllToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.replyAllToolStripMenuItem.Text = "Reply &All";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(181, 6);
            // 
            // copySelectionToolStripMenuItem
            // 
            this.copySelectionToolStripMenuItem.Name = "copySelectionToolStripMenuItem";
            this.copySelectionToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.copySelectionToolStripMenuItem.Text = "&Copy Selection";
            this.copySelectionToolStripMenuItem.Click += new System.EventHandler(this.copySelectionToolStripMenuItem_Click);
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.printToolStripMenuItem.Text = "Print";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // delConversationToolStripMenuItem
            // 
            this.delConversationToolStripMenuItem.Name = "delConversationToolStripMenuItem";
            this.delConversationToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.delConversationToolStripMenuItem.Text = "Delete Conversation";
            this.delConversationToolStripMenuItem.Click += new System.EventHandler(this.delConversationToolStripMenuItem_Click);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Dock = System.Windows.Forms.DockStyle.Left;
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(0, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(7, 119);
            this.label1.TabIndex = 66;
            // 
            // barSearchTextContent
            // 
            this.barSearchTextContent.Dock = System.Windows.Forms.DockStyle.Top;
            this.barSearchTextContent.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.barSearchTextContent.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.txtContentTextSearchKeyword});
            this.barSearchTextContent.Location = new System.Drawing.Point(0, 0);
            this.barSearchTextContent.Name = "barSearchTextContent";
            this.barSearchTextContent.PaddingBottom = 0;
            this.barSearchTextContent.PaddingLeft = 0;
            this.barSearchTextContent.PaddingRight = 0;
            this.barSearchTextContent.PaddingTop = 0;
            this.barSearchTextContent.RoundCorners = false;
            this.barSearchTextContent.Size = new System.Drawing.Size(444, 23);
            this.barSearchTextContent.Stretch = true;
            this.barSearchTextContent.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.barSearchTextContent.TabIndex = 67;
            this.barSearchTextContent.TabStop = false;
            this.barSearchTextContent.Text = "bar4";
            this.barSearchTextContent.Visible = false;
            // 
            // txtContentTextSearchKeyword
            // 
            this.txtContentTextSearchKeyword.ButtonCustom.Image = global::GarneVo.ControlsLib.Properties.Resources.search;
            this.txtContentTextSearchKeyword.ButtonCustom.Visible = true;
            this.txtContentTextSearchKeyword.ButtonCustom2.Image = global::GarneVo.ControlsLib.Properties.Resources.cross;
            this.txtContentTextSearchKeyword.MaxLength = 20;
            this.txtContentTextSearchKeyword.Name = "txtContentTextSearchKeyword";
            this.txtContentTextSearchKeyword.Stretch = true;
            this.txtContentTextSearchKeyword.WatermarkColor = System.Drawing.SystemColors.GrayText;
            this.txtContentTextSearchKeyword.WatermarkFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic);
            this.txtContentTextSearchKeyword.WatermarkText = "Input Search Text";
            this.txtContentTextSearchKeyword.ButtonCustomClick += new System.EventHandler(this.txtContentTextSearchKeyword_ButtonCustomClick);
            this.txtContentTextSearchKeyword.LostFocus += new System.EventHandler(this.txtContentTextSearchKeyword_LostFocus);
            this.txtContentTextSearchKeyword.GotFocus += new System.EventHandler(this.txtContentTextSearchKeyword_GotFocus);
            this.txtContentTextSearchKeyword.ButtonCustom2Click += new System.EventHandler(this.txtContentTextSearchKeyword_ButtonCustom2Click);
            // 
            // printPreviewDialog1
            // 
            this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
            this.printPreviewDialog1.Document = this.printDocument1;
            this.printPreviewDialog1.Enabled = true;
            this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
            this.printPreviewDialog1.Name = "printPreviewDialog1";
            this.printPreviewDialog1.Visible = false;
            // 
            // printDocument1
            // 
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            this.printDocument1.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.printDocument1_BeginPrint);
            // 
            // pageSetupDialog1
            // 
            this.pageSetupDialog1.Document = this.printDocument1;
            // 
            // printDialog1
            // 
            this.printDialog1.AllowCurrentPage = true;
            this.printDialog1.Document = this.printDocument1;
            this.printDialog1.UseEXDialog = true;
            // 
            // ConversationTextBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.richTextBoxMailTextBody);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.barSearchTextContent);
            this.Name = "ConversationTextBrowser";
            this.Size = new System.Drawing.Size(444, 142);
            this.contextMenuStripContent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barSearchTextContent)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Backing value for SearchToolsBarVisible; it matches the bar, which InitializeComponent
        /// creates hidden.
        /// </summary>
        private bool _searchTooleBarVisible = false;
        /// <summary>
        /// 是否显示查询面板
        /// </summary>
        public bool SearchToolsBarVisible
        {
            get
            {
                return _searchTooleBarVisible;
            }
            set
            {
                // The chained assignment writes the flag and the bar's Visible together, so the
                // getter reports what was last set.
                this.barSearchTextContent.Visible = _searchTooleBarVisible = value;
            }
        }

        /// <summary>
        /// Private backing delegate for RequestOpenConversation, raised with this control as the
        /// argument from a double-click and from the Open menu item.
        /// </summary>
        private event EventRequestOpenConversation EventRequestOpenConversationHandler;
        /// <summary>
        /// 一个请求打开会话的事件
        /// 当用户要求显示会话情况时，会触发该事件
        /// </summary>
        public event EventRequestOpenConversation RequestOpenConversation
        {
            // Synchronized locks on the instance while a handler is added or removed, so
            // concurrent calls cannot lose a subscription.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                EventRequestOpenConversationHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                EventRequestOpenConversationHandler -= value;
            }
        }

        /// <summary>
        /// Backing delegate for RequestDelConversation, raised only by the Delete Conversation menu
        /// item.
        /// </summary>
        private event EventRequestDelConversation EventRequestDelConversationHandler;
        /// <summary>
        /// 一个请求删除会话的事件
        /// 当用户要求删除会话时，会导致该事件
        /// </summary>
        public event EventRequestDelConversation RequestDelConversation
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                EventRequestDelConversationHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                EventRequestDelConversationHandler -= value;
            }
        }

        /// <summary>
        /// ConversationTextBrowser构造
        /// 
        /// </summary>
        public ConversationTextBrowser()
        {
            InitializeComponent();
            // Text and key events are taken from the item's inner TextBox; the item-level events
            // wired in InitializeComponent cover only focus and the two buttons.
            txtContentTextSearchKeyword.TextBox.TextChanged += new EventHandler(TextContentText_TextChanged);
            this.txtContentTextSearchKeyword.TextBox.KeyPress += new KeyPressEventHandler(txtContentTextSearchKeyword_KeyPress);
        }

        /// <summary>
        /// True while the search box holds focus; KeyboardProc reacts to keys only then.
        /// </summary>
        private bool _isControlGotFocus = false;
        private void txtContentTextSearchKeyword_GotFocus(object sender, EventArgs e)
        {
            _isControlGotFocus = true;
        }

        private void txtContentTextSearchKeyword_LostFocus(object sender, EventArgs e)
        {
            _isControlGotFocus = false;
        }

        /// <summary>
        /// Takes keyboard hook data from a caller and returns 1 when it has handled the key itself,
        /// or 0 to let the key pass. It acts only when nCode is non-negative and the search box has
        /// focus.
        /// </summary>
        public int KeyboardProc(bool isShift,bool isCtrl,int nCode, int wParam, int lParam)
        {
            //这是防止控制UI时钩子的响应
            if (nCode >= 0 && _isControlGotFocus)
            {
                switch (wParam)
                {
                    // Key code 8 is Backspace. For the two accepted lParam values it is sent
                    // straight to the search TextBox as a WM_CHAR message and reported as handled.
                    case 8:
                        if (nCode == 0 && (lParam == 0x000E0001 || lParam == 0x400E0001))//back copy
                        {
                            SafeNativeMethods.SendMessage(this.txtContentTextSearchKeyword.TextBox.Handle, Win32Hook.WM_CHAR, new IntPtr(wParam), new IntPtr(lParam));
                            return 1;
                        }
                        break;
                    // Key code 13 is Enter. Focus returns to the search box and 0 is still
                    // returned, so the key carries on normally.
                    case 13:
                        txtContentTextSearchKeyword.Focus();
                        break;
                }

            }

            return 0;
        }
        
        private void richTextBoxMailTextBody_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Nothing happens when no handler is attached.
            if (EventRequestOpenConversationHandler != null)
            {
                EventRequestOpenConversationHandler(this);
            } 
        }       

        private void richTextBoxMailTextBody_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            // Only links that GetOpenableLink accepts are passed to the shell; anything else is
            // ignored without a message.
            Uri link = GetOpenableLink(e.LinkText);
            if (link != null)
            {
                System.Diagnostics.Process.Start(link.AbsoluteUri);
            }
        }

        private static Uri GetOpenableLink(string linkText)
        {
            if (string.IsNullOrEmpty(linkText))
            {
                return null;
            }
            string text = linkText.Trim();
            Uri uri;
            if (!Uri.TryCreate(text, UriKind.Absolute, out uri)
                && text.StartsWith("www.", StringComparison.OrdinalIgnoreCase))
            {
                Uri.TryCreate(Uri.UriSchemeHttp + Uri.SchemeDelimiter + text, UriKind.Absolute, out uri);
            }
            if (uri == null)
            {
                return null;
            }
            if (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps
                || uri.Scheme == Uri.UriSchemeMailto || uri.Scheme == Uri.UriSchemeFtp)
            {
                return uri;
            }
            return null;
        }      

        /// <summary>
        /// Any edit to the keyword restarts the search at index 0 with the match count cleared. The
        /// clear button shows only while there is text.
        /// </summary>
        private void TextContentText_TextChanged(object sender, System.EventArgs e)
        {
            nfindedTextTime = 0;
            nfindedPostion = 0;
            if (string.IsNullOrEmpty(this.txtContentTextSearchKeyword.TextBox.Text))
            {
                this.txtContentTextSearchKeyword.ButtonCustom2.Visible = false;
                return;
            }
            this.txtContentTextSearchKeyword.ButtonCustom2.Visible = true;
        }

        /// <summary>
        /// nfindedTextTime counts matches since the keyword last changed. nfindedPostion is the
        /// index where the next Find starts, or -1 right after a search ran past the last match.
        /// </summary>
        private int nfindedTextTime = 0;
        private int nfindedPostion = 0;

        private void txtContentTextSearchKeyword_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
            	queryContentText();
            }
            // After a miss that followed earlier matches the position is -1; resetting it to 0
            // makes the next search wrap to the top.
            if (nfindedPostion == -1)
            {
                nfindedPostion = 0;
            }
        }

        private void richTextBoxMailTextBody_KeyDown(object sender, KeyEventArgs e)
        {
            // F5 or Enter inside the text body repeats the search, so the user can step through
            // matches without going back to the search box.
            if (e.KeyCode == Keys.F5 || e.KeyCode == Keys.Return)
            {
                queryContentText();
            }

            if (nfindedPostion == -1)
            {
                nfindedPostion = 0;
            }
        }

        private void txtContentTextSearchKeyword_ButtonCustomClick(object sender, EventArgs e)
        {
            queryContentText();
            if (nfindedPostion == -1)
            {
                nfindedPostion = 0;
            }
        }

        private void txtContentTextSearchKeyword_ButtonCustom2Click(object sender, EventArgs e)
        {
            // Clearing the text also fires TextContentText_TextChanged, which resets both counters
            // and hides this button.
            this.txtContentTextSearchKeyword.TextBox.Text = string.Empty;
            try
            {
                nfindedPostion = 0;
            }
            catch (Exception)
            {
            }
            
        }
        

        /// <summary>
        /// Finds the next occurrence of the keyword from nfindedPostion, selects it, scrolls to it
        /// and moves the start past the match. Example: with body "abcabc" and keyword "bc", the
        /// first call finds 1 and sets the start to 3, the second finds 4 and sets it to 6, and the
        /// third gets -1. Returns without action when no conversation is shown, the body is empty
        /// or the keyword is empty.
        /// </summary>
        private void queryContentText()
        {
            if (!this._isConversation)
            {
                return;
            }

            if (String.IsNullOrEmpty(this.richTextBoxMailTextBody.Text))
            {
                return;
            }

            if (String.IsNullOrEmpty(txtContentTextSearchKeyword.TextBox.Text))
            {
                return;
            }
           
            this.nfindedPostion = richTextBoxMailTextBody.Find(txtContentTextSearchKeyword.TextBox.Text, 
                this.nfindedPostion, 
                RichTextBoxFinds.None);
            // Find returns -1 on no match. A message appears only if this keyword never matched;
            // otherwise the -1 is left for the caller to turn into 0, which gives wrap-around.
            if (nfindedPostion < 0)
            {
                nfindedPostion = -1;
                if (nfindedTextTime == 0)
                {
                    // The message027 resource is used as a format string, filled with the keyword
                    // through String.Format.
                    DevComponents.DotNetBar.MessageBoxEx.Show(String.Format(ResourceUtils.GetMessage("message027").Trim(), txtContentTextSearchKeyword.TextBox.Text), ResourceUtils.GetMessage("prompt"),
                                                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    richTextBoxMailTextBody.SelectionLength = 0;
                    nfindedPostion = 0;
                }
                return;
            }
             
            this.nfindedTextTime++;
            richTextBoxMailTextBody.Select(nfindedPostion, txtContentTextSearchKeyword.TextBox.Text.Length);
            richTextBoxMailTextBody.ScrollToCaret();
            nfindedPostion += txtContentTextSearchKeyword.TextBox.Text.Length;
            // Focus moves to the body so the selection is visible and F5 or Enter there continues
            // the search.
            richTextBoxMailTextBody.Focus();
        }

        private void contextMenuStripContent_Opening(object sender, CancelEventArgs e)
        {
            // Reply All is hidden each time the menu opens, whatever the designer set.
            replyAllToolStripMenuItem.Visible = false;
            if (!this._isConversation)
            {
                // Without a conversation the menu does not open at all.
                e.Cancel = true;
                return;
            }

            // The copy item's caption matches what copySelectionToolStripMenuItem_Click will do:
            // copy the selection, or all text when nothing is selected.
            if (richTextBoxMailTextBody.SelectedText != "")
            {
                copySelectionToolStripMenuItem.Text = ResourceUtils.GetMessage("copySelection");
            }
            else
            {
                copySelectionToolStripMenuItem.Text = ResourceUtils.GetMessage("copyAllText");
            }

            delConversationToolStripMenuItem.Enabled = _isConversation;
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (EventRequestOpenConversationHandler != null)
            {
                EventRequestOpenConversationHandler(this);
            }
        }

        private void delConversationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (EventRequestDelConversationHandler != null)
            {
                EventRequestDelConversationHandler(this);
            }
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Print();
        }

        private void copySelectionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Clipboard.Clear runs first in both branches, so the clipboard holds only this copy.
            if (richTextBoxMailTextBody.SelectedText != "")
            {
                Clipboard.Clear();
                richTextBoxMailTextBody.Copy();
            }
            else
            {
                Clipboard.Clear();
                // With no selection, the whole text is selected for Copy and the selection is then
                // collapsed, so the view ends up unselected.
                richTextBoxMailTextBody.SelectAll();
                richTextBoxMailTextBody.Copy();
                richTextBoxMailTextBody.SelectionLength = 0;
                richTextBoxMailTextBody.AppendText(string.Empty);
            }
        }
        #region print
        /// <summary>
        /// Character index where the next printed page starts, shared between BeginPrint and
        /// PrintPage.
        /// </summary>
        private int checkPrint;
        private void printDocument1_BeginPrint(object sender, PrintEventArgs e)
        {
            // Reset at the start of each print job, so a preview followed by a real print both
            // begin at the first character.
            checkPrint = 0;
        }

        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Print the contents of the RichTextBox. The return value of the Print method
            // is the character index of the last character on the page.
            // If there is more text to print, PrintPage is fired again.

            checkPrint = this.richTextBoxMailTextBody.Print(checkPrint, this.richTextBoxMailTextBody.TextLength, e);

            // Pages continue while the returned index is short of the text length. For a
            // 5000-character body that fits 2000 characters per page, pages end at 2000, 4000 and
            // 5000, giving three pages.
            if (checkPrint < this.richTextBoxMailTextBody.TextLength)
            {
                e.HasMorePages = true;
            }
            else
            {
                e.HasMorePages = false;
            }
        }
        #endregion



        #region public interface
        /// <summary>
        /// 加载一条会话
        /// </summary>
        public void Load(string value)
        {
            // Emptying the keyword box fires TextChanged, which resets the search counters.
            // IsConversation is not changed here; callers set it separately.
            this.richTextBoxMailTextBody.Text = value;
            this.txtContentTextSearchKeyword.TextBox.Text = string.Empty;
        }

        /// <summary>
        /// 打印
        /// </summary>
        public void Print()
        {
            try
            {
                // The preview dialog is bound to printDocument1, so showing it runs BeginPrint and
                // PrintPage. Any exception shows message023 instead.
                printPreviewDialog1.ShowDialog();
            }
            catch (System.Exception)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show(ResourceUtils.GetMessage("message023"), ResourceUtils.GetMessage("prompt"),
                  MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Gate for search and the context menu; callers set it through IsConversation and Rest
        /// clears it.
        /// </summary>
        private bool _isConversation = false;

        /// <summary>
        /// 是否显示会话
        /// </summary>
        public bool IsConversation
        {
            get
            {
                return _isConversation;
            }
            set
            {
                _isConversation = value;
            }
        }

        /// <summary>
        /// 重置浏览器
        /// </summary>
        public void Rest()
        {
            // The flag is cleared first, so search and the context menu stay off for the reset
            // view.
            _isConversation = false;

            string applicationPath =ConfigHelper.GetApplicationPath();
            string filePath = Path.Combine(applicationPath, "Licensing.rtf");
            // Licensed.rtf is chosen when ProjectUtils.IsActived() returns true, otherwise
            // Licensing.rtf, both from the application path. If the chosen file is missing, the
            // previous text stays.
            if (ProjectUtils.IsActived())
            {
                filePath = Path.Combine(applicationPath, "Licensed.rtf");
            }
            if (System.IO.File.Exists(filePath))
            {
                richTextBoxMailTextBody.LoadFile(filePath);
            }
        }
        #endregion
    }
}
