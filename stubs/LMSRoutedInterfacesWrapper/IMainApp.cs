// Stands in for the main application's interface of the maker's routed-interfaces library (outside
// code that cannot be had): what the program offers to the other programs linked with it.
namespace LMSRoutedInterfacesWrapper
{
	/// <summary>
	/// What the main application offers to the routed interfaces (the clients outside the main
	/// window): a short description of a data container element and the help.
	/// </summary>
	public interface IMainApp
	{
		/// <summary>
		/// One-line description of the data container element; empty for an unknown ID.
		/// </summary>
		string GetNodeInfo(int DCElementID);

		/// <summary>
		/// Shows the help page Nav with the navigation HNav.
		/// </summary>
		bool ShowHelp(string Nav, int HNav);
	}
}
