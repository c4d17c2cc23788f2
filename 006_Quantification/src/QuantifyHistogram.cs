using System;
using System.Collections;
using SoftwarePatterns;
using CommonDataStructures;
using CommonDataStructures.ROIs;
namespace Quantification {
    /// <summary>
    /// Owns the histogram calculator, its result collection and a discrete-values setting. Results
    /// are organised by channel, then by ROI.
    /// </summary>
    public class QuantifyHistogram: IDisposable {

        /// <summary>
        ///    Constuctor for the Calculator Framework
        /// </summary>
        public QuantifyHistogram(CalculatorSourceData ResourceInfo) {
            m_Subject = SubjectManager.CreateSubject("QuantifyHistogram");

            // Defaults to showing discrete pixel values.
            m_DiscreteValues = m_Subject.CreateEntry<bool>("DiscreteValues", true);           
            
            m_ResourceInfo = ResourceInfo;

            m_Results = new QuantificationResultsCollection();
            ArrayList hiearchy = new ArrayList();
            hiearchy.Add("Channels");
            hiearchy.Add("ROIs");
            QuantificationResults results = m_Results.CreateQuantificationResults(hiearchy);
            results.Name = "Histogram";

            m_Calculator = new CalculatorHistogram(m_ResourceInfo, results);
        }
        
        /// <summary>
        /// The calculator is disposed before the results it writes into.
        /// </summary>
        public void Dispose() {
            m_Calculator.Dispose();
            m_Results.Dispose();
        }

        /// <summary>
        ///   The results of the quantification for each channel and ROI of the current image or null
        /// </summary>
        public QuantificationResultsCollection ResultsCollection {
            get {
                return m_Results;
            }
        }

        public ITSubjectEntry<int> CurrentImage {
            get {
                    return m_ResourceInfo.ViewerCurrentImage;
            }
        }

        public ITSubjectEntry<int[]> ViewerDimPositions {
            get {
                return m_ResourceInfo.ViewerDimPositions;
            }
        }

        public ITSubjectEntry<ObjectChangeDescription> ROISet {
            get {
                return m_ResourceInfo.ROISetEntry;
            }
        }

        /// <summary>
        ///   Specifies if the pixel values should displayed as discrete values or continous values
        /// </summary>
        public ITSubjectEntry<bool> DiscreteValues {
            get {
                return m_DiscreteValues;
            }
        }

        /// <summary>
        ///   Get a reference to the container of QuantificationResult of the specified
        ///   calculator
        /// </summary>
        public QuantificationResults ROIChannelResults {
            get {
                return m_Calculator.Results;
            }
        }


        protected ISubject m_Subject;                   
        private CalculatorSourceData  m_ResourceInfo;
        private CalculatorHistogram m_Calculator;
        private ITSubjectEntry<bool> m_DiscreteValues;
        private QuantificationResultsCollection m_Results;
    }
}
