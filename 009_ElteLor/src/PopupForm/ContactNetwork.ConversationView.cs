/*
 * Loads the current conversation's HTML file into htmlBrowser and fills in its header fields. It
 * opens emails and attachments clicked in that browser, and pops out related emails using the
 * entry and store ids of the row selected in the email or attachment grid. It also drives the
 * retention-period combo box, which accepts preset or typed day counts, saves the choice through
 * RegisterUtils and reloads data through LoadData. Shared state lives in _conversationModel,
 * _viewConversationWay, _currentDays and isInitComboxRetentionPeriod; that flag must stay set
 * while the combo is rebuilt, so that its selection events do not start a reload.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using DevComponents.DotNetBar;

using Microsoft.Office;
using Microsoft.Office.Core;
using GarneVo.ControlsLib.GridControls;
using GarneVo.DataSource;
using GarneVo.ComLib;
using GarneVo.Utils;


using GarneVo.DataOperator;
using ElteLor.ConversationController;
using GarneVo.ControlsLib.ConversationBrowser;
namespace ElteLor.PopupForm
{
    public partial class ContactNetwork : ConversationController.IConversationView
    {
        
        public void EnableQuickReply()
        {
        }

        public void DisableQuickReply()
        {
        }

        public void SetViewQuickReplyState(bool value)
        {
        }

        public void EnableHasMoreAEM()
        {
            // The "more" panel is shown here and hidden again by DisableHasMoreAEM, which
            // OnStartLoadConversation calls at the start of each load.
            panelMoreAEM.Visible = true;
        }

        public void DisableHasMoreAEM()
        {
            panelMoreAEM.Visible = false;
        }
        public void SwitchDisplayWay(ViewDisplayWay viewDisplayWay)
        {
        }
        public void ContentTextWayToContentHtmlWay()
        {
        }
        public void ContentHtmlWayToContentTextWay()
        {
        }

        public ViewConversationRelatedEmailWay GetViewConversationWay()
        {
            // Returns the pop-out size last held in this field, which is the value the popout menu
            // status is synced with before it opens.
            return _viewConversationWay;
        }

        public ViewDisplayWay GetViewDisplayWay()
        {
            // Returns Conversation unconditionally; no field backs this value.
            return ViewDisplayWay.Conversation;
        }

        public ViewShowAEMWay GetViewShowAEMWay()
        {
            return _viewShowAemWay;
        }

        public ViewAEMSortWay GetAEMSortWay()
        {
            // A stored sort setting of 1 means descending; any other stored value, including 0,
            // gives ascending.
            return RegisterUtils.GetAEMSortWay() == 1 ? ViewAEMSortWay.DESC : ViewAEMSortWay.ASC;
        }

        public CEMCustomMode GetChoosedCEMCustomMode()
        {
            // Returns the enum's zero value, whatever the user has chosen elsewhere.
            return default(CEMCustomMode);
        }

        public void UpdateRelatedEmailOfConversation(RelatedEmail relatedEmail)
        {
        }

        private void setConversationHtmlTitle(RelatedEmail relatedEmail)
        {
            // Each header value starts empty, so a missing recipient list leaves the To field as
            // an empty string rather than null.
            string fromName = string.Empty;
            string toName = string.Empty;
            string ccName = string.Empty;
            string subject = string.Empty;
            string sendToTime = string.Empty;
            fromName = relatedEmail.SendName;
            subject = relatedEmail.Subject;
            sendToTime = relatedEmail.SendOnTime.ToString();
            if (relatedEmail.Recipents != null)
            {
                // Names are joined with a trailing "; " after each one, e.g. recipients Ann and
                // Bob give "Ann; Bob; ".
                foreach (Recipient recipent in relatedEmail.Recipents)
                {
                    toName = toName + recipent.RpName + "; ";
                }
            }
            // A non-empty toName always ends in "; ", so it is at least two characters long and
            // cutting the last two gives "Ann; Bob".
            if (!string.IsNullOrEmpty(toName))
            {
                try
                {
                    toName = toName.Substring(0, toName.Length - 2);
                }
                catch (Exception err)
                {
                    _log.Error(err);
                }
            }
            htmlBrowser.FromName = fromName;
            htmlBrowser.Subject = subject;
            // The send time string is written to the browser's SendName property, while the
            // sender's name goes to FromName.
            htmlBrowser.SendName = sendToTime;
            htmlBrowser.ToName = toName;
        }

        /// <summary>
        /// Reads the conversation from the _conversationModel field, not from parentModel, and does
        /// nothing when no conversation is current.
        /// </summary>
        public void UpdateConversation(IConversationModel parentModel)
        {
            if (_conversationModel.CurrentConversation != null)
            {
                // The HTML is loaded before the header fields are set from the conversation's
                // activities email.
                htmlBrowser.Load(_conversationModel.CurrentConversation.ConversationHtmlFilePath);
                setConversationHtmlTitle(_conversationModel.CurrentConversation.ActivitesRelatedEmail);
            }
        }
        public void UpdateConversationContainerText()
        {
            if (_conversationModel.CurrentConversation != null)
            {
                // Reloads only the HTML body; unlike UpdateConversation it leaves the header
                // fields as they were.
                htmlBrowser.Load(_conversationModel.CurrentConversation.ConversationHtmlFilePath);
            }
        }
        public void OnStartLoadConversation()
        {
            DisableHasMoreAEM();
        }
        public void OnEndLoadConversation()
        {
        }
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
        private void btnPopoutConversation_Click(object sender, EventArgs e)
        {

            
        }

        private void btnPopoutConversation_PopupShowing(object sender, EventArgs e)
        {
            // Before the popout dropdown opens, the menu's checked state is synced with the
            // current _viewConversationWay.
            SetRightPanelPopOutConversationMenuStatus(_viewConversationWay);
        }

        /// <summary>
        /// With the attachment tab selected, the id comes from the email that owns the selected
        /// attachment (held in the node's Tag); otherwise it is read from the email grid's entry id
        /// column. Returns an empty string when nothing is selected.
        /// </summary>
        private string GetEntryId()
        {
            string entryId = string.Empty;
            if (tabControl2.SelectedTab == tabItemAttachment)
            {
                if (relatedAttachmentGrid.CurrentAttachmentNode != null)
                {
                    entryId = ((Attachment)relatedAttachmentGrid.CurrentAttachmentNode.Tag).parentRelatedEmail.EntryID;
                }
            }
            else
            {
                if (relatedEmailGrid.CurrentRelatedEmailNode != null)
                {
                    entryId = relatedEmailGrid.CurrentRelatedEmailNode.Cells[relatedEmailGrid.advTreeColumnEntryIDIndex].Text;                    
                }
            }
            return entryId;
        }

        /// <summary>
        /// Mirrors GetEntryId, using the store id instead, so the two ids are taken from the same
        /// source for a given tab.
        /// </summary>
        private string GetStoreId()
        {
            string storeId = string.Empty;
            if (tabControl2.SelectedTab == tabItemAttachment)
            {
                if (relatedAttachmentGrid.CurrentAttachmentNode != null)
                {
                    storeId = ((Attachment)relatedAttachmentGrid.CurrentAttachmentNode.Tag).parentRelatedEmail.StoreID;
                }
            }
            else
            {
                if (relatedEmailGrid.CurrentRelatedEmailNode != null)
                {
                    storeId = relatedEmailGrid.CurrentRelatedEmailNode.Cells[relatedEmailGrid.advTreeColumnStoreIDIndex].Text;
                }
            }
            return storeId;
        }
        
        private void biSameStarterEmailSubject_Click(object sender, EventArgs e)
        {
            // Largel is the menu state for popping out emails that share the starter email or the
            // subject; any exception is shown to the user instead of escaping the click handler.
            try
            {
                // The guard checks the email grid even when the attachment tab is selected, in
                // which case the ids come from the selected attachment.
                if (relatedEmailGrid.CurrentRelatedEmailNode != null)
                {
                    SetRightPanelPopOutConversationMenuStatus(ViewConversationRelatedEmailWay.Largel);
                    string entryId = GetEntryId();
                    string storeId = GetStoreId();
                    popuOutStarterOrSubjectEmail(entryId, storeId, true);
                }
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        private void btnSameSubjectLine_Click(object sender, EventArgs e)
        {
            try
            {
                if (relatedEmailGrid.CurrentRelatedEmailNode != null)
                {
                    // Medium is the menu state for popping out emails with the same subject line.
                    SetRightPanelPopOutConversationMenuStatus(ViewConversationRelatedEmailWay.Medium);
                    string entryId = GetEntryId();
                    string storeId = GetStoreId();
                    popuOutSubjectLineEmail(entryId, storeId, true);
                }
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        private void btnSameStarterEmail_Click(object sender, EventArgs e)
        {
            try
            {
                if (relatedEmailGrid.CurrentRelatedEmailNode != null)
                {
                    // Small is the menu state for popping out emails with the same starter email.
                    SetRightPanelPopOutConversationMenuStatus(ViewConversationRelatedEmailWay.Small);
                    string entryId = GetEntryId();
                    string storeId = GetStoreId();
                    popuOutStarterEmail(entryId, storeId, true);
                }
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        private void htmlBrowser_AemSubjectClick(object sender, AemSubjectClickEventArgs e)
        {
            try
            {
                // The clicked subject carries its own entry and store ids, so no grid selection is
                // involved.
                string entryId = e.EntryID;
                string storeId = e.StoreID;
                openEmail(entryId, storeId);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        private void htmlBrowser_AttachmentClick(object sender, AttachmentClickEventArgs e)
        {
            if (_conversationModel!=null)
            {
                // Looks up the attachment in the current conversation by the MD5 sent from the
                // browser, and opens it only when its stored hash matches exactly.
                Attachment downloadAttachment = _conversationModel.CurrentConversation.Attachments.FindAttachmentWithMd5(e.Md5);
                if (downloadAttachment.FileMD5.Equals(e.Md5))
                {
                    openAttachment(downloadAttachment);
                }
            }
        }
        private void ContactNetwork_Shown(
            object sender, 
            EventArgs e)
        {
        }
        private void ContactNetwork_SizeChanged(object sender, EventArgs e)
        {
            // Email grid columns are resized with the form for as long as
            // blnRelatedEmailGirdSizeChanged stays false.
            if (!blnRelatedEmailGirdSizeChanged)
            {
                relatedEmailGrid.SetAdvTreeColumnSize();
            }
        }
        private void relatedAttachmentGrid_SizeChanged(object sender, EventArgs e)
        {
            // The attachment grid columns are sized only on the first size change; the flag then
            // stops any further automatic resizing.
            if (!blnAttachmentGirdSizeChanged)
            {
                relatedAttachmentGrid.SetAdvTreeColumnSize();
                blnAttachmentGirdSizeChanged = true;
            }
        }
        private void relatedEmailGrid_SizeChanged(object sender, EventArgs e)
        {
        }
     
        private static ContactNetwork _instance = null;

        /// <summary>
        /// A single logger, named after the executing assembly, is shared by all instances.
        /// </summary>
        private static log4net.ILog _log = log4net.LogManager.GetLogger(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name);
        #region Internal Types 

        /// <summary>
        /// Defines the types of possible "from/to" & person/organization searches for contact details. 
        /// </summary>
        private enum SearchTypes
        {
            /// <summary>
            /// Specifies that the search is for emails that are all sent from a person
            /// </summary>
            FromPerson,

            /// <summary>
            /// Specifies that the search is for emails that are sent from people that belong to an organization
            /// </summary>
            FromOrganization,

            /// <summary>
            /// Specifies that the search is for emails that are all sent to a person
            /// </summary>
            ToPerson,

            /// <summary>
            /// Specifies that the search is for emails that are sent to people that belong to an organization
            /// </summary>
            ToOrganization,

            /// <summary>
            /// Specifies to show all emails related to a Participant
            /// </summary>
            ShowAll
        }

        /// <summary>
        /// Holds the arguments for the query background worker
        /// </summary>
        private sealed class QueryArgument
        {
            public SearchTypes QueryType;
            public Participant QueryParticipant;
        }

        /// <summary>
        /// Holds the results of the worker.
        /// </summary>
        private sealed class QueryResult
        {
            public RelatedEmailCollection Emails;
            public ParticipantCollection Participants;
            public AttachmentCollection Attachments;
        }

        /// <summary>
        /// Holds a restore point in case there are no results
        /// </summary>
        private sealed class RestorePoint
        {
            public Participant Participant;
            public SearchTypes SearchType;
        }
        #endregion
        

        private void cboRetentionPeriod_SelectedIndexChanged(object sender, EventArgs e)
        {
            // During initComboboxRetentionPeriod, setting DataSource and SelectedIndex raise this
            // event; the flag ignores those so the rebuild does not reload emails.
            if (isInitComboxRetentionPeriod)
            {

            }
            else
            {
                if (cboRetentionPeriod.SelectedItem != null)
                {
                    // Items are DictionaryEntry pairs whose key is the day count, e.g. "Last 60
                    // Days" gives 60, and "All" gives 0.
                    DictionaryEntry de = (DictionaryEntry)cboRetentionPeriod.SelectedItem;
                    int days = Convert.ToInt32(de.Key);

                    _currentDays = days;
                    RetriveEmails(days);
                }
            }
        }

        /// <summary>
        /// Rebuilds the preset list and selects the entry that matches currentDays. A value with no
        /// preset, such as 45, leaves the index at -1 and shows "Last 45 Days" as free text.
        /// </summary>
        private void initComboboxRetentionPeriod(int currentDays)
        {
            try
            {
                int selectIndex = -1;
                isInitComboxRetentionPeriod = true;
                ArrayList itemList = new ArrayList();
                itemList.Add(new DictionaryEntry(0, "All"));

                if (currentDays == 0)
                {
                    selectIndex = 0;
                }

                itemList.Add(new DictionaryEntry(30, "Last 30 Days"));
                if (currentDays == 30)
                {
                    selectIndex = 1;
                }

                itemList.Add(new DictionaryEntry(60, "Last 60 Days"));
                if (currentDays == 60)
                {
                    selectIndex = 2;
                }

                itemList.Add(new DictionaryEntry(90, "Last 90 Days"));
                if (currentDays == 90)
                {
                    selectIndex = 3;
                }

                itemList.Add(new DictionaryEntry(180, "Last 180 Days"));
                if (currentDays == 180)
                {
                    selectIndex = 4;
                }

                this.cboRetentionPeriod.DataSource = itemList;
                this.cboRetentionPeriod.DisplayMember = "Value";
                this.cboRetentionPeriod.ValueMember = "Key";

                if (selectIndex != -1)
                {
                    cboRetentionPeriod.SelectedIndex = selectIndex;
                }
                else
                {
                    cboRetentionPeriod.Text = "Last " + currentDays.ToString() + " Days";
                }
            }
            finally
            {
                // The finally block clears the flag and records the period even if building the
                // list throws, so later selections are not ignored.
                isInitComboxRetentionPeriod = false;
                _currentDays = currentDays;
            }
        }

        private void cboRetentionPeriod_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter applies a typed day count. Zero or text that does not parse shows a message
            // and keeps focus in the box without reloading.
            if (e.KeyValue == (int)Keys.Enter)
            {
                int userInputDays = 0;
                if (int.TryParse(cboRetentionPeriod.Text, out userInputDays))
                {
                    if (userInputDays <= 0)
                    {
                        DevComponents.DotNetBar.MessageBoxEx.Show(
                            ResourceUtils.GetMessage("message034"),
                            ResourceUtils.GetMessage("prompt"),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                        cboRetentionPeriod.Focus();
                        return;
                    }
                    else
                    {
                        // After this the text reads "Last 45 Days", which no longer parses, so a
                        // later Leave only rebuilds the list instead of reloading a second time.
                        cboRetentionPeriod.Text = "Last " + userInputDays.ToString() + " Days";
                        _currentDays = userInputDays;
                        RetriveEmails(userInputDays);
                    }
                }
                else
                {
                    DevComponents.DotNetBar.MessageBoxEx.Show(
                        ResourceUtils.GetMessage("message034"),
                        ResourceUtils.GetMessage("prompt"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    cboRetentionPeriod.Focus();
                }
            }
        }
       
        /// <summary>
        /// Leaving the box applies a positive typed number. Anything else, including a preset label
        /// such as "Last 30 Days", rebuilds the list around _currentDays and does not reload.
        /// </summary>
        private void cboRetentionPeriod_Leave(object sender, EventArgs e)
        {
            int userInputDays = 0;
            if (int.TryParse(cboRetentionPeriod.Text, out userInputDays))
            {
                if (userInputDays <= 0)
                {
                    initComboboxRetentionPeriod(_currentDays);
                }
                else
                {
                    cboRetentionPeriod.Text = "Last " + userInputDays.ToString() + " Days";
                    _currentDays = userInputDays;
                    RetriveEmails(userInputDays);
                }
            }
            else
            {
                initComboboxRetentionPeriod(_currentDays);
            }
        }

        private void cboRetentionPeriod_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only the digits 0–9 (codes 48–57) and backspace (code 8) get through, so minus signs
            // and letters cannot be typed, e.g. pressing 'a' is suppressed.
            if (!((e.KeyChar >= 48 && e.KeyChar <= 57) || (e.KeyChar == 08)))
            {
                e.Handled = true;
            }
        }

        private void RetriveEmails(int period)
        {
            // The period is saved to the settings before LoadData runs.
            RegisterUtils.SetNetWorkRetentPeriod(period);
            LoadData();
        }

        private void lblListEmailsInLast_Click(object sender, EventArgs e)
        {

        }
    }
}
