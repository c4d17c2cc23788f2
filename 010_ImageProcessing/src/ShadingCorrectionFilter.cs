using System;
using TaldeVel;
using LCSDataStructures;
namespace ImageProcessing
{
	/// <summary>
	/// Flat field correction: divides every plane of the selected channels by the shading matrix, relative
	/// to the matrix's mean.
	/// </summary>
	public class ShadingCorrectionFilter : ImageToImageFilter
	{
		private IImage m_pShadingMatrix;

		private uint m_ChannelMask = uint.MaxValue;

		/// <summary>
		/// Shading matrix made by ShadingMatrixGenerator: one plane of the input's size, one channel for all
		/// or one per channel.
		/// </summary>
		public IImage ShadingMatrix
		{
			get
			{
				return m_pShadingMatrix;
			}
			set
			{
				m_pShadingMatrix = value;
				InvokeParametersChanged(this);
			}
		}

		/// <summary>
		/// Channels to correct, one bit per channel; the others are copied.
		/// </summary>
		public uint ChannelMask
		{
			get
			{
				return m_ChannelMask;
			}
			set
			{
				m_ChannelMask = value;
				InvokeParametersChanged(this);
			}
		}

		public override void UpdateOutputData()
		{
			GenerateOutputData();
		}

		protected override bool VerifyParameters()
		{
			return m_pInputImage != null && m_pShadingMatrix != null
				&& m_pShadingMatrix.GetImageDescription().GetDimDescription(0).NumberOfElements == m_pInputImage.GetImageDescription().GetDimDescription(0).NumberOfElements
				&& m_pShadingMatrix.GetImageDescription().GetDimDescription(1).NumberOfElements == m_pInputImage.GetImageDescription().GetDimDescription(1).NumberOfElements;
		}

		/// <summary>
		/// out = in * mean(matrix) / matrix for pixels where the matrix is above 0; without a matrix
		/// the input passes unchanged (the viewer's ratio chain and FRET SE begin with this filter).
		/// </summary>
		public override unsafe void GenerateOutputData()
		{
			m_pOutputImage = (m_pShadingMatrix == null) ? m_pInputImage : null;
			if (!VerifyParameters())
				return;
			IImage pMatrix = m_pShadingMatrix;
			DMImageDescription pMatrixDesc = pMatrix.GetImageDescription();
			uint mask = m_ChannelMask;
			MemoryAccess pAccess = pMatrix.GetMemory(false);
			try
			{
				byte* pMatrixBase = (byte*)pAccess.GetMemoryPtr();
				GenerateBlocks(false, delegate(CImageBlock src, CImageBlock dst, int channel)
				{
					bool bCorrect = (mask & (1u << channel)) != 0;
					double[] matrix = CreateImageBlock(pMatrixBase, pMatrixDesc, Math.Min(channel, pMatrixDesc.NumberOfChannels - 1), 0, -1).Read();
					double mean = 0.0;
					foreach (double value in matrix)
						mean += value / matrix.Length;
					for (int y = 0; y < src.SizeY; ++y)
						for (int x = 0; x < src.SizeX; ++x)
						{
							double value = src.Get(x, y, 0);
							double m = matrix[y * src.SizeX + x];
							dst.Set(x, y, 0, (bCorrect && m > 0.0) ? value * mean / m : value);
						}
					return true;
				});
			}
			finally
			{
				pAccess.Dispose();
			}
		}
	}
}
