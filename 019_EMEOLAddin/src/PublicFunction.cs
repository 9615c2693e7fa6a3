/*
 * Holds static helpers for the add-in's version, localized text and toolbar images. GetMessage
 * reads strings from the embedded EMEOLAddin.Resources.Resource table in the thread's current
 * culture, and GetImage turns an Icon into an OLE picture through ConvertImage, an AxHost subclass
 * used to reach AxHost's protected conversion method.
 */
using System;
using System.Text;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Globalization;
using System.Threading;

namespace EMEOLAddin
{
    internal class  PublicFunction
    {

        public static string GetVersion()
        {
            try
            {
                System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
                System.Reflection.AssemblyName objAssemblyName = assembly.GetName();

                Version objVersionInfo = objAssemblyName.Version;

                // Formatted as major.minor.build.revision of the executing assembly.
                return objVersionInfo.ToString();
            }
            catch
            {
                throw;
            }
        }

        public static string GetMessage(string messageID)
        {
            // A new ResourceManager is built on each call; GetString falls back to the neutral
            // resources when the culture has none and returns null for an unknown ID.
            ResourceManager resourceManager = new ResourceManager("EMEOLAddin.Resources.Resource", Assembly.GetExecutingAssembly());
            CultureInfo cultureInfo = Thread.CurrentThread.CurrentCulture;
            return (resourceManager.GetString(messageID, cultureInfo));
        }
        public static stdole.IPictureDisp GetImage(Icon icon)
        {
            try
            {
                stdole.IPictureDisp image = null;
                // Passing through an ImageList turns the icon into a bitmap at the list's default
                // 16 by 16 size, so larger icons are scaled down.
                System.Windows.Forms.ImageList imageList1 = new System.Windows.Forms.ImageList();
                imageList1.Images.Add(icon);
                image = ConvertImage.Convert(imageList1.Images[0]);

                return image;
            }
            catch
            {
                throw;
            }
        }
    }

    /// <summary>
    /// Derives from AxHost only because GetIPictureDispFromPicture is protected static there;
    /// Convert exposes it without placing any control.
    /// </summary>
    class ConvertImage : System.Windows.Forms.AxHost
    {
        // This constructor needs to be there to satisfy the compiler.
        public ConvertImage()
            : base("59EE46BA-677D-4d20-BF10-8D8067CB8B32")
        { }

        static public stdole.IPictureDisp Convert(System.Drawing.Image Image)
        {
            return GetIPictureDispFromPicture(Image) as stdole.IPictureDisp;
        }
    }
}
