/*
 * WPF button that shows its label in the buttonText element and runs an optional script callback
 * when clicked; Frame.add_button creates it.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;

namespace CyraTec.PyDesk.Lib.UI {
    public partial class ButtonControl : Button {
        private Func<object> Callback;
        
        /// <summary>
        /// This constructor leaves Callback null, so clicks do nothing unless one of the other
        /// constructors supplies a callback.
        /// </summary>
        public ButtonControl() {
            InitializeComponent();
            this.Click += ButtonControl_Click;
        }
        public ButtonControl(String text,Func<object> hndl) : this(){
            buttonText.Text = text;
            Callback = hndl;
        }
        public ButtonControl(String text, Func<object> hndl,double width) : this(text,hndl) {
            Width = width;
        }

        public String get_text() { return buttonText.Text; }
        public void set_text(String text) { buttonText.Text = text; }

        private void ButtonControl_Click(object sender, RoutedEventArgs e) {
            if (Callback != null) {
                Callback();
            }
        }

    }
}
