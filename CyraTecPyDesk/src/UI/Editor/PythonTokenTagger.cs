/*
 * Wraps a code document in a token tagger and keeps the classification type provider it was given,
 * exposing it to callers. The constructor rejects a null provider, so ClassificationTypeProvider
 * always returns a non-null value.
 */
using System;
using ActiproSoftware.Text;
using ActiproSoftware.Text.Tagging.Implementation;

namespace CyraTec.PyDesk.UI.Editor
{
	public class PythonTokenTagger : TokenTagger
	{
		// Private members
		private IPythonClassificationTypeProvider classificationTypeProviderValue;
		
		public PythonTokenTagger(ICodeDocument document, IPythonClassificationTypeProvider classificationTypeProvider) : base(document) {
			// The check runs after the base constructor has already taken the document. It throws
			// before the provider field is assigned.
			if (classificationTypeProvider == null) throw new ArgumentNullException("classificationTypeProvider");
			this.classificationTypeProviderValue = classificationTypeProvider; }
		
		public IPythonClassificationTypeProvider ClassificationTypeProvider {
			get { return this.classificationTypeProviderValue; }
		}
		
	}
}
