/*
 * Declares a trigger configuration node with a read-only flag for whether inversion can be set. It
 * also declares the trigger node built for its dynamic children, which are registered under the
 * TriggerValue name. Each trigger holds a read-only trigger number starting at -1 and a writable
 * invert flag starting at false.
 */
using SoftwarePatterns;

namespace HWServerConnection
{
  public class ServerStateNode_Trigger : ServerStateNode
  {
    public ITSubjectEntryReadOnly<int> Trigger = null;
    public ITSubjectEntry<bool> Invert = null;


    /// <summary>
    /// The registered name is TriggerValue, not the class name.
    /// </summary>
    public static string StaticNodeName { get { return "TriggerValue"; } }
    public ServerStateNode_Trigger() : 
      base(StaticNodeName)
    {
      Trigger = CreateConnectedEntry<int>("Trigger", -1);
      Invert = CreateConnectedEntry<bool>("Invert", false);
    }
  }

  public class ServerStateNode_TriggerConf : ServerStateNode
  {
    public ITSubjectEntryReadOnly<bool> CanDoSetInvert = null;


    public static string StaticNodeName { get { return "TriggerConfiguration"; } }
    public ServerStateNode_TriggerConf() :
      base(StaticNodeName)
    {
      CanDoSetInvert = CreateConnectedEntry<bool>("CanDoSetInvert", false);
      CreateDynamicChildrenConnection(ServerStateNode_Trigger.StaticNodeName);
    }

    public override ServerStateNode CreateDynamicChildNode()
    {
      return new ServerStateNode_Trigger();
    }
  }
}
