using System;
using System.Windows.Forms;

namespace Card_Builder.Paired_Data {
	/// <summary>
	/// Asks for the name of a paired data table. The name must be valid and not yet used in
	/// PairedData.MetaTableName; RenamePairedDataTable also accepts the table's current name.
	/// </summary>
	public partial class AddPairedDataTable : Form {
		private readonly PrintingPress Press;
		private readonly string CurrentName;

		public string NewTableName { get; private set; }

		public AddPairedDataTable(PrintingPress Press)
			: this(Press, null) {
		}

		protected AddPairedDataTable(PrintingPress Press, string CurrentName) {
			this.Press = Press;
			this.CurrentName = CurrentName;
			InitializeComponent();
			// A new table starts from a free name, a renamed one from its current name. Selecting
			// the text lets typing replace it.
			txtName.Text = CurrentName ?? HelperFunctions.GetNewTableName(txtName.Text, Press.Game, PairedData.MetaTableName, PairedData.KeyColumn);
			txtName.SelectAll();
		}

		private void btnOK_Click(object sender, EventArgs e) {
			string errorMessage;
			if (txtName.Text != CurrentName && !HelperFunctions.CanCreateTable(txtName.Text, Press.Game, PairedData.MetaTableName, PairedData.KeyColumn, "table", out errorMessage)) {
				MessageBox.Show(errorMessage, "Name Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// btnOK carries DialogResult.OK. Resetting it keeps the dialog open after an error.
				this.DialogResult = DialogResult.None;
				return;
			}
			NewTableName = txtName.Text;
		}
	}
}
