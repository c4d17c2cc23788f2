/*
 * Builds and keeps in sync a panel of acquisition experiment settings: checkboxes and radio-button
 * groups that mirror values held in HWServerConnection state nodes and GUISubject nodes. The
 * constructor registers those nodes with one observer. InitControl then loads resources, and
 * CreateControls builds, fills and lays out the controls in a fixed order, because later controls
 * are placed relative to earlier ones. Going out, the change handlers write a control's value to
 * its node and then call m_Observer.Update. Coming in, OnUpdateObserver checks which nodes changed
 * and calls the matching Update, Enable or shutter-forcing methods, while ResizeControls restacks
 * the visible controls and resizes the panel. The two shutter-forcing methods share
 * m_nOldShutterMode so that the user's shutter choice can be put back later.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using SoftwarePatterns;
using VelmeTro.GUI;
using ResLibrary;
using HWServerConnection;
using GUISubject;

namespace LASLife.Modules
{
    /// <summary>
    /// The controls exist only after CreateControls has run. The TIRF group exists only when
    /// CanDoTIRF was true at construction, which is why every later use of the TIRF controls is
    /// guarded by m_bCanDoTIRF.
    /// </summary>
    public class ModuleSetupExpSettingsWF : LMSControlPanel
    {
        /// <summary>
        /// Single-bit masks that GetReasonString tests one after another against a reason value.
        /// They are powers of two running from 0x01 up to 0x10000.
        /// </summary>
        private const int REASON1 = 0x01;
        private const int REASON2 = 0x02;
        private const int REASON3 = 0x04;
        private const int REASON4 = 0x08;
        private const int REASON5 = 0X10;
        private const int REASON6 = 0x20;
        private const int REASON7 = 0x40;
        private const int REASON8 = 0x80;
        private const int REASON9 = 0x100;
        private const int REASON10 = 0x200;
        private const int REASON11 = 0x400;
        private const int REASON12 = 0x800;
        private const int REASON13 = 0x1000;
        private const int REASON14 = 0x2000;
        private const int REASON16 = 0x8000;
        private const int REASON17 = 0x10000;
        // services
        private SoftwarePatterns.IObserver m_Observer;

        // controls
        protected LMSRadioButton m_RadioButtonNoShutterControl;
        /// <summary>
        /// The shutter radio buttons carry Tag 1 here and Tag 2 on the next line, and the
        /// no-shutter button carries Tag 0. DisplayShutterMode matches these Tags against the
        /// Microscope.ShutterMode value, and the three handlers write the same numbers.
        /// </summary>
        protected LMSRadioButton m_RadioButtonAfterEachSequence;
        protected LMSRadioButton m_RadioButtonAfterEachImage;
        /// <summary>
        /// Frame that holds the three shutter radio buttons. It is shown only when the sequencer
        /// can be used, is not blocked by the product flags and its checkbox is checked. At
        /// construction, its bottom edge sets the panel height.
        /// </summary>
        protected RALVONOFrameLabel m_FrameLabelShutter;
        protected LMSCheckBox m_CheckBoxSameIntensity;
        protected LMSCheckBox m_CheckBoxSameZoom;
        protected LMSCheckBox m_CheckBoxFretMode;
        protected LMSButton m_ButtonFocusCorSetup;	
        /// <summary>
        /// The sequencer checkbox. Besides writing its own node, its Checked state decides whether
        /// the shutter group is enabled (EnableShutterControls), whether the shutter frame is
        /// visible, and whether the frame gets a row in ResizeControls.
        /// </summary>
        protected LMSCheckBox m_CheckBoxSequencerUse;	
        protected LMSCheckBox m_CheckBoxSequencerTimestampsUse;	
        protected LMSCheckBox m_CheckBoxExtendedSequencerControlUse;	
        /// <summary>
        /// Checked exactly when the acquire data source is Online_SYNC. Toggling it writes
        /// GUISubjectNode.SingleImageCapture, not the data source node.
        /// </summary>
        protected LMSCheckBox m_CheckBoxSingleImageCapture;		
        protected LMSCheckBox m_CheckBoxMicManual;
        protected LMSCheckBox m_CheckBoxLamp;
        protected RALVONOFrameLabel m_FrameLabelSequence;
        /// <summary>
        /// Stack-flow radio buttons. LambdaZ carries Tag 1 and ZLambda carries Tag 2, and these are
        /// the values OnChangeStackFlowMode writes to ChannelList.StackFlowMode.
        /// </summary>
        protected LMSRadioButton m_RadioButtonLambdaZ;
        protected LMSRadioButton m_RadioButtonZLambda;
        /// <summary>
        /// A child of m_FrameLabelSequence. It shows m_ImageStackWinkle for stack-flow mode 1 and
        /// m_ImageStack for mode 2, and ResizeControls centres it vertically in the frame.
        /// </summary>
        protected PictureBox m_PictureBoxSequence;
        /// <summary>
        /// Relative-focus-correction checkbox, placed inside the sequence frame below ZLambda. Its
        /// visibility, enabling and checked state all come from UpdateCheckBoxApplyRFC.
        /// </summary>
        protected LMSCheckBox m_CheckBoxActivateRFC;
        protected RALVONOFrameLabel m_FrameLabelTIRFConfig;
        /// <summary>
        /// TIRF configuration buttons, with Tag 1 for Auto and Tag 2 for Expert. The shared handler
        /// ignores the Tags and decides only from whether Expert is checked.
        /// </summary>
        protected LMSRadioButton m_RadioButtonTIRFConfigAuto;
        protected LMSRadioButton m_RadioButtonTIRFConfigExpert;
        
        /// <summary>
        /// Shutter mode saved before a forced override, or -1 when nothing is saved.
        /// SetOverlapCompatibleShutterMode and SetILLEDCompatibleShutterMode both store into it
        /// only while it is -1, and both reset it to -1 after writing it back. Repeated forcing
        /// therefore keeps the first saved value, and whichever of the two methods takes its
        /// restore path first puts it back.
        /// </summary>
        protected int m_nOldShutterMode = -1;
        /// <summary>
        /// Both images are loaded in InitControl and swapped into m_PictureBoxSequence according to
        /// the stack-flow mode.
        /// </summary>
        protected Image m_ImageStack;
        protected Image m_ImageStackWinkle;

        /// <summary>
        /// Collects the three sequencer-related checkboxes. It is created in InitControl, and the
        /// CreateUse methods add to it, so InitControl has to run before CreateControls or those
        /// Add calls would hit a null list.
        /// </summary>
        protected ArrayList m_aSequencerControls;

        protected Bitmap m_Bitmap_Chain;

        /// <summary>
        /// Read once from Camera.CanDoTIRF in the constructor and never registered with the
        /// observer. It decides whether CreateTIRFControls runs, and it guards every later touch of
        /// the TIRF controls, which stay null when it is false.
        /// </summary>
        protected bool m_bCanDoTIRF;

        /// <summary>
        /// Each enabler is built around one control or frame in the matching Create method and kept
        /// in a field here.
        /// </summary>
        private ScanDependentEnabler m_EnablerFretMode;
        private ScanDependentEnabler m_EnablerSequencerUse;
        private ScanDependentEnabler m_EnablerSequencerTimestampsUse;
        private ScanDependentEnabler m_EnablerExtendedSequencerControlUse;
        private ScanDependentEnabler m_EnablerSingleImageCapture;
        private ScanDependentEnabler m_EnablerTIRFConfig;
        private ScanDependentEnabler m_EnablerSequence;
        private ScanDependentEnabler m_EnablerShutter;

        /// <summary>
        /// The constructor
        /// </summary>
        public ModuleSetupExpSettingsWF()
        {
            // Link the help
            LinkHelp("DLG_acquire_experiment_settings.html");

            // create the observer
            m_Observer = SoftwarePatterns.SubjectManager.CreateObserver( "ModuleSetupExpSettingsWF");
            // Routes the observer's update event to OnUpdateObserver, which sorts out which of the
            // nodes registered below have changed.
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            // registers the observer
            m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.StackFlowMode);
            m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.IsSameIntensityForSameFluoChromActive);
            m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoFRETMode);
            m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode);
            m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType);
            m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Camera.IsFRETModeActive);			
            m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.CanDoSequencer);			
            m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.IsSequencerUseEnabled);			
            m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.CanSequencerControlTheWholeSequence);			
            m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ReasonForNotControlTheWholeSequence);
            m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Microscope.CanDoShutterMode);
            m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Microscope.ShutterMode);
            m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.IsSameZoomForAllChannelsActive);
            m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.CanDoZoom);
            m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.CanDoRelFocusCorrection);
            m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.IsRelFocusCorrectionPossible);
            m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.IsRelFocusCorrectionActive);
            m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType);
            // GUISubject flags. When either is true the sequencer, timestamp and extended-control
            // checkboxes are treated as blocked; several methods OR them into bCanDoSequencerExt.
            m_Observer.Register( GUISubject.GUISubjectNode.Instance.IsProductCodeELF);
            m_Observer.Register( GUISubject.GUISubjectNode.Instance.IsAF6000EWithoutLicense);

            m_Observer.Register( GUISubject.GUISubjectNode.Instance.SingleImageCapture);
            m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Camera.IsSequencerTimestampsUseEnabled);
            m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Camera.IsExtendedSequencerControlUseEnabled);			
            m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Camera.IsExtendedSequencerControlSupported);
            m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Camera.IsTIRFCalibrated);
            m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Camera.TIRFManualMode);

            m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Acquire.EnableMicManual);
            m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Camera.HighSpeedModeActive);
            m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Microscope.ILLEDIllumination.CodedSliderMode);
            // The channel list is registered as a whole. The per-channel IsILLEDValid and
            // ContrastingMethod nodes are registered only for the channels present now, because
            // this loop runs only in the constructor.
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList);
            foreach( ServerStateNode_CameraChannel Channel in HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList)
            {
                m_Observer.Register( Channel.IsILLEDValid);
                m_Observer.Register( Channel.ContrastingMethod);
            }
            // The cast unboxes the node value, so a value that is not a boxed bool throws here and
            // the constructor fails.
            m_bCanDoTIRF = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoTIRF.Get();
            m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoOverlapMode);
            m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Camera.OverlapModeActive);
            m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep);

            // InitControl must come first: it creates m_aSequencerControls and loads the stack
            // images that the Create and Update methods rely on.
            this.InitControl();
            this.CreateControls();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Releases the observer created in the constructor, then leaves the remaining cleanup
            // to the base class.
            if (m_Observer != null)
            {
                //remove the observer
                m_Observer.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Is executed, when the observer informs the node about a update
        /// </summary>
        private void OnUpdateObserver(object sender, EventArgs e)
        {
            #region OnUpdateObserver
            // The checks below are independent rather than else-if, so a single notification can
            // run several update methods. For example, a change to CanDoFRETMode alone runs the
            // FRET, sequencer, sequence and GIST updates and then a resize.
            if( m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.IsTIRFCalibrated))
            {
                UpdateTIRFControls();
            }
            if(m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Microscope.ShutterMode))
            {
                UpdateShutterControls();
            }
            // A capability change only re-evaluates which shutter controls are enabled; the
            // selected mode is left as it is.
            if( m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Microscope.CanDoShutterMode))
            {
                EnableShutterControls();
            }
            if( m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.StackFlowMode))
            {
                UpdateSequenceControls();
            }
            // RFC activation only affects the RFC checkbox, which UpdateUseSequencerControls
            // refreshes through UpdateCheckBoxApplyRFC.
            if( m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.IsRelFocusCorrectionActive))
            {
                UpdateUseSequencerControls();
            }
            // RFC capability changes the sequence frame's height in ResizeControls, so a relayout
            // follows. UpdateUseSequencerControls already calls ResizeControls, so the layout runs
            // twice here.
            if( m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.CanDoRelFocusCorrection))
            {
                UpdateUseSequencerControls();
                ResizeControls();
            }
            if( m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.IsSameIntensityForSameFluoChromActive))
            {
                // Copies the node value into the checkbox. The checkbox's change handler writes
                // the same value back to the node.
                m_CheckBoxSameIntensity.Checked = 
                    (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.IsSameIntensityForSameFluoChromActive.Get();
            }
            if( m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.IsSameZoomForAllChannelsActive))
            {
                m_CheckBoxSameZoom.Checked = 
                    (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.IsSameZoomForAllChannelsActive.Get();			
            }
            // ATL mode feeds FRET visibility, GIST hiding and the layout, and zoom capability
            // feeds the SameZoom row, so any of these three changes triggers the full refresh
            // below.
            if( m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoFRETMode) ||
                m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode) ||
                m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.CanDoZoom) )
            {
                // Set from zoom capability first. UpdateControlsForGIST, called below, can then
                // hide it again while GIST is active.
                m_CheckBoxSameZoom.Visible = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.CanDoZoom.Get();	
                UpdateFRETModeControls();
                UpdateUseSequencerControls();
                UpdateSequenceControls();
                UpdateControlsForGIST();

                ResizeControls();
            }
            if( m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Camera.IsFRETModeActive))
            {
                UpdateFRETModeControls();
            }
            if( m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.CanDoSequencer))
            {
                UpdateUseSequencerControls();	
                ResizeControls();
            }
            // Changes in sequencer use, whole-sequence control, RFC possibility, timestamps or
            // extended control refresh only the sequencer group. UpdateUseSequencerControls ends
            // with its own ResizeControls.
            if (m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.IsSequencerUseEnabled)
                || m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.CanSequencerControlTheWholeSequence) 
                || m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.IsRelFocusCorrectionPossible)
                || m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Camera.IsSequencerTimestampsUseEnabled)
                || m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Camera.IsExtendedSequencerControlUseEnabled))
            {
                UpdateUseSequencerControls();	
            }
            // The product flags change which sequencer rows exist, hence the update and relayout.
            if( m_Observer.HasEntryChanged( GUISubject.GUISubjectNode.Instance.IsProductCodeELF) ||
                m_Observer.HasEntryChanged( GUISubject.GUISubjectNode.Instance.IsAF6000EWithoutLicense))
            {
                UpdateUseSequencerControls();	
                ResizeControls();
            }
            // Re-derives the single-image checkbox from the data source type.
            if( m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType))
            {
                UpdateSingleImageControls();
            }
            if( m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Camera.TIRFManualMode))
            {
                UpdateTIRFMode();
            }
            if( m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Acquire.EnableMicManual))
            {
                UpdateMicManualControls();
            }
            // Overlap capability and overlap activity both feed the rule that forces
            // after-sequence shuttering.
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoOverlapMode))
            {
                SetOverlapCompatibleShutterMode();
            }
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.OverlapModeActive))
            {
                SetOverlapCompatibleShutterMode();
            }
            // High speed affects both forcing rules, so both are re-evaluated. The overlap rule
            // runs first and the ILLED rule second, so when both would force, the ILLED rule's
            // mode 2 is the one that stays.
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.HighSpeedModeActive))
            {
                SetOverlapCompatibleShutterMode();
                SetILLEDCompatibleShutterMode();
            }
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Microscope.ILLEDIllumination.CodedSliderMode))
            {
                SetILLEDCompatibleShutterMode();
            }
            // CanDoILLED is read again on every notification. While it is false, changes to a
            // channel's IsILLEDValid are ignored here.
            bool bCanDoIlled = (bool)HWServerConnection.ServerStateNode_Root.Instance.Microscope.CanDoILLED.Get();
            if (bCanDoIlled)
            {
                // Walks the current channel list and calls SetILLEDCompatibleShutterMode once for
                // each channel whose IsILLEDValid changed, so two changed channels mean two calls.
                foreach (ServerStateNode_CameraChannel Channel in HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList)
                {
                    if (m_Observer.HasEntryChanged(Channel.IsILLEDValid))
                    {
                        SetILLEDCompatibleShutterMode();
                    }
                }
            }
            #endregion
        }

        #region Change Handlers
        private void m_CheckBoxSameIntensity_CheckedChanged(object sender, System.EventArgs e)
        {
            // Writes the checkbox state straight to the node and then lets the observer Update.
            HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.IsSameIntensityForSameFluoChromActive.Set( m_CheckBoxSameIntensity.Checked);
            m_Observer.Update();
        }
        private void m_CheckBoxSameZoom_CheckedChanged(object sender, System.EventArgs e)
        {
            HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.IsSameZoomForAllChannelsActive.Set( m_CheckBoxSameZoom.Checked);
            m_Observer.Update();
        }
        private void m_CheckBoxFretMode_CheckedChanged(object sender, System.EventArgs e)
        {
            HWServerConnection.ServerStateNode_Root.Instance.Camera.IsFRETModeActive.Set( m_CheckBoxFretMode.Checked);
            m_Observer.Update();
        }
        private void m_CheckBoxSequencerUse_CheckedChanged(object sender, System.EventArgs e)
        {
            // Turning the sequencer on also turns timestamps on. Turning it off clears both
            // timestamps and extended sequencer control, while turning it on leaves extended
            // control as it was.
            bool bChecked = m_CheckBoxSequencerUse.Checked;
            HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.IsSequencerUseEnabled.Set( bChecked);
            HWServerConnection.ServerStateNode_Root.Instance.Camera.IsSequencerTimestampsUseEnabled.Set( bChecked);
            if (!bChecked)
                HWServerConnection.ServerStateNode_Root.Instance.Camera.IsExtendedSequencerControlUseEnabled.Set( bChecked);
            m_Observer.Update();
            // Shutter enabling and the sequencer group both read this checkbox, so both are
            // refreshed directly after the writes.
            EnableShutterControls();
            UpdateUseSequencerControls();
        }
        private void m_CheckBoxSequencerTimestampsUse_CheckedChanged(object sender, System.EventArgs e)
        {
            // A direct write of the timestamp checkbox state. UpdateUseSequencerTimestampsControls
            // later keeps the box unchecked and disabled whenever the sequencer is not in use.
            HWServerConnection.ServerStateNode_Root.Instance.Camera.IsSequencerTimestampsUseEnabled.Set( m_CheckBoxSequencerTimestampsUse.Checked);
            m_Observer.Update();
        }
        /// <summary>
        /// Wired to Click rather than CheckedChanged, so this write follows a user click. The
        /// Checked assignments in UpdateUseESCControls do not come through this method.
        /// </summary>
        private void m_CheckBoxExtendedSequencerControlUse_Click(object sender, System.EventArgs e)
        {
            bool bChecked = m_CheckBoxExtendedSequencerControlUse.Checked;
            HWServerConnection.ServerStateNode_Root.Instance.Camera.IsExtendedSequencerControlUseEnabled.Set( bChecked);
            m_Observer.Update();
        }
        private void m_CheckBoxMicManual_CheckedChanged(object sender, System.EventArgs e)
        {
            // Copies the checkbox state into EnableMicManual through its Value property, then lets
            // the observer Update.
            if (m_CheckBoxMicManual.Checked)
            {
                HWServerConnection.ServerStateNode_Root.Instance.Acquire.EnableMicManual.Value = true;
            }
            else
            {
                HWServerConnection.ServerStateNode_Root.Instance.Acquire.EnableMicManual.Value = false;
            }
            m_Observer.Update();
        }
        private void m_CheckBoxLamp_CheckedChanged(object sender, System.EventArgs e)
        {
        }

        private void m_CheckBoxActivateRFC_CheckedChanged(object sender, System.EventArgs e)
        {
            // Writes the RFC activation flag. UpdateCheckBoxApplyRFC later shows it as checked
            // only while correction is possible.
            HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.IsRelFocusCorrectionActive.Set( m_CheckBoxActivateRFC.Checked);
            m_Observer.Update();
        }

        private void OnChangeStackFlowMode( object sender, System.EventArgs e)
        {
            // Only radio buttons are handled. The new mode is the sender's Tag, which is 1 for
            // LambdaZ and 2 for ZLambda.
            if( sender is LMSRadioButton)
            {
                LMSRadioButton rb = (LMSRadioButton)sender;
                int nNewMode = (int)rb.Tag;
                int nOldMode = (int)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.StackFlowMode.Get();
                // Writing only when the mode differs means the Checked assignments in
                // UpdateSequenceControls, which arrive here with the current mode, produce no
                // write and no Update.
                if( nNewMode != nOldMode)
                {
                    HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.StackFlowMode.Set( nNewMode);
                    m_Observer.Update();
                    // Mode 1 shows m_ImageStackWinkle and any other mode shows m_ImageStack, the
                    // same pairing UpdateSequenceControls uses.
                    if( nNewMode == 1)
                    {
                        m_PictureBoxSequence.Image = m_ImageStackWinkle;
                    }
                    else
                    {
                        m_PictureBoxSequence.Image = m_ImageStack;
                    }
                }
            }
        }
        private void OnChangeTIRFonfig(object sender, EventArgs ea)
        {
            // Auto counts as whatever is not Expert. Both buttons share this handler, and the
            // value is computed from Expert.Checked alone, so the unchecking event and the
            // checking event both write the same value.
            if (m_RadioButtonTIRFConfigExpert.Checked)
            {
                HWServerConnection.ServerStateNode_Root.Instance.Camera.TIRFManualMode.Set(true);
            }
            else
            {
                HWServerConnection.ServerStateNode_Root.Instance.Camera.TIRFManualMode.Set(false);
            }
            m_Observer.Update();
        }
        private void m_RadioButtonNoShutterControl_CheckedChanged(object sender, System.EventArgs e)
        {
            // Writes the fixed mode 0 without looking at Checked. The two handlers below write 1
            // and 2 in the same way, matching the buttons' Tags.
            HWServerConnection.ServerStateNode_Root.Instance.Microscope.ShutterMode.Set(0);
            m_Observer.Update();
        }

        private void m_RadioButtonAfterEachSequence_CheckedChanged(object sender, System.EventArgs e)
        {
            HWServerConnection.ServerStateNode_Root.Instance.Microscope.ShutterMode.Set(1);
            m_Observer.Update();
        }

        private void m_RadioButtonAfterEachImage_CheckedChanged(object sender, System.EventArgs e)
        {
            HWServerConnection.ServerStateNode_Root.Instance.Microscope.ShutterMode.Set(2);
            m_Observer.Update();
        }

        private void m_CheckBoxSingleImageCapture_CheckedChanged(object sender, System.EventArgs e)
        {
            // Writes the GUI-side SingleImageCapture flag. The data source node, which drives the
            // checkbox's displayed state, is not written here.
            GUISubject.GUISubjectNode.Instance.SingleImageCapture.Set( m_CheckBoxSingleImageCapture.Checked);
            m_Observer.Update();
        }

        #endregion

        /// <summary>
        /// Is called when the control wants to adjust size and position.
        /// </summary>
        protected override void OnResize(System.EventArgs e)
        {
            // The base resize runs first. ResizeControls then restacks the controls and may change
            // Height, which raises another resize; that second pass stops because Height already
            // equals the computed value.
            base.OnResize (e);
            this.ResizeControls();
        }

        protected void InitControl()
        {
            // Caption, bitmaps and the stack images are looked up in ResLibrary by string ID.
            this.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_Caption");
            this.Name = "ModuleSetupExpSettingsWF";
            this.m_Bitmap_Chain = ResLibrary.ResObj.Instance.GetBitmap("ID_Bitmap_Chain");
            this.m_ImageStack = ResLibrary.ResObj.Instance.GetBitmap("ID_ANIMATION_STACK");
            this.m_ImageStackWinkle = ResLibrary.ResObj.Instance.GetBitmap("ID_ANIMATION_STACKWINKLE");
            this.m_aSequencerControls = new ArrayList();
        }
        
        protected void CreateControls()
        {
            // Creation order matters. CreateTIRFControls reads m_CheckBoxSameIntensity and
            // m_RadioButtonLambdaZ, CreateShutterControls places its frame below
            // m_FrameLabelSequence, and its EnableShutterControls call reads
            // m_CheckBoxSequencerUse, so all of those must be created earlier in this list.
            this.CreateSameIntensityControl();
            this.CreateFRETModeControls();
            this.CreateUseSequencerControls();
            this.CreateUseSequencerTimestampsControls();
            this.CreateUseESCControls();
            this.CreateSingleImageControls();
            this.CreateLampControls();
            this.CreateSequenceControls();
            this.CreateShutterControls();
            this.CreateMicManualControls();
            if( m_bCanDoTIRF)
            {
                this.CreateTIRFControls();
            }

            // Once every control exists, the Update methods load the current node values into
            // them. UpdateUseSequencerControls also runs ResizeControls.
            this.UpdateSequenceControls();
            this.UpdateShutterControls();
            this.UpdateFRETModeControls();
            this.UpdateUseSequencerControls();	
            if( m_bCanDoTIRF)
            {
                this.UpdateTIRFControls();
            }

            // With the creation-time positions, SameIntensity ends at 55, the sequence frame spans
            // 65 to 155 and the shutter frame spans 165 to 285, which gives a panel height of 295.
            this.Height = this.m_FrameLabelShutter.Bottom + 10;
            this.SendSizeChangedEvent();
        }

        protected void CreateSameIntensityControl()
        {
            m_CheckBoxSameIntensity = new LMSCheckBox();
            m_CheckBoxSameIntensity.Name = "m_CheckBoxSameIntensity";
            m_CheckBoxSameIntensity.Anchor = ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left);
            m_CheckBoxSameIntensity.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_SameIntensity");
            m_CheckBoxSameIntensity.Checked = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.IsSameIntensityForSameFluoChromActive.Get();
            m_CheckBoxSameIntensity.CheckedChanged += new EventHandler(this.m_CheckBoxSameIntensity_CheckedChanged);
            // Starts at a fixed position; ResizeControls later re-places this checkbox and the
            // ones below it.
            m_CheckBoxSameIntensity.Location = new Point( 10, 30);
            m_CheckBoxSameIntensity.Size = new Size( 200, 25);
            this.Controls.Add( m_CheckBoxSameIntensity);
            
            m_CheckBoxSameZoom = new LMSCheckBox();
            m_CheckBoxSameZoom.Name = "m_CheckBoxSameZoom";
            m_CheckBoxSameZoom.Anchor = ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left);
            m_CheckBoxSameZoom.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_SameZoom");
            m_CheckBoxSameZoom.Checked = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.IsSameZoomForAllChannelsActive.Get();
            m_CheckBoxSameZoom.CheckedChanged += new EventHandler(this.m_CheckBoxSameZoom_CheckedChanged);
            // SameZoom is created at the same point as SameIntensity. ResizeControls moves it
            // below SameIntensity when zoom is available.
            m_CheckBoxSameZoom.Location = new Point( 10, 30);
            m_CheckBoxSameZoom.Size = new Size( 200, 25);	
            // Hidden when the channel list cannot zoom. OnUpdateObserver and UpdateControlsForGIST
            // recompute this later.
            m_CheckBoxSameZoom.Visible = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.CanDoZoom.Get();	
            this.Controls.Add( m_CheckBoxSameZoom);
        }

        protected void CreateFRETModeControls()
        {
            m_CheckBoxFretMode = new LMSCheckBox();
            m_CheckBoxFretMode.Name = "m_CheckBoxFretMode";
            m_CheckBoxFretMode.Anchor = ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left);
            m_CheckBoxFretMode.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_ActivateFretMode");
            m_CheckBoxFretMode.CheckedChanged += new EventHandler(this.m_CheckBoxFretMode_CheckedChanged);
            // Location, Checked, Enabled and Visible are left to UpdateFRETModeControls and
            // ResizeControls.
            m_EnablerFretMode = new ScanDependentEnabler( m_CheckBoxFretMode);
            this.Controls.Add( m_CheckBoxFretMode);
        }

        protected void CreateUseSequencerControls()
        {
            ToolTip ToolTip1 = new ToolTip();
            m_CheckBoxSequencerUse = new LMSCheckBox();
            m_CheckBoxSequencerUse.Name = "m_CheckBoxSequencerUse";
            m_CheckBoxSequencerUse.Anchor = ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left);
            m_CheckBoxSequencerUse.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_UseSequencerBoard");
            m_CheckBoxSequencerUse.CheckedChanged += new EventHandler(this.m_CheckBoxSequencerUse_CheckedChanged);
            m_EnablerSequencerUse = new ScanDependentEnabler( m_CheckBoxSequencerUse);
            this.Controls.Add( m_CheckBoxSequencerUse);
            // Added both to the panel and to m_aSequencerControls, as are the timestamp and
            // extended-control boxes.
            this.m_aSequencerControls.Add( m_CheckBoxSequencerUse);
        }

        protected void CreateUseSequencerTimestampsControls()
        {
            ToolTip ToolTip1 = new ToolTip();
            m_CheckBoxSequencerTimestampsUse = new LMSCheckBox();
            m_CheckBoxSequencerTimestampsUse.Name = "m_CheckBoxSequencerTimestampsUse";
            m_CheckBoxSequencerTimestampsUse.Anchor = ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left);
            m_CheckBoxSequencerTimestampsUse.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_UseSequencerTimestamps");
            m_CheckBoxSequencerTimestampsUse.CheckedChanged += new EventHandler(this.m_CheckBoxSequencerTimestampsUse_CheckedChanged);
            m_EnablerSequencerTimestampsUse = new ScanDependentEnabler( m_CheckBoxSequencerTimestampsUse);
            this.Controls.Add( m_CheckBoxSequencerTimestampsUse);
            this.m_aSequencerControls.Add( m_CheckBoxSequencerTimestampsUse);
        }

        protected void CreateUseESCControls()
        {
            ToolTip ToolTip1 = new ToolTip();
            m_CheckBoxExtendedSequencerControlUse = new LMSCheckBox();
            m_CheckBoxExtendedSequencerControlUse.Name = "m_CheckBoxSequencerESCUse";
            m_CheckBoxExtendedSequencerControlUse.Anchor = ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left);
            m_CheckBoxExtendedSequencerControlUse.Text = "Use Extended Sequencer Control";
            m_CheckBoxExtendedSequencerControlUse.Click += new EventHandler(this.m_CheckBoxExtendedSequencerControlUse_Click);
            m_EnablerExtendedSequencerControlUse = new ScanDependentEnabler( m_CheckBoxExtendedSequencerControlUse);
            this.Controls.Add( m_CheckBoxExtendedSequencerControlUse);
            this.m_aSequencerControls.Add( m_CheckBoxExtendedSequencerControlUse);
        }

        protected void CreateSingleImageControls()
        {
            m_CheckBoxSingleImageCapture = new LMSCheckBox();
            m_CheckBoxSingleImageCapture.Name = "m_CheckBoxSingleImageCapture";
            m_CheckBoxSingleImageCapture.Anchor = ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left);
            m_CheckBoxSingleImageCapture.Text = "Single image mode";
            m_CheckBoxSingleImageCapture.CheckedChanged += new EventHandler(this.m_CheckBoxSingleImageCapture_CheckedChanged);
            // The node value is unboxed as uint before the cast to the enum, so a node holding a
            // different boxed type would throw here.
            BRABETIX.EDataSource eDataSource = (BRABETIX.EDataSource)(uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Get();
            // Checked exactly when the source is Online_SYNC. UpdateSingleImageControls applies
            // the same rule when the data source changes later.
            if (eDataSource == BRABETIX.EDataSource.Online_SYNC)
            {
                // show checked
                m_CheckBoxSingleImageCapture.Checked = true;
            }
            else
            {
                // show unchecked
                m_CheckBoxSingleImageCapture.Checked = false;
            }
            m_EnablerSingleImageCapture = new ScanDependentEnabler(m_CheckBoxSingleImageCapture);
            this.Controls.Add(m_CheckBoxSingleImageCapture);
        }

        protected void UpdateSingleImageControls()
        {
            BRABETIX.EDataSource eDataSource = (BRABETIX.EDataSource) (uint)
                HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Get();
            if (eDataSource == BRABETIX.EDataSource.Online_SYNC)
            {
                // show checked
                m_CheckBoxSingleImageCapture.Checked = true;
            }
            else
            {
                // show unchecked
                m_CheckBoxSingleImageCapture.Checked = false;
            }
        }

        protected void CreateMicManualControls()
        {
            ToolTip ToolTip1 = new ToolTip(); 
            m_CheckBoxMicManual = new LMSCheckBox();
            m_CheckBoxMicManual.Name = "m_CheckBoxMicManual";
            m_CheckBoxMicManual.Anchor = ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left);
            m_CheckBoxMicManual.Text = "Enable Smartmove control during acquisition";

            m_CheckBoxMicManual.CheckedChanged += new EventHandler(this.m_CheckBoxMicManual_CheckedChanged);
            // Starts unchecked whatever EnableMicManual holds. UpdateMicManualControls brings it
            // in line only once that node changes.
            m_CheckBoxMicManual.Checked = false;
            ToolTip1.SetToolTip(m_CheckBoxMicManual, ResLibrary.ResObj.Instance.GetString("ID_Tool_Tip_Enable_Smartmove"));
            ToolTip1.Active = true;
            this.Controls.Add( m_CheckBoxMicManual);
        }

        protected void UpdateMicManualControls()
        {
            // Mirrors EnableMicManual.Value into the checkbox. Its handler writes the same value
            // back.
            if( HWServerConnection.ServerStateNode_Root.Instance.Acquire.EnableMicManual.Value)
            {
                m_CheckBoxMicManual.Checked = true;
            }
            else
            {
                m_CheckBoxMicManual.Checked = false;
            }
        }

        protected void CreateLampControls()
        {
            m_CheckBoxLamp = new LMSCheckBox();
            m_CheckBoxLamp.Name = "m_CheckBoxLamp";
            m_CheckBoxLamp.Anchor = ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left);
            m_CheckBoxLamp.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_TurnOffLamp");
            m_CheckBoxLamp.Checked = false;
            m_CheckBoxLamp.CheckedChanged += new EventHandler(this.m_CheckBoxLamp_CheckedChanged);
        }

        protected void CreateTIRFControls()
        {
            m_FrameLabelTIRFConfig = new RALVONOFrameLabel();
            m_FrameLabelTIRFConfig.Name = "m_FrameLabelTIRFConfig";
            m_FrameLabelTIRFConfig.Anchor = ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left|System.Windows.Forms.AnchorStyles.Right);
            // Starts directly below SameIntensity, like the sequence frame. ResizeControls later
            // moves it below everything else.
            m_FrameLabelTIRFConfig.Location = new Point( 8, this.m_CheckBoxSameIntensity.Bottom + 10);
            m_FrameLabelTIRFConfig.Size = new Size( this.Width - 16, 80);
            m_FrameLabelTIRFConfig.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_TIRFConfig");
            m_FrameLabelTIRFConfig.Visible = true;

            m_RadioButtonTIRFConfigAuto = new LMSRadioButton();
            m_RadioButtonTIRFConfigAuto.Name = "m_RadioButtonTIRFConfigAuto";
            m_RadioButtonTIRFConfigAuto.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            m_RadioButtonTIRFConfigAuto.Location = new System.Drawing.Point( 10,25);
            m_RadioButtonTIRFConfigAuto.Size = new System.Drawing.Size( 180, 25);
            m_RadioButtonTIRFConfigAuto.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_TIRFModeAuto");
            m_RadioButtonTIRFConfigAuto.Tag = 1;
            m_RadioButtonTIRFConfigAuto.Checked = false;
            m_RadioButtonTIRFConfigAuto.CheckedChanged += new EventHandler(this.OnChangeTIRFonfig);

            m_RadioButtonTIRFConfigExpert = new LMSRadioButton();
            m_RadioButtonTIRFConfigExpert.Name = "m_RadioButtonTIRFConfigExpert";
            m_RadioButtonTIRFConfigExpert.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            // Placed from LambdaZ, a control in the sequence frame: its Bottom is 50, so Expert
            // sits at 55, ends at 80, and the frame below becomes 90 high. CreateSequenceControls
            // must therefore have run first.
            m_RadioButtonTIRFConfigExpert.Location = new System.Drawing.Point( 10,this.m_RadioButtonLambdaZ.Bottom + 5);
            m_RadioButtonTIRFConfigExpert.Size = new System.Drawing.Size( 180, 25);
            m_RadioButtonTIRFConfigExpert.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_TIRFModeExpert");
            m_RadioButtonTIRFConfigExpert.Tag = 2;
            m_RadioButtonTIRFConfigExpert.Checked = false;
            m_RadioButtonTIRFConfigExpert.CheckedChanged += new EventHandler(this.OnChangeTIRFonfig);

            m_FrameLabelTIRFConfig.Controls.Add( m_RadioButtonTIRFConfigAuto);
            m_FrameLabelTIRFConfig.Controls.Add( m_RadioButtonTIRFConfigExpert);
            m_FrameLabelTIRFConfig.Size = new Size( this.Width - 16, this.m_RadioButtonTIRFConfigExpert.Bottom + 10);
            m_EnablerTIRFConfig = new ScanDependentEnabler( m_FrameLabelTIRFConfig);
            this.Controls.Add( m_FrameLabelTIRFConfig);
        }

        protected void CreateSequenceControls()
        {
            m_FrameLabelSequence = new RALVONOFrameLabel();
            m_FrameLabelSequence.Name = "m_FrameLabelSequence";
            m_FrameLabelSequence.Anchor = ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left|System.Windows.Forms.AnchorStyles.Right);
            // Starts directly below SameIntensity, at 55 + 10 = 65. CreateShutterControls stacks
            // the shutter frame under this frame's bottom.
            m_FrameLabelSequence.Location = new Point( 8, this.m_CheckBoxSameIntensity.Bottom + 10);
            m_FrameLabelSequence.Size = new Size( this.Width - 16, 80);
            m_FrameLabelSequence.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_StackFlow");
            m_FrameLabelSequence.Visible = true;

            m_RadioButtonLambdaZ = new LMSRadioButton();
            m_RadioButtonLambdaZ.Name = "m_RadioButtonLambdaZ";
            m_RadioButtonLambdaZ.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            m_RadioButtonLambdaZ.Location = new System.Drawing.Point( 10,25);
            m_RadioButtonLambdaZ.Size = new System.Drawing.Size( 180, 25);
            m_RadioButtonLambdaZ.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_LambdaZ");
            m_RadioButtonLambdaZ.Tag = 1;
            m_RadioButtonLambdaZ.Checked = false;
            m_RadioButtonLambdaZ.CheckedChanged += new EventHandler( this.OnChangeStackFlowMode);

            m_RadioButtonZLambda = new LMSRadioButton();
            m_RadioButtonZLambda.Name = "m_RadioButtonZLambda";
            m_RadioButtonZLambda.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            m_RadioButtonZLambda.Location = new System.Drawing.Point( 10,this.m_RadioButtonLambdaZ.Bottom + 5);
            m_RadioButtonZLambda.Size = new System.Drawing.Size( 180, 25);
            m_RadioButtonZLambda.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_ZLambda");
            m_RadioButtonZLambda.Tag = 2;
            m_RadioButtonZLambda.Checked = false;
            m_RadioButtonZLambda.CheckedChanged += new EventHandler( this.OnChangeStackFlowMode);

            m_CheckBoxActivateRFC = new LMSCheckBox();
            m_CheckBoxActivateRFC.Name = "m_CheckBoxActivateRFC";
            m_CheckBoxActivateRFC.Anchor = ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left);
            m_CheckBoxActivateRFC.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_ActivateRFC");
            // RFC sits at ZLambda.Bottom + 5 = 85 and ends at 110. The frame height set below only
            // covers the radio buttons, and ResizeControls grows the frame to 110 + 8 = 118 when
            // relative focus correction is available.
            m_CheckBoxActivateRFC.Location = new Point( 10, this.m_RadioButtonZLambda.Bottom + 5);
            m_CheckBoxActivateRFC.Size = new Size( 180, 25);
            m_CheckBoxActivateRFC.Checked = false;
            m_CheckBoxActivateRFC.CheckedChanged += new EventHandler( this.m_CheckBoxActivateRFC_CheckedChanged);						

            m_PictureBoxSequence = new PictureBox();
            m_PictureBoxSequence.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            // AutoSize makes the box take its image's size, so the height used for centring in
            // ResizeControls follows whichever stack image is shown.
            m_PictureBoxSequence.SizeMode = (System.Windows.Forms.PictureBoxSizeMode.AutoSize);        

            m_FrameLabelSequence.Controls.Add( m_RadioButtonLambdaZ);
            m_FrameLabelSequence.Controls.Add( m_RadioButtonZLambda);
            m_FrameLabelSequence.Controls.Add( m_PictureBoxSequence);
            m_FrameLabelSequence.Controls.Add( m_CheckBoxActivateRFC);
            // Frame height is ZLambda.Bottom + 10 = 90 until ResizeControls recomputes it.
            m_FrameLabelSequence.Size = new Size( this.Width - 16, this.m_RadioButtonZLambda.Bottom + 10);
            m_EnablerSequence = new ScanDependentEnabler( m_FrameLabelSequence);
            this.Controls.Add( m_FrameLabelSequence);
        }

        protected void CreateShutterControls()
        {
            m_FrameLabelShutter = new RALVONOFrameLabel();
            m_FrameLabelShutter.Name = "m_FrameLabelShutter";
            m_FrameLabelShutter.Anchor = ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left|System.Windows.Forms.AnchorStyles.Right);
            // Stacked 10 pixels below the sequence frame, which is why the sequence controls must
            // exist first.
            m_FrameLabelShutter.Location = new Point( 8, this.m_FrameLabelSequence.Bottom + 10);
            m_FrameLabelShutter.Size = new Size( this.Width - 16, 80);
            m_FrameLabelShutter.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_Shutter");
            m_FrameLabelShutter.Visible = true;
            m_EnablerShutter = new ScanDependentEnabler( m_FrameLabelShutter);

            this.m_RadioButtonNoShutterControl = new LMSRadioButton();
            this.m_RadioButtonNoShutterControl.Name = "m_RadioButtonNoShutterControl";
            this.m_RadioButtonNoShutterControl.Anchor = ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left);
            this.m_RadioButtonNoShutterControl.Location = new System.Drawing.Point( 10,25);
            this.m_RadioButtonNoShutterControl.Size = new System.Drawing.Size( 180, 25);
            this.m_RadioButtonNoShutterControl.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_No_Shutter");
            this.m_RadioButtonNoShutterControl.Tag = 0;
            this.m_RadioButtonNoShutterControl.Checked = false;
            this.m_RadioButtonNoShutterControl.CheckedChanged += new System.EventHandler(this.m_RadioButtonNoShutterControl_CheckedChanged);
            
            this.m_RadioButtonAfterEachSequence = new LMSRadioButton();
            this.m_RadioButtonAfterEachSequence.Name = "m_RadioButtonAfterEachSequence";
            this.m_RadioButtonAfterEachSequence.Anchor = ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left);
            this.m_RadioButtonAfterEachSequence.Location = new System.Drawing.Point( 10,this.m_RadioButtonNoShutterControl.Bottom + 5);
            this.m_RadioButtonAfterEachSequence.Size = new System.Drawing.Size( 180, 25);
            this.m_RadioButtonAfterEachSequence.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_Each_Sequence");
            this.m_RadioButtonAfterEachSequence.Tag = 1;
            this.m_RadioButtonAfterEachSequence.Checked = false;
            this.m_RadioButtonAfterEachSequence.CheckedChanged += new System.EventHandler(this.m_RadioButtonAfterEachSequence_CheckedChanged);

            this.m_RadioButtonAfterEachImage = new LMSRadioButton();
            this.m_RadioButtonAfterEachImage.Name = "m_RadioButtonAfterEachImage";
            this.m_RadioButtonAfterEachImage.Anchor = ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left);
            this.m_RadioButtonAfterEachImage.Location = new System.Drawing.Point( 10,this.m_RadioButtonAfterEachSequence.Bottom + 5);
            this.m_RadioButtonAfterEachImage.Size = new System.Drawing.Size( 180, 25);
            this.m_RadioButtonAfterEachImage.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_Each_Image");
            this.m_RadioButtonAfterEachImage.Tag = 2;
            this.m_RadioButtonAfterEachImage.Checked = false;
            this.m_RadioButtonAfterEachImage.CheckedChanged += new System.EventHandler(this.m_RadioButtonAfterEachImage_CheckedChanged);

            this.m_FrameLabelShutter.Controls.Add( m_RadioButtonNoShutterControl);
            this.m_FrameLabelShutter.Controls.Add( m_RadioButtonAfterEachSequence);
            this.m_FrameLabelShutter.Controls.Add( m_RadioButtonAfterEachImage);
            // Runs once the three buttons exist and before the frame is added. It reads
            // m_CheckBoxSequencerUse, which was created earlier in CreateControls.
            this.EnableShutterControls();
            // The buttons span 25 to 110 inside the frame, so the frame becomes 120 high.
            this.m_FrameLabelShutter.Size = new Size( this.Width - 16, this.m_RadioButtonAfterEachImage.Bottom + 10);
            this.Controls.Add( m_FrameLabelShutter);
        }

        protected void UpdateShutterControls()
        {
            // Pushes the node's shutter mode into the radio buttons through DisplayShutterMode.
            int nMode = (int)HWServerConnection.ServerStateNode_Root.Instance.Microscope.ShutterMode.Get();
            DisplayShutterMode(nMode);
        }

        private bool IsILLEDExperiment()
        {
            // True only when the coded slider mode is PGF12 or @__PGF12 and at least one channel
            // is both ILLED-valid and active. Every other slider mode returns false without
            // reading any channel.
            BRABETIX.EMicroscopeILLedLightMode eMode = (BRABETIX.EMicroscopeILLedLightMode)(int)HWServerConnection.ServerStateNode_Root.Instance.Microscope.ILLEDIllumination.CodedSliderMode.Get();
            if (eMode == BRABETIX.EMicroscopeILLedLightMode.PGF12 || eMode == BRABETIX.EMicroscopeILLedLightMode.@__PGF12)
            {
                // check channels of experiment
                foreach (ServerStateNode_CameraChannel Channel in HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList)
                {
                    if ((bool)Channel.IsILLEDValid.Get() && (bool)Channel.IsActive.Get())
                    {
                        return true;
                    }
                }
                return false;
            }
            else
            {
                return false;
            }
        }

        private void DisplayShutterMode(int nMode)
        {
            // Checks the button whose Tag equals nMode; a mode that matches no Tag, such as -1,
            // changes nothing. A button that is already checked is skipped, and each button
            // checked here reaches its handler, which writes the same mode back to ShutterMode.
            if ((int)m_RadioButtonNoShutterControl.Tag == nMode && !m_RadioButtonNoShutterControl.Checked)
            {
                m_RadioButtonNoShutterControl.Checked = true;
            }
            if ((int)m_RadioButtonAfterEachSequence.Tag == nMode && !m_RadioButtonAfterEachSequence.Checked)
            {
                m_RadioButtonAfterEachSequence.Checked = true;
            }
            if ((int)m_RadioButtonAfterEachImage.Tag == nMode && !m_RadioButtonAfterEachImage.Checked)
            {
                m_RadioButtonAfterEachImage.Checked = true;
            }
        }

        protected void EnableShutterControls()
        {
            try
            {
                // Enabled only when the microscope can do shutter mode and the sequencer checkbox
                // is checked. For example, if shutter mode is possible but the sequencer is off,
                // all four controls end up disabled.
                bool enabled = (bool)HWServerConnection.ServerStateNode_Root.Instance.Microscope.CanDoShutterMode.Get();
                enabled &= m_CheckBoxSequencerUse.Checked;
                this.m_FrameLabelShutter.Enabled = enabled;
                this.m_RadioButtonNoShutterControl.Enabled = enabled;
                this.m_RadioButtonAfterEachSequence.Enabled = enabled;
                this.m_RadioButtonAfterEachImage.Enabled = enabled;
            }
            catch(Exception ex)
            {
                // A failed read or cast is traced. When it happens before the first assignment,
                // the enabling stays as it was.
                SoftwarePatterns.DebugSystem.Trace(ex.ToString());
            }
        }

        protected void SetOverlapCompatibleShutterMode()
        {
            // Nothing happens unless shutter mode is possible and the sequencer checkbox is
            // checked. In that case a saved mode is neither restored nor cleared.
            bool canDoShutter = (bool)HWServerConnection.ServerStateNode_Root.Instance.Microscope.CanDoShutterMode.Get();

            // dependmeent on My multi channel shutter frame
            canDoShutter &= m_CheckBoxSequencerUse.Checked;

            bool highSpeedModeActive = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.HighSpeedModeActive.Get();
            bool canOverlapMode = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoOverlapMode.Get();
            bool overlapModeActive = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.OverlapModeActive.Get();
            // Forces after-sequence mode 1 only when overlap is active, high speed is active and
            // overlap mode is possible, all at once. It then disables the group and returns before
            // the restore step.
            if (canDoShutter)
            {
                if (overlapModeActive)
                {
                    if (highSpeedModeActive)
                    {
                        if (canOverlapMode)
                        {
                            // in this situation the scanning speed is so high that it must always shutter after the sequence
                            // if the sequence can be controlled
                            if (m_nOldShutterMode == -1)
                            {
                                // Saves the user's mode only while the slot is empty, so a second
                                // forcing keeps the first saved value.
                                m_nOldShutterMode = (int)HWServerConnection.ServerStateNode_Root.Instance.Microscope.ShutterMode.Get();
                            }
                            // set shutter AFTER_SEQUENCE
                            HWServerConnection.ServerStateNode_Root.Instance.Microscope.ShutterMode.Set(1);
                            DisplayShutterMode(1);	
                            // Grey out the shutter control panel to constrain the user from choosing
                            // a different shutter mode.
                            m_FrameLabelShutter.Enabled = false;
                            m_RadioButtonNoShutterControl.Enabled = false;
                            m_RadioButtonAfterEachSequence.Enabled = false;
                            m_RadioButtonAfterEachImage.Enabled = false;
                            return;
                        }
                    }
                }

                // Restore shutter mode. It will be referenced only id m_iOldShutterMode 
                // has been stored.
                if (m_nOldShutterMode != -1)
                {
                    HWServerConnection.ServerStateNode_Root.Instance.Microscope.ShutterMode.Set( m_nOldShutterMode);
                    DisplayShutterMode(m_nOldShutterMode);
                    m_nOldShutterMode = -1;
                }

                EnableShutterControls();
            }

        }

        protected void SetILLEDCompatibleShutterMode()
        {
            // Unlike the overlap rule, this one forces mode 2 and calls m_Observer.Update after
            // every write to ShutterMode.
            int nShuttermode = (int)HWServerConnection.ServerStateNode_Root.Instance.Microscope.ShutterMode.Get();
            bool bPGF = (bool)HWServerConnection.ServerStateNode_Root.Instance.Microscope.CanDoILLED.Get();
            bool highSpeedModeActive = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.HighSpeedModeActive.Get();
            bool canShutter = (bool)HWServerConnection.ServerStateNode_Root.Instance.Microscope.CanDoShutterMode.Get();
            // dependmeent on My multi channel shutter frame
            canShutter &= m_CheckBoxSequencerUse.Checked;
            // The forcing and restoring below need both shutter capability and a checked sequencer
            // box. If those hold but CanDoILLED is false, the method does nothing at all.
            if (canShutter)
            {
                if (bPGF)
                {
                    // Forcing needs high speed plus an ILLED experiment as IsILLEDExperiment
                    // defines it. Traced: slot -1 and mode 0 become slot 0 and mode 2, with the
                    // group disabled.
                    if (highSpeedModeActive && IsILLEDExperiment())
                    {
                        // in this situation the PGF becomes just too slow to change due the enourmous amount of steps
                        // the PGF has to move, therefore my only choice is to measure the full image at once.

                        // remember old settings
                        if (m_nOldShutterMode == -1)
                        {
                            m_nOldShutterMode = nShuttermode;
                        }

                        // force any image setting
                        HWServerConnection.ServerStateNode_Root.Instance.Microscope.ShutterMode.Set(2);
                        m_Observer.Update();
                        // The button is checked directly here instead of going through
                        // DisplayShutterMode; the guard avoids assigning a value it already has.
                        if (!m_RadioButtonAfterEachImage.Checked)
                        {
                            m_RadioButtonAfterEachImage.Checked = true;
                        }
                        this.m_FrameLabelShutter.Enabled = false;
                        this.m_RadioButtonNoShutterControl.Enabled = false;
                        this.m_RadioButtonAfterEachSequence.Enabled = false;
                        this.m_RadioButtonAfterEachImage.Enabled = false;
                    }
                    else
                    {
                        // The group is re-enabled before the saved mode is written back, so the
                        // restored selection lands on enabled buttons.
                        EnableShutterControls();

                        if (m_nOldShutterMode != -1)
                        {
                            HWServerConnection.ServerStateNode_Root.Instance.Microscope.ShutterMode.Set(m_nOldShutterMode);
                            m_Observer.Update();
                            DisplayShutterMode(m_nOldShutterMode);
                            m_nOldShutterMode = -1;
                        }
                    }
                }
            }
            else
            {
                // Without shutter control, this only refreshes enabling, which turns out disabled,
                // and redisplays the current mode. Any saved mode stays in the slot.
                EnableShutterControls();
                DisplayShutterMode(nShuttermode);
            }
        }

        protected void UpdateSequenceControls()
        {
            // Checks the stack-flow button whose Tag equals StackFlowMode and swaps the picture to
            // match. A mode equal to neither Tag leaves both buttons and the picture as they were.
            int nSeqMode = (int)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.StackFlowMode.Get();
            bool isGistActive = (HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value == (int)BRABETIX.EATLUIMode.GIST);
            if( (int)m_RadioButtonLambdaZ.Tag == nSeqMode && !m_RadioButtonLambdaZ.Checked)
            {
                m_RadioButtonLambdaZ.Checked = true;
                m_PictureBoxSequence.Image = m_ImageStackWinkle;
            }
            if( (int)m_RadioButtonZLambda.Tag == nSeqMode && !m_RadioButtonZLambda.Checked)
            {
                m_RadioButtonZLambda.Checked = true;
                m_PictureBoxSequence.Image = m_ImageStack;
            }

            // The whole sequence frame is hidden while the ATL mode is GIST, and shown again
            // otherwise.
            m_FrameLabelSequence.Visible = !isGistActive;
        }

        protected void UpdateFRETModeControls()
        {
            try
            {
                bool bCanFret = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoFRETMode.Get();
                // FRET is usable only when both FRET capability and filter-wheel capability are
                // present. Visibility additionally requires the ATL mode not to be ACCURATE_COLOC.
                bCanFret &= (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ASIFilterWheel.CanDoASIFilterWheel.Get();
                bool bFretModeActive = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.IsFRETModeActive.Get();			
                BRABETIX.EATLUIMode eATLMode = (BRABETIX.EATLUIMode)(int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
                bool bVisible = bCanFret;
                bVisible &= (eATLMode != BRABETIX.EATLUIMode.ACCURATE_COLOC);

                // Checked is synced only while FRET is usable, so an unusable checkbox keeps its
                // last Checked value while it is disabled or hidden.
                if (bCanFret)
                {
                    m_CheckBoxFretMode.Checked = bFretModeActive;
                }
                m_CheckBoxFretMode.Enabled = bCanFret;
                m_CheckBoxFretMode.Visible = bVisible;  
            }
            catch
              (Exception ex)
            {
                SoftwarePatterns.DebugSystem.Trace(ex.ToString());
            }
        }

        protected void UpdateUseSequencerControls()
        {
            try
            {
                bool CanDoSequencer = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.CanDoSequencer.Get();
                bool IsSequencerUseEnabled = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.IsSequencerUseEnabled.Get();	
                bool CanSequencerControlTheWholeSequence = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.CanSequencerControlTheWholeSequence.Get();
                uint uiReasonForNotControllingWholeSequence = (uint)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ReasonForNotControlTheWholeSequence.Get();
                bool bCanGist = HWServerConnection.ServerStateNode_Root.Instance.Acquire.GIST.CanDoGIST.Value;

                // bCanDoSequencerExt is true when either GUISubject flag is set. In that case the
                // sequencer checkbox is forced unchecked and hidden, whatever
                // IsSequencerUseEnabled says.
                bool bCanDoSequencerExt = (bool)GUISubjectNode.Instance.IsProductCodeELF.Get();
                bCanDoSequencerExt |= (bool)GUISubjectNode.Instance.IsAF6000EWithoutLicense.Get();

                // dont show seq boards on extended LAS
                if (bCanDoSequencerExt)
                {
                    m_CheckBoxSequencerUse.Checked = false;
                }
                else
                {
                    m_CheckBoxSequencerUse.Checked = IsSequencerUseEnabled;
                }

                // Enabled and Visible get the same value through one chained assignment. The
                // shutter frame additionally requires the checkbox to be checked, which was set
                // just above.
                m_CheckBoxSequencerUse.Enabled = m_CheckBoxSequencerUse.Visible = CanDoSequencer && !bCanDoSequencerExt;
                m_FrameLabelShutter.Visible = (CanDoSequencer && !bCanDoSequencerExt && m_CheckBoxSequencerUse.Checked);

                #region RFC just a hotfix for LAS AF, remove as soon as LMX has own GUI
                // RFC
                this.UpdateCheckBoxApplyRFC();
                #endregion
                // dependent on the sequencer control selection
                this.UpdateUseSequencerTimestampsControls();
                this.UpdateUseESCControls();

                // In GIST mode the sequencer checkbox is hidden even when otherwise available, but
                // this check runs only when GIST is possible at all.
                if (bCanGist)
                {
                    BRABETIX.EATLUIMode eATLMode = (BRABETIX.EATLUIMode)(int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value;
                    if (eATLMode == BRABETIX.EATLUIMode.GIST)
                    {
                        // Hide the sequenecer checkbox if GIST is active
                        m_CheckBoxSequencerUse.Enabled = m_CheckBoxSequencerUse.Visible = false;
                    }
                }

                // Relayout comes last so that it sees the final visibility of every sequencer row.
                this.ResizeControls();
            }
            catch(Exception ex)
            {
                // Any exception is traced, and the steps after the failing one are skipped,
                // including ResizeControls.
                SoftwarePatterns.DebugSystem.Trace( ex.ToString());
            }
        }

        protected void UpdateUseSequencerTimestampsControls()
        {
            try
            {
                bool CanDoSequencer = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.CanDoSequencer.Get();
                bool IsSequencerUseEnabled = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.IsSequencerUseEnabled.Get();
                bool bCanDoSequencerExt = (bool)GUISubjectNode.Instance.IsProductCodeELF.Get();
                bCanDoSequencerExt |= (bool)GUISubjectNode.Instance.IsAF6000EWithoutLicense.Get();
                bool bIsSequencerTimestampActive = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.IsSequencerTimestampsUseEnabled.Get();
                bool isGistActive = (HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value == (int)BRABETIX.EATLUIMode.GIST);

                // Timestamps are forced unchecked and disabled unless the sequencer is possible,
                // enabled in its node and not blocked by the product flags. For example, with the
                // sequencer possible but switched off, the box stays visible but is unchecked and
                // disabled.
                if (!CanDoSequencer || !IsSequencerUseEnabled || bCanDoSequencerExt)
                {
                    m_CheckBoxSequencerTimestampsUse.Checked = false;
                    m_CheckBoxSequencerTimestampsUse.Enabled = false;
                }
                else
                {
                    m_CheckBoxSequencerTimestampsUse.Checked = bIsSequencerTimestampActive;
                    m_CheckBoxSequencerTimestampsUse.Enabled = true;
                }
                // Visibility ignores whether the sequencer is switched on, but hides the box while
                // GIST is active.
                m_CheckBoxSequencerTimestampsUse.Visible = CanDoSequencer && !bCanDoSequencerExt && !isGistActive;
            }
            catch(Exception ex)
            {
                SoftwarePatterns.DebugSystem.Trace( ex.ToString());
            }
        }

        protected void UpdateUseESCControls()
        {
            try
            {
                bool CanDoSequencer = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.CanDoSequencer.Get();
                bool IsSequencerUseEnabled = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.IsSequencerUseEnabled.Get();

                bool bCanDoSequencerExt = (bool)GUISubjectNode.Instance.IsProductCodeELF.Get();
                bCanDoSequencerExt |= (bool)GUISubjectNode.Instance.IsAF6000EWithoutLicense.Get();

                bool bIsExtendedSequencerControlUseEnabled = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.IsExtendedSequencerControlUseEnabled.Get();
                bool bIsExtendedSequencerControlSupported = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.IsExtendedSequencerControlSupported.Get();

                // When extended control is unsupported, the box is only hidden (the assignment
                // below is false), and its Checked and Enabled states are left alone.
                if (bIsExtendedSequencerControlSupported)
                {
                    // Follows the same checked and enabled rule as the timestamps box.
                    if (!CanDoSequencer || !IsSequencerUseEnabled || bCanDoSequencerExt)
                    {
                        m_CheckBoxExtendedSequencerControlUse.Checked = false;
                        m_CheckBoxExtendedSequencerControlUse.Enabled = false;
                    }
                    else
                    {
                        m_CheckBoxExtendedSequencerControlUse.Checked = bIsExtendedSequencerControlUseEnabled;
                        m_CheckBoxExtendedSequencerControlUse.Enabled = true;
                    }
                    // Unlike the timestamps box, this visibility does not depend on GIST;
                    // ResizeControls gives it no row while GIST is active.
                    m_CheckBoxExtendedSequencerControlUse.Visible = CanDoSequencer && !bCanDoSequencerExt;
                }
                else
                {
                    m_CheckBoxExtendedSequencerControlUse.Visible = bIsExtendedSequencerControlSupported;
                }
            }
            catch(Exception ex)
            {
                SoftwarePatterns.DebugSystem.Trace( ex.ToString());
            }
        }

        protected void UpdateControlsForGIST()
        {
            // Hide all controls not supported in GIST
            bool isGistActive = (HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value == (int)BRABETIX.EATLUIMode.GIST);
            m_CheckBoxMicManual.Visible = !isGistActive;
            m_CheckBoxSameIntensity.Visible = !isGistActive;
            // SameZoom also needs zoom capability, which matches its visibility rule in
            // OnUpdateObserver.
            m_CheckBoxSameZoom.Visible = !isGistActive && (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.CanDoZoom.Get();
            m_CheckBoxSingleImageCapture.Visible = !isGistActive;
            
        }

        protected void UpdateTIRFControls()
        {
            // The radio state is synced only when the camera is TIRF-calibrated, while enabling
            // follows calibration alone. Both steps are skipped when the TIRF group was never
            // created.
            bool bCanTIRF = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.IsTIRFCalibrated.Get();
            if (bCanTIRF && m_bCanDoTIRF)
            {
                bool bTIRF = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.TIRFManualMode.Get();
                if (bTIRF)
                {
                    m_RadioButtonTIRFConfigExpert.Checked = true;
                    m_RadioButtonTIRFConfigAuto.Checked = false;
                }
                else
                {
                    m_RadioButtonTIRFConfigExpert.Checked = false;
                    m_RadioButtonTIRFConfigAuto.Checked = true;
                }
            }
            if (m_bCanDoTIRF)
            {
                SetTIRFControlsEnableState(bCanTIRF);
            }
        }

        private void SetTIRFControlsEnableState(bool bState)
        {
            // Enables or disables both TIRF buttons and their frame together.
            this.m_RadioButtonTIRFConfigExpert.Enabled = bState;
            this.m_RadioButtonTIRFConfigAuto.Enabled = bState;
            this.m_FrameLabelTIRFConfig.Enabled = bState;
        }

        protected void UpdateCheckBoxApplyRFC()
        {
            // Visibility follows the capability, enabling follows the possibility, and Checked is
            // the active flag only while correction is possible. For example, possible false with
            // active true gives an unchecked, disabled box.
            bool bDoRFC = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.IsRelFocusCorrectionPossible.Get();

            bool bCanRFC = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.CanDoRelFocusCorrection.Get();
            bool bRFCListActive = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.IsRelFocusCorrectionActive.Get();

            this.m_CheckBoxActivateRFC.Visible = bCanRFC;
            this.m_CheckBoxActivateRFC.Enabled = bDoRFC;

            m_CheckBoxActivateRFC.Checked = ! bDoRFC ? false : bRFCListActive;
        }
        
        protected void UpdateTIRFMode()
        {
            // Unlike UpdateTIRFControls, this ignores calibration, so a TIRFManualMode change is
            // shown even when the group is disabled.
            if (m_bCanDoTIRF)
            {
                bool bTIRF = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.TIRFManualMode.Get();
                if (bTIRF)
                {
                    m_RadioButtonTIRFConfigExpert.Checked = true;
                    m_RadioButtonTIRFConfigAuto.Checked = false;
                }
                else
                {
                    m_RadioButtonTIRFConfigExpert.Checked = false;
                    m_RadioButtonTIRFConfigAuto.Checked = true;
                }
            }
        }

        protected void ResizeControls()
        {
            // Stacks the visible controls from top to bottom, with nTop holding the running bottom
            // edge. Checkbox rows go 8 pixels below the previous row and frames go 10 below. No
            // layout happens while m_bDoAnimation is set.
            if( !m_bDoAnimation)
            {
                // Toggle visibility of checkboxes if GIST is active
                bool bIsGISTActive = (HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value == (int)BRABETIX.EATLUIMode.GIST);

                // Traced without GIST: SameIntensity lands at 30 and ends at 55, and with zoom
                // available SameZoom takes 63 to 88, and so on down the list.
                int nTop = 20;
                // In GIST mode SameIntensity keeps its old position and nTop stays at 20 for the
                // next row.
                if (!bIsGISTActive)
                {
                    this.m_CheckBoxSameIntensity.Location = new Point( 10, nTop + 10);
                    this.m_CheckBoxSameIntensity.Size = new Size( 200, 25);
                    nTop = this.m_CheckBoxSameIntensity.Bottom;
                }
                bool bCanDoZoom = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.CanDoZoom.Get();
                if (bCanDoZoom && !bIsGISTActive)
                {
                    this.m_CheckBoxSameZoom.Location = new Point( 10, nTop + 8);
                    this.m_CheckBoxSameZoom.Size = new Size( 200, 25);
                    nTop = this.m_CheckBoxSameZoom.Bottom;
                }

                BRABETIX.EATLUIMode eATLMode = (BRABETIX.EATLUIMode)(int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();

                bool bCanFret = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoFRETMode.Get();
                bCanFret &= (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ASIFilterWheel.CanDoASIFilterWheel.Get();
                // The same rule as FRET visibility in UpdateFRETModeControls, so a row is reserved
                // only when the checkbox can be shown.
                bCanFret &= (eATLMode != BRABETIX.EATLUIMode.ACCURATE_COLOC);
                if (bCanFret)
                {
                    this.m_CheckBoxFretMode.Location = new Point( 10, nTop + 8);
                    this.m_CheckBoxFretMode.Size = new Size( 200, 25);
                    nTop = this.m_CheckBoxFretMode.Bottom;
                }

                bool bCanDoSequencerExt = (bool)GUISubjectNode.Instance.IsProductCodeELF.Get();
                bCanDoSequencerExt |= (bool)GUISubjectNode.Instance.IsAF6000EWithoutLicense.Get();

                bool bSequencerExtAvail = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.IsExtendedSequencerControlSupported.Get();

                bool bCanSequencer = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.CanDoSequencer.Get();
                // Sequencer rows exist only when the sequencer is possible and not blocked by the
                // product flags. The timestamp and extended-control rows are indented to x = 20.
                if (bCanSequencer && !bCanDoSequencerExt)
                {
                    if (!bIsGISTActive)
                    {
                        this.m_CheckBoxSequencerUse.Location = new Point( 10, nTop + 8);
                        this.m_CheckBoxSequencerUse.Size = new Size( 200, 25);
                        nTop = this.m_CheckBoxSequencerUse.Bottom;
                    }
                    if (!bIsGISTActive)
                    {
                        this.m_CheckBoxSequencerTimestampsUse.Location = new Point( 20, nTop + 8);
                        this.m_CheckBoxSequencerTimestampsUse.Size = new Size( 200, 25);
                        nTop = this.m_CheckBoxSequencerTimestampsUse.Bottom;
                    }

                    // The extended-control row additionally needs extended control to be
                    // supported, which matches its visibility in UpdateUseESCControls.
                    if (bSequencerExtAvail && !bIsGISTActive)
                    {
                        this.m_CheckBoxExtendedSequencerControlUse.Location = new Point( 20, nTop + 8);
                        this.m_CheckBoxExtendedSequencerControlUse.Size = new Size( 220, 25);
                        nTop = this.m_CheckBoxExtendedSequencerControlUse.Bottom;
                    }

                }

                if (!bIsGISTActive)
                {
                    this.m_CheckBoxSingleImageCapture.Location = new Point( 10, nTop + 8);
                    this.m_CheckBoxSingleImageCapture.Size = new Size( 200, 25);
                    nTop = this.m_CheckBoxSingleImageCapture.Bottom;
                }

                if (!bIsGISTActive)
                {
                    this.m_CheckBoxMicManual.Location = new Point( 10, nTop + 8);
                    this.m_CheckBoxMicManual.Size = new Size( 230, 25);
                    nTop = this.m_CheckBoxMicManual.Bottom;
                }

                #region Sequence controls
                if (!bIsGISTActive)
                {
                    this.m_FrameLabelSequence.Location = new Point( 8, nTop + 10);
                    bool bCanDoRelFocusCorrection = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.CanDoRelFocusCorrection.Get();
                    // With RFC available, the frame grows to RFC.Bottom + 8 = 118; otherwise it is
                    // ZLambda.Bottom + 8 = 88.
                    if (bCanDoRelFocusCorrection)
                    {
                        // Hotfix for LAS AF, remove as soon as LMX GUI supports RFC
                        this.m_FrameLabelSequence.Size = new Size( this.Width - 16, this.m_CheckBoxActivateRFC.Bottom + 8);
                    }
                    else
                    {
                        this.m_FrameLabelSequence.Size = new Size( this.Width - 16, this.m_RadioButtonZLambda.Bottom + 8);				
                    }
                    nTop = this.m_FrameLabelSequence.Bottom;
                }
                #endregion

                #region Shutter controls
                // Gets a row under the same condition UpdateUseSequencerControls uses for its
                // visibility, and not in GIST mode.
                if (bCanSequencer && !bCanDoSequencerExt && this.m_CheckBoxSequencerUse.Checked && !bIsGISTActive)
                {
                    this.m_FrameLabelShutter.Location = new Point( 8, nTop + 10);
                    this.m_FrameLabelShutter.Size = new Size( this.Width - 16, this.m_RadioButtonAfterEachImage.Bottom + 10);
                    nTop = this.m_FrameLabelShutter.Bottom;	
                }
                #endregion
                if (!bIsGISTActive)
                {
                    // Coordinates are relative to the sequence frame. For example, with a frame
                    // height of 88 and a picture height of 40, y is 8 + 48 / 2 = 32, and x is
                    // ZLambda's right edge.
                    this.m_PictureBoxSequence.Location = new Point(
                        this.m_RadioButtonZLambda.Right,
                        8 + (this.m_FrameLabelSequence.Height - this.m_PictureBoxSequence.Height) / 2);
                }

                #region TIRF control
                // The TIRF frame comes last. Its own height is left as CreateTIRFControls set it.
                if (m_bCanDoTIRF)
                {
                    this.m_FrameLabelTIRFConfig.Location = new Point( 8, nTop + 10);

                    nTop = this.m_FrameLabelTIRFConfig.Bottom;
                }
                #endregion

                // Height is assigned, and the size event sent, only when it actually changes. That
                // stops OnResize from calling this again and again.
                if (this.Height != nTop + 10)
                {
                    this.Height = nTop + 10;
                    this.SendSizeChangedEvent();
                }
            }
        }

        protected string GetReasonString( uint nReasonBit)
        {
            // Builds a list of resource strings, one per recognised bit set in nReasonBit, in
            // ascending bit order, with each entry ending in a newline.
            string strReason = "";
            if ( (nReasonBit & REASON1) == REASON1)
            {
                strReason = strReason + ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_Reason1") + "\n";
            }
            if ( (nReasonBit & REASON2) == REASON2)
            {
                strReason = strReason + ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_Reason2") + "\n";
            }
            if ( (nReasonBit & REASON3) == REASON3)
            {
                strReason = strReason + ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_Reason3") + "\n";
            }
            if ( (nReasonBit & REASON4) == REASON4)
            {
                strReason = strReason + ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_Reason4") + "\n";
            }
            if ( (nReasonBit & REASON5) == REASON5)
            {
                strReason = strReason + ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_Reason5") + "\n";
            }
            if ( (nReasonBit & REASON6) == REASON6)
            {
                strReason = strReason + ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_Reason6") + "\n";
            }
            if ( (nReasonBit & REASON7) == REASON7)
            {	
                strReason = strReason + ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_Reason7") + "\n";
            }
            if ( (nReasonBit & REASON8) == REASON8)
            {
                strReason = strReason + ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_Reason8") + "\n";
            }
            if ( (nReasonBit & REASON9) == REASON9)
            {
                strReason = strReason + ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_Reason9") + "\n";
            }
            if ( (nReasonBit & REASON10) == REASON10)
            {
                strReason = strReason + ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_Reason10") + "\n";
            }
            if ( (nReasonBit & REASON11) == REASON11)
            {
                strReason = strReason + ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_Reason11") + "\n";
            }
            if ( (nReasonBit & REASON12) == REASON12)
            {
                strReason = strReason + ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_Reason12") + "\n";
            }
            if ( (nReasonBit & REASON13) == REASON13)
            {
                strReason = strReason + ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_Reason13") + "\n";
            }
            if ( (nReasonBit & REASON14) == REASON14)
            {
                strReason = strReason + ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_Reason14") + "\n";
            }			
            if ( (nReasonBit & REASON17) == REASON17)
            {
                strReason = strReason + ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_Reason17") + "\n";
            }			
            // When no recognised bit is set, the number itself is returned in decimal. For
            // example, 0 gives the string 0, while 0x3 gives the Reason1 and Reason2 texts.
            if ( strReason == string.Empty)
            {
                strReason = nReasonBit.ToString();
            }

            return strReason;
        }

        private HWServerConnection.ServerStateNode_CameraChannel GetChannelFromIndex( int nActiveIndex)
        {
            // AutoFocus activity is read even when the index is within the channel list.
            bool bIsAFEnabled = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.IsActive.Get();
            HWServerConnection.ServerStateNode_CameraChannel cActiveChannel = null;
            // An index from 0 to Count - 1 returns that channel, and a negative index returns
            // null. An index at or past Count returns the autofocus channel's WFChannel while that
            // channel is active, and null otherwise.
            if( nActiveIndex < HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.Count)
            {
                if(nActiveIndex >= 0)
                {
                    cActiveChannel = (HWServerConnection.ServerStateNode_CameraChannel)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList[nActiveIndex];
                }
            }
            else if( bIsAFEnabled)
            {
                cActiveChannel = HWServerConnection.ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel;
            }
            return cActiveChannel;
        }

    }
}
