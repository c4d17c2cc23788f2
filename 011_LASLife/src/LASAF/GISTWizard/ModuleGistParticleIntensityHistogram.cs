#region

using System;
using System.Drawing;
using GUILogic.Wizard.GIST;
using GUISubject.SubjectNodes;
using VelmeTro.GUI;
using ResLibrary;
using SoftwarePatterns;

#endregion

namespace LASAF.GISTWizard
{
    public class ModuleGISTParticleIntensityHistogram : GISTParticleIntensityHistogram
    {
        private IObserver observer;
        private bool disposed = false;
        private GISTDiagramCalculator m_GIST_Histogram;

        public LMSControlPanel Panel
        {
            get
            {
                return ControlPanel;
            }
        }

		/// <summary>
		/// Gets a list of all marked histogram regions
		/// containing double values (left, center, right)
		/// </summary>
		public System.Collections.ArrayList HistogramRangeSelection
		{
			get
            {
                // Each entry holds the left, center and right values of one marked range as
                // doubles.
                return m_GIST_Histogram.ChartEntries.ChartRangeSelection.Get();
			}
		}

        public ModuleGISTParticleIntensityHistogram()
		{
            ControlPanel.LinkHelp("ModuleGISTParticleIntensityHistogram.html");

            m_GIST_Histogram = new GISTDiagramCalculator(
                true,
                true, 
                "Particle Intensity GSD",
                Color.DarkOliveGreen, 
                ResObj.Instance.GetString("ID_GIST_Photons"),
                ResObj.Instance.GetString("ID_GIST_Events"));

            // The chart is set up before the observer is created, so any notification finds the
            // histogram ready.
            this.initHistogramm(m_GIST_Histogram.ChartEntries, m_GIST_Histogram.ResultsCollection, true);




            // initializing and setting the observer and connecting its events to the corresponding methods
            observer = SubjectManager.CreateObserver("ModuleGISTParticleIntensityHistogram");
            observer.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateObserver);
            observer.Register(GUISubject.SubjectNodes.GISTSubjectNode.Instance.ParticleIntensityBinsize);
            observer.Register(GUISubject.SubjectNodes.GISTSubjectNode.Instance.TotalEventCount);
            observer.Register(GUISubject.SubjectNodes.GISTSubjectNode.Instance.PhotonAverageInTotal);
            observer.Register(GUISubject.SubjectNodes.GISTSubjectNode.Instance.RangeEventCount);
            observer.Register(GUISubject.SubjectNodes.GISTSubjectNode.Instance.PhotonAverageInRange);

            // setting the control names according to the language file
            SetControlNamesFromResLibrary();

            // getting the values from the core and fill the textbox, the labels and the histograms
            UpdateTextBox();
            UpdateLabels();            
            UpdateLabelPart();

            // register the events at the end of the constructor
            RegisterEvents();
		}

		/// <summary>
		/// Dispose Module instance.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Repeated Dispose calls release the observer and the calculator only once.
			if(!disposed)
			{
				if(disposing)
				{
					if(observer != null)
						observer.Dispose();
					m_GIST_Histogram.Dispose();
				}
				disposed = true;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The OnUpdateObserver methods gets called whenever the observer gets notified
		/// about a change of the data of any of its registered entries.
		/// Whatever functions get called from withing the OnUpdateObserver MUST NOT CALL
		/// ANY register funcions on a subject. THIS WILL ALWAYS RESULT IN A POSSIBLY
		/// LARGE AMOUNT OF OBSERVER NOTIFACTONS OGCURRING IMPLYING TOTALLY POINTLESS
		/// TIME CONSUMPTION WHICH MIGHT EVEN END UP IN A INFINITE LOOP!!!
		/// </summary>
		private void OnUpdateObserver(System.Object sender, System.EventArgs e)
		{
            // Only a bin size change rewrites the text box. Rewriting it on every notification
            // would raise TextChanged and set the bin size again while the user is typing.
            if (observer.HasEntryChanged(GISTSubjectNode.Instance.ParticleIntensityBinsize))
            {
                UpdateTextBox();
            }

            // Both label groups are refreshed on every notification, because HasEntryChanged is
            // checked only for the bin size.
            UpdateLabels();
			UpdateLabelPart();	
		}

        protected void RegisterEvents()
        {
            this.TextBoxBinSize.TextChanged += new System.EventHandler(this.TextBoxBinSize_TextChanged);
        }

        protected void UpdateTextBox()
        {
            double currentDelta = (double)GISTSubjectNode.Instance.ParticleIntensityBinsize.Get();
            // The bin size is shown truncated to an integer, for example 12.7 shows as "12",
            // because the text box accepts only whole numbers.
            this.TextBoxBinSize.Text = ((int)currentDelta).ToString();
        }

        protected void UpdateLabels()
        {
            double photonCountInTotal = (double)GISTSubjectNode.Instance.PhotonAverageInTotal.Get();

            int eventCount = GISTSubjectNode.Instance.TotalEventCount.Get();
            this.LabelTotalEventsValue.Text = eventCount.ToString();
            // These are average photon counts, truncated rather than rounded for display.
            this.LabelTotalPhotonCountValue.Text = ((int)photonCountInTotal).ToString();
        }

        protected void UpdateLabelPart()
        {

            double photonCountInTotal = (double)GISTSubjectNode.Instance.PhotonAverageInRange.Get();

            int eventCountInTotal = GISTSubjectNode.Instance.RangeEventCount.Get();
            this.LabelEventsInRangeValue.Text = eventCountInTotal.ToString();
            this.LabelRangePhotonCountValue.Text = ((int)photonCountInTotal).ToString();
        }

        protected void SetControlNamesFromResLibrary()
        {
            ControlPanel.Text = ResObj.Instance.GetString("ID_GIST_ParticleIntensityHistogram");
            this.LabelRangePhotonCount.Text = ResObj.Instance.GetString("ID_GIST_AveragePhotonCount");
            this.LabelTotalPhotonCount.Text = ResObj.Instance.GetString("ID_GIST_AveragePhotonCount");
            this.LabelEventsInRange.Text = ResObj.Instance.GetString("ID_GIST_NoOfEventsInRange");
            this.LabelBinSize.Text = ResObj.Instance.GetString("ID_GIST_BinSize");
            this.LabelTotalEvents.Text = ResObj.Instance.GetString("ID_GIST_TotalNoOfEvents");
        }

        /// <summary>
        /// Rejects non-integers and values below 1, then puts the stored bin size back into the
        /// box. Setting Text again raises TextChanged once more, but the stored value is always at
        /// least 1, so that second pass takes the valid branch and ends there.
        /// </summary>
        private void TextBoxBinSize_TextChanged(object sender, System.EventArgs e)
        {
            int delta = 1;

            try
            {
                delta = System.Convert.ToInt32(this.TextBoxBinSize.Text);

                if (delta >= 1)
                {
                    GISTSubjectNode.Instance.ParticleIntensityBinsize.Set((double)delta);
                    // Pushes the new bin size to the observer. OnUpdateObserver then rewrites the
                    // text box only if the bin size entry changed, so the same text goes back in.
                    observer.Update();
                }
                else
                {
                    this.TextBoxBinSize.ShowValidationMessage("Sorry, this is not a valid number.");
                    // The stored bin size is a double boxed as object, so it must be unboxed to
                    // double before the int cast. A direct (int) cast would throw
                    // InvalidCastException.
                    delta = (int)(double)GISTSubjectNode.Instance.ParticleIntensityBinsize.Get();
                    this.TextBoxBinSize.Text = delta.ToString();
                }


            }
            catch (Exception ex)
            {
                // A failed parse, for example empty or non-numeric text or a number beyond Int32
                // range, restores the last stored bin size. The box therefore never keeps an
                // invalid value.
                delta = (int)(double)GISTSubjectNode.Instance.ParticleIntensityBinsize.Get();
                this.TextBoxBinSize.Text = delta.ToString();
                DebugSystem.Trace(ex.ToString());
                System.Console.WriteLine("Exception :" + ex.Message);
                this.TextBoxBinSize.ShowValidationMessage("Sorry, this is not a valid number.");
                return;
            }
        }
    }
}
