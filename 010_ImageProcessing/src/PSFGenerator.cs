/*
 * Holds the parameters of a point spread function and copies a computed PSF plane into output
 * frames. Each frame writer allocates the static Module1.sdata buffer of Width x Width 16-bit
 * samples and calls onePlane(i, framecount, Width) for each channel. It then copies the top-left
 * part of the buffer, clipped to the image size, into that channel of the destination. fourn is an
 * in-place multidimensional complex FFT on 1-based float arrays.
 */
using System;
using System.Runtime.InteropServices;
using TaldeVel;
using ProgressInformation;
using UnmanagedImageProcessing;
namespace ImageProcessing
{
	public partial class PSFGenerator : ImageToImageFilter
	{
		public struct ParameterSet
		{
			public double NumericalAperture; 

			public int Width; 

			public int Correction; 

			public bool ApplyCorrection; 

			public double RefractiveIndex; 

			public double xSpacing; 

			public double ySpacing; 

			public double zSpacing; 

			public double lambda; 

			public ParameterSet()
			{
				NumericalAperture = 1.0;
				Width = 64;
				Correction = 0;
				ApplyCorrection = false;
				RefractiveIndex = 1.0;
				xSpacing = 0.05;
				ySpacing = 0.05;
				zSpacing = 0.25;
				lambda = 0.666;
			}

			public ParameterSet(DMImageDescription pImageDescription)
			{
				NumericalAperture = 1.0;
				// Only Width comes from the image, taken from its x size; the other values are the
				// defaults.
				Width = (int)pImageDescription.GetDimDescription(0).NumberOfElements;
				Correction = 0;
				ApplyCorrection = false;
				RefractiveIndex = 1.0;
				xSpacing = 0.05;
				ySpacing = 0.05;
				zSpacing = 0.25;
				lambda = 0.666;
			}
		}

		protected ImageProcessing.PSFGenerator.ParameterSet m_Parameters;

		public override void UpdateOutputData()
		{
			GenerateOutputData();
		}

		public ImageProcessing.PSFGenerator.ParameterSet Parameters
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

		public void UsingExistingOutputImage()
		{
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe bool ProcessFrame_8bit(byte* pSrc, byte* pDest, DMImageDescription pImageDesc, int i, int framecount)
		{
			int psfWidth = m_Parameters.Width;
			TaldeVel.DMDimensionDescription xDimension = pImageDesc.GetDimDescription(0);
			TaldeVel.DMDimensionDescription yDimension = pImageDesc.GetDimDescription(1);
			int rows = (int)yDimension.NumberOfElements;
			int columns = (int)xDimension.NumberOfElements;
			int columnIncrement = (int)xDimension.MemoryIncrement.BytesInc;
			int rowIncrement = (int)yDimension.MemoryIncrement.BytesInc;
			byte* frame = pDest;
			// The buffer is shared static state; it is allocated here and freed before the method
			// returns.
			Module1.sdata = (ushort*)Module1.malloc((uint)(psfWidth * psfWidth * 2));
			for (int j = 0; j < pImageDesc.NumberOfChannels; j++)
			{
				byte* channelStart = frame + (int)pImageDesc.GetChannelDescription(j).MemoryOffset.BytesInc;
				onePlane(i, framecount, psfWidth);
				// Clips to the PSF size: a 512 x 512 image with Width 64 gets only its top-left 64
				// x 64 pixels written.
				if (rows > psfWidth)
				{
					rows = psfWidth;
				}
				if (columns > psfWidth)
				{
					columns = psfWidth;
				}
				// The guard is needed because the do-while runs once before testing, and a zero
				// count would wrap the uint counter.
				if (rows > 0)
				{
					int sourceRowOffset = 0;
					byte* destRow = channelStart;
					int sourceRowStride = psfWidth * 2;
					uint rowsLeft = (uint)rows;
					do
					{
						pDest = destRow;
						if (columns > 0)
						{
							int sourceOffset = sourceRowOffset;
							uint columnsLeft = (uint)columns;
							// Takes the second byte of each 16-bit sample, which is its high byte
							// on a little-endian machine: 0x1234 becomes 0x12.
							do
							{
								*pDest = *((byte*)Module1.sdata + sourceOffset + 1);
								pDest += columnIncrement;
								sourceOffset += 2;
								columnsLeft--;
							}
							while (columnsLeft != 0);
						}
						destRow += rowIncrement;
						sourceRowOffset = sourceRowStride + sourceRowOffset;
						rowsLeft--;
					}
					while (rowsLeft != 0);
				}
			}
			Module1.free(Module1.sdata);
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe bool ProcessFrame_16bit(ushort* pSrc, ushort* pDest, DMImageDescription pImageDesc, int i, int framecount)
		{
			int psfWidth = m_Parameters.Width;
			TaldeVel.DMDimensionDescription xDimension = pImageDesc.GetDimDescription(0);
			TaldeVel.DMDimensionDescription yDimension = pImageDesc.GetDimDescription(1);
			int rows = (int)yDimension.NumberOfElements;
			int columns = (int)xDimension.NumberOfElements;
			DMChannelDescription channelDescription = pImageDesc.GetChannelDescription(0);
			Module1.sdata = (ushort*)Module1.malloc((uint)(psfWidth * psfWidth * 2));
			for (int j = 0; j < pImageDesc.NumberOfChannels; j++)
			{
				// The byte offset is converted to 16-bit units, so a channel offset of 8192 bytes
				// becomes 4096.
				uint destOffset = (uint)(pImageDesc.GetChannelDescription(j).MemoryOffset.BytesInc >> 1);
				onePlane(i, framecount, psfWidth);
				if (rows > psfWidth)
				{
					rows = psfWidth;
				}
				if (columns > psfWidth)
				{
					columns = psfWidth;
				}
				if (rows > 0)
				{
					int sourceRowOffset = 0;
					int sourceRowStride = psfWidth * 2;
					uint rowsLeft = (uint)rows;
					do
					{
						int sourceOffset = sourceRowOffset;
						for (int k = 0; k < columns; k++)
						{
							// The shift by 4 maps the full 16-bit range onto 0 to 4095; for
							// example, 65535 becomes 4095.
							ushort sample = *(ushort*)((byte*)Module1.sdata + sourceOffset);
							*(pDest + destOffset + ((long)xDimension.MemoryIncrement.BytesInc * k >> 1)) = (ushort)(sample >> 4);
							sourceOffset += 2;
						}
						destOffset = (uint)(yDimension.MemoryIncrement.BytesInc >> 1) + destOffset;
						sourceRowOffset = sourceRowStride + sourceRowOffset;
						rowsLeft--;
					}
					while (rowsLeft != 0);
				}
			}
			Module1.free(Module1.sdata);
			return true;
		}

		private unsafe void fourn(float* data, uint* nn, int ndim, int isign)
		{
			// ntot is the total number of complex elements. data holds 2 * ntot floats from
			// data[1], alternating real and imaginary parts, and nn[1] to nn[ndim] give the sizes.
			uint ntot = 1u;
			for (int idim = 1; idim <= ndim; idim++)
			{
				ntot = nn[idim] * ntot;
			}
			uint nprev = 1u;
			// Dimensions are transformed from the last to the first. nprev counts the elements of
			// the dimensions already done, so ip1 is the step in floats between neighbours along
			// this dimension.
			for (int idim = ndim; idim >= 1; idim--)
			{
				uint n = nn[idim];
				uint ip1 = nprev << 1;
				uint ip2 = ip1 * n;
				uint nextPrev = n * nprev;
				// ip3 equals 2 * ntot: for sizes 4 and 8, the last dimension comes first and gives
				// 32 / 8 * 16 = 64.
				uint ip3 = ntot / nextPrev * ip2;
				uint i2rev = 1u;
				// Bit-reversal reordering along this dimension; this radix-2 scheme needs each
				// size to be a power of two.
				for (uint i2 = 1u; i2 <= ip2; i2 += ip1)
				{
					if (i2 < i2rev)
					{
						float* rev = data + i2rev;
						for (uint i1 = i2; i1 <= i2 + ip1 - 2u; i1 += 2u)
						{
							float* swap = rev;
							for (uint i3 = i1; i3 <= ip3; i3 += ip2)
							{
								float temp = data[i3];
								data[i3] = swap[0];
								swap[0] = temp;
								temp = data[i3 + 1];
								data[i3 + 1] = swap[1];
								swap[1] = temp;
								swap += ip2;
							}
							rev += 2;
						}
					}
					uint ibit = ip2 >> 1;
					while (ibit >= ip1 && i2rev > ibit)
					{
						i2rev -= ibit;
						ibit >>= 1;
					}
					i2rev += ibit;
				}
				uint ifp1 = ip1;
				// 2 pi times isign, where isign 1 or -1 picks the sign of the exponent; neither
				// direction divides by the element count.
				double twoPiSign = isign * 6.28318530717959;
				while (ifp1 < ip2)
				{
					uint ifp2 = ifp1 << 1;
					// ifp2 / ip1 is the length of the transforms combined at this stage: the first
					// pass, with ip1 2 and ifp1 2, gives 2 and theta = ±pi.
					double theta = twoPiSign / (ifp2 / ip1);
					double wtemp = Math.Sin(theta * 0.5);
					// wpr = -2 sin²(theta/2) and wpi = sin(theta) drive the recurrence that
					// rotates wr + i wi by theta without calling sine at each step.
					double wpr = wtemp * -2.0 * wtemp;
					double wpi = Math.Sin(theta);
					double wr = 1.0;
					double wi = 0.0;
					for (uint i3 = 1u; i3 <= ifp1; i3 += ip1)
					{
						for (uint i1 = i3; i1 <= i3 + ip1 - 2u; i1 += 2u)
						{
							float wrf = (float)wr;
							float wif = (float)wi;
							float* odd = data + ifp1 + i1;
							for (uint k1 = i1; k1 <= ip3; k1 += ifp2)
							{
								// Butterfly: the odd element times the twiddle factor is
								// subtracted from and added to the even element, computed in
								// double and stored as float.
								float tempr = (float)((double)odd[0] * wrf - (double)odd[1] * wif);
								float tempi = (float)((double)odd[1] * wrf + (double)odd[0] * wif);
								odd[0] = (float)((double)data[k1] - tempr);
								odd[1] = (float)((double)data[k1 + 1] - tempi);
								data[k1] = (float)(tempr + (double)data[k1]);
								data[k1 + 1] = (float)((double)data[k1 + 1] + tempi);
								odd += ifp2;
							}
						}
						wtemp = wr;
						wr = wr * wpr - wi * wpi + wr;
						wi = wi * wpr + wpi * wtemp + wi;
					}
					ifp1 = ifp2;
				}
				nprev = nextPrev;
			}
		}
	}
}
