using System;
using System.Reflection;
using System.Windows.Forms;
using EasyMailTrimmer.Common;
using Microsoft.Win32;

namespace EasyMailTrimmerOLAddin.Common
{
    /// <summary>
    /// Messages, errors, version and owner for the add-in's menus and windows.
    /// </summary>
    public static class Utils
    {
        public static string GetMessage(string messageID)
        {
            return PublicClass.GetMessage(messageID);
        }

        public static void ShowError(Exception ex)
        {
            MessageBox.Show(ex.Message, "EasyMailTrimmer", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static string GetVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        /// <summary>
        /// The registered owner and organization of this Windows installation; the user name when
        /// no owner is registered.
        /// </summary>
        public static string GetUserNameAndCompany()
        {
            using (RegistryKey k = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion"))
            {
                string owner = k == null ? null : k.GetValue("RegisteredOwner") as string;
                string company = k == null ? null : k.GetValue("RegisteredOrganization") as string;
                owner = string.IsNullOrEmpty(owner) ? Environment.UserName : owner;
                return string.IsNullOrEmpty(company) ? owner : owner + ", " + company;
            }
        }
    }
}
