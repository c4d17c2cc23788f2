using ProgressInformation;
using TaldeVel;
using System.Runtime.CompilerServices;
using LCSDataStructures;
namespace ImageProcessing
{
	public class MotionOverlayFilter : ImageToImageFilter
	{
		public struct ParameterSet
		{
			public byte ArrowSpacing; 
			public ParameterSet()
			{
				ArrowSpacing = 4;
			}
		}

		protected IImage m_pMotionInputImage;

		protected ImageProcessing.MotionOverlayFilter.ParameterSet m_Parameters;

		public MotionOverlayFilter()
		{
			m_pMotionInputImage = null;
			// Matches the struct's default arrow spacing of 4.
			m_Parameters.ArrowSpacing = 4;
		}

		public TaldeVel.IImage MotionInputImage
		{
			get
			{
				return m_pMotionInputImage;
			}
			set
			{
				m_pMotionInputImage = value;
				// The value is assigned first, and the verification result is not used.
				Filter.VerifyImage(value, 2);
			}
		}

		public override void UpdateOutputData()
		{
			GenerateOutputData();
		}

		public ImageProcessing.MotionOverlayFilter.ParameterSet Parameters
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
