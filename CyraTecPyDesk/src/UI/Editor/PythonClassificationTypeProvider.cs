using System;
using ActiproSoftware.Windows.Controls.SyntaxEditor;
using ActiproSoftware.Windows.Controls.SyntaxEditor.Highlighting;
using System.Collections.Generic;
using ActiproSoftware.Text;
using ActiproSoftware.Text.Implementation;
using ActiproSoftware.Windows.Controls.SyntaxEditor.Highlighting.Implementation;

namespace CyraTec.PyDesk.UI.Editor {

	/// <summary>
	/// Represents an instanceable type that provides all classification types for
	/// a Python language.
	/// </summary>
	public class PythonClassificationTypeProvider : IPythonClassificationTypeProvider {
		
		///<summary>Contains the value of the Registry property.</summary>
		private ActiproSoftware.Windows.Controls.SyntaxEditor.Highlighting.IHighlightingStyleRegistry registryValue;
		
		///<summary>Contains the value of the Builtins property.</summary>
		private ActiproSoftware.Text.IClassificationType builtinsValue;
		
		///<summary>Contains the value of the Comment property.</summary>
		private ActiproSoftware.Text.IClassificationType commentValue;
		
		///<summary>Contains the value of the Defination property.</summary>
		private ActiproSoftware.Text.IClassificationType definationValue;
		
		///<summary>Contains the value of the Keyword property.</summary>
		private ActiproSoftware.Text.IClassificationType keywordValue;
		
		///<summary>Contains the value of the Number property.</summary>
		private ActiproSoftware.Text.IClassificationType numberValue;
		
		///<summary>Contains the value of the Operator property.</summary>
		private ActiproSoftware.Text.IClassificationType operatorValue;
		
		///<summary>Contains the value of the Punctuation property.</summary>
		private ActiproSoftware.Text.IClassificationType punctuationValue;
		
		///<summary>Contains the value of the PythonSystemIdentifier property.</summary>
		private ActiproSoftware.Text.IClassificationType pythonSystemIdentifierValue;
		
		///<summary>Contains the value of the String property.</summary>
		private ActiproSoftware.Text.IClassificationType stringValue;

		/// <summary>
		/// Initializes a new instance of the <c>PythonClassificationTypeProvider</c> class.
		/// </summary>
		public PythonClassificationTypeProvider() : this(null) { }

		/// <summary>
		/// Initializes a new instance of the <c>PythonClassificationTypeProvider</c> class.
		/// </summary>
		public PythonClassificationTypeProvider(IHighlightingStyleRegistry targetRegistry) {
			// A null registry falls back to the shared ambient registry.
			if (targetRegistry != null)
				registryValue = targetRegistry;
			else
				registryValue = AmbientHighlightingStyleRegistry.Instance;
		}

		/// <summary>
		/// Returns the <see cref="IClassificationType"/> instance that defines a classification type named 'Builtins'.
		/// </summary>
		/// <value>An <see cref="IClassificationType"/> instance that defines a classification type named 'Builtins'.</value>
		/// <remarks>No information could be found concerning the 'Builtins' classification type.</remarks>
		public ActiproSoftware.Text.IClassificationType Builtins {
			// Each classification property below works the same way: it is resolved once, reused
			// from the registry if already registered there, and otherwise created and registered
			// with its style.
			get {
				if (builtinsValue == null) {
					string name = "Builtins";
					builtinsValue = registryValue.GetClassificationType(name);
					if (builtinsValue == null) {
						// The string literal is the display description; only the name is used for
						// the lookup.
						builtinsValue = new ClassificationType(name, "Python __Builtins___");
						// Opaque ARGB foreground brush; the other style arguments are left null.
						registryValue.Register(builtinsValue, new HighlightingStyle(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 144, 0, 144)), null, null, null, (HighlightingStyleLineStyle)6));
					}
				}
				return builtinsValue;
			}
		}

		/// <summary>
		/// Returns the <see cref="IClassificationType"/> instance that defines a classification type named 'Comment'.
		/// </summary>
		/// <value>An <see cref="IClassificationType"/> instance that defines a classification type named 'Comment'.</value>
		/// <remarks>No information could be found concerning the 'Comment' classification type.</remarks>
		public ActiproSoftware.Text.IClassificationType Comment {
			get {
				if (commentValue == null) {
					string name = "Comment";
					commentValue = registryValue.GetClassificationType(name);
					if (commentValue == null) {
						commentValue = new ClassificationType(name, "Comment");
						registryValue.Register(commentValue, new HighlightingStyle(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 221, 0, 0)), null, null, null, (HighlightingStyleLineStyle)6));
					}
				}
				return commentValue;
			}
		}

		/// <summary>
		/// Returns the <see cref="IClassificationType"/> instance that defines a classification type named 'Defination'.
		/// </summary>
		/// <value>An <see cref="IClassificationType"/> instance that defines a classification type named 'Defination'.</value>
		/// <remarks>No information could be found concerning the 'Defination' classification type.</remarks>
		public ActiproSoftware.Text.IClassificationType Defination {
			get {
				if (definationValue == null) {
					string name = "Defination";
					definationValue = registryValue.GetClassificationType(name);
					if (definationValue == null) {
						definationValue = new ClassificationType(name, "Defination");
						registryValue.Register(definationValue, new HighlightingStyle(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 0, 255)), null, null, null, (HighlightingStyleLineStyle)6));
					}
				}
				return definationValue;
			}
		}

		/// <summary>
		/// Returns the <see cref="IClassificationType"/> instance that defines a classification type named 'Keyword'.
		/// </summary>
		/// <value>An <see cref="IClassificationType"/> instance that defines a classification type named 'Keyword'.</value>
		/// <remarks>No information could be found concerning the 'Keyword' classification type.</remarks>
		public ActiproSoftware.Text.IClassificationType Keyword {
			get {
				if (keywordValue == null) {
					string name = "Keyword";
					keywordValue = registryValue.GetClassificationType(name);
					if (keywordValue == null) {
						keywordValue = new ClassificationType(name, "Keyword");
						registryValue.Register(keywordValue, new HighlightingStyle(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 255, 119, 0)), null, null, null, (HighlightingStyleLineStyle)6));
					}
				}
				return keywordValue;
			}
		}

		/// <summary>
		/// Returns the <see cref="IClassificationType"/> instance that defines a classification type named 'Number'.
		/// </summary>
		/// <value>An <see cref="IClassificationType"/> instance that defines a classification type named 'Number'.</value>
		/// <remarks>No information could be found concerning the 'Number' classification type.</remarks>
		public ActiproSoftware.Text.IClassificationType Number {
			get {
				if (numberValue == null) {
					string name = "Number";
					numberValue = registryValue.GetClassificationType(name);
					if (numberValue == null) {
						numberValue = new ClassificationType(name, "Number");
						// Registered with a default style, so numbers get no colour of their own.
						registryValue.Register(numberValue, new HighlightingStyle());
					}
				}
				return numberValue;
			}
		}

		/// <summary>
		/// Returns the <see cref="IClassificationType"/> instance that defines a classification type named 'Operator'.
		/// </summary>
		/// <value>An <see cref="IClassificationType"/> instance that defines a classification type named 'Operator'.</value>
		/// <remarks>No information could be found concerning the 'Operator' classification type.</remarks>
		public ActiproSoftware.Text.IClassificationType Operator {
			get {
				if (operatorValue == null) {
					string name = "Operator";
					operatorValue = registryValue.GetClassificationType(name);
					if (operatorValue == null) {
						operatorValue = new ClassificationType(name, "Operator");
						// Like Number, operators get the default style.
						registryValue.Register(operatorValue, new HighlightingStyle());
					}
				}
				return operatorValue;
			}
		}

		/// <summary>
		/// Returns the <see cref="IClassificationType"/> instance that defines a classification type named 'Punctuation'.
		/// </summary>
		/// <value>An <see cref="IClassificationType"/> instance that defines a classification type named 'Punctuation'.</value>
		/// <remarks>No information could be found concerning the 'Punctuation' classification type.</remarks>
		public ActiproSoftware.Text.IClassificationType Punctuation {
			get {
				if (punctuationValue == null) {
					string name = "Punctuation";
					punctuationValue = registryValue.GetClassificationType(name);
					if (punctuationValue == null) {
						punctuationValue = new ClassificationType(name, "Punctuation");
						// Punctuation also gets the default style.
						registryValue.Register(punctuationValue, new HighlightingStyle());
					}
				}
				return punctuationValue;
			}
		}

		/// <summary>
		/// Returns the <see cref="IClassificationType"/> instance that defines a classification type named 'PythonSystemIdentifier'.
		/// </summary>
		/// <value>An <see cref="IClassificationType"/> instance that defines a classification type named 'PythonSystemIdentifier'.</value>
		/// <remarks>No information could be found concerning the 'PythonSystemIdentifier' classification type.</remarks>
		public ActiproSoftware.Text.IClassificationType PythonSystemIdentifier {
			get {
				if (pythonSystemIdentifierValue == null) {
					string name = "PythonSystemIdentifier";
					pythonSystemIdentifierValue = registryValue.GetClassificationType(name);
					if (pythonSystemIdentifierValue == null) {
						pythonSystemIdentifierValue = new ClassificationType(name, "Python System Identifier");
						// The lookup name has no spaces, while the description passed here does.
						registryValue.Register(pythonSystemIdentifierValue, new HighlightingStyle(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 128, 0, 128)), null, null, null, (HighlightingStyleLineStyle)6));
					}
				}
				return pythonSystemIdentifierValue;
			}
		}

		/// <summary>
		/// Returns the <see cref="IClassificationType"/> instance that defines a classification type named 'String'.
		/// </summary>
		/// <value>An <see cref="IClassificationType"/> instance that defines a classification type named 'String'.</value>
		/// <remarks>No information could be found concerning the 'String' classification type.</remarks>
		public ActiproSoftware.Text.IClassificationType String {
			get {
				if (stringValue == null) {
					string name = "String";
					stringValue = registryValue.GetClassificationType(name);
					if (stringValue == null) {
						stringValue = new ClassificationType(name, "String");
						registryValue.Register(stringValue, new HighlightingStyle(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 170, 0)), null, null, null, (HighlightingStyleLineStyle)6));
					}
				}
				return stringValue;
			}
		}

		/// <summary>
		/// Gets the <see cref="IHighlightingStyleRegistry"/> associated with this provider.
		/// </summary>
		/// <value>The <see cref="IHighlightingStyleRegistry"/> associated with this provider.</value>
		public ActiproSoftware.Windows.Controls.SyntaxEditor.Highlighting.IHighlightingStyleRegistry Registry {
			get {
				return registryValue;
			}
		}

		/// <summary>
		/// Returns an enumeration of all classification types defined by this provider.
		/// </summary>
		/// <returns>An enumeration of all classification types defined by this provider.</returns>
		public IEnumerable<ActiproSoftware.Text.IClassificationType> RegisterAll() {
			// Reading each property forces it to be registered, so calling this once registers all
			// nine types.
			return new ActiproSoftware.Text.IClassificationType[] {
				Builtins,
				Comment,
				Defination,
				Keyword,
				Number,
				Operator,
				Punctuation,
				PythonSystemIdentifier,
				String,
			};
		}

	}

}
