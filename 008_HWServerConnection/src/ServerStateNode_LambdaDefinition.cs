/*
 * Declares the lambda definition node. When constructed, it connects a left begin, right end, band
 * width, step count and step size, a band width mode, a read-only unit string and an SP channel,
 * each by its string key. It has no dynamic children. All entries but the unit are writable and
 * start at 0; the unit starts as an empty string.
 */
using SoftwarePatterns;

namespace HWServerConnection
{
  /// <summary>
  /// Summary description for ServerStateNode_LambdaDefinition.
  /// </summary>
  public class ServerStateNode_LambdaDefinition : ServerStateNode  
  {
    public ITSubjectEntry<double> LeftBegin = null;
    public ITSubjectEntry<double> RightEnd = null;
    public ITSubjectEntry<double> BandWidth = null;
    public ITSubjectEntry<int> StepCount = null;
    public ITSubjectEntry<int> BandWidthMode = null;
    public ITSubjectEntry<double> LambdaStepSize = null;
    public ITSubjectEntryReadOnly<string> LambdaUnit = null;
    public ITSubjectEntry<int> SPChannel = null;

    public static string StaticNodeName { get { return "LambdaDefinition"; } }
    public ServerStateNode_LambdaDefinition() : 
      base(StaticNodeName)
    {
      LeftBegin = CreateConnectedEntry<double>("LeftBegin", 0);
      RightEnd = CreateConnectedEntry<double>("RightEnd", 0);
      BandWidth = CreateConnectedEntry<double>("BandWidth", 0);
      LambdaUnit = CreateConnectedEntry<string>("LambdaUnit", "");
      StepCount = CreateConnectedEntry<int>("StepCount", 0);
      BandWidthMode = CreateConnectedEntry<int>("BandWidthMode", 0);
      LambdaStepSize = CreateConnectedEntry<double>("LambdaStepSize", 0);
      //SPChannel
      SPChannel = CreateConnectedEntry<int>("SPChannel", 0);
    }
  }
}
