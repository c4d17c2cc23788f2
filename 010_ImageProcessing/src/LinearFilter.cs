using ProgressInformation;
using TaldeVel;
namespace ImageProcessing
{
	public class LinearFilter : KernelFilter
	{
		public override void UpdateOutputData()
		{
			GenerateOutputData();
		}
	}
}
