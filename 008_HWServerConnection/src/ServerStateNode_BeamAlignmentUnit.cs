/*
 * Declares the server state node for a beam alignment unit and a list node above it. A unit
 * connects six read-only entries by their string keys, all starting at zero, then calls
 * CreateDynamicChildrenConnection with its own node name. The list connects no entries and calls
 * it with the unit's name. Both classes override CreateDynamicChildNode to return a new unit, so
 * the name each registers and the node type it builds agree.
 */
using SoftwarePatterns;

namespace HWServerConnection
{
  public class ServerStateNode_BeamAlignmentUnit : ServerStateNode
  {
    public ITSubjectEntryReadOnly<int       > UnitID = null;
    public ITSubjectEntryReadOnly<int       > AlignmentOffsetX = null;
    public ITSubjectEntryReadOnly<int       > AlignmentOffsetY = null;
    public ITSubjectEntryReadOnly<double    > AutogainOPR = null;
    public ITSubjectEntryReadOnly<int       > AutogainMaxVoltage = null;
    public ITSubjectEntryReadOnly<double    > CorrCoeffThreshold = null;



    public static string StaticNodeName { get { return "BeamAlignmentUnit"; } }
    public ServerStateNode_BeamAlignmentUnit() : 
      base(StaticNodeName)
    {
      UnitID             = CreateConnectedEntry<int   >("UnitID"             ,  0);
      AlignmentOffsetX   = CreateConnectedEntry<int   >("AlignmentOffsetX"   ,  0);
      AlignmentOffsetY   = CreateConnectedEntry<int   >("AlignmentOffsetY"   ,  0);
      AutogainOPR        = CreateConnectedEntry<double>("AutogainOPR"        ,  0);
      AutogainMaxVoltage = CreateConnectedEntry<int   >("AutogainMaxVoltage" ,  0);
      CorrCoeffThreshold = CreateConnectedEntry<double>("CorrCoeffThreshold" ,  0);
      // The unit passes its own StaticNodeName here rather than the name of a separate child
      // class, and its override below returns another unit.
      CreateDynamicChildrenConnection(StaticNodeName);
    }

    public override ServerStateNode CreateDynamicChildNode()
    {
      return new ServerStateNode_BeamAlignmentUnit();
    }
  }

  public class ServerStateNode_BeamAlignmentUnitList : ServerStateNode
  {
    public static string StaticNodeName { get { return "BeamAlignmentUnitList"; } }
    public ServerStateNode_BeamAlignmentUnitList() : 
      base(StaticNodeName)
    {
      CreateDynamicChildrenConnection(ServerStateNode_BeamAlignmentUnit.StaticNodeName);
    }

    public override ServerStateNode CreateDynamicChildNode()
    {
      return new ServerStateNode_BeamAlignmentUnit();
    }
  }
}
