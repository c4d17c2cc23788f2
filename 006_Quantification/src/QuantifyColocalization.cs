using System;
using SoftwarePatterns;
using ImageProcessing;
using System.Collections;
using CommonDataStructures;

namespace Quantification 
{
	public enum ApplicationMode 
	{
		eNormal,
		eFRAP,
		eFRAPXT,
		// Other spellings of the modes above; each means the same mode.
		NORMAL_MODE = eNormal,
		FRAP_STANDARD_MODE = eFRAP,
		FRAP_XT_MODE = eFRAPXT
	}

	/// <summary>
	/// Defines the datapool interface, that is used by the calculators for data input.
	/// </summary>
	public struct CalculatorSourceData
	{
		/// <summary>
		/// Gets the current image ID of the viewer
		/// </summary>
		public ITSubjectEntryReadOnly<int> ViewerInputElementID;

		/// <summary>
		/// Get the current image index of shown image in viewer
		/// </summary>
		public ITSubjectEntry<int> ViewerCurrentImage;

		/// <summary>
		/// Gets primary and secondary dimension indices
		/// </summary>
		public ITSubjectEntry<int[]> ViewerDimPositions;
		/// <summary>
		/// Gets the global ROIset of the application
		/// </summary>
		public ITSubjectEntry<ObjectChangeDescription> ROISetEntry;
		/// <summary>
		/// Gets the useable shading matrix in dependence of channel selection
		/// </summary>
		public ITSubjectEntry<int> ShadingMatrixID;
		/// <summary>
		/// Numbered fields here keep their declared meaning only through the entry objects they
		/// hold, since the struct stores references and copies of it share them.
		/// </summary>
		public ITSubjectEntry<int> LiveImageDataCangendEntry;
		/// <summary>
		/// Gets the No-Job-Event. When this entry is false, no entry will send
		/// to any of teh result objects.
		/// </summary>
		public ITSubjectEntry<bool> CalculationEnabledEntry;

		//extensions  for dynamic quantification

		/// <summary>
		/// Gets the current z pos`(grid counting) of the inframe attribut to be acquired. Loop Invariant
		/// </summary>
		public ITSubjectEntryReadOnly<uint> AcquisitionCurrentInFramePos;
		/// <summary>
		/// Gets the current time index to be acquired. Loop Invariant.
		/// </summary>
		public ITSubjectEntryReadOnly<uint> AcquisitionCurrentFrameNr;
		/// <summary>
		/// Gets the current image id to be acquired. Changed with every grab.  = 0 starts with one.
		/// </summary>
		public ITSubjectEntryReadOnly<uint> AcquisitionCurrentDCImageID;
		/// <summary>
		/// Gets the current delayed channel mask to be acquired. Loop Invariant.
		/// </summary>
		public ITSubjectEntryReadOnly<uint> AcquisitionCurrentChannelMask;
	}

	/// <summary>
	/// Enumeration about how axisvalues were calculated.
	/// </summary>
	public enum ECalculationSort
	{
		/// <summary>
		/// Indicates that axis values are standard channel counters.
		/// </summary>
		eChannels,
		/// <summary>
		/// Indicates that axis values are ascending based on ROI index.
		/// </summary>
		eROIs,
		/// <summary>
		/// Standard CSV type, e.g number of X groups of intensity values, axis values can be repeated.
		/// </summary>
		eFree,
		// Other spellings of the sorts above; each means the same sort.
		CHANNELBASED = eChannels,
		ROIBASED = eROIs
	}

	/// <summary>
	/// Owns the colocalization calculator and the results collection it writes into; both are
	/// released together in Dispose.
	/// </summary>
	public class QuantifyColocalization : IDisposable 
	{
#region Fields

		// TT Data from caller for calculators to be referenced
		CalculatorSourceData		m_ResourceInfo;

		CalculatorColocalization m_Calculator;

		// TT need storage for calculator results
		QuantificationResultsCollection m_ResultsCollection;

#endregion

#region Class Implementation

		public QuantificationResultsCollection ResultsCollection
		{
			get
			{
				return m_ResultsCollection;
			}
		}


		/// <summary>
		/// These properties return the same entry objects that were passed in through the
		/// CalculatorSourceData.
		/// </summary>
		public ITSubjectEntry<int> CurrentImage 
		{
			get 
			{
				return m_ResourceInfo.ViewerCurrentImage;
			}
		}

		public ITSubjectEntry<int[]> ViewerDimPositions 
		{
			get 
			{
				return m_ResourceInfo.ViewerDimPositions;
			}
		}


		public ITSubjectEntry<ObjectChangeDescription> ROISet 
		{
			get 
			{
				return m_ResourceInfo.ROISetEntry;
			}
		}

		public QuantifyColocalization(CalculatorSourceData ResourceInfo,
			ITSubjectEntry<uint> ActiveChannelMask, 
			ITSubjectEntry<FilterPlugin[]> FilterPlugins,
			ITSubjectEntry<byte[,]> ScatterplotMatrix)
		{
			
			// TT Store away the resources for later internal class uses
			m_ResourceInfo = ResourceInfo;


			// TT HACK We do not have a camerasetting anymore here, we need to create one internally for creation of default results
			ArrayList channelNames;
			// A single placeholder channel name is used so that default results can be created
			// without a camera setting.
			channelNames = new ArrayList();
			channelNames.Add("Dummy");

			// --------------- Results handling
			// TT Create ResultsCollection
			m_ResultsCollection = new QuantificationResultsCollection();
			// The first result set is created without a name. The two named sets after it carry
			// the colocalization output.
			m_ResultsCollection.CreateQuantificationResults(channelNames);
			
			QuantificationResults r = m_ResultsCollection.CreateQuantificationResults(channelNames);
			r.Name = "ColocalizationChannels";
			// The maximal possible value is set to 0 for each named result.
			r.SetMaximalPossibleValue("ColocalizationChannels", 0);

			QuantificationResults r2 = m_ResultsCollection.CreateQuantificationResults(channelNames);
			r2.Name = "ColocalizationOverall";
			r2.SetMaximalPossibleValue("ColocalizationOverall", 0);

			// --------------- CALCULATOR CREATION
			//	create QuantifyColocalization calculator
			m_Calculator = new CalculatorColocalization(m_ResourceInfo, ActiveChannelMask, FilterPlugins, ScatterplotMatrix,
				m_ResultsCollection);

		}

		/// <summary>
		/// The calculator is released before the collection it writes into.
		/// </summary>
		public void Dispose() 
		{
			m_Calculator.Dispose();
			m_ResultsCollection.Dispose();
		}

#endregion
	}

	/// <summary>
	/// Enumaration about how results will displayed in the CSV file
	/// </summary>
	public enum EQuantifyDisplaySort 
	{
		/// <summary>
		/// Group by channel and then step into next channel to read ROI
		/// </summary>
		eChannnels,
		/// <summary>
		/// Group by ROI and thean step into next ROI to read channels
		/// </summary>
		eROIs,
		/// <summary>
		/// Creat a matrix having all in one with channel/ROI as axis and lan to export
		/// </summary>
		eAll,
		// Other spellings of the sorts above; each means the same sort.
		Channels = eChannnels,
		eChannelWise = eChannnels,
		ROIs = eROIs,
		eROIWise = eROIs,
		AllInOne = eAll,
		eCombineAll = eAll
	}

	/// <summary>
	/// Enumaration what kind of object would be treat with CVS export.
	/// </summary>
	public enum EQuantifyIntensityToolType 
	{
		/// <summary>
		/// Line profile is only of type IGraph
		/// </summary>
		eLineProfile, 
		/// <summary>
		/// Stack profile is only of type IGrap< PhysicalMultiGraphValue >
		/// </summary>
		eStackProfile, 
		/// <summary>
		/// Histogram is only of type IGraph
		/// </summary>
		eHistogram,
		/// <summary>
		/// PSF not implemented yet!
		/// </summary>
		ePSF,
		// Other spellings of the tools above; each means the same tool.
		LineProfile = eLineProfile,
		StackProfile = eStackProfile,
		Histogram = eHistogram,
		PSF = ePSF,
		/// <summary>
		/// No intensity tool chosen
		/// </summary>
		None = 4,
		/// <summary>
		/// PSF cross section (no PSF parameters)
		/// </summary>
		PSFCross = 5
	}

	/// <summary>
	/// Enummeration definition about how to create plot on the PSF graphs on the axis.
	/// </summary>
	public enum EPSFAverageProjectionMode 
	{
		/// <summary>
		/// Axis along horizontal direction
		/// </summary>
		eHorizontal,
		/// <summary>
		/// Axis along vertical direction
		/// </summary>
		eVertical,
		// Other spellings of the modes above; each means the same mode.
		Horizontal = eHorizontal,
		Vertical = eVertical
	}

	/// <summary>
	/// Enummeration definition on how to interpret the x-axis of stack profile
	/// </summary>
	public enum EStackProfileDimIdentifier 
	{
		/// <summary>
		/// Not at all
		/// </summary>
		eDim_void = 0,
		/// <summary>
		/// Use X axis
		/// </summary>
		eDim_x = 1,
		/// <summary>
		/// Use Y axis
		/// </summary>
		eDim_y = 2,
		/// <summary>
		/// Use Z axis
		/// </summary>
		eDim_z = 3,
		/// <summary>
		/// Use time axis
		/// </summary>
		eDim_t = 4,
		/// <summary>
		/// Use wavelength axis related to stage position
		/// </summary>
		eDim_lambda = 5,
		/// <summary>
		/// Use wavelength axis related to excitation channel
		/// </summary>
		eDim_lambda_excitation = 9,
		/// <summary>
		/// Use rotation axis
		/// </summary>
		eDim_rotation = 6,
		/// <summary>
		/// Use interlace slices of type x/t
		/// </summary>
		eDim_xt_slices = 7,
		/// <summary>
		/// Use Island loop in direction x (LSM5Pascal)
		/// </summary>
		eDim_loop = 11,
		/// <summary>
		/// Use Logical channel names as x-axis
		/// </summary>
		eDim_LogicalChannel = 10000,
		/// <summary>
		/// Use logcial T as x-axis
		/// </summary>
		eDim_LogicalT = 10001,
		/// <summary>
		/// Use png scan line number as axis
		/// </summary>
		eDim_lines = 20000,
		// Other spellings of the identifiers above; each means the same axis.
		eDim_undefined = eDim_void,
		Excitation = eDim_lambda_excitation
	}
}
