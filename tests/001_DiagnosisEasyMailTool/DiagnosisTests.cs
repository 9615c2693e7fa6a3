/*
 * Tests the diagnosis form end to end: the Product setting picks what to check, the form is shown,
 * its buttons are clicked, and the ListView groups, label icons and status text are read back. The
 * constructor writes the registry keys and values that the "ECM" product is checked for. It
 * deletes the key for "ELMPro" so that one reports as missing, and it makes a temporary mailbox
 * folder that MAILBOX_DIR points at. Dispose closes the forms the tests opened and removes the
 * keys, the variable and the folder again. Report is checked by finding the new mail window among
 * the open forms and reading its first control's text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DiagnosisEasyMailTool;
using DiagnosisEasyMailTool.Properties;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The diagnosis window, driven through its buttons: EasyCombineMail (ECM) is set up in the
    /// registry, GarneVo Pro (ELMPro) is not.
    /// </summary>
    public class DiagnosisTests : IDisposable
    {
        private const string ProductKey = @"Software\ZenmeNex\ELMCombinePro";
        private const string AddinKey = @"Software\Microsoft\Office\Outlook\Addins\ELMCombineProOLAddin.Connect";
        private const string ComKey = "ELMCombineProOLAddin.Connect";
        private const string MissingKey = @"Software\ZenmeNex\GarneVo Pro";
        private readonly List<Form> opened = new List<Form>();
        /// <summary>
        /// A new name for each test instance, since xUnit builds one instance per test, so runs
        /// never reuse a mailbox.
        /// </summary>
        private readonly string mailbox = Path.Combine(Path.GetTempPath(), "diagnosis-" + Guid.NewGuid().ToString("N"));

        public DiagnosisTests()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ProductKey)) key.SetValue("Language", "en-us");
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(AddinKey)) key.SetValue("LoadBehavior", 3);
            // The expected "COM class registered" line in group 1 rests on this CLSID key
            // existing.
            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(ComKey + @"\CLSID")) key.SetValue("", "{6C5D1A2E-0000-4000-8000-000000000001}");
            // Deleted rather than just left alone, so a key left over from another run cannot turn
            // the expected "Registry key missing" line into "found".
            Registry.CurrentUser.DeleteSubKeyTree(MissingKey, false);
            // An Inbox folder inside the temporary mailbox, which the next line hands to the code
            // under test through MAILBOX_DIR.
            Directory.CreateDirectory(Path.Combine(mailbox, "Inbox"));
            Environment.SetEnvironmentVariable("MAILBOX_DIR", mailbox);
        }

        public void Dispose()
        {
            opened.ForEach(f => f.Close());
            Registry.CurrentUser.DeleteSubKeyTree(ProductKey, false);
            Registry.CurrentUser.DeleteSubKeyTree(AddinKey, false);
            Registry.ClassesRoot.DeleteSubKeyTree(ComKey, false);
            Environment.SetEnvironmentVariable("MAILBOX_DIR", null);
            Directory.Delete(mailbox, true);
        }

        private frmDiagnosis Diagnose(string product)
        {
            // The product to diagnose is given only through the Product setting, so it is set
            // before the form is built and clicked.
            Settings.Default["Product"] = product;
            var form = new frmDiagnosis();
            opened.Add(form);
            form.Show();
            // Pumps pending window messages so the shown form has settled before the Diagnose
            // button is clicked.
            Application.DoEvents();
            ((Button)form.Controls["btnDiagnose"]).PerformClick();
            return form;
        }

        private static string[] Group(frmDiagnosis form, int index)
        {
            // The group index follows the ListView's group order; the tests read 0 for the product
            // key, 1 for the add-in, 3 for files and 4 for Outlook.
            return ((ListView)form.Controls["lvInfomation"]).Groups[index].Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        private static int Icon(frmDiagnosis form, string label)
        {
            // The tests expect 0 where no problem was found and 1 where the product key is
            // missing.
            return ((Label)form.Controls[label]).ImageIndex;
        }

        [Fact]
        public void DiagnoseListsWhatIsInstalledAndWhatIsMissing()
        {
            frmDiagnosis ecm = Diagnose("ECM");
            Assert.Equal(new[] { @"Registry key found: HKEY_CURRENT_USER\" + ProductKey, "Language: en-us", "No problem found." }, Group(ecm, 0));
            Assert.Equal(new[] { "COM class registered: " + ComKey, ComKey + " is registered with Outlook", ComKey + " loads when Outlook starts (LoadBehavior 3)", "No problem found." }, Group(ecm, 1));
            Assert.Contains(Group(ecm, 4), line => line.StartsWith("Outlook ") && line.EndsWith(" starts"));
            Assert.Equal(0, Icon(ecm, "lblProgress"));
            Assert.Equal(0, Icon(ecm, "lblAddin"));
            Assert.Equal("Diagnosis finished. Click Report to send the findings to technical support.", ecm.Controls["lblDiagnosisInfo"].Text);

            // A second form in the same test. ELMPro's key was deleted by the constructor, so
            // group 0 holds only the missing line.
            frmDiagnosis elmPro = Diagnose("ELMPro");
            Assert.Equal(new[] { @"Registry key missing: HKEY_CURRENT_USER\" + MissingKey }, Group(elmPro, 0));
            Assert.Equal(1, Icon(elmPro, "lblProgress"));
            Assert.Contains(Group(elmPro, 3), line => line.StartsWith("File missing: ") && line.EndsWith("ELMService.exe"));
        }

        [Fact]
        public void ReportOpensANewMailWithTheFindingsToSupport()
        {
            frmDiagnosis form = Diagnose("ECM");
            ((Button)form.Controls["btnReport"]).PerformClick();
            // Single fails the test if no window, or more than one window, has this title.
            Form mail = Application.OpenForms.Cast<Form>().Single(f => f.Text == "Error report - EasyCombineMail - Message");
            opened.Add(mail);
            // The mail window's first control holds the whole message as text, its To and Cc lines
            // included.
            string text = mail.Controls[0].Text;
            Assert.Contains("To: techsupport@vendor.example", text);
            Assert.Contains("Cc: contact@partner.example", text);
            Assert.Contains(@"Registry key found: HKEY_CURRENT_USER\" + ProductKey, text);
        }
    }
}
