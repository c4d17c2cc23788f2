/*
 * Mirrors the FRAP_XT state as one node that holds a child list of definition steps and a set of
 * connected entries. The CanDo flags, CurrentFRAPStep and UseBleachPointInsteadOfROI are exposed
 * read-only. The four Is...Enabled switches are writable, so a client reads what is possible and
 * sets only those switches.
 */
using SoftwarePatterns;

namespace HWServerConnection
{
    public class ServerStateNode_FRAP_XT : ServerStateNode
    {
        public ITSubjectEntry<bool> IsFlyModeEnabled;
        public ITSubjectEntryReadOnly<bool> CanDoFlyMode;
        
        public ITSubjectEntryReadOnly<bool> CanDoZoomIn;
        public ITSubjectEntry<bool> IsZoomInEnabled;
        
        public ITSubjectEntryReadOnly<bool> CanDoChangeFormat;
        public ITSubjectEntry<bool> IsChangeFormatEnabled;
        
        public ITSubjectEntryReadOnly<bool> CanDoSetBackGrd1ChnToZero;
        public ITSubjectEntry<bool> IsSetBackGrd1ChnToZeroEnabled;
        
        /// <summary>
        /// CurrentFRAPStep is an int with default 0 and is read-only here, so it cannot be changed
        /// through this node.
        /// </summary>
        public ITSubjectEntryReadOnly<int> CurrentFRAPStep;

        public ITSubjectEntryReadOnly<bool> UseBleachPointInsteadOfROI;
        public ITSubjectEntryReadOnly<bool> CanDoUseBleachPointInsteadOfROI;


        /// <summary>
        /// There is one availability flag for each step kind: pre/post, bleach, time and
        /// evaluation.
        /// </summary>
        public ITSubjectEntryReadOnly<bool> CanDoFRAPStepPrePost;
        public ITSubjectEntryReadOnly<bool> CanDoFRAPStepBleach;
        public ITSubjectEntryReadOnly<bool> CanDoFRAPStepTime;
        public ITSubjectEntryReadOnly<bool> CanDoFRAPStepEvaluation;

        public ITSubjectEntryReadOnly<bool> CanDoFRAP_XT;

        /// <summary>
        /// Child node holding the dynamic list of DefinitionStepXT steps; it is created and
        /// connected in the constructor.
        /// </summary>
        public ServerStateNode_DefinitionStepXTList DefinitionStepList;

        

        public static string StaticNodeName
        {
            get { return "FRAP_XT"; }
        }

        #region Constructors
        public ServerStateNode_FRAP_XT()
            : base(StaticNodeName)
        {
            // The step list is built and connected as a child before any entry is created.
            DefinitionStepList = new ServerStateNode_DefinitionStepXTList();
            CreateChildConnection(DefinitionStepList);

            //create entries
            IsFlyModeEnabled = CreateConnectedEntry<bool>("IsFlyModeEnabled", false);
            // Each string is the entry name on the server side and matches the field name. All
            // boolean entries start false and CurrentFRAPStep starts at 0.
            CanDoFlyMode = CreateConnectedEntry<bool>("CanDoFlyMode", false);

            CanDoZoomIn = CreateConnectedEntry<bool>("CanDoZoomIn", false);
            IsZoomInEnabled = CreateConnectedEntry<bool>("IsZoomInEnabled", false);
            
            CanDoChangeFormat = CreateConnectedEntry<bool>("CanDoChangeFormat", false);
            IsChangeFormatEnabled = CreateConnectedEntry<bool>("IsChangeFormatEnabled", false);
            
            CanDoSetBackGrd1ChnToZero = CreateConnectedEntry<bool>("CanDoSetBackGrd1ChnToZero", false);
            IsSetBackGrd1ChnToZeroEnabled = CreateConnectedEntry<bool>("IsSetBackGrd1ChnToZeroEnabled", false);

            UseBleachPointInsteadOfROI = CreateConnectedEntry<bool>("UseBleachPointInsteadOfROI", false);
            CanDoUseBleachPointInsteadOfROI = CreateConnectedEntry<bool>("CanDoUseBleachPointInsteadOfROI", false);

            CurrentFRAPStep = CreateConnectedEntry<int>("CurrentFRAPStep", 0);

            CanDoFRAPStepPrePost = CreateConnectedEntry<bool>("CanDoFRAPStepPrePost", false);
            CanDoFRAPStepBleach = CreateConnectedEntry<bool>("CanDoFRAPStepBleach", false);
            CanDoFRAPStepTime = CreateConnectedEntry<bool>("CanDoFRAPStepTime", false);
            CanDoFRAPStepEvaluation = CreateConnectedEntry<bool>("CanDoFRAPStepEvaluation", false);

            // The server-side entry name "CanDoFRAP_XT" must match the server.
            CanDoFRAP_XT = CreateConnectedEntry<bool>("CanDoFRAP_XT", false);


        }
        #endregion
    }
}
