/*
 * Fills a list box with the subclass's names and enables the buttons from how many are selected.
 * After an action reports success, the list is rebuilt and the names to keep in view are selected
 * again. Add and rename select the name they return, duplicate selects the originals, and delete
 * selects nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Card_Builder.Paired_Data {
	/// <summary>
	/// A list of named items with add, rename, duplicate and delete buttons. Each button runs the
	/// subclass's action on the selected names, then the list is read again.
	/// </summary>
	public abstract partial class ManageList : Form {
		protected readonly PrintingPress Press;

		protected ManageList(PrintingPress Press) {
			this.Press = Press;
			InitializeComponent();
		}

		protected abstract IEnumerable<string> GetItems();
		protected abstract bool AddItem(out string Created);
		protected abstract bool RenameItem(ref string Item);
		protected abstract bool DuplicateItems(ICollection<string> Items);
		protected abstract bool DeleteItems(ICollection<string> Items);

		/// <summary>
		/// This is a new list, so it stays valid after RefreshList clears the list box;
		/// btnDuplicate_Click relies on that when it reselects.
		/// </summary>
		private List<string> SelectedItems {
			get { return lbxItems.SelectedItems.Cast<string>().ToList(); }
		}

		/// <summary>
		/// Reads the list again and selects the given names.
		/// </summary>
		private void RefreshList(IEnumerable<string> Select) {
			lbxItems.BeginUpdate();
			lbxItems.Items.Clear();
			lbxItems.Items.AddRange(GetItems().ToArray());
			// Names missing from the new list, such as deleted ones, get an IndexOf of -1 and are
			// skipped.
			foreach (string item in Select) {
				int Index = lbxItems.Items.IndexOf(item);
				if (Index >= 0) {
					lbxItems.SetSelected(Index, true);
				}
			}
			lbxItems.EndUpdate();
			// Called directly so the button states match the selection just set.
			lbxItems_SelectedIndexChanged(lbxItems, EventArgs.Empty);
		}

		private void ManageList_Load(object sender, EventArgs e) {
			RefreshList(new string[0]);
		}

		private void lbxItems_SelectedIndexChanged(object sender, EventArgs e) {
			// For example, two selected names disable Rename but keep Duplicate and Delete
			// enabled.
			btnRename.Enabled = lbxItems.SelectedItems.Count == 1;
			btnDuplicate.Enabled = btnDelete.Enabled = lbxItems.SelectedItems.Count > 0;
		}

		private void btnAdd_Click(object sender, EventArgs e) {
			string Created;
			if (AddItem(out Created)) {
				RefreshList(new string[] { Created });
			}
		}

		private void btnRename_Click(object sender, EventArgs e) {
			string Item = SelectedItems.FirstOrDefault();
			// Item is null when nothing is selected. RenameItem may replace Item with the new
			// name, which is then selected.
			if (Item != null && RenameItem(ref Item)) {
				RefreshList(new string[] { Item });
			}
		}

		private void btnDuplicate_Click(object sender, EventArgs e) {
			var Items = SelectedItems;
			if (DuplicateItems(Items)) {
				RefreshList(Items);
			}
		}

		private void btnDelete_Click(object sender, EventArgs e) {
			if (DeleteItems(SelectedItems)) {
				RefreshList(new string[0]);
			}
		}
	}
}
