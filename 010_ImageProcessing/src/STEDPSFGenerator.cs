using System;
using TaldeVel;
using LCSDataStructures;
namespace ImageProcessing
{
	/// <summary>
	/// Makes the lateral point spread function of a STED microscope, a Lorentz or Gauss profile of the given
	/// full width at half maximum, sampled like the input image's planes.
	/// </summary>
	public class STEDPSFGenerator : ImageToImageFilter
	{
		public struct ParameterSet
		{
			/// <summary>
			/// Full width at half maximum in metres.
			/// </summary>
			public double FWHM;

			public ESTEDPSFGenType Type;

			public ParameterSet()
			{
				FWHM = 50e-9;
				Type = ESTEDPSFGenType.Lorentz;
			}
		}

		protected ImageProcessing.STEDPSFGenerator.ParameterSet m_Parameters = new ImageProcessing.STEDPSFGenerator.ParameterSet();

		public ImageProcessing.STEDPSFGenerator.ParameterSet Parameters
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

		protected override bool VerifyParameters()
		{
			return m_pInputImage != null && m_Parameters.FWHM > 0.0;
		}

		/// <summary>
		/// Centred profile with its peak at full scale: Lorentz 1 / (1 + (2r / FWHM)^2), Gauss 2^(-(2r / FWHM)^2).
		/// The pixel size is the length of x (in metres) over its steps.
		/// </summary>
		public override void GenerateOutputData()
		{
			m_pOutputImage = null;
			if (!VerifyParameters())
				return;
			m_pOutputImage = CreateOutputImage(GetType().ToString());
			DMDimensionDescription pX = m_pInputImage.GetImageDescription().GetDimDescription(0);
			DMDimensionDescription pY = m_pInputImage.GetImageDescription().GetDimDescription(1);
			double sizeX = (pX.NumberOfElements > 1 && pX.Length != 0.0) ? Math.Abs(pX.Length) / (pX.NumberOfElements - 1) : m_Parameters.FWHM / 4.0;
			double sizeY = (pY.NumberOfElements > 1 && pY.Length != 0.0) ? Math.Abs(pY.Length) / (pY.NumberOfElements - 1) : sizeX;
			ParameterSet p = m_Parameters;
			UpdateBlocks(-1, -1, delegate(CImageBlock src, CImageBlock dst, int channel)
			{
				for (int y = 0; y < dst.SizeY; ++y)
					for (int x = 0; x < dst.SizeX; ++x)
					{
						double rx = (x - dst.SizeX / 2) * sizeX, ry = (y - dst.SizeY / 2) * sizeY;
						double u = 4.0 * (rx * rx + ry * ry) / (p.FWHM * p.FWHM);
						double value = (p.Type == ESTEDPSFGenType.Lorentz) ? 1.0 / (1.0 + u) : Math.Pow(2.0, -u);
						dst.Set(x, y, 0, value * dst.MaxValue);
					}
				return true;
			});
		}

		/// <summary>
		/// One plane of the input's size with one channel.
		/// </summary>
		protected override DMImageDescription CreateOutputImageDescription()
		{
			if (m_pInputImage == null)
				return null;
			DMImageDescription pDesc = m_pInputImage.GetImageDescription();
			DMChannelDescription pChannel = (DMChannelDescription)pDesc.GetChannelDescription(0).Clone();
			pChannel.NameOfMeasuredQuantity = "PSF";
			return CreateCompactDescription(new DMDimensionDescription[] { pDesc.GetDimDescription(0), pDesc.GetDimDescription(1) },
				new DMChannelDescription[] { pChannel });
		}
	}
}
