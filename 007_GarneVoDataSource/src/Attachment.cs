/*
 * Describes one mail attachment. Equality and hashing go by the MD5 text alone, so two files with
 * the same content count as the same attachment whatever their names.
 */
using System;

namespace GarneVo.DataSource {

    public struct Attachment : IComparable<Attachment>, ICloneable {
        public int EmailID;
        public string EntryID;
        public String FileMD5;
        public string FileName;
        public long FileSize;
        public DateTime FileCreatedTime;
        public DateTime FileModifiedTime;
        public RelatedEmail parentRelatedEmail;

        public override bool Equals(object obj) {
            if (obj == null) return false;
            if (obj is Attachment) {

                // An attachment without an MD5 never equals anything, not even another attachment
                // without one.
                if (((Attachment)(obj)).FileMD5 == null) return false;
                if (FileMD5 == null) return false;
                if (FileMD5.Equals(((Attachment)(obj)).FileMD5)) return true;

            }
            return false;
        }
        public override int GetHashCode() {
            // Hashes the same field Equals compares, so attachments that are equal fall in the
            // same hash bucket.
            return FileMD5 == null ? 0 : FileMD5.GetHashCode();
        }
        public int CompareTo(Attachment other) {
            // Orders by file name with culture-aware comparison; a null FileName on this instance
            // throws.
            return FileName.CompareTo(other.FileName);
        }

        public object Clone() {
            Attachment cloneAttachment = new Attachment() {
                EmailID = EmailID,
                EntryID = EntryID,
                FileMD5 = FileMD5,
                FileName = FileName,
                FileSize = FileSize,
                FileCreatedTime = FileCreatedTime,
                FileModifiedTime = FileModifiedTime,
                parentRelatedEmail = parentRelatedEmail
            };
            return cloneAttachment;
        }

    }
}
