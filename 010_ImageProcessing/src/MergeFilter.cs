using ProgressInformation;
using TaldeVel;
using System.Runtime.CompilerServices;
using LCSDataStructures;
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
				// No merge dimension is chosen until it is set explicitly.
				MergeDimension = EDimIdentifier.eDimInvalid;
				ChannelMerge = false;
				ApplyRealWorldPositions = false;
			}
		}

		protected ImageProcessing.MergeFilter.ParameterSet m_Parameters;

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
				// Stored even if verification fails; the result is ignored.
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
	}
}
