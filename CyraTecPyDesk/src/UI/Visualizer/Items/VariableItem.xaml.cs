/*
 * Shows one variable of a stack frame as a name and a value. A variable that refers to a heap
 * object shows a dot, records the heap number in RefranceNo and sets HasRefrance; any other value
 * is shown as text. StackObject finds rows by Uid, which holds the variable name, and calls
 * UpdateValue on each step. UpdateValue flashes the value only when its shown text changes.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using CyraTec.PyDesk.Data;
using CyraTec.PyDesk.Debugger;
using CyraTec.PyDesk.UI.Visualizer.Objects;

namespace CyraTec.PyDesk.UI.Visualizer.Items
{
    /// <summary>
    /// Interaction logic for VariableItem.xaml
    /// </summary>
    public partial class VariableItem : UserControl
    {
        internal VariableItem(KeyValuePair<string, VariableValue> obj)
        {
            InitializeComponent();
            // StackObject matches rows to frame variables by this Uid, so it must stay the
            // variable's name.
            this.Uid = obj.Key;
            HasRefrance = false;
            // The key _return__ holds the frame's return value and is shown under its own label.
            if (obj.Key == "_return__")
            {
                stackName.Text = "Return Value";
                stackName.Foreground = Brushes.Blue;
            }
            else
            {
                stackName.Text = obj.Key;
            }

            if (obj.Value.Refrance != null)
            {
                stackValue.Text = "●";
                RefranceNo = obj.Value.Refrance.Value;
                HasRefrance = true;
            }
            else
            {
                if (obj.Value.Type == PyObjectType.Integer)
                {
                    stackValue.Text = obj.Value.Value.ToString();
                }
                else if (obj.Value.Type == PyObjectType.Null)
                {
                    stackValue.Text = "None";
                }
                else if (obj.Value.Type == PyObjectType.Boolean)
                {
                    stackValue.Text = (obj.Value.Value).ToString();
                }
                else
                {
                    // Strings and any type not matched above are shown in double quotes.
                    stackValue.Text = "\"" + obj.Value.Value.ToString() + "\"";
                }
            }    
        }

        internal void UpdateValue(VariableValue obj)
        {
            // A reference updates the number but never flashes, and the early return keeps
            // HasRefrance true.
            if (obj.Refrance != null)
            {
                stackValue.Text = "●";
                HasRefrance = true;
                RefranceNo = obj.Refrance.Value;
                return;
            }
            else
            {
                // When a reference turns into a value, the shown "●" differs from the new text, so
                // the row flashes.
                if (obj.Type == PyObjectType.Integer)
                {
                    if (stackValue.Text != obj.Value.ToString())
                    {
                        stackValue.Text = obj.Value.ToString();
                        ShowValueChangeHighlight();
                    }

                }
                else if (obj.Type == PyObjectType.Boolean)
                {
                    if (stackValue.Text != obj.Value.ToString())
                    {
                        stackValue.Text = obj.Value.ToString();
                        ShowValueChangeHighlight();
                    }
                }
                else if (obj.Type == PyObjectType.String || obj.Type == PyObjectType.Object)
                {
                    // Object values are quoted like strings. A type matched by no branch leaves
                    // the shown text as it is.
                    if (stackValue.Text != "\"" + obj.Value.ToString() + "\"")
                    {
                        stackValue.Text = "\"" + obj.Value.ToString() + "\"";
                        ShowValueChangeHighlight();
                    }
                }
                else if (obj.Type == PyObjectType.Null)
                {
                    if (stackValue.Text != "None")
                    {
                        stackValue.Text = "None";
                        ShowValueChangeHighlight();
                    }
                }
            }
            // This line is reached only for non-reference values, so the flag is cleared whenever
            // the variable holds a value.
            HasRefrance = false;
        }

        public bool HasRefrance 
        { 
            get; 
            set; 
        }

        public int RefranceNo
        {
            get;
            set;
        }

        private void ShowValueChangeHighlight()
        {
            System.Windows.Media.Animation.Storyboard sb = HighlightAnimation.Object;
            System.Windows.Media.Animation.Storyboard.SetTarget(sb, this.stackValue);
            sb.Begin();
        }
    }
}
