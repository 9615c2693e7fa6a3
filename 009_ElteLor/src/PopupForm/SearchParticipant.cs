/*
 * A dialog for finding one contact by name or email address and handing it back to its caller.
 * Pressing Enter or the search button in the text box runs DoSearchEmail. It reads every contact
 * item through RdoContactItemManager, filters them by the text, merges in stored contacts from
 * FindContactByNameEmail, and rebuilds the tree. The tree has one checkable row per person, with
 * that person's addresses as child rows. Only one person row is treated as checked at a time;
 * _currentCheckNode tracks it, and _IsCheckingNode keeps AfterCheck out of the way while a double
 * click sets the check itself. Continue, or a double click, checks that related emails exist for
 * that person before raising SearchComplated with the participant and SearchType.
 */
using System;
using System.Windows.Forms;
using DevComponents.AdvTree;
using GarneVo.Utils;
using GarneVo.DataSource;
using ElteLor.Properties;
using GarneVo.ComLib;
using GarneVo.Business;
using DevComponents.DotNetBar;

namespace ElteLor.PopupForm
{
    public partial class SearchParticipant : Office2007Form
    {
        /// <summary>
        /// Answers btnOK_Click's question of whether any emails are related to the chosen
        /// participant, as sender or as recipient.
        /// </summary>
        private SearchEmailBusiness _serarchEmailBusines;
        /// <summary>
        /// Chooses which existence check btnOK_Click runs, and is passed unchanged to
        /// SearchComplated subscribers.
        /// </summary>
        public enum SearchParticipantTypes
        {
            FromPerson = 0,
            ToPerson = 1
        }

        /// <summary>
        /// Stays FromPerson unless the caller sets SearchType before the dialog is used.
        /// </summary>
        private SearchParticipantTypes searchType = SearchParticipantTypes.FromPerson;

        public SearchParticipantTypes SearchType
        {
            get { return searchType; }
            set { searchType = value; }
        }

        /// <summary>
        /// True only inside advTreeSearchResult_NodeDoubleClick, so the AfterCheck events raised by
        /// its own Checked changes return at once instead of updating _currentCheckNode a second
        /// time.
        /// </summary>
        private bool _IsCheckingNode = false;
        /// <summary>
        /// Mailbox contacts merged with stored matches by loadAllParticipants; searchParticipants
        /// filters this list in memory. It stays null until loadAllParticipants has run.
        /// </summary>
        private GarneVo.DataSource.ParticipantCollection _realityParticipants = null;

        private CeMLibManager _CeMLibManager;
        /// <summary>
        /// Subscribers receive the chosen participant and the SearchType it was searched under.
        /// </summary>
        public delegate void delegateSearchComplated(Participant participant, SearchParticipantTypes type);
        private delegateSearchComplated c;
        /// <summary>
        /// Stored in the private field c; btnOK_Click raises it only after the existence check
        /// succeeds.
        /// </summary>
        public event delegateSearchComplated SearchComplated
        {
            add { c += value; }
            remove { c -= value; }
        }

        public SearchParticipant(CeMLibManager CeMLibManager, SearchEmailBusiness serarchEmailBusines)
        {
            InitializeComponent();
            _CeMLibManager = CeMLibManager;
            _serarchEmailBusines = serarchEmailBusines;
        }

        /// <summary>
        /// Restores the saved window position; any error is shown to the user rather than thrown.
        /// </summary>
        private void SearchParticipant_Load(object sender, EventArgs e)
        {
            try
            {
                ProjectUtils.LoadFormPosition(this);
            }
            catch (Exception ex) { Errors.Show(ex); }
        }

        private void SearchParticipant_Shown(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception ex) { Errors.Show(ex); }
        }

        /// <summary>
        /// Saves the window position for the next Load.
        /// </summary>
        private void SearchParticipant_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                ProjectUtils.SaveFormPosition(this);
            }
            catch (Exception ex) { Errors.Show(ex); }
        }

        /// <summary>
        /// The one person row treated as checked, or null before any check. It may still point to a
        /// row the user has since unchecked, which is why btnOK_Click also tests Checked.
        /// </summary>
        private DevComponents.AdvTree.Node _currentCheckNode = null;

        /// <summary>
        /// Needs a checked person row; its Tag is cast to Participant, and only top-level rows
        /// carry one.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (_currentCheckNode != null && _currentCheckNode.Checked)
            {
                Participant participant = (Participant)_currentCheckNode.Tag;
                bool isExist = false;
                // FromPerson looks for emails sent by the participant, ToPerson for emails
                // addressed to it; both calls pass true as the second argument.
                if (searchType == SearchParticipantTypes.FromPerson)
                    isExist = _serarchEmailBusines.IsExistRelatedEmailsWithParticipant(participant, true);
                else
                    isExist = _serarchEmailBusines.IsExistRelatedEmailsWithToParticipant(participant, true);

                // With no related emails, the event is not raised and message032 is shown instead.
                if (isExist == true)
                {
                    if (c != null)
                        c(participant, searchType);
                }
                else
                {
                    MessageBoxEx.Show(ResourceUtils.GetMessage("message032"),
                                    ResourceUtils.GetMessage("prompt"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                }

            }
            else
            {
                MessageBoxEx.Show(ResourceUtils.GetMessage("SearchParticipant_NotCheckParticipant"),
                                    ResourceUtils.GetMessage("prompt"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            // btnOK carries DialogResult.OK in the designer, so the click sets that result first;
            // putting None back keeps the dialog open after Continue, whatever the outcome.
            this.DialogResult = DialogResult.None;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Enter runs the full search, the same as the search button inside the text box.
        /// </summary>
        private void txtSearchMember_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == (int)Keys.Enter)
            {
                DoSearchEmail();
            }
        }

        private void btnSearchEmail_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs when a checkbox changes. If the cell belongs to a person other than
        /// _currentCheckNode, the old row is unchecked and the new one recorded. Example: A is
        /// checked and the user checks B, so UncheckLastCheckedNode(B, A) clears A. Clearing A
        /// raises AfterCheck again, where UncheckLastCheckedNode(A, A) returns false and changes
        /// nothing; then _currentCheckNode becomes B.
        /// </summary>
        void advTreeSearchResult_AfterCheck(object sender, AdvTreeCellEventArgs e)
        {
            if (_IsCheckingNode)return;
            if (UncheckLastCheckedNode(e.Cell.Parent, _currentCheckNode))
            {
                _currentCheckNode = e.Cell.Parent;
            }
        }

        private void SearchParticipant_ResizeEnd(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A double click selects and continues. An address row resolves to its person, any other
        /// checked person is cleared, the person is checked, and btnOK_Click runs. Double-clicking
        /// the row that is already recorded changes no check state, so Continue uses that row as it
        /// stands.
        /// </summary>
        private void advTreeSearchResult_NodeDoubleClick(object sender, DevComponents.AdvTree.TreeNodeMouseEventArgs e)
        {
            _IsCheckingNode = true;
            try
            {
                if (UncheckLastCheckedNode(e.Node, _currentCheckNode))
                {
                    _currentCheckNode = CheckCurrentNode(e.Node, _currentCheckNode);
                }
            }
            finally
            {
                _IsCheckingNode = false;
            }
            btnOK_Click(sender, e);
        }
        /// <summary>
        /// Checks and returns the person row for the clicked node, or returns null when that row is
        /// lastCheckedNode.
        /// </summary>
        private DevComponents.AdvTree.Node CheckCurrentNode(DevComponents.AdvTree.Node clickedNode, DevComponents.AdvTree.Node lastCheckedNode)
        {
            // Address rows are children of a person row and carry no Tag, so a click on an address
            // resolves to its parent person; btnOK_Click casts the Tag to Participant, which only
            // person nodes hold. A person row has no parent, with or without address rows.
            Node currentNode = clickedNode.Parent ?? clickedNode;
            if (currentNode != lastCheckedNode)
            {
                currentNode.Checked = true;
                return currentNode;
            }
            else return null;
        }

        /// <summary>
        /// Returns true when the clicked row's person may become the checked one: either nothing
        /// was checked yet, or a different row was checked and has now been cleared. Returns false,
        /// touching nothing, when the click resolves to the row already recorded.
        /// </summary>
        private bool UncheckLastCheckedNode(DevComponents.AdvTree.Node currentClickedNode, DevComponents.AdvTree.Node lastCheckedNode)
        {
            bool isChecked = false;
            if (lastCheckedNode == null)
            {
                isChecked = true;
            }
            else
            {
                Node currentNode = currentClickedNode.Parent ?? currentClickedNode;
                if (currentNode != lastCheckedNode)
                {
                    lastCheckedNode.Checked = false;
                    isChecked = true;
                }
            }
            return isChecked;
        }

        private void txtSearchMember_TextChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// True while searchParticipants shows a filtered subset, so that clearing or shortening
        /// the text can bring the full list back.
        /// </summary>
        private bool _isSearchResult = false;

        private void txtSearchMember_ButtonCustomClick(object sender, EventArgs e)
        {
            DoSearchEmail();
        }

        private void txtSearchMember_ButtonCustom2Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds _realityParticipants and the whole tree. The trimmed text is wrapped in % on
        /// both sides for the stored-contact query, so "ann" is passed as "%ann%".
        /// </summary>
        private void loadAllParticipants()
        {
            try
            {
                advTreeSearchResult.Nodes.Clear();
                if (advTreeSearchResult.SelectedNodes != null)
                    advTreeSearchResult.SelectedNodes.Clear();

                labelLoading.Visible = true;
                // Lets the loading label paint before the contact reads below, which block the UI
                // thread.
                Application.DoEvents();

                // Matched by EndUpdate in the finally block, so the tree is released even when a
                // read throws.
                advTreeSearchResult.BeginUpdate();
                ParticipantCollection searchedParticipants = _CeMLibManager.FindContactByNameEmail("%" + txtSearchMember.Text.Trim() + "%");
                ParticipantCollection realityParticipants = _CeMLibManager.RdoContactItemManager.ReadOutlookAllContactItemToParticipants();
                _realityParticipants = realityParticipants;
                if (_realityParticipants == null)
                {
                    _realityParticipants = new ParticipantCollection();
                }
                if (searchedParticipants != null && searchedParticipants.Count > 0)
                {
                    int index = -1;
                    foreach (Participant participant in searchedParticipants)
                    {
                        // A stored contact that is already in the mailbox list gives that entry
                        // any addresses it lacks, as clones. Example: the entry holds a@x and the
                        // stored contact holds a@x and b@x, so the entry ends with both. Nothing
                        // is merged when the entry's Emails is null.
                        index = _realityParticipants.FindParticipantIndex(participant);
                        // A stored contact that matches a mailbox entry is merged into it;
                        // otherwise it is added as a clone.
                        if (index >= 0)
                        {
                            if (_realityParticipants[index].Emails != null)
                            {
                                if (participant.Emails != null && participant.Emails.Count > 0)
                                {
                                    foreach (ParticipantEmailAddress emailAddress in participant.Emails)
                                    {
                                        if (_realityParticipants[index].Emails.Contains(emailAddress)) { continue; }
                                        _realityParticipants[index].Emails.AddSample(emailAddress.Clone());
                                    }
                                }
                            }
                        }
                        else
                        {
                            _realityParticipants.Add((Participant)participant.Clone());
                        }
                    }
                }
                if (_realityParticipants.Count == 0)
                {
                    labelLoading.Visible = false;
                    Application.DoEvents();
                }
                else
                {
                    // Each person becomes a checkable, expanded top row tagged with the
                    // participant; its addresses become untagged child rows keyed by the address
                    // text.
                    foreach (Participant participant in _realityParticipants)
                    {
                        Node node1 = new Node();
                        node1.Text = participant.DisplayName;
                        node1.CheckBoxVisible = true;
                        node1.Tag = participant;
                        if (participant.Emails != null)
                        {
                            foreach (ParticipantEmailAddress emailAddress in participant.Emails)
                            {
                                Node node2 = new Node();
                                node2.Text = emailAddress.Address;
                                node2.DataKey = emailAddress.Address;
                                node1.Nodes.Add(node2);
                            }
                        }
                        advTreeSearchResult.Nodes.Add(node1);
                        node1.Expanded = true;
                    }
                    advTreeSearchResult.Nodes.Sort();
                }
            }
            catch (Exception ex) { Errors.Show(ex); }
            finally
            {
                // Runs on success, on an empty result and after an error alike.
                labelLoading.Visible = false;
                advTreeSearchResult.EndUpdate();
                Application.DoEvents();
            }

        }
        /// <summary>
        /// Filters _realityParticipants in memory without reading contacts again, and swaps the
        /// search and clear buttons. Empty text after a filtered view restores the full list;
        /// whitespace-only text returns. Text shorter than 3 characters restores the full list once
        /// after a filtered view and resets the flag. Longer text is fuzzy-matched against names
        /// and addresses, so "ann" filters while "an" does not.
        /// </summary>
        private void searchParticipants()
        {
            try
            {
                ParticipantCollection filteredParticipants = null;
                if (string.IsNullOrEmpty(txtSearchMember.Text))
                {
                    if (_isSearchResult == true)
                    {
                        filteredParticipants = _realityParticipants;
                        txtSearchMember.ButtonCustom2.Visible = false;
                        txtSearchMember.ButtonCustom.Visible = true;
                    }
                    else
                    {
                        return;
                    }
                }
                else if (string.IsNullOrEmpty(txtSearchMember.Text.Trim()))
                {
                    if (txtSearchMember.Text.Length > 0)
                    {
                        return;
                    }
                }
                else if (txtSearchMember.Text.Length < 3)
                {
                    txtSearchMember.ButtonCustom2.Visible = false;
                    txtSearchMember.ButtonCustom.Visible = true;
                    if (_isSearchResult == true)
                    {
                        filteredParticipants = _realityParticipants;
                        _isSearchResult = false;
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    filteredParticipants = _realityParticipants.FuzzyFindParticipantsWithNameOrAddress(txtSearchMember.Text, txtSearchMember.Text);
                    _isSearchResult = true;
                    txtSearchMember.ButtonCustom2.Visible = true;
                    txtSearchMember.ButtonCustom.Visible = false;
                }
                advTreeSearchResult.BeginUpdate();
                if (advTreeSearchResult.Nodes != null)
                {
                    advTreeSearchResult.Nodes.Clear();
                }
                if (advTreeSearchResult.SelectedNodes != null)
                {
                    advTreeSearchResult.SelectedNodes.Clear();
                }
                // Same row layout as loadAllParticipants: one tagged, checkable person row with
                // untagged address children.
                foreach (Participant p in filteredParticipants)
                {
                    Node node1 = new Node();
                    node1.Text = p.DisplayName;
                    node1.CheckBoxVisible = true;
                    node1.Tag = p;
                    if (p.Emails != null)
                    {
                        foreach (ParticipantEmailAddress emailAddress in p.Emails)
                        {
                            Node node2 = new Node();
                            node2.Text = emailAddress.Address;
                            node2.DataKey = emailAddress.Address;
                            node1.Nodes.Add(node2);
                        }
                    }

                    advTreeSearchResult.Nodes.Add(node1);
                    node1.Expanded = true;
                }
                advTreeSearchResult.Nodes.Sort();
                advTreeSearchResult.EndUpdate();

            }
            catch (Exception ex)
            {
                // This method has no finally block, so the update lock opened above is released
                // here before the error is shown.
                advTreeSearchResult.EndUpdate();
                Errors.Show(ex);
            }
        }

        /// <summary>
        /// Unlike loadAllParticipants, this filters the mailbox contacts by the trimmed text first
        /// and merges stored matches into that filtered list. A stored match that is not in the
        /// filtered list is added as a clone, so stored hits appear even when the mailbox filter
        /// misses them.
        /// </summary>
        private void DoSearchEmail()
        {
            try
            {
                advTreeSearchResult.Nodes.Clear();

                labelLoading.Visible = true;
                Application.DoEvents();

                ParticipantCollection searchedParticipants = _CeMLibManager.FindContactByNameEmail("%" + txtSearchMember.Text.Trim() + "%");
                ParticipantCollection realityParticipants = _CeMLibManager.RdoContactItemManager.ReadOutlookAllContactItemToParticipants();
                ParticipantCollection filteredParticipants = null;
                // Blank or whitespace-only text shows every mailbox contact unfiltered, and the
                // stored-contact query then receives "%%".
                if (string.IsNullOrEmpty(txtSearchMember.Text.Trim()))
                {
                    filteredParticipants = realityParticipants;
                }
                else
                {
                    filteredParticipants = realityParticipants.FuzzyFindParticipantsWithNameOrAddress(txtSearchMember.Text.Trim(), txtSearchMember.Text.Trim());
                }

                // Gives the merge loop and the Count test below a list to work on when the filter
                // returns null.
                if (filteredParticipants == null)
                {
                    filteredParticipants = new ParticipantCollection();
                }
                if (searchedParticipants != null && searchedParticipants.Count > 0)
                {
                    int index = -1;
                    foreach (Participant participant in searchedParticipants)
                    {
                        // A participant is merged only when the filtered list contains it.
                        if (filteredParticipants.Contains(participant))
                        {
                            index = filteredParticipants.FindParticipantIndex(participant);
                            if (index >= 0)
                            {
                                if (filteredParticipants[index].Emails != null)
                                {
                                    if (participant.Emails != null && participant.Emails.Count > 0)
                                    {
                                        foreach (ParticipantEmailAddress emailAddress in participant.Emails)
                                        {
                                            if (filteredParticipants[index].Emails.Contains(emailAddress)) { continue; }
                                            filteredParticipants[index].Emails.AddSample(emailAddress.Clone());
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            filteredParticipants.Add((Participant)participant.Clone());
                        }
                    }
                }
                // The loading label is hidden before the modal "No result found." box appears, so
                // it does not stay on screen behind it.
                if (filteredParticipants.Count == 0)
                {
                    labelLoading.Visible = false;
                    Application.DoEvents();

                    MessageBoxEx.Show("No result found.",
                                    "Prompt",
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    // Rows are built as in loadAllParticipants, but without BeginUpdate, so the
                    // tree may repaint while rows are added.
                    foreach (Participant p in filteredParticipants)
                    {
                        Node node1 = new Node();
                        node1.Text = p.DisplayName;
                        node1.CheckBoxVisible = true;
                        node1.Tag = p;
                        if (p.Emails != null)
                        {
                            foreach (ParticipantEmailAddress emailAddress in p.Emails)
                            {
                                Node node2 = new Node();
                                node2.Text = emailAddress.Address;
                                node2.DataKey = emailAddress.Address;
                                node1.Nodes.Add(node2);
                            }
                        }

                        advTreeSearchResult.Nodes.Add(node1);
                        node1.Expanded = true;
                    }
                    advTreeSearchResult.Nodes.Sort();
                }
            }
            catch (Exception ex) { Errors.Show(ex); }
            finally
            {
                // Hides the loading label whether the search succeeded, found nothing or failed.
                labelLoading.Visible = false;
                Application.DoEvents();
            }
        }
    }
}
