using System.Drawing;
using TaldeVel;
namespace ImageProcessing
{
	public class FRETFilter : ImageToImageFilter
	{
		public struct ParameterSet
		{
			public double[] ChannelBackgroundIntensities; 

			public double Alpha; 

			public double Beta; 

			public double Gamma; 

			public double Delta; 

			public FRETMethod Method; 

			public double Min; 

			public double Max; 

			public ParameterSet()
			{
				Alpha = 0.0;
				Beta = 0.0;
				Gamma = 0.0;
				Delta = 0.0;
				Method = FRETMethod.eWouters;
				Min = 0.0;
				Max = 1.0;
				// One background value per channel, three by default.
				ChannelBackgroundIntensities = new double[3]
				{
					0.0,
					0.0,
					0.0
				};
			}
		}

		protected ImageProcessing.FRETFilter.ParameterSet m_Parameters;

		protected FRETFilter m_pRegionFilter;

		public override void GenerateOutputData()
		{
			UpdateOutputData();
		}

		public override void UpdateOutputDataRegion(Rectangle region)
		{
		}

		public ImageProcessing.FRETFilter.ParameterSet Parameters
		{
			get
			{
				return m_Parameters;
			}
			set
			{
				// Unlike the sibling filters, setting parameters here notifies listeners.
				m_Parameters = value;
				InvokeParametersChanged(this);
			}
		}
	}
}
