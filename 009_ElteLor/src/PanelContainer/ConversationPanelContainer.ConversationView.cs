/*
 * Implements the conversation panel's view side: it switches the panel between display modes,
 * swaps the plain-text and HTML content panels and refills the grids when a conversation or
 * related email changes. It also shows the loading overlay, reports the result of a quick reply
 * and opens the contact and priority-queue windows. The fields _displayWay, _conversationWay,
 * _aemSortWay and _choosedCEMCustomMode are cached here, returned by the getters and read again by
 * later calls. SwitchDisplayWay builds its labels and tab captions from the node counts the grids
 * hold at the moment it runs, so the counts reflect whatever the Update methods last filled. The
 * text-or-HTML panel choice is kept in ProjectUtils, written by the two Content...Way methods and
 * read back at the end of SwitchDisplayWay.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Rendering;
using GarneVo.Business;
using GarneVo.Business.DALEngine;
using GarneVo.DataSource;
using GarneVo.Business.DAO;
using GarneVo.Utils;
using ElteLor.ConversationController;
using ElteLor.ZenreRoForOutlook;
using ElteLor.ZenreRoForOutlook.EventArgs;
using ElteLor.ZenreRoForOutlook.ForOutlookNativieBean;
using ElteLor.ZenreRoForOutlook.ForOutlookUser;
using ElteLor.ZenreRoForOutlook.ForOutlookSBMLib;
using ElteLor.ExceptionCollection;
using ElteLor.Object;
using ElteLor.PopupForm;
using ElteLor.PrioritySettingManager;
using ElteLor.Properties;
using ZenmeNex.GarneVo.Active;
using log4net;
using Microsoft.Office.Interop.Outlook;
using Office = Microsoft.Office.Interop.Outlook;
using DataTable = System.Data.DataTable;
using Attachment = GarneVo.DataSource.Attachment;


namespace ElteLor.PanelContainer
{
    internal partial class ConversationPanelContainer : UserControl, IConversationView
    {
        #region IConversationView 成员

        #region 事件

        /// <summary>
        /// Stores the new mode before any control is touched, because SetAEMSortWay and the HTML
        /// load-complete handler later read _displayWay to decide whether to act. Each case sets
        /// title text, font, cursor, icons, button layout, menu state and counts for its mode. The
        /// final block then decides which content panel is shown.
        /// </summary>
        public void SwitchDisplayWay(ViewDisplayWay viewDisplayWay)
        {
            _displayWay = viewDisplayWay;
            // Initialization, Normal, CustomModeNormal and Conversation set this to true. The two
            // "selected" cases leave it false because they force the HTML panel themselves. A mode
            // not listed in the switch changes nothing except the three tab tooltips at the end.
            bool isRefreshContent = false;
            switch (_displayWay)
            {
                case ViewDisplayWay.Initialization:
                    // Initialization resets both content controls and hides the four content and
                    // search buttons. The title then reads "Conversation" without underline and
                    // with the default cursor, so it does not look clickable.
                    conversationText.IsConversation = false;

                    conversationText.Rest();
                    conversationHtml.Rest(true);

                    btnContentText.Visible = false;
                    btnContentHtml.Visible = false;
                    btnSearchContentTxt.Visible = false;
                    btnSearchContentHtml.Visible = false;

                    lblContentTextTitle.Visible = true;
                    lblContentHtmlTitle.Visible = true;

                    // One Font built from the text label's current face and size is assigned to
                    // both titles. Initialization uses bold italic; the other modes add underline
                    // to go with the hand cursor.
                    Font boldFont = new Font(lblContentTextTitle.Font.Name, lblContentTextTitle.Font.Size, FontStyle.Bold | FontStyle.Italic);
                    lblContentTextTitle.Font = boldFont;
                    lblContentHtmlTitle.Font = boldFont;
                    lblContentTextTitle.Text = ResourceUtils.GetMessage("Conversation");
                    lblContentHtmlTitle.Text = ResourceUtils.GetMessage("Conversation");
                    lblContentTextTitle.Cursor = Cursors.Default;
                    lblContentHtmlTitle.Cursor = Cursors.Default;

                    imageContentTextTitle.Visible = true;
                    imageContentHtmlTitle.Visible = true;
                    this.imageContentTextTitle.Image = Resources.comment;
                    this.imageContentHtmlTitle.Image = Resources.comment;

                    menuConversationSetMode.Enabled = false;
                    menuTopConversationSetMode.Enabled = false;


                    Participantlabel.Text = _participantLabelTitleName;
                    Attachmentslabel.Text = _AttachmentsLabelTitleName;

                    // Only the related-email menu caption depends on the size mode here, and no
                    // count is appended. In CustomMode the stored setting maps 0, 1 and 2 to the
                    // same captions as Big, Medium and Small. Any other stored value leaves the
                    // previous caption unchanged.
                    if (_conversationWay == ViewConversationWay.Big)
                    {
                        menuRelatedEmailMode.Text = ResourceUtils.GetMessage("RelatedStarterOrSubject");
                    }
                    else if (_conversationWay == ViewConversationWay.Medium)
                    {
                        menuRelatedEmailMode.Text = ResourceUtils.GetMessage("RelatedStarterSubject");
                    }
                    else if (_conversationWay == ViewConversationWay.Small)
                    {
                        menuRelatedEmailMode.Text = ResourceUtils.GetMessage("RelatedStarter");
                    }
                    else if (_conversationWay == ViewConversationWay.CustomMode)
                    {
                        int mode = ProjectUtils.GetViewConversationWay();
                        if (mode == 0)
                        {
                            menuRelatedEmailMode.Text = ResourceUtils.GetMessage("RelatedStarterOrSubject");
                        }
                        else if (mode == 1)
                        {
                            menuRelatedEmailMode.Text = ResourceUtils.GetMessage("RelatedStarterSubject");
                        }
                        else if (mode == 2)
                        {
                            menuRelatedEmailMode.Text = ResourceUtils.GetMessage("RelatedStarter");
                        }
                    }

                    // Emptying the tab captions means the tabs show no counts until a later mode
                    // writes them again.
                    tabItemParticipant.Text = string.Empty;
                    tabItemAttachments.Text = string.Empty;
                    tabItemRelatedEmails.Text = string.Empty;

                    DisableQuickReply();
                    DisableHasMoreAEM();

                    isRefreshContent = true;
                    break;
                // Normal and CustomModeNormal share one branch. Titles get underline and a hand
                // cursor, and each label gets its grid's count appended while the tab shows only
                // the number. For example, 3 participant nodes give the label "<title>  (3)" and
                // the tab "3".
                case ViewDisplayWay.Normal:
                case ViewDisplayWay.CustomModeNormal:
                    btnContentText.Visible = true;
                    btnContentHtml.Visible = true;
                    btnSearchContentTxt.Visible = true;
                    btnSearchContentHtml.Visible = true;

                    lblContentTextTitle.Visible = true;
                    lblContentHtmlTitle.Visible = true;
                    Font boldFontUnderLine = new Font(lblContentTextTitle.Font.Name, lblContentTextTitle.Font.Size, FontStyle.Bold | FontStyle.Italic | FontStyle.Underline);
                    lblContentTextTitle.Font = boldFontUnderLine;
                    lblContentHtmlTitle.Font = boldFontUnderLine;
                    lblContentTextTitle.Text = ResourceUtils.GetMessage("ContentEmailSubject");
                    lblContentHtmlTitle.Text = ResourceUtils.GetMessage("ContentEmailSubject");

                    lblContentTextTitle.Cursor = Cursors.Hand;
                    lblContentHtmlTitle.Cursor = Cursors.Hand;


                    Participantlabel.Text = _participantLabelTitleName + "  (" + advTreeGridParticipant.ParticipantNodes.Count.ToString() + ")";
                    tabItemParticipant.Text = advTreeGridParticipant.ParticipantNodes.Count.ToString();

                    Attachmentslabel.Text = _AttachmentsLabelTitleName + "  (" + advTreeGridAttachment.AttachmentNodes.Count.ToString() + ")";
                    tabItemAttachments.Text = advTreeGridAttachment.AttachmentNodes.Count.ToString();

                    this.imageContentTextTitle.Image = Resources.eps_closedHS;
                    this.imageContentHtmlTitle.Image = Resources.eps_closedHS;



                    // btnContentHtml is restyled as a 16x16 icon button, sized to match
                    // btnContentText, with its text cleared. The selected branch below turns the
                    // same button into a 24x20 back arrow, so every branch that shows it sets its
                    // full layout again rather than relying on the previous mode.
                    btnContentHtml.Image = Resources.txt;
                    btnContentHtml.Tooltip = ResourceUtils.GetMessage("btnBackContentToolTip");

                    btnContentHtml.Text = "";
                    btnContentHtml.AutoSize = false;
                    btnContentHtml.Width = btnContentText.Width;
                    btnContentHtml.Height = btnContentText.Height;
                    btnContentHtml.ImageFixedSize = new Size(16, 16);
                    btnContentHtml.Cursor = Cursors.Default;
                    btnContentHtml.HotTrackingStyle = eHotTrackingStyle.None;
                    btnContentHtml.ImagePosition = eImagePosition.Left;
                    btnContentHtml.TextAlignment = eButtonTextAlignment.Center;

                    DisableHasMoreAEM();

                    isRefreshContent = true;
                    // The caption always starts from the "RelatedStarter" text with the
                    // related-email count. In CustomMode it is then replaced by the chosen mode's
                    // Condition, which carries no count. This branch also disables both set-mode
                    // menus.
                    menuRelatedEmailMode.Text = ResourceUtils.GetMessage("RelatedStarter") + "  (" + advTreeGridRelatedEmail.Nodes.Count.ToString() + ")";
                    tabItemRelatedEmails.Text = advTreeGridRelatedEmail.Nodes.Count.ToString();

                    menuConversationSetMode.Enabled = false;
                    menuTopConversationSetMode.Enabled = false;

                    if (_conversationWay == ViewConversationWay.CustomMode)
                    {
                        menuRelatedEmailMode.Text = _choosedCEMCustomMode.Condition;
                        // Sub items are matched on the string form of their Tag against the custom
                        // mode's ID, and the first match is checked. Every sub item therefore
                        // needs a non-null Tag. Items checked earlier are not unchecked here.
                        foreach (ButtonItem btnHigh in menuRelatedEmailMode.SubItems)
                        {
                            if (btnHigh.Tag.ToString().Equals(_choosedCEMCustomMode.CustomModelID.ToString()))
                            {
                                btnHigh.Checked = true;
                                break;
                            }
                        }
                    }
                    break;
                // Participant or related-email selection shares this branch. It updates the three
                // tab counts, but the related-email menu caption is left as the previous mode set
                // it. btnContentHtml becomes a 24x20 back button with a hand cursor.
                case ViewDisplayWay.ParticipantSelected:
                case ViewDisplayWay.RelatedEmailsSelected:
                    btnContentText.Visible = true;
                    btnContentHtml.Visible = true;
                    btnSearchContentTxt.Visible = true;
                    btnSearchContentHtml.Visible = true;

                    lblContentTextTitle.Visible = true;
                    lblContentHtmlTitle.Visible = true;
                    Font boldFontUL2 = new Font(lblContentTextTitle.Font.Name, lblContentTextTitle.Font.Size, FontStyle.Bold | FontStyle.Italic | FontStyle.Underline);
                    lblContentTextTitle.Font = boldFontUL2;
                    lblContentHtmlTitle.Font = boldFontUL2;

                    lblContentTextTitle.Text = ResourceUtils.GetMessage("ContentEmailSubject");
                    lblContentHtmlTitle.Text = ResourceUtils.GetMessage("ContentEmailSubject");

                    lblContentTextTitle.Cursor = Cursors.Hand;
                    lblContentHtmlTitle.Cursor = Cursors.Hand;

                    Participantlabel.Text = _participantLabelTitleName + "  (" + advTreeGridParticipant.ParticipantNodes.Count.ToString() + ")";
                    tabItemParticipant.Text = advTreeGridParticipant.ParticipantNodes.Count.ToString();

                    Attachmentslabel.Text = _AttachmentsLabelTitleName + "  (" + advTreeGridAttachment.AttachmentNodes.Count.ToString() + ")";
                    tabItemAttachments.Text = advTreeGridAttachment.AttachmentNodes.Count.ToString();

                    tabItemRelatedEmails.Text = advTreeGridRelatedEmail.Nodes.Count.ToString();

                    btnContentHtml.Image = Resources.Back_0;
                    btnContentHtml.Tooltip = ResourceUtils.GetMessage("btnBackToolTip");

                    btnContentHtml.AutoSize = false;
                    btnContentHtml.Width = 24;
                    btnContentHtml.Height = 20;
                    btnContentHtml.ImageFixedSize = new System.Drawing.Size(24, 20);
                    btnContentHtml.Cursor = Cursors.Hand;
                    btnContentHtml.HotTrackingStyle = eHotTrackingStyle.None;
                    btnContentHtml.ImagePosition = eImagePosition.Left;
                    btnContentHtml.TextAlignment = eButtonTextAlignment.Center;

                    this.TopContentPanelEx.Hide();
                    this.BackContentpanelEx.Show();
                    this.BackContentpanelEx.Refresh();
                    // Because this branch has already shown and raised the HTML panel, keeping
                    // isRefreshContent false stops the final block from swapping in the text panel
                    // according to the saved preference.
                    isRefreshContent = false; this.BackContentpanelEx.BringToFront();

                    this.imageContentTextTitle.Image = Resources.eps_closedHS;
                    this.imageContentHtmlTitle.Image = Resources.eps_closedHS;

                    // The set-mode menus are enabled only in the selected and Conversation modes;
                    // Initialization and Normal disable them.
                    menuConversationSetMode.Enabled = true;
                    menuTopConversationSetMode.Enabled = true;
                    break;
                // Conversation mode uses the "ContentSubject" title and the comment icon. It
                // restores the 16x16 button layout and checks the menu item that matches the
                // current size mode.
                case ViewDisplayWay.Conversation:
                    btnContentText.Visible = true;
                    btnContentHtml.Visible = true;
                    btnSearchContentTxt.Visible = true;
                    btnSearchContentHtml.Visible = true;

                    lblContentTextTitle.Visible = true;
                    lblContentHtmlTitle.Visible = true;
                    lblContentTextTitle.Text = ResourceUtils.GetMessage("ContentSubject");
                    lblContentHtmlTitle.Text = ResourceUtils.GetMessage("ContentSubject");

                    Font boldFontUL3 = new Font(lblContentTextTitle.Font.Name, lblContentTextTitle.Font.Size, FontStyle.Bold | FontStyle.Italic | FontStyle.Underline);
                    lblContentTextTitle.Font = boldFontUL3;
                    lblContentHtmlTitle.Font = boldFontUL3;
                    lblContentTextTitle.Cursor = Cursors.Hand;
                    lblContentHtmlTitle.Cursor = Cursors.Hand;

                    Participantlabel.Text = _participantLabelTitleName + "  (" + advTreeGridParticipant.ParticipantNodes.Count.ToString() + ")";
                    Attachmentslabel.Text = _AttachmentsLabelTitleName + "  (" + advTreeGridAttachment.AttachmentNodes.Count.ToString() + ")";

                    this.imageContentTextTitle.Image = Resources.comment;
                    this.imageContentHtmlTitle.Image = Resources.comment;

                    btnContentHtml.Image = Resources.txt;
                    btnContentHtml.Tooltip = ResourceUtils.GetMessage("btnBackContentToolTip");

                    btnContentHtml.Text = "";
                    btnContentHtml.AutoSize = false;
                    btnContentHtml.Width = btnContentText.Width;
                    btnContentHtml.Height = btnContentText.Height;
                    btnContentHtml.ImageFixedSize = new System.Drawing.Size(16, 16);
                    btnContentHtml.Cursor = Cursors.Default;
                    btnContentHtml.HotTrackingStyle = eHotTrackingStyle.None;
                    btnContentHtml.ImagePosition = eImagePosition.Left;
                    btnContentHtml.TextAlignment = eButtonTextAlignment.Center;

                    // The count is appended to the caption for the active size mode. For example,
                    // Medium with 5 related-email nodes gives "<RelatedStarterSubject text>  (5)".
                    // Only the matching mode item is set to checked; the others are not cleared
                    // here.
                    if (_conversationWay == ViewConversationWay.Big)
                    {
                        menuRelatedEmailMode.Text = ResourceUtils.GetMessage("RelatedStarterOrSubject") + "  (" + advTreeGridRelatedEmail.Nodes.Count.ToString() + ")";
                        this.menuConversationLargeMode.Checked = true;
                    }
                    else if (_conversationWay == ViewConversationWay.Medium)
                    {
                        menuRelatedEmailMode.Text = ResourceUtils.GetMessage("RelatedStarterSubject") + "  (" + advTreeGridRelatedEmail.Nodes.Count.ToString() + ")";
                        this.menuConversationMediumMode.Checked = true;
                    }
                    else if (_conversationWay == ViewConversationWay.Small)
                    {
                        menuRelatedEmailMode.Text = ResourceUtils.GetMessage("RelatedStarter") + "  (" + advTreeGridRelatedEmail.Nodes.Count.ToString() + ")";
                        this.menuConversationSmailMode.Checked = true;
                    }
                    else if (_conversationWay == ViewConversationWay.CustomMode)
                    {
                        menuRelatedEmailMode.Text = _choosedCEMCustomMode.Condition + "  (" + advTreeGridRelatedEmail.Nodes.Count.ToString() + ")";
                        foreach (ButtonItem btnHigh in menuRelatedEmailMode.SubItems)
                        {
                            if (btnHigh.Tag.ToString().Equals(_choosedCEMCustomMode.CustomModelID.ToString()))
                            {
                                btnHigh.Checked = true;
                                break;
                            }
                        }
                    }

                    tabItemParticipant.Text = advTreeGridParticipant.ParticipantNodes.Count.ToString();
                    tabItemAttachments.Text = advTreeGridAttachment.AttachmentNodes.Count.ToString();
                    tabItemRelatedEmails.Text = advTreeGridRelatedEmail.Nodes.Count.ToString();

                    isRefreshContent = true;

                    menuConversationSetMode.Enabled = true;
                    menuTopConversationSetMode.Enabled = true;
                    break;
            }
            // The panel swap runs only when the branch asked for it and the outer panel is in its
            // Normal layout. The saved flag means true for the text panel and false for the HTML
            // panel, the same values the two methods below write.
            if (isRefreshContent && _xPanelDisplayWay == XPanelDisplayWay.Normal)
            {
                if (ProjectUtils.GetViewContainerModel())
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
            }
            // Tooltips copy the final label and menu texts, so hovering a tab that shows only "3"
            // reveals the full caption with its count.
            tabItemParticipant.Tooltip = Participantlabel.Text;
            tabItemAttachments.Tooltip = Attachmentslabel.Text;
            tabItemRelatedEmails.Tooltip = menuRelatedEmailMode.Text;
        }

        /// <summary>
        /// Records HTML mode, hides the text panel, raises the HTML panel and saves false. Saving
        /// it means the next SwitchDisplayWay refresh reopens the HTML panel.
        /// </summary>
        public void ContentTextWayToContentHtmlWay()
        {
            _contentContentDisplayWay = ViewContentDisplayWay.Html;
            this.TopContentPanelEx.Hide();
            this.BackContentpanelEx.Show();
            this.BackContentpanelEx.BringToFront();
            this.BackContentpanelEx.Refresh();
            ProjectUtils.SetViewContainerModel(false);
        }

        /// <summary>
        /// The reverse of the method above: it records Text mode, raises the text panel and saves
        /// true.
        /// </summary>
        public void ContentHtmlWayToContentTextWay()
        {
            _contentContentDisplayWay = ViewContentDisplayWay.Text;
            this.BackContentpanelEx.Hide();
            this.TopContentPanelEx.Show();
            this.TopContentPanelEx.BringToFront();
            this.TopContentPanelEx.Refresh();
            ProjectUtils.SetViewContainerModel(true);
        }

        /// <summary>
        /// The new order is stored first, then the text and HTML content is refilled through the
        /// controller, but only outside Initialization, where there is no content to reorder. The
        /// order is written to the registry and the menu is updated in every mode.
        /// </summary>
        public void SetAEMSortWay(ViewAEMSortWay aemSortWay)
        {
            _aemSortWay = aemSortWay;
            if (_displayWay != ViewDisplayWay.Initialization)
            {
                this._conversationControl.RequestRefreshCoversationContainerText();
                fillConversationText();
                fillConversationHtml();
            }

            // OldToNew is saved as 0 and any other value as 1. menuAEMOrder is checked exactly
            // when the order is not OldToNew.
            if (aemSortWay == ViewAEMSortWay.OldToNew)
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
        /// Returns the mode cached by the last SwitchDisplayWay call; the view is not inspected
        /// again.
        /// </summary>
        public ViewDisplayWay GetViewDisplayWay()
        {
            return _displayWay;
        }

        public ViewConversationWay GetViewConversationWay()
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
        /// Refreshes text, HTML and participants only; attachments and related emails keep their
        /// nodes. Only the participant label is updated, so the participant tab caption and tooltip
        /// keep their old count until the next SwitchDisplayWay.
        /// </summary>
        public void UpdateConversationContainerText()
        {
            advTreeGridParticipant.ClearParticipants();
            fillConversationText();
            fillConversationHtml();
            fillConversationParticipants();
            this.Participantlabel.Text = _participantLabelTitleName + "  (" + advTreeGridParticipant.ParticipantNodes.Count.ToString() + ")";
        }

        /**
        * 更新Conversation
        * <summary>
        * 更新Conversation
        * </summary>
        **/
        public void UpdateRelatedEmailOfConversation(RelatedEmail relatedEmail)
        {
            // Tooltips and the participant and attachment caches are cleared before refilling, so
            // no data from the previously selected email survives. The related-email grid is not
            // cleared, so the list stays in place. The chosen email is marked active only after
            // the other grids are refilled.
            btnSend.Tooltip = string.Empty;
            buttonItem_ReplyAll.Tooltip = string.Empty;

            advTreeGridParticipant.RealAems = null;
            advTreeGridParticipant.RealParticipants = null;
            advTreeGridParticipant.ActiveParticipants = null;
            advTreeGridParticipant.ClearParticipants();

            advTreeGridAttachment.RealAttachments = null;
            advTreeGridAttachment.ActiveAttachments = null;
            advTreeGridAttachment.ClearAttachments();

            fillConversationText();
            fillConversationHtml();

            fillConversationParticipants();
            fillConversationAttachments();
            advTreeGridRelatedEmail.MarkActiveRelatedEmail(relatedEmail);
        }

        /**
        * 更新Conversation
        * <summary>
        * 更新Conversation
        * </summary>
        **/
        public void UpdateConversation(IConversationModel parentModel)
        {
            // Unlike the related-email update, this also clears the related-email grid and its
            // active entry, then refills all three grids and the custom-mode list for the new
            // conversation.
            btnSend.Tooltip = string.Empty;
            buttonItem_ReplyAll.Tooltip = string.Empty;

            advTreeGridParticipant.RealAems = null;
            advTreeGridParticipant.RealParticipants = null;
            advTreeGridParticipant.ActiveParticipants = null;
            advTreeGridParticipant.ClearParticipants();

            advTreeGridRelatedEmail.RealRelatedEmails = null;
            advTreeGridRelatedEmail.ActiveRelatedEmail = default(RelatedEmail);
            advTreeGridRelatedEmail.ClearRelatedEmails();

            advTreeGridAttachment.RealAttachments = null;
            advTreeGridAttachment.ActiveAttachments = null;
            advTreeGridAttachment.ClearAttachments();

            fillConversationText();
            fillConversationHtml();

            fillConversationParticipants();
            fillConversationRelatedEmails();
            fillConversationAttachments();
            fillCustomModes();
        }

        /**
         * 加载当前Conversation内容完成
         * <summary>
         * 加载当前Conversation内容完成
         * </summary>
         **/
        private void conversationHtml_LoadConversationComplated(object sender)
        {
            // Works only in Conversation mode. It takes the index returned for the active related
            // email's EntryID; an empty EntryID, an index of 0 or less, or no AEMs leaves the HTML
            // as it is.
            if (_displayWay == ViewDisplayWay.Conversation)
            {
                string entryId = this._conversationModel.CurrentConversation.ActivitesRelatedEmail.EntryID;
                if (!string.IsNullOrEmpty(entryId))
                {
                    int viewAemIndex = _conversationBusines.GetRelatedEmailAemxID(entryId);
                    if (viewAemIndex > 0 && this._conversationModel.CurrentConversation.AEMs != null && this._conversationModel.CurrentConversation.AEMs.Count > 0)
                    {
                        // A direct hit on the index re-renders the HTML at that index. Otherwise
                        // the index is looked up as text with FindAemWithAemlist, and the found
                        // AEM's own AemIndex is used. For example, index 7 with no direct hit,
                        // found at position 2 whose AemIndex is 5, leads to
                        // fillConversationHtml("5").
                        int thisIndex = this._conversationModel.CurrentConversation.AEMs.FindAemWithAemIndex(viewAemIndex);
                        if (thisIndex < 0)
                        {
                            thisIndex = this._conversationModel.CurrentConversation.AEMs.FindAemWithAemlist(viewAemIndex.ToString());
                            if (thisIndex >= 0)
                            {
                                AEM SelAEM = this._conversationModel.CurrentConversation.AEMs[thisIndex];//如果是最复杂的情况，需要根据sbmid查时间排序时，需要滚动到当前邮件，并且高亮显示！！
                                fillConversationHtml(SelAEM.AemIndex.ToString());
                            }
                        }
                        else
                        {
                            fillConversationHtml(viewAemIndex.ToString());
                        }
                    }
                }
            }
        }

        /**
            * Quick Replay函数
            * <summary>
            *  Quick Replay函数
            * </summary>
            **/
        public void OnQuickReplyCompleted()
        {
            // The reply box is cleared first. The confirmation appears only while the stored
            // "DoNotShowPrompt_SendCompleteInfo" value is 0; the GetValue call passes 0 as its
            // default argument. The dialog receives that same key name.
            textBoxQuickReplayContent.Text = string.Empty;
            if (Convert.ToInt16(Helper.CurrentUser.GetValue(GarneVo.Utils.Properties.Settings.Default.regrootkey, "DoNotShowPrompt_SendCompleteInfo", 0)) == 0)
            {
                GarneVo.Utils.Form.frmCustomMessagebox frmDel = new GarneVo.Utils.Form.frmCustomMessagebox(ResourceUtils.GetMessage("message010"), ResourceUtils.GetMessage("prompt"), "DoNotShowPrompt_SendCompleteInfo");
                frmDel.ShowDialog();
            }
        }

        /**
          * Quick Replay函数
          * <summary>
          *  Quick Replay函数
          * </summary>
          **/
        public void OnQuickReplyError()
        {
            // Only an error box is shown. The quick-reply text is not cleared, so the user can
            // send it again.
            DevComponents.DotNetBar.MessageBoxEx.Show(ResourceUtils.GetMessage("message011"), ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /**
         * 功能：开始加载会话中的所有数据，包括（搜索结果和我激活的下级子元素）函数
         * <summary>
         * 开始加载会话中的所有数据，包括（搜索结果和我激活的下级子元素）函数
         * </summary>
         **/
        public void OnStartLoadConversation()
        {
            // Calling Refresh right after Show and BringToFront makes the overlay and its label
            // repaint at once instead of waiting for the message loop.
            DisableHasMoreAEM();
            panelLoading.Show();
            labelLoading.Show();
            panelLoading.BringToFront();
            panelLoading.Refresh();
            labelLoading.Refresh();
        }

        /**
         * 功能：结束加载会话中的所有数据，包括（搜索结果和我激活的下级子元素）函数
         * <summary>
         * 结束加载会话中的所有数据，包括（搜索结果和我激活的下级子元素）函数
         * </summary>
         **/
        public void OnEndLoadConversation()
        {
            // Only panelLoading is hidden here; labelLoading's own Visible state is left as
            // OnStartLoadConversation set it.
            panelLoading.Hide();
        }

        /// <summary>
        /// The panel and its splitter are shown or hidden together. The two SendToBack calls run in
        /// this order so that barBottom ends up furthest back in the z-order, behind the
        /// quick-reply panel.
        /// </summary>
        public void SetViewQuickReplyState(bool value)
        {
            this.QuickReplypanelEx.Visible = value;
            this.QuickReplayexpandableSplitter.Visible = value;
            this.QuickReplypanelEx.SendToBack();
            barBottom.SendToBack();
        }

        #endregion

        private void menuContactManager_Click(object sender, EventArgs e)
        {
            // Opens the contact manager as a modal dialog, blocking this panel until it closes.
            ContactManage frmContactManage = new ContactManage();
            frmContactManage.ShowDialog();
        }
        private void menuPriorityQueueManager_Click(object sender, EventArgs e)
        {
            // A non-zero static handle means a priority-queue window already exists. A minimized
            // window is restored and any other is brought to the foreground, then the method
            // returns without creating a second instance.
            if (PriorityQueueManage.ActiveInstanceHandle != IntPtr.Zero)
            {
                if (SafeNativeMethods.IsIconic(PriorityQueueManage.ActiveInstanceHandle))
                {
                    SafeNativeMethods.ShowWindow(PriorityQueueManage.ActiveInstanceHandle, (int)Structs.ShowCommands.SW_SHOWNORMAL);
                }
                else
                {
                    SafeNativeMethods.SetForegroundWindow(PriorityQueueManage.ActiveInstanceHandle);
                }
                return;
            }

            // The form receives this panel's two managers, the two engines taken from
            // _sbmLibManager and the value 1. Its Handle is stored before Show, and reading Handle
            // creates the window handle at that point.
            PriorityQueueManage frmPriorityQueueManager = new PriorityQueueManage(_rdoMailComManager, _sbmLibManager, _sbmLibManager.ElmEngine, _sbmLibManager.ElmEngineContactbook, 1);//实例化邮件发送
            PriorityQueueManage.ActiveInstanceHandle = frmPriorityQueueManager.Handle;
            frmPriorityQueueManager.Show();
        }

        #endregion
    }
}
