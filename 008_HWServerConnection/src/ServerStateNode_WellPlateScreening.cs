/*
 * Mirrors the server's well plate screening state: whether screening is possible and active, the
 * current step and which steps may run, the region and tile scan settings, the autofocus range and
 * technique, and the distances used for double-click navigation. The constructor first creates the
 * AFPositionList child and attaches it with CreateChildConnection, then creates every entry with
 * its default. The autofocus positions themselves live under that child, not on this node.
 */
using SoftwarePatterns;

namespace HWServerConnection
{
	/// <summary>
	/// Holds informations about the WellPlate screening process 
	/// </summary>
	#region ServerStateNode_WellPlateScreening
    public class ServerStateNode_WellPlateScreening : ServerStateNode
    {
        #region Dynamic children

        // Child nodes
        public ServerStateNode_WPS_AFPositionList AFPositionList;

        #endregion

        #region Connected nodes
        public ITSubjectEntryReadOnly<bool> CanDoWellPlateScreening;
        public ITSubjectEntryReadOnly<bool> IsWellPlateScreeningActive;
        #endregion

        #region Server nodes
        public ITSubjectEntryReadOnly<int> CurrentStep;
        public ITSubjectEntryReadOnly<bool> CanDoStepAlign;
        public ITSubjectEntryReadOnly<bool> CanDoStepIdentifyZLevel;
        /// <summary>
        /// CanDoStepAcquire and CanDoStepPostProcess are writable, while CanDoStepAlign and
        /// CanDoStepIdentifyZLevel are read-only.
        /// </summary>
        public ITSubjectEntry<bool> CanDoStepAcquire;
        public ITSubjectEntry<bool> CanDoStepPostProcess;
        public ITSubjectEntry<double> DiameterOfInterest;
        public ITSubjectEntry<string> UnitDiameterOfInterest;
        public ITSubjectEntry<string> SizeOfTileScanMatrix;
        public ITSubjectEntry<double> AutofocusRange;
        public ITSubjectEntry<string> UnitAutofocusRange;
        public ITSubjectEntry<int> AutofocusStackSectionCount;
        public ITSubjectEntry<int> AutofocusTechnique;

        // For double-click navigation
        public ITSubjectEntry<double> MatrixDistanceX;
        public ITSubjectEntry<double> MatrixDistanceY;
        public ITSubjectEntry<double> ElementDistanceX;
        public ITSubjectEntry<double> ElementDistanceY;

        #endregion

        public static string StaticNodeName { get { return "WellPlateScreening"; } }

        /// <summary>
        /// Read-only and created last in the constructor, starting false.
        /// </summary>
        public ITSubjectEntryReadOnly<bool> CanMoveToNextPosition;

        public ServerStateNode_WellPlateScreening()
            : base(StaticNodeName)
        {
            // Child nodes
            AFPositionList = new ServerStateNode_WPS_AFPositionList();
            // AFPositionList is attached as one fixed child, unlike the position nodes inside it,
            // which come from CreateDynamicChildNode.
            CreateChildConnection(AFPositionList);

            CanDoWellPlateScreening = CreateConnectedEntry<bool>("CanDoWellPlateScreening", false);
            CurrentStep = CreateConnectedEntry<int>("CurrentStep", 0);
            IsWellPlateScreeningActive = CreateConnectedEntry<bool>("IsWellPlateScreeningActive", false);
            CanDoStepAlign = CreateConnectedEntry<bool>("CanDoStepAlign", false);
            CanDoStepIdentifyZLevel = CreateConnectedEntry<bool>("CanDoStepIdentifyZLevel", false);
            CanDoStepAcquire = CreateConnectedEntry<bool>("CanDoStepAcquire", false);
            CanDoStepPostProcess = CreateConnectedEntry<bool>("CanDoStepPostProcess", false);
            DiameterOfInterest = CreateConnectedEntry<double>("DiameterOfInterest", 0.0);
            // Units and the matrix size are strings. The defaults are "µm" for both the diameter
            // and the autofocus range, and "1x1" for the tile scan matrix, so none of them starts
            // empty.
            UnitDiameterOfInterest = CreateConnectedEntry<string>("UnitDiameterOfInterest", "µm");
            SizeOfTileScanMatrix = CreateConnectedEntry<string>("SizeOfTileScanMatrix", "1x1");
            AutofocusRange = CreateConnectedEntry<double>("AutofocusRange", 0);
            UnitAutofocusRange = CreateConnectedEntry<string>("UnitAutofocusRange", "µm");
            // Starts at 1 rather than 0, unlike the other numeric entries here.
            AutofocusStackSectionCount = CreateConnectedEntry<int>("AutofocusStackSectionCount", 1);
            AutofocusTechnique = CreateConnectedEntry<int>("AutofocusTechnique", 0);
            // The navigation distances all start at 0.0.
            MatrixDistanceX = CreateConnectedEntry<double>("MatrixDistanceX", 0.0);
            MatrixDistanceY = CreateConnectedEntry<double>("MatrixDistanceY", 0.0);
            ElementDistanceX = CreateConnectedEntry<double>("ElementDistanceX", 0.0);
            ElementDistanceY = CreateConnectedEntry<double>("ElementDistanceY", 0.0);
            CanMoveToNextPosition = CreateConnectedEntry<bool>("CanMoveToNextPosition", false);
        }
    }
	#endregion

}
