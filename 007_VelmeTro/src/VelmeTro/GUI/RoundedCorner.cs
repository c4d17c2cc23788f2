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
		All			= Top | Bottom
	}
}
