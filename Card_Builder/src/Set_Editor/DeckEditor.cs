using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Card_Builder.Card_Metadata;
using Card_Builder.Printing_Press;
using Card_Builder.Template_Builder;
using Card_Builder.Utilities;
using ToolTip = Ai.Control.ToolTip;

namespace Card_Builder.Set_Editor
{
    /// <summary>
    /// The base class supplies PrintingPress, Game, RootRefresher, RefreshData and the state read
    /// and write hooks that this form uses without defining them.
    /// </summary>
    public class DeckEditor : ChildForm
    {
        /// <summary>
        /// The meta table holds one row per deck, with ID and Name columns. Every Name here has a
        /// matching content table whose name is CardTypeNameMangler followed by that Name.
        /// </summary>
        public static readonly string MetaTableName = "PPSys_DeckTables";
        /// <summary>
        /// This prefix is placed before a deck's name to form its content table name. For example,
        /// a deck called Starter is stored in the table PPCustom_DT_Starter.
        /// </summary>
        public static readonly string CardTypeNameMangler = "PPCustom_DT_";
        /// <summary>
        /// This column is the row ID in the meta table and the entry ID in every content table. The
        /// grid hides it, and the duplicate, delete and preview paths read it back.
        /// </summary>
        public static readonly string IDColumn = "ID";
        /// <summary>
        /// This is the deck name column of the meta table. The deck list displays it, the content
        /// table name is built from it, and renames update it.
        /// </summary>
        public static readonly string KeyColumn = "Name";

        /// <summary>
        /// The column declarations below are assembled by AddDeck into the CREATE TABLE statement
        /// for a new deck's content table.
        /// </summary>
        public static readonly string ContentTableIdDeclaration = "INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT";
        public static readonly string ContentTableCardTypeColumn = "CardType";
        public static readonly string ContentTableCardTypeDeclaration = "INTEGER";
        public static readonly string ContentTableCardColumn = "Card";
        public static readonly string ContentTableCardDeclaration = "INTEGER";
        public static readonly string ContentTableTemplateColumn = "Template";
        public static readonly string ContentTableTemplateDeclaration = "INTEGER";
        public static readonly string ContentTableCountColumn = "Count";
        public static readonly string ContentTableCountDeclaration = "INTEGER";
        /// <summary>
        /// This builds UNIQUE(CardType, Card, Template). A card added with two different templates
        /// therefore gets two rows, each with its own Count, while a repeat add with the same
        /// template reuses its row.
        /// </summary>
        public static readonly string UniqueConstraint = "UNIQUE(" + ContentTableCardTypeColumn + ", " + ContentTableCardColumn + ", " + ContentTableTemplateColumn + ")";

        /// <summary>
        /// This is an output column of GetDeckViewQuery. It holds every text column as "Name:
        /// value" lines, is hidden in the grid and is copied into the short column's hover text.
        /// </summary>
        public static readonly string FullViewFullCardDataColumn = "Card Data Full";
        /// <summary>
        /// This is an output column of GetDeckViewQuery. It holds only the first non-key, non-image
        /// column of the card, and it is the visible card column in the grid.
        /// </summary>
        public static readonly string FullViewShortCardDataColumn = "Card Data";

        /// <summary>
        /// This text is shown while no deck list is bound. RefreshDeckCount replaces it with the
        /// real count once a table is bound.
        /// </summary>
        private const string DefaultDeckCount = "(0 decks)";

        /// <summary>
        /// This container owns the designer-created hover ToolTip and is disposed in Dispose.
        /// </summary>
        private IContainer components;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem subWindowToolStripMenuItem;
        private ToolStripMenuItem closeToolStripMenuItem;
        private ToolStripMenuItem decksToolStripMenuItem;
        private ToolStripMenuItem addDeckToolStripMenuItem;
        private ToolStripMenuItem duplicateDeckToolStripMenuItem;
        private ToolStripMenuItem deleteDeckToolStripMenuItem;
        private SplitContainer splitContainer1;
        private ListBox lbDecks;
        private Label label1;
        private Label lblDeckCount;
        private Button btnDeckDuplicate;
        private Button btnDeckDelete;
        private Button btnDeckAdd;
        private Label lblDeckName;
        private Button btnDuplicateCard;
        private Button btnDeleteCard;
        private Button btnAddToDeck;
        private Label lblCardsInDeck;
        private Label label4;
        private ComboBox cbCardType;
        private DataGridView dgvDeckView;
        private TextBox txtDeckName;
        private Label label3;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel3;
        private Panel panel1;
        private Panel panel2;
        private Label label2;
        private ComboBox cbTemplate;
        private Button btnAddMultipleToDeck;
        /// <summary>
        /// This viewer shows the cards of the selected card type. Its selected rows supply the card
        /// IDs for both add buttons and for double-click adds.
        /// </summary>
        private CardDataViewer cdvCardData;
        /// <summary>
        /// This filter produces a WHERE expression and its parameters. They are applied to the deck
        /// grid query and to the filtered card sum, so the label and the grid agree.
        /// </summary>
        private TableFilter tfDeckFilter;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem whatIsThisWindowToolStripMenuItem;
        /// <summary>
        /// These are the static hover hints set in InitializeComponent. They are separate from the
        /// Ai.Control.ToolTip preview, which is kept in dgvDeckView.Tag.
        /// </summary>
        private System.Windows.Forms.ToolTip ttHover;

        /// <summary>
        /// This builds the lblCardsInDeck text from the two sums computed by ReevaluateDeckCount.
        /// </summary>
        private string GetCardsInDeckCount(int CurrentCardCount, int MaxCardCount, bool Filtered)
        {
            // The word "card" is chosen from the total count, while the displayed number is the
            // filtered one. For example, 2 of 5 with a filter gives "Cards in Deck (2/5 cards -
            // filtered):".
            var cardWord = MaxCardCount != 1 ? "cards" : "card";
            // Without a filter only one number appears. For example, 1 and 1 with no filter gives
            // "Cards in Deck (1 card):".
            return String.Format("Cards in Deck ({0}{1} {2}{3}):", CurrentCardCount, Filtered ? "/" + MaxCardCount : "", cardWord, Filtered ? " - filtered" : "");
        }

        /// <summary>
        /// Deck content tables are named CardTypeNameMangler plus the user-facing name. Brackets
        /// are left off when the name is compared against sqlite_master, which stores names
        /// unquoted.
        /// </summary>
        public static string GetFullTableName(string UserFriendlyName, bool AddTableBrackets = true)
        {
            if (AddTableBrackets)
            {
                return HelperFunctions.AddTableBrackets(CardTypeNameMangler + UserFriendlyName);
            }
            return CardTypeNameMangler + UserFriendlyName;
        }

        /// <summary>
        /// The returned SQL yields one row per content-table entry, with the columns ID, Card Data
        /// Full, Card Data, Template and Count. It runs a query of its own straight away to learn
        /// which card types and cards the deck uses, so the text depends on the current data and
        /// has to be rebuilt after the deck changes.
        /// </summary>
        public static string GetDeckViewQuery(GameData Data, string UserFriendlyDeckName, out ColumnCollection Columns)
        {
            // Columns is returned through the out parameter so callers can build a filter over the
            // deck view without running the query themselves.
            Columns = new ColumnCollection(null);

            // add is shorthand for the bracket quoting that is applied to every identifier in the
            // generated SQL.
            Func<string, string> add = HelperFunctions.AddTableBrackets;
            var table = GetFullTableName(UserFriendlyDeckName);

            // build the user-friendly type names
            var typenamequery = "SELECT DISTINCT " + add(table) + "." + add(ContentTableCardTypeColumn) + " AS " + add("CTID") + ", "
                + add(table) + "." + add(ContentTableCardColumn) + " AS " + add("CARDID") + ", "
                + add(CardTypes.MetaTableName) + "." + add(CardTypes.KeyColumn) + " AS " + add("CTNAME") + " FROM " + add(table)
                + " INNER JOIN " + add(CardTypes.MetaTableName) + " ON "
                + add(CardTypes.MetaTableName) + "." + add(CardTypes.IDColumn) + " = " + add(table) + "." + add(ContentTableCardTypeColumn);

            // DISTINCT makes each card type and card pair appear once, even when the card is used
            // with several templates, so UsedCard gets each card ID once. An entry whose card type
            // has no row in the card type meta table is dropped by the INNER JOIN and never
            // reaches the union.
            var dt = Data.ExecuteTable(typenamequery);

            // This map is keyed by card type ID. Each value collects that type's view query, its
            // columns and the card IDs the deck uses from it.
            Dictionary<int, DeckViewContainer> dict = new Dictionary<int, DeckViewContainer>();
            foreach (DataRow dataRow in dt.Rows)
            {
                var cardTypeId = Convert.ToInt32(dataRow["CTID"]);
                // Each card type's view query is built only once. Later rows for the same type
                // only add their card ID.
                if (!dict.ContainsKey(cardTypeId))
                {
                    string name = Convert.ToString(dataRow["CTNAME"]);
                    // The user-facing type name is kept alongside the full table name derived from
                    // it by CardTypes.GetFullTableName.
                    string tableName = CardTypes.GetFullTableName(name);

                    ColumnCollection cardCollection;
                    // This is the type's full card view. Its ColumnCollection supplies the primary
                    // key column and the data columns that are turned into text below.
                    var cardQuery = CardTypes.GetFullCardViewQuery(Data, Convert.ToString(dataRow["CTNAME"]), true, out cardCollection);

                    DeckViewContainer container = new DeckViewContainer();
                    container.CardTypeUserFriendlyName = name;
                    container.CardTypeFullName = tableName;
                    container.CardTypeID = cardTypeId;
                    container.Query = cardQuery;
                    container.Columns = cardCollection;
                    container.UsedCard = new List<int>();
                    dict.Add(cardTypeId, container);
                }
                var cardId = Convert.ToInt32(dataRow["CARDID"]);
                // This runs for every row, including the one that created the container, so every
                // container holds at least one card ID.
                dict[cardTypeId].UsedCard.Add(cardId);
            }

            StringBuilder sb = new StringBuilder();
            // These two names label the union's card type and card ID columns. The outer join
            // matches on them, so they must stay the same in both builders.
            string cardTypeIdColumn = "Card Type ID";
            string cardIdColumn = "Card ID";
            string cardDataFullColumn = DeckEditor.FullViewFullCardDataColumn;
            string cardDataShortColumn = DeckEditor.FullViewShortCardDataColumn;
            sb.Append(" SELECT ");
            sb.Append(" NULL AS ");
            sb.Append(add(cardTypeIdColumn));
            sb.Append(", NULL AS ");
            sb.Append(add(cardIdColumn));
            sb.Append(", NULL AS ");
            sb.Append(add(cardDataFullColumn));
            sb.Append(", NULL AS ");
            sb.Append(add(cardDataShortColumn));
            // "WHERE 1=0" gives an empty first branch that fixes the four column names for the
            // UNION, even when the deck holds no cards. The builder is never empty after this, so
            // every type block that follows is preceded by " UNION ".
            sb.Append(" WHERE 1=0");

            // Each type block gets the next alias, so with three card types the subqueries are
            // named a0, a1 and a2.
            var aliasIndex = 0;

            // Each distinct card type in the deck adds one SELECT over that type's full card view,
            // aliased a0, a1 and so on, and filtered to the card IDs the deck actually uses.
            foreach (var item in dict)
            {
                if (sb.Length != 0)
                {
                    sb.Append(" UNION ");
                }

                string tableAlias = "a" + aliasIndex;
                sb.Append(" SELECT ");
                // The card type ID is written as a constant, so every row from this block carries
                // the type that the outer join compares against the content table's CardType.
                sb.Append(item.Key);
                sb.Append(" AS ");
                sb.Append(add(cardTypeIdColumn));
                sb.Append(", ");
                sb.Append(add(tableAlias));
                sb.Append(".");
                // The card ID is taken from the view's primary key column under its display name.
                sb.Append(add(item.Value.Columns.PrimaryKeyColumn.DisplayName));
                sb.Append(" AS ");
                sb.Append(add(cardIdColumn));
                // The full-data column starts as an empty string. Each non-image, non-key column
                // is then appended as "Name: value" followed by a newline, with NULL values shown
                // as "(none)".
                sb.Append(", ''");

                // This is the column we want to pass along - get the first non-primary-key data column for later use
                ColumnData firstDataColumn = null;

                // Image columns and the primary key are left out of the text. The first column
                // that remains also becomes the short display value.
                foreach (ColumnData column in item.Value.Columns)
                {
                    // For a type with the data columns Name and Cost, the full text becomes '' ||
                    // 'Name' || ': ' || COALESCE(a0.Name, '(none)') || newline || 'Cost' || ...,
                    // which gives lines such as "Name: Goblin" and "Cost: (none)".
                    if (!column.IsImageColumn && !column.IsPrimaryKey)                       
                    {
                        // save the first column for later
                        if (firstDataColumn == null)
                        {
                            firstDataColumn = column;
                        }

                        sb.Append(" || '");
                        // Single quotes in a display name are doubled so the SQL string literal
                        // stays intact. A column named Owner's is written as 'Owner''s'.
                        sb.Append(column.DisplayName.Replace("'", "''"));
                        sb.Append("' || ': ' || ");
                        sb.Append(" COALESCE(");
                        sb.Append(add(tableAlias));
                        sb.Append(".");
                        sb.Append(add(column.DisplayName));
                        sb.Append(", '(none)')");
                        sb.Append(" || '");
                        // The newline is embedded in the SQL literal, so each value ends its line.
                        // The tooltip code later collapses the repeated breaks that this can
                        // produce.
                        sb.Append(Environment.NewLine);
                        sb.Append("'");
                    }
                }

                sb.Append(" AS ");
                sb.Append(add(cardDataFullColumn));
                sb.Append(", ");

                // only display the first column in the short display
                if (firstDataColumn != null)
                {
                    // The short value repeats the first data column without a trailing newline,
                    // such as "Name: Goblin".
                    sb.Append("'");
                    sb.Append(firstDataColumn.DisplayName.Replace("'", "''"));
                    sb.Append("' || ': ' || ");
                    sb.Append(" COALESCE(");
                    sb.Append(add(tableAlias));
                    sb.Append(".");
                    sb.Append(add(firstDataColumn.DisplayName));
                    sb.Append(", '(none)')");
                }
                else
                {
                    // A type whose columns are all key or image columns gets an empty short text,
                    // so the union still has all four columns.
                    sb.Append("''");
                }
                sb.Append(" AS ");
                sb.Append(add(cardDataShortColumn));

                sb.Append(" FROM (");
                // The type's full card view becomes a derived table under this block's alias, so
                // the column references above resolve against it.
                sb.Append(item.Value.Query);
                sb.Append(") ");
                sb.Append(add(tableAlias));

                sb.Append(" WHERE ");
                sb.Append(add(tableAlias));
                sb.Append(".");
                // This restricts the block to the cards the deck uses, rather than every card of
                // the type. The list can't be empty, because each container was created with a
                // card.
                sb.Append(add(item.Value.Columns.PrimaryKeyColumn.FullColumnName));
                sb.Append(" IN (");

                // The used card IDs are written into the query as an IN list. These values come
                // from integer conversions of database rows.
                bool first = true;
                foreach (var cardId in item.Value.UsedCard)
                {
                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        sb.Append(", ");
                    }
                    // The IDs are appended as integers, so the list reads, for example, "IN (4, 9,
                    // 12 )".
                    sb.Append(cardId);
                }
                sb.Append(" )");
                // The alias counter advances only after a type block is complete, so aliases match
                // the dictionary's enumeration order.
                ++aliasIndex;
            }

            // The outer query joins the deck's content table to the template table and to the
            // union. Each content row is matched by both card type and card ID, because card IDs
            // are only unique within their own card type.
            StringBuilder fullQuerySb = new StringBuilder();
            // CVA is the alias of the whole union in the outer query. Both join conditions and the
            // two card data columns refer to it.
            string cardUnionTableAlias = "CVA";
            string cardCount = ContentTableCountColumn;
            // The output column is called Template, like the content table's column, but it
            // carries the template's name from the template meta table, not its ID.
            string templateColumn = "Template";
            
            fullQuerySb.Append("SELECT ");
            fullQuerySb.Append(add(table));
            fullQuerySb.Append(".");
            fullQuerySb.Append(add(IDColumn));
            fullQuerySb.Append(" AS ");
            // The content table's entry ID keeps the name ID. The grid, the hover preview and the
            // duplicate and delete actions look rows up by this name.
            fullQuerySb.Append(add(IDColumn));
            fullQuerySb.Append(", ");
            // Columns is filled alongside the SELECT list so that the filter control can offer the
            // same column names the query returns.
            Columns[IDColumn] = new ColumnData(
                table, IDColumn, IDColumn, null, true, "INTEGER", typeof (int),
                null);
            
            // The card data columns come from the union, not a real table, so their ColumnData
            // entries below have no table name.
            fullQuerySb.Append(add(cardUnionTableAlias));
            fullQuerySb.Append(".");
            fullQuerySb.Append(add(cardDataFullColumn));
            fullQuerySb.Append(" AS ");
            fullQuerySb.Append(add(cardDataFullColumn));
            fullQuerySb.Append(", ");
            Columns[cardDataFullColumn] = new ColumnData(
                null, cardDataFullColumn, cardDataFullColumn, null, false, "TEXT", typeof (string),
                null);

            fullQuerySb.Append(add(cardUnionTableAlias));
            fullQuerySb.Append(".");
            fullQuerySb.Append(add(cardDataShortColumn));
            fullQuerySb.Append(" AS ");
            fullQuerySb.Append(add(cardDataShortColumn));
            Columns[cardDataShortColumn] = new ColumnData(
                null, cardDataShortColumn, cardDataShortColumn, null, false, "TEXT", typeof (string),
                null);

            fullQuerySb.Append(", ");
            fullQuerySb.Append(add(TemplateBuilder.MetaTableName));
            fullQuerySb.Append(".");
            // The template is shown by its key column, which is the name the template list also
            // displays.
            fullQuerySb.Append(add(TemplateBuilder.KeyColumn));
            fullQuerySb.Append(" AS ");
            fullQuerySb.Append(add(templateColumn));
            fullQuerySb.Append(", ");
            Columns[templateColumn] = new ColumnData(
                TemplateBuilder.MetaTableName, templateColumn, TemplateBuilder.KeyColumn, null, false, "TEXT",
                typeof (string), null);

            fullQuerySb.Append(add(table));
            fullQuerySb.Append(".");
            // Count comes straight from the content table, so the grid shows the stored copy count
            // for each entry.
            fullQuerySb.Append(add(cardCount));
            fullQuerySb.Append( " AS ");
            fullQuerySb.Append(add(cardCount));
            Columns[cardCount] = new ColumnData(
                table, cardCount, cardCount, null, false, "INTEGER", typeof (int),
                null);

            // The joins run from the content table to the template meta table and then to the
            // union. An entry whose template row is missing drops out of the view.
            fullQuerySb.Append(" FROM ");
            fullQuerySb.Append(add(table));
            fullQuerySb.Append(" INNER JOIN ");
            fullQuerySb.Append(add(TemplateBuilder.MetaTableName));
            fullQuerySb.Append(" ON ");
            fullQuerySb.Append(add(table));
            fullQuerySb.Append(".");
            fullQuerySb.Append(add(ContentTableTemplateColumn));
            fullQuerySb.Append(" = ");
            fullQuerySb.Append(add(TemplateBuilder.MetaTableName));
            fullQuerySb.Append(".");
            fullQuerySb.Append(add(TemplateBuilder.IDColumn));
            fullQuerySb.Append(" INNER JOIN ");

            fullQuerySb.Append("(");
            // The union is inserted as a derived table. Its leading "WHERE 1=0" branch keeps it
            // valid even for an empty deck, which then yields no rows.
            fullQuerySb.Append(sb.ToString());
            fullQuerySb.Append(")");

            fullQuerySb.Append(" AS ");
            fullQuerySb.Append(add(cardUnionTableAlias));
            fullQuerySb.Append(" ON ");
            fullQuerySb.Append(add(table));
            fullQuerySb.Append(".");
            fullQuerySb.Append(add(ContentTableCardTypeColumn));
            fullQuerySb.Append(" = ");
            fullQuerySb.Append(add(cardUnionTableAlias));
            fullQuerySb.Append(".");
            fullQuerySb.Append(add(cardTypeIdColumn));
            // Both conditions are needed. A card ID matching in another card type's block would
            // otherwise pair an entry with the wrong card's text.
            fullQuerySb.Append(" AND ");
            fullQuerySb.Append(add(table));
            fullQuerySb.Append(".");
            fullQuerySb.Append(add(ContentTableCardColumn));
            fullQuerySb.Append(" = ");
            fullQuerySb.Append(add(cardUnionTableAlias));
            fullQuerySb.Append(".");
            fullQuerySb.Append(add(cardIdColumn));

            // The result has the shape SELECT deck.ID, CVA.[Card Data Full], CVA.[Card Data],
            // template.Name AS Template, deck.Count FROM deck JOIN templates JOIN (union) AS CVA.
            return fullQuerySb.ToString();
        }

        public DeckEditor(PrintingPress Press) : base(Press)
        {
            // Only the controls are created here. The refresher chain is wired later, in the Load
            // handler.
            InitializeComponent();
        }

        /// <summary>
        /// The refreshers form a tree. The deck list drives the card type list and the deck view,
        /// and the card type list drives the card data and the template list. Each control's
        /// selection event raises its own refresher.
        /// </summary>
        private void DeckEditor_Load(object sender, EventArgs e)
        {
            lblDeckCount.Text = DefaultDeckCount;
            // The root refresher reloads the deck list. Its dependents then run down the chain set
            // up below.
            RootRefresher.OnRefresh += MainRefresher;

            Refresher deckRefresher = RootRefresher.AddDependent(lbDecks_Refresher);
            // A Refresher is attached directly as an event handler. Selecting a deck therefore
            // runs lbDecks_Refresher and, through AddDependent, the card type and deck grid
            // refreshers.
            lbDecks.SelectedIndexChanged += deckRefresher;

            Refresher cardTypeRefresher = deckRefresher.AddDependent(cbCardType_Refresher);
            cbCardType.SelectedIndexChanged += cardTypeRefresher;

            Refresher deckViewRefresher = deckRefresher.AddDependent(dgvDeckView_Refresher);
            // Selecting grid rows only updates the enabled state of the duplicate and delete card
            // buttons.
            dgvDeckView.SelectionChanged += deckViewRefresher;

            Refresher cardViewRefresher = cardTypeRefresher.AddDependent(dgvCardView_Refresher);
            // Changing the card data selection re-evaluates both add buttons. Changing the
            // template selection does the same through templateRefresher.
            cdvCardData.SelectionChanged += cardViewRefresher;

            Refresher templateRefresher = cardTypeRefresher.AddDependent(cbTemplate_Refresher);
            cbTemplate.SelectedIndexChanged += templateRefresher;

            // The filter fetches its columns through ColumnGenerator, so they follow the currently
            // selected deck.
            tfDeckFilter.SetColumnGenerator(ColumnGenerator);
        }

        /// <summary>
        /// This returns null when no deck is selected. Otherwise it builds the deck view query only
        /// to obtain its columns for the filter.
        /// </summary>
        private ColumnCollection ColumnGenerator()
        {
            if (lbDecks.SelectedItem == null)
            {
                return null;
            }
            string deckName = lbDecks.Text;
            ColumnCollection columns;
            // The query text is discarded. Only the columns filled through the out parameter are
            // used.
            GetDeckViewQuery(this.PrintingPress.Game, deckName, out columns);
            return columns;
        }

        protected override void OnRefreshData(Action AfterRefresh = null)
        {
            base.OnRefreshData(AfterRefresh);
        }

        /// <summary>
        /// Only the deck list index is saved. It must be read back in the same order by OnReadState.
        /// </summary>
        protected override void OnWriteState(System.IO.BinaryWriter Writer)
        {
            base.OnWriteState(Writer);
            // This writes a 4-byte int, which is -1 when nothing is selected. OnReadState reads it
            // back with ReadInt32.
            Writer.Write(lbDecks.SelectedIndex);
        }

        protected override void OnReadState(System.IO.BinaryReader Reader)
        {
            base.OnReadState(Reader);
            // A saved -1 clears the selection. An index beyond the current list, such as 5 when
            // only 3 decks exist, leaves nothing selected.
            int selIndex = Reader.ReadInt32();
            // Applied once the refresh has bound the deck list.
            RootRefresher.AddResolution(() => { lbDecks.ClearSelected(); if (selIndex < lbDecks.Items.Count) lbDecks.SelectedIndex = selIndex; });
        }

        /// <summary>
        /// The list is reloaded in name order, and ControlPersist wraps the rebind.
        /// </summary>
        private void MainRefresher(object sender, EventArgs e)
        {
            using (ControlPersist.Get(lbDecks, null))
            {
                // The decks are ordered by name, so the saved index and SelectDeck both work on
                // the alphabetical order.
                DataTable decks = this.PrintingPress.Game.ExecuteTable("SELECT " + HelperFunctions.AddTableBrackets(IDColumn) + ", " + HelperFunctions.AddTableBrackets(KeyColumn)
                    + " FROM " + HelperFunctions.AddTableBrackets(MetaTableName) + " ORDER BY " + HelperFunctions.AddTableBrackets(KeyColumn));
                // SelectDeck, DuplicateDecks and DeleteDecks read Name and ID back from each
                // DataRowView through these member names.
                lbDecks.DisplayMember = KeyColumn;
                lbDecks.ValueMember = IDColumn;
                // Binding raises DataSourceChanged, which runs lbDecks_DataSourceChanged and
                // updates the deck count label.
                lbDecks.DataSource = decks;
            }
        }

        /// <summary>
        /// This reloads the card type list and the deck grid for the first selected deck, or clears
        /// them when no deck is selected.
        /// </summary>
        private void lbDecks_Refresher(object sender, EventArgs e)
        {
            using (ControlPersist.Get(cbCardType, null))
            {
                // Duplicate and delete work on every selected deck, so one selection is enough to
                // enable them.
                btnDeckDuplicate.Enabled = btnDeckDelete.Enabled = deleteDeckToolStripMenuItem.Enabled = duplicateDeckToolStripMenuItem.Enabled = lbDecks.SelectedItems.Count > 0;
                // Multi-selection enables the duplicate and delete actions, but editing needs
                // SelectedItem, which is the first selected deck.
                txtDeckName.Enabled = cbCardType.Enabled = tfDeckFilter.Enabled = dgvDeckView.Enabled = lbDecks.SelectedItem != null;

                if (lbDecks.SelectedItem != null)
                {
                    // With DisplayMember set, Text is the selected deck's name.
                    string deckName = lbDecks.Text;
                    // The label keeps the saved name while the text box is edited.
                    // txtDeckName_Leave compares the two to decide whether to rename.
                    lblDeckName.Text = txtDeckName.Text = deckName;

                    // All card types are listed, not only those used in the deck, so any type's
                    // cards can be added.
                    DataTable cardTypes = this.PrintingPress.Game.ExecuteTable("SELECT " + HelperFunctions.AddTableBrackets(CardTypes.IDColumn) + ", " + HelperFunctions.AddTableBrackets(CardTypes.KeyColumn)
                        + " FROM " + HelperFunctions.AddTableBrackets(CardTypes.MetaTableName) + " ORDER BY " + HelperFunctions.AddTableBrackets(CardTypes.KeyColumn));
                    cbCardType.DisplayMember = CardTypes.KeyColumn;
                    cbCardType.ValueMember = CardTypes.IDColumn;
                    cbCardType.DataSource = cardTypes;

                    // The 2 is the grid column (by index) that takes the current cell again after
                    // the rebind.
                    using (ControlPersist.Get(dgvDeckView, 2))
                    {
                        ColumnCollection columns;
                        string query = GetDeckViewQuery(this.PrintingPress.Game, deckName, out columns);
                        IEnumerable<GameData.QueryParameter> filterParams;
                        // The expression is always wrapped in WHERE ( ... ) below, so the filter's
                        // output is used even when HasFilter is false.
                        string whereExpression = tfDeckFilter.GenerateWhereExpression(out filterParams);
                        // The deck view is wrapped in a subquery so the filter's WHERE expression
                        // can refer to the output column names, such as "Card Data" or "Count".
                        query = "SELECT * FROM (" + query + ") WHERE (" + whereExpression + ")";
                        DataTable deckView = this.PrintingPress.Game.ExecuteTable(query, null, filterParams.ToArray());
                        // Binding raises DataSourceChanged, which runs ReevaluateDeckCount and so
                        // builds and runs the deck view query again for the sums.
                        dgvDeckView.DataSource = deckView;
                        // The ID is hidden but still needed. Hover previews and the duplicate and
                        // delete actions read it back from each row.
                        dgvDeckView.Columns[IDColumn].Visible = false;
                        // Card Data Full is hidden but still read in the loop below, where it
                        // becomes each row's hover text.
                        dgvDeckView.Columns[FullViewFullCardDataColumn].Visible = false;
                    }

                    foreach (DataGridViewRow row in dgvDeckView.Rows)
                    {
                        // The hidden full-data column becomes the hover text of the short-data
                        // cell. Line breaks written as "<br/>" in any of the casings listed become
                        // real newlines, other tags are stripped, and runs of repeated line breaks
                        // are collapsed into one.
                        string tooltip = Convert.ToString(row.Cells[FullViewFullCardDataColumn].FormattedValue);
                        tooltip = tooltip.Replace("<br/>", Environment.NewLine).Replace("<BR/>", Environment.NewLine).Replace("<bR/>", Environment.NewLine).Replace("<Br/>", Environment.NewLine);
                        tooltip = HelperFunctions.StripXmlTags(tooltip);
                        tooltip = HelperFunctions.RemoveContiguousDuplicates(tooltip, Environment.NewLine, new string[] { "\n", "\r", Environment.NewLine });
                        // Only the short card column gets the text. The other cells keep an empty
                        // ToolTipText, so CellMouseEnter shows the image preview for them.
                        row.Cells[FullViewShortCardDataColumn].ToolTipText = tooltip;
                    }

                    // One preview tooltip is created per grid and kept in its Tag. Later refreshes
                    // reuse it instead of creating another.
                    if (!(dgvDeckView.Tag is ToolTip))
                    {
                        ToolTip previewTip = new ToolTip();
                        // The preview appears at the mouse pointer without animation and doesn't
                        // close by itself. CellMouseEnter shows it and ClearTooltip hides it.
                        previewTip.AnimationSpeed = 0;
                        previewTip.EnableAutoClose = false;
                        previewTip.Location = Ai.Control.ToolTipLocation.MousePointer;
                        dgvDeckView.Tag = previewTip;
                    }
                }
                else
                {
                    lblDeckName.Text = txtDeckName.Text = "";
                    // Clearing the card type list lets its dependent refreshers disable and clear
                    // the card data and template lists.
                    cbCardType.DataSource = null;
                    using (ControlPersist.Get(dgvDeckView, 2))
                    {
                        dgvDeckView.DataSource = null;
                        // The grid is scrolled back to its first column after it is emptied, while
                        // the using block restores its saved state.
                        dgvDeckView.ScrollToFirstColumn();
                    }
                }
            }
        }

        /// <summary>
        /// This is passed to the card data viewer as a delegate, so each call reads the template
        /// selection at the time of the call. It returns null when no template is selected.
        /// </summary>
        private Preset GetCurrentlySelectedTemplate()
        {
            if (cbTemplate.SelectedItem == null)
            {
                return null;
            }
            // The preset is loaded by the template ID bound as ValueMember.
            return TemplateBuilder.GetPreset(this.PrintingPress.Game, Convert.ToInt32(cbTemplate.SelectedValue));
        }

        private void cbCardType_Refresher(object sender, EventArgs e)
        {
            // Clearing the card type disables and clears the card data and template lists, and no
            // queries are run.
            cdvCardData.Enabled = cbTemplate.Enabled = cbCardType.SelectedItem != null;
            if (cbCardType.SelectedItem == null)
            {
                cdvCardData.Clear();
                cbTemplate.DataSource = null;
                return;
            }

            int cardTypeId = Convert.ToInt32(cbCardType.SelectedValue);
            // The viewer receives the card type's display name and the template delegate. It is
            // reloaded before the template list is rebound.
            cdvCardData.Refresh(Game, cbCardType.Text, GetCurrentlySelectedTemplate);

            using (ControlPersist.Get(cbTemplate, null))
            {
                // Only templates whose card type column equals the selected type are listed. The
                // type ID is passed as the @CardType parameter.
                DataTable templates = Game.ExecuteTable("SELECT " + HelperFunctions.AddTableBrackets(TemplateBuilder.IDColumn) + ", " + HelperFunctions.AddTableBrackets(TemplateBuilder.KeyColumn)
                    + " FROM " + HelperFunctions.AddTableBrackets(TemplateBuilder.MetaTableName)
                    + " WHERE " + HelperFunctions.AddTableBrackets(TemplateBuilder.CardTypeTableColumn) + " = @CardType ORDER BY " + HelperFunctions.AddTableBrackets(TemplateBuilder.KeyColumn),
                    null, new GameData.QueryParameter("CardType", cardTypeId));
                cbTemplate.DisplayMember = TemplateBuilder.KeyColumn;
                cbTemplate.ValueMember = TemplateBuilder.IDColumn;
                cbTemplate.DataSource = templates;
            }

            // The card type's default template is looked up after the template list is bound, so
            // SelectTemplate can find it among the items.
            object defaultTemplate = Game.ExecuteScalar("SELECT " + HelperFunctions.AddTableBrackets(CardTypes.DefaultTemplateColumn)
                + " FROM " + HelperFunctions.AddTableBrackets(CardTypes.MetaTableName)
                + " WHERE " + HelperFunctions.AddTableBrackets(CardTypes.IDColumn) + " = @CardTypeID",
                new GameData.QueryParameter("CardTypeID", cardTypeId));
            // The stored default may be NULL or no longer in the list. SelectTemplate then keeps
            // the first template selected.
            SelectTemplate(defaultTemplate);
        }

        private void dgvDeckView_Refresher(object sender, EventArgs e)
        {
            // The card buttons act on whole selected rows, so at least one full row must be
            // selected.
            btnDeleteCard.Enabled = btnDuplicateCard.Enabled = dgvDeckView.SelectedRows.Count > 0;
        }

        private void dgvCardView_Refresher(object sender, EventArgs e)
        {
            // Both the card data and template refreshers share RefreshAddButton, because each add
            // needs both selections.
            RefreshAddButton();
        }

        private void cbTemplate_Refresher(object sender, EventArgs e)
        {
            RefreshAddButton();
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Ctrl+W, set in InitializeComponent, triggers this through the menu item.
            Close();
        }

        /// <summary>
        /// A new deck table also gets a RowChanging handler that updates the count label.
        /// </summary>
        private void lbDecks_DataSourceChanged(object sender, EventArgs e)
        {
            if (lbDecks.DataSource == null)
            {
                lbDecks.Text = DefaultDeckCount;
                return;
            }
            ((DataTable)lbDecks.DataSource).RowChanging += RefreshDeckCount;
            // Each newly bound table gets its own RowChanging handler, and the count is then shown
            // once for the new table.
            RefreshDeckCount(sender, e);
        }

        private void RefreshDeckCount(object sender, EventArgs e)
        {
            if (lbDecks.DataSource == null)
            {
                lbDecks.Text = DefaultDeckCount;
                return;
            }
            // Rows.Count counts the rows of the bound table. For example, 1 gives "(1 deck)" and 0
            // gives "(0 decks)".
            int count = ((DataTable)lbDecks.DataSource).Rows.Count;
            lblDeckCount.Text = String.Format("({0} {1})", count, count == 1 ? "deck" : "decks");
        }

        private void lbDecks_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void cbCardType_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Leaving the text box with a name that differs from the label starts a rename. A failed
        /// rename restores the label's name.
        /// </summary>
        private void txtDeckName_Leave(object sender, EventArgs e)
        {
            // Leaving the box unchanged does nothing. This also covers a refresh that has already
            // written the new name into both controls.
            if (txtDeckName.Text == lblDeckName.Text)
            {
                return;
            }
            // On failure RenameDeck has already shown the error, and the typed name is discarded.
            if (!RenameTableFromTextbox())
            {
                txtDeckName.Text = lblDeckName.Text;
            }
        }

        /// <summary>
        /// Enter moves the focus on, which triggers Leave and therefore the rename. The key press
        /// is suppressed so no beep or newline follows.
        /// </summary>
        private void txtDeckName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // This moves forward to the next tab-stop control without wrapping, which fires
                // Leave on the text box.
                this.SelectNextControl(txtDeckName, true, true, true, false);
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        private void RefreshAddButton()
        {
            // Both add buttons need at least one selected card and a selected template.
            btnAddToDeck.Enabled = btnAddMultipleToDeck.Enabled = cdvCardData.SelectedRows.Count > 0 && cbTemplate.SelectedItem != null;
        }

        private void dgvCardData_SelectionChanged(object sender, EventArgs e)
        {
        }

        private void cbTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void dgvDeckView_DataSourceChanged(object sender, EventArgs e)
        {
            // Text is empty when no deck is selected, and ReevaluateDeckCount treats that as zero
            // cards.
            ReevaluateDeckCount(lbDecks.Text);
        }

        /// <summary>
        /// This sums Count rather than counting rows, so 3 copies of one card and 2 of another give
        /// 5.
        /// </summary>
        public static int GetCardsInDeck(PrintingPress Press, string UserFriendlyDeckName)
        {
            // The sum reads the content table directly. Entries dropped by the deck view's joins
            // are still counted here.
            object sum = Press.Game.ExecuteScalar("SELECT SUM(" + HelperFunctions.AddTableBrackets(ContentTableCountColumn) + ") FROM " + HelperFunctions.AddTableBrackets(GetFullTableName(UserFriendlyDeckName)));
            // SUM over an empty table gives NULL, which is reported here as 0.
            if (sum == null || sum == DBNull.Value)
            {
                return 0;
            }
            return Convert.ToInt32(sum);
        }

        public static int GetCardsInDeck(PrintingPress Press, string UserFriendlyDeckName, string WhereCondition, IEnumerable<GameData.QueryParameter> Params)
        {
            ColumnCollection columns;
            // This overload sums the Count column of the joined deck view, so it counts only the
            // rows the grid can show.
            string query = GetDeckViewQuery(Press.Game, UserFriendlyDeckName, out columns);
            // This applies the same WHERE expression as the grid, so the filtered total matches
            // the visible rows.
            query = "SELECT SUM(" + HelperFunctions.AddTableBrackets(ContentTableCountColumn) + ") FROM (" + query + ") WHERE (" + WhereCondition + ")";
            // The filter's parameters are bound to the same expression they were generated for.
            object sum = Press.Game.ExecuteScalar(query, Params.ToArray());
            if (sum == null || sum == DBNull.Value)
            {
                return 0;
            }
            return Convert.ToInt32(sum);
        }

        /// <summary>
        /// This sets lblCardsInDeck from one or two sums. A blank deck name shows zero without
        /// running any query.
        /// </summary>
        private void ReevaluateDeckCount(string UserFriendlyDeckName)
        {
            int filteredCount;
            int totalCount;
            if (!String.IsNullOrWhiteSpace(UserFriendlyDeckName))
            {
                IEnumerable<GameData.QueryParameter> filterParams;
                // The WHERE expression is generated even without an active filter, and that sum is
                // then used for both numbers.
                filteredCount = GetCardsInDeck(this.PrintingPress, UserFriendlyDeckName, tfDeckFilter.GenerateWhereExpression(out filterParams), filterParams);
                // A second, unfiltered sum is only run when a filter is active. Otherwise both
                // totals are the same number.
                if (tfDeckFilter.HasFilter)
                {
                    totalCount = GetCardsInDeck(this.PrintingPress, UserFriendlyDeckName);
                }
                else
                {
                    totalCount = filteredCount;
                }
            }
            else
            {
                filteredCount = 0;
                totalCount = 0;
            }
            // HasFilter decides whether the label adds "/total - filtered". For example, 2 of 5 is
            // shown only when a filter is active.
            lblCardsInDeck.Text = GetCardsInDeckCount(filteredCount, totalCount, tfDeckFilter.HasFilter);
        }

        private void dgvDeckView_SelectionChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Each guard returns silently. The preview needs a selected deck, a grid sender, the
        /// tooltip stored in Tag by lbDecks_Refresher, and a real cell.
        /// </summary>
        private void dgvDeckView_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            string deckName = lbDecks.Text;
            if (String.IsNullOrWhiteSpace(deckName))
            {
                return;
            }
            DataGridView grid = sender as DataGridView;
            if (grid == null)
            {
                return;
            }
            ToolTip previewTip = grid.Tag as ToolTip;
            if (previewTip == null)
            {
                return;
            }
            // Header cells report index -1 and are skipped.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            // A cell that already has text hover content shows that text, so the image preview is
            // skipped for it.
            if (!String.IsNullOrEmpty(grid[e.ColumnIndex, e.RowIndex].ToolTipText))
            {
                return;
            }

            // A missing entry ID shows a "No Image" tooltip instead of querying the deck table.
            object entryValue = grid.Rows[e.RowIndex].Cells[IDColumn].Value;
            if (entryValue == null || entryValue == DBNull.Value)
            {
                previewTip.SetToolTipTitle(grid, "No Image");
                previewTip.SetToolTipImage(grid, null);
                previewTip.show(grid);
                return;
            }

            // The entry ID comes from the hidden ID column and is passed as the @DeckID parameter.
            int entryId = Convert.ToInt32(entryValue);
            DataTable entry = Game.ExecuteTable("SELECT " + HelperFunctions.AddTableBrackets(ContentTableCardColumn) + ", " + HelperFunctions.AddTableBrackets(ContentTableTemplateColumn) + ", " + HelperFunctions.AddTableBrackets(ContentTableCardTypeColumn)
                + " FROM " + HelperFunctions.AddTableBrackets(GetFullTableName(deckName))
                + " WHERE " + HelperFunctions.AddTableBrackets(IDColumn) + " = @DeckID",
                null, new GameData.QueryParameter("DeckID", entryId));
            // The deck entry supplies the card, template and card type used to render the preview.
            // Row 0 is read directly, so the entry is expected to still exist.
            int templateId = Convert.ToInt32(entry.Rows[0][ContentTableTemplateColumn]);
            int cardTypeId = Convert.ToInt32(entry.Rows[0][ContentTableCardTypeColumn]);
            int cardId = Convert.ToInt32(entry.Rows[0][ContentTableCardColumn]);

            // The painter needs the card type's name, so it is looked up from the type ID stored
            // on the entry.
            string cardTypeName = Convert.ToString(Game.ExecuteScalar("SELECT " + HelperFunctions.AddTableBrackets(CardTypes.KeyColumn)
                + " FROM " + HelperFunctions.AddTableBrackets(CardTypes.MetaTableName)
                + " WHERE " + HelperFunctions.AddTableBrackets(CardTypes.IDColumn) + " = @CardTypeID",
                new GameData.QueryParameter("CardTypeID", cardTypeId)));
            // The entry's own template is used, which can differ from the template selected in the
            // template list.
            Preset preset = TemplateBuilder.GetPreset(this.PrintingPress.Game, templateId);

            Image preview;
            try
            {
                // The preview is sized from the template's pixel dimensions to the card tooltip
                // size of Card Data. Any exception while sizing or drawing clears the tooltip
                // instead of propagating.
                Size previewSize = HelperFunctions.Resize(preset.CardDimensionsPx, Card_Data.CardData.TooltipSideSize, false);
                // The bitmap belongs to the tooltip after SetToolTipImage. ClearTooltip disposes
                // it on the next leave or enter.
                preview = new Bitmap(previewSize.Width, previewSize.Height);
                CardPainter.DrawPreviewCard(Game, cardTypeName, preset, CardPainter.RenderParameters.Performance, cardId, preview);
            }
            catch
            {
                // A failed render hides the tooltip and disposes any image it still holds, so no
                // stale preview stays visible.
                ClearTooltip(grid);
                return;
            }

            // Image previews have an empty title. Only the missing-ID case sets the "No Image"
            // title.
            previewTip.SetToolTipTitle(grid, "");
            previewTip.SetToolTipImage(grid, preview);
            previewTip.show(grid);
        }

        private void dgvDeckView_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            // Leaving a cell removes its preview before the next cell's CellMouseEnter shows
            // another one.
            ClearTooltip(sender as DataGridView);
        }

        private void dgvDeckView_MouseEnter(object sender, EventArgs e)
        {
            // Entering and leaving the grid also clear the preview, so a preview can't outlive the
            // pointer's stay over the grid.
            ClearTooltip(sender as DataGridView);
        }

        private void dgvDeckView_MouseLeave(object sender, EventArgs e)
        {
            ClearTooltip(sender as DataGridView);
        }

        /// <summary>
        /// This method is called on cell leave, grid enter and grid leave, so each preview bitmap
        /// is disposed before the next one replaces it.
        /// </summary>
        private static void ClearTooltip(DataGridView dgv)
        {
            // Senders that are not grids, or grids without a preview tooltip, are ignored.
            if (dgv == null)
            {
                return;
            }
            ToolTip previewTip = dgv.Tag as ToolTip;
            if (previewTip == null)
            {
                return;
            }
            // The image is read before the tooltip's reference is cleared, so the bitmap created
            // for the preview can be disposed here.
            Image image = previewTip.GetToolTipImage(dgv);
            previewTip.hide();
            previewTip.SetToolTipImage(dgv, null);
            if (image != null)
            {
                image.Dispose();
            }
        }

        /// <summary>
        /// This returns false when the dialog is cancelled, and nothing is written then. On success
        /// CreatedTable holds the deck's user-facing name, not the prefixed table name.
        /// </summary>
        public static bool AddDeck(PrintingPress Press, Form Form, out string CreatedTable)
        {
            CreatedTable = null;
            // The dialog is given the press and supplies the name as NewDeckName.
            AddDeck dialog = new AddDeck(Press);
            dialog.StartPosition = FormStartPosition.CenterParent;
            if (dialog.ShowDialog(Form) != DialogResult.OK)
            {
                return false;
            }

            string deckName = dialog.NewDeckName;
            // Both statements run inside one CreateConnection scope. For a deck named Starter the
            // second creates the bracket-quoted table PPCustom_DT_Starter with the columns ID,
            // CardType, Card, Template and Count and the UNIQUE constraint.
            using (Press.Game.CreateConnection())
            {
                // The deck's name goes into the meta table first. Its content table is then named
                // by prefixing CardTypeNameMangler to that same name.
                Press.Game.ExecuteNonQuery("INSERT INTO " + HelperFunctions.AddTableBrackets(MetaTableName) + "(" + HelperFunctions.AddTableBrackets(KeyColumn) + ") VALUES (@Name)",
                    new GameData.QueryParameter("Name", deckName));
                // Every column of the content table is quoted, and the table ends with
                // UniqueConstraint. AddCardsToDeck relies on that constraint for its
                // insert-or-ignore step.
                Press.Game.ExecuteNonQuery("CREATE TABLE " + GetFullTableName(deckName) + " ('"
                    + IDColumn + "' " + ContentTableIdDeclaration + ", '"
                    + ContentTableCardTypeColumn + "' " + ContentTableCardTypeDeclaration + ", '"
                    + ContentTableCardColumn + "' " + ContentTableCardDeclaration + ", '"
                    + ContentTableTemplateColumn + "' " + ContentTableTemplateDeclaration + ", '"
                    + ContentTableCountColumn + "' " + ContentTableCountDeclaration + ", "
                    + UniqueConstraint + ")");
                CreatedTable = deckName;
                return true;
            }
        }

        private void AddDeck()
        {
            string table;
            if (AddDeck(this.PrintingPress, this, out table))
            {
                // The reload happens first. The callback then selects the new deck by name once
                // the list is rebound.
                RefreshData(() => SelectDeck(table));
            }
        }

        public static bool RenameDeck(PrintingPress PrintingPress, Form Form, string OldTable, string NewTable)
        {
            // An unchanged name counts as success without touching the database.
            if (OldTable == NewTable)
            {
                return true;
            }
            string error;
            // CanCreateTable checks the new name against the deck meta table and reports the
            // reason through error. On failure the caller's text box reverts to the old name.
            if (!HelperFunctions.CanCreateTable(NewTable, PrintingPress.Game, MetaTableName, KeyColumn, "deck", out error))
            {
                MessageBox.Show(error, "Create Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            using (PrintingPress.Game.CreateConnection())
            {
                // The meta-table row is renamed before the content table, because both are
                // identified by the same user-facing name.
                PrintingPress.Game.ExecuteNonQuery("UPDATE " + HelperFunctions.AddTableBrackets(MetaTableName) + " SET " + HelperFunctions.AddTableBrackets(KeyColumn) + " = @NewName WHERE " + HelperFunctions.AddTableBrackets(KeyColumn) + " = @OldName",
                    new GameData.QueryParameter("NewName", NewTable), new GameData.QueryParameter("OldName", OldTable));
                // The content table is renamed by applying the same prefix to the new name.
                PrintingPress.Game.ExecuteNonQuery("ALTER TABLE " + GetFullTableName(OldTable) + "RENAME TO " + GetFullTableName(NewTable) + ";");
                return true;
            }
        }

        private bool RenameTableFromTextbox()
        {
            // The label holds the name as stored, and the text box holds the name the user typed.
            string oldTable = lblDeckName.Text;
            string newTable = txtDeckName.Text;
            if (RenameDeck(this.PrintingPress, this, oldTable, newTable))
            {
                // After the reload the deck is selected again under its new name, because the list
                // is re-sorted by name.
                RefreshData(() => SelectDeck(newTable));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Decks are copied in the order given, one copy each. CreatedTables lists the copies in
        /// that order, and the method returns true after the loop finishes.
        /// </summary>
        public static bool DuplicateDecks(PrintingPress PrintingPress, ICollection<TableIdentifier> Decks, out IEnumerable<TableIdentifier> CreatedTables)
        {
            List<TableIdentifier> created = new List<TableIdentifier>();
            CreatedTables = created;
            using (PrintingPress.Game.CreateConnection())
            {
                HashSet<string> existingNames = new HashSet<string>();
                // The names are read once up front. The reader is disposed after all copies are
                // made.
                IReadData reader = PrintingPress.Game.ExecuteReader("SELECT " + HelperFunctions.AddTableBrackets(KeyColumn) + " FROM " + HelperFunctions.AddTableBrackets(MetaTableName));
                while (reader.Read())
                {
                    existingNames.Add(reader[KeyColumn] as string);
                }

                foreach (TableIdentifier deck in Decks)
                {
                    string oldName = deck.Name;
                    // The existing names are collected once and then extended with each new name.
                    // This way, duplicating several decks in one call never produces two copies
                    // with the same name.
                    string newName = HelperFunctions.GetDuplicateName(oldName, existingNames);
                    // Adding each new name here lets GetDuplicateName avoid it for the next deck
                    // in the same call.
                    existingNames.Add(newName);

                    // The copy reuses the original table's CREATE statement from sqlite_master, so
                    // the declarations and the UNIQUE constraint carry over unchanged. Only the
                    // first occurrence of the old table name is replaced.
                    string createSql = Convert.ToString(PrintingPress.Game.ExecuteScalar("SELECT sql FROM sqlite_master WHERE type='table' AND name=@OldTable",
                        new GameData.QueryParameter("OldTable", GetFullTableName(oldName, false))));
                    // The lookup and the replacement use the unbracketed name, which is how
                    // sqlite_master stores it.
                    createSql = HelperFunctions.ReplaceFirst(createSql, GetFullTableName(oldName, false), GetFullTableName(newName, false));

                    PrintingPress.Game.ExecuteNonQuery("INSERT INTO " + HelperFunctions.AddTableBrackets(MetaTableName) + " (" + HelperFunctions.AddTableBrackets(KeyColumn) + ") VALUES (@Name);",
                        new GameData.QueryParameter("Name", newName));
                    // last_insert_rowid returns the ID of the meta-table row that was just
                    // inserted, because that insert is the most recent one on this connection.
                    int newId = Convert.ToInt32(PrintingPress.Game.ExecuteScalar("SELECT last_insert_rowid();"));
                    PrintingPress.Game.ExecuteNonQuery(createSql);
                    // "SELECT *" copies the rows in column order, which matches because the new
                    // table was created from the same SQL. Entry IDs are copied as they are.
                    PrintingPress.Game.ExecuteNonQuery("INSERT INTO " + GetFullTableName(newName) + " SELECT * FROM " + GetFullTableName(oldName) + ";");
                    // Each copy is reported with its new meta-table ID, which was read before its
                    // table was created.
                    created.Add(new TableIdentifier(newName, newId));
                }
                reader.Dispose();
            }
            return true;
        }

        private void DuplicateDecks()
        {
            IEnumerable<TableIdentifier> createdTables;
            List<TableIdentifier> selected = new List<TableIdentifier>();
            // Every selected deck is copied, not only the first one.
            foreach (DataRowView row in lbDecks.SelectedItems)
            {
                selected.Add(new TableIdentifier(Convert.ToString(row[KeyColumn]), Convert.ToInt32(row[IDColumn])));
            }
            if (selected.Count <= 0)
            {
                return;
            }
            if (DuplicateDecks(this.PrintingPress, selected, out createdTables))
            {
                // The first created copy is selected after the refresh.
                RefreshData(() => SelectDeck(createdTables.FirstOrDefault().Name));
            }
        }

        public static bool DeleteDecks(PrintingPress PrintingPress, ICollection<TableIdentifier> Decks)
        {
            if (Decks.Count <= 0)
            {
                return true;
            }
            // Answering No returns false, so the caller skips the refresh. An empty selection
            // returns true without asking.
            if (MessageBox.Show(String.Format("Are you sure you want to delete {0} deck(s)?", Decks.Count), "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return false;
            }
            using (PrintingPress.Game.CreateConnection())
            {
                // The meta row is removed by ID, while the table name is built from the deck's
                // name.
                foreach (TableIdentifier deck in Decks)
                {
                    // Each deck is removed by ID from the meta table, and then its content table
                    // is dropped by name.
                    PrintingPress.Game.ExecuteNonQuery("DELETE FROM " + HelperFunctions.AddTableBrackets(MetaTableName) + " WHERE " + HelperFunctions.AddTableBrackets(IDColumn) + " = @ID",
                        new GameData.QueryParameter("ID", deck.ID));
                    PrintingPress.Game.ExecuteNonQuery("DROP TABLE " + GetFullTableName(deck.Name));
                }
            }
            return true;
        }

        private void DeleteDecks()
        {
            // This collects the name and ID of every selected deck from the bound DataRowViews.
            List<TableIdentifier> selected = new List<TableIdentifier>();
            foreach (DataRowView row in lbDecks.SelectedItems)
            {
                selected.Add(new TableIdentifier(Convert.ToString(row[KeyColumn]), Convert.ToInt32(row[IDColumn])));
            }
            if (selected.Count <= 0)
            {
                return;
            }
            if (DeleteDecks(this.PrintingPress, selected))
            {
                // Passing null leaves no deck selected after the reload.
                RefreshData(() => SelectDeck(null));
            }
        }

        /// <summary>
        /// The template IDs are joined into an IN list. Every deck's content table is scanned, and
        /// the method returns true at the first table that has a match.
        /// </summary>
        public static bool AreEntriesUsingTemplate(PrintingPress PrintingPress, IEnumerable<TableIdentifier> TemplateIDs)
        {
            // The IDs are joined with commas, so the templates 3 and 7 give "3, 7".
            StringBuilder ids = new StringBuilder();
            foreach (TableIdentifier template in TemplateIDs)
            {
                if (ids.Length > 0)
                {
                    ids.Append(", ");
                }
                ids.Append(template.ID);
            }
            using (PrintingPress.Game.CreateConnection())
            {
                using (IReadData reader = PrintingPress.Game.ExecuteReader("SELECT " + HelperFunctions.AddTableBrackets(KeyColumn) + " FROM " + HelperFunctions.AddTableBrackets(MetaTableName)))
                {
                    while (reader.Read())
                    {
                        // The name is prefixed here and bracket-quoted when the query is built.
                        string table = GetFullTableName(Convert.ToString(reader[KeyColumn]));
                        // With no template IDs the list is empty, which produces "IN ()".
                        string query = "SELECT COUNT(*) FROM " + HelperFunctions.AddTableBrackets(table) + " WHERE " + HelperFunctions.AddTableBrackets(ContentTableTemplateColumn) + " IN (" + ids.ToString() + ")";
                        object count = PrintingPress.Game.ExecuteScalar(query);
                        // A NULL or zero count means this deck doesn't use the templates, and the
                        // scan moves on to the next deck.
                        if (count != null && count != DBNull.Value && Convert.ToInt32(count) > 0)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// This matches card IDs across every card type, because the query checks only the Card
        /// column. It returns true at the first deck that has a match.
        /// </summary>
        public static bool AreEntriesUsingCard(PrintingPress PrintingPress, IEnumerable<int> CardIDs)
        {
            StringBuilder ids = new StringBuilder();
            foreach (int cardId in CardIDs)
            {
                if (ids.Length > 0)
                {
                    ids.Append(", ");
                }
                // The card IDs are written into the IN list as integers, for example "12, 40".
                ids.Append(cardId);
            }
            using (PrintingPress.Game.CreateConnection())
            {
                using (IReadData reader = PrintingPress.Game.ExecuteReader("SELECT " + HelperFunctions.AddTableBrackets(KeyColumn) + " FROM " + HelperFunctions.AddTableBrackets(MetaTableName)))
                {
                    while (reader.Read())
                    {
                        string table = GetFullTableName(Convert.ToString(reader[KeyColumn]));
                        string query = "SELECT COUNT(*) FROM " + HelperFunctions.AddTableBrackets(table) + " WHERE " + HelperFunctions.AddTableBrackets(ContentTableCardColumn) + " IN (" + ids.ToString() + ")";
                        object count = PrintingPress.Game.ExecuteScalar(query);
                        if (count != null && count != DBNull.Value && Convert.ToInt32(count) > 0)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// This removes every entry that uses one of the given templates from all decks, whatever
        /// the count of those entries.
        /// </summary>
        public static bool DeleteCardsFromTemplate(PrintingPress PrintingPress, IEnumerable<TableIdentifier> TemplateIDs)
        {
            // The same comma-joined list is applied to every deck in turn.
            StringBuilder ids = new StringBuilder();
            foreach (TableIdentifier template in TemplateIDs)
            {
                if (ids.Length > 0)
                {
                    ids.Append(", ");
                }
                ids.Append(template.ID);
            }
            using (PrintingPress.Game.CreateConnection())
            {
                using (IReadData reader = PrintingPress.Game.ExecuteReader("SELECT " + HelperFunctions.AddTableBrackets(KeyColumn) + " FROM " + HelperFunctions.AddTableBrackets(MetaTableName)))
                {
                    while (reader.Read())
                    {
                        // Each deck's content table is addressed through its prefixed name.
                        string table = GetFullTableName(Convert.ToString(reader[KeyColumn]));
                        string query = "DELETE FROM " + HelperFunctions.AddTableBrackets(table) + " WHERE " + HelperFunctions.AddTableBrackets(ContentTableTemplateColumn) + " IN (" + ids.ToString() + ")";
                        PrintingPress.Game.ExecuteNonQuery(query);
                    }
                }
            }
            // This returns true after visiting every deck, whether or not any rows were deleted.
            return true;
        }

        /// <summary>
        /// This removes every entry that refers to one of the given card IDs from all decks. The
        /// card type is not checked.
        /// </summary>
        public static bool DeleteCardsFromCardID(PrintingPress PrintingPress, IEnumerable<int> CardIDs)
        {
            // Entries with these card IDs are deleted from every deck, whatever their card type or
            // count.
            StringBuilder ids = new StringBuilder();
            foreach (int cardId in CardIDs)
            {
                if (ids.Length > 0)
                {
                    ids.Append(", ");
                }
                ids.Append(cardId);
            }
            using (PrintingPress.Game.CreateConnection())
            {
                using (IReadData reader = PrintingPress.Game.ExecuteReader("SELECT " + HelperFunctions.AddTableBrackets(KeyColumn) + " FROM " + HelperFunctions.AddTableBrackets(MetaTableName)))
                {
                    while (reader.Read())
                    {
                        string table = GetFullTableName(Convert.ToString(reader[KeyColumn]));
                        string query = "DELETE FROM " + HelperFunctions.AddTableBrackets(table) + " WHERE " + HelperFunctions.AddTableBrackets(ContentTableCardColumn) + " IN (" + ids.ToString() + ")";
                        PrintingPress.Game.ExecuteNonQuery(query);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// A blank deck name or a null card list returns false without opening a connection.
        /// Otherwise every card in Cards gets the same template, card type and number of copies.
        /// </summary>
        public static bool AddCardsToDeck(PrintingPress PrintingPress, string UserFriendlyDeckName, int TemplateID, int CardTypeID, int Duplicates, IEnumerable<int> Cards)
        {
            if (String.IsNullOrWhiteSpace(UserFriendlyDeckName) || Cards == null)
            {
                return false;
            }
            string table = GetFullTableName(UserFriendlyDeckName);
            using (PrintingPress.Game.CreateConnection())
            {
                StringBuilder query = new StringBuilder();
                List<GameData.QueryParameter> parameters = new List<GameData.QueryParameter>();
                // One @Duplicates parameter is shared by every UPDATE in the batch.
                parameters.Add(new GameData.QueryParameter("Duplicates", Duplicates));
                // The index suffix keeps the parameter names distinct for each card, so the whole
                // batch can go in a single ExecuteNonQuery call. The second card, for example,
                // binds @CardID1, @TemplateID1 and @CardTypeID1, while @Duplicates is shared by
                // all of them.
                int index = 0;
                foreach (int card in Cards)
                {
                    string update = "UPDATE " + HelperFunctions.AddTableBrackets(table)
                        + " SET " + HelperFunctions.AddTableBrackets(ContentTableCountColumn) + " = " + HelperFunctions.AddTableBrackets(ContentTableCountColumn) + " + @Duplicates"
                        + " WHERE " + HelperFunctions.AddTableBrackets(ContentTableCardTypeColumn) + " = @CardTypeID" + index
                        + " AND " + HelperFunctions.AddTableBrackets(ContentTableCardColumn) + " = @CardID" + index
                        + " AND " + HelperFunctions.AddTableBrackets(ContentTableTemplateColumn) + " = @TemplateID" + index + "; ";
                    // The insert runs before the update for each card. The insert makes sure a row
                    // exists with a count of zero, and the UNIQUE constraint on card type, card
                    // and template makes "OR IGNORE" skip it when the row already exists. The
                    // update then adds @Duplicates in either case. For example, adding 3 copies of
                    // a card already held twice leaves one row with count 5; a new card gets a row
                    // with count 3.
                    string insert = "INSERT OR IGNORE INTO " + HelperFunctions.AddTableBrackets(table) + "("
                        + HelperFunctions.AddTableBrackets(ContentTableTemplateColumn) + ", "
                        + HelperFunctions.AddTableBrackets(ContentTableCardTypeColumn) + ", "
                        + HelperFunctions.AddTableBrackets(ContentTableCardColumn) + ", "
                        + HelperFunctions.AddTableBrackets(ContentTableCountColumn)
                        + ") VALUES (@TemplateID" + index + ", @CardTypeID" + index + ", @CardID" + index + ", 0); ";
                    // The insert is appended before the update, so the update always finds the
                    // row, whether it was just inserted or already existed.
                    query.Append(insert);
                    query.Append(update);
                    // Each card adds three parameters. Two cards therefore bind @Duplicates plus
                    // six indexed parameters, seven in all.
                    parameters.Add(new GameData.QueryParameter("TemplateID" + index, TemplateID));
                    parameters.Add(new GameData.QueryParameter("CardTypeID" + index, CardTypeID));
                    parameters.Add(new GameData.QueryParameter("CardID" + index, card));
                    index++;
                }
                // The whole batch is sent as a single ExecuteNonQuery call inside the connection
                // scope.
                PrintingPress.Game.ExecuteNonQuery(query.ToString(), parameters.ToArray());
            }
            return true;
        }

        /// <summary>
        /// This adds Duplicates to each listed entry's Count. Entries are identified by their
        /// content-table ID, not by card.
        /// </summary>
        public static bool DuplicateCardsInDeck(PrintingPress PrintingPress, string UserFriendlyDeckName, int Duplicates, IEnumerable<int> EntryIDs)
        {
            if (String.IsNullOrWhiteSpace(UserFriendlyDeckName))
            {
                return false;
            }
            string table = GetFullTableName(UserFriendlyDeckName);
            using (PrintingPress.Game.CreateConnection())
            {
                StringBuilder ids = new StringBuilder();
                foreach (int entryId in EntryIDs)
                {
                    if (ids.Length > 0)
                    {
                        ids.Append(", ");
                    }
                    ids.Append(entryId);
                }
                // The entry IDs come from the grid's integer conversions and are written directly
                // into the IN list. @Duplicates is added to each selected entry.
                string query = "UPDATE " + HelperFunctions.AddTableBrackets(table)
                    + " SET " + HelperFunctions.AddTableBrackets(ContentTableCountColumn) + " = " + HelperFunctions.AddTableBrackets(ContentTableCountColumn) + " + @Duplicates"
                    + " WHERE " + HelperFunctions.AddTableBrackets(IDColumn) + " IN (" + ids.ToString() + ");";
                // For example, an entry with count 2 and Duplicates 3 ends with count 5.
                PrintingPress.Game.ExecuteNonQuery(query, new GameData.QueryParameter("Duplicates", Duplicates));
            }
            return true;
        }

        /// <summary>
        /// This subtracts Duplicates from each listed entry and removes rows that reach zero. A
        /// blank deck name returns false.
        /// </summary>
        public static bool DeleteCardsInDeck(PrintingPress PrintingPress, string UserFriendlyDeckName, int Duplicates, IEnumerable<int> EntryIDs)
        {
            if (String.IsNullOrWhiteSpace(UserFriendlyDeckName))
            {
                return false;
            }
            string table = GetFullTableName(UserFriendlyDeckName);
            using (PrintingPress.Game.CreateConnection())
            {
                StringBuilder ids = new StringBuilder();
                foreach (int entryId in EntryIDs)
                {
                    if (ids.Length > 0)
                    {
                        ids.Append(", ");
                    }
                    ids.Append(entryId);
                }
                // The subtraction applies to every listed ID.
                string update = "UPDATE " + HelperFunctions.AddTableBrackets(table)
                    + " SET " + HelperFunctions.AddTableBrackets(ContentTableCountColumn) + " = " + HelperFunctions.AddTableBrackets(ContentTableCountColumn) + " - @Duplicates"
                    + " WHERE " + HelperFunctions.AddTableBrackets(IDColumn) + " IN (" + ids.ToString() + "); ";
                // The cleanup runs after the subtraction in the same batch, so any entry whose
                // count falls to zero or below is removed rather than kept as a zero-copy row. It
                // checks the whole table, not only the IDs that were passed in.
                string cleanup = "DELETE FROM " + HelperFunctions.AddTableBrackets(table) + " WHERE " + HelperFunctions.AddTableBrackets(ContentTableCountColumn) + " <= 0; ";
                // For example, counts 4 and 2 minus 2 leave one row with count 2, and the other
                // row is deleted.
                PrintingPress.Game.ExecuteNonQuery(update + cleanup, new GameData.QueryParameter("Duplicates", Duplicates));
            }
            return true;
        }

        private void AddCardsToDeck()
        {
            if (cbCardType.SelectedItem == null)
            {
                return;
            }
            if (cbTemplate.SelectedItem == null)
            {
                return;
            }
            // The label holds the selected deck's stored name, which is not changed by an edit
            // that is still in the text box.
            string deckName = lblDeckName.Text;
            int templateId = Convert.ToInt32(cbTemplate.SelectedValue);
            int cardTypeId = Convert.ToInt32(cbCardType.SelectedValue);
            List<int> cards = new List<int>();
            foreach (DataGridViewRow row in cdvCardData.SelectedRows)
            {
                // The card ID is read from the card type's ID column in each selected viewer row.
                cards.Add(Convert.ToInt32(row.Cells[CardTypes.IDColumn].Value));
            }
            // Passing 1 as Duplicates means each selected card either gains one copy or gets a new
            // row with count 1.
            if (AddCardsToDeck(this.PrintingPress, deckName, templateId, cardTypeId, 1, cards))
            {
                // The refresh reloads the grid, and the card totals are updated through the grid's
                // DataSourceChanged handler.
                RefreshData(null);
            }
        }

        private void AddMultipleToDeck()
        {
            if (cbCardType.SelectedItem == null)
            {
                return;
            }
            if (cbTemplate.SelectedItem == null)
            {
                return;
            }
            // The lower bound is 2 because adding a single copy is handled by the separate
            // single-add button and the double-click path.
            SelectNumber numberDialog = new SelectNumber("Number To Add", 2, 500);
            // The number can range from 2 to 500, and it is added to every selected card in one
            // batch.
            numberDialog.StartPosition = FormStartPosition.CenterParent;
            if (numberDialog.ShowDialog(this) == DialogResult.OK)
            {
                int duplicates = numberDialog.Value;
                string deckName = lblDeckName.Text;
                int templateId = Convert.ToInt32(cbTemplate.SelectedValue);
                int cardTypeId = Convert.ToInt32(cbCardType.SelectedValue);
                List<int> cards = new List<int>();
                foreach (DataGridViewRow row in cdvCardData.SelectedRows)
                {
                    cards.Add(Convert.ToInt32(row.Cells[CardTypes.IDColumn].Value));
                }
                // Each selected card either gains that many copies or gets a new row with that
                // count.
                if (AddCardsToDeck(this.PrintingPress, deckName, templateId, cardTypeId, duplicates, cards))
                {
                    RefreshData(null);
                }
            }
        }

        private void DuplicateMultipleInDeck()
        {
            if (dgvDeckView.SelectedRows.Count <= 0)
            {
                return;
            }
            // Duplicating allows 1 to 500 extra copies, which are added to every selected entry.
            SelectNumber numberDialog = new SelectNumber("Number To Duplicate", 1, 500);
            numberDialog.StartPosition = FormStartPosition.CenterParent;
            if (numberDialog.ShowDialog(this) == DialogResult.OK)
            {
                // The same number is added to each selected entry. For example, 3 added to counts
                // 1 and 4 gives 4 and 7.
                int duplicates = numberDialog.Value;
                string deckName = lblDeckName.Text;
                List<int> entries = new List<int>();
                foreach (DataGridViewRow row in dgvDeckView.SelectedRows)
                {
                    // Deck-view rows are identified by their hidden ID column.
                    entries.Add(Convert.ToInt32(row.Cells[IDColumn].Value));
                }
                // The deck is addressed by the label's stored name, and the entries by the IDs
                // collected from the hidden column.
                if (DuplicateCardsInDeck(this.PrintingPress, deckName, duplicates, entries))
                {
                    RefreshData(null);
                }
            }
        }

        private void DeleteMultipleFromDeck()
        {
            if (dgvDeckView.SelectedRows.Count <= 0)
            {
                return;
            }
            // The upper bound for the delete dialog is the smallest count among the selected rows,
            // so one number can be subtracted from every selected entry. For example, with counts
            // 4 and 2 selected, the dialog allows 1 to 2.
            int maxCount = int.MaxValue;
            foreach (DataGridViewRow row in dgvDeckView.SelectedRows)
            {
                // The Count cell holds the stored copy count shown in the grid.
                maxCount = Math.Min(maxCount, Convert.ToInt32(row.Cells[ContentTableCountColumn].Value));
            }
            // The lower bound is 1, so a confirmed dialog always removes at least one copy from
            // every selected entry.
            SelectNumber numberDialog = new SelectNumber("Number To Delete", 1, maxCount);
            numberDialog.StartPosition = FormStartPosition.CenterParent;
            if (numberDialog.ShowDialog(this) == DialogResult.OK)
            {
                int duplicates = numberDialog.Value;
                string deckName = lblDeckName.Text;
                List<int> entries = new List<int>();
                foreach (DataGridViewRow row in dgvDeckView.SelectedRows)
                {
                    entries.Add(Convert.ToInt32(row.Cells[IDColumn].Value));
                }
                // Rows whose count reaches zero are deleted by DeleteCardsInDeck's cleanup step.
                if (DeleteCardsInDeck(this.PrintingPress, deckName, duplicates, entries))
                {
                    RefreshData(null);
                }
            }
        }

        private void btnDeckAdd_Click(object sender, EventArgs e)
        {
            // The button and the Ctrl+T menu item share the same instance method.
            this.AddDeck();
        }

        private void addDeckToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.AddDeck();
        }

        private void btnDeckDuplicate_Click(object sender, EventArgs e)
        {
            this.DuplicateDecks();
        }

        private void duplicateDeckToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.DuplicateDecks();
        }

        private void btnDeckDelete_Click(object sender, EventArgs e)
        {
            this.DeleteDecks();
        }

        private void deleteDeckToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.DeleteDecks();
        }

        private void btnAddToDeck_Click(object sender, EventArgs e)
        {
            this.AddCardsToDeck();
        }

        private void dgvCardData_CellDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Clicks on header cells report -1 and add nothing.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            // This adds one copy of every selected card, not only the card that was
            // double-clicked.
            this.AddCardsToDeck();
        }

        private void btnAddMultipleToDeck_Click(object sender, EventArgs e)
        {
            AddMultipleToDeck();
        }

        private void btnDuplicateCard_Click(object sender, EventArgs e)
        {
            DuplicateMultipleInDeck();
        }

        private void btnDeleteCard_Click(object sender, EventArgs e)
        {
            DeleteMultipleFromDeck();
        }

        private void dgvDeckView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            // This opens the delete dialog for all selected deck rows.
            DeleteMultipleFromDeck();
        }

        private void tfDeckFilter_WhereExpressionChanged(object sender, EventArgs e)
        {
            // A filter change refreshes the whole form, which rebuilds the deck grid and both card
            // sums.
            RefreshData(null);
        }

        private void whatIsThisWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.PrintingPress.OpenDocumentation("deckEditor");
        }

        /// <summary>
        /// The selection is always cleared first. A null or blank name leaves no deck selected,
        /// which is how the view returns after a delete.
        /// </summary>
        private void SelectDeck(string Deck)
        {
            // The selection is cleared before the search, so a name that isn't found leaves
            // nothing selected.
            lbDecks.ClearSelection();
            if (String.IsNullOrWhiteSpace(Deck))
            {
                return;
            }
            for (int i = 0; i < lbDecks.Items.Count; i++)
            {
                // The names are compared as exact, case-sensitive strings through DisplayMember.
                if (Convert.ToString(((DataRowView)lbDecks.Items[i])[lbDecks.DisplayMember]) == Deck)
                {
                    lbDecks.SelectedIndex = i;
                    return;
                }
            }
        }

        /// <summary>
        /// The first template is selected, when there is one, before searching for the requested
        /// ID. If that ID is null or not found, the first template stays selected and the handler
        /// is called directly.
        /// </summary>
        private void SelectTemplate(object TemplateID)
        {
            if (cbTemplate.Items.Count > 0)
            {
                // The first template becomes the fallback selection before the requested ID is
                // searched.
                cbTemplate.SelectedIndex = 0;
            }
            else
            {
                cbTemplate.SelectedIndex = -1;
            }
            if (TemplateID == null || TemplateID == DBNull.Value)
            {
                cbTemplate_SelectedIndexChanged(cbTemplate, EventArgs.Empty);
                return;
            }
            // The stored default comes back as an object from ExecuteScalar and is converted
            // before it is compared with each item's ValueMember.
            int templateId = Convert.ToInt32(TemplateID);
            for (int i = 0; i < cbTemplate.Items.Count; i++)
            {
                int itemId = Convert.ToInt32(((DataRowView)cbTemplate.Items[i])[cbTemplate.ValueMember]);
                if (templateId == itemId)
                {
                    // Setting SelectedIndex raises SelectedIndexChanged, which runs the template
                    // refresher and updates the add buttons.
                    cbTemplate.SelectedIndex = i;
                    return;
                }
            }
            cbTemplate_SelectedIndexChanged(cbTemplate, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            // The component container is disposed only when disposing is true, which covers the
            // designer-created hover ToolTip.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This lays out the deck list, the name box, the card type and template lists, the card
        /// viewer, the deck grid and the filter, and it wires their events. The duplicate, delete
        /// and add buttons start disabled until the refreshers enable them. The deck list allows
        /// extended multi-selection, and the deck grid is read-only with full-row selection.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            this.ttHover = new System.Windows.Forms.ToolTip(this.components);
            this.splitContainer1 = new SplitContainer();
            this.lblDeckCount = new Label();
            this.btnDeckDuplicate = new Button();
            this.btnDeckDelete = new Button();
            this.btnDeckAdd = new Button();
            this.lbDecks = new ListBox();
            this.label1 = new Label();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.panel3 = new Panel();
            this.btnAddMultipleToDeck = new Button();
            this.btnAddToDeck = new Button();
            this.panel1 = new Panel();
            this.dgvDeckView = new DataGridView();
            this.lblCardsInDeck = new Label();
            this.btnDeleteCard = new Button();
            this.btnDuplicateCard = new Button();
            this.panel2 = new Panel();
            this.label2 = new Label();
            this.cbTemplate = new ComboBox();
            this.label4 = new Label();
            this.cbCardType = new ComboBox();
            this.txtDeckName = new TextBox();
            this.label3 = new Label();
            this.lblDeckName = new Label();
            this.menuStrip1 = new MenuStrip();
            this.subWindowToolStripMenuItem = new ToolStripMenuItem();
            this.closeToolStripMenuItem = new ToolStripMenuItem();
            this.decksToolStripMenuItem = new ToolStripMenuItem();
            this.addDeckToolStripMenuItem = new ToolStripMenuItem();
            this.duplicateDeckToolStripMenuItem = new ToolStripMenuItem();
            this.deleteDeckToolStripMenuItem = new ToolStripMenuItem();
            this.helpToolStripMenuItem = new ToolStripMenuItem();
            this.whatIsThisWindowToolStripMenuItem = new ToolStripMenuItem();
            this.tfDeckFilter = new TableFilter();
            this.cdvCardData = new CardDataViewer();
            ((ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.dgvDeckView)).BeginInit();
            this.panel2.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = Color.FromArgb(224, 224, 224);
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new Point(0, 28);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.BackColor = SystemColors.Control;
            this.splitContainer1.Panel1.Controls.Add(this.lblDeckCount);
            this.splitContainer1.Panel1.Controls.Add(this.btnDeckDuplicate);
            this.splitContainer1.Panel1.Controls.Add(this.btnDeckDelete);
            this.splitContainer1.Panel1.Controls.Add(this.btnDeckAdd);
            this.splitContainer1.Panel1.Controls.Add(this.lbDecks);
            this.splitContainer1.Panel1.Controls.Add(this.label1);
            this.splitContainer1.Panel2.BackColor = SystemColors.Control;
            this.splitContainer1.Panel2.Controls.Add(this.tableLayoutPanel1);
            this.splitContainer1.Panel2.Controls.Add(this.txtDeckName);
            this.splitContainer1.Panel2.Controls.Add(this.label3);
            this.splitContainer1.Panel2.Controls.Add(this.lblDeckName);
            this.splitContainer1.Size = new Size(564, 441);
            this.splitContainer1.SplitterDistance = 144;
            this.splitContainer1.TabIndex = 3;
            // 
            // lblDeckCount
            // 
            this.lblDeckCount.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right));
            this.lblDeckCount.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblDeckCount.Location = new Point(-4, 375);
            this.lblDeckCount.Margin = new Padding(4, 0, 4, 0);
            this.lblDeckCount.Name = "lblDeckCount";
            this.lblDeckCount.Size = new Size(145, 25);
            this.lblDeckCount.TabIndex = 9;
            this.lblDeckCount.Text = "lblCardTypeCount";
            this.lblDeckCount.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnDeckDuplicate
            // 
            this.btnDeckDuplicate.Anchor = AnchorStyles.Bottom;
            this.btnDeckDuplicate.Enabled = false;
            this.btnDeckDuplicate.Location = new Point(55, 402);
            this.btnDeckDuplicate.Margin = new Padding(3, 2, 3, 2);
            this.btnDeckDuplicate.Name = "btnDeckDuplicate";
            this.btnDeckDuplicate.Size = new Size(28, 28);
            this.btnDeckDuplicate.TabIndex = 8;
            this.btnDeckDuplicate.Text = "☍";
            this.ttHover.SetToolTip(this.btnDeckDuplicate, "Duplicate decks");
            this.btnDeckDuplicate.UseVisualStyleBackColor = true;
            this.btnDeckDuplicate.Click += new EventHandler(this.btnDeckDuplicate_Click);
            // 
            // btnDeckDelete
            // 
            this.btnDeckDelete.Anchor = AnchorStyles.Bottom;
            this.btnDeckDelete.Enabled = false;
            this.btnDeckDelete.Location = new Point(89, 402);
            this.btnDeckDelete.Margin = new Padding(3, 2, 3, 2);
            this.btnDeckDelete.Name = "btnDeckDelete";
            this.btnDeckDelete.Size = new Size(28, 28);
            this.btnDeckDelete.TabIndex = 7;
            this.btnDeckDelete.Text = "-";
            this.ttHover.SetToolTip(this.btnDeckDelete, "Delete decks");
            this.btnDeckDelete.UseVisualStyleBackColor = true;
            this.btnDeckDelete.Click += new EventHandler(this.btnDeckDelete_Click);
            // 
            // btnDeckAdd
            // 
            this.btnDeckAdd.Anchor = AnchorStyles.Bottom;
            this.btnDeckAdd.Location = new Point(21, 402);
            this.btnDeckAdd.Margin = new Padding(3, 2, 3, 2);
            this.btnDeckAdd.Name = "btnDeckAdd";
            this.btnDeckAdd.Size = new Size(28, 28);
            this.btnDeckAdd.TabIndex = 6;
            this.btnDeckAdd.Text = "+";
            this.ttHover.SetToolTip(this.btnDeckAdd, "Add a deck");
            this.btnDeckAdd.UseVisualStyleBackColor = true;
            this.btnDeckAdd.Click += new EventHandler(this.btnDeckAdd_Click);
            // 
            // lbDecks
            // 
            this.lbDecks.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.lbDecks.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lbDecks.FormattingEnabled = true;
            this.lbDecks.ItemHeight = 20;
            this.lbDecks.Location = new Point(12, 32);
            this.lbDecks.Name = "lbDecks";
            this.lbDecks.SelectionMode = SelectionMode.MultiExtended;
            this.lbDecks.Size = new Size(120, 324);
            this.lbDecks.TabIndex = 3;
            this.ttHover.SetToolTip(this.lbDecks, "Select a deck to edit");
            this.lbDecks.SelectedIndexChanged += new EventHandler(this.lbDecks_SelectedIndexChanged);
            this.lbDecks.DataSourceChanged += new EventHandler(this.lbDecks_DataSourceChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(8, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(62, 20);
            this.label1.TabIndex = 2;
            this.label1.Text = "Decks:";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 40F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.panel3, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 0);
            this.tableLayoutPanel1.Location = new Point(7, 79);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new Size(404, 359);
            this.tableLayoutPanel1.TabIndex = 19;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btnAddMultipleToDeck);
            this.panel3.Controls.Add(this.btnAddToDeck);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(185, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(34, 353);
            this.panel3.TabIndex = 2;
            // 
            // btnAddMultipleToDeck
            // 
            this.btnAddMultipleToDeck.Enabled = false;
            this.btnAddMultipleToDeck.Location = new Point(3, 131);
            this.btnAddMultipleToDeck.Margin = new Padding(3, 2, 3, 2);
            this.btnAddMultipleToDeck.Name = "btnAddMultipleToDeck";
            this.btnAddMultipleToDeck.Size = new Size(28, 28);
            this.btnAddMultipleToDeck.TabIndex = 19;
            this.btnAddMultipleToDeck.Text = "⇉";
            this.ttHover.SetToolTip(this.btnAddMultipleToDeck, "Add multiple copies of the selected cards to the deck");
            this.btnAddMultipleToDeck.UseVisualStyleBackColor = true;
            this.btnAddMultipleToDeck.Click += new EventHandler(this.btnAddMultipleToDeck_Click);
            // 
            // btnAddToDeck
            // 
            this.btnAddToDeck.Enabled = false;
            this.btnAddToDeck.Location = new Point(3, 99);
            this.btnAddToDeck.Margin = new Padding(3, 2, 3, 2);
            this.btnAddToDeck.Name = "btnAddToDeck";
            this.btnAddToDeck.Size = new Size(28, 28);
            this.btnAddToDeck.TabIndex = 18;
            this.btnAddToDeck.Text = "→";
            this.ttHover.SetToolTip(this.btnAddToDeck, "Add a copy of the selected cards to the deck");
            this.btnAddToDeck.UseVisualStyleBackColor = true;
            this.btnAddToDeck.Click += new EventHandler(this.btnAddToDeck_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tfDeckFilter);
            this.panel1.Controls.Add(this.dgvDeckView);
            this.panel1.Controls.Add(this.lblCardsInDeck);
            this.panel1.Controls.Add(this.btnDeleteCard);
            this.panel1.Controls.Add(this.btnDuplicateCard);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(225, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(176, 353);
            this.panel1.TabIndex = 0;
            // 
            // dgvDeckView
            // 
            this.dgvDeckView.AllowUserToAddRows = false;
            this.dgvDeckView.AllowUserToDeleteRows = false;
            this.dgvDeckView.AllowUserToResizeRows = false;
            this.dgvDeckView.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.dgvDeckView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Window;
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 7.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
            this.dgvDeckView.DefaultCellStyle = dataGridViewCellStyle1;
            this.dgvDeckView.Location = new Point(3, 99);
            this.dgvDeckView.Name = "dgvDeckView";
            this.dgvDeckView.ReadOnly = true;
            this.dgvDeckView.RowHeadersVisible = false;
            this.dgvDeckView.RowTemplate.Height = 24;
            this.dgvDeckView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvDeckView.Size = new Size(170, 216);
            this.dgvDeckView.TabIndex = 14;
            this.dgvDeckView.DataSourceChanged += new EventHandler(this.dgvDeckView_DataSourceChanged);
            this.dgvDeckView.CellDoubleClick += new DataGridViewCellEventHandler(this.dgvDeckView_CellDoubleClick);
            this.dgvDeckView.CellMouseEnter += new DataGridViewCellEventHandler(this.dgvDeckView_CellMouseEnter);
            this.dgvDeckView.CellMouseLeave += new DataGridViewCellEventHandler(this.dgvDeckView_CellMouseLeave);
            this.dgvDeckView.SelectionChanged += new EventHandler(this.dgvDeckView_SelectionChanged);
            this.dgvDeckView.MouseEnter += new EventHandler(this.dgvDeckView_MouseEnter);
            this.dgvDeckView.MouseLeave += new EventHandler(this.dgvDeckView_MouseLeave);
            // 
            // lblCardsInDeck
            // 
            this.lblCardsInDeck.AutoSize = true;
            this.lblCardsInDeck.Location = new Point(3, 2);
            this.lblCardsInDeck.Name = "lblCardsInDeck";
            this.lblCardsInDeck.Size = new Size(100, 17);
            this.lblCardsInDeck.TabIndex = 17;
            this.lblCardsInDeck.Text = "Cards In Deck:";
            // 
            // btnDeleteCard
            // 
            this.btnDeleteCard.Anchor = AnchorStyles.Bottom;
            this.btnDeleteCard.Enabled = false;
            this.btnDeleteCard.Location = new Point(92, 320);
            this.btnDeleteCard.Margin = new Padding(3, 2, 3, 2);
            this.btnDeleteCard.Name = "btnDeleteCard";
            this.btnDeleteCard.Size = new Size(40, 28);
            this.btnDeleteCard.TabIndex = 10;
            this.btnDeleteCard.Text = "-";
            this.ttHover.SetToolTip(this.btnDeleteCard, "Remove copies of the selected card from the deck");
            this.btnDeleteCard.UseVisualStyleBackColor = true;
            this.btnDeleteCard.Click += new EventHandler(this.btnDeleteCard_Click);
            // 
            // btnDuplicateCard
            // 
            this.btnDuplicateCard.Anchor = AnchorStyles.Bottom;
            this.btnDuplicateCard.Enabled = false;
            this.btnDuplicateCard.Location = new Point(46, 320);
            this.btnDuplicateCard.Margin = new Padding(3, 2, 3, 2);
            this.btnDuplicateCard.Name = "btnDuplicateCard";
            this.btnDuplicateCard.Size = new Size(40, 28);
            this.btnDuplicateCard.TabIndex = 11;
            this.btnDuplicateCard.Text = "☍";
            this.ttHover.SetToolTip(this.btnDuplicateCard, "Duplicate copies of the selected cards");
            this.btnDuplicateCard.UseVisualStyleBackColor = true;
            this.btnDuplicateCard.Click += new EventHandler(this.btnDuplicateCard_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.cdvCardData);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.cbTemplate);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.cbCardType);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(176, 353);
            this.panel2.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(3, 49);
            this.label2.Name = "label2";
            this.label2.Size = new Size(71, 17);
            this.label2.TabIndex = 18;
            this.label2.Text = "Template:";
            // 
            // cbTemplate
            // 
            this.cbTemplate.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.cbTemplate.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbTemplate.Enabled = false;
            this.cbTemplate.FormattingEnabled = true;
            this.cbTemplate.Location = new Point(23, 69);
            this.cbTemplate.Name = "cbTemplate";
            this.cbTemplate.Size = new Size(150, 24);
            this.cbTemplate.TabIndex = 17;
            this.ttHover.SetToolTip(this.cbTemplate, "Select a template to add cards to the deck with that template");
            this.cbTemplate.SelectedIndexChanged += new EventHandler(this.cbTemplate_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(3, 2);
            this.label4.Name = "label4";
            this.label4.Size = new Size(78, 17);
            this.label4.TabIndex = 16;
            this.label4.Text = "Card Type:";
            // 
            // cbCardType
            // 
            this.cbCardType.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.cbCardType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbCardType.Enabled = false;
            this.cbCardType.FormattingEnabled = true;
            this.cbCardType.Location = new Point(23, 22);
            this.cbCardType.Name = "cbCardType";
            this.cbCardType.Size = new Size(150, 24);
            this.cbCardType.TabIndex = 15;
            this.ttHover.SetToolTip(this.cbCardType, "Select a card type to view all the cards in that type");
            this.cbCardType.SelectedIndexChanged += new EventHandler(this.cbCardType_SelectedIndexChanged);
            // 
            // txtDeckName
            // 
            this.txtDeckName.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.txtDeckName.Enabled = false;
            this.txtDeckName.Location = new Point(33, 52);
            this.txtDeckName.Margin = new Padding(3, 2, 3, 2);
            this.txtDeckName.Name = "txtDeckName";
            this.txtDeckName.Size = new Size(371, 22);
            this.txtDeckName.TabIndex = 12;
            this.ttHover.SetToolTip(this.txtDeckName, "Rename this deck");
            this.txtDeckName.KeyDown += new KeyEventHandler(this.txtDeckName_KeyDown);
            this.txtDeckName.Leave += new EventHandler(this.txtDeckName_Leave);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(11, 32);
            this.label3.Name = "label3";
            this.label3.Size = new Size(49, 17);
            this.label3.TabIndex = 11;
            this.label3.Text = "Name:";
            // 
            // lblDeckName
            // 
            this.lblDeckName.AutoSize = true;
            this.lblDeckName.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblDeckName.Location = new Point(3, 9);
            this.lblDeckName.Name = "lblDeckName";
            this.lblDeckName.Size = new Size(53, 20);
            this.lblDeckName.TabIndex = 10;
            this.lblDeckName.Text = "Name";
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new Size(20, 20);
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
            this.subWindowToolStripMenuItem,
            this.decksToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(564, 28);
            this.menuStrip1.TabIndex = 2;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // subWindowToolStripMenuItem
            // 
            this.subWindowToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.closeToolStripMenuItem});
            this.subWindowToolStripMenuItem.Name = "subWindowToolStripMenuItem";
            this.subWindowToolStripMenuItem.Size = new Size(105, 24);
            this.subWindowToolStripMenuItem.Text = "&Sub Window";
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.W)));
            this.closeToolStripMenuItem.Size = new Size(176, 26);
            this.closeToolStripMenuItem.Text = "&Close";
            this.closeToolStripMenuItem.Click += new EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // decksToolStripMenuItem
            // 
            this.decksToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.addDeckToolStripMenuItem,
            this.duplicateDeckToolStripMenuItem,
            this.deleteDeckToolStripMenuItem});
            this.decksToolStripMenuItem.Name = "decksToolStripMenuItem";
            this.decksToolStripMenuItem.Size = new Size(60, 24);
            this.decksToolStripMenuItem.Text = "Decks";
            // 
            // addDeckToolStripMenuItem
            // 
            this.addDeckToolStripMenuItem.Name = "addDeckToolStripMenuItem";
            this.addDeckToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.T)));
            this.addDeckToolStripMenuItem.Size = new Size(199, 26);
            this.addDeckToolStripMenuItem.Text = "Add Deck";
            this.addDeckToolStripMenuItem.Click += new EventHandler(this.addDeckToolStripMenuItem_Click);
            // 
            // duplicateDeckToolStripMenuItem
            // 
            this.duplicateDeckToolStripMenuItem.Enabled = false;
            this.duplicateDeckToolStripMenuItem.Name = "duplicateDeckToolStripMenuItem";
            this.duplicateDeckToolStripMenuItem.Size = new Size(199, 26);
            this.duplicateDeckToolStripMenuItem.Text = "Duplicate Deck";
            this.duplicateDeckToolStripMenuItem.Click += new EventHandler(this.duplicateDeckToolStripMenuItem_Click);
            // 
            // deleteDeckToolStripMenuItem
            // 
            this.deleteDeckToolStripMenuItem.Enabled = false;
            this.deleteDeckToolStripMenuItem.Name = "deleteDeckToolStripMenuItem";
            this.deleteDeckToolStripMenuItem.Size = new Size(199, 26);
            this.deleteDeckToolStripMenuItem.Text = "Delete Deck";
            this.deleteDeckToolStripMenuItem.Click += new EventHandler(this.deleteDeckToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.whatIsThisWindowToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new Size(53, 24);
            this.helpToolStripMenuItem.Text = "H&elp";
            // 
            // whatIsThisWindowToolStripMenuItem
            // 
            this.whatIsThisWindowToolStripMenuItem.Name = "whatIsThisWindowToolStripMenuItem";
            this.whatIsThisWindowToolStripMenuItem.Size = new Size(226, 26);
            this.whatIsThisWindowToolStripMenuItem.Text = "&What is this Window?";
            this.whatIsThisWindowToolStripMenuItem.Click += new EventHandler(this.whatIsThisWindowToolStripMenuItem_Click);
            // 
            // tfDeckFilter
            // 
            this.tfDeckFilter.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.tfDeckFilter.Location = new Point(6, 69);
            this.tfDeckFilter.Name = "tfDeckFilter";
            this.tfDeckFilter.Size = new Size(167, 28);
            this.tfDeckFilter.TabIndex = 18;
            this.tfDeckFilter.TextInputDelay = 200;
            this.tfDeckFilter.WhereExpressionChanged += new EventHandler(this.tfDeckFilter_WhereExpressionChanged);
            // 
            // cdvCardData
            // 
            this.cdvCardData.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.cdvCardData.Location = new Point(6, 111);
            this.cdvCardData.Name = "cdvCardData";
            this.cdvCardData.Size = new Size(167, 237);
            this.cdvCardData.TabIndex = 19;
            this.cdvCardData.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(this.dgvCardData_CellDoubleClick);
            // 
            // DeckEditor
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.ClientSize = new Size(564, 469);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new Size(520, 320);
            this.Name = "DeckEditor";
            this.Text = "Deck Editor";
            this.Load += new EventHandler(this.DeckEditor_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)(this.dgvDeckView)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// This holds one card type's contribution to the deck view union. GetDeckViewQuery fills
        /// one instance for each distinct card type in the deck.
        /// </summary>
        class DeckViewContainer
        {
            public int CardTypeID { get; set; }
            public string CardTypeUserFriendlyName { get; set; }
            public string CardTypeFullName { get; set; }
            /// <summary>
            /// This is the type's full card view SQL, which is placed as a derived table under its
            /// alias in the union.
            /// </summary>
            public string Query { get; set; }
            public ColumnCollection Columns { get; set; }
            /// <summary>
            /// These are the card IDs from this type that the deck uses. They are written into the
            /// block's IN list.
            /// </summary>
            public List<int> UsedCard { get; set; }
        }
    }

}
