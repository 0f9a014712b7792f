using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Card_Builder.Template_Builder;
using Xunit;

namespace Card_Builder.Tests
{
	/// <summary>
	/// A card type "Monster" with a text Name, an image Art and an Element linked to the paired
	/// data table "Elements" (made with the SQL of CardTypes.CreateCardType/AddAttribute and
	/// PairedData.CreateTable/AddField, whose dialogs are not driven here), two cards, and a
	/// template made through TemplateBuilder.AddTemplate and UpdatePreset. Fields, top first:
	/// the name (blue, top left), the element's symbol (green) over the stretched art (red left
	/// half, yellow right half), and the art again with its aspect ratio kept in a tall box.
	/// </summary>
	public class TestGame : IDisposable
	{
		public readonly PrintingPress Press = new PrintingPress(null);
		public readonly Preset Template;
		public readonly int Goblin, Blank, TemplateID;

		public TestGame()
		{
			Sql("INSERT INTO [PPSys_KeyValueTables] ([Name]) VALUES (@p0)", "Elements");
			Sql("CREATE TABLE [PPCustom_PT_Elements] ('ID' INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT,'Name' TEXT NOT NULL UNIQUE)");
			Sql("ALTER TABLE [PPCustom_PT_Elements] ADD [Symbol] TEXT");
			Sql("INSERT INTO [PPCustom_PT_Elements] ([Name], [Symbol]) VALUES (@p0, @p1)", "Flame", "Fire");
			Sql("INSERT INTO [PPSys_CardTypeTables] ([Name]) VALUES (@p0)", "Monster");
			Sql("CREATE TABLE [PPCustom_CTT_Monster] ('ID' INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT)");
			Sql("ALTER TABLE [PPCustom_CTT_Monster] ADD [Name] TEXT");
			Sql("ALTER TABLE [PPCustom_CTT_Monster] ADD [Art] BLOB");
			Sql("ALTER TABLE [PPCustom_CTT_Monster] ADD [Element] INTEGER");
			Sql("INSERT INTO [PPSys_CardTypeRelationships] ([CardTypeTable], [CardTypeField], [PairedDataTypeTable]) VALUES (1, 'Element', 1)");
			byte[] art;
			using (var image = new Bitmap(40, 20))
			using (var g = Graphics.FromImage(image))
			{
				g.Clear(Color.Red);
				g.FillRectangle(Brushes.Yellow, 20, 0, 20, 20);
				art = HelperFunctions.GetImageDataBytes(image);
			}
			Goblin = Sql("INSERT INTO [PPCustom_CTT_Monster] ([Name], [Art], [Element]) VALUES (@p0, @p1, 1)", "Goblin", art);
			Blank = Sql("INSERT INTO [PPCustom_CTT_Monster] ([Name]) VALUES (@p0)", "Blank");

			TestUtil.WhenOpen<AddTemplate>(d => ((Button)d.Controls.Find("btnCreate", true)[0]).PerformClick());
			Assert.True(TemplateBuilder.AddTemplate(Press, null, out string name));
			TemplateID = Convert.ToInt32(Press.Game.ExecuteScalar("SELECT [ID] FROM [PPSys_Templates] WHERE [Name] = @Name", new GameData.QueryParameter("Name", name)));
			var mappings = new TableMappings();
			mappings.AddField(TemplateBuilder.MappingName, Field(null, "Name", Color.Blue, new RectangleF(0.05f, 0.05f, 0.9f, 0.2f), false, ContentPositioningHorizontal.Left, ContentPositioningVertical.Top));
			mappings.AddField(TemplateBuilder.MappingName, Field("Element", "Symbol", Color.Lime, new RectangleF(0.05f, 0.4f, 0.4f, 0.3f)));
			mappings.AddField(TemplateBuilder.MappingName, Field(null, "Art", Color.Black, new RectangleF(0.05f, 0.4f, 0.4f, 0.3f)));
			mappings.AddField(TemplateBuilder.MappingName, Field(null, "Art", Color.Black, new RectangleF(0.55f, 0.4f, 0.4f, 0.5f), true));
			var preset = new Preset() { CardPpi = 100 };
			preset.SetTableMappings(mappings);
			TemplateBuilder.UpdatePreset(Press, TemplateID, preset.ToBytes());
			Template = TemplateBuilder.GetPreset(Press.Game, TemplateID);
		}

		public int Sql(string Query, params object[] Values)
		{
			using (Press.Game.CreateConnection())
			{
				Press.Game.ExecuteNonQuery(Query, Values.Select((v, i) => new GameData.QueryParameter("p" + i, v)).ToArray());
				return Convert.ToInt32(Press.Game.ExecuteScalar("SELECT last_insert_rowid();"));
			}
		}

		static FieldContent Field(string Pair, string Column, Color Color, RectangleF Location, bool KeepAspect = false,
			ContentPositioningHorizontal Horizontal = ContentPositioningHorizontal.Center, ContentPositioningVertical Vertical = ContentPositioningVertical.Middle)
		{
			var field = new FieldContent() { CTPairColumnName = Pair, SourceColumn = Column, Color = Color, MaintainAspectRatio = KeepAspect,
				Font = new Font("DejaVu Sans", 28, FontStyle.Bold), HorizontalPositioning = Horizontal, VerticalPositioning = Vertical };
			field.SetContentLocation(Location);
			return field;
		}

		public void Dispose()
		{
			Press.Dispose();
		}
	}
}
