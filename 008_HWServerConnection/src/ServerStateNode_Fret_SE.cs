/*
 * Mirrors the server's state of the FRET SE process: the current step, the current correction
 * image type, a CanDoStep flag per step, an overall CanDoFRET_SE flag, whether the whole sequence
 * is in setup, and an array of available steps. All entries are created in the constructor.
 * CurrentCorrectionImageType and IsWholeSequenceInSetup are the only ones of the writable
 * ITSubjectEntry type.
 */
using System;
using SoftwarePatterns;

namespace HWServerConnection
{

	#region FRET_SE
	/// <summary>
	/// Holds informations about the FRET SE process 
	/// </summary>
	public class ServerStateNode_FRET_SE : ServerStateNode
    {
		#region Dynamic children

		#endregion

		#region Connected nodes
		#endregion

		#region Server nodes
		public ITSubjectEntryReadOnly<int> CurrentFRET_SE_Step;
		public ITSubjectEntry<int> CurrentCorrectionImageType;
		public ITSubjectEntryReadOnly<bool> CanDoStepDonor; 
		public ITSubjectEntryReadOnly<bool> CanDoStepFRET; 
		public ITSubjectEntryReadOnly<bool> CanDoStepDonorFRET;
        public ITSubjectEntryReadOnly<bool> CanDoStepSearchPos;
		public ITSubjectEntryReadOnly<bool> CanDoStepAcceptor; 
		public ITSubjectEntryReadOnly<bool> CanDoStepCorrection; 
		public ITSubjectEntryReadOnly<bool> CanDoStepCorrectionFactors; 
		public ITSubjectEntryReadOnly<bool> CanDoStepAcquire; 
		public ITSubjectEntryReadOnly<bool> CanDoStepEvaluation; 
		public ITSubjectEntryReadOnly<bool> CanDoFRET_SE;
		public ITSubjectEntry<bool>         IsWholeSequenceInSetup;
		/// <summary>
		/// Typed as System.Array, so readers must cast its elements themselves. The default holds
		/// int elements.
		/// </summary>
		public ITSubjectEntryReadOnly<Array> AvailableStepsList;
		#endregion


		public static string StaticNodeName { get { return "FRET_SE"; } }

        public ServerStateNode_FRET_SE()
            : base(StaticNodeName)
        {
			// Every CanDo flag starts false and both ints start at 0, so until values change, no
			// step reads as possible.
			CurrentFRET_SE_Step			= CreateConnectedEntry<int>("CurrentFRET_SE_Step", 0);
			CurrentCorrectionImageType	= CreateConnectedEntry<int>("CurrentCorrectionImageType", 0);
			CanDoStepDonor				= CreateConnectedEntry<bool>("CanDoStepDonor", false);
			CanDoStepFRET				= CreateConnectedEntry<bool>("CanDoStepFRET", false);
			CanDoStepDonorFRET			= CreateConnectedEntry<bool>("CanDoStepDonorFRET", false);
            CanDoStepSearchPos          = CreateConnectedEntry<bool>("CanDoStepSearchPos", false);
			CanDoStepAcceptor			= CreateConnectedEntry<bool>("CanDoStepAcceptor", false);
			CanDoStepCorrection			= CreateConnectedEntry<bool>("CanDoStepCorrection", false);
			CanDoStepCorrectionFactors	= CreateConnectedEntry<bool>("CanDoStepCorrectionFactors", false);
			CanDoStepAcquire			= CreateConnectedEntry<bool>("CanDoStepAcquire", false);
			CanDoStepEvaluation			= CreateConnectedEntry<bool>("CanDoStepEvaluation", false);
            CanDoFRET_SE                = CreateConnectedEntry<bool>("CanDoFRET_SE", false);
            // The default is a zero-length int array rather than null. Readers can take Length,
            // which is 0, or enumerate it before anything else is stored.
            AvailableStepsList          = CreateConnectedEntry<Array>("AvailableStepsList", Array.CreateInstance(typeof(int), 0));
			IsWholeSequenceInSetup		= CreateConnectedEntry<bool>("IsWholeSequenceInSetup", false);
        }
    }
	#endregion
}
