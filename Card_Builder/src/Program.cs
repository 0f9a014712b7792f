/*
 * Initializes error logging and visual styles, then runs PrintingPress with the first command-line
 * argument or null.
 */
using System;
using System.Windows.Forms;

namespace Card_Builder {
	static class Program {
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() {
			var Args = Environment.GetCommandLineArgs();
			string ToOpen = null;
			// Index 0 holds the program path, so user arguments start at 1.
			if(Args.Length >= 2) {
				ToOpen = Args[1];
			}
			ErrorLog.ErrorLogger.Initialize();
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new PrintingPress(ToOpen));
		}
	}
}
