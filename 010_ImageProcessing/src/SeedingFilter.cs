using System;
using System.Collections.Generic;
using TaldeVel;
using LCSDataStructures;
namespace ImageProcessing
{
	/// <summary>
	/// Region growing: keeps the connected region of one channel around a seeding point whose values lie
	/// between the thresholds.
	/// </summary>
	public class SeedingFilter : ImageToImageFilter
	{
		/// <summary>
		/// Voxel position.
		/// </summary>
		public struct Point3D
		{
			public int X;

			public int Y;

			public int Z;
		}

		public struct ParameterSet
		{
			/// <summary>
			/// Voxel the region grows from.
			/// </summary>
			public Point3D SeedingPoint;

			/// <summary>
			/// Channel the region is grown in.
			/// </summary>
			public int ChannelIndex;

			/// <summary>
			/// Smallest value that belongs to the region.
			/// </summary>
			public int LowerThreshold;

			/// <summary>
			/// Largest value that belongs to the region.
			/// </summary>
			public int UpperThreshold;

			/// <summary>
			/// Write a binary mask: the region at the channel's largest value, the rest 0.
			/// </summary>
			public bool BinaryOutput;

			public ParameterSet()
			{
				SeedingPoint = new Point3D();
				ChannelIndex = 0;
				LowerThreshold = 0;
				UpperThreshold = 255;
				BinaryOutput = false;
			}
		}

		protected ImageProcessing.SeedingFilter.ParameterSet m_Parameters = new ImageProcessing.SeedingFilter.ParameterSet();

		public ImageProcessing.SeedingFilter.ParameterSet Parameters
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
			return m_pInputImage != null && m_Parameters.ChannelIndex >= 0
				&& m_Parameters.ChannelIndex < m_pInputImage.GetImageDescription().NumberOfChannels;
		}

		/// <summary>
		/// Grows the region through the 6 face neighbours of each voxel of every z stack; the output channel
		/// keeps the values of the region (or with BinaryOutput holds the largest value there) and is 0 elsewhere.
		/// </summary>
		public override void GenerateOutputData()
		{
			m_pOutputImage = null;
			if (!VerifyParameters())
				return;
			m_pOutputImage = CreateOutputImage(GetType().ToString());
			ParameterSet p = m_Parameters;
			int zIndex = GetDimIndex(m_pInputImage.GetImageDescription(), EDimIdentifier.eDim_z);
			int outZ = GetDimIndex(m_pOutputImage.GetImageDescription(), EDimIdentifier.eDim_z);
			UpdatePlanes(zIndex, outZ, delegate(CImageBlock[] src, CImageBlock[] dst)
			{
				CImageBlock block = src[p.ChannelIndex];
				double[] values = block.Read();
				bool[] inside = new bool[values.Length];
				Stack<int> open = new Stack<int>();
				int seed = (p.SeedingPoint.Z * block.SizeY + p.SeedingPoint.Y) * block.SizeX + p.SeedingPoint.X;
				if (p.SeedingPoint.X >= 0 && p.SeedingPoint.Y >= 0 && p.SeedingPoint.Z >= 0 && p.SeedingPoint.X < block.SizeX
					&& p.SeedingPoint.Y < block.SizeY && p.SeedingPoint.Z < block.SizeZ && InRange(values[seed], p))
				{
					inside[seed] = true;
					open.Push(seed);
				}
				int plane = block.SizeX * block.SizeY;
				while (open.Count > 0)
				{
					int i = open.Pop();
					int x = i % block.SizeX, y = (i / block.SizeX) % block.SizeY, z = i / plane;
					int[] neighbours = {
						(x > 0) ? i - 1 : -1, (x + 1 < block.SizeX) ? i + 1 : -1,
						(y > 0) ? i - block.SizeX : -1, (y + 1 < block.SizeY) ? i + block.SizeX : -1,
						(z > 0) ? i - plane : -1, (z + 1 < block.SizeZ) ? i + plane : -1 };
					foreach (int n in neighbours)
						if (n >= 0 && !inside[n] && InRange(values[n], p))
						{
							inside[n] = true;
							open.Push(n);
						}
				}
				for (int i = 0; i < values.Length; ++i)
					if (!inside[i])
						values[i] = 0.0;
					else if (p.BinaryOutput)
						values[i] = dst[0].MaxValue;
				dst[0].Write(values);
				return true;
			});
		}

		private static bool InRange(double value, ParameterSet p)
		{
			return value >= p.LowerThreshold && value <= p.UpperThreshold;
		}

		/// <summary>
		/// The input's dimensions with the seeded channel only.
		/// </summary>
		protected override DMImageDescription CreateOutputImageDescription()
		{
			if (m_pInputImage == null)
				return null;
			DMImageDescription pDesc = m_pInputImage.GetImageDescription();
			DMDimensionDescription[] pDims = new DMDimensionDescription[pDesc.NumberOfDimensions];
			for (int i = 0; i < pDims.Length; ++i)
				pDims[i] = pDesc.GetDimDescription(i);
			int channel = Math.Max(0, Math.Min(m_Parameters.ChannelIndex, pDesc.NumberOfChannels - 1));
			return CreateCompactDescription(pDims, new DMChannelDescription[] { pDesc.GetChannelDescription(channel) });
		}
	}
}
