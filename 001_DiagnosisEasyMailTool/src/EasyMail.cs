using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace DiagnosisEasyMailTool
{
    /// <summary>
    /// Checks what one product needs on this machine, in the five groups that frmDiagnosis lists:
    /// 0 product settings, 1 add-ins, 2 environment, 3 product files, 4 Outlook. Each finding is
    /// raised as a progress event; a group is successful when nothing in it is missing.
    /// </summary>
    public abstract class EasyMail
    {
        protected const string Key_Product = @"Software\ZenmeNex\";
        private const string Key_Addins = @"Software\Microsoft\Office\{0}\Addins\";
        private const string Item_Language = "Language";
        private const string Item_OlAddin = "LoadBehavior";

        public event EventHandler<DiagnosisStartEventArgs> DiagnosisStartEventHandler;

        public event EventHandler<DiagnosisProgressEventArgs> DiagnosisProgressEventHandler;

        public event EventHandler<DiagnosisCompletedEventArgs> DiagnosisCompletedEventHandler;

        private List<KeyValuePair<bool, string>> findings;

        /// <summary>The product's key under HKCU\Software\ZenmeNex.</summary>
        protected abstract string ProductKey { get; }

        /// <summary>ProgIds of the product's Outlook add-ins.</summary>
        protected abstract string[] OutlookAddins { get; }

        /// <summary>ProgIds of the product's Excel add-ins.</summary>
        protected virtual string[] ExcelAddins
        {
            get { return new string[0]; }
        }

        /// <summary>The files the product installs; this tool is installed beside them.</summary>
        protected abstract string[] Files { get; }

        /// <summary>True once every group is checked; what is missing shows in the groups.</summary>
        public bool Diagnosis()
        {
            this.Stage(0, "Message_0006", this.CheckProduct);
            this.Stage(1, "Message_0007", this.CheckAddins);
            this.Stage(2, "Message_0008", this.CheckEnvironment);
            this.Stage(3, "Message_0009", this.CheckFiles);
            this.Stage(4, "Message_0010", this.CheckOutlook);
            return true;
        }

        private void Stage(int group, string information, Action check)
        {
            this.findings = new List<KeyValuePair<bool, string>>();
            check();
            this.DiagnosisStartEventHandler?.Invoke(this, new DiagnosisStartEventArgs(Utils.GetMessage(information), this.findings.Count));
            bool successful = true;
            for (int i = 0; i < this.findings.Count; i++)
            {
                successful &= this.findings[i].Key;
                this.DiagnosisProgressEventHandler?.Invoke(this, new DiagnosisProgressEventArgs(this.findings[i].Value, group, i + 1));
            }
            this.DiagnosisCompletedEventHandler?.Invoke(this, new DiagnosisCompletedEventArgs(successful, group));
        }

        /// <summary>Adds a finding: message number id when found, id + 1 when missing.</summary>
        protected bool Report(bool found, int id, params object[] args)
        {
            string text = string.Format(Utils.GetMessage("Message_" + (found ? id : id + 1).ToString("0000")), args);
            this.findings.Add(new KeyValuePair<bool, string>(found, text));
            return found;
        }

        protected string ProductValue(string name, string def)
        {
            return Utils.GetRegVal(Registry.CurrentUser, Key_Product + this.ProductKey, name, def);
        }

        private void CheckProduct()
        {
            bool installed;
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Key_Product + this.ProductKey))
            {
                installed = this.Report(key != null, 11, @"HKEY_CURRENT_USER\" + Key_Product + this.ProductKey);
            }
            if (installed)
            {
                this.Report(true, 13, this.ProductValue(Item_Language, "en-us"));
            }
        }

        private void CheckAddins()
        {
            foreach (string progId in this.OutlookAddins)
            {
                this.CheckAddin("Outlook", progId);
            }
            foreach (string progId in this.ExcelAddins)
            {
                this.CheckAddin("Excel", progId);
            }
        }

        /// <summary>
        /// The host loads an add-in through its COM class and its Addins key, from the current
        /// user's hive or the machine's; LoadBehavior 3 loads it at startup.
        /// </summary>
        private void CheckAddin(string host, string progId)
        {
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(progId + @"\CLSID"))
            {
                this.Report(key != null, 15, progId);
            }
            string path = string.Format(Key_Addins, host) + progId;
            string loadBehavior = Utils.GetRegVal(Registry.CurrentUser, path, Item_OlAddin, null) ?? Utils.GetRegVal(Registry.LocalMachine, path, Item_OlAddin, null);
            if (this.Report(loadBehavior != null, 17, progId, host))
            {
                this.Report(loadBehavior == "3", 19, progId, host, loadBehavior);
            }
        }

        private void CheckEnvironment()
        {
            this.Report(true, 21, Environment.OSVersion);
            this.Report(true, 22, Environment.Version);
        }

        protected virtual void CheckFiles()
        {
            foreach (string file in this.Files)
            {
                string path = Path.Combine(Application.StartupPath, file);
                this.Report(File.Exists(path), 23, path);
            }
        }

        private void CheckOutlook()
        {
            Outlook.Application application = null;
            string version;
            try
            {
                application = new Outlook.ApplicationClass();
                version = application.Version;
            }
            catch (Exception ex)
            {
                application = null;
                version = ex.Message;
            }
            this.Report(application != null, 27, version);
        }
    }
}
