using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;
using EasyMailTrimmerOLAddin.Properties;
using Microsoft.Win32;

namespace EasyMailTrimmer.Common
{
    /// <summary>
    /// EasyMailTrimmer's settings under HKCU\Software\ZenmeNex\EasyMailTrimmer (language,
    /// activation code, crashed mails), its messages, and the help, buy and licence checks.
    /// </summary>
    public static class PublicClass
    {
        public const string RegRootKey = @"Software\ZenmeNex\EasyMailTrimmer";
        public const string TrimmedEmailsKey = RegRootKey + @"\TrimmedEmails";
        public const string Item_StoreID = "StoreID";
        /// <summary>Under a redundant mail's key: the EntryID of the later mail that quotes it.</summary>
        public const string Item_RetainedEntryID = "RetainedEntryID";
        private const string Item_Language = "Language";
        private const string Item_CrashedEmail = "CrashedEmailEntryID";
        private const string Key_CrashEmailList = RegRootKey + @"\CrashEmailList";
        private const string Key_OlAddin = @"Software\Microsoft\Office\Outlook\Addins\EasyMailTrimmerOLAddin.Connect";
        private const string Item_OlAddin = "LoadBehavior";

        private static readonly ResourceManager messages = new ResourceManager("EasyMailTrimmerOLAddin.Resources.Message", Assembly.GetExecutingAssembly());

        public static string GetMessage(string id)
        {
            return messages.GetString(id, new CultureInfo(GetCurrentCultureLanguage()));
        }

        private static string GetValue(string key, string name, string def)
        {
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey(key))
            {
                return k == null ? def : k.GetValue(name, def).ToString();
            }
        }

        private static void SetValue(string key, string name, object value)
        {
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(key))
            {
                k.SetValue(name, value);
            }
        }

        #region Language and add-in status
        public static string GetCurrentCultureLanguage()
        {
            return GetValue(RegRootKey, Item_Language, Settings.Default.currentCultureInfo);
        }

        public static void SetCurrentCultureLanguage(string value)
        {
            SetValue(RegRootKey, Item_Language, value);
        }

        /// <summary>True while Outlook loads the add-in at startup (LoadBehavior 3, the default).</summary>
        public static bool GetAddinStatus()
        {
            return GetValue(Key_OlAddin, Item_OlAddin, "3") == "3";
        }

        public static void SetAddinStatus(bool enabled)
        {
            SetValue(Key_OlAddin, Item_OlAddin, enabled ? 3 : 2);
        }
        #endregion

        #region Crashed mails
        /// <summary>The mail being trimmed when the add-in last stopped abnormally; "" when none.</summary>
        public static string GetCrashedEmailEntryID()
        {
            return GetValue(RegRootKey, Item_CrashedEmail, "");
        }

        public static void SetCrashedEmailEntryID(string entryID)
        {
            SetValue(RegRootKey, Item_CrashedEmail, entryID);
        }

        /// <summary>Mails already reported, which the trimmer leaves alone.</summary>
        public static Dictionary<string, string> ReadCrashEmailList()
        {
            Dictionary<string, string> list = new Dictionary<string, string>();
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey(Key_CrashEmailList))
            {
                if (k != null)
                {
                    foreach (string name in k.GetValueNames())
                        list[name] = k.GetValue(name, "").ToString();
                }
            }
            return list;
        }

        public static void AddCrashEmailToCrashList(string entryID)
        {
            SetValue(Key_CrashEmailList, entryID, entryID);
        }
        #endregion

        #region Licence, help, buy
        /// <summary>
        /// True only when HKCU\activeRegKey holds the code the activation wizard (021) writes for
        /// this machine: MD5(edition + "V" + major version of the add-in DLL + "M" + MAC of the
        /// first enabled network adapter). Anything missing or failing means not activated.
        /// </summary>
        public static bool CheckIsActived()
        {
            try
            {
                string saved = GetValue(Settings.Default.activeRegKey, "Code", "");
                if (saved.Length == 0)
                    return false;
                string dll = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), Settings.Default.productDLL);
                int version = AssemblyName.GetAssemblyName(dll).Version.Major;
                string info = Settings.Default.productEdition + "V" + version + "M" + GarneVo.Utils.ProjectUtils.GetMacAddress();
                return saved == GarneVo.Utils.ProjectUtils.GetMD5FromArray(Encoding.UTF8.GetBytes(info));
            }
            catch
            {
                return false;
            }
        }

        public static void OpenHelp()
        {
            Process.Start(Settings.Default.helpAddress);
        }

        /// <summary>Opens the buy page that the registry names (020 BuyNow).</summary>
        public static void BuyNow()
        {
            new BuyNow.BuyNow("EasyMailTrimmer", "EasyMailTrimmer").OpenURL();
        }
        #endregion
    }
}
