/*
 * A NameDialog for paired data tables, built on the paired data meta table and its key column.
 */
using Card_Builder.Utilities;

namespace Card_Builder.Paired_Data {
	public class AddPairedDataTable : NameDialog {
		public string NewTableName { get { return AcceptedName; } }

		public AddPairedDataTable(PrintingPress Press)
			: base(Press, PairedData.MetaTableName, PairedData.KeyColumn, "table", "Add Table", "Table") {
		}

		/// <summary>
		/// Protected, so only a derived dialog uses it; it passes CurrentName on and titles the
		/// form Rename Table.
		/// </summary>
		protected AddPairedDataTable(PrintingPress Press, string CurrentName)
			: base(Press, PairedData.MetaTableName, PairedData.KeyColumn, "table", "Rename Table", "Table", CurrentName) {
		}
	}
}
