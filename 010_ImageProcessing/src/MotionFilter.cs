using ProgressInformation;
using TaldeVel;
using System.Runtime.CompilerServices;
using LCSDataStructures;
using System;
namespace ImageProcessing
{
	public class MotionFilter : ImageToImageFilter
	{
		public struct ParameterSet
		{
			/// <summary>
			/// Default binning is 4x4 pixels.
			/// </summary>
			public byte BinningX; 
			public byte BinningY; 

			public ParameterSet()
			{
				BinningX = 4;
				BinningY = 4;
			}
		}

		protected ImageProcessing.MotionFilter.ParameterSet m_Parameters;

		public ImageProcessing.MotionFilter.ParameterSet Parameters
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

		public MotionFilter()
		{
			m_Parameters = new ImageProcessing.MotionFilter.ParameterSet();
		}

		public override void UpdateOutputData()
		{
			GenerateOutputData();
		}

		/// <summary>
		/// Estimates how the first channel moves from each frame (dimension 2) to the next: every bin of
		/// BinningX x BinningY pixels is matched against the next frame within a search range of one bin, and
		/// the best shift (least sum of absolute differences) is written as signed bytes dX (channel 0) and
		/// dY (channel 1) into all pixels of the bin. The last frame has no successor and stays 0.
		/// </summary>
		public override unsafe void GenerateOutputData()
		{
			m_pOutputImage = null;
			if (!VerifyParameters())
				return;
			m_pOutputImage = CreateOutputImage(GetType().ToString());
			int binX = Math.Max(1, (int)m_Parameters.BinningX), binY = Math.Max(1, (int)m_Parameters.BinningY);
			UpdatePlanes(2, 2, delegate(CImageBlock[] src, CImageBlock[] dst)
			{
				CImageBlock frames = src[0];
				long dYOffset = dst[1].Data - dst[0].Data;
				for (int t = 0; t + 1 < frames.SizeZ; ++t)
				{
					for (int by = 0; by < frames.SizeY; by += binY)
						for (int bx = 0; bx < frames.SizeX; bx += binX)
						{
							int bestX = 0, bestY = 0;
							double best = double.MaxValue;
							for (int dy = -binY; dy <= binY; ++dy)
								for (int dx = -binX; dx <= binX; ++dx)
								{
									double sad = 0.0;
									for (int y = by; y < Math.Min(by + binY, frames.SizeY); ++y)
										for (int x = bx; x < Math.Min(bx + binX, frames.SizeX); ++x)
										{
											int x2 = Math.Max(0, Math.Min(frames.SizeX - 1, x + dx));
											int y2 = Math.Max(0, Math.Min(frames.SizeY - 1, y + dy));
											sad += Math.Abs(frames.Get(x2, y2, t + 1) - frames.Get(x, y, t));
										}
									// A shift wins only if it matches better, so ties keep the smaller earlier shift or none.
									if (sad < best || (sad == best && dx * dx + dy * dy < bestX * bestX + bestY * bestY))
									{
										best = sad;
										bestX = dx;
										bestY = dy;
									}
								}
							for (int y = by; y < Math.Min(by + binY, frames.SizeY); ++y)
								for (int x = bx; x < Math.Min(bx + binX, frames.SizeX); ++x)
								{
									byte* p = dst[0].Data + x * dst[0].IncX + y * dst[0].IncY + t * dst[0].IncZ;
									*(sbyte*)p = (sbyte)bestX;
									*(sbyte*)(p + dYOffset) = (sbyte)bestY;
								}
						}
					if (!m_pUnmanagedFilter->ReportProgress((t + 1.0) / frames.SizeZ))
						return false;
				}
				return true;
			});
		}

		/// <summary>
		/// Needs at least two frames along dimension 2.
		/// </summary>
		protected override bool VerifyParameters()
		{
			return m_pInputImage != null && m_pInputImage.GetImageDescription().NumberOfDimensions >= 3
				&& m_pInputImage.GetImageDescription().GetDimDescription(2).NumberOfElements > 1;
		}

		/// <summary>
		/// The input's dimensions with the 8 bit channels dX and dY.
		/// </summary>
		protected override DMImageDescription CreateOutputImageDescription()
		{
			if (m_pInputImage == null)
				return null;
			DMImageDescription pInDesc = m_pInputImage.GetImageDescription();
			DMDimensionDescription[] pDims = new DMDimensionDescription[pInDesc.NumberOfDimensions];
			for (int i = 0; i < pDims.Length; ++i)
				pDims[i] = pInDesc.GetDimDescription(i);
			DMChannelDescription pX = (DMChannelDescription)pInDesc.GetChannelDescription(0).Clone();
			pX.Resolution = 8;
			pX.NameOfMeasuredQuantity = "dX";
			DMChannelDescription pY = (DMChannelDescription)pX.Clone();
			pY.NameOfMeasuredQuantity = "dY";
			return CreateCompactDescription(pDims, new DMChannelDescription[] { pX, pY });
		}

	}
}
