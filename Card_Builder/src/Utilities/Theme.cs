/*
 * Color scheme applied to a form and to every control nested below it. Apply does nothing unless
 * Enabled is true. Otherwise it sets the form colors and themes each existing control recursively.
 * It also hooks ControlAdded on the form and on every themed control, so controls added later are
 * themed the same way. Buttons are switched to flat style with the theme's border and state
 * colors, and their colors then follow their Enabled state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Card_Builder.Utilities
{
	public class Theme
	{
		public readonly Color FormBack;
		public readonly Color FormFore;

		public readonly Color ControlBack1;
		public readonly Color ControlBack2;
		public readonly Color ControlFore;

		public readonly Color DisabledBack;
		public readonly Color DisabledFore;

		public readonly Color Border;
		public readonly Color MouseOver;
		public readonly Color MouseDown;
		public readonly Color Checked;

		public readonly bool Enabled;

		public Theme(
			bool Enabled,
			Color FormBackColor, Color FormForeColor,
			Color ControlBackColor1, Color ControlBackColor2, Color ControlForeColor,
			Color DisabledBack, Color DisabledFore,
			Color Border, Color MouseOver, Color MouseDown, Color Checked)
		{
			this.Enabled = Enabled;
			this.FormBack = FormBackColor;
			this.FormFore = FormForeColor;
			this.ControlBack1 = ControlBackColor1;
			this.ControlBack2 = ControlBackColor2;
			this.ControlFore = ControlForeColor;
			this.DisabledBack = DisabledBack;
			this.DisabledFore = DisabledFore;
			this.Border = Border;
			this.MouseOver = MouseOver;
			this.MouseDown = MouseDown;
			this.Checked = Checked;
		}

		/// <summary>
		/// Built with Enabled set to false, so Apply returns at once for this theme.
		/// </summary>
		public static readonly Theme Knight = new Theme( false, Color.FromArgb(255, 45, 45, 48), Color.FromArgb(255, 241, 241, 241), Color.FromArgb(255, 45, 45, 48), Color.FromArgb(255, 40, 40, 44), Color.FromArgb(255, 241, 241, 241), Color.FromArgb(255, 37, 37, 42), Color.FromArgb(255, 128, 128, 128), Color.FromArgb(255, 63, 63, 70), Color.FromArgb(255, 63, 63, 70), Color.FromArgb(255, 27, 27, 28), Color.FromArgb(255, 27, 27, 28));

		public void Apply(Form Form)
		{
			if (!this.Enabled) return;

			Form.BackColor = FormBack;
			Form.ForeColor = FormFore;
			// Hooking the form here and each control in ApplyToControls means a control added
			// anywhere in the tree, at any depth, passes through ApplyToControls.
			Form.ControlAdded += Form_ControlAdded;
			foreach (Control c in Form.Controls)
				ApplyToControls(c);
		}

		private void Form_ControlAdded(object sender, ControlEventArgs e)
		{
			ApplyToControls(e.Control);
		}

		private void ApplyToControls(Control control)
		{
			if (control == null) return;

			control.BackColor = GetBackColor(control);
			control.ForeColor = ControlFore;
			control.ControlAdded += Form_ControlAdded;

			Button btn;
			if ((btn = control as Button) != null)
			{
				btn.FlatStyle = FlatStyle.Flat;
				ApplyToFlatStyle(btn.FlatAppearance);
				btn.EnabledChanged += EnabledChanged;
				// Calling the handler once here sets the colors for the button's current state,
				// since the event fires only on later changes.
				EnabledChanged(btn, EventArgs.Empty);
			}

			ComboBox cb;
			if ((cb = control as ComboBox) != null)
			{
				cb.FlatStyle = FlatStyle.Flat;
			}

			foreach (Control c in control.Controls)
				ApplyToControls(c);
		}

		private Color GetBackColor(Control Control)
		{
			// A MenuStrip gets the second control back color; every other control gets the first.
			if (Control is MenuStrip) return ControlBack2;
			return ControlBack1;
		}

		private void ApplyToFlatStyle(FlatButtonAppearance FlatAppearance)
		{
			FlatAppearance.BorderColor = Border;
			FlatAppearance.CheckedBackColor = Checked;
			FlatAppearance.MouseDownBackColor = MouseDown;
			FlatAppearance.MouseOverBackColor = MouseOver;
		}

		private void EnabledChanged(object sender, EventArgs e)
		{
			Control c = sender as Control;
			// Disabled controls take the disabled colors; enabled ones go back to the colors that
			// ApplyToControls gave them.
			c.BackColor = c.Enabled ? GetBackColor(c) : DisabledBack;
			c.ForeColor = c.Enabled ? ControlFore : DisabledFore;
		}
	}
}
