/*
 * Tests the Template Builder window against a card type named Monster with Name and Kind
 * attributes and two cards. Open creates the game, the card type and the window, and each test
 * disposes the PrintingPress itself. AddTemplate and PlaceField queue a dialog handler and then
 * press the window's button. Most asserts read the stored Preset back through GetPreset and check
 * its field mappings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Card_Builder.Card_Metadata;
using Card_Builder.Set_Editor;
using Card_Builder.Template_Builder;
using Xunit;

namespace Card_Builder.Tests
{
	public class TemplateBuilderTests
	{
		/// <summary>
		/// The search covers nested controls and takes the first match; a missing name throws.
		/// </summary>
		static T Get<T>(Control Parent, string Name) where T : Control
		{
			return (T)Parent.Controls.Find(Name, true)[0];
		}

		static void Click(Control Parent, string Name)
		{
			Get<Button>(Parent, Name).PerformClick();
		}

		/// <summary>
		/// A card type "Monster" (attributes Name and Kind) with two cards, made with the SQL that
		/// CardTypes.CreateCardType and AddAttribute run; and the Template Builder window open.
		/// </summary>
		static TemplateBuilder Open(out PrintingPress Press, out int CardType)
		{
			Press = new PrintingPress(null);
			Press.Show();
			// Keeping one connection open makes last_insert_rowid, which SQLite tracks per
			// connection, return the ID of the Monster row just inserted.
			using (Press.Game.CreateConnection())
			{
				Press.Game.ExecuteNonQuery("INSERT INTO [PPSys_CardTypeTables] ([Name]) VALUES ('Monster')");
				CardType = Convert.ToInt32(Press.Game.ExecuteScalar("SELECT last_insert_rowid();"));
			}
			Press.Game.ExecuteNonQuery("CREATE TABLE " + CardTypes.GetFullTableName("Monster") + " ('ID' INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, [Name] TEXT, [Kind] TEXT)");
			Press.Game.ExecuteNonQuery("INSERT INTO " + CardTypes.GetFullTableName("Monster") + " ([Name]) VALUES ('Goblin'), ('Troll')");
			var window = new TemplateBuilder(Press);
			window.Show();
			return window;
		}

		static int AddTemplate(TemplateBuilder Window, PrintingPress Press, string Name)
		{
			TestUtil.WhenOpen<AddTemplate>(d => {
				Get<TextBox>(d, "txtName").Text = Name;
				Click(d, "btnCreate");
			});
			Click(Window, "btnTemplateAdd");
			// Looks up the new template's ID by the name it was given.
			return Convert.ToInt32(Press.Game.ExecuteScalar("SELECT [ID] FROM [PPSys_Templates] WHERE [Name] = @N", new GameData.QueryParameter("N", Name)));
		}

		/// <summary>
		/// Adds a field through the dialog, its source chosen by name and its rectangle typed.
		/// </summary>
		static void PlaceField(TemplateBuilder Window, string Button, string Source, int X, int Y, int Width, int Height)
		{
			TestUtil.WhenOpen<AddField>(d => {
				var sources = Get<ComboBox>(d, "cbSource");
				// FindStringExact returns -1 for an unknown source, which leaves nothing selected.
				sources.SelectedIndex = sources.FindStringExact(Source);
				Get<NumericUpDown>(d, "numX").Value = X;
				Get<NumericUpDown>(d, "numY").Value = Y;
				Get<NumericUpDown>(d, "numWidth").Value = Width;
				Get<NumericUpDown>(d, "numHeight").Value = Height;
				Click(d, "btnOK");
			});
			Click(Window, Button);
		}

		static IList<FieldContent> Fields(PrintingPress Press, int Template)
		{
			// The fields are the preset's mappings stored under TemplateBuilder.MappingName, in
			// their stored order.
			return TemplateBuilder.GetPreset(Press.Game, Template).GetTableMappings().GetMappings(TemplateBuilder.MappingName);
		}

		static long Count(PrintingPress Press, string Table)
		{
			return Convert.ToInt64(Press.Game.ExecuteScalar("SELECT COUNT(*) FROM " + Table));
		}

		[Fact]
		public void AddingATemplateStoresAPresetForItsCardType()
		{
			var window = Open(out PrintingPress press, out int cardType);
			int id = AddTemplate(window, press, "Big");
			Assert.Equal(cardType, Convert.ToInt32(press.Game.ExecuteScalar("SELECT [CardTypeTable] FROM [PPSys_Templates] WHERE [ID] = " + id)));
			Preset preset = TemplateBuilder.GetPreset(press.Game, id);
			// A new template is expected to start at 750×1050 pixels.
			Assert.Equal(new Size(750, 1050), preset.CardDimensionsPx);
			// The template list shows entries as "card type - template name".
			Assert.Equal("Monster - Big", Get<ListBox>(window, "lbTemplates").Text);
			press.Dispose();
		}

		[Fact]
		public void ATakenTemplateNameIsRefused()
		{
			var window = Open(out PrintingPress press, out int cardType);
			AddTemplate(window, press, "Big");
			bool stayedOpen = false;
			TestUtil.WhenOpen<AddTemplate>(d => {
				// "big" differs from the existing "Big" only in case, and it must still be
				// refused.
				Get<TextBox>(d, "txtName").Text = "big";
				TestUtil.AnswerMessageBox("OK");
				Click(d, "btnCreate");
				// Still open once the refusal has gone back through the dialog's message loop.
				TestUtil.WhenOpen<AddTemplate>(again => { stayedOpen = true; Click(again, "btnCancel"); });
			});
			Click(window, "btnTemplateAdd");
			Assert.True(stayedOpen);
			Assert.Equal(1, Count(press, "[PPSys_Templates]"));
			press.Dispose();
		}

		[Fact]
		public void DuplicateCopiesThePreset()
		{
			var window = Open(out PrintingPress press, out int cardType);
			int id = AddTemplate(window, press, "Big");
			PlaceField(window, "btnFieldAdd", "Name", 10, 20, 300, 100);
			Click(window, "btnTemplateDuplicate");
			// The copy is the only row with another ID; its name gains the suffix _1, and its
			// preset bytes must match the original's.
			var copy = press.Game.ExecuteTable("SELECT [Name], [TemplateData] FROM [PPSys_Templates] WHERE [ID] <> " + id).Rows[0];
			Assert.Equal("Big_1", copy["Name"]);
			Assert.Equal(TemplateBuilder.GetPreset(press.Game, id).ToBytes(), (byte[])copy["TemplateData"]);
			press.Dispose();
		}

		[Fact]
		public void DeleteWarnsOfDecksAndRemovesTheTemplateAndItsDeckEntries()
		{
			var window = Open(out PrintingPress press, out int cardType);
			int id = AddTemplate(window, press, "Big");
			press.Game.ExecuteNonQuery("INSERT INTO [PPSys_DeckTables] ([Name]) VALUES ('Starter')");
			press.Game.ExecuteNonQuery("CREATE TABLE " + DeckEditor.GetFullTableName("Starter") + " ('ID' INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, 'CardType' INTEGER, 'Card' INTEGER, 'Template' INTEGER, 'Count' INTEGER, UNIQUE(CardType, Card, Template))");
			DeckEditor.AddCardsToDeck(press, "Starter", id, cardType, 2, new[] { 1, 2 });
			var asked = new List<string>();
			// Both confirmations, the second only because a deck uses the template.
			TestUtil.WhenOpen(f => f.Text == "Confirm Delete", f => {
				asked.Add(f.Text);
				TestUtil.WhenOpen(g => g.Text == "Really Confirm Delete", g => { asked.Add(g.Text); TestUtil.AnswerMessageBox("Yes"); });
				TestUtil.AnswerMessageBox("Yes");
			});
			Click(window, "btnTemplateDelete");
			Assert.Equal(new[] { "Confirm Delete", "Really Confirm Delete" }, asked);
			Assert.Equal(0, Count(press, "[PPSys_Templates]"));
			// Deleting the template must also clear the deck rows that used it.
			Assert.Equal(0, Count(press, DeckEditor.GetFullTableName("Starter")));
			press.Dispose();
		}

		[Fact]
		public void AFieldPlacedThroughTheDialogIsStoredWithItsRectangleAndSource()
		{
			var window = Open(out PrintingPress press, out int cardType);
			int id = AddTemplate(window, press, "Big");
			PlaceField(window, "btnFieldAdd", "Kind", 75, 105, 375, 210);
			FieldContent field = Fields(press, id).Single();
			// The rectangle is stored as fractions of the 750×1050 card: 75/750 = 0.1, 105/1050 =
			// 0.1, 375/750 = 0.5, 210/1050 = 0.2.
			Assert.Equal(new RectangleF(0.1f, 0.1f, 0.5f, 0.2f), field.ContentLocation);
			Assert.Equal(CardTypes.GetFullTableName("Monster", false), field.SourceTable);
			Assert.Equal("Kind", field.SourceColumn);
			// A field taken directly from a card-type column has no paired-data column name.
			Assert.Null(field.CTPairColumnName);
			Assert.Equal("Kind", Get<ListBox>(window, "lbxFields").Text);
			press.Dispose();
		}

		[Fact]
		public void TheFieldDialogRefusesOKWithoutASourceOrARectangle()
		{
			var window = Open(out PrintingPress press, out int cardType);
			int id = AddTemplate(window, press, "Big");
			int refusals = 0;
			// OK with no source, then with a source but no rectangle: each shows a message and
			// leaves the dialog open.
			Action<AddField> pressOK = null;
			// Trace: on the first call refusals is 0, so index -1 clears the source and OK is
			// refused. On the second call index 0 picks a source, but the rectangle is still zero,
			// so OK is refused again. On the third call the dialog is cancelled.
			pressOK = d => {
				if (refusals == 2)
				{
					Click(d, "btnCancel");
					return;
				}
				Get<ComboBox>(d, "cbSource").SelectedIndex = refusals - 1;
				TestUtil.WhenOpen(f => f.Text == "Field Error", f => { refusals++; f.Close(); });
				Click(d, "btnOK");
				// Queued again after each refused OK, to act on the dialog that is still open.
				TestUtil.WhenOpen(pressOK);
			};
			TestUtil.WhenOpen(pressOK);
			Click(window, "btnFieldAdd");
			Assert.Equal(2, refusals);
			Assert.Empty(Fields(press, id));
			press.Dispose();
		}

		[Fact]
		public void EditingMovingAndDeletingFieldsChangeTheStoredOrder()
		{
			var window = Open(out PrintingPress press, out int cardType);
			int id = AddTemplate(window, press, "Big");
			PlaceField(window, "btnFieldAdd", "Name", 0, 0, 100, 100);
			PlaceField(window, "btnFieldAdd", "Kind", 0, 0, 100, 100);
			// The new field goes first in the list, so Kind comes before Name, and it stays
			// selected for btnFieldDown to move.
			Assert.Equal(new[] { "Kind", "Name" }, Fields(press, id).Select(f => f.DisplayName));
			Click(window, "btnFieldDown");
			Assert.Equal(new[] { "Name", "Kind" }, Fields(press, id).Select(f => f.DisplayName));
			// The edit acts on the selected field, Kind, now second; it becomes Name with width
			// 50/750.
			PlaceField(window, "btnFieldEdit", "Name", 0, 0, 50, 100);
			Assert.Equal(new[] { "Name", "Name" }, Fields(press, id).Select(f => f.DisplayName));
			Assert.Equal(50 / 750f, Fields(press, id)[1].ContentLocation.Width);
			Click(window, "btnFieldDuplicate");
			Click(window, "btnFieldUp");
			Click(window, "btnFieldDelete");
			// Duplicate raises the count to three, Up moves the copy, and Delete removes the
			// selected field, leaving two.
			Assert.Equal(2, Fields(press, id).Count);
			press.Dispose();
		}

		[Fact]
		public void AMouseDownBelowTheFieldsLeavesNoFieldSelected()
		{
			var window = Open(out PrintingPress press, out int cardType);
			AddTemplate(window, press, "Big");
			PlaceField(window, "btnFieldAdd", "Name", 0, 0, 100, 100);
			PlaceField(window, "btnFieldAdd", "Kind", 0, 0, 100, 100);
			var fields = Get<ListBox>(window, "lbxFields");
			fields.SelectedIndex = 1;
			// Y sits 2 pixels above the bottom of the list's client area, below both items, so the
			// press hits no item.
			TestUtil.Raise(fields, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, fields.ClientSize.Height - 2, 0));
			Assert.Equal(-1, fields.SelectedIndex);
			press.Dispose();
		}

		[Fact]
		public void ChangingTheCardTypeMovesTheTemplateAndItsFieldsToIt()
		{
			var window = Open(out PrintingPress press, out int cardType);
			int id = AddTemplate(window, press, "Big");
			PlaceField(window, "btnFieldAdd", "Name", 0, 0, 100, 100);
			press.Game.ExecuteNonQuery("INSERT INTO [PPSys_CardTypeTables] ([Name]) VALUES ('Spell')");
			press.Game.ExecuteNonQuery("CREATE TABLE " + CardTypes.GetFullTableName("Spell") + " ('ID' INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, [Name] TEXT)");
			// RefreshData makes the Spell card type, added directly in SQL, show up in the combo
			// box.
			window.RefreshData();
			var types = Get<ComboBox>(window, "cbCardType");
			Assert.Equal("Monster", types.Text);
			types.SelectedIndex = types.FindStringExact("Spell");
			Assert.Equal("Spell - Big", Get<ListBox>(window, "lbTemplates").Text);
			// The fields must move with the template and now read from Spell's table.
			Assert.Equal(CardTypes.GetFullTableName("Spell", false), Fields(press, id).Single().SourceTable);
			press.Dispose();
		}

		[Fact]
		public void ChangingTheCardTypeOfOneOfThreeTemplatesChangesThatOneOnlyAndKeepsItSelected()
		{
			var window = Open(out PrintingPress press, out int cardType);
			// "Hero Card_1" looks like a duplicate's name, yet only this template must move.
			AddTemplate(window, press, "Hero Card");
			AddTemplate(window, press, "Villain Frame");
			int id = AddTemplate(window, press, "Hero Card_1");
			press.Game.ExecuteNonQuery("INSERT INTO [PPSys_CardTypeTables] ([Name]) VALUES ('Spell')");
			press.Game.ExecuteNonQuery("CREATE TABLE " + CardTypes.GetFullTableName("Spell") + " ('ID' INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, [Name] TEXT)");
			window.RefreshData();
			var types = Get<ComboBox>(window, "cbCardType");
			types.SelectedIndex = types.FindStringExact("Spell");
			Assert.Equal(new[] { id }, press.Game.ExecuteTable("SELECT [ID] FROM [PPSys_Templates] WHERE [CardTypeTable] <> " + cardType).Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[0])));
			var list = Get<ListBox>(window, "lbTemplates");
			Assert.Equal(new[] { "Spell - Hero Card_1" }, list.SelectedItems.Cast<object>().Select(list.GetItemText));
			press.Dispose();
		}

		[Fact]
		public void CardSizeClampsAndBadTextReturnsToTheLastValidValue()
		{
			var window = Open(out PrintingPress press, out int cardType);
			int id = AddTemplate(window, press, "Big");
			var width = Get<TextBox>(window, "txtCardWidth");
			// Both "20" and "wide" are expected to end as 12. The larger value is clamped to 12,
			// and the bad text goes back to the last valid value once focus leaves the box.
			foreach (string typed in new[] { "20", "wide" })
			{
				width.Focus();
				width.Text = typed;
				Get<TextBox>(window, "txtCardPpi").Focus();
				Assert.Equal("12", width.Text);
			}
			Assert.Equal(12f, TemplateBuilder.GetPreset(press.Game, id).CardWidth);
			press.Dispose();
		}

		[Fact]
		public void ARefusedRenameGivesTheNameBoxBackTheTemplatesOwnName()
		{
			var window = Open(out PrintingPress press, out int cardType);
			AddTemplate(window, press, "Big");
			AddTemplate(window, press, "Small");
			var name = Get<TextBox>(window, "txtTemplateName");
			name.Focus();
			name.Text = "Big";
			TestUtil.AnswerMessageBox("OK");
			Get<TextBox>(window, "txtCardPpi").Focus();
			// The name box holds the selected template, the last one added; "Big" is already
			// taken, so after the refusal the box must show "Small" again.
			Assert.Equal("Small", name.Text);
			press.Dispose();
		}

		[Fact]
		public void RenamingACardTypeAttributeRenamesTheTemplateFieldsThatUseIt()
		{
			var window = Open(out PrintingPress press, out int cardType);
			int id = AddTemplate(window, press, "Big");
			var preset = new Preset();
			var maps = new TableMappings();
			// One field reads Monster's Name column directly. The other reads Name from a paired
			// table, reached through Monster's Kind column.
			maps.AddField(TemplateBuilder.MappingName, new FieldContent { SourceTable = CardTypes.GetFullTableName("Monster", false), SourceColumn = "Name" });
			maps.AddField(TemplateBuilder.MappingName, new FieldContent { CTPairColumnName = "Kind", SourceTable = "PPCustom_PT_Kinds", SourceColumn = "Name" });
			preset.SetTableMappings(maps);
			TemplateBuilder.UpdatePreset(press, id, preset.ToBytes());
			// As CardTypes.EditAttribute calls it after renaming Name, then Kind.
			TemplateBuilder.RenameTemplateFieldsFromCardTypeField(press, cardType, CardTypes.GetFullTableName("Monster"), true, new Dictionary<string, string> { { "Name", "Title" } });
			TemplateBuilder.RenameTemplateFieldsFromCardTypeField(press, cardType, CardTypes.GetFullTableName("Monster"), true, new Dictionary<string, string> { { "Kind", "Race" } });
			// The first field is renamed to Title. The second field's name combines the paired
			// column's new name, Race, with its source column, Name.
			Assert.Equal(new[] { "Title", "Race Name" }, Fields(press, id).Select(f => f.DisplayName));
			press.Dispose();
		}
	}
}
