/*
 * Extension methods that let a script draw on the DrawingContext passed to its draw callback.
 * Colours are strings parsed by ColorConverter, such as "Red" or "#FF0000". Every point argument
 * goes through Helper.GetPoints, so a malformed point throws ArgumentException before anything is
 * drawn. Overloads that omit the font or the fill supply "Segoe UI" or a fully transparent
 * "#00000000".
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using IronPython.Runtime;

namespace CyraTec.PyDesk.Lib.UI {
    public static class DrawingContextExtensions {
        public static void draw_text(this DrawingContext context,String text,object p, double size, String color) {
          draw_text( context, text, p,  size,  color, "Segoe UI");
        }
        /// <summary>
        /// The point is the top-left corner of the text layout; the culture is CurrentUICulture and
        /// the flow is always left to right.
        /// </summary>
        public static void draw_text(this DrawingContext context,String text,object point, double size, String color, String fontface) {
            var atext = new FormattedText(text, System.Globalization.CultureInfo.CurrentUICulture,
                System.Windows.FlowDirection.LeftToRight, new Typeface(fontface), size, new SolidColorBrush((Color)ColorConverter.ConvertFromString(color)));
            context.DrawText(atext, Helper.GetPoints(point,"point"));
        }

        public static void draw_line(this DrawingContext context, object point1, object point2, double width, String color) {
           // The names passed to GetPoints appear in its error message, which tells which argument
           // was malformed.
           Point p1 = Helper.GetPoints(point1,"point1"), p2 = Helper.GetPoints(point2,"point2");
           Color myColor = (Color)ColorConverter.ConvertFromString(color);           
           context.DrawLine(new Pen(new SolidColorBrush(myColor),width), p1, p2);
        }


      


        /// <summary>
        /// The points are collected into a Polyline shape, and its RenderedGeometry is stroked with
        /// a transparent fill.
        /// </summary>
        public static void draw_polyline(this DrawingContext context, IronPython.Runtime.PythonList pList, double width, String color) {
            var myColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
            var pLine = new Polyline();
            // The loop holds a lock on the list object, so code that locks the same list cannot
            // change it mid-loop.
            lock (pList) {
                foreach (var point in pList) {
                    pLine.Points.Add(Helper.GetPoints(point));
                }
            }
            context.DrawGeometry(Brushes.Transparent,new Pen(myColor, width), pLine.RenderedGeometry);
        }
        public static void draw_polygon(this DrawingContext context, IronPython.Runtime.PythonList pList, double width, String color) {
            draw_polygon(context, pList, width, color, "#00000000");
        }
        /// <summary>
        /// Works like draw_polyline, but a Polygon closes the outline and fill paints its interior.
        /// </summary>
        public static void draw_polygon(this DrawingContext context, IronPython.Runtime.PythonList pList, double width, String color, String fill) {
            var myColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
            var clearColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(fill));
            var pLine = new Polygon();
            lock (pList) {
                foreach (var point in pList) {
                    pLine.Points.Add(Helper.GetPoints(point));
                }
            }
            context.DrawGeometry(clearColor,new Pen(myColor, width), pLine.RenderedGeometry);
        }
        public static void draw_circle(this DrawingContext context, object cPoint, double radius, double width, String color) {
            draw_circle(context, cPoint, radius, width, color, "#00000000");
        }
        /// <summary>
        /// radius is used for both axes, so the shape is a circle centred on cPoint; width is the
        /// outline thickness.
        /// </summary>
        public static void draw_circle(this DrawingContext context, object cPoint, double radius, double width, String color, String fill) {
            Point center = Helper.GetPoints(cPoint);
            var myColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
           var  clearColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(fill));
          context.DrawEllipse(clearColor, new Pen(myColor, width), center, radius, radius);
        }
        public static void draw_point(this DrawingContext context, object point,String color) {
            Point pt = Helper.GetPoints(point);
            var myColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
            // Draws a 1-unit-wide line from the point to two units right and down, leaving a short
            // diagonal mark.
            context.DrawLine(new Pen(myColor,1), pt, new Point(pt.X+2,pt.Y+2));
        }

        public static void draw_image(this DrawingContext context, Image img, object centerSource, object whSource, object centerDest, object whDest) {
            draw_image(context, img, centerSource, whSource, centerDest, whDest, 0.0);
        }

        /// <summary>
        /// rotation is in degrees; the other overload passes 0.
        /// </summary>
        public static void draw_image(this DrawingContext context, Image img, object centerSource, object whSource, object centerDest, object whDest, double rotation) {
            Point destCenter = Helper.GetPoints(centerDest), destwh = Helper.GetPoints(whDest);
            Point sourceCenter = Helper.GetPoints(centerSource), sourcewh = Helper.GetPoints(whSource);

            ImageBrush brush = new ImageBrush(img.bitmapImage);

            // Each centre and size pair becomes a rectangle by subtracting half the size, so
            // centre (50, 50) with size (20, 10) gives Rect(40, 45, 20, 10). Absolute units keep
            // both rectangles in image and canvas coordinates.
            brush.Viewbox = new Rect(sourceCenter.X - (sourcewh.X / 2.0), sourceCenter.Y - (sourcewh.Y / 2.0), sourcewh.X, sourcewh.Y);
            brush.Viewport = new Rect(destCenter.X - (destwh.X / 2.0), destCenter.Y - (destwh.Y / 2.0), destwh.X, destwh.Y);
            brush.ViewportUnits = BrushMappingMode.Absolute;
            brush.ViewboxUnits = BrushMappingMode.Absolute;
            // The brush content turns about its own centre, but the filled area stays the
            // unrotated destination rectangle, so the corners of a rotated image can be cut off.
            brush.RelativeTransform = new RotateTransform(rotation, 0.5, 0.5);
            context.DrawRectangle(brush, new Pen(), brush.Viewport);

        }
    }

}
