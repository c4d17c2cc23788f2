namespace ImageProcessing
{
using System.Diagnostics;

/// <summary>
/// Debug Tracer class.
/// </summary>
public class ImageProcessingDebugTracer
{
	/// <summary>
	/// Trace diversion port.
	/// </summary>
	/// <value> the trace output port to divert to.</value>
	public static IDebugTraceDiversion TraceDiversion
	{
		set
		{
			s_TraceOut = value;
		}
	}

	/// <summary>
	/// Trace output.
	/// </summary>
	///<param name="Text"> Text to trace.</param>
	public static void Trace ( string Text )
	{
		if ( s_TraceOut == null )
		{
			// With no diversion set, output goes to the standard trace listeners.
			System.Diagnostics.Trace.WriteLine ( Text );
		}
		else
		{
			s_TraceOut.Trace(Text);
		}
	}

	private static IDebugTraceDiversion s_TraceOut = null;
};
}
