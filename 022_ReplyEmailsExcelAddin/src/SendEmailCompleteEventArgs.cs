/*
 * Immutable event data holding two counts, failed and successful. Both are set once in the
 * constructor and exposed only through read-only properties.
 */
using System;
using System.Runtime.Remoting;
using System.Net.Mail;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Excel = Microsoft.Office.Interop.Excel;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace ReplyEmailsExcelAddin
{
    #region SendEmailCompleteEventArgs class

    internal class SendEmailCompleteEventArgs : EventArgs
    {
        private readonly int failedTotal;
        private readonly int successfullTotal;
        /// <summary>
        /// Arguments are taken in failed, successful order. Both are plain ints, so swapping them
        /// at a call site would compile and silently swap the reported totals.
        /// </summary>
        public SendEmailCompleteEventArgs(int failedCount, int successfullCount)
        {
            this.failedTotal = failedCount;
            this.successfullTotal = successfullCount;
        }
        public int FailedTotal
        {
            get
            {
                return this.failedTotal;
            } // get
        }
        public int SuccessfullTotal
        {
            get
            {
                return this.successfullTotal;
            } // get
        }
    }

    #endregion 
}
