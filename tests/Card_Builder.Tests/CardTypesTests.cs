/*
 * Tests card type editing on a fresh PrintingPress game. Each fact builds types, attributes and
 * paired data tables, either through the AddCardType and AddAttributeDialog dialogs or with direct
 * SQL. The dialogs are driven by handlers registered before the CardTypes call that shows them.
 * Results are checked with queries on the SQLite schema and the PPSys_ metadata tables. The later
 * facts open the CardTypes window itself and press its buttons. AddType and AddAttribute fail the
 * test themselves when the call reports no change, so each fact only states its data and the rows
 * it expects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Card_Builder.Card_Metadata;
using Xunit;
using static Card_Builder.Tests.TestUtil;

namespace Card_Builder.Tests
{
	public class CardTypesTests
	{

		/// <summary>
		/// Flattens the control tree depth first, each parent before its children, so a control
		/// nested in panels can be found by its text.
		/// </summary>
		static IEnumerable<Control> All(Control Parent)
		{
			return Parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
		}

		static object Scalar(PrintingPress Press, string Query)
		{
			return Press.Game.ExecuteScalar(Query);
		}

		/// <summary>
		/// Adds a type through the Add Card Type dialog, as the window's + button does.
		/// </summary>
		static int AddType(PrintingPress Press, string Name)
		{
			// Registered before CreateCardType shows the dialog; it types the name and presses
			// Create.
			TestUtil.WhenOpen<AddCardType>(d => {
				Find<TextBox>(d, "txtName").Text = Name;
				Find<Button>(d, "btnCreate").PerformClick();
			});
			string created;
			// A taken name makes CreateCardType return false and fails the test here, so callers
			// must pass a fresh name. The new ID is then read back by name from the metadata
			// table.
			Assert.True(CardTypes.CreateCardType(Press, null, out created));
			return Convert.ToInt32(Press.Game.ExecuteScalar("SELECT [ID] FROM [PPSys_CardTypeTables] WHERE [Name] = @Name", new GameData.QueryParameter("Name", Name)));
		}

		/// <summary>
		/// Fills the attribute dialog; null leaves a field as the dialog shows it.
		/// </summary>
		static void WhenAttributeDialog(string Name, string Type, string Default)
		{
			TestUtil.WhenOpen<AddAttributeDialog>(d => {
				if (Name != null)
					Find<TextBox>(d, "txtName").Text = Name;
				if (Type != null)
					Find<ComboBox>(d, "cbType").SelectedItem = Type;
				// cbDefault and txtDefault share the default field. When the combo is visible, as
				// with the Colors type in these tests, the default is picked from its rows by
				// exact text. A text it does not hold gives index -1, which clears the choice.
				// Otherwise the text box takes the default.
				var rows = Find<ComboBox>(d, "cbDefault");
				if (Default != null && rows.Visible)
					rows.SelectedIndex = rows.FindStringExact(Default);
				else if (Default != null)
					Find<TextBox>(d, "txtDefault").Text = Default;
				Find<Button>(d, "btnOK").PerformClick();
			});
		}

		static void AddAttribute(PrintingPress Press, int TypeID, string Name, string Type, string Default = null)
		{
			WhenAttributeDialog(Name, Type, Default);
			string created;
			// The type name is fixed to Creature, so this helper fits only a type added under that
			// name.
			Assert.True(CardTypes.AddAttribute(Press, null, "Creature", TypeID, out created));
		}

		/// <summary>
		/// A paired data table made as PairedData.CreateTable makes it, with rows Red (ID 1) and Blue.
		/// </summary>
		static int AddColors(PrintingPress Press)
		{
			// On the fresh table the autoincrement IDs are Red 1 and Blue 2, and the facts rely on
			// Blue being 2. The returned ID is the key-value metadata row, which relationship rows
			// store as PairedDataTypeTable.
			Press.Game.ExecuteNonQuery("INSERT INTO [PPSys_KeyValueTables]([Name]) VALUES ('Colors'); CREATE TABLE [PPCustom_PT_Colors] ('ID' INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT,'Name' TEXT NOT NULL UNIQUE); INSERT INTO [PPCustom_PT_Colors]([Name]) VALUES ('Red'), ('Blue');");
			return Convert.ToInt32(Scalar(Press, "SELECT [ID] FROM [PPSys_KeyValueTables] WHERE [Name] = 'Colors'"));
		}

		static int Tables(PrintingPress Press, string Name)
		{
			// Counts tables of exactly this name in sqlite_master: 1 when the table exists, 0 when
			// it does not.
			return Convert.ToInt32(Press.Game.ExecuteScalar("SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = @Name", new GameData.QueryParameter("Name", Name)));
		}

		static string Link(PrintingPress Press, int TypeID, string Field)
		{
			// Gives the paired table ID that a field links to, as a string. When no relationship
			// row matches, Convert.ToString yields "".
			return Convert.ToString(Press.Game.ExecuteScalar("SELECT [PairedDataTypeTable] FROM [PPSys_CardTypeRelationships] WHERE [CardTypeTable] = @ID AND [CardTypeField] = @Field", new GameData.QueryParameter("ID", TypeID), new GameData.QueryParameter("Field", Field)));
		}

		[Fact]
		public void CreatingATypeMakesItsTableAndMetaRow()
		{
			using (var press = new PrintingPress(null))
			{
				int id = AddType(press, "Creature");
				Assert.True(id > 0);
				Assert.Equal(1, Tables(press, "PPCustom_CTT_Creature"));
				// A new type's table holds ID and exactly one other column, Name.
				Assert.Equal("Name", Convert.ToString(Scalar(press, "SELECT name FROM pragma_table_info('PPCustom_CTT_Creature') WHERE name <> 'ID'")));
				// Order then holds one entry, 0, for that single column.
				Assert.Equal("0", Scalar(press, "SELECT [Order] FROM [PPSys_CardTypeTables]"));
			}
		}

		[Fact]
		public void ATakenTypeNameIsRefusedAndTheDialogStaysOpen()
		{
			using (var press = new PrintingPress(null))
			{
				AddType(press, "Creature");
				bool stayedOpen = false;
				TestUtil.WhenOpen<AddCardType>(d => {
					// The lowercase name still collides with Creature, so the check ignores case.
					Find<TextBox>(d, "txtName").Text = "creature";
					// The refusal shows a message box, and its OK answer is queued before the
					// click that raises it.
					TestUtil.AnswerMessageBox("OK");
					Find<Button>(d, "btnCreate").PerformClick();
					// Registered inside the first handler so that it catches the dialog still open
					// after the refusal. Cancel then ends the call with false.
					TestUtil.WhenOpen<AddCardType>(Still => { stayedOpen = true; Find<Button>(Still, "btnCancel").PerformClick(); });
				});
				string created;
				Assert.False(CardTypes.CreateCardType(press, null, out created));
				Assert.True(stayedOpen);
				Assert.Equal(1L, Scalar(press, "SELECT COUNT(*) FROM [PPSys_CardTypeTables]"));
				// Neither a second metadata row nor a second PPCustom_CTT_ table was made.
				Assert.Equal(1L, Scalar(press, "SELECT COUNT(*) FROM sqlite_master WHERE name LIKE 'PPCustom_CTT_%'"));
			}
		}

		[Fact]
		public void RenamingMovesTheTableAndTheMetaRow()
		{
			using (var press = new PrintingPress(null))
			{
				int id = AddType(press, "Creature");
				press.Game.ExecuteNonQuery("INSERT INTO [PPCustom_CTT_Creature]([Name]) VALUES ('Goblin')");
				// The metadata row keeps its ID, and the row inserted before the rename moves with
				// the table.
				Assert.True(CardTypes.RenameTable(press, null, "Creature", "Beast"));
				Assert.Equal("Beast", Scalar(press, "SELECT [Name] FROM [PPSys_CardTypeTables] WHERE [ID] = " + id));
				Assert.Equal(0, Tables(press, "PPCustom_CTT_Creature"));
				Assert.Equal("Goblin", Scalar(press, "SELECT [Name] FROM [PPCustom_CTT_Beast]"));
			}
		}

		[Fact]
		public void DuplicatingCopiesRowsAndPairedDataLinks()
		{
			using (var press = new PrintingPress(null))
			{
				int id = AddType(press, "Creature");
				int colors = AddColors(press);
				AddAttribute(press, id, "Color", "Colors");
				// Color holds a row ID of the Colors table; 2 is Blue.
				press.Game.ExecuteNonQuery("INSERT INTO [PPCustom_CTT_Creature]([Name], [Color]) VALUES ('Goblin', 2)");
				IEnumerable<TableIdentifier> created;
				Assert.True(CardTypes.DuplicateCardType(press, new[] { new TableIdentifier("Creature", id) }, out created));
				var copy = created.Single();
				// DuplicateCardType chooses the copy's name, so its table is reached through the
				// returned identifier.
				Assert.Equal("Goblin", Scalar(press, "SELECT [Name] FROM [PPCustom_CTT_" + copy.Name + "] WHERE [Color] = 2"));
				// The copy links to the same Colors table, not to a copy of it.
				Assert.Equal(colors.ToString(), Link(press, copy.ID, "Color"));
			}
		}

		[Fact]
		public void DeletingATypeRemovesItsTableLinksTemplatesAndDeckEntries()
		{
			using (var press = new PrintingPress(null))
			{
				int id = AddType(press, "Creature");
				AddColors(press);
				AddAttribute(press, id, "Color", "Colors");
				// The template and the deck entry both reference the type's ID, so the delete must
				// clear them along with the type, its table and its link.
				press.Game.ExecuteNonQuery("INSERT INTO [PPSys_Templates]([Name], [CardTypeTable]) VALUES ('Front', @ID); INSERT INTO [PPSys_DeckTables]([Name]) VALUES ('Deck'); CREATE TABLE [PPCustom_DT_Deck] ([ID] INTEGER PRIMARY KEY, [CardType] INTEGER, [Card] INTEGER, [Template] INTEGER, [Count] INTEGER); INSERT INTO [PPCustom_DT_Deck]([CardType], [Card], [Template], [Count]) SELECT @ID, 1, [ID], 1 FROM [PPSys_Templates];", new GameData.QueryParameter("ID", id));
				// The second question comes because the type has a template.
				TestUtil.WhenOpen(f => f.Text == "Confirm Delete", f => {
					// Queued before the Yes click, so it answers the template question that the
					// click leads to.
					TestUtil.AnswerMessageBox("Yes");
					// Button text is compared with & removed, so a mnemonic marker in the caption
					// does not stop the match.
					All(f).OfType<Button>().First(b => b.Text.Replace("&", "") == "Yes").PerformClick();
				});
				Assert.True(CardTypes.DeleteCardTypes(press, new[] { new TableIdentifier("Creature", id) }));
				Assert.Equal(0, Tables(press, "PPCustom_CTT_Creature"));
				foreach (var table in new[] { "PPSys_CardTypeTables", "PPSys_CardTypeRelationships", "PPSys_Templates", "PPCustom_DT_Deck" })
					Assert.Equal(0L, Scalar(press, "SELECT COUNT(*) FROM [" + table + "]"));
			}
		}

		[Fact]
		public void AnAttributeAddedWithADefaultFillsItInNewRows()
		{
			using (var press = new PrintingPress(null))
			{
				int id = AddType(press, "Creature");
				AddAttribute(press, id, "Power", "Text", "It's 5");
				press.Game.ExecuteNonQuery("INSERT INTO [PPCustom_CTT_Creature]([Name]) VALUES ('Goblin')");
				Assert.Equal("It's 5", Scalar(press, "SELECT [Power] FROM [PPCustom_CTT_Creature]"));
				// Order grows to 0,1 as Power becomes the second column after Name.
				Assert.Equal("0,1", Scalar(press, "SELECT [Order] FROM [PPSys_CardTypeTables]"));
				// Saving the edit dialog unchanged gives back the same default.
				WhenAttributeDialog(null, null, null);
				string column = "Power";
				Assert.True(CardTypes.EditAttribute(press, null, "Creature", id, ref column));
				// SQLite keeps the default as a quoted literal with the apostrophe doubled, so
				// It's 5 reads back as 'It''s 5'.
				Assert.Equal("'It''s 5'", Scalar(press, "SELECT dflt_value FROM pragma_table_info('PPCustom_CTT_Creature') WHERE name = 'Power'"));
			}
		}

		[Fact]
		public void ATakenAttributeNameIsRefusedAndChangesNothing()
		{
			using (var press = new PrintingPress(null))
			{
				int id = AddType(press, "Creature");
				bool stayedOpen = false;
				TestUtil.WhenOpen<AddAttributeDialog>(d => {
					Find<TextBox>(d, "txtName").Text = "name";
					TestUtil.AnswerMessageBox("OK");
					Find<Button>(d, "btnOK").PerformClick();
					TestUtil.WhenOpen<AddAttributeDialog>(Still => { stayedOpen = true; Find<Button>(Still, "btnCancel").PerformClick(); });
				});
				string created;
				Assert.False(CardTypes.AddAttribute(press, null, "Creature", id, out created));
				Assert.True(stayedOpen);
				Assert.Equal(2L, Scalar(press, "SELECT COUNT(*) FROM pragma_table_info('PPCustom_CTT_Creature')"));
			}
		}

		[Fact]
		public void EditingAnAttributesTypeDropsItsValues()
		{
			using (var press = new PrintingPress(null))
			{
				int id = AddType(press, "Creature");
				AddAttribute(press, id, "Power", "Text");
				press.Game.ExecuteNonQuery("INSERT INTO [PPCustom_CTT_Creature]([Name], [Power]) VALUES ('Goblin', '3')");
				// Renames Power to Art and changes its type from Text to Image in one edit.
				WhenAttributeDialog("Art", "Image", null);
				string column = "Power";
				Assert.True(CardTypes.EditAttribute(press, null, "Creature", id, ref column));
				// EditAttribute passes the new column name back through column.
				Assert.Equal("Art", column);
				// The old value '3' is dropped rather than carried into the BLOB column.
				Assert.Equal(DBNull.Value, Scalar(press, "SELECT [Art] FROM [PPCustom_CTT_Creature] WHERE [Name] = 'Goblin'"));
				Assert.Equal("BLOB", Scalar(press, "SELECT type FROM pragma_table_info('PPCustom_CTT_Creature') WHERE name = 'Art'"));
			}
		}

		[Fact]
		public void APairedDataAttributeAddsItsRelationshipRowAndHoldsARowID()
		{
			using (var press = new PrintingPress(null))
			{
				int id = AddType(press, "Creature");
				int colors = AddColors(press);
				// The default is given as the row text Blue and stored as that row's ID.
				AddAttribute(press, id, "Color", "Colors", "Blue");
				Assert.Equal(colors.ToString(), Link(press, id, "Color"));
				press.Game.ExecuteNonQuery("INSERT INTO [PPCustom_CTT_Creature]([Name]) VALUES ('Goblin')");
				// The full card view adds a Color Name column that resolves the stored ID. The
				// Goblin row, ID 1, got Blue from the default.
				Assert.Equal("Blue", CardTypes.GetScalarFromFullCardView(press.Game, "Creature", "Color Name", "ID", 1));
			}
		}

		[Fact]
		public void RenamingAPairedDataAttributeKeepsItsValuesLinkAndDefault()
		{
			using (var press = new PrintingPress(null))
			{
				int id = AddType(press, "Creature");
				int colors = AddColors(press);
				AddAttribute(press, id, "Color", "Colors", "Blue");
				press.Game.ExecuteNonQuery("INSERT INTO [PPCustom_CTT_Creature]([Name], [Color]) VALUES ('Goblin', 1)");
				WhenAttributeDialog("Hue", null, null);
				string column = "Color";
				Assert.True(CardTypes.EditAttribute(press, null, "Creature", id, ref column));
				// The stored value 1 (Red) survives the rename.
				Assert.Equal(1L, Scalar(press, "SELECT [Hue] FROM [PPCustom_CTT_Creature]"));
				Assert.Equal(colors.ToString(), Link(press, id, "Hue"));
				// The relationship row moved to Hue, so none remains under Color.
				Assert.Equal("", Link(press, id, "Color"));
				// The default is still Blue's row ID, 2.
				Assert.Equal("2", Scalar(press, "SELECT dflt_value FROM pragma_table_info('PPCustom_CTT_Creature') WHERE name = 'Hue'"));
			}
		}

		[Fact]
		public void ReorderingInTheWindowPersistsTheOrderColumn()
		{
			using (var press = new PrintingPress(null))
			{
				int id = AddType(press, "Creature");
				AddAttribute(press, id, "Power", "Text");
				press.Show();
				// The main window is shown first, then the CardTypes window that takes it.
				var window = new CardTypes(press);
				window.Show();
				var grid = Find<DataGridView>(window, "dgvAttributes");
				grid.ClearSelection();
				// Row 1 is Power, since the starting order 0,1 puts Name in row 0.
				grid.Rows[1].Selected = true;
				Find<Button>(window, "btnDisplayUp").PerformClick();
				// After Power moves up, the list reads 1,0.
				Assert.Equal("1,0", Scalar(press, "SELECT [Order] FROM [PPSys_CardTypeTables]"));
				Assert.Equal("Power", ((CardTypes.AttributeData)grid.Rows[0].DataBoundItem).Name);
				// The selection follows the moved row to its new place.
				Assert.True(grid.Rows[0].Selected);
			}
		}

		[Fact]
		public void AfterARenameOnlyTheRenamedTypeIsSelectedAndShown()
		{
			using (var press = new PrintingPress(null))
			{
				foreach (string type in new[] { "Artifact", "Creature", "Spell" })
					press.Game.ExecuteNonQuery("INSERT INTO [PPSys_CardTypeTables] ([Name]) VALUES (@Name); CREATE TABLE " + CardTypes.GetFullTableName(type) + " ('ID' INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT)", new GameData.QueryParameter("Name", type));
				press.Show();
				var window = new CardTypes(press);
				window.Show();
				var list = Find<ListBox>(window, "lbCardTypes");
				list.ClearSelected();
				// Index 2 is Spell, the last of the three.
				list.SelectedIndex = 2;
				var name = Find<TextBox>(window, "txtCardTypeName");
				// The name is typed while the text box has focus and is committed when focus moves
				// back to the list.
				name.Focus();
				name.Text = "Sorcery";
				list.Focus();
				// Exactly one item is selected, and it is the renamed one.
				Assert.Equal(new[] { "Sorcery" }, list.SelectedItems.Cast<object>().Select(list.GetItemText));
				Assert.Equal("Sorcery", Find<Label>(window, "lblCardTypeName").Text);
			}
		}

		[Fact]
		public void DeletingAMiddleAttributeInTheWindowKeepsTheOthersInOrder()
		{
			using (var press = new PrintingPress(null))
			{
				int id = AddType(press, "Creature");
				AddAttribute(press, id, "Power", "Text");
				AddAttribute(press, id, "Cost", "Text");
				// Order gives each column's display place, in column order Name, Power, Cost. So
				// 2,0,1 shows Power first, then Cost, then Name.
				press.Game.ExecuteNonQuery("UPDATE [PPSys_CardTypeTables] SET [Order] = '2,0,1'");
				press.Show();
				var window = new CardTypes(press);
				window.Show();
				var grid = Find<DataGridView>(window, "dgvAttributes");
				grid.ClearSelection();
				// Row 0 is therefore Power, the middle column.
				grid.Rows[0].Selected = true;
				TestUtil.AnswerMessageBox("Yes");
				Find<Button>(window, "btnAttributeDelete").PerformClick();
				// With Power gone, the remaining places close up: Cost goes from 1 to 0 and Name
				// from 2 to 1, giving 1,0.
				Assert.Equal("1,0", Scalar(press, "SELECT [Order] FROM [PPSys_CardTypeTables]"));
			}
		}

		[Fact]
		public void PickingADefaultTemplateInTheWindowStoresIt()
		{
			using (var press = new PrintingPress(null))
			{
				int id = AddType(press, "Creature");
				press.Game.ExecuteNonQuery("INSERT INTO [PPSys_Templates]([Name], [CardTypeTable]) VALUES ('Front', @ID)", new GameData.QueryParameter("ID", id));
				press.Show();
				var window = new CardTypes(press);
				window.Show();
				// Front is the only template, so the stored DefaultTemplate 1 is its row ID.
				Find<ComboBox>(window, "cbDefaultTemplate").SelectedIndex = 1;
				Assert.Equal(1L, Scalar(press, "SELECT [DefaultTemplate] FROM [PPSys_CardTypeTables]"));
			}
		}
	}
}
