// Stands in for the GIST interface of the maker's routed-interfaces library (outside code that
// cannot be had): the link to the GIST calculation program GSD.exe, which publishes IGIST. When
// GSD.exe does not run (it is not installed here), no GIST interface is published: the list of
// GIST interfaces is empty and Connect fails, as the link answers without the program.
using System;
using System.Collections.Generic;

namespace LMSRoutedInterfacesWrapper
{
	/// <summary>
	/// What the GIST calculation program publishes.
	/// </summary>
	public interface IGIST
	{
		ulong Version();

		void Process(uint EventListID, uint ImageID, ulong StartFrame, ulong EndFrame, double Threshold,
			double CameraGain, double HighresPixelSizeNM, double DetectionOption, bool bDetectionOption);

		uint GetSubjectElementID();

		void LoadImageAhead(uint ImageID);

		void StopCalculation();
	}

	/// <summary>
	/// Client side of the GIST interface: passes the calls on to the GIST calculation program.
	/// </summary>
	public class Interface_GIST : IDisposable
	{
		#region Fields

		private static readonly string m_sGISTInterfacesName = "DLL_GIST";

		private string m_Description;
		private IGIST m_GIST;

		#endregion Fields

		#region Construction

		/// <summary>
		/// The interface published under the description; Connect reaches it.
		/// </summary>
		public Interface_GIST(string Description)
		{
			m_Description = Description;
		}

		#endregion Construction

		#region Static methods

		/// <summary>
		/// The name under which the GIST calculation program publishes its interface.
		/// </summary>
		public static string GetGISTInterfacesName()
		{
			return m_sGISTInterfacesName;
		}

		/// <summary>
		/// The GIST interfaces that are published now: the GIST interface while the GIST
		/// calculation program answers, else none.
		/// </summary>
		public static List<InterfaceDescription> GetGISTInterfaces()
		{
			List<InterfaceDescription> Interfaces = new List<InterfaceDescription>();
			if (RoutedInterfaceLink.Find<IGIST>(m_sGISTInterfacesName) != null)
			{
				Interfaces.Add(new InterfaceDescription(m_sGISTInterfacesName));
			}
			return Interfaces;
		}

		#endregion Static methods

		#region Methods

		/// <summary>
		/// Reaches the published interface; false when no program answers under the description.
		/// </summary>
		public bool Connect()
		{
			m_GIST = RoutedInterfaceLink.Find<IGIST>(m_Description);
			return m_GIST != null;
		}

		/// <summary>
		/// Releases the link.
		/// </summary>
		public void Dispose()
		{
			m_GIST = null;
		}

		/// <summary>
		/// The version of the GIST calculation program.
		/// </summary>
		public void Version(out ulong Version)
		{
			Version = Link.Version();
		}

		/// <summary>
		/// Queues the detection of the events of the frames StartFrame to EndFrame (both included)
		/// of the image into the event list; DetectionOption and bDetectionOption are further
		/// detection settings, handed on unchanged. An event list ID of 0 tells that the list of
		/// commands is complete.
		/// </summary>
		public void Process(uint EventListID, uint ImageID, ulong StartFrame, ulong EndFrame, double Threshold,
			double CameraGain, double HighresPixelSizeNM, double DetectionOption, bool bDetectionOption)
		{
			Link.Process(EventListID, ImageID, StartFrame, EndFrame, Threshold, CameraGain, HighresPixelSizeNM,
				DetectionOption, bDetectionOption);
		}

		/// <summary>
		/// The ID of the data container element in which the program keeps the state of its
		/// processing (see Impl_GISTStatus).
		/// </summary>
		public void GetSubjectElementID(out uint ElementID)
		{
			ElementID = Link.GetSubjectElementID();
		}

		/// <summary>
		/// Lets the program load the image ahead; ID 0 empties its loading queue.
		/// </summary>
		public void LoadImageAhead(uint ImageID)
		{
			Link.LoadImageAhead(ImageID);
		}

		/// <summary>
		/// Cancels every queued calculation.
		/// </summary>
		public void StopCalculation()
		{
			Link.StopCalculation();
		}

		#endregion Methods

		#region Private properties

		/// <summary>
		/// The connected interface.
		/// </summary>
		private IGIST Link
		{
			get
			{
				if (m_GIST == null)
				{
					throw new InvalidOperationException("The interface " + m_Description + " is not connected.");
				}
				return m_GIST;
			}
		}

		#endregion Private properties
	}
}
