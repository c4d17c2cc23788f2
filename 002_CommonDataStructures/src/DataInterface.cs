using System;

namespace CommonDataStructures
{
  /// <summary>
  /// GraphValue contains reference to axis index and a reference to the measured value.
  /// </summary>
  public struct GraphValue
  {
    // Attribute
    public double Value;
    /// <summary>
    /// Position on the graph's IAxis where this value was measured.
    /// </summary>
    public uint AxisIndex;
  }

  public interface IGraph
  {
    IAxis Axis {get;}
    /// <summary>
    /// The indexer gives the raw value with its axis position. GetPhysValAt gives the physical
    /// value.
    /// </summary>
    GraphValue this[uint index] {get;}
    string Unit {get;}
    string Label {get;}
    uint Count {get;}

    PhysicalGraphValue GetPhysValAt(uint Index);
    System.Drawing.PointF GetPhysPointFValAt(uint Index);
    PhysicalGraphValue GetGraphValueByAxisIndex(uint Index);

    bool Selected {set; get;}
  }

  public interface IAxis
  {
    double Min {get;}
    double Max {get;}
    string Unit {get; set;}
    uint Count {get;}
    double this[uint index] {get;}

    /// <summary>
    /// Marks an axis point where a pause sits in the data.
    /// </summary>
    int ExtraPauseIndex {get;}

    /// <summary>
    /// Gets a given attachment to the axis object.
    /// </summary>
    object GetAttachment(string Name);
  }
  
  public interface ITable
  {
    ITableEntry this [int index]
    {
      get;
    }

    /// <summary>
    /// Ranks tables against each other; the interface does not say which direction ranks higher.
    /// </summary>
    uint Priority
    {
      get;
    }
    
    int Count
    {
      get;
    }
  }
  
  public interface ITableEntry
  {
    string Name{get;}
    string ValueAsString {get;}
    string Description {get;}
    object RealValue {get;}
  }
}
