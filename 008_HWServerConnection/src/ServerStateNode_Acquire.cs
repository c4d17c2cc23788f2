/*
 * Builds the Acquire node of the server state tree. Its constructor creates each child node,
 * stores it in a public field and hands it to CreateChildConnection. It then creates the node's
 * own entries with CreateConnectedEntry, each from a name string and a value of the entry's type.
 * The public fields are how the rest of the program reaches these children and entries once the
 * constructor has run. ServerStateNode_ActiveDataSourceType, defined alongside, is one of those
 * children and holds two UInt32 entries.
 */
using System;
using SoftwarePatterns;

namespace HWServerConnection
{
	/// <summary>
	/// Acquire 
	/// </summary>
	/// 
	public class ServerStateNode_Acquire : ServerStateNode
	{
		/// <summary>
		/// This is the name passed to the base constructor. Because it is static, other nodes can
		/// read it without an instance.
		/// </summary>
		public static string StaticNodeName
		{
			get { return "Acquire"; }
		}
		/// <summary>
		/// The base constructor runs before this body, so every child and entry field is still null
		/// during it. Children are attached in the order written here, each one right after it is
		/// constructed.
		/// </summary>
		public ServerStateNode_Acquire() : base(StaticNodeName)
		{
			// Each child is stored in its field before CreateChildConnection receives it, so the
			// field and the connected child are the same instance.
			ScanUpdate = new ServerStateNode_ScanUpdate();
			CreateChildConnection(ScanUpdate);
			DataSourceType = new ServerStateNode_ActiveDataSourceType();
			CreateChildConnection(DataSourceType);
			ZStackInfo = new ServerStateNode_AcquireZStackInfo();
			CreateChildConnection(ZStackInfo);
			TStackInfo = new ServerStateNode_AcquireTStackInfo();
			CreateChildConnection(TStackInfo);
			ATL = new ServerStateNode_ATL();
			CreateChildConnection(ATL);
			LUT = new ServerStateNode_LUT();
			CreateChildConnection(LUT);
			ImageSizeInfo = new ServerStateNode_AcquireImageSizeInfo();
			CreateChildConnection(ImageSizeInfo);
			AutoFocusInfo = new ServerStateNode_AutoFocusInfo();
			CreateChildConnection(AutoFocusInfo);
			FRAP = new ServerStateNode_FRAP();
			CreateChildConnection(FRAP);
			FRAP_XT = new ServerStateNode_FRAP_XT();
			CreateChildConnection(FRAP_XT);
			FRET_AB = new ServerStateNode_FRET_AB();
			CreateChildConnection(FRET_AB);
			FRET_SE = new ServerStateNode_FRET_SE();
			CreateChildConnection(FRET_SE);
			FCS = new ServerStateNode_FCS();
			CreateChildConnection(FCS);
			FLIM = new ServerStateNode_FLIM();
			CreateChildConnection(FLIM);
			WellPlateScreening = new ServerStateNode_WellPlateScreening();
			CreateChildConnection(WellPlateScreening);
			IPSMasks = new ServerStateNode_SetOfInstrumentSettingMasks();
			CreateChildConnection(IPSMasks);
			MatrixScreener = new ServerStateNode_MatrixScreener();
			CreateChildConnection(MatrixScreener);
			GIST = new ServerStateNode_GIST();
			CreateChildConnection(GIST);
			InScanImageProcessing = new ServerStateNode_InScanImageProcessing();
			CreateChildConnection(InScanImageProcessing);
			ZDriveList = new ServerStateNode_ZDriveList();
			CreateChildConnection(ZDriveList);

			// The node's own entries follow the children. In each call the string names the entry
			// and the second argument has the entry's type. The next line turns on
			// TraceChangesInLogFile through a cast to ISubjectEntryReadOnly. ActiveScanMode and
			// EnableFlipX get the same treatment, and no other entry of this node does.
			ScanState = CreateConnectedEntry<int>("AcquisitionState",0);
			((ISubjectEntryReadOnly)ScanState).TraceChangesInLogFile = true;
			// The generic argument uint is the same type as the UInt32 field below, and the
			// literal 0 converts to it.
			AcquisitionFinishedCounter = CreateConnectedEntry<uint>("AcquisitionFinishedCounter",0);
			CurrentFrame = CreateConnectedEntry<int>("FrameNumber",0);
			// The array passed here is a zero-length String array, not null.
			ScanModeList = CreateConnectedEntry<Array>("ScanModeList",Array.CreateInstance(typeof(String),0));
			// This is the second of the three entries whose changes are traced in the log file.
			ActiveScanMode = CreateConnectedEntry<string>("ActiveScanMode","");
			((ISubjectEntryReadOnly)ActiveScanMode).TraceChangesInLogFile = true;
			RefreshScanModeList = CreateConnectedEntry<Int32>("RefreshScanModeList",0);
			ZPosition = CreateConnectedEntry<Double>("ZPosition",0.0);
			ZPositionMin = CreateConnectedEntry<Double>("ZPositionMin",0.0);
			ZPositionMax = CreateConnectedEntry<Double>("ZPositionMax",0.0);
			ZPositionMode = CreateConnectedEntry<Int32>("ZPositionMode",0);
			ZPositionUnit = CreateConnectedEntry<String>("ZPositionUnit","µm");
			ZWidePosition = CreateConnectedEntry<Double>("ZWidePosition",0.0);
			ZWidePositionUnit = CreateConnectedEntry<String>("ZWidePositionUnit","µm");
			CanDoZWide = CreateConnectedEntry<bool>("CanDoZWide",false);;
			CanDoAutoFocus = CreateConnectedEntry<bool>("CanDoAutoFocus",false);;
			IsZWideThresholdPossible = CreateConnectedEntry<bool>("IsZWideThresholdPossible",false);;
			ZWideUpperThreshold = CreateConnectedEntry<Double>("ZWideUpperThreshold",0.0);
			ZWideLowerThreshold = CreateConnectedEntry<Double>("ZWideLowerThreshold",0.0);
			IsZWideUpperThreshold = CreateConnectedEntry<bool>("IsZWideUpperThreshold",false);;
			IsZWideLowerThreshold = CreateConnectedEntry<bool>("IsZWideLowerThreshold",false);;
			// The two settings paths and the two dot-extension strings are all given empty
			// strings. They are read-only through their fields.
			AlrinorFilterSettingsPath = CreateConnectedEntry<String>("AlrinorFilterSettingsPath",""); 
			UserFilterSettingsPath = CreateConnectedEntry<String>("UserFilterSettingsPath",""); 
			FilterSettingsDotExtension = CreateConnectedEntry<String>("FilterSettingsDotExtension",""); 
			SequentialDotExtension = CreateConnectedEntry<String>("SequentialDotExtension",""); 
			// Unlike ScanModeList, this array has one int element, which is 0, instead of none.
			ZUseModeList = CreateConnectedEntry<Array>("ZUseModeList",Array.CreateInstance(typeof(int),1));
			// The capability flags from here on are read-only fields. The matching state flags,
			// such as IsOnlineMaxProjectionActive and EnableWholeRangeOfSuperZ, are writable
			// ITSubjectEntry fields.
			CanDoChangeOnIdleOrPrepare = CreateConnectedEntry<bool>("CanDoChangeOnIdleOrPrepare",false);
			CanDoChangeOnLive = CreateConnectedEntry<bool>("CanDoChangeOnLive",false);
			CanDoOnlineMaxProjection = CreateConnectedEntry<bool>("CanDoOnlineMaxProjection",false);
			IsOnlineMaxProjectionActive = CreateConnectedEntry<bool>("IsOnlineMaxProjectionActive",false);
			CanDoSuperZ = CreateConnectedEntry<bool>("CanDoSuperZ",false);
			EnableWholeRangeOfSuperZ = CreateConnectedEntry<bool>("EnableWholeRangeOfSuperZ",false);
			WholeRangeOfSuperZ = CreateConnectedEntry<Double>("WholeRangeOfSuperZ",0.0);
			RestrictedRangeOfSuperZ = CreateConnectedEntry<Double>("RestrictedRangeOfSuperZ",0.0);
			IsOneChannelCaptureOnWideFieldSingleScanEnabled = CreateConnectedEntry<bool>("IsOneChannelCaptureOnWideFieldSingleScanEnabled",false); 
			// Among the in-series pause entries, only InScanPauseResumeMode and
			// IsSubmitInSeriesPauseChangesForCurrentXYPosOnlyActive are writable. The capability,
			// pause and resume flags and NextPointOfTime are read-only.
			CanDoActivateInSeriesPause = CreateConnectedEntry<bool>("CanDoActivateInSeriesPause",false);
			IsInSeriesPauseActive = CreateConnectedEntry<bool>("IsInSeriesPauseActive",false);
			IsInSeriesPauseAutoResumeRunning = CreateConnectedEntry<bool>("IsInSeriesPauseAutoResumeRunning",false);
			IsInSeriesPauseLiveIsRunning = CreateConnectedEntry<bool>("IsInSeriesPauseLiveIsRunning",false);
			InScanPauseResumeMode = CreateConnectedEntry<Int32>("InScanPauseResumeMode",0);
			IsSubmitInSeriesPauseChangesForCurrentXYPosOnlyActive = CreateConnectedEntry<bool>("IsSubmitInSeriesPauseChangesForCurrentXYPosOnlyActive",false);
			NextPointOfTime  = CreateConnectedEntry<UInt64>("NextPointOfTime",0);
			CanDoFlipX = CreateConnectedEntry<bool>("CanDoFlipX",false);
			// This field is writable through ITSubjectEntry. Like ScanState and ActiveScanMode,
			// the next line makes its changes traced in the log file.
			EnableFlipX = CreateConnectedEntry<bool>("EnableFlipX",false);
			((ISubjectEntryReadOnly)EnableFlipX).TraceChangesInLogFile = true;
			EnableMicManual = CreateConnectedEntry<bool>("EnableMicManual",false);
			// The program's version, written at start for the server's log.
			LASAFversion = CreateConnectedEntry<string>("LASAFversion","");
			// IsNoneHWMode and every export entry after it are writable ITSubjectEntry fields.
			IsNoneHWMode = CreateConnectedEntry<bool>("IsNoneHWMode",false);
			// Automatic export of acquired experiments through the data exporter DLL.
			ExportDirectory = CreateConnectedEntry<string>("ExportDirectory","");
			DoExportXLIF = CreateConnectedEntry<bool>("DoExportXLIF",false);
			DeleteExportedExperiments = CreateConnectedEntry<bool>("DeleteExportedExperiments",false);
			AutoExporterDLLState = CreateConnectedEntry<bool>("AutoExporterDLLState",false);
			ToggleAutoExporterDLLState = CreateConnectedEntry<bool>("ToggleAutoExporterDLLState",false);
			AutoExporterDLLStatusMsg = CreateConnectedEntry<string>("AutoExporterDLLStatusMsg","");
		}

		/// <summary>
		/// Child nodes
		/// </summary>
		public ServerStateNode_ScanUpdate ScanUpdate;
		/// <summary>
		/// The fields are declared in a different order from the one used to attach them.
		/// AutoFocusInfo is attached before FRAP but declared after WellPlateScreening. Only the
		/// constructor's order reaches CreateChildConnection.
		/// </summary>
		public ServerStateNode_ActiveDataSourceType DataSourceType;
		public ServerStateNode_AcquireZStackInfo ZStackInfo;
		public ServerStateNode_AcquireTStackInfo TStackInfo;
		public ServerStateNode_ATL ATL;
		public ServerStateNode_LUT LUT;
		public ServerStateNode_AcquireImageSizeInfo ImageSizeInfo;
		public ServerStateNode_FRAP FRAP;
		public ServerStateNode_FRAP_XT FRAP_XT;
		public ServerStateNode_FRET_AB FRET_AB;
		public ServerStateNode_FRET_SE FRET_SE;
		public ServerStateNode_FCS FCS;
		public ServerStateNode_FLIM FLIM;
		public ServerStateNode_WellPlateScreening WellPlateScreening;
		public ServerStateNode_AutoFocusInfo AutoFocusInfo;
		public ServerStateNode_SetOfInstrumentSettingMasks IPSMasks;
		public ServerStateNode_MatrixScreener MatrixScreener;
		public ServerStateNode_GIST GIST;
		public ServerStateNode_InScanImageProcessing InScanImageProcessing;
		public ServerStateNode_ZDriveList ZDriveList;

		/// <summary>
		/// SubjectEntries
		/// </summary>
		/// 
		public ITSubjectEntryReadOnly<int> ScanState;
		/// <summary>
		/// The declared interface decides what code reaching an entry through this node can use.
		/// The read-only fields come from the same CreateConnectedEntry call as the writable ones.
		/// </summary>
		public ITSubjectEntryReadOnly<UInt32> AcquisitionFinishedCounter;
		public ITSubjectEntryReadOnly<int> CurrentFrame;

		public ITSubjectEntryReadOnly<Array> ScanModeList;
		public ITSubjectEntry<string> ActiveScanMode;
		public ITSubjectEntry<Int32> RefreshScanModeList;

		/// <summary>
		/// ZPosition and ZPositionMode are writable. The unit, the limits and the mode list beside
		/// them are read-only through these fields.
		/// </summary>
		public ITSubjectEntry<double> ZPosition;
		public ITSubjectEntry<Int32> ZPositionMode;
		public ITSubjectEntryReadOnly<string> ZPositionUnit;
		public ITSubjectEntryReadOnly<double> ZPositionMin;
		public ITSubjectEntryReadOnly<double> ZPositionMax;
		public ITSubjectEntryReadOnly<Array> ZUseModeList;
		public ITSubjectEntryReadOnly<bool> CanDoZWide;
		public ITSubjectEntryReadOnly<double> ZWidePosition;
		public ITSubjectEntryReadOnly<string> ZWidePositionUnit;
		public ITSubjectEntryReadOnly<bool> IsZWideThresholdPossible;
		public ITSubjectEntryReadOnly<double> ZWideUpperThreshold;
		public ITSubjectEntryReadOnly<double> ZWideLowerThreshold;
		public ITSubjectEntryReadOnly<bool> IsZWideUpperThreshold;
		public ITSubjectEntryReadOnly<bool> IsZWideLowerThreshold;
		public ITSubjectEntryReadOnly<string> AlrinorFilterSettingsPath; 
		public ITSubjectEntryReadOnly<string> UserFilterSettingsPath; 
		public ITSubjectEntryReadOnly<string> FilterSettingsDotExtension; 
		public ITSubjectEntryReadOnly<string> SequentialDotExtension; 

		public ITSubjectEntryReadOnly<bool> CanDoChangeOnIdleOrPrepare;
		public ITSubjectEntryReadOnly<bool> CanDoChangeOnLive;
		public ITSubjectEntryReadOnly<bool> CanDoAutoFocus;
		public ITSubjectEntryReadOnly<bool> CanDoOnlineMaxProjection;
		public ITSubjectEntry<bool> IsOnlineMaxProjectionActive;
		public ITSubjectEntryReadOnly<bool> CanDoSuperZ;
		public ITSubjectEntry<bool> EnableWholeRangeOfSuperZ;
		public ITSubjectEntryReadOnly<double> WholeRangeOfSuperZ;
		public ITSubjectEntryReadOnly<double> RestrictedRangeOfSuperZ;
		public ITSubjectEntry<bool> IsOneChannelCaptureOnWideFieldSingleScanEnabled;

		public ITSubjectEntryReadOnly<bool> CanDoActivateInSeriesPause;
		public ITSubjectEntryReadOnly<bool> IsInSeriesPauseActive;
		public ITSubjectEntryReadOnly<bool> IsInSeriesPauseAutoResumeRunning;
		public ITSubjectEntryReadOnly<bool> IsInSeriesPauseLiveIsRunning;
		public ITSubjectEntry<Int32> InScanPauseResumeMode;
		public ITSubjectEntry<bool> IsSubmitInSeriesPauseChangesForCurrentXYPosOnlyActive;
		public ITSubjectEntryReadOnly<UInt64> NextPointOfTime;
		public ITSubjectEntryReadOnly<bool> CanDoFlipX;
		public ITSubjectEntry<bool> EnableFlipX;
		public ITSubjectEntry<bool> EnableMicManual; 
		public ITSubjectEntry<string> LASAFversion;
		public ITSubjectEntry<bool> IsNoneHWMode;
		public ITSubjectEntry<string> ExportDirectory;
		public ITSubjectEntry<bool> DoExportXLIF;
		public ITSubjectEntry<bool> DeleteExportedExperiments;
		public ITSubjectEntry<bool> AutoExporterDLLState;
		/// <summary>
		/// Setting it to the opposite of its value asks the server to load or unload the exporter
		/// DLL; AutoExporterDLLState and AutoExporterDLLStatusMsg then tell the outcome.
		/// </summary>
		public ITSubjectEntry<bool> ToggleAutoExporterDLLState;
		public ITSubjectEntry<string> AutoExporterDLLStatusMsg;
	}

	/// <summary>
	/// ActiveDataSource 
	/// </summary>
	public class ServerStateNode_ActiveDataSourceType : ServerStateNode
	{
		/// <summary>
		/// This is the static name of the ActiveDataSource child. The Acquire constructor attaches
		/// an instance of this class as DataSourceType.
		/// </summary>
		public static string StaticNodeName
		{
			get { return "ActiveDataSource"; }
		}
		/// <summary>
		/// Both entries are read-only UInt32 fields, and each is created with 0.
		/// </summary>
		public ServerStateNode_ActiveDataSourceType() : base(StaticNodeName)
		{
			CurrentType = CreateConnectedEntry<UInt32>("CurrentType",0);
			CurrentSystemType = CreateConnectedEntry<UInt32>("CurrentSystemType",0);
		}
		/// <summary>
		/// SubjectEntries
		/// </summary>
		/// 
		public ITSubjectEntryReadOnly<UInt32> CurrentType;
		public ITSubjectEntryReadOnly<UInt32> CurrentSystemType;
	}
} 
