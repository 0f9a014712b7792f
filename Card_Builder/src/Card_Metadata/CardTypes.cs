/*
 * Keeps user-defined card types in a SQLite game database: each type has a row in a meta table and
 * its own table, whose non-ID columns are the type's attributes. Public static methods create,
 * rename, duplicate and delete types, and add, edit, duplicate, delete and reorder attributes;
 * they also build a joined SELECT that expands each paired-data link column into the linked
 * table's columns. The window binds a type list and an attribute grid through a chain of
 * refreshers set up in CardTypes_Load. Each changing action calls a static method, then
 * RefreshData with a callback that reselects by name or index. Display order lives in the meta row
 * as a comma-separated string indexed by each non-ID column's table position, and schema changes
 * rewrite it through RefreshColumnOrder.
 */
using Card_Builder.Paired_Data;
using Card_Builder.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Card_Builder.Card_Metadata
{
    /// <summary>
    /// A window and a set of static helpers at once: the public static members take a PrintingPress
    /// and a parent Form and can be called from outside, while the private instance methods read
    /// the current list and grid selection and pass them to those statics.
    /// </summary>
    public class CardTypes
        : Printing_Press.ChildForm
    {
        /// <summary>
        /// Set on load and whenever the grid has no data source; RefreshAttributeCount replaces it
        /// with a text that includes the row count.
        /// </summary>
        private const string DefaultAttributeHeader = "Attributes:";

        /// <summary>
        /// The name of the tracking table that contains a list of the user-generated card type tables.
        /// </summary>
        public static readonly string MetaTableName = "PPSys_CardTypeTables";

        /// <summary>
        /// Card Type table names are prefixed with this string. Card Types are user defined.
        /// </summary>
        public static readonly string CardTypeNameMangler = "PPCustom_CTT_";

        /// <summary>
        /// The ID column, consistent across system and custom tables.
        /// </summary>
        public static readonly string IDColumn = "ID";

        /// <summary>
        /// The key column which stores names of user-created data, compatible with sqlite_master.
        /// </summary>
        public static readonly string KeyColumn = "Name";

        /// <summary>
        /// The column containing the ID of the default template for this card type.
        /// </summary>
        public static readonly string DefaultTemplateColumn = "DefaultTemplate";

        /// <summary>
        /// The column in MetaTableName that contains an ordered list of column names for the whole list.
        /// </summary>
        public static readonly string OrderColumn = "Order";

        /// <summary>
        /// The char delimiter for lists stored in properties like <see cref="OrderColumn"/>.
        /// </summary>
        public static readonly Char ColumnOrderDelimiter = ',';

        /// <summary>
        /// The ID declaration for user data custom tables.
        /// </summary>
        public static readonly string IdDeclaration = "INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT";

        /// <summary>
        /// The Name declaration for user data custom tables.
        /// </summary>
        public static readonly string NameDeclaration = "TEXT NOT NULL UNIQUE";

        /// <summary>
        /// The card type to paired data relationship table.
        /// </summary>
        public static readonly string CardTypePairedDataRelationshipTable = "PPSys_CardTypeRelationships";

        /// <summary>
        /// The Card Type table id column for <see cref="CardTypePairedDataRelationshipTable"/>
        /// </summary>
        public static readonly string CardTypePairedDataRelationshipCTTableColumn = "CardTypeTable";

        /// <summary>
        /// The field name column for <see cref="CardTypePairedDataRelationshipTable"/>
        /// </summary>
        public static readonly string CardTypePairedDataRelationshipCTFieldColumn = "CardTypeField";

        /// <summary>
        /// The PairedData table id column for <see cref="CardTypePairedDataRelationshipTable"/>
        /// </summary>
        public static readonly string CardTypePairedDataRelationshipPDTableColumn = "PairedDataTypeTable";

        #region Paired Data Card View

        /// <summary>
        /// Per-link record used only while building the view query. It carries the paired data's
        /// user-friendly name, its full table name for the JOIN, the SQL alias that both the SELECT
        /// list and the JOIN use, and the linked table's column list, read once per link.
        /// </summary>
        private class PairedDataViewData
        {
            public string UserFriendlyTable { get; set; }
            public string FullTableName { get; set; }
            public string Alias { get; set; }
            public ColumnCollection Columns { get; set; }

            public PairedDataViewData(string UserFriendlyTable, string Alias, ColumnCollection Columns)
            {
                this.UserFriendlyTable = UserFriendlyTable;
                // The full name follows PairedData's own naming rule, not
                // CardTypes.GetFullTableName, because it names a paired data table.
                this.FullTableName = PairedData.GetFullTableName(UserFriendlyTable);
                this.Alias = Alias;
                this.Columns = Columns;
            }
        }

        /// <summary>
        /// One grid row and one ordering record. SpawnOrder is the column's position in the table
        /// and SortOrder its display position; Browsable(false) hides both from the grid, and
        /// DisplayName renames the DefaultValue header to "Default".
        /// </summary>
        public class AttributeData
        {
            public string Name { get; set; }

            public string Contents { get; set; }

            [DisplayName("Default")]
            public string DefaultValue { get; set; }

            [Browsable(false)]
            public int SortOrder { get; set; }

            [Browsable(false)]
            public int SpawnOrder { get; set; }

            /// <summary>
            /// Comparison for List.Sort by display position. List.Sort is not stable, so entries
            /// with equal SortOrder, as from a repeated number in the order string, come out in no
            /// fixed order.
            /// </summary>
            public static int SortOrderSortingFunction(AttributeData One, AttributeData Other)
            {
                return One.SortOrder.CompareTo(Other.SortOrder);
            }

            /// <summary>
            /// Used to put the list back into table order before the order string is written, so
            /// each written entry lands at its column's spawn index.
            /// </summary>
            public static int SpawnOrderSortingFunction(AttributeData One, AttributeData Other)
            {
                return One.SpawnOrder.CompareTo(Other.SpawnOrder);
            }

            /// <summary>
            /// Only the hash follows Name; Equals stays the default reference comparison, so the
            /// HashSet in MoveElements matches exactly the instances it was filled with.
            /// </summary>
            public override int GetHashCode()
            {
                return Name.GetHashCode();
            }
        }

        /// <summary>
        /// Example: "Monster" gives "PPCustom_CTT_Monster", wrapped by AddTableBrackets unless
        /// AddTableBrackets is false. The unbracketed form is what the sqlite_master lookup and the
        /// template rename compare against.
        /// </summary>
        public static string GetFullTableName(string UserFriendlyName, bool AddTableBrackets = true)
        {
            if (AddTableBrackets)
                return (CardTypeNameMangler + UserFriendlyName).AddTableBrackets();
            else
                return CardTypeNameMangler + UserFriendlyName;
        }

        /// <summary>
        /// Runs the text from GetFullCardViewQuery and passes back the same Columns map, so a
        /// caller can trace each result column to its source table and field.
        /// </summary>
        public static DataTable GetFullCardView(GameData Data, string UserFriendlyTableName, bool DisplayView, out ColumnCollection Columns)
        {
            return Data.ExecuteTable(GetFullCardViewQuery(Data, UserFriendlyTableName, DisplayView, out Columns));
        }

        /// <summary>
        /// Builds one SELECT over a card type table that shows every attribute in the user's
        /// display order. Each paired-data attribute is expanded into the columns of its linked
        /// table. Columns receives one entry per output column, keyed by the output alias.
        /// </summary>
        public static string GetFullCardViewQuery(GameData Data, string UserFriendlyTableName, bool DisplayView, out ColumnCollection Columns)
        {
            // cols and Columns are the same object, so every entry added while the SELECT list is
            // written is what the caller receives.
            ColumnCollection cols = new ColumnCollection();
            Columns = cols;

            // Left unbracketed on purpose: each use below adds brackets itself, and
            // ExecuteTableSchema receives the plain name.
            string tableName = GetFullTableName(UserFriendlyTableName, false);
            // The card type's row ID in the meta table keys both the relationship lookup and the
            // order string below.
            int cardTypeTableId = Convert.ToInt32(Data.ExecuteScalar("SELECT " + IDColumn.AddTableBrackets() + " FROM " + MetaTableName.AddTableBrackets() + " WHERE " + KeyColumn.AddTableBrackets() + " = @Table", new GameData.QueryParameter("Table", UserFriendlyTableName)));
            // Each relationship and paired-data column is qualified with its table name so the
            // join stays unambiguous where the two tables share a column name.
            string relationshipTableName = CardTypePairedDataRelationshipTable.AddTableBrackets();
            string relationshipCTTable = relationshipTableName + "." + CardTypePairedDataRelationshipCTTableColumn.AddTableBrackets();
            string relationshipCTField = relationshipTableName + "." + CardTypePairedDataRelationshipCTFieldColumn.AddTableBrackets();
            string relationshipPDTable = relationshipTableName + "." + CardTypePairedDataRelationshipPDTableColumn.AddTableBrackets();
            string pairedDataTable = PairedData.MetaTableName.AddTableBrackets();
            string pairedDataIdCol = pairedDataTable + "." + PairedData.IDColumn.AddTableBrackets();
            string pairedDataKeyCol = pairedDataTable + "." + PairedData.KeyColumn.AddTableBrackets();
            // The inner join drops a relationship row whose paired data ID has no row in the
            // paired data meta table, so such a field is not in ctFToPD and is selected below as a
            // plain column.
            DataTable relationships = Data.ExecuteTable(
                    "SELECT " + relationshipCTField + ", " + pairedDataKeyCol +
                    " FROM " + relationshipTableName +
                    " INNER JOIN " + pairedDataTable +
                    " ON " + relationshipPDTable + " = " + pairedDataIdCol +
                    " WHERE " + relationshipCTTable + " = @CardTypeTable",
                    null,
                    new GameData.QueryParameter("CardTypeTable", cardTypeTableId));
            // Field name to paired data user-friendly name; ctFToPDViewData holds the matching
            // view record under the same key, and both are filled together.
            Dictionary<string, string> ctFToPD = new Dictionary<string, string>();
            Dictionary<string, PairedDataViewData> ctFToPDViewData = new Dictionary<string, PairedDataViewData>();
            // Example: links on fields Race and Class, in that relationship row order, get aliases
            // aliasTable0 and aliasTable1.
            int aliasNumber = 0;
            // Only the first relationship row for a field is used. Each linked table gets its own
            // alias (aliasTable0, aliasTable1, …) so that two fields linking to the same paired
            // data table can be joined separately.
            foreach (DataRow row in relationships.Rows)
            {
                string ctField = Convert.ToString(row[CardTypePairedDataRelationshipCTFieldColumn]);
                if (!ctFToPD.ContainsKey(ctField))
                {
                    ctFToPD.Add(ctField, Convert.ToString(row[PairedData.KeyColumn]));
                    // The linked table's columns are read here, one read per linked field, even
                    // when two fields link the same paired data table.
                    PairedDataViewData pData = new PairedDataViewData(ctFToPD[ctField], "aliasTable" + aliasNumber++, Data.ExecuteColumnData(PairedData.GetFullTableName(ctFToPD[ctField], false)));
                    ctFToPDViewData.Add(ctField, pData);
                }
            }

            // The schema rows are in table (spawn) order. AttributeData.SpawnOrder indexes back
            // into these rows when the SELECT list is written.
            DataTable attributes = Data.ExecuteTableSchema(tableName);
            // Convert.ToString turns a NULL Order value or a missing row into an empty string,
            // which leaves every column at its spawn position below.
            string orderString = Convert.ToString(Data.ExecuteScalar("SELECT " + OrderColumn.AddTableBrackets() + " FROM " + MetaTableName.AddTableBrackets() + " WHERE " + IDColumn.AddTableBrackets() + " = @TableID", new GameData.QueryParameter("TableID", cardTypeTableId)));
            //This is a copy of the attributes from this table.
            List<AttributeData> columns = new List<AttributeData>();
            // The order string has no entry for ID, so non-ID columns are numbered from 0 no
            // matter where ID sits in the schema.
            int currentRealSpawnOrder = 0;
            // Stays -1 when the table has no ID column; then no ID entry is added and no spawn
            // index is shifted.
            int idSpawnIndex = -1;
            for (int j = 0; j < attributes.Rows.Count; j++)
            {
                // ID is set aside instead of numbered, and its schema position is kept so the
                // SpawnOrder values can be shifted to schema row indexes below.
                if (Convert.ToString(attributes.Rows[j]["ColumnName"]) == IDColumn) // make sure ID is always first
                {
                    idSpawnIndex = j;
                    continue;
                }
                AttributeData ad = new AttributeData();
                // Example: schema ID, Name, Cost gives Name spawn and sort 0 and Cost spawn and
                // sort 1; Name is left null, since the schema row is reached later through
                // SpawnOrder.
                ad.SpawnOrder = ad.SortOrder = currentRealSpawnOrder++;
                columns.Add(ad);
            }
            // The order string lists, by spawn position, the display position of each non-ID
            // column. For example, "2,0,1" shows the first column third, the second first and the
            // third second. Extra entries beyond the column count are ignored. Missing entries
            // keep the spawn position.
            if (!string.IsNullOrWhiteSpace(orderString))
            {
                // RemoveEmptyEntries makes "1,,0" read as two entries, so later entries move up
                // one index.
                string[] sortOrderIndexes = orderString.Split(new char[] { ColumnOrderDelimiter }, StringSplitOptions.RemoveEmptyEntries);
                for (int j = 0; j < Math.Min(sortOrderIndexes.Length, columns.Count); j++)
                {
                    // int.Parse throws on a non-numeric entry. An empty entry never reaches here,
                    // because RemoveEmptyEntries drops it.
                    columns[j].SortOrder = int.Parse(sortOrderIndexes[j]);
                }
            }
            //Add ID here
            if (idSpawnIndex >= 0)
            {
                AttributeData ad = new AttributeData();
                ad.SpawnOrder = idSpawnIndex;
                // -1 sorts ID before every display position, which starts at 0, so ID is the first
                // column of the view.
                ad.SortOrder = -1;
                // Columns at or after ID's schema position move up one so SpawnOrder becomes a
                // schema row index. Example: schema Name, ID, Cost gives idSpawnIndex 1; Cost's
                // SpawnOrder goes from 1 to 2, and Name stays 0.
                for (int j = idSpawnIndex; j < columns.Count; j++)
                    ++columns[j].SpawnOrder;
                // ID is added after the shifting loop, so its own SpawnOrder is not raised.
                columns.Add(ad);
            }
            // From here the SELECT list follows display order, while the schema row is reached
            // through SpawnOrder.
            columns.Sort(AttributeData.SortOrderSortingFunction);

            StringBuilder queryString = new StringBuilder();
            queryString.Append("SELECT ");
            // i counts attributes already written and is used only to decide whether a comma goes
            // before the next one.
            int i = 0;
            foreach (AttributeData ad in columns)
            {
                DataRow row = attributes.Rows[ad.SpawnOrder];
                string fieldName = Convert.ToString(row["ColumnName"]);
                if (i != 0)
                    queryString.Append(", ");
                //Paired data values
                if (ctFToPD.ContainsKey(fieldName))
                {
                    // Counts columns written for this link so a comma goes between them; the comma
                    // before the first one came from the attribute-level check.
                    int pdC = 0;
                    PairedDataViewData pData = ctFToPDViewData[fieldName];
                    foreach (Card_Builder.Utilities.ColumnData pdCol in pData.Columns)
                    {
                        // For a linked field, the card table's own column, which holds the linked
                        // row's key, is not selected either; only the linked table's non-key
                        // columns appear.
                        if (pdCol.IsPrimaryKey)
                        {
                            // faster to ignore ID, and we will use the alias only
                            continue;
                        }
                        if (pdC != 0)
                            queryString.Append(", ");
                        // In the display view, image and blob columns are selected as NULL. This
                        // keeps the column position and name while carrying no binary content.
                        if (pdCol.IsImageColumn && DisplayView)
                            queryString.Append("NULL");
                        else
                        {
                            queryString.Append(pData.Alias.AddTableBrackets());
                            queryString.Append(".");
                            queryString.Append(pdCol.DisplayName.AddTableBrackets());
                        }
                        queryString.Append(" AS ");
                        // Example: field Race with linked column Name is output as "Race Name",
                        // and the same text keys the Columns entry.
                        string colName = fieldName + " " + pdCol.DisplayName;
                        queryString.Append(colName.AddTableBrackets());

                        // Each source ColumnData records the field it came from, so callers can
                        // map an expanded column back to its attribute.
                        cols[colName] = new ColumnData(pdCol.SourceTable, colName, pdCol.FullColumnName, fieldName, pdCol.IsPrimaryKey, pdCol.SqlType, pdCol.DataType);

                        ++pdC;
                    }
                    // ++i and continue bypass the plain-column path, so a linked field never also
                    // appears under its own name.
                    ++i;
                    continue;
                }
                // The schema table's DataType cell holds a Type, so a byte[] column is a blob; in
                // the display view it becomes NULL under the same alias.
                if (typeof(byte[]).Equals(row["DataType"]) && DisplayView)
                    queryString.Append("NULL");
                else
                {
                    queryString.Append(tableName.AddTableBrackets());
                    queryString.Append(".");
                    queryString.Append(fieldName.AddTableBrackets());
                }
                queryString.Append(" AS ");
                queryString.Append(fieldName.AddTableBrackets());

                // Plain columns have no originating field, so null is passed where paired columns
                // pass fieldName.
                cols[fieldName] = new ColumnData(tableName, fieldName, fieldName, null, Convert.ToBoolean(row["IsKey"]), Convert.ToString(row["DataTypeName"]), row["DataType"] as Type);
                ++i;
            }
            // The card table is named without an alias, matching the qualified names used for
            // plain columns above.
            queryString.Append(" FROM ");
            queryString.Append(tableName.AddTableBrackets());
            // The joins are LEFT OUTER so that a card whose link is empty or points at a missing
            // row still appears, with NULLs in the paired columns.
            foreach (DataRow row in attributes.Rows)
            {
                string fieldName = Convert.ToString(row["ColumnName"]);
                if (ctFToPD.ContainsKey(fieldName)) // only paired data fields
                {
                    PairedDataViewData pData = ctFToPDViewData[fieldName];
                    // Example: LEFT OUTER JOIN the Races paired table AS aliasTable0 ON the card
                    // table's Race column equal to aliasTable0's paired ID column.
                    queryString.Append(" LEFT OUTER JOIN ");
                    queryString.Append(pData.FullTableName.AddTableBrackets());
                    queryString.Append(" ");
                    queryString.Append(pData.Alias.AddTableBrackets());
                    queryString.Append(" ON ");
                    queryString.Append(tableName.AddTableBrackets());
                    queryString.Append(".");
                    queryString.Append(fieldName.AddTableBrackets());
                    queryString.Append(" = ");
                    queryString.Append(pData.Alias.AddTableBrackets());
                    queryString.Append(".");
                    queryString.Append(PairedData.IDColumn.AddTableBrackets());
                    // The trailing space keeps the next JOIN separated from this one.
                    queryString.Append(" ");
                }
            }

            return queryString.ToString();
        }

        /// <summary>
        /// Returns one value from a card's attributes, according to the same rules as seen in the Inspect Cards/Decks Window.
        /// </summary>
        /// <param name="Data"></param>
        /// <param name="UserFriendlyTableName"></param>
        /// <param name="Column"></param>
        /// <param name="IDColumn"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static object GetScalarFromFullCardView(GameData Data, string UserFriendlyTableName, string Column, string IDColumn, object ID)
        {
            // The view is wrapped as a subquery aliased a, so Column and IDColumn name output
            // aliases of the view, such as "Race Name", not card table columns. The IDColumn
            // parameter hides the class field of the same name.
            StringBuilder queryString = new StringBuilder();
            queryString.Append("SELECT ");
            queryString.Append(Column.AddTableBrackets());
            queryString.Append(" FROM (");
            ColumnCollection endCollection;
            // DisplayView is false, so image and blob columns keep their content in this lookup.
            queryString.Append(GetFullCardViewQuery(Data, UserFriendlyTableName, false, out endCollection));
            queryString.Append(") a WHERE ");
            queryString.Append(IDColumn.AddTableBrackets());
            queryString.Append(" = @ID");
            return Data.ExecuteScalar(queryString.ToString(), new GameData.QueryParameter("ID", ID));
        }

        /// <summary>
        /// Returns one row of attributes from a card, according to the same rules as seen in the Inspect Cards/Decks Window.
        /// </summary>
        /// <param name="Data"></param>
        /// <param name="UserFriendlyTableName"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static IGetData GetSingleCardFromFullCardView(GameData Data, string UserFriendlyTableName, int ID)
        {
            // Unlike GetScalarFromFullCardView, IDColumn here is the class field, so the filter is
            // on the view's ID output column.
            StringBuilder queryString = new StringBuilder();
            queryString.Append("SELECT ");
            queryString.Append("*");
            queryString.Append(" FROM (");
            ColumnCollection endCollection;
            queryString.Append(GetFullCardViewQuery(Data, UserFriendlyTableName, false, out endCollection));
            queryString.Append(") a WHERE ");
            queryString.Append(IDColumn.AddTableBrackets());
            queryString.Append(" = @ID");
            DataTable singleRowsTable = Data.ExecuteTable(queryString.ToString(), null, new GameData.QueryParameter("ID", ID));
            // No matching card gives null instead of an empty wrapper.
            if (singleRowsTable.Rows.Count <= 0)
                return null;
            // ID is the card table's primary key, so at most one row is expected and only the
            // first is wrapped.
            return new DataRowWrapper(singleRowsTable.Rows[0]);
        }

        #endregion Paired Data Card View

        /// <summary>
        /// Only controls are built here; refresher wiring waits for CardTypes_Load.
        /// </summary>
        public CardTypes(PrintingPress Press)
            : base(Press)
        {
            InitializeComponent();
        }

        #region Events

        /// <summary>
        /// The refreshers form a chain. A card type refresh also refreshes the attribute grid and
        /// the template box, and selection events trigger the matching refresher instead of calling
        /// a handler directly.
        /// </summary>
        private void CardTypes_Load(object sender, EventArgs e)
        {
            lblCardTypeCount.Text = "";
            lblAttributeHeader.Text = DefaultAttributeHeader;

            // MainRefresher is the root of the chain and rebinds the type list.
            RootRefresher.OnRefresh += MainRefresher;

            // AddDependent returns a handler that is also hooked to the list's selection event, so
            // a user selection runs the type refresher directly.
            var typeRefresher = RootRefresher.AddDependent(lbCardType_Refresher);
            lbCardTypes.SelectedIndexChanged += typeRefresher;
            var attributeRefresher = typeRefresher.AddDependent(dgvAttributes_Refresher);
            // A grid selection change only recomputes which attribute buttons are enabled.
            dgvAttributes.SelectionChanged += attributeRefresher;
            var templateRefresher = typeRefresher.AddDependent(cbDefaultTemplate_Refresher);
            // A template choice runs cbDefaultTemplate_Refresher, which writes it to the database
            // at once.
            cbDefaultTemplate.SelectedIndexChanged += templateRefresher;
        }

        #region Subwindow

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion Subwindow

        #region Refreshers

        /// <summary>
        /// ControlPersist keeps the list selection across the rebind. The list is ordered by name,
        /// so indexes shift after a rename or add, and callers reselect by name.
        /// </summary>
        private void MainRefresher(object sender, EventArgs e)
        {
            // ControlPersist is disposed at the end of the using block, after the new data source
            // is bound.
            using (var persist = ControlPersist.Get(lbCardTypes))
            {
                // ID and Name are both selected so the list can show names while SelectedValue
                // gives IDs.
                DataTable dt = PrintingPress.Game.ExecuteTable("SELECT " + IDColumn.AddTableBrackets() + ", " + KeyColumn.AddTableBrackets() + " FROM " + MetaTableName.AddTableBrackets() + " ORDER BY " + KeyColumn.AddTableBrackets());
                lbCardTypes.DisplayMember = KeyColumn;
                lbCardTypes.ValueMember = IDColumn;
                // DataSource is set after DisplayMember and ValueMember, so the first bind already
                // uses them; setting it raises DataSourceChanged, which updates the count label.
                lbCardTypes.DataSource = dt;
            }
        }

        /// <summary>
        /// Runs on every card type selection change. With no selection, all editing controls are
        /// disabled and the grid is emptied. Otherwise, templates, the default template, the
        /// schema, links and order are all read under one connection.
        /// </summary>
        private void lbCardType_Refresher(object sender, EventArgs e)
        {
            using (var persist = ControlPersist.Get(dgvAttributes))
            {
                // For a multi-select list, Text is the display text of the lowest selected item,
                // so actions on one type use that item.
                string typeName = lbCardTypes.Text;
                // Convert.ToInt32 of a null SelectedValue gives 0.
                int typeID = Convert.ToInt32(lbCardTypes.SelectedValue);
                // An empty Text means nothing is selected. typeID is not used on this path.
                if (string.IsNullOrEmpty(typeName))
                {
                    // One chained assignment turns off every control that needs a selected type;
                    // the list and the add-type button are not in the chain and stay usable.
                    duplicateToolStripMenuItem.Enabled = deleteToolStripMenuItem.Enabled = attributesToolStripMenuItem.Enabled = txtCardTypeName.Enabled = cbDefaultTemplate.Enabled = btnAttributeAdd.Enabled = dgvAttributes.Enabled = btnCardTypeDelete.Enabled = btnCardTypeDuplicate.Enabled = false;
                    lblCardTypeName.Text = txtCardTypeName.Text = "";
                    // An empty list rather than null keeps a data source bound, so the header
                    // reads "Attributes (0):".
                    dgvAttributes.DataSource = new List<AttributeData>();
                }
                else
                {
                    duplicateToolStripMenuItem.Enabled = deleteToolStripMenuItem.Enabled = attributesToolStripMenuItem.Enabled = txtCardTypeName.Enabled = cbDefaultTemplate.Enabled = btnAttributeAdd.Enabled = dgvAttributes.Enabled = btnCardTypeDelete.Enabled = btnCardTypeDuplicate.Enabled = true;
                    // The label and the text box both get the name; txtCardTypeName_Leave compares
                    // them to tell whether a rename is pending.
                    lblCardTypeName.Text = txtCardTypeName.Text = typeName;

                    Dictionary<string, string> relationships = new Dictionary<string, string>(); // Maps attributes to the paired data
                    DataTable dt;
                    string orderString;
                    using (this.PrintingPress.Game.CreateConnection())
                    {
                        //Get templates of this type
                        DataTable templates = this.PrintingPress.Game.ExecuteTable("SELECT " + Card_Builder.Template_Builder.TemplateBuilder.IDColumn.AddTableBrackets() + ", " + Card_Builder.Template_Builder.TemplateBuilder.KeyColumn.AddTableBrackets() + " FROM " + Card_Builder.Template_Builder.TemplateBuilder.MetaTableName.AddTableBrackets() + " WHERE " + Card_Builder.Template_Builder.TemplateBuilder.CardTypeTableColumn.AddTableBrackets() + " = @CtId", null, new GameData.QueryParameter("CtId", typeID));
                        // DefaultTemplate and Order come from one read of the meta row, looked up
                        // by ID rather than by name.
                        DataTable thisType = this.PrintingPress.Game.ExecuteTable("SELECT " + DefaultTemplateColumn.AddTableBrackets() + ", " + OrderColumn.AddTableBrackets() + " FROM " + MetaTableName.AddTableBrackets() + " WHERE " + IDColumn.AddTableBrackets() + " = @ID", null, new GameData.QueryParameter("ID", typeID));
                        // Row 0 is assumed to exist because the ID came from the bound meta table.
                        Object defaultTemplate = thisType.Rows[0][DefaultTemplateColumn];
                        // A NULL Order becomes an empty string, which leaves the grid in spawn
                        // order.
                        orderString = Convert.ToString(thisType.Rows[0][OrderColumn]);
                        //Add a none entry
                        DataRow noneEntry = templates.NewRow();
                        noneEntry[Card_Builder.Template_Builder.TemplateBuilder.IDColumn] = -1;
                        noneEntry[Card_Builder.Template_Builder.TemplateBuilder.KeyColumn] = "(none)";
                        // InsertAt 0 puts "(none)" first, the index SelectTemplate falls back to;
                        // its -1 matches the value stored for no default.
                        templates.Rows.InsertAt(noneEntry, 0);
                        cbDefaultTemplate.DisplayMember = Card_Builder.Template_Builder.TemplateBuilder.KeyColumn;
                        cbDefaultTemplate.ValueMember = Card_Builder.Template_Builder.TemplateBuilder.IDColumn;
                        // Each selection change made here, from the binding and from
                        // SelectTemplate, is written back by cbDefaultTemplate_Refresher, so the
                        // stored default ends as the item SelectTemplate lands on.
                        cbDefaultTemplate.DataSource = templates;
                        // A NULL default or an ID with no matching template falls back to "(none)"
                        // through SelectTemplate.
                        SelectTemplate((defaultTemplate != null && defaultTemplate != DBNull.Value)? Convert.ToInt32(defaultTemplate) : -1);

                        dt = Game.ExecuteTable("PRAGMA table_info(" + GetFullTableName(typeName) + ");");
                        //Get usable relationships
                        IReadData paReader = this.PrintingPress.Game.ExecuteReader("SELECT " + CardTypePairedDataRelationshipTable.AddTableBrackets() + "." + CardTypePairedDataRelationshipCTFieldColumn.AddTableBrackets() + ", " + Paired_Data.PairedData.MetaTableName.AddTableBrackets() + "." + (Paired_Data.PairedData.KeyColumn).AddTableBrackets() + " FROM " + CardTypePairedDataRelationshipTable.AddTableBrackets() + " INNER JOIN " + Paired_Data.PairedData.MetaTableName.AddTableBrackets() + " ON " + CardTypePairedDataRelationshipTable.AddTableBrackets() + "." + CardTypePairedDataRelationshipPDTableColumn.AddTableBrackets() + " = " + Paired_Data.PairedData.MetaTableName.AddTableBrackets() + "." + Paired_Data.PairedData.IDColumn.AddTableBrackets() + " WHERE " + CardTypePairedDataRelationshipTable.AddTableBrackets() + "." + CardTypePairedDataRelationshipCTTableColumn.AddTableBrackets() + " = @CardTypeTable", new GameData.QueryParameter("CardTypeTable", typeID));
                        // Only fields that still have a paired data row are returned, because of
                        // the inner join.
                        while (paReader.Read())
                        {
                            string fieldName = Convert.ToString(paReader[CardTypePairedDataRelationshipCTFieldColumn]);
                            string relationship = Convert.ToString(paReader[Paired_Data.PairedData.KeyColumn]);
                            // The first relationship row for a field wins, matching
                            // GetFullCardViewQuery.
                            if (!relationships.ContainsKey(fieldName))
                                relationships.Add(fieldName, relationship);
                        }
                        // The reader is closed before the connection scope ends.
                        paReader.Dispose();
                    }

                    List<AttributeData> attributes = new List<AttributeData>();
                    foreach (DataRow row in dt.Rows)
                    {
                        string columnName = Convert.ToString(row["name"]);
                        if (columnName == IDColumn)
                            continue;
                        AttributeData data = new AttributeData();
                        data.Name = columnName;
                        if (relationships.ContainsKey(columnName))
                        {
                            //case where attribute is a paired data
                            data.Contents = relationships[columnName];
                            // A paired-data default is stored as the linked row's ID. It is shown
                            // by that row's name. A non-numeric or missing default shows as empty.
                            int defaultVal;
                            // Example: a stored default of 3 looks up row 3 of the linked table
                            // and shows its key name; if that row is missing, Convert.ToString of
                            // the empty result gives an empty string.
                            if (Int32.TryParse(Convert.ToString(row["dflt_value"]), out defaultVal))
                            {
                                Object name = this.PrintingPress.Game.ExecuteScalar("SELECT " + Paired_Data.PairedData.KeyColumn.AddTableBrackets() + " FROM " + Paired_Data.PairedData.GetFullTableName(relationships[columnName]) + " WHERE " + Paired_Data.PairedData.IDColumn.AddTableBrackets() + " = @ID", new GameData.QueryParameter("ID", defaultVal));
                                data.DefaultValue = Convert.ToString(name);
                            }
                            else
                                data.DefaultValue = "";
                        }
                        else
                        {
                            //case where attribute is a sql datatype
                            Contents sqlType = HelperFunctions.ContentFromSqlType(Convert.ToString(row["type"]));
                            // The Contents enum name for the SQL type, such as Text, is what the
                            // grid shows.
                            data.Contents = sqlType.ToString();
                            string defaultVal = Convert.ToString(row["dflt_value"]);
                            // The raw DDL literal in dflt_value goes through StripMetaDefaultValue
                            // before it is shown.
                            defaultVal = HelperFunctions.StripMetaDefaultValue(defaultVal);
                            data.DefaultValue = defaultVal;
                        }
                        // The grid list leaves ID out, so these indexes line up with the order
                        // string entries.
                        data.SpawnOrder = data.SortOrder = attributes.Count;
                        attributes.Add(data);
                    }
                    if (!string.IsNullOrWhiteSpace(orderString))
                    {
                        string[] sortOrderIndexes = orderString.Split(new char[] { ColumnOrderDelimiter }, StringSplitOptions.RemoveEmptyEntries);
                        // Unlike the view query, non-numeric entries are skipped here and keep
                        // their spawn position. If there are more entries than attributes,
                        // indexing goes past the list.
                        for (int j = 0; j < sortOrderIndexes.Length; j++)
                        {
                            int sortOrder;
                            if (int.TryParse(sortOrderIndexes[j], out sortOrder))
                                attributes[j].SortOrder = sortOrder;
                        }
                        // Sorting happens only when an order string exists; without one the list
                        // is already in spawn order, which is the same as display order.
                        attributes.Sort(AttributeData.SortOrderSortingFunction);
                    }
                    // Binding raises DataSourceChanged, which refreshes the attribute count in the
                    // header.
                    dgvAttributes.DataSource = attributes;
                }
            }
        }

        /// <summary>
        /// Up is possible when some selected row has an unselected row directly above it, and down
        /// likewise. Both need a partial selection, because moving everything changes nothing.
        /// </summary>
        private void dgvAttributes_Refresher(object sender, EventArgs e)
        {
            // Edit works on exactly one row, while duplicate and delete accept any number.
            btnAttributeEdit.Enabled = editAttributeToolStripMenuItem.Enabled = (dgvAttributes.SelectedRows.Count == 1);
            duplicateAttributeToolStripMenuItem.Enabled = deleteAttributeToolStripMenuItem.Enabled = btnAttributeDuplicate.Enabled = btnAttributeDelete.Enabled = (dgvAttributes.SelectedRows.Count > 0);
            bool isPartialSelection = (dgvAttributes.SelectedRows.Count < dgvAttributes.Rows.Count && dgvAttributes.SelectedRows.Count > 0);
            bool isUpPossible = false;
            bool isDownPossible = false;
            foreach (DataGridViewRow row in dgvAttributes.SelectedRows)
            {
                // Example: rows 0 to 4 with 2 and 3 selected: row 2 has unselected row 1 above, so
                // up is possible; row 3 has unselected row 4 below, so down is possible.
                if (row.Index > 0 && !dgvAttributes.Rows[row.Index - 1].Selected) // contiguous selection Up check
                    isUpPossible = true;
                if (row.Index < dgvAttributes.RowCount - 1 && !dgvAttributes.Rows[row.Index + 1].Selected)
                    isDownPossible = true;
            }
            btnDisplayUp.Enabled = (isUpPossible && isPartialSelection);
            btnDisplayDown.Enabled = (isDownPossible && isPartialSelection);
        }

        /// <summary>
        /// Fired by the template combo box, including the rebind in lbCardType_Refresher, so it
        /// writes the current choice back every time it changes. "(none)" or no item stores -1.
        /// </summary>
        private void cbDefaultTemplate_Refresher(object sender, EventArgs e)
        {
            // A refresh can run with no type selected; then nothing is written.
            if (lbCardTypes.SelectedItem == null)
                return;
            int cardTypeID = Convert.ToInt32(lbCardTypes.SelectedValue);
            // SelectedValue is the template ID from ValueMember, and "(none)" carries -1.
            int newTemplateID = cbDefaultTemplate.SelectedItem != null ? Convert.ToInt32(cbDefaultTemplate.SelectedValue) : -1;
            // Runs on each change, so the database follows the combo box at once with no separate
            // save step.
            UpdateDefaultTemplate(PrintingPress, cardTypeID, newTemplateID);
        }

        #endregion Refreshers

        /// <summary>
        /// Adds nothing to the base refresh; AfterRefresh is passed straight through.
        /// </summary>
        protected override void OnRefreshData(Action AfterRefresh = null)
        {
            base.OnRefreshData(AfterRefresh);
        }

        /// <summary>
        /// Selects the first type after the first load so the attribute pane is filled.
        /// ClearSelected comes first because the list allows multiple selection.
        /// </summary>
        protected override void FirstLoad()
        {
            base.FirstLoad();
            // With no types the pane stays disabled, since nothing is selected.
            if (lbCardTypes.Items.Count > 0)
            {
                lbCardTypes.ClearSelected();
                lbCardTypes.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Only the list index is saved. It must be read back in the same order by OnReadState.
        /// </summary>
        protected override void OnWriteState(System.IO.BinaryWriter Writer)
        {
            base.OnWriteState(Writer);
            // A -1 for no selection is written as is; OnReadState assigns it back, leaving nothing
            // selected.
            Writer.Write(lbCardTypes.SelectedIndex);
        }

        protected override void OnReadState(System.IO.BinaryReader Reader)
        {
            base.OnReadState(Reader);
            // A saved index at or past the item count, as after types were deleted, is dropped and
            // the list is left with no selection.
            int selIndex = Reader.ReadInt32();
            // The index is applied through AddResolution because the list is empty until the
            // refresh binds its data.
            RootRefresher.AddResolution(() => { lbCardTypes.ClearSelected(); if (selIndex < lbCardTypes.Items.Count) lbCardTypes.SelectedIndex = selIndex; });
        }

        #region Types

        /// <summary>
        /// Creates the meta row and then the table. last_insert_rowid is read inside the same
        /// connection scope so it refers to this insert. Every new type starts with ID and a text
        /// "Name" attribute. The -1 table ID is only used for paired data types.
        /// </summary>
        public static bool CreateCardType(PrintingPress PrintingPress, Form Form, out string CreatedTable)
        {
            CreatedTable = null;

            // The dialog supplies the name, and it is read only after OK.
            AddCardType addCardType = new AddCardType(PrintingPress);
            addCardType.StartPosition = FormStartPosition.CenterParent;
            if (addCardType.ShowDialog(Form) == DialogResult.OK)
            {
                string typeName = addCardType.NewTypeName;

                using (PrintingPress.Game.CreateConnection())
                {
                    // The meta row is inserted first so its ID exists for the Name attribute step
                    // below.
                    PrintingPress.Game.ExecuteNonQuery("INSERT INTO " + MetaTableName.AddTableBrackets() + "(" + KeyColumn.AddTableBrackets() + ") VALUES (@Name)", new GameData.QueryParameter("Name", typeName));
                    int tableId = Convert.ToInt32(PrintingPress.Game.ExecuteScalar("SELECT last_insert_rowid();"));
                    // The new table holds only ID; the ID name is quoted with single quotes, which
                    // SQLite also reads as an identifier in a column definition.
                    PrintingPress.Game.ExecuteNonQuery("CREATE TABLE " + GetFullTableName(typeName) + " ('" + IDColumn + "' " + IdDeclaration + ")");
                    CreatedTable = typeName;
                    // Going through AddAttribute instead of the CREATE statement writes the order
                    // string as well: an empty string plus one non-ID column gives "0".
                    AddAttribute(PrintingPress, GetFullTableName(typeName), tableId, "Name", Contents.Text.ToString(), -1, null);
                    return true;
                }
            }
            return false;
        }

        private void CreateCardType()
        {
            string createdTable;
            if (CreateCardType(PrintingPress, this, out createdTable))
            {
                // The selection waits for the callback because the list holds the new name only
                // after the refresh rebinds it.
                RefreshData(()=> {
                    SelectCardType(createdTable);
                });
            }
        }

        /// <summary>
        /// Returns true when the name is unchanged, without checks. Otherwise, the new name must
        /// pass CanCreateTable. The meta row is renamed before ALTER TABLE, and both use the
        /// user-friendly names given.
        /// </summary>
        public static bool RenameTable(PrintingPress PrintingPress, Form Form, string OldTable, string NewTable)
        {
            if (OldTable == NewTable)
                return true;
            string errorMessage;
            // On failure the CanCreateTable message is shown and nothing in the database changes.
            if (!HelperFunctions.CanCreateTable(NewTable, PrintingPress.Game, MetaTableName, KeyColumn, "type", out errorMessage))
            {
                MessageBox.Show(errorMessage, "Create Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            using (PrintingPress.Game.CreateConnection())
            {
                // The ID is read by the old name before the meta row is renamed, since afterwards
                // no row has that name.
                int cardTypeID = Convert.ToInt32(PrintingPress.Game.ExecuteScalar("SELECT " + IDColumn.AddTableBrackets() + " FROM " + MetaTableName.AddTableBrackets() + " WHERE " + KeyColumn.AddTableBrackets() + " = @Table", new GameData.QueryParameter("Table", OldTable)));
                // Template source names are mapped from the old unbracketed full table name to the
                // new one.
                Card_Builder.Template_Builder.TemplateBuilder.RenameTemplateSourceTableFromCardType(PrintingPress, cardTypeID, new Dictionary<string, string> { { GetFullTableName(OldTable, false), GetFullTableName(NewTable, false) } }); // must happen before rename
                PrintingPress.Game.ExecuteNonQuery("UPDATE " + MetaTableName.AddTableBrackets() + " SET " + KeyColumn.AddTableBrackets() + " = @NewName WHERE " + KeyColumn.AddTableBrackets() + " = @OldName", new GameData.QueryParameter("NewName", NewTable), new GameData.QueryParameter("OldName", OldTable));
                // The meta row and the table are renamed by separate statements in the same
                // connection scope.
                PrintingPress.Game.ExecuteNonQuery("ALTER TABLE " + GetFullTableName(OldTable) + "RENAME TO " + GetFullTableName(NewTable) + ";");
                return true;
            }
        }

        /// <summary>
        /// Renames using the list's current name as the old name and the text box as the new one.
        /// On success, the refresh reselects by the new name, because the list is sorted by name.
        /// </summary>
        private bool RenameTableFromTextbox()
        {
            // lbCardTypes.Text still holds the old name, since the list is rebound only by the
            // refresh below.
            string typeName = lbCardTypes.Text;
                    string newTypeName = txtCardTypeName.Text;
                    if (RenameTable(this.PrintingPress, this, typeName, newTypeName))
                    {
                        RefreshData(()=> {
                            SelectCardType(newTypeName);
                        });
                        return true;
                    }
            return false;
        }

        /// <summary>
        /// Each duplicate gets a name not already in keys. The name is added to keys at once, so
        /// several duplicates of one type in a single call do not collide. The table is recreated
        /// from its stored CREATE statement, with only the first occurrence of the old name
        /// replaced. Then the rows and the paired-data links are copied under the new ID.
        /// </summary>
        public static bool DuplicateCardType(PrintingPress PrintingPress, ICollection<TableIdentifier> Types, out IEnumerable<TableIdentifier> CreatedTables)
        {
            List<TableIdentifier> createdTables = new List<TableIdentifier>();
            CreatedTables = createdTables;
            using (PrintingPress.Game.CreateConnection())
            {
                // keys starts with every existing type name, so GetDuplicateName picks a name not
                // in use.
                HashSet<string> keys = new HashSet<string>();
                IReadData dr = PrintingPress.Game.ExecuteReader("SELECT " + KeyColumn.AddTableBrackets() + " FROM " + MetaTableName.AddTableBrackets());
                while (dr.Read())
                    keys.Add(dr[KeyColumn] as string);
                foreach (TableIdentifier curTable in Types)
                {
                    // Name is the user-friendly name; the ID is used only to copy relationship
                    // rows.
                    string key = curTable.Name;
                    string duplicateName = HelperFunctions.GetDuplicateName(key, keys);
                    keys.Add(duplicateName);
                    // sqlite_master keeps the CREATE text for each table under its unbracketed
                    // name.
                    string sqlQuery = Convert.ToString(PrintingPress.Game.ExecuteScalar("SELECT sql FROM sqlite_master WHERE type='table' AND name=@OldTable", new GameData.QueryParameter("OldTable", GetFullTableName(key, false))));
                    // The first occurrence is the table name right after CREATE TABLE, so column
                    // definitions later in the text are left as they are.
                    sqlQuery = HelperFunctions.ReplaceFirst(sqlQuery, GetFullTableName(key, false), GetFullTableName(duplicateName, false));
                    // The meta row is inserted before the table is created so that
                    // last_insert_rowid gives the new type's ID for the copied relationships.
                    PrintingPress.Game.ExecuteNonQuery("INSERT INTO " + MetaTableName.AddTableBrackets() + " (" + KeyColumn.AddTableBrackets() + ") VALUES (@Name);", new GameData.QueryParameter("Name", duplicateName));
                    int tableId = Convert.ToInt32(PrintingPress.Game.ExecuteScalar("SELECT last_insert_rowid();"));
                    // The copied CREATE text gives the new table the same columns, types, defaults
                    // and key as the source.
                    PrintingPress.Game.ExecuteNonQuery(sqlQuery);
                    // SELECT * relies on the new table having the same column order as the source,
                    // which holds because it comes from the same CREATE statement.
                    PrintingPress.Game.ExecuteNonQuery("INSERT INTO " + GetFullTableName(duplicateName) + " SELECT * FROM " + GetFullTableName(key) + ";");
                    // Copied links take the new type's ID and keep the field names and paired data
                    // IDs, since the new table has the same columns.
                    PrintingPress.Game.ExecuteNonQuery("INSERT INTO " + CardTypePairedDataRelationshipTable.AddTableBrackets() + " (" + CardTypePairedDataRelationshipCTTableColumn.AddTableBrackets() + ", " + CardTypePairedDataRelationshipCTFieldColumn.AddTableBrackets() + ", " + CardTypePairedDataRelationshipPDTableColumn.AddTableBrackets() + ") SELECT @NewID, " + CardTypePairedDataRelationshipCTFieldColumn.AddTableBrackets() + ", " + CardTypePairedDataRelationshipPDTableColumn.AddTableBrackets() + " FROM " + CardTypePairedDataRelationshipTable.AddTableBrackets() + " WHERE " + CardTypePairedDataRelationshipCTTableColumn.AddTableBrackets() + " = @OldID", new GameData.QueryParameter("NewID", tableId), new GameData.QueryParameter("OldID", curTable.ID));
                    PrintingPress.TouchGameData();
                    // The new ID is returned with the name so callers can refer to the copy by
                    // either.
                    createdTables.Add(new TableIdentifier(duplicateName, tableId));
                }
                dr.Dispose();
            }
            return true;
        }

        private void DuplicateCardTypes()
        {
            IEnumerable<TableIdentifier> createdTables;
            List<TableIdentifier> types = new List<TableIdentifier>();
            // Items of a bound list are DataRowView rows, read here by the Name and ID columns.
            foreach (DataRowView row in lbCardTypes.SelectedItems)
            {
                TableIdentifier currentType = new TableIdentifier(Convert.ToString(row[KeyColumn]), Convert.ToInt32(row[IDColumn]));
                types.Add(currentType);
            }
            if (types.Count <= 0)
                return;
            if (DuplicateCardType(PrintingPress, types, out createdTables))
            {
                RefreshData(()=> {
                    // Selects the first duplicate. This is never empty here, since types had at
                    // least one entry.
                    SelectCardType(createdTables.FirstOrDefault().Name);
                });
            }
        }

        /// <summary>
        /// An empty collection returns true without prompting. A second, stronger prompt is shown
        /// only when a type has templates. Declining either prompt returns false and deletes
        /// nothing.
        /// </summary>
        public static bool DeleteCardTypes(PrintingPress PrintingPress, ICollection<TableIdentifier> Types)
        {
            if (Types.Count <= 0)
                return true;
            // The count in the message is every type passed, whether or not it has templates.
            if (MessageBox.Show(String.Format("Are you sure you want to delete {0} card type(s)?", Types.Count), "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return false;
            using (PrintingPress.Game.CreateConnection())
            {
                // Keyed by card type ID; only types with at least one template get an entry.
                Dictionary<int, List<TableIdentifier>> templatesToDelete = new Dictionary<int, List<TableIdentifier>>();
                //loop through and check if templates are to be deleted
                foreach (TableIdentifier curTable in Types)
                {
                    // Templates are gathered before any delete, so the second prompt can be
                    // answered before anything changes.
                    using (IReadData dr = PrintingPress.Game.ExecuteReader("SELECT " + Card_Builder.Template_Builder.TemplateBuilder.IDColumn.AddTableBrackets() + ", " + Card_Builder.Template_Builder.TemplateBuilder.KeyColumn.AddTableBrackets() + " FROM " + Card_Builder.Template_Builder.TemplateBuilder.MetaTableName.AddTableBrackets() + " WHERE " + Card_Builder.Template_Builder.TemplateBuilder.CardTypeTableColumn.AddTableBrackets() + " = @CardTypeID", new GameData.QueryParameter("CardTypeID", curTable.ID)))
                    {
                        List<TableIdentifier> templates = new List<TableIdentifier>();
                        while (dr.Read())
                        {
                            // Each template is kept by name and ID so
                            // TemplateBuilder.DeleteTemplates can remove it later.
                            templates.Add(new TableIdentifier(Convert.ToString(dr[Card_Builder.Template_Builder.TemplateBuilder.KeyColumn]), Convert.ToInt32(dr[Card_Builder.Template_Builder.TemplateBuilder.IDColumn])));
                        }
                        if (templates.Count > 0)
                            templatesToDelete.Add(curTable.ID, templates);
                    }
                }
                //prompt and actually delete if necessary
                if (templatesToDelete.Count > 0 && MessageBox.Show(String.Format("Are you REALLY sure you want to delete {0} card type(s)? At least card type has templates attached.", Types.Count), "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return false;
                // For each type, the meta row, its paired-data links and its table are removed,
                // and then its templates. Types with no templates have no entry in
                // templatesToDelete.
                foreach (TableIdentifier curTable in Types)
                {
                    // The meta row goes first, then the links, then the table; each is its own
                    // statement in the shared connection scope.
                    PrintingPress.Game.ExecuteNonQuery("DELETE FROM " + MetaTableName.AddTableBrackets() + " WHERE " + IDColumn.AddTableBrackets() + " = @ID", new GameData.QueryParameter("ID", curTable.ID));
                    PrintingPress.Game.ExecuteNonQuery("DELETE FROM " + CardTypePairedDataRelationshipTable.AddTableBrackets() + " WHERE " + CardTypePairedDataRelationshipCTTableColumn.AddTableBrackets() + " = @ID", new GameData.QueryParameter("ID", curTable.ID));
                    // The table is dropped by the bracketed full name derived from the stored
                    // user-friendly name.
                    PrintingPress.Game.ExecuteNonQuery("DROP TABLE " + GetFullTableName(curTable.Name));
                    if (templatesToDelete.ContainsKey(curTable.ID))
                        Card_Builder.Template_Builder.TemplateBuilder.DeleteTemplates(PrintingPress, templatesToDelete[curTable.ID], false);
                }
            }
            return true;
        }

        private void DeleteCardTypes()
        {
            List<TableIdentifier> types = new List<TableIdentifier>();
            foreach (DataRowView row in lbCardTypes.SelectedItems)
            {
                TableIdentifier currentType = new TableIdentifier(Convert.ToString(row[KeyColumn]), Convert.ToInt32(row[IDColumn]));
                types.Add(currentType);
            }
            if (types.Count <= 0)
                return;

            if (DeleteCardTypes(this.PrintingPress, types))
            {
                RefreshData(()=> {
                    // Null clears the selection, since the deleted types are gone from the list.
                    SelectCardType(null);
                });
            }
        }

        #endregion Types

        #region Attributes

        /// <summary>
        /// Moves the selected attributes one step, as a block. Display positions are renumbered
        /// 0..n-1, and the order string is then written in spawn order, so each entry stays tied to
        /// its schema column.
        /// </summary>
        private bool MoveElements(bool up)
        {
            int tableId = Convert.ToInt32(lbCardTypes.SelectedValue);
            // The grid source is the List bound by lbCardType_Refresher; any other source leaves
            // the order unchanged.
            List<AttributeData> attributes = dgvAttributes.DataSource as List<AttributeData>;
            if (attributes == null)
                return false;

            List<AttributeData> attributesToMove = new List<AttributeData>();
            foreach (DataGridViewRow row in dgvAttributes.SelectedRows)
            {
                AttributeData attribute = row.DataBoundItem as AttributeData;
                if (attribute != null)
                    attributesToMove.Add(attribute);
            }
            // A selected item never swaps with another selected item, so contiguous blocks stay
            // together and a block at the edge stays put.
            HashSet<AttributeData> selectedAttributes = new HashSet<AttributeData>(attributesToMove);

            // Sorting by display position lets each selected item move in turn from the top when
            // going up.
            attributesToMove.Sort(AttributeData.SortOrderSortingFunction);
            // When moving down, the lowest item is moved first, so it frees the slot the next
            // selected item moves into.
            if (!up)
                attributesToMove.Reverse();

            // The working list is sorted so its index equals display position, which the swap
            // below relies on.
            attributes.Sort(AttributeData.SortOrderSortingFunction);
            foreach (AttributeData attribute in attributesToMove)
            {
                int index = attributes.IndexOf(attribute);
                // An item at the edge stays put; since it is selected, the next selected item then
                // sees a selected neighbour and stays as well.
                if (up && index <= 0 || !up && index >= attributes.Count - 1)
                    continue;
                // Example: rows A, B, C, D with B and D selected, moving up: B swaps with A giving
                // B, A, C, D, then D swaps with C giving B, A, D, C.
                int indToSwap = index + (up ? -1 : 1);
                if (selectedAttributes.Contains(attributes[indToSwap]))
                    continue;
                attributes.RemoveAt(index);
                attributes.Insert(indToSwap, attribute);
            }
            // Positions are renumbered 0 to n-1 from the list order, removing any gaps or repeats
            // an older order string had.
            for (int i = 0; i < attributes.Count; i++)
                attributes[i].SortOrder = i;
            // The sort back to spawn order is needed because the order string is indexed by spawn
            // position, not display position. For example, display positions 1,0,2 in spawn order
            // are written as "1,0,2".
            attributes.Sort(AttributeData.SpawnOrderSortingFunction);

            // Example: four attributes whose display positions in spawn order are 2, 0, 1, 3 give
            // "2,0,1,3".
            StringBuilder orderString = new StringBuilder();
            foreach (AttributeData attribute in attributes)
            {
                if (orderString.Length != 0)
                    orderString.Append(ColumnOrderDelimiter);
                orderString.Append(attribute.SortOrder);
            }
            string sortOrder = orderString.ToString();
            //Write to database
            this.PrintingPress.Game.ExecuteNonQuery("UPDATE " + MetaTableName.AddTableBrackets() + " SET " + OrderColumn.AddTableBrackets() + " = @Order WHERE " + IDColumn.AddTableBrackets() + " = @TableID", new GameData.QueryParameter("TableID", tableId), new GameData.QueryParameter("Order", sortOrder));

            // The reselect uses SortOrder as a grid row index. This relies on the refreshed grid
            // being sorted by SortOrder with no gaps.
            RefreshData(()=> {
                dgvAttributes.ClearSelection();
                // attributesToMove still holds the same objects, whose SortOrder was set by the
                // renumbering and matches the refreshed grid's row order.
                foreach (AttributeData attribute in attributesToMove)
                    dgvAttributes.Rows[attribute.SortOrder].Selected = true;
            });
            return true;
        }

        /// <summary>
        /// Returns true when a type row with TypeID was updated; a TemplateID of -1 stores no
        /// default.
        /// </summary>
        public static bool UpdateDefaultTemplate(PrintingPress PrintingPress, int TypeID, int TemplateID)
        {
            int i = PrintingPress.Game.ExecuteNonQuery("UPDATE " + CardTypes.MetaTableName + " SET " + CardTypes.DefaultTemplateColumn.AddTableBrackets() + " = @TemplateID WHERE " + CardTypes.IDColumn.AddTableBrackets() + " = @TypeID", new GameData.QueryParameter("TemplateID", TemplateID), new GameData.QueryParameter("TypeID", TypeID));
            return i > 0;
        }

        /// <summary>
        /// Used when a template is removed. Any type using it as default is reset to -1, the
        /// "(none)" value. Returns whether any type was changed.
        /// </summary>
        public static bool DeleteDefaultTemplate(PrintingPress PrintingPress, int OldTemplateID)
        {
            //This assumes that no two types in the same game will have the same ID, so we only need to check meta table, not all the type tables!
            int i = PrintingPress.Game.ExecuteNonQuery("UPDATE " + CardTypes.MetaTableName + " SET " + CardTypes.DefaultTemplateColumn.AddTableBrackets() + " = -1 WHERE " + CardTypes.DefaultTemplateColumn.AddTableBrackets() + " = @TemplateID", new GameData.QueryParameter("TemplateID", OldTemplateID));
            // Returns whether any type pointed at the removed template.
            return i > 0;
        }

        /// <summary>
        /// An out-of-range index only clears the selection.
        /// </summary>
        private void SelectAttributeRow(int Index)
        {
            dgvAttributes.ClearSelection();
            if (Index >= 0 && Index < dgvAttributes.Rows.Count)
            {
                dgvAttributes.Rows[Index].Selected = true;
                // Makes the selected row the first one shown, so it is visible after a refresh.
                dgvAttributes.FirstDisplayedScrollingRowIndex = Index;
            }
        }

        /// <summary>
        /// Rewrites the order string after columns are added or removed so it has exactly one entry
        /// per non-ID column. ColumnIndicesRemoved holds the non-ID positions of removed columns.
        /// It must be called after the schema change, since the current column count is read from
        /// the table.
        /// </summary>
        private static void RefreshColumnOrder(PrintingPress PrintingPress, string FullTableName, int TableID, IEnumerable<int> ColumnIndicesRemoved = null)
        {
            // A HashSet argument is used as it is; any other sequence is copied into one, and null
            // means nothing was removed.
            HashSet<int> toSkip = (ColumnIndicesRemoved is HashSet<int>) ? (HashSet<int>)ColumnIndicesRemoved : (ColumnIndicesRemoved != null ? new HashSet<int>(ColumnIndicesRemoved) : new HashSet<int>());
            string orderString = Convert.ToString(PrintingPress.Game.ExecuteScalar("SELECT " + OrderColumn.AddTableBrackets() + " FROM " + MetaTableName.AddTableBrackets() + " WHERE " + IDColumn.AddTableBrackets() + " = @TableID", new GameData.QueryParameter("TableID", TableID)));
            // Read after the schema change, so columns added since the last write are counted
            // here.
            DataTable attributes = PrintingPress.Game.ExecuteTable("PRAGMA table_info(" + FullTableName + ");");
            // Removed entries are dropped. Each position is lowered by one for each removed entry
            // with a lower position. For example, removing index 0 from "1,0,2,3,6,4,5" gives
            // "0,1,2,5,3,4".
            List<int> newOrder = new List<int>();
            if (!string.IsNullOrWhiteSpace(orderString))
            {
                string[] sortOrderIndexes = orderString.Split(new char[] { ColumnOrderDelimiter }, StringSplitOptions.RemoveEmptyEntries);
                // removedPositions holds the display positions of the removed entries; a removed
                // index past the end of the string is ignored.
                List<int> removedPositions = toSkip.Where(k => k < sortOrderIndexes.Length).Select(k => int.Parse(sortOrderIndexes[k])).ToList();
                for (int j = 0; j < sortOrderIndexes.Length; j++)
                {
                    // int.Parse throws on a non-numeric entry, as in the view query.
                    int curInd = int.Parse(sortOrderIndexes[j]);
                    if (toSkip.Contains(j))
                        continue;
                    // Example: "2,0,1" with index 1 removed gives removed position 0; entry 2
                    // becomes 1 and entry 1 becomes 0, so "1,0".
                    curInd -= removedPositions.Count(p => p < curInd);
                    newOrder.Add(curInd);
                }
            }
            int attributeInd = 0;
            foreach (DataRow row in attributes.Rows)
            {
                if (Convert.ToString(row["name"]) == IDColumn)
                    continue;
                // New columns with no entry are appended with positions equal to their index. For
                // example, adding one column to "2,0,1" gives "2,0,1,3".
                while (newOrder.Count <= attributeInd)
                    newOrder.Add(newOrder.Count);
                // attributeInd counts non-ID columns, so newOrder is padded up to the table's
                // non-ID column count.
                ++attributeInd;
            }
            StringBuilder newOrderString = new StringBuilder();
            foreach (int ind in newOrder)
            {
                if (newOrderString.Length != 0)
                    newOrderString.Append(ColumnOrderDelimiter);
                newOrderString.Append(ind);
            }
            string newOrderOut = newOrderString.ToString();
            // The string is written even when it has not changed.
            PrintingPress.Game.ExecuteNonQuery("UPDATE " + MetaTableName.AddTableBrackets() + " SET " + OrderColumn.AddTableBrackets() + " = @Order WHERE " + IDColumn.AddTableBrackets() + " = @TableID", new GameData.QueryParameter("TableID", TableID), new GameData.QueryParameter("Order", newOrderOut));
        }

        /// <summary>
        /// Adds the column and then refreshes the order string, so the new column is shown last. A
        /// non-primitive type is a paired data link, and also gets a relationship row pointing at
        /// NewTypeTableID.
        /// </summary>
        private static void AddAttribute(PrintingPress PrintingPress, string TableName, int TableID, string ColumnName, string ColumnType, int NewTypeTableID, string SqlReadyDefault)
        {
            // SqlReadyDefault is inserted into the DDL as is, so it must already be a valid SQL
            // literal. A blank value means no DEFAULT clause.
            string defPortion = (!string.IsNullOrWhiteSpace(SqlReadyDefault)) ? (" DEFAULT " + SqlReadyDefault) : "";

            // GetSqlTypeFromType maps the dialog's type name, a primitive or a paired data name,
            // to the column's SQL type.
            PrintingPress.Game.ExecuteNonQuery("ALTER TABLE " + TableName.AddTableBrackets() + " ADD " + ColumnName.AddTableBrackets() + " " + AddAttributeDialog.GetSqlTypeFromType(ColumnType) + defPortion);
            // Order is refreshed right after the column exists; that step reads only the table and
            // the meta row, so the link row can come after it.
            RefreshColumnOrder(PrintingPress, TableName, TableID);
            Contents sqlType;
            // Only whether the type is primitive matters here; sqlType is not read.
            if (!AddAttributeDialog.IsPrimitiveType(ColumnType, out sqlType))
                PrintingPress.Game.ExecuteNonQuery("INSERT INTO " + CardTypePairedDataRelationshipTable.AddTableBrackets() + " (" + CardTypePairedDataRelationshipCTTableColumn.AddTableBrackets() + ", " + CardTypePairedDataRelationshipCTFieldColumn.AddTableBrackets() + ", " + CardTypePairedDataRelationshipPDTableColumn.AddTableBrackets() + ") VALUES (@CardTypeTable, @CardTypeField, @PairedDataTable)", new GameData.QueryParameter("CardTypeTable", TableID), new GameData.QueryParameter("CardTypeField", ColumnName), new GameData.QueryParameter("PairedDataTable", NewTypeTableID));
        }

        /// <summary>
        /// Returns false, with CreatedAttribute null, for a blank type name or a cancelled dialog.
        /// </summary>
        public static bool AddAttribute(PrintingPress PrintingPress, Form Form, string UserFriendlyTableName, int TableID, out String CreatedAttribute)
        {
            CreatedAttribute = null;
            if (string.IsNullOrWhiteSpace(UserFriendlyTableName))
                return false;

            string tableName = GetFullTableName(UserFriendlyTableName);

            // The dialog is given the bracketed full table name of the type being edited.
            AddAttributeDialog addAttribute = new AddAttributeDialog(PrintingPress, AddEditMode.Add, tableName);
            addAttribute.StartPosition = FormStartPosition.CenterParent;
            if (addAttribute.ShowDialog(Form) == DialogResult.OK)
            {
                // The dialog's field name, type, linked table ID and SQL-ready default are passed
                // to the private overload.
                AddAttribute(PrintingPress, tableName, TableID, addAttribute.NewField, addAttribute.NewType, addAttribute.NewTypeTableID, addAttribute.SqlReadyDefaultValue);
                CreatedAttribute = addAttribute.NewField;
                return true;
            }
            return false;
        }

        private void AddAttribute()
        {
            string createdAttribute;
            // Text and SelectedValue give the first selected type's name and ID.
            if (AddAttribute(PrintingPress, this, lbCardTypes.Text, Convert.ToInt32(lbCardTypes.SelectedValue), out createdAttribute))
            {
                RefreshData(()=> {
                    // The new attribute is shown last because RefreshColumnOrder gives it the
                    // highest position.
                    int newIndex = dgvAttributes.Rows.Count - 1;
                    SelectAttributeRow(newIndex);
                });
            }
        }

        /// <summary>
        /// Lists every link with its card type name and paired data name; a link whose card type or
        /// paired data row is gone is dropped by the inner joins.
        /// </summary>
        public static DataTable GetRelationshipTable(PrintingPress PrintingPress)
        {
            return PrintingPress.Game.ExecuteTable("SELECT " + KeyColumn.AddTableBrackets() + ", " + CardTypePairedDataRelationshipCTTableColumn.AddTableBrackets() + ", " + CardTypePairedDataRelationshipCTFieldColumn.AddTableBrackets() + ", " + CardTypePairedDataRelationshipPDTableColumn.AddTableBrackets() + ", " + PairedData.KeyColumn.AddTableBrackets() + " FROM " + CardTypePairedDataRelationshipTable.AddTableBrackets() + " INNER JOIN " + PairedData.MetaTableName.AddTableBrackets() + " ON " + CardTypePairedDataRelationshipTable.AddTableBrackets() + "." + CardTypePairedDataRelationshipPDTableColumn.AddTableBrackets() + " = " + PairedData.MetaTableName.AddTableBrackets() + "." + PairedData.IDColumn.AddTableBrackets() +
                " INNER JOIN " + MetaTableName.AddTableBrackets() + " ON " + CardTypePairedDataRelationshipTable.AddTableBrackets() + "." + CardTypePairedDataRelationshipCTTableColumn.AddTableBrackets() + " = " + MetaTableName.AddTableBrackets() + "." + IDColumn.AddTableBrackets());
        }

        /// <summary>
        /// Maps card type name, then field, then paired data name. If a field appears twice, the
        /// later row wins. With GetFullNames set, the names are returned as bracketed full table
        /// names.
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> GetRelationshipsCardTypeToFieldToPairedData(PrintingPress PrintingPress, bool GetFullNames)
        {
            // The CardTypeName and PairedDataName aliases keep the two name columns apart in the
            // result.
            DataTable relationshipTable = PrintingPress.Game.ExecuteTable("SELECT " + MetaTableName.AddTableBrackets() + "." + KeyColumn.AddTableBrackets() + " AS [CardTypeName], " + CardTypePairedDataRelationshipCTTableColumn.AddTableBrackets() + ", " + CardTypePairedDataRelationshipCTFieldColumn.AddTableBrackets() + ", " + CardTypePairedDataRelationshipPDTableColumn.AddTableBrackets() + ", " + PairedData.MetaTableName.AddTableBrackets() + "." + PairedData.KeyColumn.AddTableBrackets() + " AS [PairedDataName]" + " FROM " + CardTypePairedDataRelationshipTable.AddTableBrackets() + " INNER JOIN " + PairedData.MetaTableName.AddTableBrackets() + " ON " + CardTypePairedDataRelationshipTable.AddTableBrackets() + "." + CardTypePairedDataRelationshipPDTableColumn.AddTableBrackets() + " = " + PairedData.MetaTableName.AddTableBrackets() + "." + PairedData.IDColumn.AddTableBrackets() +
                " INNER JOIN " + MetaTableName.AddTableBrackets() + " ON " + CardTypePairedDataRelationshipTable.AddTableBrackets() + "." + CardTypePairedDataRelationshipCTTableColumn.AddTableBrackets() + " = " + MetaTableName.AddTableBrackets() + "." + IDColumn.AddTableBrackets());
            Dictionary<string, Dictionary<string, string>> dict = new Dictionary<string, Dictionary<string, string>>();
            foreach (DataRow row in relationshipTable.Rows)
            {
                string cardTypeName = Convert.ToString(row["CardTypeName"]);
                string fieldName = Convert.ToString(row[CardTypePairedDataRelationshipCTFieldColumn]);
                string paName = Convert.ToString(row["PairedDataName"]);
                // Example: type Monster, field Race, paired data Races; with GetFullNames, the
                // outer key becomes the bracketed "PPCustom_CTT_Monster" and Races goes through
                // PairedData's naming rule.
                if (GetFullNames)
                {
                    cardTypeName = GetFullTableName(cardTypeName);
                    paName = PairedData.GetFullTableName(paName);
                }
                if (!dict.ContainsKey(cardTypeName))
                    dict.Add(cardTypeName, new Dictionary<string, string>());
                if (!dict[cardTypeName].ContainsKey(fieldName))
                    dict[cardTypeName].Add(fieldName, paName);
                dict[cardTypeName][fieldName] = paName;
            }
            return dict;
        }

        /// <summary>
        /// Maps each field of one card type to its paired data name. If a field appears twice, the
        /// later row wins.
        /// </summary>
        public static Dictionary<string, string> GetRelationshipsFieldToPairedData(PrintingPress PrintingPress, string UserFriendlyCardTypeName, bool GetFullNames)
        {
            // The type is matched by name through the meta table join, not by ID.
            DataTable relationshipTable = PrintingPress.Game.ExecuteTable("SELECT " + CardTypePairedDataRelationshipCTFieldColumn.AddTableBrackets() + ", " + CardTypePairedDataRelationshipPDTableColumn.AddTableBrackets() + ", " + PairedData.MetaTableName.AddTableBrackets() + "." + PairedData.KeyColumn.AddTableBrackets() + " AS [PairedDataName]" + " FROM " + CardTypePairedDataRelationshipTable.AddTableBrackets() + " INNER JOIN " + PairedData.MetaTableName.AddTableBrackets() + " ON " + CardTypePairedDataRelationshipTable.AddTableBrackets() + "." + CardTypePairedDataRelationshipPDTableColumn.AddTableBrackets() + " = " + PairedData.MetaTableName.AddTableBrackets() + "." + PairedData.IDColumn.AddTableBrackets() +
                " INNER JOIN " + MetaTableName.AddTableBrackets() + " ON " + CardTypePairedDataRelationshipTable.AddTableBrackets() + "." + CardTypePairedDataRelationshipCTTableColumn.AddTableBrackets() + " = " + MetaTableName.AddTableBrackets() + "." + IDColumn.AddTableBrackets() + " WHERE " + MetaTableName.AddTableBrackets() + "." + KeyColumn.AddTableBrackets() + " = @CardTypeName", null, new GameData.QueryParameter("CardTypeName", UserFriendlyCardTypeName));
            Dictionary<string, string> dict = new Dictionary<string, string>();
            foreach (DataRow row in relationshipTable.Rows)
            {
                string fieldName = Convert.ToString(row[CardTypePairedDataRelationshipCTFieldColumn]);
                string paName = Convert.ToString(row["PairedDataName"]);
                // Only the paired data name is expanded; field names stay as stored.
                if (GetFullNames)
                {
                    paName = PairedData.GetFullTableName(paName);
                }
                if (!dict.ContainsKey(fieldName))
                    dict.Add(fieldName, paName);
                dict[fieldName] = paName;
            }
            return dict;
        }

        /// <summary>
        /// SQLite cannot change a column in place, so the table is rebuilt: the old table is
        /// renamed aside, recreated with the edited column, the data copied back, and the old table
        /// dropped. This runs in one BEGIN…COMMIT batch. On success, ColumnName is set to the new
        /// field name.
        /// </summary>
        public static bool EditAttribute(PrintingPress PrintingPress, Form Form, string UserFriendlyTableName, int TableID, ref string ColumnName)
        {
            if (string.IsNullOrWhiteSpace(UserFriendlyTableName))
                return false;

            string tableName = GetFullTableName(UserFriendlyTableName);
            DataTable attributes = PrintingPress.Game.ExecuteTable("PRAGMA table_info(" + GetFullTableName(UserFriendlyTableName) + ");");
            DataRow existingAttribute = null;
            {
                foreach (DataRow row in attributes.Rows)
                {
                    if (Convert.ToString(row["name"]) == ColumnName)
                    {
                        existingAttribute = row;
                        break;
                    }
                }
            }
            // Only the first link per field is kept, matching the view query and the grid.
            DataTable relationships = PrintingPress.Game.ExecuteTable("SELECT " + CardTypePairedDataRelationshipCTFieldColumn.AddTableBrackets() + ", " + PairedData.KeyColumn.AddTableBrackets() + " FROM " + CardTypePairedDataRelationshipTable.AddTableBrackets() + " INNER JOIN " + PairedData.MetaTableName.AddTableBrackets() + " ON " + CardTypePairedDataRelationshipTable.AddTableBrackets() + "." + CardTypePairedDataRelationshipPDTableColumn.AddTableBrackets() + " = " + PairedData.MetaTableName.AddTableBrackets() + "." + PairedData.IDColumn.AddTableBrackets() + " WHERE " + CardTypePairedDataRelationshipCTTableColumn.AddTableBrackets() + " = @MainTable", null, new GameData.QueryParameter("MainTable", TableID));
            Dictionary<string, string> ctFToPD = new Dictionary<string, string>();
            foreach (DataRow row in relationships.Rows)
            {
                string ctField = Convert.ToString(row[CardTypePairedDataRelationshipCTFieldColumn]);
                if (!ctFToPD.ContainsKey(ctField))
                {
                    ctFToPD.Add(ctField, Convert.ToString(row[PairedData.KeyColumn]));
                }
            }
            AddAttributeDialog editAttribute = new AddAttributeDialog(PrintingPress, AddEditMode.Edit, tableName);
            editAttribute.NewField = ColumnName;
            // A linked field's type is shown as its paired data name; others as their Contents
            // name.
            if (ctFToPD.ContainsKey(ColumnName))
                editAttribute.NewType = ctFToPD[ColumnName];
            else
                editAttribute.NewType = HelperFunctions.ContentFromSqlType(Convert.ToString(existingAttribute["type"])).ToString();
            // existingAttribute is null if ColumnName is not in the table.
            editAttribute.DefaultValue = HelperFunctions.StripMetaDefaultValue(Convert.ToString(existingAttribute["dflt_value"]));
            editAttribute.StartPosition = FormStartPosition.CenterParent;
            // Nothing in the database changes unless the dialog returns OK.
            if (editAttribute.ShowDialog(Form) == DialogResult.OK)
            {
                //Select all other columns now, after they have been updated
                string tableDefinition = "";
                // The three lists are built in the same schema order, so the INSERT…SELECT copies
                // by position and a renamed column still receives its old values.
                string tableSelect = "";
                string tableNew = "";

                // The schema is read again after the dialog closes, so the rebuild uses the table
                // as it is at that point.
                foreach (DataRow row in PrintingPress.Game.ExecuteTable("PRAGMA table_info(" + tableName + ");").Rows)
                {
                    string name = Convert.ToString(row["name"]);
                    if (tableSelect != "")
                        tableSelect += ", ";
                    if (tableNew != "")
                        tableNew += ", ";
                    if (tableDefinition != "")
                        tableDefinition += ", ";
                    // When the type changes, the edited column is copied as NULL and its old
                    // values are dropped. A rename alone keeps the data.
                    if (name != ColumnName || !editAttribute.TypeChanged)
                        tableSelect += name.AddTableBrackets();
                    else
                        tableSelect += "NULL";
                    // The edited column keeps its schema position but takes the dialog's name,
                    // type and default.
                    if (name == ColumnName)
                    {
                        string defPortion = (!string.IsNullOrWhiteSpace(editAttribute.SqlReadyDefaultValue)) ? (" DEFAULT " + editAttribute.SqlReadyDefaultValue) : "";
                        tableDefinition += editAttribute.NewField.AddTableBrackets() + " " + AddAttributeDialog.GetSqlTypeFromType(editAttribute.NewType) + defPortion;
                        tableNew += editAttribute.NewField.AddTableBrackets();
                    }
                    else
                    {
                        string dataType;
                        if (name == IDColumn)
                            dataType = IdDeclaration;
                        else
                            dataType = Convert.ToString(row["type"]);
                        // Other columns keep their stored DEFAULT text exactly as dflt_value holds
                        // it.
                        string defPortion = Convert.ToString(row["dflt_value"]);
                        if (!string.IsNullOrWhiteSpace(defPortion))
                            defPortion = " DEFAULT " + defPortion;
                        tableDefinition += name.AddTableBrackets() + " " + dataType + " " + defPortion;
                        tableNew += name.AddTableBrackets();
                    }
                }
                // The old table is kept under this name until its rows are copied into the new
                // one.
                const string TempTableName = "PPSys_columnrenametable";
                //Table renaming is necessary for data that involves field names in other tables, such as paired data/templates
                StringBuilder query = new StringBuilder();
                // All statements go in one text batch between BEGIN and COMMIT so they apply
                // together.
                query.Append("BEGIN; ");
                // The old field's link is removed first; if the new type is paired data, a fresh
                // link is added near the end, so renaming a linked field moves the link to the new
                // name.
                query.Append("DELETE FROM ");
                query.Append(CardTypePairedDataRelationshipTable.AddTableBrackets());
                query.Append(" WHERE ");
                query.Append(CardTypePairedDataRelationshipCTTableColumn.AddTableBrackets());
                query.Append(" = @Table AND ");
                query.Append(CardTypePairedDataRelationshipCTFieldColumn.AddTableBrackets());
                query.Append(" = @OldField ;");
                query.Append("ALTER TABLE ");
                query.Append(tableName);
                query.Append(" RENAME TO ");
                query.Append(TempTableName.AddTableBrackets());
                query.Append(";");
                query.Append("CREATE TABLE ");
                query.Append(tableName);
                query.Append("(");
                query.Append(tableDefinition);
                query.Append("); ");
                query.Append("INSERT INTO ");
                query.Append(tableName);
                query.Append(" SELECT ");
                query.Append(tableSelect);
                query.Append(" FROM ");
                query.Append(TempTableName.AddTableBrackets());
                query.Append("; DROP TABLE ");
                query.Append(TempTableName.AddTableBrackets());
                query.Append(";");
                Contents realisedType;
                // The new link points at the table ID chosen in the dialog.
                if (!AddAttributeDialog.IsPrimitiveType(editAttribute.NewType, out realisedType))
                {
                    query.Append("INSERT INTO " + CardTypePairedDataRelationshipTable.AddTableBrackets() + " (" + CardTypePairedDataRelationshipCTTableColumn.AddTableBrackets() + ", " + CardTypePairedDataRelationshipCTFieldColumn.AddTableBrackets() + ", " + CardTypePairedDataRelationshipPDTableColumn.AddTableBrackets() + ") VALUES (@CardTypeTable, @CardTypeField, @PairedDataTable);");
                }
                query.Append("COMMIT; ");
                using (PrintingPress.Game.CreateConnection())
                {
                    // All parameters are always passed, even when the relationship INSERT is left
                    // out of the batch.
                    PrintingPress.Game.ExecuteNonQuery(query.ToString(), new GameData.QueryParameter("Table", TableID), new GameData.QueryParameter("OldField", ColumnName), new GameData.QueryParameter("CardTypeTable", TableID), new GameData.QueryParameter("CardTypeField", editAttribute.NewField), new GameData.QueryParameter("PairedDataTable", editAttribute.NewTypeTableID));
                }
                // Template fields are renamed after the table is rebuilt. A rename to the same
                // name maps a field to itself.
                Card_Builder.Template_Builder.TemplateBuilder.RenameTemplateFieldsFromCardTypeField(PrintingPress, TableID, tableName, true, new Dictionary<string, string> { { ColumnName, editAttribute.NewField } });
                // The caller's name changes only on success; on cancel it keeps the old name.
                ColumnName = editAttribute.NewField;
                return true;
            }
            return false;
        }

        private void EditAttribute()
        {
            if (dgvAttributes.SelectedRows.Count <= 0)
                return;
            // The row index is kept for reselection; editing keeps the column's table position and
            // the order string, so the same row holds this attribute after the refresh.
            int selectedIndex = dgvAttributes.SelectedRows[0].Index;
            string columnName = ((AttributeData)dgvAttributes.SelectedRows[0].DataBoundItem).Name;
            if (EditAttribute(this.PrintingPress, this, lbCardTypes.Text, Convert.ToInt32(lbCardTypes.SelectedValue), ref columnName))
            {
                RefreshData(()=> 
                {
                SelectAttributeRow(selectedIndex);
                });
            }
        }

        /// <summary>
        /// Each copy gets a name not yet used. The name is added to colDict at once, so duplicating
        /// the same field twice gives two different names. The copy takes the type, default, values
        /// and any paired-data link of the source field.
        /// </summary>
        public static bool DuplicateAttribute(PrintingPress PrintingPress, string FullTableName, int TableID, IEnumerable<string> Fields)
        {
            using (PrintingPress.Game.CreateConnection())
            {
                Dictionary<string, int> colDict = new Dictionary<string, int>();
                DataTable columnInfo = PrintingPress.Game.ExecuteTable("PRAGMA table_info(" + FullTableName + ");");
                for (int i = 0; i < columnInfo.Rows.Count; i++)
                {
                    DataRow row = columnInfo.Rows[i];
                    colDict.Add(Convert.ToString(row["name"]), i);
                }
                foreach (string field in Fields)
                {
                    // colDict.Keys includes names already given to copies in this call, so each
                    // copy gets its own name.
                    string name = HelperFunctions.GetDuplicateName(field, colDict.Keys);
                    // -1 marks a name with no schema row. A field that is itself a copy made in
                    // this call cannot be looked up.
                    colDict.Add(name, -1);
                    string defPortion = Convert.ToString(columnInfo.Rows[colDict[field]]["dflt_value"]);
                    if (!string.IsNullOrWhiteSpace(defPortion))
                        defPortion = " DEFAULT " + defPortion;
                    PrintingPress.Game.ExecuteNonQuery("ALTER TABLE " + FullTableName.AddTableBrackets() + " ADD COLUMN " + name.AddTableBrackets() + " " + columnInfo.Rows[colDict[field]]["type"] + defPortion);
                    // One UPDATE copies the source values into the new column for every row.
                    PrintingPress.Game.ExecuteNonQuery("UPDATE " + FullTableName.AddTableBrackets() + " SET " + name.AddTableBrackets() + " = " + field.AddTableBrackets());
                    // The INSERT…SELECT copies the source field's link under the new name; an
                    // unlinked field matches no row and adds nothing.
                    PrintingPress.Game.ExecuteNonQuery("INSERT INTO " + CardTypePairedDataRelationshipTable.AddTableBrackets() + " (" + CardTypePairedDataRelationshipCTTableColumn.AddTableBrackets() + ", " + CardTypePairedDataRelationshipCTFieldColumn.AddTableBrackets() + ", " + CardTypePairedDataRelationshipPDTableColumn.AddTableBrackets() + ") SELECT " + CardTypePairedDataRelationshipCTTableColumn.AddTableBrackets() + ", @NewField, " + CardTypePairedDataRelationshipPDTableColumn.AddTableBrackets() + " FROM " + CardTypePairedDataRelationshipTable.AddTableBrackets() + " WHERE " + CardTypePairedDataRelationshipCTTableColumn.AddTableBrackets() + " = @TableID AND " + CardTypePairedDataRelationshipCTFieldColumn.AddTableBrackets() + " = @OldField ", new GameData.QueryParameter("NewField", name), new GameData.QueryParameter("TableID", TableID), new GameData.QueryParameter("OldField", field));
                }
                // The order is refreshed once, after all columns are added, so the copies are
                // shown last in creation order.
                RefreshColumnOrder(PrintingPress, FullTableName, TableID);
            }
            return true;
        }

        private void DuplicateAttributes()
        {
            List<string> fields = new List<string>();
            foreach (DataGridViewRow row in dgvAttributes.SelectedRows)
            {
                string name = ((AttributeData)row.DataBoundItem).Name;
                fields.Add(name);
            }
            if (DuplicateAttribute(PrintingPress, GetFullTableName(lbCardTypes.Text), Convert.ToInt32(lbCardTypes.SelectedValue), fields))
            {
                RefreshData(()=> {
                    // Copies are shown last, so the last row is selected; with several copies only
                    // the final one is.
                    int newIndex = dgvAttributes.Rows.Count - 1;
                    SelectAttributeRow(newIndex);
                });
            }
        }

        /// <summary>
        /// Deletes columns by rebuilding the table without them, as in EditAttribute. Relationship
        /// rows and template fields for the deleted columns are removed as well. An empty Fields
        /// returns true, and a declined prompt returns false.
        /// </summary>
        public static bool DeleteAttributes(PrintingPress PrintingPress, string FullTableName, int TableID, ICollection<string> Fields, bool ShowPrompt = true)
        {
            if (Fields.Count <= 0)
                return true;
            if (ShowPrompt && MessageBox.Show(String.Format("Are you sure you want to delete {0} column(s)?", Fields.Count), "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return false;

            //Unfortunately this gets rather complicated
            HashSet<string> toSkip = new HashSet<string>(Fields);
            // Example: two fields give the IN list "@deletedParam0, @deletedParam1".
            string toDeleteString = "";
            List<GameData.QueryParameter> parameters = new List<GameData.QueryParameter>();
            int c = 0;
            // One named parameter per field is used for the IN list, so names are never spliced
            // into the SQL text.
            foreach (string name in toSkip)
            {
                if (toDeleteString != "")
                    toDeleteString += ", ";
                toDeleteString += "@deletedParam" + c;
                parameters.Add(new GameData.QueryParameter("deletedParam" + c, name));
                ++c;
            }
            DataTable table = PrintingPress.Game.ExecuteTable("PRAGMA table_info(" + FullTableName + ");");
            List<string> keptColumns = new List<string>();
            string reCreate = "";
            string copy = "";
            // Non-ID positions of deleted columns, passed to RefreshColumnOrder after the rebuild.
            HashSet<int> deleteIndicies = new HashSet<int>();
            //Full Table!
            int recCount = -1; // controlling variable for whether the ID is parsed, if so, this is the offset for reading order string
            foreach (DataRow row in table.Rows)
            {
                string name = Convert.ToString(row["name"]);
                // recCount stays -1 at ID, so it counts non-ID positions from 0. Example: ID,
                // Name, Cost with Cost deleted records position 1.
                if (name != IDColumn)
                    ++recCount;
                if (toSkip.Contains(name))
                {
                    deleteIndicies.Add(recCount);
                    continue;
                }
                keptColumns.Add(name);
                if (reCreate != "")
                    reCreate += ", ";
                if (copy != "")
                    copy += ", ";
                string dataType;
                if (name == IDColumn)
                    dataType = IdDeclaration;
                else
                    dataType = Convert.ToString(row["type"]);
                string defPortion = Convert.ToString(row["dflt_value"]);
                if (!string.IsNullOrWhiteSpace(defPortion))
                    defPortion = " DEFAULT " + defPortion;
                reCreate += name.AddTableBrackets() + " " + dataType + defPortion;
                copy += name.AddTableBrackets();
            }
            const string TempTableName = "PPSys_columndeletetable";
            //Table renaming is necessary for data that involves field names in other tables, such as templates (but not paired data, have to delete rows too)
            StringBuilder query = new StringBuilder();
            query.Append("BEGIN; ");
            //deal with paired data
            query.Append("DELETE FROM ");
            query.Append(CardTypePairedDataRelationshipTable.AddTableBrackets());
            query.Append(" WHERE ");
            query.Append(CardTypePairedDataRelationshipCTTableColumn.AddTableBrackets());
            query.Append(" = @Table AND ");
            query.Append(CardTypePairedDataRelationshipCTFieldColumn.AddTableBrackets());
            query.Append(" in (");
            query.Append(toDeleteString);
            query.Append("); ");
            //deal with data
            query.Append("ALTER TABLE ");
            query.Append(FullTableName);
            query.Append(" RENAME TO ");
            query.Append(TempTableName.AddTableBrackets());
            query.Append(";");
            query.Append("CREATE TABLE ");
            query.Append(FullTableName);
            query.Append("(");
            query.Append(reCreate);
            query.Append("); ");
            //copy if possible
            if (keptColumns.Count > 1) // don't copy or use a comma if the only column is ID, ID is first
            {
                query.Append("INSERT INTO ");
                query.Append(FullTableName);
                query.Append(" SELECT ");
                query.Append(copy);
                query.Append(" FROM ");
                query.Append(TempTableName.AddTableBrackets());
                query.Append(";");
            }
            // The temporary table is dropped whether or not rows were copied.
            query.Append(" DROP TABLE ");
            query.Append(TempTableName.AddTableBrackets());
            query.Append(";");
            query.Append("COMMIT; ");
            parameters.Add(new GameData.QueryParameter("Table", TableID));
            //Prevent conflicts before commit
            Card_Builder.Template_Builder.TemplateBuilder.DeleteTemplateFieldsFromCardTypeFields(PrintingPress, TableID, FullTableName, Fields);
            // The whole batch runs in one call with the per-field parameters plus Table.
            PrintingPress.Game.ExecuteNonQuery(query.ToString(), parameters.ToArray());
            //Must be done afterwards
            RefreshColumnOrder(PrintingPress, FullTableName, TableID, deleteIndicies);
            return true;
        }

        /// <summary>
        /// After a delete, the row above the first deleted one is selected, clamped to the grid.
        /// </summary>
        private void DeleteAttributes()
        {
            // int.MaxValue marks that no row was selected.
            int minSelectedIndex = int.MaxValue;
            List<string> fields = new List<string>();
            foreach (DataGridViewRow row in dgvAttributes.SelectedRows)
            {
                string name = ((AttributeData)row.DataBoundItem).Name;
                fields.Add(name);
                minSelectedIndex = Math.Min(minSelectedIndex, row.Index);
            }

            if (DeleteAttributes(PrintingPress, GetFullTableName(lbCardTypes.Text), Convert.ToInt32(lbCardTypes.SelectedValue), fields))
            {
                RefreshData(()=> {
                    // With no selected row nothing is reselected.
                    if (minSelectedIndex != int.MaxValue)
                    {
                        // Example: rows 3 and 5 deleted out of 8 selects row 2; deleting row 0
                        // selects row 0, and deleting every row gives -1, which SelectAttributeRow
                        // treats as no selection.
                        --minSelectedIndex;
                        minSelectedIndex = Math.Max(minSelectedIndex, 0);
                        minSelectedIndex = Math.Min(minSelectedIndex, dgvAttributes.Rows.Count - 1);
                        SelectAttributeRow(minSelectedIndex);
                    }
                });
            }
        }

        #endregion Attributes

        /// <summary>
        /// Always clears the selection first, so null or blank leaves nothing selected. It matches
        /// by display name and takes the first match.
        /// </summary>
        private void SelectCardType(string TypeName)
        {
            lbCardTypes.ClearSelection();
            if (string.IsNullOrWhiteSpace(TypeName))
                return;
            for (int j = 0; j < lbCardTypes.Items.Count; ++j)
            {
                // Compares the bound row's display column, the type name, exactly and
                // case-sensitively.
                if (Convert.ToString((lbCardTypes.Items[j] as DataRowView)[lbCardTypes.DisplayMember]) == TypeName)
                {
                    lbCardTypes.SelectedIndex = j;
                    return;
                }
            }
        }

        #region Child Control Events

        /// <summary>
        /// Selection work is done by the refresher hooked to this event in CardTypes_Load; this
        /// handler does nothing.
        /// </summary>
        private void lbCardTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Grid selection is handled by dgvAttributes_Refresher, hooked in CardTypes_Load.
        /// </summary>
        private void dgvAttributes_SelectionChanged(object sender, EventArgs e)
        {
            
        }

        #endregion Child Control Events

        #region Template Combo Box

        /// <summary>
        /// Starts on "(none)" at index 0 and moves only when an item's ID equals TemplateID.
        /// </summary>
        private void SelectTemplate(int TemplateID)
        {
            cbDefaultTemplate.SelectedIndex = 0;
            for (int j = 0; j < cbDefaultTemplate.Items.Count; ++j)
            {
                // Each item is a DataRowView of the templates table whose ValueMember cell holds
                // the ID, -1 for "(none)".
                int id = Convert.ToInt32((cbDefaultTemplate.Items[j] as DataRowView)[cbDefaultTemplate.ValueMember]);
                if (TemplateID == id)
                {
                    cbDefaultTemplate.SelectedIndex = j;
                    return;
                }
            }
        }

        /// <summary>
        /// Template changes are handled by cbDefaultTemplate_Refresher, hooked in CardTypes_Load.
        /// </summary>
        private void cbDefaultTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        #endregion Template Combo Box

        #region MenuStrip Events

        /// <summary>
        /// The button and the Add Type menu item both call CreateCardType.
        /// </summary>
        private void btnCardTypeAdd_Click(object sender, EventArgs e)
        {
            CreateCardType();
        }

        private void addToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CreateCardType();
        }

        private void btnCardTypeDuplicate_Click(object sender, EventArgs e)
        {
            DuplicateCardTypes();
        }

        private void duplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DuplicateCardTypes();
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteCardTypes();
        }

        private void btnCardTypeDelete_Click(object sender, EventArgs e)
        {
            DeleteCardTypes();
        }

        private void btnAttributeAdd_Click(object sender, EventArgs e)
        {
            AddAttribute();
        }

        private void addAttributeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddAttribute();
        }

        /// <summary>
        /// Up and down share MoveElements; dgvAttributes_Refresher enables each button only when
        /// its move would change something.
        /// </summary>
        private void btnDisplayUp_Click(object sender, EventArgs e)
        {
            MoveElements(true);
        }

        private void btnDisplayDown_Click(object sender, EventArgs e)
        {
            MoveElements(false);
        }

        private void editAttributeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EditAttribute();
        }

        private void btnAttributeEdit_Click(object sender, EventArgs e)
        {
            EditAttribute();
        }

        /// <summary>
        /// Only left double clicks on a data row start an edit; a header click has row index -1.
        /// </summary>
        private void dgvAttributes_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Left)
                return;
            if (e.RowIndex >= 0)
            {
                // The clicked row becomes the only selection because EditAttribute edits
                // SelectedRows[0].
                dgvAttributes.ClearSelection();
                dgvAttributes.Rows[e.RowIndex].Selected = true;
                EditAttribute();
            }
        }

        private void btnAttributeDuplicate_Click(object sender, EventArgs e)
        {
            DuplicateAttributes();
        }

        private void duplicateAttributeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DuplicateAttributes();
        }

        private void btnAttributeDelete_Click(object sender, EventArgs e)
        {
            DeleteAttributes();
        }

        private void deleteAttributeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteAttributes();
        }

        #endregion MenuStrip Events

        #region TextBox Events

        /// <summary>
        /// Leaving the box with a changed name tries the rename. If the rename fails, the box
        /// reverts to the current name.
        /// </summary>
        private void txtCardTypeName_Leave(object sender, EventArgs e)
        {
            // Equal texts mean no rename is pending, as right after a refresh sets both.
            if (txtCardTypeName.Text == lblCardTypeName.Text)
                return;
            if (!RenameTableFromTextbox())
                txtCardTypeName.Text = lblCardTypeName.Text;
        }

        /// <summary>
        /// Enter moves focus on, which triggers the Leave rename. The key press is suppressed so no
        /// beep or newline follows.
        /// </summary>
        private void txtCardTypeName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // The arguments mean forward, tab stops only, nested controls and no wrap; moving
                // focus raises Leave, which performs the rename.
                SelectNextControl(txtCardTypeName, true, true, true, false);
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        #endregion TextBox Events

        #region Context Menu

        /// <summary>
        /// A right click on an unselected item selects it, keeping the other selected items only
        /// when Shift or Ctrl is held. A click on an already selected item keeps the whole
        /// selection for the menu.
        /// </summary>
        private void lbCardTypes_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Right)
                return;
            // IndexFromPoint gives NoMatches for a click below the last item.
            int index = lbCardTypes.IndexFromPoint(e.Location);
            if (index != System.Windows.Forms.ListBox.NoMatches)
            {
                if (!lbCardTypes.SelectedIndices.Contains(index))
                {
                    // Holding Shift or Control adds the clicked item to the current selection.
                    if ((System.Windows.Forms.Control.ModifierKeys & (System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control)) == 0)
                        lbCardTypes.ClearSelection();
                    lbCardTypes.SelectedIndex = index;
                }
                cmsCardType.Show(System.Windows.Forms.Cursor.Position);
                cmsCardType.Visible = true;
            }
            else
            {
                // A right click away from any item hides the menu.
                cmsCardType.Visible = false;
            }
        }

        /// <summary>
        /// Same rule as the card type list. Edit is enabled only for a single selected row.
        /// </summary>
        private void dgvAttributes_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Right)
                return;
            int index = e.RowIndex;
            if (index >= 0)
            {
                DataGridViewRow row = dgvAttributes.Rows[index];
                if (!dgvAttributes.SelectedRows.Contains(row))
                {
                    if ((System.Windows.Forms.Control.ModifierKeys & (System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control)) == 0)
                        dgvAttributes.ClearSelection();
                    row.Selected = true;
                }
                // This is the context menu's own Edit entry, separate from the main menu item.
                editToolStripMenuItem.Enabled = (dgvAttributes.SelectedRows.Count == 1);
                cmsAttribute.Show(System.Windows.Forms.Cursor.Position);
                cmsAttribute.Visible = true;
            }
            else
            {
                cmsAttribute.Visible = false;
            }
        }

        #endregion Context Menu

        /// <summary>
        /// The count label is refreshed on every row change of the bound table, as well as now.
        /// </summary>
        private void lbCardTypes_DataSourceChanged(object sender, EventArgs e)
        {
            // DataSource becomes null when the list is cleared; the label is emptied then.
            if (lbCardTypes.DataSource == null)
            {
                lblCardTypeCount.Text = "";
                return;
            }
            (lbCardTypes.DataSource as DataTable).RowChanging += new DataRowChangeEventHandler(RefreshCardTypeCount);
            RefreshCardTypeCount(sender, e);
        }

        /// <summary>
        /// Takes EventArgs so it can serve as a RowChanging handler and as a direct call.
        /// </summary>
        private void RefreshCardTypeCount(object sender, EventArgs e)
        {
            if (lbCardTypes.DataSource == null)
            {
                lblCardTypeCount.Text = "";
                return;
            }
            // Example: a count of 1 gives "(1 type)" and 3 gives "(3 types)".
            int count = (lbCardTypes.DataSource as DataTable).Rows.Count;
            lblCardTypeCount.Text = string.Format("({0} {1})", count, (count == 1) ? "type" : "types");
        }

        private void dgvAttributes_DataSourceChanged(object sender, EventArgs e)
        {
            RefreshAttributeCount(sender, e);
        }

        private void RefreshAttributeCount(object sender, EventArgs e)
        {
            if (dgvAttributes.DataSource == null)
            {
                lblAttributeHeader.Text = DefaultAttributeHeader;
                return;
            }
            // The cast assumes the data source is a collection, which holds for the List bound by
            // the refresher.
            int count = (dgvAttributes.DataSource as ICollection).Count;
            // Example: five attributes give "Attributes (5):".
            lblAttributeHeader.Text = string.Format("Attributes ({0}):", count);

        }

        private void whatIsThisWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // "cardTypes" names the help page for this window.
            this.PrintingPress.OpenDocumentation("cardTypes");
        }

        #endregion Events

        #region Windows Form Designer generated code

        /// <summary>
        /// Holds the tooltip and both context menus, so Dispose releases them with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the container's components, then lets the base form dispose itself and its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls, sets their layout and wires every handler except the refreshers,
        /// which CardTypes_Load adds; most editing controls start disabled until a type is
        /// selected.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cmsCardType = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.duplicateToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsAttribute = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.duplicateToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.lblCardTypeCount = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lbCardTypes = new System.Windows.Forms.ListBox();
            this.btnCardTypeDuplicate = new System.Windows.Forms.Button();
            this.btnCardTypeDelete = new System.Windows.Forms.Button();
            this.btnCardTypeAdd = new System.Windows.Forms.Button();
            this.btnDisplayDown = new System.Windows.Forms.Button();
            this.btnDisplayUp = new System.Windows.Forms.Button();
            this.cbDefaultTemplate = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.dgvAttributes = new System.Windows.Forms.DataGridView();
            this.btnAttributeDelete = new System.Windows.Forms.Button();
            this.btnAttributeDuplicate = new System.Windows.Forms.Button();
            this.btnAttributeEdit = new System.Windows.Forms.Button();
            this.btnAttributeAdd = new System.Windows.Forms.Button();
            this.lblAttributeHeader = new System.Windows.Forms.Label();
            this.lblCardTypeName = new System.Windows.Forms.Label();
            this.txtCardTypeName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.subWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cardTypesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.duplicateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.attributesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addAttributeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editAttributeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.duplicateAttributeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteAttributeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.whatIsThisWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ttHover = new System.Windows.Forms.ToolTip(this.components);
            this.cmsCardType.SuspendLayout();
            this.cmsAttribute.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAttributes)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmsCardType
            // 
            this.cmsCardType.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.cmsCardType.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.duplicateToolStripMenuItem1,
            this.deleteToolStripMenuItem1});
            this.cmsCardType.Name = "cmsCardType";
            this.cmsCardType.Size = new System.Drawing.Size(149, 56);
            // 
            // duplicateToolStripMenuItem1
            // 
            this.duplicateToolStripMenuItem1.Name = "duplicateToolStripMenuItem1";
            this.duplicateToolStripMenuItem1.Size = new System.Drawing.Size(148, 26);
            this.duplicateToolStripMenuItem1.Text = "Duplicate";
            this.duplicateToolStripMenuItem1.Click += new System.EventHandler(this.duplicateToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem1
            // 
            this.deleteToolStripMenuItem1.Name = "deleteToolStripMenuItem1";
            this.deleteToolStripMenuItem1.Size = new System.Drawing.Size(148, 26);
            this.deleteToolStripMenuItem1.Text = "Delete";
            this.deleteToolStripMenuItem1.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // cmsAttribute
            // 
            this.cmsAttribute.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.cmsAttribute.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem,
            this.duplicateToolStripMenuItem2,
            this.deleteToolStripMenuItem2});
            this.cmsAttribute.Name = "cmsAttribute";
            this.cmsAttribute.Size = new System.Drawing.Size(149, 82);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(148, 26);
            this.editToolStripMenuItem.Text = "Edit";
            this.editToolStripMenuItem.Click += new System.EventHandler(this.editAttributeToolStripMenuItem_Click);
            // 
            // duplicateToolStripMenuItem2
            // 
            this.duplicateToolStripMenuItem2.Name = "duplicateToolStripMenuItem2";
            this.duplicateToolStripMenuItem2.Size = new System.Drawing.Size(148, 26);
            this.duplicateToolStripMenuItem2.Text = "Duplicate";
            this.duplicateToolStripMenuItem2.Click += new System.EventHandler(this.duplicateAttributeToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem2
            // 
            this.deleteToolStripMenuItem2.Name = "deleteToolStripMenuItem2";
            this.deleteToolStripMenuItem2.Size = new System.Drawing.Size(148, 26);
            this.deleteToolStripMenuItem2.Text = "Delete";
            this.deleteToolStripMenuItem2.Click += new System.EventHandler(this.deleteAttributeToolStripMenuItem_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 28);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.Panel1.Controls.Add(this.lblCardTypeCount);
            this.splitContainer1.Panel1.Controls.Add(this.label1);
            this.splitContainer1.Panel1.Controls.Add(this.lbCardTypes);
            this.splitContainer1.Panel1.Controls.Add(this.btnCardTypeDuplicate);
            this.splitContainer1.Panel1.Controls.Add(this.btnCardTypeDelete);
            this.splitContainer1.Panel1.Controls.Add(this.btnCardTypeAdd);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.Panel2.Controls.Add(this.btnDisplayDown);
            this.splitContainer1.Panel2.Controls.Add(this.btnDisplayUp);
            this.splitContainer1.Panel2.Controls.Add(this.cbDefaultTemplate);
            this.splitContainer1.Panel2.Controls.Add(this.label3);
            this.splitContainer1.Panel2.Controls.Add(this.dgvAttributes);
            this.splitContainer1.Panel2.Controls.Add(this.btnAttributeDelete);
            this.splitContainer1.Panel2.Controls.Add(this.btnAttributeDuplicate);
            this.splitContainer1.Panel2.Controls.Add(this.btnAttributeEdit);
            this.splitContainer1.Panel2.Controls.Add(this.btnAttributeAdd);
            this.splitContainer1.Panel2.Controls.Add(this.lblAttributeHeader);
            this.splitContainer1.Panel2.Controls.Add(this.lblCardTypeName);
            this.splitContainer1.Panel2.Controls.Add(this.txtCardTypeName);
            this.splitContainer1.Panel2.Controls.Add(this.label2);
            this.splitContainer1.Panel2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.splitContainer1.Size = new System.Drawing.Size(581, 505);
            this.splitContainer1.SplitterDistance = 191;
            this.splitContainer1.TabIndex = 1;
            // 
            // lblCardTypeCount
            // 
            this.lblCardTypeCount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCardTypeCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCardTypeCount.Location = new System.Drawing.Point(16, 441);
            this.lblCardTypeCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblCardTypeCount.Name = "lblCardTypeCount";
            this.lblCardTypeCount.Size = new System.Drawing.Size(168, 25);
            this.lblCardTypeCount.TabIndex = 5;
            this.lblCardTypeCount.Text = "lblCardTypeCount";
            this.lblCardTypeCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 20);
            this.label1.TabIndex = 4;
            this.label1.Text = "Card Types:";
            // 
            // lbCardTypes
            // 
            this.lbCardTypes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbCardTypes.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbCardTypes.FormattingEnabled = true;
            this.lbCardTypes.ItemHeight = 20;
            this.lbCardTypes.Location = new System.Drawing.Point(12, 38);
            this.lbCardTypes.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.lbCardTypes.Name = "lbCardTypes";
            this.lbCardTypes.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbCardTypes.Size = new System.Drawing.Size(171, 344);
            this.lbCardTypes.TabIndex = 2;
            this.ttHover.SetToolTip(this.lbCardTypes, "Select a card type to edit");
            this.lbCardTypes.SelectedIndexChanged += new System.EventHandler(this.lbCardTypes_SelectedIndexChanged);
            this.lbCardTypes.DataSourceChanged += new System.EventHandler(this.lbCardTypes_DataSourceChanged);
            this.lbCardTypes.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbCardTypes_MouseDown);
            // 
            // btnCardTypeDuplicate
            // 
            this.btnCardTypeDuplicate.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCardTypeDuplicate.Enabled = false;
            this.btnCardTypeDuplicate.Location = new System.Drawing.Point(85, 468);
            this.btnCardTypeDuplicate.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnCardTypeDuplicate.Name = "btnCardTypeDuplicate";
            this.btnCardTypeDuplicate.Size = new System.Drawing.Size(28, 28);
            this.btnCardTypeDuplicate.TabIndex = 2;
            this.btnCardTypeDuplicate.Text = "☍";
            this.ttHover.SetToolTip(this.btnCardTypeDuplicate, "Duplicate card types");
            this.btnCardTypeDuplicate.UseVisualStyleBackColor = true;
            this.btnCardTypeDuplicate.Click += new System.EventHandler(this.btnCardTypeDuplicate_Click);
            // 
            // btnCardTypeDelete
            // 
            this.btnCardTypeDelete.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCardTypeDelete.Enabled = false;
            this.btnCardTypeDelete.Location = new System.Drawing.Point(119, 468);
            this.btnCardTypeDelete.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnCardTypeDelete.Name = "btnCardTypeDelete";
            this.btnCardTypeDelete.Size = new System.Drawing.Size(28, 28);
            this.btnCardTypeDelete.TabIndex = 1;
            this.btnCardTypeDelete.Text = "-";
            this.ttHover.SetToolTip(this.btnCardTypeDelete, "Delete card types");
            this.btnCardTypeDelete.UseVisualStyleBackColor = true;
            this.btnCardTypeDelete.Click += new System.EventHandler(this.btnCardTypeDelete_Click);
            // 
            // btnCardTypeAdd
            // 
            this.btnCardTypeAdd.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCardTypeAdd.Location = new System.Drawing.Point(51, 468);
            this.btnCardTypeAdd.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnCardTypeAdd.Name = "btnCardTypeAdd";
            this.btnCardTypeAdd.Size = new System.Drawing.Size(28, 28);
            this.btnCardTypeAdd.TabIndex = 0;
            this.btnCardTypeAdd.Text = "+";
            this.ttHover.SetToolTip(this.btnCardTypeAdd, "Add a new card type");
            this.btnCardTypeAdd.UseVisualStyleBackColor = true;
            this.btnCardTypeAdd.Click += new System.EventHandler(this.btnCardTypeAdd_Click);
            // 
            // btnDisplayDown
            // 
            this.btnDisplayDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDisplayDown.Enabled = false;
            this.btnDisplayDown.Location = new System.Drawing.Point(354, 181);
            this.btnDisplayDown.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnDisplayDown.Name = "btnDisplayDown";
            this.btnDisplayDown.Size = new System.Drawing.Size(28, 28);
            this.btnDisplayDown.TabIndex = 10;
            this.btnDisplayDown.Text = "↓";
            this.ttHover.SetToolTip(this.btnDisplayDown, "Move attribute down. Order in the list determines \r\nthe attribute's order in card data tables.");
            this.btnDisplayDown.UseVisualStyleBackColor = true;
            this.btnDisplayDown.Click += new System.EventHandler(this.btnDisplayDown_Click);
            // 
            // btnDisplayUp
            // 
            this.btnDisplayUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDisplayUp.Enabled = false;
            this.btnDisplayUp.Location = new System.Drawing.Point(354, 149);
            this.btnDisplayUp.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnDisplayUp.Name = "btnDisplayUp";
            this.btnDisplayUp.Size = new System.Drawing.Size(28, 28);
            this.btnDisplayUp.TabIndex = 9;
            this.btnDisplayUp.Text = "↑";
            this.ttHover.SetToolTip(this.btnDisplayUp, "Move attribute up. Order in the list determines \r\nthe attribute's order in card data tables.");
            this.btnDisplayUp.UseVisualStyleBackColor = true;
            this.btnDisplayUp.Click += new System.EventHandler(this.btnDisplayUp_Click);
            // 
            // cbDefaultTemplate
            // 
            this.cbDefaultTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbDefaultTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDefaultTemplate.FormattingEnabled = true;
            this.cbDefaultTemplate.Location = new System.Drawing.Point(25, 103);
            this.cbDefaultTemplate.Name = "cbDefaultTemplate";
            this.cbDefaultTemplate.Size = new System.Drawing.Size(357, 24);
            this.cbDefaultTemplate.TabIndex = 8;
            this.ttHover.SetToolTip(this.cbDefaultTemplate, "Set the default template for this card type. \r\nThe default template is what is pre-selected \r\nwhen viewing card data and adding cards to decks.");
            this.cbDefaultTemplate.SelectedIndexChanged += new System.EventHandler(this.cbDefaultTemplate_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 82);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(120, 17);
            this.label3.TabIndex = 7;
            this.label3.Text = "Default Template:";
            // 
            // dgvAttributes
            // 
            this.dgvAttributes.AllowUserToAddRows = false;
            this.dgvAttributes.AllowUserToDeleteRows = false;
            this.dgvAttributes.AllowUserToResizeRows = false;
            this.dgvAttributes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvAttributes.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvAttributes.ColumnHeadersHeight = 30;
            this.dgvAttributes.Enabled = false;
            this.dgvAttributes.Location = new System.Drawing.Point(25, 149);
            this.dgvAttributes.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.dgvAttributes.Name = "dgvAttributes";
            this.dgvAttributes.ReadOnly = true;
            this.dgvAttributes.RowHeadersVisible = false;
            this.dgvAttributes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvAttributes.Size = new System.Drawing.Size(324, 346);
            this.dgvAttributes.TabIndex = 0;
            this.dgvAttributes.DataSourceChanged += new System.EventHandler(this.dgvAttributes_DataSourceChanged);
            this.dgvAttributes.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvAttributes_CellMouseDoubleClick);
            this.dgvAttributes.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvAttributes_CellMouseDown);
            this.dgvAttributes.SelectionChanged += new System.EventHandler(this.dgvAttributes_SelectionChanged);
            // 
            // btnAttributeDelete
            // 
            this.btnAttributeDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAttributeDelete.Enabled = false;
            this.btnAttributeDelete.Location = new System.Drawing.Point(354, 325);
            this.btnAttributeDelete.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnAttributeDelete.Name = "btnAttributeDelete";
            this.btnAttributeDelete.Size = new System.Drawing.Size(28, 28);
            this.btnAttributeDelete.TabIndex = 5;
            this.btnAttributeDelete.Text = "-";
            this.ttHover.SetToolTip(this.btnAttributeDelete, "Delete attributes");
            this.btnAttributeDelete.UseVisualStyleBackColor = true;
            this.btnAttributeDelete.Click += new System.EventHandler(this.btnAttributeDelete_Click);
            // 
            // btnAttributeDuplicate
            // 
            this.btnAttributeDuplicate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAttributeDuplicate.Enabled = false;
            this.btnAttributeDuplicate.Location = new System.Drawing.Point(354, 291);
            this.btnAttributeDuplicate.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnAttributeDuplicate.Name = "btnAttributeDuplicate";
            this.btnAttributeDuplicate.Size = new System.Drawing.Size(28, 28);
            this.btnAttributeDuplicate.TabIndex = 5;
            this.btnAttributeDuplicate.Text = "☍";
            this.ttHover.SetToolTip(this.btnAttributeDuplicate, "Duplicate attributes");
            this.btnAttributeDuplicate.UseVisualStyleBackColor = true;
            this.btnAttributeDuplicate.Click += new System.EventHandler(this.btnAttributeDuplicate_Click);
            // 
            // btnAttributeEdit
            // 
            this.btnAttributeEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAttributeEdit.Enabled = false;
            this.btnAttributeEdit.Location = new System.Drawing.Point(354, 257);
            this.btnAttributeEdit.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnAttributeEdit.Name = "btnAttributeEdit";
            this.btnAttributeEdit.Size = new System.Drawing.Size(28, 28);
            this.btnAttributeEdit.TabIndex = 5;
            this.btnAttributeEdit.Text = "✎";
            this.ttHover.SetToolTip(this.btnAttributeEdit, "Edit this attribute");
            this.btnAttributeEdit.UseVisualStyleBackColor = true;
            this.btnAttributeEdit.Click += new System.EventHandler(this.btnAttributeEdit_Click);
            // 
            // btnAttributeAdd
            // 
            this.btnAttributeAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAttributeAdd.Enabled = false;
            this.btnAttributeAdd.Location = new System.Drawing.Point(354, 222);
            this.btnAttributeAdd.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnAttributeAdd.Name = "btnAttributeAdd";
            this.btnAttributeAdd.Size = new System.Drawing.Size(28, 28);
            this.btnAttributeAdd.TabIndex = 5;
            this.btnAttributeAdd.Text = "+";
            this.ttHover.SetToolTip(this.btnAttributeAdd, "Add an attribute");
            this.btnAttributeAdd.UseVisualStyleBackColor = true;
            this.btnAttributeAdd.Click += new System.EventHandler(this.btnAttributeAdd_Click);
            // 
            // lblAttributeHeader
            // 
            this.lblAttributeHeader.AutoSize = true;
            this.lblAttributeHeader.Location = new System.Drawing.Point(3, 130);
            this.lblAttributeHeader.Name = "lblAttributeHeader";
            this.lblAttributeHeader.Size = new System.Drawing.Size(72, 17);
            this.lblAttributeHeader.TabIndex = 6;
            this.lblAttributeHeader.Text = DefaultAttributeHeader;
            // 
            // lblCardTypeName
            // 
            this.lblCardTypeName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCardTypeName.AutoSize = true;
            this.lblCardTypeName.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCardTypeName.Location = new System.Drawing.Point(3, 10);
            this.lblCardTypeName.Name = "lblCardTypeName";
            this.lblCardTypeName.Size = new System.Drawing.Size(53, 20);
            this.lblCardTypeName.TabIndex = 5;
            this.lblCardTypeName.Text = "Name";
            this.lblCardTypeName.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtCardTypeName
            // 
            this.txtCardTypeName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCardTypeName.Enabled = false;
            this.txtCardTypeName.Location = new System.Drawing.Point(25, 58);
            this.txtCardTypeName.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txtCardTypeName.Name = "txtCardTypeName";
            this.txtCardTypeName.Size = new System.Drawing.Size(357, 22);
            this.txtCardTypeName.TabIndex = 1;
            this.ttHover.SetToolTip(this.txtCardTypeName, "Rename this card type");
            this.txtCardTypeName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCardTypeName_KeyDown);
            this.txtCardTypeName.Leave += new System.EventHandler(this.txtCardTypeName_Leave);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(49, 17);
            this.label2.TabIndex = 0;
            this.label2.Text = "Name:";
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.subWindowToolStripMenuItem,
            this.cardTypesToolStripMenuItem,
            this.attributesToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(8, 2, 0, 2);
            this.menuStrip1.Size = new System.Drawing.Size(581, 28);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // subWindowToolStripMenuItem
            // 
            this.subWindowToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.closeToolStripMenuItem});
            this.subWindowToolStripMenuItem.Name = "subWindowToolStripMenuItem";
            this.subWindowToolStripMenuItem.Size = new System.Drawing.Size(105, 24);
            this.subWindowToolStripMenuItem.Text = "&Sub Window";
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.W)));
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(176, 26);
            this.closeToolStripMenuItem.Text = "&Close";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // cardTypesToolStripMenuItem
            // 
            this.cardTypesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem,
            this.duplicateToolStripMenuItem,
            this.deleteToolStripMenuItem});
            this.cardTypesToolStripMenuItem.Name = "cardTypesToolStripMenuItem";
            this.cardTypesToolStripMenuItem.Size = new System.Drawing.Size(93, 24);
            this.cardTypesToolStripMenuItem.Text = "&Card Types";
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
            this.addToolStripMenuItem.Size = new System.Drawing.Size(197, 26);
            this.addToolStripMenuItem.Text = "&Add Type";
            this.addToolStripMenuItem.Click += new System.EventHandler(this.addToolStripMenuItem_Click);
            // 
            // duplicateToolStripMenuItem
            // 
            this.duplicateToolStripMenuItem.Enabled = false;
            this.duplicateToolStripMenuItem.Name = "duplicateToolStripMenuItem";
            this.duplicateToolStripMenuItem.Size = new System.Drawing.Size(197, 26);
            this.duplicateToolStripMenuItem.Text = "Dupli&cate Type";
            this.duplicateToolStripMenuItem.Click += new System.EventHandler(this.duplicateToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Enabled = false;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(197, 26);
            this.deleteToolStripMenuItem.Text = "&Delete Type";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // attributesToolStripMenuItem
            // 
            this.attributesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addAttributeToolStripMenuItem,
            this.editAttributeToolStripMenuItem,
            this.duplicateAttributeToolStripMenuItem,
            this.deleteAttributeToolStripMenuItem});
            this.attributesToolStripMenuItem.Enabled = false;
            this.attributesToolStripMenuItem.Name = "attributesToolStripMenuItem";
            this.attributesToolStripMenuItem.Size = new System.Drawing.Size(86, 24);
            this.attributesToolStripMenuItem.Text = "&Attributes";
            // 
            // addAttributeToolStripMenuItem
            // 
            this.addAttributeToolStripMenuItem.Name = "addAttributeToolStripMenuItem";
            this.addAttributeToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.U)));
            this.addAttributeToolStripMenuItem.Size = new System.Drawing.Size(227, 26);
            this.addAttributeToolStripMenuItem.Text = "&Add Attribute";
            this.addAttributeToolStripMenuItem.Click += new System.EventHandler(this.addAttributeToolStripMenuItem_Click);
            // 
            // editAttributeToolStripMenuItem
            // 
            this.editAttributeToolStripMenuItem.Enabled = false;
            this.editAttributeToolStripMenuItem.Name = "editAttributeToolStripMenuItem";
            this.editAttributeToolStripMenuItem.Size = new System.Drawing.Size(227, 26);
            this.editAttributeToolStripMenuItem.Text = "&Edit Attribute";
            this.editAttributeToolStripMenuItem.Click += new System.EventHandler(this.editAttributeToolStripMenuItem_Click);
            // 
            // duplicateAttributeToolStripMenuItem
            // 
            this.duplicateAttributeToolStripMenuItem.Enabled = false;
            this.duplicateAttributeToolStripMenuItem.Name = "duplicateAttributeToolStripMenuItem";
            this.duplicateAttributeToolStripMenuItem.Size = new System.Drawing.Size(227, 26);
            this.duplicateAttributeToolStripMenuItem.Text = "Dupli&cate Attribute";
            this.duplicateAttributeToolStripMenuItem.Click += new System.EventHandler(this.duplicateAttributeToolStripMenuItem_Click);
            // 
            // deleteAttributeToolStripMenuItem
            // 
            this.deleteAttributeToolStripMenuItem.Enabled = false;
            this.deleteAttributeToolStripMenuItem.Name = "deleteAttributeToolStripMenuItem";
            this.deleteAttributeToolStripMenuItem.Size = new System.Drawing.Size(227, 26);
            this.deleteAttributeToolStripMenuItem.Text = "&Delete Attribute";
            this.deleteAttributeToolStripMenuItem.Click += new System.EventHandler(this.deleteAttributeToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.whatIsThisWindowToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(53, 24);
            this.helpToolStripMenuItem.Text = "H&elp";
            // 
            // whatIsThisWindowToolStripMenuItem
            // 
            this.whatIsThisWindowToolStripMenuItem.Name = "whatIsThisWindowToolStripMenuItem";
            this.whatIsThisWindowToolStripMenuItem.Size = new System.Drawing.Size(226, 26);
            this.whatIsThisWindowToolStripMenuItem.Text = "&What is this Window?";
            this.whatIsThisWindowToolStripMenuItem.Click += new System.EventHandler(this.whatIsThisWindowToolStripMenuItem_Click);
            // 
            // CardTypes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.ClientSize = new System.Drawing.Size(581, 533);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(5);
            this.MinimumSize = new System.Drawing.Size(425, 350);
            this.Name = "CardTypes";
            this.Text = "Card Types";
            this.Load += new System.EventHandler(this.CardTypes_Load);
            this.cmsCardType.ResumeLayout(false);
            this.cmsAttribute.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvAttributes)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem subWindowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Button btnCardTypeDuplicate;
        private System.Windows.Forms.Button btnCardTypeDelete;
        private System.Windows.Forms.Button btnCardTypeAdd;
        /// <summary>
        /// Extended multi-selection list whose data source is the meta table bound by
        /// MainRefresher.
        /// </summary>
        private System.Windows.Forms.ListBox lbCardTypes;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Renames the type on Leave, or when Enter moves focus on.
        /// </summary>
        private System.Windows.Forms.TextBox txtCardTypeName;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Holds the current type name, which the text box is compared against.
        /// </summary>
        private System.Windows.Forms.Label lblCardTypeName;
        private System.Windows.Forms.Button btnAttributeDelete;
        private System.Windows.Forms.Button btnAttributeDuplicate;
        private System.Windows.Forms.Button btnAttributeEdit;
        private System.Windows.Forms.Button btnAttributeAdd;
        private System.Windows.Forms.Label lblAttributeHeader;
        private System.Windows.Forms.ToolStripMenuItem cardTypesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem duplicateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem attributesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addAttributeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editAttributeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem duplicateAttributeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteAttributeToolStripMenuItem;
        /// <summary>
        /// Read-only grid with full-row selection, bound to a List of AttributeData.
        /// </summary>
        private System.Windows.Forms.DataGridView dgvAttributes;
        /// <summary>
        /// Context menu for the type list, shown by lbCardTypes_MouseDown.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip cmsCardType;
        private System.Windows.Forms.ToolStripMenuItem duplicateToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem1;
        private System.Windows.Forms.ContextMenuStrip cmsAttribute;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem duplicateToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem2;
        private System.Windows.Forms.Label lblCardTypeCount;
        /// <summary>
        /// Drop-down list style, so only bound templates or "(none)" can be chosen.
        /// </summary>
        private System.Windows.Forms.ComboBox cbDefaultTemplate;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnDisplayDown;
        private System.Windows.Forms.Button btnDisplayUp;
        /// <summary>
        /// Tooltip provider for the list, buttons, combo box and text box.
        /// </summary>
        private System.Windows.Forms.ToolTip ttHover;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem whatIsThisWindowToolStripMenuItem;

        #endregion Windows Form Designer generated code
    }
}
