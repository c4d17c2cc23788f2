/*
 * Data types for one stack profile. They cover per-position statistics, a graph that plots the
 * mean values against a shared Axis_StackProfile, a table of named result entries, and a holder
 * that binds a graph and a table to their result objects. Graph values are kept in list order, and
 * each value's AxisIndex points into the axis, so gaps between axis indices become pauses when
 * physical values are read.
 */
using System;
using System.Drawing;
using System.Collections;

using SoftwarePatterns;
using CommonDataStructures;
using TaldeVel;

namespace Quantification
{
    //
    // ANALYSE_RESULT
    //
    public struct StackProfileAnalyseResult
    {
        public double MeanValue;
        public double PixelCount;
        public double PixelSum;

        //
        //Reset
        //
        public void Reset()
        {
            MeanValue = 0.0;
            PixelCount = 0;
            PixelSum = 0;
        }
    }

    //
    // VALUE
    //
    public struct StackProfileValue
    {
        public double MeanValue;
        public double PixelCount;
        public double PixelSum;
        public uint AxisIndex;

        /// <summary>
        /// Kept next to the statistics so that callers can compare it with a ROI's current state.
        /// Reset sets it to 0, and Get returns 0 for a missing index.
        /// </summary>
        public ulong LastROIState;

        //
        //Reset
        //
        public void Reset(uint theAxisIndex)
        {
            MeanValue = 0.0;
            PixelCount = 0;
            PixelSum = 0;
            AxisIndex = theAxisIndex;

            LastROIState = 0;
        }

        //
        //Set
        //
        public void Set(uint theAxisIndex, ulong theLastROIState, ROIStatistics Statistics)
        {
            MeanValue = Statistics.MeanValue;
            PixelCount = Statistics.PixelCount;
            PixelSum = Statistics.PixelSum;
            AxisIndex = theAxisIndex;

            LastROIState = theLastROIState;
        }
    }

    //
    // GRAPH
    //
    public class Graph_StackProfile : IGraph
    {
        private Axis_StackProfile m_Axis = null;

        //
        //SrcDimension
        //
        private EStackProfileDimIdentifier m_SrcDimension;

        //
        //Values
        //
        private System.Collections.ArrayList m_Values = new System.Collections.ArrayList();

        private string m_Unit = "";
        private string m_Label = "";
        private bool m_Selected = true;

        //
        //Graph_StackProfile
        //
        public Graph_StackProfile(Axis_StackProfile Axis, EStackProfileDimIdentifier SrcDimension)
        {
            m_Axis = Axis;
            m_SrcDimension = SrcDimension;
        }

        //
        //Axis
        //
        public IAxis Axis
        {
            get
            {
                return m_Axis;
            }
        }

        //
        //SrcDimension
        //
        public EStackProfileDimIdentifier SrcDimension
        {
            get
            {
                return m_SrcDimension;
            }
        }

        //
        //this[]
        //
        public GraphValue this[uint index]
        {
            get
            {
                GraphValue GV = new GraphValue();
                // Throws for an index outside the stored values. Only the mean is exposed,
                // together with the AxisIndex it belongs to.
                StackProfileValue Value = (StackProfileValue)m_Values[(int)index];

                GV.Value = Value.MeanValue;
                GV.AxisIndex = Value.AxisIndex;

                return GV;
            }
        }
        
        //
        //ResetStatus
        //
        public void ResetStatus()
        {
            // Values are boxed structs, so each is copied out, reset and stored back; changing
            // only the copy would leave the list unchanged. AxisIndex is kept, while the
            // statistics and LastROIState go to zero.
            int MaxValues = m_Values.Count;
            for (int i = 0; i < MaxValues; ++i)
            {
                StackProfileValue Value = (StackProfileValue)m_Values[i];
                Value.Reset(Value.AxisIndex);
                m_Values[i] = Value;
            }
        }

        //
        //Unit
        //
        public string Unit
        {
            get
            {
                return m_Unit;
            }
            set
            {
                m_Unit = value;
            }
        }

        //
        //Label
        //
        public string Label
        {
            get
            {
                return m_Label;
            }
            set
            {
                m_Label = value;
            }
        }

        //
        //Count
        //
        public uint Count
        {
            get
            {
                // Capped by the axis length; for example, 12 stored values on a 10-entry axis
                // report 10.
                if (m_Values.Count > Axis.Count)
                    return Axis.Count;

                return (uint)m_Values.Count;
            }
        }

        //
        //Selected
        //
        public bool Selected
        {
            get
            {
                return m_Selected;
            }
            set
            {
                m_Selected = value;
            }
        }
        
        //
        //Get
        //
        public StackProfileValue Get(uint index)
        {
            // A missing index yields an all-zero value instead of an exception.
            if (m_Values.Count <= index)
                return new StackProfileValue() { LastROIState = 0 };
            else
                return (StackProfileValue)m_Values[(int)index];
        }

        //
        //Set
        //
        public void Set(StackProfileValue value, uint index)
        {
            // The index must already exist; Add is the way to append.
            m_Values[(int)index] = value;
        }

        //
        //Add
        //
        public void Add(StackProfileValue value)
        {
            m_Values.Add(value);
        }

        //
        //Analyse
        //
        public StackProfileAnalyseResult Analyse()
        {
            StackProfileAnalyseResult Result = new StackProfileAnalyseResult();
            Result.Reset();

            // Sums over every stored value, including any beyond Count.
            foreach (StackProfileValue Value in m_Values)
            {
                Result.PixelCount += Value.PixelCount;
                Result.PixelSum += Value.PixelSum;
            }

            Result.MeanValue = 0.0;
            // A pixel-weighted mean, not a mean of means. Values with (count 10, sum 100) and
            // (count 30, sum 600) give 700 / 40 = 17.5, where averaging their means 10 and 20
            // would give 15. Zero pixels give 0.
            if (Result.PixelCount > 0)
                Result.MeanValue = Result.PixelSum / Result.PixelCount;
            
            return Result;
        }

        //
        //GetPhysValAt
        //
        public PhysicalGraphValue GetPhysValAt(uint Index)
        {
            PhysicalGraphValue PV = new PhysicalGraphValue();
            int valuesSize = m_Values.Count;

            // An empty list returns a default value; otherwise Index must be in range.
            if (valuesSize > 0)
            {
                StackProfileValue sPValue = (StackProfileValue)m_Values[(int)Index];
                PV.Value = sPValue.MeanValue;
                PV.AxisValue = m_Axis[sPValue.AxisIndex];
                // An ExtraPauseIndex of -1 matches no index.
                PV.PauseAfter = ((int)Index == m_Axis.ExtraPauseIndex);
                if ((int)Index < valuesSize - 1)
                {
                    StackProfileValue sPNextValue = (StackProfileValue)m_Values[(int)Index + 1];
                    // The unsigned subtraction wraps, and the cast back to int restores the sign,
                    // so axis indices 5 then 4 give -1. A step of exactly one in either direction
                    // means no pause, while 3 then 5 gives 2 and a pause.
                    int dAxisIndex = (int)(sPNextValue.AxisIndex - sPValue.AxisIndex);
                    PV.PauseAfter |= ((dAxisIndex > 1) || (dAxisIndex < -1));
                }
            }

            return PV;
        }

        //
        //GetPhysPointFValAt
        //
        public PointF GetPhysPointFValAt(uint Index)
        {
            GraphValue GV = this[Index];
            // Both coordinates are narrowed to float, and the value at Index must exist.
            PointF PV = new PointF((float)Axis[GV.AxisIndex], (float)GV.Value);

            return PV;
        }

        //
        //GetGraphValueByAxisIndex
        //
        public PhysicalGraphValue GetGraphValueByAxisIndex(uint iAxisIndex)
        {
            PhysicalGraphValue PV = new PhysicalGraphValue();
            // A linear search that uses only the first value with that axis index. An absent axis
            // index returns a default value.
            for (uint i = 0; i < m_Values.Count; ++i)
            {
                StackProfileValue SPValue = (StackProfileValue)m_Values[(int)i];
                if (SPValue.AxisIndex == iAxisIndex)
                {
                    PV.AxisValue = Axis[SPValue.AxisIndex];
                    PV.Value = SPValue.MeanValue;
                    // The last stored value never gets a pause here, while GetPhysValAt still
                    // applies ExtraPauseIndex to it.
                    if (i >= (m_Values.Count - 1))
                        break;

                    StackProfileValue SPNextValue = (StackProfileValue)m_Values[(int)i + 1];
                    if (Math.Abs((int)(SPNextValue.AxisIndex - SPValue.AxisIndex)) == 1)
                        break;

                    PV.PauseAfter = true;
                    break;
                }
            }

            return PV;
        }

        //
        //RemoveAt
        //
        public void RemoveAt(uint Index)
        {
            m_Values.RemoveAt((int)Index);
        }
    }

    //
    // TABLE
    //
    internal class Table_StackProfile : Table
    {
        public TableEntry_Common MeanValue;
        public TableEntry_Common PixelCount;
        public TableEntry_Common PixelSum;
        public TableEntry_Common PhysicalLength;
        public TableEntry_Common NumberOfFrames;
        public TableEntry_Common Variance;
        public TableEntry_Common Standard_Deviation;
        public TableEntry_Common Average_Deviation;
        public TableEntry_Common MaxAmplitude;
        public TableEntry_Common MinAmplitude;
        public TableEntry_Common PosMax;
        public TableEntry_Common PosMin;
        public TableEntry_Common CenterOfMassPos;

        public Table_StackProfile()
            : base(1)
        {
            // All entries are created in the constructor, so every field is set once an instance
            // exists.
            MeanValue = CreateCommonEntry("Mean Value");
            PixelCount = CreateCommonEntry("Pixel Count");
            PixelSum = CreateCommonEntry("Pixel Sum");
            PhysicalLength = CreateCommonEntry("Length");
            NumberOfFrames = CreateCommonEntry("Frame Count");
            Variance = CreateCommonEntry("Variance");
            Standard_Deviation = CreateCommonEntry("Standard Deviation");
            Average_Deviation = CreateCommonEntry("Average Deviation");
            MaxAmplitude = CreateCommonEntry("Max Amplitude");
            PosMax = CreateCommonEntry("Max Position");
            MinAmplitude = CreateCommonEntry("Min Amplitude");
            PosMin = CreateCommonEntry("Min Position");
            CenterOfMassPos = CreateCommonEntry("Center Of Mass Pos.");
        }
    }

    //
    // GRAPH HOLDER
    //
    internal class StackProfileGraphHolder : IDisposable
    {
        private Graph_StackProfile m_Graph = null;
        private Table_StackProfile m_Table = null;

        private ResultObject m_ResultGraph = null;
        private ResultObject m_ResultTable = null;

        public StackProfileGraphHolder(ResultObject ResultGraph, ResultObject ResultTable)
        {
            m_ResultGraph = ResultGraph;
            m_ResultTable = ResultTable;
        }

        public void SetColor(Color col)
        {
            // Applies the same colour to the "ROIs" selector of both result objects.
            m_ResultGraph.SetSelectorColor("ROIs", col);
            m_ResultTable.SetSelectorColor("ROIs", col);
        }

        public Graph_StackProfile Graph
        {
            set
            {
                m_Graph = value;
                // Assigning the result object's Object together with the field keeps the result
                // object holding the current graph; the table setter does the same.
                m_ResultGraph.Object = m_Graph;
            }
            get
            {
                return m_Graph;
            }
        }

        public Table_StackProfile Table
        {
            set
            {
                m_Table = value;
                m_ResultTable.Object = m_Table;
            }
            get
            {
                return m_Table;
            }
        }

        public void TriggerChange()
        {
            // Repeats the setters' assignments with the current objects. The graph result object
            // is used without a null check, so this must not run after Dispose.
            m_ResultGraph.Object = m_Graph;
            if (m_ResultTable != null)
                m_ResultTable.Object = m_Table;
        }

        public int ChannelNumber = 0;

        public UInt64 ROIID = 0;
        public UInt64 LastROIState = 0;
        public UInt64 UseCounter = 0;

        public string IntensityUnit = "";

        public void Dispose()
        {
            // The null checks make a second Dispose do nothing further.
            if (m_ResultGraph != null)
                m_ResultGraph.Dispose();
            
            m_ResultGraph = null;

            if (m_ResultTable != null)
                m_ResultTable.Dispose();
            
            m_ResultTable = null;

            m_Graph = null;
            m_Table = null;
        }
    }
}
