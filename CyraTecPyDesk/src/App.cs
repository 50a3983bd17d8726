/*
 * Starts the WPF application and keeps process-wide state in static members: one Session with its
 * debugger, the recent-file list, a file path passed on the command line, the folder the
 * executable runs from, and where the recent-file list is stored. The constructor fills all of
 * these before any window code reads them. An unhandled dispatcher exception is shown in a message
 * box and copied to the clipboard.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace CyraTec.PyDesk
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : Application
	{
		internal static String InstallationDir { get; private set; }
		internal static string RecentFilesInfoPath { get; private set; }
		internal static Data.Session Session { get; set; }
		internal static Data.RecentFileHandler RecentFiles { get; set; }
		internal static string FileToStart { get; private set; }

		internal static SolidColorBrush HighlightBrush =
			new SolidColorBrush(Color.FromArgb(250, 215, 231, 251));

		public App()
		{
			Session = new Data.Session();
			RecentFiles = new Data.RecentFileHandler();

			var args = Environment.GetCommandLineArgs();
			if (args.Count() > 1)
				FileToStart = args[1];

			// args[0] is the executable path, and keeping everything up to its last backslash
			// turns C:\Tools\PyDesk\PyDesk.exe into C:\Tools\PyDesk\. If there is no backslash, or
			// one only at index 0, the current directory is used instead.
			int i = args[0].LastIndexOf('\\');
			if (i > 0)
				InstallationDir = args[0].Substring(0, i) + "\\";
			else
				InstallationDir = Environment.CurrentDirectory + "\\";

			string applicationDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\PyDesk\\";
			if (!System.IO.Directory.Exists(applicationDataPath))
				System.IO.Directory.CreateDirectory(applicationDataPath);

			RecentFilesInfoPath = applicationDataPath + "RecentFiles.xml";

		}
		private void OnExit(object sender, ExitEventArgs e)
		{
		}
		private void OnUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
		{
			MessageBox.Show("Unhandled Exception Occurs in PyDesk\n" +
				" Please report this error to bugreports@pydesk-support.example. (Error Detail Copied to Clipboard)" +
				"Exception Message: " + e.Exception.Message + "\n\nStack Trace: " + e.Exception.StackTrace, "Unhandled Exception in PyDesk");
			System.Windows.Clipboard.SetText("Message: " + e.Exception.Message + "\nStack Tarce: " + e.Exception.StackTrace);
		}
	}
}
