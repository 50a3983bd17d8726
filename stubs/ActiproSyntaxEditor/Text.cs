// Stand-in for the text, language, lexing, tagging and searching types of Actipro SyntaxEditor
// (commercial, not served). The language, lexer and tagger types only keep what they are given:
// there is no lexing engine.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ActiproSoftware.Text.Implementation;
using ActiproSoftware.Text.Utility;
using ActiproSoftware.Windows.Controls.SyntaxEditor;

namespace ActiproSoftware.Text
{
	public interface IClassificationType
	{
		string Key { get; }
	}

	public interface ICodeDocument
	{
		SyntaxLanguage Language { get; set; }
		void SaveFile(string path, LineTerminator lineTerminator);
	}

	public enum LineTerminator { Newline }

	public enum CaseSensitivity { Sensitive }

	public class TextSnapshotLine
	{
		public TextSnapshotLine(string text) { Text = text; }
		public string Text { get; private set; }
	}

	public class TextSnapshotOffset
	{
		public TextSnapshotOffset(TextSnapshotLine line) { Line = line; }
		public TextSnapshotLine Line { get; private set; }
	}

	/// <summary>
	/// A caret position; line and character are 1-based.
	/// </summary>
	public class TextPosition
	{
		public TextPosition(int displayLine, int displayCharacter) { DisplayLine = displayLine; DisplayCharacter = displayCharacter; }
		public int DisplayLine { get; private set; }
		public int DisplayCharacter { get; private set; }
	}
}

namespace ActiproSoftware.Text.Utility
{
	public interface IKeyedObservableCollection<T>
	{
		void Add(T item);
		T this[string key] { get; }
	}
}

namespace ActiproSoftware.Text.Implementation
{
	public class ClassificationType : IClassificationType
	{
		public ClassificationType(string key, string description) { Key = key; Description = description; }
		public string Key { get; private set; }
		public string Description { get; private set; }
	}

	public class LineBasedLineCommenter
	{
		public string StartDelimiter { get; set; }
		public bool CanCommentEmptyLines { get; set; }
	}

	/// <summary>
	/// Keeps the services registered for a language, one for each type.
	/// </summary>
	public class SyntaxLanguage
	{
		private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

		public SyntaxLanguage(string key) { Key = key; }
		public string Key { get; private set; }

		public void RegisterService<T>(T service) { services[typeof(T)] = service; }
		public void RegisterLineCommenter(LineBasedLineCommenter commenter) { RegisterService(commenter); }
		public void RegisterIndentProvider(IIndentProvider provider) { RegisterService(provider); }

		/// <summary>
		/// Returns the service registered for T, or null.
		/// </summary>
		public T GetService<T>() where T : class
		{
			object service;
			services.TryGetValue(typeof(T), out service);
			return (T)service;
		}
	}
}

namespace ActiproSoftware.Text.Lexing
{
	public interface ILexer { }
}

namespace ActiproSoftware.Text.Lexing.Implementation
{
	public enum DynamicLexicalPatternType { Explicit, Regex }

	public class DynamicLexicalPattern
	{
		public DynamicLexicalPattern(string pattern) { Pattern = pattern; }
		public string Pattern { get; private set; }
	}

	public class DynamicLexicalPatternGroup
	{
		public DynamicLexicalPatternGroup(DynamicLexicalPatternType type, string key, IClassificationType classificationType)
		{
			Type = type;
			Key = key;
			ClassificationType = classificationType;
			Patterns = new List<DynamicLexicalPattern>();
		}
		public DynamicLexicalPatternType Type { get; private set; }
		public string Key { get; private set; }
		public IClassificationType ClassificationType { get; private set; }
		public int TokenId { get; set; }
		public CaseSensitivity CaseSensitivity { get; set; }
		public string LookAheadPattern { get; set; }
		public string LookBehindPattern { get; set; }
		public IList<DynamicLexicalPattern> Patterns { get; private set; }
	}

	public class DynamicLexicalScope
	{
		public DynamicLexicalPatternGroup StartLexicalPatternGroup { get; set; }
		public DynamicLexicalPatternGroup EndLexicalPatternGroup { get; set; }
	}

	public class DynamicLexicalState
	{
		public DynamicLexicalState(int id, string key)
		{
			Id = id;
			Key = key;
			ChildLexicalStates = new List<DynamicLexicalState>();
			LexicalPatternGroups = new List<DynamicLexicalPatternGroup>();
			LexicalScopes = new List<DynamicLexicalScope>();
		}
		public int Id { get; set; }
		public string Key { get; private set; }
		public IList<DynamicLexicalState> ChildLexicalStates { get; private set; }
		public IList<DynamicLexicalPatternGroup> LexicalPatternGroups { get; private set; }
		public IList<DynamicLexicalScope> LexicalScopes { get; private set; }
		public IClassificationType DefaultClassificationType { get; set; }
		public int DefaultTokenId { get; set; }
		public string DefaultTokenKey { get; set; }
	}

	/// <summary>
	/// Holds the lexical states by key; it starts with the state "Default".
	/// </summary>
	public class DynamicLexer : ILexer
	{
		private class StateCollection : KeyedCollection<string, DynamicLexicalState>, IKeyedObservableCollection<DynamicLexicalState>
		{
			protected override string GetKeyForItem(DynamicLexicalState item) { return item.Key; }
		}

		public DynamicLexer()
		{
			DefaultLexicalState = new DynamicLexicalState(0, "Default");
			LexicalStates = new StateCollection();
			LexicalStates.Add(DefaultLexicalState);
		}
		public IKeyedObservableCollection<DynamicLexicalState> LexicalStates { get; private set; }
		public DynamicLexicalState DefaultLexicalState { get; private set; }
	}

	public abstract class IdProviderBase
	{
		public abstract int MinId { get; }
		public abstract int MaxId { get; }
		public abstract bool ContainsId(int id);
		public abstract string GetDescription(int id);
		public abstract string GetKey(int id);
	}

	public abstract class LexicalStateIdProviderBase : IdProviderBase { }

	public abstract class TokenIdProviderBase : IdProviderBase { }
}

namespace ActiproSoftware.Text.Tagging.Implementation
{
	public class TokenTagger
	{
		public TokenTagger(ICodeDocument document) { Document = document; }
		public ICodeDocument Document { get; private set; }
	}
}

namespace ActiproSoftware.Text.Searching
{
	public class SearchPatternProvider { }

	/// <summary>
	/// Normal is a plain, case-sensitive text match, the only kind the stand-in searcher does.
	/// </summary>
	public static class SearchPatternProviders
	{
		public static readonly SearchPatternProvider Normal = new SearchPatternProvider();
	}

	/// <summary>
	/// Results holds the offset of each match found.
	/// </summary>
	public interface ISearchResultSet
	{
		IList<int> Results { get; }
	}

	internal class SearchResultSet : ISearchResultSet
	{
		public SearchResultSet(IList<int> results) { Results = results; }
		public IList<int> Results { get; private set; }
	}
}
