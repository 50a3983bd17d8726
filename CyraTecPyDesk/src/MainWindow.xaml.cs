using System.Windows;
using System.Windows.Controls;

namespace CyraTec.PyDesk
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window
	{
		/// <summary>
		/// Opens the file given on the command line, or starts with an empty editor.
		/// </summary>
		public MainWindow()
		{
			InitializeComponent();
			App.RecentFiles.Load();
			if (App.FileToStart != null)
				OpenFile(App.FileToStart);
			else
				visualizer.Reset();
			ShowRecentFiles();
			App.RecentFiles.ItemAdded += delegate { ShowRecentFiles(); };
		}

		/// <summary>
		/// Brings the editor back from the visualizer.
		/// </summary>
		public void OnBackClick(object sender, RoutedEventArgs e)
		{
			visualizer.MoveBack();
		}

		private void OpenFile(string path)
		{
			visualizer.LoadFile(path);
			App.RecentFiles.Add(path);
		}

		/// <summary>
		/// Lists the recent files newest first; an underscore is doubled so it is not read as an
		/// access key.
		/// </summary>
		private void ShowRecentFiles()
		{
			recentFiles.Items.Clear();
			foreach (Data.RecentFile file in App.RecentFiles)
			{
				string path = file.FilePath;
				MenuItem item = new MenuItem { Header = (file.FileName ?? path).Replace("_", "__"), ToolTip = path };
				item.Click += delegate { OpenFile(path); };
				recentFiles.Items.Add(item);
			}
		}
	}
}
