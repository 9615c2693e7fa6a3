/*
 * Lets the user choose a mail store, a set of mail folders and a time window, and writes the
 * choice into the caller's AnalyzeMailOptions. Show opens an Outlook application object and a
 * Redemption session, then runs the form modally. The Shown event fills the store combo, and
 * selecting a store rebuilds the checkbox tree of mail folders, with special folders left out at
 * the top level. Checking a node cascades to its descendants. Continue gathers the checked
 * folders' entry IDs and the time window into the options and closes with OK. The COM objects are
 * released when the form closes, so the form must be opened through Show, because the store and
 * tree code reads rdoSession.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using static GarneVo.AnalyzeMail.StructAnalyzes;
using GarneVo.Utils;
using GarneVo.Utils.Helper;
using EnumAnalyzes = GarneVo.AnalyzeMail.EnumAnalyzes;
using Helper = GarneVo.Utils.Helper;
using Microsoft.Office.Interop.Outlook;
using Redemption;


namespace GarneVo.AnalyzeMail.Form
{
    public partial class frmAnalyzeWizard : Office2007Form
    {
        #region Construction
        public frmAnalyzeWizard()
        {
            FormBorderStyle = FormBorderStyle.Sizable;
            InitializeComponent();
        }

        #endregion

        #region Field
        /// <summary>
        /// Holds the IPM root folder StoreID of the default store. InitPersonalFolders uses it to
        /// list the default store first and to skip it in the later loop; it stays empty when the
        /// default store is a public folder store.
        /// </summary>
        private string defaultEntryID = "";
        private Microsoft.Office.Interop.Outlook.Application olApplication;
        /// <summary>
        /// The caller's options, stored by Show, filled in by btnContinue_Click and copied back to
        /// the caller after the dialog closes.
        /// </summary>
        private AnalyzeMailOptions analyzeMailOptions;
        /// <summary>
        /// Opened and logged on in Show, read when filling the store combo and the folder tree, and
        /// released in FormClosed.
        /// </summary>
        private RDOSession rdoSession;
        private bool checkDefaultInbox;
        /// <summary>
        /// InitFolders sets this to true only when the selected store's account is Exchange and the
        /// session is in offline mode; in every other branch it is false.
        /// </summary>
        private bool isPromptExchangeSlow;
        #endregion

        #region Form Members

        public DialogResult Show(IWin32Window owner, bool checkDefaultInbox,ref AnalyzeMailOptions analyzeMailOptions)
        {
            try
            {
                olApplication = new Microsoft.Office.Interop.Outlook.Application();
                // Preset so the returned result is Cancel unless btnContinue_Click sets OK.
                DialogResult = DialogResult.Cancel;
                this.checkDefaultInbox = checkDefaultInbox;
                this.analyzeMailOptions = analyzeMailOptions;
                rdoSession = new RDOSession();
                rdoSession.Logon("", "", false, false, null, false);

                // Blocks until the form closes. Load, Shown and all button handlers run inside
                // this call, so the session must already be logged on here.
                ShowDialog(owner);

                // Copies the field back through the ref parameter; if AnalyzeMailOptions is a
                // value type, this is the only way the caller receives what Continue set.
                analyzeMailOptions = this.analyzeMailOptions;

                return DialogResult;
            }
            catch
            {
                throw;
            }
        }

        #endregion Public Members

        #region Privates

        private void frmAnalyzeWizard_Load(object sender, EventArgs e)
        {
            loadingPanel.Visible = false;
            setLoadingPicture();
            // Index 2 is the third item (comboItem_All), which btnContinue_Click's default branch
            // maps to AllEmails.
            comboBoxEx_RecivedInOption.SelectedIndex = 2;
        }

        private void frmAnalyzeWizard_Shown(object sender, EventArgs e)
        {
            // Runs after the form is visible. Filling the combo selects index 0, which fires
            // SelectedIndexChanged and builds the tree.
            InitPersonalFolders();
        }

        /// <summary>
        /// Lists the default store first, then every other store, leaving out public folder stores.
        /// Each item's Tag is "EntryID|StoreKind", for example "X|skPrimaryExchangeMailbox", which
        /// InitFolders and btnContinue_Click split on '|'.
        /// </summary>
        private void InitPersonalFolders()
        {
            try
            {
                cobPersonalFolders.Items.Clear();

                RDOStore rdoStore = rdoSession.Stores.DefaultStore;
                ComboBoxItem item = new ComboBoxItem();
                if (rdoStore.StoreKind != TxStoreKind.skPublicFolders)
                {
                    defaultEntryID = rdoStore.IPMRootFolder.StoreID;
                    item.Text = rdoStore.Name;
                    item.Tag = rdoStore.EntryID + "|" + rdoStore.StoreKind;
                    cobPersonalFolders.Items.Add(item);
                }
                // The loop visits the default store too; the StoreID comparison drops it so it is
                // not listed twice.
                foreach (RDOStore store in rdoSession.Stores)
                {
                    if (store.IPMRootFolder.StoreID != defaultEntryID && store.StoreKind != TxStoreKind.skPublicFolders)
                    {
                        item = new ComboBoxItem();
                        item.Text = store.Name;
                        item.Tag = store.EntryID + "|" + store.StoreKind;
                        cobPersonalFolders.Items.Add(item);
                    }
                }
                // Selecting an item raises SelectedIndexChanged, which builds the tree. With no
                // stores the tree stays empty and Continue refuses to proceed.
                if (cobPersonalFolders.Items.Count > 0)
                {
                    cobPersonalFolders.SelectedIndex = 0;
                }
            }
            catch
            {
                throw;
            }
        }

        private void cobPersonalFolders_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                InitFolders();
            }
            catch (System.Exception ex)
            {
                // Errors from building the tree are shown to the user instead of escaping the
                // event handler.
                Errors.Show(ex);
            }
        }

        /// <summary>
        /// Clears and rebuilds the folder tree for the selected store. It shows a loading overlay
        /// for Exchange mailboxes, looks the store up by entry ID, and stops with an empty tree if
        /// the store is not found or its root is not a mail folder. Otherwise it adds each
        /// top-level mail folder that is not a special folder, together with its mail subfolders.
        /// </summary>
        private void InitFolders()
        {
            try
            {
                tvFolders.Nodes.Clear();

                ComboBoxItem item = cobPersonalFolders.SelectedItem as ComboBoxItem;

                if (item == null)
                {
                    return;
                }
                // This fallback is used only when the Tag has no '|': Split then gives one part,
                // and the whole string is taken as the entry ID.
                string entryID = item.Tag.ToString().Replace("|", "");
                string tag = item.Tag.ToString();
                string[] tags = tag.Split('|');

                if (tags != null && tags.Length > 1)
                {
                    entryID = tags[0];
                    string storeKind = tags[1];
                    if (storeKind == TxStoreKind.skDelegateExchangeMailbox.ToString() || storeKind == TxStoreKind.skPrimaryExchangeMailbox.ToString())
                    {
                        loadingPanel.Visible = true;
                        // Refresh paints the overlay at once, because the folder enumeration below
                        // runs on the UI thread and would otherwise hold back painting until it
                        // ends.
                        loadingPanel.Refresh();
                    }
                }

                RDOStore store = rdoSession.GetStoreFromID(entryID, 16);
                if (store == null)
                {
                    // Store not found: hide the overlay and leave the tree empty.
                    loadingPanel.Visible = false;
                    loadingPanel.Refresh();
                    return;
                }
                if (store.StoreAccount != null)
                {
                    if (store.StoreAccount.AccountType == rdoAccountType.atExchange)
                    {
                        if (rdoSession != null)
                        {
                            if (rdoSession.ExchangeConnectionMode == rdoExchangeConnectionMode.olOffline)
                            {
                                isPromptExchangeSlow = true;
                            }
                            else
                            {
                                isPromptExchangeSlow = false;
                            }
                        }
                        else
                        {
                            isPromptExchangeSlow = false;
                        }
                    }
                    else
                    {
                        isPromptExchangeSlow = false;
                    }
                }
                else
                {
                    isPromptExchangeSlow = false;
                }

                // A store whose root does not hold mail items gets an empty tree.
                if (store.IPMRootFolder.DefaultItemType != Convert.ToInt32(rdoItemType.olMailItem))
                {
                    loadingPanel.Visible = false;
                    loadingPanel.Refresh();
                    return;
                }

                List<string> invalidEntryIDs = getInvalidEntryIDs(store);

                
                #region
                // The special-folder list is checked only against these top-level folders;
                // AddChildeNode filters deeper levels by item type alone.
                foreach (RDOFolder folder in store.IPMRootFolder.Folders)
                {
                    if ((folder.DefaultItemType == Convert.ToInt32(rdoItemType.olMailItem) && !invalidEntryIDs.Contains(folder.EntryID)))
                    {
                        TreeNode rootNode;
                        // The node key is the folder EntryID; GetCheckedTreeNodes reads it back
                        // through node.Name.
                        rootNode = tvFolders.Nodes.Add(folder.EntryID, folder.Name);

                        // Inbox and Sent Items start checked. Both lookups share one try, so if
                        // the Inbox lookup throws, the Sent Items check is skipped and the node
                        // stays unchecked.
                        try
                        {
                            if (folder.EntryID == store.GetDefaultFolder(rdoDefaultFolders.olFolderInbox).EntryID)
                            {
                                rootNode.Checked = true;
                            }
                            if (folder.EntryID == store.GetDefaultFolder(rdoDefaultFolders.olFolderSentMail).EntryID)
                            {
                                rootNode.Checked = true;
                            }
                        }
                        catch
                        {
                        }
                        try
                        {
                            // Only generic folders get child nodes; folders of any other kind
                            // appear without their subfolders.
                            if (folder.FolderKind == rdoFolderKind.fkGeneric)
                            {
                                AddChildeNode(rootNode, folder);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                #endregion

                loadingPanel.Visible = false;

            }
            catch
            {
                // Hide the overlay before rethrowing to cobPersonalFolders_SelectedIndexChanged,
                // which shows the error.
                loadingPanel.Visible = false;
                loadingPanel.Refresh();
                throw;
            }
        }

        /// <summary>
        /// Adds the mail subfolders of parentFolder depth-first. A non-mail folder is skipped
        /// together with its whole subtree. A child copies its parent's checked state when it is
        /// created; because Inbox is checked before this runs, all Inbox subfolders start checked.
        /// </summary>
        private void AddChildeNode(TreeNode parentNode, RDOFolder parentFolder)
        {
            try
            {
                if (parentFolder.Folders == null)
                    return;
                TreeNode subNode;

                foreach (RDOFolder folder in parentFolder.Folders)
                {
                    if (folder.DefaultItemType == Convert.ToInt32(rdoItemType.olMailItem) )
                    {
                        subNode = parentNode.Nodes.Add(folder.EntryID, folder.Name);
                        if (parentNode.Checked)
                        {
                            subNode.Checked = true;
                        }

                        AddChildeNode(subNode, folder);
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 获得存储区无效的文件夹
        /// </summary>
        /// <param name="store"></param>
        /// <returns></returns>
        private List<string> getInvalidEntryIDs(RDOStore store)
        {
            // Nine lookups, each in its own try, so a store lacking one of these folders still
            // yields the others; the list may hold fewer than nine IDs.
            List<string> entryIDList = new List<string>();

            try
            {
                entryIDList.Add(store.GetDefaultFolder(rdoDefaultFolders.olFolderDeletedItems).EntryID);
            }
            catch { }
            try
            {
                entryIDList.Add(store.GetDefaultFolder(rdoDefaultFolders.olFolderJunk).EntryID);
            }
            catch { }
            try
            {
                entryIDList.Add(store.GetDefaultFolder(rdoDefaultFolders.olFolderConflicts).EntryID);
            }
            catch { }
            try
            {
                entryIDList.Add(store.GetDefaultFolder(rdoDefaultFolders.olFolderLocalFailures).EntryID);
            }
            catch { }
            try
            {
                entryIDList.Add(store.GetDefaultFolder(rdoDefaultFolders.olFolderManagedEmail).EntryID);
            }
            catch { }
            try
            {
                entryIDList.Add(store.GetDefaultFolder(rdoDefaultFolders.olFolderRssFeeds).EntryID);
            }
            catch { }
            try
            {
                entryIDList.Add(store.GetDefaultFolder(rdoDefaultFolders.olFolderServerFailures).EntryID);
            }
            catch { }
            try
            {
                entryIDList.Add(store.GetDefaultFolder(rdoDefaultFolders.olFolderSyncIssues).EntryID);
            }
            catch { }
            try
            {
                entryIDList.Add(store.GetDefaultFolder(rdoDefaultFolders.olFolderOutlookSearch).EntryID);
            }
            catch { }

            return entryIDList;
        }

        /// <summary>
        /// Checks the same nine special folders one by one and returns false at the first match. It
        /// returns true when nothing matches, including when every lookup throws.
        /// </summary>
        private bool IsValidFolder(RDOStore store, RDOFolder childFolder)
        {
            try
            {
                if ( childFolder.EntryID == store.GetDefaultFolder(rdoDefaultFolders.olFolderDeletedItems).EntryID)
                    return false;
            }
            catch { }
            try
            {
                if (childFolder.EntryID == store.GetDefaultFolder(rdoDefaultFolders.olFolderJunk).EntryID)
                    return false;
            }
            catch { }
            try
            {
                if (childFolder.EntryID == store.GetDefaultFolder(rdoDefaultFolders.olFolderConflicts).EntryID)
                    return false;
            }
            catch { }
            try
            {
                if (childFolder.EntryID == store.GetDefaultFolder(rdoDefaultFolders.olFolderLocalFailures).EntryID)
                    return false;
            }
            catch { }
            try
            {
                if (childFolder.EntryID == store.GetDefaultFolder(rdoDefaultFolders.olFolderManagedEmail).EntryID)
                    return false;
            }
            catch { }
            try
            {
                if (childFolder.EntryID == store.GetDefaultFolder(rdoDefaultFolders.olFolderRssFeeds).EntryID)
                    return false;
            }
            catch { }
            try
            {
                if (childFolder.EntryID == store.GetDefaultFolder(rdoDefaultFolders.olFolderServerFailures).EntryID)
                    return false;
            }
            catch { }
            try
            {
                if (childFolder.EntryID == store.GetDefaultFolder(rdoDefaultFolders.olFolderSyncIssues).EntryID)
                    return false;
            }
            catch { }
            try
            {
                if (childFolder.EntryID == store.GetDefaultFolder(rdoDefaultFolders.olFolderOutlookSearch).EntryID)
                    return false;
            }
            catch { }
            return true;
        }

        private void tvFolders_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                // Detached while cascading, so that setting each descendant's Checked does not
                // re-enter this handler once per node; it is reattached afterwards.
                tvFolders.AfterCheck -= new TreeViewEventHandler(tvFolders_AfterCheck);
                setFolderNodeChecked(e.Node);
                e.Node.Expand();
                tvFolders.SelectedNode = e.Node;
                tvFolders.AfterCheck += new TreeViewEventHandler(tvFolders_AfterCheck);
            }
            catch (System.Exception ex)
            {
                Errors.Show(ex);
            }
        }

        private void setFolderNodeChecked(TreeNode node)
        {
            // Copies the node's state to every descendant, recursively.
            foreach (TreeNode subNode in node.Nodes)
            {
                subNode.Checked = node.Checked;
                setFolderNodeChecked(subNode);
            }
        }

        /// <summary>
        /// A null argument scans the whole tree. The search is depth-first and returns true at the
        /// first checked node at any depth.
        /// </summary>
        private bool HaveCheckedNodes(TreeNode parentNode)
        {
            if (parentNode == null)
            {
                foreach (TreeNode node in tvFolders.Nodes)
                {
                    if (node.Checked)
                        return true;

                    if (HaveCheckedNodes(node))
                        return true;
                }
            }
            else
            {
                foreach (TreeNode node in parentNode.Nodes)
                {
                    if (node.Checked)
                        return true;

                    if (HaveCheckedNodes(node))
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Looks only at descendants; the node's own state is ignored.
        /// </summary>
        private bool isNodeChecked(TreeNode node)
        {
            foreach (TreeNode subNode in node.Nodes)
            {
                if (subNode.Checked)
                    return true;

                if (isNodeChecked(subNode))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the Names (entry IDs) of checked nodes in pre-order, joined by ';'. Unchecked
        /// nodes are still searched, so a checked child under an unchecked parent is included. For
        /// example, A checked with child B checked, and C unchecked with child D checked, gives
        /// "A;B;D".
        /// </summary>
        private static string GetCheckedTreeNodes(TreeNodeCollection treeNodes)
        {
            try
            {
                string ret = "";

                foreach (TreeNode node in treeNodes)
                {
                    if (node.Checked)
                    {
                        if (ret.Length == 0)
                        {
                            ret = node.Name;
                        }
                        else if (ret.IndexOf(node.Name) < 0)
                        {
                            ret = ret + ";" + node.Name;
                        }
                        if (node.Nodes.Count > 0)
                        {
                            string subString = GetCheckedTreeNodes(node.Nodes);
                            if (!string.IsNullOrEmpty(subString))
                            {
                                ret = ret + ";" + subString;
                            }
                        }
                    }
                    else
                    {
                        string subString = GetCheckedTreeNodes(node.Nodes);
                        if (!string.IsNullOrEmpty(subString))
                        {
                            ret = ret.Length == 0 ? subString : ret + ";" + subString;
                        }
                    }
                }

                return ret;

            }
            catch
            {
                throw;
            }
        }

        private void frmAnalyzeWizard_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // Opens the configured help address with Process.Start.
            Process.Start(Helper.ConfigHelper.GetApplicationSetting("helpAddress"));
        }

        private void frmAnalyzeWizard_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                if (olApplication != null)
                {
                    // Releases the COM references taken in Show; any error during release is
                    // ignored.
                    Marshal.ReleaseComObject(olApplication);
                }
                if(rdoSession != null)
                {
                    Marshal.ReleaseComObject(rdoSession);
                }
            }
            catch { }
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(null, Helper.ConfigHelper.GetApplicationSetting("helpAddress"));
        }

        /// <summary>
        /// Needs at least one checked folder. Otherwise it shows message m015 and the form stays
        /// open. On success, setting DialogResult to OK closes the modal form; on an exception the
        /// error is shown and the form stays open.
        /// </summary>
        private void btnContinue_Click(object sender, EventArgs e)
        {
            if (!HaveCheckedNodes(null))
            {
                DevComponents.DotNetBar.MessageBoxEx.Show((AnalyzeMailResourceManage.GetMessage("m015")), ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            try
            {
                analyzeMailOptions.SelectType = EnumAnalyzes.SelectType.Folders;

                ComboBoxItem item = cobPersonalFolders.SelectedItem as ComboBoxItem;
                if (item != null)
                {
                    string tag = item.Tag.ToString();
                    string[] tags = tag.Split('|');
                    // The first Tag part is the store EntryID.
                    string entryID = tags[0];
                    analyzeMailOptions.FolderStoreID = entryID;
                }

                string foldersEntryID = GetCheckedTreeNodes(tvFolders.Nodes);
                if (!string.IsNullOrEmpty(foldersEntryID))
                {
                    // Split gives one entry per collected ID, in tree order.
                    analyzeMailOptions.FoldersEntryID = new List<string>(GetCheckedTreeNodes(tvFolders.Nodes).Split(';'));
                }
                else
                {
                    analyzeMailOptions.FoldersEntryID = new List<string>();
                }

                // Index 0 maps to 30 days, index 1 to 60 days, and any other index to all emails.
                switch (comboBoxEx_RecivedInOption.SelectedIndex)
                {
                    case 0:
                        analyzeMailOptions.AnalyzeTimeframe = EnumAnalyzes.AnalyzeTimeframe.Last30Days;
                        break;
                    case 1:
                        analyzeMailOptions.AnalyzeTimeframe = EnumAnalyzes.AnalyzeTimeframe.Last60Days;
                        break;
                    default:
                        analyzeMailOptions.AnalyzeTimeframe = EnumAnalyzes.AnalyzeTimeframe.AllEmails;
                        break;
                }


                // Set to RebuildAllEmails on every successful Continue.
                analyzeMailOptions.ProcessingOption = EnumAnalyzes.ProcessingOption.RebuildAllEmails;
                this.DialogResult = DialogResult.OK;
            }
            catch (System.Exception ex)
            {
                Errors.Show(ex);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void tvFolders_SizeChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Lays the overlay just inside the tree's bounds. For a 300×200 tree at (10,40), the panel
        /// is 295×196 at (13,42).
        /// </summary>
        private void setLoadingPicture()
        {
            loadingPanel.Width = tvFolders.Width - 5;
            loadingPanel.Height = tvFolders.Height - 4;
            loadingPanel.Left = tvFolders.Left + 3;
            loadingPanel.Top = tvFolders.Top + 2;
        }
        #endregion

    }
}
