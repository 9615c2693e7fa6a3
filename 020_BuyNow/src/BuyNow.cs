/*
 * Finds a purchase URL stored in the Windows registry and opens it with the system's default
 * handler. GetBuyURL builds two key paths from the constructor's product names and the
 * PublisherName setting. It reads the BuyURL value from up to three places in a fixed order and
 * stops at the first non-empty result. OpenURL launches that URL and reports whether it did.
 * Registry errors yield an empty string rather than an exception.
 */
using System;
using Microsoft.Win32;

namespace BuyNow
{
    public class BuyNow
    {
        /// <summary>
        /// Names the product in the first key path, the one built by GetRegNowURLKey.
        /// </summary>
        private string mProductName;
        /// <summary>
        /// Names the product in the per-user fallback key path built by GetEasyMailURLKey.
        /// </summary>
        private string mOldProductName;
        private const string Item_BuyURL = "BuyURL";
        private const string Key_RegNowBuyNow = @"Software\Digital River\SoftwarePassport";
        private const string Key_EasyMailBuyNow = @"Software\ZenmeNex";

        /// <summary>
        /// Only stores the names. Nothing is checked, and a null name is treated as empty when the
        /// paths are concatenated.
        /// </summary>
        public BuyNow(string productName, string oldProductName)
        {
            try
            {
                mProductName = productName;
                mOldProductName = oldProductName;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns false and starts nothing when no URL was found. Errors from Process.Start reach
        /// the caller.
        /// </summary>
        public bool OpenURL()
        {
            try
            {
                bool ret = false;
                string uRL = GetBuyURL();
                if (uRL != System.String.Empty)
                {
                    System.Diagnostics.Process.Start(uRL);
                    ret = true;
                }
                return ret;
            }
            catch
            {
                throw;
            }
        }

        public string GetBuyURL()
        {
            try
            {
                string regNowURLKey = GetRegNowURLKey();
                string easyMailURLKey = GetEasyMailURLKey();
                // The machine-wide value wins. The per-user values are read only while the result
                // is still empty.
                string URL = GetStrRegVal(Registry.LocalMachine, regNowURLKey, Item_BuyURL, String.Empty);
                if (URL.Length == 0)
                {
                    URL = GetStrRegVal(Registry.CurrentUser, regNowURLKey, Item_BuyURL, String.Empty);
                }
                if (URL.Length == 0)
                {
                    URL = GetStrRegVal(Registry.CurrentUser, easyMailURLKey, Item_BuyURL, String.Empty);
                }
                return URL;
            }
            catch
            {
                throw;
            }
        }

        private string GetEasyMailURLKey()
        {
            try
            {
                return @"Software\ZenmeNex\" + mOldProductName;
            }
            catch
            {
                throw;
            }
        }

        private string GetRegNowURLKey()
        {
            string regNowURLKey;
            try
            {
                // With PublisherName "ZenmeNex Inc." and product "X" this gives Software\Digital
                // River\SoftwarePassport\ZenmeNex Inc.\X\0.
                regNowURLKey = @"Software\Digital River\SoftwarePassport\" +
                    Properties.Settings.Default.PublisherName +
                    @"\" + mProductName + @"\0";
            }
            catch
            {
                throw;
            }
            return regNowURLKey;
        }

        private string GetStrRegVal(RegistryKey rootKey, string keyPath, string keyName,
            string defaultValue)
        {
            //
            //get an item in the register as a string
            //
            RegistryKey lKey;

            try
            {
                lKey = rootKey.OpenSubKey(keyPath);
                if (lKey != null)
                {
                    // GetValue returns defaultValue when the value name is absent. Any other
                    // stored type is turned into text with ToString.
                    return lKey.GetValue(keyName, defaultValue).ToString();
                }
                else
                {
                    return defaultValue;
                }

            }
            catch
            {
                // A failure to open or read the key counts as "not found", so GetBuyURL moves on
                // to the next location.
                return defaultValue;
            }
        }

    }
}
