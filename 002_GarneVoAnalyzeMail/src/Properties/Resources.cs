using System.Drawing;

namespace GarneVo.AnalyzeMail.Properties
{
    /// <summary>
    /// The wizard's picture while an Exchange store loads. The original art is not in the
    /// repository: a blank placeholder.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap loading
        {
            get { return new Bitmap(32, 32); }
        }
    }
}
