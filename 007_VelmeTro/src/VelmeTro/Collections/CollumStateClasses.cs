namespace VelmeTro.Collections
{
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for ColumnStates.
	/// </summary>
	public enum ColumnStates
	{
		/// <summary>
		/// Numeric values are fixed explicitly, so code that stores or compares the numbers keeps
		/// working when members are added.
		/// </summary>
		csNone = 0,
		csPressed = 1,
		csHot = 2,
		csSelected = 3
	}

	/// <summary>
 /// Summary description for EnumThumbnailCollectionAction.
	/// </summary>
	public enum EnumThumbnailCollectionAction
	{
		/// <summary>
		/// Kind of change made to a thumbnail collection, either a range or a single position,
		/// added or removed.
		/// </summary>
		NoAction 	    = (int)0,
		ActionRemovedRange  = (int)1,
		ActionAddedRange    = (int)2,
		ActionRemovedAtPos  = (int)3,
		ActionAddedAtPos    = (int)4
	}
}
