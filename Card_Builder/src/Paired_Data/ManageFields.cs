/*
 * Lists the extra columns of one paired data table in a ManageList dialog. Each override turns one
 * list action of the base dialog into a PairedData call for the table named in the constructor.
 */
using System.Collections.Generic;
using System.Linq;

namespace Card_Builder.Paired_Data {
	/// <summary>
	/// The "Manage Columns" dialog of one paired data table: its fields (not ID and Name), through
	/// PairedData's field statics.
	/// </summary>
	public class ManageFields : ManageList {
		private readonly string UserFriendlyTableName;

		public ManageFields(PrintingPress Press, string UserFriendlyTableName)
			: base(Press) {
			this.UserFriendlyTableName = UserFriendlyTableName;
			Text = "Manage Columns - " + UserFriendlyTableName;
			btnRename.Text = "Edit";
		}

		protected override IEnumerable<string> GetItems() {
			// The primary key and the key column are filtered out, so neither ever appears as an
			// item to edit or delete.
			return Press.Game.ExecuteColumnData(PairedData.GetFullTableName(UserFriendlyTableName))
				.Where(c => !c.IsPrimaryKey && c.DisplayName != PairedData.KeyColumn).Select(c => c.DisplayName);
		}

		protected override bool AddItem(out string Created) {
			return PairedData.AddField(Press, this, UserFriendlyTableName, out Created);
		}

		protected override bool RenameItem(ref string Item) {
			return PairedData.EditField(Press, this, UserFriendlyTableName, ref Item);
		}

		protected override bool DuplicateItems(ICollection<string> Items) {
			// Duplicating takes the full table name, while adding, editing and deleting take the
			// user-friendly name.
			return PairedData.DuplicateFields(Press, PairedData.GetFullTableName(UserFriendlyTableName), Items);
		}

		protected override bool DeleteItems(ICollection<string> Items) {
			return PairedData.DeleteColumn(Press, UserFriendlyTableName, Items);
		}
	}
}
