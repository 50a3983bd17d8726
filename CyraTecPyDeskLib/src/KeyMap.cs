/*
 * Turns key names from scripts into the same integer codes that Helper.GetKeyCode passes to key
 * handlers, so the two can be compared.
 */
using System;
using System.Collections.Generic;

namespace CyraTec.PyDesk.Lib
{
    public class KeyMap
    {
        public int this[String str] { get {
            // A single character maps to its upper-case code, so "a" and "A" both give 65. Named
            // keys must be lowercase; anything else, including an empty string, throws
            // KeyNotFoundException.
            if (str.Length == 1) {
                return (int)str.ToUpper()[0];
            }

            switch (str) {
                case "space":
                    return 32;
                case "left":
                    return 37;
                case "right":
                    return 39;
                case "up":
                    return 38;
                case "down":
                    return 40;
            }

            throw new KeyNotFoundException(str+" Not Found in KEY_MAP");     
            
        } }
    }
}
