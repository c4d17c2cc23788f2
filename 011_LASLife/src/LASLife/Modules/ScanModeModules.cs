namespace LASLife.Modules
{
	/// <summary>
	/// Ties one scan mode letter to the module that shows its settings; ModuleScanMode keeps a
	/// list of these.
	/// </summary>
	public class ScanModeModules
	{
		/// <summary>
		/// Letter(s) of the scan mode ("x", "z", "λ", "Λλ").
		/// </summary>
		public string ScanMode = "";

		/// <summary>
		/// Name of the module the scan mode shows ("ModuleXYScan").
		/// </summary>
		public string ModuleID = "";
	}
}
