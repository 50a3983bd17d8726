/*
 * Drives a step-by-step view of a script run: Visualize hands the code to a Debugger, whose events
 * fill the output box, report errors and redraw the code listing, stack frames, global variables,
 * heap objects and the arrows between them. Each step arrives as a VisualizationTrace, and
 * UpdateTrace reconciles the existing child views against it by Uid: matches are updated, stale
 * views removed and new ones appended, and arrows are then drawn from the measured positions.
 * Stepping back, forward or jumping by number goes through the shared App.Session history, while a
 * live step asks the session for the next one. HideObject and ShowObject run the slide
 * storyboards, and OnHideCompleted stops the debugger and clears all panels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Threading;

using CyraTec.PyDesk.Data;
using CyraTec.PyDesk.Debugger;
using CyraTec.PyDesk.UI.Visualizer.Items;
using CyraTec.PyDesk.UI.Visualizer.Objects;
using System.Diagnostics;

namespace CyraTec.PyDesk.UI.Visualizer
{
    public partial class VisualizationUC : UserControl
    {
        #region[*Vars*]

        /// <summary>
        /// Created once per control and reused for every Visualize call; its events drive all
        /// redrawing below.
        /// </summary>
        Debugger.Debugger debugger;


        private Brush LineNoBrush;

        //Run time vars
        bool _debug;
        /// <summary>
        /// Raised with null sender and args when the debugger starts executing, and on errors while
        /// this control is not visible.
        /// </summary>
        public event EventHandler ExecutionDone;

        VisualizationEventArgs _args;

        #endregion

        #region[*Constfor and Management*]
        public VisualizationUC()
        {
            InitializeComponent();


            


            // Handlers are attached here once, so each later Execute call reports through the same
            // methods.
            debugger = new Debugger.Debugger();

            debugger.ThreadExit += new EventHandler(debugger_Exit);
            debugger.DebuggerStep += new EventHandler<DebuggerEventArgs>(debugger_DebuggerStep);
            debugger.SyntaxError += new EventHandler<SyntaxErrorEventArgs>(debugger_SyntaxError);
            debugger.UnhandledException += new EventHandler<Debugger.ExceptionEventArgs>(debugger_UnhandledException);

            debugger.OutputChanged += new EventHandler<OutputEventArgs>(debugger_OutputChanged);
        

            debugger.ExecutionStart += new EventHandler(debugger_ExecutionStart);
           
            LineNoBrush = new SolidColorBrush(Color.FromRgb(43,145,175));

        }

        void debugger_ExecutionStart(object sender, EventArgs e)
        {
            if (ExecutionDone != null)
                ExecutionDone(null, null);
        }

        /// <summary>
        /// In debug mode the code listing is rebuilt and the step counter starts at "1+", with the
        /// plus meaning more steps may follow; otherwise only the run panel is shown. Execution
        /// starts after the UI is prepared, so early step events find the listing ready.
        /// </summary>
        internal void Visualize(VisualizationEventArgs args)
        {

            _args = args;
            _debug = args.Debug;
            
            if (_debug)
            {
                totalTraces.Text = "1+";
                UpdateCode(args.Code);
                ExecuteGrid.Visibility = Visibility.Hidden;

            }
            else
                ExecuteGrid.Visibility = Visibility.Visible;
            
            debugger.Execute(_args.Code, _args.Debug);
                    
        }

        /// <summary>
        /// Right and Left arrows do the same as the Next and Previous buttons; other keys are
        /// ignored.
        /// </summary>
        void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {

            if (e.Key == Key.Right)
                OnNextClick(null, null);
            else if (e.Key == Key.Left)
                OnPreviousClick(null, null);
            else
                return;

        }


        /// <summary>
        /// Assumes the application's main window is a MainWindow and lets it handle the return to
        /// the editor.
        /// </summary>
        void OnEditCodeClick(object sender, RoutedEventArgs e)
        {
            ((MainWindow)Application.Current.MainWindow).OnBackClick(sender, e);
        }
        /// <summary>
        /// Only outputScreen's size is checked, and both output boxes change together, which keeps
        /// the size within 10 to 72.
        /// </summary>
        private void OnFontIncrease(object sender, RoutedEventArgs e)
        {
            if (outputScreen.FontSize < 72)
            {
                outputScreen.FontSize += 1;
                outputScreen2.FontSize += 1;
            }
        }

        private void OnFontDecrease(object sender, RoutedEventArgs e)
        {
            if (outputScreen.FontSize > 10)
            {
                outputScreen.FontSize -= 1;
                outputScreen2.FontSize -= 1;
            }
        }

        /// <summary>
        /// Redraws only when the session has an earlier recorded step; at the first step nothing
        /// changes.
        /// </summary>
        private void OnPreviousClick(object sender, RoutedEventArgs e)
        {
            VisualizationTrace frame;

            if (App.Session.PreviousHistory(out frame))
                UpdateTrace(frame);
        }

        /// <summary>
        /// Inside recorded history the next frame is replayed from the session. At the live end the
        /// session is asked for a new step, and the redraw comes from the debugger's step event,
        /// not from here.
        /// </summary>
        private void OnNextClick(object sender, RoutedEventArgs e)
        {
            if (App.Session.InHistory)
            {
                VisualizationTrace frame;

                if (App.Session.NextHistory(out frame))
                    UpdateTrace(frame);
            }
            else {
                App.Session.Next();
            }
        }

        /// <summary>
        /// Acts only when focus leaves the box and the text is a number other than the current
        /// step. A number from 1 to the history count jumps there; anything else resets the text.
        /// For example, with 5 recorded steps, typing 7 restores the current step number. Text that
        /// is not a number is left as typed.
        /// </summary>
        private void TarceBoxKeyboardFocusedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            int index;

            if (!currentTrace.IsKeyboardFocused && int.TryParse(currentTrace.Text, out index) && index != App.Session.CurrentPoint)
            {
                if (index > 0 && index <= App.Session.DebugHistoy.Count)
                    UpdateTrace(App.Session.Jump(index));
                else
                    currentTrace.Text = App.Session.CurrentPoint.ToString();
            }
        }

        private void TraceBoxPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Moving focus to another element takes it off the trace box, which triggers the focus
            // handler above to apply the typed step.
            if (e.Key == Key.Return)
                FocusButton.Focus();
        }
        #endregion

        #region[*Manage UI*]
        /// <summary>
        /// The storyboard's end value is set from the current window width plus 50 each time, so
        /// the animation still clears the window after it has been resized.
        /// </summary>
        internal void HideObject()
        {
            IsEnabled = false;
            DoubleAnimationUsingKeyFrames ani = ((Storyboard)Resources["ContentHideStoryboard"]).Children[0] as DoubleAnimationUsingKeyFrames;
            ani.KeyFrames[1].Value = Application.Current.MainWindow.ActualWidth + 50;
            ((Storyboard)this.Resources["ContentHideStoryboard"]).Begin();
            SyntaxErrorWindow.Visibility = System.Windows.Visibility.Hidden;

        }
        /// <summary>
        /// Resets the step box and output, and sets the show storyboard's start value from the
        /// current window width, but only when the control is not already visible.
        /// </summary>
        internal void ShowObject()
        {
            currentTrace.Text = "1";
            IsEnabled = true;
            if (Visibility != System.Windows.Visibility.Visible)
            {

                DoubleAnimationUsingKeyFrames ani = ((Storyboard)Resources["ContentShowStoryboard"]).Children[0] as DoubleAnimationUsingKeyFrames;
                ani.KeyFrames[0].Value = Application.Current.MainWindow.ActualWidth + 50;
                ((Storyboard)this.Resources["ContentShowStoryboard"]).Begin();
            }

            ((Storyboard)this.Resources["blinkCursorAnimation"]).Begin();

            globalArea.Visibility = Visibility.Collapsed;
            outputScreen.Text = "";
            // Forces layout so the code scroll viewer's ActualHeight is current before the line
            // indicator uses it to count visible lines.
            UpdateLayout();
            Focus();
            UpdateCodeLineIndicators(1);


        }
        private void OnErrorCloseClick(object sender, RoutedEventArgs e)
        {
            SyntaxErrorWindow.Visibility = System.Windows.Visibility.Hidden;
        }
        #endregion

        #region[*Debugger Events*]

        /// <summary>
        /// Shows the error panel with the exception text. If the control is hidden, ExecutionDone
        /// is raised so the caller can react even though no view is visible.
        /// </summary>
        void debugger_UnhandledException(object sender, Debugger.ExceptionEventArgs e)
        {
            SyntaxErrorWindow.Visibility = System.Windows.Visibility.Visible;
            headerText.Text = "Runtime Exception";
            ExcepPanelTraceback.Text = e.Exception;
            TracebackDetail.Text = string.Format("Runtime Error");
            if (Visibility != System.Windows.Visibility.Visible &&ExecutionDone != null)
                ExecutionDone(null, null);
        }

        /// <summary>
        /// Same as the runtime case, but it also shows the line and column from the syntax error
        /// and relabels the run button as Close.
        /// </summary>
        void debugger_SyntaxError(object sender, SyntaxErrorEventArgs e)
        {
            SyntaxErrorWindow.Visibility = System.Windows.Visibility.Visible;
            headerText.Text = "Syntax Error";
            ExcepPanelTraceback.Text = e.Exception.Message;
            TracebackDetail.Text = string.Format("Line {0}\nOffset {1}", e.Exception.Line, e.Exception.Column);

            iExeClose.Content = "Close";

            if (Visibility != System.Windows.Visibility.Visible && ExecutionDone != null)
                ExecutionDone(null, null);

        }

        /// <summary>
        /// Debug runs write to the visualizer's output box and plain runs to the second box;
        /// bringing the cursor into view keeps the newest output visible.
        /// </summary>
        void debugger_OutputChanged(object sender, OutputEventArgs e)
        {
            if (_debug)
            {
                outputScreen.Text = e.Output;
                blinkingCursor.BringIntoView();
            }
            else
            {
                outputScreen2.Text = e.Output;
                blinkingCursor2.BringIntoView();
            }
        }

        /// <summary>
        /// Redraws the new step, and the trailing plus in the counter shows the run may still add
        /// steps.
        /// </summary>
        void debugger_DebuggerStep(object sender, DebuggerEventArgs e)
        {
            UpdateTrace(e.Traces);
            totalTraces.Text = App.Session.DebugHistoy.Count + "+";
        }

        /// <summary>
        /// The final count has no plus, marking that the history is complete.
        /// </summary>
        void debugger_Exit(object sender, EventArgs e)
        {


            totalTraces.Text = App.Session.DebugHistoy.Count.ToString();
            iExeClose.Content ="Close";

        }

        #endregion

        #region[*UI Updaters*]
        /// <summary>
        /// The order matters: stack, heap and globals are reconciled before DrawArrows, which
        /// measures their laid-out sizes to place each arrow.
        /// </summary>
        private void UpdateTrace(VisualizationTrace traces)
        {
            currentTrace.Text = App.Session.CurrentPoint.ToString();
            UpdateCodeLineIndicators(traces.LineNo);
            UpdateStack(traces.Stack);
            UpdateHeap(traces.Heap);
            UpdateTraceDetail(ref traces);
            DrawArrows(traces.Stack);
            vizScrollViewer.ScrollToEnd();
        }

        /// <summary>
        /// Each source line becomes a 20-high row, the same height UpdateCodeLineIndicators uses to
        /// compute offsets. Splitting on '\n' and trimming '\r' handles both line-ending styles,
        /// and tabs become four spaces.
        /// </summary>
        private void UpdateCode(String code)
        {
            LineNo.Children.Clear();
            pyCode.Children.Clear();
            int i = 1;
            foreach (var str in code.Split('\n'))
            {
                pyCode.Children.Add(new TextBlock() { Text = str.TrimEnd('\r').Replace("\t", "    "), Height = 20 });
                LineNo.Children.Add(new TextBlock()
                {
                    LineStackingStrategy = LineStackingStrategy.BlockLineHeight,
                    LineHeight = 18,
                    Text = (i++).ToString(),
                    Height = 20,
                    TextAlignment = TextAlignment.Right,
                    Foreground =LineNoBrush
                });
            }
        }

        private void UpdateCodeLineIndicators(int currLine)
        {
            int lineNo = currLine - 1;
            int totalLines = pyCode.Children.Count;
            int maxVisibleLines = Convert.ToInt32(pyCodeScrollViewer.ActualHeight / 20);
            if (totalLines != maxVisibleLines)
            {
                //scroll lines
                if (currLine <= maxVisibleLines)
                    pyCodeScrollViewer.ScrollToTop();
                else if (currLine >= totalLines - maxVisibleLines)
                    pyCodeScrollViewer.ScrollToEnd();
                else if ((currLine - 1) * 20 > pyCodeScrollViewer.VerticalOffset + (maxVisibleLines - 1) * 20 ||
                    ((currLine - 1) * 20) < pyCodeScrollViewer.VerticalOffset)
                    pyCodeScrollViewer.ScrollToVerticalOffset(((currLine - 1) * 20));
            }

            ThicknessAnimation ani = new ThicknessAnimation(new Thickness(0,lineNo * 20,0,0), new Duration(TimeSpan.FromMilliseconds(500)));
            nextLinetoExecIndicator.BeginAnimation(FrameworkElement.MarginProperty, ani);
        }

        /// <summary>
        /// Linear search by UniqueHash; an empty stack returns false.
        /// </summary>
        private bool ContainsFrame(List<DebuggerFrame> stack, string uniqueHash)
        {
            foreach(DebuggerFrame frame in stack)
                if (frame.UniqueHash == uniqueHash)
                {
                    return true;
                }
            return false;
        }

        /// <summary>
        /// Expects the global frame at index 0; it is sent to UpdateGobelVariables and its hash is
        /// pre-listed so it never gets a StackObject. A kept view at position i is updated from
        /// frame i + 1, one place down because of the global frame.
        /// </summary>
        private void UpdateStack(List<DebuggerFrame> stack)
        {
            List<String> objs = new List<string>();
            objs.Add(stack[0].UniqueHash);
            #region[***Drawing Objects***]
            // Walks backwards so that RemoveAt(i) does not shift views that have not been visited
            // yet, as after a jump back over several calls.
            for (int i = stackArea.Children.Count - 1; i >= 0; i-- )
            {
                if (ContainsFrame(stack, stackArea.Children[i].Uid) && i<stack.Count)
                {
                    ((StackObject)stackArea.Children[i]).UpdateValue(stack[i + 1]);
                    objs.Add(stackArea.Children[i].Uid);
                }
                else
                {
                    stackArea.Children.RemoveAt(i);
                }
            }


            // Frames without a kept view get new views appended at the end of the panel, after the
            // kept ones.
            foreach (DebuggerFrame s in stack)
            {
                if (!objs.Contains(s.UniqueHash))
                {
                    stackArea.Children.Add(new StackObject( s));
                }
            }
            #endregion
            UpdateGobelVariables(stack[0]);
            stackArea.UpdateLayout();
        }
        /// <summary>
        /// The area's visibility depends only on the Variable count, while rows are reconciled from
        /// both Variable and NullVariables, keyed by each row's Uid.
        /// </summary>
        private void UpdateGobelVariables(DebuggerFrame globalStack)
        {
            globalArea.Background = Brushes.White;
            if (globalStack.IsHighlighted)
                globalArea.Background = App.HighlightBrush;
            if (globalStack.Variable.Count == 0)
                globalArea.Visibility = Visibility.Collapsed;
            else
                globalArea.Visibility = Visibility.Visible;


            List<string> objs = new List<string>();
            #region[***Drawing Variables***]
            string uid;
            for (int i = globelVariables.Children.Count - 1; i >= 0; i--)
            {
               uid=globelVariables.Children[i].Uid;
                // When a name is in both dictionaries, Variable takes priority when an existing
                // row is updated.
                if (globalStack.Variable.ContainsKey(uid) )
                {
                    ((VariableItem)globelVariables.Children[i]).
                        UpdateValue(globalStack.Variable[globelVariables.Children[i].Uid]);
                    objs.Add(globelVariables.Children[i].Uid);
                }
                else if (globalStack.NullVariables.ContainsKey(uid))
                {
                    ((VariableItem)globelVariables.Children[i]).UpdateValue(globalStack.NullVariables[globelVariables.Children[i].Uid]);
                    objs.Add(globelVariables.Children[i].Uid);
                }
                else {
                    globelVariables.Children.RemoveAt(i);
                }
            }


            foreach (var s in globalStack.Variable)
            {
                if (!objs.Contains(s.Key))
                {
                    globelVariables.Children.Add(new VariableItem( s));
                }
            }
            foreach (var s in globalStack.NullVariables)
            {
                if (!objs.Contains(s.Key))
                {
                    globelVariables.Children.Add(new VariableItem( s));
                }
            }
            #endregion
            globelVariables.UpdateLayout();
        }
        /// <summary>
        /// Same reconcile pattern as the stack, keyed by heap id. The full namespace separates the
        /// view class from the data class of the same name, since both namespaces are imported.
        /// </summary>
        private void UpdateHeap(Dictionary<string, CyraTec.PyDesk.Data.HeapObject> heap)
        {
            List<String> objs = new List<string>();
            for (int i = heapPanel.Children.Count - 1; i >= 0; i-- )
            {
                if (heap.ContainsKey(heapPanel.Children[i].Uid))
                {
                    ((CyraTec.PyDesk.UI.Visualizer.Objects.HeapObject)heapPanel.Children[i]).UpdateValue(heap[heapPanel.Children[i].Uid]);
                    objs.Add(heapPanel.Children[i].Uid);
                }
                else 
                {
                    heapPanel.Children.RemoveAt(i);
                   
                }
            }


            foreach (var s in heap)
            {
                if (!objs.Contains(s.Key))
                {
                   // A new view is built from the object's ID and then filled with InsertObject.
                   CyraTec.PyDesk.UI.Visualizer.Objects.HeapObject o = new CyraTec.PyDesk.UI.Visualizer.Objects.HeapObject(s.Value.ID);
                    o.InsertObject(s.Value);
                    heapPanel.Children.Add(o);
                }
            }
        }
        /// <summary>
        /// Rebuilds every arrow from scratch. UpdateLayout first makes ActualHeight and ActualWidth
        /// reflect the panels just reconciled.
        /// </summary>
        internal void DrawArrows(List<DebuggerFrame> stack)
        {
            arrowsGrid.Children.Clear();
            UpdateLayout();

            #region[***Drawing Lines - Coloring***]
            // Global arrows are green when the global frame is named "<module>" and gray
            // otherwise.
            SolidColorBrush connBrush = stack[0].FunctionName == "<module>"? Brushes.Green : Brushes.Gray;
            for (int i = globelVariables.Children.Count - 1; i >= 0; i-- )
            {
                if (((VariableItem)globelVariables.Children[i]).HasRefrance)
                {
                    int refNo = ((VariableItem)globelVariables.Children[i]).RefranceNo;
                    // The start height comes from the row index, so global row 2 starts at 2 * 26
                    // + 44 = 96.
                    arrowsGrid.Children.Add(DrawLine(refNo, i * 26 + 44, connBrush));
                }
            }

            for (int i = stackArea.Children.Count - 1; i >= 0; i-- )
            {
                StackPanel panel =  ((StackObject)stackArea.Children[i]).stackPanel;

                // A frame with a white background gets gray arrows; any other background gets
                // green.
                connBrush = ((StackObject)stackArea.Children[i]).Background == Brushes.White ? Brushes.Gray : Brushes.Green;
                for (int j = panel.Children.Count - 1; j >= 0; j-- )
                {
                    if (((VariableItem)panel.Children[j]).HasRefrance)
                    {
                        int refNo = ((VariableItem)panel.Children[j]).RefranceNo;
                        // The start height stacks the row offset, the globals area height, the
                        // constant gap and the heights of the frames above. For example, row 0 of
                        // the first frame with globals 100 high starts at 26 + 100 + 87 + 0 = 213.
                        arrowsGrid.Children.Add(
                            DrawLine(refNo, (j + 1) * 26 + globelVariables.ActualHeight + 50 + 35 + 2 + CalculateStackHeight(i), connBrush));
                    }
                }
            }
            #endregion
        }



        /// <summary>
        /// Builds a three-point line from the right edge of the globals column to a point 105
        /// further right, at the target heap object's top plus 30. The middle point is the midpoint
        /// moved 10 right and 5 up, which gives the line a bend.
        /// </summary>
        Polyline DrawLine(int refrance, double Y1, Brush connBrush)
        {
            Polyline line = new Polyline();
            line.StrokeThickness = 1.2;
            // Tag keeps the base brush so MouseLeave can restore it after the blue hover color.
            line.Tag = connBrush;
            line.Stroke = connBrush;

            Point p1 = new Point(globelVariables.ActualWidth - 3.5, Y1);
            Point p2 = new Point(globelVariables.ActualWidth - 3.5 + 105, CalculateHeapHeight(refrance) + 30);

            line.Points.Add(p1);
            line.Points.Add(new Point((p1.X + p2.X) / 2 + 10, (p1.Y + p2.Y) / 2 - 5));
            line.Points.Add(p2);

            line.MouseEnter += new MouseEventHandler(line_MouseEnter);
            line.MouseLeave += new MouseEventHandler(line_MouseLeave);

            return line;
        }

        void line_MouseLeave(object sender, MouseEventArgs e)
        {
            ((Polyline)sender).Stroke = (Brush)((Polyline)sender).Tag;
        }

        void line_MouseEnter(object sender, MouseEventArgs e)
        {
            ((Polyline)sender).Stroke = Brushes.Blue;
        }
        /// <summary>
        /// Sums the heights of the first upto frame views plus 30 each; upto 0 gives 0.
        /// </summary>
        double CalculateStackHeight(int upto)
        {
            double height = 0;
            for (int i = 0; i < upto; i++)
                height += ((FrameworkElement)stackArea.Children[i]).ActualHeight + 30;
            return height;
        }

        /// <summary>
        /// Sums the heights plus 5 of the heap views before the first one whose RefranceNo equals
        /// r. For heights 40 and 60 followed by the match, the result is 45 + 65 = 110. If no view
        /// matches, the result is the full panel height.
        /// </summary>
        double CalculateHeapHeight(int r)
        {
            double height = 0;
            for (int i = 0; i < heapPanel.Children.Count; i++)
            {
                CyraTec.PyDesk.UI.Visualizer.Objects.HeapObject o = ((CyraTec.PyDesk.UI.Visualizer.Objects.HeapObject)heapPanel.Children[i]);
                if (o.RefranceNo != r)
                    height += o.ActualHeight + 5;
                else if (o.RefranceNo == r)
                    break;
            }
            return height;
        }

        private void UpdateTraceDetail(ref VisualizationTrace frame)
        {
            // Uses the last stack entry as the current frame. A call event on "<module>" is shown
            // as the start of the run; other events set a text and a matching icon glyph.
            switch (frame.Event)
            {
                case DebugEvent.Call:
                    if (frame.Stack[frame.Stack.Count - 1].FunctionName == "<module>")
                        currentEventDetail.Text = "Begin Execution";
                    else
                        currentEventDetail.Text = string.Format("Module \"{0}\" Called", frame.Stack[frame.Stack.Count - 1].FunctionName);

                    currentEvent.Text = "\uE13A";
                    break;
                case DebugEvent.Exception:
                    currentEventDetail.Text = "Oophs! Exeption Raised";
                    currentEvent.Text = "\uE283";
                    break;
                case DebugEvent.Line:
                    currentEventDetail.Text = string.Format("Steped to Line {0}", frame.LineNo);
                    currentEvent.Text = "\uE291";
                    break;
                case DebugEvent.Return:
                    currentEventDetail.Text = string.Format("Module \"{0}\" Execution Finished", frame.Stack[frame.Stack.Count - 1].FunctionName);
                    currentEvent.Text = "\uE269";
                    break;
                case DebugEvent.Unknown:
                    currentEventDetail.Text = "Oophs! Failed to Diagnose the event happened.";
                    currentEvent.Text = "\uE11B";
                    break;
                default: break;
            }
        }

        #endregion

        private void OnShowCompleted(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Stopping the debugger and clearing every panel means the next run rebuilds all views
        /// instead of reconciling against stale ones.
        /// </summary>
        private void OnHideCompleted(object sender, EventArgs e)
        {
            debugger.Stop();
            arrowsGrid.Children.Clear();
            globelVariables.Children.Clear();
            heapPanel.Children.Clear();
            stackArea.Children.Clear();
        }



       
    }
}
