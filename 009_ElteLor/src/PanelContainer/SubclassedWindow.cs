using System;
using System.Windows.Forms;

namespace ElteLor.PanelContainer
{
    /// <summary>
    /// Listens to a window of Outlook's (one the add-in does not own): raises SizeChanged when it is resized and
    /// MouseMove / MouseUp (left button) with the point in its client coordinates.
    /// </summary>
    internal class SubclassedWindow : NativeWindow
    {
        private const int WM_SIZE = 0x0005;
        private const int WM_MOUSEMOVE = 0x0200;
        private const int WM_LBUTTONUP = 0x0202;

        public event EventHandler SizeChanged;
        public event MouseEventHandler MouseMove;
        public event MouseEventHandler MouseUp;

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            switch (m.Msg)
            {
                case WM_SIZE:
                    if (SizeChanged != null) SizeChanged(this, EventArgs.Empty);
                    break;
                case WM_MOUSEMOVE:
                    if (MouseMove != null) MouseMove(this, MouseArgs(m.LParam, MouseButtons.None));
                    break;
                case WM_LBUTTONUP:
                    if (MouseUp != null) MouseUp(this, MouseArgs(m.LParam, MouseButtons.Left));
                    break;
            }
        }

        private static MouseEventArgs MouseArgs(IntPtr lParam, MouseButtons button)
        {
            int value = lParam.ToInt32();
            return new MouseEventArgs(button, 0, (short)(value & 0xFFFF), (short)((value >> 16) & 0xFFFF), 0);
        }
    }
}
