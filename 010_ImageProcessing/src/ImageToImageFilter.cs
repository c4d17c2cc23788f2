namespace ImageProcessing
{
using System;
using System.Drawing;
using TaldeVel;
using LCSDataStructures;

/// <summary>
/// Base class for filters that create image output (ImageProcessing::IImage) from image input (ImageProcessing::IImage).
/// This abstract class can't be used directly, use one of the derived classes like AdjustColorsFilter, etc.
/// </summary>
public abstract class ImageToImageFilter : ImageProcessing.ImageFilter
{
	/// <summary>
	/// ImageToImageFilter constructor
	/// </summary>
	public ImageToImageFilter() : base() {}
	/// <summary>
	/// ImageToImageFilter constructor with user-defined cancel test by setting a pointer to a user-defined cancel-test routine.
	/// </summary>
	/// <param name="pPerformAdditionalCancelTest">Sets a pointer to a user-defined cancel-test routine. This routine is called periodically during filtering to check for the termination flag.</param>
	public ImageToImageFilter(CancelTestDelegate pPerformAdditionalCancelTest) : base(pPerformAdditionalCancelTest) {}

	/// <summary>
	/// Property accessor for the input image pointer.
	/// </summary>
	public override IImage InputImage
	{
		set
		{
			// The cached output description is dropped only when a different image is assigned.
			// Reassigning the same image keeps it, so it is not rebuilt.
			if(m_pInputImage != value)
			{
				m_pInputImage = value;
				VerifyImage(value, 2);
				m_pOutputImageDescription = null;
			}
		}
	}

	/// <summary>
	/// Generates output data within defined region. This abstract class can't be used directly, use one of the derived classes like AdjustColorsFilter, etc.
	/// </summary>
	/// <param name="region">Output region area.</param>
	public virtual void UpdateOutputDataRegion(Rectangle region)
	{
		// The region is ignored and the whole output is regenerated.
		UpdateOutputData();
	}

	/// <summary>
	/// Creates the output image and generates its data.
	/// </summary>
	public abstract void GenerateOutputData();

	/// <summary>
	/// Generates output data. This abstract class can't be used directly, use one of the derived classes like AdjustColorsFilter, etc.
	/// </summary>
	public abstract void UpdateOutputData();

	/// <summary>
	/// Property accessor for the reference to the newly generated output image
	/// </summary>
	public IImage OutputImage
	{
		get
		{
			return m_pOutputImage;
		}
		set
		{
			// The description is created on first use, so an output image can be assigned before
			// anyone has read OutputImageDescription.
			if(m_pOutputImageDescription == null)
				m_pOutputImageDescription = CreateOutputImageDescription();

			// The output is cleared first, so an image whose description does not match leaves no
			// output image at all rather than keeping the old one.
			m_pOutputImage = null;
			
			DMImageDescription desc = m_pOutputImageDescription;
			if(desc != null && value != null && value.GetImageDescription().Equals(desc))
				m_pOutputImage = value;
		}
	}

	/// <summary>
	/// Property accessor for the image description of the output image that will be generated.
	/// </summary>
	public DMImageDescription OutputImageDescription
	{
		get
		{
			if(m_pOutputImageDescription == null)
				m_pOutputImageDescription = CreateOutputImageDescription();
			return m_pOutputImageDescription;
		}
	}

	/// <summary>
	/// Creates an instance of an image description the output image will be using.
	/// </summary>
	/// <returns>An instance of DMImageDescription which represents the metadata of the output image.</returns>
	protected virtual DMImageDescription CreateOutputImageDescription()
	{
		if(m_pInputImage != null)
			return m_pInputImage.GetImageDescription().Clone() as DMImageDescription;
		else
			return null;
	}

	/// <summary>
	/// Creates the output image in the data container, laid out as OutputImageDescription.
	/// </summary>
	/// <param name="name">Name of the new image.</param>
	/// <returns>The new image, or null when there is no output description (no input image).</returns>
	protected IImage CreateOutputImage(string name)
	{
		DMImageDescription pDesc = OutputImageDescription;
		if (pDesc == null)
			return null;
		return DMImage.CreateNewImage(name, name, pDesc);
	}

	/// <summary>
	/// Suffix that names an image made by this filter, e.g. in a batch run.
	/// </summary>
	public virtual string GetSuffixString()
	{
		string name = GetType().Name;
		if (name.EndsWith("Filter") && name.Length > 6)
			name = name.Substring(0, name.Length - 6);
		return "_" + name;
	}

	#region Native processing
	/// <summary>
	/// One step of a native calculation: computes the block dst of the output from the block src of the input.
	/// </summary>
	/// <returns>False if the calculation was stopped.</returns>
	protected delegate bool BlockOperation(CImageBlock src, CImageBlock dst, int channel);

	/// <summary>
	/// Runs a native calculation over the whole input: creates the output image and calls pOperation for every
	/// channel and every plane (or, with bVolume, every z stack) with the matching block of the output.
	/// The output has no image when the parameters don't fit the input or the calculation was stopped.
	/// </summary>
	/// <param name="bVolume">True to pass whole z stacks instead of planes.</param>
	/// <param name="pOperation">The calculation of one block.</param>
	protected void GenerateBlocks(bool bVolume, BlockOperation pOperation)
	{
		m_pOutputImage = null;
		if (m_pInputImage == null || !VerifyParameters())
			return;
		m_pOutputImage = CreateOutputImage(GetType().ToString());
		UpdateBlocks(bVolume, pOperation);
	}

	/// <summary>
	/// Like GenerateBlocks, but writes into the existing output image.
	/// </summary>
	protected void UpdateBlocks(bool bVolume, BlockOperation pOperation)
	{
		if (m_pInputImage == null || m_pOutputImage == null)
			return;
		int inZ = bVolume ? GetDimIndex(m_pInputImage.GetImageDescription(), EDimIdentifier.eDim_z) : -1;
		int outZ = bVolume ? GetDimIndex(m_pOutputImage.GetImageDescription(), EDimIdentifier.eDim_z) : -1;
		UpdateBlocks(inZ, outZ, pOperation);
	}

	/// <summary>
	/// Like UpdateBlocks, with the stack dimension given by index for input (inZ) and output (outZ); -1 means planes.
	/// </summary>
	protected void UpdateBlocks(int inZ, int outZ, BlockOperation pOperation)
	{
		if (m_pInputImage == null || m_pOutputImage == null || !VerifyParameters())
		{
			m_pOutputImage = null;
			return;
		}
		bool bDone = false;
		StartUnmanagedProgressMonitoring();
		try
		{
			bDone = ProcessBlocks(m_pInputImage, m_pOutputImage, inZ, outZ, pOperation);
		}
		finally
		{
			StopUnmanagedProgressMonitoring();
			if (!bDone)
				m_pOutputImage = null;
		}
	}

	/// <summary>
	/// One step of a calculation on all channels of a plane (or stack): src holds the input's channels, dst the output's.
	/// </summary>
	/// <returns>False if the calculation was stopped.</returns>
	protected delegate bool PlaneOperation(CImageBlock[] src, CImageBlock[] dst);

	/// <summary>
	/// Writes the existing output image plane by plane (or stack by stack along dimension inZ / outZ, -1 for
	/// planes) with all channels at once; the output has no image when the parameters don't fit the input
	/// or the calculation was stopped.
	/// </summary>
	protected unsafe void UpdatePlanes(int inZ, int outZ, PlaneOperation pOperation)
	{
		if (m_pInputImage == null || m_pOutputImage == null || !VerifyParameters())
		{
			m_pOutputImage = null;
			return;
		}
		DMImageDescription pInDesc = m_pInputImage.GetImageDescription();
		DMImageDescription pOutDesc = m_pOutputImage.GetImageDescription();
		long blocks = GetBlockCount(pInDesc, inZ);
		bool bDone = true;
		StartUnmanagedProgressMonitoring();
		MemoryAccess pInAccess = m_pInputImage.GetMemory(false);
		MemoryAccess pOutAccess = m_pOutputImage.GetMemory(true);
		try
		{
			byte* pIn = (byte*)pInAccess.GetMemoryPtr();
			byte* pOut = (byte*)pOutAccess.GetMemoryPtr();
			for (long i = 0; i < blocks && bDone; ++i)
			{
				PerformAdditionalCancelTest();
				m_CurrentBlockIndex = i;
				m_pUnmanagedFilter->SetProgressRange((double)i / blocks, 1.0 / blocks);
				CImageBlock[] src = new CImageBlock[pInDesc.NumberOfChannels];
				CImageBlock[] dst = new CImageBlock[pOutDesc.NumberOfChannels];
				for (int c = 0; c < src.Length; ++c)
					src[c] = CreateImageBlock(pIn, pInDesc, c, GetBlockOffset(pInDesc, inZ, i), inZ);
				for (int c = 0; c < dst.Length; ++c)
					dst[c] = CreateImageBlock(pOut, pOutDesc, c, GetBlockOffset(pOutDesc, outZ, i), outZ);
				bDone = !StopExecution && pOperation(src, dst) && m_pUnmanagedFilter->ReportProgress(1.0);
			}
		}
		finally
		{
			pInAccess.Dispose();
			pOutAccess.Dispose();
			StopUnmanagedProgressMonitoring();
			if (!bDone)
				m_pOutputImage = null;
		}
	}

	/// <summary>
	/// One frame of a calculation: all channels of a plane of the input at pSrc and of the output at pDest.
	/// </summary>
	/// <returns>False if the calculation failed.</returns>
	protected unsafe delegate bool FrameOperation(byte* pSrc, byte* pDest, long frame, long frameCount);

	/// <summary>
	/// Writes the existing output image frame by frame; the output has no image when the parameters don't
	/// fit the input or the calculation was stopped.
	/// </summary>
	protected unsafe void UpdateFrames(FrameOperation pOperation)
	{
		if (m_pInputImage == null || m_pOutputImage == null || !VerifyParameters())
		{
			m_pOutputImage = null;
			return;
		}
		DMImageDescription pInDesc = m_pInputImage.GetImageDescription();
		DMImageDescription pOutDesc = m_pOutputImage.GetImageDescription();
		long frames = GetBlockCount(pInDesc, -1);
		bool bDone = true;
		StartUnmanagedProgressMonitoring();
		MemoryAccess pInAccess = m_pInputImage.GetMemory(false);
		MemoryAccess pOutAccess = m_pOutputImage.GetMemory(true);
		try
		{
			byte* pIn = (byte*)pInAccess.GetMemoryPtr();
			byte* pOut = (byte*)pOutAccess.GetMemoryPtr();
			for (long i = 0; i < frames && bDone; ++i)
			{
				PerformAdditionalCancelTest();
				bDone = !StopExecution
					&& pOperation(pIn + GetBlockOffset(pInDesc, -1, i), pOut + GetBlockOffset(pOutDesc, -1, i), i, frames)
					&& m_pUnmanagedFilter->ReportProgress((i + 1.0) / frames);
			}
		}
		finally
		{
			pInAccess.Dispose();
			pOutAccess.Dispose();
			StopUnmanagedProgressMonitoring();
			if (!bDone)
				m_pOutputImage = null;
		}
	}

	/// <summary>
	/// Calls pOperation for every channel and plane (or stack along dimension inZ / outZ) that input and output have in common.
	/// </summary>
	/// <returns>False if the calculation was stopped.</returns>
	protected unsafe bool ProcessBlocks(IImage pInput, IImage pOutput, int inZ, int outZ, BlockOperation pOperation)
	{
		DMImageDescription pInDesc = pInput.GetImageDescription();
		DMImageDescription pOutDesc = pOutput.GetImageDescription();
		long blocks = GetBlockCount(pInDesc, inZ);
		int channels = Math.Min(pInDesc.NumberOfChannels, pOutDesc.NumberOfChannels);
		long steps = Math.Max(1, blocks * channels);
		MemoryAccess pInAccess = pInput.GetMemory(false);
		MemoryAccess pOutAccess = pOutput.GetMemory(true);
		try
		{
			byte* pIn = (byte*)pInAccess.GetMemoryPtr();
			byte* pOut = (byte*)pOutAccess.GetMemoryPtr();
			for (long i = 0; i < blocks; ++i)
			{
				for (int c = 0; c < channels; ++c)
				{
					PerformAdditionalCancelTest();
					if (StopExecution)
						return false;
					if (m_pUnmanagedFilter != null)
						m_pUnmanagedFilter->SetProgressRange((double)(i * channels + c) / steps, 1.0 / steps);
					m_CurrentBlockIndex = i;
					CImageBlock src = CreateImageBlock(pIn, pInDesc, c, GetBlockOffset(pInDesc, inZ, i), inZ);
					CImageBlock dst = CreateImageBlock(pOut, pOutDesc, c, GetBlockOffset(pOutDesc, outZ, i), outZ);
					if (!pOperation(src, dst, c))
						return false;
				}
			}
		}
		finally
		{
			pInAccess.Dispose();
			pOutAccess.Dispose();
		}
		return !StopExecution;
	}

	/// <summary>
	/// Index of the dimension with the given id, or -1.
	/// </summary>
	protected internal static int GetDimIndex(DMImageDescription pDesc, EDimIdentifier dimID)
	{
		for (int i = 0; i < pDesc.NumberOfDimensions; ++i)
			if (pDesc.GetDimDescription(i).DimID == dimID)
				return i;
		return -1;
	}

	/// <summary>
	/// Number of planes (or of z stacks, when zIndex is the z dimension) of an image.
	/// </summary>
	protected internal static long GetBlockCount(DMImageDescription pDesc, int zIndex)
	{
		long count = 1;
		for (int i = 2; i < pDesc.NumberOfDimensions; ++i)
			if (i != zIndex)
				count *= (long)pDesc.GetDimDescription(i).NumberOfElements;
		return count;
	}

	/// <summary>
	/// Byte offset of plane (or z stack) number index; the first dimension above x and y counts fastest.
	/// </summary>
	protected internal static ulong GetBlockOffset(DMImageDescription pDesc, int zIndex, long index)
	{
		ulong offset = 0;
		for (int i = 2; i < pDesc.NumberOfDimensions; ++i)
		{
			if (i == zIndex)
				continue;
			DMDimensionDescription pDim = pDesc.GetDimDescription(i);
			long n = Math.Max(1L, (long)pDim.NumberOfElements);
			offset += pDim.MemoryIncrement.BytesInc * (ulong)(index % n);
			index /= n;
		}
		return offset;
	}

	/// <summary>
	/// Native view of one channel of a plane (zIndex -1) or z stack that starts offset bytes after pBase.
	/// </summary>
	protected internal static unsafe CImageBlock CreateImageBlock(byte* pBase, DMImageDescription pDesc, int channel, ulong offset, int zIndex)
	{
		DMDimensionDescription pDimX = pDesc.GetDimDescription(0);
		DMDimensionDescription pDimY = pDesc.GetDimDescription(1);
		DMChannelDescription pChannel = pDesc.GetChannelDescription(channel);
		CImageBlock block = new CImageBlock();
		block.Data = pBase + offset + pChannel.MemoryOffset.BytesInc;
		block.SizeX = (int)pDimX.NumberOfElements;
		block.SizeY = (int)pDimY.NumberOfElements;
		block.IncX = (long)pDimX.MemoryIncrement.BytesInc;
		block.IncY = (long)pDimY.MemoryIncrement.BytesInc;
		block.SizeZ = 1;
		if (zIndex >= 0)
		{
			block.SizeZ = (int)pDesc.GetDimDescription(zIndex).NumberOfElements;
			block.IncZ = (long)pDesc.GetDimDescription(zIndex).MemoryIncrement.BytesInc;
		}
		block.Resolution = (pChannel.DataType == EDataType.eFloat) ? 32 : (int)pChannel.Resolution;
		return block;
	}

	/// <summary>
	/// Builds a compact image description: x, y, then the channels as planes one after another, then the
	/// higher dimensions. Every channel uses the sample size of the largest resolution.
	/// </summary>
	/// <param name="pDims">Dimensions, x and y first; their memory increments are replaced.</param>
	/// <param name="pChannels">Channels; their memory offsets are replaced.</param>
	protected internal static DMImageDescription CreateCompactDescription(DMDimensionDescription[] pDims, DMChannelDescription[] pChannels)
	{
		ulong bytes = 1;
		foreach (DMChannelDescription pChannel in pChannels)
			bytes = Math.Max(bytes, (pChannel.DataType == EDataType.eFloat || pChannel.Resolution > 16) ? 4ul : (pChannel.Resolution + 7) / 8);
		DMImageDescription pDesc = new DMImageDescription();
		ulong step = bytes;
		for (int i = 0; i < pDims.Length; ++i)
		{
			DMDimensionDescription pDim = (DMDimensionDescription)pDims[i].Clone();
			pDim.MemoryIncrement = new DMMemoryIncrement(step, 0);
			pDesc.AddDimDescription(pDim, true);
			step *= Math.Max(1ul, pDim.NumberOfElements);
			// After x and y follow the channel planes.
			if (i == 1)
				step *= (ulong)pChannels.Length;
		}
		ulong plane = bytes * pDims[0].NumberOfElements * pDims[1].NumberOfElements;
		for (int c = 0; c < pChannels.Length; ++c)
		{
			DMChannelDescription pChannel = (DMChannelDescription)pChannels[c].Clone();
			pChannel.MemoryOffset = new DMMemoryIncrement(plane * (ulong)c, 0);
			// A colour tag that is taken already is dropped, so the channel is appended as untagged.
			if (!pDesc.AddChannelDescription(pChannel, false))
			{
				pChannel.ChannelTag = 0;
				pDesc.AddChannelDescription(pChannel, false);
			}
		}
		return pDesc;
	}
	#endregion

	/// <summary>
	/// Number of the plane (or stack) that the running block or plane operation works on.
	/// </summary>
	protected long m_CurrentBlockIndex;

	/// <summary>
	/// Reference to the output image.
	/// </summary>
	protected	IImage					m_pOutputImage;

	/// <summary>
	/// Reference to the image description that should be used for the output image.
	/// </summary>
	protected	DMImageDescription	m_pOutputImageDescription;
}
}
