// Stand-in for the Actipro SyntaxEditor for WPF control (commercial, not served): a plain TextBox
// with the document, zoom, search and caret members that PyDesk's editor calls; Enter asks the
// language's indent provider. It draws no highlighting.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using ActiproSoftware.Text;
using ActiproSoftware.Text.Implementation;
using ActiproSoftware.Text.Searching;

[assembly: XmlnsDefinition("http://schemas.actiprosoftware.com/winfx/xaml/syntaxeditor", "ActiproSoftware.Windows.Controls.SyntaxEditor")]

namespace ActiproSoftware.Windows.Controls.SyntaxEditor
{
	public enum IndentMode { Smart }

	public interface IIndentProvider
	{
		int GetIndentAmount(TextSnapshotOffset snapshotOffset, int defaultAmount);
		IndentMode Mode { get; }
	}

	public class SyntaxEditor : TextBox
	{
		private const double BaseFontSize = 14;
		private double zoomLevel = 1.0;

		public event EventHandler<EditorViewSelectionEventArgs> ViewSelectionChanged;

		public SyntaxEditor()
		{
			AcceptsReturn = true;
			AcceptsTab = true;
			FontFamily = new FontFamily("Consolas");
			FontSize = BaseFontSize;
			HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
			VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
			Document = new CodeDocument(this);
			ActiveView = new EditorView(this);
			SelectionChanged += OnSelectionChanged;
		}

		public ICodeDocument Document { get; private set; }
		public EditorView ActiveView { get; private set; }

		/// <summary>
		/// 1.0 is 100%; the font is scaled by it.
		/// </summary>
		public double ZoomLevel
		{
			get { return zoomLevel; }
			set { zoomLevel = value; FontSize = BaseFontSize * value; }
		}

		/// <summary>
		/// Reports the caret's 1-based line and character; the column counts tabs to the next
		/// multiple of four.
		/// </summary>
		private void OnSelectionChanged(object sender, System.Windows.RoutedEventArgs e)
		{
			if (ViewSelectionChanged == null)
				return;
			string before = Text.Substring(0, CaretIndex);
			string line = before.Substring(before.LastIndexOf('\n') + 1);
			int column = 0;
			foreach (char c in line)
				column = c == '\t' ? (column / 4 + 1) * 4 : column + 1;
			int lineNumber = before.Length - before.Replace("\n", "").Length + 1;
			ViewSelectionChanged(this, new EditorViewSelectionEventArgs(ActiveView, new TextPosition(lineNumber, line.Length + 1), column + 1));
		}

		/// <summary>
		/// Enter breaks the line and indents the new one by the columns the language's indent
		/// provider gives for the caret's line, or else by that line's own indent; a tab counts
		/// as four columns, and four columns are inserted as one tab.
		/// </summary>
		protected override void OnPreviewKeyDown(KeyEventArgs e)
		{
			base.OnPreviewKeyDown(e);
			if (e.Handled || e.Key != Key.Enter)
				return;
			int at = SelectionStart;
			int start = Text.Substring(0, at).LastIndexOf('\n') + 1;
			int end = Text.IndexOf('\n', start);
			string line = Text.Substring(start, (end < 0 ? Text.Length : end) - start).TrimEnd('\r');
			int amount = 0;
			for (int i = 0; i < line.Length && (line[i] == '\t' || line[i] == ' '); i++)
				amount += line[i] == '\t' ? 4 : 1;
			IIndentProvider provider = Document.Language == null ? null : Document.Language.GetService<IIndentProvider>();
			if (provider != null)
				amount = provider.GetIndentAmount(new TextSnapshotOffset(new TextSnapshotLine(line)), amount);
			string inserted = "\n" + new string('\t', amount / 4) + new string(' ', amount % 4);
			SelectedText = inserted;
			CaretIndex = at + inserted.Length;
			e.Handled = true;
		}

		private class CodeDocument : ICodeDocument
		{
			private readonly TextBox editor;

			public CodeDocument(TextBox editor) { this.editor = editor; }
			public SyntaxLanguage Language { get; set; }

			/// <summary>
			/// Writes the text with "\n" line ends, the only terminator the editor asks for.
			/// </summary>
			public void SaveFile(string path, LineTerminator lineTerminator)
			{
				File.WriteAllText(path, editor.Text.Replace("\r\n", "\n"));
			}
		}
	}

	/// <summary>
	/// The stand-in has one view, which is always the active one.
	/// </summary>
	public class EditorView
	{
		internal EditorView(SyntaxEditor editor) { Searcher = new EditorSearcher(editor); }
		public bool IsActive { get { return true; } }
		public EditorSearcher Searcher { get; private set; }
	}

	public class EditorViewSelectionEventArgs : EventArgs
	{
		public EditorViewSelectionEventArgs(EditorView view, TextPosition caretPosition, int caretDisplayCharacterColumn)
		{
			View = view;
			CaretPosition = caretPosition;
			CaretDisplayCharacterColumn = caretDisplayCharacterColumn;
		}
		public EditorView View { get; private set; }
		public TextPosition CaretPosition { get; private set; }
		public int CaretDisplayCharacterColumn { get; private set; }
	}

	public class EditorSearchOptions
	{
		public string FindText { get; set; }
		public string ReplaceText { get; set; }
		public SearchPatternProvider PatternProvider { get; set; }
	}

	/// <summary>
	/// Finds and replaces plain, case-sensitive text in the editor; each call returns the offsets
	/// of the matches it found.
	/// </summary>
	public class EditorSearcher
	{
		private readonly SyntaxEditor editor;

		internal EditorSearcher(SyntaxEditor editor) { this.editor = editor; }

		/// <summary>
		/// Selects the first match after the selection, wrapping round to the start of the text.
		/// </summary>
		public ISearchResultSet FindNext(EditorSearchOptions options)
		{
			string text = editor.Text;
			int offset = text.IndexOf(options.FindText, editor.SelectionStart + editor.SelectionLength, StringComparison.Ordinal);
			if (offset < 0)
				offset = text.IndexOf(options.FindText, StringComparison.Ordinal);
			if (offset < 0)
				return new SearchResultSet(new int[0]);
			editor.Select(offset, options.FindText.Length);
			return new SearchResultSet(new[] { offset });
		}

		/// <summary>
		/// Replaces the selection when it is a match, else the next match.
		/// </summary>
		public ISearchResultSet ReplaceNext(EditorSearchOptions options)
		{
			ISearchResultSet found = editor.SelectedText == options.FindText
				? new SearchResultSet(new[] { editor.SelectionStart })
				: FindNext(options);
			if (found.Results.Count > 0)
				editor.SelectedText = options.ReplaceText;
			return found;
		}

		public ISearchResultSet ReplaceAll(EditorSearchOptions options)
		{
			string text = editor.Text;
			var offsets = new List<int>();
			for (int i = text.IndexOf(options.FindText, StringComparison.Ordinal); i >= 0; i = text.IndexOf(options.FindText, i + options.FindText.Length, StringComparison.Ordinal))
				offsets.Add(i);
			if (offsets.Count > 0)
				editor.Text = text.Replace(options.FindText, options.ReplaceText);
			return new SearchResultSet(offsets);
		}
	}
}
