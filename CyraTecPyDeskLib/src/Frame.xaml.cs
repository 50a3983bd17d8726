/*
 * Hosts a script-driven window: a CanvasUI drawing area sits beside controlArea, a stack of
 * labels, buttons and inputs that the script adds. The script registers callbacks with the
 * set_*_handler methods and then calls start. start shows the window modally while a 16 ms timer
 * invalidates the canvas, so CanvasUI calls the draw callback on every tick. Keyboard and mouse
 * events on the canvas become integer key codes or (x, y) PythonTuples, which go to the matching
 * callback and are echoed in keyInfo or mouseLoc. The sizing constructors resize the window to fit
 * the canvas and the control area.
 */
using IronPython.Runtime;
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using CyraTec.PyDesk.Lib.UI;

namespace CyraTec.PyDesk.Lib {
    public partial class Frame : Window {

        /// <summary>
        /// Render timer: at 16 ms it requests a repaint about sixty times a second while start is
        /// running; DispatcherTimer ticks run on the UI thread, where InvalidateVisual is allowed.
        /// </summary>
        DispatcherTimer t;
        /// <summary>
        /// Script callbacks stored by the set_*_handler methods; each stays null until set, and the
        /// event handlers below skip the call while it is null.
        /// </summary>
        Func<int, object> keyDownFunc;
        Func<int, object> keyUpFunc;
        Func<PythonTuple, object> mouseClick;
        Func<PythonTuple, object> mouseDrag;
        

        public CanvasUI Canvas { get { return canvas; } }
        /// <summary>
        /// The draw callback is stored on the canvas itself, so CanvasUI reads it during its own
        /// render pass.
        /// </summary>
        private Func<DrawingContext, object> DrawFunction { get { return Canvas.DrawFunction; } set { Canvas.DrawFunction = value; } }

        public Frame() {
            InitializeComponent();
            t = new DispatcherTimer(DispatcherPriority.Render);
            t.Interval = TimeSpan.FromMilliseconds(16);
            t.Tick += t_Tick;
            canvas.KeyDown += canvas_KeyDown;
            canvas.KeyUp += canvas_KeyUp;
            canvas.MouseLeftButtonDown += canvas_MouseLeftButtonDown;
            canvas.MouseLeftButtonUp += canvas_MouseLeftButtonUp;
            canvas.MouseMove += canvas_MouseMove;
        }

        /// <summary>
        /// Sizes the canvas first, then updateSize grows the window around it.
        /// </summary>
        public Frame(String title, double width, double height) : this() {
            Title = title;
            canvas.Width = width;
            canvas.Height = height;
            updateSize();
        }
        /// <summary>
        /// updateSize runs again because the control area width is set after the chained
        /// constructor has already sized the window.
        /// </summary>
        public Frame(String title, double width, double height,double cWidth) : this(title,width,height) {
            controlArea.Width = cWidth;
            updateSize();
        }

        /// <summary>
        /// The timer starts first because ShowDialog blocks until the window closes; it stops once
        /// the window has closed.
        /// </summary>
        public void start() {
            t.Start();
            ShowDialog();
            t.Stop();
        }

        /// <summary>
        /// Accepts a colour name such as "White" or a hex string such as "#FF202020"; a string
        /// ColorConverter cannot parse throws.
        /// </summary>
        public void set_canvas_background(String color) {
            canvas.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
        }

        public double get_canvas_textwidth(String text, float size) {
            return get_canvas_textwidth(text, size, "Segoe UI");
        }
        /// <summary>
        /// A throwaway GDI+ bitmap the size of the canvas supplies the Graphics used for measuring,
        /// so canvas.Width and Height must already hold positive sizes; size is the GDI+ font size
        /// in points.
        /// </summary>
        public double get_canvas_textwidth(String text, float size, String fontFace) {
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(Convert.ToInt32(canvas.Width), Convert.ToInt32(canvas.Height)))
            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
            using (System.Drawing.Font font = new System.Drawing.Font(fontFace, size))
                return graphics.MeasureString(text, font).Width;
        }

        /// <summary>
        /// Controls stack in controlArea in call order; each add returns the new control so the
        /// script can change its text later.
        /// </summary>
        public LabelControl add_label(String text) {
            var label = new LabelControl(text);
            controlArea.Children.Add(label);
            return label;
        }
        public LabelControl add_label(String text, double width) {
            var label = new LabelControl(text);
            label.Width = width;
            controlArea.Children.Add(label);
            return label;
        }
        public ButtonControl add_button(String text, Func<object> func) {
            ButtonControl button = new ButtonControl(text, func);
            controlArea.Children.Add(button);
            return button;
        }
        public ButtonControl add_button(String text, Func<object> func,double width) {
            ButtonControl button = new ButtonControl(text, func,width);
            controlArea.Children.Add(button);
            return button;
        }
        public InputControl add_input(String text, Func<string,object> func, double width) {
            var input = new InputControl(text, func, width);
            controlArea.Children.Add(input);
            return input;
        }

        public void set_keydown_handler(Func<int,object> hndl) {
            keyDownFunc = hndl;
        }
        public void set_keyup_handler(Func<int,object> hndl) {
            keyUpFunc = hndl;
        }
        public void set_mouseclick_handler(Func<PythonTuple,object> hndl) {
            mouseClick = hndl;
        }
        public void set_mousedrag_handler(Func<PythonTuple,object> hndl) {
            mouseDrag = hndl;
        }

        public void set_draw_handler(Func<DrawingContext,object> func) {
            DrawFunction = func;
        }
        
        /// <summary>
        /// UpdateLayout runs first so controlArea.ActualHeight reflects its current children;
        /// height uses the taller of canvas and controls. Example: a 400×300 canvas with a 200-wide
        /// control area that is 350 high gives a 710×450 window.
        /// </summary>
        private void updateSize() {
            this.UpdateLayout();
            this.Width = canvas.Width + controlArea.Width+110;
            this.Height = (canvas.Height >= controlArea.ActualHeight ? canvas.Height : controlArea.ActualHeight) + 100;
        }

        /// <summary>
        /// Only keys that Helper maps to a code reach the callback, and keyInfo changes only for
        /// those keys.
        /// </summary>
        void canvas_KeyUp(object sender, KeyEventArgs e) {
            if (keyUpFunc != null) {
                String str;
                var kc = Helper.GetKeyCode(e.Key, out str);
                if(kc != null){
                    keyUpFunc((int)kc);
                    keyInfo.Text = String.Format("Key Up: [{0}]", str);
                }
                
            }
        }
        void canvas_KeyDown(object sender, KeyEventArgs e) {
            if (keyDownFunc != null) {
                String str;
                var kc = Helper.GetKeyCode(e.Key, out str);
                if (kc != null) {
                    keyDownFunc((int)kc);
                    keyInfo.Text = String.Format("Key Down: [{0}]", str);
                }

            }
        }
        void canvas_MouseMove(object sender, MouseEventArgs e) {
            // Capture is taken on left button down and released on left button up, so drag
            // callbacks fire only while the left button is held.
            if(!canvas.IsMouseCaptured) {return;}
            if (mouseDrag != null) {
                var point = e.GetPosition(canvas);
                mouseDrag(new PythonTuple(new List<double>() { point.X, point.Y }));
                mouseLoc.Text = String.Format("Move ({0})", e.GetPosition(canvas).ToString());
            }
        }
        /// <summary>
        /// Releasing capture ends the drag, and focus returns to the canvas so key events keep
        /// reaching it. The click callback also receives the release position, so one click gives
        /// two calls.
        /// </summary>
        void canvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            canvas.ReleaseMouseCapture();
            canvas.Focus();
            if (mouseClick != null) {
                var point = e.GetPosition(canvas);
                mouseClick(new PythonTuple(new List<double>() { point.X, point.Y }));
                mouseLoc.Text = String.Format("Click ({0})", point.ToString());
            }
        }
        /// <summary>
        /// Focus lets the canvas receive key events; capture keeps MouseMove events arriving even
        /// when the pointer leaves the canvas.
        /// </summary>
        void canvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            canvas.Focus();
            canvas.CaptureMouse();
            
            if (mouseClick != null) {
                var point = e.GetPosition(canvas);
                mouseClick(new PythonTuple(new List<double>() { point.X, point.Y }));
                mouseLoc.Text = String.Format("Click ({0})", point.ToString());
            }
        }
        void t_Tick(object sender, EventArgs e) {
            // Invalidating makes CanvasUI.OnRender run, which paints the background and then calls
            // the draw callback.
            Canvas.InvalidateVisual();
        }

        private void OnLoad(object sender, RoutedEventArgs e) {
            // Focuses the canvas so key presses reach its handlers without a click first.
            canvas.Focus();
        }
    }
}
