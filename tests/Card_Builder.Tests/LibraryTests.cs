/*
 * Tests small helpers in isolation: ErrorLogger writing to a fresh directory, the order and limit
 * of UndoStack, Theme colouring a form and controls added to it later, OleStripper, ImageThumbnail
 * on a game without images, and the order in which Refresher runs its handlers, dependents and
 * resolutions.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Card_Builder.Printing_Press;
using Card_Builder.Utilities;
using ErrorLog;
using Xunit;

namespace Card_Builder.Tests
{
	public class LibraryTests
	{
		[Fact]
		public void ErrorLoggerAppendsAnEntryAndIgnoresNull()
		{
			// A new directory guarantees that the log file starts absent, which the null check
			// below relies on.
			ErrorLogger.ErrorLogDirectory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			string file = Path.Combine(ErrorLogger.ErrorLogDirectory, ErrorLogger.ErrorLogFilename);
			ErrorLogger.Log(null);
			Assert.False(File.Exists(file));
			ErrorLogger.Log(new InvalidOperationException("first"));
			ErrorLogger.Log("second", null);
			string log = File.ReadAllText(file);
			Assert.Contains("InvalidOperationException", log);
			// The message of the first entry must appear in quotes before the second entry's text,
			// which follows a tab.
			Assert.True(log.IndexOf("\"first\"") < log.IndexOf("\tsecond"));
		}

		class Step : UndoableAction
		{
			/// <summary>
			/// The static log collects "u" or "r" plus the step number from every instance, so
			/// tests reset it before reading.
			/// </summary>
			public static string Log = "";
			readonly int n;
			public Step(int n) { this.n = n; }
			public override void Undo() { Log += "u" + n; }
			public override void Redo() { Log += "r" + n; }
		}

		[Fact]
		public void UndoStackUndoesRedoesAndDropsTheOldestStep()
		{
			var stack = new UndoStack();
			Step.Log = "";
			stack.AddAction(new Step(1));
			stack.AddAction(new Step(2));
			// Trace: Undo logs u2, Redo logs r2 and Undo logs u2 again. Adding step 3 then must
			// empty the redo stack without logging anything.
			stack.Undo();
			stack.Redo();
			stack.Undo();
			Assert.True(stack.HasRedoStack);
			stack.AddAction(new Step(3));
			Assert.False(stack.HasRedoStack);
			Assert.Equal("u2r2u2", Step.Log);

			stack.Clear();
			// Steps 0 to 128 are added (129 in all), and then 200 undos are run. The log must
			// start at u128 and end at u1, so step 0 has been dropped and undos past the end log
			// nothing.
			for (int i = 0; i < 129; i++)
				stack.AddAction(new Step(i));
			Step.Log = "";
			for (int i = 0; i < 200; i++)
				stack.Undo();
			Assert.StartsWith("u128", Step.Log);
			Assert.EndsWith("u1", Step.Log);
		}

		[Fact]
		public void ThemeColoursOnlyWhenEnabledIncludingControlsAddedLater()
		{
			using (var form = new Form())
			{
				var before = form.BackColor;
				// Theme.Knight is expected to leave the form's colours as they were, whereas a
				// theme built with true as its first argument recolours it.
				Theme.Knight.Apply(form);
				Assert.Equal(before, form.BackColor);

				var theme = new Theme(true, Color.Red, Color.White, Color.Blue, Color.Green, Color.Yellow, Color.Gray, Color.Black, Color.Pink, Color.Orange, Color.Purple, Color.Brown);
				theme.Apply(form);
				Assert.Equal(Color.Red, form.BackColor);
				// A button added after Apply is still expected to take the theme's third colour as
				// its background and its fifth colour as its text colour.
				var later = new Button();
				form.Controls.Add(later);
				Assert.Equal(Color.Blue, later.BackColor);
				Assert.Equal(Color.Yellow, later.ForeColor);
			}
		}

		[Fact]
		public void OleStripperCutsAtTheImageSignatureAfterAPlusSign()
		{
			byte[] png;
			using (var image = new Bitmap(3, 3))
				png = HelperFunctions.GetImageDataBytes(image);
			// These header bytes, including a '+' followed later by a zero byte, come before the
			// PNG, and the stripper must return exactly the PNG bytes.
			byte[] wrapped = new byte[] { (byte)'O', (byte)'+', (byte)'A', (byte)'B', (byte)'-', 0 };
			Assert.Equal(png, HelperFunctions.OleStripper(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Concat(wrapped, png))));
		}

		[Fact]
		public void ImageThumbnailIsNullForAnUnknownID()
		{
			using (var game = new GameData())
			{
				// A new game has no image with ID 1, so both lookups are expected to return null.
				Assert.Null(ImageThumbnail.GetMainImage(game, 1));
				Assert.Null(ImageThumbnail.GetThumbnail(game, 1));
			}
		}

		[Fact]
		public void RefresherRunsHandlersBeforeDependentsAndAResolutionOnce()
		{
			string log = "";
			var root = new Refresher();
			root.OnRefresh += (s, e) => log += "root ";
			var child = root.AddDependent((s, e) => log += "child ");
			child.AddDependent((s, e) => log += "grandchild ");
			root.AddDependent((s, e) => log += "second ");
			// Trace of each refresh: the root's own handler, then its dependents depth first in
			// the order added, then the resolution. The second refresh repeats everything except
			// the resolution.
			root.AddResolution(() => log += "resolved ");
			root.Refresh(null, EventArgs.Empty);
			root.Refresh(null, EventArgs.Empty);
			Assert.Equal("root child grandchild second resolved root child grandchild second ", log);

			log = "";
			// Refresher converts to EventHandler, and calling it runs only that node and its own
			// dependents.
			EventHandler asHandler = child;
			asHandler(null, EventArgs.Empty);
			Assert.Equal("child grandchild ", log);
		}
	}
}
