using System;
using Microsoft.Scripting;

namespace CyraTec.PyDesk.Debugger
{
	internal enum DebuggerState { Exit, Executing, WaitingInvoke, WaitingSignal }

	/// <summary>
	/// The trace event names, parsed case-insensitively; Unknown stands for any other name.
	/// </summary>
	public enum DebugEvent { Call, Line, Return, Exception, Unknown }

	/// <summary>
	/// Object is any value that none of the other types names; the views show it by its text.
	/// </summary>
	public enum PyObjectType { Null, Boolean, Integer, String, List, Dictionary, Class, Object }

	public class OutputEventArgs : EventArgs
	{
		/// <summary>
		/// All the output so far, not only what is new.
		/// </summary>
		public string Output { get; set; }
	}

	public class DebuggerEventArgs : EventArgs
	{
		public Data.VisualizationTrace Traces { get; set; }
	}

	public class ExceptionEventArgs : EventArgs
	{
		public ExceptionEventArgs(string exception) { Exception = exception; }

		/// <summary>
		/// The formatted exception with its traceback.
		/// </summary>
		public string Exception { get; private set; }
	}

	public class SyntaxErrorEventArgs : EventArgs
	{
		public SyntaxErrorEventArgs(SyntaxErrorException exception) { Exception = exception; }
		public SyntaxErrorException Exception { get; private set; }
	}
}
