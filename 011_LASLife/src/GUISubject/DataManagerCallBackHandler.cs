using System;
using System.Collections;
using CommonDataStructures;
using TaldeVel;

namespace GUISubject
{
	/// <summary>
	/// Receives the change reports of the data container and passes each one on to the
	/// application as a PostMessage_DataContainerChange, which the experiment manager, the viewers
	/// and the commands listen to.
	/// </summary>
	internal class DataManagerCallBackHandler : IDisposable
	{
		#region Private Fields

		private DataContainerClient m_DataContainer;

		#endregion // Private Fields
		#region Construction

		/// <summary>
		/// Registers as the receiver of the change reports of the logged-on container.
		/// </summary>
		public DataManagerCallBackHandler(DataContainerClient DataContainer)
		{
			m_DataContainer = DataContainer;
			m_DataContainer.SetChangeCallback(new DMChangeCallback(OnChange));
		}

		/// <summary>
		/// Stops the change reports.
		/// </summary>
		public void Dispose()
		{
			if (m_DataContainer != null)
			{
				m_DataContainer.SetChangeCallback(null);
				m_DataContainer = null;
			}
		}

		#endregion // Construction
		#region Private Methods

		/// <summary>
		/// The keys of the table are the IDs of the changed elements.
		/// </summary>
		private void OnChange(Hashtable ChangedElementIDs)
		{
			new PostMessage_DataContainerChange(ChangedElementIDs).Fire();
		}

		#endregion // Private Methods
	}
}
