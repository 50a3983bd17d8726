/*
 * Hosts the Python code editor control. It loads and saves .py files, handles find and replace,
 * zoom and keyboard shortcuts, and raises VisualizeRequest to hand the current text to a listener.
 * Two fields, _defaultFile and filePath, decide whether Save writes in place or goes through the
 * Save As dialog. The find and replace text boxes mirror each other, so switching between the two
 * panels keeps the search term. Both Run and Visualize reset App.Session before raising the
 * request.
 */
using ActiproSoftware.Text.Searching;
using ActiproSoftware.Windows.Controls.SyntaxEditor;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using CyraTec.PyDesk.Data;
using ActiproSoftware.Text;

namespace CyraTec.PyDesk.UI.Editor
{
    using Microsoft.Win32;
    using System;
    using System.Windows.Controls.Primitives;

    /// <summary>
    /// Interaction logic for SyntaxEditor.xaml
    /// </summary>
    public partial class SyntaxEditor : UserControl
    {
        /// <summary>
        /// Raised with the editor text; the flag is true for Visualize (F5) and false for Run (F6).
        /// The sender passed is null.
        /// </summary>
        internal event EventHandler<VisualizationEventArgs> VisualizeRequest;

        /// <summary>
        /// When true, the next Save goes through the Save As dialog instead of overwriting
        /// filePath.
        /// </summary>
        private bool _defaultFile = false;
        private string filePath;

        public SyntaxEditor()
        {
            this.InitializeComponent();
            editor.Document.Language = new PythonSyntaxLanguage();
        }

        /// <summary>
        /// Reads the file line by line and rebuilds it with "\n" endings, adding a trailing newline
        /// after the last line. Leading groups of four spaces become tabs.
        /// </summary>
        public void LoadFile(string path)
        {
            try
            {
                StreamReader reader = new StreamReader(path);
                string text = "";
                while (!reader.EndOfStream)
                {
                    var line = reader.ReadLine();
                    var newLine = "";
                    // Only whole groups of four leading spaces are converted. "      x" (six
                    // spaces) becomes a tab, two spaces, then "x".
                    while (line.StartsWith("    "))
                    {
                        line = line.Substring(4);
                        newLine += "\t";
                    }
                    line = newLine + line;
                    text += line + "\n";
                }
                editor.Text = text;
                reader.Close();
            }
            catch (Exception e)
            {
                // On failure the reader is not closed and the editor text is left unchanged. Only
                // the message is shown.
                MessageBox.Show(e.Message);
            }
            // These lines run whether or not the read succeeded. Because _defaultFile is set true
            // here, a file opened through OnOpenClick is also saved via Save As on its first Save.
            _defaultFile = true;
            this.filePath = path;
        }

        public void Reset()
        {
            editor.Text = "";
            this._defaultFile = true;
        }

        private void OnSyntaxEditorViewSelectionChanged(object sender, EditorViewSelectionEventArgs e)
        {
            if (!e.View.IsActive)
                return;

            selectionDetail.Text = string.Format("Ln {0}\tCol {1}\tCh {2}",
                e.CaretPosition.DisplayLine,
                e.CaretDisplayCharacterColumn,
                e.CaretPosition.DisplayCharacter);
        }

        private void OnVizualizeClick(object sender, RoutedEventArgs e)
        {
            // The session is cleared before the listener receives the text.
            App.Session.Reset();
            VisualizeRequest(null, new VisualizationEventArgs(editor.Text, true));
        }

        private void OnSaveClick(object sender, RoutedEventArgs e)
        {
            // Falls back to Save As when the buffer came from LoadFile or Reset, has no path yet,
            // or lives under the installation's Lessons folder, so those files are not overwritten
            // in place.
            if (_defaultFile || this.filePath == null || this.filePath.Contains(App.InstallationDir + "\\Lessons"))
            {
                OnSaveAsClick(sender, e);
            }
            else
            {
                editor.Document.SaveFile(this.filePath, LineTerminator.Newline);
            }
        }

        private void OnSaveAsClick(object sender, RoutedEventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Python Code File(*.py)|*.py";
            if (sfd.ShowDialog() == false)
                return;

            // After a successful Save As, later Saves write straight to the chosen file.
            editor.Document.SaveFile(sfd.FileName, LineTerminator.Newline);
            this.filePath = sfd.FileName;
            this._defaultFile = false;
            
        }

        

        private void OnOpenClick(object sender, RoutedEventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Multiselect = false;
            ofd.CheckFileExists = true;
            ofd.RestoreDirectory = true;
            ofd.Filter = "Python Code File(*.py)|*.py";
            if (ofd.ShowDialog() == false)
                return;
            this._defaultFile = false;
            this.filePath = ofd.FileName;
            // The file is added to the recent list before loading, so a file that then fails to
            // read is still listed.
            App.RecentFiles.Add(ofd.FileName);
            LoadFile(ofd.FileName);
        }

        private void OnNewClick(object sender, RoutedEventArgs e)
        {
            Reset();
        }

        private void OnFindNext(object sender, RoutedEventArgs e)
        {
            EditorSearchOptions efo = new EditorSearchOptions();
            efo.FindText = iFindText.Text;
            efo.PatternProvider = SearchPatternProviders.Normal;
            var results = editor.ActiveView.Searcher.FindNext(efo);
            // Only the no-match case is reported; the status text is otherwise left alone.
            if (results.Results.Count == 0)
            {
                selectionDetail.Text = "No Occurance Found";
            }
        }

        private void OnReplace(object sender, RoutedEventArgs e)
        {
            EditorSearchOptions efo = new EditorSearchOptions();
            efo.FindText = iOldText.Text;
            efo.ReplaceText = iNewText.Text;
            efo.PatternProvider = SearchPatternProviders.Normal;
            ISearchResultSet results;
            // The same handler serves both buttons, and the button caption decides between Replace
            // All and Replace Next. The sender must be a Button.
            if ((sender as Button).Content.ToString() == "Replace All")
            {
                results = editor.ActiveView.Searcher.ReplaceAll(efo);
                MessageBox.Show(results.Results.Count + " Occurance Replaced.", "Replace All");
            }
            else
                results = editor.ActiveView.Searcher.ReplaceNext(efo);
        }

        /// <summary>
        /// The old-text and find boxes are kept in step. The replace grid is enabled only while the
        /// search text is non-empty.
        /// </summary>
        private void OnOldTextChanged(object sender, TextChangedEventArgs e)
        {
            iReplaceGrid.IsEnabled = iOldText.Text != "";
            iFindText.Text = iOldText.Text;
        }

        private void OnFindTextChanged(object sender, TextChangedEventArgs e)
        {
            iFindGrid.IsEnabled = iFindText.Text != "";
            iOldText.Text = iFindText.Text;
        }


        private void OnFindToolbarClick(object sender, RoutedEventArgs e)
        {
            ReplaceDialog.Visibility = Visibility.Collapsed;
            FindDialog.Visibility = Visibility.Visible;
            iFindText.Focus();
        }


        private void OnFindCloseClick(object sender, RoutedEventArgs e)
        {
            FindDialog.Visibility = Visibility.Collapsed;
            ReplaceDialog.Visibility = Visibility.Collapsed;
        }

        private void OnReplaceTBClick(object sender, RoutedEventArgs e)
        {
            FindDialog.Visibility = Visibility.Collapsed;
            ReplaceDialog.Visibility = Visibility.Visible;
            iOldText.Focus();
        }


        /// <summary>
        /// Moves keyboard focus into the editor whenever the control becomes enabled.
        /// </summary>
        private void OnEnableChange(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue == true)
            {
                editor.Focus();
            }
        }

        #region Zoom Level

        private void OnRunClick(object sender, RoutedEventArgs e)
        {
            App.Session.Reset();
            VisualizeRequest(null, new VisualizationEventArgs(editor.Text, false));
        }

        private void OnZoomOutClick(object sender, RoutedEventArgs e)
        {
            // Zoom steps by 0.1. At 1.0, one click gives 0.9 and the label reads "90%". The bound
            // is checked before the step, so the level can end just below 0.1.
            if (editor.ZoomLevel > .1)
            {
                editor.ZoomLevel -= .1;
            }
            this.zoomLevel.Text = (Math.Round(editor.ZoomLevel * 100)).ToString() + "%";
            editor.Focus();
        }

        private void OnZoomInClick(object sender, RoutedEventArgs e)
        {
            // At 3.95 the check passes, so the level can reach about 4.05 before further clicks
            // stop.
            if (editor.ZoomLevel < 4.0)
            {
                editor.ZoomLevel += .1;
            }
            this.zoomLevel.Text = (Math.Round(editor.ZoomLevel * 100)).ToString() + "%";
            editor.Focus();
        }

        #endregion

        #region Key Handling

        /// <summary>
        /// F5 visualizes and F6 runs. Ctrl+F opens the find panel and Ctrl+H the replace panel; the
        /// plain F and H keys are not intercepted.
        /// </summary>
        private void OnEditorKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.F5:
                    OnVizualizeClick(null, null);
                    break;
                case Key.F6:
                    OnRunClick(null, null);
                    break;
                case Key.F:
                    if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                    {
                        OnFindToolbarClick(null, null);
                    }
                    break;
                case Key.H:
                    if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                    {
                        OnReplaceTBClick(null, null);
                    }
                    break;
            }
        }

        private void OnFindKeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the find box searches for the next match.
            if (e.Key == Key.Enter)
            {
                OnFindNext(null, null);
            }
        }

        #endregion
    }
}
