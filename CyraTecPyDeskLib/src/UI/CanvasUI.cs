/*
 * Paints the drawing area. Each render fills the element with Background, then hands the same
 * DrawingContext to DrawFunction. Frame sets DrawFunction from the script and invalidates the
 * canvas on every timer tick.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CyraTec.PyDesk.Lib.UI {
    public class CanvasUI : FrameworkElement {

        /// <summary>
        /// AffectsRender makes a background change trigger a repaint; the default is black.
        /// </summary>
        private static DependencyProperty BackgroundProperty = DependencyProperty.Register("Background",
    typeof(Brush), typeof(CanvasUI), new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.AffectsRender));
        public Brush Background {
            get { return (Brush)GetValue(BackgroundProperty); }
            set { SetValue(BackgroundProperty, value); }
        }
        internal Func<DrawingContext,object> DrawFunction;

        protected override void OnRender(DrawingContext drawingContext) {
            base.OnRender(drawingContext);
            // The empty Pen draws no outline, and the rectangle spans the whole RenderSize.
            drawingContext.DrawRectangle(Background, new Pen(), new Rect(RenderSize));
            if (DrawFunction != null) {
                DrawFunction(drawingContext);
            }
        }
    }
}
