/*
 * Checks the helpers that scripts use: key names to key codes through KeyMap and
 * Helper.GetKeyCode, Python sequences to points through Helper.GetPoints, and the repeating
 * Timer's start and stop.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using CyraTec.PyDesk.Lib;
using IronPython.Runtime;
using Xunit;

// Debugger keeps its state and its step signal in static fields.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CyraTec.PyDesk.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void KeyMapGivesLetterAndNamedKeyCodesAndRejectsOtherNames()
        {
            var keys = new KeyMap();
            Assert.Equal(65, keys["a"]);
            // Letters ignore case: "a" and "A" both give 65.
            Assert.Equal(65, keys["A"]);
            Assert.Equal(37, keys["left"]);
            Assert.Equal(32, keys["space"]);
            // A name missing from the map, such as "enter", throws KeyNotFoundException, and the
            // message names KEY_MAP.
            var e = Assert.Throws<KeyNotFoundException>(() => keys["enter"]);
            Assert.Contains("KEY_MAP", e.Message);
        }

        [Fact]
        public void GetKeyCodeMatchesKeyMap()
        {
            var keys = new KeyMap();
            string name;
            Assert.Equal(keys["q"], Helper.GetKeyCode(Key.Q, out name));
            Assert.Equal("Q", name);
            Assert.Equal(keys["7"], Helper.GetKeyCode(Key.D7, out name));
            Assert.Equal("7", name);
            // The top-row D7 and NumPad7 both give the code of "7" and the name "7".
            Assert.Equal(keys["7"], Helper.GetKeyCode(Key.NumPad7, out name));
            Assert.Equal("7", name);
            foreach (var key in new[] { "space", "left", "right", "up", "down" })
                Assert.Equal(keys[key], Helper.GetKeyCode((Key)Enum.Parse(typeof(Key), key, true), out name));
            // A key with no code gives null, but the name is still filled in.
            Assert.Null(Helper.GetKeyCode(Key.F1, out name));
            Assert.Equal("F1", name);
        }

        [Fact]
        public void GetPointsReadsTupleAndListAndNamesTheArgumentOtherwise()
        {
            Assert.Equal(new Point(10, 20.5), Helper.GetPoints(new PythonTuple(new object[] { 10, 20.5 })));
            var list = new PythonList();
            list.append(3);
            list.append(4);
            Assert.Equal(new Point(3, 4), Helper.GetPoints(list));

            // Three items fail, and the message ends with the argument name passed in, "point1".
            var e = Assert.Throws<ArgumentException>(() => Helper.GetPoints(new PythonTuple(new object[] { 1, 2, 3 }), "point1"));
            Assert.Equal("Invalid Point Data: point1", e.Message);
            Assert.Throws<ArgumentException>(() => Helper.GetPoints("1,2", "point"));
            Assert.Throws<ArgumentException>(() => Helper.GetPoints(new PythonTuple(new object[] { "1", 2 })));
        }

        [Fact]
        public void TimerCallsItsHandlerWhileRunningAndNotAfterStop()
        {
            int ticks = 0;
            // The count rises while this thread sleeps, so the handler runs on another thread;
            // Interlocked keeps the count exact.
            var timer = new Lib.Timer(10, () => Interlocked.Increment(ref ticks));
            timer.start();
            Assert.True(timer.is_running());
            for (int i = 0; i < 100 && ticks < 3; i++)
                Thread.Sleep(20);
            timer.stop();
            Assert.False(timer.is_running());
            Assert.True(ticks >= 3);

            // The first pause lets a tick already under way finish; the next 100 ms must add none.
            Thread.Sleep(50);
            int stopped = ticks;
            Thread.Sleep(100);
            Assert.Equal(stopped, ticks);
        }
    }
}
