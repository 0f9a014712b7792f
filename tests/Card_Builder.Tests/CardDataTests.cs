/*
 * Drives the Card Data window through its own buttons, menus and dialogs, then checks the card
 * table, the deck table, the grid or the files written. NewGame builds a small game with SQL, and
 * OpenWindow shows the main window and the Card Data window and selects cards by ID. Each dialog's
 * answer is registered with TestUtil.WhenOpen ahead of the click that opens it, and the handler
 * for a dialog opened from within another dialog is registered inside the outer handler. Cards
 * reads the card table back in ID order, so a row index names a card.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Card_Builder.Card_Data;
using Card_Builder.Template_Builder;
using Card_Builder.Utilities;
using Xunit;
using static Card_Builder.Tests.TestUtil;

namespace Card_Builder.Tests
{
	public class CardDataTests
	{
		/// <summary>
		/// A game with card type Monster (Name, Text defaulting to "Vanilla", image Art and Element
		/// linked to paired data Elements: 1 Flame/Fire, 2 Frost/Ice), cards 1 Goblin (Flame), 2
		/// Dragon (Frost) and 3 Troll, a deck Starter holding cards 1 and 2, and a 100 x 140 px
		/// template Basic; written as CardTypes, PairedData, DeckEditor and TemplateBuilder write
		/// them.
		/// </summary>
		static PrintingPress NewGame()
		{
			var press = new PrintingPress(null);
			// The relationship row, the deck rows and the template refer to Monster, Elements and
			// Basic by ID 1, which holds as each is the first row of its system table. Starter
			// holds card 1 twice and card 2 three times, both with template 1.
			press.Game.ExecuteNonQuery("INSERT INTO [PPSys_KeyValueTables] ([Name]) VALUES ('Elements');"
				+ "CREATE TABLE [PPCustom_PT_Elements] ('ID' INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT,'Name' TEXT NOT NULL UNIQUE);"
				+ "ALTER TABLE [PPCustom_PT_Elements] ADD [Symbol] TEXT;"
				+ "INSERT INTO [PPCustom_PT_Elements] ([Name], [Symbol]) VALUES ('Flame', 'Fire'), ('Frost', 'Ice');"
				+ "INSERT INTO [PPSys_CardTypeTables] ([Name]) VALUES ('Monster');"
				+ "CREATE TABLE [PPCustom_CTT_Monster] ('ID' INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT);"
				+ "ALTER TABLE [PPCustom_CTT_Monster] ADD [Name] TEXT;"
				+ "ALTER TABLE [PPCustom_CTT_Monster] ADD [Text] TEXT DEFAULT 'Vanilla';"
				+ "ALTER TABLE [PPCustom_CTT_Monster] ADD [Art] BLOB;"
				+ "ALTER TABLE [PPCustom_CTT_Monster] ADD [Element] INTEGER;"
				+ "INSERT INTO [PPSys_CardTypeRelationships] ([CardTypeTable], [CardTypeField], [PairedDataTypeTable]) VALUES (1, 'Element', 1);"
				+ "INSERT INTO [PPCustom_CTT_Monster] ([Name], [Element]) VALUES ('Goblin', 1), ('Dragon', 2), ('Troll', NULL);"
				+ "INSERT INTO [PPSys_DeckTables] ([Name]) VALUES ('Starter');"
				+ "CREATE TABLE [PPCustom_DT_Starter] ('ID' INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, 'CardType' INTEGER, 'Card' INTEGER, 'Template' INTEGER, 'Count' INTEGER, UNIQUE(CardType, Card, Template));"
				+ "INSERT INTO [PPCustom_DT_Starter] ([CardType], [Card], [Template], [Count]) VALUES (1, 1, 1, 2), (1, 2, 1, 3);");
			// 2.5 x 3.5 at 40 ppi gives 100 x 140 px, the image size checked by the extraction
			// test.
			press.Game.ExecuteNonQuery("INSERT INTO [PPSys_Templates] ([Name], [CardTypeTable], [TemplateData]) VALUES ('Basic', 1, @Data)",
				new GameData.QueryParameter("Data", new Preset() { CardWidth = 2.5f, CardHeight = 3.5f, CardPpi = 40 }.ToBytes()));
			return press;
		}

		/// <summary>
		/// Opens the Card Data window as the Windows menu does (its first card type is chosen) and
		/// selects the given cards.
		/// </summary>
		static CardData OpenWindow(PrintingPress Press, params int[] Cards)
		{
			Press.Show();
			var window = new CardData(Press);
			window.Show();
			Grid(window).SelectCardRowByID(Cards);
			return window;
		}

		static CardDataViewer Grid(CardData Window)
		{
			return Find<CardDataViewer>(Window, "cdvCardData");
		}


		static DataTable Cards(PrintingPress Press)
		{
			// Ordered by ID, Rows[0] to Rows[2] are Goblin, Dragon and Troll, and Rows[3] is the
			// first card a test adds.
			return Press.Game.ExecuteTable("SELECT * FROM [PPCustom_CTT_Monster] ORDER BY [ID]");
		}

		/// <summary>
		/// Presses a button of the next dialog with this title.
		/// </summary>
		static void Answer(string Title, string Button)
		{
			// Ampersands are dropped so that a caption with an access key, such as "&Yes", still
			// matches "Yes".
			TestUtil.WhenOpen(f => f.Text == Title, f => f.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == Button).PerformClick());
		}

		/// <summary>
		/// Picks this file for Art with the card dialog's Browse... button.
		/// </summary>
		static void Browse(AddCard Dialog, string File)
		{
			// The path is typed into the editable combo box, the one with DropDown style, and Open
			// accepts it. This handler is registered before Browse... is clicked below.
			TestUtil.WhenOpen(f => f.Text == "Select Image To Upload", f => {
				f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = File;
				f.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
			});
			Find<Control>(Dialog, "Art").Controls.OfType<Button>().First(b => b.Text == "Browse...").PerformClick();
		}

		[Fact]
		public void AddingACardThroughTheDialogStoresItsTextImageAndPairedRowID()
		{
			// The image gets a fresh name in the temp folder, and the stored Art is compared with
			// the bytes of this file.
			string art = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
			using (var image = new Bitmap(8, 6))
				image.Save(art, ImageFormat.Png);
			using (var press = NewGame())
			{
				var window = OpenWindow(press);
				// Runs when btnAdd opens the card dialog, and fills it before OK: Name, Art and
				// Element are set, Text is left alone.
				TestUtil.WhenOpen<AddCard>(d => {
					Find<TextBox>(d, "Name").Text = "Imp";
					Browse(d, art);
					var element = Find<ComboBox>(d, "Element");
					element.SelectedIndex = element.FindStringExact("Frost");
					Find<Button>(d, "btnOK").PerformClick();
				});
				Find<Button>(window, "btnAdd").PerformClick();

				DataRow card = Cards(press).Rows[3];
				Assert.Equal("Imp", card["Name"]);
				// Text was never filled in, so the column default from NewGame is stored.
				Assert.Equal("Vanilla", card["Text"]);
				Assert.Equal(File.ReadAllBytes(art), card["Art"]);
				// Frost is row 2 of Elements, so Element holds its ID rather than its name, read
				// back as a long.
				Assert.Equal(2L, card["Element"]);
				// After the add, the new card is the grid's only selected row.
				Assert.Equal(card["ID"], Grid(window).SelectedRows.Cast<DataGridViewRow>().Single().Cells["ID"].Value);
			}
			File.Delete(art);
		}

		[Fact]
		public void AFileThatIsNotAnImageIsRefusedInTheCardDialog()
		{
			string text = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
			File.WriteAllText(text, "not an image");
			using (var press = NewGame())
			{
				var window = OpenWindow(press);
				bool refused = false;
				TestUtil.WhenOpen<AddCard>(d => {
					// Registered inside the card dialog's handler and before Browse, so it answers
					// the error box raised by the refused file. OK is still pressed afterwards, so
					// a fourth card is stored, with no Art.
					TestUtil.WhenOpen(f => f.Text == "Upload Error", f => { refused = true; f.Controls.OfType<Button>().First().PerformClick(); });
					Browse(d, text);
					Find<Button>(d, "btnOK").PerformClick();
				});
				Find<Button>(window, "btnAdd").PerformClick();

				Assert.True(refused);
				Assert.Equal(DBNull.Value, Cards(press).Rows[3]["Art"]);
			}
			File.Delete(text);
		}

		[Fact]
		public void EditingFromTheMenuChangesOnlyThatCard()
		{
			using (var press = NewGame())
			{
				// Card 2, Dragon, is selected, and the dialog is expected to open with its Name
				// and its Element shown by name.
				var window = OpenWindow(press, 2);
				string shownName = null, shownElement = null;
				TestUtil.WhenOpen<AddCard>(d => {
					shownName = Find<TextBox>(d, "Name").Text;
					shownElement = Find<ComboBox>(d, "Element").Text;
					Find<TextBox>(d, "Name").Text = "Wyrm";
					Find<Button>(d, "btnOK").PerformClick();
				});
				// The window's menu is merged into the main window's one.
				press.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "&Cards").DropDownItems["editToolStripMenuItem"].PerformClick();

				Assert.Equal("Dragon", shownName);
				Assert.Equal("Frost", shownElement);
				var cards = Cards(press);
				// Only the name of card 2 changes: its Element keeps the ID of Frost, and the
				// other cards are untouched.
				Assert.Equal(new object[] { "Goblin", "Wyrm", "Troll" }, cards.Rows.Cast<DataRow>().Select(r => r["Name"]));
				Assert.Equal(2L, cards.Rows[1]["Element"]);
			}
		}

		[Fact]
		public void DuplicatingCopiesTheChosenCards()
		{
			using (var press = NewGame())
			{
				// Cards 1 and 3 are selected. Their copies are appended as cards 4 and 5 in ID
				// order, and the copy of Goblin keeps Element 1.
				var window = OpenWindow(press, 1, 3);
				Find<Button>(window, "btnDuplicate").PerformClick();

				var cards = Cards(press).Rows.Cast<DataRow>().ToList();
				Assert.Equal(new object[] { "Goblin", "Dragon", "Troll", "Goblin", "Troll" }, cards.Select(r => r["Name"]));
				Assert.Equal(1L, cards[3]["Element"]);
				Assert.Equal(5, Grid(window).Rows.Count);
			}
		}

		[Fact]
		public void DeletingWarnsOfDecksAndRemovesTheCardsAndTheirDeckEntries()
		{
			using (var press = NewGame())
			{
				var window = OpenWindow(press, 2, 3);
				// Card 2 is in deck Starter. Afterwards only Goblin is left, Starter keeps only
				// its entry for card 1, and the grid shows one row.
				Answer("Confirm Delete", "Yes");
				TestUtil.WhenOpen(f => f.Text == "Really Confirm Delete", f => Answer("Really Confirm Delete", "Yes"));
				Find<Button>(window, "btnDelete").PerformClick();

				Assert.Equal(new object[] { "Goblin" }, Cards(press).Rows.Cast<DataRow>().Select(r => r["Name"]));
				Assert.Equal(new object[] { 1L }, press.Game.ExecuteTable("SELECT [Card] FROM [PPCustom_DT_Starter]").Rows.Cast<DataRow>().Select(r => r["Card"]));
				Assert.Equal(1, Grid(window).Rows.Count);
			}
		}

		[Fact]
		public void SwitchingFromAScrolledCardTypeToASmallerOnePaintsItsGrid()
		{
			using (var press = NewGame())
			using (var errors = new PaintErrors())
			{
				// Index 0 of the card type list is taken as Aaa and index 1 as Monster. Aaa has
				// only ID and Name and no cards, so returning to it gives a grid far narrower than
				// Monster's scrolled one.
				press.Game.ExecuteNonQuery("INSERT INTO [PPSys_CardTypeTables] ([Name]) VALUES ('Aaa');"
					+ "CREATE TABLE [PPCustom_CTT_Aaa] ('ID' INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, [Name] TEXT);");
				var window = OpenWindow(press);
				var cardType = Find<ComboBox>(window, "cbCardType");
				var grid = Grid(window).Controls.OfType<DataGridView>().Single();
				cardType.SelectedIndex = 1;
				// Moving to the last column of Monster scrolls the grid to it.
				grid.CurrentCell = grid.Rows[0].Cells[grid.Columns.Count - 1];
				cardType.SelectedIndex = 0;
				errors.Paint(window);
				Assert.Empty(errors);
				// The grid ends up with Aaa's two columns, and painting it raised nothing.
				Assert.Equal(new[] { "ID", "Name" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Name));
			}
		}

		[Fact]
		public void TheGridShowsThePairedValuesOfACard()
		{
			using (var press = NewGame())
			{
				var grid = Grid(OpenWindow(press));
				// A paired field's columns are named after the field and the paired column.
				// Goblin's Element 1 shows Flame and Fire.
				var goblin = grid.Rows.Cast<DataGridViewRow>().Single(r => Convert.ToInt32(r.Cells["ID"].Value) == 1);
				Assert.Equal("Flame", goblin.Cells["Element Name"].Value);
				Assert.Equal("Fire", goblin.Cells["Element Symbol"].Value);
				Assert.False(grid.Columns["ID"].Visible);
			}
		}

		[Fact]
		public void ExtractingTwoCardsWritesTwoPngFilesOfTheTemplatesPixelSize()
		{
			string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(folder);
			using (var press = NewGame())
			{
				var window = OpenWindow(press, 1, 2);
				TestUtil.WhenOpen(f => f.Text == "Browse For Folder", f => {
					// Through My Computer, then the disk holding the folder, down to the folder.
					var tree = f.Controls.OfType<TreeView>().Single();
					// The folder path is split on '/'. The disk is taken as the first node under
					// My Computer whose expanded children include the path's first part.
					string[] parts = folder.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
					TreeNode node = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "My Computer");
					node.Expand();
					node = node.Nodes.Cast<TreeNode>().First(n => { n.Expand(); return n.Nodes.Cast<TreeNode>().Any(c => c.Text == parts[0]); });
					foreach (string part in parts)
					{
						node.Expand();
						node = node.Nodes.Cast<TreeNode>().Single(n => n.Text == part);
					}
					tree.SelectedNode = node;
					f.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
				});
				// The Completed box, shown once extraction finishes, is answered with OK.
				Answer("Completed", "OK");
				// cmsCardMenu is a private field of CardData, so it is read by reflection.
				var menu = (ContextMenuStrip)typeof(CardData).GetField("cmsCardMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
				menu.Items["extractToImageToolStripMenuItem"].PerformClick();

				string[] files = Directory.GetFiles(folder, "*.png");
				// One file for each of the two selected cards, each sized from the Basic template.
				Assert.Equal(2, files.Length);
				foreach (string file in files)
					using (var image = Image.FromFile(file))
						Assert.Equal(new Size(100, 140), image.Size);
			}
			Directory.Delete(folder, true);
		}
	}
}
