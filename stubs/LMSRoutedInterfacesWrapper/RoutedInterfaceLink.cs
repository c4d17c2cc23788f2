// Stands in for the routing of the maker's routed-interfaces library (outside code that cannot be
// had): an interface that another program publishes is reached through .NET remoting over IPC, at
// the port and object named after the interface's description. A program that does not run (or is
// not installed) publishes nothing, so nothing answers under its description.
using System;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Text;

namespace LMSRoutedInterfacesWrapper
{
	/// <summary>
	/// Finds the interfaces that other programs publish.
	/// </summary>
	internal static class RoutedInterfaceLink
	{
		#region Fields

		private static readonly object m_Lock = new object();

		#endregion Fields

		#region Methods

		/// <summary>
		/// Returns the interface T that another program publishes under the description, or null
		/// when no program answers under it.
		/// </summary>
		internal static T Find<T>(string Description) where T : class
		{
			RegisterClientChannel();
			string sName = GetPortName(Description);
			T Link = (T)Activator.GetObject(typeof(T), "ipc://" + sName + "/" + sName);
			try
			{
				// The proxy reaches the other program only with its first call, which fails when
				// no program publishes the interface.
				((MarshalByRefObject)(object)Link).GetLifetimeService();
				return Link;
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// The IPC port (and object) name of a description: its letters and digits, every other
		/// character as '_'.
		/// </summary>
		internal static string GetPortName(string Description)
		{
			StringBuilder Name = new StringBuilder(Description.Length);
			foreach (char c in Description)
			{
				Name.Append(char.IsLetterOrDigit(c) ? c : '_');
			}
			return Name.ToString();
		}

		/// <summary>
		/// Registers the IPC client channel once per process.
		/// </summary>
		private static void RegisterClientChannel()
		{
			lock (m_Lock)
			{
				IpcClientChannel Channel = new IpcClientChannel();
				if (ChannelServices.GetChannel(Channel.ChannelName) == null)
				{
					ChannelServices.RegisterChannel(Channel, false);
				}
			}
		}

		#endregion Methods
	}
}
