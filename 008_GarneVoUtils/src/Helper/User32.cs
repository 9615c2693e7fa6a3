using System;
using System.Runtime.InteropServices;


namespace GarneVo.Utils.Helper
{
    /// <summary>
    /// P/Invoke wrapper that frees icon handles returned by the shell calls in IconReader.
    /// </summary>
    public class User32
    {

        /// <summary>
        /// When no longer needed, destroy the icon handle
        /// for proper garbage collection.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern int DestroyIcon(IntPtr hIcon);

    }
}
