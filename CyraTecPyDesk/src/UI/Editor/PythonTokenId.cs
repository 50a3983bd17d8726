/*
 * Defines the integer token ids that the Python lexer emits. It also gives static helpers that
 * group those ids into the classification categories a tagger can use. Ids run contiguously from
 * 0x0001 to 0x0020 (1 to 32). MinId, MaxId and ContainsId rely on that range, and the number
 * helper relies on the order of the constants. Keys and descriptions are looked up by reflection
 * over the public static fields.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace CyraTec.PyDesk.UI.Editor
{
	public class PythonTokenId : ActiproSoftware.Text.Lexing.Implementation.TokenIdProviderBase
	{
		/// <summary>
		/// Ids start at 1, so 0 falls outside ContainsId. A new id must extend the sequence and
		/// move MaxId, or the range checks will reject it.
		/// </summary>
		public const int Whitespace = 0x0001;
		public const int Defination = 0x0002;
		public const int ClassDefination = 0x0003;
		public const int LineTerminator = 0x0004;
		public const int BackSlash = 0x0005;
		public const int OpenParenthesis = 0x0006;
		public const int CloseParenthesis = 0x0007;
		public const int OpenCurlyBrace = 0x0008;
		public const int CloseCurlyBrace = 0x0009;
		public const int OpenSquareBrace = 0x000A;
		public const int CloseSquareBrace = 0x000B;
		public const int Punctuation = 0x000C;
		public const int Keyword = 0x000D;
		public const int Bulitin = 0x000E;
		public const int SystemIdentifier = 0x000F;
		public const int Identifier = 0x0010;
		public const int Operator = 0x0011;
		/// <summary>
		/// RealNumber, IntegerNumber, OctalNumber and HexNumber must stay adjacent (0x12 to 0x15),
		/// because IsNumberClassificationType tests them as a range.
		/// </summary>
		public const int RealNumber = 0x0012;
		public const int IntegerNumber = 0x0013;
		public const int OctalNumber = 0x0014;
		public const int HexNumber = 0x0015;
		public const int MultiLineStringText = 0x0016;
		public const int MultiLineStringStartDelimiter = 0x0017;
		public const int MultiLineStringEndDelimiter = 0x0018;
		public const int MultiLineStringEscapedCharacter = 0x0019;
		public const int StringText = 0x001A;
		public const int StringStartDelimiter = 0x001B;
		public const int StringEndDelimiter = 0x001C;
		public const int StringEscapedCharacter = 0x001D;
		/// <summary>
		/// Only CommentText is classified as a comment. The two delimiter ids fall outside
		/// IsCommentClassificationType.
		/// </summary>
		public const int CommentText = 0x001E;
		public const int CommentStartDelimiter = 0x001F;
		public const int CommentEndDelimiter = 0x0020;

		public override int MinId {
			get { return PythonTokenId.Whitespace; }
		}
		
		public override int MaxId {
			get { return PythonTokenId.CommentEndDelimiter; }
		}
		
		public override bool ContainsId(int id) { return ((id >= this.MinId) && (id <= this.MaxId)); }
		
		/// <summary>
		/// Scans every public static field and compares its boxed int value with the id. It returns
		/// the DescriptionAttribute text if one is present, otherwise the field name, and null when
		/// nothing matches.
		/// </summary>
		public override string GetDescription(int id) { foreach (FieldInfo info in typeof(PythonTokenId).GetFields(BindingFlags.Public | BindingFlags.Static)) { if (id.Equals(info.GetValue(null))) { DescriptionAttribute[] attributes = (DescriptionAttribute[])info.GetCustomAttributes(typeof(DescriptionAttribute), false); if ((attributes != null) && (attributes.Length > 0)) return attributes[0].Description; else return info.Name; } }; return null; }
		
		/// <summary>
		/// The key is the constant's field name: id 0x0013 gives "IntegerNumber", and an id with no
		/// constant gives null.
		/// </summary>
		public override string GetKey(int id) { foreach (FieldInfo info in typeof(PythonTokenId).GetFields(BindingFlags.Public | BindingFlags.Static)) { if (id.Equals(info.GetValue(null))) return info.Name; }; return null; }
		
		public static bool IsBuiltinsClassificationType(int id) { return (id == PythonTokenId.Bulitin); }
		
		public static bool IsCommentClassificationType(int id) { return (id == (PythonTokenId.CommentText)); }
		
		public static bool IsDefinationClassificationType(int id) { return (id == PythonTokenId.Defination); }
		
		public static bool IsKeywordClassificationType(int id) { return (id == PythonTokenId.Keyword); }
		
		/// <summary>
		/// The check is inclusive. 0x12 and 0x15 both count as numbers, and 0x16
		/// (MultiLineStringText) does not.
		/// </summary>
		public static bool IsNumberClassificationType(int id) { return (id >= PythonTokenId.RealNumber) && (id <= PythonTokenId.HexNumber); }
		
		public static bool IsOperatorClassificationType(int id) { return (id == PythonTokenId.Operator); }
		
		public static bool IsPunctuationClassificationType(int id) { return (id == PythonTokenId.Punctuation); }
		
		public static bool IsPythonSystemIdentifierClassificationType(int id) { return (id == PythonTokenId.SystemIdentifier); }
		
		/// <summary>
		/// Only the text ids of both string kinds count as strings. Start and end delimiters and
		/// escaped characters are left out of this category.
		/// </summary>
		public static bool IsStringClassificationType(int id) { return (id == PythonTokenId.MultiLineStringText) || (id == PythonTokenId.StringText); }
		
	}
}
