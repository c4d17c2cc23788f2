using System;
using TaldeVel;
using LCSDataStructures;
using UnmanagedImageProcessing;
namespace ImageProcessing
{
	/// <summary>
	/// Deconvolves every channel stack of an image with the channel's point spread function, given as an
	/// image or estimated from the optics.
	/// </summary>
	public class Deconvolution3DFilter : ImageToImageFilter
	{
		public struct ParameterSet
		{
			public EDeconvolutionMethod DeconvMethod;

			/// <summary>
			/// The PSF is not known: every channel uses the PSF estimated from the optics.
			/// </summary>
			public bool BlindDeconv;

			/// <summary>
			/// A channel without PSF image uses the PSF estimated from the optics.
			/// </summary>
			public bool PsfGuessMethIsPGM_THEORETICAL_EST;

			/// <summary>
			/// PSF image of each channel (null: none).
			/// </summary>
			public IImage[] PSFArray;

			public string[] PSFNames;

			/// <summary>
			/// Emission wavelength of each channel in micrometres.
			/// </summary>
			public float[] EmmWavelength;

			public double RefractiveIndex;

			/// <summary>
			/// Use CorrectedNumericAperture and CorrectedRefractiveIndex for the estimated PSF.
			/// </summary>
			public bool CorrectRIandNA;

			public double CorrectedNumericAperture;

			public double CorrectedRefractiveIndex;

			/// <summary>
			/// The estimated PSF is the narrower one of a confocal microscope.
			/// </summary>
			public bool EnableClassicConfocalAlgorithm;

			public int Iterations;

			/// <summary>
			/// Subtract the smallest value of the stack before deconvolving.
			/// </summary>
			public bool RemoveBackground;

			/// <summary>
			/// Stretch the result to the full range of the channel.
			/// </summary>
			public bool RescaleIntensity;

			/// <summary>
			/// Write the result with 16 bit channels.
			/// </summary>
			public bool ResizeResolutionTo16Bit;

			/// <summary>
			/// First estimate: 0 the data, 1 the smoothed data, 2 a flat sheet of the mean.
			/// </summary>
			public int ImgGuessMeths;

			/// <summary>
			/// Weight of the noise suppression of the Wiener method in percent.
			/// </summary>
			public float SuppressNoiseFactor;

			public int BinningXY;

			public int GuardbandXY;

			public int GuardbandZ;

			public bool SubvolumeXY;

			public bool SubvolumeZ;

			public int SubvolumeOverlap;

			public EDeconvolutionSubvolumeCalc SubvolumeCalc;

			public float MaxMemoryUsage;

			public float SphericalAberration;

			public ParameterSet()
			{
				DeconvMethod = EDeconvolutionMethod.eExpectationMax;
				BlindDeconv = false;
				PsfGuessMethIsPGM_THEORETICAL_EST = true;
				PSFArray = new IImage[0];
				PSFNames = new string[0];
				EmmWavelength = new float[0];
				RefractiveIndex = 1.518;
				CorrectRIandNA = false;
				CorrectedNumericAperture = 1.4;
				CorrectedRefractiveIndex = 1.518;
				EnableClassicConfocalAlgorithm = true;
				Iterations = 10;
				RemoveBackground = false;
				RescaleIntensity = false;
				ResizeResolutionTo16Bit = false;
				ImgGuessMeths = 0;
				SuppressNoiseFactor = 1.0f;
				BinningXY = 1;
				GuardbandXY = 0;
				GuardbandZ = 0;
				SubvolumeXY = false;
				SubvolumeZ = false;
				SubvolumeOverlap = 0;
				SubvolumeCalc = EDeconvolutionSubvolumeCalc.eStatic;
				MaxMemoryUsage = 0.0f;
				SphericalAberration = 0.0f;
			}
		}

		protected ImageProcessing.Deconvolution3DFilter.ParameterSet m_Parameters = new ImageProcessing.Deconvolution3DFilter.ParameterSet();

		public Deconvolution3DFilter()
		{
		}

		public Deconvolution3DFilter(CancelTestDelegate pPerformAdditionalCancelTest) : base(pPerformAdditionalCancelTest)
		{
		}

		public ImageProcessing.Deconvolution3DFilter.ParameterSet Parameters
		{
			get
			{
				return m_Parameters;
			}
			set
			{
				m_Parameters = value;
				// The output depth follows ResizeResolutionTo16Bit.
				m_pOutputImageDescription = null;
				InvokeParametersChanged(this);
			}
		}

		public override void UpdateOutputData()
		{
			GenerateOutputData();
		}

		/// <summary>
		/// With ResizeResolutionTo16Bit every channel gets 16 bit; otherwise the output is laid out as the input.
		/// </summary>
		protected override DMImageDescription CreateOutputImageDescription()
		{
			if (m_pInputImage == null || !m_Parameters.ResizeResolutionTo16Bit)
				return base.CreateOutputImageDescription();
			DMImageDescription pDesc = m_pInputImage.GetImageDescription();
			DMDimensionDescription[] pDims = new DMDimensionDescription[pDesc.NumberOfDimensions];
			for (int i = 0; i < pDims.Length; ++i)
				pDims[i] = pDesc.GetDimDescription(i);
			DMChannelDescription[] pChannels = new DMChannelDescription[pDesc.NumberOfChannels];
			for (int c = 0; c < pChannels.Length; ++c)
			{
				pChannels[c] = (DMChannelDescription)pDesc.GetChannelDescription(c).Clone();
				pChannels[c].DataType = EDataType.eInteger;
				pChannels[c].Resolution = 16;
				pChannels[c].Min = 0;
				pChannels[c].Max = 65535;
			}
			return CreateCompactDescription(pDims, pChannels);
		}

		/// <summary>
		/// Each channel needs a PSF image unless the PSF is estimated.
		/// </summary>
		protected override bool VerifyParameters()
		{
			if (m_pInputImage == null || m_Parameters.Iterations < 0)
				return false;
			if (m_Parameters.BlindDeconv || m_Parameters.PsfGuessMethIsPGM_THEORETICAL_EST)
				return true;
			int channels = m_pInputImage.GetImageDescription().NumberOfChannels;
			if (m_Parameters.PSFArray == null || m_Parameters.PSFArray.Length < channels)
				return false;
			for (int c = 0; c < channels; ++c)
				if (m_Parameters.PSFArray[c] == null)
					return false;
			return true;
		}

		/// <summary>
		/// Deconvolves the z stacks of every channel.
		/// </summary>
		public override void GenerateOutputData()
		{
			ParameterSet p = m_Parameters;
			DMImageDescription pInDesc = (m_pInputImage == null) ? null : m_pInputImage.GetImageDescription();
			int method;
			int iterations = p.Iterations;
			switch (p.DeconvMethod)
			{
				case EDeconvolutionMethod.eInverseFilter:
					// The inverse has no iteration count of its own; a fixed number of steps approximates it.
					method = 0;
					iterations = 10;
					break;
				case EDeconvolutionMethod.eGolds:
					method = 2;
					break;
				case EDeconvolutionMethod.METHOD_WIENER_FILTERING:
					method = 3;
					break;
				default:
					method = 1;
					break;
			}
			GenerateBlocks(true, delegate(CImageBlock src, CImageBlock dst, int channel)
			{
				int px, py, pz;
				double[] psf = GetPSF(pInDesc, channel, out px, out py, out pz);
				double[] values = src.Read();
				double background = 0.0;
				if (p.RemoveBackground)
				{
					background = double.MaxValue;
					foreach (double v in values)
						background = Math.Min(background, v);
				}
				CImageBlock work = CreateScratchBlock(src.SizeX, src.SizeY, src.SizeZ, out double[] scratch);
				bool bGoOn;
				unsafe
				{
					fixed (double* pScratch = scratch)
					{
						work.Data = (byte*)pScratch;
						for (int i = 0; i < values.Length; ++i)
							values[i] -= background;
						work.Write(values);
						bGoOn = CDeconvolution.Deconvolve(m_pUnmanagedFilter, work, psf, px, py, pz, work, method, iterations,
							p.SuppressNoiseFactor / 100.0, p.ImgGuessMeths);
						values = work.Read();
					}
				}
				double scale = 1.0;
				if (p.RescaleIntensity)
				{
					double max = 0.0;
					foreach (double v in values)
						max = Math.Max(max, v);
					scale = (max > 0.0) ? dst.MaxValue / max : 1.0;
					background = 0.0;
				}
				for (int i = 0; i < values.Length; ++i)
					values[i] = values[i] * scale + background;
				dst.Write(values);
				return bGoOn;
			});
		}

		/// <summary>
		/// The PSF of a channel: its PSF image, or the one estimated from the optics.
		/// </summary>
		private unsafe double[] GetPSF(DMImageDescription pDesc, int channel, out int px, out int py, out int pz)
		{
			ParameterSet p = m_Parameters;
			IImage pPSF = (!p.BlindDeconv && p.PSFArray != null && channel < p.PSFArray.Length) ? p.PSFArray[channel] : null;
			if (pPSF == null)
			{
				double wavelength = (p.EmmWavelength != null && channel < p.EmmWavelength.Length && p.EmmWavelength[channel] > 0)
					? p.EmmWavelength[channel] : 0.5;
				double na = p.CorrectRIandNA ? p.CorrectedNumericAperture : 1.4;
				double ri = p.CorrectRIandNA ? p.CorrectedRefractiveIndex : p.RefractiveIndex;
				return CreateTheoreticalPSF(pDesc, wavelength, na, ri, p.EnableClassicConfocalAlgorithm, out px, out py, out pz);
			}
			DMImageDescription pPSFDesc = pPSF.GetImageDescription();
			int zIndex = GetDimIndex(pPSFDesc, EDimIdentifier.eDim_z);
			MemoryAccess pAccess = pPSF.GetMemory(false);
			try
			{
				CImageBlock block = CreateImageBlock((byte*)pAccess.GetMemoryPtr(), pPSFDesc, Math.Min(channel, pPSFDesc.NumberOfChannels - 1), 0, zIndex);
				px = block.SizeX;
				py = block.SizeY;
				pz = block.SizeZ;
				return block.Read();
			}
			finally
			{
				pAccess.Dispose();
			}
		}

		/// <summary>
		/// Gaussian approximation of the PSF of a widefield (or confocal) microscope, sampled like the image.
		/// Lateral sigma 0.21 lambda / NA, axial sigma 0.66 lambda n / NA^2; both divided by the square root of 2 for confocal.
		/// </summary>
		/// <param name="wavelength">Emission wavelength in micrometres.</param>
		public static double[] CreateTheoreticalPSF(DMImageDescription pDesc, double wavelength, double na, double ri, bool bConfocal,
			out int px, out int py, out int pz)
		{
			if (na <= 0.0)
				na = 1.0;
			if (ri < 1.0)
				ri = 1.0;
			double factor = bConfocal ? Math.Sqrt(0.5) : 1.0;
			double sigmaXY = 0.21 * wavelength / na * factor;
			double sigmaZ = 0.66 * wavelength * ri / (na * na) * factor;
			int zIndex = GetDimIndex(pDesc, EDimIdentifier.eDim_z);
			double sx = sigmaXY / GetSpacing(pDesc, 0), sy = sigmaXY / GetSpacing(pDesc, 1);
			double sz = (zIndex < 0) ? 0.0 : sigmaZ / GetSpacing(pDesc, zIndex);
			px = 2 * Math.Min((int)Math.Ceiling(3 * sx), (int)pDesc.GetDimDescription(0).NumberOfElements / 2) + 1;
			py = 2 * Math.Min((int)Math.Ceiling(3 * sy), (int)pDesc.GetDimDescription(1).NumberOfElements / 2) + 1;
			pz = (zIndex < 0) ? 1 : 2 * Math.Min((int)Math.Ceiling(3 * sz), (int)pDesc.GetDimDescription(zIndex).NumberOfElements / 2) + 1;
			double[] psf = new double[px * py * pz];
			int k = 0;
			for (int z = -(pz / 2); z <= pz / 2; ++z)
				for (int y = -(py / 2); y <= py / 2; ++y)
					for (int x = -(px / 2); x <= px / 2; ++x)
						psf[k++] = Math.Exp(-0.5 * (Ratio(x, sx) + Ratio(y, sy) + Ratio(z, sz)));
			return psf;
		}

		private static double Ratio(int d, double sigma)
		{
			return (sigma <= 0.0) ? ((d == 0) ? 0.0 : double.PositiveInfinity) : d * d / (sigma * sigma);
		}

		/// <summary>
		/// Distance of two samples of a dimension in micrometres (1 if unknown).
		/// </summary>
		private static double GetSpacing(DMImageDescription pDesc, int index)
		{
			DMDimensionDescription pDim = pDesc.GetDimDescription(index);
			if (pDim.NumberOfElements < 2 || pDim.Length == 0.0)
				return 1.0;
			double spacing = Math.Abs(pDim.Length) / (pDim.NumberOfElements - 1);
			switch (pDim.Unit)
			{
				case "m":
					return spacing * 1e6;
				case "mm":
					return spacing * 1e3;
				case "nm":
					return spacing * 1e-3;
				default:
					return spacing;
			}
		}

		/// <summary>
		/// A block of 32 bit float samples for intermediate results; the caller pins scratch and sets Data.
		/// </summary>
		protected static CImageBlock CreateScratchBlock(int sizeX, int sizeY, int sizeZ, out double[] scratch)
		{
			scratch = new double[(sizeX * sizeY * sizeZ + 1) / 2];
			CImageBlock block = new CImageBlock();
			block.SizeX = sizeX;
			block.SizeY = sizeY;
			block.SizeZ = sizeZ;
			block.IncX = 4;
			block.IncY = 4L * sizeX;
			block.IncZ = 4L * sizeX * sizeY;
			block.Resolution = 32;
			return block;
		}
	}
}
