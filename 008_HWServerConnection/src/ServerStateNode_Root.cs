/*
 * Top of the server state tree: a single node named "Root" that owns ten subsystem nodes and a
 * read-only uint entry, ForceUIUpdate, with default 0.
 */
using SoftwarePatterns;

namespace HWServerConnection
{
    public class ServerStateNode_Root
        : ServerStateNode
    {
        public ITSubjectEntryReadOnly<uint> ForceUIUpdate;
        public ServerStateNode_Acquire Acquire;
        public ServerStateNode_Confocal Confocal;
        public ServerStateNode_Camera Camera;
        public ServerStateNode_Microscope Microscope;
        public ServerStateNode_Stage Stage;
        public ServerStateNode_CanDOs CanDOs;
        public ServerStateNode_Test Test;
        public ServerStateNode_Microtome Microtome;
        public ServerStateNode_DAQConfiguration DAQConfiguration;
        public ServerStateNode_GeneralDevices GeneralDevices;
        
        
        
        public static string StaticNodeName
        {
            get { return "Root"; }
        }


        // singleton pattern
        private static readonly ServerStateNode_Root m_Instance = new ServerStateNode_Root();
        /// <summary>
        /// The static field initializer creates the instance. The whole tree, including the
        /// Acquire.ScanState entry that SendStartAcqueringManager observes, therefore exists before
        /// Instance first returns.
        /// </summary>
        public static ServerStateNode_Root Instance
        {
            get { return m_Instance; }
        }
        /// <summary>
        /// The constructor is private, so Instance is the only way to obtain the root.
        /// </summary>
        private ServerStateNode_Root()
            : base(StaticNodeName)
        {
            // All children are built first and connected afterwards in the same order.
            // ForceUIUpdate is created between the two steps.
            Acquire     = new ServerStateNode_Acquire();
            Confocal    = new ServerStateNode_Confocal();
            Camera      = new ServerStateNode_Camera();
            Microscope  = new ServerStateNode_Microscope();
            Stage       = new ServerStateNode_Stage();
            CanDOs      = new ServerStateNode_CanDOs();
            Test        = new ServerStateNode_Test();
            Microtome   = new ServerStateNode_Microtome();
            DAQConfiguration = new ServerStateNode_DAQConfiguration();
            GeneralDevices = new ServerStateNode_GeneralDevices();

            ForceUIUpdate= CreateConnectedEntry<uint>("ForceUIUpdate", 0);
            
            // A new subsystem needs both a field assignment above and a CreateChildConnection call
            // here.
            CreateChildConnection(Acquire);
            CreateChildConnection(Confocal);
            CreateChildConnection(Camera);
            CreateChildConnection(Microscope);
            CreateChildConnection(Stage);
            CreateChildConnection(CanDOs);
            CreateChildConnection(Test);
            CreateChildConnection(Microtome);
            CreateChildConnection(DAQConfiguration);
            CreateChildConnection(GeneralDevices);
        }
    }
}
