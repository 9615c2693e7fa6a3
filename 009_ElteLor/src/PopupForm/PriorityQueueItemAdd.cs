/*
 * A dialog that collects queue member addresses or domains into QueueMembers, working in one of
 * two modes chosen by the radio-style cbInputMember. In typed mode, the text is checked by IsEmail
 * and then checked against the queue in QueueID for duplicates. In search mode, the user checks
 * nodes in advTreeSearchResult. An email search fills the tree with contacts as parents and
 * addresses as checkable children. A domain search fills it with flat checkable domain rows.
 * _searchType records which search last filled the tree, and DoInsert, IsCheckedEmailOrDomain and
 * the node click handler read it to know which tree level holds the checkboxes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using DevComponents.DotNetBar;
using DevComponents.AdvTree;

using System.Data;
using GarneVo.DataSource;
using GarneVo.ComLib;
using GarneVo.Utils;
using GarneVo.Business;
using GarneVo.DataOperator;


using Extensibility;


namespace ElteLor.PopupForm
{
    public class PriorityQueueItemAdd : DevComponents.DotNetBar.Office2007Form
    {
        /// <summary>
        /// Changes only after a search returns rows, so an empty or failed search clears the tree
        /// but leaves the previous mode in place.
        /// </summary>
        private SearchType _searchType = SearchType.SearchEmail;

        private DevComponents.DotNetBar.ButtonX btnOK;
        private DevComponents.DotNetBar.ButtonX btnCancel;
        private DevComponents.DotNetBar.Controls.TextBoxX txtSearchMember;
        private DevComponents.DotNetBar.ButtonX btnSearchEmail;
        private DevComponents.AdvTree.AdvTree advTreeSearchResult;
        private DevComponents.AdvTree.Node node16;
        private DevComponents.AdvTree.Node node17;
        private DevComponents.AdvTree.Node node18;
        private DevComponents.AdvTree.Node node20;
        private DevComponents.AdvTree.Node node21;
        private DevComponents.AdvTree.Node node22;
        private DevComponents.AdvTree.Node node27;
        private DevComponents.AdvTree.Node node28;
        private DevComponents.AdvTree.Node node30;
        private DevComponents.AdvTree.Node node31;
        private DevComponents.AdvTree.NodeConnector nodeConnector3;
        private DevComponents.DotNetBar.ElementStyle elementStyle3;
        private DevComponents.DotNetBar.ButtonX btnSearchDomain;

        /// <summary>
        /// Supplies contact lookups for the email search.
        /// </summary>
        private GarneVo.ComLib.CeMLibManager _CeMLibManager;
        /// <summary>
        /// Supplies the duplicate check for typed input and the domain search.
        /// </summary>
        private GarneVo.Business.CustomQueueBusines _customQueueBusiness;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbInputMember;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbSearchMember;
        private DevComponents.DotNetBar.Controls.TextBoxX txtInputMember;
        private System.Windows.Forms.Panel pnlSearch;
        private DevComponents.DotNetBar.ButtonX btnSaveAndNew;

        /// <summary>
        /// Filled by DoInsert with trimmed addresses or domains; it is created once in the
        /// constructor and nothing here clears it, so repeated inserts on one instance append to
        /// it.
        /// </summary>
        public ArrayList QueueMembers;
        /// <summary>
        /// Read only by the duplicate check for typed input, so the caller must set it before OK is
        /// pressed; picks from the search tree are not checked against it.
        /// </summary>
        public int QueueID;
        public System.Windows.Forms.Label labelLoading;
        private System.ComponentModel.IContainer components = null;

        public PriorityQueueItemAdd(GarneVo.ComLib.CeMLibManager CeMLibManager, GarneVo.Business.CustomQueueBusines customQueueBusiness)
        {
            _CeMLibManager = CeMLibManager;
            _customQueueBusiness = customQueueBusiness;

            // Created before InitializeComponent so the list is never null, even if no member is
            // ever added.
            QueueMembers = new ArrayList();

            InitializeComponent();
        }

        /// <summary>
        /// The designer starts in typed mode, so focus goes to the typed box; a failure to restore
        /// the saved position is shown and does not stop the form from loading.
        /// </summary>
        private void PriorityQueueItemAdd_Load(object sender, System.EventArgs e)
        {
            txtInputMember.SelectAll();
            txtInputMember.Focus();

            try
            {
                ProjectUtils.LoadFormPosition(this);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // The designer also sets this button as CancelButton with DialogResult Cancel, so Esc
            // ends the dialog the same way.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Only this box's change is handled; because both boxes are radio-styled, checking
        /// cbSearchMember unchecks this one and lands in the else branch, enabling the search panel
        /// and disabling the typed box.
        /// </summary>
        private void cbInputMember_CheckedChanged(object sender, EventArgs e)
        {
            if (cbInputMember.Checked)
            {
                txtInputMember.Enabled = true;
                pnlSearch.Enabled = false;

                txtInputMember.SelectAll();
                txtInputMember.Focus();
            }
            else
            {
                txtInputMember.Enabled = false;
                pnlSearch.Enabled = true;
            }
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            DoInsert(false);
        }

        /// <summary>
        /// Shared by OK, Save &amp; New and Enter in the typed box. Every failed validation returns
        /// before DialogResult is set, so the dialog stays open for correction. Success adds to
        /// QueueMembers and sets Yes when continueAdd is true, or No when it is false; neither
        /// branch uses OK.
        /// </summary>
        private void DoInsert(bool continueAdd)
        {
            if (cbInputMember.Checked)
            {
                if (txtInputMember.Text.Trim() == "")
                {
                    MessageBoxEx.Show("Please enter an email address or domain name.", "Prompt", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    txtInputMember.SelectAll();
                    txtInputMember.Focus();
                    return;
                }

                if (IsEmail(txtInputMember.Text.Trim()) || IsEmail("a@" + txtInputMember.Text.Trim()))
                {
                    // Only the typed path runs this lookup, and it is given the same trimmed text
                    // that is added below.
                    if (_customQueueBusiness.CheckQueueMemberExisted(QueueID, txtInputMember.Text.Trim()))
                    {
                        MessageBoxEx.Show("Queue member '" + txtInputMember.Text.Trim() + "' already existed in the queue.", "Prompt", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    QueueMembers.Add(txtInputMember.Text.Trim());
                }
                else
                {
                    MessageBoxEx.Show("The text that you entered is not an email address or domain name.", "Prompt", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    txtInputMember.SelectAll();
                    txtInputMember.Focus();
                    return;
                }
            }
            else
            {
                // Search mode needs at least one checked node at the level that _searchType says
                // holds checkboxes.
                if (!IsCheckedEmailOrDomain())
                {
                    MessageBoxEx.Show(ResourceUtils.GetMessage("PriorityQueueItemAdd_NoItemsChecked"), "Prompt", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // In domain mode the top-level nodes carry the checkbox and DataKey. In email mode
                // the top-level nodes are contact names without a DataKey, so only their child
                // address nodes are read, and any check on a parent is ignored.
                foreach (DevComponents.AdvTree.Node node in this.advTreeSearchResult.Nodes)
                {
                    if (_searchType == SearchType.SearchDomain)
                    {
                        if (node.Checked)
                        {
                            this.QueueMembers.Add(node.DataKey.ToString());
                        }
                    }
                    else
                    {
                        foreach (DevComponents.AdvTree.Node childNode in node.Nodes)
                        {
                            if (childNode.Checked)
                            {
                                this.QueueMembers.Add(childNode.DataKey.ToString());
                            }
                        }
                    }
                }
            }

            if (continueAdd)
                this.DialogResult = DialogResult.Yes;
            else
                this.DialogResult = DialogResult.No;

        }

        /// <summary>
        /// Mirrors the traversal in DoInsert. The inner break leaves only the child loop, so the
        /// outer loop keeps scanning, but the flag cannot return to false.
        /// </summary>
        private bool IsCheckedEmailOrDomain()
        {
            bool checkedParticipant = false;

            foreach (DevComponents.AdvTree.Node node in this.advTreeSearchResult.Nodes)
            {
                if (_searchType == SearchType.SearchDomain)
                {
                    if (node.Checked)
                    {
                        checkedParticipant = true;
                        break;
                    }
                }
                else
                {
                    foreach (DevComponents.AdvTree.Node childNode in node.Nodes)
                    {
                        if (childNode.Checked)
                        {
                            checkedParticipant = true;
                            break;
                        }
                    }
                }
            }
            return checkedParticipant;
        }

        /// <summary>
        /// Regex.Match searches anywhere in the string, so success means some part of the text fits
        /// the pattern.
        /// </summary>
        public bool IsEmail(string strEmail)
        {
            Match emailMatch = Regex.Match(strEmail, @"\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*", RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
            return emailMatch.Success;
        }

        /// <summary>
        /// Enter in the typed box acts like OK, not like Save &amp; New.
        /// </summary>
        private void txtInputMember_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyValue == (int)Keys.Enter)
                DoInsert(false);
        }

        private void btnSearchEmail_Click(object sender, System.EventArgs e)
        {
            DoSearchEmail();
        }

        /// <summary>
        /// Clears the tree and shows the loading label, then pumps messages so both repaint before
        /// the slow lookups. It merges two sources: a pattern lookup with the text wrapped in %,
        /// and every contact read from Outlook, which is fuzzily filtered by the text as both name
        /// and address. Any exception is shown, and the finally block always hides the label.
        /// </summary>
        private void DoSearchEmail()
        {
            try
            {
                this.advTreeSearchResult.Nodes.Clear();
                labelLoading.Visible = true;
                Application.DoEvents();

                ParticipantCollection ppColOfOutlook = _CeMLibManager.FindContactByNameEmail("%" + this.txtSearchMember.Text.Trim() + "%");
                ParticipantCollection participants;
                ParticipantCollection allOutlookContactParticipants = _CeMLibManager.RdoContactItemManager.ReadOutlookAllContactItemToParticipants();
                // Empty search text skips filtering, so every contact is listed.
                if (string.IsNullOrEmpty(txtSearchMember.Text.Trim()))
                    participants = allOutlookContactParticipants;
                else
                    participants = allOutlookContactParticipants.FuzzyFindParticipantsWithNameOrAddress(this.txtSearchMember.Text.Trim(), this.txtSearchMember.Text.Trim());

                if (participants == null)
                {
                    participants = new ParticipantCollection();
                }

                // Contacts already present receive a clone of each address they lack, and new
                // contacts are added as clones. For example, an existing contact with a@x, merged
                // with the same contact carrying a@x and b@x, ends up with a@x and b@x.
                if (ppColOfOutlook != null && ppColOfOutlook.Count > 0)
                {
                    foreach (GarneVo.DataSource.Participant pp in ppColOfOutlook)
                    {
                        if (participants.Contains(pp))
                        {
                            int index = participants.FindParticipantIndex(pp);
                            // Guards against a negative index even after Contains succeeds.
                            if (index >= 0)
                            {
                                // If the existing entry has no email list, the incoming addresses
                                // are dropped, not added.
                                if (participants[index].Emails != null)
                                {
                                    if (pp.Emails != null && pp.Emails.Count > 0)
                                    {
                                        foreach (ParticipantEmailAddress ppEmail in pp.Emails)
                                        {
                                            if (participants[index].Emails.Contains(ppEmail))
                                                continue;
                                            participants[index].Emails.AddSample(ppEmail.Clone());
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            participants.Add((GarneVo.DataSource.Participant)pp.Clone());
                        }
                    }
                }

                // The label is hidden before the modal message box so that it does not stay
                // visible behind the message.
                if (participants.Count == 0)
                {
                    labelLoading.Visible = false;
                    Application.DoEvents();

                    MessageBoxEx.Show("No result found.", "Prompt", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    // Each participant becomes a parent node. Each of its addresses becomes a
                    // checkable child whose DataKey is the address, which DoInsert later reads. A
                    // participant without emails still appears, with no children.
                    foreach (GarneVo.DataSource.Participant p in participants)
                    {
                        DevComponents.AdvTree.Node participantNode = new DevComponents.AdvTree.Node();
                        participantNode.Text = p.DisplayName;

                        if (p.Emails != null)
                        {
                            foreach (ParticipantEmailAddress pp in p.Emails)
                            {
                                DevComponents.AdvTree.Node pEmailNode = new DevComponents.AdvTree.Node();
                                pEmailNode.Text = pp.Address;
                                pEmailNode.DataKey = pp.Address;
                                pEmailNode.CheckBoxVisible = true;

                                participantNode.Nodes.Add(pEmailNode);
                            }
                        }

                        this.advTreeSearchResult.Nodes.Add(participantNode);
                        participantNode.Expanded = true;
                    }
                    // Sorts only the top-level contact nodes.
                    this.advTreeSearchResult.Nodes.Sort();

                    _searchType = SearchType.SearchEmail;
                }
            }
            catch (Exception ex) { Errors.Show(ex); }
            finally
            {
                labelLoading.Visible = false;
                Application.DoEvents();
            }
        }

        /// <summary>
        /// DoSearchDomain has no catch of its own, so its exceptions pass through its finally block
        /// and are shown here.
        /// </summary>
        private void btnSearchDomain_Click(object sender, System.EventArgs e)
        {
            try
            {
                DoSearchDomain();
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        /// <summary>
        /// The text is checked by ProjectUtils.IsDomainName before the tree is cleared, so invalid
        /// input keeps the previous results on screen.
        /// </summary>
        private void DoSearchDomain()
        {
            try
            {
                if (!ProjectUtils.IsDomainName(this.txtSearchMember.Text.Trim()))
                {
                    MessageBoxEx.Show(ResourceUtils.GetMessage("PriorityQueueItemAdd_ValidateDomainName"), ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.txtSearchMember.Focus();
                    return;
                }

                this.advTreeSearchResult.Nodes.Clear();
                labelLoading.Visible = true;
                Application.DoEvents();

                // Expects a "domain" column in the result; rows where it is blank are skipped. If
                // every row is blank, the tree stays empty, no message is shown, and the mode
                // still switches to domain.
                DataTable table = _customQueueBusiness.SearchDomain(this.txtSearchMember.Text.Trim());
                if (table.Rows.Count == 0)
                {
                    labelLoading.Visible = false;
                    Application.DoEvents();

                    MessageBoxEx.Show("No result found.", "Prompt", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    foreach (DataRow row in table.Rows)
                    {
                        DevComponents.AdvTree.Node dNode = new DevComponents.AdvTree.Node();
                        string domainRow = row["domain"].ToString();

                        if (string.IsNullOrEmpty(domainRow.Trim()))
                            continue;

                        dNode.Text = row["domain"].ToString();
                        dNode.DataKey = row["domain"].ToString();
                        dNode.CheckBoxVisible = true;

                        this.advTreeSearchResult.Nodes.Add(dNode);
                    }

                    _searchType = SearchType.SearchDomain;
                }
            }
            finally
            {
                labelLoading.Visible = false;
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Enter in the search box always runs the email search, never the domain search.
        /// </summary>
        private void txtSearchMember_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyValue == (int)Keys.Enter)
                DoSearchEmail();
        }

        private void btnSaveAndNew_Click(object sender, System.EventArgs e)
        {
            DoInsert(true);
        }

        /// <summary>
        /// Toggles the selected node's check when the click's X falls outside a fixed pixel range
        /// and leaves clicks inside it alone. The range lies further right in email mode, where the
        /// checkable nodes are children. For example, in domain mode a click at X=30 lies within
        /// 28–39 and toggles nothing here, while a click at X=100 toggles the check. In email mode,
        /// a click on a parent row toggles that parent, which DoInsert ignores.
        /// </summary>
        private void advTreeSearchResult_NodeClick(object sender, TreeNodeMouseEventArgs e)
        {
            int startX;
            int endX;

            if (_searchType == SearchType.SearchDomain)
            {
                startX = 28;
                endX = 39;
            }
            else
            {
                startX = 44;
                endX = 55;
            }

            if (e.X > endX || e.X < startX)
            {
                advTreeSearchResult.SelectedNode.Checked = !advTreeSearchResult.SelectedNode.Checked;
            }
        }

        /// <summary>
        /// The position is saved on every close path, and a failure is shown without cancelling the
        /// close.
        /// </summary>
        private void PriorityQueueItemAdd_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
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
        /// Tells which tree shape is loaded: contacts with address children, or flat domains.
        /// </summary>
        enum SearchType
        {
            SearchEmail,
            SearchDomain
        }

        /// <summary>
        /// Disposes designer components only when called from Dispose, not from the finalizer.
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOK = new DevComponents.DotNetBar.ButtonX();
            this.btnCancel = new DevComponents.DotNetBar.ButtonX();
            this.txtSearchMember = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.btnSearchEmail = new DevComponents.DotNetBar.ButtonX();
            this.advTreeSearchResult = new DevComponents.AdvTree.AdvTree();
            this.labelLoading = new System.Windows.Forms.Label();
            this.nodeConnector3 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle3 = new DevComponents.DotNetBar.ElementStyle();
            this.node20 = new DevComponents.AdvTree.Node();
            this.node21 = new DevComponents.AdvTree.Node();
            this.node22 = new DevComponents.AdvTree.Node();
            this.node16 = new DevComponents.AdvTree.Node();
            this.node17 = new DevComponents.AdvTree.Node();
            this.node18 = new DevComponents.AdvTree.Node();
            this.node27 = new DevComponents.AdvTree.Node();
            this.node28 = new DevComponents.AdvTree.Node();
            this.node30 = new DevComponents.AdvTree.Node();
            this.node31 = new DevComponents.AdvTree.Node();
            this.btnSearchDomain = new DevComponents.DotNetBar.ButtonX();
            this.cbInputMember = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.cbSearchMember = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.txtInputMember = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.pnlSearch = new System.Windows.Forms.Panel();
            this.btnSaveAndNew = new DevComponents.DotNetBar.ButtonX();
            ((System.ComponentModel.ISupportInitialize)(this.advTreeSearchResult)).BeginInit();
            this.advTreeSearchResult.SuspendLayout();
            this.pnlSearch.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnOK.Location = new System.Drawing.Point(195, 331);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(276, 331);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtSearchMember
            // 
            this.txtSearchMember.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSearchMember.Border.Class = "TextBoxBorder";
            this.txtSearchMember.Location = new System.Drawing.Point(18, 3);
            this.txtSearchMember.MaxLength = 100;
            this.txtSearchMember.Name = "txtSearchMember";
            this.txtSearchMember.Size = new System.Drawing.Size(135, 21);
            this.txtSearchMember.TabIndex = 0;
            this.txtSearchMember.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSearchMember_KeyDown);
            // 
            // btnSearchEmail
            // 
            this.btnSearchEmail.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnSearchEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearchEmail.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnSearchEmail.Location = new System.Drawing.Point(159, 3);
            this.btnSearchEmail.Name = "btnSearchEmail";
            this.btnSearchEmail.Size = new System.Drawing.Size(87, 21);
            this.btnSearchEmail.TabIndex = 1;
            this.btnSearchEmail.Text = "Search Email";
            this.btnSearchEmail.Click += new System.EventHandler(this.btnSearchEmail_Click);
            // 
            // advTreeSearchResult
            // 
            this.advTreeSearchResult.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
            this.advTreeSearchResult.AllowDrop = true;
            this.advTreeSearchResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.advTreeSearchResult.BackColor = System.Drawing.SystemColors.Window;
            this.advTreeSearchResult.BackgroundStyle.Class = "TreeBorderKey";
            this.advTreeSearchResult.Controls.Add(this.labelLoading);
            this.advTreeSearchResult.DragDropEnabled = false;
            this.advTreeSearchResult.Location = new System.Drawing.Point(18, 30);
            this.advTreeSearchResult.Name = "advTreeSearchResult";
            this.advTreeSearchResult.NodesConnector = this.nodeConnector3;
            this.advTreeSearchResult.NodeStyle = this.elementStyle3;
            this.advTreeSearchResult.PathSeparator = ";";
            this.advTreeSearchResult.Size = new System.Drawing.Size(321, 198);
            this.advTreeSearchResult.Styles.Add(this.elementStyle3);
            this.advTreeSearchResult.TabIndex = 3;
            this.advTreeSearchResult.Text = "advTree3";
            this.advTreeSearchResult.NodeClick += new DevComponents.AdvTree.TreeNodeMouseEventHandler(this.advTreeSearchResult_NodeClick);
            // 
            // labelLoading
            // 
            this.labelLoading.AutoEllipsis = true;
            this.labelLoading.BackColor = System.Drawing.Color.Transparent;
            this.labelLoading.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Bold);
            this.labelLoading.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.labelLoading.Image = global::ElteLor.Properties.Resources.loading;
            this.labelLoading.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelLoading.Location = new System.Drawing.Point(112, 40);
            this.labelLoading.Name = "labelLoading";
            this.labelLoading.Size = new System.Drawing.Size(88, 93);
            this.labelLoading.TabIndex = 4;
            this.labelLoading.Text = "\r\n\r\n\r\n\r\nLoading...";
            this.labelLoading.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelLoading.Visible = false;
            // 
            // nodeConnector3
            // 
            this.nodeConnector3.LineColor = System.Drawing.SystemColors.ControlText;
            // 
            // elementStyle3
            // 
            this.elementStyle3.Name = "elementStyle3";
            this.elementStyle3.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // node20
            // 
            this.node20.CheckBoxVisible = true;
            this.node20.Expanded = true;
            this.node20.Name = "node20";
            this.node20.Text = "user.a@company.example";
            // 
            // node21
            // 
            this.node21.CheckBoxVisible = true;
            this.node21.Expanded = true;
            this.node21.Name = "node21";
            this.node21.Text = "user.b@mail.example";
            // 
            // node22
            // 
            this.node22.CheckBoxVisible = true;
            this.node22.Expanded = true;
            this.node22.Name = "node22";
            this.node22.Text = "user.c@client.example";
            // 
            // node16
            // 
            this.node16.Expanded = true;
            this.node16.Name = "node16";
            this.node16.Text = "user.d@partner.example (2000)";
            // 
            // node17
            // 
            this.node17.Expanded = true;
            this.node17.Name = "node17";
            this.node17.Text = "user.e@company.example (1560)";
            // 
            // node18
            // 
            this.node18.Expanded = true;
            this.node18.Name = "node18";
            this.node18.Text = "user.f@mail.example (876)";
            // 
            // node27
            // 
            this.node27.Expanded = true;
            this.node27.Name = "node27";
            this.node27.Text = "user.g@vendor.example";
            // 
            // node28
            // 
            this.node28.Expanded = true;
            this.node28.Name = "node28";
            this.node28.Text = "user.h@software.example";
            // 
            // node30
            // 
            this.node30.Expanded = true;
            this.node30.Name = "node30";
            this.node30.Text = "partner.example";
            // 
            // node31
            // 
            this.node31.Expanded = true;
            this.node31.Name = "node31";
            this.node31.Text = "company.example";
            // 
            // btnSearchDomain
            // 
            this.btnSearchDomain.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnSearchDomain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearchDomain.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnSearchDomain.Location = new System.Drawing.Point(252, 3);
            this.btnSearchDomain.Name = "btnSearchDomain";
            this.btnSearchDomain.Size = new System.Drawing.Size(87, 21);
            this.btnSearchDomain.TabIndex = 2;
            this.btnSearchDomain.Text = "Search Domain";
            this.btnSearchDomain.Click += new System.EventHandler(this.btnSearchDomain_Click);
            // 
            // cbInputMember
            // 
            this.cbInputMember.AutoSize = true;
            this.cbInputMember.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.cbInputMember.Checked = true;
            this.cbInputMember.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbInputMember.CheckValue = ((object)("Y"));
            this.cbInputMember.Location = new System.Drawing.Point(12, 12);
            this.cbInputMember.Name = "cbInputMember";
            this.cbInputMember.Size = new System.Drawing.Size(218, 17);
            this.cbInputMember.TabIndex = 0;
            this.cbInputMember.TabStop = false;
            this.cbInputMember.Text = "&Enter email address or domain name";
            this.cbInputMember.CheckedChanged += new System.EventHandler(this.cbInputMember_CheckedChanged);
            // 
            // cbSearchMember
            // 
            this.cbSearchMember.AutoSize = true;
            this.cbSearchMember.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.cbSearchMember.Location = new System.Drawing.Point(12, 68);
            this.cbSearchMember.Name = "cbSearchMember";
            this.cbSearchMember.Size = new System.Drawing.Size(225, 17);
            this.cbSearchMember.TabIndex = 2;
            this.cbSearchMember.TabStop = false;
            this.cbSearchMember.Text = "&Search email address or domain name";
            // 
            // txtInputMember
            // 
            this.txtInputMember.Border.Class = "TextBoxBorder";
            this.txtInputMember.Location = new System.Drawing.Point(30, 35);
            this.txtInputMember.MaxLength = 100;
            this.txtInputMember.Name = "txtInputMember";
            this.txtInputMember.Size = new System.Drawing.Size(260, 21);
            this.txtInputMember.TabIndex = 1;
            this.txtInputMember.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtInputMember_KeyDown);
            // 
            // pnlSearch
            // 
            this.pnlSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSearch.Controls.Add(this.txtSearchMember);
            this.pnlSearch.Controls.Add(this.btnSearchEmail);
            this.pnlSearch.Controls.Add(this.advTreeSearchResult);
            this.pnlSearch.Controls.Add(this.btnSearchDomain);
            this.pnlSearch.Enabled = false;
            this.pnlSearch.Location = new System.Drawing.Point(12, 90);
            this.pnlSearch.Name = "pnlSearch";
            this.pnlSearch.Size = new System.Drawing.Size(349, 231);
            this.pnlSearch.TabIndex = 3;
            // 
            // btnSaveAndNew
            // 
            this.btnSaveAndNew.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnSaveAndNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSaveAndNew.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnSaveAndNew.Location = new System.Drawing.Point(12, 331);
            this.btnSaveAndNew.Name = "btnSaveAndNew";
            this.btnSaveAndNew.Size = new System.Drawing.Size(91, 23);
            this.btnSaveAndNew.TabIndex = 4;
            this.btnSaveAndNew.Text = "Save && New";
            this.btnSaveAndNew.Click += new System.EventHandler(this.btnSaveAndNew_Click);
            // 
            // PriorityQueueItemAdd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(371, 377);
            this.Controls.Add(this.btnSaveAndNew);
            this.Controls.Add(this.pnlSearch);
            this.Controls.Add(this.txtInputMember);
            this.Controls.Add(this.cbSearchMember);
            this.Controls.Add(this.cbInputMember);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(379, 404);
            this.Name = "PriorityQueueItemAdd";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add Queue Members";
            this.Load += new System.EventHandler(this.PriorityQueueItemAdd_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PriorityQueueItemAdd_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.advTreeSearchResult)).EndInit();
            this.advTreeSearchResult.ResumeLayout(false);
            this.pnlSearch.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
