/*
 * Declares the server state nodes for the GIST wizard and for image processing during a scan. Each
 * constructor creates its entries by name with a default value and keeps them in public fields.
 * ServerStateNode_InScanImageProcessing builds a small tree: it creates a
 * ServerStateNode_GIST_Processing and a ServerStateNode_GainCalibration and attaches each with
 * CreateChildConnection, so callers reach them through its GIST and GainCalibration fields. The
 * field types split the entries into ITSubjectEntryReadOnly and ITSubjectEntry. Nothing in this
 * file connects ServerStateNode_GIST to a parent.
 */
using System;
using SoftwarePatterns;

namespace HWServerConnection
{
	/// <summary>
	/// State of the GIST (ground state imaging) wizard: its blocks, step, event detection and
	/// automatic acquisition.
	/// </summary>
	public class ServerStateNode_GIST : ServerStateNode
	{
		/// <summary>
		/// This is the name passed to the base constructor. ServerStateNode_GIST_Processing returns
		/// the same string "GIST", so the name alone does not tell the two nodes apart.
		/// </summary>
		public static string StaticNodeName
		{
			get { return "GIST"; }
		}

		/// <summary>
		/// Every entry is created once here with its default. The string key repeats the field name
		/// by hand, so renaming a field leaves the key unchanged. Defaults are false, zero or an
		/// empty string until the entry is set.
		/// </summary>
		public ServerStateNode_GIST() : base(StaticNodeName)
		{
			CanDoGIST = CreateConnectedEntry<bool>("CanDoGIST", false);
			IsRunning = CreateConnectedEntry<bool>("IsRunning", false);
			CurrentGISTStep = CreateConnectedEntry<int>("CurrentGISTStep", 0);
			GISTBlockID = CreateConnectedEntry<uint>("GISTBlockID", 0);
			PreviewBlockID = CreateConnectedEntry<uint>("PreviewBlockID", 0);
			PumpBlockID = CreateConnectedEntry<uint>("PumpBlockID", 0);
			AcquireBlockID = CreateConnectedEntry<uint>("AcquireBlockID", 0);
			DetectionThreshold = CreateConnectedEntry<double>("DetectionThreshold", 0.0);
			PixelSizeInImage = CreateConnectedEntry<double>("PixelSizeInImage", 0.0);
			MarkLocalizedEvents = CreateConnectedEntry<bool>("MarkLocalizedEvents", false);
			CanDoAutoExposureControl = CreateConnectedEntry<bool>("CanDoAutoExposureControl", false);
			CanDoAutoEventControl = CreateConnectedEntry<bool>("CanDoAutoEventControl", false);
			AutoEventControlIsActive = CreateConnectedEntry<bool>("AutoEventControlIsActive", false);
			AutoEventControlStartAtEventsPerFrame = CreateConnectedEntry<int>("AutoEventControlStartAtEventsPerFrame", 0);
			AutomaticImageAcquisitionIsActive = CreateConnectedEntry<bool>("AutomaticImageAcquisitionIsActive", false);
			// The start condition is a double and the stop condition an int, so only the stop
			// condition counts whole frames.
			AutomaticImageAcquisitionStartAtFrameCorrelation = CreateConnectedEntry<double>("AutomaticImageAcquisitionStartAtFrameCorrelation", 0.0);
			AutomaticImageAcquisitionStopAtFrame = CreateConnectedEntry<int>("AutomaticImageAcquisitionStopAtFrame", 0);
			CopyPumpSettingsIsActive = CreateConnectedEntry<bool>("CopyPumpSettingsIsActive", false);
			CameraCurrentGISTGain = CreateConnectedEntry<double>("CameraCurrentGISTGain", 0.0);
			SyncAcquireLUT = CreateConnectedEntry<string>("SyncAcquireLUT", "");
			SyncPumpLUT = CreateConnectedEntry<string>("SyncPumpLUT", "");
		}

		/// <summary>
		/// CanDoGIST and IsRunning are typed ITSubjectEntryReadOnly, like the other status and
		/// capability values in this node.
		/// </summary>
		public ITSubjectEntryReadOnly<bool> CanDoGIST;
		public ITSubjectEntryReadOnly<bool> IsRunning;
		/// <summary>
		/// The wizard step (BRABETIX.EGIST_Step).
		/// </summary>
		public ITSubjectEntryReadOnly<int> CurrentGISTStep;
		public ITSubjectEntryReadOnly<uint> GISTBlockID;
		public ITSubjectEntryReadOnly<uint> PreviewBlockID;
		public ITSubjectEntryReadOnly<uint> PumpBlockID;
		public ITSubjectEntryReadOnly<uint> AcquireBlockID;
		/// <summary>
		/// From here on most entries are ITSubjectEntry. The capability flags and
		/// CameraCurrentGISTGain placed between them stay ITSubjectEntryReadOnly.
		/// </summary>
		public ITSubjectEntry<double> DetectionThreshold;
		public ITSubjectEntry<double> PixelSizeInImage;
		public ITSubjectEntry<bool> MarkLocalizedEvents;
		public ITSubjectEntryReadOnly<bool> CanDoAutoExposureControl;
		public ITSubjectEntryReadOnly<bool> CanDoAutoEventControl;
		public ITSubjectEntry<bool> AutoEventControlIsActive;
		/// <summary>
		/// Events per frame at which the automatic event control starts.
		/// </summary>
		public ITSubjectEntry<int> AutoEventControlStartAtEventsPerFrame;
		public ITSubjectEntry<bool> AutomaticImageAcquisitionIsActive;
		public ITSubjectEntry<double> AutomaticImageAcquisitionStartAtFrameCorrelation;
		public ITSubjectEntry<int> AutomaticImageAcquisitionStopAtFrame;
		public ITSubjectEntry<bool> CopyPumpSettingsIsActive;
		public ITSubjectEntryReadOnly<double> CameraCurrentGISTGain;
		/// <summary>
		/// Names of the LUTs the acquire and pump images are to take; the GUI clears them once
		/// applied.
		/// </summary>
		public ITSubjectEntry<string> SyncAcquireLUT;
		public ITSubjectEntry<string> SyncPumpLUT;
	}

	/// <summary>
	/// Image processing done while scanning: the GIST auto exposure and the camera's gain
	/// calibration.
	/// </summary>
	public class ServerStateNode_InScanImageProcessing : ServerStateNode
	{
		public static string StaticNodeName
		{
			get { return "InScanImageProcessing"; }
		}

		/// <summary>
		/// The children are created and connected before IsActive. GIST here is a
		/// ServerStateNode_GIST_Processing, not a ServerStateNode_GIST.
		/// </summary>
		public ServerStateNode_InScanImageProcessing() : base(StaticNodeName)
		{
			GIST = new ServerStateNode_GIST_Processing();
			CreateChildConnection(GIST);
			GainCalibration = new ServerStateNode_GainCalibration();
			CreateChildConnection(GainCalibration);

			IsActive = CreateConnectedEntry<bool>("IsActive", false);
		}

		/// <summary>
		/// Because the children are kept as fields, callers can reach child entries directly, e.g.
		/// node.GainCalibration.GainCalControlROIX, without looking the children up.
		/// </summary>
		public ServerStateNode_GIST_Processing GIST;
		public ServerStateNode_GainCalibration GainCalibration;

		public ITSubjectEntry<bool> IsActive;
	}

	/// <summary>
	/// The auto exposure control of the GIST images: threshold and range of the regulator.
	/// </summary>
	public class ServerStateNode_GIST_Processing : ServerStateNode
	{
		public static string StaticNodeName
		{
			get { return "GIST"; }
		}

		/// <summary>
		/// The constructor sets both regulator bounds to 0.0, so minimum and maximum are equal
		/// until one of them is set.
		/// </summary>
		public ServerStateNode_GIST_Processing() : base(StaticNodeName)
		{
			AutoExposureControlIsActive = CreateConnectedEntry<bool>("AutoExposureControlIsActive", false);
			AutoExposureControlThreshold = CreateConnectedEntry<double>("AutoExposureControlThreshold", 0.0);
			AutoExposureControlMinRegulatorValue = CreateConnectedEntry<double>("AutoExposureControlMinRegulatorValue", 0.0);
			AutoExposureControlMaxRegulatorValue = CreateConnectedEntry<double>("AutoExposureControlMaxRegulatorValue", 0.0);
		}

		public ITSubjectEntry<bool> AutoExposureControlIsActive;
		public ITSubjectEntry<double> AutoExposureControlThreshold;
		public ITSubjectEntry<double> AutoExposureControlMinRegulatorValue;
		public ITSubjectEntry<double> AutoExposureControlMaxRegulatorValue;
	}

	/// <summary>
	/// The camera's gain calibration: its settings (threshold, maximum grey value, EM gain step
	/// size), its ROI and the state and result of its preparation.
	/// </summary>
	public class ServerStateNode_GainCalibration : ServerStateNode
	{
		public static string StaticNodeName
		{
			get { return "GainCalibration"; }
		}

		/// <summary>
		/// Of the three activity flags, only GainCalControlPrepareIsActive is typed
		/// ITSubjectEntryReadOnly.
		/// </summary>
		public ServerStateNode_GainCalibration() : base(StaticNodeName)
		{
			GainCalContolIsActive = CreateConnectedEntry<bool>("GainCalContolIsActive", false);
			GainCalControlDefinitionIsActive = CreateConnectedEntry<bool>("GainCalControlDefinitionIsActive", false);
			GainCalControlPrepareIsActive = CreateConnectedEntry<bool>("GainCalControlPrepareIsActive", false);
			// -1 means no preparation has finished yet.
			GainCalControlPrepareResult = CreateConnectedEntry<int>("GainCalControlPrepareResult", -1);
			GainCalContolGreyvalueThreshold = CreateConnectedEntry<int>("GainCalContolGreyvalueThreshold", 0);
			GainCalContolGreyvalueMax = CreateConnectedEntry<int>("GainCalContolGreyvalueMax", 0);
			GainCalControlEMGainStepSize = CreateConnectedEntry<int>("GainCalControlEMGainStepSize", 0);
			// The ROI is held as two separate int entries, X and Y, both starting at 0.
			GainCalControlROIX = CreateConnectedEntry<int>("GainCalControlROIX", 0);
			GainCalControlROIY = CreateConnectedEntry<int>("GainCalControlROIY", 0);
		}

		public ITSubjectEntry<bool> GainCalContolIsActive;
		public ITSubjectEntry<bool> GainCalControlDefinitionIsActive;
		public ITSubjectEntryReadOnly<bool> GainCalControlPrepareIsActive;
		public ITSubjectEntry<int> GainCalControlPrepareResult;
		public ITSubjectEntry<int> GainCalContolGreyvalueThreshold;
		public ITSubjectEntry<int> GainCalContolGreyvalueMax;
		public ITSubjectEntry<int> GainCalControlEMGainStepSize;
		public ITSubjectEntry<int> GainCalControlROIX;
		public ITSubjectEntry<int> GainCalControlROIY;
	}
}
