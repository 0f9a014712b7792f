using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Card_Builder.Card_Metadata;
using Card_Builder.Template_Builder;
using Card_Builder.Utilities;

namespace Card_Builder
{
	/// <summary>
	/// Places one field of a template on the card: its source column, its rectangle (drawn on the
	/// card or typed in card pixels), its alignment, font, colour and image aspect ratio.
	/// </summary>
	public partial class AddField : Form
	{
		public enum AddMode { Add, Edit }

		private readonly PrintingPress Press;
		private readonly string CardTypeTable;
		private readonly PictureBoxParams PictureParams;
		private readonly AddMode Mode;

		/// <summary>
		/// The card's size in pixels at the template's PPI, the unit of the typed rectangle.
		/// </summary>
		private readonly Size CardPx;

		/// <summary>
		/// The field being edited; Content only takes it when OK is accepted.
		/// </summary>
		private FieldContent Field = new FieldContent() { Color = Color.Black, MaintainAspectRatio = true };

		private Point DragStart;
		private bool Dragging;
		private bool ShowingLocation;

		/// <summary>
		/// In: the field to edit (Edit mode). Out: the placed field after OK.
		/// </summary>
		public FieldContent Content { get; set; }

		public AddField(PrintingPress Press, string CardTypeTable, PictureBoxParams PictureParams, AddMode Mode)
		{
			this.Press = Press;
			this.CardTypeTable = CardTypeTable;
			this.PictureParams = PictureParams;
			this.Mode = Mode;
			this.CardPx = new Preset() { CardWidth = PictureParams.WidthIn, CardHeight = PictureParams.HeightIn, CardPpi = PictureParams.PPI }.CardDimensionsPx;
			InitializeComponent();
		}

		private void AddField_Load(object sender, EventArgs e)
		{
			Text = Mode == AddMode.Add ? "Add Field" : "Edit Field";
			pbCard.Image = PictureParams.Image;
			pbCard.Size = PictureParams.Image.Size;

			// The sources are the columns of the card type's full view: its attributes, with each
			// paired-data link expanded into the columns of its table.
			ColumnCollection columns;
			CardTypes.GetFullCardViewQuery(Press.Game, CardTypeTable, false, out columns);
			cbSource.DisplayMember = "DisplayName";
			cbSource.Items.AddRange(columns.Where(c => !c.IsPrimaryKey).ToArray());

			cbHorizontal.DataSource = Enum.GetValues(typeof(ContentPositioningHorizontal));
			cbVertical.DataSource = Enum.GetValues(typeof(ContentPositioningVertical));

			if (Mode == AddMode.Edit && Content != null)
			{
				Field = Content.Duplicate();
				for (int i = 0; i < cbSource.Items.Count; i++)
				{
					if (((ColumnData)cbSource.Items[i]).DisplayName == Field.DisplayName)
						cbSource.SelectedIndex = i;
				}
			}
			if (Field.Font == null)
				Field.Font = Font;
			cbHorizontal.SelectedItem = Field.HorizontalPositioning;
			cbVertical.SelectedItem = Field.VerticalPositioning;
			chkAspectRatio.Checked = Field.MaintainAspectRatio;
			ShowFontAndColor();
			ShowLocation();
		}

		private void ShowFontAndColor()
		{
			btnFont.Text = new FontConverter().ConvertToString(Field.Font);
			pnlColor.BackColor = Field.Color;
		}

		/// <summary>
		/// Writes the field's rectangle, in card pixels, to the number boxes.
		/// </summary>
		private void ShowLocation()
		{
			Rectangle rect = Field.GetContentLocationControl(CardPx.Width, CardPx.Height);
			ShowingLocation = true;
			numX.Value = rect.X;
			numY.Value = rect.Y;
			numWidth.Value = rect.Width;
			numHeight.Value = rect.Height;
			ShowingLocation = false;
			pbCard.Invalidate();
		}

		private void numLocation_ValueChanged(object sender, EventArgs e)
		{
			if (ShowingLocation)
				return;
			Field.SetContentLocationFromControl(CardPx, new Rectangle((int)numX.Value, (int)numY.Value, (int)numWidth.Value, (int)numHeight.Value));
			pbCard.Invalidate();
		}

		private void cbSource_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Font and colour style text, the aspect ratio an image.
			ColumnData column = cbSource.SelectedItem as ColumnData;
			chkAspectRatio.Enabled = column != null && column.IsImageColumn;
			btnFont.Enabled = btnColor.Enabled = column == null || !column.IsImageColumn;
		}

		#region Drawing

		/// <summary>
		/// Keeps a point of the drag on the card.
		/// </summary>
		private Point ClampToCard(Point Location)
		{
			return HelperFunctions.Max(HelperFunctions.Min(Location, new Point(pbCard.Width, pbCard.Height)), Point.Empty);
		}

		private void pbCard_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
				return;
			Dragging = true;
			DragStart = ClampToCard(e.Location);
		}

		private void pbCard_MouseMove(object sender, MouseEventArgs e)
		{
			if (!Dragging)
				return;
			Point end = ClampToCard(e.Location);
			Point topLeft = HelperFunctions.Min(DragStart, end);
			Point bottomRight = HelperFunctions.Max(DragStart, end);
			Field.SetContentLocationFromControl(pbCard.Size, new Rectangle(topLeft.X, topLeft.Y, bottomRight.X - topLeft.X, bottomRight.Y - topLeft.Y));
			ShowLocation();
		}

		private void pbCard_MouseUp(object sender, MouseEventArgs e)
		{
			Dragging = false;
		}

		private void pbCard_Paint(object sender, PaintEventArgs e)
		{
			e.Graphics.DrawRectangle(Pens.Red, Field.GetContentLocationControl(pbCard.Width, pbCard.Height));
		}

		#endregion

		private void btnFont_Click(object sender, EventArgs e)
		{
			fontDialog.Font = Field.Font;
			if (fontDialog.ShowDialog(this) == DialogResult.OK)
			{
				Field.Font = fontDialog.Font;
				ShowFontAndColor();
			}
		}

		private void btnColor_Click(object sender, EventArgs e)
		{
			colorDialog.Color = Field.Color;
			if (colorDialog.ShowDialog(this) == DialogResult.OK)
			{
				Field.Color = colorDialog.Color;
				ShowFontAndColor();
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			ColumnData column = cbSource.SelectedItem as ColumnData;
			if (column == null)
			{
				MessageBox.Show("Cannot place the field; no source column was selected.", "Field Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			if (numWidth.Value <= 0 || numHeight.Value <= 0)
			{
				MessageBox.Show("Cannot place the field; draw its rectangle on the card or type its size.", "Field Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			Field.CTPairColumnName = column.CTPairColumnName;
			Field.SourceTable = column.SourceTable;
			Field.SourceColumn = column.FullColumnName;
			Field.HorizontalPositioning = (ContentPositioningHorizontal)cbHorizontal.SelectedItem;
			Field.VerticalPositioning = (ContentPositioningVertical)cbVertical.SelectedItem;
			Field.MaintainAspectRatio = chkAspectRatio.Checked;
			Content = Field;
			// Set here and not on btnOK, as in AddTemplate.
			DialogResult = DialogResult.OK;
		}
	}
}
