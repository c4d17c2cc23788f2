using System;
using System.Collections.Generic;
using SoftwarePatterns;

namespace HWServerConnection
{
    /// <summary>
    /// Container of sub node for confocal.
    /// </summary>
    public class ServerStateNode_Confocal : ServerStateNode
    {
        #region Class members

        /// <summary>
        /// Name of this node
        /// </summary>
        public static string StaticNodeName
        {
            get
            {
                // Fixed name under which this node is registered with its parent, passed to the
                // base constructor. Renaming it changes the node path.
                return ("Confocal");
            }
        }

        #region Subject entries

        /// <summary>
        /// Contains the information whether the system can do confocal. 
        /// </summary>
        public ITSubjectEntryReadOnly<bool> CanDoConfocal;
        /// <summary>
        /// Contains the information whether the system use a resonant confocal scanner
        /// </summary>
        public ITSubjectEntryReadOnly<bool> IsResonantConfocalScanner;

        #endregion //Subject entries

        #region Subnode entries

        /// <summary>
        /// Contains all informations for the available (confocal) lasers and their possible intensities etc.
        /// </summary>
        public ServerStateNode_AOTFList AOTFList;

        /// <summary>
        /// Contains all informations for the available (confocal) detection lines.
        /// </summary>
        public ServerStateNode_AOBSList AOBSList;

        /// <summary>
        /// Contains all informations for the available detectors.
        /// </summary>
        public ServerStateNode_DetectorList DetectorList;

        /// <summary>
        /// Contains all informations about the scan parameters.
        /// </summary>
        public ServerStateNode_ScanningParameter ScanningParameter;

        /// <summary>
        /// Contains some informations about the "hardware".
        /// </summary>
        public ServerStateNode_HWParameter HWParameter;

        /// <summary>
        /// Contains entries like Shutter.
        /// </summary>
        public ServerStateNode_PanelBoxList PanelBox;

        /// <summary>
        /// Some information about spectrum analyser
        /// </summary>
        public ServerStateNode_EMSpectrumAnalyser SpectrumAnalyser;

        /// <summary>
        /// Some informations about regional overlay points and size.
        /// </summary>
        public ServerStateNode_ROIScan ROIScan;

        /// <summary>
        /// Some Informations for the ZoomIn mode.
        /// </summary>
        public ServerStateNode_ZoomIn ZoomIn;

        /// <summary>
        /// Contains all informations for the switching of lasers and their assigment on lines.
        /// </summary>
        public ServerStateNode_LaserList LaserList;

        /// <summary>
        /// Contains all informations for the available (confocal) laser lines.
        /// </summary>
        public ServerStateNode_LambdaDefinition Lambda;

        /// <summary>
        /// Contains all informations for the available (confocal) excitation laser lines.
        /// </summary>
        public ServerStateNode_LambdaExcitationDefinition LambdaExcitation;

        /// <summary>
        /// Stack intensity compensation
        /// </summary>
        public ServerStateNode_StackIntensityCompensation StackIntensityCompensation;

        /// <summary>
        /// Does the Confocal do support the use of the YLineSelection.
        /// </summary>
        public ServerStateNode_YLineSelection YLineSelection;

        /// <summary>
        /// Confocal has a STED definition
        /// </summary>
        public ServerStateNode_STEDDefinition STEDDefinition;

        /// <summary>
        /// Single Configuration for the trigger.
        /// </summary>
        public ServerStateNode_TriggerConf TriggerConfiguration;
        public ServerStateNode_Trigger TriggerValue;

        /// <summary>
        /// Configuration for the data aquisition cards
        /// </summary>
        public ServerStateNode_DAQConfiguration DAQConfiguration;
        public ServerStateNode_DAQChannel DAQChannel;

        /// <summary>
        /// Container node for BeamAlignmentUnit nodes
        /// </summary>
        public ServerStateNode_BeamAlignmentUnitList BeamAlignmentUnitList;

        /// <summary>
        /// The shutters of the beam path
        /// </summary>
        public ServerStateNode_ShutterList ShutterList;

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Only Constructor, feeds the SubjectEntries.
        /// </summary>
        public ServerStateNode_Confocal() :
            base(StaticNodeName)
        {
            // The second argument is the initial value of each entry. CanDoConfocal starts as
            // true, while the resonant scanner flag starts as false.
            CanDoConfocal = CreateConnectedEntry<bool>("CanDoConfocal", true);
            IsResonantConfocalScanner = CreateConnectedEntry<bool>("IsResonantConfocalScanner", false);

            // Each child node is assigned to its field first and then connected, so the public
            // field and the connected child are the same instance.
            AOTFList = new ServerStateNode_AOTFList();
            CreateChildConnection(AOTFList);

            AOBSList = new ServerStateNode_AOBSList();
            CreateChildConnection(AOBSList);

            DetectorList = new ServerStateNode_DetectorList();
            CreateChildConnection(DetectorList);

            // Scan settings and hardware parameters are child nodes with their own entries,
            // reached through this node's fields.
            ScanningParameter = new ServerStateNode_ScanningParameter();
            CreateChildConnection(ScanningParameter);
            HWParameter = new ServerStateNode_HWParameter();
            CreateChildConnection(HWParameter);
            PanelBox = new ServerStateNode_PanelBoxList();
            CreateChildConnection(PanelBox);
            SpectrumAnalyser = new ServerStateNode_EMSpectrumAnalyser();
            CreateChildConnection(SpectrumAnalyser);

            ROIScan = new ServerStateNode_ROIScan();
            CreateChildConnection(ROIScan);
            ZoomIn = new ServerStateNode_ZoomIn();
            CreateChildConnection(ZoomIn);
            LaserList = new ServerStateNode_LaserList();
            CreateChildConnection(LaserList);
            Lambda = new ServerStateNode_LambdaDefinition();
            CreateChildConnection(Lambda);
            LambdaExcitation = new ServerStateNode_LambdaExcitationDefinition();
            CreateChildConnection(LambdaExcitation);
            StackIntensityCompensation = new ServerStateNode_StackIntensityCompensation();
            CreateChildConnection(StackIntensityCompensation);
            YLineSelection = new ServerStateNode_YLineSelection();
            CreateChildConnection(YLineSelection);
            STEDDefinition = new ServerStateNode_STEDDefinition();
            CreateChildConnection(STEDDefinition);
            TriggerConfiguration = new ServerStateNode_TriggerConf();
            CreateChildConnection(TriggerConfiguration);
            DAQConfiguration = new ServerStateNode_DAQConfiguration();
            CreateChildConnection(DAQConfiguration);
            

            // The beam alignment unit list is connected last, after the DAQ configuration.
            BeamAlignmentUnitList = new ServerStateNode_BeamAlignmentUnitList();
            CreateChildConnection(BeamAlignmentUnitList);
            ShutterList = new ServerStateNode_ShutterList();
            CreateChildConnection(ShutterList);
        }
        #endregion
    }
}
