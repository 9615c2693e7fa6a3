namespace GarneVo.Utils
{
    /// <summary>
    /// Callback signature that takes and returns int parameters.
    /// </summary>
    public delegate int HOOKPROC(int nCode, int wParam, int lParam);
}

namespace GarneVo.Utils
{
    /// <summary>Window messages the keyboard and mouse hook callbacks pass on or compare.</summary>
    public static class Win32Hook
    {
        public const int WM_KEYDOWN = 0x0100;
        public const int WM_CHAR = 0x0102;
        public const int WM_LBUTTONUP = 0x0202;
        public const int WM_RBUTTONUP = 0x0205;

        /// <summary>Virtual-key codes the keyboard hook compares wParam with.</summary>
        public enum Keys
        {
            BACK = 0x08,
            RETURN = 0x0D
        }

        /// <summary>The mouse hook's lParam: the point, the window under it, the hit-test code.</summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
        public struct MouseHookStruct
        {
            public SafeNativeMethods.POINT pt;
            public int hwnd;
            public int wHitTestCode;
            public int dwExtraInfo;
        }
    }
}
