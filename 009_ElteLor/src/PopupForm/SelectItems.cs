/*
 * A modal dialog that lists a participant's email addresses, or the distinct domains taken from
 * them, as checkable rows, and returns the addresses the user kept. ShowDialog(participant,
 * isSelectDomain, out) stores the mode and participant in fields before the form loads, and the
 * Load handler reads them to fill the list through InitEmails or InitDomains. In both modes the
 * icon index marks the entry type, and public entries start unchecked. Continue closes with OK
 * only when at least one row is checked. After OK, the participant's addresses are matched against
 * the checked rows, either by full address or by the domain after the last '@'.
 */
namespace ElteLor.PopupForm
{
    using DevComponents.DotNetBar;

    using GarneVo.ControlsLib;
    using GarneVo.DataSource;
    using GarneVo.Utils;

    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using System.Drawing;

    /// <summary>
    /// 选择participant的邮件地址
    /// </summary>
    public class SelectItems : DevComponents.DotNetBar.Office2007Form
    {
        private CustomListView clvItems;
        private ButtonX btnContinue;
        private ButtonX btnCancel;
        private LabelX lblxConfirm;
        private IContainer components = null;
        private ImageList imageList1;
        private ColumnHeader columnHeader1;
        private LabelX lblxInfo;
        private PictureBox pictureBox1;
        /// <summary>
        /// Mode flag set by ShowDialog before the form is shown: true lists domains, false lists
        /// full addresses. Both the Load handler and the Continue handler read it.
        /// </summary>
        private bool mIsSelectDomains;
        /// <summary>
        /// One entry per distinct domain. It keeps the address type of the first address that
        /// produced it, and InitDomains uses that type to choose the icon.
        /// </summary>
        private struct Domain
        {
            public string Name;
            public ParticipantEmailAddress.ParticipantEmailAddressTypes Type;
            public Domain(string name, ParticipantEmailAddress.ParticipantEmailAddressTypes type)
            {
                Name = name;
                Type = type;
            }
        }

        /// <summary>
        /// Set by ShowDialog before the dialog opens. Load dereferences it, so it must be assigned
        /// before the form loads.
        /// </summary>
        private Participant mParticipant;
        private ListViewItem mListViewItem;

        /// <summary>
        /// 指示SelectItems是选择邮件地址或者选择域名，默认为false
        /// true ： 选择域名，false ： 选择邮件地址
        /// </summary>
        public SelectItems()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The call blocks until the dialog closes. emailsCol is always a new collection, and it
        /// stays empty unless the result is OK.
        /// </summary>
        public DialogResult ShowDialog(Participant paricipant, bool isSelectDomain, out ParticipantEmailAddressCollection emailsCol)
        {
            mIsSelectDomains = isSelectDomain;
            mParticipant = paricipant;
            DialogResult dr = ShowDialog();
            emailsCol = new ParticipantEmailAddressCollection();
            if (dr == DialogResult.OK)
            {
                // Replaces the empty collection created just above with the matched addresses.
                CollectSelectedParticipantEmailAddress(mParticipant, out emailsCol);
            }
            return dr;
        }

        private void CollectSelectedParticipantEmailAddress(Participant partipant, out ParticipantEmailAddressCollection emailsCol)
        {
            emailsCol = new ParticipantEmailAddressCollection();
            if (partipant.Emails != null)
            {
                // Walks from the last address to the first, so matches are added in reverse of the
                // participant's order.
                for (int i = partipant.Emails.Count - 1; i >= 0; i--)
                {
                    ParticipantEmailAddress emailaddress = partipant.Emails[i];
                    if (IsExistInCheckedItems(emailaddress))
                    {
                        emailsCol.AddSample(emailaddress);
                    }
                }
            }
        }

        private bool IsExistInCheckedItems(ParticipantEmailAddress emailAddress)
        {
            bool isExist = false;
            foreach (ListViewItem item in clvItems.CheckedItems)
            {
                // The last '@' is used, so the domain is whatever follows the final one.
                int at = emailAddress.Address.LastIndexOf('@');
                if ((at >= 0 && emailAddress.Address.Substring(at + 1).Trim().Equals(item.Text, System.StringComparison.CurrentCultureIgnoreCase))
                    || emailAddress.Address.Equals(item.Text, System.StringComparison.CurrentCultureIgnoreCase))
                {
                    isExist = true;
                    break;
                }
            }
            return isExist;
        }
        /// <summary>
        /// Returns null, not an empty dictionary, for a null or empty collection, and InitDomains
        /// checks for that. Addresses without '@' are skipped. The first address seen wins for a
        /// repeated domain. Keys use the default case-sensitive comparer, so "Example.com" and
        /// "example.com" become two rows.
        /// </summary>
        private Dictionary<string, Domain> GetDomainsInParicipant(ParticipantEmailAddressCollection col)
        {
            int index = 0;
            Dictionary<string, Domain> results = null;
            if (col != null && col.Count > 0)
            {
                results = new Dictionary<string, Domain>();
                string temp = string.Empty;
                foreach (ParticipantEmailAddress email in col)
                {
                    index = email.Address.LastIndexOf('@');
                    if (index >= 0)
                    {
                        temp = email.Address.Substring(index + 1, email.Address.Length - index - 1).Trim();
                        if (!results.ContainsKey(temp))
                        {
                            results.Add(temp, new Domain(temp, email.AddressType));
                        }
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// imageIndex refers to the positions 0 to 5 given to imageList1 in InitializeComponent.
        /// </summary>
        private void AddItem(string itemText, int imageIndex, bool check)
        {
            ListViewItem item = new ListViewItem(itemText);
            item.ImageIndex = imageIndex;
            item.Checked = check;
            this.clvItems.Items.Add(item);
        }

        /// <summary>
        /// 初始化邮件地址
        /// </summary>
        /// <param name="partipant"></param>
        private void InitEmails(Participant partipant)
        {
            // With Emails null the list stays empty, and Load then disables Continue. Public
            // addresses get icon 4 unchecked. Personal and CompanyEmail addresses get icon 0
            // checked, and every other type gets icon 1 checked.
            if (partipant.Emails != null)
            {
                foreach (ParticipantEmailAddress email in partipant.Emails)
                {
                    if (ProjectUtils.isContainsPublicAddress(email.Address))
                    {
                        AddItem(email.Address, 4, false);
                        // Skipping the type test keeps a public address from ever being
                        // pre-checked.
                        continue;
                    }
                    //邮件私有，并且是Contact或CE导入的
                    if (email.AddressType == ParticipantEmailAddress.ParticipantEmailAddressTypes.Personal
                        || email.AddressType == ParticipantEmailAddress.ParticipantEmailAddressTypes.CompanyEmail)
                    {
                        AddItem(email.Address, 0, true);
                    }
                    else //邮件为SMTP类型
                    {
                        AddItem(email.Address, 1, true);
                    }
                }
            }
        }

        private void InitDomains(Participant partipant)
        {
            // Same scheme as InitEmails but with the domain icons: 5 for public and unchecked, 2
            // for Personal or CompanyEmail, 3 for the rest.
            Dictionary<string, Domain> results = GetDomainsInParicipant(partipant.Emails);
            if (results != null)
            {
                foreach (KeyValuePair<string, Domain> item in results)
                {
                    if (ProjectUtils.IsContainsPublicDomain(item.Key))
                    {
                        AddItem(item.Key, 5, false);
                        continue;
                    }
                    if(item.Value.Type==ParticipantEmailAddress.ParticipantEmailAddressTypes.Personal
                        || item.Value.Type == ParticipantEmailAddress.ParticipantEmailAddressTypes.CompanyEmail)
                    {
                        AddItem(item.Key, 2, true);
                    }
                    else
                    {
                        AddItem(item.Key, 3, true);
                    }
                }
            }
        }

        private void btnContinue_Click(object sender, EventArgs e)
        {
            // With nothing checked, a mode-specific message is shown and focus returns to the
            // list. DialogResult is not set, so the dialog stays open.
            if (clvItems.CheckedItems != null && clvItems.CheckedItems.Count == 0)
            {
                if (mIsSelectDomains)
                {
                    MessageBoxEx.Show(ResourceUtils.GetMessage("SelectItems_SelectADomain"), ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBoxEx.Show(ResourceUtils.GetMessage("SelectItems_SelectAEmail"), ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                this.clvItems.Focus();
                return;
            }
            // Setting DialogResult closes the modal form and makes ShowDialog return OK.
            DialogResult = DialogResult.OK;
        }

        private void SelectItems_Load(object sender, EventArgs e)
        {
            // Relies on mIsSelectDomains and mParticipant already being set by ShowDialog.
            if (mIsSelectDomains)
            {
                lblxConfirm.Text = ResourceUtils.GetMessage("message037");
                this.lblxInfo.Text = ResourceUtils.GetMessage("SelectItems_SelectDomains");
                InitDomains(mParticipant);
            }
            else
            {
                lblxConfirm.Text = ResourceUtils.GetMessage("message036");
                this.lblxInfo.Text = ResourceUtils.GetMessage("SelectItems_SelectMailboxes");
                InitEmails(mParticipant);
            }
            // With no rows nothing can be checked, so Continue is disabled and only Cancel can
            // close the dialog.
            if (this.clvItems.Items.Count == 0)
            {
                this.btnContinue.Enabled = false;
            }
            this.clvItems.Focus();
            this.clvItems.Select();
        }



        private void clvItems_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Unchecking the item raises ItemChecked again, but with Checked false this handler
            // does nothing, so it does not loop.
            if (e.Item.Checked)
            {
                if (ProjectUtils.IsContainsPublicDomain(e.Item.Text))
                {
                    e.Item.Checked = false;
                    // The semicolon-separated list from GetPublicDomain is shown comma-separated,
                    // for example "a.com;b.com" becomes "a.com, b.com".
                    string strMessage = ResourceUtils.GetMessage("SelectItems_Delete_Emails").Replace("{0}", ProjectUtils.GetPublicDomain().Replace(";", ", "));
                    MessageBoxEx.Show(strMessage, ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        /// <summary>
        /// Lets a left click on a row toggle its check. Toggling goes through Checked, so
        /// clvItems_ItemChecked still enforces the public-domain rule.
        /// </summary>
        private void clvItems_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                ListViewItem currentItem = clvItems.GetItemAt(e.X - 17, e.Y);
                if (currentItem != null)
                {
                    currentItem.Checked = !currentItem.Checked;
                }
            }
        }


        /// <summary>
        /// components owns imageList1, which was created with it in InitializeComponent, so it is
        /// disposed here along with the form.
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectItems));
            this.btnContinue = new DevComponents.DotNetBar.ButtonX();
            this.btnCancel = new DevComponents.DotNetBar.ButtonX();
            this.lblxConfirm = new DevComponents.DotNetBar.LabelX();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.lblxInfo = new DevComponents.DotNetBar.LabelX();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.clvItems = new GarneVo.ControlsLib.CustomListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader(resources.GetString("clvItems.Columns"));
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnContinue
            // 
            this.btnContinue.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;

                resources.ApplyResources(this.btnContinue, "btnContinue");
            this.btnContinue.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;

                resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // lblxConfirm
            // 
            this.lblxConfirm.CausesValidation = false;

                resources.ApplyResources(this.lblxConfirm, "lblxConfirm");
            this.lblxConfirm.Name = "lblxConfirm";
            this.lblxConfirm.WordWrap = true;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "emailInContact.png");
            this.imageList1.Images.SetKeyName(1, "emailInEmail.png");
            this.imageList1.Images.SetKeyName(2, "domainInContact.png");
            this.imageList1.Images.SetKeyName(3, "domainInEmail.png");
            this.imageList1.Images.SetKeyName(4, "emailInContactDisable.png");
            this.imageList1.Images.SetKeyName(5, "domainInContactDisable.png");
            // 
            // lblxInfo
            // 

                resources.ApplyResources(this.lblxInfo, "lblxInfo");
            this.lblxInfo.Name = "lblxInfo";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::ElteLor.Properties.Resources.help1;

                resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // clvItems
            // 

                resources.ApplyResources(this.clvItems, "clvItems");
            // 
            // 
            // 
            this.clvItems.Border.Class = "ListViewBorder";
            this.clvItems.CheckBoxes = true;
            this.clvItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.clvItems.FullRowSelect = true;
            this.clvItems.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.clvItems.MultiSelect = false;
            this.clvItems.Name = "clvItems";
            this.clvItems.SmallImageList = this.imageList1;
            this.clvItems.UseCompatibleStateImageBehavior = false;
            this.clvItems.View = System.Windows.Forms.View.Details;
            this.clvItems.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.clvItems_ItemChecked);
            this.clvItems.MouseClick += new System.Windows.Forms.MouseEventHandler(this.clvItems_MouseClick);
            // 
            // columnHeader1
            // 

                resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // SelectItems
            // 
            this.AcceptButton = this.btnContinue;
            this.CancelButton = this.btnCancel;

                resources.ApplyResources(this, "$this");
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblxInfo);
            this.Controls.Add(this.lblxConfirm);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnContinue);
            this.Controls.Add(this.clvItems);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectItems";
            this.Opacity = 0.95;
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.SelectItems_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
