using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Card_Builder.Paired_Data {
	/// <summary>
	/// The grid of PairedData, mending Mono's new row of a grid bound to a DataTable: entering it
	/// adds a row through CurrencyManager.AddNew, whose position change re-enters
	/// SetCurrentCellAddressCore while the removed placeholder row is still current; that cancels
	/// the added row and adds others, and what is typed is lost (mono/mono#12017). Under Mono the
	/// placeholder row stays a placeholder until an edit begins in it; the row is then added to
	/// the table (under a free name, and saved like any added row) and the edit goes to it.
	/// </summary>
	public class PairedDataGridView : DataGridView {
		static readonly bool IsMono = Type.GetType("Mono.Runtime") != null;
		private MouseButtons PressedButton;

		protected override void OnMouseDown(MouseEventArgs e) {
			PressedButton = e.Button;
			base.OnMouseDown(e);
		}

		/// <summary>
		/// Mono raises CellClick, and sorts on a header click, for every mouse button; .NET for the
		/// left one only: a right click opens the cell's menu.
		/// </summary>
		protected override void OnCellClick(DataGridViewCellEventArgs e) {
			if (!IsMono || PressedButton == MouseButtons.Left) {
				base.OnCellClick(e);
			}
		}

		protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e) {
			if (!IsMono || e.Button == MouseButtons.Left) {
				base.OnColumnHeaderMouseClick(e);
			}
		}

		/// <summary>
		/// Mono's CurrencyManager begins an edit of the first row when it binds (or gets its first
		/// row), so a change to that row would wait until the row is left, and be lost if the grid
		/// is bound again before.
		/// </summary>
		protected override void OnCellValueChanged(DataGridViewCellEventArgs e) {
			base.OnCellValueChanged(e);
			if (IsMono && DataSource != null) {
				BindingContext[DataSource, DataMember].EndCurrentEdit();
			}
		}

		protected override void OnUserAddedRow(DataGridViewRowEventArgs e) {
			if (!IsMono || !(DataSource is DataTable)) {
				base.OnUserAddedRow(e);
			} else if (CurrentCell.RowIndex != NewRowIndex) {
				// Entering the placeholder moved the binding position, and with it the current
				// cell, back to the last row.
				CurrentCell = this[CurrentCell.ColumnIndex, NewRowIndex];
			}
		}

		/// <summary>
		/// Mono's DataGridView shows no menu of a column or of its header, where .NET shows the one
		/// the right-clicked cell inherits. Nor does it raise CellMouseEnter for a header cell (and
		/// fails to), which tells the menu's handlers the column; the column's first cell does.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp(e);
			HitTestInfo Hit = HitTest(e.X, e.Y);
			if (IsMono && e.Button == MouseButtons.Right && Hit.ColumnIndex >= 0) {
				ContextMenuStrip Menu = (Hit.RowIndex < 0) ? Columns[Hit.ColumnIndex].HeaderCell.ContextMenuStrip : Columns[Hit.ColumnIndex].ContextMenuStrip;
				if (Hit.RowIndex < 0) {
					OnCellMouseEnter(new DataGridViewCellEventArgs(Hit.ColumnIndex, 0));
					OnCellMouseLeave(new DataGridViewCellEventArgs(Hit.ColumnIndex, 0));
				}
				if (Menu != null) {
					Menu.Show(this, e.Location);
				}
			}
		}

		public override bool BeginEdit(bool selectAll) {
			DataTable Table = DataSource as DataTable;
			if (IsMono && Table != null && CurrentCell != null && CurrentCell.RowIndex == NewRowIndex) {
				int Column = CurrentCell.ColumnIndex;
				DataRow Row = Table.NewRow();
				Row[PairedData.KeyColumn] = HelperFunctions.GetDuplicateName(PairedData.KeyColumn, Table.Rows.Cast<DataRow>().Select(r => Convert.ToString(r[PairedData.KeyColumn])));
				// Dropping the placeholder row first keeps the added row before it.
				AllowUserToAddRows = false;
				Table.Rows.Add(Row);
				AllowUserToAddRows = true;
				// A sorted grid may not show the added row last.
				CurrentCell = Rows.Cast<DataGridViewRow>().First(r => r.DataBoundItem is DataRowView && ((DataRowView)r.DataBoundItem).Row == Row).Cells[Column];
			}
			return base.BeginEdit(selectAll);
		}
	}
}
