// Stand-in for the outside tooltip control Ai.Control.ToolTip, which no package registry serves:
// a small replacement written from this program's calls (a title and an image per control,
// shown beside the control or the mouse pointer).
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Ai.Control
{
	public enum ToolTipLocation { MousePointer, Top, BottomRight }

	public class ToolTip : System.ComponentModel.Component
	{
		private class Tip { public string Title; public string Text; public Image Image; }

		private readonly Dictionary<System.Windows.Forms.Control, Tip> tips = new Dictionary<System.Windows.Forms.Control, Tip>();
		private Form window;

		/// <summary>Fade time in milliseconds; the stand-in shows and hides at once.</summary>
		public int AnimationSpeed { get; set; }
		public bool EnableAutoClose { get; set; }
		public ToolTipLocation Location { get; set; }

		private Tip TipOf(System.Windows.Forms.Control Control)
		{
			Tip tip;
			if (!tips.TryGetValue(Control, out tip))
				tips[Control] = tip = new Tip();
			return tip;
		}

		public void SetToolTip(System.Windows.Forms.Control Control, string Text) { TipOf(Control).Text = Text; }
		public void SetToolTipTitle(System.Windows.Forms.Control Control, string Title) { TipOf(Control).Title = Title; }
		public void SetToolTipImage(System.Windows.Forms.Control Control, Image Image) { TipOf(Control).Image = Image; }
		public Image GetToolTipImage(System.Windows.Forms.Control Control) { return TipOf(Control).Image; }

		public void show(System.Windows.Forms.Control Control)
		{
			hide();
			Tip tip = TipOf(Control);
			var font = SystemFonts.DefaultFont;
			string text = ((tip.Title ?? "") + "\n" + (tip.Text ?? "")).Trim();
			Size textSize = TextRenderer.MeasureText(text, font);
			Size imageSize = tip.Image != null ? tip.Image.Size : Size.Empty;
			window = new Form {
				FormBorderStyle = FormBorderStyle.None, ShowInTaskbar = false, StartPosition = FormStartPosition.Manual,
				BackColor = SystemColors.Info, TopMost = true,
				ClientSize = new Size(System.Math.Max(textSize.Width, imageSize.Width) + 8, textSize.Height + imageSize.Height + 8)
			};
			window.Paint += (s, e) => {
				TextRenderer.DrawText(e.Graphics, text, font, new Point(4, 4), SystemColors.InfoText);
				if (tip.Image != null)
					e.Graphics.DrawImage(tip.Image, 4, 4 + textSize.Height, imageSize.Width, imageSize.Height);
			};
			Rectangle bounds = Control.RectangleToScreen(Control.ClientRectangle);
			if (Location == ToolTipLocation.Top) // below the control when there is no room above it
				window.Location = new Point(bounds.Left, bounds.Top - window.Height >= Screen.FromControl(Control).WorkingArea.Top ? bounds.Top - window.Height : bounds.Bottom);
			else if (Location == ToolTipLocation.BottomRight)
				window.Location = new Point(bounds.Right, bounds.Bottom);
			else
				window.Location = Cursor.Position + new Size(16, 16);
			window.Show();
		}

		public void hide()
		{
			if (window != null)
				window.Dispose();
			window = null;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				hide();
			base.Dispose(disposing);
		}
	}
}
