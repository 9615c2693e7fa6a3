using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace GarneVo.Utils
{
    /// <summary>The Win32 window calls of the add-in. Off Windows there is no user32: the calls then do nothing
    /// (a window found is IntPtr.Zero, a rectangle empty).</summary>
    public static class SafeNativeMethods
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int X;
            public int Y;

            public POINT(int x, int y)
            {
                X = x;
                Y = y;
            }

            public static explicit operator Point(POINT p)
            {
                return new Point(p.X, p.Y);
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int Left, Top, Right, Bottom;
        }

        private static bool IsWindows
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
        }

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessageW(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "FindWindowEx", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindowExW(IntPtr parent, IntPtr childAfter, string className, string windowName);

        [DllImport("user32.dll", EntryPoint = "GetWindowRect")]
        private static extern bool GetWindowRectW(IntPtr hWnd, out RECT rect);

        [DllImport("user32.dll", EntryPoint = "ScreenToClient")]
        private static extern bool ScreenToClientW(IntPtr hWnd, ref POINT point);

        [DllImport("user32.dll", EntryPoint = "SetParent")]
        private static extern IntPtr SetParentW(IntPtr child, IntPtr newParent);

        [DllImport("user32.dll", EntryPoint = "SetWindowPos")]
        private static extern bool SetWindowPosW(IntPtr hWnd, IntPtr insertAfter, int x, int y, int cx, int cy, int flags);

        [DllImport("user32.dll", EntryPoint = "SetCapture")]
        private static extern IntPtr SetCaptureW(IntPtr hWnd);

        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        private static extern bool ReleaseCaptureW();

        [DllImport("user32.dll", EntryPoint = "IsIconic")]
        private static extern bool IsIconicW(IntPtr hWnd);

        [DllImport("user32.dll", EntryPoint = "ShowWindow")]
        private static extern bool ShowWindowW(IntPtr hWnd, int cmdShow);

        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        private static extern bool SetForegroundWindowW(IntPtr hWnd);

        public static IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            return IsWindows ? SendMessageW(hWnd, msg, wParam, lParam) : IntPtr.Zero;
        }

        public static IntPtr FindWindowEx(IntPtr parent, IntPtr childAfter, string className, string windowName)
        {
            return IsWindows ? FindWindowExW(parent, childAfter, className, windowName) : IntPtr.Zero;
        }

        /// <summary>The window's rectangle in screen coordinates.</summary>
        public static Rectangle GetWindowRectange(IntPtr hWnd)
        {
            RECT r;
            if (!IsWindows || !GetWindowRectW(hWnd, out r))
            {
                return Rectangle.Empty;
            }
            return Rectangle.FromLTRB(r.Left, r.Top, r.Right, r.Bottom);
        }

        public static bool ScreenToClient(IntPtr hWnd, ref POINT point)
        {
            return IsWindows && ScreenToClientW(hWnd, ref point);
        }

        public static IntPtr SetParent(IntPtr child, IntPtr newParent)
        {
            return IsWindows ? SetParentW(child, newParent) : IntPtr.Zero;
        }

        public static bool SetWindowPos(IntPtr hWnd, IntPtr insertAfter, int x, int y, int cx, int cy, int flags)
        {
            return IsWindows && SetWindowPosW(hWnd, insertAfter, x, y, cx, cy, flags);
        }

        public static IntPtr SetCapture(int hWnd)
        {
            return IsWindows ? SetCaptureW(new IntPtr(hWnd)) : IntPtr.Zero;
        }

        public static bool ReleaseCapture()
        {
            return IsWindows && ReleaseCaptureW();
        }

        public static bool IsIconic(IntPtr hWnd)
        {
            return IsWindows && IsIconicW(hWnd);
        }

        public static bool ShowWindow(IntPtr hWnd, int cmdShow)
        {
            return IsWindows && ShowWindowW(hWnd, cmdShow);
        }

        public static bool SetForegroundWindow(IntPtr hWnd)
        {
            return IsWindows && SetForegroundWindowW(hWnd);
        }
    }
}
