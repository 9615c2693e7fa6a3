namespace GarneVo.Business.ELMDataSetTableAdapters {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.ComponentModel.DesignerAttribute("Microsoft.VSDesigner.DataSource.Design.TableAdapterDesigner, Microsoft.VSDesigner" +
        ", Version=8.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
    [System.ComponentModel.ToolboxItem(true)]
    [System.ComponentModel.DataObjectAttribute(true)]
    public class ContactTableAdapter : System.ComponentModel.Component {
        private System.Data.SQLite.SQLiteDataAdapter _adapter;
        private System.Data.SQLite.SQLiteConnection _connection;
        private System.Data.SQLite.SQLiteTransaction _transaction;
        private System.Data.SQLite.SQLiteCommand[] _commandCollection;
        private bool _clearBeforeFill;
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ContactTableAdapter() {
            this.ClearBeforeFill = true;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected internal System.Data.SQLite.SQLiteDataAdapter Adapter {
            get {
                if ((this._adapter == null)) {
                    this.InitAdapter();
                }
                return this._adapter;
            }
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal System.Data.SQLite.SQLiteConnection Connection {
            get {
                if ((this._connection == null)) {
                    this.InitConnection();
                }
                return this._connection;
            }
            set {
                this._connection = value;
                if ((this.Adapter.InsertCommand != null)) {
                    this.Adapter.InsertCommand.Connection = value;
                }
                if ((this.Adapter.DeleteCommand != null)) {
                    this.Adapter.DeleteCommand.Connection = value;
                }
                if ((this.Adapter.UpdateCommand != null)) {
                    this.Adapter.UpdateCommand.Connection = value;
                }
                for (int i = 0; (i < this.CommandCollection.Length); i = (i + 1)) {
                    if ((this.CommandCollection[i] != null)) {
                        ((System.Data.SQLite.SQLiteCommand)(this.CommandCollection[i])).Connection = value;
                    }
                }
            }
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal System.Data.SQLite.SQLiteTransaction Transaction {
            get {
                return this._transaction;
            }
            set {
                this._transaction = value;
                for (int i = 0; (i < this.CommandCollection.Length); i = (i + 1)) {
                    this.CommandCollection[i].Transaction = this._transaction;
                }
                if (((this.Adapter != null) 
                            && (this.Adapter.DeleteCommand != null))) {
                    this.Adapter.DeleteCommand.Transaction = this._transaction;
                }
                if (((this.Adapter != null) 
                            && (this.Adapter.InsertCommand != null))) {
                    this.Adapter.InsertCommand.Transaction = this._transaction;
                }
                if (((this.Adapter != null) 
                            && (this.Adapter.UpdateCommand != null))) {
                    this.Adapter.UpdateCommand.Transaction = this._transaction;
                }
            }
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected System.Data.SQLite.SQLiteCommand[] CommandCollection {
            get {
                if ((this._commandCollection == null)) {
                    this.InitCommandCollection();
                }
                return this._commandCollection;
            }
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool ClearBeforeFill {
            get {
                return this._clearBeforeFill;
            }
            set {
                this._clearBeforeFill = value;
            }
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void InitAdapter() {
            this._adapter = new System.Data.SQLite.SQLiteDataAdapter();
            System.Data.Common.DataTableMapping tableMapping = new System.Data.Common.DataTableMapping();
            tableMapping.SourceTable = "Table";
            tableMapping.DataSetTable = "Contact";
            tableMapping.ColumnMappings.Add("personId", "personId");
            tableMapping.ColumnMappings.Add("extId", "extId");
            tableMapping.ColumnMappings.Add("fullName", "fullName");
            tableMapping.ColumnMappings.Add("firtName", "firtName");
            tableMapping.ColumnMappings.Add("middleName", "middleName");
            tableMapping.ColumnMappings.Add("lastName", "lastName");
            tableMapping.ColumnMappings.Add("AcqType", "AcqType");
            tableMapping.ColumnMappings.Add("updDate", "updDate");
            this._adapter.TableMappings.Add(tableMapping);
            this._adapter.DeleteCommand = new System.Data.SQLite.SQLiteCommand();
            this._adapter.DeleteCommand.Connection = this.Connection;
            this._adapter.DeleteCommand.CommandText = @"DELETE FROM [Contact] WHERE (([personId] = @Original_personId) AND ((@IsNull_extId = 1 AND [extId] IS NULL) OR ([extId] = @Original_extId)) AND ((@IsNull_fullName = 1 AND [fullName] IS NULL) OR ([fullName] = @Original_fullName)) AND ((@IsNull_firtName = 1 AND [firtName] IS NULL) OR ([firtName] = @Original_firtName)) AND ((@IsNull_middleName = 1 AND [middleName] IS NULL) OR ([middleName] = @Original_middleName)) AND ((@IsNull_lastName = 1 AND [lastName] IS NULL) OR ([lastName] = @Original_lastName)) AND ((@IsNull_AcqType = 1 AND [AcqType] IS NULL) OR ([AcqType] = @Original_AcqType)) AND ((@IsNull_updDate = 1 AND [updDate] IS NULL) OR ([updDate] = @Original_updDate)))";
            this._adapter.DeleteCommand.CommandType = System.Data.CommandType.Text;
            this._adapter.DeleteCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@Original_personId", System.Data.DbType.Int64, 0, System.Data.ParameterDirection.Input, 0, 0, "personId", System.Data.DataRowVersion.Original, false, null));
            this._adapter.DeleteCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@IsNull_extId", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, 0, 0, "extId", System.Data.DataRowVersion.Original, true, null));
            this._adapter.DeleteCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@Original_extId", System.Data.DbType.String, 0, System.Data.ParameterDirection.Input, 0, 0, "extId", System.Data.DataRowVersion.Original, false, null));
            this._adapter.DeleteCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@IsNull_fullName", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, 0, 0, "fullName", System.Data.DataRowVersion.Original, true, null));
            this._adapter.DeleteCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@Original_fullName", System.Data.DbType.String, 0, System.Data.ParameterDirection.Input, 0, 0, "fullName", System.Data.DataRowVersion.Original, false, null));
            this._adapter.DeleteCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@IsNull_firtName", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, 0, 0, "firtName", System.Data.DataRowVersion.Original, true, null));
            this._adapter.DeleteCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@Original_firtName", System.Data.DbType.String, 0, System.Data.ParameterDirection.Input, 0, 0, "firtName", System.Data.DataRowVersion.Original, false, null));
            this._adapter.DeleteCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@IsNull_middleName", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, 0, 0, "middleName", System.Data.DataRowVersion.Original, true, null));
            this._adapter.DeleteCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@Original_middleName", System.Data.DbType.String, 0, System.Data.ParameterDirection.Input, 0, 0, "middleName", System.Data.DataRowVersion.Original, false, null));
            this._adapter.DeleteCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@IsNull_lastName", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, 0, 0, "lastName", System.Data.DataRowVersion.Original, true, null));
            this._adapter.DeleteCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@Original_lastName", System.Data.DbType.String, 0, System.Data.ParameterDirection.Input, 0, 0, "lastName", System.Data.DataRowVersion.Original, false, null));
            this._adapter.DeleteCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@IsNull_AcqType", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, 0, 0, "AcqType", System.Data.DataRowVersion.Original, true, null));
            this._adapter.DeleteCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@Original_AcqType", System.Data.DbType.Int64, 0, System.Data.ParameterDirection.Input, 0, 0, "AcqType", System.Data.DataRowVersion.Original, false, null));
            this._adapter.DeleteCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@IsNull_updDate", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, 0, 0, "updDate", System.Data.DataRowVersion.Original, true, null));
            this._adapter.DeleteCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@Original_updDate", System.Data.DbType.DateTime, 0, System.Data.ParameterDirection.Input, 0, 0, "updDate", System.Data.DataRowVersion.Original, false, null));
            this._adapter.InsertCommand = new System.Data.SQLite.SQLiteCommand();
            this._adapter.InsertCommand.Connection = this.Connection;
            this._adapter.InsertCommand.CommandText = @"INSERT INTO [Contact] ([extId], [fullName], [firtName], [middleName], [lastName], [AcqType], [updDate]) VALUES (@extId, @fullName, @firtName, @middleName, @lastName, @AcqType, @updDate)";
            this._adapter.InsertCommand.CommandType = System.Data.CommandType.Text;
            this._adapter.InsertCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@extId", System.Data.DbType.String, 0, System.Data.ParameterDirection.Input, 0, 0, "extId", System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@fullName", System.Data.DbType.String, 0, System.Data.ParameterDirection.Input, 0, 0, "fullName", System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@firtName", System.Data.DbType.String, 0, System.Data.ParameterDirection.Input, 0, 0, "firtName", System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@middleName", System.Data.DbType.String, 0, System.Data.ParameterDirection.Input, 0, 0, "middleName", System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@lastName", System.Data.DbType.String, 0, System.Data.ParameterDirection.Input, 0, 0, "lastName", System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@AcqType", System.Data.DbType.Int64, 0, System.Data.ParameterDirection.Input, 0, 0, "AcqType", System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@updDate", System.Data.DbType.DateTime, 0, System.Data.ParameterDirection.Input, 0, 0, "updDate", System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand = new System.Data.SQLite.SQLiteCommand();
            this._adapter.UpdateCommand.Connection = this.Connection;
            this._adapter.UpdateCommand.CommandText = @"UPDATE [Contact] SET [extId] = @extId, [fullName] = @fullName, [firtName] = @firtName, [middleName] = @middleName, [lastName] = @lastName, [AcqType] = @AcqType, [updDate] = @updDate WHERE (([personId] = @Original_personId) AND ((@IsNull_extId = 1 AND [extId] IS NULL) OR ([extId] = @Original_extId)) AND ((@IsNull_fullName = 1 AND [fullName] IS NULL) OR ([fullName] = @Original_fullName)) AND ((@IsNull_firtName = 1 AND [firtName] IS NULL) OR ([firtName] = @Original_firtName)) AND ((@IsNull_middleName = 1 AND [middleName] IS NULL) OR ([middleName] = @Original_middleName)) AND ((@IsNull_lastName = 1 AND [lastName] IS NULL) OR ([lastName] = @Original_lastName)) AND ((@IsNull_AcqType = 1 AND [AcqType] IS NULL) OR ([AcqType] = @Original_AcqType)) AND ((@IsNull_updDate = 1 AND [updDate] IS NULL) OR ([updDate] = @Original_updDate)))";
            this._adapter.UpdateCommand.CommandType = System.Data.CommandType.Text;
            this._adapter.UpdateCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@extId", System.Data.DbType.String, 0, System.Data.ParameterDirection.Input, 0, 0, "extId", System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@fullName", System.Data.DbType.String, 0, System.Data.ParameterDirection.Input, 0, 0, "fullName", System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@firtName", System.Data.DbType.String, 0, System.Data.ParameterDirection.Input, 0, 0, "firtName", System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@middleName", System.Data.DbType.String, 0, System.Data.ParameterDirection.Input, 0, 0, "middleName", System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@lastName", System.Data.DbType.String, 0, System.Data.ParameterDirection.Input, 0, 0, "lastName", System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@AcqType", System.Data.DbType.Int64, 0, System.Data.ParameterDirection.Input, 0, 0, "AcqType", System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@updDate", System.Data.DbType.DateTime, 0, System.Data.ParameterDirection.Input, 0, 0, "updDate", System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@Original_personId", System.Data.DbType.Int64, 0, System.Data.ParameterDirection.Input, 0, 0, "personId", System.Data.DataRowVersion.Original, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@IsNull_extId", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, 0, 0, "extId", System.Data.DataRowVersion.Original, true, null));
            this._adapter.UpdateCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@Original_extId", System.Data.DbType.String, 0, System.Data.ParameterDirection.Input, 0, 0, "extId", System.Data.DataRowVersion.Original, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@IsNull_fullName", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, 0, 0, "fullName", System.Data.DataRowVersion.Original, true, null));
            this._adapter.UpdateCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@Original_fullName", System.Data.DbType.String, 0, System.Data.ParameterDirection.Input, 0, 0, "fullName", System.Data.DataRowVersion.Original, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@IsNull_firtName", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, 0, 0, "firtName", System.Data.DataRowVersion.Original, true, null));
            this._adapter.UpdateCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@Original_firtName", System.Data.DbType.String, 0, System.Data.ParameterDirection.Input, 0, 0, "firtName", System.Data.DataRowVersion.Original, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@IsNull_middleName", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, 0, 0, "middleName", System.Data.DataRowVersion.Original, true, null));
            this._adapter.UpdateCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@Original_middleName", System.Data.DbType.String, 0, System.Data.ParameterDirection.Input, 0, 0, "middleName", System.Data.DataRowVersion.Original, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@IsNull_lastName", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, 0, 0, "lastName", System.Data.DataRowVersion.Original, true, null));
            this._adapter.UpdateCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@Original_lastName", System.Data.DbType.String, 0, System.Data.ParameterDirection.Input, 0, 0, "lastName", System.Data.DataRowVersion.Original, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@IsNull_AcqType", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, 0, 0, "AcqType", System.Data.DataRowVersion.Original, true, null));
            this._adapter.UpdateCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@Original_AcqType", System.Data.DbType.Int64, 0, System.Data.ParameterDirection.Input, 0, 0, "AcqType", System.Data.DataRowVersion.Original, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@IsNull_updDate", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, 0, 0, "updDate", System.Data.DataRowVersion.Original, true, null));
            this._adapter.UpdateCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@Original_updDate", System.Data.DbType.DateTime, 0, System.Data.ParameterDirection.Input, 0, 0, "updDate", System.Data.DataRowVersion.Original, false, null));
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void InitConnection() {
            this._connection = new System.Data.SQLite.SQLiteConnection();
            this._connection.ConnectionString = Properties.Settings.Default.ELMConnectionString;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void InitCommandCollection() {
            this._commandCollection = new System.Data.SQLite.SQLiteCommand[4];
            this._commandCollection[0] = new System.Data.SQLite.SQLiteCommand();
            this._commandCollection[0].Connection = this.Connection;
            this._commandCollection[0].CommandText = "SELECT personId, extId, fullName, firtName, middleName, lastName, AcqType, \r\n      updDate\r\nFROM Contact";
            this._commandCollection[0].CommandType = System.Data.CommandType.Text;
            this._commandCollection[1] = new System.Data.SQLite.SQLiteCommand();
            this._commandCollection[1].Connection = this.Connection;
            this._commandCollection[1].CommandText = "SELECT AcqType, extId, firtName, fullName, lastName, middleName, personId, updDate" +
                " FROM Contact WHERE (upper(fullName) = upper(@fullName))";
            this._commandCollection[1].CommandType = System.Data.CommandType.Text;
            System.Data.SQLite.SQLiteParameter param = new System.Data.SQLite.SQLiteParameter();
            param.ParameterName = "@fullName";
            param.DbType = System.Data.DbType.AnsiString;
            param.Size = 1024;
            param.SourceColumn = "";
            this._commandCollection[1].Parameters.Add(param);
            this._commandCollection[2] = new System.Data.SQLite.SQLiteCommand();
            this._commandCollection[2].Connection = this.Connection;
            this._commandCollection[2].CommandText = "SELECT AcqType, extId, firtName, fullName, lastName, middleName, personId, updDate" +
                " FROM Contact WHERE (upper(fullName) = upper(@fullName))";
            this._commandCollection[2].CommandType = System.Data.CommandType.Text;
            param = new System.Data.SQLite.SQLiteParameter();
            param.ParameterName = "@fullName";
            param.DbType = System.Data.DbType.AnsiString;
            param.Size = 1024;
            param.SourceColumn = "";
            this._commandCollection[2].Parameters.Add(param);
            this._commandCollection[3] = new System.Data.SQLite.SQLiteCommand();
            this._commandCollection[3].Connection = this.Connection;
            this._commandCollection[3].CommandText = "SELECT AcqType, extId, firtName, fullName, lastName, middleName, personId, updDate" +
                " FROM Contact WHERE (personId = @personid)";
            this._commandCollection[3].CommandType = System.Data.CommandType.Text;
            param = new System.Data.SQLite.SQLiteParameter();
            param.ParameterName = "@personid";
            param.DbType = System.Data.DbType.Int64;
            param.Size = 8;
            param.SourceColumn = "personId";
            this._commandCollection[3].Parameters.Add(param);
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.DataObjectMethodAttribute(System.ComponentModel.DataObjectMethodType.Fill, true)]
        [System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        public virtual int Fill(ELMDataSet.ContactDataTable dataTable) {
            this.Adapter.SelectCommand = this.CommandCollection[0];
            if ((this.ClearBeforeFill == true)) {
                dataTable.Clear();
            }
            int returnValue = this.Adapter.Fill(dataTable);
            return returnValue;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.DataObjectMethodAttribute(System.ComponentModel.DataObjectMethodType.Select, true)]
        [System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        public virtual ELMDataSet.ContactDataTable GetData() {
            this.Adapter.SelectCommand = this.CommandCollection[0];
            ELMDataSet.ContactDataTable dataTable = new ELMDataSet.ContactDataTable();
            this.Adapter.Fill(dataTable);
            return dataTable;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.DataObjectMethodAttribute(System.ComponentModel.DataObjectMethodType.Select, false)]
        [System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        public virtual ELMDataSet.ContactDataTable FindContactWithFullName(string fullName) {
            this.Adapter.SelectCommand = this.CommandCollection[1];
            if ((fullName == null)) {
                throw new System.ArgumentNullException("fullName");
            }
            else {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.SelectCommand.Parameters[0])).Value = ((string)(fullName));
            }
            ELMDataSet.ContactDataTable dataTable = new ELMDataSet.ContactDataTable();
            this.Adapter.Fill(dataTable);
            return dataTable;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.DataObjectMethodAttribute(System.ComponentModel.DataObjectMethodType.Select, false)]
        [System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        public virtual ELMDataSet.ContactDataTable GetContactWithFullName(string fullName) {
            this.Adapter.SelectCommand = this.CommandCollection[2];
            if ((fullName == null)) {
                throw new System.ArgumentNullException("fullName");
            }
            else {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.SelectCommand.Parameters[0])).Value = ((string)(fullName));
            }
            ELMDataSet.ContactDataTable dataTable = new ELMDataSet.ContactDataTable();
            this.Adapter.Fill(dataTable);
            return dataTable;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.DataObjectMethodAttribute(System.ComponentModel.DataObjectMethodType.Select, false)]
        [System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        public virtual ELMDataSet.ContactDataTable GetContactWithPersonID(long personid) {
            this.Adapter.SelectCommand = this.CommandCollection[3];
            ((System.Data.SQLite.SQLiteParameter)(this.Adapter.SelectCommand.Parameters[0])).Value = ((long)(personid));
            ELMDataSet.ContactDataTable dataTable = new ELMDataSet.ContactDataTable();
            this.Adapter.Fill(dataTable);
            return dataTable;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        public virtual int Update(ELMDataSet.ContactDataTable dataTable) {
            return this.Adapter.Update(dataTable);
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        public virtual int Update(ELMDataSet dataSet) {
            return this.Adapter.Update(dataSet, "Contact");
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        public virtual int Update(System.Data.DataRow dataRow) {
            return this.Adapter.Update(new System.Data.DataRow[] {
                    dataRow});
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        public virtual int Update(System.Data.DataRow[] dataRows) {
            return this.Adapter.Update(dataRows);
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.DataObjectMethodAttribute(System.ComponentModel.DataObjectMethodType.Delete, true)]
        [System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        public virtual int Delete(long Original_personId, string Original_extId, string Original_fullName, string Original_firtName, string Original_middleName, string Original_lastName, long? Original_AcqType, System.DateTime? Original_updDate) {
            ((System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[0])).Value = ((long)(Original_personId));
            if ((Original_extId == null)) {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[1])).Value = ((object)(1));
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[2])).Value = ((object)(System.DBNull.Value));
            }
            else {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[1])).Value = ((object)(0));
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[2])).Value = ((string)(Original_extId));
            }
            if ((Original_fullName == null)) {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[3])).Value = ((object)(1));
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[4])).Value = ((object)(System.DBNull.Value));
            }
            else {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[3])).Value = ((object)(0));
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[4])).Value = ((string)(Original_fullName));
            }
            if ((Original_firtName == null)) {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[5])).Value = ((object)(1));
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[6])).Value = ((object)(System.DBNull.Value));
            }
            else {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[5])).Value = ((object)(0));
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[6])).Value = ((string)(Original_firtName));
            }
            if ((Original_middleName == null)) {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[7])).Value = ((object)(1));
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[8])).Value = ((object)(System.DBNull.Value));
            }
            else {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[7])).Value = ((object)(0));
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[8])).Value = ((string)(Original_middleName));
            }
            if ((Original_lastName == null)) {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[9])).Value = ((object)(1));
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[10])).Value = ((object)(System.DBNull.Value));
            }
            else {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[9])).Value = ((object)(0));
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[10])).Value = ((string)(Original_lastName));
            }
            if ((Original_AcqType.HasValue == true)) {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[11])).Value = ((object)(0));
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[12])).Value = ((long)(Original_AcqType.Value));
            }
            else {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[11])).Value = ((object)(1));
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[12])).Value = ((object)(System.DBNull.Value));
            }
            if ((Original_updDate.HasValue == true)) {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[13])).Value = ((object)(0));
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[14])).Value = ((System.DateTime)(Original_updDate.Value));
            }
            else {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[13])).Value = ((object)(1));
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[14])).Value = ((object)(System.DBNull.Value));
            }
            System.Data.ConnectionState previousConnectionState = this.Adapter.DeleteCommand.Connection.State;
            if (((this.Adapter.DeleteCommand.Connection.State & System.Data.ConnectionState.Open) 
                        != System.Data.ConnectionState.Open)) {
                this.Adapter.DeleteCommand.Connection.Open();
            }
            int returnValue;
            try {
                returnValue = this.Adapter.DeleteCommand.ExecuteNonQuery();
            }
            finally {
                if ((previousConnectionState == System.Data.ConnectionState.Closed)) {
                    this.Adapter.DeleteCommand.Connection.Close();
                }
            }
            return returnValue;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [System.ComponentModel.DataObjectMethodAttribute(System.ComponentModel.DataObjectMethodType.Insert, true)]
        public virtual int Insert(string extId, string fullName, string firtName, string middleName, string lastName, long? AcqType, System.DateTime? updDate) {
            if ((extId == null)) {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.InsertCommand.Parameters[0])).Value = ((object)(System.DBNull.Value));
            }
            else {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.InsertCommand.Parameters[0])).Value = ((string)(extId));
            }
            if ((fullName == null)) {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.InsertCommand.Parameters[1])).Value = ((object)(System.DBNull.Value));
            }
            else {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.InsertCommand.Parameters[1])).Value = ((string)(fullName));
            }
            if ((firtName == null)) {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.InsertCommand.Parameters[2])).Value = ((object)(System.DBNull.Value));
            }
            else {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.InsertCommand.Parameters[2])).Value = ((string)(firtName));
            }
            if ((middleName == null)) {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.InsertCommand.Parameters[3])).Value = ((object)(System.DBNull.Value));
            }
            else {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.InsertCommand.Parameters[3])).Value = ((string)(middleName));
            }
            if ((lastName == null)) {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.InsertCommand.Parameters[4])).Value = ((object)(System.DBNull.Value));
            }
            else {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.InsertCommand.Parameters[4])).Value = ((string)(lastName));
            }
            if ((AcqType.HasValue == true)) {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.InsertCommand.Parameters[5])).Value = ((long)(AcqType.Value));
            }
            else {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.InsertCommand.Parameters[5])).Value = ((object)(System.DBNull.Value));
            }
            if ((updDate.HasValue == true)) {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.InsertCommand.Parameters[6])).Value = ((System.DateTime)(updDate.Value));
            }
            else {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.InsertCommand.Parameters[6])).Value = ((object)(System.DBNull.Value));
            }
            System.Data.ConnectionState previousConnectionState = this.Adapter.InsertCommand.Connection.State;
            if (((this.Adapter.InsertCommand.Connection.State & System.Data.ConnectionState.Open) 
                        != System.Data.ConnectionState.Open)) {
                this.Adapter.InsertCommand.Connection.Open();
            }
            int returnValue;
            try {
                returnValue = this.Adapter.InsertCommand.ExecuteNonQuery();
            }
            finally {
                if ((previousConnectionState == System.Data.ConnectionState.Closed)) {
                    this.Adapter.InsertCommand.Connection.Close();
                }
            }
            return returnValue;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [System.ComponentModel.DataObjectMethodAttribute(System.ComponentModel.DataObjectMethodType.Update, true)]
        public virtual int Update(string extId, string fullName, string firtName, string middleName, string lastName, long? AcqType, System.DateTime? updDate, long Original_personId, string Original_extId, string Original_fullName, string Original_firtName, string Original_middleName, string Original_lastName, long? Original_AcqType, System.DateTime? Original_updDate) {
            if ((extId == null)) {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[0])).Value = ((object)(System.DBNull.Value));
            }
            else {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[0])).Value = ((string)(extId));
            }
            if ((fullName == null)) {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[1])).Value = ((object)(System.DBNull.Value));
            }
            else {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[1])).Value = ((string)(fullName));
            }
            if ((firtName == null)) {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[2])).Value = ((object)(System.DBNull.Value));
            }
            else {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[2])).Value = ((string)(firtName));
            }
            if ((middleName == null)) {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[3])).Value = ((object)(System.DBNull.Value));
            }
            else {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[3])).Value = ((string)(middleName));
            }
            if ((lastName == null)) {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[4])).Value = ((object)(System.DBNull.Value));
            }
            else {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[4])).Value = ((string)(lastName));
            }
            if ((AcqType.HasValue == true)) {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[5])).Value = ((long)(AcqType.Value));
            }
            else {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[5])).Value = ((object)(System.DBNull.Value));
            }
            if ((updDate.HasValue == true)) {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[6])).Value = ((System.DateTime)(updDate.Value));
            }
            else {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[6])).Value = ((object)(System.DBNull.Value));
            }
            ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[7])).Value = ((long)(Original_personId));
            if ((Original_extId == null)) {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[8])).Value = ((object)(1));
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[9])).Value = ((object)(System.DBNull.Value));
            }
            else {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[8])).Value = ((object)(0));
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[9])).Value = ((string)(Original_extId));
            }
            if ((Original_fullName == null)) {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[10])).Value = ((object)(1));
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[11])).Value = ((object)(System.DBNull.Value));
            }
            else {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[10])).Value = ((object)(0));
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[11])).Value = ((string)(Original_fullName));
            }
            if ((Original_firtName == null)) {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[12])).Value = ((object)(1));
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[13])).Value = ((object)(System.DBNull.Value));
            }
            else {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[12])).Value = ((object)(0));
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[13])).Value = ((string)(Original_firtName));
            }
            if ((Original_middleName == null)) {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[14])).Value = ((object)(1));
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[15])).Value = ((object)(System.DBNull.Value));
            }
            else {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[14])).Value = ((object)(0));
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[15])).Value = ((string)(Original_middleName));
            }
            if ((Original_lastName == null)) {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[16])).Value = ((object)(1));
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[17])).Value = ((object)(System.DBNull.Value));
            }
            else {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[16])).Value = ((object)(0));
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[17])).Value = ((string)(Original_lastName));
            }
            if ((Original_AcqType.HasValue == true)) {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[18])).Value = ((object)(0));
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[19])).Value = ((long)(Original_AcqType.Value));
            }
            else {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[18])).Value = ((object)(1));
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[19])).Value = ((object)(System.DBNull.Value));
            }
            if ((Original_updDate.HasValue == true)) {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[20])).Value = ((object)(0));
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[21])).Value = ((System.DateTime)(Original_updDate.Value));
            }
            else {
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[20])).Value = ((object)(1));
                ((System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[21])).Value = ((object)(System.DBNull.Value));
            }
            System.Data.ConnectionState previousConnectionState = this.Adapter.UpdateCommand.Connection.State;
            if (((this.Adapter.UpdateCommand.Connection.State & System.Data.ConnectionState.Open) 
                        != System.Data.ConnectionState.Open)) {
                this.Adapter.UpdateCommand.Connection.Open();
            }
            int returnValue;
            try {
                returnValue = this.Adapter.UpdateCommand.ExecuteNonQuery();
            }
            finally {
                if ((previousConnectionState == System.Data.ConnectionState.Closed)) {
                    this.Adapter.UpdateCommand.Connection.Close();
                }
            }
            return returnValue;
        }
    }
}
