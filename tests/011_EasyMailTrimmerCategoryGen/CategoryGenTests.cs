/*
 * Runs the category generator three times on a mailbox seeded with one unrelated category and
 * checks the list it leaves. The first run has no Language value and the next two have zh-CN. The
 * expected list holds Work unchanged plus one English entry and one zh-CN entry, so the repeated
 * run adds nothing. The Language value is saved first and put back in finally.
 */
using System.Linq;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    [Collection("Mailbox")]
    public class CategoryGenTests
    {
        [Fact]
        public void AddsTheRetainedCategoryOfTheRegistryLanguageOnce()
        {
            using (var box = new TestMailbox())
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\ZenmeNex\EasyMailTrimmer"))
            {
                object language = key.GetValue("Language");
                box.Mailbox.SaveCategories(new[] { new MailboxStore.CategoryEntry { Name = "Work", Color = 8, ShortcutKey = 1 } }.ToList());
                try
                {
                    key.DeleteValue("Language", false);
                    TestMailbox.RunMain("EasyMailTrimmerCategoryGen");
                    key.SetValue("Language", "zh-CN");
                    TestMailbox.RunMain("EasyMailTrimmerCategoryGen");
                    TestMailbox.RunMain("EasyMailTrimmerCategoryGen");
                }
                finally
                {
                    if (language == null) key.DeleteValue("Language", false); else key.SetValue("Language", language);
                }
                // Each entry is compared as name, colour and shortcut key, so both added entries
                // must also have colour 5 and no shortcut.
                Assert.Equal(new[] { "Work 8 1", "Retained Email 5 0", "保留邮件 5 0" },
                    box.Mailbox.LoadCategories().Select(c => c.Name + " " + c.Color + " " + c.ShortcutKey));
            }
        }
    }
}
