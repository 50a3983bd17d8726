/*
 * Shows one element of a Python list, with its index in indexBox and its value either as text in
 * valueBox or as a nested HeapObject in valueTable. The constructor picks the form from the
 * element's PyObjectType. UpdateObject is called by the parent HeapObject for each cell when the
 * list keeps its length; it moves between the two forms and flashes what changed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using CyraTec.PyDesk.Debugger;
using CyraTec.PyDesk.UI.Visualizer.Objects;

namespace CyraTec.PyDesk.UI.Visualizer.Items
{
    /// <summary>
    /// Interaction logic for ListItem.xaml
    /// </summary>
    public partial class ListItem : UserControl
    {
        public ListItem(int index, object value)
        {
            InitializeComponent();
            // The index is the position passed in by the parent, counted from 0.
            indexBox.Text = index.ToString();

            PyObjectType type = Utils.DetermineType(value);
            if (type == PyObjectType.Integer)
            {
                valueBox.Text = value.ToString();
            }
            else if (type == PyObjectType.String)
            {
                valueBox.Text = "\"" + value.ToString() + "\"";
            }
            else if (type == PyObjectType.Boolean)
            {
                valueBox.Text = value.ToString();
            }
            else
            {
                // Other types, such as nested lists or dictionaries, are drawn by a HeapObject
                // keyed -1, with its border removed by SetNested.
                valueBox.Visibility = System.Windows.Visibility.Hidden;
                valueTable.Visibility = System.Windows.Visibility.Visible;
                HeapObject obj = new HeapObject(-1);
                obj.InsertObject(new CyraTec.PyDesk.Data.HeapObject()
                {
                    ID = -1,
                    Type = type,
                    Value = value
                });
                obj.SetNested();
                valueTable.Child = obj;
            }
            
        }

        public void UpdateObject(object obj)
        {
            PyObjectType type = Utils.DetermineType(obj);
            
            // Integers and booleans share one branch since both are shown by plain ToString. The
            // table is dropped so that a cell which held a list turns back into text.
            if (type == PyObjectType.Integer || type == PyObjectType.Boolean)
            {
                valueBox.Visibility = Visibility.Visible;
                valueTable.Visibility = Visibility.Hidden;
                valueTable.Child = null;
                // The text is compared first so that an unchanged value, say 4 then 4, does not
                // flash.
                if (valueBox.Text != obj.ToString())
                {
                    valueBox.Text = obj.ToString();
                    ShowHighlight();
                }  
            }
            else if (type == PyObjectType.String)
            {
                valueBox.Visibility = Visibility.Visible;
                valueTable.Visibility = Visibility.Hidden;
                valueTable.Child = null;
                // Compares the quoted form, so a string is highlighted only when its content
                // changes.
                if (valueBox.Text != "\"" + obj.ToString() + "\"")
                {
                    valueBox.Text = "\"" + obj.ToString() + "\"";
                    ShowHighlight();
                }     
            }
            else
            {
                // Clearing the text ensures that a later switch back to a scalar always differs
                // from the shown text and flashes.
                valueBox.Text = "";
                CyraTec.PyDesk.Data.HeapObject obj1 = new CyraTec.PyDesk.Data.HeapObject()
                {
                    ID = -1,
                    Value = obj,
                    Type = type
                };

                // A table that is already visible is handed the new value, and
                // HeapObject.UpdateValue decides whether to keep its cells or rebuild them.
                if (valueTable.Visibility == Visibility.Visible)
                {
                    ((HeapObject)valueTable.Child).UpdateValue(obj1);
                }
                else
                {
                    valueBox.Visibility = System.Windows.Visibility.Hidden;
                    valueTable.Visibility = System.Windows.Visibility.Visible;
                    HeapObject obj2 = new HeapObject(-1);
                    obj2.InsertObject(obj1);
                    obj2.SetNested();
                    valueTable.Child = obj2;
                    // The new table is highlighted, as valueBox is now hidden.
                    obj2.ShowHighlight();
                }
            }
        }

        public void ShowHighlight()
        {
            Storyboard sb = HighlightAnimation.Object;
            Storyboard.SetTarget(sb, valueBox);
            sb.Begin();
        }
    }
}
