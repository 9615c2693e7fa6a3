/*
 * Dialog for reviewing and editing participants stored in an XmlDocument. It lists the children of
 * the document's second child node that have From, To or CC set to true and a nonempty Address,
 * one tree row each, with a check box, a validity icon, an address and an alias. Checking a row or
 * editing its address or alias marks that row through DataKey and enables Apply. Apply, OK and
 * Send copy the marked rows back into the XML and raise UpdateExcelEventHandler for each of them.
 * Send also saves the document to its file and raises SendEmailEventHandler. While a cell is still
 * being edited, all three buttons refuse to act and reopen that edit instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace ReplyEmailsExcelAddin
{
    public partial class frmRecipients : Form
    {
        /// <summary>
        /// Set by Show. ChildNodes[1] of this document holds the participant elements, and each
        /// tree node's Name stores the position of its element there.
        /// </summary>
        private XmlDocument paticipantsDoc;
        /// <summary>
        /// Flipped on every header click before sorting, so the first click sorts with false.
        /// </summary>
        private bool sort = true;
        /// <summary>
        /// Lower-cased, trimmed addresses currently shown, used to reject an edited address that
        /// duplicates another row.
        /// </summary>
        private ArrayList list = new ArrayList();

        private string fileName;

        /// <summary>
        /// True while the Shown handler fills the tree, so AfterCheck does not count the initial
        /// check states as user changes.
        /// </summary>
        private bool isLoading;

        /// <summary>
        /// Column of the cell last opened for editing. The buttons reopen this column when they
        /// find an edit still pending.
        /// </summary>
        private int editingColumnInex;

        /// <summary>
        /// Set just before a button reopens an edit. It makes the next AfterCellEditComplete skip
        /// validation, and that handler then resets it.
        /// </summary>
        private bool isOK;

        public event EventHandler<EventArgs> SendEmailEventHandler;
        /// <summary>
        /// Raised once per marked row with the element, the new address and alias, and false. After
        /// the loop it is raised once more with null, empty strings and true.
        /// </summary>
        public event EventHandler<UpdateExcelEventArgs> UpdateExcelEventHandler;

        public frmRecipients()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both fields must be set before ShowDialog, because the Shown handler reads
        /// paticipantsDoc to build the list.
        /// </summary>
        public DialogResult Show(XmlDocument doc, string docFileName)
        {
            try
            {
                paticipantsDoc = doc;
                fileName = docFileName;
                return ShowDialog();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Rebuilds the rows each time the dialog is shown, then selects and focuses the first row
        /// if there is one.
        /// </summary>
        private void frmRecipients_Shown(object sender, EventArgs e)
        {
            try
            {
                isLoading = true;

                atRecipients.Nodes.Clear();
                
                InitList();

                InitTreeColumnEvent(atRecipients);

                if (atRecipients.Nodes.Count > 0)
                {
                    atRecipients.SelectedNode = atRecipients.Nodes[0];
                }
                
                atRecipients.Focus();

                isLoading = false;
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void InitTreeColumnEvent(DevComponents.AdvTree.AdvTree tree)
        {
            try
            {
                foreach (DevComponents.AdvTree.ColumnHeader header in tree.Columns)
                {
                    header.MouseDown += new MouseEventHandler(header_MouseDown);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Parses the header's ColumnName ("0" to "3") as the cell index and sorts the top-level
        /// rows by that cell as strings. For example, "2" sorts by address. Any error here is
        /// silently ignored.
        /// </summary>
        void header_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                DevComponents.AdvTree.ColumnHeader header = sender as DevComponents.AdvTree.ColumnHeader;
                sort = !sort;
                //设置排序方式
                AdvTreeItemComparer comparer = new AdvTreeItemComparer(Convert.ToInt16(header.ColumnName),
                   sort, Utils.ColumnType.String);
                atRecipients.Nodes.Sort(comparer);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns true if any of the From, To or CC attributes parses as Boolean true, and false
        /// for a null node. A missing attribute or non-Boolean text throws.
        /// </summary>
        private bool IsDisplayItem(XmlNode node)
        {
            try
            {
                bool result = false;
                if (node != null)
                {
                    result = Convert.ToBoolean(node.Attributes["From"].Value) ||
                            Convert.ToBoolean(node.Attributes["To"].Value) ||
                            Convert.ToBoolean(node.Attributes["CC"].Value);
                }
                return result;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Adds one row per displayed participant, and each row's cells follow the column names.
        /// Node.Text is cell 0 (the check column), and the added cells become 1 (validity), 2
        /// (address) and 3 (alias).
        /// </summary>
        private void InitList()
        {
            try
            {
                if (paticipantsDoc != null)
                {
                    int index = 0;
                    DevComponents.AdvTree.Node node;
                    String address;

                    foreach (XmlNode paticipant in paticipantsDoc.ChildNodes[1].ChildNodes)
                    {
                        if (IsDisplayItem(paticipant))
                        {
                            node = new DevComponents.AdvTree.Node();
                            node.CheckBoxVisible = true;
                            node.Text = "";

                            address = paticipant.Attributes["Address"].Value;

                            if (address.Length > 0)
                            {
                                // Status "1" checks the row, and node.Tag mirrors the check state
                                // as 1 or 0.
                                node.Checked = paticipant.Attributes["Status"].Value == "1" ? true : false;
                                node.Name = index.ToString();
                                node.Tag = node.Checked == true ? 1 : 0;

                                DevComponents.AdvTree.Cell cellStatus = new DevComponents.AdvTree.Cell();
                                cellStatus.Text = "";
                                // The validity cell shows an online or offline image and keeps 1
                                // or 0 in Tag, according to Utils.IsValidEmail.
                                cellStatus.Images.Image = Utils.IsValidEmail(address) ? Properties.Resources.status_online : Properties.Resources.status_offline;
                                cellStatus.Tag = Utils.IsValidEmail(address) ? 1 : 0;
                                node.Cells.Add(cellStatus);

                                DevComponents.AdvTree.Cell cellAddress = new DevComponents.AdvTree.Cell();

                                cellAddress.Text = address;
                                // TagString holds the last accepted value. IsChangedCell compares
                                // the cell's Text against it, and ChangeParticipants writes the
                                // address from it.
                                cellAddress.TagString = cellAddress.Text;
                                node.Cells.Add(cellAddress);

                                DevComponents.AdvTree.Cell cellAlias = new DevComponents.AdvTree.Cell();

                                string alias = paticipant.Attributes["Alias"].Value;
                                string newAlias = paticipant.Attributes["NewAlias"].Value;
                                if (alias.Trim().Length == 0)
                                {
                                    alias = cellAddress.Text.Split(new string[] { "@" }, StringSplitOptions.RemoveEmptyEntries)[0];
                                }
                                cellAlias.Text = newAlias.Length > 0 ? newAlias : Utils.GetEmailHeader(alias);

                                cellAlias.TagString = cellAlias.Text;

                                node.Cells.Add(cellAlias);

                                atRecipients.Nodes.Add(node);
                                list.Add(cellAddress.Text.ToLower().Trim());
                            }
                        }

                        // Counts every child, displayed or not, so node.Name is the element's true
                        // position. For example, if the first child is hidden, the second child's
                        // row still gets Name "1".
                        index++;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void OnRaiseUpdateExcel(UpdateExcelEventArgs e)
        {
            try
            {
                EventHandler<UpdateExcelEventArgs> handler = UpdateExcelEventHandler;

                handler(this, e);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes each marked row back to its element, located by node.Name. The update event is
        /// raised before the attributes are overwritten, so handlers still see the element's old
        /// values next to the new ones. The finally block sends the closing event with true even
        /// when an exception escapes. Marks are not cleared here, so a row marked once is written
        /// again on every later call.
        /// </summary>
        private void ChangeParticipants()
        {
            try
            {
                if (paticipantsDoc != null)
                {
                    foreach (DevComponents.AdvTree.Node node in atRecipients.Nodes)
                    {
                        if (node.DataKey != null && String.Equals(node.DataKey.ToString(), "true", StringComparison.OrdinalIgnoreCase))
                        {
                            XmlElement element = paticipantsDoc.ChildNodes[1].ChildNodes[Convert.ToInt16(node.Name)] as XmlElement;
                            if (element != null)
                            {

                                UpdateExcelEventArgs args = new UpdateExcelEventArgs(element, node.Cells[2].TagString
                                        , node.Cells[3].Text, false);
                                OnRaiseUpdateExcel(args);

                                // The address comes from TagString, which holds only an accepted
                                // value, never a rejected edit.
                                element.Attributes["Address"].Value = node.Cells[2].TagString;
                                element.Attributes["NewAlias"].Value = node.Cells[3].Text;
                                element.Attributes["Status"].Value = node.Checked ? "1" : "0";
                            }
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                UpdateExcelEventArgs args = new UpdateExcelEventArgs(null, "", "",true);
                OnRaiseUpdateExcel(args);
            }
        }

        /// <summary>
        /// DataKey set to true is the change mark that ChangeParticipants looks for.
        /// </summary>
        private void SetItemChangedStatus(DevComponents.AdvTree.Node item)
        {
            if (item != null)
            {
                item.DataKey = true;
            }
        }

        /// <summary>
        /// Outside loading, a check change marks the row, mirrors the check state into the cell's
        /// Tag as 1 or 0, and enables Apply.
        /// </summary>
        private void atRecipients_AfterCheck(object sender, DevComponents.AdvTree.AdvTreeCellEventArgs e)
        {
            try
            {
                if (!isLoading)
                {
                    SetItemChangedStatus(e.Cell.Parent as DevComponents.AdvTree.Node);
                    e.Cell.Tag = e.Cell.Parent.Checked == true ? 1 : 0;
                    btnApply.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private bool IsChangedCell(DevComponents.AdvTree.Cell cell)
        {
            try
            {
                bool result = false;
                if (!String.Equals(cell.Text, cell.TagString, StringComparison.OrdinalIgnoreCase))
                {
                    result = true;
                }
                return result;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Looks the lower-cased, trimmed text up in the list of shown addresses.
        /// </summary>
        private bool IsExistAddress(DevComponents.AdvTree.Cell cell)
        {
            try
            {
                bool result = false;
                if (list.Contains(cell.Text.ToLower().Trim()))
                {
                    result = true;
                }
                return result;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The check and validity columns (0 and 1) cannot be edited. For other columns it records
        /// the column and clears AcceptButton, so pressing Enter ends the edit instead of clicking
        /// OK.
        /// </summary>
        private void atRecipients_BeforeCellEdit(object sender, DevComponents.AdvTree.CellEditEventArgs e)
        {
            try
            {
                if (e.Cell.Parent.Cells.IndexOf(e.Cell) == 0
                    || e.Cell.Parent.Cells.IndexOf(e.Cell) == 1)
                {
                    e.Cancel = true;
                }
                else
                {
                    editingColumnInex = e.Cell.Parent.Cells.IndexOf(e.Cell);
                    this.AcceptButton = null;
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void OnSendEmailRaise(EventArgs e)
        {
            try
            {
                EventHandler<EventArgs> handler = SendEmailEventHandler;

                handler(this, e);
            }
            catch
            {
                throw;
            }
        }

        private void atRecipients_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Starts editing whichever cell was clicked. BeforeCellEdit then cancels the edit for
        /// columns 0 and 1.
        /// </summary>
        private void atRecipients_NodeClick(object sender, DevComponents.AdvTree.TreeNodeMouseEventArgs e)
        {
            try
            {
                DevComponents.AdvTree.Cell cell = this.atRecipients.GetCellAt(e.X, e.Y);

                if (cell != null)
                {
                    int columnIndex = e.Node.Cells.IndexOf(cell);
                    e.Node.BeginEdit(columnIndex);
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// Closes without writing anything. Changes already written by Apply stay in the document
        /// but are not saved to the file.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.Cancel;
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// Validates a finished edit unless a button set isOK. For the address column, a changed
        /// and valid address gets the online icon. If that address is not a duplicate, it is
        /// accepted: the row is marked and the old address in the list is swapped for the new one.
        /// A duplicate or invalid address shows a warning and reopens the edit. An alias change is
        /// always accepted. AcceptButton is restored so Enter clicks OK again.
        /// </summary>
        private void atRecipients_AfterCellEditComplete(object sender, DevComponents.AdvTree.CellEditEventArgs e)
        {
            try
            {
                if (!isOK)
                {
                    this.AcceptButton = btnOK;
                    int columnIndex = e.Cell.Parent.Cells.IndexOf(e.Cell);
                    if (columnIndex == 2)
                    {
                        if (IsChangedCell(e.Cell))
                        {
                            if (Utils.IsValidEmail(e.NewText))
                            {
                                e.Cell.Parent.Cells[1].Images.Image = Properties.Resources.status_online;
                                e.Cell.Parent.Cells[1].Tag = 1;

                                if (!IsExistAddress(e.Cell))
                                {
                                    SetItemChangedStatus(e.Cell.Parent as DevComponents.AdvTree.Node);
                                    list.Remove(e.Cell.TagString.ToLower().Trim());
                                    e.Cell.TagString = e.Cell.Text;
                                    list.Add(e.Cell.Text.ToLower().Trim());
                                }
                                else
                                {
                                    MessageBox.Show(Utils.GetMessage("Message_0002"), Utils.GetMessage("Warning"),
                                   MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    e.Cell.Parent.BeginEdit(columnIndex);
                                }
                            }
                            else
                            {
                                MessageBox.Show(Utils.GetMessage("Message_0005"), Utils.GetMessage("Warning"),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);

                                e.Cell.Parent.BeginEdit(columnIndex);
                            }
                            // Apply is enabled even after a rejected address, but because the
                            // rejected text never reaches TagString, it is not written.
                            btnApply.Enabled = true;
                        }


                    }
                    else if (columnIndex == 3)
                    {
                        if (IsChangedCell(e.Cell))
                        {
                            e.Cell.TagString = e.Cell.Text;
                            SetItemChangedStatus(e.Cell.Parent as DevComponents.AdvTree.Node);
                            btnApply.Enabled = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
            finally
            {
                // Reset in finally, so only the one completion that follows a button's BeginEdit
                // is skipped.
                isOK = false;
            }
        }

        /// <summary>
        /// Writes pending changes only when Apply is enabled, then closes with OK. The file is not
        /// saved here, since only Send calls Save.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (IsEdited())
                {
                    MessageBox.Show(Utils.GetMessage("Message_0016"), Utils.GetMessage("Infomation"),
                            MessageBoxButtons.OK, MessageBoxIcon.Information);

                    if (atRecipients.SelectedNode != null)
                    {
                        isOK = true;
                        atRecipients.SelectedNode.BeginEdit(editingColumnInex);
                    }
                }
                else
                {
                    if (btnApply.Enabled)
                    {
                        ChangeParticipants();
                    }
                    this.DialogResult = DialogResult.OK;
                }

            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// Writes the whole document to the file name passed to Show, and does nothing if no
        /// document was given.
        /// </summary>
        private void Save()
        {
            try
            {
                if (paticipantsDoc != null)
                {
                    paticipantsDoc.Save(fileName);
                }
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// True as soon as any top-level row is checked.
        /// </summary>
        private bool IsCheckedNode()
        {
            try
            {
                bool result = false;
                foreach (DevComponents.AdvTree.Node node in atRecipients.Nodes)
                {
                    if (node.Checked)
                    {
                        result = true;
                        break;
                    }
                }
                return result;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Needs at least one checked row and no pending edit. It then writes the marked rows,
        /// saves the file and raises SendEmailEventHandler, and the dialog stays open. Unlike OK,
        /// it writes changes whether or not Apply is enabled.
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e)
        {
            try
            {
                if (!IsCheckedNode())
                {
                    MessageBox.Show(Utils.GetMessage("Message_0004"), Utils.GetMessage("Warning"),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (IsEdited())
                {
                    MessageBox.Show(Utils.GetMessage("Message_0016"), Utils.GetMessage("Infomation"),
                           MessageBoxButtons.OK, MessageBoxIcon.Information);

                    if (atRecipients.SelectedNode != null)
                    {
                        isOK = true;
                        atRecipients.SelectedNode.BeginEdit(editingColumnInex);
                    }
                }
                else
                {
                    ChangeParticipants();
                    Save();

                    OnSendEmailRaise(new EventArgs());
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// Disables Apply before writing, so the button stays disabled until a new change
        /// re-enables it.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            try
            {
                if (IsEdited())
                {
                    MessageBox.Show(Utils.GetMessage("Message_0016"), Utils.GetMessage("Infomation"),
                            MessageBoxButtons.OK, MessageBoxIcon.Information);

                    if (atRecipients.SelectedNode != null)
                    {
                        isOK = true;
                        atRecipients.SelectedNode.BeginEdit(editingColumnInex);
                    }
                }
                else
                {
                    btnApply.Enabled = false;
                    ChangeParticipants();
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// Checks only the selected row for an open edit.
        /// </summary>
        private bool IsEdited()
        {
            try
            {
                bool result = false;
                if (atRecipients.SelectedNode != null
                    && atRecipients.SelectedNode.IsEditing)
                {
                    result = true;
                }
                return result;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Blocks changing the selection while a cell is being edited, so SelectedNode and
        /// editingColumnInex still point at that cell when a button reopens it.
        /// </summary>
        private void atRecipients_BeforeNodeSelect(object sender, DevComponents.AdvTree.AdvTreeNodeCancelEventArgs e)
        {
            try
            {
                if (IsEdited())
                {
                    e.Cancel = true;
                 }

            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

    }
}
