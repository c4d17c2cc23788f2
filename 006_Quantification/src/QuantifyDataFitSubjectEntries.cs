using System;
using System.Collections;
using System.Collections.Generic;
using CommonDataStructures;
using SoftwarePatterns;
namespace Quantification { 
    /// <summary>
    /// Subject entries that drive curve fitting. The range marker, range data and auto-fit entries
    /// come from the caller and are not owned here. The others belong to this subject and are
    /// released with it.
    /// </summary>
    public class QuantifyDataFitSubjectEntries : IDisposable
    {
        protected ISubject m_Subject;

        public QuantifyDataFitSubjectEntries(ITSubjectEntry<bool> seRangeMarkerActiveEntry, ITSubjectEntry<TwoValues> seRangeDataEntry, ITSubjectEntry<bool> seAutoFitEntry)
    	{
            CreateQuantifyDataFitSubject(seRangeMarkerActiveEntry, seRangeDataEntry, seAutoFitEntry);
	    }

        /// <summary>
        /// The Fit Parameter List
        /// </summary>
        public ITSubjectEntry<ArrayList> ParamVectorEntry {
            get;
            private set;
        }

        /// <summary>
        /// Do the results have to be normalized (only makes sense for fret and alike channel overlap calculations)?
        /// </summary>
        public ITSubjectEntry<double> NormalizeFactorEntry {
            get;
            private set;
        }

        /// <summary>
        /// Used to trigger the fit. The user changes a value and the subscriber sees the change.
        /// </summary>
        public ITSubjectEntry<UInt32> TriggerFitEntry {
            get;
            private set;
        }

        /// <summary>
        /// Determines if the Range Marker is currently active as range details otherwise
        /// the range is removed.
        /// </summary>
        public ITSubjectEntry<bool> RangeMarkerActiveEntry {
            get;
            private set;
        }

        /// <summary>
        /// The min max values of the XAxis of the currently selected Range Marker (if any exists and is choosen)
        /// </summary>
        public ITSubjectEntry<TwoValues> RangeDataEntry {
            get;
            private set;
        }

        /// <summary>
        /// Determines if data fi is automatically executed once all parameters are available in a meaningful
        /// format.
        /// </summary>
        public ITSubjectEntry<bool> AutoFitEntry {
            get;
            private set;
        }

        /// <summary>
        /// Keep track of the model that is used for fitting as it might require other
        /// fit parameter
        /// </summary>
        public ITSubjectEntry<int> FitModelTypeEntry
        {
            get;
            private set;
        }

        /// <summary>
        /// In case of the FRET Donor Decay this is the resulting I_mobile (I(0)) value
        /// that is used as a parameter to determine the FRET efficieny
        /// </summary>
        public ITSubjectEntry<double> ImobileFraction
        {
            get;
            private set;
        }


        public ITSubjectEntry<double> ImobileAmplitude
        {
            get;
            private set;
        }

        public ITSubjectEntry<ArrayList> FixParameterArray
        {
            get;
            private set;
        }
 
        public void Dispose() {
            if (m_Subject != null) {
                m_Subject.Dispose();
            }
        }

        private void CreateQuantifyDataFitSubject(ITSubjectEntry<bool> seRangeMarkerActiveEntry, ITSubjectEntry<TwoValues> seRangeDataEntry, ITSubjectEntry<bool> seAutoFitEntry) {

            m_Subject = SubjectManager.CreateSubject("ModuleQuantifyChartDataFitSubject");

            // Create a Entry of type ArrayList and having a unique name and a default value
            ParamVectorEntry = m_Subject.CreateEntry<ArrayList>("ParamVectorEntry", new ArrayList());
            
            // A factor of 1.0 leaves results unchanged until a normalisation is set.
            NormalizeFactorEntry = m_Subject.CreateEntry<double>("NormalizeFactorEntry", 1.0);

            // Create a Entry of type UInt32 for triggering fitting and having a unique name and a default value
            TriggerFitEntry = m_Subject.CreateEntry<UInt32>("m_TriggerFitEntry", 0);

            // Assign the SubjectEntries from the outside as the tool will have the entries any way
            RangeMarkerActiveEntry = seRangeMarkerActiveEntry;
            RangeDataEntry = seRangeDataEntry;
            AutoFitEntry = seAutoFitEntry;

            FitModelTypeEntry = m_Subject.CreateEntry<int>("FitModelTypeEntry", 0);

            //Create a SubjectEntry for the I_Mobile-Fraction needed for FRET-Donor-Decay
            ImobileFraction = m_Subject.CreateEntry<double>("ImobileFraction", 0.0);
            ImobileAmplitude = m_Subject.CreateEntry<double>("ImobileAmplitude", 0.0);

            //create a SubjectEntry for the array needed to determine which parameters are fixed
            FixParameterArray = m_Subject.CreateEntry<ArrayList>("FixParameterListEntry", new ArrayList());
        }
    }
}
