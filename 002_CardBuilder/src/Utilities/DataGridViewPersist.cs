using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Card_Builder.Utilities
{
	/// <summary>
	/// Keeps a grid's selected rows and scroll position across a rebind. With a key column the
	/// rows are found again by that column's values, else by their indices.
	/// </summary>
	public class DataGridViewPersist : ControlPersist
	{
		private DataGridView dgv;
		private object key;
		private List<object> selected = new List<object>();
		private int firstDisplayed;

		public DataGridViewPersist(DataGridView dgv, object Key)
		{
			this.dgv = dgv;
			this.key = Key;
			firstDisplayed = dgv.FirstDisplayedScrollingRowIndex;
			foreach (DataGridViewRow row in dgv.SelectedRows)
				selected.Add(RowKey(row));
		}

		private object RowKey(DataGridViewRow Row)
		{
			if (key == null)
				return Row.Index;
			var cell = key is int ? Row.Cells[(int)key] : Row.Cells[Convert.ToString(key)];
			return cell.Value;
		}

		public override void Restore()
		{
			if (dgv.Rows.Count == 0 || (key != null && dgv.Columns.Count <= (key is int ? (int)key : 0)) || (key is string && !dgv.Columns.Contains((string)key)))
				return;
			if (firstDisplayed >= 0 && firstDisplayed < dgv.Rows.Count)
				dgv.FirstDisplayedScrollingRowIndex = firstDisplayed;
			if (selected.Count == 0)
				return;
			dgv.ClearSelection();
			foreach (DataGridViewRow row in dgv.Rows)
				if (!row.IsNewRow && selected.Any(s => object.Equals(s, RowKey(row))))
					row.Selected = true;
		}
	}
}
