using System;
using TaldeVel;
using LCSDataStructures;
namespace ImageProcessing
{
	/// <summary>
	/// Ratio imaging: the ratio of two channels (after background subtraction), or the ion concentration it
	/// gives after Grynkiewicz, mapped from ScaleMin...ScaleMax onto the range of one output channel.
	/// </summary>
	public class RatioFilter : ImageToImageFilter
	{
		public struct ParameterSet
		{
			/// <summary>
			/// Numerator channel (-1: none).
			/// </summary>
			public int channel1;

			/// <summary>
			/// Denominator channel (-1: none).
			/// </summary>
			public int channel2;

			/// <summary>
			/// Background of numerator and denominator channel.
			/// </summary>
			public double[] ChannelBackgroundIntensities;

			public RatioMethod Method;

			/// <summary>
			/// Dissociation constant, minimum and maximum ratio and F0/Fs of the Grynkiewicz equation.
			/// </summary>
			public double Kd;
			public double Rmin;
			public double Rmax;
			public double F0overFs;

			/// <summary>
			/// Value range shown from 0 to full scale.
			/// </summary>
			public double ScaleMin;
			public double ScaleMax;

			/// <summary>
			/// Take ScaleMin and ScaleMax from the smallest and largest value of the first plane.
			/// </summary>
			public bool rescale;

			public ParameterSet()
			{
				channel1 = 0;
				channel2 = 1;
				ChannelBackgroundIntensities = new double[2];
				Method = RatioMethod.eStandard;
				Kd = 1.0;
				Rmin = 0.0;
				Rmax = 1.0;
				F0overFs = 1.0;
				ScaleMin = 0.0;
				ScaleMax = 1.0;
				rescale = false;
			}
		}

		protected ImageProcessing.RatioFilter.ParameterSet m_Parameters = new ImageProcessing.RatioFilter.ParameterSet();

		/// <summary>
		/// With rescale, ScaleMin and ScaleMax are found from the input at once.
		/// </summary>
		public ImageProcessing.RatioFilter.ParameterSet Parameters
		{
			get
			{
				return m_Parameters;
			}
			set
			{
				m_Parameters = value;
				if (m_Parameters.rescale && VerifyParameters())
					FindScale();
				InvokeParametersChanged(this);
			}
		}

		public override void UpdateOutputData()
		{
			GenerateOutputData();
		}

		protected override bool VerifyParameters()
		{
			if (m_pInputImage == null || m_Parameters.ChannelBackgroundIntensities == null || m_Parameters.ChannelBackgroundIntensities.Length < 2)
				return false;
			int channels = m_pInputImage.GetImageDescription().NumberOfChannels;
			return m_Parameters.channel1 >= 0 && m_Parameters.channel2 >= 0 && m_Parameters.channel1 < channels && m_Parameters.channel2 < channels;
		}

		public override void GenerateOutputData()
		{
			m_pOutputImage = null;
			if (!VerifyParameters())
				return;
			if (m_Parameters.rescale)
				FindScale();
			m_pOutputImage = CreateOutputImage(GetType().ToString());
			ParameterSet p = m_Parameters;
			double range = (p.ScaleMax != p.ScaleMin) ? p.ScaleMax - p.ScaleMin : 1.0;
			UpdatePlanes(-1, -1, delegate(CImageBlock[] src, CImageBlock[] dst)
			{
				for (int y = 0; y < dst[0].SizeY; ++y)
					for (int x = 0; x < dst[0].SizeX; ++x)
					{
						double value;
						dst[0].Set(x, y, 0, Compute(src, x, y, p, out value) ? (value - p.ScaleMin) / range * dst[0].MaxValue : 0.0);
					}
				return true;
			});
		}

		/// <summary>
		/// Ratio (or concentration) of a pixel; false where the denominator is not above 0.
		/// </summary>
		private static bool Compute(CImageBlock[] src, int x, int y, ParameterSet p, out double value)
		{
			double numerator = src[p.channel1].Get(x, y, 0) - p.ChannelBackgroundIntensities[0];
			double denominator = src[p.channel2].Get(x, y, 0) - p.ChannelBackgroundIntensities[1];
			value = 0.0;
			if (denominator <= 0.0)
				return false;
			double ratio = Math.Max(0.0, numerator) / denominator;
			if (p.Method == RatioMethod.eGrynkiewiz)
			{
				// [X] = Kd * F0/Fs * (R - Rmin) / (Rmax - R); ratios at or above Rmax are saturated.
				if (ratio >= p.Rmax)
					return false;
				value = Math.Max(0.0, p.Kd * p.F0overFs * (ratio - p.Rmin) / (p.Rmax - ratio));
				return true;
			}
			value = ratio;
			return true;
		}

		/// <summary>
		/// Sets ScaleMin and ScaleMax to the smallest and largest value of the first plane.
		/// </summary>
		private unsafe void FindScale()
		{
			DMImageDescription pDesc = m_pInputImage.GetImageDescription();
			MemoryAccess pAccess = m_pInputImage.GetMemory(false);
			try
			{
				CImageBlock[] src = new CImageBlock[pDesc.NumberOfChannels];
				for (int c = 0; c < src.Length; ++c)
					src[c] = CreateImageBlock((byte*)pAccess.GetMemoryPtr(), pDesc, c, 0, -1);
				double min = double.MaxValue, max = double.MinValue;
				for (int y = 0; y < src[0].SizeY; ++y)
					for (int x = 0; x < src[0].SizeX; ++x)
					{
						double value;
						if (Compute(src, x, y, m_Parameters, out value))
						{
							min = Math.Min(min, value);
							max = Math.Max(max, value);
						}
					}
				if (max > min)
				{
					m_Parameters.ScaleMin = min;
					m_Parameters.ScaleMax = max;
				}
			}
			finally
			{
				pAccess.Dispose();
			}
		}

		/// <summary>
		/// The input's dimensions with one channel for the ratio.
		/// </summary>
		protected override DMImageDescription CreateOutputImageDescription()
		{
			if (m_pInputImage == null)
				return null;
			DMImageDescription pDesc = m_pInputImage.GetImageDescription();
			DMDimensionDescription[] pDims = new DMDimensionDescription[pDesc.NumberOfDimensions];
			for (int i = 0; i < pDims.Length; ++i)
				pDims[i] = pDesc.GetDimDescription(i);
			DMChannelDescription pChannel = (DMChannelDescription)pDesc.GetChannelDescription(0).Clone();
			pChannel.NameOfMeasuredQuantity = "Ratio";
			return CreateCompactDescription(pDims, new DMChannelDescription[] { pChannel });
		}
	}
}
