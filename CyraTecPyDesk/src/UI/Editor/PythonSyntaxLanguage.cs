/*
 * Builds the editor language named "Python". One classification type provider is created and
 * registered first, and that same instance is shared by the lexer and the token tagger provider. A
 * line commenter using "#" and an indent provider are then attached.
 */
using ActiproSoftware.Text;
using ActiproSoftware.Text.Implementation;
using ActiproSoftware.Text.Lexing.Implementation;

namespace CyraTec.PyDesk.UI.Editor
{
	public class PythonSyntaxLanguage : SyntaxLanguage
	{
		public PythonSyntaxLanguage() : base("Python")
		{
			PythonClassificationTypeProvider classificationTypeProvider = new PythonClassificationTypeProvider();
			// The types are registered before the provider is handed to the lexer and the tagger,
			// which both receive this single instance.
			classificationTypeProvider.RegisterAll();
			this.RegisterService<ActiproSoftware.Text.Lexing.ILexer>(new PythonLexer(classificationTypeProvider));
			this.RegisterService<PythonTokenTaggerProvider>(new PythonTokenTaggerProvider(classificationTypeProvider));
			
			// Setting CanCommentEmptyLines means blank lines inside a selection also get "#" when
			// a block is commented.
			this.RegisterLineCommenter(new LineBasedLineCommenter() { StartDelimiter = "#", CanCommentEmptyLines = true });
			
			this.RegisterIndentProvider(new PythonIndentation());
		}
	}
}
