namespace LASLife.Configuration
{
	/// <summary>
	/// Noise reduction of the photomultipliers, as the hardware parameter PMTNoiseReductionMode
	/// holds it: best signal to noise ratio (0), dependent on the gain, or fit for quantification.
	/// </summary>
	public enum PMTNoiseReductionMode
	{
		eBestSNR = 0,
		eGainDependent = 1,
		eQuantify = 2
	}
}
