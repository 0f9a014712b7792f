/*
 * Edits card templates stored as rows of a template metadata table, each holding a name, a card
 * type ID and a serialized Preset blob. A full refresh rebinds the template list and the card type
 * combo box from the database. Picking a template loads its Preset into the text boxes and the
 * field list, and every field edit writes the whole Preset back with UpdatePresetInDatabase. The
 * preview is drawn lazily: ReevaluateCard only sets repaintCard and invalidates, and the Paint
 * handler renders the chosen sample card. The static methods let other editors add, duplicate,
 * delete, retype and repair templates without opening this form.
 */
using Card_Builder.Card_Metadata;
using Card_Builder.Printing_Press;
using Card_Builder.Set_Editor;
using Card_Builder.Utilities;
using static Card_Builder.GameData;
using HtmlAgilityPack;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Card_Builder.Template_Builder
{
    /// <summary>
    /// A child form that can add, edit, and remove templates for each card type.
    /// </summary>
    public partial class TemplateBuilder : ChildForm
    {

        /// <summary>
        /// The meta-table that stores the templates
        /// </summary>
        public static readonly string MetaTableName = "PPSys_Templates";

        public static readonly string CardTypeNameMangler = "PPCustom_T_";

        /// <summary>
        /// The column name for the numerical ID PK in key-value metadata tables
        /// </summary>
        public static readonly string IDColumn = "ID";

        /// <summary>
        /// The column name that specifies the card type table name.
        /// </summary>
        public static readonly string CardTypeTableColumn = "CardTypeTable";

        /// <summary>
        /// The column name for key fields in key-value metadata tables
        /// </summary>
        public static readonly string KeyColumn = "Name";

        /// <summary>
        /// The column that stores a user-selected display name.
        /// </summary>
        public static readonly string DisplayColumn = "Display Name";

        /// <summary>
        /// The column name for value fields in key-value metadata tables
        /// </summary>
        public static readonly string DataColumn = "TemplateData";

        /// <summary>
        /// The scale of a pixel on the screen to meters in the virtual card space. 
        /// </summary>
        public const float PpiScaling = 0.01f;

        /// <summary>
        /// The default header for the fields label.
        /// </summary>
        private const string DefaultFieldHeader = "Fields:";

        /// <summary>
        /// The name of the field map.
        /// </summary>
        public const string MappingName = "FieldMap";

        /// <summary>
        /// The paint brush used to draw when a field is selected.
        /// </summary>
        Brush HighlightBrush;

        /// <summary>
        /// The selected template's preset
        /// </summary>
        Preset Preset;

        /// <summary>
        /// The selected preview index for the active template
        /// </summary>
        int PreviewIndex;

        /// <summary>
        /// Whether or not the card needs to be repainted
        /// </summary>
        bool repaintCard;

        /// <summary>
        /// Whether or not the editor is in the middle of name change.
        /// </summary>
        bool renaming = false;

        /// <summary>
        /// Whether or not databinding is changing 
        /// </summary>
        bool dataBindingCardType = false;

        /// <summary>
        /// Constructs a template builder instance
        /// </summary>
        /// <param name="Press">the printing press this belongs to.</param>
        public TemplateBuilder(PrintingPress Press) : base(Press)
        {
            // Half-transparent white, with alpha 128 of 255, passed to the preview painter to mark
            // the selected field; it is disposed in TemplateBuilder_FormClosed.
            HighlightBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(128, 255, 255, 255));
            InitializeComponent();
        }

        /// <summary>
        /// When form loads
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TemplateBuilder_Load(object sender, EventArgs e)
        {
            lblTemplateCount.Text = "";
            lblFields.Text = DefaultFieldHeader;
            // The tags hold the clamp range and last accepted text that parameterTextBox_Leave
            // reads: 0.1 to 12 inches for width and height, and 1 to 4800 for PPI.
            txtCardWidth.Tag = new TextBoxTag("0", 0.1f, 12f);
            txtCardHeight.Tag = new TextBoxTag("0", 0.1f, 12f);
            txtCardPpi.Tag = new TextBoxTag("0", 1, 1200 * 4);

            // A full refresh first rebinds the lists in MainRefresher, then runs the dependents
            // registered below.
            RootRefresher.OnRefresh += MainRefresher;
            Refresher ListRefresh = RootRefresher.AddDependent(lbTemplate_Refresher);
            // The refresher returned for the template list is also attached to its selection
            // event, so choosing another template reloads its details without a full refresh.
            lbTemplates.SelectedIndexChanged += ListRefresh;

            // The field refresher is run both as a dependent of full refreshes and directly on
            // every field selection change, so the button states and preview stay in step with the
            // field list.
            RootRefresher.AddDependent(lbxField_Refresher);
            this.lbxFields.SelectedIndexChanged += lbxField_Refresher;
        }

        /// <summary>
        /// Cleanly disposes of objects created on refreshs.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TemplateBuilder_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The brush is released and nulled, and the preview bitmap is detached and disposed,
            // so nothing drawn for this form outlives it.
            HighlightBrush.Dispose();
            HighlightBrush = null;
            ClearPreviewImage();
        }

        /// <summary>
        /// Builds the query for the template list: it joins each template row to its card type by
        /// ID and returns the template ID, the template name, the card type's name under the
        /// CardTypeTableColumn alias, and a display string joined with SQLite's || operator. For
        /// card type "Spell" and template "Front" the display text is "Spell - Front", and rows are
        /// sorted by that text. In this result set CardTypeTableColumn holds the card type name,
        /// but in the template table itself it holds the card type ID.
        /// </summary>
        private string GetTemplateTableString()
        {
            StringBuilder queryBuilder = new StringBuilder();
            queryBuilder.Append("SELECT ");
            queryBuilder.Append(HelperFunctions.AddTableBrackets(MetaTableName));
            queryBuilder.Append(".");
            queryBuilder.Append(HelperFunctions.AddTableBrackets(IDColumn));
            queryBuilder.Append(" AS ");
            queryBuilder.Append(HelperFunctions.AddTableBrackets(IDColumn));
            queryBuilder.Append(", ");
            queryBuilder.Append(HelperFunctions.AddTableBrackets(MetaTableName));
            queryBuilder.Append(".");
            queryBuilder.Append(HelperFunctions.AddTableBrackets(KeyColumn));
            queryBuilder.Append(" AS ");
            queryBuilder.Append(HelperFunctions.AddTableBrackets(KeyColumn));
            queryBuilder.Append(", ");
            queryBuilder.Append(HelperFunctions.AddTableBrackets(CardTypes.MetaTableName));
            queryBuilder.Append(".");
            queryBuilder.Append(HelperFunctions.AddTableBrackets(CardTypes.KeyColumn));
            queryBuilder.Append(" AS ");
            queryBuilder.Append(HelperFunctions.AddTableBrackets(CardTypeTableColumn));
            queryBuilder.Append(", ");
            queryBuilder.Append(HelperFunctions.AddTableBrackets(CardTypes.MetaTableName));
            queryBuilder.Append(".");
            queryBuilder.Append(HelperFunctions.AddTableBrackets(CardTypes.KeyColumn));
            queryBuilder.Append(" || ' - ' || ");
            queryBuilder.Append(HelperFunctions.AddTableBrackets(MetaTableName));
            queryBuilder.Append(".");
            queryBuilder.Append(HelperFunctions.AddTableBrackets(KeyColumn));
            queryBuilder.Append(" AS ");
            queryBuilder.Append(HelperFunctions.AddTableBrackets(DisplayColumn));
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(HelperFunctions.AddTableBrackets(MetaTableName));
            queryBuilder.Append(" INNER JOIN ");
            queryBuilder.Append(HelperFunctions.AddTableBrackets(CardTypes.MetaTableName));
            queryBuilder.Append(" ON ");
            queryBuilder.Append(HelperFunctions.AddTableBrackets(MetaTableName));
            queryBuilder.Append(".");
            queryBuilder.Append(HelperFunctions.AddTableBrackets(CardTypeTableColumn));
            queryBuilder.Append(" = ");
            queryBuilder.Append(HelperFunctions.AddTableBrackets(CardTypes.MetaTableName));
            queryBuilder.Append(".");
            queryBuilder.Append(HelperFunctions.AddTableBrackets(CardTypes.IDColumn));
            queryBuilder.Append(" ORDER BY ");
            queryBuilder.Append(HelperFunctions.AddTableBrackets(DisplayColumn));

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Returns the focused control of the given windows forms control
        /// </summary>
        /// <param name="control">The highest container</param>
        /// <returns>The focused inner-most control</returns>
        public static Control FindFocusedControl(Control control)
        {
            // Walks down the ActiveControl chain through nested containers, such as the form and
            // its split containers, until it reaches a control that is not itself a container. If
            // a container has no active control, the result is null.
            var container = control as IContainerControl;
            while (container != null)
            {
                control = container.ActiveControl;
                container = control as IContainerControl;
            }
            return control;
        }

        /// <summary>
        /// Refreshes the main list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void MainRefresher(object sender, EventArgs e)
        {
            var ctr = FindFocusedControl(this);
            // DisplayMember and ValueMember are set before DataSource, so the list shows the
            // display text and SelectedValue is the template ID as soon as it is bound. Assigning
            // the new table also raises DataSourceChanged, which updates the template count label.
            using (ControlPersist.Get(lbTemplates))
            {
                string query = GetTemplateTableString();
                DataTable table = this.PrintingPress.Game.ExecuteTable(query);
                lbTemplates.DisplayMember = DisplayColumn;
                lbTemplates.ValueMember = IDColumn;
                lbTemplates.DataSource = table;
            }

            // Changing the data source, and restoring the selection after it, raise
            // SelectedIndexChanged. The flag tells cbCardType_SelectedIndexChanged to ignore them,
            // so rebinding never writes a card type change to the database.
            dataBindingCardType = true;
            using (ControlPersist.Get(cbCardType))
            {
                // Lists every card type by ID and name, sorted by name; the combo box value is the
                // card type ID, which matches the ID stored in the template row.
                string query = string.Concat(new string[]
                {
                    "SELECT ",
                    HelperFunctions.AddTableBrackets(Card_Builder.Card_Metadata.CardTypes.IDColumn),
                    ", ",
                    HelperFunctions.AddTableBrackets(Card_Builder.Card_Metadata.CardTypes.KeyColumn),
                    " FROM ",
                    HelperFunctions.AddTableBrackets(Card_Builder.Card_Metadata.CardTypes.MetaTableName),
                    " ORDER BY ",
                    HelperFunctions.AddTableBrackets(Card_Builder.Card_Metadata.CardTypes.KeyColumn)
                });
                DataTable contents = this.PrintingPress.Game.ExecuteTable(query);
                cbCardType.DisplayMember = Card_Builder.Card_Metadata.CardTypes.KeyColumn;
                cbCardType.ValueMember = Card_Builder.Card_Metadata.CardTypes.IDColumn;
                cbCardType.DataSource = contents;
            }
            dataBindingCardType = false;

            // Only marks the preview as stale; the render happens in the next Paint.
            ReevaluateCard();
        }

        /// <summary>
        /// Loads the selected template into the editing controls, or disables them all when nothing
        /// is selected.
        /// </summary>
        void lbTemplate_Refresher(object sender, EventArgs e)
        {
            using (ControlPersist.Get(lbxFields))
            {
                // The list text is empty when no row is selected, and SelectedValue is then null,
                // which Convert.ToInt32 turns into 0.
                string template = lbTemplates.Text;
                int templateId = Convert.ToInt32(lbTemplates.SelectedValue);
                if (string.IsNullOrEmpty(template))
                {
                    btnTemplateDelete.Enabled = deleteToolStripMenuItem.Enabled =
                        btnTemplateDuplicate.Enabled = duplicateToolStripMenuItem.Enabled =
                        fieldsToolStripMenuItem.Enabled = btnFieldAdd.Enabled =
                        cbCardType.Enabled =
                        txtTemplateName.Enabled =
                        txtCardWidth.Enabled = txtCardHeight.Enabled =
                        txtCardPpi.Enabled =
                        lbxFields.Enabled = false;

                    // Dropping the Preset stops field handlers and the paint step from working on
                    // the template that was shown before.
                    this.Preset = null;
                    ClearTemplateFields();
                    return;
                }

                btnTemplateDelete.Enabled = deleteToolStripMenuItem.Enabled =
                        btnTemplateDuplicate.Enabled = duplicateToolStripMenuItem.Enabled =
                        fieldsToolStripMenuItem.Enabled = btnFieldAdd.Enabled =
                        cbCardType.Enabled =
                        txtTemplateName.Enabled =
                        txtCardWidth.Enabled = txtCardHeight.Enabled =
                        txtCardPpi.Enabled =
                        lbxFields.Enabled = true;

                // The reader reads the stored name, the Preset blob and the card type ID for the
                // selected template ID.
                using (this.PrintingPress.Game.CreateConnection())
                using (IReadData reader = this.PrintingPress.Game.ExecuteReader(
                    "SELECT " + HelperFunctions.AddTableBrackets(KeyColumn) + ", " + HelperFunctions.AddTableBrackets(DataColumn) + ", " + HelperFunctions.AddTableBrackets(CardTypeTableColumn) + " FROM " + HelperFunctions.AddTableBrackets(MetaTableName) + " WHERE " + HelperFunctions.AddTableBrackets(IDColumn) + " = @ID",
                    new QueryParameter("ID", templateId)))
                {
                    if (reader.Read())
                    {
                        // Preset is cleared before the new row is read, so an exception while
                        // deserializing cannot leave the previous template's Preset attached to
                        // the new selection.
                        this.Preset = null;
                        string name = reader[KeyColumn] as string;
                        byte[] data = reader[DataColumn] as byte[];

                        txtTemplateName.Text = name;
                        // The flag makes cbCardType_SelectedIndexChanged ignore this selection, so
                        // showing a template's card type never writes a card type change back.
                        dataBindingCardType = true;
                        cbCardType.SelectedValue = reader[CardTypeTableColumn];
                        dataBindingCardType = false;

                        if (data != null)
                        {
                            // A template created by AddTemplate has no blob yet, so it falls
                            // through to a fresh Preset, which SetTemplateFields then writes to
                            // the database.
                            this.Preset = Preset.FromBytes(data);
                        }
                        else
                        {
                            this.Preset = new Preset();
                        }

                        SetTemplateFields(this.Preset);
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the fields button states.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void lbxField_Refresher(object sender, EventArgs e)
        {
            // Edit, delete and duplicate need at least one selected field. Up is disabled at index
            // 0 and down at the last index; with three fields and index 2 selected, only up stays
            // enabled.
            bool enableButtons = lbxFields.SelectedIndices.Count > 0;
            btnFieldEdit.Enabled = btnFieldDelete.Enabled = btnFieldDuplicate.Enabled =
                editFieldToolStripMenuItem.Enabled = deleteFieldToolStripMenuItem.Enabled =
                duplicateFieldToolStripMenuItem.Enabled =
                enableButtons;
            btnFieldUp.Enabled = enableButtons && lbxFields.SelectedIndex > 0;
            btnFieldDown.Enabled = enableButtons && lbxFields.SelectedIndex < lbxFields.Items.Count - 1;

            ReevaluateCard();
        }

        /// <summary>
        /// Refreshes the database and the form UI state.
        /// </summary>
        /// <param name="AfterRefresh"></param>
        protected override void OnRefreshData(Action AfterRefresh = null)
        {
            // Adds nothing to the base refresh; the work is done by the refreshers registered in
            // TemplateBuilder_Load.
            base.OnRefreshData(AfterRefresh);
        }

        protected override void FirstLoad()
        {
            base.FirstLoad();
            if (lbTemplates.Items.Count > 0)
            {
                // The template list allows multiple selections, so the old selection is cleared
                // first and only the first template ends up selected on first load.
                lbTemplates.ClearSelected();
                lbTemplates.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Close this subwindow
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region Fields

        /// <summary>
        /// Expands the template fields into the main form
        /// </summary>
        /// <param name="Preset"></param>
        private void SetTemplateFields(Preset Preset)
        {
            // Setting LastValidValue together with Text means a later invalid entry in the box is
            // reverted to the template's stored value, not to the previous template's value.
            var tag = (TextBoxTag)txtCardWidth.Tag;
            txtCardWidth.Text = tag.LastValidValue = Preset.CardWidth.ToString();
            tag = (TextBoxTag)txtCardHeight.Tag;
            txtCardHeight.Text = tag.LastValidValue = Preset.CardHeight.ToString();
            tag = (TextBoxTag)txtCardPpi.Tag;
            txtCardPpi.Text = tag.LastValidValue = Preset.CardPpi.ToString();
            // The field list is bound straight to the list from the Preset's mappings, so the
            // field methods below edit that list in place and then persist it.
            lbxFields.DataSource = Preset.GetTableMappings().GetMappings(MappingName);
            lbxFields.DisplayMember = "DisplayName";
            // Writes the Preset back on every load, which also stores a blob for templates that
            // had none.
            UpdatePresetInDatabase();
            ReevaluateCard();
        }

        /// <summary>
        /// Clears the fields
        /// </summary>
        private void ClearTemplateFields()
        {
            // The flag stops clearing the combo box from being taken as a card type change.
            dataBindingCardType = true;
            cbCardType.SelectedIndex = -1;
            dataBindingCardType = false;
            txtTemplateName.Text = "";
            txtCardWidth.Text = "";
            txtCardHeight.Text = "";
            txtCardPpi.Text = "";
            // Items cannot be cleared while a data source is bound, so the binding is removed
            // first.
            lbxFields.DataSource = null;
            lbxFields.Items.Clear();
        }

        private void lbTemplates_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void lbxFields_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        #endregion

        #region Events

        protected override void OnWriteState(BinaryWriter Writer)
        {
            base.OnWriteState(Writer);
            // Saves only the template list's first selected index, or -1 when nothing is selected.
            Writer.Write(lbTemplates.SelectedIndex);
        }

        protected override void OnReadState(BinaryReader Reader)
        {
            base.OnReadState(Reader);
            // The index is applied only after the next refresh has rebound the list; it is checked
            // against the item count because templates may have been removed since the state was
            // saved. A saved -1 simply leaves nothing selected.
            int index = Reader.ReadInt32();
            RootRefresher.AddResolution(() => {
                lbTemplates.ClearSelected();
                if (index < lbTemplates.Items.Count)
                    lbTemplates.SelectedIndex = index; });
        }

        /// <summary>
        /// If template count changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbTemplates_DataSourceChanged(object sender, EventArgs e)
        {
            // A null source comes from clearing the binding; the count label is blanked instead.
            if (lbTemplates.DataSource == null)
            {
                lblTemplateCount.Text = "";
                return;
            }
            ((DataTable)lbTemplates.DataSource).RowChanging += RefreshCardTypeCount;
            // A handler is added to each newly bound DataTable, and the count is shown right away.
            RefreshCardTypeCount(sender, e);
        }

        private void RefreshCardTypeCount(object sender, EventArgs e)
        {
            if (lbTemplates.DataSource == null)
            {
                lblTemplateCount.Text = "";
                return;
            }

            // Counts rows in the bound table and pluralizes: 1 row shows "(1 template)" and 3 rows
            // show "(3 templates)".
            int count = ((DataTable)lbTemplates.DataSource).Rows.Count;
            lblTemplateCount.Text = string.Format("({0} {1})", count, count == 1 ? "template" : "templates");
        }

        /// <summary>
        /// If the field count changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbxFields_DataSourceChanged(object sender, EventArgs e)
        {
            if (lbxFields.DataSource == null)
            {
                lblFields.Text = "";
                return;
            }

            // The field list is bound to a collection of FieldContent, so its Count is the number
            // of fields; four fields show "Fields(4):".
            int count = ((ICollection)lbxFields.DataSource).Count;
            lblFields.Text = string.Format("Fields({0}):", count);
        }

        /// <summary>
        /// Reads the Preset blob of one template by ID; the result is null when the row is missing
        /// or its blob is still empty.
        /// </summary>
        public static Preset GetPreset(GameData Game, int TemplateID)
        {
            byte[] templateData = Game.ExecuteScalar(
            "SELECT " + HelperFunctions.AddTableBrackets(DataColumn) + " FROM " + HelperFunctions.AddTableBrackets(MetaTableName) + " WHERE " + HelperFunctions.AddTableBrackets(IDColumn) + " = @ID",
            new QueryParameter("ID", TemplateID)) as byte[];
            if (templateData == null)
                return null;
            return Preset.FromBytes(templateData);
        }

        /// <summary>
        /// If the add template button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static bool AddTemplate(PrintingPress Press, Form Form, out string Template)
        {
            // Shows the add dialog and, on OK, inserts a row with only the name and card type ID.
            // The data column is left empty until the template is first selected and
            // lbTemplate_Refresher stores a new Preset for it.
            Template = null;
            AddTemplate template = new AddTemplate(Press);
            template.StartPosition = FormStartPosition.CenterParent;
            if (template.ShowDialog(Form) == DialogResult.OK)
            {
                // Add the table
                Press.Game.ExecuteNonQuery(
                    "INSERT INTO " + HelperFunctions.AddTableBrackets(MetaTableName) + " (" + HelperFunctions.AddTableBrackets(KeyColumn)+ ", " + HelperFunctions.AddTableBrackets(CardTypeTableColumn) + ") VALUES (@Key, @CardType)",
                    new QueryParameter("Key", template.Template),
                new QueryParameter("CardType", template.SourceType));
                Template = template.Template;
                return true;
            }
            return false;
        }

        private void AddTemplate()
        {
            // The new template is found by name after the refresh, and focus moves to its name
            // box.
            if (AddTemplate(PrintingPress, this, out string Template))
            {
                RefreshData(() =>
                {
                    SelectTemplate(Template);
                    txtTemplateName.Focus();
                });
            }
        }

        /// <summary>
        /// Copies each given template into a new row with a unique name, keeping the card type and
        /// the Preset blob of the source row.
        /// </summary>
        public static bool DuplicateTemplates(PrintingPress Press, IEnumerable<TableIdentifier> IDs, out IEnumerable<TableIdentifier> CreatedTemplates)
        {
            List<TableIdentifier> created = new List<TableIdentifier>();
            CreatedTemplates = created;
            // All inserts and the last_insert_rowid() calls run inside one connection scope, so
            // each ID read comes from the insert just made.
            using (Press.Game.CreateConnection())
            {
                // Every existing name is loaded into a set, and each new name is added to it, so
                // two copies made in one batch cannot receive the same duplicate name.
                HashSet<string> allTemplates = new HashSet<string>();
                using (var reader = Press.Game.ExecuteReader(
                    "SELECT " + HelperFunctions.AddTableBrackets(KeyColumn) + " FROM " + HelperFunctions.AddTableBrackets(MetaTableName)))
                {
                    while (reader.Read())
                    {
                        allTemplates.Add(reader[KeyColumn] as string);
                    }
                }

                foreach (TableIdentifier id in IDs)
                {
                    string name = HelperFunctions.GetDuplicateName(id.Name, allTemplates);
                    allTemplates.Add(name);

                    // Duplicate the new table
                    Press.Game.ExecuteNonQuery(
                        "INSERT INTO " + HelperFunctions.AddTableBrackets(MetaTableName) + " (" + HelperFunctions.AddTableBrackets(KeyColumn) + ", " + HelperFunctions.AddTableBrackets(CardTypeTableColumn) + ", " + HelperFunctions.AddTableBrackets(DataColumn) + ") SELECT @Name, " + HelperFunctions.AddTableBrackets(CardTypeTableColumn) + ", " + HelperFunctions.AddTableBrackets(DataColumn) + " FROM " + HelperFunctions.AddTableBrackets(MetaTableName) + " WHERE " + HelperFunctions.AddTableBrackets(IDColumn) + " = @ID",
                        new QueryParameter("Name", name), new QueryParameter("ID", id.ID));
                    // The SQLite function returns the rowid of the latest insert, which becomes
                    // the ID of the new copy.
                    int templateId = Convert.ToInt32(Press.Game.ExecuteScalar("SELECT last_insert_rowid();"));
                    created.Add(new TableIdentifier(name, templateId));
                }
                // Always reports success once the loop ends; database errors surface as exceptions
                // instead.
                return true;
            }
        }

        private void DuplicateTemplates()
        {
            IEnumerable<TableIdentifier> createdTables;
            List<TableIdentifier> selectedTables = new List<TableIdentifier>();
            // Each selected row supplies its template name and ID.
            foreach (DataRowView selectedItem in lbTemplates.SelectedItems)
            {
                TableIdentifier id = new TableIdentifier(Convert.ToString(selectedItem[KeyColumn]), Convert.ToInt32(selectedItem[IDColumn]));
                selectedTables.Add(id);
            }
            if (selectedTables.Count <= 0)
            {
                return;
            }
            if (DuplicateTemplates(PrintingPress, selectedTables, out createdTables))
            {
                // The selection is never empty here, and each selected template adds exactly one
                // entry to createdTables, so FirstOrDefault returns a value and the first new copy
                // is selected after the refresh.
                RefreshData(() => SelectTemplate(createdTables.FirstOrDefault().Name));
            }
        }

        /// <summary>
        /// Deletes templates by ID after up to two confirmations, then clears any card type default
        /// that points at them and removes deck entries built from them. An empty collection counts
        /// as success with no prompt, and ShowPrompt false skips both prompts.
        /// </summary>
        public static bool DeleteTemplates(PrintingPress Press, ICollection<TableIdentifier> Types, bool ShowPrompt = true)
        {
            if (Types.Count <= 0)
            {
                return true;
            }
            if (ShowPrompt)
            {
                if (MessageBox.Show(string.Format("Are you sure you want to delete {0} templates(s)?", Types.Count), "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }
                // The second prompt appears only when a deck entry uses one of the templates;
                // answering No to either prompt cancels before anything is deleted.
                if (DeckEditor.AreEntriesUsingTemplate(Press, Types) && MessageBox.Show(string.Format("Are you REALLY sure you want to delete these templates(s)? At least one card is using this template in a deck.", new object[0]), "Really Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }
            }
            // Builds one parameter per ID for the IN list; three templates give "IN (@param0,
            // @param1, @param2)".
            StringBuilder listBuilder = new StringBuilder();
            List<QueryParameter> parameters = new List<QueryParameter>();
            int queryId = 0;
            foreach (TableIdentifier selected in Types)
            {
                if (queryId != 0)
                {
                    listBuilder.Append(", ");
                }
                listBuilder.Append("@param" + queryId);
                parameters.Add(new QueryParameter("@param" + queryId, selected.ID));
                queryId++;
            }

            Press.Game.ExecuteNonQuery(
                "DELETE FROM " + HelperFunctions.AddTableBrackets(MetaTableName) + " WHERE " + HelperFunctions.AddTableBrackets(IDColumn) + " IN (" + listBuilder.ToString() + ")",
                parameters.ToArray());

            foreach (var selected in Types)
            {
                // Each deleted ID is also removed as a card type default, and then deck entries
                // using these templates are deleted.
                CardTypes.DeleteDefaultTemplate(Press, selected.ID);
            }
            DeckEditor.DeleteCardsFromTemplate(Press, Types);
            return true;
        }

        private void DeleteTemplates()
        {
            List<TableIdentifier> selectedTables = new List<TableIdentifier>();
            foreach (DataRowView selectedItem in lbTemplates.SelectedItems)
            {
                TableIdentifier id = new TableIdentifier(Convert.ToString(selectedItem[KeyColumn]), Convert.ToInt32(selectedItem[IDColumn]));
                selectedTables.Add(id);
            }

            if (selectedTables.Count <= 0)
            {
                return;
            }

            if (DeleteTemplates(PrintingPress, selectedTables))
            {
                RefreshData(() => SelectTemplate(null));
            }
        }

        /// <summary>
        /// Moves a template to another card type and points its fields at the new card type's
        /// table. A negative ID is rejected, as is a target equal to the current type, because the
        /// &lt;&gt; condition then updates no rows and the method returns false, so the caller
        /// skips its refresh.
        /// </summary>
        public static bool ChangeCardType(PrintingPress PrintingPress, int TemplateID, int CardTypeTable)
        {
            if (CardTypeTable < 0)
            {
                return false;
            }
            if (PrintingPress.Game.ExecuteNonQuery(
                "UPDATE " + HelperFunctions.AddTableBrackets(MetaTableName) + " SET " + HelperFunctions.AddTableBrackets(CardTypeTableColumn) + " = @NewCardType WHERE " + HelperFunctions.AddTableBrackets(IDColumn) + " = @ID AND " + HelperFunctions.AddTableBrackets(CardTypeTableColumn) + " <> @NewCardType ",
                new QueryParameter("NewCardType", CardTypeTable),
                new QueryParameter("ID", TemplateID)) <= 0)
            {
                return false;
            }

            // Update the card type fields
            string fullTableName = CardTypes.GetFullTableName(
                    PrintingPress.Game.ExecuteScalar(
                    "SELECT " + HelperFunctions.AddTableBrackets(CardTypes.KeyColumn) + " FROM " + HelperFunctions.AddTableBrackets(CardTypes.MetaTableName) + " WHERE " + HelperFunctions.AddTableBrackets(CardTypes.IDColumn) + " = @TableID",
                    new QueryParameter("TableID", CardTypeTable)) as string,
                    false);
            // The card type change is already saved at this point, so a missing or unreadable blob
            // still counts as success.
            byte[] presetData = PrintingPress.Game.ExecuteScalar(
            "SELECT " + HelperFunctions.AddTableBrackets(DataColumn) + " FROM " + HelperFunctions.AddTableBrackets(MetaTableName) + " WHERE " + HelperFunctions.AddTableBrackets(IDColumn) + " = @ID",
            new QueryParameter("ID", TemplateID)) as byte[];
            if (presetData == null)
            {
                return true;
            }
            Preset preset = Preset.FromBytes(presetData);
            if (preset == null)
            {
                return true;
            }
            TableMappings maps = preset.GetTableMappings();
            IList<FieldContent> Fields = maps.GetMappings(MappingName); 
            // Only fields with no CTPairColumnName get the new source table; fields with a
            // CTPairColumnName keep their source table.
            for (int i = 0; i < Fields.Count; i++)
            {
                FieldContent Field = Fields[i];
                if (Field.CTPairColumnName == null)
                {
                    Field.SourceTable = fullTableName;
                }
            }
            maps.SetMappings(MappingName, Fields);
            preset.SetTableMappings(maps);
            UpdatePreset(PrintingPress, TemplateID, preset.ToBytes());

            return true;
        }

        /// <summary>
        /// Renames a template after checking the new name with CanCreateTable. An unchanged name
        /// succeeds without touching the database.
        /// </summary>
        public static bool RenameTable(PrintingPress PrintingPress, Form Form, string OldTable, string NewTable)
        {
            if (OldTable == NewTable)
            {
                return true;
            }
            string errorString;
            if (!HelperFunctions.CanCreateTable(NewTable, PrintingPress.Game, MetaTableName, KeyColumn, "template", out errorString))
            {
                MessageBox.Show(errorString, "Create Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            using (PrintingPress.Game.CreateConnection())
            {
                // The row is matched by its old name, not by its ID.
                PrintingPress.Game.ExecuteNonQuery(
                    "UPDATE " + HelperFunctions.AddTableBrackets(MetaTableName) + " SET " + HelperFunctions.AddTableBrackets(KeyColumn) + " = @NewName WHERE " + HelperFunctions.AddTableBrackets(KeyColumn) + " = @OldName",
                    new QueryParameter("NewName", NewTable),
                    new QueryParameter("OldName", OldTable));
                return true;
            }
        }

        private bool RenameTableFromTextbox()
        {
            if (lbTemplates.SelectedItem == null)
            {
                return false;
            }
            // The old name comes from the selected row; the new name is whatever is in the name
            // box.
            string selectedItemName = Convert.ToString(((System.Data.DataRowView)lbTemplates.SelectedItem)[KeyColumn]);
            string NewTable = txtTemplateName.Text;
            if (RenameTable(PrintingPress, this, selectedItemName, NewTable))
            {
                // After a successful rename the list is rebound, and the template is selected
                // again under its new name.
                RefreshData(() => SelectTemplate(NewTable));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rebinds the field list and saves the given list as the Preset's field map.
        /// </summary>
        private void PersistFields(IList<FieldContent> Fields)
        {
            // Clearing the binding first makes the ListBox re-read the list even when the same
            // instance, edited in place, is assigned again.
            lbxFields.DataSource = null;

            lbxFields.DataSource = Fields;

            // A new TableMappings holding only this list under MappingName is set on the Preset
            // before it is serialized.
            TableMappings maps = new TableMappings();
            maps.SetMappings(MappingName, Fields);
            Preset.SetTableMappings(maps);
            UpdatePresetInDatabase();
        }

        private void UpdatePresetInDatabase()
        {
            // Needs a loaded Preset, and writes it to the template whose ID is the list's
            // SelectedValue.
            byte[] bytes = Preset.ToBytes();
            UpdatePreset(PrintingPress, Convert.ToInt32(lbTemplates.SelectedValue), bytes);
        }

        /// <summary>
        /// Stores the serialized Preset for one template ID. It always returns true, and failures
        /// surface as exceptions.
        /// </summary>
        public static bool UpdatePreset(PrintingPress PrintingPress, int ID, byte[] Data)
        {
            PrintingPress.Game.ExecuteNonQuery(
                "UPDATE " + HelperFunctions.AddTableBrackets(MetaTableName) + " SET " + HelperFunctions.AddTableBrackets(DataColumn) + " = @Data WHERE " + HelperFunctions.AddTableBrackets(IDColumn) + " = @ID",
                new QueryParameter("ID", ID),
                new QueryParameter("Data", Data));
            return true;
        }

        /// <summary>
        /// Index 0 is the end of the list where new fields are placed.
        /// </summary>
        private void AddFieldToTop(FieldContent Field)
        {
            AddFieldAt(0, Field);
        }

        private void AddFieldAt(int Index, FieldContent Field)
        {
            if (Field == null)
            {
                return;
            }
            // The data source is null when no template is loaded, and then nothing is added.
            IList<FieldContent> Fields = lbxFields.DataSource as IList<FieldContent>;
            if (Fields == null)
            {
                return;
            }
            Fields.Insert(Index, Field);
            PersistFields(Fields);
            // Selecting the new field raises the field refresher, so its buttons are enabled right
            // away.
            lbxFields.SelectedIndex = Index;
            ReevaluateCard();
        }

        public static bool AddField(PrintingPress PrintingPress, Form Form, string CardTypeTable, PictureBoxParams PictureParams, out FieldContent Content)
        {
            Content = null;
            // Opens the field dialog in add mode; Content is set only when the dialog ends with
            // OK.
            AddField addField = new AddField(PrintingPress, CardTypeTable, PictureParams, Card_Builder.AddField.AddMode.Add);
            addField.StartPosition = FormStartPosition.CenterParent;
            if (addField.ShowDialog(Form) == DialogResult.OK)
            {
                Content = addField.Content;
                return true;
            }
            return false;
        }

        private void AddField()
        {
            if (lbTemplates.SelectedItem == null)
            {
                return;
            }
            // This value comes from the joined list query, so it is the card type name that
            // GetFullTableName expects, not the card type ID.
            string CardType = Convert.ToString(((System.Data.DataRowView)lbTemplates.SelectedItem)[CardTypeTableColumn]);
            const int max_preview = 456;
            // The backdrop bitmap is the card's pixel size resized with the limit of 456 and the
            // flag false, and the using block disposes it when the dialog closes.
            var bitmap_size = HelperFunctions.Resize(Preset.CardDimensionsPx, max_preview, false);
            using (Image PreviewImageBackup = new Bitmap(bitmap_size.Width, bitmap_size.Height))
            {
                DataTable cards = PrintingPress.Game.ExecuteTable(
                        "SELECT " + HelperFunctions.AddTableBrackets(CardTypes.IDColumn) + " FROM " + CardTypes.GetFullTableName(CardType, true)
                        );

                if (cards.Rows.Count > 0)
                {
                    // PreviewIndex goes through ModNoNegative with the card count before it is
                    // used as a row index, so the preview buttons can move it below zero or past
                    // the last card.
                    PreviewIndex = HelperFunctions.ModNoNegative(PreviewIndex, cards.Rows.Count);
                    int CTID = Convert.ToInt32(cards.Rows[PreviewIndex][CardTypes.IDColumn]);
                    // The dialog gets the current sample card as a backdrop; this call passes -1
                    // where EditField passes the index of the field being edited.
                    CardPainter.DrawPreviewCardWithoutElement(PrintingPress.Game,
                        CardType, Preset, CardPainter.RenderParameters.Performance, CTID, -1, PreviewImageBackup);
                }
                else
                {
                    // With no cards of this type, the backdrop is plain white.
                    using (Graphics graph = Graphics.FromImage(PreviewImageBackup))
                    {
                        graph.Clear(Color.White);
                    }
                }

                if (AddField(PrintingPress, this, CardType, new PictureBoxParams(Preset.CardWidth, Preset.CardHeight, Preset.CardPpi, PreviewImageBackup), out FieldContent field))
                {
                    // The new field goes to the top of the list, and the refresh redraws the
                    // preview and the counts.
                    AddFieldToTop(field);
                    RefreshData(null);
                }
            }
        }

        private bool RemoveField(FieldContent Field)
        {
            if (Field == null)
            {
                return false;
            }
            IList<FieldContent> Fields = lbxFields.DataSource as IList<FieldContent>;
            if (Fields == null)
            {
                return false;
            }
            // The list is saved even when the field was not found; the return value reports
            // whether one was removed.
            bool toReturn = Fields.Remove(Field);
            PersistFields(Fields);
            // Selects the last remaining field; if the list is now empty this sets -1, which
            // clears the selection.
            lbxFields.SelectedIndex = lbxFields.Items.Count - 1;
            RefreshData(null);
            return toReturn;
        }

        private bool DuplicateField(FieldContent Field)
        {
            if (Field == null)
            {
                return false;
            }
            IList<FieldContent> Fields = lbxFields.DataSource as IList<FieldContent>;
            if (Fields == null)
            {
                return false;
            }
            // A field that is not in the list is inserted at index 0.
            int index = Fields.IndexOf(Field);
            if (index < 0 || index >= Fields.Count)
            {
                index = 0;
            }
            FieldContent newField = Field.Duplicate();

            // The copy takes the original's index and pushes the original down one; copying the
            // field at 2 puts the copy at 2 and the original at 3, and the copy is selected.
            Fields.Insert(index, newField);
            PersistFields(Fields);
            lbxFields.SelectedIndex = index;
            RefreshData(null);
            return true;
        }

        private bool MoveFieldUp(FieldContent Field)
        {
            if (Field == null)
            {
                return false;
            }
            IList<FieldContent> Fields = lbxFields.DataSource as IList<FieldContent>;
            if (Fields == null)
            {
                return false;
            }
            int oldIndex = Fields.IndexOf(Field);
            // Covers both a field already at index 0 and one that is not in the list.
            if (oldIndex <= 0)
            {
                return false;
            }
            int newIndex = oldIndex - 1;

            // Removing and inserting one step earlier swaps the field with its neighbor; a field
            // at 3 moves to 2 and stays selected.
            Fields.RemoveAt(oldIndex);
            Fields.Insert(newIndex, Field);
            PersistFields(Fields);
            lbxFields.SelectedIndex = newIndex;
            RefreshData(null);
            return true;
        }

        private bool MoveFieldDown(FieldContent Field)
        {
            if (Field == null)
            {
                return false;
            }
            IList<FieldContent> Fields = lbxFields.DataSource as IList<FieldContent>;
            if (Fields == null)
            {
                return false;
            }
            int oldIndex = Fields.IndexOf(Field);
            // A field already at the last index stays where it is.
            if (oldIndex >= Fields.Count - 1)
            {
                return false;
            }
            int newIndex = oldIndex + 1;

            // A field at 1 moves to 2 and stays selected.
            Fields.RemoveAt(oldIndex);
            Fields.Insert(newIndex, Field);
            PersistFields(Fields);
            lbxFields.SelectedIndex = newIndex;
            RefreshData(null);
            return true;
        }

        public static bool EditField(PrintingPress PrintingPress, Form Form, string CardTypeTable, PictureBoxParams PictureParams, ref FieldContent Content)
        {
            // Opens the field dialog in edit mode, filled from Content; Content is replaced only
            // on OK.
            AddField addField = new AddField(PrintingPress, CardTypeTable, PictureParams, Card_Builder.AddField.AddMode.Edit);
            addField.StartPosition = FormStartPosition.CenterParent;
            addField.Content = Content;
            if (addField.ShowDialog(Form) == DialogResult.OK)
            {
                Content = addField.Content;
                return true;
            }
            return false;
        }

        private void ChangeField(int Index, FieldContent Field)
        {
            IList<FieldContent> Fields = lbxFields.DataSource as IList<FieldContent>;
            if (Fields == null)
            {
                return;
            }
            // An out-of-range index, such as -1 when nothing is selected, changes nothing.
            if (Index < 0 || Index >= Fields.Count)
            {
                return;
            }

            // Replaces the entry in place, so the field keeps its position in the stacking order.
            Fields[Index] = Field;
            PersistFields(Fields);
            lbxFields.SelectedIndex = Index;
            ReevaluateCard();
        }

        private void EditField()
        {
            if (lbTemplates.SelectedItem == null)
            {
                return;
            }
            if (lbxFields.SelectedItem == null)
            {
                return;
            }
            string CardType = Convert.ToString(((System.Data.DataRowView)lbTemplates.SelectedItem)[CardTypeTableColumn]);
            // The edited field and its index both come from the current selection, and ChangeField
            // writes the result back to that same index.
            FieldContent field = lbxFields.SelectedItem as FieldContent;
            const int max_preview = 456;
            var bitmap_size = HelperFunctions.Resize(Preset.CardDimensionsPx, max_preview, false);
            using (Image PreviewImageBackup = new Bitmap(bitmap_size.Width, bitmap_size.Height))
            {
                DataTable cards = PrintingPress.Game.ExecuteTable(
                        "SELECT " + HelperFunctions.AddTableBrackets(CardTypes.IDColumn) + " FROM " + CardTypes.GetFullTableName(CardType, true)
                        );

                if (cards.Rows.Count > 0)
                {
                    PreviewIndex = HelperFunctions.ModNoNegative(PreviewIndex, cards.Rows.Count);
                    int CTID = Convert.ToInt32(cards.Rows[PreviewIndex][CardTypes.IDColumn]);
                    // Unlike AddField, this passes the selected index, so the backdrop is drawn
                    // differently for the field that is open in the dialog.
                    CardPainter.DrawPreviewCardWithoutElement(PrintingPress.Game,
                        CardType, Preset, CardPainter.RenderParameters.Performance, CTID, lbxFields.SelectedIndex, PreviewImageBackup);
                }
                else
                {
                    using (Graphics graph = Graphics.FromImage(PreviewImageBackup))
                    {
                        graph.Clear(Color.White);
                    }
                }

                if (EditField(PrintingPress, this, CardType, new PictureBoxParams(Preset.CardWidth, Preset.CardHeight, Preset.CardPpi, PreviewImageBackup), ref field))
                {
                    ChangeField(lbxFields.SelectedIndex, field);
                    RefreshData(null);
                }
            }
        }

        /// <summary>
        /// Finds every card type linked to the paired data table and applies the column renames to
        /// their templates, with IsCardTypeTable false so CTPairColumnName values are not
        /// rewritten.
        /// </summary>
        public static void RenameTemplateFieldsFromPairedDataField(PrintingPress PrintingPress, int PairedDataTableID, string SourceTableName, Dictionary<string, string> OldFieldToNewFields)
        {
            foreach (DataRow CTRow in PrintingPress.Game.ExecuteTable(
                "SELECT " + HelperFunctions.AddTableBrackets(CardTypes.CardTypePairedDataRelationshipCTTableColumn) + " FROM " + HelperFunctions.AddTableBrackets(CardTypes.CardTypePairedDataRelationshipTable) + " WHERE " + HelperFunctions.AddTableBrackets(CardTypes.CardTypePairedDataRelationshipPDTableColumn) + " = @PdId",
                null, new QueryParameter("PdId", PairedDataTableID)).Rows)
            //Where CardTypePairedDataRelationshipPDTableColumn == PairedDataTableID
            {
                RenameTemplateFieldsFromCardTypeField(PrintingPress, Convert.ToInt32(CTRow[CardTypes.CardTypePairedDataRelationshipCTTableColumn]), SourceTableName, false, OldFieldToNewFields);
            }
        }

        /// <summary>
        /// Rewrites field column names in every template of one card type, using a map from old
        /// column names to new ones.
        /// </summary>
        public static void RenameTemplateFieldsFromCardTypeField(PrintingPress PrintingPress, int CardTypeTableID, string SourceTableName, bool IsCardTypeTable, Dictionary<string, string> OldFieldToNewFields)
        {
            foreach (DataRow Row in PrintingPress.Game.ExecuteTable(
                "SELECT " + HelperFunctions.AddTableBrackets(IDColumn) + ", " + HelperFunctions.AddTableBrackets(DataColumn) + " FROM " + HelperFunctions.AddTableBrackets(MetaTableName) + " WHERE " + HelperFunctions.AddTableBrackets(CardTypeTableColumn) + " = @CardType",
                null, new QueryParameter("CardType", CardTypeTableID)).Rows)
            //Where CardTypeTableColumn == CardTypeTableID
            {
                Preset Preset = Preset.FromBytes(Row[DataColumn] as byte[]);
                TableMappings mappings = Preset.GetTableMappings();
                IList<FieldContent> Fields = mappings.GetMappings(MappingName);
                for (int i = 0; i < Fields.Count; i++)
                {
                    // When the renamed table is the card type table itself, a field's
                    // CTPairColumnName is renamed first; otherwise a field bound to the same
                    // source table gets its SourceColumn renamed. With map {"Cost": "Price"}, a
                    // field on that table reading "Cost" then reads "Price".
                    if (IsCardTypeTable && Fields[i].CTPairColumnName != null && OldFieldToNewFields.ContainsKey(Fields[i].CTPairColumnName))
                    {
                        Fields[i].CTPairColumnName = OldFieldToNewFields[Fields[i].CTPairColumnName];
                    }
                    else if (HelperFunctions.AddTableBrackets(SourceTableName) == HelperFunctions.AddTableBrackets(Fields[i].SourceTable) && OldFieldToNewFields.ContainsKey(Fields[i].SourceColumn))
                    {
                        Fields[i].SourceColumn = OldFieldToNewFields[Fields[i].SourceColumn];
                    }
                }
                mappings.SetMappings(MappingName, Fields);
                Preset.SetTableMappings(mappings);
                // Every template of the card type is written back, whether or not any field
                // changed.
                UpdatePreset(PrintingPress, Convert.ToInt32(Row[IDColumn]), Preset.ToBytes());
            }
        }

        /// <summary>
        /// Applies table renames to the templates of every card type linked to the paired data
        /// table.
        /// </summary>
        public static void RenameTemplateSourceTableFromPairedData(PrintingPress PrintingPress, int PairedDataTableID, Dictionary<string, string> OldTableToNewTable)
        {
            foreach (DataRow CTRow in PrintingPress.Game.ExecuteTable(
                "SELECT " + HelperFunctions.AddTableBrackets(CardTypes.CardTypePairedDataRelationshipCTTableColumn) + " FROM " + HelperFunctions.AddTableBrackets(CardTypes.CardTypePairedDataRelationshipTable) + " WHERE " + HelperFunctions.AddTableBrackets(CardTypes.CardTypePairedDataRelationshipPDTableColumn) + " = @PdId",
                null, new QueryParameter("PdId", PairedDataTableID)).Rows)
            //Where CardTypePairedDataRelationshipPDTableColumn == PairedDataTableID
            {
                RenameTemplateSourceTableFromCardType(PrintingPress, Convert.ToInt32(CTRow[CardTypes.CardTypePairedDataRelationshipCTTableColumn]), OldTableToNewTable);
            }
        }

        public static void RenameTemplateSourceTableFromCardType(PrintingPress PrintingPress, int CardTypeTableID, Dictionary<string, string> OldTableToNewTable)
        {
            foreach (DataRow Row in PrintingPress.Game.ExecuteTable(
                "SELECT " + HelperFunctions.AddTableBrackets(IDColumn) + ", " + HelperFunctions.AddTableBrackets(DataColumn) + " FROM " + HelperFunctions.AddTableBrackets(MetaTableName) + " WHERE " + HelperFunctions.AddTableBrackets(CardTypeTableColumn) + " = @CardType",
                null, new QueryParameter("CardType", CardTypeTableID)).Rows)
            //Where CardTypeTableColumn == CardTypeTableID
            {
                Preset Preset = Preset.FromBytes(Row[DataColumn] as byte[]);
                TableMappings mappings = Preset.GetTableMappings();
                IList<FieldContent> Fields = mappings.GetMappings(MappingName);
                for (int i = 0; i < Fields.Count; i++)
                {
                    // Source table names are looked up in the map exactly as stored, with no
                    // bracket handling.
                    if (OldTableToNewTable.ContainsKey(Fields[i].SourceTable))
                    {
                        Fields[i].SourceTable = OldTableToNewTable[Fields[i].SourceTable];
                    }
                }
                mappings.SetMappings(MappingName, Fields);
                Preset.SetTableMappings(mappings);
                UpdatePreset(PrintingPress, Convert.ToInt32(Row[IDColumn]), Preset.ToBytes());
            }
        }

        /// <summary>
        /// Removes the listed columns of a paired data table from the templates of every card type
        /// linked to that table.
        /// </summary>
        public static void DeleteTemplateFieldFromPairedDataFields(PrintingPress PrintingPress, int PairedDataTableID, string SourceTableName, IEnumerable<string> Fields)
        {
            foreach (DataRow CTRow in PrintingPress.Game.ExecuteTable(
                "SELECT " + HelperFunctions.AddTableBrackets(CardTypes.CardTypePairedDataRelationshipCTTableColumn) + " FROM " + HelperFunctions.AddTableBrackets(CardTypes.CardTypePairedDataRelationshipTable) + " WHERE " + HelperFunctions.AddTableBrackets(CardTypes.CardTypePairedDataRelationshipPDTableColumn) + " = @PdId",
                null, new QueryParameter("PdId", PairedDataTableID)).Rows)
            //Where CardTypePairedDataRelationshipPDTableColumn == PairedDataTableID
            {
                DeleteTemplateFieldsFromCardTypeFields(PrintingPress, Convert.ToInt32(CTRow[CardTypes.CardTypePairedDataRelationshipCTTableColumn]), SourceTableName, Fields);
            }
        }

        /// <summary>
        /// Removes from linked card types' templates every field that reads from the given paired
        /// data table.
        /// </summary>
        public static void DeleteTemplateFieldFromPairedDataTables(PrintingPress PrintingPress, int PDTableID, string FullTableName)
        {
            foreach (DataRow CTRow in PrintingPress.Game.ExecuteTable(
                "SELECT " + HelperFunctions.AddTableBrackets(CardTypes.CardTypePairedDataRelationshipCTTableColumn) + " FROM " + HelperFunctions.AddTableBrackets(CardTypes.CardTypePairedDataRelationshipTable) + " WHERE " + HelperFunctions.AddTableBrackets(CardTypes.CardTypePairedDataRelationshipPDTableColumn) + " = @PdId",
                null, new QueryParameter("PdId", PDTableID)).Rows)
            //Where CardTypePairedDataRelationshipPDTableColumn == PairedDataTableID
            {
                DeleteTemplateFieldsFromSourceTable(PrintingPress, Convert.ToInt32(CTRow[CardTypes.CardTypePairedDataRelationshipCTTableColumn]), new string[] { FullTableName });
            }
        }

        public static void DeleteTemplateFieldsFromCardTypeFields(PrintingPress PrintingPress, int CardTypeTableID, string SourceTableName, IEnumerable<string> Fields)
        {
            // The source name is bracketed once here, and the same form is used as the
            // relationship lookup key and in the comparisons below.
            SourceTableName = HelperFunctions.AddTableBrackets(SourceTableName);
            DataTable CardTypeTemplates = PrintingPress.Game.ExecuteTable(
                "SELECT " + HelperFunctions.AddTableBrackets(IDColumn) + ", " + HelperFunctions.AddTableBrackets(DataColumn) + " FROM " + HelperFunctions.AddTableBrackets(MetaTableName) + " WHERE " + HelperFunctions.AddTableBrackets(CardTypeTableColumn) + " = @CardType",
                null, new QueryParameter("CardType", CardTypeTableID));
            // For acceleration
            HashSet<string> FieldsHash;
            // A set passed in is reused as is; any other sequence is copied into one for fast
            // lookups.
            if (Fields is HashSet<string>)
            {
                FieldsHash = (HashSet<string>)Fields;
            }
            else
            {
                FieldsHash = new HashSet<string>(Fields);
            }
            // Collects pairs of deleted column and linked paired data table, so fields that show
            // paired data through one of those columns are removed as well.
            HashSet<Tuple<string, string>> CategoryToPairedDataToDelete = new HashSet<Tuple<string, string>>();
            // The relationship map is built only when this card type has templates.
            if (CardTypeTemplates.Rows.Count > 0)
            {
                // Build the category relationships
                var CardRelationship = CardTypes.GetRelationshipsCardTypeToFieldToPairedData(PrintingPress, true);
                foreach (string field in FieldsHash)
                {
                    if (CardRelationship.ContainsKey(SourceTableName) && CardRelationship[SourceTableName].ContainsKey(field))
                    {
                        CategoryToPairedDataToDelete.Add(new Tuple<string, string>(field, CardRelationship[SourceTableName][field]));
                    }
                }
            }
            foreach (DataRow Row in CardTypeTemplates.Rows)
            {
                Preset Preset = Preset.FromBytes(Row[DataColumn] as byte[]);
                TableMappings mappings = Preset.GetTableMappings();
                IList<FieldContent> PresetFields = mappings.GetMappings(MappingName);
                for (int i = 0; i < PresetFields.Count; i++)
                {
                    // A field is removed either because it shows paired data through a deleted
                    // column, or because it reads a deleted column directly from the source table.
                    if (CategoryToPairedDataToDelete.Contains(new Tuple<string, string>(PresetFields[i].CTPairColumnName, HelperFunctions.AddTableBrackets(PresetFields[i].SourceTable))))
                    {
                        // Decrementing i after RemoveAt makes the loop test the element that moved
                        // into the freed slot; removing at 1 from three fields checks the old
                        // third field next at index 1.
                        PresetFields.RemoveAt(i--);
                    }
                    else if (HelperFunctions.AddTableBrackets(PresetFields[i].SourceTable) == HelperFunctions.AddTableBrackets(SourceTableName) && FieldsHash.Contains(PresetFields[i].SourceColumn))
                    {
                        PresetFields.RemoveAt(i--);
                    }
                }
                mappings.SetMappings(MappingName, PresetFields);
                Preset.SetTableMappings(mappings);
                UpdatePreset(PrintingPress, Convert.ToInt32(Row[IDColumn]), Preset.ToBytes());
            }
        }

        /// <summary>
        /// Removes every field that reads from any of the given source tables in each template of
        /// one card type.
        /// </summary>
        public static void DeleteTemplateFieldsFromSourceTable(PrintingPress PrintingPress, int CardTypeTableID, IEnumerable<string> SourceTableName)
        {
            DataTable CardTypeTemplates = PrintingPress.Game.ExecuteTable(
                "SELECT " + HelperFunctions.AddTableBrackets(IDColumn) + ", " + HelperFunctions.AddTableBrackets(DataColumn) + " FROM " + HelperFunctions.AddTableBrackets(MetaTableName) + " WHERE " + HelperFunctions.AddTableBrackets(CardTypeTableColumn) + " = @CardType",
                null, new QueryParameter("CardType", CardTypeTableID));
            // For acceleration
            HashSet<string> SourceTableNameHash = new HashSet<string>();
            // Table names are bracketed once up front, and each field's table is bracketed before
            // lookup, so both sides match in the same form.
            foreach (string source in SourceTableName)
            {
                SourceTableNameHash.Add(HelperFunctions.AddTableBrackets(source));
            }
            foreach (DataRow Row in CardTypeTemplates.Rows)
            {
                Preset Preset = Preset.FromBytes(Row[DataColumn] as byte[]);
                TableMappings mappings = Preset.GetTableMappings();
                IList<FieldContent> PresetFields = mappings.GetMappings(MappingName);
                for (int i = 0; i < PresetFields.Count; i++)
                {
                    if (SourceTableNameHash.Contains(HelperFunctions.AddTableBrackets(PresetFields[i].SourceTable)))
                    {
                        PresetFields.RemoveAt(i--);
                    }
                }
                mappings.SetMappings(MappingName, PresetFields);
                Preset.SetTableMappings(mappings);
                UpdatePreset(PrintingPress, Convert.ToInt32(Row[IDColumn]), Preset.ToBytes());
            }
        }

        #endregion

        #region Button Events

        private void btnTemplateAdd_Click(object sender, EventArgs e)
        {
            AddTemplate();
        }

        private void addToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddTemplate();
        }

        private void btnTemplateDuplicate_Click(object sender, EventArgs e)
        {
            DuplicateTemplates();
        }

        private void duplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DuplicateTemplates();
        }

        private void btnTemplateDelete_Click(object sender, EventArgs e)
        {
            DeleteTemplates();
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteTemplates();
        }

        private void btnFieldUp_Click(object sender, EventArgs e)
        {
            // The toolbar buttons and their menu items share the same actions, each taking the
            // selected field.
            MoveFieldUp(lbxFields.SelectedItem as FieldContent);
        }

        private void btnFieldDown_Click(object sender, EventArgs e)
        {
            MoveFieldDown(lbxFields.SelectedItem as FieldContent);
        }

        private void btnFieldDelete_Click(object sender, EventArgs e)
        {
            RemoveField(lbxFields.SelectedItem as FieldContent);
        }

        private void deleteFieldToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RemoveField(lbxFields.SelectedItem as FieldContent);
        }

        private void btnFieldDuplicate_Click(object sender, EventArgs e)
        {
            DuplicateField(lbxFields.SelectedItem as FieldContent);
        }

        private void duplicateFieldToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DuplicateField(lbxFields.SelectedItem as FieldContent);
        }

        private void btnFieldAdd_Click(object sender, EventArgs e)
        {
            AddField();
        }

        private void addFieldToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddField();
        }

        private void btnFieldEdit_Click(object sender, EventArgs e)
        {
            EditField();
        }

        private void editFieldToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EditField();
        }

        private void lbxFields_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only the left button opens the field editor.
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            if (lbxFields.SelectedItem != null)
            {
                EditField();
            }
        }
        #endregion

        #region Field Events

        /// <summary>
        /// Selects the template with the given name. A null or unknown name matches nothing, so the
        /// selection stays empty, which is how DeleteTemplates uses it.
        /// </summary>
        private void SelectTemplate(string Template)
        {
            lbTemplates.ClearSelection();
            for (int i = 0; i < lbTemplates.Items.Count; i++)
            {
                if (Convert.ToString(((DataRowView)lbTemplates.Items[i])[KeyColumn]) == Template)
                {
                    lbTemplates.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// When the template name field is changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtTemplateName_Leave(object sender, EventArgs e)
        {
            // RenameTableFromTextbox can show a message box and refresh the form, which moves
            // focus and may raise Leave again; the flag stops that nested call from starting a
            // second rename.
            if (renaming)
            {
                return;
            }

            // With no selected template the old name becomes an empty string, and an empty name
            // box then counts as unchanged.
            string name = Convert.ToString((lbTemplates.SelectedItem as DataRowView)?[KeyColumn]);
            if (txtTemplateName.Text == name)
            {
                return;
            }
            renaming = true;
            if (!RenameTableFromTextbox())
            {
                // A rejected rename puts the old name back into the box.
                txtTemplateName.Text = name;
            }
            renaming = false;
        }

        private void cbCardType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skips events raised while no template is selected, while the combo box is empty, or
            // while the code itself is setting or rebinding the combo box.
            if (lbTemplates.SelectedItem == null || cbCardType.SelectedItem == null || dataBindingCardType)
            {
                return;
            }

            int Template = Convert.ToInt32(lbTemplates.SelectedValue);
            int NewCardType = Convert.ToInt32(cbCardType.SelectedValue);
           
            // Refreshes only when a row was actually changed.
            if (ChangeCardType(PrintingPress, Template, NewCardType))
            {
                RefreshData();
            }
        }

        private void textBox_EnterHandler(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter moves focus to the next control, so the box's Leave handler commits the
                // value; SuppressKeyPress keeps the key from reaching the text box.
                SelectNextControl(sender as Control, true, true, true, false);
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        #endregion

        #region Preview

        /// <summary>
        /// Rendering is postponed to Paint, so several changes in a row cost one render.
        /// </summary>
        private void ReevaluateCard()
        {
            repaintCard = true;
            pbTemplatePreview.Invalidate();
        }

        private void ClearPreviewImage()
        {
            // The picture box is detached from the image before disposal, so it never draws a
            // disposed bitmap; a garbage collection is forced afterwards.
            Image previewBackup = this.pbTemplatePreview.Image;
            this.pbTemplatePreview.Image = null;
            if (previewBackup != null)
            {
                previewBackup.Dispose();
                previewBackup = null;
                GC.Collect();
            }
        }

        private void pbTemplatePreview_Paint(object sender, PaintEventArgs e)
        {
            // Paints that Windows requests, for example when the window is uncovered, find the
            // flag cleared and leave the current image alone; the PictureBox redraws it itself.
            if (!repaintCard)
            {
                return;
            }
            // The flag is cleared before rendering, because setting Image below raises another
            // paint that must not render again.
            repaintCard = false;
            if (this.Preset != null && lbTemplates.SelectedItem != null)
            {
                ClearPreviewImage();
                string CardType = Convert.ToString(((System.Data.DataRowView)lbTemplates.SelectedItem)[CardTypeTableColumn]);
                DataTable cards = PrintingPress.Game.ExecuteTable(
                    "SELECT " + HelperFunctions.AddTableBrackets(CardTypes.IDColumn) + " FROM " + CardTypes.GetFullTableName(CardType, true)
                    );
                // With no cards of this card type, the preview stays empty after the clear above.
                if (cards.Rows.Count <= 0)
                {
                    return;
                }
                PreviewIndex = HelperFunctions.ModNoNegative(PreviewIndex, cards.Rows.Count);
                int CTID = Convert.ToInt32(cards.Rows[PreviewIndex][CardTypes.IDColumn]);
                // The bitmap is the card's pixel size resized to fit the picture box with the flag
                // false, and Zoom mode then centers it.
                var bitmap_size = HelperFunctions.Resize(this.Preset.CardDimensionsPx, pbTemplatePreview.Size, false);
                Image previewBackup = new Bitmap(bitmap_size.Width, bitmap_size.Height);
                CardPainter.DrawPreviewCardWithSelection(this.PrintingPress.Game,
                    CardType, this.Preset, CardPainter.RenderParameters.Performance, CTID, HighlightBrush, lbxFields.SelectedIndex, previewBackup);
                this.pbTemplatePreview.Image = previewBackup;
            }
            else
            {
                ClearPreviewImage();
            }
        }

        /// <summary>
        /// Sets up parameter changing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private bool parameterTextBox_Leave(object sender, EventArgs e)
        {
            var tb = sender as TextBox;
            if (tb == null)
                return false;
            TextBoxTag tag = tb.Tag as TextBoxTag;
            if (tag == null)
                return false;
            float val;
            if (Single.TryParse(tb.Text, out val))
            {
                val = Math.Min(Math.Max(val, tag.MinValue), tag.MaxValue);

                if (!Single.TryParse(tag.LastValidValue, out float oldVal) || val != oldVal)
                {
                    tb.Text = tag.LastValidValue = val.ToString();
                    return true;
                }
            }
            tb.Text = tag.LastValidValue;
            return false;
        }

        private void txtCardWidth_Leave(object sender, EventArgs e)
        {
            if (!parameterTextBox_Leave(sender, e))
                return;

            // The box now holds the clamped text that was just accepted, so parsing it cannot
            // fail. The Preset is saved and the form refreshed.
            Preset.CardWidth = Single.Parse(txtCardWidth.Text);
            UpdatePresetInDatabase();
            RefreshData();
        }

        private void txtCardHeight_Leave(object sender, EventArgs e)
        {
            if (!parameterTextBox_Leave(sender, e))
                return;

            Preset.CardHeight = Single.Parse(txtCardHeight.Text);
            UpdatePresetInDatabase();
            RefreshData();
        }

        private void txtCardPpi_Leave(object sender, EventArgs e)
        {
            if (!parameterTextBox_Leave(sender, e))
                return;

            Preset.CardPpi = Single.Parse(txtCardPpi.Text);
            UpdatePresetInDatabase();
            RefreshData();
        }

        #endregion

        #region Mouse Events

        private void templatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Nothing to do
        }

        /// <summary>
        /// Cycles the shown preview by -1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPreviewLast_Click(object sender, EventArgs e)
        {
            // The counter is not bounded here; the paint step brings it into the card range.
            PreviewIndex -= 1;
            ReevaluateCard();
        }

        /// <summary>
        /// Cycles the shown preview by 1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPreviewNext_Click(object sender, EventArgs e)
        {
            PreviewIndex += 1;
            ReevaluateCard();
        }

        /// <summary>
        /// Deselects the fields if nothing is below the mouse
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeselectFieldsOnClick(object sender, MouseEventArgs e)
        {
            // Panel clicks clear the field selection only while the field list has focus; the
            // panels do not take focus, so the list keeps it after the click.
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            if (!lbxFields.Focused)
            {
                return;
            }
            lbxFields.ClearSelection();
        }

        /// <summary>
        /// Deselects the fields if nothing is below the mouse
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbxFields_MouseDown(object sender, MouseEventArgs e)
        {
            // IndexFromPoint returns -1 for the empty area below the last item, and that clears
            // the selection.
            int index = lbxFields.IndexFromPoint(e.Location);
            if (index < 0 || index >= lbxFields.Items.Count)
            {
                lbxFields.ClearSelection();
            }
        }

        /// <summary>
        /// Detects if the mouse clicked on a field in the preview image
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pbCard_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            List<int> highlightedFields = new List<int>();

            // Hit-tests the click against every field's rectangle in the displayed preview; with
            // no Preset the list is null and the click clears the selection.
            IList<FieldContent> list = this.Preset != null ?
                this.Preset.GetTableMappings().GetMappings(MappingName)
                : null;
            if (list != null)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    FieldContent content = list[i];
                    var bit_size = HelperFunctions.Resize(this.Preset.CardDimensionsPx, pbTemplatePreview.Size, false);
                    // Field rectangles are computed for the resized bitmap, then shifted by half
                    // the spare space because Zoom centers the image; a 213x298 image in a 213x376
                    // box is moved down by 39.
                    Rectangle rect = content.GetContentLocationControl(bit_size.Width, bit_size.Height);
                    rect.X += (pbTemplatePreview.Width - bit_size.Width) / 2;
                    rect.Y += (pbTemplatePreview.Height - bit_size.Height) / 2;
                    if (rect.Contains(e.Location))
                    {
                        highlightedFields.Add(i);
                    }
                }
            }
            if (highlightedFields.Count <= 0)
            {
                lbxFields.SelectedIndex = -1;
            }
            else
            {
                // When fields overlap, the lowest index wins, the same end where AddFieldToTop
                // inserts.
                lbxFields.SelectedIndex = highlightedFields[0];
            }
        }


        /// <summary>
        /// Detects if the mouse double clicked on a field in the preview image
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pbCard_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // The mouse-down that comes before a double click has already selected the field under
            // the cursor, and EditField does nothing when no field is selected.
            EditField();
        }

        #endregion

        #region Programmatic Scaling

        private void pbTemplatePreview_Resize(object sender, EventArgs e)
        {
            Image bmp = this.pbTemplatePreview.Image;

            if (this.Preset == null)
            {
                return;
            }
            var desired_size = Card_Builder.HelperFunctions.Resize(this.Preset.CardDimensionsPx, pbTemplatePreview.Size, true);
            // Re-renders only when there is no image, or when the box has grown past the current
            // bitmap while the bitmap is still smaller than the card's full pixel size. For a
            // 750x1050 card drawn at 213x298, growing the box enough to need 300x420 triggers a
            // render. Shrinking never does, because Zoom scales the existing image down.
            if ((bmp == null) ||
                (desired_size.Width > bmp.Width && bmp.Width < this.Preset.CardDimensionsPx.Width) |
                (desired_size.Height > bmp.Height && bmp.Height < this.Preset.CardDimensionsPx.Height))
            {
                ReevaluateCard();
            }
        }

        #endregion

        private void whatIsThisWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the help page registered under the key "templateBuilder".
            PrintingPress.OpenDocumentation("templateBuilder");
        }
    }
}
