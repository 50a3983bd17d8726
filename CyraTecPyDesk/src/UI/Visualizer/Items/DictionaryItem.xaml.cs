/*
 * Shows one key/value pair of a Python dictionary as a row. The key is shown as text, and the
 * value is shown either as text in valueBox or as a nested HeapObject in valueTable. The
 * constructor picks the form from the value's PyObjectType. UpdateObject later switches between
 * the two forms as the value changes, and flashes valueBox only when its shown text differs. The
 * owning HeapObject reads and sets KeyBlockWidth after loading so that all key columns line up.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using CyraTec.PyDesk.Debugger;
using System.Collections.Generic;
using CyraTec.PyDesk.UI.Visualizer.Objects;

namespace CyraTec.PyDesk.UI.Visualizer.Items
{
    /// <summary>
    /// Interaction logic for DictionaryItem.xaml
    /// </summary>
    public partial class DictionaryItem : UserControl
    {
        public DictionaryItem(KeyValuePair<object, object> value)
        {
            InitializeComponent();
            // The key is shown through ToString without quotes, whatever its type.
            keyBox.Text = value.Key.ToString();

            PyObjectType type = Utils.DetermineType(value.Value);
            if (type == PyObjectType.Integer)
            {
                valueBox.Text = value.Value.ToString();
            }
            else if (type == PyObjectType.String)
            {
                // Strings are wrapped in double quotes, and UpdateObject compares the quoted form.
                valueBox.Text = "\"" + value.Value.ToString() + "\"";
            }
            else if (type == PyObjectType.Boolean)
            {
                valueBox.Text = value.Value.ToString();
            }
            else
            {
                // Any type other than integer, string or boolean is drawn by a nested HeapObject,
                // so lists and dictionaries inside a dictionary recurse through the same controls.
                valueBox.Visibility = System.Windows.Visibility.Hidden;
                valueTable.Visibility = System.Windows.Visibility.Visible;
                HeapObject obj = new HeapObject(-1);
                obj.InsertObject(new CyraTec.PyDesk.Data.HeapObject()
                {
                    ID = -1,
                    Type = type,
                    Value = value.Value
                });
                // SetNested drops the box's border so it sits inside this row.
                obj.SetNested();
                valueTable.Child = obj;
            }
            
        }

        /// <summary>
        /// Only one of valueBox and valueTable is visible at a time, and each branch sets both. A
        /// value that changes kind, say from a list to 3, therefore swaps the table out and clears
        /// its Child.
        /// </summary>
        public void UpdateObject(KeyValuePair<object, object> obj)
        {
            PyObjectType type = Utils.DetermineType(obj.Value);
            
            if (type == PyObjectType.Integer || type == PyObjectType.Boolean)
            {
                valueBox.Visibility = Visibility.Visible;
                valueTable.Visibility = Visibility.Hidden;
                valueTable.Child = null;
                if (valueBox.Text != obj.Value.ToString())
                {
                    valueBox.Text = obj.Value.ToString();
                    ShowHighlight();
                }
                    
            }
            else if (type == PyObjectType.String)
            {
                valueBox.Visibility = Visibility.Visible;
                valueTable.Visibility = Visibility.Hidden;
                valueTable.Child = null;
                if (valueBox.Text != "\"" + obj.Value.ToString() + "\"")
                {
                    valueBox.Text = "\"" + obj.Value.ToString() + "\"";
                    ShowHighlight();
                }
                    
            }
            else
            {
                // Clearing the text means that if the value turns scalar again, say to 7, the
                // comparison sees "" against "7" and the row flashes.
                valueBox.Text = "";
                CyraTec.PyDesk.Data.HeapObject obj1 = new CyraTec.PyDesk.Data.HeapObject()
                {
                    ID = -1,
                    Value = obj.Value,
                    Type = type
                };
                // A table that is already visible is updated in place, which lets a list keep its
                // cells and flash only the changed items; otherwise a new nested table replaces
                // the text.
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
                }
                    
            }
        }

        /// <summary>
        /// The getter reads the rendered width but the setter writes the requested width, so a read
        /// after a set shows the new size only once layout has run.
        /// </summary>
        public double KeyBlockWidth 
        {
            get
            {
                return keyBox.ActualWidth;
            }
            set
            {
                keyBox.Width = value;
            }
        }

        public void ShowHighlight()
        {
            Storyboard sb = HighlightAnimation.Object;
            Storyboard.SetTarget(sb, valueBox);
            sb.Begin();
        }

        public void _update()
        {

        }
    }
}
