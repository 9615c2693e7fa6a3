using System;
using System.Windows.Forms;
using System.Drawing;

namespace ReplyEmailsExcelAddin
{
    /// <summary>
    /// Converts an System.Drawing.Image to a Stdole.StdPicture object.
    /// Code info from http://support.microsoft.com/default.aspx?scid=kb;en-us;319399
    /// </summary>
    class ConvertImage : AxHost
    {
        public ConvertImage()
            : base("59EE46BA-677D-4d20-BF10-8D8067CB8B32")
        {

        }

        /// <summary>
        /// The conversion is a protected static member of AxHost, reachable only from a subclass,
        /// which is why this class derives from it.
        /// </summary>
        static public stdole.IPictureDisp Convert(System.Drawing.Image Image)
        {
            return GetIPictureDispFromPicture(Image) as stdole.IPictureDisp;
        }
    }
}
