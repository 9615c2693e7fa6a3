/*
 * Drives the conversation pane of XPanelContainer: SwitchDisplayWay restyles buttons, titles,
 * icons and counters for each ViewDisplayWay, and setConversationHtmlTitle copies one
 * RelatedEmail's sender, recipients, subject and send time into both the HTML and text viewers.
 * The two Content*Way methods flip between the upper text panel and the lower HTML panel and save
 * that choice through RegisterUtils, and SwitchDisplayWay reads the saved choice back when it
 * finishes. The Update* methods clear the tree grids' data sources and nodes and then call the
 * fill* methods to rebuild them. Shared state lives in fields such as _displayWay,
 * _conversationWay, _choosedCEMCustomMode, _aemSortWay and _conversationModel, so the counts shown
 * by SwitchDisplayWay are current only if the trees were filled before it runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using log4net;

using GarneVo.DataSource;
using GarneVo.ControlsLib.ConversationBrowser;
using GarneVo.Utils;
using ElteLor.ConversationController;
using System.Resources;
using Microsoft.Win32;

namespace ElteLor.PanelContainer
{
    internal partial class XPanelContainer : UserControl, IConversationView
    {

        #region ver 2.4 子功能属性
        /// <summary>
        /// Stores the new mode first, then sets up the controls for that mode. Label counts come
        /// from the node counts of the participant, attachment and related-email trees at the
        /// moment of the call. The last step copies the final label texts into the tab tooltips, so
        /// it must stay after the switch.
        /// </summary>
        public void SwitchDisplayWay(ViewDisplayWay viewDisplayWay)
        {
            _displayWay = viewDisplayWay;
            // Set to true by Initialization, Normal, CustomModeNormal and Conversation, which then
            // let the trailing block pick the upper or lower panel from the saved preference. It
            // stays false for the two Selected modes, which force the lower panel themselves, and
            // for any value no case matches.
            Boolean onceRefresh = false;
            switch (_displayWay)
            {
                // Resets both viewers and clears their header fields. It hides the content and
                // search buttons, shows the InitEmail image, disables both set-mode menus and
                // empties the tab counters, so no email is shown.
                case ViewDisplayWay.Initialization:
                    conversationText.IsConversation = false;
                    conversationText.Rest();
                    conversationHtml.Rest(true);
                    conversationHtml.FromName = String.Empty;
                    conversationHtml.ToName = String.Empty;
                    conversationHtml.SendName = String.Empty;
                    conversationHtml.Subject = String.Empty;
                    btnContentText.Visible = false;
                    btnContentHtml.Visible = false;
                    btnSearchContentTxt.Visible = false;
                    btnSearchContentHtml.Visible = false;
                    imageContentTextTitle.Visible = true;
                    imageContentHtmlTitle.Visible = true;
                    imageContentTextTitle.Image = Properties.Resources.InitEmail;
                    imageContentHtmlTitle.Image = Properties.Resources.InitEmail;

                    conversationHtml.EmailImageType = EmailImageTypes.None;
                    conversationText.EmailImageType = EmailImageTypes.None;

                    menuConversationSetMode.Enabled = false;
                    menuTopConversationSetMode.Enabled = false;

                    btnPopOutFullConversation.Text = ResourceUtils.GetMessage("ContentSubject");
                    btnPopuOutConversation.Text = ResourceUtils.GetMessage("ContentSubject");


                    ReplyItemslabel.Text = ResourceUtils.GetMessage("ReplItemTitle");
                    replIteeLable2.Text = ResourceUtils.GetMessage("ReplItemTitle");

                    Participantlabel.Text = _participantLabelTitleName;
                    Attachmentslabel.Text = _AttachmentsLabelTitleName;

                    // The related-email menu caption follows _conversationWay. The three fixed
                    // ways map to the messages RelatedStarterOrSubject, RelatedStarterSubject and
                    // RelatedStarter, in that order.
                    if (_conversationWay == ViewConversationRelatedEmailWay.Largel)
                    {
                        menuRelatedEmailMode.Text = ResourceUtils.GetMessage("RelatedStarterOrSubject");
                    }
                    else if (_conversationWay == ViewConversationRelatedEmailWay.Medium)
                    {
                        menuRelatedEmailMode.Text = ResourceUtils.GetMessage("RelatedStarterSubject");
                    }
                    else if (_conversationWay == ViewConversationRelatedEmailWay.Small)
                    {
                        menuRelatedEmailMode.Text = ResourceUtils.GetMessage("RelatedStarter");
                    }
                    else if (_conversationWay == ViewConversationRelatedEmailWay.CustomMode)
                    {
                        // Custom mode takes the caption from the saved view way. For example a
                        // saved 1 gives RelatedStarterSubject. Any value other than 0, 1 or 2
                        // leaves the caption unchanged.
                        int showMode = RegisterUtils.GetViewConversationWay();
                        if (showMode == 0)
                        {
                            menuRelatedEmailMode.Text = ResourceUtils.GetMessage("RelatedStarterOrSubject");
                        }
                        else if (showMode == 1)
                        {
                            menuRelatedEmailMode.Text = ResourceUtils.GetMessage("RelatedStarterSubject");
                        }
                        else if (showMode == 2)
                        {
                            menuRelatedEmailMode.Text = ResourceUtils.GetMessage("RelatedStarter");
                        }
                    }

                    tabItemParticipant.Text = String.Empty;
                    tabItemAttachments.Text = String.Empty;
                    tabItemEmails.Text = String.Empty;
                    DisableQuickReply();
                    DisableHasMoreAEM();
                    onceRefresh = true;
                    break;
                // Normal and CustomModeNormal share this branch. It reads
                // CurrentConversation.ActivitesRelatedEmail directly, so it needs a current
                // conversation with a related email before it runs.
                case ViewDisplayWay.Normal:
                case ViewDisplayWay.CustomModeNormal:
                    btnContentText.Visible = true;
                    btnContentHtml.Visible = true;
                    btnSearchContentTxt.Visible = true;
                    btnSearchContentHtml.Visible = true;
                    btnContentText.SendToBack();
                    btnContentHtml.SendToBack();
                    btnPopOutFullConversation.Text = ResourceUtils.GetMessage("ContentEmailSubject");
                    btnPopuOutConversation.Text = ResourceUtils.GetMessage("ContentEmailSubject");
                    replIteeLable2.Text = _conversationModel.CurrentConversation.ActivitesRelatedEmail.Subject;
                    ReplyItemslabel.Text = _conversationModel.CurrentConversation.ActivitesRelatedEmail.Subject;
                    // Label text is the title plus the count in parentheses, and the tab shows
                    // only the count. For example, with 3 participant nodes the label reads the
                    // title followed by "  (3)" and the tab reads "3".
                    Participantlabel.Text = _participantLabelTitleName + "  (" + this.advTreeGridParticipant.ParticipantNodes.Count.ToString() + ")";
                    tabItemParticipant.Text = this.advTreeGridParticipant.ParticipantNodes.Count.ToString();
                    Attachmentslabel.Text = _AttachmentsLabelTitleName + "  (" + this.advTreeGridAttachment.AttachmentNodes.Count.ToString() + ")";
                    tabItemAttachments.Text = this.advTreeGridAttachment.AttachmentNodes.Count.ToString();
                    imageContentTextTitle.Image = Properties.Resources.readNew;
                    imageContentHtmlTitle.Image = Properties.Resources.readNew;
                    conversationHtml.EmailImageType = EmailImageTypes.ReadComment;
                    conversationText.EmailImageType = EmailImageTypes.ReadComment;
                    // Turns btnContentHtml into a text-free 16x16 icon button the same size as
                    // btnContentText. The Selected modes below give it a different look, so this
                    // branch restores it.
                    btnContentHtml.Image = Properties.Resources.txt;
                    btnContentHtml.Tooltip = ResourceUtils.GetMessage("btnBackContentToolTip");
                    btnContentHtml.Text = "";
                    btnContentHtml.AutoSize = false;
                    btnContentHtml.Width = btnContentText.Width;
                    btnContentHtml.Height = btnContentText.Height;
                    btnContentHtml.ImageFixedSize = new System.Drawing.Size(16, 16);
                    btnContentHtml.Cursor = Cursors.Default;
                    btnContentHtml.HotTrackingStyle = eHotTrackingStyle.Default;
                    btnContentHtml.ImagePosition = eImagePosition.Right;
                    btnContentHtml.TextAlignment = eButtonTextAlignment.Center;
                    DisableHasMoreAEM();
                    onceRefresh = true;
                    // This branch always starts from the RelatedStarter caption with the node
                    // count. In custom mode it is then replaced by the chosen mode's Condition,
                    // without a count.
                    menuRelatedEmailMode.Text = ResourceUtils.GetMessage("RelatedStarter") + "  (" + this.advTreeGridRelatedEmail.Nodes.Count.ToString() + ")";
                    tabItemEmails.Text = this.advTreeGridRelatedEmail.Nodes.Count.ToString();
                    menuConversationSetMode.Enabled = false;
                    menuTopConversationSetMode.Enabled = false;
                    if (_conversationWay == ViewConversationRelatedEmailWay.CustomMode)
                    {
                        menuRelatedEmailMode.Text = _choosedCEMCustomMode.Condition;
                        // Checks the first sub-item whose Tag string equals the chosen
                        // CustomModelID. Every sub-item it visits must be a ButtonItem with a
                        // non-null Tag, or the cast or the ToString call throws. Items checked
                        // earlier are not unchecked here.
                        foreach (var item in menuRelatedEmailMode.SubItems)
                        {
                            ButtonItem bbItem = (ButtonItem)item;
                            if (bbItem.Tag.ToString().Equals(_choosedCEMCustomMode.CustomModelID.ToString()))
                            {
                                bbItem.Checked = true;
                                break;
                            }
                        }
                    }

                    if (_conversationModel != null && _conversationModel.CurrentConversation != null)
                    {
                        setConversationHtmlTitle(_conversationModel.CurrentConversation.ActivitesRelatedEmail);
                    }
                    break;
                // When a participant or related email is selected, btnContentHtml becomes a 20x20
                // Back button with a hand cursor. The lower HTML panel is forced to show whatever
                // preference is saved, and both set-mode menus are enabled.
                case ViewDisplayWay.ParticipantSelected:
                case ViewDisplayWay.RelatedEmailsSelected:
                    btnContentText.Visible = true;
                    btnContentHtml.Visible = true;
                    btnContentText.SendToBack();
                    btnContentHtml.SendToBack();
                    btnSearchContentTxt.Visible = true;
                    btnSearchContentHtml.Visible = true;

                    btnPopOutFullConversation.Text = ResourceUtils.GetMessage("ContentEmailSubject");
                    btnPopuOutConversation.Text = ResourceUtils.GetMessage("ContentEmailSubject");

                    // Like Normal, this dereferences the current conversation without a null
                    // check, while the header refresh further down does check.
                    replIteeLable2.Text = _conversationModel.CurrentConversation.ActivitesRelatedEmail.Subject;
                    ReplyItemslabel.Text = _conversationModel.CurrentConversation.ActivitesRelatedEmail.Subject;

                    Participantlabel.Text = _participantLabelTitleName + "  (" + this.advTreeGridParticipant.ParticipantNodes.Count.ToString() + ")";
                    tabItemParticipant.Text = this.advTreeGridParticipant.ParticipantNodes.Count.ToString();
                    Attachmentslabel.Text = _AttachmentsLabelTitleName + "  (" + this.advTreeGridAttachment.AttachmentNodes.Count.ToString() + ")";
                    tabItemAttachments.Text = this.advTreeGridAttachment.AttachmentNodes.Count.ToString();
                    tabItemEmails.Text = this.advTreeGridRelatedEmail.Nodes.Count.ToString();

                    btnContentHtml.Image = Properties.Resources.Back_0;
                    btnContentHtml.Tooltip = ResourceUtils.GetMessage("btnBackToolTip");
                    btnContentHtml.AutoSize = false;
                    btnContentHtml.ImageFixedSize = new System.Drawing.Size(20, 20);
                    btnContentHtml.Cursor = Cursors.Hand;
                    btnContentHtml.HotTrackingStyle = eHotTrackingStyle.Default;
                    btnContentHtml.ImagePosition = eImagePosition.Right;
                    btnContentHtml.TextAlignment = eButtonTextAlignment.Center;
                    //隐藏正文上方区域
                    this.TopContentPanelEx.Hide();
                    this.BackContentpanelEx.Show();
                    this.BackContentpanelEx.Refresh();
                    // Kept false so the trailing block does not show the upper text panel again
                    // over the forced HTML panel.
                    onceRefresh = false;
                    if (_conversationModel != null && _conversationModel.CurrentConversation != null)
                        setConversationHtmlTitle(_conversationModel.CurrentConversation.ActivitesRelatedEmail);
                    // Brought to the front after the header is set, so the lower panel sits on top
                    // of the container's z-order.
                    this.BackContentpanelEx.BringToFront();


                    imageContentTextTitle.Image = Properties.Resources.readNew;
                    imageContentHtmlTitle.Image = Properties.Resources.readNew;

                    // The Selected modes use the Read image type, while Normal uses ReadComment.
                    conversationHtml.EmailImageType = EmailImageTypes.Read;
                    conversationText.EmailImageType = EmailImageTypes.Read;
                    menuConversationSetMode.Enabled = true;
                    menuTopConversationSetMode.Enabled = true;
                    break;
                // The conversation mode picks the icon, image type, reply label and header source
                // from the conversation's content type, then restyles btnContentHtml the same way
                // Normal does.
                case ViewDisplayWay.Conversation:
                    btnContentText.Visible = true;
                    btnContentHtml.Visible = true;
                    btnSearchContentTxt.Visible = true;
                    btnSearchContentHtml.Visible = true;

                    btnContentText.SendToBack();
                    btnContentHtml.SendToBack();
                    btnPopOutFullConversation.Text = ResourceUtils.GetMessage("ContentSubject");
                    btnPopuOutConversation.Text = ResourceUtils.GetMessage("ContentSubject");

                    Participantlabel.Text = _participantLabelTitleName + "  (" + this.advTreeGridParticipant.ParticipantNodes.Count.ToString() + ")";
                    Attachmentslabel.Text = _AttachmentsLabelTitleName + "  (" + this.advTreeGridAttachment.AttachmentNodes.Count.ToString() + ")";



                    // CurrentConversation is read here before the inner null checks, so a current
                    // conversation is required. A content type other than the three listed leaves
                    // the icons, labels and header as they were.
                    switch (_conversationModel.CurrentConversation.ConversationContentType)
                    {
                        // For All, the header and both reply labels come from
                        // ActivitesRelatedEmail.
                        case Conversation.ConversationContentTypes.All:
                            imageContentTextTitle.Image = Properties.Resources.readNew;
                            imageContentHtmlTitle.Image = Properties.Resources.readNew;
                            conversationHtml.EmailImageType = EmailImageTypes.None;
                            conversationText.EmailImageType = EmailImageTypes.None;
                            if (_conversationModel != null && _conversationModel.CurrentConversation != null)
                            {
                                ReplyItemslabel.Text = _conversationModel.CurrentConversation.ActivitesRelatedEmail.Subject;
                                replIteeLable2.Text = _conversationModel.CurrentConversation.ActivitesRelatedEmail.Subject;
                                setConversationHtmlTitle(_conversationModel.CurrentConversation.ActivitesRelatedEmail);
                            }
                            break;
                        // Forwarded and Replied show the generic ReplItemTitle label and take the
                        // header from ActivitesReplyRelatedEmail, not ActivitesRelatedEmail.
                        case Conversation.ConversationContentTypes.Forwarded:
                            imageContentTextTitle.Image = Properties.Resources.CommentfwNew;
                            imageContentHtmlTitle.Image = Properties.Resources.CommentfwNew;
                            conversationHtml.EmailImageType = EmailImageTypes.Forward;
                            conversationText.EmailImageType = EmailImageTypes.Forward;
                            ReplyItemslabel.Text = ResourceUtils.GetMessage("ReplItemTitle");
                            replIteeLable2.Text = ResourceUtils.GetMessage("ReplItemTitle");
                            if (_conversationModel != null && _conversationModel.CurrentConversation != null)
                            {
                                setConversationHtmlTitle(_conversationModel.CurrentConversation.ActivitesReplyRelatedEmail);
                            }
                            break;
                        case Conversation.ConversationContentTypes.Replied:
                            imageContentTextTitle.Image = Properties.Resources.CommentReplyNew;
                            imageContentHtmlTitle.Image = Properties.Resources.CommentReplyNew;
                            conversationHtml.EmailImageType = EmailImageTypes.Reply;
                            conversationText.EmailImageType = EmailImageTypes.Reply;
                            ReplyItemslabel.Text = ResourceUtils.GetMessage("ReplItemTitle");
                            replIteeLable2.Text = ResourceUtils.GetMessage("ReplItemTitle");
                            if (_conversationModel != null && _conversationModel.CurrentConversation != null)
                            {
                                setConversationHtmlTitle(_conversationModel.CurrentConversation.ActivitesReplyRelatedEmail);
                            }
                            break;
                    }

                    btnContentHtml.Image = Properties.Resources.txt;
                    btnContentHtml.Tooltip = ResourceUtils.GetMessage("btnBackContentToolTip");
                    btnContentHtml.Text = "";
                    btnContentHtml.AutoSize = false;
                    btnContentHtml.Width = btnContentText.Width;
                    btnContentHtml.Height = btnContentText.Height;
                    btnContentHtml.ImageFixedSize = new System.Drawing.Size(16, 16);
                    btnContentHtml.Cursor = Cursors.Default;
                    btnContentHtml.HotTrackingStyle = eHotTrackingStyle.Default;
                    btnContentHtml.ImagePosition = eImagePosition.Right;
                    btnContentHtml.TextAlignment = eButtonTextAlignment.Center;

                    // Each way appends the related-email node count to its caption and checks the
                    // matching menu item. For example Medium with 4 nodes gives the
                    // RelatedStarterSubject text followed by "  (4)".
                    if (_conversationWay == ViewConversationRelatedEmailWay.Largel)
                    {
                        menuRelatedEmailMode.Text = ResourceUtils.GetMessage("RelatedStarterOrSubject") + "  (" + this.advTreeGridRelatedEmail.Nodes.Count.ToString() + ")";
                        menuConversationLargeMode.Checked = true;
                    }
                    else if (_conversationWay == ViewConversationRelatedEmailWay.Medium)
                    {
                        menuRelatedEmailMode.Text = ResourceUtils.GetMessage("RelatedStarterSubject") + "  (" + this.advTreeGridRelatedEmail.Nodes.Count.ToString() + ")";
                        menuConversationMediumMode.Checked = true;
                    }
                    else if (_conversationWay == ViewConversationRelatedEmailWay.Small)
                    {
                        menuRelatedEmailMode.Text = ResourceUtils.GetMessage("RelatedStarter") + "  (" + this.advTreeGridRelatedEmail.Nodes.Count.ToString() + ")";
                        menuConversationSmailMode.Checked = true;
                    }
                    else if (_conversationWay == ViewConversationRelatedEmailWay.CustomMode)
                    {
                        // Custom mode shows the chosen mode's Condition plus the count and checks
                        // its sub-item by Tag, with the same cast and Tag rules as in the Normal
                        // branch.
                        menuRelatedEmailMode.Text = _choosedCEMCustomMode.Condition + "  (" + this.advTreeGridRelatedEmail.Nodes.Count.ToString() + ")";

                        foreach (var item in menuRelatedEmailMode.SubItems)
                        {
                            ButtonItem bbItem = (ButtonItem)item;
                            if (bbItem.Tag.ToString().Equals(_choosedCEMCustomMode.CustomModelID.ToString()))
                            {
                                bbItem.Checked = true;
                                break;
                            }
                        }
                    }
                    tabItemParticipant.Text = this.advTreeGridParticipant.ParticipantNodes.Count.ToString();
                    tabItemAttachments.Text = this.advTreeGridAttachment.AttachmentNodes.Count.ToString();
                    tabItemEmails.Text = this.advTreeGridRelatedEmail.Nodes.Count.ToString();

                    onceRefresh = true;
                    menuConversationSetMode.Enabled = true;
                    menuTopConversationSetMode.Enabled = true;
                    break;
            }
            // The trailing panel choice runs only in the Standard panel display way and only when
            // the branch set onceRefresh. On first run neither panel is touched. After that, a
            // saved true shows the upper text panel and a saved false shows the lower HTML panel.
            // These are the values the two Content*Way methods store.
            if (onceRefresh && _xPanelDisplayWay == ViewXPanelDisplayWay.Standard)
            {
                if (RegisterUtils.GetFirstRunStatus())
                {
                }
                else if (RegisterUtils.GetViewContainerModel())
                {
                    //隐藏下方正文
                    this.BackContentpanelEx.Hide();
                    //显示上方内容区
                    this.TopContentPanelEx.Show();
                    this.TopContentPanelEx.Refresh();
                }
                else
                {
                    //隐藏上方区域                    
                    this.TopContentPanelEx.Hide();
                    this.BackContentpanelEx.Show();
                    //显示下方html
                    this.BackContentpanelEx.Refresh();
                }
            }
            // The tabs may show only a count, so their tooltips carry the full label text,
            // including the related-email mode caption.
            tabItemParticipant.Tooltip = Participantlabel.Text;
            tabItemAttachments.Tooltip = Attachmentslabel.Text;
            tabItemEmails.Tooltip = menuRelatedEmailMode.Text;
        }

        /// <summary>
        /// Fills the header fields of both viewers from one email. Recipient names are joined with
        /// "; " and the trailing two characters are cut. For example recipients A and B build "A;
        /// B; ", which becomes "A; B".
        /// </summary>
        private void setConversationHtmlTitle(RelatedEmail relatedEmail)
        {
            string sendName = String.Empty;
            string recName = String.Empty;
            string ccName = String.Empty;
            string subject = String.Empty;
            string sendOnTime = String.Empty;

            sendName = relatedEmail.SendName;
            subject = relatedEmail.Subject;
            try
            {
                // The send time is formatted with the system date-time pattern and then passed
                // through string.Format. Any exception from either step leaves the time empty, so
                // a bad date still lets the rest of the header show.
                sendOnTime = string.Format(relatedEmail.SendOnTime.ToString(ProjectUtils.GetSystemDateTimePattern()));
            }
            catch
            {
                sendOnTime = string.Empty;
            }
            if (relatedEmail.Recipents != null)
            {
                foreach (Recipient recipent in relatedEmail.Recipents)
                {
                    recName = recName + recipent.RpName + "; ";
                }
            }
            // Each recipient appends "; ", so a non-empty result is at least two characters long
            // before the cut. The log only records an exception if the Substring call fails.
            if (!String.IsNullOrEmpty(recName))
            {
                try
                {
                    recName = recName.Substring(0, recName.Length - 2);
                }
                catch (System.Exception ex)
                {
                    _log.Error(ex);
                }
            }
            conversationHtml.FromName = sendName;
            conversationHtml.ToName = recName;
            conversationHtml.Subject = subject;
            // The SendName property of both viewers receives the formatted send time, not a name.
            // Reset in Initialization clears it again.
            conversationHtml.SendName = sendOnTime;


            conversationText.FromName = sendName;
            conversationText.Subject = subject;
            conversationText.SendName = sendOnTime;
            conversationText.ToName = recName;
        }

        /// <summary>
        /// The navigation handler is empty, so navigation events trigger no action here.
        /// </summary>
        private void webBrowserAD_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
        }

        private void Window_Error(object sender, HtmlElementErrorEventArgs e)
        {
            // Leaving Handled false lets the browser control apply its default handling to script
            // errors, not suppress them.
            e.Handled = false;
        }

        /// <summary>
        /// Shows the lower HTML panel and brings it to the front. The button gets the txt image to
        /// offer the way back to text. Saving false makes the next SwitchDisplayWay refresh open
        /// the HTML panel again.
        /// </summary>
        public void ContentTextWayToContentHtmlWay()
        {

            _contentContentDisplayWay = ViewContentDisplayWay.Html;
            this.TopContentPanelEx.Hide();
            this.BackContentpanelEx.Show();
            this.BackContentpanelEx.BringToFront();
            this.BackContentpanelEx.Refresh();
            btnContentHtml.Image = Properties.Resources.txt;
            RegisterUtils.SetViewContainerModel(false);
        }

        /// <summary>
        /// The reverse of the HTML switch: shows the upper text panel, gives the button the html
        /// image and saves true, so later refreshes keep the text panel.
        /// </summary>
        public void ContentHtmlWayToContentTextWay()
        {

            _contentContentDisplayWay = ViewContentDisplayWay.Text;
            this.BackContentpanelEx.Hide();
            //显示上方内容区
            this.TopContentPanelEx.Show();
            this.TopContentPanelEx.BringToFront();
            this.TopContentPanelEx.Refresh();
            btnContentHtml.Image = Properties.Resources.html;
            RegisterUtils.SetViewContainerModel(true);
        }

        /// <summary>
        /// The field is stored before the refresh, so the controller request and both fill calls
        /// that follow can read the new order. Nothing is refilled while the view is in
        /// Initialization. The order is saved as 0 for ASC and 1 otherwise, and menuAEMOrder is
        /// checked only for the non-ASC order.
        /// </summary>
        public void SetAEMSortWay(ViewAEMSortWay aemSortWay)
        {
            _aemSortWay = aemSortWay;

            if (!(_displayWay == ViewDisplayWay.Initialization))
            {
                _conversationControl.RequestRefreshCoversationContainerText();
                fillConversationText();
                fillConversationHtml();
            }

            if (aemSortWay == ViewAEMSortWay.ASC)
            {
                RegisterUtils.SetAEMSortWay(0);
                menuAEMOrder.Checked = false;
            }
            else
            {
                RegisterUtils.SetAEMSortWay(1);
                menuAEMOrder.Checked = true;
            }
        }


        /// <summary>
        /// Read-only accessors for the mode fields. They return the stored values and change
        /// nothing.
        /// </summary>
        public ViewDisplayWay GetViewDisplayWay()
        {
            return _displayWay;
        }

        public ViewConversationRelatedEmailWay GetViewConversationWay()
        {
            return _conversationWay;
        }

        public ViewShowAEMWay GetViewShowAEMWay()
        {
            return _showAEMWay;
        }

        public ViewAEMSortWay GetAEMSortWay()
        {
            return _aemSortWay;
        }

        public CEMCustomMode GetChoosedCEMCustomMode()
        {
            return _choosedCEMCustomMode;
        }


        public void RemoveRelatedEmail(RelatedEmail relatedEmail)
        {
        }

        /// <summary>
        /// Rebuilds the viewers' content and the participant list after a text change. Participants
        /// are cleared first so the refill does not stack on old nodes. Only the participant label
        /// count is refreshed here, not the tab counter or its tooltip.
        /// </summary>
        public void UpdateConversationContainerText()
        {
            this.advTreeGridParticipant.ClearParticipants();

            fillConversationText();
            fillConversationHtml();

            fillConversationParticipants();
            Participantlabel.Text = _participantLabelTitleName + "  (" + this.advTreeGridParticipant.ParticipantNodes.Count.ToString() + ")";
        }

        /// <summary>
        /// Switches to one related email inside the current conversation. Participants and
        /// attachments lose their data sources and nodes and are refilled, while the related-email
        /// tree keeps its nodes and only marks the given email as active at the end.
        /// </summary>
        public void UpdateRelatedEmailOfConversation(RelatedEmail relatedEmail)
        {
            btnSend.Tooltip = String.Empty;
            buttonItem_ReplyAll.Tooltip = String.Empty;

            this.advTreeGridParticipant.RealAems = null;
            this.advTreeGridParticipant.RealParticipants = null;
            this.advTreeGridParticipant.ActiveParticipants = null;
            this.advTreeGridParticipant.ClearParticipants();

            this.advTreeGridAttachment.RealAttachments = null;
            this.advTreeGridAttachment.ActiveAttachments = null;
            this.advTreeGridAttachment.ClearAttachments();
            fillConversationText();
            fillConversationHtml();
            fillConversationParticipants();
            fillConversationAttachments();

            this.advTreeGridRelatedEmail.MarkActiveRelatedEmail(relatedEmail);
        }

        /// <summary>
        /// Reloads a whole conversation. All four tree grids lose their data sources and active
        /// items, and the related-email, reply and attachment trees are cleared of nodes. The
        /// parentModel argument is not read here.
        /// </summary>
        public void UpdateConversation(IConversationModel parentModel)
        {
            btnSend.Tooltip = String.Empty;
            buttonItem_ReplyAll.Tooltip = String.Empty;

            this.advTreeGridParticipant.RealAems = null;
            this.advTreeGridParticipant.RealParticipants = null;
            this.advTreeGridParticipant.ActiveParticipants = null;

            this.advTreeGridRelatedEmail.RealRelatedEmails = null;
            this.advTreeGridRelatedEmail.ActiveRelatedEmail = default(RelatedEmail);
            this.advTreeGridRelatedEmail.ClearRelatedEmails();

            this.advTreeGridAttachment.RealAttachments = null;
            this.advTreeGridAttachment.ActiveAttachments = null;
            this.advTreeGridAttachment.ClearAttachments();

            this.advTreeGridReplyItems.RealRelatedEmails = null;
            this.advTreeGridReplyItems.ActiveRelatedEmail = default(RelatedEmail);
            this.advTreeGridReplyItems.ClearRelatedEmails();

            // Text, HTML and participants are rebuilt only when isUpdateHtml is true. Otherwise
            // the participant tree keeps its old nodes even though its data sources were just set
            // to null.
            if (isUpdateHtml)
            {
                fillConversationText();
                fillConversationHtml();
                this.advTreeGridParticipant.ClearParticipants();
                fillConversationParticipants();
            }

            // Related emails, reply items, attachments and custom modes are always refilled, after
            // the optional content refill.
            fillConversationRelatedEmails();
            fillConversationReplyEmail();
            fillConversationAttachments();

            fillCustomModes();
        }

        #endregion
    }
}
