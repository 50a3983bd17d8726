/*
 * Draws one Python object as a box: a header naming its type, and either a table of cells or a
 * single text value. InsertObject chooses the content by PyObjectType. Lists become a horizontal
 * run of ListItem cells, dictionaries a vertical column of DictionaryItem rows, and classes a
 * header only. UpdateValue keeps existing list cells when it can, so only changed elements flash;
 * otherwise it redraws through InsertObject. The same control is nested inside ListItem and
 * DictionaryItem, where SetNested removes its border, and OnLoaded lines up dictionary key widths
 * after layout.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using CyraTec.PyDesk.UI.Visualizer.Items;
using CyraTec.PyDesk.Data;
using CyraTec.PyDesk.Debugger;
using IronPython.Runtime.Types;
using IronPython.Runtime;

namespace CyraTec.PyDesk.UI.Visualizer.Objects
{
    /// <summary>
    /// Interaction logic for HeapObject.xaml
    /// </summary>
    public partial class HeapObject : UserControl
    {
        /// <summary>
        /// The key becomes both Uid and RefranceNo; nested boxes are given -1.
        /// </summary>
        public HeapObject(int key)
        {
            this.InitializeComponent();
            this.Uid = key.ToString();
            this.RefranceNo = key;
        }

        /// <summary>
        /// The header names the type; lists, dictionaries and classes fill the table, any other
        /// value is shown by its text.
        /// </summary>
        public void InsertObject(CyraTec.PyDesk.Data.HeapObject value)
        {
            // The header is the type's enum name, which UpdateValue later compares against to tell
            // that the box already holds a list.
            this.objectType.Text = value.Type.ToString();
            if (value.Type == PyObjectType.List)
                UpdateList(new List<object>((IEnumerable<object>)value.Value));
            else if (value.Type == PyObjectType.Dictionary)
                UpdateDictionary(value);
            else if (value.Type == PyObjectType.Class)
                UpdateClass(value);
            else
            {
                this.objectTable.Children.Clear();
                this.objectTable.Visibility = System.Windows.Visibility.Collapsed;
                this.objectValue.Visibility = System.Windows.Visibility.Visible;
                // A Null type shows "None" instead of the value's text.
                this.objectValue.Text = value.Type == PyObjectType.Null ? "None" : value.Value.ToString();
            }
        }

        /// <summary>
        /// A list that was a list before keeps its rows, so only the changed items flash; anything
        /// else is shown again.
        /// </summary>
        public void UpdateValue(CyraTec.PyDesk.Data.HeapObject value)
        {
            // A class box has its header replaced by the class name, so it never matches here and
            // is redrawn.
            if (value.Type == PyObjectType.List && this.objectType.Text == value.Type.ToString())
                updateListValues(new List<object>((IEnumerable<object>)value.Value));
            else
                InsertObject(value);
        }

        private void updateListValues(List<object> obj)
        {
            // A list of the same length reuses its cells, and each ListItem compares and flashes
            // only itself. For example, [1,2,3] becoming [1,5,3] flashes only the middle cell,
            // while [1,2,3] becoming [1,2] rebuilds every cell and flashes the whole box.
            if (obj.Count == objectTable.Children.Count)
            {
                for (int i = objectTable.Children.Count - 1; i >= 0; i--)
                {
                    ((ListItem)objectTable.Children[i]).UpdateObject(obj[i]);
                }
            }
            else
            {
                UpdateList(obj);
                ShowHighlight();
            }
            
        }

        

        public int RefranceNo { get; set; }

        private void UpdateList(List<object> list)
        {
            this.objectTable.Children.Clear();
            // With no elements the table is collapsed, so the text alone shows.
            if (list.Count == 0)
            {
                this.objectTable.Visibility = System.Windows.Visibility.Collapsed;
                this.objectValue.Visibility = System.Windows.Visibility.Visible;
                this.objectValue.Text = "Empty";
            }
            else
            {
                this.objectValue.Visibility = System.Windows.Visibility.Hidden;
                this.objectTable.Visibility = System.Windows.Visibility.Visible;
                // List cells run left to right, and the indexes count from 0.
                this.objectTable.Orientation = Orientation.Horizontal;
                for (int i = 0; i < list.Count; i++)
                {
                    this.objectTable.Children.Add(new ListItem(i, list[i]));
                }
            }

        }

        private void UpdateDictionary(CyraTec.PyDesk.Data.HeapObject value)
        {
            // The value is read as a PythonDictionary, and rows are added in the order the
            // dictionary enumerates its entries.
            PythonDictionary dictionary = value.Value as PythonDictionary;
            this.objectTable.Children.Clear();
            if (dictionary.Count == 0)
            {
                this.objectValue.Visibility = System.Windows.Visibility.Visible;
                this.objectTable.Visibility = System.Windows.Visibility.Hidden;
                this.objectValue.Text = "Empty";
            }
            else
            {
                this.objectValue.Visibility = System.Windows.Visibility.Hidden;
                this.objectTable.Visibility = System.Windows.Visibility.Visible;
                this.objectTable.Orientation = Orientation.Vertical;
                foreach (KeyValuePair<dynamic,dynamic> obj in dictionary)
                {
                    this.objectTable.Children.Add(new DictionaryItem(obj));
                }
            }

        }

        private void UpdateClass(CyraTec.PyDesk.Data.HeapObject value)
        {
            PythonType _class = (PythonType)value.Value;
            this.objectTable.Children.Clear();
            // A class shows neither cells nor value text, since both are hidden.
            this.objectValue.Visibility = System.Windows.Visibility.Hidden;
            this.objectTable.Visibility = System.Windows.Visibility.Hidden;
            // The class's own name, so a class named A in the main script shows as "A Class ".
            this.objectType.Text = PythonType.Get__name__(_class) + " Class ";
        }

        public void SetNested()
        {
            // Zero thickness on all sides lets a nested box blend into the cell of its parent row.
            border.BorderThickness = new Thickness(0, 0, 0, 0);
        }

        private void OnLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Maximize the key size width
            double MaxKeyWidth = 0.0;
            // Children that are not a DictionaryItem, such as ListItem cells, throw on the cast
            // and are skipped.
            foreach (Object obj in objectTable.Children)
            {
                try
                {
                    DictionaryItem dict = (DictionaryItem)obj;
                    if (dict.KeyBlockWidth > MaxKeyWidth)
                        MaxKeyWidth = dict.KeyBlockWidth;
                    else
                        continue;
                }
                catch (Exception)
                {
                    continue;
                }
            }

            // Set the dictionary key width to maximum width
            foreach (Object obj in objectTable.Children)
            {
                try
                {
                    DictionaryItem dict = (DictionaryItem)obj;
                    // For keys measured at 30, 55 and 40, all three become 55 wide. ActualWidth is
                    // set only once layout has run, which is why this runs on load.
                    dict.KeyBlockWidth = MaxKeyWidth;
                }
                catch (Exception)
                {
                    continue;
                }
            }
        }

        internal void ShowHighlight()
        {
            System.Windows.Media.Animation.Storyboard sb = HighlightAnimation.Object;
            // The whole box is the target, whereas the item controls flash only their value text.
            System.Windows.Media.Animation.Storyboard.SetTarget(sb, this);
            sb.Begin();
        }

    }
}
