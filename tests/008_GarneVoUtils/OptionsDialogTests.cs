/*
 * Drives the Options dialog through its controls against the per-user registry key. First the
 * dialog must show the stored values. Then OK writes the edited ones and Cancel writes none.
 * Finally, OK with a missing working folder shows one warning and keeps the dialog open until the
 * folder is corrected. The constructor and Dispose both delete the settings key and the add-in
 * key, so every run starts and ends without them. The shared xUnit collection keeps these tests
 * from running alongside other registry tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GarneVo.Utils;
using GarneVo.Utils.Form;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    /// <summary>The Options dialog against the registry (HKCU\regrootkey), driven through its controls.</summary>
    [Collection("GarneVo registry")]
    public class OptionsDialogTests : IDisposable
    {
        private static readonly string Root = GarneVo.Utils.Properties.Settings.Default.regrootkey;
        private const string AddinKey = @"SOFTWARE\Microsoft\Office\Outlook\Addins\ElteLor.Connect";
        private readonly string temp = Path.Combine(Path.GetTempPath(), "options-" + Guid.NewGuid().ToString("N"));

        public OptionsDialogTests()
        {
            // With false, a missing key is not an error, so a registry that is already clean
            // passes.
            Registry.CurrentUser.DeleteSubKeyTree(Root, false);
            Registry.CurrentUser.DeleteSubKeyTree(AddinKey, false);
            Directory.CreateDirectory(temp);
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(Root, false);
            Registry.CurrentUser.DeleteSubKeyTree(AddinKey, false);
            Directory.Delete(temp, true);
        }

        private static T Find<T>(Control form, string name) where T : Control
        {
            // Searches the whole control tree. Single throws when the name is absent or appears
            // twice, so a renamed control fails the test.
            return (T)form.Controls.Find(name, true).Single();
        }

        private static frmOptions Open()
        {
            var form = new frmOptions();
            form.Show();
            // Pumps pending messages a fixed number of times so that work queued while showing has
            // run before any control is read.
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
            }
            return form;
        }

        private static object Value(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Root))
            {
                // Gives null both when the key is missing and when the value is missing.
                return key?.GetValue(name);
            }
        }

        [Fact]
        public void OptionsShowTheRegistryOkSavesTheChangesCancelSavesNothing()
        {
            // The first folder ends in a backslash and the second does not. The later asserts
            // expect second + "\\", which shows that saving appends the separator.
            string first = Directory.CreateDirectory(Path.Combine(temp, "first")).FullName + "\\";
            string second = Directory.CreateDirectory(Path.Combine(temp, "second")).FullName;
            RegisterUtils.SetWorkingFolder(first);
            RegisterUtils.SetQuickReplyEnabled(false);
            // A stored sort way of 1 shows as chkAEMSortAsc checked. Unchecking it and pressing OK
            // stores 0.
            RegisterUtils.SetAEMSortWay(1);

            frmOptions form = Open();
            Assert.Equal("Options", form.Text);
            Assert.Equal(first, Find<TextBox>(form, "txtWorkingFolder").Text);
            Assert.False(Find<CheckBox>(form, "EnableQuickReplyCheckbox").Checked);
            Assert.True(Find<CheckBox>(form, "chkAEMSortAsc").Checked);
            Assert.True(Find<CheckBox>(form, "setEmailStatusCheckBox").Checked);
            var language = Find<ComboBox>(form, "cobLanguage");
            Assert.Equal("English", language.Text);
            Assert.False(Find<Button>(form, "ApplyButton").Enabled);

            Find<TextBox>(form, "txtWorkingFolder").Text = second;
            Find<CheckBox>(form, "EnableQuickReplyCheckbox").Checked = true;
            Find<CheckBox>(form, "chkAEMSortAsc").Checked = false;
            Find<CheckBox>(form, "enableVipPanelcheckBox").Checked = false;
            var tabs = Find<DevComponents.DotNetBar.TabControl>(form, "tabControl1");
            tabs.SelectedTabIndex = 2;
            Find<CheckBox>(form, "chkEnabledAddin").Checked = false;
            Find<Button>(form, "OKButton").PerformClick();
            Application.DoEvents();

            Assert.False(form.Visible);
            Assert.Equal(second + "\\", Value("WorkingFolder"));
            Assert.Equal(1, Value("QuickReplyEnabled"));
            Assert.Equal(0, Value("AEM Sort Direction"));
            Assert.Null(Value("SetEmailStatus"));
            Assert.False(RegisterUtils.GetAddinStatus());
            // Unchecking enableVipPanelcheckBox is what turns ViewQueuePanel false. The add-in
            // status sits under the separate add-in key that the fixture also deletes.
            Assert.False(RegisterUtils.ViewQueuePanel());

            form = Open();
            Assert.Equal(second + "\\", Find<TextBox>(form, "txtWorkingFolder").Text);
            Assert.True(Find<CheckBox>(form, "EnableQuickReplyCheckbox").Checked);
            Find<CheckBox>(form, "EnableQuickReplyCheckbox").Checked = false;
            Find<TextBox>(form, "txtWorkingFolder").Text = first;
            // Cancel after edits: the registry keeps the values from the first OK.
            Find<Button>(form, "CancelFormButton").PerformClick();
            Application.DoEvents();

            Assert.False(form.Visible);
            Assert.Equal(1, Value("QuickReplyEnabled"));
            Assert.Equal(second + "\\", Value("WorkingFolder"));

            // OK with a missing folder warns and keeps the dialog and its edits until the folder is mended.
            form = Open();
            Find<CheckBox>(form, "EnableQuickReplyCheckbox").Checked = false;
            Find<TextBox>(form, "txtWorkingFolder").Text = Path.Combine(temp, "missing");
            var shown = new System.Collections.Generic.List<string>();
            // Answer runs the click and hands each modal window that opens to the handler. The
            // handler records the message text and closes the window so that the click can return.
            ModalDialogs.Answer(() => { Find<Button>(form, "OKButton").PerformClick(); Application.DoEvents(); }, f => { shown.Add(ModalDialogs.MessageText(f)); f.Close(); });
            Assert.Equal(new[] { ResourceUtils.GetMessage("optionMessage002") }, shown);
            Assert.True(form.Visible);
            Find<TextBox>(form, "txtWorkingFolder").Text = first;
            Find<Button>(form, "OKButton").PerformClick();
            Application.DoEvents();
            Assert.False(form.Visible);
            // The corrected OK also saves the quick-reply edit made before the failed attempt,
            // storing 0.
            Assert.Equal(0, Value("QuickReplyEnabled"));
        }
    }
}
