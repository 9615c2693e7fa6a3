/*
 * Pins the fallback rules of the per-user registry settings and the application config file. With
 * the settings key deleted, each getter returns its built-in default, and stored values override
 * those defaults. A period stored as a string reads as 0, and an empty language is refused. The
 * licence check stays negative without activation. Config edits are undone by writing the saved
 * file text back in a finally block.
 */
using System;
using GarneVo.Utils;
using GarneVo.Utils.Helper;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    /// <summary>The defaults and fallbacks of the per-user settings and the config file that the Options dialog rests on.</summary>
    [Collection("GarneVo registry")]
    public class SettingsRulesTests : IDisposable
    {
        private static readonly string Root = GarneVo.Utils.Properties.Settings.Default.regrootkey;

        public SettingsRulesTests()
        {
            // Deleting the key before and after each test means every getter sees missing values
            // unless the test itself stores them.
            Registry.CurrentUser.DeleteSubKeyTree(Root, false);
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(Root, false);
        }

        [Fact]
        public void MissingValuesGiveTheDefaultsAndTheConfigFileGivesTheLanguage()
        {
            Assert.Equal(1, RegisterUtils.GetAEMSortWay());
            Assert.True(RegisterUtils.IsQuickReplyEnabled());
            Assert.False(RegisterUtils.IsShowCompletePromptEnabled());
            Assert.True(RegisterUtils.GetFirstRunStatus());
            Assert.Equal(30, RegisterUtils.GetVipPanelRetentPeriodType());
            Assert.Equal(100, RegisterUtils.GetAnalyzeInBoxMaxEmails());
            Assert.Equal(90f, RegisterUtils.GetCpuWarningBenchmark());
            Assert.Equal("en-us", ConfigHelper.GetApplicationSetting("currentcultureinfo"));
            // An unknown config key gives an empty string, not null.
            Assert.Equal("", ConfigHelper.GetApplicationSetting("nosuchsetting"));
            Assert.Equal("en-us", RegisterUtils.GetCurrentCultureLanguage());
            Assert.Equal("Prompt", ResourceUtils.GetMessage("prompt"));
        }

        [Fact]
        public void StoredValuesWinAndAnEmptyLanguageOrAStringPeriodIsRefused()
        {
            Assert.True(RegisterUtils.SetCurrentCultureLanguage("de-de"));
            // The refused empty language returns false and leaves de-de stored.
            Assert.False(RegisterUtils.SetCurrentCultureLanguage(""));
            Assert.Equal("de-de", RegisterUtils.GetCurrentCultureLanguage());

            RegisterUtils.SetFirstRunStatus(false);
            Assert.False(RegisterUtils.GetFirstRunStatus());

            // Stored as a string, "7" is not read as 7; the getter gives 0 until the setter stores
            // an integer.
            CurrentUser.SetValue(Root, "RetentPeriodType", "7");
            Assert.Equal(0, RegisterUtils.GetVipPanelRetentPeriodType());
            RegisterUtils.SetVipPanelRetentPeriodType(7);
            Assert.Equal(7, RegisterUtils.GetVipPanelRetentPeriodType());
        }

        [Fact]
        public void AnEmptySettingIsWrittenAndReadBack()
        {
            string help = ConfigHelper.GetApplicationSetting("helpAddress");
            string file = System.IO.Path.Combine(ConfigHelper.GetApplicationPath(), GarneVo.Utils.Properties.Settings.Default.mainconfigname);
            // The whole file is read first so that the finally block can restore its text even
            // when an assert fails.
            string shipped = System.IO.File.ReadAllText(file);
            try
            {
                ConfigHelper.SetApplicationSetting("helpAddress", "");
                Assert.Equal("", ConfigHelper.GetApplicationSetting("helpAddress"));
                ConfigHelper.SetApplicationSetting("helpAddress", help);
                Assert.Equal(help, ConfigHelper.GetApplicationSetting("helpAddress"));
            }
            finally
            {
                System.IO.File.WriteAllText(file, shipped);
            }
        }

        [Fact]
        public void TheLicenceCheckPassesNothingWithoutTheActivationCode()
        {
            int days;
            Assert.False(ProjectUtils.IsActived());
            // With a cleared settings key the trial counts as expired, with 0 days left.
            Assert.True(ProjectUtils.IsTrailExpire(out days));
            Assert.Equal(0, days);
            // Storing some Code value alone does not make IsActived return true.
            CurrentUser.SetValue(Root, "Code", "0123456789abcdef0123456789abcdef");
            Assert.False(ProjectUtils.IsActived());
        }
    }
}
