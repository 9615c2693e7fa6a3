using System.Collections.Generic;
using Redemption;

namespace EvveNex.AnalyzeService
{
    public partial class Analyze
    {
        /// <summary>The addresses of the profile's mail accounts (lower case) and their account names.</summary>
        private Dictionary<string, string> getCurrentOEAccounts()
        {
            Dictionary<string, string> accounts = new Dictionary<string, string>();
            foreach (RDOAccount account in _rdoSession.Accounts)
            {
                RDOPOP3Account pop3Account = account as RDOPOP3Account;
                if (pop3Account != null && !string.IsNullOrEmpty(pop3Account.SMTPAddress))
                {
                    accounts[pop3Account.SMTPAddress.ToLower()] = account.Name;
                }
            }
            return accounts;
        }
    }
}
