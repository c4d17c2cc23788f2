/*
 * Fits a first- or second-order exponential, chosen at construction, to the curve graph held by a
 * result object, and publishes three things: a fitted curve, a parameter table and the fitted
 * parameter vector. One observer watches the parent results, the result object and every entry
 * assigned through the Entry setters. When the range, trigger, auto-fit, range-marker or curve
 * entry changes, it calls DoFit. DoFit picks the x range, SetRangeValues orders it, and PerformFit
 * clamps it to the graph, copies the window, runs the fitter and writes the results. The fit and
 * table result objects are created on the first successful fit and reused afterwards. Dispose
 * releases them and unregisters the entries.
 */
using System;
using System.Drawing;
using System.Collections;

using SoftwarePatterns;
using CommonDataStructures;

namespace Quantification
{
	/// <summary>
	/// Its auto-fit and range-marker entries must be assigned before any update reaches DoFit,
	/// because DoFit reads them without a null check.
	/// </summary>
	public class QuantifyFitCalculatorObsolete : IDisposable {
		/// <summary>
		/// Stays null for any function type other than single or double exponential, in which case
		/// PerformFit returns without fitting.
		/// </summary>
		private Quantification.Algorithms.FitBaseFunction m_Function;
        public ApplicationMode AppMode;
		protected IObserver	m_Observer;
		protected QuantificationResults  m_ParentResults;
		protected QuantificationResults  m_TableFitResults;
        protected ResultObject m_ResultObject;
        protected ResultObject m_FitResult;
        protected ResultObject m_TableResult;
        protected ITSubjectEntry<System.Collections.ArrayList> m_ParamVectorEntry;
        protected ITSubjectEntry<double>  m_NormalizeFactorEntry;
		protected ITSubjectEntry<int>	m_TriggerFitEntry;
        protected ITSubjectEntry<int>	m_RangeMarkerActiveEntry;
        protected ITSubjectEntry<int>	m_RangeDataEntry;
        protected ITSubjectEntry<int>	m_AutoFitEntry;
        public FitFunctionType FunctionType;
        protected bool m_bRangeMarkerActive;
        /// <summary>
        /// Fit range in world x units. SetRangeValues keeps m_WorldX1 &lt;= m_WorldX2, and
        /// CheckWorldData pulls each bound back inside the graph's x span.
        /// </summary>
        private double m_WorldX1;
        private double m_WorldX2;

		//-------------------------------------------------------------
		// Constructor
        public QuantifyFitCalculatorObsolete(IQuantificationResults QResults, IQuantificationResults TablesFitResults, ResultObject resultObject, FitFunctionType _FunctionType) {
            FunctionType = _FunctionType;
            switch (FunctionType) {
                case FitFunctionType.eSingleExponential:
                    m_Function = new Quantification.Algorithms.Exponential_FirstOrder();
                    break;
                case FitFunctionType.eDoubleExponential:
                    m_Function = new Quantification.Algorithms.Exponential_SecondOrder();
                    break;
            }
            // The observer must exist before the registrations below.
            CreateObserver();

			m_ParentResults = QResults as QuantificationResults;
            m_TableFitResults = TablesFitResults as QuantificationResults;
            m_ResultObject = resultObject;

			m_Observer.Register(m_ParentResults.SubjectEntry);
            m_Observer.Register(resultObject.SubjectEntry);
		}

		//-----------------------------------------------------------------------
		private void CreateObserver() {
			m_Observer = SubjectManager.CreateObserver("QuantifyFitCalculatorObsolete");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
		}

        //-----------------------------------------------------------------------
        private void OnUpdateObserver(object sender, System.EventArgs e)
		{
            // Every notification is ignored while the result object's entry is invalid.
            if (!m_ResultObject.SubjectEntry.IsValid)
            {
                return;
            }
            // Several entries may change in one notification, but they collapse into a single
            // DoFit call.
            bool bChanged = false;
            if (m_Observer.HasEntryChanged(m_RangeDataEntry))
            {
                bChanged = true;
            }
            if (m_Observer.HasEntryChanged(m_TriggerFitEntry))
            {
                bChanged = true;
            }
            if (m_Observer.HasEntryChanged(m_ResultObject.SubjectEntry))
            {
                bChanged = true;
            }
            if (m_Observer.HasEntryChanged(m_AutoFitEntry))
            {
                bChanged = true;
            }
            if (m_Observer.HasEntryChanged(m_RangeMarkerActiveEntry))
            {
                bChanged = true;
            }

            if (bChanged)
            {
                DoFit();
            }
		}

        //-----------------------------------------------------------------------
        private PointF MinY(PointF p1, PointF p2)
        {
            // On equal Y the first point wins, so the earlier sample is kept.
            if (p1.Y <= p2.Y)
            {
                return new PointF(p1.X, p1.Y);
            }
            else
            {
                return new PointF(p2.X, p2.Y);
            }
        }

        //-----------------------------------------------------------------------
        public void DoFit() {
            // Both flags are read afresh on each call, so the latest GUI state decides the fit
            // mode.
            bool bAutoFit = (bool)((ISubjectEntryReadOnly)m_AutoFitEntry).Get();
            bool bFitRange = (bool)((ISubjectEntryReadOnly)m_RangeMarkerActiveEntry).Get();

            // In FRAP mode without an active range marker, the range comes from the curve itself.
            // The start is the first point after the first sample flagged PauseAfter, or the
            // lowest-Y point when no sample has the flag. For example, with Y = 5, 3, 4 and
            // PauseAfter set on point 1, iteration 2 replaces ptMin with point 2 and breaks, so
            // the fit starts at point 2's x.
            if (AppMode == ApplicationMode.eFRAP && !bFitRange) {
                if (m_ResultObject == null) return;

                PointF ptMin = new PointF(0,0);
                IGraph CurveGraph = m_ResultObject.Object as IGraph;
                if (CurveGraph.Count <= 0) return;           
                bool bPauseBefore = false;
                for (uint i = 0; i < CurveGraph.Count; i++) {
                    PhysicalGraphValue grStruct = (PhysicalGraphValue)CurveGraph.GetPhysValAt(i);
                    if (i == 0) {
                        ptMin = grStruct.ToPointF();
                    } else {
                        ptMin = MinY(ptMin, grStruct.ToPointF());
                    }
                    if (bPauseBefore) {
                        ptMin = grStruct.ToPointF();
                        break;
                    }
                    bPauseBefore = grStruct.PauseAfter;
                }

                // The range always ends at the last sample's x.
                PointF max = (PointF)CurveGraph.GetPhysPointFValAt(CurveGraph.Count - 1);
                SetRangeValues(ptMin.X, max.X);
                // The FRAP range is always applied, whatever the range-marker flag says.
                PerformFit(bAutoFit, true);
            } else {
                // Otherwise the range comes from the range data entry, whose two values may be in
                // either order.
                TwoValues Range = (TwoValues)((ISubjectEntryReadOnly)m_RangeDataEntry).Get();
                SetRangeValues(Range.val1, Range.val2);
                PerformFit(bAutoFit, bFitRange);
            }
        }

        //-----------------------------------------------------------------------
        public void SetRangeValues(double x1, double x2) {
            // Orders the bounds, so (8, 2) is stored as X1 = 2 and X2 = 8.
            if (x1 > x2) {
                m_WorldX1 = x2;
                m_WorldX2 = x1;
            } else {
                m_WorldX1 = x1;
                m_WorldX2 = x2;
            }
        }

        //-----------------------------------------------------------------------
        private void CheckWorldData(IGraph graph){
            // Each bound is checked on its own against the first and last sample x, which assumes
            // x rises along the graph. With first = 0 and last = 10, X1 = -3 becomes 0 and X2 = 12
            // becomes 10, but X1 = 15 also becomes 0, not 10.
            if (graph != null) {
                if (graph.Count > 0) {
                    PointF first = (PointF)graph.GetPhysPointFValAt(0);
                    PointF last = (PointF)graph.GetPhysPointFValAt(graph.Count-1);
                    if (m_WorldX1 < first.X || m_WorldX1 > last.X) {
                        m_WorldX1 = first.X;
                    }
                    if (m_WorldX2 > last.X || m_WorldX2 < first.X) {
                        m_WorldX2 = last.X;
                    }
                }
            }
        }


        //-----------------------------------------------------------------------
        public void PerformFit(bool bAutoFit, bool bFitRange) {            
            try {
                // Auto-fit is honoured only when a parameter vector entry exists; otherwise the
                // manual path is taken.
                bAutoFit = (bAutoFit && (m_ParamVectorEntry != null));

                if (m_ResultObject == null) return;
                if (m_Function == null) return;

                ArrayList ParamVector = new ArrayList();
                IGraph CurveGraph = (IGraph)m_ResultObject.Object;

                CheckWorldData(CurveGraph);
                uint iLeft = 0;
                // Without an active range, the whole graph is fitted.
                uint iRight = CurveGraph.Count - 1;
                // FindNearestIndex maps each clamped world bound to the index of the nearest
                // sample.
                uint iLeftWorld = (uint)GraphConvert.FindNearestIndex(m_WorldX1, CurveGraph);
                uint iRightWorld = (uint)GraphConvert.FindNearestIndex(m_WorldX2, CurveGraph);

                if (bFitRange) {
                    iLeft = iLeftWorld;
                    iRight = iRightWorld;
                }

                // The window is inclusive: iLeft = 3 and iRight = 7 give 5 points. A window of
                // fewer than two points produces no fit.
                int Count = (int)(iRight - iLeft) + 1;
                if (Count <= 1) return;

                double[]  AbscisseArray = new double[Count];
                double[]  DataArray = new double[Count];
                double[]  FitCurveArray = new double[Count];
                double[] FitParamArray = null;

                // Copies the window into zero-based arrays, so source index iLeft lands at
                // position 0.
                for (uint i = iLeft; i < iLeft + Count; i++) {
                    PointF gr = (PointF)CurveGraph.GetPhysPointFValAt(i);
                    AbscisseArray[i - iLeft] = gr.X;
                    DataArray[i - iLeft] = gr.Y;
                }

                Quantification.Algorithms.ExpDataFitter expDataFitter = new Quantification.Algorithms.ExpDataFitter(m_Function);
                // The fitter works on normalized amplitudes and returns the factor used.
                // CreateNewTable multiplies amplitude and infinity parameters by it to give back
                // data units.
                double amplitudeNormFactor = expDataFitter.SetDataAndNormalize(AbscisseArray, DataArray);                
                // The iteration count is set after the data, before any fit runs.
                expDataFitter.IterationsCount = 50;
                                
                // Auto-fit frees every parameter and starts from the fitter's own guess. Manual
                // fit starts from the values in the parameter vector and holds those marked Hold.
                // An empty vector stops here, leaving earlier results untouched.
                if (bAutoFit) {
                    m_Function.UnfixParams();
                    FitParamArray = expDataFitter.GetInitialGuess();
                } else {
                    FitParamArray = GetParamVectorFromSubject();
                    FixParameters();
                    if (FitParamArray.GetLength(0) == 0) {
                        return;
                    }
                }

                // Evaluates the model on the same abscissae as the data window, so the curve and
                // the data share indices.
                FitCurveArray = m_Function.GetDatapoints(FitParamArray, AbscisseArray);
                
                // call the fitting function
                FitParamArray = expDataFitter.DoFit(FitParamArray);
                FitCurveArray = m_Function.GetDatapoints(FitParamArray, AbscisseArray);


                //create the new map iff it doesn't already exists
                if (m_FitResult == null) {
                    // Created once and reused on later fits. It is keyed by the source result's
                    // selector map and the name "Fit".
                    m_FitResult = m_ParentResults.CreateResultObject(m_ResultObject.SelectorMap, "Fit");
                }


                //set the new Graphical result contents
                m_FitResult.Object = (Graph)CreateNewGraph(CurveGraph, FitCurveArray, iLeft, iRight);


                //create the new Table result iff it doesn't already exists
                if (m_TableResult == null) {
                    m_TableResult = m_TableFitResults.CreateResultObject(m_ResultObject.SelectorMap, "Fit");
                }


                // The normalize factor is set before the table is built and before
                // SubjectManager.Update so that the table and observers see the factor of this fit.
                if (m_NormalizeFactorEntry != null) {
                    m_NormalizeFactorEntry.Set(amplitudeNormFactor);
                }

                //set the new tabular result contents
                m_TableResult.Object = CreateNewTable(FitParamArray);


                //update the fitting param vector, i.e update the gui
                SetParamVectorValues(FitParamArray);
                
                // Publishes the changed result objects and entries to their observers in one pass.
                SubjectManager.Update();
            } catch (Exception) {
            }

        }



        //-----------------------------------------------------------------------
        private void SetParamVectorValues(double [] array) {
            // When the stored list is empty, it is filled with one ParamInfo per value, each with
            // Hold false. Otherwise values are overwritten by index, which keeps each Hold flag
            // the user set. In that case the list needs at least as many items as the array.
            if (array == null) return;
            if (m_ParamVectorEntry != null) {
                bool bCreate = false;
                System.Collections.ArrayList ParamVector = (System.Collections.ArrayList)m_ParamVectorEntry.Get();
                if (ParamVector.Count == 0) {
                    bCreate = true;
                }
                for (int i=0; i < array.GetLength(0); i++) {
                    if (bCreate) {
                        ParamInfo pi = new ParamInfo();
                        pi.Value = array[i];
                        pi.Hold = false;
                        ParamVector.Add(pi);
                    } else {
                        ParamInfo pi = (ParamInfo)ParamVector[i];
                        pi.Value = array[i];
                    }
                }
                m_ParamVectorEntry.Set( ParamVector );                
                m_Observer.Update();
            }
        }
        

        //-----------------------------------------------------------------------
        private void FixParameters() {
            // Index i in the parameter vector maps to parameter i of the fit function, so the list
            // order must match the function's parameter order.
            if (m_ParamVectorEntry != null) {
                System.Collections.ArrayList ParamVector = (System.Collections.ArrayList)m_ParamVectorEntry.Get();
                for (int i=0; i < ParamVector.Count; i++) {
                    ParamInfo pi = (ParamInfo)ParamVector[i];
                   m_Function.SetParameterFix(i, pi.Hold );
                }
            }
        }

        //-----------------------------------------------------------------------
        private double[] GetParamVectorFromSubject() {
            // Returns null when no parameter vector entry has been assigned.
            if (m_ParamVectorEntry != null) {
                ArrayList ParamVector = (ArrayList)m_ParamVectorEntry.Get();
                double[] array = new double[ParamVector.Count];
                for (int i=0; i < ParamVector.Count; i++) {
                    ParamInfo pi = (ParamInfo)ParamVector[i];
                    array[i] = pi.Value;
                }
                return array;
            }
            return null;
        }


        //-----------------------------------------------------------------------
        private CommonDataStructures.IGraph CreateNewGraph(CommonDataStructures.IGraph OriginalGraph, double[] YDataArray, uint iLeft, uint iRight) {
            // The new graph shares the original axis and copies each sample's AxisIndex, so the
            // fitted Y values line up with the source samples from iLeft to iRight.
            if (YDataArray == null) return null;
            CommonDataStructures.Graph NewGraph = new CommonDataStructures.Graph(OriginalGraph.Axis);
            int iCount = (int)(iRight - iLeft) + 1;
            GraphValue gv;
            for (uint i = iLeft; i < iLeft + iCount; i++) {
                gv.AxisIndex = OriginalGraph[i].AxisIndex;
                gv.Value = YDataArray[i - iLeft];
                NewGraph.Add(gv);
            }
            return NewGraph;
        }

        //---------------------------------------------------------------
		public void Dispose() {
            // The parameter list is cleared and written back so that watchers of that entry see an
            // empty vector. After that each assigned entry is unregistered, and the observer is
            // disposed last.
            if (m_FitResult != null) m_FitResult.Dispose();
            if (m_TableResult != null) m_TableResult.Dispose();

            if (m_ParamVectorEntry != null) {
                System.Collections.ArrayList ParamVector = (System.Collections.ArrayList)m_ParamVectorEntry.Get();
                ParamVector.Clear();
                m_ParamVectorEntry.Set(ParamVector);
                m_Observer.UnRegister(m_ParamVectorEntry);
            }
            if (m_TriggerFitEntry != null)          m_Observer.UnRegister(m_TriggerFitEntry);
            if (m_NormalizeFactorEntry != null)     m_Observer.UnRegister(m_NormalizeFactorEntry);
            if (m_AutoFitEntry != null)             m_Observer.UnRegister(m_AutoFitEntry);
            if (m_RangeDataEntry != null)           m_Observer.UnRegister(m_RangeDataEntry);
            if (m_RangeMarkerActiveEntry != null)   m_Observer.UnRegister(m_RangeMarkerActiveEntry);
            if (m_Observer != null)                 m_Observer.Dispose();
		}



        //-----------------------------------------------------------------------
		public ITSubjectEntry<double> EntryNormFactor {
			// Each setter stores the entry and registers it with the observer, which the
			// constructor always creates, so later changes to the entry reach OnUpdateObserver.
			set {
				m_NormalizeFactorEntry = value;
				if (m_Observer != null) {
					m_Observer.Register(value);
				}
			}
		}

        //-----------------------------------------------------------------------
		public ITSubjectEntry<System.Collections.ArrayList> EntryParamVector {
			set {
				m_ParamVectorEntry = value;
				if (m_Observer != null) {
					m_Observer.Register(value);
				}
			}
		}

		//-----------------------------------------------------------------------
		public ITSubjectEntry<int> EntryTriggerFit {
			// Any change to this entry forces a refit, whatever value it holds.
			set {
				m_TriggerFitEntry = value;
				if (m_Observer != null) {
					m_Observer.Register(value);
				}
			}
		}


        //-----------------------------------------------------------------------
		public ITSubjectEntry<int> EntryAutoFit {
			set {
				m_AutoFitEntry = value;
				if (m_Observer != null) {
					m_Observer.Register(value);
				}
			}
		}


        //-----------------------------------------------------------------------
        public ITSubjectEntry<int> EntryRangeData {
            set {
                m_RangeDataEntry = value;
                if (m_Observer != null) {
                    m_Observer.Register(value);
                }
            }
        }


        //-----------------------------------------------------------------------
        public ITSubjectEntry<int> EntryEnableRanger {
            // DoFit reads this entry's value as the range-marker flag that chooses between a
            // whole-graph fit and a ranged fit.
            set {
                m_RangeMarkerActiveEntry = value;
                if (m_Observer != null) {
                    m_Observer.Register(value);
                }
            }
        }


        //-----------------------------------------------------------------------
        private CommonDataStructures.Table CreateNewTable(double[] ParamVector) {

            // Reads the normalize factor that PerformFit stored just before building the table, so
            // the entry must be assigned. Cells stay "-" unless enough parameters exist. Three or
            // more fill amplitude 1 = -p0·factor, tau 1 = p1 and infinity = p2·factor, and exactly
            // five also fill amplitude 2 = -p3·factor and tau 2 = p4. Each is rounded to four
            // decimals, so p0 = 0.5 with factor 200 shows -100. Tau values are not scaled.
            double normFactor = (double)m_NormalizeFactorEntry.Get();
            Table_DataFit TableDataFit = new Table_DataFit();
            TableDataFit.Amplitude1.Set("-");
            TableDataFit.Tau1.Set("-");
            TableDataFit.InfinityValue.Set("-");
            TableDataFit.Amplitude2.Set("-");
            TableDataFit.Tau2.Set("-");

            if (ParamVector != null) {
                if (ParamVector.Length >= 3) {
                    TableDataFit.Amplitude1.SetDouble(Math.Round(ParamVector[0] * normFactor * -1, 4), "");
                    TableDataFit.Tau1.SetDouble(Math.Round(ParamVector[1], 4), "");
                    TableDataFit.InfinityValue.SetDouble(Math.Round(ParamVector[2] * normFactor, 4), "");
                }
                if (ParamVector.Length == 5) {
                    TableDataFit.Amplitude2.SetDouble(Math.Round(ParamVector[3] * normFactor * -1, 4), "");
                    TableDataFit.Tau2.SetDouble(Math.Round(ParamVector[4], 4), "");
                }
            }
            return TableDataFit;
        }

	}
}
