/*
 * A Windows Forms panel for marking stage positions and moving back to them: it shows the stage X,
 * Y and Z position, a combo of named marked positions, a zoomable map of the stage and optionally
 * an AFC offset field. All real state lives in server and GUI subject nodes. Each user action
 * writes a node and then calls m_Observer.Update(). OnUpdateObserver reacts to the registered
 * entries that changed and copies them back into the controls. The nested PositionScaler holds the
 * device ranges, the active unit factor, the zoom factor and the visible window, and every method
 * shares it. Several methods switch its unit for a moment and must restore it afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using System.Resources;
using System.ComponentModel;
using System.Globalization;
using SoftwarePatterns;
using GUISubject;
using GUISubject.ParameterSafes;
using HWServerConnection;
using BRABETIX;
using VelmeTro.GUI;
using VelmeTro.SubControls;
using VelmeTro.General;

namespace LASLife.Modules {
    /// <summary>
    /// The panel keeps almost no position data of its own: positions, names, the selection and the
    /// Z-stack flags are read from ServerStateNode_Root on demand. Local fields hold only layout
    /// objects, timers, zoom bookkeeping and a few cached flags read at start-up or on
    /// notification.
    /// </summary>
    public class ModuleStageMarkandFind : LMSControlPanel {
        /// <summary>
        /// Created in the constructor and registered on every entry that OnUpdateObserver tests
        /// with HasEntryChanged. Each Set on a server node in this class is followed by Update() on
        /// this observer. It is disposed and nulled in Dispose.
        /// </summary>
        private IObserver m_Observer = null;
        protected VelmeTro.GUI.LMSLabel m_LabelXPos;
        protected VelmeTro.GUI.LMSLabel m_LabelYPos;
        protected VelmeTro.GUI.LMSLabel m_LabelZPos;
        protected VelmeTro.GUI.LMSLabel m_LabelPSDOffset;
        protected VelmeTro.GUI.RALVONOTextBox m_TBXPos;
        protected VelmeTro.GUI.RALVONOTextBox m_TBYPos;
        protected VelmeTro.GUI.RALVONOTextBox m_TBZPos;
        protected VelmeTro.GUI.RALVONOTextBox m_TBPSDOffset;
        protected VelmeTro.GUI.LMSLabel m_LabelXPosUnit;
        protected VelmeTro.GUI.LMSLabel m_LabelYPosUnit;
        protected VelmeTro.GUI.LMSLabel m_LabelZPosUnit;
        protected VelmeTro.GUI.LMSLabel m_LabelSameStack;
        protected VelmeTro.GUI.LMSComboBox m_ComboPositions;
        protected VelmeTro.GUI.LMSCheckBox m_CheckBoxSameStack;
        private LMSToolBar m_ToolBarMF1 = null;
        private LMSToolBar m_ToolBarMF2 = null;
        protected VelmeTro.GUI.LMSButton m_ButtonZStack;
        private LASLife.Controls.StageControl m_StageControl = null;
        /// <summary>
        /// Shared by the map, the text boxes and the zoom code. Its UnitScaler field changes
        /// whenever SetUnit is called, so any code that reads UnitScaler between a SetUnit call and
        /// the restore of the saved unit sees that temporary unit.
        /// </summary>
        private PositionScaler m_posScaler = null;
        /// <summary>
        /// timerStage delays committing a drag on the map by DelayValue ms. timerStageTextField
        /// delays the zoom check and refresh after a typed coordinate. timerZoom closes a burst of
        /// mouse wheel notches and turns their count into a zoom step size.
        /// </summary>
        private Timer timerStage;
        private Timer timerStageTextField;
        private Timer timerZoom;
        /// <summary>
        /// Counts wheel notches since the current timerZoom burst started. Zero means no burst is
        /// running, so the next notch starts the timer.
        /// </summary>
        private int nWheelSpeed;
        private bool m_bCanDoZWide = false;
        /// <summary>
        /// Set only in InitControls, and true only when the current data source is the camera.
        /// Together with m_bCanDoZWide it selects ZWidePosition as the Z value, and it blocks typed
        /// Z input in m_TBZPos_TextSubmitted.
        /// </summary>
        private bool m_bWidefield = false;
        /// <summary>
        /// Counts PosDevX/PosDevY change notifications so that CheckZoom runs only on every fourth
        /// one. timerStage_Tick and timerStageTextField_Tick reset it to zero.
        /// </summary>
        private int m_PosUpdateCounter = 0;
        /// <summary>
        /// Index sent by ReplacePosition. It is updated only in OnUpdateObserver when the server
        /// reports a new SelectedPosition and the combo has a selection, not directly when the
        /// combo changes.
        /// </summary>
        private int m_nCurrentReplacePos = 0;
        protected StageSubjectNode m_STAGESubject;
        protected Bitmap m_Bitmap_Chain = null;
        protected bool m_bFocusStabilizerSupported = false;
        private ToolTip m_ToolTip = new ToolTip();
        /// <summary>
        /// Delay in milliseconds for both stage timers. It starts at 800 and is overwritten from
        /// m_STAGESubject.Config in InitControls and whenever that entry changes.
        /// </summary>
        private int DelayValue = 800;
        private ScanDependentEnabler m_EnablerXPos;
        private ScanDependentEnabler m_EnablerYPos;
        private ScanDependentEnabler m_EnablerZPos;
        private ScanDependentEnabler m_EnablerSameStack;
        private ScanDependentEnabler m_EnablerZStack;
        private ScanDependentEnabler m_EnablerMore;
        private ScanDependentEnabler m_EnablerClearPos;
        private ScanDependentEnabler m_EnablerClearAll;
        private ScanDependentEnabler m_EnablerLoad;
        private ScanDependentEnabler m_EnablerSave;
        /// <summary>
        /// These two buttons are fields because their Enabled state and tooltips change after
        /// construction. Their Name values, set in CreateToolBarMF, are what CreatePositionList
        /// looks for.
        /// </summary>
        private ToolBarBtn btnReplacePos = new ToolBarBtn();
        private ToolBarBtn btnClearPos = new ToolBarBtn();

        /// <summary>
        /// The order of the calls matters. The toolbars must exist before the stage control and the
        /// text boxes, which are placed relative to their edges. InitControls needs m_StageControl
        /// for mirroring and m_ButtonZStack for UpdateZStackButton. UpdatePositionControls and
        /// CreatePositionList need every control already built.
        /// </summary>
        public ModuleStageMarkandFind() {
            this.LinkHelp("DLG_acquire_mark_and_find.html");
            m_Observer = SubjectManager.CreateObserver("ModuleStageMarkandFind");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateObserver);
            m_Observer.Register(GUISubject.GUISubjectNode.Instance.MarkAndFindState);
            m_Observer.Register(GUISubject.GUISubjectNode.Instance.XaxesFlipState);
            m_Observer.Register(GUISubject.GUISubjectNode.Instance.YaxesFlipState);
            m_Observer.Register(GUISubject.GUISubjectNode.Instance.UnidirectionalState);

            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Stage.PointListSize);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevX);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevY);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevZ);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Stage.PositionUnit);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Stage.SameZStack);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Stage.SavePointsToFile);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Stage.SeparateCycleTime);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Stage.Speed);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Stage.TimeOut);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Stage.JoystickState);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Stage.LoadPointsfromFile);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Stage.MarkPosition);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Stage.ReplacePosition);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Stage.ApplyZStack);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Stage.StackDefinitionMode);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ZPosition);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ZPositionMin);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ZPositionMax);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ZPositionMode);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Stage.SelectedPosition);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevMaxList);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevMinList);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Stage.PositionNameList);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Stage.PositionName);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ImageSizeInfo.ImageSizeX);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ImageSizeInfo.ImageSizeY);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ZWidePosition);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ZWidePositionUnit);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.CanDoZWide);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseActive);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.CurrentOffset);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Stage.TileScan.IsAF6000LX);
            m_STAGESubject = GUISubject.StageSubjectNode.Instance;
            m_Observer.Register(m_STAGESubject.Config);
            // Read once, before CreateControls, because it decides whether the AFC row is shown,
            // how tall the panel is, and whether later offset updates write any text at all.
            m_bFocusStabilizerSupported = HWServerConnection.ServerStateNode_Root.Instance.Microscope.IsAFCSupported.Value;
            CreateToolBarMF();
            CreateStageControl();
            CreateControls();
            InitControls();
            UpdatePositionControls();
            CreatePositionList();
        }

        /// <summary>
        /// The null check plus the reset to null means the observer is disposed at most once, even
        /// if Dispose(true) runs again.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && m_Observer != null) {
                m_Observer.Dispose();
                m_Observer = null;
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The central notification handler. It first syncs the mark-and-find mode and the
        /// mirroring, then, only while the stage is available and the GUI mark-and-find state is
        /// on, handles each changed entry in turn. The order of the blocks matters: the point list
        /// is rebuilt before the selection is applied, and the Z-stack button is updated after the
        /// same-stack checkbox.
        /// </summary>
        private void OnUpdateObserver(object sender, EventArgs e) {

            // Read on every notification, so stage availability is checked live rather than
            // cached.
            bool bCanDoStage = ((bool)HWServerConnection.ServerStateNode_Root.Instance.Stage.CanDoStage.Get());

            // Captured before the mode-sync block below, so the later gate uses the GUI state as
            // it stood on entry, not the server UseMode written in between.
            bool bMarkAndFind = (bool) GUISubject.GUISubjectNode.Instance.MarkAndFindState.Get();

            // Runs only when the GUI toggle itself changed. It reapplies the axis flips to both
            // the map and the scaler before the use mode is decided.
            if( bCanDoStage && m_Observer.HasEntryChanged( GUISubject.GUISubjectNode.Instance.MarkAndFindState))
            {
                bool bMarkAndFindState = (bool) GUISubject.GUISubjectNode.Instance.MarkAndFindState.Get();
                bool bBioMapping       = (bool)GUISubject.GUISubjectNode.Instance.BioMappingState.Get();
                EStageUseMode StageUseMode = (EStageUseMode)HWServerConnection.ServerStateNode_Root.Instance.Stage.UseMode.Get();
                bool bMirrorX        = (bool) GUISubject.GUISubjectNode.Instance.XaxesFlipState.Get();
                bool bMirrorY        = (bool) GUISubject.GUISubjectNode.Instance.YaxesFlipState.Get();
                m_StageControl.CanDoMirror = ((bMirrorX || bMirrorY) ? true : false);
                m_StageControl.IsMirrorX   = bMirrorX;
                m_StageControl.IsMirrorY   = bMirrorY;
                m_StageControl.SetDashStyle = false;
                m_StageControl.EnableLabelling = true;
                m_posScaler.SetFlipXaxes( bMirrorX);
                m_posScaler.SetFlipYaxes( bMirrorY);
                // Writes UseMode only when the GUI state and the server mode disagree. For
                // example, GUI on and server E_STANDARD_USE gives true != false, so
                // E_MARK_AND_FIND_USE is written. GUI off and server standard gives false !=
                // false, so nothing is written.
                if( bMarkAndFindState != (StageUseMode == EStageUseMode.E_MARK_AND_FIND_USE))
                {
                    HWServerConnection.ServerStateNode_Root.Instance.Stage.UseMode.Set( bMarkAndFindState ? (int)EStageUseMode.E_MARK_AND_FIND_USE : (int)EStageUseMode.E_STANDARD_USE);
                    // Update follows the Set, as after every server write in this class. On
                    // entering mark-and-find, the map image size and all position fields are
                    // refreshed at once.
                    m_Observer.Update();

                    if( bMarkAndFindState)
                    {
                        m_StageControl.ImageSizeX = (float)m_posScaler.PropImageSizeX;
                        m_StageControl.ImageSizeY = (float) m_posScaler.PropImageSizeY;
                        UpdatePositionControls();
                    }
                }
              	// Runs on every change of the toggle while the stage is available, even when the
              	// use mode already matched. This brings the current position back into the visible
              	// window.
              	CheckZoom();
            }
            // Handled outside the stage and mark-and-find gates, so flips reach the map and the
            // scaler even while the stage is unavailable.
            if( m_Observer.HasEntryChanged(GUISubject.GUISubjectNode.Instance.XaxesFlipState) || m_Observer.HasEntryChanged(GUISubject.GUISubjectNode.Instance.YaxesFlipState))
            {
                bool bMirrorX = (bool)GUISubject.GUISubjectNode.Instance.XaxesFlipState.Get();
                bool bMirrorY = (bool)GUISubject.GUISubjectNode.Instance.YaxesFlipState.Get();
                m_StageControl.CanDoMirror = ((bMirrorX || bMirrorY) ? true : false);
                m_StageControl.IsMirrorX   = bMirrorX;
                m_StageControl.IsMirrorY   = bMirrorY;
                m_posScaler.SetFlipXaxes( bMirrorX);
                m_posScaler.SetFlipYaxes( bMirrorY);

            }
            // Everything below needs both an available stage and an active mark-and-find state.
            // While either is false, the changed entries are not acted on here.
            if( bCanDoStage)
            {
                if( bMarkAndFind)
                {
                    if( m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Stage.PointListSize))
                    {
                        CreatePositionList();
                    }
                    // This block runs only when the selected position changed.
                    if( m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Stage.SelectedPosition))
                    {
                        int nSelectedIndex = (int)HWServerConnection.ServerStateNode_Root.Instance.Stage.SelectedPosition.Get();

                        // The combo follows the server only for a valid index that differs from
                        // its own. If the combo then raises SelectedIndexChanged, SelectPosition
                        // finds the server already at that index and writes nothing back.
                        if( nSelectedIndex >= 0 && m_ComboPositions.Items.Count > 0 && nSelectedIndex != m_ComboPositions.SelectedIndex)
                        {
                            m_ComboPositions.SelectedIndex = nSelectedIndex;
                        }
                        if( m_ComboPositions.SelectedIndex >= 0)
                        {
                            // With a selection, Replace is allowed only when no scan is running
                            // and no series pause is active. The map's point list and the index
                            // used by ReplacePosition are refreshed from the server.
                            EScanState ScanState = (EScanState)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Get();
                            bool bInScan = (ScanState != EScanState.eScanIdle);
                            bool bInSeriesPause = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseActive.Get();
                            btnReplacePos.Enabled = !(bInSeriesPause || bInScan);

                            m_StageControl.PositionList = GetPositionList();
                            m_nCurrentReplacePos = m_ComboPositions.SelectedIndex;
                            m_ButtonZStack.Enabled = !bInScan;
                            m_CheckBoxSameStack.Enabled = !bInScan;
                        }
                        else
                        {
                            btnReplacePos.Enabled = false;
                        }

                        UpdateToolTiptext();
                    }

                    if( m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Stage.LoadPointsfromFile))
                    {
                        CreatePositionList();		
                    }
                    // Example with the counter at 0: the first three X/Y changes raise it to 1, 2
                    // and 3 without a zoom check. The fourth makes it 4, which is above 3, so
                    // CheckZoom runs and the counter returns to 0. When CheckZoom has zoomed out,
                    // the refresh of the position fields is skipped for that notification.
                    if( m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevX) 
                        || m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevY))
                    {
                        bool bAutoZoomChange = false;
                        ++m_PosUpdateCounter;
                        if( m_PosUpdateCounter > 3)
                        {
                            bAutoZoomChange = CheckZoom();
                            m_PosUpdateCounter = 0;
                        }
                        if( bAutoZoomChange == false)
                        {
                            UpdatePositionControls();
                        }

                    }
                    if( m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevZ))
                    {
                        UpdatePositionControls();
                    }
                    if( m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ZPosition))
                    {
                        UpdatePositionControls();
                    }
                    if( m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.CanDoZWide))
                    {
                        m_bCanDoZWide = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.CanDoZWide.Get();
                    }

                    if( m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ZWidePosition))
                    {
                        UpdatePositionControls();
                    }
                    // New device limits require the scaler to reread its ranges and units before
                    // the map's stage range and visible window are recomputed in InitStageControl.
                    if( m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevMaxList)
                        || m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevMinList))
                    {
                        m_posScaler.InitUnitScaler();
                        InitStageControl();
                    }
                    if( m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ZPositionMin)
                        || m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ZPositionMax)
                        || m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ZPositionMode))
                    {
                        UpdateScaler();
                    }
                    // A changed Config value takes effect from the next drag or typed coordinate,
                    // because both timers read DelayValue only when they are started.
                    if( m_Observer.HasEntryChanged(m_STAGESubject.Config))
                    {
                        DelayValue = (int)m_STAGESubject.Config.Get();
                    }
                    // The scaler is updated first because the map sizes are read back through its
                    // PropImageSizeX/PropImageSizeY getters. Both sizes are pushed again, even
                    // when only one of them changed.
                    if( m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ImageSizeInfo.ImageSizeX))
                    {
                        m_posScaler.PropImageSizeX = (double)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ImageSizeInfo.ImageSizeX.Get();
                        m_posScaler.PropUnitImageSizeX = (string)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ImageSizeInfo.UnitImageSizeX.Get();
                        m_StageControl.ImageSizeX = (float)m_posScaler.PropImageSizeX;
                        m_StageControl.ImageSizeY = (float)m_posScaler.PropImageSizeY;
                    }
                    if( m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ImageSizeInfo.ImageSizeY))
                    {
                        m_posScaler.PropImageSizeY = (double)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ImageSizeInfo.ImageSizeY.Get();
                        m_posScaler.PropUnitImageSizeY = (string)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ImageSizeInfo.UnitImageSizeY.Get();
                        m_StageControl.ImageSizeX = (float)m_posScaler.PropImageSizeX;
                        m_StageControl.ImageSizeY = (float)m_posScaler.PropImageSizeY;

                    }
                    // Shared reaction to scan start, scan stop and series pause. In a paused
                    // series the combo stays usable even though the scan state is not idle.
                    if( m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState)
                            || m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseActive))
                    {
                        EScanState ScanState = (EScanState)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Get();
                        bool bInScan = (ScanState != EScanState.eScanIdle);
                        // The combo is enabled when idle or paused. Replace is disabled during a
                        // scan, during a pause or without a selection. The map, the Z-stack button
                        // and the checkbox are disabled during a scan.
                        m_ComboPositions.Enabled = !bInScan
                            || HWServerConnection.ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseActive.Value;
                        bool bInSeriesPause = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseActive.Get();
                        btnReplacePos.Enabled = !(bInSeriesPause || bInScan || m_ComboPositions.SelectedIndex < 0);
                        m_StageControl.Enabled = !bInScan;
                        m_ButtonZStack.Enabled = !bInScan;
                        m_CheckBoxSameStack.Enabled = !bInScan;
                    }
                    if( m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Stage.PositionNameList))
                        CreatePositionNameList();
                    // The null check covers notifications that arrive before CreateControls has
                    // built the checkbox. The button is refreshed because its visibility depends
                    // on the same flag.
                    if( m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Stage.SameZStack))
                    {
                        if( m_CheckBoxSameStack != null)
                        {
                            m_CheckBoxSameStack.Checked = (bool)HWServerConnection.ServerStateNode_Root.Instance.Stage.SameZStack.Get();
                        }
                        UpdateZStackButton();
                    }
                    if( m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Stage.StackDefinitionMode))
                    {
                        UpdateZStackButton();
                        UpdateToolTiptext();
                    }
                    if(m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.CurrentOffset))
                    {
                        UpdateCurrentPSDOffsetValue();
                    }
                }
            }
        }
        /// <summary>
        /// The map works in micrometres, as UpdatePositionControls sets it. Switching the scaler to
        /// "mm" makes UnitScaler 1000, so 12345.6 µm becomes 12.3456 and is shown as 12.346. The
        /// previous unit is restored afterwards.
        /// </summary>
        private void m_StageControl_PositionChanged(object sender, EventArgs e)
        {
            PointF pos               = m_StageControl.Position;
            string sUnit             = m_posScaler.GetUnit();
            m_posScaler.SetUnit( "mm");
            double dXPos             = pos.X / m_posScaler.UnitScaler;
            double dYPos             = pos.Y / m_posScaler.UnitScaler;
            m_TBXPos.Text = System.Convert.ToString(Math.Round(dXPos,3));
            m_TBYPos.Text = System.Convert.ToString(Math.Round(dYPos,3));
            m_posScaler.SetUnit( sUnit);
        }
        /// <summary>
        /// The drag is not sent to the server here. timerStage commits it after DelayValue ms, and
        /// timerStage_Tick writes the final map position.
        /// </summary>
        private void m_StageControl_FinishedMove(object sender, EventArgs e)
        {
            try
            {
                timerStage.Interval = (int)DelayValue;
                timerStage.Start();
            }
            catch( Exception exep )
            {
                DebugSystem.Trace(exep.ToString());
                Console.WriteLine( "Exception :" + exep.Message );
            }
        }
        /// <summary>
        /// Only non-negative indices select a position. After handling, the index on the shared
        /// args object is set back to -1.
        /// </summary>
        private void m_StageControl_PosIndexChanged(object source, LASLife.Controls.StageControl.PositionChangedFlagArgs e)
        {
            if( e.PosIndex >= 0)
            {
                try
                {
                    SelectPosition( e.PosIndex);
                }
                catch( Exception exep )
                {
                    DebugSystem.Trace(exep.ToString());
                    Console.WriteLine( "Exception :" + exep.Message );
                }
                e.PosIndex = -1;
            }
        }
        /// <summary>
        /// Draws a grey separator 3 px below the last row of the position block (the AFC row when
        /// supported, otherwise the Z row), inset 10 px from both sides.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint (e);
            Graphics  g = e.Graphics;
            int nBottom = 0;
            if( m_bFocusStabilizerSupported)
            {
                nBottom = m_LabelPSDOffset.Bottom;
            }
            else
            {
                nBottom = m_LabelZPos.Bottom;
            }
            Pen pen = new Pen(LMSColor.DustyGray);
            g.DrawLine( pen, ClientRectangle.Left+ 10, nBottom + 3, ClientRectangle.Right - 10, nBottom + 3);
        }
        /// <summary>
        /// Stores the folder of the chosen file for the next dialog. It assumes a path containing a
        /// directory separator (a backslash on Windows), which file dialogs always return.
        /// </summary>
        private void PersistDirectory(string sFileName)
        {
            // When the name contains no separator, LastIndexOf returns -1 and Substring throws. In
            // LoadFile and SaveFile that exception is caught before any server write.
            ParameterSafe_UserSettings.Instance.MarkAndFindDirectory = sFileName.Substring(0, sFileName.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
        }

        /// <summary>
        /// The file itself is not read here. The server receives the path through FileNamePoints
        /// and is then triggered by LoadPointsfromFile. The stream opened by the dialog is closed
        /// after both writes.
        /// </summary>
        protected void LoadFile() 
        {
            Stream myStream;
            OpenFileDialog openFileDlg = new OpenFileDialog();
            openFileDlg.InitialDirectory = ParameterSafe_UserSettings.Instance.MarkAndFindDirectory;
            openFileDlg.Filter = "Mark And Find files(*.maf & *.xml)|*.maf;*.xml";
            openFileDlg.FilterIndex =1 ;
            openFileDlg.RestoreDirectory = true;
            if(openFileDlg.ShowDialog()==DialogResult.OK)
            {
                myStream = openFileDlg.OpenFile();
                if(myStream != null)
                {
                    try
                    {
                        PersistDirectory(openFileDlg.FileName);
                        HWServerConnection.ServerStateNode_Root.Instance.Stage.FileNamePoints.Set(openFileDlg.FileName);
                        m_Observer.Update();
                        // The path must be set before the load trigger, so the server has the file
                        // name when LoadPointsfromFile becomes true. The combo is rebuilt when the
                        // LoadPointsfromFile change comes back through OnUpdateObserver.
                        HWServerConnection.ServerStateNode_Root.Instance.Stage.LoadPointsfromFile.Set( true);
                        m_Observer.Update();
                    }
                    catch( Exception exep )
                    {
                        DebugSystem.Trace(exep.ToString());
                        Console.WriteLine( "Exception :" + exep.Message );
                    }
                    myStream.Close();
                }
            }
        }
        /// <summary>
        /// The dialog proposes the last used Mark and Find folder, asks before overwriting, and
        /// only offers the .maf extension.
        /// </summary>
        protected void SaveFile() 
        {
            Stream myStream;
            SaveFileDialog saveFileDlg = new SaveFileDialog();
            saveFileDlg.InitialDirectory = ParameterSafe_UserSettings.Instance.MarkAndFindDirectory;
            saveFileDlg.Filter = "Mark And Find files(*.maf)|*.maf;";
            saveFileDlg.FilterIndex =1 ;
            saveFileDlg.RestoreDirectory = true;
            saveFileDlg.AddExtension = true;
            saveFileDlg.CheckPathExists = true;
            saveFileDlg.OverwritePrompt = true;
            saveFileDlg.ValidateNames = true; 
        
            if(saveFileDlg.ShowDialog()==DialogResult.OK)
            {
                // SaveFileDialog.OpenFile creates or truncates the chosen file. The stream is
                // closed before the server is asked to save, so this panel no longer holds the
                // file open when the server writes it.
                myStream = saveFileDlg.OpenFile();
                if(myStream != null)
                {
                    try
                    {
                        if( saveFileDlg.FileName != "")
                        {
                            PersistDirectory(saveFileDlg.FileName);
                            myStream.Close();
                            HWServerConnection.ServerStateNode_Root.Instance.Stage.FileNamePoints.Set(saveFileDlg.FileName);
                            m_Observer.Update();
                            HWServerConnection.ServerStateNode_Root.Instance.Stage.SavePointsToFile.Set( true);
                            m_Observer.Update();
                        }
                    }
                    catch( Exception exep )
                    {
                        DebugSystem.Trace(exep.ToString());
                        Console.WriteLine( "Exception :" + exep.Message );
                    }
                }
            }
        }
        /// <summary>
        /// Only raises the server's ClearAllPoints trigger. The combo and the map are rebuilt when
        /// the point list size change arrives in OnUpdateObserver.
        /// </summary>
        protected void ClearAllPoints()
        {
            try
            {
                HWServerConnection.ServerStateNode_Root.Instance.Stage.ClearAllPoints.Set(true);
                m_Observer.Update();
            }
            catch( Exception exep )
            {
                DebugSystem.Trace(exep.ToString());
                Console.WriteLine( "Exception :" + exep.Message );
            }
        }
        /// <summary>
        /// Removes the combo's selected entry, but only when an index is selected and the combo
        /// shows some text. The server deletes the point, and the list is rebuilt from the
        /// PointListSize notification.
        /// </summary>
        protected void ClearPoint()
        {
            try
            {
                if( m_ComboPositions.SelectedIndex >= 0 && m_ComboPositions.Text.Length > 0)
                {
                    HWServerConnection.ServerStateNode_Root.Instance.Stage.ClearPoint.Set((int)m_ComboPositions.SelectedIndex);
                    m_Observer.Update();
                }
                else
                {
                    int nIndex = m_StageControl.IndexSelectedPos;
                }
            }
            catch( Exception exep )
            {
                DebugSystem.Trace(exep.ToString());
                Console.WriteLine( "Exception :" + exep.Message );
            }
        }
        /// <summary>
        /// The server is written only when the index differs, to avoid a redundant observer round
        /// trip. The AFC field shows the offset of the newly selected index.
        /// </summary>
        protected void SelectPosition(int index)
        {
            try
            {
                int nSelectedPositionIndex = (int)HWServerConnection.ServerStateNode_Root.Instance.Stage.SelectedPosition.Get();
                if( nSelectedPositionIndex != index)
                {
                    HWServerConnection.ServerStateNode_Root.Instance.Stage.SelectedPosition.Set((int)index);
                    m_Observer.Update();
                }
                UpdateStagePosPSDOffsetValue(index);
            }
            catch( Exception exep )
            {
                DebugSystem.Trace(exep.ToString());
                Console.WriteLine( "Exception :" + exep.Message );
            }
        }
        /// <summary>
        /// The server takes the current stage position as the new mark. The MF2 click handler
        /// records the zoom factor right after this call.
        /// </summary>
        protected void MarkPosition()
        {
            try
            {
                HWServerConnection.ServerStateNode_Root.Instance.Stage.MarkPosition.Set(true);
                m_Observer.Update();
            }
            catch( Exception exep )
            {
                DebugSystem.Trace(exep.ToString());
                Console.WriteLine( "Exception :" + exep.Message );
            }
        }


        /// <summary>
        /// Sends m_nCurrentReplacePos rather than reading the combo, so the position replaced is
        /// the one last confirmed by a SelectedPosition notification.
        /// </summary>
        protected void ReplacePosition()
        {
            try
            {
                HWServerConnection.ServerStateNode_Root.Instance.Stage.ReplacePosition.Set((int)m_nCurrentReplacePos);
                m_Observer.Update();
            }
            catch( Exception exep )
            {
                DebugSystem.Trace(exep.ToString());
                Console.WriteLine( "Exception :" + exep.Message );
            }
        }
        /// <summary>
        /// Builds the coordinate rows, the positions combo, the same-stack row and the Z-stack
        /// button. Each control is placed relative to a toolbar or to the control before it, so
        /// CreateToolBarMF must run first. The panel height is fixed at the end.
        /// </summary>
        protected void CreateControls()
        {
            int nYPos = 0;
            m_LabelXPos      = new LMSLabel();
            m_LabelXPos.Name = "m_LabelXPos";
            m_LabelXPos.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelXPos.TextAlign = ContentAlignment.MiddleCenter;
            m_LabelXPos.Text = "X:";
            // The X row sits right of MF2, 32 px above its bottom edge. The text box, unit label
            // and Y row are chained from it by Right/Top, so moving this label moves the whole
            // row.
            m_LabelXPos.Location = new Point(m_ToolBarMF2.Right + 6, m_ToolBarMF2.Bottom - 32);
            m_LabelXPos.Size = new Size(16, 24);
            m_TBXPos = new RALVONOTextBox();
            m_TBXPos.Name = "m_TBXPos";
            m_TBXPos.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_TBXPos.Location = new Point( m_LabelXPos.Right+1, m_LabelXPos.Top);
            m_TBXPos.Size = new Size(65, 24);
            m_TBXPos.TextAlign = HorizontalAlignment.Right;
            m_TBXPos.TextSubmitted += new System.EventHandler( this.m_TBXPos_TextSubmitted );
            m_EnablerXPos = new ScanDependentEnabler(m_TBXPos);
            m_ToolTip.SetToolTip( m_TBXPos,"current position x");
            m_ToolTip.Active = true;
            m_LabelXPosUnit       = new LMSLabel();
            m_LabelXPosUnit.Name  = "m_LabelXPosUnit";
            m_LabelXPosUnit.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelXPosUnit.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelXPosUnit.Text  = "mm";
            m_LabelXPosUnit.Location = new Point( m_TBXPos.Right+1, m_TBXPos.Top);
            m_LabelXPosUnit.Size = new Size(25, 24);
            m_LabelYPos      = new LMSLabel();
            m_LabelYPos.Name = "m_LabelYPos";
            m_LabelYPos.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelYPos.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelYPos.Text = "Y:";
            m_LabelYPos.Location = new Point( m_TBXPos.Right+5, m_LabelXPos.Top);
            m_LabelYPos.Size = new Size(16, 24);
            m_TBYPos = new RALVONOTextBox();
            m_TBYPos.Name = "m_TBYPos";
            m_TBYPos.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_TBYPos.Location = new Point( m_LabelYPos.Right+1, m_LabelYPos.Top);
            m_TBYPos.Size = new Size(65, 24);
            m_TBYPos.TextAlign = HorizontalAlignment.Right;
            m_TBYPos.TextSubmitted += new System.EventHandler( this.m_TBYPos_TextSubmitted );
            m_EnablerYPos = new ScanDependentEnabler(m_TBYPos);
            m_ToolTip.SetToolTip( m_TBYPos,"Current position y");
            m_ToolTip.Active = true;
            m_LabelYPosUnit       = new LMSLabel();
            m_LabelYPosUnit.Name  = "m_LabelXPosUnit";
            m_LabelYPosUnit.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelYPosUnit.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelYPosUnit.Text  = "[mm]";
            m_LabelYPosUnit.Location = new Point( m_TBYPos.Right+1, m_TBYPos.Top);
            m_LabelYPosUnit.Size = new Size(30, 24);
            m_LabelZPos = new LMSLabel();
            m_LabelZPos.Name = "m_LabelZPos";
            m_LabelZPos.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelZPos.TextAlign = ContentAlignment.TopLeft;
            m_LabelZPos.Text = "z-Pos";
            m_LabelZPos.Size = new Size(32, 20);

            // Right-aligned against the left edge of the Y text box by subtracting its own width.
            // UpdatePositionControls repeats this calculation whenever the label width switches
            // between 32 and 60.
            m_LabelZPos.Location = new Point( m_TBYPos.Left-m_LabelZPos.Size.Width, m_LabelYPos.Bottom); 
            m_TBZPos = new RALVONOTextBox();
            m_TBZPos.Name = "m_TBZPos";
            m_TBZPos.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_TBZPos.Location = new Point( m_TBYPos.Left, m_TBYPos.Bottom+1);
            m_TBZPos.Size = new Size(65, 24);
            m_TBZPos.TextAlign = HorizontalAlignment.Right;
            m_TBZPos.TextSubmitted += new System.EventHandler( this.m_TBZPos_TextSubmitted );
            m_TBZPos.Enabled = false;
            m_EnablerZPos = new ScanDependentEnabler(m_TBZPos);
        
            m_LabelZPosUnit       = new LMSLabel();
            m_LabelZPosUnit.Name  = "m_LabelXPosUnit";
            m_LabelZPosUnit.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelZPosUnit.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelZPosUnit.Text  = "[µm]";
            m_LabelZPosUnit.Location = new Point( m_TBZPos.Right+1, m_TBZPos.Top);
            m_LabelZPosUnit.Size = new Size(30, 20);

            m_LabelPSDOffset = new LMSLabel();
            m_LabelPSDOffset.Name = "m_LabelPSDOffset";
            m_LabelPSDOffset.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelPSDOffset.TextAlign = ContentAlignment.TopRight;
            m_LabelPSDOffset.Text = "AFC Position";
            m_LabelPSDOffset.Size = new Size(100, 20);
            // Positioned 5 px left of the Y box column, one row below the Z label. It is only
            // shown when the AFC offset is supported.
            m_LabelPSDOffset.Location = new Point( m_TBYPos.Left-m_LabelPSDOffset.Size.Width -5, m_LabelZPos.Bottom); 
            m_LabelPSDOffset.Visible = m_bFocusStabilizerSupported;
            m_TBPSDOffset = new RALVONOTextBox();
            m_TBPSDOffset.Name = "m_TBPSDOffset";
            m_TBPSDOffset.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_TBPSDOffset.Location = new Point( m_TBYPos.Left, m_TBZPos.Bottom+1);
            m_TBPSDOffset.Size = new Size(65, 24);
            m_TBPSDOffset.TextAlign = HorizontalAlignment.Right;
            m_TBPSDOffset.Enabled = false;
            m_TBPSDOffset.Visible = m_bFocusStabilizerSupported;
            m_ComboPositions = new LMSComboBox();
            m_ComboPositions.Name = "m_ComboPositions";
            m_ComboPositions.ReadOnly = false;
            m_ComboPositions.SelectedIndexChanged += new System.EventHandler( this.m_ComboPositions_SelectedIndexChanged );
            m_ComboPositions.TextChanged += new System.EventHandler (this.m_ComboPositions_TextChanged);
            m_ComboPositions.DropDownClose += new System.EventHandler (this.m_ComboPositions_DropDownClose);
            m_ComboPositions.MaxDropDownItem = 12;
            m_ComboPositions.Location = new Point( m_ToolBarMF1.Right+8, m_ToolBarMF1.Top+6);
            m_ComboPositions.Size = new Size( 110, 25);
            m_ToolTip.SetToolTip( m_ComboPositions,"Contains marked positions");
            m_ToolTip.Active = true;
            // The same-stack row goes 6 px below whichever row is last visible, so the layout
            // shifts down by one row when the AFC field exists.
            if( m_bFocusStabilizerSupported)
            {
                nYPos = m_LabelPSDOffset.Bottom;
            }
            else
            {
                nYPos = m_LabelZPos.Bottom;
            }
            m_CheckBoxSameStack = new VelmeTro.GUI.LMSCheckBox ();
            m_CheckBoxSameStack.Name = "m_CheckBoxSameStack";
            m_CheckBoxSameStack.Anchor = (AnchorStyles.Top |AnchorStyles.Left);
            m_CheckBoxSameStack.Location = new Point( m_ToolBarMF1.Left, nYPos+6);
            m_CheckBoxSameStack.Size = new System.Drawing.Size(30,24);
            m_CheckBoxSameStack.Text = "";
            // The initial check state is set before CheckedChanged is subscribed, so filling it
            // from the server does not write the value straight back.
            bool  bCheck = (bool) HWServerConnection.ServerStateNode_Root.Instance.Stage.SameZStack.Get();
            m_CheckBoxSameStack.Checked = bCheck;
            m_CheckBoxSameStack.CheckedChanged += new System.EventHandler( this.m_CheckBoxSameStack_CheckedChanged );
            m_CheckBoxSameStack.Visible = true;

            m_EnablerSameStack = new ScanDependentEnabler( m_CheckBoxSameStack);

            m_ToolTip.SetToolTip( m_CheckBoxSameStack,"Apply current Z-Stack to all positions.");
            m_ToolTip.Active = true;
            m_LabelSameStack = new VelmeTro.GUI.LMSLabel ();
            m_LabelSameStack.Name = "m_LabelSameStack";
            m_LabelSameStack.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelSameStack.Location = new Point( m_CheckBoxSameStack.Right + 5, m_CheckBoxSameStack.Top);
            m_LabelSameStack.Size = new System.Drawing.Size(100, 20);
            m_LabelSameStack.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelSameStack.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleStage_MF_SameZStack");
            m_ButtonZStack = new LMSButton();
            m_ButtonZStack.Name = "m_ButtonZStack";
            m_ButtonZStack.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_ButtonZStack.FixButtonSize = ButtonSize.Fix;
            m_ButtonZStack.Width = 100;
            m_ButtonZStack.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleStage_MF_ApplyZStack");
            // Aligned so its right edge matches the combo's right edge on the same-stack row.
            m_ButtonZStack.Location = new Point( m_ComboPositions.Right-m_ButtonZStack.Width, m_CheckBoxSameStack.Top);
            m_ButtonZStack.Click += new System.EventHandler( this.m_ButtonZStack_Click );
            m_EnablerZStack = new ScanDependentEnabler(m_ButtonZStack);
            m_ToolTip.SetToolTip( m_ButtonZStack,"Apply current stack to selected position.");
            m_ToolTip.Active = true;
            Controls.Add(m_LabelXPos);
            Controls.Add(m_TBXPos);
            Controls.Add(m_LabelYPos);
            Controls.Add(m_TBYPos);
            Controls.Add(m_LabelYPosUnit);
            Controls.Add(m_LabelZPos);
            Controls.Add(m_TBZPos);
            Controls.Add(m_LabelZPosUnit);
            Controls.Add(m_LabelPSDOffset);
            Controls.Add(m_TBPSDOffset);
            Controls.Add(m_ComboPositions);
            Controls.Add(m_CheckBoxSameStack);
            Controls.Add(m_LabelSameStack);
            Controls.Add(m_ButtonZStack);
            // The extra 25 px matches the AFC text box row: 24 px high, placed 1 px below the Z
            // box.
            if( m_bFocusStabilizerSupported)
            {
                Height = 310 + 25;
            }
            else
            {
                Height = 310;
            }
        }
        /// <summary>
        /// Applies the current Z-stack to the selected position only when both begin and end are
        /// set on the server. Otherwise it shows a message. Without a selection nothing is sent.
        /// Reset() runs in every case.
        /// </summary>
        private void m_ButtonZStack_Click(object sender, System.EventArgs e)
        {
            bool bBegin = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ZStackInfo.IsBeginSet.Get();
            bBegin &= (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ZStackInfo.IsEndSet.Get();
            if(!bBegin)
            {
                RALVONOMessageBox.Show("Begin/End are not set completely!","Z-Stack settings");
            }
            else if(m_ComboPositions.SelectedIndex>=0)
            {
                HWServerConnection.ServerStateNode_Root.Instance.Stage.ApplyZStack.Set(m_ComboPositions.SelectedIndex);
                m_Observer.Update();
            }
            m_ButtonZStack.Reset();
        }
        /// <summary>
        /// Builds two toolbars. MF1 holds zoom out, zoom in, show all and more options in one row
        /// of four. MF2 holds mark, clear, clear all, replace, load and save in one column of six,
        /// placed 6 px below MF1. Clicks are dispatched by each button's DataString.
        /// </summary>
        protected void CreateToolBarMF()
        {
            ToolBarBtn toolbarBtnZoomOut = new ToolBarBtn();
            ToolBarBtn toolbarBtnShowAll = new ToolBarBtn();
            ToolBarBtn toolbarBtnZoomIn = new ToolBarBtn();
            ToolBarBtn toolbarBtnMarkPos = new ToolBarBtn();
            ToolBarBtn toolbarBtnClearAll = new ToolBarBtn();
            ToolBarBtn toolbarBtnLoad = new ToolBarBtn();
            ToolBarBtn toolbarBtnSave = new ToolBarBtn();
            ToolBarBtn toolbarBtnMore = new ToolBarBtn();
            m_ToolBarMF1 = new LMSToolBar();
            m_ToolBarMF1.DarkShadow = true;
            m_ToolBarMF1.Name = "m_ToolBarMF1";
            m_ToolBarMF1.Buttons.AddRange(new ToolBarBtn[]{toolbarBtnZoomOut, toolbarBtnZoomIn, toolbarBtnShowAll, toolbarBtnMore});
            m_ToolBarMF1.Controls.AddRange(new ToolBarBtn[]{toolbarBtnZoomOut, toolbarBtnZoomIn, toolbarBtnShowAll, toolbarBtnMore});
            m_ToolBarMF1.Font = FontHelper.GetUnivers57Font(8f, FontStyle.Bold);
            m_ToolBarMF1.Location = new System.Drawing.Point(8, 25);
            m_ToolBarMF1.Size = new Size(35, 101);
            m_ToolBarMF1.Columns = 4;
            m_ToolBarMF1.Rows = 1;
            m_ToolBarMF1.ButtonClick += new System.EventHandler(this.m_ToolBarMF1_ButtonClick);

            toolbarBtnZoomOut.Style = ToolBarBtnStyle.PushButton;
            toolbarBtnZoomOut.Text = "";
            toolbarBtnZoomOut.DataString = ResLibrary.ResObj.Instance.GetString( "ID_ModuleStage_MF_ZOOM_OUT");
            toolbarBtnZoomOut.Index = 0;
            toolbarBtnZoomOut.Image = ResLibrary.ResObj.Instance.GetBitmap( "ID_ICON_ZOOM_OUT_24x24");
            toolbarBtnZoomOut.DisabledImage = ResLibrary.ResObj.Instance.GetBitmap( "ID_ICON_ZOOM_OUT_24x24");
            toolbarBtnZoomOut.CheckState = true;
            toolbarBtnZoomOut.Enabled = true;
            toolbarBtnZoomOut.Tag = "ModuleStageMarkandFind";
            // The wheel handlers that drive zooming by scrolling over the zoom buttons are only
            // attached when the system reports a mouse wheel.
            bool bWheelPresent = SystemInformation.MouseWheelPresent;
            if( bWheelPresent)
            {
                toolbarBtnZoomOut.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.btnZoomOut_MouseWheel);
            }
            m_ToolTip.SetToolTip( toolbarBtnZoomOut,"Zoom out range");
            m_ToolTip.Active = true;
            toolbarBtnShowAll.Style = ToolBarBtnStyle.ToggleUp;
            toolbarBtnShowAll.Text = "";
            toolbarBtnShowAll.DataString = ResLibrary.ResObj.Instance.GetString("ID_ModuleStage_MF_SHOW_ALL_POS");
            toolbarBtnShowAll.Index = 1;
            toolbarBtnShowAll.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_STAGE_SHOW_ALL_POS_24x24");
            toolbarBtnShowAll.DisabledImage = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_STAGE_SHOW_ALL_POS_24x24");
            toolbarBtnShowAll.CheckState = false;
            toolbarBtnShowAll.Enabled = true;
            toolbarBtnShowAll.Tag = "ModuleStageMarkandFind";
            m_ToolTip.SetToolTip( toolbarBtnShowAll,"Show all pos.");
            m_ToolTip.Active = true;
            toolbarBtnZoomIn.Style = ToolBarBtnStyle.PushButton;
            toolbarBtnZoomIn.Text = "";
            toolbarBtnZoomIn.DataString = ResLibrary.ResObj.Instance.GetString("ID_ModuleStage_MF_ZOOM_IN");
            toolbarBtnZoomIn.Index = 2;
            toolbarBtnZoomIn.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_ZOOM_IN_24x24");
            toolbarBtnZoomIn.DisabledImage = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_ZOOM_IN_24x24");
            toolbarBtnZoomIn.CheckState = true;
            toolbarBtnZoomIn.Enabled = true;
            toolbarBtnZoomIn.Tag = "ModuleStageMarkandFind";
            if( bWheelPresent)
            {
                toolbarBtnZoomIn.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.btnZoomIn_MouseWheel);
            }
            m_ToolTip.SetToolTip( toolbarBtnZoomIn,"Zoom in range");
            m_ToolTip.Active = true;

            toolbarBtnMore.Style = ToolBarBtnStyle.PushButton;
            toolbarBtnMore.Text = "";
            toolbarBtnMore.DataString = ResLibrary.ResObj.Instance.GetString("ID_ModuleStage_MF_MORE_POS");
            toolbarBtnMore.Index = 6;
            toolbarBtnMore.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_More_24x24");
            toolbarBtnMore.DisabledImage = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_More_24x24_disabled");
            toolbarBtnMore.CheckState = true;
            toolbarBtnMore.Enabled = true;
            toolbarBtnMore.Tag = "ModuleStageMarkandFind";
            m_EnablerMore = new ScanDependentEnabler(toolbarBtnMore);

            m_ToolTip.SetToolTip( toolbarBtnMore,"Configurations");
            m_ToolTip.Active = true;
            m_ToolBarMF2 = new LMSToolBar();
            m_ToolBarMF2.DarkShadow = true;
            m_ToolBarMF2.Name = "m_ToolBarMF2";
            // The same button array is added both to the toolbar's Buttons collection and to its
            // Controls. CreatePositionList enumerates Controls to find buttons by Name.
            m_ToolBarMF2.Buttons.AddRange(new ToolBarBtn[]{toolbarBtnMarkPos, btnClearPos, toolbarBtnClearAll, btnReplacePos, toolbarBtnLoad, toolbarBtnSave});
            m_ToolBarMF2.Controls.AddRange(new ToolBarBtn[]{toolbarBtnMarkPos, btnClearPos, toolbarBtnClearAll, btnReplacePos, toolbarBtnLoad, toolbarBtnSave});
            m_ToolBarMF2.Font = FontHelper.GetUnivers57Font(8f, FontStyle.Bold);
            m_ToolBarMF2.Location = new System.Drawing.Point(8, m_ToolBarMF1.Bottom + 6);
            m_ToolBarMF2.Size = new Size(35, 165);
            m_ToolBarMF2.Columns = 1;
            m_ToolBarMF2.Rows = 6;
          
            m_ToolBarMF2.ButtonClick += new System.EventHandler(this.m_ToolBarMF2_ButtonClick);
            toolbarBtnMarkPos.Style = ToolBarBtnStyle.PushButton;
            toolbarBtnMarkPos.Text = "";
            toolbarBtnMarkPos.DataString = ResLibrary.ResObj.Instance.GetString("ID_ModuleStage_MF_MARK_POS");
            toolbarBtnMarkPos.Index = 0;
            toolbarBtnMarkPos.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_STAGE_MARK_POS_24x24");
            toolbarBtnMarkPos.DisabledImage = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_STAGE_MARK_POSD_24x24");
            toolbarBtnMarkPos.CheckState = true;
            toolbarBtnMarkPos.Enabled = true;
            toolbarBtnMarkPos.Tag = "ModuleStageMarkandFind";
            m_ToolTip.SetToolTip( toolbarBtnMarkPos,"Mark pos.");
            m_ToolTip.Active = true;
            btnReplacePos.Style = ToolBarBtnStyle.PushButton;
            btnReplacePos.Text = "";
            btnReplacePos.DataString = ResLibrary.ResObj.Instance.GetString("ID_ModuleStage_MF_REPLACE_POS") ;
            btnReplacePos.Index = 1;
            btnReplacePos.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_STAGE_MARK_FIND_EXCHANGE_POS_24x24");
            btnReplacePos.DisabledImage = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_STAGE_MARK_FIND_EXCHANGE_POS_24x24_disabled");
            btnReplacePos.CheckState = true;
            btnReplacePos.Enabled = true;
            btnReplacePos.Tag = "ModuleStageMarkandFind";
            // Only RedefinePos, ClearPos and ClearAllPos get a Name. These exact strings are what
            // CreatePositionList compares against when it enables or disables them.
            btnReplacePos.Name = "RedefinePos";
            m_ToolTip.SetToolTip( btnReplacePos,"Redefine pos.");
            m_ToolTip.Active = true;
            btnClearPos.Style = ToolBarBtnStyle.PushButton;
            btnClearPos.Text = "";
            btnClearPos.DataString = ResLibrary.ResObj.Instance.GetString("ID_ModuleStage_MF_CLEAR_POS");
            btnClearPos.Index = 2;
            btnClearPos.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_STAGE_CLEAR_POS_24x24");
            btnClearPos.DisabledImage = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_STAGE_CLEARD_POS_24x24");
            btnClearPos.CheckState = true;
            btnClearPos.Enabled = true;
            btnClearPos.Tag = "ModuleStageMarkandFind";
            btnClearPos.Name = "ClearPos";
            m_EnablerClearPos = new ScanDependentEnabler(btnClearPos);
            m_ToolTip.SetToolTip( btnClearPos,"Clear pos.");
            m_ToolTip.Active = true;
            toolbarBtnClearAll.Style = ToolBarBtnStyle.PushButton;
            toolbarBtnClearAll.Text = "";
            toolbarBtnClearAll.DataString = ResLibrary.ResObj.Instance.GetString("ID_ModuleStage_MF_CLEAR_ALL_POS");
            toolbarBtnClearAll.Index = 3;
            toolbarBtnClearAll.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_STAGE_CLEAR_ALL");
            toolbarBtnClearAll.DisabledImage = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_STAGE_CLEARD_ALL");
            toolbarBtnClearAll.CheckState = true;
            toolbarBtnClearAll.Enabled = true;
            toolbarBtnClearAll.Tag = "ModuleStageMarkandFind";
            toolbarBtnClearAll.Name = "ClearAllPos";
            m_EnablerClearAll = new ScanDependentEnabler(toolbarBtnClearAll);
            m_ToolTip.SetToolTip( toolbarBtnClearAll,"Clear all");
            m_ToolTip.Active = true;
            toolbarBtnLoad.Style = ToolBarBtnStyle.PushButton;
            toolbarBtnLoad.Text = "";
            toolbarBtnLoad.DataString = ResLibrary.ResObj.Instance.GetString("ID_ModuleStage_MF_LOAD_POS") ;
            toolbarBtnLoad.Index = 4;
            toolbarBtnLoad.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_STAGE_LOAD_24x24");
            toolbarBtnLoad.DisabledImage = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_STAGE_LOAD_24x24");
            toolbarBtnLoad.CheckState = true;
            toolbarBtnLoad.Enabled = true;
            toolbarBtnLoad.Tag = "ModuleStageMarkandFind";
            m_EnablerLoad = new ScanDependentEnabler(toolbarBtnLoad);
            m_ToolTip.SetToolTip( toolbarBtnLoad,"Load");
            m_ToolTip.Active = true;
            toolbarBtnSave.Style = ToolBarBtnStyle.PushButton;
            toolbarBtnSave.Text = "";
            toolbarBtnSave.DataString = ResLibrary.ResObj.Instance.GetString("ID_ModuleStage_MF_SAVE_POS");
            toolbarBtnSave.Index = 5;
            toolbarBtnSave.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_STAGE_SAVE_24x24");
            toolbarBtnSave.DisabledImage = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_DISABLED_STAGE_SAVE_24x24");
            toolbarBtnSave.CheckState = true;
            toolbarBtnSave.Enabled = true;
            toolbarBtnSave.Tag = "ModuleStageMarkandFind";
            m_EnablerSave = new ScanDependentEnabler(toolbarBtnSave);
            m_ToolTip.SetToolTip( toolbarBtnSave,"Save");
            m_ToolTip.Active = true;
            Controls.Add(m_ToolBarMF1);
            Controls.Add(m_ToolBarMF2);
        }
        /// <summary>
        /// The map is 232 x 162 px with a 15 px border, placed right of MF2 and 6 px below MF1. Its
        /// drag, move-finished and point-click events feed the handlers above.
        /// </summary>
        protected void CreateStageControl()
        {
            m_StageControl  = new LASLife.Controls.StageControl();
            m_StageControl.BorderSize = 15;
            m_StageControl.Location = new System.Drawing.Point( m_ToolBarMF2.Right + 6, m_ToolBarMF1.Bottom + 6);
            m_StageControl.Name = "m_StageControl";
            m_StageControl.ShowAll = false;
            int nWidth = 232;
            int nHeight = 162;
            m_StageControl.Size = new System.Drawing.Size( nWidth, nHeight);
            m_StageControl.FinishedMove += new System.EventHandler(this.m_StageControl_FinishedMove);
            m_StageControl.PositionChanged += new System.EventHandler(this.m_StageControl_PositionChanged);
            m_StageControl.PosIndexChanged += new LASLife.Controls.StageControl.PositionChangedFlag(this.m_StageControl_PosIndexChanged);
            Controls.Add(m_StageControl);
            // The PositionScaler constructor reads the unit, the device limits, the Z range and
            // the image sizes from the server, so the server nodes must be readable at this point.
            // InitStageControl then uses those values.
            m_posScaler = new PositionScaler();
            InitStageControl();
        }
        /// <summary>
        /// Gives the map its full stage range and its current visible window, both in micrometres,
        /// and restores the scaler's previous unit afterwards.
        /// </summary>
        protected void InitStageControl()
        {
            double xMin=0.0;
            double xMax=0.0;
            double yMin=0.0;
            double yMax=0.0;
            m_posScaler.GetRangeXPos( ref xMin ,ref xMax);
            m_posScaler.GetRangeYPos( ref yMin ,ref yMax);
            string sUnit = m_posScaler.GetUnit();
            // Device limits are multiplied by the µm UnitScaler of 1,000,000. For example, 0 and
            // 0.1 become 0 and 100000 for SetStageRangeX.
            m_posScaler.SetUnit( "µm");
            xMin *= m_posScaler.UnitScaler;
            xMax *= m_posScaler.UnitScaler;
            yMin *= m_posScaler.UnitScaler;
            yMax *= m_posScaler.UnitScaler;
            m_StageControl.SetStageRangeX( (float) xMin, (float)xMax);
            m_StageControl.SetStageRangeY( (float) yMin, (float)yMax);
            m_StageControl.ImageSizeX = (float) m_posScaler.PropImageSizeX;
            m_StageControl.ImageSizeY = (float) m_posScaler.PropImageSizeY;
            // The zoom factor is taken from the map itself. The return value of SetVirtualRange is
            // not checked, and the window fields are read back in either case.
            double dZoomFactor = m_StageControl.GetVirtualRangeZoomFactor();
            m_posScaler.SetVirtualRange( dZoomFactor);
            m_posScaler.GetVirtualRange( ref xMin ,ref xMax,ref yMin, ref yMax);
            m_StageControl.SetRangeX( (float) xMin, (float)xMax);
            m_StageControl.SetRangeY( (float) yMin, (float)yMax);
            m_posScaler.SetUnit( sUnit);
        }

        /// <summary>
        /// Creates the three timers, reads the drag delay, forces standard use mode at start-up,
        /// and decides mirroring and widefield mode from the data source.
        /// </summary>
        protected void InitControls()
        {
            this.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleStageMarkandFind");
            this.Name = "ModuleStageMarkandFind";
            m_Bitmap_Chain = ResLibrary.ResObj.Instance.GetBitmap("ID_Bitmap_Chain");
            timerStage = new Timer();
            timerStage.Tick += new EventHandler(this.timerStage_Tick);
            timerStageTextField = new Timer();
            timerStageTextField.Tick += new EventHandler(this.timerStageTextField_Tick);
            timerZoom = new Timer();
            timerZoom.Tick += new EventHandler(this.timerZoom_Tick);
            DelayValue = (int)m_STAGESubject.Config.Get();
            // The panel always starts in standard use mode on the server. Mark-and-find mode is
            // set later by OnUpdateObserver when the GUI state disagrees with this mode.
            HWServerConnection.ServerStateNode_Root.Instance.Stage.UseMode.Set((int)EStageUseMode.E_STANDARD_USE);
            m_Observer.Update();
            bool bXaxesFlipState = false;
            bool bYaxesFlipState = false;

            bool bUserDataStage = (bool)GUISubject.GUISubjectNode.Instance.IsUserDataStage.Get();
            if( bUserDataStage)
            {
                bXaxesFlipState = (bool)GUISubject.GUISubjectNode.Instance.XaxesFlipState.Get();
                bYaxesFlipState = (bool)GUISubject.GUISubjectNode.Instance.YaxesFlipState.Get();
            }
            else
            {
                m_bCanDoZWide = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.CanDoZWide.Get();
                EDataSource 		eCurrentSourceType = (EDataSource)(uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Get();
                // Camera source with IsAF6000LX mirrors X only. Camera source without it mirrors X
                // and Y. Any other source mirrors both and clears widefield. The result is then
                // published to the GUI flip states.
                if(eCurrentSourceType==EDataSource.eDataSourceCamera)
                {
                    m_bWidefield = true;
                    bYaxesFlipState = (bool)HWServerConnection.ServerStateNode_Root.Instance.Stage.TileScan.IsAF6000LX.Get();
                    if( bYaxesFlipState)
                    {
                        m_StageControl.CanDoMirror = true;
                        m_StageControl.IsMirrorX   = true;
                        m_StageControl.IsMirrorY   = false;
                    }
                    else
                    {
                        m_StageControl.CanDoMirror = true;
                        m_StageControl.IsMirrorX   = true;
                        m_StageControl.IsMirrorY   = true;
                    }
                }
                else
                {
                    m_bWidefield = false;
                    m_StageControl.CanDoMirror = true;
                    m_StageControl.IsMirrorX   = true;
                    m_StageControl.IsMirrorY   = true;
                }
                GUISubject.GUISubjectNode.Instance.XaxesFlipState.Set( m_StageControl.IsMirrorX);
                GUISubject.GUISubjectNode.Instance.YaxesFlipState.Set( m_StageControl.IsMirrorY);
            }
            // Read again after either branch, because the user-data branch above does not read it.
            m_bCanDoZWide = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.CanDoZWide.Get();
            UpdateZStackButton();
        }
        /// <summary>
        /// Shows the Apply Z-stack button when the same-stack option is off or the stack mode is
        /// ENHANCED. It is hidden only for same-stack on in standard mode.
        /// </summary>
        protected void UpdateZStackButton()
        {
            if( m_ButtonZStack != null)
            {
                bool bChecked = (bool)HWServerConnection.ServerStateNode_Root.Instance.Stage.SameZStack.Get();
                bool bEnhancedMode = (HWServerConnection.ServerStateNode_Root.Instance.Stage.StackDefinitionMode.Value == (int) BRABETIX.EStackDefinitionMode.ENHANCED);
                m_ButtonZStack.Visible = (!bChecked || bEnhancedMode);
            }
        }
        /// <summary>
        /// Refreshes the three coordinate boxes, the Z label and the map marker from the server. X
        /// and Y are shown in the scaler's current unit, while the map is fed in micrometres.
        /// </summary>
        protected void UpdatePositionControls()
        {
            string sFormat  = "{0:0.###}";
            double dZPos    = 0.0;
            double dZNewPos = 0.0;

            double dXPos      = (double)HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevX.Get();
            double dYPos      = (double)HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevY.Get();
            double dZPosition = (double)HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevZ.Get();
            double dPSDOffset = (m_bFocusStabilizerSupported ? HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.CurrentOffset.Value : 0);
            // In widefield with z-wide available, Z comes from ZWidePosition in its own unit and
            // the Z box is disabled. Otherwise Z is ZPosition multiplied by MeterFactor.
            if( m_bCanDoZWide && m_bWidefield)
            {
                m_TBZPos.Enabled           = false;
                dZPos = (double)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ZWidePosition.Get();
                string sZUnit = (string)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ZWidePositionUnit.Get();
                // For example, ZWidePosition 0.25 with unit "mm" gives a factor of 1000, so 250 is
                // shown.
                dZNewPos = (dZPos * m_posScaler.GetUnitScalerMicroMeter( sZUnit));
            }
            else
            {
                dZPos = (double)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ZPosition.Get();
                dZNewPos = dZPos * m_posScaler.MeterFactor;
            }

            BRABETIX.EZUseMode eZMode = (BRABETIX.EZUseMode) HWServerConnection.ServerStateNode_Root.Instance.Stage.ZPositionMode.Get();
            ResLibrary.ResObj.Instance.GetString(eZMode.ToString());

            // The label text and width depend on Stage.ZPositionMode. The virtual z-wide mode also
            // replaces the Z value with ZWidePosition, whatever the branch above chose.
            if( eZMode == BRABETIX.EZUseMode.eUseGalvo)
            {
                m_LabelZPos.Text = "z-Galvo-Pos.";
                m_LabelZPos.Size = new Size(60,20);
                m_LabelZPos.Update();
            }
            else if( eZMode == BRABETIX.EZUseMode.eUseZWide)
            {
                m_LabelZPos.Text = "z-Wide-Pos.";
                m_LabelZPos.Size = new Size(60,20);
                m_LabelZPos.Update();
            }
            else if( eZMode == BRABETIX.EZUseMode.E_Z_WIDE_USE_VIRTUAL)
            {
                m_LabelZPos.Text = "z-Wide-Pos.";
                m_LabelZPos.Size = new Size(60,20);
                m_LabelZPos.Update();
                dZPos = (double)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ZWidePosition.Get();
                string sZUnit = (string)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ZWidePositionUnit.Get();
                dZNewPos = (dZPos * m_posScaler.GetUnitScalerMicroMeter( sZUnit));
            }
                else
                {
                    m_LabelZPos.Text = "z-Pos.";
                    m_LabelZPos.Size = new Size(32,20);
                    m_LabelZPos.Update();
                }

            // Re-anchored after the width change so the label's right edge stays against the Y box
            // column.
            m_LabelZPos.Location = new Point( m_TBYPos.Left-m_LabelZPos.Size.Width, m_LabelYPos.Bottom); 
            m_LabelZPosUnit.Location = new Point( m_TBZPos.Right + 1, m_TBZPos.Top);

            // With unit "mm", UnitScaler is 1000, so a device X of 0.0123456 becomes 12.3456 and
            // is shown as 12.346. Z uses up to three decimals formatted in the current UI culture.
            double dXNewPos = dXPos * m_posScaler.UnitScaler;
            double dYNewPos = dYPos * m_posScaler.UnitScaler;

            m_TBXPos.Text = System.Convert.ToString(Math.Round(dXNewPos,3));
            m_TBYPos.Text = System.Convert.ToString(Math.Round(dYNewPos,3));
            m_TBZPos.Text = String.Format(CultureInfo.CurrentUICulture, sFormat,dZNewPos);

            // The map always receives micrometres: the same device value times 1,000,000 gives
            // 12345.6. The previous unit is restored so the text boxes keep their unit.
            string sUnit = m_posScaler.GetUnit();
            m_posScaler.SetUnit( "µm");
            dXNewPos = dXPos * m_posScaler.UnitScaler;
            dYNewPos = dYPos * m_posScaler.UnitScaler;
            PointF pos = new PointF( (float)dXNewPos, (float) dYNewPos);
            m_StageControl.Position = pos;
            m_posScaler.SetUnit( sUnit);
            m_TBZPos.Refresh();

        }
        protected void UpdateScaler()
        {
            m_posScaler.UpdateZPositionRange();
        }
        /// <summary>
        /// Rebuilds the combo from the server name list, enables or disables the three
        /// list-dependent MF2 buttons, and hands the map a fresh point list.
        /// </summary>
        protected void CreatePositionList()
        {
            int nPointListSize = (int)HWServerConnection.ServerStateNode_Root.Instance.Stage.PointListSize.Get();
            // The selection is dropped and the text cleared before the items are replaced, so no
            // stale index points into the new list.
            m_ComboPositions.SelectedIndex = -1;
            m_ComboPositions.Items.Clear();
            m_ComboPositions.Text = "";
        
            if( nPointListSize > 0)
            {
                Array positionNameList = (Array)HWServerConnection.ServerStateNode_Root.Instance.Stage.PositionNameList.Get();
                foreach( string s in positionNameList)
                {
                    m_ComboPositions.Items.Add( s);
                }
                CreatePositionNameList();
                // Buttons are found by Name through m_ToolBarMF2.Controls. An empty list disables
                // all three, and also the Z-stack button.
                foreach(Control ctrl in m_ToolBarMF2.Controls)
                {
                    if( ctrl.Name.CompareTo("RedefinePos") == 0)
                        ctrl.Enabled = true;
                    if( ctrl.Name.CompareTo("ClearAllPos") == 0)
                        ctrl.Enabled = true;
                    if( ctrl.Name.CompareTo("ClearPos") == 0)
                        ctrl.Enabled = true;
                }
            }
            else
            {
                foreach(Control ctrl in m_ToolBarMF2.Controls)
                {
                    if( ctrl.Name.CompareTo("RedefinePos") == 0)
                        ctrl.Enabled = false;
                    if( ctrl.Name.CompareTo("ClearAllPos") == 0)
                        ctrl.Enabled = false;
                    if( ctrl.Name.CompareTo("ClearPos") == 0)
                        ctrl.Enabled = false;
                }
                m_ButtonZStack.Enabled = false;
            }
            // Runs for both branches, so the map's points also follow a list that has shrunk to
            // nothing.
            m_StageControl.PositionList = GetPositionList();
        }
        /// <summary>
        /// Copies the server names into an ArrayList for the map labels. When the list size is
        /// zero, the map keeps whatever names it had.
        /// </summary>
        protected void CreatePositionNameList()
        {
            int nPointListSize = (int)HWServerConnection.ServerStateNode_Root.Instance.Stage.PointListSize.Get();
            if( nPointListSize > 0)
            {
                ArrayList positionNameList = new ArrayList();
                Array posNameList = (Array)HWServerConnection.ServerStateNode_Root.Instance.Stage.PositionNameList.Get();
                foreach( string s in posNameList)
                {
                    positionNameList.Add( s);
                }
                m_StageControl.PositionNameList = positionNameList;
            }
        }
        /// <summary>
        /// Shows the stored AFC offset of one marked position. The index must lie inside both the
        /// point list size and the offset array's length, otherwise the text is left unchanged.
        /// </summary>
        protected void UpdateStagePosPSDOffsetValue(int nSelectedPositionIndex)
        {
            if( m_bFocusStabilizerSupported)
            {
                string sFormat  = "{0:0.####}";
                int nListSize = HWServerConnection.ServerStateNode_Root.Instance.Stage.PointListSize.Value;
                if( nSelectedPositionIndex >= 0 && nSelectedPositionIndex < nListSize)
                {
                    Array dOffsetValueList = (Array)HWServerConnection.ServerStateNode_Root.Instance.Stage.PositionPSDOffsetList.Get();
                    if( nSelectedPositionIndex >= 0 && nSelectedPositionIndex < dOffsetValueList.GetLength(0))
                    {
                        double dCurrentOffsetValue = (double)dOffsetValueList.GetValue( nSelectedPositionIndex);
                        // A stored value of exactly -2.0 is shown as "n.A.". Any other value is
                        // shown with up to four decimals in the current UI culture.
                        if( dCurrentOffsetValue != -2.0)
                        {
                            m_TBPSDOffset.Text = String.Format(CultureInfo.CurrentUICulture, sFormat, dCurrentOffsetValue);
                        }
                        else
                        {
                            m_TBPSDOffset.Text = "n.A.";
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The offset is read even when AFC is unsupported, but the text box is only written when
        /// it is supported. The -2.0 rule is the same as for stored offsets.
        /// </summary>
        protected void UpdateCurrentPSDOffsetValue()
        {
            string sFormat  = "{0:0.####}";
            double dCurrentOffsetValue = HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.CurrentOffset.Value;
            if( m_bFocusStabilizerSupported)
            {
                if( dCurrentOffsetValue != -2.0)
                {
                    m_TBPSDOffset.Text = String.Format(CultureInfo.CurrentUICulture, sFormat, dCurrentOffsetValue);
                }
                else
                {
                    m_TBPSDOffset.Text = "n.A.";
                }
            }
        }

        /// <summary>
        /// Any exception from reading the node is logged and treated as "no stage".
        /// </summary>
        public static bool CanDoStage()
        {
            try
            {
                return( (bool)HWServerConnection.ServerStateNode_Root.Instance.Stage.CanDoStage.Get());
            }
            catch( Exception exep )
            {
                DebugSystem.Trace(exep.ToString());
                Console.WriteLine( "Exception :" + exep.Message );
                return false;
            }

        }

        /// <summary>
        /// The server list is read as X, Y, Z at indexes 0..2. A list shorter than three leaves all
        /// three ref arguments at the values the caller passed in.
        /// </summary>
        public static void GetPosMin( ref double xPos, ref double yPos, ref double zPos)
        {
            Array positionList = (Array)HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevMinList.Get();
            if( positionList.Length >= 3)
            {
                xPos = (double)positionList.GetValue( 0);
                yPos = (double)positionList.GetValue( 1);
                zPos = (double)positionList.GetValue( 2);
            }
        }
        public static void GetPosMax( ref double xPos, ref double yPos, ref double zPos)
        {
            Array positionList = (Array)HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevMaxList.Get();
            if( positionList.Length >= 3)
            {
                xPos = (double)positionList.GetValue( 0);
                yPos = (double)positionList.GetValue( 1);
                zPos = (double)positionList.GetValue( 2);
            }
        }
        /// <summary>
        /// Reads the Z limits and the Z mode from the Stage node. PositionScaler uses this both at
        /// start-up and from UpdateScaler.
        /// </summary>
        public static void GetZPositionRange( ref double ZPositionMin, ref double ZPositionMax, ref int ZMode)
        {
            ZPositionMin = (double)HWServerConnection.ServerStateNode_Root.Instance.Stage.ZPositionMin.Get();
            ZPositionMax = (double)HWServerConnection.ServerStateNode_Root.Instance.Stage.ZPositionMax.Get();
            ZMode = (int)HWServerConnection.ServerStateNode_Root.Instance.Stage.ZPositionMode.Get();
        }
        public static void GetPositionUnit(ref string sUnit)
        {
            sUnit = (string)HWServerConnection.ServerStateNode_Root.Instance.Stage.PositionUnit.Get();
        }
        /// <summary>
        /// Turns the server's flat X, Y, Z triples into micrometre points for the map and records
        /// the smallest and largest listed X and Y in the scaler for the show-all check.
        /// </summary>
        private ArrayList GetPositionList()
        {
            double xMax = 0.0;
            double yMax = 0.0;

            double xMin1 = 0.0;
            double yMin1 = 0.0;
        
            double xPos = 0.0;
            double yPos = 0.0;
            double zPos = 0.0;
        
            ArrayList list = new ArrayList();
            Array positionList = (Array)HWServerConnection.ServerStateNode_Root.Instance.Stage.PositionList.Get();
            // Integer division ignores a trailing incomplete triple. A length of 7 gives 2 points.
            int pii = positionList.Length / 3;
            string sUnit = m_posScaler.GetUnit();
            m_posScaler.SetUnit("µm");
            GetPosMin(ref xMin1, ref yMin1, ref zPos);
            GetPosMax(ref xMax, ref yMax, ref zPos);

            for ( int pi = 0; pi < pii; pi++) 
            {
                xPos = (double)positionList.GetValue( pi*3);
                yPos = (double)positionList.GetValue( pi*3+1);
                zPos = (double)positionList.GetValue( pi*3+2);

                // xMax starts at the device maximum and is pulled down to each smaller X, while
                // xMin1 starts at the device minimum and is pushed up to each larger one. For X
                // values 0.02 and 0.05, xMax ends at 0.02 and xMin1 at 0.05, which are then stored
                // as the list minimum and maximum.
                if( xPos < xMax)
                    xMax = xPos;
                if( xPos >= xMin1)
                    xMin1 = xPos;                
                if( yPos < yMax)
                    yMax = yPos;
                if( yPos >= yMin1)
                    yMin1 = yPos;
                // The unit is µm here, so each point is the device value times 1,000,000, matching
                // what UpdatePositionControls gives the map.
                double xNewPos = xPos * m_posScaler.UnitScaler;
                double yNewPos = yPos * m_posScaler.UnitScaler;
                PointF pointFPosition1 = new PointF( (float)xNewPos, (float) yNewPos);
                list.Add(pointFPosition1);
            }
            m_posScaler.SetXminPositionList( xMax);
            m_posScaler.SetXmaxPositionList( xMin1);
            m_posScaler.SetYminPositionList( yMax);
            m_posScaler.SetYmaxPositionList( yMin1);
        
            m_posScaler.SetUnit(sUnit);
        
            return list;
        }
        /// <summary>
        /// The switch compares DataString with fixed English texts. A button whose resource string
        /// differs from these texts falls to default and does nothing.
        /// </summary>
        private void m_ToolBarMF2_ButtonClick(object sender, System.EventArgs e)
        {
            LMSToolBar.ToolBarBtnClickEventArgs dataArgs = (LMSToolBar.ToolBarBtnClickEventArgs) e;
            string name = dataArgs.Button.DataString;
            switch (name)
            {
                case "Mark Position":
                {
                    MarkPosition();
                    // After marking, the lowest zoom factor seen at a mark is recorded. With the
                    // default of 1000 and a current zoom of 3 it becomes 3, and a later mark at
                    // zoom 5 leaves it at 3.
                    m_posScaler.SetMinZoomFactor();
                }
                    break;
                case "Replace Position":
                {
                    ReplacePosition();
                }
                    break;
                case "Clear Position":
                {
                    ClearPoint();
                }
                    break;
                case "Clear All Positions":
                {
                    // Clear all asks for confirmation only when the combo has entries. On OK it
                    // also resets the recorded minimum zoom to its default.
                    if( m_ComboPositions.Items.Count > 0)
                    {
                        DialogResult dlgResult = RALVONOMessageBox.Show("Are you sure you want to clear all marked positions?", "Clear all positions", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                        if( dlgResult == DialogResult.OK)
                        {
                            ClearAllPoints();
                            m_posScaler.InitMinZoomFactor();
                        }
                    }
                }
                    break;
                case "Load Positions":
                {
                    LoadFile();
                }
                    break;
                case "Save Positions":
                {
                    SaveFile();
                }
                    break;
                default:
                {
                }
                    break;
            }
        }
        /// <summary>
        /// Handles the zoom, show-all and more-options buttons by DataString. Zoom buttons force a
        /// step of 1 so that a single click moves by exactly one zoom level.
        /// </summary>
        private void m_ToolBarMF1_ButtonClick(object sender, System.EventArgs e)
        {
            bool bTemp = false;
            double xRangeMin = 0.0;
            double xRangeMax = 0.0;
            double yRangeMin = 0.0;
            double yRangeMax = 0.0;

        
            LMSToolBar.ToolBarBtnClickEventArgs dataArgs = (LMSToolBar.ToolBarBtnClickEventArgs) e;
            string name = dataArgs.Button.DataString;
            switch (name)
            {
                case "Reset Zoom All":
                {
                    m_posScaler.ZoomStepSize = 1;
                    ZoomDown();
                }
                    break;
                case "Show All Positions":
                {
                    // When the show-all toggle is checked, the zoom jumps to the recorded minimum
                    // factor if one exists. The map range is only changed when SetVirtualRange
                    // accepted that factor. The flag is then passed to both the map and the
                    // scaler.
                    if( dataArgs.Button.CheckState == true)
                    {
                        bTemp = m_posScaler.ResetZoomFactor();
                        if( bTemp == true)
                        {
                            m_posScaler.GetVirtualRange(ref xRangeMin ,ref xRangeMax,ref yRangeMin, ref yRangeMax);
                            m_StageControl.SetRangeX( (float) xRangeMin, (float)xRangeMax);
                            m_StageControl.SetRangeY( (float) yRangeMin, (float)yRangeMax);
                        }
                    }
                    m_StageControl.ShowAll = dataArgs.Button.CheckState;
                    m_posScaler.SetShowAll( dataArgs.Button.CheckState);
                }
                    break;
                case "Zoom In All":
                {
                    m_posScaler.ZoomStepSize = 1;
                    ZoomUp();
                }
                    break;
                case "More Options":
                {
                    // Setting ConfigID asks the GUI to open the "Stage-Floating" configuration.
                    GUISubject.GUISubjectNode.Instance.ConfigID.Set("Stage-Floating");
                    m_Observer.Update();
                }
                    break;
                default:
                {
                }
                    break;
            }
        }
    
        /// <summary>
        /// Writes the checkbox state to SameZStack, then refreshes the Z-stack button's visibility,
        /// text and tooltips, which all depend on it.
        /// </summary>
        private void m_CheckBoxSameStack_CheckedChanged(object sender, System.EventArgs e)
        {
            if( m_CheckBoxSameStack.Checked)
			{
				HWServerConnection.ServerStateNode_Root.Instance.Stage.SameZStack.Set(true);
			}
			else
			{
				HWServerConnection.ServerStateNode_Root.Instance.Stage.SameZStack.Set(false);
            }
            m_Observer.Update();
            UpdateZStackButton();
            UpdateToolTiptext();
        }
    
        private void m_TBXPos_TextSubmitted(object sender, System.EventArgs e)
        {
            try
            {
                double dXNewPos = System.Convert.ToDouble( m_TBXPos.Text);
                dXNewPos = dXNewPos / m_posScaler.UnitScaler;
                m_posScaler.CheckRangeXPos( ref dXNewPos);
                // The timer is started before the write. Its tick runs CheckZoom and a refresh
                // after DelayValue ms, once the stage has had time to report the new position.
                timerStageTextField.Interval = (int)DelayValue;
                timerStageTextField.Start();
                HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevX.Set((double)dXNewPos);
                m_Observer.Update();
            }
            catch( Exception exep )
            {
                DebugSystem.Trace(exep.ToString());
                Console.WriteLine( "Exception: " + exep.Message );
                m_TBXPos.ShowValidationMessage( "Sorry, this is not a valid number." );
            }
        }
        private void m_TBYPos_TextSubmitted(object sender, EventArgs e)
        {
            try
            {
                double dYNewPos = System.Convert.ToDouble( m_TBYPos.Text);
                dYNewPos = dYNewPos / m_posScaler.UnitScaler;
                m_posScaler.CheckRangeYPos( ref dYNewPos);
                timerStageTextField.Interval = (int)DelayValue;
                timerStageTextField.Start();
                HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevY.Set((double)dYNewPos);
                m_Observer.Update();
            }
            catch( Exception exep )
            {
                DebugSystem.Trace(exep.ToString());
                Console.WriteLine( "Exception: " + exep.Message );
                m_TBYPos.ShowValidationMessage( "Sorry, this is not a valid number." );
            }
        }
        /// <summary>
        /// Ignored in widefield mode. Otherwise the typed value is divided by MeterFactor
        /// (1,000,000), so 150 becomes 0.00015, and is clamped by CheckRangeZPosition before it is
        /// written to Stage.ZPosition.
        /// </summary>
        private void m_TBZPos_TextSubmitted(object sender, EventArgs e)
        {
            try
            {
                if( m_bWidefield == false)
                {
                    double dZNewPos = System.Convert.ToDouble( m_TBZPos.Text);
                    dZNewPos = dZNewPos / m_posScaler.MeterFactor;
                    m_posScaler.CheckRangeZPosition( ref dZNewPos);
                    HWServerConnection.ServerStateNode_Root.Instance.Stage.ZPosition.Set((double)dZNewPos);
                    m_Observer.Update();
                    timerStageTextField.Interval = (int)DelayValue;
                    timerStageTextField.Start();
                }
            }
            catch( Exception exep )
            {
                DebugSystem.Trace(exep.ToString());
                Console.WriteLine( "Exception :" + exep.Message );
                m_TBZPos.ShowValidationMessage( "Sorry, this is not a valid number." );
            }
        }

        /// <summary>
        /// Both this handler and SelectedIndexChanged call SelectPosition. SelectPosition writes
        /// the server only when the index differs, so the second call makes no server write.
        /// </summary>
        private void m_ComboPositions_DropDownClose(object sender, System.EventArgs e)
        {
            SelectPosition(m_ComboPositions.SelectedIndex);
        }
        private void m_ComboPositions_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            SelectPosition(m_ComboPositions.SelectedIndex);
        }
        /// <summary>
        /// Commits a finished drag. The map position in micrometres is divided by 1,000,000 back to
        /// device units, clamped to the device X and Y range, and written.
        /// </summary>
        private void timerStage_Tick(object sender, System.EventArgs e)
        {
            PointF pos     = m_StageControl.Position;
            string sUnit   = m_posScaler.GetUnit();
            m_posScaler.SetUnit( "µm");
            double dXPos   = pos.X / m_posScaler.UnitScaler;
            double dYPos   = pos.Y / m_posScaler.UnitScaler;
            m_posScaler.CheckRangeXPos( ref dXPos);
            m_posScaler.CheckRangeYPos( ref dYPos);
            m_posScaler.SetUnit( sUnit);
            HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevX.Set((double)dXPos);
            HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevY.Set((double)dYPos);
            m_Observer.Update();
            // A one-shot: the timer stops after the first tick. The counter reset means the next
            // position notifications start a fresh count of four before CheckZoom runs.
            timerStage.Stop();	
            m_PosUpdateCounter = 0;

        }
        /// <summary>
        /// One-shot follow-up to a typed coordinate: it checks whether the new position is still
        /// inside the visible window, then refreshes all fields.
        /// </summary>
        private void timerStageTextField_Tick(object sender, System.EventArgs e)
        {
            timerStageTextField.Stop();	
            m_PosUpdateCounter = 0;
            CheckZoom();
            UpdatePositionControls();
        }
    
        /// <summary>
        /// Scrolling over the zoom-out button zooms out only for negative deltas. Each notch counts
        /// towards the step size that timerZoom_Tick sets when the burst ends.
        /// </summary>
        private void btnZoomOut_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseWheel (e);
            int nDelta = e.Delta;
            if( nWheelSpeed == 0)
            {
                // The first notch of a burst starts a 1500 ms window for zoom out. The zoom-in
                // button uses 400 ms. During the burst, the step size left by the previous burst
                // is still in effect.
                timerZoom.Interval = 1500;
                timerZoom.Start();
            }
            ++nWheelSpeed;
            if( nDelta < 0)
            {
                ZoomDown();
            }
        }
    
        private void btnZoomIn_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseWheel (e);
            int nDelta = e.Delta;
            if( nWheelSpeed == 0)
            {
                timerZoom.Interval = 400;
                timerZoom.Start();
            }
            ++nWheelSpeed;
            if( nDelta > 0)
            {
                ZoomUp();
            }
        }
        /// <summary>
        /// On success the map gets the new window from the scaler. On failure IncreaseZoomFactor
        /// has already put the old factor back, and the map keeps its range.
        /// </summary>
        void ZoomUp()
        {
            bool bTemp = m_posScaler.IncreaseZoomFactor();
            if( bTemp == true)
            {
                double xRangeMin = 0.0;
                double xRangeMax = 0.0;
                double yRangeMin = 0.0;
                double yRangeMax = 0.0;
                m_posScaler.GetVirtualRange(ref xRangeMin ,ref xRangeMax,ref yRangeMin, ref yRangeMax);
                m_StageControl.SetRangeX( (float) xRangeMin, (float)xRangeMax);
                m_StageControl.SetRangeY( (float) yRangeMin, (float)yRangeMax);
            }
        }
        /// <summary>
        /// Same pattern as ZoomUp. DecreaseZoomFactor never goes below a factor of 1.
        /// </summary>
        void ZoomDown()
        {
            bool bTemp = m_posScaler.DecreaseZoomFactor();
            if( bTemp == true)
            {
                double xRangeMin = 0.0;
                double xRangeMax = 0.0;
                double yRangeMin = 0.0;
                double yRangeMax = 0.0;
                m_posScaler.GetVirtualRange(ref xRangeMin ,ref xRangeMax,ref yRangeMin, ref yRangeMax);
                m_StageControl.SetRangeX( (float) xRangeMin, (float)xRangeMax);
                m_StageControl.SetRangeY( (float) yRangeMin, (float)yRangeMax);
            }
        }
        /// <summary>
        /// Returns true after zooming out one level when the current stage position lies outside
        /// the visible window widened by one image size on the upper side.
        /// </summary>
        bool CheckZoom()
        {
            double dValue = 1000000.0;
            double dXPos      = (double)HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevX.Get();
            double dYPos      = (double)HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevY.Get();       
            // Multiplying by 1,000,000 puts the position on the same scale as the virtual window,
            // which SetVirtualRange computed as MeterFactor times device values.
            double x = dXPos * dValue;
            double y = dYPos * dValue;
            float dImageSizeX = m_StageControl.ImageSizeX;
            float dImageSizeY = m_StageControl.ImageSizeY; 
            double xRangeMin=0.0;
            double xRangeMax=0.0;
            double yRangeMin=0.0;
            double yRangeMax=0.0;
            m_posScaler.GetVirtualRange(ref xRangeMin ,ref xRangeMax,ref yRangeMin, ref yRangeMax);
            // Example: window X 1000..3000, image 500, position 3600. Then 3600 > 3500, so the
            // view zooms out. Values are rounded to one decimal before comparing, so differences
            // below about 0.05 are ignored.
            if( (Math.Round(x,1) < Math.Round(xRangeMin,1))
                || (Math.Round(y,1) < Math.Round(yRangeMin,1)) 
                || (Math.Round(x,1) > Math.Round(xRangeMax + dImageSizeX,1))
                || (Math.Round(y,1) > Math.Round(yRangeMax + dImageSizeY,1))
                )
            {
                // The step is forced to 1 for this automatic zoom and then restored, so a large
                // step from fast scrolling does not make automatic zooming jump several levels.
                int nStepSize = m_posScaler.ZoomStepSize;
                m_posScaler.ZoomStepSize = 1;
                ZoomDown();
                m_posScaler.ZoomStepSize = nStepSize;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Example: five notches inside the window give a ZoomStepSize of 5 for later zooms. The
        /// step is always at least 1. The counter is cleared so the next notch starts a new burst.
        /// </summary>
        private void timerZoom_Tick(object sender, EventArgs e)
        {
            m_posScaler.ZoomStepSize = ( nWheelSpeed > 0 ? nWheelSpeed : 1);
            timerZoom.Stop();
            nWheelSpeed = 0;
        }

        /// <summary>
        /// Renames the selected position when the combo text is edited. Empty text, no selection,
        /// or text equal to the current name do nothing. A name already used by any entry shows a
        /// message and changes nothing.
        /// </summary>
        private void m_ComboPositions_TextChanged(object sender, System.EventArgs e)
        {
            int nSelectionIndex = m_ComboPositions.SelectedIndex;
            if( nSelectionIndex >= 0 && m_ComboPositions.Text.Length > 0)
            {
                string sOldName = (string)m_ComboPositions.Items[nSelectionIndex];
                if( sOldName.CompareTo( m_ComboPositions.Text) != 0)
                {
                    // The selected entry still holds its old name, so a changed text cannot match
                    // it. Any match therefore belongs to another entry.
                    foreach( string s in m_ComboPositions.Items)
                    {
                        if( s.CompareTo( m_ComboPositions.Text) == 0)
                        {
                            RALVONOMessageBox.Show( "The name '" + m_ComboPositions.Text + "' exists already!\r\n Please choose another name.");
                            return;
                        }
                    }
                    // SelectedPosition is written before PositionName, then the local item is
                    // replaced and the tooltips are rebuilt so they show the new name.
                    HWServerConnection.ServerStateNode_Root.Instance.Stage.SelectedPosition.Set((int)m_ComboPositions.SelectedIndex);
                    m_Observer.Update();
                    UpdateStagePosPSDOffsetValue(m_ComboPositions.SelectedIndex);
                    m_ComboPositions.Items[nSelectionIndex] = m_ComboPositions.Text;
                    HWServerConnection.ServerStateNode_Root.Instance.Stage.PositionName.Set((string)m_ComboPositions.Text);
                    UpdateToolTiptext();
                    m_Observer.Update();
                }
            }
        }
        /// <summary>
        /// Builds the tooltips for Replace, Clear and Apply Z-stack from the selected entry's name,
        /// and chooses the Z-stack button text. Without a selection only the first two tooltips are
        /// reset to their generic texts.
        /// </summary>
        void UpdateToolTiptext()
        {
            bool bEnhancedMode = (HWServerConnection.ServerStateNode_Root.Instance.Stage.StackDefinitionMode.Value == (int) BRABETIX.EStackDefinitionMode.ENHANCED);
            if( m_ComboPositions.SelectedIndex >= 0)
            {
                string sToolTip = "Redefine " + (string)m_ComboPositions.Items[m_ComboPositions.SelectedIndex];
                m_ToolTip.SetToolTip( btnReplacePos,sToolTip);
                sToolTip = "Clear " + (string)m_ComboPositions.Items[m_ComboPositions.SelectedIndex];
                m_ToolTip.SetToolTip( btnClearPos,sToolTip);
                if( m_CheckBoxSameStack.Checked)
                {
                    if( bEnhancedMode)
                        sToolTip = "Apply the current stack asymmetry for all positions";
                    else
                        sToolTip = "Apply current stack for all";
                }
                else
                {
                    sToolTip = "Apply current stack to " + (string)m_ComboPositions.Items[m_ComboPositions.SelectedIndex];
                }
                m_ToolTip.SetToolTip( m_ButtonZStack,sToolTip);
            }
            else
            {
                m_ToolTip.SetToolTip( btnReplacePos,"Redefine pos.");
                m_ToolTip.SetToolTip( btnClearPos,"Clear pos.");
            }
            // The button text changes to the asymmetry wording only when the mode is ENHANCED and
            // the same-stack option is on.
            if( bEnhancedMode && m_CheckBoxSameStack.Checked)
            {
                m_ButtonZStack.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleStage_MF_ApplyAsymmetry");
            }
            else
            {
                m_ButtonZStack.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleStage_MF_ApplyZStack");
            }
        }
        /// <summary>
        /// Holds the device limits, the Z limits, the active unit factor, the image size and the
        /// zoomed window. Virtual ranges and list bounds are stored as device values times
        /// MeterFactor (1,000,000), the same scale the map receives.
        /// </summary>
        class PositionScaler
        {
            public bool bShowAll = false;
            /// <summary>
            /// MinZoomFactor equal to MinZoomFactorDef means no smaller factor has been recorded.
            /// ResetZoomFactor only acts once a mark has brought it lower.
            /// </summary>
            public int MinZoomFactorDef   = 1000;
            public int MinZoomFactor      = 1000;
            public int ZoomFactor         = 1;
            public int ZMode              = (int)BRABETIX.EZUseMode.eUseGalvo;
            /// <summary>
            /// The factor from device values to the unit last passed to SetUnit: 1 for "m", 1000
            /// for "mm", 1,000,000 for "µm".
            /// </summary>
            public double UnitScaler       = 1.0;
            /// <summary>
            /// Fixed at 1,000,000. It scales device values for the virtual window, the list bounds,
            /// the image sizes and the Z field.
            /// </summary>
            public double MeterFactor      = 1000000.0;
            private double xMinPos         = 0;         // minimal x position device
            private double yMinPos         = 0;         // minimal y position device
            private double zMinPos         = 0;         // minimal z position device
            private double xMaxPos         = 0;         // maximal x position device
            private double yMaxPos         = 0;         // maximal y position device
            private double zMaxPos         = 0;         // maximal z position device
            private string sUnit           = "m";
            private double xVirtualRangeMin= 0;         // minimal x virtual range
            private double xVirtualRangeMax= 0;         // maximal x virtual range
            private double yVirtualRangeMin= 0;         // minimal y virtual range
            private double yVirtualRangeMax= 0;         // maximal y virtual range
            private double ZPositionMin    = 0;         // minimal z position
            private double ZPositionMax    = 0;         // maximal z position
            private double dImageSizeX     = 0;         // Image Size x
            private double dImageSizeY     = 0;         // Image Size y
            /// <summary>
            /// Smallest and largest listed X and Y, stored times MeterFactor by the
            /// Set...PositionList methods. Only the show-all check in SetVirtualRange reads them.
            /// </summary>
            private double dXminPositionList = 0.0;
            private double dXmaxPositionList = 0.0;
            private double dYminPositionList = 0.0;
            private double dYmaxPositionList = 0.0;
            /// <summary>
            /// Both start true. In the show-all check they decide whether the image-size margin is
            /// applied at the low or the high end of the listed positions.
            /// </summary>
            private bool bFlipXaxes = true;
            private bool bFlipYaxes = true;
            /// <summary>
            /// How many zoom levels one IncreaseZoomFactor or DecreaseZoomFactor call moves. It is
            /// set by button clicks, by wheel bursts and briefly by CheckZoom.
            /// </summary>
            public int ZoomStepSize =1;

            private string UnitImageSizeX = "m";
            private string UnitImageSizeY = "m";

            public PositionScaler()
            {
                InitUnitScaler();
            }
            /// <summary>
            /// X scales by MeterFactor when stored and Y when read. Both getters therefore return
            /// the value times MeterFactor: setting 0.0005 on either reads back as 500.
            /// </summary>
            public double PropImageSizeX
            {
                get
                {
                    return dImageSizeX;
                }
                set
                {
                    dImageSizeX = value * MeterFactor;
                }
            }
            public double PropImageSizeY
            {
                get
                {
                    return dImageSizeY * MeterFactor;
                }
                set
                {
                    dImageSizeY = value;
                }
            }
            public string PropUnitImageSizeX
            {
                get
                {
                    return UnitImageSizeX;
                }
                set
                {
                    UnitImageSizeX = value;
                }
            }
            public string PropUnitImageSizeY
            {
                get
                {
                    return UnitImageSizeY;
                }
                set
                {
                    UnitImageSizeY = value;
                }
            }
            /// <summary>
            /// Reloads the unit, the device and Z limits and the image sizes from the server, then
            /// sets UnitScaler. SetUnitScaler must run after GetPositionUnit so the factor matches
            /// the new unit.
            /// </summary>
            public void InitUnitScaler()
            {
                ModuleStageMarkandFind.GetPositionUnit( ref sUnit);
                ModuleStageMarkandFind.GetPosMin( ref xMinPos, ref yMinPos, ref zMinPos);
                ModuleStageMarkandFind.GetPosMax( ref xMaxPos, ref yMaxPos, ref zMaxPos);
                ModuleStageMarkandFind.GetZPositionRange( ref ZPositionMin, ref ZPositionMax, ref ZMode);
                SetUnitScaler();
                PropImageSizeX =  (double)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ImageSizeInfo.ImageSizeX.Get();
                PropUnitImageSizeY =  (string)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ImageSizeInfo.UnitImageSizeX.Get();
                PropImageSizeY =  (double)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ImageSizeInfo.ImageSizeY.Get();
                PropUnitImageSizeX =  (string)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ImageSizeInfo.UnitImageSizeY.Get();
            }
            /// <summary>
            /// Device values are stored times MeterFactor so they can be compared directly with the
            /// virtual window fields.
            /// </summary>
            public void SetXminPositionList( double dXmin)
            {
                dXminPositionList = dXmin * MeterFactor;
            }
            public void SetXmaxPositionList( double dXmax)
            {
                dXmaxPositionList = dXmax * MeterFactor;
            }
            public void SetYminPositionList( double dYmin)
            {
                dYminPositionList = dYmin * MeterFactor;
            }
            public void SetYmaxPositionList( double dYmax)
            {
                dYmaxPositionList = dYmax * MeterFactor;
            }
            public void SetFlipXaxes( bool bFlip)
            {
                bFlipXaxes = bFlip;
            }
            public void SetFlipYaxes( bool bFlip)
            {
                bFlipYaxes = bFlip;
            }
            /// <summary>
            /// Computes the visible window for a zoom factor, centred on the current stage position
            /// with a half-width of the device span divided by the factor, clipped to the device
            /// range. It returns false when the image would not fit or, in show-all mode, when a
            /// listed position falls outside.
            /// </summary>
            public bool SetVirtualRange( double factor)
            {
                bool bTemp = true;
                try
                {
                    double dDiffX = xMaxPos - xMinPos;
                    double dDiffY = yMaxPos - yMinPos;
                    double imgSizeX =  (double)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ImageSizeInfo.ImageSizeX.Get();
                    double imgSizeY =  (double)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ImageSizeInfo.ImageSizeY.Get();
                    double xCurrentPos = (double)HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevX.Get();
                    double yCurrentPos = (double)HWServerConnection.ServerStateNode_Root.Instance.Stage.PosDevY.Get();
                    // Zooming is only possible when the device span exceeds one image in both X
                    // and Y. Otherwise the else branch shows the whole device.
                    if((dDiffX > imgSizeX) && (dDiffY>imgSizeY) )
                    {
                        // Example: X range 0..0.1, position 0.05, factor 4 gives a half-width of
                        // 0.025, so 0.025..0.075 becomes 25000..75000. At position 0.09 the upper
                        // end 0.115 is clipped to 0.1.
                        double xPosMin = xCurrentPos - dDiffX / factor;
                        double xPosMax = xCurrentPos + dDiffX / factor;
                        if( xPosMin < xMinPos)
                            xPosMin = xMinPos;
                        if( xPosMax > xMaxPos)
                            xPosMax = xMaxPos;
                        xVirtualRangeMin = MeterFactor * xPosMin;
                        xVirtualRangeMax = MeterFactor * xPosMax;

                        double yPosMin = yCurrentPos - dDiffY / factor;
                        double yPosMax = yCurrentPos + dDiffY / factor;
                        if( yPosMin < yMinPos)
                            yPosMin = yMinPos;
                        if( yPosMax > yMaxPos)
                            yPosMax = yMaxPos;
                        yVirtualRangeMin = MeterFactor * yPosMin;
                        yVirtualRangeMax = MeterFactor * yPosMax;
                        // The factor is accepted only when position plus one image width still
                        // lies below the window's upper end on both axes. At 0.0998 with an image
                        // of 0.0005, 0.1003 is not below 0.1, so false is returned. The window
                        // fields are already written at this point, whatever is returned.
                        if( ( xCurrentPos + imgSizeX < xPosMax) && ( yCurrentPos + imgSizeY < yPosMax))
                        {
                            ZoomFactor = (int) factor;
                        }
                        else
                            bTemp = false;
                        // With X flipped, the lowest listed X minus one image width must not fall
                        // below the window minimum, and the highest listed X must not exceed the
                        // window maximum. Without flipping, the image margin is added to the
                        // highest X instead. Y follows the same rules, and any breach returns
                        // false.
                        if( bShowAll == true)
                        {
                            if( bFlipXaxes)
                            {
                                if( (dXminPositionList - (imgSizeX * MeterFactor)) < xVirtualRangeMin)
                                    bTemp = false;
                                if( xVirtualRangeMax < dXmaxPositionList)
                                    bTemp = false;
                            }
                            else
                            {
                                if( dXmaxPositionList + (imgSizeX * MeterFactor) > xVirtualRangeMax)
                                    bTemp = false;
                                if( xVirtualRangeMin > dXminPositionList)
                                    bTemp = false;
                            }
                            if( bFlipYaxes)
                            {
                                if( (dYminPositionList - (imgSizeY * MeterFactor)) < yVirtualRangeMin)
                                    bTemp = false;
                                if( yVirtualRangeMax < dYmaxPositionList)
                                    bTemp = false;
                            }
                            else
                            {
                                if( dYmaxPositionList + (imgSizeY * MeterFactor) > yVirtualRangeMax)
                                    bTemp = false;
                                if( yVirtualRangeMin > dYminPositionList)
                                    bTemp = false;
                            }
                        }
                    }
                    else
                    {
                        // The window falls back to the whole device range, and false tells callers
                        // the zoom was not accepted.
                        xVirtualRangeMax = xMaxPos * MeterFactor;
                        xVirtualRangeMin = xMinPos * MeterFactor;
                        yVirtualRangeMax = yMaxPos * MeterFactor;
                        yVirtualRangeMin = yMinPos * MeterFactor;
                        bTemp = false;
                    }
                }
                catch( Exception exep )
                {
                    DebugSystem.Trace(exep.ToString());
                    Console.WriteLine( "Exception :" + exep.Message );
                }
                return bTemp;
            }
            /// <summary>
            /// Changes the shared UnitScaler. Callers in the panel save GetUnit() first and call
            /// SetUnit again with it once they are done.
            /// </summary>
            public void SetUnit(string newUnit)
            {
                sUnit = newUnit;
                SetUnitScaler();
            }
            /// <summary>
            /// The new factor is kept only if SetVirtualRange accepts it. Otherwise the old factor
            /// is restored and false is returned.
            /// </summary>
            public bool IncreaseZoomFactor()
            {
                int nOldValue = ZoomFactor; 
                ZoomFactor += ZoomStepSize;
                bool bTemp = SetVirtualRange( ZoomFactor);
                if( bTemp == false)
                    ZoomFactor = nOldValue;
                return bTemp ;
            }
            /// <summary>
            /// Subtracts the step only when the factor is larger than the step, otherwise it drops
            /// to 1. For example 5 with a step of 3 gives 2, and 2 with a step of 3 gives 1.
            /// </summary>
            public bool DecreaseZoomFactor()
            {
            
                int nOldValue = ZoomFactor;
                ZoomFactor = (ZoomFactor > ZoomStepSize ? ZoomFactor = ZoomFactor - ZoomStepSize : 1);
                bool bTemp = SetVirtualRange( ZoomFactor);
                if( bTemp == false)
                    ZoomFactor = nOldValue;
                return bTemp ;
            }
            /// <summary>
            /// Returns false without touching the window when no mark has recorded a factor below
            /// the default.
            /// </summary>
            public bool ResetZoomFactor()
            {
                bool bTemp = false; 
                if( MinZoomFactor < MinZoomFactorDef)
                {
                    ZoomFactor = MinZoomFactor;
                    bTemp = SetVirtualRange( ZoomFactor);
                }
                
                return bTemp ;
            }
            /// <summary>
            /// Keeps the lowest ZoomFactor seen when a position is marked. InitMinZoomFactor
            /// restores the default after clear all.
            /// </summary>
            public void SetMinZoomFactor()
            {
                if( ZoomFactor < MinZoomFactor)
                {
                    MinZoomFactor = ZoomFactor;
                }
            }
            public void InitMinZoomFactor()
            {
                MinZoomFactor = MinZoomFactorDef;
            }
            /// <summary>
            /// Copies the stored window out. Callers pass these values straight to the map's
            /// SetRangeX and SetRangeY.
            /// </summary>
            public void GetVirtualRange(ref double xVRangeMin, ref double xVRangeMax, ref double yVRangeMin, ref double yVRangeMax)
            {
                xVRangeMin = xVirtualRangeMin;
                xVRangeMax = xVirtualRangeMax;
                yVRangeMin = yVirtualRangeMin;
                yVRangeMax = yVirtualRangeMax;
            }

            public void UpdateZPositionRange()
            {
                ModuleStageMarkandFind.GetZPositionRange( ref ZPositionMin, ref ZPositionMax, ref ZMode);
            }
            public string GetUnit()
            {
                return sUnit;
            }

            /// <summary>
            /// Factors are per metre: "mm" gives 1000, so 0.0125 shows as 12.5. A unit not listed
            /// leaves UnitScaler at its previous value.
            /// </summary>
            public void SetUnitScaler()
            {
                switch (sUnit)
                {
                    case "m":
                    {
                        UnitScaler = 1.0;
                    }
                        break;
                    case "cm":
                    {
                        UnitScaler = 100.0;
                    }
                        break;
                    case "mm":
                    {
                        UnitScaler = 1000.0;
                    }
                        break;
                    case "µm":
                    {
                        UnitScaler = 1000000.0;
                    }
                        break;
                    case "nm":
                    {
                        UnitScaler = 1000000000.0;
                    }
                        break;
                }
            }
            /// <summary>
            /// Converts a value in the given unit to micrometres: "mm" gives 1000 and "nm" gives
            /// 0.001. Any unlisted unit gives 1.
            /// </summary>
            public float GetUnitScalerMicroMeter(string sUnit)
            {
                float fUnitScaler = (float) 1.0;
                switch (sUnit)
                {
                    case "m":
                    {
                        fUnitScaler = (float) 1000000.0;
                    }
                        break;
                    case "cm":
                    {
                        fUnitScaler = (float) 10000.0;
                    }
                        break;
                    case "mm":
                    {
                        fUnitScaler = (float) 1000.0;
                    }
                        break;
                    case "µm":
                    {
                        fUnitScaler = (float) 1.0;
                    }
                        break;
                    case "nm":
                    {
                        fUnitScaler = (float) 0.001;
                    }
                        break;
                    default:
                    {
                        fUnitScaler = (float) 1.0;
                    }
                        break;
                }
                return fUnitScaler;
            }

            /// <summary>
            /// Clamps to the device X range. Double.CompareTo orders NaN below every number, so a
            /// NaN input is replaced by the minimum.
            /// </summary>
            public void CheckRangeXPos( ref double xPos)
            {
                if( xPos.CompareTo( xMinPos) < 0)
                  xPos = xMinPos;
                if( xPos.CompareTo( xMaxPos) > 0)
                  xPos = xMaxPos;
            }
            public void CheckRangeYPos( ref double yPos)
            {
                if( yPos.CompareTo( yMinPos) < 0)
                  yPos = yMinPos;
                if( yPos.CompareTo( yMaxPos) > 0)
                  yPos = yMaxPos;
            }
            /// <summary>
            /// Uses the device Z limits from the third entries of PosDevMinList and PosDevMaxList,
            /// not the Z range that CheckRangeZPosition uses.
            /// </summary>
            public void CheckRangeZPos( ref double zPos)
            {
                if( zPos.CompareTo( zMinPos) < 0)
                    zPos = zMinPos;
                if( zPos.CompareTo( zMaxPos) > 0)
                    zPos = zMaxPos;
            }
            /// <summary>
            /// The lower bound is ZPositionMin. The upper bound is 98 percent of ZPositionMax,
            /// except in the virtual z-wide mode read from Acquire.ZPositionMode, where the full
            /// maximum is allowed. For example, a maximum of 200 caps input at 196.
            /// </summary>
            public void CheckRangeZPosition( ref double zPosition)
            { 
                if( zPosition.CompareTo( ZPositionMin) < 0)
                    zPosition = ZPositionMin;
                double dFactor = 0.98;
                BRABETIX.EZUseMode ZMode = (BRABETIX.EZUseMode)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ZPositionMode.Get();
                if( ZMode == BRABETIX.EZUseMode.E_Z_WIDE_USE_VIRTUAL)
                {
                    dFactor = 1.0;
                }
                if( zPosition.CompareTo( ZPositionMax * dFactor) > 0)
                    zPosition = ZPositionMax * dFactor;
            }
            /// <summary>
            /// Returns the raw device limits. InitStageControl multiplies them by the µm UnitScaler
            /// itself.
            /// </summary>
            public void GetRangeXPos( ref double xMin, ref double xMax)
            {
                xMin = xMinPos;
                xMax = xMaxPos;
            }
            public void GetRangeYPos (ref double yMin, ref double yMax)
            {
                yMin = yMinPos;
                yMax = yMaxPos;
            }
            public void SetShowAll( bool bValue)
            {
                bShowAll = bValue;
            }
        }
    }
}
