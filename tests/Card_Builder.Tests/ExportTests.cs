/*
 * Tests File > Export by Deck on one game, which every fact shares through the Decks class
 * fixture. Export registers a handler that fills the ExportByDeck dialog, then opens the dialog
 * from the menu. It records whether the dialog stayed visible after Export and, when completion is
 * expected, the title of the report form. The image facts compare exported PNGs pixel for pixel
 * with cards drawn by CardPainter.DrawPreviewCard. The facts only read the decks, and each export
 * writes into a new folder that the fact deletes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Card_Builder.Exports;
using Card_Builder.Set_Editor;
using Card_Builder.Utilities;
using Xunit;
using static Card_Builder.Tests.TestUtil;

namespace Card_Builder.Tests
{
	public class ExportTests : IClassFixture<ExportTests.Decks>
	{
		/// <summary>
		/// The test game with two decks (made with the SQL of DeckEditor.AddDeck, whose dialog is
		/// not driven here, then filled by DeckEditor.AddCardsToDeck): "Starter" holds the Goblin
		/// twice and the Blank card once, "Big" holds the Goblin 300 times.
		/// </summary>
		public class Decks : TestGame
		{
			public Decks()
			{
				foreach (string deck in new[] { "Starter", "Big" })
				{
					Sql("INSERT INTO [PPSys_DeckTables] ([Name]) VALUES (@p0)", deck);
					// These are the same columns as a deck made through DeckEditor, with one entry
					// per card type, card and template.
					Sql("CREATE TABLE [PPCustom_DT_" + deck + "] ('ID' INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, 'CardType' INTEGER, 'Card' INTEGER, 'Template' INTEGER, 'Count' INTEGER, UNIQUE(CardType, Card, Template))");
				}
				// Starter gets the two Goblin copies before the Blank one, and the file names s0
				// to s2 follow that order.
				DeckEditor.AddCardsToDeck(Press, "Starter", TemplateID, 1, 2, new[] { Goblin });
				DeckEditor.AddCardsToDeck(Press, "Starter", TemplateID, 1, 1, new[] { Blank });
				DeckEditor.AddCardsToDeck(Press, "Big", TemplateID, 1, 300, new[] { Goblin });
			}
		}

		readonly Decks game;

		public ExportTests(Decks Game)
		{
			game = Game;
		}


		void OpenFromMenu()
		{
			var file = game.Press.MainMenuStrip.Items.Cast<ToolStripMenuItem>().First(i => i.Text == "&File");
			file.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "&Export by Deck...").PerformClick();
		}

		/// <summary>
		/// Set by Export. xUnit makes a new test class instance for each fact, so these fields
		/// start unset in every fact.
		/// </summary>
		string report;
		bool stillOpen;

		/// <summary>
		/// Opens File > Export by Deck..., picks the deck and a new folder, ticks single images or
		/// paper, types the paper size and presses Export; closes the report of a finished export.
		/// </summary>
		string Export(string Deck, bool Single, string Width = "8.5", string Height = "11", bool Completes = true, string Folder = null)
		{
			// A new folder under the temp path, unless one is given.
			string folder = Folder ?? Path.Combine(Path.GetTempPath(), "export-" + Guid.NewGuid());
			if (Completes)
				TestUtil.WhenOpen(f => f.Text == "Completed", f => { report = f.Text; f.Close(); });
			TestUtil.WhenOpen<ExportByDeck>(d => {
				var deck = Find<ComboBox>(d, "cbDeck");
				deck.SelectedIndex = deck.FindStringExact(Deck);
				Find<TextBox>(d, "txtBrowse").Text = folder;
				Find<CheckBox>(d, "chkSingle").Checked = Single;
				// Single images and paper are ticked as opposites.
				Find<CheckBox>(d, "chkPaper").Checked = !Single;
				Find<CheckBox>(d, "chkOpenDirectory").Checked = false;
				Find<TextBox>(d, "txtPaperWidth").Text = Width;
				Find<TextBox>(d, "txtPaperHeight").Text = Height;
				Find<Button>(d, "btnExport").PerformClick();
				// Read right after Export is pressed: false when a finished export has closed the
				// dialog, true when it stays open after a failure or a cancel.
				stillOpen = d.Visible;
				d.Close();
			});
			// The menu click opens the dialog, so the handlers above must already be in place.
			OpenFromMenu();
			return folder;
		}

		/// <summary>
		/// The part of Image at Location is the card as CardPainter draws it at full quality.
		/// </summary>
		void AssertShows(int Card, Bitmap Image, Point Location)
		{
			using (var card = new Bitmap(250, 350))
			{
				CardPainter.DrawPreviewCard(game.Press.Game, "Monster", game.Template, CardPainter.RenderParameters.HighQuality, Card, card);
				int different = 0;
				// Counts every differing pixel, so a single mismatch anywhere fails the fact.
				for (int x = 0; x < card.Width; x++)
					for (int y = 0; y < card.Height; y++)
						if (card.GetPixel(x, y) != Image.GetPixel(Location.X + x, Location.Y + y))
							different++;
				Assert.Equal(0, different);
			}
		}

		[Fact]
		public void SingleImagesAreOnePngForEachCopyAtTheTemplatesPixelSize()
		{
			string folder = Export("Starter", true);
			Assert.Equal("Completed", report);
			Assert.False(stillOpen);
			var files = Directory.GetFiles(Path.Combine(folder, "Single Cards")).OrderBy(f => f).ToArray();
			// One file per copy: Goblin, Goblin, Blank.
			Assert.Equal(new[] { "s0.png", "s1.png", "s2.png" }, files.Select(Path.GetFileName));
			int[] cards = { game.Goblin, game.Goblin, game.Blank };
			for (int i = 0; i < 3; i++)
				using (var image = new Bitmap(files[i]))
				{
					Assert.Equal(new Size(250, 350), image.Size);
					AssertShows(cards[i], image, Point.Empty);
				}
			Directory.Delete(folder, true);
		}

		[Fact]
		public void PaperSheetsHoldAsManyCardsAsTheirSizeInInchesAllows()
		{
			// 5.5 x 4 in holds two 2.5 x 3.5 in cards side by side and no second row.
			string folder = Export("Starter", false, "5.5", "4");
			Assert.Equal("Completed", report);
			var files = Directory.GetFiles(Path.Combine(folder, "Paper Cards")).OrderBy(f => f).ToArray();
			Assert.Equal(new[] { "p0.png", "p1.png" }, files.Select(Path.GetFileName));
			using (var sheet = new Bitmap(files[0]))
			{
				// 2.5 x 3.5 in cards are 250 x 350 px, so 100 px to the inch. Two cards side by
				// side make a 500 x 350 sheet, and the third copy goes onto a second sheet sized
				// to that one card.
				Assert.Equal(new Size(500, 350), sheet.Size);
				AssertShows(game.Goblin, sheet, Point.Empty);
				AssertShows(game.Goblin, sheet, new Point(250, 0));
			}
			using (var sheet = new Bitmap(files[1]))
			{
				Assert.Equal(new Size(250, 350), sheet.Size);
				AssertShows(game.Blank, sheet, Point.Empty);
			}
			Directory.Delete(folder, true);
		}

		[Fact]
		public void ChoosingADeckShowsItsCountAndDefaultFolder()
		{
			string count = null, folder = null;
			TestUtil.WhenOpen<ExportByDeck>(d => {
				var deck = Find<ComboBox>(d, "cbDeck");
				deck.SelectedIndex = deck.FindStringExact("Starter");
				count = Find<Label>(d, "lblCardCount").Text;
				folder = Find<TextBox>(d, "txtBrowse").Text;
				d.Close();
			});
			OpenFromMenu();
			// 2 Goblin copies plus 1 Blank copy.
			Assert.Equal("3 cards", count);
			Assert.Equal(Path.Combine(PrintingPress.ExportBasePath, "Starter"), folder);
		}

		[Fact]
		public void PaperSizeThatIsNotANumberDisablesExportAndOneBelowATenthIsRaised()
		{
			bool notANumber = true, number = false;
			string raised = null;
			TestUtil.WhenOpen<ExportByDeck>(d => {
				TextBox width = Find<TextBox>(d, "txtPaperWidth"), height = Find<TextBox>(d, "txtPaperHeight");
				width.Text = "wide";
				notANumber = Find<Button>(d, "btnExport").Enabled;
				width.Text = "0";
				number = Find<Button>(d, "btnExport").Enabled;
				width.Focus();
				// Moving focus from width to height makes the width field raise 0 to the least
				// allowed size.
				height.Focus();
				raised = width.Text;
				d.Close();
			});
			OpenFromMenu();
			Assert.False(notANumber);
			Assert.True(number);
			// Compared with the culture's own text for 0.1, so the decimal separator matches.
			Assert.Equal(0.1f.ToString(), raised);
		}

		[Fact]
		public void AFolderThatCannotBeMadeIsReportedAsAFailureAndTheDialogStaysOpen()
		{
			// Path.GetTempFileName creates a file, so a folder named out beneath it cannot be
			// made.
			string file = Path.GetTempFileName(), shown = null;
			// Catches whichever form appears, so the assert shows which one it was.
			TestUtil.WhenOpen(f => f.Text == "Export Error" || f.Text == "Completed", f => { shown = f.Text; f.Close(); });
			Export("Starter", true, Completes: false, Folder: Path.Combine(file, "out"));
			Assert.Equal("Export Error", shown);
			Assert.True(stillOpen);
			File.Delete(file);
		}

		[Fact]
		public void CancellingStopsTheExportBeforeTheEnd()
		{
			// Cancel is pressed as soon as the progress window opens.
			TestUtil.WhenOpen<ExportProgress>(p => Find<Button>(p, "btnCancel").PerformClick());
			string folder = Export("Big", true, Completes: false);
			Assert.True(stillOpen);
			// Pumps messages for about a second so the cancelled export can stop.
			for (int i = 0; i < 20; i++)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(50);
			}
			int written = Directory.GetFiles(Path.Combine(folder, "Single Cards")).Length;
			// Fewer than the 300 copies in Big were written.
			Assert.InRange(written, 0, 299);
			System.Threading.Thread.Sleep(500);
			// Half a second later the count has not grown, so writing stopped after the cancel.
			Assert.Equal(written, Directory.GetFiles(Path.Combine(folder, "Single Cards")).Length);
			Directory.Delete(folder, true);
		}
	}
}
