///日期：2011/5/8 13:09:41
///文件名：EmbedImage.cs
///描述：嵌入图片结构体 

using System;

namespace GarneVo.DataSource
{
    /// <summary>
    /// A value type holding image metadata. Copying it copies the strings by reference and shares
    /// the same parentRelatedEmail object.
    /// </summary>
    public struct EmbedImage : ICloneable
    {
        public int EmailID;
        public string EntryID;
        public string ImageMD5;
        public string ImageName;
        public string ImageKey;

        public RelatedEmail parentRelatedEmail;

        /// <summary>
        /// Two images are equal when their ImageMD5 is equal. A null ImageMD5 equals nothing.
        /// Contains on image collections relies on this rule to drop duplicates.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (obj is EmbedImage)
            {
                if (this.ImageMD5 != null && this.ImageMD5.Equals(((EmbedImage)obj).ImageMD5))
                    return true;
            }

            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// A shallow member-wise copy, with parentRelatedEmail still shared.
        /// </summary>
        public object Clone()
        {
            return new EmbedImage
            {
                EmailID = this.EmailID,
                EntryID = this.EntryID,
                ImageMD5 = this.ImageMD5,
                ImageName = this.ImageName,
                ImageKey = this.ImageKey,
                parentRelatedEmail = this.parentRelatedEmail
            };
        }
    }
}
