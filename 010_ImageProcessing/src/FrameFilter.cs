namespace ImageProcessing
{
using System;
using System.Drawing;
using TaldeVel;

/// <summary>
/// Class that takes an image and returns a specific frame from it.
/// </summary>
public class FrameFilter : ImageProcessing.Filter
{
	/// <summary>
	/// Update the frame count by the information found in the image description
	/// and the parameters.
	/// </summary>
	void UpdateFrameCount()
	{
		DMImageDescription ImageDesc = m_pInputImage.GetImageDescription();
		
		m_FrameCount = CalculateFrameCount(ImageDesc, m_Parameters.CustomFirstDim, m_Parameters.CustomSecondDim);
		
	}
	
	/// <summary>
	///  Update downscaling factor information.
	/// </summary>
	private void UpdateDownscalingFactor()
	{
		if(VerifyImage(m_pInputImage, 2))
		{
			int downscalingX = 1, downscalingY = 1;
			if(m_Parameters.requestedSize.Width > 0)
				downscalingX = (int)((uint)m_pInputImage.GetImageDescription().GetDimDescription(m_Parameters.CustomFirstDim).NumberOfElements / (uint)m_Parameters.requestedSize.Width);
			if(m_Parameters.requestedSize.Height > 0)
				downscalingY = (int)((uint)m_pInputImage.GetImageDescription().GetDimDescription(m_Parameters.CustomSecondDim).NumberOfElements / (uint)m_Parameters.requestedSize.Height);
			m_DownscalingFactor = Math.Min(downscalingX, downscalingY);
			m_DownscalingFactor = Math.Max(m_DownscalingFactor, 1);
		}
	}

	/// <summary>
	/// Input image to work with
	/// </summary>
	public IImage InputImage
	{
		get
		{
			return m_pInputImage;
		}
		set
		{
			m_pInputImage = value;
			UpdateDownscalingFactor();
			EvaluateParameters();
		}
	}

	/// <summary>
	/// We want to extract this frame
	/// </summary>
	public ParameterSet Parameters
	{
		get
		{
			return m_Parameters;
		}
		set
		{
			m_Parameters = value;
			UpdateDownscalingFactor();
			EvaluateParameters();
		}
	}

	/// <summary>
	/// Calculated downscaling factor
	/// </summary>
	public int DownscalingFactor
	{
		get
		{
			return m_DownscalingFactor;
		}
	}

	/// <summary>
	/// Reset the filter parameters
	/// </summary>
	public void ResetParameters()
	{
		ParameterSet parameters = new ParameterSet();
		m_Parameters = parameters;
		EvaluateParameters();
	}

	/// <summary>
	/// Parameters evaluation. Simply reads the first 2 dimensions of the input image
	/// to set the dimension which should be extracted.
	/// </summary>
	public void EvaluateParameters()
	{
		DMImageDescription imageDesc;
		IImage pImageRef = m_pInputImage;
		if(pImageRef != null)
		{
			// When this is set, the custom dimensions are overwritten with the image's first two,
			// so values set by the caller are ignored.
			if(m_Parameters.bUseFirstTwoDimsOfImage)
			{
				imageDesc = pImageRef.GetImageDescription();
				if(imageDesc.NumberOfDimensions >= 2)
				{
					m_Parameters.CustomFirstDim = imageDesc.GetDimDescription(0).DimID;
					m_Parameters.CustomSecondDim = imageDesc.GetDimDescription(1).DimID;
				}
			}
			UpdateFrameCount();
		}
	}

	/// <summary>
	/// Returns the size of the single frame.
	/// </summary>
	/// <returns>Returns a size object which represents the size (width and height) of one frame.</returns>
	public Size GetFrameSize()
	{
		IImage pImageRef = m_pInputImage;
		if(pImageRef != null)
			return CalculateFrameSize(pImageRef.GetImageDescription(), m_Parameters.CustomFirstDim, m_Parameters.CustomSecondDim);
		return new Size(0, 0);
	}

	/// <summary>
	/// Returns the size of all frames contained in the image.
	/// </summary>
	/// <param name="pImageDesc">Image Description</param>
	/// <param name="CustomFirstDim">First dimension to extract frame from.</param>
	/// <param name="CustomSecondDim">Second dimension to extract frame from.</param>
	/// <returns>A size object which represents the size of the frames.</returns>
	public Size CalculateFrameSize(DMImageDescription pImageDesc, EDimIdentifier CustomFirstDim, EDimIdentifier CustomSecondDim)
	{
		int width = 0, height = 0;
		if(pImageDesc != null)
		{
			width = (int)pImageDesc.GetDimDescription(CustomFirstDim).NumberOfElements;
			height = (int)pImageDesc.GetDimDescription(CustomSecondDim).NumberOfElements;
		}
		return new Size(width, height);
	}

	/// <summary>
	/// Returns the number of frames found in the image.
	/// </summary>
	/// <returns>Returns the number of frames.</returns>
	public long GetFrameCount()
	{
		return m_FrameCount;
	}

	/// <summary>
	/// Extracts a specific frame from the image.
	/// </summary>
	/// <param name="index">Index of the frame to extract.</param>
	/// <returns>Returns a reference to the newly created image.</returns>
	public IImage GetFrame(long index)
	{
		long frameCount = m_FrameCount;
		// Indices past the end are clamped to the last frame. With a frame count of 0 this yields
		// -1.
		if(index >= frameCount)
			index = frameCount-1;

		IImage input = m_pInputImage;
		if(input == null)
			return null;
		DMImageDescription inputDesc = input.GetImageDescription();

		DMImageDescription description = new DMImageDescription();

		DMDimensionDescription firstDim = (DMDimensionDescription)inputDesc.GetDimDescription(m_Parameters.CustomFirstDim).Clone();
		DMDimensionDescription secondDim = (DMDimensionDescription)inputDesc.GetDimDescription(m_Parameters.CustomSecondDim).Clone();
		// factor >1 means frame downscaling
		if(m_DownscalingFactor > 1) {
			// Downscaling strides over the source: each step skips factor elements, and the
			// element count is divided with the remainder dropped.
			firstDim.MemoryIncrement.BytesInc *= (ulong)m_DownscalingFactor;
			firstDim.NumberOfElements /= (ulong)m_DownscalingFactor;
			secondDim.MemoryIncrement.BytesInc *= (ulong)m_DownscalingFactor;
			secondDim.NumberOfElements /= (ulong)m_DownscalingFactor;
		}
		description.AddDimDescription(firstDim, true);
		description.AddDimDescription(secondDim, true);

		ulong offset = 0;
		int i;
		for(i=0; i<inputDesc.NumberOfChannels; ++i) {
			description.AddChannelDescription((DMChannelDescription)inputDesc.GetChannelDescription(i).Clone(), true);
		}
		
		if(inputDesc.NumberOfDimensions > 2) {
			long j, remainder;
			int framesPerPage = 1;
			// Non-frame dimensions are walked from the highest down, so the last dimension is the
			// slowest-varying digit of the index.
			int dimCount = inputDesc.NumberOfDimensions - 1; // reverse loop size
			
			for(i=0; i<inputDesc.NumberOfDimensions; ++i) {
				EDimIdentifier dimension = inputDesc.GetDimDescription(i).DimID;
				if(dimension != m_Parameters.CustomFirstDim && dimension != m_Parameters.CustomSecondDim)
					framesPerPage *= (int)inputDesc.GetDimDescription(i).NumberOfElements;
			}
			remainder = index;
			for(i=dimCount; i>=0; --i) {	// reverse loop
				DMDimensionDescription dim = inputDesc.GetDimDescription(i);
				EDimIdentifier dimension = dim.DimID;
				if(dimension != m_Parameters.CustomFirstDim && dimension != m_Parameters.CustomSecondDim)
				{
					// This is a mixed-radix decomposition. With a Z of 3 and T of 4 (T last),
					// index 7 gives T=1 (7/3) and then Z=1, so the offset is 1*strideT +
					// 1*strideZ.
					framesPerPage /= (int)dim.NumberOfElements;
					long tmp = framesPerPage;
					long dimOffset = remainder / tmp;
					offset += dim.MemoryIncrement.BytesInc * (ulong)dimOffset;
					remainder -= tmp * dimOffset;
				}
			}
		}
		return m_pInputImage.GetSubImage(offset, description);
	}

	/// <summary>
	/// Calculates the number of frames which can be extracted from an image described by its image description
	/// and the two given dimensions.
	/// </summary>
	/// <param name="pImageDesc">Image description which describes the input image.</param>
	/// <param name="CustomFirstDim">First dimension to extract frame from.</param>
	/// <param name="CustomSecondDim">Second dimension to extract frame from.</param>
	/// <returns>Number of frames found in the array of data.</returns>
	public static long CalculateFrameCount(DMImageDescription pImageDesc, EDimIdentifier CustomFirstDim, EDimIdentifier CustomSecondDim)
	{
		int i;
		long frameCount = 1;

		DMDimensionDescription dimDesc;
		
		for(i=0; i<pImageDesc.NumberOfDimensions; ++i)
		{
			dimDesc = pImageDesc.GetDimDescription(i);
			EDimIdentifier dimension = dimDesc.DimID;
			// Every dimension other than the two frame dimensions multiplies the count. A 2D image
			// yields 1.
			if(dimension != CustomFirstDim && dimension != CustomSecondDim)
				frameCount = (long)dimDesc.NumberOfElements * frameCount;
		}
		return frameCount;
	}

	/// <summary>
	/// Parameter set for FrameFilter
	/// </summary>
	public struct ParameterSet
	{
		/// <summary>
		/// Use the first two dims of the input image
		/// </summary>
		public Boolean							bUseFirstTwoDimsOfImage;
		/// <summary>
		/// Use the following dimension id as the first dimension.
		/// </summary>
		public EDimIdentifier					CustomFirstDim;
		/// <summary>
		/// Use the following dimension id as the second dimension.
		/// </summary>
		public EDimIdentifier					CustomSecondDim;
		
		/// <summary>
		/// Prefered target image size. The smallest dimension which has still
		/// greater or equal size will be chosen.
		/// </summary>
		public Size								requestedSize;
		
		/// <summary>
		/// Default constructor.
		/// </summary>
		public ParameterSet()
		{
			bUseFirstTwoDimsOfImage = true;
			// Both dimension ids default to 0, which EvaluateParameters overwrites while
			// bUseFirstTwoDimsOfImage is true.
			CustomFirstDim = 0;
			CustomSecondDim = 0;
			Size size = new Size(0,0);
			requestedSize = size;
		}
	};

	private	ParameterSet					m_Parameters = new ParameterSet();
	private	long							m_FrameCount;
	private	int								m_DownscalingFactor;
	private	IImage							m_pInputImage;
}
}
