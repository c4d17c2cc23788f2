// Stands in for the hardware server's application object (the TCS coclass of the COM server that
// drives the microscope). It answers the ITCS members the program uses, holds the node tree,
// takes the XML commands, reads hardware configurations from a calibration folder of its own and
// raises the server events through its connection point and its managed events.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Xml;
using BRABETIX;

namespace HWServer
{
    /// <summary>
    /// The stand-in server. ITCS members that the program never calls answer E_NOTIMPL, as a COM
    /// server does for what it does not implement.
    /// </summary>
    public class LCSServer : TCS, IConnectionPointContainer
    {
        #region Members
        private const int E_NOTIMPL = unchecked((int)0x80004001);
        private const int E_FAIL = unchecked((int)0x80004005);
        private const int CONNECT_E_NOCONNECTION = unchecked((int)0x80040200);

        private ServerNodeTree m_Nodes;
        private ConnectionPoint m_ConnectionPoint;
        private Scan m_Scan;
        private Scanner m_Scanner;
        private Modes m_Modes;
        private string m_Path;
        private string m_LastError = "";
        private int m_Visible = 0;
        private string m_LoadedConfiguration = "";
        private string m_LoadedMicroscope = "";
        private Acquisition m_Acquisition;
        private Settings m_Settings;
        #endregion

        #region Construction
        /// <summary>
        /// The server's program folder is HWServer/bin/ beside this assembly (where it was built
        /// to, not a shadow copy); its calibration folder HWServer/Calibration Data lies one up
        /// from there, as the callers expect.
        /// </summary>
        public LCSServer()
        {
            string Folder = System.IO.Path.GetDirectoryName(new Uri(typeof(LCSServer).Assembly.CodeBase).LocalPath);
            m_Path = System.IO.Path.Combine(System.IO.Path.Combine(Folder, "HWServer"), "bin") + System.IO.Path.DirectorySeparatorChar;

            XmlDocument Description = new XmlDocument();
            Description.XmlResolver = null;
            using (Stream Resource = typeof(LCSServer).Assembly.GetManifestResourceStream("HWServer.ServerNodes.xml"))
            {
                Description.Load(Resource);
            }
            m_Nodes = new ServerNodeTree(this, Description);
            m_Acquisition = new Acquisition(m_Nodes);
            m_ConnectionPoint = new ConnectionPoint(this);
            m_Scan = new Scan(this, m_Nodes);
            m_Scanner = new Scanner(this, m_Nodes);
            m_Modes = new Modes(m_Nodes);
            m_Settings = new Settings(this, m_Nodes, System.IO.Path.Combine(Folder, "HWServer"));
        }
        #endregion

        #region ITCS
        public string Path
        {
            get { return m_Path; }
        }

        public int Visible
        {
            get { return m_Visible; }
            set { m_Visible = value; }
        }

        public string LastError
        {
            get { return m_LastError; }
        }

        /// <summary>
        /// The stand-in lives in the client's process, started by it.
        /// </summary>
        public bool RunsStandalone
        {
            get { return false; }
        }

        public ServerNodes ServerNodes
        {
            get { return m_Nodes; }
        }

        public BRABETIX.Scanner Scanner
        {
            get { return m_Scanner; }
        }

        /// <summary>
        /// Takes any XML command. AcquireControl drives the scan (and enters or leaves the well plate
        /// screening), ATL and FCS switch the modes and wizard steps, SettingsManagement and the ATL
        /// block file commands save and load settings and panel box templates, ForceUIUpdate counts the
        /// root's ForceUIUpdate node up; every other command is taken without effect. Text that is
        /// no XML is refused in LastError only, as the server drops what it cannot read.
        /// </summary>
        public void SendCommand(string XMLDescription)
        {
            XmlDocument Command = new XmlDocument();
            Command.XmlResolver = null;
            try
            {
                Command.LoadXml(XMLDescription);
            }
            catch (XmlException ex)
            {
                SetLastError("Command is no XML: " + ex.Message);
                return;
            }
            XmlElement Root = Command.DocumentElement;
            if (m_Acquisition.Command(Root) || m_Settings.Command(Root))
            {
                return;
            }
            switch (Root.Name)
            {
                case "AcquireControl":
                    uint ParentID;
                    uint.TryParse(Root.GetAttribute("DCParentElementID"), NumberStyles.None, CultureInfo.InvariantCulture, out ParentID);
                    if (!m_Modes.AcquireControl(Root.GetAttribute("Command")))
                    {
                        m_Scan.Control(Root.GetAttribute("Command"), (int)ParentID);
                    }
                    break;
                case "ATL":
                    m_Modes.ATL(Root);
                    break;
                case "FCS":
                    m_Modes.FCS(Root);
                    break;
                case "ForceUIUpdate":
                    m_Nodes.SetValue("ForceUIUpdate", (uint)m_Nodes.GetValue("ForceUIUpdate") + 1);
                    break;
            }
        }

        /// <summary>
        /// Reads a configuration of the calibration folder. pResonant gets two bits each for
        /// resonant scanner, STED and AFC (1 built in, 2 may be switched on); pMicArray a 2 x n
        /// array of stand names and 1 for the active stand, 0 for the others.
        /// </summary>
        public void CheckHWConfig(string sConfigFileName, out int pResonant, out object pMicArray)
        {
            XmlElement Config = ReadHWConfig(sConfigFileName);
            pResonant = (Option(Config, "Resonant") & 3)
                      | ((Option(Config, "STED") & 3) << 2)
                      | ((Option(Config, "AFC") & 3) << 4);

            XmlNodeList Microscopes = Config.SelectNodes("Microscope");
            object[,] List = new object[2, Microscopes.Count];
            for (int i = 0; i < Microscopes.Count; ++i)
            {
                XmlElement Microscope = (XmlElement)Microscopes[i];
                List[0, i] = Microscope.GetAttribute("Name");
                List[1, i] = (Microscope.GetAttribute("Active") == "1") ? 1 : 0;
            }
            pMicArray = List;
        }

        /// <summary>
        /// Loads a configuration of the calibration folder for one of its stands. Options the
        /// configuration lacks (nFlags 0x01 resonant, 0x02 STED, 0x08 AFC) and unknown stands are
        /// refused. The stand becomes the current one, STED can be done when the configuration has
        /// it built in or it is switched on, and the hardware the configuration lists (Value
        /// elements: node path and value, a list as Item elements) is set in the node tree.
        /// </summary>
        public void LoadHWConfig(string sConfigFileName, int nFlags, string sMicName)
        {
            XmlElement Config = ReadHWConfig(sConfigFileName);
            if ((nFlags & 0x01) != 0 && (Option(Config, "Resonant") & 2) == 0)
            {
                throw Failure(sConfigFileName + " cannot switch on the resonant scanner.");
            }
            if ((nFlags & 0x02) != 0 && (Option(Config, "STED") & 2) == 0)
            {
                throw Failure(sConfigFileName + " cannot switch on STED.");
            }
            if ((nFlags & 0x08) != 0 && (Option(Config, "AFC") & 2) == 0)
            {
                throw Failure(sConfigFileName + " cannot switch on AFC.");
            }
            bool bKnownStand = false;
            foreach (XmlElement Microscope in Config.SelectNodes("Microscope"))
            {
                bKnownStand |= (Microscope.GetAttribute("Name") == sMicName);
            }
            if (!bKnownStand)
            {
                throw Failure(sConfigFileName + " has no microscope stand " + sMicName + ".");
            }
            m_LoadedConfiguration = System.IO.Path.GetFileName(sConfigFileName);
            m_LoadedMicroscope = sMicName;
            m_Nodes.SetValue("Microscope/CurrentMicStandName", sMicName);
            m_Nodes.SetValue("Confocal/STEDDefinition/CanDoSTED", (Option(Config, "STED") & 1) != 0 || (nFlags & 0x02) != 0);
            foreach (XmlElement Value in Config.SelectNodes("Value"))
            {
                // A list is given as Item elements, as in the node tree.
                XmlNodeList Items = Value.SelectNodes("Item");
                Array List = (Items.Count > 0) ? Array.CreateInstance(((Array)m_Nodes.GetValue(Value.GetAttribute("Path"))).GetType().GetElementType(), Items.Count) : null;
                for (int i = 0; i < Items.Count; ++i)
                {
                    List.SetValue(Convert.ChangeType(Items[i].InnerText, List.GetType().GetElementType(), CultureInfo.InvariantCulture), i);
                }
                m_Nodes.SetValue(Value.GetAttribute("Path"), (object)List ?? Value.InnerText);
            }
            // A bleach point scan the configuration starts with has its set of points, as one
            // taken later; its λλ scan, its number of images.
            m_Acquisition.NodesChanged(new List<string> { "Confocal/ROIScan/EnableBleachScan", "Confocal/LambdaExcitationDefinition/StepCount" });
        }

        public void Initialize() { throw NotImplemented("Initialize"); }
        public void DeInitialize() { throw NotImplemented("DeInitialize"); }
        public void LoadInstrumentParameterSetting(string InstrumentParameterSettingName, EUserGroup UserGroup) { throw NotImplemented("LoadInstrumentParameterSetting"); }
        public void Beep() { throw NotImplemented("Beep"); }
        public void SaveInstrumentParameterSetting(string InstrumentParameterSettingName) { throw NotImplemented("SaveInstrumentParameterSetting"); }
        public void SaveInstrumentParameterSettingAsFile(string InstrumentParameterSettingName) { throw NotImplemented("SaveInstrumentParameterSettingAsFile"); }
        public void LoadInstrumentParameterSettingFromFile(string InstrumentParameterSettingName) { throw NotImplemented("LoadInstrumentParameterSettingFromFile"); }
        public void GetActualInstrumentParameterSettingName(out string InstrumentParameterSettingName, out EUserGroup UserGroup) { throw NotImplemented("GetActualInstrumentParameterSettingName"); }
        public string GetActualInstrumentParameterSettingFile() { throw NotImplemented("GetActualInstrumentParameterSettingFile"); }
        public void ShowHWTree(int newVal) { throw NotImplemented("ShowHWTree"); }
        #endregion

        #region Hardware configuration
        /// <summary>
        /// The configuration loaded last, as file name and stand; empty before LoadHWConfig.
        /// </summary>
        public string LoadedConfiguration
        {
            get { return m_LoadedConfiguration; }
        }

        public string LoadedMicroscope
        {
            get { return m_LoadedMicroscope; }
        }

        /// <summary>
        /// A bare name is looked up in the calibration folder; a missing or unreadable file is
        /// refused.
        /// </summary>
        private XmlElement ReadHWConfig(string sConfigFileName)
        {
            string FileName = System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(m_Path.TrimEnd(System.IO.Path.DirectorySeparatorChar)), "Calibration Data"), sConfigFileName ?? "");
            if (!File.Exists(FileName))
            {
                throw Failure("There is no hardware configuration " + sConfigFileName + ".");
            }
            XmlDocument Config = new XmlDocument();
            Config.XmlResolver = null;
            try
            {
                Config.Load(FileName);
            }
            catch (XmlException ex)
            {
                throw Failure(sConfigFileName + " cannot be read: " + ex.Message);
            }
            return Config.DocumentElement;
        }

        private static int Option(XmlElement Config, string Name)
        {
            int Value;
            int.TryParse(Config.GetAttribute(Name), NumberStyles.None, CultureInfo.InvariantCulture, out Value);
            return Value;
        }
        #endregion

        /// <summary>
        /// A client changed these leaves (paths); the server works out what follows from them.
        /// </summary>
        internal void NodesChanged(List<string> Paths)
        {
            m_Acquisition.NodesChanged(Paths);
            m_Settings.NodesChanged(Paths);
        }

        #region Errors
        internal void SetLastError(string Text)
        {
            m_LastError = Text;
        }

        private COMException Failure(string Text)
        {
            SetLastError(Text);
            return new COMException(Text, E_FAIL);
        }

        internal COMException NotImplemented(string Member)
        {
            SetLastError(Member + " is not part of the hardware server stand-in.");
            return new COMException(m_LastError, E_NOTIMPL);
        }
        #endregion

        #region IConnectionPointContainer
        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw NotImplemented("EnumConnectionPoints");
        }

        /// <summary>
        /// The only connection point is the one for _ITCSEvents.
        /// </summary>
        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            if (riid != typeof(_ITCSEvents).GUID)
            {
                throw new COMException("No connection point for " + riid + ".", CONNECT_E_NOCONNECTION);
            }
            ppCP = m_ConnectionPoint;
        }
        #endregion

        #region Events
        public event _ITCSEvents_OnPhaseEventHandler OnPhase;
        public event _ITCSEvents_OnDetectorVoltageEventHandler OnDetectorVoltage;
        public event _ITCSEvents_OnScanStateEventHandler OnScanState;
        public event _ITCSEvents_OnPanelBoxEventHandler OnPanelBox;
        public event _ITCSEvents_OnActorPosEventHandler OnActorPos;
        public event _ITCSEvents_OnZDriveEventHandler OnZDrive;
        public event _ITCSEvents_OnFrameReadyEventHandler OnFrameReady;
        public event _ITCSEvents_On4PIShutterEventHandler On4PIShutter;
        public event _ITCSEvents_OnGenericChangeMessageEventHandler OnGenericChangeMessage;
        public event _ITCSEvents_OnServerNodes_ValueChangesEventHandler OnServerNodes_ValueChanges;
        public event _ITCSEvents_OnRemoveNodesEventHandler OnRemoveNodes;
        public event _ITCSEvents_OnNewNodesEventHandler OnNewNodes;
        public event _ITCSEvents_OnSyncServerEventEventHandler OnSyncServerEvent;
        public event _ITCSEvents_OnAsyncServerEventsEventHandler OnAsyncServerEvents;
        public event _ITCSEvents_OnCheckClientAliveEventHandler OnCheckClientAlive;

        /// <summary>
        /// Each event goes to the advised sinks first, then to the managed handlers.
        /// </summary>
        internal void RaiseValueChanges(UDT_SERVERNODE_CHANGE[] Changes)
        {
            foreach (_ITCSEvents Sink in m_ConnectionPoint.Sinks)
            {
                Array SinkChanges = (Array)Changes.Clone();
                Sink.OnServerNodes_ValueChanges(ref SinkChanges);
            }
            _ITCSEvents_OnServerNodes_ValueChangesEventHandler Handler = OnServerNodes_ValueChanges;
            if (Handler != null)
            {
                Array HandlerChanges = (Array)Changes.Clone();
                Handler(ref HandlerChanges);
            }
        }

        /// <summary>
        /// Nodes the server added (bNew) or removed, by ID.
        /// </summary>
        internal void RaiseNodes(int[] IDs, bool bNew)
        {
            foreach (_ITCSEvents Sink in m_ConnectionPoint.Sinks)
            {
                Array SinkIDs = (Array)IDs.Clone();
                if (bNew)
                {
                    Sink.OnNewNodes(ref SinkIDs);
                }
                else
                {
                    Sink.OnRemoveNodes(ref SinkIDs);
                }
            }
            Array HandlerIDs = (Array)IDs.Clone();
            if (bNew && OnNewNodes != null)
            {
                OnNewNodes(ref HandlerIDs);
            }
            else if (!bNew && OnRemoveNodes != null)
            {
                OnRemoveNodes(ref HandlerIDs);
            }
        }

        internal void RaiseScanState(EScanState ScanState)
        {
            foreach (_ITCSEvents Sink in m_ConnectionPoint.Sinks)
            {
                Sink.OnScanState(ScanState);
            }
            _ITCSEvents_OnScanStateEventHandler Handler = OnScanState;
            if (Handler != null)
            {
                Handler(ScanState);
            }
        }

        internal void RaiseFrameReady(int Frame)
        {
            foreach (_ITCSEvents Sink in m_ConnectionPoint.Sinks)
            {
                Sink.OnFrameReady(Frame);
            }
            _ITCSEvents_OnFrameReadyEventHandler Handler = OnFrameReady;
            if (Handler != null)
            {
                Handler(Frame);
            }
        }

        /// <summary>
        /// A message the clients must answer; the first answer that is not 0 is returned.
        /// </summary>
        internal int RaiseSyncServerEvent(string XMLDescription)
        {
            int Result = 0;
            foreach (_ITCSEvents Sink in m_ConnectionPoint.Sinks)
            {
                int Answer = Sink.OnSyncServerEvent(XMLDescription);
                Result = (Result != 0) ? Result : Answer;
            }
            _ITCSEvents_OnSyncServerEventEventHandler Handler = OnSyncServerEvent;
            if (Handler != null)
            {
                int Answer = Handler(XMLDescription);
                Result = (Result != 0) ? Result : Answer;
            }
            return Result;
        }
        #endregion
    }
}
