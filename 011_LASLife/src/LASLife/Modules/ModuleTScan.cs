/*
 * Shows and edits the time-series acquisition settings kept in the hardware server state tree: the
 * interval between time points, the total duration, the cycle or line count, and in XT mode also
 * lines per page and pages. The constructor registers one observer on many server entries, builds
 * the controls, fills them from the server and sizes the panel. OnUpdateObserver refreshes the
 * matching control groups whenever a registered entry changes, with m_bPreventSubmit set so that
 * radio buttons changed in code do not send values back. User edits reach SubmitValues through
 * submit, radio and text-submitted handlers; it writes the chosen values, the calculation mode and
 * a recalculation flag, then calls Update on the observer. XT mode is an active scan mode of
 * exactly two characters containing "t". In that mode the cycle field counts lines, and line time,
 * lines per page and pages are shown.
 */
#region Using directives

using VelmeTro.GUI;
using VelmeTro.General;

using SoftwarePatterns;

using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using ResLibrary;

using BRABETIX;

#endregion

namespace LASLife.Modules
{
	/// <summary>
	/// Control panel for the time series acquisition settings.
	/// </summary>
	public class ModuleTScan : VelmeTro.GUI.LMSControlPanel
	{
		#region Data Members

		/// <summary>
		/// Key code of the backspace key.
		/// </summary>
		private const int BACKSPACE = 8;

		/// <summary>
		/// The observer used to get notified about server state changes.
		/// </summary>
		private IObserver m_Observer;

		/// <summary>
		/// The LMSRadioButton that toggle the NonStop mode.
		/// </summary>
		protected LMSRadioButton m_RadioNonStop;

		/// <summary>
		/// The text displaying the duration interval hour.
		/// </summary>
		protected RALVONOTextBox m_TBIntervalH;

		/// <summary>
		/// The text displaying the duration interval minute.
		/// </summary>
		protected RALVONOTextBox m_TBIntervalMin;

		/// <summary>
		/// The text displaying the duration interval second.
		/// </summary>
		protected RALVONOTextBox m_TBIntervalSec;

        /// <summary>
        /// The text displaying the duration interval Millisecond
        /// </summary>
        protected RALVONOTextBox m_TBIntervalMSec;

		/// <summary>
		/// The LMSRadioButton that toggle the duration mode.
		/// </summary>
		protected LMSRadioButton m_RadioDuration;

		/// <summary>
		/// The text displaying the duation day.
		/// </summary>
		protected RALVONOTextBox m_TBDurationDay;

		/// <summary>
		/// The text displaying the duation hour.
		/// </summary>
		protected RALVONOTextBox m_TBDurationH;

		/// <summary>
		/// The text displaying the duation minute.
		/// </summary>
		protected RALVONOTextBox m_TBDurationMin;

		/// <summary>
		/// The text displaying the duation second.
		/// </summary>
		protected RALVONOTextBox m_TBDurationSec;

        /// <summary>
        /// The text displaying the duration Millisecond.
        /// </summary>
        protected RALVONOTextBox m_TBDurationMSec;

        /// <summary>
        /// The text displaying the line time in s.
        /// </summary>
        protected RALVONOTextBox m_TBLineTimeSec;

        /// <summary>
        /// The text displaying the line time in ms.
        /// </summary>
        protected RALVONOTextBox m_TBLineTimeMSec;

        /// <summary>
        /// The text displaying the number of Pages.
        /// </summary>
        protected RALVONOTextBox m_TBPages;

        /// <summary>
        /// LMSNumericUpDown that holds Number of LinesPerPage
        /// </summary>
        protected LMSNumericUpDown m_UpDownLinesPerPage;

		/// <summary>
		/// The LMSRadioButton that toggle the cycle mode.
		/// </summary>
		protected LMSRadioButton m_RadioCycle;

		/// <summary>
		/// The LMSNumericUpDown that hold the cycle number.
		/// </summary>
		protected LMSNumericUpDown m_UpDownCycle;

		/// <summary>
		/// Button to submit the input values.
		/// </summary>
		protected LMSButton m_ButtonSubmit;

		/// <summary>
		/// Button to reset the input values to current values.
		/// </summary>
		protected LMSButton m_ButtonReset;

		/// <summary>
		/// Label to display data size.
		/// </summary>
		protected LMSLabel m_LabelDataSize;

		/// <summary>
		/// CheckBox to control whether we do non-stop mode.
		/// </summary>
		protected LMSCheckBox m_CheckBoxMinimize;

		/// <summary>
		/// CheckBox for high speed mode
		/// </summary>
		protected LMSCheckBox m_CheckBoxHighSpeed;

        /// <summary>
        /// CheckBox for Maximize LPP mode
        /// </summary>
        protected LMSCheckBox m_CheckBoxMaximizeLines;

        /// <summary>
        /// Lable to hold "Interval" string on top of the interval text boxes
        /// </summary>
        protected LMSLabel m_LabelInterval;

		/// <summary>
		/// Label to display "h" under the interval hour text box.
		/// </summary>
		protected LMSLabel m_LabelHourInterval;

		/// <summary>
		/// Label to display "m" under the interval minute text box.
		/// </summary>
		protected LMSLabel m_LabelMinInterval;

		/// <summary>
		/// Label to display "s" under the interval second text box.
		/// </summary>
		protected LMSLabel m_LabelSecInterval;

		/// <summary>
		/// Label to display "ms" under the interval M-second text box.
		/// </summary>
		protected LMSLabel m_LabelMSecInterval;

		/// <summary>
		/// Label to display "d" under the duration day text box.
		/// </summary>
		protected LMSLabel m_LabelDayDuration;

		/// <summary>
		/// Label to display "h" under the duration hour text box.
		/// </summary>
		protected LMSLabel m_LabelHourDuration;

		/// <summary>
		/// Label to display "m" under the duration minute text box.
		/// </summary>
		protected LMSLabel m_LabelMinDuration;

		/// <summary>
		/// Label to display "s" under the duration second text box.
		/// </summary>
		protected LMSLabel m_LabelSecDuration;

		/// <summary>
		/// Label to display "ms" under the duration M-second text box.
		/// </summary>
		protected LMSLabel m_LabelMSecDuration;

        /// <summary>
        /// Label to display "Pages:" in front of the Pages Text Box
        /// </summary>
        protected LMSLabel m_LabelPages;
        
        /// <summary>
        /// Label to display "LinesPerPages:" in front of the LPP Box
        /// </summary>
        protected LMSLabel m_LabelLinesPerPage;

        /// <summary>
        /// Label to display Line Time in front of added text boxes.
        /// </summary>
        protected LMSLabel m_LabelLineTime;

        /// <summary>
        /// Label to display "s" after the LineTime second text box.
        /// </summary>
        protected LMSLabel m_LabelLineTimeSec;

        /// <summary>
        ///  Label to display "ms" after the LineTime millisecond text box.
        /// </summary>
        protected LMSLabel m_LabelLineTimeMSec;

        /// <summary>
        ///  Lable that holds "Total Duration:" to show estimated Total Duration
        ///  for series scan using autofocus.
        /// </summary>
        protected LMSLabel m_LabelTotalScanTime;

		/// <summary>
		/// bool variable to indicate whether we are in high speed mode.
		/// </summary>
		private bool m_HighSpeed;

		/// <summary>
		/// bool variable to indicate whether we are in minimize mode.
		/// </summary>
		private bool m_Minimize;

		/// <summary>
		/// Bool variable to prevent check box click event from causing updating the server sate.
		/// </summary>
		private bool m_bPreventSubmit;

		/// <summary>
		/// Bool variable to indicate if we are currently doing xt scaning.
		/// </summary>
        private bool m_bIsXTMode;

        /// <summary>
        /// Bool variable to hold whether the maximal LPP is taking effect or not
        /// </summary>
        private bool m_MaximizeLines;

		/// <summary>
		/// Bool variable to indicate the al_GIST layout 
		/// </summary>
		private bool m_bGISTLayout;

        /// <summary>
        /// Bool whether series scan autofocus is active or not
        /// </summary>
        private bool m_bAutofocus;

		/// <summary>
		/// The ScanDependentEnabler for the NonStop radio button.
		/// </summary>
		private ScanDependentEnabler radioButtonNonStopScanDependentEnabler = null;

		/// <summary>
		/// The ScanDependentEnabler for the up/down control holding the cycle count.
		/// </summary>
		private ScanDependentEnabler upDownCycleScanDependentEnabler = null;

        /// <summary>
        /// The ScanDependentEnabler for the up/down control holding the
        /// Lines Per Page
        /// </summary>
		private ScanDependentEnabler upDownLinesPerPageScanDependentEnabler = null;

		/// <summary>
		/// The ScanDependentEnabler for textBoxDurationDay.
		/// </summary>
		private ScanDependentEnabler textBoxDurationDayScanDependentEnabler = null;

		/// <summary>
		/// The ScanDependentEnabler for textBoxDurationHour.
		/// </summary>
		private ScanDependentEnabler textBoxDurationHourScanDependentEnabler = null;

		/// <summary>
		/// The ScanDependentEnabler for textBoxDurationMinute.
		/// </summary>
		private ScanDependentEnabler textBoxDurationMinuteScanDependentEnabler = null;

		/// <summary>
		/// The ScanDependentEnabler for textBoxDurationSecond.
		/// </summary>
		private ScanDependentEnabler textBoxDurationSecondScanDependentEnabler = null;

		/// <summary>
		/// The ScanDependentEnabler for textBoxDurationMillisecond.
		/// </summary>
		private ScanDependentEnabler textBoxDurationMillisecondScanDependentEnabler = null;

		/// <summary>
		/// The ScanDependentEnabler for the radio button holding the duration timer.
		/// </summary>
		private ScanDependentEnabler radioButtonDurationScanDependentEnabler = null;

		/// <summary>
		/// The ScanDependentEnabler for textBoxIntervalHour.
		/// </summary>
		private ScanDependentEnabler textBoxIntervalHourScanDependentEnabler = null;

		/// <summary>
		/// The ScanDependentEnabler for textBoxIntervalMinute.
		/// </summary>
		private ScanDependentEnabler textBoxIntervalMinuteScanDependentEnabler = null;

		/// <summary>
		/// The ScanDependentEnabler for textBoxIntervalSecond.
		/// </summary>
		private ScanDependentEnabler textBoxIntervalSecondScanDependentEnabler = null;

		/// <summary>
		/// The ScanDependentEnabler for textBoxIntervalMillisecond.
		/// </summary>
		private ScanDependentEnabler textBoxIntervalMillisecondScanDependentEnabler = null;

		/// <summary>
		/// The ScanDependentEnabler for the check box used to control Minimize.
		/// </summary>
		private ScanDependentEnabler checkBoxMinimizeScanDependentEnabler = null;

        /// <summary>
        /// The ScanDependentEnabler for High Speed check box.
        /// </summary>
        private ScanDependentEnabler enablerHighSpeed = null;

        /// <summary>
        /// ScanDependentEnabler for RadioCycle
        /// </summary>
        private ScanDependentEnabler enablerRadioCycle = null;

        /// <summary>
        /// ScanDependentEnabler for LabelLinesPerPage
        /// </summary>
        private ScanDependentEnabler enablerLabelLinesPerPage = null;
        
        /// <summary>
        /// ScanDependentEnabler for MaximizeLines
        /// </summary>
        private ScanDependentEnabler enablerMaximizeLines = null;
        
        /// <summary>
        /// ScanDependentEnabler for LabelPages
        /// </summary>
        private ScanDependentEnabler enablerLabelPages = null;
        
        /// <summary>
        /// ScanDependentEnabler for TBPages
        /// </summary>
        private ScanDependentEnabler enablerTBPages = null;

        /// <summary>
        /// ScanDependentEnabler for ButtonSubmit
        /// </summary>
        private ScanDependentEnabler enablerButtonSubmit = null;

        /// <summary>
        /// ScanDependentEnabler for ButtonReset
        /// </summary>
        private ScanDependentEnabler enablerButtonReset = null;
        #endregion Data Members

        #region Constructor and Destructor

        /// <summary>
        /// Initializes a new instance of the ModuleTScan class.
        /// </summary>
        public ModuleTScan()
		{
			// The observer is the panel's only link to server changes: every entry registered
			// below is one that OnUpdateObserver can test with HasEntryChanged, and its
			// UpdateEvent is routed to that handler.
			m_Observer = SubjectManager.CreateObserver("ModuleTScan");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

            // register fields for update events
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.IsMinimized);
			// An entry changed on the server only refreshes this panel if it is registered here,
			// so a new HasEntryChanged test in OnUpdateObserver needs a matching Register call.
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.CompleteTime);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.DelayTime);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.RepeatCount);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.Lines);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.LineTime);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.TimeUnit);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.CanDoAutomaticTSectionsCalculation);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.IsEnableAutomaticTSectionsCalculation);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.IsMaxLinesActive);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.LinesPerPage);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.Pages);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.AutofocusTime);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.Speed);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ActiveScanMode);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Camera.HighSpeedModeActive);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoHighSpeedMode);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Camera.OverlapModeActive);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Camera.CameraState);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.IsSeriesScanAutofocusActive);

            // Ties the panel to its help page before any controls exist.
            LinkHelp("DLG_acquire_t.html");

			// InitControl sets caption and name first; CreateControls must run before
			// UpdateValues, because UpdateValues reads m_RadioNonStop, which CreateControls
			// creates.
			InitControl();
			CreateControls();

			// Replaces the plain caption from InitControl with one that carries the cycle count,
			// duration and interval read from the server.
			UpdateValues();

			// remember initial state
			m_Minimize = m_CheckBoxMinimize.Checked;
			// These three snapshots are the values m_ButtonReset_Click restores; SubmitValues
			// refreshes them after each submit.
			m_HighSpeed = m_CheckBoxHighSpeed.Checked;
            m_MaximizeLines = m_CheckBoxMaximizeLines.Checked;

			// InitCycleControls already set this radio from the same entry inside CreateControls
			// while submits were blocked, so here the value is usually unchanged and
			// OnRadioCheckedChanged does not run again.
			m_RadioNonStop.Checked = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.IsEnableAutomaticTSectionsCalculation.Get();
			// The non-stop radio is enabled only while the server reports that automatic T-section
			// calculation is possible; the enabler combines this with its scan-dependent state.
			radioButtonNonStopScanDependentEnabler.SetAdditionalEnableState(HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.CanDoAutomaticTSectionsCalculation.Value);
		}

		#endregion Constructor and Destructor

		#region Destruction

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The observer is created in the constructor; the null test covers disposal of an
			// instance whose constructor did not get that far.
			if (m_Observer != null)
			{
				// Disposing the observer ends the server notifications, so OnUpdateObserver cannot
				// touch controls after the panel is gone.
				m_Observer.Dispose();
			}

			base.Dispose(disposing);
		}
		#endregion Destruction

		#region Event Handling

		/// <summary>
		/// Called whenever a register in the observer was updated by the server.
		/// </summary>
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			// Set before any control is changed in code, so OnRadioCheckedChanged skips
			// SubmitValues for changes that came from the server; the finally block clears it even
			// if a refresh throws.
			m_bPreventSubmit = true;
            try
            {
                // A change in camera overlap mode may force Minimize on and lock its check box.
                if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.OverlapModeActive))
                {
                    UpdateOverlapMode();
                }

                // Overlap rules are only checked again once the camera has returned to idle.
                if ((m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.CameraState)) && ((int)HWServerConnection.ServerStateNode_Root.Instance.Camera.CameraState.Value == (int)ECameraState.Idle))
                {
                    ValidateOverlapMode();
                }

                if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.IsMinimized))
                {
                    // Assigning Checked runs m_CheckBoxMinimize_CheckedChanged when the value
                    // changes. That handler writes IsMinimized back and re-evaluates the interval
                    // boxes; m_bPreventSubmit does not guard it.
                    m_CheckBoxMinimize.Checked = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.IsMinimized.Get();
                }

                // Either entry can change whether the high-speed box is shown or checked, so both
                // are tested together.
                if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoHighSpeedMode) ||
                    m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.HighSpeedModeActive))
                {
                    // Setting Checked runs only m_CheckBoxHighSpeed_CheckedChanged, which
                    // re-evaluates enables; the server write lives in the Click handler, so this
                    // refresh does not echo the value back.
                    m_CheckBoxHighSpeed.Checked = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.HighSpeedModeActive.Get();
                    // Visibility depends on camera capability, data source type and GIST layout,
                    // all recomputed here.
                    m_CheckBoxHighSpeed.Visible = CheckBoxHighSpeedVisibility();
                }

                // After the scannettcom the display should show the TSeries settings for the TPrimary no the Autosave.
                if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.CompleteTime))
                {
                    // The duration boxes show CompleteTime directly, and InitCycleControls reloads
                    // the radio selection and counts that the server recalculates with it.
                    InitDurationControls();
                    InitCycleControls();
                }
                if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.DelayTime))
                {
                    // The interval boxes are rebuilt from DelayTime in seconds; see
                    // InitIntervalControls for the split into hours, minutes, seconds and
                    // milliseconds.
                    InitIntervalControls();
                }
                if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.LineTime))
                {
                    // In XT mode InitIntervalControls also refreshes the read-only line-time
                    // boxes, which show LineTime.
                    InitIntervalControls();
                }
                if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.Lines))
                {
                    // Lines is the value shown in the cycle up/down while in XT mode.
                    InitCycleControls();
                }
                if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.Pages))
                {
                    // Pages is shown read-only in XT mode; InitCycleControls rewrites it.
                    InitCycleControls();
                }
                if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.LinesPerPage))
                {
                    // Lines per page fills the second up/down in XT mode.
                    InitCycleControls();
                }
                if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.RepeatCount))
                {
                    // RepeatCount is the value shown in the cycle up/down outside XT mode.
                    InitCycleControls();
                }

                if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.LineTime))
                {
                    // Same refresh as the earlier LineTime test; InitIntervalControls reads all of
                    // its values fresh, so running it twice leaves the same result.
                    InitIntervalControls();
                }

                if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.IsMaxLinesActive))
                {
                    // Setting Checked runs m_CheckBoxMaximizeLines_CheckedChanged when the value
                    // changes, which writes the flag back and re-runs DisableGroups so the
                    // lines-per-page box follows it.
                    m_CheckBoxMaximizeLines.Checked =
                        (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.IsMaxLinesActive.Get();
                }

                // TimeUnit changes need no refresh in this panel.
                if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.TimeUnit))
                {
                }

                if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.IsEnableAutomaticTSectionsCalculation))
                {
                    // Changing the radio here runs OnRadioCheckedChanged, but m_bPreventSubmit
                    // stops it from submitting.
                    m_RadioNonStop.Checked = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.IsEnableAutomaticTSectionsCalculation.Get();
                }

                if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.CanDoAutomaticTSectionsCalculation))
                {
                    // Enables or disables the non-stop radio to match the server's capability,
                    // then reloads the cycle group, whose selection depends on that radio.
                    radioButtonNonStopScanDependentEnabler.SetAdditionalEnableState(HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.CanDoAutomaticTSectionsCalculation.Value);
                    // Reloading the cycle group re-derives which radio is selected and which
                    // XT-only controls are visible.
                    InitCycleControls();
                }

                if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType))
                {
                    // The cycle radio's label depends on both data source type and scan mode, so
                    // it is rebuilt when either changes.
                    SetCycleText();
                    // Recomputes m_bIsXTMode and the interval label text; its return value is not
                    // needed here.
                    IsXTMode();
                }

                if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ActiveScanMode))
                {
                    // Order matters: IsXTMode must run before the Init calls and PositionControls,
                    // because they all read m_bIsXTMode to choose fields, visibility and rows.
                    SetCycleText();
                    IsXTMode();
                    InitIntervalControls();
                    InitCycleControls();
                    // Repositioning is needed because XT mode adds the line-time row above the
                    // interval and the lines-per-page and pages rows below the cycle row.
                    PositionControls();
                }

                if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState))
                {

                    // ScanState is boxed and cast to int so it can be compared with the EScanState
                    // value.
                    int state = (int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Get();
                    // Overlap rules are applied again only once scanning has stopped.
                    if (state == (int)EScanState.eScanIdle)
                    {
                        // Reapplies the overlap rule to the Minimize box once scanning is idle.
                        UpdateOverlapMode();
                    }
                }

                if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode))
                {
                    // The GIST layout hides the whole interval row, the Minimize box, the non-stop
                    // radio and the Reset button, leaving duration, cycle and Submit.
                    m_bGISTLayout = (HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value == (uint)(EATLUIMode.GIST));
                    m_LabelInterval.Visible = !m_bGISTLayout;
                    m_TBIntervalH.Visible = !m_bGISTLayout;
                    m_LabelHourInterval.Visible = !m_bGISTLayout;
                    m_TBIntervalMin.Visible = !m_bGISTLayout;
                    m_LabelMinInterval.Visible = !m_bGISTLayout;
                    m_TBIntervalSec.Visible = !m_bGISTLayout;
                    m_LabelSecInterval.Visible = !m_bGISTLayout;
                    m_TBIntervalMSec.Visible = !m_bGISTLayout;
                    m_LabelMSecInterval.Visible = !m_bGISTLayout;
                    m_CheckBoxMinimize.Visible = !m_bGISTLayout;
                    // The high-speed box has its own visibility rule, which also depends on
                    // m_bGISTLayout, so it uses the helper and not the plain negation.
                    m_CheckBoxHighSpeed.Visible = CheckBoxHighSpeedVisibility();
                    m_RadioNonStop.Visible = !m_bGISTLayout;
                    m_ButtonReset.Visible = !m_bGISTLayout;

                    // Hidden controls leave gaps unless the remaining ones are moved up, which
                    // PositionControls does by skipping the interval and non-stop rows in GIST
                    // layout.
                    PositionControls();

                    // Reset is hidden in GIST layout, so the height is taken from the Submit
                    // button; both sit on the same row.
                    Height = m_ButtonSubmit.Bottom + 10;
                    // Lets the container relayout around the panel's new height.
                    SendSizeChangedEvent();
                }

                if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState))
                {
                    // The interval boxes' extra enable state follows the Minimize box; re-applying
                    // it on a scan state change keeps it paired with the enablers' scan-dependent
                    // state.
                    CheckTBIntervalState();
                }

                if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.AutofocusTime) ||
                    m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.IsSeriesScanAutofocusActive) ||
                    m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.CompleteTime))
                {
                    // m_bAutofocus is only assigned here; it controls the total-duration label,
                    // its separator line in OnPaint and the extra row in PositionControls.
                    m_bAutofocus = HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.IsSeriesScanAutofocusActive.Value;
                    // The estimate is CompleteTime plus AutofocusTime, so a change to either or to
                    // the autofocus flag recomputes it.
                    ShowEstimatedTotalScanTime();
                    // Showing or hiding the total-duration label moves the buttons by one row.
                    PositionControls();
                }

            }
            finally
            {
                // Cleared in finally so that an exception in any refresh does not leave the panel
                // unable to submit.
                m_bPreventSubmit = false;
            }
		}


		/// <summary>
		/// Called whenever a radio button is checked or unchecked.
		/// </summary>
		private void OnRadioCheckedChanged(object sender, EventArgs e)
		{
			// Runs for both the radio that was unchecked and the one that was checked, so enables
			// and the caption follow every step of a switch.
			DisableGroups();
			// The caption shows the count and times when a timed mode is selected, or the non-stop
			// text otherwise.
			UpdateValues();

			// Submit radio button data to server !
			if( !m_bPreventSubmit )
			{
				// Counts the selected radios; a submit happens only when exactly one mode is
				// selected, so the in-between states of a switch, with none or two selected, send
				// nothing.
				int nValue = 0;
				nValue += (m_RadioNonStop.Checked ? 1 : 0);
				nValue += (m_RadioDuration.Checked ? 1 : 0);
				nValue += (m_RadioCycle.Checked    ? 1 : 0);

				// comes to true only if one (and only one) is checked
				if( nValue == 1 )
					SubmitValues();
			}
		}


		/// <summary>
		/// Called when the user presses the save button.
		/// </summary>
		private void m_ButtonSubmit_Click(object sender, EventArgs e)
		{
			// Sends every value of the selected mode, not only the field that was edited last.
			SubmitValues();
		}


		/// <summary>
		/// Called when the user pressed the reset button.
		/// </summary>
		private void m_ButtonReset_Click(object sender, EventArgs e)
		{
			// this will stop unnecessary submits
			m_bPreventSubmit = true;

			// Reloads all three groups from the server, dropping any typed but unsubmitted text.
			InitDurationControls();
			InitIntervalControls();
			InitCycleControls();

			// The server flag decides the non-stop radio; m_bPreventSubmit keeps the resulting
			// radio change from submitting.
			m_RadioNonStop.Checked = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.IsEnableAutomaticTSectionsCalculation.Get();
			// Re-applies the server's capability to the non-stop radio, as the constructor does.
			radioButtonNonStopScanDependentEnabler.SetAdditionalEnableState(HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.CanDoAutomaticTSectionsCalculation.Value);

			// Restores the snapshot taken at construction or at the last submit; the Minimize
			// box's CheckedChanged handler writes IsMinimized back if the value changes.
			m_CheckBoxMinimize.Checked = m_Minimize;
			m_CheckBoxHighSpeed.Checked = m_HighSpeed;
			// Setting Checked does not run the Click handler, which is where the high-speed flag
			// is normally written, so it is written to the server here directly.
			HWServerConnection.ServerStateNode_Root.Instance.Camera.HighSpeedModeActive.Set(m_CheckBoxHighSpeed.Checked);
			// Asks the observer to update after the direct server write.
			m_Observer.Update();
            // The Maximize Lines box's CheckedChanged handler writes IsMaxLinesActive back and
            // re-runs DisableGroups when the value changes.
            m_CheckBoxMaximizeLines.Checked = m_MaximizeLines;

			// well, we can change this again
			m_bPreventSubmit = false;
		}


		/// <summary>
		/// Eanble or disable the interval controls according to check box minimize.
		/// </summary>
		private void CheckTBIntervalState()
		{
			// The interval boxes are editable only while Minimize is unchecked. The value goes to
			// each box's enabler as an extra condition on top of its scan-dependent state.
			bool enableCheckBoxMinimize = !m_CheckBoxMinimize.Checked;
			// The same flag is applied to all four interval boxes so they are always enabled or
			// disabled together.
			textBoxIntervalHourScanDependentEnabler.SetAdditionalEnableState(enableCheckBoxMinimize);
			textBoxIntervalMinuteScanDependentEnabler.SetAdditionalEnableState(enableCheckBoxMinimize);
			textBoxIntervalSecondScanDependentEnabler.SetAdditionalEnableState(enableCheckBoxMinimize);
			textBoxIntervalMillisecondScanDependentEnabler.SetAdditionalEnableState(enableCheckBoxMinimize);
		}


		/// <summary>
		/// Called when the check box minimize is checked/unchecked.
		/// </summary>
		private void m_CheckBoxMinimize_CheckedChanged(object sender, EventArgs e)
		{
			// Every change of the box is written to the server immediately, whether it came from
			// the user or from code such as UpdateOverlapMode or SetCycleText.
			HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.IsMinimized.Set(m_CheckBoxMinimize.Checked);
			// Asks the observer to update after the server write.
			m_Observer.Update();

			// The interval boxes are re-evaluated against the new Minimize state.
			CheckTBIntervalState();
		}


		/// <summary>
		/// Called when the check box high speed is checked/unchecked.
		/// </summary>
		private void m_CheckBoxHighSpeed_CheckedChanged(object sender, EventArgs e)
		{
			// Only UI enables follow here; the high-speed server write is done by
			// m_CheckBoxHighSpeed_Click, so code that sets Checked does not write the flag.
			CheckTBIntervalState();
			// High speed disables the duration radio and hides the duration boxes, so the groups
			// are re-evaluated.
			DisableGroups();
		}

		#endregion Event Handling

		#region Overridings

		/// <summary>
		/// Called when the control panel needs to be repainted.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			// The base paints first so the separators are drawn over the panel background.
			base.OnPaint (e);

			Graphics g = e.Graphics;
			// Separators are placed relative to controls, so nothing is drawn until those controls
			// exist.
			if( m_TBIntervalH != null && m_RadioCycle != null )
			{
				// One pen serves every separator and is disposed at the end of the block.
				Pen p = new Pen(LMSColor.DustyGray);

				if (!m_bGISTLayout)
				{
					// Separator 8 px below the Minimize row, drawn only when that row is shown,
					// which is outside GIST layout.
					g.DrawLine(p,
						ClientRectangle.Left + 10,
						m_CheckBoxMinimize.Bottom + 8,
						ClientRectangle.Right - 10,
						m_CheckBoxMinimize.Bottom + 8);
				}

                // In XT mode the cycle group ends with the pages row, so the separator moves below
                // it.
                if (m_bIsXTMode)
                {
                    g.DrawLine(p,
                        ClientRectangle.Left + 10,
                        m_LabelPages.Bottom + 8,
                        ClientRectangle.Right - 10,
                        m_LabelPages.Bottom + 8);

                }
                else
                {
                    // Outside XT mode the cycle row is the last row of the group.
                    g.DrawLine(p,
                        ClientRectangle.Left + 10,
                        m_RadioCycle.Bottom + 8,
                        ClientRectangle.Right - 10,
                        m_RadioCycle.Bottom + 8);
                }

                // The total-duration label only has its own separated row while series autofocus
                // is active.
                if (m_bAutofocus)
                {
                    g.DrawLine(p,
                        ClientRectangle.Left + 10,
                        m_LabelTotalScanTime.Bottom + 8,
                        ClientRectangle.Right - 10,
                        m_LabelTotalScanTime.Bottom + 8);
                }

                // Releases the pen's GDI handle now instead of waiting for finalization.
                p.Dispose();

			}
		}


		/// <summary>
		/// Called when the control creatd.
		/// </summary>
		protected override void OnCreateControl()
		{
			// Sets the height before the base creates the handle, using the same rule as
			// elsewhere: 10 px below the Reset button.
			this.Height = m_ButtonReset.Bottom + 10;
			base.OnCreateControl();
		}


		/// <summary>
		/// Size change
		/// </summary>
		protected override void OnSizeChanged(EventArgs e) 
		{
			// Adds nothing to the base behaviour.
			base.OnSizeChanged (e);
		}


		/// <summary>
		/// Called when the size of the control has changed.
		/// </summary>
		protected override void OnResize( EventArgs e)
		{
			// The base resize runs first; controls are then laid out again for the new size.
			base.OnResize(e);

			// PositionControls may itself change Height through the ExtendedHeight check.
			PositionControls();
			// While opened and not animating, any outside height change is undone so the panel
			// always ends 10 px below the Reset button.
			if( !m_bDoAnimation && Height != m_ButtonReset.Bottom + 10 && PanelState == ControlPanelState.Opened )
			{
				// Reset the height to fit the controls and notify the container.
				Height = m_ButtonReset.Bottom + 10;
				SendSizeChangedEvent();
			}
		}


		/// <summary>
		/// Called when the location of this control has changed.
		/// </summary>
		protected override void OnLocationChanged( EventArgs e)
		{
			// Adds nothing to the base behaviour.
			base.OnLocationChanged (e);
		}

		#endregion Overridings

		#region Implementation

		/// <summary>
		/// Initialize the control.
		/// </summary>
		protected void InitControl()
		{
			// The caption starts as the bare resource text; UpdateValues later appends counts and
			// times.
			this.Text = ResObj.Instance.GetString("ID_ModuleTScan_Caption");
			// Sets a fixed control name, independent of the caption text.
			this.Name = "ModuleTScan";
		}


		/// <summary>
		/// Create all controls.
		/// </summary>
		protected void CreateControls()
		{
			// this will stop unnecessary submits
			m_bPreventSubmit = true;

            // Creation order matters: the non-stop radio is placed below the Minimize box, the
            // duration row below the non-stop radio, the cycle row below the duration row, and the
            // buttons below the cycle row.
            CreateIntervalControls();
			// Needs m_CheckBoxMinimize, created by CreateIntervalControls, for its position.
			CreateNonStopControl();
			// Needs m_RadioNonStop for its position.
			CreateDurationControls();
			// Needs m_RadioDuration for its position.
			CreateCycleControls();
			// Needs m_RadioCycle for its position.
			CreateSubmitControl();
            // Runs only after creation because it writes m_LabelInterval.Text. Before this,
            // m_bIsXTMode still holds its default false, so the line-time controls were created
            // hidden.
            IsXTMode();

			// The Init calls fill the controls from the server now that the XT flag is known; the
			// radio changes they cause cannot submit while m_bPreventSubmit is set.
			InitIntervalControls();
			InitDurationControls();
            InitCycleControls();
            // Line-time boxes are filled only in XT mode.
            UpdateUILineTime();
            // Sets the cycle radio's label for the current data source and scan mode.
            SetCycleText();
			// Corrects the layout that the creation methods built without knowing XT mode, GIST
			// layout or the autofocus state.
			PositionControls();

			// now set correct size
			this.Height = m_ButtonReset.Bottom + 10;
			// Lets the container relayout around the panel's new height.
			SendSizeChangedEvent();

			// well, we can change this again
			m_bPreventSubmit = false;
		}


		/// <summary>
		/// Create the interval controls.
		/// </summary>
		protected void CreateIntervalControls()
        {
            //Start LineTime 
            int y = 34;
            
            // Label for line time
            m_LabelLineTime = new LMSLabel();
            // The line-time row sits at the top of the panel. Its label spans x 20 to 100, so the
            // boxes start at 105, the "s" label at 133, the ms box at 145 and the "ms" label at
            // 173.
            m_LabelLineTime.Name = "m_LabelLineTime";
            m_LabelLineTime.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_LabelLineTime.Location = new Point(20, 32);
            m_LabelLineTime.Size = new Size(80, 25);
            m_LabelLineTime.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelLineTime.Text = ResObj.Instance.GetString("ID_ModuleTScan_LineTimeIntervalLabel");
            // m_bIsXTMode is false during creation; InitIntervalControls later shows the whole row
            // in XT mode.
            m_LabelLineTime.Visible = m_bIsXTMode;
            
            //textbox for line time s
            m_TBLineTimeSec = new RALVONOTextBox();
            m_TBLineTimeSec.Name = "m_TBLineTimeSec";
            m_TBLineTimeSec.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_TBLineTimeSec.Location = new Point(m_LabelLineTime.Right + 5, y);
            m_TBLineTimeSec.Size = new Size(28, 25);
            m_TBLineTimeSec.TextAlign = HorizontalAlignment.Right;
            // Line time is display-only, filled from the server's LineTime by UpdateUILineTime.
            m_TBLineTimeSec.ReadOnly = true ;
            m_TBLineTimeSec.Visible = m_bIsXTMode;
            
            // label for line time s
            m_LabelLineTimeSec = new LMSLabel();
            m_LabelLineTimeSec.Name = "m_LabelLineTimeSec";
            m_LabelLineTimeSec.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_LabelLineTimeSec.Location = new Point(m_TBLineTimeSec.Right, y);
            m_LabelLineTimeSec.Size = new Size(12, 25);
            m_LabelLineTimeSec.TextAlign = ContentAlignment.MiddleCenter;
            m_LabelLineTimeSec.Text = "s";
            m_LabelLineTimeSec.Visible = m_bIsXTMode;

            // textbox for line time ms
            m_TBLineTimeMSec = new RALVONOTextBox();
            m_TBLineTimeMSec.Name = "m_TBLineTimeMSec";
            m_TBLineTimeMSec.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_TBLineTimeMSec.Location = new Point(m_TBLineTimeSec.Right + 12, y);
            m_TBLineTimeMSec.Size = new Size(28, 25);
            m_TBLineTimeMSec.TextAlign = HorizontalAlignment.Right;
            m_TBLineTimeMSec.ReadOnly = true;
            m_TBLineTimeMSec.Visible = m_bIsXTMode;

            // label for line time ms
            m_LabelLineTimeMSec = new LMSLabel();
            m_LabelLineTimeMSec.Name = "m_LabelLineTimeMSec";
            m_LabelLineTimeMSec.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_LabelLineTimeMSec.Location = new Point(m_TBLineTimeMSec.Right, y);
            m_LabelLineTimeMSec.Size = new Size(28, 25);
            m_LabelLineTimeMSec.TextAlign = ContentAlignment.MiddleCenter;
            m_LabelLineTimeMSec.Text = "ms";
            m_LabelLineTimeMSec.Visible = m_bIsXTMode;
            
            Controls.Add(m_LabelLineTime);
            Controls.Add(m_TBLineTimeSec);
            Controls.Add(m_LabelLineTimeSec);
            Controls.Add(m_TBLineTimeMSec);
            Controls.Add(m_LabelLineTimeMSec);
            //End LineTime
            
            if (m_bIsXTMode)
            {
                //Start Interval /PageTime Label
                y = (int)m_LabelLineTime.Bottom + 6;
            }

            // The interval row uses the same x layout as the line-time row; its y is 34 unless XT
            // mode pushed it below the line-time label.
            m_LabelInterval = new LMSLabel();
            m_LabelInterval.Name = "m_LabelInterval";
            m_LabelInterval.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_LabelInterval.Location = new Point(20, y);
            m_LabelInterval.Size = new Size(80, 25);
            m_LabelInterval.TextAlign = ContentAlignment.MiddleLeft;
            // IsXTMode later replaces this text with a page or time interval label.
            m_LabelInterval.Text = ResObj.Instance.GetString("ID_ModuleTScan_PageTimeInterval_Label");

            //Start Intervale Time Values
            //Text box for Hour / Page Time
            m_TBIntervalH = new RALVONOTextBox();
            m_TBIntervalH.Name = "m_TBIntervalH";
            m_TBIntervalH.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_TBIntervalH.Location = new Point(m_LabelInterval.Right + 5, y);
            m_TBIntervalH.Size = new Size(28, 25);
            m_TBIntervalH.TextAlign = HorizontalAlignment.Right;
            // Finishing an edit in any of the four boxes submits the whole form and then reloads
            // the interval from the server.
            m_TBIntervalH.TextSubmitted += new EventHandler(OnIntervalTimeSubmitted);
            // Only digits and backspace are let through by OnNumericKeyPress.
            m_TBIntervalH.KeyPress += new KeyPressEventHandler(OnNumericKeyPress);
            // The enabler combines scan-dependent enabling with the Minimize condition set by
            // CheckTBIntervalState.
            textBoxIntervalHourScanDependentEnabler = new ScanDependentEnabler(m_TBIntervalH);
            // Label for hour / page time
            m_LabelHourInterval = new LMSLabel();
            m_LabelHourInterval.Name = "m_LabelHourInterval";
            m_LabelHourInterval.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_LabelHourInterval.Location = new Point(m_TBIntervalH.Right, y);
            m_LabelHourInterval.Size = new Size(12, 25);
            m_LabelHourInterval.TextAlign = ContentAlignment.MiddleCenter;
            m_LabelHourInterval.Text = "h";

            // Text box for min
            m_TBIntervalMin = new RALVONOTextBox();
            m_TBIntervalMin.Name = "m_TBIntervalMin";
            m_TBIntervalMin.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_TBIntervalMin.Location = new Point(m_TBIntervalH.Right + 12, y);
            m_TBIntervalMin.Size = new Size(28, 25);
            m_TBIntervalMin.TextAlign = HorizontalAlignment.Right;
            m_TBIntervalMin.TextSubmitted += new EventHandler(OnIntervalTimeSubmitted);
            m_TBIntervalMin.KeyPress += new KeyPressEventHandler(OnNumericKeyPress);
            textBoxIntervalMinuteScanDependentEnabler = new ScanDependentEnabler(m_TBIntervalMin);
            // Label for min
            m_LabelMinInterval = new LMSLabel();
            m_LabelMinInterval.Name = "m_LabelMinInterval";
            m_LabelMinInterval.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_LabelMinInterval.Location = new Point(m_TBIntervalMin.Right, y);
            m_LabelMinInterval.Size = new Size(12, 25);
            m_LabelMinInterval.TextAlign = ContentAlignment.MiddleCenter;
            m_LabelMinInterval.Text = "m";

            // Text box for sec
            m_TBIntervalSec = new RALVONOTextBox();
            m_TBIntervalSec.Name = "m_TBIntervalSec";
            m_TBIntervalSec.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_TBIntervalSec.Location = new Point(m_TBIntervalMin.Right + 12, y);
            m_TBIntervalSec.Size = new Size(28, 25);
            m_TBIntervalSec.TextAlign = HorizontalAlignment.Right;
            m_TBIntervalSec.TextSubmitted += new EventHandler(OnIntervalTimeSubmitted);
            m_TBIntervalSec.KeyPress += new KeyPressEventHandler(OnNumericKeyPress);
            textBoxIntervalSecondScanDependentEnabler = new ScanDependentEnabler(m_TBIntervalSec);
            // Label for sec
            m_LabelSecInterval = new LMSLabel();
            m_LabelSecInterval.Name = "m_LabelSecInterval";
            m_LabelSecInterval.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_LabelSecInterval.Location = new Point(m_TBIntervalSec.Right, y);
            m_LabelSecInterval.Size = new Size(12, 25);
            m_LabelSecInterval.TextAlign = ContentAlignment.MiddleCenter;
            m_LabelSecInterval.Text = "s";

            // Text box for ms
            m_TBIntervalMSec = new RALVONOTextBox();
            m_TBIntervalMSec.Name = "m_TBIntervalMSec";
            m_TBIntervalMSec.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_TBIntervalMSec.Location = new Point(m_TBIntervalSec.Right + 12, y);
            m_TBIntervalMSec.Size = new Size(28, 25);
            m_TBIntervalMSec.TextAlign = HorizontalAlignment.Right;
            m_TBIntervalMSec.TextSubmitted += new EventHandler(OnIntervalTimeSubmitted);
            m_TBIntervalMSec.KeyPress += new KeyPressEventHandler(OnNumericKeyPress);
            textBoxIntervalMillisecondScanDependentEnabler = new ScanDependentEnabler(m_TBIntervalMSec);
            // Label for ms
            m_LabelMSecInterval = new LMSLabel();
            m_LabelMSecInterval.Name = "m_LabelMSecInterval";
            m_LabelMSecInterval.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_LabelMSecInterval.Location = new Point(m_TBIntervalMSec.Right, y);
            m_LabelMSecInterval.Size = new Size(20, 25);
            m_LabelMSecInterval.TextAlign = ContentAlignment.MiddleCenter;
            m_LabelMSecInterval.Text = "ms";

            // CheckBox to make LAS X high speed triggered.
            m_CheckBoxHighSpeed = new LMSCheckBox();
            m_CheckBoxHighSpeed.Name = "m_CheckBoxHighSpeed";
            m_CheckBoxHighSpeed.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_CheckBoxHighSpeed.Text = "Hardware synchronized";
            // Placed under the seconds box here; PositionControls later moves it under the hours
            // box.
            m_CheckBoxHighSpeed.Location = new Point(m_TBIntervalSec.Left, m_TBIntervalH.Bottom + 6);
            m_CheckBoxHighSpeed.Size = new Size(140, 23);
            // The initial value is set before the handlers below are attached, so it causes no
            // event and no server write.
            m_CheckBoxHighSpeed.Checked = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.HighSpeedModeActive.Get();
            // CheckedChanged only re-evaluates enables; Click performs the server write, so only
            // user clicks reach the server.
            m_CheckBoxHighSpeed.CheckedChanged += new EventHandler(m_CheckBoxHighSpeed_CheckedChanged);
            m_CheckBoxHighSpeed.Click += new EventHandler(m_CheckBoxHighSpeed_Click);
            // Hidden unless the camera can do high-speed mode, the data source type value is 1 and
            // the layout is not GIST.
            m_CheckBoxHighSpeed.Visible = CheckBoxHighSpeedVisibility();

            enablerHighSpeed = new ScanDependentEnabler(m_CheckBoxHighSpeed);

            // CheckBox to control whether we do non-stop mode.
			m_CheckBoxMinimize = new LMSCheckBox();
			m_CheckBoxMinimize.Name = "m_CheckBoxMinimize";
			m_CheckBoxMinimize.Anchor = AnchorStyles.Left | AnchorStyles.Top;
			m_CheckBoxMinimize.Text = "Minimize";
			// Set from the server before the handler is attached at the line below, so no
			// write-back happens here.
			m_CheckBoxMinimize.Checked = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.IsMinimized.Get();
            // PositionControls later moves this box to the interval label's left edge.
            m_CheckBoxMinimize.Location = new Point(m_TBIntervalH.Left, m_TBIntervalH.Bottom + 6);
			m_CheckBoxMinimize.Size = new Size(75, 23);
			m_CheckBoxMinimize.CheckedChanged += new EventHandler(m_CheckBoxMinimize_CheckedChanged);
			checkBoxMinimizeScanDependentEnabler = new ScanDependentEnabler(m_CheckBoxMinimize);


            m_LabelTotalScanTime = new LMSLabel();
            m_LabelTotalScanTime.Name = "m_LabelTotalScanTime";
            m_LabelTotalScanTime.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            // Created on the interval row; PositionControls moves it below the cycle row when
            // autofocus is active.
            m_LabelTotalScanTime.Location = new Point(m_LabelInterval.Right, y);
            m_LabelTotalScanTime.Size = new Size(200, 25);
            m_LabelTotalScanTime.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelTotalScanTime.Text = "Total Duration: ";
            // m_bAutofocus is assigned only in OnUpdateObserver, so the label stays hidden until
            // the observer reports the autofocus state.
            m_LabelTotalScanTime.Visible = m_bAutofocus;

            // Applies the Minimize condition to the interval enablers created above; it needs both
            // the boxes and the Minimize box.
            CheckTBIntervalState();

            Controls.Add(m_LabelInterval);
            Controls.Add(m_TBIntervalH);
            Controls.Add(m_TBIntervalMin);
            Controls.Add(m_TBIntervalSec);
            Controls.Add(m_TBIntervalMSec);
            Controls.Add(m_LabelHourInterval);
            Controls.Add(m_LabelMinInterval);
            Controls.Add(m_LabelSecInterval);
            Controls.Add(m_LabelMSecInterval);
            Controls.Add(m_CheckBoxMinimize);
            Controls.Add(m_CheckBoxHighSpeed);
            Controls.Add(m_LabelTotalScanTime);

		}

        /// <summary>
        /// Set other check boxes according to high speed.
        /// </summary>
        private void m_CheckBoxHighSpeed_Click(object sender, EventArgs e)
        {
            // The box has already toggled by the time Click runs, so Checked holds the new state.
            bool bCheckBoxHSStatus = m_CheckBoxHighSpeed.Checked;

            // The only path in this panel, apart from Reset, that writes the high-speed flag.
            HWServerConnection.ServerStateNode_Root.Instance.Camera.HighSpeedModeActive.Set(bCheckBoxHSStatus);

            // Turning high speed on forces Minimize on, whose CheckedChanged handler writes
            // IsMinimized and disables the interval boxes; turning it off leaves Minimize as it
            // is.
            if (bCheckBoxHSStatus == true)
            {
                m_CheckBoxMinimize.Checked = true;
            }
            // Asks the observer to update after the server writes above.
            m_Observer.Update();

            // Called again here because the Minimize box may have changed above.
            CheckTBIntervalState();

            // High speed disables the duration radio and hides the duration boxes.
            DisableGroups();
		}

		/// <summary>
		/// Create the non stop control.
		/// </summary>
		protected void CreateNonStopControl()
		{
			m_RadioNonStop = new LMSRadioButton();
			m_RadioNonStop.Name = "m_RadioNonStop";
			m_RadioNonStop.Anchor = AnchorStyles.Left | AnchorStyles.Top;
			// Placed 16 px below the Minimize row, leaving room for the separator that OnPaint
			// draws 8 px below that row.
			m_RadioNonStop.Location = new Point(15, m_CheckBoxMinimize.Bottom + 16);
			m_RadioNonStop.Size = new Size(150, 25);
            m_RadioNonStop.Text = ResObj.Instance.GetString("ID_ModuleTScan_AcquireNonStop");
			// Starts selected, and the handler is attached afterwards, so this default causes no
			// submit; InitCycleControls later replaces it with the server value.
			m_RadioNonStop.Checked = true;
			m_RadioNonStop.CheckedChanged += new EventHandler(OnRadioCheckedChanged);

			// The enabler also receives the server's T-section capability from the constructor and
			// the observer.
			radioButtonNonStopScanDependentEnabler = new ScanDependentEnabler(m_RadioNonStop);
			Controls.Add(m_RadioNonStop);
		}


		/// <summary>
		/// Create the duration controls.
		/// </summary>
		protected void CreateDurationControls()
		{
			// Radio Button
			m_RadioDuration = new LMSRadioButton();
			m_RadioDuration.Name = "m_RadioDuration";
			m_RadioDuration.Anchor = AnchorStyles.Left | AnchorStyles.Top;
			// Five pixels below the non-stop radio; the duration boxes sit 2 px lower so their
			// text lines up with the radio text.
			m_RadioDuration.Location = new Point(15, m_RadioNonStop.Bottom + 5);
            // The radio is 72 px wide, so the day box starts at x 87 and each later box 40 px
            // further: 28 for the box plus 12 for its unit label.
            m_RadioDuration.Size = new Size(72, 25);
			m_RadioDuration.Text = ResObj.Instance.GetString("ID_ModuleTScan_Duration");
			m_RadioDuration.Checked = false;
			// All three mode radios share OnRadioCheckedChanged, which submits only when exactly
			// one is selected.
			m_RadioDuration.CheckedChanged += new EventHandler(OnRadioCheckedChanged);
			radioButtonDurationScanDependentEnabler = new ScanDependentEnabler(m_RadioDuration);

			// Text box for day
			m_TBDurationDay = new RALVONOTextBox();
			m_TBDurationDay.Name = "m_TBDurationDay";
			m_TBDurationDay.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_TBDurationDay.Location = new Point(m_RadioDuration.Right, m_RadioNonStop.Bottom + 7);
			m_TBDurationDay.Size = new Size(28, 25);
			m_TBDurationDay.TextAlign = HorizontalAlignment.Right;
			// Digits and backspace only; finishing an edit in any duration box submits the whole
			// form.
			m_TBDurationDay.KeyPress += new KeyPressEventHandler(OnNumericKeyPress);
			m_TBDurationDay.TextSubmitted += new EventHandler(OnDurationTimeSubmitted);
			// DisableGroups enables these boxes only while the duration radio is selected and
			// non-stop is not.
			textBoxDurationDayScanDependentEnabler = new ScanDependentEnabler(m_TBDurationDay);

			// Label for day
			m_LabelDayDuration = new LMSLabel();
            m_LabelDayDuration.Name = "LabelDay";
			m_LabelDayDuration.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_LabelDayDuration.Location = new Point(m_TBDurationDay.Right, m_RadioNonStop.Bottom + 7);
			m_LabelDayDuration.Size = new Size(12, 25);
			m_LabelDayDuration.TextAlign = ContentAlignment.MiddleCenter;
			m_LabelDayDuration.Text = "d";

			// Text box for hour
			m_TBDurationH = new RALVONOTextBox();
			m_TBDurationH.Name = "m_TBDurationH";
			m_TBDurationH.Anchor = AnchorStyles.Left | AnchorStyles.Top;
			m_TBDurationH.Location = new Point(m_TBDurationDay.Right + 12, m_RadioNonStop.Bottom + 7);
			m_TBDurationH.Size = new Size(28, 25);
			m_TBDurationH.TextAlign = HorizontalAlignment.Right;
			m_TBDurationH.KeyPress += new KeyPressEventHandler(OnNumericKeyPress);
			m_TBDurationH.TextSubmitted += new EventHandler(OnDurationTimeSubmitted);
			textBoxDurationHourScanDependentEnabler = new ScanDependentEnabler(m_TBDurationH);

			// Label for hour
			m_LabelHourDuration = new LMSLabel();
			m_LabelHourDuration.Name = "m_LabelHourDuration";
			m_LabelHourDuration.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_LabelHourDuration.Location = new Point(m_TBDurationH.Right, m_RadioNonStop.Bottom + 7);
			m_LabelHourDuration.Size = new Size(12, 25);
			m_LabelHourDuration.TextAlign = ContentAlignment.MiddleCenter;
			m_LabelHourDuration.Text = "h";

			// Text box for min
			m_TBDurationMin = new RALVONOTextBox();
			m_TBDurationMin.Name = "m_TBDurationMin";
			m_TBDurationMin.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_TBDurationMin.Location = new Point(m_TBDurationH.Right + 12, m_RadioNonStop.Bottom + 7);
			m_TBDurationMin.Size = new Size(28, 25);
			m_TBDurationMin.TextAlign = HorizontalAlignment.Right;
			m_TBDurationMin.KeyPress += new KeyPressEventHandler(OnNumericKeyPress);
			m_TBDurationMin.TextSubmitted += new EventHandler(OnDurationTimeSubmitted);
			textBoxDurationMinuteScanDependentEnabler = new ScanDependentEnabler(m_TBDurationMin);

			// Label for min
			m_LabelMinDuration = new LMSLabel();
			m_LabelMinDuration.Name = "m_LabelMinDuration";
			m_LabelMinDuration.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_LabelMinDuration.Location = new Point(m_TBDurationMin.Right, m_RadioNonStop.Bottom + 7);
			m_LabelMinDuration.Size = new Size(12, 25);
			m_LabelMinDuration.TextAlign = ContentAlignment.MiddleCenter;
			m_LabelMinDuration.Text = "m";

			// Text box for sec
			m_TBDurationSec = new RALVONOTextBox();
			m_TBDurationSec.Name = "m_TBDurationSec";
			m_TBDurationSec.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_TBDurationSec.Location = new Point(m_TBDurationMin.Right + 12, m_RadioNonStop.Bottom + 7);
			m_TBDurationSec.Size = new Size(28, 25);
			m_TBDurationSec.TextAlign = HorizontalAlignment.Right;
			m_TBDurationSec.KeyPress += new KeyPressEventHandler(OnNumericKeyPress);
			m_TBDurationSec.TextSubmitted += new EventHandler(OnDurationTimeSubmitted);
			textBoxDurationSecondScanDependentEnabler = new ScanDependentEnabler(m_TBDurationSec);

			// Label for sec
			m_LabelSecDuration = new LMSLabel();
			m_LabelSecDuration.Name = "m_LabelSecDuration";
			m_LabelSecDuration.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_LabelSecDuration.Location = new Point(m_TBDurationSec.Right, m_RadioNonStop.Bottom + 7);
			m_LabelSecDuration.Size = new Size(12, 25);
			m_LabelSecDuration.TextAlign = ContentAlignment.MiddleCenter;
			m_LabelSecDuration.Text = "s";

			// Text box for ms
			m_TBDurationMSec = new RALVONOTextBox();
			m_TBDurationMSec.Name = "m_TBDurationMSec";
			m_TBDurationMSec.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_TBDurationMSec.Location = new Point(m_TBDurationSec.Right + 12, m_RadioNonStop.Bottom + 7);
			m_TBDurationMSec.Size = new Size(28, 25);
			m_TBDurationMSec.TextAlign = HorizontalAlignment.Right;
			m_TBDurationMSec.KeyPress += new KeyPressEventHandler(OnNumericKeyPress);
			m_TBDurationMSec.TextSubmitted += new EventHandler(OnDurationTimeSubmitted);
			textBoxDurationMillisecondScanDependentEnabler = new ScanDependentEnabler(m_TBDurationMSec);

			// Label for ms
			m_LabelMSecDuration = new LMSLabel();
			m_LabelMSecDuration.Name = "m_LabelMSecDuration";
			m_LabelMSecDuration.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_LabelMSecDuration.Location = new Point(m_TBDurationMSec.Right, m_RadioNonStop.Bottom + 7);
            m_LabelMSecDuration.Size = new Size(20, 25);
			m_LabelMSecDuration.TextAlign = ContentAlignment.MiddleCenter;
			m_LabelMSecDuration.Text = "ms";

			// The radio and the five boxes with their unit labels make up the duration group.
			Controls.Add(m_RadioDuration);
			Controls.Add(m_TBDurationDay);
			Controls.Add(m_TBDurationH);
			Controls.Add(m_TBDurationMin);
			Controls.Add(m_TBDurationSec);
			Controls.Add(m_TBDurationMSec);
			Controls.Add(m_LabelDayDuration);
			Controls.Add(m_LabelHourDuration);
			Controls.Add(m_LabelMinDuration);
			Controls.Add(m_LabelSecDuration);
			Controls.Add(m_LabelMSecDuration);
		}


		/// <summary>
		/// Create the cycle controls.
		/// </summary>
		protected void CreateCycleControls()
		{

            // Radio Cycle
			m_RadioCycle = new LMSRadioButton();
			m_RadioCycle.Name = "m_RadioCycle";
			m_RadioCycle.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            // Five pixels below the duration radio; the up/down sits 2 px lower to line up with
            // the radio text.
            m_RadioCycle.Location = new Point(15, m_RadioDuration.Bottom + 5);
			m_RadioCycle.Size = new Size(95, 25);
			// SetCycleText later relabels this radio by scan mode and data source.
			m_RadioCycle.Text = ResObj.Instance.GetString("ID_ModuleTScan_Cycle");
			m_RadioCycle.Checked = false;
			m_RadioCycle.CheckedChanged += new EventHandler(OnRadioCheckedChanged);
            enablerRadioCycle = new ScanDependentEnabler(m_RadioCycle);

            // NumberUpDown  for Cycle
			m_UpDownCycle = new LMSNumericUpDown();
			m_UpDownCycle.Name = "m_UpDownCycle";
			m_UpDownCycle.DecimalPlaces = 0;
			m_UpDownCycle.Hexadecimal = false;
			m_UpDownCycle.Increment = 1;
			// Arrow keys do not change the value; edits take effect through TextSubmitted.
			m_UpDownCycle.InterceptArrowKeys = false;
			m_UpDownCycle.LMSContextMenu = null;
            m_UpDownCycle.Location = new Point(m_RadioCycle.Right, m_RadioDuration.Bottom + 7);
			// The upper limit is far above what SetCycleCount accepts: Convert.ToUInt32 throws for
			// values above 4294967295, which shows the invalid-number message and sends nothing.
			m_UpDownCycle.Maximum = long.MaxValue;
			// The count cannot go below 0.
			m_UpDownCycle.Minimum = 0;
			m_UpDownCycle.Size = new Size(75, 25);
			m_UpDownCycle.ThousandsSeparator = false;
			m_UpDownCycle.TextAlign = HorizontalAlignment.Right;
			// Finishing an edit submits the whole form; in XT mode the value is sent as Lines,
			// otherwise as RepeatCount.
			m_UpDownCycle.TextSubmitted += new EventHandler(m_UpDownCycle_TextSubmitted);
			// DisableGroups enables the up/down only while the cycle radio is selected and
			// non-stop is not.
			upDownCycleScanDependentEnabler = new ScanDependentEnabler(m_UpDownCycle);

            // Label for Lines Per Page
            m_LabelLinesPerPage = new LMSLabel();
            m_LabelLinesPerPage.Name = "m_LabelLinesPerPage";
            m_LabelLinesPerPage.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            // Indented to x 43 so the label sits under the cycle radio's text, left of the
            // up/down.
            m_LabelLinesPerPage.Location = new Point(43, m_UpDownCycle.Bottom + 5);
            m_LabelLinesPerPage.Size = new Size(60, 25);
            m_LabelLinesPerPage.Text = "Lines/Page:";
            enablerLabelLinesPerPage = new ScanDependentEnabler(m_LabelLinesPerPage);

            //LMSNumericUpDown for LPergames 
            m_UpDownLinesPerPage = new LMSNumericUpDown();
            // The enabler is created before the properties are set; it refers to the control
            // itself, not to its settings.
            upDownLinesPerPageScanDependentEnabler = new ScanDependentEnabler(m_UpDownLinesPerPage);
            m_UpDownLinesPerPage.Name = "m_UpDownLinesPerPage";
            m_UpDownLinesPerPage.DecimalPlaces = 0;
            m_UpDownLinesPerPage.Hexadecimal = false;
            m_UpDownLinesPerPage.Increment = 1;
            m_UpDownLinesPerPage.InterceptArrowKeys = false;
            m_UpDownLinesPerPage.LMSContextMenu = null;
            m_UpDownLinesPerPage.Location = new Point(m_RadioCycle.Right, m_RadioCycle.Bottom + 7);
            m_UpDownLinesPerPage.Maximum = long.MaxValue;
            m_UpDownLinesPerPage.Minimum = 0;
            m_UpDownLinesPerPage.Size = new Size(75, 25);
            m_UpDownLinesPerPage.ThousandsSeparator = false;
            m_UpDownLinesPerPage.TextAlign = HorizontalAlignment.Right;
            m_UpDownLinesPerPage.TextSubmitted += new EventHandler(m_UpDownLinesPerPage_TextSubmitted);
            // Shown only in XT mode; InitCycleControls and DisableGroups also hide it while
            // non-stop is selected.
            m_UpDownLinesPerPage.Visible = m_bIsXTMode;
            // Starts from the server's max-lines flag; DisableGroups later replaces this with a
            // condition that needs the cycle radio, no non-stop and Maximize Lines unchecked.
            upDownLinesPerPageScanDependentEnabler.SetAdditionalEnableState
                (HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.IsMaxLinesActive.Value);

            // Checkbox for Max Lines Per Page
            m_CheckBoxMaximizeLines = new LMSCheckBox();
            m_CheckBoxMaximizeLines.Name = "m_CheckBoxMaximizeLines";
            m_CheckBoxMaximizeLines.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_CheckBoxMaximizeLines.Text = "Maximize Lines";
            // The server value is applied before the CheckedChanged handler is attached, so it is
            // not written back here.
            m_CheckBoxMaximizeLines.Checked =
                    (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.IsMaxLinesActive.Get();
            m_CheckBoxMaximizeLines.Location = new Point(m_UpDownLinesPerPage.Right + 7, m_RadioCycle.Bottom + 7);
            m_CheckBoxMaximizeLines.Size = new Size(75, 23);
            // Every change writes IsMaxLinesActive and re-runs DisableGroups.
            m_CheckBoxMaximizeLines.CheckedChanged += new EventHandler(m_CheckBoxMaximizeLines_CheckedChanged);
            // Only meaningful in XT mode, like the other lines-per-page controls.
            m_CheckBoxMaximizeLines.Visible = m_bIsXTMode;
            enablerMaximizeLines = new ScanDependentEnabler(m_CheckBoxMaximizeLines);
            
            // Label for Pages
            m_LabelPages = new LMSLabel();
            m_LabelPages.Name = "m_LabelPages";
            m_LabelPages.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            // The pages row sits under the lines-per-page row at the same indent.
            m_LabelPages.Location = new Point(43, m_UpDownLinesPerPage.Bottom + 5);
            m_LabelPages.Size = new Size(60, 25);
            m_LabelPages.Text = "Pages:";
            enablerLabelPages = new ScanDependentEnabler(m_LabelPages);

            // Text Box for Pages
            m_TBPages = new RALVONOTextBox();
            m_TBPages.Name = "m_TBPages";
            // Pages has no input handlers; it only displays the server value, and
            // InitCycleControls disables it.
            m_TBPages.Location = new Point(m_UpDownLinesPerPage.Left, m_UpDownLinesPerPage.Bottom + 5);
            m_TBPages.Size = new Size(75, 25);
            enablerTBPages = new ScanDependentEnabler(m_TBPages);

			// Registers the cycle group's labels and inputs with the panel, including the XT-only
			// rows.
			Controls.Add(m_RadioCycle);
            Controls.Add(m_LabelLinesPerPage);
            Controls.Add(m_LabelPages);

            Controls.Add(m_UpDownCycle);
            Controls.Add(m_UpDownLinesPerPage);
            Controls.Add(m_TBPages);
            Controls.Add(m_CheckBoxMaximizeLines);
		}


		/// <summary>
		/// Create the submit control.
		/// </summary>
		protected void CreateSubmitControl()
		{
			// Label for data size
			m_LabelDataSize = new LMSLabel();
			m_LabelDataSize.Name = "m_LabelDataSize";
			m_LabelDataSize.Anchor = AnchorStyles.Left | AnchorStyles.Top;
			// The data-size label is created with placeholder text.
			m_LabelDataSize.Location = new Point(20, m_RadioCycle.Bottom + 16);
			m_LabelDataSize.Size = new Size(150, 25);
			m_LabelDataSize.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelDataSize.Text = "Data size : ~ ---";

			// Button to Submit values
			m_ButtonSubmit = new LMSButton();
			m_ButtonSubmit.Name = "m_ButtonSubmit";
			m_ButtonSubmit.Anchor = AnchorStyles.Left | AnchorStyles.Top;
			m_ButtonSubmit.FixButtonSize = ButtonSize.Small;
			m_ButtonSubmit.Width = 80;
			// Right-aligned 20 px from Right; PositionControls recomputes the position on every
			// layout.
			m_ButtonSubmit.Location = new Point(Right - m_ButtonSubmit.Width- 20, m_RadioCycle.Bottom + 16);
			m_ButtonSubmit.Text = ResObj.Instance.GetString("ID_ModuleTScan_Submit");
			// Submitting sends all values of the selected mode through SubmitValues.
			m_ButtonSubmit.Click += new EventHandler(m_ButtonSubmit_Click);
            enablerButtonSubmit = new ScanDependentEnabler(m_ButtonSubmit);

			// Button to cancel( reset ) all changes.
			m_ButtonReset = new LMSButton();
			m_ButtonReset.Name = "m_ButtonReset";
			m_ButtonReset.Anchor = AnchorStyles.Left | AnchorStyles.Top;
			m_ButtonReset.FixButtonSize = ButtonSize.Small;
			m_ButtonReset.Width = 80;
			// Placed 10 px left of Submit here; PositionControls uses an 8 px gap.
			m_ButtonReset.Location = new Point(m_ButtonSubmit.Left - m_ButtonReset.Width - 10, m_RadioCycle.Bottom + 16);
			m_ButtonReset.Text = ResObj.Instance.GetString("ID_ModuleTScan_Reset");
			// Reset reloads the groups from the server and restores the three saved check box
			// states.
			m_ButtonReset.Click += new EventHandler(m_ButtonReset_Click);
            enablerButtonReset = new ScanDependentEnabler(m_ButtonReset);

			Controls.Add(m_ButtonSubmit);
			Controls.Add(m_ButtonReset);
		}

        /// <summary>
        /// Fills the total-duration label with CompleteTime plus AutofocusTime, both in seconds.
        /// Example: 3600.5 s plus 90 s gives 3690.5 s, shown as "Total Duration: 0d : 1h : 1m : 30s
        /// : 500ms".
        /// </summary>
        private void ShowEstimatedTotalScanTime()
        {
            // Both values are read with Value and converted to double; they are seconds, as
            // TimeSpan.FromSeconds below expects.
            double cycleTime = (double)HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.CompleteTime.Value;
            double autofocusTime = (double)HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.AutofocusTime.Value;
            // The estimate is a plain sum of the cycle time and the autofocus time.
            double estTotalScanTimeInSeconds = cycleTime + autofocusTime;
            TimeSpan TotalScanTime;

            try
            {
                // The bounds reject infinities and, since every comparison with NaN is false, NaN
                // as well; in those cases the label keeps its previous text.
                if (estTotalScanTimeInSeconds > System.Int64.MinValue && estTotalScanTimeInSeconds < System.Int64.MaxValue)
                {
                    // TimeSpan.FromSeconds throws OverflowException for sums within the Int64
                    // bounds but beyond TimeSpan's range; the catch below handles that.
                    TotalScanTime = TimeSpan.FromSeconds(estTotalScanTimeInSeconds);

                    string tmp = "Total Duration: "
                                            + TotalScanTime.Days.ToString() + "d : "
                                            + TotalScanTime.Hours.ToString() + "h : "
                                            + TotalScanTime.Minutes.ToString() + "m : "
                                            + TotalScanTime.Seconds.ToString() + "s : "
                                            + TotalScanTime.Milliseconds.ToString() + "ms";


                    m_LabelTotalScanTime.Text = tmp;
                }
            
            }
            catch (Exception ex)
            {
                // Any failure is traced and the label falls back to the bare prefix.
                SoftwarePatterns.DebugSystem.Trace(ex.ToString());

                m_LabelTotalScanTime.Text = "Total Duration: ";
            }
            
            // Shown only while series autofocus is active, whatever text was produced above.
            m_LabelTotalScanTime.Visible = m_bAutofocus;

            return;

        }

		/// <summary>
		/// Update interval controls.
		/// </summary>
		protected void InitIntervalControls()
		{
            // Update here value in millisecs
            double delayTime = (double)HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.DelayTime.Get();

            // Update LineTime Label
            m_LabelLineTime.Visible = m_bIsXTMode;
            // The line-time row follows XT mode each time the interval is reloaded.
            m_TBLineTimeSec.Visible = m_bIsXTMode;
            m_TBLineTimeMSec.Visible = m_bIsXTMode;
            m_LabelLineTimeMSec.Visible = m_bIsXTMode;
            m_LabelLineTimeSec.Visible = m_bIsXTMode;
            if (m_bIsXTMode)
            {
                // Line time is only read from the server when the row is visible.
                UpdateUILineTime();
            }

            string timeUnit = (string)HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.TimeUnit.Get();
            
            try
            {
                // Out-of-range values, infinities and NaN leave the boxes showing their old text.
                if (System.Int64.MinValue < delayTime && delayTime < System.Int64.MaxValue)
                {
                    // DelayTime is in seconds. Only hours, minutes, seconds and milliseconds are
                    // shown, so any whole days in the interval are counted into the hours.
                    // Example: 3725.25 s shows 1 h, 2 m, 5 s, 250 ms.
                    TimeSpan ts = TimeSpan.FromSeconds(delayTime);
                    long iHour = (long)ts.TotalHours;
                    long iMin = ts.Minutes;
                    long iSec = ts.Seconds;
                    long iMSec = ts.Milliseconds;

                    // Hours may exceed 23 because days are folded into them, which SetIntervalTime
                    // accepts when it rebuilds the TimeSpan.
                    m_TBIntervalH.Text = iHour.ToString();
                    m_TBIntervalMin.Text = iMin.ToString();
                    m_TBIntervalSec.Text = iSec.ToString();
                    m_TBIntervalMSec.Text = iMSec.ToString();

                    // Refreshes the caption, which also shows the interval.
                    UpdateValues();
                }
            }
            catch (Exception ex)
            {
                // A conversion failure is traced and the boxes keep their previous text.
                SoftwarePatterns.DebugSystem.Trace(ex.ToString());
                return;
            }

		}


		/// <summary>
		/// Update duration controls.
		/// </summary>
		protected void InitDurationControls()
		{
			// The calculation mode decides which radio shows as selected; the duration radio means
			// complete-time calculation.
			uint mode = (uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.CalculationMode.Get();
			// Changing Checked runs OnRadioCheckedChanged, which submits only when
			// m_bPreventSubmit is clear and exactly one radio is selected.
			m_RadioDuration.Checked = (mode == (uint)ETimeCalculation.eCompleteTimeCalculation);

			// CompleteTime is in seconds and is split into days through milliseconds.
			double completeTime = (double)HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.CompleteTime.Get();
			string timeUnit = (string)HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.TimeUnit.Get();

            try
            {
                if (System.Int64.MinValue < completeTime && completeTime < System.Int64.MaxValue)
                {
                    // Unlike the interval, days have their own box. Example: 90061.5 s shows 1 d,
                    // 1 h, 1 m, 1 s and 500 ms.
                    TimeSpan ts = TimeSpan.FromSeconds(completeTime);
                    long iDay = ts.Days;
                    long iHour = ts.Hours;
                    long iMin = ts.Minutes;
                    long iSec = ts.Seconds;
                    long iMSec = (long)ts.Milliseconds;

                    m_TBDurationDay.Text = iDay.ToString();
                    m_TBDurationH.Text = iHour.ToString();
                    m_TBDurationMin.Text = iMin.ToString();
                    m_TBDurationSec.Text = iSec.ToString();
                    m_TBDurationMSec.Text = iMSec.ToString();
                    // Refreshes the caption, which shows the complete time.
                    UpdateValues();
                }
            }
            catch (Exception ex)
            {
                // A failure is only traced; the boxes keep their previous text.
                SoftwarePatterns.DebugSystem.Trace(ex.ToString());
            }
		}


		/// <summary>
		/// Update cycle controls.
		/// </summary>
		protected void InitCycleControls()
		{
			// The non-stop radio is driven by the server's automatic T-section flag, not by the
			// calculation mode.
			m_RadioNonStop.Checked = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.IsEnableAutomaticTSectionsCalculation.Get();
            uint mode = (uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.CalculationMode.Get();
			// SubmitValues writes replication mode for both cycle and non-stop, so the cycle radio
			// is selected only when the non-stop flag is off.
			m_RadioCycle.Checked = (!m_RadioNonStop.Checked && mode == (uint)ETimeCalculation.eReplicationCalculation);

            // The XT-only rows are shown only in XT mode and only while a timed mode is selected.
            m_LabelLinesPerPage.Visible = m_bIsXTMode  &&  (!m_RadioNonStop.Checked);
            m_LabelPages.Visible = m_bIsXTMode  &&  (!m_RadioNonStop.Checked);
            m_UpDownLinesPerPage.Visible = m_bIsXTMode  &&  (!m_RadioNonStop.Checked);
            // Pages is never editable; it only shows the server value.
            m_TBPages.Enabled = false;
            m_TBPages.Visible = m_bIsXTMode  &&  (!m_RadioNonStop.Checked);
            m_CheckBoxMaximizeLines.Visible = m_bIsXTMode && (!m_RadioNonStop.Checked);

			// The server value is unboxed as uint and then converted to int.
			int cycles = (int)(uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.RepeatCount.Get();

            if  (m_bIsXTMode)
            {
                // In XT mode the cycle up/down shows Lines in place of RepeatCount, and the two XT
                // fields are filled alongside it.
                int Pages = (int)(uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.Pages.Get();
                int LPP = (int)(uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.LinesPerPage.Get();
                cycles = (int)(uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.Lines.Get();

                m_TBPages.Text = Pages.ToString();
                // Fills the lines-per-page up/down with the server value.
                m_UpDownLinesPerPage.ValueWithoutEvent = (decimal)LPP;
            }

            // Sets the cycle up/down to the count chosen above.
            m_UpDownCycle.ValueWithoutEvent = (decimal)cycles;
			// Refreshes the caption, which shows the count.
			UpdateValues();
		}


		/// <summary>
		/// Position all controls.
		/// </summary>
		protected void PositionControls()
		{
			
			// Updated by validate data
            // Start of line time controls
            int y = 31;//LineTime in pixel
            // Layout starts at y 31, or in XT mode 6 px below the line-time label; with that label
            // at y 32 and 25 px high, that is y 63.
            if (m_bIsXTMode)
            {
                y = (int)m_LabelLineTime.Bottom + 6;
            }
            
			// In GIST layout the interval row and the Minimize and high-speed boxes are hidden, so
			// y passes straight on to the next row.
			if (!m_bGISTLayout)
			{
                // Interval ( page time) Labels 
                m_LabelInterval.Location = new Point(20, y);
                
                // Interval (page Time )Values
                m_TBIntervalH.Location = new Point(m_LabelInterval.Right + 5, y);
                // Each unit label sits right after its box, and the next box starts 12 px later,
                // leaving space for the label.
                m_LabelHourInterval.Location = new Point(m_TBIntervalH.Right, y);
                
                m_TBIntervalMin.Location = new Point(m_TBIntervalH.Right + 12, y);
                m_LabelMinInterval.Location = new Point(m_TBIntervalMin.Right, y);
                
                m_TBIntervalSec.Location = new Point(m_TBIntervalMin.Right + 12,y);
                m_LabelSecInterval.Location = new Point(m_TBIntervalSec.Right,y);

                m_TBIntervalMSec.Location = new Point(m_TBIntervalSec.Right + 12,y);
                m_LabelMSecInterval.Location = new Point(m_TBIntervalMSec.Right,y);

                // Interval extra details  HS / Minimize
                y = (int)m_TBIntervalH.Bottom + 8;

                // Minimize lines up with the interval label and high speed with the hours box.
                m_CheckBoxMinimize.Location = new Point(m_LabelInterval.Left, y);
                m_CheckBoxHighSpeed.Location = new Point(m_TBIntervalH.Left, y);
                
                // The 18 px gap leaves room for the separator OnPaint draws 8 px below the
                // Minimize row.
                y = (int)m_CheckBoxMinimize.Bottom + 18;
			}

			if (!m_bGISTLayout)
			{
				// The non-stop radio is hidden in GIST layout, so it takes no row there.
				m_RadioNonStop.Location = new Point(15, y);
				// The duration row starts 7 px below the non-stop radio.
				y = (int)m_RadioNonStop.Bottom + 7 ;
			}

			// The radio sits 2 px above its boxes so its text lines up with theirs.
			m_RadioDuration.Location = new Point(15, y - 2);
			m_TBDurationDay.Location = new Point(m_RadioDuration.Right, y);
			m_LabelDayDuration.Location = new Point(m_TBDurationDay.Right, y);
			m_TBDurationH.Location = new Point(m_TBDurationDay.Right + 12, y);
			m_LabelHourDuration.Location = new Point(m_TBDurationH.Right, y);
			m_TBDurationMin.Location = new Point(m_TBDurationH.Right + 12, y);
			m_LabelMinDuration.Location = new Point(m_TBDurationMin.Right, y);
			m_TBDurationSec.Location = new Point(m_TBDurationMin.Right + 12, y);
			m_LabelSecDuration.Location = new Point(m_TBDurationSec.Right, y);
			m_TBDurationMSec.Location = new Point(m_TBDurationSec.Right + 12, y);
			m_LabelMSecDuration.Location = new Point(m_TBDurationMSec.Right, y);

			// The cycle row follows the duration radio with the same 5 px and 7 px offsets used at
			// creation.
			y = (int)m_RadioDuration.Bottom;
			m_RadioCycle.Location = new Point(15, y + 5);
            // The cycle up/down starts where the cycle radio ends.
            m_UpDownCycle.Location = new Point(m_RadioCycle.Right, y + 7);

            // y now marks the bottom of the cycle row, which the autofocus label and the buttons
            // are placed below.
            y = (int)m_RadioCycle.Bottom;


            // The total-duration row is inserted only while series autofocus is active, pushing
            // the buttons down by one row.
            if (m_bAutofocus)
            {
                
                // The autofocus label is placed 16 px below the cycle row.
                m_LabelTotalScanTime.Location = new Point(15, y+16);
                // The buttons go below the autofocus label when it is shown.
                y = (int)m_LabelTotalScanTime.Bottom;
            }
            
            // Both buttons sit 16 px below the last row, Submit right-aligned and Reset 8 px to
            // its left.
            m_ButtonSubmit.Location = new Point(Right - m_ButtonSubmit.Width - 20, y + 16);
			// Reset is placed 8 px left of Submit on the same row.
			m_ButtonReset.Location = new Point(m_ButtonSubmit.Left - m_ButtonReset.Width - 8, y + 16);

            // In XT mode two rows follow the cycle row, lines per page and pages, and the buttons
            // are moved below the pages row instead.
            if (m_bIsXTMode)
            {
                m_LabelLinesPerPage.Location = new Point(43, m_UpDownCycle.Bottom + 5);
                m_UpDownLinesPerPage.Location = new Point(m_RadioCycle.Right, m_RadioCycle.Bottom + 7);
                m_CheckBoxMaximizeLines.Location = new Point(m_UpDownLinesPerPage.Right + 7, m_RadioCycle.Bottom + 7);

                m_LabelPages.Location = new Point(43, m_UpDownLinesPerPage.Bottom + 5);
                m_TBPages.Location = new Point(m_UpDownLinesPerPage.Left, m_UpDownLinesPerPage.Bottom + 5);

                // The button row moves 16 px below the pages row.
                m_ButtonSubmit.Location = new Point(Right - m_ButtonSubmit.Width - 20, m_LabelPages.Bottom + 16);
                m_ButtonReset.Location = new Point(m_ButtonSubmit.Left - m_ButtonReset.Width - 8, m_LabelPages.Bottom + 16);
            }


			// The fitted height is always 10 px below the Reset button; when opened it is applied
			// at once, otherwise it is stored in ExtendedHeight for later use.
			if(ExtendedHeight != m_ButtonReset.Bottom + 10)
			{
				if( PanelState == ControlPanelState.Opened )
				{
					// Applies the fitted height while the panel is opened.
					Height = m_ButtonReset.Bottom + 10;
					// Lets the container relayout around the new height.
					SendSizeChangedEvent();
				}
				else
					ExtendedHeight = m_ButtonReset.Bottom + 10;
			}
		}


		/// <summary>
		/// Set current interval time.
		/// </summary>
		protected void SetIntervalTime()
		{
			try
			{
                // Convert.ToInt32 throws for empty or non-numeric text; the catch only traces it,
                // so nothing is sent for that submit.
                int nHour = Convert.ToInt32(m_TBIntervalH.Text);
                int nMin = Convert.ToInt32(m_TBIntervalMin.Text);
                int nSec = Convert.ToInt32(m_TBIntervalSec.Text);
                int nMilliSec = Convert.ToInt32(m_TBIntervalMSec.Text);

                // The day field is fixed at 0, and the TimeSpan constructor accepts field values
                // past their usual range. Example: 25 h 90 m 0 s 0 ms gives 26.5 h, which is 95400
                // s.
                TimeSpan span = new TimeSpan(0, nHour, nMin, nSec, nMilliSec);
                // DelayTime is written in seconds, the same unit InitIntervalControls reads.
                double dDelayTimeSecs = span.TotalSeconds;

                if (m_bIsXTMode)
                {
                    // The same DelayTime entry is written in both modes; only the label changes to
                    // a page interval in XT mode.
                    HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.DelayTime.Set(dDelayTimeSecs);
                }
                else
                {
                    HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.DelayTime.Set(dDelayTimeSecs);
                }
			}
			catch( Exception exp )
			{
				// Failures go to the debug tracer, not to the user.
				DebugTracer dtTracer = new DebugTracer();
				dtTracer.Write(exp);
				dtTracer.Trace();
			}
		}


        /// <summary>
        /// For XTModes update UI
        /// </summary>
        protected void UpdateUILineTime()
        {
            if (m_bIsXTMode)
            {
                // LineTime is in seconds; the whole part goes to the seconds box and the fraction,
                // in milliseconds, to the ms box.
                double LineTime = (double)HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.LineTime.Get();
                // Truncating splits off the whole seconds.
                double LineTimeSecs = System.Math.Truncate(LineTime);
                // The fraction is rounded to a whole millisecond. Example: 2.0417 s gives 2 s and
                // 42 ms, since 41.7 rounds to 42.
                double LineTimeMS = System.Math.Round(((LineTime - LineTimeSecs) * 1000), 0);

                // Update the labels.
                m_TBLineTimeSec.Text = LineTimeSecs.ToString();
                // The ms box shows the rounded fraction.
                m_TBLineTimeMSec.Text = LineTimeMS.ToString();
            }
        }
		/// <summary>
		/// Set current duration time.
		/// </summary>
		protected void SetDurationTime()
		{
			try
			{
                // Any empty or non-numeric box makes the conversion throw, and nothing is sent.
                int nDay = Convert.ToInt32(m_TBDurationDay.Text);
                int nHour = Convert.ToInt32(m_TBDurationH.Text);
                int nMin = Convert.ToInt32(m_TBDurationMin.Text);
                int nSec = Convert.ToInt32(m_TBDurationSec.Text);
                int nMilliSec = Convert.ToInt32(m_TBDurationMSec.Text);

                // Example: 1 d 2 h 0 m 30 s 0 ms is 86400 + 7200 + 30 = 93630 s, which is written
                // as CompleteTime.
                TimeSpan span = new TimeSpan(nDay, nHour, nMin, nSec, nMilliSec);
                double completerTime = span.TotalSeconds;

                // Only CompleteTime is written here; SubmitValues sets the calculation mode
                // afterwards.
                HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.CompleteTime.Set(completerTime);
			}
			catch( Exception exp )
			{
				// Failures go to the debug tracer, not to the user.
				DebugTracer dtTracer = new DebugTracer();
				dtTracer.Write(exp);
				dtTracer.Trace();
			}
		}


		/// <summary>
		/// Set cycle count.
		/// </summary>
		protected void SetCycleCount()
		{
			try
			{
				// The up/down allows values up to long.MaxValue, but this conversion throws above
				// 4294967295, which ends in the invalid-number message.
				uint dValue = Convert.ToUInt32(m_UpDownCycle.Value);

                // The same box means lines in XT mode and repeat count otherwise, matching what
                // InitCycleControls shows in it.
                if (m_bIsXTMode)
                {
                    HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.Lines.Set(dValue);
                }
                else
                {
                    HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.RepeatCount.Set(dValue);
                }
			}
			catch( Exception ex )
			{
				SoftwarePatterns.DebugSystem.Trace(ex.ToString());

				System.Console.WriteLine("Exception :" + ex.Message);
				// Unlike the interval and duration setters, a bad count is reported to the user.
				RALVONOMessageBox.Show("Sorry, this is not a valid number.");
			}

		}

        /// <summary>
        /// Sends lines per page only when Maximize Lines is unchecked; with it checked, no value is
        /// written.
        /// </summary>
        protected void SetLinesPerPageCount()
        {
            try
            {
                if (!m_CheckBoxMaximizeLines.Checked)
                {
                    // The same uint conversion limit as for the cycle count applies.
                    uint dValue = Convert.ToUInt32(m_UpDownLinesPerPage.Value);

                    if (m_bIsXTMode)
                    {
                        // Writes the lines-per-page value to the server.
                        HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.LinesPerPage.Set(dValue);
                    }
                }
            }
            catch (Exception ex)
            {
                SoftwarePatterns.DebugSystem.Trace(ex.ToString());

                System.Console.WriteLine("Exception :" + ex.Message);
                // A bad lines-per-page value is reported to the user.
                RALVONOMessageBox.Show("Sorry, this is not a valid number.");
            }
        }

		/// <summary>
		/// Disable corresponding group based on current mode.
		/// </summary>
		protected void DisableGroups()
		{
			// enable if Highspeed is not checked
			radioButtonDurationScanDependentEnabler.SetAdditionalEnableState(!m_CheckBoxHighSpeed.Checked);

			// always eanble when duration radio button is checked and TBNonStop is not checked.
			bool enableRadioDuration = (m_RadioDuration.Checked && (!m_RadioNonStop.Checked));
			// All five duration boxes share one condition, so they are enabled or disabled
			// together.
			textBoxDurationDayScanDependentEnabler.SetAdditionalEnableState(enableRadioDuration);
			textBoxDurationHourScanDependentEnabler.SetAdditionalEnableState(enableRadioDuration);
			textBoxDurationMinuteScanDependentEnabler.SetAdditionalEnableState(enableRadioDuration);
			textBoxDurationSecondScanDependentEnabler.SetAdditionalEnableState(enableRadioDuration);
			textBoxDurationMillisecondScanDependentEnabler.SetAdditionalEnableState(enableRadioDuration);

			// always eanble when cycle radio button is checked and TBNonStop is not checked.
			upDownCycleScanDependentEnabler.SetAdditionalEnableState(m_RadioCycle.Checked && !m_RadioNonStop.Checked);

            // always eanble when cycle radion button is checked and TBNonStop is not checked and not Maximize lines.
            upDownLinesPerPageScanDependentEnabler.SetAdditionalEnableState(m_RadioCycle.Checked && !m_RadioNonStop.Checked && !m_CheckBoxMaximizeLines.Checked);

			// visible if duration radio is checked and TBMinimize is unchecked
			m_TBDurationDay.Visible = m_TBDurationH.Visible = m_TBDurationMin.Visible = m_TBDurationSec.Visible = m_TBDurationMSec.Visible = (!m_RadioNonStop.Checked && !m_CheckBoxHighSpeed.Checked);
			// The unit labels use the same condition as the boxes. This condition does not test
			// the duration radio, so with cycle selected the duration boxes stay visible but are
			// disabled.
			m_LabelDayDuration.Visible = m_LabelHourDuration.Visible = m_LabelMinDuration.Visible = m_LabelSecDuration.Visible = m_LabelMSecDuration.Visible = (!m_RadioNonStop.Checked && !m_CheckBoxHighSpeed.Checked);

			// visible if TBNonStop unchecked
			m_UpDownCycle.Visible = !m_RadioNonStop.Checked;

            // visible if TBNonstop unchecked and xtmode
            m_UpDownLinesPerPage.Visible = (!m_RadioNonStop.Checked && m_bIsXTMode);

            // visible if TBNonstop unchecked and xtmode
            m_TBPages.Visible = (!m_RadioNonStop.Checked && m_bIsXTMode);

        }


		/// <summary>
		/// Submit values to server.
		/// </summary>
		protected void SubmitValues()
		{
			// If no radio is selected, mode stays 0 and is still written below.
			uint mode = 0;

			// is duration?
			if (m_RadioDuration.Checked)
			{
				// The interval is sent in every mode, since each mode uses it.
				SetIntervalTime();
				SetDurationTime();
				// Duration mode asks the server to derive the count from the complete time.
				mode = (uint)ETimeCalculation.eCompleteTimeCalculation;
			}

			// is cycle?
			if (m_RadioCycle.Checked)
			{
				SetIntervalTime();
				// In XT mode this writes Lines, otherwise RepeatCount.
				SetCycleCount();
                if (m_bIsXTMode)
                {
                    // Lines per page exists only in XT mode.
                    SetLinesPerPageCount();
                }

                // Cycle mode asks the server to derive the time from the count.
                mode = (uint)ETimeCalculation.eReplicationCalculation;
			}

			// is non-stop?
			if (m_RadioNonStop.Checked)
			{
				SetIntervalTime();
				// Non-stop uses the same mode as cycle; the flag written below is what tells the
				// two apart, and InitCycleControls reads it back the same way.
				mode = (uint)ETimeCalculation.eReplicationCalculation;
			}

            
            // Written in every mode, so choosing duration or cycle always clears the non-stop
            // flag.
            HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.IsEnableAutomaticTSectionsCalculation.Set(m_RadioNonStop.Checked);
			// Writes the calculation mode chosen above.
			HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.CalculationMode.Set(mode);

            // Update problem fix
            HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.RecalculateTime.Set(true);
			// Asks the observer to update after the writes above.
			m_Observer.Update();

			// everything went well, remember values
			m_Minimize = m_CheckBoxMinimize.Checked;
			// The setters catch their own exceptions, so these snapshots are taken whether or not
			// every value was accepted.
			m_HighSpeed = m_CheckBoxHighSpeed.Checked;
            m_MaximizeLines = m_CheckBoxMaximizeLines.Checked;
		}

        #region Observer

        #region Cycle text management

        /// <summary>
		/// Determine the length of the active scan mode if it contains a time dimension.
		/// </summary>
		/// <returns>The length of the scan mode if it contains "t", otherwise 0.</returns>
		public static int GetTScanMode()
		{
			// Returns the length of the active scan mode string when it contains "t", else 0.
			// Example: "xt" gives 2 (XT mode), "xyt" gives 3, "xyz" gives 0.
			string scanMode = (string)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ActiveScanMode.Get();
			// Any "t" anywhere in the mode string counts.
			if (scanMode.IndexOf("t") >= 0)
			{
				return scanMode.Length;
			}

			return 0;
		}


		/// <summary>
		/// Update the label on the cycle control.
		/// </summary>
		protected void SetCycleText()
		{
			// The data source type is unboxed as uint and then converted to the enum.
			EDataSource DataSourceType = (EDataSource)(int)(uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Get();
			string scanMode = (string)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ActiveScanMode.Get();

            // For this data source the label is always the cycle text. If the scan mode has no
            // time dimension, Minimize and high speed are cleared: the Minimize change is written
            // to the server by its handler, but the high-speed change is not, because only its
            // Click handler writes.
            if (DataSourceType == EDataSource.eDS_AS)
            {
                m_RadioCycle.Text = ResObj.Instance.GetString("ID_ModuleTScan_Cycle");
                if (GetTScanMode() == 0)
                {
                    m_CheckBoxMinimize.Checked = false;
                    m_CheckBoxHighSpeed.Checked = false;
                }

            }
            else
            {
                // Otherwise the label follows the scan mode length: 2 gives lines, 3 frames, any
                // other non-zero length except 1 stacks, and 0 or 1 leave the text unchanged.
                switch (GetTScanMode())
                {
                    case 2:
                        m_RadioCycle.Text = ResObj.Instance.GetString("ID_ModuleTScan_Lines");
                        break;
                    case 3:
                        m_RadioCycle.Text = ResObj.Instance.GetString("ID_ModuleTScan_Frames");
                        break;
                    default:
                        m_RadioCycle.Text = ResObj.Instance.GetString("ID_ModuleTScan_Stacks");
                        break;
                    case 0:
                    case 1:
                        break;
                }
            }
    }
        #endregion Cycle text management
        #endregion Observer
        #region Title and values display

        /// <summary>
		/// Update value display.
		/// </summary>
		protected void UpdateValues()
		{
            // All three values are read fresh from the server, not from the edit boxes, so the
            // caption shows what the server holds.
            double delayTime = (double)HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.DelayTime.Get();
            double completeTime = (double)HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.CompleteTime.Get();
            uint cycles = (uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.RepeatCount.Get();

            if (m_bIsXTMode)
            {
                delayTime = (double)HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.DelayTime.Get();
                // In XT mode the caption's count is the line count, matching the cycle up/down.
                cycles = (uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.Lines.Get();
            }
            // Values outside the checked range leave their part of the caption empty.
            string strTimeSpanCompleteTime = "";
            string strTimeSpanDelayTime = "";

            TimeSpan span;

            try
            {
                if (System.Int64.MinValue < completeTime && completeTime < System.Int64.MaxValue)
                {
                    span = TimeSpan.FromSeconds(completeTime);
                    // TimeSpan.ToString prints "[d.]hh:mm:ss[.fffffff]". Example: 3723.25 s
                    // becomes "01:02:03.2500000".
                    strTimeSpanCompleteTime = span.ToString();
                }
                if (System.Int64.MinValue < delayTime && delayTime < System.Int64.MaxValue)
                {

                    span = TimeSpan.FromSeconds(delayTime);
                    strTimeSpanDelayTime = span.ToString();
                }
            }
            catch (Exception ex)
            {
                SoftwarePatterns.DebugSystem.Trace(ex.ToString());
            }

            // Fix to remove Milliseconds 
            NumberFormatInfo numberFormat = CultureInfo.CurrentCulture.NumberFormat;
            // The fraction is located through the current culture's decimal separator.
            char decimalSeparator = numberFormat.NumberDecimalSeparator[0];
            int nLastDecimalSeparatorIndex = strTimeSpanCompleteTime.LastIndexOf(decimalSeparator);
            // A separator after the last colon marks the fraction, while one before it separates
            // days. The cut keeps three digits: "01:02:03.2500000" becomes "01:02:03.250".
            if (nLastDecimalSeparatorIndex > 0 && nLastDecimalSeparatorIndex > strTimeSpanCompleteTime.LastIndexOf(':'))
            {
                strTimeSpanCompleteTime = strTimeSpanCompleteTime.Substring(0, nLastDecimalSeparatorIndex+4);
            }

            nLastDecimalSeparatorIndex = strTimeSpanDelayTime.LastIndexOf(decimalSeparator);
            // The delay time is trimmed the same way.
            if (nLastDecimalSeparatorIndex > 0 && nLastDecimalSeparatorIndex > strTimeSpanDelayTime.LastIndexOf(':'))
            {
                strTimeSpanDelayTime = strTimeSpanDelayTime.Substring(0, nLastDecimalSeparatorIndex + 4);
            }

            string strTitle = "";
            strTitle = ResObj.Instance.GetString("ID_ModuleTScan_Caption");
            if (!m_RadioNonStop.Checked)
            {
                // With a timed mode selected, the caption shows count, complete time and interval.
                // Example: caption, 10, "00:05:00" and "00:00:30", separated by bars.
                strTitle += "     " + cycles.ToString() + "  |   " + strTimeSpanCompleteTime + " h  |   " + strTimeSpanDelayTime + " h";
            }
            else
            {
                // In non-stop mode the caption shows only the non-stop text.
                strTitle += "     " + ResObj.Instance.GetString("ID_ModuleTScan_AcquireNonStop");
            }

            this.Text = strTitle;
        }

        #endregion


        #region GUI updates

        /// <summary>
        /// XT mode is an active scan mode of exactly two characters that contains "t"; the flag
        /// drives visibility, layout and which server entries the count boxes use. The callers
        /// shown discard the return value.
        /// </summary>
        private bool IsXTMode()
        {
            // enable controls according to wether currently xt mode or not.
            m_bIsXTMode = (GetTScanMode() == 2);
            if (m_bIsXTMode)
            {
                // In XT mode the interval is labelled as a page interval.
                m_LabelInterval.Text = "Page Interval:";
            }
            else
            {
                m_LabelInterval.Text = "Time Interval:";
            }

            return m_bIsXTMode;
        }

        /// <summary>
        /// Enables or segments the minimize checkbox and the technical dependencies.
        /// </summary>
        private void UpdateOverlapMode()
        {
            // While overlap mode is active, Minimize is forced on both on the server and in the
            // box, and the box is locked.
            bool isOverlapMode = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.OverlapModeActive.Get();
            if (isOverlapMode)
            {
                HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.IsMinimized.Set(true);
                // Setting Checked also runs the Minimize handler, which writes IsMinimized again
                // and disables the interval boxes.
                m_CheckBoxMinimize.Checked = true;

                // Locks the box so the user cannot clear Minimize while overlap mode holds.
                checkBoxMinimizeScanDependentEnabler.SetAdditionalEnableState(false);
                m_Observer.Update();
            }
            else
            {
                // Without overlap mode the Minimize box is unlocked.
                checkBoxMinimizeScanDependentEnabler.SetAdditionalEnableState(true);
            }
        }

        /// <summary>
        /// Enables or segments the minimize checkbox and the technical dependencies according to camera canDoSyncRo state.
        /// </summary>
        private void ValidateOverlapMode()
        {
            // The overlap rule applies only when the camera can do synchronous readout; otherwise
            // the Minimize box is simply unlocked.
            bool canDoSynchronuosReadoutState = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoSynchronuosReadOut.Value;

            if (canDoSynchronuosReadoutState)
            {
                // Applies the overlap rule, which may force and lock Minimize.
                UpdateOverlapMode();
            }
            else
            {
                // Unlocks the Minimize box for cameras without synchronous readout.
                checkBoxMinimizeScanDependentEnabler.SetAdditionalEnableState(true);
            }
        }

        private bool CheckBoxHighSpeedVisibility()
        {
            // Shown only when the camera can do high-speed mode, the current data source type
            // value is 1 and the layout is not GIST.
            bool ret = 
                HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoHighSpeedMode.Value &&
                HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Value == 1 &&
                !m_bGISTLayout;

            return ret;
        }
        #endregion GUI updates
        #region SubmittingValues

        private void OnNumericKeyPress(object sender, KeyPressEventArgs e)
		{
			// Lets digits and backspace through and marks every other key as handled, so it never
			// reaches the box; text pasted in does not pass through this check.
			if ( !(char.IsNumber(e.KeyChar)) && (e.KeyChar != (char)BACKSPACE) )
				e.Handled = true;
		}
		private void OnDurationTimeSubmitted( object sender, EventArgs e)
		{
			// A finished duration edit submits the whole form, not only the duration.
			SubmitValues();
		}

		private void OnIntervalTimeSubmitted( object sender, EventArgs e)
		{
			// After submitting, the interval is reloaded so the boxes show the server's value.
			// Example: 0 h 90 m 0 s 0 ms is sent as 5400 s and comes back as 1 h 30 m if the
			// server keeps it.
			SubmitValues();
            InitIntervalControls();
		}

		private void m_UpDownCycle_TextSubmitted(object sender, EventArgs e)
		{
			// A finished cycle edit submits the whole form.
			SubmitValues();
		}

        private void m_UpDownLinesPerPage_TextSubmitted(object sender, EventArgs e)
        {
            // A finished lines-per-page edit submits the whole form; the value itself is sent only
            // if Maximize Lines is unchecked.
            SubmitValues();
        }

		private void m_CheckBoxMaximizeLines_CheckedChanged(object sender, EventArgs e)
		{
            // Written immediately, without waiting for Submit.
            HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.IsMaxLinesActive.Set(m_CheckBoxMaximizeLines.Checked);
            // Asks the observer to update after the server write.
            m_Observer.Update();

			// The lines-per-page up/down is enabled only while Maximize Lines is unchecked.
			DisableGroups();
		}


		#endregion SubmittingValues

		#endregion Implementation
	}
}
