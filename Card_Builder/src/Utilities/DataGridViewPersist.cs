using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Card_Builder.Utilities
{
	/// <summary>
	/// Keeps a grid's selected rows and scroll position across a rebind. Rows are found again by
	/// their hidden "ID" column when the grid has one, else by their indices. Key (a column name
	/// or index) is the visible column that takes the current cell.
	/// </summary>
	public class DataGridViewPersist : ControlPersist
	{
		private const string IDColumn = "ID";

		private DataGridView dgv;
		private object key;
		private List<object> selected = new List<object>();
		private object current;
		private int firstDisplayed;

		public DataGridViewPersist(DataGridView dgv, object Key)
		{
			this.dgv = dgv;
			this.key = Key;
			firstDisplayed = dgv.FirstDisplayedScrollingRowIndex;
			foreach (DataGridViewRow row in dgv.SelectedRows)
				selected.Add(RowIdentity(row));
			if (dgv.CurrentRow != null)
				current = RowIdentity(dgv.CurrentRow);
		}

		private object RowIdentity(DataGridViewRow Row)
		{
			return dgv.Columns.Contains(IDColumn) ? Row.Cells[IDColumn].Value : Row.Index;
		}

		public override void Restore()
		{
			if (dgv.Rows.Count == 0)
				return;
			if (firstDisplayed >= 0 && firstDisplayed < dgv.Rows.Count)
				dgv.FirstDisplayedScrollingRowIndex = firstDisplayed;
			var rows = dgv.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).ToList();
			var currentRow = rows.FirstOrDefault(r => object.Equals(current, RowIdentity(r)));
			bool keyExists = key is int ? (int)key < dgv.Columns.Count : key != null && dgv.Columns.Contains(Convert.ToString(key));
			if (currentRow != null && keyExists)
				dgv.CurrentCell = key is int ? currentRow.Cells[(int)key] : currentRow.Cells[Convert.ToString(key)];
			if (selected.Count == 0)
				return;
			dgv.ClearSelection();
			foreach (var row in rows)
				if (selected.Any(s => object.Equals(s, RowIdentity(row))))
					row.Selected = true;
		}
	}
}
