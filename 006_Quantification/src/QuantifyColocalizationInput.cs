using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using SoftwarePatterns;
using CommonDataStructures;
using ResLibrary;
using ImageProcessing;

namespace Quantification
{	
	/// <summary>
	/// Values are implicit from 0, so reordering the members changes their numbers.
	/// </summary>
	public enum ScalingCommand
	{
		eAccept,
		eCancel
	}

	/// <summary>
	/// A named set of result objects, each tagged by a selector map such as "Channels" and "ROIs".
	/// Min and max bounds are kept per calculator type.
	/// </summary>
	public interface IQuantificationResults
	{
		/// <summary>
		/// Gets the unique ID of the results
		/// </summary>
		uint ID { get; } 
		/// <summary>
		/// Gets or sets the user friendly results name
		/// </summary>
		string Name { get; set; } 
		/// <summary>
		/// List of ArrayList : Possibilities that each selector in the ResultObject Maps can take, ... 
		/// </summary>
		ArrayList Selectors { get; }
		/// <summary>
		/// Get list of strings : identifier in the ResultObject SelectorMap, p.ex "Channels" or "ROIs", ...
		/// </summary>
		ArrayList GetSelectorPossibilities(string SelectorName);
		/// <summary>
		/// Retrieve the wished subset of ResultObjects from the list
		/// </summary>
		/// <remarks>
		///  Really specific implementation, optmize this method before, if you will be using it frequently
		/// </remarks>
		/// <param name="WantedSelection"></param>
		/// <returns></returns>
		ArrayList Select(Hashtable WantedSelection, String CalculatorType);

		/// <summary>
		/// Recieves all results in their full length
		/// </summary>
		/// <returns></returns>
		ArrayList GetAllResultObjects();

		/// <summary>
		/// Set the maximum possible value of a given CalculatorType
		/// </summary>
		/// <param name="CalculatorType"></param>
		void SetMaximalPossibleValue(string CalculatorType, double MaxPosValue);
		/// <summary>
		/// Returns the maximum possible value of a given CalculatorType
		/// </summary>
		/// <param name="CalculatorType"></param>
		double GetMaximalPossibleValue(string CalculatorType);
		/// <summary>
		/// Returns the maximum possible value of all CalculatorTypes.
		/// </summary>
		double GetMaximalPossibleValue();
		/// <summary>
		/// Set the minimal possible value of a given CalculatorType
		/// </summary>
		/// <param name="CalculatorType"></param>
		void SetMinimalPossibleValue(string CalculatorType,  double MinPosValue);
		/// <summary>
		/// returns the minimal possible value of a given CalculatorType
		/// </summary>
		/// <param name="CalculatorType"></param>
		double GetMinimalPossibleValue(string CalculatorType);
		/// <summary>
		/// Returns the minimal possible value of all CalculatorTypes.
		/// </summary>
		double GetMinimalPossibleValue();

		/// <summary>
		/// This is the change-notification entry of the result set.
		/// </summary>
		ISubjectEntry SubjectEntry{ get; }

		/// <summary>
		/// The position marker is described by an axis value, an axis index and an enabled flag;
		/// the three are kept as separate entries.
		/// </summary>
		ITSubjectEntry<double> PositionMarkerAxisValue{ get; }
		ITSubjectEntry<uint> PositionMarkerAxisIndex{ get; }
		ITSubjectEntry<bool> PositionMarkerEnabled{ get; }
	}

	/// <summary>
	/// A filter that decides for each stack profile dimension whether the dimension is accepted.
	/// </summary>
	public interface IQuantifyStackProfileDimFilter
	{
		bool CheckDim(EStackProfileDimIdentifier Dim);
	}
	/// <summary>
	/// Bitmask definition how results from button area will be displayed
	/// </summary>
	[FlagsAttribute]
	public enum ResultType : ushort
	{
		/// <summary>
		/// Should not be any but not excluded
		/// </summary>
		eNone	= 0,
		/// <summary>
		/// Graph of type IGraph
		/// </summary>
		eGraph = 1, 
		/// <summary>
		/// Image of type IImage
		/// </summary>
		eImage = 2, 
		/// <summary>
		/// Table of type ITable
		/// </summary>
		eTable = 4,
		/// <summary>
		/// All of above
		/// </summary>
		eAll	= 65535
	}

	/// <summary>
	/// Structure of what source data is needed for calculators to work
	/// </summary>
	public struct QuantifySourceData 
	{
		/// <summary>
		/// Entry to get the id of the live image, union with ViewerCurrentImage
		/// </summary>
		public ITSubjectEntry<int> ViewerInputElementID;

		/// <summary>
		/// Gets the current channel to be quantified, union with ViewerInputElementID
		/// </summary>
		public ITSubjectEntry<int> ViewerCurrentImage;

		/// <summary>
		/// Gets the indicies clicked in the viewer other then X or Y dim.
		/// </summary>
		public ITSubjectEntry<int[]> ViewerDimPositions;

		/// <summary>
		/// Gets the current scatterplot matrix to allow upto nChannels dimension 
		/// </summary>
		public ITSubjectEntry<byte[,]> ViewerScatterplotMatrix;

		/// <summary>
		/// Gets the current selected channels
		/// </summary>
		public ITSubjectEntry<uint> ViewerActiveChannelMask;

		/// <summary>
		/// Gets the current filter plugins
		/// </summary>
		public ITSubjectEntry<FilterPlugin[]> ViewerFilterPlugins;

		/// <summary>
		/// Gets rhe current channel selected by the perferance of GUI
		/// </summary>
		public ITSubjectEntry<uint> ViewerFocusedChannelMask;

		/// <summary>
		/// Gets the global ROIset set in the application
		/// </summary>
		public ITSubjectEntry<ObjectChangeDescription> ROISetEntry;

		/// <summary>
		/// Gets the ROI subset of the ROIset that wants to be scaled in intensity
		/// </summary>
		public ITSubjectEntry<ObjectChangeDescription> ROISetEntryScaling;
		/// <summary>
		/// indicate if scaling is enabled
		/// </summary>
		public ITSubjectEntry<bool> ROIScalingEnabled;

		/// <summary>
		/// Offset to be taken into account when read out liveAcquisitionChannels
		/// </summary>
		public ITSubjectEntry<uint> LiveAcquisitionChannelOffset;

		/// <summary>
		/// Get the overall number of images available on the viewer
		/// </summary>
		public ITSubjectEntry<int> ViewerChannelCount;

		//extensions  for dynamic quantification
		/// <summary>
		/// Gets the current z pos`(grid counting) of the inframe attribut to be acquired. Loop Invariant
		/// </summary>
		public ITSubjectEntryReadOnly<uint> AcquisitionCurrentInFramePos;
		/// <summary>
		/// Gets the current time index to be acquired. Loop Invariant.
		/// </summary>
		public ITSubjectEntryReadOnly<uint> AcquisitionCurrentLiveCycle;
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
		/// <summary>
		/// Gets the clock at live time. Loop Invariant.
		/// </summary>
		public ITSubjectEntryReadOnly<double> AcquisitionLiveClock;

		/// <summary>
		/// This is a read-only entry, like the other acquisition entries above.
		/// </summary>
		public ITSubjectEntryReadOnly<uint> AcquisitionCurrentDCParentID;
		/// <summary>
		/// Gets the help ID
		/// </summary>
		public ITSubjectEntry<string> HelpID;

		/// <summary>
		/// Sets the progress of the quantify logic
		/// </summary>
		public ITSubjectEntry<double> Progress;

		/// <summary>
		/// Gets the normalized zoom factor defined by the user (used for ROI scaling)
		/// </summary>
		public ITSubjectEntry<double> ROIZoomFactorLiveScan;

		/// <summary>
		/// Gets the scan state
		/// </summary>
		public ITSubjectEntryReadOnly<int> ScanState;
			}

	/// <summary>
	/// Kind of quantification the result objects belong to
	/// </summary>
	public enum EQuantification 
	{
		/// <summary>
		/// Alternative name definition as v1.0.8.x
		/// </summary>
		eNone = 0, 
		/// <summary>
		/// Result objects are of type IGrap< intensities >
		/// </summary>
		eIntensity = 1, 
		/// <summary>
		/// obsolute in v1.0.8.6 or higher
		/// </summary>
		eMotion = 2, 
		/// <summary>
		/// Result objects are of type ITable
		/// </summary>
		eColocalization = 3,
		// Other spellings of the kinds above; each means the same kind.
		Intensity = eIntensity,
		emeasure = eIntensity,
		Motion = eMotion,
		etrack = eMotion,
		Colocalization = eColocalization,
		ecoloc = eColocalization,
		/// <summary>
		/// Result objects are computed values
		/// </summary>
		Computation = 4
	}

	/// <summary>
	/// Values are implicit from 0, so the declared order fixes the numbers.
	/// </summary>
	public enum EQuantifyMotionToolType 
	{
		eObject, eVector,
		// Other spellings of the tools above; each means the same tool.
		Object = eObject,
		Vector = eVector
	}

	/// <summary>
	/// Enumeration about how selectors can be used into selector combination
	/// </summary>
	public enum EROIChannelCalculatorType 
	{
		/// <summary>
		/// none - not very useful
		/// </summary>
		eNone = 0, 
		eNoCalculation = eNone,
		/// <summary>
		/// Except image output
		/// </summary>
		eChannelRoiCalculator = 1, 
		eNormalCalculation = eChannelRoiCalculator,
		/// <summary>
		/// Only Image results (Will enable ratio images)
		/// </summary>
		eImageRatioCalculator = 2, 
		eRatioImgCalculation = eImageRatioCalculator,
		/// <summary>
		/// Like above (will enable ratio images) but using epchannel
		/// </summary>
		eImageRatioEPhysCalculator = 3,
		/// <summary>
		/// Relative fluorescence
		/// </summary>
		eRelFluo = 4
	}

	/// <summary>
	/// eNone is 0 and is therefore the default of an unset field.
	/// </summary>
	public enum EGraphAppearance 
	{
		eNone, eLine, eBar, ePoint
	}

	/// <summary>
	/// Values are implicit from 0, so new fit types should go at the end to keep existing numbers.
	/// </summary>
	public enum FitFunctionType 
	{
		eSingleExponential, eDoubleExponential, eSinSquare, eTestFunction,
		// Other spellings of the types above; each means the same type.
		SINGLE_EXPONENTIAL = eSingleExponential,
		DOUBLE_EXPONENTIAL = eDoubleExponential,
		TEST_FUNCTION = eTestFunction
	}

	/// <summary>
	/// Name definition for Selectors
	/// </summary>
	public static class SelectorName 
	{
		/// <summary>
		/// Tag the results to fit to ROIs context
		/// </summary>
		public const string ROIs = "ROIs";
		/// <summary>
		/// Tag the results to fit to Channels context
		/// </summary>
		public const string Channels = "Channels";
		/// <summary>
		/// Tag the results to fit to Data context
		/// </summary>
		public const string Data = "Data";
		/// <summary>
		/// Tag the results to fit to Report context (not used because obsolete)
		/// </summary>
		public const string Report = "Report";
		/// <summary>
		/// tag the results to fit to Other context
		/// </summary>
		public const string Other = "Others";
	}
	}
