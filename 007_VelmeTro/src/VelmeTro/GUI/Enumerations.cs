namespace VelmeTro.GUI
{
	/// <summary>
	/// The preset sizes of a thumbnail; Sizable follows the control's own size.
	/// </summary>
	public enum ThumbnailSize
	{
		Large,
		Normal,
		Small,
		Mini,
		Sizable
	}

	/// <summary>
	/// The look of a rotary knob.
	/// </summary>
	public enum KnobDesign
	{
		Black,
		AgateGray,
		Sharp
	}
}

namespace VelmeTro.SubControls
{
	/// <summary>
	/// The direction a column was last sorted in.
	/// </summary>
	public enum SortDirections
	{
		Undefined,
		LMSSORT_ASCENDING,
		LMSSORT_DESCENDING
	}
}

namespace VelmeTro.GUI
{
	/// <summary>
	/// Raised by a control whose value changed.
	/// </summary>
	public delegate void ValueChangedEventHandler(object sender);
}
