// Stand-in for the highlighting style registry of Actipro SyntaxEditor (commercial, not served):
// it keeps the classification types and styles registered with it, by key.
using System.Collections.Generic;
using System.Windows.Media;
using ActiproSoftware.Text;
using ActiproSoftware.Windows.Controls.SyntaxEditor.Highlighting.Implementation;

namespace ActiproSoftware.Windows.Controls.SyntaxEditor.Highlighting
{
	public enum HighlightingStyleLineStyle { Default }

	public interface IHighlightingStyleRegistry
	{
		/// <summary>
		/// Returns the classification type registered under key, or null.
		/// </summary>
		IClassificationType GetClassificationType(string key);
		void Register(IClassificationType classificationType, HighlightingStyle style);
	}
}

namespace ActiproSoftware.Windows.Controls.SyntaxEditor.Highlighting.Implementation
{
	public class HighlightingStyle
	{
		public HighlightingStyle() { }

		public HighlightingStyle(Brush foreground, Brush background, bool? bold, bool? italic, HighlightingStyleLineStyle underlineStyle)
		{
			Foreground = foreground;
			Background = background;
			Bold = bold;
			Italic = italic;
			UnderlineStyle = underlineStyle;
		}

		public Brush Foreground { get; private set; }
		public Brush Background { get; private set; }
		public bool? Bold { get; private set; }
		public bool? Italic { get; private set; }
		public HighlightingStyleLineStyle UnderlineStyle { get; private set; }
	}

	/// <summary>
	/// The registry shared by every language that is given none of its own.
	/// </summary>
	public class AmbientHighlightingStyleRegistry : IHighlightingStyleRegistry
	{
		public static readonly AmbientHighlightingStyleRegistry Instance = new AmbientHighlightingStyleRegistry();

		private readonly Dictionary<string, IClassificationType> types = new Dictionary<string, IClassificationType>();
		private readonly Dictionary<string, HighlightingStyle> styles = new Dictionary<string, HighlightingStyle>();

		public IClassificationType GetClassificationType(string key)
		{
			IClassificationType type;
			return types.TryGetValue(key, out type) ? type : null;
		}

		public void Register(IClassificationType classificationType, HighlightingStyle style)
		{
			types[classificationType.Key] = classificationType;
			styles[classificationType.Key] = style;
		}
	}
}
