using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Card_Builder.Card_Metadata;
using Card_Builder.Paired_Data;
using Card_Builder.Template_Builder;
using Card_Builder.Utilities;

namespace Card_Builder.Card_Data
{
	/// <summary>
	/// The card editor: one input per attribute of the card type, in the order the card grid shows
	/// them. Text attributes get a text box, image attributes a picture with Browse and Clear, and
	/// attributes linked to paired data a choice among that table's rows by name.
	/// </summary>
	public partial class AddCard : Form
	{
		private const string NoPairedRow = "(none)";

		private readonly PrintingPress Press;
		private readonly List<string> columns = new List<string>();
		// Each attribute's input is read and filled through these, by attribute name.
		private readonly Dictionary<string, Func<object>> getters = new Dictionary<string, Func<object>>();
		private readonly Dictionary<string, Action<object>> setters = new Dictionary<string, Action<object>>();

		/// <summary>
		/// The attributes to write, without the ID.
		/// </summary>
		public ICollection<string> Columns
		{
			get { return columns; }
		}

		/// <summary>
		/// The card being edited: fills every input from its values.
		/// </summary>
		public DataRow PreFilledRow
		{
			set
			{
				foreach (string column in columns)
					setters[column](value[column]);
			}
		}

		public AddCard(PrintingPress Press, Preset Template, string UserFriendlyTableName, int TableID, AddEditMode Mode)
		{
			this.Press = Press;
			InitializeComponent();
			if (Mode == AddEditMode.Edit)
				Text = "Edit Card";

			ColumnCollection view;
			CardTypes.GetFullCardViewQuery(Press.Game, UserFriendlyTableName, true, out view);
			List<string> order = view.Select(c => c.CTPairColumnName ?? c.DisplayName).Distinct().ToList();
			Dictionary<string, string> pairedTables = CardTypes.GetRelationshipsFieldToPairedData(Press, UserFriendlyTableName, false);
			IEnumerable<ColumnData> attributes = Press.Game.ExecuteColumnData(CardTypes.GetFullTableName(UserFriendlyTableName, false))
				.OrderBy(c => order.Contains(c.DisplayName) ? order.IndexOf(c.DisplayName) : order.Count);
			foreach (ColumnData attribute in attributes)
			{
				string name = attribute.DisplayName;
				if (name == CardTypes.IDColumn)
					continue;
				if (pairedTables.ContainsKey(name))
					AddPairedDataInput(name, pairedTables[name]);
				else if (attribute.IsImageColumn)
					AddImageInput(name);
				else
					AddTextInput(name);
				columns.Add(name);
				// A new card starts from each attribute's default.
				setters[name](attribute.DefaultValue);
			}
		}

		/// <summary>
		/// The value to store for the attribute: text, image bytes, or the linked row's ID (DBNull
		/// for none).
		/// </summary>
		public object GetData(string ColumnName)
		{
			return getters[ColumnName]();
		}

		private void AddRow(string Attribute, Control Input)
		{
			Input.Name = Attribute;
			tlpFields.Controls.Add(new Label { Text = Attribute + ":", AutoSize = true, Anchor = AnchorStyles.Left }, 0, tlpFields.RowCount);
			tlpFields.Controls.Add(Input, 1, tlpFields.RowCount);
			tlpFields.RowCount++;
		}

		private void AddTextInput(string Attribute)
		{
			TextBox tb = new TextBox { Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Vertical, Height = 48, Anchor = AnchorStyles.Left | AnchorStyles.Right };
			AddRow(Attribute, tb);
			getters[Attribute] = () => tb.Text;
			setters[Attribute] = value => tb.Text = Convert.ToString(value);
		}

		private void AddImageInput(string Attribute)
		{
			PictureBox pb = new PictureBox { Size = new Size(96, 96), SizeMode = PictureBoxSizeMode.Zoom, BorderStyle = BorderStyle.FixedSingle };
			Button browse = new Button { Text = "Browse...", AutoSize = true };
			Button clear = new Button { Text = "Clear", AutoSize = true };
			FlowLayoutPanel panel = new FlowLayoutPanel { AutoSize = true, WrapContents = false };
			panel.Controls.AddRange(new Control[] { pb, browse, clear });
			AddRow(Attribute, panel);

			byte[] data = null;
			Action<object> set = value =>
			{
				Image old = pb.Image;
				pb.Image = value is byte[] ? CardData.GetImageFromBytes((byte[])value, pb.Width) : null;
				data = value as byte[];
				if (old != null)
					old.Dispose();
			};
			browse.Click += delegate
			{
				string file = HelperFunctions.GetImageFilenameFromUser(this);
				byte[] bytes = file == null ? null : HelperFunctions.GetFileBytes(file, true);
				try
				{
					if (bytes != null)
						set(bytes);
				}
				catch (ArgumentException)
				{
					MessageBox.Show(this, "Cannot upload image; the file is not an image.", "Upload Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			};
			clear.Click += delegate { set(null); };
			getters[Attribute] = () => data;
			setters[Attribute] = set;
		}

		private void AddPairedDataInput(string Attribute, string UserFriendlyPairedTable)
		{
			ComboBox cb = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Anchor = AnchorStyles.Left | AnchorStyles.Right };
			// Added before binding, so the box has the form's binding context and lists the rows at
			// once.
			AddRow(Attribute, cb);
			DataTable rows = Press.Game.ExecuteTable(
				"SELECT " + HelperFunctions.AddTableBrackets(PairedData.IDColumn) +
				", " + HelperFunctions.AddTableBrackets(PairedData.KeyColumn) +
				" FROM " + PairedData.GetFullTableName(UserFriendlyPairedTable) +
				" ORDER BY " + HelperFunctions.AddTableBrackets(PairedData.KeyColumn),
				// The "(none)" entry has no ID, so the ID column must take a null.
				table =>
				{
					table.Columns[PairedData.IDColumn].AutoIncrement = false;
					table.Columns[PairedData.IDColumn].AllowDBNull = true;
				}
			);
			DataRow none = rows.NewRow();
			none[PairedData.KeyColumn] = NoPairedRow;
			rows.Rows.InsertAt(none, 0);
			cb.DisplayMember = PairedData.KeyColumn;
			cb.ValueMember = PairedData.IDColumn;
			cb.DataSource = rows;
			getters[Attribute] = () => cb.SelectedValue;
			// A value matching no row (NULL, or a deleted row) shows as "(none)".
			setters[Attribute] = value => cb.SelectedIndex = Math.Max(0, rows.Rows.IndexOf(
				rows.Rows.Cast<DataRow>().FirstOrDefault(r => r != none && Convert.ToString(r[PairedData.IDColumn]) == Convert.ToString(value))
			));
		}
	}
}
