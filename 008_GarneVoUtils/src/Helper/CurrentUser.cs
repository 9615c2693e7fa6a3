using Microsoft.Win32;

namespace GarneVo.Utils.Helper
{
    /// <summary>
    /// Values under HKEY_CURRENT_USER. Integers are stored as DWORDs, strings as strings.
    /// </summary>
    public static class CurrentUser
    {
        /// <summary>
        /// The value, or defaultValue when the key or the value is missing.
        /// </summary>
        public static object GetValue(string subKey, string name, object defaultValue)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(subKey))
            {
                return key == null ? defaultValue : key.GetValue(name, defaultValue);
            }
        }

        /// <summary>
        /// Writes the value, creating the key when it is missing.
        /// </summary>
        public static bool SetValue(string subKey, string name, object value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(subKey))
            {
                key.SetValue(name, value);
                return true;
            }
        }
    }
}
