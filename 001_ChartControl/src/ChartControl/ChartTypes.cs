using System;

namespace ChartControl
{
	/// <summary>
	/// Mausaktionen-Typen
	/// </summary>
	public enum EMouseAction
	{
		eMouseDown = 0,
		eMouseMove = 1,
		eMouseUp = 2
	}


	/// <summary>
	/// verschiedene moegliche Tools
	/// </summary>
	[Flags]
	public enum EChartTools
	{
		eNone   = 0,
		eRange  = 1,

		eZoom	= 2,
		eCross	= 4
	}

	/// <summary>
	/// verschiedene moegliche Zoom-States
	/// </summary>
	[Flags]
	public enum EChartZoom 
	{
		eNone	= 0,
		eZoom_x = 1, 
		eZoom_y = 2, 
		eZoom_z = 4,
		/// <summary>
		/// eZoomAll is 7, the three axis flags together.
		/// </summary>
		eZoomAll   = ( eZoom_x | eZoom_y | eZoom_z )
	}

	/// <summary>
	/// verschiedene Möglichkeiten des Autoscaling sind:
	/// </summary>
	[Flags]
	public enum EAutoScalingType
	{
		eNone	= 0,
		eAuto_x = 1, 
		eAuto_y = 2, 
		eAuto_z = 4,
		/// <summary>
		/// The axes keep the range that was set and widen only as far as needed to show values
		/// outside it.
		/// </summary>
		OutOfRangeValues = 8,
		/// <summary>
		/// e_all sets all 16 low bits, so it also contains every axis flag.
		/// </summary>
		e_all = 0xFFFF
	}

	/// <summary>
	/// verschiedene Möglichkeiten des ScalingTyps sind:
	/// </summary>
	public enum EScalingType
    {
        eNormal = 0,
        eLog = 1
    }


	/// <summary>
	/// verschiedene Möglichkeiten des Achsenformats sind:
	/// </summary>
	public enum EAxisFormat
	{
		eNormal,
		eScientific
	}
}
