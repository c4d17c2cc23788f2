namespace GUISubject
{
	/// <summary>
	/// One module that the current scan mode shows on the acquisition page; lists of these are
	/// the values of GUISubjectNode.AquisitionMode and AquisitionModeWF.
	/// </summary>
	public class ScanModeParameter
	{
		/// <summary>
		/// Name of the module, as the GUI definition registers it ("ModuleXYScan").
		/// </summary>
		public string ModuleID = "";

		/// <summary>
		/// Whether the module is switched on in the scan mode.
		/// </summary>
		public bool CheckState = false;
	}
}
