/*
 * Describes the server state tree for FCS as two nodes: an outer node named "FCS" and a nested
 * node named "FCS_OblaVio", which the outer constructor creates and attaches as a child. Each node
 * builds its entries with CreateConnectedEntry, giving an entry name and a default value, and
 * stores them in typed fields. Read-only field types expose only reading to callers; the others
 * also allow writing. The nested node opens dynamic child connections under its own name and can
 * produce fresh copies of itself through CreateDynamicChildNode. Several entry names, such as
 * CanDoFCS and CurrentPoint, are created on both nodes with separate fields.
 */
using SoftwarePatterns;
using TaldeVel;

namespace HWServerConnection
{
	public class ServerStateNode_FCS : ServerStateNode
	{
		public static string StaticNodeName { get { return "FCS"; } }
		#region Sub nodes definition
		// This Node is used to access to OblaVio API not to the remote node on the server
		public class ServerStateNode_FCS_OblaVio : ServerStateNode
		{
			/// <summary>
			/// The "new" hides ServerStateNode_FCS.StaticNodeName, which this nested class would
			/// otherwise inherit access to. Without it, StaticNodeName would resolve to "FCS"
			/// instead of "FCS_OblaVio".
			/// </summary>
			public static new string StaticNodeName { get { return "FCS_OblaVio"; } }

			public ITSubjectEntryReadOnly<bool> CanDoInternFCSDetector;
			public ITSubjectEntryReadOnly<bool> CanDoExternFCSDetector;
			public ITSubjectEntry<bool> IsInternFCSDetectorUsed;

			/// <summary>
			/// Entries are created first, and the dynamic children connection is opened last, with
			/// the node's own name.
			/// </summary>
			public ServerStateNode_FCS_OblaVio() : base(StaticNodeName)
			{
				// FCS Conductor
				CanDoFCS					= CreateConnectedEntry<bool> ("CanDoFCS", false);
				CurrentFCSStep				= CreateConnectedEntry<int> ("CurrentFCSStep", 0);
				CurrentPoint				= CreateConnectedEntry<int>("CurrentPoint", 0);
				IsRunning					= CreateConnectedEntry<bool> ("IsRunning", false);
				IsFCSActive					= CreateConnectedEntry<bool> ("IsFCSActive", false);

				// FCS Preview
				CountsPerSecond				= CreateConnectedEntry<int> ("CountsPerSecond", 0 ) ;// (Link Name="FCSIntensity")
				// The float entries take the integer literal 0 as their default, which converts to
				// 0f.
				CountsPerMolecule			= CreateConnectedEntry<float> ("CountsPerMolecule", 0); // (Link Name="FCSMolecules")
				CountsPerSecond2Chan		= CreateConnectedEntry<int> ("CountsPerSecond2Chan", 0); // (Link Name="FCSIntensity")
				CountsPerMolecule2Chan		= CreateConnectedEntry<float> ("CountsPerMolecule2Chan", 0); // (Link Name="FCSMolecules")

				// FCS Preferences
				CycleCount					= CreateConnectedEntry<int> ("CycleCount", 1); // (Link Name="FCSRepetitions")
				CycleInterval				= CreateConnectedEntry<double> ("CycleInterval", 0.0);
				CycleImageSpan				= CreateConnectedEntry<int> ("CycleImageSpan", 0);
				IsMinimized					= CreateConnectedEntry<bool> ("IsMinimized", false);
				IsImageOnCycle				= CreateConnectedEntry<bool> ("IsImageOnCycle", false);


				// FCS Point Measurment
				TotalMeasurementCount		= CreateConnectedEntry<int> ("TotalMeasurementCount", 0);
				PreBleachDuration			= CreateConnectedEntry<double> ("PreBleachDuration", 0.0);
				MesurementDuration			= CreateConnectedEntry<double> ("MesurementDuration", 0.0);
				IntervalDuration			= CreateConnectedEntry<double> ("IntervalDuration", 0.0);
				IsPointMeasurementDurationMinimized = 
											CreateConnectedEntry<bool> ("IsPointMeasurementDurationMinimized", false);
				// RepetitionsOnPoint and CycleCount start at 1, while the other counts in this
				// constructor start at 0.
				RepetitionsOnPoint			= CreateConnectedEntry<int> ("RepetitionsOnPoint", 1);
				BaseNameMeasurement			= CreateConnectedEntry<string> ("BaseNameMeasurement", "");
				RunCount					= CreateConnectedEntry<int> ("RunCount", 0);
				Comment						= CreateConnectedEntry<string> ("Comment", "");

				// Hardware Calibration Info
				// FCSInfoText 
				InfoText					= CreateConnectedEntry<string> ("InfoText", "");	

				// Others specif OblaVio
				ImageDescString				= CreateConnectedEntry<string> ("ImageDescString", "");	

				// The detector entries are created after all the others; the two capability flags
				// are exposed read-only, while IsInternFCSDetectorUsed is writable.
				CanDoInternFCSDetector = CreateConnectedEntry<bool>("CanDoInternFCSDetector", false);
				CanDoExternFCSDetector = CreateConnectedEntry<bool>("CanDoExternFCSDetector", false);
				IsInternFCSDetectorUsed = CreateConnectedEntry<bool>("IsInternFCSDetectorUsed", false);
				// StaticNodeName resolves to "FCS_OblaVio" here because of the hiding declaration,
				// so the dynamic children connect under the nested node's name rather than "FCS".
				CreateDynamicChildrenConnection(StaticNodeName);
			}

			// Necessary for CDO, when remote value is not present
			public override ServerStateNode CreateDynamicChildNode()
			{
				// Each call returns a new instance, whose constructor again creates the full set
				// of entries and opens its own dynamic children connection.
				return new ServerStateNode_FCS_OblaVio();
			}



			// FCS Conductor
			public ITSubjectEntryReadOnly<bool> CanDoFCS;
			public ITSubjectEntryReadOnly<int> CurrentFCSStep; //(Link Name="FCSState")
			/// <summary>
			/// CurrentPoint is writable on this nested node, while the outer node exposes its
			/// CurrentPoint read-only.
			/// </summary>
			public ITSubjectEntry<int> CurrentPoint;
			public ITSubjectEntryReadOnly<bool> IsRunning;
			public ITSubjectEntryReadOnly<bool> IsFCSActive;
			
			// FCS Preview
			public ITSubjectEntryReadOnly<int> CountsPerSecond; // (Link Name="FCSIntensity")
			public ITSubjectEntryReadOnly<float> CountsPerMolecule; // (Link Name="FCSMolecules")
			public ITSubjectEntryReadOnly<int> CountsPerSecond2Chan; // (Link Name="FCSIntensity")
			public ITSubjectEntryReadOnly<float> CountsPerMolecule2Chan; // (Link Name="FCSMolecules")

			// FCS Preferences
			public ITSubjectEntry<int> CycleCount; // (Link Name="FCSRepetitions")
			public ITSubjectEntry<double> CycleInterval;
			public ITSubjectEntry<int> CycleImageSpan;
			public ITSubjectEntry<bool> IsMinimized;
			public ITSubjectEntry<bool> IsImageOnCycle;

			// FCS Point Measurment
			public ITSubjectEntry<int> TotalMeasurementCount;
			public ITSubjectEntry<double> PreBleachDuration;
			public ITSubjectEntry<double> MesurementDuration;
			public ITSubjectEntry<double> IntervalDuration;
			public ITSubjectEntry<bool> IsPointMeasurementDurationMinimized;
			public ITSubjectEntry<int> RepetitionsOnPoint;  // Multiple Measurement on one point
			public ITSubjectEntry<string> BaseNameMeasurement;
			public ITSubjectEntry<int> RunCount;
			public ITSubjectEntry<string> Comment;

			// Hardware Calibration Info
			// FCSInfoText
			public ITSubjectEntryReadOnly<string> InfoText;	

			// Others specif OblaVio
			public ITSubjectEntry<string> ImageDescString;	

		}
		#endregion

		/// <summary>
		/// Created once in the outer constructor; this same instance is the one passed to
		/// CreateChildConnection.
		/// </summary>
		public ServerStateNode_FCS_OblaVio FCS_OblaVio;

		public ServerStateNode_FCS() : base(StaticNodeName)
		{
			// The nested node is constructed and attached as a child before any of the outer
			// node's own entries are created.
			FCS_OblaVio = new ServerStateNode_FCS_OblaVio();
			CreateChildConnection(FCS_OblaVio);
			//(Link Name="FCSPQCanDo")
			CanDoFCS					= CreateConnectedEntry<bool> ("CanDoFCS", false);
			CurrentFCSStep				= CreateConnectedEntry<int> ("CurrentFCSStep", 0);
			CurrentPoint				= CreateConnectedEntry<int>("CurrentPoint", 0);
			IsRunning					= CreateConnectedEntry<bool> ("IsRunning", false);
			IsFCSActive					= CreateConnectedEntry<bool> ("IsFCSActive", false);
			IsCalibrateFinished			= CreateConnectedEntry<bool> ("IsCalibrateFinished", false);

			IsJobImageReady				= CreateConnectedEntry<bool>("IsJobImageReady", false);
			
			PrepareSettings				= CreateConnectedEntry<bool>("PrepareSettings", false);
			RestoreSettings				= CreateConnectedEntry<bool>("RestoreSettings", false);

			// The correction offsets start at 0 and are writable, while CurrentOffsDevX and
			// CurrentOffsDevY below are read-only.
			CorrectionOffsetX			= CreateConnectedEntry<double>("CorrectionOffsetX", 0);
			CorrectionOffsetY			= CreateConnectedEntry<double>("CorrectionOffsetY", 0);

			//PreBleachDuration
			CurrenBleachRoiIndex		= CreateConnectedEntry<int>("CurrenBleachRoiIndex", 0);
			CurrentCycle				= CreateConnectedEntry<int>("CurrentCycle", 0);
			CurrentRepetion				= CreateConnectedEntry<int>("CurrentRepetion", 0);
			CurrentOffsDevX				= CreateConnectedEntry<double>("CurrentOffsDevX", 0);
			CurrentOffsDevY				= CreateConnectedEntry<double>("CurrentOffsDevY", 0);
		}
		#region Placeholder for OblaVio FCS
		//(Link Name="FCSPQCanDo")
		public ITSubjectEntryReadOnly<bool> CanDoFCS;
		public ITSubjectEntryReadOnly<int> CurrentFCSStep; //(Link Name="FCSState")
		public ITSubjectEntryReadOnly<int> CurrentPoint;
		public ITSubjectEntryReadOnly<bool> IsRunning;
		public ITSubjectEntryReadOnly<bool> IsFCSActive;
		/// <summary>
		/// IsCalibrateFinished is writable, unlike the five flags and counters above it in this
		/// group, which are all read-only.
		/// </summary>
		public ITSubjectEntry<bool> IsCalibrateFinished;

        public ITSubjectEntry<bool> IsJobImageReady;

        // sent from api
        public ITSubjectEntry<bool> PrepareSettings;
		public ITSubjectEntry<bool> RestoreSettings;		

		public ITSubjectEntry<double> CorrectionOffsetX;
		public ITSubjectEntry<double> CorrectionOffsetY;

		//PreBleachDuration
		public ITSubjectEntry<int> CurrenBleachRoiIndex;
		public ITSubjectEntry<int> CurrentCycle;
		public ITSubjectEntry<int> CurrentRepetion;
		/// <summary>
		/// Read-only offset values, both defaulting to 0, next to the writable CorrectionOffsetX
		/// and CorrectionOffsetY.
		/// </summary>
		public ITSubjectEntryReadOnly<double> CurrentOffsDevX;
		public ITSubjectEntryReadOnly<double> CurrentOffsDevY;
		#endregion
	}
}
