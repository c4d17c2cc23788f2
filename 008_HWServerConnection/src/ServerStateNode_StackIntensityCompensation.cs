/*
 * Builds a stack intensity compensation subtree. The root node connects a read-only capability
 * flag and a writable current mode, owns a fixed ModeList child attached with
 * CreateChildConnection, and registers dynamic Point children. The ModeList in turn registers
 * dynamic Mode children. Each Mode carries a name and an int mode, and each Point a position name
 * and an int Z position, all read-only. Each CreateDynamicChildNode override returns a new node of
 * the type whose StaticNodeName it registered.
 */
using SoftwarePatterns;

namespace HWServerConnection
{
  /// <summary>
  /// Summary description for ServerStateNode_StackIntensityCompensation.
  /// </summary>
  #region class ServerStateNode_StackIntensityCompensationMode
  public class ServerStateNode_StackIntensityCompensationMode : ServerStateNode
  {
    public ITSubjectEntryReadOnly<string> ModeName = null;
    public ITSubjectEntryReadOnly<int> Mode = null;

    public static string StaticNodeName { get { return "StackIntensityCompensationMode"; } }
    public ServerStateNode_StackIntensityCompensationMode() : 
      base(StaticNodeName)
    {
      ModeName = CreateConnectedEntry<string>("ModeName", "");
      Mode = CreateConnectedEntry<int>("Mode", 0);
     }
  }
  #endregion class ServerStateNode_StackIntensityCompensationMode

  #region class ServerStateNode_StackIntensityCompensationPoint
  public class ServerStateNode_StackIntensityCompensationPoint : ServerStateNode
  {
    public ITSubjectEntryReadOnly<string> PosName = null;
    public ITSubjectEntryReadOnly<int> ZPosition = null;

    public static string StaticNodeName { get { return "StackIntensityCompensationPoint"; } }
    public ServerStateNode_StackIntensityCompensationPoint() : 
      base(StaticNodeName)
    {
      PosName = CreateConnectedEntry<string>("PosName", "");
      ZPosition = CreateConnectedEntry<int>("ZPosition", 0);
    }
  }
  #endregion class ServerStateNode_StackIntensityCompensationPoint

  #region class ServerStateNode_StackIntensityCompensation
  public class ServerStateNode_StackIntensityCompensation : ServerStateNode
  {
    public ITSubjectEntryReadOnly<bool> CanDo = null;
    /// <summary>
    /// CurrentMode is an int and the Mode children also carry an int Mode entry; nothing in these
    /// classes ties the two together.
    /// </summary>
    public ITSubjectEntry<int> CurrentMode = null;

    // subnodes
    public ServerStateNode_StackIntensityCompensationModeList ModeList = null;

    public static string StaticNodeName { get { return "StackIntensityCompensation"; } }
    public ServerStateNode_StackIntensityCompensation() : 
      base(StaticNodeName)
    {
      CanDo = CreateConnectedEntry<bool>("CanDo", false);
      CurrentMode = CreateConnectedEntry<int>("CurrentMode", 0);

      // subnodes
      ModeList = new ServerStateNode_StackIntensityCompensationModeList();
      // The list must exist before CreateChildConnection is given it; a new list is built for each
      // compensation node.
      CreateChildConnection(ModeList);
      // The root thus has two kinds of child: the single fixed ModeList and dynamic children under
      // the Point name.
      CreateDynamicChildrenConnection(ServerStateNode_StackIntensityCompensationPoint.StaticNodeName);
    }

    public override ServerStateNode CreateDynamicChildNode()
    {
      return new ServerStateNode_StackIntensityCompensationPoint();
    }
  }
  #endregion class ServerStateNode_StackIntensityCompensation

  #region class ServerStateNode_StackIntensityCompensationModeList
  public class ServerStateNode_StackIntensityCompensationModeList : ServerStateNode
  {
    public static string StaticNodeName { get { return "StackIntensityCompensationModeList"; } }
    public ServerStateNode_StackIntensityCompensationModeList() : 
      base(StaticNodeName)
    {
      CreateDynamicChildrenConnection(ServerStateNode_StackIntensityCompensationMode.StaticNodeName);
    }

    public override ServerStateNode CreateDynamicChildNode()
    {
      return new ServerStateNode_StackIntensityCompensationMode();
    }
  }
  #endregion class ServerStateNode_StackIntensityCompensationModeList
}
