/*
 * Two server state node classes for lasers. ServerStateNode_Laser, named "Laser", registers its
 * state entries in its constructor, each with an initial value. Nine of them are writable
 * ITSubjectEntry (ShutterState, PowerState, TargetOutputPowerDev, Wavelength, Frequency,
 * TwoLaserPIE, BypassMode, PumpShutterState, ActiveGDDCurve); the rest are read-only. The
 * constructor also opens a dynamic children connection under the name "LaserGDDCurve". The
 * CreateDynamicChildNode override answers that connection with ServerStateNode_LaserGDDCurve
 * nodes, each holding a curve ID and name.
 */
using System;
using BRABETIX;
using TaldeVel;
using CommonDataStructures;
using HWServerConnection;
using SoftwarePatterns;

namespace HWServerConnection
{
	public class ServerStateNode_Laser : ServerStateNode
	{
		/// <summary>
		/// Static so the base constructor call can use it. Each instance is therefore named
		/// "Laser".
		/// </summary>
		public static string StaticNodeName
		{
			get { return "Laser"; }
		}
		
		public ITSubjectEntryReadOnly<string> LaserName;		
		/// <summary>
		/// ShutterState and PowerState are typed ITSubjectEntry rather than ITSubjectEntryReadOnly,
		/// so holders of this node can write them.
		/// </summary>
		public ITSubjectEntry<bool> ShutterState;
		public ITSubjectEntry<bool> PowerState;
		
		public ITSubjectEntryReadOnly<int> LaserType;
		public ITSubjectEntryReadOnly<bool> CanDoLinearOutputPower;		
		public ITSubjectEntryReadOnly<double> OutputPowerMin;
		public ITSubjectEntryReadOnly<double> OutputPowerMax;
		public ITSubjectEntryReadOnly<string> OutputPowerUnit;
		public ITSubjectEntryReadOnly<double> OutputPower;
		public ITSubjectEntryReadOnly<int> OutputPowerDevMin;
		public ITSubjectEntryReadOnly<int> OutputPowerDevMax;
		public ITSubjectEntryReadOnly<int> OutputPowerDev;
		/// <summary>
		/// Writable, whereas OutputPowerDev beside it is read-only. A value can be written to the
		/// target, while the other is only read.
		/// </summary>
		public ITSubjectEntry<int> TargetOutputPowerDev;
		public ITSubjectEntryReadOnly<int> WavelengthMin;
		public ITSubjectEntryReadOnly<int> WavelengthMax;
		public ITSubjectEntry<int> Wavelength;
		public ITSubjectEntryReadOnly<bool> IsPulsing;
		public ITSubjectEntryReadOnly<bool> IsComPortReady;
		public ITSubjectEntryReadOnly<bool> CanDoPulsing;
		public ITSubjectEntryReadOnly<bool> ExtSynchronisation;
		public ITSubjectEntryReadOnly<bool> StateWarmedUp;
		public ITSubjectEntryReadOnly<int> WarmedUpValue;
		public ITSubjectEntryReadOnly<Array> FrequencyList;
		public ITSubjectEntry<int> Frequency;
		public ITSubjectEntryReadOnly<bool> CanDoPulseFreq;
		public ITSubjectEntryReadOnly<bool> IsManualPowered;
		/// <summary>
		/// The laser's kind as BRABETIX.ELightSourceQualifier, which the AOTF modules match it by.
		/// </summary>
		public ITSubjectEntryReadOnly<int> LightSourceQualifier;
		public ITSubjectEntryReadOnly<bool> WarmingUp;
		public ITSubjectEntryReadOnly<bool> IsLaserPowerTemporaryBlocked;
		/// <summary>
		/// Pulse interleaved excitation of two lasers.
		/// </summary>
		public ITSubjectEntry<bool> TwoLaserPIE;
		/// <summary>
		/// Tunable lasers (OPO, CARS): tuning state (ELaserTuningStatus), its wavelength range and
		/// target, the pump laser (wavelength in tenths of nm) and the laser head's climate
		/// (-1 when not read).
		/// </summary>
		public ITSubjectEntryReadOnly<int> TuningState;
		public ITSubjectEntryReadOnly<int> TuningRangeLimitMin;
		public ITSubjectEntryReadOnly<int> TuningRangeLimitMax;
		public ITSubjectEntryReadOnly<int> TargetWavelength;
		public ITSubjectEntry<bool> BypassMode;
		public ITSubjectEntryReadOnly<int> PumpWavelength;
		public ITSubjectEntryReadOnly<double> PumpOutputPower;
		public ITSubjectEntry<bool> PumpShutterState;
		public ITSubjectEntryReadOnly<double> Temperature;
		public ITSubjectEntryReadOnly<double> Humidity;
		/// <summary>
		/// Prechirp of multiphoton lasers: the group delay dispersion curve in use (a GDDCurveID of
		/// the LaserGDDCurve children) and the state of its fine tuning
		/// (ELaserGDDFineTuningStatus).
		/// </summary>
		public ITSubjectEntryReadOnly<bool> CanDoPrechirp;
		public ITSubjectEntry<int> ActiveGDDCurve;
		public ITSubjectEntryReadOnly<int> GDDFineTuningStatus;
		
		public ServerStateNode_Laser() : base(StaticNodeName)
		{
			LaserName = CreateConnectedEntry<string>("LaserName", "");
			LaserType = CreateConnectedEntry<int>("LaserType", 0);
			ShutterState = CreateConnectedEntry<bool>("ShutterState", false);
			PowerState = CreateConnectedEntry<bool>("PowerState", false);
			CanDoLinearOutputPower = CreateConnectedEntry<bool>("CanDoLinearOutputPower", false);
			OutputPowerMin = CreateConnectedEntry<double>("OutputPowerMin", 0.0);
			OutputPowerMax = CreateConnectedEntry<double>("OutputPowerMax", 0.0);
			OutputPower = CreateConnectedEntry<double>("OutputPower", 0.0);
			OutputPowerUnit = CreateConnectedEntry<string>("OutputPowerUnit", "");
			OutputPowerDevMin = CreateConnectedEntry<int>("OutputPowerDevMin", 0);
			OutputPowerDevMax = CreateConnectedEntry<int>("OutputPowerDevMax", 0);
			OutputPowerDev = CreateConnectedEntry<int>("OutputPowerDev", 0);
			TargetOutputPowerDev = CreateConnectedEntry<int>("TargetOutputPowerDev", 0);
			WavelengthMin = CreateConnectedEntry<int>("WavelengthMin", 0);
			WavelengthMax = CreateConnectedEntry<int>("WavelengthMax", 0);
			Wavelength = CreateConnectedEntry<int>("Wavelength", 0);
			IsPulsing = CreateConnectedEntry<bool>("IsPulsing", false);
			// StateWarmedUp below also starts true while WarmingUp starts false. Before any other
			// value is set, the laser therefore reads as warmed up, not warming up, and with its
			// port ready.
			IsComPortReady = CreateConnectedEntry<bool>("IsComPortReady", true);//Set ready so GUI don't have to wait for ready in special cases
			CanDoPulsing = CreateConnectedEntry<bool>("CanDoPulsing", false);
			StateWarmedUp = CreateConnectedEntry<bool>("StateWarmedUp", true);
			WarmedUpValue = CreateConnectedEntry<int>("WarmedUpValue", 0);
			ExtSynchronisation = CreateConnectedEntry<bool>("ExtSynchronisation", false);
			// FrequencyList starts as a one-element int array holding 0, not null. Readers can use
			// Length and index 0 before any other list is set.
			Array dummyval = Array.CreateInstance(typeof(int),1);
			FrequencyList = CreateConnectedEntry<Array>("FrequencyList", dummyval);
			// Frequency starts at 5, unlike the other integer entries, which start at 0 or -1.
			Frequency = CreateConnectedEntry<int>("Frequency", 5);
			CanDoPulseFreq = CreateConnectedEntry<bool>("CanDoPulseFreq", false);
			IsManualPowered = CreateConnectedEntry<bool>("IsManualPowered", false);
			LightSourceQualifier = CreateConnectedEntry<int>("LightSourceQualifier", 0);
			WarmingUp = CreateConnectedEntry<bool>("WarmingUp", false);
			IsLaserPowerTemporaryBlocked = CreateConnectedEntry<bool>("IsLaserPowerTemporaryBlocked", false);
			TwoLaserPIE = CreateConnectedEntry<bool>("TwoLaserPIE", false);
			TuningState = CreateConnectedEntry<int>("TuningState", 0);
			TuningRangeLimitMin = CreateConnectedEntry<int>("TuningRangeLimitMin", 0);
			TuningRangeLimitMax = CreateConnectedEntry<int>("TuningRangeLimitMax", 0);
			TargetWavelength = CreateConnectedEntry<int>("TargetWavelength", 0);
			BypassMode = CreateConnectedEntry<bool>("BypassMode", false);
			PumpWavelength = CreateConnectedEntry<int>("PumpWavelength", 0);
			PumpOutputPower = CreateConnectedEntry<double>("PumpOutputPower", 0.0);
			PumpShutterState = CreateConnectedEntry<bool>("PumpShutterState", false);
			Temperature = CreateConnectedEntry<double>("Temperature", -1.0);
			Humidity = CreateConnectedEntry<double>("Humidity", -1.0);
			CanDoPrechirp = CreateConnectedEntry<bool>("CanDoPrechirp", false);
			// Starts at -1, the same as a new curve node's GDDCurveID. Curves with a negative ID
			// are not offered, so the initial value matches no offered curve.
			ActiveGDDCurve = CreateConnectedEntry<int>("ActiveGDDCurve", -1);
			GDDFineTuningStatus = CreateConnectedEntry<int>("GDDFineTuningStatus", 0);
			// The GDD curves the laser knows arrive as dynamic "LaserGDDCurve" children.
			CreateDynamicChildrenConnection(ServerStateNode_LaserGDDCurve.StaticNodeName);
		}

		/// <summary>
		/// Returns a new curve node on each call. Its StaticNodeName is the name the constructor
		/// passes to CreateDynamicChildrenConnection, so the two must stay in step.
		/// </summary>
		public override ServerStateNode CreateDynamicChildNode()
		{
			return new ServerStateNode_LaserGDDCurve();
		}
	}

	/// <summary>
	/// A group delay dispersion curve of a multiphoton laser; curves with a negative ID are not
	/// offered.
	/// </summary>
	public class ServerStateNode_LaserGDDCurve : ServerStateNode
	{
		/// <summary>
		/// The Laser constructor uses this name for its dynamic children connection.
		/// </summary>
		public static string StaticNodeName
		{
			get { return "LaserGDDCurve"; }
		}

		public ITSubjectEntryReadOnly<int> GDDCurveID;
		public ITSubjectEntryReadOnly<string> GDDCurveName;

		public ServerStateNode_LaserGDDCurve() : base(StaticNodeName)
		{
			// A curve node starts with ID -1, so it counts as a negative-ID curve until a real ID
			// is set.
			GDDCurveID = CreateConnectedEntry<int>("GDDCurveID", -1);
			GDDCurveName = CreateConnectedEntry<string>("GDDCurveName", "");
		}
	}
}
