using System;
using System.Runtime.InteropServices;

namespace GarneVo.Utils
{
    /// <summary>The Win32 window calls of the add-in. Off Windows there is no user32: SendMessage then does nothing.</summary>
    public static class SafeNativeMethods
    {
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessageW(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        public static IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return IntPtr.Zero;
            }
            return SendMessageW(hWnd, msg, wParam, lParam);
        }
    }
}
