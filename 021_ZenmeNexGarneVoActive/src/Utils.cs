using System;
using System.Reflection;
using System.Resources;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ZenmeNex.GarneVo.Active
{
    /// <summary>
    /// Messages, registry and hashing for the activation wizard.
    /// </summary>
    internal static class Utils
    {
        private static readonly ResourceManager messages =
            new ResourceManager("ZenmeNex.GarneVo.Active.Resources.Message", Assembly.GetExecutingAssembly());

        /// <summary>
        /// A message of Resources\Message.resx in the current UI culture.
        /// </summary>
        public static string GetMessage(string messageID)
        {
            return messages.GetString(messageID, Thread.CurrentThread.CurrentUICulture);
        }

        public static void ShowError(Exception ex)
        {
            MessageBox.Show(ex.Message, GetMessage("60036"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Writes a string value, creating the key when it is missing.
        /// </summary>
        public static void SetRegVal(RegistryKey rootKey, string keyPath, string keyName, string value)
        {
            using (RegistryKey key = rootKey.CreateSubKey(keyPath))
            {
                key.SetValue(keyName, value);
            }
        }

        /// <summary>
        /// Reads a value as a string; the default when the key or the value is missing.
        /// </summary>
        public static string GetStrRegVal(RegistryKey rootKey, string keyPath, string keyName, string defaultValue)
        {
            using (RegistryKey key = rootKey.OpenSubKey(keyPath))
            {
                if (key == null)
                    return defaultValue;
                return key.GetValue(keyName, defaultValue).ToString();
            }
        }

        /// <summary>
        /// MD5 of the text's UTF-8 bytes as 32 lower-case hex digits.
        /// </summary>
        public static string GetMD5(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
                StringBuilder sb = new StringBuilder();
                foreach (byte b in hash)
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }
    }
}
