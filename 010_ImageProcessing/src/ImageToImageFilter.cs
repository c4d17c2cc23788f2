namespace ImageProcessing
{
using System;
using System.Drawing;
using TaldeVel;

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
	/// Reference to the output image.
	/// </summary>
	protected	IImage					m_pOutputImage;

	/// <summary>
	/// Reference to the image description that should be used for the output image.
	/// </summary>
	protected	DMImageDescription	m_pOutputImageDescription;
}
}
