/*
 * Tests state that a game file carries beyond table data. The first test opens the CardTypes and
 * DeckEditor windows over three tables each, selects the second item in both lists and saves. It
 * then reopens the file to check which windows and selections come back, closes every window,
 * saves again, and expects a further open to show no windows. The second test opens each help
 * topic and reads the text shown.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Card_Builder.Card_Metadata;
using Card_Builder.Set_Editor;
using Xunit;

namespace Card_Builder.Tests
{
	public class LayoutTests
	{
		/// <summary>
		/// The search covers nested controls; Single throws if the name is missing or found more
		/// than once.
		/// </summary>
		static ListBox List(Form Window, string Name)
		{
			return (ListBox)Window.Controls.Find(Name, true).Single();
		}

		[Fact]
		public void SavedGameReopensItsWindowsWithTheSameItemsSelected()
		{
			// A fresh name per run keeps runs from sharing a file, and the file is deleted at the
			// end.
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + GameData.DefaultFileExtension);
			using (var press = new PrintingPress(null))
			{
				foreach (var name in new[] { "Alpha", "Beta", "Gamma" })
				{
					// Each name needs both its registry row and its table, so that both list boxes
					// show Alpha, Beta and Gamma.
					press.Game.ExecuteNonQuery("INSERT INTO [PPSys_CardTypeTables] ([Name]) VALUES (@Name)", new GameData.QueryParameter("Name", name));
					press.Game.ExecuteNonQuery("CREATE TABLE " + CardTypes.GetFullTableName(name) + " ('ID' INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT)");
					press.Game.ExecuteNonQuery("INSERT INTO [PPSys_DeckTables] ([Name]) VALUES (@Name)", new GameData.QueryParameter("Name", name));
					press.Game.ExecuteNonQuery("CREATE TABLE " + DeckEditor.GetFullTableName(name) + " ('ID' INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, 'CardType' INTEGER, 'Card' INTEGER, 'Template' INTEGER, 'Count' INTEGER, UNIQUE(CardType, Card, Template))");
				}
				press.Show();
				var types = new CardTypes(press);
				types.Show();
				var decks = new DeckEditor(press);
				decks.Show();
				foreach (var list in new[] { List(types, "lbCardTypes"), List(decks, "lbDecks") })
				{
					// Clearing first makes index 1 (Beta) the only selected item, even if the list
					// allows several selections.
					list.ClearSelected();
					list.SelectedIndex = 1;
				}
				press.SaveGame(file);
			}
			using (var press = new PrintingPress(file))
			{
				press.Show();
				var types = press.MdiChildren.OfType<CardTypes>().Single();
				var decks = press.MdiChildren.OfType<DeckEditor>().Single();
				Assert.Equal(new[] { "Beta" }, List(types, "lbCardTypes").SelectedItems.Cast<System.Data.DataRowView>().Select(r => r["Name"]));
				Assert.Equal(new[] { "Beta" }, List(decks, "lbDecks").SelectedItems.Cast<System.Data.DataRowView>().Select(r => r["Name"]));
				// Only the two windows that were open when the game was saved come back.
				Assert.Equal(2, press.MdiChildren.Length);
			}
			// The third open closes every child window before saving, so the fourth open should
			// restore no windows at all.
			using (var press = new PrintingPress(file))
			{
				foreach (var child in press.MdiChildren)
					child.Close();
				press.SaveGame(file);
			}
			using (var press = new PrintingPress(file))
				Assert.Empty(press.MdiChildren);
			File.Delete(file);
		}

		[Fact]
		public void EachWindowsHelpTopicOpensItsText()
		{
			using (var press = new PrintingPress(null))
			{
				foreach (var topic in new[] { "cardTypes", "pairedData", "cardData", "templateBuilder", "deckEditor" })
				{
					string shown = null;
					// The handler is registered before OpenDocumentation, so it is ready when the
					// help window appears. It copies the text and closes the form.
					TestUtil.WhenOpen(f => f.Controls.ContainsKey("txtHelp"), f => { shown = f.Controls["txtHelp"].Text; f.Close(); });
					press.OpenDocumentation(topic);
					Assert.Contains("select", shown);
					Assert.DoesNotContain("No help", shown);
				}
			}
		}
	}
}
