using System;
using System.IO;

namespace DiagnosisEasyMailTool
{
    /// <summary>EasyCombineMail.</summary>
    public class ECM : EasyMail
    {
        protected override string ProductKey => "ELMCombinePro";

        protected override string[] OutlookAddins => new[] { "ELMCombineProOLAddin.Connect" };

        protected override string[] Files => new[] { "ELMCombineProOLAddin.dll", "ECMActivation.exe" };
    }

    /// <summary>EasyExportMail: its Outlook add-in, and the Excel add-in that replies to mails listed in a sheet.</summary>
    public class EEM : EasyMail
    {
        protected override string ProductKey => "ELMExportPro";

        protected override string[] OutlookAddins => new[] { "EMEOLAddin.Connect" };

        protected override string[] ExcelAddins => new[] { "ReplyEmailsExcelAddin.Connect" };

        protected override string[] Files => new[] { "EMEOLAddin.dll", "ReplyEmailsExcelAddin.dll", "EEMRemoteObject.dll", "EMEActivetion.exe" };
    }

    /// <summary>GarneVo: the ElteLor add-in, its analysis service, and the databases in its working folder.</summary>
    public class ELM : EasyMail
    {
        protected override string ProductKey => "GarneVo";

        protected override string[] OutlookAddins => new[] { "ElteLor.Connect" };

        protected override string[] Files => new[] { "ElteLor.dll", "ELMService.exe" };

        /// <summary>The working folder is the registry's "WorkingFolder", by default %APPDATA%\GarneVo\.</summary>
        protected override void CheckFiles()
        {
            base.CheckFiles();
            string folder = this.ProductValue("WorkingFolder", "");
            if (folder.Length == 0)
            {
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GarneVo");
            }
            if (this.Report(Directory.Exists(folder), 25, folder))
            {
                this.Report(File.Exists(Path.Combine(folder, "ELM3.2.db3")), 23, Path.Combine(folder, "ELM3.2.db3"));
                this.Report(File.Exists(Path.Combine(folder, "Content.db3")), 23, Path.Combine(folder, "Content.db3"));
            }
        }
    }

    /// <summary>GarneVo Pro: the same add-in and files as GarneVo, under its own key.</summary>
    public class ELMPro : ELM
    {
        protected override string ProductKey => "GarneVo Pro";
    }

    /// <summary>EasyMailTrimmer.</summary>
    public class EMT : EasyMail
    {
        protected override string ProductKey => "EasyMailTrimmer";

        protected override string[] OutlookAddins => new[] { "EasyMailTrimmerOLAddin.Connect" };

        protected override string[] Files => new[] { "EasyMailTrimmerOLAddin.dll", "EMTActivate.exe" };
    }
}
