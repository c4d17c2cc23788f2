/*
 * Adds four toggle buttons for the GIST workflow (acquire, pump, scan image, scan ROI) to the
 * inherited scan button container, and keeps their visibility, enabled state, text and checked
 * state in step with server state nodes. The constructor registers those nodes with the inherited
 * observer, creates the buttons and sets their first visibility. OnUpdateObserver then sends each
 * changed node to the helper that recomputes the affected buttons. Click handlers start a block on
 * the server when the button reads as checked and stop all blocks otherwise. A block ID of zero
 * means no block is running or configured, and the code never treats zero as a match.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.Timers;
using System.Media;

using SoftwarePatterns;
using GUISubject;
using HWServerConnection;

using VelmeTro.GUI;



using BRABETIX;

namespace LASLife.Modules
{
    /// <summary>
    /// Button panel for the GIST steps, built on the general scan button panel; the base panel's
    /// series, single, single capture and best focus buttons are hidden.
    /// </summary>
    public class ModuleGISTScanButtons : ModuleScanButtons
    {
        /// <summary>
        /// The acquire button must be created before the others, because the pump and scan image
        /// buttons copy its Size and place themselves relative to its Left.
        /// </summary>
        protected LMSStateInfoControl ButtonAcquire;
        protected LMSStateInfoControl ButtonPump;

        /// <summary>
        /// The scan image and scan ROI buttons sit at the same spots as the pump and acquire
        /// buttons; CheckButtonVisibility never shows both pairs at once, so they do not overlap on
        /// screen.
        /// </summary>
        protected LMSStateInfoControl ButtonScanImage;
        protected LMSStateInfoControl ButtonScanROI;

        public ModuleGISTScanButtons( bool bRegister )
            : base(bRegister)
        {
            VisibleSeries        = false;
            VisibleSingle        = false;
            VisibleSingleCapture = false;
            VisibleBestFocus     = false;

            // Only the nodes registered here can be tested with HasEntryChanged in
            // OnUpdateObserver; a node left out of this list never triggers a button update.
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceEntryChanged);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.GIST.PreviewBlockID);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.GIST.AcquireBlockID);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.GIST.PumpBlockID);

            m_Observer.UpdateEvent += new ObserverUpdateHandler( OnUpdateObserver );

            // The order matters: pump reads ButtonAcquire.Size and Left, and scan image reads
            // ButtonAcquire.Left and ButtonPump.Width, so acquire must come first and pump before
            // scan image.
            this.CreateAcquireButton();
            this.CreatePumpButton();
            this.CreateScanImageButton();
            this.CreateScanROIButton();

            // Only visibility is set from server state here; the enabled state of each button
            // keeps the true set at creation until its block ID node or the GIST step reports a
            // change.
            CheckButtonVisibility();
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( m_Observer != null )
                {
                    m_Observer.Dispose();
                }
                base.Dispose( disposing );
            }
        }

		protected void CreateAcquireButton()
		{
			this.ButtonAcquire = new LMSStateInfoControl();
			this.ButtonAcquire.Anchor	= AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
			this.ButtonAcquire.FixSize	= StateInfoSize.Extended;
			// The X position uses the control's width before the 140 by 35 Size below is applied;
			// the right anchor then keeps the button at the same distance from the right edge when
			// the panel is resized.
			this.ButtonAcquire.Location	= new Point( this.Width - this.ButtonAcquire.Width - 16, 8 );
			this.ButtonAcquire.Size		= new Size( 140, 35 );
			this.ButtonAcquire.Text		= "Start Acquisition";
			this.ButtonAcquire.Enabled = true;

			this.ButtonAcquire.Click	+= new EventHandler( this.Acquisition_Click );
			this.m_scanButtons.Controls.Add( this.ButtonAcquire );
			this.ButtonAcquire.BringToFront();
		}

        public void CreatePumpButton()
        {
            this.ButtonPump = new LMSStateInfoControl();
            this.ButtonPump.FixSize		= StateInfoSize.Extended;
            this.ButtonPump.Anchor      = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.ButtonPump.Size        = this.ButtonAcquire.Size;
            // Places pump just left of acquire with a 16 pixel gap: with acquire at Left L and
            // width 140, pump starts at L - 140 - 16.
            this.ButtonPump.Location	= new Point( this.ButtonAcquire.Left - this.ButtonPump.Width - 16, 8 );
            this.ButtonPump.Text	    = "Start Pumping";
            this.ButtonPump.Enabled = true;

            this.ButtonPump.Click		+= new EventHandler(this.Pump_Click);
			this.m_scanButtons.Controls.Add( this.ButtonPump );
			this.ButtonPump.BringToFront();
        }

        protected void CreateScanROIButton()
        {
            this.ButtonScanROI = new LMSStateInfoControl();
            this.ButtonScanROI.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.ButtonScanROI.FixSize = StateInfoSize.Extended;
            // Same position as the acquire button; only one of the two is visible at a time.
            this.ButtonScanROI.Location = new Point(this.Width - this.ButtonAcquire.Width - 16, 8);
            this.ButtonScanROI.Size = new Size(140, 35);
            this.ButtonScanROI.Text = "Scan ROI";
            this.ButtonScanROI.Enabled = true;

            this.ButtonScanROI.Click += new EventHandler(this.ScanROI_Click);
			this.m_scanButtons.Controls.Add( this.ButtonScanROI );
			this.ButtonScanROI.BringToFront();
        }

        public void CreateScanImageButton()
        {
            this.ButtonScanImage = new LMSStateInfoControl();
            this.ButtonScanImage.FixSize = StateInfoSize.Extended;
            this.ButtonScanImage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.ButtonScanImage.Size = this.ButtonAcquire.Size;
            // Same position as the pump button, again shown only when the pump button is hidden.
            this.ButtonScanImage.Location = new Point(this.ButtonAcquire.Left - this.ButtonPump.Width - 16, 8);
            this.ButtonScanImage.Text = "Scan Image";
            this.ButtonScanImage.Enabled = true;

			this.ButtonScanImage.Click += new EventHandler( this.ScanImage_Click );
			this.m_scanButtons.Controls.Add( this.ButtonScanImage );
			this.ButtonScanImage.BringToFront();
        }

        #region Update observer

        //-------------------------------------------------------------------------
        private void OnUpdateObserver( object sender, EventArgs e )
        {
            // Each check below is tested on its own, so one update that changes several nodes runs
            // every matching branch in turn.
            if( m_Observer.HasEntryChanged( ServerStateNode_Root.Instance.Acquire.ATL.ATLMode ) )
            {
                this.CheckButtonVisibility();
            }

            // A step change can switch which pair of buttons is shown, so visibility and all three
            // enable checks are recomputed together.
            if( m_Observer.HasEntryChanged( ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep ) )
            {
                this.CheckButtonVisibility();
                this.CheckPreviewButtonEnable();
                this.CheckAquireButtonEnable();
                this.CheckPumpButtonEnable();
            }

            // Must set state of buttons manually!!
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID))
            {
                // The running block ID is compared with the three GIST block IDs to decide the
                // text and checked state of each button.
                uint iCurrentRunningBlockID = (uint)ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID.Get();

                uint iPreviewBlockID = (uint)ServerStateNode_Root.Instance.Acquire.GIST.PreviewBlockID.Get();
                uint iAcquireBlockID = (uint)ServerStateNode_Root.Instance.Acquire.GIST.AcquireBlockID.Get();
                uint iPumpBlockID = (uint)ServerStateNode_Root.Instance.Acquire.GIST.PumpBlockID.Get();

                // Scan buttons are only ever unchecked here, never checked, so their checked state
                // otherwise comes from the user's click. With preview ID 5, a running ID of 5
                // leaves them as they are, while a running ID of 0 or 9 clears both.
                if (iCurrentRunningBlockID != iPreviewBlockID || iCurrentRunningBlockID == 0)
                {
                    ButtonScanImage.Checked = false;
                    ButtonScanROI.Checked = false;
                }

                // The non-zero test stops an unset pump ID of 0 from matching an idle running ID
                // of 0. With pump ID 7 and running ID 7 the button shows "Stop Pumping" and is
                // checked; any other running ID resets it.
                if (iCurrentRunningBlockID == iPumpBlockID && iCurrentRunningBlockID != 0 )
                {
                    ButtonPump.Text = "Stop Pumping";
                    ButtonPump.Checked = true;
                }
                else
                {
                    ButtonPump.Text = "Start Pumping";
                    ButtonPump.Checked = false;
                }

                if (iCurrentRunningBlockID == iAcquireBlockID && iCurrentRunningBlockID != 0 )
                {
                    ButtonAcquire.Text = "Stop Acquisition";
                    ButtonAcquire.Checked = true;
                }
                else
                {
                    ButtonAcquire.Text = "Start Acquisition";
                    ButtonAcquire.Checked = false;                                
                }
            }

            // Changes to the sequence entry use the sequence list check, which also counts an
            // entry as running when its element ID matches the running element.
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceEntryChanged))
            {
                UpdateButtonCheckState();
            }

            if( m_Observer.HasEntryChanged( ServerStateNode_Root.Instance.Acquire.GIST.PreviewBlockID ) )
            {
                this.CheckPreviewButtonEnable();
            }

            if( m_Observer.HasEntryChanged( ServerStateNode_Root.Instance.Acquire.GIST.AcquireBlockID ) )
            {
                this.CheckAquireButtonEnable();
            }

            if( m_Observer.HasEntryChanged( ServerStateNode_Root.Instance.Acquire.GIST.PumpBlockID ) )
            {
                this.CheckPumpButtonEnable();
            }
        }

        #endregion Update observer

        #region Event hadling

        //-------------------------------------------------------------------------
        private void Acquisition_Click(object sender, System.EventArgs e)
        {
            // The handler takes the button from sender and treats its Checked state as the user's
            // request: checked starts the acquire block, unchecked stops.
            LMSStateInfoControl Button = sender as LMSStateInfoControl;

            if(Button.Checked == true)
            {
                uint blockID = HWServerConnection.ServerStateNode_Root.Instance.Acquire.GIST.AcquireBlockID.Value;

                Command_ATL_Block_RunBlock cmd_startSeries = new Command_ATL_Block_RunBlock();
                // The block runs against the element currently selected in the experiment tree.
                cmd_startSeries.CurrentDCObjectID = (int)GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get();
                cmd_startSeries.ID = blockID;
                // The start command is sent with PostDo, while the stop branch below calls Do.
                cmd_startSeries.PostDo();
            }
            else
            {
                Command_ATL_Block_StopAllBlocks cmd_stop = new Command_ATL_Block_StopAllBlocks();
                // This stops all blocks, not only the acquire block, so unchecking any of the four
                // buttons ends whatever block is running.
                cmd_stop.Do();
            }
        }

        //-------------------------------------------------------------------------
        private void Pump_Click(object sender, System.EventArgs e)
        {
            LMSStateInfoControl Button = sender as LMSStateInfoControl;

            if (Button.Checked == true)
            {
                uint blockID = 0;
                // if automatic acquisition is active must use default block -> when switching to patterns during automatic acquisition we don't want to change wavelengths, otherwise the automatic mode cannot make the correct stacks
                if (HWServerConnection.ServerStateNode_Root.Instance.Acquire.GIST.AutomaticImageAcquisitionIsActive.Value)
                    blockID = HWServerConnection.ServerStateNode_Root.Instance.Acquire.GIST.GISTBlockID.Value;
                else
                    blockID = HWServerConnection.ServerStateNode_Root.Instance.Acquire.GIST.PumpBlockID.Value;

                // Same run command as acquisition; the only difference is the block ID chosen
                // above.
                Command_ATL_Block_RunBlock cmd_startSeries = new Command_ATL_Block_RunBlock();
                cmd_startSeries.CurrentDCObjectID = (int)GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get();
                cmd_startSeries.ID = blockID;
                cmd_startSeries.PostDo();
            }
            else
            {
                Command_ATL_Block_StopAllBlocks cmd_stop = new Command_ATL_Block_StopAllBlocks();
                cmd_stop.Do();
            }
        }

        //-------------------------------------------------------------------------
        private void ScanImage_Click(object sender, System.EventArgs e)
        {
            LMSStateInfoControl Button = sender as LMSStateInfoControl;

            if (Button.Checked == true)
            {
                // Scan image and scan ROI both start the preview block through the GIST preview
                // command and differ only in bUseROIScan.
                uint blockID = HWServerConnection.ServerStateNode_Root.Instance.Acquire.GIST.PreviewBlockID.Value;
                Command_ATL_Block_StartGISTPreview cmd_startSeries = new Command_ATL_Block_StartGISTPreview();
                cmd_startSeries.CurrentDCObjectID = (int)GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get();
                cmd_startSeries.ID = blockID;
                cmd_startSeries.bUseROIScan = false;
                cmd_startSeries.PostDo();
            }
            else
            {
                Command_ATL_Block_StopAllBlocks cmd_stop = new Command_ATL_Block_StopAllBlocks();
                cmd_stop.Do();
            }
        }

        //-------------------------------------------------------------------------
        private void ScanROI_Click(object sender, System.EventArgs e)
        {
            LMSStateInfoControl Button = sender as LMSStateInfoControl;

            if (Button.Checked == true)
            {
                uint blockID = HWServerConnection.ServerStateNode_Root.Instance.Acquire.GIST.PreviewBlockID.Value;
                Command_ATL_Block_StartGISTPreview cmd_startSeries = new Command_ATL_Block_StartGISTPreview();
                cmd_startSeries.CurrentDCObjectID = (int)GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get();
                cmd_startSeries.ID = blockID;
                // Setting this flag to true is what makes this a region-of-interest preview rather
                // than a full image preview.
                cmd_startSeries.bUseROIScan = true;
                cmd_startSeries.PostDo();
            }
            else
            {
                Command_ATL_Block_StopAllBlocks cmd_stop = new Command_ATL_Block_StopAllBlocks();
                cmd_stop.Do();
            }
        }

        #endregion Event hadling

        //-------------------------------------------------------------------------
        private void CheckButtonVisibility()
        {
            // The buttons are shown only in ATL mode. The ATL mode value is cast through int to
            // EATLUIMode.
            bool isAutoATL = EATLUIMode.eATLUIModeATL == (EATLUIMode)(int)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value;

            // Sorts the GIST step: TestMode and BleachPattern show the pump and acquire pair,
            // PatternDevelopment shows the scan pair, and any other step hides all four buttons.
            bool isPatternDevelopmentStep = false;
            bool isPumpAcquireStep = false;
            switch(	(BRABETIX.EGIST_Step)ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep.Value )
            {
                case BRABETIX.EGIST_Step.GIST_STEP_TestMode:
                case BRABETIX.EGIST_Step.GIST_STEP_BleachPattern: 
                    isPumpAcquireStep = true; break;
                case BRABETIX.EGIST_Step.GIST_STEP_PatternDevelopment:
                    isPatternDevelopmentStep = true; break;
            }


            // Visibility needs both ATL mode and the matching step. For example, ATL mode with
            // BleachPattern shows acquire and pump and hides both scan buttons, while outside ATL
            // mode all four are hidden whatever the step is.
            this.ButtonAcquire.Visible = isAutoATL == true && isPumpAcquireStep == true;
            this.ButtonPump.Visible    = isAutoATL == true && isPumpAcquireStep == true;

            this.ButtonScanImage.Visible	= isAutoATL == true && isPatternDevelopmentStep == true;
            this.ButtonScanROI.Visible      = isAutoATL == true && isPatternDevelopmentStep == true;
        }

        //-------------------------------------------------------------------------
        private void CheckPreviewButtonEnable()
        {
            // A preview block ID of zero means no preview block is set, so both scan buttons are
            // disabled; any non-zero ID enables them.
            uint iPreviewBlockID = (uint)ServerStateNode_Root.Instance.Acquire.GIST.PreviewBlockID.Get();
            this.ButtonScanImage.Enabled	= iPreviewBlockID != 0;
            this.ButtonScanROI.Enabled      = iPreviewBlockID != 0;
        }

        //-------------------------------------------------------------------------
        private void CheckAquireButtonEnable()
        {
            // The acquire button is enabled only while a non-zero acquire block ID is set.
            uint iAcquireBlockID = (uint)ServerStateNode_Root.Instance.Acquire.GIST.AcquireBlockID.Get();
            this.ButtonAcquire.Enabled = iAcquireBlockID != 0;
        }

        //-------------------------------------------------------------------------
        private void CheckPumpButtonEnable()
        {
            // The pump button follows the same rule, using the pump block ID.
            uint iPumpBlockID = (uint)ServerStateNode_Root.Instance.Acquire.GIST.PumpBlockID.Get();
            this.ButtonPump.Enabled = iPumpBlockID != 0;
        }

        //-------------------------------------------------------------------------
        private void UpdateButtonCheckState()
        {
            // Recomputes the checked state from the current sequence list rather than from the
            // running block ID alone.
            uint iCurrentRunningBlockID = (uint)ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID.Get();

            uint iPreviewBlockID = (uint)ServerStateNode_Root.Instance.Acquire.GIST.PreviewBlockID.Get();
            uint iAcquireBlockID = (uint)ServerStateNode_Root.Instance.Acquire.GIST.AcquireBlockID.Get();
            uint iPumpBlockID = (uint)ServerStateNode_Root.Instance.Acquire.GIST.PumpBlockID.Get();

            // Same rule as in OnUpdateObserver: the scan buttons are cleared unless the running
            // block is the non-zero preview block.
            if( iCurrentRunningBlockID != iPreviewBlockID || iCurrentRunningBlockID == 0 )
            {
                ButtonScanImage.Checked = false;
                ButtonScanROI.Checked = false;
            }

            // Records whether any sequence entry was found running; if none was, both the pump and
            // acquire buttons are reset after the loop.
            bool bRunningCheck = false;
            foreach (HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo SeqBlockInfo in ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList)
            {
                // An entry counts as running when its block ID equals the running block ID or its
                // element ID equals the list's running element ID.
                bool  bRunning  = (iCurrentRunningBlockID == SeqBlockInfo.BlockID.Value) || (SeqBlockInfo.ElementID.Value == ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentRunningElementID.Value);
                uint iBlockID   = SeqBlockInfo.BlockID.Value;
                bRunningCheck   = bRunningCheck ? true : bRunning;

                // Each running entry overwrites the state set by earlier ones. If running entries
                // for both the pump and the acquire block appear in the list, the last one decides
                // which button shows "Stop". A running entry whose block is neither of them
                // changes no button, but it still counts for bRunningCheck.
                if( bRunning )
                {
                    if( iBlockID == iPumpBlockID )
                    {
                        ButtonPump.Text     = "Stop Pumping";
                        ButtonPump.Checked  = true;

                        ButtonAcquire.Text  = "Start Acquisition";
                        ButtonAcquire.Checked = false;
                    }
                    else if( iBlockID == iAcquireBlockID )
                    {
                        ButtonAcquire.Text = "Stop Acquisition";
                        ButtonAcquire.Checked = true;

                        ButtonPump.Text = "Start Pumping";
                        ButtonPump.Checked = false;
                    }
                }
            }

            // When no entry matched, both buttons return to their start text and are unchecked;
            // the scan buttons are left as the check above set them.
            if( bRunningCheck == false )
            {
                ButtonPump.Text     = "Start Pumping";
                ButtonPump.Checked  = false;

                ButtonAcquire.Text  = "Start Acquisition";
                ButtonAcquire.Checked = false;
            }
        }
    }
}
