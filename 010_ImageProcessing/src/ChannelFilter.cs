namespace ImageProcessing
{
using TaldeVel;

/// <summary>
/// Simple filter that extracts the desired <code>z</code> layer or channel from an image.
/// </summary>
public class ChannelFilter : ImageProcessing.Filter
{
	/// <summary>
	/// Constructor.
	/// Create and connect input, output and parameter management objects.
	/// </summary>
	public ChannelFilter() : base() {}

	/// <summary>
	/// Reads the requested channel and write it into an IImage.
	/// </summary>
	public IImage GetChannel(int c)
	{
		IImage pInputImage = m_pInputImage;
		if(pInputImage == null)
			return null;
		// Out-of-range channels give null instead of throwing. Negative indices are not checked
		// here.
		if(c >= pInputImage.GetImageDescription().NumberOfChannels)
			return null;

		DMImageDescription pSource = m_pInputImage.GetImageDescription();
		DMImageDescription pDest = new DMImageDescription();
		// Only the first two dimensions are kept, so the result is a single 2D plane of the
		// channel.
		pDest.AddDimDescription((DMDimensionDescription)pSource.GetDimDescription(0).Clone(), true);
		pDest.AddDimDescription((DMDimensionDescription)pSource.GetDimDescription(1).Clone(), true);
		DMChannelDescription pChannelDesc = (DMChannelDescription)pSource.GetChannelDescription(c).Clone();
		DMMemoryIncrement memoryOffset = pChannelDesc.MemoryOffset;
		// The channel's offset is moved into the sub-image start and zeroed in the description, so
		// the result addresses the channel from its own origin.
		ulong offset = memoryOffset.BytesInc;
		memoryOffset.BytesInc = 0;
		pDest.AddChannelDescription(pChannelDesc, true);
		return m_pInputImage.GetSubImage(offset, pDest);
	}
	
	/// <summary>
	/// Property accessor for input image reference.
	/// </summary>
	public IImage						InputImage
	{
		set
		{
			m_pInputImage = value;
		}
		get
		{
			return m_pInputImage;
		}
	}

	private	IImage					m_pInputImage;
}
}
