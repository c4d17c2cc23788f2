/*
 * Connects a scanning-template control and a monitor control to the acquisition server state, and
 * turns actions taken in the template into server commands. Changes to server entries come in
 * through OnUpdateObserver, which passes each changed entry to an Update method. A 100 ms timer
 * refreshes the time displays. Actions go out through Matrix_ActionEvent, the button handlers and
 * the XML position definitions built by XMLFocusMap, CreateXMLDocument and SetXMLFieldInfo. Nearly
 * every method waits for Initialised, which needs both Monitor and ScanningTemplate, so Monitor
 * should be assigned before ScanningTemplate. Controls keep stage values in micrometres and server
 * entries keep them in metres, so values are scaled by 1,000,000 between them.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Drawing;
using System.Globalization;
using System.Collections.Generic;

using VelmeTro.ApplicationWizard;
using VelmeTro.GUI;

using BRABETIX;

using FSGUILibrary.Button;
using FSGUILibrary.Group;
using FSGUILibrary.ScanningTemplate;
using FSMxGUILibrary.Common.Enumerations;
using FSGUILibrary.GUILibrary.ScanningTemplate.EventArgs;
using FSGUILibrary.GUILibrary.ScanningTemplate.FSTools;
using FSGUILibrary.Tools;

#endregion



/// <summary>
/// Abstract class for MatrixScreener Intro Page
/// </summary>
public class MSBasePage : StepPage 
{

    #region Instance fields...

    #region Members

    /// <summary>
    /// Built with useUserOverride false, so the user's regional settings cannot change the decimal
    /// separator of the numbers written into the XML definitions; 1.5 stays "1.5" and never becomes
    /// "1,5".
    /// </summary>
    private static readonly CultureInfo DefaultCultureInfo = new CultureInfo("en-US", false);

    #endregion

    /// <summary>
    /// True if it is the Mosaic Application
    /// </summary>
    protected bool _IsMosaicApp = false;
    
    /// <summary>
    /// Initialised is true only when both _Monitor and _ScanningTemplate are set, and most methods
    /// do nothing until then.
    /// </summary>
    private FSGUILibrary.Monitor.Monitor _Monitor;
    private FSGUILibrary.ScanningTemplate.ScanningTemplate _ScanningTemplate;

    /// <summary>
    /// Created in RegisterObserver. Its UpdateEvent drives OnUpdateObserver, and the methods that
    /// write server entries call its Update() after writing.
    /// </summary>
    private SoftwarePatterns.IObserver m_Observer;

    /// <summary>
    /// Clock reading in seconds at the previous UpdateLoopTime call; the difference to the next
    /// reading becomes m_LoopTime.
    /// </summary>
    private double m_ElapsedTime = 0.0;

    /// <summary>
    /// Pause wait time in seconds, read from the server in UpdateLoopTime; the timer tick counts it
    /// down to show the time until the next scan.
    /// </summary>
    private double m_TimeToNextLoop = 0.0;
    /// <summary>
    /// Clock reading taken when m_TimeToNextLoop was captured, so the tick can subtract the time
    /// that has passed since then.
    /// </summary>
    private double m_TimeToNextLoopCaptured = 0.0;
    /// <summary>
    /// Length of the last loop as measured by UpdateLoopTime; UpdateEstimatedRuntime uses it when
    /// it is longer than the configured interval.
    /// </summary>
    private double m_LoopTime = 0.0;

    /// <summary>
    /// Per-well counter, reset by XMLFocusMap and incremented once per well by
    /// SetXMLMatrixWellInfo; in the mosaic application it becomes the MosaicMembership of the
    /// well's fields, so wells are numbered 1, 2, 3 and so on within one document.
    /// </summary>
    private int m_MosaicCounter = 0;

    /// <summary>
    /// Raised by FillListBoxWithJobs just before it restores the list selection, and cleared by the
    /// next SetCurrentScanJobIDInLD action, so that one action does not switch the job.
    /// </summary>
    private bool _IgnoreScanJobChanged;
    /// <summary>
    /// Element position saved at CAM level 0, so the progress bar can resume from it after a higher
    /// CAM level ends.
    /// </summary>
    private int m_nCurrentElementPos;
    /// <summary>
    /// Raised by OnFocusRangeChanged while it writes the focus range, so UpdateFocusRange does not
    /// copy the value back into NumAFScanRange and re-enter the handler.
    /// </summary>
    private bool _IgnoreJobSelection;
    /// <summary>
    /// CAM level seen by the previous UpdateMonitor call; comparing it with the current level
    /// decides whether the element progress bar resumes, restarts or advances.
    /// </summary>
    private int m_nLastCamLevel;
    /// <summary>
    /// Field and well coordinates of the last blinker field shown by UpdateMonitor; when any of
    /// them differs from the current blinker field, the move counts as a position change and
    /// advances the progress bar.
    /// </summary>
    private int m_nLastScanedFieldX;
    private int m_nLastScanedFieldY;
    private int m_nLastScanedWellX;
    private int m_nLastScanedWellY;

    /// <summary>
    /// Z drive whose ZUseMode matches the effective focus map mode, chosen by
    /// UpdateFocusMapZDriveChanged; while it is null every Z read and write in this class is
    /// skipped.
    /// </summary>
    private HWServerConnection.ServerStateNode_ZDrive m_FocusMapZDrive;

    /// <summary>
    /// Controls provided by the derived pages
    /// </summary>
    protected ListBox JobListBox;
    /// <summary>
    /// These fields stay null unless a derived page assigns them; most methods that use a control
    /// check it for null first and skip their work otherwise.
    /// </summary>
    protected ComboBox ComboBoxAFJob;
    protected ComboBox ComboBoxTrackingJob;
    protected ComboBox ComboBoxTriggerOut;
    protected ComboBox ComboBoxTriggerIn;
    /// <summary>
    /// The current position, start point, distance and mosaic point controls hold micrometres while
    /// the stage entries hold metres, so values are multiplied by 1,000,000 when read from the
    /// stage and by 1e-6 when written back.
    /// </summary>
    protected NumericUpDown NumCurrentXPos;
    protected NumericUpDown NumCurrentYPos;
    protected NumericUpDown NumCurrentZPos;
    protected NumericUpDown NumAFCountSlices;
    protected NumericUpDown NumAFScanRange;
    protected NumericUpDown NumStartPtX;
    protected NumericUpDown NumStartPtY;
    protected NumericUpDown NumMosaicStartPtX;
    protected NumericUpDown NumMosaicStartPtY;
    protected NumericUpDown NumMosaicEndPtX;
    protected NumericUpDown NumMosaicEndPtY;
    protected NumericUpDown NumDistanceFieldX;
    protected NumericUpDown NumDistanceFieldY;
    protected NumericUpDown NumDistanceWellX;
    protected NumericUpDown NumDistanceWellY;
    protected CheckBox EnableDriftCompensation;
    protected CheckBox EnableTracking;
    protected CheckBox EnablePumping;
    /// <summary>
    /// Filled with the image size in micrometres when a live-image job is selected through
    /// SetCurrentScanJobIDInLD.
    /// </summary>
    protected NumericUpDown NumSingleImgWidth;
    protected NumericUpDown NumSingleImgHeight;
    /// <summary>
    /// UpdateScanRotation fills this control from the server, and OnScanFieldRotationValueChanged
    /// writes it back to the server.
    /// </summary>
    protected NumericUpDown NumScanFieldRotation;

    /// <summary>
    /// Callbacks to the parent
    /// </summary>
    public AdjustRepeatTimeDelegate AdjustRepeatTime;
    /// <summary>
    /// UpdateScanState invokes this with the raw server scan state cast to the GUI library's enum,
    /// so the two enums are matched by number.
    /// </summary>
    public ScanStateChangedDelegate OnScanStateChanged;
    /// <summary>
    /// Invoked by MosaicViewerSelectionUpdate and MatrixScanFieldUpdate. The viewer can call those
    /// two only while UpdateScanState keeps them hooked, and when the delegate is null nothing is
    /// sent.
    /// </summary>
    public AddMosaicSection AddSectionMosaic;
    public AddScanField AddPointScanField;
    public ShowPageDelegate ShowPage;

    /// <summary>
    /// true if it is the application the Mosaic Application
    /// </summary>
    public bool IsMosaicApp
    {
            // Read by SetXMLMatrixWellInfo: in the mosaic application each well gets its own
            // mosaic number instead of -1.
            get { return _IsMosaicApp; }
            set { _IsMosaicApp = value; }
    }

    /// <summary>
    /// The FSMonitorUserControl instance
    /// </summary>
    public FSGUILibrary.Monitor.Monitor Monitor
    {
        get { return _Monitor; }
        set { _Monitor = value; }
    }

    /// <summary>
    /// Returns the FSScanningTemplateUserControl instance
    /// </summary>
    public FSGUILibrary.ScanningTemplate.ScanningTemplate ScanningTemplate
    {
        get { return _ScanningTemplate; }
        set
        {
            // Hooks CamUpdate as the CAM command callback and refreshes the help and export path.
            // Both refreshes need Initialised, so they take effect here only if Monitor was
            // assigned first; otherwise they wait for the next change of their server entries.
            _ScanningTemplate = value;
            MacroInterface.CAM.CamUpdate = CamUpdate;
            UpdateHelpState();
            UpdateAutoExporterPath();
        }
    }

    #region Accessors...

    /// <summary>
    /// The Looptime
    /// </summary>
    public double LoopTime
    {
        get { return m_LoopTime; }
        set { m_LoopTime = value; }
    }

    /// <summary>
    /// Is control initialised
    /// </summary>
    public bool Initialised
    {
        // Used as the gate by nearly every method. It is false before both controls are set and
        // again after disposal.
        get { return (null != _Monitor && null != _ScanningTemplate && !IsDisposed); }
    }

    /// <summary>
    /// System ID
    /// </summary>
    public int SystemID
    {
        // Writes straight into the template with no check, so ScanningTemplate must be set first
        // or the call throws.
        set { _ScanningTemplate.SystemID = value; }
    }

    private bool _SignOfXAxisIsNegative;

    /// <summary>
    /// Only stored here; the learn-distance handlers read the axis sign from the template's
    /// IndividualSystemData instead.
    /// </summary>
    public bool SignOfXAxisIsNegative
    {
        get { return _SignOfXAxisIsNegative; }
        set { _SignOfXAxisIsNegative = value; }
    }
            
    #endregion

    #endregion

    #region Instance methods...

    #region Construction & finalization...

    /// <summary>
    /// A NumberFormatInfo created with new is culture-independent, so UpdateMonitor prints
    /// positions with '.' as the decimal separator whatever the UI culture is.
    /// </summary>
    private System.Globalization.NumberFormatInfo m_formatter = new System.Globalization.NumberFormatInfo();
    /// <summary>
    /// A Windows Forms timer, so its ticks run on the UI thread. RegisterObserver starts it at 100
    /// ms and Dispose stops it.
    /// </summary>
    private System.Windows.Forms.Timer m_MonitorUpdate = new System.Windows.Forms.Timer();

    /// <summary>
    /// Constructor for intialize field variables
    /// </summary>
    public MSBasePage()
    {
        // RegisterObserver must run first because UpdateFocusMapZDriveChanged registers the chosen
        // Z drive with m_Observer. Monitor and ScanningTemplate are not set yet at this point, so
        // UpdateMonitor returns at once and only the drive selection takes effect.
        RegisterObserver();

        UpdateFocusMapZDriveChanged();
        UpdateMonitor();

        // Copies the stage XY into the start point controls only if those controls are already
        // assigned; otherwise it does nothing.
        InitLearnStartValues();

        // The viewer receives method references, not values. Each of them reads _ScanningTemplate
        // when called, so the viewer must not call them before ScanningTemplate is set.
        Viewer.Decorator.DecoratorMosaic.IsTrackXRevert = IsTrackXRevert;
        Viewer.Decorator.DecoratorMosaic.IsTrackYRevert = IsTrackYRevert;
        Viewer.Decorator.DecoratorMosaic.IsTrackXYFlipped = IsTrackXYFlipped;
    }

    /// <summary>
    /// Starts the monitor update timer and registers the observed entries
    /// </summary>
    private void RegisterObserver()
    {
        // set a timer to update the monitor time controls
        m_MonitorUpdate.Interval = 100;
        // Each tick runs m_MonitorUpdate_Tick, which refreshes the countdown, the total run time
        // and the estimated run time.
        m_MonitorUpdate.Tick += new EventHandler(m_MonitorUpdate_Tick);
        m_MonitorUpdate.Start();

        // create observer and register entries we are interested in
        m_Observer = SoftwarePatterns.SubjectManager.CreateObserver("MSBasePage");
        // Registering an entry has no effect on the page unless OnUpdateObserver also tests that
        // entry with HasEntryChanged.
        m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);

        // source paused due scan wait time (with time correction) value
        m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.PauseWaitTime);
        // scan state value
        m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState);
        // remaining frames value
        m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.FrameCount);
        // attributes of matrix screener running block
        m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningFieldPosX);
        m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningFieldPosY);
        m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningMatrixPosX);
        m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningMatrixPosY);
        m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningCAMJob);
        // flag that changes when patterns are loaded by CAM and LDM job IDs were adjusted
        m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.LoadMapIDList.UpdateFlag);
        // flag that changes when positions are loaded by LDM
        m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.PositionList.UpdateFlag);
        // current block name changes when the block is renamed
        m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Name);
        // stage position
        m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevX);
        m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevY);
        // the count of the block sequence
        m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CountEntry);
        m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceEntryChanged);
        // to update the jobs
        m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.CollectionPatternID);
        m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID);
        // pause state changed
        m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.PauseState);
        // scan rotation changed
        m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.ScanRotationAngle);
        // Export Data
        m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.LastAutoExportedImagePath);
        m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.LastAutoExportedMetafilePath);
        // CAM Update
        m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningCAMLevel);
        // HelpPath
        m_Observer.Register(GUISubject.GUISubjectNode.Instance.HelpLanguageID);
        // NumAFScanRange
        m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.FocusRange);
        // m_FocusMapZDrive
        m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.FokusMapZUseMode);
        // additional focus information of job
        m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.IsAFJobHighSpeedAF);
        m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.MaxAFFocusRange);
    }

    /// <summary>
    /// Handles changes of the observed entries
    /// </summary>
    private void OnUpdateObserver(object sender, EventArgs e)
    {
        // Returns once the page is disposed, because every handler below reads or writes the
        // page's controls.
        if (IsDisposed)
        {
            return;
        }

        // Each block tests its own entries, so one notification can run several handlers, always
        // in the order written here.
        if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.PauseWaitTime))
        {
            UpdateLoopTime();
        }

        // A scan state change first refreshes the focus range and the monitor, and on idle
        // re-syncs the autofocus job. UpdateScanState for the same change runs further down, after
        // the stage position handling.
        if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState))
        {
            UpdateFocusRange();
            UpdateMonitor();

            // we need this as a workaround (macro change display "sometimes")
            if ((int)BRABETIX.EScanState.scIdle == HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Value)
                SyncMatrixLDMAFJobSelection();
        }

        if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.FrameCount))
        {
            UpdateFrameCount();
        }

        // Any change of the running field, well or CAM job moves the blinker field and refreshes
        // the monitor.
        if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningFieldPosX) ||
            m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningFieldPosY) ||
            m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningMatrixPosX) ||
            m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningMatrixPosY) ||
            m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningCAMJob))
        {
            UpdateBlinkerField();
        }

        if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningCAMLevel))
        {
            UpdateRunningCamLevel();
        }

        // Changes after a pattern load. UpdateBlockIDs also clears m_bIsLoadingLDMPattern, which
        // OnLoadTemplate set.
        if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.LoadMapIDList.UpdateFlag))
        {
            UpdateBlockIDs();
        }

        if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.PositionList.UpdateFlag))
        {
            UpdatePositionList();
        }

        if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Name))
        {
            RenameBlockID();
        }

        if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CountEntry) ||
            m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceEntryChanged) ||
            m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.CollectionPatternID))
        {
            UpdateJobList();
        }

        // Runs before the position check below, so after a drive switch that check already uses
        // the new drive's position entry.
        if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.FokusMapZUseMode))
        {
            // get MatrixScreener.ZUseMode
            UpdateFocusMapZDriveChanged();          // FokusMapZUseDrive changed
        }

        // The Z part of this test applies only while a focus map drive is known.
        if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevX) ||
            m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevY) ||
            (null != m_FocusMapZDrive && m_Observer.HasEntryChanged(m_FocusMapZDrive.CurrentPosition)))
        {
            UpdateManualAdjustment();
        }

        if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState))
        {
            UpdateScanState();
        }

        if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.PauseState))
        {
            UpdatePauseState();
        }

        if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.ScanRotationAngle))
        {
            UpdateScanRotation();
        }

        // Either path triggers the refresh, but UpdateAutoExporterPath passes on only the image
        // path.
        if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.LastAutoExportedImagePath) ||
            m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.LastAutoExportedMetafilePath))
        {
            UpdateAutoExporterPath();
        }

        if (m_Observer.HasEntryChanged(GUISubject.GUISubjectNode.Instance.HelpLanguageID))
        {
            UpdateHelpState();
        }

        if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.FocusRange))
        {
            UpdateFocusRange();
        }

        // Both entries feed a single call that sends the high-speed flag and the drive limits
        // together.
        if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.MaxAFFocusRange) ||
            m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.IsAFJobHighSpeedAF))
        {
            UpdateAdditionalFocusInfo();
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // The observer is released before the template and monitor it updates, so
            // OnUpdateObserver stops receiving work for them.
            if (null != m_Observer)
            {
                m_Observer.Dispose();
                m_Observer = null;
            }

            // The page disposes the template and monitor it was given, and nulling them makes
            // Initialised false for any later call.
            if (null != _ScanningTemplate)
            {
                _ScanningTemplate.Dispose();
                _ScanningTemplate = null;
            }

            if (null != _Monitor)
            {
                _Monitor.Dispose();
                _Monitor = null;
            }

            // The timer is stopped and then disposed, so no tick refreshes the released monitor.
            if (null != m_MonitorUpdate)
            {
                m_MonitorUpdate.Stop();
                m_MonitorUpdate.Dispose();
            }

            // Parent callbacks and the derived pages' control references are dropped so the page
            // keeps no links to them after disposal.
            ShowPage = null;
            AdjustRepeatTime = null;
            OnScanStateChanged = null;

            JobListBox = null;
            ComboBoxAFJob = null;
            ComboBoxTrackingJob = null;
            ComboBoxTriggerOut = null;
            ComboBoxTriggerIn = null;
            NumCurrentXPos = null;
            NumCurrentYPos = null;
            NumCurrentZPos = null;
            NumAFCountSlices = null;
            NumAFScanRange = null;
            NumStartPtX = null;
            NumStartPtY = null;
            NumMosaicStartPtX = null;
            NumMosaicStartPtY = null;
            NumMosaicEndPtX = null;
            NumMosaicEndPtY = null;
            NumDistanceFieldX = null;
            NumDistanceFieldY = null;
            NumDistanceWellX = null;
            NumDistanceWellY = null;
            EnableDriftCompensation = null;
            EnableTracking = null;
            EnablePumping = null;
            NumSingleImgWidth = null;
            NumSingleImgHeight = null;
            NumScanFieldRotation = null;
        }

        base.Dispose( disposing );
    }

    public bool IsTrackXRevert()
    {
        // All three read the template's IndividualSystemData with no check, so they throw if
        // called before ScanningTemplate is set.
        return _ScanningTemplate.IndividualSystemData.TrackXRevert;
    }

    public bool IsTrackYRevert()
    {
        return _ScanningTemplate.IndividualSystemData.TrackYRevert;
    }

    public bool IsTrackXYFlipped()
    {
        return _ScanningTemplate.IndividualSystemData.TrackXYFlipped;
    }
            
    #endregion

    #region GUI update...

    protected void UpdateScanState()
    {
        if (Initialised)
        {
            // The raw server integer is cast to the scan state enum; the switch below only handles
            // four of its values.
            BRABETIX.EScanState eScanState = (BRABETIX.EScanState)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Value;
            // The viewer callbacks are installed when the state is scanning and no rubberband
            // callback is set; in every other case both callbacks are set to null.
            if (eScanState == BRABETIX.EScanState.scScanning && Viewer.Decorator.DecoratorMosaic.MosaicRubberbandUpdate == null)
            {
                Viewer.Decorator.DecoratorMosaic.MosaicRubberbandUpdate = MosaicViewerSelectionUpdate;
                Viewer.Decorator.DecoratorMosaic.MatrixScanFieldUpdate = MatrixScanFieldUpdate;
            }
            else
            {
                Viewer.Decorator.DecoratorMosaic.MosaicRubberbandUpdate = null;
                Viewer.Decorator.DecoratorMosaic.MatrixScanFieldUpdate = null;
            }

            switch (eScanState)
            {
                case BRABETIX.EScanState.scScanning:
                    _Monitor.ValueScanStatus = "Continuous";
                    break;
                // On idle the template is also told that the CAM scan finished. The other listed
                // states only change the status text, and any other state leaves the previous text
                // in place.
                case BRABETIX.EScanState.scIdle:
                    _Monitor.ValueScanStatus = "Idle";
                    _ScanningTemplate.SendCAMScanFinished();
                    break;
                case BRABETIX.EScanState.scSeries:
                    _Monitor.ValueScanStatus = "Series";
                    break;
                case BRABETIX.EScanState.scSingle:
                    _Monitor.ValueScanStatus = "Single";
                    break;
            }


            // The parent is notified for every state, including states that have no status text
            // above.
            if (null != OnScanStateChanged)
            {
                OnScanStateChanged((FSMxGUILibrary.Common.Enumerations.EScanState)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Value);
            }
        }
    }

    #region Scan Rotation

    protected void OnScanFieldRotationValueChanged(object sender, EventArgs e)
    {
        // m_Observer.Update runs only when SetScanFieldRotation reports that it actually wrote a
        // new angle.
        if (Initialised && null != NumScanFieldRotation && SetScanFieldRotation(System.Convert.ToDouble(NumScanFieldRotation.Value)))
        {
            m_Observer.Update();
        }
    }

    protected bool SetScanFieldRotation(double Val)
    {
        // The angles are compared at two decimals: a new 12.344 against a current 12.341 rounds to
        // 12.34 for both, so nothing is written and the result is false. Because of this, writing
        // the server angle back into the control does not send it to the server again.
        double fCurVal = HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.ScanRotationAngle.Value;
        if (Math.Round(Val, 2) != Math.Round(fCurVal, 2))
        {
            HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.ScanRotationAngle.Value = Val;
            return true;
        }
        return false;
    }

    protected void UpdateScanRotation()
    {
        if (Initialised && null != NumScanFieldRotation)
        {
            // Setting NumericUpDown.Value throws ArgumentOutOfRangeException when the angle lies
            // outside the control's Minimum and Maximum.
            double value = (double)HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.ScanRotationAngle.Get();
            string unit = (string)HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.ScanRotationAngleUnit.Get();

            if (null != NumScanFieldRotation)
            {
                NumScanFieldRotation.Value = (decimal) value;
            }
        }
    }

    #endregion

    #region Pause States

    protected void UpdatePauseState()
    {
        if (Initialised)
        {
            string strPauseState = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.PauseState.Value;
        }
    }

    #endregion

    #region CAM / Scan Commands

    private void CamUpdate(string cmd)
    {
        if (Initialised)
        {
            // Receives each CAM command string through the callback that the ScanningTemplate
            // setter hooks, and hands it to the template.
            _ScanningTemplate.CAMCommandReceived = cmd;
        }
    }

    #endregion

    #region Preparing sequence for MatrixScreener and Autofocus inputs...

    /// <summary>
    /// Method will check if all experiment blocks are sequences and adapt if not
    /// </summary>
    public void ValidateAssignedJobs()
    {
        if (!Initialised) return;

        try
        {
            // If the current sequence is not the collection pattern block, that block is activated
            // first; DoSync is given the activate command, the current sequence block ID entry and
            // the pattern ID.
            HWServerConnection.ServerStateNode_ATL_BlockInfo seq = MacroInterface.LDMHelper.GetCurrentSequence();
            if (seq.BlockID.Value != HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.CollectionPatternID.Value)
            {
                MacroInterface.LMSCommand.DoSync(
                                                    new HWServerConnection.Command_ATL_Block_Activate
                                                            {
                                                                ID = HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.CollectionPatternID.Value
                                                            },
                                                    HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID,
                                                    HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.CollectionPatternID.Value);
            }

            // The two placeholder names are not real blocks and are removed before the lookup;
            // List.Remove drops only the first occurrence of each.
            List<string> jobs = _ScanningTemplate.GetAssignedJobs();
            jobs.Remove("Dummy Job");
            jobs.Remove("No Job Assigned");
            // A job is stripped from the template when no block has its name, or when its block is
            // an autofocus-on-start block that is not a sequence.
            foreach(string job in jobs)
            {
                HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo block = MacroInterface.LDMHelper.GetBlockByName(job);
                if (null == block || (block.IsAutoFocusOnStart.Value && !MacroInterface.LDMHelper.BlockIsSequence(block)))
                {
                    // Clearing the field selection before and after means only this job's fields
                    // are touched, and no fields are left selected afterwards.
                    _ScanningTemplate.AllScanFieldSelections(false);
                    _ScanningTemplate.SelectFieldsOfJob(job);
                    _ScanningTemplate.DeleteAllJobsFromSelectedFields();
                    _ScanningTemplate.AllScanFieldSelections(false);
                }
            }
        }
        catch (Exception e)
        {
            // Failures are traced and swallowed; jobs stripped before the failure stay stripped.
            SoftwarePatterns.DebugTracer dt = new SoftwarePatterns.DebugTracer();
            dt.Write(e);
            dt.Trace();
        }
    }

    #endregion

    #region AF_It_App
    public void SetCurrentStep(Int32 nStep)
    {
        // Wizard step 4 and later allow live-image job switching, which SetCurrentScanJobIDInLD,
        // OnFocusRangeChanged and SyncMatrixLDMAFJobSelection check; step 3 gives false and step 4
        // gives true.
        if (nStep >= 4) // Acqusifion Job selection visible
            m_bCanDoChangeJobForLiveScanning = true;
        else
            m_bCanDoChangeJobForLiveScanning = false;
    }
    #endregion;

    #region Helping File
    /// <summary>
    /// Updates the help language and the help file path
    /// </summary>
    private void UpdateHelpState()
    {
        if (Initialised)
        {
            // Runs when the template is set and when the help language entry changes. The language
            // is set before the help path is taken from LMSHelp.
            VelmeTro.GUI.HelpState.LanguageID = GUISubject.GUISubjectNode.Instance.HelpLanguageID.Value;
            _ScanningTemplate.HelpFile = LMSHelp.GetHelpPath();
        }
    }
    #endregion

    #region CAMParameters
    private void UpdateAutoExporterPath()
    {
        if (Initialised)
        {
            // Only the image path reaches the template; a change of the metafile path just
            // triggers this refresh.
            _ScanningTemplate.CAMPathToLastImageBatchSaved = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.LastAutoExportedImagePath.Value;
        }
    }
    #endregion

    #region SystemType
    /// <summary>
    /// update the system Type
    /// </summary>
    protected void UpdateSystemType()
    {
        if (Initialised)
        {
            // The server's system type integer is cast to the template's enum, so the two are
            // matched by number.
            _ScanningTemplate.SystemType = (FSGUILibrary.ScanningTemplate.ESYSTEMTYPE) HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentSystemType.Value;
        }
    }
    #endregion

    #region Focus

    protected void UpdateAdditionalFocusInfo()
    {
        // Unlike most updates this method has no Initialised check, so it requires
        // ScanningTemplate to be set whenever these entries change.
        double fMaxAFFocusRange = HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.MaxAFFocusRange.Value;
        bool bIsHighSpeed = HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.IsAFJobHighSpeedAF.Value;
        _ScanningTemplate.AutoFocusIsHighSpeed(bIsHighSpeed);
        // The lower drive limit is a fixed small positive value and the upper limit is the
        // server's maximum autofocus range.
        _ScanningTemplate.AutoFocusDriveLimits(0.0000001, fMaxAFFocusRange);
    }

    /// <summary>
    /// Handles the current focus range value change
    /// </summary>
    protected void UpdateFocusRange()
    {
        try
        {
            // OnFocusRangeChanged raises _IgnoreJobSelection while it writes the range. Without
            // the flag this method would set NumAFScanRange, which could re-enter
            // OnFocusRangeChanged and loop.
            if (!_IgnoreJobSelection && //This flag is required to prevent infinitive recursive call of this method!!!
                Initialised && null != ComboBoxAFJob && null != NumAFScanRange)
            {
                HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo block = MacroInterface.LDMHelper.GetSelectedBlock();
                ComboItem item = ComboBoxAFJob.SelectedItem as ComboItem;
                // The hardware range is copied only when the AF combo's item has the selected
                // block's name and that block is an autofocus block; otherwise the control keeps
                // its value.
                if (item != null && null != block && item.Name == block.Name.Value && MacroInterface.LDMHelper.BlockIsAutoFocus(block))
                {
                    NumAFScanRange.Value = (decimal)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.FocusRange.Value;
                }
            }
        }
        catch (Exception e)
        {
            SoftwarePatterns.DebugTracer dt = new SoftwarePatterns.DebugTracer();
            dt.Write(e);
            dt.Trace();
        }
    }

    #endregion

    #region  MatrixScreener action messages

    /// <summary>
    /// Parent callbacks: the pixel sizes and stage XY first, then either the section corners
    /// relative to the image centre (mosaic) or the point with Z and rotation (scan field).
    /// </summary>
    public delegate void AddMosaicSection(double pxSizeX, double pxSizeY, double curStagePosX, double curStagePosY, double pxs, double pys, double pxe, double pye);
    public delegate void AddScanField(double pxSizeX, double pxSizeY, double curStagePosX, double curStagePosY, double px, double py, double pz, double angle);

    /// <summary>
    /// Adds the mosaic rubberbands to the mosaic page
    /// </summary>
    /// <param name="rc">Rectangle the scan field rubber bands are moved within</param>
    private void MosaicViewerSelectionUpdate(Rectangle rc)
    {
        // Nothing is sent unless the page is initialised and the parent has set AddSectionMosaic.
        if (!Initialised || null == AddSectionMosaic)
            return;

        HWServerConnection.ServerStateNode_AcquireImageSizeInfo imageSize = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ImageSizeInfo;
        double imgSizeX = (double)imageSize.ImageSizeX.Get();
        double imgSizeY = (double)imageSize.ImageSizeY.Get();

        uint FormatX = (uint)HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatX.Get();
        uint FormatY = (uint)HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatY.Get();
        // The centre uses integer division, so a FormatX of 512 and one of 513 both give 256.
        Point imageCenter = new Point((int)FormatX / 2, (int)FormatY / 2);

        // Pixel size counts FormatX - 1 intervals: an image size of 0.000775 over 512 pixels gives
        // 0.000775 / 511 per pixel.
        double imgPxSizeX = imgSizeX / (FormatX - 1);
        double imgPxSizeY = imgSizeY / (FormatY - 1);

        // Rectangle edges are sent relative to the image centre: with a centre of 256, a left edge
        // at 100 is sent as -156.
        AddSectionMosaic(imgPxSizeX,
                         imgPxSizeY,
                         HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevX.Value,
                         HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevY.Value,
                         rc.Left - imageCenter.X,
                         rc.Top - imageCenter.Y,
                         rc.Right - imageCenter.X,
                         rc.Bottom - imageCenter.Y);
    }

    /// <summary>
    /// Adds a matrix scan field to the matrix page
    /// </summary>
    /// <param name="pt">point the matrix scan field is bound to</param>
    private void MatrixScanFieldUpdate(Point pt)
    {
        if (!Initialised)
            return;

        HWServerConnection.ServerStateNode_AcquireImageSizeInfo imageSize = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ImageSizeInfo;
        double imgPxSizeX = (double)imageSize.ImageSizeX.Value / (HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatX.Value - 1);
        double imgPxSizeY = (double)imageSize.ImageSizeY.Value / (HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatY.Value - 1);

        // The template first records the click at the current stage XYZ and rotation. The parent
        // then gets the raw point, not centre-relative, with Z fixed at 0.
        _ScanningTemplate.OnLiveImageMouseClick(HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevX.Value,
                                                HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevY.Value,
                                                HWServerConnection.ServerStateNode_Root.Instance.Acquire.ZPosition.Value,
                                                HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.ScanRotationAngle.Value,
                                                false,
                                                false);

        if (null != AddPointScanField)
        {
            AddPointScanField(imgPxSizeX,
                              imgPxSizeY,
                              HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevX.Value,
                              HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevY.Value,
                              pt.X,
                              pt.Y,
                              0.0,   // this method will be disabled for jobs with ZUseMode different from matrixscreener.FokusMapZUseMode
                              HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.ScanRotationAngle.Value);
        }
    }

    /// <summary>
    /// Renames the current block in the scanning template
    /// </summary>
    private void RenameBlockID()
    {
        if (!Initialised)
            return;

        // Entries in the template with this block ID take the new name.
        string strBlockName = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Name.Value;
        uint unBlockID = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Value;

        _ScanningTemplate.RenameBlockID(unBlockID, strBlockName);
    }

    private void UpdateRunningCamLevel()
    {
    }

    private void UpdateBlockIDs()
    {
        // After a pattern load the server map holds old and new block IDs. They are copied into
        // parallel arrays in which index i pairs OldBlockIDs[i] with NewBlockIDs[i] and
        // NewBlockNames[i].
        int nLoaded = HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.LoadMapIDList.Count;
        if ( nLoaded > 0 )
        {
            uint[] OldBlockIDs = new uint[nLoaded];
            uint[] NewBlockIDs = new uint[nLoaded];
            string[] NewBlockNames = new string[nLoaded];

            for (int i = 0; i < nLoaded; i++)
            {
                HWServerConnection.ServerStateNode_MatrixScreener_LoadPatternIDMapInfo map = HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.LoadMapIDList[i]
                                                                                                as HWServerConnection.ServerStateNode_MatrixScreener_LoadPatternIDMapInfo;
                OldBlockIDs[i] = map.OldBlockID.Value;
                NewBlockIDs[i] = map.NewBlockID.Value;
                NewBlockNames[i] = map.NewBlockName.Value;
            }
            // The loading flag is cleared in both branches, so this update ends the loading state
            // set by OnLoadTemplate even when no IDs changed.
            m_bIsLoadingLDMPattern = false;
            if ( Initialised )
            {
                _ScanningTemplate.ReplaceBlockIDs(ref OldBlockIDs, ref NewBlockIDs, ref NewBlockNames);
            }
        }
        else
        {
            m_bIsLoadingLDMPattern = false;
        }
    }

    private void UpdatePositionList()
    {
        // The four position lists are parallel and are indexed up to the length of the Z list; an
        // empty Z list, or a page that is not initialised, leaves the template untouched.
        Array zPosList = (Array) HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.PositionList.ZPositionsList.Get();
		if (zPosList.Length == 0 || !Initialised)
        {
            return;
        }

        // The Z use mode from the focus map's creation is applied to the template before the Z
        // values are written.
        EZUseMode zUse = (EZUseMode)HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.PositionList.LastUsedFocusMapCreationZUseMode.Value;
        _ScanningTemplate.ZUseMode = (int)zUse;     // set lastUsedZuse

        int index;

        Array matXList      = (Array) HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.PositionList.MatrixPosXList.Get();
        Array matYList      = (Array) HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.PositionList.MatrixPosYList.Get();
        Array fldXList      = (Array) HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.PositionList.FieldPosXList.Get();
        Array fldYList      = (Array) HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.PositionList.FieldPosYList.Get();

        uint unMatrixPosX = 0;
        uint unMatrixPosY = 0;
        uint unFieldPosX = 0;
        uint unFieldPosY = 0;

        for (index = 0; index < zPosList.Length; index++)
        {
            // Each server value is unboxed as Int32, then cast to uint and back to int for the
            // matrix lookup.
            unMatrixPosX = (uint)(Int32)matXList.GetValue(index);
            unMatrixPosY = (uint)(Int32)matYList.GetValue(index);
            unFieldPosX = (uint)(Int32)fldXList.GetValue(index);
            unFieldPosY = (uint)(Int32)fldYList.GetValue(index);
            // Only fields that exist on slide 0 receive their Z value; other entries in the lists
            // are skipped.
            if (_ScanningTemplate.ScanFieldExists(0, (int)unMatrixPosX, (int)unMatrixPosY, (int)unFieldPosX, (int)unFieldPosY))
            {
                _ScanningTemplate.Matrix.Data[0][unMatrixPosX][unMatrixPosY][unFieldPosX][unFieldPosY].FieldZCoordinate = (double)zPosList.GetValue(index);
            }
        }
    }

    #endregion

    #region Job selection

    protected void FillListBoxWithJobs(ListBox listBox)
    {
        if (null == listBox)
            return;

        // The selection is saved before Clear removes it, so it can be restored after the rebuild.
        ComboItem item = (ComboItem)listBox.SelectedItem;

        listBox.Items.Clear();

        ComboItem i;

        foreach ( HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo sbi in HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList)
        {
            i = new ComboItem((string) sbi.Name.Get(), (uint) sbi.BlockID.Get());
            // Adds experiment jobs and sequences and leaves out plain autofocus-on-start blocks.
            if (!sbi.IsAutoFocusOnStart.Value || MacroInterface.LDMHelper.BlockIsSequence(sbi)) // add experiment jobs but no autofocus jobs
            {
                listBox.Items.Add(i);
            }
        }
        // When the old selection is found again, _IgnoreScanJobChanged is raised first, so the
        // next SetCurrentScanJobIDInLD action does not switch the job; that action also clears the
        // flag.
        if (item != null)
        {
            int index = listBox.Items.IndexOf(item);
            if (-1 != index)
            {
                //This flag is required to prevent infinitive recursive call of OnSelectedIndexChanged!!!
                _IgnoreScanJobChanged = true;
                listBox.SelectedIndex = index;
            }
        }
    }

    protected void FillComboWithJobs(ComboBox combo, bool OnlyAutoFocus)
    {
        if (null == combo)
            return;

        // The selection is saved before the items and text are cleared.
        ComboItem item = (ComboItem)combo.SelectedItem;

        combo.Items.Clear();
        combo.Text = string.Empty;

        ComboItem i;

        foreach ( HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo sbi in HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList )
        {
            // Sequences never enter either combo. OnlyAutoFocus keeps the autofocus-on-start
            // blocks, otherwise the other blocks are kept, so each block appears in at most one of
            // the two combos.
            if (!MacroInterface.LDMHelper.BlockIsSequence(sbi))
            {
                i = new ComboItem((string) sbi.Name.Get(), (uint) sbi.BlockID.Get());
                if (OnlyAutoFocus && sbi.IsAutoFocusOnStart.Value)
                {
                    combo.Items.Add( i );
                }
                if (!OnlyAutoFocus && !sbi.IsAutoFocusOnStart.Value)
                {
                    combo.Items.Add( i );
                }
                // Swapping the saved item for the new one with the same ID lets IndexOf find it in
                // the rebuilt list. If that block was filtered out the index is -1 and the
                // selection is not restored.
                if (item != null &&
                    item.ID == i.ID)
                {
                    item = i;
                }
            }
        }

        if (item != null)
        {
            int index = combo.Items.IndexOf(item);
            if (-1 != index)
            {
                combo.SelectedIndex = index;
            }
        }
        // Gives the AF combo a selection when it has items, or sets the autofocus job ID to 0 when
        // it is empty.
        ValidateAFJobSelection(combo);
    }

    /// <summary>
    /// Handles the update of the current joblist
    /// </summary>
    protected void UpdateJobList()
    {
        // The LDM Job-List
        if (MacroInterface.LDMHelper.IsMatrixPatternSelected &&
            null != JobListBox && null != ComboBoxAFJob &&
             (int)BRABETIX.EScanState.scSeries !=
             HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Value)
        {
            // Lists are rebuilt only when a matrix pattern is selected and no series scan is
            // running, so a running series keeps its lists. Both combos are refilled before
            // UpdateFocusRange reads the AF combo's selection.
            FillListBoxWithJobs(JobListBox);
            FillComboWithJobs(ComboBoxAFJob, true);
            FillComboWithJobs(ComboBoxTrackingJob, false);
            UpdateFocusRange();
        }
    }

    #endregion

    #region Job triggers

    /// <summary>
    /// Fills the trigger combo boxes
    /// </summary>
    protected void UpdateTriggers()
    {
        // Both combos are rebuilt from the server's trigger arrays. An exception leaves them
        // partly filled and is only traced.
        if (Initialised && null != ComboBoxTriggerIn && null != ComboBoxTriggerOut)
        {
            try
            {
                ComboBoxTriggerIn.Items.Clear();
                ComboBoxTriggerOut.Items.Clear();

                foreach (int li in HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.TriggerInArray.Value)
                {
                    // The item text comes from GetTriggerText and the ID is the raw trigger value,
                    // which the selection handlers copy to the template.
                    ComboBoxTriggerIn.Items.Add ( new ComboItem(GetTriggerText( (ETriggerQualifier) li), li) );
                }
                foreach (int li in HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.TriggerOutArray.Value)
                {
                    ComboBoxTriggerOut.Items.Add ( new ComboItem(GetTriggerText( (ETriggerQualifier) li), li) );
                }
            }
            catch (Exception ex)
            {
                SoftwarePatterns.DebugSystem.Trace(ex.ToString());
            }
        }
    }

    private string GetTriggerText(ETriggerQualifier eTrigger)
    {
        // A value with no case gets an empty string.
        string text = "";
        switch (eTrigger)
        {
            case ETriggerQualifier.tqNone: text = "None"; break;
            case ETriggerQualifier.tqInput1: text = "IN 1"; break;
            case ETriggerQualifier.tqInput2: text = "IN 2"; break;
            case ETriggerQualifier.tqInput3: text = "IN 3"; break;
            case ETriggerQualifier.tqInput4: text = "IN 4"; break;
            case ETriggerQualifier.tqInput5: text = "IN 5"; break;
            case ETriggerQualifier.tqInput6: text = "IN 6"; break;
            case ETriggerQualifier.tqOutput1: text = "OUT 1"; break;
            case ETriggerQualifier.tqOutput2: text = "OUT 2"; break;
            case ETriggerQualifier.tqOutput3: text = "OUT 3"; break;
            case ETriggerQualifier.tqOutput4: text = "OUT 4"; break;
            case ETriggerQualifier.tqOutput5: text = "OUT 5"; break;
            case ETriggerQualifier.tqOutput6: text = "OUT 6"; break;
            case ETriggerQualifier.tqOutput7: text = "OUT 7"; break;
            case ETriggerQualifier.tqOutput8: text = "OUT 8"; break;
            default: text = ""; break;
        }
        return text;
    }
    #endregion

    #region FocusMapZUseDrive

    /// <summary>
    /// update the drive
    /// </summary>
    protected void UpdateFocusMapZDriveChanged()
    {
        // The previous drive is unregistered first, so only the current drive's changes reach
        // OnUpdateObserver.
        if (null != m_FocusMapZDrive)
        {
            m_Observer.UnRegister(m_FocusMapZDrive);
        }
        // When the focus map mode is zNotUsed, the general Z position mode chooses the drive
        // instead.
        EZUseMode zUseMode = (EZUseMode)HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.FokusMapZUseMode.Value;
        if (EZUseMode.zNotUsed == zUseMode)
        {
            zUseMode = (EZUseMode)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ZPositionMode.Value;
        }
        // The first drive whose ZUseMode equals the mode is taken. If none matches,
        // m_FocusMapZDrive keeps its earlier value and is registered again.
        foreach(HWServerConnection.ServerStateNode_ZDrive z in HWServerConnection.ServerStateNode_Root.Instance.Acquire.ZDriveList)
        {
            if (z.ZUseMode.Value == (int)zUseMode)
            {
                m_FocusMapZDrive = z;
                break;
            }
        }
        if (null != m_FocusMapZDrive)
        {
            m_Observer.Register(m_FocusMapZDrive);
        }
        // The template receives the effective mode, which may be the Z position mode, and the
        // position controls are refreshed.
        if (null != _ScanningTemplate)
        {
            _ScanningTemplate.ZUseModeChanged((EZUseMode) zUseMode);
            SetManualAdjustment();
        }
    }

    /// <summary>
    /// Updates the current position controls
    /// </summary>
    protected void UpdateManualAdjustment()
    {
        // Both branches refresh the controls, but errors are traced only while an autofocus job is
        // set; with ID 0 they reach the caller. ScanningTemplate must be set because it is read
        // without a check.
        if (0 != _ScanningTemplate.AutofocusJobID)
        {
            try
            {
                SetManualAdjustment();
            }
            catch (Exception e)
            {
                SoftwarePatterns.DebugTracer dt = new SoftwarePatterns.DebugTracer();
                dt.Write(e);
                dt.Trace();
            }
        }
        else
        {
            SetManualAdjustment();
        }
    }

    protected void SetManualAdjustment()
    {
        if (null != NumCurrentXPos && null != NumCurrentYPos && null != NumCurrentZPos)
        {
            // Metres become micrometres: 0.0123 m is shown as 12300. A value outside a control's
            // range makes the setter throw.
            NumCurrentXPos.Value = System.Convert.ToDecimal(HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevX.Value * 1000000.0);
            NumCurrentYPos.Value = System.Convert.ToDecimal(HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevY.Value * 1000000.0);
            if (null != m_FocusMapZDrive)
            {
                // Z is shown only when a focus map drive is known; otherwise the Z control keeps
                // its old value.
                NumCurrentZPos.Value = System.Convert.ToDecimal(m_FocusMapZDrive.CurrentPosition.Value * 1000000.0);
            }
        }
    }

    #endregion

    #region Blinker field

    /// <summary>
    /// update the current Blinker Field
    /// </summary>
    private void UpdateBlinkerField()
    {
        try
        {
            if (Initialised)
            {
                // The running indices come from the server and index slide 0 of the template
                // matrix. An index outside the matrix throws, is traced, and leaves the blinker
                // field unchanged.
                int FieldPosX = (int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningFieldPosX.Value;
                int FieldPosY = (int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningFieldPosY.Value;
                int MatrixPosX = (int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningMatrixPosX.Value;
                int MatrixPosY = (int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningMatrixPosY.Value;

                // The monitor is refreshed after the blinker field moves, so the new field and its
                // progress are shown.
                _ScanningTemplate.BlinkerField = _ScanningTemplate.Matrix.Data[0][MatrixPosX][MatrixPosY][FieldPosX][FieldPosY];
                UpdateMonitor();
            }
        }
        catch (Exception e)
        {
            SoftwarePatterns.DebugTracer dt = new SoftwarePatterns.DebugTracer();
            dt.Write(e);
            dt.Trace();
        }
    }

    #endregion

    #region Scanning jobs

    /// <summary>
    /// Handles message actions occurred in matrix screener within scanning template
    /// </summary>
    protected void Matrix_ActionEvent (object sender, MatrixActionArgs e)
    {
        try
        {
            // Every action is ignored until the page is initialised. After the switch, each action
            // is also passed to the data exporter.
            if (Initialised)
            {
                uint unSelJobID;
                HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo sbi;
                double dblFieldXCoordinate = 0.0, dblFieldYCoordinate = 0.0, dblFieldZCoordinate = 0.0;

                switch (e.MatrixAction)
                {
                    case EMatrixAction.FeedBlinkerField:
                        // A field at exactly (0, 0) is treated as having no position and does not
                        // move the stage.
                        dblFieldXCoordinate = e.MatrixActionData.OnScanField.FieldXCoordinate;
                        dblFieldYCoordinate = e.MatrixActionData.OnScanField.FieldYCoordinate;

                        if (dblFieldXCoordinate != 0.0 || 
                            dblFieldYCoordinate != 0.0)
                        {
                            // Field coordinates are already in metres (UpdateMonitor multiplies
                            // them by 1,000,000 for display), so they go to the stage unscaled,
                            // unlike the micrometre values given to SetStagePos.
                            HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevX.Value = dblFieldXCoordinate;
                            HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevY.Value = dblFieldYCoordinate;
                            // Z moves only when the template's Z use mode equals the focus map
                            // mode and a drive is known.
                            if (_ScanningTemplate.ZUseMode == HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.FokusMapZUseMode.Value && null != m_FocusMapZDrive)
                            {
                                dblFieldZCoordinate = e.MatrixActionData.OnScanField.FieldZCoordinate;
                                m_FocusMapZDrive.CurrentPosition.Value = dblFieldZCoordinate;
                            }
                            m_Observer.Update();
                        }
                        break;
                    case EMatrixAction.SetPattern:
                        // Save and load both act on the collection pattern block with an .lrp
                        // file.
                        OnSaveTemplate(e.MatrixActionData.OnSave);
                        break;
                    case EMatrixAction.GetPattern:
                        OnLoadTemplate(e.MatrixActionData.OnLoad);
                        break;
                    case EMatrixAction.ShowMessageBox:
                        if (Initialised)
                        {
                            // ShowMessageBox shows the box on the main frame's thread, and the
                            // result goes back to the template through MsgDialogResult.
                            _ScanningTemplate.MsgDialogResult = ShowMessageBox( e.MatrixActionData.OnMessageBox.Text, 
                                                                                e.MatrixActionData.OnMessageBox.Caption,
                                                                                e.MatrixActionData.OnMessageBox.MsgBoxButtons, 
                                                                                e.MatrixActionData.OnMessageBox.MsgBoxIcon);
                        }
                        break;
                    case EMatrixAction.QueryChamberAndFieldIDName:
                        // The ID is resolved to a block name for the template; an unknown ID gets
                        // no answer.
                        unSelJobID = (uint)e.MatrixActionData.OnGetJobIDName;
                        sbi = MacroInterface.LDMHelper.GetBlockByID(unSelJobID);
                        if (null != sbi)
                        {
                            _ScanningTemplate.JobIDName((int)unSelJobID, sbi.Name.Value);
                        }
                        break;
                    case EMatrixAction.SetStageXYPosition:
                        // Positions from the template are in micrometres; SetStagePos scales XY to
                        // metres.
                        SetStagePos( e.MatrixActionData.OnMoveToXYPosition.XPosition, e.MatrixActionData.OnMoveToXYPosition.YPosition );
                        break;
                    case EMatrixAction.SetStageXYZPosition:
                        SetStagePos( e.MatrixActionData.OnMoveToXYZPosition.XPosition, e.MatrixActionData.OnMoveToXYZPosition.YPosition, e.MatrixActionData.OnMoveToXYZPosition.ZPosition );
                        break;
                    case EMatrixAction.SetStageXYZAPosition:
                        // The rotation is written before the move; SetScanFieldRotation writes
                        // only when the rounded angle differs.
                        SetScanFieldRotation( e.MatrixActionData.OnMoveToXYZAPosition.Angle );
                        SetStagePos( e.MatrixActionData.OnMoveToXYZAPosition.XPosition, e.MatrixActionData.OnMoveToXYZAPosition.YPosition, e.MatrixActionData.OnMoveToXYZAPosition.ZPosition );
                        break;
                    case EMatrixAction.SetStageZPosition:
                        if (_ScanningTemplate.ZUseMode == HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.FokusMapZUseMode.Value && null != m_FocusMapZDrive)
                        {
                            // Z is written exactly as given, with no scaling, and only in focus
                            // map mode with a known drive.
                            m_FocusMapZDrive.CurrentPosition.Value = e.MatrixActionData.OnMoveToZPosition;
                            m_Observer.Update();
                        }
                        break;
                    case EMatrixAction.GetStagePosition:
                        // Answers in server units. Z is filled in only when a focus map drive is
                        // known, so the template gets the position back through
                        // CurrentStagePosition.
                        e.MatrixActionData.OnGetStagePosition.XPosition = HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevX.Value;
                        e.MatrixActionData.OnGetStagePosition.YPosition = HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevY.Value;
                        if (null != m_FocusMapZDrive)
                        {
                            e.MatrixActionData.OnGetStagePosition.ZPosition = m_FocusMapZDrive.CurrentPosition.Value;
                        }
                        _ScanningTemplate.CurrentStagePosition( e.MatrixActionData.OnGetStagePosition );
                        break;
                    case EMatrixAction.SendScanFieldChanges:
                        // Field enable changes reach the server only during a series scan; in any
                        // other state the pending list is discarded.
                        if ((int)BRABETIX.EScanState.scSeries == HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Value)
                        {
                            int nCount = 0;
                            foreach( FSGUILibrary.ScanningTemplate.ScanField sf in e.MatrixActionData.OnScanFieldsEnabledStatusChanged )
                            {
                                new HWServerConnection.Command_ATL_MatrixScreener_DisableFields
                                {
                                    // Template indices start at 1 and command indices at 0, and 0
                                    // stays 0: FieldX 3 is sent as 2, and FieldX 0 is sent as 0.
                                    FieldX = (sf.FieldX > 0 ? sf.FieldX - 1 : 0),
                                    FieldY = (sf.FieldY > 0 ? sf.FieldY - 1 : 0),
                                    ChamberU = (sf.WellX > 0 ? sf.WellX - 1 : 0),
                                    ChamberV = (sf.WellY > 0 ? sf.WellY - 1 : 0),
                                    Slide = (sf.SlideNo > 0 ? sf.SlideNo - 1 : 0),
                                    Enable = sf.Enabled
                                }.Do();
                                nCount++;
                            }
                            // Removing after the loop keeps the list unchanged during foreach; all
                            // the entries sent are removed.
                            e.MatrixActionData.OnScanFieldsEnabledStatusChanged.RemoveRange(0, nCount);
                        }
                        else
                        {
                            e.MatrixActionData.OnScanFieldsEnabledStatusChanged.Clear();
                        }
                        break;
                    case EMatrixAction.SetCurrentScanJobIDInLD:
                        // The job switches only for a live-image selection at wizard step 4 or
                        // later, and not for the one action that follows a selection restored by
                        // FillListBoxWithJobs.
                        if ( !_IgnoreScanJobChanged && 
                            e.MatrixActionData.OnScanJobSelected.ActivatedForLiveImage &&
                                m_bCanDoChangeJobForLiveScanning)
                        {
                            HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo block_WA = MacroInterface.LDMHelper.GetBlockByName(e.MatrixActionData.OnScanJobSelected.JobName);
                            if (block_WA != null)
                            {
                                HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo block_AF = MacroInterface.LDMHelper.GetSelectedBlock();
                                // The block is selected with activation; on success the
                                // single-image controls take the new job's image size.
                                MacroInterface.LDMHelper.SelectWithoutActivating = false;
                                if (MacroInterface.LDMHelper.SelectBlock(block_WA) && null != NumSingleImgHeight && null != NumSingleImgWidth)
                                {
                                    HWServerConnection.ServerStateNode_AcquireImageSizeInfo imageSize = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ImageSizeInfo;
                                    NumSingleImgWidth.Value = (decimal)imageSize.ImageSizeX.Value * 1000000;     // m to µm
                                    NumSingleImgHeight.Value = (decimal)imageSize.ImageSizeY.Value * 1000000;     // m to µm
                                }
                            }
                        }
                        // When the template's selected job is not a live image, the LDM selection
                        // goes back to the autofocus job.
                        if (m_bCanDoChangeJobForLiveScanning && 
                            !_ScanningTemplate.SelectedScanJobIsLiveImage)
                        {
                            HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo block_AF = MacroInterface.LDMHelper.GetBlockByID((uint)_ScanningTemplate.AutofocusJobID);
                            if (block_AF != null)
                                MacroInterface.LDMHelper.SelectBlock(block_AF);
                        }
                        // The ignore flag covers exactly one action and is cleared whatever
                        // happened above.
                        _IgnoreScanJobChanged = false;
                        break;
                    
                    case EMatrixAction.CAMAction:
                        switch (e.MatrixActionData.OnCAMCommand.ToDo)
                        {
                            case ECAMCOMMANDTYPE.STARTSCANPOSITIONLIST:
                                // Runtime, .RepeatTime, autoFocus.JobName, AutoFocusParameter.SliceCount, AutoFocusParameter.Range 
                                UpdateCamFields(_ScanningTemplate.GetCamScanFieldList(), e.MatrixActionData.OnCAMCommand.StartCAMScanObject.Runtime, e.MatrixActionData.OnCAMCommand.StartCAMScanObject.RepeatTime, e);
                                break;
                            case ECAMCOMMANDTYPE.STOPSCAN:
                                StopScan();
                                break;
                            case ECAMCOMMANDTYPE.STARTSCAN:
                                StartScan();
                                break;
                            case ECAMCOMMANDTYPE.AFZMAP:
                                StartAFMapScan();
                                break;
                            case ECAMCOMMANDTYPE.PAUSESCAN:
                                PauseScan();
                                break;
                            case ECAMCOMMANDTYPE.MANUALADJUST:
                                ExecuteAdjustmentCommand(e.MatrixActionData.OnCAMCommand.AdjustObject);
                                break;
                            case ECAMCOMMANDTYPE.STRING_TO_CLIENT:
                                MacroInterface.CAM.UpdateClients(e.MatrixActionData.OnCAMCommand.ToSend);
                                break;
                            case ECAMCOMMANDTYPE.ENABLE_SCAN_FIELD_LIST:
                                // Uses the same conversion from 1-based to 0-based indices as
                                // SendScanFieldChanges, and likewise acts only during a series
                                // scan.
                                if ((int)BRABETIX.EScanState.scSeries == HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Value)
                                {
                                    new HWServerConnection.Command_ATL_MatrixScreener_DisableFields
                                    {
                                        FieldX = (e.MatrixActionData.OnCAMCommand.EnableScanFieldListObject.FieldX > 0 ? e.MatrixActionData.OnCAMCommand.EnableScanFieldListObject.FieldX - 1 : 0),
                                        FieldY = (e.MatrixActionData.OnCAMCommand.EnableScanFieldListObject.FieldY > 0 ? e.MatrixActionData.OnCAMCommand.EnableScanFieldListObject.FieldY - 1 : 0),
                                        ChamberU = (e.MatrixActionData.OnCAMCommand.EnableScanFieldListObject.WellX > 0 ? e.MatrixActionData.OnCAMCommand.EnableScanFieldListObject.WellX - 1 : 0),
                                        ChamberV = (e.MatrixActionData.OnCAMCommand.EnableScanFieldListObject.WellY > 0 ? e.MatrixActionData.OnCAMCommand.EnableScanFieldListObject.WellY - 1 : 0),
                                        Slide = (e.MatrixActionData.OnCAMCommand.EnableScanFieldListObject.Slide > 0 ? e.MatrixActionData.OnCAMCommand.EnableScanFieldListObject.Slide - 1 : 0),
                                        Enable = e.MatrixActionData.OnCAMCommand.EnableScanFieldListObject.FieldEnabled
                                    }.Do();
                                }
                                break;
                            case ECAMCOMMANDTYPE.YES_SLOT:
                                break;
                            case ECAMCOMMANDTYPE.NO_SLOT:
                                break;
                            case ECAMCOMMANDTYPE.OK_SLOT:
                                break;
                            case ECAMCOMMANDTYPE.INFO_SLOT:
                                break;
                           case ECAMCOMMANDTYPE.ATLBLOCKACTIVATE:
                                break;
                        }
                        // no send result or command
                        if (e.MatrixActionData.OnCAMCommand.ToDo != ECAMCOMMANDTYPE.STRING_TO_CLIENT &&
                            e.MatrixActionData.OnCAMCommand.ToSend != string.Empty)
                        {
                            // Any reply text is forwarded to the CAM clients, except after
                            // STRING_TO_CLIENT, which already sent it, or when the text is empty.
                            MacroInterface.CAM.UpdateClients(e.MatrixActionData.OnCAMCommand.ToSend);
                        }
                        break;

                        //not used actions
                    case EMatrixAction.ShowPage:
                        break;
                    case EMatrixAction.ContinueMatrixScreener:
                        break;
                    case EMatrixAction.CanDestory:
                        break;
                    case EMatrixAction.ScanWellSelectionChanged:
                        break;
                    case EMatrixAction.ScanWellDisableStatusChanged:
                        break;
                    case EMatrixAction.ScanFieldSelectionChanged:
                        break;
                    case EMatrixAction.ScanFieldSelectionsChanged:
                        break;
                    case EMatrixAction.ScanJobsSelectionChanged:
                        break;
                    case EMatrixAction.MatrixScreenerTimeLaps:
                        break;
                    case EMatrixAction.ChangeAutoFocusJobIDInLD:
                        break;
                    case EMatrixAction.GetClientInformation:
                        break;
                    case EMatrixAction.SetCAMScanSliceCount:
                        break;
                    case EMatrixAction.SetCAMScanRange:
                        break;
                    case EMatrixAction.SetCAMScanRepeatInterval:
                        break;
                    case EMatrixAction.SetCAMScanFocusRowJobID:
                        break;
                    case EMatrixAction.SetCAMScanToWorkJarPosition:
                        break;
                    case EMatrixAction.AddCamScanPositionList:
                        break;
                    case EMatrixAction.SetCAMWellRowList:
                        break;
                    case EMatrixAction.SetCAMWorkJarJobAssignments:
                        break;
                    case EMatrixAction.SwitchMSLEAppEnableButtons:
                        break;
                    case EMatrixAction.CAMParameters:
                        break;
                    case EMatrixAction.SetCAMWorkJarRectScanTime:
                        break;
                    case EMatrixAction.AddCamScanMosaicDataToPositionList:
                        break;
                    case EMatrixAction.RefreshLDMMatrixAFJobSelection:
                        break;
                    case EMatrixAction.UpdateMultiJobJobSetting:
                        break;
                    case EMatrixAction.LoadIsLiveImage:
                        break;
                    case EMatrixAction.DeactivateScanningJobsValues:
                        break;
                    case EMatrixAction.SetRunningBlockID:
                        break;
                    case EMatrixAction.ChangeAutoFocusInfoJobIDInLD:
                        break;
                    case EMatrixAction.ClickInCollectionPattern:
                        break;
                    case EMatrixAction.ClickInAFPattern:
                        break;
                    case EMatrixAction.RefreshLDMMatrixAFJobSelectionWithoutImgSizeRefresh:
                        break;
                    case EMatrixAction.LoadIsLiveImageWithoutImgSize:
                        break;
                }
                // Called for every action, handled here or not.
                LASLife.MatrixScreener.PageMatrixIntro.HandleDataExporterEvents(e);
            }
        }
        catch (Exception ex)
        {
            // Exceptions from any action are traced and swallowed here, so they do not reach the
            // code that raised the event.
            SoftwarePatterns.DebugTracer dt = new SoftwarePatterns.DebugTracer();
            dt.Write(ex);
            dt.Trace();
        }
    }

    /// <summary>
    /// Executes camera manual adjustment commands
    /// </summary>
    /// <param name="CamAO">Object that shows device that will be changed and the corresponding value</param>
    /// <returns></returns>
    protected static bool ExecuteAdjustmentCommand(CAMAdjustObject CamAO)
    {
        //There could be different results depending on current scanning mode and experiment
        MacroInterface.MacroOperations MO = new MacroInterface.MacroOperations();
        // The result is true only when the experiment could be selected and the device value was
        // set; any device other than PMT or pinhole returns false.
        bool bRes = false;

        switch (CamAO.Device)
        {
            case ECAMDEVICE.PMT:
                if (MO.LDMSelectJob(CamAO.Experiment))
                {
                    // The channel name is built from the number: Number 2 gives "eChannel2".
                    string device = "eChannel" + CamAO.Number;
                    bRes = MO.SetDetectionUnitGain(device, CamAO.Value);
                }
                break;
            case ECAMDEVICE.PINHOLE:
                if (MO.LDMSelectJob(CamAO.Experiment))
                {
                    bRes = MO.SetPinhole(CamAO.Value);
                }
                break;
        }

        return bRes;
    }

    private XmlDocument CreateXMLDocument(ref XmlElement xmeMatrix, int Runtime, int RepeatTime, MatrixActionArgs cam)
    {
        //Output as XML
        XmlDocument xmlResult = new XmlDocument();
        // Root Pattern element. The Matrix element goes back to the caller through xmeMatrix so it
        // can append the Field elements.
        XmlElement xmePattern = xmlResult.CreateElement("Pattern");
        xmlResult.AppendChild (xmePattern);
        //update global loop variables
        if ( Runtime > 0 && RepeatTime > 0 )
        {
            // LoopCount uses integer division: a Runtime of 3600 and a RepeatTime of 300 give 12,
            // and a Runtime of 1000 gives 3. Both must be positive; UpdateMosaicFields passes -1
            // to leave the loop attributes out.
            xmePattern.SetAttribute("LoopCount", (Runtime / RepeatTime).ToString());
            xmePattern.SetAttribute("IntervalTime", RepeatTime.ToString());
        }
        // Pump times are multiplied by 0.001: a PumpTime of 1500 becomes "1.5".
        xmePattern.SetAttribute("PumpingTime", ((double)_ScanningTemplate.PumpTime * 0.001).ToString(DefaultCultureInfo));
        xmePattern.SetAttribute("WaitTimeAfterPumping", ((double)_ScanningTemplate.PumpDelay * 0.001).ToString( DefaultCultureInfo));
        xmePattern.SetAttribute("TrackingBlockID", _ScanningTemplate.TrackingJobID.ToString());

        //update matrix focus data
        EZUseMode zUseMode = (EZUseMode)_ScanningTemplate.ZUseMode;
        xmePattern.SetAttribute("ZUseMode", ((int)zUseMode).ToString());
        xmeMatrix = xmlResult.CreateElement("Matrix");
        xmePattern.AppendChild (xmeMatrix);

        // With no CAM arguments the template's drift, pump and tracking settings are used, and
        // DriftScanRange is scaled by 1e-6.
        if (null == cam)
        {
            xmeMatrix.SetAttribute("AFBlockID", _ScanningTemplate.AutofocusJobID.ToString());
            xmeMatrix.SetAttribute("AFSliceCount", _ScanningTemplate.DriftSliceCount.ToString());
            xmeMatrix.SetAttribute("AFScanRange", (ScanningTemplate.DriftScanRange * 1e-6).ToString(DefaultCultureInfo));
            xmeMatrix.SetAttribute("AFRepeatInterval", ((UInt32)_ScanningTemplate.DriftRepeatInterval).ToString());
            xmeMatrix.SetAttribute("PumpRepeatInterval", ((UInt32)_ScanningTemplate.PumpRepeatInterval).ToString());
            xmeMatrix.SetAttribute("TrackRepeatInterval", ((UInt32)_ScanningTemplate.TrackRepeatInterval).ToString());
        }
        else
        {
            // For CAM the autofocus job name becomes a block ID, 0 when no block has that name,
            // and the CAM scan range is written unscaled.
            UInt32 AFBlockID = 0;
            string sAutoFocusJobName = "";
            sAutoFocusJobName = cam.MatrixActionData.OnCAMCommand.StartCAMScanObject.AutoFocusJobNameCAM.ToString();
            xmeMatrix.SetAttribute("AFSliceCount", ((UInt32)(cam.MatrixActionData.OnCAMCommand.StartCAMScanObject.AutoFocusSliceCountCAM)).ToString());
            xmeMatrix.SetAttribute("AFScanRange", ((double)(cam.MatrixActionData.OnCAMCommand.StartCAMScanObject.AutoFocusScanRangeCAM)).ToString(DefaultCultureInfo));
            HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo afBlock = MacroInterface.LDMHelper.GetBlockByName(sAutoFocusJobName);
            if (null != afBlock) AFBlockID = ((HWServerConnection.ServerStateNode_ATL_BlockInfo)afBlock).BlockID.Value;

            xmeMatrix.SetAttribute("AFBlockID", AFBlockID.ToString());
            xmeMatrix.SetAttribute("AFRepeatInterval", ((UInt32)cam.MatrixActionData.OnCAMCommand.StartCAMScanObject.AFInterval).ToString());
            xmeMatrix.SetAttribute("PumpRepeatInterval", ((UInt32)cam.MatrixActionData.OnCAMCommand.StartCAMScanObject.PumpInterval).ToString());
            xmeMatrix.SetAttribute("TrackRepeatInterval", ((UInt32)cam.MatrixActionData.OnCAMCommand.StartCAMScanObject.TrackInterval).ToString());
        }

        return xmlResult;
    }

    #region LDM Access

    private XmlDocument SetPositionsDefinition
    {
        set
        {
            HWServerConnection.Command_ATL_MatrixScreener_SetPositionsDefinition cmd = new HWServerConnection.Command_ATL_MatrixScreener_SetPositionsDefinition();

            // Only CAM levels 0 and 1 have a definition mode; at any other level the setter
            // returns without sending.
            int level = HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningCAMLevel.Value;
            switch (level)
            {
                case 0:
                    cmd.eMSDefinitionMode = HWServerConnection.Command_ATL_MatrixScreener_SetPositionsDefinition.MatrixScreenerDefinitionMode.eMSDefinitionMode_CAM1;
                    break;
                case 1:
                    cmd.eMSDefinitionMode = HWServerConnection.Command_ATL_MatrixScreener_SetPositionsDefinition.MatrixScreenerDefinitionMode.eMSDefinitionMode_CAM2;
                    break;
                default:
                    return;
            }

            // The definition is tied to the template's autofocus job and sent through
            // LMSCommand.Do, as the other commands in this class are.
            cmd.BlockID = (uint)_ScanningTemplate.AutofocusJobID;
            cmd.Definition = value;
            MacroInterface.LMSCommand.Do = cmd;
        }
    }

    private bool UpdateMosaicFields(List<ScanField> MosaicFieldList)
    {
        // Requires at least one field and one assigned job. Otherwise it returns false, and
        // OnButtonStartCalibrationScanClick then does not start the screener.
        if (!Initialised || null == MosaicFieldList || MosaicFieldList.Count <= 0 || _ScanningTemplate.TotalAssignedJobs <= 0 )
            return false;

        try
        {
            XmlElement XmlMosaicMatrix = null;
            // -1, -1 leaves out the loop attributes, and null CAM arguments select the template's
            // settings.
            XmlDocument mosXML = CreateXMLDocument( ref XmlMosaicMatrix, -1, -1, null );
            if ( null != mosXML && null != XmlMosaicMatrix )
            {
                // Marks this definition as a mosaic calibration test.
                XmlMosaicMatrix.SetAttribute("MosaicCalibrationTest", 1.ToString());
                foreach( ScanField sf in MosaicFieldList )
                {
                    // With pattern mode 0 and mosaic 1, every field is written whether it has a
                    // job or not; fields with no job are marked disabled.
                    SetXMLFieldInfo( mosXML, XmlMosaicMatrix, sf, 0, 1 );
                }

                MacroInterface.LMSCommand.Do = new HWServerConnection.Command_ATL_MatrixScreener_SetPositionsDefinition
                                                        {
                                                            eMSDefinitionMode = HWServerConnection.Command_ATL_MatrixScreener_SetPositionsDefinition.MatrixScreenerDefinitionMode.eMSDefinitionMode_XML,
                                                            Definition = mosXML,
                                                            BlockID = (uint)_ScanningTemplate.AutofocusJobID
                                                        };
                // True only after the command was handed over; any exception leads to false.
                return true;
            }
        }
        catch (Exception E)
        {
            SoftwarePatterns.DebugTracer dt = new SoftwarePatterns.DebugTracer();
            dt.Write(E);
            dt.Trace();
        }
        return false;
    }

    private void UpdateCamFields(List<CAMScanField> CAMScanFieldList, int Runtime, int RepeatTime, MatrixActionArgs e)
    {
        // Same preconditions as UpdateMosaicFields, but failures are only traced, not returned.
        if (!Initialised || null == CAMScanFieldList || CAMScanFieldList.Count <= 0 || _ScanningTemplate.TotalAssignedJobs <= 0 )
            return;

        try
        {
            XmlElement XmlCAMMatrix = null;
            XmlDocument camXML = CreateXMLDocument( ref XmlCAMMatrix, Runtime, RepeatTime, e );

            if ( null != camXML && null != XmlCAMMatrix )
            {
                foreach (CAMScanField csf in CAMScanFieldList)
                {
                    ScanField field = csf.CScanField;
                    // Because a CAM object is attached, every field is written, with well indices,
                    // offsets and the CAM block ID, and with mosaic membership -1.
                    SetXMLFieldInfo( camXML, XmlCAMMatrix, field, 0, -1, csf.CObject );
                }

                //Add data to matrix screener
                SetPositionsDefinition = camXML;
            }
        }
        catch (Exception ex)
        {
            SoftwarePatterns.DebugTracer dt = new SoftwarePatterns.DebugTracer();
            dt.Write(ex);
            dt.Trace();
        }
    }

    #endregion

    private delegate DialogResult ShowFormDelegate(string Message, string Caption, MessageBoxButtons MsgBoxButtons, MessageBoxIcon MsgBoxIcon);

    /// <summary>
    /// Shows a message box on the GUI thread
    /// </summary>
    /// <param name="Message">Content message</param>
    /// <param name="Caption">Caption of message</param>
    /// <param name="MsgBoxButtons">Message box button type</param>
    /// <param name="MsgBoxIcon">Icon type to show on box</param>
    /// <returns></returns>
    private DialogResult ShowMessageBox(string Message, string Caption, MessageBoxButtons MsgBoxButtons, MessageBoxIcon MsgBoxIcon)
    {
        DialogResult dlgRes = DialogResult.None;
        // The message box is shown on the main frame's thread. When called from another thread it
        // re-enters itself through Invoke and returns that call's result.
        if (LASLife.MainFrame.Instance.InvokeRequired)
        {
            // Invoke blocks until the main frame's thread has run the call, so the caller receives
            // the real dialog result.
            dlgRes = (DialogResult)LASLife.MainFrame.Instance.Invoke (new ShowFormDelegate(ShowMessageBox), new object[] { Message, Caption, MsgBoxButtons, MsgBoxIcon });
        }
        else
        {
            dlgRes = RALVONOMessageBox.Show( Message, Caption, MsgBoxButtons, MsgBoxIcon );
        }
        return dlgRes;
    }

    /// <summary>
    /// Static, so every page instance shares it. It is true from OnLoadTemplate until
    /// UpdateBlockIDs or a failed load clears it, and while it is true OnFocusRangeChanged and
    /// OnAutofocusJobSelectionChanged do nothing.
    /// </summary>
    private static bool m_bIsLoadingLDMPattern = false;

    /// <summary>
    /// Loads scan grid
    /// </summary>
    /// <param name="sPath">File to load (*.lrp)</param>
    private static void OnLoadTemplate(string sPath)
    {
        try
        {
            // An empty path does nothing; a null path throws, and the exception is traced below.
            if (sPath.Length > 0)
            {
                m_bIsLoadingLDMPattern = true;
                //Create new experiment between current and final experiment
                sPath = System.IO.Path.GetDirectoryName( sPath ) + "\\" + System.IO.Path.GetFileNameWithoutExtension( sPath );
                // The path's extension is replaced by .lrp, so "grid.xml" becomes "grid.lrp" in
                // the same folder. The load targets the collection pattern block.
                new HWServerConnection.Command_ATL_Block_Load_From_XML
                {
                    ID = HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.CollectionPatternID.Value,
                    FileName = sPath + ".lrp",
                    CreateNewInstedOfReplace = 2
                }.Do();

            }
        }
        catch (Exception ePM)
        {
            // A failed load clears the flag at once, so the focus range and autofocus handlers
            // work again.
            m_bIsLoadingLDMPattern = false;
            SoftwarePatterns.DebugTracer dt = new SoftwarePatterns.DebugTracer();
            dt.Write(ePM);
            dt.Trace();
        }
    }

    /// <summary>
    /// Saves template job
    /// </summary>
    /// <param name="sPath">File to save (*.lrp)</param>
    private static void OnSaveTemplate(string sPath)
    {
        try
        {
            if (sPath.Length > 0)
            {
                // Uses the same extension replacement as OnLoadTemplate and saves the collection
                // pattern block to that file.
                sPath = System.IO.Path.GetDirectoryName( sPath ) + "\\" + System.IO.Path.GetFileNameWithoutExtension( sPath );
                new HWServerConnection.Command_ATL_Block_Save_From_XML
                {
                    ID = HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.CollectionPatternID.Value,
                    FileName = sPath + ".lrp"
                }.Do();
            }
        }
        catch (Exception e)
        {
            SoftwarePatterns.DebugTracer dt = new SoftwarePatterns.DebugTracer();
            dt.Write(e);
            dt.Trace();
        }
    }

    #endregion

    #region Learning points

    //This delegate is called from scanningtemplate.DLL if tabpage is pressed to show
    public delegate void ShowPageDelegate(int Val);

    #endregion

    #region new Time Calculation...

    public delegate void AdjustRepeatTimeDelegate(int Val);
    public delegate void ScanStateChangedDelegate(FSMxGUILibrary.Common.Enumerations.EScanState Val);
    /// <summary>
    /// Init the start point controls
    /// </summary>
    protected void InitLearnStartValues()
    {
        // Does nothing when the start point controls are not assigned.
        if (null != NumStartPtX && null != NumStartPtY)
        {
            NumStartPtX.Value = System.Convert.ToDecimal(HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevX.Value * 1000000.0);
            NumStartPtY.Value = System.Convert.ToDecimal(HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevY.Value * 1000000.0);
        }
    }

    /// <summary>
    /// Decides what to do if learn/move to button was pressed
    /// </summary>
    protected void OnButtonLearnMoveStartPtClick(object sender, System.EventArgs e)
    {
        // Dispatches on the button's TextDown; the sender must be an FSGUILibrary button, and any
        // other text does nothing.
        FSGUILibrary.Button.Button btn = sender as FSGUILibrary.Button.Button;
        if (btn.TextDown == "Learn")
        {
            OnButtonLearnStartPtXYClick();
        }
        if (btn.TextDown == "Move To")
        {
            OnButtonMoveToStartPtXYClick();
        }

    }

    /// <summary>
    /// Save current value to Start Point XY
    /// </summary>
    protected void OnButtonLearnStartPtXYClick()
    {
        // Needs a focus map drive as well as the controls, because Z is handled below.
        if (Initialised && null != NumStartPtX && null != NumStartPtY && null != m_FocusMapZDrive)
        {
            double X = HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevX.Value * 1000000.0;
            double Y = HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevY.Value * 1000000.0;
            NumStartPtX.Value = System.Convert.ToDecimal(X);
            NumStartPtY.Value = System.Convert.ToDecimal(Y);
            // In focus map mode the whole map is shifted. With the first field at 0.000100 and the
            // drive at 0.000105, dz is 0.000005, which is applied as 5 µm.
            if (_ScanningTemplate.ZUseMode == HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.FokusMapZUseMode.Value)
            {
                // move Z-offset of all field but not Start Point
                double x0 = _ScanningTemplate.Matrix.Data[0][0][0][0][0].FieldZCoordinate;
                double dz = m_FocusMapZDrive.CurrentPosition.Value - x0;
                _ScanningTemplate.MatrixAddZOffsetToAllFields(dz * 1000000.0);
                return;
            }
            // Otherwise the template is switched to the focus map mode and every field takes the
            // drive's current Z.
            _ScanningTemplate.ZUseModeChanged((FSGUILibrary.ScanningTemplate.EZUSEMODE)HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.FokusMapZUseMode.Value);
            _ScanningTemplate.MatrixSetZPositionForAllFields(m_FocusMapZDrive.CurrentPosition.Value);
        }
    }

    /// <summary>
    /// Save the distance of the whole field start point to current position
    /// </summary>
    protected void OnButtonLearnDistanceFieldsXY(object sender, EventArgs e)
    {
        if (Initialised && null != NumStartPtX && null != NumStartPtY && null != NumDistanceFieldX && null != NumDistanceFieldY)
        {
            // Distances to the start point in micrometres, with the sign flipped per axis when the
            // system marks that axis negative. X uses start minus current and Y uses current minus
            // start: start X 1000 and current 1500 give -500, or 500 on a negative X axis.
            double xp = HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevX.Value * 1000000.0;
            double yp = HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevY.Value * 1000000.0;
            double xs = Convert.ToDouble(NumStartPtX.Value);
            double ys = Convert.ToDouble(NumStartPtY.Value);
            NumDistanceFieldX.Value = (_ScanningTemplate.IndividualSystemData.SignOfXAxisIsNegative ? (-1.0M) : 1.0M) * Convert.ToDecimal(xs-xp);
            NumDistanceFieldY.Value = (_ScanningTemplate.IndividualSystemData.SignOfYAxisIsNegative ? (-1.0M) : 1.0M) * Convert.ToDecimal(yp-ys);
        }
    }

    /// <summary>
    /// Save the distance of a single well to current position
    /// </summary>
    protected void OnButtonLearnDistanceWellsXY(object sender, EventArgs e)
    {
        if (Initialised && null != NumStartPtX && null != NumStartPtY && null != NumDistanceWellX && null != NumDistanceWellY)
        {
            double X = HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevX.Value * 1000000.0;
            double Y = HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevY.Value * 1000000.0;
            double xs = Convert.ToDouble(NumStartPtX.Value);
            double ys = Convert.ToDouble(NumStartPtY.Value);
            // Uses the same sign rules and subtraction order as the field distance above, applied
            // to the well distance controls.
            NumDistanceWellX.Value = (_ScanningTemplate.IndividualSystemData.SignOfXAxisIsNegative ? (-1.0M) : 1.0M) * Convert.ToDecimal(xs - X);
            NumDistanceWellY.Value = (_ScanningTemplate.IndividualSystemData.SignOfYAxisIsNegative ? (-1.0M) : 1.0M) * Convert.ToDecimal(Y - ys);
        }
    }

    /// <summary>
    /// Set Mosaic start point in container
    /// </summary>
    protected void OnButtonLearnMosaicImgStartPointClick(object sender, System.EventArgs e)
    {
        // No Initialised check here, and MosaicCalibrationUpdate runs even without the controls
        // because it checks them itself.
        if ( null != NumMosaicStartPtX && null != NumMosaicStartPtY )
        {
            NumMosaicStartPtX.Value = System.Convert.ToDecimal(HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevX.Value * 1000000.0);
            NumMosaicStartPtY.Value = System.Convert.ToDecimal(HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevY.Value * 1000000.0);
        }
        // update all start points from Mosaic LearnStart
        MosaicCalibrationUpdate();
    }

    /// <summary>
    /// Set Mosaic end point in container
    /// </summary>
    protected void OnButtonLearnMosaicImgEndPointClick(object sender, System.EventArgs e)
    {
        if (Initialised && null != NumMosaicEndPtX && null != NumMosaicEndPtY)
        {
            NumMosaicEndPtX.Value = System.Convert.ToDecimal(HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevX.Value) * 1000000;
            NumMosaicEndPtY.Value = System.Convert.ToDecimal(HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevY.Value) * 1000000;
        }
        // update all end points from Mosaic LearnStart
        MosaicCalibrationUpdate();
    }

    /// <summary>
    /// For Mosaic FocusMap: update camera start and end point for all other wells in case of individual well correction mode is switched off
    /// For Mosaic FocusMap: update overall transformation values from StartPt and EndPt in case of individual well correction mode is switched off
    /// </summary>
    protected void MosaicCalibrationUpdate()
    {
        if (Initialised && null != NumMosaicStartPtX && null != NumMosaicStartPtY)
        {
            // Blinker field numbers start at 1, so subtracting 1 gives the 0-based slide and well
            // indices the template expects.
            int nSlideNo = _ScanningTemplate.BlinkerField.SlideNo - 1;
            int nWellX = _ScanningTemplate.BlinkerField.WellX - 1;
            int nWellY = _ScanningTemplate.BlinkerField.WellY - 1;

            // In the mosaic application only the blinker field's well gets the points; otherwise
            // all wells on that slide do.
            if (EAPPLICATIONTYPE.Application_Mosaic == _ScanningTemplate.ApplicationType)
            {
                _ScanningTemplate.MosaicCalibrationImageStartXToWell(nSlideNo, nWellX, nWellY, Convert.ToDouble(NumMosaicStartPtX.Value));
                _ScanningTemplate.MosaicCalibrationImageStartYToWell(nSlideNo, nWellX, nWellY, Convert.ToDouble(NumMosaicStartPtY.Value));
                _ScanningTemplate.MosaicCalibrationImageEndXToWell(nSlideNo, nWellX, nWellY, Convert.ToDouble(NumMosaicEndPtX.Value));
                _ScanningTemplate.MosaicCalibrationImageEndYToWell(nSlideNo, nWellX, nWellY, Convert.ToDouble(NumMosaicEndPtY.Value));
            }
            else
            {
                _ScanningTemplate.MosaicCalibrationImageStartXToAllWells(nSlideNo, Convert.ToDouble(NumMosaicStartPtX.Value));
                _ScanningTemplate.MosaicCalibrationImageStartYToAllWells(nSlideNo, Convert.ToDouble(NumMosaicStartPtY.Value));
                _ScanningTemplate.MosaicCalibrationImageEndXToAllWells(nSlideNo, Convert.ToDouble(NumMosaicEndPtX.Value));
                _ScanningTemplate.MosaicCalibrationImageEndYToAllWells(nSlideNo, Convert.ToDouble(NumMosaicEndPtY.Value));
            }
        }
    }

    /// <summary>
    /// Moves the Mosaic img stage boundaries to the Start XY Position
    /// </summary>
    protected void OnButtonMoveToMosaicImgStartPointClick(object sender, System.EventArgs e)
    {
        if (null != NumMosaicStartPtX && null != NumMosaicStartPtY && Initialised)
        {
            // XY come from the controls in micrometres. Z comes from the first matrix field (slide
            // 0, well 0,0, field 0,0) in server units.
            SetStagePos(Convert.ToDouble(NumMosaicStartPtX.Value), Convert.ToDouble(NumMosaicStartPtY.Value), _ScanningTemplate.Matrix.Data[0][0][0][0][0].FieldZCoordinate);
        }
    }

    /// <summary>
    /// Moves the Mosaic img stage boundaries to the End XY Position
    /// </summary>
    protected void OnButtonMoveToMosaicImgEndPointClick(object sender, System.EventArgs e)
    {
        if (null != NumMosaicEndPtX && null != NumMosaicEndPtY && Initialised)
        {
            SetStagePos(Convert.ToDouble(NumMosaicEndPtX.Value), Convert.ToDouble(NumMosaicEndPtY.Value), _ScanningTemplate.Matrix.Data[0][0][0][0][0].FieldZCoordinate);
        }
    }

    /// Set drive position of all fields
    private void SetStagePos(double PosDevX, double PosDevY, double PosDevZ)
    {
        // XY arrive in micrometres, so 1500 becomes 0.0015. Z is written unscaled, and only in
        // focus map mode with a known drive. m_Observer.Update() follows the writes.
        if (Initialised)
        {
            // move directly without MatrixScreener
            HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevX.Value = PosDevX * 1.0e-6;
            HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevY.Value = PosDevY * 1.0e-6;
            if (_ScanningTemplate.ZUseMode == HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.FokusMapZUseMode.Value && null != m_FocusMapZDrive)
            {
                m_FocusMapZDrive.CurrentPosition.Value = PosDevZ;
            }
            m_Observer.Update();
        }
    }

    protected void UpdateStageLimits()
    {
        if(Initialised)
        {
            // Needs at least three entries per list, read as X, Y and Z at indices 0, 1 and 2;
            // shorter lists leave the template's limits unchanged.
            Array posDevMin = (Array) HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevMinList.Get();
            Array posDevMax = (Array) HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevMaxList.Get();
            if(posDevMin.Length >= 3 && posDevMax.Length >= 3)
            {
                double xMin = (double) posDevMin.GetValue(0);
                double xMax = (double) posDevMax.GetValue(0);
                double yMin = (double) posDevMin.GetValue(1);
                double yMax = (double) posDevMax.GetValue(1);
                double zMin = (double) posDevMin.GetValue(2);
                double zMax = (double) posDevMax.GetValue(2);
                
                _ScanningTemplate.SetDriveMovingRangeLimits ( xMin, xMax, yMin, yMax, zMin, zMax );
            }


        }

    }

    /// Set drive position of all fields
    private void SetStagePos(double PosDevX, double PosDevY)
    {
        // XY-only variant: scales to metres and never touches Z.
        if (Initialised)
        {
            // move directly without MatrixScreener
            HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevX.Value = PosDevX * 1.0e-6;
            HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevY.Value = PosDevY * 1.0e-6;
            m_Observer.Update();
        }
    }

    /// <summary>
    /// Set the stage position to the saved start point
    /// </summary>
    protected void OnButtonMoveToStartPtXYClick()
    {
        if (null != NumStartPtX && null != NumStartPtY && Initialised)
        {
            // Takes Z from the same first matrix field as the mosaic move buttons.
            SetStagePos(Convert.ToDouble(NumStartPtX.Value), Convert.ToDouble(NumStartPtY.Value), _ScanningTemplate.Matrix.Data[0][0][0][0][0].FieldZCoordinate);
        }
    }

    /// <summary>
    /// Set the stage position to the saved field start point
    /// </summary>
    protected void OnButtonMoveToFieldXY(object sender, EventArgs e)
    {
        if (null != NumStartPtX && null != NumStartPtY && null != NumDistanceFieldX && null != NumDistanceFieldY)
        {
            // The target is start plus distance in micrometres: start 1000 with distance -500
            // moves to 500. SetStagePos skips the move when the page is not initialised.
            SetStagePos(Convert.ToDouble(NumStartPtX.Value) + Convert.ToDouble(NumDistanceFieldX.Value),
                        Convert.ToDouble(NumStartPtY.Value) + Convert.ToDouble(NumDistanceFieldY.Value),
                        _ScanningTemplate.Matrix.Data[0][0][0][0][0].FieldZCoordinate);
        }
    }

    /// <summary>
    /// Set the stage position to the saved well position
    /// </summary>
    protected void OnButtonMoveToWellXY(object sender, EventArgs e)
    {
        if (null != NumStartPtX && null != NumStartPtY && null != NumDistanceWellX && null != NumDistanceWellY)
        {
            SetStagePos(Convert.ToDouble(NumStartPtX.Value) + Convert.ToDouble(NumDistanceWellX.Value),
                        Convert.ToDouble(NumStartPtY.Value) + Convert.ToDouble(NumDistanceWellY.Value),
                        _ScanningTemplate.Matrix.Data[0][0][0][0][0].FieldZCoordinate);
        }
    }

    /// <summary>
    /// shift all field 0/Z = 0
    /// </summary>
    protected void OnButtonSetAllZZeroClick(object sender, System.EventArgs e)
    {
        // Moves only the focus map drive to 0; the template's field Z values are not changed here.
        if (null != m_FocusMapZDrive)
        {
            m_FocusMapZDrive.CurrentPosition.Value = 0.0;
            m_Observer.Update();
        }
    }

    /// <summary>
    /// Returns given time as formated string
    /// </summary>
    /// <param name="Time">seconds to format</param>
    /// <returns>string of formatted time</returns>
    protected static string FormatTime(double Time)
    {
        // 3725.9 s gives 1 h, 2 min and 5 s, shown as "01 h : 02 min : 05 s". Fractions are
        // dropped, and 100 hours or more print three digits.
        double hour = Math.Floor(Time / 3600);
        double min = Math.Floor((Time - (hour * 3600)) / 60);
        double sec = Math.Floor(Time - ((hour * 3600) + (min * 60)));

        return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} h : {1} min : {2} s", hour.ToString("00"), min.ToString("00"), sec.ToString("00"));
    }

    /// <summary>
    /// Updates looptime member
    /// </summary>
    protected virtual void UpdateLoopTime()
    {
        if (Initialised)
        {
            // Runs when PauseWaitTime changes. The time since the previous call becomes the loop
            // time: readings of 630 and then 930 give 300 s.
            double fElapsedTime = LASLife.Modules.ModuleATLLiveTimeClock.ElapsedTime;
            m_LoopTime = fElapsedTime - m_ElapsedTime;
            m_ElapsedTime = fElapsedTime;

            // for CAM: calculate and delivery the values
            UpdateEstimatedRuntime();

            // The template receives the value of RunningLoop minus 1.
            _ScanningTemplate.SendCAMCurrentLoopStatus((int) HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningLoop.Value - 1 );

            // The capture time and the wait are stored together, so the timer tick can count the
            // wait down.
            m_TimeToNextLoopCaptured = LASLife.Modules.ModuleATLLiveTimeClock.ElapsedTime;
            m_TimeToNextLoop = HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.PauseWaitTime.Value;

            // Run time per loop is the configured interval minus the wait: 300 - 120 shows "00 h :
            // 03 min : 00 s".
            _Monitor.ValueRunTimePerLoop = FormatTime(_ScanningTemplate.ExperimenTimeDistance - m_TimeToNextLoop);
            UpdateMonitor();

            // The parent receives the loop time cut to whole seconds.
            if (null != AdjustRepeatTime)
            {
                // Send new Value to Paren
                AdjustRepeatTime((int)m_LoopTime);
            }
        }
    }

    /// <summary>
    /// Calculates estimated run time
    /// </summary>
    protected void UpdateEstimatedRuntime()
    {
        try
        {
            if (Initialised)
            {
                // Uses the longer of the configured interval and the measured loop. With interval
                // 300, loop 320, 10 loops and 1000 s elapsed, 3200 - 1000 = 2200 s, shown as "00 h
                // : 36 min : 40 s". The result never goes below 0, and a q of 0 or less leaves the
                // display unchanged.
                double q = Math.Max(_ScanningTemplate.ExperimenTimeDistance, m_LoopTime);

                if ( q > 0.0 )
                {
                    _Monitor.ValueEstimatedRunTime = FormatTime(Math.Max(0, q * _ScanningTemplate.ExperimentLoopCount - LASLife.Modules.ModuleATLLiveTimeClock.ElapsedTime));
                }
            }
        }
        catch (Exception exC)
        {
            SoftwarePatterns.DebugTracer dt = new SoftwarePatterns.DebugTracer();
            dt.Write(exC);
            dt.Trace();
        }
    }

    /// <summary>
    /// Updates times controls of monitor scanpage and estimated runtime information
    /// </summary>
    protected void m_MonitorUpdate_Tick(object sender, EventArgs e)
    {
        try
        {
            // Remaining wait is the captured wait minus the time since capture: a wait of 120
            // captured at 500, with the clock now at 530, leaves 90 s, shown as "00 h : 01 min :
            // 30 s". Zero or less shows "-".
            if (Initialised)
            {
                // Time calculation of the rest time
                double q = m_TimeToNextLoop - (LASLife.Modules.ModuleATLLiveTimeClock.ElapsedTime - m_TimeToNextLoopCaptured);
                _Monitor.ValueTimeUntilNextScan = q > 0 ? FormatTime(q) : "-";
                _Monitor.ValueTotalRunTime = FormatTime(LASLife.Modules.ModuleATLLiveTimeClock.ElapsedTime);
                UpdateEstimatedRuntime();
            }
        }
        catch (Exception ex)
        {
            SoftwarePatterns.DebugTracer dt = new SoftwarePatterns.DebugTracer();
            dt.Write(ex);
            dt.Trace();
        }
    }

    #endregion

    #region Monitor

    /// <summary>
    /// Updates all monitor member
    /// </summary>
    protected void UpdateMonitor()
    {
        // Passes null; the overload does not use the block argument.
        UpdateMonitor(null);
    }

    /// <summary>
    /// Set by SetCurrentStep; false until the wizard reaches step 4.
    /// </summary>
    private bool m_bCanDoChangeJobForLiveScanning = false;
    /// <summary>
    /// Updates all monitor member.
    /// </summary>
    /// <param name="sbi"></param>
    protected void UpdateMonitor(HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo sbi)
    {
        if (!Initialised)
            return;

        try
        {
            ScanField scanField = _ScanningTemplate.BlinkerField;

            BRABETIX.EScanState eScanState = (BRABETIX.EScanState)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Value;
            // The assigned and total field counts are refreshed in every scan state.
            _Monitor.ValueTotalCountOfFields = string.Format("{0} assigned / {1} total", _ScanningTemplate.TotalAssignedJobs.ToString(), _ScanningTemplate.TotalCountOfFields.ToString());

            //Coordinates of Blinker Field
            if (BRABETIX.EScanState.scIdle != eScanState)
            {
                // When the scan is not idle but there is no blinker field, only the field count
                // above has been updated.
                if (null == scanField)
                    return;

                bool bPosChanged = false;
                // Any difference in field X/Y or well X/Y from the previous call counts as a
                // position change; the stored values are then replaced by the current ones.
                if (m_nLastScanedFieldX != scanField.FieldX ||
                    m_nLastScanedFieldY != scanField.FieldY ||
                    m_nLastScanedWellX != scanField.WellX ||
                    m_nLastScanedWellY != scanField.WellY)
                {
                    bPosChanged = true;
                }

                m_nLastScanedFieldX = scanField.FieldX;
                m_nLastScanedFieldY = scanField.FieldY;
                m_nLastScanedWellX = scanField.WellX;
                m_nLastScanedWellY = scanField.WellY;

                _Monitor.ValueCurrentField = string.Format("[x, y] = [{0}, {1}]", scanField.FieldX, scanField.FieldY);
                _Monitor.ValueCurrentWell = string.Format("[u, v] = [{0}, {1}]", scanField.WellX, scanField.WellY);

                //Current job
                string sCAMJobName = HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningCAMJob.Value;
                int CAMLevel = HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningCAMLevel.Value;
                bool bJobCameFromCAM = CAMLevel > 0;
                // The CAM job name is shown alone when the CAM level is above 0 or when the names
                // match; otherwise the display reads "CAMjob (fieldjob)".
                _Monitor.ValueScanJob = bJobCameFromCAM || scanField.JobName == sCAMJobName ? sCAMJobName : sCAMJobName + " (" + scanField.JobName + ")";

                //Position
                _Monitor.ValueCurrentXPosition = Math.Round(scanField.FieldXCoordinate * 1000000, 2).ToString("0.00 µm", m_formatter);
                // Coordinates in metres are multiplied by 1,000,000 and rounded to two places:
                // 0.0012345678 becomes "1234.57 µm". This applies to the X line above as well.
                _Monitor.ValueCurrentYPosition = Math.Round(scanField.FieldYCoordinate * 1000000, 2).ToString("0.00 µm", m_formatter);
                _Monitor.ValueCurrentZPosition = Math.Round(scanField.FieldZCoordinate * 1000000, 2).ToString("0.00 µm", m_formatter);

                _Monitor.LoopStatusBarMinimum = 0.0;
                // The CAM level is cast to the monitor's enum by number. The loop bar takes its
                // values from the matching level, and a level other than 0, 1 or 2 leaves it
                // unchanged.
                _Monitor.CAMLevel = (FSGUILibrary.Monitor.CAMLEVEL)((int)CAMLevel);
                switch (CAMLevel)
                {
                    case 0:   // for the main part "Experiment"
                        _Monitor.LoopStatusBarMaximum = (double)_ScanningTemplate.ExperimentLoopCount;
                        _Monitor.LoopStatusBarValue = (double)HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningLoop.Value;
                        break;
                    case 1:
                        _Monitor.LoopStatusBarMaximum = HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.FirstLevelCAM_LoopCount.Value;
                        _Monitor.LoopStatusBarValue = HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningFirstLevelCAM_Loop.Value;
                        break;
                    case 2:
                        _Monitor.LoopStatusBarMaximum = HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.SecondLevelCAM_LoopCount.Value;
                        _Monitor.LoopStatusBarValue = HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.RunningSecondLevelCAM_Loop.Value;
                        break;
                }
                _Monitor.LoopStatusBarShowPercent = false;

                //Progress bar of complete experiment
                UpdateFrameCount();

                // The element bar is handled per CAM level below; UpdateFrameCount above has
                // already refreshed the whole-experiment bar.
                _Monitor.CurrentStatusBarMinimum = 0.0;
                _Monitor.CurrentStatusBarShowPercent = false;

                switch (CAMLevel)
                {

                    case 0:     //for the main part "Experiment"
                        // Returning from a CAM level resumes at the saved position plus 1.
                        // Reaching the maximum wraps to 0. Otherwise the bar advances by 1 only on
                        // a position change while the previous level was also 0. The result is
                        // saved for the next return.
                        _Monitor.CurrentStatusBarMaximum = _ScanningTemplate.TotalAssignedJobs;
                        if ( m_nLastCamLevel > 0 )
                            _Monitor.CurrentStatusBarValue = m_nCurrentElementPos + 1;

                        if ( _Monitor.CurrentStatusBarValue >= _Monitor.CurrentStatusBarMaximum )
                        {
                            _Monitor.CurrentStatusBarValue = 0.0;
                        }
                        else if (bPosChanged && 0 == m_nLastCamLevel)
                        {
                            _Monitor.CurrentStatusBarValue += 1.0;
                        }
                        m_nCurrentElementPos = (int)_Monitor.CurrentStatusBarValue;
                        break;
                    case 1:
                        // Entering level 1 from level 0 sets -1, and the increment for a level
                        // change makes it 0. Entering from level 2 starts at 0 and becomes 1.
                        // While the level stays at 1, the bar advances only on a position change.
                        _Monitor.CurrentStatusBarMaximum = HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.FirstLevelCAM_ElementCount.Value;
                        if ( m_nLastCamLevel > 1 )
                            _Monitor.CurrentStatusBarValue = 0.0;
                        else if ( 0 == m_nLastCamLevel )
                            _Monitor.CurrentStatusBarValue = -1.0;

                        if (_Monitor.CurrentStatusBarValue >= _Monitor.CurrentStatusBarMaximum)
                        {
                            _Monitor.CurrentStatusBarValue = 0.0;
                        }
                        else if (bPosChanged || 1 != m_nLastCamLevel)
                        {
                            _Monitor.CurrentStatusBarValue += 1.0;
                        }
                        break;
                    case 2:
                        // Entering level 2 from a lower level sets -1, and the increment makes it
                        // 0. While the level stays at 2, the bar advances on each position change
                        // and wraps to 0 at the maximum.
                        _Monitor.CurrentStatusBarMaximum = HWServerConnection.ServerStateNode_Root.Instance.Acquire.MatrixScreener.SecondLevelCAM_ElementCount.Value;
						if( m_nLastCamLevel < 2 )
							_Monitor.CurrentStatusBarValue = -1.0;

                        if (_Monitor.CurrentStatusBarValue >= _Monitor.CurrentStatusBarMaximum)
                        {
                            _Monitor.CurrentStatusBarValue = 0.0;
                        }
                        else if (bPosChanged|| m_nLastCamLevel < 2)
                        {
                            _Monitor.CurrentStatusBarValue += 1.0;
                        }
                        break;
                }

                // Saved for the comparisons in the next call.
                m_nLastCamLevel = CAMLevel;
            }
            else
            {
                // In idle the texts show "-" and the bars show 0, while the position texts keep
                // their last values.
                _Monitor.ValueTotalCountOfImages = "-";
                _Monitor.ValueScanJob = "-";
                _Monitor.ValueCurrentField = "-";
                _Monitor.ValueCurrentWell = "-";
                _Monitor.WholeStatusBarValue = 0.0;
                _Monitor.LoopStatusBarValue = 0.0;
                _Monitor.CurrentStatusBarValue = 0.0;
                _Monitor.ValueEstimatedRunTime = "-";
            }
        }
        catch (Exception e)
        {
            SoftwarePatterns.DebugTracer dt = new SoftwarePatterns.DebugTracer();
            dt.Write(e);
            dt.Trace();
        }
    }

    /// <summary>
    /// Resets times to zero.
    /// </summary>
    protected void ResetTime()
    {
        // Also zeroes the shared ElapsedTime clock, which every reader of that module sees.
        LASLife.Modules.ModuleATLLiveTimeClock.ElapsedTime = m_LoopTime = m_ElapsedTime = m_TimeToNextLoopCaptured = m_TimeToNextLoop = 0.0;
    }

    protected void UpdateFrameCount()
    {
        if (Initialised)
        {
            // Total frames are remaining plus done: 4 done and 6 remaining give a maximum of 10, a
            // bar value of 5 and the label "4 / 10". When both are 0 the bar is left unchanged,
            // but the label still shows "0 / 0".
            if ((HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.RemainingFrames.Value +
                HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.FrameCount.Value) > 0)
            {
                _Monitor.WholeStatusBarMaximum = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.RemainingFrames.Value +
                    HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.FrameCount.Value;
                _Monitor.WholeStatusBarMinimum = 0.0;
                _Monitor.WholeStatusBarValue = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.FrameCount.Value + 1.0;
                _Monitor.WholeStatusBarShowPercent = true;
            }
            _Monitor.ValueTotalCountOfImages = string.Format("{0} / {1}", HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.FrameCount.Value,
                HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.RemainingFrames.Value + HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.FrameCount.Value);
        }
    }

    #endregion
    
    #region Template interface...

    protected void OnButtonStartScanClick(object sender, EventArgs e)
    {
        this.StartScan();
    }

    //////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Update Matrix definition data to LDM
    /// </summary>
    //////////////////////////////////////////////////////////////////////////
    protected void OnButtonStartCalibrationScanClick(object sender, EventArgs e)
    {
        // The times are reset first, and the screener starts only if the calibration definition
        // was sent.
        if (Initialised)
        {
            ResetTime();
            if (UpdateMosaicFields(_ScanningTemplate.GetMosaicCalibrationFields()))
            {
                StartMatrixSreener();
            }
        }
    }

    // for CAM
    private void MatrixJobListDelivery()
    {
        if (!Initialised)
            return;

        try
        {
            //All jobs of current experiment list
            List<HWServerConnection.ServerStateNode_ATL_BlockInfo> blocks = MacroInterface.LDMHelper.GetFilteredBlockList(true);
            // One CurrentJobData per filtered block, marked as a pattern when the block type is a
            // base pattern.
            FSGUILibrary.ScanningTemplate.CurrentJobData[] cjd = new CurrentJobData[blocks.Count];

            int nCount = 0;
            foreach ( HWServerConnection.ServerStateNode_ATL_BlockInfo bi in blocks )
            {
                cjd[nCount] = new CurrentJobData();
                cjd[nCount].IsPattern = ( ( int )BRABETIX.EBlockType.btBasePattern == bi.Type.Value );
                cjd[nCount].JobID = bi.BlockID.Value;
                cjd[nCount++].JobName = bi.Name.Value;
            }

            _ScanningTemplate.SetJobIDData( cjd );
        }
        catch ( Exception E )
        {
            SoftwarePatterns.DebugTracer dt = new SoftwarePatterns.DebugTracer();
            dt.Write(E);
            dt.Trace();
        }
    }

    private void StartMatrixSreener()
    {
        // The template receives the current job list before the start command is sent.
        MatrixJobListDelivery();

        HWServerConnection.Command_ATL_Block_StartMatrixScreener cmd = new HWServerConnection.Command_ATL_Block_StartMatrixScreener();
        // Both the block ID and the data container object ID are sent as 0.
        cmd.ID = 0;
        cmd.CurrentDCObjectID = 0;

        MacroInterface.LMSCommand.Do = cmd;

        if (Initialised)
        {
            _ScanningTemplate.SendCAMScanStart();
        }
    }

    /// <summary>
    /// Updates Matrix defintion data, switch to scanmode, updates jobs and dependant things and starts matrix screener
    /// </summary>
    protected void StartScan()
    {
        ResetTime();

        if (Initialised)
        {
            DateTime now = DateTime.Now;
            // The start time is shown as a two-digit day and month and a four-digit year, followed
            // by hh:mm:ss.
            _Monitor.ValueStartTimeOfScan = string.Format("{0:#00}.{1:#00}.{2:#0000}  |  {3:#00}:{4:#00}:{5:#00}", now.Day, now.Month, now.Year, now.Hour, now.Minute, now.Second);
            // Sends the full scan map, with time definition and pattern mode 1, for the autofocus
            // job and then starts. Without an assigned job only an error box appears.
            if (_ScanningTemplate.IsJobAssigned())
            {
                MacroInterface.LMSCommand.Do = new HWServerConnection.Command_ATL_MatrixScreener_SetPositionsDefinition
                {
                    eMSDefinitionMode = HWServerConnection.Command_ATL_MatrixScreener_SetPositionsDefinition.MatrixScreenerDefinitionMode.eMSDefinitionMode_XML,
                    Definition = XMLFocusMap(true, 1),
                    BlockID = (uint)_ScanningTemplate.AutofocusJobID
                };
                StartMatrixSreener();
            }
            else
            {
                RALVONOMessageBox.Show("Please assign at least one job.", "Error");
            }
        }
    }

    /// <summary>
    /// Starts job given by focusmap for calling an ASF - ListTypes Xyz, Zmap, Zfile, Zrel
    /// </summary>
    protected void StartAFMapScan ()
    {
        // The definition is sent first (autofocus map, pattern mode 0, for the current block),
        // then the map start for the selected tree element. There is no Initialised check, and
        // XMLFocusMap returns null before initialisation.
        MacroInterface.LMSCommand.Do = new HWServerConnection.Command_ATL_MatrixScreener_SetPositionsDefinition
        {
            eMSDefinitionMode = HWServerConnection.Command_ATL_MatrixScreener_SetPositionsDefinition.MatrixScreenerDefinitionMode.eMSDefinitionMode_Map_Fields,
            Definition = XMLFocusMap(false, 0),
            BlockID = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Value
        };
        
        // start single job for AF - "Autofocus Map"
        MacroInterface.LMSCommand.Do = new HWServerConnection.Command_StartMatrixScreenerAutoFocusMap
        {
            CurrentDCObjectID = GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Value
        };
    }

    /// <summary>
    /// Stops all running blocks
    /// </summary>
    protected void OnButtonStopScanClick(object sender, EventArgs e)
    {
        StopScan();
    }

    protected void StopScan()
    {
        // Stops all blocks first, then acquisition.
        MacroInterface.LMSCommand.Do = new HWServerConnection.Command_ATL_Block_StopAllBlocks();
        MacroInterface.LMSCommand.Do = new HWServerConnection.Command_StopAcquiring();
    }

    protected void OnButtonPauseScanClick(object sender, EventArgs e)
    {
        PauseScan();
    }

    protected void PauseScan()
    {
        // The pause is sent even before initialisation; only the CAM notification needs the
        // template.
        MacroInterface.LMSCommand.Do = new HWServerConnection.Command_ATL_Block_Pause();
        if (Initialised)
        {
            _ScanningTemplate.SendCAMScanPause();
        }
    }

    /// <summary>
    /// Sets the focus range of the selected autofocus block
    /// </summary>
    protected void OnFocusRangeChanged (object sender, EventArgs e)
    {
        // Does nothing while a pattern loads or before wizard step 4.
        if ( MacroInterface.LDMHelper.IsMatrixPatternSelected &&
            Initialised && null != NumAFScanRange && null != ComboBoxAFJob &&
            !m_bIsLoadingLDMPattern &&
            m_bCanDoChangeJobForLiveScanning)
        {
            ComboItem cbiCurrent = this.ComboBoxAFJob.SelectedItem as ComboItem;
            if (cbiCurrent != null)
            {
                // The block selected now is kept so it can be restored after the write.
                HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo tempBlock = MacroInterface.LDMHelper.GetSelectedBlock();
                // Selecting without activating, and raising _IgnoreJobSelection, keeps
                // UpdateFocusRange from writing the value back into the control.
                MacroInterface.LDMHelper.SelectWithoutActivating = true;
                _IgnoreJobSelection = true;
                if (MacroInterface.LDMHelper.SelectBlock(MacroInterface.LDMHelper.GetBlockByName(cbiCurrent.Name)))
                {
                    // The control value is cast to int, so 25.7 is written as 25.
                    HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.FocusRange.Value = (int)NumAFScanRange.Value; //Set the value in the hardware
                    m_Observer.Update();
                    // The earlier block is restored only if the autofocus block was selected; both
                    // flags are cleared either way.
                    MacroInterface.LDMHelper.SelectBlock(tempBlock); //Restore to the original selected block
                }
                MacroInterface.LDMHelper.SelectWithoutActivating = false;
                _IgnoreJobSelection = false;
            }
        }
    }

    /// <summary>
    /// Called when the 'Live' button is pressed
    /// </summary>
    protected void OnButtonLiveClick(object sender, EventArgs e)
    {
        // Works as a toggle: in any state other than idle the button stops acquisition
        // asynchronously and returns.
        BRABETIX.EScanState eCurrentScanMode = (BRABETIX.EScanState)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Value;

        if (eCurrentScanMode != BRABETIX.EScanState.scIdle) // live
        {
            new HWServerConnection.Command_StopAcquiring().PostDo(); // stop asynchron - so the button is stopped to be pressed
            return;
        }
        if (m_bCanDoChangeJobForLiveScanning &&
              _ScanningTemplate.SelectedScanJobIsLiveImage)
        {
            UInt32 activatedExp = _ScanningTemplate.SelectedScanJobID;
        }
        // Starts live acquisition for the selected experiment tree element, and only when the scan
        // is idle.
        int nActiveElement = GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Value;

        HWServerConnection.Command_StartLiveAcquiring cmd = new HWServerConnection.Command_StartLiveAcquiring();
        cmd.CurrentDCObjectID = nActiveElement;
        cmd.DoNotLookForExperiment = false;
        cmd.DoIfScanIdle();
    }

    //helper for AF-Job -> Matrix-AF-Job, FocusDriveUseMode -> FocusDrives and Active Job Sync; 
    public void SyncMatrixLDMAFJobSelection()
    {
        // Nothing happens unless an autofocus job is set.
        if (Initialised && 0 != _ScanningTemplate.AutofocusJobID)
        {
            try
            {
                // make sure the right FocusMapZUseMode is seleceted
                if (0 == _ScanningTemplate.ZUseMode)
                {
                    // With a template Z use mode of 0 the drive is chosen again, which also passes
                    // the effective mode to the template.
                    UpdateFocusMapZDriveChanged();
                }

                //Before any switching the matrix autofocus should be re-assigned
                MacroInterface.LDMHelper.PrepareJobAsMatrixAFJob((uint)_ScanningTemplate.AutofocusJobID);
                // Before wizard step 4 only the autofocus job preparation above takes place.
                if (m_bCanDoChangeJobForLiveScanning)
                {
                    HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo binfo = MacroInterface.LDMHelper.GetSelectedBlock();

                    // A selected LDM block that can be scanned and is not an autofocus block is
                    // added to the template's job list when the template's job is a live image.
                    if ( !MacroInterface.LDMHelper.BlockIsAutoFocus(binfo) &&
                        MacroInterface.LDMHelper.BlockIsScanable(binfo) &&
                        _ScanningTemplate.SelectedScanJobIsLiveImage)
                    {
                        EJOBTYPE eJobType = MacroInterface.LDMHelper.GetMatrixJobType(binfo);
                        _ScanningTemplate.UpdateJobListInMatrixApp((int)binfo.BlockID.Value, binfo.Name.Value, eJobType);
                    }
                    else
                    {
                        // Otherwise LDM selects the template's live-image job if that block
                        // exists, and falls back to the autofocus job.
                        bool bSelJobID = true;
                        if (_ScanningTemplate.SelectedScanJobIsLiveImage)
                        {
                            HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo blockScanJob = MacroInterface.LDMHelper.GetBlockByID(_ScanningTemplate.SelectedScanJobID);
                            if (null != blockScanJob)
                            {
                                bSelJobID = false;
                                MacroInterface.LDMHelper.SelectBlock(blockScanJob);
                            }
                        }
                        if (bSelJobID)
                            MacroInterface.LDMHelper.SelectBlock(MacroInterface.LDMHelper.GetBlockByID((uint)_ScanningTemplate.AutofocusJobID));
                    }
                }
            }
            catch (Exception e)
            {
                SoftwarePatterns.DebugTracer dt = new SoftwarePatterns.DebugTracer();
                dt.Write(e);
                dt.Trace();
            }
        }
    }

    protected void OnAutofocusJobSelectionChanged(object sender, EventArgs e)
    {
        try
        {
            // Does nothing while a pattern loads, so the loaded pattern's IDs are not overwritten.
            if (Initialised && null != ComboBoxAFJob && !m_bIsLoadingLDMPattern)
            {
                ComboItem item = ComboBoxAFJob.SelectedItem as ComboItem;
                // Reacts only to a real ID change, so selecting the same item again does nothing.
                if (item != null && _ScanningTemplate.AutofocusJobID != (int)(uint)item.ID)
                {
                    _ScanningTemplate.AutofocusJobID = (int)(uint)item.ID;
                    // If LDM has another block selected, this block is prepared as the matrix
                    // autofocus job and selected. If it is already selected, the dependent
                    // controls are refreshed directly.
                    if (MacroInterface.LDMHelper.GetSelectedBlock().BlockID.Value != (uint)item.ID)
                    {
                        MacroInterface.LDMHelper.PrepareJobAsMatrixAFJob(MacroInterface.LDMHelper.GetBlockByID((uint)item.ID).BlockID.Value);
                        MacroInterface.LDMHelper.SelectBlock(MacroInterface.LDMHelper.GetBlockByID((uint)item.ID));
                    }
                    else
                    {
                        UpdateManualAdjustment();
                        UpdateTriggers();
                        UpdateScanRotation();
                        UpdateFocusRange();
                    }
                }
            }
        }
        catch (Exception ex)
        {
            SoftwarePatterns.DebugTracer dt = new SoftwarePatterns.DebugTracer();
            dt.Write(ex);
            dt.Trace();
        }
    }

    protected void OnTrackingJobSelectionChanged(object sender, EventArgs e)
    {
        if (Initialised && null != ComboBoxTrackingJob)
        {
            ComboItem item = ComboBoxTrackingJob.SelectedItem as ComboItem;
            if (item != null)
            {
                // The tracking job ID goes straight to the template and is written into the
                // Pattern element as TrackingBlockID.
                _ScanningTemplate.TrackingJobID = (int)(uint)item.ID;
            }
        }
    }

    protected void OnButtonAssignScanJobClick(object sender, EventArgs e)
    {
        if (Initialised && null != JobListBox)
        {
            ComboItem item = JobListBox.SelectedItem as ComboItem;
            if (item != null)
            {
                // The job is assigned to the template's currently selected fields under the item's
                // name and ID.
                _ScanningTemplate.AssignJobToSelectedFields("C\\Pattern.xyz", item.Name, (int)(uint)item.ID);
            }
            // The count label is refreshed even when nothing was assigned.
            _Monitor.ValueTotalCountOfFields = string.Format("{0} assigned / {1} total", _ScanningTemplate.TotalAssignedJobs.ToString(), _ScanningTemplate.TotalCountOfFields.ToString());
        }
    }

    public bool ValidateAFJobSelection(ComboBox combo)
    {
        // Only the AF combo is corrected: an empty combo sets the autofocus job to 0, and a combo
        // with items but no selection selects its first item. For any other combo this method only
        // reports whether something is selected.
        if (combo == ComboBoxAFJob)
        {
            if (combo.Items.Count == 0)
            {
                _ScanningTemplate.AutofocusJobID = 0;
            }
            if (combo.SelectedIndex == -1 && combo.Items.Count > 0)
            {
                combo.SelectedIndex = 0;
            }
        }
        return (combo.SelectedIndex != -1);
    }

    protected void OnTriggerInSelectionChanged(object sender, EventArgs e)
    {
        if (Initialised && null != ComboBoxTriggerIn)
        {
            ComboItem item = ComboBoxTriggerIn.SelectedItem as ComboItem;
            if (item != null)
            {
                // The raw trigger value stored in the item's ID goes to the template, which writes
                // it as TriggerIn when triggers are enabled.
                _ScanningTemplate.TriggerIN = (int)item.ID;
            }
        }
    }

    protected void OnTriggerOutSelectionChanged(object sender, EventArgs e)
    {
        if (Initialised && null != ComboBoxTriggerOut)
        {
            ComboItem item = ComboBoxTriggerOut.SelectedItem as ComboItem;
            if (item != null)
            {
                _ScanningTemplate.TriggerOUT = (int)item.ID;
            }
        }
    }

    /// <summary>
    /// Starts the autofocus map scan
    /// </summary>
    protected void OnButtonCreateFocusMapClick(object sender, EventArgs e)
    {
        StartAFMapScan();
    }

    protected void OnButtonTestAutofocusClick(object sender, EventArgs e)
    {
        if (Initialised && null != NumAFCountSlices && null != NumAFScanRange)
        {
            // Slice count and range come from the controls, with the range converted from
            // micrometres to metres: 50 becomes 0.00005.
            new HWServerConnection.Command_ATL_Block_StartMatrixScreenerTestAF()
            {
                CurrentDCObjectID = GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Value,
                ID = (uint)_ScanningTemplate.AutofocusJobID,
                nAFSliceCount = (int)NumAFCountSlices.Value,
                dblScanRange = (double)NumAFScanRange.Value * 1.0e-6
            }
            .Do();
        }
    }

    /// <summary>
    /// Creats an XML Textstring for <c>MatrixScreener</c> focus map related to static parameters of well jobs
    /// </summary>
    protected XmlDocument XMLFocusMap(bool bAddTimeDefinition, uint nCreatePattern)
    {
        // Returns null before initialisation. Otherwise it always returns a document, which may be
        // partial after a traced exception.
        if (!Initialised)
            return null;

        // Mosaic numbering restarts for each document.
        m_MosaicCounter = 0;

        EZUseMode zUseMode = (EZUseMode)_ScanningTemplate.ZUseMode;

        XmlDocument xmlResult = new XmlDocument();
        try
        {
            XmlElement xmePattern = xmlResult.CreateElement("Pattern");
            xmlResult.AppendChild (xmePattern);
            //update global loop variables
            xmePattern.SetAttribute("ZUseMode", ((int)zUseMode).ToString());
            // Loop count and interval are written as the template holds them; the pump times are
            // multiplied by 0.001 as in CreateXMLDocument.
            xmePattern.SetAttribute("LoopCount", _ScanningTemplate.ExperimentLoopCount.ToString());
            xmePattern.SetAttribute("IntervalTime", _ScanningTemplate.ExperimenTimeDistance.ToString());
            xmePattern.SetAttribute("PumpingTime", ((double)_ScanningTemplate.PumpTime * 0.001).ToString(DefaultCultureInfo));
            xmePattern.SetAttribute("WaitTimeAfterPumping", ((double)_ScanningTemplate.PumpDelay * 0.001).ToString(DefaultCultureInfo));
            xmePattern.SetAttribute("NoMosaicGeneration", _ScanningTemplate.IndividualSystemData.DoNotGenerateMosaicFilesAFterScan ? "1" : "0");
            xmePattern.SetAttribute("TrackingBlockID", _ScanningTemplate.TrackingJobID.ToString());

            //preprocessing matrix diplacement map for autofocus
            if (0 == nCreatePattern)
            {
                // Pattern mode 0 builds the autofocus map. AFMapOverWellBorder is 1 when the
                // pattern is WellsHome or WellsIndividual, and both branches then add one Matrix
                // element per well on slide 0.
                bool bOverWellMapping = _ScanningTemplate.AutoFocusPattern == AutoFocusPatternMethod.WellsHome || _ScanningTemplate.AutoFocusPattern == AutoFocusPatternMethod.WellsIndividual;
                xmePattern.SetAttribute("AFMapOverWellBorder", bOverWellMapping ? "1" : "0");
                if (bOverWellMapping)
                {
                    for (Int32 ix = 0; ix < _ScanningTemplate.CountOfWellsX; ix++)
                    {
                        for (Int32 jx = 0; jx < _ScanningTemplate.CountOfWellsY; jx++)
                        {
                            SetXMLMatrixWellInfo( xmlResult, xmePattern, ix, jx, nCreatePattern );
                        }
                    }
                }
                else
                {
                    // target position orientation
                    for (Int32 iy = 0; iy < _ScanningTemplate.CountOfWellsX; iy++)
                    {
                        for (Int32 jy = 0; jy < _ScanningTemplate.CountOfWellsY; jy++)
                        {
                            SetXMLMatrixWellInfo( xmlResult, xmePattern, iy, jy, nCreatePattern );
                        }
                    }
                }
            }

            //preprocessing scan map
            else
            {
                // Any other mode builds the scan map, with trigger attributes only when triggers
                // are enabled.
                if (_ScanningTemplate.EnableTrigger)
                {
                    xmePattern.SetAttribute("TriggerRepeateCount", _ScanningTemplate.TriggerRepeatCycles.ToString());
                    xmePattern.SetAttribute("TriggerOut", _ScanningTemplate.TriggerOUT.ToString());
                    xmePattern.SetAttribute("TriggerIn", _ScanningTemplate.TriggerIN.ToString());
                }
                // target position orientation
                for (Int32 ix = 0; ix < _ScanningTemplate.CountOfWellsX; ix++)
                {
                    for (Int32 jx = 0; jx < _ScanningTemplate.CountOfWellsY; jx++)
                    {
                        SetXMLMatrixWellInfo( xmlResult, xmePattern, ix, jx, nCreatePattern );
                    }
                }
            }
        }
        catch (Exception e)
        {
            SoftwarePatterns.DebugTracer dt = new SoftwarePatterns.DebugTracer();
            dt.Write(e);
            dt.Trace();
        }
        return xmlResult;
    }

    protected void SetXMLMatrixWellInfo( XmlDocument Doc, XmlElement xmePattern, int u, int v, uint nCreatePattern )
    {
        // Needs the slice count and range controls even in mode 1, where the template's values are
        // used instead.
        if ( Initialised && null != NumAFCountSlices && null != NumAFScanRange )
        {
            //update matrix focus data
            ScanWell scanWell = _ScanningTemplate.Matrix.Well[0][u][v];

            XmlElement xmeMatrix = Doc.CreateElement("Matrix");
            xmePattern.AppendChild (xmeMatrix);

            // for CAM and Template etc.
            xmeMatrix.SetAttribute("AFBlockID", _ScanningTemplate.AutofocusJobID.ToString());
            // Mode 1 uses the template's drift settings and other modes use the controls. The
            // range is converted from micrometres to metres, so 50 is written as "5E-05".
            xmeMatrix.SetAttribute("AFSliceCount", nCreatePattern == 1 ? _ScanningTemplate.DriftSliceCount.ToString () : ((uint)NumAFCountSlices.Value).ToString());
            xmeMatrix.SetAttribute("AFScanRange", ((nCreatePattern == 1 ? _ScanningTemplate.DriftScanRange : (double)NumAFScanRange.Value) * 1.0e-6).ToString(DefaultCultureInfo));
            // A repeat interval of 0 or less is raised to 1 and written back into the template.
            if (0 >= _ScanningTemplate.DriftRepeatInterval)
            {
                _ScanningTemplate.DriftRepeatInterval = 1;
            }
            xmeMatrix.SetAttribute("AFRepeatInterval", ((UInt32)_ScanningTemplate.DriftRepeatInterval).ToString());
            xmeMatrix.SetAttribute("PumpRepeatInterval", ((UInt32)_ScanningTemplate.PumpRepeatInterval).ToString());
            xmeMatrix.SetAttribute("TrackRepeatInterval", ((UInt32)_ScanningTemplate.TrackRepeatInterval).ToString());
            // The offset is sent in metres when enabled, so 2.5 becomes "2.5E-06"; when disabled
            // it is 0.
            xmeMatrix.SetAttribute("AF_dz_Offset", ((_ScanningTemplate.EnableAutoFocusDZOffset ? _ScanningTemplate.AutoFocusDzOffset : 0.0) * 1.0e-6).ToString(DefaultCultureInfo));
            //update data for setting the matrix field list of MatrixScreener

            // Used for calibration movies in the CAM
            xmeMatrix.SetAttribute("FieldCountX", scanWell.XCountOfFields.ToString());
            xmeMatrix.SetAttribute("FieldCountY", scanWell.YCountOfFields.ToString());
            xmeMatrix.SetAttribute("WellIndexX", u.ToString());     // related to slide
            xmeMatrix.SetAttribute("WellIndexY", v.ToString());     // related to slide

            // MatrixData walks through the well's fields, and NextElement returns null after the
            // last one.
            MatrixData mxdata = new MatrixData( _ScanningTemplate, IsMosaicApp == false );
            mxdata.CountOfScanFieldsX = scanWell.XCountOfFields;
            mxdata.CountOfScanFieldsY = scanWell.YCountOfFields;
            ScanField field = mxdata.NextElement(u, v);
            // One count per well: in the mosaic application the first well gets 1 and the second
            // gets 2; otherwise every field gets -1.
            m_MosaicCounter++;
            Int32 nMosaicCount = IsMosaicApp ? m_MosaicCounter : -1;
            // The first field is written before the null test, so each well must contain at least
            // one field.
            do
            {
                SetXMLFieldInfo( Doc, xmeMatrix, field, nCreatePattern, nMosaicCount );
                field = mxdata.NextElement(u, v);
            }
            while ( null != field );
        }
    }

    /// <summary>
    /// Adds field information corresponding to the current jobs and properties to the given attributes' collection of the given xml node
    /// </summary>
    /// <param name="Doc">The document the node belongs to and that is used to create new nodes</param>
    /// <param name="xmeMatrix">Node where the new node will be appended as a child</param>
    /// <param name="scanField">The current scan field</param>
    /// <param name="nCreatePattern"></param>
    protected void SetXMLFieldInfo(XmlDocument Doc, XmlElement xmeMatrix, ScanField scanField, uint nCreatePattern, int nMosaic)
    {
        SetXMLFieldInfo( Doc, xmeMatrix, scanField, nCreatePattern, nMosaic, null );
    }

    /// <summary>
    /// Adds field information corresponding to the current jobs and properties to the given attributes' collection of the given xml node
    /// </summary>
    /// <param name="Doc">The document the node belongs to and that is used to create new nodes</param>
    /// <param name="xmeMatrix">Node where the new node will be appended as a child</param>
    /// <param name="scanField">The current scan field</param>
    /// <param name="nCreatePattern"></param>
    protected void SetXMLFieldInfo(XmlDocument Doc, XmlElement xmeMatrix, ScanField scanField, uint nCreatePattern, int nMosaic, CAMAddToListObject CamListObject)
    {
        // Fields are written only once the page is initialised and the drift checkbox is assigned.
        if ( Initialised && null != EnableDriftCompensation )
        {
            // A field with a job is always written, every field is written for CAM, and a field
            // without a job is written only in pattern mode 0.
            if (0 != scanField.JobId ||                 // yes - accept all fields with assigned jobs
                null != CamListObject ||                // yes - CAM stuff - we need the fields without jobs and infos
                0 == scanField.JobId && 0 == nCreatePattern ) // only accept unassigned fields for movies - wells in IFWs
            {
                XmlElement xmeField = Doc.CreateElement("Field");
                // Coordinates are written with the en-US culture, so the decimal separator is
                // always '.'.
                xmeField.SetAttribute("XPos", scanField.FieldXCoordinate.ToString(DefaultCultureInfo));
                xmeField.SetAttribute("YPos", scanField.FieldYCoordinate.ToString(DefaultCultureInfo));
                xmeField.SetAttribute("ZPos", scanField.FieldZCoordinate.ToString(DefaultCultureInfo));
                
                bool bFieldEnabled = scanField.Enabled;
                // In mode 0 a field without a job is written as disabled.
                if ( 0== scanField.JobId && 0 == nCreatePattern ) // only accept non-disabled fields for movies but let disabled pass for wells which should execute autofocus!
                    bFieldEnabled = false;
                xmeField.SetAttribute("IsEnabled", bFieldEnabled ? "1" : "0");
                // Indices change from 1-based to 0-based with no clamp here: FieldX 1 gives "0"
                // and FieldX 0 gives "-1".
                xmeField.SetAttribute("IndexX", (scanField.FieldX - 1).ToString());
                xmeField.SetAttribute("IndexY", (scanField.FieldY - 1).ToString());
                xmeField.SetAttribute("Slide", (scanField.SlideNo - 1).ToString());
                // Rotation override is set only in the multi-job application.
                xmeField.SetAttribute("OverwriteBlockRotation", _ScanningTemplate.ApplicationType == EAPPLICATIONTYPE.Application_MultiJob ? "1" : "0");
                xmeField.SetAttribute("RotationAngle", scanField.FieldRotation.ToString(DefaultCultureInfo));

                if (null != CamListObject)
                {
                    // Only the local copy changes; the flag branch below is chosen anyway because
                    // a CAM object is present.
                    nCreatePattern = 0;
                    try
                    {
                        // If no block has the experiment's name, reading its ID throws and the
                        // error is traced. The field then has no CAMBlockID but is still appended.
                        // The offsets use the current culture.
                        HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo iBlock = MacroInterface.LDMHelper.GetBlockByName(CamListObject.Experiment);
                        xmeField.SetAttribute("WellIndexX", (scanField.WellX - 1).ToString());     // related to slide
                        xmeField.SetAttribute("WellIndexY", (scanField.WellY - 1).ToString());     // related to slide
                        xmeField.SetAttribute("OffsetX", CamListObject.DXPos.ToString());
                        xmeField.SetAttribute("OffsetY", CamListObject.DYPos.ToString());
                        xmeField.SetAttribute("CAMBlockID", iBlock.BlockID.Value.ToString());
                    }
                    catch (Exception E)
                    {
                        SoftwarePatterns.DebugTracer dt = new SoftwarePatterns.DebugTracer();
                        dt.Write(E);
                        dt.Trace();
                    }
                }
                
                // In mode 1 or for CAM, the autofocus, tracking and pumping flags follow each
                // field's role and the matching checkbox or template switch. Otherwise only
                // IsAFPos is set, taken from the field's indicator.
                if (nCreatePattern == 1 || null != CamListObject)
                {
                    if (scanField.IsDriftCompensationField)
                    {
                        xmeField.SetAttribute("IsAFPos", EnableDriftCompensation.Checked ? "1" : "0");
                    }
                    else
                    {
                        xmeField.SetAttribute("IsAFPos", "0");
                    }
                    if (scanField.IsTrackingField)
                    {
                        xmeField.SetAttribute("IsTrackingField", EnableTracking.Checked ? "1" : "0");
                    }
                    else
                    {
                        xmeField.SetAttribute("IsTrackingField", "0");
                    }
                    if (scanField.IsPumpScanField)
                    {
                        xmeField.SetAttribute("IsPumpingField", _ScanningTemplate.EnablePump ? "1" : "0");
                    }
                    else
                    {
                        xmeField.SetAttribute("IsPumpingField", "0");
                    }
                }
                else
                {
                    xmeField.SetAttribute("IsAFPos", scanField.Indicator == ScanFieldIndicator.Autofocus ? "1" : "0");
                }

                // BlockID is 0 for fields that have no job.
                xmeField.SetAttribute("MosaicMembership", nMosaic.ToString());
                xmeField.SetAttribute("BlockID", scanField.JobId.ToString());

                xmeMatrix.AppendChild (xmeField);
            }
        }
    }

    public void Close()
    {
        // The template's close call is made only while the page is initialised.
        if (Initialised)
        {
            _ScanningTemplate.LASAFMatrixApplicationClose();
        }
    }

    #endregion

    #endregion

    #endregion
}
