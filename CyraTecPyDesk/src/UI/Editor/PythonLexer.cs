/*
 * Builds a Python syntax-highlighting lexer on Actipro's DynamicLexer, with all of its setup done
 * in the constructor. Code is read in the Default state, where pattern groups split text into
 * whitespace, names, keywords, built-ins, operators and numbers. Each match gets a token id and,
 * for most groups, a classification type read from the provider. When the start delimiter of a
 * child state's scope matches, the lexer switches to triple-quoted string, single-line string or
 * comment lexing. It returns to Default when that scope's end delimiter matches. The provider is
 * only read here to fetch classification types and is not stored.
 */
using System;
using ActiproSoftware.Text;
using ActiproSoftware.Text.Lexing;
using ActiproSoftware.Text.Lexing.Implementation;
using ActiproSoftware.Text.Utility;

namespace CyraTec.PyDesk.UI.Editor
{
	/// <summary>Implements a lexer which can produce tokens for Python source text.</summary>
	public class PythonLexer : DynamicLexer
	{
		/// <summary>
		/// Initializes a new instance of the PythonLexer class.
		/// </summary>
		/// <param name="classificationTypeProvider">The classification type provider.</param>
		public PythonLexer(IPythonClassificationTypeProvider classificationTypeProvider) : base()
		{
			#region Initialization

			// Validate parameters
			if (classificationTypeProvider == null) throw new ArgumentNullException("classificationTypeProvider");

			// Create named references used during initialization
			IKeyedObservableCollection<DynamicLexicalState> lexicalStates = this.LexicalStates;

			// Initialize the lexical states
			this.DefaultLexicalState.Id = PythonLexicalStateId.Default;
			// Each state is registered under a string key, and the indexer lookups below find
			// states by these exact keys. Renaming a key here without changing the lookups would
			// leave them unable to find the state.
			lexicalStates.Add(new DynamicLexicalState(PythonLexicalStateId.MultiLineString, "MultiLineString"));
			lexicalStates.Add(new DynamicLexicalState(PythonLexicalStateId.String, "String"));
			// Comment is modelled as a state rather than a regex group, so the text after the hash
			// can be lexed with its own groups up to the end of the line.
			lexicalStates.Add(new DynamicLexicalState(PythonLexicalStateId.Comment, "Comment"));

			// Create references used during initialization
			DynamicLexicalState lexicalState = null;
			// One scope object per delimiter pair. Each scope is added to its state first and then
			// gets its start and end groups, so the variable can be reused for the next pair.
			DynamicLexicalScope scope = null;
			// Reused for every group in the constructor. Each group is fully configured and
			// attached to its state or scope before the variable is pointed at a new group.
			DynamicLexicalPatternGroup patternGroup = null;

			// Define child lexical state relationships
			lexicalState = lexicalStates["Default"];
			// Listing the children on Default is what lets Default hand off to them when one of
			// their start delimiters matches. MultiLineString is listed before String so a triple
			// quote is tried as a triple-quoted start before the single-quote scope can take its
			// first character.
			lexicalState.ChildLexicalStates.Add(lexicalStates["MultiLineString"]);
			lexicalState.ChildLexicalStates.Add(lexicalStates["String"]);
			lexicalState.ChildLexicalStates.Add(lexicalStates["Comment"]);

			// Initialize the "Default" lexical state
			patternGroup = new DynamicLexicalPatternGroup(DynamicLexicalPatternType.Regex, "Whitespace", null);
			// {Whitespace}+ turns a whole run of whitespace into one token. The null passed as
			// classification leaves that token without a highlight style.
			patternGroup.TokenId = PythonTokenId.Whitespace;
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"{Whitespace}+"));
			lexicalState.LexicalPatternGroups.Add(patternGroup);
			// Marks the name that follows class or def. For "def area(self):", the look-behind
			// fails at "def" itself, so Keyword takes it. At "area" the look-behind sees "def "
			// and this group claims the name ahead of Keyword and Identifier.
			patternGroup = new DynamicLexicalPatternGroup(DynamicLexicalPatternType.Regex, "Defination", classificationTypeProvider.Defination);
			patternGroup.TokenId = PythonTokenId.Defination;
			patternGroup.CaseSensitivity = CaseSensitivity.Sensitive;
			// Case-sensitive together with the group setting, so "Def area" does not satisfy the
			// look-behind and "area" falls through to Identifier. {Whitespace}+ accepts any amount
			// of spacing, so "class    Point" still marks "Point".
			patternGroup.LookBehindPattern = @"(class|def) {Whitespace}+";
			// The name must start with an underscore or a letter, followed by word characters.
			// Spaces inside these regex patterns are layout only, as "(class|def) {Whitespace}+"
			// shows.
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"(_ | {Alpha})({Word})*"));
			lexicalState.LexicalPatternGroups.Add(patternGroup);
			// Explicit patterns are literal text, so "." here is a real dot rather than a regex
			// wildcard.
			patternGroup = new DynamicLexicalPatternGroup(DynamicLexicalPatternType.Explicit, "Punctuation", classificationTypeProvider.Punctuation);
			patternGroup.TokenId = PythonTokenId.Punctuation;
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"."));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@","));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@":"));
			lexicalState.LexicalPatternGroups.Add(patternGroup);
			patternGroup = new DynamicLexicalPatternGroup(DynamicLexicalPatternType.Explicit, "Keyword", classificationTypeProvider.Keyword);
			patternGroup.TokenId = PythonTokenId.Keyword;
			// Keywords match only in exact case. "If" or "TRUE" are not claimed here and fall
			// through to later groups, which ends at Identifier.
			patternGroup.CaseSensitivity = CaseSensitivity.Sensitive;
			// The look-ahead requires a non-word character or the end of text after the match. For
			// "format", "for" matches literally but the next character "m" is a word character, so
			// the group does not claim it. The whole word is then taken by the built-in list. \z
			// lets a keyword that ends the document still match.
			patternGroup.LookAheadPattern = @"{NonWord}|\z";
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"and"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"assert"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"break"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"class"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"continue"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"def"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"del"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"elif"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"else"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"except"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"exec"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"finally"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"for"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"from"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"global"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"if"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"import"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"in"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"is"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"lambda"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"not"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"or"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"pass"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"print"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"raise"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"return"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"try"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"while"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"yield"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"True"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"False"));
			lexicalState.LexicalPatternGroups.Add(patternGroup);
			// Placed after Keyword and sharing its look-ahead. "Exception(" is a built-in because
			// "(" is a non-word character. "ExceptionGroup" fails the look-ahead at "G" and
			// becomes a plain Identifier.
			patternGroup = new DynamicLexicalPatternGroup(DynamicLexicalPatternType.Explicit, "Bulitin", classificationTypeProvider.Builtins);
			patternGroup.TokenId = PythonTokenId.Bulitin;
			patternGroup.CaseSensitivity = CaseSensitivity.Sensitive;
			patternGroup.LookAheadPattern = @"{NonWord}|\z";
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"ArithmeticError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"AssertionError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"AttributeError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"BaseException"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"BlockingIOError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"BrokenPipeError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"BufferError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"BytesWarning"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"ChildProcessError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"ConnectionAbortedError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"ConnectionError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"ConnectionRefusedError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"ConnectionResetError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"DeprecationWarning"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"EOFError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"Ellipsis"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"EnvironmentError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"Exception"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"FileExistsError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"FileNotFoundError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"FloatingPointError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"FutureWarning"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"GeneratorExit"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"IOError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"ImportError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"ImportWarning"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"IndentationError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"IndexError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"InterruptedError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"IsADirectoryError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"KeyError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"KeyboardInterrupt"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"LookupError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"MemoryError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"NameError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"None"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"NotADirectoryError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"NotImplemented"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"NotImplementedError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"OSError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"OverflowError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"PendingDeprecationWarning"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"PermissionError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"ProcessLookupError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"ReferenceError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"ResourceWarning"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"RuntimeError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"RuntimeWarning"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"StopIteration"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"SyntaxError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"SyntaxWarning"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"SystemError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"SystemExit"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"TabError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"TimeoutError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"TypeError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"UnboundLocalError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"UnicodeDecodeError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"UnicodeEncodeError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"UnicodeError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"UnicodeTranslateError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"UnicodeWarning"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"UserWarning"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"ValueError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"Warning"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"WindowsError"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"ZeroDivisionError"));
			// Lowercase entries from here on are built-in callables and types. They are matched
			// whole-word and case-sensitively in the same way as the exception names above.
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"abs"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"all"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"any"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"ascii"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"bin"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"bool"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"bytearray"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"bytes"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"callable"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"chr"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"classmethod"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"compile"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"complex"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"copyright"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"credits"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"delattr"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"dict"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"dir"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"divmod"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"enumerate"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"eval"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"exec"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"exit"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"filter"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"float"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"format"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"frozenset"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"getattr"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"globals"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"hasattr"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"hash"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"help"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"hex"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"id"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"input"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"int"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"isinstance"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"issubclass"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"iter"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"len"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"license"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"list"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"locals"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"map"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"max"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"memoryview"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"min"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"next"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"object"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"oct"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"open"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"ord"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"pow"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"print"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"property"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"quit"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"range"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"repr"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"reversed"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"round"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"set"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"setattr"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"slice"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"sorted"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"staticmethod"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"str"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"sum"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"super"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"tuple"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"type"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"vars"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"zip"));
			lexicalState.LexicalPatternGroups.Add(patternGroup);
			// Must come before Identifier, whose pattern would also accept names that start with
			// underscores. For "__init__", "__" is matched literally and {Word}+ takes "init__",
			// so the whole name is one token.
			patternGroup = new DynamicLexicalPatternGroup(DynamicLexicalPatternType.Regex, "SystemIdentifier", classificationTypeProvider.PythonSystemIdentifier);
			patternGroup.TokenId = PythonTokenId.SystemIdentifier;
			// Needs at least one word character after the two underscores. A bare "__" does not
			// match and is lexed as an Identifier.
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"__ ({Word})+"));
			lexicalState.LexicalPatternGroups.Add(patternGroup);
			// Catches any name not claimed by an earlier group. It uses the same pattern as the
			// class/def name group, but with no look-behind and no classification.
			patternGroup = new DynamicLexicalPatternGroup(DynamicLexicalPatternType.Regex, "Identifier", null);
			patternGroup.TokenId = PythonTokenId.Identifier;
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"(_ | {Alpha})({Word})*"));
			lexicalState.LexicalPatternGroups.Add(patternGroup);
			// Explicit, so characters such as "|", "^", "*" and "+" are taken as written rather
			// than as regex operators.
			patternGroup = new DynamicLexicalPatternGroup(DynamicLexicalPatternType.Explicit, "Operator", classificationTypeProvider.Operator);
			patternGroup.TokenId = PythonTokenId.Operator;
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"=="));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"!="));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"="));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"+="));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"-="));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"*="));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"//="));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"/="));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"%="));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"+"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"-"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"**"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"*"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"//"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"/"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"%"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"&="));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"|="));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"^="));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"&"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"|"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"^"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"~"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"<<="));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@">>="));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"**="));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"<<"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@">>"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"<>"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"<="));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"<"));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@">="));
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@">"));
			lexicalState.LexicalPatternGroups.Add(patternGroup);
			// Must be tried before IntegerNumber. For "3.14", IntegerNumber would accept "3"
			// because "." is a non-word character that passes its look-ahead. The text would then
			// split into "3", "." and "14".
			patternGroup = new DynamicLexicalPatternGroup(DynamicLexicalPatternType.Regex, "RealNumber", classificationTypeProvider.Number);
			patternGroup.TokenId = PythonTokenId.RealNumber;
			patternGroup.LookAheadPattern = @"{NonWord}|\z";
			// A fractional part with an optional exponent and optional imaginary suffix. For
			// "2.5e-3j", the pattern reads "2", ".", "5", then "e-3", then "j", giving one token.
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"{Digit}* \. {Digit}+ ([Ee] [\+\-]? {Digit}+)? [Jj]?"));
			// Covers exponent forms with no dot. For "1E10", the pattern reads digit "1", then
			// "E", then "10".
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"{Digit}+ [Ee] [\+\-]? {Digit}+ [Jj]?"));
			lexicalState.LexicalPatternGroups.Add(patternGroup);
			patternGroup = new DynamicLexicalPatternGroup(DynamicLexicalPatternType.Regex, "IntegerNumber", classificationTypeProvider.Number);
			patternGroup.TokenId = PythonTokenId.IntegerNumber;
			patternGroup.LookAheadPattern = @"{NonWord}|\z";
			// The first character must be 1-9, so numbers starting with zero are left to the octal
			// and hex groups. For "105L", [1-9]+ takes "1", {Digit}* takes "05" and [Ll]? takes
			// "L".
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"[1-9]+ {Digit}* [Ll]? [Jj]?"));
			lexicalState.LexicalPatternGroups.Add(patternGroup);
			patternGroup = new DynamicLexicalPatternGroup(DynamicLexicalPatternType.Regex, "OctalNumber", classificationTypeProvider.Number);
			patternGroup.TokenId = PythonTokenId.OctalNumber;
			patternGroup.LookAheadPattern = @"{NonWord}|\z";
			// Accepts "0", "017" and "017L". "0x1F" does not match, because x is not in [0-7] and
			// fails the look-ahead, and is left for HexNumber.
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"0 [0-7]* [Ll]? [Jj]?"));
			lexicalState.LexicalPatternGroups.Add(patternGroup);
			patternGroup = new DynamicLexicalPatternGroup(DynamicLexicalPatternType.Regex, "HexNumber", classificationTypeProvider.Number);
			patternGroup.TokenId = PythonTokenId.HexNumber;
			patternGroup.LookAheadPattern = @"{NonWord}|\z";
			// For "0XffL", the pattern reads "0", "X", hex digits "ff" and suffix "L". The shared
			// look-ahead rejects the match if a word character follows.
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"0 [xX] {HexDigit}+ [Ll]? [Jj]?"));
			lexicalState.LexicalPatternGroups.Add(patternGroup);

			// Initialize the "MultiLineString" lexical state
			lexicalState = lexicalStates["MultiLineString"];
			// Characters that no group in this state matches, such as a lone quote, get this
			// classification and the token id and key below.
			lexicalState.DefaultClassificationType = classificationTypeProvider.String;
			lexicalState.DefaultTokenId = PythonTokenId.MultiLineStringText;
			lexicalState.DefaultTokenKey = "MultiLineStringText";
			// The ''' scope uses the same text for start and end, so a string opened with ''' ends
			// only at the next '''. It is not closed by a """ or by a line break.
			scope = new DynamicLexicalScope();
			lexicalState.LexicalScopes.Add(scope);
			patternGroup = new DynamicLexicalPatternGroup(DynamicLexicalPatternType.Explicit, "MultiLineStringStartDelimiter", null);
			patternGroup.TokenId = PythonTokenId.MultiLineStringStartDelimiter;
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"'''"));
			scope.StartLexicalPatternGroup = patternGroup;
			patternGroup = new DynamicLexicalPatternGroup(DynamicLexicalPatternType.Explicit, "MultiLineStringEndDelimiter", null);
			patternGroup.TokenId = PythonTokenId.MultiLineStringEndDelimiter;
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"'''"));
			scope.EndLexicalPatternGroup = patternGroup;
			// A second, separate scope for """. Inside it, a ''' run is not its end delimiter and
			// is not matched by the text group, so those apostrophes fall back to the state
			// default.
			scope = new DynamicLexicalScope();
			lexicalState.LexicalScopes.Add(scope);
			patternGroup = new DynamicLexicalPatternGroup(DynamicLexicalPatternType.Explicit, "MultiLineStringStartDelimiter", null);
			patternGroup.TokenId = PythonTokenId.MultiLineStringStartDelimiter;
			// In this verbatim literal each doubled quote stands for one quote, so the pattern is
			// three double-quote characters.
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@""""""""));
			scope.StartLexicalPatternGroup = patternGroup;
			patternGroup = new DynamicLexicalPatternGroup(DynamicLexicalPatternType.Explicit, "MultiLineStringEndDelimiter", null);
			patternGroup.TokenId = PythonTokenId.MultiLineStringEndDelimiter;
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@""""""""));
			scope.EndLexicalPatternGroup = patternGroup;
			patternGroup = new DynamicLexicalPatternGroup(DynamicLexicalPatternType.Regex, "MultiLineStringEscapedCharacter", null);
			patternGroup.TokenId = PythonTokenId.MultiLineStringEscapedCharacter;
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"\\x {HexDigit}{1,4}"));
			lexicalState.LexicalPatternGroups.Add(patternGroup);
			patternGroup = new DynamicLexicalPatternGroup(DynamicLexicalPatternType.Regex, "MultiLineStringEscapedCharacter", null);
			patternGroup.TokenId = PythonTokenId.MultiLineStringEscapedCharacter;
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"\\u {HexDigit}{4,4}"));
			lexicalState.LexicalPatternGroups.Add(patternGroup);
			patternGroup = new DynamicLexicalPatternGroup(DynamicLexicalPatternType.Regex, "MultiLineStringEscapedCharacter", null);
			patternGroup.TokenId = PythonTokenId.MultiLineStringEscapedCharacter;
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"\\U {HexDigit}{8,8}"));
			lexicalState.LexicalPatternGroups.Add(patternGroup);
			patternGroup = new DynamicLexicalPatternGroup(DynamicLexicalPatternType.Regex, "MultiLineStringEscapedCharacter", null);
			patternGroup.TokenId = PythonTokenId.MultiLineStringEscapedCharacter;
			// A backslash followed by exactly three digits, such as "\101", is one token. {Digit}
			// allows 8 and 9 as well.
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"\\ {Digit}{3}"));
			lexicalState.LexicalPatternGroups.Add(patternGroup);
			patternGroup = new DynamicLexicalPatternGroup(DynamicLexicalPatternType.Regex, "MultiLineStringEscapedCharacter", null);
			patternGroup.TokenId = PythonTokenId.MultiLineStringEscapedCharacter;
			// Catch-all for a backslash and the next character, such as "\n" or "\'". Because an
			// escaped quote is consumed here, it cannot begin a closing delimiter. In '''it\'s''',
			// the "\'" is one escape token and the string ends at the final '''.
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"\\."));
			lexicalState.LexicalPatternGroups.Add(patternGroup);
			patternGroup = new DynamicLexicalPatternGroup(DynamicLexicalPatternType.Regex, "MultiLineStringText", null);
			// Shares its token id with the state default, so explicit text runs and fallback
			// characters report the same token.
			patternGroup.TokenId = PythonTokenId.MultiLineStringText;
			// Runs stop at a backslash or either quote, so those characters reach the escape
			// groups and the end delimiter. Line breaks are not excluded, so one text token can
			// span lines. In '''a'b''', the text is "a", then the lone "'" as default text, then
			// "b".
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"[^\\\""']+"));
			lexicalState.LexicalPatternGroups.Add(patternGroup);

			// Initialize the "String" lexical state
			lexicalState = lexicalStates["String"];
			// Characters no group here matches, such as a double quote inside a '-quoted string,
			// fall back to this classification and StringText.
			lexicalState.DefaultClassificationType = classificationTypeProvider.String;
			lexicalState.DefaultTokenId = PythonTokenId.StringText;
			lexicalState.DefaultTokenKey = "StringText";
			scope = new DynamicLexicalScope();
			lexicalState.LexicalScopes.Add(scope);
			patternGroup = new DynamicLexicalPatternGroup(DynamicLexicalPatternType.Explicit, "StringStartDelimiter", null);
			patternGroup.TokenId = PythonTokenId.StringStartDelimiter;
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"'"));
			scope.StartLexicalPatternGroup = patternGroup;
			patternGroup = new DynamicLexicalPatternGroup(DynamicLexicalPatternType.Regex, "StringEndDelimiter", null);
			patternGroup.TokenId = PythonTokenId.StringEndDelimiter;
			// Closes on the matching quote or on a line break. An unterminated 'abc stops at the
			// end of its line: the line break becomes the end delimiter token and lexing resumes
			// in Default.
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"['\n]"));
			scope.EndLexicalPatternGroup = patternGroup;
			scope = new DynamicLexicalScope();
			lexicalState.LexicalScopes.Add(scope);
			patternGroup = new DynamicLexicalPatternGroup(DynamicLexicalPatternType.Explicit, "StringStartDelimiter", null);
			patternGroup.TokenId = PythonTokenId.StringStartDelimiter;
			// A verbatim literal with a doubled quote, so the pattern is a single double-quote
			// character.
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@""""));
			scope.StartLexicalPatternGroup = patternGroup;
			patternGroup = new DynamicLexicalPatternGroup(DynamicLexicalPatternType.Regex, "StringEndDelimiter", null);
			patternGroup.TokenId = PythonTokenId.StringEndDelimiter;
			// Mirrors the ' scope. A "-string also closes at the next line break, and an
			// apostrophe inside it is not an end delimiter.
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"[""\n]"));
			scope.EndLexicalPatternGroup = patternGroup;
			// The same escape order as in the triple-quoted state, from the fixed-length hex forms
			// down to the catch-all.
			patternGroup = new DynamicLexicalPatternGroup(DynamicLexicalPatternType.Regex, "StringEscapedCharacter", null);
			patternGroup.TokenId = PythonTokenId.StringEscapedCharacter;
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"\\x {HexDigit}{1,4}"));
			lexicalState.LexicalPatternGroups.Add(patternGroup);
			patternGroup = new DynamicLexicalPatternGroup(DynamicLexicalPatternType.Regex, "StringEscapedCharacter", null);
			patternGroup.TokenId = PythonTokenId.StringEscapedCharacter;
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"\\u {HexDigit}{4,4}"));
			lexicalState.LexicalPatternGroups.Add(patternGroup);
			patternGroup = new DynamicLexicalPatternGroup(DynamicLexicalPatternType.Regex, "StringEscapedCharacter", null);
			patternGroup.TokenId = PythonTokenId.StringEscapedCharacter;
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"\\U {HexDigit}{8,8}"));
			lexicalState.LexicalPatternGroups.Add(patternGroup);
			patternGroup = new DynamicLexicalPatternGroup(DynamicLexicalPatternType.Regex, "StringEscapedCharacter", null);
			patternGroup.TokenId = PythonTokenId.StringEscapedCharacter;
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"\\ {Digit}{3}"));
			lexicalState.LexicalPatternGroups.Add(patternGroup);
			patternGroup = new DynamicLexicalPatternGroup(DynamicLexicalPatternType.Regex, "StringEscapedCharacter", null);
			patternGroup.TokenId = PythonTokenId.StringEscapedCharacter;
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"\\."));
			lexicalState.LexicalPatternGroups.Add(patternGroup);
			patternGroup = new DynamicLexicalPatternGroup(DynamicLexicalPatternType.Regex, "StringEscapedCharacter", null);
			patternGroup.TokenId = PythonTokenId.StringEscapedCharacter;
			// Matches a backslash together with the line break after it. The break is consumed as
			// part of this escape and never reaches the end pattern, so a backslash at the end of
			// a line continues the string onto the next line.
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"\\\n"));
			lexicalState.LexicalPatternGroups.Add(patternGroup);
			patternGroup = new DynamicLexicalPatternGroup(DynamicLexicalPatternType.Regex, "StringText", null);
			// Its token id matches the state default for the same reason as the triple-quoted text
			// group.
			patternGroup.TokenId = PythonTokenId.StringText;
			// Unlike the triple-quoted text group, this one also excludes line breaks, so a
			// newline is left for the end delimiter instead of being swallowed into a text run.
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"[^\\\""'\n]+"));
			lexicalState.LexicalPatternGroups.Add(patternGroup);

			// Initialize the "Comment" lexical state
			lexicalState = lexicalStates["Comment"];
			// Text inside a comment that no group matches gets the comment classification and the
			// CommentText token id.
			lexicalState.DefaultClassificationType = classificationTypeProvider.Comment;
			lexicalState.DefaultTokenId = PythonTokenId.CommentText;
			lexicalState.DefaultTokenKey = "CommentText";
			scope = new DynamicLexicalScope();
			lexicalState.LexicalScopes.Add(scope);
			patternGroup = new DynamicLexicalPatternGroup(DynamicLexicalPatternType.Explicit, "CommentStartDelimiter", null);
			patternGroup.TokenId = PythonTokenId.CommentStartDelimiter;
			// No Default group matches "#", so this scope start is the only route by which a hash
			// is lexed. For "# note" followed by a newline, the tokens are "#" as the start, "
			// note" as text, and the line break as the end delimiter.
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"#"));
			scope.StartLexicalPatternGroup = patternGroup;
			patternGroup = new DynamicLexicalPatternGroup(DynamicLexicalPatternType.Regex, "CommentEndDelimiter", null);
			patternGroup.TokenId = PythonTokenId.CommentEndDelimiter;
			// Ending on a line terminator confines every comment to one line. The terminator
			// itself is reported as the comment's end delimiter token.
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"{LineTerminator}"));
			scope.EndLexicalPatternGroup = patternGroup;
			patternGroup = new DynamicLexicalPatternGroup(DynamicLexicalPatternType.Regex, "CommentText", null);
			patternGroup.TokenId = PythonTokenId.CommentText;
			// A single run up to the line break covers the whole comment body. The line terminator
			// is excluded so it still reaches the end delimiter.
			patternGroup.Patterns.Add(new DynamicLexicalPattern(@"{NonLineTerminator}+"));
			lexicalState.LexicalPatternGroups.Add(patternGroup);
			#endregion

		}
	}
}
