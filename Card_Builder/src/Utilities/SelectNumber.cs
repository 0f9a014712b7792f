using System.Windows.Forms;

namespace Card_Builder.Utilities
{
	/// <summary>
	/// Asks for a whole number from Minimum to Maximum; Value holds it after OK.
	/// </summary>
	public partial class SelectNumber : Form
	{
		public int Value { get { return (int)nudValue.Value; } }

		public SelectNumber(string Title, int Minimum, int Maximum)
		{
			InitializeComponent();
			this.Text = Title;
			nudValue.Minimum = Minimum;
			nudValue.Maximum = Maximum;
			nudValue.Value = Minimum;
			nudValue.Select(0, nudValue.Text.Length);
		}
	}
}
