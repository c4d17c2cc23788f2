/*
 * Declares a data acquisition configuration node and the channel node type it builds for its
 * dynamic children. The configuration connects read-only capability flags, voltage and sample-rate
 * limits, and a writable current sample rate. It then registers dynamic children under the
 * DAQChannel name, and CreateDynamicChildNode returns a fresh ServerStateNode_DAQChannel for that
 * name. A channel holds writable activity, voltage range and user name and colour entries, beside
 * a read-only channel number and terminal name.
 */
using SoftwarePatterns;

namespace HWServerConnection
{
  public class ServerStateNode_DAQChannel : ServerStateNode
  {
    public ITSubjectEntry<bool> IsActive = null;
    public ITSubjectEntry<double> VoltageMin = null;
    public ITSubjectEntry<double> VoltageMax = null;
    public ITSubjectEntryReadOnly<int> Channel = null;
    public ITSubjectEntryReadOnly<string> TerminalName = null;

    public static string StaticNodeName { get { return "DAQChannel"; } }
    /// <summary>
    /// Name and colour (Win32 RGB) the user gave the channel.
    /// </summary>
    public ITSubjectEntry<string> UserDefName;
    /// <summary>
    /// Declared without an initializer, unlike the fields above, but assigned in the constructor
    /// like them; as a uint its start value is 0.
    /// </summary>
    public ITSubjectEntry<uint> UserDefColor;

    public ServerStateNode_DAQChannel() :
      base(StaticNodeName)
    {
      // Each key string, not the field name, is what CreateConnectedEntry receives, so renaming a
      // field leaves the connection unchanged while editing a string changes it.
      VoltageMin = CreateConnectedEntry<double>("VoltageMin", 0);
      VoltageMax = CreateConnectedEntry<double>("VoltageMax", 0);
      IsActive = CreateConnectedEntry<bool>("IsActive", false);
      Channel = CreateConnectedEntry<int>("Channel", 0);
      TerminalName = CreateConnectedEntry<string>("TerminalName", "");
      UserDefName = CreateConnectedEntry<string>("UserDefName", "");
      UserDefColor = CreateConnectedEntry<uint>("UserDefColor", 0);
    }
  }

  public class ServerStateNode_DAQConfiguration : ServerStateNode
  {
    public ITSubjectEntryReadOnly<bool> CanDoDAQ = null;
    public ITSubjectEntryReadOnly<bool> CanDoActivateChannel = null;

    public ITSubjectEntryReadOnly<double> VoltageMin = null;
    public ITSubjectEntryReadOnly<double> VoltageMax = null;
    public ITSubjectEntryReadOnly<double> SampleRateMin = null;
    public ITSubjectEntryReadOnly<double> SampleRateMax = null;

    public ITSubjectEntryReadOnly<int> CurrentMaxChannelCount = null;
    public ITSubjectEntryReadOnly<double> CurrentMaxSampleRate = null;
    /// <summary>
    /// Of the configuration entries only CurrentSampleRate is declared writable; the fields above
    /// it expose just the read-only interface, even though the same CreateConnectedEntry call fills
    /// both kinds.
    /// </summary>
    public ITSubjectEntry<double> CurrentSampleRate = null;

    public static string StaticNodeName { get { return "DAQConfiguration"; } }
    public ServerStateNode_DAQConfiguration() :
      base(StaticNodeName)
    {
      CanDoDAQ = CreateConnectedEntry<bool>("CanDoDAQ", false);
      CanDoActivateChannel = CreateConnectedEntry<bool>("CanDoActivateChannel", false);
      VoltageMin = CreateConnectedEntry<double>("VoltageMin", 0);
      VoltageMax = CreateConnectedEntry<double>("VoltageMax", 0);
      SampleRateMin = CreateConnectedEntry<double>("SampleRateMin", 0);
      SampleRateMax = CreateConnectedEntry<double>("SampleRateMax", 0);
      CurrentMaxSampleRate = CreateConnectedEntry<double>("CurrentMaxSampleRate", 0);
      CurrentSampleRate = CreateConnectedEntry<double>("CurrentSampleRate", 0);
      CurrentMaxChannelCount = CreateConnectedEntry<int>("CurrentMaxChannelCount", 0);
      // The DAQChannel name registered here and the type CreateDynamicChildNode returns below are
      // the same class.
      CreateDynamicChildrenConnection(ServerStateNode_DAQChannel.StaticNodeName);
    }

    public override ServerStateNode CreateDynamicChildNode()
    {
      return new ServerStateNode_DAQChannel();
    }
  }
}
