/*
 * Declares the Y line selection node, which connects read-only capability and enabled flags and
 * writable current image ID and Y level entries by string key. The image ID is a signed int here,
 * unlike the UInt32 image IDs of other nodes.
 */
using SoftwarePatterns;

namespace HWServerConnection
{
  /// <summary>
  /// Summary description for ServerStateNode_YLineSelection.
  /// </summary>
  public class ServerStateNode_YLineSelection : ServerStateNode
  {
    public ITSubjectEntryReadOnly<bool> CanDo = null;
    public ITSubjectEntryReadOnly<bool> IsEnabled = null;
    public ITSubjectEntry<int> DCCurrentImageID = null;
    public ITSubjectEntry<double> CurrentYLevel = null;

    public static string StaticNodeName { get { return "YLineSelection"; } }
    public ServerStateNode_YLineSelection() : 
      base(StaticNodeName)
    {
      CanDo = CreateConnectedEntry<bool>("CanDo", false);
      IsEnabled = CreateConnectedEntry<bool>("IsEnabled", false);
      DCCurrentImageID = CreateConnectedEntry<int>("DCCurrentImageID", 0);
      CurrentYLevel = CreateConnectedEntry<double>("CurrentYLevel", 0);
    }
  }
}
