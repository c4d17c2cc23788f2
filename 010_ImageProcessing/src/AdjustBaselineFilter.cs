namespace ImageProcessing
{
using System;

///<summary>
/// Filter for baseline correction of multi-dimensional array data of DMImageDescription type.
///</summary>
public partial class AdjustBaselineFilter : ImageProcessing.ImageToImageFilter
{
	///<summary>
	/// Filter parameter set.
	///</summary>
	public struct ParameterSet
	{
		///<summary>
		/// Selects the algorith to be used for correction.
		///</summary>
		public EBaselineCorrectionMethod		CorrectionMethod;
		///<summary>
		/// Turns on or off intensity increasing after background erosion.
		///</summary>
		public Boolean							IncreaseDynamics;
		
		/// <summary>
		/// Default constructor.
		/// </summary>
		public ParameterSet()
		{
			// The defaults are minimum-based correction with no dynamic increase.
			CorrectionMethod = EBaselineCorrectionMethod.eMinimum;
			IncreaseDynamics = false;
		}
	};

	/// <summary>
	/// Property accessor for the filter parameters.
	/// </summary>
	public ParameterSet Parameters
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

	/// <summary>
	/// Executes the filter and creates the target data image as defined by input image and filter parameters.
	/// </summary>
	override public void UpdateOutputData()
	{
		// Every update rebuilds the output completely; there is no incremental path.
		GenerateOutputData();
	}

	/// <summary>
	/// Contains all filter parameters handed over by client and defining the filter's behavior.
	/// </summary>
	protected ParameterSet m_Parameters;
}
}
