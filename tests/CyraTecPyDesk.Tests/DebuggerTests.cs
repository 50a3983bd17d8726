/*
 * Runs short scripts through the debugger in run mode and checks what it reports. Each test builds
 * a Run, which subscribes to the events, starts the script and waits for the thread to exit; the
 * test then waits for the output or error it expects and ends with Stop.
 */
using System;
using System.Threading;
using CyraTec.PyDesk.Debugger;
using Xunit;

namespace CyraTec.PyDesk.Tests
{
    /// <summary>
    /// Runs scripts as VisualizationUC does for Run (debug false).
    /// </summary>
    public class DebuggerTests
    {
        /// <summary>
        /// The handlers are attached before Execute so that no event from the start of the script
        /// is missed; Output is overwritten, not appended to, because each event carries all the
        /// output so far.
        /// </summary>
        class Run
        {
            public readonly Debugger.Debugger Debugger = new Debugger.Debugger();
            public string Output = "";
            public bool Exited;
            public SyntaxErrorEventArgs SyntaxError;
            public ExceptionEventArgs Exception;

            public Run(string code)
            {
                Debugger.OutputChanged += (s, e) => Output = e.Output;
                Debugger.ThreadExit += (s, e) => Exited = true;
                Debugger.SyntaxError += (s, e) => SyntaxError = e;
                Debugger.UnhandledException += (s, e) => Exception = e;
                Debugger.Execute(code, false);
                Assert.True(Eventually(() => Exited));
            }
        }

        /// <summary>
        /// SpinUntil gives false after 60 seconds instead of throwing, so a timeout shows up as a
        /// failed Assert.True.
        /// </summary>
        static bool Eventually(Func<bool> condition)
        {
            return SpinWait.SpinUntil(condition, TimeSpan.FromSeconds(60));
        }

        [Fact]
        public void PrintedOutputArrivesInOrder()
        {
            var run = new Run("print('hi')\nfor i in range(3):\n    print(i, end=' ')\nfor i in range(200000):\n    print('line', i)\nprint('é', end='')");
            Assert.True(Eventually(() => run.Output.EndsWith("line 199999\né")), run.Exception?.Exception);
            Assert.StartsWith("hi\n0 1 2 line 0\nline 1\n", run.Output);
            // 3 characters for the first line, 6 for "0 1 2 ", 2288890 for the 200000 lines (six
            // each besides 1088890 digits) and 1 for "é"; a lost, repeated or wrongly decoded
            // chunk changes the total.
            Assert.Equal(2288900, run.Output.Length);
            Assert.Null(run.Exception);
            run.Debugger.Stop();
        }

        [Fact]
        public void SyntaxErrorIsReportedWithItsLine()
        {
            var run = new Run("a = 1\nb = = 2\n");
            Assert.True(Eventually(() => run.SyntaxError != null));
            Assert.Equal(2, run.SyntaxError.Exception.Line);
            run.Debugger.Stop();
        }

        [Fact]
        public void RuntimeErrorIsReportedWithItsTraceback()
        {
            var run = new Run("def divide():\n    return 1 / 0\ndivide()\n");
            Assert.True(Eventually(() => run.Exception != null));
            Assert.Contains("ZeroDivisionError", run.Exception.Exception);
            Assert.Contains("line 2", run.Exception.Exception);
            run.Debugger.Stop();
        }

        [Fact]
        public void ScriptsUseTheLibraryAndStopEndsTheirTimers()
        {
            var run = new Run(
                "from CyraTec.PyDesk.Lib import Timer\n" +
                "from System import AppDomain\n" +
                "def tick():\n" +
                "    pass\n" +
                "timer = Timer(10, tick)\n" +
                "timer.start()\n" +
                "AppDomain.CurrentDomain.SetData('timer', timer)\n" +
                "print(KEY_MAP['left'])\n");
            Assert.True(Eventually(() => run.Output == "37\n"), run.Output + run.Exception?.Exception);
            var timer = (Lib.Timer)AppDomain.CurrentDomain.GetData("timer");
            Assert.True(timer.is_running());

            // Stop ends the timer the script started even though the script itself has already
            // finished.
            run.Debugger.Stop();
            Assert.False(timer.is_running());
        }
    }
}
