/*
 * Drives the PairedData window and its dialogs much as a user would. WhenOpen handlers are queued
 * before each action that opens a dialog, and they fill in the fields, press buttons, and
 * sometimes queue handlers for the next dialog. Private controls are reached by reflection through
 * Get, and protected event methods are called through Raise. After each action, the tests check
 * the registry table PPSys_KeyValueTables and the PPCustom_PT_ table behind each name.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Card_Builder.Paired_Data;
using Card_Builder.Utilities;
using Xunit;
using static Card_Builder.Tests.TestUtil;

namespace Card_Builder.Tests
{
	public class PairedDataTests
	{
		/// <summary>
		/// Reads a private instance field; a wrong name makes GetField return null and the call
		/// throw.
		/// </summary>
		static T Get<T>(object Owner, string Name)
		{
			return (T)Owner.GetType().GetField(Name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Owner);
		}

		static Button ButtonOf(Control Parent, string Text)
		{
			// The '&' mnemonic markers are removed so that "&Yes" matches "Yes".
			return Parent.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == Text);
		}

		/// <summary>
		/// Types a name into a name dialog and presses its OK button.
		/// </summary>
		static void Type(Form Dialog, string Name)
		{
			Find<TextBox>(Dialog, "txtName").Text = Name;
			((Button)Dialog.AcceptButton).PerformClick();
		}

		/// <summary>
		/// Answers Yes to this many "Confirm Delete" message boxes, one after the other.
		/// </summary>
		static void Confirm(int Times, Form Answered = null)
		{
			// Before clicking Yes, each handler queues the next one and passes the box it is
			// answering as Answered, so that handler waits for a new box. Trace for Confirm(2):
			// the first box queues Confirm(1) and is answered; Confirm(1) then answers the second
			// box.
			TestUtil.WhenOpen(f => f.Text == "Confirm Delete" && f != Answered, f => {
				if (Times > 1)
					Confirm(Times - 1, f);
				ButtonOf(f, "Yes").PerformClick();
			});
		}

		static PairedData Open(PrintingPress Press)
		{
			Press.Show();
			var window = new PairedData(Press);
			window.Show();
			return window;
		}

		static void Create(PrintingPress Press, string Table)
		{
			// The dialog handler is queued before CreateTable opens the dialog; the created name
			// is not used.
			TestUtil.WhenOpen<AddPairedDataTable>(d => Type(d, Table));
			string created;
			PairedData.CreateTable(Press, Press, out created);
		}

		static object[] Column(PrintingPress Press, string Table, string Column)
		{
			// Returns one column of the table behind a paired-data name, one value per row.
			return Press.Game.ExecuteTable("SELECT [" + Column + "] FROM " + PairedData.GetFullTableName(Table)).Rows.Cast<DataRow>().Select(r => r[0]).ToArray();
		}

		[Fact]
		public void ACreatedTableHasItsMetaRowAndIdAndNameColumns()
		{
			using (var press = new PrintingPress(null))
			{
				var window = Open(press);
				TestUtil.WhenOpen<AddPairedDataTable>(d => Type(d, "Colors"));
				Get<Button>(window, "btnAddTable").PerformClick();

				// The newly created table is expected to become the one shown.
				Assert.Equal("Colors", Get<ComboBox>(window, "cbDataType").SelectedValue);
				Assert.Equal(1L, press.Game.ExecuteScalar("SELECT COUNT(*) FROM [PPSys_KeyValueTables] WHERE [Name] = 'Colors'"));
				var columns = press.Game.ExecuteColumnData(PairedData.GetFullTableName("Colors"));
				Assert.Equal(new[] { "ID", "Name" }, columns.Select(c => c.DisplayName));
				Assert.Equal("ID", columns.PrimaryKeyColumn.DisplayName);
			}
		}

		[Fact]
		public void ATakenNameIsRefusedAndChangesNothing()
		{
			using (var press = new PrintingPress(null))
			{
				Create(press, "Colors");
				bool refused = false, stayedOpen = false;
				TestUtil.WhenOpen<AddPairedDataTable>(d => {
					// The handler for the error box is queued before the name is typed. "colors"
					// differs from the existing "Colors" only in case, so the name check must
					// ignore case.
					TestUtil.WhenOpen(f => f.Text == "Name Error", f => { refused = true; ButtonOf(f, "OK").PerformClick(); });
					Type(d, "colors");
					// Read after the error box has closed: the name dialog must still be visible.
					stayedOpen = d.Visible;
					((Button)d.CancelButton).PerformClick();
				});
				string created;
				// The queued handler cancels the dialog, so CreateTable is expected to return
				// false.
				Assert.False(PairedData.CreateTable(press, press, out created));
				Assert.True(refused && stayedOpen);
				Assert.Equal(1L, press.Game.ExecuteScalar("SELECT COUNT(*) FROM [PPSys_KeyValueTables]"));
			}
		}

		[Fact]
		public void RenameAndDuplicateFromManageTablesKeepTheRows()
		{
			using (var press = new PrintingPress(null))
			{
				Create(press, "Colors");
				press.Game.ExecuteNonQuery("INSERT INTO [PPCustom_PT_Colors] ([Name]) VALUES ('Red')");
				var window = Open(press);
				TestUtil.WhenOpen<ManagePairedDataTable>(m => {
					// Rename and Duplicate both act on the selected item, so the duplicate is made
					// from the renamed table. The expected names are Hues and Hues_1.
					Find<ListBox>(m, "lbxItems").SelectedItem = "Colors";
					TestUtil.WhenOpen<RenamePairedDataTable>(r => Type(r, "Hues"));
					ButtonOf(m, "Rename").PerformClick();
					ButtonOf(m, "Duplicate").PerformClick();
					ButtonOf(m, "Close").PerformClick();
				});
				Get<ToolStripMenuItem>(window, "manageTablesToolStripMenuItem").PerformClick();

				var tables = Get<ComboBox>(window, "cbDataType").Items.Cast<DataRowView>().Select(r => r["Name"]);
				Assert.Equal(new[] { "Hues", "Hues_1" }, tables);
				Assert.Equal(new object[] { "Red" }, Column(press, "Hues", "Name"));
				Assert.Equal(new object[] { "Red" }, Column(press, "Hues_1", "Name"));
				// Renaming must drop the old PPCustom_PT_Colors table rather than leave it beside
				// PPCustom_PT_Hues.
				Assert.Equal(0L, press.Game.ExecuteScalar("SELECT COUNT(*) FROM sqlite_master WHERE name = 'PPCustom_PT_Colors'"));
			}
		}

		[Fact]
		public void ATableAddedFromManageTablesLeavesTheShownTableShown()
		{
			using (var press = new PrintingPress(null))
			{
				Create(press, "Colors");
				var window = Open(press);
				TestUtil.WhenOpen<ManagePairedDataTable>(m => {
					TestUtil.WhenOpen<AddPairedDataTable>(d => Type(d, "Animals"));
					ButtonOf(m, "Add").PerformClick();
					ButtonOf(m, "Close").PerformClick();
				});
				Get<ToolStripMenuItem>(window, "manageTablesToolStripMenuItem").PerformClick();
				// A table added from the manage dialog joins the list, but Colors must stay
				// selected.
				Assert.Equal(2, Get<ComboBox>(window, "cbDataType").Items.Count);
				Assert.Equal("Colors", Get<ComboBox>(window, "cbDataType").SelectedValue);
			}
		}

		[Fact]
		public void DeletingATableRemovesItAndTheCardTypeAttributesLinkedToIt()
		{
			using (var press = new PrintingPress(null))
			{
				Create(press, "Colors");
				press.Game.ExecuteNonQuery("INSERT INTO [PPSys_CardTypeTables] ([Name]) VALUES ('Cards')");
				press.Game.ExecuteNonQuery("CREATE TABLE [PPCustom_CTT_Cards] ('ID' INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, [Title] TEXT, [Color] INTEGER)");
				// Links the Color column of the Cards card type to the Colors table. The test
				// expects the delete to remove this link and the column.
				press.Game.ExecuteNonQuery("INSERT INTO [PPSys_CardTypeRelationships] VALUES (1, 'Color', 1)");
				var window = Open(press);
				// Two confirmation boxes are expected, and both are answered Yes.
				Confirm(2);
				Get<ToolStripMenuItem>(window, "deleteToolStripMenuItem").PerformClick();

				Assert.Equal(0L, press.Game.ExecuteScalar("SELECT COUNT(*) FROM sqlite_master WHERE name = 'PPCustom_PT_Colors'"));
				Assert.Equal(0L, press.Game.ExecuteScalar("SELECT COUNT(*) FROM [PPSys_KeyValueTables]"));
				Assert.Equal(0L, press.Game.ExecuteScalar("SELECT COUNT(*) FROM [PPSys_CardTypeRelationships]"));
				Assert.Equal(new[] { "ID", "Title" }, press.Game.ExecuteColumnData("PPCustom_CTT_Cards").Select(c => c.DisplayName));
				// Once the only table is deleted, nothing is left selected.
				Assert.Equal(-1, Get<ComboBox>(window, "cbDataType").SelectedIndex);
			}
		}

		[Fact]
		public void AnImageFieldAddedInManageColumnsTakesBytesAndChangingItsTypeDropsThem()
		{
			using (var press = new PrintingPress(null))
			{
				Create(press, "Colors");
				var window = Open(press);
				var bytes = new byte[] { 1, 2, 3 };
				object[] stored = null;
				TestUtil.WhenOpen<ManageFields>(m => {
					TestUtil.WhenOpen<Paired_Data.AddField>(d => { Find<ComboBox>(d, "cbType").SelectedItem = Contents.Image; Type(d, "Art"); });
					ButtonOf(m, "Add").PerformClick();
					// Run while the manage dialog is still open, to check that the new Art column
					// accepts bytes.
					press.Game.ExecuteNonQuery("INSERT INTO [PPCustom_PT_Colors] ([Name], [Art]) VALUES ('Red', @Art)", new GameData.QueryParameter("Art", bytes));
					stored = Column(press, "Colors", "Art");
					Find<ListBox>(m, "lbxItems").SelectedItem = "Art";
					// Editing Art into the text field Note is expected to keep the row but empty
					// the value.
					TestUtil.WhenOpen<Paired_Data.AddField>(d => { Find<ComboBox>(d, "cbType").SelectedItem = Contents.Text; Type(d, "Note"); });
					ButtonOf(m, "Edit").PerformClick();
					ButtonOf(m, "Close").PerformClick();
				});
				Get<ToolStripMenuItem>(window, "manageColumnsToolStripMenuItem").PerformClick();

				Assert.Equal(new object[] { bytes }, stored);
				var note = press.Game.ExecuteColumnData(PairedData.GetFullTableName("Colors"))["Note"];
				Assert.Equal(Contents.Text, HelperFunctions.ContentFromType(note.DataType));
				Assert.Equal(new object[] { DBNull.Value }, Column(press, "Colors", "Note"));
				// The grid must rebuild its columns to follow the edited field.
				Assert.Equal(new[] { "ID", "Name", "Note" }, Get<DataGridView>(window, "dgvTableData").Columns.Cast<DataGridViewColumn>().Select(c => c.Name));
			}
		}

		[Fact]
		public void TheColumnDialogStaysOpenAfterATakenName()
		{
			using (var press = new PrintingPress(null))
			{
				Create(press, "Colors");
				var window = Open(press);
				bool stayedOpen = false;
				TestUtil.WhenOpen<Paired_Data.AddField>(d => {
					// OK is queued for the taken-name message; "name" clashes with the built-in
					// Name column even though the case differs.
					TestUtil.AnswerMessageBox("OK");
					Type(d, "name");
					// Queued after Type returns, this handler fires only if the dialog is still
					// open, which is what sets stayedOpen.
					TestUtil.WhenOpen<Paired_Data.AddField>(still => { stayedOpen = true; ((Button)still.CancelButton).PerformClick(); });
				});
				Get<ToolStripMenuItem>(window, "addColumnToolStripMenuItem").PerformClick();

				Assert.True(stayedOpen);
				// Only ID and Name exist, so the refused field was not added.
				Assert.Equal(2, press.Game.ExecuteColumnData(PairedData.GetFullTableName("Colors")).Count());
			}
		}

		[Fact]
		public void AGameSavedShowingATableDeletedSinceOpensWithTheWindow()
		{
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + GameData.DefaultFileExtension);
			using (var press = new PrintingPress(null))
			{
				Create(press, "Colors");
				Create(press, "Sizes");
				// Sizes is selected so that the saved layout points at it.
				Get<ComboBox>(Open(press), "cbDataType").SelectedIndex = 1;
				press.SaveGame(file);
			}
			using (var data = new GameData())
			{
				data.LoadFromFile(file);
				// The saved file is edited outside the window to remove Sizes, so that reopening
				// meets a layout that names a missing table.
				data.ExecuteNonQuery("DELETE FROM [PPSys_KeyValueTables] WHERE [Name] = 'Sizes'; DROP TABLE [PPCustom_PT_Sizes]");
				data.SaveToFile(file);
			}
			using (var press = new PrintingPress(file))
			{
				press.Show();
				Assert.Single(press.MdiChildren.OfType<PairedData>());
			}
			File.Delete(file);
		}

		[Fact]
		public void ARowTypedIntoTheGridIsInTheGameAfterTheRowIsLeft()
		{
			using (var press = new PrintingPress(null))
			{
				Create(press, "Colors");
				var grid = Get<DataGridView>(Open(press), "dgvTableData");
				int name = grid.Columns["Name"].Index;
				// The first move puts the current cell on the new row and begins an edit. Moving
				// again to the new row index, which has by then shifted down by one, leaves the
				// typed row and commits it.
				grid.CurrentCell = grid[name, grid.NewRowIndex];
				grid.BeginEdit(true);
				grid.EditingControl.Text = "Red";
				grid.CurrentCell = grid[name, grid.NewRowIndex];

				Assert.Equal(new object[] { "Red" }, Column(press, "Colors", "Name"));
			}
		}

		[Fact]
		public void TheRowCountFollowsARowDeletedInTheGrid()
		{
			using (var press = new PrintingPress(null))
			{
				Create(press, "Colors");
				press.Game.ExecuteNonQuery("INSERT INTO [PPCustom_PT_Colors] ([Name]) VALUES ('Red'), ('Blue'), ('Green')");
				var window = Open(press);
				var grid = Get<DataGridView>(window, "dgvTableData");
				grid.Rows[1].Selected = true;
				// A Delete key press with the second row selected should remove Blue only.
				Raise(grid, "OnKeyDown", new KeyEventArgs(Keys.Delete));

				Assert.Equal(new object[] { "Red", "Green" }, Column(press, "Colors", "Name"));
				// The count label must follow the deletion, showing 2 rows in the form "(2
				// tuples)".
				Assert.Equal("(2 tuples)", Get<Label>(window, "lblDataCount").Text);
			}
		}

		/// <summary>
		/// Table Colors with image field Art and row Red, in an open window.
		/// </summary>
		static PairedData WithImageField(PrintingPress Press)
		{
			Create(Press, "Colors");
			TestUtil.WhenOpen<Paired_Data.AddField>(d => { Find<ComboBox>(d, "cbType").SelectedItem = Contents.Image; Type(d, "Art"); });
			string field;
			// The dialog handler queued above picks the Image type and the name Art; the returned
			// field name is not used.
			PairedData.AddField(Press, Press, "Colors", out field);
			Press.Game.ExecuteNonQuery("INSERT INTO [PPCustom_PT_Colors] ([Name]) VALUES ('Red')");
			return Open(Press);
		}

		static DragEventArgs FileDrop(string File, Point At)
		{
			// The drop carries one file path, and At gives the coordinates of the drop.
			return new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { File }), 0, At.X, At.Y, DragDropEffects.Copy, DragDropEffects.Copy);
		}

		[Fact]
		public void AnUploadedImageIsStoredShownOnHoverExtractedIdenticalAndCleared()
		{
			string image = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png"), extracted = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
			using (var press = new PrintingPress(null))
			using (var bitmap = new Bitmap(30, 20))
			{
				bitmap.SetPixel(3, 4, Color.Red);
				bitmap.Save(image, ImageFormat.Png);
				var window = WithImageField(press);
				var grid = Get<DataGridView>(window, "dgvTableData");
				int art = grid.Columns["Art"].Index;

				// A click on the cell, then a file dropped on the upload dialog.
				TestUtil.WhenOpen<UploadImage>(u => {
					// A drop position of Point.Empty is enough here; only the dropped file
					// matters.
					Raise(Find<PictureBox>(u, "pbImage"), "OnDragDrop", FileDrop(image, Point.Empty));
					((Button)u.AcceptButton).PerformClick();
				});
				var cell = grid.GetCellDisplayRectangle(art, 0, false);
				// A left press and release 5 pixels inside the Art cell of row 0 opens the upload
				// dialog queued above.
				Raise(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, cell.X + 5, cell.Y + 5, 0));
				Raise(grid, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, cell.X + 5, cell.Y + 5, 0));
				Assert.Equal(new object[] { File.ReadAllBytes(image) }, Column(press, "Colors", "Art"));

				Raise(grid, "OnCellMouseEnter", new DataGridViewCellEventArgs(art, 0));
				// The 30×20 image is expected as a 200-pixel-wide tooltip that keeps its aspect
				// ratio: 20 × 200 / 30 = 133.3, shown as 133.
				Assert.Equal(new Size(200, 133), Get<Ai.Control.ToolTip>(window, "ImageTooltip").GetToolTipImage(grid).Size);

				TestUtil.WhenOpen(f => f.Text == "Extract Image Location", f => {
					// The editable combo box in the "Extract Image Location" dialog receives the
					// path to save to.
					f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = extracted;
					ButtonOf(f, "Save").PerformClick();
				});
				Get<ToolStripMenuItem>(window, "extractToFileToolStripMenuItem").PerformClick();
				using (var copy = new Bitmap(extracted))
				{
					Assert.Equal(bitmap.Size, copy.Size);
					// 600 = 30 × 20 pixels; i % 30 is the column and i / 30 the row, so every
					// pixel is compared, including the red one at (3, 4).
					Assert.True(Enumerable.Range(0, 600).All(i => copy.GetPixel(i % 30, i / 30) == bitmap.GetPixel(i % 30, i / 30)));
				}

				Get<ToolStripMenuItem>(window, "clearToolStripMenuItem").PerformClick();
				Assert.Equal(new object[] { DBNull.Value }, Column(press, "Colors", "Art"));
			}
			File.Delete(image);
			File.Delete(extracted);
		}

		[Fact]
		public void AFileDroppedOnAnImageCellIsStored()
		{
			string image = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
			using (var press = new PrintingPress(null))
			using (var bitmap = new Bitmap(4, 4))
			{
				bitmap.Save(image, ImageFormat.Png);
				var grid = Get<DataGridView>(WithImageField(press), "dgvTableData");
				var cell = grid.GetCellDisplayRectangle(grid.Columns["Art"].Index, 0, false);
				// DragEventArgs carries screen coordinates, so the point inside the cell is
				// converted from grid coordinates first.
				Raise(grid, "OnDragDrop", FileDrop(image, grid.PointToScreen(new Point(cell.X + 5, cell.Y + 5))));

				Assert.Equal(new object[] { File.ReadAllBytes(image) }, Column(press, "Colors", "Art"));
			}
			File.Delete(image);
		}
	}
}
