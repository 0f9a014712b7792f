using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Card_Builder.Card_Data;
using Card_Builder.Card_Metadata;
using Card_Builder.Template_Builder;

namespace Card_Builder.Utilities
{
	/// <summary>
	/// The grid of the cards of one card type, as the Card Data and Deck Editor windows show it:
	/// the full card view with a hidden ID column, image cells shown as an icon and hover previews.
	/// </summary>
	public class CardDataViewer : UserControl
	{
		private readonly DataGridView dgv = new Grid();
		private string loadedCardType;

		/// <summary>
		/// Mono's grid makes a right-clicked cell current, which selects its row alone, before it
		/// raises CellMouseDown. .NET leaves the selection to the handler, and CardData keeps a
		/// selection the click falls in, so that its menu acts on every selected card.
		/// </summary>
		private class Grid : DataGridView
		{
			protected override void OnMouseDown(MouseEventArgs e)
			{
				HitTestInfo hit = HitTest(e.X, e.Y);
				if (e.Button != MouseButtons.Right || hit.Type != DataGridViewHitTestType.Cell)
				{
					base.OnMouseDown(e);
					return;
				}
				Rectangle cell = GetCellDisplayRectangle(hit.ColumnIndex, hit.RowIndex, false);
				OnCellMouseDown(new DataGridViewCellMouseEventArgs(hit.ColumnIndex, hit.RowIndex, e.X - cell.X, e.Y - cell.Y, e));
			}
		}

		public CardDataViewer()
		{
			dgv.Dock = DockStyle.Fill;
			Controls.Add(dgv);
		}

		/// <summary>
		/// Loads the card view of the card type. Reloading the same type keeps the selected cards.
		/// </summary>
		public void Refresh(GameData Game, string UserFriendlyCardTypeName, Func<Preset> GetTemplate)
		{
			using (UserFriendlyCardTypeName == loadedCardType ? ControlPersist.Get(dgv, CardTypes.IDColumn) : null)
			{
				CardData.InitializeCardViewTable(Game, UserFriendlyCardTypeName, dgv, GetTemplate);
			}
			loadedCardType = UserFriendlyCardTypeName;
		}

		public void Clear()
		{
			CardData.ClearCardViewTable(dgv);
			loadedCardType = null;
		}

		public bool HasColumns
		{
			get { return dgv.Columns.Count > 0; }
		}

		public void SelectCardRowByID(int CardID)
		{
			SelectCardRowByID(new int[] { CardID });
		}

		public void SelectCardRowByID(IEnumerable<int> CardIDs)
		{
			SelectRows(dgv.Rows.Cast<DataGridViewRow>().Where(r => CardIDs.Contains(Convert.ToInt32(r.Cells[CardTypes.IDColumn].Value))), true);
		}

		/// <summary>
		/// An index outside the rows (-1 when none remain) only clears the selection.
		/// </summary>
		public void SelectCardRowByIndex(int Index, bool ScrollIntoView)
		{
			SelectRows(dgv.Rows.Cast<DataGridViewRow>().Where(r => r.Index == Index), ScrollIntoView);
		}

		/// <summary>
		/// The first row becomes the current one (which scrolls it into view) before the selection
		/// is set, since moving the current cell selects its row alone.
		/// </summary>
		private void SelectRows(IEnumerable<DataGridViewRow> Rows, bool ScrollIntoView)
		{
			List<DataGridViewRow> rows = Rows.ToList();
			if (ScrollIntoView && rows.Count > 0)
			{
				DataGridViewCell cell = rows[0].Cells.Cast<DataGridViewCell>().FirstOrDefault(c => c.Visible);
				if (cell != null)
					dgv.CurrentCell = cell;
			}
			dgv.ClearSelection();
			foreach (DataGridViewRow row in rows)
				row.Selected = true;
		}

		public DataGridViewSelectedRowCollection SelectedRows
		{
			get { return dgv.SelectedRows; }
		}

		public DataGridViewRowCollection Rows
		{
			get { return dgv.Rows; }
		}

		public DataGridViewColumnCollection Columns
		{
			get { return dgv.Columns; }
		}

		public DataGridViewCell this[int ColumnIndex, int RowIndex]
		{
			get { return dgv[ColumnIndex, RowIndex]; }
		}

		public void ClearSelection()
		{
			dgv.ClearSelection();
		}

		public event EventHandler SelectionChanged
		{
			add { dgv.SelectionChanged += value; }
			remove { dgv.SelectionChanged -= value; }
		}

		public event DataGridViewCellMouseEventHandler CellMouseDoubleClick
		{
			add { dgv.CellMouseDoubleClick += value; }
			remove { dgv.CellMouseDoubleClick -= value; }
		}

		public event DataGridViewCellMouseEventHandler CellMouseDown
		{
			add { dgv.CellMouseDown += value; }
			remove { dgv.CellMouseDown -= value; }
		}
	}
}
