using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using log4net;

namespace GarneVo.Utils
{
    /// <summary>
    /// Reports an exception: it is always logged, and shown in a message box when the calling
    /// thread runs a window's message loop (never in the service, which has no windows).
    /// </summary>
    public static class Errors
    {
        private static readonly ILog log = LogManager.GetLogger("GarneVo.Utils.Errors");

        public static void Show(Exception ex)
        {
            log.Error(ex.Message, ex);
            if (Application.MessageLoop)
            {
                MessageBoxEx.Show(ex.Message, ResourceUtils.GetMessage("warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
