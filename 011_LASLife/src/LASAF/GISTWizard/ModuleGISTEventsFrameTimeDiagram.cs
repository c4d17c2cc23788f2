/*
 * Drives a GIST event/frame-time diagram panel and keeps it in step with shared subject state. The
 * constructor builds a diagram calculator and passes its chart entries and results to the
 * histogram base. It then registers an observer on the events-per-frame average and on the
 * selected element ID. Edits to the averaging text box are checked and written into the shared
 * average subject. When the observer reports a change, it refreshes either the text box or the
 * event-list label, depending on which entry changed. Dispose releases the observer and the
 * calculator only once.
 */
using System;
using System.Text;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using LASAF.GUI;

namespace LASAF.GISTWizard
{
    /// <summary>
    /// Module for the GIST EventsFrameTimeDiagram
    /// </summary>
    public class ModuleGISTEventsFrameTimeDiagram : GISTEventsFrameTimeDiagram
    {
        #region Data
        /// <summary>
        /// Stays null until the constructor creates it, which is why Dispose checks for null.
        /// </summary>
        private SoftwarePatterns.IObserver observer = null;

        /// <summary>
        /// True if dispose was called. (IDisposable)
        /// </summary>
        bool disposed = false;
       
        /// <summary>
        /// The GIST Gate Diagram.
        /// </summary>
        GUILogic.Wizard.GIST.GISTDiagramCalculator m_GIST_Diagram;
      
        #endregion

        #region Properties
        /// <summary>
        /// Accesses the panel of the module
        /// </summary>
        public VelmeTro.GUI.LMSControlPanel Panel
        {
            get { return ControlPanel; }
        }


        /// <summary>
        /// Accesses the DiagramRangeSelection
        /// </summary>
        public ArrayList DiagramRangeSelection
        {
            get 
            {
                // Reads the calculator's current range selection on every access, so callers see
                // live values rather than a snapshot taken at construction.
                return m_GIST_Diagram.ChartEntries.ChartRangeSelection.Get();
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The Module Constructor
        /// </summary>
        public ModuleGISTEventsFrameTimeDiagram()
        {
            ControlPanel.LinkHelp("ModuleGISTEventsFrameTimeDiagram.html");

            // create the calculator for the GIST statistics
            m_GIST_Diagram = new GUILogic.Wizard.GIST.GISTDiagramCalculator(true, false, "Event/Frame-Time Diagram GSD",
                Color.DarkOrchid, ResLibrary.ResObj.Instance.GetString("ID_GIST_Frames"), ResLibrary.ResObj.Instance.GetString("ID_GIST_Events"));

            // This call needs the calculator created just above, because it takes the calculator's
            // chart entries and results collection.
            initHistogramm(m_GIST_Diagram.ChartEntries, m_GIST_Diagram.ResultsCollection, true);

            observer = SoftwarePatterns.SubjectManager.CreateObserver("ModuleGISTEventsFrameTimeDiagram");
            observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);
            observer.Register(GUISubject.SubjectNodes.GISTSubjectNode.Instance.EventsPerFrameAverage);
            observer.Register(GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID);

            // The handler calls observer.Update, so it is attached only after the observer exists.
            // UpdateTextBox then sets the text, which can fire this handler and write the same
            // value straight back to the subject.
            RegisterEvents();

            UpdateTextBox();
            UpdateEventlistName();
            SetControlNamesFromResLibrary();
        }

        #endregion

        #region Dispose
        /// <summary>
        /// IDisposable
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The flag keeps the observer and calculator cleanup to a single run if Dispose is
            // called again. base.Dispose still runs on every call.
            if (!this.disposed)
            {
                if (disposing)
                {
                    if (observer != null)
                    {
                        observer.Dispose();
                    }

                    m_GIST_Diagram.Dispose();
                }

                disposed = true;
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Observer

        private void OnUpdateObserver(object sender, EventArgs e)
        {
            // The two checks are independent, so a single notification can refresh both the label
            // and the text box.
            if (observer.HasEntryChanged(GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID))
            {
                UpdateEventlistName();
            }

            if (observer.HasEntryChanged(GUISubject.SubjectNodes.GISTSubjectNode.Instance.EventsPerFrameAverage))
            {
                UpdateTextBox();
            }

        }

        #endregion

        #region Controls

        protected void RegisterEvents()
        {
            TextBoxFrameAverage.TextChanged += new EventHandler(TextBoxFrameAverage_TextChanged);
        }

        private void TextBoxFrameAverage_TextChanged(object sender, System.EventArgs e)
        {
            int frameAverage = 1;
            try
            {
                // Non-numeric, empty or overflowing text throws here, and the catch restores the
                // stored average. Text such as "0" parses but fails the check below, which also
                // restores the stored value, for example "4".
                frameAverage = Convert.ToInt32(TextBoxFrameAverage.Text);

                if (frameAverage >= 1)
                {
                    GUISubject.SubjectNodes.GISTSubjectNode.Instance.EventsPerFrameAverage.Set(frameAverage);
                    observer.Update();
                }
                else
                {
                    TextBoxFrameAverage.ShowValidationMessage("Sorry, this is not a valid number.");
                    frameAverage = GUISubject.SubjectNodes.GISTSubjectNode.Instance.EventsPerFrameAverage.Get();
                    // Setting the text fires this handler again. The restored value is at least 1,
                    // so that second pass just stores it once more.
                    TextBoxFrameAverage.Text = frameAverage.ToString();
                }
            }
            catch (Exception ex)
            {
                frameAverage = GUISubject.SubjectNodes.GISTSubjectNode.Instance.EventsPerFrameAverage.Get();
                TextBoxFrameAverage.Text = frameAverage.ToString();
                SoftwarePatterns.DebugSystem.Trace(ex.ToString());
                Console.WriteLine("Exception :" + ex.Message);
                TextBoxFrameAverage.ShowValidationMessage("Sorry, this is not a valid number.");
            }
        }


        protected void UpdateTextBox()
        {
            int frameAverage = GUISubject.SubjectNodes.GISTSubjectNode.Instance.EventsPerFrameAverage.Get();
            // Changing the text raises TextChanged, which runs the validation handler on this
            // value.
            TextBoxFrameAverage.Text = frameAverage.ToString();
        }

        protected void UpdateEventlistName()
        {
            LabelEventlistName.Text = GUILogic.Wizard.GIST.GISTStatisticsBuffer.Instance.GetCurrentEventlistName();
        }


        #endregion

        #region ResLibrary
        protected void SetControlNamesFromResLibrary()
        {
            ControlPanel.Text = ResLibrary.ResObj.Instance.GetString("ID_GIST_EventFrameTimeDiagram");
            LabelEventlistName.Text = ResLibrary.ResObj.Instance.GetString("ID_GIST_Eventlist");

            LabelAverage.Text = ResLibrary.ResObj.Instance.GetString("ID_GIST_Averaging");
            LabelFrame.Text = ResLibrary.ResObj.Instance.GetString("ID_GIST_Frames");
        }

        #endregion

    }
}
