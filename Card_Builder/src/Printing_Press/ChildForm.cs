using System;
using System.IO;
using System.Windows.Forms;

namespace Card_Builder.Printing_Press
{
	/// <summary>
	/// The base of every editor window: an MDI child of the main window that reloads its controls
	/// through a tree of refreshers.
	/// </summary>
	public class ChildForm : Form
	{
		public PrintingPress PrintingPress { get; private set; }

		public GameData Game { get { return PrintingPress.Game; } }

		protected Refresher RootRefresher { get; private set; }

		/// <summary>
		/// For the designer only.
		/// </summary>
		public ChildForm() { RootRefresher = new Refresher(); }

		public ChildForm(PrintingPress Press) : this()
		{
			PrintingPress = Press;
			MdiParent = Press;
			// Runs after the first refresh, unless OnReadState brought back the window's own
			// selection.
			RootRefresher.AddResolution(() => { if (!stateRead) FirstLoad(); });
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			RootRefresher.Refresh(this, EventArgs.Empty);
		}

		/// <summary>
		/// Reloads this window, runs AfterRefresh, then reloads the other open windows.
		/// </summary>
		public void RefreshData(Action AfterRefresh = null)
		{
			OnRefreshData(AfterRefresh);
			RefreshOtherWindows();
		}

		protected virtual void OnRefreshData(Action AfterRefresh = null)
		{
			RootRefresher.Refresh(this, EventArgs.Empty);
			if (AfterRefresh != null)
				AfterRefresh();
		}

		internal void RefreshWindow() { OnRefreshData(null); }

		protected void RefreshOtherWindows()
		{
			PrintingPress.RefreshWindows(this);
		}

		protected virtual void FirstLoad() { }

		internal void WriteState(BinaryWriter Writer) { OnWriteState(Writer); }

		private bool stateRead;

		internal void ReadState(BinaryReader Reader)
		{
			stateRead = true;
			OnReadState(Reader);
		}

		/// <summary>
		/// The window's bounds; subclasses append their own state after them.
		/// </summary>
		protected virtual void OnWriteState(BinaryWriter Writer)
		{
			Writer.Write(Left);
			Writer.Write(Top);
			Writer.Write(Width);
			Writer.Write(Height);
		}

		protected virtual void OnReadState(BinaryReader Reader)
		{
			StartPosition = FormStartPosition.Manual;
			Bounds = new System.Drawing.Rectangle(Reader.ReadInt32(), Reader.ReadInt32(), Reader.ReadInt32(), Reader.ReadInt32());
		}
	}
}
