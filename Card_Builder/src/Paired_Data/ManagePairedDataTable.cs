/*
 * Lists the names in PairedData's meta table, read from its key column in sorted order, and passes
 * each list action to PairedData's table methods along with the main window.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Card_Builder.Paired_Data {
	/// <summary>
	/// The "Manage Tables" dialog: every paired data table, through PairedData's table statics.
	/// </summary>
	public class ManagePairedDataTable : ManageList {
		public ManagePairedDataTable(PrintingPress Press)
			: base(Press) {
			Text = "Manage Tables";
		}

		protected override IEnumerable<string> GetItems() {
			// Both names are wrapped with AddTableBrackets before they go into the SQL. Each row's
			// key value is cast to string.
			return Press.Game.ExecuteTable("SELECT " + HelperFunctions.AddTableBrackets(PairedData.KeyColumn) + " FROM " + HelperFunctions.AddTableBrackets(PairedData.MetaTableName) + " ORDER BY " + HelperFunctions.AddTableBrackets(PairedData.KeyColumn))
				.Rows.Cast<DataRow>().Select(r => (string)r[PairedData.KeyColumn]);
		}

		protected override bool AddItem(out string Created) {
			return PairedData.CreateTable(Press, this, out Created);
		}

		protected override bool RenameItem(ref string Item) {
			return PairedData.RenameTable(Press, this, ref Item);
		}

		protected override bool DuplicateItems(ICollection<string> Items) {
			IEnumerable<string> Created;
			// The names of the copies are dropped here; ManageList reselects the originals
			// instead.
			return PairedData.DuplicateTables(Press, Items, out Created);
		}

		protected override bool DeleteItems(ICollection<string> Items) {
			return PairedData.DeleteTables(Press, Items);
		}
	}
}
