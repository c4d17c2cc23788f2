using TaldeVel;
namespace ImageProcessing
{
	/// <summary>
	/// First link of the viewer's filter chain: hands its input on as output without copying it, so the
	/// filters added behind it work on the displayed frame itself.
	/// </summary>
	public class PixelShiftFilter : ImageToImageFilter
	{
		public override void GenerateOutputData()
		{
			UpdateOutputData();
		}

		public override void UpdateOutputData()
		{
			m_pOutputImage = m_pInputImage;
		}
	}
}
