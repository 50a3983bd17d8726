/*
 * One recorded debugger step: the call stack, heap objects, event kind and current line.
 */
using System.Collections.Generic;

namespace CyraTec.PyDesk.Data
{
	public class VisualizationTrace
	{
		internal VisualizationTrace() { }

		public List<DebuggerFrame> Stack { get; set; }
		public Dictionary<string, HeapObject> Heap { get; set; }
		public Debugger.DebugEvent Event { get; set; }
		internal int LineNo { get; set; }
	}
}
