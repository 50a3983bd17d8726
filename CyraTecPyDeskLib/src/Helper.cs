/*
 * Converts values that Python scripts pass in into WPF types: coordinate pairs become Point, and
 * WPF keys become integer key codes. Frame calls GetKeyCode in its key handlers, and the drawing
 * extensions call GetPoints for every point argument.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using IronPython.Runtime;

namespace CyraTec.PyDesk.Lib
{
    class Helper{
        /// <summary>
        /// Accepts only a boxed int or double; any other value, such as a string or a long, throws
        /// ArgumentException.
        /// </summary>
        static double ExtractDouble(object obj){
            if(obj as int? != null){ return (int)obj; }
            if(obj as double? != null){ return (double)obj; }
            throw new ArgumentException("Invalid Points");
        }
        /// <summary>
        /// A point is a PythonTuple or PythonList of exactly two numbers, so (10, 2.5) becomes
        /// Point(10, 2.5). Other lengths or types throw ArgumentException, with str naming the
        /// argument.
        /// </summary>
        public static Point GetPoints(object point, string str = "") {
            var ptup = point as PythonTuple;
            var plist = point as PythonList;
            Point? res = null;
            if (ptup != null) {
                if (ptup.Count == 2) { res = new Point(ExtractDouble(ptup[0]), ExtractDouble(ptup[1])); }
            } else if (plist != null && plist.Count == 2) { res = new Point(ExtractDouble(plist[0]),ExtractDouble(plist[1]));} 
            if(res == null){ throw new ArgumentException("Invalid Point Data: "+ str); }
            return (Point)res;
        }

        /// <summary>
        /// Returns character codes for letters and digits and fixed codes for space and arrows,
        /// matching KeyMap; str receives a display name. Unlisted keys return null.
        /// </summary>
        public static int? GetKeyCode(Key key, out string str) {
            str = key.ToString();
            switch (key) {
                case Key.A:
                case Key.B:
                case Key.C:
                case Key.D:
                case Key.E:
                case Key.F:
                case Key.G:
                case Key.H:
                case Key.I:
                case Key.J:
                case Key.K:
                case Key.L:
                case Key.M:
                case Key.N:
                case Key.O:
                case Key.P:
                case Key.Q:
                case Key.R:
                case Key.S:
                case Key.T:
                case Key.U:
                case Key.V:
                case Key.W:
                case Key.X:
                case Key.Y:
                case Key.Z:
                    str = key.ToString();
                    // Letter keys are named by the single letter, so Key.A yields 'A', code 65.
                    return key.ToString()[0];
                case Key.D0:
                case Key.D1:
                case Key.D2:
                case Key.D3:
                case Key.D4:
                case Key.D5:
                case Key.D6:
                case Key.D7:
                case Key.D8:
                case Key.D9:
                    // Key.D7 is named "D7", so index 1 gives '7', code 55.
                    str = key.ToString()[1] + "";
                    return key.ToString()[1];
                case Key.NumPad0:
                case Key.NumPad1:
                case Key.NumPad2:
                case Key.NumPad3:
                case Key.NumPad4:
                case Key.NumPad5:
                case Key.NumPad6:
                case Key.NumPad7:
                case Key.NumPad8:
                case Key.NumPad9:
                    // "NumPad7"[6] is '7', so keypad digits share codes with top-row digits.
                    str = key.ToString()[6] + "";
                    return key.ToString()[6];

                // For these keys str keeps the enum name, such as "Left".
                case Key.Space: return 32;
                case Key.Left: return 37;
                case Key.Right: return 39;
                case Key.Up: return 38;
                case Key.Down: return 40;
            }

            return null;
        }
    }
}
