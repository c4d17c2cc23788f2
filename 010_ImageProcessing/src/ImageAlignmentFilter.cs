using TaldeVel;
namespace ImageProcessing
{
	public class ImageAlignmentFilter : ImageToImageFilter
	{
		public struct ChannelParams
		{
			public int PixelShiftX; 

			public int PixelShiftY; 

			public ChannelParams()
			{
				PixelShiftX = 0;
				PixelShiftY = 0;
			}
		}

		public struct ParameterSet
		{
			public ChannelParams[] ChannelParamsArray; 

			public int CurrentFrameIndex; 

			public ParameterSet()
			{
				ChannelParamsArray = new ChannelParams[0];
				CurrentFrameIndex = 0;
			}
		}

		protected ImageProcessing.ImageAlignmentFilter.ParameterSet m_Parameters;

		public bool m_bApplyToAllFrames;

		public bool m_bPreview;

		public bool m_bDoCrop;

		public override void UpdateOutputData()
		{
			GenerateOutputData();
		}

		public ImageProcessing.ImageAlignmentFilter.ParameterSet Parameters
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
	}
}
