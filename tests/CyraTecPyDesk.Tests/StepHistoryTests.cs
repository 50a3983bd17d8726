/*
 * Checks the encoder that gives heap ids to lists and the session that walks back and forth
 * through recorded steps.
 */
using System.Collections.Generic;
using CyraTec.PyDesk.Data;
using CyraTec.PyDesk.Debugger;
using IronPython.Runtime;
using Xunit;

namespace CyraTec.PyDesk.Tests
{
    public class StepHistoryTests
    {
        [Fact]
        public void EncoderKeepsIdsUntilDestroyAndRefillsTheHeapAfterReset()
        {
            var encoder = new Encoder();
            var a = new PythonList();
            var b = new PythonList();
            int id = encoder.Encode(a, PyObjectType.List);
            Assert.Equal(id, encoder.Encode(a, PyObjectType.List));
            // The same object keeps its id; another object gets a new one.
            Assert.NotEqual(id, encoder.Encode(b, PyObjectType.List));

            encoder.Reset();
            Assert.Empty(encoder.GetHeap());
            // Reset empties the heap but keeps the ids, so a comes back under its old id, and the
            // heap holds a itself, not a copy.
            Assert.Equal(id, encoder.Encode(a, PyObjectType.List));
            Assert.Same(a, encoder.GetHeap()[id.ToString()].Value);

            encoder.Destroy();
            // Destroy drops the ids as well, so a gets a new one.
            Assert.NotEqual(id, encoder.Encode(a, PyObjectType.List));
        }

        [Fact]
        public void SessionWalksItsRecordedSteps()
        {
            var session = new Session();
            var steps = new List<VisualizationTrace>();
            for (int i = 0; i < 3; i++)
            {
                steps.Add(new VisualizationTrace());
                session.DebugHistoy.Add(steps[i]);
            }
            // CurrentPoint is 1-based: point 3 shows steps[2], the last one, so the session is not
            // in history.
            session.CurrentPoint = 3;
            Assert.False(session.InHistory);

            VisualizationTrace trace;
            Assert.True(session.PreviousHistory(out trace));
            Assert.Same(steps[1], trace);
            Assert.True(session.PreviousHistory(out trace));
            Assert.Same(steps[0], trace);
            // At point 1 there is no earlier step, so the call fails and the point stays at 1.
            Assert.False(session.PreviousHistory(out trace));
            Assert.Equal(1, session.CurrentPoint);
            Assert.True(session.InHistory);

            Assert.True(session.NextHistory(out trace));
            Assert.Same(steps[1], trace);
            Assert.Same(steps[2], session.Jump(3));
            Assert.False(session.NextHistory(out trace));
            Assert.False(session.InHistory);
            // Not paused on a trace, so there is no new step to take.
            Assert.False(session.Next());

            session.Reset();
            Assert.Empty(session.DebugHistoy);
            Assert.Equal(0, session.CurrentPoint);
        }
    }
}
