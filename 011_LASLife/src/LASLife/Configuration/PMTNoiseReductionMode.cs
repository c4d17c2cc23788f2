namespace LASLife.Configuration
{
	/// <summary>
	/// Noise reduction modes of the PMT detectors, as int values of the server entry
	/// HWParameter/PMTNoiseReductionMode (ConfigModuleSettings shows one radio button each).
	/// </summary>
	public enum PMTNoiseReductionMode
	{
		/// <summary>Best signal-to-noise ratio (the start value 0).</summary>
		eBestSNR = 0,
		/// <summary>Noise reduction that follows the detector gain.</summary>
		eGainDependent = 1,
		/// <summary>No reduction that changes grey values, for quantification.</summary>
		eQuantify = 2
	}
}
