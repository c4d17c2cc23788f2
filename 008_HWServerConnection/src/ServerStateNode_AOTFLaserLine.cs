/*
 * Models the AOTF part of the server state as a tree of ServerStateNode classes. An AOTFList holds
 * AOTF nodes, each AOTF holds LaserLine nodes, and each LaserLine holds LaserLineValue nodes.
 * Every node passes its StaticNodeName to the base constructor and creates named entries with
 * starting values through CreateConnectedEntry. A node with children registers the child's name
 * through CreateDynamicChildrenConnection and builds that child in CreateDynamicChildNode. Each
 * field's type, ITSubjectEntryReadOnly or ITSubjectEntry, sets which interface callers get for
 * that entry.
 */
using System;
using SoftwarePatterns;

namespace HWServerConnection
{
	public class ServerStateNode_AOTFLaserLineValue : ServerStateNode
	{
		/// <summary>
		/// The same string serves as this node's base name and as the child name its parent
		/// registers, so changing it here changes both places.
		/// </summary>
		public static String StaticNodeName { get { return "LaserLineValue"; } }

		public ServerStateNode_AOTFLaserLineValue()
			: base(StaticNodeName)
		{
			// MuxIndex is created as Int32 and exposed read-only, while both intensities are
			// exposed through the writable interface.
			MuxIndex = CreateConnectedEntry<Int32>("MuxIndex", 0);
			Intensity = CreateConnectedEntry<double>("Intensity", 0);
            LowIntensity = CreateConnectedEntry<double>("LowIntensity", 0);
		}

		public ITSubjectEntryReadOnly<int> MuxIndex;
		public ITSubjectEntry<double> Intensity;
        public ITSubjectEntry<double> LowIntensity;
	}

	public class ServerStateNode_AOTFLaserLine : ServerStateNode
	{
		public static String StaticNodeName { get { return "LaserLine"; } }

		/// <summary>
		/// Lines the server hides are not offered in the GUI.
		/// </summary>
		public ITSubjectEntryReadOnly<bool> IsLineVisible;

		public ServerStateNode_AOTFLaserLine()
			: base(StaticNodeName)
		{
			WaveLength = CreateConnectedEntry<Int32>("WaveLength", 0);
			Color = CreateConnectedEntry<Int32>("Color", 0);

			IsLineDeactivated = CreateConnectedEntry<bool>("IsLineDeactivated", false);
			IsLineChecked = CreateConnectedEntry<bool>("IsLineChecked", false);

			// Starts as true, unlike the two flags above, which start false.
			IsLineVisible = CreateConnectedEntry<bool>("IsLineVisible", true);
			// The name registered here and the type CreateDynamicChildNode returns both refer to
			// ServerStateNode_AOTFLaserLineValue and must stay in step.
			CreateDynamicChildrenConnection(ServerStateNode_AOTFLaserLineValue.StaticNodeName);

		}
		public override ServerStateNode CreateDynamicChildNode()
		{
			return new ServerStateNode_AOTFLaserLineValue();
		}

		public ITSubjectEntryReadOnly<int> WaveLength;
		public ITSubjectEntryReadOnly<int> Color;

		public ITSubjectEntryReadOnly<bool> IsLineDeactivated;
		public ITSubjectEntry<bool> IsLineChecked;
	}

	public class ServerStateNode_AOTF : ServerStateNode
	{
		public static String StaticNodeName { get { return "AOTF"; } }

		/// <summary>
		/// The light source the AOTF (or EOM) modulates (BRABETIX.ELightSourceQualifier), its STED
		/// role (ESTEDModeFlag), its power control, and the optimized offset mode of an EOM.
		/// </summary>
		public ITSubjectEntryReadOnly<int> LightSourceQualifier;
		public ITSubjectEntryReadOnly<int> STEDModeFlag;
		public ITSubjectEntryReadOnly<bool> CanDoPowerControl;
		public ITSubjectEntryReadOnly<bool> PowerControlState;
		public ITSubjectEntryReadOnly<bool> CanDoEOMOptimizedMode;
		public ITSubjectEntry<bool> EOMOptimizedMode;

		public ServerStateNode_AOTF()
			: base(StaticNodeName)
		{
			AOTFType = CreateConnectedEntry<string>("AOTFType", "");
			AOTFeType = CreateConnectedEntry<int>("AOTFeType", 0);

			IntensityMin = CreateConnectedEntry<double>("IntensityMin", 0);
			IntensityMax = CreateConnectedEntry<double>("IntensityMax", 0);
			IntensityUnit = CreateConnectedEntry<string>("IntensityUnit", "");

			WaveLengthUnit = CreateConnectedEntry<string>("WaveLengthUnit", "");

			WavelengthMin = CreateConnectedEntry<double>("WavelengthMin", 0);
			WavelengthMax = CreateConnectedEntry<double>("WavelengthMax", 0);

			CanDoChangeWavelength = CreateConnectedEntry<bool>("CanDoChangeWavelength", false);
			CanDoCheckLine = CreateConnectedEntry<bool>("CanDoCheckLine", false);
			CanDoSelectLineIndex = CreateConnectedEntry<bool>("CanDoSelectLineIndex", false);

			SelectedLineIndex = CreateConnectedEntry<int>("SelectedLineIndex", 0);
			ConstantPowerModeMaxPower = CreateConnectedEntry<int>("ConstantPowerModeMaxPower", 0);
            ConstantPowerModeCurrentPower = CreateConnectedEntry<int>("ConstantPowerModeCurrentPower", 0);

			// The gain and offset entries, their limits and their unit are all declared writable,
			// unlike the intensity and wavelength limits above.
			CanDoGainOffset = CreateConnectedEntry<bool>("CanDoGainOffset", false);
			Gain = CreateConnectedEntry<double>("Gain", 0);
			Offset = CreateConnectedEntry<double>("Offset", 0);
			GainOffsetMin = CreateConnectedEntry<double>("GainOffsetMin", 0);
			GainOffsetMax = CreateConnectedEntry<double>("GainOffsetMax", 0);
			GainOffsetUnit = CreateConnectedEntry<string>("GainOffsetUnit", "");

			LightSourceQualifier = CreateConnectedEntry<int>("LightSourceQualifier", 0);
			STEDModeFlag = CreateConnectedEntry<int>("STEDModeFlag", 0);
			CanDoPowerControl = CreateConnectedEntry<bool>("CanDoPowerControl", false);
			PowerControlState = CreateConnectedEntry<bool>("PowerControlState", false);
			CanDoEOMOptimizedMode = CreateConnectedEntry<bool>("CanDoEOMOptimizedMode", false);
			EOMOptimizedMode = CreateConnectedEntry<bool>("EOMOptimizedMode", false);
			CreateDynamicChildrenConnection(ServerStateNode_AOTFLaserLine.StaticNodeName);
		}

		/// <summary>
		/// Returns the class whose name the constructor registered; if the two drifted apart,
		/// children would be built as the wrong node type.
		/// </summary>
		public override ServerStateNode CreateDynamicChildNode()
		{
			return new ServerStateNode_AOTFLaserLine();
		}

		public ITSubjectEntryReadOnly<String> AOTFType;
		public ITSubjectEntryReadOnly<int> AOTFeType;
	
        public ITSubjectEntryReadOnly<double> IntensityMin;
        public ITSubjectEntryReadOnly<double> IntensityMax;
		public ITSubjectEntryReadOnly<String> IntensityUnit;

		public ITSubjectEntryReadOnly<String> WaveLengthUnit;
        public ITSubjectEntryReadOnly<double> WavelengthMin;
        public ITSubjectEntryReadOnly<double> WavelengthMax;

		public ITSubjectEntryReadOnly<bool> CanDoChangeWavelength;
		public ITSubjectEntryReadOnly<bool> CanDoCheckLine;
		public ITSubjectEntryReadOnly<bool> CanDoSelectLineIndex;

		public ITSubjectEntry<int> SelectedLineIndex;
		public ITSubjectEntryReadOnly<int> ConstantPowerModeMaxPower;
        public ITSubjectEntryReadOnly<int> ConstantPowerModeCurrentPower;

		public ITSubjectEntry<bool> CanDoGainOffset;
		public ITSubjectEntry<double> Gain;
		public ITSubjectEntry<double> Offset;
		public ITSubjectEntry<double> GainOffsetMin;
		public ITSubjectEntry<double> GainOffsetMax;
		public ITSubjectEntry<String> GainOffsetUnit;
	}

	public class ServerStateNode_AOTFList : ServerStateNode
	{
		public static String StaticNodeName { get { return "AOTFList"; } }

		public ServerStateNode_AOTFList()
			: base(StaticNodeName)
		{
			// The list has no entries of its own and only collects AOTF children.
			CreateDynamicChildrenConnection(ServerStateNode_AOTF.StaticNodeName);
		}
		public override ServerStateNode CreateDynamicChildNode()
		{
			return new ServerStateNode_AOTF();
		}
	}
	public class ServerStateNode_CanDOs : ServerStateNode
	{
		public static String StaticNodeName { get { return "CanDOs"; } }

		/// <summary>
		/// Passes only its name to the base and creates no entries or children.
		/// </summary>
		public ServerStateNode_CanDOs()
			: base(StaticNodeName)
		{
		}
	}
}
