/*
 * Clears certain category labels from Outlook messages listed in the current user's registry, then
 * deletes that registry list. Main logs on a Redemption session, reads each subkey under
 * TrimmedEmail_Key as a message entry ID with its StoreID value, and passes both to
 * RemoveEmailCategory. Exceptions in either method are caught and ignored.
 */
using Microsoft.Win32;
using Redemption;
using System;
using System.Runtime.InteropServices;

namespace EasyMailTrimmerCategoryClean
{
    class Program
    {
        internal const string TrimmedEmail_Key = "Software\\ZenmeNex\\EasyMailTrimmer\\TrimmedEmails";
        internal const string Item_EmailStoreID = "StoreID";

        static void Main(string[] args)
        {
            try
            {
                RDOSession mRDOSession = new RDOSessionClass();
                // The session must be logged on before RemoveEmailCategory can look up messages
                // through it.
                mRDOSession.Logon("", "", false, true, null, false);
                RegistryKey rootKey = Registry.CurrentUser.OpenSubKey(TrimmedEmail_Key);
                if (rootKey == null) return;
                // Each subkey name is used as a message entry ID.
                String[] entryIds = rootKey.GetSubKeyNames();
                for (int i = 0; i < entryIds.Length; i++)
                {
                    string entryID = entryIds[i];
                    RegistryKey rootKey2 = Registry.CurrentUser.OpenSubKey("Software\\ZenmeNex\\EasyMailTrimmer\\TrimmedEmails\\" + entryID);
                    // A missing StoreID value becomes an empty string.
                    RemoveEmailCategory(entryID, rootKey2.GetValue(Item_EmailStoreID, "").ToString(), mRDOSession);
                }
                if (rootKey != null)
                {
                    // The whole list is deleted once the loop finishes, including entries whose
                    // update threw, because RemoveEmailCategory swallows its own exceptions.
                    Registry.CurrentUser.DeleteSubKeyTree(TrimmedEmail_Key);
                }
                if (mRDOSession != null) Marshal.ReleaseComObject(mRDOSession);
            }
            catch (Exception) { }
            finally { }
        }
        /// <summary>
        /// Loads one message by entry and store ID, strips the label strings from its Categories
        /// text, and saves it.
        /// </summary>
        private static void RemoveEmailCategory(String entryID, String storeID, RDOSession mRDOSession)
        {
            try
            {
                RDOMail mail = mRDOSession.GetMessageFromID(entryID, storeID, 16);
                if (mail != null)
                {
                    string Categories = mail.Categories;
                    if (Categories == null) Categories = "";
                    // The comma-suffixed form goes first so the separator goes with the label,
                    // e.g. "Redundant Email,Work" becomes "Work".
                    Categories = Categories.Replace("Redundant Email,", "");
                    Categories = Categories.Replace("Redundant Email", "");
                    Categories = Categories.Replace("Retained Email,", "");
                    Categories = Categories.Replace("Retained Email", "");
                    // The same pair order repeats for each language variant.
                    Categories = Categories.Replace("重复邮件,", "");
                    Categories = Categories.Replace("重复邮件", "");
                    Categories = Categories.Replace("保留邮件,", "");
                    Categories = Categories.Replace("保留邮件", "");
                    Categories = Categories.Replace("重複郵件,", "");
                    Categories = Categories.Replace("重複郵件", "");
                    Categories = Categories.Replace("保留郵件,", "");
                    Categories = Categories.Replace("保留郵件", "");
                    mail.Categories = Categories;
                    // Without Save the new Categories value is not written back to the message.
                    mail.Save();
                }
                Marshal.ReleaseComObject(mail);
            }
            catch (Exception) { }
        }
    }
}
