/*
 * Runs the category cleaner once against a registry list of trimmed mails, then checks the list
 * and the mails' categories. Each listed EntryID is a subkey that holds the store's ID. After the
 * run the list key must be gone, and the listed mails must lose the trimmer labels but keep their
 * other ones. A mail that is not listed keeps all of its labels.
 */
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    [Collection("Mailbox")]
    public class CategoryCleanTests
    {
        const string List = @"Software\ZenmeNex\EasyMailTrimmer\TrimmedEmails";

        [Fact]
        public void StripsTheTrimmerLabelsOfTheListedMailsAndDeletesTheList()
        {
            using (var box = new TestMailbox())
            {
                string a = box.AddMail("Inbox", "a", "Redundant Email, Other");
                string b = box.AddMail("Sent Items", "b", "重复邮件, Retained Email");
                box.AddMail("Inbox", "c", "Retained Email, Work");
                try
                {
                    // A listed mail that no longer exists is skipped.
                    foreach (string id in new[] { a, b, MailboxStore.Mailbox.Hex("Inbox/gone.eml") })
                        using (RegistryKey k = Registry.CurrentUser.CreateSubKey(List + "\\" + id)) k.SetValue("StoreID", box.Mailbox.StoreID);
                    TestMailbox.RunMain("EasyMailTrimmerCategoryClean");
                    // The whole list key is deleted, including the subkey of the mail that does
                    // not exist.
                    Assert.Null(Registry.CurrentUser.OpenSubKey(List));
                }
                finally
                {
                    // The list is removed here only if the cleaner left it behind, so a failed run
                    // does not leak it into other tests.
                    if (Registry.CurrentUser.OpenSubKey(List) != null) Registry.CurrentUser.DeleteSubKeyTree(List);
                }
                Assert.Equal("Other", box.Categories("Inbox", "a"));
                // b carried only trimmer labels, one in each language, so nothing of it remains.
                Assert.Equal("", box.Categories("Sent Items", "b"));
                Assert.Equal("Retained Email, Work", box.Categories("Inbox", "c"));
            }
        }
    }
}
