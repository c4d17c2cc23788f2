/*
 * Builds a WinForms panel that draws the confocal beam path: AOTF laser sliders at the top, a
 * Specimen label, a spectrophotometer with one detection unit per detector, a signal panel, and a
 * sequence toolbar of scan settings. The constructor registers a single observer on many server
 * state nodes, and OnUpdateObserver refreshes only the controls whose nodes changed before forcing
 * a repaint. User actions on the objective menu, beam splitter menu, toolbar buttons and Stack by
 * Stack button write server state nodes or send ATL commands, then call Update so the change is
 * propagated. ResizeControls lays everything out relative to the spectrophotometer and the AOTF
 * module, and OnPaint draws connecting lines between them. The constructor needs InitModule before
 * CreateControls, and CreateControls before UpdateSequentialToolBar and SetDetUnitLine, which use
 * the controls created there.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Diagnostics;

using VelmeTro.GUI;
using VelmeTro.SubControls;
using VelmeTro.Drawing;
using VelmeTro.General;

using LASLife.GUI;
using LASLife.Forms;

using System.Text;
using System.IO.Ports;
using Microsoft.Win32;

using VelmeTro.GUI;

using ResLibrary;
using SoftwarePatterns;
using CommonDataStructures;

using HWServerConnection;


namespace LASLife.Modules
{
	public class ModuleBeamPathSettingsQuasar :  RALVONOControlPanelContainer
	{

		#region Constants
		/// <summary>
		/// Text of the extra last entry in the objective menu; OnChangedObjective compares the
		/// clicked item's text with it to tell that entry apart from real turret slots.
		/// </summary>
		private const string MORE = "More ... ";
		#endregion

		#region fields

		/// <summary>
		/// Decides both registration in InitModule and unregistration in Dispose, so the two stay
		/// paired.
		/// </summary>
		private bool m_bRegisterAtGUIManager;

		/// <summary>
		/// One observer covers every registered node; OnUpdateObserver asks it with HasEntryChanged
		/// which nodes actually changed.
		/// </summary>
		private IObserver m_Observer;

		/// <summary>
		/// Holds a "-" button tagged "Minus", numbered scan buttons tagged with int 1, 2, 3 …, and
		/// a "+" button tagged "Plus"; handlers tell the buttons apart only by these tags.
		/// </summary>
		private LMSToolBar m_ToolBarSettings;

		private ModuleSpectrophotometer m_ModuleSpectrophotometer;

		private ModuleAOTF m_ModuleAOTF;
		private ModuleIPSFileHandling m_ModuleIPSFileHandling;
		
		/// <summary>
		/// Shown together with m_PanelLine, and only in the ADVANCED ATL mode.
		/// </summary>
		private ModuleLoadSaveSwitcher m_ModuleSwitcher;
		/// <summary>
		/// One-pixel black vertical connector that ResizeControls stretches from the file handling
		/// module down to the switcher.
		/// </summary>
		private RALVONOPanel m_PanelLine;
		/// <summary>
		/// Two-pixel black connector that SetDetUnitLine runs from a detection unit's bottom down
		/// to the signal panel.
		/// </summary>
		private RALVONOPanel m_PanelDetUnitLine;

		private LMSLinkLabel m_LLabelObjective;
		private LMSLinkLabel m_LLabelAOBS;
		private LMSLinkLabel m_LLabelBeamFW;
		private LMSLinkLabel m_LLabelAdvanced;
		/// <summary>
		/// The Specimen label; ResizeControls places the objective, AOBS, beam splitter and
		/// advanced links around it, and the painted beam path bends around its edges.
		/// </summary>
		private LMSLabel lmsLabel1;
		/// <summary>
		/// Created hidden and with zero size; ResizeControls only moves it.
		/// </summary>
		private RALVONOPanel m_AdvancedPanel;

		private Size m_AdvancedPanelSize;

		/// <summary>
		/// False until the Transmission Channel link toggles it; when true, non-SP detection units
		/// are shown beside the SP units and the spectrophotometer lays all channels in one row.
		/// </summary>
		private bool m_bAdvancedChannels;

		private RALVONOPushButton m_ButtonStackByStack;

		/// <summary>
		/// Shows the signal of one detector: the first detector after InitDetectionUnits, then
		/// whichever unit's caption link was last clicked.
		/// </summary>
		private FormDetectionUnitSignal m_DetUnitSignal;

		/// <summary>
		/// Items carry the filter's enumeration index from 0 as an int Tag.
		/// </summary>
		private RALVONOContextMenu m_ContextMenuBeamsplitter;
		/// <summary>
		/// Items carry the turret slot index as an int Tag; the extra MORE entry carries the
		/// objective count.
		/// </summary>
		private RALVONOContextMenu m_ContextMenuObjective;

		/// <summary>
		/// Filled by InitDetectionUnits in DetectorList order; OnDyeChanged and UpdateLUTSet walk
		/// it.
		/// </summary>
		private ArrayList ListOfDetectionUnits; // of class ModuleDetectionUnit

		private ScanDependentEnabler enabler;

		/// <summary>
		/// Row count last handed to the toolbar: 6 at creation, then the button count after each
		/// rebuild in UpdateSequentialToolBar.
		/// </summary>
		private int m_Rows;

		#endregion
    
    
		#region constructor
		/// <summary>
		/// With bRegister true the panel is registered at GUIManager in InitModule and unregistered
		/// again in Dispose.
		/// </summary>
		public ModuleBeamPathSettingsQuasar( bool bRegister )
		{
			m_bRegisterAtGUIManager = bRegister;

			// Repaints the whole control on resize, since every painted line position depends on
			// where ResizeControls moved the children.
			this.ResizeRedraw = true;

			// With UserPaint and AllPaintingInWmPaint the background is painted only in OnPaint,
			// and double buffering stops the beam lines flickering on the frequent repaints.
			this.SetStyle( ControlStyles.UserPaint | 
				ControlStyles.AllPaintingInWmPaint | 
				ControlStyles.DoubleBuffer, true );
			this.SetStyle( ControlStyles.SupportsTransparentBackColor, true );

			// Every change to a registered node raises UpdateEvent, which runs OnUpdateObserver.
			m_Observer = SubjectManager.CreateObserver( "ModuleBeamPathSettingsQuasar" );
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

			// AcquireMode
			m_Observer.Register( ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType ); 
			

			// OnUpdateObserver has no branch for the three shutter nodes; their changes lead only
			// to the repaint at its end.
			foreach ( ServerStateNode_Shutter shutter in ServerStateNode_Root.Instance.Confocal.ShutterList )
			{
				m_Observer.Register(shutter.IsShutterActive);
				m_Observer.Register(shutter.IsShutterBlocked);
				m_Observer.Register(shutter.CanDoShutter);
			}
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.AOBSList.CanDoAOBS);

			m_Observer.Register( ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationBeamSplitterFW.CanDo );
			m_Observer.Register( ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationBeamSplitterFW.CurrentSlotPosition );

			// Sequential	
			m_Observer.Register( ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoSeqStackByStack );
			m_Observer.Register( ServerStateNode_Root.Instance.Confocal.ScanningParameter.IsSequentialEnabled );
			m_Observer.Register( ServerStateNode_Root.Instance.Confocal.ScanningParameter.SequentialMode );
			m_Observer.Register( ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.CountEntry );
			m_Observer.Register( ServerStateNode_Root.Instance.Acquire.ATL.CurrentSetting.SettingID );
			m_Observer.Register( ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID );
			m_Observer.Register( ServerStateNode_Root.Instance.Acquire.ATL.ATLMode );

			m_Observer.Register( ServerStateNode_Root.Instance.Acquire.CanDoChangeOnIdleOrPrepare );
			m_Observer.Register( ServerStateNode_Root.Instance.Acquire.CanDoChangeOnLive );

			m_Observer.Register( ServerStateNode_Root.Instance.Microscope.SlotPosition ); 

			m_Observer.Register( ServerStateNode_Root.Instance.Microscope.TurretObjectiveList ); 
			
			m_Observer.Register( ServerStateNode_Root.Instance.Microscope.ObjectiveList.UpdateFlag ); 
			
			m_Observer.Register( ServerStateNode_Root.Instance.Microscope.DoTurnManual ); 
			
			m_Observer.Register( ServerStateNode_Root.Instance.Microscope.IsManual ); 
			
			m_Observer.Register( ServerStateNode_Root.Instance.Microscope.IsStereo ); 

			// Register on internal AOTF values
			foreach (ServerStateNode_AOTF aotf in ServerStateNode_Root.Instance.Confocal.AOTFList)
			{
				foreach (ServerStateNode_AOTFLaserLine laser in aotf)
				{
					// Only the first child of each laser line is registered; no branch in
					// OnUpdateObserver tests it, so its changes lead to the final repaint, where
					// OnPaint redraws the laser lines from the AOTF sliders.
					ServerStateNode_AOTFLaserLineValue laserLine = laser[0] as ServerStateNode_AOTFLaserLineValue;
					m_Observer.Register(laserLine);
				}
			}


			m_AdvancedPanelSize = new Size(0,0);

			// InitModule creates ListOfDetectionUnits, which InitDetectionUnits inside
			// CreateControls clears and fills, so this order is required.
			InitModule();
			CreateControls();

			// Replaces the three default toolbar buttons when the current block does not hold
			// exactly one setting.
			UpdateSequentialToolBar();

			SetDetUnitLine();

			// Keeps the Stack by Stack button's Enabled in step with the toolbar from here on.
			m_ToolBarSettings.EnabledChanged += new EventHandler(m_ToolBarSettings_EnabledChanged);

			// Relays out on every visibility change; this runs as a handler in addition to the
			// OnVisibleChanged override below.
			base.VisibleChanged +=  delegate ( object p, EventArgs f )
			{ ResizeControls(); };
		}

		/// <summary>
		/// Copies the toolbar's Enabled to the Stack by Stack button; any exception is only traced.
		/// </summary>
		void m_ToolBarSettings_EnabledChanged(object sender, EventArgs e)
		{
			try
			{
				m_ButtonStackByStack.Enabled = m_ToolBarSettings.Enabled;
			}
			catch (Exception ex)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write( ex ); tracer.Trace();
			}
		}
		#endregion

		#region dispose
		/// <summary>
		/// The observer is disposed and the GUIManager registration dropped before base.Dispose
		/// releases the child controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (m_Observer != null)
			{ m_Observer.Dispose(); }
			
			if (m_bRegisterAtGUIManager)
			{
				LASLife.GUI.GUIManager.Instance().UnRegisterGUIElement(this);
			}
			base.Dispose( disposing );
		}
		#endregion

		#region update and event handling

		/// <summary>
		/// Each HasEntryChanged test is independent, so several branches can run in one call;
		/// whatever ran, the method ends with a synchronous repaint.
		/// </summary>
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.ScanningParameter.SequentialMode))
			{
				// The node returns a boxed int, which is unboxed and then converted to the enum.
				BRABETIX.ESequentialMode t_SequentialMode = (BRABETIX.ESequentialMode)(int)ServerStateNode_Root.Instance.Confocal.ScanningParameter.SequentialMode.Get();
				// Checked is on only for eSequentialStack; every other mode clears it.
				if (t_SequentialMode == BRABETIX.ESequentialMode.eSequentialStack )
				{
					m_ButtonStackByStack.Checked = true;
				}
				else
				{
					m_ButtonStackByStack.Checked = false;
				}
			}

			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoSeqStackByStack) || m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.ScanningParameter.IsSequentialEnabled))
			{
				bool bCanDo = (bool)ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoSeqStackByStack.Get();
				// The button is visible only when stack-by-stack is possible and sequential
				// scanning is enabled.
				bCanDo &= ServerStateNode_Root.Instance.Confocal.ScanningParameter.IsSequentialEnabled.Value;
				m_ButtonStackByStack.Visible = bCanDo;
			}

			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode))
			{
				// DISABLED hides the switcher, its connector and the Stack by Stack button and
				// disables the toolbar; ADVANCED shows and enables them; any other mode leaves
				// them as they are.
				BRABETIX.EATLUIMode eMode = (BRABETIX.EATLUIMode)(int)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
				bool bCanDo = (bool)ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoSeqStackByStack.Get();

				if (eMode == BRABETIX.EATLUIMode.T_EATLUIMODE_UIMODE_DISABLED)
				{
					m_ToolBarSettings.Enabled = false;
					m_ModuleSwitcher.Visible = m_PanelLine.Visible = false;
					m_ButtonStackByStack.Visible = false;
				} 
				else if (eMode == BRABETIX.EATLUIMode.T_EATLUIMODE_UIMODE_ADVANCED)
				{
					m_ToolBarSettings.Enabled = true;
					m_ModuleSwitcher.Visible = m_PanelLine.Visible = true;
					// In ADVANCED mode visibility follows CanDoSeqStackByStack alone, without the
					// IsSequentialEnabled test used in the branch above.
					m_ButtonStackByStack.Visible = bCanDo;
				}

				// UpdateSequentialToolBar treats DISABLED as zero settings, so a mode change can
				// add or remove scan buttons.
				UpdateSequentialToolBar();
			}

			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType))
			{
				// The node holds a boxed uint, and C# unboxing needs the exact type, so it is
				// unboxed as uint first, then converted to int and to the enum.
				BRABETIX.EDataSource eAcquireMode = (BRABETIX.EDataSource)(int)(uint)ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Get();
				// The LUT set is only republished when the data source is confocal.
				if (eAcquireMode == BRABETIX.EDataSource.eDataSourceConfocal)
				{
					UpdateLUTSet();
				}
			}

			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.AOBSList.CanDoAOBS))
			{
				// Both visibility and Enabled of the AOBS link follow CanDoAOBS.
				m_LLabelAOBS.Visible = m_LLabelAOBS.Enabled = (bool)ServerStateNode_Root.Instance.Confocal.AOBSList.CanDoAOBS.Get();
			}

			#region excitation beam splitter filter wheel

			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationBeamSplitterFW.CurrentSlotPosition))
			{
				// A new slot only moves the check mark and the link text; the menu items stay.
				UpdateExcitationBeamsplitter();
			}

			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationBeamSplitterFW.CanDo))
			{
				// A change in CanDo rebuilds the whole menu and resets the link's visibility.
				InitExcitationBeamsplitter();
			}

			#endregion
			
			// A new entry count in the current block can change how many scan buttons there are.
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.CountEntry) )
			{
				UpdateSequentialToolBar();
			}

			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.CurrentSetting.SettingID) )
			{
				// Moves the check mark to the scan button of the newly active setting.
				SelectCurrentSetting();
			}

			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.CanDoChangeOnIdleOrPrepare) 
				|| m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.CanDoChangeOnLive)
				|| m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID) )
			{
				// Enabling of the toolbar depends on these three nodes together, so any one of
				// them triggers a recalculation.
				SetEnableStateOfToolBarButtons();
			}

			if ( m_Observer.HasEntryChanged(  ServerStateNode_Root.Instance.Microscope.SlotPosition) )
			{
				// A turret move only moves the check mark and the label text.
				UpdateCurrentObjective();
			}

			if (m_Observer.HasEntryChanged( ServerStateNode_Root.Instance.Microscope.ObjectiveList.UpdateFlag ) ) 
			{
				// A changed objective list needs a full rebuild of the menu items.
				InitObjectiveMenu();
			}
			// Invalidate followed by Update paints at once instead of waiting for the next paint
			// message.
			this.Invalidate();
			this.Update();
		}

		private void m_LLabelObjective_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
		{
			if (m_ContextMenuObjective != null)
			{
				// Opens the menu 3 px right of and 2 px below the link's lower left corner.
				m_ContextMenuObjective.Show( this, new Point( m_LLabelObjective.Left+3, m_LLabelObjective.Bottom+2 ) );
			}
		}
		
		private void m_LLabelAOBS_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The link stays disabled while the floating AOBS panel is open, so a second click
			// cannot open another; aobs_Close enables it again.
			ModuleAOBS aobs = new ModuleAOBS();
			m_LLabelAOBS.Enabled = false;
			aobs.Close += new EventHandler(aobs_Close);
			aobs.FloatPanel( MainFrame.Instance, true );
			SubjectManager.Update();
		}

		/// <summary>
		/// Re-enables the AOBS link when its floating panel closes.
		/// </summary>
		private void aobs_Close(object sender, EventArgs e)
		{
			m_LLabelAOBS.Enabled = true;
			SubjectManager.Update();
		}

		/// <summary>
		/// Toggles the transmission channels, then moves the units and the signal connector to
		/// match.
		/// </summary>
		private void m_LLabelAdvanced_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			m_bAdvancedChannels = !m_bAdvancedChannels;
			m_ModuleSpectrophotometer.AllChannelsInOneRow = m_bAdvancedChannels;
			RelocateDetectionUnits();
			SetDetUnitLine();
		}

		private void OnLUTChanged(object sender, EventArgs e)
		{
			UpdateLUTSet();
		}

		/// <summary>
		/// Publishes the dye keys of all units in list order, skipping units with an empty key, so
		/// a key's position in the published list need not match its detector's position.
		/// </summary>
		private void OnDyeChanged(object sender, EventArgs e)
		{
			ArrayList keys = new ArrayList();
			foreach ( ModuleDetectionUnit detUnit in ListOfDetectionUnits )
			{
				if ( detUnit.DyeKey.Length > 0 )
				{
					keys.Add( detUnit.DyeKey );
				}
			}
			((ISubjectEntry)GUISubject.GUISubjectNode.Instance.DyeDisplayList).Set( keys );
			SubjectManager.Update();
		}

		private void m_LLabelBeamFW_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
		{
			if (m_ContextMenuBeamsplitter != null)
			{
				m_ContextMenuBeamsplitter.Show( this, new Point( m_LLabelBeamFW.Left+3, m_LLabelBeamFW.Bottom+2 ) );
			}
		}
		
		/// <summary>
		/// A click on an item with a null Tag is ignored; any exception ends in an alert box.
		/// </summary>
		private void OnChangedObjective( object sender, EventArgs e )
		{
			MenuCommand item = (MenuCommand) sender;
			if (item.Tag != null )
			{
				try
				{
					bool turretOk = false;
					System.String text = item.Text;
					// The MORE entry moves no turret: it sets the ConfigID node and puts the check
					// mark back on the objective stored in CurrSelObjectiveID.
					if( System.String.Compare(text, MORE)==0 )
					{
						((ISubjectEntry)GUISubject.GUISubjectNode.Instance.ConfigID).Set( "Objective-Floating" );
						int selectedObjective = (int)GUISubject.GUISubjectNode.Instance.CurrSelObjectiveID.Get(); 
						foreach( MenuCommand item2 in m_ContextMenuObjective.MenuCommands )
						{
							// The MORE entry also has an int Tag, so this cast works for every
							// item.
							item2.Checked = (((int) item2.Tag) == selectedObjective);
						}
						m_Observer.Update();

					}
					else
					{
						// The Tag is a boxed int, so it is unboxed as int before conversion to
						// uint.
						uint newSlotPosition = (uint)(int)item.Tag;
						uint currSlotPosition = (uint)ServerStateNode_Root.Instance.Microscope.SlotPosition.Get();
						bool bIsManual = (bool) ServerStateNode_Root.Instance.Microscope.DoTurnManual.Get();
						// With manual turning the user is asked to turn by hand, and the move only
						// counts as done if the IsManual or IsStereo node reports true.
						if( bIsManual )
						{
							RALVONOMessageBox.Show( "Please turn turret manually to selected objective.");
							turretOk = (bool) ServerStateNode_Root.Instance.Microscope.IsManual.Get();
							if( !turretOk )
							{
								turretOk = (bool) ServerStateNode_Root.Instance.Microscope.IsStereo.Get();
							}
						}
						else
						{
							// A motorized, non-manual turret first passes ReasonableTurnCheck; on
							// an immersion mismatch the user decides, and No puts the check mark
							// back on the current slot.
							bool bIsManMot = (bool) ServerStateNode_Root.Instance.Microscope.IsManual.Get();
							if( !bIsManMot )
							{
								string sReason = "";
								bool bTurretAllowed = ReasonableTurnCheck( newSlotPosition, currSlotPosition, ref sReason);
								if( !bTurretAllowed )
								{
									DialogResult eAnswer = RALVONOMessageBox.Show( sReason + "\n\nDo you want to turn turret automatically ?", "Objectives", MessageBoxButtons.YesNo, MessageBoxIcon.Question );
									if (eAnswer == DialogResult.Yes )
									{
										turretOk = true;
									}
									else
									{
										turretOk = false;
										foreach (MenuCommand entry in m_ContextMenuObjective.MenuCommands)
										{
											entry.Checked = (int)entry.Tag == (int)currSlotPosition;
										}
									}
								}
								else
								{
									turretOk = true;
								}
							}
							else
							{
								turretOk = true;
							}
						}
						// Nothing is written when the chosen slot is already the current one.
						if( currSlotPosition != newSlotPosition )
						{
							if (turretOk)
							{
								// After the slot is written, the menu check marks, the label and
								// CurrSelObjectiveID are brought to the new slot before observers
								// are updated.
								ServerStateNode_Root.Instance.Microscope.SlotPosition.Set( newSlotPosition );
								foreach (MenuCommand entry in m_ContextMenuObjective.MenuCommands)
								{
									entry.Checked = (int)entry.Tag == (int)newSlotPosition ;
								}
								SetObjectiveText();
								// The MORE branch above reads this value back to restore its check
								// mark.
								GUISubject.GUISubjectNode.Instance.CurrSelObjectiveID.Set((int) item.Tag);
								
								m_Observer.Update();
							}
						}
					}
				}
				catch( Exception ex )
				{
					RALVONOMessageBox.IsAlertBox = true;
					RALVONOMessageBox.Show(ex.Message);
				}
			}
		}

		/// <summary>
		/// Ignores items without a Tag; otherwise a filter is chosen only when it differs from the
		/// current slot and lies within SlotIndexMin..SlotIndexMax. Example: with min 0 and max 3,
		/// a Tag of 5 is silently ignored.
		/// </summary>
		private void OnChangedBeamSplitterFW( object sender, EventArgs e)
		{
			MenuCommand item = (MenuCommand)sender;
			if (item.Tag != null )
			{
				int newSlotPosition = (int)item.Tag;
				int currSlotPosition = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationBeamSplitterFW.CurrentSlotPosition.Get();
				int slotIndexMax = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationBeamSplitterFW.SlotIndexMax.Get();
				int slotIndexMin = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationBeamSplitterFW.SlotIndexMin.Get();

				if( currSlotPosition != newSlotPosition && 
					slotIndexMax >= newSlotPosition && 
					slotIndexMin <= newSlotPosition )
				{
					ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationBeamSplitterFW.CurrentSlotPosition.Set( newSlotPosition );
					this.m_Observer.Update();
					// Updates the check marks and the link text directly after writing the slot.
					UpdateExcitationBeamsplitter();
				}
			}
		}

		/// <summary>
		/// Lays out again and repaints synchronously.
		/// </summary>
		private void m_ModuleSequentialScan_SizeChanged(object sender, EventArgs e)
		{
			ResizeControls();
			this.Invalidate();
			this.Update();
		}

		/// <summary>
		/// Switches the signal panel to the clicked unit's detector and highlights that unit; a
		/// failed cast or any other exception is only traced.
		/// </summary>
		private void DetUnit_ModuleLinkClicked(object sender, EventArgs e)
		{
			ModuleDetectionUnit detUnit;
			try
			{
				detUnit = (ModuleDetectionUnit) sender;
				if (detUnit != null && !detUnit.IsDisposed )
				{
					m_DetUnitSignal.RegisterObserver( detUnit.DetectorNode );
					m_DetUnitSignal.Text = "Signal: " +  detUnit.Text;
					// The clicked unit drops its own back color and turns GrayWhite, while every
					// other unit is set to AgateGray.
					detUnit.UseBackColor = false;
					detUnit.BackColor = LMSColor.GrayWhite;
					foreach ( Control c in Controls )
					{
						if (c is ModuleDetectionUnit)
						{
							ModuleDetectionUnit detUnitTmp = (ModuleDetectionUnit) c;
							if (detUnitTmp != detUnit )
							{
								detUnitTmp.UseBackColor = true;
								detUnitTmp.BackColor = LMSColor.AgateGray;
							}
						}
					}
					// The connector is recomputed for the new selection.
					SetDetUnitLine();
				}
			}
			catch (Exception ex)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write( ex ); tracer.Trace();
			}
		}

		/// <summary>
		/// Every menu carries a Delete entry, plus a Move to entry only when the current block
		/// holds more than one setting; both items carry the button's 1-based scan number as Tag.
		/// </summary>
		protected void CreateContextMenu( ToolBarBtn btn )
		{
			RALVONOContextMenu contextMenu = new RALVONOContextMenu();

			if (ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Count > 1)
			{
				MenuCommand item;
				item = new MenuCommand();
				item.Text = ResObj.Instance.GetString("ID_Fluorochrome_ContextMenu_MoveTo");
				item.Click += new EventHandler(OnSequenceMoveTo);
				item.Tag = btn.Tag;
				contextMenu.MenuCommands.Add(item);
			}
			MenuCommand menuItem;
			menuItem = new MenuCommand();
			menuItem.Text = ResObj.Instance.GetString("ID_Fluorochrome_ContextMenu_Delete");
			menuItem.Click += new EventHandler(OnSequenceDelete);
			menuItem.Tag = btn.Tag;
			contextMenu.MenuCommands.Add(menuItem);
			
			btn.LMSContextMenu = contextMenu;
		}


		private void m_ToolBarSettings_ButtonClick(object sender, EventArgs e)
		{
			LMSToolBar.ToolBarBtnClickEventArgs eventArgs = (LMSToolBar.ToolBarBtnClickEventArgs)e;

			// Plus creates a setting, Minus deletes the active setting, and any other tag means a
			// scan button.
			if ( eventArgs.Button.Tag.ToString() == "Plus" )
			{
				BRABETIX.ESequentialMode t_SequentialMode = (BRABETIX.ESequentialMode)(int)ServerStateNode_Root.Instance.Confocal.ScanningParameter.SequentialMode.Get();
				int limit = (int) ServerStateNode_Root.Instance.Confocal.ScanningParameter.SequenceLineByLineCountLimit.Get();
				// Only line-sequential mode is capped by SequenceLineByLineCountLimit: with a
				// limit of 4 and 4 settings already present, a message is shown and no setting is
				// created.
				if (t_SequentialMode == BRABETIX.ESequentialMode.eSequentialLine )
				{
					int actCount = ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Count;
					if (actCount < limit)
					{
						new HWServerConnection.Command_ATL_Setting_Create()
						{
							BlockID = (uint)ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get()
						}.Do();
					}
					else
					{
						RALVONOMessageBox.Show( "Sequential between lines is only possible with max. " + limit  + " sequences!" );
					}
				}
				else
				{
					new HWServerConnection.Command_ATL_Setting_Create()
						{
							BlockID = (uint)ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get()
						}.Do();
				}
			}
			else if ( eventArgs.Button.Tag.ToString() == "Minus")
			{
				
				// Minus always deletes the currently active setting, not a chosen one.
				DeleteSequence( (uint) ServerStateNode_Root.Instance.Acquire.ATL.CurrentSetting.SettingID.Get() );

			}
			else 
			{

				// Only a scan button that is checked after the click activates its setting.
				if( eventArgs.Button.CheckState )
				{
					// Scan tags start at 1, so "scan 2" with Tag 2 gives position 1, the second
					// setting; a position past the block's end is ignored.
					int position = Convert.ToInt32( eventArgs.Button.Tag) - 1 ;
					if( position >= ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Count)
						return;

					HWServerConnection.ServerStateNode_ATL_SettingInfo settingInfo = 
						(HWServerConnection.ServerStateNode_ATL_SettingInfo)
						ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock[position];

					new HWServerConnection.Command_ATL_Setting_Activate()
					{
						BlockID = (uint)ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get(),
						SettingID = (uint)settingInfo.SettingID.Get()
					}.Do();
				}
			}
		}

		/// <summary>
		/// The dialog works in 1-based positions and the command in 0-based indices. Example: Tag 3
		/// and new position 1 send OldIndex 2 and NewIndex 0.
		/// </summary>
		private void OnSequenceMoveTo( object sender, EventArgs e )
		{
			MenuCommand item = (MenuCommand)sender;
			int idx = Convert.ToInt32(item.Tag) - 1;
			FormMoveFluorochrom f = new FormMoveFluorochrom();
			f.CurrentPosition = idx + 1;
			f.ChannelCount = ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Count;
			f.Text = "Move Sequence To";;
			if ( f.ShowDialog() == DialogResult.OK)
			{
				new HWServerConnection.Command_ATL_Setting_MoveSequence()
				{
					BlockID = (uint)ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get(),
					OldIndex = idx,
					NewIndex = f.NewPosition-1
				}.Do();
			}
		}
		/// <summary>
		/// Converts the 1-based Tag to a block index with no range check before reading the block.
		/// </summary>
		private void OnSequenceDelete(object sender, EventArgs e)
		{
			MenuCommand item = (MenuCommand)sender;
			int idx = Convert.ToInt32(item.Tag) - 1;

			HWServerConnection.ServerStateNode_ATL_SettingInfo settingInfo = 
				(HWServerConnection.ServerStateNode_ATL_SettingInfo)
				ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock[idx];
			
			DeleteSequence( (uint) settingInfo.SettingID.Get() );
		}


		/// <summary>
		/// Sends the delete for the current block; the toolbar is not changed here but rebuilt when
		/// OnUpdateObserver sees CountEntry change.
		/// </summary>
		private void DeleteSequence( uint settingID )
		{

			new HWServerConnection.Command_ATL_Setting_Delete()
			{
				BlockID = (uint)ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get(),
				SettingID = settingID
			}.Do();
		}

		#endregion

		#region control setup / update
		/// <summary>
		/// Creates only the Specimen label; ResizeControls later overwrites its fixed location.
		/// </summary>
		private void InitializeComponent()
		{
			this.lmsLabel1 = new LMSLabel();
			this.lmsLabel1.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			this.lmsLabel1.BackColor = System.Drawing.Color.FromArgb( ((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.lmsLabel1.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabel1.LMSContextMenu = null;
			this.lmsLabel1.Location = new System.Drawing.Point(40, 480);
			this.lmsLabel1.Name = "lmsLabel1";
			this.lmsLabel1.Size = new System.Drawing.Size(90, 24);
			this.lmsLabel1.TabIndex = 11;
			this.lmsLabel1.Text = "Specimen";
			this.lmsLabel1.TextAlign = ContentAlignment.MiddleCenter;
			this.Controls.Add(this.lmsLabel1);
		}

		/// <summary>
		/// Paints the background, one vertical stroke per AOTF slider, the beam path from the
		/// sliders down to the spectrophotometer, and a green diagonal across the Specimen label.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			
			Graphics g = e.Graphics;
			Brush bkColBrush = new SolidBrush(this.BackColor);
			g.FillRectangle(bkColBrush, this.ClientRectangle);
 			bkColBrush.Dispose();

			Color col = LMSColor.DustyGray;
			Color colLaser;
			float fWidth = 1.5F;
			bool bDoIt = false;
			// Height of the horizontal bar that joins all slider strokes, 20 px below the AOTF
			// module.
			int middle = m_ModuleAOTF.Bottom + 20;
			
			ArrayList sliders = m_ModuleAOTF.AOTFSlider;
			// ptMin starts 10 px left of the module and ptMax 10 px right; the loop turns ptMin
			// into the rightmost slider and ptMax into the leftmost. Example: module from 240 to
			// 390, sliders at 250 and 300, gives ptMin 300 and ptMax 250; with no sliders both
			// stay outside the module.
			Point ptMin = new Point( m_ModuleAOTF.Left - 10, m_ModuleAOTF.Bottom + 40 );
			Point ptMax = new Point( m_ModuleAOTF.Right + 10, m_ModuleAOTF.Bottom + 40 );

			foreach (ModuleAOTFSlider slider in sliders)
			{
				// A lit slider gets a thicker stroke in a darkened laser color and turns the path
				// orange; an unlit one gets a thin, half-transparent gray stroke.
				if( slider.LaserOn )
				{
					col = Color.FromArgb( 255, 174, 0 );
					colLaser = Draw.getDarkColor( slider.LaserColor, 20 );
					fWidth = 2.0F;
					this.PointToClient( slider.ScreenPos );
					bDoIt = true;

				}
				else
				{
					colLaser = Color.FromArgb( 100, LMSColor.DustyGray );
					fWidth = 1.0F;
				}
				Point drawPos = this.PointToClient( slider.ScreenPos );
				Pen pen = new Pen( colLaser, fWidth );
				g.DrawLine( pen, drawPos.X, m_ModuleAOTF.Bottom + 2, drawPos.X, middle);
				if (drawPos.X > ptMin.X)
				{
					ptMin = drawPos;
				}
				if (drawPos.X < ptMax.X)
				{
					ptMax = drawPos;
				}
			}

			// The gray path is always drawn, and painted over in orange with arrows when at least
			// one laser is on.
			DrawBeamPath( g, LMSColor.DustyGray, 1.5F, ptMax, ptMin, middle );

			// Midpoint between the leftmost and rightmost slider strokes: 250 and 300 give 275.
			int middleObjective = ptMax.X + (ptMin.X - ptMax.X) / 2;
			if( bDoIt )
			{
				DrawBeamPath( g, col, 2.0F, ptMax, ptMin, middle );
				DrawArrowVertical( g, col, new Point( middleObjective, lmsLabel1.Top-8 ), false );
				DrawArrowVertical( g, col, new Point( middleObjective-6, this.m_ModuleSpectrophotometer.Top-10 ), false );
			}
			// The green diagonal runs from 8 px right of the midpoint at the label's top to 19 px
			// left of it, 5 px below the label.
			Point ptStart = new Point( middleObjective+8, lmsLabel1.Top-1 );
			Point ptEnd = new Point( middleObjective-19, lmsLabel1.Bottom+5 );
			Pen p = new Pen( Color.FromArgb( 0, 128, 0 ) , 2.0F );
			// Anti-aliasing stays switched on after this line.
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			g.DrawLine( p, ptStart, ptEnd );
		}

		/// <summary>
		/// Relays out the children after every resize.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			this.ResizeControls();
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged (e);
			// Writes the panel's visibility to the console on each change.
			System.Console.WriteLine(this.ToString()+"VisibleState:"+ this.Visible);

		}

		/// <summary>
		/// Places the connector under a detection unit whose SP flag matches the signal panel's;
		/// non-SP units match only while transmission channels are shown.
		/// </summary>
		protected void SetDetUnitLine()
		{
			bool bLineVisible = false;
			//set position of det unit line
			ModuleDetectionUnit detUnitTmp;
			foreach (Control c in Controls)
			{
				if (c is ModuleDetectionUnit)
				{
					detUnitTmp = (ModuleDetectionUnit) c;
					// Every matching unit moves the connector, so the last match in Controls order
					// decides where it ends; with no match it is hidden.
					if (detUnitTmp.IsSPChannel && m_DetUnitSignal.IsSPChannelUnit() )
					{
						m_PanelDetUnitLine.Location = new System.Drawing.Point( detUnitTmp.Left + detUnitTmp.Width / 2, detUnitTmp.Bottom );
						// The connector spans from the unit's bottom to the signal panel's top.
						m_PanelDetUnitLine.Height = m_DetUnitSignal.Top - detUnitTmp.Bottom;
						bLineVisible = true;
					}
					else if(!detUnitTmp.IsSPChannel && !m_DetUnitSignal.IsSPChannelUnit() && m_bAdvancedChannels)
					{
						m_PanelDetUnitLine.Location = new System.Drawing.Point( detUnitTmp.Left + detUnitTmp.Width / 2, detUnitTmp.Bottom );
						m_PanelDetUnitLine.Height = m_DetUnitSignal.Top - detUnitTmp.Bottom;
						bLineVisible = true;
					}
				}
			}
			m_PanelDetUnitLine.Visible = bLineVisible;

		}

		/// <summary>
		/// The spectrophotometer's vertical position comes from the AOTF module, and most other
		/// controls are then placed from the spectrophotometer, so the file handling and AOTF
		/// modules are placed twice.
		/// </summary>
		protected void ResizeControls()
		{
			// Example: with the default spectrophotometer width of 280 the file handling module
			// becomes 230 wide.
			m_ModuleIPSFileHandling.Size = new Size( m_ModuleSpectrophotometer.Width - 50, m_ModuleIPSFileHandling.Height );
			m_ModuleIPSFileHandling.Location = new Point( (this.Width - m_ModuleIPSFileHandling.Width) / 2, 5 );
			m_ModuleAOTF.Location = new Point( this.Right - m_ModuleAOTF.Width - 8,  m_ModuleIPSFileHandling.Bottom + 10 );

			// Centered horizontally, 107 px below the AOTF module: in a 400 px wide panel a 280 px
			// spectrophotometer starts at x 60.
			m_ModuleSpectrophotometer.Location = new Point( (Width-m_ModuleSpectrophotometer.Width) / 2, m_ModuleAOTF.Bottom + 107 );
			RelocateDetectionUnits();

			m_AdvancedPanel.Location = new Point(2, m_ModuleSpectrophotometer.Bottom + 115);
			// The signal panel matches the spectrophotometer's width and sits 100 px below it,
			// centered.
			m_DetUnitSignal.Size = new Size( m_ModuleSpectrophotometer.Width, m_DetUnitSignal.Height );
			m_DetUnitSignal.Location = new Point((this.Width - m_DetUnitSignal.Width)/2, m_ModuleSpectrophotometer.Bottom + 100 );

			// Second pass: both modules are right-aligned with the spectrophotometer.
			m_ModuleIPSFileHandling.Location = new Point(m_ModuleSpectrophotometer.Right - m_ModuleIPSFileHandling.Width, 8);
			m_ModuleAOTF.Location = new Point( m_ModuleSpectrophotometer.Right - m_ModuleAOTF.Width,  m_ModuleIPSFileHandling.Bottom + 10 );
			lmsLabel1.Location = new System.Drawing.Point(m_ModuleAOTF.Location.X - 50, m_ModuleAOTF.Bottom +50);
			m_LLabelObjective.Location = new Point(lmsLabel1.Left - 40, lmsLabel1.Top-25);
			m_LLabelAOBS.Location = new Point(lmsLabel1.Right + 25, lmsLabel1.Top + 16);
			m_LLabelBeamFW.Location = new Point(lmsLabel1.Right + 40, lmsLabel1.Top + 16 );
			m_LLabelAdvanced.Location = new Point(lmsLabel1.Left - 40, lmsLabel1.Bottom+5);
			m_ToolBarSettings.Location = new Point(m_ModuleSpectrophotometer.Left, 8 );
			
			m_ModuleSwitcher.Location = new Point(m_ModuleIPSFileHandling.Location.X, m_ModuleAOTF.Location.Y);
			// The switcher fills the gap from the file handling module's left edge to 8 px before
			// the AOTF module, and the Stack by Stack button takes the same width below it.
			m_ModuleSwitcher.Width = m_ModuleAOTF.Location.X - m_ModuleIPSFileHandling.Location.X - 8;
			m_ButtonStackByStack.Location = new Point(m_ModuleSwitcher.Left, m_ModuleSwitcher.Bottom+5);
			m_ButtonStackByStack.Width = m_ModuleSwitcher.Width;
			// The connector hangs from the file handling module's bottom at the switcher's
			// horizontal center down to the switcher's top.
			m_PanelLine.Location = new Point( m_ModuleSwitcher.Left+m_ModuleSwitcher.Width/2, m_ModuleIPSFileHandling.Bottom );
			m_PanelLine.Height = m_ModuleSwitcher.Top - m_ModuleIPSFileHandling.Bottom;

			// Runs last because the connector depends on the unit and signal panel positions set
			// above.
			SetDetUnitLine();
		}
    
		/// <summary>
		/// Sets the Name that the help handlers publish as HelpID, and creates the detection unit
		/// list.
		/// </summary>
		protected void InitModule()
		{
			this.Name = "ModuleBeamPathSettingsQuasar";

			if (m_bRegisterAtGUIManager)
			{
				GUIManager.Instance().RegisterGUIElement(this);
			}

			this.ListOfDetectionUnits = new ArrayList();
		}

		/// <summary>
		/// Builds nothing unless the server reports confocal capability; the Specimen label and
		/// spectrophotometer come first because later controls are placed from them, and the signal
		/// panel must exist before InitDetectionUnits registers the first detector with it.
		/// </summary>
		protected void CreateControls()
		{
			if ((bool) ServerStateNode_Root.Instance.Confocal.CanDoConfocal.Get())
			{
				InitializeComponent();
				CreateSequentialToolBar();
				CreateAOTFModule();
				CreateSpectroModule();
				CreateFileHandlingModule();
				CreateSwitchModule();
				CreateObjectiveLabel();
				CreateAOBSLabel();
				CreateBeamSplitterControls();
				CreateAdvancedLabel();
				CreateAdvancedPanel();
				CreatePanelDetectionUnitSignal();
				CreateButtonStackByStack();
				InitDetectionUnits();
				InitObjectiveMenu();
				// Runs after CreateBeamSplitterControls, so the link's final visibility comes from
				// the filter wheel's CanDo rather than from CanDoAOBS.
				InitExcitationBeamsplitter();
			}
		}

		/// <summary>
		/// The button is visible only when stack-by-stack is possible and either the mode is
		/// ADVANCED or sequential scanning is enabled.
		/// </summary>
		private void CreateButtonStackByStack()
		{
			m_ButtonStackByStack = new RALVONOPushButton();
			m_ButtonStackByStack.Text = "Stack by Stack";
			m_ButtonStackByStack.Size = new Size(78, 35);
			m_ButtonStackByStack.Click += new EventHandler(m_ButtonStackByStack_Click);
			bool bCanDo = (bool) ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoSeqStackByStack.Get();
			BRABETIX.EATLUIMode eMode = (BRABETIX.EATLUIMode)(int)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
			bool bSeqEnabled = ServerStateNode_Root.Instance.Confocal.ScanningParameter.IsSequentialEnabled.Value;
			m_ButtonStackByStack.Visible = (eMode == BRABETIX.EATLUIMode.T_EATLUIMODE_UIMODE_ADVANCED || bSeqEnabled ) ? bCanDo : false;
			this.Controls.Add(m_ButtonStackByStack);
		}
		/// <summary>
		/// Builds the starting toolbar with "-", one checked "scan 1" button and "+", six rows
		/// tall; it is enabled only in ADVANCED mode, and UpdateSequentialToolBar replaces the
		/// buttons whenever the setting count differs from one.
		/// </summary>
		protected void CreateSequentialToolBar()
		{
			ToolBarBtn btnMinus = new ToolBarBtn();
			ToolBarBtn btnScan1 = new ToolBarBtn();
			ToolBarBtn btnPlus = new ToolBarBtn();
			this.m_ToolBarSettings = new LMSToolBar();
			this.m_ToolBarSettings.Name = "m_ToolBarSettings";
			// The starting buttons go into both the Buttons collection and Controls; rebuilt
			// buttons are only added to Buttons.
			this.m_ToolBarSettings.Buttons.AddRange( new ToolBarBtn[]{	btnMinus, btnScan1, btnPlus } );
			this.m_ToolBarSettings.Controls.AddRange( new ToolBarBtn[]{	btnMinus, btnScan1, btnPlus } );
			this.m_ToolBarSettings.Font = FontHelper.GetUnivers57Font(9F, FontStyle.Bold);
			this.m_ToolBarSettings.Size = new Size( 37, 257 );
			this.m_ToolBarSettings.Location = new Point(8, 8 );
			this.m_ToolBarSettings.Rows = this.m_Rows = 6;
			this.m_ToolBarSettings.Columns = 1;
			this.m_ToolBarSettings.ButtonClick += new EventHandler(m_ToolBarSettings_ButtonClick);

			btnMinus.Style = ToolBarBtnStyle.PushButton;
			btnMinus.Font = FontHelper.GetUnivers57Font(18F, FontStyle.Bold);
			btnMinus.Text = "-";
			btnMinus.Index = 0;
			btnMinus.Tag = "Minus";
			// Minus starts disabled.
			btnMinus.Enabled = false;

			btnScan1.Style = ToolBarBtnStyle.CheckBtn;
			btnScan1.Text = "scan\n   1";
			btnScan1.Index = 1;
			btnScan1.Tag = 1;
			btnScan1.CheckState = true;

			btnPlus.Style = ToolBarBtnStyle.PushButton;
			btnPlus.Font = FontHelper.GetUnivers57Font(18F, FontStyle.Bold);
			btnPlus.Text = "+";
			btnPlus.Index = 5;
			btnPlus.Tag = "Plus";

			BRABETIX.EATLUIMode eMode = (BRABETIX.EATLUIMode)(int)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
			this.m_ToolBarSettings.Enabled = eMode == BRABETIX.EATLUIMode.T_EATLUIMODE_UIMODE_ADVANCED;

			this.Controls.Add(this.m_ToolBarSettings);

		}

		protected void CreateAOTFModule()
		{
			m_ModuleAOTF = new ModuleAOTF(150);
			m_ModuleAOTF.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_ModuleAOTF.Location = new Point( 240, 24 );
			this.Controls.Add(m_ModuleAOTF);
		}

		/// <summary>
		/// Its 280 px width is split among the detection units by InitDetectionUnits and
		/// RelocateDetectionUnits.
		/// </summary>
		protected void CreateSpectroModule()
		{
			m_ModuleSpectrophotometer = new ModuleSpectrophotometer();
			m_ModuleSpectrophotometer.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_ModuleSpectrophotometer.Size = new Size(280, 170);
			m_ModuleSpectrophotometer.AllChannelsInOneRow = m_bAdvancedChannels;
			this.Controls.Add(m_ModuleSpectrophotometer);
		}

		protected void CreateFileHandlingModule()
		{
			m_ModuleIPSFileHandling = new ModuleIPSFileHandling();
			m_ModuleIPSFileHandling.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_ModuleIPSFileHandling.Size = new Size(220, 90);
			this.Controls.Add(m_ModuleIPSFileHandling);
		}
    
		protected void CreateSwitchModule()
		{
			m_ModuleSwitcher = new ModuleLoadSaveSwitcher();
			m_ModuleSwitcher.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_ModuleSwitcher.Location = new Point( 240, 24 );
			m_PanelLine = new RALVONOPanel();
			m_PanelLine.BackColor = Color.Black;
			m_PanelLine.Width = 1;
			BRABETIX.EATLUIMode eMode = (BRABETIX.EATLUIMode)(int)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
			m_ModuleSwitcher.Visible = m_PanelLine.Visible = eMode == BRABETIX.EATLUIMode.T_EATLUIMODE_UIMODE_ADVANCED;
			this.Controls.Add(m_ModuleSwitcher);
			this.Controls.Add(m_PanelLine);
		}

		protected void CreateObjectiveLabel()
		{
			m_ContextMenuObjective = new RALVONOContextMenu();
			m_LLabelObjective = new LMSLinkLabel();
			m_LLabelObjective.Name = "m_LLabelObjective";
			m_LLabelObjective.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_LLabelObjective.TextAlign = ContentAlignment.MiddleLeft;
			m_LLabelObjective.AutoSize = true;
			m_LLabelObjective.Text = "Objective";
			m_LLabelObjective.LinkClicked += new LinkLabelLinkClickedEventHandler(m_LLabelObjective_LinkClicked);
			// Keeps the ScanDependentEnabler built on the objective link in a field of this panel.
			this.enabler = new ScanDependentEnabler( m_LLabelObjective );
			this.Controls.Add(m_LLabelObjective);
		}

		protected void CreateAOBSLabel()
		{
			m_LLabelAOBS = new LMSLinkLabel();
			m_LLabelAOBS.Name = "m_LLabelAOBS";
			m_LLabelAOBS.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_LLabelAOBS.TextAlign = ContentAlignment.MiddleLeft;
			m_LLabelAOBS.AutoSize = true;
			m_LLabelAOBS.Text = "AOBS";
			m_LLabelAOBS.LinkClicked += new LinkLabelLinkClickedEventHandler(m_LLabelAOBS_LinkClicked);
			m_LLabelAOBS.Visible = m_LLabelAOBS.Enabled = (bool)ServerStateNode_Root.Instance.Confocal.AOBSList.CanDoAOBS.Get();
			this.Controls.Add(m_LLabelAOBS);
        
		}

		protected void CreateBeamSplitterControls()
		{
			m_ContextMenuBeamsplitter = new RALVONOContextMenu();
			m_LLabelBeamFW = new LMSLinkLabel();
			m_LLabelBeamFW.Name = "m_LLabelBeamFW";
			m_LLabelBeamFW.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_LLabelBeamFW.TextAlign = ContentAlignment.MiddleLeft;
			m_LLabelBeamFW.AutoSize = false;
			m_LLabelBeamFW.Size = new Size(90, 20);
			m_LLabelBeamFW.Text = "";
			m_LLabelBeamFW.LinkClicked += new LinkLabelLinkClickedEventHandler(m_LLabelBeamFW_LinkClicked);
			// Initial visibility follows CanDoAOBS; InitExcitationBeamsplitter later replaces it
			// with the filter wheel's CanDo.
			m_LLabelBeamFW.Visible = m_LLabelBeamFW.Enabled = (bool)ServerStateNode_Root.Instance.Confocal.AOBSList.CanDoAOBS.Get();
			this.Controls.Add(m_LLabelBeamFW);
		}

		protected void CreateAdvancedLabel()
		{
			m_LLabelAdvanced = new LMSLinkLabel();
			m_LLabelAdvanced.Name = "m_LLabelAdvanced";
			m_LLabelAdvanced.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
			m_LLabelAdvanced.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LLabelAdvanced.AutoSize = true;
			m_LLabelAdvanced.Text = "Transmission Channel";
			m_LLabelAdvanced.LinkClicked += new LinkLabelLinkClickedEventHandler(m_LLabelAdvanced_LinkClicked);
			this.Controls.Add(m_LLabelAdvanced);
		}

		protected void CreateAdvancedPanel()
		{
			m_AdvancedPanel = new RALVONOPanel();
			m_AdvancedPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_AdvancedPanel.Location = new Point(2, m_ModuleSpectrophotometer.Bottom + 100);
			m_AdvancedPanel.Name = "m_AdvancedPanel";
			m_AdvancedPanel.Size = new Size(0, 0);
			m_AdvancedPanel.BackColor = LMSColor.AgateGray;
			m_AdvancedPanel.Visible = false;
			this.Controls.Add(m_AdvancedPanel);
		}

		protected void CreatePanelDetectionUnitSignal()
		{
			// The help icon's click sets HelpID to this panel's Name.
			m_DetUnitSignal = new FormDetectionUnitSignal( false );
			m_DetUnitSignal.Anchor = ( AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right );
			m_DetUnitSignal.Location = new Point( 8, m_ModuleSpectrophotometer.Bottom + 100 );
			m_PanelDetUnitLine = new RALVONOPanel();
			m_PanelDetUnitLine.BackColor = Color.Black;
			m_PanelDetUnitLine.Width = 2;

			this.Controls.Add(m_DetUnitSignal);
			this.Controls.Add(m_PanelDetUnitLine);
			m_DetUnitSignal.HelpIcon = true;
			m_DetUnitSignal.HelpClicked += new EventHandler( m_DetUnitSignal_HelpClicked );
		}

		/// <summary>
		/// Divides the spectrophotometer width evenly among the visible units. Example: 280 px and
		/// 4 units give 70 px slots and 68 px wide units at offsets 1, 71, 141, 211.
		/// </summary>
		protected void RelocateDetectionUnits()
		{
			int iCount = GetCountOfSPChannels();
			if( m_bAdvancedChannels )
				iCount += GetCountOfNonSPChannels();
			int iWidth = m_ModuleSpectrophotometer.Size.Width / iCount;
			int i = 0;
			ModuleDetectionUnit detUnitTemp;
			foreach (Control c in Controls)
			{
				if (c is ModuleDetectionUnit)
				{
					detUnitTemp = (ModuleDetectionUnit) c;
					// Non-SP units are shown only while transmission channels are on.
					if( !detUnitTemp.IsSPChannel )
					{
						detUnitTemp.Visible = m_bAdvancedChannels;
					}
					// First unit rounds the top left corner, or all corners when it is the only
					// one; the last rounds the top right; the rest are square.
					if (i == 0)
					{
						if (iCount == 1)
						{
							detUnitTemp.CornerType = RoundedCorner.Surrounded;
						}
						else
						{
							detUnitTemp.CornerType = RoundedCorner.TopLeft;
						}
					}
					else if (i == iCount - 1)
					{
						detUnitTemp.CornerType = RoundedCorner.TopRight;
					}
					else
					{
						detUnitTemp.CornerType = RoundedCorner.TopSquare;
					}
					detUnitTemp.Size = new Size( iWidth - 2, 88 );
					detUnitTemp.Location = new Point ( m_ModuleSpectrophotometer.Location.X + i * iWidth + 1, m_ModuleSpectrophotometer.Bottom + 4);

					// The index advances for hidden units too, so a hidden unit ahead of a visible
					// one leaves an empty slot.
					i++;
				}
			}
		}

		/// <summary>
		/// Creates one unit per detector in DetectorList order, including non-SP detectors; with no
		/// SP channels it returns and leaves the list empty.
		/// </summary>
		protected void InitDetectionUnits()
		{
			ListOfDetectionUnits.Clear();
			int iCount = GetCountOfSPChannels();
			if( iCount <= 0)
				return;

			int iCountOfNonSP = GetCountOfNonSPChannels();
			if( m_bAdvancedChannels )
			{
				iCount += iCountOfNonSP; 
			}

			int iWidth = m_ModuleSpectrophotometer.Size.Width / iCount;
			int i = 0;
			foreach ( ServerStateNode_Detector detector in ServerStateNode_Root.Instance.Confocal.DetectorList )
			{
				ModuleDetectionUnit detUnitTemp = new ModuleDetectionUnit();
				detUnitTemp.LUTChanged += new EventHandler(OnLUTChanged);
				detUnitTemp.DyeChanged += new EventHandler(OnDyeChanged);
				detUnitTemp.ModuleLinkClicked += new EventHandler( DetUnit_ModuleLinkClicked );
				detUnitTemp.Anchor = AnchorStyles.Top | AnchorStyles.Left;
				detUnitTemp.BackColor = System.Drawing.Color.FromArgb( ((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
				detUnitTemp.EChannel = (BRABETIX.EChannel)(int)detector.Channel.Get();
				detUnitTemp.DyeName = "None";
				detUnitTemp.IsSPChannel = (bool)detector.IsSPChannel.Get();
				detUnitTemp.CaptionAsLink = true;
				detUnitTemp.ToolTipTextForLinkLabel = "Set gain and offset value";
				detUnitTemp.ShowToolTipForLinkLabel = true;
				bool bSetToGrayColor = true;

				if (i == 0)
				{
					if (iCount == 1)
					{
						detUnitTemp.CornerType = RoundedCorner.Surrounded;
					}
					else
					{
						detUnitTemp.CornerType = RoundedCorner.TopLeft;
					}
					// The first unit feeds the signal panel and keeps its default color; all later
					// units are drawn AgateGray.
					m_DetUnitSignal.RegisterObserver(detector);
					m_DetUnitSignal.Text = "Signal: " + (string) detector.ChannelName.Get();
					bSetToGrayColor = false;
				}
				else if (i == iCount - 1)
				{
					detUnitTemp.CornerType = RoundedCorner.TopRight;
				}
				else
				{
					detUnitTemp.CornerType = RoundedCorner.TopSquare;
				}

				// Uses the same slot arithmetic as RelocateDetectionUnits, which ResizeControls
				// later reapplies.
				detUnitTemp.Location = new Point ( m_ModuleSpectrophotometer.Location.X + i * iWidth + 1, m_ModuleSpectrophotometer.Bottom + 4 );
				detUnitTemp.Size = new Size( iWidth - 2, 88 );
				if (bSetToGrayColor)
				{
					detUnitTemp.UseBackColor = true;
					detUnitTemp.BackColor = LMSColor.AgateGray;
				}

				// The unit joins Controls before its observer is registered, and the list keeps
				// detector order, which UpdateLUTSet and OnDyeChanged rely on.
				this.Controls.Add( detUnitTemp );
				detUnitTemp.RegisterObserver( detector );
				this.ListOfDetectionUnits.Add( detUnitTemp );
				i++;
			}
		}

		/// <summary>
		/// Shows the name of the objective in the current slot, or "unknown" when the slot is not
		/// below the list count. Example: 5 objectives and slot 5 give "unknown".
		/// </summary>
		protected void SetObjectiveText()
		{
			uint currObjective = (uint)ServerStateNode_Root.Instance.Microscope.SlotPosition.Get();
			string itemText = "unknown";
			if (currObjective < ServerStateNode_Root.Instance.Microscope.ObjectiveList.Count)
			{
				ServerStateNode_ObjectiveInfo objInfo = ServerStateNode_Root.Instance.Microscope.ObjectiveList[(int)currObjective] as ServerStateNode_ObjectiveInfo;
				itemText = objInfo.Name.Value;
			}
			m_LLabelObjective.Text = "Objective: " + itemText;
			m_LLabelObjective.Refresh();
		}

		/// <summary>
		/// Rebuilds the menu only when the microscope reports objectives, so an empty list leaves
		/// the old items; the label text is refreshed either way, and any exception is traced and
		/// shown as a message.
		/// </summary>
		protected void InitObjectiveMenu()
		{
			try
			{
				uint currObjective = (uint)ServerStateNode_Root.Instance.Microscope.SlotPosition.Get();
				if( ServerStateNode_Root.Instance.Microscope.ObjectiveList.Count > 0 )
				{
					this.m_ContextMenuObjective.MenuCommands.Clear();

					int selectedObjective = (int)GUISubject.GUISubjectNode.Instance.CurrSelObjectiveID.Get();

					int i = 0;
					foreach (ServerStateNode_ObjectiveInfo objInfo in ServerStateNode_Root.Instance.Microscope.ObjectiveList)
					{
						string text = objInfo.Name.Value;
						MenuCommand menuCommand = new MenuCommand();
						menuCommand.Text = text;
						// Tags run 0, 1, 2 … in list order and are used as turret slot numbers by
						// OnChangedObjective.
						menuCommand.Tag = i;
						menuCommand.Checked = currObjective==i;
						
						menuCommand.Click += new EventHandler(OnChangedObjective);
						this.m_ContextMenuObjective.MenuCommands.Add(menuCommand);
						i++;
					}

					MenuCommand menuCommandMore = new MenuCommand();
					menuCommandMore.Text = MORE;
					// The MORE entry gets the next index after the objectives.
					menuCommandMore.Tag = i++;
					
					menuCommandMore.Click +=new EventHandler(OnChangedObjective);
					this.m_ContextMenuObjective.MenuCommands.Add(menuCommandMore);
				}
				this.SetObjectiveText();
			}
			catch ( Exception ex )
			{
				SoftwarePatterns.DebugSystem.Trace( ex.ToString() );
				System.Console.WriteLine("Exception :"+ex.Message);
				RALVONOMessageBox.Show( "Can't initialize objectives." );
			}

		}

		/// <summary>
		/// Moves the check mark to the entry whose Tag equals the current slot, when the slot is
		/// below the menu's item count, then refreshes the label.
		/// </summary>
		private void UpdateCurrentObjective()
		{			
			uint currentObjective = (uint)ServerStateNode_Root.Instance.Microscope.SlotPosition.Get();
			int objectiveCount = this.m_ContextMenuObjective.MenuCommands.Count;
			if (currentObjective >= 0 && currentObjective < objectiveCount)
			{
				foreach (MenuCommand entry in this.m_ContextMenuObjective.MenuCommands)
				{
					// The int Tag and uint slot are compared as long values.
					entry.Checked = (int)entry.Tag == currentObjective;
				}
			}
			this.SetObjectiveText();
		}

		/// <summary>
		/// Returns true when a turn between the two slots needs no confirmation, otherwise false
		/// with a message in psReason.
		/// </summary>
		private bool ReasonableTurnCheck( uint nSlot, uint nActiveSlot, ref string psReason)
		{
			bool bResult = true;
			// Reasonable turn check for objective changer
			int stride = (int)ServerStateNode_Root.Instance.Microscope.ObjectiveProperties.Get();
			// The turret list is one flat array with stride fields per objective.
			System.Array sliders = (System.Array)ServerStateNode_Root.Instance.Microscope.TurretObjectiveList.Get();
			int nelements = 0;
			if( stride > 0)
			{
				nelements = sliders.Length / stride;
			}
			// When either slot lies outside the array or the stride is not positive, the turn is
			// allowed and psReason is left untouched.
			if((sliders.Length > 0) && (stride > 0) && (nelements > nSlot) && (nelements > nActiveSlot))
			{
				// Field 3 of each record is compared between the slots. Example: stride 5 and slot
				// 2 read element 13.
				string imm_nslot = (string)sliders.GetValue(nSlot*stride + 3);
				string imm_active = (string)sliders.GetValue(nActiveSlot*stride + 3);
				if( string.Compare( imm_active, imm_nslot)==0 )
				{	
					// same immersion -> turn okay
					bResult= true;
				}
				else
				{
					// Empty values are shown as "air" only in the message; the equality test has
					// already run, so an empty value and "air" count as different.
					string sair = "";
					if( string.Compare( imm_active, sair)==0 )
					{
						imm_active ="air";
					}
					if( string.Compare( imm_nslot, sair )==0 )
					{
						imm_nslot ="air";
					}
					psReason ="Immersion of current objective (" + imm_active + ") is different from selected objective (" + imm_nslot + ")!";
					bResult = false;
					// if one is parfocal, do not care...
					if( string.Compare( imm_nslot, "-" ) ==0 || string.Compare( imm_active, "-" ) ==0 )
					{
						bResult = true;
					}
				}
			}
			return bResult;
		}


		/// <summary>
		/// Does nothing without a menu; otherwise clears and, when the filter wheel can be driven,
		/// refills it, and the link's visibility and Enabled follow CanDo. Any exception is traced
		/// and shown as a message.
		/// </summary>
		protected void InitExcitationBeamsplitter()
		{
			try
			{
				if (m_ContextMenuBeamsplitter != null)
				{
					this.m_ContextMenuBeamsplitter.MenuCommands.Clear();

					bool bCanDo = (bool) ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationBeamSplitterFW.CanDo.Get();

					if (bCanDo)
					{
						int currFilter = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationBeamSplitterFW.CurrentSlotPosition.Get();
						int i = 0;
						foreach (ServerStateNode_Filter filter in ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationBeamSplitterFW)
						{
							MenuCommand menuCommand = new MenuCommand();
							menuCommand.Text = (string)filter.FilterName.Get();
							// Tags are enumeration indices from 0; OnChangedBeamSplitterFW checks
							// them against the wheel's min and max indices.
							menuCommand.Tag = i;
							
							menuCommand.Click += new EventHandler(OnChangedBeamSplitterFW);
							menuCommand.Checked = i == currFilter;
							this.m_ContextMenuBeamsplitter.MenuCommands.Add(menuCommand);

							// The link shows the current filter's name; with no matching index it
							// keeps its old text.
							if (i == currFilter)
							{
								m_LLabelBeamFW.Text = (string)filter.FilterName.Get();
							}
							i++;
						}
					}
					m_LLabelBeamFW.Visible = m_LLabelBeamFW.Enabled = bCanDo;
				}
			}
			catch ( Exception ex )
			{
				SoftwarePatterns.DebugSystem.Trace( ex.ToString() );
				System.Console.WriteLine("Exception :"+ex.Message);
				RALVONOMessageBox.Show( "Can't initialize excitation beam splitter filterwheel." );
			}
		}

		/// <summary>
		/// Moves the check mark and link text to the current slot; without a matching entry the
		/// text stays, and exceptions are only traced.
		/// </summary>
		protected void UpdateExcitationBeamsplitter()
		{
			try
			{
				int currSlotPosition = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationBeamSplitterFW.CurrentSlotPosition.Get();

				foreach (MenuCommand menuCommand in m_ContextMenuBeamsplitter.MenuCommands)
				{
					int i = ((int)menuCommand.Tag);
					menuCommand.Checked = i == currSlotPosition;
					if (i == currSlotPosition)
					{
						m_LLabelBeamFW.Text = menuCommand.Text;
					}
				}
			}
			catch (Exception ex)
			{
				SoftwarePatterns.DebugSystem.Trace(ex.ToString());
			}

		}

		/// <summary>
		/// Rebuilds the toolbar only when the number of scan buttons differs from the current
		/// block's setting count, taken as zero in DISABLED mode. Example: 3 settings give 5
		/// buttons: "-", scan 1, scan 2, scan 3, "+".
		/// </summary>
		protected void UpdateSequentialToolBar()
		{
			int iSequenceCount =  ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Count;
			BRABETIX.EATLUIMode eMode = (BRABETIX.EATLUIMode)(int)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
			if (eMode == BRABETIX.EATLUIMode.T_EATLUIMODE_UIMODE_DISABLED)
			{
				iSequenceCount = 0;
			}
			int iButtonCount = iSequenceCount + 2;

			if (iSequenceCount != this.m_ToolBarSettings.Buttons.Count - 2)
			{
				// Minus and Plus are found by tag because their positions shift with the count;
				// their Enabled states are saved to carry over to the new buttons.
				ToolBarBtn minusButton = this.m_ToolBarSettings.Buttons[GetIndexOfButton("Minus")];
				ToolBarBtn plusButton = this.m_ToolBarSettings.Buttons[GetIndexOfButton("Plus")];
				bool minusEnabled = minusButton.Enabled;
				bool plusEnabled = plusButton.Enabled;
				// Old buttons are disposed and the collection cleared before the new array
				// replaces them.
				foreach (ToolBarBtn btn in this.m_ToolBarSettings.Buttons)
				{
					btn.Dispose();
				}
				this.m_ToolBarSettings.Buttons.Clear();
				ToolBarBtn[] btnsArray = new ToolBarBtn[iButtonCount];
				int iCount = 0;
				for (int i = 0; i < iButtonCount; i++)
				{
					if (i == 0)
					{
						btnsArray[i] = new ToolBarBtn();
						btnsArray[i].Style = ToolBarBtnStyle.PushButton;
						btnsArray[i].Font = VelmeTro.General.FontHelper.GetUnivers57Font(18, FontStyle.Bold);
						btnsArray[i].Text = "-";
						btnsArray[i].Tag = "Minus";
						btnsArray[i].Enabled = minusEnabled;
						// Counting starts at the Minus button, so the first scan button gets
						// number 1.
						iCount++;
					}
					else if (i == iButtonCount - 1)
					{
						btnsArray[i] = new ToolBarBtn();
						btnsArray[i].Style = ToolBarBtnStyle.PushButton;
						btnsArray[i].Font = VelmeTro.General.FontHelper.GetUnivers57Font(18, FontStyle.Bold);
						btnsArray[i].Text = "+";
						btnsArray[i].Tag = "Plus";
						btnsArray[i].Enabled = plusEnabled;
					}
					else
					{
						btnsArray[i] = new ToolBarBtn();
						btnsArray[i].Style = ToolBarBtnStyle.CheckBtn;
						btnsArray[i].Text = "scan" + "\n" + "   " + iCount;
						btnsArray[i].Tag = iCount;
						iCount++;
					}
					// Only scan buttons get a context menu. The tags of "-" and "+" are strings,
					// which OnSequenceMoveTo and OnSequenceDelete cannot convert.
					if (btnsArray[i].Tag is int)
					{
						this.CreateContextMenu(btnsArray[i]);
					}
				}
				this.m_ToolBarSettings.Buttons.AddRange(btnsArray);
				m_ToolBarSettings.Columns = 1;
				// Rows and m_Rows are set to the same value here.
				this.m_ToolBarSettings.Rows = this.m_Rows = iButtonCount;
				// The carried-over Enabled states are then recalculated, the active setting is
				// checked and the toolbar height fitted.
				CheckStateOfPlusMinusButtons();
				SelectCurrentSetting();
				SetPositionOfToolBar();
			}
		}

		/// <summary>
		/// Returns the position of the first button whose tag text equals sTag, or -1 when none
		/// does.
		/// </summary>
		private int GetIndexOfButton( string sTag )
		{
			int iTagPos = -1;
			for (int i = 0; i < this.m_ToolBarSettings.Buttons.Count; i++)
			{
				ToolBarBtn btn = this.m_ToolBarSettings.Buttons[i];
				if (btn.Tag.ToString() == sTag)
				{
					iTagPos = i;
					break;
				}
			}
			return iTagPos;
		}

		/// <summary>
		/// Gives the toolbar 37 px per row: 5 rows make it 185 px tall.
		/// </summary>
		private void SetPositionOfToolBar()
		{
			this.m_ToolBarSettings.Size = new Size( m_ToolBarSettings.Size.Width, m_ToolBarSettings.Rows * 37 );
			if (this.m_Rows > m_ToolBarSettings.Rows )
			{
				this.m_ToolBarSettings.Rows = m_Rows;
				this.m_ToolBarSettings.Columns = 1;
				this.m_ToolBarSettings.Size = new Size( 37, m_Rows * 37 );
			}
		}

		/// <summary>
		/// With more than one setting Minus is enabled and Plus only while there are fewer than 8;
		/// with one or none Minus is disabled and Plus enabled.
		/// </summary>
		private void CheckStateOfPlusMinusButtons()
		{
			int iSequenceCount =  ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Count;
			// The cap of 8 is fixed here rather than read from a node.
			int iActiveHWChCount = 8;
			if( iSequenceCount > 1 )
			{
				foreach (ToolBarBtn btn in this.m_ToolBarSettings.Buttons )
				{
					if (btn.Tag.ToString() == "Minus")
					{
						btn.Enabled = true;
					}
					if (btn.Tag.ToString() == "Plus")
					{
						btn.Enabled = (iSequenceCount < iActiveHWChCount);
					}
				}
			}
			else
			{
				foreach (ToolBarBtn btn in this.m_ToolBarSettings.Buttons )
				{
					if (btn.Tag.ToString() == "Minus")
					{
						btn.Enabled = false;
					}
					if (btn.Tag.ToString() == "Plus")
					{
						btn.Enabled = true;
					}
				}
			}
		}

		/// <summary>
		/// Finds the 0-based position of the active SettingID in the current block and checks only
		/// the scan button with that 1-based number. Example: position 2 checks "scan 3"; an ID not
		/// in the block checks "scan 1".
		/// </summary>
		private void SelectCurrentSetting()
		{
			uint iSettingID = (uint) ServerStateNode_Root.Instance.Acquire.ATL.CurrentSetting.SettingID.Get();
			int iSequenceNumber = 0;
			int iCount = 0;
			foreach ( HWServerConnection.ServerStateNode_ATL_SettingInfo settingInfo in ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock )
			{
				uint iSettingIDCurrent = (uint) settingInfo.SettingID.Get(); 
				if ( iSettingIDCurrent == iSettingID )
				{
					iSequenceNumber = iCount;
				}
				iCount++;
			}
			foreach ( ToolBarBtn btn in this.m_ToolBarSettings.Buttons )
			{
				if (btn.Tag.ToString() != "Plus" && btn.Tag.ToString() != "Minus")
				{
					if (Convert.ToInt32(btn.Tag) - 1 == iSequenceNumber)
					{
						btn.CheckState = true;
					}
					else
					{
						btn.CheckState = false;
					}
				}
			}
		}

		/// <summary>
		/// Works out whether the toolbar, or only its + and - buttons, may be used, from the change
		/// permissions, ATL mode, sequential mode and block type.
		/// </summary>
		private void SetEnableStateOfToolBarButtons()
		{
			// Here the ATL mode is read through Value rather than Get.
			BRABETIX.EATLUIMode eMode = (BRABETIX.EATLUIMode) ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value;
			BRABETIX.ESequentialMode t_SequentialMode = (BRABETIX.ESequentialMode)(int)ServerStateNode_Root.Instance.Confocal.ScanningParameter.SequentialMode.Get();
			bool bCanChange = (bool)ServerStateNode_Root.Instance.Acquire.CanDoChangeOnIdleOrPrepare.Get();
			bool bCanChangeLive = (bool)ServerStateNode_Root.Instance.Acquire.CanDoChangeOnLive.Get();
			// When changes on idle or prepare are not allowed, line-sequential mode disables only
			// + and -, any other mode disables the whole toolbar, and the method returns before
			// the + and - recalculation.
			if (!bCanChange)
			{
				if (t_SequentialMode == BRABETIX.ESequentialMode.eSequentialLine )
				{
					ToolBarBtn btnMinus = this.m_ToolBarSettings.Buttons[GetIndexOfButton("Minus")];
					ToolBarBtn btnPlus = this.m_ToolBarSettings.Buttons[GetIndexOfButton("Plus")];
					// bCanChange is false on this path, so both buttons always end up disabled.
					btnMinus.Enabled = bCanChange ? bCanChangeLive : false;
					btnPlus.Enabled = bCanChange ? bCanChangeLive : false;
				}
				else
				{
					this.m_ToolBarSettings.Enabled = bCanChange ? bCanChangeLive : false;
				}

				return;
			}
			else
			{
				this.m_ToolBarSettings.Enabled = eMode == BRABETIX.EATLUIMode.T_EATLUIMODE_UIMODE_ADVANCED;
			}

			// For every mode except DISABLED this replaces the ADVANCED test above: only a
			// sequence block enables the toolbar.
			if (eMode != BRABETIX.EATLUIMode.T_EATLUIMODE_UIMODE_DISABLED)
			{
				BRABETIX.EATLBlockType eBlockType = (BRABETIX.EATLBlockType)ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Type.Value;
				this.m_ToolBarSettings.Enabled = BRABETIX.EATLBlockType.eATLBlockSequence == eBlockType;
			}

			CheckStateOfPlusMinusButtons();
		}

		/// <summary>
		/// Builds the LUT set in DetectorList order, adding the LUT named by each unit whose
		/// channel matches the detector; a channel with no unit adds nothing, and several units on
		/// one channel each add one.
		/// </summary>
		private void UpdateLUTSet()
		{
			ArrayList tempLUTs = new ArrayList();
			foreach ( ServerStateNode_Detector detector in ServerStateNode_Root.Instance.Confocal.DetectorList )
			{
				BRABETIX.EChannel eChDetector = (BRABETIX.EChannel)(int)detector.Channel.Get();
				foreach ( ModuleDetectionUnit detUnit in ListOfDetectionUnits )
				{
					if ( detUnit.EChannel == eChDetector )
					{
						CommonDataStructures.LUTs.LUT lut = CommonDataStructures.LUTs.LUTRepository.Instance.GetLUT( detUnit.LUTName );
						tempLUTs.Add( lut );

					}
				}
			}
			CommonDataStructures.LUTs.LUTRepositorySubjectNode.Instance.CurrentLUTSet.Set( tempLUTs.ToArray(typeof(CommonDataStructures.LUTs.LUT)) );
			// SubjectManager.Update is given this panel's own observer.
			SubjectManager.Update( m_Observer );
		}

		/// <summary>
		/// Counts detectors whose IsSPChannel is true.
		/// </summary>
		private int GetCountOfSPChannels()
		{
			int iCountOfSP = 0;
			foreach ( HWServerConnection.ServerStateNode_Detector detector in ServerStateNode_Root.Instance.Confocal.DetectorList )
			{
				if (detector.IsSPChannel.Value)
				{
					iCountOfSP++;
				}
			}
			return iCountOfSP;
		}
		/// <summary>
		/// Counts detectors whose IsSPChannel is false.
		/// </summary>
		private int GetCountOfNonSPChannels()
		{
			int iCountOfSP = 0;
			foreach ( HWServerConnection.ServerStateNode_Detector detector in ServerStateNode_Root.Instance.Confocal.DetectorList )
			{
				if (!detector.IsSPChannel.Value)
				{
					iCountOfSP++;
				}
			}
			return iCountOfSP;
		}


		/// <summary>
		/// Draws the bar joining the outer slider strokes at nMiddle, a strand down from its
		/// midpoint to 8 px below the Specimen label's top, a loop to the label's right edge and
		/// back 8 px lower, and a second strand 6 px left of the first down to the
		/// spectrophotometer. Example: strokes at 250 and 300 give strands at 275 and 269.
		/// </summary>
		private void DrawBeamPath( Graphics g, Color col, float fWidth, Point ptFirst, Point pt, int nMiddle )
		{
			Pen p = new Pen( col, fWidth );
			Point ptSecond = new Point( pt.X, nMiddle );
			Point ptEnd = new Point( ptFirst.X, nMiddle );
			g.DrawLine( p, ptSecond, ptEnd );

			int middleObjektiv = ptFirst.X + (pt.X - ptFirst.X) / 2;
			ptSecond = new Point(middleObjektiv, nMiddle);
			ptEnd = new Point(middleObjektiv, lmsLabel1.Top + 8);
			g.DrawLine( p, ptSecond, ptEnd );
			
			ptSecond = new Point(lmsLabel1.Right, lmsLabel1.Top + 8);
			g.DrawLine( p, ptEnd, ptSecond );
			ptSecond = new Point(lmsLabel1.Right, lmsLabel1.Top + 16);
			ptEnd = new Point(middleObjektiv - 6, lmsLabel1.Top + 16);
			g.DrawLine( p, ptSecond, ptEnd );
			ptSecond = new Point(middleObjektiv - 6, m_ModuleSpectrophotometer.Top);
			g.DrawLine( p, ptEnd, ptSecond );

		}

		//true - up; false - down
		private void DrawArrowVertical(Graphics g, Color col, Point startPoint, bool bUp)
		{
			Pen pen = new Pen( col, 1.0F);
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			Point ptStart;
			Point ptEnd;
			if( !bUp )
			{
				ptStart = new Point( startPoint.X - 2, startPoint.Y );
				ptEnd = new Point( startPoint.X - 2, startPoint.Y - 6 );
				g.DrawLine( pen, ptStart, ptEnd );
				ptStart = new Point( startPoint.X - 3, startPoint.Y - 2 );
				ptEnd = new Point( startPoint.X - 3, startPoint.Y - 7 );
				g.DrawLine( pen, ptStart, ptEnd );
				ptStart = new Point( startPoint.X - 4, startPoint.Y - 4 );
				ptEnd = new Point( startPoint.X - 4, startPoint.Y - 8 );
				g.DrawLine( pen, ptStart, ptEnd );
				ptStart = new Point( startPoint.X + 1, startPoint.Y );
				ptEnd = new Point( startPoint.X + 1, startPoint.Y - 6 );
				g.DrawLine( pen, ptStart, ptEnd );
				ptStart = new Point( startPoint.X + 2, startPoint.Y - 2 );
				ptEnd = new Point( startPoint.X + 2, startPoint.Y - 7 );
				g.DrawLine( pen, ptStart, ptEnd );
				ptStart = new Point( startPoint.X + 3, startPoint.Y - 4 );
				ptEnd = new Point( startPoint.X + 3, startPoint.Y - 8 );
				g.DrawLine( pen, ptStart, ptEnd );
			}
			else
			{
				ptStart = new Point( startPoint.X - 2, startPoint.Y );
				ptEnd = new Point( startPoint.X - 2, startPoint.Y + 6 );
				g.DrawLine( pen, ptStart, ptEnd );
				ptStart = new Point( startPoint.X - 3, startPoint.Y + 2 );
				ptEnd = new Point( startPoint.X - 3, startPoint.Y + 7 );
				g.DrawLine( pen, ptStart, ptEnd );
				ptStart = new Point( startPoint.X - 4, startPoint.Y + 4 );
				ptEnd = new Point( startPoint.X - 4, startPoint.Y + 8 );
				g.DrawLine( pen, ptStart, ptEnd );
				ptStart = new Point( startPoint.X + 1, startPoint.Y );
				ptEnd = new Point( startPoint.X + 1, startPoint.Y + 6 );
				g.DrawLine( pen, ptStart, ptEnd );
				ptStart = new Point( startPoint.X + 2, startPoint.Y + 2 );
				ptEnd = new Point( startPoint.X + 2, startPoint.Y + 7 );
				g.DrawLine( pen, ptStart, ptEnd );
				ptStart = new Point( startPoint.X + 3, startPoint.Y + 4 );
				ptEnd = new Point( startPoint.X + 3, startPoint.Y + 8 );
				g.DrawLine( pen, ptStart, ptEnd );
			}

			pen.Dispose();
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
		}

		//true - left; false - right
		private void DrawArrowHorizontal(Graphics g, Color col, Point startPoint, bool bLeft)
		{
			Pen pen = new Pen( col, 1.0F);
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			Point ptStart;
			Point ptEnd;
			if( !bLeft )
			{
				ptStart = new Point( startPoint.X , startPoint.Y -2 );
				ptEnd = new Point( startPoint.X - 6, startPoint.Y - 2 );
				g.DrawLine( pen, ptStart, ptEnd );
				ptStart = new Point( startPoint.X - 2, startPoint.Y - 3 );
				ptEnd = new Point( startPoint.X - 7, startPoint.Y - 3 );
				g.DrawLine( pen, ptStart, ptEnd );
				ptStart = new Point( startPoint.X - 4, startPoint.Y - 4 );
				ptEnd = new Point( startPoint.X - 8, startPoint.Y - 4 );
				g.DrawLine( pen, ptStart, ptEnd );
				ptStart = new Point( startPoint.X , startPoint.Y + 1 );
				ptEnd = new Point( startPoint.X - 6, startPoint.Y +1 );
				g.DrawLine( pen, ptStart, ptEnd );
				ptStart = new Point( startPoint.X - 2, startPoint.Y + 2);
				ptEnd = new Point( startPoint.X - 7, startPoint.Y + 2 );
				g.DrawLine( pen, ptStart, ptEnd );
				ptStart = new Point( startPoint.X - 4 , startPoint.Y + 3 );
				ptEnd = new Point( startPoint.X - 8, startPoint.Y + 3 );
				g.DrawLine( pen, ptStart, ptEnd );
			}
			else
			{
				ptStart = new Point( startPoint.X - 2, startPoint.Y );
				ptEnd = new Point( startPoint.X - 2, startPoint.Y + 6 );
				g.DrawLine( pen, ptStart, ptEnd );
				ptStart = new Point( startPoint.X - 3, startPoint.Y + 2 );
				ptEnd = new Point( startPoint.X - 3, startPoint.Y + 7 );
				g.DrawLine( pen, ptStart, ptEnd );
				ptStart = new Point( startPoint.X - 4, startPoint.Y + 4 );
				ptEnd = new Point( startPoint.X - 4, startPoint.Y + 8 );
				g.DrawLine( pen, ptStart, ptEnd );
				ptStart = new Point( startPoint.X + 1, startPoint.Y );
				ptEnd = new Point( startPoint.X + 1, startPoint.Y + 6 );
				g.DrawLine( pen, ptStart, ptEnd );
				ptStart = new Point( startPoint.X + 2, startPoint.Y + 2 );
				ptEnd = new Point( startPoint.X + 2, startPoint.Y + 7 );
				g.DrawLine( pen, ptStart, ptEnd );
				ptStart = new Point( startPoint.X + 3, startPoint.Y + 4 );
				ptEnd = new Point( startPoint.X + 3, startPoint.Y + 8 );
				g.DrawLine( pen, ptStart, ptEnd );
			}

			pen.Dispose();
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;

		}

		/// <summary>
		/// Returns the extent of all children, hidden ones included, plus a 20 px margin. Example:
		/// furthest right edge 380 and bottom 620 give 400 × 640; with no children the result is 20
		/// × 20.
		/// </summary>
		public Size GetSizeOfModule()
		{
			int iMaxWidth = 0;
			int iMaxHeight = 0;

			foreach ( Control c in this.Controls )
			{
				if (c.Right > iMaxWidth)
				{
					iMaxWidth = c.Right;
				}
				if (c.Bottom > iMaxHeight)
				{
					iMaxHeight = c.Bottom;
				}
			}
			return new Size(iMaxWidth + 20, iMaxHeight + 20);
		}
		#endregion

		#region event handler
		/// <summary>
		/// Does nothing unless stack-by-stack is possible; it reads Checked as it is when Click
		/// fires, and OnUpdateObserver later sets Checked again from the server's mode.
		/// </summary>
		private void m_ButtonStackByStack_Click(object sender, EventArgs e)
		{
			bool bCalSeqStackByStack = (bool) ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoSeqStackByStack.Get();
			if (bCalSeqStackByStack)
			{
				if (m_ButtonStackByStack.Checked)
				{
					// Checked selects stack mode, unchecked selects frame mode.
					ServerStateNode_Root.Instance.Confocal.ScanningParameter.SequentialMode.Set( (int) BRABETIX.ESequentialMode.eSequentialStack );
				}
				else
				{
					ServerStateNode_Root.Instance.Confocal.ScanningParameter.SequentialMode.Set( (int) BRABETIX.ESequentialMode.eSequentialFrame );
				}
				m_Observer.Update();
			}
		}

		/// <summary>
		/// Publishes this panel's Name as the help topic and updates the observers.
		/// </summary>
		private void m_DetUnitSignal_HelpClicked(object sender, EventArgs e)
		{
			GUISubject.GUISubjectNode.Instance.HelpID.Set( this.Name );
			m_Observer.Update();
		}

		/// <summary>
		/// Sets the same help topic as the signal panel's help handler.
		/// </summary>
		private void m_ModuleAOTF_HelpClicked(object sender, EventArgs e)
		{
			GUISubject.GUISubjectNode.Instance.HelpID.Set( this.Name );
			m_Observer.Update();
		}
		#endregion
	}

}
