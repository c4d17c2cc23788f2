namespace ResourceLibrary
{
	/// <summary>
	/// Names of the chart control's own strings. The strings ship embedded in this assembly as
	/// the resources "ResourceLibrary.ChartRes" (ChartRes.resx), so a ResourceManager built on
	/// this type reads them. The names are constants so that attributes can take them.
	/// </summary>
	public class ChartRes
	{
		#region string names
		/// <summary>Toolbox category of the chart graphics objects</summary>
		public const string msToolBoxCat = "msToolBoxCat";
		/// <summary>Toolbox name of the composite graphics object</summary>
		public const string msCompositeItem = "msCompositeItem";
		/// <summary>Toolbox tool tip of the composite graphics object</summary>
		public const string msCompositeItemTT = "msCompositeItemTT";
		#endregion
	}
}
