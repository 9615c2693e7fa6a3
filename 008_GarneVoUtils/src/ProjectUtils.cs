using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Management;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using GarneVo.DataSource;
using GarneVo.Utils.Helper;

namespace GarneVo.Utils
{
    /// <summary>
    /// Helpers shared by the add-in, the controls and the analysis service: the licence check,
    /// UTC-second times, text and address filters, captions, form positions and the list of new
    /// mails waiting for analysis.
    /// </summary>
    public static class ProjectUtils
    {
        private const string Item_ActiveCode = "Code";
        private const string Item_FormPosition = @"\FormPosition";

        /// <summary>A control made on the UI thread; other threads Invoke through it.</summary>
        public static Control InvokeMethod;

        /// <summary>The profile's own addresses (lower case), set by the analysis service.</summary>
        public static Dictionary<string, string> OEAccounts = new Dictionary<string, string>();
        public static Dictionary<string, string> OEDeletedFolders = new Dictionary<string, string>();
        public static Dictionary<string, string> OEJunkFolders = new Dictionary<string, string>();

        #region Licence
        /// <summary>
        /// True only when HKCU\regrootkey holds the activation wizard's code for this machine:
        /// MD5(edition + "V" + major version of the product DLL + "M" + MAC of the first enabled
        /// network adapter). Anything missing or failing means not activated.
        /// </summary>
        public static bool IsActived()
        {
            try
            {
                string saved = CurrentUser.GetValue(Properties.Settings.Default.regrootkey, Item_ActiveCode, "").ToString();
                if (saved.Length == 0)
                {
                    return false;
                }
                string dll = Path.Combine(Path.GetDirectoryName(typeof(ProjectUtils).Assembly.Location), Properties.Settings.Default.productdll);
                int version = AssemblyName.GetAssemblyName(dll).Version.Major;
                string info = Properties.Settings.Default.productedition + "V" + version + "M" + GetMacAddress();
                return saved == GetMD5FromArray(Encoding.UTF8.GetBytes(info));
            }
            catch
            {
                return false;
            }
        }

        public static string GetMacAddress()
        {
            ManagementObjectCollection adapters;
            try
            {
                adapters = new ManagementClass("Win32_NetworkAdapterConfiguration").GetInstances();
            }
            catch (NotImplementedException)
            {
                // Mono has no WMI: the same adapter as the activation wizard (021) takes here.
                foreach (System.Net.NetworkInformation.NetworkInterface ni in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (ni.NetworkInterfaceType != System.Net.NetworkInformation.NetworkInterfaceType.Loopback && ni.GetIPProperties().UnicastAddresses.Count > 0)
                    {
                        return BitConverter.ToString(ni.GetPhysicalAddress().GetAddressBytes()).Replace("-", ":");
                    }
                }
                return "";
            }
            foreach (ManagementObject mo in adapters)
            {
                if (mo["IPEnabled"].ToString() == "True")
                {
                    return mo["MacAddress"].ToString();
                }
            }
            return "";
        }

        /// <summary>
        /// No trial start is recorded anywhere, so without activation the trial counts as over
        /// (0 days left).
        /// </summary>
        public static bool IsTrailExpire(out int remainDays)
        {
            remainDays = 0;
            return !IsActived();
        }

        public static void OpenTrailExpire()
        {
            MessageBoxEx.Show(ResourceUtils.GetMessage("trailExpire"), ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        #endregion

        #region Time
        private static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>Seconds from 1970-01-01 UTC.</summary>
        public static long CalculateUTCSeconds(DateTime time)
        {
            return (long)(time.ToUniversalTime() - epoch).TotalSeconds;
        }

        /// <summary>The local time of seconds from 1970-01-01 UTC.</summary>
        public static DateTime SecondsToDateTime(this long seconds)
        {
            return epoch.AddSeconds(seconds).ToLocalTime();
        }

        /// <summary>UTC seconds of now plus the given days (negative: days back).</summary>
        public static long GetLastDays(int days)
        {
            return CalculateUTCSeconds(DateTime.Now.AddDays(days));
        }

        public static string GetSystemDateTimePattern()
        {
            DateTimeFormatInfo format = CultureInfo.CurrentCulture.DateTimeFormat;
            return format.ShortDatePattern + " " + format.LongTimePattern;
        }
        #endregion

        #region Text
        public static string GetMD5FromArray(byte[] data)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder sb = new StringBuilder();
                foreach (byte b in md5.ComputeHash(data))
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }

        /// <summary>The text of HTML: no tags, scripts or styles; entities decoded.</summary>
        public static string StripHTML(string html)
        {
            if (string.IsNullOrEmpty(html))
            {
                return "";
            }
            string text = Regex.Replace(html, @"<(script|style)[^>]*>.*?</\1>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            text = Regex.Replace(text, @"<br\s*/?>|</p>|</div>", "\r\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]*>", "");
            return System.Net.WebUtility.HtmlDecode(text);
        }

        /// <summary>The address of "Name &lt;a@b.c&gt;", or the text itself when it has no brackets.</summary>
        public static string emailAddress(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return "";
            }
            Match m = Regex.Match(text, "<([^>]+)>");
            return (m.Success ? m.Groups[1].Value : text).Trim();
        }

        /// <summary>Only the digits of a phone number (and a leading +).</summary>
        public static string FilterPhoneNumber(string phone)
        {
            if (string.IsNullOrEmpty(phone))
            {
                return "";
            }
            string digits = Regex.Replace(phone, "[^0-9]", "");
            return phone.TrimStart().StartsWith("+") ? "+" + digits : digits;
        }

        /// <summary>The file name with the characters a file name cannot hold replaced by "_".</summary>
        public static string FilterFileName(string fileName)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                fileName = fileName.Replace(c, '_');
            }
            return fileName;
        }

        public static string FormatFileSize(long size)
        {
            if (size < 1024)
            {
                return size + " B";
            }
            if (size < 1024 * 1024)
            {
                return (size / 1024.0).ToString("0.#") + " KB";
            }
            return (size / (1024.0 * 1024.0)).ToString("0.#") + " MB";
        }

        /// <summary>The subject without its leading "RE:", "FW:", "FWD:" and "答复:" prefixes.</summary>
        public static string FilterConversationSubject(string subject)
        {
            return Regex.Replace(subject, @"^\s*((re|fw|fwd|答复)\s*:\s*)+", "", RegexOptions.IgnoreCase);
        }

        /// <summary>A mail's HTML as the add-in shows it in its own pages: without its scripts.</summary>
        public static string FilterHtmlBody(string htmlBody)
        {
            if (string.IsNullOrEmpty(htmlBody))
            {
                return "";
            }
            return Regex.Replace(htmlBody, @"<script\b[^>]*>.*?</script\s*>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }

        /// <summary>The text without markup, so it can sit inside tooltip markup: tags and stray "&lt;" "&gt;" are taken out.</summary>
        public static string StripText(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return "";
            }
            return Regex.Replace(text, "<[^>]*>", "").Replace("<", "").Replace(">", "");
        }
        #endregion

        #region Subject conditions ("*" wildcards; matched by 007's CEMCustomModeCollection)
        public static bool IsMatchCustomModeCondition(string subject, string condition)
        {
            return new CEMCustomModeCollection().isMatchCustomModeCondition(subject, condition);
        }

        public static string TransformConditionToRegexCondition(string condition)
        {
            return new CEMCustomModeCollection().transformConditionToRegexCondition(condition);
        }

        /// <summary>The condition as a LIKE pattern: "*" becomes "%".</summary>
        public static string TransformConditionToSqlCondition(string condition)
        {
            return condition.Replace("*", "%");
        }

        public static string RemoveWildcardCharactorInCustomizeSubjectConditionStartEnd(string condition)
        {
            return string.IsNullOrEmpty(condition) ? condition : condition.TrimStart('*').TrimEnd('*');
        }
        #endregion

        #region Addresses and domains
        public static string GetEmailAddressDomain(string address)
        {
            if (string.IsNullOrEmpty(address))
            {
                return "";
            }
            return address.Substring(address.LastIndexOf('@') + 1).Trim().ToLower();
        }

        /// <summary>The public mail domains, ";"-separated (setting "publicdomain" of the main config).</summary>
        public static string GetPublicDomain()
        {
            return ConfigHelper.GetApplicationSetting("publicdomain");
        }

        public static bool IsContainsPublicDomain(string domain)
        {
            return Array.IndexOf(GetPublicDomain().ToLower().Split(';'), (domain ?? "").Trim().ToLower()) >= 0;
        }

        public static bool isContainsPublicAddress(string address)
        {
            return IsContainsPublicDomain(GetEmailAddressDomain(address));
        }

        public static bool IsDomainName(string text)
        {
            return Regex.IsMatch(text ?? "", @"^[a-z0-9]([a-z0-9-]*[a-z0-9])?(\.[a-z0-9]([a-z0-9-]*[a-z0-9])?)+$", RegexOptions.IgnoreCase);
        }
        #endregion

        #region Captions
        public static string FromTitleName() { return ResourceUtils.GetMessage("From"); }
        public static string ToTitleName() { return ResourceUtils.GetMessage("To"); }
        public static int ToTitleNameLength() { return ToTitleName().Length; }
        public static string CcTitleName() { return ResourceUtils.GetMessage("Cc"); }
        public static int CcTitleNameLength() { return CcTitleName().Length; }
        public static string AttachmentCountTitleName() { return ResourceUtils.GetMessage("attachmentCount"); }
        public static string CreateTimeTitleName() { return ResourceUtils.GetMessage("createdTime"); }

        public static string BussinessTelName { get { return ResourceUtils.GetMessage("TelNameOfBussiness"); } }
        public static string FaxTelName { get { return ResourceUtils.GetMessage("TelNameOfFax"); } }
        public static string HomeTelName { get { return ResourceUtils.GetMessage("TelNameOfHome"); } }
        public static string MobileTelName { get { return ResourceUtils.GetMessage("TelNameOfMobile"); } }
        public static string OtherTelName { get { return ResourceUtils.GetMessage("TelNameOfOther"); } }
        public static int BussinessTelLength { get { return BussinessTelName.Length; } }
        public static int FaxTelLength { get { return FaxTelName.Length; } }
        public static int HomeTelLength { get { return HomeTelName.Length; } }
        public static int MobileTelLength { get { return MobileTelName.Length; } }
        public static int OtherTelLength { get { return OtherTelName.Length; } }
        #endregion

        #region Program, forms and the new-mail list
        public static string GetProgramRunPath()
        {
            return ConfigHelper.GetApplicationPath();
        }

        /// <summary>Puts the form where SaveFormPosition left it (nothing saved: unchanged).</summary>
        public static void LoadFormPosition(System.Windows.Forms.Form form)
        {
            string[] v = CurrentUser.GetValue(Properties.Settings.Default.regrootkey + Item_FormPosition, form.Name, "").ToString().Split(',');
            if (v.Length == 4)
            {
                form.StartPosition = FormStartPosition.Manual;
                form.Bounds = new System.Drawing.Rectangle(int.Parse(v[0]), int.Parse(v[1]), int.Parse(v[2]), int.Parse(v[3]));
            }
        }

        public static void SaveFormPosition(System.Windows.Forms.Form form)
        {
            System.Drawing.Rectangle r = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
            CurrentUser.SetValue(Properties.Settings.Default.regrootkey + Item_FormPosition, form.Name, r.X + "," + r.Y + "," + r.Width + "," + r.Height);
        }

        /// <summary>The mails RegisterUtils.AddNewMail listed for analysis: entry ID → store ID.</summary>
        public static Dictionary<string, string> ReadNewEmails()
        {
            Dictionary<string, string> mails = new Dictionary<string, string>();
            foreach (string pair in RegisterUtils.GetAllNewMail().Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int colon = pair.IndexOf(':');
                if (colon > 0)
                {
                    mails[pair.Substring(0, colon)] = pair.Substring(colon + 1);
                }
            }
            return mails;
        }

        public static void DelNewEmailFromNewEmailList(string entryID)
        {
            string storeID;
            if (ReadNewEmails().TryGetValue(entryID, out storeID))
            {
                RegisterUtils.RemoveNewMail(entryID, storeID);
            }
        }
        #endregion
    }
}
