/*
 * Carries a run request, made of code and a debug flag, and keeps the history of debugger steps
 * with a 1-based cursor for moving back and forward through the recorded traces.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CyraTec.PyDesk.Data
{
	internal class VisualizationEventArgs : EventArgs
	{
		public VisualizationEventArgs(string code, bool debug) { Code = code; Debug = debug; }
		public string Code { get; private set; }
		public bool Debug { get; set; }
	}

	internal class Session
	{
		public Session()
		{
			this.Debugger = new Debugger.Debugger();
			DebugHistoy = new List<VisualizationTrace>();
			CodeLines = new string[] { };
		}

		public List<VisualizationTrace> DebugHistoy { get; private set; }
		public Debugger.Debugger Debugger { get; private set; }
		public string[] CodeLines { get; set; }
		/// <summary>
		/// 1-based: the trace on show is DebugHistoy[CurrentPoint - 1], so 0 means nothing is shown
		/// and Count means the newest step.
		/// </summary>
		public int CurrentPoint { get; set; }


		public bool InHistory { get { return CurrentPoint < DebugHistoy.Count; } }

		public void Reset() { DebugHistoy.Clear(); CurrentPoint = 0; }

		public bool Next()
		{
			if (Debugger.State == PyDesk.Debugger.DebuggerState.WaitingSignal)
			{
				Debugger.Step();
				return true;
			}
			return false;
		}

		public bool PreviousHistory(out VisualizationTrace trace)
		{
			// Stops at the first trace: with Count 3 and CurrentPoint 3, this moves to 2 and
			// returns DebugHistoy[1].
			if (CurrentPoint > 1)
			{
				--CurrentPoint;
				trace = DebugHistoy[CurrentPoint - 1];
				return true;
			}

			trace = null;
			return false;
		}

		public bool NextHistory(out VisualizationTrace trace)
		{
			if (CurrentPoint < DebugHistoy.Count)
			{
				++CurrentPoint;
				trace = DebugHistoy[CurrentPoint - 1];
				return true;
			}
			trace = null;
			return false;
		}

		public VisualizationTrace Jump(int index)
		{
			// Expects a value from 1 to Count; 0 would index -1.
			CurrentPoint = index;
			return DebugHistoy[CurrentPoint - 1];
		}
	}
}
