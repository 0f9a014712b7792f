/*
 * Appends timestamped records of exceptions or other objects to a text file in a subfolder of the
 * local application data folder, named after the entry assembly. The static constructor sets the
 * directory and filename, and callers may change either before logging. Initialize hooks the app
 * domain's unhandled exception event so those exceptions are logged with a note on whether the
 * process is ending. Exceptions are written recursively, each inner exception indented one tab
 * deeper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace ErrorLog
{
    public static class ErrorLogger
    {
        public static readonly string DefaultErrorFilename = "ErrorLog";
        public static string ErrorLogFilename { get; set; }
        public static string ErrorLogDirectory { get; set; }

        static ErrorLogger()
        {
            // Assembly.GetEntryAssembly() returns null when there is no managed entry point; this
            // library's own name is used then.
            ErrorLogDirectory = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), 
                (Assembly.GetEntryAssembly() ?? typeof(ErrorLogger).Assembly).GetName().Name);
            ErrorLogFilename = DefaultErrorFilename;
        }

        public static void Log(object e, string ExtraInformation = "")
        {
            if (e == null) return;
            // The path is rebuilt on each call, so changes to ErrorLogDirectory or
            // ErrorLogFilename apply from the next entry on.
            string Path = System.IO.Path.Combine(ErrorLogDirectory, ErrorLogFilename);

            /*
             If there's an error writing to the log file, ignore it. Just swallow it.
             If this is throwing errors, it's most likely because the error log file is being used by a program
             (like Notepad++). Note that we *don't* write this to an error log.
             */
            FileInfo LogFile = new FileInfo(Path);
            try
            {
                // Directory.Create also creates any missing parent folders.
                if (LogFile.Directory != null && !LogFile.Directory.Exists)
                    LogFile.Directory.Create();
                // FileMode.Append creates the file if it is missing and writes after existing
                // content, so earlier entries are kept.
                using (FileStream Stream = System.IO.File.Open(Path, FileMode.Append, FileAccess.Write))
                    using (StreamWriter Writer = new StreamWriter(Stream))
                    {
                        Writer.WriteLine(DateTime.Now);
                        // Other objects are written through their ToString with one tab, so
                        // logging the string "x" writes a tab followed by x.
                        if (e is Exception)
                            WriteException(Writer, "\t", e as Exception);
                        else
                            Writer.WriteLine("\t" + e);
                        Writer.WriteLine();
                        // Only null skips this block; the default empty string still writes two
                        // blank lines.
                        if (ExtraInformation != null)
                        {
                            Writer.WriteLine(ExtraInformation);
                            Writer.WriteLine();
                        }
                    }
            }
            catch { }
        }

        private static void WriteException(StreamWriter Writer, string Tabs, Exception e)
        {
            Writer.WriteLine(Tabs + e.GetType().Name);
            Writer.WriteLine(Tabs + "\"" + e.Message + "\"");
            Writer.WriteLine(Tabs + "Source: " + e.Source);
            Writer.WriteLine(Tabs + "Target Site: " + (e.TargetSite != null ? e.TargetSite.Name : ""));
            Writer.WriteLine(Tabs + "Help Link: " + e.HelpLink);
            Writer.WriteLine(Tabs + "Data:");
            foreach (var key in e.Data.Keys)
                Writer.WriteLine(Tabs + "\t" + key.ToString() + " : " + e.Data[key]);
            Writer.WriteLine();
            Writer.WriteLine(Tabs + "Stack Trace:");
            var StackTrace = e.StackTrace ?? "";
            // Inserting Tabs after every newline indents each stack frame line to the same depth
            // as the first, which gets Tabs as a prefix.
            StackTrace = Tabs + StackTrace.Replace("\n", "\n" + Tabs);
            Writer.WriteLine(StackTrace);
            if (e.InnerException != null)
            {
                Writer.WriteLine();
                Writer.WriteLine(Tabs + "Inner Exception:");
                Writer.WriteLine();
                // Only the InnerException chain is followed, one level deeper and one tab further
                // in per step.
                WriteException(Writer, Tabs + "\t", e.InnerException);
            }
        }

        public static void Initialize()
        {
            // Each call adds another subscription, so calling this twice logs every unhandled
            // exception twice.
            AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionHandler;
        }

        static void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject need not be an Exception; Log then writes it through its ToString.
            Log(e.ExceptionObject, e.IsTerminating ? 
                "Application terminated." : 
                "Application did not terminate.");
        }
    }
}
