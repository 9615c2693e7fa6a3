using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GarneVo.Utils.Helper;

namespace GarneVo.Utils
{
    /// <summary>
    /// Keeps one image per kind of file (its extension) in an ImageList: the shell's icon of that kind.
    /// Off Windows there is no shell32; the kind then gets the system's application icon.
    /// </summary>
    public class IconListManager
    {
        private readonly Dictionary<string, int> _extensionList = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        private readonly ImageList _imageList;
        private readonly IconReader.IconSize _iconSize;

        public IconListManager(ImageList imageList, IconReader.IconSize iconSize)
        {
            _imageList = imageList;
            _iconSize = iconSize;
        }

        /// <summary>The index in the ImageList of the icon of this file's kind (added the first time).</summary>
        public int AddFileIcon(string fileName)
        {
            string extension = Path.GetExtension(fileName ?? string.Empty);
            int index;
            if (_extensionList.TryGetValue(extension, out index))
            {
                return index;
            }
            Icon icon;
            try
            {
                icon = IconReader.GetFileIcon(fileName, _iconSize, false);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                icon = SystemIcons.Application;
            }
            index = _imageList.Images.Count;
            _imageList.Images.Add(icon);
            _extensionList.Add(extension, index);
            return index;
        }
    }
}
