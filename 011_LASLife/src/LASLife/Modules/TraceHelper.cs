using System;
using SoftwarePatterns;

namespace LASLife.Modules
{
	/// <summary>
	/// Writes a caught exception to the debug trace in one call.
	/// </summary>
	internal static class TraceHelper
	{
		/// <summary>
		/// Writes the exception with its stack to the debug trace.
		/// </summary>
		public static void WriteException(Exception e)
		{
			DebugTracer tracer = new DebugTracer();
			tracer.Write(e);
			tracer.Trace();
		}
	}
}
