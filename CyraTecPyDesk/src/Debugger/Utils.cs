using System.Collections.Generic;
using System.Numerics;
using System.Runtime.CompilerServices;
using CyraTec.PyDesk.Data;
using IronPython.Runtime;
using IronPython.Runtime.Exceptions;
using IronPython.Runtime.Types;

namespace CyraTec.PyDesk.Debugger
{
    /// <summary>
    /// Turns the interpreter's frames and values into the step data that the views show.
    /// </summary>
    static class Utils
    {
        public static PyObjectType DetermineType(object value)
        {
            if (value == null)
                return PyObjectType.Null;
            if (value is bool)
                return PyObjectType.Boolean;
            if (value is int || value is BigInteger)
                return PyObjectType.Integer;
            if (value is string)
                return PyObjectType.String;
            if (value is PythonList || value is PythonTuple)
                return PyObjectType.List;
            if (value is PythonDictionary)
                return PyObjectType.Dictionary;
            if (value is PythonType)
                return PyObjectType.Class;
            return PyObjectType.Object;
        }

        /// <summary>
        /// frames[0] is the module frame, then each caller in order, the traced frame last. The
        /// heap holds what this step reaches, and lists and dictionaries are copied into it, so
        /// an earlier step still shows what it held then.
        /// </summary>
        public static void ExtractFrameInfo(TraceBackFrame frame, out List<DebuggerFrame> frames, out Dictionary<string, HeapObject> heap)
        {
            Debugger.Encoder.Reset();
            frames = new List<DebuggerFrame>();
            for (TraceBackFrame f = frame; f != null; f = f.f_back)
                frames.Insert(0, ExtractFrame(f, f == frame));

            heap = Debugger.Encoder.GetHeap();
            foreach (HeapObject obj in heap.Values)
            {
                if (obj.Type == PyObjectType.List)
                {
                    obj.Value = new List<object>((IEnumerable<object>)obj.Value);
                }
                else if (obj.Type == PyObjectType.Dictionary)
                {
                    PythonDictionary copy = new PythonDictionary();
                    foreach (KeyValuePair<object, object> item in (PythonDictionary)obj.Value)
                        copy[item.Key] = item.Value;
                    obj.Value = copy;
                }
            }
        }

        /// <summary>
        /// Names that begin with "__" are left out. A value that is None, and the return value
        /// "_return__" whatever it is, go in NullVariables; the rest in Variable.
        /// </summary>
        private static DebuggerFrame ExtractFrame(TraceBackFrame f, bool traced)
        {
            DebuggerFrame result = new DebuggerFrame
            {
                FunctionName = f.f_code.co_name,
                // The interpreter keeps one frame object for the whole of a call.
                UniqueHash = RuntimeHelpers.GetHashCode(f).ToString(),
                IsHighlighted = traced,
                Variable = new Dictionary<string, VariableValue>(),
                NullVariables = new Dictionary<string, VariableValue>()
            };
            foreach (KeyValuePair<object, object> item in (PythonDictionary)f.f_locals)
            {
                string name = item.Key.ToString();
                if (name.StartsWith("__"))
                    continue;

                VariableValue value = new VariableValue { Type = DetermineType(item.Value) };
                if (value.Type == PyObjectType.List || value.Type == PyObjectType.Dictionary || value.Type == PyObjectType.Class)
                    value.Refrance = Debugger.Encoder.Encode(item.Value, value.Type);
                else
                    value.Value = item.Value;

                if (item.Value == null || name == "_return__")
                    result.NullVariables.Add(name, value);
                else
                    result.Variable.Add(name, value);
            }
            return result;
        }
    }
}
