using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using log4net;

namespace GarneVo.Utils
{
    /// <summary>
    /// Reports an exception: it is always logged, and shown in a message box, except in the
    /// analysis service (ELMService.exe, which has no windows). An add-in runs in its host's
    /// message loop, where Application.MessageLoop is false: that cannot tell them apart.
    /// </summary>
    public static class Errors
    {
        private static readonly ILog log = LogManager.GetLogger("GarneVo.Utils.Errors");

        public static void Show(Exception ex)
        {
            log.Error(ex.Message, ex);
            if (System.Reflection.Assembly.GetEntryAssembly()?.GetName().Name != "ELMService")
            {
                MessageBoxEx.Show(ex.Message, ResourceUtils.GetMessage("warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
