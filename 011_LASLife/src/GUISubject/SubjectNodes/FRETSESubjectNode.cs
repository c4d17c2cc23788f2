using SoftwarePatterns;
using ImageProcessing;
using LASLife.FRETWizard;

namespace GUISubject.SubjectNodes
{
	/// <summary>
	/// State of the FRET sensitized emission wizard: the correction factors, the reference
	/// measurements they are derived from, the background and ROI intensities and the images the
	/// wizard works on. One instance for the whole application.
	/// </summary>
	public sealed class FRETSESubjectNode : SubjectNode
	{
		#region singleton

		/// <summary>
		/// Created when the class is first touched, so every entry exists before Instance is read.
		/// </summary>
		private static readonly FRETSESubjectNode m_Instance = new FRETSESubjectNode();
		public static FRETSESubjectNode Instance { get { return m_Instance; } }

		#endregion singleton

		#region Entries

		// the four correction factors of the FRET calculation
		public ITSubjectEntry<double> FactorAlpha;
		public ITSubjectEntry<double> FactorBeta;
		public ITSubjectEntry<double> FactorGamma;
		public ITSubjectEntry<double> FactorDelta;

		// the reference measurement the user currently works on
		public ITSubjectEntry<EFRET_SE_CorrectionMode> CurrentCorrectionMode;

		// mean intensities of the three channels inside the current ROI
		public ITSubjectEntry<double> ROIValueChannel1;
		public ITSubjectEntry<double> ROIValueChannel2;
		public ITSubjectEntry<double> ROIValueChannel3;

		// background intensities of the three channels
		public ITSubjectEntry<double> BKValueChannel1;
		public ITSubjectEntry<double> BKValueChannel2;
		public ITSubjectEntry<double> BKValueChannel3;

		// formula and output range of the FRET image
		public ITSubjectEntry<FRETMethod> FRETCalculationMode;
		public ITSubjectEntry<double> Min;
		public ITSubjectEntry<double> Max;
		public ITSubjectEntry<EFRET_SE_EvaluationROISet> EvaluationROISet;

		// images of the wizard (data container element IDs, 0 = none)
		public ITSubjectEntry<int> SourceShadingImageId;
		public ITSubjectEntry<int> ShadingImageMatrixId;
		public ITSubjectEntry<int> LastShadingImageID;
		public ITSubjectEntry<int> LastFRETImageID;

		// confocal system (true) or widefield system (false)
		public ITSubjectEntry<bool> IsConfocal;

		#endregion Entries

		#region Child nodes

		// the four reference measurements
		public FRET_SE_CorrectionSubjectNode CorrectionDonorSignal = new FRET_SE_CorrectionSubjectNode();
		public FRET_SE_CorrectionSubjectNode CorrectionDonorBK = new FRET_SE_CorrectionSubjectNode();
		public FRET_SE_CorrectionSubjectNode CorrectionAcceptorSignal = new FRET_SE_CorrectionSubjectNode();
		public FRET_SE_CorrectionSubjectNode CorrectionAcceptorBK = new FRET_SE_CorrectionSubjectNode();

		#endregion Child nodes

		/// <summary>
		/// Private, so Instance stays the only node.
		/// </summary>
		private FRETSESubjectNode() : base("FRETSESubjectNode")
		{
			InitializeEntries();
		}

		private void InitializeEntries()
		{
			// No factor is known before the references are measured or loaded.
			FactorAlpha = m_Subject.CreateEntry<double>("FactorAlpha", 0.0);
			FactorBeta = m_Subject.CreateEntry<double>("FactorBeta", 0.0);
			FactorGamma = m_Subject.CreateEntry<double>("FactorGamma", 0.0);
			FactorDelta = m_Subject.CreateEntry<double>("FactorDelta", 0.0);
			CurrentCorrectionMode = m_Subject.CreateEntry<EFRET_SE_CorrectionMode>("CurrentCorrectionMode", EFRET_SE_CorrectionMode.None);

			ROIValueChannel1 = m_Subject.CreateEntry<double>("ROIValueChannel1", 0.0);
			ROIValueChannel2 = m_Subject.CreateEntry<double>("ROIValueChannel2", 0.0);
			ROIValueChannel3 = m_Subject.CreateEntry<double>("ROIValueChannel3", 0.0);
			BKValueChannel1 = m_Subject.CreateEntry<double>("BKValueChannel1", 0.0);
			BKValueChannel2 = m_Subject.CreateEntry<double>("BKValueChannel2", 0.0);
			BKValueChannel3 = m_Subject.CreateEntry<double>("BKValueChannel3", 0.0);

			// The defaults of the FRET filter: the first formula, efficiencies from 0 to 1.
			FRETCalculationMode = m_Subject.CreateEntry<FRETMethod>("FRETCalculationMode", FRETMethod.eWouters);
			Min = m_Subject.CreateEntry<double>("Min", 0.0);
			Max = m_Subject.CreateEntry<double>("Max", 1.0);
			EvaluationROISet = m_Subject.CreateEntry<EFRET_SE_EvaluationROISet>("EvaluationROISet", EFRET_SE_EvaluationROISet.eQuantify);

			SourceShadingImageId = m_Subject.CreateEntry<int>("SourceShadingImageId", 0);
			ShadingImageMatrixId = m_Subject.CreateEntry<int>("ShadingImageMatrixId", 0);
			LastShadingImageID = m_Subject.CreateEntry<int>("LastShadingImageID", 0);
			LastFRETImageID = m_Subject.CreateEntry<int>("LastFRETImageID", 0);

			IsConfocal = m_Subject.CreateEntry<bool>("IsConfocal", true);
		}

		/// <summary>
		/// The reference measurement that belongs to CurrentCorrectionMode; null when the mode
		/// names none (no correction, shading image).
		/// </summary>
		public FRET_SE_CorrectionSubjectNode GetCurrentCorrectionSubjectNode()
		{
			switch (CurrentCorrectionMode.Value)
			{
				case EFRET_SE_CorrectionMode.DonorOnlySignal:
					return CorrectionDonorSignal;
				case EFRET_SE_CorrectionMode.DonorOnlyBackground:
					return CorrectionDonorBK;
				case EFRET_SE_CorrectionMode.AcceptorOnlySignal:
					return CorrectionAcceptorSignal;
				case EFRET_SE_CorrectionMode.AcceptorOnlyBackground:
					return CorrectionAcceptorBK;
				default:
					return null;
			}
		}
	}
}
