using System;
using TaldeVel;
using LCSDataStructures;
using UnmanagedImageProcessing;
namespace ImageProcessing
{
	/// <summary>
	/// Deconvolves an image with a measured point spread function given as an image of the same size.
	/// </summary>
	public class DeconvFilter : ImageToImageFilter
	{
		public enum DeconvAlgorithmProc
		{
			Compensation,
			SignalEnergy,
			WienerFilter
		}

		public struct ParameterSet
		{
			/// <summary>
			/// The algorithm, a DeconvAlgorithmProc value.
			/// </summary>
			public int m_Method;

			/// <summary>
			/// Regularisation weight of SignalEnergy and WienerFilter.
			/// </summary>
			public double m_Regularisation1;

			public ParameterSet()
			{
				m_Method = (int)DeconvAlgorithmProc.WienerFilter;
				m_Regularisation1 = 0.01;
			}
		}

		/// <summary>
		/// Number of iterations of the algorithms.
		/// </summary>
		private const int Iterations = 10;

		protected ImageProcessing.DeconvFilter.ParameterSet m_Parameters = new ImageProcessing.DeconvFilter.ParameterSet();

		private IImage m_pPSFImage;

		public DeconvFilter(IImage pImage, IImage pPSFImage)
		{
			InputImage = pImage;
			m_pPSFImage = pPSFImage;
		}

		public ImageProcessing.DeconvFilter.ParameterSet Parameters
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
			return m_pInputImage != null && m_pPSFImage != null && m_Parameters.m_Regularisation1 >= 0.0;
		}

		/// <summary>
		/// Compensation: plain iterative inverse (Landweber). SignalEnergy and WienerFilter: the same with a
		/// Tikhonov term that keeps the signal energy down, weighted by m_Regularisation1.
		/// </summary>
		public override unsafe void GenerateOutputData()
		{
			int method = (m_Parameters.m_Method == (int)DeconvAlgorithmProc.Compensation) ? 0 : 3;
			double regularisation = m_Parameters.m_Regularisation1;
			IImage pPSF = m_pPSFImage;
			GenerateBlocks(true, delegate(CImageBlock src, CImageBlock dst, int channel)
			{
				DMImageDescription pPSFDesc = pPSF.GetImageDescription();
				MemoryAccess pAccess = pPSF.GetMemory(false);
				try
				{
					CImageBlock psf = CreateImageBlock((byte*)pAccess.GetMemoryPtr(), pPSFDesc, Math.Min(channel, pPSFDesc.NumberOfChannels - 1),
						0, GetDimIndex(pPSFDesc, EDimIdentifier.eDim_z));
					return CDeconvolution.Deconvolve(m_pUnmanagedFilter, src, psf.Read(), psf.SizeX, psf.SizeY, psf.SizeZ, dst,
						method, Iterations, regularisation, 0);
				}
				finally
				{
					pAccess.Dispose();
				}
			});
		}
	}
}
