/*
 * Provides a child window for editing user-defined paired data tables stored in the game's SQLite
 * database. A meta table lists each table's ID and user-facing name, and each real table name is
 * that name behind a fixed prefix. The combo box is refilled from the meta table on each root
 * refresh. Choosing an entry rebuilds the grid from the table's columns, keeps their
 * ColumnCollection in the grid's Tag, and hooks row events that write edits straight back through
 * UpdateTable. Static methods create, rename, duplicate and delete tables and columns, and private
 * wrappers call them, then refresh and reselect. Image cells show a fixed icon, and the real bytes
 * are read from the database for tooltips, drags and extraction.
 */
using System;
using System.Windows.Forms;
using Card_Builder.Utilities;
using Card_Builder.Printing_Press;
using static Card_Builder.GameData;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Drawing;
using System.Linq;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.IO;
using Card_Builder.Template_Builder;

namespace Card_Builder.Paired_Data {
	public partial class PairedData : ChildForm {
		/// <summary>
		/// Meta table with one row per paired data table. Its ID and Name columns are reached
		/// through IDColumn and KeyColumn, and Name holds the user-facing table name shown in the
		/// combo box.
		/// </summary>
		public static readonly string MetaTableName = "PPSys_KeyValueTables";
		/// <summary>
		/// Prefix put in front of a user-facing name to get the real table name, so
		/// GetFullTableName("Items", false) returns "PPCustom_PT_Items".
		/// </summary>
		public static readonly string PairedDataNameMangler = "PPCustom_PT_";
		public static readonly string IDColumn = "ID";
		public static readonly string KeyColumn = "Name";

		/// <summary>
		/// These declarations are reused when tables are created and when EditField and
		/// DeleteColumn rebuild a table, so ID and Name keep their key, autoincrement and
		/// uniqueness constraints after a rebuild.
		/// </summary>
		public static readonly string IdDeclaration = "INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT";
		public static readonly string NameDeclaration = "TEXT NOT NULL UNIQUE";

		/// <summary>
		/// With AddTableBrackets true, the prefixed name goes through
		/// HelperFunctions.AddTableBrackets for use inside SQL text. False gives the bare name,
		/// which is what the sqlite_master lookup, ExecuteDisplayTable and the template rename
		/// mappings take.
		/// </summary>
		public static string GetFullTableName(string UserFriendlyName, bool AddTableBrackets = true) {
			if (AddTableBrackets) {
				return HelperFunctions.AddTableBrackets(PairedDataNameMangler + UserFriendlyName);
			} else {
				return PairedDataNameMangler + UserFriendlyName;
			}
		}
		/// <summary>
		/// Last cell the pointer entered, stored as (row, column): X is the row index and Y the
		/// column index. GetRmbColumn and GetRmbCell read it back in that order for the context
		/// menu actions.
		/// </summary>
		private Point LastMousedCell;
		private static readonly Point TooltipPositionOffset = new Point(15, 15);
		/// <summary>
		/// Largest side, in pixels, of images shown in the hover tooltip; extraction keeps the full
		/// size instead.
		/// </summary>
		private const int TooltipSideSize = 200;
		private Ai.Control.ToolTip ImageTooltip;

		public PairedData(PrintingPress Press)
			: base(Press) {
			this.InitializeComponent();
		}

		/// <summary>
		/// Clears the count label and sets up the image tooltip with no animation and no auto
		/// close, so it stays up until ClearTooltip hides it. MainRefreshFunction runs on each root
		/// refresh. The handler returned by RootRefresher.AddDependent for
		/// CbDataChangedRefresher_OnRefresh is attached to the combo box's selection change.
		/// </summary>
		private void PairedData_Load(object sender, EventArgs e) {
			lblDataCount.Text = "";
			ImageTooltip = new Ai.Control.ToolTip();
			ImageTooltip.AnimationSpeed = 0;
			ImageTooltip.EnableAutoClose = false;
			ImageTooltip.Location = Ai.Control.ToolTipLocation.Top;
			RootRefresher.OnRefresh += MainRefreshFunction;
			cbDataType.SelectedIndexChanged += RootRefresher.AddDependent(CbDataChangedRefresher_OnRefresh);
		}

		/// <summary>
		/// Reloads the table list from the meta table, sorted by name. Both DisplayMember and
		/// ValueMember are the Name column, so SelectedValue is the user-facing name that the other
		/// methods pass to GetFullTableName. The ID column is loaded but not bound to anything.
		/// </summary>
		private void MainRefreshFunction(object sender, EventArgs e) {
			using (ControlPersist.Get(cbDataType)) {
				var table = PrintingPress.Game.ExecuteTable("SELECT " + HelperFunctions.AddTableBrackets(IDColumn) + ", " + HelperFunctions.AddTableBrackets(KeyColumn) + " FROM " + HelperFunctions.AddTableBrackets(MetaTableName) + " ORDER BY " + HelperFunctions.AddTableBrackets(KeyColumn));
				cbDataType.DisplayMember = KeyColumn;
				cbDataType.ValueMember = KeyColumn;
				cbDataType.DataSource = table;
			}
		}

		/// <summary>
		/// Rebuilds the grid for the selected table. Any open edit is ended first, so it lands in
		/// the old table before the data source is swapped.
		/// </summary>
		private void CbDataChangedRefresher_OnRefresh(object sender, EventArgs e) {
			using (ControlPersist.Get(dgvTableData, KeyColumn)) {
				dgvTableData.AutoGenerateColumns = false;
				dgvTableData.EndEdit();
				string Key = Convert.ToString(cbDataType.SelectedValue);
				// With no table selected, the grid, its Tag and the table-level controls are
				// reset, so no menu or button can act on a table that is no longer shown.
				if (string.IsNullOrEmpty(Key)) {
					dgvTableData.Columns.Clear();
					dgvTableData.DataSource = null;
					dgvTableData.Tag = null;
					dgvTableData.RowTemplate.Height = 22;
					cbDataType.ContextMenuStrip = null;
					btnRename.Enabled = false;
					columnToolStripMenuItem.Enabled = false;
				} else {
					ColumnCollection TableColumns;
					DataTable Table;
					// TableColumns describes the table's columns and is kept in the grid's Tag.
					// The row write-back, tooltip, drag and image menu code all read it from there
					// and stop when it is missing.
					PrintingPress.Game.ExecuteDisplayTable(GetFullTableName(Key, false), out Table, out TableColumns);
					dgvTableData.Tag = TableColumns;
					dgvTableData.Columns.Clear();
					dgvTableData.DataSource = null;
					dgvTableData.DataSource = Table;
					bool AddImageHeight = false;
					// AutoGenerateColumns is off, so one grid column is built per ColumnCollection
					// entry and bound by DataPropertyName to the DataTable column of the same
					// display name.
					foreach (var column in TableColumns) {
						DataGridViewColumn Column;
						// Image columns zoom the picture into the cell and carry the image context
						// menu. If any column is an image column, the row height rises from 22 to
						// 48.
						if (column.IsImageColumn) {
							Column = new DataGridViewImageColumn(false) {
								ImageLayout = DataGridViewImageCellLayout.Zoom,
								ContextMenuStrip = cmsImageMenu
							};
							AddImageHeight = true;
						} else {
							Column = new DataGridViewTextBoxColumn();
						}
						// The header menu for edit, duplicate and delete goes only to columns
						// other than the primary key and Name, so those two cannot be changed
						// through it.
						if (!column.IsPrimaryKey && column.DisplayName != KeyColumn) {
							Column.HeaderCell.ContextMenuStrip = cmsColumnMenu;
						}
						Column.Name = Column.DataPropertyName = column.DisplayName;
						dgvTableData.Columns.Add(Column);
					}
					if (AddImageHeight) {
						dgvTableData.RowTemplate.Height = 48;
					} else {
						dgvTableData.RowTemplate.Height = 22;
					}
					// Added, changed and deleted rows in the DataTable are written back to the
					// database by TableData_RowChanged.
					Table.RowChanged += TableData_RowChanged;
					Table.RowDeleted += TableData_RowChanged;
					dgvTableData.Columns[IDColumn].Visible = false;

					cbDataType.ContextMenuStrip = cmsTableMenu;
					btnRename.Enabled = true;
					columnToolStripMenuItem.Enabled = true;
				}
			}
		}

		protected override void OnRefreshData(Action AfterRefresh = null) {
			base.OnRefreshData(AfterRefresh);
		}

		/// <summary>
		/// Selects the first table on first load, when any exist.
		/// </summary>
		protected override void FirstLoad() {
			base.FirstLoad();

			if (cbDataType.Items.Count > 0) {
				cbDataType.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Only the selected combo index is saved, right after the base state. OnReadState reads it
		/// back at the same position, so the two methods must stay in step.
		/// </summary>
		protected override void OnWriteState(System.IO.BinaryWriter Writer) {
			base.OnWriteState(Writer);

			Writer.Write(cbDataType.SelectedIndex);
		}

		protected override void OnReadState(System.IO.BinaryReader Reader) {
			base.OnReadState(Reader);

			int Index = Reader.ReadInt32();

			// The index is applied only after the root refresh has filled the combo box. Setting
			// it earlier would refer to an empty list. An index past the tables left in the game
			// is not applied.
			RootRefresher.AddResolution(
				delegate {
					if (Index < cbDataType.Items.Count)
						cbDataType.SelectedIndex = Index;
				}
			);
		}

		private void cbDataType_SelectedIndexChanged(object sender, EventArgs e) {
		}

		private bool tableDataUpdatingDatabase = false;
		/// <summary>
		/// Writes the whole modified DataTable back through UpdateTable after an add, change or
		/// delete, then refreshes other windows. Other row actions, such as commit or rollback, are
		/// ignored.
		/// </summary>
		private void TableData_RowChanged(object sender, DataRowChangeEventArgs e) {
			// tableDataUpdatingDatabase is set around the write, so any RowChanged or RowDeleted
			// raised while UpdateTable runs returns here instead of writing again.
			if (tableDataUpdatingDatabase) {
				return;
			}
			if (e.Action != DataRowAction.Add && e.Action != DataRowAction.Change && e.Action != DataRowAction.Delete) {
				return;
			}
			var Columns = dgvTableData.Tag as ColumnCollection;
			var ModDataTable = sender as DataTable;
			if (ModDataTable == null || Columns == null) {
				return;
			}

			string Key = Convert.ToString(cbDataType.SelectedValue);
			tableDataUpdatingDatabase = true;
			PrintingPress.Game.UpdateTable(Columns, ModDataTable, true);
			tableDataUpdatingDatabase = false;
			RefreshOtherWindows();
		}

		private void PairedData_FormClosing(object sender, FormClosingEventArgs e) {
			if (AutoValidate != AutoValidate.Disable) {
				AutoValidate = AutoValidate.Disable; // this form will not validate because after closing the events risk being stuck in a loop as they try to fix themselves by changing the editing cell, which thus cancels the close
				this.Close();
			}
		}

		/// <summary>
		/// Each new DataTable gets RefreshDataCount on its RowChanged event, so the count follows
		/// row edits and additions. A null source blanks the label.
		/// </summary>
		private void dgvTableData_DataSourceChanged(object sender, EventArgs e) {
			if (dgvTableData.DataSource == null) {
				lblDataCount.Text = "";
				return;
			}
			((DataTable)dgvTableData.DataSource).RowChanged += RefreshDataCount;
			RefreshDataCount(sender, e);
		}

		/// <summary>
		/// Shows the row count of the bound table: a count of 1 gives "(1 tuple)" and 3 gives "(3
		/// tuples)".
		/// </summary>
		private void RefreshDataCount(object sender, EventArgs e) {
			if (dgvTableData.DataSource == null) {
				lblDataCount.Text = "";
				return;
			}
			int Count = ((DataTable)dgvTableData.DataSource).Rows.Count;
			lblDataCount.Text = string.Format("({0} {1})", Count, (Count == 1) ? "tuple" : "tuples");
		}

		/// <summary>
		/// Shows the add dialog. On OK it registers the name in the meta table, creates the table
		/// with only the ID and Name columns, and returns the user-facing name through
		/// CreatedTable. A cancelled dialog returns false and leaves CreatedTable null.
		/// </summary>
		public static bool CreateTable(PrintingPress PrintingPress, Form Form, out string CreatedTable) {
			CreatedTable = null;
			AddPairedDataTable Apdt = new AddPairedDataTable(PrintingPress);
			Apdt.StartPosition = FormStartPosition.CenterParent;
			if (Apdt.ShowDialog(Form) == DialogResult.OK) {
				string Name = Apdt.NewTableName;
				using (PrintingPress.Game.CreateConnection()) {
					// The meta row is inserted before the table is created, and both statements
					// run inside the same CreateConnection scope.
					PrintingPress.Game.ExecuteNonQuery("INSERT INTO " + HelperFunctions.AddTableBrackets(MetaTableName) + "(" + HelperFunctions.AddTableBrackets(KeyColumn) + ") VALUES (@Name)", new QueryParameter("Name", Name));
					PrintingPress.Game.ExecuteNonQuery("CREATE TABLE " + GetFullTableName(Name) + " ('" + IDColumn + "' " + IdDeclaration + ",'" + KeyColumn + "' " + NameDeclaration + ")");
					CreatedTable = Name;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// After the refresh, the new table is selected and the grid takes focus so rows can be
		/// entered at once.
		/// </summary>
		private void CreateTable() {
			string Table;
			if (CreateTable(PrintingPress, this, out Table)) {
				RefreshData(delegate {
					SelectTable(Table);
					dgvTableData.Focus();
				});
			}
		}

		/// <summary>
		/// Renames a table in the meta table and in the database, updating template references
		/// first. Table is passed by ref and holds the new name on success. Choosing the same name
		/// returns true with no database change.
		/// </summary>
		public static bool RenameTable(PrintingPress PrintingPress, Form Form, ref string Table) {
			string CurrentTableName = Table;
			RenamePairedDataTable Rpdt = new RenamePairedDataTable(PrintingPress, Table);
			Rpdt.StartPosition = FormStartPosition.CenterParent;
			if (Rpdt.ShowDialog(Form) == DialogResult.OK) {
				string Name = Rpdt.NewTableName;
				if (Name == CurrentTableName) {
					return true;
				}
				using (PrintingPress.Game.CreateConnection()) {
					// The ID is read by the old name, before the meta row is renamed.
					// RenameTemplateSourceTableFromPairedData needs that ID together with the
					// mapping from the old bare table name to the new one.
					int PairedDataTableID = Convert.ToInt32(PrintingPress.Game.ExecuteScalar("SELECT " + HelperFunctions.AddTableBrackets(IDColumn) + " FROM " + HelperFunctions.AddTableBrackets(MetaTableName) + " WHERE " + HelperFunctions.AddTableBrackets(KeyColumn) + " = @Table", new QueryParameter("Table", CurrentTableName)));
					TemplateBuilder.RenameTemplateSourceTableFromPairedData(PrintingPress, PairedDataTableID, new Dictionary<string, string>() { { GetFullTableName(CurrentTableName, false), GetFullTableName(Name, false) } });

					PrintingPress.Game.ExecuteNonQuery("UPDATE " + HelperFunctions.AddTableBrackets(MetaTableName) + " SET " + HelperFunctions.AddTableBrackets(KeyColumn) + " = @NewName WHERE " + HelperFunctions.AddTableBrackets(KeyColumn) + " = @OldName", new QueryParameter("NewName", Name), new QueryParameter("OldName", CurrentTableName));
					PrintingPress.Game.ExecuteNonQuery("ALTER TABLE " + GetFullTableName(CurrentTableName) + "RENAME TO " + GetFullTableName(Name) + ";");
					Table = Name;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Renames the selected table and reselects it by its new name after the refresh.
		/// </summary>
		private void RenameTable() {
			string Table = Convert.ToString(cbDataType.SelectedValue);
			if (Table == null) {
				return;
			}
			if (RenameTable(PrintingPress, this, ref Table)) {
				RefreshData(delegate {
					SelectTable(Table);
				});
			}
		}

		/// <summary>
		/// Copies each named table under a new name and records the new names in CreatedTables in
		/// input order. Returns true once the loop completes.
		/// </summary>
		public static bool DuplicateTables(PrintingPress PrintingPress, IEnumerable<string> Tables, out IEnumerable<string> CreatedTables) {
			List<string> Created = new List<string>();
			CreatedTables = Created;
			using (PrintingPress.Game.CreateConnection()) {
				// Names starts as every name in the meta table, and each chosen copy name is added
				// as well. This way two copies made in one call cannot get the same name.
				HashSet<string> Names = new HashSet<string>();
				var Reader = PrintingPress.Game.ExecuteReader("SELECT " + HelperFunctions.AddTableBrackets(KeyColumn) + " FROM " + HelperFunctions.AddTableBrackets(MetaTableName));
				while (Reader.Read()) {
					Names.Add(Reader[KeyColumn] as string);
				}
				Reader.Dispose();

				foreach (string table in Tables) {
					string NewTable = HelperFunctions.GetDuplicateName(table, Names);
					Created.Add(NewTable);
					Names.Add(NewTable);

					// The copy is created from the source table's own CREATE statement in
					// sqlite_master, with the first occurrence of the old bare name replaced by
					// the new one, so column types and constraints carry over. SELECT * then
					// copies every row, IDs included.
					string CreateNewTable = Convert.ToString(PrintingPress.Game.ExecuteScalar("SELECT sql FROM sqlite_master WHERE type='table' AND name=@OldTable", new QueryParameter("OldTable", GetFullTableName(table, false))));
					CreateNewTable = HelperFunctions.ReplaceFirst(CreateNewTable, GetFullTableName(table, false), GetFullTableName(NewTable, false));

					PrintingPress.Game.ExecuteNonQuery("INSERT INTO " + HelperFunctions.AddTableBrackets(MetaTableName) + " (" + HelperFunctions.AddTableBrackets(KeyColumn) + ") VALUES (@Name);", new QueryParameter("Name", NewTable));
					PrintingPress.Game.ExecuteNonQuery(CreateNewTable);
					PrintingPress.Game.ExecuteNonQuery("INSERT INTO " + GetFullTableName(NewTable) + " SELECT * FROM " + GetFullTableName(table) + ";");
				}
				return true;
			}
		}

		/// <summary>
		/// Duplicates the selected table and selects the copy after the refresh.
		/// </summary>
		private void DuplicateTable() {
			string Table = Convert.ToString(cbDataType.SelectedValue);
			if (Table == null) {
				return;
			}
			IEnumerable<string> CreatedTables;
			if (DuplicateTables(PrintingPress, new string[] { Table }, out CreatedTables)) {
				RefreshData(delegate {
					SelectTable(CreatedTables.FirstOrDefault());
				});
			}
		}
		
		/// <summary>
		/// Deletes tables after confirmation and returns false if the user answers No. An empty
		/// collection returns true without asking.
		/// </summary>
		public static bool DeleteTables(PrintingPress PrintingPress, ICollection<string> Tables) {
			if (Tables.Count <= 0) {
				return true;
			}
			if (MessageBox.Show(String.Format("Are you sure you want to delete {0} table(s)?", Tables.Count), "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
				return false;
			}
			StringBuilder Builder = new StringBuilder();
			List<QueryParameter> NameParameters = new List<QueryParameter>();
			bool First = true;
			// Builds one named parameter per table for the IN list. Two tables give "@Table0,
			// @Table1", with Table0 and Table1 bound to their names.
			foreach (string name in Tables) {
				if (First) {
					First = false;
				} else {
					Builder.Append(", ");
				}
				string ParameterName = "Table" + NameParameters.Count;
				Builder.Append("@");
				Builder.Append(ParameterName);
				NameParameters.Add(new QueryParameter(ParameterName, name));
			}
			using (PrintingPress.Game.CreateConnection()) {
				// The COUNT joins the card type relationship table to the meta table by paired
				// data ID. A second, stronger confirmation is asked only when at least one of the
				// chosen tables is linked to a card type.
				if (Convert.ToInt32(PrintingPress.Game.ExecuteScalar(
						"SELECT COUNT(*) " +
						"FROM " + HelperFunctions.AddTableBrackets(Card_Builder.Card_Metadata.CardTypes.CardTypePairedDataRelationshipTable) + " " +
						"INNER JOIN " + HelperFunctions.AddTableBrackets(PairedData.MetaTableName) + " " +
						"ON " + HelperFunctions.AddTableBrackets(Card_Builder.Card_Metadata.CardTypes.CardTypePairedDataRelationshipTable) + "." + HelperFunctions.AddTableBrackets(Card_Builder.Card_Metadata.CardTypes.CardTypePairedDataRelationshipPDTableColumn) + " = " + HelperFunctions.AddTableBrackets(PairedData.MetaTableName) + "." + HelperFunctions.AddTableBrackets(PairedData.IDColumn) + " " +
						"WHERE " + HelperFunctions.AddTableBrackets(PairedData.KeyColumn) + " IN (" + Builder.ToString() + ");", NameParameters.ToArray())) > 0
					&& MessageBox.Show(String.Format("Are you REALLY sure you want to delete {0} table(s)? At least one table selected has data being used by a card type.", Tables.Count), "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
					return false;
				}

				foreach (string Table in Tables) {
					// PdID must be read before the meta row is deleted, because it is the only
					// link to the relationship rows. Each card type field linked to this table is
					// removed through CardTypes.DeleteAttributes before the meta row is deleted
					// and the table dropped.
					int PdID = Convert.ToInt32(PrintingPress.Game.ExecuteScalar("SELECT " + HelperFunctions.AddTableBrackets(PairedData.IDColumn) + " FROM " + HelperFunctions.AddTableBrackets(PairedData.MetaTableName) + " WHERE " + HelperFunctions.AddTableBrackets(PairedData.KeyColumn) + " = @Name", new QueryParameter("Name", Table)));
					foreach (DataRow dr in PrintingPress.Game.ExecuteTable(
							"SELECT " + HelperFunctions.AddTableBrackets(Card_Builder.Card_Metadata.CardTypes.KeyColumn) + ", " + HelperFunctions.AddTableBrackets(Card_Builder.Card_Metadata.CardTypes.CardTypePairedDataRelationshipCTTableColumn) + ", " + HelperFunctions.AddTableBrackets(Card_Builder.Card_Metadata.CardTypes.CardTypePairedDataRelationshipCTFieldColumn) + " " +
							"FROM " + HelperFunctions.AddTableBrackets(Card_Builder.Card_Metadata.CardTypes.CardTypePairedDataRelationshipTable) + " " +
							"INNER JOIN " + HelperFunctions.AddTableBrackets(Card_Builder.Card_Metadata.CardTypes.MetaTableName) + " " +
							"ON " + HelperFunctions.AddTableBrackets(Card_Builder.Card_Metadata.CardTypes.CardTypePairedDataRelationshipCTTableColumn) + " = " + HelperFunctions.AddTableBrackets(Card_Builder.Card_Metadata.CardTypes.MetaTableName) + "." + HelperFunctions.AddTableBrackets(Card_Builder.Card_Metadata.CardTypes.IDColumn) + " " +
							"WHERE " + HelperFunctions.AddTableBrackets(Card_Builder.Card_Metadata.CardTypes.CardTypePairedDataRelationshipPDTableColumn) + " = @PdId", null, new QueryParameter("PdId", PdID)).Rows
						) {
						Card_Builder.Card_Metadata.CardTypes.DeleteAttributes(PrintingPress, Card_Builder.Card_Metadata.CardTypes.GetFullTableName(Convert.ToString(dr[Card_Builder.Card_Metadata.CardTypes.KeyColumn])), Convert.ToInt32(dr[Card_Builder.Card_Metadata.CardTypes.CardTypePairedDataRelationshipCTTableColumn]), new string[] { Convert.ToString(dr[Card_Builder.Card_Metadata.CardTypes.CardTypePairedDataRelationshipCTFieldColumn]) }, false);
					}

					PrintingPress.Game.ExecuteNonQuery("DELETE FROM " + HelperFunctions.AddTableBrackets(MetaTableName) + " WHERE " + HelperFunctions.AddTableBrackets(KeyColumn) + " = @Name", new QueryParameter("Name", Table));
					PrintingPress.Game.ExecuteNonQuery("DROP TABLE " + GetFullTableName(Table));
				}
				return true;
			}
		}

		/// <summary>
		/// Deletes only the selected table, then clears the selection after the refresh.
		/// </summary>
		private void DeleteTables() {
			string Table = Convert.ToString(cbDataType.SelectedValue);
			if (Table == null) {
				return;
			}
			if (DeleteTables(PrintingPress, new string[] { Table })) {
				RefreshData(delegate {
					SelectTable(null);
				});
			}
		}

		/// <summary>
		/// Shows the field dialog in add mode. On OK it appends the new column with ALTER TABLE
		/// ADD, typed from the chosen Contents. A blank table name returns false without showing
		/// the dialog.
		/// </summary>
		public static bool AddField(PrintingPress PrintingPress, Form Form, string UserFriendlyTableName, out string CreatedColumn) {
			CreatedColumn = null;
			if (string.IsNullOrWhiteSpace(UserFriendlyTableName)) {
				return false;
			}
			string FullName = GetFullTableName(UserFriendlyTableName);
			AddField Af = new AddField(PrintingPress, AddEditMode.Add, FullName);
			Af.StartPosition = FormStartPosition.CenterParent;
			if (Af.ShowDialog(Form) == DialogResult.OK) {
				string NewName = Af.NewField;
				Contents NewType = Af.NewType;
				PrintingPress.Game.ExecuteNonQuery("ALTER TABLE " + HelperFunctions.AddTableBrackets(FullName) + " ADD " + HelperFunctions.AddTableBrackets(NewName) + " " + HelperFunctions.SqlDataTypeFromContent(NewType));

				CreatedColumn = NewName;

				return true;
			}
			return false;
		}

		private void AddField() {
			string CreatedColumn;
			if (AddField(PrintingPress, this, Convert.ToString(cbDataType.SelectedValue), out CreatedColumn)) {
				RefreshData();
			}
		}

		/// <summary>
		/// Changes a column's name and, when the dialog reports a type change, its type. The table
		/// is rebuilt through a temporary copy rather than altered in place. ColumnName is passed
		/// by ref and holds the new name on success.
		/// </summary>
		public static bool EditField(PrintingPress PrintingPress, Form Form, string UserFriendlyTableName, ref string ColumnName) {
			if (string.IsNullOrWhiteSpace(UserFriendlyTableName)) {
				return false;
			}
			string FullName = GetFullTableName(UserFriendlyTableName);
			AddField Af = new AddField(PrintingPress, AddEditMode.Edit, FullName);
			Af.NewField = ColumnName;
			Af.StartPosition = FormStartPosition.CenterParent;
			if (Af.ShowDialog(Form) == DialogResult.OK) {
				string NewName = Af.NewField;
				Contents NewType = Af.NewType;
				bool TypeChanged = Af.TypeChanged;

				DataTable Columns = PrintingPress.Game.ExecuteTableSchema(FullName);

				string FromColumns = "";
				string ToColumns = "";
				string ToColumnsAs = "";
				// Three lists are built in schema order: FromColumns selects from the old table,
				// ToColumns declares the new one, and ToColumnsAs names its columns. For columns
				// ID, Name, Cost, with Cost renamed to Price and its type changed, FromColumns is
				// ID, Name, NULL and ToColumnsAs is ID, Name, Price. ToColumns gives Price the new
				// type, while ID and Name keep IdDeclaration and NameDeclaration.
				foreach (DataRow dr in Columns.Rows) {
					string CurrentColumn = Convert.ToString(dr["ColumnName"]);
					if (FromColumns != "") {
						FromColumns += ", ";
					}
					if (ToColumnsAs != "") {
						ToColumnsAs += ", ";
					}
					if (ToColumns != "") {
						ToColumns += ", ";
					}
					// When the type changes, NULL is copied instead of the old values, so the
					// edited column starts empty.
					if (CurrentColumn == ColumnName && TypeChanged) {
						FromColumns += "NULL";
					} else {
						FromColumns += HelperFunctions.AddTableBrackets(CurrentColumn);
					}
					if (CurrentColumn == ColumnName) {
						ToColumns += HelperFunctions.AddTableBrackets(NewName) + " " + HelperFunctions.SqlDataTypeFromContent(NewType);
						ToColumnsAs += HelperFunctions.AddTableBrackets(NewName);
					} else {
						string DataType;
						if (CurrentColumn == IDColumn) {
							DataType = IdDeclaration;
						} else if (CurrentColumn == KeyColumn) {
							DataType = NameDeclaration;
						} else {
							DataType = HelperFunctions.SqlDataTypeFromType(dr["DataType"] as Type);
						}
						ToColumns += HelperFunctions.AddTableBrackets(CurrentColumn) + " " + DataType;
						ToColumnsAs += HelperFunctions.AddTableBrackets(CurrentColumn);
					}
				}

				// The script copies the rows into a temporary table that has the new layout, then
				// drops and recreates the real table with that layout. It copies the rows back and
				// drops the temporary table, all between BEGIN and COMMIT.
				string TempTable = "[PPSys_TempRenameColumnTable]";
				StringBuilder QueryBuilder = new StringBuilder();
				QueryBuilder.Append("BEGIN; ");
				QueryBuilder.Append("CREATE TEMPORARY TABLE ");
				QueryBuilder.Append(TempTable);
				QueryBuilder.Append("(");
				QueryBuilder.Append(ToColumns);
				QueryBuilder.Append("); ");
				QueryBuilder.Append("INSERT INTO ");
				QueryBuilder.Append(TempTable);
				QueryBuilder.Append(" SELECT ");
				QueryBuilder.Append(FromColumns);
				QueryBuilder.Append(" FROM ");
				QueryBuilder.Append(HelperFunctions.AddTableBrackets(FullName));
				QueryBuilder.Append("; DROP TABLE ");
				QueryBuilder.Append(HelperFunctions.AddTableBrackets(FullName));
				QueryBuilder.Append("; CREATE TABLE ");
				QueryBuilder.Append(HelperFunctions.AddTableBrackets(FullName));
				QueryBuilder.Append("(");
				QueryBuilder.Append(ToColumns);
				QueryBuilder.Append("); ");
				QueryBuilder.Append("INSERT INTO ");
				QueryBuilder.Append(HelperFunctions.AddTableBrackets(FullName));
				QueryBuilder.Append(" SELECT ");
				QueryBuilder.Append(ToColumnsAs);
				QueryBuilder.Append(" FROM ");
				QueryBuilder.Append(TempTable);
				QueryBuilder.Append("; DROP TABLE ");
				QueryBuilder.Append(TempTable);
				QueryBuilder.Append("; COMMIT;");

				// Template fields are renamed before the script runs, using the table's meta ID
				// looked up by its user-facing name.
				int PairedDataTableID = Convert.ToInt32(PrintingPress.Game.ExecuteScalar("SELECT " + HelperFunctions.AddTableBrackets(IDColumn) + " FROM " + HelperFunctions.AddTableBrackets(MetaTableName) + " WHERE " + HelperFunctions.AddTableBrackets(KeyColumn) + " = @Table", new QueryParameter("Table", UserFriendlyTableName)));
				TemplateBuilder.RenameTemplateFieldsFromPairedDataField(PrintingPress, PairedDataTableID, FullName, new Dictionary<string, string>() { { ColumnName, NewName } });
				using (PrintingPress.Game.CreateConnection()) {
					PrintingPress.Game.ExecuteNonQuery(QueryBuilder.ToString());
				}

				ColumnName = NewName;

				return true;
			}
			return false;
		}

		/// <summary>
		/// The column to edit is taken from the last cell the pointer entered.
		/// </summary>
		private void EditField() {
			string CreatedColumn = GetRmbColumn();
			if (EditField(PrintingPress, this, Convert.ToString(cbDataType.SelectedValue), ref CreatedColumn)) {
				RefreshData();
			}
		}

		/// <summary>
		/// Removes columns by rebuilding the table without them, after confirmation. An answer of
		/// No returns false, and an empty collection returns true without asking.
		/// </summary>
		public static bool DeleteColumn(PrintingPress PrintingPress, string UserFriendlyName, ICollection<string> Columns) {
			if (Columns.Count <= 0) {
				return true;
			}
			if (MessageBox.Show(String.Format("Are you sure you want to delete {0} column(s)?", Columns.Count), "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
				return false;
			}
			string FullName = GetFullTableName(UserFriendlyName);
			HashSet<string> ColumnSet = new HashSet<string>(Columns);

			DataTable TableSchema = PrintingPress.Game.ExecuteTableSchema(FullName);

			List<string> AllColumns = new List<string>();
			string FromColumns = "";
			string ToColumns = "";
			// Each column not being deleted is kept with its declared type. ID and Name again take
			// IdDeclaration and NameDeclaration, so their constraints survive the rebuild.
			foreach (DataRow dr in TableSchema.Rows) {
				string CurrentColumn = Convert.ToString(dr["ColumnName"]);
				if (!ColumnSet.Contains(CurrentColumn)) {
					AllColumns.Add(CurrentColumn);
					if (FromColumns != "") {
						FromColumns += ", ";
					}
					if (ToColumns != "") {
						ToColumns += ", ";
					}
					string DataType;
					if (CurrentColumn == IDColumn) {
						DataType = IdDeclaration;
					} else if (CurrentColumn == KeyColumn) {
						DataType = NameDeclaration;
					} else {
						DataType = HelperFunctions.SqlDataTypeFromType(dr["DataType"] as Type);
					}
					ToColumns += HelperFunctions.AddTableBrackets(CurrentColumn) + " " + DataType;
					FromColumns += HelperFunctions.AddTableBrackets(CurrentColumn);
				}
			}

			// This is the same temporary-table rebuild as in EditField. Here the kept columns keep
			// their names, so FromColumns serves for both copies.
			string TempTable = "[PPSys_TempDeleteColumnTable]";
			StringBuilder QueryBuilder = new StringBuilder();
			QueryBuilder.Append("BEGIN; ");
			QueryBuilder.Append("CREATE TEMPORARY TABLE ");
			QueryBuilder.Append(TempTable);
			QueryBuilder.Append("(");
			QueryBuilder.Append(ToColumns);
			QueryBuilder.Append("); ");
			QueryBuilder.Append("INSERT INTO ");
			QueryBuilder.Append(TempTable);
			QueryBuilder.Append(" SELECT ");
			QueryBuilder.Append(FromColumns);
			QueryBuilder.Append(" FROM ");
			QueryBuilder.Append(HelperFunctions.AddTableBrackets(FullName));
			QueryBuilder.Append("; DROP TABLE ");
			QueryBuilder.Append(HelperFunctions.AddTableBrackets(FullName));
			QueryBuilder.Append("; CREATE TABLE ");
			QueryBuilder.Append(HelperFunctions.AddTableBrackets(FullName));
			QueryBuilder.Append("(");
			QueryBuilder.Append(ToColumns);
			QueryBuilder.Append(");");
			QueryBuilder.Append("INSERT INTO ");
			QueryBuilder.Append(HelperFunctions.AddTableBrackets(FullName));
			QueryBuilder.Append(" SELECT ");
			QueryBuilder.Append(FromColumns);
			QueryBuilder.Append(" FROM ");
			QueryBuilder.Append(TempTable);
			QueryBuilder.Append("; DROP TABLE ");
			QueryBuilder.Append(TempTable);
			QueryBuilder.Append("; COMMIT;");

			int PairedDataTableID = Convert.ToInt32(PrintingPress.Game.ExecuteScalar("SELECT " + HelperFunctions.AddTableBrackets(IDColumn) + " FROM " + HelperFunctions.AddTableBrackets(MetaTableName) + " WHERE " + HelperFunctions.AddTableBrackets(KeyColumn) + " = @Table", new QueryParameter("Table", UserFriendlyName)));
			// Template fields bound to the deleted columns are removed before the table is
			// rebuilt.
			TemplateBuilder.DeleteTemplateFieldFromPairedDataFields(PrintingPress, PairedDataTableID, FullName, Columns);
			using (PrintingPress.Game.CreateConnection()) {
				PrintingPress.Game.ExecuteNonQuery(QueryBuilder.ToString());
			}

			return true;
		}

		private void DeleteColumn() {
			if (DeleteColumn(PrintingPress, Convert.ToString(cbDataType.SelectedValue), new string[] { GetRmbColumn() })) {
				RefreshData();
			}
		}

		/// <summary>
		/// Adds a copy of each named column under a new name with the source column's type, then
		/// fills it from the source with UPDATE. Names maps each schema column to its schema row,
		/// which is used to find the source type. Copies are added with -1, so later copies in the
		/// same call avoid their names.
		/// </summary>
		public static bool DuplicateFields(PrintingPress PrintingPress, string FullTableName, IEnumerable<string> Fields) {
			using (PrintingPress.Game.CreateConnection()) {
				Dictionary<string, int> Names = new Dictionary<string, int>();
				DataTable Schema = PrintingPress.Game.ExecuteTableSchema(FullTableName);
				for (int i = 0; i < Schema.Rows.Count; i++) {
					DataRow dr = Schema.Rows[i];
					Names.Add(Convert.ToString(dr["ColumnName"]), i);
				}
				foreach (string column in Fields) {
					string NewName = HelperFunctions.GetDuplicateName(column, Names.Keys);
					Names.Add(NewName, -1);
					PrintingPress.Game.ExecuteNonQuery("ALTER TABLE " + HelperFunctions.AddTableBrackets(FullTableName) + " ADD COLUMN " + HelperFunctions.AddTableBrackets(NewName) + " " + HelperFunctions.SqlDataTypeFromType(Schema.Rows[Names[column]]["DataType"] as Type));
					PrintingPress.Game.ExecuteNonQuery("UPDATE " + HelperFunctions.AddTableBrackets(FullTableName) + " SET " + HelperFunctions.AddTableBrackets(NewName) + " = " + HelperFunctions.AddTableBrackets(column));
				}
				return true;
			}
		}

		private void DuplicateFields() {
			if (DuplicateFields(PrintingPress, GetFullTableName(Convert.ToString(cbDataType.SelectedValue)), new string[] { GetRmbColumn() })) {
				RefreshData();
			}
		}

		/// <summary>
		/// Clicking a cell of an image column opens the upload dialog. On OK, the chosen bytes are
		/// stored in that cell.
		/// </summary>
		private void dgvTableData_CellClick(object sender, DataGridViewCellEventArgs e) {
			DataGridView dgv = sender as DataGridView;
			if (dgv == null) return;
			if (e.ColumnIndex < 0) return;
			if (e.RowIndex < 0) return;

			if (dgv.Columns[e.ColumnIndex].CellTemplate is DataGridViewImageCell) {
				UploadImage Ui = new UploadImage();
				Ui.StartPosition = FormStartPosition.CenterParent;
				if (Ui.ShowDialog(this) == DialogResult.OK) {
					byte[] Image = Ui.Data;
					DataGridViewImageCell cell = (DataGridViewImageCell)dgvTableData.Rows[e.RowIndex].Cells[e.ColumnIndex];
					// Any other open edit is ended first. The target cell is then made current and
					// put into edit mode before its value is set, committed and left, so the value
					// goes through the grid's edit path into the bound row.
					if (dgvTableData.CurrentCell != null && dgvTableData.CurrentCell.IsInEditMode) {
						dgvTableData.EndEdit();
					}
					dgvTableData.CurrentCell = cell;
					dgvTableData.BeginEdit(false);
					cell = (DataGridViewImageCell)dgvTableData.CurrentCell; // a new row's cell is another once its row is added (PairedDataGridView)
					cell.Value = Image;
					dgvTableData.CommitEdit(DataGridViewDataErrorContexts.Commit);
					dgvTableData.EndEdit();
					dgvTableData.CurrentCell = null;
				}
			}
		}

		private void dgvTableData_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
			FormatCell(e.Value, e.RowIndex, e.ColumnIndex, e);
		}

		/// <summary>
		/// Any image cell asked for an Image shows the default card icon instead of its data. The
		/// stored picture appears only in the hover tooltip, which loads it from the database.
		/// Indexes outside the grid are ignored.
		/// </summary>
		private void FormatCell(object Value, int RowIndex, int ColumnIndex, DataGridViewCellFormattingEventArgs e) {
			if (ColumnIndex < 0 || RowIndex < 0 || ColumnIndex >= dgvTableData.Columns.Count || RowIndex >= dgvTableData.Rows.Count) {
				return;
			}
			if (e.DesiredType == typeof(Image)
				&& dgvTableData.Rows[RowIndex].Cells[ColumnIndex] is DataGridViewImageCell
				&& e.Value != Properties.Resources.DefaultCardIcon) {
				e.FormattingApplied = true;
				e.Value = Properties.Resources.DefaultCardIcon;
			}
		}

		/// <summary>
		/// Shared function for validating and extracting image data from a drag data.
		/// </summary>
		/// <returns>If the drop action is valid. Data will receive either a string (file location) or a byte[] (byte data).</returns>
		public static bool ValidateImageDragData(DragEventArgs e, bool AcceptData, out object Data) {
			// For a file drop, the first path with a valid image extension is returned and any
			// other files are ignored; if none match, the result is false. Raw byte arrays are
			// accepted only when AcceptData is true and are not checked further.
			Data = null;
			if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
				string[] Files = e.Data.GetData(DataFormats.FileDrop) as string[];
				if (Files == null) {
					return false;
				}
				foreach (var s in Files) {
					if (HelperFunctions.IsValidImageExtension(System.IO.Path.GetExtension(s))) {
						Data = s;
						return true;
					}
				}
			} else if (AcceptData && e.Data.GetDataPresent(typeof(byte[]))) {
				Data = e.Data.GetData(typeof(byte[])) as byte[];
				return true;
			}
			return false;
		}
		/// <summary>
		/// A drop on an image cell stores the image through the same edit sequence as a click and
		/// shows it in the tooltip. Drops outside any cell report index -1 and do nothing.
		/// </summary>
		private void dgvTableData_DragDrop(object sender, DragEventArgs e) {
			Point ClientPoint = dgvTableData.PointToClient(new Point(e.X, e.Y));
			var HitTest = dgvTableData.HitTest(ClientPoint.X, ClientPoint.Y);
			if (HitTest.ColumnIndex != -1 && HitTest.RowIndex != -1) {
				var cell = dgvTableData[HitTest.ColumnIndex, HitTest.RowIndex];
				object ImageData;
				if (cell is DataGridViewImageCell && ValidateImageDragData(e, true, out ImageData)) {
					if (dgvTableData.CurrentCell != null && dgvTableData.CurrentCell.IsInEditMode) {
						dgvTableData.EndEdit();
					}
					dgvTableData.CurrentCell = cell;
					dgvTableData.BeginEdit(false);
					cell = dgvTableData.CurrentCell; // a new row's cell is another once its row is added (PairedDataGridView)
					if (ImageData is string) {
						// A dropped file is read with GetFileBytes. If that gives null, the cell
						// keeps its value, though the edit is still committed.
						byte[] Image = HelperFunctions.GetFileBytes(Convert.ToString(ImageData), true);
						if (Image != null) {
							cell.Value = Image;
							RefreshTooltip(Image);
						}
					} else if (ImageData is byte[]) {
						cell.Value = ImageData;
						RefreshTooltip((byte[])ImageData);
					}
					dgvTableData.CommitEdit(DataGridViewDataErrorContexts.Commit);
					dgvTableData.EndEdit();
					dgvTableData.CurrentCell = null;
				}
			}
		}

		private void dgvTableData_DragEnter(object sender, DragEventArgs e) {
			object ImageData;
			if (ValidateImageDragData(e, true, out ImageData)) {
				e.Effect = DragDropEffects.Copy;
			} else {
				e.Effect = DragDropEffects.None;
			}
		}

		/// <summary>
		/// Replaces the tooltip image with NewImage scaled to TooltipSideSize, disposing the old
		/// image once it is detached from the tooltip.
		/// </summary>
		private void RefreshTooltip(byte[] NewImage) {
			var Image = ImageTooltip.GetToolTipImage(dgvTableData);
			ImageTooltip.SetToolTipImage(dgvTableData, null); // This is probably not the best way to do this but oh well
			if (Image != null) {
				Image.Dispose();
				Image = null;
			}
			ImageTooltip.SetToolTipImage(dgvTableData, GetImageFromBytes(NewImage, TooltipSideSize));
		}

		/// <summary>
		/// Records the entered cell for the context menu actions. It then shows the stored image, a
		/// "No Image" title for an image cell whose row has no image bytes, or nothing for other
		/// cells.
		/// </summary>
		private void dgvTableData_CellMouseEnter(object sender, DataGridViewCellEventArgs e) {
			LastMousedCell = new Point(e.RowIndex, e.ColumnIndex);
			Image Tooltip = GetTooltipImage(sender as DataGridView, e.ColumnIndex, e.RowIndex, true);
			if (Tooltip != null) {
				ImageTooltip.SetToolTipTitle(dgvTableData, "");
				ImageTooltip.SetToolTipImage(dgvTableData, Tooltip);
				ImageTooltip.show(dgvTableData);
			} else if (GetImageCell(e.ColumnIndex, e.RowIndex) != null) {
				ImageTooltip.SetToolTipTitle(dgvTableData, "No Image");
				ImageTooltip.SetToolTipImage(dgvTableData, null);
				ImageTooltip.show(dgvTableData);
			} else {
				ClearTooltip();
			}
		}

		/// <summary>
		/// Hides the tooltip and disposes its image. Each hover creates a fresh bitmap, so this
		/// keeps old ones from being left undisposed.
		/// </summary>
		private void ClearTooltip() {
			var Image = ImageTooltip.GetToolTipImage(dgvTableData);
			ImageTooltip.hide();
			ImageTooltip.SetToolTipImage(dgvTableData, null); // This is probably not the best way to do this but oh well
			if (Image != null) {
				Image.Dispose();
				Image = null;
			}
		}

		private void dgvTableData_CellMouseLeave(object sender, DataGridViewCellEventArgs e) {
			ClearTooltip();
		}

		/// <summary>
		/// A left press on an image cell starts a copy drag with its bytes. When the grid value is
		/// not a byte array, the bytes are read from the database by the row's primary key. A row
		/// with no key value starts no drag.
		/// </summary>
		private void dgvTableData_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e) {
			if ((e.Button & MouseButtons.Left) != 0) {
				// First, check to see if these cell indexes are even visible.
				if (e.RowIndex < 0 || e.RowIndex >= dgvTableData.Rows.Count || e.ColumnIndex < 0 || e.ColumnIndex >= dgvTableData.Columns.Count) {
					return;
				}
				DataGridViewImageCell image = dgvTableData[e.ColumnIndex, e.RowIndex] as DataGridViewImageCell;
				if (image == null) {
					return;
				}
				if (image.Value != null && image.Value is byte[]) {
					dgvTableData.DoDragDrop(image.Value, DragDropEffects.Copy);
				} else {
					ColumnCollection TableColumns = dgvTableData.Tag as ColumnCollection;
					if (TableColumns == null) {
						return;
					}
					object ID = dgvTableData.Rows[e.RowIndex].Cells[TableColumns.PrimaryKeyColumn.DisplayName].Value;
					if (ID == null || ID == DBNull.Value) {
						return;
					}
					int RowID = Convert.ToInt32(ID);
					object Data = PrintingPress.Game.ExecuteScalar("SELECT " + HelperFunctions.AddTableBrackets(image.OwningColumn.Name) + " FROM " + HelperFunctions.AddTableBrackets(TableColumns.FullTableName) + " WHERE " + HelperFunctions.AddTableBrackets(TableColumns.PrimaryKeyColumn.DisplayName) + " = @ID", new QueryParameter("ID", RowID));
					if (Data is byte[]) {
						dgvTableData.DoDragDrop(Data, DragDropEffects.Copy);
					}
				}
			}
		}

		private bool validatingCellValue = false;
		/// <summary>
		/// Keeps the Name cell of the changed row non-empty and unique among the other rows,
		/// whichever column changed. An empty name becomes "Name_1", and a name already used by
		/// another row is replaced through GetDuplicateName.
		/// </summary>
		private void dgvTableData_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
			if (validatingCellValue) {
				return;
			}
			HashSet<string> Names = new HashSet<string>();
			for (int i = 0; i < dgvTableData.Rows.Count; i++) {
				if (i != e.RowIndex) {
					DataGridViewRow dgvr = dgvTableData.Rows[i];
					Names.Add(Convert.ToString(dgvr.Cells[KeyColumn].FormattedValue));
				}
			}
			string CellValue = Convert.ToString(dgvTableData[KeyColumn, e.RowIndex].FormattedValue);
			if (string.IsNullOrWhiteSpace(CellValue)) {
				CellValue = "Name_1";
			}
			if (Names.Contains(CellValue)) {
				CellValue = HelperFunctions.GetDuplicateName(CellValue, Names);
			}

			// Setting the value raises CellValueChanged again, and validatingCellValue makes that
			// nested call return at once.
			validatingCellValue = true;
			dgvTableData[KeyColumn, e.RowIndex].Value = CellValue;
			validatingCellValue = false;

		}

		private void dgvTableData_CellEndEdit(object sender, DataGridViewCellEventArgs e) {
		}

		/// <summary>
		/// The menu still opens, but it stays disabled unless the cell under it is in an image
		/// column and its row has a non-null value in the database. The menu's top-left corner is
		/// converted to grid coordinates to find that cell.
		/// </summary>
		private void cmsImageMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e) {
			cmsImageMenu.Enabled = false;
			Point RmbLocation = new Point(cmsImageMenu.Bounds.Left, cmsImageMenu.Bounds.Top);
			if (cmsImageMenu.Parent != null) {
				RmbLocation = cmsImageMenu.Parent.PointToScreen(RmbLocation);
			}
			RmbLocation = dgvTableData.PointToClient(RmbLocation);

			var HitTest = dgvTableData.HitTest(RmbLocation.X, RmbLocation.Y);
			if (HitTest.ColumnIndex < 0 || HitTest.RowIndex < 0) {
				return;
			}

			ColumnCollection TableColumns = dgvTableData.Tag as ColumnCollection;
			if (TableColumns == null) {
				return;
			}


			// Grid column names are the display names, which index the ColumnCollection.
			ColumnData Column = TableColumns[dgvTableData.Columns[HitTest.ColumnIndex].Name];
			ColumnData PrimaryKeyColumn = TableColumns.PrimaryKeyColumn;
			if (Column == null || PrimaryKeyColumn == null) {
				return;
			}
			if (!Column.IsImageColumn) {
				return;
			}

			object ID = dgvTableData.Rows[HitTest.RowIndex].Cells[TableColumns.PrimaryKeyColumn.DisplayName].Value;
			if (ID == null || ID == DBNull.Value) {
				return;
			}
			int RowID = Convert.ToInt32(ID);

			// The query returns 0 or 1 instead of the value, so no image bytes are loaded just to
			// decide whether to enable the menu.
			object HasImage = PrintingPress.Game.ExecuteScalar("SELECT CASE WHEN " + HelperFunctions.AddTableBrackets(Column.DisplayName) + " IS NULL THEN 0 ELSE 1 END FROM " + HelperFunctions.AddTableBrackets(TableColumns.FullTableName) + " WHERE " + HelperFunctions.AddTableBrackets(PrimaryKeyColumn.DisplayName) + " = @ID", new QueryParameter("ID", RowID));
			if (HasImage == null || HasImage == DBNull.Value) {
				return;
			}
			if (!Convert.ToBoolean(HasImage)) {
				return;
			}


			cmsImageMenu.Enabled = true;
		}

		private void closeToolStripMenuItem_Click(object sender, EventArgs e) {
			this.Close();
		}

		private void newTableToolStripMenuItem_Click(object sender, EventArgs e) {
			this.CreateTable();
		}

		private void btnAddTable_Click(object sender, EventArgs e) {
			this.CreateTable();
		}

		private void btnRename_Click(object sender, EventArgs e) {
			this.RenameTable();
		}

		/// <summary>
		/// Refreshes after the dialog closes, whatever its result.
		/// </summary>
		private void manageTablesToolStripMenuItem_Click(object sender, EventArgs e) {
			new ManagePairedDataTable(PrintingPress) { StartPosition = FormStartPosition.CenterParent }.ShowDialog(this);
			RefreshData();
		}

		private void manageColumnsToolStripMenuItem_Click(object sender, EventArgs e) {
			string Name = Convert.ToString(cbDataType.SelectedValue);
			if (string.IsNullOrWhiteSpace(Name)) {
				return;
			}
			new ManageFields(PrintingPress, Name) { StartPosition = FormStartPosition.CenterParent }.ShowDialog(this);
			RefreshData();
		}

		private void renameToolStripMenuItem_Click(object sender, EventArgs e) {
			this.RenameTable();
		}

		private void deleteToolStripMenuItem_Click(object sender, EventArgs e) {
			this.DeleteTables();
		}

		private void addColumnToolStripMenuItem_Click(object sender, EventArgs e) {
			this.AddField();
		}

		private void duplicateToolStripMenuItem_Click(object sender, EventArgs e) {
			DuplicateTable();
		}

		private void editToolStripMenuItem_Click(object sender, EventArgs e) {
			this.EditField();
		}

		private void duplicateToolStripMenuItem1_Click(object sender, EventArgs e) {
			this.DuplicateFields();
		}

		private void deleteToolStripMenuItem1_Click(object sender, EventArgs e) {
			this.DeleteColumn();
		}

		/// <summary>
		/// Saves the image of the last entered cell at full size as PNG, with a GUID as the default
		/// file name. A value that gives no image, or a failed save, shows an error box.
		/// </summary>
		private void extractToFileToolStripMenuItem_Click(object sender, EventArgs e) {
			DataGridViewImageCell ImageCell = GetRmbCell() as DataGridViewImageCell;
			if (ImageCell != null) {
				Image ImageFromCell = GetTooltipImage(dgvTableData, ImageCell.ColumnIndex, ImageCell.RowIndex, false);
				if (ImageFromCell == null) {
					MessageBox.Show("Cannot extract image; and image cannot be made from this value.", "Extract Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				string Extension = HelperFunctions.GetFilenameExtension(ImageFormat.Png).ToLower();
				SaveFileDialog SaveDialog = new SaveFileDialog();
				SaveDialog.OverwritePrompt = true;
				SaveDialog.AddExtension = true;
				SaveDialog.DefaultExt = Extension;
				SaveDialog.FileName = Guid.NewGuid().ToString();
				SaveDialog.Filter = "Image File |" + Extension;
				SaveDialog.Title = "Extract Image Location";
				if (SaveDialog.ShowDialog(this) == DialogResult.OK) {
					try {
						ImageFromCell.Save(SaveDialog.FileName, ImageFormat.Png);
					} catch {
						MessageBox.Show("Cannot save image file. Please try again.", "Save Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				SaveDialog.Dispose();
				ImageFromCell.Dispose();
			}
		}

		private void clearToolStripMenuItem_Click(object sender, EventArgs e) {
			DataGridViewImageCell ImageCell = GetRmbCell() as DataGridViewImageCell;
			if (ImageCell != null) {
				// Clears by storing an empty byte array, not DBNull.
				ImageCell.Value = new byte[0];
			}
		}

		private void whatIsThisWindowToolStripMenuItem_Click(object sender, EventArgs e) {
			PrintingPress.OpenDocumentation("pairedData");
		}

		/// <summary>
		/// Selects the combo entry whose Name equals TableName. A blank name clears the selection,
		/// and an unknown name leaves it unchanged.
		/// </summary>
		private void SelectTable(string TableName) {
			if (string.IsNullOrWhiteSpace(TableName)) {
				cbDataType.SelectedIndex = -1;
				return;
			}
			for (int i = 0; i < cbDataType.Items.Count; i++) {
				// Items are DataRowView rows from the meta query, so the name is read through
				// DisplayMember.
				if (Convert.ToString(((DataRowView)cbDataType.Items[i])[cbDataType.DisplayMember]) == TableName) {
					cbDataType.SelectedIndex = i;
					return;
				}
			}
		}

		/// <summary>
		/// Y is the column index, matching how LastMousedCell is stored. A value out of range gives
		/// null.
		/// </summary>
		private string GetRmbColumn() {
			if (LastMousedCell.Y >= 0 && LastMousedCell.Y < dgvTableData.Columns.Count) {
				return dgvTableData.Columns[LastMousedCell.Y].Name;
			}
			return null;
		}

		/// <summary>
		/// Indexes as [column, row], so LastMousedCell.Y is the column and X the row. The result is
		/// null when either is out of range.
		/// </summary>
		private DataGridViewCell GetRmbCell() {
			if (LastMousedCell.Y >= 0 && LastMousedCell.Y < dgvTableData.Columns.Count && LastMousedCell.X >= 0 && LastMousedCell.X < dgvTableData.Rows.Count) {
				return dgvTableData[LastMousedCell.Y, LastMousedCell.X];
			}
			return null;
		}

		private DataGridViewImageCell GetImageCell(int Column, int Row) {
			if (Column >= 0 && Column < dgvTableData.Columns.Count && Row >= 0 && Row < dgvTableData.Rows.Count) {
				return dgvTableData[Column, Row] as DataGridViewImageCell;
			}
			return null;
		}

		/// <summary>
		/// Image.FromStream needs its stream for the image's lifetime, so the result is copied into
		/// a new Bitmap before the stream and source image are disposed. With MaxSideSize set, the
		/// copy is sized by HelperFunctions.Resize from that limit; without it, the original size
		/// is kept.
		/// </summary>
		private Image GetImageFromBytes(byte[] Data, int? MaxSideSize) {
			using (MemoryStream ms = new MemoryStream(Data)) {
				using (Image img = Image.FromStream(ms)) {
					return new Bitmap(img, MaxSideSize.HasValue ? HelperFunctions.Resize(img.Size, MaxSideSize.Value, true) : img.Size);
				}
			}
		}

		/// <summary>
		/// Reads a cell's image from the database by the row's primary key rather than from the
		/// grid value. It returns null for a non-image cell, a missing ColumnCollection or key
		/// column, a row without a key, or a stored value that is not a byte array.
		/// </summary>
		private Image GetTooltipImage(DataGridView dgv, int Column, int Row, bool ResizeToTooltip) {
			if (GetImageCell(Column, Row) == null) {
				return null;
			}
			ColumnCollection TableColumns = dgv.Tag as ColumnCollection;
			if (TableColumns == null) {
				return null;
			}

			ColumnData ImageColumn = TableColumns[dgv.Columns[Column].Name];
			ColumnData PrimaryKeyColumn = TableColumns.PrimaryKeyColumn;
			if (ImageColumn == null || PrimaryKeyColumn == null) {
				return null;
			}
			object cell = null;

			if (cell == null || cell == DBNull.Value) {
				object ID = dgv.Rows[Row].Cells[PrimaryKeyColumn.DisplayName].Value;
				if (ID == null || ID == DBNull.Value) {
					return null;
				}
				int RowID = Convert.ToInt32(ID);
				cell = PrintingPress.Game.ExecuteScalar("SELECT " + HelperFunctions.AddTableBrackets(ImageColumn.DisplayName) + " FROM " + HelperFunctions.AddTableBrackets(TableColumns.FullTableName) + " WHERE " + HelperFunctions.AddTableBrackets(PrimaryKeyColumn.DisplayName) + " = @ID", new QueryParameter("ID", RowID));
			}
			if (cell is byte[]) {
				// ResizeToTooltip limits the size through TooltipSideSize; extraction passes false
				// to keep the full size.
				return GetImageFromBytes((byte[])cell, ResizeToTooltip ? new int?(TooltipSideSize) : new int?());
			}
			return null;

		}

	}
}
