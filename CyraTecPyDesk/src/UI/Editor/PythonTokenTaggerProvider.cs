using ActiproSoftware.Text;

namespace CyraTec.PyDesk.UI.Editor
{
	/// <summary>
	/// Makes a PythonTokenTagger for a document, with the language's classification types.
	/// </summary>
	public class PythonTokenTaggerProvider
	{
		private IPythonClassificationTypeProvider classificationTypeProviderValue;

		public PythonTokenTaggerProvider(IPythonClassificationTypeProvider classificationTypeProvider)
		{
			this.classificationTypeProviderValue = classificationTypeProvider;
		}

		public PythonTokenTagger GetTagger(ICodeDocument document)
		{
			return new PythonTokenTagger(document, this.classificationTypeProviderValue);
		}
	}
}
