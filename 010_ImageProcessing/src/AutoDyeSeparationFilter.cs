namespace ImageProcessing
{
using System;
using TaldeVel;

///<summary>
/// Filter for dye separation and auto tracing of multichannel data of type DMImageDescription.
///</summary>
public partial class AutoDyeSeparationFilter : ImageProcessing.ImageToImageFilter
{
	///<summary>
	/// Filter Parameter Set
	///</summary>
	public struct ParameterSet
	{
		///<summary>
		/// Selects from one of three methods of assisted colour retrieval.
		///</summary>
		public ETracingMethod		CorrectionMethod;
		///<summary>
		/// The number of dyes to expect. If unknown, pass 1.
		///</summary>
		public Int32					DyeCount;
		///<summary>
		/// Chooses whether to display the RGB-signal channel. Positive renders that channel.
		///</summary>
		public bool						RescaleIntensityPerChannel;

		/// <summary>
		/// Default constructor
		/// </summary>
		public ParameterSet()
		{
			CorrectionMethod = ETracingMethod.eWeak;
			// A dye count of 1 is the value to use when the number of dyes is unknown.
			DyeCount = 1;
			RescaleIntensityPerChannel = true;
		}
	};

	/// <summary>
	/// Returns the filter parameters for AutoDyeSeparationFilter
	/// </summary>
	public ParameterSet Parameters
	{
		get
		{
			return m_Parameters;
		}
		set
		{
			// The struct is copied in, so later changes to the caller's copy need another
			// assignment.
			m_Parameters = value;
		}
	}

	/// <summary>
	/// Executes the filter and creates the target data image as defined by input image and filter parameters.
	/// </summary>
	override public void UpdateOutputData()
	{
		// Every update rebuilds the output through GenerateOutputData.
		GenerateOutputData();
	}
	
	/// <summary>
	/// Contains all filter parameters handed over by client and defining the filter's behavior.
	/// </summary>
	protected ParameterSet m_Parameters;
}
}
