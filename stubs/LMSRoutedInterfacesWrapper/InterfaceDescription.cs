// Stands in for the interface description of the maker's routed-interfaces library (outside code
// that cannot be had): names one interface that another program publishes.
namespace LMSRoutedInterfacesWrapper
{
	/// <summary>
	/// Describes an interface that another program publishes.
	/// </summary>
	public class InterfaceDescription
	{
		#region Fields

		private string m_Description;

		#endregion Fields

		#region Construction

		public InterfaceDescription(string Description)
		{
			m_Description = Description;
		}

		#endregion Construction

		#region Properties

		/// <summary>
		/// The name under which the interface is published.
		/// </summary>
		public string Description
		{
			get { return m_Description; }
		}

		#endregion Properties
	}
}
