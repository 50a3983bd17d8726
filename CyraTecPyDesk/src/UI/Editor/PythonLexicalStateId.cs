/*
 * Defines the four lexical-state ids the Python lexer uses and answers the provider's questions
 * about them. The range check only uses the Default and Comment bounds, so the ids must stay
 * contiguous from 1 to 4. Descriptions and keys are found by reflecting over the public static
 * fields and matching each field's value against the id.
 */
using System;
using System.Reflection;
using System.ComponentModel;

namespace CyraTec.PyDesk.UI.Editor
{
	public class PythonLexicalStateId : ActiproSoftware.Text.Lexing.Implementation.LexicalStateIdProviderBase
	{
		public const int Default = 1;
		public const int MultiLineString = 2;
		public const int String = 3;
		public const int Comment = 4;
		
		public override int MinId {
			get { return PythonLexicalStateId.Default; }
		}
		
		public override int MaxId {
			get { return PythonLexicalStateId.Comment; }
		}
		
		public override bool ContainsId(int id) { return ((id >= this.MinId) && (id <= this.MaxId)); }
		
		/// <summary>
		/// Returns the field's DescriptionAttribute text when one is present and otherwise the
		/// field name. Returns null when no constant has the given value, such as 0 or 5.
		/// </summary>
		public override string GetDescription(int id) { foreach (FieldInfo info in typeof(PythonLexicalStateId).GetFields(BindingFlags.Public | BindingFlags.Static)) { if (id.Equals(info.GetValue(null))) { System.ComponentModel.DescriptionAttribute[] attributes = (System.ComponentModel.DescriptionAttribute[])info.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false); if ((attributes != null) && (attributes.Length > 0)) return attributes[0].Description; else return info.Name; } }; return null; }
		
		/// <summary>
		/// Matches the id against each constant's value, so id 3 yields "String". An unknown id
		/// yields null.
		/// </summary>
		public override string GetKey(int id) { foreach (FieldInfo info in typeof(PythonLexicalStateId).GetFields(BindingFlags.Public | BindingFlags.Static)) { if (id.Equals(info.GetValue(null))) return info.Name; }; return null; }
		
	}
}
