/*
 * Keeps a game's SQLite database in a private temporary working file and runs every read and write
 * against that copy. Loading copies a chosen file over the working copy, and saving copies the
 * working copy back out, so edits reach disk only on save. Each query method opens a short-lived
 * connection of its own unless a connection has been checked out with CreateConnection, in which
 * case all queries share that one until it is disposed. Grid edits go back through UpdateTable,
 * which builds an INSERT, UPDATE or DELETE for each changed row. ImageThumbnail reads image blobs
 * through the same query path.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text;
using Card_Builder.Utilities;

namespace Card_Builder {

    /// <summary>
    /// Owns the working database file and deletes it on dispose or finalization, so callers should
    /// dispose each instance once they are done with it.
    /// </summary>
    public class GameData : IDisposable {
        /// <summary>
        /// Extension for saved game files; nothing in this class checks or appends it.
        /// </summary>
        public static readonly string DefaultFileExtension = ".ppgame";

        #region Public Members

        #region Pre-made Queries

        /// <summary>
        /// Bundles SQL text with its parameters; the text is read-only but the parameter sequence
        /// can be replaced after construction.
        /// </summary>
        public class Query {
            public readonly string QueryText;
            public IEnumerable<QueryParameter> Parameters;

            public Query(string QueryText, params QueryParameter[] Parameters) {
                this.QueryText = QueryText;
                this.Parameters = Parameters;
            }
        }

        /// <summary>
        /// One named query parameter; the constructors only set the optional fields they are given.
        /// </summary>
        public class QueryParameter {
            public readonly string Name;
            public readonly object Value;
            public readonly DbType? Type;
            /// <summary>
            /// Zero means no size was given, and AddParams then leaves the provider's size alone;
            /// likewise a null Type leaves the provider to infer the type from Value.
            /// </summary>
            public readonly int Size;

            public QueryParameter(string Name, object Value) {
                this.Name = Name;
                this.Value = Value;
            }

            public QueryParameter(string Name, object Value, DbType Type) {
                this.Name = Name;
                this.Value = Value;
                this.Type = Type;
            }

            public QueryParameter(string Name, object Value, DbType Type, int Size) {
                this.Name = Name;
                this.Value = Value;
                this.Type = Type;
                this.Size = Size;
            }
        }

        #endregion

        #region Constructors / Destructor

        /// <summary>
        /// GetTempFileName creates an empty file under a unique name, and the bundled default
        /// database is then written over it, so a new instance starts from that default schema and
        /// data.
        /// </summary>
        public GameData() {
            editFilename = Path.GetTempFileName();
            try {
                File.WriteAllBytes(editFilename, Properties.Resources.DefaultDatabaseFile);
            } catch { throw; }
        }

        /// <summary>
        /// The finalizer runs the same cleanup as Dispose, which deletes the working file.
        /// </summary>
        ~GameData() { Dispose(false); }

        #endregion

        #region Methods

        #region File

        /// <summary>
        /// Overwrites the working copy with the given file; the source file itself is never opened
        /// by SQLite, so it stays untouched until SaveToFile targets it.
        /// </summary>
        public void LoadFromFile(string Filename) {
            if (!File.Exists(Filename))
                throw new InvalidOperationException("File not found.");
            try {
                File.Copy(Filename, editFilename, true);
            } catch { throw; }
        }

        /// <summary>
        /// Copies the working database out, replacing any existing file at Filename.
        /// </summary>
        public void SaveToFile(string Filename) {
            try {
                File.Copy(editFilename, Filename, true);
            } catch { throw; }
        }

        #endregion

        #region Connections

        #region Connection Type

        /// <summary>
        /// A checked-out connection: while it occupies its GameData's slot, every query method of
        /// that GameData runs on it instead of opening a new one.
        /// </summary>
        public class Connection : IDisposable {
            GameData gameData;

            /// <summary>
            /// Reached directly by the query methods, which take the underlying connection from the
            /// checked-out wrapper.
            /// </summary>
            internal SQLiteConnection connection { get; private set; }

            internal Connection(GameData data, SQLiteConnection connection) {
                this.connection = connection;
                this.gameData = data;
            }

            ~Connection() { Dispose(false); }

            public void Dispose() {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// The flag is ignored, so disposing and finalizing both clear the slot and close the
            /// wrapped connection.
            /// </summary>
            protected virtual void Dispose(bool Disposing) {
                // Clears the checked-out slot first, if it still holds this connection, so later
                // calls go back to opening a short-lived connection each.
                if (gameData.checkedOutConnection == this)
                    gameData.checkedOutConnection = null;
                // Closes the underlying SQLite connection whether or not this wrapper still held
                // the slot.
                connection.Dispose();
            }
        }

        /// <summary>
        /// Stores the new wrapper as the checked-out connection before returning it; calling this
        /// again replaces the slot, and disposing the earlier wrapper then leaves the newer one in
        /// place. Use it in a using block so the slot is cleared afterwards.
        /// </summary>
        public Connection CreateConnection() { return checkedOutConnection = new Connection(this, OpenSqliteConnection()); }

        #endregion

        #endregion

        #region Query Execution

        /// <summary>
        /// Always names the working copy, never the file that was loaded or saved.
        /// </summary>
        string ConnectionString { get { return String.Format("Data Source={0}; Version=3;", editFilename); } }

        #region Query Setup

        /// <summary>
        /// Copies each QueryParameter onto a provider parameter; an empty sequence adds nothing.
        /// </summary>
        void AddParams(SQLiteCommand Command, IEnumerable<QueryParameter> Parameters) {
            foreach (var param in Parameters) {
                var p = Command.CreateParameter();
                p.Command = Command;
                p.ParameterName = param.Name;
                p.Value = param.Value;
                // Only a positive size is applied; the default zero means unset.
                if (param.Size > 0)
                    p.Size = param.Size;
                if (param.Type.HasValue)
                    p.DbType = param.Type.Value;
                Command.Parameters.Add(p);
            }
        }

        #endregion

        #region Query Results

        /// <summary>
        /// Returns the first column of the first row, which under ADO.NET is null when there are no
        /// rows and DBNull when the value is SQL NULL.
        /// </summary>
        public object ExecuteScalar(string QueryText, params QueryParameter[] Parameters) {
            try {
                // With no checked-out connection, a connection is opened and closed around this
                // one command.
                if (checkedOutConnection == null) {
                    using (SQLiteConnection connection = OpenSqliteConnection()) {
                        using (SQLiteCommand command = new SQLiteCommand(QueryText, connection)) {
                            AddParams(command, Parameters);
                            return command.ExecuteScalar();
                        }
                    }
                } else {
                    // The shared connection is not disposed here; its lifetime belongs to the
                    // Connection wrapper.
                    SQLiteConnection connection = checkedOutConnection.connection;
                    using (SQLiteCommand command = new SQLiteCommand(QueryText, connection)) {
                        AddParams(command, Parameters);
                        return command.ExecuteScalar();
                    }
                }
            } catch { throw; }
        }

        /// <summary>
        /// Returns the reader's schema table, which has one row describing each column of the table
        /// rather than the table's own rows.
        /// </summary>
        public DataTable ExecuteTableSchema(string TableName) {
            string QueryText = "SELECT * FROM " + HelperFunctions.AddTableBrackets(TableName);
            try {
                if (checkedOutConnection == null)
                    using (var connection = OpenSqliteConnection()) {
                        using (SQLiteCommand command = new SQLiteCommand(QueryText, connection)) {
                            // SchemaOnly asks only for column metadata, so no row data is read.
                            using (var reader = command.ExecuteReader(CommandBehavior.SchemaOnly)) {
                                return reader.GetSchemaTable();
                            }
                        }
                    }
                else {
                    SQLiteConnection connection = checkedOutConnection.connection;
                    using (SQLiteCommand command = new SQLiteCommand(QueryText, connection)) {
                        using (var reader = command.ExecuteReader(CommandBehavior.SchemaOnly)) {
                            return reader.GetSchemaTable();
                        }
                    }
                }
            } catch { throw; }
        }

        public ColumnCollection ExecuteColumnData(string TableName) {
            var Result = new ColumnCollection(TableName);
            DataTable table;
            try {
                // The table name is bracketed here, so callers passing an already bracketed name
                // get it bracketed again by the helper.
                table = ExecuteTable("PRAGMA table_info(" + HelperFunctions.AddTableBrackets(TableName) + ");");
            } catch {
                return Result;
            }
            // Note that the correct tables should already be in the order they would be displayed by default, because of the fact we're basing it off the primary design.
            foreach (DataRow r in table.Rows) {
                string name = Convert.ToString(r["name"]);
                string sqlType = Convert.ToString(r["type"]);
                // The declared SQL type text is mapped to a .NET type, and string columns have
                // their stored default passed through StripMetaDefaultValue.
                Type type = HelperFunctions.TypeFromSqlType(sqlType);
                object defaultObj = r["dflt_value"];
                if (type == typeof(string))
                    defaultObj = HelperFunctions.StripMetaDefaultValue(Convert.ToString(defaultObj));
                if (defaultObj == DBNull.Value)
                    defaultObj = null;
                // The pk field is 0 for non-key columns and nonzero for key columns, so any
                // nonzero value marks the column as part of the key.
                bool isPrimaryKey = Convert.ToBoolean(r["pk"]);
                Result[name] = new ColumnData(TableName, name, name, null, isPrimaryKey, sqlType, type, defaultObj);
            }
            return Result;
        }

        /// <summary>
        /// Returns the affected-row count and raises OnNonQuery after each successful command; a
        /// failing command raises nothing.
        /// </summary>
        public int ExecuteNonQuery(string QueryText, params QueryParameter[] Parameters) {
            try {
                if (checkedOutConnection == null) {
                    using (SQLiteConnection connection = OpenSqliteConnection()) {
                        using (SQLiteCommand command = new SQLiteCommand(QueryText, connection)) {
                            AddParams(command, Parameters);
                            var result = command.ExecuteNonQuery();
                            // Handlers run synchronously while the short-lived connection is still
                            // open; queries they run open their own connection unless one is
                            // checked out.
                            if (OnNonQuery != null)
                                OnNonQuery(this, EventArgs.Empty);
                            return result;
                        }
                    }
                } else {
                    SQLiteConnection connection = checkedOutConnection.connection;
                    using (SQLiteCommand command = new SQLiteCommand(QueryText, connection)) {
                        AddParams(command, Parameters);
                        var result = command.ExecuteNonQuery();
                        if (OnNonQuery != null)
                            OnNonQuery(this, EventArgs.Empty);
                        return result;
                    }
                }
            } catch { throw; }
        }

        /// <summary>
        /// Works only on a checked-out connection, because the returned reader needs its connection
        /// to stay open after this method returns; a short-lived connection would be closed by
        /// then. Read the result fully before disposing the Connection.
        /// </summary>
        public IReadData ExecuteReader(string QueryText, params QueryParameter[] Parameters) {
            try {
                if (checkedOutConnection == null) {
                    throw new InvalidOperationException("ExecuteReader can only be called using an established connection.");
                }
                SQLiteConnection connection = checkedOutConnection.connection;
                using (SQLiteCommand command = new SQLiteCommand(QueryText, connection)) {
                    AddParams(command, Parameters);
                    // The wrapper is created before the command's using block ends and disposes
                    // the command.
                    return new SqliteDataRecordWrapper(command.ExecuteReader());
                }
            } catch { throw; }
        }

        /// <summary>
        /// ExecuteDisplayTable will load a table identical to what the ExecuteQuery method would do, except any blobs will be replaced by nulls.  This allows a table to be rendered without actually loading any image data.
        /// </summary>
        /// <param name="FullTableName"></param>
        /// <param name="Table"></param>
        /// <param name="Columns"></param>
        /// <param name="SelectString"></param>
        /// <param name="Params"></param>
        public void ExecuteDisplayTable(string FullTableName, out DataTable Table, out ColumnCollection Columns, string SelectString = null, params QueryParameter[] Params) {
            // Column data is read first because the display query is built from it.
            ColumnCollection cols = ExecuteColumnData(HelperFunctions.AddTableBrackets(FullTableName));
            List<QueryParameter> paramList = Params != null ? new List<QueryParameter>(Params) : new List<QueryParameter>();
            // The empty lambda fills the optional OnSchemaSet slot so the parameter array can
            // follow; a caller-supplied SelectString replaces the generated query completely.
            Table = ExecuteTable(SelectString ?? GetDisplayViewString(HelperFunctions.AddTableBrackets(FullTableName), cols, paramList), t => { }, paramList.ToArray());
            Columns = cols;
        }

        /// <summary>
        /// Builds a SELECT naming every column and replacing image columns with NULL blobs under
        /// their own names. Example: columns Name and an image column Art on table Cards give
        /// SELECT Name, CAST(NULL AS BLOB) AS Art FROM Cards, with each name passed through
        /// AddTableBrackets. The Parameters list is not read.
        /// </summary>
        static string GetDisplayViewString(string FullTableName, ColumnCollection Columns, IList<QueryParameter> Parameters) {
            StringBuilder str = new StringBuilder();
            str.Append("SELECT ");
            if (Columns.Count > 0) {
                bool first = true;
                foreach (var col in Columns) {
                    if (first) {
                        first = false;
                    } else {
                        str.Append(", ");

                    }
                    // Casting NULL to BLOB keeps the column in the result, so the grid still shows
                    // it, while no image bytes are loaded.
                    if (col.IsImageColumn) {
                        str.Append("CAST(NULL AS BLOB) AS ");
                    }
                    str.Append(HelperFunctions.AddTableBrackets(col.DisplayName));
                }
            } else {
                str.Append("*");
            }
            str.Append(" FROM ");
            str.Append(FullTableName);
            return str.ToString();
        }

        /// <summary>
        /// Loads one result set into a DataTable; the returned table still belongs to the DataSet
        /// created here.
        /// </summary>
        public DataTable ExecuteTable(string QueryText, Action<DataTable> OnSchemaSet = null, params QueryParameter[] Parameters) {
            try {
                if (checkedOutConnection == null) {
                    using (SQLiteConnection connection = OpenSqliteConnection()) {
                        using (SQLiteCommand command = new SQLiteCommand(QueryText, connection)) {
                            AddParams(command, Parameters);
                            using (var adapt = new SQLiteDataAdapter(command)) {
                                var set = new DataSet();
                                // FillSchema first builds the table's columns and keys from the
                                // source, so OnSchemaSet can adjust them before any rows arrive.
                                adapt.FillSchema(set, SchemaType.Source);
                                if (OnSchemaSet != null) {
                                    OnSchemaSet(set.Tables[0]);
                                }
                                // Constraints from the source schema are turned off before
                                // filling, so rows such as NULL-cast image columns do not make
                                // Fill throw.
                                set.EnforceConstraints = false;
                                adapt.Fill(set);
                                // Only the first table is returned; any further result sets from
                                // the query are dropped.
                                return set.Tables[0];
                            }
                        }
                    }
                } else {
                    SQLiteConnection connection = checkedOutConnection.connection;
                    using (SQLiteCommand command = new SQLiteCommand(QueryText, connection)) {
                        AddParams(command, Parameters);
                        using (var adapt = new SQLiteDataAdapter(command)) {
                            var set = new DataSet();
                            adapt.FillSchema(set, SchemaType.Source);
                            if (OnSchemaSet != null) {
                                OnSchemaSet(set.Tables[0]);
                            }
                            set.EnforceConstraints = false;
                            adapt.Fill(set);
                            return set.Tables[0];
                        }
                    }
                }
            } catch { throw; }
        }

        /// <summary>
        /// Unlike ExecuteTable, no schema is loaded first, so column types come only from the data
        /// read, with one table per result set.
        /// </summary>
        public DataSet ExecuteSet(string QueryText, params QueryParameter[] Parameters) {
            try {
                if (checkedOutConnection == null) {
                    using (SQLiteConnection connection = OpenSqliteConnection()) {
                        using (SQLiteCommand command = new SQLiteCommand(QueryText, connection)) {
                            AddParams(command, Parameters);
                            using (var adapt = new SQLiteDataAdapter(command)) {
                                var set = new DataSet();
                                // Constraints are off here too, so filling does not fail on key or
                                // null rules.
                                set.EnforceConstraints = false;
                                adapt.Fill(set);
                                return set;
                            }
                        }
                    }
                } else {
                    SQLiteConnection connection = checkedOutConnection.connection;
                    using (SQLiteCommand command = new SQLiteCommand(QueryText, connection)) {
                        AddParams(command, Parameters);
                        using (var adapt = new SQLiteDataAdapter(command)) {
                            var set = new DataSet();
                            set.EnforceConstraints = false;
                            adapt.Fill(set);
                            return set;
                        }
                    }
                }
            } catch { throw; }
        }

        #endregion

        #region Update Results

        /// <summary>
        /// Saves changes with commands that SQLiteCommandBuilder generates from a SELECT over the
        /// same table.
        /// </summary>
        int UpdateData(SQLiteConnection connection, DataTable Table, string SelectQuery) {
            using (var adap = new SQLiteDataAdapter(SelectQuery, connection)) {
                using (var builder = new SQLiteCommandBuilder(adap)) {
                    // The builder's commands are set explicitly on the adapter before Update runs.
                    adap.InsertCommand = builder.GetInsertCommand();
                    adap.UpdateCommand = builder.GetUpdateCommand();
                    adap.DeleteCommand = builder.GetDeleteCommand();
                    return adap.Update(Table);
                }
            }
        }

        /// <summary>
        /// Sends each changed row as its own INSERT, UPDATE or DELETE built from the column data,
        /// then marks the rows as saved. Returns the total number of affected rows.
        /// </summary>
        int UpdateData(SQLiteConnection connection, DataTable Table, ColumnCollection TableSchema, bool SelectivelyUpdateImages) {
            // This way allows us to avoid SQLite's commandbuilder.

            int result = 0;
            foreach (DataRow row in Table.Rows) {
                var state = row.RowState;
                // Unchanged and detached rows fall through with no command.
                switch (state) {
                    case DataRowState.Added:
                        result += InsertDataRow(connection, TableSchema, row);
                        break;
                    // Deleted rows have no current values, so DeleteDataRow reads only the
                    // original key.
                    case DataRowState.Deleted:
                        result += DeleteDataRow(connection, TableSchema, row);
                        break;
                    case DataRowState.Modified:
                        result += UpdateDataRow(connection, TableSchema, row, SelectivelyUpdateImages);
                        break;
                }
            }
            // Row by row: DataTable.AcceptChanges resets every view of the table, and Mono's
            // DataGridView does not survive that reset while it is committing the cell that
            // started this update.
            foreach (DataRow row in Table.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Unchanged).ToList())
                row.AcceptChanges();
            // The result totals the affected-row counts of all statements; it is not a count of
            // rows visited.
            return result;
        }

        /// <summary>
        /// Writes the table's pending changes and raises OnNonQuery once for the whole batch, after
        /// the rows have been accepted; on an exception no event is raised and rows already
        /// processed keep their changed state.
        /// </summary>
        public int UpdateTable(ColumnCollection TableSchema, DataTable Table, bool SelectivelyUpdateImages) {
            try {
                if (checkedOutConnection == null) {
                    using (SQLiteConnection connection = OpenSqliteConnection()) {
                        var result = UpdateData(connection, Table, TableSchema, SelectivelyUpdateImages);
                        // Raised while the short-lived connection is still open, after all rows
                        // are written.
                        if (OnNonQuery != null)
                            OnNonQuery(this, EventArgs.Empty);
                        return result;
                    }
                } else {
                    SQLiteConnection connection = checkedOutConnection.connection;
                    var result = UpdateData(connection, Table, TableSchema, SelectivelyUpdateImages);
                    if (OnNonQuery != null)
                        OnNonQuery(this, EventArgs.Empty);
                    return result;
                }
            } catch { throw; }
        }

        int UpdateDataRow(SQLiteConnection Connection, ColumnCollection TableSchema, DataRow Row, bool SelectivelyUpdateImages) {
            using (var cmd = new SQLiteCommand()) {
                cmd.Connection = Connection;
                var builder = new StringBuilder();
                builder.Append("UPDATE " + HelperFunctions.AddTableBrackets(TableSchema.FullTableName));
                builder.Append(" SET ");
                int added = 0;
                foreach (var col in TableSchema) {
                    if (!col.IsPrimaryKey) {
                        // With selective updating, an image column still NULL from the display
                        // view is left out so the stored image is kept, and a zero-length byte
                        // array is replaced by null so NULL is written and the image is cleared.
                        if (SelectivelyUpdateImages && col.IsImageColumn) {
                            var data = Row[col.DisplayName];
                            if (data == null || data == DBNull.Value)
                                continue;
                            else if (data is byte[] && ((byte[])data).Length == 0)
                                Row[col.DisplayName] = null;
                        }
                        if (added > 0)
                            builder.Append(" , ");
                        builder.Append(HelperFunctions.AddTableBrackets(col.DisplayName));
                        builder.Append(" = ");
                        // The counter only grows for included columns, so the placeholder names
                        // stay contiguous from param0.
                        builder.Append("@param" + added);
                        var param = cmd.CreateParameter();
                        param.ParameterName = "param" + added;
                        param.Value = Row[col.DisplayName];
                        cmd.Parameters.Add(param);
                        // After its value is captured in the parameter, the image column is set
                        // back to null, so the row again holds no image data, as the display view
                        // loads it.
                        if (SelectivelyUpdateImages && col.IsImageColumn) {
                            Row[col.DisplayName] = null;
                        }
                        added++;
                    }
                }
                // build where
                builder.Append(" WHERE ");
                // Uses a single primary key column from the column data for the WHERE clause.
                builder.Append(HelperFunctions.AddTableBrackets(TableSchema.PrimaryKeyColumn.DisplayName));
                builder.Append(" = @KeyCol");
                cmd.CommandText = builder.ToString();
                var whereParam = cmd.CreateParameter();
                whereParam.ParameterName = "KeyCol";
                // Uses the key value the row was loaded with, so a row whose key was edited in the
                // grid still updates its own stored row.
                whereParam.Value = Row[TableSchema.PrimaryKeyColumn.DisplayName, DataRowVersion.Original];
                cmd.Parameters.Add(whereParam);

                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Inserts every non-key column so SQLite assigns the key, then writes the new rowid back
        /// into the row's key column.
        /// </summary>
        int InsertDataRow(SQLiteConnection Connection, ColumnCollection TableSchema, DataRow Row) {
            using (var cmd = new SQLiteCommand()) {
                cmd.Connection = Connection;
                var builder = new StringBuilder();
                builder.Append("INSERT INTO  " + HelperFunctions.AddTableBrackets(TableSchema.FullTableName) + " ");
                var cols = new StringBuilder("(");
                var values = new StringBuilder(" VALUES (");
                int added = 0;
                foreach (var col in TableSchema) {
                    // Key columns are skipped here, so a key value typed into a new row is not
                    // sent.
                    if (!col.IsPrimaryKey) {
                        if (added > 0) {
                            cols.Append(" , ");
                            values.Append(" , ");
                        }
                        cols.Append(HelperFunctions.AddTableBrackets(col.DisplayName));
                        values.Append("@param" + added);
                        var param = cmd.CreateParameter();
                        param.ParameterName = "param" + added;
                        param.Value = Row[col.DisplayName];
                        cmd.Parameters.Add(param);
                        added++;
                    }
                }
                cols.Append(") ");
                values.Append("); ");
                cmd.CommandText = builder.ToString() + cols.ToString() + values.ToString();
                // The count from the INSERT is returned, not from the rowid lookup that follows.
                var rValue = cmd.ExecuteNonQuery();
                using (var getCmd = new SQLiteCommand()) {
                    getCmd.Connection = Connection;
                    // last_insert_rowid is per connection, so it must run on the same connection
                    // as the INSERT to see this row's rowid.
                    getCmd.CommandText = "SELECT last_insert_rowid();";
                    Row[TableSchema.PrimaryKeyColumn.DisplayName] = getCmd.ExecuteScalar();
                }
                return rValue;
            }
        }

        /// <summary>
        /// Deletes the stored row whose key matches the row's original key value.
        /// </summary>
        int DeleteDataRow(SQLiteConnection Connection, ColumnCollection TableSchema, DataRow Row) {
            using (var cmd = new SQLiteCommand()) {
                cmd.Connection = Connection;
                var builder = new StringBuilder();
                builder.Append("DELETE FROM " + HelperFunctions.AddTableBrackets(TableSchema.FullTableName));
                builder.Append(" WHERE ");
                builder.Append(HelperFunctions.AddTableBrackets(TableSchema.PrimaryKeyColumn.DisplayName));
                builder.Append(" = ");
                builder.Append("@KeyValue");

                var param = cmd.CreateParameter();
                param.ParameterName = "KeyValue";
                // A deleted DataRow throws if its current version is read, so the original version
                // is the only way to reach its key.
                param.Value = Row[TableSchema.PrimaryKeyColumn.DisplayName, DataRowVersion.Original];
                cmd.Parameters.Add(param);

                cmd.CommandText = builder.ToString();
                return cmd.ExecuteNonQuery();
            }
        }

        #endregion

        #endregion

        #region Events

        /// <summary>
        /// Raised after ExecuteNonQuery and UpdateTable complete, on the calling thread; no other
        /// method here raises it.
        /// </summary>
        public event EventHandler OnNonQuery;

        #endregion

        #region IDisposable

        /// <summary>
        /// Both disposing and finalizing delete the working file; the checked-out connection, if
        /// any, is not closed here.
        /// </summary>
        protected virtual void Dispose(bool Disposing) {
            if (_disposed)
                return;
            try {
                // Any failure to delete is ignored, and the instance still counts as disposed.
                File.Delete(editFilename);
            } catch {
                // Don't care
            }
            // Set after the delete attempt, so later calls to Dispose do nothing.
            _disposed = true;
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
        #endregion

        #endregion

        #region Private Members
        /// <summary>
        /// Guards the cleanup so Dispose and the finalizer run it at most once.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// Path of the temporary working database that every connection string points to.
        /// </summary>
        private string editFilename;
        /// <summary>
        /// The connection shared by all queries while it is set; null means each call opens its
        /// own.
        /// </summary>
        private Connection checkedOutConnection;
        #endregion

        #region Private Methods

        /// <summary>
        /// Opens a new connection to the working copy; the caller owns it and must dispose it.
        /// </summary>
        private SQLiteConnection OpenSqliteConnection() {
            try {
                SQLiteConnection Connection = new SQLiteConnection(ConnectionString);
                Connection.Open();
                return Connection;
            } catch { throw; }
        }
        #endregion
    }

    /// <summary>
    /// Names of the table and columns holding full images and thumbnails by integer ID.
    /// </summary>
    public static class ImageThumbnail {
        public const string MetaTableName = "PPSys_ImageThumbs";
        public const string IDColumn = "ID";
        public const string MainImageColumn = "MainImage";
        public const string ThumbnailColumn = "Thumbnail";

        /// <summary>
        /// Returns the full image stored under ID, or null when no row matches or the value is not
        /// a byte array, such as a NULL column coming back as DBNull.
        /// </summary>
        public static byte[] GetMainImage(GameData Data, int ID) {
            var returnObj = Data.ExecuteScalar(
                "SELECT " + HelperFunctions.AddTableBrackets(MainImageColumn) + " " +
                "FROM " + HelperFunctions.AddTableBrackets(MetaTableName) + " " +
                "WHERE " + HelperFunctions.AddTableBrackets(IDColumn) + " = @ID",
                new GameData.QueryParameter(IDColumn, ID)
                );
            // The as cast turns a missing row's null and a NULL column's DBNull into null.
            return returnObj as byte[];
        }

        /// <summary>
        /// Same lookup as GetMainImage, reading the Thumbnail column instead.
        /// </summary>
        public static byte[] GetThumbnail(GameData Data, int ID) {
            var returnObj = Data.ExecuteScalar(
                "SELECT " + HelperFunctions.AddTableBrackets(ThumbnailColumn) + " " +
                "FROM " + HelperFunctions.AddTableBrackets(MetaTableName) + " " +
                "WHERE " + HelperFunctions.AddTableBrackets(IDColumn) + " = @ID",
                new GameData.QueryParameter(IDColumn, ID)
                );
            return returnObj as byte[];
        }
    }
}
