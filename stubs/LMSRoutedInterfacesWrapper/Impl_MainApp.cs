// Stands in for the published main application of the maker's routed-interfaces library (outside
// code that cannot be had): it makes the program reachable by name through .NET remoting.
using System;
using System.Runtime.Remoting;

namespace LMSRoutedInterfacesWrapper
{
	/// <summary>
	/// Publishes the main application under its name for the routed interfaces: after Connect
	/// the object is reachable through .NET remoting at the URI Name and passes every call on to
	/// the main application; Dispose withdraws it.
	/// </summary>
	public class Impl_MainApp : MarshalByRefObject, IMainApp, IDisposable
	{
		#region Fields

		private IMainApp m_MainApp;
		private string m_Name;
		private bool m_bConnected;

		#endregion Fields

		#region Construction

		public Impl_MainApp(IMainApp MainApp, string Name)
		{
			m_MainApp = MainApp;
			m_Name = Name;
		}

		#endregion Construction

		#region Methods

		/// <summary>
		/// Publishes this object under the name; a second call does nothing.
		/// </summary>
		public void Connect()
		{
			if (!m_bConnected)
			{
				RemotingServices.Marshal(this, m_Name);
				m_bConnected = true;
			}
		}

		/// <summary>
		/// Withdraws the published object.
		/// </summary>
		public void Dispose()
		{
			if (m_bConnected)
			{
				RemotingServices.Disconnect(this);
				m_bConnected = false;
			}
		}

		/// <summary>
		/// Published for as long as the application runs.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		public string GetNodeInfo(int DCElementID)
		{
			return m_MainApp.GetNodeInfo(DCElementID);
		}

		public bool ShowHelp(string Nav, int HNav)
		{
			return m_MainApp.ShowHelp(Nav, HNav);
		}

		#endregion Methods
	}
}
