/*
 * Tests the file lifecycle of PrintingPress: a new game that is changed, saved and reopened;
 * NewGame after a change, with the save prompt answered No; and a command-line path that does not
 * exist.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Card_Builder;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Card_Builder.Tests
{
	public class MainWindowTests
	{
		[Fact]
		public void NewGameSavedAndOpenedAgainHoldsWhatWasWritten()
		{
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + GameData.DefaultFileExtension);
			using (var press = new PrintingPress(null))
			{
				Assert.Null(press.CurrentFile);
				// Writing a setting marks the game as changed, and saving must clear the flag and
				// record the file's full path.
				new GameDataSettings(press).Set("Test", new byte[] { 1, 2, 3 });
				Assert.True(press.Changed);
				press.SaveGame(file);
				Assert.False(press.Changed);
				Assert.Equal(Path.GetFullPath(file), press.CurrentFile);
			}
			using (var press = new PrintingPress(file))
			{
				Assert.Equal(new byte[] { 1, 2, 3 }, new GameDataSettings(press).Get("Test"));
				Assert.False(press.Changed);
			}
			File.Delete(file);
		}
	
		[Fact]
		public void NewAfterAChangeStartsFromTheEmptyTemplate()
		{
			using (var press = new PrintingPress(null))
			{
				new GameDataSettings(press).Set("Test", new byte[] { 1 });
				var changed = press.Game;
				// The queued No answers the message box that NewGame is expected to show for the
				// unsaved change, so the old game is dropped.
				TestUtil.AnswerMessageBox("No");
				press.NewGame();
				Assert.NotSame(changed, press.Game);
				Assert.Null(new GameDataSettings(press).Get("Test"));
				Assert.False(press.Changed);
			}
		}

		[Fact]
		public void MissingFileOnTheCommandLineIsRefusedWithoutACrash()
		{
			// OK answers the message box about the missing file, after which the window must still
			// hold a game but no current file.
			TestUtil.AnswerMessageBox("OK");
			using (var press = new PrintingPress(Path.Combine(Path.GetTempPath(), "missing" + Guid.NewGuid() + GameData.DefaultFileExtension)))
			{
				Assert.Null(press.CurrentFile);
				Assert.NotNull(press.Game);
			}
		}
	}
}
