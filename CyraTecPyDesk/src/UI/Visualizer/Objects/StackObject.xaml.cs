/*
 * Shows one debugger frame as a panel headed by its function name, with a VariableItem row for
 * each variable. The constructor builds the rows by calling UpdateValue on an empty panel. Later
 * calls keep the rows whose names still exist, drop the rest and add new ones, so unchanged rows
 * keep their place.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CyraTec.PyDesk.Data;
using CyraTec.PyDesk.UI.Visualizer.Items;

namespace CyraTec.PyDesk.UI.Visualizer.Objects
{
    /// <summary>
    /// Interaction logic for StackObject.xaml
    /// </summary>
    public partial class StackObject : UserControl
    {
        internal StackObject(DebuggerFrame frame)
        {
            this.InitializeComponent();
            this.Uid = frame.UniqueHash;
            this.stackHeader.Text = frame.FunctionName;
            this.UpdateValue(frame);
        }

        internal void UpdateValue(DebuggerFrame frame)
        {
            List<string> keys = new List<string>();
            // Walking backward lets RemoveAt drop a row without shifting rows not yet visited.
            // With rows a and b and a frame holding a and c, b is removed, a is updated and c is
            // appended.
            for (int i = stackPanel.Children.Count - 1; i >= 0; i--)
            {
                if (frame.Variable.ContainsKey(stackPanel.Children[i].Uid))
                {
                    ((VariableItem)stackPanel.Children[i]).UpdateValue(frame.Variable[stackPanel.Children[i].Uid]);
                    keys.Add(stackPanel.Children[i].Uid);
                }
                else if(frame.NullVariables.ContainsKey(stackPanel.Children[i].Uid))
                {
                    ((VariableItem)stackPanel.Children[i]).UpdateValue(frame.NullVariables[stackPanel.Children[i].Uid]);
                    keys.Add(stackPanel.Children[i].Uid);
                }
                else
                {
                    stackPanel.Children.RemoveAt(i);
                }
            }

            // Only Variable adds rows here. A NullVariables entry other than _return__ updates a
            // row that already exists but never creates one.
            foreach (var stack in frame.Variable)
            {
                if(!keys.Contains(stack.Key))
                    stackPanel.Children.Add(new VariableItem(stack));
            }

            // The return value gets a row only if the loop above did not keep one.
            if (frame.NullVariables.ContainsKey("_return__") && !keys.Contains("_return__"))
            {
                stackPanel.Children.Add(new VariableItem(new KeyValuePair<string, VariableValue>("_return__",frame.NullVariables["_return__"])));
            }

            this.Background = frame.IsHighlighted ? App.HighlightBrush : Brushes.White;
        }
    }
}
