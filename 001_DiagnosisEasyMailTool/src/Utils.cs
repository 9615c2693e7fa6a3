using System;
using System.Globalization;
using System.Resources;
using Microsoft.Win32;

namespace DiagnosisEasyMailTool
{
    internal static class Utils
    {
        /// <summary>The product's language (its registry value "Language"), set by frmDiagnosis.</summary>
        public static string culture = "en-us";

        private static ResourceManager messages = new ResourceManager("DiagnosisEasyMailTool.Resources.Message", typeof(Utils).Assembly);

        /// <summary>The value as text, or def when the key or the value is missing.</summary>
        public static string GetRegVal(RegistryKey root, string path, string name, string def)
        {
            using (RegistryKey key = root.OpenSubKey(path))
            {
                return key == null ? def : Convert.ToString(key.GetValue(name, def));
            }
        }

        public static string GetMessage(string id)
        {
            return messages.GetString(id, new CultureInfo(culture));
        }
    }
}
