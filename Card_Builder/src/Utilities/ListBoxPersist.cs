using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Card_Builder.Utilities
{
	public class ListBoxPersist : ControlPersist
	{
		private ListBox lb;
		private List<int> SelectedIndices;
		private List<object> SelectedValues = new List<object>();
		private int lastCount;

		public static ListBoxPersist Get(ListBox lb)
		{
			return new ListBoxPersist(lb);
		}

		public ListBoxPersist(ListBox lb)
		{
			this.lb = lb;
			this.SelectedIndices = new List<int>();
			if (lb.SelectedIndices != null)
				foreach (int i in lb.SelectedIndices)
				{
					this.SelectedIndices.Add(i);
					this.SelectedValues.Add(ValueOf(lb, lb.Items[i]));
				}
			this.lastCount = lb.Items.Count;
		}

		public override void Restore()
		{
			// The selected items are found again by their values, wherever the rebind sorted them.
			// When none is found, the saved indices are reapplied only when the item count is
			// unchanged. Otherwise they could point at different rows, so the selection is left as it is.
			var found = Enumerable.Range(0, lb.Items.Count).Where(i => SelectedValues.Contains(ValueOf(lb, lb.Items[i]))).ToList();
			if (found.Count > 0 || lastCount == lb.Items.Count)
			{
				lb.ClearSelection();
				foreach (int i in found.Count > 0 ? found : SelectedIndices)
					lb.SelectedIndices.Add(i);
			}
		}
	}
}
