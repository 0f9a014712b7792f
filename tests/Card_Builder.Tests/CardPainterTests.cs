using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Card_Builder;
using Card_Builder.Template_Builder;
using Card_Builder.Utilities;
using Xunit;

namespace Card_Builder.Tests
{
	public class CardPainterTests : IClassFixture<CardPainterTests.Game>
	{
		/// <summary>
		/// A card type "Monster" with a text Name, an image Art and an Element linked to the paired
		/// data table "Elements" (made with the SQL of CardTypes.CreateCardType/AddAttribute and
		/// PairedData.CreateTable/AddField, whose dialogs are not driven here), two cards, and a
		/// template made through TemplateBuilder.AddTemplate and UpdatePreset. Fields, top first:
		/// the name (blue, top left), the element's symbol (green) over the stretched art (red left
		/// half, yellow right half), and the art again with its aspect ratio kept in a tall box.
		/// </summary>
		public class Game : IDisposable
		{
			public readonly PrintingPress Press = new PrintingPress(null);
			public readonly Preset Template;
			public readonly int Goblin, Blank;

			public Game()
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
				int id = Convert.ToInt32(Press.Game.ExecuteScalar("SELECT [ID] FROM [PPSys_Templates] WHERE [Name] = @Name", new GameData.QueryParameter("Name", name)));
				var mappings = new TableMappings();
				mappings.AddField(TemplateBuilder.MappingName, Field(null, "Name", Color.Blue, new RectangleF(0.05f, 0.05f, 0.9f, 0.2f), false, ContentPositioningHorizontal.Left, ContentPositioningVertical.Top));
				mappings.AddField(TemplateBuilder.MappingName, Field("Element", "Symbol", Color.Lime, new RectangleF(0.05f, 0.4f, 0.4f, 0.3f)));
				mappings.AddField(TemplateBuilder.MappingName, Field(null, "Art", Color.Black, new RectangleF(0.05f, 0.4f, 0.4f, 0.3f)));
				mappings.AddField(TemplateBuilder.MappingName, Field(null, "Art", Color.Black, new RectangleF(0.55f, 0.4f, 0.4f, 0.5f), true));
				var preset = new Preset() { CardPpi = 100 };
				preset.SetTableMappings(mappings);
				TemplateBuilder.UpdatePreset(Press, id, preset.ToBytes());
				Template = TemplateBuilder.GetPreset(Press.Game, id);
			}

			int Sql(string Query, params object[] Values)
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

		readonly Game game;

		public CardPainterTests(Game Game)
		{
			game = Game;
		}

		Bitmap Paint(int CardID, int Width, int Height, CardPainter.RenderParameters Parameters = null)
		{
			var card = new Bitmap(Width, Height);
			CardPainter.DrawPreviewCard(game.Press.Game, "Monster", game.Template, Parameters ?? CardPainter.RenderParameters.Performance, CardID, card);
			return card;
		}

		Rectangle Rect(int Field, Image Card)
		{
			return game.Template.GetTableMappings().GetMappings(TemplateBuilder.MappingName)[Field].GetContentLocationImage(Card);
		}

		static List<Point> Pixels(Bitmap Card, Func<Color, bool> Test)
		{
			var found = new List<Point>();
			for (int x = 0; x < Card.Width; x++)
				for (int y = 0; y < Card.Height; y++)
					if (Test(Card.GetPixel(x, y)))
						found.Add(new Point(x, y));
			return found;
		}

		static bool IsWhite(Color c) { return c.R > 245 && c.G > 245 && c.B > 245; }
		static bool IsBlue(Color c) { return c.B > 150 && c.R < 100 && c.G < 100; }
		static bool IsGreen(Color c) { return c.G > 150 && c.R < 100 && c.B < 100; }
		static bool IsRed(Color c) { return c.R > 200 && c.G < 60 && c.B < 60; }
		static bool IsYellow(Color c) { return c.R > 200 && c.G > 200 && c.B < 60; }
		static Rectangle Bounds(List<Point> Points)
		{
			return Rectangle.FromLTRB(Points.Min(p => p.X), Points.Min(p => p.Y), Points.Max(p => p.X), Points.Max(p => p.Y));
		}

		[Fact]
		public void EachFieldIsPaintedInItsRectangleOverAClearedCard()
		{
			using (var card = new Bitmap(250, 350))
			{
				using (var g = Graphics.FromImage(card))
					g.Clear(Color.Black);    // what the previous card left
				CardPainter.DrawPreviewCard(game.Press.Game, "Monster", game.Template, CardPainter.RenderParameters.Performance, game.Goblin, card);
				Rectangle name = Rect(0, card), element = Rect(1, card), art = Rect(2, card), kept = Rect(3, card);
				Assert.True(IsWhite(card.GetPixel(0, 0)));

				var blue = Pixels(card, IsBlue);
				Assert.NotEmpty(blue);
				Assert.All(blue, p => Assert.True(name.Contains(p)));
				Assert.InRange(Bounds(blue).Left - name.Left, 0, 5);    // left, top
				Assert.InRange(Bounds(blue).Top - name.Top, 0, 15);
				// The paired column's value, drawn over the art below it in the list.
				var green = Pixels(card, IsGreen);
				Assert.NotEmpty(green);
				Assert.All(green, p => Assert.True(element.Contains(p)));
				// Stretched: the whole box, red on the left, yellow on the right.
				Assert.True(IsRed(card.GetPixel(art.Left + 6, art.Top + 6)));
				Assert.True(IsRed(card.GetPixel(art.Left + 6, art.Bottom - 7)));
				Assert.True(IsYellow(card.GetPixel(art.Right - 7, art.Top + 6)));
				Assert.True(IsYellow(card.GetPixel(art.Right - 7, art.Bottom - 7)));
				// Aspect ratio kept: 2:1 across the 100 x 175 box, white above and below it.
				Assert.True(IsWhite(card.GetPixel(kept.Left + 10, kept.Top + 10)));
				Assert.True(IsRed(card.GetPixel(kept.Left + 10, kept.Top + kept.Height / 2)));
				Assert.True(IsYellow(card.GetPixel(kept.Right - 10, kept.Top + kept.Height / 2)));
				Assert.True(IsWhite(card.GetPixel(kept.Left + 10, kept.Bottom - 10)));
				var image = Pixels(card, c => IsRed(c) || IsYellow(c));
				Assert.All(image, p => Assert.True(art.Contains(p) || kept.Contains(p)));
				Assert.InRange(Bounds(image.Where(p => kept.Contains(p)).ToList()).Height, 45, 52);
			}
		}

		[Fact]
		public void SelectedFieldIsHighlightedAndAnExcludedFieldIsLeftOut()
		{
			using (var card = new Bitmap(250, 350))
			using (var brush = new SolidBrush(Color.FromArgb(128, 0, 0, 0)))
			{
				CardPainter.DrawPreviewCardWithSelection(game.Press.Game, "Monster", game.Template, CardPainter.RenderParameters.Performance, game.Goblin, brush, 3, card);
				Rectangle kept = Rect(3, card);
				Assert.InRange(card.GetPixel(kept.Left + 10, kept.Top + 10).R, 100, 150);
				Assert.True(IsWhite(card.GetPixel(kept.Left - 3, kept.Top + 10)));

				CardPainter.DrawPreviewCardWithoutElement(game.Press.Game, "Monster", game.Template, CardPainter.RenderParameters.Performance, game.Goblin, 0, card);
				Assert.Empty(Pixels(card, IsBlue));
				Assert.NotEmpty(Pixels(card, IsGreen));
				Assert.True(IsWhite(card.GetPixel(kept.Left + 10, kept.Top + 10)));
			}
		}

		[Fact]
		public void EmptyValuesAndAMissingCardDrawNothing()
		{
			using (var card = Paint(game.Blank, 250, 350))
			{
				Assert.NotEmpty(Pixels(card, IsBlue));    // only the name
				Assert.All(Pixels(card, c => !IsWhite(c)), p => Assert.True(Rect(0, card).Contains(p)));
			}
			using (var card = Paint(999, 250, 350))
				Assert.Empty(Pixels(card, c => !IsWhite(c)));
		}

		[Fact]
		public void TwoOutputSizesGiveTheSameLayoutScaled()
		{
			using (var large = Paint(game.Goblin, 250, 350, CardPainter.RenderParameters.HighQuality))
			using (var small = Paint(game.Goblin, 125, 175, CardPainter.RenderParameters.HighQuality))
			{
				foreach (Func<Color, bool> test in new Func<Color, bool>[] { IsBlue, IsGreen, c => IsRed(c) || IsYellow(c) })
				{
					Rectangle l = Bounds(Pixels(large, test)), s = Bounds(Pixels(small, test));
					Assert.InRange(s.Left * 2 - l.Left, -4, 4);
					Assert.InRange(s.Top * 2 - l.Top, -4, 4);
					Assert.InRange(s.Right * 2 - l.Right, -4, 4);
					Assert.InRange(s.Bottom * 2 - l.Bottom, -4, 4);
				}
			}
		}
	}
}
