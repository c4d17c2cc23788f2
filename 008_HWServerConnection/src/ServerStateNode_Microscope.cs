/*
 * Mirrors the microscope's state as a tree of entries and child nodes, all built in the
 * constructor. Scalar and array entries come from CreateConnectedEntry, each with a key string and
 * a default value whose type fixes the entry's type argument. List children (fluo cubes, spin disk
 * filter sets, objectives, tube optic lenses) and feature nodes (AFC, light control, port
 * magnification, DIC, ILLED, stereo base) are constructed and then attached through
 * CreateChildConnection. Fields typed ITSubjectEntry give callers write access, while those typed
 * ITSubjectEntryReadOnly give only read access. Some fields are declared below the constructor,
 * but every public field is still assigned by the time it returns.
 */
using System;
using SoftwarePatterns;
using CommonDataStructures;

namespace HWServerConnection {
	public class ServerStateNode_Microscope : ServerStateNode {
		public ITSubjectEntryReadOnly<Array> MicStandNameList; // list of microscopes the CompMi is operating; index 0 is this microscope (index 1 would be the other CompMi microscope)
		public ITSubjectEntryReadOnly<string> CurrentMicStandName; // name of the attached microscope
		public ITSubjectEntryReadOnly<bool> IsInversMicStand; // invers microscope?
		public ITSubjectEntryReadOnly<Array> FluoPositionList; // index is position
		public ITSubjectEntryReadOnly<Array> FluoNameList; // index is position
		public ITSubjectEntryReadOnly<Array> ContrastingMethodList;
		public ITSubjectEntryReadOnly<Array> ContrastingMethodNameList;
		public ITSubjectEntryReadOnly<Array> ContrastingMethodDescriptionList;
		public ITSubjectEntryReadOnly<Array> TurretObjectiveList;
		public ITSubjectEntryReadOnly<int> ObjectiveProperties;
		public ITSubjectEntryReadOnly<Array> TurretObjectiveMagnific;
		/// <summary>
		/// A writable uint entry that starts at 1, while the writable CS_SubMethodCurrID entries
		/// below start at 0.
		/// </summary>
		public ITSubjectEntry<uint> SlotPosition;
		public ITSubjectEntry<int> CameraPortExitIndex; // -1 means not given
		/// <summary>
		/// Starts at 0, so before any other value arrives no exits are counted, and
		/// CameraPortExitIndex stays at -1.
		/// </summary>
		public ITSubjectEntryReadOnly<int> CameraPortExitCount;
		public ITSubjectEntry<int> CameraPortExitToUse; // 0=this; 1=other
		public ITSubjectEntryReadOnly<bool> DoTurnManual;
		public ITSubjectEntryReadOnly<bool> IsManual;
		public ITSubjectEntryReadOnly<bool> IsManualFluo;
		public ITSubjectEntryReadOnly<bool> IsManualTubeOptic;
		public ITSubjectEntryReadOnly<bool> CanDoZWide;
		public ITSubjectEntryReadOnly<bool> CanDoBestFocus;

		/// <summary>
		/// The TLD group and the RLD group each hold an int list plus name and description string
		/// lists, all starting with one element, and a writable current id that starts at 0.
		/// </summary>
		public ITSubjectEntryReadOnly<Array> CS_SubMethodForTLD_List;
		public ITSubjectEntryReadOnly<Array> CS_SubMethodForTLD_NameList;
		public ITSubjectEntryReadOnly<Array> CS_SubMethodForTLD_DescriptionList;
		public ITSubjectEntry<uint> CS_SubMethodCurrIDForTLD;
		public ITSubjectEntryReadOnly<Array> CS_SubMethodForRLD_List;
		public ITSubjectEntryReadOnly<Array> CS_SubMethodForRLD_NameList;
		public ITSubjectEntryReadOnly<Array> CS_SubMethodForRLD_DescriptionList;
		public ITSubjectEntry<uint> CS_SubMethodCurrIDForRLD;

		/// <summary>
		/// These list and feature child nodes are constructed and attached in the constructor, not
		/// at declaration, so they are ready once construction ends.
		/// </summary>
		public ServerStateNode_FluoCubesList FluoCubesList;
		public ServerStateNode_SpinDiskFilterSetList SpinDiskFilterSetList;
		public ServerStateNode_TubeOptic TubeOpticList;
		public ServerStateNode_ObjectiveList ObjectiveList;

		public ITSubjectEntryReadOnly<bool> CanDoMicMotorZoom;
		/// <summary>
		/// Writable, but MicMotorZoom, MicMotorZoomMin and MicMotorZoomMax all start at 0.0, so the
		/// default range is the single point 0.0, and CanDoMicMotorZoom starts false.
		/// </summary>
		public ITSubjectEntry<double> MicMotorZoom;
		public ITSubjectEntryReadOnly<double> MicMotorZoomMin;
		public ITSubjectEntryReadOnly<double> MicMotorZoomMax;

		public ITSubjectEntryReadOnly<Array> PHOpticArrayUV;
		public ITSubjectEntryReadOnly<Array> PHOpticArray405;

        public ITSubjectEntryReadOnly<bool> CanDoShutterMode;
		public ITSubjectEntry<int> ShutterMode;
		/// <summary>
		/// CanDoSpinDisk is read-only and starts false; SpinDiskMotorEnabled is the writable switch
		/// and also starts false.
		/// </summary>
		public ITSubjectEntryReadOnly<bool> CanDoSpinDisk; // for full support
		public ITSubjectEntry<bool> SpinDiskMotorEnabled;

		public ITSubjectEntryReadOnly<int> XYStageOrientation;
		public ITSubjectEntryReadOnly<bool> IsStereo;

	    /// <summary>
	    /// Two Start and two End flags, each split into a Request and a Response entry; all four
	    /// are writable and start false.
	    /// </summary>
	    public ITSubjectEntry<bool> MicConfig_StartRequest;
	    public ITSubjectEntry<bool> MicConfig_StartResponse;
	    public ITSubjectEntry<bool> MicConfig_EndRequest;
	    public ITSubjectEntry<bool> MicConfig_EndResponse;

		public static string StaticNodeName { get { return "Microscope"; } }
		
		public ServerStateNode_Microscope() : base(StaticNodeName) {
			// List defaults are one-element arrays; in the string arrays that one element is null,
			// not "", because Array.CreateInstance leaves reference-type elements null and only
			// objectiveRow is filled below.
			MicStandNameList = CreateConnectedEntry("MicStandNameList", Array.CreateInstance(typeof(string), 1));
			CurrentMicStandName = CreateConnectedEntry("CurrentMicStandName", "");
			IsInversMicStand = CreateConnectedEntry("IsInversMicStand", false);
			FluoPositionList = CreateConnectedEntry("FluoPositionList", Array.CreateInstance(typeof(int), 1));
			FluoNameList = CreateConnectedEntry("FluoNameList", Array.CreateInstance(typeof(string), 1));
			ContrastingMethodList = CreateConnectedEntry("ContrastingMethodList", Array.CreateInstance(typeof(int), 1));
			ContrastingMethodNameList = CreateConnectedEntry("ContrastingMethodNameList", Array.CreateInstance(typeof(string), 1));
			ContrastingMethodDescriptionList = CreateConnectedEntry("ContrastingMethodDescriptionList", Array.CreateInstance(typeof(string), 1));
			// A sample turret row of 18 string slots, used as the default for TurretObjectiveList.
			Array objectiveRow = Array.CreateInstance(typeof(string), 18);
			// ObjectiveProperties carries the slot count (18), not the properties themselves. If
			// the row size changes, this count follows it because it is read from objectiveRow.Length.
			ObjectiveProperties = CreateConnectedEntry("ObjectiveProperties", objectiveRow.Length );
			// Sets every slot to "" first, because Array.CreateInstance leaves string elements
			// null; only slots 0, 1, 2, 3, 5, 6, 13, 14 and 15 are overwritten next, so slots 4, 7
			// to 12, 16 and 17 stay "".
			for (int i = 0; i < objectiveRow.Length; i++) {
				objectiveRow.SetValue("", i);
			}
			objectiveRow.SetValue("C PLAN", 0);
			objectiveRow.SetValue("10x", 1);
			objectiveRow.SetValue("0.22", 2);
			objectiveRow.SetValue("DRY", 3);
			objectiveRow.SetValue("887.3 nm", 5);
			objectiveRow.SetValue("7800.0 µm", 6);
			objectiveRow.SetValue("POL", 13);
			objectiveRow.SetValue("---", 14);
			objectiveRow.SetValue("506031", 15);
			TurretObjectiveList = CreateConnectedEntry("TurretObjectiveList", objectiveRow);
			TurretObjectiveMagnific = CreateConnectedEntry("TurretObjectiveMagnific", Array.CreateInstance(typeof(float), 1));
			// The (uint) cast makes the inferred type argument uint, matching SlotPosition's field
			// type; a bare 1 would infer int.
			SlotPosition = CreateConnectedEntry("SlotPosition", (uint)1);
			// -1 is the "not given" value from the field comment, so the index starts unset.
			CameraPortExitIndex = CreateConnectedEntry("CameraPortExitIndex", -1);
			CameraPortExitCount = CreateConnectedEntry("CameraPortExitCount", 0);
			CameraPortExitToUse = CreateConnectedEntry("CameraPortExitToUse", 0);
			DoTurnManual = CreateConnectedEntry("DoTurnManual", false);
			IsManual = CreateConnectedEntry("IsManual", false);
			IsManualFluo = CreateConnectedEntry("IsManualFluo", false);
			IsManualTubeOptic = CreateConnectedEntry("IsManualTubeOptic", false);
			CanDoSpinDisk = CreateConnectedEntry("CanDoSpinDisk", false);
			SpinDiskMotorEnabled = CreateConnectedEntry("SpinDiskMotorEnabled", false);
			// Starts at -1, while the other int defaults in this constructor are 0.
			XYStageOrientation = CreateConnectedEntry("XYStageOrientation", -1);
			IsStereo = CreateConnectedEntry("IsStereo", false);

			CanDoZWide = CreateConnectedEntry("CanDoZWide", false);
			CanDoBestFocus = CreateConnectedEntry("CanDoBestFocus", false);

			CanDoMicMotorZoom = CreateConnectedEntry("CanDoMicMotorZoom", false);
			// The (double)0 casts make the inferred type argument double so these three entries
			// match their double fields.
			MicMotorZoom = CreateConnectedEntry("MicMotorZoom", (double)0);
			MicMotorZoomMin = CreateConnectedEntry("MicMotorZoomMin", (double)0);
			MicMotorZoomMax = CreateConnectedEntry("MicMotorZoomMax", (double)0);

			CanDoShutterMode = CreateConnectedEntry("CanDoShutterMode", false);
			ShutterMode = CreateConnectedEntry("ShutterMode", 0);

			MicConfig_StartRequest = CreateConnectedEntry("MicConfig_StartRequest", false);
			MicConfig_StartResponse = CreateConnectedEntry("MicConfig_StartResponse", false);
			MicConfig_EndRequest = CreateConnectedEntry("MicConfig_EndRequest", false);
			MicConfig_EndResponse = CreateConnectedEntry("MicConfig_EndResponse", false);

			PHOpticArrayUV = CreateConnectedEntry("PHOpticArrayUV", Array.CreateInstance(typeof(string), 1));
			PHOpticArray405 = CreateConnectedEntry("PHOpticArray405", Array.CreateInstance(typeof(string), 1));

			CS_SubMethodForTLD_List = CreateConnectedEntry("CS_SubMethodForTLD_List", Array.CreateInstance(typeof(int), 1));
			CS_SubMethodForTLD_NameList = CreateConnectedEntry("CS_SubMethodForTLD_NameList", Array.CreateInstance(typeof(string), 1));
			CS_SubMethodForTLD_DescriptionList = CreateConnectedEntry("CS_SubMethodForTLD_DescriptionList", Array.CreateInstance(typeof(string), 1));
			CS_SubMethodCurrIDForTLD = CreateConnectedEntry("CS_SubMethodCurrIDForTLD", (uint)0);
			CS_SubMethodForRLD_List = CreateConnectedEntry("CS_SubMethodForRLD_List", Array.CreateInstance(typeof(int), 1));
			CS_SubMethodForRLD_NameList = CreateConnectedEntry("CS_SubMethodForRLD_NameList", Array.CreateInstance(typeof(string), 1));
			CS_SubMethodForRLD_DescriptionList = CreateConnectedEntry("CS_SubMethodForRLD_DescriptionList", Array.CreateInstance(typeof(string), 1));
			CS_SubMethodCurrIDForRLD = CreateConnectedEntry("CS_SubMethodCurrIDForRLD", (uint)0);

			// Each child is constructed and then passed to CreateChildConnection in this order:
			// fluo cubes, spin disk filter sets, objectives, tube optic, AFC, light control, port
			// magnification, DIC, ILLED, stereo base.
			FluoCubesList = new ServerStateNode_FluoCubesList();
			CreateChildConnection(FluoCubesList);
			SpinDiskFilterSetList = new ServerStateNode_SpinDiskFilterSetList();
			CreateChildConnection(SpinDiskFilterSetList);
			ObjectiveList = new ServerStateNode_ObjectiveList();
			CreateChildConnection(ObjectiveList);
			TubeOpticList = new ServerStateNode_TubeOptic();
			CreateChildConnection(TubeOpticList);
			AFC = new ServerStateNode_AFC();
			CreateChildConnection(AFC);
			LightControl = new ServerStateNode_LightControl();
			CreateChildConnection(LightControl);

			// The explicit <bool> gives the same type argument that false alone would infer.
			GISTLaserPowerOnOff = CreateConnectedEntry<bool>("GISTLaserPowerOnOff", false);

			TubeOpticListPortMag = new ServerStateNode_TubeOpticPortMag();
			CreateChildConnection(TubeOpticListPortMag);
			MethodID = CreateConnectedEntry("MethodID", 0);
			CanDoDICBias = CreateConnectedEntry("CanDoDICBias", false);
			DIC = new ServerStateNode_DIC();
			CreateChildConnection(DIC);
			// Starts as a zero-length array, unlike the other list defaults, which start with one
			// element.
			DICShearingList = CreateConnectedEntry("DICShearingList", Array.CreateInstance(typeof(string), 0));
			DICShearingIndex = CreateConnectedEntry("DICShearingIndex", 0);
			CanDoILLED = CreateConnectedEntry("CanDoILLED", false);
			ILLEDIllumination = new ServerStateNode_ILLEDIllumination();
			CreateChildConnection(ILLEDIllumination);
			StereoTLBase = new CServerStateNode_StereoTLBase();
			CreateChildConnection(StereoTLBase);
			IsAFCSupported = CreateConnectedEntry("IsAFCSupported", false);
			IsGISTSupported = CreateConnectedEntry("IsGISTSupported", false);
			IsGISTSliderPosIn = CreateConnectedEntry("IsGISTSliderPosIn", false);
			// The 0.0 literal infers double, matching the writable double field.
			CurrentMotCorrPos = CreateConnectedEntry("CurrentMotCorrPos", 0.0);
			// 1.0 (air) until the server reports the immersion of the objective in use.
			RefractionIndex = CreateConnectedEntry("RefractionIndex", 1.0);
		}

		/// <summary>
		/// Declared after the constructor but assigned inside it, after the four list children.
		/// </summary>
		public ServerStateNode_AFC AFC;
		public ServerStateNode_LightControl LightControl;
		/// <summary>
		/// Whether the GIST laser is powered; CommandsMicroscope_GetGISTLaserPowerOnOff reads it.
		/// </summary>
		public ITSubjectEntryReadOnly<bool> GISTLaserPowerOnOff;

		/// <summary>
		/// Its node comes from ServerStateNode_TubeOpticPortMag, a separate child from
		/// TubeOpticList, and it is attached after the GIST laser entry.
		/// </summary>
		public ServerStateNode_TubeOpticPortMag TubeOpticListPortMag;
		/// <summary>
		/// The contrasting method in use, and for DIC the bias node and the shearing (prism) in
		/// use out of the list.
		/// </summary>
		public ITSubjectEntryReadOnly<int> MethodID;
		/// <summary>
		/// Read-only and starts false; it sits beside the DIC child node.
		/// </summary>
		public ITSubjectEntryReadOnly<bool> CanDoDICBias;
		public ServerStateNode_DIC DIC;
		/// <summary>
		/// Holds the shearing names; DICShearingIndex is the writable selection and starts at 0.
		/// </summary>
		public ITSubjectEntryReadOnly<Array> DICShearingList;
		public ITSubjectEntry<int> DICShearingIndex;
		public ITSubjectEntryReadOnly<bool> CanDoILLED;
		public ServerStateNode_ILLEDIllumination ILLEDIllumination;
		/// <summary>
		/// Typed CServerStateNode_StereoTLBase and attached last among the child nodes.
		/// </summary>
		public CServerStateNode_StereoTLBase StereoTLBase;
		public ITSubjectEntryReadOnly<bool> IsAFCSupported;
		public ITSubjectEntryReadOnly<bool> IsGISTSupported;
		public ITSubjectEntryReadOnly<bool> IsGISTSliderPosIn;
		/// <summary>
		/// Position of the objective's motorized correction ring (between the objective's
		/// MotCorrMin and MotCorrMax).
		/// </summary>
		public ITSubjectEntry<double> CurrentMotCorrPos;
		/// <summary>
		/// Read-only; it starts at 1.0, as the comment at its assignment says.
		/// </summary>
		public ITSubjectEntryReadOnly<double> RefractionIndex;
	}
}
