using TaldeVel;
namespace ImageProcessing
{
	public class ManualDyeSeparationFilter : ImageToImageFilter
	{
		public struct ParameterSet
		{
			/// <summary>
			/// Null by default, so it must be set before the filter runs.
			/// </summary>
			public double[,] IntensityMatrix; 

			public bool RescaleIntensityPerChannel; 

			public ParameterSet()
			{
				IntensityMatrix = null;
				RescaleIntensityPerChannel = true;
			}
		}

		protected ImageProcessing.ManualDyeSeparationFilter.ParameterSet m_Parameters;

		public ImageProcessing.ManualDyeSeparationFilter.ParameterSet Parameters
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
