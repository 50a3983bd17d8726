/*
 * Tests the helpers that turn IronPython trace frames into debugger snapshots and that classify
 * Python values. Trace runs a script in a debug-mode engine whose trace callback calls
 * Utils.ExtractFrameInfo at every event and records the event, line, frames and heap. The first
 * test walks the recorded steps inside grow and checks stack order, highlighting, variables, None
 * handling, shared heap references, per-step heap snapshots and frame hashes. The second test
 * evaluates Python expressions and checks what Utils.DetermineType returns for each.
 */
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using CyraTec.PyDesk.Data;
using CyraTec.PyDesk.Debugger;
using IronPython.Hosting;
using IronPython.Runtime.Exceptions;
using Microsoft.Scripting.Hosting;
using Xunit;

namespace CyraTec.PyDesk.Tests
{
    public class UtilsTests
    {
        /// <summary>
        /// One trace event: the event name given to the callback, the frame's current line, and the
        /// frames and heap extracted at that moment.
        /// </summary>
        class Step
        {
            public string Event;
            public int Line;
            public List<DebuggerFrame> Frames;
            public Dictionary<string, HeapObject> Heap;
        }

        /// <summary>
        /// grow runs twice on the one list that data and alias both name, so one heap object is
        /// reached by three names and changes between steps; none_local gives a local holding None.
        /// </summary>
        const string Script =
            "def grow(items, extra):\n" +
            "    none_local = None\n" +
            "    items.append(extra)\n" +
            "    return items\n" +
            "data = [1]\n" +
            "alias = data\n" +
            "grow(data, 2)\n" +
            "grow(data, 3)\n";

        /// <summary>
        /// Each call builds a new runtime, so the tests share no Python state.
        /// </summary>
        static ScriptEngine CreateEngine()
        {
            var setup = new ScriptRuntimeSetup();
            setup.DebugMode = true;
            setup.LanguageSetups.Add(Python.CreateLanguageSetup(null));
            return new ScriptRuntime(setup).GetEngine("py");
        }

        /// <summary>
        /// Records every step of the script as Debugger.Invoke does.
        /// </summary>
        static List<Step> Trace(string code)
        {
            // Debugger.Encoder is static, so this assignment is seen by every caller in the
            // process, not only this trace.
            Debugger.Debugger.Encoder = new Encoder();
            var steps = new List<Step>();
            var engine = CreateEngine();
            // Declared first so the lambda can return itself, which keeps tracing inside each
            // frame it enters.
            TracebackDelegate trace = null;
            trace = (frame, result, payload) =>
            {
                List<DebuggerFrame> frames;
                Dictionary<string, HeapObject> heap;
                Utils.ExtractFrameInfo(frame, out frames, out heap);
                steps.Add(new Step { Event = result, Line = (int)frame.f_lineno, Frames = frames, Heap = heap });
                return trace;
            };
            Python.SetTrace(engine, trace);
            engine.Execute(code, engine.CreateScope());
            return steps;
        }

        [Fact]
        public void StepsHoldTheCallStackTheirVariablesAndACopyOfTheHeap()
        {
            var steps = Trace(Script);
            // The last frame is the innermost, so this keeps every step of both grow calls.
            var calls = steps.Where(s => s.Frames.Last().FunctionName == "grow").ToList();

            Step call = calls.First(s => s.Event == "call");
            Assert.Equal(new[] { "<module>", "grow" }, call.Frames.Select(f => f.FunctionName));
            Assert.False(call.Frames[0].IsHighlighted);
            Assert.True(call.Frames[1].IsHighlighted);
            Assert.Equal(2, call.Frames[1].Variable["extra"].Value);
            Assert.Equal(PyObjectType.Integer, call.Frames[1].Variable["extra"].Type);
            Assert.DoesNotContain(call.Frames[0].Variable.Keys, name => name.StartsWith("__"));

            // One list held by two names, and passed on, is one heap entry.
            int list = call.Frames[0].Variable["data"].Refrance.Value;
            Assert.Equal(list, call.Frames[0].Variable["alias"].Refrance);
            Assert.Equal(list, call.Frames[1].Variable["items"].Refrance);
            Assert.Null(call.Frames[1].Variable["items"].Value);
            // Heap keys are reference numbers as strings; the integers stay inline, so the list is
            // the only entry.
            Assert.Equal(new[] { list.ToString() }, call.Heap.Keys);

            Step beforeAppend = calls.First(s => s.Line == 3);
            Assert.Equal(PyObjectType.Null, beforeAppend.Frames[1].NullVariables["none_local"].Type);
            Assert.False(beforeAppend.Frames[1].Variable.ContainsKey("none_local"));

            Step returned = calls.First(s => s.Event == "return");
            Assert.Equal(new List<object> { 1, 2 }, returned.Heap[list.ToString()].Value);
            // By now the list holds [1, 2, 3], yet this step still shows [1], so each step keeps
            // its own heap snapshot.
            Assert.Equal(new List<object> { 1 }, beforeAppend.Heap[list.ToString()].Value);

            // One frame keeps its hash from step to step; the second call gets another.
            var hashes = calls.Select(s => s.Frames[1].UniqueHash).Distinct().ToList();
            Assert.Equal(2, hashes.Count);
            Assert.Equal(hashes[0], returned.Frames[1].UniqueHash);
        }

        [Fact]
        public void DetermineTypeNamesEachKindOfValue()
        {
            var engine = CreateEngine();
            // A tuple is reported as List, while a float and a lambda both fall through to Object.
            var expected = new Dictionary<string, PyObjectType>
            {
                { "None", PyObjectType.Null },
                { "True", PyObjectType.Boolean },
                { "7", PyObjectType.Integer },
                { "2 ** 100", PyObjectType.Integer },
                { "'text'", PyObjectType.String },
                { "[1]", PyObjectType.List },
                { "(1, 2)", PyObjectType.List },
                { "{'a': 1}", PyObjectType.Dictionary },
                { "type('A', (), {})", PyObjectType.Class },
                { "1.5", PyObjectType.Object },
                { "lambda: 0", PyObjectType.Object },
            };
            foreach (var kind in expected)
                Assert.Equal(kind.Value, Utils.DetermineType(engine.Execute(kind.Key)));
            // 2 ** 100 does not fit an int, so IronPython returns a BigInteger, which
            // DetermineType still names Integer.
            Assert.IsType<BigInteger>(engine.Execute("2 ** 100"));
        }
    }
}
