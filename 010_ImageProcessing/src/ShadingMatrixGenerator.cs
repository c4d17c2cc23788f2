using System;
using TaldeVel;
using LCSDataStructures;
namespace ImageProcessing
{
	/// <summary>
	/// Makes the shading matrix of an illumination reference: its first plane smoothed with a box of an
	/// eighth of the image size, stretched so that the brightest point is at full scale.
	/// </summary>
	public class ShadingMatrixGenerator : ImageToImageFilter
	{
		public override void UpdateOutputData()
		{
			GenerateOutputData();
		}

		public override void GenerateOutputData()
		{
			m_pOutputImage = null;
			if (m_pInputImage == null)
				return;
			m_pOutputImage = CreateOutputImage("Shading matrix of " + GetType().Name);
			UpdateBlocks(-1, -1, delegate(CImageBlock src, CImageBlock dst, int channel)
			{
				// Only the first plane of the reference is used.
				if (m_CurrentBlockIndex > 0)
					return true;
				int half = Math.Max(1, Math.Max(src.SizeX, src.SizeY) / 16);
				double[] values = src.Read();
				double[] rows = new double[values.Length], smooth = new double[values.Length];
				for (int y = 0; y < src.SizeY; ++y)
					for (int x = 0; x < src.SizeX; ++x)
					{
						double sum = 0.0;
						int count = 0;
						for (int k = Math.Max(0, x - half); k <= Math.Min(src.SizeX - 1, x + half); ++k, ++count)
							sum += values[y * src.SizeX + k];
						rows[y * src.SizeX + x] = sum / count;
					}
				double max = 0.0;
				for (int y = 0; y < src.SizeY; ++y)
					for (int x = 0; x < src.SizeX; ++x)
					{
						double sum = 0.0;
						int count = 0;
						for (int k = Math.Max(0, y - half); k <= Math.Min(src.SizeY - 1, y + half); ++k, ++count)
							sum += rows[k * src.SizeX + x];
						smooth[y * src.SizeX + x] = sum / count;
						max = Math.Max(max, sum / count);
					}
				for (int i = 0; i < smooth.Length; ++i)
					smooth[i] = (max > 0.0) ? smooth[i] / max * dst.MaxValue : dst.MaxValue;
				dst.Write(smooth);
				return true;
			});
		}

		/// <summary>
		/// One 16 bit plane of the reference's size per channel.
		/// </summary>
		protected override DMImageDescription CreateOutputImageDescription()
		{
			if (m_pInputImage == null)
				return null;
			DMImageDescription pDesc = m_pInputImage.GetImageDescription();
			DMChannelDescription[] pChannels = new DMChannelDescription[pDesc.NumberOfChannels];
			for (int c = 0; c < pChannels.Length; ++c)
			{
				pChannels[c] = (DMChannelDescription)pDesc.GetChannelDescription(c).Clone();
				pChannels[c].Resolution = 16;
				pChannels[c].DataType = EDataType.eInteger;
			}
			return CreateCompactDescription(new DMDimensionDescription[] { pDesc.GetDimDescription(0), pDesc.GetDimDescription(1) }, pChannels);
		}
	}
}
