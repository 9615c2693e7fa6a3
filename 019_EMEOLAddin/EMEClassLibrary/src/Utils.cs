using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace EMEClassLibrary
{
    /// <summary>
    /// Settings, language, activation, buy/help links and the Excel reply add-in's switch of
    /// "EasyMail Exporter Pro". Its own values live under HKCU\Software\ZenmeNex\ELMExportPro.
    /// </summary>
    public class Utils
    {
        public const string RegKey = @"Software\ZenmeNex\ELMExportPro";
        /// <summary>EasyCombineMail keeps the Outlook path of its combined-conversations folder here.</summary>
        public const string CombineMailRegKey = @"Software\ZenmeNex\ELMCombinePro";
        private const string ReplyAddinRegKey = @"Software\Microsoft\Office\Excel\Addins\ReplyEmailsExcelAddin.Connect";
        private const string OutlookAddinRegKey = @"Software\Microsoft\Office\Outlook\Addins\EMEOLAddin.Connect";

        /// <summary>True while an export runs; the menus ignore clicks meanwhile.</summary>
        public static bool ExportRunning;
        /// <summary>Set when Outlook's explorer closes; a running export stops at the next mail.</summary>
        public static bool outlookExit;

        public static void ShowError(Exception ex)
        {
            MessageBox.Show(ex.Message, GetApplicationSetting("productName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static string GetRegValue(string key, string name, string defaultValue)
        {
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey(key))
            {
                object v = k == null ? null : k.GetValue(name);
                return v == null ? defaultValue : v.ToString();
            }
        }

        public static void SetRegValue(string key, string name, object value)
        {
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(key))
            {
                k.SetValue(name, value);
            }
        }

        public static string GetApplicationSetting(string key)
        {
            return Convert.ToString(Properties.Settings.Default[key]);
        }

        public static string GetApplicationPath()
        {
            // CodeBase: where the DLL was installed, also when the runtime runs a shadow copy of it.
            return Path.GetDirectoryName(new Uri(typeof(Utils).Assembly.CodeBase).LocalPath) + Path.DirectorySeparatorChar;
        }

        public static string GetEdition()
        {
            return Properties.Settings.Default.productEdition;
        }

        #region language
        public static string GetCurrentCultureLanguage()
        {
            return GetRegValue(RegKey, "Language", Properties.Settings.Default.currentCultureInfo);
        }

        public static void SetCurrentCultureLanguage(string language)
        {
            SetRegValue(RegKey, "Language", language);
        }

        public static void SetCurrnetThreadCulture()
        {
            CultureInfo culture = new CultureInfo(GetCurrentCultureLanguage());
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
        }
        #endregion

        #region add-in status
        /// <summary>Outlook loads the add-in while its LoadBehavior is 3 (connected at start).</summary>
        public static bool GetAddinStatus()
        {
            return GetRegValue(OutlookAddinRegKey, "LoadBehavior", "3") == "3";
        }

        /// <summary>Switches Excel's reply add-in on (LoadBehavior 3) or off (2) for Excel's next start.</summary>
        public static void SetEEMReplyEmailAddinStatus(bool enable)
        {
            SetRegValue(ReplyAddinRegKey, "LoadBehavior", enable ? 3 : 2);
        }
        #endregion

        #region activation
        /// <summary>
        /// Activated when the registry's Code holds what the activation wizard (021) writes for this
        /// machine: MD5 of edition + "V" + the add-in's major version + "M" + the network card's MAC.
        /// </summary>
        public static bool CheckIsActived()
        {
            string saved = GetRegValue(RegKey, "Code", "");
            if (saved.Length == 0)
            {
                return false;
            }
            int major = AssemblyName.GetAssemblyName(GetApplicationPath() + Properties.Settings.Default.productDLL).Version.Major;
            string info = GetEdition() + "V" + major + "M" + GetMacAddress();
            byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(info));
            return saved == string.Concat(hash.Select(b => b.ToString("x2")));
        }

        /// <summary>As the wizard reads it: the first IP-enabled network card, "XX:XX:..".</summary>
        private static string GetMacAddress()
        {
            NetworkInterface nic = NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(n =>
                n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.GetIPProperties().UnicastAddresses.Count > 0);
            return nic == null ? "" : BitConverter.ToString(nic.GetPhysicalAddress().GetAddressBytes()).Replace("-", ":");
        }

        /// <summary>The licensee as the machine is registered (owner, organization).</summary>
        public static string GetUserNameAndCompany()
        {
            const string key = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";
            using (RegistryKey k = Registry.LocalMachine.OpenSubKey(key))
            {
                string owner = k == null ? null : k.GetValue("RegisteredOwner") as string;
                string company = k == null ? null : k.GetValue("RegisteredOrganization") as string;
                owner = string.IsNullOrEmpty(owner) ? Environment.UserName : owner;
                return string.IsNullOrEmpty(company) ? owner : owner + ", " + company;
            }
        }
        #endregion

        #region links
        /// <summary>Opens the buy page that the registry names (020 BuyNow), else the product's price list.</summary>
        public static void Buy()
        {
            if (!new BuyNow.BuyNow(GetApplicationSetting("productName"), "ELMExportPro").OpenURL())
            {
                System.Diagnostics.Process.Start(Properties.Settings.Default.buyNow);
            }
        }

        public static void OpenHelp()
        {
            System.Diagnostics.Process.Start(GetApplicationPath() + Properties.Settings.Default.helpFile);
        }

        public static string GetTellaFriendURL()
        {
            return Properties.Settings.Default.tellAFriendURL;
        }
        #endregion

        #region folders
        /// <summary>The Outlook the add-in runs in (handed over at its start).</summary>
        public static Outlook.Application OutlookApplication;

        public static Outlook.Application GetOutlookApplication()
        {
            return OutlookApplication ?? new Outlook.Application();
        }

        /// <summary>The folder of Outlook's mailbox whose FullFolderPath is path; "" is the explorer's current folder.</summary>
        public static Outlook.MAPIFolder GetFolder(string path, string storeID)
        {
            Outlook.Application app = GetOutlookApplication();
            if (string.IsNullOrEmpty(path))
            {
                return app.ActiveExplorer().CurrentFolder;
            }
            foreach (Outlook.MAPIFolder root in app.Session.Folders)
            {
                Outlook.MAPIFolder found = FindFolder(root, path, storeID);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static Outlook.MAPIFolder FindFolder(Outlook.MAPIFolder folder, string path, string storeID)
        {
            if (string.Equals(folder.FullFolderPath, path, StringComparison.OrdinalIgnoreCase)
                && (string.IsNullOrEmpty(storeID) || folder.StoreID == storeID))
            {
                return folder;
            }
            foreach (Outlook.MAPIFolder child in folder.Folders)
            {
                Outlook.MAPIFolder found = FindFolder(child, path, storeID);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>EasyCombineMail's combined-conversations folder, null when it has none.</summary>
        public static Outlook.MAPIFolder GetEasyCombineMailWorkingFolder()
        {
            string path = GetRegValue(CombineMailRegKey, "WorkingFolder", "");
            return path.Length == 0 ? null : GetFolder(path, null);
        }

        public static bool CurrentFolderIsCombinedConversationsFolder(string fullFolderPath, string storeID)
        {
            Outlook.MAPIFolder working = GetEasyCombineMailWorkingFolder();
            return working != null && string.Equals(working.FullFolderPath, fullFolderPath, StringComparison.OrdinalIgnoreCase)
                && working.StoreID == storeID;
        }

        /// <summary>The Outlook folder an open mail's export is filed under: the explorer's current folder, or one the user picks.</summary>
        public static Outlook.MAPIFolder GetExcelSaveFolder(bool pickFolder)
        {
            Outlook.Application app = GetOutlookApplication();
            return pickFolder ? app.Session.PickFolder() : app.ActiveExplorer().CurrentFolder;
        }

        /// <summary>The disk folder that holds the workbooks (and, beside each, its attachments folder).</summary>
        public static string GetSaveExcelFolder()
        {
            string folder = GetRegValue(RegKey, "SaveExcelFolder", "");
            if (folder.Length == 0)
            {
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), GetApplicationSetting("productName"));
                SetRegValue(RegKey, "SaveExcelFolder", folder);
            }
            return folder;
        }
        #endregion
    }
}
