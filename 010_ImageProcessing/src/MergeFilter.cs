/*
 * Joins two images into one. It either places the second image's elements after the first's along
 * a chosen dimension, or appends the second image's channels after the first's. With
 * ApplyRealWorldPositions, the image with the smaller origin along the merge dimension goes first,
 * in both the output description and the copy. GenerateOutputData walks the output plane by plane
 * and copies each channel from the input that supplies it. It drops the output when progress
 * reporting or StopExecution cancels.
 */
using ProgressInformation;
using TaldeVel;
using System.Runtime.CompilerServices;
using LCSDataStructures;
using System;
namespace ImageProcessing
{
	public class MergeFilter : ImageToImageFilter
	{
		public struct ParameterSet
		{
			public EDimIdentifier MergeDimension; 

			public bool ChannelMerge; 

			public bool ApplyRealWorldPositions; 

			public ParameterSet()
			{
				MergeDimension = EDimIdentifier.eDimInvalid;
				ChannelMerge = false;
				ApplyRealWorldPositions = false;
			}
		}

		protected ImageProcessing.MergeFilter.ParameterSet m_Parameters;

		public MergeFilter(IImage pFirstImage, IImage pSecondImage)
		{
			m_Parameters = new ImageProcessing.MergeFilter.ParameterSet();
			InputImage = pFirstImage;
			SecondInputImage = pSecondImage;
		}

		private IImage m_pInputImage2;

		public IImage SecondInputImage
		{
			get
			{
				return m_pInputImage2;
			}
			set
			{
				m_pInputImage2 = value;
				Filter.VerifyImage(value, 2);
			}
		}

		public ImageProcessing.MergeFilter.ParameterSet Parameters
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

		public override void UpdateOutputData()
		{
			GenerateOutputData();
		}

		/// <summary>
		/// Puts the second image behind the first along MergeDimension, or its channels behind the first's
		/// channels (ChannelMerge). All other dimensions must have the same sizes.
		/// </summary>
		public override unsafe void GenerateOutputData()
		{
			m_pOutputImage = null;
			if (!VerifyParameters())
				return;
			IImage pFirst = m_pInputImage, pSecond = m_pInputImage2;
			// The order comes from the same SecondComesFirst that CreateOutputImageDescription
			// uses, so the layout and the copy agree.
			if (SecondComesFirst())
			{
				pFirst = m_pInputImage2;
				pSecond = m_pInputImage;
			}
			// Reset before the output image is created, because the description depends on the
			// parameters and on the input order chosen above.
			m_pOutputImageDescription = null;
			m_pOutputImage = CreateOutputImage(GetType().ToString());
			DMImageDescription pOutDesc = m_pOutputImage.GetImageDescription();
			DMImageDescription pFirstDesc = pFirst.GetImageDescription(), pSecondDesc = pSecond.GetImageDescription();
			int firstChannels = pFirstDesc.NumberOfChannels;
			// -1 for a channel merge; otherwise the merge dimension's index in the output, which
			// is the last index when the first image lacked that dimension.
			int mergeIndex = m_Parameters.ChannelMerge ? -1 : GetDimIndex(pOutDesc, m_Parameters.MergeDimension);
			// The first image's element count along the merge dimension, or 1 if it lacks that
			// dimension. With z sizes 10 and 5, output z runs from 0 to 14, and z 10 to 14 come
			// from the second image's z 0 to 4.
			ulong firstCount = (mergeIndex < 0 || !pFirstDesc.HasDimension(m_Parameters.MergeDimension)) ? 1
				: pFirstDesc.GetDimDescription(m_Parameters.MergeDimension).NumberOfElements;
			long planes = GetBlockCount(pOutDesc, -1);
			bool bDone = true;
			StartUnmanagedProgressMonitoring();
			MemoryAccess pFirstAccess = pFirst.GetMemory(false), pSecondAccess = pSecond.GetMemory(false);
			MemoryAccess pOutAccess = m_pOutputImage.GetMemory(true);
			try
			{
				byte* pFirstBase = (byte*)pFirstAccess.GetMemoryPtr(), pSecondBase = (byte*)pSecondAccess.GetMemoryPtr();
				byte* pOut = (byte*)pOutAccess.GetMemoryPtr();
				for (long i = 0; i < planes && bDone; ++i)
				{
					PerformAdditionalCancelTest();
					ulong[] position = GetPosition(pOutDesc, i);
					for (int c = 0; c < pOutDesc.NumberOfChannels; ++c)
					{
						CImageBlock dst = CreateImageBlock(pOut, pOutDesc, c, GetBlockOffset(pOutDesc, -1, i), -1);
						// A merge along x or y (index 0 or 1) never marks a plane as the second
						// image's, because GetPosition keeps x and y at 0; that case is handled
						// just below.
						bool bSecond = m_Parameters.ChannelMerge ? c >= firstChannels : (mergeIndex >= 2 && position[mergeIndex] >= firstCount);
						DMImageDescription pDesc = bSecond ? pSecondDesc : pFirstDesc;
						// When merging along x, the second plane starts at column firstCount: with
						// a first width of 100, it fills output columns 100 onward.
						if (!bSecond && mergeIndex >= 0 && mergeIndex < 2)
						{
							// Merged along x or y: both planes go into the same output plane, side by side.
							CopyPlane(pFirstBase, pFirstDesc, c, pOutDesc, position, -1, 0, dst, 0, 0);
							CopyPlane(pSecondBase, pSecondDesc, c, pOutDesc, position, -1, 0, dst,
								(mergeIndex == 0) ? (int)firstCount : 0, (mergeIndex == 1) ? (int)firstCount : 0);
							continue;
						}
						// In a channel merge, output channel 3 maps to channel 1 of the second
						// image when the first has 2 channels. In a dimension merge, the position
						// along the merge dimension is shifted back by firstCount.
						CopyPlane(bSecond ? pSecondBase : pFirstBase, pDesc, (bSecond && m_Parameters.ChannelMerge) ? c - firstChannels : c,
							pOutDesc, position, bSecond ? mergeIndex : -1, firstCount, dst, 0, 0);
					}
					// The loop stops after a plane when the report returns false or StopExecution
					// is set, and bDone false then discards the output in finally.
					bDone = m_pUnmanagedFilter->ReportProgress((i + 1.0) / planes) && !StopExecution;
				}
			}
			finally
			{
				pFirstAccess.Dispose();
				pSecondAccess.Dispose();
				pOutAccess.Dispose();
				StopUnmanagedProgressMonitoring();
				if (!bDone)
					m_pOutputImage = null;
			}
		}

		/// <summary>
		/// Both images are given, merged channels are equally sized and every dimension other than the merge
		/// dimension has the same size in both.
		/// </summary>
		protected override bool VerifyParameters()
		{
			if (m_pInputImage == null || m_pInputImage2 == null)
				return false;
			if (!m_Parameters.ChannelMerge && m_Parameters.MergeDimension == EDimIdentifier.eDim_void)
				return false;
			DMImageDescription pFirst = m_pInputImage.GetImageDescription(), pSecond = m_pInputImage2.GetImageDescription();
			// Channel counts must agree only for a dimension merge; a channel merge allows any
			// counts.
			if (!m_Parameters.ChannelMerge && pFirst.NumberOfChannels != pSecond.NumberOfChannels)
				return false;
			for (int i = 0; i < pFirst.NumberOfDimensions; ++i)
			{
				DMDimensionDescription pDim = pFirst.GetDimDescription(i);
				if (!m_Parameters.ChannelMerge && pDim.DimID == m_Parameters.MergeDimension)
					continue;
				// Every other dimension of the first image must exist in the second with the same
				// size, so x and y must match even for a channel merge.
				if (!pSecond.HasDimension(pDim.DimID) || pSecond.GetDimDescription(pDim.DimID).NumberOfElements != pDim.NumberOfElements)
					return false;
			}
			for (int i = 0; i < pSecond.NumberOfDimensions; ++i)
			{
				DMDimensionDescription pDim = pSecond.GetDimDescription(i);
				// This second pass rejects a second image with extra dimensions.
				if ((m_Parameters.ChannelMerge || pDim.DimID != m_Parameters.MergeDimension) && !pFirst.HasDimension(pDim.DimID))
					return false;
			}
			return true;
		}

		/// <summary>
		/// The first image's layout with the merge dimension (added last if it was missing) or the channels of both.
		/// </summary>
		protected override DMImageDescription CreateOutputImageDescription()
		{
			if (m_pInputImage == null || m_pInputImage2 == null)
				return null;
			bool bSwap = SecondComesFirst();
			DMImageDescription pFirst = (bSwap ? m_pInputImage2 : m_pInputImage).GetImageDescription();
			DMImageDescription pSecond = (bSwap ? m_pInputImage : m_pInputImage2).GetImageDescription();
			System.Collections.ArrayList dims = new System.Collections.ArrayList();
			System.Collections.ArrayList channels = new System.Collections.ArrayList();
			for (int i = 0; i < pFirst.NumberOfDimensions; ++i)
				dims.Add(pFirst.GetDimDescription(i).Clone());
			for (int c = 0; c < pFirst.NumberOfChannels; ++c)
				channels.Add(pFirst.GetChannelDescription(c));
			if (m_Parameters.ChannelMerge)
			{
				for (int c = 0; c < pSecond.NumberOfChannels; ++c)
					channels.Add(pSecond.GetChannelDescription(c));
			}
			else
			{
				DMDimensionDescription pMerge = GetMergeDim(pFirst);
				DMDimensionDescription pOther = GetMergeDim(pSecond);
				// This is the first image's element spacing, for example 10 elements over Length 9
				// give 1. With a single element, the distance between the two origins is used
				// instead.
				double spacing = (pMerge.NumberOfElements > 1) ? pMerge.Length / (pMerge.NumberOfElements - 1) : pOther.Origin - pMerge.Origin;
				pMerge.NumberOfElements += pOther.NumberOfElements;
				// With real positions the range runs from the first origin to the end of the
				// second, so origins 0 and 20 with a second Length of 4 give 24. Otherwise,
				// spacing 1 over 15 elements gives 14.
				pMerge.Length = m_Parameters.ApplyRealWorldPositions
					? pOther.Origin + pOther.Length - pMerge.Origin : spacing * (pMerge.NumberOfElements - 1);
				int index = GetDimIndex(pFirst, m_Parameters.MergeDimension);
				// A merge dimension missing from the first image is appended as the last
				// dimension.
				if (index < 0)
					dims.Add(pMerge);
				else
					dims[index] = pMerge;
			}
			return CreateCompactDescription((DMDimensionDescription[])dims.ToArray(typeof(DMDimensionDescription)),
				(DMChannelDescription[])channels.ToArray(typeof(DMChannelDescription)));
		}

		/// <summary>
		/// With ApplyRealWorldPositions the image that starts earlier along the merge dimension comes first.
		/// </summary>
		private bool SecondComesFirst()
		{
			if (!m_Parameters.ApplyRealWorldPositions || m_Parameters.ChannelMerge || m_pInputImage == null || m_pInputImage2 == null)
				return false;
			return GetMergeDim(m_pInputImage2.GetImageDescription()).Origin < GetMergeDim(m_pInputImage.GetImageDescription()).Origin;
		}

		/// <summary>
		/// A copy of the merge dimension of an image; an image without it counts as one element of it.
		/// </summary>
		private DMDimensionDescription GetMergeDim(DMImageDescription pDesc)
		{
			if (pDesc.HasDimension(m_Parameters.MergeDimension))
				return (DMDimensionDescription)pDesc.GetDimDescription(m_Parameters.MergeDimension).Clone();
			DMDimensionDescription pDim = (DMDimensionDescription)pDesc.GetDimDescription(0).Clone();
			pDim.DimID = m_Parameters.MergeDimension;
			pDim.NumberOfElements = 1;
			pDim.Origin = 0.0;
			pDim.Length = 0.0;
			return pDim;
		}

		/// <summary>
		/// Position of plane number index of an image along each of its dimensions (x and y are 0).
		/// </summary>
		private static ulong[] GetPosition(DMImageDescription pDesc, long index)
		{
			ulong[] position = new ulong[pDesc.NumberOfDimensions];
			for (int i = 2; i < position.Length; ++i)
			{
				// Splits the plane index in mixed radix: dimensions z (10) and t (3) turn index 23
				// into z 3 and t 2. A size of 0 counts as 1, which avoids a division by zero.
				long n = Math.Max(1L, (long)pDesc.GetDimDescription(i).NumberOfElements);
				position[i] = (ulong)(index % n);
				index /= n;
			}
			return position;
		}

		/// <summary>
		/// Copies the plane of a source image at the output position (less shift along dimension shiftIndex)
		/// into dst, starting at x0, y0.
		/// </summary>
		private static unsafe void CopyPlane(byte* pBase, DMImageDescription pDesc, int channel, DMImageDescription pOutDesc,
			ulong[] position, int shiftIndex, ulong shift, CImageBlock dst, int x0, int y0)
		{
			ulong offset = 0;
			for (int i = 2; i < position.Length; ++i)
			{
				EDimIdentifier dimID = pOutDesc.GetDimDescription(i).DimID;
				// A dimension the source lacks adds nothing, so its single plane serves every
				// position along it. The shift is subtracted only on shiftIndex: output position
				// 12 with firstCount 10 becomes element 2.
				if (pDesc.HasDimension(dimID))
					offset += pDesc.GetDimDescription(dimID).MemoryIncrement.BytesInc * (position[i] - ((i == shiftIndex) ? shift : 0));
			}
			CImageBlock src = CreateImageBlock(pBase, pDesc, channel, offset, -1);
			// The whole source plane is copied into dst, starting at x0, y0.
			for (int y = 0; y < src.SizeY; ++y)
				for (int x = 0; x < src.SizeX; ++x)
					dst.Set(x0 + x, y0 + y, 0, src.Get(x, y, 0));
		}
	}
}
