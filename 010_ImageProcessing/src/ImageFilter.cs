namespace ImageProcessing
{
using TaldeVel;
/// <summary>
/// ImageFilter is an abstract class that represents a filter that takes an image and process it without creating a new one.
/// </summary>
public abstract class ImageFilter : ImageProcessing.Filter
{
	/// <summary>
	/// ImageFilter constructor
	/// </summary>
	public ImageFilter() : base() { m_pInputImage = null; }

	/// <summary>
	/// ImageFilter constructor with user-defined cancel test by setting a pointer to a user-defined cancel-test routine.
	/// </summary>
	/// <param name="pPerformAdditionalCancelTest">Sets a pointer to a user-defined cancel-test routine. This routine is called periodically during filtering to check for the termination flag.</param>
	public ImageFilter(CancelTestDelegate pPerformAdditionalCancelTest) : base(pPerformAdditionalCancelTest) { m_pInputImage = null; }

	/// <summary>
	/// Property accessor for the input image pointer.
	/// </summary>
	public virtual IImage InputImage
	{
		get
		{
			return m_pInputImage;
		}
		set
		{
			m_pInputImage = value;
			// The verification result is discarded, so the setter accepts any image, including
			// null or images with fewer than two dimensions.
			VerifyImage(value, 2);
		}
	}

	/// <summary>
	/// Virtual method that verifies the filter parameters and determines if they are valid.
	/// </summary>
	/// <returns>Returns true if the parameters of the filter are valid, false if the are not.</returns>
	protected virtual bool VerifyParameters()
	{
		return true;
	}

	/// <summary>
	/// Input image pointer.
	/// </summary>
	protected	IImage					m_pInputImage;
}
}
