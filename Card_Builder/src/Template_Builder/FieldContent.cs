/*
 * Describes one field placed on a template: which table and column supply its content, how it is
 * aligned, and its font, color and position. The position is kept as fractions of the drawing
 * surface. Multiplying by a surface's size maps the same field onto a preview control or onto a
 * full-size image. Write and Read form a binary round trip that must keep the same field order.
 * Duplicate copies every setting into a new instance and shares the same Font object.
 */
using System.Drawing;
using System.IO;

namespace Card_Builder.Template_Builder
{
	public class FieldContent
	{
		/// <summary>
		/// Joins the pair column name and the source column with a space. When the pair name is
		/// null, empty or whitespace, the source column is used alone. For example, "Front" and
		/// "Title" give "Front Title".
		/// </summary>
		public string DisplayName { get { return (!string.IsNullOrWhiteSpace(CTPairColumnName) ? CTPairColumnName + " " : "") + this.SourceColumn; } }
		public string CTPairColumnName { get; set; }
		public string SourceTable { get; set; }
		public string SourceColumn { get; set; }
		public string ColumnName { get { return HelperFunctions.AddTableBrackets(this.SourceTable) + "." + HelperFunctions.AddTableBrackets(this.SourceColumn); } }
		public ContentPositioningHorizontal HorizontalPositioning { get; set; }
		public ContentPositioningVertical VerticalPositioning { get; set; }

		public bool MaintainAspectRatio { get; set; }

		public Font Font { get; set; }
		public Color Color { get; set; }

		/// <summary>
		/// Holds X, Y, width and height as fractions of the surface size. It is set only through
		/// the two Set methods, Read or Duplicate.
		/// </summary>
		public RectangleF ContentLocation { get; private set; }

		public Rectangle GetContentLocationControl(int PictureBoxWidth, int PictureBoxHeight)
		{
			return new Rectangle(
				HelperFunctions.Round(this.ContentLocation.X * PictureBoxWidth),
				HelperFunctions.Round(this.ContentLocation.Y * PictureBoxHeight),
				HelperFunctions.Round(this.ContentLocation.Width * PictureBoxWidth),
				HelperFunctions.Round(this.ContentLocation.Height * PictureBoxHeight));
		}
		public Rectangle GetContentLocationImage(Image Image)
		{
			return new Rectangle(
				HelperFunctions.Round(this.ContentLocation.X * Image.Width),
				HelperFunctions.Round(this.ContentLocation.Y * Image.Height),
				HelperFunctions.Round(this.ContentLocation.Width * Image.Width),
				HelperFunctions.Round(this.ContentLocation.Height * Image.Height));
		}

		public void SetContentLocation(RectangleF ContentLocation)
		{
			this.ContentLocation = ContentLocation;
		}

		public void SetContentLocationFromControl(Size ControlDimensions, Rectangle ContentLocationControl)
		{
			// Each pixel value is divided by the matching control dimension. For example, a
			// 50,75,100,150 box on a 200x300 control gives 0.25,0.25,0.5,0.5.
			// GetContentLocationImage on an 800x1200 image then yields 200,300,400,600.
			this.ContentLocation = new RectangleF(
				(float)ContentLocationControl.X / ControlDimensions.Width,
				(float)ContentLocationControl.Y / ControlDimensions.Height,
				(float)ContentLocationControl.Width / ControlDimensions.Width,
				(float)ContentLocationControl.Height / ControlDimensions.Height);
		}

		public override string ToString()
		{
			return DisplayName;
		}

		public void Write(BinaryWriter Writer)
		{
			// Each nullable value is written as a presence flag, followed by the value only when
			// the flag is true. Read checks the same flags in the same order.
			bool pair_name = this.CTPairColumnName != null;
			bool src_column = this.SourceColumn != null;
			bool src_table = this.SourceTable != null;
			bool font = this.Font != null;

			Writer.Write(pair_name);
			if (pair_name)
				Writer.Write(CTPairColumnName);

			Writer.Write(src_table);
			if (src_table)
				Writer.Write(SourceTable);

			Writer.Write(src_column);
			if (src_column)
				Writer.Write(SourceColumn);

			Writer.Write((int)HorizontalPositioning);
			Writer.Write((int)VerticalPositioning);
			Writer.Write(MaintainAspectRatio);

			Writer.Write(font);
			if (font)
				Writer.Write(new FontConverter().ConvertToString(this.Font));

			Writer.Write(this.Color.ToArgb());

			Writer.Write(ContentLocation.X);
			Writer.Write(ContentLocation.Y);
			Writer.Write(ContentLocation.Width);
			Writer.Write(ContentLocation.Height);
		}

		public static FieldContent Read(BinaryReader Reader)
		{
			bool pair_name = Reader.ReadBoolean();
			string CTPairColumnName = null;
			if (pair_name)
				CTPairColumnName = Reader.ReadString();

			bool src_table = Reader.ReadBoolean();
			string SourceTable = null;
			if (src_table)
				SourceTable = Reader.ReadString();

			bool src_column = Reader.ReadBoolean();
			string SourceColumn = null;
			if (src_column)
				SourceColumn = Reader.ReadString();

			ContentPositioningHorizontal posH = (ContentPositioningHorizontal)Reader.ReadInt32();
			ContentPositioningVertical posV = (ContentPositioningVertical)Reader.ReadInt32();
			bool maintainAspect = Reader.ReadBoolean();

			bool font = Reader.ReadBoolean();
			Font fnt = null;
			if (font)
			{
				fnt = new FontConverter().ConvertFromString(Reader.ReadString()) as Font;
			}

			Color clr = Color.FromArgb(Reader.ReadInt32());

			RectangleF loc = new RectangleF(
				Reader.ReadSingle(), Reader.ReadSingle(),
				Reader.ReadSingle(), Reader.ReadSingle());

			return new FieldContent()
			{
				CTPairColumnName = CTPairColumnName,
				SourceTable = SourceTable,
				SourceColumn = SourceColumn,
				HorizontalPositioning = posH,
				VerticalPositioning = posV,
				Font = fnt,
				Color = clr,
				ContentLocation = loc,
				MaintainAspectRatio = maintainAspect,
			};
		}

		public FieldContent Duplicate()
		{
			return new FieldContent()
			{
				CTPairColumnName = this.CTPairColumnName,
				SourceTable = this.SourceTable,
				SourceColumn = this.SourceColumn,
				HorizontalPositioning = this.HorizontalPositioning,
				VerticalPositioning = this.VerticalPositioning,
				MaintainAspectRatio = this.MaintainAspectRatio,
				Font = this.Font,
				Color = this.Color,
				ContentLocation = this.ContentLocation,
			};
		}
	}

}
