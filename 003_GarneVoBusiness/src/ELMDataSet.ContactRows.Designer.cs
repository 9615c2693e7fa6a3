namespace GarneVo.Business {
    public partial class ELMDataSet : global::System.Data.DataSet {
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class ContactAddressRow : global::System.Data.DataRow {
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long probability {
                get {
                    try {
                        return ((long)(this[this.tableContactAddress.probabilityColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'probability\' in table \'ContactAddress\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableContactAddress.probabilityColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long AcqType {
                get {
                    try {
                        return ((long)(this[this.tableContactAddress.AcqTypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AcqType\' in table \'ContactAddress\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableContactAddress.AcqTypeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime updDate {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableContactAddress.updDateColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'updDate\' in table \'ContactAddress\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableContactAddress.updDateColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsaddressNull() {
                return this.IsNull(this.tableContactAddress.addressColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetaddressNull() {
                this[this.tableContactAddress.addressColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsExpr1Null() {
                return this.IsNull(this.tableContactAddress.Expr1Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetExpr1Null() {
                this[this.tableContactAddress.Expr1Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsstateCodeNull() {
                return this.IsNull(this.tableContactAddress.stateCodeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetstateCodeNull() {
                this[this.tableContactAddress.stateCodeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IscityCodeNull() {
                return this.IsNull(this.tableContactAddress.cityCodeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetcityCodeNull() {
                this[this.tableContactAddress.cityCodeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IscountryCodeNull() {
                return this.IsNull(this.tableContactAddress.countryCodeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetcountryCodeNull() {
                this[this.tableContactAddress.countryCodeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsprobabilityNull() {
                return this.IsNull(this.tableContactAddress.probabilityColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetprobabilityNull() {
                this[this.tableContactAddress.probabilityColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAcqTypeNull() {
                return this.IsNull(this.tableContactAddress.AcqTypeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAcqTypeNull() {
                this[this.tableContactAddress.AcqTypeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsupdDateNull() {
                return this.IsNull(this.tableContactAddress.updDateColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetupdDateNull() {
                this[this.tableContactAddress.updDateColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class ContactTelsRow : global::System.Data.DataRow {
            
            private ContactTelsDataTable tableContactTels;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ContactTelsRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableContactTels = ((ContactTelsDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int personId {
                get {
                    return ((int)(this[this.tableContactTels.personIdColumn]));
                }
                set {
                    this[this.tableContactTels.personIdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long telId {
                get {
                    return ((long)(this[this.tableContactTels.telIdColumn]));
                }
                set {
                    this[this.tableContactTels.telIdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long telType {
                get {
                    try {
                        return ((long)(this[this.tableContactTels.telTypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'telType\' in table \'ContactTels\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableContactTels.telTypeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long specify {
                get {
                    try {
                        return ((long)(this[this.tableContactTels.specifyColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'specify\' in table \'ContactTels\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableContactTels.specifyColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long countryCode {
                get {
                    try {
                        return ((long)(this[this.tableContactTels.countryCodeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'countryCode\' in table \'ContactTels\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableContactTels.countryCodeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string stateCode {
                get {
                    try {
                        return ((string)(this[this.tableContactTels.stateCodeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'stateCode\' in table \'ContactTels\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableContactTels.stateCodeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string cityCode {
                get {
                    try {
                        return ((string)(this[this.tableContactTels.cityCodeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'cityCode\' in table \'ContactTels\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableContactTels.cityCodeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string localNum {
                get {
                    try {
                        return ((string)(this[this.tableContactTels.localNumColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'localNum\' in table \'ContactTels\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableContactTels.localNumColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string extNum {
                get {
                    try {
                        return ((string)(this[this.tableContactTels.extNumColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'extNum\' in table \'ContactTels\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableContactTels.extNumColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string phoneNum {
                get {
                    try {
                        return ((string)(this[this.tableContactTels.phoneNumColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'phoneNum\' in table \'ContactTels\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableContactTels.phoneNumColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long probability {
                get {
                    try {
                        return ((long)(this[this.tableContactTels.probabilityColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'probability\' in table \'ContactTels\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableContactTels.probabilityColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long AcqType {
                get {
                    try {
                        return ((long)(this[this.tableContactTels.AcqTypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AcqType\' in table \'ContactTels\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableContactTels.AcqTypeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime updDate {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableContactTels.updDateColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'updDate\' in table \'ContactTels\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableContactTels.updDateColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IstelTypeNull() {
                return this.IsNull(this.tableContactTels.telTypeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SettelTypeNull() {
                this[this.tableContactTels.telTypeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsspecifyNull() {
                return this.IsNull(this.tableContactTels.specifyColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetspecifyNull() {
                this[this.tableContactTels.specifyColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IscountryCodeNull() {
                return this.IsNull(this.tableContactTels.countryCodeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetcountryCodeNull() {
                this[this.tableContactTels.countryCodeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsstateCodeNull() {
                return this.IsNull(this.tableContactTels.stateCodeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetstateCodeNull() {
                this[this.tableContactTels.stateCodeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IscityCodeNull() {
                return this.IsNull(this.tableContactTels.cityCodeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetcityCodeNull() {
                this[this.tableContactTels.cityCodeColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IslocalNumNull() {
                return this.IsNull(this.tableContactTels.localNumColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetlocalNumNull() {
                this[this.tableContactTels.localNumColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsextNumNull() {
                return this.IsNull(this.tableContactTels.extNumColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetextNumNull() {
                this[this.tableContactTels.extNumColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsphoneNumNull() {
                return this.IsNull(this.tableContactTels.phoneNumColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetphoneNumNull() {
                this[this.tableContactTels.phoneNumColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsprobabilityNull() {
                return this.IsNull(this.tableContactTels.probabilityColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetprobabilityNull() {
                this[this.tableContactTels.probabilityColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAcqTypeNull() {
                return this.IsNull(this.tableContactTels.AcqTypeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAcqTypeNull() {
                this[this.tableContactTels.AcqTypeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsupdDateNull() {
                return this.IsNull(this.tableContactTels.updDateColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetupdDateNull() {
                this[this.tableContactTels.updDateColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class ContactRow : global::System.Data.DataRow {
            
            private ContactDataTable tableContact;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ContactRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableContact = ((ContactDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int personId {
                get {
                    return ((int)(this[this.tableContact.personIdColumn]));
                }
                set {
                    this[this.tableContact.personIdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string extId {
                get {
                    try {
                        return ((string)(this[this.tableContact.extIdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'extId\' in table \'Contact\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableContact.extIdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string fullName {
                get {
                    try {
                        return ((string)(this[this.tableContact.fullNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'fullName\' in table \'Contact\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableContact.fullNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string firtName {
                get {
                    try {
                        return ((string)(this[this.tableContact.firtNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'firtName\' in table \'Contact\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableContact.firtNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string middleName {
                get {
                    try {
                        return ((string)(this[this.tableContact.middleNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'middleName\' in table \'Contact\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableContact.middleNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string lastName {
                get {
                    try {
                        return ((string)(this[this.tableContact.lastNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'lastName\' in table \'Contact\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableContact.lastNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long AcqType {
                get {
                    try {
                        return ((long)(this[this.tableContact.AcqTypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AcqType\' in table \'Contact\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableContact.AcqTypeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime updDate {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableContact.updDateColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'updDate\' in table \'Contact\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableContact.updDateColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsextIdNull() {
                return this.IsNull(this.tableContact.extIdColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetextIdNull() {
                this[this.tableContact.extIdColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsfullNameNull() {
                return this.IsNull(this.tableContact.fullNameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetfullNameNull() {
                this[this.tableContact.fullNameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsfirtNameNull() {
                return this.IsNull(this.tableContact.firtNameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetfirtNameNull() {
                this[this.tableContact.firtNameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsmiddleNameNull() {
                return this.IsNull(this.tableContact.middleNameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetmiddleNameNull() {
                this[this.tableContact.middleNameColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IslastNameNull() {
                return this.IsNull(this.tableContact.lastNameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetlastNameNull() {
                this[this.tableContact.lastNameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAcqTypeNull() {
                return this.IsNull(this.tableContact.AcqTypeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAcqTypeNull() {
                this[this.tableContact.AcqTypeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsupdDateNull() {
                return this.IsNull(this.tableContact.updDateColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetupdDateNull() {
                this[this.tableContact.updDateColumn] = global::System.Convert.DBNull;
            }
        }

        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class CemCustModeRow : global::System.Data.DataRow {
            
            private CemCustModeDataTable tableCemCustMode;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal CemCustModeRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableCemCustMode = ((CemCustModeDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int CemCustModeId {
                get {
                    return ((int)(this[this.tableCemCustMode.CemCustModeIdColumn]));
                }
                set {
                    this[this.tableCemCustMode.CemCustModeIdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int EmailID {
                get {
                    try {
                        return ((int)(this[this.tableCemCustMode.EmailIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'EmailID\' in table \'CemCustMode\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCemCustMode.EmailIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string CemCondition {
                get {
                    try {
                        return ((string)(this[this.tableCemCustMode.CemConditionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CemCondition\' in table \'CemCustMode\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCemCustMode.CemConditionColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string EntryID {
                get {
                    try {
                        return ((string)(this[this.tableCemCustMode.EntryIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'EntryID\' in table \'CemCustMode\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCemCustMode.EntryIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Subject {
                get {
                    try {
                        return ((string)(this[this.tableCemCustMode.SubjectColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Subject\' in table \'CemCustMode\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCemCustMode.SubjectColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string StoreID {
                get {
                    try {
                        return ((string)(this[this.tableCemCustMode.StoreIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'StoreID\' in table \'CemCustMode\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCemCustMode.StoreIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string CemSQL {
                get {
                    try {
                        return ((string)(this[this.tableCemCustMode.CemSQLColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CemSQL\' in table \'CemCustMode\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCemCustMode.CemSQLColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string CemRegex {
                get {
                    try {
                        return ((string)(this[this.tableCemCustMode.CemRegexColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CemRegex\' in table \'CemCustMode\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCemCustMode.CemRegexColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEmailIDNull() {
                return this.IsNull(this.tableCemCustMode.EmailIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEmailIDNull() {
                this[this.tableCemCustMode.EmailIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCemConditionNull() {
                return this.IsNull(this.tableCemCustMode.CemConditionColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCemConditionNull() {
                this[this.tableCemCustMode.CemConditionColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEntryIDNull() {
                return this.IsNull(this.tableCemCustMode.EntryIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEntryIDNull() {
                this[this.tableCemCustMode.EntryIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSubjectNull() {
                return this.IsNull(this.tableCemCustMode.SubjectColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSubjectNull() {
                this[this.tableCemCustMode.SubjectColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsStoreIDNull() {
                return this.IsNull(this.tableCemCustMode.StoreIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetStoreIDNull() {
                this[this.tableCemCustMode.StoreIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCemSQLNull() {
                return this.IsNull(this.tableCemCustMode.CemSQLColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCemSQLNull() {
                this[this.tableCemCustMode.CemSQLColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCemRegexNull() {
                return this.IsNull(this.tableCemCustMode.CemRegexColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCemRegexNull() {
                this[this.tableCemCustMode.CemRegexColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class RelatedEmailsRow : global::System.Data.DataRow {
            
            private RelatedEmailsDataTable tableRelatedEmails;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal RelatedEmailsRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableRelatedEmails = ((RelatedEmailsDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Size {
                get {
                    try {
                        return ((int)(this[this.tableRelatedEmails.SizeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Size\' in table \'RelatedEmails\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableRelatedEmails.SizeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int EmailID {
                get {
                    try {
                        return ((int)(this[this.tableRelatedEmails.EmailIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'EmailID\' in table \'RelatedEmails\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableRelatedEmails.EmailIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string EntryID {
                get {
                    try {
                        return ((string)(this[this.tableRelatedEmails.EntryIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'EntryID\' in table \'RelatedEmails\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableRelatedEmails.EntryIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string StoreID {
                get {
                    try {
                        return ((string)(this[this.tableRelatedEmails.StoreIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'StoreID\' in table \'RelatedEmails\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableRelatedEmails.StoreIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Subject {
                get {
                    try {
                        return ((string)(this[this.tableRelatedEmails.SubjectColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Subject\' in table \'RelatedEmails\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableRelatedEmails.SubjectColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string FromName {
                get {
                    try {
                        return ((string)(this[this.tableRelatedEmails.FromNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'FromName\' in table \'RelatedEmails\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableRelatedEmails.FromNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string FromAddress {
                get {
                    try {
                        return ((string)(this[this.tableRelatedEmails.FromAddressColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'FromAddress\' in table \'RelatedEmails\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableRelatedEmails.FromAddressColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ccText {
                get {
                    try {
                        return ((string)(this[this.tableRelatedEmails.ccTextColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ccText\' in table \'RelatedEmails\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableRelatedEmails.ccTextColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string toText {
                get {
                    try {
                        return ((string)(this[this.tableRelatedEmails.toTextColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'toText\' in table \'RelatedEmails\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableRelatedEmails.toTextColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int EmailType {
                get {
                    try {
                        return ((int)(this[this.tableRelatedEmails.EmailTypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'EmailType\' in table \'RelatedEmails\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableRelatedEmails.EmailTypeColumn] = value;
                }
            }
        }
    }
}
