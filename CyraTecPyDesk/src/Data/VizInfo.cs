/*
 * Plain data shapes for a visualized program state: stack frames with their variables, variable
 * values that may refer to a heap object by number, and heap objects.
 */
using System;
using System.Collections.Generic;
using CyraTec.PyDesk.Debugger;

namespace CyraTec.PyDesk.Data
{
	public class DebuggerFrame
	{
		public string FunctionName { get; set; }
		public Dictionary<string, VariableValue> NullVariables { get; set; }
		public string UniqueHash { get; set; }
		public Dictionary<string, VariableValue> Variable { get; set; }
		public bool IsHighlighted { get; set; }
	}

	public class VariableValue
	{
		public int? Refrance { get; set; }
		public object Value { get; set; }
		public PyObjectType Type { get; set; }
	}

	public class HeapObject
	{
		public PyObjectType Type { get; set; }
		public int ID { get; set; }
		public object Value { get; set; }
	}

}
