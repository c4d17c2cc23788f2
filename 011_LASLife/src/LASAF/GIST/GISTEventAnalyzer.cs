using TaldeVel;
using GUISubject;
using SoftwarePatterns;
using CommonDataStructures.ROIs;

using GUILogic;

namespace LASAF.GIST
{
	/// <summary>
	/// Retrieves the analysed GIST event values of an event list element
	/// for a given frame
	/// </summary>
	public class GISTEventAnalyzer
	{
		/// <param name="lastFoundFramePos">Set to the frame whose events were found last.</param>
		public static double[] AnalyseGISTEvents(int eventsElementID, int frame, ref ulong lastFoundFramePos)
		{
			//Get result object
			DMGISTEventList events = null;

			//Get result object
			if (eventsElementID > 0) 
			{
				try 
				{
					//Get element
					DMObject obj = DataManager.GetElementWithoutException(eventsElementID);

					//We need an event list
					events = obj as DMGISTEventList;
					// A non event list element is disposed here as it is not returned.
					if ((obj!=null) && (events==null))  
					{
						obj.Dispose();
					}
				} 
				catch (DMException dme) 
				{
					DebugTracer Tracer = new DebugTracer();
					Tracer.Write(dme);
					Tracer.Trace();
				}
			}

			//cannot do anything without gistevents
			if (events == null) 
			{
				// Returns null for a non positive ID, a missing element or an element of another
				// type.
				return null;
			}

			double[] found = events.GetAnalyseGISTEvents((ulong)frame).ToArray();
			if (found.Length > 0)
			{
				lastFoundFramePos = (ulong)frame;
			}
			return found;
		}
	}
}
