using System;
using System.Windows.Forms;
using Card_Builder.Utilities;

namespace Card_Builder.Paired_Data {
	/// <summary>
	/// Asks for the name and type (Text or Image) of a column of a paired data table. In Edit mode
	/// NewField is set first to the column being edited, which also selects its current type.
	/// </summary>
	public partial class AddField : Form {
		private readonly PrintingPress Press;
		private readonly string FullTableName;
		private string OriginalField;
		private Contents OriginalType;

		public string NewField {
			get { return txtName.Text; }
			set {
				txtName.Text = OriginalField = value;
				ColumnData Column = Press.Game.ExecuteColumnData(FullTableName)[value];
				OriginalType = (Column != null && Column.IsImageColumn) ? Contents.Image : Contents.Text;
				cbType.SelectedItem = OriginalType;
			}
		}

		public Contents NewType { get { return (Contents)cbType.SelectedItem; } }

		/// <summary>
		/// True when an edited column gets another type; its values are then dropped.
		/// </summary>
		public bool TypeChanged { get { return OriginalField != null && NewType != OriginalType; } }

		public AddField(PrintingPress Press, AddEditMode Mode, string FullTableName) {
			this.Press = Press;
			this.FullTableName = FullTableName;
			InitializeComponent();
			foreach (Contents type in Enum.GetValues(typeof(Contents))) {
				cbType.Items.Add(type);
			}
			cbType.SelectedItem = Contents.Text;
			if (Mode == AddEditMode.Edit) {
				Text = "Edit Column";
				btnOK.Text = "Save";
			} else {
				txtName.Text = HelperFunctions.GetNewColumnName(txtName.Text, Press.Game, FullTableName);
			}
			txtName.SelectAll();
		}

		private void btnOK_Click(object sender, EventArgs e) {
			string errorMessage;
			// An edited column may keep its own name.
			if (!HelperFunctions.CanCreateColumn(txtName.Text, Press.Game, FullTableName, txtName.Text != OriginalField, "column", out errorMessage)) {
				MessageBox.Show(errorMessage, "Name Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// btnOK carries no DialogResult, as in NameDialog: under Mono that closes the dialog
				// even when it is reset here, so only an accepted name sets OK.
				return;
			}
			this.DialogResult = DialogResult.OK;
		}
	}
}
