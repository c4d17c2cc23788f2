/*
 * Cuts two orthogonal sections through the stack of a 3D image at one x/y point: XZ is x against
 * stack depth along the row, and ZY is stack depth against y along the column, for every channel.
 * The two sections are kept in fields; the Parameters and InputImage setters clear them, and the
 * section getters rebuild both on the next read. Images with fewer than three dimensions leave
 * both sections null, so each getter call tries again and returns null.
 */
using System;
using System.Drawing;
using TaldeVel;
using LCSDataStructures;
namespace ImageProcessing
{
	/// <summary>
	/// Orthogonal sections through the stack (dimension 2) of an image: XZSection along the row and
	/// ZYSection along the column of XYPosition, with the stack stretched by AspectRatio.
	/// </summary>
	public class SectioningFilter : ImageFilter
	{
		public struct ParameterSet
		{
			public Point XYPosition;

			/// <summary>
			/// Positions in the dimensions above 2 (e.g. time) of the stack to cut.
			/// </summary>
			public int[] DimPositions;

			/// <summary>
			/// Height of a stack step in the sections in units of the pixel width.
			/// </summary>
			public double AspectRatio;

			public ParameterSet()
			{
				XYPosition = new Point(0, 0);
				DimPositions = new int[0];
				AspectRatio = 1.0;
			}
		}

		protected ImageProcessing.SectioningFilter.ParameterSet m_Parameters = new ImageProcessing.SectioningFilter.ParameterSet();

		protected DMImage m_pXZSection;

		protected DMImage m_pZYSection;

		/// <summary>
		/// New parameters drop the sections made before.
		/// </summary>
		public ImageProcessing.SectioningFilter.ParameterSet Parameters
		{
			get
			{
				return m_Parameters;
			}
			set
			{
				m_Parameters = value;
				// Clearing the cache makes the next XZSection or ZYSection read cut again with the
				// new parameters.
				m_pXZSection = null;
				m_pZYSection = null;
				InvokeParametersChanged(this);
			}
		}

		public override IImage InputImage
		{
			set
			{
				base.InputImage = value;
				m_pXZSection = null;
				m_pZYSection = null;
			}
		}

		public DMImage XZSection
		{
			get
			{
				if (m_pXZSection == null)
					GenerateOutputData();
				return m_pXZSection;
			}
		}

		public DMImage ZYSection
		{
			get
			{
				if (m_pZYSection == null)
					GenerateOutputData();
				return m_pZYSection;
			}
		}

		/// <summary>
		/// Cuts both sections; each stack step is repeated (nearest) to AspectRatio times its size.
		/// </summary>
		public unsafe void GenerateOutputData()
		{
			if (m_pInputImage == null || m_pInputImage.GetImageDescription().NumberOfDimensions < 3)
				return;
			DMImageDescription pDesc = m_pInputImage.GetImageDescription();
			DMDimensionDescription pX = pDesc.GetDimDescription(0), pY = pDesc.GetDimDescription(1), pZ = pDesc.GetDimDescription(2);
			// The stack is stretched to depth rows, with AspectRatio floored at 0.01 and at least
			// one row. For example, 20 stack steps with AspectRatio 2.5 give 50 rows.
			int depth = Math.Max(1, (int)Math.Round(pZ.NumberOfElements * Math.Max(0.01, m_Parameters.AspectRatio)));
			DMChannelDescription[] pChannels = new DMChannelDescription[pDesc.NumberOfChannels];
			for (int c = 0; c < pChannels.Length; ++c)
				pChannels[c] = pDesc.GetChannelDescription(c);
			// The z dimension is cloned and relabelled so it serves as the y axis of XZ and, in a
			// second clone, the x axis of ZY, each with depth elements.
			DMDimensionDescription pZAsY = (DMDimensionDescription)pZ.Clone();
			pZAsY.DimID = EDimIdentifier.eDim_y;
			pZAsY.NumberOfElements = (ulong)depth;
			DMDimensionDescription pZAsX = (DMDimensionDescription)pZAsY.Clone();
			pZAsX.DimID = EDimIdentifier.eDim_x;
			DMImage pXZ = DMImage.CreateNewImage("XZSection", "XZSection",
				ImageToImageFilter.CreateCompactDescription(new DMDimensionDescription[] { pX, pZAsY }, pChannels));
			DMImage pZY = DMImage.CreateNewImage("ZYSection", "ZYSection",
				ImageToImageFilter.CreateCompactDescription(new DMDimensionDescription[] { pZAsX, pY }, pChannels));
			// Byte offset of the chosen position in dimensions 3 and up (for example time).
			// Missing entries count as 0 and negative ones are clamped to 0, so DimPositions {4}
			// with a step of B bytes gives 4B.
			ulong offset = 0;
			for (int d = 3; d < pDesc.NumberOfDimensions; ++d)
				if (m_Parameters.DimPositions != null && d - 3 < m_Parameters.DimPositions.Length)
					offset += pDesc.GetDimDescription(d).MemoryIncrement.BytesInc * (ulong)Math.Max(0, m_Parameters.DimPositions[d - 3]);
			MemoryAccess pInAccess = m_pInputImage.GetMemory(false), pXZAccess = pXZ.GetMemory(true), pZYAccess = pZY.GetMemory(true);
			try
			{
				// Out-of-range positions are clamped, so the cut falls on the nearest edge row or
				// column.
				int px = Math.Max(0, Math.Min((int)pX.NumberOfElements - 1, m_Parameters.XYPosition.X));
				int py = Math.Max(0, Math.Min((int)pY.NumberOfElements - 1, m_Parameters.XYPosition.Y));
				for (int c = 0; c < pChannels.Length; ++c)
				{
					CImageBlock volume = ImageToImageFilter.CreateImageBlock((byte*)pInAccess.GetMemoryPtr(), pDesc, c, offset, 2);
					CImageBlock xz = ImageToImageFilter.CreateImageBlock((byte*)pXZAccess.GetMemoryPtr(), pXZ.GetImageDescription(), c, 0, -1);
					CImageBlock zy = ImageToImageFilter.CreateImageBlock((byte*)pZYAccess.GetMemoryPtr(), pZY.GetImageDescription(), c, 0, -1);
					for (int k = 0; k < depth; ++k)
					{
						// Nearest stack slice for output row k: floor(k * SizeZ / depth), capped
						// at SizeZ - 1. With SizeZ 20 and depth 50, k = 7 gives 140 / 50 = 2.8, so
						// slice 2.
						int z = Math.Min(volume.SizeZ - 1, (int)(k * volume.SizeZ / (double)depth));
						for (int x = 0; x < volume.SizeX; ++x)
							xz.Set(x, k, 0, volume.Get(x, py, z));
						for (int y = 0; y < volume.SizeY; ++y)
							zy.Set(k, y, 0, volume.Get(px, y, z));
					}
				}
			}
			finally
			{
				pInAccess.Dispose();
				pXZAccess.Dispose();
				pZYAccess.Dispose();
			}
			// The cache is filled only after every channel has been copied and the memory
			// released.
			m_pXZSection = pXZ;
			m_pZYSection = pZY;
		}
	}
}
