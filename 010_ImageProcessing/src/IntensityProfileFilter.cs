/*
 * Builds two sections through the z stack of the input: an x by z image along one row and a z by y
 * image along one column. Each section averages or sums a band of Height rows or columns. The
 * sections are kept until a parameter change clears them, and the XZSection and ZYSection getters
 * recompute both whenever the requested one is missing.
 */
using System.Drawing;
using LCSDataStructures;
using TaldeVel;
using ProgressInformation;
using System;
namespace ImageProcessing
{
	public class IntensityProfileFilter : ImageFilter
	{
		public struct ParameterSet
		{
			public Point XYPosition; 

			public int Height; 

			public bool Sum; 

			/// <summary>
			/// Defaults: position (0, 0), Height 0 (a single row or column) and averaging.
			/// </summary>
			public ParameterSet()
			{
				Point xYPosition = new Point(0, 0);
				XYPosition = xYPosition;
				Height = 0;
				Sum = false;
			}
		}

		protected ImageProcessing.IntensityProfileFilter.ParameterSet m_Parameters;

		protected DMImage m_pXZSection;

		protected DMImage m_pZYSection;

		public ImageProcessing.IntensityProfileFilter.ParameterSet Parameters
		{
			get
			{
				return m_Parameters;
			}
			set
			{
				// Any position, height or Sum change clears both sections so they are recomputed.
				if (m_Parameters.XYPosition != value.XYPosition || m_Parameters.Height != value.Height || m_Parameters.Sum != value.Sum)
				{
					m_pXZSection = null;
					m_pZYSection = null;
					m_Parameters = value;
				}
			}
		}

		public IntensityProfileFilter()
		{
			m_Parameters = new ImageProcessing.IntensityProfileFilter.ParameterSet();
		}

		/// <summary>
		/// Builds the two sections through the z stack of the input at XYPosition: XZSection along the row
		/// XYPosition.Y (x by z) and ZYSection along the column XYPosition.X (z by y). Height rows (columns)
		/// around the position are averaged, or added up with Sum; Height 0 takes the one row (column).
		/// </summary>
		public unsafe void GenerateOutputData()
		{
			// Cleared first, so with no input or no z dimension both sections stay null.
			m_pXZSection = null;
			m_pZYSection = null;
			if (m_pInputImage == null)
				return;
			DMImageDescription pDesc = m_pInputImage.GetImageDescription();
			// z may be any dimension; x and y are taken as dimensions 0 and 1.
			int zIndex = ImageToImageFilter.GetDimIndex(pDesc, EDimIdentifier.eDim_z);
			if (zIndex < 0)
				return;
			DMDimensionDescription pX = pDesc.GetDimDescription(0), pY = pDesc.GetDimDescription(1), pZ = pDesc.GetDimDescription(zIndex);
			DMChannelDescription[] pChannels = new DMChannelDescription[pDesc.NumberOfChannels];
			for (int c = 0; c < pChannels.Length; ++c)
				pChannels[c] = pDesc.GetChannelDescription(c);
			DMDimensionDescription pZAsY = (DMDimensionDescription)pZ.Clone();
			// The z description is cloned and relabelled so it can serve as the y axis of
			// XZSection and as the x axis of ZYSection; its size and spacing stay those of z.
			pZAsY.DimID = EDimIdentifier.eDim_y;
			DMDimensionDescription pZAsX = (DMDimensionDescription)pZ.Clone();
			pZAsX.DimID = EDimIdentifier.eDim_x;
			m_pXZSection = DMImage.CreateNewImage("XZSection", "XZSection",
				ImageToImageFilter.CreateCompactDescription(new DMDimensionDescription[] { pX, pZAsY }, pChannels));
			m_pZYSection = DMImage.CreateNewImage("ZYSection", "ZYSection",
				ImageToImageFilter.CreateCompactDescription(new DMDimensionDescription[] { pZAsX, pY }, pChannels));
			// Height 5 gives half 2, a band of the five rows Y-2 to Y+2. An even Height 4 gives
			// half 1, which is only three rows, and Height 0, 1 or 2 gives the single row.
			int half = Math.Max(0, m_Parameters.Height - 1) / 2;
			MemoryAccess pInAccess = m_pInputImage.GetMemory(false);
			// The sections are opened for writing, and all three accesses are released in finally.
			MemoryAccess pXZAccess = m_pXZSection.GetMemory(true), pZYAccess = m_pZYSection.GetMemory(true);
			try
			{
				byte* pIn = (byte*)pInAccess.GetMemoryPtr();
				for (int c = 0; c < pChannels.Length; ++c)
				{
					// Passing zIndex makes z the block's third axis, so volume.Get(x, y, z) walks
					// the stack.
					CImageBlock volume = ImageToImageFilter.CreateImageBlock(pIn, pDesc, c, 0, zIndex);
					CImageBlock xz = ImageToImageFilter.CreateImageBlock((byte*)pXZAccess.GetMemoryPtr(), m_pXZSection.GetImageDescription(), c, 0, -1);
					CImageBlock zy = ImageToImageFilter.CreateImageBlock((byte*)pZYAccess.GetMemoryPtr(), m_pZYSection.GetImageDescription(), c, 0, -1);
					for (int z = 0; z < volume.SizeZ; ++z)
					{
						// The section's y axis is z, so row z of XZSection holds the band along x
						// for slice z.
						for (int x = 0; x < volume.SizeX; ++x)
							xz.Set(x, z, 0, Combine(volume, x, x, m_Parameters.XYPosition.Y - half, m_Parameters.XYPosition.Y + half, z));
						// ZYSection works the same way with the roles of x and z swapped, so
						// column z holds slice z.
						for (int y = 0; y < volume.SizeY; ++y)
							zy.Set(z, y, 0, Combine(volume, m_Parameters.XYPosition.X - half, m_Parameters.XYPosition.X + half, y, y, z));
					}
				}
			}
			finally
			{
				pInAccess.Dispose();
				pXZAccess.Dispose();
				pZYAccess.Dispose();
			}
		}

		/// <summary>
		/// Mean (or sum) of the samples x0...x1, y0...y1 of slice z that lie in the volume.
		/// </summary>
		private double Combine(CImageBlock volume, int x0, int x1, int y0, int y1, int z)
		{
			double sum = 0.0;
			int count = 0;
			// The band is clipped to the volume, so a band lying partly outside uses fewer
			// samples.
			for (int y = Math.Max(0, y0); y <= Math.Min(volume.SizeY - 1, y1); ++y)
				for (int x = Math.Max(0, x0); x <= Math.Min(volume.SizeX - 1, x1); ++x)
				{
					sum += volume.Get(x, y, z);
					++count;
				}
			// A band lying wholly outside the volume gives 0 instead of a division by zero.
			return (m_Parameters.Sum || count == 0) ? sum : sum / count;
		}

		public DMImage XZSection
		{
			get
			{
				if (m_pXZSection == null)
				{
					// Without an input or a z dimension the section stays null, and it is
					// recomputed on every access.
					GenerateOutputData();
				}
				return m_pXZSection;
			}
		}

		public DMImage ZYSection
		{
			get
			{
				if (m_pZYSection == null)
				{
					GenerateOutputData();
				}
				return m_pZYSection;
			}
		}
	}
}
