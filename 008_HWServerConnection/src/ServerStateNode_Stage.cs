/*
 * Declares the server state node "Stage" and its child node "StageTileScan". Each is a set of
 * named entries created with CreateConnectedEntry and a default value. The Stage constructor
 * creates its entries, then builds and attaches the tile-scan child, then creates three more
 * entries; so the child exists before StackDefinitionMode, RestoringZWideAsSecondZDevice and
 * PositionPSDOffsetList. Array-valued entries get defaults made with Array.CreateInstance:
 * one-element double arrays for position and deviation lists, and empty arrays for the name,
 * offset and sampling lists. Field types decide access: read-only fields expose only reading, even
 * where the entry was created the same way as the writable ones.
 */
using System;
using SoftwarePatterns;
using TaldeVel;

namespace HWServerConnection
{
	/// <summary>
	/// The server state for stage.
	/// 
	/// Attention: By intention no CDO are mapped to this node, because these parameters are 
	/// not immediately set, rather they are first cached in EasyScan.dll to avoid race conditions
	/// that may be caused by the asynchronous stage callback
	/// </summary>
	public class ServerStateNode_Stage : ServerStateNode
	{
		/// <summary>
		/// Child node built and attached inside the constructor, between the main entries and the
		/// last three.
		/// </summary>
		public ServerStateNode_StageTileScan TileScan;
		public static string StaticNodeName { get { return "Stage"; } }

		/// <summary>
		/// How mark-and-find positions define their z stacks (EStackDefinitionMode), and the offset
		/// of the focus stabilizer (PSD) at each position, -2 where none was stored.
		/// </summary>
		public ITSubjectEntry<int> StackDefinitionMode;
		public ITSubjectEntry<bool> RestoringZWideAsSecondZDevice;
		public ITSubjectEntryReadOnly<Array> PositionPSDOffsetList;

		public ServerStateNode_Stage() : base(StaticNodeName)
		{
			// Array.CreateInstance(typeof(Double), 1) yields a one-element array holding 0.0; each
			// of the three lists gets its own instance.
			Array PosDevMinListDefault = Array.CreateInstance(typeof(Double), 1),
			PosDevMaxListDefault = Array.CreateInstance(typeof(Double), 1),
			PositionListDefault = Array.CreateInstance(typeof(Double), 1);
			CanDoStage = CreateConnectedEntry<bool>("CanDoStage", false);
			CanDoTileScan = CreateConnectedEntry<bool>("CanDoTileScan", false);
			CanDoMarkAndFind = CreateConnectedEntry<bool>("CanDoMarkAndFind", false);

			// MarkFindState exists on both Stage and the tile-scan child as separate bool entries,
			// each starting false.
			MarkFindState = CreateConnectedEntry<bool>("MarkFindState", false);

			FileNamePoints = CreateConnectedEntry<string>("FileNamePoints", "");

			PositionName = CreateConnectedEntry<string>("PositionName", "");
			PositionUnit = CreateConnectedEntry<string>("PositionUnit", "");
			ClearAllPoints = CreateConnectedEntry<bool>("ClearAllPoints", false);
			// ClearPoint, ApplyZStack and ReplacePosition start at -1, below any zero-based index,
			// while SelectedPosition starts at 1.
			ClearPoint = CreateConnectedEntry<int>("ClearPoint", -1);
			MarkPosition = CreateConnectedEntry<bool>("MarkPosition", false);
			ApplyZStack = CreateConnectedEntry<int>("ApplyZStack", -1);
			ReplacePosition = CreateConnectedEntry<int>("ReplacePosition", -1);

			JoystickState = CreateConnectedEntry<bool>("JoystickState", false);
			SameZStack = CreateConnectedEntry<bool>("SameZStack", false);
			UseMode = CreateConnectedEntry<int>("UseMode", 0);

			SeparateCycleTime = CreateConnectedEntry<bool>("SeparateCycleTime", false);

			// Speed, SpeedMin and SpeedMax all default to 1, so the range starts collapsed to the
			// single value 1.
			Speed = CreateConnectedEntry<float>("Speed", 1f); // in percent 
			SpeedMin = CreateConnectedEntry<float>("SpeedMin", 1f); // in percent 
			SpeedMax = CreateConnectedEntry<float>("SpeedMax", 1f); // in percent 

			// TimeOut and PointListSize start at 1, and so do the PosDev values below, while the Z
			// position values start at 0.
			TimeOut = CreateConnectedEntry<int>("TimeOut", 1);

			PointListSize = CreateConnectedEntry<int>("PointListSize", 1);

			SelectedPosition = CreateConnectedEntry<int>("SelectedPosition", 1);


			// LoadPointsfromFile and SavePointsToFile, together with FileNamePoints, also appear
			// on the tile-scan child under the same names.
			LoadPointsfromFile = CreateConnectedEntry<bool>("LoadPointsfromFile", false);
			SavePointsToFile = CreateConnectedEntry<bool>("SavePointsToFile", false);

			PosDevX = CreateConnectedEntry<double>("PosDevX", 1);
			PosDevY = CreateConnectedEntry<double>("PosDevY", 1);
			PosDevZ = CreateConnectedEntry<double>("PosDevZ", 1);

			ZPosition = CreateConnectedEntry<double>("ZPosition", 0);
			ZPositionMin = CreateConnectedEntry<double>("ZPositionMin", 0);
			ZPositionMax = CreateConnectedEntry<double>("ZPositionMax", 0);
			ZPositionMode = CreateConnectedEntry<int>("ZPositionMode", 0);

			// The well plate IDs are unsigned, so their default 0 is also their lowest possible
			// value.
			WellPlateMatrixFieldID = CreateConnectedEntry<uint>("WellPlateMatrixFieldID", 0);
			WellPlateTileScanID = CreateConnectedEntry<uint>("WellPlateTileScanID", 0);

			// These three Array entries take the arrays built at the top of the constructor as
			// their defaults.
			PosDevMinList = CreateConnectedEntry<Array>("PosDevMinList", PosDevMinListDefault);
			PosDevMaxList = CreateConnectedEntry<Array>("PosDevMaxList", PosDevMaxListDefault);
			PositionList = CreateConnectedEntry<Array>("PositionList", PositionListDefault);
			// Unlike the numeric lists, the name list starts empty:
			// Array.CreateInstance(typeof(string), 0) has length 0.
			Array PositionNameListDefault = Array.CreateInstance(typeof(string), 0);
			PositionNameList = CreateConnectedEntry<Array>("PositionNameList", PositionNameListDefault);

			TileScan = new ServerStateNode_StageTileScan(); 
			CreateChildConnection(TileScan);
			StackDefinitionMode = CreateConnectedEntry<int>("StackDefinitionMode", 0);
			RestoringZWideAsSecondZDevice = CreateConnectedEntry<bool>("RestoringZWideAsSecondZDevice", false);
			// The PSD offset list default is an empty double array, whereas PositionList starts
			// with one element.
			PositionPSDOffsetList = CreateConnectedEntry<Array>("PositionPSDOffsetList", Array.CreateInstance(typeof(double), 0));
		}


		// stage integration 1.0
		public ITSubjectEntryReadOnly<bool> CanDoStage;
		/// <summary>
		/// The three capability flags are read-only to callers and default to false.
		/// </summary>
		public ITSubjectEntryReadOnly<bool> CanDoTileScan;
		public ITSubjectEntryReadOnly<bool> CanDoMarkAndFind;

		public ITSubjectEntry<bool> MarkFindState;

		public ITSubjectEntry<string> FileNamePoints;

		public ITSubjectEntry<bool> ClearAllPoints;
		/// <summary>
		/// ClearPoint here is an int index, whereas the tile-scan node's ClearPoint is a bool, with
		/// an index held separately in IndexClearPoint.
		/// </summary>
		public ITSubjectEntry<int> ClearPoint;
		// Daten der aktuell selektierten Position
		public ITSubjectEntry<int> SelectedPosition;
		public ITSubjectEntry<bool> MarkPosition;
		public ITSubjectEntry<int> ApplyZStack;
		public ITSubjectEntry<int> ReplacePosition;

		// Aktion
		public ITSubjectEntryReadOnly<bool> JoystickState;
		public ITSubjectEntry<bool> SameZStack;
		public ITSubjectEntryReadOnly<bool> SeparateCycleTime;

		public ITSubjectEntryReadOnly<float> Speed;
		public ITSubjectEntryReadOnly<float> SpeedMin;
		public ITSubjectEntryReadOnly<float> SpeedMax;
		// TimeOut
		public ITSubjectEntryReadOnly<int> TimeOut;

		// Addons
		//Tile Scan correction
		public ITSubjectEntry<double> PosDevX;
		public ITSubjectEntry<double> PosDevY;
		/// <summary>
		/// PosDevX and PosDevY are writable, but PosDevZ and the min and max lists are read-only.
		/// </summary>
		public ITSubjectEntryReadOnly<double> PosDevZ;
		public ITSubjectEntryReadOnly<Array> PosDevMinList;
		public ITSubjectEntryReadOnly<Array> PosDevMaxList;
		public ITSubjectEntry<bool> LoadPointsfromFile;
		public ITSubjectEntry<bool> SavePointsToFile;

		public ITSubjectEntryReadOnly<string> PositionUnit;

		//Size of WellPlate
		public ITSubjectEntryReadOnly<int> PointListSize;

		/// <summary>
		/// Stored as an int here; the tile-scan node has a bool entry with the same name.
		/// </summary>
		public ITSubjectEntry<int> UseMode; // EStageUseMode

		// PositionList
		public ITSubjectEntryReadOnly<Array> PositionList;

		// Z-Stacks
		public ITSubjectEntry<double> ZPosition;
		/// <summary>
		/// ZPosition is writable, while its limits and mode are read-only; all four default to 0.
		/// </summary>
		public ITSubjectEntryReadOnly<double> ZPositionMin;
		public ITSubjectEntryReadOnly<double> ZPositionMax;
		public ITSubjectEntryReadOnly<int> ZPositionMode;

		// Position Names
		public ITSubjectEntryReadOnly<Array> PositionNameList;
		public ITSubjectEntry<string> PositionName;

		// Advanced Well Plate tools (B)
		public ITSubjectEntryReadOnly<uint> WellPlateMatrixFieldID;
		public ITSubjectEntryReadOnly<uint> WellPlateTileScanID;

	}

	/// <summary>
	/// The server state node for tile scan
	/// Tile Scan, Overview Scan
	/// </summary>
	public class ServerStateNode_StageTileScan : ServerStateNode
	{
		public static string StaticNodeName { get { return "StageTileScan"; } }

		/// <summary>
		/// Overlap of neighbouring tiles as a fraction of the tile (0.1 is 10 %), at least the
		/// minimum; SetOverlapXmanual/SetOverlapYmanual take an overlap the user gave in micrometers,
		/// converted to such a fraction. MergeSettingsSwapXYaxes swaps the axes when tiles are merged.
		/// </summary>
		public ITSubjectEntry<bool> MergeSettingsSwapXYaxes;
		/// <summary>
		/// The minimum overlaps are read-only; the Set overlap entries next to them are writable,
		/// and all six start at 0.0.
		/// </summary>
		public ITSubjectEntryReadOnly<double> MinimumPercentageOverlapX;
		public ITSubjectEntryReadOnly<double> MinimumPercentageOverlapY;
		public ITSubjectEntry<double> SetPercentageOverlapX;
		public ITSubjectEntry<double> SetPercentageOverlapY;
		public ITSubjectEntry<double> SetOverlapXmanual;
		public ITSubjectEntry<double> SetOverlapYmanual;

		public ServerStateNode_StageTileScan() : base(StaticNodeName)
		{	
			// Position
			Array PositionListDefault = Array.CreateInstance(typeof(Double), 1);
			MarkPosition = CreateConnectedEntry<bool>("MarkPosition", false);
			// A bool on this node, read-only through its field, unlike the int ClearPoint of the
			// Stage node.
			ClearPoint = CreateConnectedEntry<bool>("ClearPoint", false);
			ClearAllPoints = CreateConnectedEntry<bool>("ClearAllPoints", false);

			// Preferences 
			CalculateMap = CreateConnectedEntry<bool>("CalculateMap", false); 
			KeepImages = CreateConnectedEntry<bool>("KeepImages", false); 
			MergeImages = CreateConnectedEntry<bool>("MergeImages", false); 
			ScanFieldX = CreateConnectedEntry<int>("ScanFieldX", 1);
			ScanFieldY = CreateConnectedEntry<int>("ScanFieldY", 1);
			// State
			TileScanState = CreateConnectedEntry<bool>("TileScanState", false);
			MarkFindState = CreateConnectedEntry<bool>("MarkFindState", false);
			UseMode = CreateConnectedEntry<bool>("UseMode", false);
			IsAF6000LX = CreateConnectedEntry<bool>("IsAF6000LX", false);
			// ErrCodeTileScan and IndexClearPoint both start at 1, not 0.
			ErrCodeTileScan = CreateConnectedEntry<int>("ErrCodeTileScan", 1);

			IndexClearPoint = CreateConnectedEntry<int>("IndexClearPoint", 1);

			// The same PositionListDefault instance, a one-element double array, is passed as the
			// default to both tile-scan list entries.
			PositionListTileScan = CreateConnectedEntry<Array>("PositionListTileScan", PositionListDefault);
			PositionMapListTileScan = CreateConnectedEntry<Array>("PositionMapListTileScan", PositionListDefault);


			ImageSizeX = CreateConnectedEntry<double>("ImageSizeX", 0);
			ImageSizeY = CreateConnectedEntry<double>("ImageSizeY", 0);

			// Overlay offsets and axis corrections are writable and start at 0, while ImageSizeX
			// and ImageSizeY above are read-only.
			OverlayOffsetX = CreateConnectedEntry<double>("OverlayOffsetX", 0); 
			OverlayOffsetY = CreateConnectedEntry<double>("OverlayOffsetY", 0); 
			CorrectionAxisX = CreateConnectedEntry<double>("CorrectionAxisX", 0);
			CorrectionAxisY = CreateConnectedEntry<double>("CorrectionAxisY", 0);


			RunMapUnidirectional = CreateConnectedEntry<bool>("RunMapUnidirectional", false);

			// IsFactoryMergeSettings is the only bool entry of this node that defaults to true;
			// the per-axis merge flags start false.
			IsFactoryMergeSettings = CreateConnectedEntry<bool>("IsFactoryMergeSettings", true);
			MergeSettingsXaxes = CreateConnectedEntry<bool>("MergeSettingsXaxes", false);
			MergeSettingsYaxes = CreateConnectedEntry<bool>("MergeSettingsYaxes", false);

			// Uniform Random Sampling
			Array UniformRandomSamplingListDefault = Array.CreateInstance(typeof(int), 0);
			// The sampling list starts as an empty int array; SetElementUniformRandomSList starts
			// at -1 and ResetElementUniformRandomSList at 0.
			UniformRandomSamplingList = CreateConnectedEntry<Array>("UniformRandomSamplingList", UniformRandomSamplingListDefault);
			SetElementUniformRandomSList = CreateConnectedEntry<int>("SetElementUniformRandomSList", -1);
			ResetElementUniformRandomSList = CreateConnectedEntry<int>("ResetElementUniformRandomSList", 0);
			IsUniformRandomSListActived = CreateConnectedEntry<bool>("IsUniformRandomSListActived", false);
			FileNamePoints = CreateConnectedEntry<string>("FileNamePoints", "");
			LoadPointsfromFile = CreateConnectedEntry<bool>("LoadPointsfromFile", false);
			SavePointsToFile = CreateConnectedEntry<bool>("SavePointsToFile", false);
			RandomValueCol = CreateConnectedEntry<double>("RandomValueCol", 0);
			RandomValueRaw = CreateConnectedEntry<double>("RandomValueRaw", 0);
			// The sampling intervals start at 1, and the random values and micron offsets start at
			// 0.
			IntervalURSCols = CreateConnectedEntry<int>("IntervalURSCols", 1);
			IntervalURSRaws = CreateConnectedEntry<int>("IntervalURSRaws", 1);
			RandomOffsetColMicrons = CreateConnectedEntry<double>("RandomOffsetColMicrons", 0);
			RandomOffsetRawMicrons = CreateConnectedEntry<double>("RandomOffsetRawMicrons", 0);
			MergeSettingsSwapXYaxes = CreateConnectedEntry<bool>("MergeSettingsSwapXYaxes", false);
			MinimumPercentageOverlapX = CreateConnectedEntry<double>("MinimumPercentageOverlapX", 0.0);
			MinimumPercentageOverlapY = CreateConnectedEntry<double>("MinimumPercentageOverlapY", 0.0);
			SetPercentageOverlapX = CreateConnectedEntry<double>("SetPercentageOverlapX", 0.0);
			SetPercentageOverlapY = CreateConnectedEntry<double>("SetPercentageOverlapY", 0.0);
			SetOverlapXmanual = CreateConnectedEntry<double>("SetOverlapXmanual", 0.0);
			SetOverlapYmanual = CreateConnectedEntry<double>("SetOverlapYmanual", 0.0);
		}

		// TileScan Node
		public ITSubjectEntry<bool> MarkPosition;
		public ITSubjectEntryReadOnly<bool> ClearPoint;
		public ITSubjectEntry<bool> ClearAllPoints;
		public ITSubjectEntry<bool> CalculateMap;
		public ITSubjectEntry<bool> KeepImages;
		public ITSubjectEntry<bool> MergeImages;
		public ITSubjectEntry<int> ScanFieldX;
		public ITSubjectEntry<int> ScanFieldY;
		public ITSubjectEntry<bool> TileScanState;
		public ITSubjectEntry<bool> MarkFindState;
		public ITSubjectEntry<bool> UseMode;

		public ITSubjectEntry<int> IndexClearPoint;

		public ITSubjectEntryReadOnly<Array> PositionListTileScan;
		public ITSubjectEntryReadOnly<Array> PositionMapListTileScan;

		public ITSubjectEntry<int> ErrCodeTileScan;

		//TileScan extract overlay
		public ITSubjectEntryReadOnly<double> ImageSizeX;
		public ITSubjectEntryReadOnly<double> ImageSizeY;

		// TileScan edit 
		public ITSubjectEntry<double> OverlayOffsetX;
		public ITSubjectEntry<double> OverlayOffsetY;
		public ITSubjectEntry<double> CorrectionAxisX;
		public ITSubjectEntry<double> CorrectionAxisY;

		//Check AF6000LX
		public ITSubjectEntryReadOnly<bool> IsAF6000LX;

		//RunMapUnidirectional
		public ITSubjectEntry<bool> RunMapUnidirectional;
		public ITSubjectEntry<bool> IsFactoryMergeSettings;
		public ITSubjectEntry<bool> MergeSettingsXaxes;
		public ITSubjectEntry<bool> MergeSettingsYaxes;

		// Uniform Random Sampling
		public ITSubjectEntry<Array> UniformRandomSamplingList;
		public ITSubjectEntry<int> SetElementUniformRandomSList;
		public ITSubjectEntry<int> ResetElementUniformRandomSList;
		public ITSubjectEntry<bool> IsUniformRandomSListActived;
		public ITSubjectEntry<string> FileNamePoints;
		public ITSubjectEntry<bool> LoadPointsfromFile;
		public ITSubjectEntry<bool> SavePointsToFile;
		public ITSubjectEntry<double> RandomValueCol;
		public ITSubjectEntry<double> RandomValueRaw;
		public ITSubjectEntry<int> IntervalURSCols;
		public ITSubjectEntry<int> IntervalURSRaws;
		/// <summary>
		/// The micron offsets are read-only, while the random values and intervals above them are
		/// writable.
		/// </summary>
		public ITSubjectEntryReadOnly<double> RandomOffsetColMicrons;
		public ITSubjectEntryReadOnly<double> RandomOffsetRawMicrons;
	}
}
