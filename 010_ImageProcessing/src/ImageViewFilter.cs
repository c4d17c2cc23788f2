using TaldeVel;
namespace ImageProcessing
{
	/// <summary>
	/// Shows an image in a viewer panel (through a FilterPlugin): the output is the image given by
	/// SetOutputImage, or the input image itself while none is given.
	/// </summary>
	public class ImageViewFilter : ImageToImageFilter
	{
		private IImage m_pViewImage;

		public ImageViewFilter()
		{
			m_pViewImage = null;
		}

		/// <summary>
		/// Sets the image to show; null shows the input image again.
		/// </summary>
		public void SetOutputImage(IImage Image)
		{
			m_pViewImage = Image;
			m_pOutputImageDescription = null;
			InvokeParametersChanged(this);
		}

		protected override DMImageDescription CreateOutputImageDescription()
		{
			IImage pImage = (m_pViewImage != null) ? m_pViewImage : m_pInputImage;
			if (pImage == null)
				return null;
			return pImage.GetImageDescription().Clone() as DMImageDescription;
		}

		public override void GenerateOutputData()
		{
			m_pOutputImage = (m_pViewImage != null) ? m_pViewImage : m_pInputImage;
		}

		public override void UpdateOutputData()
		{
			GenerateOutputData();
		}
	}

	/// <summary>
	/// Shows the GSD events found in one frame of a GIST series (the frame image given by SetOutputImage).
	/// </summary>
	public class GISTEventFilter : ImageViewFilter
	{
	}

	/// <summary>
	/// Shows the GSD image reconstructed from the GIST events (given by SetOutputImage).
	/// </summary>
	public class GISTImageFilter : ImageViewFilter
	{
	}
}
