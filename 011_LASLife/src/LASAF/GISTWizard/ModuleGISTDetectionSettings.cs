/*
 * A GIST particle-detection settings panel that mirrors detection values held in server state
 * nodes into its controls and writes user edits back to those nodes. The constructor registers one
 * observer on the relevant subjects, wires the control events, then seeds every control from the
 * current node values. When a registered subject changes, OnUpdateObserver checks each entry and
 * refreshes only the affected controls. User handlers write the edited value to its node and then
 * call Update on the observer. Dispose releases the observer.
 */
using System;
using System.Windows.Forms;
using GUISubject.SubjectNodes;
using HWServerConnection;
using VelmeTro.GUI;
using ResLibrary;
using SoftwarePatterns;


namespace LASAF.GISTWizard
{
    /// <summary>
    /// Inherits its controls, ControlPanel included, from GISTDetectionSettings, and adds the data
    /// binding to the server nodes.
    /// </summary>
    public class ModuleGISTDetectionSettings: GISTDetectionSettings
    {

        public LMSControlPanel Panel
        {
            get{return ControlPanel;}
        }

        /// <summary>
        /// These node references are resolved from the root singleton during field initialization,
        /// so they already exist when the constructor registers them.
        /// </summary>
        private ServerStateNode_GIST                gistNode        = ServerStateNode_Root.Instance.Acquire.GIST;
        private ServerStateNode_GIST_Processing     gistNodeProcessing = ServerStateNode_Root.Instance.Acquire.InScanImageProcessing.GIST;
        private ServerStateNode_InScanImageProcessing inScanImageNode = ServerStateNode_Root.Instance.Acquire.InScanImageProcessing;
        /// <summary>
        /// Stays null until the constructor creates it; Dispose releases it only when it is not
        /// null.
        /// </summary>
        private IObserver           m_Observer=null;
        private bool                disposed=false;

        public ModuleGISTDetectionSettings()
        {
            ControlPanel.LinkHelp("ModuleGISTDetectionSettings.html");

            // The named observer raises UpdateEvent for every subject registered below.
            // OnUpdateObserver can only detect a change on a subject that is registered here.
            m_Observer = SubjectManager.CreateObserver("ModuleGISTDetectionSettings");
            m_Observer.UpdateEvent += OnUpdateObserver;
            m_Observer.Register(gistNode.CanDoAutoEventControl);
            m_Observer.Register(gistNode.AutoEventControlIsActive);
            m_Observer.Register(gistNode.AutoEventControlStartAtEventsPerFrame);
            m_Observer.Register(gistNode.MarkLocalizedEvents);
            m_Observer.Register(gistNode.DetectionThreshold);
            m_Observer.Register(gistNode.PixelSizeInImage);
            m_Observer.Register(GISTSubjectNode.Instance.AverageAutoCorrelation);
            m_Observer.Register(GISTSubjectNode.Instance.AverageCrossCorrelation);
            m_Observer.Register(GISTSubjectNode.Instance.AverageEventsPerFrame);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID);

            // Events are wired before the controls are seeded, then each Update call copies the
            // current node value into its control.
            RegisterEvents();
            UpdateAutoEventControl();
            UpdateMarkLocalizedEvents();
            UpdateDetectionThreshold();
            UpdatePixelSize();
            UpdateCorrelationRangeValidator();
            UpdateEventsPerFrameRangeValidator();
            SetControlNamesFromResLibrary();
        }

        /// <summary>
        /// The disposed flag makes a second call skip releasing the observer, while base.Dispose
        /// still runs every time.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    if (m_Observer != null)
                      m_Observer.Dispose();
                }
                disposed = true;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each check is independent, so one notification can refresh several groups of controls.
        /// </summary>
        private void OnUpdateObserver(object sender, EventArgs e)
        {
            if (m_Observer.HasEntryChanged(gistNode.CanDoAutoEventControl) ||
                m_Observer.HasEntryChanged(gistNode.AutoEventControlIsActive) ||
                m_Observer.HasEntryChanged(gistNode.AutoEventControlStartAtEventsPerFrame))
            {
                UpdateAutoEventControl();
            }

            if (m_Observer.HasEntryChanged(gistNode.MarkLocalizedEvents))
            {
                UpdateMarkLocalizedEvents();
            }

            if (m_Observer.HasEntryChanged(gistNode.PixelSizeInImage))
            {
                double dbl = gistNode.PixelSizeInImage.Value;
                // Unlike UpdatePixelSize, this path does not truncate first, so 123.46 shows as
                // "123.5" here but as "123" on initial load.
                this.TextBoxPixelSize.Text = Math.Round(dbl,1).ToString();
            }

            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID))
            {
                uint uiCurBlockId = ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID.Get();
                uint uiReplayBlockId = ServerStateNode_Root.Instance.Acquire.GIST.AcquireBlockID.Get();

                // The checkbox is enabled when no block is running (id 0) or when the running
                // block differs from the GIST acquire block. Current 5 with acquire 5 disables it,
                // current 0 enables it, and current 3 with acquire 5 enables it.
                CheckBoxMarkLocalizedEvents.Enabled = (uiCurBlockId != uiReplayBlockId) || (uiCurBlockId == 0);
            }

            if (m_Observer.HasEntryChanged(GISTSubjectNode.Instance.AverageAutoCorrelation) ||
                m_Observer.HasEntryChanged(GISTSubjectNode.Instance.AverageCrossCorrelation))
            {
                UpdateCorrelationRangeValidator();
            }

            if (m_Observer.HasEntryChanged(GISTSubjectNode.Instance.AverageEventsPerFrame))
            {
                UpdateEventsPerFrameRangeValidator();
            }

            if (m_Observer.HasEntryChanged(gistNode.DetectionThreshold))
            {
                UpdateDetectionThreshold();
            }
        }


        private void CheckBoxMarkLocalizedEvents_Click(object sender, EventArgs e)
        {
            // Writes the control's current Checked state straight to the node. The observer
            // notification then brings the other controls in line.
            gistNode.MarkLocalizedEvents.Value = CheckBoxMarkLocalizedEvents.Checked;

            m_Observer.Update();
        }

        private void CheckBoxAutoEventControl_Click(object sender, EventArgs e)
        {
            gistNode.AutoEventControlIsActive.Value = CheckBoxAutoEventControl.Checked;
            m_Observer.Update();

            // The dependent events-per-image controls follow the checkbox immediately, without
            // waiting for a node notification.
            LabelEventsPerImage.Enabled = CheckBoxAutoEventControl.Checked;
            TextBoxEventsPerImage.Enabled = CheckBoxAutoEventControl.Checked;
            UpdateCorrelationRangeValidator();
            UpdateEventsPerFrameRangeValidator();
        }

        private void textboxDetectionThreshold_TextSubmitted(object sender, EventArgs e)
        {
            try
            {
                // Text that is not a number raises FormatException, and a value outside the Int32
                // range raises OverflowException. Both are only traced, so the node keeps its old
                // value and the box keeps the rejected text.
                int val = Convert.ToInt32(this.textboxDetectionThreshold.Text);
                gistNode.DetectionThreshold.Value = val;
                m_Observer.Update();
            }
            catch(FormatException fe)
            {
                DebugTracer dbg = new DebugTracer();
                dbg.Write(fe);
                dbg.Trace();
            }
            catch(OverflowException oe)
            {
                DebugTracer dbg = new DebugTracer();
                dbg.Write(oe);
                dbg.Trace();
            }
        }

        protected void TextBoxEventsPerImage_TextSubmitted(object sender, EventArgs e)
        {
            try
            {
                // Parsing and error handling match the detection threshold handler. Bad input
                // leaves AutoEventControlStartAtEventsPerFrame unchanged.
                int val = Convert.ToInt32(this.TextBoxEventsPerImage.Text);
                gistNode.AutoEventControlStartAtEventsPerFrame.Value = val;
                m_Observer.Update();
            }
            catch(FormatException fe)
            {
                DebugTracer dbg = new DebugTracer();
                dbg.Write(fe);
                dbg.Trace();
            }
            catch(OverflowException oe)
            {
                DebugTracer dbg = new DebugTracer();
                dbg.Write(oe);
                dbg.Trace();
            }
        }

        protected void TextBoxPixelSize_TextSubmitted(object sender, EventArgs e)
        {
            try
            {
                double val = Convert.ToDouble(this.TextBoxPixelSize.Text);

                // For example, "12.7" is stored as 12 and "0" as 0. A negative value such as "-3"
                // is rejected and the box is reset from the node.
                if(val >= 0)
                {
                    // Convert to Int as it make more sense and avoid GIST decimal stuff
                    gistNode.PixelSizeInImage.Value = ((int)val);
                    m_Observer.Update();
                }
                else
                {
                    // Loaded dp is really bad and restore old value with some rounding
                    val = (int)gistNode.PixelSizeInImage.Value;
                    TextBoxPixelSize.Text = Math.Round(val, 1).ToString();
                }
            }
            catch(Exception ex)
            {
                DebugSystem.Trace(ex.ToString());
                System.Console.WriteLine("Exception :" + ex.Message);
            }
        }

        protected void RegisterEvents()
        {
            this.CheckBoxAutoEventControl.Click += CheckBoxAutoEventControl_Click;
            this.TextBoxEventsPerImage.TextSubmitted += TextBoxEventsPerImage_TextSubmitted;
            this.CheckBoxMarkLocalizedEvents.Click+=CheckBoxMarkLocalizedEvents_Click;
            this.textboxDetectionThreshold.TextSubmitted += textboxDetectionThreshold_TextSubmitted;
            // Pixel size is wired to TextSubmitted, so the value is written to the hardware node
            // only once the text is submitted.
            this.TextBoxPixelSize.TextSubmitted += TextBoxPixelSize_TextSubmitted;           
        }

        /// <summary>
        /// Checked, label and textbox enablement are all taken from AutoEventControlIsActive, so
        /// the UI matches the node even if the user's click did not take effect.
        /// </summary>
        protected void UpdateAutoEventControl()
        {
            TextBoxEventsPerImage.Text = gistNode.AutoEventControlStartAtEventsPerFrame.Value.ToString();

            CheckBoxAutoEventControl.Checked = gistNode.AutoEventControlIsActive.Value;
            LabelEventsPerImage.Enabled      = gistNode.AutoEventControlIsActive.Value;
            TextBoxEventsPerImage.Enabled    = gistNode.AutoEventControlIsActive.Value;

        }
        private void EnableAutoEventControlSettingsGroup(bool bEnable)
        {
            CheckBoxAutoEventControl.Enabled = bEnable;
            LabelEventsPerImage.Enabled      = bEnable;
            TextBoxEventsPerImage.Enabled    = bEnable;
        }

        protected void UpdateMarkLocalizedEvents()
        {
            CheckBoxMarkLocalizedEvents.Checked = gistNode.MarkLocalizedEvents.Value;
        }
        
        private void UpdateDetectionThreshold()
        {
            textboxDetectionThreshold.Text = gistNode.DetectionThreshold.Value.ToString();
        }
                
        private void UpdatePixelSize()
        {
            // The cast truncates before rounding, so Math.Round changes nothing. For example, 7.9
            // is shown as "7".
            double dbl = (int)gistNode.PixelSizeInImage.Value;
            this.TextBoxPixelSize.Text = Math.Round(dbl,1).ToString();
        }

        /// <summary>
        /// Shows cross correlation divided by auto correlation. Cross 0.45 with auto 0.9 gives 0.5.
        /// An auto correlation of zero leaves 0 and avoids dividing by zero. Cross -0.2 with auto
        /// 0.8 gives -0.25, which is clamped to 0. No upper bound is applied.
        /// </summary>
        private void UpdateCorrelationRangeValidator()
        {
            double flCrossCorr = GISTSubjectNode.Instance.AverageCrossCorrelation.Value;
            double flAutoCorr =  GISTSubjectNode.Instance.AverageAutoCorrelation.Value;
            double flCorr = 0;
            if (flAutoCorr != 0)
            {
                flCorr = flCrossCorr / flAutoCorr;
            }

            if (flCorr < 0)
            {
                flCorr = 0;
            }

            this.RangeFrameCorrelation.Value = flCorr;
            // Refresh forces the range display to repaint with the new value straight away.
            this.RangeFrameCorrelation.Refresh();
        }

        private void UpdateEventsPerFrameRangeValidator()
        {
            // The average events per frame is passed through unchanged, with no clamping.
            double flEventsPerFrame = GISTSubjectNode.Instance.AverageEventsPerFrame.Value;

            this.RangeEventsPerFrame.Value = flEventsPerFrame;
            this.RangeEventsPerFrame.Refresh();
        }

        /// <summary>
        /// Captions come from resource ids, so the displayed language follows ResObj.
        /// LabelEventsPerImage and RangeEventsPerFrame share the same id.
        /// </summary>
        protected void SetControlNamesFromResLibrary()
        {
            ControlPanel.Text = ResObj.Instance.GetString("ID_GIST_ParticleDetectionSettings");
            this.LabelPixelSize.Text = ResObj.Instance.GetString("ID_GIST_PixelSizeInImage");
            this.LabelDetctThres.Text = ResObj.Instance.GetString("ID_GIST_EventDetectionThreshold");
            this.LabelnmUnit.Text = ResObj.Instance.GetString("ID_GIST_UnitNM");
            this.LabelPhotPerPix.Text = ResObj.Instance.GetString("ID_GIST_PhotonsPerPixel");
            this.LabelEventsPerImage.Text = ResObj.Instance.GetString("ID_GIST_EventsPerImage");
            this.RangeEventsPerFrame.Text = ResObj.Instance.GetString("ID_GIST_EventsPerImage");
            this.RangeFrameCorrelation.Text = ResObj.Instance.GetString("ID_GIST_FrameCorrelation");
            this.CheckBoxMarkLocalizedEvents.Text = ResObj.Instance.GetString("ID_GIST_MarkLocalizedEvents");
            this.CheckBoxAutoEventControl.Text = ResObj.Instance.GetString("ID_GIST_AutoEventControl");
        }


    }
}
