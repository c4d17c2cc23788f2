using System;
using TaldeVel;
using LCSDataStructures;
namespace ImageProcessing
{
	public class ManualDyeSeparationFilter : ImageToImageFilter
	{
		public struct ParameterSet
		{
			/// <summary>
			/// Null by default, so it must be set before the filter runs.
			/// </summary>
			public double[,] IntensityMatrix; 

			public bool RescaleIntensityPerChannel; 

			public ParameterSet()
			{
				IntensityMatrix = null;
				RescaleIntensityPerChannel = true;
			}
		}

		protected ImageProcessing.ManualDyeSeparationFilter.ParameterSet m_Parameters;

		public ImageProcessing.ManualDyeSeparationFilter.ParameterSet Parameters
		{
			get
			{
				return m_Parameters;
			}
			set
			{
				m_Parameters = value;
			}
		}

		public override void UpdateOutputData()
		{
			GenerateOutputData();
		}

		/// <summary>
		/// Separates the dyes: each pixel's channel values are the sum of the dyes' rows of IntensityMatrix
		/// weighted by the dye amounts, which are found by least squares and written as one channel per dye.
		/// </summary>
		public override void GenerateOutputData()
		{
			m_pOutputImage = null;
			if (!VerifyParameters())
				return;
			m_pOutputImage = CreateOutputImage(GetType().ToString());
			double[,] matrix = m_Parameters.IntensityMatrix;
			bool bRescale = m_Parameters.RescaleIntensityPerChannel;
			UpdatePlanes(GetSpectralIndex(m_pInputImage.GetImageDescription()), -1, delegate(CImageBlock[] src, CImageBlock[] dst)
			{
				return Unmix(matrix, src, dst, bRescale);
			});
		}

		/// <summary>
		/// One column of the intensity matrix per input channel, or per wavelength of a spectral image.
		/// </summary>
		protected override bool VerifyParameters()
		{
			if (m_pInputImage == null || m_Parameters.IntensityMatrix == null || m_Parameters.IntensityMatrix.GetLength(0) == 0)
				return false;
			DMImageDescription pDesc = m_pInputImage.GetImageDescription();
			int spectral = GetSpectralIndex(pDesc);
			return m_Parameters.IntensityMatrix.GetLength(1) == ((spectral < 0) ? pDesc.NumberOfChannels : (int)pDesc.GetDimDescription(spectral).NumberOfElements);
		}

		/// <summary>
		/// Index of the emission or excitation wavelength dimension of a single channel image, whose
		/// wavelengths take the place of channels; -1 for other images.
		/// </summary>
		private static int GetSpectralIndex(DMImageDescription pDesc)
		{
			if (pDesc.NumberOfChannels != 1)
				return -1;
			int index = GetDimIndex(pDesc, EDimIdentifier.eDim_lambda);
			return (index >= 0) ? index : GetDimIndex(pDesc, EDimIdentifier.eDim_lambda_excitation);
		}

		/// <summary>
		/// The input's dimensions (less its wavelengths for a spectral image) with one channel per dye.
		/// </summary>
		protected override DMImageDescription CreateOutputImageDescription()
		{
			if (m_pInputImage == null || m_Parameters.IntensityMatrix == null)
				return null;
			return CreateDyeDescription(m_pInputImage.GetImageDescription(), m_Parameters.IntensityMatrix.GetLength(0), GetSpectralIndex(m_pInputImage.GetImageDescription()));
		}

		/// <summary>
		/// The dimensions of pDesc (less the one at skip) with count channels like its first one.
		/// </summary>
		internal static DMImageDescription CreateDyeDescription(DMImageDescription pDesc, int count, int skip = -1)
		{
			System.Collections.ArrayList dims = new System.Collections.ArrayList();
			for (int i = 0; i < pDesc.NumberOfDimensions; ++i)
				if (i != skip)
					dims.Add(pDesc.GetDimDescription(i));
			DMDimensionDescription[] pDims = (DMDimensionDescription[])dims.ToArray(typeof(DMDimensionDescription));
			DMChannelDescription[] pChannels = new DMChannelDescription[count];
			for (int c = 0; c < count; ++c)
			{
				pChannels[c] = (DMChannelDescription)pDesc.GetChannelDescription(Math.Min(c, pDesc.NumberOfChannels - 1)).Clone();
				pChannels[c].NameOfMeasuredQuantity = "Dye " + (c + 1);
			}
			return CreateCompactDescription(pDims, pChannels);
		}

		/// <summary>
		/// Least squares dye amounts a of every pixel: (M M^T) a = M s for the channel values s; negative
		/// amounts are 0. With bRescale every dye channel is stretched to the full range of its plane.
		/// </summary>
		/// <param name="matrix">Intensity of each dye (row) in each channel (column); a single src stack holds the
		/// columns along its z.</param>
		internal static bool Unmix(double[,] matrix, CImageBlock[] src, CImageBlock[] dst, bool bRescale)
		{
			int dyes = matrix.GetLength(0), channels = matrix.GetLength(1);
			double[,] normal = new double[dyes, dyes];
			for (int i = 0; i < dyes; ++i)
				for (int j = 0; j < dyes; ++j)
					for (int k = 0; k < channels; ++k)
						normal[i, j] += matrix[i, k] * matrix[j, k];
			double[,] inverse = new SVDAlgorithm().InvertMatrix(normal);
			int count = src[0].SizeX * src[0].SizeY;
			double[,] amounts = new double[dyes, count];
			double[] maxima = new double[dyes];
			double[] projection = new double[dyes];
			for (int y = 0; y < src[0].SizeY; ++y)
				for (int x = 0; x < src[0].SizeX; ++x)
				{
					for (int i = 0; i < dyes; ++i)
					{
						projection[i] = 0.0;
						for (int k = 0; k < channels; ++k)
							projection[i] += matrix[i, k] * ((src.Length == channels) ? src[k].Get(x, y, 0) : src[0].Get(x, y, k));
					}
					for (int i = 0; i < dyes; ++i)
					{
						double amount = 0.0;
						for (int j = 0; j < dyes; ++j)
							amount += inverse[i, j] * projection[j];
						amount = Math.Max(0.0, amount);
						amounts[i, y * src[0].SizeX + x] = amount;
						maxima[i] = Math.Max(maxima[i], amount);
					}
				}
			for (int i = 0; i < Math.Min(dyes, dst.Length); ++i)
			{
				double scale = (bRescale && maxima[i] > 0.0) ? dst[i].MaxValue / maxima[i] : 1.0;
				for (int y = 0; y < dst[i].SizeY; ++y)
					for (int x = 0; x < dst[i].SizeX; ++x)
						dst[i].Set(x, y, 0, amounts[i, y * dst[i].SizeX + x] * scale);
			}
			return true;
		}
	}

}
