using System;
using System.Linq;
using System.Windows.Forms;

namespace Card_Builder.Utilities
{
	public class ComboBoxPersist : ControlPersist
	{
		ComboBox cb;

		private int SelectedIndex;
		object selectedValue;

		public static ComboBoxPersist Get(ComboBox cb)
		{
			return new ComboBoxPersist(cb);
		}

		public ComboBoxPersist(ComboBox cb)
		{
			this.cb = cb;
			this.SelectedIndex = cb.SelectedIndex;
			if (this.SelectedIndex >= 0)
				this.selectedValue = cb.SelectedValue;
		}

		public override void Restore()
		{
			// The saved value is selected again where it is now. When it is gone, the saved index is
			// clamped into the current item range; with no items the index becomes -1, which clears
			// the selection.
			int idx = cb.Items.Cast<object>().Select(item => ValueOf(cb, item)).ToList().IndexOf(selectedValue);
			if (idx < 0)
			{
				idx = Math.Min(SelectedIndex, cb.Items.Count - 1);
				idx = Math.Max(-1, idx);
			}
			cb.SelectedIndex = idx;
		}
	}
}
