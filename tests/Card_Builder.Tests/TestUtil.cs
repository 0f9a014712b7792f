using System;
using System.Linq;
using System.Windows.Forms;

namespace Card_Builder.Tests
{
	/// <summary>
	/// Drives modal dialogs the way a user would: a timer, ticking inside the dialog's own message
	/// loop, finds the open form and acts on it (fill its controls, press its button).
	/// </summary>
	public static class TestUtil
	{
		/// <summary>
		/// The control of this name anywhere inside Parent.
		/// </summary>
		public static T Find<T>(Control Parent, string Name) where T : Control
		{
			return (T)Parent.Controls.Find(Name, true).Single();
		}

		public static void WhenOpen<T>(Action<T> Act) where T : Form
		{
			WhenOpen(f => f is T, f => Act((T)f));
		}

		public static void WhenOpen(Func<Form, bool> Match, Action<Form> Act)
		{
			var timer = new Timer { Interval = 50 };
			int ticks = 0;
			timer.Tick += (s, e) => {
				var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && Match(f));
				if (form == null && ++ticks < 100)
					return;
				timer.Dispose();
				if (form != null)
					Act(form);
			};
			timer.Start();
		}

		/// <summary>
		/// Presses the button with this text on the next message box (or other dialog) shown.
		/// </summary>
		public static void AnswerMessageBox(string ButtonText)
		{
			WhenOpen(f => Buttons(f).Any(b => b.Text.Replace("&", "") == ButtonText),
				f => Buttons(f).First(b => b.Text.Replace("&", "") == ButtonText).PerformClick());
		}

		/// <summary>
		/// Raises a control's event as its own input handling does, through its protected On method.
		/// </summary>
		public static void Raise(Control Control, string Event, EventArgs Args)
		{
			Control.GetType().GetMethod(Event, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(Control, new object[] { Args });
		}

		/// <summary>
		/// Collects the exceptions thrown in message handlers such as painting, which would
		/// otherwise close the program, until disposed.
		/// </summary>
		public sealed class PaintErrors : System.Collections.Generic.List<Exception>, IDisposable
		{
			readonly System.Threading.ThreadExceptionEventHandler onError;

			public PaintErrors()
			{
				onError = (s, e) => Add(e.Exception);
				Application.ThreadException += onError;
			}

			/// <summary>
			/// Paints the window and its controls as the screen does.
			/// </summary>
			public void Paint(Control Window)
			{
				Window.Refresh();
				Application.DoEvents();
			}

			public void Dispose()
			{
				Application.ThreadException -= onError;
			}
		}

		static System.Collections.Generic.IEnumerable<Button> Buttons(Control Parent)
		{
			foreach (Control c in Parent.Controls) {
				if (c is Button)
					yield return (Button)c;
				foreach (var b in Buttons(c))
					yield return b;
			}
		}
	}
}
