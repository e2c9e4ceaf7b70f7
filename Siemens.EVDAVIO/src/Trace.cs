/*
 * Static wrapper whose every member forwards to System.Diagnostics.Trace, so its settings and
 * output go to the same listeners.
 */
using System;
using System.Diagnostics;

namespace Siemens.EVDAVIO
{
	/// <summary>
	///   Trace output of the programs; hands on to System.Diagnostics.Trace
	/// </summary>
	public static class Trace
	{
		/// <summary>
		/// Returns the shared listener collection, so a listener added here also receives
		/// System.Diagnostics.Trace output.
		/// </summary>
		public static TraceListenerCollection Listeners
		{
			get { return System.Diagnostics.Trace.Listeners; }
		}

		public static bool AutoFlush
		{
			get { return System.Diagnostics.Trace.AutoFlush; }
			set { System.Diagnostics.Trace.AutoFlush = value; }
		}

		public static int IndentSize
		{
			get { return System.Diagnostics.Trace.IndentSize; }
			set { System.Diagnostics.Trace.IndentSize = value; }
		}

		public static void WriteLine(string message)
		{
			System.Diagnostics.Trace.WriteLine(message);
		}

		public static void WriteLine(string message, string category)
		{
			System.Diagnostics.Trace.WriteLine(message, category);
		}

		public static void WriteLineIf(bool condition, string message)
		{
			System.Diagnostics.Trace.WriteLineIf(condition, message);
		}

		/// <summary>
		/// Callers pass a switch level as condition; the message string is built before the call
		/// even when nothing is written.
		/// </summary>
		public static void WriteLineIf(bool condition, string message, string category)
		{
			System.Diagnostics.Trace.WriteLineIf(condition, message, category);
		}
	}
}
