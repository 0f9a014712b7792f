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
					this.SelectedIndices.Add(i);
			this.lastCount = lb.Items.Count;
		}

		public override void Restore()
		{
			// The saved indices are reapplied only when the item count is unchanged. Otherwise
			// they could point at different rows, so the selection is left as it is.
			if (lastCount == lb.Items.Count)
			{
				lb.ClearSelected();
				foreach (int i in SelectedIndices)
					lb.SelectedIndices.Add(i);
			}
		}
	}
}
