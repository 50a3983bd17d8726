/*
 * A WPF text block whose text comes from the constructor and is read or replaced through two
 * methods wrapping Text.
 */
namespace CyraTec.PyDesk.Lib.UI
{
	using System.Windows;
	using System.Windows.Controls;
	
	public partial class LabelControl : TextBlock
    {
		public LabelControl(string text)
		{
			InitializeComponent();
			
			// Set after InitializeComponent so the constructor argument replaces any Text the XAML
			// markup assigns.
			Text = text;
		}
		
		public string get_text()
		{
		    return Text;
		}

        public void set_text( string text)
		{
		    Text = text;
		}
	}
}
