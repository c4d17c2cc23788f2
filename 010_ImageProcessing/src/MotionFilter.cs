using ProgressInformation;
using TaldeVel;
using System.Runtime.CompilerServices;
using LCSDataStructures;
namespace ImageProcessing
{
	public class MotionFilter : ImageToImageFilter
	{
		public struct ParameterSet
		{
			/// <summary>
			/// Default binning is 4x4 pixels.
			/// </summary>
			public byte BinningX; 
			public byte BinningY; 

			public ParameterSet()
			{
				BinningX = 4;
				BinningY = 4;
			}
		}

		protected ImageProcessing.MotionFilter.ParameterSet m_Parameters;

		public ImageProcessing.MotionFilter.ParameterSet Parameters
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
