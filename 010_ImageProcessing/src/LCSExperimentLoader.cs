namespace ImageProcessing
{
	public class LCSExperimentLoader : Filter
	{
		public LCSExperimentLoader()
		{
		}
	}
}
