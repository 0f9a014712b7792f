/*
 * Tests the Deck Editor on the small game made by NewGame. Decks are added through the AddDeck
 * dialog or by DeckEditor static calls, and cards are put in with AddCardsToDeck. Results are read
 * back from each deck's PPCustom_DT_ table and from PPSys_DeckTables. Window facts show the main
 * window, open DeckEditor, select a deck, the card type and cards, and press buttons.
 * ClickWithNumber answers the buttons that ask for a number. Dialog handlers and message box
 * answers are set up before the click that raises them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Card_Builder.Set_Editor;
using Card_Builder.Utilities;
using Xunit;
using static Card_Builder.Tests.TestUtil;

namespace Card_Builder.Tests
{
	public class DeckEditorTests
	{
		/// <summary>
		/// A game with card type Monster (cards 1 Red Dragon, 2 Blue Dragon, 3 Goblin) and its
		/// templates 1 Basic and 2 Foil, written as CardTypes and TemplateBuilder write them.
		/// </summary>
		static PrintingPress NewGame()
		{
			var press = new PrintingPress(null);
			// In this new game each insert starts at ID 1, so Monster is card type 1, its cards
			// are 1 to 3, and CardTypeTable 1 on both templates points at Monster.
			press.Game.ExecuteNonQuery("INSERT INTO [PPSys_CardTypeTables] ([Name]) VALUES ('Monster');"
				+ "CREATE TABLE [PPCustom_CTT_Monster] ('ID' INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, [Name] TEXT);"
				+ "INSERT INTO [PPCustom_CTT_Monster] ([Name]) VALUES ('Red Dragon'), ('Blue Dragon'), ('Goblin');"
				+ "INSERT INTO [PPSys_Templates] ([Name], [CardTypeTable]) VALUES ('Basic', 1), ('Foil', 1);");
			return press;
		}


		/// <summary>
		/// Adds a deck through the Add Deck dialog, typing each name in turn; every name but the
		/// last must be refused with a message while the dialog stays open. Gives the created name.
		/// </summary>
		static string AddDeck(PrintingPress Press, params string[] Names)
		{
			TypeNames(new Queue<string>(Names));
			string created;
			// Gives null when AddDeck reports that no deck was made.
			return DeckEditor.AddDeck(Press, Press, out created) ? created : null;
		}

		static void TypeNames(Queue<string> Names)
		{
			// Each handler types the next queued name. While names remain, it queues OK for the
			// refusal's message box before pressing Create, then registers itself again for the
			// dialog that stays open. The last name is expected to be accepted.
			TestUtil.WhenOpen<AddDeck>(d => {
				Find<TextBox>(d, "txtName").Text = Names.Dequeue();
				bool refused = Names.Count > 0;
				if (refused)
					TestUtil.AnswerMessageBox("OK");
				Find<Button>(d, "btnCreate").PerformClick();
				if (refused)
					TypeNames(Names);
			});
		}

		/// <summary>
		/// Opens the Deck Editor as the Windows menu does and selects the first deck, card type
		/// Monster (its first template comes with it) and the given cards.
		/// </summary>
		static DeckEditor OpenWindow(PrintingPress Press, params int[] Cards)
		{
			Press.Show();
			var window = new DeckEditor(Press);
			window.Show();
			Find<ListBox>(window, "lbDecks").SelectedIndex = 0;
			Find<ComboBox>(window, "cbCardType").SelectedIndex = 0;
			Find<CardDataViewer>(window, "cdvCardData").SelectCardRowByID(Cards);
			return window;
		}

		/// <summary>
		/// Presses a button that asks for a number, and types the number in.
		/// </summary>
		static void ClickWithNumber(Control Window, string Button, string Number)
		{
			TestUtil.WhenOpen<SelectNumber>(d => {
				// The number is typed as text into the NumericUpDown before OK is pressed.
				Find<NumericUpDown>(d, "nudValue").Text = Number;
				Find<Button>(d, "btnOK").PerformClick();
			});
			// The handler is already in place when the button is pressed, since this click opens
			// the number dialog.
			Find<Button>(Window, Button).PerformClick();
		}

		static int Count(PrintingPress Press, string Deck, int Card, int Template)
		{
			// Each entry is keyed by card and template, so this reads one entry's Count.
			return Convert.ToInt32(Press.Game.ExecuteScalar("SELECT [Count] FROM " + DeckEditor.GetFullTableName(Deck)
				+ " WHERE [Card] = @Card AND [Template] = @Template", new GameData.QueryParameter("Card", Card), new GameData.QueryParameter("Template", Template)));
		}

		static bool TableExists(PrintingPress Press, string Deck)
		{
			// The form with false is compared against sqlite_master's name column, while Count
			// splices the one-argument form into its SQL.
			return Convert.ToInt32(Press.Game.ExecuteScalar("SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = @Name",
				new GameData.QueryParameter("Name", DeckEditor.GetFullTableName(Deck, false)))) == 1;
		}

		[Fact]
		public void NewDeckHasItsMetaRowAndTable()
		{
			using (var press = NewGame())
			{
				Assert.Equal("Main", AddDeck(press, "Main"));
				Assert.Equal("Main", press.Game.ExecuteScalar("SELECT [Name] FROM [PPSys_DeckTables]"));
				Assert.True(TableExists(press, "Main"));
				// A new deck counts 0 cards.
				Assert.Equal(0, DeckEditor.GetCardsInDeck(press, "Main"));
			}
		}

		[Fact]
		public void TakenEmptyOrInvalidNameIsRefusedAndTheDialogStaysOpen()
		{
			using (var press = NewGame())
			{
				AddDeck(press, "Main");
				// Main is taken, the empty name and Bad]Name are refused, and Side is accepted.
				// Only Main and Side end up stored.
				Assert.Equal("Side", AddDeck(press, "Main", "", "Bad]Name", "Side"));
				Assert.Equal(2L, press.Game.ExecuteScalar("SELECT COUNT(*) FROM [PPSys_DeckTables]"));
			}
		}

		[Fact]
		public void AddingACardTwiceThenThreeMoreGivesOneEntryOfFive()
		{
			using (var press = NewGame())
			{
				AddDeck(press, "Main");
				var window = OpenWindow(press, 2);
				// The card list, the add buttons and the deck view stand side by side in that order.
				Func<Control, int> left = c => c.PointToScreen(System.Drawing.Point.Empty).X;
				Assert.True(left(Find<CardDataViewer>(window, "cdvCardData")) < left(Find<Button>(window, "btnAddToDeck")));
				Assert.True(left(Find<Button>(window, "btnAddToDeck")) < left(Find<DataGridView>(window, "dgvDeckView")));
				Find<Button>(window, "btnAddToDeck").PerformClick();
				Find<Button>(window, "btnAddToDeck").PerformClick();
				// Two single adds of card 2 and three more through the number prompt give 1 + 1 +
				// 3 = 5. All of them merge into the one entry for card 2 and template 1 (Basic).
				ClickWithNumber(window, "btnAddMultipleToDeck", "3");
				Assert.Equal(5, Count(press, "Main", 2, 1));
				Assert.Equal(1, Find<DataGridView>(window, "dgvDeckView").Rows.Count);
				Assert.Equal("Cards in Deck (5 cards):", Find<Label>(window, "lblCardsInDeck").Text);
			}
		}

		[Fact]
		public void AnAttributeNameWithAnApostropheIsShownInTheDeckView()
		{
			using (var press = NewGame())
			{
				// A column name with an apostrophe must survive the deck view's query. The new
				// column is NULL and is shown as (none).
				press.Game.ExecuteNonQuery("ALTER TABLE [PPCustom_CTT_Monster] ADD [Owner's Pet] TEXT");
				AddDeck(press, "Main");
				var window = OpenWindow(press, 2);
				Find<Button>(window, "btnAddToDeck").PerformClick();
				var view = Find<DataGridView>(window, "dgvDeckView");
				Assert.Contains("Owner's Pet: (none)", Convert.ToString(view.Rows[0].Cells[DeckEditor.FullViewFullCardDataColumn].Value));
			}
		}

		[Fact]
		public void DuplicatingAndRemovingCopiesChangeTheCountAndRemovingAllDropsTheEntry()
		{
			using (var press = NewGame())
			{
				AddDeck(press, "Main");
				// After the deck come template 1, card type 1 and a count of 2 for each listed
				// card, so cards 1 and 3 get an entry of 2 each.
				DeckEditor.AddCardsToDeck(press, "Main", 1, 1, 2, new[] { 1, 3 });
				var window = OpenWindow(press);
				var deckView = Find<DataGridView>(window, "dgvDeckView");
				Action<int, string, string> onEntry = (row, button, number) => {
					deckView.ClearSelection();
					deckView.Rows[row].Selected = true;
					ClickWithNumber(window, button, number);
				};
				// Entry 0 is card 1: duplicating 4 copies makes 2 + 4 = 6.
				onEntry(0, "btnDuplicateCard", "4");
				Assert.Equal(6, Count(press, "Main", 1, 1));
				// Removing 1 copy from card 3's entry leaves 1.
				onEntry(1, "btnDeleteCard", "1");
				Assert.Equal(1, Count(press, "Main", 3, 1));
				// Removing all 6 copies of card 1 drops that entry, leaving only card 3's single
				// copy.
				onEntry(0, "btnDeleteCard", "6");
				Assert.Equal(1, deckView.Rows.Count);
				Assert.Equal(1, DeckEditor.GetCardsInDeck(press, "Main"));
			}
		}

		[Fact]
		public void CardsInDeckCountsEveryCopy()
		{
			using (var press = NewGame())
			{
				AddDeck(press, "Main");
				DeckEditor.AddCardsToDeck(press, "Main", 1, 1, 2, new[] { 1, 3 });
				// Template 2 (Foil) makes a separate entry for card 1, so the total is 2 + 2 + 1 =
				// 5.
				DeckEditor.AddCardsToDeck(press, "Main", 2, 1, 1, new[] { 1 });
				Assert.Equal(5, DeckEditor.GetCardsInDeck(press, "Main"));
			}
		}

		[Fact]
		public void FilterSelectsByWordPhraseAndColumnWithTheTextOnlyInParameters()
		{
			using (var press = NewGame())
			{
				AddDeck(press, "Main");
				// Counts 1, 2, 4 and 8, so each sum tells which entries were selected.
				for (int card = 1; card <= 3; card++)
					DeckEditor.AddCardsToDeck(press, "Main", 1, 1, 1 << (card - 1), new[] { card });
				// The Foil Goblin entry holds 8, apart from the Basic Goblin entry of 4.
				DeckEditor.AddCardsToDeck(press, "Main", 2, 1, 8, new[] { 3 });
				var filter = new TableFilter();
				// The filter takes its columns from the deck view query, as in the window.
				filter.SetColumnGenerator(() => { ColumnCollection columns; DeckEditor.GetDeckViewQuery(press.Game, "Main", out columns); return columns; });
				Func<string, int> cardsShown = text => {
					Find<TextBox>(filter, "txtFilter").Text = text;
					IEnumerable<GameData.QueryParameter> parameters;
					string where = filter.GenerateWhereExpression(out parameters);
					// Each word, stripped of quotes and of any Column: prefix, must reach the
					// query only as a parameter value, never inside the WHERE text.
					foreach (string word in text.Split(' ', '"').Where(w => w != "").Select(w => w.Substring(w.IndexOf(':') + 1)))
					{
						Assert.DoesNotContain(word, where);
						Assert.Contains(parameters, p => ((string)p.Value).Contains(word));
					}
					return DeckEditor.GetCardsInDeck(press, "Main", where, parameters);
				};
				// Separate words match either one: Red finds Red Dragon (1) and Goblin finds both
				// Goblin entries (4 + 8), 13 in all.
				Assert.Equal(1 + 4 + 8, cardsShown("Red Goblin"));
				// A quoted phrase matches as a whole, so only Red Dragon (1) is found.
				Assert.Equal(1, cardsShown("\"Red Dragon\""));
				// Unquoted, Dragon also finds Blue Dragon, giving 1 + 2.
				Assert.Equal(1 + 2, cardsShown("Red Dragon"));
				// Column:text restricts the match to that column. Only the Foil entry has Foil as
				// its Template, and no template is called Dragon.
				Assert.Equal(8, cardsShown("Template:Foil"));
				Assert.Equal(0, cardsShown("Template:Dragon"));
			}
		}

		[Fact]
		public void RenameAndDuplicateKeepTheEntries()
		{
			using (var press = NewGame())
			{
				AddDeck(press, "Main");
				DeckEditor.AddCardsToDeck(press, "Main", 1, 1, 3, new[] { 2 });
				Assert.True(DeckEditor.RenameDeck(press, press, "Main", "Side"));
				Assert.False(TableExists(press, "Main"));
				IEnumerable<TableIdentifier> created;
				int id = Convert.ToInt32(press.Game.ExecuteScalar("SELECT [ID] FROM [PPSys_DeckTables]"));
				DeckEditor.DuplicateDecks(press, new[] { new TableIdentifier("Side", id) }, out created);
				// The copy of Side is named Side_1.
				Assert.Equal("Side_1", created.Single().Name);
				// Both decks keep the entry of 3 for card 2 and template 1.
				Assert.Equal(3, Count(press, "Side", 2, 1));
				Assert.Equal(3, Count(press, "Side_1", 2, 1));
			}
		}

		[Fact]
		public void DuplicatingAddingAndDeletingADeckShowTheSelectedDeckInAPaintedGrid()
		{
			using (var press = NewGame())
			using (var errors = new PaintErrors())
			{
				AddDeck(press, "Starter");
				DeckEditor.AddCardsToDeck(press, "Starter", 1, 1, 2, new[] { 1, 3 });
				var window = OpenWindow(press);
				// Refreshing the shown deck brings its current cell back, past the hidden columns.
				window.RefreshData();
				// Each click must leave a grid that paints without error, with only the expected
				// deck selected and named in the label, and with that many rows shown.
				Action<string, string, int> click = (button, deck, rows) => {
					Find<Button>(window, button).PerformClick();
					errors.Paint(window);
					Assert.Empty(errors);
					Assert.Equal(deck, string.Join(",", Find<ListBox>(window, "lbDecks").SelectedItems.Cast<System.Data.DataRowView>().Select(r => r["Name"])));
					Assert.Equal(deck, Find<Label>(window, "lblDeckName").Text);
					Assert.Equal(rows, Find<DataGridView>(window, "dgvDeckView").Rows.Count);
				};
				// Duplicating Starter selects the copy, which shows its 2 entries.
				click("btnDeckDuplicate", "Starter_1", 2);
				// The name for the Add Deck dialog is set up before its button is pressed.
				TypeNames(new Queue<string>(new[] { "Side" }));
				click("btnDeckAdd", "Side", 0);
				TestUtil.AnswerMessageBox("Yes");
				// After Side is deleted no deck is selected, so both the joined selection and the
				// label are empty.
				click("btnDeckDelete", "", 0);
			}
		}

		[Fact]
		public void AfterACardIsAddedTheNarrowCardListStillShowsItsNameColumn()
		{
			using (var press = NewGame())
			{
				press.Game.ExecuteNonQuery("ALTER TABLE [PPCustom_CTT_Monster] ADD COLUMN [Title] TEXT; ALTER TABLE [PPCustom_CTT_Monster] ADD COLUMN [Art] TEXT;");
				AddDeck(press, "Starter");
				var window = OpenWindow(press, 1);
				var grid = Find<CardDataViewer>(window, "cdvCardData").Controls.OfType<DataGridView>().Single();
				Find<Button>(window, "btnAddToDeck").PerformClick();
				// With Title and Art added, the card list's Name column must still have width in
				// row 0 after the add.
				Assert.NotEqual(0, grid.GetCellDisplayRectangle(grid.Columns["Name"].Index, 0, false).Width);
			}
		}

		[Fact]
		public void AfterARenameOnlyTheRenamedDeckIsSelectedWithItsCards()
		{
			using (var press = NewGame())
			{
				AddDeck(press, "Extra");
				AddDeck(press, "Starter");
				DeckEditor.AddCardsToDeck(press, "Starter", 1, 1, 2, new[] { 1, 3 });
				press.Show();
				var window = new DeckEditor(press);
				window.Show();
				var decks = Find<ListBox>(window, "lbDecks");
				decks.ClearSelected();
				// Index 1 is Starter, the deck that holds two entries.
				decks.SelectedIndex = 1;
				var name = Find<TextBox>(window, "txtDeckName");
				name.Focus();
				name.Text = "Main";
				decks.Focus();
				// Only Main, the renamed deck, is selected, and its two entries stay in view.
				Assert.Equal(new[] { "Main" }, decks.SelectedItems.Cast<object>().Select(decks.GetItemText));
				Assert.Equal(2, Find<DataGridView>(window, "dgvDeckView").Rows.Count);
			}
		}

		[Fact]
		public void DeletingADeckRemovesItsTable()
		{
			using (var press = NewGame())
			{
				AddDeck(press, "Main");
				int id = Convert.ToInt32(press.Game.ExecuteScalar("SELECT [ID] FROM [PPSys_DeckTables]"));
				// Answers the delete confirmation.
				TestUtil.AnswerMessageBox("Yes");
				Assert.True(DeckEditor.DeleteDecks(press, new[] { new TableIdentifier("Main", id) }));
				Assert.False(TableExists(press, "Main"));
				Assert.Equal(0L, press.Game.ExecuteScalar("SELECT COUNT(*) FROM [PPSys_DeckTables]"));
			}
		}
	}
}
