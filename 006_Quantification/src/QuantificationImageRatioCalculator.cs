/*
 * Holds parameter sets for channel-ratio calculations, plus a base class for profile computers
 * that read graphs from a source results container and write into a destination one. Both
 * parameter classes hold plain values. Their Clone copies every scalar but shares the Hashtable
 * references, so edits to a clone's tables also show in the original. The base class keeps the
 * source and destination containers, finds a graph among result entries and looks up graph values
 * by axis index. Derived classes override ParameterSet, and Dispose releases the ratio graph
 * result if one exists.
 */
using System;
using System.Collections;
using SoftwarePatterns;
using CommonDataStructures;
using System.Windows.Forms;
using VelmeTro.GUI;

namespace Quantification
{
	public class ROIChannelCalcParams : ICloneable
	{
		/// <summary>
		/// The four selection tables are never created here, so they stay null until something
		/// assigns them.
		/// </summary>
		public Hashtable Selection_ZA;
		public Hashtable Selection_ZB;
		public Hashtable Selection_NA;
		public Hashtable Selection_NB;

		public double Const_V = 1.0;
		public double Const_ZA = 1.0;
		public double Const_ZB = 1.0;
		public double Const_NA = 1.0;
		public double Const_NB = 1.0;

        public double Default_ZA_Val = 1.0;
        public double Default_ZB_Val = 1.0;
        public double Default_NA_Val = 1.0;
        public double Default_NB_Val = 1.0;

        public ROIChannelCalcParams()
		{
		}
        public object Clone()
        {
            ROIChannelCalcParams result = new ROIChannelCalcParams();
            result.Const_V = Const_V;
            result.Const_ZA = Const_ZA;
            result.Const_ZB = Const_ZB;
            result.Const_NA = Const_NA;
            result.Const_NB = Const_NB;
            result.Default_ZA_Val = Default_ZA_Val;
            result.Default_ZB_Val = Default_ZB_Val;
            result.Default_NA_Val = Default_NA_Val;
            result.Default_NB_Val = Default_NB_Val;

            // Only the references are copied, so the clone and the source share the same four
            // selection tables.
            result.Selection_ZA = Selection_ZA;
            result.Selection_ZB = Selection_ZB;
            result.Selection_NA = Selection_NA;
            result.Selection_NB = Selection_NB;

            return result;
        }
    }
	public class ParamsImageRatioCalculator : ICloneable
	{
		public double KD = 1.0e-9;
		public double Fo = 1;
		public double Fs = 1;
		public double Rmin = 0;
		public double Rmax = 1;
		public string CalculationName = "";

		public bool bCalculateAfterGrynkiewiz = false;

		public Hashtable NominatorGraphMap;
		public Hashtable NumeratorGraphMap;

		public double NominatorDefault = 1.0;
		public double NominatorBackground = 0;
		public double NumeratorDefault = 1.0;
		public double NumeratorBackground = 0.0;

		public double ImageScalingMin = 0;
		public double ImageScalingMax = 1;
		public bool AutoScale = false;

		public ParamsImageRatioCalculator()
		{
            
		}

		public object Clone()
		{
			ParamsImageRatioCalculator result = new ParamsImageRatioCalculator();
			result.KD = KD;
			result.Fo = Fo;
			result.Fs = Fs;
			result.Rmin = Rmin;
			result.Rmax = Rmax;
			result.bCalculateAfterGrynkiewiz = bCalculateAfterGrynkiewiz;
			result.NominatorDefault = NominatorDefault;
			// The graph maps are shared with the clone rather than copied, unlike the scalar
			// fields around them.
			result.NominatorGraphMap = NominatorGraphMap;
			result.NumeratorGraphMap = NumeratorGraphMap;
			result.NumeratorDefault = NumeratorDefault;
			result.NominatorBackground = NominatorBackground;
			result.NumeratorBackground = NumeratorBackground;
			result.CalculationName = CalculationName;
			result.ImageScalingMin = ImageScalingMin;
			result.ImageScalingMax = ImageScalingMax;
			result.AutoScale = AutoScale;
			return result;
		}

	}

    public class QuantifyStackProfileComputerBase
    {
        protected static int counter = 0;
        protected string m_Name = "";

        protected QuantificationResults m_SourceResult;
        protected QuantificationResults m_DestResult;
        protected ArrayList m_RegisteredResultObjectList = new ArrayList();

        /// <summary>
        /// ExtractGraph sets this as a side effect; ExtractGraphResultObject leaves it untouched.
        /// </summary>
        protected IGraph m_LastGraph;

        protected ResultObject m_RatioGraphResult;
        protected ResultObject m_StoredParams;

        protected System.Collections.ArrayList m_Selectors;
        protected string m_MainSelector = "Calculation";
        protected string m_ParamSelector = "Parameters";

        /// <summary>
        /// The as casts give null when the arguments are not QuantificationResults, so both fields
        /// can be null even when non-null arguments were passed.
        /// </summary>
        public QuantifyStackProfileComputerBase(IQuantificationResults SourceResults, IQuantificationResults DestResults, string Name)
        {
            m_SourceResult = SourceResults as QuantificationResults;
            m_DestResult = DestResults as QuantificationResults;
            m_Name = Name;
        }
		
        /// <summary>
        /// Linear scan that returns the position of the first entry whose AxisIndex matches. On a
        /// miss, Index stays 0 and the method returns false, so callers must check the result
        /// before using Index.
        /// </summary>
        protected bool FindGraphIndex(CommonDataStructures.IGraph graph, uint AxisIndex, out uint Index)
		{
			Index = 0;
			uint count = graph.Count;
			for(uint i = 0; i < count; i++)
			{
				if (graph[i].AxisIndex == AxisIndex)
				{
					Index = i;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Example: if entry 3 has AxisIndex 7, asking for 7 returns the physical value stored at
		/// position 3. An axis index that is not present gives false with Value 0.0.
		/// </summary>
		protected bool FindGraphValue(CommonDataStructures.IGraph graph, uint AxisIndex, out double Value)
		{
			Value = 0.0;
			uint aValuePos;
			if (FindGraphIndex(graph, AxisIndex, out aValuePos))
			{
				Value = graph.GetPhysValAt(aValuePos).Value;
				return true;
			}
			return false;
		}

        
        /// <summary>
        /// Returns the first entry in list order whose Object is an IGraph and caches it in
        /// m_LastGraph. Returns null when nothing matches, and m_LastGraph then keeps its previous
        /// value.
        /// </summary>
        protected IGraph ExtractGraph(System.Collections.ArrayList List)
		{
			foreach (ResultObject entry in List)
			{
				if (entry.Object is IGraph)
				{
					m_LastGraph = entry.Object as IGraph;
					return m_LastGraph;
				}
			}
			return null;
		}

        /// <summary>
        /// Same search as ExtractGraph, but returns the wrapping ResultObject instead of the graph
        /// and does not touch m_LastGraph.
        /// </summary>
        protected ResultObject ExtractGraphResultObject (System.Collections.ArrayList List) 
        {
            foreach (ResultObject entry in List) 
            {
                if (entry.Object is IGraph) 
                {
                    {
                        return entry;
                    }
                }
            }
            return null;
        }

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }


		public ResultObject RatioGraphResult
		{ get { return m_RatioGraphResult; } }
		public ResultObject ParamResult
		{ get { return m_StoredParams; } }
        
        public string MainSelector
        { get { return m_MainSelector; } }

        /// <summary>
        /// The base version returns null and ignores assignments; derived classes override it to
        /// expose their own parameter object.
        /// </summary>
        public virtual object ParameterSet
        {
            get { return null; }
            set { }
        }

        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// Disposes the object
        /// </summary>
        /// <param name="bDisposing">Indicates whether this function is called by the Finalizer or by user code</param>
        public virtual void Dispose(bool bDisposing)
        {
            // Only the ratio graph result is disposed here; m_StoredParams is not.
            if (m_RatioGraphResult != null)
                m_RatioGraphResult.Dispose();
        }
        #endregion
    }
}
