namespace GarneVo.Business {
    
    
    public partial class ELMDataSet : global::System.Data.DataSet {
        public partial class EmailRow : global::System.Data.DataRow {

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsimportanceTextNull() {
                return this.IsNull(this.tableEmail.importanceTextColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetimportanceTextNull() {
                this[this.tableEmail.importanceTextColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IspriorityNull() {
                return this.IsNull(this.tableEmail.priorityColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetpriorityNull() {
                this[this.tableEmail.priorityColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IspriorityTextNull() {
                return this.IsNull(this.tableEmail.priorityTextColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetpriorityTextNull() {
                this[this.tableEmail.priorityTextColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAttachNumNull() {
                return this.IsNull(this.tableEmail.AttachNumColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAttachNumNull() {
                this[this.tableEmail.AttachNumColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isaem0Id1Null() {
                return this.IsNull(this.tableEmail.aem0Id1Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setaem0Id1Null() {
                this[this.tableEmail.aem0Id1Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsaemCountNull() {
                return this.IsNull(this.tableEmail.aemCountColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetaemCountNull() {
                this[this.tableEmail.aemCountColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsanalyTimeNull() {
                return this.IsNull(this.tableEmail.analyTimeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetanalyTimeNull() {
                this[this.tableEmail.analyTimeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsConvMIDNull() {
                return this.IsNull(this.tableEmail.ConvMIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetConvMIDNull() {
                this[this.tableEmail.ConvMIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsConvSIDNull() {
                return this.IsNull(this.tableEmail.ConvSIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetConvSIDNull() {
                this[this.tableEmail.ConvSIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsConvLIDNull() {
                return this.IsNull(this.tableEmail.ConvLIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetConvLIDNull() {
                this[this.tableEmail.ConvLIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSubjectTrimNull() {
                return this.IsNull(this.tableEmail.SubjectTrimColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSubjectTrimNull() {
                this[this.tableEmail.SubjectTrimColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEmailTypeNull() {
                return this.IsNull(this.tableEmail.EmailTypeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEmailTypeNull() {
                this[this.tableEmail.EmailTypeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDomainNull() {
                return this.IsNull(this.tableEmail.DomainColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDomainNull() {
                this[this.tableEmail.DomainColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsIsUnReadNull() {
                return this.IsNull(this.tableEmail.IsUnReadColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetIsUnReadNull() {
                this[this.tableEmail.IsUnReadColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsIsRepliedNull() {
                return this.IsNull(this.tableEmail.IsRepliedColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetIsRepliedNull() {
                this[this.tableEmail.IsRepliedColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsConversationIndexNull() {
                return this.IsNull(this.tableEmail.ConversationIndexColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetConversationIndexNull() {
                this[this.tableEmail.ConversationIndexColumn] = global::System.Convert.DBNull;
            }
        }

        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class AttachmentRow : global::System.Data.DataRow {
            
            private AttachmentDataTable tableAttachment;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal AttachmentRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableAttachment = ((AttachmentDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long AttachID {
                get {
                    return ((long)(this[this.tableAttachment.AttachIDColumn]));
                }
                set {
                    this[this.tableAttachment.AttachIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string FileName {
                get {
                    try {
                        return ((string)(this[this.tableAttachment.FileNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'FileName\' in table \'Attachment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAttachment.FileNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long FileSize {
                get {
                    try {
                        return ((long)(this[this.tableAttachment.FileSizeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'FileSize\' in table \'Attachment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAttachment.FileSizeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long CreateDateTime {
                get {
                    try {
                        return ((long)(this[this.tableAttachment.CreateDateTimeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CreateDateTime\' in table \'Attachment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAttachment.CreateDateTimeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long ModifiedDateTime {
                get {
                    try {
                        return ((long)(this[this.tableAttachment.ModifiedDateTimeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ModifiedDateTime\' in table \'Attachment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAttachment.ModifiedDateTimeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string FileMD5 {
                get {
                    try {
                        return ((string)(this[this.tableAttachment.FileMD5Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'FileMD5\' in table \'Attachment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAttachment.FileMD5Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int EmailID {
                get {
                    try {
                        return ((int)(this[this.tableAttachment.EmailIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'EmailID\' in table \'Attachment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAttachment.EmailIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long aemId {
                get {
                    try {
                        return ((long)(this[this.tableAttachment.aemIdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'aemId\' in table \'Attachment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAttachment.aemIdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFileNameNull() {
                return this.IsNull(this.tableAttachment.FileNameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFileNameNull() {
                this[this.tableAttachment.FileNameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFileSizeNull() {
                return this.IsNull(this.tableAttachment.FileSizeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFileSizeNull() {
                this[this.tableAttachment.FileSizeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCreateDateTimeNull() {
                return this.IsNull(this.tableAttachment.CreateDateTimeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCreateDateTimeNull() {
                this[this.tableAttachment.CreateDateTimeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsModifiedDateTimeNull() {
                return this.IsNull(this.tableAttachment.ModifiedDateTimeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetModifiedDateTimeNull() {
                this[this.tableAttachment.ModifiedDateTimeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFileMD5Null() {
                return this.IsNull(this.tableAttachment.FileMD5Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFileMD5Null() {
                this[this.tableAttachment.FileMD5Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEmailIDNull() {
                return this.IsNull(this.tableAttachment.EmailIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEmailIDNull() {
                this[this.tableAttachment.EmailIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsaemIdNull() {
                return this.IsNull(this.tableAttachment.aemIdColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetaemIdNull() {
                this[this.tableAttachment.aemIdColumn] = global::System.Convert.DBNull;
            }
        }

        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class EmbedImageRow : global::System.Data.DataRow {
            
            private EmbedImageDataTable tableEmbedImage;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal EmbedImageRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableEmbedImage = ((EmbedImageDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long ImageID {
                get {
                    return ((long)(this[this.tableEmbedImage.ImageIDColumn]));
                }
                set {
                    this[this.tableEmbedImage.ImageIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ImageMD5 {
                get {
                    try {
                        return ((string)(this[this.tableEmbedImage.ImageMD5Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ImageMD5\' in table \'EmbedImage\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableEmbedImage.ImageMD5Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ImageName {
                get {
                    try {
                        return ((string)(this[this.tableEmbedImage.ImageNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ImageName\' in table \'EmbedImage\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableEmbedImage.ImageNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ImageKey {
                get {
                    try {
                        return ((string)(this[this.tableEmbedImage.ImageKeyColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ImageKey\' in table \'EmbedImage\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableEmbedImage.ImageKeyColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int EmailID {
                get {
                    try {
                        return ((int)(this[this.tableEmbedImage.EmailIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'EmailID\' in table \'EmbedImage\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableEmbedImage.EmailIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long aemId {
                get {
                    try {
                        return ((long)(this[this.tableEmbedImage.aemIdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'aemId\' in table \'EmbedImage\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableEmbedImage.aemIdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsImageMD5Null() {
                return this.IsNull(this.tableEmbedImage.ImageMD5Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetImageMD5Null() {
                this[this.tableEmbedImage.ImageMD5Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsImageNameNull() {
                return this.IsNull(this.tableEmbedImage.ImageNameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetImageNameNull() {
                this[this.tableEmbedImage.ImageNameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsImageKeyNull() {
                return this.IsNull(this.tableEmbedImage.ImageKeyColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetImageKeyNull() {
                this[this.tableEmbedImage.ImageKeyColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEmailIDNull() {
                return this.IsNull(this.tableEmbedImage.EmailIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEmailIDNull() {
                this[this.tableEmbedImage.EmailIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsaemIdNull() {
                return this.IsNull(this.tableEmbedImage.aemIdColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetaemIdNull() {
                this[this.tableEmbedImage.aemIdColumn] = global::System.Convert.DBNull;
            }
        }

        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class AEMEntityRow : global::System.Data.DataRow {
            
            private AEMEntityDataTable tableAEMEntity;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal AEMEntityRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableAEMEntity = ((AEMEntityDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int aemId {
                get {
                    return ((int)(this[this.tableAEMEntity.aemIdColumn]));
                }
                set {
                    this[this.tableAEMEntity.aemIdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int EmailID {
                get {
                    try {
                        return ((int)(this[this.tableAEMEntity.EmailIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'EmailID\' in table \'AEMEntity\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAEMEntity.EmailIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Subject {
                get {
                    try {
                        return ((string)(this[this.tableAEMEntity.SubjectColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Subject\' in table \'AEMEntity\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAEMEntity.SubjectColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string substanceMD5 {
                get {
                    try {
                        return ((string)(this[this.tableAEMEntity.substanceMD5Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'substanceMD5\' in table \'AEMEntity\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAEMEntity.substanceMD5Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string substanceNoimgMD5 {
                get {
                    try {
                        return ((string)(this[this.tableAEMEntity.substanceNoimgMD5Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'substanceNoimgMD5\' in table \'AEMEntity\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAEMEntity.substanceNoimgMD5Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string subjectTrim {
                get {
                    try {
                        return ((string)(this[this.tableAEMEntity.subjectTrimColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'subjectTrim\' in table \'AEMEntity\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAEMEntity.subjectTrimColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEmailIDNull() {
                return this.IsNull(this.tableAEMEntity.EmailIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEmailIDNull() {
                this[this.tableAEMEntity.EmailIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSubjectNull() {
                return this.IsNull(this.tableAEMEntity.SubjectColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSubjectNull() {
                this[this.tableAEMEntity.SubjectColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IssubstanceMD5Null() {
                return this.IsNull(this.tableAEMEntity.substanceMD5Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetsubstanceMD5Null() {
                this[this.tableAEMEntity.substanceMD5Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IssubstanceNoimgMD5Null() {
                return this.IsNull(this.tableAEMEntity.substanceNoimgMD5Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetsubstanceNoimgMD5Null() {
                this[this.tableAEMEntity.substanceNoimgMD5Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IssubjectTrimNull() {
                return this.IsNull(this.tableAEMEntity.subjectTrimColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetsubjectTrimNull() {
                this[this.tableAEMEntity.subjectTrimColumn] = global::System.Convert.DBNull;
            }
        }

        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class CEMContactRow : global::System.Data.DataRow {
            
            private CEMContactDataTable tableCEMContact;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal CEMContactRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableCEMContact = ((CEMContactDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int personId {
                get {
                    return ((int)(this[this.tableCEMContact.personIdColumn]));
                }
                set {
                    this[this.tableCEMContact.personIdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string fullName {
                get {
                    try {
                        return ((string)(this[this.tableCEMContact.fullNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'fullName\' in table \'CEMContact\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCEMContact.fullNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string firtName {
                get {
                    try {
                        return ((string)(this[this.tableCEMContact.firtNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'firtName\' in table \'CEMContact\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCEMContact.firtNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string middleName {
                get {
                    try {
                        return ((string)(this[this.tableCEMContact.middleNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'middleName\' in table \'CEMContact\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCEMContact.middleNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string lastName {
                get {
                    try {
                        return ((string)(this[this.tableCEMContact.lastNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'lastName\' in table \'CEMContact\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCEMContact.lastNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long AcqType {
                get {
                    try {
                        return ((long)(this[this.tableCEMContact.AcqTypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AcqType\' in table \'CEMContact\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCEMContact.AcqTypeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string extId {
                get {
                    try {
                        return ((string)(this[this.tableCEMContact.extIdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'extId\' in table \'CEMContact\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCEMContact.extIdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int EmailID {
                get {
                    try {
                        return ((int)(this[this.tableCEMContact.EmailIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'EmailID\' in table \'CEMContact\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCEMContact.EmailIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsfullNameNull() {
                return this.IsNull(this.tableCEMContact.fullNameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetfullNameNull() {
                this[this.tableCEMContact.fullNameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsfirtNameNull() {
                return this.IsNull(this.tableCEMContact.firtNameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetfirtNameNull() {
                this[this.tableCEMContact.firtNameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsmiddleNameNull() {
                return this.IsNull(this.tableCEMContact.middleNameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetmiddleNameNull() {
                this[this.tableCEMContact.middleNameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IslastNameNull() {
                return this.IsNull(this.tableCEMContact.lastNameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetlastNameNull() {
                this[this.tableCEMContact.lastNameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAcqTypeNull() {
                return this.IsNull(this.tableCEMContact.AcqTypeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAcqTypeNull() {
                this[this.tableCEMContact.AcqTypeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsextIdNull() {
                return this.IsNull(this.tableCEMContact.extIdColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetextIdNull() {
                this[this.tableCEMContact.extIdColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEmailIDNull() {
                return this.IsNull(this.tableCEMContact.EmailIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEmailIDNull() {
                this[this.tableCEMContact.EmailIDColumn] = global::System.Convert.DBNull;
            }
        }

        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ContactAddressRow : global::System.Data.DataRow {
            
            private ContactAddressDataTable tableContactAddress;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ContactAddressRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableContactAddress = ((ContactAddressDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int personId {
                get {
                    return ((int)(this[this.tableContactAddress.personIdColumn]));
                }
                set {
                    this[this.tableContactAddress.personIdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long addrId {
                get {
                    return ((long)(this[this.tableContactAddress.addrIdColumn]));
                }
                set {
                    this[this.tableContactAddress.addrIdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string address {
                get {
                    try {
                        return ((string)(this[this.tableContactAddress.addressColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'address\' in table \'ContactAddress\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableContactAddress.addressColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long Expr1 {
                get {
                    try {
                        return ((long)(this[this.tableContactAddress.Expr1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Expr1\' in table \'ContactAddress\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableContactAddress.Expr1Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string stateCode {
                get {
                    try {
                        return ((string)(this[this.tableContactAddress.stateCodeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'stateCode\' in table \'ContactAddress\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableContactAddress.stateCodeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string cityCode {
                get {
                    try {
                        return ((string)(this[this.tableContactAddress.cityCodeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'cityCode\' in table \'ContactAddress\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableContactAddress.cityCodeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long countryCode {
                get {
                    try {
                        return ((long)(this[this.tableContactAddress.countryCodeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'countryCode\' in table \'ContactAddress\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableContactAddress.countryCodeColumn] = value;
                }
            }
        }
    }
}

#pragma warning restore 1591
