using ActiproSoftware.Text;

namespace CyraTec.PyDesk.UI.Editor
{
	/// <summary>
	/// The classification types that the Python lexer and tagger use.
	/// </summary>
	public interface IPythonClassificationTypeProvider
	{
		IClassificationType Builtins { get; }
		IClassificationType Comment { get; }
		IClassificationType Defination { get; }
		IClassificationType Keyword { get; }
		IClassificationType Number { get; }
		IClassificationType Operator { get; }
		IClassificationType Punctuation { get; }
		IClassificationType PythonSystemIdentifier { get; }
		IClassificationType String { get; }
	}
}
