using TaldeVel;
namespace ImageProcessing
{
	public class HistogramFilter : ImageFilter
	{
		public struct HistoValue
		{
			public int HistValue; 
		}

		public struct ParameterSet
		{
			/// <summary>
			/// Element count of HistogramArray, kept by the caller.
			/// </summary>
			public uint NumElementsInArray; 

			public HistoValue[] HistogramArray; 

			public uint FrameNum; 

			public int ChannelNum; 
		}

		protected ImageProcessing.HistogramFilter.ParameterSet m_Parameters;

		public ImageProcessing.HistogramFilter.ParameterSet Parameters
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
