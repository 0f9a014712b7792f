/*
 * Dialog that collects a name and a card type for a new template. On load it fills the card type
 * list from the card type metadata table, and proposes a name by passing the default text through
 * GetNewTableName. Create stays disabled until a row is selected. Its click handler checks the
 * selection and the name with CanCreateTable. On success it stores the results in Template and
 * SourceType and closes the dialog with OK.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Card_Builder.Card_Metadata;
using Card_Builder;

namespace Card_Builder.Template_Builder
{
	public partial class AddTemplate : Form
	{
		private readonly PrintingPress Press;

		public string Template { get; private set; }
		public int SourceType { get; private set; }

		public AddTemplate(PrintingPress Press)
		{
			this.Press = Press;
			InitializeComponent();
		}

		private void AddTemplate_Load(object sender, EventArgs e)
		{
			// Only the ID and key columns are read. The key is shown in the list, and the ID
			// becomes each item's value, which btnCreate_Click later converts into SourceType.
			DataTable types = Press.Game.ExecuteTable(
				"SELECT " + HelperFunctions.AddTableBrackets(CardTypes.IDColumn) +
				", " + HelperFunctions.AddTableBrackets(CardTypes.KeyColumn) +
				" FROM " + HelperFunctions.AddTableBrackets(CardTypes.MetaTableName), null);

			cbCardType.DisplayMember = CardTypes.KeyColumn;
			cbCardType.ValueMember = CardTypes.IDColumn;
			cbCardType.DataSource = types;

			txtName.Text = HelperFunctions.GetNewTableName(txtName.Text, Press.Game, TemplateBuilder.MetaTableName, TemplateBuilder.KeyColumn);
			txtName.SelectAll();
		}

		private void cbCardType_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cbCardType.SelectedIndex < 0 || cbCardType.SelectedIndex >= cbCardType.Items.Count)
			{
				btnCreate.Enabled = false;
				return;
			}

			btnCreate.Enabled = true;
		}

		private void btnCreate_Click(object sender, EventArgs e)
		{
			if (cbCardType.SelectedIndex < 0 || cbCardType.SelectedIndex >= cbCardType.Items.Count)
			{
				MessageBox.Show("Cannot create template; no card type was selected.", "Create Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Resetting to None keeps the dialog open after the error, so the user can still
				// pick a type or change the name.
				this.DialogResult = DialogResult.None;
				return;
			}

			string errorMessage;
			if (!HelperFunctions.CanCreateTable(txtName.Text,
				Press.Game,
				TemplateBuilder.MetaTableName,
				TemplateBuilder.KeyColumn,
				"template", out errorMessage))
			{
				MessageBox.Show(errorMessage, "Create Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.DialogResult = DialogResult.None;
				return;
			}

			Template = txtName.Text;
			SourceType = Convert.ToInt32(cbCardType.SelectedValue);
			// Set here and not on btnCreate: under Mono a button's DialogResult closes the dialog
			// even when the click handler resets it to None (mono/mono#12022).
			this.DialogResult = DialogResult.OK;
		}
	}
}
