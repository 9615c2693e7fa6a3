/*
 * Handles the mail actions behind the priority queue window's related-email grid and its
 * attachment list. Grid events arrive as row clicks or request events that carry an entry ID and a
 * store ID. They are routed to helpers that call _rdoMailManager, _conversationModel or
 * _messageManager, and most failures are shown or logged instead of being passed up. A single
 * click renders the message into webBrowserEmailPreview and fills the attachment tree, whose nodes
 * keep their Attachment in Tag. Opening or saving an attachment later reopens the message through
 * the Redemption session and finds the attachment by comparing a computed MD5 with a value taken
 * from the node. Bulk deletes share the isCancelMove flag with the progress form's cancel event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevComponents.AdvTree;
using System.Diagnostics;
using System.IO;
using Redemption;
using GarneVo.DataSource;
using GarneVo.Utils;
using ElteLor.ConversationController;
using ElteLor.MessageManager;
using GarneVo.Business;
using DevComponents.DotNetBar;
using GarneVo.ComLib;
using log4net;
using GarneVo.Utils.Form;
using GarneVo.ControlsLib.GridControls;

namespace ElteLor.PopupForm
{
    public partial class PriorityQueueManage : Office2007Form
    {
        #region
        /// <summary>
        /// Fills the preview pane for the clicked row: it reads the message through
        /// _rdoMailManager, which returns the plain and HTML bodies as out values, sets the three
        /// header labels, rebuilds the attachment tree and then marks the message as read.
        /// </summary>
        private void relatedEmailGrid_RelatedEmailRowSingleClick(object sender, SingleClickRelatedEmailGridRowEventArgs e)
        {
            // Rows without an entry ID are ignored, so clicking such a row leaves the previous
            // preview on screen.
            if (!string.IsNullOrEmpty(e.EntryID))
            {
                try
                {
                    string entryID = e.EntryID;
                    string storeID = e.StoreID;
                    string htmlBody = string.Empty;
                    string plainBody = string.Empty;
                    RelatedEmail relatedEmail = _rdoMailManager.ReadRdoMailToRelatedEmail(entryID, storeID, out plainBody, out htmlBody);
                    this.labelSubject.Text = relatedEmail.Subject;
                    this.labelSendOnTime.Text = relatedEmail.SendOnTime.ToString();
                    // Shows the sender as the name followed by the address in square brackets, as
                    // "Name[address]"; if the address trims to empty, only the name appears.
                    this.labelSenderAddress.Text = relatedEmail.SendName + (string.IsNullOrEmpty(relatedEmail.SendEmailAddress.Trim()) ? string.Empty : "[" + relatedEmail.SendEmailAddress + "]");
                    fillConversationAttachments(relatedEmail.Attachments);
                    // A message with no HTML body clears the browser so that nothing from the
                    // previously loaded message remains.
                    if (!string.IsNullOrEmpty(htmlBody))
                    {
                        // The transformed HTML is written to a fixed file, tempOriginal.html, in
                        // the working folder and loaded from disk. Each click overwrites the same
                        // file, in UTF-16 (Encoding.Unicode).
                        string dir = RegisterUtils.GetWorkingFolder(false);
                        string path = dir + "tempOriginal.html";
                        htmlBody = ConversationModel.TransformHtmlBody(htmlBody, relatedEmail);
                        File.WriteAllText(path, htmlBody, Encoding.Unicode);
                        if (File.Exists(path))
                        {
                            // The random Guid query string makes every navigation URL distinct, so
                            // the browser treats it as a new address even though the file path
                            // never changes.
                            webBrowserEmailPreview.Navigate("file:///" + path + "?" + Guid.NewGuid().ToString());
                        }
                        else
                        {
                            webBrowserEmailPreview.Navigate("about:blank");
                        }
                    }
                    else
                    {
                        webBrowserEmailPreview.Navigate("about:blank");
                    }

                    // Marking as read has its own try block so that a failure here is only logged,
                    // and the preview that was already shown stays in place.
                    try
                    {
                        _rdoMailManager.SetOutlookMailUnRead(e.EntryID, e.StoreID, false);
                    }
                    catch (Exception expMakeRead)
                    {
                        _log.Error(expMakeRead);
                    }
                }
                catch (Exception exp)
                {
                    // A message that MAPI can no longer find, or a MAPI profile that is
                    // unconfigured, is treated as a stale row. The user is told, the stored
                    // related-email record is deleted, and the removal is reported through
                    // deleteRelatedEmailDelegateMethod only when the record has a nonzero EmailID.
                    // Any other error is only logged.
                    if (exp.Message.Contains("MAPI_E_NOT_FOUND") || exp.Message.Contains("MAPI_E_UNCONFIGURED"))
                    {
                        MessageBoxEx.Show(ResourceUtils.GetMessage("message012"), ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        RelatedEmail delrelatedEmail = _conversationBusines.EmailBusines.GetRelatedEmail(e.EntryID);
                        _conversationBusines.EmailBusines.DeleteRelatedEmail(delrelatedEmail.EntryID);
                        if (delrelatedEmail.EmailID != 0)
                        {
                            deleteRelatedEmailDelegateMethod(delrelatedEmail);
                        }
                        return;
                    }
                    _log.Error(exp);
                }
            }
        }
        /// <summary>
        /// A double click opens the message in Outlook through openEmail; rows with an empty entry
        /// ID do nothing.
        /// </summary>
        private void relatedEmailGrid_RelatedEmailRowDoubleClick(object send, DoubleClickRelatedEmailGridRowEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.EntryID))
            {
                openEmail(e.EntryID, e.StoreID);
            }
        }
        /// <summary>
        /// Selecting a group row clears everything the single-click handler filled (attachments,
        /// preview, header labels) and disables the toolbar, because a group row has no message of
        /// its own.
        /// </summary>
        private void relatedEmailGrid_GroupNodeSelected(object send, SelectedGroupNodeEventArgs e)
        {
            advTreeAttachments.Nodes.Clear();
            if (advTreeAttachments.SelectedNodes != null)
                advTreeAttachments.SelectedNodes.Clear();
            webBrowserEmailPreview.Navigate("about:blank");
            labelSubject.Text = string.Empty;
            labelSendOnTime.Text = string.Empty;
            labelSenderAddress.Text = string.Empty;
            enabledToolBar(false);
        }
        private void relatedEmailGrid_RelatedEmailLoading(object sender, LoadingRelatedEmailEventArgs e)
        {

        }
        /// <summary>
        /// Sets the toolbar for the new selection. With no selection, or when the current node is
        /// top-level (no parent), only the pop-out button is disabled and the other buttons keep
        /// their state. With several rows, only Forward and Delete stay enabled. With one child
        /// row, everything is enabled.
        /// </summary>
        private void relatedEmailGrid_RelatedEmailAfterSelected(object sender, AfterSelectedRelatedEmailEventArgs e)
        {
            if (relatedEmailGrid.CurrentNodes == null || relatedEmailGrid.CurrentNodes.Count == 0)
            {
                this.btnPopoutConversation.Enabled = false;
            }
            else if (relatedEmailGrid.CurrentNode.Parent == null)
            {
                this.btnPopoutConversation.Enabled = false;
            }
            else if (relatedEmailGrid.CurrentNodes.Count > 1)
            {
                this.btnPopoutConversation.Enabled = false;
                this.btnOpen.Enabled = false;
                this.btnReply.Enabled = false;
                this.btnForward.Enabled = true;
                this.btnPrint.Enabled = false;
                this.btnDeleteEmail.Enabled = true;
            }
            else
            {
                this.btnPopoutConversation.Enabled = true;
                enabledToolBar(true);
            }
        }
        private void relatedEmailGrid_RequestOpen(object sender, RequestOpenRelatedEmailEventArgs e)
        {
            openEmail(e.EntryID, e.StoreID);
        }
        private void relatedEmailGrid_RequestPrint(object sender, RequestPrintRelatedEmailEventArgs e)
        {
            // printEmail ignores the IDs and prints whatever the preview browser currently shows,
            // which is the message loaded by the last single click.
            printEmail(e.EntryID, e.StoreID);
        }
        private void relatedEmailGrid_RequestReply(object sender, RequestReplyRelatedEmailEventArgs e)
        {
            replyEmail(e.EntryID, e.StoreID, e.IsReplyAll);
        }
        private void relatedEmailGrid_RequestForward(object sender, RequestForwardRelatedEmailEventArgs e)
        {
            fowardEmail(e.EntryID, e.StoreID);
        }
        private void relatedEmailGrid_RequestForwardAsAttachment(object sender, RequestForwardEmailAsAttachmentEventArgs e)
        {
            fowardEmailAsAttachment(e.CurrentDictionary);
        }
        /// <summary>
        /// Deletes the selected messages after a Yes/No confirmation, showing a cancellable
        /// progress form while delEmail runs.
        /// </summary>
        private void relatedEmailGrid_RequestDel(object sender, RequestDelRelatedEmailEventArgs e)
        {
            try
            {
                int iDelCount = 0;
                DialogResult dialRes = MessageBoxEx.Show(ResourceUtils.GetMessage("message020"),
                      ResourceUtils.GetMessage("question")
                      , MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dialRes == DialogResult.No)
                {
                    return;
                }
                frmPrepareDataProgressbar frmProgressbar = null;//数据处理类窗体
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    string message = ResourceUtils.GetMessage("Message_Progressbar_Text_Delete");
                    frmProgressbar = new frmPrepareDataProgressbar(message);
                    // The cancel event only sets isCancelMove. delEmail checks that flag before
                    // each message, so cancelling stops the loop between deletions, not in the
                    // middle of one.
                    frmProgressbar.RequestCancel += new delegateRequestCancel(frmProgressbar_RequestCancel);
                    frmProgressbar.Show();
                    // DoEvents lets the progress form paint before the blocking delete loop
                    // starts.
                    Application.DoEvents();

                    iDelCount = delEmail(e.CurrentDictionary);
                }
                finally
                {
                    // Each cleanup step has its own empty catch, so a failure while resetting the
                    // cursor cannot stop the progress form from being closed.
                    try
                    {
                        Cursor.Current = Cursors.Default;
                    }
                    catch { }
                    try
                    {
                        if (frmProgressbar != null)
                        {
                            frmProgressbar.Close();
                            Application.DoEvents();
                        }
                    }
                    catch { }
                }

            }
            catch (Exception exp)
            {
                Errors.Show(exp);
            }
            // Resetting the flag after every delete run, cancelled or not, keeps a cancel from one
            // run from stopping the next.
            isCancelMove = false;
        }
        private void relatedEmailGrid_RequestDelAll(object sender, RequestDelAllRelatedEmailEventArgs e)
        {
        }
        private void relatedEmailGrid_RequestPopuOutStarterEmail(object sender, RequestPopuOutStarterRelatedEmailEventArgs e)
        {
            popuOutStarterEmail(e.EntryID, e.StoreID);
        }
        private void relatedEmailGrid_RequestPopuOutSubjectLineEmail(object sender, RequestPopuOutSubjectLineRelatedEmailEventArgs e)
        {
            popuOutSubjectLineEmail(e.EntryID, e.StoreID);
        }
        private void relatedEmailGrid_RequestPopuOutStarterOrSubjectLineEmail(object sender, RequestPopuOutStarterOrSubjectLineRelatedEmailEventArgs e)
        {
            popuOutStarterOrSubjectEmail(e.EntryID, e.StoreID);
        }
        private void relatedEmailGrid_RequestMarkRead(object sender, RequestMarkReadRelatedEmailEventArgs e)
        {
            markReadEmail(e.Nodes);
        }
        private void relatedEmailGrid_RequestMarkUnRead(object sender, RequestMarkUnReadRelatedEmailEventArgs e)
        {
            markUnReadEmail(e.Nodes);
        }
        /// <summary>
        /// Reloads the emails of the queue selected in advTreeQueue. If no queue node is selected,
        /// nothing is reloaded.
        /// </summary>
        private void relatedEmailGrid_RequestRefresh(object sender, RequestRefreshEventArgs e)
        {
            if (advTreeQueue.SelectedNode != null)
            {
                this.LoadQueueEmails(advTreeQueue.SelectedNode);
            }
        }
        /// <summary>
        /// Handler for the progress form's cancel request; delEmail reads the flag it sets.
        /// </summary>
        void frmProgressbar_RequestCancel()
        {
            isCancelMove = true;
        }
        #endregion

        #region 获取邮件操作
        /// <summary>
        /// Opens the message in Outlook. Errors are always logged but shown to the user only when
        /// debug logging is enabled; if _rdoMailManager is null the call does nothing.
        /// </summary>
        private void openEmail(string entryID, string storeID)
        {
            if (_rdoMailManager != null)
            {
                try
                {
                    _rdoMailManager.OpenOutlookMail(entryID, storeID);
                }
                catch (Exception exp)
                {
                    _log.Error(exp);
                    if (_log.IsDebugEnabled)
                    {
                        Errors.Show(exp);
                    }
                }
            }
        }
        /// <summary>
        /// The entry and store IDs are not used: the print preview dialog covers the page currently
        /// loaded in webBrowserEmailPreview.
        /// </summary>
        private void printEmail(string entryID, string storeID)
        {
            try
            {
                this.webBrowserEmailPreview.ShowPrintPreviewDialog();
            }
            catch (Exception exp)
            {
                Errors.Show(exp);
            }
        }
        /// <summary>
        /// Starts a reply, or a reply-all when isReplyAll is true, through _rdoMailManager. Errors
        /// are shown to the user.
        /// </summary>
        private void replyEmail(string entryID, string storeID, bool isReplyAll)
        {
            if (_rdoMailManager != null)
            {
                try
                {
                    _rdoMailManager.ReplyMail(entryID, storeID, isReplyAll);
                }
                catch (Exception exp)
                {
                    Errors.Show(exp);
                }
            }
        }
        private void fowardEmail(string entryID, string storeID)
        {
            if (_rdoMailManager != null)
            {
                try
                {
                    _rdoMailManager.FowareMail(entryID, storeID);
                }
                catch (Exception exp)
                {
                    Errors.Show(exp);
                }
            }
        }
        /// <summary>
        /// The dictionary maps entry IDs to store IDs, the same shape delEmail uses, and is passed
        /// whole so that every selected message can be forwarded at once.
        /// </summary>
        private void fowardEmailAsAttachment(Dictionary<string, string> emails)
        {
            if (_rdoMailManager != null)
            {
                try
                {
                    _rdoMailManager.FowareMailAsAttachment(emails);
                }
                catch (Exception exp)
                {
                    Errors.Show(exp);
                }
            }
        }
        /// <summary>
        /// Deletes each message in the entry-ID-to-store-ID dictionary and returns how many
        /// deletions succeeded. Example: with three entries where the second throws, the result is
        /// 2.
        /// </summary>
        private int delEmail(Dictionary<string, string> emails)
        {
            int i = 0;
            // An empty or null dictionary returns 0 before any completion notice is sent, as does
            // a null _rdoMailManager.
            if (emails == null || emails.Count == 0)
            {
                return i;
            }
            if (_rdoMailManager != null)
            {
                foreach (string entryID in emails.Keys)
                {
                    try
                    {
                        // A cancel returns the count so far straight from inside the loop, so the
                        // two completion notices below are skipped for a cancelled run.
                        if (isCancelMove)
                        {
                            return i;
                        }
                        _rdoMailManager.DeleteMail(entryID, emails[entryID]);
                        i++;
                        // DoEvents between deletions lets the progress form handle a click on its
                        // cancel button.
                        Application.DoEvents();
                    }
                    catch (Exception exp)
                    {
                        // A message that no longer exists in MAPI still has its stored
                        // related-email record removed, the same way the single-click handler
                        // does. The error is then shown and the loop moves on to the next entry.
                        if (exp.Message.Contains("MAPI_E_NOT_FOUND"))
                        {
                            RelatedEmail delrelatedEmail = _conversationBusines.EmailBusines.GetRelatedEmail(entryID);
                            _conversationBusines.EmailBusines.DeleteRelatedEmail(delrelatedEmail.EntryID);
                            if (delrelatedEmail.EmailID != 0)
                            {
                                deleteRelatedEmailDelegateMethod(delrelatedEmail);
                            }
                        }
                        Errors.Show(exp);
                    }
                }
                // After a full pass, the local completion delegate runs first, and then any
                // QueueManageDelRelatedEmailComplated subscribers receive the active queue ID.
                deleteRelatedEmailComplatedDelegateMethod();

                if (QueueManageDelRelatedEmailComplated != null)
                {
                    QueueManageDelRelatedEmailComplated(_activeQueueID);
                }
            }
            return i;
        }

        /// <summary>
        /// Marks each given grid node as read, taking its entry and store IDs from the grid's ID
        /// columns. A failing node shows its error and the rest are still processed.
        /// </summary>
        private void markReadEmail(NodeCollection nodes)
        {
            if (_rdoMailManager == null)
                return;
            if (nodes != null && nodes.Count > 0)
            {
                foreach (Node item in nodes)
                {
                    try
                    {
                        string entryID = item.Cells[relatedEmailGrid.advTreeColumnEntryIDIndex].Text;
                        string storeID = item.Cells[relatedEmailGrid.advTreeColumnStoreIDIndex].Text;
                        _rdoMailManager.SetOutlookMailUnRead(entryID, storeID, false);
                    }
                    catch (Exception exp)
                    {
                        Errors.Show(exp);
                    }
                }
            }
        }
        /// <summary>
        /// Same as markReadEmail but passes true, which sets the unread state back on each node's
        /// message.
        /// </summary>
        private void markUnReadEmail(NodeCollection nodes)
        {
            if (_rdoMailManager == null)
                return;
            if (nodes != null && nodes.Count > 0)
            {
                foreach (Node item in nodes)
                {
                    try
                    {
                        string entryID = item.Cells[relatedEmailGrid.advTreeColumnEntryIDIndex].Text;
                        string storeID = item.Cells[relatedEmailGrid.advTreeColumnStoreIDIndex].Text;
                        _rdoMailManager.SetOutlookMailUnRead(entryID, storeID, true);
                    }
                    catch (Exception exp)
                    {
                        Errors.Show(exp);
                    }
                }
            }
        }
        #endregion

        #region
        //会话弹出事件处理
        private void popuOutStarterEmail(string entryID, string storeID)
        {
            // Loads the conversation with LoadSmailConversation and opens the result in a
            // conversation window with the default CEMCustomMode. Nothing opens if the model's
            // CurrentConversation is null after loading.
            if (_messageManager != null)
            {
                try
                {
                    _conversationModel.LoadSmailConversation(entryID, storeID);
                    if (_conversationModel.CurrentConversation != null)
                    { 
                        _messageManager.OpenConversationMessage(_conversationModel.CurrentConversation, default(CEMCustomMode));
                    }
                }
                catch (Exception exp)
                {
                    Errors.Show(exp);
                }
            }
        }

        /// <summary>
        /// Same flow as popuOutStarterEmail but loads the conversation through
        /// LoadMediumConversation.
        /// </summary>
        private void popuOutSubjectLineEmail(string entryID, string storeID)
        {
            if (_messageManager != null)
            {
                try
                {
                    _conversationModel.LoadMediumConversation(entryID, storeID);
                    if (_conversationModel.CurrentConversation != null)
                    {
                        _messageManager.OpenConversationMessage(_conversationModel.CurrentConversation, default(CEMCustomMode));
                    }
                }
                catch (Exception exp)
                {
                    Errors.Show(exp);
                }
            }
        }

        /// <summary>
        /// Same flow as popuOutStarterEmail but loads the conversation through
        /// LoadLargeConversation.
        /// </summary>
        private void popuOutStarterOrSubjectEmail(string entryID, string storeID)
        {
            if (_messageManager != null)
            {
                try
                {
                    _conversationModel.LoadLargeConversation(entryID, storeID);
                    if (_conversationModel.CurrentConversation != null)
                    {
                        _messageManager.OpenConversationMessage(_conversationModel.CurrentConversation, default(CEMCustomMode));
                    }
                }
                catch (Exception exp)
                {
                    Errors.Show(exp);
                }
            }
        }

        #endregion

        /// <summary>
        /// 填充会话附件
        /// </summary>
        /// <param name="attachments"></param>
        private void fillConversationAttachments(AttachmentCollection attachments)
        {
            // Clears both the nodes and the selection so that no attachment from the previous
            // message stays selected.
            advTreeAttachments.Nodes.Clear();
            if (advTreeAttachments.SelectedNodes != null)
            {
                advTreeAttachments.SelectedNodes.Clear();
            }
            // The attachment panel (Panel2) is shown only when there is at least one attachment
            // and is collapsed otherwise, including when the collection is null.
            if (attachments != null && attachments.Count > 0)
            {
                splitContainer3.Panel2Collapsed = false;
                try
                {
                    advTreeAttachments.BeginUpdate();

                    foreach (var at in attachments)
                    {
                        Node node = createAttachmentNode(at);
                        advTreeAttachments.Nodes.Add(node);
                    }
                }
                finally
                {
                    // EndUpdate is in finally so the tree resumes drawing even if building a node
                    // throws.
                    advTreeAttachments.EndUpdate();
                }
            }
            else
            {
                splitContainer3.Panel2Collapsed = true;
            }

        }
        /// <summary>
        /// 创建附件树节点
        /// </summary>
        /// <param name="attachmentSample"></param>
        /// <returns></returns>
        private Node createAttachmentNode(Attachment attachmentSample)
        {
            // Builds one attachment row. The Attachment itself goes into Tag, which openAttachment
            // and menuSaveAsAttachment_Click later cast back to reach the parent message.
            Node node = new Node();
            node.Text = attachmentSample.FileName;
            node.ImageIndex = _iconListManager.AddFileIcon(attachmentSample.FileName);
            // Sizes above 1,048,576 are divided by 1024 twice and labelled MB; all others are
            // divided once and labelled KB. A size of exactly 1,048,576 therefore shows as
            // "1024KB".
            string size = attachmentSample.FileSize > 1024 * 1024 ? (attachmentSample.FileSize / 1024 / 1024).ToString() + "MB" : (attachmentSample.FileSize / 1024).ToString() + "KB";
            string md5 = attachmentSample.FileMD5;
            node.Cells.Add(new Cell(attachmentSample.parentRelatedEmail.ReceivedTime.ToString()));
            node.Cells.Add(new Cell(size));
            node.Cells.Add(new Cell(md5));
            node.Cells.Add(new Cell(attachmentSample.FileName));
            node.Cells.Add(new Cell(attachmentSample.FileSize.ToString()));
            node.Cells.Add(new Cell(attachmentSample.parentRelatedEmail.EntryID));
            node.Tag = attachmentSample;
            string subject = string.Empty;
            string sendName = string.Empty;
            StringBuilder toName = new StringBuilder();
            StringBuilder ccName = new StringBuilder();
            StringBuilder detail = new StringBuilder();
            // The tooltip detail is built only when the parent message has an entry ID; otherwise
            // the tooltip has a title but an empty body.
            if (!string.IsNullOrEmpty(attachmentSample.parentRelatedEmail.EntryID))
            {
                subject = string.IsNullOrEmpty(attachmentSample.parentRelatedEmail.Subject) ? string.Empty : attachmentSample.parentRelatedEmail.Subject;
                if (attachmentSample.parentRelatedEmail.Recipents != null && attachmentSample.parentRelatedEmail.Recipents.Count > 0)
                {
                    foreach (Recipient recipient in attachmentSample.parentRelatedEmail.Recipents)
                    {
                        // Every recipient whose type is not recipientTo, not only CC recipients,
                        // is added to the cc text.
                        if (recipient.RpType == Recipient.RecipientTypes.recipientTo)
                        {
                            if (toName.Length > 0)
                            {
                                // Each address after the first is indented by as many spaces as
                                // ProjectUtils.FromTitleName() has characters; for a title 6
                                // characters long, that is 6 spaces.
                                toName.Append(" ".PadLeft(ProjectUtils.FromTitleName().Length, ' '));
                            }
                            toName.AppendLine(recipient.EmailAddress);
                        }
                        else
                        {
                            if (ccName.Length > 0)
                            {
                                // Cc addresses after the first are indented by the length of
                                // ProjectUtils.CcTitleName() in the same way.
                                ccName.Append(" ".PadLeft(ProjectUtils.CcTitleName().Length, ' '));
                            }
                            ccName.AppendLine(recipient.EmailAddress);
                        }
                    }
                }

                subject = attachmentSample.parentRelatedEmail.Subject;
                sendName = string.IsNullOrEmpty(attachmentSample.parentRelatedEmail.SendEmailAddress) ? string.Empty : attachmentSample.parentRelatedEmail.SendEmailAddress;
                try
                {
                    if (!string.IsNullOrEmpty(sendName))
                    {
                        // The From line appears only when the sender address is non-empty, and To
                        // and Cc only when they collected at least one address. Each address list
                        // already ends with a line break from AppendLine.
                        detail.AppendLine(ProjectUtils.FromTitleName() + sendName);
                    }
                    if (toName.Length > 0)
                    {
                        detail.Append(ProjectUtils.ToTitleName() + toName);
                    }
                    if (ccName.Length > 0)
                    {
                        detail.Append(ProjectUtils.CcTitleName() + ccName);
                    }
                }
                catch (Exception)
                {
                }
                // This line takes the size string built above, followed by the attachment's file
                // creation time on the last line.
                detail.AppendLine(ProjectUtils.AttachmentCountTitleName() + size);
                detail.Append(ProjectUtils.CreateTimeTitleName() + attachmentSample.FileCreatedTime.ToString());
            }
            // The tooltip stays up for 3, and its size of (250, 0) fixes the width at 250 with a
            // height of 0.
            superTooltipAttachmentWithLink.TooltipDuration = 3;
            superTooltipAttachmentWithLink.SetSuperTooltip(node, new DevComponents.DotNetBar.SuperTooltipInfo(attachmentSample.FileName,
               string.Empty, detail.ToString(), null, imageList1.Images[2], DevComponents.DotNetBar.eTooltipColor.Lemon,
               true, true, new Size(250, 0)));
            return node;
        }
        /// <summary>
        /// 打开附件
        /// </summary>
        private void menuOpenAttachment_Click(object sender, EventArgs e)
        {
            // Cell 3 is what this handler later passes on as the name to look up.
            string itemName = advTreeAttachments.SelectedNode.Cells[3].Text;
            try
            {
                if (advTreeAttachments.SelectedNode != null)
                {
                    openAttachment(advTreeAttachments.SelectedNode);
                }
            }
            catch (Exception exp)
            {
                Errors.Show(exp);
            }
        }

        private void menuSaveAsAttachment_Click(object sender, EventArgs e)
        {
            try
            {
                // Cell 3 is passed to saveAsAttachment as the value to match against each
                // attachment's computed hash. The empty save path makes that method ask the user
                // for a location.
                string itemName = advTreeAttachments.SelectedNode.Cells[3].Text;
                string md5 = advTreeAttachments.SelectedNode.Cells[4].Text;
                if (advTreeAttachments.SelectedNode.Tag == null)
                    return;
                Attachment attach = (Attachment)advTreeAttachments.SelectedNode.Tag;
                RelatedEmail relatedEmail = attach.parentRelatedEmail;
                saveAsAttachment(relatedEmail, itemName, string.Empty);
            }
            catch (Exception exp)
            {
                Errors.Show(exp);
            }
        }
        /// <summary>
        /// Saves the attachment to a temporary folder and opens it. The folder is the attachment
        /// working folder plus cell 3's text, and the file inside it is named after cell 4's text.
        /// </summary>
        private void openAttachment(Node attNode)
        {
            string itemName = attNode.Cells[3].Text;
            string md5 = attNode.Cells[4].Text;
            // Both cell values become parts of a file system path, so either one being empty, made
            // only of dots or spaces, or containing an invalid file name character stops the open.
            if (!isSinglePathName(itemName) || !isSinglePathName(md5))
                return;
            string tempFolderName = RegisterUtils.GetAttachmentWorkingFolder() + itemName;
            if (!Directory.Exists(tempFolderName)) Directory.CreateDirectory(tempFolderName);
            if (attNode.Tag == null)
                return;
            Attachment attach = (Attachment)attNode.Tag;
            RelatedEmail relatedEmail = attach.parentRelatedEmail;
            string saveFilePath = tempFolderName + "\\" + md5;
            saveAsAttachment(relatedEmail, itemName, saveFilePath);
            // Process.Start runs only if the save produced the file. A missing message, a COM
            // error or no matching attachment leaves no file, so nothing opens.
            if (File.Exists(saveFilePath))
            {
                Process.Start(saveFilePath);
            }
        }

        /// <summary>
        /// Accepts a value only if it can be used as a single file name. Null, empty, any character
        /// from Path.GetInvalidFileNameChars (which includes both slash characters) and a name that
        /// is only dots and spaces are all rejected. Example: " .. " trims to "..", then to "", so
        /// it returns false; "a.txt" returns true.
        /// </summary>
        private static bool isSinglePathName(string name)
        {
            if (string.IsNullOrEmpty(name) || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                return false;
            return name.Trim().Trim('.').Trim().Length > 0;
        }

        /// <summary>
        /// Reopens the parent message through the Redemption session and saves the first attachment
        /// whose computed MD5 equals md5. An empty fileSavePath shows a SaveFileDialog; otherwise
        /// the file is written straight to fileSavePath.
        /// </summary>
        private void saveAsAttachment(RelatedEmail relatedEmail, string md5, string fileSavePath)
        {
            if (string.IsNullOrEmpty(relatedEmail.EntryID))
            {
                return;
            }
            Redemption.RDOMail message = null;
            try
            {
                message = (Redemption.RDOMail)_rdoMailManager.RdoSession.GetMessageFromID(relatedEmail.EntryID, relatedEmail.StoreID, 16);
            }
            catch (Exception exp)
            {
                // When the message is gone, the first tree row whose cell 3 equals md5 is drawn in
                // red with strikeout to mark it as unavailable, and the user is told. Any other
                // error is shown and the method returns.
                if (exp.Message.Contains("MAPI_E_NOT_FOUND"))
                {
                    foreach (Node itemNode in advTreeAttachments.Nodes)
                    {
                        string myMd5 = itemNode.Cells[3].Text;
                        if (myMd5.Equals(md5))
                        {
                            itemNode.Style = new ElementStyle();
                            itemNode.Style.Font = new Font(advTreeAttachments.Font.FontFamily, advTreeAttachments.Font.Size, FontStyle.Strikeout);
                            itemNode.Style.TextColor = Color.Red;
                            break;
                        }
                    }
                    MessageBoxEx.Show(ResourceUtils.GetMessage("message015"), ResourceUtils.GetMessage("prompt"),
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                Errors.Show(exp);
                return;
            }
            if (message != null)
            {
                foreach (Redemption.RDOAttachment attach in message.Attachments)
                {
                    string file_md5 = "";
                    // Embedded messages and OLE objects are hashed from the ASCII bytes of the
                    // embedded message's ConversationIndex, not from file content. One with an
                    // empty ConversationIndex cannot be matched and is skipped.
                    if (attach.Type == Redemption.rdoAttachmentType.olEmbeddeditem ||
                        attach.Type == Redemption.rdoAttachmentType.olOLE)
                    {//如果附件是由邮件生成的，则采用不同的计算方法
                        if (!string.IsNullOrEmpty(attach.EmbeddedMsg.ConversationIndex))
                        {
                            byte[] buffer = Encoding.ASCII.GetBytes(attach.EmbeddedMsg.ConversationIndex);
                            file_md5 = ProjectUtils.GetMD5FromArray(buffer);
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                        file_md5 = ProjectUtils.GetMD5FromArray((Byte[])attach.AsArray);
                    if (md5 == file_md5)
                    {
                        try
                        {
                            if (string.IsNullOrEmpty(fileSavePath))
                            {

                                SaveFileDialog saveFileDialog = new SaveFileDialog();
                                saveFileDialog.Filter = ResourceUtils.GetMessage("filter");
                                // The suggested file name is passed through
                                // ProjectUtils.FilterFileName; cancelling the dialog saves
                                // nothing.
                                saveFileDialog.FileName =ProjectUtils.FilterFileName(attach.FileName);
                                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                                {
                                    attach.SaveAsFile(saveFileDialog.FileName);
                                }
                            }
                            else
                            {
                                attach.SaveAsFile(fileSavePath);
                            }
                        }
                        catch (System.Runtime.InteropServices.COMException)
                        {
                            return;
                        }
                        catch (Exception exp)
                        {
                            throw;
                        }
                        // Only the first matching attachment is saved, even if another attachment
                        // has the same hash.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Open and Save As are enabled only when exactly one attachment is selected, since both
        /// handlers act on SelectedNode.
        /// </summary>
        private void contextMenuStripAttachment_Opening(object sender, CancelEventArgs e)
        {
            menuOpenAttachment.Enabled = advTreeAttachments.SelectedNodes.Count == 1;
            menuSaveAsAttachment.Enabled = advTreeAttachments.SelectedNodes.Count == 1;
        }

        /// <summary>
        /// A double click opens the attachment through the same temporary-folder path as the Open
        /// menu item.
        /// </summary>
        private void advTreeAttachments_NodeDoubleClick(object sender, TreeNodeMouseEventArgs e)
        {
            if (e.Node != null)
            {
                openAttachment(e.Node);
            }
        }

        /// <summary>
        /// Moves the current item up through DoMoveUp; any exception is shown to the user instead
        /// of propagating from the click handler.
        /// </summary>
        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            try
            {
                DoMoveUp();
            }
            catch (Exception exp)
            {
                Errors.Show(exp);
            }
        }

        /// <summary>
        /// Moves the current item down through DoMoveDown, showing any exception the same way as
        /// the move-up button.
        /// </summary>
        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            try
            {
                DoMoveDown();
            }
            catch (Exception exp)
            {
                Errors.Show(exp);
            }
        }
    }
}
