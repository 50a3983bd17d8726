/*
 * Runs Python source on its own thread through an IronPython engine and, in debug mode, pauses at
 * each traced step of that source so the UI can record and show it. A trace callback on the Python
 * thread stores the current frame in fields and blocks on a shared reset event. A BackgroundWorker
 * polls every 100 ms, and its progress handler, which runs on the thread that started the worker,
 * turns that frame into a history entry and raises events. Step releases the paused thread and
 * Stop shuts the runtime down. Printed output and errors reach listeners through the same progress
 * handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using IronPython.Hosting;
using IronPython.Runtime;
using IronPython.Runtime.Exceptions;
using Microsoft.Scripting.Hosting;
using System.Threading;
using Microsoft.Scripting;
using System.IO;
using Microsoft.Scripting.Utils;
using System.ComponentModel;

namespace CyraTec.PyDesk.Debugger
{
	public class Debugger
	{
		ScriptEngine _engine;
		Thread _thread;
		/// <summary>
		/// Static, so all instances share one state. It goes from Executing to WaitingInvoke to
		/// WaitingSignal while paused, and ends at Exit.
		/// </summary>
		static DebuggerState _state;
		static bool _debug;

		public event EventHandler ThreadExit;
		public event EventHandler ExecutionStart;
		public event EventHandler<OutputEventArgs> OutputChanged;
		public event EventHandler<DebuggerEventArgs> DebuggerStep;
		public event EventHandler<ExceptionEventArgs> UnhandledException;
		public event EventHandler<SyntaxErrorEventArgs> SyntaxError;
		internal static Encoder Encoder;

		/// <summary>
		/// Create a new Debugger instance.
		/// Prepared to run python code
		/// </summary>
		public Debugger()
		{
			_state = DebuggerState.Exit;
			var setup = new ScriptRuntimeSetup();
			setup.DebugMode = true;
			setup.LanguageSetups.Add(Python.CreateLanguageSetup(null));
			ScriptRuntime r = new ScriptRuntime(setup);
			// Lets scripts import the library: from CyraTec.PyDesk.Lib import Frame, Timer, Sound, Image
			r.LoadAssembly(typeof(CyraTec.PyDesk.Lib.KeyMap).Assembly);
			_engine = r.GetEngineByTypeName(typeof(IronPython.Runtime.PythonContext).AssemblyQualifiedName);
			bgWorker = new BackgroundWorker();
			bgWorker.WorkerReportsProgress = true;
			bgWorker.WorkerSupportsCancellation = true;
		}

		internal DebuggerState State { get { return _state; } }

		/// <summary>
		/// Execute Python Code. Can run with debug or without debug flag. If the code have any exception, 
		/// the corresponding event is raised.
		/// SyntaxError or generic exception
		/// </summary>
		/// <param name="code">python code</param>
		/// <param name="debug">Debug mode active or not</param>
		public void Execute(String code, bool debug)
		{
			// Only one run at a time: a call made while the worker is still polling is ignored.
			if (bgWorker.IsBusy)
				return;

			_debug = debug;
			executing = false;
			reportExecutionStart = false;
			// Each mode uses its own worker handlers: debug mode turns paused frames into history,
			// while plain mode only forwards output and errors.
			if (_debug)
			{
				bgWorker.DoWork += new DoWorkEventHandler(bgWorker_DoWork);
				bgWorker.ProgressChanged += new ProgressChangedEventHandler(bgWorker_ProgressChanged);
			}
			else
			{
				bgWorker.DoWork += new DoWorkEventHandler(bgWorker_Exe_DoWork);
				bgWorker.ProgressChanged +=new ProgressChangedEventHandler(bgWorker_Exe_ProgressChanged);
			}

			if (Encoder != null)
			{
				Encoder.Destroy();
			}

			Encoder = new Encoder();
			_code = code;
			_out = new StringWriter();
			_thread = new Thread(runThread);
			_thread.SetApartmentState(ApartmentState.STA);
			// In plain mode the Python thread is a foreground thread, so a script that is still
			// running keeps the process alive.
			_thread.IsBackground = _debug;
			_state = DebuggerState.Executing;
			_thread.Start();
			bgWorker.RunWorkerAsync();
		}

		/// <summary>
		/// This will shutdown ScriptEngine, and terminate python thread.
		/// Exposed API for sound and timer is shutdown
		/// </summary>
		public void Stop()
		{
			_frame = null;
			_engine.Runtime.Shutdown();
			bgWorker.CancelAsync();
			if (_thread != null)
			{
				_thread.Abort();
			}
			// Releases a trace callback that may be blocked waiting for Step.
			resetEvent.Set();
			// Scans the script's variables to stop Timer objects and rewind Sound objects the
			// script created.
			foreach (var var in _scope.GetItems())
			{
				if (var.Value is CyraTec.PyDesk.Lib.Timer)
					((CyraTec.PyDesk.Lib.Timer)var.Value).stop();
				else if (var.Value is CyraTec.PyDesk.Lib.Sound)
					((CyraTec.PyDesk.Lib.Sound)var.Value).rewind();
			}
			
		}
		
		/// <summary>
		/// Only works in debug mode - complete one statement. 
		/// The state have to be WaitingSignal to run this function.
		/// </summary>
		public void Step() { resetEvent.Set(); }

		/// <summary>
		/// Starts signalled. catchTraces resets it before waiting, and Step or Stop sets it again
		/// to let the Python thread go on.
		/// </summary>
		static ManualResetEvent resetEvent = new ManualResetEvent(true);
		ScriptScope _scope;
		StringWriter _out;
		BackgroundWorker bgWorker;

		//These Variables are used for debug mode. It helps us to create appropriate history
		string _code;
		Exception _excep;
		DebugEvent _event;
		String _result;
		object _payLoad;
		TraceBackFrame _frame;

		/// <summary>
		/// executing becomes true at the first traced step of the user's code, and
		/// reportExecutionStart then asks ReportOutput to raise ExecutionStart once.
		/// </summary>
		bool executing;
		bool reportExecutionStart;
		/// <summary>
		/// The last output text sent through OutputChanged, used to skip ticks where nothing
		/// changed.
		/// </summary>
		string _lastScreen;

		//Called in a new thread (have to be Shutdown using Engine.Runtime.Shutdown()
		void runThread()
		{
			try
			{
				// Both .NET Console writes and the Python runtime's output end up in _out, which
				// ReportOutput reads under a lock.
				System.Console.SetOut(_out);
				// The runtime prints bytes to this stream, which hands them on to _out. They are
				// encoded as the runtime's output encoding was when the engine was made.
				Encoding encoding = _engine.Runtime.IO.OutputEncoding;
				_engine.Runtime.IO.SetOutput(new TextWriterStream(_out, encoding), encoding);
				Python.SetTrace(_engine, catchTraces);
				_scope = _engine.CreateScope();
				// KEY_MAP is a global that the script can use without importing it.
				_scope.SetVariable("KEY_MAP", new CyraTec.PyDesk.Lib.KeyMap());
				_engine.Execute(_code, _scope);
				// Output is line-buffered: a last print without a newline is still delivered.
				_engine.Operations.Invoke(_engine.Operations.GetMember(_engine.GetSysModule().GetVariable("stdout"), "flush"));
			}
			catch (ThreadAbortException) { }
			catch(Microsoft.Scripting.SyntaxErrorException ex)
			{
				// Syntax errors are kept in both modes, other exceptions only in plain mode; in
				// debug mode the trace callback's exception event reports them.
				_excep = ex;
				
			}
			catch (Exception ex) { if(!_debug) _excep = ex; }
			_state = DebuggerState.Exit;
		}

		TracebackDelegate catchTraces(TraceBackFrame frame, String result, object payload)
		{
			// Frames outside the executed source, whose filename is <string>, and class bodies,
			// whose locals include __module__, are passed over without pausing or recording.
			// Tracing still continues into the functions they call.
			if (frame.f_code.co_filename != "<string>" || frame.f_code.co_varnames.Contains("__module__"))
			{
				return new TracebackDelegate(catchTraces);
			}

			if (!executing)
			{
				reportExecutionStart = true;
				executing = true;
			}

			_frame = frame;
			_result = result;
			_payLoad = payload;
			if (_debug)
			{
				// Reset comes before setting WaitingInvoke, so the worker can only move to
				// WaitingSignal once the wait is armed, and a Step from the UI cannot be cleared
				// before it takes effect.
				resetEvent.Reset();
				_state = DebuggerState.WaitingInvoke;
				resetEvent.WaitOne();
			}
			return new TracebackDelegate(catchTraces);
		}

		void Invoke(DebugEvent evnt)
		{
			var trace = new Data.VisualizationTrace();
			// When a function returns, its return value is added to its locals as _return__ so it
			// shows with the frame. Module-level returns are skipped.
			if (evnt == DebugEvent.Return && _frame.f_code.co_name != "<module>")
				((PythonDictionary)_frame.f_locals).Add(new KeyValuePair<object, object>("_return__", _payLoad));

			List<Data.DebuggerFrame> frames;
			Dictionary<string, Data.HeapObject> heap;
			Utils.ExtractFrameInfo(_frame, out frames, out heap);
			trace.Stack = frames;
			trace.Heap = heap;
			trace.Event = evnt;
			trace.LineNo = (int)_frame.f_lineno;


			// Incremented before adding, so afterwards CurrentPoint equals DebugHistoy.Count and
			// points at this trace.
			App.Session.CurrentPoint += 1;
			App.Session.DebugHistoy.Add(trace);

			if(DebuggerStep!=null)
				DebuggerStep(null, new DebuggerEventArgs() { Traces = trace});
		 }

		void bgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			ReportOutput();
			if (_state == DebuggerState.Exit && ThreadExit != null)
			{
				ThreadExit(null, null);
			}
			if (_excep != null)
			{
				SyntaxErrorException syntaxEx = _excep as SyntaxErrorException;
				if (syntaxEx != null)
				{
					if (SyntaxError != null)
						SyntaxError(null, new SyntaxErrorEventArgs(syntaxEx));
				}
				else
				{
					if (UnhandledException != null)
						UnhandledException(null, new ExceptionEventArgs(_engine.GetService<ExceptionOperations>().FormatException(_excep)));
				}
				_excep = null;
			}
			if (_frame != null)
			{
				// The trace callback gives the event as text. A case-insensitive parse maps "line"
				// to DebugEvent.Line, and anything it does not recognise becomes Unknown, which
				// records nothing.
				if (!Enum.TryParse(_result, true, out _event))
					_event = DebugEvent.Unknown;
				switch (_event)
				{
					case DebugEvent.Call:
					case DebugEvent.Return:
					case DebugEvent.Line:
						Invoke(_event);
						break;
					case DebugEvent.Exception:
						if (UnhandledException != null)
						{
							try
							{
								var operations = _engine.GetService<ExceptionOperations>();
								// The payload is a tuple whose second item is the Python exception
								// object, and its clsException is the .NET exception that gets
								// formatted. Any failure on the way is ignored.
								var exception = (((_payLoad as PythonTuple).ToList())[1] as PythonExceptions.BaseException).clsException;
								UnhandledException(null, new ExceptionEventArgs(operations.FormatException(exception)));
							}
							catch (Exception) { }
						}
						break;
				}
				// Cleared so that the next tick does not record the same paused frame again.
				_frame = null;
				_result = null;
				_payLoad = null;
			}
			// On cancellation the handlers that Execute added are removed, so the next Execute can
			// add its own set.
			if (bgWorker.CancellationPending)
			{
				bgWorker.DoWork -= new DoWorkEventHandler(bgWorker_DoWork);
				bgWorker.ProgressChanged -= new ProgressChangedEventHandler(bgWorker_ProgressChanged);
			}
		}

		void bgWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			while (!bgWorker.CancellationPending)
			{
				// A frame is paused and waiting, so the state becomes WaitingSignal, which
				// Session.Next checks before calling Step.
				if (_state == DebuggerState.WaitingInvoke)
					_state = DebuggerState.WaitingSignal;
				else
					Thread.Sleep(100);
				bgWorker.ReportProgress(0);
			}
			bgWorker.ReportProgress(1);
		}

		void bgWorker_Exe_DoWork(object sender, DoWorkEventArgs e)
		{
			while (!bgWorker.CancellationPending)
			{
				bgWorker.ReportProgress(0);
				Thread.Sleep(100);
			}
			bgWorker.ReportProgress(1);
		}

		/// <summary>
		/// The plain-mode tick does the same exit and error reporting as debug mode, then reads
		/// output, with no frame handling.
		/// </summary>
		void bgWorker_Exe_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			if (_state == DebuggerState.Exit && ThreadExit != null)
			{
				ThreadExit(null, null);
			}
			if (_excep != null)
			{
				SyntaxErrorException syntaxEx = _excep as SyntaxErrorException;
				if (syntaxEx != null)
				{
					if (SyntaxError != null)
						SyntaxError(null, new SyntaxErrorEventArgs(syntaxEx));
				}
				else
				{
					if (UnhandledException != null)
						UnhandledException(null, new ExceptionEventArgs(_engine.GetService<ExceptionOperations>().FormatException(_excep)));
				}
				_excep = null;
			}
			ReportOutput();
			if (bgWorker.CancellationPending)
			{
				bgWorker.DoWork -= new DoWorkEventHandler(bgWorker_Exe_DoWork);
				bgWorker.ProgressChanged -= new ProgressChangedEventHandler(bgWorker_Exe_ProgressChanged);
			}
		}

		private void ReportOutput()
		{
			// Raises ExecutionStart once per run, then passes on the whole output text (not just
			// new lines) whenever it has changed.
			if (reportExecutionStart)
			{
				if (ExecutionStart != null)
					ExecutionStart(null, null);
				reportExecutionStart = false;
			}

			string screen;
			lock (_out)
				screen = _out.GetStringBuilder().ToString();
			if (screen != _lastScreen)
			{
				_lastScreen = screen;
				if (OutputChanged != null)
					OutputChanged(null, new OutputEventArgs() { Output = screen });
			}
		}
	}
}
