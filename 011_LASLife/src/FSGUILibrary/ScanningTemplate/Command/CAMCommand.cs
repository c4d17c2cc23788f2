using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace FSGUILibrary.ScanningTemplate.Command
{
	#region Enumerations

	/// <summary>
	/// What a remote (CAM) command asks for.
	/// </summary>
	public enum ECAMCOMMANDTYPE
	{
		NotSupportedCommand = 0,
		StartMatrixScreenerExperiment,
		SetMotorizedCorrRing,
		StopExperiment,
		StartExperiment,
		StartAFMap,
		PauseExperiment,
		AdjustExperiment,
		GetStatus,
		AddPositionsToList,
		AddPositionsToListComplete,
		SetPositionsDefinition,
		RestartExperiment,
		LoadMap,
		ReplaceFields,
		RemoveFields,
		SetMosaicDefinition,
		RequestSourceDestination,
		AOTF,
		UpdateClientApplicationStates,
		UpdateClientVersions,
		SetAutofocusOffset,
		EnableScanField,
		FCSAddPoint,
		FCSRemoveAllPoints,
		FCSContinueWithBleaching,
		FCSStopBleaching,
		AdjustLaserIntensity,
		StartMosaic
	}

	/// <summary>Device an adjust command changes.</summary>
	public enum ECAMDEVICE
	{
		Unknown = 0,
		Detector,
		PinHole
	}

	/// <summary>Property of the device an adjust command changes.</summary>
	public enum ECAMPROPERTY
	{
		Unknown = 0,
		Gain,
		Offset
	}

	/// <summary>Device a light source command changes.</summary>
	public enum ECAMLSQDEVICE
	{
		Unknown = 0,
		LaserLine
	}

	/// <summary>Light path of a light source command.</summary>
	public enum ECAMLIGHTSOURCEQUALIFIER
	{
		Unknown = 0,
		/// <summary>Transmitted light.</summary>
		DIA,
		/// <summary>Fluorescence.</summary>
		FL,
		/// <summary>Bright field.</summary>
		BF,
		/// <summary>Scanner (confocal) light path.</summary>
		SFC
	}

	#endregion

	#region Command objects

	/// <summary>Parameters of the start of a remote experiment (times in seconds, range in meters).</summary>
	public class CAMStartScanObject
	{
		public int Runtime { get; set; }
		public int RepeatTime { get; set; }
		public string AutoFocusJobNameCAM { get; set; }
		public int AutoFocusSliceCountCAM { get; set; }
		public double AutoFocusScanRangeCAM { get; set; }
		public int AFInterval { get; set; }
		public int PumpInterval { get; set; }
		public int TrackInterval { get; set; }
	}

	/// <summary>New angle of the motorized correction ring.</summary>
	public class CAMMotorizedCorrRingObject
	{
		public double Angle { get; set; }
	}

	/// <summary>A detector or pinhole change of a job.</summary>
	public class CAMAdjustObject
	{
		public string Experiment { get; set; }
		public ECAMDEVICE Device { get; set; }
		public int Number { get; set; }
		public ECAMPROPERTY Property { get; set; }
		public double Value { get; set; }
	}

	/// <summary>A laser line intensity change of a job.</summary>
	public class CAMAdjustLSObject
	{
		public string Experiment { get; set; }
		public int Sequence { get; set; }
		public ECAMLSQDEVICE Device { get; set; }
		public ECAMLIGHTSOURCEQUALIFIER LightSourceQualifier { get; set; }
		public int LaserToAdjust { get; set; }
		public double Value { get; set; }
	}

	/// <summary>A field to switch on or off (places from 1).</summary>
	public class CAMEnableScanFieldObject
	{
		public int Slide { get; set; }
		public int WellX { get; set; }
		public int WellY { get; set; }
		public int FieldX { get; set; }
		public int FieldY { get; set; }
		public bool FieldEnabled { get; set; }
	}

	/// <summary>An FCS point in image pixels and a z position.</summary>
	public class CAMFCSAddPointObject
	{
		public int XPos { get; set; }
		public int YPos { get; set; }
		public double ZPos { get; set; }
	}

	/// <summary>Parameter file and folder of a remote mosaic build.</summary>
	public class CAMMosaicLoadParameterFileObject
	{
		public string FileName { get; set; }
		public string FolderName { get; set; }
		public int BuildChannelOverlay { get; set; }
	}

	/// <summary>A field added to the remote position list: job and offset (meters) from the field.</summary>
	public class CAMAddToListObject
	{
		public string Experiment { get; set; }
		public int Slide { get; set; }
		public int WellX { get; set; }
		public int WellY { get; set; }
		public int FieldX { get; set; }
		public int FieldY { get; set; }
		public double DXPos { get; set; }
		public double DYPos { get; set; }
	}

	/// <summary>A field of the remote position list with the command that added it.</summary>
	public class CAMScanField
	{
		public CAMScanField(ScanField scanField, CAMAddToListObject camObject)
		{
			CScanField = scanField;
			CObject = camObject;
		}

		public ScanField CScanField { get; private set; }
		public CAMAddToListObject CObject { get; private set; }
	}

	#endregion

	/// <summary>
	/// A remote (CAM) command. The text is a row of <c>/key:value</c> tokens (values with blanks in
	/// double quotes), the kind is given by <c>/cmd:</c>, e.g. <c>/cli:robot /app:matrix /cmd:startscan</c>.
	/// <see cref="ToSend"/> is what goes back to the clients: the command itself as receipt, or the
	/// answer.
	/// </summary>
	public class CAMCommand
	{
		#region Members
		private static readonly Regex m_TokenPattern = new Regex("/(\\w+):(\"[^\"]*\"|\\S*)");

		private static readonly Dictionary<string, ECAMCOMMANDTYPE> m_Commands = new Dictionary<string, ECAMCOMMANDTYPE>(StringComparer.OrdinalIgnoreCase)
		{
			{ "startcamscan", ECAMCOMMANDTYPE.StartMatrixScreenerExperiment },
			{ "setcorring", ECAMCOMMANDTYPE.SetMotorizedCorrRing },
			{ "stopscan", ECAMCOMMANDTYPE.StopExperiment },
			{ "startscan", ECAMCOMMANDTYPE.StartExperiment },
			{ "autofocusscan", ECAMCOMMANDTYPE.StartAFMap },
			{ "pausescan", ECAMCOMMANDTYPE.PauseExperiment },
			{ "adjust", ECAMCOMMANDTYPE.AdjustExperiment },
			{ "getinfo", ECAMCOMMANDTYPE.GetStatus },
			{ "add", ECAMCOMMANDTYPE.AddPositionsToList },
			{ "addcomplete", ECAMCOMMANDTYPE.AddPositionsToListComplete },
			{ "setposdef", ECAMCOMMANDTYPE.SetPositionsDefinition },
			{ "restart", ECAMCOMMANDTYPE.RestartExperiment },
			{ "load", ECAMCOMMANDTYPE.LoadMap },
			{ "replacefields", ECAMCOMMANDTYPE.ReplaceFields },
			{ "deletelist", ECAMCOMMANDTYPE.RemoveFields },
			{ "setmosaicdef", ECAMCOMMANDTYPE.SetMosaicDefinition },
			{ "requestsrcdst", ECAMCOMMANDTYPE.RequestSourceDestination },
			{ "aotf", ECAMCOMMANDTYPE.AOTF },
			{ "appstates", ECAMCOMMANDTYPE.UpdateClientApplicationStates },
			{ "versions", ECAMCOMMANDTYPE.UpdateClientVersions },
			{ "setafoffset", ECAMCOMMANDTYPE.SetAutofocusOffset },
			{ "enable", ECAMCOMMANDTYPE.EnableScanField },
			{ "fcsaddpoint", ECAMCOMMANDTYPE.FCSAddPoint },
			{ "fcsremoveallpoints", ECAMCOMMANDTYPE.FCSRemoveAllPoints },
			{ "fcscontinue", ECAMCOMMANDTYPE.FCSContinueWithBleaching },
			{ "fcsstopbleaching", ECAMCOMMANDTYPE.FCSStopBleaching },
			{ "adjustls", ECAMCOMMANDTYPE.AdjustLaserIntensity },
			{ "startmosaic", ECAMCOMMANDTYPE.StartMosaic }
		};

		private readonly Dictionary<string, string> m_Values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		#endregion

		/// <summary>
		/// A command to the clients with the given text and nothing to do here.
		/// </summary>
		public CAMCommand(ECAMCOMMANDTYPE toDo, string toSend)
		{
			ToDo = toDo;
			ToSend = toSend;
		}

		#region Properties
		public ECAMCOMMANDTYPE ToDo { get; set; }
		public string ToSend { get; set; }
		public CAMStartScanObject StartCAMScanObject { get; private set; }
		public CAMMotorizedCorrRingObject MotorizedCorrRingObject { get; private set; }
		public CAMAdjustObject AdjustObject { get; private set; }
		public CAMAdjustLSObject AdjustLSObject { get; private set; }
		public CAMEnableScanFieldObject EnableScanFieldListObject { get; private set; }
		public CAMFCSAddPointObject FCSAddPointObject { get; private set; }
		public CAMMosaicLoadParameterFileObject MosaicLoadParameterFileObject { get; private set; }
		public CAMAddToListObject AddToListObject { get; private set; }
		#endregion

		/// <summary>
		/// Reads a command text; an unknown or missing <c>/cmd:</c> gives <see cref="ECAMCOMMANDTYPE.NotSupportedCommand"/>.
		/// </summary>
		public static CAMCommand Parse(string text)
		{
			CAMCommand command = new CAMCommand(ECAMCOMMANDTYPE.NotSupportedCommand, text == null ? string.Empty : text.Trim());
			foreach (Match match in m_TokenPattern.Matches(command.ToSend))
			{
				command.m_Values[match.Groups[1].Value] = match.Groups[2].Value.Trim('"');
			}

			ECAMCOMMANDTYPE toDo;
			if (!m_Commands.TryGetValue(command.Text("cmd"), out toDo))
			{
				return command;
			}
			command.ToDo = toDo;

			switch (toDo)
			{
				case ECAMCOMMANDTYPE.StartMatrixScreenerExperiment:
					command.StartCAMScanObject = new CAMStartScanObject
					{
						Runtime = command.Int("runtime"),
						RepeatTime = command.Int("repeattime"),
						AutoFocusJobNameCAM = command.Text("afj"),
						AutoFocusSliceCountCAM = command.Int("afslices"),
						AutoFocusScanRangeCAM = command.Double("afrange"),
						AFInterval = command.Int("afinterval"),
						PumpInterval = command.Int("pumpinterval"),
						TrackInterval = command.Int("trackinterval")
					};
					break;
				case ECAMCOMMANDTYPE.SetMotorizedCorrRing:
					command.MotorizedCorrRingObject = new CAMMotorizedCorrRingObject { Angle = command.Double("angle") };
					break;
				case ECAMCOMMANDTYPE.AdjustExperiment:
					string device = command.Text("dev").ToLowerInvariant();
					string property = command.Text("prop").ToLowerInvariant();
					command.AdjustObject = new CAMAdjustObject
					{
						Experiment = command.Text("exp"),
						Device = device == "pmt" || device == "detector" ? ECAMDEVICE.Detector : device == "pinhole" ? ECAMDEVICE.PinHole : ECAMDEVICE.Unknown,
						Number = command.Int("unit"),
						Property = property == "gain" ? ECAMPROPERTY.Gain : property == "offset" ? ECAMPROPERTY.Offset : ECAMPROPERTY.Unknown,
						Value = command.Double("value")
					};
					break;
				case ECAMCOMMANDTYPE.AdjustLaserIntensity:
					ECAMLIGHTSOURCEQUALIFIER qualifier;
					if (!Enum.TryParse(command.Text("lsq"), true, out qualifier))
					{
						qualifier = ECAMLIGHTSOURCEQUALIFIER.Unknown;
					}
					command.AdjustLSObject = new CAMAdjustLSObject
					{
						Experiment = command.Text("exp"),
						Sequence = command.Int("seq"),
						Device = command.Text("dev").Equals("laserline", StringComparison.OrdinalIgnoreCase) ? ECAMLSQDEVICE.LaserLine : ECAMLSQDEVICE.Unknown,
						LightSourceQualifier = qualifier,
						LaserToAdjust = command.Int("wl"),
						Value = command.Double("value")
					};
					break;
				case ECAMCOMMANDTYPE.AddPositionsToList:
				case ECAMCOMMANDTYPE.RemoveFields:
					command.AddToListObject = new CAMAddToListObject
					{
						Experiment = command.Text("exp"),
						Slide = command.Int("slide"),
						WellX = command.Int("wellx"),
						WellY = command.Int("welly"),
						FieldX = command.Int("fieldx"),
						FieldY = command.Int("fieldy"),
						DXPos = command.Double("dxpos"),
						DYPos = command.Double("dypos")
					};
					break;
				case ECAMCOMMANDTYPE.EnableScanField:
					command.EnableScanFieldListObject = new CAMEnableScanFieldObject
					{
						Slide = command.Int("slide"),
						WellX = command.Int("wellx"),
						WellY = command.Int("welly"),
						FieldX = command.Int("fieldx"),
						FieldY = command.Int("fieldy"),
						FieldEnabled = command.Text("value").Equals("true", StringComparison.OrdinalIgnoreCase) || command.Text("value") == "1"
					};
					break;
				case ECAMCOMMANDTYPE.FCSAddPoint:
					command.FCSAddPointObject = new CAMFCSAddPointObject { XPos = command.Int("x"), YPos = command.Int("y"), ZPos = command.Double("z") };
					break;
				case ECAMCOMMANDTYPE.StartMosaic:
					command.MosaicLoadParameterFileObject = new CAMMosaicLoadParameterFileObject
					{
						FileName = command.Text("file"),
						FolderName = command.Text("folder"),
						BuildChannelOverlay = command.Int("overlay")
					};
					break;
			}
			return command;
		}

		/// <summary>
		/// The text of a token, empty when it is missing.
		/// </summary>
		internal string Text(string key)
		{
			string value;
			return m_Values.TryGetValue(key, out value) ? value : string.Empty;
		}

		/// <summary>
		/// Whether the command carries the token.
		/// </summary>
		internal bool Has(string key)
		{
			return m_Values.ContainsKey(key);
		}

		internal int Int(string key)
		{
			int value;
			return int.TryParse(Text(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
		}

		internal double Double(string key)
		{
			double value;
			return double.TryParse(Text(key), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
		}
	}
}
