/*
 * Each property paints a fresh Bitmap through Draw on every read, so each caller gets a separate
 * image it owns and may dispose, and repeated reads repeat the drawing.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace GarneVo.ControlsLib.Properties
{
    /// <summary>
    /// The images the controls show. The original art is not in the repository, so each is a small
    /// placeholder drawn here (an arrow, a magnifier, a cross, a ring, a blank picture).
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap bullet_arrow_up
        {
            // Each arrow is one filled triangle in 16 pixels: this one has its tip at y 5 and
            // points up, while the down arrow flips it with its tip at y 11.
            get { return Draw(16, g => g.FillPolygon(Brushes.DimGray, new[] { new Point(4, 10), new Point(12, 10), new Point(8, 5) })); }
        }

        internal static Bitmap bullet_arrow_down
        {
            get { return Draw(16, g => g.FillPolygon(Brushes.DimGray, new[] { new Point(4, 6), new Point(12, 6), new Point(8, 11) })); }
        }

        internal static Bitmap search
        {
            get
            {
                return Draw(16, g =>
                {
                    using (var pen = new Pen(Color.DimGray, 2))
                    {
                        g.DrawEllipse(pen, 2, 2, 8, 8);
                        g.DrawLine(pen, 9, 9, 14, 14);
                    }
                });
            }
        }

        internal static Bitmap cross
        {
            get
            {
                return Draw(16, g =>
                {
                    using (var pen = new Pen(Color.Firebrick, 2))
                    {
                        g.DrawLine(pen, 4, 4, 12, 12);
                        g.DrawLine(pen, 12, 4, 4, 12);
                    }
                });
            }
        }

        internal static Bitmap loading
        {
            get
            {
                // A 32-pixel ring drawn through 270 degrees from angle 0, leaving one quarter
                // open.
                return Draw(32, g =>
                {
                    using (var pen = new Pen(Color.SeaGreen, 3))
                    {
                        g.DrawArc(pen, 4, 4, 24, 24, 0, 270);
                    }
                });
            }
        }

        internal static Bitmap no_contact_pic2
        {
            // The outline is drawn 47 wide, not 48, because a 1-pixel outline at width 48 would
            // fall off the right and bottom edges.
            get { return Draw(48, g => g.DrawRectangle(Pens.Silver, 0, 0, 47, 47)); }
        }

        private static Bitmap Draw(int size, System.Action<Graphics> paint)
        {
            // The new bitmap starts fully transparent, so only the painted shapes show;
            // anti-aliasing is set before painting to soften the diagonal and curved edges.
            var bitmap = new Bitmap(size, size);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                paint(g);
            }
            return bitmap;
        }
    }
}
