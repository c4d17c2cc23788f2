using System;
using TaldeVel;

namespace CommonDataStructures.LUTs
{
	/// <summary>
	/// How one channel of an image is shown: its LUT and the part of the channel's range that the
	/// LUT spans, as fractions of the channel's maximum (0..1).
	/// </summary>
	public class LUTSetting
	{
		private string m_ImageLUT;
		private double m_ScaleMin;
		private double m_ScaleMax;
		private string m_ScaleUnit;
		private double m_Gamma = 1.0;
		private double m_RangeBegin = 0.0;
		private double m_RangeEnd = 1.0;
		private bool m_Lock = false;
		private bool m_UseBackgroundLUT = false;

		/// <summary>
		/// Starts with no LUT over the whole range, gamma 1.
		/// </summary>
		public LUTSetting()
		{
			m_ImageLUT = string.Empty;
			m_ScaleUnit = string.Empty;
		}

		/// <summary>
		/// Starts with the channel's LUT over the channel's whole range.
		/// </summary>
		public LUTSetting(DMChannelDescription ChannelDescription)
		{
			m_ImageLUT = ChannelDescription.LUTName;
			m_ScaleMin = ChannelDescription.Min;
			m_ScaleMax = ChannelDescription.Max;
			m_ScaleUnit = ChannelDescription.Unit;
		}

		/// <summary>
		/// Name of the LUT, as LUTRepository.GetLUT takes it.
		/// </summary>
		public string ImageLUT
		{
			get { return m_ImageLUT; }
			set { m_ImageLUT = value; }
		}

		/// <summary>
		/// Physical value of the channel's lowest level.
		/// </summary>
		public double ScaleMin
		{
			get { return m_ScaleMin; }
			set { m_ScaleMin = value; }
		}

		/// <summary>
		/// Unit of ScaleMin and ScaleMax.
		/// </summary>
		public string ScaleUnit
		{
			get { return m_ScaleUnit; }
			set { m_ScaleUnit = value; }
		}

		/// <summary>
		/// Gamma of the LUT between RangeBegin and RangeEnd; 1 is linear.
		/// </summary>
		public double Gamma
		{
			get { return m_Gamma; }
			set { m_Gamma = value; }
		}

		/// <summary>
		/// Physical value of the channel's full scale; RangeBegin and RangeEnd are fractions of it.
		/// </summary>
		public double ScaleMax
		{
			get { return m_ScaleMax; }
			set { m_ScaleMax = value; }
		}

		public double RangeBegin
		{
			get { return m_RangeBegin; }
			set { m_RangeBegin = value; }
		}

		public double RangeEnd
		{
			get { return m_RangeEnd; }
			set { m_RangeEnd = value; }
		}

		/// <summary>
		/// A locked setting keeps its range when the image changes.
		/// </summary>
		public bool Lock
		{
			get { return m_Lock; }
			set { m_Lock = value; }
		}

		public bool UseBackgroundLUT
		{
			get { return m_UseBackgroundLUT; }
			set { m_UseBackgroundLUT = value; }
		}
	}
}
