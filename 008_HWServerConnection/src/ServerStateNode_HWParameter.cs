/*
 * Groups confocal hardware settings under a node named "HWParameter": pinhole, scan rotation, X
 * phase, shutters, multifunction port, PMT noise reduction, trigger, SMD phase and automatic
 * selection switches, each as a named entry. Most settings come as a writable value paired with
 * read-only capability flags, limits and units. The constructor first creates every entry with a
 * start value, then creates sixteen child nodes for lens and filter wheels, beam splitters, STED
 * parts and attenuators, connecting each right after creating it. ServerStateNode_Confocal creates
 * this node and connects it as one of its children.
 */
using System;
using SoftwarePatterns;

namespace HWServerConnection
{
    /// <summary>
    /// Class that stores some of the HW parameter, like Pinhole, ...
    /// </summary>
    public class ServerStateNode_HWParameter : ServerStateNode
    {
        #region Class members

        /// <summary>
        /// Name of this node
        /// </summary>
        public static string StaticNodeName
        {
            get
            {
                // Passed to the base constructor as this node's name.
                return ("HWParameter");
            }
        }


        #region Subject entries
        /// <summary>
        /// Pinhole and Limitations
        /// </summary>
        public ITSubjectEntryReadOnly<bool> CanDoPinhole;
        /// <summary>
        /// The pinhole exists twice: Pinhole with PinholeMin and PinholeMax, and PinholeAU with its
        /// own AU range; both values are writable, the limits read-only.
        /// </summary>
        public ITSubjectEntry<double> Pinhole;
        public ITSubjectEntryReadOnly<double> PinholeMin;
        public ITSubjectEntryReadOnly<double> PinholeMax;
        public ITSubjectEntry<double> PinholeAU;
        public ITSubjectEntryReadOnly<double> PinholeAUMin;
        public ITSubjectEntryReadOnly<double> PinholeAUMax;
        /// <summary>
        /// Writable like Pinhole and PinholeAU, so the unit can be changed as well as the value.
        /// </summary>
        public ITSubjectEntry<int> PinholeUnit; // EPinholeUnit the pinhole is given in

        /// <summary>
        /// ScanRotationAngle
        /// </summary>
        public ITSubjectEntryReadOnly<bool> CanDoRotationAngle;
        /// <summary>
        /// Only the angle itself is writable; its range and unit string are read-only, and
        /// CanDoRotationAngle tells whether rotation is offered.
        /// </summary>
        public ITSubjectEntry<double> ScanRotationAngle;
        public ITSubjectEntryReadOnly<double> ScanRotationAngleMin;
        public ITSubjectEntryReadOnly<double> ScanRotationAngleMax;
        public ITSubjectEntryReadOnly<string> ScanRotationAngleUnit;

        /// <summary>
        /// PhaseX and Limitations
        /// </summary>
        public ITSubjectEntryReadOnly<bool> CanDoPhaseX;
        /// <summary>
        /// Same layout as the rotation angle: a writable value with a read-only min, max and unit
        /// string.
        /// </summary>
        public ITSubjectEntry<double> PhaseX;
        public ITSubjectEntryReadOnly<double> PhaseXMin;
        public ITSubjectEntryReadOnly<double> PhaseXMax;
        public ITSubjectEntryReadOnly<string> PhaseXUnit;

        /// <summary>
        /// Which Shutter ist open and which could be closed.
        /// </summary>
        public ITSubjectEntry<bool> IsUVShutterActive;
        /// <summary>
        /// Shutters follow an IsXActive and CanDoX pattern: the active flag is writable, the CanDo
        /// flag read-only.
        /// </summary>
        public ITSubjectEntry<bool> IsUV405ShutterActive;
        public ITSubjectEntryReadOnly<bool> CanDoUVShutter;
        public ITSubjectEntryReadOnly<bool> CanDoUV405Shutter;

        /// <summary>
        /// Which Shutter ist open and which could be closed.
        /// </summary>
        public ITSubjectEntry<bool> IsVisibleShutterActive;
        /// <summary>
        /// Visible, MP, MP2, chaser, supercontinuum and pulsed 635 shutters each have one active
        /// flag and one CanDo flag.
        /// </summary>
        public ITSubjectEntryReadOnly<bool> CanDoVisibleShutter;
        public ITSubjectEntry<bool> IsMPShutterActive;
        public ITSubjectEntryReadOnly<bool> CanDoMPShutter;
        public ITSubjectEntryReadOnly<bool> CanDoMP2Shutter;
        public ITSubjectEntry<bool> IsMP2ShutterActive;
        public ITSubjectEntry<bool> IsChaserUVShutterActive;
        public ITSubjectEntryReadOnly<bool> CanDoChaserUVShutter;
        public ITSubjectEntry<bool> IsChaserVisibleShutterActive;
        public ITSubjectEntryReadOnly<bool> CanDoChaserVisibleShutter;
        public ITSubjectEntry<bool> IsSupercontinuumVisibleShutterActive;
        public ITSubjectEntryReadOnly<bool> CanDoSupercontinuumVisibleShutter;
        public ITSubjectEntry<bool> IsPulsed635VisibleShutterActive;
        public ITSubjectEntryReadOnly<bool> CanDoPulsed635VisibleShutter;
        public ITSubjectEntryReadOnly<bool> IsHWSuperContinuumInfoActive;

        /// <summary>
        /// Multifunction Port
        /// </summary>
        public ITSubjectEntryReadOnly<bool> CanDoMultiFunctionPort;
        /// <summary>
        /// Only the current position is writable; MultiFunctionPortMinPos and
        /// MultiFunctionPortMaxPos give its range and MultiFunctionPortNameList holds the names.
        /// </summary>
        public ITSubjectEntry<int> CurrentMultiFunctionPortPos;
        public ITSubjectEntryReadOnly<int> MultiFunctionPortMinPos;
        public ITSubjectEntryReadOnly<int> MultiFunctionPortMaxPos;
        /// <summary>
        /// Declared as System.Array, so the entry does not fix the element type; the constructor
        /// seeds it with a string array.
        /// </summary>
        public ITSubjectEntryReadOnly<System.Array> MultiFunctionPortNameList;
        //the following belongs to the detectors

        /// <summary>
        /// PMTNoiseReductionMode
        /// </summary>
        public ITSubjectEntry<int> PMTNoiseReductionMode;

        /// <summary>
        /// trigger
        /// </summary>
        public ITSubjectEntryReadOnly<int> CanDoTriggerIn;
        /// <summary>
        /// CanDoTriggerIn and CanDoTriggerOut are ints, not bools; TriggerInArray and
        /// TriggerOutArray are read-only arrays, and SetTriggerIn and SetTriggerOut are the
        /// writable choices.
        /// </summary>
        public ITSubjectEntryReadOnly<int> CanDoTriggerOut;
        public ITSubjectEntryReadOnly<System.Array> TriggerInArray;
        public ITSubjectEntryReadOnly<System.Array> TriggerOutArray;
        public ITSubjectEntry<int> SetTriggerIn;
        public ITSubjectEntry<int> SetTriggerOut;

        /// <summary>
        /// Phase of the SMD (FLIM) detection and its limits
        /// </summary>
        public ITSubjectEntryReadOnly<bool> CanDoPhaseSMD;
        /// <summary>
        /// Same value, min, max and unit layout as PhaseX, for the SMD detection phase.
        /// </summary>
        public ITSubjectEntry<double> PhaseSMD;
        public ITSubjectEntryReadOnly<double> PhaseSMDMin;
        public ITSubjectEntryReadOnly<double> PhaseSMDMax;
        public ITSubjectEntryReadOnly<string> PhaseSMDUnit;

        /// <summary>
        /// Whether the server chooses the beam splitter, the notch filters and the STED beam
        /// slider by itself; NotchFilterSettingsValidation tells what is wrong with the notch
        /// filter settings (0 nothing).
        /// </summary>
        public ITSubjectEntry<bool> IsBeamSplitterSelectionActive;
        /// <summary>
        /// Writable switch, unlike NotchFilterSettingsValidation, which is read-only.
        /// </summary>
        public ITSubjectEntry<bool> IsNotchFilterAutoSelectionEnabled;
        public ITSubjectEntryReadOnly<int> NotchFilterSettingsValidation;
        public ITSubjectEntry<bool> IsSTEDBeamSliderAutoSelectionEnabled;

        #endregion // Subject entries

        #region Child entries

        /// <summary>
        /// UV lens wheel
        /// </summary>
        public ServerStateNode_UVLensWheel UVLensWheel;
        /// <summary>
        /// Each child has its own node type, except AttenuationMP and AttenuationMP2, which share
        /// ServerStateNode_AttenuationMP.
        /// </summary>
        public ServerStateNode_ExternalDetectionFW ExDetFW;
        public ServerStateNode_FcsFW FcsFW;
        public ServerStateNode_PolarizationFW PolFW;
        public ServerStateNode_ExcitationBeamSplitterFW ExcitationBeamSplitterFW;
        public ServerStateNode_ExcitationBeamSplitterMP ExcitationBeamSplitterMP;
        public ServerStateNode_ExcitationBeamSplitterMP2 ExcitationBeamSplitterMP2;
        public ServerStateNode_ExcitationFilter405 ExcitationFilter405;
        public ServerStateNode_ExcitationFilterUV ExcitationFilterUV;
        public ServerStateNode_STEDIncoupling STEDIncoupling;
        public ServerStateNode_SimpleBeamExpander SimpleBeamExpander;
        public ServerStateNode_NotchFilterWheel2 NotchFilterWheel2;
        public ServerStateNode_STEDBeamSlider STEDBeamSlider;
        public ServerStateNode_STEDBeamSelection STEDBeamSelection;
        public ServerStateNode_AttenuationMP AttenuationMP;
        public ServerStateNode_AttenuationMP AttenuationMP2;
        #endregion // Child entries
        #endregion // class members

        #region Constructor

        /// <summary>
        /// Only Constructor, feeds the SubjectEntries.
        /// </summary>
        public ServerStateNode_HWParameter() :
            base(StaticNodeName)
        {
            #region Subject initializers
            // The pinhole value and both of its ranges start at zero, its unit at 0 (micrometers).
            // Until the server reports values, the minimum equals the maximum.
            CanDoPinhole = CreateConnectedEntry<bool>("CanDoPinhole", false);
            // Pinhole and PinholeAU are created independently; nothing in this node converts one
            // into the other.
            Pinhole = CreateConnectedEntry<double>("Pinhole", 0.0);
            PinholeMin = CreateConnectedEntry<double>("PinholeMin", 0.0);
            PinholeMax = CreateConnectedEntry<double>("PinholeMax", 0.0);
            PinholeAU = CreateConnectedEntry<double>("PinholeAU", 0.0);
            PinholeAUMin = CreateConnectedEntry<double>("PinholeAUMin", 0.0);
            PinholeAUMax = CreateConnectedEntry<double>("PinholeAUMax", 0.0);
            PinholeUnit = CreateConnectedEntry<int>("PinholeUnit", 0);

            // Rotation angle, X phase and SMD phase all start at 0.0 with a zero range and an
            // empty unit string, and their CanDo flags start false.
            CanDoRotationAngle = CreateConnectedEntry<bool>("CanDoRotationAngle", false);
            ScanRotationAngle = CreateConnectedEntry<double>("ScanRotationAngle", 0.0); ;
            ScanRotationAngleMin = CreateConnectedEntry<double>("ScanRotationAngleMin", 0.0);
            ScanRotationAngleMax = CreateConnectedEntry<double>("ScanRotationAngleMax", 0.0);
            ScanRotationAngleUnit = CreateConnectedEntry<string>("ScanRotationAngleUnit", "");

            CanDoPhaseX = CreateConnectedEntry<bool>("CanDoPhaseX", false);
            PhaseX = CreateConnectedEntry<double>("PhaseX", 0.0);
            PhaseXMin = CreateConnectedEntry<double>("PhaseXMin", 0.0);
            PhaseXMax = CreateConnectedEntry<double>("PhaseXMax", 0.0);
            PhaseXUnit = CreateConnectedEntry<string>("PhaseXUnit", "");

            // Every shutter flag starts false except CanDoMP2Shutter.
            IsUVShutterActive = CreateConnectedEntry<bool>("IsUVShutterActive", false);
            CanDoUVShutter = CreateConnectedEntry<bool>("CanDoUVShutter", false);
            IsUV405ShutterActive = CreateConnectedEntry<bool>("IsUV405ShutterActive", false);
            CanDoUV405Shutter = CreateConnectedEntry<bool>("CanDoUV405Shutter", false);
            IsVisibleShutterActive = CreateConnectedEntry<bool>("IsVisibleShutterActive", false);
            CanDoVisibleShutter = CreateConnectedEntry<bool>("CanDoVisibleShutter", false);
            IsMPShutterActive = CreateConnectedEntry<bool>("IsMPShutterActive", false);
            CanDoMPShutter = CreateConnectedEntry<bool>("CanDoMPShutter", false);
            // Starts true, so before any update the MP2 shutter is the only shutter reported as
            // possible.
            CanDoMP2Shutter = CreateConnectedEntry<bool>("CanDoMP2Shutter", true);
            IsMP2ShutterActive = CreateConnectedEntry<bool>("IsMP2ShutterActive", false);
            IsChaserUVShutterActive = CreateConnectedEntry<bool>("IsChaserUVShutterActive", false);
            CanDoChaserUVShutter = CreateConnectedEntry<bool>("CanDoChaserUVShutter", false);
            IsChaserVisibleShutterActive = CreateConnectedEntry<bool>("IsChaserVisibleShutterActive", false);
            CanDoChaserVisibleShutter = CreateConnectedEntry<bool>("CanDoChaserVisibleShutter", false);
            IsSupercontinuumVisibleShutterActive = CreateConnectedEntry<bool>("IsSupercontinuumVisibleShutterActive", false);
            CanDoSupercontinuumVisibleShutter = CreateConnectedEntry<bool>("CanDoSupercontinuumVisibleShutter", false);
            IsPulsed635VisibleShutterActive = CreateConnectedEntry<bool>("IsPulsed635VisibleShutterActive", false);
            CanDoPulsed635VisibleShutter = CreateConnectedEntry<bool>("CanDoPulsed635VisibleShutter", false);
            // Starts true like CanDoMP2Shutter, and it has no CanDo partner.
            IsHWSuperContinuumInfoActive = CreateConnectedEntry<bool>("IsHWSuperContinuumInfoActive", true);

            CanDoMultiFunctionPort = CreateConnectedEntry<bool>("CanDoMultiFunctionPort", false);
            // Position, min and max all start at 0, a range of one position.
            CurrentMultiFunctionPortPos = CreateConnectedEntry<int>("CurrentMultiFunctionPortPos", 0);
            MultiFunctionPortMinPos = CreateConnectedEntry<int>("MultiFunctionPortMinPos", 0);
            MultiFunctionPortMaxPos = CreateConnectedEntry<int>("MultiFunctionPortMaxPos", 0);
            // Array.CreateInstance gives a one-element string array whose only element is null,
            // not an empty array, so a reader sees one unnamed entry.
            Array multiFunctionPortArray = Array.CreateInstance(typeof(string), 1);
            // The array from the line above becomes the start value of the read-only name list.
            MultiFunctionPortNameList = CreateConnectedEntry<System.Array>("MultiFunctionPortNameList", multiFunctionPortArray);

            // The entry holds an int, so the ServerDefines enum value is cast; a value read back
            // must be cast again to compare with the enum.
            PMTNoiseReductionMode = CreateConnectedEntry<int>("PMTNoiseReductionMode", (int)ServerDefines.PmtNoiseReductionMode.NOISE_REDUCTION_OFF);

            // Trigger capabilities and set values start at TRIGGER_NONE, taken from TriggerInList
            // for the in-side and TriggerOutList for the out-side, cast to int.
            CanDoTriggerIn = CreateConnectedEntry<int>("CanDoTriggerIn", (int)ServerDefines.TriggerInList.TRIGGER_NONE);
            CanDoTriggerOut = CreateConnectedEntry<int>("CanDoTriggerOut", (int)ServerDefines.TriggerOutList.TRIGGER_NONE);
            // Both are one-element Int32 arrays holding 0, the default value CreateInstance fills
            // in.
            Array triggerInArray = Array.CreateInstance(typeof(Int32), 1);
            Array triggerOutArray = Array.CreateInstance(typeof(Int32), 1);
            TriggerInArray = CreateConnectedEntry<System.Array>("TriggerInArray", triggerInArray);
            TriggerOutArray = CreateConnectedEntry<System.Array>("TriggerOutArray", triggerOutArray);
            SetTriggerIn = CreateConnectedEntry<int>("SetTriggerIn", (int)ServerDefines.TriggerInList.TRIGGER_NONE);
            SetTriggerOut = CreateConnectedEntry<int>("SetTriggerOut", (int)ServerDefines.TriggerOutList.TRIGGER_NONE); 

            CanDoPhaseSMD = CreateConnectedEntry<bool>("CanDoPhaseSMD", false);
            PhaseSMD = CreateConnectedEntry<double>("PhaseSMD", 0.0);
            PhaseSMDMin = CreateConnectedEntry<double>("PhaseSMDMin", 0.0);
            PhaseSMDMax = CreateConnectedEntry<double>("PhaseSMDMax", 0.0);
            PhaseSMDUnit = CreateConnectedEntry<string>("PhaseSMDUnit", "");

            // All three automatic selection switches start off, and the notch filter validation
            // starts at 0.
            IsBeamSplitterSelectionActive = CreateConnectedEntry<bool>("IsBeamSplitterSelectionActive", false);
            IsNotchFilterAutoSelectionEnabled = CreateConnectedEntry<bool>("IsNotchFilterAutoSelectionEnabled", false);
            NotchFilterSettingsValidation = CreateConnectedEntry<int>("NotchFilterSettingsValidation", 0);
            IsSTEDBeamSliderAutoSelectionEnabled = CreateConnectedEntry<bool>("IsSTEDBeamSliderAutoSelectionEnabled", false);
            #endregion // Subject initializers
            #region Child node initializers

            // Each child is created and connected at once, so the public field and the connected
            // child are the same instance.
            UVLensWheel = new ServerStateNode_UVLensWheel();
            CreateChildConnection(UVLensWheel);

            ExDetFW = new ServerStateNode_ExternalDetectionFW();
            CreateChildConnection(ExDetFW);
            FcsFW = new ServerStateNode_FcsFW();
            CreateChildConnection(FcsFW);
            PolFW = new ServerStateNode_PolarizationFW();
            CreateChildConnection(PolFW);
            ExcitationBeamSplitterFW = new ServerStateNode_ExcitationBeamSplitterFW();
            CreateChildConnection(ExcitationBeamSplitterFW);
            ExcitationBeamSplitterMP = new ServerStateNode_ExcitationBeamSplitterMP();
            CreateChildConnection(ExcitationBeamSplitterMP);
            ExcitationBeamSplitterMP2 = new ServerStateNode_ExcitationBeamSplitterMP2();
            CreateChildConnection(ExcitationBeamSplitterMP2);
            // ExcitationFilterUV is connected before ExcitationFilter405, the reverse of their
            // declaration order.
            ExcitationFilterUV = new ServerStateNode_ExcitationFilterUV();
            CreateChildConnection(ExcitationFilterUV);
            ExcitationFilter405 = new ServerStateNode_ExcitationFilter405();
            CreateChildConnection(ExcitationFilter405);
            STEDIncoupling = new ServerStateNode_STEDIncoupling();
            CreateChildConnection(STEDIncoupling);
            SimpleBeamExpander = new ServerStateNode_SimpleBeamExpander();
            CreateChildConnection(SimpleBeamExpander);
            NotchFilterWheel2 = new ServerStateNode_NotchFilterWheel2();
            CreateChildConnection(NotchFilterWheel2);
            STEDBeamSlider = new ServerStateNode_STEDBeamSlider();
            CreateChildConnection(STEDBeamSlider);
            STEDBeamSelection = new ServerStateNode_STEDBeamSelection();
            CreateChildConnection(STEDBeamSelection);
            AttenuationMP = new ServerStateNode_AttenuationMP();
            CreateChildConnection(AttenuationMP);
            // The only child built with a name argument; AttenuationMP above uses the
            // parameterless constructor of the same type.
            AttenuationMP2 = new ServerStateNode_AttenuationMP("AttenuationMP2");
            CreateChildConnection(AttenuationMP2);
            #endregion // Child node initializers
        }
        #endregion // Constructor
    }
}
