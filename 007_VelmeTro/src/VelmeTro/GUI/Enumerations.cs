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
		Sizable,
		/// <summary>Thumbnails as large as the gallery's image size, like Sizable.</summary>
		Size3 = Sizable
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

namespace VelmeTro.GUI
{
	/// <summary>
	/// The unit the ticks of a ruler are spaced in.
	/// </summary>
	public enum GUIUnit
	{
		Pixel,
		Millimeter,
		Centimeter,
		Inch,
		/// <summary>Twenty ticks over the whole length; a scale up to 1 is labelled in percent.</summary>
		Percent
	}
}
