/*
 * Shows one mail conversation in a window: its HTML body in an embedded browser, its participants
 * and attachments in two checkable lists, and forward, export, print and find-in-page actions. The
 * Shown event calls loadConversation, which fills both lists from the Conversation passed to the
 * constructor and navigates the browser to the conversation's HTML file. Links clicked inside the
 * page come back through the Navigating handler, which opens attachments or related mails through
 * the ConversationMessageManager's RdoMailManager and hands web and mail links to the shell.
 * Forward reads the checked rows' Tag objects, so each row's Tag must hold its Participant or
 * Attachment. Column clicks re-sort the attachments through sortAttachments, which keeps its state
 * in the sort and currentCol fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using GarneVo.ControlsLib;
using GarneVo.DataSource;
using GarneVo.Utils;
using GarneVo.Utils.Helper;
using ElteLor.Properties;
using mshtml;

namespace ElteLor.MessageManager
{
    /// <summary>
    /// 显示Conversation的窗口
    /// </summary>
    [ComVisible(true)]
    public class ConversationForm : Office2007Form
    {
        private Conversation _currentConversation;
        private ConversationMessageManager _messageManager;
        private IconListManager _iconListManager;

        private ImageList _smallImageList = new ImageList();
        /// <summary>
        /// Text range the find-in-page commands search in; each search rebuilds it from the current
        /// selection or from the whole body, and the clear button resets it to the whole body.
        /// </summary>
        private IHTMLTxtRange searchRange = null;
        /// <summary>
        /// Count of matches found since the keyword last changed; zero makes a failed search report
        /// not-found, and any other value makes it wrap to the top instead.
        /// </summary>
        private int nfindedHtmlTime = 0;

        private bool blnClickChecked = false;
        /// <summary>
        /// Direction flag handed to the attachment comparer; it flips on every sortAttachments call
        /// whatever the column, so clicking a new column continues from the last state rather than
        /// restarting.
        /// </summary>
        private bool sort = false;//sort flag
        /// <summary>
        /// Index of the column currently sorted and shaded, or -1 before the first sort;
        /// sortAttachments uses it to clear the old header image and shading.
        /// </summary>
        private int currentCol = -1;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.WebBrowser webBrowserConversation;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private DevComponents.DotNetBar.Controls.ListViewEx lvParticipants;
        private GarneVo.ControlsLib.CustomListView lvAttachments;
        private DevComponents.DotNetBar.LabelX lblConversationSubject;
        private DevComponents.DotNetBar.Bar barAction;
        private DevComponents.DotNetBar.ButtonItem btnForward;
        private DevComponents.DotNetBar.ButtonItem btnClose;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel lblStatus;
        private System.Windows.Forms.ToolStripProgressBar pbStatus;
        private System.Windows.Forms.ColumnHeader columnFileName;
        private DevComponents.DotNetBar.Controls.CheckBoxX chkAllAttachments;
        private DevComponents.DotNetBar.Controls.CheckBoxX chkAllParticipants;
        private DevComponents.DotNetBar.ButtonItem btnExport;
        private DevComponents.DotNetBar.ButtonItem btnPrint;
        private DevComponents.DotNetBar.ButtonX btnSearchContentHtml;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private DevComponents.DotNetBar.Bar barSearchHtmlContent;
        private DevComponents.DotNetBar.TextBoxItem txtContentHtmlSearchKeyword;
        private System.Windows.Forms.ColumnHeader columnReceived;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ColumnHeader columnSizString;

        /// <summary>
        /// Keeps the conversation and manager for the handlers; nothing is loaded here, because the
        /// lists and browser are filled when the form is first shown.
        /// </summary>
        public ConversationForm(Conversation currentConversation, ConversationMessageManager messageManager)
        {
            InitializeComponent();
            this._currentConversation = currentConversation;

            this._messageManager = messageManager;

            // Exposes this form to scripts in the loaded page; WebBrowser requires that object to
            // be COM-visible, hence the ComVisible attribute on the class.
            webBrowserConversation.ObjectForScripting = this;

            // The attachment list takes its icons from this image list through IconListManager;
            // the two arrows are appended below in the order up, down, and sortAttachments sets
            // header ImageIndex 0 or 1 on this same list.
            _iconListManager = new IconListManager(_smallImageList, IconReader.IconSize.Large);
            _smallImageList.ColorDepth = ColorDepth.Depth32Bit;
            _smallImageList.ImageSize = new Size(16, 16);
            _smallImageList.Images.Add(Properties.Resources.bullet_arrow_up);
            _smallImageList.Images.Add(Properties.Resources.bullet_arrow_down);
            lvAttachments.SmallImageList = _smallImageList;

            // These handlers attach to the inner TextBox so Enter starts a search and typing
            // resets the match count and shows or hides the clear button.
            txtContentHtmlSearchKeyword.TextBox.KeyPress += new KeyPressEventHandler(txtContentHtmlSearchKeyword_KeyPress);
            txtContentHtmlSearchKeyword.TextBox.TextChanged += new EventHandler(TextContentHtml_TextChanged);
        }

        /// <summary>
        /// Restores the saved window position; a failure is shown to the user and the form still
        /// loads.
        /// </summary>
        private void ConversationForm_Load(object sender, EventArgs e)
        {
            try
            {
                ProjectUtils.LoadFormPosition(this);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        /// <summary>
        /// Fills the window synchronously on the UI thread; the status text and marquee bar frame
        /// that work.
        /// </summary>
        private void ConversationForm_Shown(object sender, EventArgs e)
        {
            lblStatus.Text = "Loading...";
            pbStatus.Visible = true;

            loadConversation();

            lblStatus.Text = "Ready";
            pbStatus.Visible = false;
        }

        /// <summary>
        /// Saves the window position; errors are caught and shown instead of cancelling the close.
        /// </summary>
        private void ConversationForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                ProjectUtils.SaveFormPosition(this);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        /// <summary>
        /// Routes every navigation from the page. cid: links are cancelled and matched by path
        /// against each attachment's FileMD5 text; outlook: links are matched against related mail
        /// EntryIDs and opened as mail. Any other target is allowed only while the browser still
        /// shows about:blank, which lets the first load of the conversation file through; after
        /// that it is cancelled and only http, https and mailto URLs go to Process.Start. The
        /// finally block restores the cursor on every path, including the early returns.
        /// </summary>
        private void webBrowserConversation_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            try
            {
                //如果WebBrowser控件对html中CID的图像进行处理，可能会出现CanceEvent异常而导致本功能无法正常运行
                if (string.Equals(e.Url.Scheme, "cid", StringComparison.CurrentCultureIgnoreCase))
                {
                    Hourglass(true);
	                e.Cancel = true;

                    // If no attachment matches the path, the navigation stays cancelled and
                    // nothing opens.
                    foreach (ListViewItem item in lvAttachments.Items)
                    {
                        Attachment attachment = (Attachment)item.Tag;
                        if (e.Url.AbsolutePath == attachment.FileMD5.ToString())
                        {
                            OpenAttachment(item);
                            return;
                        }
                    }
                }
                else if (string.Equals(e.Url.Scheme, "outlook", StringComparison.CurrentCultureIgnoreCase))
                {
                    Hourglass(true);
	                e.Cancel = true;

                    foreach (RelatedEmail email in this._currentConversation.RelatedEmails)
                    {
                        // Only the first mail with a matching EntryID is opened; if opening
                        // throws, a prompt is shown and the handler returns.
                        if (email.EntryID.Equals(e.Url.AbsolutePath))
                        {
                            try
                            {
                                this._messageManager.RdoMailManager.OpenRdoMail(email.EntryID, email.StoreID);
                            }
                            catch
                            {
                                MessageBoxEx.Show(ResourceUtils.GetMessage("message012"), ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                            
                            break;
                        }
                    }
                }
                else
                {
                    // The designer sets Url to about:blank, so the Navigate from loadConversation
                    // passes here; once the file is loaded, every later link is cancelled in the
                    // browser.
                    if (webBrowserConversation.Url.ToString() != "about:blank")
                    {
                        e.Cancel = true;
                        if (IsExternalLink(e.Url))
                        {
                            System.Diagnostics.Process.Start(e.Url.ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
            finally
            {
                Hourglass(false);
            }
        }

        /// <summary>
        /// True only for http, https and mailto, the schemes passed to the shell; other schemes
        /// such as file or javascript are cancelled without opening anything.
        /// </summary>
        private static bool IsExternalLink(Uri url)
        {
            return url.Scheme == Uri.UriSchemeHttp
                || url.Scheme == Uri.UriSchemeHttps
                || url.Scheme == Uri.UriSchemeMailto;
        }

        /// <summary>
        /// Collects the checked attachments and participants from their row Tags and passes them,
        /// with the conversation's subject, AEMCount, HTML and embedded images, to the manager's
        /// forward method. Unchecked rows are left out, so with nothing checked, empty collections
        /// are sent.
        /// </summary>
        private void btnForward_Click(object sender, EventArgs e)
        {
            try
            {
                lblStatus.Text = ResourceUtils.GetMessage("message013");
                pbStatus.Visible = true;

                ParticipantCollection _participants = new ParticipantCollection();
                AttachmentCollection _attachments = new AttachmentCollection();
                ListViewItem item;

                foreach (var subItem in lvAttachments.CheckedItems)
                {
                    item = (ListViewItem)subItem;
                    _attachments.Add((Attachment)item.Tag);
                }

                foreach (var subItem in lvParticipants.CheckedItems)
                {
                    item = (ListViewItem)subItem;
                    _participants.Add((Participant)item.Tag);
                }

                _messageManager.FowaredConversationMessage(_currentConversation.ConversationSubject,
                    _currentConversation.AEMCount, _currentConversation.ConversationHtmlContent, _attachments,
                    _currentConversation.EmbedImages,
                    _participants, _currentConversation);

                lblStatus.Text = "Ready";
                pbStatus.Visible = false;
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }

        }

        /// <summary>
        /// Printing goes through the browser's own preview dialog, so it prints the page as
        /// rendered.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                webBrowserConversation.ShowPrintPreviewDialog();
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        /// <summary>
        /// Hands the whole conversation to the manager's save method, with the busy status shown
        /// meanwhile.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                lblStatus.Text = ResourceUtils.GetMessage("message013");
                pbStatus.Visible = true;

                ParticipantCollection _participants = new ParticipantCollection();
                AttachmentCollection _attachments = new AttachmentCollection();
                ListViewItem item;

                foreach (var subItem in lvAttachments.CheckedItems)
                {
                    item = (ListViewItem)subItem;
                    _attachments.Add((Attachment)item.Tag);
                }

                foreach (var subItem in lvParticipants.CheckedItems)
                {
                    item = (ListViewItem)subItem;
                    _participants.Add((Participant)item.Tag);
                }

                this._messageManager.SaveConversationMessage(_currentConversation);

                lblStatus.Text = "Ready";
                pbStatus.Visible = false;
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Setting Checked on each row mirrors the master box onto every participant.
        /// </summary>
        private void chkAllParticipants_CheckedChanged(object sender, EventArgs e)
        {
            foreach (ListViewItem item in lvParticipants.Items)
            {
                item.Checked = chkAllParticipants.Checked;
            }
        }

        private void chkAllAttachments_CheckedChanged(object sender, EventArgs e)
        {
            foreach (ListViewItem item in lvAttachments.Items)
            {
                item.Checked = chkAllAttachments.Checked;
            }
        }

        /// <summary>
        /// Opens only the first selected row; with nothing selected, the double-click is ignored.
        /// </summary>
        private void lvAttachments_DoubleClick(object sender, EventArgs e)
        {
            if (lvAttachments.SelectedItems.Count <= 0)
                return;

            OpenAttachment(lvAttachments.SelectedItems[0]);
        }

        private void lvAttachments_Resize(object sender, System.EventArgs e)
        {
            // The three columns share the list width less 20 pixels at 40, 30 and 20 percent; a
            // width of 520 gives 200, 150 and 100.
            columnFileName.Width = Convert.ToInt32((lvAttachments.Width - 20) * 0.4);
            columnReceived.Width = Convert.ToInt32((lvAttachments.Width - 20) * 0.3);
            columnSizString.Width = Convert.ToInt32((lvAttachments.Width - 20) * 0.2);
        }

        /// <summary>
        /// 载入会话
        /// </summary>
        private void loadConversation()
        {
            // Fills the form from _currentConversation: subject label, browser navigation when an
            // HTML path is set, one checkable row per participant and per attachment, an initial
            // sort, then item counts on the select-all boxes. A null Participants or Attachments
            // collection just leaves that list empty.
            this.lblConversationSubject.Text = this._currentConversation.ConversationSubject;

            if (!string.IsNullOrEmpty(this._currentConversation.ConversationHtmlFilePath))
            {
                this.webBrowserConversation.Navigate(this._currentConversation.ConversationHtmlFilePath);
            }

            ListViewItem itemParticipant;
            if (this._currentConversation.Participants != null)
            {
                foreach (Participant participant in this._currentConversation.Participants)
                {
                    itemParticipant = new ListViewItem();
                    itemParticipant.Tag = participant;
                    itemParticipant.Text = participant.DisplayName;
                    itemParticipant.SubItems.Add("");
                    
                    if (participant.Emails != null)
                    {
                        // Each non-empty address is trimmed and added on its own line; an Emails
                        // list whose addresses are all empty leaves the tooltip blank, while a
                        // null list shows the placeholder text.
                        foreach (ParticipantEmailAddress item in participant.Emails)
                        {
                            if (string.IsNullOrEmpty(item.Address))
                                continue;

                            itemParticipant.ToolTipText += item.Address.Trim() + "\r\n";
                        }
                    }

                    else
                    {
                        itemParticipant.ToolTipText = "No Email Address";
                    }
                    
                    this.lvParticipants.Items.Add(itemParticipant);
                }
            }

            Attachment attachment;
            string attachmentToolTip;
            if (this._currentConversation.Attachments != null)
            {
                foreach (Attachment att in this._currentConversation.Attachments)
                {
                    attachment = att;
                    itemParticipant = new ListViewItem();

                    // ImageIndex comes from IconListManager for this file name and points into the
                    // same image list as the header arrows.
                    itemParticipant.ImageIndex = this._iconListManager.AddFileIcon(attachment.FileName);
                    itemParticipant.Tag = attachment;

                    itemParticipant.Text = attachment.FileName;

                    attachmentToolTip = attachment.FileName + "\r\n";
                    if (attachment.parentRelatedEmail.SendName != null || attachment.parentRelatedEmail.SendEmailAddress != "")
                    {
                        if (attachment.parentRelatedEmail.SendName == null)
                        {
                            attachmentToolTip += "From: " + attachment.parentRelatedEmail.SendEmailAddress + "\r\n";
                        }
                        else
                        {
                            attachmentToolTip += "From: " + attachment.parentRelatedEmail.SendName +
                                                 (attachment.parentRelatedEmail.SendEmailAddress != ""
                                                      ? " <" + attachment.parentRelatedEmail.SendEmailAddress + ">"
                                                      : "") +
                                                 "\r\n";
                        }
                    }


                    // An empty subject is shown as <Empty> so the line is never blank.
                    attachmentToolTip += "Subject: " + (attachment.parentRelatedEmail.Subject != "" ? attachment.parentRelatedEmail.Subject : "<Empty>") + "\r\n";
                    attachmentToolTip += "Received: " + attachment.parentRelatedEmail.ReceivedTime + "\r\n";
                    itemParticipant.ToolTipText = attachmentToolTip;

                    // Subitem order must match the columns: 1 holds the received time, sorted as a
                    // date, and 2 the formatted size, with the raw FileSize kept in its Tag next
                    // to the display text.
                    itemParticipant.SubItems.Add(attachment.parentRelatedEmail.ReceivedTime.ToString());
                    itemParticipant.SubItems.Add(ProjectUtils.FormatFileSize(attachment.FileSize));
                    itemParticipant.SubItems[2].Tag = attachment.FileSize;

                    itemParticipant.Tag = attachment;

                    this.lvAttachments.Items.Add(itemParticipant);
                }

                // Applies the conversation's saved order on the received column. Each
                // sortAttachments call flips the sort flag, so ByASC makes one call (flag true,
                // header image 0) and ByDESC makes two (flag false, header image 1). Any other
                // sort type keeps the insertion order.
                if (lvAttachments.Items != null && lvAttachments.Items.Count > 0)
                {
                    switch (_currentConversation.AemSortType)
                    {
                        case Conversation.AEMSortWay.ByASC:
                            sortAttachments(1);
                            break;
                        case Conversation.AEMSortWay.ByDESC:
                            sortAttachments(1);
                            sortAttachments(1);
                            break;
                    }
                }
            }

            // The count is appended to the box's existing text, so a label All with 3 rows becomes
            // "All (3)"; this runs once per form because Shown fires once.
            if (lvParticipants.Items != null)
                chkAllParticipants.Text = chkAllParticipants.Text + " (" + lvParticipants.Items.Count + ")";

            if (lvAttachments.Items != null)
                chkAllAttachments.Text = chkAllAttachments.Text + " (" + lvAttachments.Items.Count + ")";
        }

        /// <summary>
        /// Asks the mail manager to open the attachment from its parent mail, found by EntryID,
        /// StoreID, the file's MD5 and its name. A false result shows the prompt; a COMException
        /// falls back to opening the parent mail itself, and any other error, or a failure of that
        /// fallback, is shown.
        /// </summary>
        private void OpenAttachment(ListViewItem listItem)
        {
            Attachment attachment = (Attachment)listItem.Tag;

	        try
	        {
                // 尝试直接打开附件
		        if(!this._messageManager.RdoMailManager.OpenAttachment(attachment.parentRelatedEmail.EntryID,
                    attachment.parentRelatedEmail.StoreID, attachment.FileMD5, attachment.FileName))
		        {
                    MessageBoxEx.Show(ResourceUtils.GetMessage("message012"),
                        ResourceUtils.GetMessage("prompt"),
                     MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			        return;
		        }
	        }
	        catch (COMException)
	        {
                try
                {
                    string entryID = attachment.parentRelatedEmail.EntryID;
                    var storeID = attachment.parentRelatedEmail.StoreID;
                    this._messageManager.RdoMailManager.OpenRdoMail(entryID, storeID);
                }
                catch (Exception ex)
                {
                    Errors.Show(ex);
                }
            }
	        catch (Exception ex)
	        {
		        Errors.Show(ex);
	        }
        }

        /// <summary>
        /// Sets the wait or default cursor; any exception is swallowed, so cursor changes never
        /// interrupt the caller.
        /// </summary>
        private void Hourglass(bool show)
        {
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
            catch { }
        }

        #region Html文本框内容查找

        /// <summary>
        /// Shows or hides the search bar; the keyword and search state are kept while it is hidden.
        /// </summary>
        private void btnSearchContentHtml_Click(object sender, EventArgs e)
        {
            this.barSearchHtmlContent.Visible = !this.barSearchHtmlContent.Visible;
        }

        /// <summary>
        /// Any edit restarts the match count, so the next miss reports not-found instead of
        /// wrapping; the clear button shows only while there is text.
        /// </summary>
        private void TextContentHtml_TextChanged(object sender, EventArgs e)
        {
            nfindedHtmlTime = 0;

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
            // Char 13 is the carriage return sent by the Enter key.
            if (e.KeyChar == (char)13)
            {
                searchcontetHtml();
            }
        }

        private void txtContentHtmlSearchKeyword_ButtonCustomClick(object sender, EventArgs e)
        {
            searchcontetHtml();
        }

        /// <summary>
        /// Clears the keyword, which also fires TextChanged and resets the count, then drops the
        /// page selection and rebuilds the range over the whole body so the next search starts from
        /// the top.
        /// </summary>
        private void txtContentHtmlSearchKeyword_ButtonCustom2Click(object sender, EventArgs e)
        {
            this.txtContentHtmlSearchKeyword.TextBox.Text = string.Empty;

            IHTMLDocument2 doc = (IHTMLDocument2)webBrowserConversation.Document.DomDocument;
            IHTMLBodyElement body = (IHTMLBodyElement)doc.body;
            searchRange = body.createTextRange();

            doc.selection.empty();

            this.webBrowserConversation.Focus();
        }

        /// <summary>
        /// Finds the next occurrence of the keyword in the page. With a selection present, the
        /// search starts one character after the selection's start, so the selected match is
        /// skipped; otherwise it searches the whole body from the top. Example: a keyword found
        /// three times, then a fourth Enter misses with the count at 3, so the selection is cleared
        /// and the range is set on the first match; the next Enter, with no selection, finds and
        /// selects that first match again.
        /// </summary>
        private void searchcontetHtml()
        {
            // There is nothing to search before the page has content.
            if (string.IsNullOrEmpty(this.webBrowserConversation.DocumentText))
                return;

            IHTMLDocument2 doc = (IHTMLDocument2)webBrowserConversation.Document.DomDocument;
            string strPat = this.txtContentHtmlSearchKeyword.TextBox.Text;

            if (strPat == "")
                return;

            // A selection type of none means nothing is selected; any other value is a previous
            // match or a selection the user made.
            if (doc.selection.type.ToLower() != "none")
            {
                //如果用户在搜索过程中改变了文档的选择区域，则应使用该区域作为搜索的起点
                searchRange = (IHTMLTxtRange)doc.selection.createRange();
                // Collapsing to the start and moving on by one character makes findText skip the
                // match that is currently selected, while still finding one that begins right
                // after it.
                searchRange.collapse(true);
                searchRange.moveStart("character", 1);
            }
            else
            {
                IHTMLBodyElement body = (IHTMLBodyElement)doc.body;
                searchRange = body.createTextRange();
            }

            // The arguments ask for a forward search with no match flags.
            if (searchRange.findText(strPat, 1, 0))
            {
                searchRange.select();
                nfindedHtmlTime++;
            }
            else
            {
                if (nfindedHtmlTime == 0)
                {
                    MessageBoxEx.Show(string.Format(ResourceUtils.GetMessage("message027"), this.txtContentHtmlSearchKeyword.TextBox.Text)
                            , ResourceUtils.GetMessage("prompt")
                            , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    doc.selection.empty();
                }
                else
                {
                    searchRange = null;
                    doc.selection.empty();

                    IHTMLBodyElement body = (IHTMLBodyElement)doc.body;
                    searchRange = body.createTextRange();
                    searchRange.findText(strPat, 1, 0);
                }
            }

            // Focus returns to the keyword box so Enter can be pressed again.
            this.txtContentHtmlSearchKeyword.Focus();
        }
        #endregion

        private void lvParticipants_MouseClick(object sender, MouseEventArgs e)
        {
            // Toggles the row found 17 pixels left of the click point, so a click on a row, not
            // only on its box, flips its check state.
            ListViewItem item = this.lvParticipants.GetItemAt(e.X - 17, e.Y);
            if (item != null)
            {
                item.Checked = !item.Checked;
            }
        }

        private void lvAttachments_MouseClick(object sender, MouseEventArgs e)
        {
            ListViewItem item = this.lvAttachments.GetItemAt(e.X - 17, e.Y);
            if (item != null)
            {
                item.Checked = !item.Checked;
            }
        }

        private void lvAttachments_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Clicks on an empty list are ignored, because sortAttachments records the column only
            // inside its row loop.
            if (lvAttachments.Items == null || lvAttachments.Items.Count == 0)
                return;

            sortAttachments(e.Column);
        }

        /// <summary>
        /// Sorts the attachments by one column and marks it. The shared sort flag flips on each
        /// call and is passed to ListViewItemComparer with a column type: 1 as a date, 2 as a
        /// number, any other as a string. The header gets image 0 when the flag turns true and
        /// image 1 when it turns false; the previous column's header image and shading are cleared
        /// first.
        /// </summary>
        private void sortAttachments(int columnIndex)
        {
            string down = '▼'.ToString().PadLeft(4, ' ');
            string up = '▲'.ToString().PadLeft(4, ' ');

            //recover old column's head
            if (currentCol != -1)
            {
                lvAttachments.Columns[currentCol].ImageIndex = -1;
            }

            var header = "";
            if (!sort)//new listview, items sort by ASC & highlight new column
            {
                sort = true;
                header = lvAttachments.Columns[columnIndex].Text.TrimEnd(new char[] { '▼', '▲', ' ' }); ;
                lvAttachments.Columns[columnIndex].ImageIndex = 0;
            }
            else if (sort)
            {
                sort = false;
                header = lvAttachments.Columns[columnIndex].Text.TrimEnd(new char[] { '▼', '▲', ' ' });
                lvAttachments.Columns[columnIndex].ImageIndex = 1;
            }

            if (columnIndex == 1)
            {
                lvAttachments.ListViewItemSorter = new ListViewItemComparer(columnIndex, ListViewItemComparer.ColumnTypes.DataTime, sort);
            }
            else if (columnIndex == 2)
            {
                // If building the number comparer fails, the error is shown and the previous
                // sorter stays in place for Sort.
                try
                {
                    lvAttachments.ListViewItemSorter = new ListViewItemComparer(columnIndex, ListViewItemComparer.ColumnTypes.Number, sort);
                }
                catch (Exception ex)
                {
                    Errors.Show(ex);
                }
            }
            else
            {
                lvAttachments.ListViewItemSorter = new ListViewItemComparer(columnIndex, ListViewItemComparer.ColumnTypes.String, sort);
            }

            lvAttachments.Sort();

            int totalCount = this.lvAttachments.Items.Count;
            // UseItemStyleForSubItems must be false for a subitem's BackColor to show; the old
            // column is reset to white before the new one is shaded.
            if (currentCol != -1)
            {
                for (int i = 0; i < totalCount; i++)
                {
                    lvAttachments.Items[i].UseItemStyleForSubItems = false;
                    lvAttachments.Items[i].SubItems[currentCol].BackColor = Color.White;
                }
            }


            // currentCol is set inside this loop, so it changes only when there is at least one
            // row.
            for (int i = 0; i < totalCount; i++)
            {
                lvAttachments.Items[i].UseItemStyleForSubItems = false;
                lvAttachments.Items[i].SubItems[columnIndex].BackColor = Color.WhiteSmoke;

                currentCol = columnIndex;
            }
        }

        /// <summary>
        /// When disposing explicitly, releases the designer container's components, then the base
        /// form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout: one split holds the participant and attachment lists, each with a green
        /// select-all box; beside it the browser shares a panel with the subject bar and the search
        /// bar. The browser starts at about:blank with script errors suppressed, which the
        /// Navigating handler depends on, and the search box accepts at most 20 characters.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConversationForm));
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.lvParticipants = new DevComponents.DotNetBar.Controls.ListViewEx();
            this.chkAllParticipants = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.lvAttachments = new GarneVo.ControlsLib.CustomListView();
            this.columnFileName = new System.Windows.Forms.ColumnHeader();
            this.columnReceived = new System.Windows.Forms.ColumnHeader();
            this.columnSizString = new System.Windows.Forms.ColumnHeader();
            this.chkAllAttachments = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.webBrowserConversation = new System.Windows.Forms.WebBrowser();
            this.barSearchHtmlContent = new DevComponents.DotNetBar.Bar();
            this.txtContentHtmlSearchKeyword = new DevComponents.DotNetBar.TextBoxItem();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.lblConversationSubject = new DevComponents.DotNetBar.LabelX();
            this.btnSearchContentHtml = new DevComponents.DotNetBar.ButtonX();
            this.barAction = new DevComponents.DotNetBar.Bar();
            this.btnForward = new DevComponents.DotNetBar.ButtonItem();
            this.btnExport = new DevComponents.DotNetBar.ButtonItem();
            this.btnPrint = new DevComponents.DotNetBar.ButtonItem();
            this.btnClose = new DevComponents.DotNetBar.ButtonItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.pbStatus = new System.Windows.Forms.ToolStripProgressBar();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barSearchHtmlContent)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barAction)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer2
            // 
            this.splitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.splitContainer1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.webBrowserConversation);
            this.splitContainer2.Panel2.Controls.Add(this.barSearchHtmlContent);
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer3);
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.lvParticipants);
            this.splitContainer1.Panel1.Controls.Add(this.chkAllParticipants);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.lvAttachments);
            this.splitContainer1.Panel2.Controls.Add(this.chkAllAttachments);
            // 
            // lvParticipants
            // 
            resources.ApplyResources(this.lvParticipants, "lvParticipants");
            this.lvParticipants.AutoArrange = false;
            this.lvParticipants.Border.BorderColor = System.Drawing.Color.Transparent;
            this.lvParticipants.Border.BorderColor2 = System.Drawing.Color.Transparent;
            this.lvParticipants.Border.Class = "ListViewBorder";
            this.lvParticipants.CheckBoxes = true;
            this.lvParticipants.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvParticipants.Name = "lvParticipants";
            this.lvParticipants.ShowItemToolTips = true;
            this.lvParticipants.UseCompatibleStateImageBehavior = false;
            this.lvParticipants.View = System.Windows.Forms.View.List;
            this.lvParticipants.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lvParticipants_MouseClick);
            // 
            // chkAllParticipants
            // 
            this.chkAllParticipants.BackColor = System.Drawing.Color.Green;
            resources.ApplyResources(this.chkAllParticipants, "chkAllParticipants");
            this.chkAllParticipants.Name = "chkAllParticipants";
            this.chkAllParticipants.TextColor = System.Drawing.Color.White;
            this.chkAllParticipants.CheckedChanged += new System.EventHandler(this.chkAllParticipants_CheckedChanged);
            // 
            // lvAttachments
            // 
            resources.ApplyResources(this.lvAttachments, "lvAttachments");
            this.lvAttachments.Border.BorderColor = System.Drawing.Color.Transparent;
            this.lvAttachments.Border.BorderColor2 = System.Drawing.Color.Transparent;
            this.lvAttachments.Border.Class = "ListViewBorder";
            this.lvAttachments.CheckBoxes = true;
            this.lvAttachments.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnFileName,
            this.columnReceived,
            this.columnSizString});
            this.lvAttachments.FullRowSelect = true;
            this.lvAttachments.Name = "lvAttachments";
            this.lvAttachments.ShowItemToolTips = true;
            this.lvAttachments.UseCompatibleStateImageBehavior = false;
            this.lvAttachments.View = System.Windows.Forms.View.Details;
            this.lvAttachments.Resize += new System.EventHandler(this.lvAttachments_Resize);
            this.lvAttachments.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lvAttachments_MouseClick);
            this.lvAttachments.DoubleClick += new System.EventHandler(this.lvAttachments_DoubleClick);
            this.lvAttachments.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvAttachments_ColumnClick);
            // 
            // columnFileName
            // 
            resources.ApplyResources(this.columnFileName, "columnFileName");
            // 
            // columnReceived
            // 
            resources.ApplyResources(this.columnReceived, "columnReceived");
            // 
            // columnSizString
            // 
            resources.ApplyResources(this.columnSizString, "columnSizString");
            // 
            // chkAllAttachments
            // 
            this.chkAllAttachments.BackColor = System.Drawing.Color.Green;
            resources.ApplyResources(this.chkAllAttachments, "chkAllAttachments");
            this.chkAllAttachments.Name = "chkAllAttachments";
            this.chkAllAttachments.TextColor = System.Drawing.Color.White;
            this.chkAllAttachments.CheckedChanged += new System.EventHandler(this.chkAllAttachments_CheckedChanged);
            // 
            // webBrowserConversation
            // 
            this.webBrowserConversation.AllowWebBrowserDrop = false;
            resources.ApplyResources(this.webBrowserConversation, "webBrowserConversation");
            this.webBrowserConversation.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowserConversation.Name = "webBrowserConversation";
            this.webBrowserConversation.ScriptErrorsSuppressed = true;
            this.webBrowserConversation.Url = new System.Uri("about:blank", System.UriKind.Absolute);
            this.webBrowserConversation.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowserConversation_Navigating);
            // 
            // barSearchHtmlContent
            // 
            resources.ApplyResources(this.barSearchHtmlContent, "barSearchHtmlContent");
            this.barSearchHtmlContent.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.txtContentHtmlSearchKeyword});
            this.barSearchHtmlContent.Name = "barSearchHtmlContent";
            this.barSearchHtmlContent.PaddingBottom = 0;
            this.barSearchHtmlContent.PaddingLeft = 0;
            this.barSearchHtmlContent.PaddingRight = 0;
            this.barSearchHtmlContent.PaddingTop = 0;
            this.barSearchHtmlContent.RoundCorners = false;
            this.barSearchHtmlContent.Stretch = true;
            this.barSearchHtmlContent.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.barSearchHtmlContent.TabStop = false;
            // 
            // txtContentHtmlSearchKeyword
            // 
            this.txtContentHtmlSearchKeyword.ButtonCustom.Image = global::ElteLor.Properties.Resources.search;
            this.txtContentHtmlSearchKeyword.ButtonCustom.Visible = true;
            this.txtContentHtmlSearchKeyword.ButtonCustom2.Image = global::ElteLor.Properties.Resources.cross;
            this.txtContentHtmlSearchKeyword.MaxLength = 20;
            this.txtContentHtmlSearchKeyword.Name = "txtContentHtmlSearchKeyword";
            this.txtContentHtmlSearchKeyword.Stretch = true;
            this.txtContentHtmlSearchKeyword.WatermarkColor = System.Drawing.SystemColors.GrayText;
            this.txtContentHtmlSearchKeyword.WatermarkFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic);
            resources.ApplyResources(this.txtContentHtmlSearchKeyword, "txtContentHtmlSearchKeyword");
            this.txtContentHtmlSearchKeyword.ButtonCustomClick += new System.EventHandler(this.txtContentHtmlSearchKeyword_ButtonCustomClick);
            this.txtContentHtmlSearchKeyword.ButtonCustom2Click += new System.EventHandler(this.txtContentHtmlSearchKeyword_ButtonCustom2Click);
            // 
            // splitContainer3
            // 
            this.splitContainer3.BackColor = System.Drawing.Color.Green;
            resources.ApplyResources(this.splitContainer3, "splitContainer3");
            this.splitContainer3.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer3.Name = "splitContainer3";
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.lblConversationSubject);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.btnSearchContentHtml);
            // 
            // lblConversationSubject
            // 
            this.lblConversationSubject.BackColor = System.Drawing.Color.Green;
            resources.ApplyResources(this.lblConversationSubject, "lblConversationSubject");
            this.lblConversationSubject.ForeColor = System.Drawing.Color.White;
            this.lblConversationSubject.Image = global::ElteLor.Properties.Resources.comments;
            this.lblConversationSubject.Name = "lblConversationSubject";
            this.lblConversationSubject.PaddingLeft = 4;
            this.lblConversationSubject.TextLineAlignment = System.Drawing.StringAlignment.Near;
            // 
            // btnSearchContentHtml
            // 
            this.btnSearchContentHtml.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnSearchContentHtml.BackColor = System.Drawing.Color.Transparent;
            this.btnSearchContentHtml.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            resources.ApplyResources(this.btnSearchContentHtml, "btnSearchContentHtml");
            this.btnSearchContentHtml.FocusCuesEnabled = false;
            this.btnSearchContentHtml.ForeColor = System.Drawing.Color.LightGray;
            this.btnSearchContentHtml.Image = global::ElteLor.Properties.Resources.search;
            this.btnSearchContentHtml.ImageFixedSize = new System.Drawing.Size(18, 18);
            this.btnSearchContentHtml.Name = "btnSearchContentHtml";
            this.btnSearchContentHtml.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Center;
            this.btnSearchContentHtml.Click += new System.EventHandler(this.btnSearchContentHtml_Click);
            // 
            // barAction
            // 
            this.barAction.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.barAction, "barAction");
            this.barAction.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnForward,
            this.btnExport,
            this.btnPrint,
            this.btnClose});
            this.barAction.Name = "barAction";
            this.barAction.RoundCorners = false;
            this.barAction.SingleLineColor = System.Drawing.Color.Black;
            this.barAction.Stretch = true;
            this.barAction.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.barAction.TabStop = false;
            // 
            // btnForward
            // 
            this.btnForward.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnForward.ForeColor = System.Drawing.Color.White;
            this.btnForward.Image = global::ElteLor.Properties.Resources.email_go;
            this.btnForward.ImagePaddingHorizontal = 8;
            this.btnForward.Name = "btnForward";
            resources.ApplyResources(this.btnForward, "btnForward");
            this.btnForward.Click += new System.EventHandler(this.btnForward_Click);
            // 
            // btnExport
            // 
            this.btnExport.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnExport.ForeColor = System.Drawing.Color.White;
            this.btnExport.Image = global::ElteLor.Properties.Resources.page_save;
            this.btnExport.ImagePaddingHorizontal = 8;
            this.btnExport.Name = "btnExport";
            resources.ApplyResources(this.btnExport, "btnExport");
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnPrint.ForeColor = System.Drawing.Color.White;
            this.btnPrint.Image = global::ElteLor.Properties.Resources.printer;
            this.btnPrint.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.btnPrint.ImagePaddingHorizontal = 8;
            this.btnPrint.Name = "btnPrint";
            resources.ApplyResources(this.btnPrint, "btnPrint");
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnClose
            // 
            this.btnClose.BeginGroup = true;
            this.btnClose.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnClose.ForeColor = System.Drawing.Color.White;
            this.btnClose.Image = global::ElteLor.Properties.Resources.pcCloseButton;
            this.btnClose.ImagePaddingHorizontal = 8;
            this.btnClose.Name = "btnClose";
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.BackColor = System.Drawing.Color.DarkGreen;
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblStatus,
            this.pbStatus});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // lblStatus
            // 
            this.lblStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblStatus.ForeColor = System.Drawing.Color.White;
            this.lblStatus.Name = "lblStatus";
            resources.ApplyResources(this.lblStatus, "lblStatus");
            // 
            // pbStatus
            // 
            this.pbStatus.Name = "pbStatus";
            this.pbStatus.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
            resources.ApplyResources(this.pbStatus, "pbStatus");
            this.pbStatus.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "bullet_arrow_up.png");
            this.imageList1.Images.SetKeyName(1, "bullet_arrow_down.png");
            // 
            // ConversationForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.splitContainer2);
            this.Controls.Add(this.barAction);
            this.Controls.Add(this.statusStrip1);
            this.Name = "ConversationForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.ConversationForm_Load);
            this.Shown += new System.EventHandler(this.ConversationForm_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConversationForm_FormClosing);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barSearchHtmlContent)).EndInit();
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barAction)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
