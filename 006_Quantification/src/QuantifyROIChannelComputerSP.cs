/*
 * Builds one output graph, sample by sample, from up to four graphs picked out of the source
 * results by the selector maps in a ROIChannelCalcParams, and stores it in a result object created
 * in the destination results. An observer watches the source results and the picked graphs. A
 * change of the source redoes the selection and re-registration, and every notification recomputes
 * the graph. The constructor sets the parameters, creates the observer and the result object, and
 * registers entries in that order, because each later step reads what an earlier one set.
 */
using System;
using System.Drawing;
using System.Collections;

using SoftwarePatterns;
using CommonDataStructures;

namespace Quantification
{
    /// <summary>
    /// Berechnet aus den ausgewaehlten Graphen ZA, ZB, NA und NB den Graphen V*(ZA-ZB)/(NA-NB), jeweils mit ihren Konstanten gewichtet.
    /// </summary>
    public class QuantifyROIChannelComputerSP : QuantifyStackProfileComputerBase
    {
        #region Basic Members
        /// <summary>
        /// Its UpdateEvent drives OnUpdateObserver; it is created in CreateObserver and disposed in
        /// Dispose.
        /// </summary>
        private IObserver m_Observer = null;
        /// <summary>
        /// Written only through the ParameterSet setter, which stores null for a value of another
        /// type.
        /// </summary>
        private ROIChannelCalcParams m_ParameterSet = null;
        #endregion

        #region Construction / Destruction / Creation
        public QuantifyROIChannelComputerSP(ROIChannelCalcParams parameters, IQuantificationResults SourceResults, IQuantificationResults DestResults, string Name)
            : base(SourceResults, DestResults, Name)
        {
            // The first destination selector becomes the key under which the output result object
            // is filed.
            m_Selectors = DestResults.Selectors;
            if (m_Selectors.Count > 0)
            {
                m_MainSelector = (string)m_Selectors[0];
            }
            // Parameters must be in place first, because RegisterSelectedResultObjects and
            // CalcResultGraph below read them.
            ParameterSet = parameters;
            CreateObserver();
            // Must come before RegisterSelectedResultObjects, which writes the computed graph into
            // m_RatioGraphResult.
            CreateNewResult();
            RegisterSourceResults();
            RegisterSelectedResultObjects();

            m_RatioGraphResult.Object = CalcResultGraph(parameters, m_SourceResult);
        }
        /// <summary>
        /// Creates the output result object with the selector map {main selector:
        /// "ROI_Channel_Calculator"}, names it from that map and colors it black; with no
        /// destination selectors nothing is created.
        /// </summary>
        private void CreateNewResult()
        {
            if (m_Selectors.Count > 0)
            {
                m_MainSelector = (string)m_Selectors[0];
                Hashtable hash = new Hashtable();
                hash.Add(m_MainSelector, "ROI_Channel_Calculator");
                m_RatioGraphResult = m_DestResult.CreateResultObject(hash, "ROI_Channel_Calculator");
                m_DestResult.SetMaximalPossibleValue("ROI_Channel_Calculator", 0);
                m_RatioGraphResult.Name = QuantifySelectionInfo.CreateName(hash);
                m_RatioGraphResult.SetSelectorColor(m_MainSelector, Color.Black);
            }
        }
        #endregion
        #region Interface - Computations
        /// <summary>
        /// Watching the source's own subject entry lets OnUpdateObserver tell that the selections
        /// must be redone.
        /// </summary>
        private void RegisterSourceResults()
        {
            m_Observer.Register(m_SourceResult.SubjectEntry);
        }

        /// <summary>
        /// Registriert die oben herausgesuchten Ergebnisobjekte beim Observer, wenn 
        /// auch wirklich alle herausgesucht wurden. Danach wird der Ergebnisgraph berechnet.
        /// </summary>
        private void RegisterSelectedResultObjects()
        {
            // Die gewünschten Kombinationen von Selektoren erstellen die Ergebnisobjekte
            ArrayList NA_ZA_Result = null, NB_ZB_Result = null,
            NA_ZA_Default_Result = null, NB_ZB_Default_Result = null;

            bool bOk = true;

            // Alle alten Ergebnisobjekte vom Observer ausregistrieren
            foreach (ResultObject obj in m_RegisteredResultObjectList)
            {
                // Entries from the previous selection are dropped first, so graphs that are no
                // longer selected stop notifying this computer.
                IGraph g = obj.Object as IGraph;
                if (g != null)
                {
                    m_Observer.UnRegister(obj.SubjectEntry);
                }
            }

            m_RegisteredResultObjectList.Clear();

            // A null selection is skipped and leaves bOk unchanged; Calculate then uses the
            // default value for that term on every sample.
            if (m_ParameterSet.Selection_ZA != null)
            {
                NA_ZA_Result = m_SourceResult.Select(m_ParameterSet.Selection_ZA, "");
                ResultObject r = ExtractGraphResultObject(NA_ZA_Result);
                // bOk turns false if the selection yields no graph result object; that null still
                // goes into the list, but the list is cleared below before anything is registered.
                bOk &= (r != null);
                m_RegisteredResultObjectList.Add(r);
            }
            if (m_ParameterSet.Selection_ZB != null)
            {
                NB_ZB_Result = m_SourceResult.Select(m_ParameterSet.Selection_ZB, "");
                ResultObject r = ExtractGraphResultObject(NB_ZB_Result);
                bOk &= (r != null);
                m_RegisteredResultObjectList.Add(r);
            }
            if (m_ParameterSet.Selection_NA != null)
            {
                NA_ZA_Default_Result = m_SourceResult.Select(m_ParameterSet.Selection_NA, "");
                ResultObject r = ExtractGraphResultObject(NA_ZA_Default_Result);
                bOk &= (r != null);
                m_RegisteredResultObjectList.Add(r);
            }
            if (m_ParameterSet.Selection_NB != null)
            {
                NB_ZB_Default_Result = m_SourceResult.Select(m_ParameterSet.Selection_NB, "");
                ResultObject r = ExtractGraphResultObject(NB_ZB_Default_Result);
                bOk &= (r != null);
                m_RegisteredResultObjectList.Add(r);
            }

            // Nur wenn die Selektionen erstmal alle erfolgreich waren, werden die Ergebnisobjekte
            // beim Observer registriert, d.h. auf aktuelle Aenderungen beobachtet.
            if (bOk)
            {
                foreach (ResultObject o in m_RegisteredResultObjectList)
                {
                    m_Observer.Register(o.SubjectEntry);
                }
            }
            else
            {
                // If one selection fails, none of the graphs is watched, and only a change of the
                // source entry starts the next selection attempt.
                m_RegisteredResultObjectList.Clear();
            }

            // Jetzt wird der Graph berechnet. Alle Werte werden im Fall eines Fehlers auf Null gesetzt.
            m_RatioGraphResult.Object = CalcResultGraph(m_ParameterSet, m_SourceResult);
        }
        #endregion
        #region Specific Functions - Computations
        /// <summary>
        /// Passes the parameters into Calculate in the order ZA, ZB, NA, NB, so they become
        /// CV1..CV4 and HT_1..HT_4 there: terms 1 and 2 form the numerator, and terms 3 and 4 form
        /// the denominator.
        /// </summary>
        public IGraph CalcResultGraph(ROIChannelCalcParams Params, IQuantificationResults SourceResults)
        {
            IGraph ResultGraph = Calculate(SourceResults,
                Params.Const_V,
                Params.Const_ZA,
                Params.Const_ZB,
                Params.Const_NA,
                Params.Const_NB,
                Params.Default_ZA_Val,
                Params.Default_ZB_Val,
                Params.Default_NA_Val,
                Params.Default_NB_Val,
                Params.Selection_ZA,
                Params.Selection_ZB,
                Params.Selection_NA,
                Params.Selection_NB);
            return ResultGraph;
        }
        #endregion
        #region Global Members

        private void CreateObserver()
        {
            m_Observer = SubjectManager.CreateObserver("QuantifyROIChannelComputerSP");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            m_Observer.Update();
        }
        protected void OnUpdateObserver(object sender, System.EventArgs e)
        {
            // Selections are redone only when the source entry itself changed; a change in one of
            // the watched graphs only needs the recalculation below.
            if (m_Observer.HasEntryChanged(m_SourceResult.SubjectEntry))
            {
                RegisterSelectedResultObjects();
            }

            m_RatioGraphResult.Object = CalcResultGraph(m_ParameterSet, m_SourceResult);
        }
        /// <summary>
        /// Returns a new graph with one point per sample of m_LastGraph, or null when no reference
        /// graph is available. Each point weights the four values with their constants and scales
        /// the quotient by Const_V.
        /// </summary>
        private IGraph Calculate(IQuantificationResults SourceResult,
            double Const_V, double Const_ZA, double Const_ZB, double Const_NA, double Const_NB,
            double CV1, double CV2, double CV3, double CV4,
            Hashtable HT_1, Hashtable HT_2, Hashtable HT_3, Hashtable HT_4)
        {
            ArrayList List1 = null, List2 = null, List3 = null, List4 = null;

            // m_LastGraph is cleared so that a graph left from an earlier call cannot supply the
            // axis; if it is still null after the four selections, no result is built.
            m_LastGraph = null;
            IGraph Graph_1 = null, Graph_2 = null, Graph_3 = null, Graph_4 = null;

            // An absent or empty selection leaves its graph null, so the matching default CVn is
            // used for every sample.
            if (HT_1 != null && HT_1.Count > 0)
            {
                List1 = SourceResult.Select(HT_1, "");
                Graph_1 = ExtractGraph(List1);
            }
            if (HT_2 != null && HT_2.Count > 0)
            {
                List2 = SourceResult.Select(HT_2, "");
                Graph_2 = ExtractGraph(List2);
            }
            if (HT_3 != null && HT_3.Count > 0)
            {
                List3 = SourceResult.Select(HT_3, "");
                Graph_3 = ExtractGraph(List3);
            }
            if (HT_4 != null && HT_4.Count > 0)
            {
                List4 = SourceResult.Select(HT_4, "");
                Graph_4 = ExtractGraph(List4);
            }

            if (m_LastGraph == null)
            {
                return null;
            }
            // The output reuses the axis of m_LastGraph and has the same axis indices.
            Graph Result = new Graph(m_LastGraph.Axis);
            Result.Label = ResLibrary.ResObj.Instance.GetString("ID_QuantificationComputers_FreeCalc");
            uint Count = m_LastGraph.Count;
            for (uint i = 0; i < Count; i++)
            {
                double R = 0;
                // The defaults are copied again for each sample, because an out argument is always
                // overwritten by FindGraphValue.
                double l_CV1, l_CV2, l_CV3, l_CV4;
                l_CV1 = CV1;
                l_CV2 = CV2;
                l_CV3 = CV3;
                l_CV4 = CV4;
                uint Index = m_LastGraph[i].AxisIndex;
                bool bOk = true;

                // A graph that has no sample at this axis index makes bOk false, and the point is
                // written as 0.
                if (Graph_1 != null)
                {
                    bOk &= FindGraphValue(Graph_1, Index, out l_CV1);
                }
                if (Graph_2 != null)
                {
                    bOk &= FindGraphValue(Graph_2, Index, out l_CV2);
                }
                if (Graph_3 != null)
                {
                    bOk &= FindGraphValue(Graph_3, Index, out l_CV3);
                }
                if (Graph_4 != null)
                {
                    bOk &= FindGraphValue(Graph_4, Index, out l_CV4);
                }

                if (bOk)
                {
                    // Example: CV1=10, CV2=2, CV3=5, CV4=1, all weights 1 and V=2 give Nominator
                    // 8, Dominator 4 and R = 2*8/4 = 4. A Dominator of 0 gives R = 0 instead of a
                    // division.
                    double Dominator = (l_CV3 * Const_NA - l_CV4 * Const_NB);
                    double Nominator = (l_CV1 * Const_ZA - l_CV2 * Const_ZB);
                    if (Dominator != 0)
                    {
                        R = (Const_V * Nominator) / Dominator;
                    }
                    else
                    {
                        bOk = false;
                    }

                    if (!bOk)
                    {
                        R = 0;
                    }
                }
                // Every input sample produces one point, and invalid ones carry 0, so the output
                // has as many points as m_LastGraph.
                GraphValue PValue = new GraphValue();
                PValue.AxisIndex = m_LastGraph[i].AxisIndex;
                PValue.Value = R;
                Result.Add(PValue);
            }
            return Result;
        }

        /// <summary>
        /// The setter uses as, so a value of any other type stores null.
        /// </summary>
        public override object ParameterSet
        {
            get
            {
                return m_ParameterSet;
            }
            set
            {
                m_ParameterSet = (value as ROIChannelCalcParams);
            }
        }
        #endregion

        #region IDisposable
        /// <summary>
        /// Disposes the base first, then the observer created in CreateObserver.
        /// </summary>
        public override void Dispose(bool bDisposing)
        {
            base.Dispose(bDisposing);
            if (m_Observer != null)
            {
                m_Observer.Dispose();
            }
        }
        #endregion
    }
}
