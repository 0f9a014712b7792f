using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Card_Builder.Paired_Data;
using Card_Builder.Utilities;

namespace Card_Builder.Card_Metadata
{
    /// <summary>
    /// Name, type and default of one attribute (column) of a card type table. The type is a
    /// Contents name, or the name of a paired data table whose row ID the attribute then holds.
    /// </summary>
    public partial class AddAttributeDialog : Form
    {
        private readonly PrintingPress Press;
        private readonly AddEditMode Mode;
        private readonly string FullTableName;
        private readonly Dictionary<string, int> pairedTables = new Dictionary<string, int>();
        private string originalField;
        private string originalType;
        private string defaultValue = "";

        public string NewField { get; set; }

        public string NewType { get; set; }

        public int NewTypeTableID { get; private set; }

        /// <summary>
        /// The default as stored, outer quotes stripped; doubled quotes are undone here.
        /// </summary>
        public string DefaultValue { set { defaultValue = value.Replace("''", "'"); } }

        /// <summary>
        /// A SQL literal for DEFAULT: quoted text, or the ID of a paired data row. Blank for none.
        /// </summary>
        public string SqlReadyDefaultValue { get; private set; }

        public bool TypeChanged { get { return NewType != originalType; } }

        public AddAttributeDialog(PrintingPress Press, AddEditMode Mode, string FullTableName)
        {
            this.Press = Press;
            this.Mode = Mode;
            this.FullTableName = FullTableName;
            NewType = Contents.Text.ToString();
            NewTypeTableID = -1;
            SqlReadyDefaultValue = "";
            InitializeComponent();
        }

        public static bool IsPrimitiveType(string Type, out Contents SqlType)
        {
            SqlType = Contents.Text;
            if (Type == null || !Enum.IsDefined(typeof(Contents), Type))
                return false;
            SqlType = (Contents)Enum.Parse(typeof(Contents), Type);
            return true;
        }

        /// <summary>
        /// A paired data attribute holds a row ID.
        /// </summary>
        public static string GetSqlTypeFromType(string Type)
        {
            Contents sqlType;
            return IsPrimitiveType(Type, out sqlType) ? HelperFunctions.SqlDataTypeFromContent(sqlType) : "INTEGER";
        }

        /// <summary>
        /// Lists the Contents names, then the paired data tables, and shows the values given in
        /// Edit mode (or a free name in Add mode).
        /// </summary>
        private void AddAttributeDialog_Load(object sender, EventArgs e)
        {
            if (Mode == AddEditMode.Add)
                NewField = HelperFunctions.GetNewColumnName("Attribute", Press.Game, FullTableName);
            else
                Text = btnOK.Text = "Edit Attribute";
            originalField = NewField;
            originalType = NewType;
            cbType.Items.AddRange(Enum.GetNames(typeof(Contents)));
            DataTable tables = Press.Game.ExecuteTable("SELECT " + PairedData.IDColumn.AddTableBrackets() + ", " + PairedData.KeyColumn.AddTableBrackets() + " FROM " + PairedData.MetaTableName.AddTableBrackets() + " ORDER BY " + PairedData.KeyColumn.AddTableBrackets());
            foreach (DataRow row in tables.Rows)
            {
                string name = Convert.ToString(row[PairedData.KeyColumn]);
                pairedTables[name] = Convert.ToInt32(row[PairedData.IDColumn]);
                cbType.Items.Add(name);
            }
            txtName.Text = NewField;
            cbType.SelectedItem = NewType;
            Contents sqlType;
            if (IsPrimitiveType(NewType, out sqlType))
                txtDefault.Text = defaultValue;
            else
                foreach (DataRowView row in cbDefault.Items)
                    if (Convert.ToString(row[PairedData.IDColumn]) == defaultValue)
                        cbDefault.SelectedItem = row;
            txtName.SelectAll();
        }

        /// <summary>
        /// Text takes a typed default, Image none, and a paired data type one of its rows.
        /// </summary>
        private void cbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            Contents sqlType;
            bool isPrimitive = IsPrimitiveType(Convert.ToString(cbType.SelectedItem), out sqlType);
            txtDefault.Visible = isPrimitive;
            txtDefault.Enabled = isPrimitive && sqlType == Contents.Text;
            cbDefault.Visible = !isPrimitive;
            if (isPrimitive)
                return;
            DataTable rows = Press.Game.ExecuteTable("SELECT " + PairedData.IDColumn.AddTableBrackets() + ", " + PairedData.KeyColumn.AddTableBrackets() + " FROM " + PairedData.GetFullTableName(Convert.ToString(cbType.SelectedItem)) + " ORDER BY " + PairedData.KeyColumn.AddTableBrackets());
            DataRow noneEntry = rows.NewRow();
            noneEntry[PairedData.IDColumn] = -1;
            noneEntry[PairedData.KeyColumn] = "(none)";
            rows.Rows.InsertAt(noneEntry, 0);
            cbDefault.DisplayMember = PairedData.KeyColumn;
            cbDefault.ValueMember = PairedData.IDColumn;
            cbDefault.DataSource = rows;
        }

        /// <summary>
        /// Only a valid name closes the dialog with OK (no DialogResult on btnOK, as in AddCardType).
        /// An unchanged name is not checked against the table's columns.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            string errorMessage;
            bool checkExistence = Mode == AddEditMode.Add || !string.Equals(txtName.Text, originalField, StringComparison.OrdinalIgnoreCase);
            if (!HelperFunctions.CanCreateColumn(txtName.Text, Press.Game, FullTableName, checkExistence, "attribute", out errorMessage))
            {
                MessageBox.Show(errorMessage, "Create Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            NewField = txtName.Text;
            NewType = Convert.ToString(cbType.SelectedItem);
            Contents sqlType;
            if (IsPrimitiveType(NewType, out sqlType))
            {
                NewTypeTableID = -1;
                SqlReadyDefaultValue = (sqlType == Contents.Text && txtDefault.Text != "") ? "'" + txtDefault.Text.Replace("'", "''") + "'" : "";
            }
            else
            {
                NewTypeTableID = pairedTables[NewType];
                int defaultRow = Convert.ToInt32(cbDefault.SelectedValue);
                SqlReadyDefaultValue = (defaultRow >= 0) ? defaultRow.ToString() : "";
            }
            this.DialogResult = DialogResult.OK;
        }
    }
}
