using System.Runtime.InteropServices;
using System.Drawing;


namespace GarneVo.Utils.Helper
{
    /// <summary>
    /// Exposes static methods for retrieving icons associated with files and folders.
    /// </summary>
    public class IconReader
    {
        /// <summary>
        /// Options to specify the size of icons to return.
        /// </summary>
        public enum IconSize
        {
            /// <summary>
            /// Specify large icon - 32 pixels by 32 pixels.
            /// </summary>
            Large = 0,
            /// <summary>
            /// Specify small icon - 16 pixels by 16 pixels.
            /// </summary>
            Small = 1,
        }

        /// <summary>
        /// Options to specify whether folders should be in the open or closed state.
        /// </summary>
        public enum FolderType
        {
            /// <summary>
            /// Specify open folder.
            /// </summary>
            Open = 0,
            /// <summary>
            /// Specify closed folder.
            /// </summary>
            Closed = 1,
        }


        /// <summary>
        /// Returns an icon for a given file - indicated by the name parameter.
        /// </summary>
        /// <param name="name">Pathname for file.</param>
        /// <param name="size">Large or small</param>
        /// <param name="linkOverlay">Whether to include the link icon</param>
        /// <returns>System.Drawing.Icon</returns>
        public static Icon GetFileIcon(string name, IconSize size,
                                        bool linkOverlay)
        {
            // The structure is filled in by SHGetFileInfo; its size is passed so the call knows
            // which layout it writes.
            Shell32.SHFILEINFO shfi = new Shell32.SHFILEINFO();
            
            // SHGFI_USEFILEATTRIBUTES makes the shell judge the icon by the name and the attribute
            // passed, so the file need not exist.
            uint flags = Shell32.SHGFI_ICON | Shell32.SHGFI_USEFILEATTRIBUTES;

            // Flags are combined with +=, which matches a bitwise OR only while each flag is added
            // once.
            if (true == linkOverlay) flags += Shell32.SHGFI_LINKOVERLAY;

            /* Check the size specified for return. */
            if (IconSize.Small == size)
                flags += Shell32.SHGFI_SMALLICON;
            else
                flags += Shell32.SHGFI_LARGEICON;

            // The return value is not checked; if the call fails, hIcon stays at its default
            // value.
            Shell32.SHGetFileInfo(name,
                                    Shell32.FILE_ATTRIBUTE_NORMAL,
                                    ref shfi,
                                    (uint)Marshal.SizeOf(shfi),
                                    flags);

            // Copy (clone) the returned icon to a new object, thus allowing us to clean-up properly
            Icon icon = (Icon)System.Drawing.Icon.FromHandle(shfi.hIcon).Clone();
            // The clone owns its own copy, so the shell handle can be released here without
            // invalidating the returned icon.
            User32.DestroyIcon(shfi.hIcon);     // Cleanup
            return icon;
        }


        /// <summary>
        /// Used to access system folder icons.
        /// </summary>
        /// <param name="size">Specify large or small icons.</param>
        /// <param name="folderType">Specify open or closed FolderType.</param>
        /// <returns>System.Drawing.Icon</returns>
        public static Icon GetFolderIcon(IconSize size, FolderType folderType)
        {
            // The null path together with FILE_ATTRIBUTE_DIRECTORY asks for the generic folder
            // icon, not the icon of any real folder.
            uint flags = Shell32.SHGFI_ICON |
                            Shell32.SHGFI_USEFILEATTRIBUTES;

            if (FolderType.Open == folderType)
            {
                // Without this flag the closed-folder icon is returned, so FolderType.Closed adds
                // nothing.
                flags += Shell32.SHGFI_OPENICON;
            }
            if (IconSize.Small == size)
            {
                flags += Shell32.SHGFI_SMALLICON;
            }
            else
            {
                flags += Shell32.SHGFI_LARGEICON;
            }



            // Get the folder icon
            Shell32.SHFILEINFO shfi = new Shell32.SHFILEINFO();
            // Passing null as the path depends on SHGFI_USEFILEATTRIBUTES being set above.
            Shell32.SHGetFileInfo(null,
                        Shell32.FILE_ATTRIBUTE_DIRECTORY,
                        ref shfi,
                        (uint)Marshal.SizeOf(shfi),
                        flags
                        );

            // The Icon created here is not kept; the clone below is the one returned.
            Icon.FromHandle(shfi.hIcon);	// Load the icon from an HICON handle

            // Now clone the icon, so that it can be successfully stored in an ImageList
            Icon icon = (Icon)System.Drawing.Icon.FromHandle(shfi.hIcon).Clone();

            // The handle from SHGetFileInfo must be destroyed by the caller, and it is released
            // only after cloning.
            User32.DestroyIcon(shfi.hIcon);		// Cleanup

            return icon;
        }


    }
}
