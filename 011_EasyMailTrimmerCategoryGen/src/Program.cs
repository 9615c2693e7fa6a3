/*
 * Reads the user's language setting from the current-user registry, picks a localized name for a
 * retained-email category, and adds it in green to the Outlook MAPI categories if absent.
 */
using Microsoft.Win32;
using Microsoft.Office.Interop.Outlook;

namespace EasyMailTrimmerCategoryGen {
  class Program {
    static void Main(string[] args) {
      try {
        RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\ZenmeNex\EasyMailTrimmer");
        // A missing key or missing Language value both fall back to en-us.
        string culture = key != null ? key.GetValue("Language", "en-us").ToString() : "en-us";
        string category;
        // Exact, case-sensitive match: any other value, e.g. zh-cn, gets the English name.
        if (culture == "zh-CN") {
          category = "保留邮件";
        }
        else if (culture == "zh-HK") {
          category = "保留郵件";
        }
        else {
          category = "Retained Email";
        }
        AddCategoryToOutlook2007(category, OlCategoryColor.olCategoryColorGreen, OlCategoryShortcutKey.olCategoryShortcutKeyNone);
      }
      catch {
        throw;
      }
    }

    static void AddCategoryToOutlook2007(string category, OlCategoryColor color, OlCategoryShortcutKey shortcut) {
      Application outlookApp = new ApplicationClass();
      NameSpace outlookNs = outlookApp.GetNamespace("MAPI");
      // Adds only when the name is absent, so repeated runs keep one category.
      if (outlookNs.Categories[category] == null) {
        outlookNs.Categories.Add(category, color, shortcut);
      }
    }
  }
}
