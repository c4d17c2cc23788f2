using SoftwarePatterns;

namespace HWServerConnection
{
    /// <summary>
    /// Devices of the system that belong to no subsystem, such as the water pump of water
    /// immersion objectives.
    /// </summary>
    public class ServerStateNode_GeneralDevices : ServerStateNode
    {
        public ServerStateNode_WaterPump WaterPump;

        public static string StaticNodeName
        {
            get { return "GeneralDevices"; }
        }

        public ServerStateNode_GeneralDevices()
            : base(StaticNodeName)
        {
            WaterPump = new ServerStateNode_WaterPump();
            CreateChildConnection(WaterPump);
        }
    }

    /// <summary>
    /// The water pump; CanDo tells whether the system has one.
    /// </summary>
    public class ServerStateNode_WaterPump : ServerStateNode
    {
        public ITSubjectEntryReadOnly<bool> CanDo;

        public static string StaticNodeName
        {
            get { return "WaterPump"; }
        }

        public ServerStateNode_WaterPump()
            : base(StaticNodeName)
        {
            CanDo = CreateConnectedEntry<bool>("CanDo", false);
        }
    }
}
