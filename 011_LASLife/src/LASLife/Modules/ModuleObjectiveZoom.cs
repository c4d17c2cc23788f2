/*
 * Provides a collapsible panel for adjusting the microscope's motorized optical zoom with a
 * trackbar and a text box, both kept in step with the server state tree. The constructor registers
 * an observer on the zoom, its limits, the scan state, the scan zoom and the objective slot, then
 * builds the controls. Input from either control goes through SetZoomValue, which clamps the value
 * to the server limits, shows it in both controls and writes it to MicMotorZoom before calling
 * SubjectManager.Update. Changes coming from the server arrive in OnUpdateObserver, which reuses
 * SetZoomValue without writing back and refreshes the caption showing total magnification.
 */
using System;
using SoftwarePatterns;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.Drawing;
using VelmeTro.GUI;
using HWServerConnection;

namespace LASLife.Modules
{
    public class ModuleObjectiveZoom : LMSControlPanel
    {
        /// <summary>
        /// Observer that receives change notifications for every server node registered in the
        /// constructor and raises OnUpdateObserver.
        /// </summary>
        IObserver m_Observer;

        private LMSLabel m_LabelZoom;
        private LMSLabel m_LabelUnit;
        private RALVONOTrackBar m_TrackBarZoom;
        private RALVONOTextBox m_TextBoxZoom;
        /// <summary>
        /// Set only while OnUpdateObserver runs, so the text box handler ignores submissions caused
        /// by server-driven updates.
        /// </summary>
        private bool IsOnUpdateObserverIsRunning;

        public ModuleObjectiveZoom()
        {
            this.m_Observer = SubjectManager.CreateObserver("ModuleObjectiveZoom");
            this.m_Observer.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateObserver);
            // Each registered node becomes a source for OnUpdateObserver, which can then ask
            // HasEntryChanged about that node.
            this.m_Observer.Register(ServerStateNode_Root.Instance.Microscope.CanDoMicMotorZoom);
            this.m_Observer.Register(ServerStateNode_Root.Instance.Microscope.MicMotorZoom);
            this.m_Observer.Register(ServerStateNode_Root.Instance.Microscope.MicMotorZoomMin);
            this.m_Observer.Register(ServerStateNode_Root.Instance.Microscope.MicMotorZoomMax);
            this.m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ScanState);
            this.m_Observer.Register(ServerStateNode_Root.Instance.Confocal.ScanningParameter.Zoom);
            this.m_Observer.Register(ServerStateNode_Root.Instance.Microscope.SlotPosition);

            this.LinkHelp("DLG_acquire_adjust_optical_zoom.html");

            // The order matters: CreateControls must run before InitZoomControls, which uses the
            // trackbar and text box, and ResizeControls sizes the panel from the text box bottom.
            this.InitModule();
            this.CreateControls();
            this.InitZoomControls();
            this.ResizeControls();
        }

        private void InitModule()
        {
            this.Name = "ModuleObjectiveZoom";
            this.SetCaption();
            this.CaptionLine = true;
        }

        /// <summary>
        /// Builds the caption from the live server values, with the total magnification shown to
        /// two decimals.
        /// </summary>
        private void SetCaption()
        {
            try
            {
                // Total magnification is 1.24 × motor zoom × magnification of the objective in the
                // current slot × scan zoom, for example 1.24 × 2 × 10 × 1.5 = 37.20.
                this.Text = "Adjust Optical Zoom " 
                    + "(Total Magnification " 
                    + ((1.24
                    * ServerStateNode_Root.Instance.Microscope.MicMotorZoom.Value
                    * (float)ServerStateNode_Root.Instance.Microscope.TurretObjectiveMagnific.Value.GetValue(ServerStateNode_Root.Instance.Microscope.SlotPosition.Value)
                    * ServerStateNode_Root.Instance.Confocal.ScanningParameter.Zoom.Value)).ToString("0.00") + ")";
            }
            catch
            {
                // Any failure while reading those values, such as a slot with no entry in the
                // objective table, falls back to the caption without magnification.
                this.Text = "Adjust Optical Zoom";
            }
        }

        /// <summary>
        /// Runs when any registered node changes, and only acts on the entries that HasEntryChanged
        /// reports.
        /// </summary>
        private void OnUpdateObserver(object source, EventArgs e)
        {
            try
            {
                IsOnUpdateObserverIsRunning = true;
                // The magnification depends on the scan zoom and the objective slot, so a change
                // in either only needs the caption rebuilt.
                if (this.m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.ScanningParameter.Zoom)
                    || this.m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.SlotPosition))
                {
                    SetCaption();
                }
                if (this.m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.MicMotorZoom))
                {
                    // Passes false so the server value is only shown and not written back, which
                    // would start another update round.
                    this.SetZoomValue((double)ServerStateNode_Root.Instance.Microscope.MicMotorZoom.Value, false);
                    SetCaption();
                }
                this.m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ScanState);
                IsOnUpdateObserverIsRunning = false;
            }
            catch (Exception) { IsOnUpdateObserverIsRunning = false; }
        }

        /// <summary>
        /// The base control is disposed first, then the observer is released so no more server
        /// updates reach this panel.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (this.m_Observer != null)
            {
                this.m_Observer.Dispose();
                this.m_Observer = null;
            }
        }

        #region Set up Zoom controls
        #region Create controls
        private void CreateControls()
        {
            // Create Zoom label
            this.m_LabelZoom = new LMSLabel();
            this.m_LabelZoom.Name = "m_LabelZoom";
            this.m_LabelZoom.Text = "Optic Zoom:";
            this.m_LabelZoom.Width = 60;
            this.m_LabelZoom.TabIndex = 0;
            this.m_LabelZoom.Location = new Point(5, 35);

            // Create Zoom scollbar
            this.m_TrackBarZoom = new RALVONOTrackBar();
            this.m_TrackBarZoom.Name = "m_TrackBarZoom";
            this.m_TrackBarZoom.Width = 150;
            this.m_TrackBarZoom.TabIndex = 1;
            this.m_TrackBarZoom.Location = new System.Drawing.Point(this.m_LabelZoom.Right + 5, 30);
            // Hooked to MouseUp rather than to value changes, so the zoom is sent to the server
            // only once, when the slider is released.
            this.m_TrackBarZoom.MouseUp += new MouseEventHandler(m_TrackBarZoom_ValueChanged);

            // Create Zoom Text box
            this.m_TextBoxZoom = new RALVONOTextBox();
            this.m_TextBoxZoom.Name = "m_TextBoxZoom";
            this.m_TextBoxZoom.Width = 40;
            this.m_TextBoxZoom.Location = new Point(this.m_TrackBarZoom.Right + 5, this.m_TrackBarZoom.Top);
            this.m_TextBoxZoom.TabIndex = 2;
            this.m_TextBoxZoom.Text = "0";
            // Text is submitted only through the control's own submit action and not when focus
            // leaves, so tabbing away leaves the zoom unchanged.
            this.m_TextBoxZoom.SubmitTextOnLostFocus = false;
            this.m_TextBoxZoom.TextSubmitted += new EventHandler(m_TextBoxZoom_TextSubmitted);

            // Create x label
            this.m_LabelUnit = new LMSLabel();
            this.m_LabelUnit.Name = "m_LabelUnit";
            this.m_LabelUnit.Text = "x";
            this.m_LabelUnit.Width = 10;
            this.m_LabelUnit.TabIndex = 3;
            this.m_LabelUnit.Location = new Point(this.m_TextBoxZoom.Right + 3, this.m_TextBoxZoom.Top);

            // Add controls
            this.Controls.Add(this.m_LabelZoom);
            this.Controls.Add(this.m_TextBoxZoom);
            this.Controls.Add(this.m_TrackBarZoom);
            this.Controls.Add(this.m_LabelUnit);
        }

        /// <summary>
        /// Parses the typed zoom using the current culture and sends it through SetZoomValue, which
        /// clamps it.
        /// </summary>
        private void m_TextBoxZoom_TextSubmitted(object sender, EventArgs e)
        {
            try
            {
                // Ignores submissions raised while the observer is writing server values into the
                // text box.
                if (!IsOnUpdateObserverIsRunning)
                {
                    double dValue;
                    if (Double.TryParse(m_TextBoxZoom.Text, out dValue))
                    {
                        this.SetZoomValue(dValue);
                    }
                    else
                    {
                        m_TextBoxZoom.ShowValidationMessage("Invalid number", Application.ProductName);
                    }
                }
            }
            catch (Exception ex)
            {
                DebugTracer DT = new DebugTracer();
                DT.Write(ex);
                DT.Trace();
                m_TextBoxZoom.ShowValidationMessage("Sorry, this is not a valid number.");
            }
        }

        private void m_TrackBarZoom_ValueChanged(object sender, MouseEventArgs e)
        {
            // The trackbar holds the zoom times 1000, so a position of 2345 means zoom 2.345.
            SetZoomValue(m_TrackBarZoom.Value/1000.0);
        }
        #endregion
        
        #region Utils
        /// <summary>
        /// Clamps the value to the server's zoom range. With a minimum of 0.7 and a maximum of 5.0,
        /// 6 becomes 5.0 and 0.3 becomes 0.7.
        /// </summary>
        private double LimitValue(double dVal)
        {
            double dMax = ServerStateNode_Root.Instance.Microscope.MicMotorZoomMin.Value;
            double dMin = ServerStateNode_Root.Instance.Microscope.MicMotorZoomMax.Value;
            return Math.Max(Math.Min(dVal, dMin), dMax);
        }

        private void SetZoomValue(double dVal)
        {
            this.SetZoomValue(dVal, true);
        }

        /// <summary>
        /// Shared by user input and server updates. It clamps the value, shows it in both controls
        /// and writes it to the server only when bSetServerNode is true.
        /// </summary>
        private void SetZoomValue(double dVal, bool bSetServerNode)
        {
            double dVal2 = this.LimitValue(dVal);
            // Rounds the shown text to three decimals, the same resolution as the ×1000 trackbar
            // scale.
            m_TextBoxZoom.Text =
                 Convert.ToString(Math.Round(dVal2, 3), System.Globalization.CultureInfo.CurrentCulture);
            // ValueWithoutEvent moves the slider without raising its events, so this line does not
            // trigger another change.
            m_TrackBarZoom.ValueWithoutEvent = (int)(dVal2 * 1000);
            if (bSetServerNode)
            {
              ServerStateNode_Root.Instance.Microscope.MicMotorZoom.Value = dVal2;
              // Notifies observers, this panel's among them, of the new MicMotorZoom value.
              SubjectManager.Update();
            }
        }

        /// <summary>
        /// Maps the server zoom limits onto the integer trackbar with the ×1000 scale. A tick every
        /// 200 units equals 0.2 zoom.
        /// </summary>
        private void InitZoomControls()
        {
            this.m_TrackBarZoom.Maximum =
                (int)(ServerStateNode_Root.Instance.Microscope.MicMotorZoomMax.Value * 1000);
            this.m_TrackBarZoom.Minimum =
                (int)(ServerStateNode_Root.Instance.Microscope.MicMotorZoomMin.Value * 1000);
            this.m_TrackBarZoom.TickFrequency = 200;
            // Also writes the current server zoom back to the server, after clamping it to the
            // limits.
            this.SetZoomValue((double)ServerStateNode_Root.Instance.Microscope.MicMotorZoom.Value);
        }

        /// <summary>
        /// Fits the panel height to 10 px below the text box, but only when expanded and not
        /// animating.
        /// </summary>
        private void ResizeControls()
        {
            // The height check stops endless recursion, because setting Height raises OnResize,
            // which calls this method again.
            if (!this.m_bDoAnimation &&
                this.Height != (this.m_TextBoxZoom.Bottom + 10) &&
                this.PanelState == ControlPanelState.Expanded)
            {
                this.Height = this.m_TextBoxZoom.Bottom + 10;
                // Tells listeners the panel height changed so they can adjust their own layout.
                this.SendSizeChangedEvent();
            }

        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            this.ResizeControls();
        }
        #endregion
        #endregion
    }
}
