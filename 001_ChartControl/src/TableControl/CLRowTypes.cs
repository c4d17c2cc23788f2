using System;
using System.Windows.Forms;
using TableControl.Items;

namespace TableControl
{
	/// <summary>
	/// defines the style of the lines in the grid, which seperates columns or rows
	/// </summary>
	[Flags]
	public enum GridStyle 
	{
		eNone		= 0,
		eHorizontal = 1,
		eVertical	= 2,
		eAll        = 0xFFFF
	}
	/// <summary>
	/// Defines the different possible visual styles of the table
	/// </summary>
	public enum TableControlStyles
	{
		Normal		= 0,
		SuperFlat	= 1,
		XP		= 2
	}
	/// <summary>
	/// defines the style of the lines in the grid
	/// </summary>
	public enum GridLinesStyles
	{
		gridNone	= 0,
		gridDashed	= 1,
		gridSolid	= 2
	}
}
