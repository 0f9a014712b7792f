/*
 * Tests GameData's round trip between a stored table and an editable DataTable. WithTable builds a
 * game whose table [T] holds one row with a blob, and Rows flattens the whole table to a single
 * string so that one assert can check every cell. Each test first calls ExecuteDisplayTable, which
 * fills a DataTable and a ColumnCollection. It then edits the DataTable and passes it back to
 * UpdateTable with that same ColumnCollection.
 */
using System;
using System.Data;
using System.Linq;
using Card_Builder.Utilities;
using Xunit;

namespace Card_Builder.Tests
{
	public class GameDataTests
	{
		/// <summary>
		/// These bytes flatten to "123" in Rows, which is the form the asserts expect.
		/// </summary>
		static readonly byte[] Image = { 1, 2, 3 };

		/// <summary>
		/// A game with table [T] (ID, Name, Art as an image) holding the row ('a', Image).
		/// </summary>
		static GameData WithTable()
		{
			var game = new GameData();
			game.ExecuteNonQuery("CREATE TABLE [T] ([ID] INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, [Name] TEXT, [Art] BLOB)");
			game.ExecuteNonQuery("INSERT INTO [T] ([Name], [Art]) VALUES ('a', @Art)", new GameData.QueryParameter("Art", Image));
			return game;
		}

		/// <summary>
		/// Columns are joined with commas and rows with semicolons. A blob becomes its byte values
		/// written one after another, so {1, 2, 3} gives "123", and a DBNull cell gives an empty
		/// string.
		/// </summary>
		static string Rows(GameData Game)
		{
			return string.Join(";", Game.ExecuteTable("SELECT * FROM [T]").Rows.Cast<DataRow>()
				.Select(r => string.Join(",", r.ItemArray.Select(v => v is byte[] ? string.Concat((byte[])v) : Convert.ToString(v)))));
		}

		[Fact]
		public void UpdateTableInsertsModifiesAndDeletesTheRowsOfTheDisplayTable()
		{
			using (var game = WithTable())
			{
				DataTable table;
				ColumnCollection columns;
				game.ExecuteDisplayTable("T", out table, out columns);
				table.Rows[0]["Name"] = "b";
				// A null ID lets the database choose the key, and the assert below expects that
				// key, 2 as a long, to be written back into the added row.
				var added = table.Rows.Add(null, "c", new byte[] { 4 });
				game.UpdateTable(columns, table, true);
				Assert.Equal("1,b,123;2,c,4", Rows(game));
				Assert.Equal(2L, added["ID"]);

				// Delete only marks the row, so the second UpdateTable call is what removes it
				// from [T].
				table.Rows[0].Delete();
				game.UpdateTable(columns, table, true);
				Assert.Equal("2,c,4", Rows(game));
			}
		}

		[Fact]
		public void ARowWhoseKeyWasEditedUpdatesItsOwnStoredRow()
		{
			using (var game = WithTable())
			{
				game.ExecuteNonQuery("INSERT INTO [T] ([Name]) VALUES ('b')");
				DataTable table;
				ColumnCollection columns;
				game.ExecuteDisplayTable("T", out table, out columns);
				// The key is changed to 2, which another stored row already holds, yet only row 1
				// is expected to take the new name. The update therefore has to locate the row by
				// its original key.
				table.Rows[0]["ID"] = 2;
				table.Rows[0]["Name"] = "x";
				game.UpdateTable(columns, table, true);
				Assert.Equal("1,x,123;2,b,", Rows(game));
			}
		}

		[Fact]
		public void AnImageCellLeftNullKeepsTheStoredImageAndAnEmptyOneClearsIt()
		{
			using (var game = WithTable())
			{
				DataTable table;
				ColumnCollection columns;
				game.ExecuteDisplayTable("T", out table, out columns);
				// The display table leaves image cells empty even when bytes are stored. A null
				// image cell must therefore mean "unchanged", while an empty array means "clear".
				Assert.Equal(DBNull.Value, table.Rows[0]["Art"]);
				table.Rows[0]["Name"] = "b";
				game.UpdateTable(columns, table, true);
				Assert.Equal("1,b,123", Rows(game));

				table.Rows[0]["Art"] = new byte[0];
				game.UpdateTable(columns, table, true);
				Assert.Equal("1,b,", Rows(game));
			}
		}

		[Fact]
		public void ExecuteColumnDataGivesTheColumnsInOrderWithTheKeyMarked()
		{
			using (var game = WithTable())
			{
				var columns = game.ExecuteColumnData("T");
				// The columns are expected in their declared order, with only ID marked as the
				// key.
				Assert.Equal(new[] { "ID", "Name", "Art" }, columns.Select(c => c.DisplayName));
				Assert.Equal(new[] { true, false, false }, columns.Select(c => c.IsPrimaryKey));
				Assert.True(columns["Art"].IsImageColumn);
				Assert.Same(columns["ID"], columns.PrimaryKeyColumn);
			}
		}
	}
}
