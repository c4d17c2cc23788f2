using System;
using TaldeVel;
using LCSDataStructures;
namespace ImageProcessing
{
	/// <summary>
	/// Adjusts hue, saturation and value (or lightness) of colour images; on images without red, green and
	/// blue channels only the value of each channel is changed.
	/// </summary>
	public class HSVColorsFilter : ImageToImageFilter
	{
		public struct ChannelParams
		{
			/// <summary>
			/// Hue rotation in degrees.
			/// </summary>
			public double Hue;

			/// <summary>
			/// Relative saturation change, -1...1.
			/// </summary>
			public double Saturation;

			/// <summary>
			/// Relative value (lightness) change, -1...1.
			/// </summary>
			public double Value;
		}

		public struct ParameterSet
		{
			public ChannelParams[] ChannelParamsArray;

			/// <summary>
			/// Adjust in the HSL instead of the HSV model.
			/// </summary>
			public bool bUseHSL;

			public ParameterSet()
			{
				ChannelParamsArray = new ChannelParams[0];
				bUseHSL = false;
			}
		}

		protected ImageProcessing.HSVColorsFilter.ParameterSet m_Parameters = new ImageProcessing.HSVColorsFilter.ParameterSet();

		public ImageProcessing.HSVColorsFilter.ParameterSet Parameters
		{
			get
			{
				return m_Parameters;
			}
			set
			{
				m_Parameters = value;
				InvokeParametersChanged(this);
			}
		}

		public override void UpdateOutputData()
		{
			GenerateOutputData();
		}

		/// <summary>
		/// One parameter set per channel; a colour image has one per red, green, blue triple, as the
		/// HSV tool gives it.
		/// </summary>
		protected override bool VerifyParameters()
		{
			return m_pInputImage != null && m_Parameters.ChannelParamsArray != null
				&& m_Parameters.ChannelParamsArray.Length == m_pInputImage.GetImageDescription().NumberOfChannels
					/ (m_pInputImage.GetImageDescription().IsRGBImage() ? 3 : 1);
		}

		/// <summary>
		/// Colour images (channels red, green, blue first) are turned by the Hue of channel 0 and their
		/// saturation and value scaled by 1 + Saturation and 1 + Value; other images scale each channel by 1 + Value.
		/// </summary>
		public override void GenerateOutputData()
		{
			m_pOutputImage = null;
			if (!VerifyParameters())
				return;
			m_pOutputImage = CreateOutputImage(GetType().ToString());
			ParameterSet parameters = m_Parameters;
			bool bRGB = m_pInputImage.GetImageDescription().IsRGBImage();
			UpdatePlanes(-1, -1, delegate(CImageBlock[] src, CImageBlock[] dst)
			{
				for (int y = 0; y < src[0].SizeY; ++y)
					for (int x = 0; x < src[0].SizeX; ++x)
					{
						if (bRGB)
						{
							ChannelParams p = parameters.ChannelParamsArray[0];
							double max = src[0].MaxValue;
							double h, s, v;
							ToHSV(src[0].Get(x, y, 0) / max, src[1].Get(x, y, 0) / max, src[2].Get(x, y, 0) / max, parameters.bUseHSL, out h, out s, out v);
							h = ((h + p.Hue) % 360.0 + 360.0) % 360.0;
							s = Math.Max(0.0, Math.Min(1.0, s * (1.0 + p.Saturation)));
							v = Math.Max(0.0, Math.Min(1.0, v * (1.0 + p.Value)));
							double r, g, b;
							FromHSV(h, s, v, parameters.bUseHSL, out r, out g, out b);
							dst[0].Set(x, y, 0, r * max);
							dst[1].Set(x, y, 0, g * max);
							dst[2].Set(x, y, 0, b * max);
						}
						for (int c = bRGB ? 3 : 0; c < src.Length; ++c)
							dst[c].Set(x, y, 0, src[c].Get(x, y, 0) * (1.0 + parameters.ChannelParamsArray[c].Value));
					}
				return true;
			});
		}

		/// <summary>
		/// Hue in degrees, saturation and value (or lightness) 0...1 of a colour given as 0...1.
		/// </summary>
		private static void ToHSV(double r, double g, double b, bool bHSL, out double h, out double s, out double v)
		{
			double max = Math.Max(r, Math.Max(g, b)), min = Math.Min(r, Math.Min(g, b)), delta = max - min;
			h = 0.0;
			if (delta > 0.0)
			{
				if (max == r)
					h = 60.0 * (((g - b) / delta) % 6.0);
				else if (max == g)
					h = 60.0 * ((b - r) / delta + 2.0);
				else
					h = 60.0 * ((r - g) / delta + 4.0);
			}
			if (bHSL)
			{
				v = (max + min) / 2.0;
				s = (delta == 0.0) ? 0.0 : delta / (1.0 - Math.Abs(2.0 * v - 1.0));
			}
			else
			{
				v = max;
				s = (max == 0.0) ? 0.0 : delta / max;
			}
		}

		private static void FromHSV(double h, double s, double v, bool bHSL, out double r, out double g, out double b)
		{
			double chroma = bHSL ? (1.0 - Math.Abs(2.0 * v - 1.0)) * s : v * s;
			double x = chroma * (1.0 - Math.Abs((h / 60.0) % 2.0 - 1.0));
			double m = bHSL ? v - chroma / 2.0 : v - chroma;
			r = g = b = 0.0;
			switch ((int)(h / 60.0) % 6)
			{
				case 0: r = chroma; g = x; break;
				case 1: r = x; g = chroma; break;
				case 2: g = chroma; b = x; break;
				case 3: g = x; b = chroma; break;
				case 4: r = x; b = chroma; break;
				default: r = chroma; b = x; break;
			}
			r += m;
			g += m;
			b += m;
		}
	}
}
