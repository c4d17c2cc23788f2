/*
 * Holds one objective's description as entries from CreateConnectedEntry: names, magnification,
 * aperture, immersion, cover glass, resolution, working distance, focus, DIC and phase parts,
 * order number, and flags for TIRF, UV, AFC, GIST and the motorized correction ring.
 * ServerStateNode_ObjectiveList builds these nodes as dynamic children. Name and Type are
 * read-only, and most of the other descriptive values are writable.
 */
using SoftwarePatterns;

namespace HWServerConnection {
	public class ServerStateNode_ObjectiveInfo : ServerStateNode {
		  public ITSubjectEntryReadOnly<string> Name;
		  public ITSubjectEntryReadOnly<string> Type;
		  public ITSubjectEntry<string> PHOpticUV;
		  public ITSubjectEntry<string> PHOptic405;
		  /// <summary>
		  /// Starts at 1.0, while the other numeric entries start at 0 or 0.0.
		  /// </summary>
		  public ITSubjectEntry<double> Magnification;
		  public ITSubjectEntry<double> NumericalAperture;
		  public ITSubjectEntry<string> Immersion;
		  public ITSubjectEntry<string> Description;
		  public ITSubjectEntry<string> CoverGlass;
		  /// <summary>
		  /// Each measured value has a separate unit string, such as CoverGlassUnit, ResolutionUnit
		  /// and FreeWorkingDistanceUnit, all starting empty.
		  /// </summary>
		  public ITSubjectEntry<string> CoverGlassUnit;
		  public ITSubjectEntry<double> ResolutionXY;
		  public ITSubjectEntry<double> ResolutionXZ;
		  public ITSubjectEntry<string> ResolutionUnit;
		  public ITSubjectEntry<double> FreeWorkingDistance;
		  public ITSubjectEntry<string> FreeWorkingDistanceUnit;
		  public ITSubjectEntry<double> FocusDepth;
		  public ITSubjectEntry<double> FocusOffset;
		  public ITSubjectEntry<string> PhaseRing;
		  public ITSubjectEntry<string> ICPrism;
		  public ITSubjectEntry<string> Technique;
		  public ITSubjectEntry<string> CondPrismForDIC;
		  /// <summary>
		  /// An int entry that starts at 0.
		  /// </summary>
		  public ITSubjectEntry<int> OrderNumber;
		  public ITSubjectEntry<bool> TIRFApplicable;

		public static string StaticNodeName { get { return "ObjectiveInfo"; } }

		/// <summary>
		/// Whether the objective serves UV light, the focus stabilizer and GIST, and the range and
		/// reference position of its motorized correction ring.
		/// </summary>
		public ITSubjectEntryReadOnly<bool> IsUV;
		public ITSubjectEntryReadOnly<bool> IsAFCApplicable;
		public ITSubjectEntryReadOnly<bool> GISTApplicable;
		public ITSubjectEntryReadOnly<bool> IsMotCorrApplicable;
		public ITSubjectEntryReadOnly<double> MotCorrMin;
		public ITSubjectEntryReadOnly<double> MotCorrMax;
		/// <summary>
		/// Of the correction ring values, only the reference position is writable; MotCorrMin and
		/// MotCorrMax are read-only.
		/// </summary>
		public ITSubjectEntry<double> MotCorrRefPos;

		/// <summary>
		/// String entries start empty, numbers at 0 or 0.0 except Magnification, and flags at
		/// false.
		/// </summary>
		public ServerStateNode_ObjectiveInfo() : base(StaticNodeName) {
			Name = CreateConnectedEntry("Name", "");
			Type = CreateConnectedEntry("Type", "");
			PHOpticUV = CreateConnectedEntry("PHOpticUV", "");
			PHOptic405 = CreateConnectedEntry("PHOptic405", "");
			Magnification = CreateConnectedEntry("Magnification", 1.0);
			NumericalAperture = CreateConnectedEntry("NumericalAperture", (double)0);
			Immersion = CreateConnectedEntry("Immersion", "");
			Description = CreateConnectedEntry("Description", "");
			CoverGlass = CreateConnectedEntry("CoverGlass", "");
			CoverGlassUnit = CreateConnectedEntry("CoverGlassUnit", "");
			ResolutionXY = CreateConnectedEntry("ResolutionXY", (double)0);
			ResolutionXZ = CreateConnectedEntry("ResolutionXZ", (double)0);
			ResolutionUnit = CreateConnectedEntry("ResolutionUnit", "");
			FreeWorkingDistance = CreateConnectedEntry("FreeWorkingDistance", (double)0);
			FreeWorkingDistanceUnit = CreateConnectedEntry("FreeWorkingDistanceUnit", "");
			FocusDepth = CreateConnectedEntry("FocusDepth", (double)0);
			FocusOffset = CreateConnectedEntry("FocusOffset", (double)0);
			PhaseRing = CreateConnectedEntry("PhaseRing", "");
			ICPrism = CreateConnectedEntry("ICPrism", "");
			Technique = CreateConnectedEntry("Technique", "");
			CondPrismForDIC = CreateConnectedEntry("CondPrismForDIC", "");
			OrderNumber = CreateConnectedEntry("OrderNumber", 0);
			TIRFApplicable = CreateConnectedEntry("TIRFApplicable", false);
			// The explicit type arguments here give the same types the default values would infer.
			IsUV = CreateConnectedEntry<bool>("IsUV", false);
			IsAFCApplicable = CreateConnectedEntry<bool>("IsAFCApplicable", false);
			GISTApplicable = CreateConnectedEntry<bool>("GISTApplicable", false);
			IsMotCorrApplicable = CreateConnectedEntry<bool>("IsMotCorrApplicable", false);
			MotCorrMin = CreateConnectedEntry<double>("MotCorrMin", 0.0);
			MotCorrMax = CreateConnectedEntry<double>("MotCorrMax", 0.0);
			MotCorrRefPos = CreateConnectedEntry<double>("MotCorrRefPos", 0.0);
		}
	}
}
