/*
 * Client-side mirrors of server state nodes for focus control, lighting, shutters and z drives.
 * Each class passes its StaticNodeName to the ServerStateNode base and creates its entries by name
 * with CreateConnectedEntry, giving each a default of the entry's type. Entries declared as
 * ITSubjectEntry can be written; those declared as ITSubjectEntryReadOnly are exposed for reading
 * only. List classes register their child name with CreateDynamicChildrenConnection and override
 * CreateDynamicChildNode to build one child node per call. ServerStateNode_LightControl also owns
 * two fixed list children, connected through CreateChildConnection.
 */
using System;
using SoftwarePatterns;

namespace HWServerConnection
{
	/// <summary>
	/// The adaptive focus control (focus stabilizer) of the stand: its offsets, status LEDs and
	/// zones.
	/// </summary>
	public class ServerStateNode_AFC : ServerStateNode
	{
		/// <summary>
		/// Returns the same literal on every call. It is used for the base constructor here, and
		/// list classes use it to name their dynamic children.
		/// </summary>
		public static string StaticNodeName
		{
			get { return "AFC"; }
		}

		public ServerStateNode_AFC() : base(StaticNodeName)
		{
			// Each string names a server entry and must match it exactly. Of this node's entries,
			// only CurrentOffset is declared writable.
			CurrentOffset = CreateConnectedEntry<double>("CurrentOffset", 0.0);
			SetPointOffset = CreateConnectedEntry<double>("SetPointOffset", 0.0);
			IsHoldCurrentZPos = CreateConnectedEntry<bool>("IsHoldCurrentZPos", false);
			IsMirrorActive = CreateConnectedEntry<bool>("IsMirrorActive", false);
			IsMirrorLocked = CreateConnectedEntry<bool>("IsMirrorLocked", false);
			StatusLED1 = CreateConnectedEntry<int>("StatusLED1", 0);
			StatusLED2 = CreateConnectedEntry<int>("StatusLED2", 0);
			// The default is a zero-length int array rather than null.
			LEDStatusColorList = CreateConnectedEntry<Array>("LEDStatusColorList", Array.CreateInstance(typeof(int), 0));
			ZoneCount = CreateConnectedEntry<int>("ZoneCount", 0);
			ZoneRangeMin = CreateConnectedEntry<double>("ZoneRangeMin", 0.0);
			ZoneRangeMax = CreateConnectedEntry<double>("ZoneRangeMax", 0.0);
		}

		public ITSubjectEntry<double> CurrentOffset;
		public ITSubjectEntryReadOnly<double> SetPointOffset;
		public ITSubjectEntryReadOnly<bool> IsHoldCurrentZPos;
		public ITSubjectEntryReadOnly<bool> IsMirrorActive;
		public ITSubjectEntryReadOnly<bool> IsMirrorLocked;
		/// <summary>
		/// The states of the two status LEDs (BRABETIX.EAFCLEDStatus) and the colour of each
		/// state (BRABETIX.EAFCLEDColor).
		/// </summary>
		public ITSubjectEntryReadOnly<int> StatusLED1;
		public ITSubjectEntryReadOnly<int> StatusLED2;
		public ITSubjectEntryReadOnly<Array> LEDStatusColorList;
		/// <summary>
		/// The zone count and the lower and upper bounds of the zone range are all exposed
		/// read-only.
		/// </summary>
		public ITSubjectEntryReadOnly<int> ZoneCount;
		public ITSubjectEntryReadOnly<double> ZoneRangeMin;
		public ITSubjectEntryReadOnly<double> ZoneRangeMax;
	}

	/// <summary>
	/// The light control of the stand: light mode, aperture and field diaphragms of transmitted
	/// (TL) and incident (IL) light, and the stand's own light sources and shutters.
	/// </summary>
	public class ServerStateNode_LightControl : ServerStateNode
	{
		public static string StaticNodeName
		{
			get { return "LightControl"; }
		}

		public ServerStateNode_LightControl() : base(StaticNodeName)
		{
			// The two list children are fixed members, created and connected before any of this
			// node's own entries.
			MicroscopeLightSourceList = new ServerStateNode_MicroscopeLightSourceList();
			CreateChildConnection(MicroscopeLightSourceList);
			MicroscopeShutterList = new ServerStateNode_MicroscopeShutterList();
			CreateChildConnection(MicroscopeShutterList);

			// The lamp switch mode and the four TL and IL aperture and field values are writable.
			// Everything else, including the active light mode, is read-only.
			ActiveLightMode = CreateConnectedEntry<int>("ActiveLightMode", 0);
			HasTLILLampSwitch = CreateConnectedEntry<bool>("HasTLILLampSwitch", false);
			IsTLILLampSwitchModeAdjustable = CreateConnectedEntry<bool>("IsTLILLampSwitchModeAdjustable", false);
			TLILLampSwitchMode = CreateConnectedEntry<int>("TLILLampSwitchMode", 0);
			ApertureAvailable = CreateConnectedEntry<bool>("ApertureAvailable", false);
			ApertureAdjustable = CreateConnectedEntry<bool>("ApertureAdjustable", false);
			FieldDiaphragmAvailable = CreateConnectedEntry<bool>("FieldDiaphragmAvailable", false);
			// Each diaphragm has a value plus its min and max. Nothing in this class keeps a
			// written value within that range.
			TLApertureValue = CreateConnectedEntry<int>("TLApertureValue", 0);
			TLApertureRangeMin = CreateConnectedEntry<int>("TLApertureRangeMin", 0);
			TLApertureRangeMax = CreateConnectedEntry<int>("TLApertureRangeMax", 0);
			TLFieldValue = CreateConnectedEntry<int>("TLFieldValue", 0);
			TLFieldRangeMin = CreateConnectedEntry<int>("TLFieldRangeMin", 0);
			TLFieldRangeMax = CreateConnectedEntry<int>("TLFieldRangeMax", 0);
			ILApertureValue = CreateConnectedEntry<int>("ILApertureValue", 0);
			ILApertureRangeMin = CreateConnectedEntry<int>("ILApertureRangeMin", 0);
			ILApertureRangeMax = CreateConnectedEntry<int>("ILApertureRangeMax", 0);
			ILFieldValue = CreateConnectedEntry<int>("ILFieldValue", 0);
			ILFieldRangeMin = CreateConnectedEntry<int>("ILFieldRangeMin", 0);
			ILFieldRangeMax = CreateConnectedEntry<int>("ILFieldRangeMax", 0);
			// The default is a zero-length string array rather than null.
			ILFieldShapeList = CreateConnectedEntry<Array>("ILFieldShapeList", Array.CreateInstance(typeof(string), 0));
		}

		/// <summary>
		/// Assigned once in the constructor and never replaced by this class.
		/// </summary>
		public ServerStateNode_MicroscopeLightSourceList MicroscopeLightSourceList;
		public ServerStateNode_MicroscopeShutterList MicroscopeShutterList;

		/// <summary>
		/// The light mode of the stand (EMicroscopeLightModes).
		/// </summary>
		public ITSubjectEntryReadOnly<int> ActiveLightMode;
		public ITSubjectEntryReadOnly<bool> HasTLILLampSwitch;
		public ITSubjectEntryReadOnly<bool> IsTLILLampSwitchModeAdjustable;
		public ITSubjectEntry<int> TLILLampSwitchMode;
		public ITSubjectEntryReadOnly<bool> ApertureAvailable;
		public ITSubjectEntryReadOnly<bool> ApertureAdjustable;
		public ITSubjectEntryReadOnly<bool> FieldDiaphragmAvailable;
		public ITSubjectEntry<int> TLApertureValue;
		public ITSubjectEntryReadOnly<int> TLApertureRangeMin;
		public ITSubjectEntryReadOnly<int> TLApertureRangeMax;
		public ITSubjectEntry<int> TLFieldValue;
		public ITSubjectEntryReadOnly<int> TLFieldRangeMin;
		public ITSubjectEntryReadOnly<int> TLFieldRangeMax;
		public ITSubjectEntry<int> ILApertureValue;
		public ITSubjectEntryReadOnly<int> ILApertureRangeMin;
		public ITSubjectEntryReadOnly<int> ILApertureRangeMax;
		public ITSubjectEntry<int> ILFieldValue;
		public ITSubjectEntryReadOnly<int> ILFieldRangeMin;
		public ITSubjectEntryReadOnly<int> ILFieldRangeMax;
		public ITSubjectEntryReadOnly<Array> ILFieldShapeList;
	}

	/// <summary>
	/// A light source of the stand; Index links it to the LightSourceList entry of the camera
	/// channels.
	/// </summary>
	public class ServerStateNode_MicroscopeLightSource : ServerStateNode
	{
		public static string StaticNodeName
		{
			get { return "MicroscopeLightSource"; }
		}

		/// <summary>
		/// The name defaults to an empty string, and the index and range to zero.
		/// </summary>
		public ServerStateNode_MicroscopeLightSource() : base(StaticNodeName)
		{
			Name = CreateConnectedEntry<string>("Name", "");
			Index = CreateConnectedEntry<int>("Index", 0);
			RangeMin = CreateConnectedEntry<int>("RangeMin", 0);
			RangeMax = CreateConnectedEntry<int>("RangeMax", 0);
		}

		public ITSubjectEntryReadOnly<string> Name;
		public ITSubjectEntryReadOnly<int> Index;
		public ITSubjectEntryReadOnly<int> RangeMin;
		public ITSubjectEntryReadOnly<int> RangeMax;
	}

	public class ServerStateNode_MicroscopeLightSourceList : ServerStateNode
	{
		public static string StaticNodeName
		{
			get { return "MicroscopeLightSourceList"; }
		}

		public ServerStateNode_MicroscopeLightSourceList() : base(StaticNodeName)
		{
			// Registers the child name for dynamic children. CreateDynamicChildNode below returns
			// a new, unshared node on each call.
			CreateDynamicChildrenConnection(ServerStateNode_MicroscopeLightSource.StaticNodeName);
		}

		public override ServerStateNode CreateDynamicChildNode()
		{
			return new ServerStateNode_MicroscopeLightSource();
		}
	}

	/// <summary>
	/// A shutter of the stand; Index links it to the ShutterList entry of the camera channels.
	/// </summary>
	public class ServerStateNode_MicroscopeShutter : ServerStateNode
	{
		public static string StaticNodeName
		{
			get { return "MicroscopeShutter"; }
		}

		public ServerStateNode_MicroscopeShutter() : base(StaticNodeName)
		{
			Name = CreateConnectedEntry<string>("Name", "");
			Index = CreateConnectedEntry<int>("Index", 0);
		}

		public ITSubjectEntryReadOnly<string> Name;
		public ITSubjectEntryReadOnly<int> Index;
	}

	public class ServerStateNode_MicroscopeShutterList : ServerStateNode
	{
		public static string StaticNodeName
		{
			get { return "MicroscopeShutterList"; }
		}

		public ServerStateNode_MicroscopeShutterList() : base(StaticNodeName)
		{
			// The same pattern as the light source list, for shutter children.
			CreateDynamicChildrenConnection(ServerStateNode_MicroscopeShutter.StaticNodeName);
		}

		public override ServerStateNode CreateDynamicChildNode()
		{
			return new ServerStateNode_MicroscopeShutter();
		}
	}

	/// <summary>
	/// A light source as a camera channel uses it: its intensity in that channel.
	/// </summary>
	public class ServerStateNode_WFLightSource : ServerStateNode
	{
		public static string StaticNodeName
		{
			get { return "WFLightSource"; }
		}

		public ServerStateNode_WFLightSource() : base(StaticNodeName)
		{
			Index = CreateConnectedEntry<int>("Index", 0);
			// Intensity can be written per channel, while Index, which links to a stand light
			// source, is read-only.
			Intensity = CreateConnectedEntry<int>("Intensity", 0);
		}

		public ITSubjectEntryReadOnly<int> Index;
		public ITSubjectEntry<int> Intensity;
	}

	public class ServerStateNode_WFLightSourceList : ServerStateNode
	{
		public static string StaticNodeName
		{
			// The node name differs from the class name. The string, not the class name, is what
			// gets passed to the base constructor.
			get { return "LightSourceList"; }
		}

		public ServerStateNode_WFLightSourceList() : base(StaticNodeName)
		{
			CreateDynamicChildrenConnection(ServerStateNode_WFLightSource.StaticNodeName);
		}

		public override ServerStateNode CreateDynamicChildNode()
		{
			return new ServerStateNode_WFLightSource();
		}
	}

	/// <summary>
	/// A shutter as a camera channel uses it: open or closed in that channel.
	/// </summary>
	public class ServerStateNode_WFShutter : ServerStateNode
	{
		public static string StaticNodeName
		{
			get { return "WFShutter"; }
		}

		public ServerStateNode_WFShutter() : base(StaticNodeName)
		{
			Index = CreateConnectedEntry<int>("Index", 0);
			// Open can be written per channel, while Index, which links to a stand shutter, is
			// read-only.
			Open = CreateConnectedEntry<bool>("Open", false);
		}

		public ITSubjectEntryReadOnly<int> Index;
		public ITSubjectEntry<bool> Open;
	}

	public class ServerStateNode_WFShutterList : ServerStateNode
	{
		public static string StaticNodeName
		{
			// As with LightSourceList, the node name differs from the class name.
			get { return "ShutterList"; }
		}

		public ServerStateNode_WFShutterList() : base(StaticNodeName)
		{
			CreateDynamicChildrenConnection(ServerStateNode_WFShutter.StaticNodeName);
		}

		public override ServerStateNode CreateDynamicChildNode()
		{
			return new ServerStateNode_WFShutter();
		}
	}

	/// <summary>
	/// A z drive (focus or galvo stage) and the z use mode it serves.
	/// </summary>
	public class ServerStateNode_ZDrive : ServerStateNode
	{
		public static string StaticNodeName
		{
			get { return "ZDrive"; }
		}

		public ServerStateNode_ZDrive() : base(StaticNodeName)
		{
			// ZUseMode is an integer code. CurrentPosition can be written, while
			// CurrentHardwarePosition is read-only.
			ZUseMode = CreateConnectedEntry<int>("ZUseMode", 0);
			CurrentPosition = CreateConnectedEntry<double>("CurrentPosition", 0.0);
			CurrentHardwarePosition = CreateConnectedEntry<double>("CurrentHardwarePosition", 0.0);
		}

		public ITSubjectEntryReadOnly<int> ZUseMode;
		public ITSubjectEntry<double> CurrentPosition;
		public ITSubjectEntryReadOnly<double> CurrentHardwarePosition;
	}

	public class ServerStateNode_ZDriveList : ServerStateNode
	{
		public static string StaticNodeName
		{
			get { return "ZDriveList"; }
		}

		public ServerStateNode_ZDriveList() : base(StaticNodeName)
		{
			// Children of this list are ZDrive nodes, each built fresh by CreateDynamicChildNode.
			CreateDynamicChildrenConnection(ServerStateNode_ZDrive.StaticNodeName);
		}

		public override ServerStateNode CreateDynamicChildNode()
		{
			return new ServerStateNode_ZDrive();
		}
	}
}
