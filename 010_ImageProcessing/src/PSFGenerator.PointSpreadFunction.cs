using System;
using TaldeVel;
using UnmanagedImageProcessing;
namespace ImageProcessing
{
	public partial class PSFGenerator
	{
		public PSFGenerator()
		{
			m_Parameters = new ImageProcessing.PSFGenerator.ParameterSet();
		}

		/// <summary>
		/// Computes the point spread function of the optics into every z slice of an image laid out like the input.
		/// </summary>
		public override void GenerateOutputData()
		{
			m_pOutputImage = null;
			if (m_pInputImage == null || !VerifyParameters())
				return;
			m_pOutputImage = CreateOutputImage(GetType().ToString());
			DMImageDescription pOutDesc = m_pOutputImage.GetImageDescription();
			int zIndex = GetDimIndex(pOutDesc, EDimIdentifier.eDim_z);
			int slices = (zIndex < 0) ? 1 : (int)pOutDesc.GetDimDescription(zIndex).NumberOfElements;
			bool b8Bit = pOutDesc.GetChannelDescription(0).Resolution <= 8;
			unsafe
			{
				UpdateFrames(delegate(byte* pSrc, byte* pDest, long frame, long frameCount)
				{
					// Frames run through z first, so frame % slices is the slice of the frame.
					int slice = (int)(frame % slices);
					if (b8Bit)
						return ProcessFrame_8bit(pSrc, pDest, pOutDesc, slice, slices);
					return ProcessFrame_16bit((ushort*)pSrc, (ushort*)pDest, pOutDesc, slice, slices);
				});
			}
		}

		/// <summary>
		/// The width must be a power of two for the Fourier transform.
		/// </summary>
		protected override bool VerifyParameters()
		{
			int width = m_Parameters.Width;
			return width > 1 && (width & (width - 1)) == 0 && m_Parameters.lambda > 0.0 && m_Parameters.NumericalAperture > 0.0;
		}

		/// <summary>
		/// Computes slice i of framecount slices (centred on the focus) of the widefield PSF into Module1.sdata,
		/// width*width 16 bit samples with the focus maximum at full scale.
		/// The PSF is the squared magnitude of the Fourier transform of the pupil: a disc of radius NA/lambda,
		/// with the defocus phase 2 pi z sqrt((n/lambda)^2 - k^2) and, with ApplyCorrection, a spherical
		/// aberration of Correction/100 waves times the fourth power of the pupil radius.
		/// </summary>
		private unsafe void onePlane(int i, int framecount, int width)
		{
			ParameterSet p = m_Parameters;
			double z = (i - (framecount - 1) / 2.0) * p.zSpacing;
			double n = Math.Max(p.RefractiveIndex, p.NumericalAperture);
			double cutoff = p.NumericalAperture / p.lambda;
			double dkx = 1.0 / (width * p.xSpacing), dky = 1.0 / (width * p.ySpacing);
			float[] data = new float[2 * width * width + 1];
			int pupil = 0;
			for (int v = 0; v < width; ++v)
				for (int u = 0; u < width; ++u)
				{
					double kx = ((u < width / 2) ? u : u - width) * dkx;
					double ky = ((v < width / 2) ? v : v - width) * dky;
					double k2 = kx * kx + ky * ky;
					if (k2 > cutoff * cutoff)
						continue;
					double phase = 2.0 * Math.PI * z * Math.Sqrt((n / p.lambda) * (n / p.lambda) - k2);
					if (p.ApplyCorrection)
						phase += 2.0 * Math.PI * p.Correction / 100.0 * (k2 / (cutoff * cutoff)) * (k2 / (cutoff * cutoff));
					int index = 2 * (v * width + u) + 1;
					data[index] = (float)Math.Cos(phase);
					data[index + 1] = (float)Math.Sin(phase);
					++pupil;
				}
			uint[] nn = new uint[] { 0, (uint)width, (uint)width };
			fixed (float* pData = data)
			fixed (uint* pNN = nn)
			{
				fourn(pData, pNN, 2, 1);
			}
			// In focus all pupil points add up in phase at the centre, so pupil^2 is the maximum.
			double scale = (pupil > 0) ? 65535.0 / ((double)pupil * pupil) : 0.0;
			for (int y = 0; y < width; ++y)
				for (int x = 0; x < width; ++x)
				{
					// The transform has its centre at 0; shifting by half the width puts it in the middle of the plane.
					int index = 2 * (((y + width / 2) % width) * width + (x + width / 2) % width) + 1;
					double intensity = ((double)data[index] * data[index] + (double)data[index + 1] * data[index + 1]) * scale;
					Module1.sdata[y * width + x] = (ushort)Math.Min(65535.0, intensity + 0.5);
				}
		}
	}
}
