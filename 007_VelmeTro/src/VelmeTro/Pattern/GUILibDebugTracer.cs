namespace VelmeTro.Pattern
{
	/// <summary>
	/// Receives the trace output of the GUI library when the application diverts it.
	/// </summary>
	public interface IDebugTraceDiversion
	{
		void Trace(string TranceString);
	}

	/// <summary>
	/// Debug tracer of the GUI library: its text goes to the diversion the application sets, or
	/// to the standard trace listeners while none is set.
	/// </summary>
	public class GUILibDebugTracer
	{
		private static IDebugTraceDiversion s_TraceOut = null;

		/// <summary>
		/// The trace output port to divert to.
		/// </summary>
		public static IDebugTraceDiversion TraceDiversion
		{
			set { s_TraceOut = value; }
		}

		/// <summary>
		/// Traces the text.
		/// </summary>
		public static void Trace(string Text)
		{
			if (s_TraceOut == null)
				System.Diagnostics.Trace.WriteLine(Text);
			else
				s_TraceOut.Trace(Text);
		}
	}
}
