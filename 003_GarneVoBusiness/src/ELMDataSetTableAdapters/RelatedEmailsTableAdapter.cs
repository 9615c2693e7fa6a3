/*
 * Reads rows of the Email table into new RelatedEmailsDataTable objects through eighteen fixed
 * SQLite SELECT statements, and each public Get method runs exactly one of them. The adapter, the
 * connection and the command array are built lazily on first access, and the command array takes
 * its connection from the Connection property, so a connection assigned before first use reaches
 * every command. Each Get method points the one shared adapter's SelectCommand at its own command,
 * writes its arguments into that command's parameters by position, fills a fresh table and returns
 * it. The queries find emails tied to one email by SubjectTrim or by an AEMEntity content hash, or
 * tied to an address, a domain, the top-scored contacts or a custom queue's members, often with an
 * isReplied or isUnRead flag and a ReceivedDateTime lower bound.
 */
namespace GarneVo.Business.ELMDataSetTableAdapters {
    
    
    #pragma warning disable 1591
    
    /// <summary>
    /// Component that data-source designers can list as a data object; it holds one SQLite adapter
    /// whose table mapping targets the RelatedEmails table, plus the command set that the Get
    /// methods swap into that adapter. Every public method here runs a SELECT and returns a newly
    /// filled table, and none builds an insert, update or delete statement.
    /// </summary>
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.ComponentModel.DataObjectAttribute(true)]
    [global::System.ComponentModel.DesignerAttribute("Microsoft.VSDesigner.DataSource.Design.TableAdapterDesigner, Microsoft.VSDesigner" +
        ", Version=8.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
    public class RelatedEmailsTableAdapter : global::System.ComponentModel.Component {
        
        /// <summary>
        /// Created on the first read of Adapter by InitAdapter. Every Get method replaces its
        /// SelectCommand, so after any call it still points at the last command that ran.
        /// </summary>
        private global::System.Data.SQLite.SQLiteDataAdapter _adapter;
        
        /// <summary>
        /// Stays null until Connection is read or assigned; on a read InitConnection fills it from
        /// the application setting. An assignment through the property also moves every command
        /// already built onto the new connection.
        /// </summary>
        private global::System.Data.SQLite.SQLiteConnection _connection;
        
        /// <summary>
        /// Null by default. It is only stored here and pushed into the commands by the Transaction
        /// setter, and the getter hands back whatever was assigned last.
        /// </summary>
        private global::System.Data.SQLite.SQLiteTransaction _transaction;
        
        /// <summary>
        /// Holds eighteen commands, indexes 0 to 17, all built together on the first read of
        /// CommandCollection. Each index belongs to exactly one Get method, which reads it by
        /// number, so moving a command to another slot means changing the index in that method as
        /// well.
        /// </summary>
        private global::System.Data.SQLite.SQLiteCommand[] _commandCollection;
        
        /// <summary>
        /// Backing field for ClearBeforeFill; the constructor sets it to true.
        /// </summary>
        private bool _clearBeforeFill;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public RelatedEmailsTableAdapter() {
            // This is the only setting made at construction. The adapter, connection and commands
            // stay null until first use, so creating an instance does not touch the database or
            // read the connection setting.
            this.ClearBeforeFill = true;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        protected internal global::System.Data.SQLite.SQLiteDataAdapter Adapter {
            get {
                // The first access builds the adapter along with its table mapping, and later
                // accesses return that same instance, so the mapping is added only once.
                if ((this._adapter == null)) {
                    this.InitAdapter();
                }
                return this._adapter;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        internal global::System.Data.SQLite.SQLiteConnection Connection {
            get {
                // Reading the property creates a connection from the ELMConnectionString setting
                // when none was assigned, but does not open it. DbDataAdapter.Fill opens a closed
                // connection for the duration of the fill and closes it again afterwards, so the
                // Get methods work without an explicit Open.
                if ((this._connection == null)) {
                    this.InitConnection();
                }
                return this._connection;
            }
            set {
                // The field is stored first because reading CommandCollection below may run
                // InitCommandCollection, which reads this.Connection. With the field already set,
                // commands built at that moment take the new connection, not a second one made
                // from settings.
                this._connection = value;
                // Reading Adapter here builds it if needed. InitAdapter creates no insert, delete
                // or update command, so these three checks only act when one of those commands has
                // been given to the adapter.
                if ((this.Adapter.InsertCommand != null)) {
                    this.Adapter.InsertCommand.Connection = value;
                }
                if ((this.Adapter.DeleteCommand != null)) {
                    this.Adapter.DeleteCommand.Connection = value;
                }
                if ((this.Adapter.UpdateCommand != null)) {
                    this.Adapter.UpdateCommand.Connection = value;
                }
                // InitCommandCollection fills all 18 slots, so in practice every command receives
                // the new connection; the null check only guards the cast below.
                for (int i = 0; (i < this.CommandCollection.Length); i = (i + 1)) {
                    if ((this.CommandCollection[i] != null)) {
                        ((global::System.Data.SQLite.SQLiteCommand)(this.CommandCollection[i])).Connection = value;
                    }
                }
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        internal global::System.Data.SQLite.SQLiteTransaction Transaction {
            get {
                return this._transaction;
            }
            set {
                // The value is stored first and then pushed into every collection command. Reading
                // CommandCollection builds the commands when they do not exist yet, and they take
                // the transaction here. Assigning null detaches all of them from any transaction.
                // The loop has no null check and depends on all 18 slots being filled.
                this._transaction = value;
                for (int i = 0; (i < this.CommandCollection.Length); i = (i + 1)) {
                    this.CommandCollection[i].Transaction = this._transaction;
                }
                // The select command is not touched directly here. Each Get method installs one of
                // the collection commands as SelectCommand, and those already carry the
                // transaction from the loop above.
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
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        protected global::System.Data.SQLite.SQLiteCommand[] CommandCollection {
            get {
                // The first access builds all eighteen commands. Because InitCommandCollection
                // reads Connection, this first access can also create the connection from
                // settings.
                if ((this._commandCollection == null)) {
                    this.InitCommandCollection();
                }
                return this._commandCollection;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public bool ClearBeforeFill {
            get {
                // A plain flag with no logic of its own. Each Get method below fills a freshly
                // constructed table, so those calls have no earlier rows to clear whatever this
                // holds.
                return this._clearBeforeFill;
            }
            set {
                this._clearBeforeFill = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        private void InitAdapter() {
            // The adapter gets only table mappings here; its SelectCommand is left empty until a
            // Get method installs one from CommandCollection.
            this._adapter = new global::System.Data.SQLite.SQLiteDataAdapter();
            global::System.Data.Common.DataTableMapping tableMapping = new global::System.Data.Common.DataTableMapping();
            // "Table" is the default name a data adapter gives the first result set, and this
            // mapping sends that result set to the RelatedEmails table.
            tableMapping.SourceTable = "Table";
            tableMapping.DataSetTable = "RelatedEmails";
            // Each of the fifteen columns maps to the same name, so the mapping renames nothing.
            // The list matches the fifteen columns that every SELECT in the command set returns.
            tableMapping.ColumnMappings.Add("Size", "Size");
            tableMapping.ColumnMappings.Add("EmailID", "EmailID");
            tableMapping.ColumnMappings.Add("EntryID", "EntryID");
            tableMapping.ColumnMappings.Add("StoreID", "StoreID");
            tableMapping.ColumnMappings.Add("Subject", "Subject");
            tableMapping.ColumnMappings.Add("FromName", "FromName");
            tableMapping.ColumnMappings.Add("FromAddress", "FromAddress");
            tableMapping.ColumnMappings.Add("ccText", "ccText");
            tableMapping.ColumnMappings.Add("toText", "toText");
            tableMapping.ColumnMappings.Add("EmailType", "EmailType");
            tableMapping.ColumnMappings.Add("ContentSynopsis", "ContentSynopsis");
            tableMapping.ColumnMappings.Add("SentDateTime", "SentDateTime");
            tableMapping.ColumnMappings.Add("ReceivedDateTime", "ReceivedDateTime");
            tableMapping.ColumnMappings.Add("isUnRead", "isUnRead");
            tableMapping.ColumnMappings.Add("isReplied", "isReplied");
            this._adapter.TableMappings.Add(tableMapping);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        private void InitConnection() {
            // The connection string comes from the ELMConnectionString application setting each
            // time a connection is created here. Changing that setting after the first read has no
            // effect on this instance.
            this._connection = new global::System.Data.SQLite.SQLiteConnection();
            this._connection.ConnectionString = global::GarneVo.Business.Properties.Settings.Default.ELMConnectionString;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        private void InitCommandCollection() {
            // The size 18 matches the slots 0 to 17 filled below. Every command text is fixed SQL,
            // and caller values reach it only through the named parameters added after each text.
            this._commandCollection = new global::System.Data.SQLite.SQLiteCommand[18];
            this._commandCollection[0] = new global::System.Data.SQLite.SQLiteCommand();
            // Reading Connection here creates the connection from settings if none exists. The
            // Connection setter assigns its field before it reaches this code, so a connection set
            // earlier is the one used here.
            this._commandCollection[0].Connection = this.Connection;
            // Command 0 is a union of three branches. The first takes emails whose SubjectTrim
            // equals that of the email with @entryID, excluding the values 'EMPTY' and ''. The
            // second takes the email itself. The third takes emails whose aemType 0 AEMEntity
            // substanceMD5 equals the one belonging to the entry email, excluding the fixed hash
            // literal, plus the entry email's own EmailID. UNION removes duplicate rows, so an
            // email matched by several branches appears once. For example, E1 as the entry, E2
            // sharing its subject and E3 sharing its hash gives three rows, E1, E2 and E3.
            this._commandCollection[0].CommandText = @"SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, 
      EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, 
      isReplied, Size
FROM Email
WHERE (SubjectTrim <> 'EMPTY') AND (SubjectTrim <> '') AND (SubjectTrim =
          (SELECT SubjectTrim
         FROM Email Email_4
         WHERE (EntryID = @entryID)))
UNION
SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, 
      EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, 
      isReplied, Size
FROM Email Email_3
WHERE (EntryID = @entryID)
UNION
SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, 
      EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, 
      isReplied, Size
FROM Email Email_2
WHERE (EmailID IN
          (SELECT EmailID
         FROM AEMEntity N
         WHERE (aemType = 0) AND 
               (N.substanceMD5 <> 'D41D8CD98F00B204E9800998ECF8427E') AND 
               (N.substanceMD5 =
                   (SELECT B.substanceMD5
                  FROM Email A INNER JOIN
                        AEMEntity B ON A.EmailID = B.EmailID
                  WHERE (A.EntryID = @entryID) AND (B.aemType = 0)))
         UNION
         SELECT EmailID
         FROM Email Email_1
         WHERE (EntryID = @entryID)))";
            // Each scalar subquery here yields the first matching row when several emails share
            // the EntryID, and NULL when none match. A comparison with NULL is never true, so in
            // that case the branch contributes no rows.
            this._commandCollection[0].CommandType = global::System.Data.CommandType.Text;
            // @entryID appears four times in the SQL above, and this single named parameter
            // supplies every occurrence. SourceColumn only links the parameter to a column for
            // adapter updates; a select uses only Value.
            global::System.Data.SQLite.SQLiteParameter sQLiteParameter1 = new global::System.Data.SQLite.SQLiteParameter();
            sQLiteParameter1.ParameterName = "@entryID";
            sQLiteParameter1.DbType = global::System.Data.DbType.String;
            sQLiteParameter1.Size = 100;
            sQLiteParameter1.SourceColumn = "EntryID";
            this._commandCollection[0].Parameters.Add(sQLiteParameter1);
            this._commandCollection[1] = new global::System.Data.SQLite.SQLiteCommand();
            this._commandCollection[1].Connection = this.Connection;
            // Command 1 matches SubjectTrim with LIKE, so the caller supplies the pattern,
            // wildcards included. For example '%report%' matches any SubjectTrim containing
            // "report". SQLite's LIKE ignores case for ASCII letters by default. A NULL condition
            // matches nothing.
            this._commandCollection[1].CommandText = "SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, " +
                "\r\n      EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, \r\n    " +
                "  isReplied,Size FROM Email WHERE (SubjectTrim LIKE @Condition)";
            this._commandCollection[1].CommandType = global::System.Data.CommandType.Text;
            global::System.Data.SQLite.SQLiteParameter sQLiteParameter2 = new global::System.Data.SQLite.SQLiteParameter();
            sQLiteParameter2.ParameterName = "@Condition";
            sQLiteParameter2.DbType = global::System.Data.DbType.String;
            sQLiteParameter2.Size = 1024;
            sQLiteParameter2.SourceColumn = "SubjectTrim";
            // This is the only parameter of command 1 and becomes index 0, which
            // GetCustomModelRelatedEmails writes.
            this._commandCollection[1].Parameters.Add(sQLiteParameter2);
            this._commandCollection[2] = new global::System.Data.SQLite.SQLiteCommand();
            this._commandCollection[2].Connection = this.Connection;
            // Command 2 keeps the subject branch and the entry email itself from command 0 but
            // drops the content-hash branch. An email that only shares the hash is therefore
            // missing here.
            this._commandCollection[2].CommandText = @"SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, 
      EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, 
      isReplied, Size
FROM Email
WHERE (SubjectTrim <> 'EMPTY') AND (SubjectTrim <> '') AND (SubjectTrim =
          (SELECT SubjectTrim
         FROM Email Email_2
         WHERE (EntryID = @entryID)))
UNION
SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, 
      EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, 
      isReplied, Size
FROM Email Email_1
WHERE (EntryID = @entryID)";
            this._commandCollection[2].CommandType = global::System.Data.CommandType.Text;
            global::System.Data.SQLite.SQLiteParameter sQLiteParameter3 = new global::System.Data.SQLite.SQLiteParameter();
            sQLiteParameter3.ParameterName = "@entryID";
            sQLiteParameter3.DbType = global::System.Data.DbType.String;
            sQLiteParameter3.Size = 100;
            sQLiteParameter3.SourceColumn = "EntryID";
            // Index 0, bound to the entryID argument by GetMediumRelatedEmails; both occurrences
            // of @entryID in the SQL read this one value.
            this._commandCollection[2].Parameters.Add(sQLiteParameter3);
            this._commandCollection[3] = new global::System.Data.SQLite.SQLiteCommand();
            this._commandCollection[3].Connection = this.Connection;
            this._commandCollection[3].CommandText = @"SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, 
      EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, 
      isReplied, Size
FROM Email
WHERE (FromAddress = @fromAddress) AND (ReceivedDateTime >= @ReceivedDateTime)
UNION
SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, 
      EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, 
      isReplied, Size
FROM Email Email_1
WHERE (EmailID IN
          (SELECT EmailID
         FROM Recipient
         WHERE (lower(EmailAddress) = lower(@fromAddress))))";
            this._commandCollection[3].CommandType = global::System.Data.CommandType.Text;
            // Parameters are added in the order fromAddress then ReceivedDateTime, and
            // GetRelatedEmailsWithAddress writes them by index 0 and 1 in that order. Reordering
            // the additions would swap the values.
            global::System.Data.SQLite.SQLiteParameter sQLiteParameter4 = new global::System.Data.SQLite.SQLiteParameter();
            sQLiteParameter4.ParameterName = "@fromAddress";
            sQLiteParameter4.DbType = global::System.Data.DbType.String;
            sQLiteParameter4.Size = 256;
            sQLiteParameter4.SourceColumn = "FromAddress";
            this._commandCollection[3].Parameters.Add(sQLiteParameter4);
            global::System.Data.SQLite.SQLiteParameter sQLiteParameter5 = new global::System.Data.SQLite.SQLiteParameter();
            sQLiteParameter5.ParameterName = "@ReceivedDateTime";
            // The parameter is declared as Object, matching the object argument the method
            // accepts, so the caller chooses the value's type.
            sQLiteParameter5.DbType = global::System.Data.DbType.Object;
            sQLiteParameter5.Size = 1024;
            sQLiteParameter5.SourceColumn = "ReceivedDateTime";
            this._commandCollection[3].Parameters.Add(sQLiteParameter5);
            this._commandCollection[4] = new global::System.Data.SQLite.SQLiteCommand();
            this._commandCollection[4].Connection = this.Connection;
            // Command 4 is command 3 with isReplied = @isReplied added to both branches. It also
            // applies the ReceivedDateTime bound to the recipient branch.
            this._commandCollection[4].CommandText = @"SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, 
      EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, 
      isReplied, Size
FROM Email
WHERE (FromAddress = @fromAddress) AND (isReplied = @isReplied) AND 
      (ReceivedDateTime >= @ReceivedDateTime)
UNION
SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, 
      EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, 
      isReplied, Size
FROM Email Email_1
WHERE (EmailID IN
          (SELECT EmailID
         FROM Recipient
         WHERE (lower(EmailAddress) = lower(@fromAddress)))) AND 
      (isReplied = @isReplied) AND (ReceivedDateTime >= @ReceivedDateTime)";
            this._commandCollection[4].CommandType = global::System.Data.CommandType.Text;
            // The order fromAddress, isReplied, ReceivedDateTime gives indexes 0, 1 and 2, which
            // GetRelatedEmailsWithAddressAndIsReplied writes in that order.
            global::System.Data.SQLite.SQLiteParameter sQLiteParameter6 = new global::System.Data.SQLite.SQLiteParameter();
            sQLiteParameter6.ParameterName = "@fromAddress";
            sQLiteParameter6.DbType = global::System.Data.DbType.String;
            sQLiteParameter6.Size = 256;
            sQLiteParameter6.SourceColumn = "FromAddress";
            this._commandCollection[4].Parameters.Add(sQLiteParameter6);
            global::System.Data.SQLite.SQLiteParameter sQLiteParameter7 = new global::System.Data.SQLite.SQLiteParameter();
            sQLiteParameter7.ParameterName = "@isReplied";
            sQLiteParameter7.DbType = global::System.Data.DbType.Object;
            sQLiteParameter7.Size = 1024;
            sQLiteParameter7.SourceColumn = "isReplied";
            this._commandCollection[4].Parameters.Add(sQLiteParameter7);
            global::System.Data.SQLite.SQLiteParameter sQLiteParameter8 = new global::System.Data.SQLite.SQLiteParameter();
            sQLiteParameter8.ParameterName = "@ReceivedDateTime";
            sQLiteParameter8.DbType = global::System.Data.DbType.Object;
            sQLiteParameter8.Size = 1024;
            sQLiteParameter8.SourceColumn = "ReceivedDateTime";
            this._commandCollection[4].Parameters.Add(sQLiteParameter8);
            this._commandCollection[5] = new global::System.Data.SQLite.SQLiteCommand();
            this._commandCollection[5].Connection = this.Connection;
            // Command 5 is command 4 with isUnRead = @isUnRead in place of the isReplied test, in
            // both branches.
            this._commandCollection[5].CommandText = @"SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, 
      EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, 
      isReplied, Size
FROM Email
WHERE (FromAddress = @fromAddress) AND (isUnRead = @isUnRead) AND 
      (ReceivedDateTime >= @ReceivedDateTime)
UNION
SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, 
      EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, 
      isReplied, Size
FROM Email Email_1
WHERE (EmailID IN
          (SELECT EmailID
         FROM Recipient
         WHERE (lower(EmailAddress) = lower(@fromAddress)))) AND 
      (isUnRead = @isUnRead) AND (ReceivedDateTime >= @ReceivedDateTime)";
            this._commandCollection[5].CommandType = global::System.Data.CommandType.Text;
            // The order fromAddress, isUnRead, ReceivedDateTime gives indexes 0, 1 and 2, matching
            // GetRelatedEmailsWithAddressAndIsUnRead.
            global::System.Data.SQLite.SQLiteParameter sQLiteParameter9 = new global::System.Data.SQLite.SQLiteParameter();
            sQLiteParameter9.ParameterName = "@fromAddress";
            sQLiteParameter9.DbType = global::System.Data.DbType.String;
            sQLiteParameter9.Size = 256;
            sQLiteParameter9.SourceColumn = "FromAddress";
            this._commandCollection[5].Parameters.Add(sQLiteParameter9);
            global::System.Data.SQLite.SQLiteParameter sQLiteParameter10 = new global::System.Data.SQLite.SQLiteParameter();
            sQLiteParameter10.ParameterName = "@isUnRead";
            sQLiteParameter10.DbType = global::System.Data.DbType.Object;
            sQLiteParameter10.Size = 1024;
            sQLiteParameter10.SourceColumn = "isUnRead";
            this._commandCollection[5].Parameters.Add(sQLiteParameter10);
            global::System.Data.SQLite.SQLiteParameter sQLiteParameter11 = new global::System.Data.SQLite.SQLiteParameter();
            sQLiteParameter11.ParameterName = "@ReceivedDateTime";
            sQLiteParameter11.DbType = global::System.Data.DbType.Object;
            sQLiteParameter11.Size = 1024;
            sQLiteParameter11.SourceColumn = "ReceivedDateTime";
            this._commandCollection[5].Parameters.Add(sQLiteParameter11);
            this._commandCollection[6] = new global::System.Data.SQLite.SQLiteCommand();
            this._commandCollection[6].Connection = this.Connection;
            // Command 6 unions emails whose Domain equals @domain, ignoring case, with
            // ReceivedDateTime at or after @ReceivedDateTime, and emails whose Domain appears in a
            // Recipient row with that domain. The IN subquery's rows all equal @domain ignoring
            // case, so it matches the Email.Domain values that appear in Recipient, compared with
            // their case as stored.
            this._commandCollection[6].CommandText = @"SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, 
      EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, 
      isReplied, Size
FROM Email
WHERE (lower(Domain) = lower(@domain)) AND 
      (ReceivedDateTime >= @ReceivedDateTime)
UNION
SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, 
      EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, 
      isReplied, Size
FROM Email Email_1
WHERE (Domain IN
          (SELECT Domain
         FROM Recipient
         WHERE (lower(Domain) = lower(@domain))))";
            this._commandCollection[6].CommandType = global::System.Data.CommandType.Text;
            // Index 0 is declared AnsiString and has no source column. GetRelatedEmailsWithCompany
            // throws on a null domain before it reaches this parameter, so NULL is never sent
            // here.
            global::System.Data.SQLite.SQLiteParameter sQLiteParameter12 = new global::System.Data.SQLite.SQLiteParameter();
            sQLiteParameter12.ParameterName = "@domain";
            sQLiteParameter12.DbType = global::System.Data.DbType.AnsiString;
            sQLiteParameter12.Size = 1024;
            sQLiteParameter12.SourceColumn = "";
            this._commandCollection[6].Parameters.Add(sQLiteParameter12);
            // Index 1 receives the ReceivedDateTime argument, which the method rejects when it is
            // null.
            global::System.Data.SQLite.SQLiteParameter sQLiteParameter13 = new global::System.Data.SQLite.SQLiteParameter();
            sQLiteParameter13.ParameterName = "@ReceivedDateTime";
            sQLiteParameter13.DbType = global::System.Data.DbType.Object;
            sQLiteParameter13.Size = 1024;
            sQLiteParameter13.SourceColumn = "ReceivedDateTime";
            this._commandCollection[6].Parameters.Add(sQLiteParameter13);
            this._commandCollection[7] = new global::System.Data.SQLite.SQLiteCommand();
            this._commandCollection[7].Connection = this.Connection;
            // Command 7 adds isReplied = @isReplied to both branches of command 6.
            this._commandCollection[7].CommandText = @"SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, 
      EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, 
      isReplied, Size
FROM Email
WHERE (lower(Domain) = lower(@domain)) AND 
      (ReceivedDateTime >= @ReceivedDateTime) AND (isReplied = @isReplied)
UNION
SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, 
      EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, 
      isReplied, Size
FROM Email Email_1
WHERE (Domain IN
          (SELECT Domain
         FROM Recipient
         WHERE (lower(Domain) = lower(@domain)))) AND (isReplied = @isReplied)";
            this._commandCollection[7].CommandType = global::System.Data.CommandType.Text;
            // The order domain, ReceivedDateTime, isReplied puts the flag last, unlike the address
            // variant, and GetRelatedEmailsWithCompanyAndIsReplied takes its arguments in this
            // same order.
            global::System.Data.SQLite.SQLiteParameter sQLiteParameter14 = new global::System.Data.SQLite.SQLiteParameter();
            sQLiteParameter14.ParameterName = "@domain";
            sQLiteParameter14.DbType = global::System.Data.DbType.AnsiString;
            sQLiteParameter14.Size = 1024;
            sQLiteParameter14.SourceColumn = "";
            this._commandCollection[7].Parameters.Add(sQLiteParameter14);
            global::System.Data.SQLite.SQLiteParameter sQLiteParameter15 = new global::System.Data.SQLite.SQLiteParameter();
            sQLiteParameter15.ParameterName = "@ReceivedDateTime";
            sQLiteParameter15.DbType = global::System.Data.DbType.Object;
            sQLiteParameter15.Size = 1024;
            sQLiteParameter15.SourceColumn = "ReceivedDateTime";
            this._commandCollection[7].Parameters.Add(sQLiteParameter15);
            global::System.Data.SQLite.SQLiteParameter sQLiteParameter16 = new global::System.Data.SQLite.SQLiteParameter();
            sQLiteParameter16.ParameterName = "@isReplied";
            sQLiteParameter16.DbType = global::System.Data.DbType.Object;
            sQLiteParameter16.Size = 1024;
            sQLiteParameter16.SourceColumn = "isReplied";
            this._commandCollection[7].Parameters.Add(sQLiteParameter16);
            this._commandCollection[8] = new global::System.Data.SQLite.SQLiteCommand();
            this._commandCollection[8].Connection = this.Connection;
            // Command 8 adds isUnRead = @isUnRead to both branches of command 6.
            this._commandCollection[8].CommandText = @"SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, 
       EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, 
       isReplied, Size
FROM Email
WHERE (lower(Domain) = lower(@domain)) AND (ReceivedDateTime >= @ReceivedDateTime) AND isUnRead=@isUnRead
UNION
SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, 
       EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, 
       isReplied, Size
FROM Email Email_1
WHERE (Domain IN
          (SELECT Domain
         FROM Recipient
         WHERE (lower(Domain) = lower(@domain)))) AND isUnRead=@isUnRead";
            this._commandCollection[8].CommandType = global::System.Data.CommandType.Text;
            // The order domain, ReceivedDateTime, isUnRead gives indexes 0, 1 and 2, matching
            // GetRelatedEmailsWithCompanyAndIsUnRead.
            global::System.Data.SQLite.SQLiteParameter sQLiteParameter17 = new global::System.Data.SQLite.SQLiteParameter();
            sQLiteParameter17.ParameterName = "@domain";
            sQLiteParameter17.DbType = global::System.Data.DbType.AnsiString;
            sQLiteParameter17.Size = 1024;
            sQLiteParameter17.SourceColumn = "";
            this._commandCollection[8].Parameters.Add(sQLiteParameter17);
            global::System.Data.SQLite.SQLiteParameter sQLiteParameter18 = new global::System.Data.SQLite.SQLiteParameter();
            sQLiteParameter18.ParameterName = "@ReceivedDateTime";
            sQLiteParameter18.DbType = global::System.Data.DbType.Object;
            sQLiteParameter18.Size = 1024;
            sQLiteParameter18.SourceColumn = "ReceivedDateTime";
            this._commandCollection[8].Parameters.Add(sQLiteParameter18);
            global::System.Data.SQLite.SQLiteParameter sQLiteParameter19 = new global::System.Data.SQLite.SQLiteParameter();
            sQLiteParameter19.ParameterName = "@isUnRead";
            sQLiteParameter19.DbType = global::System.Data.DbType.Object;
            sQLiteParameter19.Size = 1024;
            sQLiteParameter19.SourceColumn = "isUnRead";
            this._commandCollection[8].Parameters.Add(sQLiteParameter19);
            this._commandCollection[9] = new global::System.Data.SQLite.SQLiteCommand();
            this._commandCollection[9].Connection = this.Connection;
            // Command 9 uses the ten ContactEmail addresses with the highest Score; LIMIT 0, 10
            // means offset 0 and count 10. It unions emails sent from one of them with emails that
            // have one of them as a Recipient address, both received at or after
            // @ReceivedDateTime. If ContactEmail has 25 rows, only the top 10 count, and rows tied
            // on Score at the cut come in no fixed order.
            this._commandCollection[9].CommandText = @"SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, 
      EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, 
      isReplied, Size
FROM Email
WHERE FromAddress IN
          (SELECT email
         FROM ContactEmail
         ORDER BY Score DESC Limit 0, 10) AND 
      (ReceivedDateTime >= @ReceivedDateTime)
UNION
SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, 
      EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, 
      isReplied, Size
FROM Email
WHERE (EmailID IN
          (SELECT EmailID
         FROM Recipient
         WHERE EmailAddress IN
                   (SELECT email
                  FROM ContactEmail
                  ORDER BY Score DESC Limit 0, 10))) AND 
      (ReceivedDateTime >= @ReceivedDateTime)";
            this._commandCollection[9].CommandType = global::System.Data.CommandType.Text;
            // Here ReceivedDateTime is Int32 with no source column, unlike the Object-typed date
            // parameters elsewhere, matching the Nullable<int> argument of
            // GetRelatedEmailsWithPowerQueue.
            global::System.Data.SQLite.SQLiteParameter sQLiteParameter20 = new global::System.Data.SQLite.SQLiteParameter();
            sQLiteParameter20.ParameterName = "@ReceivedDateTime";
            sQLiteParameter20.DbType = global::System.Data.DbType.Int32;
            sQLiteParameter20.DbType = global::System.Data.DbType.Int32;
            sQLiteParameter20.Size = 100;
            sQLiteParameter20.SourceColumn = "";
            this._commandCollection[9].Parameters.Add(sQLiteParameter20);
            this._commandCollection[10] = new global::System.Data.SQLite.SQLiteCommand();
            this._commandCollection[10].Connection = this.Connection;
            // Command 10 is command 9 with isReplied = @isReplied in both branches. The text is
            // built by concatenation with embedded CRLF line breaks instead of a verbatim string,
            // which does not change the SQL.
            this._commandCollection[10].CommandText = "\r\n" +
                "SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText," +
                " \r\n       EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRe" +
                "ad, \r\n       isReplied, Size\r\nFROM Email\r\nWHERE FromAddress IN\r\n    " +
                "      ( SELECT email\r\n            FROM ContactEmail\r\n            ORDER BY" +
                " Score DESC Limit 0, 10\r\n          ) AND (isReplied= @isReplied) AND (ReceivedD" +
                "ateTime>= @ReceivedDateTime)\r\nUNION\r\nSELECT EmailID, EntryID, StoreID, Subje" +
                "ct, FromName, FromAddress, ccText, toText, \r\n      EmailType, ContentSynopsis, " +
                "SentDateTime, ReceivedDateTime, isUnRead, \r\n      isReplied, Size\r\nFROM Email\r" +
                "\nWHERE (EmailID IN\r\n          (\r\n            SELECT EmailID FROM Recipient WHE" +
                "RE  EmailAddress IN (SELECT email FROM ContactEmail ORDER BY Score DESC Limit 0, 1" +
                "0)\r\n          )  \r\n      )  AND (isReplied= @isReplied) AND (ReceivedDateTime >=" +
                " @ReceivedDateTime)  ";
            this._commandCollection[10].CommandType = global::System.Data.CommandType.Text;
            // Index 0 receives the IsReplied argument and index 1 the ReceivedDateTime argument.
            // Both are Int32 and have no size, because GetRelatedEmailsWithPowerQueueAndIsReplied
            // takes plain ints.
            global::System.Data.SQLite.SQLiteParameter sQLiteParameter21 = new global::System.Data.SQLite.SQLiteParameter();
            sQLiteParameter21.ParameterName = "@IsReplied";
            sQLiteParameter21.DbType = global::System.Data.DbType.Int32;
            sQLiteParameter21.DbType = global::System.Data.DbType.Int32;
            sQLiteParameter21.SourceColumn = "";
            this._commandCollection[10].Parameters.Add(sQLiteParameter21);
            global::System.Data.SQLite.SQLiteParameter sQLiteParameter22 = new global::System.Data.SQLite.SQLiteParameter();
            sQLiteParameter22.ParameterName = "@ReceivedDateTime";
            sQLiteParameter22.DbType = global::System.Data.DbType.Int32;
            sQLiteParameter22.DbType = global::System.Data.DbType.Int32;
            this._commandCollection[10].Parameters.Add(sQLiteParameter22);
            this._commandCollection[11] = new global::System.Data.SQLite.SQLiteCommand();
            this._commandCollection[11].Connection = this.Connection;
            // Command 11 is command 9 with isUnRead = @isUnRead in both branches.
            this._commandCollection[11].CommandText = "\r\n" +
                "SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText," +
                " \r\n       EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRe" +
                "ad, \r\n       isReplied, Size\r\nFROM Email\r\nWHERE FromAddress IN\r\n    " +
                "      ( SELECT email\r\n            FROM ContactEmail\r\n            ORDER BY" +
                " Score DESC Limit 0, 10\r\n          ) AND (isUnRead= @isUnRead) AND (ReceivedDate" +
                "Time>= @ReceivedDateTime)\r\nUNION\r\nSELECT EmailID, EntryID, StoreID, Subject, " +
                "FromName, FromAddress, ccText, toText, \r\n      EmailType, ContentSynopsis, Sent" +
                "DateTime, ReceivedDateTime, isUnRead, \r\n      isReplied, Size\r\nFROM Email\r\nWH" +
                "ERE (EmailID IN\r\n          (\r\n            SELECT EmailID FROM Recipient WHERE " +
                " EmailAddress IN (SELECT email FROM ContactEmail ORDER BY Score DESC Limit 0, 10)\r" +
                "\n          )  \r\n      )  AND (isUnRead= @isUnRead) AND (ReceivedDateTime >= @Rec" +
                "eivedDateTime)  ";
            this._commandCollection[11].CommandType = global::System.Data.CommandType.Text;
            // Index 0 receives the IsUnRead argument and index 1 the ReceivedDateTime argument,
            // both Int32, matching the int arguments of GetRelatedEmailsWithPowerQueueAndIsUnRead.
            global::System.Data.SQLite.SQLiteParameter sQLiteParameter23 = new global::System.Data.SQLite.SQLiteParameter();
            sQLiteParameter23.ParameterName = "@IsUnRead";
            sQLiteParameter23.DbType = global::System.Data.DbType.Int32;
            sQLiteParameter23.DbType = global::System.Data.DbType.Int32;
            sQLiteParameter23.SourceColumn = "";
            this._commandCollection[11].Parameters.Add(sQLiteParameter23);
            global::System.Data.SQLite.SQLiteParameter sQLiteParameter24 = new global::System.Data.SQLite.SQLiteParameter();
            sQLiteParameter24.ParameterName = "@ReceivedDateTime";
            sQLiteParameter24.DbType = global::System.Data.DbType.Int32;
            sQLiteParameter24.DbType = global::System.Data.DbType.Int32;
            this._commandCollection[11].Parameters.Add(sQLiteParameter24);
            this._commandCollection[12] = new global::System.Data.SQLite.SQLiteCommand();
            this._commandCollection[12].Connection = this.Connection;
            // Command 12 reads the MemberText values of the CustomQueueMember rows with QueueID =
            // @queueid. It then unions emails whose FromAddress equals one of those values, emails
            // whose Domain equals one, and emails with a Recipient whose lower-cased EmailAddress
            // equals one, each received at or after @ReceivedDateTime. So a queue member text can
            // match as a sender address, a sender domain or a recipient address.
            this._commandCollection[12].CommandText = @"SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, 
      EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, 
      isReplied, Size
FROM Email
WHERE (FromAddress IN
          (SELECT MemberText
         FROM CustomQueueMember
         WHERE (QueueID = @queueid))) AND 
      (ReceivedDateTime >= @ReceivedDateTime)
UNION
SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, 
      EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, 
      isReplied, Size
FROM Email Email_2
WHERE (Domain IN
          (SELECT MemberText
         FROM CustomQueueMember CustomQueueMember_1
         WHERE (QueueID = @queueid))) AND 
      (ReceivedDateTime >= @ReceivedDateTime)
UNION
SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, 
      EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, 
      isReplied, Size
FROM Email Email_3
WHERE (EmailID IN
          (SELECT EmailID
         FROM Recipient
         WHERE (lower(EmailAddress) IN
                   (SELECT MemberText
                  FROM CustomQueueMember CustomQueueMember_2
                  WHERE (QueueID = @queueid))))) AND 
      (ReceivedDateTime >= @ReceivedDateTime)";
            this._commandCollection[12].CommandType = global::System.Data.CommandType.Text;
            // Index 0 is Int32. A queueid without a value is sent as NULL, QueueID = NULL selects
            // no members, and the result is then empty.
            global::System.Data.SQLite.SQLiteParameter sQLiteParameter25 = new global::System.Data.SQLite.SQLiteParameter();
            sQLiteParameter25.ParameterName = "@queueid";
            sQLiteParameter25.DbType = global::System.Data.DbType.Int32;
            sQLiteParameter25.Size = 8;
            sQLiteParameter25.SourceColumn = "";
            this._commandCollection[12].Parameters.Add(sQLiteParameter25);
            global::System.Data.SQLite.SQLiteParameter sQLiteParameter26 = new global::System.Data.SQLite.SQLiteParameter();
            sQLiteParameter26.ParameterName = "@ReceivedDateTime";
            sQLiteParameter26.DbType = global::System.Data.DbType.Object;
            sQLiteParameter26.Size = 1024;
            sQLiteParameter26.SourceColumn = "ReceivedDateTime";
            this._commandCollection[12].Parameters.Add(sQLiteParameter26);
            this._commandCollection[13] = new global::System.Data.SQLite.SQLiteCommand();
            this._commandCollection[13].Connection = this.Connection;
            // Command 13 is command 12 with an isReplied test against @isReplied in each of the
            // three branches.
            this._commandCollection[13].CommandText = @"SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, 
      EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, 
      isReplied, Size
FROM Email
WHERE (FromAddress IN
          (SELECT MemberText
         FROM CustomQueueMember
         WHERE (QueueID = @queueid))) AND (isReplied >= @isReplied) AND 
      (ReceivedDateTime >= @ReceivedDateTime)
UNION
SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, 
      EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, 
      isReplied, Size
FROM Email Email_2
WHERE (Domain IN
          (SELECT MemberText
         FROM CustomQueueMember CustomQueueMember_1
         WHERE (QueueID = @queueid))) AND (isReplied >= @isReplied) AND 
      (ReceivedDateTime >= @ReceivedDateTime)
UNION
SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, 
      EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, 
      isReplied, Size
FROM Email Email_3
WHERE (EmailID IN
          (SELECT EmailID
         FROM Recipient
         WHERE (lower(EmailAddress) IN
                   (SELECT MemberText
                  FROM CustomQueueMember CustomQueueMember_2
                  WHERE (QueueID = @queueid))))) AND (isReplied >= @isReplied) AND 
      (ReceivedDateTime >= @ReceivedDateTime)";
            this._commandCollection[13].CommandType = global::System.Data.CommandType.Text;
            // The order queueid, isReplied, ReceivedDateTime gives indexes 0, 1 and 2, which
            // GetRelatedEmailsWithQueueIDAndIsRplied writes in that order.
            global::System.Data.SQLite.SQLiteParameter sQLiteParameter27 = new global::System.Data.SQLite.SQLiteParameter();
            sQLiteParameter27.ParameterName = "@queueid";
            sQLiteParameter27.DbType = global::System.Data.DbType.Int32;
            sQLiteParameter27.Size = 8;
            sQLiteParameter27.SourceColumn = "";
            this._commandCollection[13].Parameters.Add(sQLiteParameter27);
            global::System.Data.SQLite.SQLiteParameter sQLiteParameter28 = new global::System.Data.SQLite.SQLiteParameter();
            sQLiteParameter28.ParameterName = "@isReplied";
            sQLiteParameter28.DbType = global::System.Data.DbType.Object;
            sQLiteParameter28.Size = 1024;
            sQLiteParameter28.SourceColumn = "isReplied";
            this._commandCollection[13].Parameters.Add(sQLiteParameter28);
            global::System.Data.SQLite.SQLiteParameter sQLiteParameter29 = new global::System.Data.SQLite.SQLiteParameter();
            sQLiteParameter29.ParameterName = "@ReceivedDateTime";
            sQLiteParameter29.DbType = global::System.Data.DbType.Object;
            sQLiteParameter29.Size = 1024;
            sQLiteParameter29.SourceColumn = "ReceivedDateTime";
            this._commandCollection[13].Parameters.Add(sQLiteParameter29);
            this._commandCollection[14] = new global::System.Data.SQLite.SQLiteCommand();
            this._commandCollection[14].Connection = this.Connection;
            // Command 14 is command 12 with an isUnRead test against @isUnRead in each of the
            // three branches.
            this._commandCollection[14].CommandText = @"SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, 
      EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, 
      isReplied, Size
FROM Email
WHERE (FromAddress IN
          (SELECT MemberText
         FROM CustomQueueMember
         WHERE (QueueID = @queueid))) AND (isUnRead >= @isUnRead) AND 
      (ReceivedDateTime >= @ReceivedDateTime)
UNION
SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, 
      EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, 
      isReplied, Size
FROM Email Email_2
WHERE (Domain IN
          (SELECT MemberText
         FROM CustomQueueMember CustomQueueMember_1
         WHERE (QueueID = @queueid))) AND (isUnRead >= @isUnRead) AND 
      (ReceivedDateTime >= @ReceivedDateTime)
UNION
SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, 
      EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, 
      isReplied, Size
FROM Email Email_3
WHERE (EmailID IN
          (SELECT EmailID
         FROM Recipient
         WHERE (lower(EmailAddress) IN
                   (SELECT MemberText
                  FROM CustomQueueMember CustomQueueMember_2
                  WHERE (QueueID = @queueid))))) AND (isUnRead >= @isUnRead) AND 
      (ReceivedDateTime >= @ReceivedDateTime)";
            this._commandCollection[14].CommandType = global::System.Data.CommandType.Text;
            // The order queueid, isUnRead, ReceivedDateTime gives indexes 0, 1 and 2, matching
            // GetRelatedEmailsWithQueueIDAndIsUnRead.
            global::System.Data.SQLite.SQLiteParameter sQLiteParameter30 = new global::System.Data.SQLite.SQLiteParameter();
            sQLiteParameter30.ParameterName = "@queueid";
            sQLiteParameter30.DbType = global::System.Data.DbType.Int32;
            sQLiteParameter30.Size = 8;
            sQLiteParameter30.SourceColumn = "";
            this._commandCollection[14].Parameters.Add(sQLiteParameter30);
            global::System.Data.SQLite.SQLiteParameter sQLiteParameter31 = new global::System.Data.SQLite.SQLiteParameter();
            sQLiteParameter31.ParameterName = "@isUnRead";
            sQLiteParameter31.DbType = global::System.Data.DbType.Object;
            sQLiteParameter31.Size = 1024;
            sQLiteParameter31.SourceColumn = "isUnRead";
            this._commandCollection[14].Parameters.Add(sQLiteParameter31);
            global::System.Data.SQLite.SQLiteParameter sQLiteParameter32 = new global::System.Data.SQLite.SQLiteParameter();
            sQLiteParameter32.ParameterName = "@ReceivedDateTime";
            sQLiteParameter32.DbType = global::System.Data.DbType.Object;
            sQLiteParameter32.Size = 1024;
            sQLiteParameter32.SourceColumn = "ReceivedDateTime";
            this._commandCollection[14].Parameters.Add(sQLiteParameter32);
            this._commandCollection[15] = new global::System.Data.SQLite.SQLiteCommand();
            this._commandCollection[15].Connection = this.Connection;
            // Command 15 returns the single email with the given EmailID, or no row when none has
            // it.
            this._commandCollection[15].CommandText = @"SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, 
      EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, 
      isReplied, Size
FROM Email
WHERE (EmailID = @emailID)";
            this._commandCollection[15].CommandType = global::System.Data.CommandType.Text;
            // Declared Int64 to carry the long argument of GetRelatedEmailWithEmailID.
            global::System.Data.SQLite.SQLiteParameter sQLiteParameter33 = new global::System.Data.SQLite.SQLiteParameter();
            sQLiteParameter33.ParameterName = "@emailID";
            sQLiteParameter33.DbType = global::System.Data.DbType.Int64;
            sQLiteParameter33.DbType = global::System.Data.DbType.Int64;
            sQLiteParameter33.Size = 8;
            sQLiteParameter33.SourceColumn = "EmailID";
            this._commandCollection[15].Parameters.Add(sQLiteParameter33);
            this._commandCollection[16] = new global::System.Data.SQLite.SQLiteCommand();
            this._commandCollection[16].Connection = this.Connection;
            // Command 16 returns the emails whose EntryID equals @entryID, with no related rows
            // added.
            this._commandCollection[16].CommandText = @"SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, 
      EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, 
      isReplied, Size
FROM Email
WHERE (EntryID = @entryID)";
            this._commandCollection[16].CommandType = global::System.Data.CommandType.Text;
            global::System.Data.SQLite.SQLiteParameter sQLiteParameter34 = new global::System.Data.SQLite.SQLiteParameter();
            sQLiteParameter34.ParameterName = "@entryID";
            sQLiteParameter34.DbType = global::System.Data.DbType.String;
            sQLiteParameter34.Size = 100;
            sQLiteParameter34.SourceColumn = "EntryID";
            this._commandCollection[16].Parameters.Add(sQLiteParameter34);
            this._commandCollection[17] = new global::System.Data.SQLite.SQLiteCommand();
            this._commandCollection[17].Connection = this.Connection;
            // Command 17 keeps the entry email itself and the content-hash branch of command 0 but
            // drops the subject branch. The row set of command 0 is therefore the union of the
            // rows of commands 2 and 17.
            this._commandCollection[17].CommandText = @"SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, 
      EmailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, 
      isReplied, Size
FROM Email Email_3
WHERE (EntryID = @entryID)
UNION
SELECT EmailID, EntryID, StoreID, Subject, FromName, FromAddress, ccText, toText, 
      emailType, ContentSynopsis, SentDateTime, ReceivedDateTime, isUnRead, 
      isReplied, Size
FROM Email Email_2
WHERE (EmailID IN
          (SELECT EmailID
         FROM AEMEntity N
         WHERE (aemType = 0) AND 
               (N.substanceMD5 <> 'D41D8CD98F00B204E9800998ECF8427E') AND 
               (N.substanceMD5 =
                   (SELECT B.substanceMD5
                  FROM Email A INNER JOIN
                        AEMEntity B ON A.EmailID = B.EmailID
                  WHERE (A.EntryID = @entryID) AND (B.aemType = 0)))
         UNION
         SELECT EmailID
         FROM Email Email_1
         WHERE (EntryID = @entryID)))";
            this._commandCollection[17].CommandType = global::System.Data.CommandType.Text;
            // Index 0 feeds all three @entryID occurrences above, including the two inside the
            // hash subquery.
            global::System.Data.SQLite.SQLiteParameter sQLiteParameter35 = new global::System.Data.SQLite.SQLiteParameter();
            sQLiteParameter35.ParameterName = "@entryID";
            sQLiteParameter35.DbType = global::System.Data.DbType.String;
            sQLiteParameter35.Size = 100;
            sQLiteParameter35.SourceColumn = "EntryID";
            this._commandCollection[17].Parameters.Add(sQLiteParameter35);
        }
        
        /// <summary>
        /// Marked as the default select method for data-source designers. Passing a null entryID
        /// sends NULL, every EntryID comparison fails, and the method returns an empty table rather
        /// than throwing.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Select, true)]
        public virtual ELMDataSet.RelatedEmailsDataTable GetLargeRelatedEmails(string entryID) {
            // Installing the command replaces the adapter's previous SelectCommand, and the
            // parameter value written next stays on that command after the call returns.
            this.Adapter.SelectCommand = this.CommandCollection[0];
            if ((entryID == null)) {
                this.Adapter.SelectCommand.Parameters[0].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.SelectCommand.Parameters[0].Value = ((string)(entryID));
            }
            // A new table on every call means that rows from earlier calls are never merged into
            // the result.
            ELMDataSet.RelatedEmailsDataTable dataTable = new ELMDataSet.RelatedEmailsDataTable();
            this.Adapter.Fill(dataTable);
            return dataTable;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Select, false)]
        public virtual ELMDataSet.RelatedEmailsDataTable GetCustomModelRelatedEmails(string Condition) {
            this.Adapter.SelectCommand = this.CommandCollection[1];
            if ((Condition == null)) {
                this.Adapter.SelectCommand.Parameters[0].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.SelectCommand.Parameters[0].Value = ((string)(Condition));
            }
            ELMDataSet.RelatedEmailsDataTable dataTable = new ELMDataSet.RelatedEmailsDataTable();
            this.Adapter.Fill(dataTable);
            return dataTable;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Select, false)]
        public virtual ELMDataSet.RelatedEmailsDataTable GetMediumRelatedEmails(string entryID) {
            // Same pattern as GetLargeRelatedEmails, but with command 2, the subject match plus
            // the entry email.
            this.Adapter.SelectCommand = this.CommandCollection[2];
            if ((entryID == null)) {
                this.Adapter.SelectCommand.Parameters[0].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.SelectCommand.Parameters[0].Value = ((string)(entryID));
            }
            ELMDataSet.RelatedEmailsDataTable dataTable = new ELMDataSet.RelatedEmailsDataTable();
            this.Adapter.Fill(dataTable);
            return dataTable;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Select, false)]
        public virtual ELMDataSet.RelatedEmailsDataTable GetRelatedEmailsWithAddress(string fromAddress, object ReceivedDateTime) {
            // A null fromAddress is sent as NULL and matches nothing. A null ReceivedDateTime
            // throws ArgumentNullException before any query runs, so the caller must always supply
            // a lower bound.
            this.Adapter.SelectCommand = this.CommandCollection[3];
            if ((fromAddress == null)) {
                this.Adapter.SelectCommand.Parameters[0].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.SelectCommand.Parameters[0].Value = ((string)(fromAddress));
            }
            if ((ReceivedDateTime == null)) {
                throw new global::System.ArgumentNullException("ReceivedDateTime");
            }
            else {
                this.Adapter.SelectCommand.Parameters[1].Value = ((object)(ReceivedDateTime));
            }
            ELMDataSet.RelatedEmailsDataTable dataTable = new ELMDataSet.RelatedEmailsDataTable();
            this.Adapter.Fill(dataTable);
            return dataTable;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Select, false)]
        public virtual ELMDataSet.RelatedEmailsDataTable GetRelatedEmailsWithAddressAndIsReplied(string fromAddress, object isReplied, object ReceivedDateTime) {
            // Both object arguments are required: a null isReplied or ReceivedDateTime throws
            // before Fill, while a null fromAddress only yields an empty table.
            this.Adapter.SelectCommand = this.CommandCollection[4];
            if ((fromAddress == null)) {
                this.Adapter.SelectCommand.Parameters[0].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.SelectCommand.Parameters[0].Value = ((string)(fromAddress));
            }
            if ((isReplied == null)) {
                throw new global::System.ArgumentNullException("isReplied");
            }
            else {
                this.Adapter.SelectCommand.Parameters[1].Value = ((object)(isReplied));
            }
            if ((ReceivedDateTime == null)) {
                throw new global::System.ArgumentNullException("ReceivedDateTime");
            }
            else {
                this.Adapter.SelectCommand.Parameters[2].Value = ((object)(ReceivedDateTime));
            }
            ELMDataSet.RelatedEmailsDataTable dataTable = new ELMDataSet.RelatedEmailsDataTable();
            this.Adapter.Fill(dataTable);
            return dataTable;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Select, false)]
        public virtual ELMDataSet.RelatedEmailsDataTable GetRelatedEmailsWithAddressAndIsUnRead(string fromAddress, object isUnRead, object ReceivedDateTime) {
            // The argument checks run in parameter order, so with both isUnRead and
            // ReceivedDateTime null the exception names isUnRead.
            this.Adapter.SelectCommand = this.CommandCollection[5];
            if ((fromAddress == null)) {
                this.Adapter.SelectCommand.Parameters[0].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.SelectCommand.Parameters[0].Value = ((string)(fromAddress));
            }
            if ((isUnRead == null)) {
                throw new global::System.ArgumentNullException("isUnRead");
            }
            else {
                this.Adapter.SelectCommand.Parameters[1].Value = ((object)(isUnRead));
            }
            if ((ReceivedDateTime == null)) {
                throw new global::System.ArgumentNullException("ReceivedDateTime");
            }
            else {
                this.Adapter.SelectCommand.Parameters[2].Value = ((object)(ReceivedDateTime));
            }
            ELMDataSet.RelatedEmailsDataTable dataTable = new ELMDataSet.RelatedEmailsDataTable();
            this.Adapter.Fill(dataTable);
            return dataTable;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Select, false)]
        public virtual ELMDataSet.RelatedEmailsDataTable GetRelatedEmailsWithCompany(string domain, object ReceivedDateTime) {
            // Unlike the address methods, a null domain throws ArgumentNullException instead of
            // being sent as NULL.
            this.Adapter.SelectCommand = this.CommandCollection[6];
            if ((domain == null)) {
                throw new global::System.ArgumentNullException("domain");
            }
            else {
                this.Adapter.SelectCommand.Parameters[0].Value = ((string)(domain));
            }
            if ((ReceivedDateTime == null)) {
                throw new global::System.ArgumentNullException("ReceivedDateTime");
            }
            else {
                this.Adapter.SelectCommand.Parameters[1].Value = ((object)(ReceivedDateTime));
            }
            ELMDataSet.RelatedEmailsDataTable dataTable = new ELMDataSet.RelatedEmailsDataTable();
            this.Adapter.Fill(dataTable);
            return dataTable;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Select, false)]
        public virtual ELMDataSet.RelatedEmailsDataTable GetRelatedEmailsWithCompanyAndIsReplied(string domain, object ReceivedDateTime, object isReplied) {
            // The arguments arrive as domain, ReceivedDateTime, isReplied, the same order as the
            // parameter indexes 0, 1 and 2 of command 7; each one throws when null.
            this.Adapter.SelectCommand = this.CommandCollection[7];
            if ((domain == null)) {
                throw new global::System.ArgumentNullException("domain");
            }
            else {
                this.Adapter.SelectCommand.Parameters[0].Value = ((string)(domain));
            }
            if ((ReceivedDateTime == null)) {
                throw new global::System.ArgumentNullException("ReceivedDateTime");
            }
            else {
                this.Adapter.SelectCommand.Parameters[1].Value = ((object)(ReceivedDateTime));
            }
            if ((isReplied == null)) {
                throw new global::System.ArgumentNullException("isReplied");
            }
            else {
                this.Adapter.SelectCommand.Parameters[2].Value = ((object)(isReplied));
            }
            ELMDataSet.RelatedEmailsDataTable dataTable = new ELMDataSet.RelatedEmailsDataTable();
            this.Adapter.Fill(dataTable);
            return dataTable;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Select, false)]
        public virtual ELMDataSet.RelatedEmailsDataTable GetRelatedEmailsWithCompanyAndIsUnRead(string domain, object ReceivedDateTime, object isUnRead) {
            // The arguments arrive as domain, ReceivedDateTime, isUnRead, matching indexes 0, 1
            // and 2 of command 8; each one throws when null.
            this.Adapter.SelectCommand = this.CommandCollection[8];
            if ((domain == null)) {
                throw new global::System.ArgumentNullException("domain");
            }
            else {
                this.Adapter.SelectCommand.Parameters[0].Value = ((string)(domain));
            }
            if ((ReceivedDateTime == null)) {
                throw new global::System.ArgumentNullException("ReceivedDateTime");
            }
            else {
                this.Adapter.SelectCommand.Parameters[1].Value = ((object)(ReceivedDateTime));
            }
            if ((isUnRead == null)) {
                throw new global::System.ArgumentNullException("isUnRead");
            }
            else {
                this.Adapter.SelectCommand.Parameters[2].Value = ((object)(isUnRead));
            }
            ELMDataSet.RelatedEmailsDataTable dataTable = new ELMDataSet.RelatedEmailsDataTable();
            this.Adapter.Fill(dataTable);
            return dataTable;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Select, false)]
        public virtual ELMDataSet.RelatedEmailsDataTable GetRelatedEmailsWithPowerQueue(System.Nullable<int> ReceivedDateTime) {
            this.Adapter.SelectCommand = this.CommandCollection[9];
            // A ReceivedDateTime with no value is sent as NULL, so no received time passes the >=
            // test and the result holds no rows.
            if ((ReceivedDateTime.HasValue == true)) {
                this.Adapter.SelectCommand.Parameters[0].Value = ((int)(ReceivedDateTime.Value));
            }
            else {
                this.Adapter.SelectCommand.Parameters[0].Value = global::System.DBNull.Value;
            }
            ELMDataSet.RelatedEmailsDataTable dataTable = new ELMDataSet.RelatedEmailsDataTable();
            this.Adapter.Fill(dataTable);
            return dataTable;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Select, false)]
        public virtual ELMDataSet.RelatedEmailsDataTable GetRelatedEmailsWithPowerQueueAndIsReplied(int IsReplied, int ReceivedDateTime) {
            // Both arguments are plain ints, so there is no null case. Index 0 takes the flag and
            // index 1 the time, matching the order the parameters were added to command 10.
            this.Adapter.SelectCommand = this.CommandCollection[10];
            this.Adapter.SelectCommand.Parameters[0].Value = ((int)(IsReplied));
            this.Adapter.SelectCommand.Parameters[1].Value = ((int)(ReceivedDateTime));
            ELMDataSet.RelatedEmailsDataTable dataTable = new ELMDataSet.RelatedEmailsDataTable();
            this.Adapter.Fill(dataTable);
            return dataTable;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Select, false)]
        public virtual ELMDataSet.RelatedEmailsDataTable GetRelatedEmailsWithPowerQueueAndIsUnRead(int IsUnRead, int ReceivedDateTime) {
            // Same as the replied variant, but with command 11 and the isUnRead flag at index 0.
            this.Adapter.SelectCommand = this.CommandCollection[11];
            this.Adapter.SelectCommand.Parameters[0].Value = ((int)(IsUnRead));
            this.Adapter.SelectCommand.Parameters[1].Value = ((int)(ReceivedDateTime));
            ELMDataSet.RelatedEmailsDataTable dataTable = new ELMDataSet.RelatedEmailsDataTable();
            this.Adapter.Fill(dataTable);
            return dataTable;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Select, false)]
        public virtual ELMDataSet.RelatedEmailsDataTable GetRelatedEmailsWithQueueID(System.Nullable<int> queueid, object ReceivedDateTime) {
            this.Adapter.SelectCommand = this.CommandCollection[12];
            // A missing queueid is sent as NULL, which selects no queue members, while a null
            // ReceivedDateTime throws before the query runs.
            if ((queueid.HasValue == true)) {
                this.Adapter.SelectCommand.Parameters[0].Value = ((int)(queueid.Value));
            }
            else {
                this.Adapter.SelectCommand.Parameters[0].Value = global::System.DBNull.Value;
            }
            if ((ReceivedDateTime == null)) {
                throw new global::System.ArgumentNullException("ReceivedDateTime");
            }
            else {
                this.Adapter.SelectCommand.Parameters[1].Value = ((object)(ReceivedDateTime));
            }
            ELMDataSet.RelatedEmailsDataTable dataTable = new ELMDataSet.RelatedEmailsDataTable();
            this.Adapter.Fill(dataTable);
            return dataTable;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Select, false)]
        public virtual ELMDataSet.RelatedEmailsDataTable GetRelatedEmailsWithQueueIDAndIsRplied(System.Nullable<int> queueid, object isReplied, object ReceivedDateTime) {
            // Arguments are written to indexes 0, 1 and 2 in the order queueid, isReplied,
            // ReceivedDateTime; the two object arguments throw when null.
            this.Adapter.SelectCommand = this.CommandCollection[13];
            if ((queueid.HasValue == true)) {
                this.Adapter.SelectCommand.Parameters[0].Value = ((int)(queueid.Value));
            }
            else {
                this.Adapter.SelectCommand.Parameters[0].Value = global::System.DBNull.Value;
            }
            if ((isReplied == null)) {
                throw new global::System.ArgumentNullException("isReplied");
            }
            else {
                this.Adapter.SelectCommand.Parameters[1].Value = ((object)(isReplied));
            }
            if ((ReceivedDateTime == null)) {
                throw new global::System.ArgumentNullException("ReceivedDateTime");
            }
            else {
                this.Adapter.SelectCommand.Parameters[2].Value = ((object)(ReceivedDateTime));
            }
            ELMDataSet.RelatedEmailsDataTable dataTable = new ELMDataSet.RelatedEmailsDataTable();
            this.Adapter.Fill(dataTable);
            return dataTable;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Select, false)]
        public virtual ELMDataSet.RelatedEmailsDataTable GetRelatedEmailsWithQueueIDAndIsUnRead(System.Nullable<int> queueid, object isUnRead, object ReceivedDateTime) {
            // Arguments are written to indexes 0, 1 and 2 in the order queueid, isUnRead,
            // ReceivedDateTime; the two object arguments throw when null.
            this.Adapter.SelectCommand = this.CommandCollection[14];
            if ((queueid.HasValue == true)) {
                this.Adapter.SelectCommand.Parameters[0].Value = ((int)(queueid.Value));
            }
            else {
                this.Adapter.SelectCommand.Parameters[0].Value = global::System.DBNull.Value;
            }
            if ((isUnRead == null)) {
                throw new global::System.ArgumentNullException("isUnRead");
            }
            else {
                this.Adapter.SelectCommand.Parameters[1].Value = ((object)(isUnRead));
            }
            if ((ReceivedDateTime == null)) {
                throw new global::System.ArgumentNullException("ReceivedDateTime");
            }
            else {
                this.Adapter.SelectCommand.Parameters[2].Value = ((object)(ReceivedDateTime));
            }
            ELMDataSet.RelatedEmailsDataTable dataTable = new ELMDataSet.RelatedEmailsDataTable();
            this.Adapter.Fill(dataTable);
            return dataTable;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Select, false)]
        public virtual ELMDataSet.RelatedEmailsDataTable GetRelatedEmailWithEmailID(long emailID) {
            // A long always has a value, so there is no null branch; an EmailID with no row gives
            // an empty table.
            this.Adapter.SelectCommand = this.CommandCollection[15];
            this.Adapter.SelectCommand.Parameters[0].Value = ((long)(emailID));
            ELMDataSet.RelatedEmailsDataTable dataTable = new ELMDataSet.RelatedEmailsDataTable();
            this.Adapter.Fill(dataTable);
            return dataTable;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Select, false)]
        public virtual ELMDataSet.RelatedEmailsDataTable GetRelatedEmailWithEntryID(string entryID) {
            // A null entryID is sent as NULL and yields an empty table; otherwise the result holds
            // every email with that exact EntryID.
            this.Adapter.SelectCommand = this.CommandCollection[16];
            if ((entryID == null)) {
                this.Adapter.SelectCommand.Parameters[0].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.SelectCommand.Parameters[0].Value = ((string)(entryID));
            }
            ELMDataSet.RelatedEmailsDataTable dataTable = new ELMDataSet.RelatedEmailsDataTable();
            this.Adapter.Fill(dataTable);
            return dataTable;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Select, false)]
        public virtual ELMDataSet.RelatedEmailsDataTable GetSmailRelatedEmails(string entryID) {
            // Uses command 17, the entry email plus emails sharing its aemType 0 content hash; a
            // null entryID yields an empty table.
            this.Adapter.SelectCommand = this.CommandCollection[17];
            if ((entryID == null)) {
                this.Adapter.SelectCommand.Parameters[0].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.SelectCommand.Parameters[0].Value = ((string)(entryID));
            }
            ELMDataSet.RelatedEmailsDataTable dataTable = new ELMDataSet.RelatedEmailsDataTable();
            this.Adapter.Fill(dataTable);
            return dataTable;
        }
    }
}

#pragma warning restore 1591
