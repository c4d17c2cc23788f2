/*
 * Computes, for every ROI in the source results, a ratio graph of two channel signals after
 * background subtraction, optionally converted into a concentration, plus a table for the sample
 * under the position marker. The outer computer watches the source results. On each change, or on
 * a new parameter set, it disposes its per-ROI calculators and creates one CalculatorChannelRatio
 * for each name offered by the "ROIs" selector, all sharing one parameter object. Each calculator
 * keeps the channel graphs of its ROI keyed by channel name and recomputes its graph when one of
 * them changes. It rebuilds the table after every graph update and whenever the marker's axis
 * index changes. Graph and table are stored as result objects in the destination results and
 * disposed with the calculator.
 */
using System;
using System.Collections;

using SoftwarePatterns;
using CommonDataStructures;


namespace Quantification
{
    /// <summary>
    /// Calculates the values for ratios based on the given parameters. 
    /// This is based directly on the measuring signals
    /// </summary>
    public class QuantifyStackProfileImageRatioCalculatorChannels : QuantifyStackProfileComputerBase, IDisposable
    {
        #region Basic Members
        /// <summary>
        /// Watches only the source results; it is null until CreateObserver runs, and the
        /// ParameterSet setter uses that to tell whether it may rebuild.
        /// </summary>
        IObserver m_Observer = null;
        /// <summary>
        /// die Parameter die diesem Computer zur Berechnung zur Verfügung stehen
        /// </summary>
        ParamsImageRatioCalculator m_ParameterSet;

        /// <summary>
        /// Maps each ROI name to its CalculatorChannelRatio; Update empties and refills it.
        /// </summary>
        private Hashtable m_ROICalculators = new Hashtable();
        #endregion
        #region Construction / Destruction / Creation
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parameters">the parameters to span this calculator</param>
        /// <param name="SourceResults">the results were the calculation is based on </param>
        /// <param name="DestResults">the resulsts where this compuiter store his results</param>
        /// <param name="Name">The Names where we store in, it holds to all other parameters</param>
        public QuantifyStackProfileImageRatioCalculatorChannels(ParamsImageRatioCalculator parameters, IQuantificationResults SourceResults, IQuantificationResults DestResults, string Name)
            : base(SourceResults, DestResults, Name)
        {
            // Selectors 0 and 1 of the destination become the main and parameter selectors when
            // present.
            ArrayList Selectors = m_DestResult.Selectors;
            // Runs while m_Observer is still null, so the setter only stores the parameters and
            // builds no calculators; the Update call below does that once the observer exists.
            ParameterSet = parameters;
            if (Selectors.Count >= 1)
            {
                m_MainSelector = (string)Selectors[0];
            }
            if (Selectors.Count >= 2)
            {
                m_ParamSelector = (string)Selectors[1];
            }
            CreateObserver();
            Update();
        }

        public IQuantificationResults Results
        {
            get
            {
                return m_DestResult;
            }
        }
        #endregion
        #region Interface - Computations

        #endregion
        #region Specific Functions - Computations
        #endregion
        #region Global Members

        private void CreateObserver()
        {
            m_Observer = SubjectManager.CreateObserver("QuantifyStackProfileImageRatioCalculatorChannels");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            m_Observer.Update();
            // Only the source's subject entry is registered here; each per-ROI calculator observes
            // its own channel graphs.
            m_Observer.Register(m_SourceResult.SubjectEntry);
        }
        protected void OnUpdateObserver(object sender, System.EventArgs e)
        {
            Update();
        }
        /// <summary>
        /// Existing calculators are disposed before the table is cleared, so their observers and
        /// result objects are released, and then one calculator is created per ROI name. ROI names
        /// must be distinct, because Hashtable.Add throws ArgumentException on a duplicate key.
        /// </summary>
        private void Update()
        {

            foreach (CalculatorChannelRatio c in m_ROICalculators.Values )
            {
                c.Dispose();
            }
            m_ROICalculators.Clear();
            ArrayList ROIs = m_SourceResult.GetSelectorPossibilities("ROIs");
            foreach (string ROIName in ROIs)
            {
                // All calculators get the same m_ParameterSet reference, so they share one
                // parameter set until the setter replaces it and rebuilds them.
                m_ROICalculators.Add(ROIName, new CalculatorChannelRatio(m_SourceResult, m_DestResult, m_ParameterSet, ROIName));
            }
        }

        public override object ParameterSet
        {
            get
            {
                return m_ParameterSet;
            }
            set
            {
                // A value of another type is ignored and the current parameters stay in place.
                ParamsImageRatioCalculator v = (value as ParamsImageRatioCalculator);
                if (v != null)
                {
                    // The stored object comes from Clone; once the observer exists, a new set
                    // rebuilds every calculator through Update.
                    m_ParameterSet = (ParamsImageRatioCalculator)v.Clone();
                    if (m_Observer != null)
                    {
                        Update();
                    }
                }
            }
        }
        #endregion
        #region IDisposable
        /// <summary>
        /// Disposes every calculator, which disposes their graph and table result objects, and then
        /// the observer; m_Observer is set to null so a second call skips it.
        /// </summary>
        public override void Dispose(bool bDisposing)
        {
            foreach (CalculatorChannelRatio c in m_ROICalculators.Values)
            {
                c.Dispose();
            }
            m_ROICalculators.Clear();

            if (m_Observer != null)
            {
                m_Observer.Dispose();// von allen abmelden!!!
            }
            m_Observer = null;
        }
        #endregion
    }
    /// <summary>
    /// Each entry is created with the label passed here, so the field NominatorBackground shows as
    /// "Denominator Background" and Grynkiewiz as "Concentration". UpdateTable fills a fresh
    /// instance for every marker position.
    /// </summary>
    public class Table_ChannelRatio : Table
    {
        public TableEntry_Common Numerator;
        public TableEntry_Common Denominator;
        public TableEntry_Common Ratio;
        public TableEntry_Common NumeratorBackground;
        public TableEntry_Common NominatorBackground;
        public TableEntry_Common KD;
            public TableEntry_Common Rmin;
            public TableEntry_Common Rmax;
        public TableEntry_Common Fo;
                public TableEntry_Common Fs;
        public TableEntry_Common Grynkiewiz;



        public Table_ChannelRatio()
            : base(1)
        {
            Numerator = CreateCommonEntry("Numerator");
            Denominator = CreateCommonEntry("Denominator");
            Ratio = CreateCommonEntry("Ratio");

            NumeratorBackground = CreateCommonEntry("Numerator Background");
            NominatorBackground = CreateCommonEntry("Denominator Background");
            KD = CreateCommonEntry("KD");
            Rmin = CreateCommonEntry("Rmin");
            Rmax = CreateCommonEntry("Rmax");
            Fo = CreateCommonEntry("Fo");
            Fs = CreateCommonEntry("Fs");
            Grynkiewiz = CreateCommonEntry("Concentration");
        }
    }

    /// <summary>
    /// Computes the ratio graph and the marker table for one ROI; the outer computer creates it and
    /// disposes it again whenever the source results change.
    /// </summary>
    public class CalculatorChannelRatio : IDisposable
    {
        #region Members
        QuantificationResults m_SourceResults;
        QuantificationResults m_DestResults;
        IObserver m_Observer = null;
        IObserver m_ObserverTable = null;

        private string m_ROIName;

        private ResultObject m_GraphResult;
        private ResultObject m_TableResult;
        private ParamsImageRatioCalculator m_Params;
        /// <summary>
        /// Reference graph whose axis and sample indices the ratio graph follows: the denominator
        /// graph when it is found, otherwise the numerator graph.
        /// </summary>
        CommonDataStructures.IGraph m_LastGraph = null;
        /// <summary>
        /// Position marker subjects taken from the source results; UpdateTable reads all three and
        /// checks each for null.
        /// </summary>
        ITSubjectEntry<double> m_PositionMarkerAxisValue;
        ITSubjectEntry<bool> m_PositionMarkerEnabled;
        ITSubjectEntry<uint> m_PositionMarkerAxisIndex;
        /// <summary>
        /// Maps a channel name, taken from the "Channels" selector value, to the ResultObject
        /// holding this ROI's graph for that channel; a later object with the same channel name
        /// replaces the earlier one.
        /// </summary>
        SortedList m_ChannelGraphs = new SortedList();
        /// <summary>
        /// Numerator and denominator graphs picked in Update. They are assigned only when their
        /// channel is found, so a channel that is not found keeps the graph from a previous call.
        /// </summary>
        IGraph m_CurrentGraph1;
        IGraph m_CurrentGraph2;
        /// <summary>
        /// First destination selector; it keys the ROI name in the result selector map, and while
        /// it is empty no graph result object is created.
        /// </summary>
        string m_strResultSelectorGraphAndTables = string.Empty;
        string m_strResultSelectorParameter = string.Empty;


        #endregion
        #region Construction / Destruction / Creation
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Results">the resulsts where this compuiter store his results</param>
        public CalculatorChannelRatio(QuantificationResults SourceResults, QuantificationResults Results, ParamsImageRatioCalculator parameterSet, string ROIName)
        {

            m_PositionMarkerEnabled = SourceResults.PositionMarkerEnabled;
            m_PositionMarkerAxisValue = SourceResults.PositionMarkerAxisValue;
            m_PositionMarkerAxisIndex = SourceResults.PositionMarkerAxisIndex;

            m_DestResults = Results;
            m_SourceResults = SourceResults;
            m_ROIName = ROIName;
            m_Params = parameterSet;
            
            System.Collections.ArrayList Selectors = m_DestResults.Selectors;
            if (Selectors.Count >= 1)
            {
                m_strResultSelectorGraphAndTables = (string)Selectors[0];
            }
            if (Selectors.Count >= 2)
            {
                m_strResultSelectorParameter = (string)Selectors[1];
            }

            // Both observers are named after the runtime type, and the table observer gets a
            // suffix; the graph observer calls Update, the table observer calls UpdateTable.
            m_Observer = SubjectManager.CreateObserver(GetType().ToString());
            m_Observer.UpdateEvent += new ObserverUpdateHandler(m_Observer_UpdateEvent);

            // Selecting on the ROI name alone returns every result of that ROI; only graph objects
            // are kept and watched, so a change to any of them reruns Update.
            Hashtable HT = new Hashtable();
            HT.Add("ROIs",ROIName);
            ArrayList Channels = m_SourceResults.Select(HT, "");
            foreach (ResultObject c in Channels)
            {
                IGraph g = c.Object as IGraph;
                if (g != null)
                {
                    m_ChannelGraphs[(string)c.SelectorMap["Channels"]] = c;
                    m_Observer.Register(c.SubjectEntry);
                }
            }

            m_ObserverTable = SubjectManager.CreateObserver(GetType().ToString() + "_Table");
            m_ObserverTable.UpdateEvent += new ObserverUpdateHandler(m_Observer_UpdateEventTable);
            // Only the marker's axis index is registered with the table observer; the enabled flag
            // and the axis value are read in UpdateTable but are not watched.
            if (m_PositionMarkerAxisIndex != null)
            {
                m_ObserverTable.Register(m_PositionMarkerAxisIndex);
            }


            // Computes the graph and, at its end, the table, so both exist right after
            // construction.
            Update();
        }

        /// <summary>
        /// Releases both observers and disposes the graph and table result objects this calculator
        /// created. The fields are set to null so that a repeated call disposes nothing twice.
        /// </summary>
        public void Dispose()
        {
            m_DestResults = null;
            if (m_Observer != null)
            {
                m_Observer.Dispose();// von allen abmelden!!!
            }
            m_Observer = null;

            if (m_ObserverTable != null)
            {
                m_ObserverTable.Dispose();// von allen abmelden!!!
            }
            m_ObserverTable = null;

            if (m_GraphResult != null)
            {
                m_GraphResult.Dispose();
            }
            m_GraphResult = null;

            if (m_TableResult != null)
            {
                m_TableResult.Dispose();
            }
            m_TableResult = null;
        }

        private void m_Observer_UpdateEvent(object source, EventArgs e)
        {
            Update();
        }

        private void m_Observer_UpdateEventTable(object source, EventArgs e)
        {
            UpdateTable();
        }
        #endregion

        #region Helpers

        /// <summary>
        /// 
        /// </summary>
        /// <param name="graph">Graphen der gescannt werden soll</param>
        /// <param name="AxisIndex">Zu pruefender Stuetzstellen Index</param>
        /// <param name="Value">Out</param>
        protected bool FindGraphValue(IGraph graph, uint AxisIndex, out double Value)
        {
            // Value is 0 when the axis index is absent; a found value is read through GetPhysValAt
            // at the matching position.
            Value = 0;

            uint Pos;
            if (FindGraphIndex(graph, AxisIndex, out Pos))
            {
                Value = graph.GetPhysValAt(Pos).Value;
                return true;
            }

            return false;
        }
        /// <summary>
        /// Linear search for the first sample whose AxisIndex matches. Example: samples with axis
        /// indices 3, 5 and 7, searched for 5, give Index 1 and true. Index is 0 on a miss, which
        /// is also a valid position, so callers must check the return value.
        /// </summary>
        protected bool FindGraphIndex(IGraph graph, uint AxisIndex, out uint Index)
        {
            Index = 0;

            uint Count = graph.Count;
            for (uint i = 0; i < Count; i++)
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
        /// Returns the first graph object in the list and also stores it in m_LastGraph; a list
        /// without graphs returns null and leaves m_LastGraph unchanged.
        /// </summary>
        protected IGraph ExtractGraph(ArrayList List)
        {
            foreach (ResultObject O in List)
            {
                if (O.Object is IGraph)
                {
                    m_LastGraph = O.Object as IGraph;
                    return m_LastGraph;
                }
            }
            return null;
        }
        #endregion


        /// <summary>
        /// Builds a fresh table for the sample at the marker's axis index and assigns it to the
        /// table result object. If a marker subject is missing, the marker is disabled or no ratio
        /// graph exists, the table is stored unfilled.
        /// </summary>
        private void UpdateTable()
        {
             bool EverythingOk = true;
            try
            {


                Table_ChannelRatio Table = new Table_ChannelRatio();
                EverythingOk &= m_PositionMarkerAxisIndex!=null;
                EverythingOk &= m_PositionMarkerEnabled != null; 
                EverythingOk &= m_PositionMarkerAxisValue!= null;
                EverythingOk &= m_GraphResult != null;
                IGraph GraphResult = null;
                if (EverythingOk)
                {
                    // Enabled is read only after the null checks above have passed, so a missing
                    // subject is never dereferenced here.
                    EverythingOk &= m_PositionMarkerEnabled.Value;
                    GraphResult = m_GraphResult.Object as IGraph;
                }
                EverythingOk &= GraphResult != null;
                double Res = 0;
                // A channel without a graph keeps its default here, as in Update.
                double Nom = m_Params.NumeratorDefault;
                double Dom = m_Params.NominatorDefault;

                uint KeyForSearch =0;

                if (EverythingOk)
                {
                    KeyForSearch =  m_PositionMarkerAxisIndex.Value;
                    double dValue = m_PositionMarkerAxisValue.Value;
                    if (m_CurrentGraph1 != null)
                    {
                        // If the marker index is not a sample of the graph, EverythingOk turns
                        // false and the table stays unfilled.
                        EverythingOk &= FindGraphValue(m_CurrentGraph1, KeyForSearch, out Nom);
                    }
                    if (m_CurrentGraph2 != null)
                    {
                        EverythingOk &= FindGraphValue(m_CurrentGraph2, KeyForSearch,out Dom);
                    }
                    if (EverythingOk)
                    {
                        double FL = Nom-m_Params.NumeratorBackground;
                        double ZA = Dom-m_Params.NominatorBackground;

                        // Background-corrected values are stored cast to int, which truncates
                        // toward zero: 130.7 becomes 130.
                        Table.Numerator.Set((int)FL);
                        Table.Denominator.Set((int)ZA);
                        Table.NumeratorBackground.Set((int)m_Params.NumeratorBackground);
                        Table.NominatorBackground.Set((int)m_Params.NominatorBackground);
                        
                        // These placeholders stay when the ratio cannot be formed or the
                        // conversion is switched off.
                        Table.KD.Set("-");
                        Table.Rmin.Set("-");
                        Table.Rmax.Set("-");
                        Table.Fo.Set("-");
                        Table.Fs.Set("-");
                        Table.Grynkiewiz.Set("-");

                        // Same validity rule as in Update: the corrected denominator must be
                        // positive and the corrected numerator not negative. Example: Nom 120 with
                        // background 20 and Dom 60 with background 10 give FL 100, ZA 50 and Ratio
                        // 2.
                        if (ZA > 0 && FL >= 0)
                        {
                            bool bGrynkiewiz = m_Params.bCalculateAfterGrynkiewiz;
                            Res = FL / ZA;
                            Table.Ratio.SetDouble(Res, "");

                            if (bGrynkiewiz)
                            {
                                Table.KD.SetDouble(m_Params.KD, "");
                                Table.Rmin.SetDouble(m_Params.Rmin, "");
                                Table.Rmax.SetDouble(m_Params.Rmax, "");
                                Table.Fo.SetDouble(m_Params.Fo, "");
                                Table.Fs.SetDouble(m_Params.Fs, "");

                                // Example: KD 200, Rmin 0.5, Rmax 5, Fo 1, Fs 1 and Res 2 give FL
                                // 300, ZA 3 and a concentration of 100. A Res at or above Rmax
                                // makes ZA not positive, and a Res below Rmin makes FL negative;
                                // either case only writes a trace.
                                FL = m_Params.KD*(Res-m_Params.Rmin)*m_Params.Fo;
                                ZA = (m_Params.Rmax-Res)*m_Params.Fs;

                                if (ZA > 0 && FL >= 0)
                                {
                                    Res = FL / ZA;
                                    Table.Grynkiewiz.SetDouble(Res, "");
                                }
                                else
                                {
                                    EverythingOk = false;
                                    DebugTracer D0 = new DebugTracer();
                                    D0.WriteLine("Division by zero");
                                    D0.Trace();
                                }
                            }
                        }
                    }

                }

                // The table result object is created once, with the selector map and color of the
                // graph result, so graph and table are filed under the same selectors; the graph
                // result has to exist at that moment.
                if (m_TableResult == null)
                {
                    if (m_GraphResult != null)
                    {
                        m_TableResult = m_DestResults.CreateResultObject(m_GraphResult.SelectorMap, "Image_Ratio_Calculator");
                        m_TableResult.SetSelectorColor(m_strResultSelectorGraphAndTables, m_GraphResult.GetSelectorColor(m_strResultSelectorGraphAndTables));
                    }
                }
                m_TableResult.Object = Table;
            }
            catch (Exception e)
            {
                // Exceptions are written to a DebugTracer and not rethrown.
                DebugTracer D = new DebugTracer();
                D.Write(e);
                D.Trace();
                EverythingOk = false;
            }
        }

        /// <summary>
        /// Recomputes this ROI's ratio graph from the numerator and denominator channels named in
        /// the parameters, then refreshes the table.
        /// </summary>
        private void Update()
        {
            try
            {
                m_DestResults.SetMaximalPossibleValue("Image_Ratio_Calculator", 0);
                ResultObject RONom = null, ROZahl = null;

                m_LastGraph = null;
                bool bGrynkiewiz = m_Params.bCalculateAfterGrynkiewiz;

                // NumeratorGraphMap["Channels"] names the numerator channel, which is looked up
                // among this ROI's channel graphs.
                if (m_Params.NumeratorGraphMap != null)
                {
                    string s = (string)m_Params.NumeratorGraphMap["Channels"];
                    if(m_ChannelGraphs.Contains(s))
                    {
                        RONom = (ResultObject)m_ChannelGraphs[s];
                        m_CurrentGraph1 = RONom.Object as IGraph;
                        m_LastGraph = m_CurrentGraph1;
                    }
                }
                // This lookup runs last, so the denominator graph becomes m_LastGraph when both
                // channels are present.
                if (m_Params.NominatorGraphMap != null)
                {
                    string s = (string)m_Params.NominatorGraphMap["Channels"];
                    if(m_ChannelGraphs.Contains(s))
                    {
                        ROZahl = (ResultObject)m_ChannelGraphs[s];
                        m_CurrentGraph2 = ROZahl.Object as IGraph;
                        m_LastGraph = m_CurrentGraph2;
                    }
                }
                
                // With neither channel available, the graph result object is released; returning
                // here also skips the table refresh after the try block.
                if (m_CurrentGraph1 == null && m_CurrentGraph2 == null)
                {
                    if (m_GraphResult != null)
                    {
                        m_GraphResult.Dispose();
                    }
                    m_GraphResult = null;
                    return;
                }



                // Created once; it stays null while the first destination selector is empty.
                if (m_GraphResult == null)
                {
                    Hashtable SelectorMap = new Hashtable();
                    if (m_strResultSelectorGraphAndTables != string.Empty)
                    {
                        SelectorMap.Add(m_strResultSelectorGraphAndTables, m_ROIName);
                        m_GraphResult = m_DestResults.CreateResultObject(SelectorMap, "Image_Ratio_Calculator");
                        if (RONom != null)
                        {
                            m_GraphResult.SetSelectorColor(m_strResultSelectorGraphAndTables, RONom.GetSelectorColor("ROIs"));
                        }
                        // When both channels are present, the denominator's ROI color wins,
                        // because it is applied last.
                        if (ROZahl != null)
                        {
                            m_GraphResult.SetSelectorColor(m_strResultSelectorGraphAndTables, ROZahl.GetSelectorColor("ROIs"));
                        }
                    }
                }

                // Without a reference graph no samples can be produced, and the stored graph is
                // left as it was.
                if (m_LastGraph == null)
                {
                    return;
                }
                Graph Result = new Graph(m_LastGraph.Axis);
                Result.Label = ResLibrary.ResObj.Instance.GetString("ID_QuantificationComputers_Label");
                uint Count = m_LastGraph.Count;
                for (int i = 0; i < Count; i++)
                {
                    // The defaults stand in for a channel that has no graph.
                    double Zahl = m_Params.NumeratorDefault;
                    double Nom = m_Params.NominatorDefault;
                    // BError stays true while the sample is valid; a failed lookup or range check
                    // makes it false, and the point is written as 0.
                    bool BError = true;
                    double R = 0;

                    uint Index = m_LastGraph[(uint)i].AxisIndex;

                    if (m_CurrentGraph1 != null)
                    {
                        BError &= FindGraphValue(m_CurrentGraph1, Index, out Zahl);
                    }
                    if (m_CurrentGraph2 != null)
                    {
                        BError &= FindGraphValue(m_CurrentGraph2, Index, out Nom);
                    }

                    if (BError)
                    {

                        // Example: Zahl 120 with NumeratorBackground 20 and Nom 60 with
                        // NominatorBackground 10 give FL 100, ZA 50 and R = 2; a ZA of 0 or less,
                        // or a negative FL, gives 0.
                        double FL = Zahl - m_Params.NumeratorBackground;
                        double ZA = Nom - m_Params.NominatorBackground;

                        BError &= (ZA > 0 && FL >= 0);
                        if (BError)
                        {
                            R = FL / ZA;
                            if (bGrynkiewiz)
                            {
                                // The unit is set to "M" only once a sample reaches the
                                // conversion.
                                Result.Unit = "M";
                                FL = m_Params.KD*(R-m_Params.Rmin)*m_Params.Fo;
                                ZA = (m_Params.Rmax-R)*m_Params.Fs;

                                if (ZA > 0 && FL >= 0)
                                {
                                    R = FL / ZA;
                                }
                                else
                                {
                                    BError = false;
                                    DebugTracer D0 = new DebugTracer();
                                    D0.WriteLine("Division by zero");
                                    D0.Trace();
                                }
                            }
                        }
                    }
                    else
                    {
                        BError = false;
                    }

                    if (!BError)
                    {
                        R = 0;
                    }
                    // One output point per sample of m_LastGraph, at the same axis index.
                    GraphValue PValue = new GraphValue();
                    PValue.AxisIndex = m_LastGraph[(uint)i].AxisIndex;
                    PValue.Value = R;
                    Result.Add(PValue);
                }
                m_GraphResult.Object = Result;
          }
         
            catch (Exception e)
            {
                DebugTracer D = new DebugTracer();
                D.Write(e.Message);
                D.Trace();
                // After an exception the graph result object is released; the table is still
                // refreshed below and then stays unfilled.
                if (m_GraphResult != null)
                {
                    m_GraphResult.Dispose();
                }
                m_GraphResult = null;
            }
            UpdateTable();
        }
    }
}
