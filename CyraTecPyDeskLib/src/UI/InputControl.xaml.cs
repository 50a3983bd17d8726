/*
 * Labelled text box for scripts: pressing Enter calls the handler with the box's current text.
 * Frame.add_input builds it with the label text and the box width.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CyraTec.PyDesk.Lib.UI {
    public partial class InputControl : StackPanel {
        private Func<string, object> handle;

        internal InputControl() {
            InitializeComponent();
         
        }
        public InputControl(String text, Func<string, object> hndl, double width) : this() {
            inputBox.Width = width;
            inputLabel.Text = text;
            handle = hndl;
        }

        /// <summary>
        /// These read and set the label's text, not what the user typed in the box.
        /// </summary>
        public String get_text() { return inputLabel.Text; }
        public void set_text(String text) { inputLabel.Text = text; }

        private void OnKeyDown(object sender, KeyEventArgs e) {
           
        // Key.Return is the Enter key; all other keys are ignored.
        if (e.Key == Key.Return) { handle(inputBox.Text); }
        }
    }
}
