using SoftwarePatterns;

namespace HWServerConnection
{
    /// <summary>
    /// The shutter of a light source (BRABETIX.ELightSourceQualifier) in the confocal beam path:
    /// whether the system has it, whether it is open (setting it opens or closes it) and whether
    /// something (a safety interlock, a running scan) keeps it closed.
    /// </summary>
    public class ServerStateNode_Shutter : ServerStateNode
    {
        public ITSubjectEntryReadOnly<int> LightSourceQualifier;
        public ITSubjectEntryReadOnly<bool> CanDoShutter;
        public ITSubjectEntry<bool> IsShutterActive;
        public ITSubjectEntryReadOnly<bool> IsShutterBlocked;

        public static string StaticNodeName
        {
            get { return "Shutter"; }
        }

        public ServerStateNode_Shutter()
            : base(StaticNodeName)
        {
            LightSourceQualifier = CreateConnectedEntry<int>("LightSourceQualifier", 0);
            CanDoShutter = CreateConnectedEntry<bool>("CanDoShutter", false);
            IsShutterActive = CreateConnectedEntry<bool>("IsShutterActive", false);
            IsShutterBlocked = CreateConnectedEntry<bool>("IsShutterBlocked", false);
        }
    }

    /// <summary>
    /// The shutters of the confocal beam path, one dynamic child each.
    /// </summary>
    public class ServerStateNode_ShutterList : ServerStateNode
    {
        public static string StaticNodeName
        {
            get { return "ShutterList"; }
        }

        public ServerStateNode_ShutterList()
            : base(StaticNodeName)
        {
            CreateDynamicChildrenConnection(ServerStateNode_Shutter.StaticNodeName);
        }

        public override ServerStateNode CreateDynamicChildNode()
        {
            return new ServerStateNode_Shutter();
        }
    }
}
