using System;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ReplyEmailsExcelAddin
{
    /// <summary>
    /// Messages, language, registry values (HKCU), help and address checks of the reply add-in.
    /// </summary>
    public static class Utils
    {
        public enum ReplyType { All, Selected }

        public enum ColumnType { String, DateTime }

        /// <summary>The culture the messages are read in, e.g. "en-us".</summary>
        public static string currentCulture = "en-us";

        private static readonly ResourceManager messages = new ResourceManager("ReplyEmailsExcelAddin.Resources.Message", typeof(Utils).Assembly);

        /// <summary>The language EasyMail Exporter Pro's options chose (registry "Language"), else the default.</summary>
        public static string GetCurrentCulture(string defaultCulture)
        {
            return GetRegVal(@"Software\ZenmeNex\ELMExportPro", "Language", defaultCulture);
        }

        public static string GetMessage(string key)
        {
            return messages.GetString(key, new CultureInfo(currentCulture));
        }

        public static void ShowError(Exception ex)
        {
            MessageBox.Show(ex.Message, GetMessage("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static string GetRegVal(string key, string name, string defaultValue)
        {
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey(key))
            {
                object v = k == null ? null : k.GetValue(name);
                return v == null ? defaultValue : v.ToString();
            }
        }

        public static void SetRegVal(string key, string name, string value)
        {
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(key))
            {
                k.SetValue(name, value);
            }
        }

        /// <summary>Opens the help page that lies beside the add-in.</summary>
        public static void OpenHelp()
        {
            // CodeBase: where the DLL was installed, also when the runtime runs a shadow copy of it.
            string dir = Path.GetDirectoryName(new Uri(typeof(Utils).Assembly.CodeBase).LocalPath);
            System.Diagnostics.Process.Start(Path.Combine(dir, "ReplyEmailsExcelAddin.htm"));
        }

        public static bool IsValidEmail(string address)
        {
            return address != null && Regex.IsMatch(address.Trim(), @"^[^@\s<>;,""]+@[^@\s<>;,""]+\.[^@\s<>;,""]+$");
        }

        /// <summary>How a participant is greeted at the head of a reply: the alias without quotes, capitalised.</summary>
        public static string GetEmailHeader(string alias)
        {
            alias = alias.Trim().Trim('"', '\'').Trim();
            return alias.Length == 0 ? alias : char.ToUpper(alias[0]) + alias.Substring(1);
        }
    }
}
