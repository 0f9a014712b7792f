/*
 * Paints cards of the Monster type in the shared TestGame fixture with CardPainter, then checks
 * where pixels of given colours land relative to the template's field rectangles. As the tests
 * read it, the name is drawn in blue, the paired element value in green, and the art in red and
 * yellow. Colours are matched with loose thresholds, and the tests allow a few pixels of slack.
 * The fixture is shared by every test in the class, so the tests only read it.
 */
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
	public class CardPainterTests : IClassFixture<TestGame>
	{
		readonly TestGame game;

		public CardPainterTests(TestGame Game)
		{
			game = Game;
		}

		/// <summary>
		/// Renders a card into a new bitmap of the given size, using Performance unless other
		/// parameters are given. The caller disposes it.
		/// </summary>
		Bitmap Paint(int CardID, int Width, int Height, CardPainter.RenderParameters Parameters = null)
		{
			var card = new Bitmap(Width, Height);
			CardPainter.DrawPreviewCard(game.Press.Game, "Monster", game.Template, Parameters ?? CardPainter.RenderParameters.Performance, CardID, card);
			return card;
		}

		/// <summary>
		/// Field is the index in the template's mapping list, and the box is scaled to Card's pixel
		/// size.
		/// </summary>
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
		/// <summary>
		/// FromLTRB with the largest coordinates makes Right and Bottom the last pixel inclusive:
		/// points with x from 3 to 7 give Left 3, Right 7 and Width 4.
		/// </summary>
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
				// The card starts black, so a white corner shows the card is cleared before the
				// fields are drawn.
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
				// Half-transparent black (alpha 128) over white gives a red channel near 127.
				// Three pixels left of the box stays white, so only that field is shaded.
				Assert.InRange(card.GetPixel(kept.Left + 10, kept.Top + 10).R, 100, 150);
				Assert.True(IsWhite(card.GetPixel(kept.Left - 3, kept.Top + 10)));

				// Repainting with field 0, the name, left out removes every blue pixel but keeps
				// the green value. The earlier shading is gone too, because the card is drawn
				// afresh.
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
				// The blank card has only its name set, so every non-white pixel lies in the
				// name's box.
				Assert.NotEmpty(Pixels(card, IsBlue));    // only the name
				Assert.All(Pixels(card, c => !IsWhite(c)), p => Assert.True(Rect(0, card).Contains(p)));
			}
			// No card has ID 999, so the bitmap stays all white.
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
					// The small card is half the size, so each doubled edge must fall within 4 px
					// of the large one, for the name, the element and the art alike.
					Assert.InRange(s.Left * 2 - l.Left, -4, 4);
					Assert.InRange(s.Top * 2 - l.Top, -4, 4);
					Assert.InRange(s.Right * 2 - l.Right, -4, 4);
					Assert.InRange(s.Bottom * 2 - l.Bottom, -4, 4);
				}
			}
		}
	}
}
