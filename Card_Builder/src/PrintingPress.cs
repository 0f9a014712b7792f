/*
 * Runs the main window: it builds the File and Windows menus, holds one GameData at a time, and
 * tracks whether that game has changed since it was opened, created or saved. The game's
 * OnNonQuery event marks it changed. New, Open and closing the window first offer to save a
 * changed game. Saving writes the open editor windows into the game's settings, and opening reads
 * them back to reopen those windows.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Card_Builder.Card_Metadata;
using Card_Builder.Card_Data;
using Card_Builder.Exports;
using Card_Builder.Paired_Data;
using Card_Builder.Printing_Press;
using Card_Builder.Template_Builder;
using Card_Builder.Set_Editor;

namespace Card_Builder {
	/// <summary>
	/// The main window: owns the open game and hosts the editor windows as MDI children.
	/// </summary>
	public class PrintingPress : Form {
		public static readonly string ProgramName = "Printing Press";

		public static string ExportBasePath {
			// The folder is named ProgramName and sits inside the user's documents folder, as
			// <Documents>/Printing Press/Exports.
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), ProgramName, "Exports"); }
		}

		public GameData Game { get; private set; }

		/// <summary>
		/// The open game's file, null for a game never saved.
		/// </summary>
		public string CurrentFile { get; private set; }

		public bool Changed { get; private set; }

		MenuStrip menu = new MenuStrip();
		ToolStripMenuItem windowsMenu = new ToolStripMenuItem("&Windows");

		public PrintingPress(string ToOpen) {
			IsMdiContainer = true;
			Size = new System.Drawing.Size(1100, 750);
			var fileMenu = new ToolStripMenuItem("&File");
			fileMenu.DropDownItems.Add(new ToolStripMenuItem("&New", null, (s, e) => NewGame(), Keys.Control | Keys.N));
			fileMenu.DropDownItems.Add(new ToolStripMenuItem("&Open...", null, (s, e) => OpenWithDialog(), Keys.Control | Keys.O));
			fileMenu.DropDownItems.Add(new ToolStripMenuItem("&Save", null, (s, e) => Save(), Keys.Control | Keys.S));
			fileMenu.DropDownItems.Add(new ToolStripMenuItem("Save &As...", null, (s, e) => SaveAs()));
			fileMenu.DropDownItems.Add(new ToolStripMenuItem("&Export by Deck...", null, (s, e) => new ExportByDeck(this).ShowDialog(this)));
			fileMenu.DropDownItems.Add(new ToolStripSeparator());
			fileMenu.DropDownItems.Add(new ToolStripMenuItem("E&xit", null, (s, e) => Close()));
			menu.Items.Add(fileMenu);
			menu.Items.Add(windowsMenu);
			// Each click creates a new window, so the same editor can be open more than once.
			AddWindow("Card Types", p => new CardTypes(p));
			AddWindow("Paired Data", p => new PairedData(p));
			AddWindow("Card Data", p => new CardData(p));
			AddWindow("Template Builder", p => new TemplateBuilder(p));
			AddWindow("Deck Editor", p => new DeckEditor(p));
			MainMenuStrip = menu;
			Controls.Add(menu);

			// Starting with an empty untitled game means Game is set before OpenGame runs; if the
			// open fails, that empty game stays.
			SetGame(new GameData(), null);
			if (ToOpen != null)
				OpenGame(ToOpen);
		}

		void AddWindow(string Text, Func<PrintingPress, ChildForm> Create) {
			windowsMenu.DropDownItems.Add(new ToolStripMenuItem(Text, null, (s, e) => Create(this).Show()));
		}

		void SetGame(GameData NewGame, string File) {
			// Children are closed before the old game is disposed, since each reads the game
			// through PrintingPress.Game.
			foreach (var child in MdiChildren)
				child.Close();
			if (Game != null)
				Game.Dispose();
			Game = NewGame;
			// The handler is attached to each new game as it becomes current.
			Game.OnNonQuery += (s, e) => TouchGameData();
			CurrentFile = File;
			Changed = false;
			UpdateTitle();
		}

		void UpdateTitle() {
			// For example, a changed game that was never saved shows "Printing Press - Untitled
			// *".
			Text = ProgramName + " - " + (CurrentFile == null ? "Untitled" : Path.GetFileName(CurrentFile)) + (Changed ? " *" : "");
		}

		/// <summary>
		/// Marks the open game as changed since it was last saved.
		/// </summary>
		public void TouchGameData() {
			Changed = true;
			UpdateTitle();
		}

		/// <summary>
		/// Shows the help of one window, a text file under Help/ beside the program.
		/// </summary>
		public void OpenDocumentation(string Topic) {
			string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help", Topic + ".txt");
			// A missing topic file shows a short notice rather than failing.
			string text = File.Exists(file) ? File.ReadAllText(file) : "No help for " + Topic + ".";
			using (var help = new Form { Text = ProgramName + " Help", Size = new System.Drawing.Size(520, 360), StartPosition = FormStartPosition.CenterParent, ShowInTaskbar = false }) {
				// Both \n and \r\n line endings become Environment.NewLine, so the multiline box
				// breaks lines either way.
				help.Controls.Add(new TextBox { Name = "txtHelp", Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, Text = text.Replace("\r\n", "\n").Replace("\n", Environment.NewLine) });
				help.ShowDialog(this);
			}
		}

		/// <summary>
		/// Reloads every open editor window but Except.
		/// </summary>
		internal void RefreshWindows(ChildForm Except) {
			// Except is skipped because ChildForm.RefreshData has already refreshed the calling
			// window before it asks for the others.
			foreach (var child in MdiChildren.OfType<ChildForm>())
				if (child != Except)
					child.RefreshWindow();
		}

		/// <summary>
		/// Offers to save a changed game; false when the user cancels.
		/// </summary>
		bool ConfirmDiscard() {
			if (!Changed)
				return true;
			var answer = MessageBox.Show(this, "Save the changes to " + (CurrentFile == null ? "this game" : Path.GetFileName(CurrentFile)) + "?", ProgramName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			if (answer == DialogResult.Cancel)
				return false;
			// Yes saves the game. Save returns false when its dialog is cancelled or the save
			// fails, and that keeps the current game.
			return answer == DialogResult.No || Save();
		}

		public void NewGame() {
			if (ConfirmDiscard())
				SetGame(new GameData(), null);
		}

		/// <summary>
		/// Opens a game file; a missing or unreadable file is reported and the open game stays.
		/// </summary>
		public bool OpenGame(string Filename) {
			// The file loads into a separate GameData, so a failure leaves the open game
			// untouched.
			var data = new GameData();
			try {
				data.LoadFromFile(Filename);
				// Querying the settings table makes a file without that table fail here, inside
				// the catch.
				data.ExecuteScalar("SELECT COUNT(*) FROM " + HelperFunctions.AddTableBrackets(GameDataSettings.SettingsTable));
			} catch (Exception ex) {
				data.Dispose();
				MessageBox.Show(this, "Could not open " + Filename + ":\n" + ex.Message, ProgramName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			SetGame(data, Path.GetFullPath(Filename));
			// This runs after SetGame, because SetGame closes every child and the reopened windows
			// read the new game.
			ReadLayout();
			return true;
		}

		/// <summary>
		/// Stores in the game which editor windows are open, each with its own state.
		/// </summary>
		void WriteLayout() {
			var children = MdiChildren.OfType<ChildForm>().ToList();
			using (var stream = new MemoryStream()) {
				using (var writer = new BinaryWriter(stream)) {
					// The layout is the count, then each window's type full name and its state;
					// ReadLayout reads them back in the same order.
					writer.Write(children.Count);
					foreach (var child in children) {
						writer.Write(child.GetType().FullName);
						child.WriteState(writer);
					}
				}
				new GameDataSettings(this).Set(SettingsKeys.Layout, stream.ToArray());
			}
		}

		/// <summary>
		/// Reopens the editor windows stored in the game; each reads its state before it loads.
		/// </summary>
		void ReadLayout() {
			byte[] layout = new GameDataSettings(this).Get(SettingsKeys.Layout);
			if (layout == null)
				return;
			using (var reader = new BinaryReader(new MemoryStream(layout))) {
				int count = reader.ReadInt32();
				for (int i = 0; i < count; i++) {
					// The stored type needs a constructor that takes a PrintingPress.
					var child = (ChildForm)Activator.CreateInstance(Type.GetType(reader.ReadString()), this);
					// The state is read before Show, so the first refresh in Load finds stateRead
					// set and skips FirstLoad.
					child.ReadState(reader);
					child.Show();
				}
			}
			// The game just opened counts as unchanged, even if reopening its windows touched it.
			Changed = false;
			UpdateTitle();
		}

		void OpenWithDialog() {
			if (!ConfirmDiscard())
				return;
			using (var dialog = new OpenFileDialog { Filter = FileFilter }) {
				if (dialog.ShowDialog(this) == DialogResult.OK)
					OpenGame(dialog.FileName);
			}
		}

		static string FileFilter {
			// The first filter shows games with the default extension, and the second shows all
			// files.
			get { return ProgramName + " games (*" + GameData.DefaultFileExtension + ")|*" + GameData.DefaultFileExtension + "|All files (*.*)|*.*"; }
		}

		public void SaveGame(string Filename) {
			// The layout goes into the game before SaveToFile, so the file holds it.
			WriteLayout();
			Game.SaveToFile(Filename);
			// If SaveToFile throws, these lines are skipped; CurrentFile and Changed keep their
			// old values, and TrySave reports the error.
			CurrentFile = Path.GetFullPath(Filename);
			Changed = false;
			UpdateTitle();
		}

		bool Save() {
			// A game that was never saved goes through the Save As dialog.
			if (CurrentFile == null)
				return SaveAs();
			return TrySave(CurrentFile);
		}

		bool SaveAs() {
			using (var dialog = new SaveFileDialog { Filter = FileFilter, DefaultExt = GameData.DefaultFileExtension }) {
				// Cancelling the dialog returns false, the same as a failed save.
				return dialog.ShowDialog(this) == DialogResult.OK && TrySave(dialog.FileName);
			}
		}

		bool TrySave(string Filename) {
			try {
				SaveGame(Filename);
				return true;
			} catch (Exception ex) {
				MessageBox.Show(this, "Could not save " + Filename + ":\n" + ex.Message, ProgramName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
		}

		protected override void OnFormClosing(FormClosingEventArgs e) {
			// If the user cancels, the window stays open and the game is kept.
			if (!e.Cancel && !ConfirmDiscard())
				e.Cancel = true;
			base.OnFormClosing(e);
		}

		protected override void OnFormClosed(FormClosedEventArgs e) {
			base.OnFormClosed(e);
			// The game is disposed only after closing has gone ahead.
			Game.Dispose();
		}
	}
}
