using System.Runtime;
using System.Timers;
using TaldeVel;
namespace ImageProcessing
{
	public class FranksTiffExporter
	{
		public FranksTiffExporter()
		{
		}
	}
}
