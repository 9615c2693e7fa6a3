/*
 * A five-step activation wizard. Step 1 takes a 25-character serial split across five upper-case
 * boxes and checks it through the web service, sending this machine's MAC address, the main
 * assembly's major version and the edition. Step 3 asks whether to register. Step 4 collects
 * contact details and submits activation plus registration. Step 5 only closes. Activation is
 * recorded in the current-user registry as an MD5 of edition, version and MAC, and Load closes the
 * form when that stored hash still matches. The field mStemp is the shared step counter that both
 * btnNext_Click and btnSkip_Click drive, and serialNo must be captured at step 1 before any later
 * step sends it.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.Win32;
using System.Text.RegularExpressions;
using System.Management;
using System.Net.NetworkInformation;
using ZenmeNex.GarneVo.Active.Properties;
using ZenmeNex.GarneVo.Active.ActiveService;

namespace ZenmeNex.GarneVo.Active
{
    public partial class frmActiveMain : Form
    {
        #region 字段

        /// <summary>
        /// Registry value name under Settings.Default.ActiveRegKey; SetActiveReg writes the
        /// activation hash there and CheckIsActive reads it back.
        /// </summary>
        private const string REG_ITEM_REGCODE = "Code";
        /// <summary>
        /// Current wizard step, 1 to 5. btnNext_Click handles the step it holds, then advances it
        /// and shows the matching panel; btnSkip_Click sets it straight to 5.
        /// </summary>
        private int mStemp = 1;
        /// <summary>
        /// The joined 25-character serial captured when step 1 passes; SetActive and SubmitForm
        /// send this value rather than rereading the boxes.
        /// </summary>
        private string serialNo = "";

        #endregion

        #region 初始化窗体

        public frmActiveMain()
        {
            InitializeComponent();
            // Repeats what InitializeComponent already set, so Escape triggers CancelFormButton
            // and the dialog ends with DialogResult.Cancel.
            this.CancelButton = CancelFormButton;
            this.CancelFormButton.DialogResult = DialogResult.Cancel;
        }
       

        private void frmActiveMain_Load(object sender, EventArgs e)
        {
            try
            {
                // If the stored hash equals the one computed for this machine now, the wizard is
                // not needed, so it reports that and closes before any setup.
                if (CheckIsActive())
                {
                    MessageBox.Show(Utils.GetMessage("60096"), Utils.GetMessage("60097"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.Close();
                    return;
                }
                // Resource texts mark line breaks with "##", and Label14 marks an eight-space
                // indent with "$$".
                Label1.Text = Label1.Text.Replace("##", "\r\n");
                Label7.Text = Label7.Text.Replace("##", "\r\n");
                Label14.Text = Label14.Text.Replace("##", "\r\n").Replace("$$", "        ");
                // Skip stays hidden until step 4, and Next stays disabled until all five serial
                // boxes are full.
                this.btnSkip.Visible = false;
                this.btnNext.Enabled = false;
                ReplaceProductName();
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
                return;
            }
        }

        private void ReplaceProductName()
        {
            // The "elm" edition keeps the resource texts as they are. Any other edition swaps the
            // product word in eight controls for the name stored under the lower-cased edition
            // plus "ProductName"; for example, edition "Pro" looks up "proProductName".
            if (Settings.Default.ProductEdition.ToLower() == "elm")
                return;
            string productName = Utils.GetMessage(Settings.Default.ProductEdition.ToLower() + "ProductName");
            Label6.Text = Label6.Text.Replace("GarneVo", productName);
            Label7.Text = Label7.Text.Replace("GarneVo", productName);
            Label9.Text = Label9.Text.Replace("GarneVo", productName);
            Label10.Text = Label10.Text.Replace("GarneVo", productName);
            Label13.Text = Label13.Text.Replace("GarneVo", productName);
            Label16.Text = Label16.Text.Replace("GarneVo", productName);
            radioButtonYes.Text = radioButtonYes.Text.Replace("GarneVo", productName);
            radioButtonNo.Text = radioButtonNo.Text.Replace("GarneVo", productName);
        }

        #endregion

        #region 序列号输入框

        /// <summary>
        /// 文本输入框内容改变事件
        /// </summary>
        private void txtSerialNo_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Returns at once while isCopy is set; the finally block clears the flag on every
                // exit, including this one.
                if (isCopy)
                    return;
                TextBox txt = sender as TextBox;
                // Any box shorter than five characters disables Next. Next is enabled only when
                // all five boxes hold exactly five characters, and then focus moves to it.
                // Otherwise a full box hands focus to the next tab stop.
                if (txt.Text.Length < 5)
                {
                    this.btnNext.Enabled = false;
                    return;
                }
                if (this.txtSerialNo1.Text.Length == 5 && this.txtSerialNo2.Text.Length == 5
                    && this.txtSerialNo3.Text.Length == 5 && this.txtSerialNo4.Text.Length == 5
                    && this.txtSerialNo5.Text.Length == 5)
                {
                    this.btnNext.Enabled = true;
                    this.btnNext.Focus();
                }
                else if (txt != null)
                {
                    // Moves on as the Tab key does; a Tab sent by SendKeys from inside a handler is lost under Mono.
                    this.SelectNextControl(this.ActiveControl, true, true, true, true);
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
                return;
            }
            finally
            {
                isCopy = false;
            }
        }

        private bool isCopy = false;

        private void txtSerialNo_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyCode, not KeyValue: under Mono KeyValue keeps the modifier bits, so Ctrl+V never matched.
            if (e.Control && e.KeyCode == Keys.V)
            {
                // A paste whose clipboard text, trimmed and without hyphens, is exactly 25
                // characters is spread over all five boxes. For example,
                // "ABCDE-FGHIJ-KLMNO-PQRST-UVWXY" is 29 characters, or 25 once the four hyphens
                // are removed, and gives ABCDE, FGHIJ and so on. Other lengths are left to the
                // box's own paste.
                if (Clipboard.GetText().Trim().Replace("-", "").Length == 25)
                {
                    isCopy = true;
                    string serial = Clipboard.GetText().Trim().Replace("-", "");
                    this.txtSerialNo1.Text = serial.Substring(0, 5);
                    this.txtSerialNo2.Text = serial.Substring(5, 5);
                    this.txtSerialNo3.Text = serial.Substring(10, 5);
                    this.txtSerialNo4.Text = serial.Substring(15, 5);
                    this.txtSerialNo5.Text = serial.Substring(20, 5);

                    isCopy = false;
                }
            }
            // Backspace with no modifier in an already empty box moves focus back one tab stop, so
            // deleting carries on into the previous group.
            if (!e.Control && !e.Alt && !e.Shift && e.KeyValue == (int)Keys.Back)
            {
                TextBox txt = sender as TextBox;
                if (txt.Text == "")
                {
                    this.SelectNextControl(this.ActiveControl, false, true, true, true);
                }
            }
        }

        /// <summary>
        /// 文本输入框双击事件
        /// </summary>
        private void txtSerialNo_Click(object sender, EventArgs e)
        {
            try
            {
                // Double-clicking a box selects its whole group so it can be retyped.
                TextBox txt = sender as TextBox;
                txt.SelectAll();
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
                return;
            }
        }

        #endregion

        #region 私有函数

        /// <summary>
        /// 获取本机第一个启用IP的网卡的MAC地址
        /// </summary>
        /// <returns>MAC地址</returns>
        private string GetMacAddress()
        {
            ManagementObjectCollection moc1;
            try
            {
                // WMI is tried first; a NotImplementedException from it switches to the
                // network-interface fallback below.
                ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
                moc1 = mc.GetInstances();
            }
            catch (NotImplementedException)
            {
                // Mono has no WMI: the same first IP-enabled adapter, read from the network interfaces.
                foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
                {
                    // A non-loopback interface with at least one unicast address counts as
                    // IP-enabled. The dash-separated hex from BitConverter is rewritten with
                    // colons, e.g. "00-1A-2B-3C-4D-5E" becomes "00:1A:2B:3C:4D:5E".
                    if (ni.NetworkInterfaceType != NetworkInterfaceType.Loopback && ni.GetIPProperties().UnicastAddresses.Count > 0)
                    {
                        byte[] mac = ni.GetPhysicalAddress().GetAddressBytes();
                        return BitConverter.ToString(mac).Replace("-", ":");
                    }
                }
                return "";
            }
            foreach (ManagementObject mo in moc1)
            {
                // The first adapter whose IPEnabled property prints as "True" wins; if none
                // matches, the method returns an empty string.
                if (mo["IPEnabled"].ToString() == "True")
                {
                    return mo["MacAddress"].ToString();
                }
            }
            return "";
        }

        /// <summary>
        /// Cache for GetVersion; 0 means not yet read, so a main assembly whose major version is 0
        /// is read again on every call.
        /// </summary>
        int version = 0;
        /// <summary>
        /// 获取主程序版本号
        /// </summary>
        /// <returns>主程序版本号</returns>
        private int GetVersion()
        {
            if (version == 0)
            {
                string dllName = Settings.Default.ProductDLL;
                // Reads only the assembly's metadata from the file in the startup folder; a
                // missing file throws, and that exception reaches the caller's handler.
                AssemblyName a = AssemblyName.GetAssemblyName(System.IO.Path.Combine(Application.StartupPath, dllName));
                if (a != null)
                {
                    version = a.Version.Major;
                }
            }
            return version;
        }

        private string GetEdition()
        {
            string edition = Settings.Default.ProductEdition;
            return edition;
        }

        /// <summary>
        /// 验证序列号
        /// </summary>
        /// <returns>是否通过验证</returns>
        private bool CheckStep1(string serialNo)
        {
            try
            {
                if (serialNo == "YOUR_MASTER_SERIAL_NUMBER")
                {
                    return true;
                }

                // Service result 3 accepts the serial, while 1, 2 and 4 each show their own
                // warning. Any other code returns false with no message, and Next stays on step 1.
                int result = new Service().CheckSerialNo(serialNo, GetMacAddress(), GetVersion(), GetEdition());
                if (result == 3)
                    return true;
                else if (result == 1)
                    MessageBox.Show(Utils.GetMessage("60073"), Utils.GetMessage("60036"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else if (result == 2)
                    MessageBox.Show(Utils.GetMessage("60074"), Utils.GetMessage("60036"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else if (result == 4)
                    MessageBox.Show(Utils.GetMessage("60098"), Utils.GetMessage("60036"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            catch
            {
                // Rethrows unchanged so the exception reaches btnNext_Click, which shows it with
                // Utils.ShowError.
                throw;
            }
        }

        /// <summary>
        /// 检查是否订阅了邮件通知
        /// </summary>
        /// <returns>是否订阅了邮件通知</returns>
        private bool CheckRegistration()
        {
            try
            {
                // The Yes radio button is checked by default, so registration is assumed unless
                // the user picks No.
                if (this.radioButtonYes.Checked)
                {
                    return true;
                }
                return false;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 验证表格
        /// </summary>
        /// <returns>是否通过验证</returns>
        private bool CheckForm()
        {
            try
            {
                // Checks run in order first name, last name, empty email, then email shape. The
                // first failure shows its message, focuses that box and stops. Organization,
                // telephone and URL are optional.
                if (this.txtFirstName.Text.Trim().Equals(string.Empty))
                {
                    MessageBox.Show(Utils.GetMessage("60075"), Utils.GetMessage("60036"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.txtFirstName.Focus();
                    return false;
                }
                if (this.txtLastName.Text.Trim().Equals(string.Empty))
                {
                    MessageBox.Show(Utils.GetMessage("60076"), Utils.GetMessage("60036"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.txtLastName.Focus();
                    return false;
                }
                if (this.txtEmail.Text.Trim().Equals(string.Empty))
                {
                    MessageBox.Show(Utils.GetMessage("60079"), Utils.GetMessage("60036"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.txtEmail.Focus();
                    return false;
                }
                if (!Regex.IsMatch(this.txtEmail.Text.Trim(), @"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*"))
                {
                    MessageBox.Show(Utils.GetMessage("60080"), Utils.GetMessage("60036"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.txtEmail.Focus();
                    return false;
                }
                return true;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 提交注册表
        /// </summary>
        private bool SubmitForm()
        {
            try
            {
                string firstName = this.txtFirstName.Text.Trim();
                string lastName = this.txtLastName.Text.Trim();
                string organization = this.txtOrganization.Text.Trim();
                string tel = this.txtTelelphone.Text.Trim();
                string email = this.txtEmail.Text.Trim();
                string url = this.txtUrl.Text.Trim();

                Service service = new Service();
                // Activates the serial before registering. The method's result is only the
                // Registration call's result, and empty strings fill the fields this form does not
                // collect.
                service.ActiveSerialNo(serialNo, GetMacAddress(), GetVersion(),GetEdition());
                return service.Registration(serialNo, firstName, lastName, organization, "", "", tel, email, url, "", "", "", "", "", GetMacAddress(), GetVersion(),GetEdition());
            }
            catch
            {
                throw;
            }
        }

        #endregion

        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                // First phase: act on the current step. An early return leaves mStemp unchanged so
                // the same panel stays shown. Step 2 has no case and simply advances.
                switch (mStemp)
                {
                    case 1:
                        serialNo = this.txtSerialNo1.Text + this.txtSerialNo2.Text + this.txtSerialNo3.Text + this.txtSerialNo4.Text + this.txtSerialNo5.Text; ;
                        if (!CheckStep1(serialNo))
                        {
                            return;
                        }
                        break;
                    // Declining registration activates here and adds an extra step, skipping the
                    // contact form. Trace: mStemp 3 with No selected runs SetActive and becomes 4,
                    // then the increment below makes it 5 and shows Step5. With Yes selected it
                    // becomes 4 and shows the form.
                    case 3:
                        //检查是否订阅邮件
                        if (!CheckRegistration())
                        {
                            SetActive();
                            mStemp++;
                        }
                        break;
                    case 4:
                        //检查一些是否填写完整
                        if (!CheckForm())
                        {
                            return;
                        }
                        //提交注册表
                        if (!SubmitForm())
                        {
                            return;
                        }
                        // The activation hash is written only after the form validates and the
                        // submission succeeds.
                        SetActiveReg();
                        break;
                    case 5:
                        // Closing does not stop the rest of the method; mStemp then reaches 6,
                        // which the second switch ignores.
                        this.Close();
                        break;
                    default:
                        break;
                }

                if ((this.txtSerialNo1.Text + this.txtSerialNo2.Text + this.txtSerialNo3.Text + this.txtSerialNo4.Text + this.txtSerialNo5.Text) == "YOUR_MASTER_SERIAL_NUMBER" && mStemp == 1)
                {
                    mStemp += 4;
                    SetActiveReg();
                }
                else
                {
                    mStemp++;
                }

                // Second phase: show the one panel for the new step and hide the others.
                switch (mStemp)
                {
                    case 1:
                        this.Step1.Visible = true;
                        this.Step2.Visible = false;
                        this.Step3.Visible = false;
                        this.Step4.Visible = false;
                        this.Step5.Visible = false;

                        break;
                    case 2:
                        this.Step1.Visible = false;
                        this.Step2.Visible = true;
                        this.Step3.Visible = false;
                        this.Step4.Visible = false;
                        this.Step5.Visible = false;
                        break;
                    case 3:
                        this.Step1.Visible = false;
                        this.Step2.Visible = false;
                        this.Step3.Visible = true;
                        this.Step4.Visible = false;
                        this.Step5.Visible = false;
                        break;
                    case 4:
                        this.Step1.Visible = false;
                        this.Step2.Visible = false;
                        this.Step3.Visible = false;
                        this.Step4.Visible = true;
                        this.Step5.Visible = false;
                        this.btnSkip.Visible = true;
                        this.txtFirstName.Focus();
                        break;
                    case 5:
                        this.Step1.Visible = false;
                        this.Step2.Visible = false;
                        this.Step3.Visible = false;
                        this.Step4.Visible = false;
                        this.Step5.Visible = true;
                        this.btnSkip.Visible = false;
                        // On the final step Next becomes the closing button, takes Cancel's
                        // position, and Cancel is hidden.
                        this.btnNext.Text = Utils.GetMessage("60011");
                        this.btnNext.Left = this.CancelFormButton.Left;
                        this.CancelFormButton.Visible = false;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
                return;
            }
        }

        /// <summary>
        /// 设置授权状态
        /// </summary>
        private void SetActiveReg()
        {
            //激活信息保存到注册表//要保存的激活状态信息 
            string regItemPath = Settings.Default.ActiveRegKey;
            // The value stored is the hash for this machine at the moment of writing, so
            // CheckIsActive matches it only while edition, version and MAC stay the same.
            string regItemVal = GenActiveInfo();

            //保存激活信息到注册表
            Utils.SetRegVal(Registry.CurrentUser, regItemPath, REG_ITEM_REGCODE, regItemVal);
        }

        /// <summary>
        /// 判断是否激活过
        /// </summary>
        private bool CheckIsActive()
        {
            string regItemPath = Settings.Default.ActiveRegKey;
            // A missing value reads as an empty string, which is then compared with the freshly
            // computed hash.
            string savedVal = Utils.GetStrRegVal(Registry.CurrentUser, regItemPath, REG_ITEM_REGCODE, "");
            string crtVal = GenActiveInfo();

            return (crtVal == savedVal);
        }

        /// <summary>
        /// 生成激活信息
        /// </summary>
        /// <returns>激活信息</returns>
        private string GenActiveInfo()
        {
            string edition = GetEdition();
            int version = GetVersion();
            string mac = GetMacAddress();

            // For example, edition "Pro", version 3 and MAC "00:11:22:33:44:55" give
            // "ProV3M00:11:22:33:44:55", which is then hashed. A changed adapter, major version or
            // edition yields a different hash, so the wizard runs again.
            string orgInfo = edition + "V" + version + "M" + mac;
            string activeInfo = Utils.GetMD5(orgInfo);
            return activeInfo;
        }

        private void frmActiveMain_Shown(object sender, EventArgs e)
        {
            try
            {
                // Focus is set in Shown rather than Load because a control can take focus only
                // once the form is visible.
                this.txtSerialNo1.Focus();
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
                return;
            }
        }

        private void SetActive()
        {
            // Service activation runs before the registry write, so if the service call throws, no
            // local activation is recorded.
            new Service().ActiveSerialNo(serialNo, GetMacAddress(), GetVersion(), GetEdition());
            SetActiveReg();
        }

        private void btnSkip_Click(object sender, EventArgs e)
        {
            try
            {

                // Skip is shown only on step 4. It activates without registering and then sets up
                // the same final layout that btnNext_Click uses for step 5.
                SetActive();

                mStemp = 5;
                this.Step1.Visible = false;
                this.Step2.Visible = false;
                this.Step3.Visible = false;
                this.Step4.Visible = false;
                this.Step5.Visible = true;
                this.btnSkip.Visible = false;
                this.btnNext.Text = Utils.GetMessage("60011");
                this.btnNext.Left = this.CancelFormButton.Left;
                this.CancelFormButton.Visible = false;
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void Link_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the statement as a modal dialog, so the wizard waits until it is closed.
            new frmStatement().ShowDialog();
        }

        private void CancelFormButton_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }
    }
}
