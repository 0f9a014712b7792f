using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Card_Builder.Utilities
{
	/// <summary>
	/// Snapshots a list control before its data source is replaced and restores it on Dispose:
	/// using (ControlPersist.Get(control, key)) { ...rebind... }
	/// </summary>
	public abstract class ControlPersist : IDisposable
	{
		/// <summary>
		/// Key is only used for grids: the column (name or index) whose values find the selected
		/// rows again after the rebind.
		/// </summary>
		public static ControlPersist Get(Control Control, object Key = null)
		{
			if (Control is ComboBox)
				return ComboBoxPersist.Get((ComboBox)Control);
			if (Control is ListBox)
				return ListBoxPersist.Get((ListBox)Control);
			if (Control is DataGridView)
				return new DataGridViewPersist((DataGridView)Control, Key);
			throw new ArgumentException("No persister for " + Control.GetType().Name);
		}

		public abstract void Restore();

		/// <summary>
		/// The item's value under the list's ValueMember, or the item itself when it has none.
		/// </summary>
		protected static object ValueOf(ListControl List, object Item)
		{
			PropertyDescriptor property = TypeDescriptor.GetProperties(Item).Find(List.ValueMember, true);
			return property == null ? Item : property.GetValue(Item);
		}

		public void Dispose()
		{
			Restore();
		}
	}
}
