/*
 * Builds a control panel for choosing the microscope objective and the multifunction port
 * position, and for opening a spectrometer dialog. It keeps these controls in step with hardware
 * state held in server state nodes. The constructor registers an observer on the relevant nodes,
 * then creates the controls, fills them and lays them out. OnUpdateObserver later routes each
 * changed node to the matching rebuild, reselect, relayout or enable method. User selections flow
 * the other way: the combo handlers write the chosen slot or port position back to the nodes and
 * then call the observer's Update. Layout is a vertical stack whose rows depend on multiport
 * capability and the IsQuasar flag.
 */
#region Using directives
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;
using System.Xml.XPath;
using System.Xml.Xsl;
using VelmeTro.GUI;
using HWServerConnection;
using SoftwarePatterns;
using BRABETIX;
#endregion

namespace LASLife.Modules
{
	public class ModuleSetupBeampath : VelmeTro.GUI.LMSControlPanel
	{
		#region Construction / Dispose
		/// <summary>
		/// Sentinel appended as the last objective item. Choosing it switches ConfigID to the
		/// floating objective configuration instead of turning the turret.
		/// </summary>
		private const string MORE = "More ... ";
		private SoftwarePatterns.IObserver m_Observer = null;
		/// <summary>
		/// Supplies CurrSelObjectiveID, which remembers the chosen objective index, and ConfigID,
		/// which is set when the sentinel item is chosen.
		/// </summary>
		GUISubject.GUISubjectNode m_GUISubject = null;

		public ModuleSetupBeampath() : base()
		{
			this.m_GUISubject = GUISubject.GUISubjectNode.Instance;

			// Each registered node below is tested with HasEntryChanged in OnUpdateObserver,
			// except DoTurnManual and IsManual, which are only read directly in the objective
			// selection handler.
			this.m_Observer = SoftwarePatterns.SubjectManager.CreateObserver("ModuleSetupBeampath");
			this.m_Observer.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateObserver);
			this.m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Microscope.SlotPosition);
			this.m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Microscope.TurretObjectiveList);
			this.m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Microscope.DoTurnManual);
			this.m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Microscope.IsManual);
			this.m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoMultiFunctionPort );
			this.m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.CurrentMultiFunctionPortPos );
			this.m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.MultiFunctionPortNameList );
			this.m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.SpectrumAnalyser.CanDoEMSpectrumAnalyser);
			this.m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState);
			this.m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode);

			// InitControl sets caption and name first. CreateControls then builds and fills the
			// child controls from the current node values.
			this.InitControl();
			this.CreateControls();
		}

		protected override void Dispose(bool disposing)
		{
			// The observer created in the constructor is released before the base class disposes
			// the rest of the panel.
			if(this.m_Observer != null) this.m_Observer.Dispose();

			base.Dispose(disposing);
		}
		#endregion

		#region Update Helper Methods
		/// <summary>
		/// The button is enabled only when the analyser is available, no scan is running, and ATL
		/// mode is off or in matrix screener mode. For example, with the analyser available but a
		/// scan in progress, the result is false.
		/// </summary>
		private void UpdateButtonSpectrometer()
		{
			bool bEnabled = (bool)HWServerConnection.ServerStateNode_Root.Instance.Confocal.SpectrumAnalyser.CanDoEMSpectrumAnalyser.Get();
			EScanState scanState = (EScanState)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Get();
			EATLUIMode atlMode = (EATLUIMode)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
			bEnabled &= ( scanState == EScanState.eScanIdle );
			bEnabled &= ( ( atlMode == EATLUIMode.eATLUIModeOff ) || ( atlMode == EATLUIMode.eMatrixScreenerMode ) );
			this.m_ButtonSpectrometer.Enabled = bEnabled;
		}
		#endregion Update Helper Methods

		#region Event Handlers
		/// <summary>
		/// The checks are independent, so one notification can trigger several of them. The port
		/// capability or name list rebuilds the port items and relayouts the panel, because the
		/// port row may appear or vanish. The port position only reselects. The objective list
		/// rebuilds the objective items, and the slot position only reselects.
		/// </summary>
		private void OnUpdateObserver(object sender, System.EventArgs e)
		{
			if(this.m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoMultiFunctionPort  ) ||
				this.m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.MultiFunctionPortNameList  )    )
			{
				this.InitMultiPortControls();
				this.RelocateControls();
			}

			if(this.m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.CurrentMultiFunctionPortPos   ) )
			{
				this.UpdateMultiPort();
			}

			if(this.m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Microscope.TurretObjectiveList) )
			{
				this.InitObjectiveControls();
			}

			if(this.m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Microscope.SlotPosition) )
			{
				this.UpdateCurrentObjective();
			}
			if(this.m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.SpectrumAnalyser.CanDoEMSpectrumAnalyser) ||
				this.m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState) ||
				this.m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode) )
			{
				this.UpdateButtonSpectrometer();
			}
		}

		/// <summary>
		/// For a real objective, the combo index is used directly as the turret slot, because
		/// InitObjectiveControls adds one item per slot in order. The slot is written only if it
		/// differs from the active slot and the turn is allowed. Any exception is shown in an alert
		/// box.
		/// </summary>
		private void m_ComboObjectives_SelectionChangeComitted (object sender, System.EventArgs e)
		{
			try
			{
				bool goOn = false;
				string strSelected = (string)this.m_ComboObjectives.Items[this.m_ComboObjectives.SelectedIndex];
				// The sentinel is never left selected. The display goes back to the remembered
				// objective index.
				if(strSelected == ModuleSetupBeampath.MORE)
				{
					this.m_GUISubject.ConfigID.Set("Objective-Floating");
					this.m_ComboObjectives.SelectedIndex = (int)this.m_GUISubject.CurrSelObjectiveID.Get();
					this.m_Observer.Update();
				}
				else
				{
					uint nSlot = (uint)this.m_ComboObjectives.SelectedIndex;
					uint nActiveSlot = (uint)HWServerConnection.ServerStateNode_Root.Instance.Microscope.SlotPosition.Get() ;
					bool bDoManualTurn =(bool)HWServerConnection.ServerStateNode_Root.Instance.Microscope.DoTurnManual.Get();
					// When the turret must be turned by hand, goOn stays false. Nothing is written
					// and the combo keeps showing the new choice.
					if(bDoManualTurn)
					{
						VelmeTro.GUI.RALVONOMessageBox.Show("Please turn turret manually to selected objective.");
					}
					else
					{
						bool bIsManual =(bool)HWServerConnection.ServerStateNode_Root.Instance.Microscope.IsManual.Get();
						if(!bIsManual)
						{
							string strMsg = "";
							// Only motorised turrets, where IsManual is false, are checked for an
							// immersion mismatch. Manual ones proceed directly.
							bool bAllowTurn = this.ReasonableTurnCheck(nSlot, nActiveSlot, ref strMsg);
							if(!bAllowTurn)
							{						
								DialogResult key=VelmeTro.GUI.RALVONOMessageBox.Show(strMsg + "\n\n" + 
									"Do you want to turn turret automatically ?", 
									"Objectives", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
								if(key == DialogResult.Yes)
									goOn = true;
								else
								{
									goOn = false;
									// Declining the automatic turn resets the display to the
									// objective that is actually in place.
									this.m_ComboObjectives.SelectedIndex=(int)nActiveSlot;
								}
							}
							else
								goOn = true;
						}
						else
							goOn = true;

					} // if(bDoManualTurn)

					// Reselecting the active slot writes nothing, even when goOn is true.
					if(nActiveSlot != nSlot) 
					{
						if(goOn)
						{
							HWServerConnection.ServerStateNode_Root.Instance.Microscope.SlotPosition.Set(nSlot);
							// The remembered index is updated together with the slot so that a
							// later sentinel choice can restore it.
							this.m_GUISubject.CurrSelObjectiveID.Set(this.m_ComboObjectives.SelectedIndex);
							this.m_Observer.Update();
						}
					}
				}
			}
			catch( Exception ex)
			{
				// Display a message in an alert dialog box
				VelmeTro.GUI.RALVONOMessageBox.IsAlertBox = true;
				VelmeTro.GUI.RALVONOMessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Writes the port position only when the chosen index differs from the current one and
		/// lies within [min, max]. With min 0, max 2 and current 1, choosing 2 writes 2, while
		/// choosing 1 writes nothing.
		/// </summary>
		private void m_ComboMultiPort_SelectionChangeComitted (object sender, System.EventArgs e)
		{
			int         nCurPos = (int)HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.CurrentMultiFunctionPortPos.Get();
			int         nMaxPos = (int)HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.MultiFunctionPortMaxPos.Get();
			int         nMinPos = (int)HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.MultiFunctionPortMinPos.Get();

			// disable evaluation of ComboMultiPort.SelectedIndex == nCurPos
			if(	(nCurPos != (int)this.m_ComboMultiPort.SelectedIndex) &&
				(nMaxPos >= (int)this.m_ComboMultiPort.SelectedIndex) && 
				(nMinPos <= (int)this.m_ComboMultiPort.SelectedIndex))
			{
				HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.CurrentMultiFunctionPortPos.Set((int)this.m_ComboMultiPort.SelectedIndex);
				this.m_Observer.Update();
			}
		}
		#endregion Event Handlers personalised

		#region overrides
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
		}
		
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaint (e);
			System.Drawing.Graphics graphics1 = e.Graphics;
		}
		#endregion overrides personalised


		#region Controls stuff
		protected void InitControl()
		{
			this.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupBeampath_Caption");
			this.Name = "ModuleSetupBeampath";
		}

		/// <summary>
		/// Creation order matters: the port row is placed below the objectives combo's Bottom, the
		/// mic-control row below the port combo, and the button below the mic-control combo.
		/// Filling and the final RelocateControls pass come after all controls exist.
		/// </summary>
		protected void CreateControls()
		{
			this.CreateComboObjectives ();
			this.CreateComboMultiPort ();
			this.CreateComboMicControl ();
			this.CreateButtonSpectrometer();
	
			this.InitObjectiveControls ();
			this.InitMultiPortControls ();
			this.RelocateControls ();
		}

		protected void CreateComboObjectives ()
		{
			this.m_LabelObjectives = new VelmeTro.GUI.LMSLabel();
			this.m_LabelObjectives.Anchor = System.Windows.Forms.AnchorStyles.Top | AnchorStyles.Left;
			this.m_LabelObjectives.Location = new System.Drawing.Point(8, 25);
			this.m_LabelObjectives.Size = new System.Drawing.Size(70, 23);
			this.m_LabelObjectives.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_LabelObjectives.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupBeampath_Objectives");

			this.m_ComboObjectives = new VelmeTro.GUI.LMSComboBox();
			this.m_ComboObjectives.Name = "m_ComboObjectives";
			this.m_ComboObjectives.ReadOnly = true;
			this.m_ComboObjectives.Location = new System.Drawing.Point(80, 25);
			this.m_ComboObjectives.Size = new System.Drawing.Size(200, 23);
			this.m_ComboObjectives.Text = "---";
			this.m_ComboObjectives.SelectionChangeComitted += new EventHandler(m_ComboObjectives_SelectionChangeComitted);
			new ScanDependentEnabler(this.m_ComboObjectives);


			this.Controls.Add(this.m_LabelObjectives);
			this.Controls.Add(this.m_ComboObjectives );
		}

		protected void CreateComboMultiPort ()
		{
			this.m_LabelMultiPort = new VelmeTro.GUI.LMSLabel();
			this.m_LabelMultiPort.Anchor = System.Windows.Forms.AnchorStyles.Top | AnchorStyles.Left;
			this.m_LabelMultiPort.Location = new System.Drawing.Point(8, this.m_ComboObjectives.Bottom + 4);
			this.m_LabelMultiPort.Size = new System.Drawing.Size(70, 23);
			this.m_LabelMultiPort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_LabelMultiPort.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupBeampath_MultiPort");

			this.m_ComboMultiPort = new VelmeTro.GUI.LMSComboBox();
			this.m_ComboMultiPort.Name = "m_ComboMultiPort";
			this.m_ComboMultiPort.ReadOnly = true;
			this.m_ComboMultiPort.Location = new System.Drawing.Point(80, this.m_ComboObjectives.Bottom + 4);
			this.m_ComboMultiPort.Size = new System.Drawing.Size(100, 23);
			this.m_ComboMultiPort.Text = "---";
			this.m_ComboMultiPort.SelectionChangeComitted += new EventHandler(m_ComboMultiPort_SelectionChangeComitted);
			new ScanDependentEnabler(this.m_ComboMultiPort);

			this.Controls.Add(this.m_LabelMultiPort);
			this.Controls.Add(this.m_ComboMultiPort );
		}

		protected void CreateComboMicControl ()
		{
			this.m_LabelMicControl = new VelmeTro.GUI.LMSLabel();
			this.m_LabelMicControl.Anchor = System.Windows.Forms.AnchorStyles.Top | AnchorStyles.Left;
			this.m_LabelMicControl.Location = new System.Drawing.Point(8, this.m_ComboMultiPort.Bottom + 4);
			this.m_LabelMicControl.Size = new System.Drawing.Size(70, 23);
			this.m_LabelMicControl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_LabelMicControl.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleSetupBeampath_MicCtrl");

			this.m_ComboBoxMicControl = new VelmeTro.GUI.LMSComboBox();
			this.m_ComboBoxMicControl.Name = "m_ComboBoxMicControl";
			this.m_ComboBoxMicControl.ReadOnly = true;
			this.m_ComboBoxMicControl.Location = new System.Drawing.Point(80, this.m_ComboMultiPort.Bottom + 4);
			this.m_ComboBoxMicControl.Size = new System.Drawing.Size(100, 23);
			this.m_ComboBoxMicControl.Text = "Scan";
			// This combo has fixed items, starts disabled and has no selection handler attached,
			// so it only displays "Scan".
			this.m_ComboBoxMicControl.Enabled = false;
			this.m_ComboBoxMicControl.Items.Add("Scan");
			this.m_ComboBoxMicControl.Items.Add("Scan MP");
			this.m_ComboBoxMicControl.Items.Add("Visual");
			this.m_ComboBoxMicControl.Items.Add("User");
			this.m_ComboBoxMicControl.Items.Add("Configuration");

			this.Controls.Add(this.m_LabelMicControl);
			this.Controls.Add(this.m_ComboBoxMicControl );
		}

		/// <summary>
		/// The turret list is a flat array with nMaxProps entries per slot, so with 30 entries and
		/// 5 properties there are 6 slots, and slot 2 uses entries 10 to 14. Each label joins up to
		/// the first three properties with a trailing space, or stops at "Empty", giving just
		/// "Empty" when the first property is empty. An empty list or zero properties leaves the
		/// combo unchanged. A failure is traced, printed and reported in a message box.
		/// </summary>
		protected void InitObjectiveControls()
		{
			try
			{
				int nMaxProps = 
					(int)  HWServerConnection.ServerStateNode_Root.Instance.Microscope.ObjectiveProperties.Get();
				Array aNames = (Array)((HWServerConnection.ServerStateNode_Root.Instance.Microscope.TurretObjectiveList.Get ()));

				if(aNames.Length > 0 && nMaxProps > 0)
				{
					this.m_ComboObjectives.Items.Clear();
					int nSelected = (int)this.m_GUISubject.CurrSelObjectiveID.Get();

					int nSlots = 0;
					if(nMaxProps > 0)
						nSlots = aNames.Length / nMaxProps;

					for (int i = 0; i < nSlots; i ++)
					{
						string strNew = "";
						for(int test=0; test<3; test++)
						{
							string str = (string)aNames.GetValue( i * nMaxProps + test );
							if(str.CompareTo("Empty") == 0)
							{
								strNew = strNew + str;
								break;
							}

							strNew = strNew + str + " ";
						}
						this.m_ComboObjectives.Items.Add(strNew);
					}
					// The sentinel goes after all slot items, so slot indices and item indices
					// stay equal.
					this.m_ComboObjectives.Items.Add(ModuleSetupBeampath.MORE);
					this.m_ComboObjectives.MaxDropDownItem = aNames.Length + 1;

					uint nActiveSlot = (uint)HWServerConnection.ServerStateNode_Root.Instance.Microscope.SlotPosition.Get();

					if(nActiveSlot >= 0 && nActiveSlot < aNames.Length)
					{
						this.m_ComboObjectives.SelectedIndex =(int)nActiveSlot;
					}
					else
					{
						// An out-of-range active slot falls back to the first item.
						this.m_ComboObjectives.SelectedIndex = 0;
					}
				}
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				System.Console.WriteLine("Exception :"+ex.Message);
				VelmeTro.GUI.RALVONOMessageBox.Show("Can't initialize objectives.");
			}
		}
		#region Update/Check Helper for ObjectivChange
		/// <summary>
		/// A slot position is applied only when it is below the item count. Other values leave the
		/// current selection in place.
		/// </summary>
		private void UpdateCurrentObjective()
		{
			uint nActiveSlot = (uint)HWServerConnection.ServerStateNode_Root.Instance.Microscope.SlotPosition.Get();
			int nItems = this.m_ComboObjectives.Items.Count;

			if(nActiveSlot >= 0 && nActiveSlot < nItems)
				this.m_ComboObjectives.SelectedIndex =(int)nActiveSlot;
		}
		
		/// <summary>
		/// Property 3 of each slot is compared as the immersion medium. Equal values allow the
		/// turn. Otherwise psReason is filled, with empty values shown as "air", and the result is
		/// false unless either value is "-". Out-of-range slots or an empty list return true and
		/// leave psReason untouched. For example, current "oil" and selected "" give "Immersion of
		/// current objective (oil) is different from selected objective (air)!".
		/// </summary>
		private bool ReasonableTurnCheck(uint nSlot, uint nActiveSlot, ref string psReason)
		{
			bool bReasonable = true;

			int nMaxProps = 
				(int)  HWServerConnection.ServerStateNode_Root.Instance.Microscope.ObjectiveProperties.Get();
			Array aNames = (Array)((HWServerConnection.ServerStateNode_Root.Instance.Microscope.TurretObjectiveList.Get ()));

			int nSlots = 0;
			if(nMaxProps > 0)
				nSlots = aNames.Length / nMaxProps;

			if(aNames.Length > 0 && nMaxProps > 0 && nSlots > nSlot && nSlots > nActiveSlot)
			{
				string varX= (string)aNames.GetValue(nSlot * nMaxProps + 3 );
				string varY= (string)aNames.GetValue(nActiveSlot * nMaxProps + 3 );

				if(string.Compare(varY, varX) == 0) // oil oil
					bReasonable = true;
				else
				{
					string varEmpty = "";
					if(string.Compare(varY,varEmpty) == 0)
						varY = "air";
					if(string.Compare(varX,varEmpty) == 0)
						varX = "air";

					psReason = "Immersion of current objective ("+varY+") is different from selected objective ("+varX+")!";

					bReasonable = false;

					if(string.Compare(varX,"-") == 0 || string.Compare(varY,"-") == 0)
						bReasonable = true;
				}
			}

			return bReasonable;
		}
		#endregion Update/Check Helper for ObjectivChange

		/// <summary>
		/// The item list is rebuilt and the current position selected only when the port is
		/// supported. Visibility and enabling always follow the capability flag, so an unsupported
		/// port hides the row while keeping any earlier items.
		/// </summary>
		protected void InitMultiPortControls()
		{
			try
			{
				bool bCanMultiPort = (bool)HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoMultiFunctionPort.Get();

				if(bCanMultiPort)
				{
					Array aNames   = (Array)((HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.MultiFunctionPortNameList.Get ()));
					int   nCurPos  = (int) HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.CurrentMultiFunctionPortPos.Get();

					this.m_ComboMultiPort.Items.Clear();
					foreach(string strName in aNames)
						this.m_ComboMultiPort.Items.Add(strName);

					this.m_ComboMultiPort.SelectedIndex = nCurPos;
				}

				this.m_LabelMultiPort.Enabled = bCanMultiPort;
				this.m_ComboMultiPort.Enabled = bCanMultiPort;
				this.m_LabelMultiPort.Visible = bCanMultiPort;
				this.m_ComboMultiPort.Visible = bCanMultiPort;
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				System.Console.WriteLine("Exception :" + ex.Message);
				VelmeTro.GUI.RALVONOMessageBox.Show("Can't initialize multi function port.");
			}
		}

		/// <summary>
		/// Unlike the Init methods, a failure here is only traced, with no message box.
		/// </summary>
		protected void UpdateMultiPort()
		{
			try
			{
				int nCurPos = (int) HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.CurrentMultiFunctionPortPos.Get();

				if(nCurPos <= this.m_ComboMultiPort.Items.Count)
					this.m_ComboMultiPort.SelectedIndex = nCurPos;
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
			}
		}

		protected void CreateButtonSpectrometer()
		{
			this.m_ButtonSpectrometer = new VelmeTro.GUI.LMSButton();
			this.m_ButtonSpectrometer.Anchor = System.Windows.Forms.AnchorStyles.Top | AnchorStyles.Left;
			this.m_ButtonSpectrometer.FixButtonSize = VelmeTro.GUI.ButtonSize.Wide;
			this.m_ButtonSpectrometer.Text = "ROI Spectrometer";
			this.m_ButtonSpectrometer.Location = new System.Drawing.Point(12, this.m_ComboBoxMicControl.Bottom + 8);
			// The button is hidden when IsQuasar is set. Its initial Enabled reflects only
			// analyser capability; UpdateButtonSpectrometer later adds the scan-state and ATL
			// conditions.
			this.m_ButtonSpectrometer.Visible = ! (bool)(GUISubject.GUISubjectNode.Instance.IsQuasar.Get());
			this.m_ButtonSpectrometer.Click += new EventHandler(this.m_ButtonSpectrometer_Click);
			this.m_ButtonSpectrometer.Enabled = (bool)HWServerConnection.ServerStateNode_Root.Instance.Confocal.SpectrumAnalyser.CanDoEMSpectrumAnalyser.Get();
			this.Controls.Add(this.m_ButtonSpectrometer);		
		}

		/// <summary>
		/// Stacks the rows 4 pixels apart below the objectives combo, skipping the port row when
		/// unsupported and the button when IsQuasar is set. For example, if the objectives combo
		/// ends at 48 and the combos are 23 high, the port row sits at 52 and the mic-control row
		/// at 79. The button then goes at 110, and the height becomes the button's Bottom plus 10.
		/// The height is changed only while the panel is expanded.
		/// </summary>
		private void RelocateControls()
		{
			int nPosY = this.m_ComboObjectives.Bottom + 4;

			if((bool)HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoMultiFunctionPort.Get())
			{
				this.m_LabelMultiPort.Location = new System.Drawing.Point(8, nPosY);
				this.m_ComboMultiPort.Location = new System.Drawing.Point(80, nPosY);

				nPosY = this.m_ComboMultiPort.Bottom + 4;
			}

			this.m_LabelMicControl.Location = new System.Drawing.Point(8, nPosY);
			this.m_ComboBoxMicControl.Location = new System.Drawing.Point(80, nPosY);
			nPosY = this.m_ComboBoxMicControl.Bottom + 4;

			if(!(bool)(GUISubject.GUISubjectNode.Instance.IsQuasar.Get()))
			{
				this.m_ButtonSpectrometer.Location = new System.Drawing.Point(12, nPosY + 4 );
				nPosY = this.m_ButtonSpectrometer.Bottom + 4;
			}

			if(this.Height != nPosY +6 && ((ControlPanelState)PanelState) == ControlPanelState.Expanded )
			{
				this.Height = nPosY +6;
				this.SendSizeChangedEvent();
			}
		}
		#region SPECTROMETER TOP LEVEL DIALOG
		private void m_ButtonSpectrometer_Click(object sender, EventArgs e)
		{		
			ModuleSpectrometer newIJ = new ModuleSpectrometer(
			);

			this.m_ButtonSpectrometer.Enabled = true;
			newIJ.Closed += new EventHandler(this.module_Close);

			newIJ.Shadow = false;
			newIJ.ShowInTaskbar = false;
			newIJ.StartPosition = FormStartPosition.CenterScreen;

			HWServerConnection.Command_EnterEMSpectrumAnalyser cmdIn = new HWServerConnection.Command_EnterEMSpectrumAnalyser();
			// The enter command is posted before the modal dialog opens. The exit command follows
			// once ShowDialog returns after the dialog closes.
			cmdIn.PostDo ();

			newIJ.ShowDialog();

			HWServerConnection.Command_ExitEMSpectrumAnalyser  cmdOut = new HWServerConnection.Command_ExitEMSpectrumAnalyser();
			cmdOut.PostDo ();
		}

		/// <summary>
		/// Runs when the spectrometer dialog closes. It enables the button and calls DisableFrames
		/// for the main window with false.
		/// </summary>
		private void module_Close(object sender, EventArgs e)
		{
			// enable the button
			this.m_ButtonSpectrometer.Enabled = true;
			GUI.GUIManager.Instance().DisableFrames(GUI.GUIDisableMode.eMainWindow, false); 
		}
		#endregion // SPECTROMETER TOP LEVEL DIALOG

		#region Fields

		/// <summary>
		/// These are protected so that derived panels, such as the FRET SE one, can hide or
		/// reposition them.
		/// </summary>
		protected VelmeTro.GUI.LMSComboBox m_ComboBoxMicControl;
		protected VelmeTro.GUI.LMSComboBox m_ComboObjectives;
		protected VelmeTro.GUI.LMSComboBox m_ComboMultiPort;
		protected VelmeTro.GUI.LMSLabel    m_LabelMultiPort;
		protected VelmeTro.GUI.LMSLabel    m_LabelMicControl;
		protected VelmeTro.GUI.LMSLabel    m_LabelObjectives;
		protected VelmeTro.GUI.LMSButton m_ButtonSpectrometer;
		#endregion Fields
		#endregion Controls stuff
	}

}
