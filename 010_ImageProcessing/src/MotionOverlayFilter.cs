/*
 * Draws motion vectors from a separate motion image over a copy of the input; channels 0 and 1 of
 * the motion image hold x and y shifts as signed bytes. Each block is copied first. Then, on a
 * grid with a step of ArrowSpacing pixels, the vector at each grid point is drawn as a line at the
 * block's maximum value, with a two-pixel tip mark.
 */
using ProgressInformation;
using TaldeVel;
using System.Runtime.CompilerServices;
using LCSDataStructures;
using System;
namespace ImageProcessing
{
	public class MotionOverlayFilter : ImageToImageFilter
	{
		public struct ParameterSet
		{
			public byte ArrowSpacing; 
			public ParameterSet()
			{
				ArrowSpacing = 4;
			}
		}

		protected IImage m_pMotionInputImage;

		protected ImageProcessing.MotionOverlayFilter.ParameterSet m_Parameters;

		public MotionOverlayFilter()
		{
			m_pMotionInputImage = null;
			// The field starts zeroed rather than through ParameterSet(), so the spacing is set to
			// the same default here.
			m_Parameters.ArrowSpacing = 4;
		}

		public TaldeVel.IImage MotionInputImage
		{
			get
			{
				return m_pMotionInputImage;
			}
			set
			{
				m_pMotionInputImage = value;
				Filter.VerifyImage(value, 2);
			}
		}

		public override void UpdateOutputData()
		{
			GenerateOutputData();
		}

		/// <summary>
		/// Copies the input and draws the motion vectors of MotionInputImage (dX, dY as signed bytes) into every
		/// channel as lines of full intensity, one every ArrowSpacing pixels, each with its tip marked.
		/// </summary>
		public override unsafe void GenerateOutputData()
		{
			m_pOutputImage = null;
			if (!VerifyParameters())
				return;
			m_pOutputImage = CreateOutputImage(GetType().ToString());
			IImage pMotion = m_pMotionInputImage;
			DMImageDescription pMotionDesc = pMotion.GetImageDescription();
			// A spacing of 0 is treated as 1.
			int spacing = Math.Max(1, (int)m_Parameters.ArrowSpacing);
			MemoryAccess pMotionAccess = pMotion.GetMemory(false);
			try
			{
				byte* pMotionBase = (byte*)pMotionAccess.GetMemoryPtr();
				UpdateBlocks(false, delegate(CImageBlock src, CImageBlock dst, int channel)
				{
					for (int y = 0; y < src.SizeY; ++y)
						for (int x = 0; x < src.SizeX; ++x)
							dst.Set(x, y, 0, src.Get(x, y, 0));
					// The motion plane is taken at the same block index as the block being drawn,
					// so motion plane i is drawn onto input block i.
					CImageBlock motionX = CreateImageBlock(pMotionBase, pMotionDesc, 0, GetBlockOffset(pMotionDesc, -1, m_CurrentBlockIndex), -1);
					// This is the byte distance from the dX value to the dY value of the same
					// pixel, added to the dX pointer below.
					long dYOffset = (long)pMotionDesc.GetChannelDescription(1).MemoryOffset.BytesInc - (long)pMotionDesc.GetChannelDescription(0).MemoryOffset.BytesInc;
					// The grid starts at half a spacing: spacing 4 samples rows and columns 2, 6,
					// 10 and so on, within the bounds of both images.
					for (int y = spacing / 2; y < Math.Min(src.SizeY, motionX.SizeY); y += spacing)
						for (int x = spacing / 2; x < Math.Min(src.SizeX, motionX.SizeX); x += spacing)
						{
							byte* p = motionX.Data + x * motionX.IncX + y * motionX.IncY;
							int dx = *(sbyte*)p, dy = *(sbyte*)(p + dYOffset);
							if (dx == 0 && dy == 0)
								continue;
							// Twice the longer component gives steps of at most half a pixel: dx 3
							// and dy -1 give 6 steps, at points x + 0.5k, y - k/6.
							int steps = Math.Max(Math.Abs(dx), Math.Abs(dy)) * 2;
							for (int k = 0; k <= steps; ++k)
								Plot(dst, x + dx * k / (double)steps, y + dy * k / (double)steps);
							// The tip is marked one pixel to the right of the vector's end and one
							// pixel below it.
							Plot(dst, x + dx + 1, y + dy);
							Plot(dst, x + dx, y + dy + 1);
						}
					return true;
				});
			}
			finally
			{
				pMotionAccess.Dispose();
			}
		}

		/// <summary>
		/// The motion image needs the channels dX and dY and the input's plane size.
		/// </summary>
		protected override bool VerifyParameters()
		{
			// Only the plane size is compared; further dimensions of the two images are not.
			return m_pInputImage != null && m_pMotionInputImage != null && m_pMotionInputImage.GetImageDescription().NumberOfChannels >= 2
				&& m_pMotionInputImage.GetImageDescription().GetDimDescription(0).NumberOfElements == m_pInputImage.GetImageDescription().GetDimDescription(0).NumberOfElements
				&& m_pMotionInputImage.GetImageDescription().GetDimDescription(1).NumberOfElements == m_pInputImage.GetImageDescription().GetDimDescription(1).NumberOfElements;
		}

		private static void Plot(CImageBlock block, double x, double y)
		{
			// Math.Round rounds halves to even, so 2.5 plots at 2; points outside the block are
			// dropped.
			int ix = (int)Math.Round(x), iy = (int)Math.Round(y);
			if (ix >= 0 && iy >= 0 && ix < block.SizeX && iy < block.SizeY)
				block.Set(ix, iy, 0, block.MaxValue);
		}

		public ImageProcessing.MotionOverlayFilter.ParameterSet Parameters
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
	}
}
