using ProgressInformation;
using TaldeVel;
namespace ImageProcessing
{
	public class MorphologicalFilter : KernelFilter
	{
		public override void UpdateOutputData()
		{
			GenerateOutputData();
		}
	}
}
