#pragma warning disable 1591

namespace GarneVo.Business.ELMDataSetTableAdapters {
    /// <summary>
    ///Represents the connection and commands used to retrieve and save data.
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.ComponentModel.DataObjectAttribute(true)]
    [global::System.ComponentModel.DesignerAttribute("Microsoft.VSDesigner.DataSource.Design.TableAdapterDesigner, Microsoft.VSDesigner" +
        ", Version=8.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
    public class EmailAddrPointDefTableAdapter : global::System.ComponentModel.Component {
        private global::System.Data.SQLite.SQLiteDataAdapter _adapter;
        
        private global::System.Data.SQLite.SQLiteConnection _connection;
        
        private global::System.Data.SQLite.SQLiteTransaction _transaction;
        
        private global::System.Data.SQLite.SQLiteCommand[] _commandCollection;

        private bool _clearBeforeFill;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public EmailAddrPointDefTableAdapter() {
            this.ClearBeforeFill = true;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected internal global::System.Data.SQLite.SQLiteDataAdapter Adapter {
            get {
                if ((this._adapter == null)) {
                    this.InitAdapter();
                }
                return this._adapter;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal global::System.Data.SQLite.SQLiteConnection Connection {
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
                        this.CommandCollection[i].Connection = value;
                    }
                }
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal global::System.Data.SQLite.SQLiteTransaction Transaction {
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
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected global::System.Data.SQLite.SQLiteCommand[] CommandCollection {
            get {
                if ((this._commandCollection == null)) {
                    this.InitCommandCollection();
                }
                return this._commandCollection;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool ClearBeforeFill {
            get {
                return this._clearBeforeFill;
            }
            set {
                this._clearBeforeFill = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void InitAdapter() {
            this._adapter = new global::System.Data.SQLite.SQLiteDataAdapter();
            global::System.Data.Common.DataTableMapping tableMapping = new global::System.Data.Common.DataTableMapping();
            tableMapping.SourceTable = "Table";
            tableMapping.DataSetTable = "EmailAddrPointDef";
            tableMapping.ColumnMappings.Add("EventId", "EventId");
            tableMapping.ColumnMappings.Add("EventName", "EventName");
            tableMapping.ColumnMappings.Add("EventDesc", "EventDesc");
            tableMapping.ColumnMappings.Add("Point", "Point");
            tableMapping.ColumnMappings.Add("UpdDate", "UpdDate");
            this._adapter.TableMappings.Add(tableMapping);
            this._adapter.DeleteCommand = new global::System.Data.SQLite.SQLiteCommand();
            this._adapter.DeleteCommand.Connection = this.Connection;
            this._adapter.DeleteCommand.CommandText = @"DELETE FROM [EmailAddrPointDef] WHERE (([EventId] = @Original_EventId) AND ((@IsNull_EventName = 1 AND [EventName] IS NULL) OR ([EventName] = @Original_EventName)) AND ((@IsNull_EventDesc = 1 AND [EventDesc] IS NULL) OR ([EventDesc] = @Original_EventDesc)) AND ((@IsNull_Point = 1 AND [Point] IS NULL) OR ([Point] = @Original_Point)) AND ((@IsNull_UpdDate = 1 AND [UpdDate] IS NULL) OR ([UpdDate] = @Original_UpdDate)))";
            this._adapter.DeleteCommand.CommandType = global::System.Data.CommandType.Text;
            global::System.Data.SQLite.SQLiteParameter p1 = new global::System.Data.SQLite.SQLiteParameter();
            p1.ParameterName = "@Original_EventId";
            p1.DbType = global::System.Data.DbType.Int64;
            p1.DbType = global::System.Data.DbType.Int64;
            p1.SourceColumn = "EventId";
            p1.SourceVersion = global::System.Data.DataRowVersion.Original;
            this._adapter.DeleteCommand.Parameters.Add(p1);
            p1 = new global::System.Data.SQLite.SQLiteParameter();
            p1.ParameterName = "@IsNull_EventName";
            p1.DbType = global::System.Data.DbType.Int32;
            p1.DbType = global::System.Data.DbType.Int32;
            p1.SourceColumn = "EventName";
            p1.SourceVersion = global::System.Data.DataRowVersion.Original;
            p1.SourceColumnNullMapping = true;
            this._adapter.DeleteCommand.Parameters.Add(p1);
            p1 = new global::System.Data.SQLite.SQLiteParameter();
            p1.ParameterName = "@Original_EventName";
            p1.DbType = global::System.Data.DbType.String;
            p1.SourceColumn = "EventName";
            p1.SourceVersion = global::System.Data.DataRowVersion.Original;
            this._adapter.DeleteCommand.Parameters.Add(p1);
            p1 = new global::System.Data.SQLite.SQLiteParameter();
            p1.ParameterName = "@IsNull_EventDesc";
            p1.DbType = global::System.Data.DbType.Int32;
            p1.DbType = global::System.Data.DbType.Int32;
            p1.SourceColumn = "EventDesc";
            p1.SourceVersion = global::System.Data.DataRowVersion.Original;
            p1.SourceColumnNullMapping = true;
            this._adapter.DeleteCommand.Parameters.Add(p1);
            p1 = new global::System.Data.SQLite.SQLiteParameter();
            p1.ParameterName = "@Original_EventDesc";
            p1.DbType = global::System.Data.DbType.String;
            p1.SourceColumn = "EventDesc";
            p1.SourceVersion = global::System.Data.DataRowVersion.Original;
            this._adapter.DeleteCommand.Parameters.Add(p1);
            p1 = new global::System.Data.SQLite.SQLiteParameter();
            p1.ParameterName = "@IsNull_Point";
            p1.DbType = global::System.Data.DbType.Int32;
            p1.DbType = global::System.Data.DbType.Int32;
            p1.SourceColumn = "Point";
            p1.SourceVersion = global::System.Data.DataRowVersion.Original;
            p1.SourceColumnNullMapping = true;
            this._adapter.DeleteCommand.Parameters.Add(p1);
            p1 = new global::System.Data.SQLite.SQLiteParameter();
            p1.ParameterName = "@Original_Point";
            p1.DbType = global::System.Data.DbType.Int64;
            p1.DbType = global::System.Data.DbType.Int64;
            p1.SourceColumn = "Point";
            p1.SourceVersion = global::System.Data.DataRowVersion.Original;
            this._adapter.DeleteCommand.Parameters.Add(p1);
            p1 = new global::System.Data.SQLite.SQLiteParameter();
            p1.ParameterName = "@IsNull_UpdDate";
            p1.DbType = global::System.Data.DbType.Int32;
            p1.DbType = global::System.Data.DbType.Int32;
            p1.SourceColumn = "UpdDate";
            p1.SourceVersion = global::System.Data.DataRowVersion.Original;
            p1.SourceColumnNullMapping = true;
            this._adapter.DeleteCommand.Parameters.Add(p1);
            p1 = new global::System.Data.SQLite.SQLiteParameter();
            p1.ParameterName = "@Original_UpdDate";
            p1.DbType = global::System.Data.DbType.DateTime;
            p1.DbType = global::System.Data.DbType.DateTime;
            p1.SourceColumn = "UpdDate";
            p1.SourceVersion = global::System.Data.DataRowVersion.Original;
            this._adapter.DeleteCommand.Parameters.Add(p1);
            this._adapter.InsertCommand = new global::System.Data.SQLite.SQLiteCommand();
            this._adapter.InsertCommand.Connection = this.Connection;
            this._adapter.InsertCommand.CommandText = "INSERT INTO [EmailAddrPointDef] ([EventName], [EventDesc], [Point], [UpdDate]) VA" +
                "LUES (@EventName, @EventDesc, @Point, @UpdDate)";
            this._adapter.InsertCommand.CommandType = global::System.Data.CommandType.Text;
            p1 = new global::System.Data.SQLite.SQLiteParameter();
            p1.ParameterName = "@EventName";
            p1.DbType = global::System.Data.DbType.String;
            p1.SourceColumn = "EventName";
            this._adapter.InsertCommand.Parameters.Add(p1);
            p1 = new global::System.Data.SQLite.SQLiteParameter();
            p1.ParameterName = "@EventDesc";
            p1.DbType = global::System.Data.DbType.String;
            p1.SourceColumn = "EventDesc";
            this._adapter.InsertCommand.Parameters.Add(p1);
            p1 = new global::System.Data.SQLite.SQLiteParameter();
            p1.ParameterName = "@Point";
            p1.DbType = global::System.Data.DbType.Int64;
            p1.DbType = global::System.Data.DbType.Int64;
            p1.SourceColumn = "Point";
            this._adapter.InsertCommand.Parameters.Add(p1);
            p1 = new global::System.Data.SQLite.SQLiteParameter();
            p1.ParameterName = "@UpdDate";
            p1.DbType = global::System.Data.DbType.DateTime;
            p1.DbType = global::System.Data.DbType.DateTime;
            p1.SourceColumn = "UpdDate";
            this._adapter.InsertCommand.Parameters.Add(p1);
            this._adapter.UpdateCommand = new global::System.Data.SQLite.SQLiteCommand();
            this._adapter.UpdateCommand.Connection = this.Connection;
            this._adapter.UpdateCommand.CommandText = @"UPDATE [EmailAddrPointDef] SET [EventName] = @EventName, [EventDesc] = @EventDesc, [Point] = @Point, [UpdDate] = @UpdDate WHERE (([EventId] = @Original_EventId) AND ((@IsNull_EventName = 1 AND [EventName] IS NULL) OR ([EventName] = @Original_EventName)) AND ((@IsNull_EventDesc = 1 AND [EventDesc] IS NULL) OR ([EventDesc] = @Original_EventDesc)) AND ((@IsNull_Point = 1 AND [Point] IS NULL) OR ([Point] = @Original_Point)) AND ((@IsNull_UpdDate = 1 AND [UpdDate] IS NULL) OR ([UpdDate] = @Original_UpdDate)))";
            this._adapter.UpdateCommand.CommandType = global::System.Data.CommandType.Text;
            p1 = new global::System.Data.SQLite.SQLiteParameter();
            p1.ParameterName = "@EventName";
            p1.DbType = global::System.Data.DbType.String;
            p1.SourceColumn = "EventName";
            this._adapter.UpdateCommand.Parameters.Add(p1);
            p1 = new global::System.Data.SQLite.SQLiteParameter();
            p1.ParameterName = "@EventDesc";
            p1.DbType = global::System.Data.DbType.String;
            p1.SourceColumn = "EventDesc";
            this._adapter.UpdateCommand.Parameters.Add(p1);
            p1 = new global::System.Data.SQLite.SQLiteParameter();
            p1.ParameterName = "@Point";
            p1.DbType = global::System.Data.DbType.Int64;
            p1.DbType = global::System.Data.DbType.Int64;
            p1.SourceColumn = "Point";
            this._adapter.UpdateCommand.Parameters.Add(p1);
            p1 = new global::System.Data.SQLite.SQLiteParameter();
            p1.ParameterName = "@UpdDate";
            p1.DbType = global::System.Data.DbType.DateTime;
            p1.DbType = global::System.Data.DbType.DateTime;
            p1.SourceColumn = "UpdDate";
            this._adapter.UpdateCommand.Parameters.Add(p1);
            p1 = new global::System.Data.SQLite.SQLiteParameter();
            p1.ParameterName = "@Original_EventId";
            p1.DbType = global::System.Data.DbType.Int64;
            p1.DbType = global::System.Data.DbType.Int64;
            p1.SourceColumn = "EventId";
            p1.SourceVersion = global::System.Data.DataRowVersion.Original;
            this._adapter.UpdateCommand.Parameters.Add(p1);
            p1 = new global::System.Data.SQLite.SQLiteParameter();
            p1.ParameterName = "@IsNull_EventName";
            p1.DbType = global::System.Data.DbType.Int32;
            p1.DbType = global::System.Data.DbType.Int32;
            p1.SourceColumn = "EventName";
            p1.SourceVersion = global::System.Data.DataRowVersion.Original;
            p1.SourceColumnNullMapping = true;
            this._adapter.UpdateCommand.Parameters.Add(p1);
            p1 = new global::System.Data.SQLite.SQLiteParameter();
            p1.ParameterName = "@Original_EventName";
            p1.DbType = global::System.Data.DbType.String;
            p1.SourceColumn = "EventName";
            p1.SourceVersion = global::System.Data.DataRowVersion.Original;
            this._adapter.UpdateCommand.Parameters.Add(p1);
            p1 = new global::System.Data.SQLite.SQLiteParameter();
            p1.ParameterName = "@IsNull_EventDesc";
            p1.DbType = global::System.Data.DbType.Int32;
            p1.DbType = global::System.Data.DbType.Int32;
            p1.SourceColumn = "EventDesc";
            p1.SourceVersion = global::System.Data.DataRowVersion.Original;
            p1.SourceColumnNullMapping = true;
            this._adapter.UpdateCommand.Parameters.Add(p1);
            p1 = new global::System.Data.SQLite.SQLiteParameter();
            p1.ParameterName = "@Original_EventDesc";
            p1.DbType = global::System.Data.DbType.String;
            p1.SourceColumn = "EventDesc";
            p1.SourceVersion = global::System.Data.DataRowVersion.Original;
            this._adapter.UpdateCommand.Parameters.Add(p1);
            p1 = new global::System.Data.SQLite.SQLiteParameter();
            p1.ParameterName = "@IsNull_Point";
            p1.DbType = global::System.Data.DbType.Int32;
            p1.DbType = global::System.Data.DbType.Int32;
            p1.SourceColumn = "Point";
            p1.SourceVersion = global::System.Data.DataRowVersion.Original;
            p1.SourceColumnNullMapping = true;
            this._adapter.UpdateCommand.Parameters.Add(p1);
            p1 = new global::System.Data.SQLite.SQLiteParameter();
            p1.ParameterName = "@Original_Point";
            p1.DbType = global::System.Data.DbType.Int64;
            p1.DbType = global::System.Data.DbType.Int64;
            p1.SourceColumn = "Point";
            p1.SourceVersion = global::System.Data.DataRowVersion.Original;
            this._adapter.UpdateCommand.Parameters.Add(p1);
            p1 = new global::System.Data.SQLite.SQLiteParameter();
            p1.ParameterName = "@IsNull_UpdDate";
            p1.DbType = global::System.Data.DbType.Int32;
            p1.DbType = global::System.Data.DbType.Int32;
            p1.SourceColumn = "UpdDate";
            p1.SourceVersion = global::System.Data.DataRowVersion.Original;
            p1.SourceColumnNullMapping = true;
            this._adapter.UpdateCommand.Parameters.Add(p1);
            p1 = new global::System.Data.SQLite.SQLiteParameter();
            p1.ParameterName = "@Original_UpdDate";
            p1.DbType = global::System.Data.DbType.DateTime;
            p1.DbType = global::System.Data.DbType.DateTime;
            p1.SourceColumn = "UpdDate";
            p1.SourceVersion = global::System.Data.DataRowVersion.Original;
            this._adapter.UpdateCommand.Parameters.Add(p1);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void InitConnection() {
            this._connection = new global::System.Data.SQLite.SQLiteConnection();
            this._connection.ConnectionString = global::GarneVo.Business.Properties.Settings.Default.ELMConnectionString;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void InitCommandCollection() {
            this._commandCollection = new global::System.Data.SQLite.SQLiteCommand[1];
            this._commandCollection[0] = new global::System.Data.SQLite.SQLiteCommand();
            this._commandCollection[0].Connection = this.Connection;
            this._commandCollection[0].CommandText = "SELECT EventId, EventName, EventDesc, Point, UpdDate\r\nFROM EmailAddrPointDef";
            this._commandCollection[0].CommandType = global::System.Data.CommandType.Text;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Select, true)]
        public virtual ELMDataSet.EmailAddrPointDefDataTable GetEmailAddrPointDef() {
            this.Adapter.SelectCommand = this.CommandCollection[0];
            ELMDataSet.EmailAddrPointDefDataTable dataTable = new ELMDataSet.EmailAddrPointDefDataTable();
            this.Adapter.Fill(dataTable);
            return dataTable;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        public virtual int Update(ELMDataSet.EmailAddrPointDefDataTable dataTable) {
            return this.Adapter.Update(dataTable);
        }

        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public virtual int Update(ELMDataSet dataSet) {
            return this.Adapter.Update(dataSet, "EmailAddrPointDef");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        public virtual int Update(global::System.Data.DataRow dataRow) {
            return this.Adapter.Update(new global::System.Data.DataRow[] {
                        dataRow});
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        public virtual int Update(global::System.Data.DataRow[] dataRows) {
            return this.Adapter.Update(dataRows);
        }
    }
}

#pragma warning restore 1591
