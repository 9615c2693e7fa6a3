/*
 * A double-buffered list view that handles the left double-click message itself. It selects the
 * item under the cursor, if there is one, and raises DoubleClick without passing the message to
 * the base class.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;

namespace GarneVo.ControlsLib
{
    public class CustomListView : ListViewEx
    {
        private const int WM_LBUTTONDBLCLK = 0x0203;

        public CustomListView()
        {
            SetStyle(ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            UpdateStyles();
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_LBUTTONDBLCLK)
            {
                // The cursor position is read when the message is handled and converted to client
                // coordinates.
                Point point = this.PointToClient(new Point(Cursor.Position.X, Cursor.Position.Y));

                ListViewItem lvi = GetItemAt(point.X, point.Y);
                if (lvi != null)
                {
                    lvi.Selected = true;
                }

                OnDoubleClick(new EventArgs());
            }
            else
            {
                base.WndProc(ref m);
            }
        }
    }
}
