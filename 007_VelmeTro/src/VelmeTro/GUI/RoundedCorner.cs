using System;

namespace VelmeTro.GUI
{
	/// <summary>
	/// The corners of a control or shape that are drawn rounded. Each single corner is one bit, so
	/// two corners joined with | give the side they share (TopLeft | TopRight is Top).
	/// </summary>
	[Flags]
	public enum RoundedCorner
	{
		None		= 0x0,
		TopLeft		= 0x1,
		TopRight	= 0x2,
		BottomLeft	= 0x4,
		BottomRight	= 0x8,
		Top			= TopLeft | TopRight,
		Bottom		= BottomLeft | BottomRight,
		Left		= TopLeft | BottomLeft,
		Right		= TopRight | BottomRight,
		All			= Top | Bottom,
		// Other spellings of the corner sets above.
		NONE		= None,
		NoRoundedCorners = None,
		DisableCorner = None,
		Custom		= None,
		UpperLeft	= TopLeft,
		CornerLeftTop = TopLeft,
		UpperRight	= TopRight,
		Bl			= BottomLeft,
		CornerBottomLeft = BottomLeft,
		Corner_BottomLeft = BottomLeft,
		LeftBottom	= BottomLeft,
		RoundedLB	= BottomLeft,
		SouthWest	= BottomLeft,
		DownRight	= BottomRight,
		RightBottom	= BottomRight,
		eClipBottomRight = BottomRight,
		Upper		= Top,
		TOP_LEFT_RIGHT = Top,
		cOnlyRoundTopCorners = Top,
		Tab			= Top,
		BOTTOM_LEFT_RIGHT = Bottom,
		BOTTOM_LEFT_BOTTOM_RIGHT = Bottom,
		TopSquare	= Bottom,
		AllRight	= Right,
		TopLeftBottomRight = TopLeft | BottomRight,
		topleft_lowright = TopLeft | BottomRight,
		Diag_Losung	= TopLeft | BottomRight,
		BottomLeft_TopRight = BottomLeft | TopRight,
		ALL			= All,
		ALL_CORNERS	= All,
		AllCorners	= All,
		CornerAll	= All,
		gl_cornerAll = All,
		Top_TopRight_BottomLeft_BottomRight = All,
		TOP_TO_BOTTOM = All,
		RoundedLeftRight = All,
		BothCorners	= All,
		Around		= All,
		Surrounded	= All,
		Round		= All,
		Rounded		= All,
		Circular	= All,
		Center		= All,
		Normal		= All,
		Button		= All,
		Medium		= All,
		Small		= All,
		Radius8		= All,
		Round3		= All,
		Corner56	= All
	}
}
