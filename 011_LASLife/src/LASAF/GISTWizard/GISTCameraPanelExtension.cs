/*
 * Builds a camera status and auto exposure panel that docks itself under a LMSControlPanel,
 * showing frame rate and temperature and letting the user edit the GIST auto exposure settings.
 * The constructor removes any earlier instance from the parent and registers an observer on eight
 * server state nodes. When Add is true, it also places the panel below the parent and fills it
 * from current values. Server changes arrive in m_Observer_UpdateEvent, which re-reads the group
 * belonging to each changed entry. User edits flow the other way, from the text boxes and check
 * box into the same gistNodeProcessing nodes, each followed by a call to the observer's Update.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;

using VelmeTro.General;
using VelmeTro.GUI;
using SoftwarePatterns;

using HWServerConnection;


namespace LASAF.GISTWizard
{
    /// <summary>
    /// Summary description for GISTCameraPanelExtension.
    /// </summary>
    public partial class GISTCameraPanelExtension : UserControl
    {
        /// <summary>
        /// Observer shared by the constructor, the update handler and every control event; the
        /// handler asks it, per node, whether that entry changed.
        /// </summary>
        private IObserver m_Observer;
        /// <summary>
        /// GIST processing node that all auto exposure reads and writes here go through; the field
        /// initializer captures it once per instance.
        /// </summary>
        private HWServerConnection.ServerStateNode_GIST_Processing gistNodeProcessing = HWServerConnection.ServerStateNode_Root.Instance.Acquire.InScanImageProcessing.GIST;
        /// <summary>
        /// ControlParent is the panel to attach to. When Add is false, earlier instances are still
        /// removed and the observer is still registered, but this control is neither added nor
        /// filled.
        /// </summary>
        public GISTCameraPanelExtension(LMSControlPanel ControlParent, bool Add) 
        {
            // User painting with double buffering and transparent back color support lets OnPaint
            // draw its separator lines over the parent's background.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // This call is required by the Windows Form Designer.
            InitializeComponent();
            // Eight nodes are registered: four auto exposure settings, the capability flag, camera
            // temperature, frame rate and the active channel index. Each one has a matching branch
            // in m_Observer_UpdateEvent.
            m_Observer = SubjectManager.CreateObserver("GISTCameraPanelExtension");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(m_Observer_UpdateEvent);
            m_Observer.Register(gistNodeProcessing.AutoExposureControlIsActive);
            m_Observer.Register(gistNodeProcessing.AutoExposureControlThreshold);
            m_Observer.Register(gistNodeProcessing.AutoExposureControlMinRegulatorValue);
            m_Observer.Register(gistNodeProcessing.AutoExposureControlMaxRegulatorValue);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.GIST.CanDoAutoExposureControl);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Camera.TemperatureValue);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Camera.CameraFrameRate);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex);

       
            // Removes and disposes any GISTCameraPanelExtension already on the parent and resets
            // AdditionalHeight to 0. Repeated construction therefore leaves one panel, and the
            // height reserved below it is counted once.
            Clear(ControlParent);
            if (Add)
            {
                // Keeps the panel pinned near the parent's bottom whenever the parent's height
                // changes; see Parent_HeightChanged.
                ControlParent.HeightChanged += new EventHandler(Parent_HeightChanged);
                this.BackColor = Color.Transparent;
                this.Location = new Point(5, ControlParent.Bottom);
                // Reserves this panel's height below the parent; Clear has just reset the total to
                // 0, so the height is not added twice.
                ControlParent.AdditionalHeight += this.Height;
                ControlParent.Controls.Add(this);
                // Fills all three groups from the current server values right after docking.
                UpdateAutoExposureControls();
                UpdateFrameRateControl();
                UpdateTemperatureControl();
             }
        }

        /// <summary>
        /// Reads the capability flag first. When it is set, enables the group and copies max, min,
        /// threshold and the active flag into the controls. Otherwise it unchecks the box and
        /// disables the group, leaving the text boxes as they were. Example: a min of 10 and a max
        /// of 200 show as "10" and "200", because float ToString drops trailing zeros.
        /// </summary>
        private void UpdateAutoExposureControls()
        {
            bool bDoAutoExposureControl = HWServerConnection.ServerStateNode_Root.Instance.Acquire.GIST.CanDoAutoExposureControl.Value;
            if(bDoAutoExposureControl == true) {
                this.EnableAutoExposureControlSettingsGroup(true);
                float maxRegulatorValue = (float)gistNodeProcessing.AutoExposureControlMaxRegulatorValue.Value;
                float minRegulatorValue = (float)gistNodeProcessing.AutoExposureControlMinRegulatorValue.Value;         
                this.TextBoxMaxExpoTime.Text = maxRegulatorValue.ToString();
                this.TextBoxMinExpoTime.Text = minRegulatorValue.ToString();
                // The cast to int truncates toward zero any fractional stored value.
                int threshold = (int)gistNodeProcessing.AutoExposureControlThreshold.Value;
                this.TextBoxOverexposuredPixelThreshold.Text = threshold.ToString();
                bool autoExposureControlIsActive = gistNodeProcessing.AutoExposureControlIsActive.Value;
                CheckBoxAutoExposureIsActive.Checked = autoExposureControlIsActive;
            }
            else {
                // The box is cleared before the group is disabled, so a disabled group shows auto
                // exposure as off.
                CheckBoxAutoExposureIsActive.Checked = false;
                this.EnableAutoExposureControlSettingsGroup(false);
            }

        }

        /// <summary>
        /// Toggles every input and label of the auto exposure group together, including the check
        /// box; the frame rate and temperature rows stay enabled.
        /// </summary>
        private void EnableAutoExposureControlSettingsGroup(bool bEnable) 
        {
            this.TextBoxMaxExpoTime.Enabled = bEnable;
            this.TextBoxMinExpoTime.Enabled = bEnable;
            this.TextBoxOverexposuredPixelThreshold.Enabled = bEnable;
            this.CheckBoxAutoExposureIsActive.Enabled = bEnable;
            this.LabelIntensityThres.Enabled = bEnable;
            this.LabelPercent.Enabled = bEnable;
            this.LabelMinIntensity.Enabled = bEnable;
            this.LabelMin.Enabled = bEnable;
            this.LabelMax.Enabled = bEnable;
            this.LabelTimeUnitMax.Enabled = bEnable;
            this.LabelTimeUnitMin.Enabled = bEnable;

        }

        private void UpdateFrameRateControl() 
        {
            // The "N2" format gives two decimals and group separators; under an English culture,
            // 29.5 shows as 29.50 and 1234.5 as 1,234.50.
            float frameRate = (float)HWServerConnection.ServerStateNode_Root.Instance.Camera.CameraFrameRate.Get();
            this.LabelFrameRateValue.Text = frameRate.ToString("N2");
        }

        private void UpdateTemperatureControl()
        {
            int temperature = HWServerConnection.ServerStateNode_Root.Instance.Camera.TemperatureValue.Get();
            this.LabelTempValue.Text = temperature.ToString();
        }

  
        /// <summary>
        /// Resets AdditionalHeight to 0, then removes and disposes each instance. Collecting them
        /// first through GetInstances avoids changing parent.Controls while enumerating it.
        /// </summary>
        protected void Clear(LMSControlPanel ControlParent)
        {
                ControlParent.AdditionalHeight = 0;
                List<GISTCameraPanelExtension> instances = GetInstances(ControlParent);
                foreach (GISTCameraPanelExtension control in instances)
                {
                    ControlParent.Controls.Remove(control);
                    control.Dispose();
                }

        }

        /// <summary>
        /// Returns, as a new list, every direct child of parent that is a GISTCameraPanelExtension;
        /// the list is empty when there are none.
        /// </summary>
        protected List<GISTCameraPanelExtension> GetInstances(LMSControlPanel parent)
        {
            List<GISTCameraPanelExtension> listInstances = new List<GISTCameraPanelExtension>();
            foreach (Control c in parent.Controls)
            {
                if (c is GISTCameraPanelExtension)
                {
                    listInstances.Add(c as GISTCameraPanelExtension);
                }
            }
            return listInstances;
        }

        #region --- Observer Patterns ---

        /// <summary>
        /// Each registered entry is checked independently. If several entries change in one
        /// notification, UpdateAutoExposureControls can run more than once, re-reading the same
        /// nodes each time.
        /// </summary>
        private void m_Observer_UpdateEvent(object source, EventArgs e)
        {
            try
            {
                if (m_Observer.HasEntryChanged(gistNodeProcessing.AutoExposureControlIsActive) ||
                     m_Observer.HasEntryChanged(gistNodeProcessing.AutoExposureControlMaxRegulatorValue) || 
                     m_Observer.HasEntryChanged(gistNodeProcessing.AutoExposureControlMinRegulatorValue) ||
                     m_Observer.HasEntryChanged(gistNodeProcessing.AutoExposureControlThreshold))
                    this.UpdateAutoExposureControls();

                if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.CameraFrameRate))
                    this.UpdateFrameRateControl();

                if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.TemperatureValue))
                    this.UpdateTemperatureControl();

                if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.GIST.CanDoAutoExposureControl))
                    this.UpdateAutoExposureControls();

                // A channel switch refreshes the auto exposure group too.
                if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex))
                    this.UpdateAutoExposureControls();  
            

            }
            catch (Exception ex)
            {
                // Any exception during a refresh is written to DebugTracer and not rethrown. A
                // failing read skips the remaining branches of that call.
                DebugTracer dbgTracer = new DebugTracer();
                dbgTracer.Write(ex);
                dbgTracer.Trace();
            }
        }
        #endregion


        #region --- Control Events ---
        /// <summary>
        /// Places the panel at x = 1, with its bottom 5 pixels above the parent's bottom. Example:
        /// a parent 300 high and a panel 145 high give y = 300 - 150 = 150. The constructor used x
        /// = 5, so the first height change moves the panel 4 pixels left.
        /// </summary>
        private void Parent_HeightChanged(object sender, EventArgs e)
        {
            if (this.Parent != null)
            {
                this.Location = new Point(1, this.Parent.Height - (this.Height+5));
            }
        }

        /// <summary>
        /// Writes the active flag first. Only when the box is checked does it also push the three
        /// text box values, so activation goes out together with the settings shown. A node whose
        /// text does not parse is not written.
        /// </summary>
        private void CheckBoxAutoExposureIsActive_Click(object sender, EventArgs e)
        {
            gistNodeProcessing.AutoExposureControlIsActive.Value = CheckBoxAutoExposureIsActive.Checked;
            this.m_Observer.Update();
            if (CheckBoxAutoExposureIsActive.Checked)
            {
                // A value whose text does not parse is not written.
                int threshold;
                if (int.TryParse(this.TextBoxOverexposuredPixelThreshold.Text, out threshold))
                    gistNodeProcessing.AutoExposureControlThreshold.Value = threshold;

                double minExpoTime;
                // double.TryParse uses the current culture, so "12,5" parses as 12.5 only where
                // the comma is the decimal separator.
                if (double.TryParse(this.TextBoxMinExpoTime.Text, out minExpoTime))
                    gistNodeProcessing.AutoExposureControlMinRegulatorValue.Value = (float)minExpoTime;

                double maxExpoTime;
                if (double.TryParse(this.TextBoxMaxExpoTime.Text, out maxExpoTime))
                    gistNodeProcessing.AutoExposureControlMaxRegulatorValue.Value = (float)maxExpoTime;

             }
            this.m_Observer.Update();
        }

        /// <summary>
        /// Draws two DustyGray separators inset 10 pixels from each side: one at y = 1 above the
        /// frame rate row, and one at y = 51 between the temperature row and the check box at y =
        /// 57.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            Pen penDusty = new Pen(LMSColor.DustyGray);
            g.DrawLine(penDusty, ClientRectangle.Left + 10, ClientRectangle.Top + 1, ClientRectangle.Right - 10, ClientRectangle.Top + 1);
            g.DrawLine(penDusty, ClientRectangle.Left + 10, ClientRectangle.Top + 51, ClientRectangle.Right - 10, ClientRectangle.Top + 51);
            penDusty.Dispose();

        }


 
        /// <summary>
        /// Wired to TextSubmitted in the designer. Integer-only parsing means text like "5.5" is
        /// not written, but Update is still called.
        /// </summary>
        private void TextBoxOverexposuredPixelThreshold_TextSubmitted(object sender, EventArgs e)
        {
            int threshold;
            if (int.TryParse(this.TextBoxOverexposuredPixelThreshold.Text, out threshold))
                gistNodeProcessing.AutoExposureControlThreshold.Value = threshold;
            m_Observer.Update();
        }

        /// <summary>
        /// Unlike the threshold, this value is parsed as double and narrowed to float, so "12.5" is
        /// accepted and stored as 12.5f.
        /// </summary>
        private void TextBoxMinExpoTime_TextSubmitted(object sender, EventArgs e)
        {
            double minExpoTime;
            if (double.TryParse(this.TextBoxMinExpoTime.Text, out minExpoTime))
                gistNodeProcessing.AutoExposureControlMinRegulatorValue.Value = (float)minExpoTime;
            m_Observer.Update();
        }

        /// <summary>
        /// Mirrors the minimum handler, writing TextBoxMaxExpoTime text into
        /// AutoExposureControlMaxRegulatorValue.
        /// </summary>
        private void TextBoxMaxExpoTime_TextSubmitted(object sender, EventArgs e)
        {
            double maxExpoTime;
            if (double.TryParse(this.TextBoxMaxExpoTime.Text, out maxExpoTime))
                gistNodeProcessing.AutoExposureControlMaxRegulatorValue.Value = (float)maxExpoTime;
            m_Observer.Update();
        }


        #endregion
    }
}
