/*
 * Builds the imaging step page, which has a Start/Stop button in the bottom panel and the shared
 * scan buttons, borrowed and positioned each time the step is shown. An observer watches the
 * server's running ATL block ID and its scan state. OnUpdateObserver turns changes in these into
 * the button's text, checked state and enabled state. A click first stops any scan that is not
 * idle, then runs the current ATL block or stops all blocks, depending on whether the button is
 * checked. Dispose detaches the shared scan buttons before the base disposal.
 */
using System;
using VelmeTro.GUI;
using VelmeTro;

using GUISubject;
using SoftwarePatterns;

using HWServerConnection;


using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using LASLife.Modules;

namespace LASLife.FLIM
{
	/// <summary>
	/// Task page to set up and start the imaging.
	/// </summary>
    public class PageSetupImaging : FLIMPage
    {
		private IObserver _Observer;
		private LMSStateInfoControl _ButtonImaging = new LMSStateInfoControl();
		
		
		public PageSetupImaging()
		{
			//Observer
			_Observer = SubjectManager.CreateObserver( "PageSetupImaging" );
			_Observer.UpdateEvent += new ObserverUpdateHandler( this.OnUpdateObserver );
			// Both nodes must be registered, because OnUpdateObserver only acts on entries for
			// which HasEntryChanged reports a change.
			_Observer.Register( ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID ); 
			_Observer.Register( ServerStateNode_Root.Instance.Acquire.ScanState ); 
			
			//Imaging Button
			_ButtonImaging.Text = "Start";
			_ButtonImaging.Click += new System.EventHandler( this.ButtonImaging_Click );
			_ButtonImaging.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_ButtonImaging.FixSize = StateInfoSize.Large;
			m_PanelBottom.Controls.Add( _ButtonImaging );
			
		}
		
		
		public override void OnShowStep()
		{
			base.OnShowStep();
			
			//Add Acquire tab in beam path window.
			AddAcquireTab();
			//Add main panel
			AddMainPanel();
			
			
			//Hide ATL clock
			ModuleScanButtons.Instance.IsAtlLiveClockVisible = false;
			
			//Add start imaging buttons
			ModuleScanButtons.Instance.BackColor = this.BackColor;
			ModuleScanButtons.Instance.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			ModuleScanButtons.Instance.Size = new Size( 1020, 60 );
			// Size is set on the line above, so Height is 60 here; with a beam path tab bottom of
			// 500 the buttons land at y = 580.
			ModuleScanButtons.Instance.Location = new Point( 0, MainFrame.Instance.TabBeamPath.Bottom + ModuleScanButtons.Instance.Height + 20 );
			// ModuleScanButtons is a shared singleton, so setting Parent moves it here from
			// whichever page held it before.
			ModuleScanButtons.Instance.Parent = this;
			ModuleScanButtons.Instance.BringToFront();
			
			//Move start imaging button
			_ButtonImaging.Location = new Point( this.ClientRectangle.Right - _ButtonImaging.Size.Width - 25, 18 );
			_ButtonImaging.BringToFront();
			
		}
		
		
		protected override void Dispose( bool disposing )
		{
			// This guard turns a second Dispose call into a no-op, so the observer and button are
			// released only once.
			if( !IsDisposed )
			{
				_Observer.Dispose();
				
				_ButtonImaging.Dispose();
				
				RemoveContent();
				
				// Detaching the shared scan buttons before base.Dispose keeps them from being
				// disposed along with this page's child controls.
				ModuleScanButtons.Instance.Parent = null;
				this.Controls.Remove( ModuleScanButtons.Instance );
				
				base.Dispose(disposing);
				
				this.Controls.Clear();
			}
		}
		
		
		/// <summary>
		/// Is called when an Observer updates a register.
		/// </summary>
		/// <param name="sender">The Observer that raised the event.</param>
		/// <param name="e">Eventargs</param>
		private void OnUpdateObserver(object sender, System.EventArgs e)
		{
			//Imageing state change button
			if( _Observer.HasEntryChanged( ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID ) )
			{
				uint currentBlock = ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID.Get();
					
				// A block ID of 0 is treated as no block running, and any other value as a running
				// block.
				if( currentBlock == 0 )
				{
					_ButtonImaging.Checked = false;
					_ButtonImaging.Text = "Start";
				}
				else
				{
					_ButtonImaging.Checked = true;
					_ButtonImaging.Text = "Stop";
				}
			}
			
			
			if( _Observer.HasEntryChanged( ServerStateNode_Root.Instance.Acquire.ScanState ) )
			{
				BRABETIX.EScanState newState = (BRABETIX.EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Get();
				
				// The button is disabled only while the state is TLS_STOPPING; every other state
				// enables it again.
				if( newState == BRABETIX.EScanState.TLS_STOPPING )
				{
					_ButtonImaging.Enabled = false;
				}
				else
				{
					_ButtonImaging.Enabled = true;
				}
			}
		}
		
		
		private void ButtonImaging_Click(object sender, System.EventArgs e)
		{
			BRABETIX.EScanState currentScanState = (BRABETIX.EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Get();
			
			// Any scan that is not idle is stopped first, whichever branch follows.
			if( currentScanState != BRABETIX.EScanState.eScanIdle )
			{
				Command_StopAcquiring command1 = new Command_StopAcquiring();
				command1.Do();
			}
			
			// This reads Checked as it stands when the handler runs; the observer later sets it
			// again from the running block ID.
			if( _ButtonImaging.Checked == true )
			{
				// CurrentBlock is cast to ServerStateNode_ATL_BlockInfo to read its BlockID, which
				// is sent together with the selected experiment-tree element ID.
				uint id = (uint)((ServerStateNode_ATL_BlockInfo)ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock).BlockID.Get();
				Command_ATL_Block_RunBlock command = new Command_ATL_Block_RunBlock()
				{
					CurrentDCObjectID = GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get(),
					ID = id
				};
				command.PostDo();
				
				_ButtonImaging.Text = "Stop";
			}
			else
			{
				Command_ATL_Block_StopAllBlocks command = new Command_ATL_Block_StopAllBlocks();
				command.Do();
				
				_ButtonImaging.Text = "Start";
			}
		}

    }
}
