/*
 * Defines the nodes that mirror the server's detector list. The list node holds the detection and
 * excitation spectrum ranges and builds its children as detector nodes. Each detector holds the
 * entries for one channel: wavelengths, voltage and offset with their limits, reference
 * correction, FLIM, photon counting, filter cube and time gate. Every entry is made with
 * CreateConnectedEntry from a name and a default, and those typed ITSubjectEntry rather than
 * ITSubjectEntryReadOnly are the ones a client can write. A detector also connects dynamic
 * children under its own node name and builds them as detectors, so the same type can appear at
 * each level.
 */
using System;

using SoftwarePatterns;

namespace HWServerConnection
{

	#region ServerStateNode_DetectorList

	/// <summary>
	/// Gets Detector List for Spectra. 
	/// The DetectorList is Type of STK_AOI_CONTROL.DLL.
	/// for more details please refer to "detector list.doc"
	/// </summary>
	public class ServerStateNode_DetectorList : ServerStateNode
	{
		#region Dynamic children
		#endregion

		#region Connected nodes

		/// <summary>
		/// These ranges cover the whole list. Both spectra default to 400 to 800, with SpectrumUnit
		/// "nm".
		/// </summary>
		public ITSubjectEntryReadOnly<double> DetectionSpectrumBegin;
		public ITSubjectEntryReadOnly<double> DetectionSpectrumEnd;
		public ITSubjectEntryReadOnly<double> ExcitationSpectrumBegin;
		public ITSubjectEntryReadOnly<double> ExcitationSpectrumEnd;
		public ITSubjectEntryReadOnly<string> SpectrumUnit;
		#endregion

		#region Server nodes
		#endregion


		public static string StaticNodeName { get { return "DetectorList"; } }

		public ServerStateNode_DetectorList()
			: base(StaticNodeName)
		{
			DetectionSpectrumBegin = CreateConnectedEntry<double>("DetectionSpectrumBegin", 400);
			DetectionSpectrumEnd = CreateConnectedEntry<double>("DetectionSpectrumEnd", 800);
			ExcitationSpectrumBegin = CreateConnectedEntry<double>("ExcitationSpectrumBegin", 400);
			ExcitationSpectrumEnd = CreateConnectedEntry<double>("ExcitationSpectrumEnd", 800);
			SpectrumUnit = CreateConnectedEntry<string>("SpectrumUnit", "nm");

			// Children are connected under "Detector" and built by CreateDynamicChildNode below.
			CreateDynamicChildrenConnection(ServerStateNode_Detector.StaticNodeName);
		}

		public override ServerStateNode CreateDynamicChildNode()
		{
			// Each call returns a new detector with all entries at their defaults.
			return new ServerStateNode_Detector();
		}
	}
	#endregion

	#region ServerStateNode_Detector

	/// <summary>
	/// Gets the Detector attributes for Spectra. 
	/// The Detector is Type of STK_AOI_CONTROL.DLL.
	/// The node is optimized to be used from the server and not from
	/// the client. The server writes this data directly into the shared memory.
	/// for more details please refer to "detector list.doc"
	/// </summary>
	public class ServerStateNode_Detector : ServerStateNode
	{
		#region Dynamic children
		#endregion

		#region Connected nodes

		/// <summary>
		/// The Min, Max and Unit entries describe the writable HighVoltage and Offset values. This
		/// node only holds them and checks nothing against them.
		/// </summary>
		public ITSubjectEntryReadOnly<int> Channel;
		public ITSubjectEntryReadOnly<bool> IsSPChannel;
		public ITSubjectEntryReadOnly<string> ChannelName;
		public ITSubjectEntryReadOnly<string> Channel2ndName;
		/// <summary>
		/// LeftWaveLength and RightWaveLength are writable, while WaveLengthMarginMin is read-only
		/// and starts at 0.0.
		/// </summary>
		public ITSubjectEntry<double> LeftWaveLength;
		public ITSubjectEntry<double> RightWaveLength;
		public ITSubjectEntryReadOnly<double> WaveLengthMarginMin;
		public ITSubjectEntry<double> HighVoltage;
		public ITSubjectEntryReadOnly<double> HighVoltageMin;
		public ITSubjectEntryReadOnly<double> HighVoltageMax;
		public ITSubjectEntryReadOnly<string> HighVoltageUnit;
		public ITSubjectEntry<double> Offset;
		public ITSubjectEntryReadOnly<double> OffsetMin;
		public ITSubjectEntryReadOnly<double> OffsetMax;
		public ITSubjectEntryReadOnly<string> OffsetUnit;

		/// <summary>
		/// IsActive is writable, and so is DyeName further down. The reference-unit and
		/// initialization flags are read-only.
		/// </summary>
		public ITSubjectEntry<bool> IsActive;
		public ITSubjectEntryReadOnly<bool> CanDoReferenceCorrection;
		public ITSubjectEntryReadOnly<bool> IsReferenceUnit;
		public ITSubjectEntryReadOnly<bool> IsReferenceUnitActivatedForCorrection;
		public ITSubjectEntryReadOnly<bool> IsExternalRLDType;
		public ITSubjectEntryReadOnly<bool> IsInitialized;
        public ITSubjectEntry<string> DyeName;

		public ITSubjectEntryReadOnly<bool> IsFlimDetector;
		/// <summary>
		/// IsFlimDetectorActive is writable even though IsFlimDetector is read-only.
		/// </summary>
		public ITSubjectEntry<bool> IsFlimDetectorActive;
		public ITSubjectEntryReadOnly<bool> Use2ndName;

		/// <summary>
		/// Detector kind and state: hybrid (HPD) and avalanche photo diode (APD) detectors switch
		/// off when overloaded; the GUI resets IsOverloaded and enables them again.
		/// </summary>
		public ITSubjectEntryReadOnly<bool> IsHPDDetector;
		public ITSubjectEntryReadOnly<bool> IsAPDDetector;
		public ITSubjectEntry<bool> IsEnabled;
		public ITSubjectEntry<bool> IsOverloaded;
		/// <summary>
		/// EDetectorAcquisitionMode (standard, photon counting, ...).
		/// </summary>
		public ITSubjectEntryReadOnly<bool> CanDoPhotonCounting;
		public ITSubjectEntry<int> AcquisitionMode;
		public ITSubjectEntryReadOnly<bool> CanDoFilterCube;
		public ITSubjectEntry<string> FilterCubeName;

		/// <summary>
		/// Time gating: the gate opens TimeGatePulseStart and closes TimeGatePulseEnd after the
		/// pulse of the laser line at TimeGateWavelength; the times are in the server's units
		/// and keep to the limits below.
		/// </summary>
		public ITSubjectEntryReadOnly<bool> CanDoTimeGate;
		public ITSubjectEntry<bool> TimeGateActivated;
		/// <summary>
		/// TimeGateActivated, the pulse start, the pulse end and the wavelength are writable ints
		/// and start at 0. The limit entries after them are read-only and also start at 0.
		/// </summary>
		public ITSubjectEntry<int> TimeGatePulseStart;
		public ITSubjectEntry<int> TimeGatePulseEnd;
		public ITSubjectEntry<int> TimeGateWavelength;
		public ITSubjectEntryReadOnly<int> TimeGateMaxPulseOffset;
		public ITSubjectEntryReadOnly<int> TimeGateMaxPulseTime;
		public ITSubjectEntryReadOnly<int> TimeGateMinPulseTime;
		public ITSubjectEntryReadOnly<int> TimeGateMaxTotalTime;
		#endregion

		#region Server nodes
		#endregion


		public static string StaticNodeName { get { return "Detector"; } }

		public ServerStateNode_Detector()
			: base(StaticNodeName)
		{
			// Every default is 0, false or an empty string. Until values change, a detector reads
			// as channel 0, not active and not initialized.
			Channel = CreateConnectedEntry<int>("Channel", 0);
			IsSPChannel = CreateConnectedEntry<bool>("IsSPChannel", false);
			ChannelName = CreateConnectedEntry<string>("ChannelName", "");
			Channel2ndName = CreateConnectedEntry<string>("Channel2ndName", "");
			LeftWaveLength = CreateConnectedEntry<double>("LeftWaveLength", 0.0);
			RightWaveLength = CreateConnectedEntry<double>("RightWaveLength", 0.0);
			WaveLengthMarginMin = CreateConnectedEntry<double>("WaveLengthMarginMin", 0.0);
			HighVoltage = CreateConnectedEntry<double>("HighVoltage", 0.0);
			HighVoltageMin = CreateConnectedEntry<double>("HighVoltageMin", 0.0);
			HighVoltageMax = CreateConnectedEntry<double>("HighVoltageMax", 0.0);
			HighVoltageUnit = CreateConnectedEntry<string>("HighVoltageUnit", "");
			Offset = CreateConnectedEntry<double>("Offset", 0.0);
			OffsetMin = CreateConnectedEntry<double>("OffsetMin", 0.0);
			OffsetMax = CreateConnectedEntry<double>("OffsetMax", 0.0);
			OffsetUnit = CreateConnectedEntry<string>("OffsetUnit", "");
			IsActive = CreateConnectedEntry<bool>("IsActive", false);
			CanDoReferenceCorrection = CreateConnectedEntry<bool>("CanDoReferenceCorrection", false);
			IsReferenceUnit = CreateConnectedEntry<bool>("IsReferenceUnit", false);
			IsReferenceUnitActivatedForCorrection = CreateConnectedEntry<bool>("IsReferenceUnitActivatedForCorrection", false);
			IsExternalRLDType = CreateConnectedEntry<bool>("IsExternalRLDType", false);
			IsInitialized = CreateConnectedEntry<bool>("IsInitialized", false);
            DyeName = CreateConnectedEntry<string>("DyeName", "");

			IsFlimDetector = CreateConnectedEntry<bool>("IsFlimDetector", false);
			IsFlimDetectorActive = CreateConnectedEntry<bool>("IsFlimDetectorActive", false);
			Use2ndName = CreateConnectedEntry<bool>("Use2ndName", false);

			IsHPDDetector = CreateConnectedEntry<bool>("IsHPDDetector", false);
			IsAPDDetector = CreateConnectedEntry<bool>("IsAPDDetector", false);
			IsEnabled = CreateConnectedEntry<bool>("IsEnabled", false);
			IsOverloaded = CreateConnectedEntry<bool>("IsOverloaded", false);
			CanDoPhotonCounting = CreateConnectedEntry<bool>("CanDoPhotonCounting", false);
			AcquisitionMode = CreateConnectedEntry<int>("AcquisitionMode", 0);
			CanDoFilterCube = CreateConnectedEntry<bool>("CanDoFilterCube", false);
			FilterCubeName = CreateConnectedEntry<string>("FilterCubeName", "");

			CanDoTimeGate = CreateConnectedEntry<bool>("CanDoTimeGate", false);
			TimeGateActivated = CreateConnectedEntry<bool>("TimeGateActivated", false);
			TimeGatePulseStart = CreateConnectedEntry<int>("TimeGatePulseStart", 0);
			TimeGatePulseEnd = CreateConnectedEntry<int>("TimeGatePulseEnd", 0);
			TimeGateWavelength = CreateConnectedEntry<int>("TimeGateWavelength", 0);
			TimeGateMaxPulseOffset = CreateConnectedEntry<int>("TimeGateMaxPulseOffset", 0);
			TimeGateMaxPulseTime = CreateConnectedEntry<int>("TimeGateMaxPulseTime", 0);
			TimeGateMinPulseTime = CreateConnectedEntry<int>("TimeGateMinPulseTime", 0);
			TimeGateMaxTotalTime = CreateConnectedEntry<int>("TimeGateMaxTotalTime", 0);

			// Uses this class's own name "Detector", so a detector can hold detector children of
			// its own, built by the override below.
			CreateDynamicChildrenConnection(StaticNodeName);
		}

		public override ServerStateNode CreateDynamicChildNode()
		{
			// Returns the same type as the list's factory does, so children at any depth carry the
			// same entries.
			return new ServerStateNode_Detector();
		}
	}
	#endregion

}
